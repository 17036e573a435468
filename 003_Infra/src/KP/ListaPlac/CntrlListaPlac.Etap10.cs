// Części etapu 10 (generowanie składników osoby na liście płac) CntrlListaPlac, których brakowało w częściach,
// wołane przez pętlę etapu (CntrlListaPlac.Etap10Petla) i wycofywanie list (.CofanieEtapu, .SkladnikiWprowadzone): absencje (nieobecności umowy w miesiącu
// należnym, kod nieobecności to kod składnika typu A), zasiłki z kartoteki zasiłkowej, ekwiwalent za urlop, czas pracy z ewidencji,
// dodatek stażowy, rachunki umów cywilnoprawnych i pożyczki (składniki stałe typu P potrącane dokumentem "PP").
// Składniki do obliczenia algorytmem dostają pochodzenie "19" (przelicza je KPOblicz_Proc), pozostałe "10".
using System;
using System.Data;
using System.Linq;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
    {
        /// <summary>Symbol dokumentu płacowego potrącenia raty pożyczki.</summary>
        private const string SymbolDokPozyczki = "PP";

        /// <summary>
        /// Absencje umowy w miesiącu należnym (typ składnika A): część nieobecności w miesiącu z dniami i godzinami
        /// roboczymi wg kalendarza umowy jako składnik do obliczenia. Za miesiące wstecz tylko nieobecności jeszcze
        /// nierozliczone; nieobecność już na liście pomija. Wzorzec z wykazem składników ogranicza je do wykazu.
        /// </summary>
        private void KPLPEtap10_Absencje(char pRejestr, int pOkres, int pRok, int pMiesiac, int pNrListy, int pNrEwid, char pTypUmowy,
            string pNrUmowyWyplaty, int pRokNal, int pMiesNal, string pWzorzec, bool pWstecz, string pNrUmowy, char pPodstDodat)
        {
            KPWyplatyRejestr rejestr = KPWyplatyRejestr.DajObiekt(pOkres, pRejestr, pRok, pMiesiac, pNrListy);
            if (rejestr == null) return;
            RokMiesiac miesiac = new RokMiesiac(pRokNal, pMiesNal);
            int indeksK = SzukajXIndeksK(pRok, pMiesiac, pNrEwid, pTypUmowy, pNrUmowyWyplaty);
            bool wykazWzorca = !string.IsNullOrEmpty(pWzorzec) && KPWyplatyWzorceSkladniki.DajWszystkoWzorzecLp(pWzorzec, new DataTable()).Rows.Count > 0;
            CntrlAbsencje logikaAbs = new CntrlAbsencje(upr);

            foreach (DataRow r in KPAbsenc.DajWszystkoNrEwid(pNrEwid, new DataSet()).Tables[0].Rows)
            {
                KPAbsenc abs = KPAbsenc.DataRow2KPAbsenc(r);
                if (abs.typUmowy != pTypUmowy || abs.nrUmowy != pNrUmowy || abs.anulowanie == true || abs.dataOd == null || abs.dataDo == null) continue;
                if (abs.podstDodat != null && abs.podstDodat != pPodstDodat) continue;
                DateTime od = abs.dataOd.Value.Date > miesiac.PoczatekMiesiaca ? abs.dataOd.Value.Date : miesiac.PoczatekMiesiaca;
                DateTime doDnia = abs.dataDo.Value.Date < miesiac.KoniecMiesiaca ? abs.dataDo.Value.Date : miesiac.KoniecMiesiaca;
                if (od > doDnia) continue;
                XSlSkPl skl = XSlSkPl.DajObiekt(abs.kodAbsencji);
                if (skl == null || skl.sySlowSkPl != 'A') continue;
                if (wykazWzorca && !KPWyplatyWzorceSkladniki.CzyIstnieje(pWzorzec, skl.kodSkl)) continue;
                if (pWstecz)
                {
                    DateTime? rozliczona = KPWyplatySkladniki.DajOstatniaDateRozliczonaDlaNrAbsencji(pTypUmowy, pNrEwid, abs.nrAbsencji.Value);
                    if (rozliczona != null && rozliczona.Value >= doDnia) continue;
                }
                if (KPWyplatySkladniki.CzyIstniejeZNrEwidKodSkladnikaNrAbsencjiIndeksK(pOkres, pRejestr, pRok, pMiesiac, pNrListy, pNrEwid, skl.kodSkl,
                    abs.nrAbsencji.Value, indeksK, pNrUmowyWyplaty, od)) continue;

                DniGodzRobocze czas;
                logikaAbs.KPKalCzasRob(od, doDnia, pNrEwid, pTypUmowy.ToString(), pNrUmowy, out czas);
                DopiszSkladnikDoObliczenia(rejestr, pNrEwid, pTypUmowy, pNrUmowyWyplaty, pNrUmowy, pPodstDodat, skl, czas.DniRobocze,
                    pRokNal, pMiesNal, indeksK, abs.nrAbsencji, null, od, doDnia, czas.DniRobocze,
                    czas.GodzinyRobocze.DecimalHM);
            }
        }

        /// <summary>
        /// Zasiłki ZUS umowy z kartoteki zasiłkowej do wypłaty na liście miesiąca (RokMcLPZas), jeszcze bez listy: na listę
        /// z kwotą zasiłku, jak je przekazuje kartoteka (CntrlKPPla.PrzekazanieDoListyPlacPlaZasilki). Wzorzec z wykazem składników ogranicza je do wykazu.
        /// </summary>
        private void KPLPEtap10_Zasilki(char pRejestr, int pOkres, int pRok, int pMiesiac, int pNrListy, int pNrEwid, char pTypUmowy,
            string pNrUmowyWyplaty, int pRokNal, int pMiesNal, string pWzorzec, string pNrUmowy)
        {
            RokMiesiac miesiacListy = new RokMiesiac(pRok, pMiesiac);
            bool wykazWzorca = !string.IsNullOrEmpty(pWzorzec) && KPWyplatyWzorceSkladniki.DajWszystkoWzorzecLp(pWzorzec, new DataTable()).Rows.Count > 0;
            foreach (DataRow r in KPZasChor.DajWierszeWOkresie(pNrEwid, new DateTime(1900, 1, 1), miesiacListy.KoniecMiesiaca).Rows)
            {
                KPZasChor zasilek = KPZasChor.DataRow2KPZasChor(r);
                if (zasilek.typUmowy != pTypUmowy || zasilek.nrUmowy != pNrUmowy || zasilek.rokMcLPZas != string.Format("{0:0000}{1:00}", pRok, pMiesiac)
                    || zasilek.nrListyZas.GetValueOrDefault(0) != 0 || (wykazWzorca && !KPWyplatyWzorceSkladniki.CzyIstnieje(pWzorzec, zasilek.kodZasilku))) continue;
                new Kadry.KPPLA.CntrlKPPla(upr).PrzekazanieDoListyPlacPlaZasilki(zasilek, null, null, miesiacListy, pNrListy);
            }
        }

        /// <summary>
        /// Ekwiwalent za niewykorzystany urlop umowy zakończonej w miesiącu listy: składnik typu podanego parametrem
        /// GFSDNI_EKU do obliczenia algorytmem (raz dla osoby), jeśli go na liście nie ma.
        /// </summary>
        private void KPLPEtap10_EkwiwalentUrlop(char pRejestr, int pOkres, int pRok, int pMiesiac, int pNrListy, int pNrEwid, char pTypUmowy,
            string pNrUmowyWyplaty, int pRokNal, int pMiesNal, string pKodSkladnikaEKU)
        {
            KPKUPiC umowa = KPKUPiC.DajObiekt(pTypUmowy, pNrEwid, pNrUmowyWyplaty);
            if (umowa == null) return;
            DateTime koniec = umowa.dataZakoncz != XKPConst.DataZerowa ? umowa.dataZakoncz : umowa.dataUmowyDo;
            RokMiesiac miesiac = new RokMiesiac(pRokNal, pMiesNal);
            if (koniec == XKPConst.DataZerowa || koniec < miesiac.PoczatekMiesiaca || koniec > miesiac.KoniecMiesiaca) return;
            XSlSkPl skl = XSlSkPl.DajObiekt(pKodSkladnikaEKU.Trim());
            if (skl == null || KPWyplatySkladniki.CzyIstnieje(pOkres, pRejestr, pRok, pMiesiac, pNrListy, pNrEwid, pNrUmowyWyplaty, skl.kodSkl)) return;
            DopiszSkladnikDoObliczenia(KPWyplatyRejestr.DajObiekt(pOkres, pRejestr, pRok, pMiesiac, pNrListy), pNrEwid, pTypUmowy, pNrUmowyWyplaty,
                pNrUmowyWyplaty, umowa.podstDodat, skl, 0, pRokNal, pMiesNal, SzukajXIndeksK(pRok, pMiesiac, pNrEwid, pTypUmowy, pNrUmowyWyplaty),
                null, null, null, null, null, 0);
        }

        /// <summary>
        /// Czas pracy z ewidencji umowy o pracę w miesiącu listy: godziny zapisów z kodem składnika godzin, jeszcze
        /// nie przypisanych do listy, zsumowane na składnik, jako składniki do obliczenia (wartość początkowa -
        /// godziny), jeśli składnika godzin nie ma już na liście.
        /// </summary>
        private void KPLPEtap10_CzasPracy(char pRejestr, int pOkres, int pRok, int pMiesiac, int pNrListy, int pNrEwid, string pNrUmowyWyplaty,
            char pPodstDodat, int pIndeksK, string pNrUmowy)
        {
            KPWyplatyRejestr rejestr = KPWyplatyRejestr.DajObiekt(pOkres, pRejestr, pRok, pMiesiac, pNrListy);
            RokMiesiac miesiac = new RokMiesiac(pRok, pMiesiac);
            DataTable zapisy = KPCzPEwid.DajWierszeNrEwidTypUmowyNrUmowyDataOdDo(pNrEwid, '1', pNrUmowy, miesiac.PoczatekMiesiaca, miesiac.KoniecMiesiaca);
            var grupy = zapisy.Rows.Cast<DataRow>().Select(KPCzPEwid.DataRow2KPCzPEwid)
                .Where(z => !string.IsNullOrEmpty(z.kodSklGodzin) && z.nrListyPlac == null && (z.czasPracy ?? 0) != 0)
                .GroupBy(z => z.kodSklGodzin.Trim());
            foreach (var g in grupy)
            {
                XSlSkPl skl = XSlSkPl.DajObiekt(g.Key);
                if (skl == null || KPWyplatySkladniki.CzyIstnieje(pOkres, pRejestr, pRok, pMiesiac, pNrListy, pNrEwid, pNrUmowyWyplaty, skl.kodSkl)) continue;
                WymiarCzasuHMS godziny = WymiarCzasuHMS.Zero;
                foreach (KPCzPEwid z in g) godziny = godziny.Dodaj(WymiarCzasuHMS.FromInfraSqlHM(z.czasPracy));
                DopiszSkladnikDoObliczenia(rejestr, pNrEwid, '1', pNrUmowyWyplaty, pNrUmowy, pPodstDodat, skl, godziny.DecimalHM,
                    pRok, pMiesiac, pIndeksK, null, null, null, null, null, godziny.DecimalHM);
            }
        }

        /// <summary>
        /// Dodatek stażowy: dla rodzajów stażu ze składnikiem (nie absencji) wymiar (procent) z tabeli wymiarów stażu
        /// na lata stażu od początku ciągłości zatrudnienia do końca miesiąca należnego, jako składnik do obliczenia
        /// (wartość początkowa - wymiar); bez wymiaru albo gdy składnik już jest na liście - nic.
        /// </summary>
        private void KPLPEtap10_Staz(char pRejestr, int pOkres, int pRok, int pMiesiac, int pNrListy, int pNrEwid, char pTypUmowy,
            string pNrUmowyWyplaty, int pRokNal, int pMiesNal, char pPodstDodat)
        {
            UmowaIdentyfikator idPierwszej = KPKUPiC.DajPierwszaUmoweWCiaglosci(new UmowaIdentyfikator(pNrEwid, pTypUmowy, pNrUmowyWyplaty));
            KPKUPiC pierwsza = KPKUPiC.DajObiekt(idPierwszej.TypUmowyKod, idPierwszej.NrEwid, idPierwszej.NrUmowy);
            if (pierwsza == null) return;
            DateTime koniec = new RokMiesiac(pRokNal, pMiesNal).KoniecMiesiaca;
            decimal lata = koniec.Year - pierwsza.dataUmowyOd.Year - (koniec.DayOfYear < pierwsza.dataUmowyOd.DayOfYear ? 1 : 0);
            KPWyplatyRejestr rejestr = KPWyplatyRejestr.DajObiekt(pOkres, pRejestr, pRok, pMiesiac, pNrListy);
            foreach (DataRow r in KPStazNaglowki.DajWszystkoDlaKodSklTakiZeSySlowSkPlNieA().Rows)
            {
                KPStazNaglowki nagl = KPStazNaglowki.DataRow2KPStazNaglowki(r);
                XSlSkPl skl = XSlSkPl.DajObiekt(nagl.kodSkl);
                KodOpis[] tabele = KPStazTWymiary.DajTabeleDlaStazu(nagl.rodzStazu);
                if (skl == null || tabele.Length == 0) continue;
                KPStazTWymiary wymiar = KPStazTWymiary.DajObiekt(nagl.rodzStazu, int.Parse(tabele[0].Kod), lata);
                if (wymiar == null || wymiar.wymiar == 0
                    || KPWyplatySkladniki.CzyIstnieje(pOkres, pRejestr, pRok, pMiesiac, pNrListy, pNrEwid, pNrUmowyWyplaty, skl.kodSkl)) continue;
                DopiszSkladnikDoObliczenia(rejestr, pNrEwid, pTypUmowy, pNrUmowyWyplaty, pNrUmowyWyplaty, pPodstDodat, skl, wymiar.wymiar, pRokNal, pMiesNal,
                    SzukajXIndeksK(pRok, pMiesiac, pNrEwid, pTypUmowy, pNrUmowyWyplaty), null, null, null, null, null, 0);
            }
        }

        /// <summary>
        /// Rachunki umowy cywilnoprawnej do wypłaty w miesiącu listy (data rachunku do końca miesiąca, jeszcze nie
        /// wypłacone): ich składniki na listę (KPLPEtap10_RachSkl), rachunek oznaczony jako wypłacony.
        /// </summary>
        private void KPLPEtap10_Rachunki(char pRejestr, int pOkres, int pRok, int pMiesiac, int pNrListy, int pNrEwid, char pTypUmowy,
            string pNrUmowyWyplaty, char pPodstDodat, string pWzorzec)
        {
            DateTime koniec = new RokMiesiac(pRok, pMiesiac).KoniecMiesiaca;
            int indeksK = SzukajXIndeksK(pRok, pMiesiac, pNrEwid, pTypUmowy, pNrUmowyWyplaty);
            foreach (KPUCRachunki rach in KPUCRachunki.DajRachunkiDlaUmowy(pNrEwid, pNrUmowyWyplaty, pTypUmowy))
            {
                if (rach.wskWyplaty == true || rach.dataRachunku == null || rach.dataRachunku.Value > koniec) continue;
                KPLPEtap10_RachSkl(pRejestr, pOkres, pRok, pMiesiac, pNrListy, pNrEwid, pTypUmowy, pNrUmowyWyplaty, pPodstDodat, indeksK, rach);
                rach.wskWyplaty = true;
                rach.Modyfikuj();
            }
        }

        /// <summary>
        /// Raty pożyczek osoby: składniki stałe typu P umowy ważne w miesiącu listy jako potrącenia z dokumentem "PP"
        /// (wartość - rata), jeśli ich na liście nie ma.
        /// </summary>
        private void KPLPEtap10_pozyczki(char pRejestr, int pOkres, int pRok, int pMiesiac, int pNrListy, int pNrEwid, string pNrUmowyWyplaty, int pIndeksK)
        {
            KPWyplatyRejestr rejestr = KPWyplatyRejestr.DajObiekt(pOkres, pRejestr, pRok, pMiesiac, pNrListy);
            RokMiesiac miesiac = new RokMiesiac(pRok, pMiesiac);
            foreach (DataRow r in KPStaleSkladniki.DajWiersze(pNrEwid, pNrUmowyWyplaty).Rows)
            {
                XSlSkPl skl = XSlSkPl.DajObiekt(Convert.ToString(r["KodSkladnika"]).Trim());
                if (skl == null || skl.sySlowSkPl != 'P' || r["Wartosc"] is DBNull) continue;
                if ((DateTime)r["OdDnia"] > miesiac.KoniecMiesiaca || (!(r["DoDnia"] is DBNull) && (DateTime)r["DoDnia"] < miesiac.PoczatekMiesiaca)) continue;
                string typ = Convert.ToString(r["TypUmowy"]);
                if (KPWyplatySkladniki.CzyIstnieje(pOkres, pRejestr, pRok, pMiesiac, pNrListy, pNrEwid, pNrUmowyWyplaty, skl.kodSkl)) continue;
                decimal rata = (decimal)r["Wartosc"];
                KPWyplatySkladniki s = new KPWyplatySkladniki(pOkres, pRejestr, pRok, pMiesiac, pNrListy, 0, pNrEwid, pNrUmowyWyplaty,
                    typ.Length > 0 ? typ[0] : '1', pNrUmowyWyplaty, 'P', skl.kodSkl, "", rata, null, null, null, null, pRok, pMiesiac, 0,
                    rejestr.syWaluty, 1, rata, 1, rata, SymbolDokPozyczki, "", "10", skl.kolejnoscOblicz, skl.kolejnoscPotrac, 0, 0, 0,
                    pIndeksK, upr.Login, DateTime.Now);
                s.DopiszAutoLP();
            }
        }

        /// <summary>Wycofuje z listy płac rejestru umów o pracę wszystkie potrącenia rat pożyczek (dokument "PP").</summary>
        private void KPLPEtap10_pozyczkiWycofajWszystko(int pRok, int pMiesiac, int pNrListy)
        {
            UsunPozyczkiZListy(pRok, pMiesiac, pNrListy, null);
        }

        /// <summary>Wycofuje z listy płac rejestru umów o pracę potrącenia rat pożyczek osoby (dokument "PP").</summary>
        private void KPLPEtap10_pozyczkiWycofajNrEwid(int pRok, int pMiesiac, int pNrListy, int pNrEwid)
        {
            UsunPozyczkiZListy(pRok, pMiesiac, pNrListy, pNrEwid);
        }

        private void UsunPozyczkiZListy(int pRok, int pMiesiac, int pNrListy, int? pNrEwid)
        {
            DataSet ds = KPWyplatySkladniki.DajWszystkoOkresORokMiesRejestrLPNrListy(new DataSet(), CntrlXOkresy.okresFirmy.okresO, pRok, pMiesiac, 'P', pNrListy);
            foreach (DataRow r in ds.Tables["KPWyplatySkladniki"].Rows)
            {
                KPWyplatySkladniki s = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(r);
                if ((s.symbDokPlac ?? "").Trim() == SymbolDokPozyczki && (pNrEwid == null || s.nrEwid == pNrEwid)) s.Usun();
            }
        }
    }
}
