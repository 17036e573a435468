-- Tabele modułu KP (kadry-płace) używane przez klasy dziedzinowe części 003_Infra
-- (Infra.KP.Dziedzinowa); kolumny i typy z zapytań kodu, parametrów (DbType) i odczytów wierszy.
-- Daty "bez końca" (zakończenie umowy, data "do") zapisuje się jako NULL.

-- Umowy osób (KPKUPiC): TypUmowy '1' umowa o pracę, inne - cywilnoprawne; PodstDodat 'P'/'D'.
CREATE TABLE IF NOT EXISTS KPKUPiC (
    TypUmowy char(1) NOT NULL,
    NrEwid int NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    PodstDodat char(1) NULL,
    KodUmowy varchar(10) NULL,
    DataUmowyOd datetime NULL,
    DataUmowyDo datetime NULL,
    DataZakoncz datetime NULL,
    KodZakoncz varchar(10) NULL,
    LLMMDD varchar(10) NULL,
    PierwszaPraca bit NULL,
    KierunPrzyj varchar(10) NULL,
    StatusZatrudn varchar(2) NULL,
    PrzedmUC varchar(500) NULL,
    NrUmSwiadPr varchar(20) NULL,
    SkOkWyp bit NULL,
    SkOkWypPodst varchar(500) NULL,
    DzienWypl int NULL,
    IloscRatUC int NULL,
    IlMcyPowt int NULL,
    KodPrzych varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (TypUmowy, NrEwid, NrUmowy)
);

-- Usunięcie umowy (CtrlKPZATR_UP.WywolanieKPZATR_UP_USUN usuwa okresy ubezpieczeń i wiersz KPKUPiC) usuwa, jak zapowiada
-- jego pytanie, dane związane z umową: historię i aneksy, dane umowy, limity absencji, kary, nagrody, badania, kursy BHP,
-- warunki szczególne, przydziały i składniki płacy umowy (nowa umowa osoby dostaje znów ten numer).
DELIMITER //
CREATE OR REPLACE TRIGGER KPKUPiCUsuniecie AFTER DELETE ON KPKUPiC FOR EACH ROW
BEGIN
    DELETE FROM KPKHP WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
    DELETE FROM KPKUPiCDaneUmowy WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
    DELETE FROM KPLimityAbsPrac WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
    DELETE FROM KPKOPKary WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
    DELETE FROM KPKOPNagrody WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
    DELETE FROM KPKOPBadania WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
    DELETE FROM KPKOPKursBHP WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
    DELETE FROM KPKOPWarunkiSzczegolne WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
    DELETE FROM KPKUPiCStKosz WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
    DELETE FROM KPKUPiCSlowSO WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
    DELETE FROM KPKUPiCSklZUS WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
    DELETE FROM KPKUPlace WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
    DELETE FROM KPStaleSkladniki WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
END //
-- Zmiana numeru umowy (GenerSQL: Zmiana nr umowy, NrUmowyKPKUPiC zmienia go w KPKUPiC) przenosi na nowy numer, jak klucze
-- kaskadowe, te same dane umowy, jej okresy ubezpieczeń, rachunki i numer umowy składników list (numer dokumentu źródłowego
-- rachunków i składników NrUmowyKPKUPiC składa potem z nowego NrUmowy).
CREATE OR REPLACE TRIGGER KPKUPiCZmianaNumeru AFTER UPDATE ON KPKUPiC FOR EACH ROW
BEGIN
    IF NEW.NrUmowy <> OLD.NrUmowy THEN
        UPDATE KPKHP SET NrUmowy = NEW.NrUmowy WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
        UPDATE KPKUPiCDaneUmowy SET NrUmowy = NEW.NrUmowy WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
        UPDATE KPLimityAbsPrac SET NrUmowy = NEW.NrUmowy WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
        UPDATE KPKOPKary SET NrUmowy = NEW.NrUmowy WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
        UPDATE KPKOPNagrody SET NrUmowy = NEW.NrUmowy WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
        UPDATE KPKOPBadania SET NrUmowy = NEW.NrUmowy WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
        UPDATE KPKOPKursBHP SET NrUmowy = NEW.NrUmowy WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
        UPDATE KPKOPWarunkiSzczegolne SET NrUmowy = NEW.NrUmowy WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
        UPDATE KPKUPiCStKosz SET NrUmowy = NEW.NrUmowy WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
        UPDATE KPKUPiCSlowSO SET NrUmowy = NEW.NrUmowy WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
        UPDATE KPKUPiCSklZUS SET NrUmowy = NEW.NrUmowy WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
        UPDATE KPKUPlace SET NrUmowy = NEW.NrUmowy WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
        UPDATE KPStaleSkladniki SET NrUmowy = NEW.NrUmowy WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
        UPDATE KPKUPiCUZUS SET NrUmowy = NEW.NrUmowy WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
        UPDATE KPUCRachunki SET NrUmowy = NEW.NrUmowy WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
        UPDATE KPUCRachSkl SET NrUmowy = NEW.NrUmowy WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
        UPDATE KPWyplatySkladniki SET NrUmowy = NEW.NrUmowy WHERE TypUmowy = OLD.TypUmowy AND NrEwid = OLD.NrEwid AND NrUmowy = OLD.NrUmowy;
    END IF;
END //
DELIMITER ;

-- Absencje (KPAbsenc): numer absencji kolejny w osobie i typie umów.
CREATE TABLE IF NOT EXISTS KPAbsenc (
    TypUmowy char(1) NOT NULL,
    NrEwid int NOT NULL,
    NrAbsencji int NOT NULL,
    NrUmowy varchar(20) NULL,
    PodstDodat char(1) NULL,
    KodAbsencji varchar(10) NULL,
    DataOd datetime NULL,
    DataDo datetime NULL,
    Godzinowa bit NULL,
    GodzRozpocz datetime NULL,
    GodzZakoncz datetime NULL,
    DniKalend int NULL,
    DniRobocze int NULL,
    GodzRobocze decimal(18,2) NULL,
    TrybUdzielenia char(1) NULL,
    Zawiesza char(1) NULL,
    DCiagAbsencji datetime NULL,
    DCiagOkresZas datetime NULL,
    DCiagPodstawy datetime NULL,
    OdlOkrOd datetime NULL,
    OdlOkrDo datetime NULL,
    Anulowanie bit NULL,
    DataAnul datetime NULL,
    NrAbsAnul int NULL,
    SyDokumentu varchar(10) NULL,
    NrDokumentu varchar(30) NULL,
    Opis10 varchar(100) NULL,
    PodstawaPrawna varchar(500) NULL,
    LLMMDD varchar(10) NULL,
    DataUrodzCzR datetime NULL,
    NazwiskoImieCzR varchar(100) NULL,
    PokrewienstwoCzR char(1) NULL,
    WyPrywatne bit NULL,
    WniosekData datetime NULL,
    WniosekAkceptacja bit NULL,
    WniosekDataAkcept datetime NULL,
    WniosekOperAkcept varchar(30) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (TypUmowy, NrEwid, NrAbsencji)
);

