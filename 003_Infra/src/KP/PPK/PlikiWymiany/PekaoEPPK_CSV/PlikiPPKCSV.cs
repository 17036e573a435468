/*
 * Defines the column layout of the Pekao contribution CSV and holds PlikWymiany, which exports
 * contribution and correction files and imports participant identifiers and accounts. Export loads
 * both tables into one DSPPK through CntrlPPK. Each exporter then runs through
 * EksportujDaneDoPliku: TworzPlik builds the records and ZapiszCSVDoPliku writes them with a
 * semicolon delimiter, code page 1250 and Polish number formatting. Only files that actually
 * received rows are reported. Import reads a headerless CSV, matches each row to a person by
 * evidence number, first name, surname and PESEL. It then updates that person's "REJESTRACJA"
 * entries and reports progress through IRaportPostepu as it goes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ppk = Infra.KP.PPK;

using System.Linq.Expressions;
using System.Globalization;

using System.Text;
using System.IO;

using CsvHelper;
using CsvHelper.Configuration;
using Infra.Typy;

using System.Windows.Forms;
using Infra.Narzedzia;
using CsvHelper.TypeConversion;
using Infra.Konwersje;
using System.Data.Common;
using Infra.XInfra.XKP;
using Infra.KP.PPK.PlikiWymiany.Wspolne;
using Infra.Standardy;

namespace Infra.KP.PPK.PlikiWymiany.PekaoEPPK_CSV
{
    /// <summary>
    /// Participant columns inherited by the record types; the last two are mapped to the final
    /// columns of the class map rather than following the name fields.
    /// </summary>
    public class UczestnikzCSV
    {
        public string LP { get; set; } // liczba naturalna Podstawowy numer porządkowy wiersza w danych
        public string NR_PESEL { get; set; } // ciąg cyfr (11) PESEL uczestnika
        public string DOK_TOZSAMOSCI_RODZAJ { get; set; } //(1) D- dowód osobisty, P - paszport, K - karta stałego pobytu
        public string DOK_TOZSAMOSCI_SERIA_NUMER { get; set; } // (30) Seria i numer dokumentu tożsamości uczestnika
        public string UCZESTNIK_IDENTYFIKATOR_INFORMATYCZNY { get; set; } // (60)  Identyfikator uczestnika
        public string NAZWISKO { get; set; }// (40)  Nazwisko uczestnika
        public string IMIE { get; set; } //(40) Imię uczestnika
        /// <summary>
        /// Both this and ID_EPPK_UCZESTNIKA are filled by WypelnijUczestnika from shared data, and
        /// are null when that data is blank.
        /// </summary>
        public string PZIF_RACH_PPK { get; set; }
        public string ID_EPPK_UCZESTNIKA { get; set; }
    }


    public class SkladkaPPKzCSV : UczestnikzCSV
    {
        public string UCZ_OBNIZ_SKL_POD { get; set; } // (1) Flaga obniżenia składki podstawowej pracownika (jeżeli od uczestnika pobrano zwrot różnicy podatków lub przekazano fundusz do PFR lub zakład ubezpieczeń na podstawie ustawy
        public int ZA_MIESIAC { get; set; } // (1-12) Numer miesiąca za który wpłacono składkę
        public int ZA_ROK { get; set; } // (1900-9999) Numer roku za który wpłacono składkę

        public decimal WARTOSC_PODST_PRACOWNIKA { get; set; } //(0-9999999.99)
        public decimal WARTOSC_DODATK_PRACOWNIKA { get; set; } //- analogicznie jak WARTOSC_PODST_PRACOWNIKA
        public decimal WARTOSC_PODST_PRACODAWCY { get; set; } //- analogicznie jak WARTOSC_PODST_PRACOWNIKA
        public decimal WARTOSC_DODATK_PRACODAWCY { get; set; } //- analogicznie jak WARTOSC_PODST_PRACOWNIKA
    }


    /// <summary>
    /// Fixes the position of each of the 16 columns, 0 to 15. CsvHelper writes the fields and
    /// header names in index order, so changing an index reorders the output file.
    /// </summary>
    public sealed class SkladkaPPKzCSVClassMap : ClassMap<SkladkaPPKzCSV>
    {
        public SkladkaPPKzCSVClassMap()
        {
            Map(m => m.LP).Index(0);       // liczba naturalna Podstawowy numer porządkowy wiersza w danych
            Map(m => m.NR_PESEL).Index(1); // ciąg cyfr (11) PESEL uczestnika
            Map(m => m.DOK_TOZSAMOSCI_RODZAJ).Index(2);     //(1) D- dowód osobisty, P - paszport, K - karta stałego pobytu
            Map(m => m.DOK_TOZSAMOSCI_SERIA_NUMER).Index(3);     // (30) Seria i numer dokumentu tożsamości uczestnika
            Map(m => m.UCZESTNIK_IDENTYFIKATOR_INFORMATYCZNY).Index(4);  // (60)  Identyfikator uczestnika
            Map(m => m.NAZWISKO).Index(5);    // (40)  Nazwisko uczestnika
            Map(m => m.IMIE).Index(6);      //(40) Imię uczestnika
            // Decimals are written with the pl-pl culture set in ZapiszCSVDoPliku, so the decimal
            // separator is a comma.
            Map(m => m.WARTOSC_PODST_PRACOWNIKA).Index(7);       //(0-9999999.99)
            Map(m => m.WARTOSC_DODATK_PRACOWNIKA).Index(8);      //- analogicznie jak WARTOSC_PODST_PRACOWNIKA
            Map(m => m.WARTOSC_PODST_PRACODAWCY).Index(9);        //- analogicznie jak WARTOSC_PODST_PRACOWNIKA
            Map(m => m.WARTOSC_DODATK_PRACODAWCY).Index(10);        //- analogicznie jak WARTOSC_PODST_PRACOWNIKA
            Map(m => m.UCZ_OBNIZ_SKL_POD).Index(11);        // (1) Flaga obniżenia składki podstawowej pracownika

            // The month comes before the year here, although the record is filled year first.
            Map(m => m.ZA_MIESIAC).Index(12);        // (1-12) Numer miesiąca za który wpłacono składkę
            Map(m => m.ZA_ROK).Index(13);        // (1900-9999) Numer roku za który wpłacono składkę

            Map(m => m.PZIF_RACH_PPK).Index(14);
            Map(m => m.ID_EPPK_UCZESTNIKA).Index(15);
        }
    }





    public class PlikWymiany
    {
        /// <summary>
        /// Held with the controller; neither method shown reads it.
        /// </summary>
        Infra.Bezpieczenstwo.Uprawnienia upr;
        CntrlPPK cntrl;

        public PlikWymiany(Infra.Bezpieczenstwo.Uprawnienia upr, CntrlPPK cntrl)
        {
            this.upr = upr;
            this.cntrl = cntrl;
        }

        /// <summary>
        /// Loads the month's data once and writes up to two files into sciezkaFolderu:
        /// contributions, then corrections. Errors go into the returned results instead of being
        /// thrown.
        /// </summary>
        public WynikiKonstrukcjiPlikow UtworzPlikiSkladek(string sciezkaFolderu, string idPPK, char rejestrLP, RokMiesiac rokMiesiac)
        {
            WynikiKonstrukcjiPlikow wyniki = new WynikiKonstrukcjiPlikow();
            wyniki.FormatPliku = "CSV";

            List<string> bledyIUwagiKonstrukcji = new List<string>();
            List<string> pliki = new List<string>();

            try
            {
                DSPPK ds = new DSPPK();
                // Both tables are loaded into the same ds, and both exporters below read from it.
                cntrl.DajSkladkiIKorektyDoEksportuDoPlikuScaloneDlaW(idPPK, rokMiesiac, rejestrLP, ds);

                PlikPPKSkladki plikPPKSkladki = new PlikPPKSkladki(sciezkaFolderu, bledyIUwagiKonstrukcji);
                // Returns null when there are no contribution rows; the corrections export runs
                // either way.
                string nazwaPlikuSkladek = EksportujDaneDoPliku(idPPK, sciezkaFolderu, ds, plikPPKSkladki, bledyIUwagiKonstrukcji);

                PlikPPKKorekty plikPPKKorekty = new PlikPPKKorekty(sciezkaFolderu, bledyIUwagiKonstrukcji);
                string nazwaPlikuKorekt = EksportujDaneDoPliku(idPPK, sciezkaFolderu, ds, plikPPKKorekty, bledyIUwagiKonstrukcji);

                // Only names of files that were written are reported. For example, with no
                // contributions and 3 corrections, pliki holds just the KORSKLADKA file.
                if (nazwaPlikuSkladek != null)
                {
                    pliki.Add(nazwaPlikuSkladek);
                }
                if (nazwaPlikuKorekt != null)
                {
                    pliki.Add(nazwaPlikuKorekt);
                }



                DateTime czas = DateTime.Now;

                // The export number is always 0 here; only the time and the outcome vary.
                wyniki.NrEksportu = 0;
                wyniki.DataEksportu = czas;

                // True when at least one file was written, false when both tables were empty.
                wyniki.CzyUtworzono = pliki.Count > 0;
            }
            catch (Exception ex)
            {
                wyniki.CzyUtworzono = false;
                // The full exception text is put first in the list. Names are added to pliki only
                // after both exports return, so a failure in loading or in either export leaves
                // NazwaPlikow empty.
                bledyIUwagiKonstrukcji.Insert(0, "WYSTĄPIŁ BŁĄD: " + ex.ToString());
            }

            // Set after the try/catch so the result is filled in the same way on success and on
            // failure.
            wyniki.RodzajPlikow = RodzajPlikuEnum.Skladki;
            wyniki.NazwaPlikow = pliki.ToArray();
            wyniki.BledyIUwagiKonstrukcji = bledyIUwagiKonstrukcji.ToArray();

            return wyniki;
        }

        /// <summary>
        /// Reads every row of the file first, then processes them one by one. Each row whose
        /// identifier parses as an int ends up in exactly one of the loaded or not-loaded lists.
        /// Rows with an unparsable identifier appear only in the messages.
        /// </summary>
        public WynikiImportuPlikow ImportujIDIRachunkiPPK(string idPPK, string sciezkaPliku, IRaportPostepu reporter)
        {

            WynikiImportuPlikow wyniki = new WynikiImportuPlikow();


            List<int> naryWczytane = new List<int>();
            List<int> naryNieWczytane = new List<int>();
            List<string> bledyIUwagi = new List<string>();

            // No header, so the first line is data. MissingFieldFound null keeps short rows from
            // throwing, and leaves their missing properties at default values.
            Configuration czytaczCSVConfig = new Configuration();

            czytaczCSVConfig.Delimiter = ";";
            czytaczCSVConfig.MissingFieldFound = null;
            czytaczCSVConfig.HasHeaderRecord = false;
            czytaczCSVConfig.Encoding = Encoding.GetEncoding(1250);

            IdentyfikatorPPKzCSV[] NoweIdentyfikatoryIRachunkiPPK;

            using (
                 StreamReader ksps = new StreamReader(sciezkaPliku, czytaczCSVConfig.Encoding)
                )
            using (
            CsvReader csvReader = new CsvReader(ksps, czytaczCSVConfig)
            )
            {
                {
                    // GetRecords reads lazily, so ToArray must run inside the using blocks, before
                    // the reader and stream are closed.
                    NoweIdentyfikatoryIRachunkiPPK = csvReader.GetRecords<IdentyfikatorPPKzCSV>().ToArray();
                }
            }

            // Starts progress reporting with the row count; each loop pass below reports one step.
            Infra.Standardy.RaportPostepuRozszerzenia.RaportPoczatekPracyEx(reporter, NoweIdentyfikatoryIRachunkiPPK.Length);

            // Loads all "XKP" person records once, so each row is looked up in memory by evidence
            // number.
            var ds = new DSXKOP();
            XKOP.DajWszystko(ds, "XKP");

            for (int i = 0; i < NoweIdentyfikatoryIRachunkiPPK.Length; i++)
            {
                var nowyID = NoweIdentyfikatoryIRachunkiPPK[i];

                int nrEwid;
                if (int.TryParse(nowyID.UCZESTNIK_IDENTYFIKATOR_INFORMATYCZNY, out nrEwid))
                {
                    bool zaimportowano = false;

                    var ksp = ds.XKOP.FindBySySlowNrEwid("XKP", nrEwid);
                    if (ksp != null)
                    {
                        // Names are compared ignoring case with the current culture; a first-name
                        // mismatch stops the row before the surname is checked.
                        if (string.Equals(ksp.Imie1, nowyID.IMIE, StringComparison.CurrentCultureIgnoreCase))
                        {
                            if (string.Equals(ksp.Nazwisko, nowyID.NAZWISKO, StringComparison.CurrentCultureIgnoreCase))
                            {
                                try
                                {
                                    // The PESEL check passes when either side is blank or both are
                                    // equal. For example, a row with an empty PESEL is accepted on
                                    // the name match alone.
                                    if (string.IsNullOrWhiteSpace(nowyID.NR_PESEL) || string.IsNullOrWhiteSpace(ksp.PESEL) || string.Equals(nowyID.NR_PESEL, ksp.PESEL, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        DSPPK dsPPK = new DSPPK();
                                        // Only entries for the "REJESTRACJA" event are loaded; a
                                        // person without one is reported and counted as not
                                        // loaded.
                                        KPKOP_PPK.DajWszystkoDlaOsobyZdarzenia(idPPK, nrEwid, "REJESTRACJA", dsPPK);

                                        if (dsPPK.KPKOP_PPK.Count > 0)
                                        {
                                            foreach (DSPPK.KPKOP_PPKRow stary in dsPPK.KPKOP_PPK)
                                            {
                                                // Entries whose identifier and account already equal
                                                // the file values are left alone, but the person
                                                // still counts as loaded.
                                                if (stary.IdEPPK != nowyID.ID_EPPK_UCZESTNIKA || stary.RachunekPPK != nowyID.PZIF_RACH_PPK)
                                                {
                                                    KPKOP_PPK by = KPKOP_PPK.DajObiekt(stary.NrEwid, stary.IdPPK, stary.DataPrzystapieniaZmiany, stary.Zdarzenie);
                                                    // The stored object is reloaded and cloned, so
                                                    // ModyfikujWpisPPK receives both the old and the
                                                    // changed version.
                                                    KPKOP_PPK nowy = (KPKOP_PPK)by.Clone();

                                                    // Values are cut to 20 and 50 characters before
                                                    // being stored.
                                                    nowy.idEPPK = Strings.LimitLength(nowyID.ID_EPPK_UCZESTNIKA, 20);
                                                    nowy.rachunekPPK = Strings.LimitLength(nowyID.PZIF_RACH_PPK, 50);

                                                    cntrl.ModyfikujWpisPPK(by, nowy);
                                                }
                                            }
                                            zaimportowano = true;
                                        }
                                        else
                                        {
                                            bledyIUwagi.Add(string.Format("Nie można zaimportować identyfikata i rachunku PPK, ponieważ dla osoby brak jest wpisu \"REJESTRACJA\". Numer ewid. osoby {0} (numer wiersza z danymi: {1})", nrEwid, i + 1));
                                        }

                                    }
                                    else
                                    {
                                        bledyIUwagi.Add(string.Format("Nr PESEL osoby się nie zgadza, PESEL w pliku: {0}, PESEL w bazie {1}, dla numeru ewid. {2} (numer wiersza z danymi: {3})", nowyID.NR_PESEL, ksp.PESEL, nrEwid, i + 1));
                                    }

                                }
                                catch (Exception ex)
                                {
                                    // An exception for one row is recorded with its row number and
                                    // the loop goes on; the person is counted as not loaded.
                                    bledyIUwagi.Add(string.Format("Błąd przy imporcie: {0}. Nr ewid. osoby {1} (numer wiersza z danymi: {2})", ex.Message, nrEwid, i + 1));
                                }
                            }
                            else
                            {
                                bledyIUwagi.Add(string.Format("Nazwisko osoby się nie zgadza, nazwisko w pliku: {0}, nazwisko w bazie {1}, dla numeru ewid. {2} (numer wiersza z danymi: {3})", nowyID.NAZWISKO, ksp.Nazwisko, nrEwid, i + 1));
                            }
                        }
                        else
                        {
                            bledyIUwagi.Add(string.Format("Imię osoby się nie zgadza, imie w pliku: {0}, imie w bazie {1}, dla numeru ewid. {2} (numer wiersza z danymi: {3})", nowyID.IMIE, ksp.Imie1, nrEwid, i + 1));
                        }
                    }
                    else
                    {
                        bledyIUwagi.Add(string.Format("Nie odnalezino osoby o numerze ewidencyjnym: {0} (numer wiersza z danymi: {1})", nrEwid, i + 1));
                    }
                    if (zaimportowano)
                    {
                        naryWczytane.Add(nrEwid);
                    }
                    else
                    {
                        naryNieWczytane.Add(nrEwid);
                    }

                }
                else
                {
                    // i + 1 is the 1-based position of the row among the data records, which
                    // equals its line number in the file because there is no header.
                    bledyIUwagi.Add(string.Format("Niepoprawny identyfikator informatyczny: {0} (numer wiersza z danymi: {1})", nowyID.UCZESTNIK_IDENTYFIKATOR_INFORMATYCZNY, i + 1));
                }
                Infra.Standardy.RaportPostepuRozszerzenia.RaportPostepEx(reporter, 1);
            }

            Infra.Standardy.RaportPostepuRozszerzenia.RaportKoniecPracyEx(reporter);

            // Set to true whenever the loop finishes; row problems appear only in BledyIUwagi,
            // while a failure to open or parse the file escapes this method.
            wyniki.CzyZakonczonoBezBledu = true;
            wyniki.BledyIUwagi = bledyIUwagi.ToArray();
            wyniki.NrEwidWczytaneOsoby = naryWczytane.ToArray();
            wyniki.NrEwidNiewczytaneOsoby = naryNieWczytane.ToArray();

            return wyniki;
        }

        /// <summary>
        /// TworzPlik must run before the file name and class map are taken. The returned path is
        /// null when the exporter produced no records.
        /// </summary>
        string EksportujDaneDoPliku(string idPPK, string sciezkaFolderu, DSPPK ds, PlikPPKEksportBazowy plikPPKCreator, List<string> bledyIUwagi)
        {

            var dane = plikPPKCreator.TworzPlik(
                        idPPK,
                        ds
                        );

            string zapisanyPlik = ZapiszCSVDoPliku(
                    sciezkaFolderu,
                    plikPPKCreator.DajNazwePliku(),
                    dane,
                    plikPPKCreator.DajCSVClassMap()
                    );

            return zapisanyPlik;
        }

        /// <summary>
        /// Returns the full path of the written file, or null without touching the disk when dane
        /// is null or empty.
        /// </summary>
        string ZapiszCSVDoPliku(string sciezkaFolderu, string nazwaPliku, object[] dane, ClassMap classMap)
        {
            string zapisanaNazwa = null;

            if (dane != null && dane.Length > 0)
            {
                zapisanaNazwa = Path.Combine(sciezkaFolderu, nazwaPliku);


                // Any existing file with the same name, such as one from an export in the same
                // second, is deleted and replaced.
                if (File.Exists(zapisanaNazwa))
                {
                    File.Delete(zapisanaNazwa);
                }

                Configuration wyjsciowyCSVConfig = new Configuration();

                wyjsciowyCSVConfig.Delimiter = ";";
                wyjsciowyCSVConfig.MissingFieldFound = null;
                wyjsciowyCSVConfig.HasHeaderRecord = true;
                wyjsciowyCSVConfig.Encoding = Encoding.GetEncoding(1250);
                // The pl-pl culture sets how decimals and other numbers are formatted in the
                // output.
                wyjsciowyCSVConfig.CultureInfo = CultureInfo.GetCultureInfo("pl-pl");

                // Without a class map, CsvHelper would fall back to its own property order and
                // names for the columns.
                if (classMap != null)
                {
                    wyjsciowyCSVConfig.RegisterClassMap(classMap);
                }

                using (
                StreamWriter ksps = new StreamWriter(zapisanaNazwa, false, wyjsciowyCSVConfig.Encoding)
                )
                using (
                CsvWriter csvWriter = new CsvWriter(ksps, wyjsciowyCSVConfig)
                )
                {

                    // The header comes from the type of the first element, so all elements must
                    // share one record type, as each exporter's array does.
                    csvWriter.WriteHeader(dane[0].GetType()); csvWriter.NextRecord();
                    csvWriter.WriteRecords(dane);
                }
            }

            return zapisanaNazwa;
        }
    }
}
