-- Księgowość (Infra.NFK, 000_Infra/src/NFK): tabele klas dziedzinowych, które zapisuje import Magic
-- GenerSQL (002_InfraGenerSQL/src/ImportMagic*.cs): rejestry, grunty, dowody z dekretami i rozrachunkami,
-- dokumenty VAT. Kolumny jak pola klas (FKTabela zapisuje pola publiczne pod ich nazwami), typy z przypisań.

-- Źródło danych księgowych w okresie (FKZrodloDanych.cs).
CREATE TABLE IF NOT EXISTS FKZrodloDanych (
    OkresO smallint NOT NULL,
    SyDanych varchar(60) NOT NULL,
    SyZrodla varchar(60) NULL,
    NzZrodla varchar(100) NULL,
    Aktywne bit NULL,
    OperZaloz varchar(30) NULL,
    DataCzasZaloz datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SyDanych)
);

-- Rodzaj dokumentu księgowego w okresie (FKDokumenty.cs).
CREATE TABLE IF NOT EXISTS FKDokumenty (
    OkresO smallint NOT NULL,
    SyDokumentu varchar(60) NOT NULL,
    NzDokumentu varchar(100) NULL,
    CzyVat bit NULL,
    Aktywny bit NULL,
    OperZaloz varchar(30) NULL,
    DataCzasZaloz datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SyDokumentu)
);

-- Rodzaj transakcji rozrachunkowej w okresie (FKRozrachTran.cs).
CREATE TABLE IF NOT EXISTS FKRozrachTran (
    OkresO smallint NOT NULL,
    SyRozrachTran varchar(60) NOT NULL,
    NzRozrachTran varchar(100) NULL,
    RodzRozrach char(1) NULL,
    CzyWalutowa bit NULL,
    DniZaplaty int NULL,
    Archiwum bit NULL,
    OperZaloz varchar(30) NULL,
    DataCzasZaloz datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SyRozrachTran)
);

-- Parametr globalny księgowości w okresie (FKParGlob.cs).
CREATE TABLE IF NOT EXISTS FKParGlob (
    OkresO smallint NOT NULL,
    SyParam varchar(60) NOT NULL,
    TekstParam varchar(500) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SyParam)
);

-- Parametr ewidencji gruntów w okresie (FKParGrunty.cs).
CREATE TABLE IF NOT EXISTS FKParGrunty (
    OkresO smallint NOT NULL,
    SyParam varchar(60) NOT NULL,
    TekstParam varchar(500) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SyParam)
);

-- Rejestr (dziennik) księgowy w okresie (FKRejestry.cs).
CREATE TABLE IF NOT EXISTS FKRejestry (
    OkresO smallint NOT NULL,
    SyRejestru varchar(60) NOT NULL,
    RdRejestru varchar(60) NULL,
    NzRejestru varchar(100) NULL,
    RdDziennika char(1) NULL,
    SySlow varchar(60) NULL,
    JakWaluta char(1) NULL,
    SyWaluty varchar(60) NULL,
    GrupaDok varchar(60) NULL,
    CzyRejWgObiektow bit NULL,
    CzyZakupOpiNie bit NULL,
    CzySumaZbVat bit NULL,
    JakKsDokument char(1) NULL,
    JakNumeracja char(1) NULL,
    JakOkresNum char(1) NULL,
    StalaNum varchar(60) NULL,
    CzyDokVat bit NULL,
    JakieDokVat char(1) NULL,
    SyRejestruVat varchar(60) NULL,
    Komentarz512 varchar(512) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SyRejestru)
);

-- Decyzja rejestru gruntów (FKGruntyRejestr.cs).
CREATE TABLE IF NOT EXISTS FKGruntyRejestr (
    SySlow varchar(60) NOT NULL,
    SyKth varchar(60) NOT NULL,
    NumerDecyzji varchar(60) NOT NULL,
    LpRejestru int NULL,
    DataDecyzji datetime NULL,
    StatusDecyzji varchar(60) NULL,
    SymbolKlasyfikacji varchar(60) NULL,
    OperZaloz varchar(30) NULL,
    DataCzasZaloz datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SySlow, SyKth, NumerDecyzji)
);

-- Opłata roczna z decyzji rejestru gruntów (FKGruntyOplaty.cs).
CREATE TABLE IF NOT EXISTS FKGruntyOplaty (
    SySlow varchar(60) NOT NULL,
    SyKth varchar(60) NOT NULL,
    NumerDecyzji varchar(60) NOT NULL,
    RokOplatyOd int NOT NULL,
    KwotaOplaty decimal(18,2) NULL,
    KwotaNetto decimal(18,2) NULL,
    KwotaVat decimal(18,2) NULL,
    PozVat varchar(60) NULL,
    ProcVat int NULL,
    TerminZaplaty datetime NULL,
    OperZaloz varchar(30) NULL,
    DataCzasZaloz datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SySlow, SyKth, NumerDecyzji, RokOplatyOd)
);

-- Nagłówek dowodu księgowego (FKDowNag.cs).
CREATE TABLE IF NOT EXISTS FKDowNag (
    OkresO smallint NOT NULL,
    Rok int NOT NULL,
    Mies int NOT NULL,
    DowodNr varchar(60) NOT NULL,
    SyRejestru varchar(60) NULL,
    SyDanych varchar(60) NULL,
    OkresStatusRej int NULL,
    DowodStatus varchar(60) NULL,
    DowodLpDz int NULL,
    DowodLpDzKolWpr int NULL,
    DowodDtSporzadzenia datetime NULL,
    DowodDtOperacji datetime NULL,
    DowodTresc varchar(255) NULL,
    DowodOpis varchar(255) NULL,
    DowodObWN decimal(18,2) NULL,
    DowodObMA decimal(18,2) NULL,
    OperRejestrujacy varchar(30) NULL,
    DowodDtrejestracji datetime NULL,
    OperZatwierdzajacy varchar(30) NULL,
    DowodDtZatwierdzenia datetime NULL,
    OperKsiegujacy varchar(30) NULL,
    OperEdycji varchar(30) NULL,
    DowodDtKsiegowania datetime NULL,
    TrybEdycji bit NULL,
    Korekta bit NULL,
    DowodNrStos int NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, Rok, Mies, DowodNr)
);

