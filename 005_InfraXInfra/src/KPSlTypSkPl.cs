// Klasa dziedzinowa tabeli KPSlTypSkPl (typy składników płac w obszarze słownika składników:
// SySlowSkPl, np. A - absencje, U - składki ZUS; typ, nazwa skrócona, czy prywatny, numer tablicy
// limitów KP). Brakowała w części; pola z konstruktora (import GenerSQL), metody z wywołań
// (CtrlKPSlTypSkPl, CtrlXSlSkPl, słowniki ZUS KP, dokumenty pracownicze, roczna karta pracy).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra.XKP;

namespace Infra.XInfra
{
    /// <summary>Typ składnika płac (tabela KPSlTypSkPl); klucz: SySlowSkPl, TypSkPl.</summary>
    [InitDb]
    [InitUpr]
    public class KPSlTypSkPl : IKlasaDziedzinowa
    {
        /// <summary>
        /// Shared by every instance. SetBaza must run before any query or write in this class, or
        /// the calls on baza throw NullReferenceException.
        /// </summary>
        private static DostepBd baza = null;
        /// <summary>
        /// Read only by Operator, which falls back to the login when oper is empty; it may stay
        /// null.
        /// </summary>
        private static Uprawnienia upr;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>
        /// One column list serves the selects and the insert. The insert's value placeholders
        /// follow this order, and DataRow2KPSlTypSkPl reads the same names.
        /// </summary>
        internal const string Kolumny = "SySlowSkPl, TypSkPl, NazwaSkr, Prywatny, NrTablicyKP, ZaliczacSwieta, Oper, DataCzas";

        public char sySlowSkPl = ' ';
        public string typSkPl = "";
        public string nazwaSkr = "";
        public bool prywatny = false;
        public int nrTablicyKP = 0;
        /// <summary>Czy typ zalicza święta (ustawia import GenerSQL).</summary>
        public bool zaliczacSwieta = false;
        public string oper = "";
        public DateTime dataCzas = XKPConst.DataZerowa;

        public KPSlTypSkPl() { }

        /// <summary>
        /// zaliczacSwieta is not a parameter, so it stays false after this constructor.
        /// </summary>
        public KPSlTypSkPl(char sySlowSkPl, string typSkPl, string nazwaSkr, bool prywatny, int nrTablicyKP, string oper, DateTime dataCzas)
        {
            this.sySlowSkPl = sySlowSkPl;
            this.typSkPl = typSkPl;
            this.nazwaSkr = nazwaSkr;
            this.prywatny = prywatny;
            this.nrTablicyKP = nrTablicyKP;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>
        /// Flattens values into triples of value, DbType and size for the baza calls. A DateTime
        /// goes as DbType.DateTime of size 8; anything else goes as its text, as AnsiString, with
        /// size at least 1. For example, Par('A', "ZUS") gives "A", AnsiString, 1, "ZUS",
        /// AnsiString, 3, and an empty string still gets size 1.
        /// </summary>
        private static object[] Par(params object[] wartosci)
        {
            List<object> w = new List<object>();
            foreach (object o in wartosci)
            {
                if (o is DateTime) { w.Add(o); w.Add(DbType.DateTime); w.Add(8); continue; }
                string s = Convert.ToString(o) ?? "";
                w.Add(s); w.Add(DbType.AnsiString); w.Add(Math.Max(1, s.Length));
            }
            return w.ToArray();
        }

        /// <summary>
        /// Sets the key SySlowSkPl, TypSkPl only when the table has none yet, so repeated loads
        /// into the same dataset keep it. Rows.Find, as used by AktualizujRekord, then works on the
        /// loaded table.
        /// </summary>
        private static DataSet UstawKlucz(DataSet ds)
        {
            DataTable t = ds.Tables["KPSlTypSkPl"];
            if (t.PrimaryKey.Length == 0) t.PrimaryKey = new DataColumn[] { t.Columns["SySlowSkPl"], t.Columns["TypSkPl"] };
            return ds;
        }

        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPSlTypSkPl order by SySlowSkPl, TypSkPl", "KPSlTypSkPl", ds);
            return UstawKlucz(ds);
        }

        /// <summary>Typy jednego obszaru słownika składników do tabeli "KPSlTypSkPl" zbioru danych.</summary>
        public static DataSet DajObszarSlownika(string sySlowSkPl, DataSet ds)
        {
            // The area comes as a string here but as a char in the other queries; Par turns both
            // into the same text.
            baza.PolDajDS_DA("select " + Kolumny + " from KPSlTypSkPl where SySlowSkPl=@0 order by TypSkPl", "KPSlTypSkPl", ds, Par(sySlowSkPl));
            return UstawKlucz(ds);
        }

