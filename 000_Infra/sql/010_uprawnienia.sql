-- Użytkownicy programu i nadane im uprawnienia (czytane przez Infra.Bezpieczenstwo.Uprawnienia).
-- Uprawnienie to ścieżka MODUL/OBSZAR/FUNKCJA[/DZIALANIE], jak w wywołaniach CzyUprawniony i
-- [InfraPerm(...)]; rozstrzyga wpis najbliższy pełnej ścieżce (wpis modułu obejmuje całe poddrzewo).
-- Nadane: 'T' - nadane, 'N' - odebrane.

CREATE TABLE IF NOT EXISTS Uzytkownicy (
    Login varchar(30) NOT NULL,
    Opis varchar(100) NULL,
    PRIMARY KEY (Login)
);

CREATE TABLE IF NOT EXISTS UprawnieniaUzytkownikow (
    Login varchar(30) NOT NULL,
    Uprawnienie varchar(200) NOT NULL,
    Nadane char(1) NOT NULL,
    PRIMARY KEY (Login, Uprawnienie)
);

-- Login, którym loguje się start (InfraStart.exe.config, klucz Uzytkownik): administrator z
-- uprawnieniami do modułów, których prawa sprawdza kod.
INSERT IGNORE INTO Uzytkownicy (Login, Opis) VALUES ('INFRA', 'Administrator INFRA');
INSERT IGNORE INTO UprawnieniaUzytkownikow (Login, Uprawnienie, Nadane) VALUES
    ('INFRA', 'KP', 'T'),
    ('INFRA', 'HR', 'T'),
    ('INFRA', 'XX', 'T'),
    ('INFRA', 'ZUS', 'T'),
    ('INFRA', 'EM', 'T'),
    ('INFRA', 'EU', 'T'),
    ('INFRA', 'CZYNSZE', 'T'),
    ('INFRA', 'INFRA', 'T');
