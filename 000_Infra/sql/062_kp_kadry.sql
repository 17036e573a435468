-- Tabele kadr (003_Infra/src/KP/Kadry: harmonogramy, ewidencja czasu pracy) używane przez klasy
-- dziedzinowe KP i dostęp do danych KPEKP; kolumny i typy z zapytań kodu, parametrów i odczytów wierszy.

-- Harmonogram czasu pracy (KPHarmCzP): dzień umowy z normą godzin (GodzNomin, godziny.minuty),
-- planem rozpoczęcia pracy i zmiany, absencją (NrAbsencji, GodzAbs); Zamkniety - miesiąc zamknięty.
CREATE TABLE IF NOT EXISTS KPHarmCzP (
    TypUmowy char(1) NOT NULL,
    NrEwid int NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    DataDD datetime NOT NULL,
    OkresR int NULL,
    NrKal int NULL,
    GodzNomin decimal(18,2) NULL,
    RodzajDnia varchar(2) NULL,
    PlanRozpPracy datetime NULL,
    PlanNrZmiany char(1) NULL,
    NrAbsencji int NULL,
    GodzAbs decimal(18,2) NULL,
    TypZapisu char(1) NULL,
    PlanGodzPrzerwy decimal(18,2) NULL,
    Zamkniety bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (TypUmowy, NrEwid, NrUmowy, DataDD)
);

-- Ewidencja czasu pracy (KPCzPEwid): zapisy dnia umowy (LpZapisu) z rodzajem godzin, od-do
-- (data + godziny.minuty), czasem pracy, godzinami nocnymi i świątecznymi, przelicznikiem wolnego.
CREATE TABLE IF NOT EXISTS KPCzPEwid (
    NrEwid int NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    LpZapisu int NOT NULL,
    TypZapisu char(1) NULL,
    RodzajGodzin char(1) NULL,
    DataDD datetime NULL,
    NrKal int NULL,
    RodzajDnia varchar(2) NULL,
    CzasPracy decimal(18,2) NULL,
    DataRozpPracy datetime NULL,
    DataZakPracy datetime NULL,
    NrZmiany char(1) NULL,
    GodzRozpPracy decimal(18,2) NULL,
    GodzZakPracy decimal(18,2) NULL,
    KodSklGodzin varchar(10) NULL,
    LiczycDodZmianowy bit NULL,
    GodzNocne decimal(18,2) NULL,
    GodzSwiatNiedz decimal(18,2) NULL,
    PrzelicznikCzasuWolnego decimal(18,2) NULL,
    NrAbsencji int NULL,
    SyDokumentu varchar(10) NULL,
    NrDokumentu varchar(30) NULL,
    GNPozaLimitem decimal(18,2) NULL,
    RokMcListyPlac int NULL,
    NrListyPlac int NULL,
    DataGenerLP datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, TypUmowy, NrUmowy, LpZapisu)
);

-- Odbiór wolnego za nadgodziny (KPCzPOdbiorWolnego): zapis ewidencji (LpZapisu umowy) powiązany
-- z absencją udzieloną jako wolne (NrUmowyAbs, NrAbsencji) w dniu odbioru; LpPoz kolejny w osobie.
CREATE TABLE IF NOT EXISTS KPCzPOdbiorWolnego (
    NrEwid int NOT NULL,
    LpPoz int NOT NULL,
    TypZapisu char(1) NULL,
    TypUmowy char(1) NULL,
    NrUmowy varchar(20) NULL,
    LpZapisu int NULL,
    NrUmowyAbs varchar(20) NULL,
    NrAbsencji int NULL,
    DataOdbioru datetime NULL,
    GodzWybrane decimal(18,2) NULL,
    DecyzjaPracodawcy bit NULL,
    Rozliczone bit NULL,
    DataRozliczenia datetime NULL,
    GodzRozliczone decimal(18,2) NULL,
    GodzPozostale decimal(18,2) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, LpPoz)
);

-- Przydział umów do segmentów struktury organizacyjnej (KPKUPiCSlowSO): segment KodSO słownika SySlow
-- (XSlowSO) w okresie firmy OkresO, obowiązuje od DataZmiany.
CREATE TABLE IF NOT EXISTS KPKUPiCSlowSO (
    NrEwid int NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    OkresO int NOT NULL,
    SySlow varchar(60) NOT NULL,
    DataZmiany datetime NOT NULL,
    KodSO varchar(60) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, TypUmowy, NrUmowy, OkresO, SySlow, DataZmiany)
);

