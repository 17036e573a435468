// Klasa dziedzinowa tabeli KPSlKlZal (słownik kluczy zaliczenia składników płac: kod klucza,
// nazwa skrócona, czy prywatny, numer tablicy limitów KP), w układzie pozostałych słowników KP
// (KPSlKOrg). Brakowała w części; pola z konstruktora i przypisań (CntrlKPAlgorytmy, CtrlKPKlZal,
// SlKlZalDopisz), metody z wywołań (CtrlKPKlZal, CtrlXSlSkPl, FrmXParGlob, CntrlPPK, CntrlSAP,
// FrmKPAlgorytmyDM, CntrlHarmonogramy, EdytorGrida przez IKlasaDziedzinowa).
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra.XKP;

namespace Infra.XInfra.XKPSlowniki
{
    /// <summary>Klucz zaliczenia (tabela KPSlKlZal); klucz: KodKlucza.</summary>
    [InitDb]
    [InitUpr]
    public class KPSlKlZal : IKlasaDziedzinowa
    {
        /// <summary>
        /// Every query and write method below reads this field, so SetBaza has to run before any of
        /// them; until then it is null.
        /// </summary>
        private static DostepBd baza = null;
        /// <summary>
        /// Read only by Operator, which falls back to its Login when oper is empty; if it stays
        /// null, a single space is written as the operator.
        /// </summary>
        private static Uprawnienia upr;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        internal const string Kolumny = "KodKlucza, NazwaSkr, Prywatny, NrTablicyKP, Oper, DataCzas";

        public string kodKlucza = "";
        public string nazwaSkr = "";
        public bool prywatny = false;
        public int nrTablicyKP = 0;
        public string oper = "";
        public DateTime dataCzas = XKPConst.DataZerowa;

        public KPSlKlZal() { }

        public KPSlKlZal(string kodKlucza, string nazwaSkr, bool prywatny, int nrTablicyKP, string oper, DateTime dataCzas)
        {
            this.kodKlucza = kodKlucza;
            this.nazwaSkr = nazwaSkr;
            this.prywatny = prywatny;
            this.nrTablicyKP = nrTablicyKP;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>
        /// Builds the value, type and size triple that PolDajDT_DA, PolDajInt and PolBezW take for
        /// one AnsiString parameter; null becomes an empty string and the size is at least 1, e.g.
        /// "" gives {"", AnsiString, 1} and "AB" gives size 2.
        /// </summary>
        internal static object[] Tekst(string s) { return new object[] { s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length) }; }

        /// <summary>Wczytuje cały słownik do tabeli "KPSlKlZal" zbioru danych.</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPSlKlZal order by KodKlucza", "KPSlKlZal", ds);
            DataTable t = ds.Tables["KPSlKlZal"];
            // The key is set only when the loaded table has none, so repeated loads into the same
            // DataSet keep it; with it in place, Rows.Find works by code.
            if (t.PrimaryKey.Length == 0) t.PrimaryKey = new DataColumn[] { t.Columns["KodKlucza"] };
            return ds;
        }

