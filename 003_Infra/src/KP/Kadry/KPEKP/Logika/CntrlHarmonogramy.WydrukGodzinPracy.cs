/*
 * Builds the per-day data for the work-time record printout and the data for the working-time
 * balance printouts, as part of the CntrlHarmonogramy class. PrzepiszDaneDoWydrukuKPCzPEwid copies
 * one record row into a print row. For rows marked for shift allowances, it calls the two-shift
 * and three-shift hour methods. It also calls WyliczIloscGodzinPracyWDniuWolnym for hours falling
 * on days-off. DajDaneOBilansieCzasuPracyWydruk first closes every open work card in the covered
 * months, then loads balance rows, keeps only permitted organisational units and adds unexcused
 * absence hours. WyliczDaneOBilansieCzasuPracyWydrukOgolemStat filters those rows and folds them
 * into one summary row per year, month and OkresR.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Infra.KP.Kadry.KPEKP.DostepDoDanych;
using Infra.KP.Kadry.KPEKP.Model;
using static Infra.KP.Kadry.KPEKP.Model.DSHarmonogramy;
using Infra.KP.Wspolne.Logika;
using Infra.Testy;
using Infra.Typy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;

namespace Infra.KP.Kadry.KPEKP.Logika
{
    /// <summary>
    /// Panel sterowania danymi systemu kadrowo placowego
    /// </summary>
    public partial class CntrlHarmonogramy : ICntrlHarmonogramy
    {
        /// <summary>
        /// Ustalenie liczby godzin pracy w systemie 2 zmianowym minus godziny nocne
        /// </summary>
        /// <param name="dataDD"></param>
        /// <param name="okresPracy">Przedział pracy</param>
        /// <param name="normaDataDD"></param>
        /// <param name="normaDataNast"></param>
        /// <returns></returns>
        public WymiarCzasuHMS WyliczIloscGodzinPracy2ZmMinusNoc(DateTime dataDD, PrzedzialCzasu okresPracy, KPKalenNorOkres normaDataPop, KPKalenNorOkres normaDataDD, KPKalenNorOkres normaDataNast)
        {
            // A missing norm for dataDD stops the calculation with an ApplicationException, since
            // the shift window below is sized by that day's daily norm.
            if (normaDataDD == null)
            {
                throw new System.ApplicationException("Nie istnieje norma dobowa na dzień " + dataDD.ToString());
            }

            WymiarCzasuHMS wymiarNormyDD = WymiarCzasuHMS.FromInfraSqlHM(normaDataDD.NormaDobowaData(dataDD));
        
            // The next day's norm is required because a shift starting on dataDD can run past
            // midnight. On the 31st of December, the message asks for calendar nrKal to be opened
            // for January of the next year.
            if (normaDataNast == null)
            {
                if (dataDD.Month == 12 && dataDD.Day == 31)
                {
                    throw new System.ApplicationException("Do prawidłowego wyliczenia czasu pracy potrzeba otworzyć kalendarz numer " + normaDataDD.nrKal + " na miesiąc styczeń " + (dataDD.Year + 1) + " roku");
                }
                else
                {
                    throw new System.ApplicationException("Nie istnieje norma dobowa na dzień " + dataDD.AddDays(1).ToShortDateString() + " w kalendarzu numer " + normaDataDD.nrKal);
                }
            }

            WymiarCzasuHMS wymiarNormyNast = WymiarCzasuHMS.FromInfraSqlHM(normaDataNast.NormaDobowaData(dataDD.AddDays(1)));

            // Both results start empty, so a day with no second-shift start, or with no overlap,
            // adds zero to the total.
            PrzedzialCzasu[] poraNocnaDD = new PrzedzialCzasu[] { };
            PrzedzialCzasu[] poraNocnaNast = new PrzedzialCzasu[] { };
            List<PrzedzialCzasu> poraNocnaWszystkie = new List<PrzedzialCzasu>();
            // Each day's night intervals are built from that day's norm and the previous day's
            // norm. Both days' intervals go into one array, so each window below is reduced by all
            // night time around the shift.
            poraNocnaWszystkie.AddRange(DajPoryNocneDnia(normaDataDD, normaDataPop, dataDD));
            poraNocnaWszystkie.AddRange(DajPoryNocneDnia(normaDataNast, normaDataDD, dataDD.AddDays(1)));
            PrzedzialCzasu[] poraNocnaWszystkieArr = poraNocnaWszystkie.ToArray();

            // The window starts at dataDD plus the gRoz2Zm time and lasts as long as the daily
            // norm. For example, a 14:00 start with an 8-hour norm gives 14:00–22:00; work from
            // 06:00 to 22:00 overlaps it for 8 hours. If the night intervals begin at 21:00,
            // Roznica leaves 14:00–21:00.
            if (normaDataDD.gRoz2Zm > XKPConst.DataZerowa)
            {
                WymiarCzasuHMS roz2Zm = new WymiarCzasuHMS(normaDataDD.gRoz2Zm);
                PrzedzialCzasu normaDobowaDD = new PrzedzialCzasu(dataDD.Date.Add(roz2Zm), wymiarNormyDD);
                // CzescWspolna gives null when the work period and the window do not meet, and the
                // day then contributes nothing.
                PrzedzialCzasu okresPra2ZMCzesc = okresPracy.CzescWspolna(normaDobowaDD);
                if (okresPra2ZMCzesc != null)
                {
                    poraNocnaDD = okresPra2ZMCzesc.Roznica(poraNocnaWszystkieArr);
                }
            }

            // Same step for the following day's window, so work that continues past midnight into
            // the next day's second shift is also counted.
            if (normaDataNast.gRoz2Zm > XKPConst.DataZerowa)
            {
                WymiarCzasuHMS roz2Zm = new WymiarCzasuHMS(normaDataNast.gRoz2Zm);
                PrzedzialCzasu normaDobowaNast = new PrzedzialCzasu(dataDD.Date.AddDays(1).Add(roz2Zm), wymiarNormyNast);
                PrzedzialCzasu okresPra2ZMCzesc = okresPracy.CzescWspolna(normaDobowaNast);
                if (okresPra2ZMCzesc != null)
                {
                    poraNocnaNast = okresPra2ZMCzesc.Roznica(poraNocnaWszystkieArr);
                }
            }

            // Each remaining interval is turned into its DecimalHM value and summed, with an
            // explicit zero for an empty array.
            decimal dlugoscNocyDD = poraNocnaDD.Length > 0
                ? poraNocnaDD.Select(p => new WymiarCzasuHMS(p.WyliczDlugosc()).DecimalHM).Sum()
                : decimal.Zero;

            decimal dlugoscNocyNast = poraNocnaNast.Length > 0
                ? poraNocnaNast.Select(p => new WymiarCzasuHMS(p.WyliczDlugosc()).DecimalHM).Sum()
                : decimal.Zero;

            // Both days' sums are added and converted back into a WymiarCzasuHMS.
            return WymiarCzasuHMS.FromDecimalHM(dlugoscNocyDD + dlugoscNocyNast);
        }

        /// <summary>
        /// Ustalenie liczby godzin pracy w systemie 3 zmianowym minus godziny nocne 
        /// </summary>
        /// <param name="dataDD"></param>
        /// <param name="okresPracy"></param>
        /// <param name="normaDataDD"></param>
        /// <param name="normaDataNast"></param>
        /// <returns></returns>
        public WymiarCzasuHMS WyliczIloscGodzinPracy3ZmMinusNoc(DateTime dataDD, PrzedzialCzasu okresPracy, KPKalenNorOkres normaDataPop, KPKalenNorOkres normaDataDD, KPKalenNorOkres normaDataNast)
        {
            // Follows the two-shift method step by step, but anchors both windows at gRoz3Zm. It
            // reads the norms of both days directly, without the messages for a missing norm.
            WymiarCzasuHMS wymiarNormyDD = WymiarCzasuHMS.FromInfraSqlHM(normaDataDD.NormaDobowaData(dataDD));
            WymiarCzasuHMS wymiarNormyNast = WymiarCzasuHMS.FromInfraSqlHM(normaDataNast.NormaDobowaData(dataDD.AddDays(1)));

            PrzedzialCzasu[] poraNocnaDD = new PrzedzialCzasu[] { };
            PrzedzialCzasu[] poraNocnaNast = new PrzedzialCzasu[] { };
            List<PrzedzialCzasu> poraNocnaWszystkie = new List<PrzedzialCzasu>();
            poraNocnaWszystkie.AddRange(DajPoryNocneDnia(normaDataDD, normaDataPop, dataDD));
            poraNocnaWszystkie.AddRange(DajPoryNocneDnia(normaDataNast, normaDataDD, dataDD.AddDays(1)));
            PrzedzialCzasu[] poraNocnaWszystkieArr = poraNocnaWszystkie.ToArray();
           
            // For example, a gRoz3Zm of 22:00 with an 8-hour norm gives the window 22:00 to 06:00
            // on the next day. Only the part of the work period inside it, minus the night
            // intervals, is counted.
            if (normaDataDD.gRoz3Zm > XKPConst.DataZerowa)
            {
                WymiarCzasuHMS roz3Zm = new WymiarCzasuHMS(normaDataDD.gRoz3Zm);
                PrzedzialCzasu normaDobowaDD = new PrzedzialCzasu(dataDD.Date.Add(roz3Zm), wymiarNormyDD);
                PrzedzialCzasu okresPra3ZMCzesc = okresPracy.CzescWspolna(normaDobowaDD);
                if (okresPra3ZMCzesc != null)
                {
                    poraNocnaDD = okresPra3ZMCzesc.Roznica(poraNocnaWszystkieArr);
                }
            }

            if (normaDataNast.gRoz3Zm > XKPConst.DataZerowa)
            {
                WymiarCzasuHMS roz3Zm = new WymiarCzasuHMS(normaDataNast.gRoz3Zm);
                PrzedzialCzasu normaDobowaNast = new PrzedzialCzasu(dataDD.Date.AddDays(1).Add(roz3Zm), wymiarNormyNast);
                PrzedzialCzasu okresPra3ZMCzesc = okresPracy.CzescWspolna(normaDobowaNast);
                if (okresPra3ZMCzesc != null)
                {
                    poraNocnaNast = okresPra3ZMCzesc.Roznica(poraNocnaWszystkieArr);
                }
            }

            decimal dlugoscNocyDD = poraNocnaDD.Length > 0
                ? poraNocnaDD.Select(p => new WymiarCzasuHMS(p.WyliczDlugosc()).DecimalHM).Sum()
                : decimal.Zero;

            decimal dlugoscNocyNast = poraNocnaNast.Length > 0
                ? poraNocnaNast.Select(p => new WymiarCzasuHMS(p.WyliczDlugosc()).DecimalHM).Sum()
                : decimal.Zero;

            return WymiarCzasuHMS.FromDecimalHM(dlugoscNocyDD + dlugoscNocyNast);
        }


        /// <summary>
        /// Przepisz dane do wydruku KPCzPEwid
        /// </summary>
        /// <param name="daneWydruku">Dane wydruku</param>
        /// <param name="czEwid">Dane harmonogramu</param>
        /// <param name="systemPracyDict"></param>
        /// <param name="normaNaDzienNast"></param>
        /// <param name="normaNaDzien"></param>
        /// <param name="normaNaDzienPop"></param>
        /// <param name="rodzajDniaDict"></param>
        private void PrzepiszDaneDoWydrukuKPCzPEwid(KPCzPEwidWydrukDanePracy daneWydruku, KPCzPEwidRow czEwid, KPKalenNorOkres normaNaDzienPop, KPKalenNorOkres normaNaDzien, KPKalenNorOkres normaNaDzienNast, Dictionary<DateTime, RodzajDnia> rodzajDniaDict, Dictionary<DateTime, char> systemPracyDict)
        {
            // When either argument is null, nothing is copied and the print row stays as it was.
            if (daneWydruku != null && czEwid != null)
            {
                daneWydruku.DataDD = czEwid.DataDD;
                daneWydruku.RodzajGodzin = czEwid.RodzajGodzin;
                daneWydruku.RodzajDnia = czEwid.RodzajDnia;
                // A zero CzasPracy leaves all three hour columns unset.
                if (czEwid.CzasPracy != decimal.Zero)
                {
                    // Hours go to one column according to RodzajGodzin: the H code fills scheduled
                    // hours, the G code fills on-call hours, and any other code fills overtime.
                    if (czEwid.RodzajGodzin == RodzajGodzinPracyEnum.H.DajKod())
                    {
                        daneWydruku.GodzPracyHarm = czEwid.CzasPracy;
                    }
                    else
                    {
                        if (czEwid.RodzajGodzin == RodzajGodzinPracyEnum.G.DajKod())
                        {
                            daneWydruku.GodzGotowosci = czEwid.CzasPracy;
                        }
                        else
                        {
                            daneWydruku.GodzPracyNadl = czEwid.CzasPracy;
                        }
                    }
                }

                // This test reads the print row's own fields, so values already present in
                // daneWydruku also bring in the hours code. On-call rows get the code even with
                // zero hours.
                if (daneWydruku.GodzPracyHarm != null || daneWydruku.GodzPracyNadl != null || czEwid.RodzajGodzin == RodzajGodzinPracyEnum.G.DajKod())
                {
                    daneWydruku.KodGodzin = czEwid.KodSklGodzin;
                }

                char systemPracy;
                // A date missing from the dictionary gets a space, which never matches 'Z' further
                // down.
                if (!systemPracyDict.TryGetValue(czEwid.DataDD, out systemPracy))
                {
                    systemPracy = ' ';
                }
                daneWydruku.SystemCzasuPracy = systemPracy;


                // Zero values become null, so empty cells print blank instead of 0.
                daneWydruku.GodzRozp = czEwid.GodzRozpPracy != decimal.Zero ? (decimal?)czEwid.GodzRozpPracy : null;
                daneWydruku.GodzZak = czEwid.GodzZakPracy != decimal.Zero ? (decimal?)czEwid.GodzZakPracy : null;
                daneWydruku.GodzNocne = czEwid.GodzNocne != decimal.Zero ? (decimal?)czEwid.GodzNocne : null;
                daneWydruku.GodzSWiN = czEwid.GodzSwiatNiedz != decimal.Zero ? (decimal?)czEwid.GodzSwiatNiedz : null;
                daneWydruku.DataRozp = czEwid.DataRozpPracy;
                daneWydruku.DataZak = czEwid.DataZakPracy;

                // The work period runs from the start date plus the start hour to the end date
                // plus the end hour. Both hours are stored in InfraSqlHM form and converted before
                // they are added.
                var okresCzasu = new PrzedzialCzasu(czEwid.DataRozpPracy.Add(WymiarCzasuHMS.FromInfraSqlHM(czEwid.GodzRozpPracy)), czEwid.DataZakPracy.Add(WymiarCzasuHMS.FromInfraSqlHM(czEwid.GodzZakPracy)));

                // Both shift calculations get the same period and the same three daily norms. A
                // result is written only when it is not zero.
                if (czEwid.LiczycDodZmianowy)
                {
                    WymiarCzasuHMS godzDniManewr2Zm = WyliczIloscGodzinPracy2ZmMinusNoc(czEwid.DataDD, okresCzasu, normaNaDzienPop, normaNaDzien, normaNaDzienNast);
                    WymiarCzasuHMS godzDniManewr3Zm = WyliczIloscGodzinPracy3ZmMinusNoc(czEwid.DataDD, okresCzasu, normaNaDzienPop, normaNaDzien, normaNaDzienNast);
                    if (godzDniManewr2Zm != WymiarCzasuHMS.Zero) daneWydruku.Godz2ZmBezNocy = godzDniManewr2Zm.InfraSqlHM;
                    if (godzDniManewr3Zm != WymiarCzasuHMS.Zero) daneWydruku.Godz3ZmBezNocy = godzDniManewr3Zm.InfraSqlHM;
                }

                WymiarCzasuHMS godzDniWolne = WymiarCzasuHMS.Zero;
                // Rows whose working-time system is 'Z' get no day-off hours at all.
                if (systemPracy != 'Z')
                {
                    RodzajDnia rodzajDnia;
                    if (rodzajDniaDict.TryGetValue(czEwid.DataDD, out rodzajDnia))
                    {
                        // A day whose symbol starts with "W" counts the work inside that day's
                        // 24-hour window.
                        if (rodzajDnia.Symbol.StartsWith("W"))
                        {
                            godzDniWolne += WyliczIloscGodzinPracyWDniuWolnym(czEwid.DataDD, okresCzasu, normaNaDzien);
                        }
                    }
                    // The next day counts when its symbol starts with "S" or equals the Wolny
                    // symbol, so a night shift running into such a day is credited for its later
                    // part.
                    if (rodzajDniaDict.TryGetValue(czEwid.DataDD.AddDays(1), out rodzajDnia))
                    {
                        if (rodzajDnia.Symbol.StartsWith("S") || rodzajDnia.Symbol == RodzajDnia.Wolny.Symbol)
                        {
                            godzDniWolne += WyliczIloscGodzinPracyWDniuWolnym(czEwid.DataDD.AddDays(1), okresCzasu, normaNaDzienNast);
                        }
                    }
                }

                // GodzDniWolne stays unset when no hours fall on such days.
                if (godzDniWolne != WymiarCzasuHMS.Zero)
                {
                    daneWydruku.GodzDniWolne = godzDniWolne.InfraSqlHM;
                }
                
            }
        }

        /// <summary>
        /// Ustalenie liczby godzin pracy w systemie niedzielnym i świątecznym
        /// </summary>
        /// <param name="okresPracy"></param>
        /// <param name="normaDataDD"></param>
        /// <param name="dataDD"></param>
        /// <returns></returns>
        public WymiarCzasuHMS WyliczIloscGodzinPracyWDniuWolnym(DateTime dataDD, PrzedzialCzasu okresPracy, KPKalenNorOkres normaDataDD)
        {
            // The window lasts 24 hours and starts at dataDD plus the day's first-shift time
            // gRoz1Zm. For example, with 06:00 it runs to 06:00 of the next day; work from 22:00
            // to 06:00 inside it gives 8 hours.
            DateTime dataDni = dataDD.Add(new WymiarCzasuHMS(normaDataDD.gRoz1Zm));
            DateTime dataDniP = dataDni.AddDays(1);
            PrzedzialCzasu okresDnia = new PrzedzialCzasu(dataDni, dataDniP);
            WymiarCzasuHMS iloscGodzinWOkresie = WymiarCzasuHMS.Zero;
            // No overlap leaves the result at zero.
            PrzedzialCzasu okresPracyCzesc = okresPracy.CzescWspolna(okresDnia);
            if (okresPracyCzesc != null)
            {
                iloscGodzinWOkresie = new WymiarCzasuHMS(okresPracyCzesc.WyliczDlugosc());
            }
            return iloscGodzinWOkresie;
        }

        /// <summary>
        /// Załaduj dane podsumowania do tabeli
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="okresCzasu"></param>
        /// <param name="grupaUmow"></param>
        public void DajDaneOBilansieCzasuPracyWydruk(KPCzPBilansDataTable dt, PrzedzialCzasu okresCzasu, TypUmowyOPraceEnum grupaUmow)
        {
            // The services are resolved through IoC instead of using this instance, so the closing
            // calls below go through the registered ICntrlHarmonogramy.
            var cntrlHarmonogramy = IoC.DajObiekt<ICntrlHarmonogramy>();
            var daneHarmonogramy = IoC.DajObiekt<IDaneHarmonogramy>();
            var daneAbsencje = IoC.DajObiekt<IDaneAbsencje>();

            // The loop runs from the first day of the start month while it is before the end of
            // the end month. A period spanning months 1 to 3 therefore closes cards for months 1,
            // 2 and 3.
            var rmPoczatek = new RokMiesiac(okresCzasu.DataOd.Value);
            var rmKoniec = new RokMiesiac(okresCzasu.DataDo.Value);

            // A single dataset is reused for closing and for the balance, and each table is
            // cleared before it is filled.
            var ds = new DSHarmonogramy();
            // Utrwalanie danych dla wszystkich umów w analizowanym okresie
            for (var miesiacDzien = rmPoczatek.PoczatekMiesiaca; miesiacDzien < rmKoniec.KoniecMiesiaca; miesiacDzien = miesiacDzien.AddMonths(1))
            {
                var rokMiesiac = new RokMiesiac(miesiacDzien);
                // Only contracts of the chosen group with an open work card in that month are
                // closed.
                var umowy = daneHarmonogramy.DajUmowyZOtwartaKartaPracy(rokMiesiac, grupaUmow);
                foreach (var umowa in umowy)
                {
                    ds.KPCzEwidZamknij.Clear();
                    cntrlHarmonogramy.DajOsobeDoZamknieciaKartyPracy(ds.KPCzEwidZamknij, umowa, rokMiesiac);
                    // Closing runs for every month before the balance rows are read further down.
                    cntrlHarmonogramy.KPEKP_CZEWID_Zamknij_ALG(ds.KPCzEwidZamknij, rokMiesiac, true, null);
                }
            }

            // Pobanie danych do wydruku uwzględnienie rekordów tylko tych komrek na które dany użytkownik ma uprawnienia na dany dzień
            var cntrlKPWspolne = IoC.DajObiekt<ICntrlKPWspolne>();
            var komorkiOrganizacyjne = new List<SymbolOpis>(cntrlKPWspolne.DajKomorkiOrganizacyjneSkrot());
            // Permissions are checked only for the first day of the period, and units without them
            // are removed from the list.
            cntrlKPWspolne.UsunKomorkiBezUprawnien(okresCzasu.DataOd.Value, komorkiOrganizacyjne);
            // ToDictionary throws on a duplicate Symbol, so the unit symbols must be unique.
            var komOrgSlownik = komorkiOrganizacyjne.ToDictionary(k => k.Symbol);
            ds.KPCzPBilans.Clear();
            daneHarmonogramy.DajDaneBilansuCzasuPracyZOkresu(ds.KPCzPBilans, okresCzasu, grupaUmow);

            foreach (KPCzPBilansRow row in ds.KPCzPBilans)
            {
                // Rows without a unit, or with a unit missing from the permitted set, are left out
                // of the result.
                if (!row.IsKPKHPKomorkaNull() && komOrgSlownik.ContainsKey(row.KPKHPKomorka))
                {
                    var okres = new PrzedzialCzasu(row.OkresPracyOd, row.OkresPracyDo);
                    var umowa = new UmowaIdentyfikator(row.NrEwid, KPEnumParser.DajTypUmowy(row.TypUmowy), row.NrUmowy);
                    // Absences of the unexcused-hours type are looked up for the contract over the
                    // row's own work period, not the whole printout period.
                    var godzAbs = daneAbsencje.DajAbsencjeWOkresieOTypie(umowa, okres, TypySkladnikowPlac.SlownikA.GodzinyNieuspr.MaskaTypu);
                    // Working hours of each absence are summed in DecimalHM form and stored back
                    // in InfraSqlHM form. With no absences, the sum is zero.
                    var sumaGodzAbs = godzAbs.Sum(abs => WymiarCzasuHMS.FromInfraSqlHM(abs.godzRobocze.Value).DecimalHM);
                    row.CustGodzAbsNieuspr = WymiarCzasuHMS.FromDecimalHM(sumaGodzAbs).InfraSqlHM;
                    // ImportRow copies the row into the caller's table, so the internal dataset
                    // can be reused.
                    dt.ImportRow(row);
                }
            }
            // Accepting changes leaves the imported rows in the Unchanged state.
            dt.AcceptChanges();
        }

        /// <summary>
        /// Wylicza informacje z bilansu czasu pracy wymagane jako wydruk ogólny czasu pracy
        /// </summary>
        /// <param name="parametry"></param>
        /// <param name="dane">Wszystkie dane z bilansu czasu pracy</param>
        /// <returns></returns>
        public BilCzPWydrukDane[] WyliczDaneOBilansieCzasuPracyWydrukOgolemStat(ParametryWydrukuBilansu parametry, KPCzPBilansDataTable dane)
        {
            var rezultat = new List<BilCzPWydrukDane>();
            // Rows are filtered lazily: calendar number first, then status and unit, all applied
            // when the groups are enumerated.
            var rows = dane.Cast<KPCzPBilansRow>().Where(row => row.NrKal == parametry.NrKal);

            // StatusUmowyEnum.Wszystkie turns the status filter off. Any other value keeps only
            // rows whose status code matches.
            if (parametry.StatusOsob != StatusUmowyEnum.Wszystkie)
            {
                rows = rows.Where(d => d.KPKUPiCStatusZatrudn == parametry.StatusOsob.DajKod());
            }

            // A null unit keeps rows of every unit.
            if (parametry.Komorka != null)
            {
                rows = rows.Where(d => d.KPKHPKomorka == parametry.Komorka.Symbol);
            }

            // Each distinct combination of year, month and OkresR becomes one printed line. Groups
            // appear in the order in which their first row is met.
            var grupy = rows.GroupBy(d => new { d.Rok, d.Miesiac, d.OkresR });

            foreach (var grupa in grupy)
            {
                // The print row is keyed by year, month and OkresR before any values are summed
                // into it.
                var wierszWydruku = new BilCzPWydrukDane { RokMiesiac = new RokMiesiac { Rok = grupa.Key.Rok, Miesiac = grupa.Key.Miesiac }, OkresR = grupa.Key.OkresR };
                foreach (var row in grupa)
                {
                    // SumujDaneBilCzPWydruk adds each row of the group to the shared print row.
                    SumujDaneBilCzPWydruk(wierszWydruku, row);
                }
                rezultat.Add(wierszWydruku);
            }

            // Empty input, or input that matches no filter, gives an empty array.
            return rezultat.ToArray();
        }

    }
}
