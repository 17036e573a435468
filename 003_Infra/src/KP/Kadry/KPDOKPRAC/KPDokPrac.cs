// Klasa dziedzinowa tabeli KPDokPrac (dokument kadrowy pracownika utworzony ze wzorca). Brakowała w częściach; kolumny
// z zapytań serii wydruków (PrzetwarzanieSeryjneDane), konstruktor i metody z wywołań CntrlKPDOKPRAC i CntrlKPPLAWYPLATYDOK.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Dokument kadrowy pracownika (tabela KPDokPrac); klucz: TypDok, SymbolDok, NazwaDok.</summary>
    [InitDb]
    [InitUpr]
    public partial class KPDokPrac
    {
        /// <summary>
        /// This connection is static and shared by every query and write method in the class, so
        /// SetBaza must have set it before any of them runs.
        /// </summary>
        private static DostepBd baza = null;
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPDokPrac w kolejności konstruktora.</summary>
        internal const string Kolumny = "TypDok, SymbolDok, NazwaDok, TypUmowy, NrEwid, NrUmowy, Rok, SymbolDziennika, LpDok, DataDokumentu, DataUtworzenia, Data1Druk, DataDruk, DataAkcept, DataBlokowania, DataPrzekazania, BlokadaEdycji, OperAkcept, Komentarz, OpisDok, Oper, DataCzas";

        /// <summary>
        /// typDok, symbolDok and nazwaDok form the key. Modyfikuj and Usun use these values in
        /// their where clause, so they must match the stored row.
        /// </summary>
        public string typDok = "";
        public string symbolDok = "";
        public string nazwaDok = "";
        /// <summary>
        /// The contract type is stored as a single fixed-length character. Null means no type, and
        /// a missing value reads back as null.
        /// </summary>
        public char? typUmowy = null;
        public int nrEwid = 0;
        public string nrUmowy = "";
        /// <summary>
        /// The year and the journal symbol define the numbering sequence used by DajNastepnyNumer.
        /// </summary>
        public int rok = 0;
        public string symbolDziennika = "";
        public int lpDok = 0;
        public DateTime? dataDokumentu = null;
        public DateTime? dataUtworzenia = null;
        public DateTime? data1Druk = null;
        public DateTime? dataDruk = null;
        public DateTime? dataAkcept = null;
        public DateTime? dataBlokowania = null;
        public DateTime? dataPrzekazania = null;
        /// <summary>
        /// When set, the document windows block editing and acceptance, and the details window
        /// shows the document read-only.
        /// </summary>
        public bool blokadaEdycji = false;
        public string operAkcept = "";
        public string komentarz = "";
        public string opisDok = "";
        public string oper = "";
        public DateTime? dataCzas = null;

        public KPDokPrac() { }

        /// <summary>
        /// Parameters follow the column order of Kolumny; DajObiekt and DataRow2KPDokPrac fill them
        /// from a result row.
        /// </summary>
        public KPDokPrac(string typDok, string symbolDok, string nazwaDok, char? typUmowy, int nrEwid, string nrUmowy,
                         int rok, string symbolDziennika, int lpDok, DateTime? dataDokumentu, DateTime? dataUtworzenia,
                         DateTime? data1Druk, DateTime? dataDruk, DateTime? dataAkcept, DateTime? dataBlokowania,
                         DateTime? dataPrzekazania, bool blokadaEdycji, string operAkcept, string komentarz, string opisDok,
                         string oper, DateTime? dataCzas)
        {
            this.typDok = typDok; this.symbolDok = symbolDok; this.nazwaDok = nazwaDok; this.typUmowy = typUmowy;
            this.nrEwid = nrEwid; this.nrUmowy = nrUmowy; this.rok = rok; this.symbolDziennika = symbolDziennika;
            this.lpDok = lpDok; this.dataDokumentu = dataDokumentu; this.dataUtworzenia = dataUtworzenia;
            this.data1Druk = data1Druk; this.dataDruk = dataDruk; this.dataAkcept = dataAkcept;
            this.dataBlokowania = dataBlokowania; this.dataPrzekazania = dataPrzekazania; this.blokadaEdycji = blokadaEdycji;
            this.operAkcept = operAkcept; this.komentarz = komentarz; this.opisDok = opisDok; this.oper = oper; this.dataCzas = dataCzas;
        }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        /// <summary>
        /// Both null and DBNull give null; other values go through Convert.ToDateTime.
        /// </summary>
        private static DateTime? Data(object w) { return w == null || w == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(w); }
        /// <summary>
        /// Both null and DBNull give an empty string, so text fields are never null after reading.
        /// </summary>
        private static string Tekst(object w) { return w == null || w == DBNull.Value ? "" : Convert.ToString(w); }

        /// <summary>Następny numer dokumentu w dzienniku w roku daty dokumentu.</summary>
        public static int DajNastepnyNumer(string symbolDziennika, DateTime dataDok)
        {
            // The next number is the highest LpDok for the journal and the year of dataDok, plus
            // one. For example, stored numbers 1, 2 and 5 give 6. With no rows, coalesce gives 0 +
            // 1 = 1.
            return baza.PolDajInt("select coalesce(max(LpDok), 0) + 1 from KPDokPrac where SymbolDziennika=@0 and Rok=@1",
                Razem(P(symbolDziennika, DbType.AnsiString), P(dataDok.Year, DbType.Int32)));
        }

        /// <summary>Dokument o podanym kluczu; null, gdy go nie ma.</summary>
        public static KPDokPrac DajObiekt(string typDok, string symbolDok, string nazwaDok)
        {
            // The three key columns select at most one document; the column list is the same as
            // the constructor's.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPDokPrac where TypDok=@0 and SymbolDok=@1 and NazwaDok=@2",
                Razem(P(typDok, DbType.AnsiString), P(symbolDok, DbType.AnsiString), P(nazwaDok, DbType.AnsiString)));
            // A missing key gives null rather than an exception.
            if (dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            string tu = Tekst(r["TypUmowy"]);
            return new KPDokPrac(Tekst(r["TypDok"]), Tekst(r["SymbolDok"]), Tekst(r["NazwaDok"]), tu.Length > 0 ? tu[0] : (char?)null,
                Convert.ToInt32(r["NrEwid"]), Tekst(r["NrUmowy"]), Convert.ToInt32(r["Rok"]), Tekst(r["SymbolDziennika"]),
                Convert.ToInt32(r["LpDok"]), Data(r["DataDokumentu"]), Data(r["DataUtworzenia"]), Data(r["Data1Druk"]),
                Data(r["DataDruk"]), Data(r["DataAkcept"]), Data(r["DataBlokowania"]), Data(r["DataPrzekazania"]),
                Convert.ToBoolean(r["BlokadaEdycji"]), Tekst(r["OperAkcept"]), Tekst(r["Komentarz"]), Tekst(r["OpisDok"]),
                Tekst(r["Oper"]), Data(r["DataCzas"]));
        }

        /// <summary>Dokumenty umowy pracownika do tabeli KPDokPrac zbioru danych.</summary>
        public static DataSet DajWszystkoFrmKPDOKPRACNrEwidTypUmowyNrUmowy(DataSet ds, int nrEwid, string typUmowy, string nrUmowy)
        {
            // A null contract type or number is sent as an empty string. Rows are ordered by
            // document date, then by number within that date.
            return baza.PolDajDS_DA("select " + Kolumny + " from KPDokPrac where NrEwid=@0 and TypUmowy=@1 and NrUmowy=@2 order by DataDokumentu, LpDok", "KPDokPrac", ds,
                Razem(P(nrEwid, DbType.Int32), P(typUmowy ?? "", DbType.AnsiStringFixedLength), P(nrUmowy ?? "", DbType.AnsiString)));
        }

        /// <summary>Dokumenty umowy pracownika danego typu z dnia dokumentu.</summary>
        public static DataSet DajWszystkoFrmKPDOKPRACNrEwidTypUmowyNrUmowyTypDokDataDok(DataSet ds, int nrEwid, string typUmowy, string nrUmowy, string typDok, DateTime dataDok)
        {
            // This matches one change of the contract: the document type plus an exact document
            // date.
            return baza.PolDajDS_DA("select " + Kolumny + " from KPDokPrac where NrEwid=@0 and TypUmowy=@1 and NrUmowy=@2 and TypDok=@3 and DataDokumentu=@4 order by LpDok", "KPDokPrac", ds,
                Razem(P(nrEwid, DbType.Int32), P(typUmowy ?? "", DbType.AnsiStringFixedLength), P(nrUmowy ?? "", DbType.AnsiString), P(typDok, DbType.AnsiString), P(dataDok, DbType.DateTime)));
        }

        /// <summary>Dokumenty pracownika danego typu; typ umowy null znaczy każdy.</summary>
        public static DataSet DajWszystkoFrmKPDOKPRACNrEwidTypUmowyTypDok(DataSet ds, int nrEwid, string typUmowy, string typDok)
        {
            // With a null contract type, that condition is left out, so documents of every
            // contract type are returned.
            if (typUmowy == null)
                return baza.PolDajDS_DA("select " + Kolumny + " from KPDokPrac where NrEwid=@0 and TypDok=@1 order by DataDokumentu, LpDok", "KPDokPrac", ds,
                    Razem(P(nrEwid, DbType.Int32), P(typDok, DbType.AnsiString)));
            return baza.PolDajDS_DA("select " + Kolumny + " from KPDokPrac where NrEwid=@0 and TypDok=@1 and TypUmowy=@2 order by DataDokumentu, LpDok", "KPDokPrac", ds,
                Razem(P(nrEwid, DbType.Int32), P(typDok, DbType.AnsiString), P(typUmowy, DbType.AnsiStringFixedLength)));
        }

        #endregion

        private object[] Wartosci()
        {
            return Razem(P(typDok, DbType.AnsiString), P(symbolDok, DbType.AnsiString), P(nazwaDok, DbType.AnsiString),
                P(typUmowy.HasValue ? (object)typUmowy.Value : null, DbType.AnsiStringFixedLength), P(nrEwid, DbType.Int32), P(nrUmowy, DbType.AnsiString),
                P(rok, DbType.Int32), P(symbolDziennika, DbType.AnsiString), P(lpDok, DbType.Int32), P(dataDokumentu, DbType.DateTime),
                P(dataUtworzenia, DbType.DateTime), P(data1Druk, DbType.DateTime), P(dataDruk, DbType.DateTime), P(dataAkcept, DbType.DateTime),
                P(dataBlokowania, DbType.DateTime), P(dataPrzekazania, DbType.DateTime), P(blokadaEdycji, DbType.Boolean),
                P(operAkcept, DbType.AnsiString), P(komentarz, DbType.AnsiString), P(opisDok, DbType.AnsiString), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime));
        }

        /// <summary>Dopisuje dokument.</summary>
        public bool Dopisz()
        {
            // The 22 placeholders map one-to-one to the columns of Kolumny.
            baza.PolBezW("insert into KPDokPrac (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21)", Wartosci());
            // True is returned unconditionally; the result carries no success information.
            return true;
        }

        /// <summary>Zapisuje zmienione pola dokumentu o tym samym kluczu.</summary>
        public bool Modyfikuj()
        {
            // The key columns @0 to @2 are only matched, never set. If the key fields of a loaded
            // object change, the update targets a different row, or none.
            baza.PolBezW("update KPDokPrac set TypUmowy=@3, NrEwid=@4, NrUmowy=@5, Rok=@6, SymbolDziennika=@7, LpDok=@8, DataDokumentu=@9, DataUtworzenia=@10, Data1Druk=@11, DataDruk=@12, DataAkcept=@13, DataBlokowania=@14, DataPrzekazania=@15, BlokadaEdycji=@16, OperAkcept=@17, Komentarz=@18, OpisDok=@19, Oper=@20, DataCzas=@21 where TypDok=@0 and SymbolDok=@1 and NazwaDok=@2", Wartosci());
            return true;
        }

        /// <summary>Usuwa dokument.</summary>
        public bool Usun()
        {
            // Only the key fields are used; the other fields of the object do not affect the
            // delete.
            baza.PolBezW("delete from KPDokPrac where TypDok=@0 and SymbolDok=@1 and NazwaDok=@2",
                Razem(P(typDok, DbType.AnsiString), P(symbolDok, DbType.AnsiString), P(nazwaDok, DbType.AnsiString)));
            return true;
        }
    }
}