-- Bilans czasu pracy (KPCzPBilans): umowa w miesiącu i okresie rozliczeniowym (OkresR) kalendarza NrKal;
-- godziny (godziny.minuty): norma, przepracowane, nadliczbowe płatne i za wolne, absencje, bilanse okresu (BZOR).
CREATE TABLE IF NOT EXISTS KPCzPBilans (
    NrEwid int NOT NULL,
    Rok int NOT NULL,
    Miesiac int NOT NULL,
    PodstDodat char(1) NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    OkresR int NOT NULL,
    NrKal int NOT NULL,
    OkresPracyOd datetime NULL,
    OkresPracyDo datetime NULL,
    OdbCzasGraf decimal(18,2) NULL,
    OdbCzasOdm decimal(18,2) NULL,
    OdbCzasRazem decimal(18,2) NULL,
    Zamkniety bit NULL,
    GodzNomMC decimal(18,2) NULL,
    GodzNadlPlatne decimal(18,2) NULL,
    GodzAbsencji decimal(18,2) NULL,
    GodzNadlZaWolneWnPrac decimal(18,2) NULL,
    GodzNadlZaWolneWnZak decimal(18,2) NULL,
    GodzNadlZaWolnePrzel decimal(18,2) NULL,
    GodzPracyH decimal(18,2) NULL,
    GodzWolneZaNadl decimal(18,2) NULL,
    GodzBZOR decimal(18,2) NULL,
    GodzBZORNT decimal(18,2) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, Rok, Miesiac, PodstDodat, TypUmowy, NrUmowy, OkresR, NrKal)
);

-- Wzór płac umowy cywilnoprawnej (KPUCPlaceWzor): składniki płacy umowy od daty zmiany z wartością,
-- tabelą procentową, kategorią limitu, walutą i końcem ważności (DataWazn); z nich rachunek bierze składniki.
CREATE TABLE IF NOT EXISTS KPUCPlaceWzor (
    NrEwid int NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    DataZmiany datetime NOT NULL,
    KodSkladn varchar(10) NOT NULL,
    KodKluczaWzor varchar(10) NULL,
    KodSklPodstawy varchar(10) NULL,
    KwotaBazowa decimal(18,2) NULL,
    ProcPodstawy decimal(18,4) NULL,
    Ilosc decimal(18,4) NULL,
    Wartosc decimal(18,4) NULL,
    NrTabeliProc int NULL,
    Metoda char(1) NULL,
    KodSklProgIlosc varchar(10) NULL,
    DataWazn datetime NULL,
    Kateg varchar(60) NULL,
    Waluta varchar(10) NULL,
    JMiary varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, TypUmowy, NrUmowy, DataZmiany, KodSkladn)
);

-- Obowiązki składek umowy (KPKUPiCSklZUS, tabela w 060_kp.sql): rodzaj zapisu ('1' - ustalony w oknie okresów ubezpieczeń).
ALTER TABLE KPKUPiCSklZUS ADD COLUMN IF NOT EXISTS TypZapisu char(1) NULL;

-- Słownik przedmiotów umów cywilnoprawnych (XSlPrzedmUC, CntrlXSlPrzedmUC): opis przedmiotu umowy.
CREATE TABLE IF NOT EXISTS XSlPrzedmUC (
    Opis varchar(500) NOT NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (Opis)
);

-- Słownik rocznych oświadczeń osoby (KPSlOswiadczenia): rodzaj (Dotyczy), numer, opis, format informacji
-- (L - logiczna, C - znak, N - liczba) i lista wartości podpowiadana w oknie oświadczeń (CtrlKPZUS_OKUB).
CREATE TABLE IF NOT EXISTS KPSlOswiadczenia (
    Dotyczy char(1) NOT NULL,
    NrOswiadczenia smallint NOT NULL,
    Opis varchar(200) NULL,
    FormatInf char(1) NULL,
    ListaWartosci varchar(200) NULL,
    PRIMARY KEY (Dotyczy, NrOswiadczenia)
);

-- Roczne oświadczenia osoby (KPKOPOswiadczRok): wartość oświadczenia słownika w roku (tekst, liczba
-- albo znacznik wg FormatInf); czytane też przez listę płac, eksport ZUS i okresy obrachunkowe.
CREATE TABLE IF NOT EXISTS KPKOPOswiadczRok (
    NrEwid int NOT NULL,
    Dotyczy char(1) NOT NULL,
    RokPodatkowy smallint NOT NULL,
    NrOswiadczenia smallint NOT NULL,
    DataOswiadczenia datetime NULL,
    FormatInf char(1) NULL,
    Tekst varchar(200) NULL,
    WartLiczba decimal(10,3) NULL,
    WartBit bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, Dotyczy, RokPodatkowy, NrOswiadczenia)
);
