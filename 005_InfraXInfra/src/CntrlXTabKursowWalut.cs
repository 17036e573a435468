/*
 * Shows the currency exchange rate dictionary form and its search variants, and also serves that
 * form as its data layer for rates and banks. Each public entry point first checks the
 * "XX"/"SLOW"/"TABKURSOWWALUT" permission and shows a no-permission dialog instead of acting. The
 * Szukaj overloads store a bank symbol, currency and date in instance fields, and GetData and
 * GetDataDaty later build their queries from those fields, so the fields act as a filter shared by
 * one controller instance. DajKursZBazyLubInternetu returns a rate from the database and, for some
 * banks, fetches a missing average rate through SrednieKursyWalut and saves it. ZapiszKursy writes
 * an edited rate table in one transaction.
 */
using Infra.Bazy;
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.Formy;
using Infra.Internet;
using CurrencyList = Infra.XInfra.XWykazWalut;

namespace Infra.XInfra
{
    [InfraExecutable("Infra", "Tabela kursów walut")]
    public class CntrlXTabKursowWalut
    {
        // -----[ konstruktory ]--------------------------------------------

        private Infra.Bezpieczenstwo.Uprawnienia upr = null;
        /// <summary>
        /// Filter fields read by GetData; an empty string means no bank or currency filter. They
        /// are never reset, so a later Szukaj overload that sets fewer of them keeps the values
        /// left by an earlier call on the same instance.
        /// </summary>
        string tKursuBank = "";
        string syWaluty = "";
        /// <summary>
        /// Year 1, January 1 stands for "no date"; GetData and GetDataDaty compare against the same
        /// value to decide whether to filter by date.
        /// </summary>
        DateTime dataObOd = new DateTime(1, 1, 1);

        public CntrlXTabKursowWalut(Uprawnienia upr)
        {
            this.upr = upr;
        }

        // Metoda sluzy do prawidlowego tworzenia obiektu typu CntrlXTabKursowWalut
        public static CntrlXTabKursowWalut DajUchwyt(Infra.Bezpieczenstwo.Uprawnienia upr)
        {
            // Each call builds a new controller, so filter fields set on a previously returned
            // instance are not carried over.
            return new CntrlXTabKursowWalut(upr);
        }

        #region Slownik

        [InfraExecutable("Infra", "Tabela kursów walut")]
        [InfraPerm("XX", "SLOW", "TABKURSOWWALUT")]
        public void PokazSlownik()
        {
            // The parameterless entry shows the form modally with no owner window.
            PokazSlownik(true, null);
        }

        public void PokazSlownik(bool modal, System.Windows.Forms.IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("XX", "SLOW", "TABKURSOWWALUT"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }

            FrmXTabKursowWalut sl = new FrmXTabKursowWalut(this.upr, this);
            // ShowDialog blocks until the form closes, so it can be disposed right after; the
            // modeless path returns at once and leaves the form open, so it is not disposed here.
            if (modal)
            {
                sl.ShowDialog(oknoRodzica);
                sl.Dispose();
            }
            else
                sl.Show(oknoRodzica);
        }
        #endregion

