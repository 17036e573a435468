/*
 * Dialog that adds or edits one pay component of a contract, held in a KPKUPlace object; the
 * component's value is either typed in directly or derived as a base amount times a multiplier
 * taken from another component of the same contract. A caller opens it through
 * OtworzOknoDopisywanie or OtworzOknoModyfikacja. These take the controller's dataset, rebuild a
 * local copy of the contract's components plus a placeholder "no base" row that feeds the base
 * combo, load the record into the controls and show the window modally. Event handlers keep the
 * mode, base amount, multiplier, percent and value in step, and the chosen component's limit table
 * may fix the base amount. OK validates, writes the controls back into the same KPKUPlace object
 * and passes it to the dataset's AktualizujRekord; Cancel only closes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.Formy;
using Infra.Standardy;
using Infra.KP.Kadry.KPZATR;
using Infra.KP.Dziedzinowa;
using C1.Win.C1Input;
using C1.Win.C1Report;

namespace Infra.KP.Kadry.KPZATR
{
    /// <summary>
    /// Modal form; one instance edits one KPKUPlace object handed in by an Otworz... method and
    /// writes its changes straight back into that object.
    /// </summary>
    public class KPZATR_ANGAZ_SKLADNIK : System.Windows.Forms.Form
    {
        #region definicje

        #region Kontrolki

        private System.Windows.Forms.GroupBox groupSkladnikWynagr;
        private System.Windows.Forms.GroupBox groupSkladnikBazowy;
        private Infra.Formy.InfraFormExtender infraFormExtender;
        private System.Windows.Forms.Button buttonAnuluj;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label labelSkladnikUmowy;
        private Infra.Formy.ProstySlownikKontrolka skladnikumowyProstySlownik;
        private System.Windows.Forms.Label labelKategoria;
        private Infra.Formy.InfraDateEdit datawaznosciDate;
        private System.Windows.Forms.Label labelDataWaznosci;
        private System.Windows.Forms.Label labelWielkoscBazowa;
        private System.Windows.Forms.Label labelSkladnikBazowy;
        private System.Windows.Forms.Label labelMnoznik;
        private Infra.Formy.InfraCombo skladnikbazowyCombo;
        private System.Windows.Forms.GroupBox groupWartoscSkladnWynagr;
        private System.Windows.Forms.BindingSource bindingSourceROBKPKUPLACE;
        private System.Windows.Forms.TextBox walutabazowaText;
        private System.Windows.Forms.TextBox walutawartoscText;
        private C1.Win.C1Input.C1NumericEdit wielkoscbazowaNumeric;
        private C1.Win.C1Input.C1NumericEdit mnoznikNumeric;
        private C1.Win.C1Input.C1NumericEdit wartoscNumeric;
        private System.Windows.Forms.Label labelDziesietnie;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private C1.Win.C1Input.C1NumericEdit nudProcent;
        /// <summary>
        /// Receives the monthly limit rows when the chosen component's limit table is split into
        /// categories.
        /// </summary>
        private DSKategorie ds;
        private Infra.Formy.InfraTextBox kategoriaText;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.ComponentModel.IContainer components = null;

        #endregion

        // tryb pracy okna
        private TrybPracyDopiszModyfikujEnum trybPracyOkna = TrybPracyDopiszModyfikujEnum.Dopisz;
        /// <summary>
        /// The two ways the component value is obtained: typed into wartoscNumeric, or computed as
        /// base amount times multiplier.
        /// </summary>
        private enum SposobOkresleniaWartosci { EdycjaPolaWartosc, WgSkladnikaBazowego };
        /// <summary>
        /// Current mode; it drives which value fields BlokowanePolaWartosci enables and whether
        /// wielkoscbazowamnoznik_ValueChanged recomputes the value.
        /// </summary>
        private SposobOkresleniaWartosci sposobokreslWartosciSklWynagr = SposobOkresleniaWartosci.EdycjaPolaWartosc;
        /// <summary>
        /// True when the selected base row has a nonzero Wartosc; BlokowanePolaWartosci then keeps
        /// the base amount read-only.
        /// </summary>
        private bool wartoscbazowaKPKUPLACE = false;
        #region Zmienne Prywatne

        // kontrolki wewnętrzne
        private CtrlXSlSkPl ctrlXSlSkPl = null;

        // dane wywołujące i dane wejściowe
        private Infra.KP.Dziedzinowa.KPKUPlace retKPKUPlace = null;
        /// <summary>
        /// Set by OtworzOknoDoEdycji; supplies the permissions, base date and owner window used by
        /// the lookup and by ShowDialog.
        /// </summary>
        private IOknoWywolujace refIOknoWywolujace = null;
        private KPZATRUPANEKSDataSet refdataset = null;
        private CtrlKPZATR_UP_ANEKS refctrl = null;
        /// <summary>
        /// Local copy of the contract's components that the base combo binds to; it carries an
        /// extra computed display column and the placeholder row, so the dataset's own table is
        /// left untouched.
        /// </summary>
        private KPZATRUPANEKSDataSet.ROBKPKUPlaceDataTable kopiaROBKPKUPlace = new KPZATRUPANEKSDataSet.ROBKPKUPlaceDataTable();
        /// <summary>
        /// Placeholder row created by inicjowanieROB; handlers compare the combo's value with its
        /// KodSkladn to detect "no base selected", so it must exist before those handlers see a
        /// non-null selection.
        /// </summary>
        private KPZATRUPANEKSDataSet.ROBKPKUPlaceRow pustyskladnikbazowy = null;


        #endregion
        /// <summary>
        /// Whether the category text must parse as an integer; set per component in
        /// skladnikumowyProstySlownik_Validated.
        /// </summary>
        private bool liczby = true;
        /// <summary>
        /// True while a monthly limit has filled the base amount; it stops
        /// skladnikbazowyCombo_SelectedIndexChanged from zeroing and disabling the base fields.
        /// </summary>
        private bool limity = false;

        #endregion

        #region Konstruktor

        public KPZATR_ANGAZ_SKLADNIK()
        {
            InitializeComponent();
            AcceptButton = buttonOK;

            // Computed column that joins code and description for the combo text, e.g. KodSkladn
            // "A1" and _SymbolOpis "Opis" give "A1 Opis".
            DataColumn dcBazowySymbolOpis = kopiaROBKPKUPlace.Columns.Add("_BazowySymbolOpis", "".GetType(), "KodSkladn+' '+_SymbolOpis");


            InitDataBindings();

            // ustawienia okna
            ShowInTaskbar = false;

            // The chained assignment sets the control's format type and both its display and edit
            // format types to CustomFormat in one statement.
            wielkoscbazowaNumeric.FormatType = wielkoscbazowaNumeric.DisplayFormat.FormatType = wielkoscbazowaNumeric.EditFormat.FormatType = FormatTypeEnum.CustomFormat;
            mnoznikNumeric.FormatType = mnoznikNumeric.DisplayFormat.FormatType = mnoznikNumeric.EditFormat.FormatType = FormatTypeEnum.CustomFormat;

            // inicjowanie skladnika bazowego
            skladnikbazowyCombo.DataSource = bindingSourceROBKPKUPLACE;
            skladnikbazowyCombo.DisplayMember = dcBazowySymbolOpis.ColumnName;
            // The copy table has the same schema as the dataset's table, so its column name also
            // fits the combo bound to the copy.
            skladnikbazowyCombo.ValueMember = refdataset.ROBKPKUPlace.KodSkladnColumn.ColumnName;

            // zdarzenia okna
            skladnikbazowyCombo.SelectedIndexChanged += new EventHandler(skladnikbazowyCombo_SelectedIndexChanged);
            // Refreshes the base currency once a selection is committed, while
            // SelectedIndexChanged recalculates the amounts.
            skladnikbazowyCombo.Validated += new EventHandler(skladnikbazowyCombo_Validated);


            skladnikumowyProstySlownik.Wymagane = true;
            skladnikumowyProstySlownik.OnSzukajClick += new Szukaj(skladnikXSlSkPlProstySlownik_OnSzukajClick);
            skladnikumowyProstySlownik.Validated += new System.EventHandler(this.skladnikumowyProstySlownik_Validated);

            groupSkladnikWynagr.Leave += new EventHandler(groupSkladnikWynagr_Leave);
            groupSkladnikBazowy.Enter += new EventHandler(groupSkladnikBazowy_Enter);
            groupSkladnikBazowy.Leave += new EventHandler(groupSkladnikBazowy_Leave);
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonAnuluj.Click += new EventHandler(buttonAnuluj_Click);

            InfraFormExtender.DodajDoListy(skladnikumowyProstySlownik, this);
            wielkoscbazowaNumeric.ValueChanged += new EventHandler(wielkoscbazowamnoznik_ValueChanged);
            // The multiplier raises ValueChanged on every change so the value follows while
            // typing; the base amount keeps the control's default behaviour.
            mnoznikNumeric.ValueChangedBehavior = ValueChangedBehaviorEnum.FireOnAnyChange;
            mnoznikNumeric.ValueChanged += new EventHandler(wielkoscbazowamnoznik_ValueChanged);
            infraFormExtender.ExtendForm();

        }

        #endregion

        private void InitDataBindings()
        {
            // Gives the constructor a dataset to read schema from; both Otworz... methods replace
            // it with the controller's dataset before the window is used.
            if (refdataset == null)
                refdataset = new KPZATRUPANEKSDataSet();
            bindingSourceROBKPKUPLACE.DataSource = kopiaROBKPKUPlace;
            bindingSourceROBKPKUPLACE.DataMember = "";

        }


        private void InitFilterROBKPKUPLACE()
        {
            // With no component chosen the filter "1=0" hides every base row; otherwise the chosen
            // component is excluded so it cannot be its own base. Single quotes are doubled for
            // the filter syntax, e.g. code O'X gives KodSkladn<>'O''X'.
            if (skladnikumowyProstySlownik.Wartosc == null)
                bindingSourceROBKPKUPLACE.Filter = "1=0";
            else
                bindingSourceROBKPKUPLACE.Filter = "KodSkladn<>'" + (((Infra.XInfra.XSlSkPl)skladnikumowyProstySlownik.Wartosc).kodSkl ?? "").Replace("'", "''") + "'";

            return;

        }

        #region Obsluga Zdarzen

        /// <summary>
        /// Shows the currency of the selected base component from the XSlSkPl dictionary rows; an
        /// unknown code leaves the previous text in place.
        /// </summary>
        private void skladnikbazowyCombo_Validated(object sender, EventArgs e)
        {
            string kodSkladniaBazowego = "";
            if (skladnikbazowyCombo.SelectedValue != null)
                kodSkladniaBazowego = skladnikbazowyCombo.SelectedValue.ToString();
            KPZATRUPANEKSDataSet.XSlSkPlRow rowSkladnikUmowy = refdataset.XSlSkPl.FindByKodSkl(kodSkladniaBazowego);
            if (rowSkladnikUmowy != null)
                walutabazowaText.Text = rowSkladnikUmowy.SyWaluty;
        }

        /// <summary>
        /// After a contract component is chosen, decides whether its category must be numeric and
        /// whether a monthly limit table supplies the base amount, then shows the component's
        /// currency.
        /// </summary>
        private void skladnikumowyProstySlownik_Validated(object sender, System.EventArgs e)
        {


            Infra.XInfra.XSlSkPl xslskpl = skladnikumowyProstySlownik.Wartosc as Infra.XInfra.XSlSkPl;



            // Reset so that any path below that does not set it leaves the category treated as
            // numeric.
            liczby = true;



            try
            {
                if (xslskpl.typSkPl == "U")
                {
                    // Only components of type "U" with a positive table number use limits; a table
                    // number below 200 allows non-numeric categories, e.g. 150 gives liczby false
                    // and 250 gives true.
                    if (xslskpl.nrTablicyKP > 0)
                    {
                        if (xslskpl.nrTablicyKP < 200)
                        {
                            liczby = false;
                        }
                        else
                        {
                            liczby = true;
                        }

                        Infra.XInfra.XKPSlowniki.KPLimityNaglowki kpln = Infra.XInfra.XKPSlowniki.KPLimityNaglowki.DajObiekt(xslskpl.nrTablicyKP);
                        // Category-split tables reload all their limit rows for the contract's
                        // change date into ds; limity is then left as it was.
                        if (kpln.czyKategorie.Value)
                        {
                            ds.KPLimityMc.Clear();
                            Infra.XInfra.XKPSlowniki.KPLimityMc.DajWszystkoDlaTabeliIDaty(xslskpl.nrTablicyKP, retKPKUPlace.dataZmiany.Value, ds);
                        }
                        else
                        {
                            // Without categories, a single limit row for the change date fixes the
                            // base amount at its minMc value as read-only, with multiplier 1 and
                            // percent 100, so the value starts equal to that minimum.
                            Infra.XInfra.XKPSlowniki.KPLimityMc kplm = Infra.XInfra.XKPSlowniki.KPLimityMc.DajObiekt(xslskpl.nrTablicyKP, retKPKUPlace.dataZmiany.Value);

                            if (kplm != null)
                            {
                                wielkoscbazowaNumeric.Enabled = true;
                                wielkoscbazowaNumeric.ReadOnly = true;
                                wielkoscbazowaNumeric.Value = kplm.minMc;

                                limity = true;

                                mnoznikNumeric.Value = 1;
                                mnoznikNumeric.ReadOnly = false;
                                mnoznikNumeric.Enabled = true;

                                nudProcent.Value = 100;
                                nudProcent.ReadOnly = false;
                                nudProcent.Enabled = true;

                            }
                            else
                            {
                                limity = false;
                                
                            }
                        }

                    }
                    else
                    {
                        liczby = true;
                        limity = false;
                    }
                }
                else
                {
                    limity = false;
                }


            }
            catch
            {
                // Any exception drops the limit mode; this also covers a null selection, where
                // reading typSkPl throws and liczby stays true.
                limity = false;
            }



            // wypisanie waluty składnika umowy
            if (xslskpl == null)
                walutawartoscText.Text = "";
            else
                walutawartoscText.Text = xslskpl.syWaluty;



        }



        /// <summary>
        /// Switches between manual and base-derived value when the base combo changes, and
        /// recalculates the base amount and value from the selected base row.
        /// </summary>
        private void skladnikbazowyCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            KPZATRUPANEKSDataSet.ROBKPKUPlaceRow rowSkladnikBazowy = null;
            decimal procent = new decimal(0);

            // No selection or the placeholder row means manual entry; a real code is looked up in
            // the dataset under the edited record's employee, contract type, contract number and
            // change date.
            if (skladnikbazowyCombo.SelectedValue == null || skladnikbazowyCombo.SelectedValue.ToString() == pustyskladnikbazowy.KodSkladn)
            {
                sposobokreslWartosciSklWynagr = SposobOkresleniaWartosci.EdycjaPolaWartosc;
            }
            else
            {
                rowSkladnikBazowy = refdataset.ROBKPKUPlace.FindByNrEwidTypUmowyNrUmowyDataZmianyKodSkladn(retKPKUPlace.nrEwid.Value, retKPKUPlace.typUmowy.ToString(), retKPKUPlace.nrUmowy, retKPKUPlace.dataZmiany.Value, skladnikbazowyCombo.SelectedValue.ToString());
                sposobokreslWartosciSklWynagr = SposobOkresleniaWartosci.WgSkladnikaBazowego;



            }

            // A base code with no matching row, or manual mode, zeroes and disables the base
            // fields unless a monthly limit has already filled them.
            if (rowSkladnikBazowy == null)
            {
                if (!limity)
                {

                    wielkoscbazowaNumeric.Value = 0;
                    wielkoscbazowaNumeric.Enabled = false;

                    mnoznikNumeric.Value = 0;
                    mnoznikNumeric.Enabled = false;

                    nudProcent.Value = 0;
                    nudProcent.Enabled = false;

                }
                                
            }
            else
            {
                wielkoscbazowaNumeric.Value = rowSkladnikBazowy.Wartosc;
                
                
                // A base row with zero value leaves its amount editable in BlokowanePolaWartosci;
                // a nonzero value locks it.
                if (rowSkladnikBazowy.Wartosc == 0)
                    wartoscbazowaKPKUPLACE = false;
                else
                {
                    
                    wartoscbazowaKPKUPLACE = true;
                }

                try
                {
                    // PadLeft(1,'0') turns empty multiplier text into "0"; text that does not
                    // parse leaves procent at 0, so the value becomes 0.
                    procent = Convert.ToDecimal(mnoznikNumeric.Text.PadLeft(1, '0'));
                }
                catch { }




                // E.g. multiplier 1.5 and base row value 4000 give 6000.
                wartoscNumeric.Value = procent * rowSkladnikBazowy.Wartosc;

            }

            // Runs in both branches so the fields' enabled and read-only state always matches the
            // mode just chosen.
            BlokowanePolaWartosci(sposobokreslWartosciSklWynagr);


        }


        /// <summary>
        /// Reapplies the base filter when focus leaves the first group, so a newly chosen component
        /// drops out of the base list.
        /// </summary>
        private void groupSkladnikWynagr_Leave(object sender, EventArgs e)
        {
            InitFilterROBKPKUPLACE();

         
        }

        /// <summary>
        /// Add mode only rejects a component code that already has a row for the same employee,
        /// contract and change date; modify mode does no lookup and always passes.
        /// </summary>
        private void skladnikumowyProstySlownik_CustomValidation(object sender, CustomValidationEventArgs e)
        {
            e.ErrorMessage = "";
            e.CriticalError = false;
            KPZATRUPANEKSDataSet.ROBKPKUPlaceRow rowSkladnikBazowy = null;


            
            if (trybPracyOkna == TrybPracyDopiszModyfikujEnum.Dopisz)
                rowSkladnikBazowy = refdataset.ROBKPKUPlace.FindByNrEwidTypUmowyNrUmowyDataZmianyKodSkladn(retKPKUPlace.nrEwid.Value, retKPKUPlace.typUmowy.ToString(), retKPKUPlace.nrUmowy, retKPKUPlace.dataZmiany.Value,skladnikumowyProstySlownik.Text);

            // CriticalError makes the form's validation fail, so OK does not save the duplicate.
            if (rowSkladnikBazowy != null)
            {
                e.ErrorMessage = "Składnik występuje w opisie wynagrodzenia z datą zmiany " + retKPKUPlace.dataZmiany.Value.ToShortDateString();
                e.CriticalError = true;
            }
            


        }

        private void groupSkladnikBazowy_Enter(object sender, EventArgs e)
        {

        }

        private void groupSkladnikBazowy_Leave(object sender, EventArgs e)
        {

        }

        private void wielkoscbazowamnoznik_ValueChanged(object sender, EventArgs e)
        {
            // Recomputes the value only in base mode with a real base selected, e.g. base 3000
            // times multiplier 0.5 gives 1500; values that do not parse as decimals leave the
            // value unchanged.
            if (sposobokreslWartosciSklWynagr == SposobOkresleniaWartosci.WgSkladnikaBazowego && skladnikbazowyCombo.SelectedValue != null && skladnikbazowyCombo.SelectedValue.ToString() != pustyskladnikbazowy.KodSkladn)
            {
                try
                {
                    wartoscNumeric.Value = decimal.Parse(wielkoscbazowaNumeric.Value.ToString()) * decimal.Parse(mnoznikNumeric.Value.ToString());
                }
                catch { }

            }

        }

        private void skladnikXSlSkPlProstySlownik_OnSzukajClick(object sender, EventArgs args)
        {
            // The dictionary controller is fetched once and reused; its modification event is
            // subscribed only when it is created, so the handler is attached a single time.
            if (ctrlXSlSkPl == null)
            {
                ctrlXSlSkPl = CtrlXSlSkPl.DajUchwyt(refIOknoWywolujace.Uprawnienia);
                if (ctrlXSlSkPl != null)
                    ctrlXSlSkPl.ModyfikacjaSlownika += new CtrlXSlSkPl.ModyfikacjaSlownikaHandler(ctrlXSlSkPl_ModyfikacjaSlownika);
            }

            if (ctrlXSlSkPl == null)
                return;

            // wybranie okresu obrachunkowego
            OkresObrachKP okres = ctrlXSlSkPl.OkresyObrachKP.WybierzOkresObrachNaDzien(refIOknoWywolujace.DataBazowa);

            // brak okresu obrachunkowego na dzień bazowy
            if (okres == null)
            {
                // No settlement period covers the caller's base date, so the lookup cannot be
                // opened.
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP017(refIOknoWywolujace.DataBazowa));
                return;
            }

            // Opens the component lookup for that period, limited to contract components, with
            // this form as owner; a null result means nothing was chosen.
            XSlSkPl slskpl = ctrlXSlSkPl.WywolanieSlSkPlPomocZPelnaObsluga(okres.IdOkresO, TypySkladnikowPlac.SlownikS.Umowa, null, this);

            // The sender decides which control receives the chosen component: the base combo gets
            // its code, the component field the whole object.
            if (slskpl == null)
                return;

            // ustawienie kodu skladnika dla skladnikumowyProstySlownik
            if (sender.Equals(skladnikbazowyCombo))
                skladnikbazowyCombo.SelectedValue = slskpl.kodSkl;
            else if (sender.Equals(skladnikumowyProstySlownik))
                skladnikumowyProstySlownik.Wartosc = slskpl;                                                
            

        }

        /// <summary>
        /// After the dictionary is edited, reloads the controller's dictionary data and rebuilds
        /// the local copy so the combo shows current rows.
        /// </summary>
        private void ctrlXSlSkPl_ModyfikacjaSlownika()
        {
            refctrl.WczytanieDanychSlownikiDataSet();
            kopiaROBKPKUPlace.Clear();
            inicjowanieROB();
        }



        private void buttonAnuluj_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Stops on the first failed validation and leaves the dialog open with the entered
            // data.
            if (!InfraFormExtender.Validate(this))
                return;

            // Controls must be copied into retKPKUPlace before the dataset update, which receives
            // that same object.
            ZapamietanieDanych();

            refdataset.ROBKPKUPlace.AktualizujRekord(retKPKUPlace);
            Close();

        }

        #endregion

        #region Metody i Funkcje

        #region Otwieranie Okna

        /// <summary>
        /// Add entry point; the dataset comes from the controller before anything else because
        /// every lookup in the form reads refdataset.
        /// </summary>
        public void OtworzOknoDopisywanie(IOknoWywolujace oknowywolujace, CtrlKPZATR_UP_ANEKS refctrl, Infra.KP.Dziedzinowa.KPKUPlace kpkuplace)
        {
            this.refctrl = refctrl;
            refdataset = this.refctrl.ZATRANEKSDataSet;
            trybPracyOkna = TrybPracyDopiszModyfikujEnum.Dopisz;

            retKPKUPlace = kpkuplace;

            // With no record nothing is shown; XKP021 is called for the object name and the method
            // returns without opening the window.
            if (kpkuplace == null)
                KomunikatyXINFRA.XKP.XKP021(XKPNazwyObiektow.KPKUPlace);
            else
                OtworzOknoDoEdycji(oknowywolujace);
        }

        /// <summary>
        /// Modify entry point; it differs from adding only in the mode, which locks the component
        /// field and skips the duplicate check.
        /// </summary>
        public void OtworzOknoModyfikacja(IOknoWywolujace oknowywolujace, CtrlKPZATR_UP_ANEKS refctrl, Infra.KP.Dziedzinowa.KPKUPlace kpkuplace)
        {
            this.refctrl = refctrl;
            refdataset = this.refctrl.ZATRANEKSDataSet;
            trybPracyOkna = TrybPracyDopiszModyfikujEnum.Modyfikuj;

            retKPKUPlace = kpkuplace;

            if (kpkuplace == null)
                KomunikatyXINFRA.XKP.XKP021(XKPNazwyObiektow.KPKUPlace);
            else
                OtworzOknoDoEdycji(oknowywolujace);
        }

        /// <summary>
        /// Otwarcie okna w trybie edycji.
        /// </summary>
        /// <param name="oknowywolujace">Okno, z którego jest wykonywane wywołanie. Jeżeli jest null, pojawia się komunikat, że trzeba je ustawić.</param>
        private void OtworzOknoDoEdycji(Infra.XInfra.XKP.IOknoWywolujace oknowywolujace)
        {

            if (oknowywolujace == null)
            {
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP016);
                return;
            }
            else
                refIOknoWywolujace = oknowywolujace;

            // The copy is filled before InicjowanieOknaEdycji so that selecting the stored base
            // code in the combo can find its row.
            inicjowanieROB();
            bindingSourceROBKPKUPLACE.DataSource = kopiaROBKPKUPlace;


            // inicjowanie okna
            InicjowanieOknaEdycji();

            // Blocks until the dialog closes; all saving has already happened in buttonOK_Click by
            // then.
            ShowDialog(refIOknoWywolujace.OknoWywolujace);


        }


        #endregion


        /// <summary>
        /// In base mode enables percent, multiplier and base amount and makes the value read-only;
        /// in manual mode it disables them and leaves only the value editable.
        /// </summary>
        private void BlokowanePolaWartosci(SposobOkresleniaWartosci sposobokreslwartosci)
        {
            nudProcent.Enabled = mnoznikNumeric.Enabled = wielkoscbazowaNumeric.Enabled = wartoscNumeric.ReadOnly = (sposobokreslwartosci == SposobOkresleniaWartosci.WgSkladnikaBazowego);

            try
            {
                // In base mode the base amount stays editable only when the base row had no value
                // or the current amount is 0; otherwise it is locked to the base row's figure.
                if (sposobokreslWartosciSklWynagr == SposobOkresleniaWartosci.WgSkladnikaBazowego && (!wartoscbazowaKPKUPLACE || decimal.Parse(wielkoscbazowaNumeric.Value.ToString())== 0))
                {
                    wielkoscbazowaNumeric.Enabled = true;
                    wielkoscbazowaNumeric.ReadOnly = false;
                }
                else
                    wielkoscbazowaNumeric.ReadOnly = true;
            }
            catch
            { 
            
            }


                // Disabled numeric fields are also read-only, so the two flags stay in step for
                // both controls.
                mnoznikNumeric.ReadOnly = !mnoznikNumeric.Enabled;
                nudProcent.ReadOnly = !nudProcent.Enabled;
            
        }

        /// <summary>
        /// Rebuilds the combo's source table: first the placeholder row, then every row of the
        /// dataset's component table.
        /// </summary>
        public void inicjowanieROB()
        {

            if (refdataset.ROBKPKUPlace == null)
                return;


            // The placeholder is created from the copy table so it can be added to it; it has zero
            // amounts and today's dates so every required column has a value.
            pustyskladnikbazowy = kopiaROBKPKUPlace.NewROBKPKUPlaceRow();
            pustyskladnikbazowy.NrEwid = 0;
            pustyskladnikbazowy.TypUmowy = String.Empty;
            pustyskladnikbazowy.NrUmowy = String.Empty;
            pustyskladnikbazowy.DataZmiany = DateTime.Now.Date;
            pustyskladnikbazowy.KodSkladn = "";
            pustyskladnikbazowy.KwotaBazowa = 0;
            pustyskladnikbazowy.ProcPodstawy = 0;
            pustyskladnikbazowy.Kateg = String.Empty;
            pustyskladnikbazowy.Wartosc = 0;
            pustyskladnikbazowy.Oper = String.Empty;
            pustyskladnikbazowy.DataCzas = DateTime.Now;
            pustyskladnikbazowy._Loaded = true;

            // The first AcceptChanges leaves an empty table with no pending changes before the
            // refill.
            kopiaROBKPKUPlace.Rows.Clear();
            kopiaROBKPKUPlace.AcceptChanges();
            kopiaROBKPKUPlace.AddROBKPKUPlaceRow(pustyskladnikbazowy);
            kopiaROBKPKUPlace.WczytanieIKPKUPlaceInfraTable(refdataset.ROBKPKUPlace);
            // Marks the loaded rows Unchanged so the copy carries no pending changes.
            kopiaROBKPKUPlace.AcceptChanges();


        }

        /// <summary>
        /// Loads the edited record into the controls, chooses the initial mode and locks or unlocks
        /// the component field for add or modify mode.
        /// </summary>
        private void InicjowanieOknaEdycji()
        {
          
            // procPodstawy is stored as a percent; dividing by 100 gives the multiplier, e.g. 150
            // gives 1.5.
            int Precision = 100;
            this.SuspendLayout();
            KPZATRUPANEKSDataSet.XSlSkPlRow rowSkladnikUmowy = null;

            // inicjowanie pól skladników
            skladnikumowyProstySlownik.Wartosc = Infra.XInfra.XSlSkPl.DajObiekt(retKPKUPlace.kodSkladn);
            // Runs while the record's own component is in the field, so that component is excluded
            // from the base list.
            InitFilterROBKPKUPLACE();
            kategoriaText.Text = retKPKUPlace.kateg;
            
            // A missing date or the minimal date is shown as an empty field by setting the zero
            // date and flagging it as DbNull.
            if (retKPKUPlace.dataWazn.HasValue && retKPKUPlace.dataWazn.Value != XKPConst.DataMinimalna)
            {
                datawaznosciDate.Value = retKPKUPlace.dataWazn.Value; 
            }
            else
            {
                datawaznosciDate.Value = XKPConst.DataZerowa;           
                datawaznosciDate.ValueIsDbNull = true;
            }


            // An empty base code means manual entry; otherwise selecting the code moves the
            // binding source to that row and can fire SelectedIndexChanged.
            if (retKPKUPlace.kodSklPodstawy == null || retKPKUPlace.kodSklPodstawy.Length < 1)
            {
                skladnikbazowyCombo.SelectedText = "";
                sposobokreslWartosciSklWynagr = SposobOkresleniaWartosci.EdycjaPolaWartosc;
            }
            else
            {
                skladnikbazowyCombo.SelectedValue = retKPKUPlace.kodSklPodstawy;
                sposobokreslWartosciSklWynagr = SposobOkresleniaWartosci.WgSkladnikaBazowego;
            }

            // Stored amounts are written after the combo selection so they override anything the
            // selection handler computed.
            wielkoscbazowaNumeric.Value = retKPKUPlace.kwotaBazowa.HasValue ? retKPKUPlace.kwotaBazowa.Value : 0;
            mnoznikNumeric.Value = retKPKUPlace.procPodstawy / Precision;
            wartoscNumeric.Value = retKPKUPlace.wartosc;

            // The binding source follows the combo, so Current is the selected base row; its value
            // replaces the base amount, and with a real code the value becomes percent / 100 times
            // base, e.g. 150 and 4000 give 6000.
            if (bindingSourceROBKPKUPLACE.Current != null)
            {
                KPZATRUPANEKSDataSet.ROBKPKUPlaceRow rowSkladnikBazowy = (bindingSourceROBKPKUPLACE.Current as DataRowView).Row as KPZATRUPANEKSDataSet.ROBKPKUPlaceRow;
                if (rowSkladnikBazowy != null)
                    wielkoscbazowaNumeric.Value = rowSkladnikBazowy.Wartosc;
                if (skladnikbazowyCombo.SelectedValue.ToString().Trim() != "")
                {
                    wartoscNumeric.Value = retKPKUPlace.procPodstawy.Value / 100 * Convert.ToDecimal(wielkoscbazowaNumeric.Value);
                }
            }


            // okreslenie warity skladnika bazowego
            rowSkladnikUmowy = refdataset.XSlSkPl.FindByKodSkl(retKPKUPlace.kodSklPodstawy);
            if (rowSkladnikUmowy == null)
                walutabazowaText.Text = "";
            else
                walutabazowaText.Text = rowSkladnikUmowy.SyWaluty;

            rowSkladnikUmowy = refdataset.XSlSkPl.FindByKodSkl(retKPKUPlace.kodSkladn);
            if (rowSkladnikUmowy == null)
                walutawartoscText.Text = "";
            else
                walutawartoscText.Text = rowSkladnikUmowy.SyWaluty;



            // ustawienie trybu Tylko odczyt w zalezności ctrlCombo dodawania lub modyfikacji
            if (trybPracyOkna == TrybPracyDopiszModyfikujEnum.Dopisz)
            {
                // In add mode the component field starts empty and editable; in modify mode it is
                // locked so the record's key code cannot change, and focus goes to the category.
                skladnikumowyProstySlownik.Wartosc = null;
                skladnikumowyProstySlownik.ReadOnly = false;
                skladnikumowyProstySlownik.Select();
            }
            else
            {
                skladnikumowyProstySlownik.ReadOnly = true;
                kategoriaText.Select();
            }

            
            BlokowanePolaWartosci(sposobokreslWartosciSklWynagr);
            this.ResumeLayout();

        }

        /// <summary>
        /// Copies the controls into retKPKUPlace; buttonOK_Click calls it only after validation has
        /// passed.
        /// </summary>
        private void ZapamietanieDanych()
        {
            KPZATRUPANEKSDataSet.XSlSkPlRow rowSkladnikUmowy = null;
            // With no component selected the record keeps its existing code; otherwise the code is
            // stored trimmed.
            if (skladnikumowyProstySlownik.Wartosc != null)
                retKPKUPlace.kodSkladn = ((XSlSkPl)skladnikumowyProstySlownik.Wartosc).kodSkl.Trim();            
            retKPKUPlace.kateg = kategoriaText.Text;
            // An empty date is stored as null; otherwise only the date part is kept.
            retKPKUPlace.dataWazn = datawaznosciDate.ValueIsDbNull ? null : (DateTime?)datawaznosciDate.Value.Date;
            
            // A blank base code is stored as null so the record is read as manual; a null combo
            // value leaves the stored base code unchanged.
            if (skladnikbazowyCombo.SelectedValue != null)
            {
                var kodPodstawy = skladnikbazowyCombo.SelectedValue.ToString();
                if (!String.IsNullOrWhiteSpace(kodPodstawy))                                        
                {
                    retKPKUPlace.kodSklPodstawy = skladnikbazowyCombo.SelectedValue.ToString();
                }
                else
                {
                    retKPKUPlace.kodSklPodstawy = null;
                }

            }

            try
            {
                // Text that does not parse, such as an empty field, stores 0.
                retKPKUPlace.kwotaBazowa = decimal.Parse(wielkoscbazowaNumeric.Text);
            }
            catch
            {
                retKPKUPlace.kwotaBazowa = 0;
            }

            try
            {
                retKPKUPlace.kwotaBazowa = decimal.Parse(wielkoscbazowaNumeric.Text);
            }
            catch
            {
                retKPKUPlace.kwotaBazowa = 0;
            }

           try
           {
               // Inverse of the division in InicjowanieOknaEdycji: multiplier 1.5 is stored as
               // 150.
               retKPKUPlace.procPodstawy = decimal.Parse(mnoznikNumeric.Text) * 100;
            }
            catch
            {
                retKPKUPlace.procPodstawy = 0;
            }


            // An empty value field is stored as 0.
            if (wartoscNumeric.ValueIsDbNull)
            {
                retKPKUPlace.wartosc = 0;
            }
            else
            {
                retKPKUPlace.wartosc = (decimal)wartoscNumeric.Value;
            }



            // okreslenie warity skladnika umowy
            rowSkladnikUmowy = refdataset.XSlSkPl.FindByKodSkl(retKPKUPlace.kodSkladn);
            // Currency comes from the dictionary row of the stored component code; an unknown code
            // stores null.
            if (rowSkladnikUmowy == null)
                retKPKUPlace.waluta = null;
            else
                retKPKUPlace.waluta = rowSkladnikUmowy.SyWaluty;


            // okreslenie warity skladnika umowy do wyświetlenia
            rowSkladnikUmowy = refdataset.XSlSkPl.FindByKodSkl(retKPKUPlace.kodSkladn);
            if (rowSkladnikUmowy == null)
                walutawartoscText.Text = "";
            else
                walutawartoscText.Text = rowSkladnikUmowy.SyWaluty;


            // Stamps the operator's login and a fixed date constant on every save.
            retKPKUPlace.oper = refctrl.CtrlKontekstowa.UprawnieniaOperatora.Login;
            retKPKUPlace.dataCzas = XKPConst.DataSpecjalnaKP;

            // ustawienie trybu Tylko odczyt w zalezności ctrlCombo dodawania lub modyfikacji
            if (trybPracyOkna == TrybPracyDopiszModyfikujEnum.Dopisz)
            {
                skladnikumowyProstySlownik.ReadOnly = false;
                skladnikumowyProstySlownik.Select();
            }
            else
            {
                skladnikumowyProstySlownik.ReadOnly = true;
                kategoriaText.Select();
            }
        }


        #endregion

        /// <summary>
        /// When the chosen component's measure kind matches the Wartosc symbol, the value field
        /// shows two decimals; any other kind, or none, switches to plain numeric input.
        /// </summary>
        private void groupSkladnikWynagr_Leave_1(object sender, EventArgs e)
        {

            Infra.XInfra.XSlSkPl xslskplcss = skladnikumowyProstySlownik.Wartosc as Infra.XInfra.XSlSkPl;
            if (xslskplcss != null && xslskplcss.rodzajMiaryEw.ToString() == RodzajMiaryEwid.Wartosc.Symbol)
            {

                wartoscNumeric.FormatType = FormatTypeEnum.CustomFormat;
                wartoscNumeric.CustomFormat = "#########0.00";
            }
            else
            {
                wartoscNumeric.FormatType = FormatTypeEnum.NumericInput;
            }
        }

        /// <summary>
        /// Keeps percent equal to multiplier times 100, e.g. 0.25 gives 25. Writing only when the
        /// numbers differ stops this handler and nudProcent_TextChanged from triggering each other
        /// endlessly.
        /// </summary>
        private void mnoznikNumeric_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                decimal procent = decimal.Parse(mnoznikNumeric.Text) * 100;

                if (nudProcent.Value.ToString() == "")
                {
                    nudProcent.Value = 0;
                }


                // Text that does not parse during typing throws, and the catch leaves both fields
                // as they are.
                if (procent != decimal.Parse(nudProcent.Text))
                {
                    nudProcent.Value = procent;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reverse of the multiplier sync: percent 25 sets multiplier 0.25, written only when it
        /// differs.
        /// </summary>
        private void nudProcent_TextChanged(object sender, EventArgs e)
        {
            try
            {
                decimal procent = decimal.Parse(nudProcent.Text) / 100;

                if (mnoznikNumeric.Value.ToString() == "")
                {
                    mnoznikNumeric.Value = 0;
                }

                if (procent != decimal.Parse(mnoznikNumeric.Text))
                {
                    mnoznikNumeric.Value = procent;
                }
            }
            catch
            {
            }
        }

        private void datawaznosciDate_TextChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// When liczby is set, a non-empty category must parse as an integer, e.g. "12" passes and
        /// "A1" fails; empty text always passes.
        /// </summary>
        private void kategoriaText__CustomValidation(object sender, CustomValidationEventArgs e)
        {
            e.CriticalError = false;
            e.ErrorMessage = "";
            if (liczby)
            {
                try
                {
                    if (kategoriaText.Text.Length > 0)
                    {
                        int liczba = int.Parse(kategoriaText.Text);
                    }

                }
                catch {
                    e.CriticalError = true;
                    e.ErrorMessage = "Kategoria musi być liczbą";
                }
               
            }
            
            

        }

        /// <summary>
        /// Releases the designer components container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the layout: three groups stacked in the top panel and the buttons in the bottom
        /// panel. It also wires the category and duplicate validations, the value format switch on
        /// leaving the first group and the multiplier/percent text sync. Value recalculation is
        /// wired in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KPZATR_ANGAZ_SKLADNIK));
            this.groupSkladnikWynagr = new System.Windows.Forms.GroupBox();
            this.kategoriaText = new Infra.Formy.InfraTextBox();
            this.datawaznosciDate = new Infra.Formy.InfraDateEdit();
            this.labelDataWaznosci = new System.Windows.Forms.Label();
            this.labelKategoria = new System.Windows.Forms.Label();
            this.skladnikumowyProstySlownik = new Infra.Formy.ProstySlownikKontrolka();
            this.labelSkladnikUmowy = new System.Windows.Forms.Label();
            this.groupSkladnikBazowy = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.nudProcent = new C1.Win.C1Input.C1NumericEdit();
            this.labelDziesietnie = new System.Windows.Forms.Label();
            this.mnoznikNumeric = new C1.Win.C1Input.C1NumericEdit();
            this.wielkoscbazowaNumeric = new C1.Win.C1Input.C1NumericEdit();
            this.walutabazowaText = new System.Windows.Forms.TextBox();
            this.skladnikbazowyCombo = new Infra.Formy.InfraCombo();
            this.labelMnoznik = new System.Windows.Forms.Label();
            this.labelWielkoscBazowa = new System.Windows.Forms.Label();
            this.labelSkladnikBazowy = new System.Windows.Forms.Label();
            this.infraFormExtender = new Infra.Formy.InfraFormExtender(this.components);
            this.buttonAnuluj = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupWartoscSkladnWynagr = new System.Windows.Forms.GroupBox();
            this.wartoscNumeric = new C1.Win.C1Input.C1NumericEdit();
            this.walutawartoscText = new System.Windows.Forms.TextBox();
            this.bindingSourceROBKPKUPLACE = new System.Windows.Forms.BindingSource(this.components);
            this.ds = new DSKategorie();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupSkladnikWynagr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kategoriaText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datawaznosciDate)).BeginInit();
            this.groupSkladnikBazowy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudProcent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnoznikNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wielkoscbazowaNumeric)).BeginInit();
            this.groupWartoscSkladnWynagr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wartoscNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceROBKPKUPLACE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupSkladnikWynagr
            // 
            this.groupSkladnikWynagr.Controls.Add(this.kategoriaText);
            this.groupSkladnikWynagr.Controls.Add(this.datawaznosciDate);
            this.groupSkladnikWynagr.Controls.Add(this.labelDataWaznosci);
            this.groupSkladnikWynagr.Controls.Add(this.labelKategoria);
            this.groupSkladnikWynagr.Controls.Add(this.skladnikumowyProstySlownik);
            this.groupSkladnikWynagr.Controls.Add(this.labelSkladnikUmowy);
            this.groupSkladnikWynagr.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupSkladnikWynagr.Location = new System.Drawing.Point(8, 8);
            this.groupSkladnikWynagr.Name = "groupSkladnikWynagr";
            this.groupSkladnikWynagr.Size = new System.Drawing.Size(562, 112);
            this.groupSkladnikWynagr.TabIndex = 0;
            this.groupSkladnikWynagr.TabStop = false;
            this.groupSkladnikWynagr.Text = "Opis składnika wynagrodzenia umowy o pracę";
            this.groupSkladnikWynagr.Leave += new System.EventHandler(this.groupSkladnikWynagr_Leave_1);
            // 
            // kategoriaText
            // 
            this.kategoriaText._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.kategoriaText._NazwaPola = "Kategoria";
            this.kategoriaText._PoleWymagane = false;
            this.kategoriaText._PowiekszajPierwszaLitere = false;
            this.kategoriaText.EditMask = null;
            this.kategoriaText.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.kategoriaText.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.kategoriaText.ErrorInfo.ShowErrorMessage = false;
            this.kategoriaText.Location = new System.Drawing.Point(110, 50);
            this.kategoriaText.Name = "kategoriaText";
            this.kategoriaText.NullText = null;
            this.kategoriaText.Size = new System.Drawing.Size(100, 20);
            this.kategoriaText.TabIndex = 3;
            this.kategoriaText.Tag = null;
            this.kategoriaText.Value = "";
            this.kategoriaText._CustomValidation += new Infra.Formy.ValidateControl(this.kategoriaText__CustomValidation);
            // 
            // datawaznosciDate
            // 
            this.datawaznosciDate._NazwaPola = "";
            this.datawaznosciDate._Wymagane = false;
            this.datawaznosciDate.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage")));
            this.datawaznosciDate.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage")));
            this.datawaznosciDate.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            this.datawaznosciDate.EmptyAsNull = true;
            this.datawaznosciDate.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortDate;
            this.datawaznosciDate.Location = new System.Drawing.Point(110, 72);
            this.datawaznosciDate.Name = "datawaznosciDate";
            this.datawaznosciDate.Size = new System.Drawing.Size(100, 20);
            this.datawaznosciDate.TabIndex = 5;
            this.datawaznosciDate.Tag = null;
            this.datawaznosciDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            this.datawaznosciDate.TextChanged += new System.EventHandler(this.datawaznosciDate_TextChanged);
            // 
            // labelDataWaznosci
            // 
            this.labelDataWaznosci.AutoSize = true;
            this.labelDataWaznosci.Location = new System.Drawing.Point(12, 76);
            this.labelDataWaznosci.Name = "labelDataWaznosci";
            this.labelDataWaznosci.Size = new System.Drawing.Size(80, 13);
            this.labelDataWaznosci.TabIndex = 4;
            this.labelDataWaznosci.Text = "Data ważności:";
            // 
            // labelKategoria
            // 
            this.labelKategoria.AutoSize = true;
            this.labelKategoria.Location = new System.Drawing.Point(12, 53);
            this.labelKategoria.Name = "labelKategoria";
            this.labelKategoria.Size = new System.Drawing.Size(55, 13);
            this.labelKategoria.TabIndex = 2;
            this.labelKategoria.Text = "Kategoria:";
            // 
            // skladnikumowyProstySlownik
            // 
            this.skladnikumowyProstySlownik._MaskaInfra = false;
            this.skladnikumowyProstySlownik._NazwaPola = "Składnik umowy";
            this.skladnikumowyProstySlownik.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.skladnikumowyProstySlownik.CzlonPo = "";
            this.skladnikumowyProstySlownik.CzlonPrzed = "";
            this.skladnikumowyProstySlownik.EditMask = null;
            this.skladnikumowyProstySlownik.KlasaDziedzinowa = "Infra.XInfra.XSlSkPl";
            this.skladnikumowyProstySlownik.Location = new System.Drawing.Point(110, 26);
            this.skladnikumowyProstySlownik.MaxLength = 8;
            this.skladnikumowyProstySlownik.Name = "skladnikumowyProstySlownik";
            this.skladnikumowyProstySlownik.NullText = null;
            this.skladnikumowyProstySlownik.PlikDLL = "xinfra.dll";
            this.skladnikumowyProstySlownik.Size = new System.Drawing.Size(420, 20);
            this.skladnikumowyProstySlownik.StosunekDlugosci = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.skladnikumowyProstySlownik.StronaBledow = Infra.Formy.StronaWyswietlania.Prawa;
            this.skladnikumowyProstySlownik.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawa;
            this.skladnikumowyProstySlownik.TabIndex = 1;
            this.skladnikumowyProstySlownik.Wartosc = null;
            this.skladnikumowyProstySlownik.Wymagane = false;
            this.skladnikumowyProstySlownik._CustomValidation += new Infra.Formy.ValidateControl(this.skladnikumowyProstySlownik_CustomValidation);
            // 
            // labelSkladnikUmowy
            // 
            this.labelSkladnikUmowy.AutoSize = true;
            this.labelSkladnikUmowy.Location = new System.Drawing.Point(12, 30);
            this.labelSkladnikUmowy.Name = "labelSkladnikUmowy";
            this.labelSkladnikUmowy.Size = new System.Drawing.Size(89, 13);
            this.labelSkladnikUmowy.TabIndex = 0;
            this.labelSkladnikUmowy.Text = "Składnik umowy:";
            // 
            // groupSkladnikBazowy
            // 
            this.groupSkladnikBazowy.Controls.Add(this.label2);
            this.groupSkladnikBazowy.Controls.Add(this.label1);
            this.groupSkladnikBazowy.Controls.Add(this.nudProcent);
            this.groupSkladnikBazowy.Controls.Add(this.labelDziesietnie);
            this.groupSkladnikBazowy.Controls.Add(this.mnoznikNumeric);
            this.groupSkladnikBazowy.Controls.Add(this.wielkoscbazowaNumeric);
            this.groupSkladnikBazowy.Controls.Add(this.walutabazowaText);
            this.groupSkladnikBazowy.Controls.Add(this.skladnikbazowyCombo);
            this.groupSkladnikBazowy.Controls.Add(this.labelMnoznik);
            this.groupSkladnikBazowy.Controls.Add(this.labelWielkoscBazowa);
            this.groupSkladnikBazowy.Controls.Add(this.labelSkladnikBazowy);
            this.groupSkladnikBazowy.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupSkladnikBazowy.Location = new System.Drawing.Point(8, 120);
            this.groupSkladnikBazowy.Name = "groupSkladnikBazowy";
            this.groupSkladnikBazowy.Size = new System.Drawing.Size(562, 126);
            this.groupSkladnikBazowy.TabIndex = 1;
            this.groupSkladnikBazowy.TabStop = false;
            this.groupSkladnikBazowy.Text = "Składnik bazowy";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.Location = new System.Drawing.Point(296, 84);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 16);
            this.label2.TabIndex = 8;
            this.label2.Text = "=";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(442, 85);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "procent";
            // 
            // nudProcent
            // 
            this.nudProcent.Location = new System.Drawing.Point(339, 81);
            this.nudProcent.MaxLength = 8;
            this.nudProcent.Name = "nudProcent";
            this.nudProcent.Size = new System.Drawing.Size(100, 20);
            this.nudProcent.TabIndex = 9;
            this.nudProcent.Tag = null;
            this.nudProcent.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            this.nudProcent.TextChanged += new System.EventHandler(this.nudProcent_TextChanged);
            // 
            // labelDziesietnie
            // 
            this.labelDziesietnie.AutoSize = true;
            this.labelDziesietnie.Location = new System.Drawing.Point(233, 84);
            this.labelDziesietnie.Name = "labelDziesietnie";
            this.labelDziesietnie.Size = new System.Drawing.Size(56, 13);
            this.labelDziesietnie.TabIndex = 7;
            this.labelDziesietnie.Text = "dziesiętnie";
            // 
            // mnoznikNumeric
            // 
            this.mnoznikNumeric.Location = new System.Drawing.Point(115, 80);
            this.mnoznikNumeric.MaxLength = 8;
            this.mnoznikNumeric.Name = "mnoznikNumeric";
            this.mnoznikNumeric.Size = new System.Drawing.Size(100, 20);
            this.mnoznikNumeric.TabIndex = 6;
            this.mnoznikNumeric.Tag = null;
            this.mnoznikNumeric.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            this.mnoznikNumeric.TextChanged += new System.EventHandler(this.mnoznikNumeric_ValueChanged);
            // 
            // wielkoscbazowaNumeric
            // 
            this.wielkoscbazowaNumeric.FormatType = C1.Win.C1Input.FormatTypeEnum.StandardNumber;
            this.wielkoscbazowaNumeric.Location = new System.Drawing.Point(115, 56);
            this.wielkoscbazowaNumeric.MaxLength = 8;
            this.wielkoscbazowaNumeric.Name = "wielkoscbazowaNumeric";
            this.wielkoscbazowaNumeric.Size = new System.Drawing.Size(100, 20);
            this.wielkoscbazowaNumeric.TabIndex = 3;
            this.wielkoscbazowaNumeric.Tag = null;
            this.wielkoscbazowaNumeric.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // walutabazowaText
            // 
            this.walutabazowaText.Location = new System.Drawing.Point(236, 56);
            this.walutabazowaText.Name = "walutabazowaText";
            this.walutabazowaText.ReadOnly = true;
            this.walutabazowaText.Size = new System.Drawing.Size(60, 20);
            this.walutabazowaText.TabIndex = 4;
            this.walutabazowaText.TabStop = false;
            // 
            // skladnikbazowyCombo
            // 
            this.skladnikbazowyCombo._NazwaPola = "";
            this.skladnikbazowyCombo._PierwszaWartosc = -1;
            this.skladnikbazowyCombo._Wymagane = false;
            this.skladnikbazowyCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.skladnikbazowyCombo.FormattingEnabled = true;
            this.skladnikbazowyCombo.Location = new System.Drawing.Point(115, 28);
            this.skladnikbazowyCombo.Name = "skladnikbazowyCombo";
            this.skladnikbazowyCombo.NullText = null;
            this.skladnikbazowyCombo.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.skladnikbazowyCombo.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
            this.skladnikbazowyCombo.Size = new System.Drawing.Size(420, 21);
            this.skladnikbazowyCombo.TabIndex = 1;
            // 
            // labelMnoznik
            // 
            this.labelMnoznik.AutoSize = true;
            this.labelMnoznik.Location = new System.Drawing.Point(12, 83);
            this.labelMnoznik.Name = "labelMnoznik";
            this.labelMnoznik.Size = new System.Drawing.Size(50, 13);
            this.labelMnoznik.TabIndex = 5;
            this.labelMnoznik.Text = "Mnożnik:";
            // 
            // labelWielkoscBazowa
            // 
            this.labelWielkoscBazowa.AutoSize = true;
            this.labelWielkoscBazowa.Location = new System.Drawing.Point(12, 59);
            this.labelWielkoscBazowa.Name = "labelWielkoscBazowa";
            this.labelWielkoscBazowa.Size = new System.Drawing.Size(94, 13);
            this.labelWielkoscBazowa.TabIndex = 2;
            this.labelWielkoscBazowa.Text = "Wielkość bazowa:";
            // 
            // labelSkladnikBazowy
            // 
            this.labelSkladnikBazowy.AutoSize = true;
            this.labelSkladnikBazowy.Location = new System.Drawing.Point(12, 31);
            this.labelSkladnikBazowy.Name = "labelSkladnikBazowy";
            this.labelSkladnikBazowy.Size = new System.Drawing.Size(86, 13);
            this.labelSkladnikBazowy.TabIndex = 0;
            this.labelSkladnikBazowy.Text = "Symbol / nazwa:";
            // 
            // infraFormExtender
            // 
            this.infraFormExtender.Location = new System.Drawing.Point(3, 7);
            this.infraFormExtender.Name = "infraFormExtender";
            this.infraFormExtender.Size = new System.Drawing.Size(446, 16);
            this.infraFormExtender.SupressKeyEvents = false;
            this.infraFormExtender.TabIndex = 2;
            this.infraFormExtender.TabStop = false;
            // 
            // buttonAnuluj
            // 
            this.buttonAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAnuluj.Image = global::Infra.KP.Properties.Resources.button_Anuluj;
            this.buttonAnuluj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAnuluj.Location = new System.Drawing.Point(491, 7);
            this.buttonAnuluj.Name = "buttonAnuluj";
            this.buttonAnuluj.Size = new System.Drawing.Size(75, 23);
            this.buttonAnuluj.TabIndex = 1;
            this.buttonAnuluj.Text = "&Anuluj";
            this.buttonAnuluj.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Image = global::Infra.KP.Properties.Resources.button_OK;
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonOK.Location = new System.Drawing.Point(410, 7);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // groupWartoscSkladnWynagr
            // 
            this.groupWartoscSkladnWynagr.Controls.Add(this.label3);
            this.groupWartoscSkladnWynagr.Controls.Add(this.wartoscNumeric);
            this.groupWartoscSkladnWynagr.Controls.Add(this.walutawartoscText);
            this.groupWartoscSkladnWynagr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupWartoscSkladnWynagr.Location = new System.Drawing.Point(8, 246);
            this.groupWartoscSkladnWynagr.Name = "groupWartoscSkladnWynagr";
            this.groupWartoscSkladnWynagr.Size = new System.Drawing.Size(562, 65);
            this.groupWartoscSkladnWynagr.TabIndex = 2;
            this.groupWartoscSkladnWynagr.TabStop = false;
            this.groupWartoscSkladnWynagr.Text = "Wartość składnika wynagrodzenia";
            // 
            // wartoscNumeric
            // 
            this.wartoscNumeric.CustomFormat = "0.00";
            this.wartoscNumeric.EmptyAsNull = true;
            this.wartoscNumeric.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.wartoscNumeric.Location = new System.Drawing.Point(115, 26);
            this.wartoscNumeric.MaxLength = 8;
            this.wartoscNumeric.Name = "wartoscNumeric";
            this.wartoscNumeric.Size = new System.Drawing.Size(100, 20);
            this.wartoscNumeric.TabIndex = 1;
            this.wartoscNumeric.Tag = null;
            this.wartoscNumeric.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // walutawartoscText
            // 
            this.walutawartoscText.Location = new System.Drawing.Point(236, 26);
            this.walutawartoscText.Name = "walutawartoscText";
            this.walutawartoscText.ReadOnly = true;
            this.walutawartoscText.Size = new System.Drawing.Size(60, 20);
            this.walutawartoscText.TabIndex = 2;
            this.walutawartoscText.TabStop = false;
            // 
            // ds
            // 
            this.ds.DataSetName = "DSKategorie";
            this.ds.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 29);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Wartość składnika:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupWartoscSkladnWynagr);
            this.panel1.Controls.Add(this.groupSkladnikBazowy);
            this.panel1.Controls.Add(this.groupSkladnikWynagr);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(8);
            this.panel1.Size = new System.Drawing.Size(578, 319);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonOK);
            this.panel2.Controls.Add(this.buttonAnuluj);
            this.panel2.Controls.Add(this.infraFormExtender);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 319);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(578, 38);
            this.panel2.TabIndex = 1;
            // 
            // KPZATR_ANGAZ_SKLADNIK
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonAnuluj;
            this.ClientSize = new System.Drawing.Size(578, 357);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "KPZATR_ANGAZ_SKLADNIK";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dopisywanie / zmiana składnika umowy";
            // After Text: Mono, keeping the window's size when Text brings the caption back, takes its height from the client.
            this.ControlBox = false;
            this.groupSkladnikWynagr.ResumeLayout(false);
            this.groupSkladnikWynagr.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kategoriaText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datawaznosciDate)).EndInit();
            this.groupSkladnikBazowy.ResumeLayout(false);
            this.groupSkladnikBazowy.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudProcent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnoznikNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wielkoscbazowaNumeric)).EndInit();
            this.groupWartoscSkladnWynagr.ResumeLayout(false);
            this.groupWartoscSkladnWynagr.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wartoscNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceROBKPKUPLACE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

       
    }




   

}
