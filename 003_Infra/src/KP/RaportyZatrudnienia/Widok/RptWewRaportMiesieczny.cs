using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using C1.Win.C1Report;
using Infra.KP.RaportyZatrudnienia.Model;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.RaportyZatrudnienia.Logika;
using Wydruki.Prezentacja;
using Infra.XInfra.XKP;

namespace Infra.KP.RaportyZatrudnienia.Widok
{
    /// <summary>
    /// Miesięczny raport zatrudnienia (wewnętrzny raport). Wersje: ogółem i wg komórek.
    /// Uwaga: to nie jest żadna faktyczna forma programu, 
    /// raczej zlepek wydruków podczepiany pod tę formę.
    /// </summary>
    internal class RptWewRaportMiesieczny : Form
    {
        /// <summary>
        /// Symbol wydruku używany w formach, w których mamy do wyboru różne warianty.
        /// </summary>
        private const string SymbolWydruku = "KP-ST-ZATRRW";

        private WewRaportMiesiecznyWarunki warunki = null;
        private Uprawnienia upr;
        private CntrlRaportyZatrudnieniaWewnetrzne cntrl;

        private C1Report rptZbiorczy;
        private C1Report rptRaportWyboru;
        private C1Report rptZbiorczyTabelaNumerow;
        private C1Report rptNaglowek;
        private Label label1;
        private C1Report rptImienny;
        private C1Report rptImiennyTabelaNumerow;
        private IContainer components = null;

        public RptWewRaportMiesieczny(Uprawnienia upr, CntrlRaportyZatrudnieniaWewnetrzne cntrl)
        {
            this.InitializeComponent();

            this.upr = upr;
            this.cntrl = cntrl;
        }

        /// <summary>
        /// Wypełnienie raportu danymi i wydrukowanie go.
        /// </summary>
        /// <param name="dane">Dane do wydruków - wszystkie ruchy pracownicze. 
        /// Metoda je rozdzieli dynamicznie zgodnie z grupowaniem na wydrukach.</param>
        /// <param name="warunki">Parametry wydruku.</param>
        /// <param name="oknoRodzica">Okno-właściciel podczas prezentacji wydruku.</param>
        public void PokazRaport(WewRuchZatrudnienia[] dane, WewRaportMiesiecznyWarunki warunki, IWin32Window oknoRodzica)
        {
            // Kept in a field because WypelnijNaglowekRaportu and UsunDaneWgStatusu read it. It
            // must be set before either runs.
            this.warunki = warunki;

            // An unknown variant throws. An unknown sum level within a known variant matches no
            // case and returns with nothing shown.
            switch (warunki.WariantRaportu)
            {
                case WariantRaportuEnum.Zbiorczy:
                    switch (warunki.PoziomySum)
                    {
                        case PoziomSumEnum.Ogolem:
                            this.PokazRaportZbiorczyOgolem(dane, oknoRodzica);
                            break;
                        case PoziomSumEnum.WgKomorek:
                            this.PokazRaportZbiorczyWgKomorek(dane, oknoRodzica);
                            break;
                    }
                    break;
                case WariantRaportuEnum.Imienny:
                    switch (warunki.PoziomySum)
                    {
                        case PoziomSumEnum.Ogolem:
                            this.PokazRaportImiennyOgolem(dane, oknoRodzica);
                            break;
                        case PoziomSumEnum.WgKomorek:
                            this.PokazRaportImiennyWgKomorek(dane, oknoRodzica);
                            break;
                    }
                    break;
                default:
                    throw new NotSupportedException("Nieobsługiwany wariant raportu: " + warunki.WariantRaportu.ToString());
            }
        }

        /// <summary>
        /// Pole na miesiąc i rok raportu.
        /// </summary>
        private Field NaglowekPoleMiesiacRok
        {
            // Each field name must match a field in the report definition loaded from resources in
            // InitializeComponent.
            get { return this.rptNaglowek.Fields["txtMiesiacRok"]; }
        }

