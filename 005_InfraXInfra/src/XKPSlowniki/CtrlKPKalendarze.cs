/*
 * Keeps one in-memory KPKALENDDataSet of work calendars loaded from the database: calendar
 * headers, yearly norms, norm periods, per-day schedule rows and holidays. It opens the dictionary
 * form in full-service or lookup mode and writes changes back through the entity methods Dopisz,
 * Modyfikuj and Usun. Database writes share a connection and transaction tracked by two static
 * flags, so a method that finds a transaction already open joins it and leaves the commit to the
 * method that opened it. Schedule generation decides each day's kind from the yearly norm and the
 * holiday table, fills KPKalenDaty rows in the dataset, then saves the date range. SetBaza has to
 * supply the static database object before any writing method runs, and instances come from
 * DajUchwyt.
 */
using System;

namespace Infra.XInfra.XKPSlowniki
{
   /// <summary>
   /// Controller built on the menu-entry base; the inherited ObslugaWywolaniaInfraMenu holds the
   /// single dictionary form it opens, and the inherited UprawnieniaOperatora supplies the Login
   /// stamped on every record it saves.
   /// </summary>
   [Infra.Formy.InitDb]
   public class CtrlKPKalendarze : Infra.Standardy.WywolaniePozycjiInfraMenu<Infra.Standardy.IObslugaWOkresieWywolaniaInfraMenu>
   {
      #region Private
      #region Zmienne prywatne
      /// <summary>
      /// Static, so every instance sees the same flags; a transaction opened through one controller
      /// makes PrywatnieOtworzTransakcje return false in all the others until it is closed.
      /// </summary>
      private static bool baza_OtwartePolaczenie;
      private static bool baza_OtwartaTransakcja;

      /// <summary>
      /// Shared by all instances and set only through SetBaza; opening a transaction while it is
      /// null throws, and the calling method's catch then reports failure.
      /// </summary>
      private static Infra.Bazy.DostepBd baza;
      /// <summary>
      /// Created in InicjowanieObiektow and refilled by WczytanieDanychKPKALENDDataSet; every
      /// lookup and generation step reads and edits this one dataset.
      /// </summary>
      private KPKALENDDataSet dataset;
      private Infra.Formy.SplashDialog refOknoSplashDialog;
      private Infra.XInfra.XKP.Kalendarze.KPSlKalendarze.KPKalenOkresyEdycja refOknoOkresyEdycja;
      private Infra.XInfra.XKP.Kalendarze.KPSlKalendarze.KPKalenCykleGeneruj refOknoCykleGeneruj;
      private Infra.XInfra.XKP.Kalendarze.KPSlKalendarze.KPKalenDatyEdycja refOknoRodzajDniaEdycja;
      private Infra.XInfra.XKP.StrukturyDanychKP.OkresyObrachKPCollection okresyObrachKP;
      private Infra.XInfra.XKP.Kalendarze.ICtrlKPEKP refICtrlKPEKP;
      private CtrlXSwieta refCtrlXSwieta;
      /// <summary>
      /// Each Wywolanie method sets this before opening or searching the form, so the mode reflects
      /// the last call, and TrybPracySlownika exposes it.
      /// </summary>
      private Infra.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum trybPracySlownika = Infra.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.PelnaObsluga;
      /// <summary>
      /// Set once at the start of each generation run and copied into every generated day's
      /// DataCzas, so all days written in one run carry the same modification time.
      /// </summary>
      private System.DateTime wspolnaData = DateTime.Now;
      #endregion

      /// <summary>
      /// Private, so callers go through DajUchwyt, which also runs InicjowanieObiektow and discards
      /// the instance when that fails.
      /// </summary>
      private CtrlKPKalendarze(Infra.Bezpieczenstwo.Uprawnienia par_uprawnienia) : base(par_uprawnienia)
      {
         // The pattern-calendar helper receives this controller and is created once for its
         // lifetime.
         refKalendarzWzorcowy = new Infra.XInfra.XKP.Kalendarze.KalendarzWzorcowy(this);
      }

      /// <summary>
      /// Operacje wykonywane wyłącznie z poziomu formy startowej!
      /// Włączenie trybu transakcji
      /// </summary>
      private static bool PrywatnieOtworzTransakcje()
      {
         // A true result means the caller opened the transaction and must later commit it with
         // ZamknijTransakcje(true); false means one is already open and the caller only joins it.
         if (baza_OtwartePolaczenie || baza_OtwartaTransakcja)
            return false;
         baza.OtworzPolaczenie();
         baza.OtworzTransakcje();
         baza_OtwartePolaczenie = baza_OtwartaTransakcja = true;
         return true;
      }

      /// <summary>
      /// Acts only when both flags are set and does not check which method opened the transaction.
      /// The catch blocks call it with false even when they only joined, so a failure inside a
      /// nested call rolls back and closes the outer transaction as well.
      /// </summary>
      private static void ZamknijTransakcje(bool zatwierdz)
      {
         if (baza_OtwartePolaczenie && baza_OtwartaTransakcja)
         {
            baza.ZamknijTransakcje(zatwierdz);
            baza.ZamknijPolaczenie();
            baza_OtwartePolaczenie = baza_OtwartaTransakcja = false;
         }
      }
      #endregion

      #region Zmienne ogólnodostępne - public
      /// <summary>
      /// Sets the static database object used by every instance's transactions.
      /// </summary>
      public static void SetBaza(Infra.Bazy.DostepBd baza1)
      {
         baza = baza1;
      }

	  /// <summary>
	  /// Null only until InicjowanieObiektow has run; WczytanieDanychKPKALENDDataSet checks it for
	  /// that case.
	  /// </summary>
	  public KPKALENDDataSet RefKPKALENDDataSet
      {
         get
         {
            return dataset;
         }
      }

      /// <summary>
      /// Created on first access with a fixed title and then reused for the controller's lifetime.
      /// </summary>
      public Infra.Formy.SplashDialog RefOknoSplashDialog
      {
         get
         {
            if (refOknoSplashDialog == null)
               refOknoSplashDialog = new Infra.Formy.SplashDialog("Proszę czekać", "");
            return refOknoSplashDialog;
         }
      }

      public Infra.XInfra.XKP.StrukturyDanychKP.OkresyObrachKPCollection OkresyObrachKP
      {
         get
         {
            return okresyObrachKP;
         }

         set
         {
            this.okresyObrachKP = value;
         }
      }

      public Infra.XInfra.XKP.Kalendarze.ICtrlKPEKP RefICtrlKPEKP
      {
         get
         {
            return refICtrlKPEKP;
         }
      }

      public CtrlXSwieta RefCtrlXSwieta
      {
         get
         {
            return refCtrlXSwieta;
         }
      }

      public Infra.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum TrybPracySlownika
      {
         get
         {
            return trybPracySlownika;
         }
      }

	  /// <summary>
	  /// Assigned in the constructor and never replaced.
	  /// </summary>
	  private Infra.XInfra.XKP.Kalendarze.KalendarzWzorcowy refKalendarzWzorcowy;
      public Infra.XInfra.XKP.Kalendarze.KalendarzWzorcowy RefKalendarzWzorcowy
      {
         get
         {
            return refKalendarzWzorcowy;
         }
      }
      #endregion

	  /// <summary>
      /// Zwraca uchwyt CtrlSL_KPKalendarze.
      /// </summary>
      public static CtrlKPKalendarze DajUchwyt(Infra.Bezpieczenstwo.Uprawnienia par_uprawnienia)
      {
         // Returns null when any part of initialization fails, so callers must check the result
         // before use.
         var ctrl1 = new CtrlKPKalendarze(par_uprawnienia);
         if (ctrl1.InicjowanieObiektow())
            return ctrl1;
         else
            return null;
      }

