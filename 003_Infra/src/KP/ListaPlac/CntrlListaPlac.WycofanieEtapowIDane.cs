using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1TrueDBGrid;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.KP.ListaPlac.Przelewy;
using Infra.KP.ListaPlac.Rejestr;
using Infra.Standardy;
using Infra.Testy;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.Wspolne;
using Infra.XInfra.XKPSlowniki;
using Infra.XInfra.XKP.StrukturyDanychKP;


namespace Infra.KP.ListaPlac
{
  /// <summary>
  /// Kontroler do obsługi list płac
  /// </summary>
  public partial class CntrlListaPlac
  {
    #region Wycofanie Etapu

    /// <summary>
    /// Zakłada dwie sprawy:
    /// 1) Usunięcie wszystkich danych z tabel XYZ dla definiowanej osoby z listy lub wpłaty 
    /// 2) Usunięcie osoby z tabel, o ile nie mamy więcej etapów danej osoby
    /// </summary>
    /// <param name="kPWyplatyOsoby"></param>
    private void KPLPEtap1x_Wycofaj(KP.Dziedzinowa.KPWyplatyOsoby kPWyplatyOsoby)
    {
      using (ITransakcjaBD tran = IoC.DajObiekt<ITransakcjaBD>())
      {
        // The components are removed first and the person's stage is recalculated afterwards
        // inside the same transaction, so the stored stage reflects what is left; if either step
        // throws, nothing is committed.
        KPWyplatySkladniki.WycofajEtapListyPlac1x(kPWyplatyOsoby.okresO.Value,
          kPWyplatyOsoby.rejestrLP.Value,
          new RokMiesiac(kPWyplatyOsoby.rokObrach.Value, kPWyplatyOsoby.mcObrach.Value),
          kPWyplatyOsoby.nrListy.Value,
          kPWyplatyOsoby.nrEwid.Value,
          kPWyplatyOsoby.nrUmowyWyplaty);
        // Poniżej stan osoby i listy i wpłaty
        KPLPRejestr_Osoba(kPWyplatyOsoby.rejestrLP.Value,
          new RokMiesiac(kPWyplatyOsoby.rokObrach.Value, kPWyplatyOsoby.mcObrach.Value),
          kPWyplatyOsoby.nrListy.Value,
          kPWyplatyOsoby.nrEwid.Value,
          kPWyplatyOsoby.nrUmowyWyplaty);
        // Commit is only requested here; the transaction is committed when the using block
        // disposes it, so an exception before this line leaves the changes uncommitted.
        tran.ZatwierdzPrzyDispose();
      }
    }

    private void KPLPEtap2x_Wycofaj(KP.Dziedzinowa.KPWyplatyOsoby kPWyplatyOsoby)
    {
      using (ITransakcjaBD tran = IoC.DajObiekt<ITransakcjaBD>())
      {
        KPWyplatySkladniki.WycofajEtapListyPlac2x(kPWyplatyOsoby.okresO.Value,
          kPWyplatyOsoby.rejestrLP.Value,
          new RokMiesiac(kPWyplatyOsoby.rokObrach.Value, kPWyplatyOsoby.mcObrach.Value),
          kPWyplatyOsoby.nrListy.Value,
          kPWyplatyOsoby.nrEwid.Value,
          kPWyplatyOsoby.nrUmowyWyplaty);
        KPLPRejestr_Osoba(kPWyplatyOsoby.rejestrLP.Value,
          new RokMiesiac(kPWyplatyOsoby.rokObrach.Value, kPWyplatyOsoby.mcObrach.Value),
          kPWyplatyOsoby.nrListy.Value,
          kPWyplatyOsoby.nrEwid.Value,
          kPWyplatyOsoby.nrUmowyWyplaty);
        tran.ZatwierdzPrzyDispose();
      }
    }

