/*
 * Builds the in-memory lists behind the threshold view's two grids and reads back which rows the
 * user selected. PrepareKPLimityCollections rebuilds the monthly and yearly lists from the owning
 * control's dataset and binds them. The selection methods map each selected row of the left grid
 * to a monthly object, and each selected row of the right grid to a yearly one, through the row's
 * "indeks" column, so they need the lists built first. Macierz_TrybZbieraniaRekordow decides
 * whether an operation uses the selected rows, all rows or none.
 */
using System;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1TrueDBGrid;

using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKP;

namespace Infra.XInfra.XKPSlowniki
{
  public partial class KPLimityView : Form
  {
    /// <summary>
    /// Returned by Macierz_TrybZbieraniaRekordow: Brak means no rows, Wszystkie means all grid
    /// rows, and Zaznaczone means the selected rows.
    /// </summary>
    public enum TrybZbieraniaRekordow
    {
      Brak,
      Wszystkie,
      Zaznaczone
    }

    // zdefiniowane
    //
    // void PrepareKPLimityCollections() = Zebranie w tabeli listy progów miesięcznych i rocznych
    // TrybZbieraniaRekordow Macierz_TrybZbieraniaRekordow()
    // KPLimityMcCollection Macierz_ZaznaczoneObiekty_KPLimityMcCollection()
    // KPLimityRokCollection Macierz_ZaznaczoneObiekty_KPLimityRokCollection()

    // XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX
    //
    //                  OBSŁUGA MACIERZY MC
    //
    // XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX

    /// <summary>
    /// Zebranie w tabeli listy progów miesięcznych i rocznych
    /// </summary>
    void PrepareKPLimityCollections()
    {
      // Both lists start as null, so a side skipped because of trybObslugi stays null.
      kplimitymcCollection = kplimitymcCollectionFiltered = null;
      kplimityrokCollection = kplimityrokCollectionFiltered = null;


      // --- tabela progów miesięcznych
      if (trybObslugi != TrybObslugiKPLimityEnum.ORoczne)
      {
        // Built for every mode except ORoczne; the yearly block runs for every mode except
        // OMiesieczne, so any other mode builds both lists.
        kplimitymcCollection = new KPLimityMcCollection();
        int j, ileProgowMcLewa = refCtrl.KPSlLimityDataSet.KPLimityMc.Count;
        // One KPLimityRoznice instance is shared by every monthly object built in this loop; the
        // yearly loop creates its own.
        KPLimityRoznice limityRoznice = new KPLimityRoznice();
        kplimitymcCollection.Clear();
        for (j = 0; j < ileProgowMcLewa; j++)
        {
          KPSKLPLDataSet.KPLimityMcRow kplimitymc = refCtrl.KPSlLimityDataSet.KPLimityMc[j];
          kplimitymcCollection.dodajElement(new KPLimityMc(kplimitymc, limityRoznice));
          // Clears the highlight and selection flags on each dataset row as it is copied.
          kplimitymc.czyPodswietlony = false;
          kplimitymc.czyZaznaczony = false;
          // An empty pozostaleLimity is replaced with "(brak)".
          if (kplimitymcCollection.obiektLast.pozostaleLimity.Length < 1)
            kplimitymcCollection.obiektLast.pozostaleLimity = "(brak)";
        }
        // After a rebuild the filtered list is the same object as the full list; the selection
        // methods index into the filtered one.
        kplimitymcCollectionFiltered = kplimitymcCollection;
        kplimitymcCollectionBindingSource.DataSource = kplimitymcCollectionFiltered;
        limityRoznice = null;
      }


      // --- tabela progów rocznych
      if (trybObslugi != TrybObslugiKPLimityEnum.OMiesieczne)
      {
        kplimityrokCollection = new KPLimityRokCollection();
        int j, ileProgowMcPrawa = refCtrl.KPSlLimityDataSet.KPLimityRok.Count;
        KPLimityRoznice limityRoznice = new KPLimityRoznice();
        kplimityrokCollection.Clear();
        for (j = 0; j < ileProgowMcPrawa; j++)
        {
          KPSKLPLDataSet.KPLimityRokRow kplimityrok = refCtrl.KPSlLimityDataSet.KPLimityRok[j];
          kplimityrokCollection.dodajElement(new KPLimityRok(kplimityrok, limityRoznice));
          kplimityrok.czyPodswietlony = false;
          kplimityrok.czyZaznaczony = false;
          if (kplimityrokCollection.obiektLast.pozostaleLimity.Length < 1)
            kplimityrokCollection.obiektLast.pozostaleLimity = "(brak)";
        }
        kplimityrokCollectionFiltered = kplimityrokCollection;
        kplimityrokCollectionBindingSource.DataSource = kplimityrokCollectionFiltered;
        limityRoznice = null;
      }
    }


