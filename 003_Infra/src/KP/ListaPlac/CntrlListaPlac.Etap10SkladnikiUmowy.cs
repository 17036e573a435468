/*
 * Builds the contract-based pay components for one employee's contract on one payroll list for one
 * month. First it uses the work calendar to measure the month's working days and nominal hours
 * that fall before the contract starts or after it ends, when no adjacent contract covers them. It
 * then loads the contract's component history up to month end and filters it by the latest
 * relevant change date, by validity and by the payroll template. Consecutive rows with the same
 * component code form a group. Each group yields a "Wg umowy" list row (base amount plus
 * corrections for changes inside the month) and, for components set to be prorated, a negative
 * "Korekta-DataUm" row for the uncovered days. A month calendar with no rows writes a report entry
 * and ends the stage, possibly after earlier groups were already saved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Infra;
using Infra.Obliczenia;
using Infra.Formy;
using Infra.KP.Slowniki;
using Infra.KP.Dziedzinowa;
using Infra.KP.Wspolne;
using Infra.KP.Wspolne.Model;
using Infra.XInfra;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;
using Infra.KP.ListaPlac;

namespace Infra.KP.ListaPlac
{
    /// <summary>
    /// Klasa zawierającą logikę programu Obsługa list płac
    /// </summary>
    public partial class CntrlListaPlac
    {
        /// <summary>
        /// Stage 10 for a single contract. pRok and pMiesiac must form a valid date.
        /// pNrUmowyWyplaty keys the payroll list rows that are read and written. pNrUmowyUmowy
        /// identifies the contract in the staff, calendar and component lookups. pDataOdPrac and
        /// pDataDoPrac bound the contract's working span and are compared with the month edges. The
        /// method returns without an exception when a needed calendar has no rows for the month;
        /// the problem is only recorded through KPLPRaport_Zapisz.
        /// </summary>
        void KPLPEtap10_SkPlacNowa( char pRejestr,
                                    int pOkres,
                                    int pRok,
                                    int pMiesiac,
                                    int pNrListy,
                                    int pNrEwid,
                                    char pTypUmowy,
                                    string pNrUmowyWyplaty,
                                    int pRokNalezny,
                                    int pMiesiacNalezny,
                                    DateTime pDataOdPrac,
                                    DateTime pDataDoPrac,
                                    string pWzorzec,
                                    string pNrUmowyUmowy,
                                    bool pJestWieleUmowWMiesiacu,
                                    DniGodzRobocze pCzasGodzinPrzepracowany
                                  )
        {
            //****************************************************************
            //*** ETAP10 - Składniki umowy płacowej
            //****************************************************************
            KPWyplatyRejestr wyplata = KPWyplatyRejestr.DajObiekt(
                pOkres, pRejestr, pRok, pMiesiac, pNrListy);
            // These month bounds drive every window below. Calendar rows are fetched between them,
            // and component validity and change dates are compared against them.
            DateTime pierwszyDzienMiesiaca = new DateTime(pRok, pMiesiac, 1);
            // The last day is the first of the next month minus one day, so a leap-year February
            // ends on day 29 and a December rolls into the next year correctly.
            DateTime ostatniDzienMiesiaca = new DateTime(pRok, pMiesiac, 1).
                AddMonths(1).AddDays(-1);
            DateTime pierwszyDzienMiesiacaNalezny = new DateTime(pRokNalezny, pMiesiacNalezny, 1);
            DateTime ostatniDzienMiesiacaNalezny = new DateTime(pRokNalezny, pMiesiacNalezny, 1).
                AddMonths(1).AddDays(-1);
            // The Popr pair holds the days and time before the contract start. The Nast pair holds
            // the days and time after the contract end. DoPrzepracowania counts only the uncovered
            // window. Przepracowanych counts the whole month and becomes the denominator of the
            // later proration. Example: 7 working days before a start on the 11th out of 21 in the
            // month gives 7 and 21.
            decimal iloscDniDoPrzepracowaniaUmowaPopr = 0;
            WymiarCzasuHMS czasMinutDoPrzepracowaniaUmowaPopr = WymiarCzasuHMS.Zero;
            decimal iloscDniDoPrzepracowaniaUmowaNast = 0;
            WymiarCzasuHMS czasMinutDoPrzepracowaniaUmowaNast = WymiarCzasuHMS.Zero;
            decimal iloscDniPrzepracowanychUmowaPopr = 0;
            WymiarCzasuHMS czasMinutPrzepracowanychUmowaPopr = WymiarCzasuHMS.Zero;
            decimal iloscDniPrzepracowanychUmowaNast = 0;
            WymiarCzasuHMS czasMinutPrzepracowanychUmowaNast = WymiarCzasuHMS.Zero;
            // This is the contract record in force at month end. Its sysWynagr selects the pay
            // system, and its kalendarz number is what the incomplete-calendar messages report.
            KPKHP umowaNaPoczatkuMies = KPKHP.DajObiektOstatniPrzedDataTylkoUA
                (pNrEwid, pTypUmowy, pNrUmowyUmowy, ostatniDzienMiesiaca);
            // The pay system's kodZasad and rodzajStawki later mark which component is the base
            // pay. A 'G' rate kind disables the gap correction and makes the "Wg umowy" value
            // additive.
            KPSlSysPl sysZarPodst =
                KPSlSysPl.DajObiekt("XSW", umowaNaPoczatkuMies.sysWynagr);
            var etatPodst = (new WymiarEtatu()).FromString00L00M(umowaNaPoczatkuMies.etat);
            // This index is copied unchanged into every list row written by this method.
            int indeksK = SzukajXIndeksK(
                pRok, pMiesiac, pNrEwid, pTypUmowy, pNrUmowyWyplaty);

            //*** jeżeli umowa zaczyna się w środku miesiąca, to liczymy dni i czas pracy przed jej początkiem
            KrotkieDaneUmowy umowaPopr = null;
            // Used here only for KPJakiKalPrac, which returns the calendar number and time
            // fraction in force for the contract on a given date.
            var logikaAbsencje = new Infra.KP.Kadry.KPEKP.Logika.CntrlAbsencje(upr);
            // A contract starting on day 1 leaves no uncovered days before it, so the Popr
            // counters stay zero.
            if (pDataOdPrac > pierwszyDzienMiesiaca )
            {
                var logikaZatrudnienie = new Infra.KP.Kadry.KPZATR.Logika.CntrlZatrudnienie(upr);
                var idUmowaPoprz = logikaZatrudnienie.DajPoprzedniaUmowe(
                    new UmowaIdentyfikator(pNrEwid, pTypUmowy, pNrUmowyUmowy));
                if (idUmowaPoprz != null)
                {
                    umowaPopr = logikaZatrudnienie.DajUmoweKrotkieDane(idUmowaPoprz);
                }
                // Days are counted only when there is a real gap. Example: if the previous
                // contract ended on the 9th and this one starts on the 10th, then 9th + 1 day is
                // not earlier than the 10th, so nothing is counted. If it ended on the 5th, the
                // days from the 6th are uncovered.
                if (umowaPopr == null ||
                    (umowaPopr.DataZakoncz != null &&
                    (DateTime)umowaPopr.DataZakoncz + new TimeSpan(1, 0, 0, 0) < pDataOdPrac))
                {
                    // The window starts at the later of the month start and the day after the
                    // previous contract ended. With no previous contract it starts on day 1.
                    var dataStart = umowaPopr == null ? pierwszyDzienMiesiaca :
                        (Math2.Max( pierwszyDzienMiesiaca, 
                                    ((DateTime)umowaPopr.DataZakoncz).AddDays(1)));
                    // The calendar and fraction are taken as of the contract start date, with
                    // contract type passed as "1". The fraction scales every day's nominal hours
                    // below.
                    var kalKPRow = logikaAbsencje.KPJakiKalPrac(
                        pNrEwid, "1", pNrUmowyUmowy, pDataOdPrac);
                    var kalendarz = kalKPRow.Kalendarz;
                    var etat = (new WymiarEtatu()).FromString00L00M(kalKPRow.Etat);
                    // The whole month is fetched, not just the window, because the loop also fills
                    // the whole-month denominators.
                    var data = KPKalenDaty.DajWierszeZaOkres(kalendarz, pierwszyDzienMiesiaca, ostatniDzienMiesiaca);
                    if (data == null || data.Rows.Count == 0)
                    {
                        KPLPRaport_Zapisz(pRejestr, pRok, pMiesiac, pNrListy, 3,
                            "Niekompletny kalendarz nr " + umowaNaPoczatkuMies.kalendarz.ToString());
                        return;
                    }
                    for (int i = 0; i < data.Rows.Count; i++)
                    {
                        var datad = KPKalenDaty.DataRow2KPKalenDaty(data.Rows[i]);
                        // The window is inclusive from dataStart to the day before pDataOdPrac.
                        // Only days with a positive norm count as working days, but godzNom is
                        // added for every day in the window, scaled by the fraction.
                        if (dataStart <= datad.dataDD && datad.dataDD <= pDataOdPrac.AddDays(-1))
                        {
                            if (datad.godzNomNorma > 0)
                            {
                                iloscDniDoPrzepracowaniaUmowaPopr++;
                            }
                            czasMinutDoPrzepracowaniaUmowaPopr += WymiarCzasuHMS.FromInfraSqlHM(datad.godzNom) * etat.DecimalEtat;
                        }
                        // This runs for every calendar row in the month regardless of the window,
                        // so it yields the month totals used as the proration denominator.
                        if (datad.godzNomNorma > 0)
                        {
                            iloscDniPrzepracowanychUmowaPopr++;
                        }
                        czasMinutPrzepracowanychUmowaPopr += WymiarCzasuHMS.FromInfraSqlHM(datad.godzNom) * etat.DecimalEtat;
                    }
                }
            }

            //*** jeżeli umowa kończy się w środku miesiąca, to liczymy dni i czas pracy po jej końcu
            KrotkieDaneUmowy umowaNast = null;
            // Mirrors the start-of-month case: a contract ending on the last day leaves the Nast
            // counters at zero.
            if (pDataDoPrac < ostatniDzienMiesiaca)
            {
                var logikaZatrudnienie = new Infra.KP.Kadry.KPZATR.Logika.CntrlZatrudnienie(upr);
                var idUmowaNast = logikaZatrudnienie.DajNastepnaUmowe(
                    new UmowaIdentyfikator(pNrEwid, pTypUmowy, pNrUmowyUmowy));
                umowaNast = null;
                if (idUmowaNast != null)
                {
                    umowaNast = logikaZatrudnienie.DajUmoweKrotkieDane(idUmowaNast);
                }
                // A next contract that starts within the same month suppresses the whole after-end
                // count. Only a missing next contract, or one starting after month end, leaves the
                // days uncovered.
                if (umowaNast == null || umowaNast.DataUmowyOd > ostatniDzienMiesiaca)
                {
                    var dataEnd = ostatniDzienMiesiaca;

                    // The calendar and fraction here are those in force on the contract end date.
                    var kalKPRow = logikaAbsencje.KPJakiKalPrac(
                        pNrEwid, "1", pNrUmowyUmowy, pDataDoPrac);
                    var kalendarz = kalKPRow.Kalendarz;
                    var etat = (new WymiarEtatu()).FromString00L00M(kalKPRow.Etat);
                    var data = KPKalenDaty.DajWierszeZaOkres(kalendarz, pierwszyDzienMiesiaca, ostatniDzienMiesiaca);
                    if (data == null || data.Rows.Count == 0)
                    {
                        KPLPRaport_Zapisz(pRejestr, pRok, pMiesiac, pNrListy, 3,
                            "Niekompletny kalendarz nr " + umowaNaPoczatkuMies.kalendarz.ToString());
                        return;
                    }
                    for (int i = 0; i < data.Rows.Count; i++)
                    {
                        var datad = KPKalenDaty.DataRow2KPKalenDaty(data.Rows[i]);
                        // The window is inclusive from the day after pDataDoPrac to the last day
                        // of the month. The second counter again covers the full month.
                        if (pDataDoPrac.AddDays(1) <= datad.dataDD && datad.dataDD <= ostatniDzienMiesiaca)
                        {
                            if (datad.godzNomNorma > 0)
                            {
                                iloscDniDoPrzepracowaniaUmowaNast++;
                            }
                            czasMinutDoPrzepracowaniaUmowaNast += WymiarCzasuHMS.FromInfraSqlHM(datad.godzNom) * etat.DecimalEtat;
                        }
                        if (datad.godzNomNorma > 0)
                        {
                            iloscDniPrzepracowanychUmowaNast++;
                        }
                        czasMinutPrzepracowanychUmowaNast += WymiarCzasuHMS.FromInfraSqlHM(datad.godzNom) * etat.DecimalEtat;
                    }
                }
            }
            // This loads the contract's component rows with change dates up to month end, with
            // contract type passed as '1'. Every later step edits this DataTable in place, and it
            // is the single source for the rows written.
            var cKPKUPlace = KPKUPlace.DajWierszeNrEwidTypUmowyNrUmowyDoDaty(
                pNrEwid, '1', pNrUmowyUmowy, ostatniDzienMiesiaca, true);

            // With no component rows nothing is written, and the gap counters above have no
            // effect.
            if (cKPKUPlace.Rows.Count > 0 )
            {
                var rKUP = cKPKUPlace.Rows.Cast<DataRow>().Select(r => KPKUPlace.DataRow2KPKUPlace(r)).ToArray();
                // Distinct change dates, newest first, used to find the change that was in force
                // when the month began.
                var rKUPDaty = rKUP.Select(p => p.dataZmiany.Value).Distinct().OrderByDescending(d => d).ToArray();
                // Removing outdated KUPlaces
                var pierwszaWaznaZmianaKUPlace = rKUPDaty[0];
                // If the newest change lies inside the month, the cutoff moves to the newest
                // change strictly before day 1. Example: with changes on the 15th of this month,
                // in the previous month and earlier, the previous month's change becomes the
                // cutoff. Codes whose rows all predate it are removed. With no earlier date, the
                // newest date stays the cutoff.
                if (pierwszaWaznaZmianaKUPlace > pierwszyDzienMiesiaca)
                {
                    for (int d = 1; d < rKUPDaty.Length; d++)
                    {
                        if (rKUPDaty[d] < pierwszyDzienMiesiaca)
                        {
                            pierwszaWaznaZmianaKUPlace = rKUPDaty[d];
                            break;
                        }
                    }
                }
                // These are the codes that have at least one row at or after the cutoff. Rows of
                // other codes are treated as outdated.
                string[] skladKUPlaceWazne = 
                    (from p in rKUP
                    where p.dataZmiany.Value >= pierwszaWaznaZmianaKUPlace
                    select p.kodSkladn).Distinct().ToArray();
                // Array.BinarySearch below needs the array sorted in the same default string
                // order. It returns a negative index for codes that are absent.
                Array.Sort(skladKUPlaceWazne);
                // The loop walks backwards so that removing a row does not shift the rows still to
                // be visited.
                for (int r = cKPKUPlace.Rows.Count - 1; r >= 0; r--)
                {
                    var row = cKPKUPlace.Rows[r];
                    var KUPl = KPKUPlace.DataRow2KPKUPlace(row);
                    int index = Array.BinarySearch(skladKUPlaceWazne, KUPl.kodSkladn);
                    if (index < 0)
                    {
                        cKPKUPlace.Rows.Remove(row);
                    }
                }
                // The previous contract's components, up to the day before this start, are used
                // only when that contract is contiguous with this one: it has no end date, or it
                // ended at most one day before pDataOdPrac. In every other case this stays null
                // and the code falls back to this contract's own rows.
                var umowaPoprKUPlace = umowaPopr != null &&
                    (umowaPopr.DataZakoncz == null ||
                    (DateTime)umowaPopr.DataZakoncz + new TimeSpan(1, 0, 0, 0) >= pDataOdPrac) ? 
                    KPKUPlace.DajWierszeNrEwidTypUmowyNrUmowyDoDaty(
                    pNrEwid, '1', umowaPopr.NrUmowy, pDataOdPrac.AddDays(-1), true) : null;

                //*** Czyszczenie składowych ze złym wzorcem
                for (int i = cKPKUPlace.Rows.Count - 1; i >= 0; i--)
                {
                    var kupl = KPKUPlace.DataRow2KPKUPlace(cKPKUPlace.Rows[i]);

                    // The three branches together keep a row when dataWazn is null or not earlier
                    // than the first day of the month. Rows that expired before the month began
                    // are dropped.
                    bool czyWazne = kupl.dataWazn == null || // null = zawsze ważna
                                    kupl.dataWazn >= ostatniDzienMiesiaca ||
                                    (kupl.dataWazn < ostatniDzienMiesiaca && // skł w zakresie miesiąca
                                     kupl.dataWazn >= pierwszyDzienMiesiaca);
                    // An empty template name removes every row, so nothing is written for the
                    // contract.
                    bool czyWzorze = pWzorzec.Length > 0;
                    if (!czyWazne || !czyWzorze)
                    {
                        cKPKUPlace.Rows.Remove(cKPKUPlace.Rows[i]);
                        continue;
                    }

                    // The template's jakZSS_typU decides which codes pass. '1' admits every
                    // component. '2' admits only codes listed for the template in
                    // KPWyplatyWzorceSkladniki. Any other value removes the row.
                    var wzorzec = KPWyplatyWzorce.DajObiekt(pWzorzec);

                    // Składnik musi być dopuszczony przez wzorzec
                    if (wzorzec.jakZSS_typU != '1' &&
                        !(wzorzec.jakZSS_typU == '2' &&
                          KPWyplatyWzorceSkladniki.CzyIstnieje(pWzorzec, kupl.kodSkladn)))
                    {
                        cKPKUPlace.Rows.Remove(cKPKUPlace.Rows[i]);
                        continue;
                    }
                }

                // These accumulators hold the state of one component group. They are all reset
                // after the group's rows are written, so groups do not leak amounts into each
                // other.
                decimal wynagEtOryg = 0, wynagCheckKU = 0, wynagKorektyA = 0;
                decimal wynagEtKorektyBTer = 0;
                decimal wynagEtKorektyAPop = 0, wynagEtKorektyBPop = 0;
                WymiarCzasuHMS
                    czasEtKorektyBTer = WymiarCzasuHMS.Zero;
                var iloscDniPracyMiesiac = 0;
                // Rows are processed in table order. Consecutive rows sharing KodSkladn form one
                // component's history, and the group ends at a code change or at the end of the
                // table.
                for (int i = 0; i < cKPKUPlace.Rows.Count; i++)
                {
                    string sysZarPodstRsz = "";
                    var kupl = KPKUPlace.DataRow2KPKUPlace(cKPKUPlace.Rows[i]);
                    KPKUPlace prevKUpl = null;
                    // prevKUpl is non-null only for non-first rows of a group. Its null value
                    // marks the row that sets the starting amount.
                    if (i > 0 && cKPKUPlace.Rows[i - 1]["KodSkladn"].ToString() == kupl.kodSkladn)
                    {
                        prevKUpl = KPKUPlace.DataRow2KPKUPlace(cKPKUPlace.Rows[i - 1]);
                    }
                    var dataKPSchematWynagrodzen = XSlSkPl.DajObiekt(kupl.kodSkladn);
                    // For 'W' components the starting amount is set and mid-month changes add
                    // prorated corrections. For any other kind, the last row of the group simply
                    // sets the amount.
                    if (dataKPSchematWynagrodzen.rodzajMiaryEw == 'W')
                    {
                        if (prevKUpl == null)
                        {
                            // A first row already in force on day 1 sets the base directly.
                            if (kupl.dataZmiany.Value <= pierwszyDzienMiesiaca)
                            {
                                wynagEtOryg = kupl.wartosc.Value;
                                wynagCheckKU = wynagEtOryg;
                            }
                            else
                            {
                                // A first row that changes inside the month takes the value the
                                // contiguous previous contract had on this contract's start date,
                                // when such a row exists. Otherwise it uses its own value, which
                                // leaves the later difference at zero.
                                if (umowaPoprKUPlace != null)
                                {
                                    var kupPoprzMies = (from a in (from row in umowaPoprKUPlace.Rows.Cast<DataRow>()
                                                                   select new { row, kPlace = KPKUPlace.DataRow2KPKUPlace(row) })
                                                        where a.kPlace.kodSkladn == kupl.kodSkladn &&
                                                              a.kPlace.dataZmiany.Value <= pDataOdPrac &&
                                                              (a.kPlace.dataWazn == null || a.kPlace.dataWazn.Value >= pDataOdPrac)
                                                        orderby a.kPlace.dataZmiany descending
                                                        select a.kPlace).FirstOrDefault();
                                    if (kupPoprzMies != null)
                                    {
                                        wynagEtOryg = kupPoprzMies.wartosc.Value;
                                        wynagCheckKU = wynagEtOryg;
                                    }
                                    else
                                    {
                                        wynagEtOryg = kupl.wartosc.Value;
                                        wynagCheckKU = wynagEtOryg;
                                    }
                                }
                                else
                                {
                                    wynagEtOryg = kupl.wartosc.Value;
                                    wynagCheckKU = wynagEtOryg;
                                }
                            }
                        }
                        // The flag marks a row whose validity ends inside the month with no change
                        // row starting the next day, meaning the component lapses mid-month.
                        bool wynagKorDoUmowyPopr = false;
                        if (kupl.dataWazn != null &&
                            kupl.dataWazn.Value >= pierwszyDzienMiesiaca &&
                            kupl.dataWazn.Value < ostatniDzienMiesiaca)
                        {
                            wynagKorDoUmowyPopr = !KPKUPlace.CzyIstniejeDataZmianyDlaSkladnika(
                                kupl.nrEwid.Value,
                                kupl.typUmowy.Value,
                                kupl.nrUmowy,
                                kupl.kodSkladn,
                                kupl.dataWazn.Value.AddDays(1));
                        }
                        // An ordinary row already in force on day 1 resets the base and the
                        // comparison value. Later rows in the group are handled as changes against
                        // it.
                        if (kupl.dataZmiany.Value <= pierwszyDzienMiesiaca && !wynagKorDoUmowyPopr)
                        {
                            wynagEtOryg = kupl.wartosc.Value;
                            wynagCheckKU = wynagEtOryg;
                        }
                        else if (kupl.dataZmiany.Value <= pierwszyDzienMiesiaca & wynagKorDoUmowyPopr)
                        {
                            // For a lapsing row in force on day 1, a share of the amount is
                            // subtracted, based on working days in the calendar that applies on
                            // the expiry date.
                            var kalKPRow = logikaAbsencje.KPJakiKalPrac(
                                pNrEwid, pTypUmowy.ToString(), pNrUmowyUmowy, kupl.dataWazn.Value);
                            var data = KPKalenDaty.DajWierszeZaOkres(
                                kalKPRow.Kalendarz, pierwszyDzienMiesiaca, ostatniDzienMiesiaca);
                            if (data == null || data.Rows.Count == 0)
                            {
                                KPLPRaport_Zapisz(pRejestr, pRok, pMiesiac, pNrListy, 3,
                                    "Niekompletny kalendarz nr " + kalKPRow.Kalendarz.ToString());
                                return;
                            }
                            // rn1 counts the month's working days and rn2 counts those on or after
                            // the expiry date. Example: with 20 working days, 12 on or after
                            // expiry and a value of 5000, the correction decreases by 5000 × 8 /
                            // 20 = 2000.00.
                            int rn1 = 0, rn2 = 0;
                            for (int rw = 0; rw < data.Rows.Count; rw++)
                            {
                                var datad = KPKalenDaty.DataRow2KPKalenDaty(data.Rows[rw]);
                                if (datad.godzNomNorma > 0)
                                {
                                    rn1++;
                                    if (datad.dataDD >= kupl.dataWazn.Value)
                                    {
                                        rn2++;
                                    }
                                }
                            }
                            // A calendar month without working days skips the correction instead
                            // of dividing by zero.
                            if (rn1 != 0)
                            {
                                wynagKorektyA -= Math.Round(
                                    kupl.wartosc.Value * (rn1 - rn2) / rn1, 2, MidpointRounding.AwayFromZero);
                            }
                            wynagEtOryg = kupl.wartosc.Value;
                            wynagCheckKU = wynagEtOryg;
                        }
                        else
                        {
                            // A row changing inside the month adds a correction only when its
                            // value differs from the one currently in force. The calendar used is
                            // the one valid on the change date.
                            if (kupl.wartosc != wynagCheckKU)
                            {
                                var kalKPRow = logikaAbsencje.KPJakiKalPrac(
                                    pNrEwid, pTypUmowy.ToString(), pNrUmowyUmowy, kupl.dataZmiany.Value);
                                var data = KPKalenDaty.DajWierszeZaOkres(
                                    kalKPRow.Kalendarz, pierwszyDzienMiesiaca, ostatniDzienMiesiaca);
                                if (data == null || data.Rows.Count == 0)
                                {
                                    KPLPRaport_Zapisz(pRejestr, pRok, pMiesiac, pNrListy, 3,
                                        "Niekompletny kalendarz nr " + kalKPRow.Kalendarz.ToString());
                                    return;
                                }
                                int rn1 = 0;
                                // This count is stored as iloscDniPracy on the rows written for
                                // the group. It stays zero unless a mid-month change was prorated.
                                iloscDniPracyMiesiac = 0;

                                for (int rn = 0; rn < data.Rows.Count; rn++)
                                {
                                    var datad = KPKalenDaty.DataRow2KPKalenDaty(data.Rows[rn]);
                                    if (datad.godzNomNorma > 0)
                                    {
                                        iloscDniPracyMiesiac++;
                                        if (datad.dataDD >= kupl.dataZmiany.Value)
                                        {
                                            rn1++;
                                        }
                                    }
                                }
                                if (iloscDniPracyMiesiac != 0)
                                {
                                    // The difference is prorated by working days from the change
                                    // date. Example: raising 4000 to 5000 with 10 of 20 working
                                    // days remaining adds 1000 × 10 / 20 = 500.00. The result is
                                    // rounded to 2 places, with halves rounded away from zero.
                                    wynagKorektyA +=
                                        Math.Round((kupl.wartosc.Value - wynagCheckKU) * rn1 / iloscDniPracyMiesiac,
                                            2, MidpointRounding.AwayFromZero);
                                }
                                // The new value becomes the reference for the next change in the
                                // same group.
                                wynagCheckKU = kupl.wartosc.Value;
                            }
                        }
                    }
                    else
                    {
                        // Non-'W' components take each row's value. Whichever row closes the group
                        // determines the amount written.
                        wynagEtOryg = kupl.wartosc.Value;
                        wynagCheckKU = wynagEtOryg;
                    }

                    // This marks the base-pay component by comparing the pay system's kodZasad
                    // with the code. Its rate kind, as text, controls the gap correction further
                    // down.
                    if (sysZarPodst != null && sysZarPodst.kodZasad == kupl.kodSkladn)
                    {
                        sysZarPodstRsz = sysZarPodst.rodzajStawki.ToString();
                    }
                    // The next row is looked at only when it shares the code. The write-out below
                    // runs exactly once per group, on its last row.
                    var nextKupl = (i < cKPKUPlace.Rows.Count - 1 &&
                        cKPKUPlace.Rows[i + 1]["KodSkladn"].ToString() == kupl.kodSkladn) ? 
                        KPKUPlace.DataRow2KPKUPlace(cKPKUPlace.Rows[i + 1]) : null;
                    if ((i + 1 == cKPKUPlace.Rows.Count ||
                        nextKupl == null) ||
                        (nextKupl != null &&
                        kupl.kodSkladn != nextKupl.kodSkladn))
                    {
                        // podstDodat for the written rows comes from this object, looked up by the
                        // contract type, the employee and the payroll contract number.
                        var kupPiC = KPKUPiC.DajObiekt(kupl.typUmowy.Value, pNrEwid, pNrUmowyWyplaty);
                        // This looks for an existing "Wg umowy" row for this list, employee,
                        // payroll contract and code.
                        var wyplSkl = KPWyplatySkladniki.DajObiekt(
                            pOkres, pRejestr, pRok, pMiesiac, pNrListy,
                            "Wg umowy", pNrEwid, pNrUmowyWyplaty, kupl.kodSkladn);
                        // Only an existing row that stage 10 itself produced is updated. Otherwise
                        // a new row is appended.
                        if (wyplSkl != null && wyplSkl.pochodzenieEtap == "10")
                        {
                            wyplSkl.typUmowy = kupl.typUmowy.Value;
                            wyplSkl.nrUmowy = kupl.nrUmowy;
                            wyplSkl.podstDodat = kupPiC.podstDodat;
                            wyplSkl.nrAbsencji = null;
                            wyplSkl.nrZasilku = null;
                            wyplSkl.rokNalezny = pRok;
                            wyplSkl.mcNalezny = pMiesiac;
                            wyplSkl.kwartalNalezny = 0;
                            wyplSkl.syWaluty = kupl.waluta;
                            wyplSkl.okresAbsOd = null;
                            wyplSkl.okresAbsDo = null;
                            // For prorated components, or when the pay system's rate kind is 'G',
                            // only the corrections are added to the stored amount. Otherwise the
                            // amount is replaced by the base plus corrections.
                            if (dataKPSchematWynagrodzen.sposKorektyTerU > '0' || sysZarPodst.rodzajStawki == 'G')
                            {
                                wyplSkl.wartoscLP += wynagKorektyA;
                            }
                            else
                            {
                                wyplSkl.wartoscLP = wynagEtOryg + wynagKorektyA;
                            }
                            wyplSkl.symbDokPlac = "";
                            wyplSkl.nrDokumZrodlo = "";
                            wyplSkl.pochodzenieEtap = "10";
                            wyplSkl.kolejnoscObliczania = dataKPSchematWynagrodzen.kolejnoscOblicz;
                            wyplSkl.kolejnoscPotracania = dataKPSchematWynagrodzen.kolejnoscPotrac;
                            wyplSkl.iloscDniPracy = iloscDniPracyMiesiac;
                            wyplSkl.dniRobAbsencji = 0;
                            wyplSkl.godzRobAbsencji = 0;
                            wyplSkl.indeksK = indeksK;
                            // Before saving, the row is passed the balance currency for its okresO
                            // together with the register header loaded at the start.
                            KPLPOblicz_WyplatyWaluty(
                                XFirmaCechy.DajWaluteBilansowa((int)wyplSkl.okresO),
                                wyplSkl, wyplata);
                            wyplSkl.Modyfikuj();
                        }
                        else
                        {
                            // The new position id is the list's current maximum plus one.
                            int cKPWyplatySkladniki29_maxId =
                                (KPWyplatySkladniki.DajMaxIdPozycjiLP(
                                    pOkres, pRejestr, pRok, pMiesiac, pNrListy) + 1);
                            var wyplSkl2 = new KPWyplatySkladniki(
                                pOkres,
                                pRejestr,
                                pRok,
                                pMiesiac,
                                pNrListy,
                                cKPWyplatySkladniki29_maxId,
                                pNrEwid,
                                pNrUmowyWyplaty,
                                kupl.typUmowy.Value,
                                pNrUmowyUmowy,
                                kupPiC.podstDodat,
                                kupl.kodSkladn,
                                "Wg umowy",
                                wynagEtOryg + wynagKorektyA,
                                null,
                                null,
                                null,
                                null,
                                pRok,
                                pMiesiac,
                                0,
                                kupl.waluta,
                                0,
                                0,
                                0,
                                0,
                                "",
                                "",
                                "10",
                                dataKPSchematWynagrodzen.kolejnoscOblicz,
                                dataKPSchematWynagrodzen.kolejnoscPotrac,
                                iloscDniPracyMiesiac,
                                0,
                                0,
                                indeksK,
                                upr.Login,
                                DateTime.Now.Date);
                            KPLPOblicz_WyplatyWaluty(
                                XFirmaCechy.DajWaluteBilansowa((int)wyplSkl2.okresO),
                                wyplSkl2, wyplata);

                            // A new row with a zero amount is not appended. An existing row is
                            // saved even when its amount becomes zero.
                            if (wyplSkl2.wartoscLP != 0) wyplSkl2.DopiszAutoLP();
                        }
                        // The gap correction applies only when uncovered days exist before or
                        // after the contract, the component's sposKorektyTerU is above '0', and
                        // the group is not a base-pay component with rate kind "G".
                        if ((iloscDniDoPrzepracowaniaUmowaPopr > 0 || iloscDniDoPrzepracowaniaUmowaNast > 0) &&
                           dataKPSchematWynagrodzen.sposKorektyTerU > '0' &&
                           sysZarPodstRsz != "G")
                        {
                            if (iloscDniDoPrzepracowaniaUmowaPopr > 0)
                            {
                                bool wartKUPl = false;
                                if (umowaPoprKUPlace != null)
                                {
                                    // The amount for the days before the start is the previous
                                    // contiguous contract's value for this code, valid on the
                                    // start date, when one exists.
                                    var kupPop = (from a in (from row in umowaPoprKUPlace.Rows.Cast<DataRow>()
                                                             select new { row, kPlace = KPKUPlace.DataRow2KPKUPlace(row) })
                                                  where a.kPlace.kodSkladn == kupl.kodSkladn &&
                                                        a.kPlace.dataZmiany.Value <= pDataOdPrac &&
                                                        (a.kPlace.dataWazn == null || a.kPlace.dataWazn.Value >= pDataOdPrac)
                                                  orderby a.kPlace.dataZmiany descending
                                                  select a.kPlace).FirstOrDefault();

                                    if (kupPop != null)
                                    {
                                        wynagEtKorektyAPop = kupPop.wartosc.Value;
                                        wartKUPl = true;
                                    }
                                }
                                if (!wartKUPl)
                                {
                                    // Otherwise it scans back through the current group for a row
                                    // changed exactly on the start date. The scan stops at the
                                    // first row of another code. If nothing is found, the amount
                                    // is zero, because it was reset after the previous group.
                                    for (int rkp = i; rkp >= 0; rkp--)
                                    {
                                        var kupRs = KPKUPlace.DataRow2KPKUPlace(cKPKUPlace.Rows[rkp]);
                                        if (kupRs.kodSkladn == kupl.kodSkladn)
                                        {
                                            if (kupRs.dataZmiany == pDataOdPrac)
                                            {
                                                wynagEtKorektyAPop = kupRs.wartosc.Value;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                }
                                try
                                {
                                    // When sposKorektyTerU is '1', the share is a ratio of nominal
                                    // time; any other value uses a ratio of working days. Example:
                                    // 5000 × 7 / 21 = 1666.67. The values are decimals, so the
                                    // ratio keeps its fraction.
                                    wynagEtKorektyAPop =
                                        Math.Round((wynagEtKorektyAPop *
                                        (dataKPSchematWynagrodzen.sposKorektyTerU != '1' ?
                                            iloscDniDoPrzepracowaniaUmowaPopr /
                                            iloscDniPrzepracowanychUmowaPopr :
                                            czasMinutDoPrzepracowaniaUmowaPopr.DecimalHM /
                                            czasMinutPrzepracowanychUmowaPopr.DecimalHM)),
                                            2, MidpointRounding.AwayFromZero);
                                }
                                catch 
                                {
                                    // Any exception, such as a zero denominator from an empty
                                    // month, turns this part of the correction into zero instead
                                    // of stopping the stage.
                                    wynagEtKorektyAPop = 0;
                                }
                            }
                            else
                            {
                                wynagEtKorektyAPop = 0;
                            }
                            if (iloscDniDoPrzepracowaniaUmowaNast > 0)
                            {
                                // The days after the end are priced at the value of the group's
                                // last row, prorated the same way as the days before the start.
                                wynagEtKorektyBPop = kupl.wartosc.Value;
                                try
                                {
                                    wynagEtKorektyBPop =
                                        Math.Round((wynagEtKorektyBPop *
                                        (dataKPSchematWynagrodzen.sposKorektyTerU != '1' ?
                                            iloscDniDoPrzepracowaniaUmowaNast /
                                            iloscDniPrzepracowanychUmowaNast :
                                            czasMinutDoPrzepracowaniaUmowaNast.DecimalHM /
                                            czasMinutPrzepracowanychUmowaNast.DecimalHM)),
                                            2, MidpointRounding.AwayFromZero);
                                }
                                catch
                                {
                                    wynagEtKorektyBPop = 0;
                                }
                            }
                            else
                            {
                                wynagEtKorektyBPop = 0;
                            }

                            // Both gap shares are combined into one negative amount, so the
                            // correction reduces pay for the uncovered days.
                            wynagEtKorektyBTer = -wynagEtKorektyAPop - wynagEtKorektyBPop;

                            // This uses a separate "Korekta-DataUm" row keyed like the main row.
                            // Unlike the main row, an existing one is updated whatever its origin
                            // stage.
                            wyplSkl = KPWyplatySkladniki.DajObiekt(
                                pOkres, pRejestr, pRok, pMiesiac, pNrListy,
                                "Korekta-DataUm", pNrEwid, pNrUmowyWyplaty, kupl.kodSkladn);
                            if (wyplSkl != null)
                            {
                                wyplSkl.typUmowy = kupl.typUmowy.Value;
                                wyplSkl.nrUmowy = kupl.nrUmowy;
                                wyplSkl.podstDodat = kupPiC.podstDodat;
                                wyplSkl.nrAbsencji = null;
                                wyplSkl.nrZasilku = null;
                                wyplSkl.rokNalezny = pRok;
                                wyplSkl.mcNalezny = pMiesiac;
                                wyplSkl.kwartalNalezny = 0;
                                wyplSkl.syWaluty = kupl.waluta;
                                wyplSkl.okresAbsOd = null;
                                wyplSkl.okresAbsDo = null;
                                // The correction is added to any amount the existing row already
                                // holds, not written in place of it.
                                wyplSkl.wartoscLP += wynagEtKorektyBTer;
                                wyplSkl.symbDokPlac = "";
                                wyplSkl.nrDokumZrodlo = "";
                                wyplSkl.pochodzenieEtap = "10";
                                wyplSkl.kolejnoscObliczania = dataKPSchematWynagrodzen.kolejnoscOblicz;
                                wyplSkl.kolejnoscPotracania = dataKPSchematWynagrodzen.kolejnoscPotrac;
                                wyplSkl.iloscDniPracy = iloscDniPracyMiesiac;
                                wyplSkl.dniRobAbsencji = 0;
                                wyplSkl.godzRobAbsencji = 0;
                                wyplSkl.indeksK = indeksK;
                                KPLPOblicz_WyplatyWaluty(
                                    XFirmaCechy.DajWaluteBilansowa((int)wyplSkl.okresO),
                                    wyplSkl, wyplata);
                                wyplSkl.Modyfikuj();
                            }
                            else
                            {
                                int cKPWyplatySkladniki29_maxId =
                                    (KPWyplatySkladniki.DajMaxIdPozycjiLP(
                                        pOkres, pRejestr, pRok, pMiesiac, pNrListy) + 1);
                                var wyplSkl2 = new KPWyplatySkladniki(
                                    pOkres,
                                    pRejestr,
                                    pRok,
                                    pMiesiac,
                                    pNrListy,
                                    cKPWyplatySkladniki29_maxId,
                                    pNrEwid,
                                    pNrUmowyWyplaty,
                                    kupl.typUmowy.Value,
                                    pNrUmowyUmowy,
                                    kupPiC.podstDodat,
                                    kupl.kodSkladn,
                                    "Korekta-DataUm",
                                    wynagEtKorektyBTer,
                                    null,
                                    null,
                                    null,
                                    null,
                                    pRok,
                                    pMiesiac,
                                    0,
                                    kupl.waluta,
                                    0,
                                    0,
                                    0,
                                    0,
                                    "",
                                    "",
                                    "10",
                                    dataKPSchematWynagrodzen.kolejnoscOblicz,
                                    dataKPSchematWynagrodzen.kolejnoscPotrac,
                                    iloscDniPracyMiesiac,
                                    0,
                                    0,
                                    indeksK,
                                    upr.Login,
                                    DateTime.Now.Date);
                                KPLPOblicz_WyplatyWaluty(
                                    XFirmaCechy.DajWaluteBilansowa((int)wyplSkl2.okresO),
                                    wyplSkl2, wyplata);

                                // As with the main row, a new correction row is appended only when
                                // non-zero.
                                if (wyplSkl2.wartoscLP != 0) wyplSkl2.DopiszAutoLP();
                            }
                        }

                        // These resets start the next code group from zero. czasEtKorektyBTer is
                        // reset here but not read in this method.
                        wynagEtOryg = 0;
                        wynagKorektyA = 0;
                        czasEtKorektyBTer = WymiarCzasuHMS.Zero;
                        wynagCheckKU = 0;
                        wynagEtKorektyBTer = 0;
                        wynagEtKorektyAPop = 0;
                        wynagEtKorektyBPop = 0;
                        iloscDniPracyMiesiac = 0;
                    }
                }
            }
        }
    }
}