    private void KPLPEtap3x_Wycofaj(KP.Dziedzinowa.KPWyplatyOsoby kPWyplatyOsoby)
    {
      using (ITransakcjaBD tran = IoC.DajObiekt<ITransakcjaBD>())
      {
        KPWyplatySkladniki.WycofajEtapListyPlac3x(kPWyplatyOsoby.okresO.Value,
          kPWyplatyOsoby.rejestrLP.Value,
          new RokMiesiac(kPWyplatyOsoby.rokObrach.Value, kPWyplatyOsoby.mcObrach.Value),
          kPWyplatyOsoby.nrListy.Value,
          kPWyplatyOsoby.nrEwid.Value,
          kPWyplatyOsoby.nrUmowyWyplaty);
        KPLPRejestr_Osoba(kPWyplatyOsoby.rejestrLP.Value,
          new RokMiesiac(kPWyplatyOsoby.rokObrach.Value, kPWyplatyOsoby.mcObrach.Value),
          kPWyplatyOsoby.nrListy.Value,
          kPWyplatyOsoby.nrEwid.Value,
          kPWyplatyOsoby.nrUmowyWyplaty);
        tran.ZatwierdzPrzyDispose();
      }
    }

    /// <summary>
    /// Metoda wycofania etapu listy płac
    /// </summary>
    /// <param name="kPWyplatyOsoby"></param>
    public void KPLPEtap40_Wycofaj(KP.Dziedzinowa.KPWyplatyOsoby kPWyplatyOsoby)
    {
      using (ITransakcjaBD tran = IoC.DajObiekt<ITransakcjaBD>())
      {
        // Transfers not yet passed to home banking are removed before the components, so no
        // transfer is left for a payout that is being undone.
        RokMiesiac rokMiesiac = new RokMiesiac(kPWyplatyOsoby.rokObrach.Value, kPWyplatyOsoby.mcObrach.Value);
        //na wszelki wypadek usuwamy jak jeszcze wpłata nie została wypełniona
        KPWyplatyPrzelewy.UsunPrzelewyDlaListyOsobyINieHB(kPWyplatyOsoby.okresO.Value,
          kPWyplatyOsoby.rejestrLP.Value,
          rokMiesiac,
          kPWyplatyOsoby.nrListy.Value,
          kPWyplatyOsoby.nrEwid.Value,
          kPWyplatyOsoby.nrUmowyWyplaty);

        //usuwani skladnikow etapu 3
        try
        {
          // A missing X3P component makes this throw, and the empty catch lets the rollback
          // continue; any other error in the lookup or the delete is also swallowed.
          KPWyplatySkladniki skladnik = KPWyplatySkladniki.DajObiektDlaSkladnika(
            kPWyplatyOsoby.okresO.Value,
            kPWyplatyOsoby.rejestrLP.Value,
            new RokMiesiac(kPWyplatyOsoby.rokObrach.Value, kPWyplatyOsoby.mcObrach.Value),
            kPWyplatyOsoby.nrListy.Value,
            kPWyplatyOsoby.nrEwid.Value, "X3P", "");
          skladnik.Usun();
        }
        catch
        {
        }

        //na wszelki wypadek w szystkie X2G oprócz etapu 30 (B66483) nie kasujemy w tym procesie
        try
        {
          KPWyplatySkladniki skladnik = KPWyplatySkladniki.DajObiektDlaSkladnika(
            kPWyplatyOsoby.okresO.Value,
            kPWyplatyOsoby.rejestrLP.Value,
            new RokMiesiac(kPWyplatyOsoby.rokObrach.Value, kPWyplatyOsoby.mcObrach.Value),
            kPWyplatyOsoby.nrListy.Value,
            kPWyplatyOsoby.nrEwid.Value,
            "X2G", "");
          // The X2G component is marked as coming from stage 20, so it survives the stage-40
          // rollback instead of being deleted; a missing X2G is ignored by the empty catch.
          skladnik.pochodzenieEtap = "20";
          skladnik.Modyfikuj();
        }
        catch
        {
        }

        //usuwanie skladnika X2G (jeżeli tam mamy odroczenia X31)
        //10-06-2013 zmiana ewidencji (nie może być 0 - bo tak jest tylko X31)
        AktualizujSkladnikX2GOsoby(kPWyplatyOsoby.okresO.Value, kPWyplatyOsoby.rejestrLP.Value,
           new RokMiesiac(kPWyplatyOsoby.rokObrach.Value, kPWyplatyOsoby.mcObrach.Value),
           kPWyplatyOsoby.nrListy.Value, kPWyplatyOsoby.nrEwid.Value, "");

        KPLPRejestr_Osoba(kPWyplatyOsoby.rejestrLP.Value, rokMiesiac,
          kPWyplatyOsoby.nrListy.Value, kPWyplatyOsoby.nrEwid.Value, kPWyplatyOsoby.nrUmowyWyplaty);
        tran.ZatwierdzPrzyDispose();
      }
    }