-- Dekret dowodu księgowego (FKDekrety.cs).
CREATE TABLE IF NOT EXISTS FKDekrety (
    OkresO smallint NOT NULL,
    Rok int NOT NULL,
    Mies int NOT NULL,
    DowodNr varchar(60) NOT NULL,
    NrPozycjiKs int NOT NULL,
    NrDekretu int NOT NULL,
    DekretLpDz int NULL,
    DekretDokNr varchar(60) NULL,
    DekretDokDtWys datetime NULL,
    DekretTresc varchar(255) NULL,
    DekretOpis varchar(255) NULL,
    DekretKwotaWN decimal(18,2) NULL,
    DekretKwotaMA decimal(18,2) NULL,
    PodatekWN char(1) NULL,
    PodatekMA char(1) NULL,
    RKursowaWN char(1) NULL,
    RKursowaMA char(1) NULL,
    KontoWN varchar(60) NULL,
    KontoMA varchar(60) NULL,
    OperZaloz varchar(30) NULL,
    DataCzasZaloz datetime NULL,
    PRIMARY KEY (OkresO, Rok, Mies, DowodNr, NrPozycjiKs, NrDekretu)
);

-- Dane walutowe dekretu (FKDekretyWaluta.cs).
CREATE TABLE IF NOT EXISTS FKDekretyWaluta (
    OkresO smallint NOT NULL,
    Rok int NOT NULL,
    Mies int NOT NULL,
    DowodNr varchar(60) NOT NULL,
    NrPozycjiKs int NOT NULL,
    NrDekretu int NOT NULL,
    DekretKwotaWalWN decimal(18,2) NULL,
    DekretKwotaWalMA decimal(18,2) NULL,
    KursWN double NULL,
    KursMA double NULL,
    KursJednPrzelWN int NULL,
    KursJednPrzelMA int NULL,
    TKursuBankWN varchar(60) NULL,
    TKursuBankMA varchar(60) NULL,
    TKursuNzWN varchar(60) NULL,
    TKursuNzMA varchar(60) NULL,
    SyWalWN varchar(60) NULL,
    SyWalMA varchar(60) NULL,
    DekretDataKursuWN datetime NULL,
    DekretDataKursuMA datetime NULL,
    DekretKwotaWalRozlWN decimal(18,2) NULL,
    SyWalRozlWN varchar(60) NULL,
    KursRozlWN double NULL,
    KursJednPrzelRozlWN int NULL,
    DekretKwotaWalRozlMA decimal(18,2) NULL,
    SyWalRozlMA varchar(60) NULL,
    KursRozlMA double NULL,
    KursJednPrzelRozlMA int NULL,
    PRIMARY KEY (OkresO, Rok, Mies, DowodNr, NrPozycjiKs, NrDekretu)
);

-- Pozycja rozrachunkowa dekretu (FKRDekrety.cs).
CREATE TABLE IF NOT EXISTS FKRDekrety (
    OkresO smallint NOT NULL,
    Rok int NOT NULL,
    Mies int NOT NULL,
    DowodNr varchar(60) NOT NULL,
    NrPozycjiKs int NOT NULL,
    NrDekretu int NOT NULL,
    ZStrony varchar(60) NOT NULL,
    NrPozycjiRozr int NOT NULL,
    SaldoRozlWN decimal(18,2) NULL,
    SaldoRozlWalWN decimal(18,2) NULL,
    SaldoRozlMA decimal(18,2) NULL,
    SaldoRozlWalMA decimal(18,2) NULL,
    RodzOperRozr varchar(60) NULL,
    StatusR char(1) NULL,
    SyWalRozl varchar(60) NULL,
    KursRozl decimal(18,6) NULL,
    KursJednPrzelRozl int NULL,
    StatusWalR char(1) NULL,
    DataKursuRozl datetime NULL,
    TKursuOkresO smallint NULL,
    TKursuBank varchar(60) NULL,
    TKursuNz varchar(60) NULL,
    SyRozrachTran varchar(60) NULL,
    NrPary varchar(60) NULL,
    DekretTermZapl datetime NULL,
    DekretIloscDniZapl int NULL,
    DekretDtZaplaty datetime NULL,
    RKursowa char(1) NULL,
    WskNotyOds bit NULL,
    NrNoty varchar(60) NULL,
    WskPrzelewu bit NULL,
    NrPrzelewu varchar(60) NULL,
    Archiwum bit NULL,
    OstatnieKonto varchar(60) NULL,
    ArchiwumDataOd datetime NULL,
    OstatniOkresO smallint NULL,
    KontoDataDo datetime NULL,
    OperZaloz varchar(30) NULL,
    DataCzasZaloz datetime NULL,
    NrParyArchiwum int NULL,
    RozlZatwierdzone bit NULL,
    PRIMARY KEY (OkresO, Rok, Mies, DowodNr, NrPozycjiKs, NrDekretu, ZStrony, NrPozycjiRozr)
);