-- Słownik rodzajów umów (nazwa umowy wg typu i kodu) i słownik sposobów zakończenia umów
-- (wersje wg daty zmiany ustawy); czytane przy krótkich danych umowy (KPKUPiC, UCDane).
CREATE TABLE IF NOT EXISTS KPSlUmowy (
    TypUmowy char(1) NOT NULL,
    Kod varchar(10) NOT NULL,
    Nazwa varchar(100) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (TypUmowy, Kod)
);

CREATE TABLE IF NOT EXISTS KPSlZUmowy (
    TypUmowy char(1) NOT NULL,
    Kod varchar(10) NOT NULL,
    DataZmUstawy datetime NOT NULL,
    Nazwa varchar(100) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (TypUmowy, Kod, DataZmUstawy)
);

-- Historia warunków zatrudnienia umowy (KPKHP): TypZmiany 'U' zawarcie, 'A' aneks, 'P' zmiana płacy,
-- 'Z' zakończenie; kolumny Nz* - nazwy symboli.
CREATE TABLE IF NOT EXISTS KPKHP (
    NrEwid int NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    DataZmiany datetime NOT NULL,
    TypZmiany char(1) NULL,
    KodUmowy varchar(10) NULL,
    DataUmowy datetime NULL,
    DataWazn datetime NULL,
    DataZakoncz datetime NULL,
    Zaklad varchar(10) NULL,
    NzZaklad varchar(100) NULL,
    Komorka varchar(20) NULL,
    NzKomorka varchar(100) NULL,
    StanowPr varchar(20) NULL,
    NzStanowPr varchar(100) NULL,
    MiejscePracy varchar(100) NULL,
    SysWynagr varchar(10) NULL,
    NzSysWynagr varchar(100) NULL,
    Kalendarz int NULL,
    NzKalendarz varchar(100) NULL,
    Etat varchar(10) NULL,
    MiejsceWypl varchar(10) NULL,
    NzMiejsceWypl varchar(100) NULL,
    KodZawiesz varchar(10) NULL,
    DZawieszOd datetime NULL,
    DZawieszDo datetime NULL,
    KodZwoln varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, TypUmowy, NrUmowy, DataZmiany)
);

-- Okresy i tytuły ubezpieczenia ZUS umów (KPKUPiCUZUS): UbPodstDodat 'P'/'D', UbezpieczPrzerwa '1'
-- okres przerwy (KodZUSPrzerwy).
CREATE TABLE IF NOT EXISTS KPKUPiCUZUS (
    TypUmowy char(1) NOT NULL,
    NrEwid int NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    KodUbZUS varchar(10) NOT NULL,
    OkresOd datetime NOT NULL,
    OkresDo datetime NULL,
    StatusUb char(1) NULL,
    KodNFZ varchar(10) NULL,
    UbPodstDodat char(1) NULL,
    UbezpieczPrzerwa char(1) NULL,
    DataDokZglosz datetime NULL,
    DataDokWyrej datetime NULL,
    KodZUSPrzerwy varchar(10) NULL,
    KodAbsUbDodat varchar(10) NULL,
    OpisPrzyczynyUbDod varchar(500) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (TypUmowy, NrEwid, NrUmowy, KodUbZUS, OkresOd)
);

-- Słownik algorytmów KP (KPSlAlgorytm): do ośmiu parametrów (typ, format, opis) na algorytm.
CREATE TABLE IF NOT EXISTS KPSlAlgorytm (
    NrAlgorytmu int NOT NULL,
    Opis varchar(200) NULL,
    Par1_typ char(1) NULL,
    Par1_Format varchar(30) NULL,
    Par1_Opis varchar(100) NULL,
    Par2_Typ char(1) NULL,
    Par2_Format varchar(30) NULL,
    Par2_Opis varchar(100) NULL,
    Par3_Typ char(1) NULL,
    Par3_Format varchar(30) NULL,
    Par3_Opis varchar(100) NULL,
    Par4_Typ char(1) NULL,
    Par4_Format varchar(30) NULL,
    Par4_Opis varchar(100) NULL,
    Par5_Typ char(1) NULL,
    Par5_Format varchar(30) NULL,
    Par5_Opis varchar(100) NULL,
    Par6_Typ char(1) NULL,
    Par6_Format varchar(30) NULL,
    Par6_Opis varchar(100) NULL,
    Par7_Typ char(1) NULL,
    Par7_Format varchar(30) NULL,
    Par7_Opis varchar(100) NULL,
    Par8_Typ char(1) NULL,
    Par8_Format varchar(30) NULL,
    Par8_Opis varchar(100) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrAlgorytmu)
);

-- Słownik algorytmów KP: algorytm 8 (podstawa zasiłku wg ustawy o świadczeniach z tytułu choroby i macierzyństwa,
-- CntrlKPAlgorytmy.KPAlgorytm8_ObliczPodstawy); bez niego okno algorytmu nie przyjmie numeru 8, a definicja wyrównania
-- zasiłku macierzyńskiego (FrmPlaZasilkiMinimalnyDefinicja) żadnego zasiłku.
INSERT IGNORE INTO KPSlAlgorytm (NrAlgorytmu, Opis, Par1_typ, Par1_Format, Par1_Opis, Par2_Typ, Par2_Format, Par2_Opis,
    Par3_Typ, Par3_Format, Par3_Opis, Par4_Typ, Par4_Format, Par4_Opis, Par5_Typ, Par5_Format, Par5_Opis,
    Par6_Typ, Par6_Format, Par6_Opis, Par8_Typ, Par8_Format, Par8_Opis, Oper, DataCzas)
VALUES (8, 'Podstawa zasiłku wg ustawy o świadczeniach z tytułu choroby i macierzyństwa',
    'K', 'XXXXXXX', 'Klucz podstawy brutto miesiąca',
    'K', 'XXXXXXX', 'Klucz podstawy do uzupełnienia za czas absencji',
    'K', 'XXXXXXX', 'Klucz absencji',
    'K', 'XXXXXXX', 'Klucz składników kwartalnych',
    'K', 'XXXXXXX', 'Klucz składników rocznych',
    'N', '999', 'Procent zasiłku',
    'K', 'XXXXXXX', 'Klucz innych wypłat w miesiącu (brutto)',
    'INSTALACJA', NULL);

