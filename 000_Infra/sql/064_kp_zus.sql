-- Schemat części 003: e-ZLA - zwolnienia lekarskie pobrane z plików ZUS (CntrlImportZUS, klasy
-- Infra.KP.Dziedzinowa.EZLA.KPImportZLA i KPImportZLAUmowy; kolumny jak w DSImportZus.xsd) i umowy,
-- do których je przypisano, z kodami absencji do rejestracji (FrmEZLA_Kwalifikowanie).
CREATE TABLE IF NOT EXISTS KPImportZLA (
    Seria varchar(10) NOT NULL,
    Numer varchar(20) NOT NULL,
    Pesel varchar(11) NOT NULL,
    Imie varchar(30) NULL,
    Nazwisko varchar(60) NULL,
    Kodych varchar(5) NULL,
    Wskazanie varchar(1) NULL,
    DataUrodz datetime NULL,
    Kodch1 varchar(10) NULL,
    Kodch2 varchar(10) NULL,
    Kodch3 varchar(10) NULL,
    Kodch4 varchar(10) NULL,
    Pokrew varchar(1) NULL,
    DataWystawienia datetime NULL,
    OdDnia datetime NULL,
    DoDnia datetime NULL,
    SzpiOdDnia datetime NULL,
    NrLekarza varchar(20) NULL,
    NazwiskoLekarza varchar(60) NULL,
    ImieLekarza varchar(30) NULL,
    PrzychNazwa varchar(100) NULL,
    SzpiDoDnia datetime NULL,
    PrzychMiasto varchar(60) NULL,
    PrzychKodPoczt varchar(10) NULL,
    PrzychUlica varchar(60) NULL,
    PrzychNrDomu varchar(10) NULL,
    PrzychNrLokalu varchar(10) NULL,
    PlatnikNip varchar(13) NULL,
    PlatnikNazwa varchar(100) NULL,
    StatusZLA varchar(30) NULL,
    LiczbaDni int NULL,
    NazwiskoCzR varchar(60) NULL,
    ImieCzR varchar(30) NULL,
    DataUrodzCzR datetime NULL,
    NrEwid int NULL,
    NrBledu int NULL,
    TrescBledu varchar(200) NULL,
    OperPobiera varchar(30) NULL,
    DataPobrania datetime NULL,
    Zarejestrowany bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (Seria, Numer, Pesel)
);

CREATE TABLE IF NOT EXISTS KPImportZLAUmowy (
    Seria varchar(10) NOT NULL,
    Numer varchar(20) NOT NULL,
    Pesel varchar(11) NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    TypUmowy varchar(1) NULL,
    PodstDodat varchar(1) NULL,
    Zakonczona bit NULL,
    DataRejestracji datetime NULL,
    OperRejestruje varchar(30) NULL,
    KodAbsencjiLimit varchar(10) NULL,
    KodAbsNast varchar(10) NULL,
    KodAbsSzpitalLimit varchar(10) NULL,
    KodAbsSzpitalNast varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (Seria, Numer, Pesel, NrUmowy)
);

-- Wnioski urlopowe pobrane z serwera e-usługi (Infra.KP.Import.EInfra: CntrlEInfra, EInfraDane): numer
-- wniosku na serwerze, absencja (KPAbsenc), którą się stał, i status: P - czeka na akceptację,
-- A - zaakceptowany, O - odrzucony.
CREATE TABLE IF NOT EXISTS KPEUslugiWnioski (
    IdWniosku varchar(40) NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrEwid int NOT NULL,
    NrAbsencji int NOT NULL,
    Status char(1) NOT NULL,
    DataPobrania datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (IdWniosku)
);

-- Dokumenty zgłoszeniowe ZUS wysłane dla osoby (Infra.KP.Dziedzinowa.KPZUSDokZglosz; eksport ZUS CntrlExpZus):
-- formularz (ZIUA, ZCNA, ZSWA, ...), data dokumentu, osoba i członek rodziny (LpCzR, 0 - sama osoba), dane podane w zgłoszeniu.
CREATE TABLE IF NOT EXISTS KPZUSDokZglosz (
    SyForm varchar(10) NOT NULL,
    DataDok datetime NOT NULL,
    NrEwid int NOT NULL,
    LpCzR int NOT NULL,
    Pesel varchar(11) NULL,
    NIPZUS varchar(10) NULL,
    DokumentZUS varchar(30) NULL,
    NazwiskoZUS varchar(60) NULL,
    Imie1ZUS varchar(30) NULL,
    DataUrodz datetime NULL,
    KodPokrewZUS varchar(10) NULL,
    CzyUtrzymOsUbezp char(1) NULL,
    CzyWspolneGospDom char(1) NULL,
    KodStNiepelnospr char(1) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SyForm, DataDok, NrEwid, LpCzR)
);

