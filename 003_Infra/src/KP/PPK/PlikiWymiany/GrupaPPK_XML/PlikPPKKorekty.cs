/*
 * Produces the corrections XML export. Each PPKKorekty row of the dataset becomes its own
 * participant record with a single correction section, so a person with several rows appears
 * several times. The register letter given to the constructor is used only in the file name.
 */
using Infra.KP.XSDSchematy.PPK.GrupaPPKXML;
using Infra.Typy;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra.KP.PPK.PlikiWymiany.GrupaPPK_XML
{
    public class PlikPPKKorekty : PlikPPKBazowy
    {
        private char rejestrLP;

        public PlikPPKKorekty(string sciezkaFolderu, char rejestrLP, List<string> bledyIUwagi) : base(sciezkaFolderu, bledyIUwagi)
        {
            this.rejestrLP = rejestrLP;
        }

        /// <returns>Zwraca nazwe pliku + rozszerzenie</returns>
        public override string DajNazwePliku()
        {
            // Example: register 'A' gives 11-Korekty-A- followed by the local timestamp to the
            // minute and .ppk.
            return string.Format("11-Korekty-{0}-{1}.ppk", this.rejestrLP, DateTime.Now.ToString("yyyyMMddHHmm"));
        }

        protected override void TworzDaneSzczegolowe(string idPPK, ppk pliPPK, DSPPK ds)
        {
            List<uczestnik> uczestnicy = new List<uczestnik>();
            foreach (var korekta in ds.PPKKorekty)
            {
                var nrEwid = korekta.NrEwid;

                uczestnik uczestnik = StworzUczestnika(nrEwid);
                var sekcjaKorekt = SekcjaKorekt(korekta);
                if (sekcjaKorekt != null)
                {
                    uczestnik.Item = sekcjaKorekt;
                    uczestnicy.Add(uczestnik);
                }
            }
            pliPPK.DANE_UCZESTNIKA = uczestnicy.ToArray();
        }

        /// <summary>
        /// Copies the stored employer and employee basic and additional amounts.
        /// PodstSkladkaObnizona "1" marks a reduced basic contribution with T, and any other value
        /// gives N. SKL_ZA_OKRES is written as year-month through RokMiesiac2String.
        /// </summary>
        private sekcjaDaneKorektWrapper SekcjaKorekt(DSPPK.PPKKorektyRow korekta)
        {
            sekcjaDaneKorektWrapper wrapper = new sekcjaDaneKorektWrapper();
            wrapper.KOREKTA = new sekcjaDaneKorekt[1];
            wrapper.KOREKTA[0] = new sekcjaDaneKorekt()
            {
                FIR_WAR_POD = korekta.SkladkaPodZak,
                UCZ_WAR_POD = korekta.SkladkaPodUcz,
                FIR_WAR_DOD = korekta.SkladkaDodZak,
                UCZ_WAR_DOD = korekta.SkladkaDodUcz,
                UCZ_OBNIZ_SKL_POD = korekta.PodstSkladkaObnizona == "1" ? TakNie.T : TakNie.N,
                SKL_ZA_OKRES = RokMiesiac2String(new RokMiesiac(korekta.Rok, korekta.mies))
            };

            return wrapper;
        }



    }
}
