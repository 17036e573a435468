-- Tabele, które zapisuje wczytanie danych instalacyjnych GenerSQL (001_DaneInstallWS, DaneInst:
-- WczytajWszystko), o ile nie zakłada ich schemat innej części: wersje zestawów danych, PKD,
-- urzędy skarbowe (Infra.XInfra.XSlUS), waluty i państwa; kolumny i typy z zapytań, parametrów
-- (DbType, rozmiary) i odczytów wierszy w 001_DaneInstallWS/src/DaneInstall.cs i
-- 005_InfraXInfra/src/XSlUS.cs. XSlWoj, XSlPow, XSlGmin, XSlMiast, XSlBank - 050_xinfra.sql;
-- XJezyki - 040_wydruki.sql.
-- Bez wierszy: dane przychodzą z usługi danych instalacyjnych.

-- Wersje zestawów danych instalacyjnych (kod zestawu przycięty do 10 znaków).
CREATE TABLE IF NOT EXISTS XWersjaDb (
    ModulDll varchar(10) NOT NULL,
    Numer1 int NOT NULL DEFAULT 0,
    Numer2 int NOT NULL DEFAULT 0,
    DataAktual datetime NULL,
    Oper varchar(30) NULL,
    PRIMARY KEY (ModulDll)
);

CREATE TABLE IF NOT EXISTS XPKDDzialy (
    Rok smallint NOT NULL,
    SyPKDDzial smallint NOT NULL,
    NaPKDDzial varchar(255) NOT NULL DEFAULT '',
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (Rok, SyPKDDzial)
);

CREATE TABLE IF NOT EXISTS XPKD (
    Rok smallint NOT NULL,
    SyPKD varchar(10) NOT NULL,
    NaPKD varchar(255) NOT NULL DEFAULT '',
    SyPKDDzial smallint NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (Rok, SyPKD)
);

CREATE TABLE IF NOT EXISTS XSlUS (
    NrUS varchar(10) NOT NULL,
    KodEUS varchar(4) NOT NULL DEFAULT '',
    NzUS1 varchar(54) NOT NULL DEFAULT '',
    NzUS2 varchar(54) NOT NULL DEFAULT '',
    NazwaSkr varchar(35) NOT NULL DEFAULT '',
    KodPoczt varchar(10) NOT NULL DEFAULT '',
    NrMiasta int NULL,
    Ulica varchar(50) NOT NULL DEFAULT '',
    NrDomu varchar(10) NOT NULL DEFAULT '',
    NrMieszk varchar(10) NOT NULL DEFAULT '',
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrUS)
);

CREATE TABLE IF NOT EXISTS XWykazWalut (
    SyWaluty varchar(3) NOT NULL,
    NaWaluty varchar(50) NOT NULL DEFAULT '',
    JePrzelicz int NOT NULL DEFAULT 1,
    ISO int NOT NULL DEFAULT 0,
    Aktywny bit NOT NULL DEFAULT 1,
    Status varchar(1) NOT NULL DEFAULT '',
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SyWaluty)
);

CREATE TABLE IF NOT EXISTS XPanstwa (
    SyKraj varchar(3) NOT NULL,
    NaPl varchar(50) NOT NULL DEFAULT '',
    NaAng varchar(50) NOT NULL DEFAULT '',
    Kontynent varchar(3) NOT NULL DEFAULT '',
    CzyUE bit NOT NULL DEFAULT 0,
    Status varchar(1) NOT NULL DEFAULT '',
    Aktywne bit NOT NULL DEFAULT 1,
    SyWaluty varchar(3) NULL,
    WTO bit NOT NULL DEFAULT 0,
    EFTA bit NOT NULL DEFAULT 0,
    LDC bit NOT NULL DEFAULT 0,
    DEV bit NOT NULL DEFAULT 0,
    ISO int NOT NULL DEFAULT 0,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SyKraj)
);

