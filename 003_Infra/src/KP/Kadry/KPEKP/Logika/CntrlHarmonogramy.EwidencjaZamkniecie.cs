using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP.DostepDoDanych;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Wspolne.Logika;
using Infra.Obliczenia;
using Infra.Standardy;
using Infra.Testy;
using Infra.Typy;
using Infra.XInfra.Wspolne;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Wspolne.Model;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;
using Infra.KP.Dziedzinowa;

namespace Infra.KP.Kadry.KPEKP.Logika
{
    /// <summary>
    /// Logika biznesowa dla ekranów systemu KP w zakresie harmonogramów i ewidencji czasu pracy.
    /// </summary>
    public partial class CntrlHarmonogramy : ICntrlHarmonogramy
    {
        /// <summary>
        /// Zmienia wpis w ewidencji czasu pracy.
        /// </summary>
        /// <param name="kpCzPEwid">Wiersz z tabelki KPCzPEwid.</param>
        /// <exception cref="ArgumentException">Rzucany jak nie można zmienić wiersza w ewidencji czasu pracy.</exception>
        public void ZmienEwidencjeCzasuPracy(KPCzPEwid kpCzPEwid)
        {
            IDaneHarmonogramy d = IoC.DajObiekt<IDaneHarmonogramy>();
            PrzedzialCzasu okresPracy = new PrzedzialCzasu(kpCzPEwid.dataRozpPracy.Value.Add(WymiarCzasuHMS.FromInfraSqlHM(kpCzPEwid.godzRozpPracy.Value)),
                kpCzPEwid.dataZakPracy.Value.Add(WymiarCzasuHMS.FromInfraSqlHM(kpCzPEwid.godzZakPracy.Value)));
            UmowaIdentyfikator umowaId = new UmowaIdentyfikator(kpCzPEwid.nrEwid.Value, KPEnumParser.DajTypUmowy(kpCzPEwid.typUmowy.Value.ToString()), 
                kpCzPEwid.nrUmowy);

            RodzajGodzinPracyEnum rodzajGodzin = KPEnumParser.DajRodzajGodzinPracy(kpCzPEwid.rodzajGodzin.Value.ToString());
            // Only ordinary work entries must fit the planned shift. Other kinds of hours skip
            // this check but still go through the overlap test.
            if (rodzajGodzin == RodzajGodzinPracyEnum.Praca)
            {
                if (!CzyOkresPracyINrZmianyZgodnyZHarmLubKal(okresPracy, kpCzPEwid.nrZmiany.Value, kpCzPEwid.dataDD.Value, umowaId))
                {
                    throw new ArgumentException("Nie można zapisać zmiany w obiekcie ewidencji czasu pracy gdyż okres pracy lub nr zmiany nie jest zgodny z harmonogramem lub kalendarzem");
                }
            }

            // The entry's own lpZapisu is passed in so the entry is not reported as overlapping
            // with its own saved version.
            PrzedzialCzasu nalozenie = DajOkresNakladajasySieEwidencjiCzasuPracy(umowaId, okresPracy, kpCzPEwid.lpZapisu.Value);
            if (nalozenie != null)
            {
                throw new ArgumentException("Nie można zapisać zmiany w obiekcie ewidencji czasu pracy gdyż okres pracy nakłada się z czasem z istniejacego obiektu ewidencji czasu pracy: " + nalozenie);
            }
	    
            d.ZmienWierszEwidencjiCzasuPracy(kpCzPEwid);
        }

        /// <summary>
        /// Sprawdza czy podany okres pracy jest zgodny z harmonogramem lub kalendarzem.
        /// </summary>
        /// <param name="okresPracy">Okres czasu pracy.</param>
        /// <param name="nrZmiany">Nr zmiany.</param>
        /// <param name="data">Data na jaki ma nastapic sprawdzenie.</param>
        /// <param name="umowaId">Identyfikator umowy.</param>
        /// <returns>True - jak zgodny, False - w przeciwnym wypadku.</returns>
        public bool CzyOkresPracyINrZmianyZgodnyZHarmLubKal(PrzedzialCzasu okresPracy, char nrZmiany, DateTime data, UmowaIdentyfikator umowaId)
        {
            char nrZmianyZHarm;
            PrzedzialCzasu czasPracyHarm;
            DajGodzineRozpIZakPracyZHarmLubKal(data, umowaId, out nrZmianyZHarm, out czasPracyHarm);
            // The recorded period only has to fall within the planned one, so a shorter entry
            // passes, while any time outside the plan or a different shift number is rejected.
            return nrZmiany == nrZmianyZHarm && czasPracyHarm.Zawiera(okresPracy);
        }