      /// <summary>
      /// nieudane utworzenie obiektu/ów: DataSet, listy, Xswiata, OkresyObrachKP
      /// </summary>
      internal bool InicjowanieObiektow()
      {
         bool wynik = true;
         if (wynik)
            try
            {
               // The collection is built with false as its argument; any exception from this
               // constructor makes the method return false.
               okresyObrachKP = new Infra.XInfra.XKP.StrukturyDanychKP.OkresyObrachKPCollection(false);
            }
            catch
            {
               wynik = false;
            }
         // Created even after a failure above, so the dataset exists whenever this method has run.
         dataset = new KPKALENDDataSet();
         // The holiday controller is requested with the same permissions and only once; a null
         // handle makes initialization fail.
         if (wynik && refCtrlXSwieta == null)
         {
            refCtrlXSwieta = CtrlXSwieta.DajUchwyt(uprawnienia);
            if (refCtrlXSwieta == null)
               wynik = false;
         }
         var list0 = new Infra.XInfra.XKP.StrukturyDanychKP.SystemCzasuPracyList();
         var list1 = Infra.XInfra.XKP.StrukturyDanychKP.RodzajDniaList.RodzajDniaListPelna(null);
         var list2 = new Infra.XInfra.XKP.StrukturyDanychKP.DniTygodniaPLList();
         // The computed columns below are DataTable expressions, so the DataTable itself
         // recalculates them whenever the source columns change.
         dataset.KPSlKalen._systemopisColumn.Expression = list0.WyrazenieColumnExpression();
         dataset.KPKalenNorOkres._rodzajnormyColumn.Expression = "IIF(CzyNDPodstawowa,'podstawowa','dodatkowa')";
         // A norm day of kind R counts as 1 and any other kind as 0, so summing the column gives
         // the number of norm working days.
         dataset.KPKalenDaty._dnirobnormaColumn.Expression = "IIF(RodzajDniaNorma='R',1,0)";
         // The hour value is multiplied by 100 and converted to an integer so the last two digits
         // can be split off below; for example, 7.30 becomes 730.
         dataset.KPKalenDaty._godzrobnormaINTColumn.Expression = "Convert(100*GodzNomNorma,'System.Int32')";
         // For 730 the hour part is (730 - 30) / 100 = 7, and the last two digits, 30, are treated
         // as minutes and divided by 60 before being added.
         dataset.KPKalenDaty._godzrobnormaColumn.Expression = "(_godzrobnormaINT-_godzrobnormaINT % 100)/100+(_godzrobnormaINT % 100)/60";
         dataset.KPKalenDaty._rodzajdniaColumn.Expression = list1.WyrazenieColumnExpression();
         dataset.KPKalenDaty._wymiardniColumn.Expression = "IIF(RodzajDnia='R',1,0)";
         dataset.KPKalenDaty._wymiargodzINTColumn.Expression = "Convert(100*GodzNom,'System.Int32')";
         // Same conversion as for the norm hours, applied to the scheduled hours GodzNom.
         dataset.KPKalenDaty._wymiargodzColumn.Expression = "(_wymiargodzINT-_wymiargodzINT % 100)/100+(_wymiargodzINT % 100)/60";
         return wynik;
      }

      #region Funkcje zarządzające podproc. (wyświetlanie okna słownika, jego zamykanie, Szukaj i pozostałe)
      /// <summary>
      /// Entry point for the full-service dictionary. The form is created and the dataset loaded
      /// only on the first call; later calls bring a visible form to the front or show it again
      /// without reloading.
      /// </summary>
      [Infra.Formy.InfraExecutable("NKP", "Słownik kalendarzy płac z pełną obsługą"), Infra.Formy.InfraPerm("KP", "CZASPRACY", "KALEN")]
      public void WywolanieKPSlKalendarzePelnaObsluga()
      {
         trybPracySlownika = Infra.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.PelnaObsluga;
         if (ObslugaWywolaniaInfraMenu == null)
         {
            ObslugaWywolaniaInfraMenu = KPSlKalendarze.InitKPSlKalendarze(this);
            WczytanieDanychKPKALENDDataSet();
         }

         if (ObslugaWywolaniaInfraMenu.Visible)
         {
            ObslugaWywolaniaInfraMenu.Activate();
         }
         else
         {
            ObslugaWywolaniaInfraMenu.WywolanieInfraMenu(0, null);
         }
      }

      /// <summary>
      /// Szukanie i wybor obiektu - Slownik pracy w roli pomocy,skorygowanie do daty obraczkowej
      /// </summary>
      public KPSlKalen WywolanieKPSlKalendarzePomoc(int rok, System.Windows.Forms.IWin32Window oknoRodzica)
      {
         // Passes no calendar number, so Szukaj is not pointed at a particular calendar.
         return WywolanieKPSlKalendarzePomoc(rok, null, oknoRodzica);
      }

      /// <summary>
      /// Lookup mode. The cast is taken before the null check, so an existing form is reused as is,
      /// and a new one is created and loaded only when none exists; Szukaj returns the chosen
      /// calendar header.
      /// </summary>
      public KPSlKalen WywolanieKPSlKalendarzePomoc(int rok, int? nrKal, System.Windows.Forms.IWin32Window oknoRodzica)
      {
         trybPracySlownika = Infra.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.Pomoc;
         var slownik = ObslugaWywolaniaInfraMenu as KPSlKalendarze;
         if (ObslugaWywolaniaInfraMenu == null)
         {
            ObslugaWywolaniaInfraMenu = slownik = KPSlKalendarze.InitKPSlKalendarze(this);
            WczytanieDanychKPKALENDDataSet();
         }

         return slownik.Szukaj(rok, nrKal, oknoRodzica);
      }

      /// <summary>
      /// Szukanie i wybor obiektu - Slownik pracy w roli pomocy z mozliwoscia pelnej obslugi(ewidencja) , skorygowanie do daty obraczkowej
      /// </summary>
      public KPSlKalen WywolanieKPSlKalendarzePomocZPelnaObsluga(int rok, System.Windows.Forms.IWin32Window oknoRodzica)
      {
         return WywolanieKPSlKalendarzePomocZPelnaObsluga(rok, null, oknoRodzica);
      }

      /// <summary>
      /// Same flow as the lookup method, but it sets PelnaObslugaBezWyboru before searching.
      /// </summary>
      public KPSlKalen WywolanieKPSlKalendarzePomocZPelnaObsluga(int rok, int? nrKal, System.Windows.Forms.IWin32Window oknoRodzica)
      {
         trybPracySlownika = Infra.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.PelnaObslugaBezWyboru;
         var slownik = ObslugaWywolaniaInfraMenu as KPSlKalendarze;
         if (ObslugaWywolaniaInfraMenu == null)
         {
            ObslugaWywolaniaInfraMenu = slownik = KPSlKalendarze.InitKPSlKalendarze(this);
            WczytanieDanychKPKALENDDataSet();
         }

         return slownik.Szukaj(rok, nrKal, oknoRodzica);
      }
      #endregion

      #region Funkcje zarządzające DataSet
      /// <summary>
      /// Returns false when the dataset was never created or when any load throws; a failure can
      /// leave the tables partly filled. Holidays are loaded first, then headers, yearly norms,
      /// periods and days.
      /// </summary>
      public bool WczytanieDanychKPKALENDDataSet()
      {
         if (RefKPKALENDDataSet == null)
            return false;
         try
         {
            dataset.CzyszczeniePrzedWczytaniemDanych();
            XSwieta.DajWszystko(dataset);
            KPSlKalen.DajWszystko(dataset);
            KPKalenNorRok.DajWszystko(dataset);
            KPKalenNorOkres.DajWszystko(dataset);
            KPKalenDaty.DajWszystkoKPKALEND(dataset);
         }
         catch
         {
            return false;
         }
         return true;
      }