-- Statystyki zatrudnienia (Infra.KP.Statystyki: CntrlKPStatystyki, klasy Dziedzinowa/KPSt*): stan na
-- dzień (KPStZatrD, naliczenie w KPStArchD) i stan miesiąca (KPStZatrS, naliczenie w KPStArchS,
-- LpNaliczenia = rok*100+miesiąc); przypisania umów do słowników modeli struktury (KPStZatrSoD/SoS).
-- StatusZatr P/U/T/S (pracownik, uczeń, tymczasowy, stażysta), StatusUmowy W ważna, Z zawieszona,
-- Etat "licznik/mianownik", EtatDec - ułamek, DniEtatoPrac - dni umowy w miesiącu.
CREATE TABLE IF NOT EXISTS KPStArchD (
    SySlow varchar(20) NOT NULL,
    DataStanu datetime NOT NULL,
    OkresO int NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SySlow, DataStanu)
);
CREATE TABLE IF NOT EXISTS KPStArchS (
    SySlow varchar(20) NOT NULL,
    LpNaliczenia int NOT NULL,
    Rok int NULL,
    Miesiac int NULL,
    OkresO int NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SySlow, LpNaliczenia)
);
CREATE TABLE IF NOT EXISTS KPStZatrD (
    SySlow varchar(20) NOT NULL,
    DataStanu datetime NOT NULL,
    NrEwid int NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    PodstDodat char(1) NULL,
    StatusZatr char(1) NULL,
    Plec char(1) NULL,
    Wiek int NULL,
    EmRen char(1) NULL,
    KodUmowy varchar(10) NULL,
    StatusUmowy char(1) NULL,
    KodZwoln varchar(10) NULL,
    KodZawiesz varchar(10) NULL,
    KodInwal varchar(10) NULL,
    KodWykszt varchar(60) NULL,
    KodWyksztGUS varchar(60) NULL,
    KodZawodu varchar(60) NULL,
    KodZawoduGUS varchar(60) NULL,
    Zaklad varchar(10) NULL,
    Komorka varchar(20) NULL,
    StanowPr varchar(20) NULL,
    RodzStanPr varchar(10) NULL,
    SysWynagr varchar(10) NULL,
    MiejsceWyplaty varchar(10) NULL,
    Etat varchar(10) NULL,
    EtatDec decimal(18,6) NULL,
    PRIMARY KEY (SySlow, DataStanu, NrEwid, TypUmowy, NrUmowy)
);
CREATE TABLE IF NOT EXISTS KPStZatrS (
    SySlow varchar(20) NOT NULL,
    LpNaliczenia int NOT NULL,
    NrEwid int NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    DataZmiany datetime NOT NULL,
    PodstDodat char(1) NULL,
    StatusZatr char(1) NULL,
    Plec char(1) NULL,
    Wiek int NULL,
    EmRen char(1) NULL,
    KodUmowy varchar(10) NULL,
    StatusUmowy char(1) NULL,
    KodZwoln varchar(10) NULL,
    KodZawiesz varchar(10) NULL,
    KodInwal varchar(10) NULL,
    KodWykszt varchar(60) NULL,
    KodWyksztGUS varchar(60) NULL,
    KodZawodu varchar(60) NULL,
    KodZawoduGUS varchar(60) NULL,
    Zaklad varchar(10) NULL,
    Komorka varchar(20) NULL,
    StanowPr varchar(20) NULL,
    RodzStanPr varchar(10) NULL,
    SysWynagr varchar(10) NULL,
    MiejsceWyplaty varchar(10) NULL,
    Etat varchar(10) NULL,
    DniEtatoPrac decimal(18,6) NULL,
    DniEtatoChoroby decimal(18,6) NULL,
    PRIMARY KEY (SySlow, LpNaliczenia, NrEwid, TypUmowy, NrUmowy, DataZmiany)
);
ALTER TABLE KPStZatrS ADD COLUMN IF NOT EXISTS DniEtatoChoroby decimal(18,6) NULL;
CREATE TABLE IF NOT EXISTS KPStZatrSoD (
    SySlow varchar(20) NOT NULL,
    DataStanu datetime NOT NULL,
    NrDef int NOT NULL,
    NrEwid int NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    SySlowElem varchar(60) NOT NULL,
    KodElem varchar(60) NULL,
    LpPrez int NULL,
    AdresPop varchar(200) NULL,
    PRIMARY KEY (SySlow, DataStanu, NrDef, NrEwid, TypUmowy, NrUmowy, SySlowElem)
);
CREATE TABLE IF NOT EXISTS KPStZatrSoS (
    SySlow varchar(20) NOT NULL,
    LpNaliczenia int NOT NULL,
    NrDef int NOT NULL,
    NrEwid int NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    DataZmiany datetime NOT NULL,
    SySlowElem varchar(60) NOT NULL,
    KodElem varchar(60) NULL,
    LpPrez int NULL,
    AdresPop varchar(200) NULL,
    PRIMARY KEY (SySlow, LpNaliczenia, NrDef, NrEwid, TypUmowy, NrUmowy, DataZmiany, SySlowElem)
);