-- Słownik algorytmów KP: pozostałe algorytmy obliczane na liście płac (CntrlListaPlac.KPOBLICZ_ALGORYTM,
-- KPAlgorytmN_Oblicz) z parametrami, które czytają z Wart_ParN. Typy jak w oknie algorytmu (FrmKPAlgorytmyDM):
-- S składnik, K klucz zaliczania, P rodzaj przychodu, T tablica limitów, N liczba (format 9), L Tak/Nie, O Rok/Miesiąc.
-- Algorytm 14 jak zapisuje go definicja tytułu ZUS (CntrlKPAlgorytmy.KPAlgorytm14_Dopisz) i składnik przekroczenia.
INSERT IGNORE INTO KPSlAlgorytm (NrAlgorytmu, Opis, Par1_typ, Par1_Format, Par1_Opis, Par2_Typ, Par2_Format, Par2_Opis,
    Par3_Typ, Par3_Format, Par3_Opis, Par4_Typ, Par4_Format, Par4_Opis, Par5_Typ, Par5_Format, Par5_Opis,
    Par6_Typ, Par6_Format, Par6_Opis, Par7_Typ, Par7_Format, Par7_Opis, Oper, DataCzas)
VALUES (1, 'Wartość początkowa razy limit z tablicy limitów',
    'T', '99999999', 'Tablica limitów (mnożnik)', 'O', 'X', 'Limit z miesiąca (M) lub z początku roku (R)',
    NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'INSTALACJA', NULL),
(2, 'Procent od sumy składnika (wartość początkowa razy suma / 100)',
    'S', 'XXXXXXXX', 'Składnik sumowany', 'L', 'X', 'Sumy list bez podziału na podstawowe i dodatkowe',
    NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'INSTALACJA', NULL),
(3, 'Procent od sumy klucza (wartość początkowa razy suma / 100)',
    'K', 'XXXXXXX', 'Klucz sumowany', 'L', 'X', 'Sumy list bez podziału na podstawowe i dodatkowe',
    NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'INSTALACJA', NULL),
(4, 'Iloraz: wartość początkowa razy S1 * K1 * licznik / (S2 * K2 * mianownik)',
    'S', 'XXXXXXXX', 'Składnik licznika S1', 'K', 'XXXXXXX', 'Klucz licznika K1', 'N', '9999', 'Licznik (stała)',
    'S', 'XXXXXXXX', 'Składnik mianownika S2', 'K', 'XXXXXXX', 'Klucz mianownika K2', 'N', '9999', 'Mianownik (stała)',
    'K', 'XXXXXXX', 'Klucz K3 (sumowany, nie wchodzi do wyniku)', 'INSTALACJA', NULL),
(5, 'Kwota z tablicy limitów dla wartości początkowej (przedziały, progresja)',
    'T', '99999999', 'Tablica limitów', 'O', 'X', 'Limity roczne (R) lub miesięczne (M)',
    NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'INSTALACJA', NULL),
(6, 'Progresja z tablicy limitów: stopa % od kolejnych przedziałów wartości początkowej',
    'T', '99999999', 'Tablica limitów (progresja)', 'O', 'X', 'Limity roczne (R) lub miesięczne (M)',
    NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'INSTALACJA', NULL),
(7, 'Wynagrodzenie za urlop: (składniki zmienne + zasadnicze) / czas pracy z podstaw urlopowych',
    'K', 'XXXXXXX', 'Klucz składników zmiennych podstawy', 'K', 'XXXXXXX', 'Klucz składników zasadniczych podstawy',
    'K', 'XXXXXXX', 'Klucz czasu pracy', 'L', 'X', 'Godziny urlopu wg kalendarza absencji',
    'L', 'X', 'Stawka godzinowa zaokrąglona do groszy', NULL, NULL, NULL, NULL, NULL, NULL, 'INSTALACJA', NULL),
(9, 'Podstawa przy zwolnieniu: miesiąc zwolnienia, średnie z 3 i 12 miesięcy',
    'K', 'XXXXXXX', 'Klucz składników miesiąca zwolnienia', 'K', 'XXXXXXX', 'Klucz składników trzymiesięcznych',
    'K', 'XXXXXXX', 'Klucz składników trzymiesięcznych uzupełnianych za absencje', 'K', 'XXXXXXX', 'Klucz składników dwunastomiesięcznych',
    'K', 'XXXXXXX', 'Klucz składników dwunastomiesięcznych uzupełnianych za absencje',
    'L', 'X', 'Podział przez dni pracy miesiąca wg etatu', NULL, NULL, NULL, 'INSTALACJA', NULL),
(11, 'Podatek: wartość początkowa % od przychodu rodzaju po pomniejszeniach, minus potrącenia',
    'P', 'XXXXXXX', 'Rodzaj przychodu', 'S', 'XXXXXXXX', 'Składnik pomniejszający podstawę (limit)',
    'K', 'XXXXXXX', 'Klucz składników doliczanych do podstawy', 'K', 'XXXXXXX', 'Klucz pomniejszeń podstawy (wiele umów studenta)',
    'K', 'XXXXXXX', 'Klucz potrąceń od wyniku', 'K', 'XXXXXXX', 'Klucz PDOP potrącanego od wyniku',
    'N', '9', 'Miejsca po przecinku podstawy', 'INSTALACJA', NULL),
(12, 'Dochód roku z podatków osoby (przychód - koszty uzyskania + korekta kosztów)',
    'P', 'XXXXXXX', 'Rodzaj przychodu (puste: umowy o pracę z zaliczką)', 'L', 'X', 'Pomniejszenie o składki ZUS',
    'L', 'X', 'Pomniejszenie o odliczenia od przychodu (przy składkach ZUS)',
    NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'INSTALACJA', NULL),
(14, 'Wyliczenie składki ZUS dowolnego typu z kontrolą składek za miesiąc i kontrolą przekroczenia podstawy',
    'K', 'XXXXXXX', 'Klucz podstawy wymiaru składki', 'S', 'XXXXXXXX', 'Składnik przekroczenia 30-krotności',
    NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'INSTALACJA', NULL),
(16, 'Zasiłki: suma klucza ze znakiem minus',
    'K', 'XXXXXXX', 'Klucz składników sumowanych', 'L', 'X', 'Suma wartości (Tak) lub godzin absencji (Nie)',
    NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'INSTALACJA', NULL),
(17, 'Świadczenia wypadkowe, chorobowe, rehabilitacyjne: proporcja dni do 30, ze znakiem minus',
    'K', 'XXXXXXX', 'Klucz dni świadczenia', NULL, NULL, NULL,
    NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'INSTALACJA', NULL),