-- Nagłówek dokumentu (faktury) dowodu księgowego (FKDokNag.cs).
CREATE TABLE IF NOT EXISTS FKDokNag (
    OkresO smallint NOT NULL,
    Rok int NOT NULL,
    Mies int NOT NULL,
    DowodNr varchar(60) NOT NULL,
    DokLp int NOT NULL,
    SyDokumentu varchar(60) NULL,
    DokNr varchar(60) NULL,
    SySlow varchar(60) NULL,
    Analityka varchar(60) NULL,
    DokDtWys datetime NULL,
    DokDtSp datetime NULL,
    DokDtWp datetime NULL,
    NrPary varchar(60) NULL,
    DokDtOdprCelnej datetime NULL,
    DokTermZapl datetime NULL,
    DokIloscDniZapl int NULL,
    RozrachTran char(1) NULL,
    DokTresc varchar(255) NULL,
    KluczObcy varchar(60) NULL,
    DokOpis varchar(255) NULL,
    RodzajFaktury varchar(60) NULL,
    JakKth char(1) NULL,
    DokNrFW varchar(60) NULL,
    BezFaktKthFW bit NULL,
    JakLiczycVat char(1) NULL,
    PozWaluta bit NULL,
    DokKorekta bit NULL,
    DokKorDokNr varchar(60) NULL,
    CzyVatWgPozycji bit NULL,
    DokKwotaTranKsiegiPln decimal(18,2) NULL,
    OperZaloz varchar(30) NULL,
    DataCzasZaloz datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, Rok, Mies, DowodNr, DokLp)
);

-- Pozycja dokumentu (FKDokPoz.cs).
CREATE TABLE IF NOT EXISTS FKDokPoz (
    OkresO smallint NOT NULL,
    Rok int NOT NULL,
    Mies int NOT NULL,
    DowodNr varchar(60) NOT NULL,
    DokLp int NOT NULL,
    DokLpPoz int NOT NULL,
    KwotaPozBrutto decimal(18,2) NULL,
    KwotaPozNetto decimal(18,2) NULL,
    KwotaPozVat decimal(18,2) NULL,
    ProcVat int NULL,
    PozVat varchar(60) NULL,
    PozEwVat varchar(60) NULL,
    SyKlasyfPoz varchar(60) NULL,
    RdRejestru varchar(60) NULL,
    ProcentR double NULL,
    KwotaPozBruttoR decimal(18,2) NULL,
    KwotaPozNettoR decimal(18,2) NULL,
    KwotaPozVatR decimal(18,2) NULL,
    TrescPozycji varchar(255) NULL,
    SyFunKwVat varchar(60) NULL,
    RokVatNalezny int NULL,
    MiesiacVatNalezny int NULL,
    DataObVatNalezny datetime NULL,
    CzyVatNalezny bit NULL,
    RokVatNaliczony int NULL,
    MiesiacVatNaliczony int NULL,
    DataObVatNaliczony datetime NULL,
    CzyVatNaliczony bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, Rok, Mies, DowodNr, DokLp, DokLpPoz)
);

-- Dane VAT dokumentu (FKDokVat.cs).
CREATE TABLE IF NOT EXISTS FKDokVat (
    OkresO smallint NOT NULL,
    Rok int NOT NULL,
    Mies int NOT NULL,
    DowodNr varchar(60) NOT NULL,
    DokLp int NOT NULL,
    StatusVat varchar(60) NULL,
    ObrotKrajowy bit NULL,
    Zaplacona bit NULL,
    RokVatNalezny int NULL,
    MiesiacVatNalezny int NULL,
    DataObVatNalezny datetime NULL,
    DataGranicznaVatNalezny datetime NULL,
    CzyVatNalezny bit NULL,
    RokVatNaliczony int NULL,
    MiesiacVatNaliczony int NULL,
    DataObVatNaliczony datetime NULL,
    DataGranicznaVatNaliczony datetime NULL,
    CzyVatNaliczony bit NULL,
    SyRejestru varchar(60) NULL,
    SyRejestruVat varchar(60) NULL,
    TranTrojstronna bit NULL,
    KorDekMc int NULL,
    KorDekRok int NULL,
    VatOpis varchar(255) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, Rok, Mies, DowodNr, DokLp)
);

-- Kontrahent dokumentu (FKDokKontrahenci.cs).
CREATE TABLE IF NOT EXISTS FKDokKontrahenci (
    OkresO smallint NOT NULL,
    Rok int NOT NULL,
    Mies int NOT NULL,
    DowodNr varchar(60) NOT NULL,
    DokLp int NOT NULL,
    SyKraj varchar(60) NULL,
    NaSkrKth varchar(60) NULL,
    NIP varchar(60) NULL,
    NaKth1 varchar(100) NULL,
    NaKth2 varchar(100) NULL,
    NaKth3 varchar(100) NULL,
    NaKth4 varchar(100) NULL,
    KodPoczt varchar(60) NULL,
    NrMiasta int NULL,
    NMiasta varchar(60) NULL,
    Ulica varchar(60) NULL,
    NrDomu varchar(60) NULL,
    NrLokalu varchar(60) NULL,
    NIPKlucz varchar(60) NULL,
    NrKonta varchar(60) NULL,
    OperZaloz varchar(30) NULL,
    DataCzasZaloz datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, Rok, Mies, DowodNr, DokLp)
);

-- Dane walutowe dokumentu (FKDokNagWaluta.cs).
CREATE TABLE IF NOT EXISTS FKDokNagWaluta (
    OkresO smallint NOT NULL,
    Rok int NOT NULL,
    Mies int NOT NULL,
    DowodNr varchar(60) NOT NULL,
    DokLp int NOT NULL,
    SyWalTran varchar(60) NULL,
    DokKwotaWalTran decimal(18,2) NULL,
    KursJednPrzelTran int NULL,
    DataKursTranKsiegi datetime NULL,
    KursTranKsiegi double NULL,
    SyWalRozl varchar(60) NULL,
    KursTranRozl double NULL,
    KursJednPrzelRozl int NULL,
    DokKwotaWalRozl decimal(18,2) NULL,
    KursTranVAT double NULL,
    DataKursTranVAT datetime NULL,
    DokKwotaTranVATPln decimal(18,2) NULL,
    TKursuBankVAT varchar(60) NULL,
    KursNzVAT varchar(60) NULL,
    OperZaloz varchar(30) NULL,
    DataCzasZaloz datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, Rok, Mies, DowodNr, DokLp)
);

