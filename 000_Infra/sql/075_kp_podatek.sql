-- Zaliczka na podatek dochodowy (algorytm 10, CntrlListaPlac.Algorytm10PolskiLad.cs dla wypłat od 2022, CntrlListaPlac.Algorytmy9I10.cs wcześniej):
-- wiersz słownika algorytmów i systemowe tablice limitów, które obliczenie czyta po numerze. Po 070_import.sql
-- (tabela KPLimityRok; KPLimityNaglowki i KPLimityMc w 052_xinfra_kp.sql).

-- Parametry algorytmu 10 (wart_Par1..8): 1 rodzaj przychodu (SP_OB, KPSlRodzPrzy), 2 składnik kosztów uzyskania (SS_OB,
-- "Korekta system" ponad dochód), 3 klucz dodawany do przychodu (SK_OB: składki ZUS z rodzajem miary W w kluczu 0000003
-- liczą się na minus), 4 klucz przychodu zwolnionego PIT-0 (SK_OB, SK_RK wobec tablicy 28), 5 i 6 klucze odejmowane od
-- zaliczki (SK_OB), 7 składnik kwoty zmniejszającej (SS_OB, do wysokości podatku), 8 liczba (int.Parse; do 2021 miejsca
-- po przecinku podstawy).
INSERT IGNORE INTO KPSlAlgorytm (NrAlgorytmu, Opis, Par1_typ, Par1_Format, Par1_Opis, Par2_Typ, Par2_Format, Par2_Opis,
    Par3_Typ, Par3_Format, Par3_Opis, Par4_Typ, Par4_Format, Par4_Opis, Par5_Typ, Par5_Format, Par5_Opis,
    Par6_Typ, Par6_Format, Par6_Opis, Par7_Typ, Par7_Format, Par7_Opis, Par8_Typ, Par8_Format, Par8_Opis, Oper, DataCzas)
VALUES (10, 'Zaliczka na podatek dochodowy',
    'P', 'XXXXXXX', 'Rodzaj przychodu',
    'S', 'XXXXXXXX', 'Składnik kosztów uzyskania przychodu',
    'K', 'XXXXXXX', 'Klucz składek ZUS pomniejszających przychód',
    'K', 'XXXXXXX', 'Klucz przychodu zwolnionego (PIT-0)',
    'K', 'XXXXXXX', 'Klucz odliczeń od zaliczki',
    'K', 'XXXXXXX', 'Klucz innych odliczeń od zaliczki',
    'S', 'XXXXXXXX', 'Składnik kwoty zmniejszającej podatek',
    'N', '9', 'Miejsca po przecinku podstawy (do 2021)',
    'INSTALACJA', NULL);

-- Tablica 1 - skala podatku: stopa składnika podatku na dzień wypłaty (KPLimityMc najniższego Lp, KPLPEtap10_Podatek_Nowa),
-- progi roczne na dzień wypłaty i na 1.01.2021 (KPLimityRok: Stopa, MaxRok w zł, od najniższego MinRok).
-- Tablica 3 - kwota zmniejszająca podatek: składnik typu O z tą tablicą dostaje MinMc (KPLPOblicz_NrEwid), kwoty
-- wolne od potrąceń czytają MaxMc (CntrlListaPlacPb). Tablica 28 - roczny limit zwolnienia PIT-0 do 26 lat (MaxRok).
INSERT IGNORE INTO KPLimityNaglowki (NrTablicyKP, NazwaSkr, Kalendarzowo, RazyEtat, CzyKategorie, CzyProgresja, Opis255, Oper, DataCzas)
VALUES (1, 'Skala podatku dochodowego', 1, 0, 0, 1, 'Stopy i progi roczne skali podatku dochodowego od osób fizycznych', 'INSTALACJA', NULL),
    (3, 'Kwota zmniejszająca podatek', 1, 0, 0, 0, 'Miesięczna i roczna kwota zmniejszająca podatek', 'INSTALACJA', NULL),
    (28, 'Limit zwolnienia PIT-0 do 26 lat', 1, 0, 0, 0, 'Roczny limit przychodu zwolnionego osób do 26 lat', 'INSTALACJA', NULL);

INSERT IGNORE INTO KPLimityMc (NrTablicyKP, DataZmiany, Lp, CzyPrzedzial, Kateg, Stopa, MinMc, MaxMc, Oper, DataCzas)
VALUES (1, '2022-07-01', 1, 1, '1', 12, 0, 10000, 'INSTALACJA', NULL),
    (1, '2022-07-01', 2, 1, '2', 32, 10000, 999999999.99, 'INSTALACJA', NULL),
    (3, '2022-07-01', 1, 0, '', 0, 300, 300, 'INSTALACJA', NULL);

INSERT IGNORE INTO KPLimityRok (NrTablicyKP, DataZmiany, Lp, CzyPrzedzial, Kateg, Stopa, MinRok, MaxRok, Oper, DataCzas)
VALUES (1, '2020-01-01', 1, 1, '1', 17, 0, 85528, 'INSTALACJA', NULL),
    (1, '2020-01-01', 2, 1, '2', 32, 85528, 999999999.99, 'INSTALACJA', NULL),
    (1, '2022-07-01', 1, 1, '1', 12, 0, 120000, 'INSTALACJA', NULL),
    (1, '2022-07-01', 2, 1, '2', 32, 120000, 999999999.99, 'INSTALACJA', NULL),
    (3, '2022-07-01', 1, 0, '', 0, 3600, 3600, 'INSTALACJA', NULL),
    (28, '2020-01-01', 1, 0, '', 0, 0, 85528, 'INSTALACJA', NULL);

-- Tablice PPK (etap PPK obliczenia listy, KPLPEtap10_PPK w CntrlListaPlac.Etap10RachunkiPPK.cs; wzór rachunków umów cywilnoprawnych
-- KPUCGenerujPPK): stopa w procentach w MinMc i MaxMc od 1.07.2019. Tablica 24 - wpłata podstawowa pracodawcy (S0PPK1),
-- 25 - wpłata uczestnika (S0PPK2 bez wpłaty indywidualnej), 26 - wpłata podstawowa uczestnika.
INSERT IGNORE INTO KPLimityNaglowki (NrTablicyKP, NazwaSkr, Kalendarzowo, RazyEtat, CzyKategorie, CzyProgresja, Opis255, Oper, DataCzas)
VALUES (24, 'PPK - wpłata podstawowa pracodawcy', 1, 0, 0, 0, 'Stopa wpłaty podstawowej finansowanej przez pracodawcę (%)', 'INSTALACJA', NULL),
    (25, 'PPK - wpłata uczestnika', 1, 0, 0, 0, 'Stopa wpłaty finansowanej przez uczestnika PPK (%)', 'INSTALACJA', NULL),
    (26, 'PPK - wpłata podstawowa uczestnika', 1, 0, 0, 0, 'Stopa wpłaty podstawowej finansowanej przez uczestnika PPK (%)', 'INSTALACJA', NULL);

INSERT IGNORE INTO KPLimityMc (NrTablicyKP, DataZmiany, Lp, CzyPrzedzial, Kateg, Stopa, MinMc, MaxMc, Oper, DataCzas)
VALUES (24, '2019-07-01', 1, 0, '', 0, 1.5, 1.5, 'INSTALACJA', NULL),
    (25, '2019-07-01', 1, 0, '', 0, 2, 2, 'INSTALACJA', NULL),
    (26, '2019-07-01', 1, 0, '', 0, 2, 2, 'INSTALACJA', NULL);
