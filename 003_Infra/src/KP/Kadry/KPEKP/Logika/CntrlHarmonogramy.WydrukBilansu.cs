/*
 * Turns rows of a work-time balance table into data for printed balance reports. Each of the three
 * report methods first keeps the rows for the requested calendar number and, if set, the chosen
 * employment status and organizational unit. It then groups the rows by unit, by person, or by
 * unit and then person. Within each group it builds one record per year, month and OkresR, adding
 * every row's hours into it through SumujDaneBilCzPWydruk. SumujZbiorDanychBilCzPWydruk adds
 * already built records into one total, and each call works only with the lists and arrays it
 * creates itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Infra.KP.Kadry.KPEKP.Model;
using static Infra.KP.Kadry.KPEKP.Model.DSHarmonogramy;
using Infra.KP.Slowniki;
using Infra.KP.Wspolne.Logika;
using Infra.Typy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPEKP.Logika
{
    public partial class CntrlHarmonogramy : ICntrlHarmonogramy
    {
        #region ICntrlHarmonogramy Members

        /// <summary>
        /// Returns one entry per organizational unit that has matching rows, each holding one
        /// summed record per distinct Rok, Miesiac and OkresR. Entries come in the order their keys
        /// first appear in the table, because GroupBy keeps that order. For example, unit A rows
        /// for January and February plus unit B rows for January give two entries: A with two
        /// records and B with one. An empty table or no matching rows gives an empty array.
        /// </summary>
        public BilCzPWydrukKomorkaDane[] WyliczDaneOBilansieCzasuPracyWydrukWgKomStat(ParametryWydrukuBilansu parametry, KPCzPBilansDataTable dane)
        {
            var komWydrBil = new List<BilCzPWydrukKomorkaDane>();

            // The calendar filter is always applied. The optional filters below add conditions to
            // the same lazy query, and all of them run only when the grouping is enumerated in the
            // loop.
            var danePoFiltrach = dane.Where(row => row.NrKal == parametry.NrKal);

            if (parametry.StatusOsob != StatusUmowyEnum.Wszystkie)
            {
                // Rows are matched against the status code from DajKod. Wszystkie skips this
                // filter, so rows of every status pass.
                danePoFiltrach = danePoFiltrach.Where(d => d.KPKUPiCStatusZatrudn == parametry.StatusOsob.DajKod());
            }

            if (parametry.Komorka != null)
            {
                // A null Komorka means rows from all units are kept.
                danePoFiltrach = danePoFiltrach.Where(d => d.KPKHPKomorka == parametry.Komorka.Symbol);
            }

            // The shared service is taken from the IoC container on every call and is used only to
            // name the units.
            ICntrlKPWspolne cntrlKPWspolne = Infra.Testy.IoC.DajObiekt<ICntrlKPWspolne>();

            // The lookup is keyed by unit code and keeps the code with its short name.
            // ToDictionary throws if the service returns the same code twice.
            var komorkiOrg =
                cntrlKPWspolne.DajKomorkiOrganizacyjne(XKPConst.SymbolSlKOrg).ToDictionary(k => k.kod, k => new SymbolOpis(k.kod, k.nazwaSkr));

            var daneGrupowane = danePoFiltrach.GroupBy(d => d.KPKHPKomorka);

            foreach (var grupa in daneGrupowane)
            {
                var daneWgKom = new BilCzPWydrukKomorkaDane();
                // The dictionary indexer throws KeyNotFoundException when a row's unit symbol is
                // not among the fetched units.
                daneWgKom.Komorka = komorkiOrg[grupa.Key];
                var daneRokMiesiac = new List<BilCzPWydrukDane>();

                // OkresR is part of the key. Two rows from the same month with different OkresR
                // therefore give two records with the same RokMiesiac.
                var daneWgRokuMiesiaca = grupa.GroupBy(d => new { d.Rok, d.Miesiac, d.OkresR });

                foreach (var gruparm in daneWgRokuMiesiaca)
                {
                    var bilansCzPwydrukDane = new BilCzPWydrukDane();

                    bilansCzPwydrukDane.RokMiesiac = new RokMiesiac { Rok = gruparm.Key.Rok, Miesiac = gruparm.Key.Miesiac };
                    bilansCzPwydrukDane.OkresR = gruparm.Key.OkresR;
                    // Every row in the group adds its values into this one record.
                    foreach (var bilansRow in gruparm)
                    {
                        SumujDaneBilCzPWydruk(bilansCzPwydrukDane, bilansRow);
                    }

                    daneRokMiesiac.Add(bilansCzPwydrukDane);
                }

                daneWgKom.DaneWKomorce = daneRokMiesiac.ToArray();

                komWydrBil.Add(daneWgKom);
            }

            return komWydrBil.ToArray();
        }

        /// <summary>
        /// Gives the per-person report over all matching rows with no unit breakdown. Unlike the
        /// unit report, it also fills each record's work period.
        /// </summary>
        public BilCzPWydrukPracDane[] WyliczDaneOBilansieCzasuPracyWydrukOgolemImienny(ParametryWydrukuBilansu parametry, KPCzPBilansDataTable dane)
        {
            var pracWnydr = new List<BilCzPWydrukPracDane>();

            var danePoFiltrach = dane.Where(row => row.NrKal == parametry.NrKal);

            if (parametry.StatusOsob != StatusUmowyEnum.Wszystkie)
            {
                danePoFiltrach = danePoFiltrach.Where(d => d.KPKUPiCStatusZatrudn == parametry.StatusOsob.DajKod());
            }

            if (parametry.Komorka != null)
            {
                danePoFiltrach = danePoFiltrach.Where(d => d.KPKHPKomorka == parametry.Komorka.Symbol);
            }

            // The person key holds NrEwid as well as the name parts. Two people with identical
            // names stay separate, while one NrEwid with differently written names becomes two
            // entries.
            var daneGrupowane = danePoFiltrach.GroupBy(d => new
                                                                {
                                                                    d.XKOPNazwisko,
                                                                    d.XKOPImie1,
                                                                    d.XKOPImie2,
                                                                    d.NrEwid
                                                                });

            foreach (var grupa in daneGrupowane)
            {
                var daneImieNazwisko = new BilCzPWydrukPracDane();
                // Trim drops the trailing space left when XKOPImie2 is empty, so "Surname First "
                // becomes "Surname First".
                daneImieNazwisko.NazwiskoImie = (grupa.Key.XKOPNazwisko + " " + grupa.Key.XKOPImie1 + " " + grupa.Key.XKOPImie2).Trim();
                daneImieNazwisko.NrEwid = grupa.Key.NrEwid;

                var daneRokMiesiac = new List<BilCzPWydrukDane>();

                var daneWgRokuMiesiaca = grupa.GroupBy(d => new { d.Rok, d.Miesiac, d.OkresR });

                foreach (var gruparm in daneWgRokuMiesiaca)
                {
                    var bilansCzPwydrukDane = new BilCzPWydrukDane();

                    bilansCzPwydrukDane.RokMiesiac = new RokMiesiac { Rok = gruparm.Key.Rok, Miesiac = gruparm.Key.Miesiac };
                    bilansCzPwydrukDane.OkresR = gruparm.Key.OkresR;

                    foreach (var bilansRow in gruparm)
                    {
                        SumujDaneBilCzPWydruk(bilansCzPwydrukDane, bilansRow);
                    }
                    // The period runs from the earliest OkresPracyOd to the latest OkresPracyDo in
                    // the group, ignoring any gaps. For example, rows for days 1–10 and 15–31 give
                    // days 1–31.
                    bilansCzPwydrukDane.OkresPracy = new PrzedzialCzasu(gruparm.Min(g => g.OkresPracyOd), gruparm.Max(g => g.OkresPracyDo));
                    
                    daneRokMiesiac.Add(bilansCzPwydrukDane);
                }

                daneImieNazwisko.DaneDlaPracownika = daneRokMiesiac.ToArray();

                pracWnydr.Add(daneImieNazwisko);
            }

            return pracWnydr.ToArray();
        }

        /// <summary>
        /// Nests three levels: unit, then person within the unit, then year, month and OkresR
        /// within the person. A person with rows in two units shows up under both.
        /// </summary>
        public BilCzPWydrukKomorkaPracDane[] WyliczDaneOBilansieCzasuPracyWydrukWgKomImienny(ParametryWydrukuBilansu parametry, KPCzPBilansDataTable dane)
        {
            var komWydrBil = new List<BilCzPWydrukKomorkaPracDane>();

            var danePoFiltrach = dane.Where(row => row.NrKal == parametry.NrKal);

            if (parametry.StatusOsob != StatusUmowyEnum.Wszystkie)
            {
                danePoFiltrach = danePoFiltrach.Where(d => d.KPKUPiCStatusZatrudn == parametry.StatusOsob.DajKod());
            }

            if (parametry.Komorka != null)
            {
                danePoFiltrach = danePoFiltrach.Where(d => d.KPKHPKomorka == parametry.Komorka.Symbol);
            }

            ICntrlKPWspolne cntrlKPWspolne = Infra.Testy.IoC.DajObiekt<ICntrlKPWspolne>();

            var komorkiOrg =
                cntrlKPWspolne.DajKomorkiOrganizacyjne(XKPConst.SymbolSlKOrg).ToDictionary(k => k.kod, k => new SymbolOpis(k.kod, k.nazwaSkr));

            var daneGrupowane = danePoFiltrach.GroupBy(d => d.KPKHPKomorka);

            foreach (var grupa in daneGrupowane)
            {
                var daneWgKom = new BilCzPWydrukKomorkaPracDane();
                daneWgKom.Komorka = komorkiOrg[grupa.Key];
                var daneImieNazwisko = new List<BilCzPWydrukPracDane>();

                // Uses the same person key as the per-person report, but applied only to this
                // unit's rows.
                var daneWgImieNazwisko = grupa.GroupBy(d => new { d.XKOPNazwisko, d.XKOPImie1, d.XKOPImie2, d.NrEwid });

                foreach (var gruparm in daneWgImieNazwisko)
                {
                    var bilansCzPwydrukDane = new BilCzPWydrukPracDane();

                    bilansCzPwydrukDane.NazwiskoImie = (gruparm.Key.XKOPNazwisko + " " + gruparm.Key.XKOPImie1 + " " + gruparm.Key.XKOPImie2).Trim();
                    bilansCzPwydrukDane.NrEwid = gruparm.Key.NrEwid;

                    var daneRokMiesiac = new List<BilCzPWydrukDane>();

                    var daneWgRokuMiesiaca = gruparm.GroupBy(d => new { d.Rok, d.Miesiac, d.OkresR });

                    foreach (var gruparmr in daneWgRokuMiesiaca)
                    {
                        var bilansCzPwydrukPracDane = new BilCzPWydrukDane();

                        bilansCzPwydrukPracDane.RokMiesiac = new RokMiesiac { Rok = gruparmr.Key.Rok, Miesiac = gruparmr.Key.Miesiac };
                        bilansCzPwydrukPracDane.OkresR = gruparmr.Key.OkresR;
                        foreach (var bilansRow in gruparmr)
                        {
                            SumujDaneBilCzPWydruk(bilansCzPwydrukPracDane, bilansRow);
                        }
                        // Sets the work period the same way as the per-person report, limited to
                        // this unit's rows for the month.
                        bilansCzPwydrukPracDane.OkresPracy = new PrzedzialCzasu(gruparmr.Min(g => g.OkresPracyOd), gruparmr.Max(g => g.OkresPracyDo));

                        daneRokMiesiac.Add(bilansCzPwydrukPracDane);
                    }

                    bilansCzPwydrukDane.DaneDlaPracownika = daneRokMiesiac.ToArray();

                    daneImieNazwisko.Add(bilansCzPwydrukDane);
                }

                daneWgKom.DanePracWKomorce = daneImieNazwisko.ToArray();

                komWydrBil.Add(daneWgKom);
            }

            return komWydrBil.ToArray();
        }

        /// <summary>
        /// Adds one table row into the record. Each column is converted from the SQL hour-minute
        /// form by WymiarCzasuHMS.FromInfraSqlHM before it is added, so results build up across all
        /// rows of a group.
        /// </summary>
        private void SumujDaneBilCzPWydruk(BilCzPWydrukDane daneBilCzP, KPCzPBilansRow bilansRow)
        {
            daneBilCzP.GodzNomPrac += WymiarCzasuHMS.FromInfraSqlHM(bilansRow.GodzNomMC);
            // Total worked time is regular hours plus paid overtime plus both kinds of overtime
            // taken back as time off. For example, 160 + 8 + 4 + 2 gives 174. Paid overtime and
            // GodzNadlZaWolneWnZak are therefore counted here and again in their own fields below.
            daneBilCzP.GodzPrzepracOgolem += WymiarCzasuHMS.FromInfraSqlHM(bilansRow.GodzPracyH)
                                             + WymiarCzasuHMS.FromInfraSqlHM(bilansRow.GodzNadlPlatne)
                                             + WymiarCzasuHMS.FromInfraSqlHM(bilansRow.GodzNadlZaWolneWnPrac)
                                             + WymiarCzasuHMS.FromInfraSqlHM(bilansRow.GodzNadlZaWolneWnZak);
            daneBilCzP.GodzPrzepracNadlPlatne += WymiarCzasuHMS.FromInfraSqlHM(bilansRow.GodzNadlPlatne);
            daneBilCzP.GodzAbsenc += WymiarCzasuHMS.FromInfraSqlHM(bilansRow.GodzAbsencji);
            daneBilCzP.GodzNieuspr += WymiarCzasuHMS.FromInfraSqlHM(bilansRow.CustGodzAbsNieuspr);
            daneBilCzP.BilansOkresu += WymiarCzasuHMS.FromInfraSqlHM(bilansRow.GodzBZOR);
            daneBilCzP.BilansNormyTyg += WymiarCzasuHMS.FromInfraSqlHM(bilansRow.GodzBZORNT);
            daneBilCzP.GodzNadlWnZak += WymiarCzasuHMS.FromInfraSqlHM(bilansRow.GodzNadlZaWolneWnZak);
        }

        /// <summary>
        /// Adds already built records field by field into a new record, over the same eight fields
        /// that SumujDaneBilCzPWydruk fills. RokMiesiac, OkresR and OkresPracy are not set on the
        /// result. An empty sequence returns a new record with nothing added.
        /// </summary>
        public BilCzPWydrukDane SumujZbiorDanychBilCzPWydruk(IEnumerable<BilCzPWydrukDane> dane)
        {
            var wynik = new BilCzPWydrukDane();

            foreach (var bilCzPWydrukDane in dane)
            {
                wynik.GodzNomPrac += bilCzPWydrukDane.GodzNomPrac;
                wynik.GodzPrzepracOgolem += bilCzPWydrukDane.GodzPrzepracOgolem;
                wynik.GodzPrzepracNadlPlatne += bilCzPWydrukDane.GodzPrzepracNadlPlatne;
                wynik.GodzAbsenc += bilCzPWydrukDane.GodzAbsenc;
                wynik.GodzNieuspr += bilCzPWydrukDane.GodzNieuspr;
                wynik.BilansOkresu += bilCzPWydrukDane.BilansOkresu;
                wynik.BilansNormyTyg += bilCzPWydrukDane.BilansNormyTyg;
                wynik.GodzNadlWnZak += bilCzPWydrukDane.GodzNadlWnZak;
            }

            return wynik;
        }

        #endregion
    }
}
