// Klasa dziedzinowa tabeli KPZDokU (zestawy dokumentów do umowy: dla typu umowy, rodzaju umowy
// i systemu wynagradzania - symbol wzorca dokumentu drukowanego przy danym typie zmiany umowy,
// np. U - umowa, A - aneks). Brakowała w częściach; metody z wywołań (CntrlKPZDokU, FrmKPZDokU),
// kolumny z zapytania PrzetwarzanieSeryjneDane (złączenie KPZDokU po TypUmowy, KodUmowy,
// SysWynagr, TypDok = TypZmiany, wynik SymbolDok).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Kadry.KPZDOKU
{
    /// <summary>
    /// Dokument zestawu do umowy (tabela KPZDokU); klucz: TypUmowy, KodUmowy, SysWynagr, TypDok.
    /// </summary>
    [InitDb]
    [InitUpr]
    public class KPZDokU
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPZDokU w kolejności zapytań.</summary>
        internal const string Kolumny = "TypUmowy, KodUmowy, SysWynagr, TypDok, SymbolDok, Oper, DataCzas";

        public string typUmowy = "";
        public string kodUmowy = "";
        public string sysWynagr = "";
        public string typDok = "";
        public string symbolDok = "";
        public string oper = "";
        public DateTime dataCzas = DateTime.MinValue;

        public KPZDokU() { }

        public KPZDokU(string typUmowy, string kodUmowy, string sysWynagr, string typDok, string symbolDok)
        {
            this.typUmowy = typUmowy;
            this.kodUmowy = kodUmowy;
            this.sysWynagr = sysWynagr;
            this.typDok = typDok;
            this.symbolDok = symbolDok;
        }

        private static object[] Tekst(string s) { return new object[] { s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length) }; }

        /// <summary>Wczytuje do tabeli "KPZDokU" dokumenty zestawu dla rodzaju umowy, systemu wynagradzania i typu umowy.</summary>
        public static DataSet DajWszystkoKodUmowySysWynagrTypUmowy(DataSet ds, string kodUmowy, string sysWynagr, string typUmowy)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPZDokU where KodUmowy=@0 AND SysWynagr=@1 AND TypUmowy=@2 order by TypDok", "KPZDokU", ds,
                Razem(Tekst(kodUmowy), Tekst(sysWynagr), Tekst(typUmowy)));
            return ds;
        }

        /// <summary>Czy dla typu umowy, rodzaju umowy i systemu wynagradzania jest zestaw (choć jeden dokument).</summary>
        public static bool CzyIsteniejeZestawDokumentow(string typUmowy, string rodzajUmowy, string sysWynagr)
        {
            return baza.PolDajInt("select count(*) from KPZDokU where TypUmowy=@0 AND KodUmowy=@1 AND SysWynagr=@2",
                Razem(Tekst(typUmowy), Tekst(rodzajUmowy), Tekst(sysWynagr))) > 0;
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli KPZDokU).</summary>
        public static KPZDokU DataRow2KPZDokU(DataRow dr)
        {
            KPZDokU k = new KPZDokU();
            DataColumnCollection c = dr.Table.Columns;
            if (c.Contains("TypUmowy") && !dr.IsNull("TypUmowy")) k.typUmowy = Convert.ToString(dr["TypUmowy"]).Trim();
            if (c.Contains("KodUmowy") && !dr.IsNull("KodUmowy")) k.kodUmowy = Convert.ToString(dr["KodUmowy"]).Trim();
            if (c.Contains("SysWynagr") && !dr.IsNull("SysWynagr")) k.sysWynagr = Convert.ToString(dr["SysWynagr"]).Trim();
            if (c.Contains("TypDok") && !dr.IsNull("TypDok")) k.typDok = Convert.ToString(dr["TypDok"]).Trim();
            if (c.Contains("SymbolDok") && !dr.IsNull("SymbolDok")) k.symbolDok = Convert.ToString(dr["SymbolDok"]).Trim();
            if (c.Contains("Oper") && !dr.IsNull("Oper")) k.oper = Convert.ToString(dr["Oper"]).Trim();
            if (c.Contains("DataCzas") && !dr.IsNull("DataCzas")) k.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return k;
        }

        /// <summary>Login zapisywany w kolumnie Oper: operatora z uprawnień, a bez nich - pole oper.</summary>
        private string Operator { get { return upr != null ? upr.Login : (string.IsNullOrEmpty(oper) ? " " : oper); } }

        /// <summary>Dopisuje dokument do zestawu; DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPZDokU (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, GetDate())",
                Razem(Tekst(typUmowy), Tekst(kodUmowy), Tekst(sysWynagr), Tekst(typDok), Tekst(symbolDok), Tekst(Operator)));
            return true;
        }

        /// <summary>Usuwa dokument o kluczu obiektu z zestawu.</summary>
        public bool Usun()
        {
            baza.PolBezW("delete from KPZDokU where TypUmowy=@0 AND KodUmowy=@1 AND SysWynagr=@2 AND TypDok=@3",
                Razem(Tekst(typUmowy), Tekst(kodUmowy), Tekst(sysWynagr), Tekst(typDok)));
            return true;
        }
    }
}
