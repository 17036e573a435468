/*
 * Produces the contact-change export. Only ZMIANAKONTAKTU events are read and grouped by NrEwid,
 * and each person gets one participant record carrying one contact-change section.
 */
using Infra.KP.XSDSchematy.PPK.GrupaPPKXML;
using Infra.Typy;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra.KP.PPK.PlikiWymiany.GrupaPPK_XML
{
    public class PlikPPKDaneKontaktu : PlikPPKBazowy
    {
        public PlikPPKDaneKontaktu(string sciezkaFolderu, List<string> bledyIUwagi) : base(sciezkaFolderu, bledyIUwagi)
        {

        }

        /// <returns>Zwraca nazwe pliku + rozszerzenie</returns>
        public override string DajNazwePliku()
        {
            return "03-DaneKontaktu-" + DateTime.Now.ToString("yyyyMMddHHmm") + ".ppk";
        }

        protected override void TworzDaneSzczegolowe(string idPPK, ppk pliPPK, DSPPK ds)
        {
            IEnumerable<DSPPK.KPKOP_PPKRow> wszystkieRejestrowaneEwidRows = ds.KPKOP_PPK.Where(r => r.Zdarzenie == SchematyIdentyfikatorow.ZdarzenieZCinsEnum.ZMIANAKONTAKTU.ToString());
            var wszystkieRejestrowaneEwid = wszystkieRejestrowaneEwidRows.GroupBy(z => z.NrEwid).Select(grupa => new { NrEwid = grupa.Key, Zdarzenia = grupa.Select(row => KPKOP_PPK.DataRow2KPKOP_PPK(row)).ToArray() });

            List<uczestnik> uczestnicy = new List<uczestnik>();
            foreach (var zdarzeniaWgEwid in wszystkieRejestrowaneEwid)
            {
                var nrEwid = zdarzeniaWgEwid.NrEwid;

                // Only one event per person is reported; when there are more, a message naming the
                // person is added.
                if (zdarzeniaWgEwid.Zdarzenia.Length > 1)
                {
                    bledyIUwagi.Add("UWAGA: osoba o numerze: " + zdarzeniaWgEwid.NrEwid + " ma zarejestrowane wiele zdarzeń typu ZMIANA_KONTAKTU do zgłoszenia. Zgłoszone zostanie tylko jedno z nich.");
                }
                // First follows the dataset's row order; a group is never empty, so First cannot
                // throw here.
                var zdarzenieRejestracji = zdarzeniaWgEwid.Zdarzenia.First();

                uczestnik uczestnik = StworzUczestnika(nrEwid);

                uczestnik.Item = SekcjaDaneKontaktuZmiana(zdarzenieRejestracji);

                uczestnicy.Add(uczestnik);
            }

            pliPPK.DANE_UCZESTNIKA = uczestnicy.ToArray();
        }

        /// <summary>
        /// A blank email or phone becomes null so that element is left out; the change date
        /// requires dataPrzystapieniaZmiany to have a value.
        /// </summary>
        private sekcjaDaneKontaktuZmiana SekcjaDaneKontaktuZmiana(KPKOP_PPK zdarzenie)
        {
            sekcjaDaneKontaktuZmiana sekcjaDaneKontaktuZmiana = new sekcjaDaneKontaktuZmiana()
            {
                DATA_ZMIANY = zdarzenie.dataPrzystapieniaZmiany.Value,
                KONTAKT_EMAIL = WartoscNiepustaLubNull(zdarzenie.kontaktEMail),
                KONTAKT_TEL = WartoscNiepustaLubNull(zdarzenie.kontaktTelefon)
            };
            return sekcjaDaneKontaktuZmiana;
        }
    }
}
