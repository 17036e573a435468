/*
 * Sums overtime-balance print data, reads a pay component and a daily norm through the harmonogram
 * data-access object resolved from IoC, and computes special-condition entries for one year and
 * month. SumujDaneBilGodzNadlWydruk adds one balance row into an accumulator supplied by the
 * caller, and SumujZbiorDanychBilGodzNadlWydruk totals several such accumulators.
 * KPKOPWarunkiSzcezgolne_WyliczS replaces the month's entries in one transaction. It first deletes
 * the old ones, then matches monthly employment statistics rows to position conditions valid in
 * the month. For each match it writes one record per interval that absences from the key leave
 * uncovered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.Wspolne;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.Testy;
using Infra.KP.Kadry.KPEKP.DostepDoDanych;
using Infra.KP.Slowniki;
using Infra.Bezpieczenstwo;
using Infra.KP.Statystyki;
using Infra.KP.Statystyki.DataSety;
using Infra.KP.Dziedzinowa;

namespace Infra.KP.Kadry.KPEKP.Logika
{
    public partial class CntrlHarmonogramy : ICntrlHarmonogramy
    {
        /// <summary>
        /// Sumowanie bilansów z tabeli do wydruku
        /// </summary>
        /// <param name="daneBilGodzNadl"></param>
        /// <param name="bilansRow"></param>
        private void SumujDaneBilGodzNadlWydruk(/* [In/Out]*/ BilGodzNadlWydrukDane daneBilGodzNadl, DSHarmonogramy.KPCzPBilansRow bilansRow)
        {
            // Each SQL hour-minute value is converted with FromInfraSqlHM and added in place, so
            // the caller must pass the same object for every row it wants accumulated.
            daneBilGodzNadl.GodzNadlZaWolneWnPrac +=
                WymiarCzasuHMS.FromInfraSqlHM(bilansRow.GodzNadlZaWolneWnPrac);
            daneBilGodzNadl.GodzNadlZaWolneWnZak +=
                WymiarCzasuHMS.FromInfraSqlHM(bilansRow.GodzNadlZaWolneWnZak);
            daneBilGodzNadl.GodzWolneZaNadl +=
                WymiarCzasuHMS.FromInfraSqlHM(bilansRow.GodzWolneZaNadl);
            // The balance grows by GodzNadlZaWolnePrzel minus GodzWolneZaNadl; for example 10:00
            // and 3:30 add 6:30, and the two Wn fields do not affect it.
            daneBilGodzNadl.Bilans +=
                WymiarCzasuHMS.FromInfraSqlHM(bilansRow.GodzNadlZaWolnePrzel) -
                WymiarCzasuHMS.FromInfraSqlHM(bilansRow.GodzWolneZaNadl);
        }

        /// <summary>
        /// Metoda zwraca 1 obiekt z wynikiem sumowania
        /// </summary>
        /// <param name="dane"></param>
        /// <returns>jeden obiekt, w którym pola są wynikami sumowania</returns>
        public BilGodzNadlWydrukDane SumujZbiorDanychBilGodzNadlWydruk(IEnumerable<BilGodzNadlWydrukDane> dane)
        {
            // With empty input the loop does not run, and the new object is returned with whatever
            // values its constructor sets.
            BilGodzNadlWydrukDane wynik = new BilGodzNadlWydrukDane();

            foreach (var d in dane)
            {
                wynik.GodzNadlZaWolneWnPrac += d.GodzNadlZaWolneWnPrac;
                wynik.GodzNadlZaWolneWnZak += d.GodzNadlZaWolneWnZak;
                wynik.GodzWolneZaNadl += d.GodzWolneZaNadl;
                wynik.Bilans += d.Bilans;
            }

            return wynik;
        }

        /// <summary>
        /// umożliwia uzyskanie informacji o skladniku plac
        /// </summary>
        /// <param name="kodSkl"></param>
        /// <returns></returns>
        public XSlSkPl DajSkladnikPlac(string kodSkl)
        {
            // The data-access object is resolved again on every call; nothing is cached here.
            IDaneHarmonogramy iDBaza = IoC.DajObiekt<IDaneHarmonogramy>();
            return iDBaza.DajSkladnikPlac(kodSkl);
        }

        /// <summary>
        /// umożliwia uzyskanie informacji o normie dobowej
        /// </summary>
        /// <param name="nrKal"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public XInfra.XKPSlowniki.KPKalenNorOkres DajNormeDobowaNaDzien(int nrKal, DateTime data)
        {
            IDaneHarmonogramy iDBaza = IoC.DajObiekt<IDaneHarmonogramy>();
            return iDBaza.DajKPKalenNorOkresNaDzien(nrKal, data);
        }

        /// <summary>
        /// Naliczenie/odlicznie składnika(tylko godzinowego)
        /// </summary>
        /// <param name="rok">rok okresu wyliczeniowego</param>
        /// <param name="mc">miesiąc okresu wyliczeniowego</param>
        /// <param name="kluczOdlicz">klucz gdzie określono odliczanie składników; z tych składników będzie wyliczane</param>
        /// <returns></returns>
        public int KPKOPWarunkiSzcezgolne_WyliczS(int rok, int mc, string kluczOdlicz)
        {
            int wstawione = 0;
            // Deleting the old records and inserting the new ones run in one transaction. Commit
            // is requested only at the end, so an exception before it leaves the previous records
            // in place.
            using (ITransakcjaBD t = IoC.DajObiekt<ITransakcjaBD>())
            {
                // Deleting before inserting means a rerun for the same month replaces the earlier
                // records instead of duplicating them.
                KPKOPWarunkiSzczegolne.UsunNaliczenieDlaRokMcZrodloDanych(rok, mc, 'S');
                DSKPSlWarSzczeg_StanowSl dskkpSlWarSzczegStan = new DSKPSlWarSzczeg_StanowSl();
                KPSlWarSzczeg_StanowSl.DajWszystkoStanowiskaPr(dskkpSlWarSzczegStan, 'S');

                RokMiesiac okres = new RokMiesiac(rok, mc);
                // A null DoDnia gives an open-ended validity period, and only conditions
                // overlapping the month are kept; the lookup groups them by position code, so one
                // position may carry several conditions.
                var warunki = dskkpSlWarSzczegStan.KPSlWarSzczeg_StanowSl.
                    Select(warunek => new
                    {
                        warunek,
                        okresWarunku = new PrzedzialCzasu(
                            warunek.OdDnia,
                            warunek.IsDoDniaNull() ? (DateTime?)null : warunek.DoDnia)
                    }).
                    Where(a => a.okresWarunku.PrzecinaSieZ(okres.JakoPrzedzialCzasu())).
                    Select(a => a.warunek).
                    ToLookup(r => r.KodStPr, r => r);

                // With no matching conditions nothing is inserted, but the deletion above is still
                // committed at the end and 0 is returned.
                if (warunki.Count > 0)
                {
                    XInfra.XKPSlowniki.DSKPSlKlZal slKlZal = new XInfra.XKPSlowniki.DSKPSlKlZal();
                    XInfra.XKPSlowniki.KPSlKlZal.DajDlaKlucza(kluczOdlicz);
                    // These component codes decide below which absences are cut out of the
                    // computed periods.
                    string[] skladnikiOdlicz = XInfra.XKPSlowniki.KPOpisKlZal.DajKodySkladnikowDlaKlZal(kluczOdlicz);

                    var iAbsencje = IoC.DajObiekt<ICntrlAbsencje>();

                    CntrlKPStatystyki cntrlStat = new CntrlKPStatystyki(upr);
                    // Monthly statistics are recalculated when they are missing or out of date, so
                    // the rows read next reflect current data.
                    if (!cntrlStat.CzyIstniejeNaliczenieMiesieczne("XKP", rok, mc) ||
                        !cntrlStat.CzyNaliczenieMiesieczneJestAktualne("XKP", rok, mc))
                    {
                        cntrlStat.PrzeliczNaliczenieMiesieczne("XKP", rok, mc);
                    }
                    var stanWymDlaMiesiaca = cntrlStat.DajWierszeMiesieczne("XKP", rok, mc, null, true);

                    foreach (DSDaneSumowanieMiesieczne.KPStZatrSRow r in stanWymDlaMiesiaca.KPStZatrS)
                    {
                        // warunki które trzeba odliczyć/naliczyć za daną umowę
                        if (warunki.Contains(r.StanowPr))
                        {
                            foreach (var d in warunki[r.StanowPr])
                            {
                                KPSlRozne ksl = KPSlRozne.DajObiekt(d.SymbSlow, d.Kod);
                                DateTime dataOd = r.DataZmiany;
                                // The end date is inclusive; for example, DataZmiany on the 1st
                                // with 10 days gives the 1st to the 10th, and the int cast drops
                                // any fractional day.
                                DateTime dataDo = dataOd.AddDays((int)r.DniEtatoPrac - 1);

                                PrzedzialCzasu okresWarunkuWykonywanyNaEtacieUmowy = new PrzedzialCzasu(d.OdDnia,
                                     d.IsDoDniaNull() ? (DateTime?)null : d.DoDnia);
                                PrzedzialCzasu okresPracyNaEtacieUmowy = new PrzedzialCzasu(dataOd, dataDo);

                                // Only days that lie both in this employment span and in the
                                // condition's validity period are counted.
                                var okresNaktorymTrzebaWyliczyc= okresPracyNaEtacieUmowy.CzescWspolna(okresWarunkuWykonywanyNaEtacieUmowy);

                                // TypUmowy[0] takes the first character, so an empty contract type
                                // string would throw here.
                                var absencje = iAbsencje.
                                        DajAbsencjeWOkresie(new UmowaIdentyfikator(r.NrEwid, r.TypUmowy[0], r.NrUmowy),
                                        new PrzedzialCzasu(dataOd, dataDo), true);

                                // Only day-based absences whose code is in the key's list are
                                // subtracted; their dates are truncated to whole days, and a null
                                // godzinowa, dataOd or dataDo throws.
                                var absencjeOdliczenie = 
                                    absencje.
                                        Where(abs => !abs.godzinowa.Value && skladnikiOdlicz.Contains(abs.kodAbsencji)).
                                        Select(abs => new PrzedzialCzasu(abs.dataOd.Value.Date, abs.dataDo.Value.Date)).
                                        ToArray();

                                    // The result is the list of sub-intervals of the common period
                                    // not covered by those absences, and each one becomes a
                                    // separate record.
                                    var obliczanieOkresyRozminasienieZakodowanychZOkresemRozliczeniowym = okresNaktorymTrzebaWyliczyc.RoznicaBezBrzeguDni(absencjeOdliczenie);

                                    foreach (var dni in obliczanieOkresyRozminasienieZakodowanychZOkresemRozliczeniowym)
                                    {
                                        // The day count is inclusive: the 5th to the 9th gives 4
                                        // days of length plus 1, that is 5. The description is cut
                                        // to 80 characters, and the record stores the current
                                        // user's login and the local time.
                                        KPKOPWarunkiSzczegolne kop = new KPKOPWarunkiSzczegolne(
                                            r.NrEwid, rok, r.PodstDodat[0], dni.DataOd.Value, r.NrUmowy,
                                            r.TypUmowy[0], dni.DataDo.Value,
                                            r.StanowPr, d.Kod, ksl.kodZus, dni.WyliczDlugosc().Days + 1,
                                            ksl.opis.Length > 80 ? ksl.opis.Substring(0, 80) : ksl.opis,
                                            d.MetodaObliczDni[0],
                                            upr.Login,
                                            DateTime.Now);

                                        kop.Dopisz();
                                        // The returned count is the number of records written, not
                                        // the number of employees or conditions.
                                        wstawione++;
                                    }

                            }
                        }
                    }
                }

                // Commit is only requested here and takes effect when the transaction is disposed,
                // so an exception before this line leaves the data unchanged.
                t.ZatwierdzPrzyDispose();
            }


            return wstawione;
        }

    }
}