      /// <summary>
      /// Fits an edited or new norm period into the other periods of the same calendar and year,
      /// first in the dataset and then in the database. A row with the same period number is
      /// overwritten. A row that overlaps the new start from before is cut to end the day before. A
      /// row starting inside and ending after is moved to start the day after. Rows lying wholly
      /// inside are deleted. For example, an existing period of days 1–365 and a new period of days
      /// 91–181 leave the old row ending on day 90.
      /// </summary>
      public bool KorektaZestawuDanychDataSet(KPKalenNorOkres kpkalennorokres)
      {
         bool poprZapis = false, skorOdWejscia = false, skorOdKoniec = false, delPoprWejscia = false;
         try
         {
            foreach (KPKALENDDataSet.KPKalenNorOkresRow tabrow in dataset.KPKalenNorOkres.Select(
               dataset.GetFiltrNormyOkresZRoku(kpkalennorokres.nrKal, kpkalennorokres.rok))) // wybrane są dane dla tego samego roku
            {
               // Matching period number marks the row being edited; a new period has a number
               // below 1, so this is false for it.
               poprZapis = Convert.ToInt32(tabrow.OkresNormy) == kpkalennorokres.okresNormy;
               skorOdWejscia = tabrow.OkresNOd < kpkalennorokres.okresNOd && tabrow.OkresNDo >= kpkalennorokres.okresNOd;
               skorOdKoniec = tabrow.OkresNOd >= kpkalennorokres.okresNOd && tabrow.OkresNOd <= kpkalennorokres.okresNDo &&
                  tabrow.OkresNDo > kpkalennorokres.okresNDo;
               delPoprWejscia = tabrow.OkresNOd >= kpkalennorokres.okresNOd && tabrow.OkresNDo <= kpkalennorokres.okresNDo;

               // A new period takes its shift, night and weekday norm values from each overlapping
               // row in turn, so the last overlapping row in the Select result supplies them.
               if ((kpkalennorokres.okresNormy < 1) && (skorOdWejscia || skorOdKoniec || delPoprWejscia)) // dopisanie do dataset
               {
                  kpkalennorokres.gRoz1Zm = tabrow.GRoz1Zm;
                  kpkalennorokres.gRoz2Zm = tabrow.GRoz2Zm;
                  kpkalennorokres.gRoz3Zm = tabrow.GRoz3Zm;
                  kpkalennorokres.grozNoc = tabrow.GrozNoc;
                  kpkalennorokres.ilGodzPrzerw = tabrow.IlGodzPrzerw;
                  kpkalennorokres.nD1 = tabrow.ND1;
                  kpkalennorokres.nD2 = tabrow.ND2;
                  kpkalennorokres.nD3 = tabrow.ND3;
                  kpkalennorokres.nD4 = tabrow.ND4;
                  kpkalennorokres.nD5 = tabrow.ND5;
                  kpkalennorokres.nD6 = tabrow.ND6;
                  kpkalennorokres.nD7 = tabrow.ND7;
               }

               if (poprZapis) // wcześniejszy okres
               {
                  // normy okresu przekazane do modyfikacji wymienione w else if
                  tabrow.CzyNDPodstawowa = kpkalennorokres.czyNDPodstawowa;
                  tabrow.OkresNDo = kpkalennorokres.okresNDo;
                  tabrow.OkresNOd = kpkalennorokres.okresNOd;
                  tabrow.GRoz1Zm = kpkalennorokres.gRoz1Zm;
                  tabrow.GRoz2Zm = kpkalennorokres.gRoz2Zm;
                  tabrow.GRoz3Zm = kpkalennorokres.gRoz3Zm;
                  tabrow.GrozNoc = kpkalennorokres.grozNoc;
                  tabrow.IlGodzPrzerw = kpkalennorokres.ilGodzPrzerw;
                  tabrow.ND1 = kpkalennorokres.nD1;
                  tabrow.ND2 = kpkalennorokres.nD2;
                  tabrow.ND3 = kpkalennorokres.nD3;
                  tabrow.ND4 = kpkalennorokres.nD4;
                  tabrow.ND5 = kpkalennorokres.nD5;
                  tabrow.ND6 = kpkalennorokres.nD6;
                  tabrow.ND7 = kpkalennorokres.nD7;
               }
               else if (skorOdWejscia)
                  tabrow.OkresNDo = kpkalennorokres.okresNOd.AddDays(-1);
               else if (skorOdKoniec)
                  tabrow.OkresNOd = kpkalennorokres.okresNDo.AddDays(1);
               else if (delPoprWejscia)
               {
                  // Once deleted, the row's fields can no longer be written, so the loop skips the
                  // timestamp step below.
                  tabrow.Delete();
                  continue;
               }
               else
                  continue;

               // Only rows that were changed get the timestamp and operator, and the passed period
               // receives the same values so both sides match.
               tabrow.DataCzas = kpkalennorokres.dataCzas = DateTime.Now;
               if (UprawnieniaOperatora != null)
                  tabrow.Oper = kpkalennorokres.oper = UprawnieniaOperatora.Login;
            }
            // The changes stay pending in memory until the database side, rebuilt separately below
            // and not through a DataAdapter, has been written.
         }
         catch
         {
            // Restores every row touched above, including deleted ones, so the dataset matches the
            // database again.
            dataset.KPKalenNorOkres.RejectChanges();
            return false;
         }

         // The database side is rebuilt rather than updated row by row: all stored periods for the
         // calendar and year are removed and the current dataset rows are written again.
         bool transakcja = PrywatnieOtworzTransakcje();
         KPKalenNorOkres kpkalennorokresKandydat = null;
         try
         {
            KPKalenNorOkres.UsunNrKal(kpkalennorokres.nrKal, kpkalennorokres.rok);
            // Select returns only current rows, so periods deleted in the first loop are not
            // written back.
            foreach (KPKALENDDataSet.KPKalenNorOkresRow tabrow in dataset.KPKalenNorOkres.Select(
               dataset.GetFiltrNormyOkresZRoku(kpkalennorokres.nrKal, kpkalennorokres.rok))) // wybrane są dane dla tego samego roku
            {
               kpkalennorokresKandydat = KPKalenNorOkres.DataRow2KPKalenNorOkres(tabrow);
               kpkalennorokresKandydat.Dopisz();
            }
            // A new period is inserted only after the others are rewritten;
            // ZapamietanieDanychDataSet then adds it to the dataset and accepts changes across the
            // whole dataset.
            if ((kpkalennorokres.okresNormy < 1) && kpkalennorokres.Dopisz())
               ZapamietanieDanychDataSet(kpkalennorokres, false);
         }
         catch (System.Exception)
         {
            // On a database failure the in-memory edits are undone and the transaction is rolled
            // back, even when it was opened by an outer caller.
            dataset.KPKalenNorOkres.RejectChanges();
            ZamknijTransakcje(false);
            return false;
         }

         if (transakcja)
            ZamknijTransakcje(true);
         dataset.KPKalenNorOkres.AcceptChanges();
         return true;
      }

      /// <summary>
      /// AcceptChanges runs on the whole dataset, so pending changes in any table are marked as
      /// accepted too, not only the two updated records.
      /// </summary>
      public void ZapamietanieDanychDataSet(KPSlKalen kpslkalen, KPKalenNorRok kpkalennorrok)
      {
         RefKPKALENDDataSet.KPSlKalen.AktualizujRekord(kpslkalen);
         RefKPKALENDDataSet.KPKalenNorRok.AktualizujRekord(kpkalennorrok);
         RefKPKALENDDataSet.AcceptChanges();
      }

      /// <summary>
      /// The flag is handed straight to the table's AktualizujRekord; the whole dataset is then
      /// accepted.
      /// </summary>
      public void ZapamietanieDanychDataSet(KPKalenNorOkres kpkalennorokres, bool readINFRASQL)
      {
         RefKPKALENDDataSet.KPKalenNorOkres.AktualizujRekord(kpkalennorokres, readINFRASQL);
         RefKPKALENDDataSet.AcceptChanges();
      }

      public void ZapamietanieDanychDataSet(KPKalenDaty kpkalendaty)
      {
         RefKPKALENDDataSet.KPKalenDaty.AktualizujRekord(kpkalendaty);
         RefKPKALENDDataSet.AcceptChanges();
      }
      #endregion

      #region Funkcje zarządzające bazą danych
      /// <summary> dopisuje lub aktualizuje rekordy
      /// </summary>
      public bool ZapisanieDanychDoBazy(KPSlKalen kpslkalen, KPKalenNorRok kpkalennorrok)
      {
         var transakcja = PrywatnieOtworzTransakcje();

         try
         {
            kpslkalen.dataCzas = kpkalennorrok.dataCzas = DateTime.Now;
            if (UprawnieniaOperatora != null)
               kpslkalen.oper = kpkalennorrok.oper = UprawnieniaOperatora.Login;

            if (KPSlKalen.CzyIstnieje(kpslkalen.nrKal))
               kpslkalen.Modyfikuj();
            else
            {
               kpslkalen.Dopisz();
               // After inserting a new header, its calendar number is copied to the yearly norm so
               // the norm refers to the number the header has after Dopisz.
               kpkalennorrok.nrKal = kpslkalen.nrKal;
            }

            if (KPKalenNorRok.CzyIstnieje(kpkalennorrok.nrKal, kpkalennorrok.rok))
               kpkalennorrok.Modyfikuj();
            else
               kpkalennorrok.Dopisz();
         }
         catch (System.Exception)
         {
            ZamknijTransakcje(false);
            return false;
         }

         if (transakcja)
            ZamknijTransakcje(true);

         return true;
      }