-- Zapisy podatkowe osób (Infra.KP.Dziedzinowa.KPPodatki; dopisuje je m.in. pobranie umów zleceń
-- GenerSQL, GenerSQLMain.PobierzDBFUZlec): numer zapisu kolejny w osobie.
CREATE TABLE IF NOT EXISTS KPPodatki (
    NrEwid int NOT NULL,
    LpZapisu int NOT NULL,
    RejestrLP char(1) NOT NULL DEFAULT ' ',
    RokObrach smallint NOT NULL DEFAULT 0,
    McObrach smallint NOT NULL DEFAULT 0,
    NrListy int NOT NULL DEFAULT 0,
    DataPrzychodu datetime NULL,
    KodPrzych varchar(10) NOT NULL DEFAULT '',
    TypPodatku char(1) NOT NULL DEFAULT ' ',
    TypZapisu char(1) NOT NULL DEFAULT ' ',
    Przychod decimal(15,2) NOT NULL DEFAULT 0,
    KosztyUzyskania decimal(15,2) NOT NULL DEFAULT 0,
    KosztyKategoria varchar(10) NOT NULL DEFAULT '',
    KosztyKorekta decimal(15,2) NOT NULL DEFAULT 0,
    Ulga decimal(15,2) NOT NULL DEFAULT 0,
    UlgaKategoria varchar(10) NOT NULL DEFAULT '',
    UlgaKorekta decimal(15,2) NOT NULL DEFAULT 0,
    SkladkiZUS decimal(15,2) NOT NULL DEFAULT 0,
    SkladkiUZ decimal(15,2) NOT NULL DEFAULT 0,
    SkladkiUZOdlicz decimal(15,2) NOT NULL DEFAULT 0,
    SumaOdliczOdPrzych decimal(15,2) NOT NULL DEFAULT 0,
    SumaOdliczOdPodat decimal(15,2) NOT NULL DEFAULT 0,
    StopaPodatku decimal(5,2) NOT NULL DEFAULT 0,
    PodatekPobrany decimal(15,2) NOT NULL DEFAULT 0,
    PodatekZaniechany decimal(15,2) NOT NULL DEFAULT 0,
    PodatekRozliczenie decimal(15,2) NOT NULL DEFAULT 0,
    Oper varchar(30) NULL,
    SyZak varchar(10) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, LpZapisu)
);
ALTER TABLE KPPodatki ADD COLUMN IF NOT EXISTS SyZak varchar(10) NULL;

