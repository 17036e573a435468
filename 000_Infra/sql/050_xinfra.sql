-- Słowniki XInfra (część 005_InfraXInfra): podział administracyjny (XSlWoj, XSlPow, XSlGmin,
-- XSlMiast), banki (XSlBank), parametry globalne (XParGlob), cechy firmy (XFirmaCechy) i składniki
-- płac (XSlSkPl), państwa (XPanstwa) i waluty (XWykazWalut), nagłówki obiektów ewidencyjnych (XNagObEw),
-- zlecenia produkcyjne (XSZlec) z normami materiałowymi (XSZlecMat) i kartoteką materiałów EMKAIM,
-- z której normy czytają nazwę i jednostkę materiału, zakłady (XZaklady).
-- Kolumny i typy z zapytań, parametrów (DbType) i odczytów wierszy w 005_InfraXInfra/src
-- (XSlWoj.cs, XSlPow.cs, XSlGmin.cs, XSlMiast.cs, XSlBank.cs, XParGlob.cs, XFirmaCechy.cs, XSlSkPl.cs, XPanstwa.cs, XWykazWalut.cs, XNagObEw.cs, Order2.cs (XSZlec), XSZlecMat.cs, XZaklady.cs) oraz
-- z instalacji danych 001_DaneInstallWS (insert into XSlWoj / XSlPow / XPanstwa / XWykazWalut).

CREATE TABLE IF NOT EXISTS XSlWoj (
    SyWoj varchar(2) NOT NULL,
    KodGus varchar(7) NULL,
    NWojew varchar(60) NULL,
    Status varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SyWoj)
);

CREATE TABLE IF NOT EXISTS XSlPow (
    LpPow smallint NOT NULL,
    SyWoj varchar(2) NULL,
    KodGus varchar(7) NULL,
    NPowiat varchar(60) NULL,
    Status varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (LpPow)
);

CREATE TABLE IF NOT EXISTS XSlGmin (
    LpGmina smallint NOT NULL,
    NGmina varchar(60) NULL,
    Status varchar(10) NULL,
    LpPow smallint NULL,
    KodGus varchar(7) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (LpGmina)
);

CREATE TABLE IF NOT EXISTS XSlMiast (
    NrMiasta smallint NOT NULL,
    NMiasta varchar(60) NULL,
    LpGmina smallint NULL,
    NazwaKlucz varchar(60) NULL,
    SyKraj varchar(3) NULL,
    KomentarzKodPoczt varchar(60) NULL,
    KomentarzSyWoj varchar(2) NULL,
    MiastoWies char(1) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrMiasta)
);

CREATE TABLE IF NOT EXISTS XSlBank (
    NrBanku varchar(20) NOT NULL,
    SyKraj varchar(3) NULL,
    NzBank1 varchar(60) NULL,
    NzBank2 varchar(60) NULL,
    NazwaSkr varchar(35) NULL,
    WzorKonta varchar(40) NULL,
    KodSwift varchar(11) NULL,
    KodPoczt varchar(10) NULL,
    NrMiasta smallint NULL,
    Ulica varchar(60) NULL,
    NrDomu varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrBanku)
);

CREATE TABLE IF NOT EXISTS XParGlob (
    OkresO smallint NOT NULL,
    SyParam varchar(20) NOT NULL,
    Typ char(1) NULL,
    NaParam varchar(100) NULL,
    SyGrupy varchar(20) NULL,
    NaGrupy varchar(100) NULL,
    TekstParam varchar(500) NULL,
    DodOpisParam varchar(500) NULL,
    TabelaListaWartosci varchar(200) NULL,
    Status varchar(10) NULL,
    Aktywna bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SyParam)
);

CREATE TABLE IF NOT EXISTS XFirmaCechy (
    OkresO smallint NOT NULL,
    SySlow varchar(5) NOT NULL,
    SyPodm varchar(5) NOT NULL,
    DataObowOd datetime NULL,
    SyKraj varchar(3) NULL,
    NaSkrFirmy varchar(35) NULL,
    NaFirmy1 varchar(60) NULL,
    NaFirmy2 varchar(60) NULL,
    NaFirmy3 varchar(60) NULL,
    NaFirmy4 varchar(60) NULL,
    IdPocztaMiejsc smallint NULL,
    KodPoczt varchar(10) NULL,
    IdMiejscowosc smallint NULL,
    Ulica varchar(60) NULL,
    NrDomu varchar(10) NULL,
    NrLokalu varchar(10) NULL,
    SyFormyPraw varchar(5) NULL,
    PlaciVAT bit NULL,
    NIP varchar(20) NULL,
    NIPKlucz varchar(20) NULL,
    NIPUE varchar(20) NULL,
    PESEL varchar(11) NULL,
    Regon varchar(14) NULL,
    Regon2 varchar(14) NULL,
    Regon3 varchar(14) NULL,
    SyWaluty varchar(3) NULL,
    DataRozpDzial datetime NULL,
    OrganRejestr varchar(100) NULL,
    DokRejestr varchar(100) NULL,
    OpisFirmy1 varchar(100) NULL,
    OpisFirmy2 varchar(100) NULL,
    OperOtw varchar(30) NULL,
    DataOtw datetime NULL,
    Aktywny bit NULL,
    Status varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SySlow, SyPodm)
);

