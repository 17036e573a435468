/*
 * Imports PPK participant identifiers and account numbers from a semicolon-separated CSV file into
 * existing registration entries. ImportujIDIRachunkiPPK reads every row, loads the whole XKP
 * person table once, and checks each row's numeric evidence number, first name, surname and PESEL
 * against the database. Only after these checks does it hand changed entries to the CntrlPPK given
 * to the constructor. Row-level mismatches and update exceptions become messages instead of
 * stopping the loop. The reporter's start, per-row progress and end calls bracket the processing.
 */
using CsvHelper;
using CsvHelper.Configuration;
using Infra.Bezpieczenstwo;
using Infra.Konwersje;
using Infra.Standardy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Dziedzinowa;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Infra.KP.PPK.PlikiWymiany.CSV
{
    public class PlikWymiany
    {
        private Uprawnienia upr;
        /// <summary>
        /// Performs the actual entry modifications; it receives the old and new state of each
        /// changed entry.
        /// </summary>
        private CntrlPPK cntrl;

        public PlikWymiany(Uprawnienia upr, CntrlPPK cntrl)
        {
            this.upr = upr;
            this.cntrl = cntrl;
        }


        /// <summary>
        /// Row numbers in the messages are 1-based data rows (i + 1), so the first record after the
        /// header is row 1.
        /// </summary>
        public WynikiImportuPlikow ImportujIDIRachunkiPPK(
           string idPPK,
           string sciezkaPliku,
            IRaportPostepu reporter)
        {
            WynikiImportuPlikow wynik = new WynikiImportuPlikow();

            List<int> nrEwidWczytane = new List<int>();
            List<int> nrEwidNiewczytane = new List<int>();
            List<string> uwagiIBledy = new List<string>();


            
            var config = new Configuration();
            config.Delimiter = ";";
            // Nulling these CsvHelper callbacks stops a missing column or mismatched header from
            // throwing; the affected properties keep their defaults instead.
            config.MissingFieldFound = null; config.HeaderValidated = null;

            IdentyfikatorPPKzCSV[] dane;

            using (var reader = File.OpenText(sciezkaPliku))
            {
                using (var csv = new CsvReader(reader, config))
                {
                    // GetRecords is lazy, so ToArray must run here, before the reader is disposed.
                    dane = csv.GetRecords<IdentyfikatorPPKzCSV>().ToArray();
                }
            }
            
            // The total is announced first so that each later RaportPostepEx(1) advances one row
            // out of dane.Length.
            reporter.RaportPoczatekPracyEx(dane.Length);

            DSXKOP ds = new DSXKOP();
            // One bulk load serves every FindBySySlowNrEwid lookup in the loop, avoiding a query
            // per row.
            XKOP.DajWszystko(ds, "XKP");

            for (int i = 0; i < dane.Length; i++)
            {
                var dana = dane[i];

                int nrEwid;

                // A non-numeric identifier only produces a message, and that row is added to
                // neither result list.
                if (int.TryParse(dana.UCZESTNIK_IDENTYFIKATOR_INFORMATYCZNY, out nrEwid))
                {
                    bool zmodyfikowano = false;

                    var row = ds.XKOP.FindBySySlowNrEwid("XKP", nrEwid);

                    if (row != null)
                    {
                        // Name checks use current-culture case-insensitive comparison, so
                        // "kowalski" in the file matches "Kowalski" in the database.
                        if (string.Equals(row.Imie1, dana.IMIE, StringComparison.CurrentCultureIgnoreCase))
                        {
                            if (string.Equals(row.Nazwisko, dana.NAZWISKO, StringComparison.CurrentCultureIgnoreCase))
                            {

                                try
                                {

                                    // The PESEL check passes when either side is blank; a row is
                                    // rejected only when both values are present and differ.
                                    if (string.IsNullOrWhiteSpace(dana.NR_PESEL) ||
                                        string.IsNullOrWhiteSpace(row.PESEL) ||
                                        string.Equals(dana.NR_PESEL, row.PESEL, StringComparison.CurrentCultureIgnoreCase))
                                    {

                                        DSPPK oddsPPK = new DSPPK();
                                        KPKOP_PPK.DajWszystkoDlaOsobyZdarzenia(idPPK, nrEwid, "REJESTRACJA", oddsPPK);

                                        if (oddsPPK.KPKOP_PPK.Count > 0)
                                        {
                                            foreach (var wpis in oddsPPK.KPKOP_PPK)
                                            {
                                                // Entries that already hold the file's identifier
                                                // and account are skipped and are not rewritten.
                                                if (wpis.IdEPPK != dana.ID_EPPK_UCZESTNIKA ||
                                                    wpis.RachunekPPK != dana.PZIF_RACH_PPK)
                                                {

                                                    var objStary = KPKOP_PPK.DajObiekt(
                                                        wpis.NrEwid, wpis.IdPPK, wpis.DataPrzystapieniaZmiany, wpis.Zdarzenie);

                                                    // Working on a clone keeps objStary as the unchanged
                                                    // before-state passed alongside objNowy.
                                                    var objNowy = (KPKOP_PPK)objStary.Clone();

                                                    objNowy.idEPPK = dana.ID_EPPK_UCZESTNIKA.LimitLength(20);
                                                    objNowy.rachunekPPK = dana.PZIF_RACH_PPK.LimitLength(50);

                                                    cntrl.ModyfikujWpisPPK(
                                                        objStary,
                                                        objNowy);
                                                }
                                            }

                                            // The person counts as loaded whenever a registration
                                            // entry exists, even if every entry already matched
                                            // and nothing was modified.
                                            zmodyfikowano = true;
                                        }
                                        else
                                        {
                                            uwagiIBledy.Add(string.Format(
                                                "Nie można zaimportować identyfikata i rachunku PPK, " +
                                                "ponieważ dla osoby brak jest wpisu \"REJESTRACJA\". Numer ewid. osoby {0} (numer wiersza z danymi: {1})", nrEwid,
                                                i + 1));
                                        }
                                    }
                                    else
                                        uwagiIBledy.Add(string.Format(
                                            "Nr PESEL osoby się nie zgadza, PESEL w pliku: {0}, PESEL w bazie {1}, dla numeru ewid. {2} (numer wiersza z danymi: {3})",
                                            dana.NR_PESEL,
                                            row.PESEL,
                                            nrEwid,
                                            i + 1));

                                }
                                catch (Exception e)
                                {
                                    // An exception thrown while fetching or modifying entries
                                    // leaves zmodyfikowano false, so the person lands in the
                                    // not-loaded list.
                                    uwagiIBledy.Add(string.Format("Błąd przy imporcie: {0}. Nr ewid. osoby {1} (numer wiersza z danymi: {2})",
                                        e.Message, nrEwid, i + 1));
                                }
                            }
                            else
                                uwagiIBledy.Add(string.Format("Nazwisko osoby się nie zgadza, nazwisko w pliku: {0}, nazwisko w bazie {1}, dla numeru ewid. {2} (numer wiersza z danymi: {3})",
                                    dana.NAZWISKO,
                                    row.Nazwisko,
                                    nrEwid,
                                    i+1));
                        }
                        else
                            uwagiIBledy.Add(string.Format("Imię osoby się nie zgadza, imie w pliku: {0}, imie w bazie {1}, dla numeru ewid. {2} (numer wiersza z danymi: {3})",
                                dana.IMIE,
                                row.Imie1,
                                nrEwid,
                                i+1));
                    }
                    else
                        uwagiIBledy.Add(string.Format("Nie odnalezino osoby o numerze ewidencyjnym: {0} (numer wiersza z danymi: {1})",
                            nrEwid,
                            i + 1));

                    // Each numerically identified row adds its number to exactly one list, so a
                    // person repeated in the file appears repeatedly.
                    if (zmodyfikowano)
                        nrEwidWczytane.Add(nrEwid);
                    else
                        nrEwidNiewczytane.Add(nrEwid);
                }
                else
                    uwagiIBledy.Add(string.Format("Niepoprawny identyfikator informatyczny: {0} (numer wiersza z danymi: {1})",
                        dana.UCZESTNIK_IDENTYFIKATOR_INFORMATYCZNY,
                        i+1));


                reporter.RaportPostepEx(1);

            }

            reporter.RaportKoniecPracyEx();

            // This is set true unconditionally once the loop ends; row problems are visible only
            // through BledyIUwagi and the not-loaded list.
            wynik.CzyZakonczonoBezBledu = true;
            wynik.BledyIUwagi = uwagiIBledy.ToArray();
            wynik.NrEwidWczytaneOsoby = nrEwidWczytane.ToArray();
            wynik.NrEwidNiewczytaneOsoby = nrEwidNiewczytane.ToArray();

            return wynik;
        }
    }
}
