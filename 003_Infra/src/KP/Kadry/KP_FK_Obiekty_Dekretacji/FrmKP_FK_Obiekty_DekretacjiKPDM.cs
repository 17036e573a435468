/*
 * Modal dialog that adds or edits one posting-object entry (XSlObiektyDekretacjiKP) for the
 * controller's period and payroll register. Dopisz or Modyfikuj prepares the form, calls
 * ShowDialog and returns ret: the saved entity, or null. Modyfikuj sets modyfikacja and
 * modyfikowany1 before ShowDialog, because the Load handler reads them. Load reads the global
 * parameters "ProgFK" and "GFCzyFKSQL" to choose which account inputs are active and whether the
 * FK register symbol is shown. OK validates the form, builds an entity from the controls, saves
 * it, may save a VAT-rate row, and asks the controller to refresh its schemes.
 */
using System;
using System.Windows.Forms;
using Infra.XInfra;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.XInfra.KontrolkaKonto;
using Infra.Standardy;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Infra.XInfra.XKPSlowniki;
using Infra.NFK;
using Infra.NFK.Rejestry;


namespace Infra.KP.Kadry.KP_FK_Obiekty_Dekretacji
{
    public partial class FrmKP_FK_Obiekty_DekretacjiKPDM : Form
    {
        
        /// <summary>
        /// Supplies OkresO and RejestrLP, which key every saved entity, and is asked to refresh
        /// schemes after a successful save.
        /// </summary>
        CntrlKP_FK_Obiekty_Dekretacji cntrl; 
        /// <summary>
        /// Returned by Dopisz and Modyfikuj once the dialog closes: the saved entity on success,
        /// null after cancel or a failed save.
        /// </summary>
        object ret = null;
        Uprawnienia upr;
        string rodzajWykazu = "";
        /// <summary>
        /// True after Modyfikuj, and after a successful add. It makes Load copy the stored accounts
        /// into the controls and makes OK take the update path.
        /// </summary>
        bool modyfikacja = false;
        /// <summary>
        /// Entry being edited; its nrKolejny and syZak are carried into the updated entity.
        /// </summary>
        XSlObiektyDekretacjiKP modyfikowany1 = null;

        /// <summary>
        /// Only stores its arguments; the form is shown through Dopisz or Modyfikuj.
        /// </summary>
        public FrmKP_FK_Obiekty_DekretacjiKPDM(CntrlKP_FK_Obiekty_Dekretacji cntrl, Uprawnienia upr, string rodzajWykazu= "")
        {            
            InitializeComponent();
            this.cntrl = cntrl;
            this.upr = upr;
            this.rodzajWykazu = rodzajWykazu;
        }

        /// <summary>
        /// Routes the WN account to the active input. When the Konta group is disabled, get returns
        /// "" and set does nothing. Otherwise the enabled free-text box is used in preference to
        /// the account picker.
        /// </summary>
        private string KontoWN
        {
            get
            {
                if (grbKonta.Enabled)
                {
                    if (txtKontoWN.Enabled == true)
                        return txtKontoWN.Text;
                    else
                        return kntKontoWN.Konto;
                }
                else
                    return "";
            }
            set
            {
                if (grbKonta.Enabled)
                {
                    if (txtKontoWN.Enabled == true)
                        txtKontoWN.Text = value;
                    else
                        kntKontoWN.Konto = value;
                }
            }
        }