CREATE TABLE IF NOT EXISTS XSlSkPl (
    KodSkl varchar(10) NOT NULL,
    SySlowSkPl char(1) NULL,
    NazwaSkr varchar(60) NULL,
    NazwaDoPaska varchar(60) NULL,
    RodzajMiaryEw char(1) NULL,
    TypSkPl varchar(60) NULL,
    Kod1 char(1) NULL,
    DrukAngaz bit NULL,
    WylacznoscKadr bit NULL,
    PisacSlownie bit NULL,
    SyWaluty varchar(60) NULL,
    KolejnoscOblicz int NULL,
    KolejnoscPotrac int NULL,
    KolumnaPaska char(1) NULL,
    SposKorektyTerU char(1) NULL,
    Cykl char(1) NULL,
    ZaliczacSwieta bit NULL,
    ZawieszaUmowe bit NULL,
    ObnizaWymCzP bit NULL,
    MetodaZaokr char(1) NULL,
    Dokladnosc decimal(18,4) NULL,
    NrTablicyKP int NULL,
    KodZusP varchar(60) NULL,
    KodZusPKorekta varchar(60) NULL,
    KodZusP3 varchar(60) NULL,
    KodPrzych varchar(60) NULL,
    Oper varchar(60) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (KodSkl)
);
-- Składniki wypłaty, które obliczenie listy zapisuje (netto X1N, gotówka X2G, przelew X3P): sumy pasków (RptPaski)
-- liczą tylko składniki z rodzajem miary ewidencji innym niż procent (W - wartość).
INSERT IGNORE INTO XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, NazwaDoPaska, RodzajMiaryEw) VALUES
    ('X1N', 'S', 'Do wypłaty', 'Do wypłaty', 'W'), ('X2G', 'S', 'Gotówka', 'Gotówka', 'W'), ('X3P', 'S', 'Przelew', 'Przelew', 'W');

-- XPanstwa: created in 020_genersql.sql.

-- XWykazWalut: created in 020_genersql.sql.

CREATE TABLE IF NOT EXISTS XNagObEw (
    SySlow varchar(20) NOT NULL,
    Kategoria char(1) NULL,
    CechaKat varchar(1) NULL,
    LpPrezentacji smallint NULL,
    NzSlow varchar(100) NULL,
    KlasaDanych varchar(100) NULL,
    NzKlasyDanych varchar(100) NULL,
    TypSymb char(1) NULL,
    DlSymbInst smallint NULL,
    DlSymbUzyt smallint NULL,
    CzySymbWgStrukt bit NULL,
    Opis varchar(500) NULL,
    ZakresOd varchar(40) NULL,
    ZakresDo varchar(40) NULL,
    NrAuto bit NULL,
    PodzOkresy bit NULL,
    Tabela varchar(60) NULL,
    SymbolModulu varchar(20) NULL,
    Akceptacja bit NULL,
    OperA varchar(30) NULL,
    DataCzasA datetime NULL,
    Obraz varchar(100) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    KonstrukcjaWykazu varchar(1) NULL,
    UdostepnioneFK bit NULL,
    PRIMARY KEY (SySlow)
);
-- CechaKat and KonstrukcjaWykazu: the headers window stores ' ' when a header has none, and XNagObEw reads
-- their first character back; SQL Server keeps the space in char(1), MariaDB's char drops it, varchar keeps it.
ALTER TABLE XNagObEw MODIFY COLUMN CechaKat varchar(1) NULL, MODIFY COLUMN KonstrukcjaWykazu varchar(1) NULL;

CREATE TABLE IF NOT EXISTS XSZlec (
    OkresO smallint NOT NULL,
    SyZlec varchar(30) NOT NULL,
    SySlow varchar(20) NULL,
    SyZak varchar(20) NULL,
    NaZlec varchar(100) NULL,
    SyGrZlec varchar(20) NULL,
    SyStan varchar(20) NULL,
    DzOtw datetime NULL,
    DzZam datetime NULL,
    DzTerminWyk datetime NULL,
    Dawca bit NULL,
    SySlowKth varchar(20) NULL,
    SyKth varchar(20) NULL,
    Opis varchar(500) NULL,
    Status varchar(10) NULL,
    OperOtw varchar(30) NULL,
    DataOtw datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SyZlec)
);

CREATE TABLE IF NOT EXISTS XSZlecMat (
    OkresO smallint NOT NULL,
    SyZlec varchar(30) NOT NULL,
    SyMat varchar(30) NOT NULL,
    NormaIlo decimal(12,3) NULL,
    NormaWar decimal(12,2) NULL,
    Opis varchar(500) NULL,
    Status varchar(10) NULL,
    Aktywny bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SyZlec, SyMat)
);

CREATE TABLE IF NOT EXISTS EMKAIM (
    OkresO smallint NOT NULL,
    SyMat varchar(30) NOT NULL,
    NaMat varchar(100) NULL,
    SyJeMi varchar(10) NULL,
    PRIMARY KEY (OkresO, SyMat)
);

CREATE TABLE IF NOT EXISTS XZaklady (
    OkresO smallint NOT NULL,
    SySlow varchar(20) NULL,
    SyZak varchar(20) NOT NULL,
    GrZak varchar(20) NULL,
    NaZak varchar(100) NULL,
    Lokalizacja varchar(100) NULL,
    Opis varchar(500) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SyZak)
);

