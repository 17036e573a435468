/*
 * Builds, opens, closes, reads and saves monthly work schedules of employee contracts, and derives
 * schedule figures from calendar, absence and time-card data. Schedule generation goes day by day
 * through DajDaneZKalendarzaDlaHarmonogramu, which scales the calendar's nominal hours by the
 * contract's etat and attaches any absence. Data access and the other controllers are fetched from
 * Infra.Testy.IoC inside each method rather than held in fields, so the only shared state is the
 * upr permission object. Writing methods run inside a transaction of IDaneHarmonogramy or an
 * ITransakcjaBD, which is closed with a flag that is true only after every step finished. Time
 * values move between InfraSqlHM and DecimalHM through WymiarCzasuHMS, with sums built in
 * DecimalHM.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.KP.Kadry.KPEKP.DostepDoDanych;
using Infra.Obliczenia;
using Infra.Bezpieczenstwo;
using Infra.XInfra.Wspolne;
using Infra.KP.Dziedzinowa;
using Infra.KP.OkresyObrachunkowe.Dziedzinowa;

namespace Infra.KP.Kadry.KPEKP.Logika
{
    public partial class CntrlHarmonogramy : ICntrlHarmonogramy
    {
        /// <summary>
        /// Supplies the login stamped on generated schedule rows and the permissions checked when
        /// filtering people and deciding whether editing is allowed.
        /// </summary>
        private Uprawnienia upr = null;

        public CntrlHarmonogramy(Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>Kontroler z dostępem do danych podanym przez wołającego (import); dane bierze i tak z IoC, gdzie wołający rejestruje ten sam obiekt.</summary>
        public CntrlHarmonogramy(Uprawnienia upr, IDaneHarmonogramy bazaDanych)
            : this(upr)
        {
        }

        /// <summary>
        /// Gets the contract's calendar number and etat for the day from ICntrlAbsencje, reads that
        /// calendar's data for the day, and turns it into one schedule day's nominal hours, break,
        /// absence and day kind. Throws InvalidOperationException when the calendar has no data for
        /// the day, which aborts any generation built on it.
        /// </summary>
        public DaneHarmZKalen DajDaneZKalendarzaDlaHarmonogramu(int nrEwid, string typUmowy, string nrUmowy, DateTime dataDD)
        {
            ICntrlAbsencje cntrlAbsencje = Infra.Testy.IoC.DajObiekt<ICntrlAbsencje>();
            DSHarmonogramy ds = new DSHarmonogramy();
            DSAbsencje.KPKHPRow row = cntrlAbsencje.KPJakiKalPrac(nrEwid, typUmowy, nrUmowy, dataDD);
            Infra.Testy.IoC.DajObiekt<IDaneHarmonogramy>().DajKPKalenDaty(ds.KPKalenDaty, row.Kalendarz, dataDD, typUmowy, nrUmowy, nrEwid);
            if (ds.KPKalenDaty.Count == 0)
                throw new InvalidOperationException("Brak danych o kalendarzu nr " + row.Kalendarz.ToString() + " na dzien: " + dataDD.ToShortDateString());
            // The first row carries the calendar values; the remaining rows are read only for
            // their absence data.
            DSHarmonogramy.KPKalenDatyRow kalendarzRow = ds.KPKalenDaty[0];
            // Nominal hours are converted to DecimalHM, multiplied by the etat fraction parsed
            // from row.Etat and converted back to InfraSqlHM, so a part-time contract gets a
            // proportional norm.
            decimal godzNom = WymiarCzasuHMS.FromInfraSqlHM(kalendarzRow.GodzNom).DecimalHM;
            decimal by = godzNom;
            godzNom = godzNom * default(WymiarEtatu).FromString00L00M(row.Etat).DecimalEtat;
            godzNom = WymiarCzasuHMS.FromDecimalHM(godzNom).InfraSqlHM;
            decimal godzAbsencji = 0;
            int? nrAbsencji = null;
            // When several rows carry an absence, the last one's number and hours win.
            foreach (DSHarmonogramy.KPKalenDatyRow rowKAL in ds.KPKalenDaty)
            {
                if (!rowKAL.IsKPAbsencNrAbsencjiNull() && rowKAL.KPAbsencNrAbsencji > 0)
                {
                    nrAbsencji = rowKAL.KPAbsencNrAbsencji;
                    // On a day with no nominal hours the absence hours stay 0, even though the
                    // absence number is still returned.
                    if (godzNom > 0)
                    {
                        // An hourly absence counts its end time minus its start time, using only
                        // the Hours and Minutes parts of the span; a whole-day absence counts the
                        // full scaled norm.
                        if (rowKAL.KPAbsencGodzinowa)
                        {
                            TimeSpan ts = rowKAL.KPAbsencGodzZakoncz - rowKAL.KPAbsencGodzRozpocz;
                            godzAbsencji = new WymiarCzasuHMS()
                            {
                                Godziny = ts.Hours,
                                Minuty = ts.Minutes
                            }.InfraSqlHM;
                        }
                        else
                            godzAbsencji = godzNom;
                    }
                       
                }
            }
            // The scaled value is read as whole hours plus two fractional digits of minutes; when
            // scaling left exactly 60 in those digits it is carried to the next hour, e.g. 7.60
            // gives hoursAlign 7, minutesAlign 60 and a norm of 8.
            int hoursAlign = (int)godzNom;
            int minutesAlign = (int)((godzNom - hoursAlign) * 100);
            if (minutesAlign == 60)
                godzNom = hoursAlign + 1;
            return new DaneHarmZKalen()
            {
                GodzNom = godzNom,
                GRoz1Zm = kalendarzRow.IsKPKalenNorOkresGRoz1ZmNull() ? (DateTime?)null : kalendarzRow.KPKalenNorOkresGRoz1Zm,
                IlGodzPrzerw = kalendarzRow.KPKalenNorOkresIlGodzPrzerw,
                NrAbsencji = nrAbsencji,
                GodzAbsencji = godzAbsencji,
                NrKalendarza = row.Kalendarz,
                OkresR = kalendarzRow.OkresR,
                RodzajDnia = kalendarzRow.RodzajDnia
            };
        }

        /// <summary>
        /// Generates one schedule row per day of the given month for a contract and inserts them
        /// all. Every row is built before the transaction starts, so a day without calendar data
        /// throws before anything is written.
        /// </summary>
        public void KPEKP_HARCZP_Generuj(int nrEwid, string typUmowy, string nrUmowy, int rokH, int miesiacH)
        {
            IDaneHarmonogramy iDaneHarm = Infra.Testy.IoC.DajObiekt<IDaneHarmonogramy>();
            List<KPHarmCzP> harmonogramyWpisa = new List<KPHarmCzP>();
            ICntrlZatrudnienie cntrlZatrudnienie = Infra.Testy.IoC.DajObiekt<ICntrlZatrudnienie>();
            Infra.KP.Wspolne.Model.KrotkieDaneUmowy krotkieDaneUmowy = cntrlZatrudnienie.DajUmoweKrotkieDane(new UmowaIdentyfikator(nrEwid, typUmowy[0], nrUmowy));
            // The range starts at the later of the month's first day and the contract start.
            DateTime dataOd = Math2.Max(new DateTime(rokH, miesiacH, 1), krotkieDaneUmowy.DataUmowyOd);
            DateTime dataDo = new DateTime(rokH, miesiacH, 1).AddMonths(1).AddDays(-1);
            // The range ends on the month's last day, cut to DataZakoncz when that is earlier;
            // DataUmowyDo cuts it only when DataZakoncz does not. A contract starting after the
            // month gives an empty range, so no rows are built and the transaction only opens and
            // closes.
            if (krotkieDaneUmowy.DataZakoncz.HasValue && krotkieDaneUmowy.DataZakoncz.Value < dataDo)
                dataDo = krotkieDaneUmowy.DataZakoncz.Value;
            else if (krotkieDaneUmowy.DataUmowyDo.HasValue && krotkieDaneUmowy.DataUmowyDo.Value < dataDo)
                dataDo = krotkieDaneUmowy.DataUmowyDo.Value;
            ICntrlAbsencje cntrlAbsencje = Infra.Testy.IoC.DajObiekt<ICntrlAbsencje>();
            DSHarmonogramy ds = new DSHarmonogramy();
            for (DateTime data = dataOd; data <= dataDo; data = data.AddDays(1))
            {
                var daneZKal = DajDaneZKalendarzaDlaHarmonogramu(nrEwid, typUmowy, nrUmowy, data);
                // typUmowy[0] takes only the first character of the contract type, so an empty
                // string throws. Each row is stamped with the operator login and the current time.
                KPHarmCzP harm = new KPHarmCzP(
                    typUmowy[0],
                    nrEwid,
                    nrUmowy,
                    data,
                    daneZKal.OkresR,
                    daneZKal.NrKalendarza,
                    daneZKal.GodzNom,
                    daneZKal.RodzajDnia,
                    daneZKal.GRoz1Zm,
                    '1',
                    daneZKal.NrAbsencji,
                    daneZKal.GodzAbsencji,
                    '1',
                    daneZKal.IlGodzPrzerw,
                    false,
                    upr.Login,
                    DateTime.Now
                    );
                harmonogramyWpisa.Add(harm);
            }
            bool ok = false;
            // rozTrans starts true so that, if OtworzTransakcje itself throws, the finally block
            // still calls ZamknijTransakcje(false); afterwards it holds what OtworzTransakcje
            // returned, and only a true result makes this call close the transaction.
            bool rozTrans = true;
            try
            {

                rozTrans = iDaneHarm.OtworzTransakcje();
                foreach (var dophar in harmonogramyWpisa)
                {
                    iDaneHarm.DopiszHarmonogram(dophar);
                }
                // ok becomes true only after every insert, so ZamknijTransakcje gets false
                // whenever an insert threw.
                ok = true;
            }
            finally
            {
                if (rozTrans)
                    iDaneHarm.ZamknijTransakcje(ok);
            }
        }

        /// <summary>
        /// Fills dt with people matching the group-action conditions (calendar, month, chosen cells
        /// by kod, contract group), then removes rows of employees the operator may not edit.
        /// </summary>
        public void DajOsobyDoOtwarciaZamknieciaHarmonogramu(DSHarmonogramy.HarCzPOtwZamkMCDataTable dt, WarunkiAkcjiGrupowej warunki)
        {
            ICntrlXSlowOperator cntrlOperator = Infra.Testy.IoC.DajObiekt<ICntrlXSlowOperator>();
            IDaneHarmonogramy iDaneHarm = Infra.Testy.IoC.DajObiekt<IDaneHarmonogramy>();
            iDaneHarm.DajDaneHarCzPOtworzZamknijMC(dt, warunki.NrKalendarza, warunki.RokMiesiac.Rok, warunki.RokMiesiac.Miesiac
                , warunki.WybraneKomorki.Select(kom => kom.kod).ToArray(), warunki.GrupaUmow);
            // One timestamp is taken so every permission check is made for the same moment.
            DateTime dataAkt = DateTime.Now;
            foreach (DSHarmonogramy.HarCzPOtwZamkMCRow row in dt)
            {
                if (!cntrlOperator.CzyUprawniony("XKOP", XKPConst.SymbolXNagObEw, upr.Login, "Edycja", row.NrEwid.ToString(), dataAkt))
                {
                    row.Delete();
                }
            }
            // Rows are only marked as deleted during the loop; AcceptChanges removes them from the
            // table and leaves the remaining rows unchanged.
            dt.AcceptChanges();
        }

        /// <summary>
        /// Opens or creates the month's schedule for each selected person, allowed only when the
        /// firm's period for that month has status "O" or "OZ".
        /// </summary>
        public void OtworzHarmonogramDlaOsob(DSHarmonogramy.HarCzPOtwZamkMCRow[] osoby, RokMiesiac rokMiesiac)
        {
            IDaneHarmonogramy iDaneHarm = Infra.Testy.IoC.DajObiekt<IDaneHarmonogramy>();
            var fDK = KPOkresySprawozdawcze.DajObiekt(CntrlXOkresy.okresFirmy.okresO, rokMiesiac.Rok, rokMiesiac.Miesiac);
            if (fDK.status != "O" && fDK.status != "OZ")
                throw new InvalidOperationException("Nie można otworzyć harmonogramu w zamkniętym miesiącu");
            bool ok = false;
            bool rozTrans = true;
            try
            {
                rozTrans = iDaneHarm.OtworzTransakcje();
                // All persons share one transaction, so a failure for any of them leaves ok false
                // for the whole batch.
                foreach (var row in osoby)
                {
                    // A null KPHarmCzPZamkniety means the person has no schedule for the month, so
                    // one is generated; a closed schedule is reopened; an open one is left as it
                    // is. KPEKP_HARCZP_Generuj runs its own OtworzTransakcje/rozTrans pattern
                    // inside this transaction.
                    if (row.IsKPHarmCzPZamknietyNull())
                    {
                        KPEKP_HARCZP_Generuj(row.NrEwid, row.TypUmowy, row.NrUmowy, rokMiesiac.Rok, rokMiesiac.Miesiac);
                    }
                    else if (row.KPHarmCzPZamkniety)
                    {
                        iDaneHarm.OtworzHarmonogram(row.TypUmowy, row.NrEwid, row.NrUmowy, rokMiesiac.Rok, rokMiesiac.Miesiac);
                    }
                }
                ok = true;
            }
            finally
            {
                if (rozTrans)
                    iDaneHarm.ZamknijTransakcje(ok);
            }
        }

        /// <summary>
        /// Closes the month's schedule of each given contract in one transaction, with the same
        /// period status check as opening; the contract type is turned into its code by
        /// KPEnumRozszerzenia.DajKod.
        /// </summary>
        public void ZamknijHarmonogramDlaOsob(UmowaIdentyfikator[] osoby, RokMiesiac rokMiesiac)
        { 
            IDaneHarmonogramy iDaneHarm = Infra.Testy.IoC.DajObiekt<IDaneHarmonogramy>();
            var fDK = KPOkresySprawozdawcze.DajObiekt(CntrlXOkresy.okresFirmy.okresO, rokMiesiac.Rok, rokMiesiac.Miesiac);
            if (fDK.status != "O" && fDK.status != "OZ")
                throw new InvalidOperationException("Nie można zamknąć harmonogramu w zamkniętym miesiącu");
            bool ok = false;
            bool rozTrans = true;
            try
            {
                rozTrans = iDaneHarm.OtworzTransakcje();
                foreach (var row in osoby)
                {
                    iDaneHarm.ZamknijHarmonogram(KPEnumRozszerzenia.DajKod(row.TypUmowy), row.NrEwid, row.NrUmowy, rokMiesiac.Rok, rokMiesiac.Miesiac);
                }
                ok = true;
            }
            finally
            {
                if (rozTrans)
                    iDaneHarm.ZamknijTransakcje(ok);
            }
        }

        /// <summary>
        /// Reloads dt with the contract's schedule for the month and adds display values: the day
        /// kind from the calendar data for the same date and the computed end of work.
        /// </summary>
        public void DajHarmonogramDlaUmowyDaty(DSHarmonogramy.KPHarmCzPDataTable dt, UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac)
        {
            IDaneHarmonogramy iDaneHarm = Infra.Testy.IoC.DajObiekt<IDaneHarmonogramy>();
            ICntrlAbsencje cntrlAbs = Infra.Testy.IoC.DajObiekt<ICntrlAbsencje>();
            dt.Clear();
            iDaneHarm.DajHarmonogramyUmowyZData(dt, umowaId, rokMiesiac);
            // One calendar query covers the whole month; each schedule row takes the first
            // calendar row with the same date and keeps its own day kind when none matches or the
            // match has no day kind.
            var absencje = cntrlAbs.KPJakiKalPrac(umowaId, true, rokMiesiac.PoczatekMiesiaca, rokMiesiac.KoniecMiesiaca);
            foreach (DSHarmonogramy.KPHarmCzPRow row in dt)
            {
                var absKal = absencje.FirstOrDefault(r => !r.IsKPKalenDatyDataDDNull() && r.KPKalenDatyDataDD == row.DataDD);
                if (absKal != null && !absKal.IsKPKalenDatyRodzajDniaNull())
                    row.KPKalenDatyRodzajDnia = absKal.KPKalenDatyRodzajDnia;
                DateTime? koniec = DajGodzZakoncz(row);
                if(koniec.HasValue)
                    row.CustGodzZakoncz = koniec.Value;
                else
                    row.SetCustGodzZakonczNull();
            }
            // AcceptChanges makes the added values part of the loaded state, so they do not appear
            // as pending edits.
            dt.AcceptChanges();
        }

        /// <summary>
        /// Returns null when no planned start is set, otherwise the start plus nominal hours plus
        /// break. Hours and minutes are added separately and AddMinutes handles the carry: a 6:00
        /// start, 7 h 45 min of work and a 0 h 30 min break give AddHours(7) then AddMinutes(75),
        /// i.e. 14:15.
        /// </summary>
        public DateTime? DajGodzZakoncz(DSHarmonogramy.KPHarmCzPRow row)
        {
            if (row.IsPlanRozpPracyNull())
                return null;
            else
            {
                DateTime rozp = row.PlanRozpPracy;
                WymiarCzasuHMS czasPracy = WymiarCzasuHMS.FromInfraSqlHM(row.GodzNomin);
                WymiarCzasuHMS czasRoz = WymiarCzasuHMS.FromInfraSqlHM(row.PlanGodzPrzerwy);

                return rozp.AddHours(czasPracy.Godziny + czasRoz.Godziny).AddMinutes(czasPracy.Minuty + czasRoz.Minuty);
            }

        }

        /// <summary>
        /// Computes the month's schedule figures: norm days and hours come unchanged from
        /// DajDaneNormyDlaUmowy, while working days, working hours and absence hours are counted
        /// from the rows of dt.
        /// </summary>
        public WskaznikiHarmonogramu DajWskaznikiDlaHarmonogramu(DSHarmonogramy.KPHarmCzPDataTable dt, UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac)
        {
            IDaneHarmonogramy iDaneHarm = Infra.Testy.IoC.DajObiekt<IDaneHarmonogramy>();
            int iloscDniNormy = 0;
            decimal iloscGodzinNormy = 0;
            int iloscDni = 0;
            decimal iloscGodzin = 0;
            decimal godzAbs = 0;

            iDaneHarm.DajDaneNormyDlaUmowy(umowaId, rokMiesiac, out iloscDniNormy, out iloscGodzinNormy);
            foreach (DSHarmonogramy.KPHarmCzPRow row in dt)
            {
                // Only days with positive nominal hours count as working days.
                if (row.GodzNomin > 0)
                {
                    iloscDni++;
                    iloscGodzin += WymiarCzasuHMS.FromInfraSqlHM(row.GodzNomin).DecimalHM;
                }
                if (!row.IsNrAbsencjiNull() && row.NrAbsencji > 0)
                {
                    // An absence day counts its recorded absence hours, so an hourly absence
                    // counts only its own span.
                    decimal ga = WymiarCzasuHMS.FromInfraSqlHM(row.GodzAbs).DecimalHM;
                    godzAbs += ga;
                }
            }
            // Sums are built in DecimalHM and converted to InfraSqlHM once, after all rows are
            // added.
            iloscGodzin = WymiarCzasuHMS.FromDecimalHM(iloscGodzin).InfraSqlHM;
            godzAbs = WymiarCzasuHMS.FromDecimalHM(godzAbs).InfraSqlHM;
            WskaznikiHarmonogramu wsk = new WskaznikiHarmonogramu()
            {
                DniRobNorma = iloscDniNormy,
                GodzRobNorma = iloscGodzinNormy,
                DniRobocze = iloscDni,
                GodzRobocze = iloscGodzin,
                GodzAbsencji = godzAbs
            };
            return wsk;
        }

        /// <summary>
        /// Gives the same figures as DajWskaznikiDlaHarmonogramu, but counted from time-card rows
        /// instead of schedule rows.
        /// </summary>
        public WskaznikiHarmonogramu DajWskaznikiDlaKartyCzasuPracy(DSHarmonogramy.KPCzPEwidDataTable dt, UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac)
        {
            IDaneHarmonogramy iDaneHarm = Infra.Testy.IoC.DajObiekt<IDaneHarmonogramy>();
            int iloscDniNormy = 0;
            decimal iloscGodzinNormy = 0;
            // A date can have several time-card rows, so working days are counted as distinct
            // dates in a set rather than per row.
            HashSet<DateTime> dniRoboczeDD = new HashSet<DateTime>();
            decimal iloscGodzin = 0;
            decimal godzAbs = 0;

            iDaneHarm.DajDaneNormyDlaUmowy(umowaId, rokMiesiac, out iloscDniNormy, out iloscGodzinNormy);
            foreach (DSHarmonogramy.KPCzPEwidRow row in dt)
            {
                // Only rows with RodzajGodzin "0" and positive CzasPracy add working hours and
                // working days.
                if (row.RodzajGodzin == "0" && row.CzasPracy > 0)
                {
                    if (!dniRoboczeDD.Contains(row.DataDD))
                        dniRoboczeDD.Add(row.DataDD);
                    iloscGodzin += WymiarCzasuHMS.FromInfraSqlHM(row.CzasPracy).DecimalHM;
                }
                // Absence hours come from every row that has CustSumaGodzAbs, whatever its
                // RodzajGodzin.
                if (!row.IsCustSumaGodzAbsNull())
                {
                    decimal ga = WymiarCzasuHMS.FromInfraSqlHM(row.CustSumaGodzAbs).DecimalHM;
                    godzAbs += ga;
                }
            }
            iloscGodzin = WymiarCzasuHMS.FromDecimalHM(iloscGodzin).InfraSqlHM;
            godzAbs = WymiarCzasuHMS.FromDecimalHM(godzAbs).InfraSqlHM;
            WskaznikiHarmonogramu wsk = new WskaznikiHarmonogramu()
            {
                DniRobNorma = iloscDniNormy,
                GodzRobNorma = iloscGodzinNormy,
                DniRobocze = dniRoboczeDD.Count,
                GodzRobocze = iloscGodzin,
                GodzAbsencji = godzAbs
            };
            return wsk;
        }

        /// <summary>
        /// Returns true only when dt has rows and none of them has Zamkniety set; an empty table
        /// gives false.
        /// </summary>
        public bool CzyHarmonogramOtwarty(DSHarmonogramy.KPHarmCzPDataTable dt)
        {
            bool czyZamkniety = false;
            if (dt.Count > 0)
            {
                czyZamkniety = dt.Cast<DSHarmonogramy.KPHarmCzPRow>().FirstOrDefault(row => row.Zamkniety) == null;
            }
            else
                czyZamkniety = false;
            return czyZamkniety;
        }

        /// <summary>
        /// Editing needs a non-empty table, the KP/EKP/HARCZP/EDYCJA permission and no closed row
        /// as judged by CzyHarmonogramOtwarty.
        /// </summary>
        public bool CzyMozliwaEdycjaHarmonogramu(DSHarmonogramy.KPHarmCzPDataTable dt)
        {
            if (dt.Count > 0)
            {
                bool czyOtwartyHarm = CzyHarmonogramOtwarty(dt);
                return upr.CzyUprawniony("KP", "EKP", "HARCZP", "EDYCJA") && czyOtwartyHarm;
            }
            else
                return false;
        }

        /// <summary>
        /// Writes one changed row through the data layer; the batch overload calls it with both
        /// flags false and does the absence and time-card work itself.
        /// </summary>
        public void ZapiszZmianyHarmonogramu(KPHarmCzP wiersz, bool poprawAbsencje, bool poprawKartePracy)
        {
            IDaneHarmonogramy iDaneHarm = Infra.Testy.IoC.DajObiekt<IDaneHarmonogramy>();
            iDaneHarm.ZmienWierszHarmonogramu(wiersz);
        }

        /// <summary>
        /// Saves changed schedule rows, then optionally re-fits their absences to the new schedule
        /// and refreshes the time card, all inside one ITransakcjaBD.
        /// </summary>
        public void ZapiszZmianyHarmonogramu(KPHarmCzP[] wiersze, bool poprawAbsencje, bool poprawKartePracy)
        {
            List<KPAbsenc> absencjeDoPoprawy = new List<KPAbsenc>();
            ICntrlAbsencje cntrlAbsencje = Infra.Testy.IoC.DajObiekt<ICntrlAbsencje>();
            UmowaIdentyfikator umowaId = null;
            // The contract is taken from the first row, so all rows are expected to share it; with
            // no rows umowaId stays null and the time card is not refreshed.
            if (wiersze != null && wiersze.Length > 0)
                umowaId = new UmowaIdentyfikator(wiersze[0].nrEwid.Value, wiersze[0].typUmowy.Value, wiersze[0].nrUmowy);
            using(ITransakcjaBD iTrans = Infra.Testy.IoC.DajObiekt< ITransakcjaBD>())
            {
                foreach (KPHarmCzP wiersz in wiersze)
                {
                    ZapiszZmianyHarmonogramu(wiersz, false, false);
                    // An absence covering several changed days is fetched and processed once for
                    // each such day.
                    if (poprawAbsencje && wiersz.nrAbsencji.HasValue)
                    {
                        absencjeDoPoprawy.Add(cntrlAbsencje.DajWierszAbsencji(wiersz.nrEwid.Value,
                            KPEnumParser.DajTypUmowy(wiersz.typUmowy.ToString()), wiersz.nrAbsencji.Value));
                    }
                }
                foreach(KPAbsenc absencja in absencjeDoPoprawy)
                {
                    if (absencja.godzinowa.Value)
                    {
                        WymiarCzasuHMS godzRozpocz = new WymiarCzasuHMS(absencja.godzRozpocz.Value);
                        WymiarCzasuHMS godzZakoncz = new WymiarCzasuHMS(absencja.godzZakoncz.Value);
                        DateTime dataOd = absencja.dataOd.Value.Date;
                        DateTime dataDo = absencja.dataDo.Value.Date;
                        // First throws when no changed row falls on the absence's start day, which
                        // leaves the transaction without its commit call.
                        var row = wiersze.First(w => w.dataDD.Value.Date == absencja.dataOd.Value.Date);
                        //poprawiamy zgodnie z harmonogramem
                        PrzedzialCzasu okr1 = new PrzedzialCzasu(dataOd.Add((TimeSpan)godzRozpocz), dataDo.Add((TimeSpan)godzZakoncz));
                        PrzedzialCzasu okr2 = cntrlAbsencje.SPR_ABSUP_Godz(umowaId, okr1, CzasAbsencjiEnum.koniecPracy);
                        if (okr2 == null)
                            cntrlAbsencje.UsunAbsencje(absencja);
                        else if (okr1 != okr2)
                        {
                            absencja.dataOd = okr2.DataOd.Value.Date;
                            absencja.dataDo = okr2.DataDo.Value.Date;
                            absencja.godzRozpocz = okr2.DataOd.Value;
                            absencja.godzZakoncz = okr2.DataDo.Value;
                            cntrlAbsencje.KPEKP_ABS_Zapisz(XKPConst.SymbolModulu, absencja, false, true, false);
                        }
                    }
                    else
                        cntrlAbsencje.KPEKP_ABS_Zapisz(XKPConst.SymbolModulu, absencja, false, true, false);
                }
                if (poprawKartePracy && umowaId != null)
                {
                    // The time card is refreshed over the span from the earliest to the latest
                    // changed day.
                    DateTime od = wiersze.Select(w => w.dataDD.Value).Min();
                    DateTime ddo = wiersze.Select(w => w.dataDD.Value).Max();
                    KPEKP_CZEWID_Aktualizuj(umowaId, od, ddo, null, null);
                }
                // Commit is requested only after every step succeeded; an exception skips this
                // line, so the using block disposes the transaction without it.
                iTrans.ZatwierdzPrzyDispose();
            }
        }

        /// <summary>
        /// Passes the request for one day's schedule row straight to the data layer.
        /// </summary>
        public KPHarmCzP DajWierszHarmonogramu(int nrEwid, string typUmowy, string nrUmowy, DateTime dataDD)
        {
            IDaneHarmonogramy iDaneHarm = Infra.Testy.IoC.DajObiekt<IDaneHarmonogramy>();
            return iDaneHarm.DajWierszHarmonogramu(nrEwid, typUmowy, nrUmowy, dataDD);
        }

        public KPHarmCzP[] DajWierszeHarmonogramu(int nrEwid, string typUmowy, string nrUmowy, DateTime dataOd, DateTime dataDo)
        {
            IDaneHarmonogramy iDaneHarm = Infra.Testy.IoC.DajObiekt<IDaneHarmonogramy>();
            return iDaneHarm.DajWierszeHarmonogramu(nrEwid, typUmowy, nrUmowy, dataOd, dataDo);
        }

        /// <summary>
        /// True when a schedule exists for the calendar; only when none does and nrKal is given is
        /// the second query made, checking whether the employee works by that calendar.
        /// </summary>
        public bool CzyPracownikMaHarmonogramLubPracejeWgKal(UmowaIdentyfikator umowaId, RokMiesiac rokMiesiac, int? nrKal)
        {
            IDaneHarmonogramy iDaneHarm = Infra.Testy.IoC.DajObiekt<IDaneHarmonogramy>();
            return iDaneHarm.CzyIstniejeHarmonogramDlaKal(umowaId, rokMiesiac, nrKal) ||
                (nrKal.HasValue && iDaneHarm.CzyPracownikPracujeZKalendarzem(umowaId, rokMiesiac, nrKal.Value));
        }


        /// <summary>
        /// Picks the day kind symbol: working day when nominal hours are positive, otherwise the
        /// holiday's type if the date is a holiday, then Niedziela for Sunday, else Wolny. A
        /// Saturday with 0 hours and no holiday entry gives Wolny, while a holiday with 8 nominal
        /// hours still counts as a working day.
        /// </summary>
        public string UstalRodzajDniaDlaHarmonogramow(decimal godzNom, DateTime dataDD)
        {
            IDaneHarmonogramy iDaneHarm = Infra.Testy.IoC.DajObiekt<IDaneHarmonogramy>();
            string rd;
            if (godzNom > 0)
                rd = ((SymbolOpis)RodzajDnia.Roboczy).Symbol;
            else
            {
                XSwieta swieto = iDaneHarm.DajSwietoDlaDaty(dataDD);
                if (swieto != null)
                    rd = swieto.rodzajSwieta;
                else
                {
                    if (dataDD.DayOfWeek == DayOfWeek.Sunday)
                        rd = ((SymbolOpis)RodzajDnia.Niedziela).Symbol;
                    else
                        rd = ((SymbolOpis)RodzajDnia.Wolny).Symbol;
                }
            }
            return rd;
        }
        
    }
}
