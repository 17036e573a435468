/*
 * Fills rows of the ZUS contribution summary table (RobRCZA) with a contribution basis, an
 * insured-person share and a payer share per contribution type, and drives the printout of that
 * summary. UzupelnijRobRCZA collects one person's payroll records from the registers held in the
 * shared dataset field ds, sums the amounts through CntrlListaPlac.SK_LP and SS_LP, and assigns
 * them to column groups chosen by contribution type, KEDU version and code flags.
 * UzupelnijRobRCZA_wariant2 does the same for a single register row and adds to the columns
 * instead of overwriting them. KPEXPZUS_DRUK_DRA_Warunki makes sure two global parameters exist
 * and shows a conditions form in a loop. Each confirmed run gets a fresh ds, calls
 * KPEXPZUS_DRUK_DRA inside a progress dialog, then sorts and prints the filled RobRCZA rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using Infra;
using Infra.Narzedzia;
using Infra.Bezpieczenstwo;
using Infra.Formy;

using Infra.Typy;

using Infra.XInfra;

using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.KP.ListaPlac;


using Infra.XInfra.XKP.Dziedzinowa;



namespace Infra.KP.ExportZUS
{
    partial class CntrlExpZus
    {
        /// <summary>
        /// Returns false only when the contribution is marked not obligatory for both the insured
        /// person and the payer, and true in every other case, including when nothing is written.
        /// With parRZA the type is forced to "OZ" and all obligation checks are skipped. The
        /// amounts land in exactly one column group, picked by the resolved contribution type.
        /// parTypUmowy must be non-empty because its first character is read, and
        /// parKpKupicuZUS.okresOd must have a value or reading .Value throws.
        /// </summary>
        private bool UzupelnijRobRCZA(KPSlSklZUS parKpslsklzus, DSExportZus.RobRCZARow parRowRobRCZA,
                                      int parNrEwid, string parTypUmowy, string parNrUmowy,
                                      string parKodUbZus, string parStatusUb, DateTime parOkresOdRaportuWczytany,
                                      KPKUPiCUZUS parKpKupicuZUS, bool parRZA, bool parwydruk, bool parPfron, bool parZPCHR,
                                      bool parWar1, bool parWar2, int parWersjaKedu)
        {
            DateTime okresDo;
            List<KPWyplatyOsoby> ListyW;
            DateTime okresOd;
            if (parKpslsklzus == null)
                return true;
            okresOd = parKpKupicuZUS.okresOd.Value;
            // Last day of the report month: go to the first day, add one month, step back one day.
            // For example, a report start on day 17 of a 31-day month gives day 31 of that same
            // month.
            okresDo = new DateTime(parOkresOdRaportuWczytany.Year, parOkresOdRaportuWczytany.Month, 1).AddMonths(1).AddDays(-1);
            var typSkladki = "";
            if (!parRZA)
            {
                // Looks up the person-specific contribution record that is valid between the
                // title's start and the end of the report month. It takes precedence over the
                // dictionary defaults in parKpslsklzus.
                KPKUPiCSklZUS kpkupiscszus = KPKUPiCSklZUS.DajObiekt_EksportZus(parNrEwid, parTypUmowy[0], parNrUmowy, parKodUbZus, okresOd, parKpslsklzus.typSkladki, okresDo);
                // A record with both obligations 'N' leads to false only when not printing. When
                // printing, it falls through to the dictionary fallback below.
                if (kpkupiscszus != null && !(kpkupiscszus.obowUbezp == 'N' && kpkupiscszus.obowPlatnik == 'N'))
                    typSkladki = kpkupiscszus.typSkladki;
                else if (kpkupiscszus != null && kpkupiscszus.obowUbezp == 'N' && kpkupiscszus.obowPlatnik == 'N' && !parwydruk)
                    return false;

                if (typSkladki == "")
                {
                    if (!(parKpslsklzus.obowUbezp == 'N' && parKpslsklzus.obowPlatnik == 'N'))
                        typSkladki = parKpslsklzus.typSkladki;
                }
                // Still no type means the dictionary entry is marked non-obligatory for both sides
                // (false), or the person record was non-obligatory while printing. That second
                // case returns false only if the dictionary is also both 'N'.
                if (typSkladki == "")
                {
                    if (parKpslsklzus.obowUbezp == 'N' && parKpslsklzus.obowPlatnik == 'N')
                        return false;
                    else
                        return true;
                }
            }
            else typSkladki = "OZ";
            KPSlTytUZUSDef kpsltytuzusdef;
            // The title definition valid on the report date gives the basis key and the
            // contribution codes for the insured and payer shares. Without a definition the row is
            // left untouched.
            kpsltytuzusdef = KPSlTytUZUSDef.DajObiektDoDaty(parKodUbZus, typSkladki, parOkresOdRaportuWczytany);
            if (kpsltytuzusdef == null)
                return true;
            CntrlListaPlac cntrlp = new CntrlListaPlac(upr);
            string kluczpodszus;
            string kodsklubezp;
            string kodskplatnik;
            kluczpodszus = kpsltytuzusdef.kluczPodstawy;
            kodsklubezp = kpsltytuzusdef.kodSklUbezp;
            kodskplatnik = kpsltytuzusdef.kodSklPlatnik;
            RokMiesiac rokmcobragn = new RokMiesiac(parOkresOdRaportuWczytany);
            KPWyplatyOsoby kpwos = null;
            KPWyplatyOsoby[] kpwoss = null;

            ListyW = new List<KPWyplatyOsoby>();
            // Each payroll register in ds is checked for this person's payment records, whatever
            // the contract type or number. Registers with no records are skipped.
            foreach (System.Data.DataRow r in ds.KPWyplatyRejestr)
            {
                KPWyplatyRejestr kpwyprej = KPWyplatyRejestr.DataRow2KPWyplatyRejestr(r);

                kpwoss = KPWyplatyOsoby.DajObiektBezTypuUmowyiNrUmowyWyplaty(kpwyprej.okresO, kpwyprej.rejestrLP.Value, kpwyprej.rokObrach, kpwyprej.mcObrach, kpwyprej.nrListy, parNrEwid);
                if (kpwoss == null)
                    continue;
                // If any record carries the additional-basis flag 'D', every record is checked on
                // its own. The newest insurance-title record is looked up with "P" first and with
                // "D" if needed. A record is kept when the title code matches the dictionary code,
                // or when that code is "300000".
                if (kpwoss.ToList().Where(z => z.podsDodat == 'D').Count() > 0)
                    kpwoss.ToList().ForEach(y =>
                    {
                        var ksc = KPKUPiCUZUS.DajObiektNajmłodszyDlaUmoway(y.typUmowy, y.nrEwid, y.nrUmowyWyplaty, "P", okresDo, parKpslsklzus.kodUbZUS);
                        if (ksc == null || (ksc.kodUbZUS != parKpslsklzus.kodUbZUS && parKpslsklzus.kodUbZUS != "300000"))
                            ksc = KPKUPiCUZUS.DajObiektNajmłodszyDlaUmoway(y.typUmowy, y.nrEwid, y.nrUmowyWyplaty, "D", okresDo, parKpslsklzus.kodUbZUS);
                        if (ksc != null && (ksc.kodUbZUS == parKpslsklzus.kodUbZUS || parKpslsklzus.kodUbZUS == "300000"))
                            ListyW.Add(y);
                    });
                else//bez podstaw dodatkowych
                {
                    // Without additional bases only the first record is used. The same P-then-D
                    // title lookup applies, and the register is skipped when no title record
                    // matches.
                    kpwos = kpwoss[0];
                    var ksc = KPKUPiCUZUS.DajObiektNajmłodszyDlaUmoway(kpwoss[0].typUmowy, kpwoss[0].nrEwid, kpwoss[0].nrUmowyWyplaty, "P", okresDo, parKpslsklzus.kodUbZUS);
                    if (ksc == null || (ksc.kodUbZUS != parKpslsklzus.kodUbZUS && parKpslsklzus.kodUbZUS != "300000"))
                        ksc = KPKUPiCUZUS.DajObiektNajmłodszyDlaUmoway(kpwoss[0].typUmowy, kpwoss[0].nrEwid, kpwoss[0].nrUmowyWyplaty, "D", okresDo, parKpslsklzus.kodUbZUS);
                    if (ksc == null || (ksc.kodUbZUS != parKpslsklzus.kodUbZUS && parKpslsklzus.kodUbZUS != "300000"))
                        continue;
                    // If the first record belongs to another contract than the reported one, the
                    // row for the reported contract on the same list replaces it when such a row
                    // exists. Otherwise the first record stays.
                    if (kpwos.nrUmowyWyplaty != parKpKupicuZUS.nrUmowy)
                    {
                        using (DataTable dt = KPWyplatyOsoby.DajWierszeRejestrRokMcNrEwidNrUmowyNrListy(kpwyprej.rejestrLP.Value, kpwyprej.rokObrach, kpwyprej.mcObrach, parNrEwid, parKpKupicuZUS.nrUmowy, kpwyprej.nrListy.Value))
                        {
                            if (dt != null)
                                if (dt.Rows.Count > 0)
                                    kpwos = KPWyplatyOsoby.DataRow2KPWyplatyOsoby(dt.Rows[0]);
                        }
                    }

                    var swu = parKodUbZus;
                    // The record is kept when an insurance-title row exists for its contract and
                    // parKodUbZus, or when parKodUbZus equals kodZusUMZAK.
                    var obo = KPKUPiCUZUS.DajWierszeNrEwidTytUbZUS((char)kpwos.typUmowy, parNrEwid, kpwos.nrUmowyWyplaty, swu);

                    if (obo != null || swu == kodZusUMZAK)
                        ListyW.Add(kpwos);
                }
            }
            // Sums run over all kept records. Each one is read with its own settlement year and
            // month, so rokmcobragn only seeds rokmc.
            decimal sk = 0;
            decimal ssu = 0;
            decimal ssp = 0;

            RokMiesiac rokmc = rokmcobragn;

            foreach (KPWyplatyOsoby ee in ListyW)
            {
                rokmc = new RokMiesiac((int)ee.rokObrach, (int)ee.mcObrach);

                sk += cntrlp.SK_LP(parNrEwid, ee.rejestrLP.Value, rokmc, ee.nrListy.Value, kluczpodszus, 'B', ee.nrUmowyWyplaty);
                ssu += cntrlp.SS_LP(parNrEwid, ee.rejestrLP.Value, rokmc, ee.nrListy.Value, kodsklubezp, 'B', ee.podsDodat.Value, ee.nrUmowyWyplaty);
                ssp += cntrlp.SS_LP(parNrEwid, ee.rejestrLP.Value, rokmc, ee.nrListy.Value, kodskplatnik, 'B', ee.podsDodat.Value, ee.nrUmowyWyplaty);
            }
            // For every type except "OZ", a basis with no contribution on either side is zeroed.
            // For example, sk 4000 with ssu 0 and ssp 0 gives OE basis 0, while an OZ basis stays
            // 4000.
            if (typSkladki != "OZ" && Math.Abs(ssu) + Math.Abs(ssp) == 0) sk = 0;

            bool wYchRZB = false;
            bool wYchSuwak = false;
            bool wYchRZBBone = false;
            // The special routing flags are set only for KEDU versions above 3, so lower versions
            // always take the default columns. The "12" prefix excludes the "01" flags. The
            // opposite parPfron/parZPCHR conditions also make the two "01" flags mutually
            // exclusive, so at most one flag is true.
            if (parWersjaKedu > 3)
            {
                wYchRZB = parKodUbZus.StartsWith("12"); //RZB
                wYchSuwak = parKodUbZus.StartsWith("01") && !parKodUbZus.EndsWith("0") && parPfron && !parZPCHR; //SUWAK
                wYchRZBBone = parKodUbZus.StartsWith("01") && !parKodUbZus.EndsWith("0") && !parPfron && parZPCHR;
            }
            // Only the group for the resolved type is written. Columns of other groups, and
            // columns a branch skips, keep whatever the row already held.
            switch (typSkladki)
            {
                case "OE":
                    if (parWersjaKedu == 3)
                    {
                        parRowRobRCZA.OE_Podst = sk;
                        parRowRobRCZA.OE_Ub = ssu;
                        parRowRobRCZA.OE_Pl = ssp;
                    }
                    else
                    {
                        // Tracks whether one of the special cases handled the amounts. If none
                        // did, the standard insured/payer columns are used.
                        bool czyUznane = false;
                        if (wYchRZB) //RZB
                        {
                            czyUznane = true;
                            parRowRobRCZA.OE_Podst = sk;
                            parRowRobRCZA.OE_Ub = ssu;
                            parRowRobRCZA.OE_Budzet = ssp;
                        }
                        if (wYchSuwak) //suwak
                        {
                            czyUznane = true;
                            parRowRobRCZA.OE_Podst = sk;
                            // For the wYchSuwak case the insured share goes to OE_Ub unless
                            // parWar1 is set or parWar2 applies to a code not ending in "1"; the
                            // OE_Pfron line below uses the exact negation, so ssu lands in exactly
                            // one of OE_Ub and OE_Pfron.
                            parRowRobRCZA.OE_Ub = !(parWar1 || (parWar2 && !parKodUbZus.EndsWith("1"))) ? ssu : 0m;
                            // Example: parWar1 false, parWar2 true and a code ending in "2" give
                            // OE_Ub 0 and OE_Pfron ssu. The two lines below then leave OE_Budzet
                            // at 0 and raise OE_Pfron to ssu plus ssp.
                            parRowRobRCZA.OE_Pfron = !(!parWar1 && (!parWar2 || parKodUbZus.EndsWith("1"))) ? ssu : 0m;
                            parRowRobRCZA.OE_Budzet = (parWar1 ? ssp : 0m);
                            // Adds to OE_Pfron rather than overwriting it, so with parWar2 set it
                            // can hold both the insured share set above and the payer share.
                            parRowRobRCZA.OE_Pfron += (parWar2 ? ssp : 0m);
                        }
                        if (wYchRZBBone)
                        {
                            czyUznane = true;
                            parRowRobRCZA.OE_Podst = sk;
                            // In this case the insured share goes to the PFRON column and the
                            // payer share to the budget column. OE_Ub and OE_Pl are not written.
                            parRowRobRCZA.OE_Pfron = ssu;
                            parRowRobRCZA.OE_Budzet = ssp;
                        }
                        if (!czyUznane)
                        {
                            parRowRobRCZA.OE_Podst = sk;
                            parRowRobRCZA.OE_Ub = ssu;
                            parRowRobRCZA.OE_Pl = ssp;
                        }
                    }
                    break;
                case "OR":
                    if (parWersjaKedu == 3)
                    {
                        parRowRobRCZA.OR_Podst = sk;
                        parRowRobRCZA.OR_Ub = ssu;
                        parRowRobRCZA.OR_Pl = ssp;
                    }
                    else
                    {
                        parRowRobRCZA.OR_Podst = sk;
                        parRowRobRCZA.OR_Ub = ssu;
                        // For the RZB and RZBBone cases the payer share is moved to the budget
                        // column. The Suwak case keeps the standard payer column for this type.
                        if (wYchRZB || wYchRZBBone) parRowRobRCZA.OR_Budzet = ssp;
                        else parRowRobRCZA.OR_Pl = ssp;
                    }
                    break;
                case "OC":
                    if (parWersjaKedu == 3)
                    {
                        parRowRobRCZA.OC_Podst = sk;
                        parRowRobRCZA.OC_Ub = ssu;
                        parRowRobRCZA.OC_Pl = ssp;
                    }
                    else
                    {
                        parRowRobRCZA.OC_Podst = sk;
                        // Column routing for OC: the insured share goes to OC_Pfron only for
                        // RZBBone and to OC_Ub otherwise. The payer share goes to OC_Budzet for
                        // RZB and RZBBone and to OC_Pl only when no flag is set. The Suwak case
                        // writes no payer share at all.
                        if (!wYchRZBBone) parRowRobRCZA.OC_Ub = ssu;
                        if (wYchRZB || wYchRZBBone) parRowRobRCZA.OC_Budzet = ssp;
                        if (wYchRZBBone) parRowRobRCZA.OC_Pfron = ssu;
                        if (!(wYchRZB || wYchSuwak || wYchRZBBone)) parRowRobRCZA.OC_Pl = ssp;
                    }
                    break;
                case "OW":
                    if (parWersjaKedu == 3)
                    {
                        parRowRobRCZA.OW_Podst = sk;
                        parRowRobRCZA.OW_Ub = ssu;
                        parRowRobRCZA.OW_Pl = ssp;
                    }
                    else
                    {
                        parRowRobRCZA.OW_Podst = sk;
                        // For the Suwak and RZBBone cases the insured share of this type is not
                        // written anywhere.
                        if (!(wYchSuwak || wYchRZBBone)) parRowRobRCZA.OW_Ub = ssu;
                        if (wYchRZB) parRowRobRCZA.OW_Budzet = ssp;
                        if (wYchRZBBone) parRowRobRCZA.OW_Pfron = ssp;
                        if (wYchSuwak)
                        {
                            // The Suwak payer share is stored only for codes ending in "1": in
                            // OW_Pfron when parWar2 is set, in OW_Pl otherwise. Every other code
                            // gets zero in both columns.
                            parRowRobRCZA.OW_Pfron = (parWar2 && parKodUbZus.EndsWith("1")) ? ssp : 0m;
                            parRowRobRCZA.OW_Pl = (!parWar2 && parKodUbZus.EndsWith("1")) ? ssp : 0m;
                        }
                        if (!(wYchRZB || wYchSuwak || wYchRZBBone)) parRowRobRCZA.OW_Pl = ssp;
                    }
                    break;
                case "OZ":
                    parRowRobRCZA.OZ_Podst = sk;
                    parRowRobRCZA.OZ_Ub = ssu;
                    // For RZA only the basis and the insured share are written. The payer share of
                    // OZ is ignored.
                    if (parRZA)
                        break;
                    if (parWersjaKedu == 3)
                    {
                        parRowRobRCZA.OZ_Pl = ssp;
                    }
                    else
                    {
                        // RZBBone writes no OZ payer share. RZB sends it to the budget column.
                        if (wYchRZB) parRowRobRCZA.OZ_Budzet = ssp;
                        if (!(wYchRZB || wYchRZBBone)) parRowRobRCZA.OZ_Pl = ssp;
                    }
                    break;
                // O1 and O2 have no insured share, so only the basis and the payer share are
                // stored.
                case "O1":
                    parRowRobRCZA.O1_Podst = sk;
                    parRowRobRCZA.O1_Pl = ssp;
                    break;
                case "O2":
                    parRowRobRCZA.O2_Podst = sk;
                    parRowRobRCZA.O2_Pl = ssp;
                    break;

            }
            return true;
        }

        /// <summary>
        /// Adds one register row's amounts to parRowRobRCZA with +=, so repeated calls for several
        /// registers build totals in the same row. Unlike UzupelnijRobRCZA it returns nothing and
        /// applies no KEDU version routing. The payer share always goes to the _Pl columns, OZ
        /// included.
        /// </summary>
        private void UzupelnijRobRCZA_wariant2(KPSlSklZUS parKpslsklzus, DSExportZus.RobRCZARow parRowRobRCZA,
                                      int parNrEwid, string parTypUmowy, string parNrUmowy,
                                      string parKodUbZus, string parStatusUb, DateTime parOkresOdRaportuWczytany,
                                      KPKUPiCUZUS kpkuzus,
                                      DSExportZus.KPWyplatyRejestrRow parKPwyprej, CntrlListaPlac cntrlListaPlac,
                                      KPWyplatyOsoby kpwos)
        {
            if (parKpslsklzus == null)
                return;
            // Contract type "1" skips registers whose code starts with 'C'. Every other type skips
            // registers starting with 'P'.
            if (parTypUmowy == "1" && parKPwyprej.RejestrLP[0] == 'C')
                return;
            if (parTypUmowy != "1" && parKPwyprej.RejestrLP[0] == 'P')
                return;
            string tysklzus = "";
            DateTime okresOd = kpkuzus.okresOd.Value;

            // The person's contribution record is looked up up to the report date itself, not up
            // to the end of its month as in UzupelnijRobRCZA.
            KPKUPiCSklZUS kpkupiscszus = KPKUPiCSklZUS.DajObiekt_EksportZus(parNrEwid,
                                                                            parTypUmowy[0],
                                                                            parNrUmowy,
                                                                            parKodUbZus,
                                                                            okresOd,
                                                                            parKpslsklzus.typSkladki,
                                                                            parOkresOdRaportuWczytany);
            if (kpkupiscszus != null && !(kpkupiscszus.obowUbezp == 'N'
                                && kpkupiscszus.obowPlatnik == 'N'))
                tysklzus = kpkupiscszus.typSkladki;

            // A record marked non-obligatory for both sides falls back to the dictionary defaults.
            // If those are non-obligatory too, the method returns without adding anything.
            if (tysklzus == "")
                if (!(parKpslsklzus.obowUbezp == 'N' &&
                    parKpslsklzus.obowPlatnik == 'N'))
                    tysklzus = parKpslsklzus.typSkladki;
            if (tysklzus == "")
                return;

            KPSlTytUZUSDef kpsltytuzusdef;
            kpsltytuzusdef = KPSlTytUZUSDef.DajObiektDoDaty(parKodUbZus,
                                                                      tysklzus,
                                                                      parOkresOdRaportuWczytany);
            if (kpsltytuzusdef == null)
                return;

            string kluczpodszus;
            string kodsklubezp;
            string kodskplatnik;

            kluczpodszus = kpsltytuzusdef.kluczPodstawy;
            kodsklubezp = kpsltytuzusdef.kodSklUbezp;
            kodskplatnik = kpsltytuzusdef.kodSklPlatnik;

            // Amounts are read for the register's own settlement month and list number, limited to
            // the given payment record's contract.
            RokMiesiac rok_mc = new RokMiesiac(parKPwyprej.RokObrach, parKPwyprej.McObrach);

            decimal sk = cntrlListaPlac.SK_LP(parNrEwid, parKPwyprej.RejestrLP[0], rok_mc, parKPwyprej.NrListy, kluczpodszus, 'B', kpwos.nrUmowyWyplaty);
            if (sk == 0)
                sk = cntrlListaPlac.SK_LP(parNrEwid, parKPwyprej.RejestrLP[0], rok_mc, parKPwyprej.NrListy, kluczpodszus, 'B', kpwos.nrUmowyWyplaty);
            decimal ssu = cntrlListaPlac.SS_LP(parNrEwid, parKPwyprej.RejestrLP[0], rok_mc, parKPwyprej.NrListy, kodsklubezp, 'B', (char)kpwos.podsDodat, kpwos.nrUmowyWyplaty);
            decimal ssp = cntrlListaPlac.SS_LP(parNrEwid, parKPwyprej.RejestrLP[0], rok_mc, parKPwyprej.NrListy, kodskplatnik, 'B', (char)kpwos.podsDodat, kpwos.nrUmowyWyplaty);

            // Same rule as in UzupelnijRobRCZA: except for OZ, a basis with no contribution on
            // either side adds zero.
            if (tysklzus != "OZ" && Math.Abs(ssp) + Math.Abs(ssu) == 0) sk = 0;

            switch (tysklzus)
            {
                case "OE":
                    parRowRobRCZA.OE_Podst += sk;
                    parRowRobRCZA.OE_Ub += ssu;
                    parRowRobRCZA.OE_Pl += ssp;
                    break;
                case "OR":
                    parRowRobRCZA.OR_Podst += sk;
                    parRowRobRCZA.OR_Ub += ssu;
                    parRowRobRCZA.OR_Pl += ssp;
                    break;
                case "OC":
                    parRowRobRCZA.OC_Podst += sk;
                    parRowRobRCZA.OC_Ub += ssu;
                    parRowRobRCZA.OC_Pl += ssp;
                    break;
                case "OW":
                    parRowRobRCZA.OW_Podst += sk;
                    parRowRobRCZA.OW_Ub += ssu;
                    parRowRobRCZA.OW_Pl += ssp;
                    break;
                case "OZ":
                    parRowRobRCZA.OZ_Podst += sk;
                    parRowRobRCZA.OZ_Ub += ssu;
                    parRowRobRCZA.OZ_Pl += ssp;
                    break;
                case "O1":
                    parRowRobRCZA.O1_Podst += sk;
                    parRowRobRCZA.O1_Pl += ssp;
                    break;
                case "O2":
                    parRowRobRCZA.O2_Podst += sk;
                    parRowRobRCZA.O2_Pl += ssp;
                    break;
            }
        }

        #region ====================== KPEXPZUS  ===============================
        /// <summary>
        /// Shows the DRA contribution summary conditions and prints the result. It decides whether
        /// the summary is split by establishment and ensures the two fund calculation parameters
        /// exist. The form then reopens after every run until the user leaves it with anything
        /// other than OK.
        /// </summary>
        [InfraExecutable("NKP", "ZUS - Zestawienie składek do DRA"), InfraPerm("ZUS", "WYDRUK", "SKLADKI")]
        public void KPEXPZUS_DRUK_DRA_Warunki()
        {
            bool czyPodzialNaZaklady;
            XOkresy okres;
            XZaklady zaklad;

            // An active "XFZ" firm feature in the firm's current period turns on the
            // per-establishment split. The first establishment of the period pre-fills the form.
            if (XFirmaCechy.DajObiektAktywny(CntrlXOkresy.okresFirmy.okresO, "XFZ") != null)
                czyPodzialNaZaklady = true;
            else czyPodzialNaZaklady = false;
            okres = XOkresy.DajXOkres(CntrlXOkresy.okresFirmy.okresO);
            zaklad = XZaklady.PierwszyZakladWOkresie(okres.okresO, "XSZ");
            string syzak = "";
            string snFP = KPParGlob.DajWartosc(0, "Oblicz_FP");
            string snFGSP = KPParGlob.DajWartosc(0, "Oblicz_FGSP");
            // A missing parameter is created with the allowed values "0" (sum of employee
            // contributions) and "1" (from the sum of bases) and default "0". It is then treated
            // as "0" for this call.
            if (string.IsNullOrEmpty(snFP))
            {
                KPParGlob antSkFR = new KPParGlob(0, "Oblicz_FP", 'W', "Sposób obliczenia składki na F-sz Pracy do DRA",
                    "CF2ZUS", "Połączenie z programem ZUS", "0", "", "0|jako sumę składek pracowników|1|od sumy podstaw pracowników", "1", true, upr.Login, DateTime.Now);
                antSkFR.Dopisz();

                snFP = "0";
            }
            if (string.IsNullOrEmpty(snFGSP))
            {
                KPParGlob antSkFR = new KPParGlob(0, "Oblicz_FGSP", 'W', "Sposób obliczenia składki na F-sz Gwar.Świad.Prac. do DRA",
                    "CF2ZUS", "Połączenie z programem ZUS", "0", "", "0|jako sumę składek pracowników|1|od sumy podstaw pracowników", "1", true, upr.Login, DateTime.Now);
                antSkFR.Dopisz();

                snFGSP = "0";
            }

            FrmKPEXPZUS_DRUK_Warunki frm = new FrmKPEXPZUS_DRUK_Warunki(upr);

            frm.podzialNaZakl = czyPodzialNaZaklady;
            frm.DataOd = okres.dataOd;
            frm.Zaklad = zaklad;
            frm.Text = "Zestawienie składek do DRA";
            frm.Pozycja3 = true;

            // Each fund option is ticked only when its parameter holds exactly "1".
            frm.SklFP = (snFP == "1");
            frm.SklFGSP = (snFGSP == "1");

            while (frm.OtworzKPEXPZUS_DRUK_Warunki(null) == DialogResult.OK)
            {

                bool czyFEP = false;

                RaportPostepuDialog dlg = new RaportPostepuDialog();
                dlg.Text = "Przetwarzanie danych";
                dlg.StylPaskaPostepu = ProgressBarStyle.Marquee;
                dlg.InformacjaPoczatkowa = "Trwa przetwarzanie, proszę czekać...";
                dlg.MoznaAnulowac = false;
                // Runs inside the progress dialog. ds is replaced before every run, so rows from
                // an earlier run never mix in. syzak lives across iterations and stays "" unless
                // the split is on.
                dlg.Logika = delegate (Infra.Standardy.IRaportPostepu reporter)
                {
                    ds = new DSExportZus();
                    if (czyPodzialNaZaklady) syzak = frm.Zaklad.syZak;
                    KPEXPZUS_DRUK_DRA(syzak, frm.DataOd, frm.DataDo, frm.Wariant, frm.MiesiacObr, frm.WynNal, out czyFEP);
                    return null;
                };

                DialogResult drr = dlg.ShowDialog();

                // Abort marks a failure inside the logic, and the captured error is shown. Any
                // other result goes on to show the data.
                if (drr == DialogResult.Abort)
                {
                    Infra.Standardy.OknaDialogowe.ErrorSzablon("Wystąpił błąd podczas wykonywania operacji", "Błąd", dlg.Blad);
                }
                else
                {
                    //wyświetlenie wyników
                    if (ds.RobRCZA.Rows.Count > 0)
                    {
                        BindingSource bs = new BindingSource();
                        // The binding source points at the RobRCZA table of the freshly filled ds.
                        bs.DataMember = ds.RobRCZA.TableName;
                        bs.DataSource = ds;
                        // Variant 1 sorts by person and title code, variants 2 and 3 by register
                        // and list. Any other variant leaves the rows unsorted.
                        switch (frm.Wariant)
                        {
                            case '1':
                                bs.Sort = "Zaklad,  Nazwisko, Imie1, KodUbZUS";
                                break;
                            case '2':
                                bs.Sort = "Zaklad, RejestrLP, RokObrach, McObrach, NrListy, Nazwisko, Imie1";
                                break;
                            case '3':
                                bs.Sort = "Zaklad, RejestrLP, RokObrach, McObrach, NrListy, Nazwisko, Imie1";
                                break;
                        }
                        decimal sumaOdUbMin = 0;
                        decimal sumaOdUbMax = 0;
                        // Only variant 3 with the matching fund option reads a limit. It uses
                        // entry 12 or 13, taken at the end of the DataOd month, and both values
                        // come from minMc. A missing entry leaves the value at 0.
                        if (frm.Wariant == '3' && frm.SklFP)
                        {
                            XInfra.XKPSlowniki.KPLimityMc mlim = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(12, frm.DataOd.AddMonths(1).AddDays(-1));
                            if (mlim != null) sumaOdUbMin = mlim.minMc;
                        }
                        if (frm.Wariant == '3' && frm.SklFGSP)
                        {
                            XInfra.XKPSlowniki.KPLimityMc mlim = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(13, frm.DataOd.AddMonths(1).AddDays(-1));
                            if (mlim != null) sumaOdUbMax = mlim.minMc;
                        }
                        FrmKPZUSDRA01 frmd = new FrmKPZUSDRA01(upr);
                        // The heading shows the month/year range. With the settlement-month option
                        // it names only the DataOd month instead.
                        string zakr = "Za okres od " + frm.DataOd.Month + "/" + frm.DataOd.Year + " do " + frm.DataDo.Month + "/" + frm.DataDo.Year;
                        if (frm.MiesiacObr) zakr = "Za miesiąc obrachunkowy " + frm.DataOd.Month + "/" + frm.DataOd.Year;

                        // czyFEP comes from the out parameter of the run that just finished.
                        frmd.DrukujZPodgladem(bs, syzak, frm.Wariant, frm.MiesiacObr, zakr, frm.WynNal, frm.SklFP, frm.SklFGSP, czyFEP, sumaOdUbMin, sumaOdUbMax, null);
                    }
                    else
                        MessageBox.Show("Brak danych spełniających warunki dla wydruku.", " Operacja nie powiodła się", MessageBoxButtons.OK);
                }
                // The progress dialog is disposed on every pass of the loop before the conditions
                // form opens again.
                dlg.Dispose();
            }
        }
        #endregion =============================================================
    }
}