(18, 'Ubruttowienie kwoty netto',
    'L', 'X', 'Ubruttowienie o składki ZUS', 'L', 'X', 'Ubruttowienie o podatek',
    'L', 'X', 'Stałe koszty uzyskania i ulga rodzaju przychodu',
    NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'INSTALACJA', NULL),
(20, 'Zasiłek za czas choroby pracownika',
    'S', 'XXXXXXXX', 'Składnik kwoty miesiąca (brak: wartość z poprzedniego miesiąca)',
    'N', '9', 'Znak wartości początkowej (puste lub -1: odjęcie, 1: dodanie)',
    NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'INSTALACJA', NULL);

-- Osoby na listach płac (KPWyplatyOsoby): RejestrLP 'P' umowy o pracę, 'C' cywilnoprawne.
CREATE TABLE IF NOT EXISTS KPWyplatyOsoby (
    OkresO int NOT NULL,
    RejestrLP char(1) NOT NULL,
    RokObrach int NOT NULL,
    McObrach int NOT NULL,
    NrListy int NOT NULL,
    NrEwid int NOT NULL,
    NrUmowyWyplaty varchar(20) NOT NULL,
    TypUmowy char(1) NOT NULL,
    PodsDodat char(1) NULL,
    MiejsceWypl varchar(10) NULL,
    Zaklad varchar(10) NULL,
    Komorka varchar(20) NULL,
    NrDefSO int NULL,
    LpPozSO int NULL,
    Etap varchar(5) NULL,
    NzMiejsceWypl varchar(100) NULL,
    NazwiskoImie varchar(100) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, RejestrLP, RokObrach, McObrach, NrListy, NrEwid, NrUmowyWyplaty, TypUmowy)
);

-- Roczne limity absencji pracownika (KPLimityAbsPrac) z kolejnymi zapisami zmian (Akcja3).
CREATE TABLE IF NOT EXISTS KPLimityAbsPrac (
    NrEwid int NOT NULL,
    Rok int NOT NULL,
    TypUmowy char(1) NOT NULL,
    PodstDodat char(1) NOT NULL,
    KodSkl varchar(10) NOT NULL,
    DataUprawn datetime NOT NULL,
    LpZapisu int NOT NULL,
    NrUmowy varchar(20) NULL,
    Akcja3 varchar(5) NULL,
    Opis varchar(200) NULL,
    LimitDni decimal(18,4) NULL,
    LimitGodz decimal(18,4) NULL,
    LimitNaZadanie decimal(18,4) NULL,
    NormaDob decimal(18,4) NULL,
    WymEtatu varchar(10) NULL,
    WymNabytyStaz decimal(18,4) NULL,
    WymNabytyStazEtat decimal(18,4) NULL,
    WymPrzysPropDni decimal(18,4) NULL,
    CzyProporcja bit NULL,
    IlMcyZatrudn int NULL,
    ZapisOperatora bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, Rok, TypUmowy, PodstDodat, KodSkl, DataUprawn, LpZapisu)
);

-- Algorytmy obliczeń płac (KPAlgorytmy): algorytm ze słownika KPSlAlgorytm dla składnika.
CREATE TABLE IF NOT EXISTS KPAlgorytmy (
    IdAlgorytmu int NOT NULL,
    NrAlgorytmu int NULL,
    SysWynagr varchar(10) NULL,
    KodSkladn varchar(10) NULL,
    KodSklPodstawy varchar(10) NULL,
    KodSklIlosc varchar(10) NULL,
    Aktywny bit NULL,
    IloscMcyWstecz int NULL,
    McStartowyPrzesun int NULL,
    OkresKontrolny char(1) NULL,
    SposobSumowania char(1) NULL,
    KontrolujWynik bit NULL,
    SklPodstawyJestMnoznikiem bit NULL,
    SklZakresuWyniku varchar(20) NULL,
    WagaOpis varchar(200) NULL,
    WagaWyrazenie varchar(500) NULL,
    Wart_Par1 varchar(100) NULL,
    Wart_Par2 varchar(100) NULL,
    Wart_Par3 varchar(100) NULL,
    Wart_Par4 varchar(100) NULL,
    Wart_Par5 varchar(100) NULL,
    Wart_Par6 varchar(100) NULL,
    Wart_Par7 varchar(100) NULL,
    Wart_Par8 varchar(100) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (IdAlgorytmu)
);

-- Zasady opłacania składek ZUS dla tytułu ubezpieczenia (KPSlSklZUS): TypSkladki np. 'OE' emerytalna,
-- ObowPlatnik/ObowUbezp 'O' obowiązkowa, 'N' nie; obowiązują od DataZmiany.
CREATE TABLE IF NOT EXISTS KPSlSklZUS (
    KodUbZUS varchar(10) NOT NULL,
    StatusUb char(1) NOT NULL,
    TypSkladki varchar(5) NOT NULL,
    DataZmiany datetime NOT NULL,
    ObowPlatnik char(1) NULL,
    ObowUbezp char(1) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (KodUbZUS, StatusUb, TypSkladki, DataZmiany)
);

-- Tablica domyślnych powiązań karty pracy z listą płac (KPTPowEKPLp): dla rodzaju godzin pracy
-- kody składników płac godzin 2. i 3. zmiany (i nocnych), świąt i niedziel, dni wolnych.
CREATE TABLE IF NOT EXISTS KPTPowEKPLp (
    RodzajGodzin varchar(4) NOT NULL,
    KodGodz2ZM varchar(10) NULL,
    KodGodz3Zm varchar(10) NULL,
    KodGodzSIN varchar(10) NULL,
    KodGodzWolne varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (RodzajGodzin)
);

-- Przydział umów do kont i stanowisk kosztów (KPKUPiCStKosz): zakład (SyZak), stanowisko kosztów
-- (SyStan), konto kosztów, zlecenie (SyZlec); obowiązuje od DataZmiany, w okresie firmy OkresO.
CREATE TABLE IF NOT EXISTS KPKUPiCStKosz (
    NrEwid int NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    OkresO int NOT NULL,
    DataZmiany datetime NOT NULL,
    KontoKosztow varchar(30) NULL,
    SyZak varchar(10) NULL,
    SyStan varchar(20) NULL,
    SyZlec varchar(20) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, TypUmowy, NrUmowy, OkresO, DataZmiany)
);

-- Słownik komórek organizacyjnych (KPSlKOrg): obszar słownika SySlow (np. XSK), kod komórki,
-- nazwa pełna i skrócona, lokalizacja.
CREATE TABLE IF NOT EXISTS KPSlKOrg (
    SySlow varchar(10) NOT NULL,
    Kod varchar(20) NOT NULL,
    Nazwa varchar(200) NULL,
    NazwaSkr varchar(35) NULL,
    Lokalizacja varchar(100) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SySlow, Kod)
);

