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
