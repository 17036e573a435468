// Okno przydziału osób do kont i stanowisk kosztów (CntrlKPZATR_StKosz.PokazSlownik): brakowało go
// w częściach. Umowy z przydziałem obowiązującym w dniu "Stan na dzień" (dane z GetData kontrolera);
// w trybach BRAK (tylko umowy bez przydziału) i PODGLAD konto, zakład, stanowisko i zlecenie można
// zmienić, "Zapisz" zapisuje je jako przydział od tego dnia; w trybie WYDRUK "Drukuj" drukuje wykaz.
// Wspólna część okien przydziału: FrmKPZATR_Przydzial.
using System;
using System.Collections.Generic;
using System.Data;
using C1.Win.C1Report;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Wydruki.Prezentacja;

namespace Infra.KP.Kadry.KPZATR_Stkosz
{
    /// <summary>
    /// Przydział umów do kont i stanowisk kosztów.
    /// </summary>
    public class FrmKPZATR_StKosz : FrmKPZATR_Przydzial
    {
        /// <summary>
        /// Controller that fills the dataset for a chosen date.
        /// </summary>
        private readonly CntrlKPZATR_StKosz cntrl;
        private readonly DSKPZATR_StKosz ds = new DSKPZATR_StKosz();

        /// <summary>
        /// The four column names given to the base are the assignment fields that ZapiszPrzydzial
        /// writes out.
        /// </summary>
        public FrmKPZATR_StKosz(Uprawnienia upr, CntrlKPZATR_StKosz cntrl, Tryb tryb)
            : base(upr, tryb, "Przydział osób do kont i stanowisk kosztów", new[] { "KontoKosztow", "SyZak", "SyStan", "SyZlec" }, "przydziałów umów")
        {
            this.cntrl = cntrl;
            // Sets captions by column name; a name missing from the table would make the indexer
            // return null and the assignment throw.
            foreach (string[] k in new[] { new[] { "NrEwid", "Nr ewid." }, new[] { "TypUmowy", "Typ umowy" }, new[] { "NrUmowy", "Nr umowy" }, new[] { "KodUmowy", "Kod umowy" },
                new[] { "PodstDodat", "Podst./dod." }, new[] { "ImieNazwisko", "Nazwisko i imię" }, new[] { "Komorka", "Komórka" }, new[] { "StanowPr", "Stanowisko pracy" },
                new[] { "DataZmiany", "Data zmiany" }, new[] { "KontoKosztow", "Konto kosztów" }, new[] { "SyZak", "Zakład" }, new[] { "SyStan", "Stanowisko kosztów" }, new[] { "SyZlec", "Zlecenie" } })
                ds.KPKUPiCStKosz.Columns[k[0]].Caption = k[1];
        }

        /// <summary>Dane okna (umowy z przydziałami).</summary>
        public DSKPZATR_StKosz Dane { get { return ds; } }

        /// <summary>
        /// The base form works on this table, so its rows reach ZapiszPrzydzial as
        /// KPKUPiCStKoszRow.
        /// </summary>
        protected override DataTable Tabela { get { return ds.KPKUPiCStKosz; } }

        protected override void PobierzDane(DateTime data, bool wszystkie)
        {
            // Refills ds for the given day; the base decides whether all contracts or only those
            // without an assignment are wanted.
            cntrl.GetData(ds, data, wszystkie);
        }

        protected override void ZapiszPrzydzial(DataRow wiersz, int okresO, DateTime data)
        {
            DSKPZATR_StKosz.KPKUPiCStKoszRow w = (DSKPZATR_StKosz.KPKUPiCStKoszRow)wiersz;
            // Null columns become null arguments, the contract type is the first character of
            // TypUmowy, and the current login and time are stored with the record.
            KPKUPiCStKosz p = new KPKUPiCStKosz(w.NrEwid, w.TypUmowy[0], w.NrUmowy, okresO, data,
                w.IsKontoKosztowNull() ? null : w.KontoKosztow, w.IsSyZakNull() ? null : w.SyZak,
                w.IsSyStanNull() ? null : w.SyStan, w.IsSyZlecNull() ? null : w.SyZlec, upr.Login, DateTime.Now);
            // Writes an upsert keyed on employee number, contract type, contract number, okresO
            // and date: an existing record is modified, otherwise a new one is added.
            if (KPKUPiCStKosz.CzyIstnieje(w.NrEwid, w.TypUmowy[0], w.NrUmowy, okresO, data))
                p.Modyfikuj();
            else
                p.Dopisz();
        }