-- Środki trwałe (Infra.GenerSQL.AMNKaSTra, AMDefKont; zapisuje je wczytanie nowych środków z arkusza
-- Excel, FrmAmorPobierzExcel): stan środka w miesiącu i konta kosztów jego amortyzacji.
-- Kolumny jak pola klas (zapisywane pod ich nazwami).
CREATE TABLE IF NOT EXISTS AMNKaSTra (
    AmBilBiezMM decimal(15,2) NOT NULL DEFAULT 0,
    AmBilBiezRR decimal(15,2) NOT NULL DEFAULT 0,
    AmBilBOMM decimal(15,2) NOT NULL DEFAULT 0,
    AmBilBORR decimal(15,2) NOT NULL DEFAULT 0,
    AmBilKorMM decimal(15,2) NOT NULL DEFAULT 0,
    AmBilKorRR decimal(15,2) NOT NULL DEFAULT 0,
    AmBilNarast decimal(15,2) NOT NULL DEFAULT 0,
    AmBilRozCzMM decimal(15,2) NOT NULL DEFAULT 0,
    AmBilRozCzRR decimal(15,2) NOT NULL DEFAULT 0,
    AmNKUPMM decimal(15,2) NOT NULL DEFAULT 0,
    AmNKUPRR decimal(15,2) NOT NULL DEFAULT 0,
    AmPodBiezMM decimal(15,2) NOT NULL DEFAULT 0,
    AmPodBiezRR decimal(15,2) NOT NULL DEFAULT 0,
    AmPodBOMM decimal(15,2) NOT NULL DEFAULT 0,
    AmPodBORR decimal(15,2) NOT NULL DEFAULT 0,
    AmPodKorMM decimal(15,2) NOT NULL DEFAULT 0,
    AmPodKorRR decimal(15,2) NOT NULL DEFAULT 0,
    AmPodNarast decimal(15,2) NOT NULL DEFAULT 0,
    AmPodRozCzMM decimal(15,2) NOT NULL DEFAULT 0,
    AmPodRozCzRR decimal(15,2) NOT NULL DEFAULT 0,
    AmPodRozOgMM decimal(15,2) NOT NULL DEFAULT 0,
    AmPodRozOgRR decimal(15,2) NOT NULL DEFAULT 0,
    BlokadaBil bit NOT NULL DEFAULT 0,
    BlokadaPod bit NOT NULL DEFAULT 0,
    DataCzas datetime NULL,
    DotacNKUPMM decimal(15,2) NOT NULL DEFAULT 0,
    DotacNKUPNarast decimal(15,2) NOT NULL DEFAULT 0,
    DotacNKUPRR decimal(15,2) NOT NULL DEFAULT 0,
    DotacNRozCzMM decimal(15,2) NOT NULL DEFAULT 0,
    DotacNRozCzRR decimal(15,2) NOT NULL DEFAULT 0,
    DSP varchar(20) NOT NULL DEFAULT '',
    DzEkspl varchar(8) NOT NULL DEFAULT '',
    DzPrzych varchar(8) NOT NULL DEFAULT '',
    DzRozch varchar(8) NOT NULL DEFAULT '',
    DzZakup varchar(8) NOT NULL DEFAULT '',
    IloCzSkl int NOT NULL DEFAULT 0,
    IloKontMPK int NOT NULL DEFAULT 0,
    Komentarz varchar(255) NOT NULL DEFAULT '',
    KRST int NOT NULL,
    LiczUmAm varchar(20) NOT NULL DEFAULT '',
    MetodaBil varchar(20) NOT NULL DEFAULT '',
    MetodaPod varchar(20) NOT NULL DEFAULT '',
    Miesiac int NOT NULL,
    MiesProd int NOT NULL DEFAULT 0,
    Nazwa varchar(40) NOT NULL DEFAULT '',
    NrFabr varchar(30) NOT NULL DEFAULT '',
    NrInw varchar(30) NOT NULL,
    NrProgNapr int NOT NULL DEFAULT 0,
    OdpisBil decimal(15,2) NOT NULL DEFAULT 0,
    OdpisPod decimal(15,2) NOT NULL DEFAULT 0,
    Oper varchar(30) NOT NULL DEFAULT '',
    Pusste114 varchar(20) NOT NULL DEFAULT '',
    Puste111 int NOT NULL DEFAULT 0,
    Puste113 bit NOT NULL DEFAULT 0,
    RachBilPod varchar(20) NOT NULL DEFAULT '',
    Rok int NOT NULL,
    Sezon bit NOT NULL DEFAULT 0,
    RokProd int NOT NULL DEFAULT 0,
    StopaBil decimal(15,2) NOT NULL DEFAULT 0,
    StopaPod decimal(15,2) NOT NULL DEFAULT 0,
    StopaUstBil bit NOT NULL DEFAULT 0,
    StopaUstPod bit NOT NULL DEFAULT 0,
    SumaIloCzSkl varchar(20) NOT NULL DEFAULT '',
    SyDost int NOT NULL DEFAULT 0,
    SyDotacji varchar(20) NOT NULL DEFAULT '',
    SyGoWy varchar(20) NOT NULL DEFAULT '',
    SyGrRoMaj varchar(20) NOT NULL DEFAULT '',
    SyGrWNP varchar(20) NOT NULL DEFAULT '',
    SyMod int NOT NULL DEFAULT 0,
    SyRodzDz varchar(20) NOT NULL DEFAULT '',
    SyRodzWNP varchar(20) NOT NULL DEFAULT '',
    SyRoMaj varchar(20) NOT NULL DEFAULT '',
    SyStan int NOT NULL DEFAULT 0,
    SyTyp varchar(20) NOT NULL DEFAULT '',
    SyZak int NOT NULL DEFAULT 0,
    UlgaInwMM decimal(15,2) NOT NULL DEFAULT 0,
    UlgaInwNarast decimal(15,2) NOT NULL DEFAULT 0,
    UlgaInwRozCzMM decimal(15,2) NOT NULL DEFAULT 0,
    UlgaInwRozCzRR decimal(15,2) NOT NULL DEFAULT 0,
    UlgaInwRR decimal(15,2) NOT NULL DEFAULT 0,
    UmBiezMM decimal(15,2) NOT NULL DEFAULT 0,
    UmBiezRR decimal(15,2) NOT NULL DEFAULT 0,
    UmBOMM decimal(15,2) NOT NULL DEFAULT 0,
    UmBORR decimal(15,2) NOT NULL DEFAULT 0,
    UmKorMM decimal(15,2) NOT NULL DEFAULT 0,
    UmKorRR decimal(15,2) NOT NULL DEFAULT 0,
    UmNarast decimal(15,2) NOT NULL DEFAULT 0,
    UmPrzychMM decimal(15,2) NOT NULL DEFAULT 0,
    UmPrzychRR decimal(15,2) NOT NULL DEFAULT 0,
    UmRozCzMM decimal(15,2) NOT NULL DEFAULT 0,
    UmRozCzRR decimal(15,2) NOT NULL DEFAULT 0,
    UmRozOgMM decimal(15,2) NOT NULL DEFAULT 0,
    UmRozOgRR decimal(15,2) NOT NULL DEFAULT 0,
    WPBOMM decimal(15,2) NOT NULL DEFAULT 0,
    WPBORR decimal(15,2) NOT NULL DEFAULT 0,
    WPBrutto decimal(15,2) NOT NULL DEFAULT 0,
    WPPrzychMM decimal(15,2) NOT NULL DEFAULT 0,
    WPPrzychRR decimal(15,2) NOT NULL DEFAULT 0,
    WPRozCzMM decimal(15,2) NOT NULL DEFAULT 0,
    WPRozCzRR decimal(15,2) NOT NULL DEFAULT 0,
    WPRozOgMM decimal(15,2) NOT NULL DEFAULT 0,
    WPRozOgRR decimal(15,2) NOT NULL DEFAULT 0,
    WskDokOper bit NOT NULL DEFAULT 0,
    WskLaczenia bit NOT NULL DEFAULT 0,
    WskModerniz bit NOT NULL DEFAULT 0,
    WskModOpis bit NOT NULL DEFAULT 0,
    WskPodzialu bit NOT NULL DEFAULT 0,
    WskPrzerzutu bit NOT NULL DEFAULT 0,
    WskRozchCa bit NOT NULL DEFAULT 0,
    WskWNP bit NOT NULL DEFAULT 0,
    WskZmianKRST bit NOT NULL DEFAULT 0,
    WspPodwBil decimal(15,2) NOT NULL DEFAULT 0,
    WspPodwPod decimal(15,2) NOT NULL DEFAULT 0,
    WspPrzeceny bit NOT NULL DEFAULT 0,
    WspSkupNskup decimal(15,2) NOT NULL DEFAULT 0,
    ZmianaZLpNa_D bit NOT NULL DEFAULT 0,
    PRIMARY KEY (Rok, Miesiac, KRST, NrInw)
);