CREATE TABLE IF NOT EXISTS XSZlecGrupy (
    OkresO smallint NOT NULL,
    SyGrZlec varchar(20) NOT NULL,
    NaGrZlec varchar(100) NULL,
    Opis varchar(500) NULL,
    Aktywna bit NULL,
    Status varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SyGrZlec)
);

-- Plan kont (XTPKOpis.cs: insert/update, DajWszystko...Skrot, AktualizujNazweAnalityki).
CREATE TABLE IF NOT EXISTS XTPKOpis (
    OkresO smallint NOT NULL,
    Poziom smallint NULL,
    Konto varchar(60) NOT NULL,
    NzKonta varchar(100) NULL,
    NzPelnaKonta varchar(255) NULL,
    KontoParent varchar(60) NULL,
    SySlow varchar(20) NULL,
    Analityka varchar(60) NULL,
    StatusDopisaniaInt smallint NULL,
    Ksiegowalny bit NULL,
    TpKonta varchar(10) NULL,
    RdKonta varchar(10) NULL,
    StronaSalda varchar(10) NULL,
    Typsalda char(1) NULL,
    JakieSaldo char(1) NULL,
    Walutowe bit NULL,
    KartotekaRozr char(1) NULL,
    Rozrachunkowe bit NULL,
    RodzRozrach char(1) NULL,
    Blokada bit NULL,
    Komentarz512 varchar(512) NULL,
    OperZaloz varchar(30) NULL,
    DataCzasZaloz datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, Konto)
);

-- Parametry modułu KP (XKP/Dziedzinowa/KPParGlob.cs; ParametryKP czyta je z okresu 0).
CREATE TABLE IF NOT EXISTS KPParGlob (
    OkresO smallint NOT NULL,
    SyParam varchar(20) NOT NULL,
    Typ char(1) NULL,
    NaParam varchar(100) NULL,
    SyGrupy varchar(20) NULL,
    NaGrupy varchar(100) NULL,
    TekstParam varchar(500) NULL,
    DodOpisParam varchar(500) NULL,
    TabelaListaWartosci varchar(200) NULL,
    Status varchar(10) NULL,
    Aktywna bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SyParam)
);

-- Definicje analityk kont (000_Infra/src/NFK/FKTPKDefinicjaKonta.cs; KontrolkaKonto, import planu kont GenerSQL).
CREATE TABLE IF NOT EXISTS FKTPKDefinicjaKonta (
    OkresO smallint NOT NULL,
    Konto varchar(60) NOT NULL,
    Poziom smallint NULL,
    RodzDefAnal char(1) NULL,
    SySlow varchar(20) NULL,
    TypSymb char(1) NULL,
    DlSymb smallint NULL,
    Obraz varchar(60) NULL,
    RodzAktWgListy char(1) NULL,
    OperZaloz varchar(30) NULL,
    DataCzasZaloz datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, Konto)
);

-- Słowniki KP składników płac (005 XKPSlowniki/KPSlKlZal.cs, KPOpisKlZal.cs, KPSlTypSkPl.cs):
-- klucze zaliczenia, ich opis składnikami i typy składników w obszarach słownika.
CREATE TABLE IF NOT EXISTS KPSlKlZal (
    KodKlucza varchar(10) NOT NULL,
    NazwaSkr varchar(60) NULL,
    Prywatny bit NULL,
    NrTablicyKP int NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (KodKlucza)
);

CREATE TABLE IF NOT EXISTS KPOpisKlZal (
    KodKlucza varchar(10) NOT NULL,
    KodSkl varchar(10) NOT NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (KodKlucza, KodSkl)
);

CREATE TABLE IF NOT EXISTS KPSlTypSkPl (
    SySlowSkPl char(1) NOT NULL,
    TypSkPl varchar(10) NOT NULL,
    NazwaSkr varchar(60) NULL,
    Prywatny bit NULL,
    NrTablicyKP int NULL,
    ZaliczacSwieta bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SySlowSkPl, TypSkPl)
);
ALTER TABLE KPSlTypSkPl ADD COLUMN IF NOT EXISTS ZaliczacSwieta bit NULL;
-- Typy składek ZUS (obszar U), dla których słownik tytułów ubezpieczenia generuje zasady (CntrlKPSlSklZUS.KPSLSKLZUS_Gen)
-- i których nazwy czytają okresy ubezpieczeń (KPSlSklZUS.DajTabele); pola raportu RCA wg typu (CntrlExpZus.UzupelnianieRcza.cs).
INSERT IGNORE INTO KPSlTypSkPl (SySlowSkPl, TypSkPl, NazwaSkr) VALUES ('U', 'OE', 'Składka emerytalna'), ('U', 'OR', 'Składka rentowa'),
    ('U', 'OC', 'Składka chorobowa'), ('U', 'OW', 'Składka wypadkowa'), ('U', 'OZ', 'Składka zdrowotna'), ('U', 'O1', 'Fundusz Pracy'),
    ('U', 'O2', 'Fundusz Gwarantowanych Świadczeń Pracowniczych');