    private void KPLPEtap41_Wycofaj(KP.Dziedzinowa.KPWyplatyOsoby kPWyplatyOsoby)
    {
      using (ITransakcjaBD tran = IoC.DajObiekt<ITransakcjaBD>())
      {
        RokMiesiac rokMiesiac = new RokMiesiac(kPWyplatyOsoby.rokObrach.Value, kPWyplatyOsoby.mcObrach.Value);
        // Stage 41 is rolled back only by clearing the home-banking release flag on the person's
        // transfers; the transfers themselves stay.
        KPWyplatyPrzelewy.UstawDopuszonyDoHBDlaOsoby(kPWyplatyOsoby.okresO.Value,
          kPWyplatyOsoby.rejestrLP.Value, rokMiesiac,
          kPWyplatyOsoby.nrListy.Value, kPWyplatyOsoby.nrEwid.Value,
          kPWyplatyOsoby.nrUmowyWyplaty, false);
        KPLPRejestr_Osoba(kPWyplatyOsoby.rejestrLP.Value, rokMiesiac,
          kPWyplatyOsoby.nrListy.Value, kPWyplatyOsoby.nrEwid.Value, kPWyplatyOsoby.nrUmowyWyplaty);
        tran.ZatwierdzPrzyDispose();

      }
    }

    #endregion

