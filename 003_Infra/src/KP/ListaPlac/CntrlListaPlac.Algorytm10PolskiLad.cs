/*
 * Computes the monthly tax advance for one payroll component of one person and writes supporting
 * rows into the working table robSkladniki. Exemption flags come first, from the yearly
 * declarations, the person's age and the yearly exempt total. Then the contribution amounts are
 * read from robSkladniki through SP_OB, SS_OB and SK_OB, and a rounded taxable base is formed.
 * That base is split across the rate rows of limit table 1 using year-to-date income. When every
 * condition holds, the same split is repeated with the rows valid on 1 January 2021, and the gap
 * between the two results is posted as a deferral row. The shared field zerujZwolnieniePit0 is
 * reset at entry and decides whether the SPIT0261 row is zeroed near the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using System.Resources;

#region Narzedzia


#endregion

#region Windows Forms

#endregion

#region ObInf

#endregion

#region Wydruki

using Wydruki;

#endregion

#region Aplikacja


#endregion

#region Infralib

using Infra;
using Infra.Formy;
using Infra.XInfra;
using Infra.Typy;

#endregion

#region KP Dziedzinowa

using Infra.KP.Dziedzinowa;

#endregion

#region KP XInfra XSlowniki

using Infra.XInfra.XKPSlowniki;
using Infra.KP.Slowniki;
using Microsoft.SqlServer.Server;

#endregion

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
    {
        #region Algorytmy liczące


        /// <summary>
        /// pWartPocz is used as a percentage rate: it is multiplied by the base and divided by 100,
        /// and it is compared with the stopa of the limit rows. pWartWaga scales the final result.
        /// robSkladniki is both read and extended, so rows added here are visible to later calls
        /// that get the same table.
        /// </summary>
        public decimal KPAlgorytm10_Oblicz_Nowy_PolskiLad(
          int pIdAlgorytmu, decimal pWartPocz, KPWyplatySkladniki pKPWS, DateTime pDataWyplaty, decimal pWartWaga, DataTable robSkladniki)
        {
            decimal _dochodNaliczony = decimal.One;
            // This holds the parallel advance computed with the 2021 rate rows. It only carries a
            // real value when wszystkieWarunkiIdeal is true, and it is read only in that case.
            decimal _dochodODKolejnejStopy = decimal.One;
            decimal podatekPrzedUlga = 0;
            decimal _ulgaNiema7 = 0;
            decimal _ulgaNiema7_45 = 0;
            decimal _dochodDlaStopy = 0;
            decimal _dochodDlaStopy7_45 = 0;
            decimal _dochodDoKolejnejStopy = 0;
            decimal _dochodDoStopy7_45 = 0;
            decimal _kolejnaStopa = 0;
            decimal _kolejnaStopa7_45 = 0;
            bool wszystkieWarunkiIdeal = false;

            // zerujZwolnieniePit0 is a class field, not a local. It is cleared on every call so
            // that a flag left by an earlier person cannot zero the SPIT0261 row for this one.
            zerujZwolnieniePit0 = false;

            bool _zwolnienieKF = false;

            string hwePodstawaNFZ = "";

            // The title definition for "011000" / "OZ" valid on the payment date picks the
            // component code searched for below. When no definition exists, hwePodstawaNFZ stays
            // empty.
            var uzusPodstawaNFZ = KPSlTytUZUSDef.DajObiektDoDaty("011000", "OZ", pDataWyplaty);

            if (uzusPodstawaNFZ != null)
            {
                // From the entries of algorithm 14, this takes the first one whose component
                // matches the title's insured component and whose Substr(10, 8) slice of
                // sklZakresuWyniku is not empty. That trimmed slice is compared with
                // algorithm.kodSkladn further down.
                hwePodstawaNFZ = KPAlgorytmy.DajAlgorytmyDlaNrAlg(14)
                    .FirstOrDefault(alg => alg.kodSkladn == uzusPodstawaNFZ.kodSklUbezp && alg.sklZakresuWyniku.Substr(10, 8) != "")
                    .sklZakresuWyniku.Substr(10, 8).Trim();
            }

            KPPodatkiOswiadczRok podatOswiadczRok;
            // The family exemption is only looked at for payment years after 2021. In earlier
            // years _zwolnienieKF stays false.
            if (pDataWyplaty.Year > 2021)
            {
                podatOswiadczRok = KPPodatkiOswiadczRok.DajObiekt(pKPWS.nrEwid, pDataWyplaty.Year);
                if (podatOswiadczRok != null)
                {
                    // All three must hold: the family flag is set, a start date exists, and that
                    // date is on or before the payment date.
                    _zwolnienieKF = podatOswiadczRok.pIT0Rodzina.Value && podatOswiadczRok.pIT0RodzinaOdDnia.HasValue && podatOswiadczRok.pIT0RodzinaOdDnia.Value <= pDataWyplaty;
                }
            }

            KPAlgorytmy algorytm = KPAlgorytmy.DajObiekt(pIdAlgorytmu);
            // When the base is a multiplier, the starting value becomes pWartPocz. Every branch
            // below still assigns _dochodNaliczony again before it is weighted.
            if (algorytm.sklPodstawyJestMnoznikiem.Value) _dochodNaliczony = pWartPocz;
            KPSlRodzPrzy rodzajPrzychodu = new KPSlRodzPrzy();
            // With an empty wart_Par1, rodzajPrzychodu stays a default object, so the later
            // comparisons with its kodSklPodatku use that object's values.
            if (algorytm.wart_Par1.Length > 0) rodzajPrzychodu = KPSlRodzPrzy.DajObiekt(algorytm.wart_Par1);
            bool parametryWyliczenia = false;
            bool zaliczkaZwykla = false;
            // Only an income type with tax type 'Z' and cost type 'S' can make this an ordinary
            // advance. It also needs Par2 or Par7 to be filled in.
            if (algorytm.wart_Par1.Length > 0 && rodzajPrzychodu.typPodatku.Value == 'Z' && rodzajPrzychodu.typKUP.Value == 'S')
            {
                if (algorytm.wart_Par2.Length > 0 || algorytm.wart_Par7.Length > 0)
                {
                    // Given that, the advance counts as ordinary when this component is the income
                    // type's tax component or when Par2 is set.
                    zaliczkaZwykla = algorytm.kodSkladn == rodzajPrzychodu.kodSklPodatku || algorytm.wart_Par2.Length > 0;
                }
            }
            if (zaliczkaZwykla)
            {
                parametryWyliczenia = true;
            }
            else if (algorytm.wart_Par1.Length > 0)
            {
                // A missing global parameter becomes "", so an unset parameter is never treated as
                // null in the comparison below.
                string rodzajPrzychWynagr = XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc("PrzychWynag") ?? "";
                string rodzajPrzychPrAutor = XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc("PrzychPrAutor") ?? "";
                // Outside the ordinary case, calculation parameters still apply for the wage or
                // author-rights income types named by the global parameters, but only when this
                // component is their tax component.
                if (algorytm.wart_Par1 == rodzajPrzychWynagr || algorytm.wart_Par1 == rodzajPrzychPrAutor)
                {
                    rodzajPrzychodu = KPSlRodzPrzy.DajObiekt(algorytm.wart_Par1);
                    if (algorytm.kodSkladn == rodzajPrzychodu.kodSklPodatku)
                    {
                        parametryWyliczenia = true;
                    }
                }
            }
            bool czyPitSklad = false;
            // czyPitSklad marks the tax component itself. It is one of the conditions for
            // wszystkieWarunkiIdeal.
            if(parametryWyliczenia && algorytm.kodSkladn  == rodzajPrzychodu.kodSklPodatku)
            {
                czyPitSklad = true;
            }
            decimal przychodMiesiaca = 0, skladkaEmeryt = 0, skladkaRentFer = 0, skladkaChoroA = 0, skladkaZdrow = 0, skladkaUbPoMatKw = 0, skladkaSUBD = 0, skladkaFPoPFSS = 0, korektaSkladkaFGSP = 0;
            int pobranieSkladkiFPfGSP = 0;

            // The component code read from GFKZUSUZ is used below only for the 7.75 percent amount
            // from 2022 on.
            string kodFPsl = XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc("GFKZUSUZ");

            // SP_OB returns the base for Par1 and tells through podzial whether to go on. A false
            // podzial returns 0 at once: no weight, no rounding, no result control and no rows
            // written.
            decimal bazaDoPosczalENiR = SP_OB(algorytm.wart_Par1, robSkladniki, out bool podzial);
            if (podzial == false) { _dochodODKolejnejStopy = 0; return 0; }

            // Each contribution is read only when its parameter is filled in, otherwise it stays
            // 0. Par2 and Par7 are read with SS_OB, and Par3 to Par6 with SK_OB, all with mode
            // 'B'.
            if (algorytm.wart_Par2.Length > 0)
            {
                skladkaEmeryt = SS_OB(algorytm.wart_Par2, 'B', robSkladniki);
            }
            if (algorytm.wart_Par3.Length > 0)
            {
                skladkaRentFer = SK_OB(algorytm.wart_Par3, 'B', robSkladniki);
            }
            if (algorytm.wart_Par4.Length > 0)
            {
                skladkaChoroA = SK_OB(algorytm.wart_Par4, 'B', robSkladniki);
            }
            if (algorytm.wart_Par5.Length > 0)
            {
                skladkaZdrow = SK_OB(algorytm.wart_Par5, 'B', robSkladniki);
            }

            if (pDataWyplaty.Year >= 2022)
            {
                // 7.75 percent of the GFKZUSUZ component. For example, 1000 gives 77.50. It is
                // subtracted only in the parallel 2021 computation.
                skladkaUbPoMatKw = 0.0775m * SK_OB(kodFPsl, 'B', robSkladniki);
            }
            
            if (algorytm.wart_Par6.Length > 0)
            {
                skladkaSUBD = SK_OB(algorytm.wart_Par6, 'B', robSkladniki);
            }
            if (algorytm.wart_Par7.Length > 0)
            {
                skladkaFPoPFSS = SS_OB(algorytm.wart_Par7, 'B', robSkladniki);
            }

            if (pDataWyplaty.Year >= 2022)
            {
                if (skladkaFPoPFSS != 0)
                {
                    // The correction is the shortfall of Par7 below 425 + 43.76 = 468.76. For
                    // example, 300 gives -168.76, so korektaSkladkaFGSP = 168.76. A value of 500
                    // gives 31.24, which is not negative, so the correction stays 0.
                    decimal wartoscDoUlgi = skladkaFPoPFSS - 425m - 43.76m;
                    if (wartoscDoUlgi < 0) 
                        korektaSkladkaFGSP = -wartoscDoUlgi;
                }
            }

            // For the component equal to hwePodstawaNFZ, a nonzero Par7 amount is replaced by the
            // fixed 43.76. This happens after the correction was taken from the unreplaced amount.
            if (algorytm.kodSkladn == hwePodstawaNFZ && algorytm.wart_Par7 != "" && skladkaFPoPFSS != 0)
            {
                skladkaFPoPFSS = 43.76m;
            }
            if (algorytm.wart_Par8.Length > 0)
            {
                // int.Parse throws FormatException when Par8 is not an integer.
                pobranieSkladkiFPfGSP = int.Parse(algorytm.wart_Par8);
            }
            decimal sumaSkladekDlaPIT = 0;
            // For each component code returned for key "Z" and KluczDodatkow, the stored value is
            // added for the same person, year, month, register, list, contract type and payment
            // contract number. A new DataSet is passed on each pass.
            IEnumerable<global::Infra.Typy.KodOpis> lSkSkl = XInfra.XSlSkPl.DajSkladnikiDlaSySlowKluczaZal("Z", KluczDodatkow);
            foreach (global::Infra.Typy.KodOpis skSkl in lSkSkl)
            {
                DataSet zbioz = new DataSet();
                sumaSkladekDlaPIT += KPWyplatySkladniki.DajSumaWartscDlaNrEwidRokMiesRejestrLPNrListyNrUmowyKodSkl(zbioz, pKPWS.nrEwid.Value, pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, pKPWS.rejestrLP.Value, pKPWS.nrListy.Value, pKPWS.typUmowy.Value, pKPWS.nrUmowyWyplaty, skSkl.Kod);
            }
            // For example, a base of 5000, summed components of 700 and a rentFer of 0 give 4300.
            decimal dochodPoSkladkach = bazaDoPosczalENiR - sumaSkladekDlaPIT + skladkaRentFer;
            decimal kosztUzyskania = 0, ulgaNiema7Wstepna = 0, ulgaNiema7_45Wstepna = 0, zaliczkaBezZwolnienia = 0, zaliczkaBezZwolnienia2021 = 0;
            if (parametryWyliczenia && skladkaEmeryt != 0)
            {
                // kosztUzyskania is never positive. It goes negative only when skladkaEmeryt
                // exceeds dochodPoSkladkach: 4300 - 5000 gives -700.
                kosztUzyskania = System.Math.Min(0, dochodPoSkladkach - skladkaEmeryt);
            }
            // The value is rounded to whole units with midpoints away from zero. A base of 5000,
            // rentFer 0, emeryt 1000 and koszt 0 give 4000, and a result of 4000.5 would become
            // 4001.
            zaliczkaBezZwolnienia = Math.Round(bazaDoPosczalENiR + skladkaRentFer - (skladkaEmeryt + kosztUzyskania), 0, MidpointRounding.AwayFromZero);

            if (parametryWyliczenia && skladkaFPoPFSS != 0)
            {
                // These are provisional reliefs, each zero or negative. With rate 12, base 4000
                // and Par7 500: 480 - 500 gives -20. The 45 version subtracts korektaSkladkaFGSP
                // instead.
                ulgaNiema7Wstepna = System.Math.Min(0, pWartPocz * zaliczkaBezZwolnienia / 100 - skladkaFPoPFSS);
                ulgaNiema7_45Wstepna = System.Math.Min(0, pWartPocz * zaliczkaBezZwolnienia / 100 - korektaSkladkaFGSP);
            }

            decimal przychodZwolnionyRok = 0;
            if (algorytm.wart_Par4.Length > 0)
            {
                // SK_RK gives the yearly Par4 total for the person. The young-person exemption
                // needs it to stay within the limit.
                przychodZwolnionyRok = SK_RK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, pKPWS.rokObrach.Value, algorytm.wart_Par4, 'B');
            }
            var kartotekaOsoby = XInfra.XKP.XKOP.DajObiekt("XKP", pKPWS.nrEwid.Value);
            // The person must be under 26 on the payment date, and the yearly Par4 total must not
            // exceed maxRok of the newest table-28 row up to that date. Without a declaration,
            // this value is used as it stands.
            bool zwolnienieMlodych = kartotekaOsoby.dataUrodz.AddYears(26) > pDataWyplaty && przychodZwolnionyRok <= KPLimityRok.DajObiektNajnowszyDoDatyMinLP(28, pDataWyplaty).maxRok;
            KPPodatkiOswiadczRok oswiadczenie = KPPodatkiOswiadczRok.DajObiekt(pKPWS.nrEwid, pDataWyplaty.Year);
            bool zaniechaniePoboru = false;
            bool blokadaOdroczenia = false;
            if (oswiadczenie != null)
            {
                // With a declaration, the exemption also needs: a payment year of at least 2020,
                // the PIT0 flag set, an end date after the payment date, and a positive Par4
                // amount.
                zwolnienieMlodych = zwolnienieMlodych && pDataWyplaty.Year >= 2020 && oswiadczenie.czyZwolnieniePIT0.HasValue && oswiadczenie.czyZwolnieniePIT0.Value && oswiadczenie.zwolnieniePIT0DoDnia.HasValue && oswiadczenie.zwolnieniePIT0DoDnia.Value > pDataWyplaty;
                zwolnienieMlodych = zwolnienieMlodych && skladkaChoroA > 0;

                decimal sumaZaniechanRok = 0;
                string kodSklZaniechania = XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0, "GFSPODZAN");
                if (!String.IsNullOrEmpty(kodSklZaniechania))
                {
                    // The yearly total of the GFSPODZAN component is read only when that parameter
                    // is set. Otherwise the total stays 0, so only the declared amount decides.
                    sumaZaniechanRok = SS_RK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, pDataWyplaty.Year, kodSklZaniechania, 'B');
                }
                // A missing start date counts as DateTime.MaxValue, so the waiver then never
                // applies. The declared amount must be positive, and the absolute yearly total
                // must still be below it.
                zaniechaniePoboru = oswiadczenie.dataOdZaniechaniaPodatku.GetValueOrDefault(DateTime.MaxValue) <= pDataWyplaty && oswiadczenie.kwotaZaniechaniaPodatku.GetValueOrDefault(0) > 0 && Math.Abs(sumaZaniechanRok) < oswiadczenie.kwotaZaniechaniaPodatku.Value;
                blokadaOdroczenia = oswiadczenie.blokadaOdroczeniapodatku2022.Value;
            }

            // The parallel 2021 computation needs all of these: the tax component, a year of 2022
            // or later, no exemption, no waiver and no deferral block.
            if (czyPitSklad && pDataWyplaty.Year >= 2022 && !zwolnienieMlodych && !_zwolnienieKF && !zaniechaniePoboru && !blokadaOdroczenia)
            {
                przychodMiesiaca = SP_MK(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new global::Infra.Typy.RokMiesiac(pDataWyplaty), algorytm.wart_Par1);
                // Income for the month under Par1 must also be at most 12800. Exactly 12800
                // passes, and 12800.01 does not.
                if (przychodMiesiaca <= 12800)
                {
                    wszystkieWarunkiIdeal = true;
                }
            }

            // In the exempt path the Par4 amount is taken off before cost and base are formed.
            if (zwolnienieMlodych | _zwolnienieKF)
            {
                if (dochodPoSkladkach - skladkaChoroA > 0)
                {
                    // With dochodPoSkladkach 4300, Par4 3000 and emeryt 1000, the result is min(0,
                    // 300) = 0. With Par4 at 4000 it is -700.
                    kosztUzyskania = System.Math.Min(0, dochodPoSkladkach - skladkaChoroA - skladkaEmeryt);
                }
                else
                {
                    // When Par4 uses up all of the income, the whole retirement contribution
                    // becomes the negative cost.
                    kosztUzyskania = -skladkaEmeryt;
                }
                // dochodPoSkladkach - (emeryt + koszt) - Par4 is clamped at 0, and the summed
                // components are added back. For example, 4300 - 1000 - 3000 = 300, plus 700 gives
                // 1000.
                zaliczkaBezZwolnienia = Math.Round(System.Math.Max(0, bazaDoPosczalENiR - sumaSkladekDlaPIT + skladkaRentFer - (skladkaEmeryt + kosztUzyskania) - skladkaChoroA) + sumaSkladekDlaPIT, 0, MidpointRounding.AwayFromZero);

                // podatekPrzedUlga takes the cost, which is zero or negative. A nonzero value
                // later writes a "Korekta system" row under Par2.
                podatekPrzedUlga = kosztUzyskania;
                // The 45 relief is zeroed here, and _ulgaNiema7 stays at 0 in this path.
                ulgaNiema7_45Wstepna = 0m;
            }
            else
            {
                // A nonzero Par4 amount for a person who does not qualify is reported, dropped
                // from the calculation, and the SPIT0261 row is flagged for zeroing.
                if (skladkaChoroA != 0)
                {
                    KPLPRaport_Zapisz(pKPWS.rejestrLP.Value, pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, pKPWS.nrListy.Value, 0, "Osoba nie spełnia warunków zwolnienia PIT0", pKPWS.nrEwid.Value, 0);
                    skladkaChoroA = 0;
                    zerujZwolnieniePit0 = true;
                }

                podatekPrzedUlga = kosztUzyskania;
                _ulgaNiema7 = ulgaNiema7Wstepna;

                // The 45 relief is carried over only when the parallel 2021 computation applies.
                if (pDataWyplaty.Year >= 2022 & wszystkieWarunkiIdeal)
                {
                    _ulgaNiema7_45 = ulgaNiema7_45Wstepna;
                }
            }

            // This keeps the base before any bracket split, because the 2021 split starts from the
            // full amount.
            zaliczkaBezZwolnienia2021 = zaliczkaBezZwolnienia;
            bool czyKodPodatku = algorytm.kodSkladn == rodzajPrzychodu.kodSklPodatku;

            // The split is skipped when the declaration asks to delay thresholds. Otherwise it
            // runs for the tax component, or when Par7 is set and the base is positive.
            if (!(oswiadczenie != null && oswiadczenie.czyOpozniacProgi.GetValueOrDefault(false)) && (czyKodPodatku || (!String.IsNullOrWhiteSpace(algorytm.wart_Par7) && zaliczkaBezZwolnienia > 0)))
            {
                decimal Ycumulative = 0;
                // Year-to-date income is clamped to 0 from below, so a negative running total does
                // not enlarge the room left in a bracket.
                Ycumulative = Math.Max(0, KPPodatki.DajNarstajacoRokDochod(pKPWS.nrEwid.Value, pDataWyplaty.Year));

                DataSet ds = new DataSet();

                // This loads the table-1 limit rows valid on the payment date, in the order the
                // DataSet returns them.
                KPLimityRok.DajWszystkoDlaTabeliIDaty(1, pDataWyplaty, ds);

                KPLimityRok lor = new KPLimityRok();

                int lp = 0;

                // The loop stops at the first row whose stopa is at least pWartPocz, or at the
                // last row. Afterwards lp points to the row after the chosen one, which gives the
                // next rate.
                do
                {
                    lor = KPLimityRok.DataRow2KPLimityRok(ds.Tables[0].Rows[lp]);
                    lp++;
                }
                while (lor.stopa < pWartPocz && lp < ds.Tables[0].Rows.Count);

                if (lor != null)
                {
                    if(Ycumulative <= lor.maxRok)
                    {
                        // The room left in the bracket is maxRok minus year-to-date income. With
                        // maxRok 100000 and income so far 98000, the room is 2000. When income
                        // already exceeds maxRok, nothing is split and _dochodDlaStopy stays 0.
                        _dochodDlaStopy = lor.maxRok - Ycumulative;
                        if(zaliczkaBezZwolnienia > _dochodDlaStopy)
                        {
                            // jest to sytuacja gdy dochód naliczony przez pracownika jest wyższy niż na dylemacie ze stawkami podatkowymi
                            if(lp < ds.Tables[0].Rows.Count)
                            {
                                // With room 2000 and a base of 5000, 3000 moves to the next row's
                                // rate and the base becomes 2000. Without a following row, the
                                // whole base stays at the current rate.
                                _dochodDoKolejnejStopy = zaliczkaBezZwolnienia - _dochodDlaStopy;
                                zaliczkaBezZwolnienia = _dochodDlaStopy;
                                _kolejnaStopa = KPLimityRok.DataRow2KPLimityRok(ds.Tables[0].Rows[lp]).stopa;

                                // When the chosen rate is above the first row's rate, the relief
                                // for this month is dropped.
                                if (pWartPocz > KPLimityRok.DataRow2KPLimityRok(ds.Tables[0].Rows[0]).stopa)
                                {
                                    _ulgaNiema7 = 0;
                                }
                            }
                        }
                    }
                }

                if (pDataWyplaty.Year >= 2022 & wszystkieWarunkiIdeal)
                {
                    // The starting value is the room below 85528, capped by the base. With income
                    // so far 80000 and a base of 4000, this gives min(5528, 4000) = 4000. It is
                    // replaced below when income so far is within maxRok.
                    _dochodDlaStopy7_45 = Math.Min(Math.Max(85528 - Ycumulative, 0), zaliczkaBezZwolnienia2021);

                    ds = new DataSet();

                    // The same walk and split are repeated, using the limit rows valid on 1
                    // January 2021 instead of the payment date.
                    KPLimityRok.DajWszystkoDlaTabeliIDaty(1, new DateTime(2021, 1, 1), ds);

                    lor = new KPLimityRok();

                    lp = 0;

                    do
                    {
                        lor = KPLimityRok.DataRow2KPLimityRok(ds.Tables[0].Rows[lp]);
                        lp++;
                    }
                    while (lor.stopa < pWartPocz && lp < ds.Tables[0].Rows.Count);

                    if (lor != null)
                    {
                        if(Ycumulative <= lor.maxRok)
                        {
                            _dochodDlaStopy7_45 = lor.maxRok - Ycumulative;
                            if(zaliczkaBezZwolnienia2021 > _dochodDlaStopy7_45)
                            {
                                // jest to sytuacja gdy dochód naliczony przez pracownika jest wyższy niż na dylemacie ze stawkami podatkowymi
                                if(lp < ds.Tables[0].Rows.Count)
                                {
                                    _dochodDoStopy7_45 = zaliczkaBezZwolnienia2021 - _dochodDlaStopy7_45;
                                    zaliczkaBezZwolnienia2021 = _dochodDlaStopy7_45;
                                    _kolejnaStopa7_45 = KPLimityRok.DataRow2KPLimityRok(ds.Tables[0].Rows[lp]).stopa;

                                    if (pWartPocz > KPLimityRok.DataRow2KPLimityRok(ds.Tables[0].Rows[0]).stopa)
                                    {
                                        _ulgaNiema7_45 = 0;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // For an exempt person's tax component with no summed contributions and a zero base,
            // the result is 0. The rounding and clamping in the other branch are skipped.
            if (((zwolnienieMlodych | _zwolnienieKF) & czyKodPodatku) && sumaSkladekDlaPIT <= 0 && zaliczkaBezZwolnienia == 0)
            {
                _dochodNaliczony = 0;
            }
            else
            {
                // After a split, the relief is worked out again from the reduced base. This
                // happens only when bracket room was found.
                if (parametryWyliczenia && _dochodDlaStopy > 0)
                {
                    if (_dochodDlaStopy > 0)
                    {
                        _ulgaNiema7 = Math.Min(0, pWartPocz * zaliczkaBezZwolnienia / 100 - skladkaFPoPFSS);
                    }
                    else
                    {
                        _ulgaNiema7 = -skladkaFPoPFSS;
                    }

                    if (pDataWyplaty.Year >= 2022 & wszystkieWarunkiIdeal)
                    {
                        if (_dochodDlaStopy7_45 > 0)
                        {
                            // The 2021 relief follows the same rule, applied to the 2021 base and
                            // korektaSkladkaFGSP.
                            _ulgaNiema7_45 = Math.Min(0, pWartPocz * zaliczkaBezZwolnienia2021 / 100 - korektaSkladkaFGSP);
                        }
                        else
                        {
                            _ulgaNiema7_45 = -korektaSkladkaFGSP;
                        }
                    }
                }

                // This branch is for the young-person exemption on the tax component, when the
                // rounded contribution sum reaches the base.
                if (zwolnienieMlodych & czyKodPodatku && Math.Round(sumaSkladekDlaPIT, 0, MidpointRounding.AwayFromZero) >= zaliczkaBezZwolnienia)
                {
                    if (pWartPocz * zaliczkaBezZwolnienia / 100 < skladkaFPoPFSS && _kolejnaStopa == 0)
                        _ulgaNiema7 = pWartPocz * zaliczkaBezZwolnienia / 100 - skladkaFPoPFSS;

                    // The tax is the base at this rate plus the excess at the next rate. Rate 12
                    // on 2000 gives 240, and rate 32 on 3000 gives 960, for 1200 in total.
                    _dochodNaliczony = pWartPocz * zaliczkaBezZwolnienia / 100 + _kolejnaStopa * _dochodDoKolejnejStopy / 100;

                    // When the tax falls below Par7, the relief becomes tax - Par7, so the next
                    // line yields exactly 0. With tax 240 and Par7 300, the relief is -60 and 240
                    // - (-60 + 300) = 0.
                    if (_dochodNaliczony < skladkaFPoPFSS)
                    {
                        _ulgaNiema7 = _dochodNaliczony - skladkaFPoPFSS;
                    }

                    _dochodNaliczony = _dochodNaliczony - (_ulgaNiema7 + skladkaFPoPFSS);

                    if (pDataWyplaty.Year >= 2022 & wszystkieWarunkiIdeal)
                    {
                        if (pWartPocz * zaliczkaBezZwolnienia2021 / 100 < korektaSkladkaFGSP && _kolejnaStopa7_45 == 0)
                            _ulgaNiema7_45 = pWartPocz * zaliczkaBezZwolnienia2021 / 100 - korektaSkladkaFGSP;

                        // The 2021 figure is formed the same way, from the 2021 base, excess and
                        // next rate.
                        _dochodODKolejnejStopy = pWartPocz * zaliczkaBezZwolnienia2021 / 100 + _kolejnaStopa7_45 * _dochodDoStopy7_45 / 100;

                        if (_dochodODKolejnejStopy < korektaSkladkaFGSP)
                        {
                            _ulgaNiema7_45 = _dochodODKolejnejStopy - korektaSkladkaFGSP;
                        }

                        _dochodODKolejnejStopy = _dochodODKolejnejStopy - (_ulgaNiema7_45 + korektaSkladkaFGSP);
                    }
                }
                else
                {
                    // In the ordinary path, the health and Par6 contributions are also taken off.
                    _dochodNaliczony = pWartPocz * zaliczkaBezZwolnienia / 100 + _kolejnaStopa * _dochodDoKolejnejStopy / 100;

                    // The relief is capped only when no amount went to a next rate.
                    if (_dochodNaliczony < skladkaFPoPFSS && _kolejnaStopa == 0)
                    {
                        _ulgaNiema7 = _dochodNaliczony - skladkaFPoPFSS;
                    }

                    // With tax 480 and Par7 500, the relief is -20 and 480 - 480 = 0. Subtracting
                    // a health amount of 100 gives -100, which the clamp below raises to 0.
                    _dochodNaliczony = (_dochodNaliczony - (_ulgaNiema7 + skladkaFPoPFSS)) - skladkaZdrow - skladkaSUBD;

                    if (pDataWyplaty.Year >= 2022 & wszystkieWarunkiIdeal)
                    {
                        _dochodODKolejnejStopy = pWartPocz * zaliczkaBezZwolnienia2021 / 100 + _kolejnaStopa7_45 * _dochodDoStopy7_45 / 100;

                        if (_dochodODKolejnejStopy < korektaSkladkaFGSP && _kolejnaStopa7_45 == 0)
                        {
                            _ulgaNiema7_45 = _dochodODKolejnejStopy - korektaSkladkaFGSP;
                        }

                        // The 2021 figure subtracts the correction, the 7.75 percent amount and
                        // the Par6 contribution. It does not subtract the health contribution.
                        _dochodODKolejnejStopy = _dochodODKolejnejStopy - (_ulgaNiema7_45 + korektaSkladkaFGSP) - skladkaUbPoMatKw - skladkaSUBD;
                    }
                }

                // Only the 2021 figure is rounded here, to whole units with midpoints away from
                // zero. The main result is rounded later by KPAlg_ZaokrWyniku.
                _dochodODKolejnejStopy = Math.Round(_dochodODKolejnejStopy, 0, MidpointRounding.AwayFromZero);

                if (_dochodNaliczony < 0) _dochodNaliczony = 0;
                if (_dochodODKolejnejStopy < 0) _dochodODKolejnejStopy = 0;
            }

            // The weight applies only to the main result, not to the 2021 figure.
            _dochodNaliczony = _dochodNaliczony * pWartWaga;

            _dochodNaliczony = KPAlg_ZaokrWyniku(algorytm.kodSkladn, _dochodNaliczony);


            // The result control runs only when the algorithm asks for it and the result is
            // nonzero. Both checks may change _dochodNaliczony through ref.
            if (algorytm.kontrolujWynik.Value && _dochodNaliczony != 0)
            {
                KPAlg_KontrolujWynik_T(pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new global::Infra.Typy.RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), pDataWyplaty, algorytm.kodSkladn, algorytm.okresKontrolny.Value, pKPWS.nrListy.Value, ref _dochodNaliczony);
                KPAlg_KontrolujWynik_S(algorytm.sklZakresuWyniku, pKPWS.nrEwid.Value, pKPWS.rejestrLP.Value, new global::Infra.Typy.RokMiesiac(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value), pKPWS.nrListy.Value, ref _dochodNaliczony, robSkladniki);
            }


            // The correction rows are matched on period, register, year, settlement month, list, person,
            // contract, component and the description "Korekta system". An existing row is updated
            // instead of being duplicated.
            if(podatekPrzedUlga != 0)
            {
                // The search stops at the first matching row, and indWiersza keeps its index.
                // podatekPrzedUlga holds the negative cost, so this row carries a negative amount
                // under Par2.
                bool czyWystepujeKetaW = false;

                int indWiersza = -1;

                for (int i = 0; i < robSkladniki.Rows.Count && (czyWystepujeKetaW == false); i++)
                {
                    KPWyplatySkladniki wiersz = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(robSkladniki.Rows[i]);

                    if(wiersz.okresO.Value == pKPWS.okresO.Value)
                        if(wiersz.rejestrLP.Value == pKPWS.rejestrLP.Value)
                            if(wiersz.rokObrach.Value == pKPWS.rokObrach.Value)
                                if(wiersz.mcObrach.Value == pKPWS.mcObrach.Value)
                                    if(wiersz.nrListy.Value == pKPWS.nrListy.Value)
                                        if(wiersz.nrEwid.Value == pKPWS.nrEwid.Value)
                                            if(wiersz.nrUmowy == pKPWS.nrUmowy)
                                                if(wiersz.typUmowy.Value == pKPWS.typUmowy.Value)
                                                    if(wiersz.kodSkPl == algorytm.wart_Par2)  
                                                        if(wiersz.opisPzycji == "Korekta system")
                                                        {
                                                            czyWystepujeKetaW = true;
                                                            indWiersza = i;
                                                        }
                }

                if(czyWystepujeKetaW == false)
                {
                    DataRow nowyWiersz = robSkladniki.NewRow();
                    nowyWiersz["DataCzas"] = DateTime.Now;
                    nowyWiersz["DniRobAbsencji"] = 0;
                    nowyWiersz["GodzRobAbsencji"] = 0;
                    // This is the number of days in the settlement month: 1 February 2024 plus one
                    // month, minus one day, gives 29.
                    nowyWiersz["IloscDniPracy"] = new DateTime(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, 1).AddMonths(1).AddDays(-1).Day;
                    nowyWiersz["IndeksK"] = pKPWS.indeksK.Value;
                    nowyWiersz["KodSkPl"] = algorytm.wart_Par2;
                    XSlSkPl slownikSkaldnikowPlac = XSlSkPl.DajObiekt(algorytm.wart_Par2);
                    // When the component is missing from the dictionary, the calculation order
                    // falls back to 0.
                    if(slownikSkaldnikowPlac == null)
                        nowyWiersz["KolejnoscObliczania"] = 0;
                    else
                        nowyWiersz["KolejnoscObliczania"] = slownikSkaldnikowPlac.kolejnoscOblicz;
                    nowyWiersz["KolejnoscPotracania"] = 0;
                    nowyWiersz["KursDoWalutyBilansowej"] = 1;
                    // The list-currency value mirrors the amount only for a PLN list. Otherwise
                    // rate and value are 0, while the row itself is still marked PLN.
                    if(KPWyplatyRejestr.DajObiekt(pKPWS.okresO.Value, pKPWS.rejestrLP.Value, pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, pKPWS.nrListy.Value).syWaluty == "PLN")
                    {
                        nowyWiersz["KursDoWalutyLp"] = 1;
                        nowyWiersz["WartoscWalutyLP"] = podatekPrzedUlga;
                    }
                    else
                    {
                        nowyWiersz["KursDoWalutyLp"] = 0;
                        nowyWiersz["WartoscWalutyLP"] = 0;
                    }
                    // The new IdPozycjiLP is the largest existing one plus 1. Existing ids 3, 7
                    // and 5 give 8, and an empty table gives 1.
                    int idPoz = 0;
                    for (int idx = 0; idx < robSkladniki.Rows.Count; idx++)
                    {
                        int zmInt = int.Parse(robSkladniki.Rows[idx]["IdPozycjiLP"].ToString());
                        if (zmInt > idPoz)
                        {
                            idPoz = zmInt;
                        }
                    }
                    idPoz++;
                    nowyWiersz["IdPozycjiLP"] = idPoz;
                    nowyWiersz["KwartalNalezny"] = pKPWS.kwartalNalezny.Value;
                    nowyWiersz["McNalezny"] = pKPWS.mcObrach.Value;
                    nowyWiersz["McObrach"] = pKPWS.mcObrach.Value;
                    nowyWiersz["NrAbsencji"] = DBNull.Value;
                    nowyWiersz["NrDokumZrodlo"] = "";
                    nowyWiersz["NrEwid"] = pKPWS.nrEwid.Value;
                    nowyWiersz["Nrlisty"] = pKPWS.nrListy.Value;
                    nowyWiersz["TypUmowy"] = pKPWS.typUmowy.Value;
                    nowyWiersz["NrUmowy"] = pKPWS.nrUmowy;
                    nowyWiersz["NrUmowyWyplaty"] = pKPWS.nrUmowyWyplaty;
                    nowyWiersz["NrZasilku"] = DBNull.Value;
                    nowyWiersz["OkresO"] = pKPWS.okresO.Value;
                    nowyWiersz["Oper"] = upr.Login;
                    nowyWiersz["OpisPzycji"] = "Korekta system";
                    // Origin stage 20 or 21 is kept. Any other stage is written as "20".
                    if (int.Parse(pKPWS.pochodzenieEtap.ToString()) != 20 && int.Parse(pKPWS.pochodzenieEtap.ToString()) != 21)
                        nowyWiersz["PochodzenieEtap"] = "20";
                    else nowyWiersz["PochodzenieEtap"] = pKPWS.pochodzenieEtap;
                    nowyWiersz["PodstDodat"] = pKPWS.podstDodat.Value;
                    nowyWiersz["RejestrLP"] = pKPWS.rejestrLP.Value;
                    nowyWiersz["RokNalezny"] = pKPWS.rokObrach.Value;
                    nowyWiersz["RokObrach"] = pKPWS.rokObrach.Value;
                    nowyWiersz["SymbDokPlac"] = "";
                    nowyWiersz["SyWaluty"] = "PLN";
                    nowyWiersz["WartoscBilansowa"] = podatekPrzedUlga;
                    nowyWiersz["WartoscLP"] = podatekPrzedUlga;
                    robSkladniki.Rows.Add(nowyWiersz);
                }
                else
                {
                    // An existing correction row is overwritten rather than added to, so repeated
                    // runs keep a single row with the latest amount.
                    robSkladniki.Rows[indWiersza]["OpisPzycji"] = "Korekta system";
                    robSkladniki.Rows[indWiersza]["WartoscLP"] = podatekPrzedUlga;
                    robSkladniki.Rows[indWiersza]["WartoscBilansowa"] = podatekPrzedUlga;
                    if (KPWyplatyRejestr.DajObiekt(pKPWS.okresO.Value, pKPWS.rejestrLP.Value, pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, pKPWS.nrListy.Value).syWaluty == "PLN")
                    {
                        robSkladniki.Rows[indWiersza]["KursDoWalutyLP"] = 1;
                        robSkladniki.Rows[indWiersza]["WartoscWalutyLP"] = podatekPrzedUlga;
                    }
                    else
                    {
                        robSkladniki.Rows[indWiersza]["KursDoWalutyLP"] = 0;
                        robSkladniki.Rows[indWiersza]["WartoscWalutyLP"] = 0;
                    }
                }
            }


            // The relief row is written under the Par7 component, and only when calculation
            // parameters apply. The keys are the same as for the cost row, except for the
            // component code.
            if(_ulgaNiema7 != 0 && parametryWyliczenia)
            {
                bool czyWystepujeKetaU = false;

                int indWiersza = -1;
                for (int i = 0; i < robSkladniki.Rows.Count && (czyWystepujeKetaU == false); i++)
                {
                    KPWyplatySkladniki wiersz = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(robSkladniki.Rows[i]);

                    if (wiersz.okresO.Value == pKPWS.okresO.Value)
                        if (wiersz.rejestrLP.Value == pKPWS.rejestrLP.Value)
                            if (wiersz.rokObrach.Value == pKPWS.rokObrach.Value)
                                if (wiersz.mcObrach.Value == pKPWS.mcObrach.Value)
                                    if (wiersz.nrListy.Value == pKPWS.nrListy.Value)
                                        if (wiersz.nrEwid.Value == pKPWS.nrEwid.Value)
                                            if (wiersz.nrUmowy == pKPWS.nrUmowy)
                                                if (wiersz.typUmowy.Value == pKPWS.typUmowy.Value)
                                                    if (wiersz.kodSkPl == algorytm.wart_Par7)
                                                        if (wiersz.opisPzycji == "Korekta system")
                                                        {
                                                            czyWystepujeKetaU = true;
                                                            indWiersza = i;
                                                        }
                }

                if(czyWystepujeKetaU == false)
                {
                    DataRow nowyWiersz = robSkladniki.NewRow();
                    nowyWiersz["DataCzas"] = DateTime.Now;
                    nowyWiersz["DniRobAbsencji"] = 0;
                    nowyWiersz["GodzRobAbsencji"] = 0;
                    int idPoz = 0;
                    for (int idx = 0; idx < robSkladniki.Rows.Count; idx++)
                    {
                        int nxtInt = int.Parse(robSkladniki.Rows[idx]["IdPozycjiLP"].ToString());
                        if (nxtInt > idPoz)
                        {
                            idPoz = nxtInt;
                        }
                    }
                    idPoz++;
                    nowyWiersz["IdPozycjiLP"] = idPoz;
                    // This is the same days-in-month calculation as for the cost row.
                    nowyWiersz["IloscDniPracy"] = new DateTime(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value , 1).AddMonths(1).AddDays(-1).Day;
                    nowyWiersz["IndeksK"] = pKPWS.indeksK.Value;
                    nowyWiersz["KodSkPl"] = algorytm.wart_Par7;
                    XSlSkPl slownikDoKolejnosciPobierania = XSlSkPl.DajObiekt(algorytm.wart_Par7);
                    if (slownikDoKolejnosciPobierania == null)
                        nowyWiersz["KolejnoscObliczania"] = 0;
                    else nowyWiersz["KolejnoscObliczania"] = slownikDoKolejnosciPobierania.kolejnoscOblicz;
                    nowyWiersz["KolejnoscPotracania"] = 0;
                    nowyWiersz["KursDoWalutyBilansowej"] = 1;
                    // As with the cost row, only a PLN list gets a list-currency rate of 1 and a
                    // mirrored value.
                    if (KPWyplatyRejestr.DajObiekt(pKPWS.okresO.Value, pKPWS.rejestrLP.Value, pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, pKPWS.nrListy.Value).syWaluty == "PLN")
                    {
                        nowyWiersz["KursDoWalutyLp"] = 1;
                        nowyWiersz["WartoscWalutyLP"] = _ulgaNiema7;
                    }
                    else
                    {
                        nowyWiersz["KursDoWalutyLp"] = 0;
                        nowyWiersz["WartoscWalutyLP"] = 0;
                    }
                    nowyWiersz["KwartalNalezny"] = pKPWS.kwartalNalezny.Value;
                    nowyWiersz["McNalezny"] = pKPWS.mcObrach.Value;
                    nowyWiersz["McObrach"] = pKPWS.mcObrach.Value;
                    nowyWiersz["NrAbsencji"] = DBNull.Value;
                    nowyWiersz["NrDokumZrodlo"] = "";
                    nowyWiersz["NrEwid"] = pKPWS.nrEwid.Value;
                    nowyWiersz["Nrlisty"] = pKPWS.nrListy.Value;
                    nowyWiersz["NrUmowy"] = pKPWS.nrUmowy;
                    nowyWiersz["NrUmowyWyplaty"] = pKPWS.nrUmowyWyplaty;
                    nowyWiersz["NrZasilku"] = DBNull.Value;
                    nowyWiersz["OkresO"] = pKPWS.okresO.Value;
                    nowyWiersz["Oper"] = upr.Login;
                    nowyWiersz["OpisPzycji"] = "Korekta system";
                    if (int.Parse(pKPWS.pochodzenieEtap.ToString()) != 20 && int.Parse(pKPWS.pochodzenieEtap.ToString()) != 21)
                        nowyWiersz["PochodzenieEtap"] = "20";
                    else nowyWiersz["PochodzenieEtap"] = pKPWS.pochodzenieEtap;
                    nowyWiersz["PodstDodat"] = pKPWS.podstDodat.Value;
                    nowyWiersz["RejestrLP"] = pKPWS.rejestrLP.Value;
                    nowyWiersz["RokNalezny"] = pKPWS.rokObrach.Value;
                    nowyWiersz["RokObrach"] = pKPWS.rokObrach.Value;
                    nowyWiersz["SymbDokPlac"] = "";
                    nowyWiersz["SyWaluty"] = "PLN";
                    nowyWiersz["TypUmowy"] = pKPWS.typUmowy.Value;
                    nowyWiersz["WartoscBilansowa"] = _ulgaNiema7;
                    nowyWiersz["WartoscLP"] = _ulgaNiema7;
                    robSkladniki.Rows.Add(nowyWiersz);
                }
                else
                {
                    robSkladniki.Rows[indWiersza]["OpisPzycji"] = "Korekta system";
                    robSkladniki.Rows[indWiersza]["WartoscLP"] = _ulgaNiema7;
                    robSkladniki.Rows[indWiersza]["WartoscBilansowa"] = _ulgaNiema7;
                    if (KPWyplatyRejestr.DajObiekt(pKPWS.okresO.Value, pKPWS.rejestrLP.Value, pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, pKPWS.nrListy.Value).syWaluty == "PLN")
                    {
                        robSkladniki.Rows[indWiersza]["KursDoWalutyLP"] = 1;
                        robSkladniki.Rows[indWiersza]["WartoscWalutyLP"] = _ulgaNiema7;
                    }
                    else
                    {
                        robSkladniki.Rows[indWiersza]["KursDoWalutyLP"] = 0;
                        robSkladniki.Rows[indWiersza]["WartoscWalutyLP"] = 0;
                    }
                }
            }

            // wyzerowanie wiersza w przypadku spełnienia pewnych warunków ze zwolnieniem

            if (zerujZwolnieniePit0)
            {
                // Only the first row with component "SPIT0261" is zeroed, in all three value
                // columns. The loop then stops.
                bool czyZwolnieniePit0 = false;

                for(int i = 0;i < robSkladniki.Rows.Count && czyZwolnieniePit0 == false;i++)
                {
                    if (robSkladniki.Rows[i]["KodSkPl"].ToString() == "SPIT0261")
                    {
                        czyZwolnieniePit0 = true;
                        robSkladniki.Rows[i]["WartoscBilansowa"] = 0;
                        robSkladniki.Rows[i]["WartoscLP"] = 0;
                        robSkladniki.Rows[i]["WartoscWalutyLP"] = 0;
                    }
                }
            }

            if(pDataWyplaty.Year >= 2022 & wszystkieWarunkiIdeal)
            {
                // moduł przesuwający opóźnienia
                decimal roznicaZaliczki2123 = _dochodNaliczony - _dochodODKolejnejStopy;

                // Without the GFSPODODROCZ parameter, no deferral row is written.
                string kodSklOdrocz = XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc("GFSPODODROCZ");

                if(roznicaZaliczki2123 > 0 && !String.IsNullOrEmpty(kodSklOdrocz))
                {
                    // A row is added only when none with this component exists. An existing
                    // deferral row is left unchanged, with its old amount.
                    if (!robSkladniki.Rows.Cast<DataRow>().Any(r => (string)r["KodSkPl"] == kodSklOdrocz))
                    {
                        DataRow nowyWiersz = robSkladniki.NewRow();
                        nowyWiersz["DataCzas"] = DateTime.Now;
                        nowyWiersz["DniRobAbsencji"] = 0;
                        nowyWiersz["GodzRobAbsencji"] = 0;
                        int idPoz = 0;
                        for (int idx = 0; idx < robSkladniki.Rows.Count; idx++)
                        {
                            int intDoPorownania = int.Parse(robSkladniki.Rows[idx]["IdPozycjiLP"].ToString());
                            if (intDoPorownania > idPoz)
                            {
                                idPoz = intDoPorownania;
                            }
                        }
                        idPoz++;
                        nowyWiersz["IdPozycjiLP"] = idPoz;
                        nowyWiersz["IloscDniPracy"] = new DateTime(pKPWS.rokObrach.Value, pKPWS.mcObrach.Value, 1).AddMonths(1).AddDays(-1).Day;
                        nowyWiersz["IndeksK"] = pKPWS.indeksK.Value;
                        nowyWiersz["KodSkPl"] = kodSklOdrocz;
                        // The calculation order is copied from the processed row, unlike the
                        // correction rows, which take it from the component dictionary.
                        nowyWiersz["KolejnoscObliczania"] = pKPWS.kolejnoscObliczania.Value;
                        nowyWiersz["KolejnoscPotracania"] = 0;
                        nowyWiersz["KursDoWalutyBilansowej"] = 1;
                        // The list-currency rate is 1 whatever the list currency is, unlike the
                        // correction rows.
                        nowyWiersz["KursDoWalutyLp"] = 1;
                        nowyWiersz["WartoscWalutyLP"] = -roznicaZaliczki2123;
                        nowyWiersz["KwartalNalezny"] = pKPWS.kwartalNalezny.Value;
                        nowyWiersz["McNalezny"] = pKPWS.mcObrach.Value;
                        nowyWiersz["McObrach"] = pKPWS.mcObrach.Value;
                        nowyWiersz["NrAbsencji"] = DBNull.Value;
                        nowyWiersz["NrDokumZrodlo"] = "";
                        nowyWiersz["NrEwid"] = pKPWS.nrEwid.Value;
                        nowyWiersz["Nrlisty"] = pKPWS.nrListy.Value;
                        nowyWiersz["NrUmowy"] = pKPWS.nrUmowy;
                        nowyWiersz["NrUmowyWyplaty"] = pKPWS.nrUmowyWyplaty;
                        nowyWiersz["NrZasilku"] = DBNull.Value;
                        nowyWiersz["OkresO"] = pKPWS.okresO.Value;
                        nowyWiersz["Oper"] = upr.Login;
                        // The empty description keeps this row out of the "Korekta system"
                        // searches above.
                        nowyWiersz["OpisPzycji"] = "";
                        if (int.Parse(pKPWS.pochodzenieEtap.ToString()) != 20 && int.Parse(pKPWS.pochodzenieEtap.ToString()) != 21)
                            nowyWiersz["PochodzenieEtap"] = "20";
                        else nowyWiersz["PochodzenieEtap"] = pKPWS.pochodzenieEtap;
                        nowyWiersz["PodstDodat"] = pKPWS.podstDodat.Value;
                        nowyWiersz["RejestrLP"] = pKPWS.rejestrLP.Value;
                        nowyWiersz["RokNalezny"] = pKPWS.rokObrach.Value;
                        nowyWiersz["RokObrach"] = pKPWS.rokObrach.Value;
                        nowyWiersz["SymbDokPlac"] = "";
                        nowyWiersz["SyWaluty"] = "PLN";
                        nowyWiersz["TypUmowy"] = pKPWS.typUmowy.Value;
                        nowyWiersz["WartoscBilansowa"] = -roznicaZaliczki2123;
                        nowyWiersz["WartoscLP"] = -roznicaZaliczki2123;
                        robSkladniki.Rows.Add(nowyWiersz);
                    }
                }
            }

            // The returned value is weighted, rounded and possibly corrected by the control. The
            // rows written into robSkladniki are a separate effect of the call.
            return _dochodNaliczony;
        }
        #endregion

    }
}