-- Słownik rodzajów umów (KPSlUmowy): kolumny czytane i zapisywane przez klasę KPSlUmowy (limity,
-- przerwy, status zatrudnienia, sposób numeracji) dokładane do tabeli utworzonej wyżej.
ALTER TABLE KPSlUmowy ADD COLUMN IF NOT EXISTS LimitIlosc int NULL;
ALTER TABLE KPSlUmowy ADD COLUMN IF NOT EXISTS MaxPrzerwaMce int NULL;
ALTER TABLE KPSlUmowy ADD COLUMN IF NOT EXISTS MaxPrzerwaDni int NULL;
ALTER TABLE KPSlUmowy ADD COLUMN IF NOT EXISTS StatusZatrud varchar(1) NULL;
ALTER TABLE KPSlUmowy ADD COLUMN IF NOT EXISTS SposNumeracji char(1) NULL;

-- Rodzaje umów potrzebne, żeby wpisać umowę w oknach (nowa umowa o pracę, umowy cywilnoprawne): po jednym na typ
-- umowy (TypUmowy: 1 o pracę, 2 zlecenie, 3 o dzieło, 4 inne), status zatrudnienia jak w imporcie słownika (ImportMagic).
INSERT IGNORE INTO KPSlUmowy (TypUmowy, Kod, Nazwa, LimitIlosc, MaxPrzerwaMce, MaxPrzerwaDni, StatusZatrud, SposNumeracji, Oper, DataCzas)
VALUES ('1', 'UP', 'Umowa o pracę', 0, 0, 0, 'P', ' ', 'INFRA', '2000-01-01'),
    ('2', 'UZ', 'Umowa zlecenie', 0, 0, 0, ' ', ' ', 'INFRA', '2000-01-01'),
    ('3', 'UD', 'Umowa o dzieło', 0, 0, 0, ' ', ' ', 'INFRA', '2000-01-01'),
    ('4', 'UC', 'Inna umowa cywilnoprawna', 0, 0, 0, ' ', ' ', 'INFRA', '2000-01-01');

-- Słownik systemów wynagradzania (KPSlSysPl): obszar SySlow, kod, nazwa skrócona, rodzaj stawki,
-- kod zasad, termin wypłaty, okres obowiązywania.
CREATE TABLE IF NOT EXISTS KPSlSysPl (
    SySlow varchar(10) NOT NULL,
    Kod varchar(10) NOT NULL,
    NazwaSkr varchar(35) NULL,
    RodzajStawki varchar(10) NULL,
    KodZasad varchar(10) NULL,
    TerminWyp int NULL,
    OdDnia datetime NULL,
    DoDnia datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SySlow, Kod)
);

-- Zestawy dokumentów do umowy (KPZDokU): dla typu umowy, rodzaju umowy (KodUmowy) i systemu
-- wynagradzania - symbol wzorca dokumentu przy typie zmiany umowy (TypDok, np. U, A, P).
CREATE TABLE IF NOT EXISTS KPZDokU (
    TypUmowy char(1) NOT NULL,
    KodUmowy varchar(10) NOT NULL,
    SysWynagr varchar(10) NOT NULL,
    TypDok char(1) NOT NULL,
    SymbolDok varchar(30) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (TypUmowy, KodUmowy, SysWynagr, TypDok)
);

-- Kartoteka osób (XKOP, klasa Infra.XInfra.XKP.XKOP): rejestr SySlow (XKP - kadry-płace), numer
-- ewidencyjny, dane osobowe, adresy stały (AdSt*), tymczasowy (AdT*) i korespondencyjny (AdK*, AdNrKPoczta)
-- z numerami miast (XSlMiast); Status 'P','U','T','S','O', archiwalny 'A'+status; ZgodaNaPrzetw '1'/'0'.
CREATE TABLE IF NOT EXISTS XKOP (
    SySlow varchar(10) NOT NULL,
    NrEwid int NOT NULL,
    Nazwisko varchar(60) NULL,
    Imie1 varchar(30) NULL,
    Imie2 varchar(30) NULL,
    NazwaSkr varchar(35) NULL,
    Status varchar(2) NULL,
    PESEL varchar(11) NULL,
    NIP varchar(13) NULL,
    Plec char(1) NULL,
    DataUrodz datetime NULL,
    NrAkt varchar(20) NULL,
    NrUS varchar(10) NULL,
    AdStKraj varchar(3) NULL,
    AdStNrMiasta int NULL,
    AdStNrPoczta int NULL,
    AdStKod varchar(10) NULL,
    AdStUlica varchar(60) NULL,
    AdStNrDomu varchar(10) NULL,
    AdStNrMiesz varchar(10) NULL,
    AdTKraj varchar(3) NULL,
    AdTNrMiasta int NULL,
    AdTNrPoczta int NULL,
    AdTKod varchar(10) NULL,
    AdTUlica varchar(60) NULL,
    AdTNrDomu varchar(10) NULL,
    AdTNrMiesz varchar(10) NULL,
    AdKKraj varchar(3) NULL,
    AdKNrMiasta int NULL,
    AdNrKPoczta int NULL,
    AdKKod varchar(10) NULL,
    AdKUlica varchar(60) NULL,
    AdKNrDomu varchar(10) NULL,
    AdKNrMiesz varchar(10) NULL,
    DataZaloz datetime NULL,
    OperZaloz varchar(30) NULL,
    ZgodaNaPrzetw char(1) NULL,
    ZrodloInfor varchar(100) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SySlow, NrEwid)
);

-- Słownik rodzajów przychodów (KPSlRodzPrzy): RejestrLP 'P'/'C', TypKUP 'P'/'S'/'B', TypPodatku 'Z'/'R';
-- Skl*/KodSkl* - kody składników płac (XSlSkPl) procentu i kwoty kosztów uzyskania oraz podatku.
CREATE TABLE IF NOT EXISTS KPSlRodzPrzy (
    KodPrzych varchar(10) NOT NULL,
    Nazwa varchar(100) NULL,
    RejestrLP char(1) NULL,
    TypKUP char(1) NULL,
    TypPodatku char(1) NULL,
    SklProcKUP varchar(10) NULL,
    SklProcPodatku varchar(10) NULL,
    KodSklKUP varchar(10) NULL,
    KodSklPodatku varchar(10) NULL,
    NrTablicyKPPodR int NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (KodPrzych)
);