    /// <summary>
    /// Zapis do rejestru list dla osoby (usunięcie lub modyfikacja)
    /// </summary>
    /// <param name="rejestr"></param>
    /// <param name="rokMiesiac"></param>
    /// <param name="nrListy"></param>
    /// <param name="nrEwid"></param>
    /// <param name="nrUmowy"></param>
    public void KPLPRejestr_Osoba(char rejestr, RokMiesiac rokMiesiac, int nrListy, int nrEwid, string nrUmowy)
    {
      // The period always comes from the company's current period, not from the caller, so the
      // person and register are looked up within that period.
      int okresO = CntrlXOkresy.okresFirmy.okresO;

      KPWyplatyOsoby doModyfikacji =
        KPWyplatyOsoby.DajObiektBezTypuUmowy(okresO, rejestr, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy, nrEwid, nrUmowy);
      // With no matching person row nothing is written and the register stage is not recalculated.
      if (doModyfikacji != null)
      {
        string etap = KPWyplatySkladniki.DajMaksymalnyEtapDlaRejestruOsoby(okresO, rejestr, rokMiesiac, nrListy, nrEwid,
                                                                           nrUmowy);
        using (ITransakcjaBD tran = IoC.DajObiekt<ITransakcjaBD>())
        {
          // A null maximum stage means no components are left for this person on the list, so the
          // person row is deleted; otherwise the stored stage follows the highest remaining
          // component stage.
          if (etap == null)
          {
            doModyfikacji.Usun();
            // The register stage is recalculated after every delete or change of a person's stage,
            // because it depends on the stages of the persons on the list.
            KPWyplatyRejestr.AktualizujEtapRejestru(okresO, rejestr, rokMiesiac, nrListy);
          }
          else
          {
            // Only a real change of stage is written, so the operator and timestamp record the
            // last change and not every call.
            if (doModyfikacji.etap != etap)
            {
              doModyfikacji.etap = etap;
              doModyfikacji.oper = upr.Login;
              doModyfikacji.dataCzas = DateTime.Now;
              doModyfikacji.Modyfikuj();
              KPWyplatyRejestr.AktualizujEtapRejestru(okresO, rejestr, rokMiesiac, nrListy);
            }
          }
          tran.ZatwierdzPrzyDispose();
        }
      }
    }
    /// <summary>
    /// Procedura rozpoczyna przeprowadzenia pierwszego etapu list płac
    /// </summary>
    /// <param name="pRejestr"></param>
    /// <param name="pRok"></param>
    /// <param name="pMiesiac"></param>
    /// <param name="pNrListy"></param>
    /// <param name="oknoRodzica"></param>
    public void KPLPRejestr_Etap10_Generowanie(char pRejestr, int pRok, int pMiesiac, int pNrListy, IWin32Window oknoRodzica)
    {
      //sprawdzamy czy mamy uprawnienia do tej pozycji
      if (upr.CzyUprawniony("KP", "LP", "WZORCE"))
      {
      
        // The generation window opens only for users with the KP/LP/WZORCE right; otherwise only
        // the no-rights dialog is shown.
        FrmGenerowanieLP fGenerowaniaLP = new FrmGenerowanieLP(upr, this, pRejestr, pRok, pMiesiac, pNrListy);
        fGenerowaniaLP.ShowDialog(oknoRodzica);
      }
      else
      {
        OknaDialogowe.BrakUprawnieniaDoFunkcji();
      }
    }
    /// <summary>
    /// Metoda dodaje rekord do raportu z generowania listu
    /// </summary>
    /// <param name="rejestr">rejestr list</param>
    /// <param name="rok">rok</param>
    /// <param name="miesiac">miesiąc</param>
    /// <param name="nrListy">numer listy</param>
    /// <param name="nrBledu">numer błędu</param>
    /// <param name="tresc">tresc informacji o błędzie</param>
    public void KPLPRaport_Zapisz(
        char rejestr,
        int rok,
        int miesiac,
        int nrListy,
        int nrBledu,
        string tresc)
    {
      // Records not tied to a person are logged with record number 0 and value 0.
      this.KPLPRaport_Zapisz(rejestr, rok, miesiac, nrListy, nrBledu, tresc, 0, 0);
    }
    /// <summary>
    /// Metoda dodaje rekord do raportu z generowania listu
    /// </summary>
    /// <param name="rejestr">rejestr list</param>
    /// <param name="rok">rok</param>
    /// <param name="miesiac">miesiąc</param>
    /// <param name="nrListy">numer listy</param>
    /// <param name="nrBledu">numer błędu</param>
    /// <param name="tresc">tresc informacji o błędzie</param>
    /// <param name="nrEwid"></param>
    /// <param name="wartosc"></param>
    public void KPLPRaport_Zapisz(
        char rejestr,
        int rok,
        int miesiac,
        int nrListy,
        int nrBledu,
        string tresc,
        int nrEwid,
        decimal wartosc)
    {
      // The log text is cut to its first 50 characters; a null text throws here.
      if (tresc.Length > 50)
        tresc = tresc.Substring(0, 50);
      // The same DateTime.Now is read twice, so the event time and the operator timestamp can
      // differ by a few ticks.
      KPWyplatyRaport obiektDoZapisu = new KPWyplatyRaport(
      rejestr,
      rok,
      miesiac,
      nrListy,
      DateTime.Now,
      nrBledu,
      tresc, nrEwid, wartosc, upr.Login, DateTime.Now);
      obiektDoZapisu.Dopisz();
    }
    /// <summary>
    /// Metoda pokazuje raportu z generowania ay logowania list płac
    /// </summary>
    /// <param name="rejestr">rejestr list</param>
    /// <param name="rokMiesiac">okres</param>
    /// <param name="nrListy">numer listy</param>
    /// <param name="oknoRodzica">okno rodzica</param>
    public void KPLPRaport_Pokaz(char rejestr, RokMiesiac rokMiesiac, int nrListy, IWin32Window oknoRodzica)
    {
      FrmKPWyplatyRaport fraport = new FrmKPWyplatyRaport(upr, this, rejestr, rokMiesiac, nrListy);
      fraport.ShowDialog(oknoRodzica);
    }
    /// <summary>
    /// Dla RaportFrm załadowanie danych do raportu
    /// </summary>
    /// <param name="ds">DataSet0</param>
    /// <param name="rejestr">rejestr list</param>
    /// <param name="rokMiesiac">okres</param>
    /// <param name="nrListy">numer listy</param>
    internal void DajDaneKPWyplatyRaport(Raport.DSKPWyplatyRaport ds, char rejestr, RokMiesiac rokMiesiac, int nrListy)
    {
      KPWyplatyRaport.DajWszystkoDlaListyPlac(rejestr, rokMiesiac, nrListy, ds);
    }
    /// <summary>
    /// Metoda pobiera liste pracowników do wyboru 
    /// </summary>
    /// <param name="rejestrLP">rejestr listy płac</param>
    /// <param name="rokMiesiac">obracany okres</param>
    /// <param name="nrListy">nr listy</param>
    /// <param name="grupaUmow">filtr wg grupy umów (pracownik lub cywilne)</param>
    /// <param name="statusZatrudnienia">filtr wg statusu zatrudnienia (zatrudniony/zwolniony)</param>
    /// <param name="operPlac">filtr wg osoby odpowiedzialnej za płace</param>
    /// <param name="uprawnioneKomorki">lista dów uprawnionych do przeglądania</param>
    /// <param name="komorkaFiltr">komórka do filtrowania lub Null</param>
    /// <param name="ds">DataSet</param>
    public void DajOsobyDoWyboruDoListyPlacWgListyPlac(char rejestrLP, RokMiesiac rokMiesiac, Int32 nrListy, char? grupaUmow, char? statusZatrudnienia, string operPlac, string[] uprawnioneKomorki, string komorkaFiltr, KP.ListaPlac.Rejestr.DSKPLpWyborOsob ds)
    {
      // The table is cleared first, so rows from an earlier filter do not stay; after the load
      // every person starts unselected.
      ds.WyborOsob.Clear();
      int okresO = CntrlXOkresy.okresFirmy.okresO;
      KPWyplatyOsoby.DajOsobyDoWyboruDoListyPlacWgListyPlac(okresO, rejestrLP, rokMiesiac, nrListy, grupaUmow, statusZatrudnienia, operPlac, uprawnioneKomorki, komorkaFiltr, ds.WyborOsob);
      foreach (KP.ListaPlac.Rejestr.DSKPLpWyborOsob.WyborOsobRow row in ds.WyborOsob)
      {
        row.CustCzyWybrana = false;
      }
    }
    /// <summary>
    /// Metoda pobiera listę pracowników do wyboru dla ServisuKP zwykłego
    /// </summary>
    /// <param name="rejestrLP">rejestr listy płac</param>
    /// <param name="rokMiesiac">listy płac</param>
    /// <param name="grupaUmow">filtr wg grupy umów (pracownik lub cywilne)</param>
    /// <param name="statusZatrudnienia">filtr wg statusu zatrudnienia (zatrudniony/zwolniony)</param>
    /// <param name="operPlac">filtr wg osoby odpowiedzialnej za płace</param>
    /// <param name="uprawnioneKomorki">lista dów uprawnionych do przeglądania</param>
    /// <param name="komorkaFiltr">komórka do filtrowania lub Null</param>
    /// <param name="okresO">obracany okres Ogólny</param>
    /// <param name="nrList">nr listy</param>
    /// <param name="ds">DataSet</param>
    public void DajOsobyDoWyboruDoListyPlacWgKupic(char rejestrLP, RokMiesiac rokMiesiac, char? grupaUmow, char? statusZatrudnienia, string operPlac, string[] uprawnioneKomorki, string komorkaFiltr, int okresO, Int32 nrList, KP.ListaPlac.Rejestr.DSKPLpWyborOsob ds)
    {
      // Unlike the list-based variant, the period comes from the caller here and not from the
      // company period.
      ds.WyborOsob.Clear();
      KPWyplatyOsoby.DajOsobyDoWyboruDoListyPlacWgKupic(rejestrLP, rokMiesiac, grupaUmow, statusZatrudnienia, operPlac, uprawnioneKomorki, komorkaFiltr, okresO, nrList, ds.WyborOsob);
      foreach (KP.ListaPlac.Rejestr.DSKPLpWyborOsob.WyborOsobRow row in ds.WyborOsob)
      {
        row.CustCzyWybrana = false;
      }
    }
    /// <summary>
    /// Metoda pobiera listę pracowników do wyboru
    /// </summary>
    /// <param name="rokMiesiac">listy płac</param>
    /// <param name="operPlac">filtr wg osoby odpowiedzialnej za płace</param>
    /// <param name="ds">DataSet</param>
    public void DajOsobyDoWyboruDoListyPlacBezUmowyCywil(RokMiesiac rokMiesiac,   string operPlac, KP.ListaPlac.Rejestr.DSKPLpWyborOsob ds)
    {
      // The table is cleared first, then every loaded person starts unselected.
      ds.WyborOsob.Clear();
      KPWyplatyOsoby.DajOsobyDoWyboruDoListyPlacBezUmowyCywil(rokMiesiac, operPlac, ds.WyborOsob);
      foreach (KP.ListaPlac.Rejestr.DSKPLpWyborOsob.WyborOsobRow row in ds.WyborOsob)
      {
        row.CustCzyWybrana = false;
      }
    }
    /// <summary>
    /// Pobierz dane dla aktualizacji wiersza od osoby
    /// </summary>
    /// <param name="rejestr"></param>
    /// <param name="rokMiesiac"></param>
    /// <param name="nrListy"></param>
    /// <param name="nrEwid"></param>
    /// <param name="nrUmowy"></param>
    /// <param name="typUmowy"></param>
    /// <param name="waluta"></param>
    /// <param name="ds"></param>
    public void DajDaneAktualizacjaPaskaListyPlac(char rejestr, RokMiesiac rokMiesiac, int nrListy, int nrEwid, string nrUmowy, char typUmowy, char waluta, KP.ListaPlac.Rejestr.DSKPLpOsobaEdycja ds)
    {
      // Dane Podstawowe
      int okresO = CntrlXOkresy.okresFirmy.okresO;
      // Przygotowujemy dane
      // dla poszczególnych zakresów
      const string skZas1 = "0000001";
      const string skZas2 = "0000002";
      const string skZas3 = "0000003";
      const string skZas4 = "0000004";
      const string skZas5 = "0000005";
      // Each key's component codes are read once per call, not once per row.
      string[] tmpSk1 = KPOpisKlZal.DajKodySkladnikowDlaKlZal(skZas1);
      Array.Sort(tmpSk1);

      string[] tmpSk2 = KPOpisKlZal.DajKodySkladnikowDlaKlZal(skZas2);
      Array.Sort(tmpSk2);

      string[] tmpSk3 = KPOpisKlZal.DajKodySkladnikowDlaKlZal(skZas3);
      Array.Sort(tmpSk3);

      string[] tmpSk4 = KPOpisKlZal.DajKodySkladnikowDlaKlZal(skZas4);
      Array.Sort(tmpSk4);


      List<string> tmpSk5list = 
        new List<string>(KPOpisKlZal.DajKodySkladnikowDlaKlZal(skZas5));
      // These three codes are added to key 5 even when the key-5 list from KPOpisKlZal does not
      // include them, so they are always shown on the slip.
      tmpSk5list.Add("X1N");
      tmpSk5list.Add("X2G");
      tmpSk5list.Add("X3P");

      string[] tmpSk5 = tmpSk5list.ToArray();
      Array.Sort(tmpSk5);

      // Array.BinarySearch only works on sorted arrays, so each key table and the merged table are
      // sorted before the row loop; adding a code to any list without sorting again makes the
      // searches below miss it.
      string[] tmpSk = tmpSk1.Union(tmpSk2).Union(tmpSk3).Union(tmpSk4).Union(tmpSk5).ToArray();
      Array.Sort(tmpSk);


      // Both tables are cleared first, so a reload for another person does not mix in rows of the
      // previous one.
      ds.KPWyplatyPrzelewy.Clear();
      ds.KPWyplatySkladniki.Clear();

      KPWyplatySkladniki.DajSkladnikiDoWprowadzaniaDanychDoLP(okresO, rejestr, nrEwid, rokMiesiac, nrListy, nrUmowy, typUmowy,
                                                              waluta, ds.KPWyplatySkladniki);
      foreach (KP.ListaPlac.Rejestr.DSKPLpOsobaEdycja.KPWyplatySkladnikiRow row in ds.KPWyplatySkladniki)
      {
        int etap;

        // PochodzenieEtap is text; numeric stages get a readable description and any other value
        // is shown as it stands.
        if (Int32.TryParse(row.PochodzenieEtap, out etap))
        {
          row.CustEtap = DajOpisEtapuKPWyplatyOsobySkladniki(etap);
        }
        else
        {
          row.CustEtap = row.PochodzenieEtap;
        }

        // dodajemy info o okresie (dotyczy tylko absencji i przypadków z listy)
        if (string.Equals(row.SySlowSkPl, "A", StringComparison.CurrentCultureIgnoreCase))
        {
          if (!row.IsOkresAbsOdNull() && !row.IsOkresAbsDoNull())
          {
            // A time part on either end switches both dates to the "g" format (date plus short
            // time); only when both are at midnight are short dates used.
            if (row.OkresAbsOd != row.OkresAbsOd.Date || row.OkresAbsDo != row.OkresAbsDo.Date)
              // uzyjmy pełnej daty 
              row.CustOpisOkresAbsencji = "Okres absencji: " + row.OkresAbsOd.ToString("g") + " - " +
                                          row.OkresAbsDo.ToString("g");
              // daty nie zawierają czasu
            else
              row.CustOpisOkresAbsencji = "Okres absencji: " + row.OkresAbsOd.ToShortDateString() + " - " +
                                          row.OkresAbsDo.ToShortDateString();
          }
          else
          {
            row.CustOpisOkresAbsencji = "Brak informacji o okresie";
          }
        }
        // dodajemy info o okresie dla przypadków. Na podstawie przypadków jest tworzony jest skłądnik Z - SySlowSKPL
        if (string.Equals(row.SySlowSkPl, "Z", StringComparison.CurrentCultureIgnoreCase))
        {
          if (!row.IsOkresAbsOdNull() && !row.IsOkresAbsDoNull())
          {
            row.CustOpisOkresAbsencji = "Okres zasiłku: " + row.OkresAbsOd.ToShortDateString() + " - " + row.OkresAbsDo.ToShortDateString();
          }
          else
          {
            row.CustOpisOkresAbsencji = "Brak informacji o okresie";
          }
        }

        // The merged table tmpSk decides whether a component is shown on the pay slip at all; a
        // code absent from every key gets CustCzyPasek = false and no CustNrKluczaZal.
        if (Array.BinarySearch(tmpSk, row.KodSkPl) < 0)
        {
          row.CustCzyPasek = false;
          continue;
        }

        row.CustCzyPasek = true;

        // Classification takes the first matching key in the order 1 to 5, so a code returned for
        // more than one key gets the lower key number; the added codes X1N, X2G and X3P land on
        // key 5 unless key 1 to 4 already lists them.
        if (Array.BinarySearch(tmpSk1, row.KodSkPl) >= 0) row.CustNrKluczaZal = skZas1;
        else if (Array.BinarySearch(tmpSk2, row.KodSkPl) >= 0) row.CustNrKluczaZal = skZas2;
        else if (Array.BinarySearch(tmpSk3, row.KodSkPl) >= 0) row.CustNrKluczaZal = skZas3;
        else if (Array.BinarySearch(tmpSk4, row.KodSkPl) >= 0) row.CustNrKluczaZal = skZas4;
        else if (Array.BinarySearch(tmpSk5, row.KodSkPl) >= 0) row.CustNrKluczaZal = skZas5;
      }

      //pobieranie przelewów zaraz po
      KPWyplatyPrzelewy.DajPrzelewyDlaListyPlacOsobySkrot(okresO, rejestr, nrEwid, rokMiesiac, nrListy, nrUmowy, typUmowy,
                ds.KPWyplatyPrzelewy);
    }

