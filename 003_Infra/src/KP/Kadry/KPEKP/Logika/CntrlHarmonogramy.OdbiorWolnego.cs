/*
 * Grants time off in lieu of overtime recorded in a working-time record row (KPCzPEwid), and also
 * splits such rows, cancels granted time off and prepares overview data. KPCZPOdbiorWolnego checks
 * the multiplier and the amount against the row's remaining overtime and the target day's working
 * hours. It then spreads the hours over existing GW-symbol absences on that day, largest free
 * capacity first, and places any remainder as new hourly absences in gaps of the working interval.
 * Each piece is linked through KPCzPAbsSkojarz and the day's record is regenerated. OdwolajWolne
 * undoes this: it removes the link, removes the absence once nothing links to it, and resets the
 * multiplier. Services come from Testy.IoC on every call, and writing methods run inside a
 * transaction that they close only if they opened it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Dziedzinowa;

using Infra.KP.Kadry.KPEKP.DostepDoDanych;
using Infra.KP.Kadry.KPEKP.Model;

namespace Infra.KP.Kadry.KPEKP.Logika
{
    public partial class CntrlHarmonogramy : ICntrlHarmonogramy
    {
        /// <summary>
        /// Wrzuca godziny do KPCzPOdbiorWolnego i KPCzPAbsencji, wolne udzielane tu i tylko tu
        /// </summary>
        /// <param name="czasWolny">Ilość czasu do odebrania</param>
        /// <param name="dataOdbioru">Data, w której odbieramy wolne</param>
        /// <param name="czEwid">Wiersz ewidencji czasu pracy z godzinami nadliczbowymi, za które udzielamy wolnego</param>
        /// <param name="decyzjaPracodawcy">TRUE gdy decyzja pracodawcy i przelicznik 1 lub 1,5, FALSE gdy decyzja pracownika i przelicznik 1</param>
        public WymiarCzasuHMS KPCZPOdbiorWolnego(
            WymiarCzasuHMS czasWolny,
            DateTime dataOdbioru,
            KPCzPEwid czEwid,
            decimal przelicznik,
            bool decyzjaPracodawcy)
        {
            // Only czEwid is checked explicitly; its nullable fields read through .Value later
            // throw InvalidOperationException if empty.
            if (czEwid == null)
            {
                throw new ArgumentNullException("Parametr czEwid nie moze być pusty.z");
            }
            // Services are resolved on each call, so this method holds no state between calls.
            IDaneHarmonogramy bazaDanych = Testy.IoC.DajObiekt<IDaneHarmonogramy>();

            ICntrlAbsencje cntrl = Testy.IoC.DajObiekt<ICntrlAbsencje>();
            ICntrlHarmonogramy cntrlHarmon = Testy.IoC.DajObiekt<ICntrlHarmonogramy>();
            Kadry.KPZATR.Logika.ICntrlZatrudnienie cntrlZatr = Testy.IoC.DajObiekt<Kadry.KPZATR.Logika.ICntrlZatrudnienie>();

            // Keeps the requested amount, because czasWolny is decremented below and the
            // comparison before the record update needs the original.
            WymiarCzasuHMS czasWolnyDoOdebrania = czasWolny;

            // The overtime row's own contract; links and already-given sums are booked against it,
            // while absences use umowaIdOdbior, which may be a different contract valid on the
            // receiving day.
            UmowaIdentyfikator umowaId = new UmowaIdentyfikator(czEwid.nrEwid.Value, KPEnumParser.DajTypUmowy(czEwid.typUmowy.Value.ToString()), czEwid.nrUmowy);

            //w jakiej umowie od dziś status?
            UmowaIdentyfikator umowaIdOdbior = cntrlZatr.DajUmoweWaznaNaDzien(umowaId, dataOdbioru);

            DniGodzRobocze dGodzRobDnia;
            // Fails before any write if the calendar has no data for the receiving day.
            if (!cntrl.KPKalCzasRob(dataOdbioru, dataOdbioru, umowaIdOdbior, out dGodzRobDnia))
            {
                throw new InvalidOperationException("Brak danych o czasie pracy w dniu odbioru (" + dataOdbioru.ToShortDateString() + ")");
            }

            // The day's working hours cap how much can be taken on that day.
            decimal dGodzRoboczeWDniuOdbioru = dGodzRobDnia.GodzinyRobocze.DecimalHM;

            SymbolOpis[] skladniki = cntrlHarmon.DajSkladnikiPlac(TypySkladnikowPlac.SlownikA.GodzinyWolne);
            if (skladniki == null || skladniki.Length == 0)
            {
                throw new InvalidOperationException("Nie można odebrać wolnego, gdyż nie wprowadzono odpowiedniego składnika płac (słownik składnika: A - absencje, typ składnika: GW - godziny wolne)");
            }
            // Only the first returned symbol is used for both matching existing absences and
            // creating new ones.
            string symbolGodzinyWolne = skladniki.First().Symbol;

            char dzienPracuj;
            Typy.PrzedzialCzasu przedzGodzin;//w tych godzinach moze byc ta absencja
            // przedzGodzin is the working interval from the schedule or calendar, later reduced by
            // hourly absences to find free slots.
            cntrlHarmon.DajGodzineRozpIZakPracyZHarmLubKal(dataOdbioru, umowaIdOdbior, out dzienPracuj, out przedzGodzin);

            // Employer decision allows 1 or 1.5; employee decision allows only 1.
            if (decyzjaPracodawcy && przelicznik != 1 && przelicznik != 1.5M)
            {
                throw new ArgumentException("Przelicznik musi mieć wartość 1 lub 1,5 gdy decyzja pracodawcy");
            }
            if (!decyzjaPracodawcy && przelicznik != 1)
            {
                throw new ArgumentException("Przelicznik musi mieć wartość 1 gdy decyzja pracownika");
            }
            // A row's multiplier can only stay or rise: a row already taken at 1.5 rejects 1,
            // while 1 then 1.5 is allowed.
            if (przelicznik < czEwid.przelicznikCzasuWolnego.Value)
            {
                throw new ArgumentException("Przelicznik wolnego nie może wynosić " + przelicznik.ToString() + " gdyż dla danego dnia z ewidencji czasu pracy wybrano już wolne z przelicznikiem " + czEwid.przelicznikCzasuWolnego.Value.ToString());
            }
            // A non-working day gives a zero cap, so it is rejected here rather than granting
            // nothing silently.
            if (dGodzRoboczeWDniuOdbioru == 0)
            {
                throw new ArgumentException("W dniu odbioru " + dataOdbioru.ToShortDateString() + " ilość godzin roboczych wynosi 0.");
            }
            // Remaining entitlement is overtime times multiplier minus what was already given;
            // e.g. 4h at 1.5 gives 6h, minus 2h given leaves 4h.
            decimal godzNadlDlaOgWlaPozostale = WymiarCzasuHMS.FromInfraSqlHM(czEwid.czasPracy.Value).DecimalHM * przelicznik -
                bazaDanych.DajSumeOddanegoCzasuWolnego(umowaId, czEwid.lpZapisu.Value).DecimalHM;

            // Example: an 8h working day and 4h remaining give a 4h cap.
            decimal maxOdbierane = Math.Min(dGodzRoboczeWDniuOdbioru, godzNadlDlaOgWlaPozostale);

            // Only an excess is rejected; a smaller request passes and is granted as asked. Both
            // values are rounded to four places first, so with an 8h cap a request of 8.005 passes
            // and 8.01 fails.
            if (Math.Round(czasWolny.DecimalHM, 4, MidpointRounding.AwayFromZero) -
                Math.Round(maxOdbierane, 4, MidpointRounding.AwayFromZero) > 0.0083M)
            //czyli jak ilosc godzin, ktora chca odebrac, rozni sie o wiecej niz 30 sekund od ilosci ktora odbierzemy
            {
                throw new ArgumentOutOfRangeException("Nie można odebrać wolnego w ilości " + czasWolny.ToString() + ". Dopuszczalna liczba godzin wynosi " + WymiarCzasuHMS.FromDecimalHM(maxOdbierane).ToString());
            }

            // The flag tells whether this call opened the transaction, and with it whether this
            // call must close it.
            bool otwarl = bazaDanych.OtworzTransakcje();
            // Set to true only after every step succeeds, so an exception makes the finally block
            // close with false.
            bool czyPowodzenie = false;

            try
            {
                // Existing absences with the GW symbol on the receiving day are reused before
                // anything new is created.
                KPAbsenc[] absencje = cntrl.DajAbsencjeNaDzienOKodzie(umowaIdOdbior, dataOdbioru, symbolGodzinyWolne);

                // Free capacity is the absence's hours (own hours if hourly, the day's hours if
                // daily), capped at the day's hours, minus hours already settled against it. E.g.
                // a 3h hourly absence with 1h settled has 2h free. The orderby buffers the whole
                // source, so all sums are read before the loop writes any link.
                var absRozliczone = from abs in absencje
                                    //wyliczenie godzin rozliczonych z danej absencji
                                    let dRozliczone = bazaDanych.DajSumeRozliczonegoCzasuWolnego(umowaIdOdbior.NrEwid, umowaIdOdbior.TypUmowy, abs.nrAbsencji.Value).DecimalHM
                                    //wyliczenie godzin roboczych danego dnia
                                    let dGodzRobocze = abs.godzinowa.Value ? WymiarCzasuHMS.FromInfraSqlHM(abs.godzRobocze.Value).DecimalHM : dGodzRoboczeWDniuOdbioru
                                    let dGodzWolne = Math.Min(dGodzRobocze, dGodzRoboczeWDniuOdbioru) - dRozliczone
                                    where dGodzWolne > 0
                                    orderby dGodzWolne descending
                                    select new { Absencja = abs, DGodzWolne = dGodzWolne };

                foreach (var item in absRozliczone)
                {
                    if (czasWolny <= WymiarCzasuHMS.Zero)
                    {
                        break;
                    }
                    // Takes the smaller of what is left and the absence's free capacity; e.g. 5h
                    // requested over absences with 4h and 2h free gives 4h, then 1h.
                    WymiarCzasuHMS dOdebrane = WymiarCzasuHMS.FromDecimalHM(Math.Min(czasWolny.DecimalHM, item.DGodzWolne));
                    KPCzPAbsSkojarz(
                    umowaId,
                    czEwid.lpZapisu.Value,
                    item.Absencja.nrAbsencji.Value,
                    umowaIdOdbior.NrUmowy,
                    dataOdbioru,
                    dOdebrane,
                    decyzjaPracodawcy);
                    // What remains after this absence goes to the next one or to the new-absence
                    // step.
                    czasWolny = czasWolny - dOdebrane;
                }

                //ZAMIATANIE RESZTEK CZASU WOLNEGO
                if (czasWolny > WymiarCzasuHMS.Zero && !cntrl.CzyIstniejeAbsencjaDziennaNaDzien(umowaIdOdbior, dataOdbioru))
                {
                    var przedysWykorzys = cntrl.DajCzasAbsencjiGodzinowychWDniu(umowaIdOdbior, dataOdbioru);
                    //wyznaczenie przedziałów czasu pracy nie zajętych przez absencje godzinowe
                    var dostepnePrzedzialy = przedzGodzin.Roznica(przedysWykorzys);
                    foreach (var przedzInterwal in dostepnePrzedzialy)
                    {
                        if (czasWolny <= WymiarCzasuHMS.Zero)
                        {
                            break;
                        }
                        // Each slot is filled from its start, up to the slot length or the
                        // remainder, whichever is smaller.
                        WymiarCzasuHMS dOdebrane = new WymiarCzasuHMS(przedzInterwal.WyliczDlugosc());
                        if (dOdebrane > czasWolny)
                        {
                            dOdebrane = czasWolny;
                        }
                        DateTime dataOd = przedzInterwal.DataOd.Value;
                        // The end is start plus granted length; the date parts become the
                        // absence's from/to dates and the times become its start and end hours.
                        DateTime dataDo = dataOd.Add(dOdebrane);
                        WymiarCzasuHMS godzPrac1 = new WymiarCzasuHMS(dataOd);
                        WymiarCzasuHMS godzPrac2 = new WymiarCzasuHMS(dataDo);

                        // Creates an hourly absence with the GW symbol on the receiving contract,
                        // then links it like the reused ones.
                        KPAbsenc abs = cntrl.KPEKP_ABS_Zapisz(
                            umowaIdOdbior.NrEwid,
                            umowaIdOdbior.TypUmowy.DajKod(),
                            umowaIdOdbior.NrUmowy,
                            symbolGodzinyWolne,
                            XKPConst.SymbolModulu,
                            dataOdbioru.Year,
                            null,
                            TrybUdzieleniaAbsencjiEnum.RozliczenieStandardowe,
                            CzasAbsencjiEnum.Godzinowa,
                            dataOd.Date,
                            dataDo.Date,
                            godzPrac1,
                            godzPrac2,
                            false,
                            string.Empty,
                            string.Empty,
                            null,
                            "",
                            true,
                            true,
                            false,
                            null,
                            null,
                            "",
                            ""
                            );
                        KPCzPAbsSkojarz(
                            umowaId,
                            czEwid.lpZapisu.Value,
                            abs.nrAbsencji.Value,
                            umowaIdOdbior.NrUmowy,
                            dataOdbioru,
                            dOdebrane,
                            decyzjaPracodawcy
                            );
                        czasWolny = czasWolny - dOdebrane;
                    }
                }

                // Only when something was granted is the multiplier stored on the row and the
                // day's record regenerated; a request that placed nothing changes no records.
                if (czasWolny != czasWolnyDoOdebrania)
                {
                    czEwid.przelicznikCzasuWolnego = przelicznik;
                    cntrlHarmon.ZmienEwidencjeCzasuPracy(czEwid);
                    //musimy teraz wyliczyc ponownie ewidencje czasu pracy
                    cntrlHarmon.KPEKP_CZEWID_Generuj(umowaIdOdbior, dataOdbioru, dataOdbioru, null, null);
                }

                czyPowodzenie = true;
            }
            finally
            {
                if (otwarl) //gdy sami otworzyli to i zamknac trzeba
                {
                    bazaDanych.ZamknijTransakcje(czyPowodzenie);
                }
            }

            // Returns the part that could not be placed; e.g. 6h requested with only 4h of room
            // returns 2h, and zero means all was granted.
            return czasWolny;
        }

        /// <summary>
        /// Splits a row in two: the source keeps czasPracyZachowany from its original start, and a
        /// new object takes the rest starting where the first part ends. The source is changed in
        /// place and the new object is only returned; nothing is written to the database here.
        /// </summary>
        public KPCzPEwid PodzielKPCzPEwid(KPCzPEwid zrodlo, WymiarCzasuHMS czasPracyZachowany)
        {
            //walidacje
            if (zrodlo.czasPracy.Value <= 0.0M)
            {
                throw new ArgumentException("Nie można podzielić obiektu ewidencji czasu pracy o czasie pracy mniejszym lub równym zero.");
            }

            UmowaIdentyfikator umowaId = new UmowaIdentyfikator(zrodlo.nrEwid.Value, KPEnumParser.DajTypUmowy(zrodlo.typUmowy.Value.ToString()), zrodlo.nrUmowy);

            ICntrlHarmonogramy cntrlHarm = Testy.IoC.DajObiekt<ICntrlHarmonogramy>();
            short nrKalendarza = (short)zrodlo.nrKal.Value;

            //zainicjalizowanie zmiennych na których będą przeprowadzane obliczenia
            WymiarCzasuHMS cPrZostawianyHMS = czasPracyZachowany;
            WymiarCzasuHMS godzRozpHMS = WymiarCzasuHMS.FromInfraSqlHM(zrodlo.godzRozpPracy.Value);
            // End hour wraps past midnight; a 20:00 start with 6h kept ends at 02:00.
            WymiarCzasuHMS godzZakPracyPierwszegoHMS = godzRozpHMS.DodajModulo24(cPrZostawianyHMS);

            //czasy rozpoczęcia pracy i zakończenia pracy dla pierwszogo obiektu
            DateTime dataRozpPracyPierw = zrodlo.dataRozpPracy.Value;
            // The end date comes from start plus kept time, so the 20:00 + 6h case moves to the
            // next day.
            DateTime dataZakPracyPierw = (dataRozpPracyPierw
                .Add(godzRozpHMS)
                .Add(cPrZostawianyHMS))
                .Date;
            Typy.PrzedzialCzasu okrPracyPierw = new Typy.PrzedzialCzasu(dataRozpPracyPierw.Add(godzRozpHMS), dataZakPracyPierw.Add(godzZakPracyPierwszegoHMS));

            // Second part length is total minus kept; 8h total with 6h kept leaves 2h, from 02:00
            // to 04:00 on that next date.
            WymiarCzasuHMS czasPracyDrugiego = WymiarCzasuHMS.FromDecimalHM(WymiarCzasuHMS.FromInfraSqlHM(zrodlo.czasPracy.Value).DecimalHM - czasPracyZachowany.DecimalHM);
            WymiarCzasuHMS godzPocz = godzZakPracyPierwszegoHMS;
            WymiarCzasuHMS godzZak = godzPocz.DodajModulo24(czasPracyDrugiego);

            DateTime dataRozpPracyDr = dataZakPracyPierw;
            DateTime dataZakPracyDr = (dataRozpPracyDr
                .Add(godzPocz)
                .Add(czasPracyDrugiego))
                .Date;
            Typy.PrzedzialCzasu okrPracyDrugi = new Typy.PrzedzialCzasu(dataRozpPracyDr.Add(godzPocz), dataZakPracyDr.Add(godzZak));

            char dzienPracujAKT;
            Typy.PrzedzialCzasu przedzialGodzinAKTIgnorojWKontekscieDoby;
            // Only the working-day flag for dataDD is used; the returned interval is not needed
            // for the split.
            cntrlHarm.DajGodzineRozpIZakPracyZHarmLubKal(zrodlo.dataDD.Value, umowaId, out dzienPracujAKT, out przedzialGodzinAKTIgnorojWKontekscieDoby);

            //modyfikacja obiektu zródłowego,
            zrodlo.czasPracy = cPrZostawianyHMS.InfraSqlHM;
            zrodlo.dataZakPracy = dataZakPracyPierw; //modyfikacja obiektu zródłowego
            zrodlo.godzZakPracy = godzZakPracyPierwszegoHMS.InfraSqlHM;
            // Night hours and Sunday/holiday hours depend on the interval, so they are recomputed
            // for each part rather than copied.
            zrodlo.godzNocne = cntrlHarm.WyliczGodzinyNocne(umowaId, okrPracyPierw).InfraSqlHM;
            zrodlo.godzSwiatNiedz = cntrlHarm.WyliczGodzinySwiatINiedziel(nrKalendarza, okrPracyPierw).InfraSqlHM;

            // The line number (lp) is left null for the new object; the other identifying and
            // payroll fields are copied from the source.
            KPCzPEwid nowyObiekt = new KPCzPEwid(zrodlo.nrEwid, zrodlo.typUmowy, zrodlo.nrUmowy, null, zrodlo.typZapisu, zrodlo.rodzajGodzin, zrodlo.dataDD, zrodlo.nrKal, zrodlo.rodzajDnia,
                //modyfikujemy dane które są niezbędne
                czasPracyDrugiego.InfraSqlHM, dataRozpPracyDr, dataZakPracyDr, dzienPracujAKT, godzPocz.InfraSqlHM, godzZak.InfraSqlHM,
                zrodlo.kodSklGodzin, zrodlo.liczycDodZmianowy,
                cntrlHarm.WyliczGodzinyNocne(umowaId, okrPracyDrugi).InfraSqlHM,
                cntrlHarm.WyliczGodzinySwiatINiedziel(nrKalendarza, okrPracyDrugi).InfraSqlHM,
                zrodlo.przelicznikCzasuWolnego,
                null, zrodlo.syDokumentu, zrodlo.nrDokumentu, zrodlo.gNPozaLimitem, zrodlo.rokMcListyPlac, zrodlo.nrListyPlac, zrodlo.dataGenerLP, upr.Login, DateTime.Now);

            return nowyObiekt;
        }

        /// <summary>
        /// Powiazuje oddany czas pracy z odpowiednia absencja ("opowiadajac" historii pobranej kodem metody KPCZPOdbiorWolnego).
        /// </summary>
        /// <param name="umowaId">Identyfikator umowy, w której wykonywane są operacje.</param>
        /// <param name="lpZapisu">Lp ewidencji która jest modyfikowana o odbiór wolnego.</param>
        /// <param name="nrAbsencji">Nr absencjiktórej udzielono jako odbiór wolnego.</param>
        /// <param name="nrUmowyAbsencji">Umowa dzienna, dla której udzielono</param>
        /// <param name="dataOdbioru">dzień obiory</param>
        /// <param name="czasWolny">Czas który ma być odebrany przez pracownika.</param>
        private void KPCzPAbsSkojarz(UmowaIdentyfikator umowaId, int lpZapisu, int nrAbsencji, string nrUmowyAbsencji, DateTime dataOdbioru, WymiarCzasuHMS czasWolny, bool decyzjaPracodawcy)
        {
            // Writes one link row tying a granted amount to an absence and to the overtime row it
            // was taken from.
            IDaneHarmonogramy bazaDanych = Testy.IoC.DajObiekt<IDaneHarmonogramy>();

            // The next line number is taken per employee number, not per contract.
            int kolZapsiu = bazaDanych.DajKolejnyLPPozOdbiorWolnego(umowaId.NrEwid);
            KPCzPOdbiorWolnego wiersz = new KPCzPOdbiorWolnego(
                umowaId.NrEwid,
                kolZapsiu,
                TypZapisuOdbiorWolnego.KPCzPEwid.DajKod()[0],
                umowaId.TypUmowy.DajKod()[0],
                umowaId.NrUmowy,
                lpZapisu,
                    nrUmowyAbsencji,
                nrAbsencji,
                dataOdbioru,
                czasWolny.InfraSqlHM,
                decyzjaPracodawcy,
                false,
                null,
                0M,
                0M,
                    upr.Login,
                    DateTime.Now);

            bazaDanych.DopiszOdbiorWolnego(wiersz);
        }

        public bool CzyDostepyOdbiorWolnego(UmowaIdentyfikator umowaId, int rok)
        {
            IDaneHarmonogramy bazaDanych = Testy.IoC.DajObiekt<IDaneHarmonogramy>();
            return bazaDanych.CzyDostepyOdbiorWolnego(umowaId, rok);
        }

        /// <summary>
        /// Fills the table from the database, then sets each row's latest date to take time off:
        /// the end date of its settlement period R for that calendar and year.
        /// </summary>
        public void DajDaneCzPEwidDoOdbioruWolnego(
                DSHarmonogramy.KPCzPEwidOdbiorWolnegoDataTable dt,
                UmowaIdentyfikator umowaId,
            int rok)
        {
            IDaneHarmonogramy bazaDanych = Testy.IoC.DajObiekt<IDaneHarmonogramy>();
            bazaDanych.DajDaneCzPEwidDoOdbioruWolnego(dt, umowaId, rok);

            //dla pary (nrKalendarza, okres R) termin wyliczany jest tylko raz
            Dictionary<KeyValuePair<int, int>, DateTime> obliczoneWczesniej = new Dictionary<KeyValuePair<int, int>, DateTime>();
            foreach (DSHarmonogramy.KPCzPEwidOdbiorWolnegoRow wiersz in dt)
            {
                KeyValuePair<int, int> para = new KeyValuePair<int, int>(wiersz.NrKal, wiersz.OkresR);
                if (!obliczoneWczesniej.ContainsKey(para))
                {
                    var okres = bazaDanych.DajPoczatekIKoniecOkresuR(rok, wiersz.NrKal, wiersz.OkresR);
                    obliczoneWczesniej.Add(para, okres.DataDo.Value.Date);
                }
                DateTime mxTermin = obliczoneWczesniej[para];
                wiersz.MaxTermin = mxTermin;
            }
        }

        /// <summary>
        /// Sums, over all rows, the overtime still unsettled and the time off it yields. Per row,
        /// overtime = (hours × multiplier − chosen) / multiplier, and time off = overtime ×
        /// multiplier. E.g. 4h at 1.5 with 3h chosen gives (6 − 3) / 1.5 = 2h overtime and 3h time
        /// off.
        /// </summary>
        public WskaznikiOdbioruWolnego DajWskaznikiDoOdbioruWolnego(DSHarmonogramy.KPCzPEwidOdbiorWolnegoDataTable dt)
        {
            WskaznikiOdbioruWolnego wsk = new WskaznikiOdbioruWolnego();
            foreach (DSHarmonogramy.KPCzPEwidOdbiorWolnegoRow wiersz in dt)
            {
                decimal przelicz = wiersz.PrzelicznikCzasuWolnego;
                WymiarCzasuHMS wybrane = WymiarCzasuHMS.FromInfraSqlHM(wiersz.GodzWybrane);
                WymiarCzasuHMS godzNadl = (WymiarCzasuHMS.FromInfraSqlHM(wiersz.CzasPracy) * przelicz - wybrane) / przelicz;
                WymiarCzasuHMS odebrWolne = WymiarCzasuHMS.FromDecimalHM(godzNadl.DecimalHM * przelicz);

                wsk.GodzNadlNierozliczone += godzNadl;

                // The 1.5 subtotal is only a part of GodzNadlNierozliczone, not added on top of
                // it.
                if (przelicz == 1.5M)
                {
                    wsk.GodzNadlNierozliczonePrzel15 += godzNadl;
                }
                wsk.GodzWolneDoOdebrania += odebrWolne;
            }
            return wsk;
        }

        public void DajDaneCzPOdwolajWolne(
            DSHarmonogramy.KPCzPOdwolajWolneDataTable dt,
            UmowaIdentyfikator umowaId,
            int rok)
        {
            IDaneHarmonogramy bazaDanych = Testy.IoC.DajObiekt<IDaneHarmonogramy>();
            bazaDanych.DajDaneCzPOdwolajWolne(dt, umowaId, rok);
        }

        public KPCzPOdbiorWolnego DajWierszKPCzPOdbiorWolnego(int nrEwid, int lpPoz)
        {
            IDaneHarmonogramy bazaDanych = Testy.IoC.DajObiekt<IDaneHarmonogramy>();
            return bazaDanych.DajWierszKPCzPOdbiorWolnego(nrEwid, lpPoz);
        }

        /// <summary>
        /// Odwołuje udzielony odbior wolnego ze wszystkimi powiazanymi obiektami w bazie.
        /// </summary>
        /// <param name="wierszDoOdwolania">Wiersz zawierajacy odbior wolnego ktory ma byc odwolany.</param>
        /// <returns>Informacje czy udalo sie odwolac odbior wolny.</returns>
        public bool OdwolajWolne(KPCzPOdbiorWolnego wierszDoOdwolania)
        {
            IDaneHarmonogramy bazaDanych = Infra.Testy.IoC.DajObiekt<IDaneHarmonogramy>();
            ICntrlAbsencje cntrlAbs = Infra.Testy.IoC.DajObiekt<ICntrlAbsencje>();
            ICntrlHarmonogramy cntrlHarm = Infra.Testy.IoC.DajObiekt<ICntrlHarmonogramy>();

            int nrEwid = wierszDoOdwolania.nrEwid.Value;
            TypUmowyEnum typUmowy = KPEnumParser.DajTypUmowy(wierszDoOdwolania.typUmowy.Value.ToString());
            int nrAbsencji = wierszDoOdwolania.nrAbsencji.Value;

            int lpZapisu = wierszDoOdwolania.lpZapisu.Value;
            UmowaIdentyfikator umowaId = new UmowaIdentyfikator(nrEwid, typUmowy, wierszDoOdwolania.nrUmowy);

            //flaga czy udało się wyszukać absencję i ją usunąć
            bool czyUdaloSieUsunacAbsencje = false;

            // As in KPCZPOdbiorWolnego, this call closes the transaction only if it opened it.
            bool doKlapsa = bazaDanych.OtworzTransakcje();

            bool otwartoTransakcje = false;

            try
            {
                // The link is removed first, so the checks below see whether any other link still
                // uses the absence or the record row.
                bazaDanych.UsunWierszOdbioruWolnego(wierszDoOdwolania);

                if (!bazaDanych.CzyAbsencjaPowiazanaWOdbiorzeWolnego(nrEwid, typUmowy, nrAbsencji))
                {
                    // Any exception while reading or deleting the absence is caught here and
                    // leaves the flag false, and the transaction still commits.
                    try
                    {
                        KPAbsenc wierszAbs = cntrlAbs.DajWierszAbsencji(nrEwid, typUmowy, nrAbsencji);
                        cntrlAbs.UsunAbsencje(wierszAbs);

                        czyUdaloSieUsunacAbsencje = true;
                    }
                    catch
                    {
                    }

                    if (czyUdaloSieUsunacAbsencje)
                    {
                        UmowaIdentyfikator umowaIdAbs = new UmowaIdentyfikator(umowaId.NrEwid, umowaId.TypUmowy, wierszDoOdwolania.nrUmowyAbs);
                        // The record is regenerated for the absence's own contract and receiving
                        // day, because removing the absence changes that day's time.
                        cntrlHarm.KPEKP_CZEWID_Generuj(umowaIdAbs, wierszDoOdwolania.dataOdbioru.Value, wierszDoOdwolania.dataOdbioru.Value, null, null);
                    }
                }

                //usuwanie wyboru przelicznika
                if (!bazaDanych.CzyEwidencjaCzasuPracyPowiazanaWOdbiorzeWolnego(umowaId, lpZapisu))
                {
                    KPCzPEwid wierszEwidCzasuPracy = bazaDanych.DajWierszKPCzPEwid(umowaId, lpZapisu);
                    wierszEwidCzasuPracy.przelicznikCzasuWolnego = 1.0M;
                    bazaDanych.ZmienWierszEwidencjiCzasuPracy(wierszEwidCzasuPracy);
                }
                // Reached only if nothing above threw.
                otwartoTransakcje = true;

            }
            finally
            {
                if (doKlapsa) bazaDanych.ZamknijTransakcje(otwartoTransakcje);

                
            }

            return czyUdaloSieUsunacAbsencje;
        }

        /// <summary>
        /// Checks cancellation access for a contract and year; it only forwards to the data layer.
        /// </summary>
        public bool CzyDostepeOdwolanieWolnego(UmowaIdentyfikator umowaId, int rok)
        {
            IDaneHarmonogramy bazaDanych = Testy.IoC.DajObiekt<IDaneHarmonogramy>();
            return bazaDanych.CzyDostepeOdwolanieWolnego(umowaId, rok);
        }

        /// <summary>
        /// Tells whether any time-off link still refers to the given record row; OdwolajWolne uses
        /// the same check before resetting the multiplier.
        /// </summary>
        public bool CzyEwidencjaCzasuPracyPowiazanaWOdbiorzeWolnego(UmowaIdentyfikator umowaId, int lpZapsiu)
        {
            IDaneHarmonogramy bazaDanych = Testy.IoC.DajObiekt<IDaneHarmonogramy>();
            return bazaDanych.CzyEwidencjaCzasuPracyPowiazanaWOdbiorzeWolnego(umowaId, lpZapsiu);
        }
    }
}