    /// <summary>
    /// Sprawdzenie, czy jakieś obiekty są zaznaczone na macierzy
    /// </summary>
    TrybZbieraniaRekordow Macierz_TrybZbieraniaRekordow(bool teBezSelect)
    {
      int zaznaczoneObiektyLewa = 0;
      int zaznaczoneObiektyPrawa = 0;

      try
      {
        zaznaczoneObiektyLewa = C1TrueDBGridHelper.Macierze_LiczbaWierszyWybranych(teTrueDBGridLewa);
        zaznaczoneObiektyPrawa = C1TrueDBGridHelper.Macierze_LiczbaWierszyWybranych(teTrueDBGridPrawa);

        // A selection on either grid wins: for example, 0 rows selected on the left and 2 on the
        // right gives Zaznaczone.
        if ((zaznaczoneObiektyLewa > 0) || (zaznaczoneObiektyPrawa > 0)) return TrybZbieraniaRekordow.Zaznaczone;
        // With teBezSelect set, having no selection gives Brak without looking at row counts.
        if (teBezSelect) return TrybZbieraniaRekordow.Brak;

        // dotąd nie zaznaczono nic - zatem wszystkie rekordy są dostępne
        if (zaznaczoneObiektyLewa < 1) zaznaczoneObiektyLewa = teTrueDBGridLewa.RowCount;
        // Otherwise the row counts decide: 5 rows on the left and 0 on the right gives Wszystkie,
        // and two empty grids give Brak.
        if (zaznaczoneObiektyPrawa < 1) zaznaczoneObiektyPrawa = teTrueDBGridPrawa.RowCount;
        if ((zaznaczoneObiektyLewa > 0) || (zaznaczoneObiektyPrawa > 0)) return TrybZbieraniaRekordow.Wszystkie;
      }
      catch (Exception ex)
      {
        // Errors are reported only when teBezSelect is set; in either case the result is Brak.
        if (teBezSelect)
          OknaDialogoweBase.BladPobierania(ex, this);
      }
      return TrybZbieraniaRekordow.Brak;
    }


    /// <summary>
    /// Pobranie zaznaczonych obiektów dla grida lewego
    /// </summary>
    /// <returns>zwraca kolekcję zaznaczonych obiektów - jeżeli jest ich więcej niż jeden, lub obiekt i kolekcja</returns>
    KPLimityMcCollection Macierz_ZaznaczoneObiekty_KPLimityMcCollection()
    {
      // Stays null when nothing is selected or when the first GoTo fails; after an exception,
      // whatever had already been added is returned.
      KPLimityMcCollection kpLimityMcCollection = null;
      try
      {
        C1.Win.C1TrueDBGrid.RowsCollection selectedRows = teTrueDBGridLewa.SelectedRows;

        int ilesel = selectedRows.Count;
        if (ilesel > 0)
        {
          // Moving to the first selected row must succeed before any object is collected.
          C1.Win.C1TrueDBGrid.OperationResultEnum result = selectedRows.GoTo(0);
          if (result != C1.Win.C1TrueDBGrid.OperationResultEnum.Error)
          {
            kpLimityMcCollection = new KPLimityMcCollection();
            DataRowView row = (DataRowView)selectedRows[0].RowBookmark;
            // The "indeks" column gives the object's position in kplimitymcCollectionFiltered; a
            // value that does not parse as int throws and is reported in the catch below.
            int indeks = int.Parse(row.Row["indeks"].ToString());
            kpLimityMcCollection.Add(kplimitymcCollectionFiltered[indeks]);
            int ilerows = selectedRows.Count;
            result = C1.Win.C1TrueDBGrid.OperationResultEnum.None;
            // Collection continues only while GoTo returns None, so the first other result still
            // adds that row and then ends the loop.
            for (int i = 1; (result == C1.Win.C1TrueDBGrid.OperationResultEnum.None) && (i < ilerows); i++)
            {
              result = selectedRows.GoTo(i);
              row = (DataRowView)selectedRows[0].RowBookmark;
              indeks = int.Parse(row.Row["indeks"].ToString());
              kpLimityMcCollection.Add(kplimitymcCollectionFiltered[indeks]);
            }
          }
          // Rows were selected but nothing was collected, so the failed-selection message is
          // shown.
          if (kpLimityMcCollection == null) OknaDialogoweBase.NieudaneZaznaczenieWPlikach(this);
        }
      }
      catch (Exception ex)
      {
        OknaDialogoweBase.BladPobierania(ex, this);
      }
      return kpLimityMcCollection;
    }


    /// <summary>
    /// Pobranie zaznaczonych obiektów dla grida prawego
    /// </summary>
    /// <returns>zwraca kolekcję zaznaczonych obiektów - jeżeli jest ich więcej niż jeden, lub obiekt i kolekcja</returns>
    KPLimityRokCollection Macierz_ZaznaczoneObiekty_KPLimityRokCollection()
    {
      // Follows the same steps as the monthly version, using the right grid and
      // kplimityrokCollectionFiltered.
      KPLimityRokCollection kpLimityRokCollection = null;
      try
      {
        C1.Win.C1TrueDBGrid.RowsCollection selectedRows = teTrueDBGridPrawa.SelectedRows;

        int ilesel = selectedRows.Count;
        if (ilesel > 0)
        {
          C1.Win.C1TrueDBGrid.OperationResultEnum result = selectedRows.GoTo(0);
          if (result != C1.Win.C1TrueDBGrid.OperationResultEnum.Error)
          {
            kpLimityRokCollection = new KPLimityRokCollection();
            DataRowView row = (DataRowView)selectedRows[0].RowBookmark;
            int indeks = int.Parse(row.Row["indeks"].ToString());
            kpLimityRokCollection.Add(kplimityrokCollectionFiltered[indeks]);
            int ilerows = selectedRows.Count;
            result = C1.Win.C1TrueDBGrid.OperationResultEnum.None;
            for (int i = 1; (result == C1.Win.C1TrueDBGrid.OperationResultEnum.None) && (i < ilerows); i++)
            {
              result = selectedRows.GoTo(i);
              row = (DataRowView)selectedRows[0].RowBookmark;
              indeks = int.Parse(row.Row["indeks"].ToString());
              kpLimityRokCollection.Add(kplimityrokCollectionFiltered[indeks]);
            }
          }
          if (kpLimityRokCollection == null) OknaDialogoweBase.NieudaneZaznaczenieWPlikach(this);
        }
      }
      catch (Exception ex)
      {
        OknaDialogoweBase.BladPobierania(ex, this);
      }
      return kpLimityRokCollection;
    }
  }
}