-- Procedury naliczeń (wołane przez KPStatytykiProcedurySkladowane): umowy trwające w dniu / miesiącu
-- (KPKUPiC) z warunkami zatrudnienia obowiązującymi wtedy (ostatnia zmiana KPKHP), osoba z XKOP/KPKOP.
DELIMITER //
CREATE OR REPLACE PROCEDURE KPGenStanZatrData(pData datetime, pOper varchar(30))
BEGIN
    DELETE FROM KPStZatrD WHERE SySlow = 'XKP' AND DataStanu = pData;
    INSERT INTO KPStZatrD (SySlow, DataStanu, NrEwid, TypUmowy, NrUmowy, PodstDodat, StatusZatr, Plec, Wiek, EmRen,
        KodUmowy, StatusUmowy, KodZwoln, KodZawiesz, KodWykszt, KodZawodu, Zaklad, Komorka, StanowPr, SysWynagr,
        MiejsceWyplaty, Etat, EtatDec)
    SELECT 'XKP', pData, u.NrEwid, u.TypUmowy, u.NrUmowy, u.PodstDodat, IFNULL(NULLIF(u.StatusZatrudn, ''), 'P'), o.Plec,
        TIMESTAMPDIFF(YEAR, o.DataUrodz, pData), k.EmRen, IFNULL(h.KodUmowy, u.KodUmowy),
        IF(h.KodZawiesz IS NOT NULL AND h.DZawieszOd <= pData AND (h.DZawieszDo IS NULL OR h.DZawieszDo >= pData), 'Z', 'W'),
        h.KodZwoln, h.KodZawiesz, k.KodWykszt, k.KodZawoduWykon, h.Zaklad, h.Komorka, h.StanowPr, h.SysWynagr,
        h.MiejsceWypl, h.Etat,
        IFNULL(CAST(SUBSTRING_INDEX(h.Etat, '/', 1) AS DECIMAL(18,6)) / NULLIF(CAST(SUBSTRING_INDEX(h.Etat, '/', -1) AS DECIMAL(18,6)), 0), 0)
    FROM KPKUPiC u
    LEFT JOIN XKOP o ON o.SySlow = 'XKP' AND o.NrEwid = u.NrEwid
    LEFT JOIN KPKOP k ON k.SySlow = 'XKP' AND k.NrEwid = u.NrEwid
    LEFT JOIN KPKHP h ON h.NrEwid = u.NrEwid AND h.TypUmowy = u.TypUmowy AND h.NrUmowy = u.NrUmowy
        AND h.DataZmiany = (SELECT MAX(h2.DataZmiany) FROM KPKHP h2 WHERE h2.NrEwid = u.NrEwid AND h2.TypUmowy = u.TypUmowy
            AND h2.NrUmowy = u.NrUmowy AND h2.DataZmiany <= pData)
    WHERE u.DataUmowyOd <= pData AND (u.DataZakoncz IS NULL OR u.DataZakoncz >= pData)
        AND (u.DataUmowyDo IS NULL OR u.DataUmowyDo >= pData);
    DELETE FROM KPStArchD WHERE SySlow = 'XKP' AND DataStanu = pData;
    INSERT INTO KPStArchD (SySlow, DataStanu, OkresO, Oper, DataCzas)
    SELECT 'XKP', pData, (SELECT MIN(OkresO) FROM XOkresy WHERE DataOd <= pData AND DataDo >= pData), pOper, NOW(3);