        public static KPSlTypSkPl DajObiekt(char sySlowSkPl, string typSkPl)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPSlTypSkPl where SySlowSkPl=@0 AND TypSkPl=@1", Par(sySlowSkPl, typSkPl));
            // Only the first row is read; when there is no row, the result is null.
            return dt.Rows.Count == 0 ? null : DataRow2KPSlTypSkPl(dt.Rows[0]);
        }

        public static bool CzyIstnieje(char sySlowSkPl, string typSkPl)
        {
            return baza.PolDajInt("select count(*) from KPSlTypSkPl where SySlowSkPl=@0 AND TypSkPl=@1", Par(sySlowSkPl, typSkPl)) > 0;
        }

        /// <summary>Czy typ jest użyty przez składnik płac (XSlSkPl) swojego obszaru.</summary>
        public static bool PowiazaniaTypSkPl(char sySlowSkPl, string typSkPl)
        {
            // Counts rows of XSlSkPl, not of KPSlTypSkPl, so true means some XSlSkPl row of that
            // area carries this type.
            return baza.PolDajInt("select count(*) from XSlSkPl where SySlowSkPl=@0 AND TypSkPl=@1", Par(sySlowSkPl, typSkPl)) > 0;
        }

        /// <summary>Typy obszaru (TypSkPl, NazwaSkr), których tytuł ubezpieczenia o statusie nie ma jeszcze w KPSlSklZUS na datę zmiany.</summary>
        public static DataTable DajTabeleBrakujacych(char sySlowSkPl, string kodUB, char statusUB, DateTime dataZmiany)
        {
            // Lists the area's types for which the subquery finds no TypSkladki row with that
            // insurance code, status and change date.
            return baza.PolDajDT_DA("select TypSkPl, NazwaSkr from KPSlTypSkPl where SySlowSkPl=@0 AND TypSkPl not in " +
                "(select TypSkladki from KPSlSklZUS where KodUbZUS=@1 AND StatusUb=@2 AND DataZmiany=@3) order by TypSkPl",
                Par(sySlowSkPl, kodUB, statusUB, dataZmiany));
        }

        /// <summary>Typy obszaru (TypSkPl, NazwaSkr), których definicja tytułu ubezpieczenia nie ma jeszcze w KPSlTytUZUSDef na datę zmiany.</summary>
        public static DataTable DajTabeleBrakujacychDEF(char sySlowSkPl, string kodUB, DateTime dataZmiany)
        {
            return baza.PolDajDT_DA("select TypSkPl, NazwaSkr from KPSlTypSkPl where SySlowSkPl=@0 AND TypSkPl not in " +
                "(select TypSkladki from KPSlTytUZUSDef where KodUbZUS=@1 AND DataZmiany=@2) order by TypSkPl",
                Par(sySlowSkPl, kodUB, dataZmiany));
        }

        /// <summary>
        /// Copies only columns that are present and not null, so a partial select such as TypSkPl,
        /// NazwaSkr leaves the other fields at their defaults. Strings are trimmed, and SySlowSkPl
        /// keeps only its first character, with empty text becoming a blank.
        /// </summary>
        public static KPSlTypSkPl DataRow2KPSlTypSkPl(DataRow dr)
        {
            KPSlTypSkPl k = new KPSlTypSkPl();
            DataColumnCollection c = dr.Table.Columns;
            if (c.Contains("SySlowSkPl") && !dr.IsNull("SySlowSkPl")) { string s = Convert.ToString(dr["SySlowSkPl"]); k.sySlowSkPl = s.Length == 0 ? ' ' : s[0]; }
            if (c.Contains("TypSkPl") && !dr.IsNull("TypSkPl")) k.typSkPl = Convert.ToString(dr["TypSkPl"]).Trim();
            if (c.Contains("NazwaSkr") && !dr.IsNull("NazwaSkr")) k.nazwaSkr = Convert.ToString(dr["NazwaSkr"]).Trim();
            if (c.Contains("Prywatny") && !dr.IsNull("Prywatny")) k.prywatny = Convert.ToBoolean(dr["Prywatny"]);
            if (c.Contains("NrTablicyKP") && !dr.IsNull("NrTablicyKP")) k.nrTablicyKP = Convert.ToInt32(dr["NrTablicyKP"]);
            if (c.Contains("ZaliczacSwieta") && !dr.IsNull("ZaliczacSwieta")) k.zaliczacSwieta = Convert.ToBoolean(dr["ZaliczacSwieta"]);
            if (c.Contains("Oper") && !dr.IsNull("Oper")) k.oper = Convert.ToString(dr["Oper"]).Trim();
            if (c.Contains("DataCzas") && !dr.IsNull("DataCzas")) k.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return k;
        }