-- Składniki absencji i opisy typów powiązań składników płac (005 XSlSkPlAbs.cs; XSlSkPlPowiazania.cs czyta Opis).
CREATE TABLE IF NOT EXISTS XSlSkPlAbs (
    KodSkl varchar(10) NOT NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (KodSkl)
);

CREATE TABLE IF NOT EXISTS XSlSkPlPowiazaniaOpisy (
    TypPowiazania varchar(10) NOT NULL,
    Opis varchar(100) NULL,
    PRIMARY KEY (TypPowiazania)
);

CREATE TABLE IF NOT EXISTS XSlSkPlPowiazania (
    KodSkladnika varchar(10) NOT NULL,
    TypPowiazania varchar(10) NOT NULL,
    KodSkladnikaPowiazanego varchar(10) NOT NULL,
    Aktywne bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (KodSkladnika, TypPowiazania, KodSkladnikaPowiazanego)
);

-- Grupy notatek (005 XGrNotatek.cs; notatki XNotatnik.GrNotatek należą do grupy).
CREATE TABLE IF NOT EXISTS XGrNotatek (
    GrNotatek varchar(60) NOT NULL,
    NaGrNotatek varchar(100) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (GrNotatek)
);

-- Miejsca powstawania kosztów okresu (005 XMPK.cs, pod nazwą CostCenter w CostCenterController; XTPKOpis łączy je z kontami).
CREATE TABLE IF NOT EXISTS XMPK (
    OkresO smallint NOT NULL,
    SySlow varchar(20) NOT NULL,
    SyMPK varchar(20) NOT NULL,
    NaMPKSkr varchar(60) NULL,
    NaMPKPelna varchar(255) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SySlow, SyMPK)
);

-- Tabele kursów banków okresu (005 XTabKursowBanki.cs; okno CntrlXTabKursowBanki).
CREATE TABLE IF NOT EXISTS XTabKursowBanki (
    OkresO smallint NOT NULL,
    TKursuBank varchar(20) NOT NULL,
    RodzTab char(1) NULL,
    KodDostepu varchar(60) NULL,
    BankNazwa varchar(100) NULL,
    DataCzasTran datetime NULL,
    OperTran varchar(30) NULL,
    StatusTran char(1) NULL,
    Http varchar(255) NULL,
    OperZaloz varchar(30) NULL,
    DataCzasZaloz datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, TKursuBank)
);

-- Konta bankowe obiektów słowników, np. kontrahentów (005 XKontaBankowe.cs: insert/update; klucz z członów).
CREATE TABLE IF NOT EXISTS XKontaBankowe (
    SySlow varchar(20) NOT NULL,
    SyKlucz varchar(60) NOT NULL,
    SyKraj varchar(3) NOT NULL,
    NrBanku varchar(20) NOT NULL,
    NrKonta varchar(60) NOT NULL,
    KodTytuluKonta varchar(20) NULL,
    KontoIBAN bit NULL,
    SyWaluty varchar(3) NULL,
    CzyGlowne bit NULL,
    HBProgram varchar(20) NULL,
    Aktywny bit NULL,
    SyKth varchar(20) NULL,
    SyPodm varchar(20) NULL,
    DoDnia datetime NULL,
    WBFormat varchar(20) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SySlow, SyKlucz, SyKraj, NrBanku, NrKonta)
);
-- KontoIBAN is a flag (XKontaBankowe.kontoIBAN bool?, DbType.Boolean); an older load made it varchar.
ALTER TABLE XKontaBankowe MODIFY COLUMN KontoIBAN bit NULL;

-- Adresy korespondencyjne kontrahentów (005 XSlKthKoresp.cs; okna kontrahentów CntrlXSlKth).
CREATE TABLE IF NOT EXISTS XSlKthKoresp (
    SySlow varchar(10) NOT NULL,
    SyKth varchar(20) NOT NULL,
    NrKol smallint NOT NULL,
    Domyslny bit NULL,
    Nazwa varchar(100) NULL,
    SyKraj varchar(3) NULL,
    KodPoczt varchar(10) NULL,
    IdPocztaMiejsc smallint NULL,
    IdMiejscowosc smallint NULL,
    Ulica varchar(60) NULL,
    NrDomu varchar(10) NULL,
    NrLokalu varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SySlow, SyKth, NrKol)
);

-- Formy prawne kontrahentów (005 XFormyPrawne.cs; okna kontrahentów CntrlXSlKth).
CREATE TABLE IF NOT EXISTS XFormyPrawne (
    SyFormyPraw varchar(20) NOT NULL,
    NrKol smallint NULL,
    Nazwa varchar(100) NULL,
    OsobaPrawna bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SyFormyPraw)
);

-- Jednostki miary GUS (005 XJeMiaryGUS.cs; jednostki XJeMiary.SyJmGUS wskazują na nie).
CREATE TABLE IF NOT EXISTS XJeMiaryGUS (
    SyJmGUS varchar(10) NOT NULL,
    NaJmGUS varchar(100) NULL,
    Status varchar(1) NULL,
    Aktywna bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SyJmGUS)
);

-- Jednostki miary (005 XJeMiary.cs, słownik CntrlXJeMiary); MasaNetto - jednostka masy netto (jedna).
CREATE TABLE IF NOT EXISTS XJeMiary (
    SyJedn varchar(10) NOT NULL,
    NaJedn varchar(60) NULL,
    SyJmGUS varchar(10) NULL,
    MasaNetto bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SyJedn)
);