        /// <summary>
        /// Same routing as KontoWN, applied to the MA free-text box and picker.
        /// </summary>
        private string KontoMA
        {
            get
            {
                if (grbKonta.Enabled)
                {
                    if (txtKontoMA.Enabled == true)
                        return txtKontoMA.Text;
                    else
                        return kntKontoMA.Konto;
                }
                else
                    return "";
            }
            set
            {
                if (grbKonta.Enabled)
                {
                    if(txtKontoMA.Enabled == true)
                        txtKontoMA.Text = value;
                    else
                        kntKontoMA.Konto = value;
                }
            }
        }
        private void FrmKP_FK_Obiekty_DekretacjiDM_Load(object sender, EventArgs e)
        {

            // When ProgFK is "1", both account pickers block adding new accounts.
            KPParGlob blokadaEdycjiKont = KPParGlob.DajObiekt(0, "ProgFK");
            if (blokadaEdycjiKont != null && blokadaEdycjiKont.tekstParam == "1")
            {
                kntKontoMA.BlokadaDopisywaniaKonta = true;
                kntKontoWN.BlokadaDopisywaniaKonta = true;
            }

            KPParGlob parGlobCzyFKSQL = KPParGlob.DajObiekt(0, "GFCzyFKSQL");
            // The register picker is prefixed with the company's current period.
            pskSyRej.CzlonPrzed = CntrlXOkresy.okresFirmy.okresO.ToString();
            // Account entry stays enabled only when GFCzyFKSQL is "True", "TAK" or "T" and the
            // controller works in the company's current period. Otherwise the whole group is
            // disabled, so KontoWN and KontoMA read as "".
            if ((parGlobCzyFKSQL.tekstParam == Boolean.TrueString ||
                        parGlobCzyFKSQL.tekstParam == "TAK" || parGlobCzyFKSQL.tekstParam == "T") && this.cntrl.OkresO == CntrlXOkresy.okresFirmy.okresO)
            {
                // Both branches enable the pickers and disable the free-text boxes. When the
                // period has accounts, the boxes also show a prompt text.
                if (XTPKOpis.IleKontWOkresO() > 0)
                {
                    kntKontoMA.Enabled = true;
                    kntKontoWN.Enabled = true;
                    txtKontoMA.Text = "Wybierz konto z planu kont";
                    txtKontoMA.Enabled = false;
                    txtKontoWN.Text = "Wybierz konto z planu kont";
                    txtKontoWN.Enabled = false;
                    // The WN formula field stays disabled unless the cost-distributor box is
                    // checked.
                    if(!chkRozdzielnik.Checked)
                        txtWzor.Enabled = false;
                }
                else
                {
                    kntKontoMA.Enabled = true;
                    kntKontoWN.Enabled = true;
                    txtKontoMA.Enabled = false;
                    txtKontoWN.Enabled = false;
                    if (!chkRozdzielnik.Checked)
                        txtWzor.Enabled = false;
                }
            }
            else
            {
                grbKonta.Enabled = false;
            }
            // Setting chkRozdzielnik.Checked fires its handler, which clears and disables the WN
            // inputs before the formula is written. Otherwise the stored WN account is restored.
            // MA is restored in both cases, through the setters, into whichever input was just
            // enabled.
            if (modyfikacja)
            {
                if(modyfikowany1.rozdzielnikKosztow.Value)
                {
                    this.chkRozdzielnik.Checked = true;
                    this.txtWzor.Text = modyfikowany1.kontoKosztowWNWzor;
                }
                else
                    this.KontoWN = modyfikowany1.kontoFKWn;
                this.KontoMA = modyfikowany1.kontoFKMa;
            }

            KPParGlob parGlobProgFK = KPParGlob.DajObiekt(0, "ProgFK");
            // The register symbol is shown and required only when the FK SQL flag is on and ProgFK
            // is missing, empty or "0". For example, GFCzyFKSQL "T" with ProgFK "4" hides it,
            // clears it and makes it optional.
            if ((parGlobCzyFKSQL.tekstParam == Boolean.TrueString ||
                        parGlobCzyFKSQL.tekstParam == "TAK" || parGlobCzyFKSQL.tekstParam == "T") &&
                        (parGlobProgFK == null || parGlobProgFK.tekstParam == "" || parGlobProgFK.tekstParam == null || parGlobProgFK.tekstParam == "0"))
            {
                this.pskSyRej.PlikDLL = "nfk.dll";
                this.pskSyRej.KlasaDziedzinowa = "Infra.NFK.FKRejestry";
                this.pskSyRej.Visible = true;
                this.pskSyRej.Wymagane = true;
                this.lblSyRej.Text = "Symbol rejestru FK";
                this.lblSyRej.Visible = true;

                if (modyfikacja)
                {
                    this.pskSyRej.Text = modyfikowany1.syRejestru;
                }
            }
            else
            {
                this.pskSyRej.Wymagane = false;
                this.pskSyRej.Visible = false;
                this.pskSyRej.Text = "";
                this.lblSyRej.Visible = false;
            }
            // Runs after this pass has set every visibility and required flag.
            infraFormExtender1.ExtendForm();
        }
        /// <summary>
        /// Dopisanie
        /// </summary>
        /// <param name="oknoRodzica"> okno-rodzic</param>
        /// <returns> argument, reprezentujący dopisywany obiekt</returns>
        internal object Dopisz(IWin32Window oknoRodzica)
        {
            // Appends the mode to the designer caption, which ends with " - ".
            this.Text = this.Text + "dopisywanie";
            this.ShowDialog(oknoRodzica);
            return ret;

        }
        /// <summary>
        /// Modyfikacja
        /// </summary>
        /// <param name="ent">Modyfikowany obiekt</param>
        /// <param name="oknoRodzica">okno-rodzic</param>
        /// <returns> argument, reprezentujący modyfikowany obiekt</returns>
        internal object Modyfikuj( object ent, IWin32Window oknoRodzica)
        {
            