        #region public XTabKursowWalut DajKursZBazyLubInternetu(int pOkresO, string syWaluty, string symbBanku, DateTime dataObOd)
        /// <summary>
        /// Metoda służy do pobrania kursu waluty dla banku i dnia
        /// Najpierw sprawdza czy kurs pobrał z bazy, jak nie ma w bazie, to sprawdza czy to NBP i
        /// wyciąga kurs z net-u.
        /// </summary>
        public XTabKursowWalut DajKursZBazyLubInternetu(int pOkresO, string syWaluty, string symbBanku, DateTime dataObOd)
        {
            XTabKursowWalut pozycja = null;

            // Looks up the bank header for the given period and symbol; null means no header
            // exists yet.
            XTabKursowBanki bank = XTabKursowBanki.DajObiekt(pOkresO, symbBanku);

            // When the bank header is missing, one is created and saved under symbBanku with the
            // name set to NBP. Rate lookups below also use symbBanku.
            if (bank == null)
            {
                bank = new XTabKursowBanki()
                {
                    bankNazwa = "NBP",
                    dataCzas = DateTime.Today,
                    dataCzasTran = DateTime.Now,
                    dataCzasZaloz = DateTime.Now,
                    http = "",
                    kodDostepu = "",
                    oper = "",
                    operTran = "",
                    operZaloz = "",
                    rodzTab = '2',
                    statusTran = ' ',
                    tKursuBank = symbBanku,
                    okresO = pOkresO
                };
                bank.Dopisz();
            }

            // A bank whose rodzTab equals 51 uses a separate lookup with no internet fallback, so
            // the result can be null and is returned as is.
            if (bank.rodzTab == 51)
            {
                pozycja = XTabKursowWalut.DajObiektZawierajacyDate(pOkresO, symbBanku, syWaluty, dataObOd);
            }
            else
            {
                // For other banks this is an exact lookup by period, bank, currency and date; a
                // found row whose kursSredni is 0 is handled like a missing one.
                pozycja = XTabKursowWalut.DajObiekt(pOkresO, symbBanku, syWaluty, dataObOd);

                if (pozycja == null || pozycja.kursSredni == 0)
                {
                    // The internet fallback runs for banks with rodzTab equal to 50 or for the
                    // symbol NBP in any letter case. A header created just above has rodzTab '2',
                    // whose character code is 50, so it always qualifies.
                    if (bank.rodzTab == 50 || string.Equals(symbBanku, "NBP", StringComparison.CurrentCultureIgnoreCase))
                    {
                        SredniKursWaluty skW = SrednieKursyWalut.DajKursWaluty(dataObOd, syWaluty);

                        // No average rate was returned, so the method throws and nothing is
                        // written.
                        if (skW == null)
                        {
                            throw new ApplicationException("Nie udało się odnaleźć średniego kursu walut dla dnia " + dataObOd.ToShortDateString() 
                                + " i waluty " + syWaluty + " oraz nie udało się pobrać kursu z Internetu.");
                        }

                        if (pozycja == null)
                        {
                            // DateTime equality compares the full value including time, so a
                            // dataObOd carrying a time of day goes to the else branch even when
                            // the calendar day matches.
                            if (skW.Data == dataObOd)
                            {
                                pozycja = new XTabKursowWalut(pOkresO, symbBanku, syWaluty, skW.Data, null, "", 0, 0, skW.Kurs, 'U', upr.Login, DateTime.Now, upr.Login, DateTime.Now);
                                // An insert failure is only logged; the unsaved object is still
                                // returned to the caller.
                                try
                                {
                                    pozycja.Dopisz();
                                }
                                catch (Exception e)
                                {
                                    KonsolaBledow.WypiszBladNaDebug("Wystąpił błąd przy dopisywaniu kursu", e);
                                }
                            }else
                            {
                                // The fetched rate belongs to a different date than requested, so
                                // the row for skW.Data is looked up and then inserted or updated;
                                // the returned row then carries skW.Data, not dataObOd. For
                                // example, a request answered with an earlier day's rate stores
                                // and returns the row of that earlier day.
                                pozycja = XTabKursowWalut.DajObiekt(pOkresO, symbBanku, syWaluty, skW.Data);
                                if (pozycja == null)
                                {
                                    pozycja = new XTabKursowWalut(pOkresO, symbBanku, syWaluty, skW.Data, null, "", 0, 0, skW.Kurs, 'U', upr.Login, DateTime.Now, upr.Login, DateTime.Now);
                                    try
                                    {
                                        pozycja.Dopisz();
                                    }
                                    catch (Exception e)
                                    {
                                        KonsolaBledow.WypiszBladNaDebug("Wystąpił błąd przy dopisywaniu kursu", e);
                                    }
                                }else
                                {
                                    // The stored row is rewritten only when its average differs
                                    // from the fetched one.
                                    if (pozycja.kursSredni != skW.Kurs) // zmienił sie kurs
                                    {
                                        pozycja.kursSredni = skW.Kurs;
                                        try
                                        {
                                            pozycja.Modyfikuj();
                                        }
                                        catch (Exception e)
                                        {
                                            KonsolaBledow.WypiszBladNaDebug("Wystąpił błąd przy modyfikacji kursu", e);
                                        }
                                    }
                                }
                            }
                        }else // pozycja nie jest nullem, czyli istniala w bazie
                        {
                            // The row existed but had a zero average, so the fetched rate is
                            // written into it; skW.Kurs is used even when skW.Data differs from
                            // the row's own date.
                            pozycja.kursSredni = skW.Kurs;
                            try
                            {
                                pozycja.Modyfikuj();
                            }
                            catch (Exception e)
                            {
                                KonsolaBledow.WypiszBladNaDebug("Wystąpił błąd przy modyfikacji kursu", e);
                            }
                        }
                    } else
                    {
                        // Banks that are neither rodzTab 50 nor NBP get no fallback, so a missing
                        // or zero rate ends in this exception.
                        throw new InvalidOperationException("Nie można pobrać średniego kursu walut dla banku: " + symbBanku + " - brak interfejsu Internetowego do kursów walut tego banku");
                    }
                }
            }

            // Null is possible only on the rodzTab 51 path; the other paths either return a row or
            // throw.
            return pozycja;
        }