-- Grupy kontrahentów (005 XGrKthNag.cs; CntrlGrupyKontrahentow): SyGrKth2 = SyGrKth - grupa,
-- inny SyGrKth2 - jej podgrupa (Czy2PoziomyGr); kontrahenci grup w XGrSyKth.
CREATE TABLE IF NOT EXISTS XGrKthNag (
    SyGrKth varchar(60) NOT NULL,
    SyGrKth2 varchar(60) NOT NULL,
    NzGrKth varchar(100) NULL,
    OpisGrKth varchar(255) NULL,
    CzyAuto bit NULL,
    FunkcjaAuto varchar(100) NULL,
    Czy2PoziomyGr bit NULL,
    DataAuto datetime NULL,
    OperAuto varchar(30) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SyGrKth, SyGrKth2)
);

-- Nazwy grup kontrahentów w językach obcych (005 XGrKthNagJez.cs).
CREATE TABLE IF NOT EXISTS XGrKthNagJez (
    SyJezyka varchar(3) NOT NULL,
    SyGrKth varchar(60) NOT NULL,
    SyGrKth2 varchar(60) NOT NULL,
    NzGrKthJez varchar(100) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SyJezyka, SyGrKth, SyGrKth2)
);

-- Tabela VAT okresu (tabela z 070_import.sql, XTabVat.cs); tu kolumny okna CntrlXTabVat (nazwa, kolejność, użycie
-- w sprzedaży / zakupie, blokada). CREATE jak w 070_import.sql, bo ten plik wczytuje się wcześniej.
CREATE TABLE IF NOT EXISTS XTabVat (
    OkresO int NOT NULL,
    PozVat varchar(60) NOT NULL,
    ProcVat int NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, PozVat)
);
ALTER TABLE XTabVat ADD COLUMN IF NOT EXISTS NaPozVat varchar(60) NULL;
ALTER TABLE XTabVat ADD COLUMN IF NOT EXISTS LpPrezentacji int NULL;
ALTER TABLE XTabVat ADD COLUMN IF NOT EXISTS PozAktywnaSprzedaz bit NULL;
ALTER TABLE XTabVat ADD COLUMN IF NOT EXISTS PozAktywnaZakup bit NULL;
ALTER TABLE XTabVat ADD COLUMN IF NOT EXISTS Blokada bit NULL;

-- Święta (005 XSwieta.cs): jeden rekord na datę.
CREATE TABLE IF NOT EXISTS XSwieta (
    DataDD datetime NOT NULL,
    NazwaSwieta varchar(100) NULL,
    RodzajSwieta varchar(10) NULL,
    ObnizaWymCZP bit NULL,
    DataOK bit NULL,
    Aktywny bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (DataDD)
);

-- Okresy norm kalendarza pracy (005 XKPSlowniki/KPKalenNorOkres.cs); klucze smallint (KPKanelNorOkresIdentyfikator).
CREATE TABLE IF NOT EXISTS KPKalenNorOkres (
    NrKal smallint NOT NULL,
    Rok smallint NOT NULL,
    OkresNormy smallint NOT NULL,
    OkresNOd datetime NULL,
    OkresNDo datetime NULL,
    CzyNDPodstawowa bit NULL,
    IlGodzPrzerw decimal(4,2) NULL,
    GRoz1Zm datetime NULL,
    GRoz2Zm datetime NULL,
    GRoz3Zm datetime NULL,
    GrozNoc datetime NULL,
    ND1 decimal(4,2) NULL,
    ND2 decimal(4,2) NULL,
    ND3 decimal(4,2) NULL,
    ND4 decimal(4,2) NULL,
    ND5 decimal(4,2) NULL,
    ND6 decimal(4,2) NULL,
    ND7 decimal(4,2) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrKal, Rok, OkresNormy)
);

-- Modele struktury organizacyjnej użytkowane przez moduły (005 XSOUser.cs): typ '0' podstawowy, '1' alternatywny.
CREATE TABLE IF NOT EXISTS XSOUser (
    OkresO smallint NOT NULL,
    NrDef smallint NOT NULL,
    TypModulUser char(1) NULL,
    SymbolModulu varchar(20) NOT NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, NrDef, SymbolModulu)
);

-- Segmenty (poziomy) modelu struktury organizacyjnej (005 XSOModel.cs).
CREATE TABLE IF NOT EXISTS XSOModel (
    NrDef smallint NOT NULL,
    OkresO smallint NOT NULL,
    NrSegm smallint NOT NULL,
    Kategoria char(1) NULL,
    SySlowSegm varchar(60) NULL,
    Czerwony smallint NULL,
    Niebieski smallint NULL,
    Zielony smallint NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrDef, OkresO, NrSegm)
);

-- Węzły drzewa definicji modelu struktury organizacyjnej (005 XSODef.cs).
CREATE TABLE IF NOT EXISTS XSODef (
    OkresO smallint NOT NULL,
    NrDef smallint NOT NULL,
    LpPoz smallint NOT NULL,
    NrSegmPop smallint NULL,
    SySlowPop varchar(60) NULL,
    KodPop varchar(60) NULL,
    SySlowSegm varchar(60) NULL,
    KodElem varchar(60) NULL,
    AdresPop varchar(255) NULL,
    OdDnia datetime NULL,
    DoDnia datetime NULL,
    LpPrez smallint NULL,
    IloscEtatow decimal(10,2) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, NrDef, LpPoz)
);