CREATE TABLE IF NOT EXISTS AMDefKont (
    Rok int NOT NULL,
    Mies int NOT NULL,
    KRST int NOT NULL,
    NrInw varchar(30) NOT NULL,
    NrKol int NOT NULL,
    GrNum varchar(20) NOT NULL DEFAULT '',
    NrDok int NOT NULL DEFAULT 0,
    RokS int NOT NULL DEFAULT 0,
    MPKSKUP varchar(50) NOT NULL DEFAULT '',
    MPKNSKUP varchar(50) NOT NULL DEFAULT '',
    UdzialProcent decimal(7,2) NOT NULL DEFAULT 0,
    PRIMARY KEY (Rok, Mies, KRST, NrInw, NrKol)
);

-- Słownik kontrahentów (Infra.XInfra.XSlKth; czytają i zapisują go m.in. uzupełnienie miejscowości
-- kontrahentów i import grupowy GenerSQL): numery miejscowości z XSlMiast, brak - NULL.
CREATE TABLE IF NOT EXISTS XSlKth (
    SySlow varchar(10) NOT NULL,
    SyKth varchar(20) NOT NULL,
    TypKth char(1) NOT NULL DEFAULT ' ',
    SyKraj varchar(3) NOT NULL DEFAULT '',
    NaSkrKth varchar(35) NOT NULL DEFAULT '',
    NaKth1 varchar(35) NOT NULL DEFAULT '',
    NaKth2 varchar(35) NOT NULL DEFAULT '',
    NaKth3 varchar(35) NOT NULL DEFAULT '',
    NaKth4 varchar(35) NOT NULL DEFAULT '',
    NaKth5 varchar(35) NOT NULL DEFAULT '',
    NaKth6 varchar(35) NOT NULL DEFAULT '',
    NIP varchar(20) NOT NULL DEFAULT '',
    NIPKlucz varchar(20) NOT NULL DEFAULT '',
    NIPUE varchar(20) NOT NULL DEFAULT '',
    Regon varchar(14) NOT NULL DEFAULT '',
    KodPoczt varchar(10) NOT NULL DEFAULT '',
    IdPocztaMiejsc smallint NULL,
    IdMiejscowosc smallint NULL,
    Ulica varchar(60) NOT NULL DEFAULT '',
    NrDomu varchar(10) NOT NULL DEFAULT '',
    NrLokalu varchar(10) NOT NULL DEFAULT '',
    PlaciVAT bit NOT NULL DEFAULT 0,
    OperOtw varchar(30) NULL,
    DataOtw datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SySlow, SyKth)
);

