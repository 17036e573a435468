/*
 * Collects or shows one insurance period for a chosen contract in a modal dialog, using one of
 * three entry methods: Dopisz for a new period, Modyfikuj to edit one, Pokaz to view one. Each
 * entry method copies contract and period data into fields and controls, decides which controls
 * are visible and enabled, and may build the dtRob rules table shown in infraFlexGridRob before
 * calling ShowDialog. Field validators keep dtRob in step with the title code and start date, and
 * warn before throwing away rows edited in the grid. btnOk_Click runs every validator once more
 * and, if all pass, builds the KPKUPiCUZUS result that callers read through the KPKUPiCUZUS
 * property.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.KP.Slowniki.KPSlRozne.Logika;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Dziedzinowa;
using StrukturyDanychKP = Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPZATR
{
    public partial class FrmKPZUS_OKUB_Dopisz : Form
    {

        /// <summary>
        /// 'P' or 'D' in the comparisons below; 'D' shows the absence-code controls and restricts
        /// the title code, and 'P' picks the "z tytułu umowy" captions.
        /// </summary>
        private char podstDodat;
        /// <summary>
        /// First character of the contract's statusZatrudn; 'O' (any case) or a space selects list
        /// index 0 in Dopisz.
        /// </summary>
        private char statusZatrudn;
        /// <summary>
        /// Supplies the rules table and the absence lookups (TabelaKpSlSklZUS, KPAbsenc_F5); set
        /// only by the public constructor.
        /// </summary>
        private CtrlKPZUS_OKUB cntrlKpzusOkub;

        /// <summary>
        /// Caller presets for Dopisz; a year of 1900 or earlier counts as unset. The start-date
        /// validator also overwrites okresod with the last accepted start date.
        /// </summary>
        public DateTime okresod;
        public DateTime okresdo;
        /// <summary>
        /// Text of the grid cell captured in BeforeEdit, compared with the new text in AfterEdit.
        /// </summary>
        private string wartoscObowiazek;
        /// <summary>
        /// Rules table built by UtworzTabeleRob; rows with Zmiana true are the user's edits that
        /// the validators warn about losing.
        /// </summary>
        public DataTable dtRob;

        

        /// <summary>
        /// The list items are added in a fixed order: index 0 is StatusZatrudnieniaObcy and index 1
        /// is StatusZatrudnieniaPracownik. Every SelectedIndex mapping in this class depends on
        /// that order.
        /// </summary>
        private FrmKPZUS_OKUB_Dopisz()
        {
            InitializeComponent();

            this.infraFormExtender1.ExtendForm();

            this.pskTytulUbezpieczenia.CzlonPrzed = "";

            // The NFZ control gets a fixed prefix, while the title control gets an empty one.
            this.pskKodNFZ.CzlonPrzed = XKPConst.KPSlRozneSymbSlowKodNFZ;

            this.cmbStatusUbezp.Items.Add(StrukturyDanychKP.StatusZatrudnienia.StatusZatrudnieniaObcy);
            this.cmbStatusUbezp.Items.Add(StrukturyDanychKP.StatusZatrudnienia.StatusZatrudnieniaPracownik);

            this.infraFlexGridRob.DataSource = dtRob;


        }


        /// <summary>
        /// Chains to the private constructor so the controls exist before the permissions and
        /// controller are stored.
        /// </summary>
        public FrmKPZUS_OKUB_Dopisz(Uprawnienia upr, CtrlKPZUS_OKUB cntrl)
            : this()
        {
            this.upr = upr;
            this.cntrlKpzusOkub = cntrl;
        }
       
        private int nrEwid = 0;
        private char typUmowy = '\0';
        private string nrUmowy = null;
        
        /// <summary>
        /// The contract whose end date limits the period end and which is passed to
        /// TabelaKpSlSklZUS.
        /// </summary>
        private KPKUPiC wybranaUmowa = null;

        /// <summary>
        /// '1' makes UtworzTabeleRob return at once; Dopisz leaves it at '0', and the other entry
        /// methods copy it from the edited period.
        /// </summary>
        private char ubezpPrzerwa = '0';
        private KPKUPiCUZUS wynik = null;

        /// <summary>
        /// Stays null until OK passes validation, so a cancelled or view-only dialog returns null
        /// here.
        /// </summary>
        public KPKUPiCUZUS KPKUPiCUZUS
        {
            get
            {
                return wynik;
            }
            
        }

        private Uprawnienia upr = null;

        /// <summary>
        /// kodNFZ, kodUbZUS, enableOkresOd, okresod, okresdo and umZakonczona are read by Dopisz,
        /// so callers must set them before calling it.
        /// </summary>
        public String kodNFZ = "";

        /// <summary>
        /// Also tracks the title code last accepted by the title validator, which compares against
        /// it to detect a change.
        /// </summary>
        public String kodUbZUS = "";

        public string kodAbsTytUb = "";

        public bool enableOkresOd = false;

        /// <summary>
        /// True until an entry method shows the dialog and again from btnOk_Click on. While it is
        /// false, absence-code validation may open the absence picker; during the final pass it
        /// does not.
        /// </summary>
        private bool koncowaWalidacja = true;

        private KPKUPiCUZUS modyfikowany = null;

        /// <summary>
        /// Set only by Pokaz; btnOk_Click then closes without building a result.
        /// </summary>
        private bool podglad = false;

        /// <summary>
        /// When true, Dopisz does not force the 011000 title code, and both date validators reject
        /// periods for which DajWazneUmowyPracownikaWOkresie returns rows.
        /// </summary>
        public bool umZakonczona = false;


        /// <summary>
        /// Prefills a new period from the contract and the caller's preset fields, then shows the
        /// dialog modally and returns its DialogResult; the result object is available only after
        /// OK.
        /// </summary>
        public DialogResult Dopisz(KPKUPiC wybranaUmowa, char ubezpPodstDodat, IWin32Window oknoRodzica)
        {
            nrEwid = wybranaUmowa.nrEwid;
            typUmowy = wybranaUmowa.typUmowy;
            nrUmowy = wybranaUmowa.nrUmowy;
            this.wybranaUmowa = wybranaUmowa;
            
            podstDodat = ubezpPodstDodat;
            
            // The absence-code controls are shown only for 'D'; the Load handler reads this
            // visibility to decide whether to load the codes.
            this.cmbKodAbsencji.Visible = (ubezpPodstDodat == 'D');
            this.txtKodAbsencjiOpis.Visible = (ubezpPodstDodat == 'D');
            this.labelKodAbsencji.Visible = (ubezpPodstDodat == 'D');

            
            try
            {
                // Substring throws on a null or empty status, and the catch falls back to 'O'.
                // Example: "Pracownik" gives 'P', which selects index 1.
                statusZatrudn = char.Parse(wybranaUmowa.statusZatrudn.Substring(0, 1));
            }
            catch
            {
                statusZatrudn = 'O';
            }

            // This local shadows the kodNFZ field, so this.kodNFZ below means the caller's preset;
            // the dictionary default is used only when that preset is empty.
            KPSlRozne kodNFZ = KPSlRozne.DajObiektDomyslny(XKPConst.KPSlRozneSymbSlowKodNFZ);

            if (this.kodNFZ == "")
            {
                if (kodNFZ != null) this.pskKodNFZ.Text = kodNFZ.kod;
            }
            else
                this.pskKodNFZ.Text = this.kodNFZ;


            // For a basic (non-'D') period on a contract of type '1' that is not ended, the
            // caller's kodUbZUS is replaced by the fixed code 011000.
            if (ubezpPodstDodat != 'D' && !umZakonczona)
            {
                if (wybranaUmowa.typUmowy == '1')
                {
                    kodUbZUS = "011000";
                }
            }
            this.pskTytulUbezpieczenia.Text = kodUbZUS;
            

            if (char.ToUpper(statusZatrudn) == 'O' || statusZatrudn == ' ')
                this.cmbStatusUbezp.SelectedIndex = 0; //Obcy
            else
                this.cmbStatusUbezp.SelectedIndex = 1;

            // okresod fills the start date only when its year is after 1900, so an unset DateTime
            // leaves the control empty.
            if (okresod.Year > 1900)
                this.ideDataUbezpieczeniaOd.Value = okresod;
            
            this.ideDataUbezpieczeniaOd.Enabled = this.enableOkresOd;

            // For contracts other than type '1', the end date defaults to the contract end; a
            // caller-set okresdo, applied next, overrides it.
            if(wybranaUmowa.typUmowy != '1')
            {
                if (wybranaUmowa.dataUmowyDo.Year > 1900)
                {
                    this.ideDataUbezpieczeniaDo.Value = wybranaUmowa.dataUmowyDo;
                }
            }      
            if (okresdo.Year > 1900)
                this.ideDataUbezpieczeniaDo.Value = okresdo;
            
            // The rules table needs a title code, so it is built now only when one is known;
            // otherwise the title validator builds it once a code is entered.
            if (this.kodUbZUS != "")
                UtworzTabeleRob();

            // Reset just before showing, so that validation while the dialog is open can open the
            // absence picker.
            koncowaWalidacja = false;

            this.groupBox1.Text = "Ubezpieczenie " + (ubezpPodstDodat == 'P' ? "z tytułu umowy" : "dodatkowe");
          
            // The caption becomes a format string that is then filled. Example: "ZUS ubezpieczenie
            // " + " do umowy" + " - {0}", formatted with "dopisywanie", reads "ZUS ubezpieczenie
            // do umowy - dopisywanie".
            this.Text = this.Text + (ubezpPodstDodat == 'P' ? " do umowy" : " dodatkowe") + " - {0}";

            this.Text = String.Format(this.Text, "dopisywanie");
            this.ShowDialog(oknoRodzica);
            return this.DialogResult;

        }



        /// <summary>
        /// Loads an existing period for editing. The title code is locked; the start date can be
        /// changed only for 'D' with enableOkresOd; the status and document dates can be changed
        /// only for 'D'.
        /// </summary>
        public DialogResult Modyfikuj(KPKUPiC wybranaUmowa, KPKUPiCUZUS wybranyOkres, char ubezpPodstDodat, IWin32Window oknoRodzica)
        {

            this.nrEwid = wybranaUmowa.nrEwid;
            this.typUmowy = wybranaUmowa.typUmowy;
            this.nrUmowy = wybranaUmowa.nrUmowy;
            this.wybranaUmowa = wybranaUmowa;

            this.podstDodat = ubezpPodstDodat;
            
            bool czyDodatkowe = (ubezpPodstDodat == 'D');
            // ubezpieczPrzerwa is read through .Value, so the period must carry a value here.
            this.ubezpPrzerwa = wybranyOkres.ubezpieczPrzerwa.Value;
            
            // Same fallback as in Dopisz, but done with an emptiness check instead of a catch.
            statusZatrudn = String.IsNullOrEmpty(wybranaUmowa.statusZatrudn) ? 'O' : wybranaUmowa.statusZatrudn[0];

            this.cmbKodAbsencji.Visible = czyDodatkowe;
            this.txtKodAbsencjiOpis.Visible = czyDodatkowe;
            this.txtKodAbsencjiOpis.Enabled = czyDodatkowe;
            this.labelKodAbsencji.Visible = czyDodatkowe;


            if (czyDodatkowe)
            {
                this.cmbKodAbsencji.Text = wybranyOkres.kodAbsUbDodat;
                this.cmbKodAbsencji.KontrolkaOpisu.Enabled = true;
                this.txtKodAbsencjiOpis.Text = wybranyOkres.opisPrzyczynyUbDod;
            }
            
            this.pskKodNFZ.Text = wybranyOkres.kodNFZ;
            this.pskTytulUbezpieczenia.Enabled = false;
            this.pskTytulUbezpieczenia.Text = wybranyOkres.kodUbZUS;
            
            if (wybranyOkres.okresOd.HasValue)
                this.ideDataUbezpieczeniaOd.Value = wybranyOkres.okresOd.Value;

            this.ideDataUbezpieczeniaOd.Enabled = this.enableOkresOd && czyDodatkowe;

            if (wybranyOkres.okresDo.HasValue)
                this.ideDataUbezpieczeniaDo.Value = wybranyOkres.okresDo.Value;

            this.cmbStatusUbezp.Enabled = czyDodatkowe;
            // Only the first character of statusUb counts: 'O' or 'o' selects index 0, and
            // anything else selects index 1.
            this.cmbStatusUbezp.SelectedIndex = (wybranyOkres.statusUb.Value.ToString().ToUpper()[0] == 'O' ? 0 : 1);

            if (wybranyOkres.dataDokZglosz.HasValue)
                this.ideDataDokZgloszenia.Value = wybranyOkres.dataDokZglosz.Value;
            this.ideDataDokZgloszenia.Enabled = czyDodatkowe;

            if (wybranyOkres.dataDokWyrej.HasValue)
                this.ideDataDokWyrejestrowania.Value = wybranyOkres.dataDokWyrej.Value;
            this.ideDataDokWyrejestrowania.Enabled = czyDodatkowe;

            // A period with ubezpPrzerwa other than '0' gets no rules table, so the grid stays
            // hidden.
            if(ubezpPrzerwa == '0')
                UtworzTabeleRob();
            koncowaWalidacja = false;
            this.groupBox1.Text = "Ubezpieczenie " + (ubezpPodstDodat == 'P' ? "z tytułu umowy" : "dodatkowe");

            this.Text = this.Text + (ubezpPodstDodat == 'P' ? " do umowy" : " dodatkowe") + " - {0}";

            this.Text = String.Format(this.Text, "modyfikacja");

            this.ShowDialog(oknoRodzica);
            return this.DialogResult;
        }

        /// <summary>
        /// Fills the same controls as Modyfikuj, then disables every input and grid editing, so the
        /// dialog can only be viewed and closed.
        /// </summary>
        public DialogResult Pokaz(KPKUPiC wybranaUmowa, KPKUPiCUZUS wybranyOkres, char ubezpPodstDodat, IWin32Window oknoRodzica)
        {

            this.podglad = true;

            this.nrEwid = wybranaUmowa.nrEwid;
            this.typUmowy = wybranaUmowa.typUmowy;
            this.nrUmowy = wybranaUmowa.nrUmowy;
            this.wybranaUmowa = wybranaUmowa;

            this.podstDodat = ubezpPodstDodat;

            bool czyDodatkowe = (ubezpPodstDodat == 'D');
            this.ubezpPrzerwa = wybranyOkres.ubezpieczPrzerwa.Value;

            statusZatrudn = String.IsNullOrEmpty(wybranaUmowa.statusZatrudn) ? 'O' : wybranaUmowa.statusZatrudn[0];

            this.cmbKodAbsencji.Visible = czyDodatkowe;
            this.txtKodAbsencjiOpis.Visible = czyDodatkowe;
            this.txtKodAbsencjiOpis.Enabled = czyDodatkowe;
            this.labelKodAbsencji.Visible = czyDodatkowe;


            if (czyDodatkowe)
            {
                this.cmbKodAbsencji.Text = wybranyOkres.kodAbsUbDodat;
                this.cmbKodAbsencji.KontrolkaOpisu.Enabled = true;
                this.txtKodAbsencjiOpis.Text = wybranyOkres.opisPrzyczynyUbDod;
            }

            this.pskKodNFZ.Text = wybranyOkres.kodNFZ;
            this.pskTytulUbezpieczenia.Enabled = false;
            this.pskTytulUbezpieczenia.Text = wybranyOkres.kodUbZUS;

            if (wybranyOkres.okresOd.HasValue)
                this.ideDataUbezpieczeniaOd.Value = wybranyOkres.okresOd.Value;

            this.ideDataUbezpieczeniaOd.Enabled = false;

            if (wybranyOkres.okresDo.HasValue)
                this.ideDataUbezpieczeniaDo.Value = wybranyOkres.okresDo.Value;
            this.ideDataUbezpieczeniaDo.Enabled = false;

            this.cmbStatusUbezp.Enabled = false;
            this.cmbStatusUbezp.SelectedIndex = (wybranyOkres.statusUb.Value.ToString().ToUpper()[0] == 'O' ? 0 : 1);

            if (wybranyOkres.dataDokZglosz.HasValue)
                this.ideDataDokZgloszenia.Value = wybranyOkres.dataDokZglosz.Value;
            this.ideDataDokZgloszenia.Enabled = false;

            if (wybranyOkres.dataDokWyrej.HasValue)
                this.ideDataDokWyrejestrowania.Value = wybranyOkres.dataDokWyrej.Value;
            this.ideDataDokWyrejestrowania.Enabled = false;

            if (ubezpPrzerwa == '0')
                UtworzTabeleRob();

            koncowaWalidacja = false;
            this.groupBox1.Text = "Ubezpieczenie " + (ubezpPodstDodat == 'P' ? "z tytułu umowy" : "dodatkowe");

            this.Text = this.Text + (ubezpPodstDodat == 'P' ? " do umowy" : " dodatkowe") + " - {0}";

            this.Text = String.Format(this.Text, "podgląd");

            this.txtKodAbsencjiOpis.Enabled = false;
            this.cmbKodAbsencji.Enabled = false;
            this.pskKodNFZ.Enabled = false;
            
            this.infraFlexGridRob.AllowEditing = false;

            this.ShowDialog(oknoRodzica);
            return this.DialogResult;

        }

        /// <summary>
        /// Loads the absence components whose KodZusP is one of six codes into the combo's binding
        /// source. The same six codes are checked again in cmbKodAbsencji__CustomValidation, so the
        /// two lists must stay equal.
        /// </summary>
        private void OdswiezKodyAbsencji()
        {
            String filtrDodatkowy = @" AND (KodZusP = '121' OR KodZusP = '122' OR KodZusP = '311' OR KodZusP = '319' OR KodZusP = '325' OR KodZusP = '327') ";
            
            StrukturyDanychKP.SymbolOpis[] absencje = XSlSkPl.DajSkladniki(StrukturyDanychKP.TypySkladnikowPlac.SlownikA.Absencja, filtrDodatkowy);

            this.bdsKodAbsencji.DataSource = new ObjectBindingList<StrukturyDanychKP.SymbolOpis>(absencje);
            this.cmbKodAbsencji.Rebind(true);
            // Opens the drop-down and closes it straight away, so it does not stay open on screen.
            cmbKodAbsencji.DroppedDown = true;
            cmbKodAbsencji.DroppedDown = false;
        }

        

        private void ZnajdzOkresOd(String kodAbsencji)
        {
        }

        /// <summary>
        /// Absence codes are loaded only when the entry method made the combo visible, which
        /// happens for 'D' periods.
        /// </summary>
        private void FrmKPZUS_OKUB_Dopisz_Load(object sender, EventArgs e)
        {
            if (this.cmbKodAbsencji.Visible)
            {
                OdswiezKodyAbsencji();
            }
        }

        /// <summary>
        /// Shows each StatusZatrudnienia item by its Opis text instead of its default string.
        /// </summary>
        private void cmbStatusUbezp_Format(object sender, ListControlConvertEventArgs e)
        {
            StrukturyDanychKP.StatusZatrudnienia wiersz = (StrukturyDanychKP.StatusZatrudnienia)e.ListItem;
            e.Value = wiersz.Opis;
        }


        /// <summary>
        /// Opens the title-code dictionary view and copies the trimmed kodUbZUS of the chosen row
        /// into the control. If no row comes back, the text stays unchanged.
        /// </summary>
        private void pskTytulUbezpieczenia_OnSzukajClick(object sender, EventArgs args)
        {
            CntrlKPSLTytUZUS cntrl = new CntrlKPSLTytUZUS(upr);
            String s = null;
            if (!String.IsNullOrEmpty(this.pskTytulUbezpieczenia.Text))
            {
                s = this.pskTytulUbezpieczenia.Text;
            }
            KPSlTytUZUS ret = new KPSlTytUZUS();
            KPSLTYTUZUSDataSet.KPSlTytUZUSRow row = cntrl.KPSLTYTUZUSView();

            if (row != null)
                ret = KPSlTytUZUS.DataRow2KPSlTytUZUS(row);

            if (ret != null)
            {
                if(ret.kodUbZUS != null)
                    this.pskTytulUbezpieczenia.Text = ret.kodUbZUS.Trim();
            }

            if (!String.IsNullOrEmpty(this.pskTytulUbezpieczenia.Text))
            {
                s = this.pskTytulUbezpieczenia.Text;
            }
        }


        /// <summary>
        /// Opens the NFZ dictionary, starting from the current text, and copies the chosen kod
        /// back; a null result leaves the field as it was.
        /// </summary>
        private void pskKodNFZ_OnSzukajClick(object sender, EventArgs args)
        {
            String s = null;
            if (!String.IsNullOrEmpty(this.pskKodNFZ.Text))
            {
                s = this.pskKodNFZ.Text;
            }
            
            
            String klasaProstegoSlownika = XKPConst.KPSlRozneSymbSlowKodNFZ;


            CntrlKPSlRozne cntrl = new CntrlKPSlRozne(upr);
            CntrlFrmKPSlRozne cntrlFrm = new CntrlFrmKPSlRozne(upr, cntrl);
            KPSlRozne ret = cntrlFrm.PokazSlownikZWyborem(klasaProstegoSlownika, s, this);

            if (ret != null)
            {
                this.pskKodNFZ.Text = ret.kod;
            }
        }

        /// <summary>
        /// Opens the absence-component help for the company's current period, starting from the
        /// typed code.
        /// </summary>
        private void cmbKodAbsencji_BtnSzukajClick(object sender, EventArgs e)
        {
            String s = "";
            if (!String.IsNullOrEmpty(this.cmbKodAbsencji.Text))
            {
                s = this.cmbKodAbsencji.Text;
            }

            XSlSkPl wejsciowy = new XSlSkPl();
            wejsciowy.kodSkl = s;
            XSlSkPl wynik = CtrlXSlSkPl.DajUchwyt(upr).WywolaniePomocAbsencje(CntrlXOkresy.okresFirmy.okresO, wejsciowy, this);
            // The code list is reloaded whether or not a component was chosen; a chosen code is
            // then set through both SelectedValue and Text.
            OdswiezKodyAbsencji();
            if (wynik != null)
            {
                s = wynik.kodSkl;
                this.cmbKodAbsencji.SelectedValue = s;
                this.cmbKodAbsencji.Text = s;
            }
        }

        /// <summary>
        /// With an absence code entered, opens the registered-absence picker and copies its start
        /// and end dates into the period; with no code, nothing happens.
        /// </summary>
        private void ideDataUbezpieczeniaOd_ModalButtonClick(object sender, EventArgs e)
        {
            String kodAbs = "";
            if (!String.IsNullOrEmpty(this.cmbKodAbsencji.Text))
            {
                kodAbs = this.cmbKodAbsencji.Text;
                KPAbsenc wybranaAbs = cntrlKpzusOkub.KPAbsenc_F5(kodAbs, true, this);
                if (wybranaAbs != null)
                {
                    if (wybranaAbs.dataOd.HasValue)
                        this.ideDataUbezpieczeniaOd.Value = wybranaAbs.dataOd.Value;
                    if (wybranaAbs.dataDo.HasValue)
                        this.ideDataUbezpieczeniaDo.Value = wybranaAbs.dataDo.Value;
                }

            }
        }

        /// <summary>
        /// Commits any pending grid edit before validating, so edits made in the grid are in dtRob.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {

            DataTable dtR = this.dtRob;
            this.infraFlexGridRob.FinishEditing();

            // Marks the final pass, so absence-code validation only checks and does not open the
            // picker again.
            koncowaWalidacja = true;

            if (podglad) this.Close();
            
            if (InfraFormExtender.Validate(this))
            {
                String kodAbsUbDod = "";
                String opisPrzyczUbDod = "";
                // List index 1 maps to 'P' and every other index to 'O', the same mapping
                // UtworzTabeleRob uses.
                char param = (this.cmbStatusUbezp.SelectedIndex == 1 ? 'P' : 'O');

                if (!String.IsNullOrEmpty(this.cmbKodAbsencji.Text))
                {
                    kodAbsUbDod = this.cmbKodAbsencji.Text;
                    opisPrzyczUbDod = this.cmbKodAbsencji.KontrolkaOpisu.Text;
                }

                dtRob = dtR;

                // Dates from before the cutoff year become XKPConst.DataMinimalna: 1900 for the
                // period dates, 1700 for the document dates. The user's login and the current time
                // are stored with the record.
                wynik = new KPKUPiCUZUS(typUmowy, nrEwid, nrUmowy, this.pskTytulUbezpieczenia.Text,
                    (this.ideDataUbezpieczeniaOd.Value.Date.Year >= 1900 ? this.ideDataUbezpieczeniaOd.Value.Date : XKPConst.DataMinimalna),
                    (this.ideDataUbezpieczeniaDo.Value.Date.Year >= 1900 ? this.ideDataUbezpieczeniaDo.Value.Date : XKPConst.DataMinimalna),
                    param, this.pskKodNFZ.Text, podstDodat, ubezpPrzerwa,
                    (this.ideDataDokZgloszenia.Value.Date.Year >= 1700 ? this.ideDataDokZgloszenia.Value.Date : XKPConst.DataMinimalna),
                    (this.ideDataDokWyrejestrowania.Value.Date.Year >= 1700 ? this.ideDataDokWyrejestrowania.Value.Date : XKPConst.DataMinimalna),
                    "", kodAbsUbDod, opisPrzyczUbDod, upr.Login, DateTime.Now);

                // The minimum date is turned back into null for the end date and both document
                // dates; the start date keeps it.
                if (wynik.okresDo == XKPConst.DataMinimalna) wynik.okresDo = null;
                if (wynik.dataDokZglosz == XKPConst.DataMinimalna) wynik.dataDokZglosz = null;
                if (wynik.dataDokWyrej == XKPConst.DataMinimalna) wynik.dataDokWyrej = null;

                this.DialogResult = DialogResult.OK;
                this.Close();

            }
        }

        /// <summary>
        /// Checks the end date. For any title other than the contract-end code (global parameter
        /// GFKODZUSUMZAK, or 300000 when that is missing), the end must not be after the contract
        /// end or before the start. For an ended contract, the result also must not overlap another
        /// contract.
        /// </summary>
        private void ideDataUbezpieczeniaDo__CustomValidation(object sender, CustomValidationEventArgs e)
        {
            e.CriticalError = false;

            String tytulUbPisowy = pskTytulUbezpieczenia.Text;

            String kodZusUmowaZl = "";

            // Uses the trimmed tekstParam of the parameter when it exists.
            if (KPParGlob.CzyIstnieje(0, "GFKODZUSUMZAK"))
                kodZusUmowaZl = KPParGlob.DajObiekt(0, "GFKODZUSUMZAK").tekstParam.Trim();
            else
                kodZusUmowaZl = "300000";

            if(tytulUbPisowy != kodZusUmowaZl)
            {
                // Dates with a year of 1900 or earlier are treated as empty and skip this check.
                // Example: an end one day after the contract end gives a compare result of 1,
                // which is an error.
                if (ideDataUbezpieczeniaDo.Value.Date.Year > 1900 && wybranaUmowa.dataUmowyDo.Year > 1900)
                {
                    int compare = DateTime.Compare(ideDataUbezpieczeniaDo.Value.Date, wybranaUmowa.dataUmowyDo);
                    if (compare > 0)
                    {
                        e.CriticalError = true;
                        e.ErrorMessage = "Data zakończenia poza okresem umowy";
                    }
                }

                // When both checks fail, this message replaces the previous one because it is
                // assigned later.
                if (ideDataUbezpieczeniaDo.Value.Date.Year > 1900 && ideDataUbezpieczeniaOd.Value.Date.Year > 1900)
                {
                    int compare = DateTime.Compare(ideDataUbezpieczeniaDo.Value.Date, ideDataUbezpieczeniaOd.Value.Date);
                    if (compare < 0)
                    {
                        e.CriticalError = true;
                        e.ErrorMessage = "Błędny okres ubezpieczenia ";
                    }
                }
            }
           
            // Both range ends passed to the query are the end date. Any row returned makes the
            // field invalid.
            if (umZakonczona)
            {
                int nrEwid = this.nrEwid;
                DateTime okrod = ideDataUbezpieczeniaDo.Value.Date;
                DateTime okrdo = ideDataUbezpieczeniaDo.Value.Date;

                DataTable dt = KPKUPiC.DajWazneUmowyPracownikaWOkresie(nrEwid, okrod, okrdo, podstDodat, typUmowy);
                if (dt.Rows.Count > 0)
                { 
                    e.CriticalError = true;
                    e.ErrorMessage = "Błędny okres ubezpieczenia  - pokrywa się z inną umową o pracę";
                }
            }
        }


        /// <summary>
        /// Runs when the title code changes or no rules are loaded yet, and rebuilds dtRob, asking
        /// first if grid rows were edited. After that, a 'D' period must have a numeric code from
        /// 121000 up to but not including 140000.
        /// </summary>
        private void pskTytulUbezpieczenia__CustomValidation(object sender, CustomValidationEventArgs e)
        {

           // Example: the code changed from 011000 to 012000, so a rebuild is needed. The same
           // code with a filled dtRob skips the whole block.
           if ((this.pskTytulUbezpieczenia.Text != this.kodUbZUS || dtRob == null) || dtRob.Rows.Count < 1)
           {
               if (dtRob != null && dtRob.Rows.Count > 0)
               {
                   // Rows that AfterEdit marked as edited; rebuilding would discard them.
                   DataRow[] zmienioneWiersze = dtRob.Select("Zmiana = true");

                   if (zmienioneWiersze.Length > 0)
                   {
                       // Answering No keeps the invalid state and returns before kodUbZUS is
                       // updated, so the next validation asks again.
                       if (MessageBox.Show("Zasady podlegania ubezpieczeniom zostały zmienione, Kontynuowanie spowoduje anulowanie zmian. Czy na pewno zmienić tytuł ubezpieczenia?", "Ostrzeżenie", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
                       {
                           e.CriticalError = true;
                           e.ErrorMessage = "Zasady podlegania ubezpieczeniom zostały zmienione";
                           return;
                       }
                       else
                       {
                           UtworzTabeleRob();
                       }
                   }
                   else
                       UtworzTabeleRob();
               }
               else if (this.pskTytulUbezpieczenia.Text != this.kodUbZUS)
                   UtworzTabeleRob();
               
                // Records the accepted code, so later validations with the same code do not
                // rebuild the table.
                kodUbZUS = this.pskTytulUbezpieczenia.Text;
           }

           if (podstDodat == 'D')
           {
               int tytulNum = 0;
               bool tytulB = Int32.TryParse(this.pskTytulUbezpieczenia.Text, out tytulNum);
               // Example: "121000" passes, "140000" and "110000" fail, and non-numeric text fails
               // because TryParse returns false.
               if (!(tytulB && tytulNum >= 121000 && tytulNum < 140000))
               {
                   e.CriticalError = true;
                   e.ErrorMessage = "Wybrano zły kod ubezpieczenia dodatkowego"; 
               }
           }

        }

        /// <summary>
        /// Follows the title validator's pattern, but keys on the start date compared with okresod,
        /// because TabelaKpSlSklZUS also takes the start date.
        /// </summary>
        private void ideDataUbezpieczeniaOd__CustomValidation(object sender, CustomValidationEventArgs e)
        {
            if ((this.ideDataUbezpieczeniaOd.Value.Date != this.okresod || dtRob == null) || dtRob.Rows.Count < 1)
            {
                if (dtRob != null && dtRob.Rows.Count > 0)
                {
                    DataRow[] zmienioneWiersze = dtRob.Select("Zmiana = true");

                    if (zmienioneWiersze.Length > 0)
                    {
                        if (MessageBox.Show("Zasady podlegania ubezpieczeniom zostały zmienione, Kontynuowanie spowoduje anulowanie zmian. Czy na pewno zmienić Okres ubezpieczenia?", "Ostrzeżenie", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
                        {
                            e.CriticalError = true;
                            e.ErrorMessage = "Zasady podlegania ubezpieczeniom zostały zmienione";
                            return;
                        }
                        else
                        {
                            UtworzTabeleRob();
                        }
                    }
                    else
                        UtworzTabeleRob();
                }
                else if (this.ideDataUbezpieczeniaOd.Value.Date != this.okresod)
                    UtworzTabeleRob();

               // Records the accepted start date, so later validations with the same date skip the
               // rebuild.
               okresod = this.ideDataUbezpieczeniaOd.Value.Date;
            }



            // The start date is queried as a one-day range, and any row returned is an error.
            if (umZakonczona)
            {
                DataTable dt = KPKUPiC.DajWazneUmowyPracownikaWOkresie(nrEwid, ideDataUbezpieczeniaOd.Value.Date,
                    ideDataUbezpieczeniaOd.Value.Date, podstDodat, typUmowy);
                if (dt.Rows.Count > 0)
                { 
                    e.CriticalError = true;
                    e.ErrorMessage = "Błędny okres ubezpieczenia  - pokrywa się z inną umową o pracę";
                }
            }
           
           
        }

        /// <summary>
        /// Requires an absence code whose component exists and has one of six KodZusP values, and
        /// requires at least one registered absence for it. Outside the final pass, it also opens
        /// the absence picker to fill the period dates.
        /// </summary>
        private void cmbKodAbsencji__CustomValidation(object sender, CustomValidationEventArgs e)
        {
            String kodAbs = "";
            if (!String.IsNullOrEmpty(this.cmbKodAbsencji.Text))
            {
                kodAbs = this.cmbKodAbsencji.Text;

                XSlSkPl wybranySkladnik = XSlSkPl.DajObiekt(kodAbs);

                
                if (wybranySkladnik != null)
                {
                    // Putting pipes around the code prevents partial matches. Example: kodZusP
                    // "12" looks for "|12|", which is not in the list, while "121" finds "|121|".
                    if (@"|121|122|311|319|325|327|".Contains("|"+wybranySkladnik.kodZusP+"|"))
                    {
                        KPEKP.Model.DSAbsencje wynikL = cntrlKpzusOkub.KPAbsenc_F5(kodAbs);

                        // This overload of KPAbsenc_F5 returns the absences as a dataset without
                        // showing a picker; a null result or an empty KPAbsenc table fails
                        // validation.
                        if (wynikL == null || !(wynikL.KPAbsenc.Rows.Count > 0))
                        {
                            e.CriticalError = true;
                            e.ErrorMessage = "Brak zarejestrowanych absencji";
                        }
                        else
                        {
                            // Skipped during the final pass, so clicking OK never reopens the
                            // picker.
                            if (!koncowaWalidacja)
                            {
                                KPAbsenc wybranaAbs = cntrlKpzusOkub.KPAbsenc_F5(kodAbs, true, this);
                                if (wybranaAbs != null)
                                {
                                    if (wybranaAbs.dataOd.HasValue)
                                        this.ideDataUbezpieczeniaOd.Value = wybranaAbs.dataOd.Value;
                                    if (wybranaAbs.dataDo.HasValue)
                                        this.ideDataUbezpieczeniaDo.Value = wybranaAbs.dataDo.Value;
                                }
                            }

                        }
                    }
                    else
                    {
                        e.CriticalError = true;
                        e.ErrorMessage = "Wybrana absencja nie rodzi obowiązku ubezpieczenia";
                    }

                }
                else if(wybranySkladnik == null)
                {
                    e.CriticalError = true;
                    e.ErrorMessage = "To pole jest wymagane!";
                }
            }
            else
            {
                e.CriticalError = true;
                e.ErrorMessage = "To pole jest wymagane!";
            }


        }
        /// <summary>
        /// Rebuilds dtRob from the current title code, contract, start date and status (index 1 is
        /// 'P', any other is 'O'), and binds it to the grid; this discards any row edits.
        /// </summary>
        private void UtworzTabeleRob()
        {
            // Periods flagged with ubezpPrzerwa '1' never get a rules table.
            if (ubezpPrzerwa == '1') return;

            char param = (this.cmbStatusUbezp.SelectedIndex == 1 ? 'P' : 'O');
            dtRob = cntrlKpzusOkub.TabelaKpSlSklZUS(this.pskTytulUbezpieczenia.Text, wybranaUmowa, ideDataUbezpieczeniaOd.Value.Date, param);
            this.infraFlexGridRob.DataSource = dtRob;

            // The grid is hidden in the designer and is shown only after a build returns rows.
            if (dtRob != null && dtRob.Rows.Count > 0)
                this.infraFlexGridRob.Visible = true;

        }
        #region MyRegion

        /// <summary>
        /// Saves the cell's text before editing, unless the grid has no current record.
        /// </summary>
        private void infraFlexGridRob_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            InfraFlexGrid ctrl = (InfraFlexGrid)sender;
            if (ctrl._BiezacyRekordIndeks < 0)
            {
            }
            else
            {
                wartoscObowiazek = ctrl[e.Row, e.Col].ToString();
            }
        }

        /// <summary>
        /// Compares the new cell text, converted with Convert.ToString, with the saved text; a
        /// difference marks the row's zmiana column true, which the validators then treat as an
        /// edited row.
        /// </summary>
        private void infraFlexGridRob_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            InfraFlexGrid ctrl = (InfraFlexGrid)sender;
            if (ctrl._BiezacyRekordIndeks < 0)
            {
            }
            else
            {
                String wartoscObowiazekNowa = Convert.ToString(ctrl[e.Row, e.Col]);
                if (wartoscObowiazek != wartoscObowiazekNowa)
                {
                    ctrl[e.Row, "zmiana"] = true;
                }
            }

            
        }

        #endregion

        private void FrmKPZUS_OKUB_Dopisz_Shown(object sender, EventArgs e)
        {
        }






    }
}
