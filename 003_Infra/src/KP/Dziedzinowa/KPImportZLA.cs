// Klasa dziedzinowa tabeli KPImportZLA: zwolnienie lekarskie e-ZLA wczytane z pliku ZUS (CntrlImportZUS)
// i rozdysponowane w oknie FrmEZLA_Dysponowanie. Brakowała w częściach; metody z wywołań, kolumny jak
// w DSImportZus.xsd (pole - nazwa kolumny od małej litery). Klucz: Seria, Numer, Pesel.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>
    /// Zwolnienie lekarskie e-ZLA (tabela KPImportZLA).
    /// </summary>
    [InitDb]
    [InitUpr]
    public class KPImportZLA
    {
        private static DostepBd baza = null;
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        internal static readonly string[] Klucz = { "Seria", "Numer", "Pesel" };
        internal static readonly string[] Dane = { "Imie", "Nazwisko", "Kodych", "Wskazanie", "DataUrodz", "Kodch1", "Kodch2", "Kodch3", "Kodch4",
            "Pokrew", "DataWystawienia", "OdDnia", "DoDnia", "SzpiOdDnia", "NrLekarza", "NazwiskoLekarza", "ImieLekarza", "PrzychNazwa",
            "SzpiDoDnia", "PrzychMiasto", "PrzychKodPoczt", "PrzychUlica", "PrzychNrDomu", "PrzychNrLokalu", "PlatnikNip", "PlatnikNazwa",
            "StatusZLA", "LiczbaDni", "NazwiskoCzR", "ImieCzR", "DataUrodzCzR", "NrEwid", "NrBledu", "TrescBledu", "OperPobiera",
            "DataPobrania", "Zarejestrowany", "Oper" };
        private static readonly string Kolumny = string.Join(", ", Klucz) + ", " + string.Join(", ", Dane) + ", DataCzas";

        public string seria, numer, pesel, imie, nazwisko, kodych, kodch1, kodch2, kodch3, kodch4;
        public char? wskazanie, pokrew;
        public DateTime? dataUrodz, dataWystawienia, odDnia, doDnia, szpiOdDnia, szpiDoDnia, dataUrodzCzR, dataPobrania, dataCzas;
        public string nrLekarza, nazwiskoLekarza, imieLekarza, przychNazwa, przychMiasto, przychKodPoczt, przychUlica, przychNrDomu, przychNrLokalu;
        public string platnikNip, platnikNazwa, statusZLA, nazwiskoCzR, imieCzR, trescBledu, operPobiera, oper;
        public int? liczbaDni, nrEwid, nrBledu;
        public bool zarejestrowany;

        private static object[] ParametryKlucza(string seria, string numer, string pesel)
        {
            return KolumnyEZLA.Parametry(new KPImportZLA { seria = seria, numer = numer, pesel = pesel }, Klucz);
        }

        /// <summary>Czy zwolnienie o serii, numerze i PESEL jest w bazie.</summary>
        public static bool CzyIstnieje(string seria, string numer, string pesel)
        {
            return baza.PolDajInt("select count(*) from KPImportZLA where Seria=@0 AND Numer=@1 AND Pesel=@2", ParametryKlucza(seria, numer, pesel)) > 0;
        }

        /// <summary>Zwolnienie o serii, numerze i PESEL; brak - null.</summary>
        public static KPImportZLA DajObiekt(string seria, string numer, string pesel)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPImportZLA where Seria=@0 AND Numer=@1 AND Pesel=@2", ParametryKlucza(seria, numer, pesel));
            return dt.Rows.Count > 0 ? DataRow2KPImportZLA(dt.Rows[0]) : null;
        }

        /// <summary>Wczytuje do tabeli "KPImportZLA" zwolnienia zarejestrowane albo nie (null - wszystkie).</summary>
        public static DataSet DajWszystkoStatusZarejestrowane(DataSet ds, bool? czyZarejestrowane)
        {
            if (czyZarejestrowane == null)
                baza.PolDajDS_DA("select " + Kolumny + " from KPImportZLA order by OdDnia", "KPImportZLA", ds);
            else
                baza.PolDajDS_DA("select " + Kolumny + " from KPImportZLA where Zarejestrowany=@0 order by OdDnia", "KPImportZLA", ds,
                    czyZarejestrowane.Value, DbType.Boolean, 1);
            return ds;
        }

        public static KPImportZLA DataRow2KPImportZLA(DataRow dr)
        {
            return KolumnyEZLA.ZWiersza<KPImportZLA>(dr);
        }

        /// <summary>Login w kolumnie Oper: pole oper, a bez niego - operatora z uprawnień.</summary>
        private void UstawOperatora()
        {
            if (string.IsNullOrEmpty(oper)) oper = upr != null ? upr.Login : " ";
        }

        /// <summary>Dopisuje zwolnienie; DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            UstawOperatora();
            baza.PolBezW("insert into KPImportZLA (" + Kolumny + ") values (" + KolumnyEZLA.Znaczniki(0, Klucz.Length + Dane.Length) + ", GetDate())",
                KolumnyEZLA.Razem(KolumnyEZLA.Parametry(this, Klucz), KolumnyEZLA.Parametry(this, Dane)));
            return true;
        }

        /// <summary>Zapisuje zmiany zwolnienia o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            UstawOperatora();
            baza.PolBezW("update KPImportZLA set " + KolumnyEZLA.Przypisania(0, Dane, ", ") + ", DataCzas=GetDate() where "
                + KolumnyEZLA.Przypisania(Dane.Length, Klucz, " AND "), KolumnyEZLA.Razem(KolumnyEZLA.Parametry(this, Dane), KolumnyEZLA.Parametry(this, Klucz)));
            return true;
        }

        /// <summary>Usuwa zwolnienie razem z jego przypisaniami do umów.</summary>
        public bool Usun()
        {
            object[] klucz = KolumnyEZLA.Parametry(this, Klucz);
            baza.PolBezW("delete from KPImportZLAUmowy where Seria=@0 AND Numer=@1 AND Pesel=@2", klucz);
            baza.PolBezW("delete from KPImportZLA where Seria=@0 AND Numer=@1 AND Pesel=@2", klucz);
            return true;
        }
    }
}