-- Wersja struktury bazy InfraSQL (tabela techniczna, AnalizaBazySql.TabelaWersji): GenerSQL pokazuje ją
-- w tytule okna, z nią pokazuje tabele techniczne i zakładkę dzienników zmian, i podaje ją usłudze
-- danych instalacyjnych. Jeden wiersz: wersja struktury, którą zakłada ten schemat.
CREATE TABLE IF NOT EXISTS WersjaBazy (
    Wersja1 int NOT NULL,
    Wersja2 int NOT NULL,
    DataWersji datetime NULL,
    PRIMARY KEY (Wersja1, Wersja2)
);
INSERT INTO WersjaBazy (Wersja1, Wersja2, DataWersji)
SELECT 1, 0, '2026-12-13' FROM DUAL WHERE NOT EXISTS (SELECT * FROM WersjaBazy);

-- Dane umowy (Infra.KP.Dziedzinowa.KPKUPiCDaneUmowy; zapisują je zmiana numerów umów i zamiana umów
-- zleceń na umowy o pracę w GenerSQL): numer własny i zawarcie umowy, kolumny z zapytań klasy.
CREATE TABLE IF NOT EXISTS KPKUPiCDaneUmowy (
    TypUmowy char(1) NOT NULL,
    NrEwid int NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    NrWlasnyUmowy varchar(20) NULL,
    DataZawarcia datetime NULL,
    CzyOdInnegoPracodawcy bit NULL,
    NazwaInnegoPracodawcy varchar(100) NULL,
    DataZawarciaUInnegoPracodaw datetime NULL,
    DataPrzekazOdInnegoPracodaw datetime NULL,
    PodstawaPrawnaPrzekaz varchar(255) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (TypUmowy, NrEwid, NrUmowy)
);