        /// <summary>
        /// Zwraca wiersz z tabeli KPCzPEwid.
        /// </summary>
        /// <param name="umowaId">Identyfikator umowy.</param>
        /// <param name="lpZapisu">Lp zapisu.</param>
        /// <returns>Wiersz z tabeli KPCzPEwid.</returns>
        public KPCzPEwid DajWierszKPCzPEwid(UmowaIdentyfikator umowaId, int lpZapisu)
        {
            IDaneHarmonogramy d = IoC.DajObiekt<IDaneHarmonogramy>();
            return d.DajWierszKPCzPEwid(umowaId, lpZapisu);
        }

        /// <summary>
        /// Usuwa wpis w ewidencji czasu pracy.
        /// </summary>
        /// <param name="umowaId">Identyfikator umowy.</param>
        /// <param name="lpZapisu">Lp zapisu.</param>
        public void UsunEwidencjeCzasuPracy(UmowaIdentyfikator umowaId, int lpZapisu)
        {
            IDaneHarmonogramy d = IoC.DajObiekt<IDaneHarmonogramy>();
            d.UsunEwidencjeCzasuPracy(umowaId, lpZapisu);
        }

        /// <summary>
        /// Sprawdza czy podane dane ewidencji czasu pracy sa w okresie pracy wczesniejszym, jak jest - to zwraca ten okres.
        /// </summary>
        /// <param name="umowaId">Identyfikator umowy.</param>
        /// <param name="okresPracy">Okres pracy.</param>
        /// <param name="lpZapisuDoPominiecia">Lp zapisu ewiencji czasu pracy do pominiecia.</param>
        /// <returns>Okres czasu jaki nie pasuje z wczesniejszymi obiektami ewidencji czasu pracy.</returns>
        public PrzedzialCzasu DajOkresNakladajasySieEwidencjiCzasuPracy(UmowaIdentyfikator umowaId, PrzedzialCzasu okresPracy, int? lpZapisuDoPominiecia)
        {
            IDaneHarmonogramy d = IoC.DajObiekt<IDaneHarmonogramy>();
            return d.DajOkresNakladajasySieEwidencjiCzasuPracy(umowaId, okresPracy, lpZapisuDoPominiecia);
        }

        /// <summary>
        /// Zwraca godzine rozpoczecia i zakonczenia pracy z harmonogramu lub kalendarza.
        /// </summary>
        /// <param name="data">Data na jaki ma zostac co zwrocone.</param>
        /// <param name="umowaId">Identyfiaktor umowy.</param>
        /// <param name="nrZmiany">Zwraca Nr zmiany.</param>
        /// <param name="czasPracy">Zwraca czas pracy od kiedy do kiedy.</param>
        public void DajGodzineRozpIZakPracyZHarmLubKal(DateTime data, UmowaIdentyfikator umowaId, out char nrZmiany, out PrzedzialCzasu czasPracy)
        {
            IDaneHarmonogramy d = IoC.DajObiekt<IDaneHarmonogramy>();
            ICntrlAbsencje k = IoC.DajObiekt<ICntrlAbsencje>();
            DniGodzRobocze dniGodzRobocze;
            // The check fails when there is neither a schedule nor a calendar for the day. In that
            // case the calendar record below is not looked up.
            if (!k.KPKalCzasRob(data, data, umowaId, out dniGodzRobocze))
            {
                throw new InvalidOperationException("Nie można wyliczyć godziny rozpoczęcia i zakończenia pracy na dzień, gdyż brak harmonogramu lub kalendarza dla umowy na dany dzień.");
            }

            DSAbsencje.KPKHPRow kphp = k.KPJakiKalPrac(umowaId.NrEwid, umowaId.TypUmowy.DajKod(), umowaId.NrUmowy, data);
            KPKalenNorOkres kalendarzNorma = d.DajKPKalenNorOkresNaDzien(kphp.Kalendarz, data);
            DajGodzineRozpIZakPracyZHarmLubKal(data, umowaId, dniGodzRobocze, kalendarzNorma, out nrZmiany, out czasPracy);
        }

