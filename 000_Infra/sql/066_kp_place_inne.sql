-- Tabele pozostałych płacowych folderów części 003_Infra (raporty płacowe R4); kolumny i typy z
-- zapytań kodu, parametrów (DbType) i odczytów wierszy.

-- Definicje raportów (KPRaportyTytuly): symbol raportu (R4 - raporty płacowe), numer kolejny,
-- tytuł; Blokada - raport zablokowany (nie do usunięcia), Prywatny - tylko autora.
CREATE TABLE IF NOT EXISTS KPRaportyTytuly (
    SyRaportu varchar(10) NOT NULL,
    NrRaportu int NOT NULL,
    TytulRaportu varchar(200) NULL,
    Blokada bit NULL,
    Prywatny bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SyRaportu, NrRaportu)
);

-- Kolumny raportu (KPRaportyKolumny): rodzaj kolumny (SyKolumny z KPRaportyDefKolumny), jej opis
-- (kod składnika, kod klucza, tekst albo wyrażenie z K1..Kn) i nagłówek wydruku.
CREATE TABLE IF NOT EXISTS KPRaportyKolumny (
    SyRaportu varchar(10) NOT NULL,
    NrRaportu int NOT NULL,
    LpKolumny smallint NOT NULL,
    SyKolumny varchar(10) NULL,
    OpisKolumny varchar(500) NULL,
    OpisNaglowek varchar(100) NULL,
    PRIMARY KEY (SyRaportu, NrRaportu, LpKolumny)
);

-- Rodzaje kolumn dozwolone w raportach danego symbolu (KPRaportyDefKolumny).
CREATE TABLE IF NOT EXISTS KPRaportyDefKolumny (
    SyRaportu varchar(10) NOT NULL,
    SyKolumny varchar(10) NOT NULL,
    OpisKolumny varchar(100) NULL,
    PRIMARY KEY (SyRaportu, SyKolumny)
);

-- Rodzaje kolumn raportów płacowych R4 (CntrlRaportyPlacowe.DajDaneDoWydruku): S - składnik płacowy,
-- K - klucz zaliczania składników, E - wymiar etatu, T - tekst, O - wyrażenie z kolumn K1..Kn.
INSERT INTO KPRaportyDefKolumny (SyRaportu, SyKolumny, OpisKolumny)
SELECT 'R4', p.SyKolumny, p.OpisKolumny FROM (
    SELECT 'S' AS SyKolumny, 'Składnik płacowy' AS OpisKolumny
    UNION ALL SELECT 'K', 'Klucz zaliczania składników'
    UNION ALL SELECT 'E', 'Wymiar etatu'
    UNION ALL SELECT 'T', 'Tekst'
    UNION ALL SELECT 'O', 'Wyrażenie z kolumn (K1, K2, ...)'
) p WHERE NOT EXISTS (SELECT 1 FROM KPRaportyDefKolumny d WHERE d.SyRaportu = 'R4' AND d.SyKolumny = p.SyKolumny);

-- Parametr modułu KP, który eksport PFRON InfDP/WnD czyta (CntrlFormularz: KPParGlob.DajWartosc("SOD_NrPFRON")):
-- numer PFRON pracodawcy, pusty do wpisania w oknie "Parametry modułu INFRA KADRY-PŁACE".
INSERT INTO KPParGlob (OkresO, SyParam, Typ, NaParam, SyGrupy, NaGrupy, TekstParam, DodOpisParam, TabelaListaWartosci, Status, Aktywna)
SELECT 0, 'SOD_NrPFRON', 'S', 'Numer PFRON pracodawcy', 'SOD', 'PFRON', '', '', '', '1', 1
WHERE NOT EXISTS (SELECT 1 FROM KPParGlob g WHERE g.OkresO = 0 AND g.SyParam = 'SOD_NrPFRON');
-- Parametr modułu KP, który eksport przelewów listy płac do pliku home bankingu czyta (CntrlListaPlac.KPLP_Przelew_EksportHB
-- i programy VIDEOTEL/PLI/BZWBK: KPParGlob.DajObiekt(0, "Dir_HB_TXT").tekstParam): folder plików, pusty do wpisania w oknie parametrów.
INSERT INTO KPParGlob (OkresO, SyParam, Typ, NaParam, SyGrupy, NaGrupy, TekstParam, DodOpisParam, TabelaListaWartosci, Status, Aktywna)
SELECT 0, 'Dir_HB_TXT', 'C', 'Folder plików przelewów home bankingu', 'HB', 'Home banking', '', '', '', '1', 1
WHERE NOT EXISTS (SELECT 1 FROM KPParGlob g WHERE g.OkresO = 0 AND g.SyParam = 'Dir_HB_TXT');