        /// <summary>
        /// Pole na status osób w opisie raportu.
        /// </summary>
        private Field NaglowekPoleStatusZatrudnionych
        {
            get { return this.rptNaglowek.Fields["txtStatusZatrudnionych"]; }
        }

        /// <summary>
        /// Pole na grupę umów w opisie raportu.
        /// </summary>
        private Field NaglowekPoleGrupaUmow
        {
            get { return this.rptNaglowek.Fields["txtGrupaUmow"]; }
        }

        /// <summary>
        /// Pole na wariant i poziomy sum w opisie raportu.
        /// </summary>
        private Field NaglowekPoleWariantPoziomSum
        {
            get { return this.rptNaglowek.Fields["txtWariantPoziomSum"]; }
        }

        /// <summary>
        /// Pole na rodzajowy nagłówek kolumn raportu zbiorczego ogółem.
        /// </summary>
        private Field NaglowekPoleRptZbiorczyKolumny
        {
            get { return this.rptNaglowek.Fields["rptZbiorczyKolumny"]; }
        }

        /// <summary>
        /// Pole na subraport zbiorczy ogółem.
        /// </summary>
        private Field ZbiorczyPoleRptZbiorczyOgolem
        {
            get { return this.rptZbiorczy.Fields["rptZbiorczyOgolem"]; }
        }

        /// <summary>
        /// Subraport zbiorczy ogółem.
        /// </summary>
        private C1Report ZbiorczyRptZbiorczyOgolem
        {
            // The subreport is taken from the field on each access, so it reflects whatever
            // definition the field currently holds.
            get { return this.ZbiorczyPoleRptZbiorczyOgolem.Subreport; }
        }

        /// <summary>
        /// Subraport w nagłówku raportu do przechowywania nagłówków kolumn raportu zbiorczego ogółem.
        /// </summary>
        private C1Report NaglowekRptZbiorczyOgolemKolumny
        {
            get { return this.NaglowekPoleRptZbiorczyKolumny.Subreport; }
        }

        /// <summary>
        /// Pole na subraport zbiorczy wg komórek.
        /// </summary>
        private Field ZbiorczyPoleRptZbiorczyWgKom
        {
            get { return this.rptZbiorczy.Fields["rptZbiorczyWgKomorek"]; }
        }

        /// <summary>
        /// Subraport zbiorczy wg komórek.
        /// </summary>
        private C1Report ZbiorczyRptZbiorczyWgKom
        {
            get { return this.ZbiorczyPoleRptZbiorczyWgKom.Subreport; }
        }

        /// <summary>
        /// Subraport w subraporcie zbiorczym wg komórek do przechowywania sum ogółem.
        /// </summary>
        private C1Report ZbiorczyRptZbiorczyWgKomRptOgolem
        {
            // This subreport is nested inside the by-department summary subreport, not in
            // rptZbiorczy directly. It is reached through the field of that subreport.
            get { return this.ZbiorczyRptZbiorczyWgKom.Fields["rptZbiorczyOgolem"].Subreport; }
        }

        /// <summary>
        /// Pole na rodzajowy nagłówek kolumn raportu imiennego.
        /// </summary>
        private Field NaglowekPoleRptImiennyKolumny
        {
            get { return this.rptNaglowek.Fields["rptImiennyKolumny"]; }
        }

        /// <summary>
        /// Pole na subraport imienny ogółem.
        /// </summary>
        private Field ImiennyPoleRptImiennyOgolem
        {
            get { return this.rptImienny.Fields["rptImiennyOgolem"]; }
        }

        /// <summary>
        /// Subraport imienny ogółem.
        /// </summary>
        private C1Report ImiennyRptImiennyOgolem
        {
            get { return this.ImiennyPoleRptImiennyOgolem.Subreport; }
        }

        /// <summary>
        /// Pole na subraport imienny wg komórek.
        /// </summary>
        private Field ImiennyPoleRptImiennyWgKom
        {
            get { return this.rptImienny.Fields["rptImiennyWgKom"]; }
        }

        /// <summary>
        /// Subraport imienny wg komórek.
        /// </summary>
        private C1Report ImiennyRptImiennyWgKom
        {
            get { return this.ImiennyPoleRptImiennyWgKom.Subreport; }
        }

