// Klasa dziedzinowa tabeli KPTPrzychPIT (tablica przychodów PIT: pola formularzy PIT, do których trafia
// rodzaj przychodu; klucz KodPrzych, Formularz, Pole). Brakowała w częściach; metody z wywołań
// (CntrlKPSlRodzPrzy.Usun: wiersze rodzaju usuwa się przed nim).
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;

namespace Infra.KP.Slowniki
{
    [InitDb]
    public class KPTPrzychPIT
    {
        private static DostepBd baza = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public string kodPrzych = "";
        public string formularz = "";
        public string pole = "";

        private static object[] Tekst(string s) { return new object[] { s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length) }; }

        /// <summary>Wczytuje wiersze rodzaju przychodu do tabeli "KPTPrzychPIT" zbioru danych.</summary>
        public static DataSet DajRekordyByKodPrzych(DataSet ds, string kodPrzych)
        {
            return baza.PolDajDS_DA("select KodPrzych, Formularz, Pole, Oper, DataCzas from KPTPrzychPIT where KodPrzych=@0 order by Formularz, Pole",
                "KPTPrzychPIT", ds, Tekst(kodPrzych));
        }

        public static KPTPrzychPIT DataRow2KPTPrzychPIT(DataRow dr)
        {
            return new KPTPrzychPIT
            {
                kodPrzych = Convert.ToString(dr["KodPrzych"]).Trim(),
                formularz = Convert.ToString(dr["Formularz"]).Trim(),
                pole = Convert.ToString(dr["Pole"]).Trim()
            };
        }

        public bool Usun()
        {
            object[] p = new object[9];
            Tekst(kodPrzych).CopyTo(p, 0); Tekst(formularz).CopyTo(p, 3); Tekst(pole).CopyTo(p, 6);
            baza.PolBezW("delete from KPTPrzychPIT where KodPrzych=@0 AND Formularz=@1 AND Pole=@2", p);
            return true;
        }
    }
}
