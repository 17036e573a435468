/*
 * Manages employee accounts in the e-Infra service: it lists them, creates them and deletes them,
 * recording a KPEUslugiRaport for each account action. Listing merges users returned by
 * CntrlEInfraUzytkowe with employee rows read through IKooperacjaDane into one table. Creating and
 * deleting loop over employee numbers and call the service for each one. Each report is persisted
 * through the data layer, and the reports collected so far are returned. An optional
 * IRaportPostepu receives start, message, step and end calls and is polled for cancellation before
 * each message and step.
 */
using System;
using System.Collections.Generic;

using Infra.Bezpieczenstwo;
using Infra.Bazy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.Typy;
using Infra.KP.Dziedzinowa;
using Infra.Standardy;
using Infra.KP.Kooperacja.EInfra.Model;
using Infra.XInfra.EInfra.Uzytkowe;
using Infra.XInfra;
using System.Data;
using Infra.KP.Kooperacja.EInfra.DostepDoDanych;

namespace Infra.KP.Kooperacja.EInfra.Logika {
    /// <summary>
    /// Kontroler dla obsługi usług e-Infra.
    /// </summary>
    public class CntrlKooperacja {
        /// <summary>
        /// Dostęp do uprawnień.
        /// </summary>
        Uprawnienia upr;
        /// <summary>
        /// Dostęp do danych.
        /// </summary>
        IKooperacjaDane bazaDanych;
        /// <summary>
        /// Tworzy wystąpienie obiektu.
        /// </summary>
        public CntrlKooperacja(Uprawnienia upr)
            :this(upr, new KooperacjaDane(upr.DajDostepBd())) {
        }
        /// <summary>
        /// Tworzy wystąpienie obiektu.
        /// </summary>
        public CntrlKooperacja(Uprawnienia upr, IKooperacjaDane bazaDanych) {
            // This constructor lets a different IKooperacjaDane be injected. The single-argument
            // constructor builds a KooperacjaDane over the permissions' database.
            this.upr = upr;
            this.bazaDanych = bazaDanych;
        }
        /// <summary>
        /// Pobranie danych o kontach pracowników.
        /// </summary>
        /// <param name="dt">Tabela wynikowa.</param>
        public void DajDaneOKontachPracownikow(DSKooperacja.ZarzadzanieKontamiDataTable dt) {
            // Suspends notifications, index maintenance and constraints during the merges, and the
            // finally block restores them even if loading fails.
            dt.BeginLoadData();
            try {
                // Clearing first keeps repeated calls from accumulating old rows.
                dt.Clear();
                DSKooperacja ds = new DSKooperacja();
                #region dodaj uzytkowników z serwisu uzytkowego

                CntrlEInfraUzytkowe cRaport = new CntrlEInfraUzytkowe();
                DataTable dtKont = cRaport.KPDajUsers();
                // Copies the service result into the typed table of a fresh DataSet, so its
                // columns line up with the target table.
                ds.KPDajUsersSerwis.Merge(dtKont);
                #endregion
                bazaDanych.DajDanePracownikow(ds.XKOP);
                // Employee rows go in first, then service users. If dt has a primary key, rows
                // with matching keys are combined; otherwise they are appended.
                dt.Merge(ds.XKOP);
                dt.Merge(ds.KPDajUsersSerwis);
            }
            finally {
                dt.EndLoadData();
            }
        }
        /// <summary>
        /// Utworzenie kont dla pracowników.
        /// </summary>
        /// <param name="numeryEwid">Numery ewidencyjne pracowników.</param>
        /// <param name="reporter">Raportowanie postępu pracy.</param>
        /// <returns>Lista utworzonych raportów.</returns>
        public KPEUslugiRaport[] UtworzKonto(Int32[] numeryEwid, IRaportPostepu reporter) {
            // Holds only the reports actually written, so after a cancellation the partial list is
            // returned.
            List<KPEUslugiRaport> raport = new List<KPEUslugiRaport>();
            try {
                #region przygotowanie danych
                if (reporter != null) {
                    // The total equals the number of employees, and each RaportPostep(1) below
                    // advances the count by one employee.
                    reporter.RaportPoczatekPracy(numeryEwid.Length);
                }
                #endregion
                /* utwórz usługę */
                CntrlEInfraUzytkowe sRaport = new CntrlEInfraUzytkowe();
                string url = sRaport.DajURL();
                if (url.LastIndexOf(".eu") > 0) url = url.Substring(0, url.LastIndexOf(".eu") + 3);
                url += "/pracownik.aspx";
                foreach (Int32 nrEwid in numeryEwid) {
                    // A cancellation is detected here before anything is done for this employee.
                    RaportujWiadomosc(reporter, "Zakładnie konta dla pracownika (nr ewid.: " + nrEwid.ToString() + ")");
                    string emailPrac = bazaDanych.DajDowolnyEMailPracownika(nrEwid);
                    string haslo = sRaport.KPPodajHaslo(nrEwid, emailPrac);
                    // A null or empty password means no report is written for this employee, but
                    // progress is still counted.
                    if (!string.IsNullOrEmpty(haslo)) {
                        // A fresh report number is taken for each employee, and DateTime.Now is
                        // read twice, so the two timestamps can differ slightly.
                        KPEUslugiRaport r =
                            new KPEUslugiRaport(
                            bazaDanych.DajNrKolejnyRaportu(), nrEwid, haslo, EUslugiRaportAkcjaEnum.KomuUtworzonoKont.DajKod()[0], DateTime.Now,
                            upr.Login, DateTime.Now, url);
                        // The report is stored before it is added to the list, so every returned
                        // report has already been written.
                        bazaDanych.DopiszRaport(r);
                        raport.Add(r);
                    }
                    RaportujPostepu(reporter);
                }
                if (reporter != null) {
                    reporter.RaportKoniecPracy();
                }
            }
            catch (AnulujException) {
                // The flag tells the reporter that the cancellation was handled. Reports written
                // before it stay stored and are returned.
                reporter.AnulowaniePrzetworzone = true;
            }
            return raport.ToArray();
        }
        /// <summary>
        /// Skasowania konta pracowników.
        /// </summary>
        /// <param name="numeryEwid">Numery ewidencyjne pracowników.</param>
        /// <param name="reporter">Raportowanie postępu pracy.</param>
        /// <returns>Lista utworzonych raportów.</returns>
        public KPEUslugiRaport[] SkasujKonto(Int32[] numeryEwid, IRaportPostepu reporter) {
            List<KPEUslugiRaport> raport = new List<KPEUslugiRaport>();
            try {
                #region przygotowanie danych
                if (reporter != null) {
                    reporter.RaportPoczatekPracy(numeryEwid.Length);
                }
                #endregion
                /* utwórz usługę */
                CntrlEInfraUzytkowe sRaport = new CntrlEInfraUzytkowe();
                foreach (Int32 nrEwid in numeryEwid) {
                    RaportujWiadomosc(reporter, "Kasowanie konta dla pracownika (nr ewid.): " + nrEwid.ToString());
                    // Unlike creation, every employee gets a report after this call, with an empty
                    // password and an empty URL.
                    sRaport.KPUsunKontoPrac(nrEwid);
                    KPEUslugiRaport r =
                        new KPEUslugiRaport(
                        bazaDanych.DajNrKolejnyRaportu(), nrEwid, string.Empty, EUslugiRaportAkcjaEnum.KomuKasowanoKonto.DajKod()[0], DateTime.Now,
                        upr.Login, DateTime.Now, "");
                    bazaDanych.DopiszRaport(r);
                    raport.Add(r);
                    RaportujPostepu(reporter);
                }
                if (reporter != null) {
                    reporter.RaportKoniecPracy();
                }
            }
            catch (AnulujException) {
                reporter.AnulowaniePrzetworzone = true;
            }
            return raport.ToArray();
        }
        /// <summary>
        /// Emituje raport postępu pracy procedury.
        /// </summary>
        /// <param name="reporter">Raportowanie postępu pracy.</param>
        private void RaportujPostepu(IRaportPostepu reporter) {
            if (reporter != null) {
                // Cancellation is checked before counting the step, so a cancellation raised
                // during the last employee skips RaportKoniecPracy, although that employee's
                // report is already kept.
                SprawdzAnuluj(reporter);
                reporter.RaportPostep(1);
            }
        }
        /// <summary>
        /// Emituje raport wiadomości.
        /// </summary>
        /// <param name="reporter">Raportowanie postępu pracy.</param>
        /// <param name="wiadomosc">Opis wiadomości.</param>
        private void RaportujWiadomosc(IRaportPostepu reporter, string wiadomosc) {
            if (reporter != null) {
                SprawdzAnuluj(reporter);
                reporter.RaportWiadomosc(wiadomosc);
            }
        }
        /// <summary>
        /// Sprawdza czy przerwać procedurę z uwagi na wcześniejsze jej anulowanie.
        /// </summary>
        /// <param name="reporter">Raportowanie postępu pracy.</param>
        private void SprawdzAnuluj(IRaportPostepu reporter) {
            if (reporter != null && reporter.CzyAnulowano()) {
                // The exception unwinds the loop in UtworzKonto or SkasujKonto, whose catch block
                // ends the work.
                throw new AnulujException();
            }
        }
    }
}
