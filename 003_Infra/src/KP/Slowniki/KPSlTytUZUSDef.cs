// Klasa dziedzinowa tabeli KPSlTytUZUSDef (definicje składek tytułu ubezpieczenia ZUS: składniki płac składki
// ubezpieczonego i płatnika, dni ubezpieczenia, klucz podstawy; od OdDnia). Brakowała w częściach; pola
// z wywołań CntrlKPSlTytUZUSDef, metody z wywołań okna słownika tytułów (CntrlKPSLTytUZUS.OdswiezDS).
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;

namespace Infra.KP.Slowniki
{
    [InitDb]
    public class KPSlTytUZUSDef
    {
        private static DostepBd baza = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public string kodUbZUS = "";
        public string typSkladki = "";
        public DateTime? odDnia = null;
        public string kodDniUbezp = "";
        public string kodSklUbezp = "";
        public string kodProcSklUbezp = "";
        public string kodSklPlatnik = "";
        public string kodProcSklPlatnik = "";
        public string kluczPodstawy = "";
        public string oper = "";
        public DateTime? dataCzas = null;

        /// <summary>Wczytuje wszystkie definicje do tabeli "KPSlTytUZUSDef" zbioru danych.</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            return baza.PolDajDS_DA("select KodUbZUS, TypSkladki, OdDnia, KodDniUbezp, KodSklUbezp, KodProcSklUbezp, KodSklPlatnik, KodProcSklPlatnik, "
                + "KluczPodstawy, Oper, DataCzas from KPSlTytUZUSDef order by KodUbZUS, TypSkladki, OdDnia", "KPSlTytUZUSDef", ds);
        }
    }
}
