/*
 * Backs the insurance-periods tab of the employment module. It loads the selected person's data
 * and picks a working contract, then runs the dialogs that add, change, view and delete insurance
 * periods and breaks in insurance, saving them and their per-contribution settings through the
 * domain entities. It shares the parent employment controller's dataset, selected person, selected
 * contract and operator rights. WczytanieDanychWybranejOsobyDataSet is meant to run before the
 * edit methods, which read WybranaUmowa without a null check. The add, change, break and delete
 * methods check rights first (change methods skip this when only viewing) and throw
 * BrakUprawnienException when neither the general edit right nor the specific one is held. The
 * class also handles yearly declarations, absence lookup for the selected contract, printing, and
 * the contribution table shown in the period dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Infra.Bezpieczenstwo;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.KP.Dziedzinowa;
using Infra.Typy;
using Infra.KP.Kadry.KPEKP_ABSENC;
using Infra.XInfra.XKP.StrukturyDanychKP;
using StrukturyDanychKP = Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Kadry.KPEKP;
using Infra.KP.Kadry.KPEKP.Model;


namespace Infra.KP.Kadry.KPZATR
{
    /// <summary>
    /// Kontroler prezentacji CtrlKPZATR_ZUS_OKUB dla oglądania i edycji danych zatrudnienia w podziale na okres zatrudnienia
    /// </summary>
    public class CtrlKPZUS_OKUB : Infra.XInfra.XKP.CtrlOknoWybranaOsobaXKOP
    {


        /// <summary>
        /// Key under which this tab is registered in the element collection; IDElementKolekcji
        /// returns it.
        /// </summary>
        public const string idElementKolekcji = "KPZUS_OKUB";
        /// <summary>
        /// Menu caption of the tab, returned by OPISMENUElementKolekcji.
        /// </summary>
        public const string opismenuElementKolekcji = "Okresy ubezpieczenia";

        /// <summary>
        /// Okno edycji danych
        /// </summary>
        private FrmKPZUS_OKUB oknoEdycji = null;


        /// <summary>
        /// Parent controller. It supplies the shared dataset, the selected person, the selected
        /// contract (WybranaUmowa) and the operator rights that every method here relies on.
        /// </summary>
        private CtrlKPZATR cntrlKPZATR = null;  // referencja do tematu Zatrudnienie

        /// <summary>
        /// Person record filled by WczytanieDanychWybranejOsobyDataSet and exposed as WybranyXKOP.
        /// It is null until that call and whenever the dataset holds no row for the person.
        /// </summary>
        private Infra.XInfra.XKP.XKOP xKop = null;
        /// <summary>
        /// Absence logic built with the parent's operator rights; only the KPAbsenc_F5 overloads
        /// use it.
        /// </summary>
        private Infra.KP.Kadry.KPEKP.Logika.CntrlAbsencje cntrlAbsenc = null;

        // ************ publiczne **************

        public CtrlKPZUS_OKUB(CtrlKPZATR cntrlKPZATR)
            : base(cntrlKPZATR)
        {
            // Keeps the parent and copies its selected person into the inherited wybranaosobaXKOP,
            // which printing and the declaration code read later.
            this.cntrlKPZATR = cntrlKPZATR;
            wybranaosobaXKOP = cntrlKPZATR.WybranaOsoba;
            // Created once per controller, so absence queries run with the rights held when the
            // tab was built.
            cntrlAbsenc = new Infra.KP.Kadry.KPEKP.Logika.CntrlAbsencje(cntrlKPZATR.UprawnieniaOperatora);
        }
        // ************ IElementKolekcji **************

        public override string IDElementKolekcji
        {
            // Fixed key, so every instance of this controller registers under the same element id.
            get { return idElementKolekcji; }
        }
        public override string OPISMENUElementKolekcji
        {
            get { return opismenuElementKolekcji; }
        }

        
        /// <summary>
        /// Exposes the parent so dialogs built with this controller can reach the shared dataset
        /// and selected contract.
        /// </summary>
        public CtrlKPZATR CntrlKPZATR
        {
            get { return cntrlKPZATR; }
        }

        /// <summary>
        /// Returns whatever the last data load stored, including null when no record was found.
        /// </summary>
        public Infra.XInfra.XKP.XKOP WybranyXKOP {
            get {return xKop;}
        }



        // ************ do pośredniego wywoływania z Programu głównego **************
        /// <summary>
        /// Wyświetlanie okna od ręki
        /// </summary>
        /// <param name="oknowywolujace">Okno wywołujące</param>

        public void KPZUS_OKUB_View(Form oknowywolujace)
        {
            // Same as the one-argument WywolanieKPZUS_OKUB: not in the taskbar, not modal, menu
            // shown.
            this.WywolanieKPZUS_OKUB(oknowywolujace, false, false, false);
        }


        public void WywolanieKPZUS_OKUB(Form oknowywolujace)
        {
            // Delegates with all three flags off, so the window opens modeless with its menu.
            this.WywolanieKPZUS_OKUB(oknowywolujace, false, false, false);
        }

        public void WywolanieKPZUS_OKUB(Form oknowywolujace, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            // The selected-persons collection is initialised from the person-selection dataset
            // before the window opens, so the window starts on the current selection.
            CntrlKPZATR.WybranaOsoba.InicjowanieKolekcjiWybranychOsob(WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);
            this.OtwarcieOknaDoEdycji(oknowywolujace, showInTaskbar, dialog, ukryjMenu);
            
        }
        // ************ Obsługa okna edycji **************

       /// <summary>
       /// Otwarcie okna do edycji specyficznej dla danej kontrolki
       /// </summary>
       /// <param name="oknowywolania"> Okno wywołujące formę do edycji </param>
        public override void OtwarcieOknaDoEdycji(System.Windows.Forms.Form oknowywolania)
        {
            // Overrides the base entry point and opens the window modeless, outside the taskbar,
            // with its menu.
            this.OtwarcieOknaDoEdycji(oknowywolania, false, false, false);
        }
        public void OtwarcieOknaDoEdycji(Form oknowywolania, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            // A new form is built when none exists yet, when the previous one is being disposed,
            // or when it can no longer take focus (for example after being closed). Otherwise the
            // same instance is reopened.
            if (oknoEdycji == null || oknoEdycji.Disposing || !oknoEdycji.CanFocus )
                oknoEdycji = new FrmKPZUS_OKUB(this);

            // The flags are passed through unchanged, so the caller decides between modal and
            // modeless display.
            oknoEdycji.OtworzOknoDoEdycji(oknowywolania, showInTaskbar, dialog, ukryjMenu);

        }

        /// <summary>
        /// Same reuse rule as OtwarcieOknaDoEdycji. The form is prepared in interface mode and
        /// returned instead of shown, so the caller decides where it appears.
        /// </summary>
        public FrmKPZUS_OKUB ZwrocOknaDoEdycji(Form oknowywolania, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            if (oknoEdycji == null || oknoEdycji.Disposing || !oknoEdycji.CanFocus)
                oknoEdycji = new FrmKPZUS_OKUB(this);

            // The returned value comes from ZwrocOknoDoEdycji, which receives the caller's window
            // and the three display flags.
            return oknoEdycji.ZwrocOknoDoEdycji(oknowywolania, StrukturyDanychKP.TrybPracyOknaEnum.wgInterfejs, showInTaskbar, dialog, ukryjMenu);

            
        }
     
        // ************ metody prezentacji danych **************

        // wczytywanie danych Dataset dla wybranego pracownika (te dane przydatne na kolejnych zakładkach )
        public override bool WczytanieDanychWybranejOsobyDataSet()
        {
            // Contracts and work history are loaded into the shared dataset first, because the
            // contract lookup below searches the KPKUPiC table they fill.
            cntrlKPZATR.WczytanieDanychWybranejOsobyDataSet_Umowy();
            cntrlKPZATR.WczytanieDanychWybranejOsobyDataSet_HistoriaPracy();

            // Looks up the person by register symbol and number. A missing row clears xKop, so a
            // stale record from an earlier person is not kept.
            KPZATRDataSet.XKOPRow daneXKOP = cntrlKPZATR.ZATRDataSet.XKOP.PobierzRekord(WybranaOsoba.SymbolXNagObEw, WybranaOsoba.NrEwid);
            if (daneXKOP != null)
            {
                // Converts the dataset row into the XKOP object that WybranyXKOP exposes.
                xKop = Infra.XInfra.XKP.XKOP.DataRow2XKOP(daneXKOP);
            }
            else
            {
                // Clearing here keeps WybranyXKOP from returning the previous person's record.
                xKop = null;
            }
            
            // wczytanie okresów
            cntrlKPZATR.ZATRDataSet.KPKUPiCUZUS.PobierzRekordy(WybranaOsoba.NrEwid);

            // ustawienie wybranej umowy na pierwszy rekord // tylko jeżeli umowa nie jest wybrana
            if (cntrlKPZATR.WybranaUmowa == null || cntrlKPZATR.WybranaUmowa.nrEwid != WybranaOsoba.NrEwid)
            {
                // A contract is chosen only when none is selected or the selected one belongs to
                // another person, so returning to the tab keeps the user's choice. Among contracts
                // up to now, the latest of type "P" is preferred, then the latest of type "D". If
                // neither exists, WybranaUmowa becomes null.
                DateTime dataRob = DateTime.Now;
                // The search window runs from DateTime.MinValue to the current moment held in
                // dataRob.
                KPKUPiC ostatniaUmowa = CtrlKPZATR.FindOstatniaUmowaOkres(WybranaOsoba.NrEwid, "P", DateTime.MinValue, dataRob, cntrlKPZATR.ZATRDataSet.KPKUPiC);
                if (ostatniaUmowa == null)
                {
                    // Reached only when no "P" contract exists for the person; searches the same
                    // window for type "D".
                    ostatniaUmowa = CtrlKPZATR.FindOstatniaUmowaOkres(WybranaOsoba.NrEwid, "D", DateTime.MinValue, dataRob, cntrlKPZATR.ZATRDataSet.KPKUPiC);
                }
                // Stored on the parent, so every other tab and every edit method here sees the
                // same contract.
                cntrlKPZATR.WybranaUmowa = ostatniaUmowa;
            }

            // Always reports success; the caller cannot detect a missing person record from this
            // result.
            return true;
        }

        public bool WczytanieDanychWybranejUmowy()
        {
            // Narrows the period rows to the selected contract. With no contract selected nothing
            // is reloaded, and the rows from the last load remain.
            KPKUPiC ostatniaUmowa = cntrlKPZATR.WybranaUmowa;
                
            if (ostatniaUmowa != null)
            {
                // The contract is identified by person number, contract type and contract number
                // together.
                cntrlKPZATR.ZATRDataSet.KPKUPiCUZUS.PobierzRekordy(WybranaOsoba.NrEwid, ostatniaUmowa.typUmowy , ostatniaUmowa.nrUmowy);
            }
            // Returns true whether or not a contract was selected.
            return true;
        }

        /// <summary>
        /// Adds a basic ('P') or additional period for the selected contract. The result is null
        /// when the user is stopped or cancels.
        /// </summary>
        public KPKUPiCUZUS KPZUS_OKUB_Dopisz(char ubezpPodsDodat, RokMiesiac pRokMc, IWin32Window oknoRodzica)
        {

            // Rights come from the parent, so a change of operator there applies here at once.
            Uprawnienia uprawnienia = cntrlKPZATR.UprawnieniaOperatora;

            // Adding needs either the general EDYCJA right or the NOWY right.
            if (!uprawnienia.CzyUprawniony("KP", "ZUS", "OKUB", "EDYCJA") && !uprawnienia.CzyUprawniony("KP", "ZUS", "OKUB", "NOWY"))
            {
                throw new BrakUprawnienException();
            }

            //Test0 - czy umowa jest zakończona - jeżeli tak to można tylko przerwa ubezpieczenia
            bool czyDopOblUlgi = false;

            // A contract must be selected; its fields are read directly below.
            KPKUPiC umowa = cntrlKPZATR.WybranaUmowa;
            // Selects all periods of this person's contract. OkresDo order makes the last row the
            // period treated as the previous one.
            string filter = "nrewid = " + umowa.nrEwid.ToString() + " AND typumowy = '" + umowa.typUmowy.ToString() + "' AND nrumowy = '" + umowa.nrUmowy + "'";
            // The cast to the typed row array lets the end date be read with IsOkresDoNull and
            // OkresDo.
            KPZATRDataSet.KPKUPiCUZUSRow[] okresyFilter = (KPZATRDataSet.KPKUPiCUZUSRow[])cntrlKPZATR.ZATRDataSet.KPKUPiCUZUS.Select(filter, "OkresDo");
       
            //Test1 - czy jest poprzedni okres
            DateTime poprzedniOkresDo = new DateTime(1901, 1, 1);
            if (okresyFilter.Length > 0)
            {
                // If the last row has no end date, poprzedniOkresDo keeps its 1901-01-01 default.
                if (!okresyFilter[okresyFilter.Length - 1].IsOkresDoNull()) poprzedniOkresDo = okresyFilter[okresyFilter.Length - 1].OkresDo;
            }
             //żeby uwzględnić zakończenie 30 dniowe z karty pracy
            if (umowa.dataZakoncz != null && umowa.dataZakoncz >= poprzedniOkresDo && umowa.dataZakoncz == poprzedniOkresDo)
            {
                // Set when the contract's end date equals the last period's end date, meaning the
                // contract ended together with that period. The later dialog setup then uses
                // ended-contract mode.
                czyDopOblUlgi = true;
            }

            //Test2 - czy jest jakiś ubezpieczony okres (czy nie jest to przerwa w ubezpieczeniu)
            DataRow[] okresyFilterUbezp = cntrlKPZATR.ZATRDataSet.KPKUPiCUZUS.Select(filter + "AND UbPodstDodat='" + ubezpPodsDodat.ToString() + "'  AND ubezpieczPrzerwa='0'", "OkresOd");
            // ostatniOkresDo is only initialised; the checks below use okresUbezp instead.
            DateTime ostatniOkresDo = DateTime.MinValue;
            KPKUPiCUZUS okresUbezp = null;
            if (okresyFilterUbezp.Length > 0)
            {
                // Only the latest real period is converted; okresUbezp stays null when none
                // exists, which selects the first-period branch below.
                okresUbezp = KPKUPiCUZUS.DataRow2KPKUPiCUZUS(okresyFilterUbezp[okresyFilterUbezp.Length - 1]);
                // An open-ended latest period blocks adding. The user is told, and null is
                // returned before any dialog opens.
                if (okresUbezp.okresDo == null)
                {
                    // Nothing has been written at this point, so returning here leaves the data
                    // unchanged.
                    MessageBox.Show("Bieżący okres ubezpieczenia nie został zakończony - dopisywanie niemożliwe");
                    return null;
                }
            }
           

            //Test2 - obliczenie okresu następnego i ustawienie daty początku na tą datę
            FrmKPZUS_OKUB_Dopisz zon = new FrmKPZUS_OKUB_Dopisz(uprawnienia, this);

            // The dialog starts with the health-fund code of the latest period, when there is one.
            if (okresUbezp != null) zon.kodNFZ = okresUbezp.kodNFZ;

            //bliższe określenie kodu w zależności od tego czy ubezpieczony wg emerytur zgodnie z pkt 52c w p.i. do umowy o pracę
            string KodNFZ = "0";
            // The last digit of a new code comes from the person's emRen value. When the person
            // has no KPKOP record, "0" is used.
            Infra.XInfra.XKP.KPKOP daneKOP = KPKOP.DajObiekt(XKPConst.SymbolXNagObEw, umowa.nrEwid);
            if (daneKOP != null)  KodNFZ = daneKOP.emRen.ToString();     
            // An unset char field prints as the NUL character, so that case is mapped to "0" as
            // well.
            if (KodNFZ == "\0") KodNFZ = "0";

            // Basic insurance branch; additional insurance is handled in the else branch further
            // down.
            if (ubezpPodsDodat == 'P')
            {

            // First period for the contract. The code is joined from "01", "1", "00" and the emRen
            // digit; emRen 0 gives "011000". This applies only to contract type '1' or a status
            // other than "O"; otherwise the code is empty. The start date defaults to the contract
            // start and stays editable.
            if (okresUbezp == null)
            {
                // 43.0.  Kod płatnika składek
                // 43.1.  Kod tytułu ubezpieczenia 
                // 43.2.  Opis dodatkowy 
                // 43.3.  Kod szczególnego rodzaju działalności 
                // 43.4.  Kod ubezpieczenia zdrowotnego 
                zon.kodUbZUS = ((umowa.typUmowy == '1' || umowa.statusZatrudn != "O")
                                ? "01" + "1" + "00" + KodNFZ
                                : "").Trim();

                // The start date stays editable because no earlier period exists to derive it
                // from.
                zon.enableOkresOd = true;
                zon.okresod = umowa.dataUmowyOd; // PAW_000016 - zmienione DataPoczatkuZatrudnienia na DataUmowyOd
            }
            else
            {
                // Continuation of an ended period, used when the contract ends after that period
                // or has no end date (year before 1900). Codes are copied and the start is fixed
                // to the day after the previous end, so day D becomes D+1 and periods leave no
                // gap. If neither condition holds, the dialog opens with its defaults.
                if (okresUbezp.okresDo != null &&
                    (umowa.dataZakoncz > okresUbezp.okresDo ||
                    umowa.dataZakoncz.Year < 1900))
                {
                    // The insurance code is carried over unchanged from the latest period.
                    zon.kodUbZUS = okresUbezp.kodUbZUS;
                    zon.kodNFZ = okresUbezp.kodNFZ;
                    // PAW_00137 + 1 dzien od zakończenia poprzedniego okresu
                    zon.okresod = okresUbezp.okresDo.Value.AddDays(1);
                    // Locked so the user cannot break the continuity with the previous period.
                    zon.enableOkresOd = false; // nie możliwość zmiany dnia od wynikającego z tyłu
                }
            }
            }
            else
            {
                // Additional insurance can be added only for status "P". It starts with an empty
                // code and an editable start date.
                if (umowa.statusZatrudn != "P")
                {
                    // The user is told, and null is returned before any dialog opens.
                    MessageBox.Show("Operacja możliwa tylko dla zatrudnionych pracowników");
                    return null;
                }
                // With no earlier additional period derived here, the user sets the start date.
                zon.enableOkresOd = true;
                zon.kodUbZUS = "";
            }

            // Ended-contract mode overrides the settings above. When the month argument carries a
            // year, the period spans that whole month. The code comes from the global parameter
            // GFKODZUSUMZAK, or "300000" if the parameter is absent.
            if (czyDopOblUlgi)
            {
                zon.enableOkresOd = true;
                // Tells the dialog that the contract has ended.
                zon.umZakonczona = true;
                // A year of 0 or less means no month was given, so the dates set earlier remain.
                if (pRokMc.Rok > 0)
                {
                    // PoczatekMiesiaca and KoniecMiesiaca give the first and last day of the given
                    // month.
                    zon.okresod = pRokMc.PoczatekMiesiaca;
                    zon.okresdo = pRokMc.KoniecMiesiaca;
                }

                // The parameter value is trimmed; the same parameter is fetched again when it
                // exists.
                if (KPParGlob.CzyIstnieje(0, "GFKODZUSUMZAK"))
                    zon.kodUbZUS = KPParGlob.DajObiekt(0, "GFKODZUSUMZAK").tekstParam.Trim();
                else zon.kodUbZUS = "300000";
            }

            // The dialog receives the contract and the insurance kind and fills zon.KPKUPiCUZUS
            // and zon.dtRob.
            DialogResult rezWyb = zon.Dopisz(umowa, ubezpPodsDodat, oknoRodzica);

            // Stays null when the dialog is not confirmed, which the caller receives as the
            // result.
            KPKUPiCUZUS newUbezp = null;

            // Nothing is written unless the dialog returns OK.
            if (rezWyb == DialogResult.OK)
            {
                newUbezp = zon.KPKUPiCUZUS;
                // A period with the same contract, code and start date is reported and not
                // inserted. The contribution rows below are processed in either case.
                if (KPKUPiCUZUS.CzyIstnieje((char)newUbezp.typUmowy, (int)newUbezp.nrEwid, newUbezp.nrUmowy, newUbezp.kodUbZUS, newUbezp.okresOd))
                {
                    MessageBox.Show("Pozycja istnieje");
                }
                else newUbezp.Dopisz();
                // Every row of the dialog's contribution table is examined. The lookup uses the
                // day before the new start, which finds the entry belonging to the previous
                // period.
                if (zon.dtRob != null && zon.dtRob.Rows.Count > 0)
                {
                    // The filter "0=0" matches every row.
                    DataRow[] wybr2 = zon.dtRob.Select("0=0");
                    foreach (DataRow dRow in wybr2)
                    {
                        // jeżeli nie istnieje i nie ma żadnej zmiany to nic się nie zmienia
                        KPKUPiCSklZUS enty = KPKUPiCSklZUS.DajObiekt(newUbezp.nrEwid, newUbezp.typUmowy, newUbezp.nrUmowy, newUbezp.okresOd.Value.AddDays(-1), dRow["TypSkladki"].ToString());

                        // A row is skipped when no earlier entry exists and its stored flags still
                        // equal the first letters of their descriptions, meaning the user changed
                        // nothing. The description columns must be non-empty, since their first
                        // character is read.
                        if (enty == null &&
                            dRow["ObowUbezp"].ToString() == dRow["ObowUbezpOpis"].ToString()[0].ToString() &&
                            dRow["ObowPlatnik"].ToString() == dRow["ObowPlatnikOpis"].ToString()[0].ToString())
                        {
                            // Skipped rows create no contribution entry for the new period.
                            continue;
                        }

                        // Each row is copied onto an entry keyed by the new period's contract,
                        // start date and code, with typZapisu '1'. An existing entry is not
                        // overwritten.
                        KPKUPiCSklZUS skl = KPKUPiCSklZUS.DataRow2KPKUPiCSklZUS(dRow);
                        skl.nrEwid = newUbezp.nrEwid;
                        skl.nrUmowy = newUbezp.nrUmowy;
                        skl.typUmowy = newUbezp.typUmowy;
                        skl.okresOd = newUbezp.okresOd;
                        skl.typZapisu = '1';
                        // The saved flag is the description's first letter; "Dobrowolne" gives
                        // 'D', which matches the letters decoded in TabelaKpSlSklZUS.
                        skl.obowUbezp = dRow["ObowUbezpOpis"].ToString()[0];
                        // The payer flag is derived the same way, from its description's first
                        // letter.
                        skl.obowPlatnik = dRow["ObowPlatnikOpis"].ToString()[0];
                        skl.kodUbZUS = newUbezp.kodUbZUS;
                        // Only inserted when absent; an existing entry keeps its stored flags.
                        if (!skl.CzyIstnieje()) skl.Dopisz();
                    }
                }
            }

            // Returns the dialog's entity after OK even when it was a duplicate and not inserted.
            return newUbezp;
            
        }

        /// <summary>
        /// Opens an existing period for viewing or editing. It returns the saved entity, or null
        /// when only viewing or when cancelled.
        /// </summary>
        public KPKUPiCUZUS KPZUS_OKUB_Zmien(KPKUPiCUZUS wybranyOkres, bool tylkoPodglad, IWin32Window oknoRodzica)
        {
            Uprawnienia uprawnienia = cntrlKPZATR.UprawnieniaOperatora;

            // View-only mode skips the rights check. Editing needs EDYCJA or ZMIANA.
            if (!tylkoPodglad && !uprawnienia.CzyUprawniony("KP", "ZUS", "OKUB", "EDYCJA") && !uprawnienia.CzyUprawniony("KP", "ZUS", "OKUB", "ZMIANA"))
            {
                throw new BrakUprawnienException();
            }

            // The contract passed to the dialog is the parent's current one, not one derived from
            // the period.
            KPKUPiC umowa = cntrlKPZATR.WybranaUmowa;
            KPKUPiCUZUS newUbezp = null;

            FrmKPZUS_OKUB_Dopisz zon = new FrmKPZUS_OKUB_Dopisz(uprawnienia, this);
            DialogResult rezWyb;
            // ubPodstDodat must be set on the period, because its Value is read for both modes.
            if (tylkoPodglad)
            {
                rezWyb = zon.Pokaz(umowa, wybranyOkres, wybranyOkres.ubPodstDodat.Value, oknoRodzica);
            }
            else
            {
                // Modyfikuj lets the user edit the period's fields.
                rezWyb = zon.Modyfikuj(umowa, wybranyOkres, wybranyOkres.ubPodstDodat.Value, oknoRodzica);
            }

            // Changes are saved only after OK in edit mode.
            if (rezWyb == DialogResult.OK && !tylkoPodglad)
            {
                newUbezp = zon.KPKUPiCUZUS;
                // The period is updated before its contribution rows are written.
                newUbezp.Modyfikuj();
                if (zon.dtRob != null && zon.dtRob.Rows.Count > 0)
                {
                    // Only contribution rows marked Zmiana=true are written. TabelaKpSlSklZUS sets
                    // that mark on rows that already have a stored entry.
                    DataRow[] wybr2 = zon.dtRob.Select("Zmiana = true");
                    foreach (DataRow dRow in wybr2)
                    {
                        // A row whose flags still equal its description letters is skipped as
                        // unchanged.
                        if (dRow["ObowUbezp"].ToString() == dRow["ObowUbezpOpis"].ToString()[0].ToString() &&
                            dRow["ObowPlatnik"].ToString() == dRow["ObowPlatnikOpis"].ToString()[0].ToString())
                        {
                            continue;
                        }
                        // Each written row is copied onto an entry keyed by the saved period's
                        // contract and start date.
                        KPKUPiCSklZUS skl = KPKUPiCSklZUS.DataRow2KPKUPiCSklZUS(dRow);
                        skl.nrEwid = newUbezp.nrEwid;
                        skl.nrUmowy = newUbezp.nrUmowy;
                        skl.typUmowy = newUbezp.typUmowy;
                        skl.okresOd = newUbezp.okresOd;
                        // typZapisu is set to '1' as in KPZUS_OKUB_Dopisz.
                        skl.typZapisu = '1';
                        skl.obowUbezp = dRow["ObowUbezpOpis"].ToString()[0];
                        skl.obowPlatnik = dRow["ObowPlatnikOpis"].ToString()[0];
                        // Existing entries are updated and missing ones inserted.
                        if (!skl.CzyIstnieje()) skl.Dopisz(); else skl.Modyfikuj();
                    }
                }
            }
            // For a saved period on a contract type other than '1', contributions are regenerated
            // by the contract controller from the contract start date.
            if (newUbezp != null && newUbezp.typUmowy != '1')
            {
                KPZATR_UC_UMOWA.CntrlKPZATR_UC_UMOWA cnrlUC = new KPZATR_UC_UMOWA.CntrlKPZATR_UC_UMOWA(cntrlKPZATR.UprawnieniaOperatora);
                cnrlUC.KPUCGenerujSkladkiZUS((int)newUbezp.nrEwid, (char)newUbezp.typUmowy, newUbezp.nrUmowy, umowa.dataUmowyOd, null);
            }
            // Null when only viewing or when the dialog was not confirmed.
            return newUbezp;
        }

        /// <summary>
        /// Adds a break in insurance based on the selected period.
        /// </summary>
        public KPKUPiCUZUS KPZUS_Przerwa_Dopisz(KPKUPiCUZUS wybranyOkres, IWin32Window oknoRodzica)
        {
            // Rights are taken from the parent controller.
            Uprawnienia uprawnienia = cntrlKPZATR.UprawnieniaOperatora;

            // The same rights as adding an ordinary period: EDYCJA or NOWY.
            if (!uprawnienia.CzyUprawniony("KP", "ZUS", "OKUB", "EDYCJA") && !uprawnienia.CzyUprawniony("KP", "ZUS", "OKUB", "NOWY"))
            {
                throw new BrakUprawnienException();
            }

            // The break is tied to the currently selected contract.
            KPKUPiC umowa = cntrlKPZATR.WybranaUmowa;

            //normalne dopisanie okresu CSioR
            KPKUPiCUZUS newUbezp = new KPKUPiCUZUS(umowa.typUmowy, umowa.nrEwid
                                        , umowa.nrUmowy, wybranyOkres.kodUbZUS
                                        , wybranyOkres.okresOd.Value, wybranyOkres.okresDo
                                        , wybranyOkres.statusUb, "", wybranyOkres.ubPodstDodat
                                        , '1', null, null, "350", "", "", uprawnienia.Login, DateTime.Now
                                        );

            // The break dialog receives a new entry prefilled from the selected period (code,
            // dates, status, basic/additional kind) and the contract, stamped with the operator
            // login and current time.
            FrmKPZUS_Przerwa_Dopisz zon = new FrmKPZUS_Przerwa_Dopisz(uprawnienia, this);
            // Stays null unless the dialog is confirmed.
            KPKUPiCUZUS newOkres = null;

         
            // Only the prefilled entry is passed, so the break starts from the selected period's
            // values.
            DialogResult rezWyb = zon.Dopisz(newUbezp, oknoRodzica);

            // Nothing is written unless the dialog returns OK.
            if (rezWyb == DialogResult.OK)
            {
                newOkres = zon.KPKUPiCUZUS;
                // Duplicates by contract, code and start date are reported and not inserted.
                // Unlike ordinary periods, no contribution rows are written for a break.
                if (KPKUPiCUZUS.CzyIstnieje((char)newOkres.typUmowy, (int)newOkres.nrEwid, newOkres.nrUmowy, newOkres.kodUbZUS, newOkres.okresOd))
                {
                    // Reported with a message box only.
                    MessageBox.Show("Pozycja istnieje");
                }
                else newOkres.Dopisz();
            }

            // The dialog's entity is returned after OK even when it was a duplicate and not
            // inserted.
            return newOkres;

        }

        public KPKUPiCUZUS KPZUS_Przerwa_Zmien(KPKUPiCUZUS wybranyOkres, bool tylkoPodglad, IWin32Window oknoRodzica)
        {
            Uprawnienia uprawnienia = cntrlKPZATR.UprawnieniaOperatora;

            // View-only mode skips the permission check. Changing a break needs EDYCJA or ZMIANA,
            // as for an ordinary period.
            if (!tylkoPodglad && !uprawnienia.CzyUprawniony("KP", "ZUS", "OKUB", "EDYCJA") && !uprawnienia.CzyUprawniony("KP", "ZUS", "OKUB", "ZMIANA"))
            {
                throw new BrakUprawnienException();
            }

            // umowa is read here, but the dialog receives only the break itself.
            KPKUPiC umowa = cntrlKPZATR.WybranaUmowa;
            
            // The same break dialog serves both viewing and editing.
            FrmKPZUS_Przerwa_Dopisz zon = new FrmKPZUS_Przerwa_Dopisz(uprawnienia, this);
            KPKUPiCUZUS newUbezp = null;
            DialogResult rezWyb;
            if (tylkoPodglad)
            {
                // Pokaz opens the break for viewing.
                rezWyb = zon.Pokaz(wybranyOkres, oknoRodzica);
            }
            else
            {
                // Modyfikuj lets the user edit the break.
                rezWyb = zon.Modyfikuj(wybranyOkres, oknoRodzica);
            }

            // Saved only after OK in edit mode; otherwise null is returned.
            if (rezWyb == DialogResult.OK && !tylkoPodglad)
            {
                newUbezp = zon.KPKUPiCUZUS;
                // Only the break record is updated; no contribution rows are touched.
                newUbezp.Modyfikuj();
            }

            // Null when viewing or when the dialog was not confirmed.
            return newUbezp;
        }


        // *************** USUWANIE ***************
        public void UsunInt(Infra.KP.Dziedzinowa.KPKUPiCUZUS ent )
        {
            // Rights are read from the parent controller.
            Uprawnienia uprawnienia = cntrlKPZATR.UprawnieniaOperatora;

            // Deleting needs EDYCJA or USUN.
            if (!uprawnienia.CzyUprawniony("KP", "ZUS", "OKUB", "EDYCJA") && !uprawnienia.CzyUprawniony("KP", "ZUS", "OKUB", "USUN"))
            {
                throw new BrakUprawnienException();
            }

            // The entity is removed directly through Usun.
            ent.Usun();
        }


        // *************** FUNKCJONALNOŚĆ PRZYCISKU "FUNKCJE" ***************
        
        
        // ************ Drukowanie **************
        public void Drukuj(Infra.Formy.InfraFlexGrid grid, BindingSource dane, bool pojedynczaUmowa, IWin32Window oknoRodzica)
        {
            // Ustalenie uprawnień i błąd jeżeli nie ma zgody
            Uprawnienia uprawnienia = cntrlKPZATR.UprawnieniaOperatora;
            // Printing requires the KP/ZATR/BADANIA/DRUK right.
            if (!uprawnienia.CzyUprawniony("KP", "ZATR", "BADANIA", "DRUK"))
            { throw new BrakUprawnienException(); }

            // Fixed report title.
            string tytul = "Zatrudnienie. Okresy ubezpieczeń";
            
            // Trim removes the trailing space left when Imie2 is empty.
            string nazwapracownika = string.Format("{0} {1} {2}", wybranaosobaXKOP.Nazwisko, wybranaosobaXKOP.Imie1, wybranaosobaXKOP.Imie2).Trim();
            // The person's name becomes the base of the subtitle.
            string podtytul = "Pracownik: " + nazwapracownika;
            
            // Stays null in single-contract mode, so the printout then has no legend.
            string legenda = null;

            // Single contract: the subtitle names the contract and its start date. The end date
            // comes from the termination date, otherwise from the planned end, and is left out
            // when both equal DataZerowa.
            if (pojedynczaUmowa)
            {
                KPKUPiC umowa = cntrlKPZATR.WybranaUmowa;
                // The contract name is read from the contract dictionary by type and code.
                string dotyczyUmowa = Infra.KP.Slowniki.KPSlUmowy.DajNazwe(umowa.typUmowy, umowa.kodUmowy);
                DateTime? dataDo = null;
                if (umowa.dataZakoncz != XKPConst.DataZerowa)
                {
                    dataDo = umowa.dataZakoncz;
                }
                else if (umowa.dataUmowyDo != XKPConst.DataZerowa)
                {
                    dataDo = umowa.dataUmowyDo;
                }
                string doUmowy = string.Format("Dotyczy umowy: {0} od dnia {1}", dotyczyUmowa, umowa.dataUmowyOd.ToShortDateString());
                if (dataDo.HasValue)
                {
                    // Added only when a real end date was found.
                    doUmowy += " do dnia " + dataDo.Value.ToShortDateString();
                }

                // The contract line goes on a new line under the person's name.
                podtytul = podtytul + System.Environment.NewLine + doUmowy;
            }
            else
            {
                // wszystkie umowy
                legenda = "Legenda: " + System.Environment.NewLine;
                // All contracts: the legend lists each contract number once, in order of its first
                // appearance in the bound list, so grid filtering and sorting decide what appears.
                Dictionary<string, bool> umowy = new Dictionary<string, bool>();
                foreach (DataRowView dane_v in dane.List)
                {
                    // Each list item must wrap a period row of the typed dataset, because of the
                    // cast.
                    KPZATRDataSet.KPKUPiCUZUSRow row = (KPZATRDataSet.KPKUPiCUZUSRow)dane_v.Row;
                    if (!umowy.ContainsKey(row.NrUmowy))
                    {
                        // The dictionary only tracks numbers already listed, so no contract
                        // appears twice in the legend.
                        umowy.Add(row.NrUmowy, true);
                        legenda += string.Format("Nr umowy {0}: {1}{2}", row.NrUmowy, row.CustomDaneUmowy, System.Environment.NewLine);
                    }
                }
            }


            // The printout takes its columns from the grid and its rows from the binding source.
            Infra.Formy.DrukowanieGrida dr = new Infra.Formy.DrukowanieGrida(grid, dane);
            dr.Tytul = tytul;
            dr.Podtytul = podtytul;
           
            // The company short name is printed only when a default company feature record exists.
            Infra.XInfra.XFirmaCechy dzialFirmy = Infra.XInfra.DaneFirmy.CntrlDaneFirmy.DajDomyslneXFirmaCechy();
            dr.NazwaFirmy = dzialFirmy != null ? dzialFirmy.naSkrFirmy : null;

            // Null in single-contract mode.
            dr.Legenda = legenda;

            // Shows a print preview rather than printing straight away.
            dr.PokazPodgladWydruku(oknoRodzica);

        }

      
        

        /// <summary>
        /// osiwadczenia
        /// </summary>
        /// <param name="syslow"></param>
        /// <param name="nrewid"></param>


        #region oswiadczenia
      


        public void KPKOP_OswiadczZus(string syslow, int nrewid, IWin32Window oknoRodzica)
        {
            // The year offered first is the earliest stored declaration year. Below 1900, for
            // example when none is stored, the previous calendar year is used.
            int parRok = KPKOPOswiadczRok.DajMinRok();
            // Calendar year minus one is the fallback starting year.
            if (parRok < 1900) parRok = System.DateTime.Now.Year - 1;

            // The year dialog starts from parRok.
            FrmKPKOP_OSW_wczytajRok oknoRok = new FrmKPKOP_OSW_wczytajRok();
            oknoRok.rokPoczatkowy = parRok;
            // The user picks the year in this dialog.
            System.Windows.Forms.DialogResult retRok = oknoRok.WczytajRok(oknoRodzica);

            // The declarations are opened only when the year dialog returns OK.
            if (retRok == System.Windows.Forms.DialogResult.OK)
            {
                // Opens the declarations of the selected person for the chosen year with the kind
                // code '2'.
                this.KPKOP_OSW_View(oknoRok.retRok, wybranaosobaXKOP.NrEwid, '2', oknoRodzica);
            }
        }

        private void KPKOP_OSW_View(int parRok, int parNrEwid, char parKogoDotyczy, IWin32Window oknoRodzica)
        {
            KPKOPOswiadczRok OSWRok;

                #region obsluga okna OSW

                // The period containing the chosen year's first day counts as open unless its
                // "NKP" module status is "Z". No year or no period found also counts as open.
                XInfra.XOkresy xOkres = null;
                bool okresOtwarty = true;
                if (parRok > 0)
                    xOkres = XInfra.XOkresy.DajOkresDlaDaty(XInfra.XKP.XKPConst.DataBOY(parRok), true);
                // Without a period, okresOtwarty stays true.
                if (xOkres != null)
                {
                    XInfra.XOkresyModuly xOkresM = XInfra.XOkresyModuly.DajOkres(xOkres.okresO, "NKP");
                    // Only the "NKP" module status decides whether the period is closed.
                    if (xOkresM != null) okresOtwarty = xOkresM.status != "Z";
                }

                // A fresh dataset is built for the dialog.
                OswiadczeniaDataSet dtsOSW = new OswiadczeniaDataSet();
                // The dialog's table is emptied before rows are added.
                dtsOSW.KPKOPOswiadczRok.Clear();

                // Dictionary entries for this kind are the source of the rows to create below.
                DataTable dtOpisOSW = KPSlOswiadczenia.DajTabele(parKogoDotyczy);
                // Missing rows are created for every dictionary entry, except for kind '3' or a
                // closed period. For kind '2', declaration 1 starts with text "0".
                if (parKogoDotyczy != '3' && okresOtwarty)
                {
                    // force generation of missing rows
                    foreach (DataRow drOPISOSW in dtOpisOSW.Rows)
                    {
                        KPSlOswiadczenia dsOSWOPIS = KPSlOswiadczenia.DataRow2KPSlOswiadczenia(drOPISOSW);

                        // A row is created only when the person has no entry for that declaration
                        // number in the year.
                        if (!KPKOPOswiadczRok.CzyIstnieje(parNrEwid, parKogoDotyczy, parRok, (int)dsOSWOPIS.nrOswiadczenia))
                        {
                            // New rows start at the first day of the year with the dictionary's
                            // format and empty values.
                            OSWRok = new KPKOPOswiadczRok(parNrEwid, (char)parKogoDotyczy, parRok, (int)dsOSWOPIS.nrOswiadczenia,
                                XInfra.XKP.XKPConst.DataBOY(parRok), (char)dsOSWOPIS.formatInf,
                                "", 0, false, "", DateTime.Now);
                            // Only declaration 1 of kind '2' gets a starting text.
                            if (parKogoDotyczy == '2' && dsOSWOPIS.nrOswiadczenia == 1) OSWRok.tekst = "0";
                            OSWRok.Dopisz();
                        }
                    }
                }
                // Rows are read back from storage, including those just created.
                DataTable dtSW = KPKOPOswiadczRok.DajTabele(parNrEwid, parKogoDotyczy, parRok);

                // Buffer with three extra columns: value list, description and working value. The
                // dialog table needs the source columns in the same order followed by these three.
                // It is reused for each row because Rows.Add copies the values.
                object[] newRow = new object[dtSW.Columns.Count + 3];
                foreach (DataRow dr in dtSW.Rows)
                {
                    for (int i = 0; i < dtSW.Columns.Count; i++)
                    {
                        // Source columns are copied by position, not by name.
                        newRow[i] = dr[i];
                    }

                    // Every stored row needs a matching dictionary entry, since its fields are
                    // read without a null check.
                    KPSlOswiadczenia dsOSWOPIS = KPSlOswiadczenia.DajObiekt(parKogoDotyczy, int.Parse(dr["NrOswiadczenia"].ToString()));
                    newRow[dtSW.Columns.Count] = dsOSWOPIS.listaWartosci;
                    newRow[dtSW.Columns.Count + 1] = dsOSWOPIS.opis;
                    // The working value is WartBit for format 'L' and Tekst for every other
                    // format.
                    newRow[dtSW.Columns.Count + 2] = (char?)dsOSWOPIS.formatInf == 'L' ? dr["WartBit"].ToString() : dr["Tekst"].ToString();

                    // A new row is added to the dialog table from the buffer's values.
                    dtsOSW.KPKOPOswiadczRok.Rows.Add(newRow);

                }

                // The dialog gets the data and the period, and is told whether that period is
                // open.
                FrmKPKOP_OSW_View xfrm = new FrmKPKOP_OSW_View();
                xfrm.DataSetOsw = dtsOSW;
                xfrm.okresO = xOkres;
                xfrm.okresOtwarty = okresOtwarty;
                // After OK every row is written back, not only the changed ones.
                if (xfrm.PokazOkno((char)parKogoDotyczy, parRok, oknoRodzica) == DialogResult.OK)
                {
                    // zapamietaj zmiany
                    foreach (DataRow dr in xfrm.DataSetOsw.KPKOPOswiadczRok.Rows)
                    {
                        // The row is converted back to the entity before its value is set from
                        // WartoscRob.
                        OSWRok = KPKOPOswiadczRok.DataRow2KPKOPOswiadczRok(dr);
                        // Any error while saving one declaration is reported, and the remaining
                        // rows are still saved.
                        try
                        {
                            // The working value is stored according to the row's format. Other
                            // formats keep the values loaded from the row.
                            switch ((char)OSWRok.formatInf)
                            {

                                case 'L':
                                    // 'L' is true only for the text "TRUE" in any letter case.
                                    OSWRok.wartBit = dr["WartoscRob"].ToString().ToUpper() == "TRUE" ? true : false;
                                    break;

                                case 'C':
                                    // 'C' keeps the first character, or a space when the value is
                                    // empty.
                                    OSWRok.tekst = (dr["WartoscRob"].ToString() + " ").Substring(0, 1);
                                    break;
                                case 'N':
                                    decimal wartost = 0;
                                    // 'N' is parsed with the current culture; unparsable text
                                    // leaves the loaded number.
                                    if (decimal.TryParse(dr["WartoscRob"].ToString(), out wartost))
                                        OSWRok.wartLiczba = wartost;
                                    break;

                            }

                            // The entity is updated whatever its format.
                            OSWRok.Modyfikuj();

                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Błąd zapisu oświadczenia: " + ex.Message);
                        }
                    }
                }

                #endregion

            // Returns after the dialog closes, whether or not anything was saved.
            return;
        }
        #endregion

        #region Absencje
        internal DSAbsencje KPAbsenc_F5(string kodAbs)
        {
            // The selected contract's type is converted to the enum, and the contract is
            // identified by person number, type and contract number.
            TypUmowyEnum _wybrUmowa = KPEnumParser.DajTypUmowy(cntrlKPZATR.WybranaUmowa.typUmowy.ToString());
            UmowaIdentyfikator umowa = new UmowaIdentyfikator(cntrlKPZATR.WybranaUmowa.nrEwid, _wybrUmowa, cntrlKPZATR.WybranaUmowa.nrUmowy);
            DateTime _wybrUmowaDataOd = cntrlKPZATR.WybranaUmowa.dataUmowyOd;
            // Dates before 1753, such as an unset start, are widened to DataMinimalna, so the
            // search has no lower bound.
            if (_wybrUmowaDataOd.Year < 1753) _wybrUmowaDataOd = XKPConst.DataMinimalna;
            DateTime _wybrUmowaDataDo = cntrlKPZATR.WybranaUmowa.dataUmowyDo;
            // An unset end date is likewise widened to DataMaksymalna.
            if (_wybrUmowaDataDo.Year < 1753) _wybrUmowaDataDo = XKPConst.DataMaksymalna;

            // Absences of the given code inside the widened contract range.
            KPAbsenc[] xAbs = cntrlAbsenc.DajAbsencjeWOkresie(kodAbs, umowa, _wybrUmowaDataOd, _wybrUmowaDataDo, false);
            // The found absences are packed into the dataset the selection form displays.
            DSAbsencje dsAbs = cntrlAbsenc.DajDSKPAbsencje(xAbs);

            return dsAbs;
        }

        /// <summary>
        /// Shows the absences found for the code and returns the one the user picked. The result is
        /// null on cancel.
        /// </summary>
        internal KPAbsenc KPAbsenc_F5(string kodAbs, bool wyswietlOkno, IWin32Window oknoRodzica)
        {
            KPAbsenc ostKPAbsenc = null;
            // Reuses the first overload for the same contract range.
            DSAbsencje dsAbs = KPAbsenc_F5(kodAbs);

            // No dialog opens when the first overload returns no dataset.
            if (dsAbs != null)
            {
                FrmWyborOkresowAbsencji frmAbs = new FrmWyborOkresowAbsencji(dsAbs);
                // Reading DialogResult afterwards suggests Wyswielt blocks until the form closes.
                frmAbs.Wyswielt(oknoRodzica);
                if (frmAbs.DialogResult == DialogResult.OK)
                {
                    // The chosen absence is taken from the form only after OK.
                    ostKPAbsenc = frmAbs.kpabsenc;
                }
            }

            // Null when no dataset came back or the form was not confirmed.
            return ostKPAbsenc;
        }
        #endregion

        #region metody do zakladki ZUS_OKUB
        /// <summary>
        /// Builds the contribution table for the period dialog from the dictionary for the code,
        /// status and start date. It returns null for a start before 1900.
        /// </summary>
        internal DataTable TabelaKpSlSklZUS(string kodUbZus, KPKUPiC wybrUmowa, DateTime okresOd, char statusUb)
        {
            if (okresOd.Year < 1900) return null;
            // The dictionary rows supply the contribution types and their default flags.
            DataTable tabelaKompl = Infra.KP.Slowniki.KPSlSklZUS.DajTabele(kodUbZus, statusUb, okresOd);

            // Dictionary rows are processed only when a table came back.
            if (tabelaKompl != null)
            {
                foreach (DataRow dr in tabelaKompl.Rows)
                {
                    // The lookup uses the contract, insurance code, start date and contribution
                    // type.
                    KPKUPiCSklZUS ent = KPKUPiCSklZUS.DajObiekt(wybrUmowa.nrEwid, wybrUmowa.typUmowy, wybrUmowa.nrUmowy, kodUbZus, okresOd, dr["TypSkladki"].ToString());
                    // A stored entry for the period overrides the dictionary flags and marks the
                    // row with zmiana = true, which KPZUS_OKUB_Zmien uses to pick rows to save.
                    if (ent != null)
                    {
                        dr["obowUbezp"] = ent.obowUbezp;
                        dr["obowPlatnik"] = ent.obowPlatnik;
                        dr["zmiana"] = true;
                    }
                    // Letters O, D and N get readable descriptions. Any other letter leaves the
                    // description as the dictionary gave it, and the save code later reads that
                    // description's first character back.
                    switch (dr["obowPlatnik"].ToString())
                    {
                        case "O":
                            dr["obowPlatnikOpis"] = "Obowiązkowe";
                            break;
                        case "D":
                            dr["obowPlatnikOpis"] = "Dobrowolne";
                            break;
                        case "N":
                            dr["obowPlatnikOpis"] = "Nie";
                            break;
                        default:
                            break;
                    }
                    // The insured-person flag is decoded with the same letters as the payer flag.
                    switch (dr["obowUbezp"].ToString())
                    {
                        case "O":
                            dr["obowUbezpOpis"] = "Obowiązkowe";
                            break;
                        case "D":
                            dr["obowUbezpOpis"] = "Dobrowolne";
                            break;
                        case "N":
                            dr["obowUbezpOpis"] = "Nie";
                            break;
                        default:
                            break;
                    }
                }
            }

            // Returns null when the dictionary gave no table.
            return tabelaKompl;
        }

        #endregion
    }
}
