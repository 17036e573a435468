// Klasa dziedzinowa tabeli XWersjaDb (brakowała w częściach): wersja i data aktualizacji zestawu danych modułu (np. "KPALERT" -
// dzień ostatniej weryfikacji danych kadrowych raportu błędów CntrlKPKUPICKontrola).
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.XInfra
{
    /// <summary>
    /// Each object mirrors one XWersjaDb row, keyed by modulDll. The static baza is shared by all
    /// queries and must be set through SetBaza before DajObiekt, Dopisz or Modyfikuj is called.
    /// </summary>
    [InitDb]
    [InitUpr]
    public class XWersjaDb
    {
        private static DostepBd baza = null;
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        public string modulDll = "";
        public int numer1 = 0;
        public int numer2 = 0;
        public string oper = "";
        /// <summary>
        /// Null means the row has no DataAktual: Parametry sends it as DBNull and DajObiekt turns a
        /// DBNull back into null.
        /// </summary>
        public DateTime? dataAktual = null;

        public XWersjaDb() { }

        public XWersjaDb(string modulDll, int numer1, int numer2, string oper, DateTime? dataAktual)
        {
            this.modulDll = modulDll;
            this.numer1 = numer1;
            this.numer2 = numer2;
            this.oper = oper;
            this.dataAktual = dataAktual;
        }

        /// <summary>Wersja zestawu modułu; brak - null.</summary>
        public static XWersjaDb DajObiekt(string modulDll)
        {
            // Parameters go as flat triplets (value, DbType, size); Math.Max keeps the size at
            // least 1 for an empty key.
            DataTable dt = baza.PolDajDT_DA("select ModulDll, Numer1, Numer2, DataAktual, Oper from XWersjaDb where ModulDll=@0",
                modulDll, DbType.AnsiString, Math.Max(1, modulDll.Length));
            if (dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            // Numer1 and Numer2 go through Convert.ToInt32, so a DBNull in either throws
            // InvalidCastException; Oper becomes an empty string.
            return new XWersjaDb(Convert.ToString(r["ModulDll"]), Convert.ToInt32(r["Numer1"]), Convert.ToInt32(r["Numer2"]), Convert.ToString(r["Oper"]),
                r.IsNull("DataAktual") ? (DateTime?)null : Convert.ToDateTime(r["DataAktual"]));
        }

        private object[] Parametry()
        {
            return new object[] { modulDll, DbType.AnsiString, Math.Max(1, modulDll.Length), numer1, DbType.Int32, 4, numer2, DbType.Int32, 4,
                dataAktual == null ? DBNull.Value : (object)dataAktual.Value, DbType.DateTime, 8, oper ?? "", DbType.AnsiString, Math.Max(1, (oper ?? "").Length) };
        }

        public void Dopisz()
        {
            baza.PolBezW("insert into XWersjaDb (ModulDll, Numer1, Numer2, DataAktual, Oper) values (@0, @1, @2, @3, @4)", Parametry());
        }

        public void Modyfikuj()
        {
            // When no row has this ModulDll, the update changes nothing; Dopisz is what creates
            // the row.
            baza.PolBezW("update XWersjaDb set Numer1=@1, Numer2=@2, DataAktual=@3, Oper=@4 where ModulDll=@0", Parametry());
        }
    }
}