        /// <summary>
        /// Pokazanie raportu zbiorczego ogółem.
        /// </summary>
        private void PokazRaportZbiorczyOgolem(WewRuchZatrudnienia[] dane, IWin32Window oknoRodzica)
        {
            BindingSource src = new BindingSource();

            // The summary variant passes rptZbiorczyTabelaNumerow and rptZbiorczy. The by-name
            // variant passes the rptImienny pair in the same positions.
            FrmWydruk frmWydruk = new FrmWydruk(oknoRodzica, upr, XKPConst.SymbolModulu, SymbolWydruku,
                 this.rptRaportWyboru, null, this.rptNaglowek, this.rptZbiorczyTabelaNumerow, this.rptZbiorczy,
                 null, src, null, new string[0]);

            // If the user cancels, the header stays unfilled and no data is bound. The empty
            // BindingSource was handed to FrmWydruk above, so the same instance must later get the
            // data through DataSource.
            if (frmWydruk.Anuluj)
                return;

            this.WypelnijNaglowekRaportu();

            this.ZbiorczyPoleRptZbiorczyOgolem.Visible = true;
            // When the status is Oba, this returns the caller's array, and the Array.Sort below
            // reorders that array in place. Otherwise it sorts a filtered copy.
            dane = this.UsunDaneWgStatusu(dane);

            // Sortowanie danych.
            Array.Sort(dane, WewRuchZatrudnieniaSortZbiorczyOgolem);

            // Ustawienie danych do wydrukowania.
            src.DataSource = dane;

            // Przekazanie danych do raportu.
            this.ZbiorczyRptZbiorczyOgolem.DataSource.Recordset = src;

            frmWydruk.PokazSlownik();
        }

        /// <summary>
        /// Pokazanie raportu zbiorczego wg komórek.
        /// </summary>
        private void PokazRaportZbiorczyWgKomorek(WewRuchZatrudnienia[] dane, IWin32Window oknoRodzica)
        {
            BindingSource src = new BindingSource();

            FrmWydruk frmWydruk = new FrmWydruk(oknoRodzica, upr, XKPConst.SymbolModulu, SymbolWydruku,
                 this.rptRaportWyboru, null, this.rptNaglowek, this.rptZbiorczyTabelaNumerow, this.rptZbiorczy,
                 null, src, null, new string[0]);

            if (frmWydruk.Anuluj)
                return;

            this.WypelnijNaglowekRaportu();

            // Only the by-department subreport of rptZbiorczy is shown. The overall one is used
            // only through the totals subreport nested inside it.
            this.ZbiorczyPoleRptZbiorczyWgKom.Visible = true;
            dane = this.UsunDaneWgStatusu(dane);

            // Sortowanie danych.
            Array.Sort(dane, WewRuchZatrudnieniaSortZbiorczyWgKomorek);

            // Ustawienie danych do wydrukowania.
            src.DataSource = dane;

            // Przekazanie danych do raportu.
            this.ZbiorczyRptZbiorczyWgKom.DataSource.Recordset = src;

            // Ustawianie danych dla subraportu z sumami ogółem w raporcie zbiorczym wg komórek.
            BindingSource srcOgolem = new BindingSource();
            // The main subreport is bound to the array sorted by department, so the totals
            // subreport gets its own shallow copy. Sorting the same array in place here would
            // reorder the rows the department subreport already shows.
            WewRuchZatrudnienia[] daneOgolem = (WewRuchZatrudnienia[])dane.Clone();
            // The copy uses the overall order (change type, change code), so overall totals group
            // across all departments.
            Array.Sort(daneOgolem, WewRuchZatrudnieniaSortZbiorczyOgolem);
            srcOgolem.DataSource = daneOgolem;
            this.ZbiorczyRptZbiorczyWgKomRptOgolem.DataSource.Recordset = srcOgolem;

            frmWydruk.PokazSlownik();
        }

