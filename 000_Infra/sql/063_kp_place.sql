-- Tabele płacowych folderów części 003_Infra (okresy sprawozdawcze NKP, PPK); kolumny i typy
-- z zapytań kodu, parametrów (DbType) i odczytów wierszy.

-- Miesiące sprawozdawcze modułu NKP w okresie obrachunkowym (KPOkresySprawozdawcze); Status
-- 'O' otwarty, 'Z' zamknięty, 'OZ' ponownie otwarty. Miesiąc 0 roku 0 - miejsce raportów błędów
-- kopiowania tabel przy otwarciu okresu.
CREATE TABLE IF NOT EXISTS KPOkresySprawozdawcze (
    OkresO smallint NOT NULL,
    Rok smallint NOT NULL,
    Mies smallint NOT NULL,
    SymbolModulu varchar(20) NULL,
    Status varchar(2) NULL,
    CzyPonowneOtwarcie bit NULL,
    CzyArchiwum bit NULL,
    OperOtw varchar(30) NULL,
    DataOtw datetime NULL,
    DataZamkn datetime NULL,
    OperZamkn varchar(30) NULL,
    DataPonowneOtw datetime NULL,
    OperPonowneOtw varchar(30) NULL,
    DataArch datetime NULL,
    OperArch varchar(30) NULL,
    DataOstOper datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, Rok, Mies)
);

-- Raporty otwarcia / zamknięcia miesięcy sprawozdawczych i zdarzeń list płac
-- (KPOkresySprawRaporty); Etap '0' otwarcie, '4' zamknięcie; LpZapisu kolejny w etapie.
CREATE TABLE IF NOT EXISTS KPOkresySprawRaporty (
    OkresO smallint NOT NULL,
    Rok smallint NOT NULL,
    Mies smallint NOT NULL,
    Etap varchar(2) NOT NULL,
    LpZapisu int NOT NULL,
    Komentarz256 varchar(256) NULL,
    NrBledu int NULL,
    RejestrLp char(1) NULL,
    NrListy int NULL,
    NrEwid int NULL,
    Nazwisko varchar(60) NULL,
    NrUmowy varchar(20) NULL,
    IdPozycjiLp varchar(20) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, Rok, Mies, Etap, LpZapisu)
);

-- Instytucje PPK firmy (XFirmaCechyPPK); Aktywny - instytucja domyślna.
CREATE TABLE IF NOT EXISTS XFirmaCechyPPK (
    IdPPK varchar(20) NOT NULL,
    NazwaPPK varchar(120) NULL,
    NrUmowyPPK varchar(50) NULL,
    FirmaKontakt varchar(200) NULL,
    DataUruchomienia datetime NULL,
    Aktywny bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (IdPPK)
);

-- Zdarzenia uczestników PPK (KPKOP_PPK): REJESTRACJA, ZMIANA, ZMIANAKONTAKTU, ODMOWA,
-- REZYGNACJA, WZNOWIENIE, KONIECZATRUDNIENIA; Zgloszono - przekazane instytucji.
CREATE TABLE IF NOT EXISTS KPKOP_PPK (
    NrEwid int NOT NULL,
    IdPPK varchar(20) NOT NULL,
    DataPrzystapieniaZmiany datetime NOT NULL,
    Zdarzenie varchar(20) NOT NULL,
    Data1Naliczenia datetime NULL,
    CzyIndywWplata bit NULL,
    IndywWplataProcent decimal(9,2) NULL,
    IndywWplataDodatProcent decimal(9,2) NULL,
    FirmaDodProcent decimal(9,2) NULL,
    FirmaDodProcOpis varchar(100) NULL,
    RachunekPPK varchar(50) NULL,
    IdEPPK varchar(20) NULL,
    DataWystapienia datetime NULL,
    PrzyczynaWystapienia char(1) NULL,
    DataAutoWznowienia datetime NULL,
    KontaktTelefon varchar(30) NULL,
    KontaktEMail varchar(100) NULL,
    Aktywny bit NULL,
    Zgloszono bit NULL,
    NrEksportu int NULL,
    DataEksportu datetime NULL,
    DataZapisuKStale datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, IdPPK, DataPrzystapieniaZmiany, Zdarzenie)
);