-- Wzorce dokumentów (szablony Word): GenerSQL zapisuje je do plików Kategoria_-_Typ_-_Symbol.doc i wczytuje
-- z powrotem (btnZapiszBackup, btnWczytajBackup).
CREATE TABLE IF NOT EXISTS Wzorce (
    Kategoria varchar(60) NOT NULL,
    Typ varchar(60) NOT NULL,
    Symbol varchar(60) NOT NULL,
    Dokument longblob NULL,
    PRIMARY KEY (Kategoria, Typ, Symbol)
);

-- Podział kosztów list płac (Infra.XInfra.XKPRozdKo, kolumny i typy z jej zapytań): GenerSQL zmienia w
-- nim numery umów (NrUmowyKPKUPiC) i numery ewidencyjne pracowników (FrmPrzenumerujPracownikow).
CREATE TABLE IF NOT EXISTS XKPRozdKo (
    OkresO smallint NOT NULL,
    RejestrLP char(1) NOT NULL,
    NrDokumentu varchar(20) NOT NULL,
    RodzajKosztow varchar(10) NOT NULL,
    Rok smallint NOT NULL,
    Miesiac smallint NOT NULL,
    ListaPlac smallint NOT NULL,
    NrEwid int NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    KontoKosztow varchar(30) NOT NULL,
    GrupaZdarz varchar(10) NOT NULL,
    SymbolZdarz varchar(20) NOT NULL,
    RodzajDokumentow char(1) NULL,
    NrSystemu char(1) NULL,
    WartoscLPPodst decimal(16,2) NULL,
    WartoscLPWylac decimal(16,2) NULL,
    WartoscDoPodzialu decimal(16,2) NULL,
    WspolczPodzialu decimal(15,10) NULL,
    ProcentOdpisu decimal(13,3) NULL,
    WartoscKosztu decimal(16,2) NULL,
    KluczInfo varchar(100) NULL,
    Info2 varchar(100) NULL,
    Info3 varchar(100) NULL,
    Info4 varchar(100) NULL,
    Info5 varchar(100) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, RejestrLP, NrDokumentu, RodzajKosztow, Rok, Miesiac, ListaPlac, NrEwid, NrUmowy, KontoKosztow, GrupaZdarz, SymbolZdarz)
);

-- Plan urlopów i podstawy zasiłków kwartalne i roczne (Infra.KP.Dziedzinowa.KPPlanUrlopu,
-- KPPodstChorKwart, KPPodstChorRok: kolumny i typy z ich zapytań, klucze z ich zbiorów danych).
CREATE TABLE IF NOT EXISTS KPPlanUrlopu (
    NrEwid int NOT NULL,
    PodstDodat char(1) NOT NULL,
    OkresOd datetime NOT NULL,
    OkresDo datetime NULL,
    KodAbsencji varchar(10) NULL,
    TypUmowy char(1) NULL,
    NrUmowy varchar(20) NULL,
    NrAbsencji int NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, PodstDodat, OkresOd)
);

CREATE TABLE IF NOT EXISTS KPPodstChorKwart (
    NrEwid int NOT NULL,
    KodZasilku varchar(10) NOT NULL,
    TypUmowy char(1) NOT NULL,
    PodstDodat char(1) NOT NULL,
    RokNal smallint NOT NULL,
    KwartNal smallint NOT NULL,
    RokOLP smallint NOT NULL,
    McOLP smallint NOT NULL,
    PodstawaBrutto decimal(10,2) NULL,
    SkladkiZUS decimal(15,2) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, KodZasilku, TypUmowy, PodstDodat, RokNal, KwartNal, RokOLP, McOLP)
);