-- Dane walutowe pozycji dokumentu (FKDokPozWaluta.cs).
CREATE TABLE IF NOT EXISTS FKDokPozWaluta (
    OkresO smallint NOT NULL,
    Rok int NOT NULL,
    Mies int NOT NULL,
    DowodNr varchar(60) NOT NULL,
    DokLp int NOT NULL,
    DokLpPoz int NOT NULL,
    SyWalVAT varchar(60) NULL,
    KursJednPrzelVAT int NULL,
    DataKursVAT datetime NULL,
    KursVAT double NULL,
    KwotaPozBruttoWal decimal(18,2) NULL,
    KwotaPozNettoWal decimal(18,2) NULL,
    KwotaPozVATWal decimal(18,2) NULL,
    KwotaPozBruttoRWal decimal(18,2) NULL,
    KwotaPozNettoRWal decimal(18,2) NULL,
    KwotaPozVATRWal decimal(18,2) NULL,
    KwotaPozBruttoPlnVAT decimal(18,2) NULL,
    KwotaPozNettoPlnVAT decimal(18,2) NULL,
    KwotaPozPlnVAT decimal(18,2) NULL,
    KwotaPozBruttoRPlnVAT decimal(18,2) NULL,
    KwotaPozNettoRPlnVAT decimal(18,2) NULL,
    KwotaPozRPlnVAT decimal(18,2) NULL,
    KwotaPozBruttoPlnKsiegi decimal(18,2) NULL,
    KwotaPozNettoPlnKsiegi decimal(18,2) NULL,
    KwotaPozVATPlnKsiegi decimal(18,2) NULL,
    TKursuBankVAT varchar(60) NULL,
    KursNzVAT varchar(60) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, Rok, Mies, DowodNr, DokLp, DokLpPoz)
);

-- Rodzaj dokumentu dozwolony w rejestrze księgowym (FKRejestryDokumenty.cs).
CREATE TABLE IF NOT EXISTS FKRejestryDokumenty (
    OkresO smallint NOT NULL,
    SyRejestru varchar(60) NOT NULL,
    SyDokumentu varchar(60) NOT NULL,
    PRIMARY KEY (OkresO, SyRejestru, SyDokumentu)
);

-- Rodzaj rejestru księgowego (FKRejestryRodzaje.cs).
CREATE TABLE IF NOT EXISTS FKRejestryRodzaje (
    OkresO smallint NOT NULL,
    RdRejestru varchar(60) NOT NULL,
    PRIMARY KEY (OkresO, RdRejestru)
);

-- Kartoteka osobowa, słowniki KP i XInfra zapisywane przez import Magic (klasy pisane dla importu w
-- 003_Infra/src i 005_InfraXInfra/src): kolumny jak pola klas.

-- Nagroda pracownika w kartotece osobowej (003_Infra/src/KP/Dziedzinowa/KPKOPNagrody.cs).
CREATE TABLE IF NOT EXISTS KPKOPNagrody (
    NrEwid int NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(60) NOT NULL,
    DataNagrody datetime NOT NULL,
    RodzajNagrody char(1) NULL,
    KodNagrody varchar(60) NULL,
    Kwota decimal(18,2) NULL,
    Uzasadnienie varchar(255) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, TypUmowy, NrUmowy, DataNagrody)
);

-- Kara porządkowa pracownika w kartotece osobowej (003_Infra/src/KP/Dziedzinowa/KPKOPKary.cs).
CREATE TABLE IF NOT EXISTS KPKOPKary (
    NrEwid int NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(60) NOT NULL,
    DataKary datetime NOT NULL,
    RodzajKary char(1) NULL,
    KodKary varchar(60) NULL,
    Kwota decimal(18,2) NULL,
    Uzasadnienie varchar(255) NULL,
    DataPrzedawnienia datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, TypUmowy, NrUmowy, DataKary)
);

-- Badanie lekarskie pracownika (003_Infra/src/KP/Dziedzinowa/KPKOPBadania.cs).
CREATE TABLE IF NOT EXISTS KPKOPBadania (
    NrEwid int NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(60) NOT NULL,
    DataBadania datetime NOT NULL,
    KodBadania varchar(60) NOT NULL,
    WynikBadania varchar(60) NULL,
    DataNastBad datetime NULL,
    KodNastBad varchar(60) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, TypUmowy, NrUmowy, DataBadania, KodBadania)
);

-- Szkolenie BHP pracownika (003_Infra/src/KP/Dziedzinowa/KPKOPKursBHP.cs).
CREATE TABLE IF NOT EXISTS KPKOPKursBHP (
    NrEwid int NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(60) NOT NULL,
    DataKursu datetime NOT NULL,
    KodKursu varchar(60) NOT NULL,
    DataNastKursu datetime NULL,
    KodNastKursu varchar(60) NULL,
    NrSwiadectwa varchar(60) NULL,
    NazwaPodmiotu varchar(150) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, TypUmowy, NrUmowy, DataKursu, KodKursu)
);

-- Kurs (szkolenie) pracownika (003_Infra/src/KP/Dziedzinowa/KPKOPKursy.cs).
CREATE TABLE IF NOT EXISTS KPKOPKursy (
    NrEwid int NOT NULL,
    DataRozpoczecia datetime NOT NULL,
    KodKursu varchar(60) NOT NULL,
    DataUkonczenia datetime NULL,
    NrDokumentu varchar(60) NULL,
    KodSpecjalizacji varchar(60) NULL,
    DataWaznosci datetime NULL,
    KodNastKursu varchar(60) NULL,
    NazwaPodmiotu varchar(150) NULL,
    Komentarz varchar(255) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, DataRozpoczecia, KodKursu)
);

-- Język obcy pracownika (003_Infra/src/KP/Dziedzinowa/KPKOPJezyki.cs).
CREATE TABLE IF NOT EXISTS KPKOPJezyki (
    NrEwid int NOT NULL,
    SyJezyka varchar(60) NOT NULL,
    StopZnajom varchar(60) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, SyJezyka)
);