        /// <summary>
        /// Pokazanie raportu imiennego ogółem.
        /// </summary>
        private void PokazRaportImiennyOgolem(WewRuchZatrudnienia[] dane, IWin32Window oknoRodzica)
        {
            BindingSource src = new BindingSource();

            FrmWydruk frmWydruk = new FrmWydruk(oknoRodzica, upr, XKPConst.SymbolModulu, SymbolWydruku,
                 this.rptRaportWyboru, null, this.rptNaglowek, this.rptImiennyTabelaNumerow, this.rptImienny,
                 null, src, null, new string[0]);

            if (frmWydruk.Anuluj)
                return;

            this.WypelnijNaglowekRaportu();

            this.ImiennyPoleRptImiennyOgolem.Visible = true;
            dane = this.UsunDaneWgStatusu(dane);

            // Sortowanie danych.
            Array.Sort(dane, WewRuchZatrudnieniaSortImiennyOgolem);

            // Ustawienie danych do wydrukowania.
            src.DataSource = dane;

            // Przekazanie danych do raportu.
            this.ImiennyRptImiennyOgolem.DataSource.Recordset = src;

            frmWydruk.PokazSlownik();
        }

        /// <summary>
        /// Pokazanie raportu imiennego wg komórek.
        /// </summary>
        private void PokazRaportImiennyWgKomorek(WewRuchZatrudnienia[] dane, IWin32Window oknoRodzica)
        {
            BindingSource src = new BindingSource();

            FrmWydruk frmWydruk = new FrmWydruk(oknoRodzica, upr, XKPConst.SymbolModulu, SymbolWydruku,
                 this.rptRaportWyboru, null, this.rptNaglowek, this.rptImiennyTabelaNumerow, this.rptImienny,
                 null, src, null, new string[0]);

            if (frmWydruk.Anuluj)
                return;

            this.WypelnijNaglowekRaportu();

            // The by-name report holds both the overall and the by-department subreports. Only the
            // one for the chosen sum level is made visible.
            this.ImiennyPoleRptImiennyWgKom.Visible = true;
            dane = this.UsunDaneWgStatusu(dane);

            // Sortowanie danych.
            Array.Sort(dane, WewRuchZatrudnieniaSortImiennyWgKom);

            // Ustawienie danych do wydrukowania.
            src.DataSource = dane;

            // Przekazanie danych do raportu.
            this.ImiennyRptImiennyWgKom.DataSource.Recordset = src;

            frmWydruk.PokazSlownik();
        }