      /// <summary>
      /// Inserts or updates one norm period keyed by calendar number, year and period number; the
      /// dataset is not changed.
      /// </summary>
      public bool ZapisanieDanychDoBazy(KPKalenNorOkres kpkalennorokres)
      {
         var transakcja = PrywatnieOtworzTransakcje();
         try
         {
            kpkalennorokres.dataCzas = DateTime.Now;
            if (UprawnieniaOperatora != null)
               kpkalennorokres.oper = UprawnieniaOperatora.Login;

            if (KPKalenNorOkres.CzyIstnieje(kpkalennorokres.nrKal, kpkalennorokres.rok, kpkalennorokres.okresNormy))
               kpkalennorokres.Modyfikuj();
            else
               kpkalennorokres.Dopisz();
         }
         catch (System.Exception)
         {
            ZamknijTransakcje(false);
            return false;
         }

         if (transakcja)
            ZamknijTransakcje(true);
         return true;
      }

      /// <summary>
      /// Writes every dataset day row of one calendar in the date range to the database, inserting
      /// or updating each by calendar number and date. All rows get the one timestamp taken at
      /// entry; any failure rolls back and returns false.
      /// </summary>
      public bool ZapisanieKPKalenDatyDoBazy(int nrkal, System.DateTime dataod, System.DateTime datado)
      {
         KPKalenDaty kpkalendaty = null;
         System.DateTime zapojednostwczasie = DateTime.Now;

         var transakcja = PrywatnieOtworzTransakcje();
         try
         {
            foreach (System.Data.DataRow tabrow in RefKPKALENDDataSet.KPKalenDaty.GetFilteredDniKalendarza(nrkal, dataod, datado))
            {
               kpkalendaty = KPKalenDaty.DataRow2KPKalenDaty(tabrow);
               kpkalendaty.dataCzas = zapojednostwczasie;
               if (UprawnieniaOperatora != null)
                  kpkalendaty.oper = UprawnieniaOperatora.Login;

               if (KPKalenDaty.CzyIstnieje(kpkalendaty.nrKal, kpkalendaty.dataDD))
                  kpkalendaty.Modyfikuj();
               else
                  kpkalendaty.Dopisz();
            }
         }
         catch (System.Exception)
         {
            ZamknijTransakcje(false);
            return false;
         }

         if (transakcja)
            ZamknijTransakcje(true);

         return true;
      }

      /// <summary> Usuwa parametry czasu pracy dopisane do kalendarza (KPKalenNorRok, KPKalenNorOkres, KPKalenDaty)
      /// </summary>
      public bool UsunPelnaDefKalen(KPSlKalen kpslkalen)
      {
         var transakcja = PrywatnieOtworzTransakcje();
         try
         {
            KPKalenDaty.UsunNrKal(kpslkalen.nrKal);
            KPKalenNorOkres.UsunNrKal(kpslkalen.nrKal);
            KPKalenNorRok.UsunNrKal(kpslkalen.nrKal);

            kpslkalen.dataCzas = DateTime.Now;
            if (UprawnieniaOperatora != null)
               kpslkalen.oper = UprawnieniaOperatora.Login;
            kpslkalen.Usun();
         }
         catch (System.Exception)
         {
            ZamknijTransakcje(false);
            return false;
         }

         if (transakcja)
            ZamknijTransakcje(true);
         WczytanieDanychKPKALENDDataSet();
         return true;
      }

      /// <summary>
      /// Deletes the period in the database and only then removes it from the dataset. The keys are
      /// converted to Int16, so a value outside the Int16 range throws OverflowException there.
      /// </summary>
      public bool UsunOkresNormy(KPKalenNorOkres kpkalennorokres)
      {
         var transakcja = PrywatnieOtworzTransakcje();
         try
         {
            kpkalennorokres.dataCzas = DateTime.Now;
            if (UprawnieniaOperatora != null)
               kpkalennorokres.oper = UprawnieniaOperatora.Login;
            kpkalennorokres.Usun();
         }
         catch (System.Exception)
         {
            ZamknijTransakcje(false);
            return false;
         }

         if (transakcja)
            ZamknijTransakcje(true);
         RefKPKALENDDataSet.KPKalenNorOkres.UsunZapisSlownika(
               Convert.ToInt16(kpkalennorokres.nrKal), Convert.ToInt16(kpkalennorokres.rok), Convert.ToInt16(kpkalennorokres.okresNormy));
         return true;
      }

      /// <summary>
      /// Removes the stored day rows in the range and then the matching dataset rows; the dataset
      /// is left as it was if the database delete fails.
      /// </summary>
      public bool UsunRozkladWOkresie(int nrkal, System.DateTime datapocz, System.DateTime datakonc)
      {
         var transakcja = PrywatnieOtworzTransakcje();
         try
         {
            KPKalenDaty.UsunNrKalOkres(nrkal, datapocz, datakonc);
         }
         catch (System.Exception)
         {
            ZamknijTransakcje(false);
            return false;
         }

         if (transakcja)
            ZamknijTransakcje(true);
         RefKPKALENDDataSet.KPKalenDaty.UsunOkres(nrkal, datapocz, datakonc);
         return true;
      }

      /// <summary>
      /// Wywołuje funkcję KPSlKalen.OkresyWaznosciKalendarza_KPKHP_Data
      /// </summary>
      public System.Data.DataTable OkresyWaznosciKalendarzaKPKHP(int nrkal, System.DateTime dodnia)
      {
         System.Data.DataTable tabela = null;
         try
         {
            tabela = KPSlKalen.OkresyWaznosciKalendarza_KPKHP_Data(nrkal, dodnia);
         }
         catch
         {
         }
         return tabela;
      }

      /// <summary>
      /// Zablokuj aktualny kalendarz jezeli nie ma pracownikow powiazanych z kalendarzem 
      /// inaczej zwraca liczbe okresow powiazanych z kalendarzem, jezeli wynik =0 kalendarz zostal poprawnie zablokowany
      /// </summary>
	  public int BlokowanieKalendarza(KPSlKalen kpsl)
      {
         int wynik = 0; // porpawna blokada kalendarza
         var transakcja = PrywatnieOtworzTransakcje();
         try
         {
            kpsl.dataCzas = DateTime.Now;
            if (UprawnieniaOperatora != null)
               kpsl.oper = UprawnieniaOperatora.Login;

            // The dataset copy of the header is refreshed only when Blokuj reports success.
            if (kpsl.Blokuj())
               RefKPKALENDDataSet.KPSlKalen.AktualizujRekord(kpsl);
         }
         catch (System.Exception)
         {
            ZamknijTransakcje(false);
            throw;
         }

         if (transakcja)
            ZamknijTransakcje(true);
         System.Data.DataTable tabela = OkresyWaznosciKalendarzaKPKHP(kpsl.nrKal, kpsl.doDnia);
         if (tabela != null)
            wynik = tabela.Rows.Count;

         return wynik;
      }

	  /// <summary>
	  /// Copies the previous year's yearly norm and norm periods of one calendar into the new year.
	  /// The yearly norm is inserted only when the previous year has one and the new year has none
	  /// yet. Every previous-year period is then inserted with its dates moved forward one year and
	  /// period number 0, whether or not the new year already has periods. The dataset is not
	  /// updated here.
	  /// </summary>
	  public bool KopiowanieKalendarzNowyRok(KPSlKalen kpslkalen, int nowyrok)
      {
         if (kpslkalen == null)
            return false;
         bool domyslna_definicja_roku = false;
         // utworzenie definicji roku rozkładu norm z poprzednio istniejącego roku
         var kpkalennorrok = KPKalenNorRok.DataRow2KPKalenNorRok(dataset.KPKalenNorRok.FindByNrKalRok(Convert.ToInt16(kpslkalen.nrKal), Convert.ToInt16(nowyrok - 1)));
         if (kpkalennorrok != null)
         {
            kpkalennorrok.rok = nowyrok;
            domyslna_definicja_roku = dataset.KPKalenNorRok.FindByNrKalRok(Convert.ToInt16(kpkalennorrok.nrKal), Convert.ToInt16(kpkalennorrok.rok)) == null;
         }
         KPKalenNorOkres kpkalennorokres = null;
         var trans = PrywatnieOtworzTransakcje();
         try
         {
            if (domyslna_definicja_roku)
               kpkalennorrok.Dopisz();

            foreach (KPKALENDDataSet.KPKalenNorOkresRow tabrow in dataset.KPKalenNorOkres.Select(dataset.GetFiltrNormyOkresZRoku(kpslkalen.nrKal, nowyrok - 1)))
            {
               kpkalennorokres = KPKalenNorOkres.DataRow2KPKalenNorOkres(tabrow);
               kpkalennorokres.rok = nowyrok;
               kpkalennorokres.okresNormy = 0;
               kpkalennorokres.okresNOd = kpkalennorokres.okresNOd.AddYears(1);
               kpkalennorokres.okresNDo = kpkalennorokres.okresNDo.AddYears(1);
               kpkalennorokres.Dopisz();
            }
         }
         catch
         {
            ZamknijTransakcje(false);
            return false;
         }

         if (trans)
            ZamknijTransakcje(true);
         return true;
      }