-- Wykształcenie pracownika (szkoła główna G albo równoległa R) (003_Infra/src/KP/Dziedzinowa/KPKOPWykszt.cs).
CREATE TABLE IF NOT EXISTS KPKOPWykszt (
    NrEwid int NOT NULL,
    GlowneRownol char(1) NOT NULL,
    DataUkonczenia datetime NOT NULL,
    DataRozpoczecia datetime NULL,
    NazwaSzkoly varchar(150) NULL,
    TytulNaukowy varchar(60) NULL,
    NtSwiadectwa varchar(60) NULL,
    KodWykszt varchar(60) NULL,
    UkonczoneWTerminie bit NULL,
    TrybNauki char(1) NULL,
    TypSzkoly varchar(60) NULL,
    LataStazUrlop int NULL,
    KodZawoduWyucz varchar(60) NULL,
    KodSpecjalizacji varchar(60) NULL,
    CzyZawodWykonywany bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, GlowneRownol, DataUkonczenia)
);

-- Członek rodziny osoby z kartoteki osobowej (003_Infra/src/KP/Dziedzinowa/XKOPRodzina.cs).
CREATE TABLE IF NOT EXISTS XKOPRodzina (
    SySlow varchar(60) NOT NULL,
    NrEwid int NOT NULL,
    LpCzR int NOT NULL,
    KodPokrew varchar(60) NULL,
    Nazwisko varchar(60) NULL,
    Imie1 varchar(30) NULL,
    Imie2 varchar(30) NULL,
    Pesel varchar(60) NULL,
    NIP varchar(60) NULL,
    DataUrodz datetime NULL,
    InnyAdresZam bit NULL,
    CzyUtrzymOsUbezp char(1) NULL,
    CzyWspGospDom char(1) NULL,
    TypDokum varchar(60) NULL,
    NrDokum varchar(60) NULL,
    AdStKod varchar(60) NULL,
    AdStUlica varchar(60) NULL,
    AdStNrDomu varchar(60) NULL,
    AdStNrMiesz varchar(60) NULL,
    KodStNiepelnospr char(1) NULL,
    CzyUbezpZUS bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SySlow, NrEwid, LpCzR)
);

-- Zatrudnienie pracownika u poprzednich pracodawców (003_Infra/src/KP/Dziedzinowa/KPObcyPrac.cs).
CREATE TABLE IF NOT EXISTS KPObcyPrac (
    NrEwid int NOT NULL,
    LpZapisu int NOT NULL,
    DzZatrOd datetime NULL,
    DzZatrDo datetime NULL,
    NZaklad varchar(150) NULL,
    KodZwoln varchar(60) NULL,
    LLMMDD varchar(60) NULL,
    StPracy varchar(60) NULL,
    Etat varchar(60) NULL,
    KodZawodu varchar(60) NULL,
    SyKraj varchar(60) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, LpZapisu)
);

-- Rodzaj stażu zaliczany z zatrudnienia u poprzedniego pracodawcy (003_Infra/src/KP/Dziedzinowa/KPObcyPracStaz.cs).
CREATE TABLE IF NOT EXISTS KPObcyPracStaz (
    NrEwid int NOT NULL,
    LpZapisu int NOT NULL,
    RodzStazu int NOT NULL,
    PodstDodat char(1) NOT NULL,
    ZaOkrOd datetime NOT NULL,
    ZaOkrDo datetime NULL,
    CzyZalicz char(1) NULL,
    LLMMDD varchar(60) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, LpZapisu, RodzStazu, PodstDodat, ZaOkrOd)
);

-- Miesięczna podstawa wynagrodzenia urlopowego (003_Infra/src/KP/Dziedzinowa/KPPodstUrlop.cs).
CREATE TABLE IF NOT EXISTS KPPodstUrlop (
    NrEwid int NOT NULL,
    KodUrlopu varchar(60) NOT NULL,
    TypUmowy char(1) NULL,
    PodstDodat char(1) NOT NULL,
    RokPodstawy int NOT NULL,
    MiesPodstawy int NOT NULL,
    PlacaZasadnicza decimal(18,2) NULL,
    Etat varchar(60) NULL,
    PodsZmiennaWypl decimal(18,2) NULL,
    PodsZmiennaObr decimal(18,2) NULL,
    PodsZasadnWypl decimal(18,2) NULL,
    PodsZasadnObr decimal(18,2) NULL,
    CzasPracy decimal(18,2) NULL,
    SysWynagr varchar(60) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, KodUrlopu, PodstDodat, RokPodstawy, MiesPodstawy)
);

-- Miesięczna podstawa zasiłku chorobowego (003_Infra/src/KP/Dziedzinowa/KPPodstChorMc.cs).
CREATE TABLE IF NOT EXISTS KPPodstChorMc (
    NrEwid int NOT NULL,
    KodZasilku varchar(60) NOT NULL,
    TypUmowy char(1) NOT NULL,
    PodstDodat char(1) NOT NULL,
    RokNal int NOT NULL,
    McNal int NOT NULL,
    DataCiaglosciUmowy datetime NULL,
    DniNomin int NULL,
    DniAbsenc int NULL,
    Zalicz char(1) NULL,
    SrProcZUS decimal(18,2) NULL,
    PodstawaBrutto decimal(18,2) NULL,
    PodstawaDoUzup decimal(18,2) NULL,
    PodstawaUzupBrutto decimal(18,2) NULL,
    PodstawaNetto decimal(18,2) NULL,
    PodstawaKwartMcNetto decimal(18,2) NULL,
    PodstawaRoczMcNetto decimal(18,2) NULL,
    SkladkiZUSMcOgolem decimal(18,2) NULL,
    PodstawaZUSMcOgolem decimal(18,2) NULL,
    InneWyplatyMcBrutto decimal(18,2) NULL,
    ObliczenieUzytkownika bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, KodZasilku, TypUmowy, PodstDodat, RokNal, McNal)
);

-- Słownik rodzajów mediów (kanałów kontaktu) (005_InfraXInfra/src/XSlMedia.cs).
CREATE TABLE IF NOT EXISTS XSlMedia (
    SyMedia varchar(60) NOT NULL,
    Opis varchar(255) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SyMedia)
);