        /// <summary>
        /// Zwraca godzine rozpoczecia i zakonczenia pracy z harmonogramu lub kalendarza.
        /// </summary>
        /// <param name="data">Data na jaki ma zostac co zwrocone.</param>
        /// <param name="umowaId">Identyfiaktor umowy.</param>
        /// <param name="dniGodzRobocze">Dniowka na daną datę.</param>
        /// <param name="kalendarzNorma">Kalendarz na dany okres.</param>
        /// <param name="nrZmiany">Zwraca Nr zmiany.</param>
        /// <param name="czasPracy">Zwraca czas pracy od kiedy do kiedy.</param>
        public void DajGodzineRozpIZakPracyZHarmLubKal(DateTime data, UmowaIdentyfikator umowaId, DniGodzRobocze dniGodzRobocze, KPKalenNorOkres kalendarzNorma, out char nrZmiany, out PrzedzialCzasu czasPracy)
        {
            IDaneHarmonogramy d = IoC.DajObiekt<IDaneHarmonogramy>();

            WymiarCzasuHMS godzRozpPracyWHarm, godzZakPracyWHarm, godzPrzerwy;
            DateTime dataZakPracy;
            KPHarmCzP harm = d.DajHarmonogramDlaDnia(umowaId, data);
            // Jak jest harmonogram na dany dzień to bierzemy z niego, w przeciwnym wypadku z kalendarza.
            if (harm != null)
            {
                nrZmiany = harm.planNrZmiany.Value;
                godzRozpPracyWHarm = new WymiarCzasuHMS(harm.planRozpPracy.Value);
                godzPrzerwy = WymiarCzasuHMS.FromInfraSqlHM(harm.planGodzPrzerwy.Value);
                // With a schedule, the end time is start + working hours + break. For example,
                // 07:00 + 8:00 + 0:30 gives 15:30.
                godzZakPracyWHarm = WymiarCzasuHMS.FromDecimalHM(godzRozpPracyWHarm.DecimalHM + dniGodzRobocze.GodzinyRobocze.DecimalHM + godzPrzerwy.DecimalHM);
            }
            else
            {
                // A calendar with no defined first-shift start has no fallback, and then the day
                // cannot be resolved at all.
                if (kalendarzNorma.gRoz1Zm == XKPConst.DataZerowa)
                    throw new InvalidOperationException("Dla dnia: " + data.ToShortDateString() + " brak zdefiniowanej godziny rozpoczęcia pierwszej zmiany w kalendarzu oraz brak harmonogramu na ten dzień.");

                // Without a schedule, the day is always treated as shift '1'.
                nrZmiany = '1';
                godzRozpPracyWHarm = new WymiarCzasuHMS(kalendarzNorma.gRoz1Zm);
                godzPrzerwy = WymiarCzasuHMS.FromInfraSqlHM(kalendarzNorma.ilGodzPrzerw);
                // With a calendar, the end time is also start + working hours + break.
                godzZakPracyWHarm = WymiarCzasuHMS.FromDecimalHM(godzRozpPracyWHarm.DecimalHM + dniGodzRobocze.GodzinyRobocze.DecimalHM + godzPrzerwy.DecimalHM);
            }

            // Jak zakończenie pracy wypada poza dniem, to przesuwamy datę zakończenia
            if (godzZakPracyWHarm.DecimalHM >= 24)
            {
                dataZakPracy = data.AddDays(1);
                godzZakPracyWHarm = WymiarCzasuHMS.FromDecimalHM(godzZakPracyWHarm.DecimalHM - 24);
            }
            else if (godzZakPracyWHarm.DecimalHM < 0)
            {
                dataZakPracy = data.AddDays(-1);
                godzZakPracyWHarm = WymiarCzasuHMS.FromDecimalHM(godzZakPracyWHarm.DecimalHM + 24);
            }
            else
                dataZakPracy = data;

            // The hour parts are normalized only after the day has been shifted, so the ±24
            // adjustment above works on unnormalized decimal hours.
            godzRozpPracyWHarm.NormalizujCzas();
            godzZakPracyWHarm.NormalizujCzas();
            czasPracy = new PrzedzialCzasu(data.Date.Add(godzRozpPracyWHarm), dataZakPracy.Date.Add(godzZakPracyWHarm));
        }