            // The key code cannot change while editing. Setting chkSumOsoby.Checked fires its
            // handler, which may show the VAT-rate field. sumujOsoby and sumujSkladniki must hold
            // values, because .Value is read.
            pskKodZal.Enabled = false;
            this.modyfikacja = true;
            
            this.Text = this.Text + "modyfikacja";
            XSlObiektyDekretacjiKP mod = (XSlObiektyDekretacjiKP)ent;
            pskKodZal.Text = mod.kodKlucza;
            chkSumOsoby.Checked = mod.sumujOsoby.Value;
            chkSumSkl.Checked = mod.sumujSkladniki.Value;
            // Must be assigned before ShowDialog, because Load reads it.
            this.modyfikowany1 = mod;
            this.ShowDialog(oknoRodzica);
            return ret;
        }  
      

        /// <summary>
        /// wybór klucza zaliczania
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void pskKodZal_OnSzukajClick(object sender, EventArgs args)
        {
            //Wybór klucz zaliczania
            CtrlKPKlZal upr = CtrlKPKlZal.DajUchwyt(this.upr);
            // Opens the key dictionary starting from the current value. A null result leaves the
            // field unchanged.
            KPSlKlZal zal = upr.WywolanieSlKlZalPomocZPelnaObsluga((KPSlKlZal)pskKodZal.Wartosc, this);
            if (zal != null)
            {
                pskKodZal.Text = zal.kodKlucza;
            }
        }

        /// <summary>
        /// Anulowanie przyjętych zmian
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            // Closing with ret null tells the caller nothing was saved.
            ret = null;
            this.Close();
        }