-- Dane identyfikacyjne uczestników PPK przekazywane instytucji (KPKOP_PPKInfo).
CREATE TABLE IF NOT EXISTS KPKOP_PPKInfo (
    NrEwid int NOT NULL,
    Nazwisko varchar(60) NULL,
    Imie varchar(30) NULL,
    Imie2 varchar(30) NULL,
    PESEL varchar(11) NULL,
    Plec char(1) NULL,
    NrKadrowy varchar(20) NULL,
    Obywatelstwo varchar(10) NULL,
    NrDokTozsamosci varchar(30) NULL,
    TypDokTozsamosciXkop varchar(10) NULL,
    AdStalyUlica varchar(60) NULL,
    AdStalyNrDomu varchar(10) NULL,
    AdStalyNrMieszkania varchar(10) NULL,
    AdStalyKodPocztowy varchar(10) NULL,
    AdStalyMiejscowosc varchar(60) NULL,
    AdStalyPoczta varchar(60) NULL,
    AdStalyKraj varchar(10) NULL,
    AdKorespUlica varchar(60) NULL,
    AdKorespNrDomu varchar(10) NULL,
    AdkoresNrMieszkania varchar(10) NULL,
    AdSKorespKodPocztowy varchar(10) NULL,
    AdSKorespMiejscowosc varchar(60) NULL,
    AdKorespPoczta varchar(60) NULL,
    AdSKorespKraj varchar(10) NULL,
    InneInformacje varchar(200) NULL,
    DataUrodzenia datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid)
);

-- Składki PPK z list płac miesiąca (PPKSkladki) i ich korekty - zwroty (PPKKorekty).
CREATE TABLE IF NOT EXISTS PPKSkladki (
    IdPPK varchar(20) NOT NULL,
    NrEwid int NOT NULL,
    Rok int NOT NULL,
    Mies int NOT NULL,
    RejestrLP char(1) NOT NULL,
    SkladkaPodZak decimal(15,2) NULL,
    SkladkaPodUcz decimal(15,2) NULL,
    SkladkaDodZak decimal(15,2) NULL,
    SkladkaDodUcz decimal(15,2) NULL,
    PodstawaSkladek decimal(15,2) NULL,
    PodstSkladkaObnizona char(1) NULL,
    DataObliczeniaPodatku datetime NULL,
    DataPrzekazaniaPliku datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (IdPPK, NrEwid, Rok, Mies, RejestrLP)
);

CREATE TABLE IF NOT EXISTS PPKKorekty (
    IdPPK varchar(20) NOT NULL,
    NrEwid int NOT NULL,
    Rok int NOT NULL,
    Mies int NOT NULL,
    RejestrLP char(1) NOT NULL,
    SkladkaPodZak decimal(15,2) NULL,
    SkladkaPodUcz decimal(15,2) NULL,
    SkladkaDodZak decimal(15,2) NULL,
    SkladkaDodUcz decimal(15,2) NULL,
    PodstawaSkladek decimal(15,2) NULL,
    PodstSkladkaObnizona char(1) NULL,
    DataObliczeniaPodatku datetime NULL,
    DataPrzekazaniaPliku datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (IdPPK, NrEwid, Rok, Mies, RejestrLP)
);

-- Wzorce list płac (KPWyplatyWzorce): jak brać składniki zestawów A, E, P, S (typ S, typ U), U, Z
-- - '0' wcale, '1' wszystkie, '2' tylko wskazane w KPWyplatyWzorceSkladniki.
CREATE TABLE IF NOT EXISTS KPWyplatyWzorce (
    WzorzecLP varchar(20) NOT NULL,
    Opis varchar(100) NULL,
    RejestrLP char(1) NULL,
    JakZSA char(1) NULL,
    JakZSE char(1) NULL,
    JakZSP char(1) NULL,
    JakZSS_typS char(1) NULL,
    JakZSS_typU char(1) NULL,
    JakZSU char(1) NULL,
    JakZSZ char(1) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (WzorzecLP)
);