        /// <summary>Klucz o kodzie; brak - null.</summary>
        public static KPSlKlZal DajObiekt(string kodKlucza)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPSlKlZal where KodKlucza=@0", Tekst(kodKlucza));
            // No match gives null rather than an exception; with several rows, only the first is
            // used.
            return dt.Rows.Count == 0 ? null : DataRow2KPSlKlZal(dt.Rows[0]);
        }

        /// <summary>Klucz o kodzie (jak DajObiekt).</summary>
        public static KPSlKlZal DajDlaKlucza(string kodKlucza)
        {
            return DajObiekt(kodKlucza);
        }

        public static bool CzyIstnieje(string kodKlucza)
        {
            return baza.PolDajInt("select count(*) from KPSlKlZal where KodKlucza=@0", Tekst(kodKlucza)) > 0;
        }

        /// <summary>Czy klucz jest opisany składnikami (KPOpisKlZal), czyli czy ma powiązania.</summary>
        public static bool PowiazaniaKodKlucza(string kodKlucza)
        {
            // Counts rows in KPOpisKlZal, not KPSlKlZal: any row there with this code counts as a
            // link.
            return baza.PolDajInt("select count(*) from KPOpisKlZal where KodKlucza=@0", Tekst(kodKlucza)) > 0;
        }

        public static KPSlKlZal DataRow2KPSlKlZal(DataRow dr)
        {
            KPSlKlZal k = new KPSlKlZal();
            DataColumnCollection c = dr.Table.Columns;
            // Each field is set only when its column exists in the row's table and is not DBNull,
            // so rows from narrower selects keep the field defaults; text is trimmed, e.g. a
            // padded 'K1  ' becomes 'K1'.
            if (c.Contains("KodKlucza") && !dr.IsNull("KodKlucza")) k.kodKlucza = Convert.ToString(dr["KodKlucza"]).Trim();
            if (c.Contains("NazwaSkr") && !dr.IsNull("NazwaSkr")) k.nazwaSkr = Convert.ToString(dr["NazwaSkr"]).Trim();
            if (c.Contains("Prywatny") && !dr.IsNull("Prywatny")) k.prywatny = Convert.ToBoolean(dr["Prywatny"]);
            if (c.Contains("NrTablicyKP") && !dr.IsNull("NrTablicyKP")) k.nrTablicyKP = Convert.ToInt32(dr["NrTablicyKP"]);
            if (c.Contains("Oper") && !dr.IsNull("Oper")) k.oper = Convert.ToString(dr["Oper"]).Trim();
            if (c.Contains("DataCzas") && !dr.IsNull("DataCzas")) k.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return k;
        }

        /// <summary>
        /// An explicit oper wins, then the login from upr, then a single space, so the operator
        /// text is never empty.
        /// </summary>
        private string Operator { get { return !string.IsNullOrEmpty(oper) ? oper : (upr != null ? upr.Login : " "); } }

        public bool Dopisz()
        {
            // DataCzas comes from the server's GetDate(), so the dataCzas field is not written;
            // Operator is evaluated twice, once for the value and once for its length.
            baza.PolBezW("insert into KPSlKlZal (" + Kolumny + ") values (@0, @1, @2, @3, @4, GetDate())",
                kodKlucza, DbType.AnsiString, Math.Max(1, kodKlucza.Length), nazwaSkr ?? "", DbType.AnsiString, Math.Max(1, (nazwaSkr ?? "").Length),
                prywatny, DbType.Boolean, 1, nrTablicyKP, DbType.Int32, 4, Operator, DbType.AnsiString, Operator.Length);
            // The result is true whatever PolBezW does.
            return true;
        }

        public bool Modyfikuj()
        {
            // KodKlucza selects the row and is never changed; Oper and DataCzas are refreshed on
            // every change.
            baza.PolBezW("update KPSlKlZal set NazwaSkr=@0, Prywatny=@1, NrTablicyKP=@2, Oper=@3, DataCzas=GetDate() where KodKlucza=@4",
                nazwaSkr ?? "", DbType.AnsiString, Math.Max(1, (nazwaSkr ?? "").Length), prywatny, DbType.Boolean, 1, nrTablicyKP, DbType.Int32, 4,
                Operator, DbType.AnsiString, Operator.Length, kodKlucza, DbType.AnsiString, Math.Max(1, kodKlucza.Length));
            return true;
        }

        public bool Usun()
        {
            // Deletes by code without consulting PowiazaniaKodKlucza.
            baza.PolBezW("delete from KPSlKlZal where KodKlucza=@0", Tekst(kodKlucza));
            return true;
        }

        #region IKlasaDziedzinowa
        /// <summary>
        /// Maps the interface's string key onto the static lookups; I_PobierzOpis yields the short
        /// name, or an empty string for an unknown code.
        /// </summary>
        public string I_DajKlucz() { return kodKlucza; }
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return DajObiekt(klucz); }
        public bool I_SprawdzPoprawnosc(string klucz) { return CzyIstnieje(klucz); }
        public string I_PobierzOpis(string klucz) { KPSlKlZal k = DajObiekt(klucz); return k == null ? "" : k.nazwaSkr; }
        #endregion
    }
}
