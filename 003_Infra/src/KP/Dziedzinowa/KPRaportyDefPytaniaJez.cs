// Klasa dziedzinowa tabeli KPRaportyDefPytaniaJez (tłumaczenie treści pytania - warunku raportów o zatrudnionych
// - na język wydruku); brakowała w częściach. Członkowie z wywołań WarunkiWydruku (RaportyOZatrudnionych):
// DajObiekt(syJezyka, nrPytania), trescPytania.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;

namespace Infra.KP.Dziedzinowa
{
    [InitDb]
    public class KPRaportyDefPytaniaJez
    {
        static DostepBd baza;

        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        // pola
        public string syJezyka = null;
        public int? nrPytania = null;
        public string trescPytania = null;

        /// <summary>Tłumaczenie pytania nrPytania na język syJezyka albo null, gdy go nie ma.</summary>
        public static KPRaportyDefPytaniaJez DajObiekt(string syJezyka, int nrPytania)
        {
            DataTable dt = baza.PolDajDT_DA(
                "select syJezyka, nrPytania, trescPytania from KPRaportyDefPytaniaJez where SyJezyka=@0 AND NrPytania=@1",
                new object[] { syJezyka, DbType.AnsiString, Math.Max(syJezyka.Length, 1), nrPytania, DbType.Int32, 4 });
            if (dt.Rows.Count == 0) return null;
            DataRow dr = dt.Rows[0];
            KPRaportyDefPytaniaJez x = new KPRaportyDefPytaniaJez();
            x.syJezyka = dr["SyJezyka"].ToString();
            x.nrPytania = Convert.ToInt32(dr["NrPytania"]);
            x.trescPytania = dr.IsNull("TrescPytania") ? "" : dr["TrescPytania"].ToString();
            return x;
        }
    }
}
