// Komunikaty modułu KP (kadry-płace) pokazywane operatorowi (przestrzeń nazw Infra.KP.KomunikatyKP,
// jak w "using Infra.KP.KomunikatyKP" wywołujących): teksty stałe i szablony z parametrami, wg
// obszaru (KP ogólne, KPEKP ewidencja czasu pracy, KPEWOS ewidencja osób, KPZATR zatrudnienie).
// Brakowało ich w częściach; treść wynika z miejsc wywołania.
using System;
using Infra.KP.Dziedzinowa;

namespace Infra.KP.KomunikatyKP
{
    /// <summary>
    /// Postać danych w komunikatach KP.
    /// </summary>
    internal static class Postac
    {
        /// <summary>
        /// Data w postaci pokazywanej w komunikatach (rrrr-mm-dd); brak daty - pusty tekst.
        /// </summary>
        internal static string Data(DateTime? data)
        {
            return data.HasValue ? data.Value.ToString("yyyy-MM-dd") : "";
        }
    }

    /// <summary>
    /// Komunikaty ogólne modułu KP.
    /// </summary>
    public static class KP
    {
        /// <summary>Błędne lub niepełne dane edytowanego obiektu.</summary>
        public static string KP003(string nazwaObiektu)
        {
            return "Niepoprawne lub niekompletne dane: " + nazwaObiektu + ".\nPopraw dane i zapisz ponownie.";
        }

        /// <summary>Symbol nagłówka obiektu ewidencyjnego nie istnieje.</summary>
        public static string KP006(string symbol)
        {
            return "Nie zdefiniowano nagłówka obiektu ewidencyjnego o symbolu \"" + symbol + "\".";
        }

        /// <summary>Nagłówek obiektu ewidencyjnego istnieje, lecz nie udało się go odczytać.</summary>
        public static string KP007(string symbol)
        {
            return "Nie można odczytać nagłówka obiektu ewidencyjnego o symbolu \"" + symbol + "\".";
        }

        /// <summary>Nie udało się odczytać okresów obrachunkowych KP.</summary>
        public static string KP008
        {
            get { return "Nie można odczytać okresów obrachunkowych modułu kadry-płace."; }
        }

        /// <summary>Nie wybrano żadnej osoby.</summary>
        public static string KP009
        {
            get { return "Nie wybrano żadnej osoby."; }
        }

        /// <summary>Rodzaj umowy nie istnieje w słowniku.</summary>
        public static string KP010
        {
            get { return "Wybrany rodzaj umowy nie istnieje w słowniku rodzajów umów."; }
        }

        /// <summary>Sposób zakończenia umowy nie istnieje w słowniku dla danego typu umowy i daty.</summary>
        public static string KP011(string opisTypuUmowy, DateTime? dataBazowa)
        {
            return "Wybrany sposób zakończenia umowy nie istnieje w słowniku dla typu umowy \"" + opisTypuUmowy
                + "\" obowiązującym w dniu " + Postac.Data(dataBazowa) + ".";
        }
    }

    /// <summary>
    /// Komunikaty ewidencji czasu pracy (absencje).
    /// </summary>
    public static class KPEKP
    {
        /// <summary>Godzina zakończenia nie jest późniejsza niż godzina rozpoczęcia.</summary>
        public static string KP002
        {
            get { return "Godzina zakończenia musi być późniejsza niż godzina rozpoczęcia."; }
        }

        /// <summary>Absencja godzinowa dłuższa niż doba.</summary>
        public static string KP003
        {
            get { return "Absencja godzinowa nie może trwać dłużej niż 24 godziny."; }
        }

        /// <summary>Data (rozpoczęcia/zakończenia) spoza roku.</summary>
        public static string KP004(string ktoraData)
        {
            return "Data " + ktoraData + " absencji musi należeć do wybranego roku.";
        }

        /// <summary>Data (rozpoczęcia/zakończenia) spoza okresu umowy.</summary>
        public static string KP005(string ktoraData)
        {
            return "Data " + ktoraData + " absencji musi mieścić się w okresie trwania umowy.";
        }

        /// <summary>Okres koliduje z inną absencją (dniową).</summary>
        public static string KP006(KPAbsenc absencja)
        {
            return "Okres absencji koliduje z zarejestrowaną absencją " + absencja.kodAbsencji
                + " od " + Postac.Data(absencja.dataOd) + " do " + Postac.Data(absencja.dataDo) + ".";
        }

        /// <summary>Okres koliduje z inną absencją godzinową.</summary>
        public static string KP007(KPAbsenc absencja)
        {
            return "Okres absencji koliduje z zarejestrowaną absencją godzinową " + absencja.kodAbsencji
                + " z dnia " + Postac.Data(absencja.dataOd)
                + (absencja.godzRozpocz.HasValue ? " od " + absencja.godzRozpocz.Value.ToString("HH:mm") : "")
                + (absencja.godzZakoncz.HasValue ? " do " + absencja.godzZakoncz.Value.ToString("HH:mm") : "") + ".";
        }