-- Kursy walut tabel kursów banków w okresie (005 XTabKursowWalut.cs): RodzajAkt 'U' - wpisany przez użytkownika;
-- DataObDo tylko w tabelach kursów celnych (XTabKursowBanki.RodzTab '3').
CREATE TABLE IF NOT EXISTS XTabKursowWalut (
    OkresO smallint NOT NULL,
    TKursuBank varchar(20) NOT NULL,
    SyWaluty varchar(3) NOT NULL,
    DataObOd datetime NOT NULL,
    DataObDo datetime NULL,
    NrTabeli varchar(30) NULL,
    KursKupno decimal(12,4) NULL,
    KursSprzedaz decimal(12,4) NULL,
    KursSredni decimal(12,4) NULL,
    RodzajAkt char(1) NULL,
    OperZaloz varchar(30) NULL,
    DataCzasZaloz datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, TKursuBank, SyWaluty, DataObOd)
);

-- Tablice konwersji obiektów słownika na konto lub analitykę w okresie (005 Infra/GarmeTor/XTabKonwWyk.cs)
-- i ich pozycje - symbol słownika z kontem / analityką okresu docelowego (005 XTabKonwSymbole.cs).
CREATE TABLE IF NOT EXISTS XTabKonwWyk (
    OkresO smallint NOT NULL,
    SyTabKonw varchar(20) NOT NULL,
    SySlow varchar(5) NULL,
    NzTabKonw varchar(100) NULL,
    AlgKonw char(1) NULL,
    OkresODocelowy smallint NULL,
    SySlowAnal varchar(5) NULL,
    Opis255 varchar(255) NULL,
    OperZaloz varchar(30) NULL,
    DataCzasZaloz datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SyTabKonw)
);

CREATE TABLE IF NOT EXISTS XTabKonwSymbole (
    OkresO smallint NOT NULL,
    SyTabKonw varchar(20) NOT NULL,
    SymbolSySlow varchar(30) NOT NULL,
    NzSymbolSySlow varchar(100) NULL,
    OkresODocelowy smallint NULL,
    Konto varchar(60) NULL,
    Analityka varchar(30) NULL,
    NzAnalitykiKonta varchar(100) NULL,
    OperZaloz varchar(30) NULL,
    DataCzasZaloz datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SyTabKonw, SymbolSySlow)
);

-- Usunięcie tablicy konwersji (CntrlTabKonwObKonto.UsunWyk pyta "Usunąć całą definicję?") usuwa jej symbole.
DELIMITER //
CREATE OR REPLACE TRIGGER XTabKonwWykUsuniecie AFTER DELETE ON XTabKonwWyk FOR EACH ROW
BEGIN
    DELETE FROM XTabKonwSymbole WHERE OkresO = OLD.OkresO AND SyTabKonw = OLD.SyTabKonw;
END //
DELIMITER ;

-- Logo podmiotu firmy w okresie (005 XFirmaCechyLogo.cs; zapis z okna danych firmy, odczyt m.in. na wydrukach listy płac).
CREATE TABLE IF NOT EXISTS XFirmaCechyLogo (
    OkresO smallint NOT NULL,
    SySlow varchar(5) NOT NULL,
    SyPodm varchar(5) NOT NULL,
    Logo longblob NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SySlow, SyPodm)
);

-- Nominały (banknoty i monety) waluty (005 XWalutyNominaly.cs; sorty pieniężne listy płac).
CREATE TABLE IF NOT EXISTS XWalutyNominaly (
    SyWaluty varchar(3) NOT NULL,
    Nominal decimal(12,2) NOT NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SyWaluty, Nominal)
);

-- Struktury symboli kolumn tablic w okresie (005 XStruSymb.cs), ich człony (XStruSymbCzl.cs) i słownik wartości
-- członów (XStruSymbSlow.Designer.cs).
CREATE TABLE IF NOT EXISTS XStruSymb (
    OkresO smallint NOT NULL,
    Tablica varchar(30) NOT NULL,
    Kolumna varchar(30) NOT NULL,
    NaKolumny varchar(100) NULL,
    DlugKol smallint NULL,
    IloCzl smallint NULL,
    OpisDef varchar(255) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, Tablica, Kolumna)
);

CREATE TABLE IF NOT EXISTS XStruSymbCzl (
    OkresO smallint NOT NULL,
    Tablica varchar(30) NOT NULL,
    Kolumna varchar(30) NOT NULL,
    NrCzl smallint NOT NULL,
    DlCzl smallint NULL,
    Funkcja varchar(10) NULL,
    TablicaCzl varchar(30) NULL,
    KolumnaCzl varchar(30) NULL,
    OdZnaku smallint NULL,
    ZnakRozdz char(1) NULL,
    ObrazCzl char(1) NULL,
    DefKontr bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, Tablica, Kolumna, NrCzl)
);