        /// <summary>
        /// Oblicza normę oraz bilansy czasu pracy za okres rozliczeniowy.
        /// </summary>
        /// <param name="umowaId">Identyfikator jednego konta ewidencyjnego.</param>
        /// <param name="podstDodat">Podstawa dodatkowa.</param>
        /// <param name="nrKal">Nr kalendarza pracy.</param>
        /// <param name="okresR">Okres rozliczeniowy.</param>
        /// <param name="przedzialOkresR">Okres z przedzialem daty.</param>
        public void KPEKP_KPRACY_Wylicz_BZOR(UmowaIdentyfikator umowaId, TypUmowyOPraceEnum podstDodat, short nrKal, short okresR, PrzedzialCzasu przedzialOkresR)
        {
            IDaneHarmonogramy d = IoC.DajObiekt<IDaneHarmonogramy>();

            // The year and month of the balance row come from the end of the settlement period, so
            // a period that spans a year end is recorded under its closing month.
            DateTime okresOd = przedzialOkresR.DataDo.Value;
            RokMiesiac rokMies = new RokMiesiac { Rok = (short)okresOd.Year, Miesiac = (short)okresOd.Month };

            DaneOkresuR daneOkresuR = DajDaneOkresuR(przedzialOkresR);
            
            WymiarCzasuHMS nt, bzor, odbCzasGraf;
            d.DajSumeGodzinPracyOkresBilansCzP(umowaId, rokMies.Rok, podstDodat, okresR, nrKal, out nt, out odbCzasGraf, out bzor);

            // Weekly-norm hours beyond the settlement-period norm, never negative: the result is
            // max(0, nt - WymiarReszty - WymiarOkresR). With nt = 180, WymiarReszty = 16 and
            // WymiarOkresR = 160, this gives 4; any nt at or below 176 gives 0.
            WymiarCzasuHMS godzODdodNT = WymiarCzasuHMS.FromDecimalHM(Math.Max(0, -(daneOkresuR.WymiarOkresR - (nt - daneOkresuR.WymiarReszty)).DecimalHM));
            // BZOR is the recorded total minus the time taken off according to the schedule.
            WymiarCzasuHMS nbzor = WymiarCzasuHMS.FromDecimalHM(nt.DecimalHM - odbCzasGraf.DecimalHM);

            KPCzPBilans ezpBilans = d.DajWierszKPCzPBilans(umowaId, rokMies, podstDodat, okresR, nrKal);
            
            ezpBilans.godzBZOR = nbzor.InfraSqlHM;
            ezpBilans.godzBZORNT = godzODdodNT.InfraSqlHM;

            d.ZmienWierszKPCzPBilans(ezpBilans);
        }

        /// <summary>
        /// Pobiera  <see cref="DaneOkresuR"/> na podstawie okresu R, numery kalendarza oraz rok.
        /// </summary>
        /// <param name="okresR">Okres R.</param>
        /// <param name="nrKal">Numery kalendarza.</param>
        /// <param name="rok">Rok.</param>
        /// <returns>Dane okresu <see cref="DaneOkresuR"/>.</returns>
        public DaneOkresuR DajDaneOkresuR(int okresR, int nrKal, int rok)
        {
            IDaneHarmonogramy d = IoC.DajObiekt<IDaneHarmonogramy>();
            PrzedzialCzasu przedzialOkresR = d.DajPoczatekIKoniecOkresuR(rok, nrKal, okresR);
            DaneOkresuR dor = DajDaneOkresuR(przedzialOkresR);
            // The overload below sets OkresR to 0, so only this path fills in the real period
            // number.
            dor.OkresR = okresR;

            return dor;
        }