-- Kategoria mediów (kontaktów) (005_InfraXInfra/src/XMediaKategorie.cs).
CREATE TABLE IF NOT EXISTS XMediaKategorie (
    Kategoria varchar(60) NOT NULL,
    Opis varchar(255) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (Kategoria)
);

-- Tytuł rachunku bankowego (005_InfraXInfra/src/XTytulKonta.cs).
CREATE TABLE IF NOT EXISTS XTytulKonta (
    KodTytuluKonta varchar(60) NOT NULL,
    Opis varchar(255) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (KodTytuluKonta)
);

-- Przynależność kontrahenta do grupy kontrahentów (005_InfraXInfra/src/XGrSyKth.cs).
CREATE TABLE IF NOT EXISTS XGrSyKth (
    SyGrKth varchar(60) NOT NULL,
    SyGrKth2 varchar(60) NOT NULL,
    SySlow varchar(60) NOT NULL,
    SyKth varchar(60) NOT NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SyGrKth, SyGrKth2, SySlow, SyKth)
);

-- Notatka do obiektu słownika (np. kontrahenta) (005_InfraXInfra/src/XNotatnik.cs).
CREATE TABLE IF NOT EXISTS XNotatnik (
    SySlow varchar(60) NOT NULL,
    SyKlucz varchar(60) NOT NULL,
    SyNotatki varchar(60) NOT NULL,
    SyKth varchar(60) NULL,
    Aktywna bit NULL,
    Poufna bit NULL,
    GrNotatek varchar(60) NULL,
    Notatka1 varchar(4000) NULL,
    Notatka2 varchar(4000) NULL,
    Notatka3 varchar(4000) NULL,
    Oper varchar(30) NULL,
    OperPoufny varchar(30) NULL,
    DataOtw datetime NULL,
    PRIMARY KEY (SySlow, SyKlucz, SyNotatki)
);

-- Informacja dodatkowa kontrahenta (005_InfraXInfra/src/XSlKthInfo.cs).
CREATE TABLE IF NOT EXISTS XSlKthInfo (
    SySlow varchar(60) NOT NULL,
    SyKth varchar(60) NOT NULL,
    SyInfo varchar(60) NOT NULL,
    Info1War varchar(255) NULL,
    Info2War varchar(255) NULL,
    Tabela varchar(60) NULL,
    GrupaInfo varchar(60) NULL,
    Opis varchar(255) NULL,
    PRIMARY KEY (SySlow, SyKth, SyInfo)
);


-- Pozycja słowników różnych kadr i płac (obszar SymbSlow, kod) (003_Infra/src/KP/Dziedzinowa/KPSlRozne.cs).
CREATE TABLE IF NOT EXISTS KPSlRozne (
    SymbSlow varchar(60) NOT NULL,
    Kod varchar(60) NOT NULL,
    Nazwa varchar(60) NULL,
    KodGUS varchar(60) NULL,
    KodZus varchar(60) NULL,
    Opis varchar(255) NULL,
    Domyslny bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SymbSlow, Kod)
);

-- Stanowisko pracy (obszar słownika SySlow, np. XSS, kod) (003_Infra/src/KP/Slowniki/KPSlStPr.cs).
CREATE TABLE IF NOT EXISTS KPSlStPr (
    SySlow varchar(60) NOT NULL,
    Kod varchar(60) NOT NULL,
    Nazwa varchar(60) NULL,
    NazwaSkr varchar(60) NULL,
    RodzajStPr char(1) NULL,
    Waga int NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SySlow, Kod)
);

-- Sposób zakończenia umowy wg stanu ustawy (typ umowy, kod, data zmiany ustawy) (003_Infra/src/KP/Slowniki/KPSlZUmowy.cs).
-- Tabela z 060_kp.sql: kolumny, których tam brak.
ALTER TABLE KPSlZUmowy ADD COLUMN IF NOT EXISTS PodstPrawna varchar(60) NULL;
ALTER TABLE KPSlZUmowy ADD COLUMN IF NOT EXISTS TrybZakoncz char(1) NULL;
-- Sposoby zakończenia umowy o pracę potrzebne, żeby rozwiązać umowę w oknie (KPZATR_UP_ZWOLN); dalsze tylko z importu
-- słownika (ImportMagic: data ustawy 1974-06-26, tryb 'R').
INSERT IGNORE INTO KPSlZUmowy (TypUmowy, Kod, DataZmUstawy, Nazwa, PodstPrawna, TrybZakoncz, Oper, DataCzas)
VALUES ('1', '01', '1974-06-26', 'Rozwiązanie umowy za porozumieniem stron', 'art. 30 § 1 pkt 1 KP', 'R', 'INFRA', '2000-01-01'),
    ('1', '04', '1974-06-26', 'Upływ czasu, na który umowa była zawarta', 'art. 30 § 1 pkt 4 KP', 'R', 'INFRA', '2000-01-01');

-- Pozycja słownika struktury organizacyjnej w okresie (SySlow, np. SPI, kod) (005_InfraXInfra/src/XSlowSO.cs).
CREATE TABLE IF NOT EXISTS XSlowSO (
    SySlow varchar(60) NOT NULL,
    OkresO int NOT NULL,
    Kod varchar(60) NOT NULL,
    NazwaSkr varchar(60) NULL,
    Opis varchar(255) NULL,
    Wirtualny bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SySlow, OkresO, Kod)
);

-- Model (definicja) struktury organizacyjnej w okresie (005_InfraXInfra/src/XSOWykaz.cs).
CREATE TABLE IF NOT EXISTS XSOWykaz (
    NrDef int NOT NULL,
    OkresO int NOT NULL,
    SymbolModZal varchar(60) NULL,
    NzDefSO varchar(60) NULL,
    Status varchar(60) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrDef, OkresO)
);

-- XTabVat: created in 050_xinfra.sql.