    /// <summary>
    /// Pobierz dane dla danego dokumentu list płac
    /// </summary>
    /// <param name="rejestr"></param>
    /// <param name="rokMiesiac"></param>
    /// <param name="nrListy"></param>
    /// <param name="nrEwid"></param>
    /// <param name="nrUmowy"></param>
    /// <param name="typUmowy"></param>
    /// <param name="kodySkladnikow"></param>
    /// <param name="nrEwidDoSumyNarast"></param>
    /// <param name="ds"></param>
    public void DajDaneWprowadzanieWgDokumentowListyPlac(char rejestr, RokMiesiac rokMiesiac, int nrListy, int nrEwid,
                                                         string nrUmowy, char typUmowy, string[] kodySkladnikow,
                                                         int[] nrEwidDoSumyNarast, KP.ListaPlac.Rejestr.DSKPLpSzablonEdycja ds)
    {
      int okresO = CntrlXOkresy.okresFirmy.okresO;
      // The table is cleared before loading, so only the components of the requested document
      // remain.
      ds.KPWyplatySkladniki.Clear();
      KPWyplatySkladniki.DajSkladnikiDoWprowadzaniaDanychWgDokumentowDoLP(okresO, rejestr, nrEwid,
                                                                          rokMiesiac, nrListy, nrUmowy, typUmowy,
                                                                          kodySkladnikow, nrEwidDoSumyNarast,
                                                                          ds.KPWyplatySkladniki);
    }
    /// <summary>
    /// Pobieranie danych dla całego dokumentu
    /// </summary>
    /// <param name="rejestr"></param>
    /// <param name="rokMiesiac"></param>
    /// <param name="nrListy"></param>
    /// <param name="syDok"></param>
    /// <param name="nrDokZrodlo"></param>
    /// <param name="ds"></param>
    public void DajDaneCalyDokumentListyPlac(char rejestr, RokMiesiac rokMiesiac, int nrListy, string syDok,
                                             string nrDokZrodlo, KP.ListaPlac.Rejestr.DSKPLpSzablonEdycja ds)
    {
      int okresO = CntrlXOkresy.okresFirmy.okresO;
      // The table is cleared before loading the whole document.
      ds.KPWyplatySkladniki.Clear();
      KPWyplatySkladniki.DajSkladnikiCalyDokument(okresO, rejestr, rokMiesiac, nrListy, syDok, nrDokZrodlo,
                                                  ds.KPWyplatySkladniki);
    }
    /// <summary>
    /// Pobieranie danych z dokumentu
    /// </summary>
    /// <param name="rejestr"></param>
    /// <param name="rokMiesiac"></param>
    /// <param name="nrListy"></param>
    /// <param name="syDok"></param>
    /// <param name="nrDokZrodlo"></param>
    /// <returns></returns>
    public Dictionary<string, decimal> DajSumeOgolemDokumentuListyPlac(char rejestr, RokMiesiac rokMiesiac, int nrListy,
                                                                       string syDok, string nrDokZrodlo)
    {
      int okresO = CntrlXOkresy.okresFirmy.okresO;
      // The totals are keyed by string in the returned dictionary and read for the company's
      // current period.
      return KPWyplatySkladniki.DajSumeOgolemDokumentuListyPlac(okresO, rejestr, rokMiesiac, nrListy, syDok, nrDokZrodlo);
    }
    /// <summary>
    /// Pobieranie danych z zestawu do edycji list płac
    /// </summary>
    /// <param name="rejestr"></param>
    /// <param name="rokMiesiac"></param>
    /// <param name="nrListy"></param>
    /// <param name="wybraneSkladniki"></param>
    /// <param name="ds"></param>
    public void DajDaneWybraneSkladnikiListyPlac(char rejestr, RokMiesiac rokMiesiac, int nrListy,
                                                 string[] wybraneSkladniki,
                                                 KP.ListaPlac.Rejestr.DSKPLpSzablonEdycja ds)
    {
      int okresO = CntrlXOkresy.okresFirmy.okresO;
      ds.KPWyplatySkladniki.Clear();
      // The table is cleared before loading; only the chosen component codes for the list are
      // loaded.
      KPWyplatySkladniki.DajSkladnikiZZestawu(okresO, rejestr, rokMiesiac, nrListy, wybraneSkladniki, ds.KPWyplatySkladniki);
    }