END //
CREATE OR REPLACE PROCEDURE KPGenStanZatrMc(pLp int, pRok int, pMiesiac int, pOper varchar(30))
BEGIN
    DECLARE vOd datetime DEFAULT MAKEDATE(pRok, 1) + INTERVAL (pMiesiac - 1) MONTH;
    DECLARE vDo datetime DEFAULT LAST_DAY(MAKEDATE(pRok, 1) + INTERVAL (pMiesiac - 1) MONTH);
    DELETE FROM KPStZatrS WHERE SySlow = 'XKP' AND LpNaliczenia = pLp;
    INSERT INTO KPStZatrS (SySlow, LpNaliczenia, NrEwid, TypUmowy, NrUmowy, DataZmiany, PodstDodat, StatusZatr, Plec, Wiek,
        EmRen, KodUmowy, StatusUmowy, KodZwoln, KodZawiesz, KodInwal, KodWykszt, KodZawodu, Zaklad, Komorka, StanowPr, SysWynagr,
        MiejsceWyplaty, Etat, DniEtatoPrac)
    SELECT 'XKP', pLp, s.NrEwid, s.TypUmowy, s.NrUmowy, s.Od, s.PodstDodat, s.StatusZatr, s.Plec, TIMESTAMPDIFF(YEAR, s.DataUrodz, s.Od),
        s.EmRen, s.KodUmowy, IF(s.KodZawiesz IS NULL, 'W', 'Z'), s.KodZwoln, s.KodZawiesz, s.KodInwal, s.KodWykszt, s.KodZawodu, s.Zaklad,
        s.Komorka, s.StanowPr, s.SysWynagr, s.MiejsceWypl, IFNULL(s.Etat, '000/001'), DATEDIFF(s.Do, s.Od) + 1
    FROM (
        SELECT u.NrEwid, u.TypUmowy, u.NrUmowy, u.PodstDodat, IFNULL(NULLIF(u.StatusZatrudn, ''), 'P') AS StatusZatr, o.Plec, o.DataUrodz,
            k.EmRen, k.KodWykszt, k.KodZawoduWykon AS KodZawodu, IFNULL(h.KodUmowy, u.KodUmowy) AS KodUmowy, h.KodZwoln, h.KodZawiesz,
            h.Zaklad, h.Komorka, h.StanowPr, h.SysWynagr, h.MiejsceWypl, h.Etat,
            (SELECT i.StopNiepelnospr FROM KPKOPInwal i WHERE i.NrEwid = u.NrEwid AND i.DataPrzyznania <= vDo
                AND (i.DataWaznosci IS NULL OR i.DataWaznosci >= vOd) ORDER BY i.DataPrzyznania DESC LIMIT 1) AS KodInwal,
            GREATEST(vOd, u.DataUmowyOd, IFNULL(h.DataZmiany, vOd)) AS Od,
            LEAST(vDo, IFNULL(u.DataZakoncz, vDo), IFNULL(u.DataUmowyDo, vDo),
                IFNULL((SELECT MIN(h3.DataZmiany) FROM KPKHP h3 WHERE h3.NrEwid = u.NrEwid AND h3.TypUmowy = u.TypUmowy
                    AND h3.NrUmowy = u.NrUmowy AND h3.DataZmiany > h.DataZmiany) - INTERVAL 1 DAY, vDo)) AS Do
        FROM KPKUPiC u
        LEFT JOIN XKOP o ON o.SySlow = 'XKP' AND o.NrEwid = u.NrEwid
        LEFT JOIN KPKOP k ON k.SySlow = 'XKP' AND k.NrEwid = u.NrEwid
        LEFT JOIN KPKHP h ON h.NrEwid = u.NrEwid AND h.TypUmowy = u.TypUmowy AND h.NrUmowy = u.NrUmowy AND h.DataZmiany <= vDo
        WHERE u.DataUmowyOd <= vDo AND (u.DataZakoncz IS NULL OR u.DataZakoncz >= vOd) AND (u.DataUmowyDo IS NULL OR u.DataUmowyDo >= vOd)
    ) s
    WHERE s.Do >= s.Od;
    DELETE FROM KPStArchS WHERE SySlow = 'XKP' AND LpNaliczenia = pLp;
    INSERT INTO KPStArchS (SySlow, LpNaliczenia, Rok, Miesiac, OkresO, Oper, DataCzas)
    SELECT 'XKP', pLp, pRok, pMiesiac, (SELECT MIN(OkresO) FROM XOkresy WHERE DataOd <= vDo AND DataDo >= vDo), pOper, NOW(3);
