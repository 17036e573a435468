/*
 * Edits the target of one symbol-conversion entry in a modal dialog. Modyfikuj fills the label and
 * picks a target period, then enables the analytics dictionary control for conversion kinds 'A'
 * and 'B' or the account control for 'K' and 'L'; it then shows the form and returns whatever
 * btnOK_Click built. The period combo is bound to the periods loaded into ds, and each change
 * re-targets the controls. For accounts it swaps between the account control for the company's
 * current period and a free text box with a name lookup for other periods. For analytics it
 * reconfigures the dictionary, whose lookup context can include the period. OK copies the entry,
 * overlays the new target, stamps operator and time, and saves through the controller; a failed
 * save leaves the dialog open with a null result.
 */
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.XInfra.KontrolkaKonto;
using Infra.Formy;
using Infra.GarmeTor;

namespace Infra.XInfra.TabKonwObKonto
{
    public partial class FrmTabKonwObKontoUstalPowiazanie : Form
    {
        /// <summary>
        /// Receives the finished entry through ModyfikujSymInt in btnOK_Click.
        /// </summary>
        private CntrlTabKonwObKonto cntrl = null;        //jest kontrolerem ogolnie
        /// <summary>
        /// Passed to the account control and the reflection search, and the source of the operator
        /// login stamped on the saved entry.
        /// </summary>
        private Uprawnienia upr=null;
        /// <summary>
        /// Entry handed to Modyfikuj; btnOK_Click copies every field it does not overwrite from
        /// here.
        /// </summary>
        private XTabKonwSymbole modyfikowany = null;
        /// <summary>
        /// Conversion list row that supplies the conversion kind (algKonw), the analytics
        /// dictionary symbol (sySlowAnal) and the default target period (okresODocelowy).
        /// </summary>
        private XTabKonwWyk xTabWyk = null;            
        /// <summary>
        /// Result returned by Modyfikuj: set only by a successful OK, and reset to null on cancel
        /// or a failed save.
        /// </summary>
        private XTabKonwSymbole ret=null;
        
        public FrmTabKonwObKontoUstalPowiazanie(Uprawnienia upr,CntrlTabKonwObKonto cntrl, XTabKonwWyk xTabWyk)
        {
            InitializeComponent();
            this.cntrl = cntrl;
            this.upr = upr;

            this.xTabWyk = xTabWyk;
            pskKonto.Uprawnienia = upr;
            // Fills ds, whose XOkresy table feeds bds and so the period combo; this must run
            // before SelectedValue is set.
            XOkresy.DajWszystko(ds);
            // A missing or negative default target falls back to the company's current period, so
            // okresODocelowy null or -1 selects CntrlXOkresy.okresFirmy.okresO.
            cmbOkres.SelectedValue = 
                (xTabWyk.okresODocelowy.HasValue && xTabWyk.okresODocelowy.Value>=0 ? xTabWyk.okresODocelowy : CntrlXOkresy.okresFirmy.okresO);

            infraFormExtender1.ExtendForm();
        }
        
