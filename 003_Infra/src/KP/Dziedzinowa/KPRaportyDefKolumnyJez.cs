// Klasa dziedzinowa tabeli KPRaportyDefKolumnyJez (tłumaczenie opisu - nagłówka - kolumny raportów o zatrudnionych
// na język wydruku); brakowała w częściach. Członkowie z wywołań RptRaportyWydruk (DajObiekt, opisKolumny) i zakładki
// tłumaczenia kolumn FrmTlumaczKolumny (przez CntrlRaportyOZatrudnionych: kolumny raportów R1-R3, zapis).
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;

namespace Infra.KP.Dziedzinowa
{
    [InitDb]
    public class KPRaportyDefKolumnyJez
    {
        static DostepBd baza;

        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        // pola
        public string syJezyka = null;
        public string syKolumny = null;
        public string opisKolumny = null;

        private static object[] Klucz(string syJezyka, string syKolumny)
        {
            return new object[] { syJezyka, DbType.AnsiString, Math.Max(syJezyka.Length, 1), syKolumny, DbType.AnsiString, Math.Max(syKolumny.Length, 1) };
        }

        /// <summary>Tłumaczenie opisu kolumny syKolumny na język syJezyka albo null, gdy go nie ma.</summary>
        public static KPRaportyDefKolumnyJez DajObiekt(string syJezyka, string syKolumny)
        {
            DataTable dt = baza.PolDajDT_DA(
                "select SyJezyka, SyKolumny, OpisKolumny from KPRaportyDefKolumnyJez where SyJezyka=@0 AND SyKolumny=@1", Klucz(syJezyka, syKolumny));
            if (dt.Rows.Count == 0) return null;
            DataRow dr = dt.Rows[0];
            KPRaportyDefKolumnyJez x = new KPRaportyDefKolumnyJez();
            x.syJezyka = dr["SyJezyka"].ToString();
            x.syKolumny = dr["SyKolumny"].ToString();
            x.opisKolumny = dr.IsNull("OpisKolumny") ? "" : dr["OpisKolumny"].ToString();
            return x;
        }

        /// <summary>
        /// Kolumny raportów symboli syRaportow (opis polski - Tekst, jeden wiersz na symbol kolumny) z tłumaczeniem
        /// na język syJezyka (Tlumaczenie; brak - null).
        /// </summary>
        public static DataTable DajDoTlumaczenia(string syJezyka, params string[] syRaportow)
        {
            return baza.PolDajDT_DA(
                "select d.SyKolumny, min(d.OpisKolumny) as Tekst, min(j.OpisKolumny) as Tlumaczenie from KPRaportyDefKolumny d " +
                "left join KPRaportyDefKolumnyJez j on j.SyJezyka=@0 AND j.SyKolumny=d.SyKolumny " +
                "where d.SyRaportu in (@1, @2, @3) group by d.SyKolumny order by d.SyKolumny",
                new object[] { syJezyka, DbType.AnsiString, Math.Max(syJezyka.Length, 1),
                    syRaportow[0], DbType.AnsiString, 10, syRaportow[1], DbType.AnsiString, 10, syRaportow[2], DbType.AnsiString, 10 });
        }

        /// <summary>Zapisuje tłumaczenie opisu kolumny; puste - usuwa je (zostaje opis polski).</summary>
        public static void Zapisz(string syJezyka, string syKolumny, string opisKolumny, string oper)
        {
            baza.PolBezW("delete from KPRaportyDefKolumnyJez where SyJezyka=@0 AND SyKolumny=@1", Klucz(syJezyka, syKolumny));
            if (string.IsNullOrWhiteSpace(opisKolumny)) return;
            object[] p = Klucz(syJezyka, syKolumny);
            Array.Resize(ref p, p.Length + 9);
            Array.Copy(new object[] { opisKolumny, DbType.String, opisKolumny.Length, oper ?? "", DbType.AnsiString, 30, DateTime.Now, DbType.DateTime, 8 }, 0, p, 6, 9);
            baza.PolBezW("insert into KPRaportyDefKolumnyJez (SyJezyka, SyKolumny, OpisKolumny, Oper, DataCzas) values (@0, @1, @2, @3, @4)", p);
        }
    }
}
