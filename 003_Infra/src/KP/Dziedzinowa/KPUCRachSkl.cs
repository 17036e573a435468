// Klasa dziedzinowa tabeli KPUCRachSkl (składnik rachunku umowy cywilnoprawnej: kwota lub ilość składnika
// płacy rachunku, jego podstawa, tabela procentowa, waluta i etap, z którego pochodzi). Brakowała w
// częściach; pola z konstruktora wołanego przez CntrlKPZATR_UC_UMOWA, metody z wywołań listy płac
// (CntrlListaPlac: składniki rachunku na listę) i okna rachunków.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Składnik rachunku umowy cywilnoprawnej (tabela KPUCRachSkl); klucz: NrEwid, TypUmowy, NrUmowy, DataRachunku, NrRachunku, KodSkladn.</summary>
    [InitDb]
    [InitUpr]
    public class KPUCRachSkl
    {
        /// <summary>
        /// Static and shared by every instance; SetBaza must run before any query method, because
        /// each one calls baza directly.
        /// </summary>
        private static DostepBd baza = null;
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        internal const string Kolumny = "NrEwid, TypUmowy, NrUmowy, DataRachunku, NrRachunku, DataZmiany, KodSkladn, NrDokZlec, KodKlucza, KodSklPodstawy, KwotaBazowa, ProcPodstawy, Ilosc, Wartosc, "
            + "NrTabeliProc, Metoda, KodSklProgIlosc, DataWazn, Kateg, Waluta, PochodzenieEtap, OkresO, IndeksK, Oper, DataCzas";

        /// <summary>
        /// The key fields are nullable here. A null is sent to the database as DBNull through P.
        /// </summary>
        public int? nrEwid = null;
        public char? typUmowy = null;
        public string nrUmowy = "";
        public DateTime? dataRachunku = null;
        public int? nrRachunku = null;
        public DateTime? dataZmiany = null;
        public string kodSkladn = "";
        public string nrDokZlec = "";
        public string kodKlucza = "";
        public string kodSklPodstawy = null;
        public decimal? kwotaBazowa = null;
        public decimal? procPodstawy = null;
        public decimal? ilosc = null;
        public decimal? wartosc = null;
        public int? nrTabeliProc = null;
        public char? metoda = null;
        public string kodSklProgIlosc = null;
        public DateTime? dataWazn = null;
        public string kateg = "";
        public string waluta = "";
        public string pochodzenieEtap = "";
        public int? okresO = null;
        public int? indeksK = null;
        public string oper = "";
        public DateTime? dataCzas = null;

        public KPUCRachSkl() { }

        public KPUCRachSkl(int? nrEwid, char? typUmowy, string nrUmowy, DateTime? dataRachunku, int? nrRachunku, DateTime? dataZmiany, string kodSkladn, string nrDokZlec,
            string kodKlucza, string kodSklPodstawy, decimal? kwotaBazowa, decimal? procPodstawy, decimal? ilosc, decimal? wartosc, int? nrTabeliProc, char? metoda,
            string kodSklProgIlosc, DateTime? dataWazn, string kateg, string waluta, string pochodzenieEtap, int? okresO, int? indeksK, string oper, DateTime? dataCzas)
        {
            this.nrEwid = nrEwid; this.typUmowy = typUmowy; this.nrUmowy = nrUmowy; this.dataRachunku = dataRachunku; this.nrRachunku = nrRachunku;
            this.dataZmiany = dataZmiany; this.kodSkladn = kodSkladn; this.nrDokZlec = nrDokZlec; this.kodKlucza = kodKlucza; this.kodSklPodstawy = kodSklPodstawy;
            this.kwotaBazowa = kwotaBazowa; this.procPodstawy = procPodstawy; this.ilosc = ilosc; this.wartosc = wartosc; this.nrTabeliProc = nrTabeliProc;
            this.metoda = metoda; this.kodSklProgIlosc = kodSklProgIlosc; this.dataWazn = dataWazn; this.kateg = kateg; this.waluta = waluta;
            this.pochodzenieEtap = pochodzenieEtap; this.okresO = okresO; this.indeksK = indeksK; this.oper = oper; this.dataCzas = dataCzas;
        }

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst, brak wartości jako DBNull.</summary>
        private static object[] P(object w, DbType t)
        {
            // Unlike the pattern class, '\0' is sent as an empty string, and Math.Max below gives
            // it size 1. Any other char becomes its one-character string, for example 'U' becomes
            // "U".
            if (w is char) w = (char)w == '\0' ? "" : w.ToString();
            // Strings get their length as size (at least 1). Other values, including null, get 8,
            // and a null is sent as DBNull.Value.
            return new object[] { w ?? DBNull.Value, t, w is string ? Math.Max(1, ((string)w).Length) : 8 };
        }

        private object[] Wartosci()
        {
            // Positions 0 to 24 are the @0 to @24 placeholders. Oper and DataCzas are written
            // exactly as the object holds them, with no current user or time filled in.
            return Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(dataRachunku, DbType.DateTime), P(nrRachunku, DbType.Int32),
                P(dataZmiany, DbType.DateTime), P(kodSkladn, DbType.AnsiString), P(nrDokZlec, DbType.AnsiString), P(kodKlucza, DbType.AnsiString), P(kodSklPodstawy, DbType.AnsiString),
                P(kwotaBazowa, DbType.Decimal), P(procPodstawy, DbType.Decimal), P(ilosc, DbType.Decimal), P(wartosc, DbType.Decimal), P(nrTabeliProc, DbType.Int32),
                P(metoda, DbType.AnsiStringFixedLength), P(kodSklProgIlosc, DbType.AnsiString), P(dataWazn, DbType.DateTime), P(kateg, DbType.AnsiString), P(waluta, DbType.AnsiString),
                P(pochodzenieEtap, DbType.AnsiString), P(okresO, DbType.Int16), P(indeksK, DbType.Int32), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime));
        }

        /// <summary>
        /// Key fields stay null when the column is NULL. NrDokZlec, KodKlucza, Kateg, Waluta,
        /// PochodzenieEtap and Oper fall back to "".
        /// </summary>
        public static KPUCRachSkl DataRow2KPUCRachSkl(DataRow dr)
        {
            Func<string, string> t = k => dr.IsNull(k) ? null : Convert.ToString(dr[k]);
            Func<string, decimal?> d = k => dr.IsNull(k) ? (decimal?)null : Convert.ToDecimal(dr[k]);
            Func<string, int?> i = k => dr.IsNull(k) ? (int?)null : Convert.ToInt32(dr[k]);
            Func<string, DateTime?> dt = k => dr.IsNull(k) ? (DateTime?)null : Convert.ToDateTime(dr[k]);
            // Only the first character of the column text is kept; an empty or NULL column gives
            // null.
            Func<string, char?> z = k => string.IsNullOrEmpty(t(k)) ? (char?)null : t(k)[0];
            return new KPUCRachSkl(i("NrEwid"), z("TypUmowy"), t("NrUmowy"), dt("DataRachunku"), i("NrRachunku"), dt("DataZmiany"), t("KodSkladn"), t("NrDokZlec") ?? "",
                t("KodKlucza") ?? "", t("KodSklPodstawy"), d("KwotaBazowa"), d("ProcPodstawy"), d("Ilosc"), d("Wartosc"), i("NrTabeliProc"), z("Metoda"),
                t("KodSklProgIlosc"), dt("DataWazn"), t("Kateg") ?? "", t("Waluta") ?? "", t("PochodzenieEtap") ?? "", i("OkresO"), i("IndeksK"), t("Oper") ?? "", dt("DataCzas"));
        }

        /// <summary>Składniki rachunku o dacie i numerze umowy osoby, w kolejności kodów.</summary>
        public static KPUCRachSkl[] DajRachSklDlaPozycjiKPUCRachunki(int nrEwid, char typUmowy, string nrUmowy, DateTime dataRachunku, int nrRachunku)
        {
            // Matches the five-part invoice key and returns an empty array when the invoice has no
            // components.
            DataTable tab = baza.PolDajDT_DA("select " + Kolumny + " from KPUCRachSkl where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataRachunku=@3 AND NrRachunku=@4 order by KodSkladn",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(dataRachunku, DbType.DateTime), P(nrRachunku, DbType.Int32)));
            List<KPUCRachSkl> lista = new List<KPUCRachSkl>();
            foreach (DataRow dr in tab.Rows) lista.Add(DataRow2KPUCRachSkl(dr));
            return lista.ToArray();
        }

        /// <summary>
        /// NrDokZlec is compared through coalesce, and ParametryPelne sends a null document as "".
        /// So asking with no document matches rows where the column is NULL or empty.
        /// </summary>
        private const string KluczPelny = "NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataRachunku=@3 AND NrRachunku=@4 AND DataZmiany=@5 AND KodSkladn=@6 AND coalesce(NrDokZlec, '')=@7";

        private static object[] ParametryPelne(int? nrEwid, char? typUmowy, string nrUmowy, DateTime? dataRachunku, int? nrRachunku, DateTime? dataZmiany, string kodSkladn, string nrDokZlec)
        {
            return Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(dataRachunku, DbType.DateTime), P(nrRachunku, DbType.Int32),
                P(dataZmiany, DbType.DateTime), P(kodSkladn, DbType.AnsiString), P(nrDokZlec ?? "", DbType.AnsiString));
        }

        /// <summary>Czy rachunek ma składnik o kodzie z datą zmiany wzorca i dokumentem zlecenia.</summary>
        public static bool CzyIstnieje(int? nrEwid, char? typUmowy, string nrUmowy, DateTime? dataRachunku, int? nrRachunku, DateTime? dataZmiany, string kodSkladn, string nrDokZlec)
        {
            // Any matching row, counted above zero, means the component exists.
            return baza.PolDajInt("select count(*) from KPUCRachSkl where " + KluczPelny, ParametryPelne(nrEwid, typUmowy, nrUmowy, dataRachunku, nrRachunku, dataZmiany, kodSkladn, nrDokZlec)) > 0;
        }

        /// <summary>Składnik rachunku o kodzie z datą zmiany wzorca i dokumentem zlecenia; null, gdy go nie ma.</summary>
        public static KPUCRachSkl DajObiekt(int? nrEwid, char? typUmowy, string nrUmowy, DateTime? dataRachunku, int? nrRachunku, DateTime? dataZmiany, string kodSkladn, string nrDokZlec)
        {
            // Only the first row of the result is used; no row gives null.
            DataTable tab = baza.PolDajDT_DA("select " + Kolumny + " from KPUCRachSkl where " + KluczPelny, ParametryPelne(nrEwid, typUmowy, nrUmowy, dataRachunku, nrRachunku, dataZmiany, kodSkladn, nrDokZlec));
            return tab.Rows.Count > 0 ? DataRow2KPUCRachSkl(tab.Rows[0]) : null;
        }

        /// <summary>Składnik o kodzie rachunku o numerze nrRachunku umowy; null, gdy go nie ma.</summary>
        public static KPUCRachSkl DajObiekt(int? nrEwid, char? typUmowy, string nrUmowy, int? nrRachunku, string kodSkladn)
        {
            // The invoice date is not part of the condition. When several invoices share the
            // number, the row from the latest DataRachunku is returned because of the descending
            // order.
            DataTable tab = baza.PolDajDT_DA("select " + Kolumny + " from KPUCRachSkl where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND NrRachunku=@3 AND KodSkladn=@4 order by DataRachunku desc",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(nrRachunku, DbType.Int32), P(kodSkladn, DbType.AnsiString)));
            return tab.Rows.Count > 0 ? DataRow2KPUCRachSkl(tab.Rows[0]) : null;
        }

        /// <summary>Symbol waluty składników rachunku (pierwszy niepusty wg kodów); pusty, gdy rachunek go nie ma.</summary>
        public static string DajSymbolWalutyRachunku(int? nrEwid, char? typUmowy, string nrUmowy, int? nrRachunku)
        {
            // The date is not filtered, and rows are sorted by code only; the first non-empty
            // currency found is trimmed and returned.
            DataTable tab = baza.PolDajDT_DA("select Waluta from KPUCRachSkl where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND NrRachunku=@3 AND coalesce(Waluta, '')<>'' order by KodSkladn",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(nrRachunku, DbType.Int32)));
            return tab.Rows.Count > 0 ? Convert.ToString(tab.Rows[0][0]).Trim() : "";
        }

        /// <summary>Usuwa wszystkie składniki rachunku.</summary>
        public static void UsunSkladnikiRachunku(KPUCRachunki rachunek)
        {
            // Every component code of the invoice is removed; the key is read from the fields of
            // the given invoice object.
            baza.PolBezW("delete from KPUCRachSkl where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataRachunku=@3 AND NrRachunku=@4",
                Razem(P(rachunek.nrEwid, DbType.Int32), P(rachunek.typUmowy, DbType.AnsiStringFixedLength), P(rachunek.nrUmowy, DbType.AnsiString), P(rachunek.dataRachunku, DbType.DateTime), P(rachunek.nrRachunku, DbType.Int32)));
        }

        public bool Dopisz()
        {
            // The 25 placeholders follow the Kolumny order filled by Wartosci. The method returns
            // true whenever PolBezW returns.
            baza.PolBezW("insert into KPUCRachSkl (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24)", Wartosci());
            return true;
        }

        /// <summary>Składniki rachunku o numerze nrRachunku umowy do tabeli KPUCRachSkl zbioru danych, w kolejności kodów.</summary>
        public static DataSet DajWszystkoSkladnikiRachunku(DataSet ds, int? nrEwid, char? typUmowy, string nrUmowy, int? nrRachunku)
        {
            // Fills the KPUCRachSkl table of the given DataSet and returns that same DataSet.
            baza.PolDajDS_DA("select " + Kolumny + " from KPUCRachSkl where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND NrRachunku=@3 order by KodSkladn", "KPUCRachSkl", ds,
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(nrRachunku, DbType.Int32)));
            return ds;
        }

        /// <summary>Brutto rachunku: suma wartości jego składników wypłaty (typ składnika płacy W); brak takich - null.</summary>
        public static decimal? DajSumeBruttoDlaRachunku(int? nrEwid, char? typUmowy, string nrUmowy, int? nrRachunku)
        {
            // Only components of type W in XSlSkPl are summed, across every invoice date with this
            // number. sum over no such rows gives NULL, which becomes null below.
            DataTable tab = baza.PolDajDT_DA("select sum(r.Wartosc) from KPUCRachSkl r join XSlSkPl s on s.KodSkl=r.KodSkladn where r.NrEwid=@0 AND r.TypUmowy=@1 AND r.NrUmowy=@2 AND r.NrRachunku=@3 AND s.TypSkPl='W'",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(nrRachunku, DbType.Int32)));
            return tab.Rows.Count > 0 && !tab.Rows[0].IsNull(0) ? Convert.ToDecimal(tab.Rows[0][0]) : (decimal?)null;
        }

        /// <summary>
        /// Składniki rachunku do wyliczeń obliczeniami listy płac (KPOblicz_Proc): wiersze w układzie składników listy
        /// (rejestr 'C', rok i miesiąc obrachunku i numer listy podane, wartości listy, bilansowa i w walucie listy równe
        /// wartości składnika, kolejności ze słownika składników, kolejne numery pozycji) wraz z kolumnami składnika rachunku.
        /// </summary>
        public static DataTable DajWszystkoSkladnikiRachunkuDoWyliczen(int? nrEwid, char? typUmowy, string nrUmowy, int nrRachunku, int nrListy, int rokObrach, int mcObrach)
        {
            // @4, @5 and @6 are each used twice, as the settlement and due year and month, and as
            // the list number. The left join keeps components missing from XSlSkPl, with
            // calculation and deduction order 0. A NULL value is read as 0 in all three value
            // columns, and both exchange rates are fixed at 1.
            DataTable dt = baza.PolDajDT_DA("select r.OkresO, 'C' as RejestrLP, @4 as RokObrach, @5 as McObrach, @6 as NrListy, 0 as IdPozycjiLP, r.NrEwid, r.NrUmowy as NrUmowyWyplaty,"
                + " r.TypUmowy, r.NrUmowy, 'P' as PodstDodat, r.KodSkladn as KodSkPl, '' as OpisPzycji, coalesce(r.Wartosc, 0) as WartoscLP, null as NrAbsencji, null as NrZasilku,"
                + " null as OkresAbsOd, null as OkresAbsDo, @4 as RokNalezny, @5 as McNalezny, 0 as KwartalNalezny, r.Waluta as SyWaluty, 1 as KursDoWalutyBilansowej,"
                + " coalesce(r.Wartosc, 0) as WartoscBilansowa, 1 as KursDoWalutyLP, coalesce(r.Wartosc, 0) as WartoscWalutyLP, 'UCR' as SymbDokPlac, '' as NrDokumZrodlo,"
                + " r.PochodzenieEtap, coalesce(k.KolejnoscOblicz, 0) as KolejnoscObliczania, coalesce(k.KolejnoscPotrac, 0) as KolejnoscPotracania, 0 as IloscDniPracy,"
                + " 0 as DniRobAbsencji, 0 as GodzRobAbsencji, r.IndeksK, r.Oper, r.DataCzas, r.DataRachunku, r.NrRachunku, r.DataZmiany, r.KodSkladn, r.NrDokZlec, r.KodKlucza,"
                + " r.KodSklPodstawy, r.KwotaBazowa, r.ProcPodstawy, r.Ilosc, r.Wartosc, r.NrTabeliProc, r.Metoda, r.KodSklProgIlosc, r.DataWazn, r.Kateg, r.Waluta"
                + " from KPUCRachSkl r left join XSlSkPl k on k.KodSkl=r.KodSkladn where r.NrEwid=@0 AND r.TypUmowy=@1 AND r.NrUmowy=@2 AND r.NrRachunku=@3 order by KolejnoscObliczania, r.KodSkladn",
                Razem(P(nrEwid, DbType.Int32), P(typUmowy, DbType.AnsiStringFixedLength), P(nrUmowy, DbType.AnsiString), P(nrRachunku, DbType.Int32),
                    P(rokObrach, DbType.Int32), P(mcObrach, DbType.Int32), P(nrListy, DbType.Int32)));
            // Clone copies only the columns, so their types can still be changed;
            // DataColumn.DataType cannot be changed once the table holds rows. Literal columns
            // such as 0 or 1 come back with the type the provider gives them, so they are switched
            // to int or decimal here.
            DataTable wynik = dt.Clone();
            wynik.Columns["IdPozycjiLP"].DataType = typeof(int);
            foreach (string k in new[] { "WartoscLP", "WartoscBilansowa", "WartoscWalutyLP", "KursDoWalutyBilansowej", "KursDoWalutyLP", "DniRobAbsencji", "GodzRobAbsencji" })
                wynik.Columns[k].DataType = typeof(decimal);
            int id = 0;
            foreach (DataRow r in dt.Rows)
            {
                // Rows.Add with ItemArray converts each value to the new column types, for example
                // an integer rate of 1 becomes the decimal 1.
                DataRow w = wynik.Rows.Add(r.ItemArray);
                // Rows are numbered 1, 2, 3 and so on in the query order (calculation order, then
                // code), replacing the 0 placed in the query.
                w["IdPozycjiLP"] = ++id;
            }
            return wynik;
        }

        /// <summary>Zapisuje zmienione pola składnika rachunku (klucz: osoba, umowa, data i numer rachunku, kod składnika).</summary>
        public bool Modyfikuj()
        {
            // The match uses only @0 to @4 and @6, so DataZmiany (@5) and NrDokZlec (@7) are
            // updated instead of matched. Every row sharing those six values is given the same new
            // field values.
            baza.PolBezW("update KPUCRachSkl set DataZmiany=@5, NrDokZlec=@7, KodKlucza=@8, KodSklPodstawy=@9, KwotaBazowa=@10, ProcPodstawy=@11, Ilosc=@12, Wartosc=@13, NrTabeliProc=@14,"
                + " Metoda=@15, KodSklProgIlosc=@16, DataWazn=@17, Kateg=@18, Waluta=@19, PochodzenieEtap=@20, OkresO=@21, IndeksK=@22, Oper=@23, DataCzas=@24"
                + " where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataRachunku=@3 AND NrRachunku=@4 AND KodSkladn=@6", Wartosci());
            return true;
        }

        public bool Usun()
        {
            // Matches the same six values as Modyfikuj. Wartosci still supplies all 25 triples,
            // but only the placeholders named in the condition are used.
            baza.PolBezW("delete from KPUCRachSkl where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataRachunku=@3 AND NrRachunku=@4 AND KodSkladn=@6", Wartosci());
            return true;
        }
    }
}