        /// <summary>
        /// Pobiera <see cref="DaneOkresuR"/> na podstawie okresu.
        /// </summary>
        /// <param name="przedzialOkresR">Przedział czasu.</param>
        /// <returns>Dane okresu <see cref="DaneOkresuR"/>.</returns>
        public DaneOkresuR DajDaneOkresuR(PrzedzialCzasu przedzialOkresR)
        {
            DaneOkresuR dor = new DaneOkresuR();
            dor.OkresR = 0;
            dor.Rok = przedzialOkresR.DataOd.Value.Year;

            dor.OkresCzasu = przedzialOkresR;
            // Adding one day makes both ends count, so 1st to 31st gives 31 days and a period of a
            // single day gives 1.
            dor.IleDniOkresR = (int)przedzialOkresR.WyliczDlugosc().TotalDays + 1; // wliczamy także dzień końcowy
            dor.IleTygodniOkresR = dor.IleDniOkresR / 7;

            // Full weeks are worth 40 hours each, so a 31-day period has 4 full weeks and a base
            // norm of 160 hours before holiday deductions.
            decimal wymiarOkresRDecimalHM = dor.IleTygodniOkresR * 40;
            decimal wymiarReszty;

            // Only the days after the last full week count toward the remainder. For a 31-day
            // period that starts on a Monday, the remainder covers days 29 to 31 (Monday to
            // Wednesday) and gives 24 hours.
            DateTime pocz = przedzialOkresR.DataOd.Value.AddDays(dor.IleTygodniOkresR * 7);
            
            wymiarReszty = 0;
            for (var d = pocz; d <= przedzialOkresR.DataDo.Value; d = d.AddDays(1))
            {
                DayOfWeek dd = d.DayOfWeek;
                if (dd != DayOfWeek.Saturday && dd != DayOfWeek.Sunday)
                    wymiarReszty += 8;
            }

            // Holidays that lower the norm are deducted only under the calendar method, at 8 hours
            // each, and only from the full-week norm. The remainder hours are never reduced by
            // them.
            if (ParametryKP.GFMetodaNT == WyliczanieNormyTygodniowejEnum.FCalend)
            {
                IDaneHarmonogramy d = IoC.DajObiekt<IDaneHarmonogramy>();
                int iloscSwiatObnDzienne = d.DajLiczbeSwiatObnizajacychWymiar(przedzialOkresR.DataOd.Value, przedzialOkresR.DataDo.Value);
                wymiarOkresRDecimalHM -= iloscSwiatObnDzienne * 8;
            }

            dor.WymiarOkresR = WymiarCzasuHMS.FromDecimalHM(wymiarOkresRDecimalHM);
            dor.WymiarReszty = WymiarCzasuHMS.FromDecimalHM(wymiarReszty);

            return dor;
        }

