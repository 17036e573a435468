// Klasa dziedzinowa tabeli KPRaportyDefPytaniaJez (tłumaczenie treści pytania - warunku raportów o zatrudnionych
// - na język wydruku); brakowała w częściach. Członkowie z wywołań WarunkiWydruku (RaportyOZatrudnionych):
// DajObiekt(syJezyka, nrPytania), trescPytania; z zakładki tłumaczenia pytań FrmTlumaczPytania (przez
// CntrlRaportyOZatrudnionych): pytania z KPRaportyDefPytania z tłumaczeniami, zapis.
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

        private static object[] Klucz(string syJezyka, int nrPytania)
        {
            return new object[] { syJezyka, DbType.AnsiString, Math.Max(syJezyka.Length, 1), nrPytania, DbType.Int32, 4 };
        }

        /// <summary>Pytania raportów (polska treść - Tekst) z tłumaczeniem na język syJezyka (Tlumaczenie; brak - null).</summary>
        public static DataTable DajDoTlumaczenia(string syJezyka)
        {
            return baza.PolDajDT_DA(
                "select p.NrPytania, p.SyRaportu, p.TrescPytania as Tekst, j.TrescPytania as Tlumaczenie from KPRaportyDefPytania p " +
                "left join KPRaportyDefPytaniaJez j on j.SyJezyka=@0 AND j.NrPytania=p.NrPytania order by p.NrPytania",
                new object[] { syJezyka, DbType.AnsiString, Math.Max(syJezyka.Length, 1) });
        }

        /// <summary>Zapisuje tłumaczenie pytania; puste - usuwa je (zostaje polska nazwa pytania).</summary>
        public static void Zapisz(string syJezyka, int nrPytania, string trescPytania, string oper)
        {
            baza.PolBezW("delete from KPRaportyDefPytaniaJez where SyJezyka=@0 AND NrPytania=@1", Klucz(syJezyka, nrPytania));
            if (string.IsNullOrWhiteSpace(trescPytania)) return;
            object[] p = Klucz(syJezyka, nrPytania);
            Array.Resize(ref p, p.Length + 9);
            Array.Copy(new object[] { trescPytania, DbType.String, trescPytania.Length, oper ?? "", DbType.AnsiString, 30, DateTime.Now, DbType.DateTime, 8 }, 0, p, 6, 9);
            baza.PolBezW("insert into KPRaportyDefPytaniaJez (SyJezyka, NrPytania, TrescPytania, Oper, DataCzas) values (@0, @1, @2, @3, @4)", p);
        }
    }
}
