/*
 * Computes the amount of a leave-pay payroll component by averaging a monthly basis: the sum of
 * two amounts divided by a time component, scaled by a multiplier and a weight. KPAlgorytm7_Oblicz
 * reads the algorithm row and the employee's wage data, then chooses one of two paths. It either
 * rebuilds and stores the basis for the accounting month, or it walks back month by month, reusing
 * stored bases or creating them through KPAlgorytm7_ObliczPodstawe, and sums their values. Each
 * step is appended to a log file. The upr field supplies the controllers and the operator login
 * stored on new basis rows.
 */
using System;
using System.Data;
using C1.Win.C1TrueDBGrid;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Testy;
using Infra.Typy;
using Infra.XInfra.XKP;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.KP.Slowniki;
using Infra.KP.Wspolne.Logika;
using Infra.KP.Wspolne.Model;

#pragma warning disable 659 // Not overriding GetHashCode() since we do not know which fields would be used for hash


namespace Infra.KP.ListaPlac
{
    /// <summary> Kontroler listy płac.</summary>
    public partial class CntrlListaPlac
    {
        /// <summary>
        /// Obliczenie wielkości składnika wynagrodzenia za urlop (KS0030) wg algorytmu zdefiniowanego w KPALGORYTMY
        /// </summary>
        /// <param name="pIdAlgorytmu">Id wiersza z tabeli KPALGORYTMY</param>
        /// <param name="pWartPocz">Wartość początkowa - wartość obliczeń*wartosc algorytmu</param>
        /// <param name="pKPWS">Składnik, który jest wyliczany</param>
        /// <param name="pDataWyplaty">tylko dla Algorytmu 7 data Wypłaty; w działaniu nie używane tylko przekazywane dalej</param>
        /// <param name="pDataCiaglosci">Data ciągłości: b) dla algorytmu 7 do obliczenia; koncowa data do kontroli zakresu wyniku końcowego</param>
        /// <param name="pWartWaga">Waga do wyliczonej wartości</param>
        /// <param name="pRobSkladniki">Dane wypłaty</param>
        public decimal KPAlgorytm7_Oblicz(int pIdAlgorytmu, decimal pWartPocz, KPWyplatySkladniki pKPWS, DateTime pDataWyplaty, DateTime pDataCiaglosci, decimal pWartWaga,
                                    System.Data.DataTable pRobSkladniki)
        {
            // Declared outside the try so that the catch branches and the finally below can all
            // use it; every path through the first try leaves it assigned.
            System.IO.StreamWriter plik;
            try
            {
            System.IO.FileInfo info = new System.IO.FileInfo(@"c:\temp\LogAlgorytm7.txt");
            // Once the log grows past 10,000,000 bytes it is deleted, so the following open starts
            // a new file instead of appending without limit.
            if (info.Exists && info.Length > 10000000) info.Delete();
            // Append mode with FileShare.ReadWrite lets another calculation or a viewer have the
            // same log open while this call writes to it.
            System.IO.FileStream fStream = new System.IO.FileStream(@"c:\temp\LogAlgorytm7.txt", System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
            plik = new System.IO.StreamWriter(fStream, System.Text.Encoding.UTF8);
            }
            catch (System.IO.IOException)
            {
                // If the log cannot be opened, output goes to Stream.Null, so every later
                // WriteLine succeeds silently and the calculation still runs.
                plik = new System.IO.StreamWriter(System.IO.Stream.Null);
            }
            catch (UnauthorizedAccessException)
            {
                plik = new System.IO.StreamWriter(System.IO.Stream.Null);
            }
            // The try/finally only guarantees the writer is closed; exceptions from the lookups
            // below are not caught here and reach the caller.
            try
            {
            plik.WriteLine();
            plik.WriteLine("-----------------------------------------------------------");
            plik.WriteLine(DateTime.Now.ToString("yyyy-MM-dd hh:mm") + " " + pKPWS.nrEwid.ToString() + " - Rodzaj urlopu=" + pKPWS.kodSkPl + "; Wart.pocz.=" + pWartPocz.ToString("n2"));


            // kodSkladn and wart_Par1..wart_Par5 are copied into WartPar1..WartPar6, shifted by
            // one. WartPar2, WartPar3 and WartPar4 feed podsZmienna*, podsZasadn* and czasPracy
            // respectively. WartPar5 == "T" switches to absence hours, and WartPar6 == "T" rounds
            // the average.
            KPAlgorytmy rAlgorytmu = KPAlgorytmy.DajObiekt(pIdAlgorytmu); // Warunki na obliczeniu: pep, zak.wypł., art.zak.i okr progi
            string WartPar1 = rAlgorytmu.kodSkladn;  // Symbol jeżeli są dodatki obl,wyp; tablica dodatków inaczej.
            string WartPar2 = rAlgorytmu.wart_Par1;  // Symbol jeżeli są dodatki obl,wyp; tablica dodatków inaczej.
            string WartPar3 = rAlgorytmu.wart_Par2;  // Symbol jeżeli są dodatki obl,wyp; tablica dodatków inaczej.
            string WartPar4 = rAlgorytmu.wart_Par3;  // Symbol jeżeli są dodatki obl,wyp; tablica dodatków inaczej.
            string WartPar5 = rAlgorytmu.wart_Par4;
            string WartPar6 = rAlgorytmu.wart_Par5;
            char TypPodst = pKPWS.podstDodat.Value;
            int nrE = pKPWS.nrEwid.Value;
            char typUmowy = pKPWS.typUmowy.Value;
            string nrUmowy = pKPWS.nrUmowyWyplaty;
            // Last day of the accounting month: for month 2 of a leap year, day 1 plus one month
            // minus one day gives day 29.
            DateTime dataObr = new DateTime(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, 1).AddMonths(1).AddDays(-1);
            // The wage-history row must exist, because its sysWynagr is read directly and decides
            // both the base-pay component code and rodzStawki.
            Infra.KP.Dziedzinowa.KPKHP rHP = Infra.KP.Dziedzinowa.KPKHP.DajObiektOstatniPrzedDataTylkoPUA(nrE, typUmowy, nrUmowy, dataObr);
            string SysWyn = rHP.sysWynagr;

            // Current base-pay record as of the end of the accounting month, looked up with the
            // base component code of the current wage system; dlaZasad stays 0 when none is found.
            KPKUPlace rZasadnicza = KPKUPlace.DajObiektPrzedData(pKPWS.nrEwid.Value, pKPWS.typUmowy.Value, pKPWS.nrUmowyWyplaty,
                new DateTime(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, 1).AddMonths(1).AddDays(-1), KPSlSysPl.DajObiekt("XSW", SysWyn).kodZasad);
            CntrlZatrudnienie cntrlUmowa = new CntrlZatrudnienie(upr);
            // The first contract in the continuity chain is resolved so that its start date can be
            // compared with the accounting month below.
            UmowaIdentyfikator umowy = cntrlUmowa.DajPierwszaUmoweWCiaglosci(new UmowaIdentyfikator(pKPWS.nrEwid.Value, pKPWS.typUmowy.Value, pKPWS.nrUmowyWyplaty));
            KrotkieDaneUmowy rUmowy = cntrlUmowa.DajUmoweKrotkieDane(umowy);
            decimal dlaZasad = 0;
            if (rZasadnicza != null) dlaZasad = rZasadnicza.wartosc.Value;
            plik.WriteLine("Rok obrach.=" + pKPWS.rokObrach.Value.ToString() + " Mies obrach.=" + pKPWS.mcObrach.Value.ToString() + "  Płaca zasadnicza bieżąca=" + dlaZasad.ToString("n2"));
            //Odczyt rodzaju sposobu ustalania wynag. zasadniczego wg systemu wynagrodzeń z hist.wyn.
            char rodzStawki = KPSlSysPl.DajObiekt("XSW", SysWyn).rodzajStawki;
            // For an entry tied to an absence when WartPar5 is "T", the initial value becomes the
            // working hours of that absence. If the value is 1 or more in size, only its sign is
            // kept: -3 with 16 hours gives -16. A value below 1 in size acts as a positive factor:
            // 0.5 or -0.5 with 16 hours gives 8.
            if (pKPWS.nrAbsencji.HasValue && WartPar5 == "T")
            {
                CntrlAbsencje cntrlAbsencje = new CntrlAbsencje(upr);
                DniGodzRobocze dniGodzRobocze;
                cntrlAbsencje.KPKalCzasRob(pKPWS.okresAbsOd.Value, pKPWS.okresAbsDo.Value, pKPWS.nrEwid.Value, pKPWS.typUmowy.Value.ToString(), pKPWS.nrUmowy, out dniGodzRobocze);
                if (Math.Abs(pWartPocz) >= 1) pWartPocz = dniGodzRobocze.GodzinyRobocze.DecimalHM * (pWartPocz < 0 ? -1 : 1);
                else pWartPocz = dniGodzRobocze.GodzinyRobocze.DecimalHM * (pWartPocz < 0 ? -pWartPocz : pWartPocz);
                plik.WriteLine("WartPar4=T, Godziny urlopu=" + pWartPocz.ToString("n2") + " Sposób sumowania=" + rAlgorytmu.sposobSumowania.ToString());
            }
            // Non-zero only for rodzStawki 'G': the rate times the value, for example 30 × 16 =
            // 480. It is used only as the fallback when the look-back path counts no months.
            decimal WynagrObliczony = (rodzStawki == 'G') ? dlaZasad * pWartPocz : 0m;
            decimal wWag;
            // wWag starts as the multiplier, either pWartPocz or 1, and is later multiplied by the
            // computed average.
            if (rAlgorytmu.sklPodstawyJestMnoznikiem.Value) wWag = pWartPocz; else wWag = 1;
            decimal mnVar1, mnVar2, mnVar3;
            mnVar1 = 0; mnVar2 = 0; mnVar3 = 0;
            // True when the first contract in continuity starts in the accounting month itself;
            // this forces the current-month path and the current-month basis values.
            bool przyjZatr = new RokMiesiac(rUmowy.DataUmowyOd) == new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value);
            // Current-month path, taken for zero months back or a hire month. Otherwise the
            // look-back path below runs when iloscMcyWstecz is positive, and a negative value
            // leaves wWag as the multiplier.
            if (rAlgorytmu.iloscMcyWstecz.Value == 0 | przyjZatr)
            {    // sa dodatki z biezącego miesiąca
                KPPodstUrlop podstUrlop = KPPodstUrlop.DajObiekt(pKPWS.nrEwid.Value, WartPar1, TypPodst, pKPWS.rokObrach.Value, pKPWS.mcObrach.Value);
                if (podstUrlop != null)
                {
                    // Any stored basis for this month is deleted and nulled, so the following
                    // block always rebuilds it from current data on every call.
                    podstUrlop.Usun(); podstUrlop = null;
                }
                if (podstUrlop == null)
                {
                    // Current-month amounts are taken from pRobSkladniki with 'B'. These, not the
                    // freshly stored basis values, drive the average unless sposobSumowania is
                    // 'W'.
                    mnVar1 = SK_OB(WartPar2, 'B', pRobSkladniki);
                    mnVar2 = SK_OB(WartPar3, 'B', pRobSkladniki);
                    mnVar3 = SK_OB(WartPar4, 'B', pRobSkladniki);

                    // Creates and stores a new basis row. It returns null when no valid contract
                    // exists in the month, and that null makes the result 0 below.
                    podstUrlop = KPAlgorytm7_ObliczPodstawe(pKPWS, pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, WartPar1, WartPar2, WartPar3, WartPar4);
                    plik.WriteLine("Il.m-cy wstecz=0; Sposob sumowania=" + rAlgorytmu.sposobSumowania.ToString());
                    if (podstUrlop != null)
                    {
                        // For 'B' or a hire month, both the *Obr and *Wypl fields get the current
                        // values. In a hire month placaZasadnicza is set to dlaZasad, so the
                        // base-pay rescaling below does not apply.
                        if (rAlgorytmu.sposobSumowania.Value == 'B' | przyjZatr)
                        {
                            podstUrlop.podsZmiennaObr = mnVar1; podstUrlop.podsZmiennaWypl = mnVar1; podstUrlop.podsZasadnObr = mnVar2;
                            podstUrlop.podsZasadnWypl = mnVar2; podstUrlop.czasPracy = mnVar3;
                            if (przyjZatr)
                            {
                                podstUrlop.placaZasadnicza = dlaZasad;
                            }
                            plik.Write(" vPar1=" + mnVar1.ToString("n2") + " vPar2=" + mnVar2.ToString("n2") + " vPar3=" + mnVar3.ToString("n2"));
                        }
                        else
                        {
                            // Otherwise only the *Obr fields and czasPracy are refreshed. The
                            // *Wypl fields follow only for 'O'; for 'W' they keep the values
                            // KPAlgorytm7_ObliczPodstawe stored.
                            if (podstUrlop.podsZmiennaObr != mnVar1 || podstUrlop.podsZasadnObr != mnVar2 || podstUrlop.czasPracy != mnVar3)
                            {
                                podstUrlop.podsZmiennaObr = mnVar1; podstUrlop.podsZasadnObr = mnVar2; podstUrlop.czasPracy = mnVar3;
                                if (rAlgorytmu.sposobSumowania.Value == 'O')
                                {
                                    podstUrlop.podsZmiennaWypl = mnVar1; podstUrlop.podsZasadnWypl = mnVar2;
                                }
                                plik.WriteLine("Spos.sum nie B                              vPar1=" + mnVar1.ToString("n2") + " vPar2=" + mnVar2.ToString("n2") + " vPar3=" + mnVar3.ToString("n2"));
                            }
                        }
                        // Persists the row whether or not any field changed.
                        podstUrlop.Modyfikuj();
                    }
                }
                // A missing basis or zero stored time gives 0 instead of dividing.
                if ((podstUrlop == null) || (podstUrlop.czasPracy == 0)) wWag = 0;
                else
                {
                    // For 'W', the stored paid amounts replace the current ones, and time is
                    // re-read through SK_MK for the WartPar4 component.
                    if (rAlgorytmu.sposobSumowania.Value == 'W' && !przyjZatr)  // z obiektu podstUrlop trzeba zamienic na wyplacony
                    {
                        mnVar1 = podstUrlop.podsZmiennaWypl.Value;
                        mnVar2 = podstUrlop.podsZasadnWypl.Value;
                        mnVar3 = SK_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), WartPar4, 'B');
                    }

                    try
                    {
                        // Rescales mnVar2 to the current base pay. For example, with stored 4000
                        // and current 5000 the coefficient is 1.25 and 800 becomes 1000. This is
                        // skipped when the stored pay is 0, which avoids dividing by it.
                        if (podstUrlop.placaZasadnicza.Value != dlaZasad && podstUrlop.placaZasadnicza.Value != 0)
                        {
                            decimal wspolczynnikZmianyPlacyZa;
                            wspolczynnikZmianyPlacyZa = dlaZasad / podstUrlop.placaZasadnicza.Value;
                            mnVar2 = wspolczynnikZmianyPlacyZa * mnVar2;
                            plik.WriteLine(" wyliczony współczynnik zmiany płacy zasadniczej=" + wspolczynnikZmianyPlacyZa.ToString("n6"));
                        }
                        plik.WriteLine("Przed końcowym obliczeniem (par1+par2)/par3 vPar1=" + mnVar1.ToString("n2") + " vPar2=" + mnVar2.ToString("n2") + " vPar3=" + mnVar3.ToString("n2"));
                        decimal x;
                        // Average per time unit, for example (600 + 1000) / 160 = 10. A zero
                        // mnVar3 here throws, and the catch below turns that into 0.
                        x = (mnVar1 + mnVar2) / mnVar3;
                        if (WartPar6 == "T")
                        {
                            // AwayFromZero rounds 10.125 to 10.13, where the default banker's
                            // rounding would give 10.12.
                            x = Math.Round(x, 2, MidpointRounding.AwayFromZero);
                        }

                        wWag = wWag * x;
                    }
                    catch
                    {
                        // Any failure in the block, such as division by zero or a null
                        // placaZasadnicza, sets the result to 0.
                        wWag = 0;
                    }
                }
            }
            else if (rAlgorytmu.iloscMcyWstecz.Value > 0)
            {
                plik.WriteLine("Ilość m-cy wstecz=" + rAlgorytmu.iloscMcyWstecz.ToString());
                int rok_m = pKPWS.rokObrach.Value;
                int mi_ż = pKPWS.mcObrach.Value;

                // When continuity starts before the accounting month, the look-back is anchored at
                // the continuity month instead of the accounting month.
                if (pDataCiaglosci < new DateTime(rok_m, mi_ż, 1)) // skoro ciągłość sięga poza poprzedni m-c trzeba ustalić podstawę
                {
                    ICntrlAbsencje ca = IoC.DajObiekt<ICntrlAbsencje>();
                    Infra.KP.Dziedzinowa.KPAbsenc r = ca.DajPoprzedniaAbsencjeBezAnulowanych(
                        KPEnumParser.DajTypUmowy(pKPWS.typUmowy.ToString()), pKPWS.nrEwid.Value, KPEnumParser.DajTypUmowyOPrace(pKPWS.podstDodat.ToString()), rAlgorytmu.kodSklPodstawy, pDataCiaglosci);
                    // If a previous non-cancelled absence ended before the continuity date, it may
                    // join the current one. That happens when the last working day before
                    // continuity, skipping holidays and weekends, falls on or before the absence's
                    // end. The continuity date then moves back to that absence's dCiagPodstawy.
                    if (r != null && r.dataDo.Value.Date < pDataCiaglosci)
                    {
                        DateTime poprz = XSwieta.DajDateBezSwiatSobotNiedzielWstecz(pDataCiaglosci.AddDays(-1));
                        if (poprz <= r.dataDo.Value.Date)
                        {
                            pDataCiaglosci = r.dCiagPodstawy.Value.Date;
                        }
                    }
                    // The loop counts back from the month before this anchor.
                    rok_m = pDataCiaglosci.Year;
                    mi_ż = pDataCiaglosci.Month;
                }

                // Keeps the anchor year so that each iteration recomputes rok_m from scratch
                // rather than from the previous iteration's value.
                int r2 = rok_m; // dla new RokMiesiac nie mżna podać zera
                int ic = 0;
                decimal czas = mnVar1 = mnVar2 = mnVar3 = 0;
                DateTime przyjecieZatrudn = KPKUPiC.DajPierwszaDateUmowyOPracePracownika(pKPWS.nrEwid.Value);
                char typUmowyZatrudnienia = pKPWS.typUmowy.Value;

                // ic counts accepted months and stops at iloscMcyWstecz; i counts months stepped
                // back and stays below 24, so gaps in the data cannot extend the search
                // indefinitely.
                for (int i = 1; ic < rAlgorytmu.iloscMcyWstecz.Value && i < 24; i++)
                {
                    rok_m = r2;  //on nie moze byc zerem, a kod ponizej nie przelicza for-a
                    // Wraps into earlier years: anchor month 2 with i = 3 gives -1, which becomes
                    // month 11 of the year before.
                    int miesiac = mi_ż - i;
                    while (miesiac <= 0)
                    {
                        miesiac += 12; rok_m--;
                    }
                    // A stored basis is reused; a missing one is computed and stored, keyed by
                    // kodSkladn, which is the same value as WartPar1.
                    KPPodstUrlop podstUrlop = KPPodstUrlop.DajObiekt(pKPWS.nrEwid.Value, WartPar1, TypPodst, rok_m, miesiac);
                    if (podstUrlop == null)  //nie ma  podstawy dla tego  miesiaca WP3 - trzeba ja policzyc.
                    {
                        podstUrlop = KPAlgorytm7_ObliczPodstawe(pKPWS, rok_m, miesiac, rAlgorytmu.kodSkladn, WartPar2,
                                                          WartPar3, WartPar4);
                    }
                    // Months without a valid contract are skipped and do not count towards
                    // iloscMcyWstecz.
                    if (podstUrlop == null)
                        continue;

                    decimal wP3 = 0;
                    // For 'W', time is re-read from the WartPar4 component with podstDodat;
                    // otherwise the stored czasPracy is used.
                    if (rAlgorytmu.sposobSumowania.Value == 'W')
                    {
                        wP3 = PodstDodat_SK_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(rok_m, miesiac), WartPar4, 'B', pKPWS.podstDodat.Value);
                    }
                    else
                    {
                        wP3 = podstUrlop.czasPracy.Value;
                    }

                    if (wP3 == 0) continue; // jak nie podkładał czasu to nic nie liczymy...
                    // A blank wage system is treated as the current one; the change is made only
                    // in memory and is not stored here.
                    if (string.IsNullOrEmpty(podstUrlop.sysWynagr)) podstUrlop.sysWynagr = SysWyn;
                    // A different wage system with a different rodzajStawki ends the look-back.
                    // Months already summed are kept and still averaged.
                    if (podstUrlop.sysWynagr != SysWyn)
                    {
                        char RodzStaw = KPSlSysPl.DajObiekt("XSW", podstUrlop.sysWynagr).rodzajStawki;
                        if (RodzStaw != rodzStawki)
                        {
                            plik.WriteLine("Rok/mc=" + podstUrlop.rokPodstawy.ToString() + "/" + podstUrlop.miesPodstawy.ToString() +
                                           "   zmiemił sie sytem wynagradzania i rodzaj stawki zasadniczej - koniec obliczeń");
                            break; // Zmieni się sytem wynagradzania  i jeżeli wynagr. zasadnicza została wyliczona wg innego sysWynagr niż bywa na koncu to nie można z tym kontynuować.
                        }
                    }
                    ic++;
                    decimal wspolczynnikZmianyPlacyZas = 1;
                    // The coefficient stays 1 when the stored base pay is null or 0, or when
                    // dlaZasad is 0.
                    if (podstUrlop.placaZasadnicza != null && podstUrlop.placaZasadnicza != 0 && dlaZasad != 0)
                    {
                        wspolczynnikZmianyPlacyZas = dlaZasad / podstUrlop.placaZasadnicza.Value;
                        plik.Write("Wyliczony współczynnik zmiany płacy zasadniczej=" + wspolczynnikZmianyPlacyZas);
                    }
                    czas = czas + wP3;

                    if (rAlgorytmu.sposobSumowania.Value == 'W')
                    {
                        mnVar1 = mnVar1 + podstUrlop.podsZmiennaWypl.Value;
                        mnVar2 = mnVar2 + podstUrlop.podsZasadnWypl.Value * wspolczynnikZmianyPlacyZas;
                    }
                    else
                    {
                        // For non-'W' modes, podsZmiennaObr is added only when the stored time is
                        // positive, so a month with negative time adds just its base part.
                        mnVar1 = mnVar1 + (podstUrlop.czasPracy.Value > 0 ? podstUrlop.podsZmiennaObr.Value : 0);
                        mnVar2 = mnVar2 + podstUrlop.podsZasadnObr.Value * wspolczynnikZmianyPlacyZas;
                    }

                    plik.WriteLine("  Rok/Mc=" + rok_m.ToString() + "/" + miesiac.ToString() + ": Narastająco vPar1=" + mnVar1.ToString("n2") + " vPar2=" + mnVar2.ToString("n2") + " vPar3=" + czas.ToString("n2"));
                }
                try
                {
                    // Averages over all accepted months, for example (1800 + 3000) / 480 = 10.
                    // With no accepted months, WynagrObliczony replaces the multiplier-based
                    // result entirely.
                    if (ic > 0)
                    {
                        decimal x;
                        x = (mnVar1 + mnVar2) / czas;
                        if (WartPar6 == "T")
                        {
                            x = Math.Round(x, 2, MidpointRounding.AwayFromZero);
                        }
                        wWag = wWag * x;
                    }
                    else wWag = WynagrObliczony;
                }
                catch
                {
                    wWag = 0;
                }
            }