      /// <summary>
      /// Proces cyklicznego generowania rozkładu  kalendarzy w roku
      /// </summary>
      public bool KopiowanieKompletNowyRok(int nowyrok)
      {
         // Opens the transaction before the loop, so each KopiowanieKalendarzNowyRok call joins it
         // and all calendars are committed or rolled back together. If one calendar fails, its
         // catch already rolls back and closes the transaction, so the later
         // ZamknijTransakcje(false) finds no open transaction and does nothing. Because wynik
         // starts false, a year with no calendar to copy returns false and rolls back.
         var wynik = false;
         KPSlKalen tabrowslk1 = null; // kalendarz dla nowego roku
         var datapocz = Infra.XInfra.XKP.Pomocnicze.XKPDate.PoczatekRoku(nowyrok);
         var datakonc = Infra.XInfra.XKP.Pomocnicze.XKPDate.KoniecRoku(nowyrok);

         var trans = PrywatnieOtworzTransakcje();
         var listclon = new System.Collections.Generic.List<KPSlKalen>();
         foreach (KPKALENDDataSet.KPSlKalenRow tabrowslk0 in dataset.KPSlKalen.Select(dataset.GetFiltrKalendarzeZRoku(nowyrok - 1)))
         {
            // Calendars whose DoDnia falls in an earlier year than the new one are not copied.
            if (!tabrowslk0.IsDoDniaNull() && tabrowslk0.DoDnia.Year < nowyrok)
               continue;

            tabrowslk1 = KPSlKalen.DataRow2KPSlKalen(tabrowslk0);
            wynik = KopiowanieKalendarzNowyRok(tabrowslk1, nowyrok);
            if (wynik)
               listclon.Add(tabrowslk1);
            else
               break;
         }

         if (trans)
         {
            if (wynik)
               ZamknijTransakcje(true);
            else
               ZamknijTransakcje(false);
         }

         // The schedule is generated only after the commit and a fresh reload, for the whole new
         // year and only for calendars that were copied; the generation results are not checked.
         if (wynik && WczytanieDanychKPKALENDDataSet())
            foreach (KPSlKalen elem in listclon)
               KPKalenRozkladGeneruj(nowyrok, elem.nrKal, datapocz, datakonc, true, false);

         return wynik;
      }

      /// <summary>
      /// Copies periods only when the target calendar has none; otherwise it returns true without
      /// copying anything.
      /// </summary>
      public bool KopiowanieOkresyNorm(int nrkalbazowy, int nrkalnowy)
      {
         string ustalonyoper = "";
         var transakcja = PrywatnieOtworzTransakcje();
         try
         {
            if (UprawnieniaOperatora != null)
               ustalonyoper = UprawnieniaOperatora.Login;
            if (!KPKalenNorOkres.CzyIstnieje(nrkalnowy))
               KPKalenNorOkres.Kopiuj(nrkalbazowy, nrkalnowy, DateTime.Now, ustalonyoper, RefKPKALENDDataSet);
         }
         catch (System.Exception)
         {
            ZamknijTransakcje(false);
            return false;
         }

         if (transakcja)
            ZamknijTransakcje(true);
         return true;
      }

      #region Metody powiązań podstawowych obiektów kalendarza (kpslkalen, kpkalennorrok) z innymi elementami słowników
      /// <summary>
      /// Always returns false, whatever calendar is passed.
      /// </summary>
      public bool PowiazaniaObiektuKPSlTypSkPl(KPSlKalen kpsltypskpl)
      {
         return false;
      }
      #endregion
      #endregion

      #region Obsługa otwierania okien dialogowych + aktywacja 
      /// <summary>
      /// Checks that the calendar exists and the year is not 0, then works out the date range the
      /// edit window may use. The range starts as the whole year and its end is cut to the day
      /// before the next period. When adding, the start moves to the day after the current period's
      /// end if that end lies strictly inside the range. When editing, the start becomes the day
      /// after the previous period ends. The window is created once and reused.
      /// </summary>
      public KPKalenNorOkres OtworzOknoOkresyEdycja(int nrkal, int rok, int okresnormy, bool dopisywanie, System.Windows.Forms.IWin32Window owner)
      {
         if (RefKPKALENDDataSet.KPSlKalen.FindByNrKal(Convert.ToInt16(nrkal)) == null)
         {
            Infra.Standardy.OknaDialogowe.AsteriskSzablon(Infra.XInfra.XKP.KomunikatyXINFRA.XKP.XKP033("- NUMER KALENDARZA W OKNIE EDYCJI OKRESU NORMY"));
            return null;
         }
         else if (rok == 0)
         {
            Infra.Standardy.OknaDialogowe.AsteriskSzablon(Infra.XInfra.XKP.KomunikatyXINFRA.XKP.XKP033("- ROK KALENDARZOWY W OKNIE EDYCJI OKRESU NORMY"));
            return null;
         }

         // Despite the similar names, dodnia holds the start of the allowed range and doDnia its
         // end.
         var dodnia = new System.DateTime(rok, 1, 1); // początek nowego okresu
         var doDnia = new System.DateTime(rok, 12, 31); // koniec nowego okresu
         KPKalenNorOkres tabelkaKPKalenNorOkres = null; // oznaczenie wiersza z tabeli normy w okresie
         if (okresnormy > 0)
            tabelkaKPKalenNorOkres = RefKPKALENDDataSet.KPKalenNorOkres.PobierzOkres(Convert.ToInt16(nrkal), Convert.ToInt16(rok), Convert.ToInt16(okresnormy));
         // A period number of 0 or an unknown number gives an empty period carrying only calendar
         // number, year and number.
         if (tabelkaKPKalenNorOkres == null)
         {
            tabelkaKPKalenNorOkres = new KPKalenNorOkres();
            tabelkaKPKalenNorOkres.nrKal = nrkal;
            tabelkaKPKalenNorOkres.rok = rok;
            tabelkaKPKalenNorOkres.okresNormy = okresnormy;
         }
         KPKalenNorOkres tabelkaokresnastepny = RefKPKALENDDataSet.KPKalenNorOkres.NastepnyOkres(tabelkaKPKalenNorOkres);
         if (tabelkaokresnastepny != null)
            doDnia = tabelkaokresnastepny.okresNOd.AddDays(-1);

         if (dopisywanie) // ustal początek i okres kolejnego rekordu przez dopisywaniem 
         {
            if (dodnia < tabelkaKPKalenNorOkres.okresNDo && tabelkaKPKalenNorOkres.okresNDo < doDnia)
               dodnia = tabelkaKPKalenNorOkres.okresNDo.AddDays(1);
            // When adding, the period used to place the start is replaced by an empty one with
            // number 0, which marks it as new to KorektaZestawuDanychDataSet.
            tabelkaKPKalenNorOkres = new KPKalenNorOkres();
            tabelkaKPKalenNorOkres.nrKal = nrkal;
            tabelkaKPKalenNorOkres.rok = rok;
            tabelkaKPKalenNorOkres.okresNormy = 0;
         }
         else
         {
            KPKalenNorOkres tabelkaokresporzedni = RefKPKALENDDataSet.KPKalenNorOkres.PoprzedniOkres(tabelkaKPKalenNorOkres);
            if (tabelkaokresporzedni != null)
               dodnia = tabelkaokresporzedni.okresNDo.AddDays(1);
         }

         if (refOknoOkresyEdycja == null)
            refOknoOkresyEdycja = new Infra.XInfra.XKP.Kalendarze.KPSlKalendarze.KPKalenOkresyEdycja(this);
         return refOknoOkresyEdycja.OtworzOkno(dodnia, doDnia, tabelkaKPKalenNorOkres, owner);
      }