-- Nagłówki obiektów ewidencyjnych, bez których kontrolery KP nie startują (CtrlKPSlKOrg, CtrlXKOPEWOS,
-- okna wyboru osób): kartoteka osób XKP (tabela XKOP, numeracja od ZakresOd) i komórki organizacyjne XSK.
INSERT IGNORE INTO XNagObEw (SySlow, Kategoria, CechaKat, LpPrezentacji, NzSlow, KlasaDanych, NzKlasyDanych, TypSymb, DlSymbInst,
    DlSymbUzyt, CzySymbWgStrukt, Opis, ZakresOd, ZakresDo, NrAuto, PodzOkresy, Tabela, SymbolModulu, Akceptacja, OperA, DataCzasA,
    Obraz, Oper, DataCzas, KonstrukcjaWykazu, UdostepnioneFK)
VALUES ('XKP', 'O', 'P', 1, 'Kartoteka osób', 'XKOP', 'Osoby', 'N', 6, 6, 0, 'Kartoteka osobowa kadr i płac', '1', '999999', 1, 0,
    'XKOP', 'NKP', 1, 'INFRA', '2000-01-01', '', 'INFRA', '2000-01-01', 'L', 0),
    ('XSK', 'S', 'S', 2, 'Komórki organizacyjne', 'KPSlKOrg', 'Komórki', 'T', 7, 7, 0, 'Słownik komórek organizacyjnych', '', '', 0, 0,
    'KPSlKOrg', 'NKP', 1, 'INFRA', '2000-01-01', '', 'INFRA', '2000-01-01', 'L', 0);

-- Tablica przychodów PIT (KPTPrzychPIT): pola formularzy PIT, do których trafia rodzaj przychodu.
CREATE TABLE IF NOT EXISTS KPTPrzychPIT (
    KodPrzych varchar(10) NOT NULL,
    Formularz varchar(20) NOT NULL,
    Pole varchar(20) NOT NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (KodPrzych, Formularz, Pole)
);

-- Słownik tytułów ubezpieczenia ZUS (KPSlTytUZUS) i definicje składek tytułu (KPSlTytUZUSDef): składniki
-- płac składki ubezpieczonego i płatnika (kwota, procent), dni ubezpieczenia, klucz podstawy; od OdDnia.
CREATE TABLE IF NOT EXISTS KPSlTytUZUS (
    KodUbZUS varchar(10) NOT NULL,
    Nazwa varchar(200) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (KodUbZUS)
);

CREATE TABLE IF NOT EXISTS KPSlTytUZUSDef (
    KodUbZUS varchar(10) NOT NULL,
    TypSkladki varchar(5) NOT NULL,
    OdDnia datetime NOT NULL,
    KodDniUbezp varchar(10) NULL,
    KodSklUbezp varchar(10) NULL,
    KodProcSklUbezp varchar(10) NULL,
    KodSklPlatnik varchar(10) NULL,
    KodProcSklPlatnik varchar(10) NULL,
    KluczPodstawy varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (KodUbZUS, TypSkladki, OdDnia)
);

-- Usunięcie tytułu ubezpieczenia (SlTytUzus) usuwa jego reguły składek i definicje: tytuł dopisany znów pod tym kodem
-- dostaje reguły domyślne.
DELIMITER //
CREATE OR REPLACE TRIGGER KPSlTytUZUSUsuniecie AFTER DELETE ON KPSlTytUZUS FOR EACH ROW
BEGIN
    DELETE FROM KPSlSklZUS WHERE KodUbZUS = OLD.KodUbZUS;
    DELETE FROM KPSlTytUZUSDef WHERE KodUbZUS = OLD.KodUbZUS;
END //
DELIMITER ;

-- Obowiązek składek ZUS ustalony dla umowy (KPKUPiCSklZUS): tytuł ubezpieczenia od OkresOd, typ składki od
-- DataZmiany; ObowUbezp/ObowPlatnik 'O' obowiązkowa, 'D' dobrowolna, 'N' nie podlega.
CREATE TABLE IF NOT EXISTS KPKUPiCSklZUS (
    NrEwid int NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    KodUbZUS varchar(10) NOT NULL,
    OkresOd datetime NOT NULL,
    TypSkladki varchar(5) NOT NULL,
    DataZmiany datetime NOT NULL,
    ObowUbezp char(1) NULL,
    ObowPlatnik char(1) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, TypUmowy, NrUmowy, KodUbZUS, OkresOd, TypSkladki, DataZmiany)
);

-- Składniki list płac, absencji i zasiłków (KPWyplatySkladniki): pozycja IdPozycjiLP listy (OkresO, RejestrLP,
-- RokObrach, McObrach, NrListy), osoba i umowa, składnik płac, wartości i okresy należne.
CREATE TABLE IF NOT EXISTS KPWyplatySkladniki (
    OkresO smallint NOT NULL,
    RejestrLP char(1) NOT NULL,
    RokObrach smallint NOT NULL,
    McObrach smallint NOT NULL,
    NrListy smallint NOT NULL,
    IdPozycjiLP int NOT NULL,
    NrEwid int NULL,
    NrUmowyWyplaty varchar(20) NULL,
    TypUmowy char(1) NULL,
    NrUmowy varchar(20) NULL,
    PodstDodat char(1) NULL,
    KodSkPl varchar(10) NULL,
    OpisPzycji varchar(100) NULL,
    WartoscLP decimal(16,4) NULL,
    NrAbsencji int NULL,
    NrZasilku int NULL,
    OkresAbsOd datetime NULL,
    OkresAbsDo datetime NULL,
    RokNalezny smallint NULL,
    McNalezny smallint NULL,
    KwartalNalezny smallint NULL,
    SyWaluty varchar(3) NULL,
    KursDoWalutyBilansowej decimal(10,5) NULL,
    WartoscBilansowa decimal(16,2) NULL,
    KursDoWalutyLP decimal(10,5) NULL,
    WartoscWalutyLP decimal(16,2) NULL,
    SymbDokPlac varchar(100) NULL,
    NrDokumZrodlo varchar(100) NULL,
    PochodzenieEtap varchar(10) NULL,
    KolejnoscObliczania smallint NULL,
    KolejnoscPotracania smallint NULL,
    IloscDniPracy smallint NULL,
    DniRobAbsencji decimal(7,4) NULL,
    GodzRobAbsencji decimal(8,4) NULL,
    IndeksK int NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, RejestrLP, RokObrach, McObrach, NrListy, IdPozycjiLP)
);

