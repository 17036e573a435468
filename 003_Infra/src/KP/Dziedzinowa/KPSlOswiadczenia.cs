// Klasa dziedzinowa tabeli KPSlOswiadczenia (słownik rocznych oświadczeń osoby: kogo dotyczy, numer oświadczenia,
// opis, format informacji L/C/N i lista dopuszczalnych wartości). Brakowała w częściach; człony z wywołań
// okna oświadczeń okresów ubezpieczenia (CtrlKPZUS_OKUB.KPKOP_OSW_View), wartości roczne w KPKOPOswiadczRok.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Pozycja słownika oświadczeń (tabela KPSlOswiadczenia); klucz: Dotyczy, NrOswiadczenia.</summary>
    [InitDb]
    public class KPSlOswiadczenia
    {
        private static DostepBd baza = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        internal const string Kolumny = "Dotyczy, NrOswiadczenia, Opis, FormatInf, ListaWartosci";

        public char? dotyczy = null;
        public int? nrOswiadczenia = null;
        public string opis = "";
        /// <summary>Format informacji: L - logiczna (WartBit), C - znak, N - liczba (Tekst/WartLiczba).</summary>
        public char? formatInf = null;
        public string listaWartosci = "";

        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }

        /// <summary>Oświadczenia słownika dla rodzaju (kogo dotyczy), wg numeru.</summary>
        public static DataTable DajTabele(char dotyczy)
        {
            return baza.PolDajDT_DA("select " + Kolumny + " from KPSlOswiadczenia where Dotyczy=@0 order by NrOswiadczenia", P(dotyczy, DbType.AnsiString));
        }

        /// <summary>Oświadczenie o kluczu; brak - null.</summary>
        public static KPSlOswiadczenia DajObiekt(char dotyczy, int nrOswiadczenia)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPSlOswiadczenia where Dotyczy=@0 AND NrOswiadczenia=@1",
                Razem(P(dotyczy, DbType.AnsiString), P(nrOswiadczenia, DbType.Int32)));
            return dt.Rows.Count == 0 ? null : DataRow2KPSlOswiadczenia(dt.Rows[0]);
        }

        public static KPSlOswiadczenia DataRow2KPSlOswiadczenia(DataRow dr)
        {
            KPSlOswiadczenia o = new KPSlOswiadczenia();
            DataColumnCollection c = dr.Table.Columns;
            Func<string, string> t = k => c.Contains(k) && !dr.IsNull(k) ? Convert.ToString(dr[k]).Trim() : "";
            if (t("Dotyczy").Length > 0) o.dotyczy = t("Dotyczy")[0];
            if (t("NrOswiadczenia").Length > 0) o.nrOswiadczenia = Convert.ToInt32(dr["NrOswiadczenia"]);
            o.opis = t("Opis");
            if (t("FormatInf").Length > 0) o.formatInf = t("FormatInf")[0];
            o.listaWartosci = t("ListaWartosci");
            return o;
        }
    }
}