      /// <summary>
      /// Shows a message and returns without opening the window when the calendar is unknown, the
      /// year is 0, or the calendar has no yearly norm for that year.
      /// </summary>
      public void OtworzOknoCykleGeneruj(int nrkal, int rok, System.Windows.Forms.IWin32Window owner)
      {
         if (RefKPKALENDDataSet.KPSlKalen.FindByNrKal(Convert.ToInt16(nrkal)) == null)
         {
            Infra.Standardy.OknaDialogowe.AsteriskSzablon(Infra.XInfra.XKP.KomunikatyXINFRA.XKP.XKP033("- NUMER KALENDARZA W OKNIE ROZKŁADU DNI KALENDARZA"));
         }
         else if (rok == 0)
         {
            Infra.Standardy.OknaDialogowe.AsteriskSzablon(Infra.XInfra.XKP.KomunikatyXINFRA.XKP.XKP033("- ROK KALENDARZOWY W OKNIE ROZKŁADU DNI KALENDARZA"));
         }
         else
         {
            var rekordrok = KPKalenNorRok.DataRow2KPKalenNorRok(RefKPKALENDDataSet.KPKalenNorRok.FindByNrKalRok(Convert.ToInt16(nrkal), Convert.ToInt16(rok)));
            if (rekordrok == null)
            {
               Infra.Standardy.OknaDialogowe.AsteriskSzablon(Infra.XInfra.XKP.KomunikatyXINFRA.XKP.XKP033("- CHARAKTERYSTYKA KALENDARZA"));
            }
            else
            {
			   if( refOknoCykleGeneruj == null )
			      refOknoCykleGeneruj = new Infra.XInfra.XKP.Kalendarze.KPSlKalendarze.KPKalenCykleGeneruj(this);
               refOknoCykleGeneruj.OtworzOkno(rekordrok, owner);
            }
         }
      }

      /// <summary>
      /// The day's norm period is looked up by date and passed to the window, which is created once
      /// and reused.
      /// </summary>
      public void OtworzOknoRodzajDniaEdycja(KPKalenDaty kpkalendaty, System.Windows.Forms.IWin32Window owner)
      {
         if (kpkalendaty == null)
         {
            Infra.Standardy.OknaDialogowe.AsteriskSzablon(Infra.XInfra.XKP.KomunikatyXINFRA.XKP.XKP033("- WYBRANY DZIEŃ Z KALENDARZA"));
            return;
         }

         var kpkalennorokres = RefKPKALENDDataSet.KPKalenNorOkres.WyszukajOkresWgDaty(kpkalendaty.nrKal, kpkalendaty.dataDD.Year, kpkalendaty.dataDD);
         if (refOknoRodzajDniaEdycja == null)
            refOknoRodzajDniaEdycja = new Infra.XInfra.XKP.Kalendarze.KPSlKalendarze.KPKalenDatyEdycja(this);
         refOknoRodzajDniaEdycja.OtworzOkno(kpkalendaty, kpkalennorokres, owner);
      }

	  /// <summary>
	  /// Regenerates a calendar's schedule between two dates. The end must not be before the start,
	  /// and the calendar header and that year's norm must exist in the dataset. The stored and
	  /// in-memory schedule for the range is deleted first, so every day is rebuilt as a new row.
	  /// Each norm period the filter returns is clipped to the range, generated and saved. For
	  /// example, a range of days 100–200 and a period of days 91–181 generate and save days
	  /// 100–181. With no periods a message is shown and false is returned.
	  /// </summary>
	  public bool KPKalenRozkladGeneruj(int rok, int nrkal, System.DateTime datapocz, System.DateTime datakonc, bool domyslny, bool initdataset)
      {
         if (datakonc < datapocz) return false;
         else if (initdataset && !WczytanieDanychKPKALENDDataSet()) return false;

         System.Data.DataRow row = null;
         KPSlKalen kpslkalen = null;
         KPKalenNorRok kpkalennorrok = null;
         row = RefKPKALENDDataSet.KPSlKalen.FindByNrKal(Convert.ToInt16(nrkal));
         if (row == null) return false;
         kpslkalen = KPSlKalen.DataRow2KPSlKalen(row);
         row = RefKPKALENDDataSet.KPKalenNorRok.FindByNrKalRok(Convert.ToInt16(kpslkalen.nrKal), Convert.ToInt16(rok));
         if (row == null) return false;
         kpkalennorrok = KPKalenNorRok.DataRow2KPKalenNorRok(row);

         // USUWANIE ISTNIEJĄCEGO ROZKŁADU W OKRESIE DATAOD DATADO
         if (!UsunRozkladWOkresie(nrkal, datapocz, datakonc)) return false;

         bool wynik = false;
         var datapocz0 = datapocz;
         var datakonc0 = datakonc;
         wspolnaData = DateTime.Now; //ustalenie wspólnej godziny modyfikacji

         var okresnorm_filt = dataset.KPKalenNorOkres.Select(dataset.GetFiltrNormyOkres_DataodDatado(nrkal, datapocz, datakonc));
         if (okresnorm_filt.Length < 1)
            Infra.Standardy.OknaDialogowe.AsteriskSzablon(Infra.XInfra.XKP.KomunikatyXINFRA.XKPSlowniki.XKPSL005);
         else
            foreach (KPKALENDDataSet.KPKalenNorOkresRow tabRow in okresnorm_filt)
            {
               datapocz0 = tabRow.OkresNOd;
               if (datapocz0 < datapocz)
                  datapocz0 = datapocz;
               datakonc0 = tabRow.OkresNDo;
               if (datakonc < datakonc0)
                  datakonc0 = datakonc;
               wynik = PrzeliczCyklRozklad(kpslkalen, kpkalennorrok, datapocz0, datakonc0, domyslny, null);
               // A failed generation stops the loop and its false result is returned.
               if (!wynik) break;
               // A failed save stops the loop, so its result is returned.
               wynik = ZapisanieKPKalenDatyDoBazy(nrkal, datapocz0, datakonc0);
               if (!wynik) break;
            }
         return wynik;
      }

	  /// <summary>
	  /// Fills the range with alternating blocks: cyklDniRob working days, then cyklDniWolne free
	  /// days, repeated from the start date until the end date, with the last block cut at the end.
	  /// For example, 4 working and 2 free days over 10 days give days 1–4 working, 5–6 free and
	  /// 7–10 working. Unlike KPKalenRozkladGeneruj, the existing schedule is not deleted first.
	  /// The wszystko flag decides whether existing rows are overwritten with the forced kind.
	  /// </summary>
	  public bool KPKalenCykleGeneruj(int rok, int nrkal, DateTime datapocz, DateTime datakonc, bool wszystko)
      {
        if (datakonc < datapocz)
            return false;
         else if (!WczytanieDanychKPKALENDDataSet())
            return false;

        System.Data.DataRow row = null;
        KPSlKalen kpslkalen = null;
        KPKalenNorRok kpkalennorrok = null;
        row = RefKPKALENDDataSet.KPSlKalen.FindByNrKal(Convert.ToInt16(nrkal));
        if (row == null)
            return false;
        kpslkalen = KPSlKalen.DataRow2KPSlKalen(row);
        row = RefKPKALENDDataSet.KPKalenNorRok.FindByNrKalRok(Convert.ToInt16(kpslkalen.nrKal), Convert.ToInt16(rok));
        if (row == null)
            return false;
        kpkalennorrok = KPKalenNorRok.DataRow2KPKalenNorRok(row);

        bool wynik = false;
        DateTime datapocz1 = Infra.XInfra.XKP.XKPConst.DataZerowa;
        DateTime datakonc1 = Infra.XInfra.XKP.XKPConst.DataZerowa;
        wspolnaData = System.DateTime.Now; //ustalenie wspólnej godziny modyfikacji
      var datastart = datapocz; // data startu odliczania bloków kalendarza
        // Both lengths at 0 are rejected here, before the loop starts.
        if (kpkalennorrok.cyklDniRob < 1 && kpkalennorrok.cyklDniWolne < 1)
            return false;
        while (true) // praca do przodu
        {
            // Both cycle lengths at 0 are rejected before the loop, since datastart would never
            // move. At least one length must be above 0.
            if (kpkalennorrok.cyklDniRob > 0)
            {
            OkresCykluOgranicz(datastart, kpkalennorrok.cyklDniRob, datakonc, out datapocz1, out datakonc1);
            wynik = PrzeliczCyklRozklad(kpslkalen, kpkalennorrok, datapocz1, datakonc1,
                    wszystko, Infra.XInfra.XKP.StrukturyDanychKP.RodzajDnia.Roboczy.Symbol); // praca do przodu
            // The next block starts on the day after the block just generated, which moves
            // datastart forward on every pass.
            datastart = datakonc1.AddDays(1);
            }
            if (datastart > datakonc)
                break;
            if (kpkalennorrok.cyklDniWolne > 0)
            {
              OkresCykluOgranicz(datastart, kpkalennorrok.cyklDniWolne, datakonc, out datapocz1, out datakonc1);
              wynik = PrzeliczCyklRozklad(kpslkalen, kpkalennorrok, datapocz1, datakonc1,
                    wszystko, Infra.XInfra.XKP.StrukturyDanychKP.RodzajDnia.Wolny.Symbol); // praca do przodu
              datastart = datakonc1.AddDays(1);
            }
            if (datastart > datakonc)
                break; // nie ma powtórzeń cykli
        }
        // Only the result of the last block generated decides whether the range is saved.
        if (!wynik)
            return wynik;
        wynik = ZapisanieKPKalenDatyDoBazy(nrkal, datapocz, datakonc);
        return wynik;
    }
    