-- Słownik miejsc wypłaty (KPSlMWyp): numer (kolejny), nazwa i lokalizacja, obowiązuje od - do.
CREATE TABLE IF NOT EXISTS KPSlMWyp (
    NrMWyp varchar(10) NOT NULL,
    NazwaSkr varchar(60) NULL,
    Lokalizacja varchar(100) NULL,
    OdDnia datetime NULL,
    DoDnia datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrMWyp)
);

-- Nagłówki słowników różnych kadr i płac (003_Infra/src/KP/Dziedzinowa/KPSlowniki.cs); symbole 500-599
-- to słowniki użytkownika (kreator słowników), TypKoduDostepu 'K' kod użytkownika, 'N' numer automatyczny.
CREATE TABLE IF NOT EXISTS KPSlowniki (
    SymbSlow varchar(10) NOT NULL,
    Nazwa varchar(100) NULL,
    KlasyfGus bit NULL,
    KlasyfZus bit NULL,
    TypKoduDostepu char(1) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SymbSlow)
);
-- Nagłówki słowników wbudowanych (symbole z XKPConstans.KPSlRozneSymbSlow...); bez nagłówka Dopisz/Zmień w słowniku
-- odpowiada "Nieznany słownik". Kod GUS wczytuje się dla zawodów (eksport ZUS czyta kodGUS).
INSERT INTO KPSlowniki (SymbSlow, Nazwa, KlasyfGus, KlasyfZus, TypKoduDostepu)
SELECT s.SymbSlow, s.Nazwa, s.SymbSlow = '103', 0, 'K' FROM (
    SELECT '101' AS SymbSlow, 'Stan cywilny' AS Nazwa UNION ALL SELECT '102', 'Narodowość' UNION ALL SELECT '103', 'Kody zawodów'
    UNION ALL SELECT '104', 'Kody wykształcenia' UNION ALL SELECT '105', 'Kody NFZ' UNION ALL SELECT '106', 'Języki'
    UNION ALL SELECT '112', 'Dokumenty tożsamości' UNION ALL SELECT '10A', 'Kody nagród' UNION ALL SELECT '10G', 'Kody kar'
    UNION ALL SELECT '20C', 'Kody badań' UNION ALL SELECT '20D', 'Kody schorzeń' UNION ALL SELECT '20E', 'Kody kursów BHP'
    UNION ALL SELECT '210', 'Stopnie niepełnosprawności' UNION ALL SELECT '211', 'Warunki szczególne pracy'
    UNION ALL SELECT '307', 'Kody uprawnień zawodowych' UNION ALL SELECT '308', 'Kody kursów' UNION ALL SELECT '309', 'Kody specjalizacji'
) s WHERE NOT EXISTS (SELECT 1 FROM KPSlowniki k WHERE k.SymbSlow = s.SymbSlow);

-- Niepełnosprawność pracownika (003_Infra/src/KP/Dziedzinowa/KPKOPInwal.cs); kody ze słowników KPSlRozne
-- (stopień niepełnosprawności, kod schorzenia).
CREATE TABLE IF NOT EXISTS KPKOPInwal (
    NrEwid int NOT NULL,
    DataPrzyznania datetime NOT NULL,
    StopNiepelnospr varchar(60) NULL,
    DataWaznosci datetime NULL,
    NrOrzeczenia varchar(60) NULL,
    KodSchorzenia varchar(60) NULL,
    CzyPsychiczne bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, DataPrzyznania)
);

-- Okresy pracy osoby w warunkach szczególnych (003_Infra/src/KP/Dziedzinowa/KPKOPWarunkiSzczegolne.cs);
-- ZrodloDanych 'S' - naliczone ze stanowisk pracy (harmonogramy).
CREATE TABLE IF NOT EXISTS KPKOPWarunkiSzczegolne (
    NrEwid int NOT NULL,
    Rok int NULL,
    PodstDodat char(1) NOT NULL,
    OdDnia datetime NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    TypUmowy char(1) NOT NULL,
    DoDnia datetime NULL,
    StanowPr varchar(60) NULL,
    KodWarunku varchar(60) NOT NULL,
    KodZUS varchar(60) NULL,
    LiczbaDni int NULL,
    Opis varchar(80) NULL,
    MetodaObliczDni char(1) NULL,
    ZrodloDanych char(1) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, TypUmowy, NrUmowy, PodstDodat, OdDnia, KodWarunku)
);

-- Warunki szczególne stanowisk pracy (003_Infra/src/KP/Slowniki/KPSlWarSzczeg_StanowSl.cs): warunek to pozycja
-- słownika KPSlRozne (SymbSlow, Kod); ZrodloDanych 'S' - stanowiska.
CREATE TABLE IF NOT EXISTS KPSlWarSzczeg_StanowSl (
    KodStPr varchar(60) NOT NULL,
    SymbSlow varchar(60) NOT NULL,
    Kod varchar(60) NOT NULL,
    OdDnia datetime NOT NULL,
    DoDnia datetime NULL,
    MetodaObliczDni char(1) NULL,
    ZrodloDanych char(1) NULL,
    PRIMARY KEY (KodStPr, SymbSlow, Kod, OdDnia)
);

-- Nagłówek słownika stanowisk służbowych XSS (CtrlKPSlStPr nie startuje bez niego; tabela KPSlStPr).
INSERT IGNORE INTO XNagObEw (SySlow, Kategoria, CechaKat, LpPrezentacji, NzSlow, KlasaDanych, NzKlasyDanych, TypSymb, DlSymbInst,
    DlSymbUzyt, CzySymbWgStrukt, Opis, ZakresOd, ZakresDo, NrAuto, PodzOkresy, Tabela, SymbolModulu, Akceptacja, OperA, DataCzasA,
    Obraz, Oper, DataCzas, KonstrukcjaWykazu, UdostepnioneFK)
VALUES ('XSS', 'S', 'S', 3, 'Stanowiska służbowe', 'KPSlStPr', 'Stanowiska', 'T', 7, 7, 0, 'Słownik stanowisk służbowych', '', '', 0, 0,
    'KPSlStPr', 'NKP', 1, 'INFRA', '2000-01-01', '', 'INFRA', '2000-01-01', 'L', 0);

-- Terminy kadr i płac (003_Infra/src/KP/Slowniki/KPTerminy.cs): rodzaj terminu (np. wypłaty), numer terminu i kod.
CREATE TABLE IF NOT EXISTS KPTerminy (
    AkcjaTermin varchar(10) NOT NULL,
    Termin int NOT NULL,
    KodTerminu varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (AkcjaTermin, Termin)
);

