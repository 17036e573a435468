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

-- Okresy absencji odliczane od rodzajów stażu (KPAbsencStaz: wzorce dokumentów - znacznik KPSTOKRESY, wyliczanie stażu,
-- przeliczenie po absencji w karcie pracy); klucz z KPAbsencStaz.DajObiekt.
CREATE TABLE IF NOT EXISTS KPAbsencStaz (
    RodzStazu int NOT NULL,
    NrEwid int NOT NULL,
    PodstDodat char(1) NOT NULL,
    KodAbsencji varchar(10) NOT NULL,
    OdlOkrOd datetime NOT NULL,
    OdlOkrDo datetime NULL,
    Odlicz char(1) NULL,
    TypUmowy char(1) NULL,
    NrUmowy varchar(20) NULL,
    LLMMDD varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (RodzStazu, NrEwid, PodstDodat, KodAbsencji, OdlOkrOd)
);