        /// <summary>
        /// Points the analytics dictionary control at the domain class chosen by the symbol's first
        /// letter, or by the full symbol for 'X' symbols. It adds context through CzlonPo or
        /// CzlonPrzed.
        /// </summary>
        private void UstawPskAnalityka(string sySlow)           //uzupelniam la symbole slownikow
        {

            // Both parts are cleared first, so a branch that sets only one of them, or none as
            // with 'S', leaves no context from the previous symbol.
            pskAnalityka.CzlonPo = "";
            pskAnalityka.CzlonPrzed = "";
            switch (sySlow[0])
            {
                case 'K':
                    pskAnalityka.PlikDLL = "XInfra.dll";
                    pskAnalityka.KlasaDziedzinowa = "Infra.XInfra.XSlKth";
                    pskAnalityka.CzlonPo = sySlow;
                    break;
                case 'I':
                    pskAnalityka.PlikDLL = "XInfra.dll";
                    pskAnalityka.KlasaDziedzinowa = "Infra.XInfra.XSlAnal";
                    // The suffix joins the symbol and the selected period with a newline, so this
                    // setup must be rebuilt whenever the period changes.
                    pskAnalityka.CzlonPo = sySlow + "\n" + cmbOkres.SelectedValue.ToString(); ;
                    break;
                case 'R':
                    pskAnalityka.PlikDLL = "XInfra.dll";
                    pskAnalityka.KlasaDziedzinowa = "Infra.XInfra.XSlAnal";
                    pskAnalityka.CzlonPo = sySlow + "\n" + cmbOkres.SelectedValue.ToString(); ;
                    break;
                case 'O':
                    pskAnalityka.PlikDLL = "XInfra.dll";
                    pskAnalityka.KlasaDziedzinowa = "Infra.XInfra.XKP.XKOP";
                    pskAnalityka.CzlonPo = sySlow;
                    break;
                case 'S':
                    break;
                case 'X':
                    switch (sySlow)
                    {
                        case "XUS":
                            pskAnalityka.PlikDLL = "XInfra.dll";
                            pskAnalityka.KlasaDziedzinowa = "Infra.XInfra.XSlUS";
                            break;
                        case "XKP":
                            pskAnalityka.PlikDLL = "XInfra.dll";
                            pskAnalityka.KlasaDziedzinowa = "Infra.XInfra.XKP.XKOP";
                            pskAnalityka.CzlonPo = sySlow;
                            break;
                        case "XSK":
                            pskAnalityka.PlikDLL = "kpnet.dll";
                            pskAnalityka.KlasaDziedzinowa = "Infra.KP.Slowniki.KPSlKOrg";
                            pskAnalityka.CzlonPrzed = sySlow;
                            break;
                        case "XSS":
                            pskAnalityka.PlikDLL = "kpnet.dll";
                            pskAnalityka.KlasaDziedzinowa = "Infra.KP.Slowniki.KPSlStPr";
                            pskAnalityka.CzlonPrzed = sySlow;
                            break;
                        case "XSW":
                            pskAnalityka.PlikDLL = "kpnet.dll";
                            pskAnalityka.KlasaDziedzinowa = "Infra.KP.Slowniki.KPSlSysPl";
                            pskAnalityka.CzlonPrzed = sySlow;
                            break;
                        case "XSZ":
                            pskAnalityka.PlikDLL = "XInfra.dll";
                            pskAnalityka.KlasaDziedzinowa = "Infra.XInfra.XZaklady";
                            // For this and the following emat.dll dictionaries, the prefix is the
                            // selected period rather than the symbol.
                            pskAnalityka.CzlonPrzed = cmbOkres.SelectedValue.ToString();
                            break;
                        case "XSM":
                            pskAnalityka.PlikDLL = "emat.dll";
                            pskAnalityka.KlasaDziedzinowa = "Infra.NEM.EMMagazyny";
                            pskAnalityka.CzlonPrzed = cmbOkres.SelectedValue.ToString();
                            break;
                        case "XGA":
                            pskAnalityka.PlikDLL = "emat.dll";
                            pskAnalityka.KlasaDziedzinowa = "Infra.NEM.EMGrAsort";
                            pskAnalityka.CzlonPrzed = cmbOkres.SelectedValue.ToString();
                            break;
                        case "XRA":
                            pskAnalityka.PlikDLL = "emat.dll";
                            pskAnalityka.KlasaDziedzinowa = "Infra.NEM.EMRoAsort";
                            pskAnalityka.CzlonPrzed = cmbOkres.SelectedValue.ToString();
                            break;
                        case "XTA":
                            pskAnalityka.PlikDLL = "emat.dll";
                            pskAnalityka.KlasaDziedzinowa = "Infra.NEM.EMTypyAsort";
                            pskAnalityka.CzlonPrzed = cmbOkres.SelectedValue.ToString();
                            break;
                        case "XPA":
                            pskAnalityka.PlikDLL = "emat.dll";
                            pskAnalityka.KlasaDziedzinowa = "Infra.NEM.EMParRoAs";
                            pskAnalityka.CzlonPrzed = cmbOkres.SelectedValue.ToString();
                            break;
                        default:
                            break;
                    }

                    break;
                default:
                    //może w ogóle tu nie wpaść
                    break;
            }
            if (pskAnalityka.Enabled)//raczej zawsze jest !!!!
            {
                // Clearing and restoring the same text makes the control see a change, so the
                // current value is processed again under the new dictionary settings.
                String a = pskAnalityka.Text;
                pskAnalityka.Text = "";
                pskAnalityka.Text = a;
            }

        }
        /// <summary>
        /// Prepares the form for ent, shows it modally over oknoRodzica, and returns ret once the
        /// dialog closes.
        /// </summary>
        internal XTabKonwSymbole Modyfikuj(XTabKonwSymbole ent, IWin32Window oknoRodzica)
        {
            lblSySlow.Text = ent.symbolSySlow + " : " + ent.nzSymbolSySlow;
            // A zero target period in the entry keeps the period chosen by the constructor.
            if (ent.okresODocelowy != 0)
            {
                cmbOkres.SelectedValue =  ent.okresODocelowy;
            }

            // Kinds 'A' and 'B' convert to an analytic symbol, so the account control is disabled
            // and made optional, which keeps validation from demanding it.
            if (xTabWyk.algKonw == 'A')
            {
                pskKonto.Enabled = false;
                pskKonto.TabStop = false;
                pskKonto.Wymagane = false;

                UstawPskAnalityka(xTabWyk.sySlowAnal);
                pskAnalityka.Text = ent.analityka;

            }
            else if (xTabWyk.algKonw == 'K')
            {
                pskAnalityka.Enabled = false;
                pskAnalityka.TabStop = false;
                pskAnalityka.Wymagane = false;
                // Kinds 'K' and 'L' convert to an account, so the analytics control is switched
                // off instead.
                pskKonto.Konto=ent.konto;
            }
            else if (xTabWyk.algKonw == 'B')
            {

                pskKonto.Enabled = false;
                pskKonto.TabStop = false;
                pskKonto.Wymagane = false;

                UstawPskAnalityka(xTabWyk.sySlowAnal);
                pskAnalityka.Text = ent.analityka;

            }
            else if (xTabWyk.algKonw == 'L')
            {
                pskAnalityka.Enabled = false;
                pskAnalityka.TabStop = false;
                pskAnalityka.Wymagane = false;
                pskKonto.Konto = ent.konto;
            }
            else
            {
                MessageBox.Show("Taka sytuacja nie powinna sie zdarzyć. Sprawdź rodzaj konwersji w wykazie konwersji");
            }

            // Stored before ShowDialog because btnOK_Click reads it while the dialog is open.
            modyfikowany = ent;
            ShowDialog(oknoRodzica);
            return ret;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Stops on any failed required-field or mask check, leaving ret unchanged.
            if (!InfraFormExtender.Validate(this))
                return;
            // Starts from a copy of the edited entry with only the target period taken from the
            // combo; the blocks below overwrite the target value and its name.
            ret = new XTabKonwSymbole(modyfikowany.okresO, modyfikowany.syTabKonw, modyfikowany.symbolSySlow,
                                        modyfikowany.nzSymbolSySlow, Convert.ToInt32(cmbOkres.SelectedValue), 
                                        modyfikowany.konto, modyfikowany.analityka, modyfikowany.nzAnalitykiKonta,
                                        modyfikowany.operZaloz,modyfikowany.dataCzasZaloz,modyfikowany.oper,modyfikowany.dataCzas);
            if ( xTabWyk.algKonw == 'A' || xTabWyk.algKonw=='B')
            {
                ret.analityka = pskAnalityka.Text;
                // The short name comes from the domain object currently held by the dictionary
                // control.
                ret.nzAnalitykiKonta=((INazwaSkr)pskAnalityka.Wartosc).DajNazweSkr();
            }
            if(xTabWyk.algKonw == 'K')
            {
                int okres = Convert.ToInt32(cmbOkres.SelectedValue);
                // For a period other than the company's current one, the account control is
                // hidden, so the account comes from the free text box. For example, choosing a
                // past period reads txtKonto.Text.
                ret.konto = okres != CntrlXOkresy.okresFirmy.okresO ? txtKonto.Text : pskKonto.Konto;
                // The account name is taken from the target period.
                XTPKOpis pkan = XTPKOpis.DajObiekt(okres, ret.konto);
                ret.nzAnalitykiKonta = pkan.nzKonta;
            }
            if (xTabWyk.algKonw == 'L')
            {
                int okres = Convert.ToInt32(cmbOkres.SelectedValue);
                ret.konto = okres != CntrlXOkresy.okresFirmy.okresO ? txtKonto.Text : pskKonto.Konto;
                XTPKOpis pkan = XTPKOpis.DajObiekt(okres, ret.konto);
                ret.nzAnalitykiKonta = pkan.nzKonta;
            }
            // Modification time and operator are stamped just before saving; the creation fields
            // stay as copied.
            ret.dataCzas=DateTime.Now;
            ret.oper=upr.Login;
            try
            {
                // Close runs only if the save succeeds; on an exception the form stays open and
                // ret is cleared so a later cancel returns null.
                cntrl.ModyfikujSymInt(ret);
                Close();
            }
            catch (Exception x)
            {
                OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, x);
                ret = null;

            }
        }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            ret = null;
            Close();
        }

        private void pskAnalityka_OnSzukajClick(object sender, EventArgs args)
        {
            // The search dialog serves only the company's current period; any other period shows a
            // notice and returns.
            if (Int32.Parse(cmbOkres.SelectedValue.ToString()) != CntrlXOkresy.okresFirmy.okresO)
            {
                OknaDialogowe.AsteriskSzablon("Nie można wyświetlić słownika dla innego okresu niż obecny");
                return;
            }
            Refleksja.CntrlRefleksja cntrl = new Refleksja.CntrlRefleksja(upr);
            try
            {
                // Klucz komórki / stanowiska ma przed kodem obszar słownika (CzlonPrzed): Wartosc wpisuje sam kod.
                IKlasaDziedzinowa wybrany = cntrl.DajObiektSzukanie(xTabWyk.sySlowAnal, this);
                // A cancelled search returns null and leaves the current value in place; any
                // exception from the search is ignored in the same way.
                if (wybrany != null) pskAnalityka.Wartosc = wybrany;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Re-targets the input controls each time the period changes.
        /// </summary>
        private void cmbOkres_SelectedValueChanged(object sender, EventArgs e)      //tu inicjowane sa tylko dla slownikow
        {
            int chwilowy=Convert.ToInt32(cmbOkres.SelectedValue);
            if( xTabWyk.algKonw == 'K' || xTabWyk.algKonw == 'L' )
            {
                // Every switch clears all three account texts, and the required flag follows
                // visibility, so only the visible account input is validated.
                if (chwilowy != CntrlXOkresy.okresFirmy.okresO)
                {
                    pskKonto.Text = "";
                    txtKonto.Text = "";
                    txtKontoInfo.Text = "";
                    pskKonto.Visible = false;
                    pskKonto.Wymagane = false;
                    txtKonto.Visible = true;
                    txtKontoInfo.Visible = true;
                    txtKonto._PoleWymagane = true;
                }
                else
                {
                    pskKonto.Text = "";
                    txtKonto.Text = "";
                    txtKontoInfo.Text = "";
                    pskKonto.Visible = true;
                    pskKonto.Wymagane = true;
                    txtKonto.Visible = false;
                    txtKontoInfo.Visible = false;
                    txtKonto._PoleWymagane = false;
               }
            }
            else
            { UstawPskAnalityka(xTabWyk.sySlowAnal);}
        }

        /// <summary>
        /// Shows the name of the typed account as found in the selected period, or blank when the
        /// text is empty or no account matches.
        /// </summary>
        private void txtKonto_TextChanged(object sender, EventArgs e)
        {
            if (txtKonto.Text != "")
            {
                XTPKOpis konto = XTPKOpis.DajObiekt(Convert.ToInt32(cmbOkres.SelectedValue), txtKonto.Text);
                if (konto != null)
                {
                    txtKontoInfo.Text = konto.nzKonta;
                }
                else { txtKontoInfo.Text = ""; }
            }
            else { txtKontoInfo.Text = ""; }
        }

        private void FrmTabKonwObKontoUstalPowiazanie_Load(object sender, EventArgs e)
        {
            // Pod Mono okno bez ControlBox bywa niższe niż przyciski OK i Anuluj.
            ClientSize = new System.Drawing.Size(ClientSize.Width, Math.Max(ClientSize.Height, btnAnuluj.Bottom + 6));
        }

        private void FrmTabKonwObKontoUstalPowiazanie_Shown(object sender, EventArgs e)
        {
            // The combo's display and value columns are both OkresO, so its text can be fed back
            // as the value. Text "0" falls back to the constructor's rule.
            if (cmbOkres.Text != "0")
            { cmbOkres.SelectedValue = cmbOkres.Text; }
            else cmbOkres.SelectedValue = (xTabWyk.okresODocelowy.HasValue && xTabWyk.okresODocelowy.Value >= 0 ? xTabWyk.okresODocelowy : CntrlXOkresy.okresFirmy.okresO); ;
        }
    }

}