CREATE TABLE IF NOT EXISTS KPWyplatyWzorceSkladniki (
    WzorzecLP varchar(20) NOT NULL,
    KodSkl varchar(10) NOT NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (WzorzecLP, KodSkl)
);

-- Zapisy o błędach i operacjach list płac (KPWyplatyRaport, KPWyplatyRaport.Dopisz/DajWszystkoDlaListyPlac);
-- Identyfikator nadaje baza.
CREATE TABLE IF NOT EXISTS KPWyplatyRaport (
    Identyfikator int NOT NULL AUTO_INCREMENT,
    RejestrLP char(1) NULL,
    RokObrach smallint NULL,
    McObrach smallint NULL,
    NrListy smallint NULL,
    DataZapisu datetime NULL,
    NrBledu smallint NULL,
    Komentarz varchar(1000) NULL,
    NrEwid int NULL,
    Wartosc decimal(10,2) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (Identyfikator)
);

-- Przelewy list płac (KPWyplatyPrzelewy): przelew osoby listy na rachunek (kolumny konstruktora
-- KPWyplatyPrzelewy z CntrlListaPlac); DostepnyDlaHB, PrzekazanyDoHB, NrWysylki - wysyłka do home bankingu.
CREATE TABLE IF NOT EXISTS KPWyplatyPrzelewy (
    OkresO int NOT NULL,
    RejestrLP char(1) NOT NULL,
    RokObrach int NOT NULL,
    McObrach int NOT NULL,
    NrListy int NOT NULL,
    NrEwid int NOT NULL,
    Rachunek varchar(50) NOT NULL,
    NrUmowyWyplaty varchar(20) NOT NULL,
    NrBanku varchar(20) NULL,
    SyWaluty varchar(3) NULL,
    Kwota decimal(16,2) NULL,
    NazwaRachunku varchar(100) NULL,
    TytulPrzelewu varchar(140) NULL,
    DataPrzelewu datetime NULL,
    KodSkladnika varchar(10) NULL,
    KodKB varchar(20) NULL,
    TypUmowy char(1) NULL,
    BankPlatnika varchar(20) NULL,
    RachunekPlatnika varchar(50) NULL,
    PrzekazanyDoHB bit NULL,
    DostepnyDlaHB bit NULL,
    NrWysylki int NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, RejestrLP, RokObrach, McObrach, NrListy, NrEwid, Rachunek, NrUmowyWyplaty)
);

-- Roczne oświadczenia podatkowe osoby (KPPodatkiOswiadczRok): adres do PIT, odliczenia, zaniechanie poboru,
-- zwolnienie PIT-0 (listy płac, KPPla, eksport PIT); klucz osoba i rok.
CREATE TABLE IF NOT EXISTS KPPodatkiOswiadczRok (
    NrEwid int NOT NULL,
    Rok int NOT NULL,
    AdresDoPit char(1) NULL,
    AdKraj varchar(60) NULL,
    AdWojew varchar(60) NULL,
    AdPowiat varchar(60) NULL,
    AdGmina varchar(60) NULL,
    AdNrGminy int NULL,
    AdMiasto varchar(60) NULL,
    AdNrMiasta int NULL,
    AdUlica varchar(60) NULL,
    AdNrDomu varchar(10) NULL,
    AdNrLokalu varchar(10) NULL,
    AdKod varchar(10) NULL,
    AdPoczta varchar(60) NULL,
    DataGenerowPit datetime NULL,
    RodzGenerowPit varchar(10) NULL,
    CzyRozliczaZaklad bit NULL,
    CzyOpozniacProgi bit NULL,
    CzyPodnosicStopePodatkuUC bit NULL,
    KwotaZaniechaniaPodatku decimal(16,2) NULL,
    DataOdZaniechaniaPodatku datetime NULL,
    SkladkiZUS decimal(16,2) NULL,
    KwotaOdliczOdPodat decimal(16,2) NULL,
    RodzajOdliczOdPodatk varchar(100) NULL,
    KwotaOdliczOdPrzych decimal(16,2) NULL,
    RodzajOdliczOdPrzych varchar(100) NULL,
    CzyZwolnieniePIT0 bit NULL,
    ZwolnieniePIT0OdDnia datetime NULL,
    ZwolnieniePIT0DoDnia datetime NULL,
    PIT0Rodzina bit NULL,
    PIT0RodzinaOdDnia datetime NULL,
    BlokadaOdroczeniaPodatku2022 bit NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, Rok)
);