        #endregion

        #region metody szukania

        /// <summary>
        /// Opens the form in search mode with whatever filter fields this instance already holds
        /// and returns the result of the form's Szukaj.
        /// </summary>
        public XTabKursowWalut Szukaj(System.Windows.Forms.IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("XX", "SLOW", "TABKURSOWWALUT"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return null;
            }

            FrmXTabKursowWalut sl = new FrmXTabKursowWalut(this.upr, this);
            return sl.Szukaj(oknoRodzica);
        }

        public XTabKursowWalut Szukaj(string tKursuBank, System.Windows.Forms.IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("XX", "SLOW", "TABKURSOWWALUT"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return null;
            }
            // The bank filter is set before the form is created, and HideBankHelp is called on the
            // form afterwards.
            this.tKursuBank = tKursuBank;
            FrmXTabKursowWalut sl = new FrmXTabKursowWalut(this.upr, this);
            sl.HideBankHelp();
            return sl.Szukaj(oknoRodzica);
        }

        public XTabKursowWalut Szukaj(string tKursuBank, string syWaluty, System.Windows.Forms.IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("XX", "SLOW", "TABKURSOWWALUT"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return null;
            }
            this.tKursuBank = tKursuBank;
            this.syWaluty = syWaluty;
            FrmXTabKursowWalut sl = new FrmXTabKursowWalut(this.upr, this);
            sl.HideBankHelp();
            return sl.Szukaj(oknoRodzica);
        }

        /// <summary>
        /// Sets all three filter fields; with a date set, GetData uses the bank, currency and date
        /// query.
        /// </summary>
        public XTabKursowWalut Szukaj(string tKursuBank, string syWaluty, DateTime dataObOd, System.Windows.Forms.IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("XX", "SLOW", "TABKURSOWWALUT"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return null;
            }
            this.tKursuBank = tKursuBank;
            this.syWaluty = syWaluty;
            this.dataObOd = dataObOd;
            FrmXTabKursowWalut sl = new FrmXTabKursowWalut(this.upr, this);
            sl.HideBankHelp();
            return sl.Szukaj(oknoRodzica);
        }
        /// <summary>
        /// metoda wyszukująca kursy podanej waluty średnie
        /// </summary>
        public XTabKursowWalut SzukajKursSredni(string syWaluty, DateTime dataObOd, System.Windows.Forms.IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("XX", "SLOW", "TABKURSOWWALUT"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return null;
            }
            // The bank for average rates comes from DajBankRodzTab2; its symbol replaces any bank
            // filter already stored on this instance.
            XTabKursowBanki bank = XTabKursowBanki.DajBankRodzTab2();
            if (bank == null)
            {
                OknaDialogowe.AsteriskSzablon("Brak zdefiniowanego banku dla kursów średnich. Proszę zdefiniować");
                return null;
            }
            this.tKursuBank = bank.tKursuBank;

            this.syWaluty = syWaluty;
            this.dataObOd = dataObOd;
            FrmXTabKursowWalut sl = new FrmXTabKursowWalut(this.upr, this);
            sl.HideBankHelp();
            return sl.Szukaj(oknoRodzica);
        }