    /// <summary>
    /// Gives a block of dlugosc days starting at datapocz, ending no later than datakonc. For
    /// example, start day 7, length 4 and limit day 8 give days 7–8. A length of 0 or less returns
    /// DataZerowa for both dates.
    /// </summary>
    private void OkresCykluOgranicz(DateTime datapocz, int dlugosc, DateTime datakonc, out DateTime data1, out DateTime data2)
    {
        data1 = data2 = Infra.XInfra.XKP.XKPConst.DataZerowa;
      if (dlugosc > 0)
      {
         data1 = datapocz;
         data2 = datapocz.AddDays(dlugosc - 1);
         if (data2 > datakonc)
            data2 = datakonc;
      };
	}


      /// <summary>
      /// Sprawdzany jest kalendarz z indeksu 'nrkal'
      /// </summary>
      /// <param name="kpslkalen">dane z tabeli</param>
      /// <param name="kpkalennorrok"></param>
      /// <param name="datapocz">zakres roku w którym odbywa się cykliczne generowanie</param>
      /// <param name="datakonc"></param>
      /// <param name="domyslnyKPKalenDaty">nadpisanie danych zapisanych w KPKalenDaty</param>
      /// <param name="wymuszonyrodzajdniacyklu">nadrzędny rodzaj dnia w funkcji UstalRodzajDnia</param>
      /// <returns>Wynik przetwarzania i zapisu danych</returns>
      private bool PrzeliczCyklRozklad(KPSlKalen kpslkalen, KPKalenNorRok kpkalennorrok, System.DateTime datapocz, System.DateTime datakonc,
         bool domyslnyKPKalenDaty, string wymuszonyrodzajdniacyklu)
      {
         // Builds or updates one dataset row for each day from datapocz to datakonc. A new row is
         // filled completely. An existing row is overwritten only in forced-kind mode, or when
         // domyslnyKPKalenDaty is set and the row was itself produced by generation, so rows with
         // any other TypZapisu keep their values. Nothing is written to the database here; the
         // caller saves the range afterwards.
         if (kpslkalen == null || kpkalennorrok == null)
            return false;

         string ustalonyoper = "";
         var wspolnaData = this.wspolnaData;
         if (UprawnieniaOperatora != null)
            ustalonyoper = UprawnieniaOperatora.Login;

         // A forced kind replaces the kind of existing rows only when domyslnyKPKalenDaty is also
         // true; new rows always take the forced kind.
         bool czyWymuszonyRodzajDnia = wymuszonyrodzajdniacyklu != null && wymuszonyrodzajdniacyklu.Length > 0 && domyslnyKPKalenDaty;
         // Wymuszony rodzaj dnia: w większości przypadków trzeba pominąć definiowanie czy dzień jest wolny/roboczy na podstawie parametrów
         // rodzaju dnia z XSwieta bo np. generowanie zmianowe nie może uwzględnić definicji 'wolny' ze Swiąt.
         // Można wykorzystać tryb wymuszenia dla kalendarza codziennego i stałego

         bool czyKas = false;
         bool domyslny = kpkalennorrok.wolnyDT == 0;
         int okresR = 0;
         short iKpslkalen = Convert.ToInt16(kpslkalen.nrKal);
         var tabKPKalDZwiersz_d3 = (KPKALENDDataSet.KPKalenDatyRow)null;
         var tabXswietaZwiersz_d0 = (KPKALENDDataSet.XSwietaRow)null;
         var rodzajdnia = "";
         var rodzajdniaNorma = "";
         var dniTyg = Infra.XInfra.XKP.StrukturyDanychKP.DniTygodniaEnum.Niedziela;
         if (wymuszonyrodzajdniacyklu != null && wymuszonyrodzajdniacyklu.Length > 0)
            rodzajdnia = wymuszonyrodzajdniacyklu;

         bool dopisylnie;

         // Iterates over ticks so the loop also includes the end date when both dates have the
         // same time of day.
         Int64 da = datapocz.Ticks;
         System.DateTime data;
         while (da <= datakonc.Ticks)
         {
            data = new System.DateTime(da);
            // okreslenie numeru cyklu: liczony od 1 (w cylku dni lub cyklu tyg) lub 3,7,14 dni lub 3,4,12 tyg lub 3-12 miesiecy)
            if (kpkalennorrok.jednOkresuRoz.ToString() == Infra.XInfra.XKP.StrukturyDanychKP.JednostkaOkresu.Miesiac.Symbol)
               okresR = 1 + Convert.ToInt32((data.Month - 1) / kpkalennorrok.dlugoscOkresuRoz);
            else
            {
               var ds = (System.TimeSpan)data.Subtract(Infra.XInfra.XKP.Pomocnicze.XKPDate.PoczatekRoku(data));
               // Weekly units count days from the value PoczatekRoku returns for the day. With a
               // length of 2, days 0–13 give period 1 and days 14–27 give period 2.
               okresR = 1 + Convert.ToInt32(ds.Days / (7 * kpkalennorrok.dlugoscOkresuRoz));
            }

            tabKPKalDZwiersz_d3 = RefKPKALENDDataSet.KPKalenDaty.FindByNrKalDataDD(iKpslkalen, data);
            // The holiday row is looked up for every day and passed to UstalRodzajDnia.
            tabXswietaZwiersz_d0 = RefKPKALENDDataSet.XSwieta.FindByDataDD(data);
            // The norm kind always comes from the yearly norm and holidays, while the actual kind
            // is the forced cycle kind when one is given.
            rodzajdniaNorma = UstalRodzajDnia(kpkalennorrok, data, tabXswietaZwiersz_d0);

            if (wymuszonyrodzajdniacyklu == null || wymuszonyrodzajdniacyklu.Length < 1)
               rodzajdnia = rodzajdniaNorma;
            dniTyg = Infra.XInfra.XKP.Pomocnicze.XKPDate.DzienTygodnia(data);

            if (tabKPKalDZwiersz_d3 == null)
            {
               // New rows start with cycle number 0, the Generowanie record type, and the full
               // average daily norm as hours on working days or zero on other days.
               tabKPKalDZwiersz_d3 = RefKPKALENDDataSet.KPKalenDaty.NewKPKalenDatyRow();
               tabKPKalDZwiersz_d3.NrKal = iKpslkalen;
               tabKPKalDZwiersz_d3.DataDD = data;
               tabKPKalDZwiersz_d3.NrwCyklu = 0;
               tabKPKalDZwiersz_d3.RodzajDnia = rodzajdnia;
               tabKPKalDZwiersz_d3.GodzNom = rodzajdnia == Infra.XInfra.XKP.StrukturyDanychKP.RodzajDnia.Roboczy.Symbol ? kpkalennorrok.srNorDobPelnyWym : decimal.Zero;
               tabKPKalDZwiersz_d3.TypZapisu = Infra.XInfra.XKP.StrukturyDanychKP.TypZapisu.Generowanie.Symbol;
               tabKPKalDZwiersz_d3._dzientyg = Convert.ToInt32(dniTyg).ToString("0");
               tabKPKalDZwiersz_d3._miesiac = data.Month;
               dopisylnie = true;
            }
            else dopisylnie = false;
            // Existing rows are refreshed only when they were themselves generated and
            // regeneration of defaults was requested.
            czyKas = domyslnyKPKalenDaty && tabKPKalDZwiersz_d3.TypZapisu == Infra.XInfra.XKP.StrukturyDanychKP.TypZapisu.Generowanie.Symbol;
            if (dopisylnie || czyWymuszonyRodzajDnia || czyKas)
            {
               tabKPKalDZwiersz_d3.OkresR = Convert.ToInt16(okresR);
               tabKPKalDZwiersz_d3.RodzajDnia = rodzajdnia;
               tabKPKalDZwiersz_d3.RodzajDniaNorma = rodzajdniaNorma;
               // Norm hours are the full daily norm on a norm working day. A holiday kind on a
               // weekday other than Sunday gives zero when the day has no holiday row or the
               // holiday lowers working time, and the full norm otherwise. Every other kind gives
               // zero.
               if (tabKPKalDZwiersz_d3.RodzajDniaNorma == Infra.XInfra.XKP.StrukturyDanychKP.RodzajDnia.Roboczy.Symbol)
                  tabKPKalDZwiersz_d3.GodzNomNorma = kpkalennorrok.srNorDobPelnyWym;
               else if (tabKPKalDZwiersz_d3.RodzajDniaNorma.Length > 0 && tabKPKalDZwiersz_d3.RodzajDniaNorma[0].ToString() ==
                  Infra.XInfra.XKP.StrukturyDanychKP.RodzajDnia.Swieto.Symbol && dniTyg != Infra.XInfra.XKP.StrukturyDanychKP.DniTygodniaEnum.Niedziela)
                  if (tabXswietaZwiersz_d0 == null || tabXswietaZwiersz_d0.ObnizaWymCZP)
                     tabKPKalDZwiersz_d3.GodzNomNorma = decimal.Zero;
                  else
                     tabKPKalDZwiersz_d3.GodzNomNorma = kpkalennorrok.srNorDobPelnyWym;
               else
                  tabKPKalDZwiersz_d3.GodzNomNorma = decimal.Zero;

               // For an actual working day, the hours come from the covering norm period's value
               // for that weekday; without a covering period, the earlier value stays.
               if (rodzajdnia == Infra.XInfra.XKP.StrukturyDanychKP.RodzajDnia.Roboczy.Symbol)
               {
                  KPKalenNorOkres tabKPKalOkresZwiersz_d = RefKPKALENDDataSet.KPKalenNorOkres.WyszukajOkresWgDaty(kpkalennorrok.nrKal, kpkalennorrok.rok, data);
                  if (tabKPKalOkresZwiersz_d != null)
                     tabKPKalDZwiersz_d3.GodzNom = tabKPKalOkresZwiersz_d.NormaDobowa_DzienTygodnia(dniTyg);
               }

               tabKPKalDZwiersz_d3.Oper = ustalonyoper;
               tabKPKalDZwiersz_d3.DataCzas = wspolnaData;
            }

            // New rows are added to the table. Existing rows are accepted right away, so only
            // newly added rows remain pending until the final AcceptChanges.
            if (dopisylnie)
               RefKPKALENDDataSet.KPKalenDaty.Rows.Add(tabKPKalDZwiersz_d3);
            else
               tabKPKalDZwiersz_d3.AcceptChanges(); // modyfikacja tabRow.SetModified(); - gdy nie ma docelowego dopisywania nowych wierszy do RefKPKALENDDataSet.KPKalenDaty
            // One day in ticks: 24 × 3600 seconds × 10,000,000 ticks per second.
            da += 864000000000;
         }

         // Marks all day rows as unchanged; the database save is done by the caller through
         // ZapisanieKPKalenDatyDoBazy.
         RefKPKALENDDataSet.KPKalenDaty.AcceptChanges();
         return true;
      }