-- Rachunki (raty wypłat) umów cywilnoprawnych (KPUCRachunki): numer rachunku 0 - rata jeszcze nie wypłacana;
-- NrDokumZrodlo łączy rachunek ze składnikami listy płac.
CREATE TABLE IF NOT EXISTS KPUCRachunki (
    NrEwid int NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    DataRachunku datetime NOT NULL,
    NrRachunku int NOT NULL,
    NrDokumZrodlo varchar(30) NULL,
    WskWyplaty bit NULL,
    SposobWyplaty char(1) NULL,
    KontoBank varchar(50) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, TypUmowy, NrUmowy, DataRachunku, NrRachunku)
);

-- Słownik kalendarzy czasu pracy (KPSlKalen, klasa 005 XKPSlowniki): numer kalendarza, wzorcowy, nazwa, system
-- czasu pracy, okres ważności. Czyta go roczna karta pracy (CntrlRocznaKartaPracy.ObliczGodziny).
CREATE TABLE IF NOT EXISTS KPSlKalen (
    NrKal smallint NOT NULL,
    Wzor bit NULL,
    NazwaSkr varchar(60) NULL,
    SystemCzasuPracy char(1) NULL,
    OdDnia datetime NULL,
    DoDnia datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrKal)
);

-- Obiekty dekretacji list płac do FK (XSlObiektyDekretacjiKP): klucz zaliczania kosztów rejestru
-- list płac okresu z kontami Wn/Ma, wzorcem konta rozdzielnika kosztów i rejestrem FK.
CREATE TABLE IF NOT EXISTS XSlObiektyDekretacjiKP (
    OkresO smallint NOT NULL,
    RejestrLP char(1) NOT NULL,
    NrKolejny int NOT NULL,
    KodKlucza varchar(10) NULL,
    SumujSkladniki bit NULL,
    SumujOsoby bit NULL,
    SyZak varchar(10) NULL,
    KontoFKWn varchar(60) NULL,
    KontoFKMa varchar(60) NULL,
    RozdzielnikKosztow bit NULL,
    KontoKosztowWNWzor varchar(60) NULL,
    SyRejestru varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, RejestrLP, NrKolejny)
);

-- Pozycja VAT rodzaju kosztów (kodu klucza zaliczania) okresu w eksporcie do FK (XSlObiektyDekretacjiKP_VAT).
CREATE TABLE IF NOT EXISTS XSlObiektyDekretacjiKP_VAT (
    OkresO smallint NOT NULL,
    KodKlucza varchar(10) NOT NULL,
    PozVAT varchar(10) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, KodKlucza)
);

