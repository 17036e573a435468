/*
 * Produces the CSV lines of the corrections export from the dataset's PPKKorekty rows, one line
 * per row, laid out by SkladkaKorektaPPKzCSVClassMap.
 */
using CsvHelper.Configuration;
using Infra.KP.PPK.PlikiWymiany.Wspolne;
using Infra.Typy;
using Infra.XInfra;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra.KP.PPK.PlikiWymiany.iPKOiPPK_CSV
{
    public class PlikPPKKorekty : PlikPPKEksportBazowy
    {
        public PlikPPKKorekty(string sciezkaFolderu, List<string> bledyIUwagi) : base(sciezkaFolderu, bledyIUwagi)
        {
        }

        public override string DajNazwePliku()
        {
            // Local timestamp to the second; only the KORSKLADKA_ prefix tells this name apart
            // from the contributions file.
            return "KORSKLADKA_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
        }

        public override ClassMap DajCSVClassMap()
        {
            return new SkladkaKorektaPPKzCSVClassMap();
        }

        protected override object[] TworzDaneSzczegolowe(string idPPK, DSPPK ds)
        {
            List<SkladkaKorektaPPKzCSV> list = new List<SkladkaKorektaPPKzCSV>();
            // LP numbers the lines from 1 in row order and is stored as text.
            int lp = 1;
            foreach (var item in ds.PPKKorekty)
            {
                var line = new SkladkaKorektaPPKzCSV();
                line.LP = lp.ToString();
                lp++;

                // The base class fills the person columns of the line for this NrEwid.
                WypelnijUczestnika(item.NrEwid, line);
                line.WARTOSC_PODST_PRACOWNIKA = item.SkladkaPodUcz;
                line.WARTOSC_PODST_PRACODAWCY = item.SkladkaPodZak;
                line.WARTOSC_DODATK_PRACOWNIKA = item.SkladkaDodUcz;
                line.WARTOSC_DODATK_PRACODAWCY = item.SkladkaDodZak;
                // Only "1" means reduced; every other value, including empty, gives N.
                line.UCZ_OBNIZ_SKL_POD = item.PodstSkladkaObnizona == "1" ? "T" : "N";
                line.ZA_ROK = item.Rok;
                line.ZA_MIESIAC = item.mies;

                list.Add(line);
            }

            return list.ToArray();
        }
    }
}