CREATE TABLE IF NOT EXISTS KPPodstChorRok (
    NrEwid int NOT NULL,
    KodZasilku varchar(10) NOT NULL,
    TypUmowy char(1) NOT NULL,
    PodstDodat char(1) NOT NULL,
    RokNal smallint NOT NULL,
    RokOLP smallint NOT NULL,
    McOLP smallint NOT NULL,
    PodstawaBrutto decimal(10,2) NULL,
    SkladkiZUS decimal(15,2) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, KodZasilku, TypUmowy, PodstDodat, RokNal, RokOLP, McOLP)
);

-- Tabele, które zmiana numeru ewidencyjnego pracownika w GenerSQL (FrmPrzenumerujPracownikow) przenosi
-- na nowy numer i o których kod nie mówi nic więcej niż numer ewidencyjny.
CREATE TABLE IF NOT EXISTS FKDokPismaWyk (NrEwid int NOT NULL);
CREATE TABLE IF NOT EXISTS FKRozrachunkiCechy (NrEwid int NOT NULL);
CREATE TABLE IF NOT EXISTS KPArkuszOcenyPracownik (NrEwid int NOT NULL);
CREATE TABLE IF NOT EXISTS KPDelegacje (NrEwid int NOT NULL);
CREATE TABLE IF NOT EXISTS KPNFZPrac (NrEwid int NOT NULL);
CREATE TABLE IF NOT EXISTS KPPodatkiOdliczRR (NrEwid int NOT NULL);
CREATE TABLE IF NOT EXISTS KPZUSRaportSkladek (NrEwid int NOT NULL);
CREATE TABLE IF NOT EXISTS XSlOdsetek (NrEwid int NOT NULL);

-- Słownik analityk kontrahentów przeniesiony z innego systemu: GenerSQL (przycisk "Kontrahenci:
-- miejscowości z SlAnalSPO") uzupełnia z niego miejscowość i pocztę kontrahentów XSlKth ("K" + RdAnalityk,
-- Anal); kolumny z jego odczytów wierszy.
CREATE TABLE IF NOT EXISTS SlAnalSPO (
    RdAnalityk varchar(1) NOT NULL,
    Anal varchar(20) NOT NULL,
    Miasto varchar(60) NULL,
    Poczta varchar(60) NULL,
    KodPocztowy varchar(10) NULL,
    PRIMARY KEY (RdAnalityk, Anal)
);

-- Parametry fakturowania (FAParGlob: kolumny z zapytania Infra.SyriRix.CtrlKsiegowanie); GenerSQL czyta
-- z niej EMATSQL - połączenie z bazą magazynową EMAT (FrmFaPozWZ).
CREATE TABLE IF NOT EXISTS FAParGlob (
    SyParam varchar(20) NOT NULL,
    LpPrezentacji int NULL,
    NaParam varchar(100) NULL,
    WartoscParam varchar(500) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SyParam)
);

-- Pozycje faktur: GenerSQL (FrmFaPozWZ) porównuje ilości pozycji cennika EMAT z dokumentami WZ bazy
-- magazynowej; kolumny z jego zapytania.
CREATE TABLE IF NOT EXISTS FAFaktPoz (
    RejestrFaktur varchar(10) NOT NULL,
    NrFaktury int NOT NULL,
    KodCennika varchar(10) NOT NULL,
    KodPozycjiCennikowej varchar(20) NOT NULL,
    SyZak int NOT NULL,
    SyMag int NOT NULL,
    SyMat varchar(20) NOT NULL,
    WyrCen int NOT NULL,
    Ilosc decimal(15,3) NULL,
    RokSprzedazy int NULL,
    MiesiacSprzedazy int NULL,
    PRIMARY KEY (RejestrFaktur, NrFaktury, KodPozycjiCennikowej, SyZak, SyMag, SyMat, WyrCen)
);
