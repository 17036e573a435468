/*
 * Builds the rows and header of a monthly time-record printout for one contract, splitting each
 * day's basic working time around the absences that start on that day, and totals those rows.
 * DajDaneDoWydrukuKPCzPEwidZPodzialemWgAbsencji walks the days where the month and the contract
 * overlap. For each day it fills a row from the basic-hours record and the calendar data, splits
 * it into work and absence rows, and then appends one row for each other hours type.
 * WyliczSumeDanychPracyWydrukKPCzPEwid takes such an array and returns its column sums and two
 * control sums. DajDaneNaglowkoweKPCzPEwidWydruk gathers the person, unit, position and operator
 * data for the header; the three methods share no state.
 */
namespace Infra.KP.Kadry.KPEKP.Logika
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Infra.Bazy;
    using Infra.Bezpieczenstwo;
    using Infra.KP.Dziedzinowa;
    using Infra.KP.Kadry.KPEKP.DostepDoDanych;
    using Infra.KP.Kadry.KPEKP.Model;
    using static Infra.KP.Kadry.KPEKP.Model.DSAbsencje;
    using static Infra.KP.Kadry.KPEKP.Model.DSHarmonogramy;
    using Infra.KP.Kadry.KPZATR.Logika;
    using Infra.KP.Wspolne.Logika;
    using Infra.KP.Wspolne.Model;
    using Infra.Narzedzia;
    using Infra.Obliczenia;
    using Infra.Testy;
    using Infra.Typy;
    using Infra.XInfra;
    using Infra.XInfra.XKP;
    using Infra.XInfra.XKP.StrukturyDanychKP;
    using Infra.XInfra.XKP.Wspolne.Model;
    using Infra.XInfra.XKPSlowniki;

    public partial class CntrlHarmonogramy : ICntrlHarmonogramy
    {
        /// <summary>
        /// Returns rows in day order. Within a day, the basic or split rows come first, then one
        /// row per non-basic hours record. If the contract does not overlap the month, the loop
        /// never runs and an empty array is returned.
        /// </summary>
        public KPCzPEwidWydrukDanePracy[] DajDaneDoWydrukuKPCzPEwidZPodzialemWgAbsencji(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac, DSHarmonogramy.KPCzPEwidDataTable daneKPCzPEwid)
        {
            List<KPCzPEwidWydrukDanePracy> danePracy = new List<KPCzPEwidWydrukDanePracy>();
            IDaneHarmonogramy da = IoC.DajObiekt<IDaneHarmonogramy>();
            ICntrlAbsencje ca = IoC.DajObiekt<ICntrlAbsencje>();
            ICntrlHarmonogramy ch = IoC.DajObiekt<ICntrlHarmonogramy>();
            // Enumerated again for every day of the loop, so each per-day lookup below scans the
            // whole table.
            var rw = daneKPCzPEwid.Cast<DSHarmonogramy.KPCzPEwidRow>();

            // Code that tells a day's basic-hours record from the other hours types; both
            // comparisons below ignore case.
            string rodzajGodzinPodstawoweKod = KPEnumRozszerzenia.DajKod(RodzajGodzinPracyEnum.Podstawowe);
            DateTime poczatekMca = rokMiesiac.PoczatekMiesiaca;
            DateTime koniecMca = rokMiesiac.KoniecMiesiaca;

            // ustalenia ograniczeń dla umowy
            ICntrlZatrudnienie cznUm = IoC.DajObiekt<ICntrlZatrudnienie>();
            KrotkieDaneUmowy duKrotkie = cznUm.DajUmoweKrotkieDane(umowaId);
            DateTime dataOdUmowy = duKrotkie.DataUmowyOd;
            DateTime dataDoUmowy = DateTime.MaxValue;
            // A termination date wins over the agreed end date whenever it is set. With neither
            // date set, the contract end stays open at DateTime.MaxValue.
            if (duKrotkie.DataZakoncz.HasValue && duKrotkie.DataZakoncz.Value < dataDoUmowy)
            {
                dataDoUmowy = duKrotkie.DataZakoncz.Value;
            }
            else if (duKrotkie.DataUmowyDo.HasValue && duKrotkie.DataUmowyDo.Value < dataDoUmowy)
            {
                dataDoUmowy = duKrotkie.DataUmowyDo.Value;
            }

            //skladniki delegacji
            var arrayAbsencji = ca.DajAbsencjeWOkresie(umowaId, poczatekMca, koniecMca, true);
            var skDel = XSlSkPl.DajSkladnikiOTypieLubSySlow("D", "D");
            // An absence is dropped only when its code matches the Kod of one of those components.
            // Absences with no code are kept, and a null component list keeps them all.
            arrayAbsencji = arrayAbsencji.Where(k => skDel == null || k.kodAbsencji == null || !skDel.Select(s => s.Kod).Contains(k.kodAbsencji)).ToArray();

            // Calendar rows are fetched one day past each end of the month, so the day-type and
            // time-system lookups also cover the day before the first day and the day after the
            // last.
            var diJakorKPlik = ca.KPJakiKalPrac(umowaId, true, poczatekMca.AddDays(-1), koniecMca.AddDays(1));
            Dictionary<DateTime, RodzajDnia> dodRodzajDnia = new Dictionary<DateTime, RodzajDnia>();
            Dictionary<DateTime, char> dodSystemCzasu = new Dictionary<DateTime, char>();
            // The whole calendar dictionary is loaded once and then searched in memory by calendar
            // number for each calendar row.
            var daneKalendarzy = Infra.Bazy.Narzedzia.DataTable2Obiekt<KPSlKalen>(KPSlKalen.DajWszystko(new DataSet()), KPSlKalen.DataRow2KPSlKalen);
            // Both dictionaries are filled with Add, so the calendar rows must hold at most one
            // entry per date; a repeated date would throw ArgumentException.
            foreach (var kalRow in diJakorKPlik)
            {
                if (!kalRow.IsKPKalenDatyRodzajDniaNull())
                {
                    dodRodzajDnia.Add(kalRow.KPKalenDatyDataDD, RodzajDnia.RodzajDniaSymbol(kalRow.KPKalenDatyRodzajDnia));
                }

                var nrKal = kalRow.Kalendarz;
                var daneSyst = daneKalendarzy.FirstOrDefault(k => k.nrKal == nrKal);
                if (daneSyst != null)
                {
                    dodSystemCzasu.Add(kalRow.KPKalenDatyDataDD, daneSyst.systemCzasuPracy);
                }
            }

            // Cached norm periods: knorOkresBiezacy holds the one containing the day before the
            // current day, knorOkresPoprzedni the one containing the current day, and
            // knorOkresNast the one containing the next day. Each is read again only when its day
            // leaves the cached okresNOd..okresNDo range.
            KPKalenNorOkres knorOkresBiezacy = null;
            KPKalenNorOkres knorOkresPoprzedni = null;
            KPKalenNorOkres knorOkresNast = null;

            // Runs from the later of contract start and month start to the earlier of month end
            // and contract end, both inclusive. For example, a contract starting on the 10th of a
            // 30-day month gives 21 days.
            for (DateTime dataDD = Math2.Max(dataOdUmowy, poczatekMca); dataDD <= Math2.Min(koniecMca, dataDoUmowy); dataDD = dataDD.AddDays(1))
            {
                DateTime dataDDnast = dataDD.AddDays(1);
                DateTime dataDDprzed = dataDD.AddDays(-1);
                // The previous day's period is looked up only while that day lies inside the
                // contract. On the contract's first day it becomes null and is then filled from
                // the current day's period below. On the first lookup, the other two caches are
                // seeded with the same period and then checked against their own days.
                if (knorOkresBiezacy == null || !(knorOkresBiezacy.okresNOd <= dataDDprzed && dataDDprzed <= knorOkresBiezacy.okresNDo))
                {
                    if (dataOdUmowy <= dataDDprzed && dataDDprzed <= dataDoUmowy)
                    {
                        var kalPrzdhourek2 = ca.KPJakiKalPrac(umowaId, dataDDprzed);
                        knorOkresBiezacy = da.DajKPKalenNorOkresNaDzien(kalPrzdhourek2.Kalendarz, dataDDprzed);
                        if (knorOkresPoprzedni == null)
                        {
                            knorOkresPoprzedni = knorOkresBiezacy;
                            knorOkresNast = knorOkresBiezacy;
                        }
                    }
                    else
                    {
                        knorOkresBiezacy = null;
                    }
                }

                // Reading the current day's period again also resets the next-day cache to it, so
                // the following check decides whether the next day needs its own lookup.
                if (knorOkresPoprzedni == null || !(knorOkresPoprzedni.okresNOd <= dataDD && dataDD <= knorOkresPoprzedni.okresNDo))
                {
                    var kalRow2 = ca.KPJakiKalPrac(umowaId, dataDD);
                    knorOkresPoprzedni = da.DajKPKalenNorOkresNaDzien(kalRow2.Kalendarz, dataDD);
                    knorOkresNast = knorOkresPoprzedni;
                    if (knorOkresBiezacy == null)
                    {
                        knorOkresBiezacy = knorOkresPoprzedni;
                    }
                }

                // A next day outside the contract triggers no lookup; the current day's period is
                // reused instead.
                if (knorOkresNast == null || !(knorOkresNast.okresNOd <= dataDDnast && dataDDnast <= knorOkresNast.okresNDo))
                {
                    if (dataOdUmowy <= dataDDnast && dataDDnast <= dataDoUmowy)
                    {
                        var kalRow2 = ca.KPJakiKalPrac(umowaId, dataDDnast);
                        knorOkresNast = da.DajKPKalenNorOkresNaDzien(kalRow2.Kalendarz, dataDDnast);
                    }
                    else
                    {
                        knorOkresNast = knorOkresPoprzedni;
                    }
                }

                List<KPCzPEwidWydrukDanePracy> dpTmp = new List<KPCzPEwidWydrukDanePracy>();
                KPCzPEwidWydrukDanePracy nowa = new KPCzPEwidWydrukDanePracy();
                nowa.DataDD = dataDD;
                DniGodzRobocze wcp;
                // Nominal hours stay null when the calendar query reports no working time for the
                // day.
                if (ca.KPKalCzasRob(dataDD, dataDD, umowaId, out wcp))
                {
                    nowa.GodzNom = wcp.GodzinyRobocze.InfraSqlHM;
                }

                // Only the first basic-hours record of the day is used. It may be null, and that
                // null is passed on to PrzepiszDaneDoWydrukuKPCzPEwid and tested again before
                // building the work span.
                var godzinyPodstawoweCzEwid = rw.FirstOrDefault(k => k.DataDD == dataDD && string.Equals(k.RodzajGodzin, rodzajGodzinPodstawoweKod, StringComparison.OrdinalIgnoreCase));

                PrzepiszDaneDoWydrukuKPCzPEwid(nowa, godzinyPodstawoweCzEwid, knorOkresBiezacy, knorOkresPoprzedni, knorOkresNast, dodRodzajDnia, dodSystemCzasu);

                // Matches by exact DateTime equality, so only absences whose dataOd equals this
                // day's value are split in here.
                var zdSimple = arrayAbsencji.Where(k => k.dataOd == dataDD).ToArray();
                if (zdSimple.Length == 0)
                {
                    dpTmp.Add(nowa);
                }
                else if (zdSimple.Length == 1 && !nowa.GodzPracyHarm.HasValue)
                {
                    // With one absence and no scheduled work hours, the day's row itself becomes
                    // the absence: it takes the absence code, and its nominal hours become the
                    // absence time. The row is already in the list, so fields set after Add still
                    // reach the output.
                    dpTmp.Add(nowa);
                    nowa.CzasAbsencji = nowa.GodzNom;
                    nowa.KodGodzin = zdSimple[0].kodAbsencji;
                }
                else
                {
                    // skoro występuje to mogą istnieć absencje na dany dzien lub godzinki
                    // nalezy wyznaczyć przedziały czasowe dla absencji i przywracać pracę w odstępach czasowych gdzie jej nie ma
                    PrzedzialCzasu pzPraca = null;
                    // Reached with two or more absences, or with one absence on a day with
                    // scheduled work. The work span is built only when the row has a start date,
                    // start and end hours, and a basic-hours record. Otherwise the unsplit row is
                    // kept and the absence rows follow it.
                    if (nowa.DataRozp.HasValue && nowa.GodzRozp.HasValue && nowa.GodzZak.HasValue && godzinyPodstawoweCzEwid != null)
                    {
                        // The span starts at DataRozp plus GodzRozp and ends at DataRozp plus
                        // GodzZak plus the record's CustSumaGodzAbs, so it is widened by the
                        // absence hours. For example, start 8:00, end 12:00 and 4 absence hours
                        // give a span from 8:00 to 16:00.
                        pzPraca = new PrzedzialCzasu(nowa.DataRozp.Value.Add((TimeSpan)WymiarCzasuHMS.FromInfraSqlHM(nowa.GodzRozp.Value)), nowa.DataRozp.Value.Add((TimeSpan)(WymiarCzasuHMS.FromInfraSqlHM(nowa.GodzZak.Value) + WymiarCzasuHMS.FromInfraSqlHM(godzinyPodstawoweCzEwid.CustSumaGodzAbs))));
                    }
                    else
                    {
                        dpTmp.Add(nowa);
                    }
                    // Absences missing dataOd or dataDo are left out of the split and produce no
                    // row of their own.
                    Tuple<PrzedzialCzasu, KPAbsenc>[] pzAbsencji = zdSimple.Where(k => k.dataOd.HasValue && k.dataDo.HasValue).Select(k => new { Okres = new PrzedzialCzasu(k.dataOd.Value, k.dataDo.Value), ObiektAbsencji = k }).OrderBy(k => k.Okres.DataOd).Select(k => new Tuple<PrzedzialCzasu, KPAbsenc>(k.Okres, k.ObiektAbsencji)).ToArray();

                    // The work pieces are whatever Roznica returns for the span against all
                    // absence intervals. Without a span there are none, and only absence rows
                    // follow.
                    PrzedzialCzasu[] pzDoZaraportowania = pzPraca != null ? pzPraca.Roznica(pzAbsencji.Select(k => k.Item1).ToArray()) : new PrzedzialCzasu[0];
                    var zdWszystkie = pzDoZaraportowania.Select(k => new { Okres = k, CzyPraca = true, ObiektAbsencji = (KPAbsenc)null }).Union(pzAbsencji.Select(k => new { Okres = k.Item1, CzyPraca = false, ObiektAbsencji = k.Item2 }));

                    // Set after the first work piece. Later pieces carry only their own span, so
                    // the day's extra-hours columns and GodzNom enter
                    // WyliczSumeDanychPracyWydrukKPCzPEwid only once.
                    bool pierwszePrzypisaniePracy = false;
                    foreach (var zdItems in zdWszystkie.OrderBy(k => k.Okres.DataOd))
                    {
                        if (zdItems.CzyPraca)
                        {
                            // Each work piece keeps the day's code, hours type and time system.
                            // Its own start, end and length become the scheduled hours.
                            KPCzPEwidWydrukDanePracy pr = new KPCzPEwidWydrukDanePracy()
                            {
                                DataDD = dataDD,
                                KodGodzin = nowa.KodGodzin,
                                DataRozp = zdItems.Okres.DataOd.Value.Date,
                                DataZak = zdItems.Okres.DataDo.Value.Date,
                                GodzRozp = new WymiarCzasuHMS(zdItems.Okres.DataOd.Value).InfraSqlHM,
                                GodzZak = new WymiarCzasuHMS(zdItems.Okres.DataDo.Value).InfraSqlHM,
                                GodzPracyHarm = new WymiarCzasuHMS(zdItems.Okres.WyliczDlugosc()).InfraSqlHM,
                                RodzajGodzin = nowa.RodzajGodzin,
                                SystemCzasuPracy = nowa.SystemCzasuPracy
                            };

                            // przypisanie do pierwszego rekordu nadgodzin i innych godzin ponad normę nominalną
                            if (!pierwszePrzypisaniePracy)
                            {
                                pr.Godz2ZmBezNocy = nowa.Godz2ZmBezNocy;
                                pr.Godz3ZmBezNocy = nowa.Godz3ZmBezNocy;
                                pr.GodzDniWolne = nowa.GodzDniWolne;
                                pr.GodzGotowosci = nowa.GodzGotowosci;
                                pr.GodzNocne = nowa.GodzNocne;
                                pr.GodzNom = nowa.GodzNom;
                                pr.GodzPracyNadl = nowa.GodzPracyNadl;
                                pr.GodzSWiN = nowa.GodzSWiN;
                            }

                            dpTmp.Add(pr);
                            pierwszePrzypisaniePracy = true;
                        }
                        else
                        {
                            var ka = zdItems.ObiektAbsencji;
                            // Absence rows take their time from godzRobocze and their clock times
                            // from godzRozpocz and godzZakoncz. Both clock times must be set,
                            // because .Value is read.
                            KPCzPEwidWydrukDanePracy pr = new KPCzPEwidWydrukDanePracy()
                            {
                                DataDD = dataDD,
                                KodGodzin = ka.kodAbsencji,
                                CzasAbsencji = ka.godzRobocze,
                                DataRozp = ka.dataOd.Value.Date,
                                DataZak = ka.dataDo.Value.Date,
                                GodzRozp = new WymiarCzasuHMS(ka.godzRozpocz.Value).InfraSqlHM,
                                GodzZak = new WymiarCzasuHMS(ka.godzZakoncz.Value).InfraSqlHM,
                            };
                            dpTmp.Add(pr);
                        }
                    }
                }

                // Every other hours type recorded for the day gets its own row, filled the same
                // way as the basic row and placed after the basic or split rows.
                IEnumerable<DSHarmonogramy.KPCzPEwidRow> kpego = rw.Where(k => k.DataDD == dataDD && !string.Equals(k.RodzajGodzin, rodzajGodzinPodstawoweKod, StringComparison.OrdinalIgnoreCase));
                foreach (var item in kpego)
                {
                    KPCzPEwidWydrukDanePracy gg = new KPCzPEwidWydrukDanePracy();
                    gg.DataDD = dataDD;
                    PrzepiszDaneDoWydrukuKPCzPEwid(gg, item, knorOkresBiezacy, knorOkresPoprzedni, knorOkresNast, dodRodzajDnia, dodSystemCzasu);

                    dpTmp.Add(gg);
                }

                danePracy.AddRange(dpTmp);
            }

            return danePracy.ToArray();
        }

        /// <summary>
        /// Each null column counts as zero. Values are converted from InfraSqlHM to DecimalHM
        /// before adding, so the sums are plain arithmetic, and are converted back to InfraSqlHM at
        /// the end.
        /// </summary>
        public KPCzPEwidWydrukSumaDanychPrac WyliczSumeDanychPracyWydrukKPCzPEwid(KPCzPEwidWydrukDanePracy[] dane)
        {
            var tt = new KPCzPEwidWydrukSumaDanychPrac();
            foreach (var item in dane)
            {
                tt.SumaGodzNom += WymiarCzasuHMS.FromInfraSqlHM(item.GodzNom ?? decimal.Zero).DecimalHM;
                tt.SumaCzasAbs += WymiarCzasuHMS.FromInfraSqlHM(item.CzasAbsencji ?? decimal.Zero).DecimalHM;
                tt.SumaGodzPracHarm += WymiarCzasuHMS.FromInfraSqlHM(item.GodzPracyHarm ?? decimal.Zero).DecimalHM;
                tt.SumaGodzPracNadl += WymiarCzasuHMS.FromInfraSqlHM(item.GodzPracyNadl ?? decimal.Zero).DecimalHM;
                tt.SumaGodz2ZmBezNocy += WymiarCzasuHMS.FromInfraSqlHM(item.Godz2ZmBezNocy ?? decimal.Zero).DecimalHM;
                tt.SumaGodz3ZmBezNocy += WymiarCzasuHMS.FromInfraSqlHM(item.Godz3ZmBezNocy ?? decimal.Zero).DecimalHM;
                tt.SumaGodzNocne += WymiarCzasuHMS.FromInfraSqlHM(item.GodzNocne ?? decimal.Zero).DecimalHM;
                tt.SumaGodzSWiN += WymiarCzasuHMS.FromInfraSqlHM(item.GodzSWiN ?? decimal.Zero).DecimalHM;
                tt.SumaGodzDniWolne += WymiarCzasuHMS.FromInfraSqlHM(item.GodzDniWolne ?? decimal.Zero).DecimalHM;
                tt.SumaGodzGotowosci += WymiarCzasuHMS.FromInfraSqlHM(item.GodzGotowosci ?? decimal.Zero).DecimalHM;
            }

            // Both control sums are taken while every sum is still in DecimalHM, before the
            // conversions below; moving them later would mix the two forms. The payroll sum adds
            // absence time, scheduled work and the extra columns, leaving out nominal and
            // readiness hours.
            tt.SumaKontrolnaGodzinDlaPlac = tt.SumaCzasAbs + tt.SumaGodzPracHarm + tt.SumaGodzPracNadl + tt.SumaGodz2ZmBezNocy + tt.SumaGodz3ZmBezNocy + tt.SumaGodzNocne + tt.SumaGodzSWiN + tt.SumaGodzDniWolne;
            // Nominal minus absence minus scheduled work, which goes negative when recorded time
            // exceeds the norm. For example, 168 nominal, 16 absence and 150 scheduled hours give
            // 2.
            tt.SumaKontrolnaCzasuPracy = tt.SumaGodzNom - tt.SumaCzasAbs - tt.SumaGodzPracHarm;
            tt.SumaGodzNom = WymiarCzasuHMS.FromDecimalHM(tt.SumaGodzNom).InfraSqlHM;
            tt.SumaCzasAbs = WymiarCzasuHMS.FromDecimalHM(tt.SumaCzasAbs).InfraSqlHM;
            tt.SumaGodzPracHarm = WymiarCzasuHMS.FromDecimalHM(tt.SumaGodzPracHarm).InfraSqlHM;
            tt.SumaGodzPracNadl = WymiarCzasuHMS.FromDecimalHM(tt.SumaGodzPracNadl).InfraSqlHM;
            tt.SumaGodz2ZmBezNocy = WymiarCzasuHMS.FromDecimalHM(tt.SumaGodz2ZmBezNocy).InfraSqlHM;
            tt.SumaGodz3ZmBezNocy = WymiarCzasuHMS.FromDecimalHM(tt.SumaGodz3ZmBezNocy).InfraSqlHM;
            tt.SumaGodzNocne = WymiarCzasuHMS.FromDecimalHM(tt.SumaGodzNocne).InfraSqlHM;
            tt.SumaGodzSWiN = WymiarCzasuHMS.FromDecimalHM(tt.SumaGodzSWiN).InfraSqlHM;
            tt.SumaGodzDniWolne = WymiarCzasuHMS.FromDecimalHM(tt.SumaGodzDniWolne).InfraSqlHM;
            tt.SumaKontrolnaGodzinDlaPlac = WymiarCzasuHMS.FromDecimalHM(tt.SumaKontrolnaGodzinDlaPlac).InfraSqlHM;
            tt.SumaKontrolnaCzasuPracy = WymiarCzasuHMS.FromDecimalHM(tt.SumaKontrolnaCzasuPracy).InfraSqlHM;
            tt.SumaGodzGotowosci = WymiarCzasuHMS.FromDecimalHM(tt.SumaGodzGotowosci).InfraSqlHM;

            return tt;
        }

        /// <summary>
        /// The unit and the position are read as of the last day of the month, so a change during
        /// the month shows its final state.
        /// </summary>
        public KPCzPEwidWydrukDaneNaglowkowe DajDaneNaglowkoweKPCzPEwidWydruk(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac)
        {
            ICntrlKPWspolne wspolne = IoC.DajObiekt<ICntrlKPWspolne>();
            IDaneHarmonogramy da = IoC.DajObiekt<IDaneHarmonogramy>();
            // Reads the first row returned for the contract's record number. If the call returns
            // no rows, the typed-table indexer throws.
            DSXKOPNazwiskoImiona.XKOPRow dUm = wspolne.DajNazwiskoImionaOsob(XKPConst.SymbolXNagObEw, new int[] { umowaId.NrEwid }).XKOP[0];

            SymbolOpis komorkaOrg = da.DajKomorkePracownikaNaDzien(umowaId, rokMiesiac.KoniecMiesiaca);

            SymbolOpis stanowiskoPracyPrac = da.DajStanowikoPracyPracNaDzien(umowaId, rokMiesiac.KoniecMiesiaca);
            string operTworzSporz = da.DajOperatoraTworzacegoKPCzPBilans(umowaId, rokMiesiac);

            // The preparing operator is described from the current login of upr. The approving
            // operator is the one da reports as creator of the month's KPCzPBilans, or an empty
            // string when there is none.
            string uprLogin = upr.Login;
            KPCzPEwidWydrukDaneNaglowkowe r = new KPCzPEwidWydrukDaneNaglowkowe()
            {
                // dane osoby
                ImiePracownika = dUm.Imie1,
                NazwiskoPracownika = dUm.Nazwisko,
                KomorkaOrg = komorkaOrg,
                StanowiskoPracy = stanowiskoPracyPrac,
                OperatorSporzadzajacy = upr.DajOpisUzytkownika(uprLogin),
                OperatorZatwierdzajacy = operTworzSporz != null ? upr.DajOpisUzytkownika(operTworzSporz) : string.Empty
            };

            return r;
        }
    }
}
