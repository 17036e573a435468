-- Tabele folderów kadrowych części 003_Infra (wzorce dokumentów KPDOKPRAC); kolumny z zapytań
-- kodu (seria wydruków, CntrlKPDOKPRAC) i z konstruktora klasy dziedzinowej.

-- Dokumenty kadrowe pracownika utworzone ze wzorca (KPDokPrac): typ dokumentu, symbol wzorca, nazwa
-- pliku (symbol dziennika_rok_numer), umowa, numer w dzienniku w roku, daty druku, akceptacji,
-- blokady i przekazania; BlokadaEdycji - dokument zaakceptowany.
CREATE TABLE IF NOT EXISTS KPDokPrac (
    TypDok varchar(10) NOT NULL,
    SymbolDok varchar(60) NOT NULL,
    NazwaDok varchar(100) NOT NULL,
    TypUmowy char(1) NULL,
    NrEwid int NOT NULL,
    NrUmowy varchar(20) NULL,
    Rok int NOT NULL,
    SymbolDziennika varchar(20) NULL,
    LpDok int NOT NULL,
    DataDokumentu datetime NULL,
    DataUtworzenia datetime NULL,
    Data1Druk datetime NULL,
    DataDruk datetime NULL,
    DataAkcept datetime NULL,
    DataBlokowania datetime NULL,
    DataPrzekazania datetime NULL,
    BlokadaEdycji bit NOT NULL DEFAULT 0,
    OperAkcept varchar(30) NULL,
    Komentarz varchar(1000) NULL,
    OpisDok varchar(255) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (TypDok, SymbolDok, NazwaDok)
);

-- Okresy absencji odliczane od rodzajów stażu (KPAbsencStaz: wzorce dokumentów - znacznik KPSTOKRESY, wyliczanie stażu).
CREATE TABLE IF NOT EXISTS KPAbsencStaz (
    TypUmowy char(1) NOT NULL,
    NrEwid int NOT NULL,
    NrAbsencji int NOT NULL,
    RodzStazu int NOT NULL,
    NrUmowy varchar(20) NULL,
    PodstDodat char(1) NULL,
    KodAbsencji varchar(10) NULL,
    Odlicz char(1) NULL,
    OdlOkrOd datetime NULL,
    OdlOkrDo datetime NULL,
    LLMMDD varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (TypUmowy, NrEwid, NrAbsencji, RodzStazu)
);