        protected override void DrukujWykaz(IEnumerable<string[]> warunki)
        {
            // The legend is rebuilt on every print so conditions from an earlier print do not pile
            // up.
            ds.Legenda.Clear();
            foreach (string[] w in warunki) ds.Legenda.AddLegendaRow(w[0], w[1]);
            // Keys are upper case because they are looked up with ToUpperInvariant below and
            // matched against the column list given to FrmWydruk.
            Dictionary<string, string> nazwyPol = new Dictionary<string, string>();
            nazwyPol.Add("NREWID", "Nr ewid.");
            nazwyPol.Add("IMIENAZWISKO", "Nazwisko i imię");
            nazwyPol.Add("KODUMOWY", "Kod umowy");
            nazwyPol.Add("KOMORKA", "Komórka");
            nazwyPol.Add("KONTOKOSZTOW", "Konto kosztów");
            nazwyPol.Add("SYZAK", "Zakład");
            nazwyPol.Add("SYSTAN", "Stanowisko kosztów");
            nazwyPol.Add("SYZLEC", "Zlecenie");
            nazwyPol.Add("DATAZMIANY", "Data zmiany");
            // Raporty wydruku: detale - po polu na kolumnę wykazu, nagłówki i numery kolumn nad nimi (na każdej stronie),
            // raport wyboru - tytuł i legenda warunków (na pierwszej stronie).
            C1Report detale = new C1Report();
            detale.ReportName = "KPKUPiCStKosz Report";
            // The detail report reads the same binding source that is later passed to FrmWydruk.
            detale.DataSource.Recordset = bds;
            C1Report naglowki = new C1Report();
            C1Report numery = new C1Report();
            // Running left offset: each column starts where the previous one ended, so with 2600
            // for the name and 1100 for the rest, ImieNazwisko starts at 1100, KodUmowy at 3700
            // and the nine columns span 11400.
            double lewo = 0;
            int nr = 0;
            foreach (string kolumna in new[] { "NrEwid", "ImieNazwisko", "KodUmowy", "Komorka", "KontoKosztow", "SyZak", "SyStan", "SyZlec", "DataZmiany" })
            {
                double szer = kolumna == "ImieNazwisko" ? 2600 : 1100;
                // The bracketed column name is an expression evaluated per record, hence
                // Calculated.
                Field pole = detale.Fields.Add(kolumna, "[" + kolumna + "]", lewo, 0, szer, 255);
                pole.Calculated = true;
                if (kolumna == "DataZmiany") pole.Format = "d";
                naglowki.Fields.Add("N" + kolumna, nazwyPol[kolumna.ToUpperInvariant()], lewo, 0, szer, 255).Section = SectionTypeEnum.Header;
                // The increment runs before nr.ToString(), so the first column gets field "Nr1"
                // with text "1".
                numery.Fields.Add("Nr" + (++nr), nr.ToString(), lewo, 0, szer, 255).Section = SectionTypeEnum.Header;
                lewo += szer;
            }
            C1Report wybor = new C1Report();
            wybor.ReportName = "RptRaportWyboru";
            string legenda = "";
            foreach (DSKPZATR_StKosz.LegendaRow lr in ds.Legenda.Rows)
                legenda += lr.Opis + " " + lr.Tekst + "\n";
            wybor.Fields.Add("Tytul", "Przydział osób do kont i stanowisk kosztów", 0, 0, 10000, 255).Section = SectionTypeEnum.Header;
            wybor.Fields.Add("txtRaportWyboru", legenda, 0, 260, 10000, 255).Section = SectionTypeEnum.Header;
            FrmWydruk f = new FrmWydruk(this, upr, "NKP", "KP-RK-STKOSZ", wybor, null, naglowki, numery, detale, null, bds, nazwyPol,
                new string[] { "NREWID", "IMIENAZWISKO", "KODUMOWY", "KOMORKA", "KONTOKOSZTOW", "SYZAK", "SYSTAN", "SYZLEC", "DATAZMIANY" });
            // The preview is shown only when the print window was not cancelled during setup.
            if (!f.Anuluj) f.PokazSlownik();
        }
    }
}
