// Framework type (missing from the given parts): a stored parameter of a user or a workstation
// (symbol - login or machine key of at most 10 characters, code of the parameter, text value),
// kept in table UtilParams. Jobs use it to remember one-time actions (a notice shown, a repair
// done, the menu version installed on this machine).
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;

namespace Infra.Automaty
{
    /// <summary>
    /// Parametr użytkownika (albo stanowiska): symbol, kod parametru i jego wartość tekstowa.
    /// Wiersz tabeli UtilParams o kluczu (Symbol, Kod).
    /// </summary>
    [InitDb]
    public class UtilParams
    {
        /// <summary>Symbol właściciela parametru (login albo klucz stanowiska).</summary>
        public string symbol = null;
        /// <summary>Kod parametru.</summary>
        public string kod = null;
        /// <summary>Wartość parametru.</summary>
        public string wartosc = null;
        /// <summary>Operator, który zapisał parametr.</summary>
        public string oper = null;
        /// <summary>Czas zapisu.</summary>
        public DateTime? dataCzas = null;

        private static DostepBd baza = null;

        /// <summary>
        /// Połączenie wspólne dla wszystkich parametrów (ustawiane przy starcie).
        /// </summary>
        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        public UtilParams(string symbol, string kod, string wartosc, string oper, DateTime? dataCzas)
        {
            this.symbol = symbol;
            this.kod = kod;
            this.wartosc = wartosc;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>
        /// Parametr o podanym symbolu i kodzie albo null, gdy go nie zapisano.
        /// </summary>
        public static UtilParams DajObiekt(string symbol, string kod)
        {
            DataTable dt = baza.PolDajDT_DA("select Symbol, Kod, Wartosc, Oper, DataCzas from UtilParams where Symbol=@0 and Kod=@1",
                Tekst(symbol), DbType.AnsiString, Dlugosc(symbol),
                Tekst(kod), DbType.AnsiString, Dlugosc(kod));
            if (dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            return new UtilParams(
                r.IsNull("Symbol") ? null : Convert.ToString(r["Symbol"]),
                r.IsNull("Kod") ? null : Convert.ToString(r["Kod"]),
                r.IsNull("Wartosc") ? null : Convert.ToString(r["Wartosc"]),
                r.IsNull("Oper") ? null : Convert.ToString(r["Oper"]),
                r.IsNull("DataCzas") ? (DateTime?)null : Convert.ToDateTime(r["DataCzas"]));
        }

        /// <summary>
        /// Zapisuje nowy parametr.
        /// </summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into UtilParams(Symbol, Kod, Wartosc, Oper, DataCzas) values (@0, @1, @2, @3, @4)", Parametry());
            return true;
        }

        /// <summary>
        /// Zapisuje zmienioną wartość (operatora i czas) parametru o tym symbolu i kodzie.
        /// </summary>
        public bool Modyfikuj()
        {
            return baza.PolBezW("update UtilParams set Wartosc=@2, Oper=@3, DataCzas=@4 where Symbol=@0 and Kod=@1", Parametry()) > 0;
        }

        private object[] Parametry()
        {
            return new object[]
            {
                Tekst(symbol), DbType.AnsiString, Dlugosc(symbol),
                Tekst(kod), DbType.AnsiString, Dlugosc(kod),
                Tekst(wartosc), DbType.AnsiString, Dlugosc(wartosc),
                Tekst(oper), DbType.AnsiString, Dlugosc(oper),
                dataCzas.HasValue ? (object)dataCzas.Value : DBNull.Value, DbType.DateTime, 8
            };
        }

        private static object Tekst(string s)
        {
            return s == null ? DBNull.Value : (object)s;
        }

        private static int Dlugosc(string s)
        {
            return s == null || s.Length == 0 ? 1 : s.Length;
        }
    }
}
