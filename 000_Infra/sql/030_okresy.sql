-- Okresy obrachunkowe firmy (Infra.XInfra.XOkresy, CntrlXOkresy), moduły (XModuly) i okresy otwarte
-- w modułach (XOkresyModuly); kolumny i typy z zapytań, parametrów (DbType) i odczytów wierszy w
-- 006_InfraXInfra/src (XOkresy.cs, XOkresyOkres.cs). Okres 0 to okres historyczny, kolejne numery
-- rosną z czasem; okres bieżący obejmuje rok kalendarzowy ("ROK rrrr", 1 stycznia - 31 grudnia).

CREATE TABLE IF NOT EXISTS XOkresy (
    OkresO smallint NOT NULL,
    DataOd datetime NOT NULL,
    DataDo datetime NOT NULL,
    Opis varchar(100) NULL,
    OperOtw varchar(30) NULL,
    DataOtw datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO)
);

CREATE TABLE IF NOT EXISTS XModuly (
    SymbolModulu varchar(20) NOT NULL,
    SymbolModuluNum int NULL,
    NrPrezentacji int NULL,
    Nazwa varchar(100) NULL,
    WersjaNumer1 int NULL,
    WersjaNumer2 int NULL,
    WersjaZnak char(1) NULL,
    DataAktual datetime NULL,
    PRIMARY KEY (SymbolModulu)
);

-- Kolejność kolumn ma znaczenie: XOkresyModuly.DajOkres czyta wynik "select *" według pozycji.
CREATE TABLE IF NOT EXISTS XOkresyModuly (
    SymbolModulu varchar(20) NOT NULL,
    OkresO smallint NOT NULL,
    Rok smallint NOT NULL,
    Mies smallint NOT NULL,
    Status varchar(1) NULL,
    OperOtw varchar(30) NULL,
    DataOtw datetime NULL,
    DataOstOper datetime NULL,
    OperZamkn varchar(30) NULL,
    DataZamkn datetime NULL,
    OperArch varchar(30) NULL,
    DataArch datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SymbolModulu, OkresO)
);

-- Bieżący okres firmy (CntrlXOkresy.okresFirmy), potrzebny każdemu zadaniu, które go czyta: rok
-- kalendarzowy dzisiejszej daty, dopisany tylko wtedy, gdy żaden okres tej daty nie obejmuje, z
-- kolejnym numerem (jak XOkresy.DajNastepnyNumer) i opisem jak przy zakładaniu okresu w pobieraniu
-- danych ("ROK rrrr"). Operator: login startu (010_uprawnienia.sql).
INSERT INTO XOkresy (OkresO, DataOd, DataDo, Opis, OperOtw, DataOtw, Oper, DataCzas)
SELECT (SELECT COALESCE(MAX(OkresO), 0) + 1 FROM XOkresy),
       MAKEDATE(YEAR(CURDATE()), 1),
       MAKEDATE(YEAR(CURDATE()) + 1, 1) - INTERVAL 1 DAY,
       CONCAT('ROK ', YEAR(CURDATE())),
       'INFRA', NOW(), 'INFRA', NOW()
FROM DUAL
WHERE NOT EXISTS (SELECT 1 FROM XOkresy WHERE DataOd <= CURDATE() AND DataDo >= CURDATE());
-- Okres modułu XAD (dane firmy: działalności PKD czytają kody roku okresu modułu) w okresie bieżącym, jak go otwiera
-- okno okresów przy dopisaniu okresu ("Okresy obrachunkowe" → Dopisz, CntrlOkresyObrachunkowe.OtworzOkres).
INSERT INTO XOkresyModuly (SymbolModulu, OkresO, Rok, Mies, Status, OperOtw, DataOtw, Oper, DataCzas)
SELECT 'XAD', o.OkresO, YEAR(o.DataOd), MONTH(o.DataOd), 'O', 'INFRA', NOW(), 'INFRA', NOW()
FROM XOkresy o
WHERE o.DataOd <= CURDATE() AND o.DataDo >= CURDATE()
  AND NOT EXISTS (SELECT 1 FROM XOkresyModuly m WHERE m.SymbolModulu = 'XAD' AND m.OkresO = o.OkresO);
-- Moduły, których modele struktur organizacyjnych pokazuje start (CntrlXSOUser.PokazModulyUzytkujace czyta ich
-- nazwy z XModuly); dane instalacji, których żadne okno nie pisze (okno okresów dopisuje tylko HB, WB, BLKB, PPK).
INSERT IGNORE INTO XModuly (SymbolModulu, Nazwa) VALUES
    ('NKP', 'INFRA - KADRY-PŁACE'), ('NEM', 'INFRA - emat'), ('NFK', 'INFRA - finansówka');
