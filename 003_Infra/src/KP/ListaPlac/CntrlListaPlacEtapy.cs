/*
 * Writes list payroll components for one employee and contract from the rows that
 * KPStaleSkladniki.DajWiersze returns. Rows that do not fit the register or pattern, or that are
 * already on the list, are removed first. Each remaining row then gets an amount from its own
 * Wartosc or from a monthly limit table. That amount can be capped by an annual relief limit, by
 * what is already counted in the payout month, or by the previous month's value. List-month,
 * due-month and payout-month dates are computed once and shared by every row, and each non-zero
 * row is saved through DopiszAutoLP after its currency fields are set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.XKP.Dziedzinowa;

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
    {
        /// <summary>
        /// pRok and pMiesiac give the list month, while pRokNalezny and pMiesiacNalezny give the
        /// due month used for non-calendar table lookups and the stored period.
        /// </summary>
        private void KPLPEtap10_Stale(char pRejestr, int pOkres, int pRok, int pMiesiac, int pNrListy, int pNrEwid, char pTypUmowy, string pNrUmowy, 
            char pPodstDodat, int pRokNalezny, int pMiesiacNalezny, string pWzorzec)
        {
            // Rate stored when the component currency equals the register currency, so the foreign
            // amount then equals the list amount.
            int kwL4 = 1;               

            DateTime dLp = new DateTime(pRok, pMiesiac, 1);
            // Last day of the list month (day 30 for a 30-day month), used as the upper bound when
            // testing whether a row's date range overlaps the month.
            DateTime dLpDo = new DateTime(pRok, pMiesiac, 1).AddMonths(1).AddDays(-1);
            DateTime dLpNalezny = new DateTime(pRokNalezny, pMiesiacNalezny, 1);
            DateTime dLpNaleznyDo = new DateTime(pRokNalezny, pMiesiacNalezny, 1).AddMonths(1).AddDays(-1);
            DateTime rBaza = KPWyplatyRejestr.DajObiekt(new int?(pOkres), new char?(pRejestr), new int?(pRok), new int?(pMiesiac), new int?(pNrListy)).dataWyplaty.Value;
            // The payout month, not the list month, drives the calendar-table branch and the
            // annual relief check, and the two can differ.
            rBaza = new DateTime(rBaza.Year, rBaza.Month, 1);
            DateTime oLpDo = new DateTime(rBaza.Year, rBaza.Month, 1).AddMonths(1).AddDays(-1);
            var kHp = KPKHP.DajObiektOstatniPrzedDataTylkoUA(pNrEwid, pTypUmowy, pNrUmowy, dLpDo);
            var rejestr = KPWyplatyRejestr.DajObiekt(pOkres, pRejestr, pRok, pMiesiac, pNrListy);

            var wzorzec = KPWyplatyWzorce.DajObiekt(pWzorzec);

            var XIndeksK = SzukajXIndeksK(pRok, pMiesiac, pNrEwid, pTypUmowy, pNrUmowy);

            DataTable s = KPStaleSkladniki.DajWiersze(pNrEwid, pNrUmowy);

            // Walks backwards because rows are removed inside the loop; a forward loop would skip
            // the row after each removal.
            for (int ii = s.Rows.Count - 1; ii >= 0; ii--)
            {
                DataRow wi = s.Rows[ii];
                // Register P keeps only rows whose TypUmowy starts with '1', and every other
                // register keeps only rows that do not.
                if ((pRejestr == 'P' && (wi["TypUmowy"].ToString()[0] != '1')) ||
                    (pRejestr != 'P' && (wi["TypUmowy"].ToString()[0] == '1')))
                {
                    s.Rows.Remove(wi);
                    continue;
                }

                bool del = false;
                // Register C drops every row. Under P a row survives only when the pattern's
                // jakZSS_typS is 49 or 50 and the pattern lists its component code. Other
                // registers keep their rows at this step.
                if (pRejestr == 'C')
                    del = true;
                else if (pRejestr == 'P')
                {
                    del = !(wzorzec.jakZSS_typS == 49 || wzorzec.jakZSS_typS == 50) ||
                        !KPWyplatyWzorceSkladniki.CzyIstnieje(pWzorzec, wi["KodSkladnika"].ToString());
                }

                if (del)
                {
                    s.Rows.Remove(wi);
                    continue;
                }

                //Czy składnik nie był już naliczony we wcześniejszych co np. F,S,D ###
                if (KPWyplatySkladniki.CzyIstnieje(pOkres, 'P', pRok, pMiesiac, pNrListy, pNrEwid, pNrUmowy, wi["KodSkladnika"].ToString()) == true)
                    s.Rows.Remove(wi);
            }

            var gfsulga = KPParGlob.DajObiekt(0, "GFSULGA");
            // Algorithm definitions for number 20, later matched to rows by kodSklPodstawy; the
            // result may be null.
            var algPar = KPAlgorytmy.DajAlgorytmyDlaNrAlg(20);

            for (int ixw = 0; ixw < s.Rows.Count; ixw++)
            {
                DataRow wiersz = s.Rows[ixw];

                //Odblokuj limit ulgi podatkowej rocznej   2017.02.02            
                //Odblokuj rozliczenie 500 plus dla KOREKT   2017.03.03 
                if (oLpDo.Year > 2016 && wiersz["KodSkladnika"].ToString() == gfsulga.tekstParam)
                {
                    decimal kren = SP_RK(pNrEwid, 'P', oLpDo.Year, null) - SK_RK(pNrEwid, 'P', oLpDo.Year, KPParGlob.DajObiekt(0, "GFKZUSODPP").tekstParam, 'B');
                    decimal uzys = SS_RK(pNrEwid, pRejestr, rBaza.Year, gfsulga.tekstParam, 'B');
                    Infra.XInfra.XKPSlowniki.CtrlKPLimity limitkp = new XInfra.XKPSlowniki.CtrlKPLimity(upr);
                    decimal limdk = limitkp.KPDajLimitUlga_V2(21, rBaza.Year, kren);
                    if (limdk < uzys)
                    {
                        KPLPRaport_Zapisz(pRejestr, pRok, pMiesiac, pNrListy, 4, "Osiągnięto rocz. lim. ulgi podat. Blokuj dane st.", pNrEwid, limdk);
                        continue;
                    }
                }

                // Table number is 0 when XSlSkPl has no entry for the code, and only numbers above
                // 1 reach the limit-table branches.
                int nrTablicyKP = XSlSkPl.DajObiekt(wiersz["KodSkladnika"].ToString()) == null ? 0 :
                                  XSlSkPl.DajObiekt(wiersz["KodSkladnika"].ToString()).nrTablicyKP;

                decimal wartLim = 0;
                int XIndeksKskl = (int)wiersz["IndeksK"];

                //Jest to wartość, która wychodzi z tabeli limitów kwotowych składników nieobliczonych 2019.01.08
                bool CzyWedlugTabeli_nieobliczone = (bool)wiersz["CzyWartoscWgTabeli"] == true &&
                                                     nrTablicyKP > 1 &&
                                                      Infra.XInfra.XKPSlowniki.KPLimityNaglowki.DajObiekt(nrTablicyKP).
                                                                     kalendarzowo.Value == false &&
                                                      (DateTime)wiersz["OdDnia"] <= dLpDo &&
                      ((System.DateTime)(wiersz["DoDnia"] == System.DBNull.Value ? dLp : wiersz["DoDnia"])) >= dLp;


                // A fixed-value row active in the list month takes its Wartosc directly.
                if ((bool)wiersz["CzyWartoscWgTabeli"] == false && (DateTime)wiersz["OdDnia"] <= dLpDo &&
                        ((System.DateTime)(wiersz["DoDnia"] == System.DBNull.Value ? dLp : wiersz["DoDnia"])) >= dLp)
                {
                    wartLim = (decimal)wiersz["Wartosc"];
                }
                else if ((bool)wiersz["CzyWartoscWgTabeli"] == true && nrTablicyKP > 1 && Infra.XInfra.XKPSlowniki.KPLimityNaglowki.DajObiekt(nrTablicyKP).kalendarzowo.Value == true &&
                        (DateTime)wiersz["OdDnia"] <= oLpDo && 
                        ((System.DateTime)(wiersz["DoDnia"] == System.DBNull.Value ? rBaza : wiersz["DoDnia"])) >= rBaza)
                {
                    var ltmc = Infra.XInfra.XKPSlowniki.KPLimityMc.DajObiekt(nrTablicyKP, wiersz["Kategor"].ToString(), rBaza);

                    if (ltmc != null)
                        wartLim = ltmc.minMc;
                    else
                        wartLim = (decimal)wiersz["Wartosc"];

                    // Subtracts what SS_MK returns for the payout month, floored at zero: a limit
                    // of 300 with 120 counted leaves 180, while 400 counted leaves 0.
                    if (wiersz["KodSkladnika"].ToString() == gfsulga.tekstParam && oLpDo.Year >= 2021)
                    {
                        //Na 2022, wypłacone przez pracodawcę z jeśli praca termin. zniżone o tak. bądź zwolnione

                        decimal wartLimTmp1 = wartLim;
                        decimal wartLimTmp2 = SS_MK(pNrEwid, pRejestr, new Infra.Typy.RokMiesiac(oLpDo), gfsulga.tekstParam, 'B', null);


                        wartLim = Math.Max(0, wartLimTmp1 - wartLimTmp2);
                    }
                }
                //Jest to wartość, która wychodzi z tabeli limitów kwotowych składników nieobliczonych 2019.01.08
                else if (CzyWedlugTabeli_nieobliczone)
                {
                    var ltmc = Infra.XInfra.XKPSlowniki.KPLimityMc.DajObiekt(nrTablicyKP, wiersz["Kategor"].ToString(), dLpNalezny);

                    if (ltmc != null)
                        wartLim = ltmc.minMc;
                    else
                        wartLim = (decimal)wiersz["Wartosc"];
                }

                if (algPar != null)
                {
                    KPAlgorytmy ka = algPar.FirstOrDefault(a => a.kodSklPodstawy == wiersz["KodSkladnika"].ToString());

                    if (ka != null && ka.kodSklPodstawy == wiersz["KodSkladnika"].ToString())
                    {
                        DateTime odDt = (DateTime)wiersz["OdDnia"];
                        DateTime odMc = new DateTime(odDt.Year, odDt.Month, 1);

                        // With wart_Par2 "-1" and a row starting before the list month, the amount
                        // is capped by the previous month's SS_MO of kodSkladn; for example, a
                        // limit of 500 with 350 last month gives 350.
                        if (ka.wart_Par2 == "-1" && odMc < dLp)
                        {
                            decimal wartZKwotyMpiez = SS_MO(pNrEwid, pRejestr, new RokMiesiac(new DateTime(pRok, pMiesiac, 1).AddMonths(-1)), ka.kodSkladn, 'B', 0, pPodstDodat);

                            if (wartZKwotyMpiez < wartLim)
                                wartLim = wartZKwotyMpiez;
                        }
                    }
                }

                // Zero amounts produce no component, and an IndeksK of 0 on the row falls back to
                // the value from SzukajXIndeksK.
                if (wartLim != 0)
                {
                    if (XIndeksKskl == 0)
                        XIndeksKskl = XIndeksK;

                    // Rows from the non-calendar table branch are dated to the payout year and
                    // month, and all others to the due month.
                    KPWyplatySkladniki sd = new KPWyplatySkladniki(pOkres, pRejestr, pRok, pMiesiac, pNrListy, 0, pNrEwid, pNrUmowy,
                 wiersz["TypUmowy"].ToString()[0], pNrUmowy, pPodstDodat, wiersz["KodSkladnika"].ToString(), wiersz["Kategor"].ToString(),
                wartLim, null, null, null, null, CzyWedlugTabeli_nieobliczone ? rejestr.dataWyplaty.Value.Year : pRokNalezny, CzyWedlugTabeli_nieobliczone ? rejestr.dataWyplaty.Value.Month : pMiesiacNalezny,
                 0, XSlSkPl.DajObiekt(wiersz["KodSkladnika"].ToString()).syWaluty, 0, 0, 0,
                  0, "", "", "10", 0, 0, 0, 0, 0,
               XIndeksKskl,
               upr.Login,
               new DateTime?(DateTime.Now));

                    // Upper-cased before the equality test with the register currency below.
                    sd.syWaluty = sd.syWaluty == null ? null : sd.syWaluty.ToUpper();

                    var rej = KPWyplatyRejestr.DajObiekt(pOkres, pRejestr, pRok, pMiesiac, pNrListy);

                    // When the currencies match, the foreign amount copies wartoscLP at rate kwL4;
                    // otherwise both fields are zeroed before KPLPOblicz_WyplatyWaluty is called
                    // with the balance currency of the period.
                    if (rej.syWaluty != null && sd.syWaluty == rej.syWaluty)
                    {
                        sd.wartoscWalutyLP = sd.wartoscLP;
                        sd.kursDoWalutyLP = kwL4;
                    }
                    else
                    {
                        sd.wartoscWalutyLP = 0;
                        sd.kursDoWalutyLP = 0;
                    }

                    KPLPOblicz_WyplatyWaluty(
                        Infra.XInfra.XFirmaCechy.DajWaluteBilansowa(sd.okresO.Value),
                        sd,
                        KPWyplatyRejestr.DajObiekt(sd.okresO.Value, sd.rejestrLP.Value, sd.rokObrach.Value, sd.mcObrach.Value, sd.nrListy.Value));

                    // Called last, after the amount, period and currency fields have all been set.
                    sd.DopiszAutoLP();                    
                }
            }

            return;
        }

    }
}
