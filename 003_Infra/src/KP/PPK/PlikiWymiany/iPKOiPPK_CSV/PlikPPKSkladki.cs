/*
 * Produces the CSV lines of the contributions export from the dataset's PPKSkladki rows, one line
 * per row, laid out by SkladkaPPKzCSVClassMap. It follows the same steps as the corrections CSV
 * builder, differing only in source table, class map and file name.
 */
using CsvHelper.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra.KP.PPK.PlikiWymiany.iPKOiPPK_CSV
{
    public class PlikPPKSkladki : PlikPPKEksportBazowy
    {
        public PlikPPKSkladki(string sciezkaFolderu, List<string> bledyIUwagi) : base(sciezkaFolderu, bledyIUwagi)
        {
        }

        public override ClassMap DajCSVClassMap()
        {
            return new SkladkaPPKzCSVClassMap();
        }

        public override string DajNazwePliku()
        {
            return "SKLADKA_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
        }
        protected override object[] TworzDaneSzczegolowe(string idPPK, DSPPK ds)
        {
            List<SkladkaPPKzCSV> list = new List<SkladkaPPKzCSV>();
            // Lines are numbered from 1 in row order, and numbering restarts on every call.
            int lp = 1;
            foreach (var item in ds.PPKSkladki)
            {
                var line = new SkladkaPPKzCSV();
                line.LP = lp.ToString();
                lp++;

                WypelnijUczestnika(item.NrEwid, line);
                line.WARTOSC_PODST_PRACOWNIKA = item.SkladkaPodUcz;
                line.WARTOSC_PODST_PRACODAWCY = item.SkladkaPodZak;
                line.WARTOSC_DODATK_PRACOWNIKA = item.SkladkaDodUcz;
                line.WARTOSC_DODATK_PRACODAWCY = item.SkladkaDodZak;
                // Only "1" marks a reduced basic contribution; anything else gives N.
                line.UCZ_OBNIZ_SKL_POD = item.PodstSkladkaObnizona == "1" ? "T" : "N"; ;
                line.ZA_ROK = item.Rok;
                line.ZA_MIESIAC = item.mies;

                list.Add(line);
            }

            return list.ToArray();
        }
    }
}