-- Składniki rachunków umów cywilnoprawnych (KPUCRachSkl): kwota lub ilość składnika płacy rachunku,
-- podstawa, tabela procentowa, waluta, etap pochodzenia ('10' ze wzorca, '20' wyliczony).
CREATE TABLE IF NOT EXISTS KPUCRachSkl (
    NrEwid int NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(20) NOT NULL,
    DataRachunku datetime NOT NULL,
    NrRachunku int NOT NULL,
    DataZmiany datetime NULL,
    KodSkladn varchar(10) NOT NULL,
    NrDokZlec varchar(60) NULL,
    KodKlucza varchar(10) NULL,
    KodSklPodstawy varchar(10) NULL,
    KwotaBazowa decimal(18,2) NULL,
    ProcPodstawy decimal(18,4) NULL,
    Ilosc decimal(18,4) NULL,
    Wartosc decimal(18,2) NULL,
    NrTabeliProc int NULL,
    Metoda char(1) NULL,
    KodSklProgIlosc varchar(10) NULL,
    DataWazn datetime NULL,
    Kateg varchar(60) NULL,
    Waluta varchar(10) NULL,
    PochodzenieEtap varchar(10) NULL,
    OkresO smallint NULL,
    IndeksK int NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, TypUmowy, NrUmowy, DataRachunku, NrRachunku, KodSkladn)
);

-- Parametry modułu KP, które generowanie i obliczanie list płac oraz wydruk pasków czytają zawsze (CntrlListaPlac:
-- KPParGlob.DajObiekt(0, ...).tekstParam): wartości neutralne - bez programu pożyczek (ProgPS), bez składnika
-- ekwiwalentu urlopowego (GFSDNI_EKU), ulgi (GFSULGA) i składnika ZUS odliczanego (GFKZUSODPP), klucza podstawy składki chorobowej i
-- wypadkowej (GFKZUSCW, pusty do wpisania), składników FEP zestawienia składek do DRA (GFKZUSFEP, pusty: bez FEP), paski bez sum netto.
INSERT INTO KPParGlob (OkresO, SyParam, Typ, NaParam, SyGrupy, NaGrupy, TekstParam, DodOpisParam, TabelaListaWartosci, Status, Aktywna)
SELECT 0, p.SyParam, 'S', p.NaParam, 'LP', 'Listy płac', p.TekstParam, '', '', '1', 1 FROM (
    SELECT 'ProgPS' AS SyParam, 'Program pożyczek socjalnych (T - potrącenia rat na listach)' AS NaParam, 'N' AS TekstParam
    UNION ALL SELECT 'GFSDNI_EKU', 'Składnik ekwiwalentu za urlop', ''
    UNION ALL SELECT 'GFSULGA', 'Składnik ulgi podatkowej', ''
    UNION ALL SELECT 'GFKZUSODPP', 'Klucz składek ZUS odliczanych od przychodu', ''
    UNION ALL SELECT 'GFKZUSCW', 'Klucz podstawy składki chorobowej i wypadkowej', ''
    UNION ALL SELECT 'GFKZUSFEP', 'Składniki FEP do zestawienia składek DRA', ''
    UNION ALL SELECT 'GFCzyNetto1', 'Pasek: suma netto 1 (TAK)', 'NIE'
    UNION ALL SELECT 'GFCzyNetto2', 'Pasek: suma netto 2 (TAK)', 'NIE'
) p WHERE NOT EXISTS (SELECT 1 FROM KPParGlob g WHERE g.OkresO = 0 AND g.SyParam = p.SyParam);

-- Indeksy kosztów (005 XIndeksKosztow): numer indeksu zestawu symboli kosztów (zakład, stanowisko kosztów, konto,
-- zlecenie) zapisywany na składnikach list płac (IndeksK); listy tworzą indeks, gdy zestawu brak.
CREATE TABLE IF NOT EXISTS XIndeksKosztow (
    OkresO int NULL,
    IndeksK int NOT NULL,
    SyZak varchar(10) NULL,
    SyStan varchar(20) NULL,
    KontoKosztow varchar(60) NULL,
    SyZlec varchar(60) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (IndeksK)
);

