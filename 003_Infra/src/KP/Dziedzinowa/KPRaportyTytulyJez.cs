// Klasa dziedzinowa tabeli KPRaportyTytulyJez (tłumaczenie tytułu raportu o zatrudnionych na język wydruku);
// brakowała w częściach. Członkowie z wywołań RptRaportyWydruk (DajObiekt, tytulRaportu) i zakładki tłumaczenia
// tytułów FrmTlumaczTytuly (przez CntrlRaportyOZatrudnionych: tytuły raportów R1-R3 z tłumaczeniami, zapis).
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;

namespace Infra.KP.Dziedzinowa
{
    [InitDb]
    public class KPRaportyTytulyJez
    {
        static DostepBd baza;

        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        // pola
        public string syJezyka = null;
        public string syRaportu = null;
        public int nrRaportu = 0;
        public string tytulRaportu = null;

        private static object[] Klucz(string syJezyka, string syRaportu, int nrRaportu)
        {
            return new object[] { syJezyka, DbType.AnsiString, Math.Max(syJezyka.Length, 1), syRaportu, DbType.AnsiString, Math.Max(syRaportu.Length, 1),
                nrRaportu, DbType.Int32, 4 };
        }

        /// <summary>Tłumaczenie tytułu raportu na język syJezyka albo null, gdy go nie ma.</summary>
        public static KPRaportyTytulyJez DajObiekt(string syJezyka, string syRaportu, int nrRaportu)
        {
            DataTable dt = baza.PolDajDT_DA(
                "select SyJezyka, SyRaportu, NrRaportu, TytulRaportu from KPRaportyTytulyJez where SyJezyka=@0 AND SyRaportu=@1 AND NrRaportu=@2",
                Klucz(syJezyka, syRaportu, nrRaportu));
            if (dt.Rows.Count == 0) return null;
            DataRow dr = dt.Rows[0];
            KPRaportyTytulyJez x = new KPRaportyTytulyJez();
            x.syJezyka = dr["SyJezyka"].ToString();
            x.syRaportu = dr["SyRaportu"].ToString();
            x.nrRaportu = Convert.ToInt32(dr["NrRaportu"]);
            x.tytulRaportu = dr.IsNull("TytulRaportu") ? "" : dr["TytulRaportu"].ToString();
            return x;
        }

        /// <summary>
        /// Tytuły raportów symboli syRaportow (polski tekst - kolumna Tekst) z tłumaczeniem na język syJezyka
        /// (kolumna Tlumaczenie; brak - null).
        /// </summary>
        public static DataTable DajDoTlumaczenia(string syJezyka, params string[] syRaportow)
        {
            return baza.PolDajDT_DA(
                "select t.SyRaportu, t.NrRaportu, t.TytulRaportu as Tekst, j.TytulRaportu as Tlumaczenie from KPRaportyTytuly t " +
                "left join KPRaportyTytulyJez j on j.SyJezyka=@0 AND j.SyRaportu=t.SyRaportu AND j.NrRaportu=t.NrRaportu " +
                "where t.SyRaportu in (@1, @2, @3) order by t.SyRaportu, t.NrRaportu",
                new object[] { syJezyka, DbType.AnsiString, Math.Max(syJezyka.Length, 1),
                    syRaportow[0], DbType.AnsiString, 10, syRaportow[1], DbType.AnsiString, 10, syRaportow[2], DbType.AnsiString, 10 });
        }

        /// <summary>Zapisuje tłumaczenie tytułu; puste - usuwa je (zostaje tytuł polski).</summary>
        public static void Zapisz(string syJezyka, string syRaportu, int nrRaportu, string tytulRaportu, string oper)
        {
            baza.PolBezW("delete from KPRaportyTytulyJez where SyJezyka=@0 AND SyRaportu=@1 AND NrRaportu=@2", Klucz(syJezyka, syRaportu, nrRaportu));
            if (string.IsNullOrWhiteSpace(tytulRaportu)) return;
            object[] p = Klucz(syJezyka, syRaportu, nrRaportu);
            Array.Resize(ref p, p.Length + 9);
            Array.Copy(new object[] { tytulRaportu, DbType.String, tytulRaportu.Length, oper ?? "", DbType.AnsiString, 30, DateTime.Now, DbType.DateTime, 8 }, 0, p, 9, 9);
            baza.PolBezW("insert into KPRaportyTytulyJez (SyJezyka, SyRaportu, NrRaportu, TytulRaportu, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5)", p);
        }
    }
}