    #region Przegląd Wypłat

    /// <summary>
    /// Pobieranie danych do wyboru składników lub grup
    /// </summary>
    /// <returns></returns>
    public KodOpis[] DajSkladnikiDoPrzegladaniaListyPlac()
    {
      return XSlSkPl.DajSkladniki();
    }

    /// <summary>
    /// Typy skłądników z danego klucza zaliczania
    /// </summary>
    /// <param name="kodKlucza"></param>
    /// <returns></returns>
    public KodOpis[] DajSkladnikiZKluczaZaliczania(string kodKlucza)
    {
      return XSlSkPl.DajSkladnikiDlaKluczaZal(kodKlucza);
    }
    /// <summary>
    /// Pobranie danych dla operacji przeglądania list płac z przelewami i wpłatami
    /// </summary>
    public void DajSkladnikiZListyPlac(int okresO, char rejestr, RokMiesiac rokMiesiac, int nrListy, DataSet ds)
    {
      XSlSkPl.DajSkladnikiZListyPlac(okresO, rejestr, rokMiesiac, nrListy, ds);
    }
    /// <summary>
    /// Pobranie okresów należnych dla składnika znajdującego się na danej liście płac
    /// </summary>
    /// <param name="okresO"></param>
    /// <param name="rejestr"></param>
    /// <param name="rokMiesiac"></param>
    /// <param name="nrListy"></param>
    /// <param name="kodSkPl"></param>
    /// <returns></returns>
    public OkresNaleznyRokMiesiacKwartal[] DajOkresyNaleznySkladnikaZListyPlac(int okresO, char rejestr, RokMiesiac rokMiesiac, int nrListy, string kodSkPl)
    {
      return KPWyplatySkladniki.DajOkresyNaleznySkladnikaNaLiscie(okresO, rejestr, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy, kodSkPl);
    }
    #endregion

  }
}