-- Dokument tożsamości osoby z kartoteki osobowej (005_InfraXInfra/src/XKP/Dziedzinowa/XKOPDokId.cs).
CREATE TABLE IF NOT EXISTS XKOPDokId (
    SySlow varchar(60) NOT NULL,
    NrEwid int NOT NULL,
    TypDokum varchar(60) NOT NULL,
    NrDokum varchar(60) NOT NULL,
    DataWyd datetime NULL,
    OrganWyd varchar(60) NULL,
    MiejsceWyd varchar(60) NULL,
    DoUrzSkarbowego bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SySlow, NrEwid, TypDokum, NrDokum)
);
ALTER TABLE XKOPDokId ADD COLUMN IF NOT EXISTS SyKraj varchar(10) NULL;

-- Roczne normy czasu pracy kalendarza (005_InfraXInfra/src/XKPSlowniki/KPKalenNorRok.cs).
CREATE TABLE IF NOT EXISTS KPKalenNorRok (
    NrKal int NOT NULL,
    Rok int NOT NULL,
    DlugoscOkresuRoz int NULL,
    JednOkresuRoz char(1) NULL,
    SrNorDobPelnyWym decimal(18,2) NULL,
    SrNorTygPelnyWym decimal(18,2) NULL,
    MaxNorDobPelnyWym decimal(18,2) NULL,
    MaxNorTygPelnyWym decimal(18,2) NULL,
    OdpoczynekDob decimal(18,2) NULL,
    OdpoczynekTyg decimal(18,2) NULL,
    WolnyDT int NULL,
    CyklDniRob int NULL,
    CyklDniWolne int NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrKal, Rok)
);

-- KPKalenDaty: created in 052_xinfra_kp.sql.

-- Stały składnik płacy umowy (003_Infra/src/KP/Dziedzinowa/KPStaleSkladniki.cs).
CREATE TABLE IF NOT EXISTS KPStaleSkladniki (
    NrEwid int NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(60) NOT NULL,
    KodSkladnika varchar(60) NOT NULL,
    Identyfikator int NOT NULL,
    OdDnia datetime NULL,
    DoDnia datetime NULL,
    Wartosc decimal(18,2) NULL,
    SyWaluty varchar(60) NULL,
    IndeksK int NULL,
    Kategor varchar(60) NULL,
    CzyWartoscWgTabeli bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, TypUmowy, NrUmowy, KodSkladnika, Identyfikator)
);

-- Składnik płacy umowy od daty zmiany (003_Infra/src/KP/Dziedzinowa/KPKUPlace.cs).
CREATE TABLE IF NOT EXISTS KPKUPlace (
    NrEwid int NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(60) NOT NULL,
    DataZmiany datetime NOT NULL,
    KodSkladn varchar(60) NOT NULL,
    KodSklPodstawy varchar(60) NULL,
    KwotaBazowa decimal(18,2) NULL,
    ProcPodstawy decimal(18,2) NULL,
    DataWazn datetime NULL,
    Kateg varchar(60) NULL,
    Waluta varchar(60) NULL,
    Wartosc decimal(18,2) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, TypUmowy, NrUmowy, DataZmiany, KodSkladn)
);

-- Dane kadrowe osoby z kartoteki osobowej (003_Infra/src/XInfra/XKP/KPKOP.cs).
CREATE TABLE IF NOT EXISTS KPKOP (
    SySlow varchar(60) NOT NULL,
    NrEwid int NOT NULL,
    StatusUm char(1) NULL,
    ImieOjca varchar(60) NULL,
    ImieMatki varchar(60) NULL,
    NazRodMatki varchar(60) NULL,
    NazRodowe varchar(60) NULL,
    MiejsceUrodz varchar(60) NULL,
    Plec char(1) NULL,
    KodWykszt varchar(60) NULL,
    TytulNauk varchar(60) NULL,
    EmRen char(1) NULL,
    DataEmRen datetime NULL,
    DataAtual datetime NULL,
    OperAkual varchar(30) NULL,
    OperKadr varchar(30) NULL,
    OperPlac varchar(30) NULL,
    StanCyw varchar(60) NULL,
    Narodowosc varchar(60) NULL,
    ObywKraj varchar(60) NULL,
    KodZawoduWyucz varchar(60) NULL,
    KodZawoduWykon varchar(60) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SySlow, NrEwid)
);


-- Lista płac w rejestrze list płac okresu (rejestr, rok i miesiąc obrachunkowy, numer listy), z datami i operatorami etapów (003_Infra/src/KP/Dziedzinowa/KPWyplatyRejestr.cs).
CREATE TABLE IF NOT EXISTS KPWyplatyRejestr (
    OkresO int NOT NULL,
    RejestrLP char(1) NOT NULL,
    RokObrach int NOT NULL,
    McObrach int NOT NULL,
    NrListy int NOT NULL,
    TytulListy varchar(60) NULL,
    Opis varchar(255) NULL,
    Etap int NULL,
    DataWyplaty datetime NULL,
    Wzorzec varchar(60) NULL,
    SyWaluty varchar(60) NULL,
    DataZamkniecia datetime NULL,
    OperZamyka varchar(30) NULL,
    DataOtwarcia datetime NULL,
    OperOtwiera varchar(30) NULL,
    DataObliczenia datetime NULL,
    OperOblicza varchar(30) NULL,
    DataZatwierdzenia datetime NULL,
    OperZatwierdza varchar(30) NULL,
    Oper varchar(30) NULL,
    DataPrzekazFK datetime NULL,
    OperPrzekazFK varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, RejestrLP, RokObrach, McObrach, NrListy)
);
ALTER TABLE KPWyplatyRejestr ADD COLUMN IF NOT EXISTS DataPrzekazFK datetime NULL;
ALTER TABLE KPWyplatyRejestr ADD COLUMN IF NOT EXISTS OperPrzekazFK varchar(30) NULL;


