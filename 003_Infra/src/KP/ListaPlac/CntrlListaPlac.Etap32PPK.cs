/*
 * Builds a PPK contribution base for each employee for one payroll month, and can print who
 * reaches a minimum threshold. KPLPEtap32_PPK finds employees with S0PPK1 rows on 'P' lists paid
 * in the month and takes each one's base from SK_MK. It then adds SK_LP amounts from that
 * employee's 'C' lists paid in the same month, and a dialog filters the result against the
 * threshold and feeds a report. SK3_MK sums SS_MK over the KluczPotracen components up to a
 * deduction order. KPDajLimitKategorii_Mc reads one category's min, max and range flag from a
 * limits table for a date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Linq.CustomExtensions;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.XInfra;
using Infra.XInfra.XKPSlowniki;
using System.Data;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.Typy;

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
    {
        /// <summary>
        /// Returns one entry per employee found, or an empty list when a required setting, list or
        /// component is missing; nrEwid 0 means all employees. When the dialog is confirmed with a
        /// choice, the returned list is filtered to match the printed report.
        /// </summary>
        public List<KPLPEtap32Result> KPLPEtap32_PPK(int nrEwid, int rok, int mies)
        {
            var ret = new List<KPLPEtap32Result>();
            var okresNaPocz = new DateTime(rok, mies, 1);
            // Last day of the month is day 1 plus one month minus one day, so month 2 of a leap
            // year ends on day 29.
            var okresNaKoniec = okresNaPocz.AddMonths(1).AddDays(-1);
            var rm = new RokMiesiac(rok, mies);
            // Row from limits table 17, used only to derive the threshold; without it nothing is
            // computed.
            var limityMc = KPLimityMc.DajObiektNajstarszyDoDatyMinLp(17, okresNaPocz);
            if (limityMc == null)
                return ret;
            // Threshold compared with each employee's total base; a minMc of 1000 gives 1200.
            decimal minimalnaPodstawaMc = 1.2m * limityMc.minMc;
            // A missing parameter object gives null through ?., and both null and empty text end
            // the calculation.
            var zespoleni = KPParGlob.DajObiekt(0, "GFKZUSCW")?.tekstParam;
            if (zespoleni == null || zespoleni == "")
                return ret;
            // An empty lookup ends the calculation, which also keeps pp[0] below in range.
            var pp = KPSlTytUZUSDef.DajObiekty_KodUbZusZaczynaSieOd_TypSkladki("2241", "OE");
            if (pp == null || pp.Length == 0)
                return ret;
            var kluczPodstawy = pp[0].kluczPodstawy;
            // Each ?. step lets a null table fall through to a null array, handled by the check
            // below.
            var listy = KPWyplatyRejestr.DajListyPlacDlaRejestruDatWyplatyBezListy0('P'
                , okresNaPocz
                , okresNaKoniec)
                ?.AsEnumerable()
                ?.Select(r => KPWyplatyRejestr.DataRow2KPWyplatyRejestr(r))
                ?.ToArray();
            if (listy == null || listy.Length == 0)
                return ret;
            var wyplatySkladniki = new List<KPWyplatySkladniki>();
            listy
                .ForEach(wr =>
                {
                    // Collects S0PPK1 rows from every 'P' list; rokObrach, mcObrach and nrListy
                    // must be set on each list or .Value throws.
                    var bz = KPWyplatySkladniki.DajObiektyDlaSkladnika(CntrlXOkresy.okresFirmy.okresO, 'P',
                        new RokMiesiac(wr.rokObrach.Value, wr.mcObrach.Value), wr.nrListy.Value
                        , "S0PPK1");
                    if (bz != null && bz.Length > 0)
                    {
                        wyplatySkladniki.AddRange(bz);
                    }
                });
            if (wyplatySkladniki.Count == 0)
                return ret;
            wyplatySkladniki = wyplatySkladniki
                .OrderBy(ws => ws.nrEwid)
                .ToList();
            // Employee numbers come out distinct and ascending, so each is handled once even with
            // rows on several lists.
            foreach (var ne in wyplatySkladniki.Select(ws => ws.nrEwid).Distinct())
            {
                if (nrEwid != 0 && nrEwid != ne)
                    continue;
                // Base from the 'P' register for the month; the 'C' lists below add to it.
                var baza = SK_MK(ne.Value, 'P', rm, zespoleni, 'B');
                var o = new KPLPEtap32Result()
                {
                    NrEwid = ne.Value
                    ,
                    PodstawaPPK = baza
                };
                ret.Add(o);
                // This query does not depend on the employee, so the same 'C' lists are fetched
                // again for each one; with none, the 'P' base is final.
                var listyC = KPWyplatyRejestr.DajListyPlacDlaRejestruDatWyplatyBezListy0('C'
                    , okresNaPocz
                    , okresNaKoniec)
                    ?.AsEnumerable()
                    ?.Select(r => KPWyplatyRejestr.DataRow2KPWyplatyRejestr(r))
                    ?.ToArray();
                if (listyC == null || listyC.Length == 0)
                    continue;
                var wyplatySkladnikiC = new List<KPWyplatySkladniki>();
                listyC
                    .ForEach(wr =>
                    {
                        // This overload also takes the employee number, so only that employee's
                        // rows are collected.
                        var bz = KPWyplatySkladniki.DajObiektyDlaSkladnika(CntrlXOkresy.okresFirmy.okresO, 'C', new RokMiesiac(wr.rokObrach.Value, wr.mcObrach.Value), wr.nrListy.Value, ne.Value
                            , "S0PPK1");
                        if (bz != null && bz.Length > 0)
                        {
                            wyplatySkladnikiC.AddRange(bz);
                        }
                    });
                wyplatySkladnikiC = wyplatySkladnikiC
                    .OrderBy(ws => ws.nrEwid)
                    .ThenBy(ws => ws.rokObrach)
                    .ThenBy(ws => ws.mcObrach)
                    .ThenBy(ws => ws.nrListy)
                    .ToList();
                decimal baza2 = 0;


                // Anonymous types compare by value, so Distinct yields each list once even when it
                // holds several S0PPK1 rows, and SK_LP is not added twice for it.
                foreach (var trojka in wyplatySkladnikiC.Select(ws => new { ws.nrEwid, ws.rokObrach, ws.mcObrach, ws.nrListy }).Distinct())
                {
                    int nrEwidC = trojka.nrEwid.Value;
                    int rokWyplatyC = trojka.rokObrach.Value;
                    int mcWyplatyC = trojka.mcObrach.Value;
                    RokMiesiac rokMcWyplaty = new RokMiesiac(rokWyplatyC, mcWyplatyC);
                    int nrListyC = trojka.nrListy.Value;
                    baza2 += SK_LP(nrEwidC,
                        'C',
                        rokMcWyplaty,
                        nrListyC,
                        zespoleni,
                        'B',
                        "");
                }
                // o is already in ret, so this updates the returned entry.
                o.PodstawaPPK = o.PodstawaPPK + baza2;
            }
            if (ret.Count > 0)
            {
                using (KPLPEtap32WydrukWybor dr = new KPLPEtap32WydrukWybor())
                {
                    if (dr.ShowDialog() == DialogResult.OK)
                    {
                        var ds = new DSKPLPEtap32Wydruk();
                        // On cancel, or with neither choice, nothing is printed and ret is
                        // returned unfiltered.
                        if (dr.DaneWprowadzoneTak || dr.DaneWprowadzoneNie)
                        {
                            // Walks backwards so RemoveAt does not shift entries not yet visited.
                            // An entry below the threshold is kept and added to DTNie only when
                            // DaneWprowadzoneNie is chosen; one at or above it is kept and added
                            // to DTTak only when DaneWprowadzoneTak is chosen; otherwise it is
                            // removed. The last column is base over threshold, e.g. 1800 / 1200 =
                            // 1.5.
                            for (int i = ret.Count - 1; i >= 0; i--)
                            {
                                if (!dr.DaneWprowadzoneNie
                                    && ret[i].PodstawaPPK < minimalnaPodstawaMc)
                                    ret.RemoveAt(i);
                                else if (dr.DaneWprowadzoneNie
                                    && ret[i].PodstawaPPK < minimalnaPodstawaMc)
                                    ds.DTNie.AddDTNieRow(
                                        ret[i].NrEwid,
                                        XInfra.XKP.XKOP.DajObiekt("XKP", ret[i].NrEwid).nazwaSkr,
                                        ret[i].PodstawaPPK,
                                        ret[i].PodstawaPPK / minimalnaPodstawaMc
                                        );
                                else if (!dr.DaneWprowadzoneTak
                                    && ret[i].PodstawaPPK >= minimalnaPodstawaMc)
                                    ret.RemoveAt(i);
                                else if (dr.DaneWprowadzoneTak
                                    && ret[i].PodstawaPPK >= minimalnaPodstawaMc)
                                    ds.DTTak.AddDTTakRow(
                                        ret[i].NrEwid,
                                        XInfra.XKP.XKOP.DajObiekt("XKP", ret[i].NrEwid).nazwaSkr,
                                        ret[i].PodstawaPPK,
                                        ret[i].PodstawaPPK / minimalnaPodstawaMc
                                        );
                            }
                            // The report is shown only if some entries survived the filtering.
                            if (ret.Count != 0)
                            {
                                using (KPLPEtap32Wydruk wg = new KPLPEtap32Wydruk())
                                {
                                    var tekst = $"Minimalna podstawa składek na PPK w miesiącu {mies}/{rok} wynosi {minimalnaPodstawaMc:f2}";
                                    wg.PokazRaport(ds, dr.DaneWprowadzoneTak, dr.DaneWprowadzoneNie, tekst);
                                }
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Adds the SS_MK amounts of each KluczPotracen component whose deduction order is at most
        /// pKolejnoscPotracania, for one employee, register, month and currency.
        /// </summary>
        public decimal SK3_MK(
             char pRejestrLP
            ,
             int pOkres
            ,
             int pRok
            ,
             int pMiesiac
            ,
             int pNrEwid
            ,
             int pKolejnoscPotracania
            ,
             char pJakaWaluta
            )
        {
            DataSet dsEE = new DataSet();
            // Rows are read from the first table of the returned DataSet.
            dsEE = KPOpisKlZal.DajWszystkoKodKlucza(dsEE, KluczPotracen);

            decimal wartosc = 0M;

            foreach (DataRow rootE in dsEE.Tables[0].Rows)
            {
                KPOpisKlZal oKS = KPOpisKlZal.DataRow2KPOpisKlZal(rootE);
                XSlSkPl wSkl = XSlSkPl.DajObiekt(oKS.kodSkl);

                // Components without a dictionary entry are skipped.
                if (wSkl == null) continue;

                if (wSkl.kolejnoscPotrac <= pKolejnoscPotracania)
                {
                    // A component code listed twice under the key is added twice.
                    wartosc += this.SS_MK(pNrEwid, pRejestrLP, new RokMiesiac(pRok,pMiesiac), wSkl.kodSkl, pJakaWaluta, null);
                }
            }

            // Zero when the key has no rows or no component qualifies.
            return wartosc;
        }
        /// <summary>
        /// Returns the limits of the first row for the table and date whose kateg equals pKategoria
        /// exactly, using case-sensitive string comparison.
        /// </summary>
        public void KPDajLimitKategorii_Mc(int pNrTablicyKP, string pKategoria,  DateTime pData, out decimal retMin, out decimal retMax, out bool retCzyPrzedzial)
        {
            // These defaults remain the result when no row matches.
            retMin = 0; retMax = 0; retCzyPrzedzial = false;
            DataSet dsKPLimityMc = new DataSet();
            KPLimityMc.DajWszystkoDlaTabeliIDaty(pNrTablicyKP, pData, dsKPLimityMc);
            for (int i = 0; i < dsKPLimityMc.Tables[0].Rows.Count; i++)
            {
                KPLimityMc oKLmMc = KPLimityMc.DataRow2KPLimityMc(dsKPLimityMc.Tables[0].Rows[i]);
                if (pKategoria == oKLmMc.kateg)
                {
                    retCzyPrzedzial = oKLmMc.czyPrzedzial;
                    retMin = oKLmMc.minMc;
                    retMax = oKLmMc.maxMc;
                    return;
                }
            }
        }
    }
}
