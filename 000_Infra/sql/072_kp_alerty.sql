-- Raport błędów kadrowych (003_Infra/src/KP/Alerty: CntrlKPKUPICKontrola, AlertPPKNoweOsoby): zapisy weryfikacji danych
-- kadrowych i data ważności uprawnień zawodowych, którą weryfikacja sprawdza; kolumny z konstruktora klasy KPKUPiCKontrola
-- i z odczytów wierszy raportu. Po 070_import.sql (tabela KPKOPUprZawod).

-- Zapisy raportu: dzień weryfikacji, osoba, umowa, numer procedury sprawdzającej (1-10, 20 - PPK, 90+rodzaj stażu), opis.
CREATE TABLE IF NOT EXISTS KPKUPiCKontrola (
    DataZapisu datetime NOT NULL,
    NrEwid int NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    NrProcedury int NOT NULL,
    PodstDodat char(1) NULL,
    Komentarz256 varchar(256) NULL,
    IleDni int NULL,
    OperKadr varchar(30) NULL,
    OperPlac varchar(30) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (DataZapisu, NrEwid, TypUmowy, NrUmowy, NrProcedury)
);

-- Data, do której uprawnienie zawodowe jest ważne (brak - bezterminowe).
ALTER TABLE KPKOPUprZawod ADD COLUMN IF NOT EXISTS DataWaznosci datetime NULL;