END //
-- Kod elementu słownika segmentu, do którego należy umowa stanu: zakład, komórka, stanowisko i system płacy ze stanu,
-- inne słowniki z ostatniej zmiany KPKUPiCSlowSO okresu do daty.
CREATE OR REPLACE FUNCTION KPKodSOStanu(pSegm varchar(60), pZaklad varchar(10), pKomorka varchar(20), pStanow varchar(20), pSysW varchar(10),
    pNrEwid int, pTypUmowy char(1), pNrUmowy varchar(20), pOkresO int, pData datetime) RETURNS varchar(60) READS SQL DATA
BEGIN
    RETURN CASE pSegm WHEN 'XSZ' THEN pZaklad WHEN 'XSK' THEN pKomorka WHEN 'XSS' THEN pStanow WHEN 'XSW' THEN pSysW
        ELSE (SELECT s.KodSO FROM KPKUPiCSlowSO s WHERE s.NrEwid = pNrEwid AND s.TypUmowy = pTypUmowy AND s.NrUmowy = pNrUmowy
            AND s.OkresO = pOkresO AND s.SySlow = pSegm AND s.DataZmiany <= pData ORDER BY s.DataZmiany DESC LIMIT 1) END;
END //
-- Przypisania umów stanu do węzłów modelu struktury NrDef (XSODef, korzeń z pustym AdresPop, dziecko pod pasującym
-- rodzicem; kod umowy w słowniku węzła z KPKodSOStanu).
CREATE OR REPLACE PROCEDURE KPGenStanSOData(pData datetime, pNrDef int, pOkresO int)
BEGIN
    DELETE FROM KPStZatrSoD WHERE SySlow = 'XKP' AND DataStanu = pData AND NrDef = pNrDef;
    INSERT INTO KPStZatrSoD (SySlow, DataStanu, NrDef, NrEwid, TypUmowy, NrUmowy, SySlowElem, KodElem, LpPrez, AdresPop)
    WITH RECURSIVE w AS (
        SELECT z.NrEwid, z.TypUmowy, z.NrUmowy, d.SySlowSegm, d.KodElem, d.LpPrez, CAST('' AS CHAR(200)) AS AdresPop
        FROM KPStZatrD z JOIN XSODef d ON d.OkresO = pOkresO AND d.NrDef = pNrDef AND IFNULL(d.AdresPop, '') = ''
        WHERE z.SySlow = 'XKP' AND z.DataStanu = pData AND d.KodElem = KPKodSOStanu(d.SySlowSegm, z.Zaklad, z.Komorka, z.StanowPr, z.SysWynagr, z.NrEwid, z.TypUmowy, z.NrUmowy, pOkresO, pData)
        UNION ALL
        SELECT z.NrEwid, z.TypUmowy, z.NrUmowy, d.SySlowSegm, d.KodElem, d.LpPrez, d.AdresPop
        FROM w JOIN KPStZatrD z ON z.SySlow = 'XKP' AND z.DataStanu = pData AND z.NrEwid = w.NrEwid AND z.TypUmowy = w.TypUmowy
            AND z.NrUmowy = w.NrUmowy
        JOIN XSODef d ON d.OkresO = pOkresO AND d.NrDef = pNrDef AND d.AdresPop = CONCAT(w.AdresPop, w.SySlowSegm, RPAD(w.KodElem, 7, ' '))
        WHERE d.KodElem = KPKodSOStanu(d.SySlowSegm, z.Zaklad, z.Komorka, z.StanowPr, z.SysWynagr, z.NrEwid, z.TypUmowy, z.NrUmowy, pOkresO, pData)
    )
    SELECT 'XKP', pData, pNrDef, NrEwid, TypUmowy, NrUmowy, SySlowSegm, KodElem, LpPrez, AdresPop FROM w;