        /// <summary>
        /// Zamyka ewidencję czasu pracy i przelicza normę.
        /// </summary>
        /// <param name="dt">Lista osób do wyliczenia.</param>
        /// <param name="rokMiesiac">Aktualne Rok i Miesiąc.</param>
        /// <param name="symulacja">Czy symulacja.</param>
        /// <param name="reporter">Rapotrujemy postęp.</param>
        public void KPEKP_CZEWID_Zamknij_ALG(DSHarmonogramy.KPCzEwidZamknijDataTable dt, RokMiesiac rokMiesiac, bool symulacja, IRaportPostepu reporter)
        {
            IDaneHarmonogramy d = IoC.DajObiekt<IDaneHarmonogramy>();
            ICntrlAbsencje ca = IoC.DajObiekt<ICntrlAbsencje>();
            ICntrlHarmonogramy charm = IoC.DajObiekt<ICntrlHarmonogramy>();
            Dictionary<int, DSXKOPNazwiskoImiona.XKOPRow> dicNazwiskoImie = new Dictionary<int, DSXKOPNazwiskoImiona.XKOPRow>();

            Pomocnicze.RaportPoczatekPracy(reporter, dt.Count);

            IOrderedEnumerable<DSHarmonogramy.KPCzEwidZamknijRow> dte = (from umowaRow in dt.Cast<DSHarmonogramy.KPCzEwidZamknijRow>()
                                                                    orderby umowaRow.NrEwid, umowaRow.TypUmowy, umowaRow.DataUmowyOd
                                                                    select umowaRow);
            // The three elements start as nulls, so the first row never matches and always
            // triggers the deletion.
            object[] lastAkceptacjaElementPrzetworzony = new object[3];

            // All rows are processed in one transaction. It is committed only if the loop
            // finishes, and is rolled back on cancellation or on any exception. It is closed here
            // only when this call opened it, so an outer caller's transaction is left to that
            // caller.
            bool tranRozp = d.OtworzTransakcje();
            bool transWykOK = false;

            try
            {
                foreach (DSHarmonogramy.KPCzEwidZamknijRow umowaRow in dte)
                {
                    // Names are fetched only when progress is reported, and they are cached per
                    // NrEwid so that several contracts of one person cost one lookup.
                    if (reporter != null)
                    {
                        if (!dicNazwiskoImie.ContainsKey(umowaRow.NrEwid))
                        {
                            DSXKOPNazwiskoImiona osoby = IoC.DajObiekt<ICntrlKPWspolne>().DajNazwiskoImionaOsob(XKPConst.SymbolXNagObEw, new int[] { umowaRow.NrEwid });
                            dicNazwiskoImie.Add(umowaRow.NrEwid, osoby.XKOP[0]);
                        }

                        DSXKOPNazwiskoImiona.XKOPRow osoba = dicNazwiskoImie[umowaRow.NrEwid];
                        Pomocnicze.RaportujWiadomosc(reporter, string.Format("Obliczam: {0} {1}", osoba.Nazwisko, osoba.Imie1).TrimEnd());
                    }

                    UmowaIdentyfikator umowa = new UmowaIdentyfikator(umowaRow.NrEwid, KPEnumParser.DajTypUmowy(umowaRow.TypUmowy), umowaRow.NrUmowy);

                    object[] elementPrzetwarzany = new object[3] { umowaRow.NrEwid, umowaRow.TypUmowy, umowaRow.DataUmowyOd };
                    // Rows are sorted by NrEwid, TypUmowy and DataUmowyOd, so rows with the same
                    // key follow one another. Unclosed balances are deleted only when that key
                    // first appears, and the rows of one contract then add their balances without
                    // wiping each other's. If the ordering is removed, balances written earlier in
                    // this run would be deleted.
                    if (!Enumerable.SequenceEqual(lastAkceptacjaElementPrzetworzony, elementPrzetwarzany))
                    {
                        lastAkceptacjaElementPrzetworzony = elementPrzetwarzany; // usuwanie z poprzedniego
                        d.UsunWierszeKPCzPBilansNiezamkniete(umowa, rokMiesiac, KPEnumParser.DajTypUmowyOPrace(umowaRow.PodstDodat));
                    }

                    // Wyliczamy w rozbiciu na okresy rozliczeniowe, zazębiajace się ZACZĘTE ale nie zakończone w miesiącu
                    short okRBegin = d.DajOkresRDlaDaty(rokMiesiac.PoczatekMiesiaca, umowaRow.NrKal);
                    short okREnd = d.DajOkresRDlaDaty(rokMiesiac.KoniecMiesiaca, umowaRow.NrKal);
                    for (short okr = okRBegin; okr <= okREnd; okr++)
                    {
                        PrzedzialCzasu okRPrzedzialCzasu = d.DajPoczatekIKoniecOkresuR(rokMiesiac.Rok, umowaRow.NrKal, okr);

                        DateTime dataOd = rokMiesiac.PoczatekMiesiaca;
                        DateTime dataDo = rokMiesiac.KoniecMiesiaca;

                        // umowa rozpoczęta w trakcie miesiąca
                        if (dataDo >= umowaRow.DataUmowyOd && dataOd < umowaRow.DataUmowyOd)
                            dataOd = umowaRow.DataUmowyOd;

                        // umowa zakończona w trakcie miesiąca
                        if (!umowaRow.IsDataZakonczNull() && dataOd < umowaRow.DataZakoncz && dataDo > umowaRow.DataZakoncz)
                            dataDo = umowaRow.DataZakoncz;

                        // The range is clipped again to the settlement period, so a period that
                        // only partly overlaps the month gets only the days they share.
                        dataDo = Math2.Min(dataDo, okRPrzedzialCzasu.DataDo.Value);
                        dataOd = Math2.Max(dataOd, okRPrzedzialCzasu.DataOd.Value);


                        PrzedzialCzasu przedzialCzasu = new PrzedzialCzasu(dataOd, dataDo);

                        // Pobieramy potrzebne dane potrzebne do obliczenia normy i bilansu
                        // przelicza kalendarz
                        DniGodzRobocze nalezneGodz;
                        ca.KPKalCzasRob(dataOd, dataDo, umowaRow.NrEwid, umowaRow.TypUmowy, umowaRow.NrUmowy, out nalezneGodz);
                        // przelicza harmonogram
                        charm.KPEKP_CZEWID_Generuj(umowa, dataOd, dataDo, null, null);

                        WymiarCzasuHMS czasPracyPrzelMiesPrzel0 = d.DajSumeCzasPracyZEwidencjiDlaRodzGodzPrzel1(umowa, przedzialCzasu, RodzajGodzinPracyEnum.Przelicz);
                        WymiarCzasuHMS czasPracyPrzelMiesPrzel1 = d.DajSumeCzasPracyZEwidencjiDlaRodzGodzPrzelNie1(umowa, przedzialCzasu, RodzajGodzinPracyEnum.Przelicz);
                        WymiarCzasuHMS czasPracyPrzelPrzel1MN15 = d.DajSumeIloczynCzasPracyPrzelZEwidencjiDlaRodzGodz(umowa, przedzialCzasu, RodzajGodzinPracyEnum.Przelicz);

                        WymiarCzasuHMS czasPracyGodDod = d.DajSumeCzasPracyZEwidencjiDlaRodzGodz(umowa, przedzialCzasu, RodzajGodzinPracyEnum.Dodatkowa);

                        WymiarCzasuHMS czasPracyRzeczWyk = d.DajSumeCzasPracyZEwidencjiDlaRodzGodz(umowa, przedzialCzasu, RodzajGodzinPracyEnum.Praca);

                        // za absencje
                        DSHarmonogramy.AbsencjeDataTable absencje = new DSHarmonogramy().Absencje;
                        d.DajAbsencjeWOkresieOTypieNieNiNieGW(absencje, umowa, przedzialCzasu);
                        var absencjeEmp = (WyliczGodzinyAbsencji(absencje, przedzialCzasu, umowa)).DecimalHM;

                        // The table is reused, so it must be cleared before it is refilled with GW
                        // absences. Otherwise GW hours would also include the other absences.
                        absencje.Clear();
                        d.DajAbsencjeWOkresieOTypieGW(absencje, umowa, przedzialCzasu);
                        var absencjeGW = WyliczGodzinyAbsencji(absencje, przedzialCzasu, umowa).DecimalHM;
                        // end absencje


                        KPCzPBilans ezpBilans = new KPCzPBilans(umowaRow.NrEwid, rokMiesiac.Rok, rokMiesiac.Miesiac, umowaRow.PodstDodat[0], umowaRow.TypUmowy[0], umowaRow.NrUmowy, okr, umowaRow.NrKal, dataOd, dataDo, //kluczowe
                                                    0, 0, 0, // odbCzasGraf, odbCzasOdm, odbCzasRazem
                                                    !symulacja,
                                                    nalezneGodz.GodzinyRobocze.InfraSqlHM, czasPracyGodDod.InfraSqlHM,
                                                    WymiarCzasuHMS.FromDecimalHM(absencjeEmp).InfraSqlHM, czasPracyPrzelMiesPrzel0.InfraSqlHM, czasPracyPrzelMiesPrzel1.InfraSqlHM,
                                                    czasPracyPrzelPrzel1MN15.InfraSqlHM, czasPracyRzeczWyk.InfraSqlHM, WymiarCzasuHMS.FromDecimalHM(absencjeGW).InfraSqlHM, upr.Login, System.DateTime.Now);
                        d.DopiszBilansCzasuPracy(ezpBilans);

                        // The BZOR balance is computed only for a settlement period that is
                        // already complete. That is every period before the last one overlapping
                        // the month, plus the last one when it ends on the month's final day. A
                        // period still open past this month is left without a BZOR until the month
                        // that closes it.
                        if (okr != okREnd || rokMiesiac.KoniecMiesiaca == okRPrzedzialCzasu.DataDo.Value)
                            charm.KPEKP_KPRACY_Wylicz_BZOR(umowa, KPEnumParser.DajTypUmowyOPrace(umowaRow.PodstDodat), umowaRow.NrKal, okr, okRPrzedzialCzasu);

                        Pomocnicze.SprawdzAnuluj(reporter);
                    }

                    Pomocnicze.RaportujPostepu(reporter);
                }

                transWykOK = true;
            }
            catch (AnulujException)
            {
                // Cancellation is caught and reported through the reporter. Because transWykOK
                // stays false, nothing from this run is saved. This branch needs a non-null
                // reporter, since SprawdzAnuluj receives the same reporter.
                reporter.AnulowaniePrzetworzone = true;
            }
            finally
            {
                if (tranRozp)
                    d.ZamknijTransakcje(transWykOK);
            }

            Pomocnicze.RaportKoniecPracy(reporter);
        }