        /// <summary>
        /// Potwierdzenie danych
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {

            // Nothing is saved unless every control on the form passes validation.
            if (InfraFormExtender.Validate(this))
            {
                string syRejestru = "";
                string kodStawkVAT = "";

                KPParGlob parGlobCzyFKSQL = KPParGlob.DajObiekt(0, "GFCzyFKSQL");
                KPParGlob parGlobProgFK = KPParGlob.DajObiekt(0, "ProgFK");
                // The register symbol is read under the same condition Load uses to show it. The
                // VAT rate is read only when the flag is on and ProgFK is "4", the case in which
                // chkSumOsoby can show that field.
                if ((parGlobCzyFKSQL.tekstParam == Boolean.TrueString ||
                        parGlobCzyFKSQL.tekstParam == "TAK" || parGlobCzyFKSQL.tekstParam == "T") &&
                        (parGlobProgFK == null || parGlobProgFK.tekstParam == "" || parGlobProgFK.tekstParam == null || parGlobProgFK.tekstParam == "0"))
                {
                    syRejestru = this.pskSyRej.Text;
                }
                if ((parGlobCzyFKSQL.tekstParam == Boolean.TrueString ||
                        parGlobCzyFKSQL.tekstParam == "TAK" || parGlobCzyFKSQL.tekstParam == "T") &&
                        parGlobProgFK != null && parGlobProgFK.tekstParam == "4")
                {
                    kodStawkVAT = this.pskStawkaVAT.Text;
                }
                if (!modyfikacja)
                {
                    // The new entry gets the next sequence number within the controller's period
                    // and register.
                    int nrKolejny = XSlObiektyDekretacjiKP.DajNrkolejny(cntrl.OkresO, cntrl.RejestrLP);

                    // syZak is "" for a new entry. The distributor flag and WN formula start as
                    // false and "", and are overwritten below when the checkbox is ticked.
                    XSlObiektyDekretacjiKP ent = new XSlObiektyDekretacjiKP(cntrl.OkresO, cntrl.RejestrLP,
                        nrKolejny, pskKodZal.Text, chkSumSkl.Checked, chkSumOsoby.Checked, "", KontoWN,
                        KontoMA, false, "", syRejestru,
                        upr.Login, DateTime.Now);

                    // A distributor entry stores the WN formula and no WN account.
                    if (chkRozdzielnik.Checked)
                    {
                        ent.kontoFKWn = "";
                        ent.rozdzielnikKosztow = true;
                        ent.kontoKosztowWNWzor = txtWzor.Text;
                    }

                    try
                    {
                        // The VAT row is written only after the entry itself is saved. It is keyed
                        // by period and key code.
                        ent.Dopisz();
                        if (kodStawkVAT != "") new XSlObiektyDekretacjiKP_VAT { okresO = cntrl.OkresO, kodKlucza = pskKodZal.Text, pozVAT = kodStawkVAT, oper = upr.Login }.Zapisz();
                        // Switches the form into edit state for the new entity just before it
                        // closes.
                        this.modyfikacja = true;
                        this.modyfikowany1 = ent;
                        pskKodZal.Enabled = false;
                        // The controller refresh runs only after a successful save.
                        cntrl.KPFK_Schematy_Dopisz();
                        this.ret = ent;
                        this.Close();
                    }
                    catch (Exception ex)
                    {
                        // On failure ret is null and the dialog stays open, so the user can
                        // correct the data or cancel.
                        ret = null;
                        OknaDialogowe.DodawanieNiePowiodloSie(this, ex);
                    }

                }
                else
                {

                    // The update keeps the original nrKolejny and syZak, and takes every other
                    // field from the controls.
                    XSlObiektyDekretacjiKP ent = new XSlObiektyDekretacjiKP(cntrl.OkresO, cntrl.RejestrLP,
                        modyfikowany1.nrKolejny, pskKodZal.Text, chkSumSkl.Checked, chkSumOsoby.Checked, modyfikowany1.syZak, KontoWN,
                        KontoMA, false, "", syRejestru,
                        upr.Login, DateTime.Now);

                    if (chkRozdzielnik.Checked)
                    {
                        ent.kontoFKWn = "";
                        ent.rozdzielnikKosztow = true;
                        ent.kontoKosztowWNWzor = txtWzor.Text;
                    }
                    try
                    {
                        // The VAT row is saved again with the current rate whenever one was
                        // entered.
                        ent.Modyfikuj();
                        if (kodStawkVAT != "") new XSlObiektyDekretacjiKP_VAT { okresO = cntrl.OkresO, kodKlucza = pskKodZal.Text, pozVAT = kodStawkVAT, oper = upr.Login }.Zapisz();
                        cntrl.KPFK_Schematy_Dopisz();
                        ret = ent;
                        this.Close();
                    }
                    catch (Exception ex)
                    {
                        // On failure the dialog stays open with ret null.
                        ret = null;
                        OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, ex);
                    }

                }               
            }
        }
        /// <summary>
        /// Walidacja pól na podstawie opisów w formatce
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pskKodZal__CustomValidation(object sender, CustomValidationEventArgs e)
        {
            // Clears any error, so the key field always passes this custom check.
            e.CriticalError = false;
            e.ErrorMessage = "";
        }

        /// <summary>
        /// Ticking the box clears the WN inputs, disables them and makes them optional. It then
        /// makes the formula required and sets the key field to the key dictionary with a maximum
        /// length of 8 (the designer sets 7).
        /// </summary>
        private void chkRozdzielnik_CheckedChanged(object sender, EventArgs e)
        {
            if(chkRozdzielnik.Checked)
            {
                kntKontoWN.Text = "";
                txtKontoWN.Text = "";
                kntKontoWN.Wymagane = false;
                kntKontoWN._ClearErrors();
                kntKontoWN.Enabled = false;
                txtKontoWN.Enabled = false;

                txtWzor.Enabled = true;
                txtWzor._PoleWymagane = true;
                txtWzor._ClearErrors();

                this.pskKodZal.KlasaDziedzinowa = "Infra.XInfra.XKPSlowniki.KPSlKlZal";
                this.lblKod.Text = "Klucz zaliczania";
                this.pskKodZal._NazwaPola = "Klucz zaliczania";
                this.pskKodZal.MaxLength = 8;
            }
            else
            {
                // Unticking clears the formula and makes it optional before the account controls
                // are rebuilt.
                txtWzor.Text = "";
                txtWzor.Enabled = false;
                txtWzor._PoleWymagane = false;
                txtWzor._ClearErrors();

                // Re-running Load restores the account controls from the global parameters. The
                // stored entry's values are not reapplied.
                bool trybModyfikacji = this.modyfikacja;
                this.modyfikacja = false;
                this.FrmKP_FK_Obiekty_DekretacjiDM_Load(null, null);
                // Restored so that OK still updates the edited entry rather than adding a new one.
                this.modyfikacja = trybModyfikacji;
            }
        }

        private void chkSumOsoby_CheckedChanged(object sender, EventArgs e)
        {
            // The VAT rate is shown and required only when persons are summed and ProgFK is "4".
            // Unticking always hides it, clears it and makes it optional.
            KPParGlob parGlobProgFK = KPParGlob.DajObiekt(0, "ProgFK");
            if (chkSumOsoby.Checked)
            {
                if (parGlobProgFK != null && parGlobProgFK.tekstParam == "4")
                {
                    this.pskStawkaVAT.Visible = true;
                    this.pskStawkaVAT.Wymagane = true;
                    this.lblStawkaVAT.Visible = true;
                }
            }
            else
            {
                this.pskStawkaVAT.Wymagane = false;
                this.pskStawkaVAT.Visible = false;
                this.pskStawkaVAT.Text = "";
                this.lblStawkaVAT.Visible = false;
            }      
            
        }

        private void chkSumSkl_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void pskExtra_OnSzukajClick(object sender, EventArgs args)
        {
            // Searches registers of kind "PP". A null result leaves the symbol unchanged.
            CntrlRejestry cr = new CntrlRejestry(upr);
            FKRejestry r = cr.SzukajRdRejestru("PP", this);
            if (r != null)
            {
                this.pskSyRej.Text = r.syRejestru;
            }
        }

        private void pskStawkaVAT_OnSzukajClick(object sender, EventArgs args)
        {
        }
    }

    
}