      /// <summary>
      /// A null yearly norm gives an empty string. A date found in the holiday table takes that
      /// holiday's RodzajSwieta. Any other date is working, except a weekday number equal to
      /// wolnyDT, which is free. Number 7 gets the Niedziela symbol, and because that check runs
      /// last it overrides the free-day match when wolnyDT is 7.
      /// </summary>
      public string UstalRodzajDnia(KPKalenNorRok kpkalennorrok, DateTime data, KPKALENDDataSet.XSwietaRow xswietarow)
      {
         if (kpkalennorrok == null)
            return "";

         string rodzajdnia = Infra.XInfra.XKP.StrukturyDanychKP.RodzajDnia.Roboczy.Symbol; // roboczy
         // The holiday row is looked up here only when the caller did not pass one.
         if (xswietarow == null)
            xswietarow = RefKPKALENDDataSet.XSwieta.FindByDataDD(data);

         if (xswietarow == null) // to nie święto
         {
            int iDziwypos = (int)Infra.XInfra.XKP.Pomocnicze.XKPDate.DzienTygodnia(data);
            if (iDziwypos == kpkalennorrok.wolnyDT) // rozpatrzenie wolnego dnia tygodnia w zależności od roku
               rodzajdnia = Infra.XInfra.XKP.StrukturyDanychKP.RodzajDnia.Wolny.Symbol; // wolny
            if (iDziwypos == 7)
               rodzajdnia = Infra.XInfra.XKP.StrukturyDanychKP.RodzajDnia.Niedziela.Symbol; // niedziela
         }
         else
            rodzajdnia = xswietarow.RodzajSwieta;

         return rodzajdnia;
      }

      /// <summary> jeżeli norma podstawowa to przelicza GodzNom = wymiar, jak dodatkowa to GodzNom = wymiar gdy domyślnie KPKalenD GodzNom=0
      /// </summary>
      public void PrzeliczGodzNom_KPKalenDaty(KPKalenNorOkres kpkalennorokres)
      {
         KPKalenDaty kpkalendaty = null;
         KPKALENDDataSet.KPKalenDatyRow tabrow;
         Infra.XInfra.XKP.StrukturyDanychKP.DniTygodniaEnum dwyo;
         decimal normaDob;
         normaDob = default(decimal);
         bool zmiana = false;
         // The end date is included, so every day of the period is recalculated.
         for (DateTime dtemp = kpkalennorokres.okresNOd; dtemp <= kpkalennorokres.okresNDo; dtemp = dtemp.AddDays(1))
         {
            normaDob = default(decimal);
            dwyo = Infra.XInfra.XKP.Pomocnicze.XKPDate.DzienTygodnia(dtemp);
            tabrow = RefKPKALENDDataSet.KPKalenDaty.FindByNrKalDataDD(Convert.ToInt16(kpkalennorokres.nrKal), dtemp);
            kpkalendaty = KPKalenDaty.DataRow2KPKalenDaty(tabrow);
            if (tabrow == null) // gdy brak informacji z rozkładu czasu pracy to się coś sypie - kalendarze się psują (wymusza ręczne uzupełnienie kalendarza przed aktualizacją)
            {
               // KPKalenDaty nie istnieje, więc nie ma gdzie zapisać
               continue;
            }
            normaDob = kpkalennorokres.NormaDobowa_DzienTygodnia(dwyo);
            if (tabrow.GodzNom > decimal.Zero)
            {// dniu pracy i wszystkie normaDob >= 0
               // Once a change is found the flag stays true, so the save runs if any day in the
               // period differed.
               zmiana = zmiana || tabrow.GodzNom != normaDob;
               tabrow.GodzNom = normaDob;
            }

            if (tabrow.RodzajDniaNorma == Infra.XInfra.XKP.StrukturyDanychKP.RodzajDnia.Roboczy.Symbol)
            {
               zmiana = zmiana || tabrow.GodzNomNorma != normaDob;
               tabrow.GodzNomNorma = normaDob;
            }
         }

         if (zmiana && ZapisanieKPKalenDatyDoBazy(kpkalennorokres.nrKal, kpkalennorokres.okresNOd, kpkalennorokres.okresNDo))
         {
            if (RefICtrlKPEKP == null) return;
            RefICtrlKPEKP.PrzeliczGodzNom_wg_KPKalenNorOkres(kpkalennorokres);
         }

      }
      #endregion

      #region Inne funkcje ogólnodostępne
      /// <summary> Wyszukanie dopisanych norm dla kalendarza KPSlKalen.NumerKalendarza
      /// </summary>
      public KPKalenNorRok WyszukajNormyRok(int rok, int nrkal)
      {
         // Keys are converted to Int16 as the table's find method needs; the result of
         // DataRow2KPKalenNorRok for the found row, or for a missing one, is returned unchanged.
         var drow = dataset.KPKalenNorRok.FindByNrKalRok(Convert.ToInt16(nrkal), Convert.ToInt16(rok));
         return KPKalenNorRok.DataRow2KPKalenNorRok(drow);
      }
      #endregion

      #region Enumeratory
      private enum TrybWspolpracyEnum
      {
         Indywidualny = 0,
         PolaczenieXSlSkPl = 1
      }
      #endregion
   }
}