        /// <summary>
        /// Wylicza sumę godzin absencji w okresie rozliczeniowym.
        /// </summary>
        /// <param name="dtAbsencje">Absencje.</param>
        /// <param name="czasOkresuR">Okres.</param>
        /// <param name="umowaId">Umowa.</param>
        /// <returns>Suma godzin absencji.</returns>
        private WymiarCzasuHMS WyliczGodzinyAbsencji(DSHarmonogramy.AbsencjeDataTable dtAbsencje, PrzedzialCzasu czasOkresuR, UmowaIdentyfikator umowaId)
        {
            ICntrlAbsencje ca = IoC.DajObiekt<ICntrlAbsencje>();
            decimal suma = 0;
            foreach (DSHarmonogramy.AbsencjeRow absencjeRow in dtAbsencje)
            {
                if (absencjeRow.Godzinowa)
                {
                    decimal gr = new WymiarCzasuHMS(absencjeRow.GodzRozpocz).DecimalHM;
                    decimal gz = new WymiarCzasuHMS(absencjeRow.GodzZakoncz).DecimalHM;
                    // An hourly absence that crosses midnight, such as 22:00 to 06:00, is counted
                    // as 8 hours. Equal start and end times give 0.
                    if (gz < gr)
                        gz += 24;

                    suma += gz - gr;
                }
                else
                {
                    // przycinanie czasu na w ramki roliczeniowe w umowie
                    var przedzialCzasu = new PrzedzialCzasu(absencjeRow.DataOd, absencjeRow.DataDo);
                    // A day-based absence is clipped to the period, and its hours are then taken
                    // as the working hours the calendar gives for that part.
                    przedzialCzasu = czasOkresuR.CzescWspolna(przedzialCzasu);

                    DniGodzRobocze nalezneGodz;
                    ca.KPKalCzasRob(przedzialCzasu.DataOd.Value, przedzialCzasu.DataDo.Value, umowaId, out nalezneGodz);
                    suma += nalezneGodz.GodzinyRobocze.DecimalHM;
                }
            }

            return WymiarCzasuHMS.FromDecimalHM(suma);
        }

        /// <summary>
        /// Wyznacza osoby które mają być liczone.
        /// </summary>
        /// <param name="dt">KPCzEwidZamknij.</param>
        /// <param name="umowaId">Identyfikator umowy.</param>
        /// <param name="miesiac">Rok-Miesiąc.</param>
        public void DajOsobeDoZamknieciaKartyPracy(DSHarmonogramy.KPCzEwidZamknijDataTable dt, UmowaIdentyfikator umowaId, RokMiesiac miesiac)
        {
            IDaneHarmonogramy d = IoC.DajObiekt<IDaneHarmonogramy>();

            d.DajOsobeDoZamknieciaKartyPracy(dt, umowaId, miesiac);
        }
    }
}