END //
CREATE OR REPLACE PROCEDURE KPGenStanSOMc(pLp int, pRok int, pMiesiac int, pNrDef int, pOkresO int)
BEGIN
    DECLARE vDo datetime DEFAULT LAST_DAY(MAKEDATE(pRok, 1) + INTERVAL (pMiesiac - 1) MONTH);
    DELETE FROM KPStZatrSoS WHERE SySlow = 'XKP' AND LpNaliczenia = pLp AND NrDef = pNrDef;
    INSERT INTO KPStZatrSoS (SySlow, LpNaliczenia, NrDef, NrEwid, TypUmowy, NrUmowy, DataZmiany, SySlowElem, KodElem, LpPrez, AdresPop)
    WITH RECURSIVE w AS (
        SELECT z.NrEwid, z.TypUmowy, z.NrUmowy, z.DataZmiany, d.SySlowSegm, d.KodElem, d.LpPrez, CAST('' AS CHAR(200)) AS AdresPop
        FROM KPStZatrS z JOIN XSODef d ON d.OkresO = pOkresO AND d.NrDef = pNrDef AND IFNULL(d.AdresPop, '') = ''
        WHERE z.SySlow = 'XKP' AND z.LpNaliczenia = pLp AND d.KodElem = KPKodSOStanu(d.SySlowSegm, z.Zaklad, z.Komorka, z.StanowPr, z.SysWynagr, z.NrEwid, z.TypUmowy, z.NrUmowy, pOkresO, vDo)
        UNION ALL
        SELECT z.NrEwid, z.TypUmowy, z.NrUmowy, z.DataZmiany, d.SySlowSegm, d.KodElem, d.LpPrez, d.AdresPop
        FROM w JOIN KPStZatrS z ON z.SySlow = 'XKP' AND z.LpNaliczenia = pLp AND z.NrEwid = w.NrEwid AND z.TypUmowy = w.TypUmowy
            AND z.NrUmowy = w.NrUmowy AND z.DataZmiany = w.DataZmiany
        JOIN XSODef d ON d.OkresO = pOkresO AND d.NrDef = pNrDef AND d.AdresPop = CONCAT(w.AdresPop, w.SySlowSegm, RPAD(w.KodElem, 7, ' '))
        WHERE d.KodElem = KPKodSOStanu(d.SySlowSegm, z.Zaklad, z.Komorka, z.StanowPr, z.SysWynagr, z.NrEwid, z.TypUmowy, z.NrUmowy, pOkresO, vDo)
    )
    SELECT 'XKP', pLp, pNrDef, NrEwid, TypUmowy, NrUmowy, DataZmiany, SySlowSegm, KodElem, LpPrez, AdresPop FROM w;
END //
DELIMITER ;
-- Dokumenty obce do dekretacji w FK (XIDokDoD; czyta je eksport listy płac do księgi CntrlSAP, pola Info
-- czyta też ExternalAccount): pozycje dokumentu rodzaju/systemu o numerze w roku, z kontami Wn/Ma w Info5/Info6.
CREATE TABLE IF NOT EXISTS XIDokDod (
    Rok smallint NOT NULL,
    RodzajDokumentow char(1) NOT NULL,
    NrSystemu char(1) NOT NULL,
    NrDokumentu varchar(20) NOT NULL,
    Lp int NOT NULL,
    KluczGlowny varchar(20) NOT NULL DEFAULT '',
    Analityka varchar(20) NOT NULL DEFAULT '',
    CzyZaksFK bit NOT NULL DEFAULT 0,
    Tresc varchar(80) NOT NULL DEFAULT '',
    KwotaBrutto decimal(15,2) NULL,
    Info1 varchar(60) NOT NULL DEFAULT '',
    Info2 varchar(60) NOT NULL DEFAULT '',
    Info3 varchar(60) NOT NULL DEFAULT '',
    Info4 varchar(60) NOT NULL DEFAULT '',
    Info5 varchar(60) NOT NULL DEFAULT '',
    Info6 varchar(60) NOT NULL DEFAULT '',
    Oper varchar(20) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (Rok, RodzajDokumentow, NrSystemu, NrDokumentu, Lp)
);
-- Raport zarządzania kontami pracowników na serwerze e-usług (KPEUslugiRaport; CntrlKooperacja): komu
-- założono konto (akcja 'U', z hasłem startowym i adresem strony) albo je skasowano ('K').
CREATE TABLE IF NOT EXISTS KPEUslugiRaport (
    NrRaportu int NOT NULL,
    NrEwid int NOT NULL,
    HasloStartowe varchar(40) NULL,
    Akcja1 char(1) NOT NULL,
    DataAkcji datetime NOT NULL,
    Url varchar(255) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrRaportu)
);
-- Tłumaczenia treści pytań (warunków) raportów o zatrudnionych na języki wydruku (KPRaportyDefPytaniaJez;
-- WarunkiWydruku.DajOpisWarunkow): pusta treść - zostaje polska nazwa pytania.
CREATE TABLE IF NOT EXISTS KPRaportyDefPytaniaJez (
    SyJezyka varchar(3) NOT NULL,
    NrPytania int NOT NULL,
    TrescPytania varchar(200) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SyJezyka, NrPytania)
);

-- Tłumaczenia tytułów raportów o zatrudnionych (R1, R2, R3 z KPRaportyTytuly) na języki wydruku
-- (KPRaportyTytulyJez; RptRaportyWydruk, zakładka FrmTlumaczTytuly): pusty tytuł - zostaje polski.
CREATE TABLE IF NOT EXISTS KPRaportyTytulyJez (
    SyJezyka varchar(3) NOT NULL,
    SyRaportu varchar(10) NOT NULL,
    NrRaportu int NOT NULL,
    TytulRaportu varchar(200) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SyJezyka, SyRaportu, NrRaportu)
);