        /// <summary>
        /// Writes record oper when it is set, otherwise the login from upr, otherwise a single
        /// space.
        /// </summary>
        private string Operator { get { return !string.IsNullOrEmpty(oper) ? oper : (upr != null ? upr.Login : " "); } }

        public bool Dopisz()
        {
            // Each argument triple is value, DbType and size, numbered @0 to @6 in argument order.
            // Operator is @5 and zaliczacSwieta is @6, so the values list @6 before @5 to match
            // ZaliczacSwieta, Oper in Kolumny. DataCzas takes the server time from GetDate().
            baza.PolBezW("insert into KPSlTypSkPl (" + Kolumny + ") values (@0, @1, @2, @3, @4, @6, @5, GetDate())",
                sySlowSkPl.ToString(), DbType.StringFixedLength, 1, typSkPl, DbType.AnsiString, Math.Max(1, typSkPl.Length),
                nazwaSkr ?? "", DbType.AnsiString, Math.Max(1, (nazwaSkr ?? "").Length), prywatny, DbType.Boolean, 1,
                nrTablicyKP, DbType.Int32, 4, Operator, DbType.AnsiString, Operator.Length, zaliczacSwieta, DbType.Boolean, 1);
            // Returns true whenever PolBezW returns without throwing.
            return true;
        }

        public bool Modyfikuj()
        {
            // Only non-key columns change. The row is found by SySlowSkPl (@4) and TypSkPl (@5),
            // so the key itself cannot be changed here.
            baza.PolBezW("update KPSlTypSkPl set NazwaSkr=@0, Prywatny=@1, NrTablicyKP=@2, Oper=@3, ZaliczacSwieta=@6, DataCzas=GetDate() where SySlowSkPl=@4 AND TypSkPl=@5",
                nazwaSkr ?? "", DbType.AnsiString, Math.Max(1, (nazwaSkr ?? "").Length), prywatny, DbType.Boolean, 1, nrTablicyKP, DbType.Int32, 4,
                Operator, DbType.AnsiString, Operator.Length, sySlowSkPl.ToString(), DbType.StringFixedLength, 1, typSkPl, DbType.AnsiString, Math.Max(1, typSkPl.Length), zaliczacSwieta, DbType.Boolean, 1);
            return true;
        }

        public bool Usun()
        {
            baza.PolBezW("delete from KPSlTypSkPl where SySlowSkPl=@0 AND TypSkPl=@1", Par(sySlowSkPl, typSkPl));
            return true;
        }

        #region IKlasaDziedzinowa
        /// <summary>
        /// The key text is the area letter, then the first character of
        /// XKPConst.ZnakiCzlonyKluczaPSK, then the type code; I_PobierzObiekt splits it back.
        /// </summary>
        public string I_DajKlucz() { return sySlowSkPl.ToString() + XKPConst.ZnakiCzlonyKluczaPSK[0] + typSkPl; }

        public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            // Splitting into at most two parts keeps any separator inside the type code in the
            // second part. A null key becomes empty text and gives one part, hence null.
            string[] c = (klucz ?? "").Split(XKPConst.ZnakiCzlonyKluczaPSK, 2, StringSplitOptions.None);
            // Only the first character of the first part is used as the area.
            return c.Length < 2 || c[0].Length == 0 ? null : DajObiekt(c[0][0], c[1]);
        }

        /// <summary>
        /// A key is valid exactly when a row with it exists in the database.
        /// </summary>
        public bool I_SprawdzPoprawnosc(string klucz) { return I_PobierzObiekt(klucz) != null; }

        /// <summary>
        /// An unknown key gives an empty description.
        /// </summary>
        public string I_PobierzOpis(string klucz) { KPSlTypSkPl k = I_PobierzObiekt(klucz) as KPSlTypSkPl; return k == null ? "" : k.nazwaSkr; }
        #endregion
    }
}
