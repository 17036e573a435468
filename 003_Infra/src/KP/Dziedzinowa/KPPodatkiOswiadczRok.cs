// Klasa dziedzinowa tabeli KPPodatkiOswiadczRok (roczne oświadczenia podatkowe osoby: adres do PIT, odliczenia,
// zaniechanie poboru, zwolnienie PIT-0). Brakowała w częściach; pola z inicjalizatora obiektu i odczytów list płac
// (CntrlListaPlac.SkladnikiWprowadzone.cs, .UlgaKlasaSrednia.cs, .Algorytm10PolskiLad.cs), KPPla, eksportu PIT i okresów obrachunkowych, metody z ich wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Roczne oświadczenie podatkowe osoby (tabela KPPodatkiOswiadczRok); klucz: NrEwid, Rok.</summary>
    [InitDb]
    [InitUpr]
    public class KPPodatkiOswiadczRok
    {
        /// <summary>
        /// Shared by every method of the class and set only by SetBaza; each query dereferences it,
        /// so SetBaza must have run before any call.
        /// </summary>
        private static DostepBd baza = null;
        /// <summary>
        /// When set, its Login is written as Oper by Wartosci and by KopiujTabeleDoNowegoOkresu.
        /// When null, Wartosci falls back to the object's own oper field.
        /// </summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>
        /// Also used as the DataSet table name in DajWszystkoRok. That method fills and then reads
        /// back the table under this name.
        /// </summary>
        public const string NazwaTabeli = "KPPodatkiOswiadczRok";

        /// <summary>Kolumny bez NrEwid, Rok, Oper i DataCzas, w kolejności Wartosci().</summary>
        private const string KolumnyDanych = "AdresDoPit, AdKraj, AdWojew, AdPowiat, AdGmina, AdNrGminy, AdMiasto, AdNrMiasta, AdUlica, AdNrDomu, AdNrLokalu, AdKod, AdPoczta, DataGenerowPit, RodzGenerowPit, CzyRozliczaZaklad, CzyOpozniacProgi, CzyPodnosicStopePodatkuUC, KwotaZaniechaniaPodatku, DataOdZaniechaniaPodatku, SkladkiZUS, KwotaOdliczOdPodat, RodzajOdliczOdPodatk, KwotaOdliczOdPrzych, RodzajOdliczOdPrzych, CzyZwolnieniePIT0, ZwolnieniePIT0OdDnia, ZwolnieniePIT0DoDnia, PIT0Rodzina, PIT0RodzinaOdDnia, BlokadaOdroczeniaPodatku2022";
        internal const string Kolumny = "NrEwid, Rok, " + KolumnyDanych + ", Oper, DataCzas";

        public int? nrEwid = null;
        public int? rok = null;
        /// <summary>Adres do PIT: 'S' stały, inny - z oświadczenia.</summary>
        public char? adresDoPit = null;
        /// <summary>
        /// String fields start as "" rather than null. P turns only null into DBNull, so an unset
        /// address part is stored as an empty string.
        /// </summary>
        public string adKraj = "";
        public string adWojew = "";
        public string adPowiat = "";
        public string adGmina = "";
        public int? adNrGminy = null;
        public string adMiasto = "";
        public int? adNrMiasta = null;
        public string adUlica = "";
        public string adNrDomu = "";
        public string adNrLokalu = "";
        public string adKod = "";
        public string adPoczta = "";
        public DateTime? dataGenerowPit = null;
        public string rodzGenerowPit = "";
        public bool? czyRozliczaZaklad = null;
        public bool? czyOpozniacProgi = null;
        public bool? czyPodnosicStopePodatkuUC = null;
        public decimal? kwotaZaniechaniaPodatku = null;
        public DateTime? dataOdZaniechaniaPodatku = null;
        public decimal? skladkiZUS = null;
        public decimal? kwotaOdliczOdPodat = null;
        public string rodzajOdliczOdPodatk = "";
        public decimal? kwotaOdliczOdPrzych = null;
        public string rodzajOdliczOdPrzych = "";
        public bool? czyZwolnieniePIT0 = null;
        public DateTime? zwolnieniePIT0OdDnia = null;
        public DateTime? zwolnieniePIT0DoDnia = null;
        public bool? pIT0Rodzina = null;
        public DateTime? pIT0RodzinaOdDnia = null;
        /// <summary>
        /// The field name differs in letter case from its column BlokadaOdroczeniaPodatku2022. The
        /// two are linked only by position in Wartosci and by the explicit name in
        /// DataRow2KPPodatkiOswiadczRok.
        /// </summary>
        public bool? blokadaOdroczeniapodatku2022 = null;
        /// <summary>
        /// Written only when upr is null; otherwise the operator's Login replaces it.
        /// </summary>
        public string oper = "";
        /// <summary>
        /// Filled when a row is read. Dopisz and Modyfikuj ignore it and store the server time from
        /// GetDate().
        /// </summary>
        public DateTime? dataCzas = null;

        /// <summary>
        /// Used by DataRow2KPPodatkiOswiadczRok, which then sets each field from the row.
        /// </summary>
        public KPPodatkiOswiadczRok() { }

        /// <summary>
        /// Oświadczenie w postaci, w jakiej zakłada je kartoteka osobowa dla osoby przed 26. rokiem życia
        /// (CtrlXKOPEWOS_PERSONAL): numer, rok, zwolnienie PIT-0 (czy, do dnia, od dnia), operator i czas. Pozostałe
        /// dane wywołującego (wariant oświadczenia, kwoty i opisy z lat poprzednich) nie mają kolumn w tabeli.
        /// </summary>
        public KPPodatkiOswiadczRok(int nrEwid, int rok, char wariantOsw, bool zeskladaneOdNowa, bool zwrRodziceKorzystali, DateTime? dataZlozeniaOswiadczen,
            decimal przychodPodatnika, decimal podatekNalezny, string zmiana, decimal sumaDochKwotaWolna, string korektaOswiadczenia,
            decimal kwota12, string tekst13, int liczba14, string tekst15, string tekst16, string tekst17, string tekst18, string tekst19, string tekst20,
            int liczba21, string tekst22, string tekst23, string tekst24, object wartosc25, string tekst26, bool znacznik27,
            bool czyZwolnieniePIT0, DateTime zwolnieniePIT0DoDnia, DateTime zwolnieniePIT0OdDnia, bool pIT0Rodzina, bool znacznik32, DateTime? pIT0RodzinaOdDnia,
            bool blokadaOdroczeniapodatku2022, object wartosc35, string oper, DateTime dataCzas)
        {
            // The parameter list takes zwolnieniePIT0DoDnia before zwolnieniePIT0OdDnia, and each
            // is assigned to its namesake field. Callers must keep that order. These dates are
            // non-nullable parameters, so both fields are always set here.
            this.nrEwid = nrEwid;
            this.rok = rok;
            this.czyZwolnieniePIT0 = czyZwolnieniePIT0;
            this.zwolnieniePIT0OdDnia = zwolnieniePIT0OdDnia;
            this.zwolnieniePIT0DoDnia = zwolnieniePIT0DoDnia;
            this.pIT0Rodzina = pIT0Rodzina;
            this.pIT0RodzinaOdDnia = pIT0RodzinaOdDnia;
            this.blokadaOdroczeniapodatku2022 = blokadaOdroczeniapodatku2022;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>
        /// Builds one (value, DbType, size) triple. A nullable that has no value boxes to null and
        /// is sent as DBNull.Value with size 1. A char becomes a one-letter string. Strings take
        /// their length as size, at least 1, and other values take 8. For example "ab" gives size
        /// 2, "" gives 1 and an int gives 8.
        /// </summary>
        private static object[] P(object w, DbType t)
        {
            if (w is char) w = w.ToString();
            if (w == null) return new object[] { DBNull.Value, t, 1 };
            return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 };
        }


        private object[] Wartosci()
        {
            return Razem(P(nrEwid, DbType.Int32), P(rok, DbType.Int32),
                P(adresDoPit, DbType.AnsiStringFixedLength), P(adKraj, DbType.AnsiString), P(adWojew, DbType.AnsiString), P(adPowiat, DbType.AnsiString), P(adGmina, DbType.AnsiString),
                P(adNrGminy, DbType.Int32), P(adMiasto, DbType.AnsiString), P(adNrMiasta, DbType.Int32), P(adUlica, DbType.AnsiString), P(adNrDomu, DbType.AnsiString),
                P(adNrLokalu, DbType.AnsiString), P(adKod, DbType.AnsiString), P(adPoczta, DbType.AnsiString), P(dataGenerowPit, DbType.DateTime), P(rodzGenerowPit, DbType.AnsiString),
                P(czyRozliczaZaklad, DbType.Boolean), P(czyOpozniacProgi, DbType.Boolean), P(czyPodnosicStopePodatkuUC, DbType.Boolean), P(kwotaZaniechaniaPodatku, DbType.Decimal),
                P(dataOdZaniechaniaPodatku, DbType.DateTime), P(skladkiZUS, DbType.Decimal), P(kwotaOdliczOdPodat, DbType.Decimal), P(rodzajOdliczOdPodatk, DbType.AnsiString),
                P(kwotaOdliczOdPrzych, DbType.Decimal), P(rodzajOdliczOdPrzych, DbType.AnsiString), P(czyZwolnieniePIT0, DbType.Boolean), P(zwolnieniePIT0OdDnia, DbType.DateTime),
                P(zwolnieniePIT0DoDnia, DbType.DateTime), P(pIT0Rodzina, DbType.Boolean), P(pIT0RodzinaOdDnia, DbType.DateTime), P(blokadaOdroczeniapodatku2022, DbType.Boolean),
                P(upr != null ? upr.Login : oper, DbType.AnsiString));
        }

        /// <summary>Czy osoba ma oświadczenie za rok.</summary>
        public static bool CzyIstnieje(int? nrEwid, int? rok)
        {
            return baza.PolDajInt("select count(*) from KPPodatkiOswiadczRok where NrEwid=@0 AND Rok=@1", Razem(P(nrEwid, DbType.Int32), P(rok, DbType.Int32))) > 0;
        }

        /// <summary>Czy osoba ma jakiekolwiek oświadczenie roczne.</summary>
        public static bool CzyIstnieje(int nrEwid)
        {
            return baza.PolDajInt("select count(*) from KPPodatkiOswiadczRok where NrEwid=@0", P(nrEwid, DbType.Int32)) > 0;
        }

        /// <summary>Oświadczenie osoby za rok; brak - null.</summary>
        public static KPPodatkiOswiadczRok DajObiekt(int? nrEwid, int? rok)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPPodatkiOswiadczRok where NrEwid=@0 AND Rok=@1", Razem(P(nrEwid, DbType.Int32), P(rok, DbType.Int32)));
            // Only the first row is turned into an object. With the key NrEwid plus Rok, at most
            // one row is expected.
            return dt.Rows.Count == 0 ? null : DataRow2KPPodatkiOswiadczRok(dt.Rows[0]);
        }

        /// <summary>Oświadczenia wszystkich osób za rok, w tabeli KPPodatkiOswiadczRok zbioru danych (ją zwraca).</summary>
        public static DataTable DajWszystkoRok(int rok, DataSet ds)
        {
            // PolDajDS_DA loads the rows into ds under NazwaTabeli. The method then returns that
            // same table from ds, ordered by NrEwid.
            baza.PolDajDS_DA("select " + Kolumny + " from KPPodatkiOswiadczRok where Rok=@0 order by NrEwid", NazwaTabeli, ds, P(rok, DbType.Int32));
            return ds.Tables[NazwaTabeli];
        }

        /// <summary>Osoby, które za rok rozlicza zakład pracy.</summary>
        public static int[] DajListeOsobDoRozliczeniaPrzezZakad(int rok)
        {
            List<int> w = new List<int>();
            // CzyRozliczaZaklad=1 keeps only rows with the flag set, so rows with 0 or NULL are
            // left out. The numbers come back in ascending order.
            foreach (DataRow r in baza.PolDajDT_DA("select NrEwid from KPPodatkiOswiadczRok where Rok=@0 AND CzyRozliczaZaklad=1 order by NrEwid", P(rok, DbType.Int32)).Rows)
                w.Add(Convert.ToInt32(r[0]));
            return w.ToArray();
        }

        public bool Dopisz()
        {
            baza.PolBezW("insert into KPPodatkiOswiadczRok (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, @25, @26, @27, @28, @29, @30, @31, @32, @33, GetDate())", Wartosci());
            return true;
        }

        public bool Modyfikuj()
        {
            string[] kolumny = KolumnyDanych.Split(new string[] { ", " }, StringSplitOptions.None);
            List<string> set = new List<string>();
            for (int i = 0; i < kolumny.Length; i++) set.Add(kolumny[i] + "=@" + (i + 2));
            // Reuses the full Wartosci array, so the parameter numbers line up with the insert in
            // Dopisz.
            baza.PolBezW("update KPPodatkiOswiadczRok set " + string.Join(", ", set.ToArray()) + ", Oper=@33, DataCzas=GetDate() where NrEwid=@0 AND Rok=@1", Wartosci());
            return true;
        }

        /// <summary>Przenosi oświadczenia roku okresu poprzedniego na rok nowego okresu (bez nadpisywania istniejących); zwraca liczbę wierszy.</summary>
        public static int KopiujTabeleDoNowegoOkresu(Uprawnienia upr, int okres, int popOkres)
        {
            // XOkresy is joined twice by OkresO: p is the previous period (@1) and n is the new
            // period (@0). Rows whose Rok equals the year of p.DataOd are copied with Rok set to
            // the year of n.DataOd. For example, previous DataOd 2023-12-01 and new DataOd
            // 2024-01-01 copy rows from 2023 to 2024. If both periods fall in the same year,
            // nothing is copied. A person who already has a row for the new year is skipped. The
            // Replace adds "t." before every column after the first, and the first gets it from
            // the literal. Oper becomes the login of the upr parameter, or a space when it is
            // null.
            return baza.PolBezW("insert into KPPodatkiOswiadczRok (" + Kolumny + ") select t.NrEwid, Year(n.DataOd), t." + KolumnyDanych.Replace(", ", ", t.") + ", @2, GetDate()" +
                " from KPPodatkiOswiadczRok t join XOkresy p on p.OkresO=@1 join XOkresy n on n.OkresO=@0 where t.Rok=Year(p.DataOd) AND Year(n.DataOd)<>t.Rok" +
                " AND not exists (select * from KPPodatkiOswiadczRok t2 where t2.NrEwid=t.NrEwid AND t2.Rok=Year(n.DataOd))",
                Razem(P(okres, DbType.Int32), P(popOkres, DbType.Int32), P(upr != null ? upr.Login : " ", DbType.AnsiString)));
        }

        /// <summary>
        /// Reads only the columns that exist in the row's table, so rows from narrower selects
        /// still convert. A missing column or a NULL becomes null for nullable fields and "" for
        /// text.
        /// </summary>
        public static KPPodatkiOswiadczRok DataRow2KPPodatkiOswiadczRok(DataRow dr)
        {
            KPPodatkiOswiadczRok o = new KPPodatkiOswiadczRok();
            DataColumnCollection c = dr.Table.Columns;
            Func<string, bool> jest = k => c.Contains(k) && !dr.IsNull(k);
            // Text is trimmed, which removes padding from fixed-length columns.
            Func<string, string> tekst = k => jest(k) ? Convert.ToString(dr[k]).Trim() : "";
            Func<string, int?> liczba = k => jest(k) ? Convert.ToInt32(dr[k]) : (int?)null;
            Func<string, decimal?> kwota = k => jest(k) ? Convert.ToDecimal(dr[k]) : (decimal?)null;
            Func<string, bool?> znacznik = k => jest(k) ? Convert.ToBoolean(dr[k]) : (bool?)null;
            Func<string, DateTime?> data = k => jest(k) ? Convert.ToDateTime(dr[k]) : (DateTime?)null;
            o.nrEwid = liczba("NrEwid"); o.rok = liczba("Rok");
            // Takes the first letter of the trimmed text: "  S " gives 'S'. An empty or missing
            // value leaves the field null.
            if (tekst("AdresDoPit").Length > 0) o.adresDoPit = tekst("AdresDoPit")[0];
            o.adKraj = tekst("AdKraj"); o.adWojew = tekst("AdWojew"); o.adPowiat = tekst("AdPowiat"); o.adGmina = tekst("AdGmina"); o.adNrGminy = liczba("AdNrGminy");
            o.adMiasto = tekst("AdMiasto"); o.adNrMiasta = liczba("AdNrMiasta"); o.adUlica = tekst("AdUlica"); o.adNrDomu = tekst("AdNrDomu"); o.adNrLokalu = tekst("AdNrLokalu");
            o.adKod = tekst("AdKod"); o.adPoczta = tekst("AdPoczta"); o.dataGenerowPit = data("DataGenerowPit"); o.rodzGenerowPit = tekst("RodzGenerowPit");
            o.czyRozliczaZaklad = znacznik("CzyRozliczaZaklad"); o.czyOpozniacProgi = znacznik("CzyOpozniacProgi"); o.czyPodnosicStopePodatkuUC = znacznik("CzyPodnosicStopePodatkuUC");
            o.kwotaZaniechaniaPodatku = kwota("KwotaZaniechaniaPodatku"); o.dataOdZaniechaniaPodatku = data("DataOdZaniechaniaPodatku"); o.skladkiZUS = kwota("SkladkiZUS");
            o.kwotaOdliczOdPodat = kwota("KwotaOdliczOdPodat"); o.rodzajOdliczOdPodatk = tekst("RodzajOdliczOdPodatk"); o.kwotaOdliczOdPrzych = kwota("KwotaOdliczOdPrzych");
            o.rodzajOdliczOdPrzych = tekst("RodzajOdliczOdPrzych"); o.czyZwolnieniePIT0 = znacznik("CzyZwolnieniePIT0"); o.zwolnieniePIT0OdDnia = data("ZwolnieniePIT0OdDnia");
            o.zwolnieniePIT0DoDnia = data("ZwolnieniePIT0DoDnia"); o.pIT0Rodzina = znacznik("PIT0Rodzina"); o.pIT0RodzinaOdDnia = data("PIT0RodzinaOdDnia");
            o.blokadaOdroczeniapodatku2022 = znacznik("BlokadaOdroczeniaPodatku2022"); o.oper = tekst("Oper"); o.dataCzas = data("DataCzas");
            return o;
        }
    }
}