CREATE TABLE IF NOT EXISTS XStruSymbSlow (
    OkresO smallint NOT NULL,
    Symbol varchar(30) NOT NULL,
    Nazwa varchar(100) NULL,
    Opis varchar(255) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, Symbol)
);

-- Wykonawcy zleceń (stanowiska kosztów) w okresie (005 XSZlecWyk.cs).
CREATE TABLE IF NOT EXISTS XSZlecWyk (
    OkresO smallint NOT NULL,
    SyStan varchar(20) NOT NULL,
    SyZlec varchar(30) NOT NULL,
    DzOtw datetime NULL,
    DzZam datetime NULL,
    DzTerminWyk datetime NULL,
    Opis varchar(500) NULL,
    Status varchar(10) NULL,
    OperOtw varchar(30) NULL,
    DataOtw datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SyStan, SyZlec)
);

-- Stanowiska kosztów (wykonawcy zleceń) zakładów w okresie (005 XStanKosz.cs).
CREATE TABLE IF NOT EXISTS XStanKosz (
    OkresO smallint NOT NULL,
    SySlow varchar(5) NULL,
    SyZak varchar(20) NULL,
    SyStan varchar(20) NOT NULL,
    NaStan varchar(100) NULL,
    Lokalizacja varchar(100) NULL,
    Zlecenie varchar(30) NULL,
    Opis varchar(255) NULL,
    Aktywna bit NULL,
    Status varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SyStan)
);

-- Parametry operacji dokumentów w okresie (005 DocumentParameter.cs): operacja przychodowa,
-- rozchodowa, specjalna, moduły (EM, WY, BH, AM), aktywność.
CREATE TABLE IF NOT EXISTS XParDok (
    OkresO smallint NOT NULL,
    SyOperacji varchar(10) NOT NULL,
    LpPrezentacji smallint NULL,
    NaOperacji varchar(100) NULL,
    Przych bit NULL,
    Rozch bit NULL,
    Specj bit NULL,
    EM bit NULL,
    WY bit NULL,
    BH bit NULL,
    AM bit NULL,
    Opis varchar(255) NULL,
    Aktywny bit NULL,
    Status varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SyOperacji)
);

-- Operacje dokumentów, które zna kod (CntrlXSDok: autogenerowanie, zlecenia); żadne okno ich nie pisze, a bez nich
-- "Słownik dokumentów" nie przyjmie typu dokumentu. W okresie obejmującym dzisiejszą datę (030_okresy.sql);
-- kolejne okresy dostają je przy otwarciu okresu (kopia XParDok).
INSERT IGNORE INTO XParDok (OkresO, SyOperacji, LpPrezentacji, NaOperacji, Przych, Rozch, Specj, EM, Aktywny, Oper, DataCzas)
SELECT o.OkresO, p.SyOperacji, p.Lp, p.SyOperacji, 1, 1, 0, 1, 1, 'INFRA', NOW()
FROM XOkresy o
JOIN (SELECT 'PRZMAG' AS SyOperacji, 1 AS Lp UNION ALL SELECT 'PRZFIL', 2 UNION ALL SELECT 'PRZSTO', 3
      UNION ALL SELECT 'ZUZWYP', 4 UNION ALL SELECT 'ZUZBHP', 5 UNION ALL SELECT 'ZUZWEW', 6 UNION ALL SELECT 'PRODUK', 7) p
WHERE o.DataOd <= CURDATE() AND o.DataDo >= CURDATE();

-- Typy dokumentów w okresie (005 XSDok.cs): operacja (XParDok), działanie ('+'/'-' przychodu lub rozchodu,
-- specjalne), autogenerowanie (CntrlXSDok.Auto*), obsługa zleceń.
CREATE TABLE IF NOT EXISTS XSDok (
    OkresO smallint NOT NULL,
    SyDok varchar(10) NOT NULL,
    NaDok varchar(100) NULL,
    SymbolModulu varchar(20) NULL,
    SyOperacji varchar(10) NULL,
    SyGrNr varchar(10) NULL,
    PrzychFun char(1) NULL,
    RozchFun char(1) NULL,
    Specj bit NULL,
    Auto varchar(2) NULL,
    Zlecenia bit NULL,
    Aktywny bit NULL,
    Opis varchar(255) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SyDok)
);

-- Adresy korespondencyjne podmiotów firmy w okresie (005 XFirmaCechyKoresp.cs; zakładka okna danych firmy,
-- kopiowane do nowego okresu).
CREATE TABLE IF NOT EXISTS XFirmaCechyKoresp (
    OkresO smallint NOT NULL,
    SySlow varchar(5) NOT NULL,
    SyPodm varchar(5) NOT NULL,
    NrKol smallint NOT NULL,
    Domyslny bit NULL,
    Nazwa varchar(100) NULL,
    SyKraj varchar(3) NULL,
    KodPoczt varchar(10) NULL,
    IdPocztaMiejsc smallint NULL,
    IdMiejscowosc smallint NULL,
    Ulica varchar(60) NULL,
    NrDomu varchar(10) NULL,
    NrLokalu varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SySlow, SyPodm, NrKol)
);