            // The weight applies to the result of every path, including the WynagrObliczony
            // fallback.
            wWag = wWag * pWartWaga;

            // Rounding is chosen by the component code of the algorithm.
            wWag = KPAlg_ZaokrWyniku(rAlgorytmu.kodSkladn, wWag);

            // Both controls run only for a non-zero result when kontrolujWynik is set; each may
            // adjust wWag by ref, T before S.
            if (rAlgorytmu.kontrolujWynik.Value && wWag != 0)
            {
                KPAlg_KontrolujWynik_T(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value),
                    pDataWyplaty, rAlgorytmu.kodSkladn, rAlgorytmu.okresKontrolny.Value, pKPWS.nrListy.Value, ref wWag);
                KPAlg_KontrolujWynik_S(rAlgorytmu.sklZakresuWyniku, pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value,
                    new RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), pKPWS.nrListy.Value, ref wWag,pRobSkladniki);
            }
            plik.WriteLine("Wynik końcowy=" + wWag.ToString());
            plik.WriteLine("-------------------------------------------------------------");
            plik.Close();
            return wWag;
            }
            finally
            {
                plik.Close();
            }
        }

        /// <summary>
        /// Builds the basis row for one month. The *Obr amounts and czasPracy come from SK_MO, the
        /// *Wypl amounts from PodstDodat_SK_MK with podstDodat, and the base pay from the contract
        /// valid in that month. It returns null, storing nothing, when no contract is valid in the
        /// month; otherwise it inserts the row with Dopisz and returns it. Both paths of
        /// KPAlgorytm7_Oblicz then update or read that stored row.
        /// </summary>
        public KPPodstUrlop KPAlgorytm7_ObliczPodstawe(KPWyplatySkladniki pKPWS, int pRokPodst, int pMiesPodst, string pKodUrlopu, string pWartPar1, string pWartPar2, string pWartPar3)
        {
            decimal mnVar1 = SK_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pRokPodst, pMiesPodst), pWartPar1, 'B');
            decimal mnVar2 = SK_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pRokPodst, pMiesPodst), pWartPar2, 'B');
            decimal podsZmiennaWypl = PodstDodat_SK_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pRokPodst, pMiesPodst), pWartPar1, 'B',pKPWS.podstDodat.Value);
            decimal podsZasadnWypl = PodstDodat_SK_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pRokPodst, pMiesPodst), pWartPar2, 'B', pKPWS.podstDodat.Value);
            decimal czasPracy = SK_MO(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pRokPodst, pMiesPodst), pWartPar3, 'B');
            var rKPKU = KPKUPiC.DajWazneUmowyPracownikaWOkresie(pKPWS.nrEwid.Value, new DateTime(pRokPodst, pMiesPodst, 1), new DateTime(pRokPodst, pMiesPodst, 1).AddMonths(1).AddDays(-1), pKPWS.podstDodat.Value, pKPWS.typUmowy.Value);

            // The early return happens before anything is stored, so a month without a contract
            // leaves no row and is recomputed on the next call.
            if (rKPKU==null || rKPKU.Rows.Count ==0) return null;

            // When several contracts are valid in the month, the last row decides the contract
            // number used for the wage-history lookup.
            KPKUPiC rKPKUs = KPKUPiC.DataRow2KPKUPiC( rKPKU.Rows[rKPKU.Rows.Count-1]);
            var rKPHP = KPKHP.DajObiektOstatniPrzedDataTylkoPUA(pKPWS.nrEwid.Value, pKPWS.typUmowy.Value, rKPKUs.nrUmowy, new DateTime(pRokPodst, pMiesPodst, 1).AddMonths(1).AddDays(-1));
            decimal WynagrOb=0;
            try
            {
                // In the accounting month itself, base pay comes from the KPKUPlace record as of
                // the month end; earlier months use SS_MK of the base component. Any failure
                // leaves WynagrOb at 0, which later disables base-pay rescaling for this month.
                string SkZas = KPSlSysPl.DajObiekt("XSW", rKPHP.sysWynagr).kodZasad;
                if (pKPWS.rokObrach==pRokPodst && pKPWS.mcObrach==pMiesPodst){
                    WynagrOb = KPKUPlace.DajObiektPrzedData(pKPWS.nrEwid.Value, pKPWS.typUmowy.Value, rKPKUs.nrUmowy, new RokMiesiac(pRokPodst, pMiesPodst).KoniecMiesiaca, SkZas).wartosc.Value;
                }else
                WynagrOb = SS_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new RokMiesiac(pRokPodst, pMiesPodst), SkZas, 'B');
            }
            catch { }
            KPPodstUrlop pod = new KPPodstUrlop();
            pod.czasPracy = czasPracy;
            pod.dataCzas = DateTime.Now;
            // Without a wage-history row, etat defaults to "001/001" and sysWynagr to empty. The
            // look-back loop then treats the empty value as the current wage system.
            pod.etat =rKPHP==null?"001/001":rKPHP.etat;
            pod.kodUrlopu = pKodUrlopu;
            pod.miesPodstawy = pMiesPodst;
            pod.nrEwid = pKPWS.nrEwid.Value;
            // Records the login of the user held by upr as the operator on the stored row.
            pod.oper = upr.Login;
            pod.placaZasadnicza = WynagrOb;
            pod.podstDodat = pKPWS.podstDodat.Value;
            pod.podsZasadnObr = mnVar2;
            pod.podsZasadnWypl = podsZasadnWypl;
            pod.podsZmiennaObr = mnVar1;
            pod.podsZmiennaWypl = podsZmiennaWypl;
            pod.rokPodstawy = pRokPodst;
            pod.sysWynagr =rKPHP==null?"": rKPHP.sysWynagr;
            pod.typUmowy = pKPWS.typUmowy.Value;
            pod.Dopisz();
            return pod;
        }
    }
}
