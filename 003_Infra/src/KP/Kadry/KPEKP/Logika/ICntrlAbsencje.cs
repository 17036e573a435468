// Interfejs kontrolera absencji, spisany z jego implementacji (CntrlAbsencje.cs).
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Kadry.KPEKP_ABSENC.Model;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.KP.Wspolne.Model;
using Infra.Obliczenia;
using Infra.Testy;
using Infra.Typy;
using Infra.XInfra.Wspolne;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKP.Wspolne.Model;
using Infra.XInfra.XKP;
using Infra.XInfra;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System;

namespace Infra.KP.Kadry.KPEKP.Logika
{
    /// <summary>
    /// Usługi klasy CntrlAbsencje (interfejs, przez który rozwiązuje ją IoC).
    /// </summary>
    public interface ICntrlAbsencje
    {
        /// <summary>Funkcja zwraca dni i godziny robocze wg kalendarza KP lub harmonogramu w podanym okresie.</summary>
        /// <param name="odDnia">Data początku okresu.</param>
        /// <param name="doDnia">Data końca okresu.</param>
        /// <param name="umowaId">Identyfikator umowy</param>
        /// <param name="wynik">Wynikowa struktura DniGodzRobocze</param>
        /// <returns>Zwraca informację czy prawidłowo wyliczono wymiar.</returns>
        bool KPKalCzasRob(DateTime odDnia, DateTime doDnia, UmowaIdentyfikator umowaId, out DniGodzRobocze wynik);
        /// <summary>Funkcja zwraca dni i godziny robocze wg kalendarza KP lub harmonogramu w podanym okresie.</summary>
        /// <param name="odDnia">Data początku okresu.</param>
        /// <param name="doDnia">Data końca okresu.</param>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy">Typ umowy: 0 - umowa o pracę, 1 - umowa cywilnoprawna.</param>
        /// <param name="nrUmowy">Numer umowy.</param>
        /// <param name="wynik">Wynikowa struktura DniGodzRobocze</param>
        /// <returns>Zwraca informację czy prawidłowo wyliczono wymiar.</returns>
        bool KPKalCzasRob(DateTime odDnia, DateTime doDnia, int nrEwid, string typUmowy, string nrUmowy, out DniGodzRobocze wynik);
        /// <summary>Pobiera dane o kalendarzu prac dla wybranego dnia i dla konkretnej umowy. Typ umowy i grupa umów zostanie automatycznie ustalona na podstawie umowy pracownika.</summary>
        /// <param name="umowaId">Identyfikator umowy</param>
        /// <param name="dataKal">Data dla której szukany jest kalendarz prac.</param>
        /// <returns>Zwraca wiersz danych kalendarza prac dla podanego dnia i umowy.</returns>
        DSAbsencje.KPKHPRow KPJakiKalPrac(UmowaIdentyfikator umowaId, DateTime dataKal);
        /// <summary>Pobiera dane o kalendarzu prac dla wybranego dnia i dla konkretnej umowy. Typ umowy i grupa umów zostanie automatycznie ustalona na podstawie umowy pracownika.</summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy">Typ umowy: 0 - umowa o pracę, 1 - umowa cywilnoprawna.</param>
        /// <param name="nrUmowy">Numer umowy.</param>
        /// <param name="dataKal">Data dla której szukany jest kalendarz prac.</param>
        /// <returns>Zwraca wiersz danych kalendarza prac dla podanego dnia i umowy.</returns>
        DSAbsencje.KPKHPRow KPJakiKalPrac(int nrEwid, string typUmowy, string nrUmowy, DateTime dataKal);
        /// <summary>Pobiera dane z historii KP o kalendarzach prac pracownika w zadanym przedziale.</summary>
        /// <param name="umowaId">Identyfikator umowy</param>
        /// <param name="dodajDniPoprzedzajaceUmowe">Jeżeli wartość jest true to dodaje do okresu podany okres poprzedzający umowę w celu wykrycia zmian kalendarza przed rozpoczęciem umowy.</param>
        /// <param name="dataOd">Data od której pobranie</param>
        /// <param name="dataDo">Data do której pobranie</param>
        /// <returns></returns>
        DSAbsencje.KPKHPDataTable KPJakiKalPrac(UmowaIdentyfikator umowaId, bool dodajDniPoprzedzajaceUmowe, DateTime dataOd, DateTime dataDo);
        /// <summary>Pobiera dane z historii KP o kalendarzach prac pracownika w zadanym przedziale.</summary>
        /// <param name="nrEwid">Identyfikator pracownika.</param>
        /// <param name="typUmowy">Typ umowy</param>
        /// <param name="nrUmowy">Numer umowy</param>
        /// <param name="dodajDniPoprzedzajaceUmowe">Jeżeli wartość jest true to dodaje do okresu podany okres poprzedzający umowę w celu wykrycia zmian kalendarza przed rozpoczęciem umowy.</param>
        /// <param name="dataOd">Data od której pobranie</param>
        /// <param name="dataDo">Data do której pobranie</param>
        /// <returns></returns>
        DSAbsencje.KPKHPDataTable KPJakiKalPrac(int nrEwid, string typUmowy, string nrUmowy, bool dodajDniPoprzedzajaceUmowe, DateTime dataOd, DateTime dataDo);
        /// <summary>Funkcja wylicza należny i wykorzystany limit rocznego przysługującego pracownikowi urlopu w wybranym roku.</summary>
        /// <param name="rok">Rok kalendarzowy za który wyliczone mają być limity</param>
        /// <param name="kodAbsencji">Kod słownikowy dla rodzaju abscencji.</param>
        /// <param name="nrEwid">NrEwid pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy pracy</param>
        /// <returns>Zwraca strukturkę informacji o przysługującym urlopie oraz wykorzystanych urlopach. Na podstawie tych danych można policzyć pozostały urlop.</returns>
        KPLimitAbsStan2 KPEKP_ABS_STAN(int rok, string kodAbsencji, int nrEwid, string podstDodat);
        /// <summary>Dopisuje lub aktualizuje limit urlopu zaległego (akcja BO) dla umowy cywilnoprawnej zawartej w ciągłości z wcześniejszą umową.</summary>
        /// <param name="data">Data rozpoczęcia umowy.</param>
        /// <param name="kodAbs">Kod słownikowy dla rodzaju abscencji.</param>
        /// <param name="nrEwid">NrEwid pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy pracy.</param>
        /// <returns>Zwraca numer umowy, dla której zapisano limit, lub null gdy nie ma odpowiedniej umowy.</returns>
        string KP_URLOP_BO(DateTime data, string kodAbs, int nrEwid, TypUmowyOPraceEnum podstDodat);
        /// <summary>
        /// Usuwa z puli urlopów pracownika najstarszy z rok urlop przy zwalnianiu pracownika z pracy.
        /// W przypadku ekwiwalentu urlopu okresowego.
        /// </summary>
        /// <param name="umowaId">Identyfikator umowy.</param>
        /// <param name="dataZwolnienia">Data zwolnienia pracownika, od której zostanie usunięty urlop.</param>
        /// <param name="kodAbs">Kod absencji, z puli której zostanie usunięta część urlopu.</param>
        void KP_URLOP_EKW(UmowaIdentyfikator umowaId, DateTime dataZwolnienia, string kodAbs);
        /// <summary>Funkcja wylicza należny limit rocznego przysługującego pracownikowi urlopu w wybranym roku.</summary>
        /// <param name="rok">Rok kalendarzowy za który wyliczone mają być limity</param>
        /// <param name="kodAbsencji">Kod słownikowy dla rodzaju abscencji.</param>
        /// <param name="nrEwid">NrEwid pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy pracy</param>
        /// <returns>Zwraca strukturkę informacji o przysługującym urlopie w wybranym okresie czasu lub null, gdy brak limitów.</returns>
        KPLimitPrzyslugujacyRok? KPDaj_LimitP_Rok(int rok, string kodAbsencji, int nrEwid, string podstDodat);
        /// <summary>Funkcja wyszukuje wszystkie limity przydzielone pracownikowi na dany okres czasu.</summary>
        /// <param name="rok">Rok dla którego prowadzone są poszukiwania</param>
        /// <param name="kodAbsencji">Kod szukanej absencji</param>
        /// <returns>Zwraca strukturkę danych dt. limitów pracownika dla szukanej absencji. Jeżeli nie ma limitów dla absencji, to dostajemy Null.</returns>
        DSAbsencje.KPLimityRokRow KPDaj_LimitS_Rok(int rok, string kodAbsencji);
        /// <summary>Funkcja wyszukuje wszystkie limity przydzielone pracownikowi na dany okres czasu.</summary>
        /// <param name="rok">Rok dla którego prowadzone są poszukiwania</param>
        /// <param name="nrTablicyKP">Numer tablicy KP dla typu absencji</param>
        /// <returns>Zwraca strukturkę danych dt. limitów pracownika dla szukanej absencji. Jeżeli nie ma limitów dla absencji, to dostajemy Null.</returns>
        DSAbsencje.KPLimityRokRow KPDaj_LimitS_Rok(int rok, int nrTablicyKP);
        /// <summary>Funkcja wylicza liczbę absencji z wybranego rodzaju.</summary>
        /// <param name="nrEwid">Numer EWID pracownika.</param>
        /// <param name="rok">Rok dla którego wyliczane są limity.</param>
        /// <param name="kodAbs">Kod symboliczny absenceji w tabeli słownikowej.</param>
        /// <param name="podstDodat">Oznaczenie podstawy dodatkowej umowy.</param>
        /// <returns></returns>
        KPLimitAbsencji KPDaj_GabS_Rok(int nrEwid, int rok, string kodAbs, string podstDodat);
        /// <summary>
        /// Funkcja wylicza liczbę absencji z wybranego rodzaju.
        /// </summary>
        /// <param name="nrEwid">Numer EWID pracownika.</param>
        /// <param name="rok">Rok dla którego wyliczane są limity.</param>
        /// <param name="kodAbs">Kod symboliczny absenceji w tabeli słownikowej.</param>
        /// <param name="podstDodat">Oznaczenie podstawy dodatkowej umowy.</param>
        /// <param name="limityAbs">Limity dostępne dla absencji.</param>
        /// <returns>Zwraca strukturkę informacji o wykorzystanych absencjach w wybranym okresie czasu.</returns>
        KPLimitAbsencji KPDaj_GabS_Rok(int nrEwid, int rok, string kodAbs, string podstDodat, KPLimityAbsPrac[] limityAbs);
        /// <summary>Funkcja wyszukuje liczbę dni ustawowo usuniętych w związku z obnizeniem limitu z danego urlopu.</summary>
        /// <param name="rok">Rok kalendarzowny dla którego poszukiwany jest bilans obniżenia limitu urlopu</param>
        /// <param name="kodUrlopu">Kod słowny/logiczny urlopu</param>
        /// <param name="nrEwid">Numer EWID pracownika</param>
        /// <param name="podstDodat">Podstawa dodatkowa obecnej umowy pracy</param>
        /// <param name="retIlMcyOdlicz">Ilość miesięcy jakie zostały wzięte pod uwagę przy wyliczeniu obniżenia wymiaru urlopu</param>
        /// <param name="retWymiarOdlicz">Wymiar dni urlopu, o jakie zmniejszono limitu urlopu zgodnie z ustawą</param>
        void KPDaj_LimitUrlopu_Obnizenie(int rok, string kodUrlopu, int nrEwid, string podstDodat, out int retIlMcyOdlicz, out int retWymiarOdlicz);
        /// <summary>Sprawdzenie absencji pod kątem wymagań Kodeksu Pracy.</summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy">Typ umowy: 0 - umowa o pracę, 1 - umowa cywilnoprawna.</param>
        /// <param name="nrUmowy">Numer umowy.</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <param name="modul">Symbol modułu. Moduły mogą dodawać zestaw reguł swojej walidacji.</param>
        /// <param name="rok">Rok kalendarzowy.</param>
        /// <param name="trybUdzielenia">Tryb udzielenia absencji.</param>
        /// <param name="czasAbsencji">Czy jest to absencja w dniach czy w godzinach.</param>
        /// <param name="odDnia">Data od.</param>
        /// <param name="doDnia">Data do.</param>
        /// <param name="odGodz">Godzina od.</param>
        /// <param name="doGodz">Godzina do.</param>
        /// <param name="nrAbsencji">Numer absencji. Używany przy edycji.</param>
        /// <param name="komentarz">Komentarze do weryfikacji.</param>
        /// <param name="ponadLimit">Wymuszenie dopisanie absencji mimo przekroczenie limtu.</param>
        /// <returns>Zwraca wiadomość o błędach w wprowadzanej absencji. Brak komenatrzy oznacza że wszystko się poprawnie sprawdza.</returns>
        /// <remarks>Funkcja sprawdza:
        /// 1. Czy data rozpoczęcia i zakończenia mieści się w umowie pracy.
        /// 2. Czy rok kalendarzowy jest taki sam jaki podał użytkownik.
        /// 3. Czy w przypadku absencji godzinowej odpowiedni pojawiły się wartości godzin rozpoczęcia i zakończenia
        /// 4. Czy wyliczony okres absencji przypada na odpowiednie dni / godziny pracujące.
        /// 5. Czy wyliczona i wykorzystana absencja nie przekractza limit absencji przysługujeca danemu pracownikowi.</remarks>
        bool KPEKP_ABS_Valid(int nrEwid, string typUmowy, string nrUmowy, string kodAbs, string modul, int rok, TrybUdzieleniaAbsencjiEnum trybUdzielenia, CzasAbsencjiEnum czasAbsencji, DateTime odDnia, DateTime doDnia, WymiarCzasuHMS odGodz, WymiarCzasuHMS doGodz, int? nrAbsencji, out string[] komentarz, bool ponadLimit = false);
        /// <summary>Funkcja sprawdza czy dana absencja nie przekracza wymiaru dostępnego dla godzin pracy.</summary>
        /// <param name="umowaId">Identyfikator umowy.</param>
        /// <param name="okresAbsencji">Okres absencji.</param>
        /// <param name="czasAbsencji">Czy został wybrany rodzaj absencji godzinowej czy dniowej.</param>
        /// <returns>Zwraca przedział absencji przycięty do godzin pracy.</returns>
        /// <remarks>Dla absencji dziennej zawsze zwraca wartość wejściowego przedziału</remarks>
        PrzedzialCzasu SPR_ABSUP_Godz(UmowaIdentyfikator umowaId, PrzedzialCzasu okresAbsencji, CzasAbsencjiEnum czasAbsencji);
        /// <summary>Funkcja sprawdza czy dana absencja nie przekracza limitu w rozliczeniu rocznym.</summary>
        /// <param name="umowaId">Identyfikator umowy</param>
        /// <param name="rok">Rok kalendarzowy w którym wykorzystywana jest absencja</param>
        /// <param name="kodAbs">Kod absencji</param>
        /// <param name="czasAbsencji">Tryb liczenia czasu absencji</param>
        /// <param name="okresAbsencji">Okres absencji.</param>
        /// <param name="trybUdzielenia">Tryb udzielania absencji.</param>
        /// <param name="nrAbsencji"></param>
        /// <param name="skracajAbsencje">Czy skracać zażądaną długość abscencji, gdy wystąpi przekroczenie limitu dni danej absencji.</param>
        /// <param name="dopiszPonadLimit">Czy pominąć weryfikację przekroczenia limitu i zwrócić okres absencji bez zmian.</param>
        /// <returns>Zwraca wynik walidacji wraz z okresem absencji.</returns>
        WalidacjaAbsencji SPR_ABSUP_Limit(UmowaIdentyfikator umowaId, int rok, string kodAbs, CzasAbsencjiEnum czasAbsencji, PrzedzialCzasu okresAbsencji, TrybUdzieleniaAbsencjiEnum trybUdzielenia, int? nrAbsencji, bool skracajAbsencje, bool dopiszPonadLimit = false);
        /// <summary>Zapisuje absencję (nową lub modyfikowaną) po jej walidacji.</summary>
        /// <param name="modul">Symbol modułu</param>
        /// <param name="absencja">Obiekt absencji</param>
        /// <param name="aktualizujKartePracy">Czy przeliczyć kartę pracy i zaktualizować dane w niej zawarte.</param>
        /// <param name="aktualizujHarmonogram">Czy przeliczyć harmonogram pracy i zaktualizować dane w nim zawarte.</param>
        /// <param name="ponadLimit">Znak czy dodawać absencję mimo przekroczenia limitu godzin</param>
        /// <returns>Zwraca swój obiekt zmieniony</returns>
        KPAbsenc KPEKP_ABS_Zapisz(string modul, KPAbsenc absencja, bool aktualizujKartePracy, bool aktualizujHarmonogram, bool ponadLimit = false);
        /// <summary>Zapisuje absencję (nową lub modyfikowaną) po jej walidacji.</summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy">Typ umowy: 0 - umowa o pracę, 1 - umowa cywilnoprawna.</param>
        /// <param name="nrUmowy">Numer umowy.</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <param name="modul">Symbol modułu. Moduły mogą dodawać zestaw reguł swojej walidacji.</param>
        /// <param name="rok">Rok kalendarzowy.</param>
        /// <param name="dataDok">Data dokumentu.</param>
        /// <param name="trybUdzielenia">Tryb udzielenia absencji.</param>
        /// <param name="czasAbsencji">Czy jest to absencja w dniach czy w godzinach.</param>
        /// <param name="odDnia">Data od.</param>
        /// <param name="doDnia">Data do.</param>
        /// <param name="odGodz">Godzina od.</param>
        /// <param name="doGodz">Godzina do.</param>
        /// <param name="zawiesza">Czy absencja zawiesza umowę</param>
        /// <param name="syDokum">Symbol dokumentu źródłowego</param>
        /// <param name="nrDokumentu">Numer dokumentu źródłowego</param>
        /// <param name="nrAbsencji">Numer absencji. Używany przy edycji.</param>
        /// <param name="opis10DlaChorobowego">Opis.</param>
        /// <param name="aktualizujKartePracy">Czy przeliczyć kartę pracy i zaktualizować dane w niej zawarte.</param>
        /// <param name="aktualizujHarmonogram">Czy przeliczyć harmonogram pracy i zaktualizować dane w nim zawarte.</param>
        /// <param name="dopiszPonadLimit">Znak czy dodawać absencję mimo przekroczenia limitu godzin</param>
        /// <param name="dataUrCzRo">Data urodzenia dziecka</param>
        /// <param name="pokrewienstwo">Symbol rodzaju pokrewieństwa</param>
        /// <param name="nazwiskoImieCzR">Imię i nazwisko</param>
        /// <param name="podstawaPrawna">Podstawa prawna zwolnienia</param>
        /// <returns>Zwraca swój obiekt zmieniony</returns>
        KPAbsenc KPEKP_ABS_Zapisz(int nrEwid, string typUmowy, string nrUmowy, string kodAbs, string modul, int rok, DateTime? dataDok, TrybUdzieleniaAbsencjiEnum trybUdzielenia, CzasAbsencjiEnum czasAbsencji, DateTime odDnia, DateTime doDnia, WymiarCzasuHMS odGodz, WymiarCzasuHMS doGodz, bool zawiesza, string syDokum, string nrDokumentu, int? nrAbsencji, string opis10DlaChorobowego, bool aktualizujKartePracy, bool aktualizujHarmonogram, bool dopiszPonadLimit = false, DateTime? dataUrCzRo = null, Char? pokrewienstwo = null, String nazwiskoImieCzR = "", String podstawaPrawna = "");
        /// <summary>
        /// Przelicza daty ciągłości kolejnych absencji po zmianie wskazanej absencji.
        /// </summary>
        /// <param name="absencja">Rekord edytowanej absencji.</param>
        void ZastosujZmianeDatyCiaglosciAbsencji(KPAbsenc absencja);
        /// <summary>
        /// Funkcja wylicza właściwe treści grupowania i podstaw prawnych dla wybranego obiektu absencji.
        /// </summary>
        /// <param name="absencja">Absencja dla której liczone jest grupowanie.</param>
        /// <returns>Zwraca informację o tym czy nastąpiły zmiany w absencji.</returns>
        bool WyliczDatyCiaglasci(KPAbsenc absencja);
        /// <summary>
        /// Zwraca wszystkie absencje dla zadanego dnia na ewidencyjnym numerze osobowym.
        /// </summary>
        /// <param name="umowaId">Identyfikator umony zlokalizowanej w systemie KADRY dla modułu kodeksu pracy</param>
        /// <param name="dataDD">Data dla której szukamy absencji dziennych i godzinowych.</param>
        /// <returns></returns>
        KPAbsenc[] DajAbsejceDlaDnia(UmowaIdentyfikator umowaId, DateTime dataDD);
        /// <summary>
        /// Zwraca nazwę skraconą absencji dla kodu słownikowego absencji.
        /// </summary>
        /// <param name="kodAbsencji">Kod absenci, dla którego szukany jest skrót.</param>
        /// <returns>Nazwa skrócona dla wierzu słownika absencji.</returns>
        string DajNazweAbsencji(string kodAbsencji);
        /// <summary>
        /// Funkcja sprawdza czy istnieje absencja na dzień.
        /// </summary>
        /// <param name="umowaId">Identyfikator pracownika dla którego przeszukiwane są absencje.</param>
        /// <param name="dataDD">Data dla której poszukiwane są absencje.</param>
        /// <returns>Zwraca true, gdy na podany dzień istnieje absencja.</returns>
        bool CzyIstniejeAbsencjaNaDzien(UmowaIdentyfikator umowaId, DateTime dataDD);
        /// <summary>
        /// Funkcja zwraca absencje o podanym kodzie na dzień.
        /// </summary>
        /// <param name="umowaId">Identyfikator pracownika dla którego przeszukiwane są absencje.</param>
        /// <param name="dataDD">Data dla której poszukiwane są absencje.</param>
        /// <param name="kodAbs">Szukany kod absencji</param>
        /// <returns>Zwraca absencje o szukanym kodzie na podany dzień.</returns>
        KPAbsenc[] DajAbsencjeNaDzienOKodzie(UmowaIdentyfikator umowaId, DateTime dataDD, string kodAbs);
        /// <summary>Funckcja zwraca zestaw godzin trwania absencji godzinowych.</summary>
        /// <param name="umowaId">Identyfikator umowy z systemem KP</param>
        /// <param name="dataDD">Data dla której poszukiwany jest czas absencji</param>
        /// <returns></returns>
        PrzedzialCzasu[] DajCzasAbsencjiGodzinowychWDniu(UmowaIdentyfikator umowaId, DateTime dataDD);
        /// <summary>Funkcja sprawdza czy istnieje absencja dzienna na dzień.</summary>
        /// <param name="umowaId">Identyfikator pracownika dla którego przeszukiwane są absencje.</param>
        /// <param name="dataDD">Data dla której poszukiwane są absencje.</param>
        /// <returns>Zwraca true, gdy na podany dzień istnieje absencja dniowa.</returns>
        bool CzyIstniejeAbsencjaDziennaNaDzien(UmowaIdentyfikator umowaId, DateTime dataDD);
        /// <summary>Funkcja zwraca listę absencji dla wybranego przedziału dat.</summary>
        /// <param name="umowaId">Identyfikator pracownika dla którego przeszukiwane są absencje.</param>
        /// <param name="dataOd">Początek przedziału.</param>
        /// <param name="dataDo">Koniec przedziału.</param>
        /// <param name="pominAnulowane">Czy pomijać anulowane absencje.</param>
        /// <returns>Zwraca tablicę obiektów dt. absencji lub pustą tablicę (Length = 0). Funkcja nie dostarcza informacji o absencjach które rozpoczęły się wczesniej a trwają podczas przeszukiwanego okresu.</returns>
        KPAbsenc[] DajAbsencjeWOkresie(UmowaIdentyfikator umowaId, DateTime dataOd, DateTime dataDo, bool pominAnulowane);
        /// <summary>Funkcja zwraca listę absencji dla wybranego okresu czasu.</summary>
        /// <param name="umowaId">Identyfikator pracownika dla którego przeszukiwane są absencje.</param>
        /// <param name="okres">Okres czasu.</param>
        /// <param name="pominAnulowane">Czy pomijać anulowane absencje.</param>
        /// <returns>Zwraca tablicę obiektów dt. absencji lub pustą tablicę (Length = 0). Funkcja nie dostarcza informacji o absencjach które rozpoczęły się wczesniej a trwają podczas przeszukiwanego okresu.</returns>
        KPAbsenc[] DajAbsencjeWOkresie(UmowaIdentyfikator umowaId, PrzedzialCzasu okres, bool pominAnulowane);
        /// <summary>Funkcja zwraca listę absencji dla wybranego przedziału dat.</summary>
        /// <param name="kodAbs">Kod dla wyszukiwanych absencji.</param>
        /// <param name="umowaId">Identyfikator pracownika dla którego przeszukiwane są absencje.</param>
        /// <param name="dataOd">Początek przedziału.</param>
        /// <param name="dataDo">Koniec przedziału.</param>
        /// <param name="pominAnulowane">Czy pomijać anulowane absencje.</param>
        /// <returns>Zwraca tablicę obiektów dt. absencji lub pustą tablicę (Length = 0). Funkcja nie dostarcza informacji o absencjach które rozpoczęły się wczesniej a trwają podczas przeszukiwanego okresu.</returns>
        KPAbsenc[] DajAbsencjeWOkresie(string kodAbs, UmowaIdentyfikator umowaId, DateTime dataOd, DateTime dataDo, bool pominAnulowane);
        /// <summary>Funkcja zwraca listę absencji dla wybranego przedziału dat działająca dla słownika.</summary>
        /// <param name="kodAbs">Kod dla wyszukiwanych absencji.</param>
        /// <param name="nrEwid">Identyfikator pracownika dla którego przeszukiwane są absencje.</param>
        /// <param name="typUmowy">Typ umowy z którego absencje mają być przeszukiwane</param>
        /// <param name="podstDodat">Podstawa do zatrudnienia szukanej absencji</param>
        /// <param name="dataOd">Początek przedziału.</param>
        /// <param name="dataDo">Koniec przedziału.</param>
        /// <param name="pominAnulowane">Czy pomijać anulowane absencje.</param>
        /// <returns>Zwraca tablicę obiektów dt. absencji lub pustą tablicę (Length = 0). Funkcja nie dostarcza informacji o absencjach które rozpoczęły się wczesniej a trwają podczas przeszukiwanego okresu.</returns>
        KPAbsenc[] DajAbsencjeWOkresie(string kodAbs, int nrEwid, Char typUmowy, Char podstDodat, DateTime dataOd, DateTime dataDo, bool pominAnulowane);
        /// <summary>Funkcja zwraca listę absencji dla wybranego okresu.</summary>
        /// <param name="okres">Okres czasu.</param>
        /// <param name="pominAnulowane">Czy pomijać anulowane absencje.</param>
        /// <returns>Zwraca tablicę obiektów dt. absencji lub pustą tablicę (Length = 0). Funkcja nie dostarcza informacji o absencjach które rozpoczęły się wczesniej a trwają podczas przeszukiwanego okresu.</returns>
        KPAbsenc[] DajAbsencjeWOkresie(PrzedzialCzasu okres, bool pominAnulowane);
        /// <summary>Pobiera dane o absencjach w celu wyliczenia podstawy zasiłku.</summary>
        /// <param name="nrEwid">Nr ewidencyjny osoby pojedynczej.</param>
        /// <param name="typUmowy">Typ umowy.</param>
        /// <param name="podstDodat">Symbol podstawy dodatkowej umowy.</param>
        /// <param name="rokMiesiac">Rok i miesiąc za który wyliczana jest podstawa zasiłku.</param>
        KPAbsenc[] DajAbsencjeDoWyliczeniaPodstawyZasilku(int nrEwid, char typUmowy, char podstDodat, RokMiesiac rokMiesiac);
        /// <summary>Pobiera wszystkie dane z obiektu absencji.</summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy">Typ umowy pracownika.</param>
        /// <param name="nrAbsencji">Numer absencji do znalezienia.</param>
        /// <returns>Szukany wiersz z absencją.</returns>
        KPAbsenc DajWierszAbsencji(int nrEwid, TypUmowyEnum typUmowy, int nrAbsencji);
        /// <summary>Pobiera wszystkie dane z obiektu absencji.</summary>
        /// <param name="absencjaId">Identyfikator rekordu.</param>
        /// <returns>Szukany wiersz z absencją.</returns>
        KPAbsenc DajWierszAbsencji(AbsencjaIdentyfikator absencjaId);
        /// <summary>
        /// Zwraca obiekt w którym zapisaba jest absencja z poprzedniego dnia na podstawie jej kodu.
        /// </summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy">Typ umowy pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy pracownika.</param>
        /// <param name="kodAbsencji">Kod absencji, która jest przeszukiwana.</param>
        /// <param name="dataOdAbsencji">Data rozpoczęcia absencji, od której liczony jest 1 dzień.</param>
        /// <returns>Zwraca poprzednią absencję.</returns>
        KPAbsenc DajPoprzedniaAbsencjeBezAnulowanych(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbsencji, DateTime dataOdAbsencji);
        /// <summary>
        /// Zwraca obiekt w którym zapisaba jest absencja z poprzedniego dnia na podstawie jej kodu.
        /// </summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy">Typ umowy pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy pracownika.</param>
        /// <param name="kodAbsencji">Kod absencji, która jest przeszukiwana.</param>
        /// <param name="dataOdAbsencji">Data rozpoczęcia absencji, od której liczony jest 1 dzień.</param>
        /// <param name="nrAbsencjiPomijany">Numer pomijalnej absencji w szukaniu.</param>
        /// <returns>Zwraca poprzednią absencję.</returns>
        KPAbsenc DajPoprzedniaAbsencjeBezAnulowanychBezBiezacej(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbsencji, DateTime dataOdAbsencji, int nrAbsencjiPomijany);
        /// <summary>
        /// Zwraca obiekt w którym zapisaba jest absencja z poprzedniego dnia na podstawie jej typu w slowniku.
        /// </summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy">Typ umowy pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy pracownika.</param>
        /// <param name="typAbsencji">Typ absencji, która jest przeszukiwana.</param>
        /// <param name="dataOdAbsencji">Data rozpoczęcia absencji, od której liczony jest 1 dzień.</param>
        /// <returns>Zwraca poprzednią absencję.</returns>
        KPAbsenc DajPoprzedniaAbsencjeBezAnulowanychDlaTypu(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string typAbsencji, DateTime dataOdAbsencji);
        /// <summary>
        /// Zwraca obiekt w którym zapisaba jest absencja z poprzedniego dnia na podstawie jej typu w slowniku.
        /// </summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy">Typ umowy pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy pracownika.</param>
        /// <param name="typAbsencji">Typ absencji, która jest przeszukiwana.</param>
        /// <param name="dataOdAbsencji">Data rozpoczęcia absencji, od której liczony jest 1 dzień.</param>
        /// <param name="nrAbsencjiPomijany">Numer pomijalnej absencji w szukaniu.</param>
        /// <returns>Zwraca poprzednią absencję.</returns>
        KPAbsenc DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string typAbsencji, DateTime dataOdAbsencji, int nrAbsencjiPomijany);
        /// <summary>
        /// Zwraca obiekt w którym zapisaba jest absencja z poprzedniego dnia na podstawie jej typu w slowniku.
        /// </summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy">Typ umowy pracownika.</param>
        /// <param name="typAbsencji">Typy absencji, która jest przeszukiwana.</param>
        /// <param name="dataOdAbsencji">Data rozpoczęcia absencji, od której liczony jest 1 dzień.</param>
        /// <param name="nrAbsencjiPomijany">Numer pomijalnej absencji w szukaniu.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy pracownika.</param>
        /// <returns>Zwraca poprzednią absencję.</returns>
        KPAbsenc DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string[] typAbsencji, DateTime dataOdAbsencji, int nrAbsencjiPomijany);
        KPAbsenc DajNastenaAbsencjeOKodzieLubTypieBezAnulowanych(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbsencji, string typAbsencji, DateTime dataDoAbsencji);
        /// <summary>Usuwa absencję wraz z jej powiązaniami w harmonogramie.</summary>
        void UsunAbsencje(KPAbsenc absencja);
        /// <summary>Anuluje absencję (dodaje wpis przeciwny oznaczając oryginał jako anulowany).</summary>
        /// <param name="absencja">Absencja o której mowa.</param>
        KPAbsenc AnulujAbsence(KPAbsenc absencja);
        /// <summary>
        /// Działanie aktualizuje atrybuty wniosek akceptacji.
        /// </summary>
        /// <param name="absencja">Obiekt absencji.</param>
        void AkceptujAbsencje(KPAbsenc absencja);
        /// <summary>Pobiera dane dot. absencji pracowników dla wydruku.</summary>
        /// <param name="dt">Tablea dla ROBAbsencje</param>
        /// <param name="okresCzasu">Przedział dat dla absencji</param>
        /// <param name="typUmowy">Typ umowy</param>
        void DajDaneOAbsencjachWydruk(DSRobAbsencje.ROBAbsencjeDataTable dt, PrzedzialCzasu okresCzasu, string typUmowy);
        /// <summary>Pobiera dane dot. absencji pracownika dla wydruku.</summary>
        /// <param name="dt">Tablea dla ROBAbsencje</param>
        /// <param name="okresCzasu">Przedział dat dla absencji</param>
        /// <param name="nrEwid">Numer pracownika</param>
        void DajDaneOAbsencjachWydruk(DSRobAbsencje.ROBAbsencjeDataTable dt, PrzedzialCzasu okresCzasu, int nrEwid);
        /// <summary>
        /// Sprawdza czy istnieje limit absencji dla umowy w wybranym roku kalendarzowym.
        /// </summary>
        /// <param name="nrEwid">Identyfikator pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy.</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <param name="rok">Rok kalendarzowy.</param>
        /// <returns>Zwraca flagę czy istnieje limit.</returns>
        bool CzyIstniejaLimitAbsPrac(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, int rok);
        /// <summary>
        /// Sprawdza czy istnieje limit absencji dla umowy w wybranym roku kalendarzowym z uwzględnieniem daty zmiany.
        /// </summary>
        /// <param name="nrEwid">Identyfikator pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy.</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <param name="rok">Rok kalendarzowy.</param>
        /// <param name="dataZmiany">Data graniczna szukania.</param>
        /// <returns>Zwraca flagę czy istnieje limit.</returns>
        bool CzyIstniejaLimitAbsPrac(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, int rok, DateTime dataZmiany);
        /// <summary>
        /// Funkcja wyszukuje sumę wszystkich limitów dla podanego okresu.
        /// </summary>
        /// <param name="nrEwid">Identyfikator pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy.</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <param name="rok">Rok kalendarzowy.</param>
        /// <returns>Zwraca sumę limitów absencji.</returns>
        KPLimitAbsencji DajSumeLimitowAbsencjiPrac(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, int rok);
        /// <summary>
        /// Funkcja wyszukuje sumę wszystkich limitów dla podanego okresu. Funkcja podlega KPEKP.065.Z021
        /// </summary>
        /// <param name="nrEwid">Identyfikator pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy.</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <param name="rok">Rok kalendarzowy.</param>
        /// <param name="akcjeWylaczone">Tablica akcji wyłączonych z limitu.</param>
        /// <returns>Zwraca sumę limitów absencji.</returns>
        KPLimitAbsencji DajSumeLimitowAbsencjiPracBezAkcji(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, int rok, string[] akcjeWylaczone);
        /// <summary>
        /// Funkcja wyszukuje sumę wszystkich limitów dla podanego okresu. Funkcja podlega KPEKP.065.Z021
        /// </summary>
        /// <param name="nrEwid">Identyfikator pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy.</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <param name="doDaty">Data po włącznie z którą wyciągamy rekord właściwości.</param>
        /// <param name="lpZapisu">Numer kolejny nadawany w przypadku tej samej daty utowrzenia.</param>
        /// <param name="akcjeWylaczone">Tablica akcji wyłączonych z limitu.</param>
        /// <returns>Zwraca sumę limitów absencji.</returns>
        KPLimitAbsencji DajSumeLimitowAbsencjiPracBezAkcji(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, DateTime doDaty, int? lpZapisu, string[] akcjeWylaczone);
        /// <summary>
        /// Funkcja sprawdza czy absencja o podanym kodzie jest liczona w dniach kalendarzowych.
        /// </summary>
        /// <param name="kodAbsencji">Kod słownikowy absencji</param>
        /// <returns>Zwraca flagę sposobu zliczania.</returns>
        bool CzyZaliczacSwietaDlaAbsencji(string kodAbsencji);
        /// <summary>Funkcja zwraca dni i godziny urlopowe wg limitów, kalendarza KP lub harmonogramu w podanym okresie.</summary>
        /// <param name="odDnia">Data początku okresu.</param>
        /// <param name="doDnia">Data końca okresu.</param>
        /// <param name="godzRobocze">Liczba godzin urlopu godzinowego lub null dla urlopu dziennego.</param>
        /// <param name="umowaId">Identyfikator umowy</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <param name="dniGodzUrlop">Zwracana struktura wyliczonych godzin urlopu.</param>
        /// <returns>Zwraca informację czy prawidłowo wyliczono wymiar.</returns>
        bool KPKalCzasUrlop(DateTime odDnia, DateTime doDnia, WymiarCzasuHMS? godzRobocze, UmowaIdentyfikator umowaId, string kodAbs, out DniGodzUrlopowe dniGodzUrlop);
        /// <summary>
        /// Funkcja wylicza czas absencji o podanym kluczu dla umowy w miesiącu.
        /// </summary>
        /// <param name="nrEwid">Nr ewidencyjny pracownika.</param>
        /// <param name="typUmowy">Typ umowy.</param>
        /// <param name="grupaUmow">Grupa umowy.</param>
        /// <param name="kluczAbs">Kod klucza absencji.</param>
        /// <param name="rokMiesiac">Rok i miesiąc okresu.</param>
        /// <param name="wynik">Struktura DniRoboczeKalendarzowe z wynikiem funkcji.</param>
        /// <returns>Zwraca flagę operacji.</returns>
        bool DajCzasKluczAbs(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum grupaUmow, string kluczAbs, RokMiesiac rokMiesiac, out DniRoboczeKalendarzowe wynik);
        /// <summary>
        /// Uruchamia wyliczenie czasu absencji dla podanej umowy i okresu.
        /// </summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy"></param>
        /// <param name="grupaUmow"></param>
        /// <param name="dataOd"></param>
        /// <param name="dataDo"></param>
        /// <param name="wynik"></param>
        /// <returns>Zwraca flagę operacji.</returns>
        bool DajCzasAbsencjiWOkresie(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum grupaUmow, DateTime dataOd, DateTime dataDo, out DniGodzRobocze wynik);
        /// <summary>
        /// Uruchamia wyliczenie czasu absencji dla podanej umowy i okresu.
        /// </summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy"></param>
        /// <param name="grupaUmow"></param>
        /// <param name="dataOd"></param>
        /// <param name="dataDo"></param>
        /// <param name="pominDelegacje"></param>
        /// <param name="wynik"></param>
        /// <returns>Zwraca flagę operacji.</returns>
        bool DajCzasAbsencjiWOkresie(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum grupaUmow, DateTime dataOd, DateTime dataDo, bool pominDelegacje, out DniGodzRobocze wynik);
        /// <summary>
        /// Zwraca limity absencji dla podanej akcji.
        /// </summary>
        /// <param name="nrEwid">Numer ewidencyjny pracownika.</param>
        /// <param name="dataUprawn">Data uprawnienia.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy.</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <param name="akcja">Symbol akcji.</param>
        /// <returns>Zwraca spis używanych limitów.</returns>
        KPLimityAbsPrac[] DajLimityAbsencjiPracDlaUmowySkaldnikaAkcji(int nrEwid, DateTime dataUprawn, TypUmowyOPraceEnum podstDodat, string kodAbs, string akcja);
        /// <summary>
        /// Funkcja wyciąga dane dotyczące limitów pracownika na dany rok.
        /// </summary>
        /// <param name="nrEwid">Identyfikator pracownika</param>
        /// <param name="rok">Rok dla którego wyciągane są dane</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy dla akcji</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <returns>Zwraca spis używanych limitów.</returns>
        KPLimityAbsPrac[] DajLimityAbsencjiRokDlaUmowySkaldnika(int nrEwid, int rok, TypUmowyOPraceEnum podstDodat, string kodAbs);
        /// <summary>
        /// Funkcja wyciąga wszystkie dane dotyczące limitów pracownika.
        /// </summary>
        /// <param name="nrEwid">Identyfikator pracownika</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy dla akcji</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <returns>Zwraca spis używanych limitów.</returns>
        KPLimityAbsPrac[] DajLimityAbsencjiDlaUmowySkaldnika(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs);
        /// <summary>
        /// Konwersja zestawu na DataSet.
        /// </summary>
        /// <param name="kpabsRows">Wejście.</param>
        /// <returns>Wyjście.</returns>
        DSAbsencje DajDSKPAbsencje(KPAbsenc[] kpabsRows);
        /// <summary>
        /// Pobiera absencje z podanego okresu z niepoprawnym numerem umowy.
        /// </summary>
        /// <param name="dataOd"></param>
        /// <param name="dataDo"></param>
        /// <param name="ds"></param>
        void NaprawdzaDajAbsencjeZlyNrUmowyWgdatyAbsencji(DateTime? dataOd, DateTime? dataDo, DSAbsencjeZlyNrUmowyWgDaty ds);
        /// <summary>
        /// Zmienia numer umowy widniejący w absecji na odpowiadający dacie początku lub końca absencji.
        /// Jeżeli początek i koniec jest w obrębie jednej umowy, ustawia numer tej umowy.
        /// </summary>
        /// <param name="dataOd">Początek dat wypytu o absencje.</param>
        /// <param name="dataDo">Koniec dat wypytu o absencje.</param>
        /// <returns>Zestaw danych dt. absencji.</returns>
        DSAbsencjeZlyNrUmowyWgDaty NaprawczaAbsencjePoprawNrUmowyWgDatyAbsencji(DateTime? dataOd, DateTime? dataDo);
    }
}
