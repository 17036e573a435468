/*
 * Generates bank transfers for a payroll list and writes their totals back onto the list's pay
 * components. KPLP_Przelew_Generuj handles the whole list. It stops if transfers already exist, if
 * the list is closed, or if the last person row's stage is outside 20 to 40. Otherwise the user
 * confirms the title, date, account and code in a dialog, and KPLP_Przelew_Wylicz runs for each
 * person who has a bank account. KPLP_Etap40 does the same for one person, taking its parameters
 * from a saved transfer instead of a dialog. After each successful calculation, the transfer sum
 * goes into component X3P, X2G becomes X1N minus that sum, and KPLPRejestr_Osoba updates the
 * person's stage.
 */
namespace Infra.KP.ListaPlac
{
	using System;
	using System.Windows.Forms;
	using Infra.Bezpieczenstwo;
	using Infra.Formy;
	using Infra.XInfra;
	using Infra.Typy;
	using Infra.KP.Dziedzinowa;
	using Infra.KP.ListaPlac.Przelewy;
	using Infra.XInfra.XKP;
	using Infra.XInfra.XKP.StrukturyDanychKP;

	using Linq = System.Linq;


	public partial class CntrlListaPlac
	{
		/// <summary>
		/// Wygenerowanie przelewów z listy płac
		/// </summary>
		/// <param name="pOkresO"></param>
		/// <param name="pRejestrLP"></param>
		/// <param name="pRok"></param>
		/// <param name="pMc"></param>
		/// <param name="pNrListy"></param>
		/// <param name="oknoRodzica"></param>
		public void KPLP_Przelew_Generuj(int pOkresO, char pRejestrLP, int pRok, int pMc, int pNrListy, IWin32Window oknoRodzica)
		{
         #region *** zmienne
         // Becomes true once any person's calculation succeeds. At the end it decides between
         // opening the transfer view and showing the "no new orders" message.
         bool czyUtworzonoDyspozycje = false;
         string nrKonta = "";
         string tytulPrzelUlozony = "";
         // Today's date with no time part. It stays the transfer date unless the dialog replaces
         // it.
         DateTime dataPrzel = DateTime.Now.Date;
         string kodKB = "";
         // One dataset holds the list's person rows and is passed to every KPLP_Przelew_Wylicz
         // call, so all transfers of the list gather in it and the final view can show them.
         DSKPLpPrzelewy dsKPLpPrzelewy = new DSKPLpPrzelewy();
         string syWaluty="";
         #endregion
         try
         {
            // pobranie parametrów rejestru
            XFirmaCechy xFirmaCechy = XFirmaCechy.DajObiektAktywny(pOkresO,"XFC");
            // ewentualna automatyczna poprawa rejestu kb
            XKontaBankowe xKontaB = XKontaBankowe.DajGlowne("XFC", xFirmaCechy.syPodm);
            // With no main account, nrKonta stays empty and the dialog receives a null account.
            if (xKontaB != null)
            {
               nrKonta = xKontaB.nrKonta;
               if ( xKontaB.syPodm == "")
               {
                  // An account with an empty syPodm gets "01" and is saved. Any exception from
                  // Modyfikuj is discarded, so generation carries on with the in-memory value.
                  xKontaB.syPodm = "01";
                  try
                  {
                     xKontaB.Modyfikuj();
                  }catch {}
               }
            }
            // ustalenie waluty rozliczeń
            KPWyplatyRejestr kpWyplaty = KPWyplatyRejestr.DajObiekt(pOkresO, pRejestrLP, pRok, pMc, pNrListy);
            // The list's settlement currency is passed to the dialog and later compared with the
            // balance currency to decide whether a rate is needed.
            syWaluty = kpWyplaty.syWaluty;

            #region *** wstrzymanie operacji generowania gdy wykonano już etap 40
            // Stage 40 means transfers already exist. Answering Yes opens the view with the
            // list's saved transfers and the default title, date and account; either answer
            // leaves the method.
            if (kpWyplaty.etap == "40")
            {
               // The saved transfers are not loaded here; the view receives the freshly created,
               // empty dataset together with the default title, date and account.
               if (MessageBox.Show(oknoRodzica,
                  "Przelewy były już obliczone. Jeśli chcesz wyliczyć ponownie,  wycofaj etap 'Wycofanie przelewów'." + Environment.NewLine
                  + "Czy chcesz  przeglądać lub korygować  przelewy ?"
                  , "Zdecyduj", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                     KPLP_Przelew_View(pOkresO, pRejestrLP, new RokMiesiac(pRok, pMc), pNrListy
                        ,dsKPLpPrzelewy
                        ,tytulPrzelUlozony, dataPrzel, nrKonta
                        , oknoRodzica);
               return;
            }
            #endregion

            // przygotowanie raportów listy płac
            dsKPLpPrzelewy = new DSKPLpPrzelewy();
            // Person rows are loaded before the closed-list check, so a closed list still costs
            // this query before the method returns.
            KPWyplatyOsoby.DajWszystkoDlaRejestru(pOkresO, pRejestrLP, new RokMiesiac(pRok, pMc), pNrListy, true, dsKPLpPrzelewy);
            #region *** wstrzymanie operacji generowania jeśli lista zamknięta
            // A list counts as closed as soon as dataZamkniecia has a value.
            if (kpWyplaty.dataZamkniecia != null)
            {
               MessageBox.Show("Nie można wykonać operacji, ponieważ lista jest zamknięta", "Nie można generować przelewów"
                  , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
               return;
            }
            #endregion

            #region *** wstrzymanie operacji generowania jeśli lista niekompletnie obliczona
            if (dsKPLpPrzelewy.KPWyplatyOsoby.Rows.Count > 0)
            {
               // Only the last person row's stage is checked; it stands for the whole list. With
               // no rows, no stage check happens and the loop below does nothing.
               DSKPLpPrzelewy.KPWyplatyOsobyRow dr = (DSKPLpPrzelewy.KPWyplatyOsobyRow)dsKPLpPrzelewy.KPWyplatyOsoby.Rows[dsKPLpPrzelewy.KPWyplatyOsoby.Rows.Count - 1];
               int etapInt=1;
               // If Etap is not a number, TryParse sets etapInt to 0, not 1, so the "calculate
               // first" message appears.
               int.TryParse(dr.Etap, out etapInt);
               // Stages 20 to 40 inclusive pass. For example, "30" continues, "15" asks for the
               // calculation and "45" reports blocked transfers.
               if ( etapInt < 20)
               {
                  MessageBox.Show("Aby wyliczyć przelewy wykonaj najpierw etap obliczeń", "Nie można generować przelewów"
                     , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                  return;
               }
               if(etapInt > 40)
               {
                  MessageBox.Show("Przelewy zostały zablokowane. Jeśli to możliwe, cofnij etap", "Nie można generować przelewów"
                     , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                  return;
               }
            }
            #endregion

            // Parts are joined without padding. Register 'A', month 5 and list 3 give "Lista płac
            // nr A/<year>/5/3 z dnia <payment date>". dataWyplaty must have a value here.
            tytulPrzelUlozony ="Lista płac nr " + pRejestrLP + "/" + pRok + "/" + pMc + "/" + pNrListy + " z dnia "
               +kpWyplaty.dataWyplaty.Value.ToShortDateString();

            // For one fixed firm tax key, the title starts with the list's own title and uses the
            // shorter "Lista ... z ..." wording.
            if (xFirmaCechy.NipKlucz == "7510012141")
            {
               tytulPrzelUlozony = kpWyplaty.tytulListy + " Lista " + pRejestrLP + "/" + pRok + "/" + pMc + "/" + pNrListy + " z " 
                  + kpWyplaty.dataWyplaty.Value.ToShortDateString();
            }
            
            // pobranie parametrów generowania przelewów
            FrmGenerowaniePrzelewow frm = new FrmGenerowaniePrzelewow(upr, this, syWaluty);
            // The proposed title is cut to its first 60 characters. Whatever the user types is
            // taken back unchanged after OK.
            frm.TytulPrzel = RozszerzeniaTekstu.Left(tytulPrzelUlozony, 60);
            frm.XKontab = xKontaB;

            // Cancelling skips the calculation, so czyUtworzonoDyspozycje stays false and the "no
            // new orders" message is shown.
            if (frm.ShowDialog(oknoRodzica) == DialogResult.OK)
            {
               #region ***** podstawianie parametrów dialogowych
               xKontaB = frm.XKontab;
               // The dialog must return an account, because its number and nrBanku are both read
               // below.
               nrKonta = xKontaB.nrKonta;
               tytulPrzelUlozony = frm.TytulPrzel;
               dataPrzel = frm.DataPrzel;
               kodKB = frm.KodKB;
               #endregion

               KPWyplatySkladniki dpZlecenieWyplaty = null;
               // wyliczenie kursu przeliczenia waluty dokumentu na walutę rozliczeń
               // to mnoży się przez kwoty przelewów, żeby było ok
               string walutaBilansowa = XFirmaCechy.DajWaluteBilansowa(pOkresO);
               // The rate stays 1 when the list currency equals the balance currency. With a rate
               // of 4.30, transfers of 430 give a balance value of 100.
               decimal razemKursPrzeliczeniaWaluty = 1.0M;
               decimal razemWyplacone = 0.0M;
               if (walutaBilansowa != syWaluty) // czy jest różna waluta bilansowa i czy ustawiona dialogowa
               {
                  razemKursPrzeliczeniaWaluty = KPWyplatyKursyWalut.DajKursDoWalutyBilansowej(pOkresO, pRejestrLP, new RokMiesiac(pRok, pMc), pNrListy
                     , syWaluty);
               }
               // A zero rate is replaced by 1, so the divisions below never divide by zero.
               if (razemKursPrzeliczeniaWaluty == 0) razemKursPrzeliczeniaWaluty = 1.0M;

               // pass obliczenie przelewów - jeśli można
               foreach (DSKPLpPrzelewy.KPWyplatyOsobyRow drw in dsKPLpPrzelewy.KPWyplatyOsoby)
               {
                  // A person with no bank account under "XKP" is skipped entirely: no transfer is
                  // made and no components are touched.
                  if (XKOPBank.DajIleRachunkow(drw.NrEwid, "XKP") == 0) continue; // nie ma rachunków bankowych dla osoby

                  // Components are written only when KPLP_Przelew_Wylicz reports success for this
                  // person. A false result leaves the person's components and stage unchanged.
                  if (KPLP_Przelew_Wylicz(
                     pOkresO, pRejestrLP, pRok, pMc, pNrListy,
                     drw.NrEwid, drw.TypUmowy, drw.NrUmowyWyplaty, drw.PodsDodat
                     , nrKonta, xKontaB.nrBanku, tytulPrzelUlozony, dataPrzel, kodKB, syWaluty
                     , dsKPLpPrzelewy // tu się przekażą wszystkie przelewy z listy niezależnie od żądanego przelewu
                     ))
                  {
                     // The sum is re-read per person from the stored transfers for this person and
                     // contract, rather than taken from the call's result.
                     czyUtworzonoDyspozycje = true;

                     // zapis wartości na zlecenieWyplaty
                     razemWyplacone = KPWyplatyPrzelewy.DajSumeKwotPrzelewowDlaListyPlacOsobySkladnik(pOkresO,
                        pRejestrLP, drw.NrEwid, new RokMiesiac(pRok, pMc), pNrListy, drw.NrUmowyWyplaty, drw.TypUmowy[0], "");

                     // przeliczona na walutę bilansową
                     if (KPWyplatySkladniki.CzyIstnieje(pOkresO, pRejestrLP, pRok, pMc, pNrListy, drw.NrEwid, drw.NrUmowyWyplaty, "X3P"))
                     {
                        // to wszystko i tak zostanie przerobione do bilansowej
                        dpZlecenieWyplaty = KPWyplatySkladniki.DajObiektDlaSkladnika(pOkresO, pRejestrLP, new RokMiesiac(pRok, pMc), pNrListy
                           , drw.NrEwid, "X3P", "");
                        // An existing X3P is overwritten: the currency value gets the transfer
                        // sum, the balance and list values get the sum divided by the rate, and
                        // the origin stage becomes "40".
                        dpZlecenieWyplaty.wartoscWalutyLP = razemWyplacone;
                        dpZlecenieWyplaty.wartoscBilansowa = razemWyplacone/razemKursPrzeliczeniaWaluty;
                        dpZlecenieWyplaty.wartoscLP = dpZlecenieWyplaty.wartoscBilansowa;
                        dpZlecenieWyplaty.pochodzenieEtap = "40";
                        dpZlecenieWyplaty.Modyfikuj();
                     }
                     else
                     {
                        // zapisz składnik do wypłaty i do (X2C lub X1N - wybieram kolejno; jest tylko na umowie)
                        // do w walucie dokumentu = do w walucie rozliczeń / kurs
                        DateTime dataNaKoniec = new DateTime(pRok, pMc, 1).AddMonths(1).AddDays(-1);
                        // The end date is the last day of the settlement month, found as the first
                        // of the next month minus one day; for month 2 of a leap year that is the
                        // 29th. The oldest cost assignment up to that date supplies indeksK.
                        KPKUPiCStKosz kpiStKosz = KPKUPiCStKosz.DajObiektNajstarszyDoDaty(
                           new UmowaIdentyfikator(drw.NrEwid, drw.TypUmowy[0], drw.NrUmowyWyplaty), dataNaKoniec);
                        int indeksK = 0;
                        // With no cost assignment, indeksK stays 0.
                        if (kpiStKosz != null)
                        {
                           XIndeksKosztow kp = XIndeksKosztow.DajObiekt(kpiStKosz.syZak, kpiStKosz.syStan, kpiStKosz.kontoKosztow, kpiStKosz.syZlec);
                           // The cost index found must have a value, because .Value is read
                           // without a check.
                           indeksK = kp.indeksK.Value;
                        }
                        // wpis do do wypłaty
                        dpZlecenieWyplaty = new KPWyplatySkladniki(pOkresO, pRejestrLP, pRok, pMc, pNrListy, 0, drw.NrEwid
                           , drw.NrUmowyWyplaty, drw.TypUmowy[0], drw.NrUmowyWyplaty, drw.PodsDodat[0], "X3P", ""
                           , razemWyplacone / razemKursPrzeliczeniaWaluty, null, null, null, null
                           , pRok, pMc, 0, syWaluty, razemKursPrzeliczeniaWaluty, razemWyplacone / razemKursPrzeliczeniaWaluty
                           , 1.0M, razemWyplacone, "", "",
                           "40", 0, 0, 0, 0, 0
                           , indeksK, upr.Login, DateTime.Now);
                        // The new X3P carries the balance-currency amount, the list currency, the
                        // rate and the raw sum, with origin stage "40". DopiszAutoLP inserts it.
                        dpZlecenieWyplaty.DopiszAutoLP();
                     }

                     // modyfikacja salda dla X1N lub X2G
                        dpZlecenieWyplaty  = KPWyplatySkladniki.DajObiektDlaSkladnika(pOkresO,
                           pRejestrLP, new RokMiesiac(pRok, pMc), pNrListy, drw.NrEwid, "X2G", drw.NrUmowyWyplaty);
                        // X2G is updated only if it exists, and X1N must then exist too because it
                        // is read directly. Example: X1N 1000 and transfers 800 give X2G 200,
                        // which is 50 at a rate of 4.
                        if (dpZlecenieWyplaty != null)
                        {
                           KPWyplatySkladniki dpPtrX2D = KPWyplatySkladniki.DajObiektDlaSkladnika(pOkresO,
                           pRejestrLP, new RokMiesiac(pRok, pMc), pNrListy, drw.NrEwid, "X1N", drw.NrUmowyWyplaty);
                           dpZlecenieWyplaty.wartoscWalutyLP = dpPtrX2D.wartoscWalutyLP - razemWyplacone;
                           dpZlecenieWyplaty.wartoscBilansowa = dpZlecenieWyplaty.wartoscWalutyLP / razemKursPrzeliczeniaWaluty;
                           dpZlecenieWyplaty.wartoscLP = dpZlecenieWyplaty.wartoscBilansowa;
                           // Both balance values are derived from the new currency value, so X2G
                           // stays consistent with the rate used for X3P.
                           dpZlecenieWyplaty.Modyfikuj();
                        }

                     // modyfikacja etapu etap-ów
                     KPLPRejestr_Osoba(drw.RejestrLP[0],new RokMiesiac((int)drw.RokObrach, (int)drw.McObrach)
                        , drw.NrListy, drw.NrEwid, drw.NrUmowyWyplaty);
                  }
               }
            }

            #region *** wcześniej obliczono czyUtworzonoPrzelewy - jeśli utworzono, wyświetl dyspozycje, jeśli nie - komunikat

            // Here the view gets the dataset that the calculations filled, with the values
            // confirmed in the dialog.
            if (czyUtworzonoDyspozycje)
            {
               KPLP_Przelew_View(pOkresO, pRejestrLP, new RokMiesiac(pRok, pMc), pNrListy
                  , dsKPLpPrzelewy
                  , tytulPrzelUlozony, dataPrzel, nrKonta
                  , oknoRodzica);
            }
            else
            {
               MessageBox.Show("Brak nowych dyspozycji przelewów", "Przelewy nie zostały wygenerowane");
            }

            #endregion
         }
         catch 
         {
            // Exceptions reach the caller unchanged, with their original stack.
            throw;
         }
		}

      
      /// <summary>
      /// Wykonuje etap 40 (przelewy) dla osoby
      /// </summary>
      /// <param name="pOkresO"></param>
      /// <param name="pRejestrLP"></param>
      /// <param name="pRokMiesiac"></param>
      /// <param name="pNrListy"></param>
      /// <param name="pNrEwid"></param>
      /// <param name="pTypUmowy"></param>
      /// <param name="pNrUmowy"></param>
      /// <param name="pPodsDodat"></param>
      /// <returns></returns>
      public bool KPLP_Etap40(int pOkresO, char pRejestrLP
         ,RokMiesiac pRokMiesiac, int pNrListy, int pNrEwid, char pTypUmowy, string pNrUmowy
	      , char pPodsDodat)
      {
         #region ** zmienne
         // Passed as the argument where the list-wide path passes 1.0M when creating a new X3P.
         int PrzelDialCalyPrawyLiczbaDoSumowaniaKolPrzel = 1;
         // The person row is found by contract number without the contract type, and its stage is
         // read directly below.
         KPWyplatyOsoby dKPWyplatyOsoby = KPWyplatyOsoby.DajObiektBezTypuUmowy(pOkresO, pRejestrLP, (int)pRokMiesiac.Rok
            , (int)pRokMiesiac.Miesiac, pNrListy, pNrEwid, pNrUmowy);
         #endregion

         #region ** wstrzymanie operacji generowania gdy nieobliczono dla osoby
         int etapInt=1;
         // A non-numeric stage parses to 0 and is rejected as not yet calculated; stages 20 to 40
         // pass.
         int.TryParse(dKPWyplatyOsoby.etap, out etapInt);
         if (etapInt < 20)
         {
            MessageBox.Show("Aby wyliczyć przelewy wykonaj najpierw obliczenie wypłaty", "Nie można generować przelewów"
               , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
         }
         if (etapInt > 40)
         {
            MessageBox.Show("Nie można powtórzyć operacji ponieważ przelewy zostały zablokowane", "Nie można generować przelewów"
               , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
         }
         #endregion

         #region ** wstrzymanie operacji generowania gdy lista płac zamknięta
         // The closed-list check runs after the stage check, so an uncalculated person on a closed
         // list sees only the stage message.
         KPWyplatyRejestr kpWyplaty = KPWyplatyRejestr.DajObiekt(pOkresO, pRejestrLP, (int)pRokMiesiac.Rok
            , (int)pRokMiesiac.Miesiac, pNrListy);
            if (kpWyplaty.dataZamkniecia != null)
            {
               MessageBox.Show("Nie można powtórzyć operacji, ponieważ lista jest zamknięta", "Nie można generować przelewów"
                  , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
               return false;
            }
         #endregion

         #region *** szukanie przelewu
         // Default parameters used only until a saved transfer is found; the rate is taken again
         // once syWaluty holds the saved transfer's currency.
         string tytulPrzelUlozony = ""
               , nrKonta = ""
               , bankPlatnika = ""
               , klasyfBudzet = ""
               , syWaluty = "PLN";
            // Today's date is kept unless a later date is found on the person's saved transfer.
            DateTime dataPrzel = DateTime.Now.Date;
            // This dataset is filled first with the person's own transfers and, failing that, with
            // the whole list's transfers.
            DSKPLpPrzelewy dsKPLpPrzelewy = new Infra.KP.ListaPlac.Przelewy.DSKPLpPrzelewy();

            string walutaBilansowa = XFirmaCechy.DajWaluteBilansowa(pOkresO);
            decimal razemKursPrzeliczeniaWaluty = 1.0M;
            decimal razemWyplacone = 0.0M;
            // This first rate is for the default PLN; it is looked up again for the currency read
            // from the saved transfer.
            if (walutaBilansowa != syWaluty) // czy jest różna waluta bilansowa i czy ustawiona dialogowa
            {
               razemKursPrzeliczeniaWaluty = KPWyplatyKursyWalut.DajKursDoWalutyBilansowej(pOkresO, pRejestrLP
                  , pRokMiesiac, pNrListy, syWaluty);
            }
            if (razemKursPrzeliczeniaWaluty == 0) razemKursPrzeliczeniaWaluty = 1.0M;

            // wyliczenie szablonowe
            KPWyplatyPrzelewy.DajPrzelewyDlaListyPlacOsobyPelna(pOkresO, pRejestrLP, pNrEwid, pRokMiesiac, pNrListy
               , pNrUmowy, pTypUmowy, dsKPLpPrzelewy);
            // odszukanie pierwszego wpisu i zapamiętanie - do drugiego przelewu 
            System.Data.DataTable dtKPWyplatyPrzelewy = dsKPLpPrzelewy.KPWyplatyPrzelewy;
            KPWyplatyPrzelewy dKPWyplatyPrzelewy = null;
            // The person's first saved transfer supplies the title, payer account, bank, budget
            // classification and currency for the new calculation.
            if (dtKPWyplatyPrzelewy.Rows.Count > 0)
            {
               KPWyplatyPrzelewy dKPWyplatyPrzelewyTemp = KPWyplatyPrzelewy.DataRow2KPWyplatyPrzelewy(dtKPWyplatyPrzelewy.Rows[0]);

               // Compare returns less than 1 when today is on or before the saved date. A future
               // saved date is kept, while a past one is replaced by today.
               if (DateTime.Compare(dataPrzel, dKPWyplatyPrzelewyTemp.dataPrzelewu.Value) < 1)
                  dataPrzel = dKPWyplatyPrzelewyTemp.dataPrzelewu.Value;
               tytulPrzelUlozony = dKPWyplatyPrzelewyTemp.tytulPrzelewu;
               nrKonta = dKPWyplatyPrzelewyTemp.rachunekPlatnika;
               bankPlatnika = dKPWyplatyPrzelewyTemp.bankPlatnika;
               klasyfBudzet = dKPWyplatyPrzelewyTemp.klasyfBudzet;
               syWaluty = dKPWyplatyPrzelewyTemp.syWaluty;

               // A second object is made from the same row, and its HB flag is checked below.
               dKPWyplatyPrzelewy = KPWyplatyPrzelewy.DataRow2KPWyplatyPrzelewy(dtKPWyplatyPrzelewy.Rows[0]);
            }
            else
            {
               // przelew w LP
               KPWyplatyPrzelewy.DajPrzelewyDlaListyPlac(pOkresO, pRejestrLP, pRokMiesiac, pNrListy, dsKPLpPrzelewy);
               // The fallback takes the first transfer of the whole list, of any person. The
               // transfer date is not copied in this branch and stays today.
               dtKPWyplatyPrzelewy = dsKPLpPrzelewy.KPWyplatyPrzelewy;
               if (dtKPWyplatyPrzelewy.Rows.Count > 0)
               {
                  KPWyplatyPrzelewy dKPWyplatyPrzelewyTemp = KPWyplatyPrzelewy.DataRow2KPWyplatyPrzelewy(dtKPWyplatyPrzelewy.Rows[0]);
                  tytulPrzelUlozony = dKPWyplatyPrzelewyTemp.tytulPrzelewu;
                  nrKonta = dKPWyplatyPrzelewyTemp.rachunekPlatnika;
                  bankPlatnika = dKPWyplatyPrzelewyTemp.bankPlatnika;
                  klasyfBudzet = dKPWyplatyPrzelewyTemp.klasyfBudzet;
                  syWaluty = dKPWyplatyPrzelewyTemp.syWaluty;

                  dKPWyplatyPrzelewy = KPWyplatyPrzelewy.DataRow2KPWyplatyPrzelewy(dtKPWyplatyPrzelewy.Rows[0]);
               }
               else
               {
                  // With no saved transfer anywhere on the list, there are no parameters to reuse,
                  // so the list-wide generation must run first.
                  MessageBox.Show("Aby wygenerować przelewy wróć do rejestru list płac i wybierz w menu " +
                     "funkcję 'Przelewy' a następnie 'Generowanie przelewów do listy płac'"
                  , "Brak parametrów przelewów"
                     , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                  return false;
               }
            }
         #endregion
            // The rate is recomputed for the currency read from the saved transfer. A zero result
            // falls back to 1, as before.
            razemKursPrzeliczeniaWaluty = 1.0M;
            if (walutaBilansowa != syWaluty)
            {
               razemKursPrzeliczeniaWaluty = KPWyplatyKursyWalut.DajKursDoWalutyBilansowej(pOkresO, pRejestrLP
                  , pRokMiesiac, pNrListy, syWaluty);
            }
            if (razemKursPrzeliczeniaWaluty == 0) razemKursPrzeliczeniaWaluty = 1.0M;
            #region *** wstrzymanie operacji generowania jeżeli już przekazano

            // A transfer already taken into HB stops the operation. The flag must have a value
            // whenever a transfer was found.
            if (dKPWyplatyPrzelewy != null 
               && dKPWyplatyPrzelewy.przekazanyDoHB.Value)
            {
               MessageBox.Show("Przelew był już pobrany do HB", "Nie można dokończyć operacji"
                  , MessageBoxButtons.OK, MessageBoxIcon.Warning);
               return false;
            }
            #endregion

            // No dataset is passed here, unlike the list-wide path, so transfers are not gathered
            // for a view.
            if (KPLP_Przelew_Wylicz(
                  pOkresO, pRejestrLP, pRokMiesiac.Rok, pRokMiesiac.Miesiac, pNrListy,
                  pNrEwid, pTypUmowy.ToString(), pNrUmowy, pPodsDodat.ToString()
                  , nrKonta, bankPlatnika, tytulPrzelUlozony, dataPrzel, klasyfBudzet, syWaluty
                  // tu potrzebujemy int-a a różna kolejność , rok, miesiąc dlatego rozpisuję
                  , null))
            {
               KPWyplatySkladniki dpZlecenieWyplaty = null;
               // zapis do zlecenieWyplaty
               // zapis wartości na zlecenieWyplaty
               razemWyplacone = KPWyplatyPrzelewy.DajSumeKwotPrzelewowDlaListyPlacOsobySkladnik(pOkresO, pRejestrLP
                  , pNrEwid, pRokMiesiac, pNrListy, pNrUmowy, pTypUmowy, "");

               // The component updates below follow the list-wide path, except that X2G's
               // existence is checked before it is loaded.
               if (KPWyplatySkladniki.CzyIstnieje(pOkresO, pRejestrLP, (int)pRokMiesiac.Rok, (int)pRokMiesiac.Miesiac, pNrListy, pNrEwid
                  , pNrUmowy, "X3P"))
               {
                  // ten wariant występuje
                  // postawienie kwoty na do wypłaty
                  dpZlecenieWyplaty = KPWyplatySkladniki.DajObiektDlaSkladnika(pOkresO, pRejestrLP, pRokMiesiac, pNrListy
                     , pNrEwid, "X3P", pNrUmowy);
                  // An existing X3P gets the transfer sum in the list currency and the sum divided
                  // by the rate as its balance and list values.
                  dpZlecenieWyplaty.wartoscWalutyLP = razemWyplacone;
                  dpZlecenieWyplaty.wartoscBilansowa = razemWyplacone / razemKursPrzeliczeniaWaluty;
                  dpZlecenieWyplaty.wartoscLP = dpZlecenieWyplaty.wartoscBilansowa;
                  dpZlecenieWyplaty.pochodzenieEtap = "40";
                  dpZlecenieWyplaty.Modyfikuj();
               }
               else
               {
                  // zapisz składnik do wypłaty i do (X2C lub X1N - wybieram kolejno; jest tylko na umowie)
                  // do w walucie dokumentu = do w walucie rozliczeń / kurs
                  DateTime dataNaKoniec = pRokMiesiac.KoniecMiesiaca;
                  // The month end comes from RokMiesiac, and the oldest cost assignment up to it
                  // gives the cost index. Without one, the index stays 0.
                  KPKUPiCStKosz kpiStKosz = KPKUPiCStKosz.DajObiektNajstarszyDoDaty(
                     new UmowaIdentyfikator(pNrEwid, pTypUmowy, pNrUmowy), dataNaKoniec);
                  int indeksK = 0;
                  if (kpiStKosz != null)
                  {
                     XIndeksKosztow kp = XIndeksKosztow.DajObiekt(kpiStKosz.syZak, kpiStKosz.syStan, kpiStKosz.kontoKosztow, kpiStKosz.syZlec);
                     indeksK = kp.indeksK.Value;
                  }
                  // wpis do do wypłaty
                  dpZlecenieWyplaty = new KPWyplatySkladniki(pOkresO, pRejestrLP, (int)pRokMiesiac.Rok, (int)pRokMiesiac.Miesiac
                     , pNrListy, 0, pNrEwid, pNrUmowy, pTypUmowy, pNrUmowy, pPodsDodat, "X3P", ""
                     , razemWyplacone / razemKursPrzeliczeniaWaluty, null, null, null, null
                     , (int)pRokMiesiac.Rok, (int)pRokMiesiac.Miesiac, 0, syWaluty, razemKursPrzeliczeniaWaluty, razemWyplacone / razemKursPrzeliczeniaWaluty
                     , PrzelDialCalyPrawyLiczbaDoSumowaniaKolPrzel, razemWyplacone, "", "",
                     "40", 0, 0, 0, 0, 0
                     , indeksK, upr.Login, DateTime.Now);
                  // The new X3P is inserted with origin stage "40" and the count from the variable
                  // set at the start.
                  dpZlecenieWyplaty.DopiszAutoLP();
               }

               // modyfikacja salda dla X1N lub X2G
               if (KPWyplatySkladniki.CzyIstnieje(pOkresO, pRejestrLP, (int)pRokMiesiac.Rok, (int)pRokMiesiac.Miesiac, pNrListy, pNrEwid
                  , pNrUmowy, "X2G"))
               {
                  // X1N is still read without a check, so it must exist whenever X2G does.
                  dpZlecenieWyplaty = KPWyplatySkladniki.DajObiektDlaSkladnika(pOkresO,
                     pRejestrLP, pRokMiesiac, pNrListy, pNrEwid, "X2G", pNrUmowy);
                  KPWyplatySkladniki dpPtrX2D = KPWyplatySkladniki.DajObiektDlaSkladnika(pOkresO,
                  pRejestrLP, pRokMiesiac, pNrListy, pNrEwid, "X1N", pNrUmowy);
                  dpZlecenieWyplaty.wartoscWalutyLP = dpPtrX2D.wartoscWalutyLP - razemWyplacone;
                  dpZlecenieWyplaty.wartoscBilansowa = dpZlecenieWyplaty.wartoscWalutyLP / razemKursPrzeliczeniaWaluty;
                  dpZlecenieWyplaty.wartoscLP = dpZlecenieWyplaty.wartoscBilansowa;
                  dpZlecenieWyplaty.Modyfikuj();
               }

               // modyfikacja etapu etap-ów
               KPLPRejestr_Osoba(dKPWyplatyOsoby.rejestrLP.Value, new RokMiesiac(dKPWyplatyOsoby.rokObrach.Value, dKPWyplatyOsoby.mcObrach.Value)
                  , dKPWyplatyOsoby.nrListy.Value, dKPWyplatyOsoby.nrEwid.Value, dKPWyplatyOsoby.nrUmowyWyplaty);
            }
            // True is returned even when KPLP_Przelew_Wylicz reported no transfer. False comes
            // only from the earlier stops.
            return true;
         }
      }
   }