-- Tłumaczenia opisów (nagłówków) kolumn raportów o zatrudnionych (KPRaportyDefKolumnyJez; RptRaportyWydruk,
-- zakładka FrmTlumaczKolumny): pusty opis - zostaje polski.
CREATE TABLE IF NOT EXISTS KPRaportyDefKolumnyJez (
    SyJezyka varchar(3) NOT NULL,
    SyKolumny varchar(10) NOT NULL,
    OpisKolumny varchar(100) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SyJezyka, SyKolumny)
);

-- Pytania (warunki) raportów o zatrudnionych, które tłumaczy zakładka FrmTlumaczPytania: numer pytania
-- (klucze R1_n, R2_n, R3_n odpowiedzi w WarunkiWydruku) i jego polska nazwa z opisu warunków wydruku.
CREATE TABLE IF NOT EXISTS KPRaportyDefPytania (
    NrPytania int NOT NULL,
    SyRaportu varchar(10) NOT NULL,
    TrescPytania varchar(200) NULL,
    PRIMARY KEY (NrPytania)
);
INSERT INTO KPRaportyDefPytania (NrPytania, SyRaportu, TrescPytania)
SELECT p.NrPytania, p.SyRaportu, p.TrescPytania FROM (
    SELECT 1 AS NrPytania, 'R1' AS SyRaportu, 'Imię' AS TrescPytania
    UNION ALL SELECT 2, 'R1', 'Płeć' UNION ALL SELECT 3, 'R1', 'Data urodzenia' UNION ALL SELECT 4, 'R1', 'Wiek'
    UNION ALL SELECT 5, 'R1', 'Dokument tożsamości' UNION ALL SELECT 6, 'R1', 'Kod wykształcenia'
    UNION ALL SELECT 7, 'R1', 'Ukończona szkoła' UNION ALL SELECT 8, 'R1', 'Zna język obcy'
    UNION ALL SELECT 9, 'R1', 'Stopień znajomości języka' UNION ALL SELECT 10, 'R1', 'Zawód wykonywany'
    UNION ALL SELECT 11, 'R1', 'Zawód wyuczony' UNION ALL SELECT 12, 'R1', 'Uprawnienia zawodowe'
    UNION ALL SELECT 13, 'R1', 'Uprawnienia zaw. ważne' UNION ALL SELECT 14, 'R1', 'Kurs' UNION ALL SELECT 15, 'R1', 'Kurs ważny'
    UNION ALL SELECT 16, 'R1', 'Stopień niepełnosprawności' UNION ALL SELECT 17, 'R1', 'Orzeczenie niep. ważne'
    UNION ALL SELECT 18, 'R1', 'Status emeryty rencisty' UNION ALL SELECT 20, 'R1', 'Stopień pokrewieństwa członka rodziny'
    UNION ALL SELECT 101, 'R2', 'Kody umów' UNION ALL SELECT 102, 'R2', 'Umowa ważna w dniu'
    UNION ALL SELECT 103, 'R2', 'Umowy przeterminowane' UNION ALL SELECT 104, 'R2', 'Umowy zawieszone'
    UNION ALL SELECT 105, 'R2', 'Badanie' UNION ALL SELECT 106, 'R2', 'Badanie ważne w dniu' UNION ALL SELECT 107, 'R2', 'Szkolenie BHP'
    UNION ALL SELECT 108, 'R2', 'Szkolenie BHP przeterminowane w dniu' UNION ALL SELECT 109, 'R2', 'Pracuje wg. kalendarza'
    UNION ALL SELECT 110, 'R2', 'Nagroda' UNION ALL SELECT 111, 'R2', 'Nagroda przyznana w okresie' UNION ALL SELECT 112, 'R2', 'Kara'
    UNION ALL SELECT 113, 'R2', 'Kara udzielona w okresie' UNION ALL SELECT 114, 'R2', 'Kod NFZ'
    UNION ALL SELECT 115, 'R2', 'Umowy zakończone' UNION ALL SELECT 116, 'R2', 'Umowy rozpoczęte'
    UNION ALL SELECT 117, 'R2', 'Kod ubezpieczenia ZUS' UNION ALL SELECT 118, 'R2', 'Brak daty wyrejestrowania z ZUS'
    UNION ALL SELECT 119, 'R2', 'Wybrane składniki płac' UNION ALL SELECT 120, 'R2', 'Data zmiany płac'
    UNION ALL SELECT 123, 'R2', 'Kod warunków szczególnych' UNION ALL SELECT 124, 'R2', 'Okres pracy w warunkach szczególnych'
    UNION ALL SELECT 201, 'R3', 'Rodzaj stażu pracy' UNION ALL SELECT 202, 'R3', 'Przedział lat pracy'
    UNION ALL SELECT 203, 'R3', 'Przedział dat zmiany wymiaru' UNION ALL SELECT 204, 'R3', 'Przedział dat 1 zatr. u obecnego pracodawcy'
) p WHERE NOT EXISTS (SELECT 1 FROM KPRaportyDefPytania d WHERE d.NrPytania = p.NrPytania);

