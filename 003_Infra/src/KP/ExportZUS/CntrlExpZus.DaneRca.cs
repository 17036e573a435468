/*
 * Builds the monthly RCA positions from contract rows and payroll data held in the DSExportZus
 * dataset `ds`. PrzygotujDaneRCA_WypelnijRobRCZA clears and reloads the payroll registers and
 * contracts for the month. For each contract that had a payment, it resolves the five insurance
 * components and fills one RobRCZA work row through UzupelnijRobRCZA. From that row it creates an
 * item in the list matching `wersja_Kedu`. SprawdzZPCHR reads the ZPCHR global parameters and
 * decides one of the relief flags passed into every UzupelnijRobRCZA call.
 */
namespace Infra.KP.ExportZUS
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Linq;
  using System.Windows.Forms;

  using Dziedzinowa;
  using XInfra;

  partial class CntrlExpZus
  {
    #region Generowanie zestawień RCA(2003), RSA(2003), RZA(2003), RDUA(2004), ZUS 2.1 (2005) , ZUS 2.2(2006), ZUS 2.10(2007) _ (zakresy)
    /// <summary>
    /// Returns true once at least one RobRCZA row has been added. Only the list matching
    /// `wersja_Kedu` receives items: 3 fills pozycjeRCA21, 4 fills pozycjeRCA22 and 5 fills
    /// pozycjeRCA28. With any other version, rows still go into RobRCZA but no list item is made.
    /// The lists are only appended to, so the caller owns their earlier contents.
    /// </summary>
    private bool PrzygotujDaneRCA_WypelnijRobRCZA(int vMcRaportu, int vRokRaportu, string kodZusUMZAK
      , List<FormularzeZUS_2_1.ZUS_RCA_Item> pozycjeRCA21, List<FormularzeZUS_2_2.ZUS_RCA_Item> pozycjeRCA22
      , List<FormularzeZUS_2_10.ZUS_RCA_Item> pozycjeRCA28)
    {
      bool isOk = false;

      // The payroll controller is needed later only for the SS_MK sums; the periods controller is
      // needed for the one call made before the main loop.
      Infra.KP.ListaPlac.CntrlListaPlac cntrlListaPlac = Infra.KP.ListaPlac.CntrlListaPlac.DajUchwyt(upr);
      XInfra.XKP.XKOP xKOP = null;
      Infra.KP.OkresyObrachunkowe.CntrlKPOkresyObrachunkowe cntrlOkresyObrach = new Infra.KP.OkresyObrachunkowe.CntrlKPOkresyObrachunkowe(upr);

      int nrEwid;
      string kodUbZUS, statusUbez, typUmowy, nrUmowy;
      // The report month's first day is the reference date for dictionary lookups, payment checks
      // and moved contracts.
      DateTime dataMCBez1 = new DateTime(vRokRaportu, vMcRaportu, 1);
      // Last day of the month, derived by first day plus one month minus one day: for 2/2024 this
      // gives 2024-03-01 minus one day, which is 2024-02-29.
      DateTime dataOdUIchUkonDnDzi = new DateTime(vRokRaportu, vMcRaportu, 1).AddMonths(1).AddDays(-1);
      // Year and month passed to the three SS_MK sums for each added person.
      Typy.RokMiesiac rokMcUIchNadania = new Typy.RokMiesiac(vRokRaportu, vMcRaportu);

      //Szczegóły ubezpieczen pracownika z tabeli slSklZUS
      Slowniki.KPSlSklZUS subElemUbezOZ;
      Slowniki.KPSlSklZUS subElemUbezOC;
      Slowniki.KPSlSklZUS subElemUbezOE;
      Slowniki.KPSlSklZUS subElemUbezOR;
      Slowniki.KPSlSklZUS subElemUbezOW;

      // Both relief flags start true only for versions above 3, so with version 3 neither the
      // limits lookup nor SprawdzZPCHR runs and both stay false.
      bool tenRokMczSpelniaWarunekZwolnieniaZUbezpZdrow = wersja_Kedu > 3;
      bool tenRokMczPrzekroczylLimitPracownikow = false;
      bool tenRokMczPrzekroczylLimitPracownNiepelnospr = false;
      bool tenRokMczPrzekroczylLimitWskUmNaCzasNiepreOd2024RMc = wersja_Kedu > 3;

      if (tenRokMczSpelniaWarunekZwolnieniaZUbezpZdrow)
      {
        // Limits are keyed by year times 100 plus month, e.g. 2024 and 3 give 202403; a missing
        // record turns the first flag off.
        Dziedzinowa.KPLimityZUSNiepelnosp limity = Dziedzinowa.KPLimityZUSNiepelnosp.DajObiekt(100 * vRokRaportu + vMcRaportu);
        tenRokMczSpelniaWarunekZwolnieniaZUbezpZdrow = limity != null;

        //jeśli spełnia to sprawdź czy jest przekroczenie zatrudnienia
        if (tenRokMczSpelniaWarunekZwolnieniaZUbezpZdrow && limity.stanZatrAllEtatyMcReal < limity.stanZatrAllEtatyMcLimit)
          tenRokMczPrzekroczylLimitPracownikow = true;

        if (tenRokMczSpelniaWarunekZwolnieniaZUbezpZdrow && !tenRokMczPrzekroczylLimitPracownikow)
        {
          // Reached only when a limits record exists and the staffing flag stayed false.
          if (limity.wskZatrInwalMcReal >= limity.wskZatrInwalMcLimit)
          {
            tenRokMczPrzekroczylLimitPracownNiepelnospr = true;
          }
        }
      }
      if (tenRokMczPrzekroczylLimitWskUmNaCzasNiepreOd2024RMc)
      {
        // The flag that was only a version gate now takes the ZPCHR parameter check for the whole
        // report month.
        tenRokMczPrzekroczylLimitWskUmNaCzasNiepreOd2024RMc = SprawdzZPCHR(dataMCBez1, dataOdUIchUkonDnDzi);
      }

      // All three tables are emptied and the changes accepted before any loading, so rows from a
      // previous run cannot leak into the fills below or into the duplicate check on RobRCZA.
      ds.KPWyplatyRejestr.Clear();
      ds.KPKUPiCUZUS.Clear();
      ds.RobRCZA.Clear();
      ds.AcceptChanges();

      // Payroll lists of both registers, P and C, go into the same table; the payment check in the
      // loop filters them by register letter.
      Dziedzinowa.KPWyplatyRejestr.DajListyPlacDlaRejestruMcaWyplatyBezListy0RCA('P', new Typy.RokMiesiac(vRokRaportu, vMcRaportu), ds.KPWyplatyRejestr);
      Dziedzinowa.KPWyplatyRejestr.DajListyPlacDlaRejestruMcaWyplatyBezListy0RCA('C', new Typy.RokMiesiac(vRokRaportu, vMcRaportu), ds.KPWyplatyRejestr);

      // Loads the contracts that the main loop walks, bounded by the month's last day.
      Dziedzinowa.KPKUPiCUZUS.DajUmowyZaOkresDo_ExportZusRaportyRCA2(ds, dataOdUIchUkonDnDzi, true, null);

      subElemUbezOZ = new Slowniki.KPSlSklZUS();
      subElemUbezOC = new Slowniki.KPSlSklZUS();
      subElemUbezOE = new Slowniki.KPSlSklZUS();
      subElemUbezOR = new Slowniki.KPSlSklZUS();
      subElemUbezOW = new Slowniki.KPSlSklZUS();

      // Called after both loads and before the loop, so anything it adds to the dataset is seen by
      // the loop.
      DopiszBrakujaceOsobyWystepujaceNaListach(true);

      cntrlOkresyObrach.KPPLAOswiadczeniaZusAkcjeZbiorowePrzekroczeniePodstawyEmRen(vRokRaportu, vMcRaportu, true);

      bool kupLPOK = false;

      // kupLPOK is reset for every contract; it marks a contract moved into the report month and
      // later decides the code written to the work row.
      foreach (DSExportZus.KPKUPiCUZUSRow rowKPKupicUZus in ds.KPKUPiCUZUS)
      {
        kupLPOK = false;
        nrEwid = rowKPKupicUZus.NrEwid;
        if (rowKPKupicUZus.NrEwid == 7) nrEwid = 7;

        // jeżeli nie było wypłaty uza to szukamy czy była wypłata rca niewykazywanej w wyplatyOsoby
        if (!rowKPKupicUZus.IsOkresDoNull())
        {
          bool coSMialoWyjsc = false;
          foreach (DSExportZus.KPWyplatyRejestrRow rwRej in ds.KPWyplatyRejestr)
          {
            // Contract type "1" is looked for on register P, any other type on register C.
            string lpTmp = rowKPKupicUZus.TypUmowy == "1" ? "P" : "C";
            if (rwRej.RejestrLP != lpTmp)
              continue;

            DataTable tabWyplDoOsoby = Dziedzinowa.KPWyplatyOsoby.DajWierszeRejestrRokMcNrEwidNrListy(rwRej.RejestrLP[0], rwRej.RokObrach, rwRej.McObrach, rowKPKupicUZus.NrEwid, rwRej.NrListy);
            if ( tabWyplDoOsoby.Rows.Count > 0 )
            {
              // For type "1" any payment row on the list counts; other types need a row with the
              // same contract number, or a hit from DajWierszeNrEwid for the contract number on
              // the first payment row.
              if (rowKPKupicUZus.TypUmowy == "1")
                coSMialoWyjsc = true;
              else
              {
                var temp = tabWyplDoOsoby.AsEnumerable().Where(r_ => Dziedzinowa.KPWyplatyOsoby.DataRow2KPWyplatyOsoby(r_).nrUmowyWyplaty == rowKPKupicUZus.NrUmowy);
                coSMialoWyjsc = temp.Count() > 0;

                if (!coSMialoWyjsc)
                {
                  coSMialoWyjsc = Dziedzinowa.KPKUPiCUZUS.DajWierszeNrEwid(rowKPKupicUZus.TypUmowy[0], nrEwid, tabWyplDoOsoby.Rows[0]["NrUmowyWyplaty"].ToString(), true).Rows.Count > 0;
                }
              }
              
              // The first list that shows a payment ends the search.
              if (coSMialoWyjsc)
              {
                break;
              }
            }
          }

          if (!coSMialoWyjsc)
          {
            // w przypadku gdy komuś wpłaci wyprzedzające ZUS - wyjdzie to na raportach RCA
            // dlatego w takim przypadku musimy sprawdzić czy jedno dni wynagrodzenia nie znajduje się w przedziale od do za okres
            DataTable tabWyplDoOsoby = Dziedzinowa.KPWyplatyOsoby.DajWierszeRejestrRokMcNrEwid(rowKPKupicUZus.TypUmowy == "1" ? 'P' : 'C', dataMCBez1.Year, dataMCBez1.Month, rowKPKupicUZus.NrEwid);
            if (tabWyplDoOsoby.Rows.Count > 0)
            {
              if (rowKPKupicUZus.TypUmowy == "1")
                coSMialoWyjsc = true;
              else
              {
                var temp = tabWyplDoOsoby.AsEnumerable().Where(r_ => Dziedzinowa.KPWyplatyOsoby.DataRow2KPWyplatyOsoby(r_).nrUmowyWyplaty == rowKPKupicUZus.NrUmowy);
                coSMialoWyjsc = temp.Count() > 0;

                if (!coSMialoWyjsc)
                {
                  coSMialoWyjsc = Dziedzinowa.KPKUPiCUZUS.DajWierszeNrEwid(rowKPKupicUZus.TypUmowy[0], nrEwid, tabWyplDoOsoby.Rows[0]["NrUmowyWyplaty"].ToString(), true).Rows.Count > 0;
                }
              }
            }
          }

          if (!coSMialoWyjsc)
          {
            // A contract with no payment found produces no RCA position.
            continue;
          }

          // A contract that ended before the report month: additional contracts whose code starts
          // with 1240 pass through unchanged. Other additional contracts and kodZusUMZAK contracts
          // are dropped. A base contract is moved into the report month only when CzyIstnieje
          // finds no record for it at the month's first day.
          if (rowKPKupicUZus.OkresDo < dataMCBez1)
          {
            // Umowy dodatkowe z kodem 1240 zostają w RCA bez zmian
            if (!(rowKPKupicUZus.UbPodstDodat != "P" && rowKPKupicUZus.KodUbZUS.StartsWith("1240")))
            {
              if (rowKPKupicUZus.UbPodstDodat != "P")
                continue;

              if (rowKPKupicUZus.KodUbZUS == kodZusUMZAK)
                continue;

              if (!Dziedzinowa.KPKUPiCUZUS.CzyIstnieje(rowKPKupicUZus.TypUmowy[0], rowKPKupicUZus.NrEwid, rowKPKupicUZus.NrUmowy, rowKPKupicUZus.KodUbZUS, dataMCBez1))
              {
                // Moving the period to the whole report month and setting kupLPOK makes the work
                // row carry kodZusUMZAK instead of the contract's own code.
                kupLPOK = true;
                rowKPKupicUZus.OkresOd = dataMCBez1;
                rowKPKupicUZus.OkresDo = dataOdUIchUkonDnDzi;
              }
            }
          }
        }

        // Each component is read from the dictionary in the version valid at the month's first
        // day. A component counts when it is found and one of its two obligation values differs
        // from 78; for OZ only obowUbezp is compared.
        subElemUbezOZ = Slowniki.KPSlSklZUS.DajObiektDataZmianyMax(rowKPKupicUZus.KodUbZUS, rowKPKupicUZus.StatusUb[0], "OZ", dataMCBez1);
        bool typOZJestZaliczanyDoRSA = subElemUbezOZ != null && subElemUbezOZ.obowUbezp != 78;

        subElemUbezOC = Slowniki.KPSlSklZUS.DajObiektDataZmianyMax(rowKPKupicUZus.KodUbZUS, rowKPKupicUZus.StatusUb[0], "OC", dataMCBez1);
        bool typOCJestZaliczanyDoRSA = subElemUbezOC != null && (subElemUbezOC.obowUbezp != 78 || subElemUbezOC.obowPlatnik != 78);

        subElemUbezOE = Slowniki.KPSlSklZUS.DajObiektDataZmianyMax(rowKPKupicUZus.KodUbZUS, rowKPKupicUZus.StatusUb[0], "OE", dataMCBez1);
        bool typOEJestZaliczanyDoRSA = subElemUbezOE != null && (subElemUbezOE.obowUbezp != 78 || subElemUbezOE.obowPlatnik != 78);

        subElemUbezOR = Slowniki.KPSlSklZUS.DajObiektDataZmianyMax(rowKPKupicUZus.KodUbZUS, rowKPKupicUZus.StatusUb[0], "OR", dataMCBez1);
        bool typORJestZaliczanyDoRSA = subElemUbezOR != null && (subElemUbezOR.obowUbezp != 78 || subElemUbezOR.obowPlatnik != 78);

        subElemUbezOW = Slowniki.KPSlSklZUS.DajObiektDataZmianyMax(rowKPKupicUZus.KodUbZUS, rowKPKupicUZus.StatusUb[0], "OW", dataMCBez1);
        bool typOWJestZaliczanyDoRSA = subElemUbezOW != null && (subElemUbezOW.obowUbezp != 78 || subElemUbezOW.obowPlatnik != 78);

        // A base contract with none of OC, OE, OR or OW counting is skipped; OZ alone does not
        // keep a row, and additional contracts are not skipped here.
        if (!typOCJestZaliczanyDoRSA && !typOEJestZaliczanyDoRSA && !typORJestZaliczanyDoRSA && !typOWJestZaliczanyDoRSA && rowKPKupicUZus.UbPodstDodat == "P")
          continue;

        nrEwid = rowKPKupicUZus.NrEwid;
        kodUbZUS = rowKPKupicUZus.KodUbZUS;

        if(kodUbZUS == kodZusUMZAK)
        {
          // A kodZusUMZAK contract is left out when SprawdzCzyJestInnaWaznaUmowaWDataSet reports
          // another valid contract in the dataset.
          if (SprawdzCzyJestInnaWaznaUmowaWDataSet(rowKPKupicUZus))
            continue;
        }


        statusUbez = rowKPKupicUZus.StatusUb;
        typUmowy = rowKPKupicUZus.TypUmowy;
        nrUmowy = rowKPKupicUZus.NrUmowy;

        bool coDalejZUmIZadop = false; //wyrażenie logiczne dla przypadków gdy jest zapisane na podstawie dodatkowej i równocześnie jest umowa zlecenie / dzieło
        String nrUmowyDalej = "";

        // The lookup uses this person and code with an empty register and zeros for year, month
        // and list. A match means that pair was already handled, so a second contract with the
        // same person and code is skipped.
        if (ds.RobRCZA.FindByNrEwidKodUbZUSRejestrLPRokObrachMcObrachNrListy(nrEwid, kodUbZUS, "", 0, 0, 0) != null)
          continue;
        else
        {
          // Sprawdzanie czy pracownik nie ma jakiś z ważnych umów typu zlecenie lub dzieło
          if (typUmowy == "1")
          {
            // For a type "1" contract that is additional, the person's valid base contracts in the
            // month are looked up; otherwise valid additional ones. The match feeds the combined
            // working-time sum further down.
            if(Dziedzinowa.KPKUPiC.DajPodstDodat(nrEwid, typUmowy[0], nrUmowy) == 'D')
            {
              DataTable umowyPrac = Dziedzinowa.KPKUPiC.DajWazneUmowyPracownikaWOkresie( nrEwid, dataMCBez1, dataOdUIchUkonDnDzi, 'P', typUmowy[0]);
              if(umowyPrac.Rows.Count > 0)
              {
                // Select with an empty filter sorts by DataUmowyOd ascending, so the last element
                // is the contract that started latest.
                var umowyRow = umowyPrac.Select("", "DataUmowyOd");
                Dziedzinowa.KPKUPiC umowa = Dziedzinowa.KPKUPiC.DataRow2KPKUPiC(umowyRow[umowyRow.Length-1]);
                coDalejZUmIZadop = true;
                nrUmowyDalej = umowa.nrUmowy;
              }
            }
            else
            {
              DataTable umowyPrac = Dziedzinowa.KPKUPiC.DajWazneUmowyPracownikaWOkresie(nrEwid, dataMCBez1, dataOdUIchUkonDnDzi, 'D', typUmowy[0]);
              if (umowyPrac.Rows.Count > 0)
              {
                var umowyRow = umowyPrac.Select("", "DataUmowyOd");
                Dziedzinowa.KPKUPiC umowa = Dziedzinowa.KPKUPiC.DataRow2KPKUPiC(umowyRow[umowyRow.Length - 1]);
                coDalejZUmIZadop = true;
                nrUmowyDalej = umowa.nrUmowy;
              }
            }
          }

        }
        DSExportZus.RobRCZARow rwRobRCZA = ds.RobRCZA.NewRobRCZARow();

        rwRobRCZA.NrEwid = nrEwid;
        rwRobRCZA.NrUM = nrUmowy;
        // The contract's own code is kept aside because the work row's code may be replaced by
        // kodZusUMZAK below, and the zero-amount check needs the original.
        String kodPomoc = rowKPKupicUZus.KodUbZUS;
        if(kupLPOK)
        {
          // umowa przeniesiona na miesiąc raportu dostaje kod kodZusUMZAK
          rwRobRCZA.KodUbZUS = kodZusUMZAK;
        }
        else
        {
          rwRobRCZA.KodUbZUS = kodUbZUS;
        }


        // UzupelnijRobRCZA fills the work row once per component. Each return value replaces the
        // flag computed from the dictionary alone, and those replaced flags decide the next check.
        Dziedzinowa.KPKUPiCUZUS kupiczuscTmp = Dziedzinowa.KPKUPiCUZUS.DataRow2KPKUPiCUZUS(rowKPKupicUZus);
        typOZJestZaliczanyDoRSA = UzupelnijRobRCZA(subElemUbezOZ, rwRobRCZA, nrEwid, typUmowy, nrUmowy, kodUbZUS, statusUbez, dataMCBez1, kupiczuscTmp, false, false, tenRokMczSpelniaWarunekZwolnieniaZUbezpZdrow, tenRokMczPrzekroczylLimitWskUmNaCzasNiepreOd2024RMc, tenRokMczPrzekroczylLimitPracownikow, tenRokMczPrzekroczylLimitPracownNiepelnospr, this.wersja_Kedu);
        typOCJestZaliczanyDoRSA = UzupelnijRobRCZA(subElemUbezOC, rwRobRCZA, nrEwid, typUmowy, nrUmowy, kodUbZUS, statusUbez, dataMCBez1, kupiczuscTmp, false, false, tenRokMczSpelniaWarunekZwolnieniaZUbezpZdrow, tenRokMczPrzekroczylLimitWskUmNaCzasNiepreOd2024RMc, tenRokMczPrzekroczylLimitPracownikow, tenRokMczPrzekroczylLimitPracownNiepelnospr, this.wersja_Kedu);
        typOEJestZaliczanyDoRSA = UzupelnijRobRCZA(subElemUbezOE, rwRobRCZA, nrEwid, typUmowy, nrUmowy, kodUbZUS, statusUbez, dataMCBez1, kupiczuscTmp, false, false, tenRokMczSpelniaWarunekZwolnieniaZUbezpZdrow, tenRokMczPrzekroczylLimitWskUmNaCzasNiepreOd2024RMc, tenRokMczPrzekroczylLimitPracownikow, tenRokMczPrzekroczylLimitPracownNiepelnospr, this.wersja_Kedu);
        typORJestZaliczanyDoRSA = UzupelnijRobRCZA(subElemUbezOR, rwRobRCZA, nrEwid, typUmowy, nrUmowy, kodUbZUS, statusUbez, dataMCBez1, kupiczuscTmp, false, false, tenRokMczSpelniaWarunekZwolnieniaZUbezpZdrow, tenRokMczPrzekroczylLimitWskUmNaCzasNiepreOd2024RMc, tenRokMczPrzekroczylLimitPracownikow, tenRokMczPrzekroczylLimitPracownNiepelnospr, this.wersja_Kedu);
        typOWJestZaliczanyDoRSA = UzupelnijRobRCZA(subElemUbezOW, rwRobRCZA, nrEwid, typUmowy, nrUmowy, kodUbZUS, statusUbez, dataMCBez1, kupiczuscTmp, false, false, tenRokMczSpelniaWarunekZwolnieniaZUbezpZdrow, tenRokMczPrzekroczylLimitWskUmNaCzasNiepreOd2024RMc, tenRokMczPrzekroczylLimitPracownikow, tenRokMczPrzekroczylLimitPracownNiepelnospr, this.wersja_Kedu);

        // A row for which UzupelnijRobRCZA confirmed none of OC, OE, OR or OW is dropped before
        // being added to the table.
        if (!typOCJestZaliczanyDoRSA && !typOEJestZaliczanyDoRSA && !typORJestZaliczanyDoRSA && !typOWJestZaliczanyDoRSA)
          continue;

        // Rows given kodZusUMZAK whose original code does not start with "01", and rows with a
        // 1240 code, are kept only when the bases plus insured and payer amounts do not total
        // zero.
        if ((rwRobRCZA.KodUbZUS == kodZusUMZAK && !kodPomoc.StartsWith("01")) || rwRobRCZA.KodUbZUS.StartsWith("1240"))
        {
          decimal sumaPOPlKwota = rwRobRCZA.O1_Podst + rwRobRCZA.O2_Podst + rwRobRCZA.OC_Podst + rwRobRCZA.OR_Podst + rwRobRCZA.OE_Podst + rwRobRCZA.OW_Podst;
          decimal sumaPOUbKwota = rwRobRCZA.OC_Ub + rwRobRCZA.OR_Ub + rwRobRCZA.OE_Ub + rwRobRCZA.OW_Ub;
          decimal sumaPOPlUb = rwRobRCZA.O1_Pl + rwRobRCZA.O2_Pl + rwRobRCZA.OC_Pl + rwRobRCZA.OR_Pl + rwRobRCZA.OE_Pl + rwRobRCZA.OW_Pl;

          if (sumaPOPlKwota + sumaPOUbKwota + sumaPOPlUb == 0)
            continue;
        }

        // Only now does the row enter RobRCZA, so the duplicate check above sees only rows that
        // passed every filter.
        ds.RobRCZA.AddRobRCZARow(rwRobRCZA);

       
        // The person record supplies the name, PESEL and the number used for the SS_MK sums; it is
        // looked up only for rows actually added.
        xKOP = XInfra.XKP.XKOP.DajObiekt("XKP", rowKPKupicUZus.NrEwid);

        isOk = true;                

        // The declaration text for the report year defaults to "0" when no record is found.
        String oswZwalnZUbezp = "0";
        Dziedzinowa.KPKOPOswiadczRok kopRokct = Dziedzinowa.KPKOPOswiadczRok.DajObiekt(nrEwid, '2', dataMCBez1.Year, 1);
        if (kopRokct != null)
          oswZwalnZUbezp = kopRokct.tekst;

        //szukanie wymiaru etatu dla pozycji RCA na koniec miesiąca raportu
        String nqpraEtatMcRca = "";

        // Working time is taken from the last record before the month's last day for this
        // contract; it stays empty when none exists.
        Dziedzinowa.KPKHP dziedzKphp = Dziedzinowa.KPKHP.DajObiektOstatniPrzedDataTylkoUA(nrEwid, typUmowy[0], nrUmowy, dataOdUIchUkonDnDzi);

        if (dziedzKphp != null)
          nqpraEtatMcRca = dziedzKphp.etat;

        // etaty z umowy podstawowej i dodatkowej są sumowane, najwyżej do pełnego etatu
        if (coDalejZUmIZadop)
        {
          String etatDalej = "";
          dziedzKphp = Dziedzinowa.KPKHP.DajObiektOstatniPrzedDataTylkoUA(nrEwid, typUmowy[0], nrUmowyDalej, dataOdUIchUkonDnDzi);
          if (dziedzKphp != null)
          {
            etatDalej = dziedzKphp.etat;
            XInfra.XKP.StrukturyDanychKP.WymiarEtatu etatUmowy = new XInfra.XKP.StrukturyDanychKP.WymiarEtatu().FromString00L00M(nqpraEtatMcRca);
            XInfra.XKP.StrukturyDanychKP.WymiarEtatu etatUmowyDalej = new XInfra.XKP.StrukturyDanychKP.WymiarEtatu().FromString00L00M(etatDalej);
            decimal sumaEtatow = etatUmowy.DecimalEtat + etatUmowyDalej.DecimalEtat;
            if (sumaEtatow > 1)
              sumaEtatow = 1;
            XInfra.XKP.StrukturyDanychKP.WymiarEtatu etatRazem = new XInfra.XKP.StrukturyDanychKP.WymiarEtatu();
            etatRazem.DecimalEtat = sumaEtatow;
            nqpraEtatMcRca = etatRazem.ToString();
          }
        }

        // Three sums for register P in the report month, one per code SPPEP, S5PPK and S7PPK, are
        // read per person; only versions 4 and 5 use them.
        Decimal skladkiPreWyplPPEP = cntrlListaPlac.SS_MK(xKOP.nrEwid, 'P', rokMcUIchNadania, "SPPEP", 'B');
        Decimal skladkiPreWyplPPKWyplPierw = cntrlListaPlac.SS_MK(xKOP.nrEwid, 'P', rokMcUIchNadania, "S5PPK", 'B');
        Decimal skladkiPreWyplInne = cntrlListaPlac.SS_MK(xKOP.nrEwid, 'P', rokMcUIchNadania, "S7PPK", 'B');

        switch (wersja_Kedu)
        {
          // Version 3 reports OC base, or OW base when OC base is not positive. For non-base
          // contracts the OZ payer part is added into the OZ amount and into the total.
          case 3:
            if(rowKPKupicUZus.UbPodstDodat == "P")
              pozycjeRCA21.Add(new FormularzeZUS_2_1.ZUS_RCA_Item(xKOP.nazwisko.ToUpper(), xKOP.imie1.ToUpper(), "P", xKOP.pESEL, rwRobRCZA.KodUbZUS, oswZwalnZUbezp, nqpraEtatMcRca
                , rwRobRCZA.OE_Podst, rwRobRCZA.OC_Podst > 0 ? rwRobRCZA.OC_Podst : rwRobRCZA.OW_Podst, rwRobRCZA.OZ_Podst
                , rwRobRCZA.OE_Ub, rwRobRCZA.OR_Ub, rwRobRCZA.OC_Ub, rwRobRCZA.OZ_Ub, rwRobRCZA.OE_Pl, rwRobRCZA.OR_Pl, rwRobRCZA.OW_Pl,
                0, rwRobRCZA.OE_Ub + rwRobRCZA.OR_Ub + rwRobRCZA.OC_Ub + rwRobRCZA.OZ_Ub + rwRobRCZA.OE_Pl + rwRobRCZA.OR_Pl + rwRobRCZA.OW_Pl,
                0, 0, 0, 0) { nrEwid = nrEwid });
            else
              pozycjeRCA21.Add(new FormularzeZUS_2_1.ZUS_RCA_Item(xKOP.nazwisko.ToUpper(), xKOP.imie1.ToUpper(), "P", xKOP.pESEL, rwRobRCZA.KodUbZUS, oswZwalnZUbezp, nqpraEtatMcRca
                , rwRobRCZA.OE_Podst, rwRobRCZA.OC_Podst > 0 ? rwRobRCZA.OC_Podst : rwRobRCZA.OW_Podst, rwRobRCZA.OZ_Podst
                , rwRobRCZA.OE_Ub, rwRobRCZA.OR_Ub, rwRobRCZA.OC_Ub, rwRobRCZA.OZ_Ub + rwRobRCZA.OZ_Pl, rwRobRCZA.OE_Pl, rwRobRCZA.OR_Pl, rwRobRCZA.OW_Pl,
                0, rwRobRCZA.OE_Ub + rwRobRCZA.OR_Ub + rwRobRCZA.OC_Ub + rwRobRCZA.OZ_Ub + rwRobRCZA.OZ_Pl + rwRobRCZA.OE_Pl + rwRobRCZA.OR_Pl + rwRobRCZA.OW_Pl,
                0, 0, 0, 0) { nrEwid = nrEwid });
            break;
          // Version 4 reports the three SS_MK sums as one amount and includes them in the total of
          // insured, payer, budget and PFRON parts.
          case 4:
            pozycjeRCA22.Add(new FormularzeZUS_2_2.ZUS_RCA_Item(xKOP.nazwisko.ToUpper(), xKOP.imie1.ToUpper(), "P", xKOP.pESEL, rwRobRCZA.KodUbZUS, oswZwalnZUbezp, nqpraEtatMcRca
              , rwRobRCZA.OE_Podst, rwRobRCZA.OC_Podst, rwRobRCZA.OW_Podst
              , rwRobRCZA.OE_Ub, rwRobRCZA.OR_Ub, rwRobRCZA.OC_Ub, rwRobRCZA.OW_Ub, rwRobRCZA.OE_Pl, rwRobRCZA.OR_Pl, rwRobRCZA.OC_Pl, rwRobRCZA.OW_Pl,
              rwRobRCZA.OE_Budzet, rwRobRCZA.OR_Budzet, rwRobRCZA.OC_Budzet, rwRobRCZA.OW_Budzet, rwRobRCZA.OE_Pfron, rwRobRCZA.OR_Pfron, rwRobRCZA.OC_Pfron, rwRobRCZA.OW_Pfron,
              0, 0, 0, 0, skladkiPreWyplPPEP + skladkiPreWyplPPKWyplPierw + skladkiPreWyplInne,
              rwRobRCZA.OE_Ub + rwRobRCZA.OR_Ub + rwRobRCZA.OC_Ub + rwRobRCZA.OW_Ub + rwRobRCZA.OC_Pl + rwRobRCZA.OE_Pl + rwRobRCZA.OR_Pl + rwRobRCZA.OW_Pl
              + rwRobRCZA.OE_Budzet + rwRobRCZA.OR_Budzet + rwRobRCZA.OC_Budzet + rwRobRCZA.OW_Budzet + rwRobRCZA.OE_Pfron + rwRobRCZA.OR_Pfron + rwRobRCZA.OC_Pfron + rwRobRCZA.OW_Pfron 
              + skladkiPreWyplPPEP + skladkiPreWyplPPKWyplPierw + skladkiPreWyplInne,
              rwRobRCZA.OZ_Podst, rwRobRCZA.OZ_Pl, rwRobRCZA.OZ_Budzet, rwRobRCZA.OZ_Ub, 0, 0, 0, 0, 0) { nrEwid = nrEwid });
            break;
          // Version 5 reports the SPPEP sum apart from the other two, and its total leaves all
          // three sums out.
          case 5:
            pozycjeRCA28.Add(new FormularzeZUS_2_10.ZUS_RCA_Item(xKOP.nazwisko.ToUpper(), xKOP.imie1.ToUpper(), "P", xKOP.pESEL, rwRobRCZA.KodUbZUS, oswZwalnZUbezp, nqpraEtatMcRca
              , rwRobRCZA.OE_Podst, rwRobRCZA.OC_Podst, rwRobRCZA.OW_Podst
              , rwRobRCZA.OE_Ub, rwRobRCZA.OR_Ub, rwRobRCZA.OC_Ub, rwRobRCZA.OW_Ub, rwRobRCZA.OE_Pl, rwRobRCZA.OR_Pl, rwRobRCZA.OC_Pl, rwRobRCZA.OW_Pl,
              rwRobRCZA.OE_Budzet, rwRobRCZA.OR_Budzet, rwRobRCZA.OC_Budzet, rwRobRCZA.OW_Budzet, rwRobRCZA.OE_Pfron, rwRobRCZA.OR_Pfron, rwRobRCZA.OC_Pfron, rwRobRCZA.OW_Pfron,
              0, 0, 0, 0, skladkiPreWyplPPEP, skladkiPreWyplPPKWyplPierw + skladkiPreWyplInne,
              rwRobRCZA.OE_Ub + rwRobRCZA.OR_Ub + rwRobRCZA.OC_Ub + rwRobRCZA.OW_Ub + rwRobRCZA.OC_Pl + rwRobRCZA.OE_Pl + rwRobRCZA.OR_Pl + rwRobRCZA.OW_Pl
              + rwRobRCZA.OE_Budzet + rwRobRCZA.OR_Budzet + rwRobRCZA.OC_Budzet + rwRobRCZA.OW_Budzet + rwRobRCZA.OE_Pfron + rwRobRCZA.OR_Pfron + rwRobRCZA.OC_Pfron + rwRobRCZA.OW_Pfron,
              rwRobRCZA.OZ_Podst, rwRobRCZA.OZ_Pl, rwRobRCZA.OZ_Budzet, rwRobRCZA.OZ_Ub, 0, 0, 0, 0, 0) { nrEwid = nrEwid });
            break;
        }
      }
      return isOk;
    }
    #endregion

    #region Pomoce
    /// <summary>
    /// Returns true only when parameter ZPCHR starts with "T" and both date parameters exist. A
    /// non-blank start date must be on or before parOkresOd, and a non-blank end date on or after
    /// parOkresDo; a blank date sets no bound.
    /// </summary>
    private bool SprawdzZPCHR(DateTime parOkresOd, DateTime parOkresDo)
    {
      bool wynik = false;

      Infra.XInfra.XKP.Dziedzinowa.KPParGlob parZPCHR = Infra.XInfra.XKP.Dziedzinowa.KPParGlob.DajObiekt(0, "ZPCHR");
      wynik = (parZPCHR != null && parZPCHR.tekstParam.Trim().StartsWith("T"));

      if (wynik)
      {
        parZPCHR = Infra.XInfra.XKP.Dziedzinowa.KPParGlob.DajObiekt(0, "ZPCHR_DataPocz");
        wynik = (parZPCHR != null);
        if (wynik && parZPCHR.tekstParam.Trim().Length > 0)
        {
          int rok = 0, mc = 0, dz = 0;
          // The date is read by position as four digits, two at index 5 and two at index 8, so
          // "2024-01-15" gives 2024, 1 and 15. Padding keeps Substring in range for short text.
          int.TryParse((parZPCHR.tekstParam + "    ").Substring(0, 4), out rok);
          int.TryParse((parZPCHR.tekstParam + "      ").Substring(5, 2), out mc);
          int.TryParse((parZPCHR.tekstParam + "          ").Substring(8, 2), out dz);
          try
          {
            // A part that failed to parse stays 0, which makes the DateTime constructor throw. The
            // text "2024" therefore yields month 0 and the check fails instead of raising.
            DateTime dataPocz = new DateTime(rok, mc, dz);
            wynik = dataPocz <= parOkresOd;
          }
          catch { wynik = false; }
        }
      }

      if (wynik)
      {
        // The end date is checked only after the switch and start date passed, using the same
        // fixed-position parsing.
        parZPCHR = Infra.XInfra.XKP.Dziedzinowa.KPParGlob.DajObiekt(0, "ZPCHR_DataZak");
        wynik = (parZPCHR != null);
        if (wynik && parZPCHR.tekstParam.Trim().Length > 0)
        {
          int rok = 0, mc = 0, dz = 0;
          int.TryParse((parZPCHR.tekstParam + "    ").Substring(0, 4), out rok);
          int.TryParse((parZPCHR.tekstParam + "      ").Substring(5, 2), out mc);
          int.TryParse((parZPCHR.tekstParam + "          ").Substring(8, 2), out dz);
          try
          {
            DateTime dataZak = new DateTime(rok, mc, dz);
            wynik = dataZak >= parOkresDo;
          }
          catch { wynik = false; }
        }
      }

      return wynik;
    }
    #endregion
  }
}
