/*
 * Builds and shows a printed list of the XSlKth records, one row per record with eight columns:
 * symbols, type, short and full name, address, NIP/REGON/PESEL, a T/N legal-person flag, phone and
 * fax, and bank accounts. Calls must come in a fixed order. PokazWyborParamtrow first creates the
 * FrmWydruk dialog from the five report components and the grid filter, and returns whether the
 * user went on. PokazWydruk then fills four column managers (headers, numbers, filter, details),
 * ties the detail report to the caller's BindingSource, scales the layout and shows the preview.
 * The nested KolumnaXslKth builds each detail cell's text from the current row, using lookup
 * tables it loads once when it is constructed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using C1.Win.C1Report;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Wydruki.Prezentacja;
using Infra.Narzedzia;

namespace Infra.XInfra
{
    /// <summary>
    /// Formularz pozwala na wydrukowanie słownika kontrahentów
    /// </summary>
    public class FrmXSlKthCechyOgolneWydruk : Form
    {
        /// <summary>
        /// Set once in the constructor and passed on to FrmWydruk when the parameter dialog is
        /// created.
        /// </summary>
        private Uprawnienia upr = null;
        /// <summary>
        /// Zawiera kolekcję kolumn kolumn raportu naglówków
        /// </summary>
        private MenedzerKolumnRaportu menNaglowki = null;
        /// <summary>
        /// Zawiera kolekcję kolumn kolumn raportu numerów
        /// </summary>
        private MenedzerKolumnRaportu menNumery = null;
        /// <summary>
        /// Zawiera kolekcję kolumn kolumn raportu filtra
        /// </summary>
        private MenedzerKolumnRaportu menFiltr = null;
        /// <summary>
        /// Zawiera kolekcję kolumn kolumn raportu detali
        /// </summary>
        private MenedzerKolumnRaportu menDetale = null;
        /// <summary>
        /// Wskazuje źródło danych dla raportu.
        /// </summary>
        private BindingSource bds = null;
        
        /// <summary>
        /// Obiekt odpowiedzialny za prezentację wydruków.
        /// </summary>
        private FrmWydruk cWydruk = null;

        /// <summary>
        /// InitializeComponent creates the five report components and loads their layouts from the
        /// form's resources; they are handed to FrmWydruk, and the Pole* properties read named
        /// fields from them.
        /// </summary>
        private Label label1;
        private C1.Win.C1Report.C1Report rptRaport;
        private C1.Win.C1Report.C1Report rptNaglowki;
        private C1.Win.C1Report.C1Report rptNumery;
        private C1.Win.C1Report.C1Report rptLegenda;
        private C1.Win.C1Report.C1Report rptFiltr;

        /// <summary>
        /// Dodatkowy filtr przekazany z grida
        /// </summary>
        private string dodatkowyFiltrZGrida = null;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Inicjuje formularz wydruku kontrahentów
        /// </summary>
        public FrmXSlKthCechyOgolneWydruk(Uprawnienia upr)
        {
            // Must run before anything else, because it creates the report components that
            // PokazWyborParamtrow passes to FrmWydruk.
            InitializeComponent();
            this.upr = upr;
        }

        /// <summary>
        /// Pokazuje okno wyboru parametrów wydruku.
        /// </summary>
        public bool PokazWyborParamtrow(string dodatkowyFiltrZGrida, Dictionary<string, string> tabelaTranslacjiDoFiltra, IWin32Window oknoRodzica)
        {
            this.dodatkowyFiltrZGrida = dodatkowyFiltrZGrida;

            // No data source is set on this BindingSource; it only carries the grid's filter
            // expression into FrmWydruk together with the translation table.
            BindingSource filtrSource = new BindingSource();
            filtrSource.Filter = dodatkowyFiltrZGrida;
            
            // Anuluj is read straight after construction, so the cancel state is already settled
            // here; a true result means the user did not cancel.
            cWydruk = new FrmWydruk(oknoRodzica, upr, "XAD", "XX-SL-KTH", null, rptLegenda, rptNaglowki, rptNumery, rptRaport, rptFiltr, filtrSource, tabelaTranslacjiDoFiltra, new string[0]);
            return !cWydruk.Anuluj;
        }
        /// <summary>
        /// Pokazuje wydruk. Przed jego pokazaniem trzeba wpierw wywołać PokazWyborParamtrow
        /// sprawdzając przy tym, czy nie anulowano tego ostatniego.
        /// </summary>
        /// <param name="dsDane">Zawiera dane dla raportu filtra.</param>
        /// <param name="bds">Binding source zawierający dane definiujące dane raportu</param>
        public void PokazWydruk(DSXSlKth dsDane, BindingSource bds, IWin32Window oknoRodzica)
        {
            // cWydruk is only assigned in PokazWyborParamtrow, so calling this first throws. The
            // cancel result is not checked here: after a cancelled choice cWydruk is still set, so
            // the caller must check the bool itself.
            if (cWydruk == null)
            {
                throw new InvalidOperationException("Przed wydrukowaniem trzeba wywołać PokazWyborParametrow!");
            }
            // Each manager is bound to the field of its own report that it fills with columns. The
            // managers are rebuilt on every call, so a repeated call starts from empty column
            // lists.
            menNaglowki = new MenedzerKolumnRaportu(PoleMenNaglowki);
            menDetale = new MenedzerKolumnRaportu(PoleMenDetale);
            menNumery = new MenedzerKolumnRaportu(PoleMenNumery);
            menFiltr = new MenedzerKolumnRaportu(PoleMenFiltr);
 
            // The eight header widths are percentages that add up to the full width:
            // 5+3+30+23+10+3+10+16 = 100. Change one width and another must change with it to keep
            // the total at 100.
            KolumnaRaportu numSySlowSyKth = new KolumnaStala("SySlowSyKthN", "SySlow" + Environment.NewLine + "SyKth");
            numSySlowSyKth.StylKolumny.SizeType = SizeType.Percent;
            numSySlowSyKth.StylKolumny.Width = 5;
            menNaglowki.DodajKolumne(numSySlowSyKth);
            
            KolumnaRaportu numTypKth = new KolumnaStala("TypKthN", "Typ");
            numTypKth.StylKolumny.SizeType = SizeType.Percent;
            numTypKth.StylKolumny.Width = 3;
            numTypKth.Wyrownanie = FieldAlignEnum.LeftMiddle; //lewo
            menNaglowki.DodajKolumne(numTypKth);
                        
            KolumnaRaportu numNazwa = new KolumnaStala("NazwaN", "Nazwa skrócona" + Environment.NewLine + "Nazwa pełna");
            numNazwa.StylKolumny.SizeType = SizeType.Percent;
            numNazwa.StylKolumny.Width = 30;
            menNaglowki.DodajKolumne(numNazwa);
                        
            KolumnaRaportu numAdres = new KolumnaStala("AdresN", "Adres" + Environment.NewLine + "Miejscowosc, Ulica, Poczta");
            numAdres.StylKolumny.SizeType = SizeType.Percent;
            numAdres.StylKolumny.Width = 23;
            menNaglowki.DodajKolumne(numAdres);

            KolumnaRaportu numNrP = new KolumnaStala("NRPN", "NIP (N)" + Environment.NewLine + "REGON (R)" + Environment.NewLine + "PESEL (P)");
            numNrP.StylKolumny.SizeType = SizeType.Percent;
            numNrP.StylKolumny.Width = 10;
            menNaglowki.DodajKolumne(numNrP);

            KolumnaRaportu numOsPrawna = new KolumnaStala("OsPrawnaN", "Os prawna");
            numOsPrawna.StylKolumny.SizeType = SizeType.Percent;
            numOsPrawna.StylKolumny.Width = 3;
            numOsPrawna.Wyrownanie = FieldAlignEnum.LeftMiddle; //lewo
            menNaglowki.DodajKolumne(numOsPrawna);

            KolumnaRaportu numTelFax = new KolumnaStala("TelFaxN", "Telefon (T)" + Environment.NewLine + "Fax (F)");
            numTelFax.StylKolumny.SizeType = SizeType.Percent;
            numTelFax.StylKolumny.Width = 10;
            menNaglowki.DodajKolumne(numTelFax);

            KolumnaRaportu numBank = new KolumnaStala("BankN", "Bank");
            numBank.StylKolumny.SizeType = SizeType.Percent;
            numBank.StylKolumny.Width = 16;
            menNaglowki.DodajKolumne(numBank);

            // Only the header row is bold; number, filter and detail columns keep their default
            // font.
            foreach(KolumnaRaportu k in menNaglowki.Kolumny) 
            {
                k.Czcionka.Bold = true;
            }

            // The detail columns are added in the same order as the eight headers. Numbers and
            // filter follow the same order, and all three are synchronised against menNaglowki
            // below, so add or remove a column in all four places at once.
            KolumnaRaportu detSySlowSyKth = new KolumnaXslKth("SySlowSyKth");
            menDetale.DodajKolumne(detSySlowSyKth);

            // The type column is the only detail column that uses a plain KolumnaWyliczana, with
            // the TypKth column name from dsDane as both of its names. dsDane is used for nothing
            // else in this method.
            KolumnaRaportu detRodzajKth = new KolumnaWyliczana(dsDane.XSlKth.TypKthColumn.ColumnName, dsDane.XSlKth.TypKthColumn.ColumnName);
            detRodzajKth.Wyrownanie = FieldAlignEnum.LeftMiddle; //lewo
            menDetale.DodajKolumne(detRodzajKth);

            KolumnaRaportu detNaSkrNaPel = new KolumnaXslKth("NaSkrNaPel");
            menDetale.DodajKolumne(detNaSkrNaPel);

            KolumnaRaportu detAdres = new KolumnaXslKth("Adres");
            menDetale.DodajKolumne(detAdres);

            KolumnaRaportu detNRP = new KolumnaXslKth("NRP");
            menDetale.DodajKolumne(detNRP);

            KolumnaRaportu detOsPrawna = new KolumnaXslKth("OsobaPrawna");
            detOsPrawna.Wyrownanie = FieldAlignEnum.LeftMiddle; //lewo
            menDetale.DodajKolumne(detOsPrawna);

            KolumnaRaportu detTelFax = new KolumnaXslKth("TelefonFax");
            menDetale.DodajKolumne(detTelFax);

            KolumnaRaportu detBank = new KolumnaXslKth("Bank");
            menDetale.DodajKolumne(detBank);


            // The numbering row prints 1 to 8, one number under each header, in header order.
            KolumnaRaportu numlSySlowSyKth = new KolumnaStala("SySlowSyKthNum", "1");
            menNumery.DodajKolumne(numlSySlowSyKth);

            KolumnaRaportu numlRodzajKth = new KolumnaStala("TypKthNum", "2");
            menNumery.DodajKolumne(numlRodzajKth);

            KolumnaRaportu numlNazwa = new KolumnaStala("NazwaNum", "3");
            menNumery.DodajKolumne(numlNazwa);

            KolumnaRaportu numlAdres = new KolumnaStala("AdresNum", "4");
            menNumery.DodajKolumne(numlAdres);

            KolumnaRaportu numlNrP = new KolumnaStala("NRPNum", "5");
            menNumery.DodajKolumne(numlNrP);

            KolumnaRaportu numlOsPrawna = new KolumnaStala("OsPrawnaNum", "6");
            menNumery.DodajKolumne(numlOsPrawna);

            KolumnaRaportu numlTelFax = new KolumnaStala("TelFaxNum", "7");
            menNumery.DodajKolumne(numlTelFax);

            KolumnaRaportu numlBank = new KolumnaStala("BankNum", "8");
            menNumery.DodajKolumne(numlBank);
            

            // Numbers are right-aligned, unlike the left-aligned type and legal-person detail
            // cells.
            foreach (KolumnaRaportu k in menNumery.Kolumny)
            {
                k.Wyrownanie = FieldAlignEnum.RightMiddle;
              
            }

            // The filter report gets the same 1 to 8 numbering as rptNumery, with its own column
            // names ending in F.
            KolumnaRaportu filSySlowSyKth = new KolumnaStala("SySlowSyKthF", "1");
            menFiltr.DodajKolumne(filSySlowSyKth);

            KolumnaRaportu filRodzajKth = new KolumnaStala("TypKthF", "2");
            menFiltr.DodajKolumne(filRodzajKth);

            KolumnaRaportu filNazwa = new KolumnaStala("NazwaF", "3");
            menFiltr.DodajKolumne(filNazwa);

            KolumnaRaportu filAdres = new KolumnaStala("AdresF", "4");
            menFiltr.DodajKolumne(filAdres);

            KolumnaRaportu filNrP = new KolumnaStala("NRPF", "5");
            menFiltr.DodajKolumne(filNrP);

            KolumnaRaportu filOsPrawna = new KolumnaStala("OsPrawnaF", "6");
            menFiltr.DodajKolumne(filOsPrawna);

            KolumnaRaportu filTelFax = new KolumnaStala("TelFaxF", "7");
            menFiltr.DodajKolumne(filTelFax);

            KolumnaRaportu filBank = new KolumnaStala("BankF", "8");
            menFiltr.DodajKolumne(filBank);

            foreach (KolumnaRaportu k in menFiltr.Kolumny)
            {
                k.Wyrownanie = FieldAlignEnum.RightMiddle;

            }

            // menNaglowki is the reference layout; the other three managers are synchronised to it
            // only after all their columns exist.
            menNumery.SynchronizujKolumnyWgManagera(this.menNaglowki);
            menDetale.SynchronizujKolumnyWgManagera(this.menNaglowki);
            menFiltr.SynchronizujKolumnyWgManagera(this.menNaglowki);
            
            // Items in bds must be DataRowViews over DSXSlKth.XSlKthRow rows, because
            // KolumnaXslKth casts each row to that type and the cast fails for any other row.
            this.bds = bds; 
            
            rptRaport.DataSource.Recordset = this.bds;
            
            // The main report from FrmWydruk is sized to the page first, and then every sub-report
            // is fitted to its width. Rotation, margin reduction and the scaling of the detail
            // report come after that, with vertical, font and sub-report scaling all enabled.
            var skalowaniec = new SkalowanieRaportow();
            skalowaniec.DostusujSzerokoscDoStrony(this.cWydruk.RaportGlowny);
            skalowaniec.DostusujSzerokoscDoRaportu(this.rptNaglowki, this.cWydruk.RaportGlowny);
            skalowaniec.DostusujSzerokoscDoRaportu(this.rptNumery, this.cWydruk.RaportGlowny);
            skalowaniec.DostusujSzerokoscDoRaportu(this.rptFiltr, this.cWydruk.RaportGlowny);
            skalowaniec.DostusujSzerokoscDoRaportu(this.rptRaport, this.cWydruk.RaportGlowny);
            skalowaniec.DostusujSzerokoscDoRaportu(this.rptLegenda, this.cWydruk.RaportGlowny);
            skalowaniec.ObrocRaport(this.cWydruk.RaportGlowny);
            skalowaniec.MinimalizujMarginesy(this.cWydruk.RaportGlowny, 200d);
            var parametrySkalowania = new ParametrySkalowania();
            parametrySkalowania.SkalujWPionie = true;
            parametrySkalowania.SkalujCzcionke = true;
            parametrySkalowania.SkalowacPodraporty = true;
            parametrySkalowania.WspolczynnikSkalowania = 0.9f;
            skalowaniec.SkalujRaport(this.rptRaport, parametrySkalowania);

            // Shown modally, so this call returns only after the preview window is closed.
            cWydruk.ShowDialog(oknoRodzica);
    }

        /// <summary>
        /// Each Pole* property looks up, by name, the field in its report's resource layout that a
        /// column manager fills. Renaming that field in a report definition means changing the
        /// string here as well.
        /// </summary>
        private Field PoleMenNaglowki
        {
            get
            {
                return this.rptNaglowki.Fields["menNaglowki"];
            }
        }

        /// <summary>
        /// Zwraca wskazanie na pole MenNumery. 
        /// </summary>
        private Field PoleMenNumery
        {
            get
            {
                return this.rptNumery.Fields["menNumery"];
            }
        }

        private Field PoleMenFiltr
        {
            get
            {
                return this.rptFiltr.Fields["menFiltr"];
            }
        }

        /// <summary>
        /// Zwraca wskazanie na pole MenDetale. 
        /// </summary>
        private Field PoleMenDetale
        {
            get
            {
                return this.rptRaport.Fields["menDetale"];
            }
        }

        /// <summary>
        /// =inherit
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The standard designer dispose: components is released only when disposing and only
            // if the designer created it.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer code: all five reports share one ReportName and differ only in the definition
        /// taken from resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmXSlKthCechyOgolneWydruk));
            this.label1 = new System.Windows.Forms.Label();
            this.rptRaport = new C1.Win.C1Report.C1Report();
            this.rptNaglowki = new C1.Win.C1Report.C1Report();
            this.rptNumery = new C1.Win.C1Report.C1Report();
            this.rptLegenda = new C1.Win.C1Report.C1Report();
            this.rptFiltr = new C1.Win.C1Report.C1Report();
            ((System.ComponentModel.ISupportInitialize)(this.rptRaport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNaglowki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNumery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptLegenda)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptFiltr)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(127, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Kontener raportów";
            // 
            // rptRaport
            // 
            this.rptRaport.ReportDefinition = resources.GetString("rptRaport.ReportDefinition");
            this.rptRaport.ReportName = "rptKontrahenci";
            // 
            // rptNaglowki
            // 
            this.rptNaglowki.ReportDefinition = resources.GetString("rptNaglowki.ReportDefinition");
            this.rptNaglowki.ReportName = "rptKontrahenci";
            // 
            // rptNumery
            // 
            this.rptNumery.ReportDefinition = resources.GetString("rptNumery.ReportDefinition");
            this.rptNumery.ReportName = "rptKontrahenci";
            // 
            // rptLegenda
            // 
            this.rptLegenda.ReportDefinition = resources.GetString("rptLegenda.ReportDefinition");
            this.rptLegenda.ReportName = "rptKontrahenci";
            // 
            // rptFiltr
            // 
            this.rptFiltr.ReportDefinition = resources.GetString("rptFiltr.ReportDefinition");
            this.rptFiltr.ReportName = "rptKontrahenci";
            // 
            // FrmXSlKthCechyOgolneWydruk
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(854, 122);
            this.Controls.Add(this.label1);
            this.Name = "FrmXSlKthCechyOgolneWydruk";
            this.Text = "FrmXSlKthCechyOgolneWydruk";
            ((System.ComponentModel.ISupportInitialize)(this.rptRaport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNaglowki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptNumery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptLegenda)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptFiltr)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        /// <summary>
        /// Implementuje logikę działanie dla kolumny detali raportu. Odpowiada za poprawne wypisywanie
        /// poszczególnych danych kontrahentów w raporcie.
        /// </summary>
        private class KolumnaXslKth : KolumnaWyliczana
        {
            /// <summary>
            /// Pole dla kolumny z symbolami sygnatury i kontrahenta
            /// </summary>
            public const string KolumnSySlowSyKth = "SySlowSyKth";

            /// <summary>
            /// Pole dla kolumny z nazwa skrócon i pełną kontrahenta
            /// </summary>
            public const string KolumnNaSkrNaPel = "NaSkrNaPel";

            /// <summary>
            /// Pole dla kolumny z adresem kontrahenta
            /// </summary>
            public const string KolumnaAdres = "Adres";

            /// <summary>
            /// Pole dla kolumny z NIP, Regon i Pesel kontrahenta
            /// </summary>
            public const string KolumnaNipRegonPesel = "NRP";

            /// <summary>
            /// Pole dla kolumny z informacją, czy kontrahent jest osobą prawną pełną
            /// </summary>
            public const string KolumnaOsobaPrawna = "OsobaPrawna";

            /// <summary>
            /// Pole dla kolumny z telefonem i Fax kontrahenta
            /// </summary>
            public const string KolumnaTelefonFax = "TelefonFax";

            /// <summary>
            /// Pole dla kolumny z informacja o bankach i ich konatch
            /// </summary>
            public const string KolumnaBank = "Bank";
             
            /// <summary>
            /// Selects which branch of WypelnijWartosc runs. A name that matches none of the
            /// constants leaves the field text unchanged.
            /// </summary>
            private string nazwaKolumny;

            //dataset zawiera formy prawne kontrahentów
            DSXSlKth dsKth = null;

            // wskazówka: połączenie poniższych datasetów pozwoli uzyskać wykaz kontrahent - telefony i faksy
            DSXMedia dsMedia = null;
            /// <summary>
            /// These two tables are only loaded for the TelefonFax column; the media rows are
            /// matched to the partner and the installation rows give each media group its type.
            /// </summary>
            DSXMediaInstal dsMediaInstal = null;

            // wskazówka: połączenie poniższych datasetów pozwoli uzyskać wykaz kontrahent - konta bankowe
            DSXKontaBankowe dsKontaBank = null;
            /// <summary>
            /// These two tables are only loaded for the Bank column: account rows per partner and
            /// the bank dictionary looked up by NrBanku.
            /// </summary>
            DSXSlBank dsSlBank = null;

            public KolumnaXslKth(string nazwaKolumny) : base(nazwaKolumny, nazwaKolumny)
            {
                this.nazwaKolumny = nazwaKolumny;
                // Calculated is switched off so that the field prints the Text that
                // WypelnijWartosc assigns, word for word.
                this.poleWartosci.Calculated = false;

                #region informacje używane do wypełniania niektórych kolumn
                // Whole tables are loaded once, when the column is built, and only for the column
                // that needs them. Later per-row lookups run in memory, and the other columns
                // leave these datasets null.
                if (nazwaKolumny == KolumnaOsobaPrawna)
                {
                    dsKth = new DSXSlKth();
                    XFormyPrawne.DajWszystko(dsKth);
                }
                else if (nazwaKolumny == KolumnaTelefonFax)
                {
                    dsMedia = new DSXMedia();
                    dsMediaInstal = new DSXMediaInstal();
                    XMedia.DajWszystko(dsMedia);
                    XMediaInstal.DajWszystko(dsMediaInstal);
                }
                else if (nazwaKolumny == KolumnaBank)
                {
                    dsKontaBank = new DSXKontaBankowe();
                    dsSlBank = new DSXSlBank();
                    XKontaBankowe.DajWszystko(dsKontaBank);
                    XSlBank.DajWszystko(dsSlBank);
                }
                #endregion
            }

            public override void WypelnijWartosc(object zrodloDanych)
            {
                // For a source that is not a DataRowView nothing is assigned, and the field keeps
                // its previous text.
                DataRowView row = zrodloDanych as DataRowView;
                if (row != null)
                {
                    DSXSlKth.XSlKthRow kontrahent = (DSXSlKth.XSlKthRow)row.Row;

                    if (nazwaKolumny == KolumnSySlowSyKth)
                    {
                        // Two lines with no null checks, for example SySlow "A" and SyKth "B" give
                        // "A", a new line, then "B".
                        poleWartosci.Text = kontrahent.SySlow + Environment.NewLine + kontrahent.SyKth;
                    }
                    else if (nazwaKolumny == KolumnNaSkrNaPel)
                    {
                        // A null short name leaves the first line empty, so the full name always
                        // prints on the second line.
                        poleWartosci.Text = (!kontrahent.IsNaSkrKthNull() ? kontrahent.NaSkrKth : "")
                            + Environment.NewLine + kontrahent.NaKthPelna;
                    }
                    else if (nazwaKolumny == KolumnaAdres)
                    {
                        // Always three lines; a missing part leaves its line blank. For example,
                        // Miejscowosc "X", a null UlicaNrDomu, KodPoczt "K" and PocztaMiejsc "Y"
                        // give "X", an empty line, then "K Y".
                        poleWartosci.Text = (!kontrahent.IsMiejscowoscNull() ? kontrahent.Miejscowosc : "") + Environment.NewLine +
                            (!kontrahent.IsUlicaNrDomuNull() ? kontrahent.UlicaNrDomu : "") + Environment.NewLine +
                            (!kontrahent.IsKodPocztNull() ? kontrahent.KodPoczt + " " : "") + (!kontrahent.IsPocztaMiejscNull() ? kontrahent.PocztaMiejsc : "");
                    }
                    else if (nazwaKolumny == KolumnaNipRegonPesel)
                    {
                        // The NIP falls back from NIP to NIPKlucz, then NIPUE, then empty. Only
                        // null is tested at each step, so a non-null but blank NIP is chosen and
                        // then dropped by the whitespace check below, without falling back.
                        string nip = kontrahent.IsNIPNull()
                            ? (kontrahent.IsNIPKluczNull()
                               ? (kontrahent.IsNIPUENull()
                                  ? String.Empty
                                  : kontrahent.NIPUE)
                               : kontrahent.NIPKlucz)
                            : kontrahent.NIP;
                        // A line break goes in only between entries, so the text never ends with
                        // one. For example, no NIP, Regon "R1" and Pesel "P1" give "R: R1", a new
                        // line, then "P: P1".
                        StringBuilder sb = new StringBuilder();
                        if (!string.IsNullOrWhiteSpace(nip)) sb.Append("N: ").Append(nip);
                        if (!kontrahent.IsRegonNull() && !string.IsNullOrWhiteSpace(kontrahent.Regon))
                        {
                            if (sb.Length > 0) sb.AppendLine();
                            sb.Append("R: ").Append(kontrahent.Regon);
                        }
                        if (!kontrahent.IsPeselNull() && !string.IsNullOrWhiteSpace(kontrahent.Pesel))
                        {
                            if (sb.Length > 0) sb.AppendLine();
                            sb.Append("P: ").Append(kontrahent.Pesel);
                        }
                        poleWartosci.Text = sb.ToString();
                    }
                    else if (nazwaKolumny == KolumnaOsobaPrawna)
                    {
                        // Prints T or N from the legal form's OsobaPrawna flag. The text stays
                        // empty when SyFormyPraw is null or the code is missing from XFormyPrawne.
                        string osPrawna = "";
                        if (!kontrahent.IsSyFormyPrawNull())
                        {
                            DSXSlKth.XFormyPrawneRow kth = dsKth.XFormyPrawne.FindBySyFormyPraw(kontrahent.SyFormyPraw);
                            if (kth != null)
                            {
                                if (kth.OsobaPrawna)
                                {
                                    osPrawna = "T";
                                }
                                else
                                {
                                    osPrawna = "N";
                                }
                            }
                        }

                        poleWartosci.Text = osPrawna;
                    }
                    else if (nazwaKolumny == KolumnaTelefonFax)
                    {
                        // Media rows are matched to the partner by SySlow and by SyKlucz equal to
                        // SyKth. Types T, K and S print with the "T: " prefix, F prints with "F:
                        // ", and any other type, or a group missing from XMediaInstal, is left out.
                        IEnumerable<DSXMedia.XMediaRow> erc = dsMedia.XMedia.Where(m => m.SySlow == kontrahent.SySlow && m.SyKlucz == kontrahent.SyKth);
                        StringBuilder sb = new StringBuilder();
                        foreach (DSXMedia.XMediaRow media in erc)
                        {
                            // FindByGrMedia is a primary-key lookup, while the partner match above
                            // scans every XMedia row for each printed row.
                            DSXMediaInstal.XMediaInstalRow mediaIns = dsMediaInstal.XMediaInstal.FindByGrMedia(media.GrMedia);
                            if (mediaIns == null) continue;
                            if (mediaIns.TypMedia == "T" || mediaIns.TypMedia == "K" || mediaIns.TypMedia == "S")
                            {
                                if (sb.Length > 0) sb.AppendLine();
                                sb.Append("T: ").Append(media.Zawartosc);
                            }
                            else if (mediaIns.TypMedia == "F")
                            {
                                if (sb.Length > 0) sb.AppendLine();
                                sb.Append("F: ").Append(media.Zawartosc);
                            }

                        }
                        poleWartosci.Text = sb.ToString();
                    }
                    else if (nazwaKolumny == KolumnaBank)
                    {
                        // Accounts whose SyKth is null are skipped before the comparison. Each
                        // account prints an optional bank-name line followed by its number, with a
                        // line break between accounts.
                        IEnumerable<DSXKontaBankowe.XKontaBankoweRow> erc = dsKontaBank.XKontaBankowe.Where(b => b.SySlow == kontrahent.SySlow && !b.IsSyKthNull() && b.SyKth == kontrahent.SyKth);
                        StringBuilder sb = new StringBuilder();
                        foreach (DSXKontaBankowe.XKontaBankoweRow bank in erc)
                        {
                            if (sb.Length > 0) sb.AppendLine();
                            // When the bank is not found, or both of its names are blank, only the
                            // account number prints. For example, account K1 in bank "B1" with a
                            // blank NzBank2, followed by account K2 whose bank is missing, gives
                            // "B1", "K1" and "K2" on three lines.
                            DSXSlBank.XSlBankRow slBank = dsSlBank.XSlBank.FindByNrBanku(bank.NrBanku);
                            if (slBank != null)
                            {
                                if (!String.IsNullOrWhiteSpace(slBank.NzBank1))
                                {
                                    sb.Append(slBank.NzBank1);
                                    if (!String.IsNullOrWhiteSpace(slBank.NzBank2))
                                    {
                                        sb.Append(" ");
                                        sb.Append(slBank.NzBank2);
                                        sb.AppendLine();
                                    }
                                    else sb.AppendLine();
                                }
                                else if (!String.IsNullOrWhiteSpace(slBank.NazwaSkr))
                                {
                                    sb.Append(slBank.NazwaSkr);
                                    sb.AppendLine();
                                }
                            }
                            sb.Append(bank.NrKonta);
                        }
                        poleWartosci.Text = sb.ToString();
                    }
                }
            }
        }
    }
}