        /// <summary>
        /// Wypełnienie nagłówka raportu warunkami wydruku.
        /// </summary>
        private void WypelnijNaglowekRaportu()
        {
            Field pole;

            pole = this.NaglowekPoleMiesiacRok;
            // The layout text is used as the format template, with month as {0} and year as {1},
            // and it is replaced by the result. The placeholders no longer exist after this runs.
            pole.Text = string.Format(pole.Text, warunki.Miesiac, warunki.Rok);

            pole = this.NaglowekPoleStatusZatrudnionych;
            pole.Text = WewRaportMiesiecznyWarunki.DajOpisSlowny(warunki.StatusOsob);

            pole = this.NaglowekPoleGrupaUmow;
            pole.Text = WewRaportMiesiecznyWarunki.DajOpisSlowny(warunki.GrupaUmow);

            pole = this.NaglowekPoleWariantPoziomSum;
            // This template takes the variant as {0} and the sum level as {1}, both lower-cased
            // with the current culture.
            pole.Text = string.Format(pole.Text,
                WewRaportMiesiecznyWarunki.DajOpisSlowny(warunki.WariantRaportu).ToLower(),
                WewRaportMiesiecznyWarunki.DajOpisSlowny(warunki.PoziomySum).ToLower());

            // Only the column-header subreport for the chosen variant is made visible. The other
            // keeps the visibility set in its layout.
            switch (this.warunki.WariantRaportu)
            {
                case WariantRaportuEnum.Zbiorczy:
                    this.NaglowekPoleRptZbiorczyKolumny.Visible = true;
                    break;
                case WariantRaportuEnum.Imienny:
                    this.NaglowekPoleRptImiennyKolumny.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Usunięcie danych wg opcji wymagającej usunięcia dla statusu osób 
        /// (bieżący, archiwalny, oba).
        /// </summary>
        private WewRuchZatrudnienia[] UsunDaneWgStatusu(WewRuchZatrudnienia[] dane)
        {
            // For Oba nothing is filtered and the input array itself is returned. For any other
            // status, Array.FindAll builds a new array, which can be empty.
            if (this.warunki.StatusOsob != StatusUmowyEnum.Wszystkie)
            {
                string statusKod = WewRaportMiesiecznyWarunki.DajKod(this.warunki.StatusOsob);
                dane = Array.FindAll(dane, (WewRuchZatrudnienia ruch) =>
                {
                    // This is an ordinal string comparison against the code from DajKod. A record
                    // whose Status is null or has any other code is dropped.
                    return ruch.Status == statusKod;
                });
            }

            return dane;
        }

        /// <summary>
        /// Metoda pomocnicza do sortowania wejściowych danych dla raportu zbiorczego ogółem.
        /// </summary>
        private int WewRuchZatrudnieniaSortZbiorczyOgolem(WewRuchZatrudnienia r1, WewRuchZatrudnienia r2)
        {
            // Rows are grouped by change type first, then by change code, so equal codes under
            // different types stay apart. Array.Sort is not stable, so rows equal on both keys
            // keep no defined order.
            int wynik = r1.RodzajZmiany.CompareTo(r2.RodzajZmiany);
            if (wynik == 0)
                wynik = r1.KodZmiany.CompareTo(r2.KodZmiany);

            return wynik;
        }

        /// <summary>
        /// Metoda pomocnicza do sortowania wejściowych danych dla raportu zbiorczego wg komórek.
        /// </summary>
        private int WewRuchZatrudnieniaSortZbiorczyWgKomorek(WewRuchZatrudnienia r1, WewRuchZatrudnienia r2)
        {
            // The department is the first key so that each department's rows are contiguous for
            // the by-department grouping. The remaining keys follow the overall order.
            int wynik = r1.Komorka.CompareTo(r2.Komorka);
            if (wynik == 0)
                wynik = r1.RodzajZmiany.CompareTo(r2.RodzajZmiany);
            if (wynik == 0)
                wynik = r1.KodZmiany.CompareTo(r2.KodZmiany);
            if (wynik == 0)
                wynik = r1.KierunekZmiany.CompareTo(r2.KierunekZmiany);  // Żeby w zbiorczym wg komórek w przyjęciach tych z "N" było na pierwszym miejscu.

            return wynik;
        }

        /// <summary>
        /// Metoda pomocnicza do sortowania wejściowych danych dla raportu imiennego ogółem.
        /// </summary>
        private int WewRuchZatrudnieniaSortImiennyOgolem(WewRuchZatrudnienia r1, WewRuchZatrudnienia r2)
        {
            // Sorting by date and then registration number keeps all changes of one person on one
            // day together. The keys below order the rows within that group.
            int wynik = r1.DataZmiany.CompareTo(r2.DataZmiany);
            if (wynik == 0)
                wynik = r1.NrEwid.CompareTo(r2.NrEwid);
            if (wynik == 0)
                wynik = -r1.RodzajZmiany.CompareTo(r2.RodzajZmiany);  // Ujemne, żeby przyjęcia były zawsze jako pierwsze.
            if (wynik == 0)
                wynik = r1.KodZmianyBezRodzaju.CompareTo(r2.KodZmianyBezRodzaju);  // Ponieważ daty i nr ewid. te same, w raporcie imiennym zawsze będzie "P" i "N" równo obok siebie, w parze. 

            return wynik;
        }

        /// <summary>
        /// Metoda pomocnicza do sortowania wejściowych danych dla raportu imiennego wg komórek.
        /// </summary>
        private int WewRuchZatrudnieniaSortImiennyWgKom(WewRuchZatrudnienia r1, WewRuchZatrudnienia r2)
        {
            // This is the same order as the overall by-name comparer, with the department added as
            // the leading key.
            int wynik = r1.Komorka.CompareTo(r2.Komorka);
            if (wynik == 0)
                wynik = r1.DataZmiany.CompareTo(r2.DataZmiany);
            if (wynik == 0)
                wynik = r1.NrEwid.CompareTo(r2.NrEwid);
            if (wynik == 0)
                wynik = -r1.RodzajZmiany.CompareTo(r2.RodzajZmiany);  // Ujemne, żeby przyjęcia były zawsze jako pierwsze.
            if (wynik == 0)
                wynik = r1.KodZmianyBezRodzaju.CompareTo(r2.KodZmianyBezRodzaju);  // Ponieważ daty i nr ewid. te same, w raporcie imiennym zawsze będzie "P" i "N" równo obok siebie, w parze. 

            return wynik;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RptWewRaportMiesieczny));
            this.rptZbiorczy = new C1Report();
            this.rptRaportWyboru = new C1Report();
            this.rptZbiorczyTabelaNumerow = new C1Report();
            this.rptNaglowek = new C1Report();
            this.label1 = new Label();
            this.rptImienny = new C1Report();
            this.rptImiennyTabelaNumerow = new C1Report();
            ((ISupportInitialize)(this.rptZbiorczy)).BeginInit();
            ((ISupportInitialize)(this.rptRaportWyboru)).BeginInit();
            ((ISupportInitialize)(this.rptZbiorczyTabelaNumerow)).BeginInit();
            ((ISupportInitialize)(this.rptNaglowek)).BeginInit();
            ((ISupportInitialize)(this.rptImienny)).BeginInit();
            ((ISupportInitialize)(this.rptImiennyTabelaNumerow)).BeginInit();
            this.SuspendLayout();
            // 
            // rptZbiorczy
            // 
            this.rptZbiorczy.ReportDefinition = resources.GetString("rptZbiorczy.ReportDefinition");
            this.rptZbiorczy.ReportName = "New Report";
            // 
            // rptRaportWyboru
            // 
            this.rptRaportWyboru.ReportDefinition = resources.GetString("rptRaportWyboru.ReportDefinition");
            this.rptRaportWyboru.ReportName = "New Report";
            // 
            // rptZbiorczyTabelaNumerow
            // 
            this.rptZbiorczyTabelaNumerow.ReportDefinition = resources.GetString("rptZbiorczyTabelaNumerow.ReportDefinition");
            this.rptZbiorczyTabelaNumerow.ReportName = "New Report";
            // 
            // rptNaglowek
            // 
            this.rptNaglowek.ReportDefinition = resources.GetString("rptNaglowek.ReportDefinition");
            this.rptNaglowek.ReportName = "Naglowek";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(431, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Ta forma nigdy nie będzie pokazana. Jej rolą jest bycie kontenerem i operatorem raportów.";
            // 
            // rptImienny
            // 
            this.rptImienny.ReportDefinition = resources.GetString("rptImienny.ReportDefinition");
            this.rptImienny.ReportName = "New Report";
            // 
            // rptImiennyTabelaNumerow
            // 
            this.rptImiennyTabelaNumerow.ReportDefinition = resources.GetString("rptImiennyTabelaNumerow.ReportDefinition");
            this.rptImiennyTabelaNumerow.ReportName = "New Report";
            // 
            // RptWewRaportMiesieczny
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(491, 33);
            this.Controls.Add(this.label1);
            this.Name = "RptWewRaportMiesieczny";
            this.Text = "RptWewRaportMiesiecznyZbiorczy";
            ((ISupportInitialize)(this.rptZbiorczy)).EndInit();
            ((ISupportInitialize)(this.rptRaportWyboru)).EndInit();
            ((ISupportInitialize)(this.rptZbiorczyTabelaNumerow)).EndInit();
            ((ISupportInitialize)(this.rptNaglowek)).EndInit();
            ((ISupportInitialize)(this.rptImienny)).EndInit();
            ((ISupportInitialize)(this.rptImiennyTabelaNumerow)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