        /// <summary>
        /// metoda wyszukująca kursy podanej waluty celne
        /// </summary>
        public XTabKursowWalut SzukajKursCelny(string syWaluty, DateTime dataObOd, System.Windows.Forms.IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("XX", "SLOW", "TABKURSOWWALUT"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return null;
            }
            // Same flow as SzukajKursSredni, but the bank comes from DajBankRodzTab3 and a
            // separate message is shown when none is defined.
            XTabKursowBanki bank = XTabKursowBanki.DajBankRodzTab3();
            if (bank == null)
            {
                OknaDialogowe.AsteriskSzablon("Brak zdefiniowanego banku dla kursów celnych. Proszę zdefiniować");
                return null;
            }
            this.tKursuBank = bank.tKursuBank;

            this.syWaluty = syWaluty;
            this.dataObOd = dataObOd;
            FrmXTabKursowWalut sl = new FrmXTabKursowWalut(this.upr, this);
            sl.HideBankHelp();
            return sl.Szukaj(oknoRodzica);
        }

        #endregion

        #region Opakowanie metod na bazie danych

        /// <summary>
        /// Refills the form's dataset: both tables are cleared first so rows from a previous call
        /// are not kept, then banks and rates are loaded using the stored filter fields.
        /// </summary>
        internal DSXTabKursowWalut GetData(DSXTabKursowWalut ds)
        {
            ds.XTabKursowWalut.Clear();
            ds.XTabKursowBanki.Clear();

            // Banks are filtered only by the bank symbol, never by currency or date.
            if (tKursuBank != "")
                XTabKursowBanki.DajWszystkoFrmXTabKursowWalut(ds, tKursuBank);
            else
                XTabKursowBanki.DajWszystkoFrmXTabKursowWalut(ds);

            // The most specific filter wins: a set date means bank, currency and date; otherwise a
            // currency means bank and currency; otherwise a bank alone; otherwise everything. With
            // a date set, tKursuBank and syWaluty are passed even if they are empty.
            if (dataObOd != new DateTime(1, 1, 1))
                XTabKursowWalut.DajWszystkoFrmXTabKursowWalut(ds, tKursuBank, syWaluty, dataObOd);
            else
                if (syWaluty != "")
                    XTabKursowWalut.DajWszystkoFrmXTabKursowWalut(ds, tKursuBank, syWaluty);
                else
                    if (tKursuBank != "")
                        XTabKursowWalut.DajWszystkoFrmXTabKursowWalut(ds, tKursuBank);
                    else
                        XTabKursowWalut.DajWszystkoFrmXTabKursowWalut(ds);

            return ds;
        }

        /// <summary>
        /// The archive query uses only its parameters, not the instance filter fields.
        /// </summary>
        internal DSXTabKursowWalutArchiwum GetDataArchiwum(DSXTabKursowWalutArchiwum ds, DateTime dataOd, DateTime dataDo, string syWaluty, string bank)
        {
            ds.XTabKursowWalut.Clear();

            XTabKursowWalut.DajWszystkoFrmXTabKursowWalutArchiwum(ds, dataOd, dataDo, syWaluty, bank);

            return ds;
        }

        /// <summary>
        /// Opens the rate editing form for one bank modally, passing this controller, and disposes
        /// it once closed.
        /// </summary>
        internal void Aktualizacja(XTabKursowBanki ent, System.Windows.Forms.IWin32Window oknoRodzica)
        {
            FrmXTabKursowWalutDM form = new FrmXTabKursowWalutDM(upr, this, ent);
            form.ShowDialog(oknoRodzica);
            form.Dispose();
        }



        #endregion

        /// <summary>
        /// Loads the rates of one bank for dataOd and the active currencies without PLN into the
        /// editing dataset, clearing both tables first.
        /// </summary>
        internal DSXTabKursowWalutDM GetDataDM(DSXTabKursowWalutDM ds, string tKursuBank, DateTime dataOd)
        {
            ds.XWykazWalut.Clear();
            ds.XTabKursowWalut.Clear();

            XTabKursowWalut.DajWszystkoFrmXTabKursowWalutDM(ds, dataOd, tKursuBank);

            CurrencyList.DajWszystkoAktywneBezPLN(ds);

            return ds;
        }

