/*
 * Produces the declarations export, turning each person's registration, change, resignation and
 * resumption events into declaration sections. TworzDaneSzczegolowe selects rows of those four
 * event types from the dataset, groups them by NrEwid and converts each row. It then asks
 * sekcjaDaneDeklaracji for the sections each event yields. A person gets a participant record only
 * when at least one section results, so an event that changes nothing is dropped.
 */
using Infra.KP.XSDSchematy.PPK.GrupaPPKXML;
using Infra.Typy;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra.KP.PPK.PlikiWymiany.GrupaPPK_XML
{
    public class PlikPPKDaneDeklaracji : PlikPPKBazowy
    {
        public PlikPPKDaneDeklaracji(string sciezkaFolderu, List<string> bledyIUwagi) : base(sciezkaFolderu, bledyIUwagi)
        {

        }

        /// <returns>Zwraca nazwe pliku + rozszerzenie</returns>
        public override string DajNazwePliku()
        {
            // Local timestamp to the minute, so two exports in the same minute get the same name.
            return "02-DaneDeklaracji-" + DateTime.Now.ToString("yyyyMMddHHmm") + ".ppk";
        }

        protected override void TworzDaneSzczegolowe(string idPPK, ppk pliPPK, DSPPK ds)
        {
            IEnumerable<DSPPK.KPKOP_PPKRow> wszystkieRejestrowaneEwidRows = ds.KPKOP_PPK.Where(r => r.Zdarzenie == SchematyIdentyfikatorow.ZdarzenieZCinsEnum.REJESTRACJA.ToString() ||
                                                                                                     r.Zdarzenie == SchematyIdentyfikatorow.ZdarzenieZCinsEnum.ZMIANA.ToString() ||
                                                                                                     r.Zdarzenie == SchematyIdentyfikatorow.ZdarzenieZCinsEnum.REZYGNACJA.ToString() ||
                                                                                                     r.Zdarzenie == SchematyIdentyfikatorow.ZdarzenieZCinsEnum.WZNOWIENIE.ToString());
            // Groups keep the dataset's row order, and each person's sections are emitted in that
            // order.
            var wszystkieRejestrowaneEwid = wszystkieRejestrowaneEwidRows.GroupBy(z => z.NrEwid).Select(grupa => new { NrEwid = grupa.Key, Zdarzenia = grupa.Select(row => KPKOP_PPK.DataRow2KPKOP_PPK(row)).ToArray() });

            List<uczestnik> uczestnicy = new List<uczestnik>();
            foreach (var zdarzenia in wszystkieRejestrowaneEwid)
            {
                var nrEwid = zdarzenia.NrEwid;

                List<sekcjaDaneDeklaracji> ListaDeklaracji = new List<sekcjaDaneDeklaracji>();
                foreach (var zdarzenie in zdarzenia.Zdarzenia)
                {
                    ListaDeklaracji.AddRange(this.sekcjaDaneDeklaracji(zdarzenie));
                }

                // StworzUczestnika is called only here, after sections exist, so people without
                // sections cause no lookups.
                if (ListaDeklaracji.Count > 0)
                {
                    uczestnik uczestnik = StworzUczestnika(nrEwid);
                    uczestnicy.Add(uczestnik);
                    sekcjaDaneDeklaracjiWrapper wrapper = new sekcjaDaneDeklaracjiWrapper();
                    uczestnik.Item = wrapper;
                    wrapper.DEKLARACJA = ListaDeklaracji.ToArray();
                }
            }

            pliPPK.DANE_UCZESTNIKA = uczestnicy.ToArray();
        }

        /// <summary>
        /// Returns zero or more sections for one event; an event of any other type returns an empty
        /// array. Every section takes its date from dataPrzystapieniaZmiany, which must have a
        /// value.
        /// </summary>
        private sekcjaDaneDeklaracji[] sekcjaDaneDeklaracji(KPKOP_PPK zdarzenie)
        {
            List<sekcjaDaneDeklaracji> deklaracje = new List<sekcjaDaneDeklaracji>();
            // A resumption yields its own section and then also goes through the contribution
            // comparison below.
            if (zdarzenie.zdarzenie == SchematyIdentyfikatorow.ZdarzenieZCinsEnum.WZNOWIENIE.ToString())
            {
                sekcjaDaneDeklaracji sekcjaDeklaracjiWznowienia = new sekcjaDaneDeklaracji();
                sekcjaDeklaracjiWznowienia.DATA_DEKLARACJI = zdarzenie.dataPrzystapieniaZmiany.Value;
                sekcjaDeklaracjiWznowienia.TYP_DEKLARACJI = TypDeklaracji.UCZ_WZNOWIENIE;
                deklaracje.Add(sekcjaDeklaracjiWznowienia);
            }

            if (zdarzenie.zdarzenie == SchematyIdentyfikatorow.ZdarzenieZCinsEnum.REJESTRACJA.ToString() ||
                zdarzenie.zdarzenie == SchematyIdentyfikatorow.ZdarzenieZCinsEnum.ZMIANA.ToString() ||
                zdarzenie.zdarzenie == SchematyIdentyfikatorow.ZdarzenieZCinsEnum.WZNOWIENIE.ToString())
            {

                // The baseline for comparison is the record returned for this PPK id, person and
                // date; without one, the baseline is 0 percent and not individual.
                var rekOstatniegoZdarzeniaDeklaracji = KPKOP_PPK.DajOstatniaZgloszonaZmianeDeklaracji(zdarzenie.idPPK, zdarzenie.nrEwid.Value, zdarzenie.dataPrzystapieniaZmiany.Value);

                decimal poprzeniaWplataProcent = rekOstatniegoZdarzeniaDeklaracji?.indywWplataProcent.Value ?? 0;
                decimal poprzedniaWplataDodatProcent = rekOstatniegoZdarzeniaDeklaracji?.indywWplataDodatProcent.Value ?? 0;
                bool poprzedniaCzyIndywidualna = rekOstatniegoZdarzeniaDeklaracji?.czyIndywWplata.Value ?? false;

                // A basic section is emitted unless the individual flag is unchanged and either
                // the person is not individual or the percent is unchanged. Example: previous
                // individual 2 and current individual 2 gives no section. No previous record and
                // current individual 1.5 gives a section with 1.5. Previous individual and current
                // not individual gives a section with the current percent. Both non-individual
                // gives none, whatever the percents.
                if (!(poprzedniaCzyIndywidualna == zdarzenie.czyIndywWplata.Value && (!zdarzenie.czyIndywWplata.Value || poprzeniaWplataProcent == zdarzenie.indywWplataProcent)))
                {
                    //Zmieniono procent podstawowy?

                    sekcjaDaneDeklaracji sekcjaDaneDeklaracjiWplata = new sekcjaDaneDeklaracji();
                    sekcjaDaneDeklaracjiWplata.DATA_DEKLARACJI = zdarzenie.dataPrzystapieniaZmiany.Value;
                    sekcjaDaneDeklaracjiWplata.TYP_DEKLARACJI = TypDeklaracji.UCZ_ZMIANA_SKŁADKI_POD;
                    sekcjaDaneDeklaracjiWplata.PROCENT_SKLADKI = zdarzenie.indywWplataProcent.Value;
                    sekcjaDaneDeklaracjiWplata.PROCENT_SKLADKISpecified = true;
                    deklaracje.Add(sekcjaDaneDeklaracjiWplata);
                }

                // The additional percent is compared directly, regardless of the individual flag;
                // a previous 0 (or no record) and a current 1 emits a section with 1.
                if ((poprzedniaWplataDodatProcent != zdarzenie.indywWplataDodatProcent))
                {
                    //Zmieniono procent dodatkowy?

                    sekcjaDaneDeklaracji sekcjaDaneDeklaracjiWplataDodatkowa = new sekcjaDaneDeklaracji();
                    sekcjaDaneDeklaracjiWplataDodatkowa.DATA_DEKLARACJI = zdarzenie.dataPrzystapieniaZmiany.Value;
                    sekcjaDaneDeklaracjiWplataDodatkowa.TYP_DEKLARACJI = TypDeklaracji.UCZ_ZMIANA_SKŁADKI_DOD;
                    sekcjaDaneDeklaracjiWplataDodatkowa.PROCENT_SKLADKI = zdarzenie.indywWplataDodatProcent.Value;
                    sekcjaDaneDeklaracjiWplataDodatkowa.PROCENT_SKLADKISpecified = true;
                    deklaracje.Add(sekcjaDaneDeklaracjiWplataDodatkowa);
                }
            }

            // A resignation yields only this section, without contribution sections.
            if (zdarzenie.zdarzenie == SchematyIdentyfikatorow.ZdarzenieZCinsEnum.REZYGNACJA.ToString())
            {

                sekcjaDaneDeklaracji sekcjaRezygnacji = new sekcjaDaneDeklaracji();
                sekcjaRezygnacji.DATA_DEKLARACJI = zdarzenie.dataPrzystapieniaZmiany.Value;
                sekcjaRezygnacji.TYP_DEKLARACJI = TypDeklaracji.UCZ_REZYGNACJA;
                deklaracje.Add(sekcjaRezygnacji);
            }
            return deklaracje.ToArray();
        }
    }
}
