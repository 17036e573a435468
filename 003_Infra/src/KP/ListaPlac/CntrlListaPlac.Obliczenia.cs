// Części CntrlListaPlac, których brakowało w częściach: obliczenie składnika algorytmem słownika algorytmów KP
// (KPOBLICZ_ALGORYTM: waga z wyrażenia algorytmu liczona przez NCalc na symbolach dni i godzin bufora robSymbole,
// potem algorytm o numerze z KPAlgorytmy), obsługa obliczonego składnika w buforach obliczeń (sumy kluczy,
// potrącenia, netto umowy), składniki ZUS tytułu ubezpieczenia, oświadczenia podatkowe osoby i etap podatku.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
    {
        /// <summary>Klucz zaliczania składników brutto (sektor 2 paska).</summary>
        private const string KluczBrutto = "0000002";
        /// <summary>Klucz zaliczania składników potrąceń (sektor 3 paska, wypłaty na minus).</summary>
        private const string KluczPotracen = "0000003";
        /// <summary>Klucz zaliczania dodatków do wypłaty poza brutto (sektor 4 paska).</summary>
        private const string KluczDodatkow = "0000004";

        /// <summary>
        /// Przelicza składnik algorytmem słownika algorytmów KP właściwym dla kodu składnika i systemu wynagradzania
        /// umowy (algorytm bez systemu - dowolny system). Wartość początkowa to wartość składnika podstawy z bieżących
        /// składników osoby (bez składnika podstawy - bieżąca wartość składnika), waga - wyrażenie wagi algorytmu
        /// z symbolami DKW, DRW, GRO, WE... (puste - 1) razy ilość ze składnika ilości. Bez aktywnego algorytmu
        /// składnik zostaje z wartościami, które ma. Wyniki: wartość listy, wartość w walucie listy i bilansowa.
        /// </summary>
        public void KPOBLICZ_ALGORYTM(KPWyplatySkladniki pKPWS, string pSysWynagr, DataTable robSymbole, DateTime pDataWyplaty,
            DataTable robSkladniki, out decimal wartLP, out decimal wartWalLP, out decimal wartBilLP)
        {
            wartLP = pKPWS.wartoscLP ?? 0;
            wartWalLP = pKPWS.wartoscWalutyLP ?? 0;
            wartBilLP = pKPWS.wartoscBilansowa ?? 0;

            KPAlgorytmy alg = KPAlgorytmy.DajObiektDlaKodSklSysWynagr(pKPWS.kodSkPl, pSysWynagr ?? "")
                ?? KPAlgorytmy.DajObiektDlaKodSklSysWynagr(pKPWS.kodSkPl, "");
            if (alg == null || alg.aktywny == false || alg.nrAlgorytmu == null) return;

            decimal wartPocz = string.IsNullOrEmpty(alg.kodSklPodstawy) ? wartLP : SumaSkladnikaOsoby(robSkladniki, alg.kodSklPodstawy, pKPWS.nrEwid.Value);

            Dictionary<string, decimal> symbole = new Dictionary<string, decimal>();
            foreach (DataRow r in robSymbole.Rows) symbole[(string)r["Symbol"]] = (decimal)r["Wartosc"];
            // Waga algorytmu 14 (składka tytułu ZUS) to udział tylko przy jednej stopie ubezpieczonego i płatnika definicji
            // tytułu (jak KPLPEtap30_KwotyWolneOdPotr); inaczej składka to stopa razy podstawa.
            bool bezWagi = alg.nrAlgorytmu == 14 && upr.DajDostepBd().PolDajInt("select count(*) from KPSlTytUZUSDef where KodProcSklUbezp=@0 AND KodProcSklPlatnik=@0 AND (KodSklUbezp=@1 OR KodSklPlatnik=@1)",
                alg.kodSklPodstawy, DbType.AnsiString, Math.Max(1, alg.kodSklPodstawy.Length), alg.kodSkladn, DbType.AnsiString, Math.Max(1, alg.kodSkladn.Length)) == 0;
            decimal waga = bezWagi || string.IsNullOrWhiteSpace(alg.wagaWyrazenie) ? 1 : KPObliczWyrazenie(alg.wagaWyrazenie, symbole);
            if (!string.IsNullOrEmpty(alg.kodSklIlosc)) waga *= SumaSkladnikaOsoby(robSkladniki, alg.kodSklIlosc, pKPWS.nrEwid.Value);

            int id = alg.idAlgorytmu.Value;
            switch (alg.nrAlgorytmu.Value)
            {
                case 1: wartLP = KPAlgorytm1_Oblicz(id, wartPocz, pKPWS, pDataWyplaty, waga); break;
                case 2: wartLP = KPAlgorytm2_Oblicz(id, wartPocz, pKPWS, pDataWyplaty, waga, robSkladniki); break;
                case 3: wartLP = KPAlgorytm3_Oblicz(id, wartPocz, pKPWS, pDataWyplaty, waga, robSkladniki); break;
                case 4: wartLP = KPAlgorytm4_Oblicz(id, wartPocz, pKPWS, pDataWyplaty, waga, robSkladniki); break;
                case 5: wartLP = KPAlgorytm5_Oblicz(id, wartPocz, pKPWS, pDataWyplaty, waga); break;
                case 6: wartLP = KPAlgorytm6_Oblicz(id, wartPocz, pKPWS, pDataWyplaty, waga); break;
                case 7:
                    UmowaIdentyfikator idPierwszej = KPKUPiC.DajPierwszaUmoweWCiaglosci(
                        new UmowaIdentyfikator(pKPWS.nrEwid.Value, pKPWS.typUmowy.Value, pKPWS.nrUmowyWyplaty));
                    KPKUPiC pierwsza = KPKUPiC.DajObiekt(idPierwszej.TypUmowyKod, idPierwszej.NrEwid, idPierwszej.NrUmowy);
                    wartLP = KPAlgorytm7_Oblicz(id, wartPocz, pKPWS, pDataWyplaty, pierwsza == null ? pDataWyplaty : pierwsza.dataUmowyOd, waga, robSkladniki);
                    break;
                case 9:
                    KPKUPiC umowa = KPKUPiC.DajObiekt(pKPWS.typUmowy.Value, pKPWS.nrEwid.Value, pKPWS.nrUmowyWyplaty);
                    DateTime dataZwolnienia = umowa == null ? pDataWyplaty
                        : umowa.dataZakoncz != XKPConst.DataZerowa ? umowa.dataZakoncz
                        : umowa.dataUmowyDo != XKPConst.DataZerowa ? umowa.dataUmowyDo : pDataWyplaty;
                    wartLP = KPAlgorytm9_Oblicz(id, wartPocz, pKPWS, pDataWyplaty, dataZwolnienia, waga, robSkladniki);
                    break;
                case 10:
                    wartLP = pDataWyplaty.Year >= 2022 ? KPAlgorytm10_Oblicz_Nowy_PolskiLad(id, wartPocz, pKPWS, pDataWyplaty, waga, robSkladniki)
                        : KPAlgorytm10_Oblicz(id, wartPocz, pKPWS, pDataWyplaty, waga, robSkladniki);
                    break;
                case 11: wartLP = KPAlgorytm11_Oblicz(id, wartPocz, pKPWS, robSkladniki, waga, pDataWyplaty); break;
                case 12: wartLP = KPAlgorytm12_Oblicz(id, wartPocz, pKPWS, pDataWyplaty, robSkladniki, waga); break;
                case 14: wartLP = KPAlgorytm14_Oblicz(id, wartPocz, pKPWS, pDataWyplaty, waga, robSkladniki); break;
                case 16: wartLP = KPAlgorytm16_Oblicz(id, wartPocz, pKPWS, pDataWyplaty, waga, robSkladniki); break;
                case 17: wartLP = KPAlgorytm17_Oblicz(id, wartPocz, pKPWS, pDataWyplaty, waga, robSkladniki); break;
                case 18: wartLP = KPAlgorytm18_Oblicz(id, wartPocz, pKPWS, pDataWyplaty, waga, robSkladniki); break;
                case 20: wartLP = KPAlgorytm20_Oblicz(id, wartPocz, pKPWS, pDataWyplaty, waga, robSkladniki); break;
                // Algorytmy bez własnej metody na liście (podstawy liczone w słowniku algorytmów): wartość razy waga.
                default: wartLP = KPAlg_ZaokrWyniku(alg.kodSkladn, wartPocz * waga); break;
            }

            // Waluta bilansowa: kurs składnika do waluty bilansowej (brak - 1); waluta listy: kurs do waluty listy.
            decimal kursBil = pKPWS.kursDoWalutyBilansowej.HasValue && pKPWS.kursDoWalutyBilansowej.Value != 0 ? pKPWS.kursDoWalutyBilansowej.Value : 1;
            decimal kursLP = pKPWS.kursDoWalutyLP.HasValue && pKPWS.kursDoWalutyLP.Value != 0 ? pKPWS.kursDoWalutyLP.Value : 1;
            wartBilLP = wartLP * kursBil;
            wartWalLP = Math.Round(wartBilLP / kursLP, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>Suma wartości listy składnika osoby w bieżących składnikach obliczeń.</summary>
        private static decimal SumaSkladnikaOsoby(DataTable robSkladniki, string kodSkl, int nrEwid)
        {
            decimal suma = 0;
            foreach (DataRow r in robSkladniki.Rows)
                if (r.RowState != DataRowState.Deleted && Convert.ToString(r["KodSkPl"]).Trim() == kodSkl.Trim()
                    && Convert.ToInt32(r["NrEwid"]) == nrEwid && !(r["WartoscLP"] is DBNull))
                    suma += (decimal)r["WartoscLP"];
            return suma;
        }

        /// <summary>
        /// Obsługuje obliczony składnik: zmienione wartości składnika zapisanego na liście zapisuje, dolicza go do sumy jego klucza zaliczania (0000001-0000005), składnik
        /// potrąceń (klucz 0000003 albo kolejność potrącania) zapisuje w buforze potrąceń (kolejność, kod, wartości,
        /// pozycja listy), a w wartLPSuma zwraca netto umowy w walucie listy: brutto minus potrącenia plus dodatki.
        /// </summary>
        public void KPOBLICZ_Obsluga_Skladnika(KPWyplatySkladniki pKPWS, char pRejestr, int pRok, int pMiesiac, int pNrListy, int pNrEwid,
            string pKodSkl, decimal pWartosc, decimal pWartoscWaluta, decimal pWartoscBilansowa, int pIdPozycjiLP,
            DataTable robSumaKlucza, DataTable robSkladniki, DataTable robSumaPotracen, string pSysWynagr, out decimal wartLPSuma)
        {
            // Składnik zapisany na liście (ta sama pozycja, osoba i kod) dostaje wyliczone wartości i etap obliczenia;
            // nowe wiersze bufora zapisuje wołający po obliczeniu.
            KPWyplatySkladniki zapisany = pKPWS.okresO == null || pKPWS.nrListy == null ? null
                : KPWyplatySkladniki.DajObiekt(pKPWS.okresO.Value, pRejestr, pRok, pMiesiac, pNrListy, pIdPozycjiLP);
            if (zapisany != null && zapisany.nrEwid == pNrEwid && (zapisany.kodSkPl ?? "").Trim() == pKodSkl
                && (zapisany.wartoscLP != pWartosc || zapisany.wartoscBilansowa != pWartoscBilansowa || zapisany.wartoscWalutyLP != pWartoscWaluta
                    || zapisany.pochodzenieEtap != pKPWS.pochodzenieEtap))
            {
                zapisany.wartoscLP = pWartosc;
                zapisany.wartoscBilansowa = pWartoscBilansowa;
                zapisany.wartoscWalutyLP = pWartoscWaluta;
                zapisany.pochodzenieEtap = pKPWS.pochodzenieEtap;
                zapisany.Modyfikuj();
            }

            string klucz = KPOpisKlZal.DajKodKluczaDla12345(pKodSkl);
            if (klucz.Length > 0)
            {
                DataRow s = robSumaKlucza.Rows.Find(klucz);
                if (s == null)
                    robSumaKlucza.Rows.Add(klucz, pWartosc, pWartoscBilansowa, pWartoscWaluta);
                else
                {
                    s["WartoscLP"] = (decimal)s["WartoscLP"] + pWartosc;
                    s["WartoscBilansowa"] = (decimal)s["WartoscBilansowa"] + pWartoscBilansowa;
                    s["WartoscWalutyLP"] = (decimal)s["WartoscWalutyLP"] + pWartoscWaluta;
                }
            }

            int kolejnoscPotrac = pKPWS.kolejnoscPotracania ?? 0;
            if (kolejnoscPotrac == 0 && klucz == KluczPotracen)
            {
                XSlSkPl skl = XSlSkPl.DajObiekt(pKodSkl);
                kolejnoscPotrac = skl == null || skl.kolejnoscPotrac == 0 ? 1 : skl.kolejnoscPotrac;
            }
            if (klucz == KluczPotracen && pWartoscWaluta != 0)
            {
                DataRow p = robSumaPotracen.Rows.Find(new object[] { (short)kolejnoscPotrac, pKodSkl });
                if (p == null)
                    robSumaPotracen.Rows.Add((short)kolejnoscPotrac, pKodSkl, pWartosc, pWartoscBilansowa, pWartoscWaluta, pIdPozycjiLP);
                else
                {
                    p["WartoscLP"] = (decimal)p["WartoscLP"] + pWartosc;
                    p["WartoscBilansowa"] = (decimal)p["WartoscBilansowa"] + pWartoscBilansowa;
                    p["WartoscWalutyLP"] = (decimal)p["WartoscWalutyLP"] + pWartoscWaluta;
                }
            }

            // Składnik aktywnego algorytmu systemu umowy (albo bez systemu) z podstawą z tego składnika (np. składka ZUS
            // ze stopy procentowej etapu ubezpieczeń), którego osoba nie ma w buforze, dochodzi do bufora do obliczenia
            // ("19") z kolejnościami słownika składników; po obliczeniu wołający zapisuje go na liście.
            DataRow wzor = robSkladniki.Rows.Find(pIdPozycjiLP);
            foreach (int idAlg in KPAlgorytmy.DajAlgorytmyZalezneOdSkladnika(pKodSkl))
            {
                KPAlgorytmy alg = KPAlgorytmy.DajObiekt(idAlg);
                XSlSkPl wynik = XSlSkPl.DajObiekt(alg.kodSkladn);
                if (wzor == null || wynik == null || alg.aktywny != true || alg.kodSklPodstawy != pKodSkl || !(string.IsNullOrEmpty(alg.sysWynagr) || alg.sysWynagr == pSysWynagr)
                    || robSkladniki.Select("NrEwid=" + pNrEwid + " AND KodSkPl='" + alg.kodSkladn + "'").Length > 0) continue;
                DataRow n = robSkladniki.NewRow();
                n.ItemArray = wzor.ItemArray;
                n["IdPozycjiLP"] = Math.Max(KPWyplatySkladniki.DajMaxIdPozycjiLP(pKPWS.okresO.Value, pRejestr, pRok, pMiesiac, pNrListy),
                    robSkladniki.AsEnumerable().Max(r => Convert.ToInt32(r["IdPozycjiLP"]))) + 1;
                n["KodSkPl"] = alg.kodSkladn;
                n["WartoscLP"] = n["WartoscBilansowa"] = n["WartoscWalutyLP"] = 0m;
                n["PochodzenieEtap"] = "19";
                n["KolejnoscObliczania"] = wynik.kolejnoscOblicz;
                n["KolejnoscPotracania"] = wynik.kolejnoscPotrac;
                robSkladniki.Rows.Add(n);
            }

            wartLPSuma = SumaKlucza(robSumaKlucza, KluczBrutto) - SumaKlucza(robSumaKlucza, KluczPotracen) + SumaKlucza(robSumaKlucza, KluczDodatkow);
        }

        private static decimal SumaKlucza(DataTable robSumaKlucza, string klucz)
        {
            DataRow r = robSumaKlucza.Rows.Find(klucz);
            return r == null ? 0 : (decimal)r["WartoscWalutyLP"];
        }

        /// <summary>
        /// Składniki listy płac składki ZUS danego typu dla kodu tytułu ubezpieczenia (definicja KPSlTytUZUSDef ważna
        /// na datę): składnik procentu części ubezpieczonego z jej stopą (gdy ubezpieczony ją płaci) oraz składnik
        /// procentu części płatnika z jej stopą (gdy płatnik ją płaci; on jest też składnikiem dodatkowym). Stopa to
        /// maksimum tablicy limitów składnika procentu na datę. Brak definicji - bez składników.
        /// </summary>
        public void Daj_SklWe_ZUS(string pKodUbZUS, string pTypSkladki, bool pObowPlatnik, bool pObowUbezp, DateTime pData,
            out string skladNaPracowniku, out string skladNaDodatkowe, out string skladNaPlatniku, out decimal procWynagr, out decimal procDodatkowe)
        {
            skladNaPracowniku = skladNaDodatkowe = skladNaPlatniku = null;
            procWynagr = procDodatkowe = 0;
            KPSlTytUZUSDef def = KPSlTytUZUSDef.DajObiektDoDaty(pKodUbZUS, pTypSkladki, pData);
            if (def == null) return;
            if (pObowUbezp && !string.IsNullOrEmpty(def.kodProcSklUbezp))
            {
                skladNaPracowniku = def.kodProcSklUbezp;
                procWynagr = StopaSkladnika(def.kodProcSklUbezp, pData);
            }
            if (pObowPlatnik && !string.IsNullOrEmpty(def.kodProcSklPlatnik))
            {
                skladNaPlatniku = skladNaDodatkowe = def.kodProcSklPlatnik;
                procDodatkowe = StopaSkladnika(def.kodProcSklPlatnik, pData);
            }
        }

        /// <summary>Stopa procentowa składnika: maksimum jego tablicy limitów na datę (brak tablicy - 0).</summary>
        private static decimal StopaSkladnika(string kodSkl, DateTime data)
        {
            XSlSkPl skl = XSlSkPl.DajObiekt(kodSkl);
            if (skl == null || skl.nrTablicyKP == 0) return 0;
            KPLimityMc lim = KPLimityMc.DajObiektNajstarszyDoDatyMinLp(skl.nrTablicyKP, data);
            return lim == null ? 0 : lim.maxMc;
        }

        /// <summary>
        /// Oświadczenia podatkowe osoby (KPKOPOswiadczRok, dotyczy '1' - podatek) z roku wypłaty złożone do dnia
        /// wypłaty, wg numeru oświadczenia: 1 nierezydent (beneficjent), 2 i 3 ulga dla pracowników wg algorytmu
        /// miesięcznego (i z przychodem pozostałym), 4 ulga od przychodu do ulgi, 5 zwrot ulgi z automatu,
        /// 6 ulga z przychodu pozostałego włącznie z kosztami. Brak oświadczenia - fałsz.
        /// </summary>
        public void DajOswiadczeniaPodatkoweDoZastosowania(int nrEwid, char rejestr, DateTime dataWyplaty, out bool benRezydent,
            out bool ulgaAlgZMM, out bool ulgaAlgZMMP, out bool ulgaPrzychDoUlgi, out bool chceZwrotUlgiZAutomatu, out bool ulgaAlgZMMPincK)
        {
            bool[] osw = new bool[7];
            foreach (DataRow r in KPKOPOswiadczRok.DajTabele(nrEwid, '1', dataWyplaty.Year).Rows)
            {
                KPKOPOswiadczRok o = KPKOPOswiadczRok.DataRow2KPKOPOswiadczRok(r);
                if (o.nrOswiadczenia >= 1 && o.nrOswiadczenia <= 6 && (o.dataOswiadczenia == null || o.dataOswiadczenia <= dataWyplaty))
                    osw[o.nrOswiadczenia.Value] = o.wartBit == true;
            }
            benRezydent = osw[1];
            ulgaAlgZMM = osw[2];
            ulgaAlgZMMP = osw[3];
            ulgaPrzychDoUlgi = osw[4];
            chceZwrotUlgiZAutomatu = osw[5];
            ulgaAlgZMMPincK = osw[6];
        }

        /// <summary>
        /// Etap podatku umowy: dla każdego aktywnego algorytmu podatku (nr 10) systemu wynagradzania umowy (albo bez
        /// systemu) dopisuje do listy jego składnik do obliczenia ("19") ze stopą pierwszego progu (najniższe Lp) tablicy
        /// limitów składnika na dzień wypłaty jako wartością początkową, jeśli go na liście nie ma. Fałsz, gdy składnik podatku ma
        /// tablicę limitów bez stopy na ten dzień (brak limitów podatkowych).
        /// </summary>
        public bool KPLPEtap10_Podatek_Nowa(char pRejestr, int pOkresO, int pRok, int pMiesiac, int pNrListy, int pNrEwid, char pTypUmowy,
            char pPodstDodat, string pNrUmowyWyplaty, int pIndeksK)
        {
            KPWyplatyRejestr rejestr = KPWyplatyRejestr.DajObiekt(pOkresO, pRejestr, pRok, pMiesiac, pNrListy);
            DateTime dataWyplaty = rejestr.dataWyplaty.Value;
            KPKHP khp = KPKHP.DajObiektOstatniPrzedDataTylkoUA(pNrEwid, pTypUmowy, pNrUmowyWyplaty, new RokMiesiac(pRok, pMiesiac).KoniecMiesiaca);
            string sysWynagr = khp == null ? "" : khp.sysWynagr ?? "";
            foreach (KPAlgorytmy alg in KPAlgorytmy.DajAlgorytmyDlaNrAlg(10))
            {
                if (alg.aktywny == false || !(string.IsNullOrEmpty(alg.sysWynagr) || alg.sysWynagr == sysWynagr)) continue;
                XSlSkPl skl = XSlSkPl.DajObiekt(alg.kodSkladn);
                if (skl == null) continue;
                decimal stopa = 0;
                if (skl.nrTablicyKP > 0)
                {
                    KPLimityMc lim = KPLimityMc.DajObiektMinLp(skl.nrTablicyKP, dataWyplaty);
                    if (lim == null) return false;
                    stopa = lim.stopa;
                }
                if (KPWyplatySkladniki.CzyIstnieje(pOkresO, pRejestr, pRok, pMiesiac, pNrListy, pNrEwid, pNrUmowyWyplaty, alg.kodSkladn)) continue;
                DopiszSkladnikDoObliczenia(rejestr, pNrEwid, pTypUmowy, pNrUmowyWyplaty, pNrUmowyWyplaty, pPodstDodat, skl, stopa,
                    dataWyplaty.Year, dataWyplaty.Month, pIndeksK, null, null, null, null, null, 0);
            }
            return true;
        }

        /// <summary>
        /// Dopisuje do listy składnik do obliczenia algorytmem (pochodzenie "19") z wartością początkową w walucie
        /// składnika, kolejnościami obliczania i potrącania ze słownika składników oraz danymi absencji lub zasiłku.
        /// </summary>
        private void DopiszSkladnikDoObliczenia(KPWyplatyRejestr rejestr, int nrEwid, char typUmowy, string nrUmowyWyplaty, string nrUmowy,
            char podstDodat, XSlSkPl skl, decimal wartosc, int rokNal, int mcNal, int indeksK, int? nrAbsencji, int? nrZasilku,
            DateTime? absOd, DateTime? absDo, decimal? dniRob, decimal godzRob)
        {
            string waluta = string.IsNullOrEmpty(skl.syWaluty) ? rejestr.syWaluty : skl.syWaluty.ToUpper();
            KPWyplatySkladniki s = new KPWyplatySkladniki(rejestr.okresO, rejestr.rejestrLP, rejestr.rokObrach, rejestr.mcObrach, rejestr.nrListy, 0,
                nrEwid, nrUmowyWyplaty, typUmowy, nrUmowy, podstDodat, skl.kodSkl, "", wartosc, nrAbsencji, nrZasilku, absOd, absDo,
                rokNal, mcNal, 0, waluta, 1, wartosc, 1, wartosc, "", "", "19", skl.kolejnoscOblicz, skl.kolejnoscPotrac, 0, dniRob, godzRob,
                indeksK, upr.Login, DateTime.Now);
            if (rejestr.syWaluty != null && waluta != rejestr.syWaluty)
            {
                s.wartoscWalutyLP = 0;
                s.kursDoWalutyLP = 0;
                KPLPOblicz_WyplatyWaluty(XFirmaCechy.DajWaluteBilansowa(rejestr.okresO.Value), s, rejestr);
            }
            s.DopiszAutoLP();
        }
    }
}
