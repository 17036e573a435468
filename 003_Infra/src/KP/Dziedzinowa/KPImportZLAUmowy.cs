// Klasa dziedzinowa tabeli KPImportZLAUmowy: umowa, do której przypisano zwolnienie e-ZLA (CntrlImportZUS),
// z kodami absencji do rejestracji w limicie i ponad limit, zwykłej i szpitalnej (FrmEZLA_Kwalifikowanie,
// FrmEZLA_Dysponowanie). Brakowała w częściach; kolumny jak w DSImportZus.xsd. Klucz: Seria, Numer, Pesel, NrUmowy.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>
    /// Umowa przypisana do zwolnienia e-ZLA (tabela KPImportZLAUmowy).
    /// </summary>
    [InitDb]
    [InitUpr]
    public class KPImportZLAUmowy
    {
        private static DostepBd baza = null;
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>
        /// Klucz and then Dane set the order of Kolumny and of the parameters built by
        /// KolumnyEZLA.Parametry, so the @ numbers in Dopisz and Modyfikuj follow these arrays;
        /// change them together.
        /// </summary>
        private static readonly string[] Klucz = { "Seria", "Numer", "Pesel", "NrUmowy" };
        private static readonly string[] Dane = { "TypUmowy", "PodstDodat", "Zakonczona", "DataRejestracji", "OperRejestruje",
            "KodAbsencjiLimit", "KodAbsNast", "KodAbsSzpitalLimit", "KodAbsSzpitalNast", "Oper" };
        /// <summary>
        /// DataCzas is appended outside Dane because Dopisz and Modyfikuj write it with the
        /// server's GetDate() instead of a parameter.
        /// </summary>
        private static readonly string Kolumny = string.Join(", ", Klucz) + ", " + string.Join(", ", Dane) + ", DataCzas";

        public string seria, numer, pesel, nrUmowy;
        public char? typUmowy, podstDodat;
        public bool zakonczona;
        public DateTime? dataRejestracji, dataCzas;
        public string operRejestruje, oper;
        /// <summary>
        /// The four absence codes start as empty strings rather than null.
        /// </summary>
        public string kodAbsencjiLimit = "", kodAbsNast = "", kodAbsSzpitalLimit = "", kodAbsSzpitalNast = "";

        private static object[] ParametryKlucza(string seria, string numer, string pesel, string nrUmowy)
        {
            // A throwaway object carrying only the key lets the lookups reuse the same Parametry
            // path as Dopisz and Modyfikuj.
            return KolumnyEZLA.Parametry(new KPImportZLAUmowy { seria = seria, numer = numer, pesel = pesel, nrUmowy = nrUmowy }, Klucz);
        }

        public static bool CzyIstnieje(string seria, string numer, string pesel, string nrUmowy)
        {
            return baza.PolDajInt("select count(*) from KPImportZLAUmowy where Seria=@0 AND Numer=@1 AND Pesel=@2 AND NrUmowy=@3",
                ParametryKlucza(seria, numer, pesel, nrUmowy)) > 0;
        }

        /// <summary>Przypisanie zwolnienia do umowy; brak - null.</summary>
        public static KPImportZLAUmowy DajObiekt(string seria, string numer, string pesel, string nrUmowy)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPImportZLAUmowy where Seria=@0 AND Numer=@1 AND Pesel=@2 AND NrUmowy=@3",
                ParametryKlucza(seria, numer, pesel, nrUmowy));
            return dt.Rows.Count > 0 ? DataRow2KPImportZLAUmowy(dt.Rows[0]) : null;
        }

        /// <summary>Wczytuje do tabeli "KPImportZLAUmowy" umowy zwolnień zarejestrowanych albo nie (null - wszystkich).</summary>
        public static DataSet DajWszystkoStatusZarejestrowane(DataSet ds, bool? czyZarejestrowane)
        {
            // The Replace prefixes every column with the alias, e.g. "Seria, Numer" becomes
            // "u.Seria, u.Numer"; the inner join to KPImportZLA drops assignments with no matching
            // parent row and lets the filter use the parent's Zarejestrowany.
            string zapytanie = "select u." + Kolumny.Replace(", ", ", u.") + " from KPImportZLAUmowy u join KPImportZLA z on z.Seria=u.Seria AND z.Numer=u.Numer AND z.Pesel=u.Pesel";
            // A null flag adds no where clause and loads every assignment that has a parent row.
            if (czyZarejestrowane == null)
                baza.PolDajDS_DA(zapytanie, "KPImportZLAUmowy", ds);
            else
                baza.PolDajDS_DA(zapytanie + " where z.Zarejestrowany=@0", "KPImportZLAUmowy", ds, czyZarejestrowane.Value, DbType.Boolean, 1);
            return ds;
        }

        public static KPImportZLAUmowy DataRow2KPImportZLAUmowy(DataRow dr)
        {
            return KolumnyEZLA.ZWiersza<KPImportZLAUmowy>(dr);
        }

        private void UstawOperatora()
        {
            // An oper already set is kept; otherwise the login from upr is used, or a single space
            // when upr is not set.
            if (string.IsNullOrEmpty(oper)) oper = upr != null ? upr.Login : " ";
        }

        /// <summary>Dopisuje przypisanie; DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            UstawOperatora();
            // Znaczniki covers 14 placeholders, 4 key and 10 data columns, and GetDate() fills the
            // trailing DataCzas column.
            baza.PolBezW("insert into KPImportZLAUmowy (" + Kolumny + ") values (" + KolumnyEZLA.Znaczniki(0, Klucz.Length + Dane.Length) + ", GetDate())",
                KolumnyEZLA.Razem(KolumnyEZLA.Parametry(this, Klucz), KolumnyEZLA.Parametry(this, Dane)));
            return true;
        }

        /// <summary>Zapisuje zmiany (np. kody absencji) przypisania o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            UstawOperatora();
            // Data columns are numbered from 0 and key columns from Dane.Length, here @10 to @13
            // in the where clause, which is why the parameter list has Dane first and Klucz
            // second.
            baza.PolBezW("update KPImportZLAUmowy set " + KolumnyEZLA.Przypisania(0, Dane, ", ") + ", DataCzas=GetDate() where "
                + KolumnyEZLA.Przypisania(Dane.Length, Klucz, " AND "), KolumnyEZLA.Razem(KolumnyEZLA.Parametry(this, Dane), KolumnyEZLA.Parametry(this, Klucz)));
            // Returns true even when no row matches the key.
            return true;
        }
    }
}