        /// <summary>Komunikat o dacie absencji z treścią podaną przez wywołującego.</summary>
        public static string KP008(string tresc)
        {
            return "Niepoprawna data absencji. " + tresc + ".";
        }
    }

    /// <summary>
    /// Komunikaty ewidencji osób.
    /// </summary>
    public static class KPEWOS
    {
        /// <summary>Brak wolnego numeru ewidencyjnego.</summary>
        public static string KP004
        {
            get { return "Brak wolnego numeru ewidencyjnego osoby."; }
        }

        /// <summary>Nie wybrano osoby.</summary>
        public static string KP013
        {
            get { return "Nie wybrano osoby."; }
        }

        /// <summary>Nie udało się odczytać rachunków bankowych osoby.</summary>
        public static string KP014
        {
            get { return "Nie można odczytać rachunków bankowych osoby."; }
        }

        /// <summary>Nie udało się odczytać wskazanego rachunku bankowego.</summary>
        public static string KP015
        {
            get { return "Nie można odczytać danych wskazanego rachunku bankowego."; }
        }

        /// <summary>Nie udało się usunąć rachunku bankowego.</summary>
        public static string KP016
        {
            get { return "Nie można usunąć wskazanego rachunku bankowego."; }
        }

        /// <summary>Nie wskazano rachunku bankowego.</summary>
        public static string KP017
        {
            get { return "Nie wskazano rachunku bankowego."; }
        }
    }

    /// <summary>
    /// Komunikaty zatrudnienia (umowy, warunki zatrudnienia, limity absencji).
    /// </summary>
    public static class KPZATR
    {
        /// <summary>Okres umowy pokrywa się z inną umową.</summary>
        public static string KP002
        {
            get { return "Okres umowy pokrywa się z okresem innej umowy osoby."; }
        }

        /// <summary>Nie wskazano umowy.</summary>
        public static string KP005
        {
            get { return "Nie wskazano umowy."; }
        }

        /// <summary>Nie wskazano umowy (z dopiskiem, do czego jest potrzebna).</summary>
        public static string KP006(string doCzego)
        {
            return "Nie wskazano umowy" + doCzego + ".";
        }

        /// <summary>Nie wskazano warunków zatrudnienia (KPKHP).</summary>
        public static string KP007
        {
            get { return "Nie wskazano warunków zatrudnienia."; }
        }

        /// <summary>Nie wskazano zmiany warunków zatrudnienia (aneksu).</summary>
        public static string KP009
        {
            get { return "Nie wskazano zmiany warunków zatrudnienia."; }
        }

        /// <summary>Nie udało się usunąć zmiany warunków zatrudnienia z dnia.</summary>
        public static string KP010(DateTime? dataZmiany)
        {
            return "Nie można usunąć zmiany warunków zatrudnienia z dnia " + Postac.Data(dataZmiany) + ".";
        }

        /// <summary>Nie wskazano warunków wynagrodzenia.</summary>
        public static string KP012
        {
            get { return "Nie wskazano warunków wynagrodzenia."; }
        }

        /// <summary>Zapis nowej umowy nie powiódł się.</summary>
        public static string KP013
        {
            get { return "Nie udało się zapisać nowej umowy."; }
        }

        /// <summary>Data zmiany poza okresem umowy.</summary>
        public static string KP014
        {
            get { return "Data zmiany musi mieścić się w okresie trwania umowy."; }
        }

        /// <summary>Osoba nie ma umów.</summary>
        public static string KP015
        {
            get { return "Wybrana osoba nie posiada umów."; }
        }

        /// <summary>Nie udało się wyliczyć bilansu otwarcia limitu.</summary>
        public static string KP016
        {
            get { return "Nie udało się wyliczyć bilansu otwarcia limitu absencji."; }
        }

        /// <summary>Brak umowy wymaganego typu, dla której można wyliczyć bilans otwarcia.</summary>
        public static string KP017(DateTime data, string opisTypuUmowy, string grupaUmow)
        {
            return "Na dzień " + Postac.Data(data) + " nie znaleziono umowy typu \"" + opisTypuUmowy
                + "\" w grupie umów \"" + grupaUmow + "\"; bilans otwarcia nie został wyliczony.";
        }

        /// <summary>Operacja dozwolona tylko dla zmiany limitu z tytułu zakończenia umowy.</summary>
        public static string KP018
        {
            get { return "Operacja jest dostępna tylko dla zmiany limitu z tytułu zakończenia umowy."; }
        }

        /// <summary>Nie wskazano umowy do prezentacji limitów absencji.</summary>
        public static string KP019
        {
            get { return "Nie wskazano umowy, dla której mają być pokazane limity absencji."; }
        }

        /// <summary>Modyfikacja umowy nie powiodła się.</summary>
        public static string KP020
        {
            get { return "Nie udało się zmodyfikować umowy."; }
        }

        /// <summary>Edycja zakończonej umowy.</summary>
        public static string KP023
        {
            get { return "Umowa jest zakończona; nie można jej edytować."; }
        }

        /// <summary>Osoba ma niezakończoną umowę.</summary>
        public static string KP024
        {
            get { return "Osoba posiada niezakończoną umowę tego typu."; }
        }
    }
}