        /// <summary>
        /// Writes each row of the edited table inside one transaction on the connection from
        /// upr.DajDostepBd. Each row is first inserted, and if the insert throws, it is modified
        /// instead. A row whose kursKupno and kursSredni are both 0 is deleted, and a failed delete
        /// is ignored.
        /// </summary>
        internal void ZapiszKursy(DSXTabKursowWalutDM ds, XTabKursowBanki bank)
        {
            bool czyZapisalo = false;
            DostepBd d = upr.DajDostepBd();
            try
            {
                d.OtworzPolaczenie();
                d.OtworzTransakcje();
                foreach (DSXTabKursowWalutDM.XTabKursowWalutRow pozycja in ds.XTabKursowWalut)
                {
                    XTabKursowWalut entK=null;

                    // The period comes from CntrlXOkresy.okresFirmy, not from the bank, and only
                    // rodzTab 51 keeps DataObDo while other banks store null. RodzajAkt
                    // contributes its first character, so an empty value there throws. Creator
                    // fields are copied from the row, while the modifier is the current login and
                    // time.
                    if (bank.rodzTab == 51)
                    {
                        entK = new XTabKursowWalut(CntrlXOkresy.okresFirmy.okresO, bank.tKursuBank, pozycja.SyWaluty, pozycja.DataObOd, pozycja.DataObDo
                                , pozycja.NrTabeli, pozycja.KursKupno, pozycja.KursSprzedaz, pozycja.KursSredni, pozycja.RodzajAkt[0], pozycja.OperZaloz
                                , pozycja.DataCzasZaloz, this.upr.Login, DateTime.Now);
                    }
                    else
                    {
                        entK = new XTabKursowWalut(CntrlXOkresy.okresFirmy.okresO, bank.tKursuBank, pozycja.SyWaluty, pozycja.DataObOd, null
                                , pozycja.NrTabeli, pozycja.KursKupno, pozycja.KursSprzedaz, pozycja.KursSredni, pozycja.RodzajAkt[0], pozycja.OperZaloz
                                , pozycja.DataCzasZaloz, this.upr.Login, DateTime.Now);
                    }

                    try
                    {
                        // kursSprzedaz is not checked, so a row with only a selling rate and zero
                        // buy and average rates goes to the delete branch.
                        if (entK.kursKupno != 0 || entK.kursSredni != 0)
                        {
                            entK.Dopisz();
                            czyZapisalo = true;
                        }
                        else
                        {
                            try
                            {
                                entK.Usun();
                                czyZapisalo = true;
                            }catch { }
                        }
                    }
                    catch
                    {
                        // Runs when Dopisz throws; if Modyfikuj also throws, the exception leaves
                        // the loop and the outer catch rolls back every row.
                        entK.Modyfikuj();
                        czyZapisalo = true;
                    }
                }
                // The commit happens only after every row has been processed.
                d.ZamknijTransakcje(true);
                d.ZamknijPolaczenie();
            }
            catch (Exception e)
            {
                // Rolls back, closes the connection and rethrows, so the caller sees the failure
                // and the summary message below is skipped.
                d.ZamknijTransakcje(false);
                d.ZamknijPolaczenie();
                throw e;
            }

            // Shown after a commit in which no insert, modify or delete succeeded, which includes
            // an empty table.
            if (!czyZapisalo)
            {
                Standardy.OknaDialogowe.AsteriskSzablon("Żadna pozycja nie została zapisana lub zmodyfikowana");
            }
        }

        /// <summary>
        /// Fills Daty with the listing dates of the bank passed in, not the stored bank filter.
        /// When a stored dataObOd is set, it is passed to the query as well.
        /// </summary>
        internal DSXTabKursowWalut GetDataDaty(DSXTabKursowWalut ds, string tKursuBank)
        {
            ds.Daty.Clear();
            if (dataObOd != new DateTime(1, 1, 1))
                XTabKursowWalut.DajDatyNotowan(tKursuBank, dataObOd, ds);
            else
                XTabKursowWalut.DajDatyNotowan(tKursuBank, ds);
            return ds;
        }

    }
}
