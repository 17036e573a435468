// Wydruk raportu zatrudnienia w miesiącu (brakowało w części; woła go
// CntrlRaportyZatrudnienia.PokazRaportMiesieczny) przez FrmWydruk (KP-ST-ZATRRM): nagłówek z warunkami
// i stanem zatrudnienia na dzień przed miesiącem (ze statystyk), pozycje - ruchy zatrudnienia
// (wariant szczegółowy: osoba i opis zmiany, zbiorczy: liczba osób wg rodzaju i kodu zmiany).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Report;
using Infra.Bezpieczenstwo;
using Infra.KP.RaportyZatrudnienia.Logika;
using Infra.KP.RaportyZatrudnienia.Model;
using Infra.Standardy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Wydruki.Prezentacja;

namespace Infra.KP.RaportyZatrudnienia.Widok
{
    internal class RptRaportMiesieczny
    {
        private const string SymbolWydruku = "KP-ST-ZATRRM";
        private readonly Uprawnienia upr;
        private readonly CntrlRaportyZatrudnienia cntrl;

        public RptRaportMiesieczny(Uprawnienia upr, CntrlRaportyZatrudnienia cntrl)
        {
            this.upr = upr;
            this.cntrl = cntrl;
        }

        public void PokazRaport(RuchZatrudnienia[] ruch, RaportMiesiecznyWarunki warunki, Dictionary<StatusUmowyEnum, int> stanZatrudnienia, IWin32Window oknoRodzica)
        {
            DataTable dane = new DataTable("Ruch");
            bool zbiorczy = warunki.WariantRaportu == WariantRaportuEnum.Zbiorczy;
            if (zbiorczy)
            {
                dane.Columns.Add("RodzajZmiany", typeof(string));
                dane.Columns.Add("OpisZmiany", typeof(string));
                dane.Columns.Add("Licznik", typeof(int));
                foreach (var g in ruch.GroupBy(r => new { r.RodzajZmianyOpis, r.OpisZmianyZbiorczy }).OrderBy(g => g.Key.RodzajZmianyOpis))
                    dane.Rows.Add(g.Key.RodzajZmianyOpis, g.Key.OpisZmianyZbiorczy, g.Sum(r => r.Licznik));
            }
            else
            {
                dane.Columns.Add("DataZmiany", typeof(DateTime));
                dane.Columns.Add("NrEwid", typeof(int));
                dane.Columns.Add("NazwiskoImiona", typeof(string));
                dane.Columns.Add("RodzajZmiany", typeof(string));
                dane.Columns.Add("OpisZmiany", typeof(string));
                dane.Columns.Add("Komorka", typeof(string));
                dane.Columns.Add("Etat", typeof(string));
                foreach (RuchZatrudnienia r in ruch.OrderBy(r => r.DataZmiany).ThenBy(r => r.NazwiskoImiona))
                    dane.Rows.Add(r.DataZmiany, r.NrEwid, r.NazwiskoImiona, r.RodzajZmianyOpis, r.OpisZmianyImienny, r.Komorka, r.EtatSlownie);
            }
            if (dane.Rows.Count == 0)
            {
                OknaDialogowe.WarningSzablon("Brak zmian zatrudnienia w miesiącu " + warunki.Miesiac + "." + warunki.Rok);
                return;
            }
            C1Report naglowek = new C1Report { ReportName = "RaportMiesiecznyNaglowek" };
            naglowek.Fields.Add("Miesiac", "Raport zatrudnienia za miesiąc " + warunki.Miesiac.ToString("00") + "." + warunki.Rok, 0, 0, 8000, 300);
            naglowek.Fields.Add("Warunki", (warunki.RodzajZatrudnienia == TypUmowyEnum.UmowaOPrace ? "Umowy o pracę" : "Umowy cywilnoprawne")
                + ", status osób: " + warunki.StatusOsob.DajOpis(), 0, 300, 8000, 300);
            DateTime dzienStanu = cntrl.DajDateNaliczeniaStanuZatrudnienia(warunki);
            double gora = 600;
            foreach (KeyValuePair<StatusUmowyEnum, int> s in stanZatrudnienia)
            {
                naglowek.Fields.Add("Stan" + s.Key, "Stan na " + dzienStanu.ToShortDateString() + " (" + s.Key.DajOpis() + "): " + s.Value, 0, gora, 8000, 300);
                gora += 300;
            }
            foreach (Field f in naglowek.Fields) f.Section = SectionTypeEnum.Header;
            Dictionary<string, string> opisy = new Dictionary<string, string> { { "RodzajZmiany", "Rodzaj zmiany" }, { "OpisZmiany", "Opis zmiany" },
                { "Licznik", "Liczba osób" }, { "DataZmiany", "Data zmiany" }, { "NrEwid", "Nr ewid." }, { "NazwiskoImiona", "Nazwisko i imiona" },
                { "Komorka", "Komórka" }, { "Etat", "Etat" } };
            string[,] kolumny = new string[dane.Columns.Count, 2];
            for (int i = 0; i < dane.Columns.Count; i++) { kolumny[i, 0] = dane.Columns[i].ColumnName; kolumny[i, 1] = opisy[dane.Columns[i].ColumnName]; }
            C1Report naglowki;
            C1Report detale = FrmWydruk.RaportKolumn(zbiorczy ? "RaportMiesiecznyZbiorczy" : "RaportMiesiecznySzczegolowy", kolumny, k => 1600, k => false, out naglowki);
            if (!zbiorczy) detale.Fields["DataZmiany"].Format = "d";
            FrmWydruk fw = new FrmWydruk(oknoRodzica, upr, XKPConst.SymbolModulu, SymbolWydruku, naglowek, null, naglowki, null, detale, null, dane,
                new Dictionary<string, string>());
            fw.PokazSlownik(oknoRodzica);
        }
    }
}
