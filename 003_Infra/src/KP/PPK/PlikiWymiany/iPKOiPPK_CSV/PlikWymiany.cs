/*
 * Writes the contributions and corrections CSV files for one PPK id, register and month, and
 * reports the outcome as WynikiKonstrukcjiPlikow. UtworzPlikiSkladek loads both kinds of data into
 * one DSPPK and passes it to the two CSV builders in turn. Each builder's lines go to
 * ZapiszCSVDoPliku, which writes nothing when there are no lines. Messages from all steps gather
 * in one list that is returned with the result.
 */
using CsvHelper;
using CsvHelper.Configuration;
using Infra.KP.PPK.PlikiWymiany.GrupaPPK_XML;
using Infra.KP.PPK.PlikiWymiany.Wspolne;
using Infra.Typy;
using Infra.XInfra;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Infra.KP.PPK.PlikiWymiany.iPKOiPPK_CSV
{
    public class PlikWymiany
    {
        Infra.Bezpieczenstwo.Uprawnienia upr;
        CntrlPPK cntrl;

        public PlikWymiany(Infra.Bezpieczenstwo.Uprawnienia upr,CntrlPPK cntrl)
        {
            this.upr = upr;
            this.cntrl = cntrl;
        }

        /// <summary>
        /// The result carries the file kind, the written names and the messages even after an
        /// exception; CzyUtworzono is true only when at least one file was written.
        /// </summary>
        public WynikiKonstrukcjiPlikow UtworzPlikiSkladek(string sciezkaFolderu, string idPPK, char rejestrLP, RokMiesiac rokMiesiac)
        {
            WynikiKonstrukcjiPlikow wynik = new WynikiKonstrukcjiPlikow();
            wynik.FormatPliku = "CSV";
            List<string> bledyIUwagi = new List<string>();
            List<string> nazwyPlikow = new List<string>();
            try
            {

                DSPPK ds = new DSPPK();
                cntrl.DajSkladkiIKorektyDoEksportuDoPlikuScaloneDlaW(idPPK, rokMiesiac, rejestrLP, ds);


                PlikPPKSkladki plikSkladek = new PlikPPKSkladki(sciezkaFolderu, bledyIUwagi);
                var nazwaPliku1 = EksportujDaneDoPliku(idPPK, sciezkaFolderu, ds, plikSkladek, bledyIUwagi);


                PlikPPKKorekty plikKorekt = new PlikPPKKorekty(sciezkaFolderu, bledyIUwagi);
                var nazwaPliku2 = EksportujDaneDoPliku(idPPK, sciezkaFolderu, ds, plikKorekt, bledyIUwagi);

                // Names are added only after both exports finish, so if the second export throws,
                // the first file stays on disk but its name is not returned.
                if (nazwaPliku1 != null)
                {
                    nazwyPlikow.Add(nazwaPliku1);
                }
                if (nazwaPliku2 != null)
                {
                    nazwyPlikow.Add(nazwaPliku2);
                }

                var dataEksportu = DateTime.Now;

                // CSV exports carry export number 0, and the date is taken after both files are
                // written.
                wynik.NrEksportu = 0;
                wynik.DataEksportu = dataEksportu;
                wynik.CzyUtworzono = nazwyPlikow.Count > 0;

            }
            catch (Exception ex)
            {
                wynik.CzyUtworzono = false;
                // The exception text is put first so it comes before any earlier messages.
                bledyIUwagi.Insert(0, "WYSTĄPIŁ BŁĄD: " + ex.ToString());
            }
            wynik.RodzajPlikow = RodzajPlikuEnum.Skladki;
            wynik.NazwaPlikow = nazwyPlikow.ToArray();
            wynik.BledyIUwagiKonstrukcji = bledyIUwagi.ToArray();
            return wynik;
        }


        /// <summary>
        /// Returns the written file's full path, or null when the builder produced no lines; the
        /// file name is fixed at write time from the builder's timestamped pattern.
        /// </summary>
        private string EksportujDaneDoPliku(string idPPK, string sciezkaFolderu, DSPPK ds, PlikPPKEksportBazowy plikPPKCreator, List<string> bledyIUwagi)
        {

            object[] linie = plikPPKCreator.TworzPlik(idPPK, ds);
            var nazwaPliku = ZapiszCSVDoPliku(sciezkaFolderu, plikPPKCreator.DajNazwePliku(), linie, plikPPKCreator.DajCSVClassMap());
            return nazwaPliku;

        }


        private string ZapiszCSVDoPliku(string sciezkaFolderu, string nazwaPliku, object[] dane, ClassMap classMap)
        {
            string sciezkaPliku = null;
            // Null or empty data creates no file and returns null.
            if (dane != null && dane.Length > 0)
            {

                sciezkaPliku = System.IO.Path.Combine(sciezkaFolderu, nazwaPliku);

                // An existing file with the same name is replaced.
                if (System.IO.File.Exists(sciezkaPliku))
                {
                    File.Delete(sciezkaPliku);
                }

                // Semicolon-separated, code page 1250, Polish culture for formatting numbers and
                // dates, and every field quoted.
                var csvConfiguration = new Configuration();
                csvConfiguration.Delimiter = ";";
                csvConfiguration.MissingFieldFound = null;
                csvConfiguration.HasHeaderRecord = true;
                csvConfiguration.Encoding = Encoding.GetEncoding(1250);
                csvConfiguration.CultureInfo = CultureInfo.GetCultureInfo("pl-pl");
                csvConfiguration.QuoteAllFields = true;
                if (classMap != null)
                {
                    csvConfiguration.RegisterClassMap(classMap);
                }

                using (var streamWriter = new StreamWriter(sciezkaPliku, false, csvConfiguration.Encoding))
                using (var csv = new CsvWriter(streamWriter, csvConfiguration))
                {

                    // The header follows the runtime type of the first record, and the registered
                    // class map decides its columns.
                    csv.WriteHeader(dane[0].GetType()); csv.NextRecord();
                    csv.WriteRecords(dane);

                }
            }
            return sciezkaPliku;
        }




    }
}
