/*
 * Computes the values of pay-list components for one employee contract on one list. For register
 * 'P', KPOblicz_Proc first gathers calendar figures for two months: the payment month taken from
 * pDataWyplaty and the accounting month taken from the first component row. These figures are days
 * in the month, working days and hours from the contracts' work calendars, and absence time. It
 * stores them under fixed symbols in a table built by ROBSymbole. It then walks the components
 * level by level of their calculation order. For each one it refreshes the DRN and GRN symbols,
 * recalculates rows of origin "19" through KPOBLICZ_ALGORYTM, writes the results back into the
 * component table so later levels see them, and passes the row to KPOBLICZ_Obsluga_Skladnika.
 * DopiszROBSymbole, RobSymboleDajWartosc and RobSymbolePodstawWartosc add, read and overwrite
 * entries of that symbol table, which relies on Symbol being its primary key for Rows.Find.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.KP.Wspolne.Model;
using Infra.Typy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;
using Infra.Testy;

namespace Infra.KP.ListaPlac
{
    using Infra.XInfra;

    /// <summary>
    /// Sterowanie rapotem drukowania drugiego egzemplarza listy plac 
    /// </summary>
    public partial class CntrlListaPlac
    {
        #region sterujace

        #region obliczanie listy

        /// <summary>
        /// Oblicza wartosci skladnika w liscie
        /// </summary>
        /// <param name="pRejestr">rejestr</param>
        /// <param name="pOkresO">okres obrachunkowy</param>
        /// <param name="pRok">rok</param>
        /// <param name="pMiesiac">miesiac</param>
        /// <param name="pNrListy">nr listy</param>
        /// <param name="pNrEwid">nr ewid</param>
        /// <param name="pTypUmowy">typ umowy</param>
        /// <param name="pNrUmowyWyplaty">nr umowy wyplaty</param>
        /// <param name="robSumaPotracen">bufor z skaldnikami potracen</param>
        /// <param name="robSkladniki">bufor ze skaldnikami</param>
        /// <returns>potracenia netto umowy</returns>
        public decimal KPOblicz_Proc(char pRejestr, int pOkresO, int pRok, int pMiesiac, int pNrListy, int pNrEwid, char pTypUmowy, string pNrUmowyWyplaty, DateTime pDataWyplaty, int pKolejnoscObliczStart, string pTrybObliczen, DataTable robSumaPotracen,
            DataTable robSkladniki)
        {
            // A null or empty component table ends the call at once, with no history lookup and no
            // report entries, and the result is 0.
            if (robSkladniki == null || robSkladniki.Rows.Count == 0) { return decimal.Zero; }
            int nrEwidId = pNrEwid;
            char typUmowyId = pTypUmowy;
            string nrUmowyWyplatyId = pNrUmowyWyplaty;
            // The reference date is the last day of the list month: the first of pMiesiac, plus
            // one month, minus one day, so month 4 gives day 30. KPHist is dereferenced without a
            // check below (etat, dataZmiany, miejsceWypl), so this lookup must find a record.
            KPKHP KPHist = KPKHP.DajObiektOstatniPrzedDataTylkoUA(nrEwidId, typUmowyId, nrUmowyWyplatyId, new DateTime(pRok, pMiesiac, 1).AddMonths(1).AddDays(-1));
            WymiarEtatu ostatniEtat = new WymiarEtatu().FromString00L00M(KPHist.etat);
            KPKHP KPHistWyplata = KPKHP.DajObiektOstatniPrzedDataTylkoP(nrEwidId, typUmowyId, nrUmowyWyplatyId, new DateTime(pRok, pMiesiac, 1).AddMonths(1).AddDays(-1));
            string wyplataSystemWynagradzania = "";
            // The payment system comes from the payment record unless there is none or the UA
            // record changed later. When both have the same dataZmiany, the payment record wins
            // because the comparison is strict.
            if (KPHistWyplata == null || KPHist.dataZmiany > KPHistWyplata.dataZmiany) wyplataSystemWynagradzania = KPHist.sysWynagr; else wyplataSystemWynagradzania = KPHistWyplata.sysWynagr;
            KPKUPiC umowaPracy = KPKUPiC.DajObiekt(pTypUmowy, pNrEwid, pNrUmowyWyplaty);
            // podstDodat selects the kind of employment contract that is passed to the contract
            // lookups and absence queries below.
            char podstDodatUmowy = umowaPracy.podstDodat;
            // For list number 999 the three checks below are skipped. Otherwise each problem found
            // is written by KPLPRaport_Zapisz under its own code, 1, 2 or 3.
            if (pNrListy != 999)
            {
                if (wyplataSystemWynagradzania == null || wyplataSystemWynagradzania.Length == 0)
                {
                    KPLPRaport_Zapisz(pRejestr, pRok, pMiesiac, pNrListy, 1, "Nieznany system wynagradzania w umowie o pracę");
                }
                if (KPHist.miejsceWypl == null || KPHist.miejsceWypl.Length == 0)
                {
                    KPLPRaport_Zapisz(pRejestr, pRok, pMiesiac, pNrListy, 2, "Nieznane miejsce wypłaty w umowie o pracę");
                }
                // A zero etat is reported only for register 'P'.
                if (ostatniEtat.DecimalEtat == decimal.Zero && pRejestr == 'P')
                {
                    KPLPRaport_Zapisz(pRejestr, pRok, pMiesiac, pNrListy, 3, "Brak etatu w umowie o pracę");
                }
            }

            // For any register other than 'P', these counters and all the DniGodzRobocze values
            // below stay zero. In that case every published symbol except WE is 0.
            decimal work0DniKpWym, work0DniK, work0DniKN;
            work0DniKpWym = work0DniK = work0DniKN = 0;
            DniGodzRobocze dniGodzRoboczeP = new DniGodzRobocze() { DniRobocze = 0, GodzinyRobocze = WymiarCzasuHMS.Zero };
            DniGodzRobocze dniGodzRoboczeN = new DniGodzRobocze() { DniRobocze = 0, GodzinyRobocze = WymiarCzasuHMS.Zero };
            DniGodzRobocze dniGodzRoboczeO = new DniGodzRobocze() { DniRobocze = 0, GodzinyRobocze = WymiarCzasuHMS.Zero };
            DniGodzRobocze dniGodzRoboczeNieobecnoscP = new DniGodzRobocze() { DniRobocze = 0, GodzinyRobocze = WymiarCzasuHMS.Zero };
            DniGodzRobocze dniGodzRoboczeNieobecnoscN = new DniGodzRobocze() { DniRobocze = 0, GodzinyRobocze = WymiarCzasuHMS.Zero };
            DniGodzRobocze dniGodzRoboczeNieobecnoscO = new DniGodzRobocze() { DniRobocze = 0, GodzinyRobocze = WymiarCzasuHMS.Zero };
            DniGodzRobocze dniGodzRoboczeNieobecnoscKoniecMCP = new DniGodzRobocze() { DniRobocze = 0, GodzinyRobocze = WymiarCzasuHMS.Zero };
            DniGodzRobocze dniGodzRoboczeNieobecnoscKoniecMCO = new DniGodzRobocze() { DniRobocze = 0, GodzinyRobocze = WymiarCzasuHMS.Zero };

            if (pRejestr == 'P')
            {
                // The accounting month comes from RokObrach and McObrach of the first component
                // row. dataZal is the first day of the following month, dataDoObliczen is the last
                // day of the accounting month, dataDoObliczenZal is its first day, and dataKonVal
                // is its length. For example, accounting month 4 gives dataKonVal 30.
                DateTime dataZal = new DateTime(int.Parse(robSkladniki.Rows[0]["RokObrach"].ToString()), int.Parse(robSkladniki.Rows[0]["McObrach"].ToString()), 1).AddMonths(1);
                DateTime dataDoObliczen = dataZal.AddDays(-1);
                DateTime dataDoObliczenZal = new DateTime(dataDoObliczen.Year, dataDoObliczen.Month, 1);
                DateTime dataListyZal = new DateTime(pDataWyplaty.Year, pDataWyplaty.Month, 1);
                int dataKonVal = dataDoObliczen.Day;

                CntrlAbsencje cntAbs = new CntrlAbsencje(upr);
                var c = IoC.DajObiekt<ICntrlZatrudnienie>();
                PrzedzialCzasu okresListy = new RokMiesiac(pDataWyplaty).JakoPrzedzialCzasu();
                // Fetches the contracts of kind O that are active in the payment month.
                KrotkieDaneUmowy[] krotkieDaneUmowyPraca = c.DajWykazUmowKrotkieDane(pNrEwid, okresListy,
                    KPEnumParser.DajTypUmowyOPrace(podstDodatUmowy.ToString()), TypUmowyEnum.O);
                foreach (var a in krotkieDaneUmowyPraca)
                {
                    // A contract ends at DataZakoncz, otherwise at DataUmowyDo, otherwise it is
                    // treated as open-ended up to DateTime.MaxValue.
                    var okresUmowy = new PrzedzialCzasu(a.DataUmowyOd, a.DataZakoncz ?? a.DataUmowyDo ?? DateTime.MaxValue);
                    var okresWsplolny = okresUmowy.CzescWspolna(okresListy);

                    DniGodzRobocze wymiarCzasuDlaNadgodzin;
                    // KPKalCzasRob returns the working days and hours of this contract's overlap
                    // with the month. Summing over all contracts makes two consecutive contracts
                    // in one month add up.
                    cntAbs.KPKalCzasRob(okresWsplolny.DataOd.Value, okresWsplolny.DataDo.Value, a.DajIdentyfikator(), out wymiarCzasuDlaNadgodzin);
                    dniGodzRoboczeP.DniRobocze = dniGodzRoboczeP.DniRobocze + wymiarCzasuDlaNadgodzin.DniRobocze;
                    dniGodzRoboczeP.GodzinyRobocze = dniGodzRoboczeP.GodzinyRobocze + wymiarCzasuDlaNadgodzin.GodzinyRobocze;
                }

                // WYSZUKANIE OKRESU URLOPOWEGO O ILE JEST W DANYM ZAKRESIE LIST PLAC
                var miesOkres = new RokMiesiac(pDataWyplaty);
                // The absence time in the payment month is later subtracted from dniGodzRoboczeP
                // and is published as DAW and GAW.
                cntAbs.DajCzasAbsencjiWOkresie(pNrEwid, KPEnumParser.DajTypUmowy(pTypUmowy.ToString()), KPEnumParser.DajTypUmowyOPrace(podstDodatUmowy.ToString()), miesOkres.PoczatekMiesiaca, miesOkres.KoniecMiesiaca, out dniGodzRoboczeNieobecnoscKoniecMCP);
                var okresHist = krotkieDaneUmowyPraca.Select(umowa => new PrzedzialCzasu(umowa.DataUmowyOd, umowa.DataZakoncz ?? umowa.DataUmowyDo ?? DateTime.MaxValue)).ToArray();
                // dniGodzRoboczeO is given the contract working time of the payment month, and the
                // loop below adds the calendar time of days not covered by any contract.
                dniGodzRoboczeO = dniGodzRoboczeP;

                // The gaps are the parts of the payment month that RoznicaBezBrzeguDni leaves
                // after the contract periods are removed.
                foreach (PrzedzialCzasu okres in okresListy.RoznicaBezBrzeguDni(okresHist))
                {
                    DateTime dzienDoKal;
                    // The work calendar for a gap is taken from a neighbouring day. A gap at the
                    // start of the month uses the day after it; any other gap uses the day before
                    // it. For example, a contract from day 11 leaves gap 1–10 and uses day 11, and
                    // a contract ending on day 20 leaves gap 21–30 and uses day 20.
                    if (okres.DataOd.Value == miesOkres.PoczatekMiesiaca) dzienDoKal = okres.DataDo.Value.AddDays(1); else dzienDoKal = okres.DataOd.Value.AddDays(-1);
                    // Picks the first contract whose period contains the reference day. If none
                    // does, the gap adds nothing.
                    var aktDzienDoKalUmowa = krotkieDaneUmowyPraca == null ? null
                        : krotkieDaneUmowyPraca.Select(umowa => new { umowa, okresUmowy = new PrzedzialCzasu(umowa.DataUmowyOd, umowa.DataZakoncz ?? umowa.DataUmowyDo ?? DateTime.MaxValue) })
                            .Where(a => a.okresUmowy.Zawiera(dzienDoKal))
                            .Select(a => a.umowa)
                            .FirstOrDefault();

                    if (aktDzienDoKalUmowa != null)
                    {
                        var aktKalPrac = cntAbs.KPJakiKalPrac(pNrEwid, pTypUmowy.ToString(), aktDzienDoKalUmowa.NrUmowy, dzienDoKal);
                        short kalendarz = aktKalPrac.Kalendarz;
                        // Each calendar row in the gap with nonzero GodzNom counts as one day. The
                        // hours of every row are added through FromInfraSqlHM.
                        System.Data.DataTable tWr = KPKalenDaty.DajWierszeZaOkres(kalendarz, okres.DataOd.Value, okres.DataDo.Value);
                        for (int x = 0; x < tWr.Rows.Count; x++)
                        {
                            if ((decimal)tWr.Rows[x]["GodzNom"] != decimal.Zero) dniGodzRoboczeO.DniRobocze = dniGodzRoboczeO.DniRobocze + 1;
                            WymiarCzasuHMS liczWynik;
                            liczWynik = WymiarCzasuHMS.FromInfraSqlHM((decimal)tWr.Rows[x]["GodzNom"]);
                            dniGodzRoboczeO.GodzinyRobocze = dniGodzRoboczeO.GodzinyRobocze.Dodaj(liczWynik);
                        }
                    }
                }

                DateTime dataDoObliczen2 = dataDoObliczenZal;
                PrzedzialCzasu okresZal2 = new PrzedzialCzasu(new DateTime?(dataDoObliczen2), new DateTime?(dataDoObliczen));
                // This repeats the same steps for the accounting month. Contract time goes into
                // dniGodzRoboczeN, and contract time plus gap time goes into
                // dniGodzRoboczeNieobecnoscP.
                KrotkieDaneUmowy[] krotkieDaneUmowyPraca2 = c.DajWykazUmowKrotkieDane(pNrEwid, okresZal2,
                    KPEnumParser.DajTypUmowyOPrace(podstDodatUmowy.ToString()), TypUmowyEnum.O);
                foreach (var a in krotkieDaneUmowyPraca2)
                {
                    var okresUmowy = new PrzedzialCzasu(a.DataUmowyOd, a.DataZakoncz ?? a.DataUmowyDo ?? DateTime.MaxValue);
                    var okresWsplolny = okresUmowy.CzescWspolna(okresZal2);

                    DniGodzRobocze wymiarCzasuDlaNadgodzin;
                    cntAbs.KPKalCzasRob(okresWsplolny.DataOd.Value, okresWsplolny.DataDo.Value, a.DajIdentyfikator(), out wymiarCzasuDlaNadgodzin);
                    dniGodzRoboczeN.DniRobocze = dniGodzRoboczeN.DniRobocze + wymiarCzasuDlaNadgodzin.DniRobocze;
                    dniGodzRoboczeN.GodzinyRobocze = dniGodzRoboczeN.GodzinyRobocze + wymiarCzasuDlaNadgodzin.GodzinyRobocze;
                }

                RokMiesiac miesOkres2 = new RokMiesiac(dataDoObliczen);
                // This absence query passes an extra true argument. Its result is subtracted from
                // dniGodzRoboczeN and published as DAO and GAO.
                cntAbs.DajCzasAbsencjiWOkresie(pNrEwid, KPEnumParser.DajTypUmowy(pTypUmowy.ToString()), KPEnumParser.DajTypUmowyOPrace(podstDodatUmowy.ToString()), miesOkres2.PoczatekMiesiaca, miesOkres2.KoniecMiesiaca, true, out dniGodzRoboczeNieobecnoscN);

                var okresHist2 = krotkieDaneUmowyPraca2.Select(umowa => new PrzedzialCzasu(umowa.DataUmowyOd, umowa.DataZakoncz ?? umowa.DataUmowyDo ?? DateTime.MaxValue)).ToArray();
                dniGodzRoboczeNieobecnoscP = dniGodzRoboczeN;

                foreach (PrzedzialCzasu okres in okresZal2.RoznicaBezBrzeguDni(okresHist2))
                {
                    DateTime dzienDoKal;
                    // This is the same reference-day rule, measured against the start of the
                    // accounting month.
                    if (okres.DataOd.Value == miesOkres2.PoczatekMiesiaca) dzienDoKal = okres.DataDo.Value.AddDays(1); else dzienDoKal = okres.DataOd.Value.AddDays(-1);

                    var aktDzienDoKalUmowa = krotkieDaneUmowyPraca2 == null ? null
                        : krotkieDaneUmowyPraca2.Select(umowa => new { umowa, okresUmowy = new PrzedzialCzasu(umowa.DataUmowyOd, umowa.DataZakoncz ?? umowa.DataUmowyDo ?? DateTime.MaxValue) })
                            .Where(a => a.okresUmowy.Zawiera(dzienDoKal))
                            .Select(a => a.umowa)
                            .FirstOrDefault();

                    if (aktDzienDoKalUmowa != null)
                    {
                        var aktKalPrac = cntAbs.KPJakiKalPrac(pNrEwid, pTypUmowy.ToString(), aktDzienDoKalUmowa.NrUmowy, dzienDoKal);
                        short kalendarz = aktKalPrac.Kalendarz;
                        System.Data.DataTable tWr = KPKalenDaty.DajWierszeZaOkres(kalendarz, okres.DataOd.Value, okres.DataDo.Value);
                        for (int x = 0; x < tWr.Rows.Count; x++)
                        {
                            if ((decimal)tWr.Rows[x]["GodzNom"] != decimal.Zero) dniGodzRoboczeNieobecnoscP.DniRobocze = dniGodzRoboczeNieobecnoscP.DniRobocze + 1;
                            WymiarCzasuHMS liczWynik;
                            liczWynik = WymiarCzasuHMS.FromInfraSqlHM((decimal)tWr.Rows[x]["GodzNom"]);
                            dniGodzRoboczeNieobecnoscP.GodzinyRobocze = dniGodzRoboczeNieobecnoscP.GodzinyRobocze.Dodaj(liczWynik);
                        }
                    }
                }

                // Wyznaczenie czasu okresu poprzedniego (do porównania)
                DateTime[] swieta = XSwieta.DajSwietaZOkresu(miesOkres2.PoczatekMiesiaca, miesOkres2.KoniecMiesiaca);
                // Counts the weekdays of the accounting month that are not holidays, at 8 hours
                // each. For example, a 30-day month with 8 weekend days and 1 holiday gives 21
                // days and 168 hours, published as NGO.
                for (DateTime wDniu = miesOkres2.PoczatekMiesiaca; wDniu <= miesOkres2.KoniecMiesiaca; wDniu = wDniu.AddDays(1))
                {
                    // Holidays are matched by exact DateTime equality with the loop day.
                    if (wDniu.DayOfWeek == DayOfWeek.Saturday || wDniu.DayOfWeek == DayOfWeek.Sunday || swieta.Contains(wDniu)) continue;
                    dniGodzRoboczeNieobecnoscO.DniRobocze = dniGodzRoboczeNieobecnoscO.DniRobocze + 1;
                    dniGodzRoboczeNieobecnoscO.GodzinyRobocze = dniGodzRoboczeNieobecnoscO.GodzinyRobocze.Dodaj(new WymiarCzasuHMS(8, 0, 0));
                }

                // DKW receives the number of days in the payment month. DKO and DKN both receive
                // the number of days in the accounting month.
                dataListyZal = new DateTime(pDataWyplaty.Year, pDataWyplaty.Month, 1).AddMonths(1).AddDays(-1);
                work0DniKpWym = dataListyZal.Day;
                work0DniK = dataKonVal;
                work0DniKN = dataKonVal;
                // DNN and GNN are published from the same figures as DNO and GNO.
                dniGodzRoboczeNieobecnoscKoniecMCO = dniGodzRoboczeNieobecnoscP;
            }
            // Subtracts absence from working time for the payment month and the accounting month.
            // This runs for every register; outside 'P' both sides are zero.
            dniGodzRoboczeP.DniRobocze -= dniGodzRoboczeNieobecnoscKoniecMCP.DniRobocze;
            dniGodzRoboczeP.GodzinyRobocze -= dniGodzRoboczeNieobecnoscKoniecMCP.GodzinyRobocze;
            dniGodzRoboczeN.DniRobocze -= dniGodzRoboczeNieobecnoscN.DniRobocze;
            dniGodzRoboczeN.GodzinyRobocze -= dniGodzRoboczeNieobecnoscN.GodzinyRobocze;

            // Each symbol is added once. DRN and GRN start at 0 and are overwritten for every
            // component in the loop below.
            DataTable robSymbole = ROBSymbole();
            DopiszROBSymbole(robSymbole, "DKW", work0DniKpWym);
            DopiszROBSymbole(robSymbole, "DKO", work0DniK);
            DopiszROBSymbole(robSymbole, "DKN", work0DniKN);
            DopiszROBSymbole(robSymbole, "DRW", dniGodzRoboczeP.DniRobocze);
            DopiszROBSymbole(robSymbole, "DRO", dniGodzRoboczeN.DniRobocze);
            DopiszROBSymbole(robSymbole, "GRW", dniGodzRoboczeP.GodzinyRobocze.DecimalHM);
            DopiszROBSymbole(robSymbole, "GRO", dniGodzRoboczeN.GodzinyRobocze.DecimalHM);
            DopiszROBSymbole(robSymbole, "DNW", dniGodzRoboczeO.DniRobocze);
            DopiszROBSymbole(robSymbole, "DNO", dniGodzRoboczeNieobecnoscP.DniRobocze);
            DopiszROBSymbole(robSymbole, "DNN", dniGodzRoboczeNieobecnoscKoniecMCO.DniRobocze);
            DopiszROBSymbole(robSymbole, "GNW", dniGodzRoboczeO.GodzinyRobocze.DecimalHM);
            DopiszROBSymbole(robSymbole, "GNO", dniGodzRoboczeNieobecnoscP.GodzinyRobocze.DecimalHM);
            DopiszROBSymbole(robSymbole, "GNN", dniGodzRoboczeNieobecnoscKoniecMCO.GodzinyRobocze.DecimalHM);
            DopiszROBSymbole(robSymbole, "WE", ostatniEtat.DecimalEtat);
            DopiszROBSymbole(robSymbole, "DRN", decimal.Zero);
            DopiszROBSymbole(robSymbole, "GRN", decimal.Zero);
            DopiszROBSymbole(robSymbole, "DAW", dniGodzRoboczeNieobecnoscKoniecMCP.DniRobocze);
            DopiszROBSymbole(robSymbole, "DAO", dniGodzRoboczeNieobecnoscN.DniRobocze);
            DopiszROBSymbole(robSymbole, "GAW", dniGodzRoboczeNieobecnoscKoniecMCP.GodzinyRobocze.DecimalHM);
            DopiszROBSymbole(robSymbole, "GAO", dniGodzRoboczeNieobecnoscN.GodzinyRobocze.DecimalHM);
            DopiszROBSymbole(robSymbole, "NGO", dniGodzRoboczeNieobecnoscO.GodzinyRobocze.DecimalHM);

            DataTable robSumaKlucza = ROBSumaKlucza();
            robSkladniki.DefaultView.Sort = "KolejnoscObliczania, IdPozycjiLP";
            decimal wartLP;
            decimal wartLPSuma = 0;
            decimal wartWalLP;
            decimal wartBilLP;
            // Passes run from level 0 to MAXPOZ, and each pass scans all rows but handles only
            // those at that level. Within one level, rows are taken in Rows order. A row whose
            // level is null or above MAXPOZ is never handled.
            int MAXPOZ = XSlSkPl.DajMaxKolejnoscObliczenia();
            for (int poz = 0; poz <= MAXPOZ; poz++)
            {
                for (int x = 0; x < robSkladniki.Rows.Count; x++)
                {
                    DataRow row = robSkladniki.Rows[x];
                    // The row is converted to an object. Any changes made to that object are
                    // copied back into the DataRow explicitly below.
                    KPWyplatySkladniki rowWyplatySkladniki = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(row);
                    string kodKlucza = rowWyplatySkladniki.kodSkPl;
                    if (rowWyplatySkladniki.kolejnoscObliczania != poz) continue;

                    DniGodzRobocze dniGodzRoboczeNieobecnoscKoniec;
                    // WYLICZANIE WSPÓŁCZYNNIKA DLA DNI NIEOBECNOŚCI ZAPŁATNEJ, KTÓRA ROZPOCZĘŁA SIĘ W MIESIĄCU LISTY A SKOŃCZYŁA W NIM
                    // WYZNACZANIE WSPÓŁCZYNNIKA
                    dniGodzRoboczeNieobecnoscKoniec = new DniGodzRobocze() { DniRobocze = 0, GodzinyRobocze = WymiarCzasuHMS.Zero };
                    DateTime dataRozpNieob;
                    // The due month is mcNalezny. When that is 0, it becomes the last month of
                    // kwartalNalezny (quarter 3 gives 9), or 12 if the quarter is also 0.
                    int mc = rowWyplatySkladniki.mcNalezny.Value;
                    if (mc == 0)
                    {
                        if (rowWyplatySkladniki.kwartalNalezny.Value == 0) mc = 12;
                        else { mc = rowWyplatySkladniki.kwartalNalezny.Value * 3; }
                    }
                    // d1 minus one day is the last day of the previous month plus 1 ms. It is
                    // later than the contract start exactly when the contract began before the due
                    // month. In that case the start is the first of the due month; otherwise it is
                    // the contract start itself. For example, a contract starting on day 10 of the
                    // due month gives day 10.
                    DateTime d1 = new DateTime(rowWyplatySkladniki.rokNalezny.Value, mc, 1).AddMilliseconds(1.0);
                    if (d1.AddDays(-1.0) > KPKUPiC.DajObiekt(pTypUmowy, pNrEwid, pNrUmowyWyplaty).dataUmowyOd)
                        dataRozpNieob = new DateTime(rowWyplatySkladniki.rokNalezny.Value, mc, 1);
                    else
                        dataRozpNieob = KPKUPiC.DajObiekt(pTypUmowy, pNrEwid, pNrUmowyWyplaty).dataUmowyOd;
                    // The count starts from the accounting month's working time net of absence.
                    // When the start falls on day 1, DRN and GRN equal DRO and GRO.
                    dniGodzRoboczeNieobecnoscKoniec = dniGodzRoboczeN;
                    if (dataRozpNieob.Day > 1)
                    {
                        // When the start is after day 1, this adds the calendar days from the
                        // first of that month to the start date. It uses the calendar that
                        // KPJakiKalPrac gives for the paid contract on that date.
                        CntrlAbsencje cntAbs = new CntrlAbsencje(upr);

                        var aktKalPrac = cntAbs.KPJakiKalPrac(pNrEwid, pTypUmowy.ToString(), pNrUmowyWyplaty, dataRozpNieob);

                        System.Data.DataTable tWr = KPKalenDaty.DajWierszeZaOkres(aktKalPrac.Kalendarz, new DateTime(dataRozpNieob.Year, dataRozpNieob.Month, 1), dataRozpNieob);
                        for (int x1 = 0; x1 < tWr.Rows.Count; x1++)
                        {
                            if ((decimal)tWr.Rows[x1]["GodzNom"] != decimal.Zero) dniGodzRoboczeNieobecnoscKoniec.DniRobocze = dniGodzRoboczeNieobecnoscKoniec.DniRobocze + 1;
                            WymiarCzasuHMS liczWynik;
                            liczWynik = WymiarCzasuHMS.FromInfraSqlHM((decimal)tWr.Rows[x1]["GodzNom"]);
                            dniGodzRoboczeNieobecnoscKoniec.GodzinyRobocze = dniGodzRoboczeNieobecnoscKoniec.GodzinyRobocze.Dodaj(liczWynik);
                        }
                    }
                    // Find locates the symbol by key. Overwriting the value for each row lets
                    // KPOBLICZ_ALGORYTM see the figure for this component.
                    robSymbole.Rows[robSymbole.Rows.IndexOf(robSymbole.Rows.Find("DRN"))]["Wartosc"] = (decimal)dniGodzRoboczeNieobecnoscKoniec.DniRobocze;
                    robSymbole.Rows[robSymbole.Rows.IndexOf(robSymbole.Rows.Find("GRN"))]["Wartosc"] = dniGodzRoboczeNieobecnoscKoniec.GodzinyRobocze.DecimalHM;

                    // A row is recalculated only when its level is above pKolejnoscObliczStart and
                    // its origin is "19". Every other row keeps its stored values.
                    if (rowWyplatySkladniki.kolejnoscObliczania.Value > pKolejnoscObliczStart && rowWyplatySkladniki.pochodzenieEtap == "19")
                    {
                        // Przeliczenie algorytmem
                        KPOBLICZ_ALGORYTM(rowWyplatySkladniki, wyplataSystemWynagradzania, robSymbole, pDataWyplaty, robSkladniki, out wartLP, out wartWalLP, out wartBilLP);
                        rowWyplatySkladniki.wartoscLP = wartLP;
                        rowWyplatySkladniki.wartoscBilansowa = wartBilLP;
                        rowWyplatySkladniki.wartoscWalutyLP = wartWalLP;
                        // The origin becomes pTrybObliczen. A later call therefore recalculates
                        // this row again only if pTrybObliczen is "19".
                        rowWyplatySkladniki.pochodzenieEtap = pTrybObliczen;

                        // Writing into robSkladniki lets components at later levels, and
                        // KPOBLICZ_ALGORYTM, which receives the table, see the new values.
                        robSkladniki.Rows[x]["WartoscLP"] = rowWyplatySkladniki.wartoscLP;
                        robSkladniki.Rows[x]["WartoscBilansowa"] = rowWyplatySkladniki.wartoscBilansowa;
                        robSkladniki.Rows[x]["WartoscWalutyLP"] = rowWyplatySkladniki.wartoscWalutyLP;
                        robSkladniki.Rows[x]["PochodzenieEtap"] = rowWyplatySkladniki.pochodzenieEtap;
                    }

                    // Every row that reaches this point needs non-null WartoscLP, WartoscWalutyLP
                    // and WartoscBilansowa.
                    decimal wartosc = rowWyplatySkladniki.wartoscLP.Value;
                    decimal wartoscWaluta = rowWyplatySkladniki.wartoscWalutyLP.Value;
                    decimal wartoscBilansowa = rowWyplatySkladniki.wartoscBilansowa.Value;
                    // Obsługiwanie składnika
                    KPOBLICZ_Obsluga_Skladnika(rowWyplatySkladniki, pRejestr, pRok, pMiesiac, pNrListy, pNrEwid, kodKlucza,
                        wartosc, wartoscWaluta, wartoscBilansowa, rowWyplatySkladniki.idPozycjiLP.Value, robSumaKlucza,
                        robSkladniki, robSumaPotracen, wyplataSystemWynagradzania, out wartLPSuma);
                }
            }
            return wartLPSuma;
        }

        public void DopiszROBSymbole(DataTable pRobSymbole, string pSymbol, decimal pWartosc)
        {
            // Appends one symbol. With Symbol as the primary key, adding a symbol that is already
            // present is rejected by the table's constraint.
            DataRow w = pRobSymbole.NewRow();
            w["Symbol"] = pSymbol;
            w["Wartosc"] = pWartosc;
            pRobSymbole.Rows.Add(w);
        }

        /// <summary>
        /// Dawanie wartosci zmiennej
        /// </summary>
        /// <param name="pRobSymbole">bufor zmiennych</param>
        /// <param name="pSymbol">symbol zmiennej</param>
        /// <returns>wartosc zmiennej</returns>
        public decimal RobSymboleDajWartosc(DataTable pRobSymbole, string pSymbol)
        {
            decimal a;
            a = default(decimal);
            try
            {
                // An unknown symbol makes Find return null, IndexOf gives -1, and the indexer
                // throws. A null or non-decimal value fails the cast. Both cases end as 0, so a
                // stored 0 cannot be told apart from a missing symbol.
                a = (decimal)pRobSymbole.Rows[pRobSymbole.Rows.IndexOf(pRobSymbole.Rows.Find(pSymbol))]["Wartosc"];
            }
            catch
            {
                a = default(decimal);
            }
            return a;
        }

        /// <summary>
        /// Stawia wartosc zmiennej
        /// </summary>
        /// <param name="pRobSymbole">bufor zmiennych</param>
        /// <param name="pSymbol">symbol zmiennej</param>
        /// <param name="pWartosc">wartosc zmiennej</param>
        public void RobSymbolePodstawWartosc(DataTable pRobSymbole, string pSymbol, decimal pWartosc)
        {
            int x;
            try
            {
                // The try covers only the lookup. An unknown symbol gives -1 without an exception,
                // and the write below is outside the try, so the symbol should already be in the
                // table.
                x = pRobSymbole.Rows.IndexOf(pRobSymbole.Rows.Find(pSymbol));
            }
            catch
            {
                return;
            }
            pRobSymbole.Rows[x]["Wartosc"] = pWartosc;
        }
        #endregion
        #endregion
    }
}
