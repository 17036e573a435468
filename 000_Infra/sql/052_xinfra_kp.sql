-- Słowniki KP części 005_InfraXInfra (kalendarze, święta, okresy): kolumny i tabele, których
-- potrzebują ich zadania. Plik części 005 (słowniki KP); tabele z innych plików dostają kolumny przez ADD COLUMN IF NOT EXISTS.

-- Dzień kalendarza pracy (005 XKPSlowniki/KPKalenDaty.cs): rodzaj dnia (R - roboczy) i godziny
-- nominalne, wg kalendarza i wg normy. Tworzona też w 070_import.sql (tam bez tych kolumn).
CREATE TABLE IF NOT EXISTS KPKalenDaty (
    NrKal int NOT NULL,
    DataDD datetime NOT NULL,
    OkresR int NULL,
    PRIMARY KEY (NrKal, DataDD)
);
ALTER TABLE KPKalenDaty ADD COLUMN IF NOT EXISTS RodzajDnia varchar(1) NULL;
ALTER TABLE KPKalenDaty ADD COLUMN IF NOT EXISTS GodzNom decimal(6,2) NULL;
ALTER TABLE KPKalenDaty ADD COLUMN IF NOT EXISTS RodzajDniaNorma varchar(1) NULL;
ALTER TABLE KPKalenDaty ADD COLUMN IF NOT EXISTS GodzNomNorma decimal(6,2) NULL;
-- Numer dnia w cyklu, sposób zapisu (1 - generowanie, 0 - zmiana użytkownika) i ślad zmiany (słownik kalendarzy
-- CtrlKPKalendarze); rodzaj dnia ma symbole dwuznakowe (SB, SR, SS - święta).
ALTER TABLE KPKalenDaty ADD COLUMN IF NOT EXISTS NrwCyklu int NULL;
ALTER TABLE KPKalenDaty ADD COLUMN IF NOT EXISTS TypZapisu char(1) NULL;
ALTER TABLE KPKalenDaty ADD COLUMN IF NOT EXISTS Oper varchar(30) NULL;
ALTER TABLE KPKalenDaty ADD COLUMN IF NOT EXISTS DataCzas datetime NULL;
ALTER TABLE KPKalenDaty MODIFY COLUMN RodzajDnia varchar(2) NULL;
ALTER TABLE KPKalenDaty MODIFY COLUMN RodzajDniaNorma varchar(2) NULL;

-- Wymiary tablic stażu (005 XKPSlowniki/KPStazTWymiary.cs): dla rodzaju stażu i tablicy od daty zmiany
-- wymiar (np. dni urlopu) w przedziale stażu StazMin-StazMax.
CREATE TABLE IF NOT EXISTS KPStazTWymiary (
    RodzStazu smallint NOT NULL,
    NrTablicySt smallint NOT NULL,
    DataZmiany datetime NOT NULL,
    StazMin decimal(10,2) NOT NULL,
    StazMax decimal(10,2) NULL,
    NazwaTablicySt varchar(100) NULL,
    Wymiar decimal(10,2) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (RodzStazu, NrTablicySt, DataZmiany, StazMin)
);

-- Słownik rodzajów stażu (005 XKPSlowniki/KPStazNaglowki.cs); numer nadaje Dopisz (max+1, od 6).
CREATE TABLE IF NOT EXISTS KPStazNaglowki (
    RodzStazu smallint NOT NULL,
    NazwaSkr varchar(50) NULL,
    Kalendarzowo bit NULL,
    RazyEtat bit NULL,
    ProporcjaPelnyMcZatrud bit NULL,
    SyJeWymiaru varchar(1) NULL,
    DzienObliczWymiaruPlace char(1) NULL,
    RodzStazPowiazany smallint NULL,
    KodSkl varchar(60) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (RodzStazu)
);

-- Składniki płacy, które liczą rodzaj stażu (005 XKPSlowniki/KPStazKluczOdlicz.cs).
CREATE TABLE IF NOT EXISTS KPStazKluczOdlicz (
    RodzStazu smallint NOT NULL,
    KodSkl varchar(60) NOT NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (RodzStazu, KodSkl)
);

-- Usunięcie rodzaju stażu (CtrlKPSlStaz.UsuniecieZapisu) usuwa jego tablice wymiarów i składniki: numer usuniętego rodzaju
-- dostaje następny dopisany.
DELIMITER //
CREATE OR REPLACE TRIGGER KPStazNaglowkiUsuniecie AFTER DELETE ON KPStazNaglowki FOR EACH ROW
BEGIN
    DELETE FROM KPStazTWymiary WHERE RodzStazu = OLD.RodzStazu;
    DELETE FROM KPStazKluczOdlicz WHERE RodzStazu = OLD.RodzStazu;
END //
DELIMITER ;

-- Nagłówki tablic limitów i wskaźników KP (005 XKPSlowniki/KPLimityNaglowki.cs), limity miesięczne
-- tablic od daty zmiany (KPLimityMc.cs; roczne KPLimityRok w 070_import.sql).
CREATE TABLE IF NOT EXISTS KPLimityNaglowki (
    NrTablicyKP smallint NOT NULL,
    NazwaSkr varchar(50) NULL,
    Kalendarzowo bit NULL,
    RazyEtat bit NULL,
    CzyKategorie bit NULL,
    CzyProgresja bit NULL,
    Opis255 varchar(255) NULL,
    NazwaKryteriumProgresji varchar(100) NULL,
    TypWielkościWyniku char(1) NULL,
    NazwaWielkościWyniku varchar(100) NULL,
    SposobObliczaniaStpyProgresji char(1) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrTablicyKP)
);
CREATE TABLE IF NOT EXISTS KPLimityMc (
    NrTablicyKP smallint NOT NULL,
    DataZmiany datetime NOT NULL,
    Lp smallint NOT NULL,
    CzyPrzedzial bit NULL,
    Kateg varchar(60) NULL,
    Stopa decimal(19,4) NULL,
    MinMc decimal(19,2) NULL,
    MaxMc decimal(19,2) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrTablicyKP, DataZmiany, Lp)
);

-- Usunięcie nagłówka tablicy (CtrlKPLimity.UsuniecieZapisu) usuwa jej limity miesięczne i roczne: numer usuniętej tablicy
-- dostaje następna dopisana tablica.
DELIMITER //
CREATE OR REPLACE TRIGGER KPLimityNaglowkiUsuniecie AFTER DELETE ON KPLimityNaglowki FOR EACH ROW
BEGIN
    DELETE FROM KPLimityMc WHERE NrTablicyKP = OLD.NrTablicyKP;
    DELETE FROM KPLimityRok WHERE NrTablicyKP = OLD.NrTablicyKP;
END //
DELIMITER ;