-- Schematy dekretacji list płac do FK (KPFK_Schematy): obiekty dekretacji okresu i rejestru list płac przepisane
-- po każdej ich zmianie (CntrlKP_FK_Obiekty_Dekretacji.KPFK_Schematy_Dopisz): klucz zaliczania, konta Wn/Ma albo
-- wzorzec konta rozdzielnika kosztów, rejestr FK.
CREATE TABLE IF NOT EXISTS KPFK_Schematy (
    OkresO smallint NOT NULL,
    RejestrLP char(1) NOT NULL,
    NrKolejny int NOT NULL,
    KodKlucza varchar(10) NULL,
    SumujSkladniki bit NULL,
    SumujOsoby bit NULL,
    KontoFKWn varchar(60) NULL,
    KontoFKMa varchar(60) NULL,
    RozdzielnikKosztow bit NULL,
    KontoKosztowWNWzor varchar(60) NULL,
    SyRejestru varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, RejestrLP, NrKolejny)
);

-- Parametr modułu KP, który okno obiektu dekretacji czyta zawsze (FrmKP_FK_Obiekty_DekretacjiKPDM:
-- KPParGlob.DajObiekt(0, "GFCzyFKSQL").tekstParam): wartość neutralna - bez FK na SQL (konta wpisywane tekstem).
INSERT INTO KPParGlob (OkresO, SyParam, Typ, NaParam, SyGrupy, NaGrupy, TekstParam, DodOpisParam, TabelaListaWartosci, Status, Aktywna)
SELECT 0, 'GFCzyFKSQL', 'S', 'Moduł FK na SQL (TAK - konta z planu kont FK)', 'FK', 'Księgowanie', 'NIE', '', '', '1', 1
WHERE NOT EXISTS (SELECT 1 FROM KPParGlob g WHERE g.OkresO = 0 AND g.SyParam = 'GFCzyFKSQL');
-- Folder zapisu formularzy KEDU i nazwa skrócona płatnika (bazy formularzy ZUS czytają DIR_PP i NaSkrZUSPP; okno
-- parametrów tylko zmienia istniejące wiersze).
INSERT INTO KPParGlob (OkresO, SyParam, Typ, NaParam, SyGrupy, NaGrupy, TekstParam, DodOpisParam, TabelaListaWartosci, Status, Aktywna)
SELECT 0, p.SyParam, 'C', p.NaParam, 'CF2ZUS', 'Połączenie z programem ZUS', '', '', '', '1', 1 FROM (
    SELECT 'DIR_PP' AS SyParam, 'Folder zapisu formularzy ZUS (KEDU)' AS NaParam
    UNION ALL SELECT 'NaSkrZUSPP', 'Nazwa skrócona płatnika składek ZUS'
) p WHERE NOT EXISTS (SELECT 1 FROM KPParGlob g WHERE g.OkresO = 0 AND g.SyParam = p.SyParam);

-- Limity zatrudnienia osób niepełnosprawnych miesiąca (klasa KPLimityZUSNiepelnosp): raport RCA od wersji KEDU 4
-- czyta wiersz miesiąca (RokMiesiac = rok*100+miesiąc) przed ustaleniem zwolnienia z ubezpieczenia zdrowotnego.
CREATE TABLE IF NOT EXISTS KPLimityZUSNiepelnosp (
    RokMiesiac int NOT NULL,
    StanZatrAllEtatyMcLimit decimal(10,3) NULL,
    StanZatrAllEtatyMcReal decimal(10,3) NULL,
    StanZatrInwalEtatyMcReal decimal(10,3) NULL,
    WskZatrInwalMcLimit decimal(5,2) NULL,
    WskZatrInwalMcReal decimal(5,2) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (RokMiesiac)
);
