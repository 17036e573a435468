-- Tabele wykazu wydruków (część 004, Wydruki.Podstawy): wydruki z tytułami w językach, ich wersje
-- i parametry, teksty wydruków w językach i powiązania tekstów z wydrukami, słownik języków. Kolumny
-- i typy według poleceń SQL, parametrów DbType i odczytów wierszy w Wydruki.Podstawy.XWydrukiWykJez,
-- XWydrukiWersje, XWydrukiPar, XJezykiTeksty, XWydrukiJezykiTeksty i Infra.XInfra.XJezyki.
-- Bez wierszy: wydruki i ich teksty to dane, pusty wykaz działa.

CREATE TABLE IF NOT EXISTS XJezyki (
    SyJezyka varchar(3) NOT NULL,
    Nazwa varchar(50) NOT NULL DEFAULT '',
    Oper varchar(30) NOT NULL DEFAULT '',
    DataCzas datetime NULL,
    PRIMARY KEY (SyJezyka)
);

CREATE TABLE IF NOT EXISTS XWydrukiWykJez (
    SyJezyka varchar(3) NOT NULL,
    SymbolModulu varchar(10) NOT NULL,
    SymbolWydruku varchar(30) NOT NULL,
    WersjaOd varchar(10) NOT NULL DEFAULT '',
    Tytul1 varchar(250) NOT NULL DEFAULT '',
    Tytul2 varchar(250) NOT NULL DEFAULT '',
    Tytul3 varchar(250) NOT NULL DEFAULT '',
    Tytul4 varchar(250) NOT NULL DEFAULT '',
    TytulSkrot varchar(100) NOT NULL DEFAULT '',
    CzyTlumacz bit NOT NULL DEFAULT 0,
    CzyWydrukZListy bit NOT NULL DEFAULT 0,
    Opis512 varchar(512) NOT NULL DEFAULT '',
    KluczUprawnienie varchar(100) NOT NULL DEFAULT '',
    PlikDLL varchar(100) NOT NULL DEFAULT '',
    NazwaMetody varchar(100) NOT NULL DEFAULT '',
    SciezkaKlasy varchar(250) NOT NULL DEFAULT '',
    Oper varchar(30) NOT NULL DEFAULT '',
    DataCzas datetime NOT NULL,
    OperZaloz varchar(30) NOT NULL DEFAULT '',
    DataCzasZaloz datetime NOT NULL,
    PRIMARY KEY (SyJezyka, SymbolModulu, SymbolWydruku)
);

CREATE TABLE IF NOT EXISTS XWydrukiWersje (
    SymbolModulu varchar(10) NOT NULL,
    SymbolWydruku varchar(30) NOT NULL,
    Wersja varchar(10) NOT NULL,
    DataWersji datetime NULL,
    Opis512 varchar(512) NOT NULL DEFAULT '',
    Oper varchar(30) NOT NULL DEFAULT '',
    DataCzas datetime NOT NULL,
    PRIMARY KEY (SymbolModulu, SymbolWydruku, Wersja)
);

CREATE TABLE IF NOT EXISTS XJezykiTeksty (
    SyJezyka varchar(3) NOT NULL,
    SymbolModulu varchar(10) NOT NULL,
    LpTekstu int NOT NULL,
    DlugoscTekstu int NOT NULL DEFAULT 250,
    Tekst250 varchar(250) NOT NULL DEFAULT '',
    GrupaTekstu char(1) NOT NULL DEFAULT '',
    Oper varchar(30) NOT NULL DEFAULT '',
    DataCzas datetime NOT NULL,
    OperZaloz varchar(30) NOT NULL DEFAULT '',
    DataCzasZaloz datetime NOT NULL,
    PRIMARY KEY (SyJezyka, SymbolModulu, LpTekstu)
);

CREATE TABLE IF NOT EXISTS XWydrukiJezykiTeksty (
    SyJezyka varchar(3) NOT NULL,
    SymbolModulu varchar(10) NOT NULL,
    SymbolWydruku varchar(30) NOT NULL,
    LpTekstu int NOT NULL,
    Oper varchar(30) NOT NULL DEFAULT '',
    DataCzas datetime NOT NULL,
    PRIMARY KEY (SyJezyka, SymbolModulu, SymbolWydruku, LpTekstu)
);

CREATE TABLE IF NOT EXISTS XWydrukiPar (
    Uzytkownik varchar(30) NOT NULL,
    SyJezyka varchar(3) NOT NULL,
    SymbolModulu varchar(10) NOT NULL,
    SymbolWydruku varchar(30) NOT NULL,
    SymbolGrupy varchar(10) NOT NULL DEFAULT '',
    SymbolParametru varchar(30) NOT NULL,
    TypParametru char(1) NOT NULL DEFAULT 'L',
    Maska varchar(100) NOT NULL DEFAULT '',
    Wartosc varchar(250) NOT NULL DEFAULT '',
    Opis varchar(250) NOT NULL DEFAULT '',
    CzyWidoczny bit NOT NULL DEFAULT 1,
    Slownik varchar(250) NOT NULL DEFAULT '',
    Oper varchar(30) NOT NULL DEFAULT '',
    DataCzas datetime NOT NULL,
    OperZaloz varchar(30) NOT NULL DEFAULT '',
    DataCzasZaloz datetime NOT NULL,
    PRIMARY KEY (Uzytkownik, SyJezyka, SymbolModulu, SymbolWydruku, SymbolParametru)
);
