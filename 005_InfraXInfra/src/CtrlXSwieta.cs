/*
 * Runs the holidays dictionary. Each instance owns one KPKALENDDataSet, opens the SlXSwieta form
 * in several modes and writes holiday rows to the database through XSwieta. Each write method
 * opens the shared static connection, starts a transaction, and either commits or rolls back
 * before closing, so SetBaza must have run first. Yearly generation first copies the previous
 * year's non-movable holidays in SQL. It then resets their ObnizaWymCZP flag by weekday and
 * inserts the Easter-based holidays computed in code. For years outside 1900–2099 it instead hands
 * the movable holidays to the XSwietaROB working table, whose edits ZapamietanieXSwietaROB later
 * writes back.
 */
using System;
using System.Windows.Forms;

using Infra.Bazy;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Infra.XInfra;
using Infra.XInfra.XKPSlowniki;
using Infra.Standardy;

using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra
{
    #region CONTROLLER 
    /// <summary>
    /// Instances come only from DajUchwyt, since the constructor is private. Each instance keeps
    /// its own data set, mode and form, while the database handle is static and shared by all of
    /// them.
    /// </summary>
    [InitDb]
    public class CtrlXSwieta : Standardy.WywolaniePozycjiInfraMenu<IObslugaWOkresieWywolaniaInfraMenu>
    {
        #region ZMIENNE PRYWATNE - DataSet
            /// <summary>
            /// Holds the XSwieta and XSwietaROB tables that the form and the generation work on. It
            /// is created in InicjowanieObiektow and refilled by WczytanieDanychDataSet.
            /// </summary>
            XInfra.XKPSlowniki.KPKALENDDataSet dataset = null;
        #endregion

        #region ZMIENNE PRYWATNE - STATYCZNE
            /// <summary>
            /// Shared by all instances. Every database method uses it without a null check, so
            /// SetBaza has to run before any of them.
            /// </summary>
            static Bazy.DostepBd baza = null;
        #endregion

        #region METODY STATYCZNE PUBLICZNE - OBSLUGA WYWOLAN
        /// <summary>
        /// Metoda statyczna, ustalająca parametry statyczne
        /// </summary>
        /// <param name="baza1"></param>
        public static void SetBaza(Bazy.DostepBd baza1)
        {
            baza = baza1;
        }
        #endregion

        #region WLASNOSCI PRYWATNE I GETTERY SETTERY

        /// <summary>
        /// Tryb pracy słownika
        /// </summary>
        XKP.StrukturyDanychKP.TrybPracySlownikaEnum trybPracySlownika = TrybPracySlownikaEnum.PelnaObsluga;
        /// <summary>
        /// Referencja do okna TabXSwietaROB
        /// </summary>
        TabXSwietaROB refOknoTabXSwietaROB = null;

        /// <summary>
        /// Setting this swaps the data set that all later calls read and write; nothing is
        /// reloaded.
        /// </summary>
        public XInfra.XKPSlowniki.KPKALENDDataSet RefKPKALENDDataSet
        {
            get { return dataset; }
            set { dataset = value; }
        }

        public XKP.StrukturyDanychKP.TrybPracySlownikaEnum TrybPracySlownika
        {
            get { return trybPracySlownika; }
        }
        #endregion METODY PODSTAWOWE

        #region METODY PODSTAWOWE - KONSTRUKTORY I INICJACJA`

        private CtrlXSwieta(Bezpieczenstwo.Uprawnienia par_uprawnienia)
            : base(par_uprawnienia)
        {
        }

        /// <summary>
        /// Statyczna metoda Factory.
        /// Tylko ta metoda umożliwia utworzenie obiektu klasy
        /// </summary>
        /// <param name="par_uprawnienia"></param>
        /// <returns></returns>
        public static CtrlXSwieta DajUchwyt(Infra.Bezpieczenstwo.Uprawnienia par_uprawnienia)
        {
            CtrlXSwieta object_ref = new CtrlXSwieta(par_uprawnienia);
            if (object_ref.InicjowanieObiektow() == true)
                return object_ref;
            else
                return null; // w chwili obecnej obiekt na pewno powstanie
        }

        /// <summary>
        /// Metoda inicjująca tworzone i wykorzystywane dalej obiekty
        /// </summary>
        /// <returns></returns>
        bool InicjowanieObiektow()
        {
            bool result = true;

            // Replaces any earlier data set; its tables stay empty until WczytanieDanychDataSet
            // runs.
            dataset = new KPKALENDDataSet();

            return result;
        }

        #endregion METODY PODSTAWOWE - KONSTRUKTORY I INICJACJA
  
        #region METODY PUBLICZE - OBSLUGA WYWOLAN

        /// <summary>
        /// Metoda wywołująca formularz SlXSwieta 
        /// ...w trybie pełna obsługa
        /// Obiekty powiązane z formularzem są w niej inicjowane
        /// </summary>
        [InfraExecutable("Infra", "Słownik świąt z pełną obsługą")]
        [InfraPerm("XX", "SLOW", "SWIETA")]
        public void WywolanieSlXSwietaPelnaObsluga()
        {
            // Tryb pracy
            trybPracySlownika = TrybPracySlownikaEnum.PelnaObsluga;

            // Jeżeli formularz nie został uprzednio wywołany przez tą instancję kontrolera,
            // tworzymy go i wczytujemy dane do dataset
            if (ObslugaWywolaniaInfraMenu == null)
            {
                // The form and the data are created and loaded only on the first call for this
                // controller. Later calls reuse both without reloading, so rows changed elsewhere
                // in the database are not picked up.
                ObslugaWywolaniaInfraMenu = SlXSwieta.InitSlownik(this);
                WczytanieDanychDataSet();
            }

            // Sprawdzamy czy formularz jest widoczny, jeżeli jest to aktywujemy go,
            // w przeciwnym razie wywołujemy formularz
            if (ObslugaWywolaniaInfraMenu.Visible == true)
            {
                ObslugaWywolaniaInfraMenu.Activate();
            }
            else
            {
                // A form that is not visible is opened again for the current calendar year.
                ObslugaWywolaniaInfraMenu.WywolanieInfraMenu(System.DateTime.Now.Year, null);
            }
            return;
        }

        public void WywolanieSlownikPelnaObsluga(int rok, bool blokowaniezmianyroku, IWin32Window oknoRodzica)
        {
            trybPracySlownika = TrybPracySlownikaEnum.PelnaObsluga;
            // The cast is taken before the null check. When a form already exists it is reused as
            // it is, and the data set is not reloaded.
            SlXSwieta slXSwietaref = ObslugaWywolaniaInfraMenu as SlXSwieta;

            if (ObslugaWywolaniaInfraMenu == null)
            {
                slXSwietaref = SlXSwieta.InitSlownik(this);
                ObslugaWywolaniaInfraMenu = slXSwietaref;
                WczytanieDanychDataSet();
            }

            // Opens the form for the given year; blokowaniezmianyroku is passed on unchanged.
            slXSwietaref.OtworzOknoPelnaObsluga(rok,blokowaniezmianyroku, oknoRodzica);

            return;
        }

        public XSwieta WywolanieSlownikPomoc(int rok, IWin32Window oknoRodzica)
        {
            // The mode stays in the field after return, so TrybPracySlownika reports the mode of
            // the most recent call.
            trybPracySlownika = TrybPracySlownikaEnum.Pomoc;
            SlXSwieta slXSwietaref = ObslugaWywolaniaInfraMenu as SlXSwieta;

            if (ObslugaWywolaniaInfraMenu == null)
            {
                slXSwietaref = SlXSwieta.InitSlownik(this);
                ObslugaWywolaniaInfraMenu = slXSwietaref;
                WczytanieDanychDataSet();
            }

            // The returned record comes straight from the form's Szukaj for the given year.
            return slXSwietaref.Szukaj(rok, oknoRodzica);
        }
        public XSwieta WywolanieSlownikPomocZPelnaObsluga(int rok, IWin32Window oknoRodzica)
        {
            // Same flow as WywolanieSlownikPomoc; only the mode differs.
            trybPracySlownika = TrybPracySlownikaEnum.PelnaObslugaBezWyboru;
            SlXSwieta slXSwietaref = ObslugaWywolaniaInfraMenu as SlXSwieta;

            if (ObslugaWywolaniaInfraMenu == null)
            {
                slXSwietaref = SlXSwieta.InitSlownik(this);
                ObslugaWywolaniaInfraMenu = slXSwietaref;
                WczytanieDanychDataSet();
            }

            return slXSwietaref.Szukaj(rok, oknoRodzica);
        }

        #endregion METODY PUBLICZNE - OBSLUGA WYWOLAN

        #region METODY OBSLUGI BAZY DANYCH
        public bool XSWIETAGenerujStaleRuchome(int rok)
        {
            // Used only for years outside 1900–2099, as the source for the working table.
            KPKALENDDataSet.XSwietaDataTable swietaruchome = null;
            // The whole generation runs in one transaction, so a failure at any step also undoes
            // the copied fixed holidays.
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();

            // XSWIETAGenerujStale copies the previous year's non-movable rows into rok in SQL and
            // then loads rok's rows into dataset.XSwieta. The loop below therefore sees both
            // copied rows and rows that already existed.
            try
            {
                // XSwieta generowanie świąt stałych
                XSwieta.XSWIETAGenerujStale(dataset, rok, UprawnieniaOperatora.Login);

                // XSwieta zmiana na 0 w niedzielę dla świąt stałych
                foreach (KPKALENDDataSet.XSwietaRow dr in dataset.XSwieta)
                {
                    // Only fixed holidays of rok are checked; rows of other years in the table are
                    // left alone.
                    if ((dr.DataDD.Year == rok) && (dr.RodzajSwieta == RodzajSwieta.Stale.Symbol))
                    {
                        // DayOfWeek value 0 is Sunday. A fixed holiday on a Sunday gets false and
                        // one on any other weekday gets true, so a fixed date falling on a Sunday
                        // in rok is switched to false.
                        bool czyobnizawymCZP = ((int)dr.DataDD.DayOfWeek == 0) ? false : true;

                        // Only rows whose flag actually changes are rewritten, through an UPDATE
                        // keyed on DataDD.
                        if (dr.ObnizaWymCZP != czyobnizawymCZP) 
                        {
                            dr.ObnizaWymCZP = czyobnizawymCZP;
                            XSwieta.DataRow2XSwieta(dr).Modyfikuj();
                        }
                    }
                }

                // XSWIETA generowanie świąt ruchomych
                if ((rok >= 1900) && (rok <= 2099))
                {
                    //------------------------------------------
                    // WYLICZENIE DATY WIELKANOCY
                    //------------------------------------------
                    DateTime wielkanocdata = WyliczDateWielkanocy(rok);

                    //------------------------------------------
                    // WYLICZENIE DANYCH ŚWIĄT RUCHOMYCH
                    //------------------------------------------

                    // W tym miejscu sprawdzenie czy istnieje wpis "świąt" w zależności
                    // od daty i wpisanie ich na listę

                    // Wielkanoc
                    // Wielkanoc w niedzielę
                    DateTime wielkanoc = wielkanocdata;
                    // A movable holiday is inserted only when the data set has no row for that
                    // date. FindByDataDD searches the DataDD primary key, so any existing entry on
                    // that date blocks the insert. The row goes into the data set and the database
                    // in the same step.
                    if (dataset.XSwieta.FindByDataDD(wielkanoc) == null)
                    {
                        KPKALENDDataSet.XSwietaRow swietata = dataset.XSwieta.NewXSwietaRow();
                        swietata.DataDD = wielkanoc;
                        swietata.NazwaSwieta = "Wielkanoc - niedziela";
                        swietata.RodzajSwieta = RodzajSwieta.Ruchome.Symbol;
                        swietata.ObnizaWymCZP = false;
                        swietata.DataOK = true;
                        swietata.Aktywny = true;
                        swietata.Oper = uprawnienia.Login;
                        swietata.DataCzas = System.DateTime.Now;

                        dataset.XSwieta.AddXSwietaRow(swietata);
                        XSwieta.DataRow2XSwieta(swietata).Dopisz();
                    }

                    // Offsets from Easter Sunday are +1 day here and +49 and +60 below. For 2024,
                    // Easter on 31 March gives 1 April, 19 May and 30 May.
                    DateTime wielkanocponiedzialek = wielkanocdata.AddDays(1);
                    if (dataset.XSwieta.FindByDataDD(wielkanocponiedzialek) == null)
                    {
                        KPKALENDDataSet.XSwietaRow swietata = dataset.XSwieta.NewXSwietaRow();
                        swietata.DataDD = wielkanocponiedzialek;
                        swietata.NazwaSwieta = "Wielkanoc - poniedziałek";
                        swietata.RodzajSwieta = RodzajSwieta.Ruchome.Symbol;
                        swietata.ObnizaWymCZP = true;
                        swietata.DataOK = true;
                        swietata.Aktywny = true;
                        swietata.Oper = uprawnienia.Login;
                        swietata.DataCzas = System.DateTime.Now;

                        dataset.XSwieta.AddXSwietaRow(swietata);
                        XSwieta.DataRow2XSwieta(swietata).Dopisz();
                    }
                    // Zielone Świątki
                    DateTime wielkanocZSwiatki = wielkanocdata.AddDays(49);
                    if (dataset.XSwieta.FindByDataDD(wielkanocZSwiatki) == null)
                    {
                        KPKALENDDataSet.XSwietaRow swietata = dataset.XSwieta.NewXSwietaRow();
                        swietata.DataDD = wielkanocZSwiatki;
                        swietata.NazwaSwieta = "Zielone Świątki";
                        swietata.RodzajSwieta = RodzajSwieta.Ruchome.Symbol;
                        swietata.ObnizaWymCZP = false;
                        swietata.DataOK = true;
                        swietata.Aktywny = true;
                        swietata.Oper = uprawnienia.Login;
                        swietata.DataCzas = System.DateTime.Now;

                        dataset.XSwieta.AddXSwietaRow(swietata);
                        XSwieta.DataRow2XSwieta(swietata).Dopisz();
                    }
                    // Boże Ciało
                    DateTime wielkanocBoziecialo = wielkanocdata.AddDays(60);
                    if (dataset.XSwieta.FindByDataDD(wielkanocBoziecialo) == null)
                    {
                        KPKALENDDataSet.XSwietaRow swietata = dataset.XSwieta.NewXSwietaRow();
                        swietata.DataDD = wielkanocBoziecialo;
                        swietata.NazwaSwieta = "Boże Ciało";
                        swietata.RodzajSwieta = RodzajSwieta.Ruchome.Symbol;
                        swietata.ObnizaWymCZP = true;
                        swietata.DataOK = true;
                        swietata.Aktywny = true;
                        swietata.Oper = uprawnienia.Login;
                        swietata.DataCzas = System.DateTime.Now;

                        dataset.XSwieta.AddXSwietaRow(swietata);
                        XSwieta.DataRow2XSwieta(swietata).Dopisz();
                    }
                }
                else
                {
                    // No rows are inserted for such years. The movable holidays go to
                    // PobierzTabXSwietaROB_UzupDatySwiat together with rok.
                    if (dataset.XSwieta.CzyKompletSwietaRuchome(rok))
                    {
                        // When rok already has a complete set of movable holidays, the loaded
                        // table itself is the source.
                        swietaruchome = dataset.XSwieta;

                        dataset.PobierzTabXSwietaROB_UzupDatySwiat(swietaruchome, rok);
                    }
                    else
                    {
                        // Otherwise the previous year's movable rows, shifted one year and not yet
                        // present in rok, are read without being written and merged into a fresh
                        // table. MissingSchemaAction.Ignore drops any column the typed table
                        // lacks.
                        swietaruchome = new KPKALENDDataSet.XSwietaDataTable();

                        swietaruchome.Merge(XSwieta.XSWIETAGenerujRuchome(rok, UprawnieniaOperatora.Login), false, System.Data.MissingSchemaAction.Ignore);

                        dataset.PobierzTabXSwietaROB_UzupDatySwiat(swietaruchome, rok);
                    }
                }

            }
            catch (Exception)
            {
                // A rollback discards every insert and update made in this run. The data set is
                // then reloaded from the database.
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                WczytanieDanychDataSet();
                return false;
            }
            // Reached only when no step threw. The copied fixed rows, the flag updates and the
            // movable inserts are committed together.
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        /// <summary>
        /// wylicza date wielkanocy.
        /// </summary>
        /// <param name="rok">Rok.</param>
        public DateTime WyliczDateWielkanocy(int rok)
        {
            // Years outside this range are rejected. XSWIETAGenerujStaleRuchome tests the same
            // bounds before calling, so it never gets this exception.
            if (rok < 1900 || rok > 2099)
            {
                throw new ArgumentException("Rok musi być z zakresu 1900 - 2099", "rok");
            }

            int stala_miesiac = 24;
            int stala_dzien = 5;

            int obliczenia_1 = rok % 19;

            int obliczenia_3 = rok % 7;
            int obliczenia_2 = rok % 4;


            // For 2024: rok%19 = 10, rok%4 = 0 and rok%7 = 1. So licznik_miesiac = (190+24)%30 = 4
            // and licznik_dzien = (0+4+24+5)%7 = 5.
            int licznik_miesiac = (((obliczenia_1 * 19) + stala_miesiac) % 30);
            int licznik_dzien = (((2 * obliczenia_2) + (4 * obliczenia_3) + (6 * licznik_miesiac) + stala_dzien) % 7);

            DateTime resultData;
            DateTime dt;
            DateTime dataWielkanocy;

            // For 2024, 22+4+5 = 31 still fits in March. 1 January plus two months is 1 March, and
            // adding 21, 4 and 5 days gives 31 March.
            if ((22 + licznik_miesiac + licznik_dzien) <= 31)
            {
                dt = new DateTime(rok, 1, 1);
                dt = dt.AddMonths(2);
                dt = dt.AddDays(21);
                dt = dt.AddDays(licznik_miesiac);
                dataWielkanocy = dt.AddDays(licznik_dzien);

                resultData = dataWielkanocy;
            }
            else
            {
                // For 2025, licznik_miesiac = 23 and licznik_dzien = 6, which gives 51. The date
                // is then 1 April plus 29 days minus 10, which is 20 April.
                dt = new DateTime(rok, 1, 1);
                dt = dt.AddMonths(3);
                dt = dt.AddDays(licznik_miesiac);
                dt = dt.AddDays(licznik_dzien);
                dataWielkanocy = dt.AddDays(-10);
                // These two special cases move the result back one week. For 2025 licznik_dzien is
                // 6 but licznik_miesiac is 23, so neither case applies.
                if ((licznik_dzien == 6) && ((licznik_miesiac == 29) || ((licznik_miesiac == 28) && (obliczenia_1 > 10))))
                    dataWielkanocy = dataWielkanocy.AddDays(-7);

                resultData = dataWielkanocy;
            }
            return resultData;
        }

        /// <summary>
        /// Does nothing when the working table is empty. The window is created once per controller
        /// and reused on later calls.
        /// </summary>
        public void WywolanieTabXSwietaROB_UzupDatySwiat(IWin32Window owner, int rok)
        {
            if (dataset.XSwietaROB.Rows.Count > 0)
            {
                if (refOknoTabXSwietaROB == null)
                    refOknoTabXSwietaROB = new TabXSwietaROB();
                refOknoTabXSwietaROB.OtworzOkno_UzupDatySwiat(owner, this, rok);
            }
        }

        /// <summary>
        /// Metoda wczytuje tabelę "Świeta" do DataSet
        /// </summary>
        public void WczytanieDanychDataSet()
        {
            // DajWszystko fills the passed set, returns it and makes DataDD the primary key that
            // FindByDataDD relies on.
            if (dataset == null)
                return;

            // Usuwamy wszystko z DataSet
            dataset.CzyszczeniePrzedWczytaniemDanych();

            // Wczytujemy dane z bazy
            try
            {
                // A load error is shown; the data set can then be empty or partly loaded.
                dataset = (KPKALENDDataSet)XSwieta.DajWszystko(dataset);
            }
            catch (Exception ec)
            {
                // The error is shown and swallowed, so callers get no signal that loading failed.
                OknaDialogowe.ErrorSzablon("Wczytanie świąt nie powiodło się", ec);
            }
        }

        /// <summary>
        /// Metoda zapamiętuje zmodyfikowane w słowniku dane do DataSet
        /// </summary>
        /// <param name="kpsl">Dane do zapamiętania</param>
        public void ZapamietanieDanychDataSet(XSwieta kpsl)
        {
            // Changes only the in-memory table; the database is written separately by
            // ZapisanieDanychDoBazy.
            dataset.XSwieta.AktualizujRekord(kpsl);
        }
        /// <summary>
        /// Metoda zapamiętuje zmodyfikowane w XSwietaROB dane do DataSet
        /// i aktualizuje wpisy w XSwieta
        /// </summary>
        public void ZapamietanieXSwietaROB()
        {
            // The order matters. DataOK flags are checked first, then the database is rewritten,
            // and the working table is saved only if that transaction committed.
            dataset.XSwietaROB.WeryfikacjaDataOK();
            if(AktualizacjaWgXSwietaROB())  
               dataset.ZapiszTabXSwietaROB();
        }
        /// <summary>
        /// Zapisa do bazy zmodyfikowany rekord. Przed zapisaniem do bazy danych 
        /// metoda uzupełnia pole z nazwą operatora i datą oraz czasem.
        /// </summary>
        /// <param name="kpsl">Rekord.</param>
        public bool ZapisanieDanychDoBazy(XSwieta kpsl)
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                // The timestamp is always refreshed. The operator is kept as given when the
                // controller has no permissions object.
                kpsl.dataCzas = System.DateTime.Now;
                if (UprawnieniaOperatora != null)
                    kpsl.oper = UprawnieniaOperatora.Login;

                // Works as an upsert keyed by date: an existing date is updated and a new one is
                // inserted. The existence test runs inside the same transaction.
                if (XSwieta.CzyIstnieje(kpsl.dataDD))
                    kpsl.Modyfikuj();
                else
                    kpsl.Dopisz();
            }
            catch (Exception)
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        public bool UsuniecieZapisu(XSwieta kpsl, Form oknowywolujace)
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                // The in-memory row is removed only after the DELETE reports success, so the data
                // set stays in step with the database.
                if (kpsl.Usun())
                    dataset.XSwieta.UsunZapisSlownika(kpsl.dataDD);
                else
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                    return false;
                }

            }
            catch (Exception)
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        public bool AktualizacjaWgXSwietaROB()
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();

            try
            {
                // Delete and re-insert share one transaction. If any insert fails, the rollback
                // brings the deleted rows back.
                XSwieta.UsunWgXSwietaROB(dataset.XSwietaROB);
                XSwieta.DopiszWgXSwietaROB(dataset.XSwietaROB);
            }
            catch (Exception)
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }
        #endregion
    }
    #endregion

}