-- Zasiłek chorobowy (zasiłek z ubezpieczenia chorobowego) pracownika za okres absencji (003_Infra/src/KP/Dziedzinowa/KPZasChor.cs).
CREATE TABLE IF NOT EXISTS KPZasChor (
    TypUmowy char(1) NOT NULL,
    NrEwid int NOT NULL,
    NrZasilku int NOT NULL,
    NrUmowy varchar(60) NULL,
    PodstDodat char(1) NULL,
    OkrZasOd datetime NULL,
    OkrZasDo datetime NULL,
    NrAbsencji int NULL,
    KodZasilku varchar(60) NULL,
    DniKalend int NULL,
    CzyKorekta bit NULL,
    DniKorekty int NULL,
    PodstawaNetto decimal(18,2) NULL,
    LMcyDoPodstawy int NULL,
    LMcyZaliczonych int NULL,
    RokMc1Podstawy varchar(60) NULL,
    ProcZasilku int NULL,
    WyrownanieDoMin decimal(18,2) NULL,
    StawkaDz decimal(18,2) NULL,
    WskWaloryzacji decimal(18,2) NULL,
    StawkaDzZwalor decimal(18,2) NULL,
    KwotaZasilku decimal(18,2) NULL,
    InneWyplatyNetto decimal(18,2) NULL,
    RokMcLPAbs varchar(60) NULL,
    NrListyAbs int NULL,
    RokMcLPZas varchar(60) NULL,
    NrListyZas int NULL,
    NrZasilkuMagic int NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (TypUmowy, NrEwid, NrZasilku)
);


-- Roczny limit tablicy limitów KP od daty zmiany (005_InfraXInfra/src/XKPSlowniki/KPLimityRok.cs).
CREATE TABLE IF NOT EXISTS KPLimityRok (
    NrTablicyKP int NOT NULL,
    DataZmiany datetime NOT NULL,
    Lp int NOT NULL,
    CzyPrzedzial bit NULL,
    Kateg varchar(60) NULL,
    Stopa decimal(18,2) NULL,
    MinRok decimal(18,2) NULL,
    MaxRok decimal(18,2) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrTablicyKP, DataZmiany, Lp)
);


-- Uprawnienia operatorów do zakresów słowników (005_InfraXInfra/src/XSlowOperator.cs); import Magic
-- czyta i zapisuje w niej operatora pobrania (SySlow NFK, Tabela POBRANIE).
CREATE TABLE IF NOT EXISTS XSlowOperator (
    Operator varchar(30) NOT NULL,
    SySlow varchar(20) NOT NULL,
    Tabela varchar(60) NOT NULL,
    Kod32 varchar(32) NOT NULL,
    Okres int NOT NULL,
    Lp int NOT NULL,
    ZakresOd32 varchar(32) NULL,
    ZakresDo32 varchar(32) NULL,
    KodToMaska bit NULL,
    Dozwolone bit NULL,
    DataWaznosciOd datetime NULL,
    DataWaznosciDo datetime NULL,
    Dzialanie varchar(10) NOT NULL,
    Priorytet int NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (Operator, SySlow, Tabela, Okres, Dzialanie, Lp)
);

-- Członek rodziny: nr miasta i poczty adresu, daty niepełnosprawności, ubezpieczenia ZUS i dokumentów
-- zgłoszenia/wyrejestrowania (pobranie indywidualne FrmDormenexPobierz).
ALTER TABLE XKOPRodzina ADD COLUMN IF NOT EXISTS AdStNrMiasta int NULL;
ALTER TABLE XKOPRodzina ADD COLUMN IF NOT EXISTS AdStNrPoczta int NULL;
ALTER TABLE XKOPRodzina ADD COLUMN IF NOT EXISTS DataOdNiepelnospr datetime NULL;
ALTER TABLE XKOPRodzina ADD COLUMN IF NOT EXISTS DataDoNiepelnospr datetime NULL;
ALTER TABLE XKOPRodzina ADD COLUMN IF NOT EXISTS DataOdZUS datetime NULL;
ALTER TABLE XKOPRodzina ADD COLUMN IF NOT EXISTS DataDoZUS datetime NULL;
ALTER TABLE XKOPRodzina ADD COLUMN IF NOT EXISTS DataDokZglosz datetime NULL;
ALTER TABLE XKOPRodzina ADD COLUMN IF NOT EXISTS DataDokWyrej datetime NULL;

-- Uprawnienie zawodowe pracownika (003_Infra/src/KP/Dziedzinowa/KPKOPUprZawod.cs).
CREATE TABLE IF NOT EXISTS KPKOPUprZawod (
    NrEwid int NOT NULL,
    KodUprZawod varchar(60) NOT NULL,
    DataNabycia datetime NOT NULL,
    DataDokum datetime NULL,
    NrDokumentu varchar(60) NULL,
    NazwaPodmiotu varchar(150) NULL,
    Komentarz varchar(254) NULL,
    PRIMARY KEY (NrEwid, KodUprZawod, DataNabycia)
);

-- Rozliczenia pozycji rozrachunkowych dekretów: zmiana numerów analityk (FrmFKUtilAnal) przepisuje w nich
-- OstatnieKonto w okresie i miesiącach, jak w FKRDekrety.
CREATE TABLE IF NOT EXISTS FKRDekretyRozliczenia (
    OkresO smallint NOT NULL,
    Rok int NOT NULL,
    Mies int NOT NULL,
    DowodNr varchar(60) NOT NULL,
    NrPozycjiKs int NOT NULL,
    NrDekretu int NOT NULL,
    ZStrony varchar(60) NOT NULL,
    NrPozycjiRozr int NOT NULL,
    OstatnieKonto varchar(60) NULL,
    PRIMARY KEY (OkresO, Rok, Mies, DowodNr, NrPozycjiKs, NrDekretu, ZStrony, NrPozycjiRozr)
);

-- Notatka pracownika: zmiana numeru ewidencyjnego w GenerSQL (FrmPrzenumerujPracownikow) przenosi ją na
-- nowy numer.
ALTER TABLE XNotatnik ADD COLUMN IF NOT EXISTS NrEwid int NULL;