-- Kursy walut listy płac (KPWyplatyKursyWalut): kurs waluty do waluty bilansowej przyjęty dla listy, z datą i tabelą kursów.
CREATE TABLE IF NOT EXISTS KPWyplatyKursyWalut (
    OkresO int NOT NULL,
    RejestrLP char(1) NOT NULL,
    RokObrach int NOT NULL,
    McObrach int NOT NULL,
    NrListy int NOT NULL,
    SyWaluty varchar(10) NOT NULL,
    KursDoWalutyBilansowej decimal(18,6) NULL,
    DataKursu datetime NULL,
    TKursowBank varchar(10) NULL,
    RodzTabeli char(1) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, RejestrLP, RokObrach, McObrach, NrListy, SyWaluty)
);

-- Staż pracy osoby dla umowy i rodzaju stażu (003 KP/Kadry/KPZATR/KPUPStaz.cs; wylicza CtrlKPZATR_STAZ): okres zaliczany,
-- data ciągłości stażu, staż LL:MM:DD, dni zaliczone/odliczone/korekta, numer tablicy wymiarów stażu, data uprawnienia do wypłaty.
CREATE TABLE IF NOT EXISTS KPUPStaz (
    NrEwid int NOT NULL,
    TypUmowy char(1) NOT NULL,
    NrUmowy varchar(60) NOT NULL,
    RodzStazu smallint NOT NULL,
    Zalicz char(1) NULL,
    ZalOkrOd datetime NULL,
    ZalOkrDo datetime NULL,
    LLMMDD varchar(8) NULL,
    DataCiagl datetime NULL,
    OkresyZaliczDni int NULL,
    OkresyOdliczDni int NULL,
    KorektaDni int NULL,
    NrTablicySt smallint NULL,
    DataUprWyplaty datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (NrEwid, TypUmowy, NrUmowy, RodzStazu)
);

-- Dyspozycje przelewów home-bankingu (005 HBDyspozycjePrzelewu.cs; pisze je eksport przelewów listy płac
-- CntrlListaPlac -> NFK.Przelewy.CntrlPrzelewy, system 'NKP'): numer przelewu i numer wysyłki kolejne w okresie,
-- rachunek i nadawca płatnika, odbiorca (słownik, klucz, rachunek, bank), kwota, tytuł, termin, znaczniki wysyłki.
CREATE TABLE IF NOT EXISTS HBDyspozycjePrzelewu (
    OkresO smallint NOT NULL,
    System varchar(10) NOT NULL,
    KontoNasze varchar(60) NULL,
    BankNasz varchar(100) NULL,
    NrPrzelewu int NOT NULL,
    DataWyst datetime NULL,
    SySlow varchar(20) NULL,
    SyKth varchar(20) NULL,
    KontoKth varchar(60) NULL,
    KthBank varchar(100) NULL,
    Kwota decimal(16,2) NULL,
    KwotaReal decimal(16,2) NULL,
    Tytulem varchar(140) NULL,
    TerminZaplaty datetime NULL,
    Status bit NULL,
    KodProgWys varchar(20) NULL,
    NrWysylki int NULL,
    WskFK bit NULL,
    KontoBledne bit NULL,
    Skopiowany bit NULL,
    KlasyfikBudzet varchar(20) NULL,
    WskSP bit NULL,
    NrDokumentu varchar(60) NULL,
    KwotaNetto decimal(12,2) NULL,
    KwotaVAT decimal(12,2) NULL,
    OperDysp varchar(30) NULL,
    DataCzasDysp datetime NULL,
    OperWysylki varchar(30) NULL,
    DataCzasWysylki datetime NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, System, NrPrzelewu)
);

-- Parametry operatora modułu KP (KP/Dziedzinowa/KPParOper.cs): tekst parametru na okres, symbol i login
-- operatora, np. folder eksportu PPK (KP_PPKEXPORT_FOLDER, okno FrmPPKExpImp) zapamiętany dla operatora.
CREATE TABLE IF NOT EXISTS KPParOper (
    OkresO smallint NOT NULL,
    SyParam varchar(20) NOT NULL,
    Operatr varchar(30) NOT NULL,
    TekstParam varchar(500) NULL,
    Oper varchar(30) NULL,
    DataCzas datetime NULL,
    PRIMARY KEY (OkresO, SyParam, Operatr)
);