-- Działalności PKD podmiotu słownika: firmy (XFirmaCechy) albo kontrahenta (XSlKth) (005 XPKDPodmiot.cs;
-- zakładka okna danych firmy). Kod PKD z XPKD roku okresu modułu.
CREATE TABLE IF NOT EXISTS XPKDPodmiot (
    SySlow varchar(20) NOT NULL,
    SyKlucz varchar(60) NOT NULL,
    Rok smallint NOT NULL,
    SyPKD varchar(10) NOT NULL,
    Glowna bit NULL,
    SyKth varchar(20) NULL,
    SyPodm varchar(20) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SySlow, SyKlucz, Rok, SyPKD)
);

-- Grupy mediów (rodzaje kontaktów: telefon, e-mail, ...) (005 XMediaInstal.cs; TypMedia jednoznakowy).
CREATE TABLE IF NOT EXISTS XMediaInstal (
    GrMedia varchar(20) NOT NULL,
    NaGrMedia varchar(60) NULL,
    NaSkrMed varchar(20) NULL,
    TypMedia char(1) NULL,
    Opis varchar(255) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (GrMedia)
);
-- Grupy mediów zainstalowane (CntrlXMediaInstal, Wspolne/Stale.cs; typy T/K/S telefony, F faks); żadne okno ich nie pisze.
INSERT IGNORE INTO XMediaInstal (GrMedia, NaGrMedia, NaSkrMed, TypMedia, Oper, DataCzas) VALUES
    ('10TelStacj', 'Telefon stacjonarny', 'Tel.', 'T', 'Instalacja', GetDate()),
    ('20Fax', 'Faks', 'Fax', 'F', 'Instalacja', GetDate()),
    ('30TelKom', 'Telefon komórkowy', 'Kom.', 'K', 'Instalacja', GetDate()),
    ('40EMAIL', 'Poczta elektroniczna', 'E-mail', 'E', 'Instalacja', GetDate());

-- Media (kontakty) obiektów słowników: firmy, kontrahenta, osoby, banku, urzędu skarbowego (005 XMedia.cs;
-- zakładka okna danych firmy, okna kontrahentów i kartoteki osobowej).
CREATE TABLE IF NOT EXISTS XMedia (
    SySlow varchar(20) NOT NULL,
    SyKlucz varchar(60) NOT NULL,
    IdMedia varchar(20) NOT NULL,
    SyMedia varchar(20) NULL,
    KategoriaM varchar(60) NULL,
    GrMedia varchar(20) NULL,
    NaMedia varchar(60) NULL,
    Stanowisko varchar(60) NULL,
    Nazwisko varchar(60) NULL,
    Imie varchar(60) NULL,
    Zawartosc varchar(255) NULL,
    Poufny bit NULL,
    SyKth varchar(20) NULL,
    NrBanku varchar(20) NULL,
    SyPodm varchar(20) NULL,
    NrEwid int NULL,
    NrUS varchar(20) NULL,
    Opis varchar(255) NULL,
    OperPoufny varchar(30) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (SySlow, SyKlucz, IdMedia)
);

-- Rodzaje informacji dodatkowych tabel (np. informacji dodatkowych kontrahenta XSlKthInfo) (005 XInfoInstal.cs;
-- CntrlXInfoInstal, CntrlXSlKthInfo).
CREATE TABLE IF NOT EXISTS XInfoInstal (
    Tabela varchar(60) NOT NULL,
    SyInfo varchar(60) NOT NULL,
    NaInfo varchar(100) NULL,
    GrupaInfo varchar(60) NULL,
    Opis varchar(255) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (Tabela, SyInfo)
);

-- Nasze konta pocztowe (serwery SMTP/POP3, login, adres; jedno domyślne) (005 MailAccount w xinfra.cs;
-- zadanie "Słownik naszych kont pocztowych", CntrlXNaszaPoczta). IdPoczty nadaje baza (@@IDENTITY).
CREATE TABLE IF NOT EXISTS XNaszaPoczta (
    IdPoczty int NOT NULL AUTO_INCREMENT,
    ServerSMTP varchar(100) NULL,
    PortSMTP int NULL,
    ServerPOP3 varchar(100) NULL,
    PortPOP3 int NULL,
    UserLogin varchar(100) NULL,
    UserPassword varchar(100) NULL,
    AdresMail varchar(100) NULL,
    PolaczenieSSL bit NULL,
    Domyslny bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (IdPoczty)
);

-- Połączenie z bazą dokumentów (parametr 10ConStr bieżącego okresu firmy), które czytają wzorce dokumentów i wydruk seryjny
-- dokumentów; zastępca ObInfDOK bierze folder dokumentów z INFRA_DOKUMENTY, a tekst połączenia (baza programu, jak w ustawieniu startu;
-- okno parametrów sprawdza go, otwierając połączenie) tylko zapamiętuje.
INSERT INTO XParGlob (OkresO, SyParam, Typ, NaParam, SyGrupy, NaGrupy, TekstParam, Oper)
SELECT o.OkresO, '10ConStr', 'S', 'Połączenie z bazą dokumentów', '600IDK', 'InfraDOK', 'Data Source=127.0.0.1,3307;Initial Catalog=infra;User ID=infra;Password=infra', 'INFRA'
FROM XOkresy o
WHERE o.DataOd <= CURDATE() AND o.DataDo >= CURDATE()
  AND NOT EXISTS (SELECT 1 FROM XParGlob p WHERE p.OkresO = o.OkresO AND p.SyParam = '10ConStr');