-- Nagłówek słownika systemów płacy XSW (CtrlKPSlSysPl nie startuje bez niego; tabela KPSlSysPl).
INSERT IGNORE INTO XNagObEw (SySlow, Kategoria, CechaKat, LpPrezentacji, NzSlow, KlasaDanych, NzKlasyDanych, TypSymb, DlSymbInst,
    DlSymbUzyt, CzySymbWgStrukt, Opis, ZakresOd, ZakresDo, NrAuto, PodzOkresy, Tabela, SymbolModulu, Akceptacja, OperA, DataCzasA,
    Obraz, Oper, DataCzas, KonstrukcjaWykazu, UdostepnioneFK)
VALUES ('XSW', 'S', 'S', 4, 'Systemy płacy', 'KPSlSysPl', 'Systemy płacy', 'T', 10, 10, 0, 'Słownik systemów płacy', '', '', 0, 0,
    'KPSlSysPl', 'NKP', 1, 'INFRA', '2000-01-01', '', 'INFRA', '2000-01-01', 'L', 0);

-- Nagłówek słownika zakładów XSZ (XKPConst.SymbolXZaklad; tabela XZaklady): bez niego obszary uprawnień do zakładów
-- odmawiają każdemu (CntrlXSlowOperator.CzyUprawniony), np. wydruk kartoteki zarobkowej pomija każdą osobę.
INSERT IGNORE INTO XNagObEw (SySlow, Kategoria, CechaKat, LpPrezentacji, NzSlow, KlasaDanych, NzKlasyDanych, TypSymb, DlSymbInst,
    DlSymbUzyt, CzySymbWgStrukt, Opis, ZakresOd, ZakresDo, NrAuto, PodzOkresy, Tabela, SymbolModulu, Akceptacja, OperA, DataCzasA,
    Obraz, Oper, DataCzas, KonstrukcjaWykazu, UdostepnioneFK)
VALUES ('XSZ', 'S', 'S', 5, 'Zakłady', 'XZaklady', 'Zakłady', 'T', 10, 10, 0, 'Słownik zakładów', '', '', 0, 0,
    'XZaklady', 'NKP', 1, 'INFRA', '2000-01-01', '', 'INFRA', '2000-01-01', 'L', 0);

-- Nagłówek słownika stanowisk kosztów XST (CntrlXSlowOperator.DefiniowanieOgraniczenStanowiskaKosztow; tabela XStanKosz):
-- bez niego "Obszary uprawnień dla stanowisk kosztów" odpowiada "Brak definicji nagłówka obiektu ewidencyjnego".
INSERT IGNORE INTO XNagObEw (SySlow, Kategoria, CechaKat, LpPrezentacji, NzSlow, KlasaDanych, NzKlasyDanych, TypSymb, DlSymbInst,
    DlSymbUzyt, CzySymbWgStrukt, Opis, ZakresOd, ZakresDo, NrAuto, PodzOkresy, Tabela, SymbolModulu, Akceptacja, OperA, DataCzasA,
    Obraz, Oper, DataCzas, KonstrukcjaWykazu, UdostepnioneFK)
VALUES ('XST', 'S', 'S', 6, 'Stanowiska kosztów', 'XStanKosz', 'Stanowiska kosztów', 'T', 20, 20, 0, 'Słownik stanowisk kosztów', '', '', 0, 0,
    'XStanKosz', 'NKP', 1, 'INFRA', '2000-01-01', '', 'INFRA', '2000-01-01', 'L', 0);

-- Rachunki bankowe osób (klasa Infra.XInfra.XKP.XKOPBank; zakładka kont kartoteki osobowej, przelewy listy płac):
-- priorytet (0 - pierwszy), stałe zlecenie kwotowe lub procentowe, składnik płacowy przelewu (KodSklad, puste - wypłata).
CREATE TABLE IF NOT EXISTS XKOPBank (
    NrEwid int NOT NULL,
    SySlow varchar(60) NOT NULL,
    Rachunek varchar(60) NOT NULL,
    NrBanku varchar(20) NULL,
    OdDnia datetime NULL,
    DoDnia datetime NULL,
    SyWaluty varchar(3) NULL,
    SyKraj varchar(3) NULL,
    Priorytet int NULL,
    ZLStKwota decimal(10,2) NULL,
    ZlStProc decimal(6,2) NULL,
    KodSklad varchar(20) NULL,
    NazwaRach varchar(100) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, SySlow, Rachunek)
);

-- Przenumerowanie priorytetów rachunków osoby (XKOPBank.XKOPBankPriorytetNumer): rachunek dostaje podany priorytet,
-- pozostałe rachunki osoby kolejne numery od 0 z pominięciem tego priorytetu (w dotychczasowej kolejności); wynik -
-- rachunki osoby z priorytetami.
DELIMITER //
CREATE OR REPLACE PROCEDURE XKOPBankPriorytetNumer(pSySlow varchar(60), pNrEwid int, pRachunek varchar(60), pPriorytet int)
BEGIN
    SET @nr := -1;
    UPDATE XKOPBank SET Priorytet = pPriorytet WHERE SySlow = pSySlow AND NrEwid = pNrEwid AND Rachunek = pRachunek;
    UPDATE XKOPBank SET Priorytet = (@nr := @nr + 1 + (@nr + 1 = pPriorytet))
        WHERE SySlow = pSySlow AND NrEwid = pNrEwid AND Rachunek <> pRachunek ORDER BY Priorytet, Rachunek;
    SELECT NrEwid, SySlow, Rachunek, Priorytet FROM XKOPBank WHERE SySlow = pSySlow AND NrEwid = pNrEwid ORDER BY Priorytet;
END //
DELIMITER ;

-- Słownik miejsc pracy (003_Infra/src/KP/Slowniki/KPSlMPracy.cs, okno SlMPracy z aneksu umowy): miejsce pracy
-- (IdRodzica = IdMPracy) i jego znaczniki (IdRodzica - miejsce pracy, IdMPracy - znacznik), domyślne do raportowania.
CREATE TABLE IF NOT EXISTS KPSlMPracy (
    IdRodzica smallint NOT NULL,
    IdMPracy smallint NOT NULL,
    Znacznik varchar(255) NULL,
    Domyslny bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (IdRodzica, IdMPracy)
);
-- Miejsce pracy 50, od którego liczą się miejsca pracy dopisywane w oknie: KPSlMPracy.NowyOpisMiejscaPracy daje nowemu
-- numer o jeden większy od ostatniego miejsca pracy (na pustej tabeli nie dopisuje nic), a okno SlMPracy ma numery
-- poniżej 50 za znaczniki-funkcje, od 50 za opisy wpisane (w cudzysłowie), usuwalne powyżej 50.
INSERT IGNORE INTO KPSlMPracy (IdRodzica, IdMPracy, Znacznik, Domyslny) VALUES (50, 50, '"Miejsca pracy"', 0);
