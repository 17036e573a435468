/*
 * Runs a modal dialog that adds a place or edits an existing one, tying together its name,
 * country, town/village flag and a three-level administrative division: voivodeship, county and
 * commune. Each entry method (Dodaj, Modyfikuj, ModyfikujPodzial, ModyfikujPodzialBezZapisu) loads
 * the dictionary tables into ds through SetData, fills the controls, blocks in ShowDialog and then
 * returns the xSlMiast field, which starts null and is set by btnOk_Click. A choice in a division
 * combo, a search dialog or a grid row goes through UpdateAll, which resolves the parent levels,
 * narrows the binding sources through UpdateFilter and selects each level. The zmiana flag stops
 * the TextChanged events that UpdateAll raises itself from re-entering it. The postal-code box can
 * fill the same controls from a web service.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra {
    public partial class FrmXSlMiastDM : Form {
        /// <summary>
        /// Keeps the permission object, whose Login stamps every saved entity, and the controller
        /// that loads the tables and stores changes. ExtendForm must run after InitializeComponent,
        /// because ifeExtend is created there.
        /// </summary>
        internal FrmXSlMiastDM(Uprawnienia upr, CntrlXSlMiast cntrl) {
            InitializeComponent();
            this.upr = upr;
            this.cntrl = cntrl;
            ifeExtend.ExtendForm();
        }

        /// <summary>
        /// Refills the typed data set that feeds the combos, the grid and the binding sources. It
        /// runs at each entry, and again after a search dialog returns a pick and before that pick
        /// is selected.
        /// </summary>
        private void SetData() {
            cntrl.GetDataModyfikacja(ds);
        }

        /// <summary>
        /// Opens the form for a new place. modyfikacja stays false, so btnOk_Click takes the insert
        /// branch and FrmXSlMiastDM_Shown resets the country to "PL" and clears the lower levels.
        /// </summary>
        internal XSlMiast Dodaj(IWin32Window oknoRodzica) {
            SetData();
            modyfikacjaPodzialuAdm = false;
            this.Text = this.Text + "dodawanie";
            // Index 0 is "Miasto", which btnOk_Click maps to 'M'.
            cmbMiastoWies.SelectedIndex = 0;
            this.cmbKraj.Select();
            ShowDialog(oknoRodzica);
            return xSlMiast;
        }

        /// <summary>
        /// Edits only the administrative division of an existing place. The name and the country
        /// become read-only, and modyfikacjaPodzialuAdm set to true makes btnOk_Click skip the
        /// controller's reference check.
        /// </summary>
        internal XSlMiast ModyfikujPodzial(XSlMiast ent, IWin32Window oknoRodzica) {
            SetData();
            modyfikacjaPodzialuAdm = true;
            this.Text = this.Text + "modyfikacja";
            modyfikacja = true;

            // modyfikowany keeps the original entity. btnOk_Click compares the new name key with
            // its name key, checks the voivodeship hint, and reuses its number and postal-code
            // hint.
            modyfikowany = ent;
            txtNazwa.Text = ent.nMiasta;
            cmbKraj.SelectedValue = ent.syKraj;
            // Only a Polish place gets a division here. Mode 2 resolves commune, then county, then
            // voivodeship from lpGmina. An lpGmina of 0 or less leaves all three levels
            // unselected.
            if (ent.syKraj == "PL") {
                if (ent.lpGmina > 0) {
                    UpdateAll(ent.lpGmina.ToString(), 2);
                } else {
                    cmbWoj.SelectedValue = -1;
                    cmbPow.SelectedValue = -1;
                    cmbGmina.SelectedValue = -1;
                }
            }
            // When nothing filled the voivodeship, the stored komentarzSyWoj hint selects one.
            // int.Parse needs that hint to be an integer string.
            if(cmbWoj.Text == "") {
                if(ent.komentarzSyWoj != "") {
                    cmbWoj.SelectedValue = int.Parse(ent.komentarzSyWoj);
                }
            }
            // A non-empty postal-code hint is appended to the "Kod miejscowości: " label, and the
            // label is shown. btnOk_Click copies the hint unchanged into the result.
            if (ent.komentarzKodPoczt != "") {
                lblKod.Text += ent.komentarzKodPoczt;
                lblKod.Visible = true;
            }
            // 'W' selects "Wieś". Any other flag, '\0' included, shows "Miasto".
            if (ent.miastoWies == 'W') {
                cmbMiastoWies.SelectedIndex = 1;
            } else {
                cmbMiastoWies.SelectedIndex = 0;
            }
            txtNazwa._ClearErrors();
            this.txtNazwa.ReadOnly = true;
            this.txtNazwa.TabStop = false;
            this.cmbKraj.ReadOnly = true;
            this.cmbKraj.TabStop = false;
            this.btnKrajSzukaj.Enabled = false;
            this.btnKrajSzukaj.TabStop = false;
            // Runs the country handler by hand, so the division controls are enabled or disabled
            // for this country even if setting SelectedValue above raised no change event.
            cmbKraj_SelectedValueChanged(null, null);
            ShowDialog(oknoRodzica);
            return xSlMiast;
        }

        /// <summary>
        /// Works like ModyfikujPodzial, except that zapis is false, so btnOk_Click builds and
        /// returns the entity without calling the controller. It does not call
        /// cmbKraj_SelectedValueChanged by hand.
        /// </summary>
        internal XSlMiast ModyfikujPodzialBezZapisu(XSlMiast ent, IWin32Window oknoRodzica) {
            SetData();
            modyfikacjaPodzialuAdm = true;
            this.Text = this.Text + "modyfikacja";
            modyfikacja = true;
            zapis = false;

            modyfikowany = ent;
            txtNazwa.Text = ent.nMiasta;
            cmbKraj.SelectedValue = ent.syKraj;
            if (ent.syKraj == "PL") {
                if (ent.lpGmina > 0) {
                    UpdateAll(ent.lpGmina.ToString(), 2);
                } else {
                    cmbWoj.SelectedValue = -1;
                    cmbPow.SelectedValue = -1;
                    cmbGmina.SelectedValue = -1;
                }
            }
            if(cmbWoj.Text == "") {
                if(ent.komentarzSyWoj != "") {
                    cmbWoj.SelectedValue = int.Parse(ent.komentarzSyWoj);
                }
            }
            if(ent.komentarzKodPoczt != "") {
                lblKod.Text += ent.komentarzKodPoczt;
                lblKod.Visible = true;
            }
            if (ent.miastoWies == 'W') {
                cmbMiastoWies.SelectedIndex = 1;
            } else {
                cmbMiastoWies.SelectedIndex = 0;
            }
            txtNazwa._ClearErrors();
            this.txtNazwa.ReadOnly = true;
            this.txtNazwa.TabStop = false;
            this.cmbKraj.ReadOnly = true;
            this.cmbKraj.TabStop = false;
            this.btnKrajSzukaj.Enabled = false;
            this.btnKrajSzukaj.TabStop = false;

            ShowDialog(oknoRodzica);
            return xSlMiast;
        }


        /// <summary>
        /// Full edit: the name and the country stay editable. Because modyfikacjaPodzialuAdm is
        /// false, saving first asks the controller's SprawdzMozliwoscModyfikacji.
        /// </summary>
        internal XSlMiast Modyfikuj(XSlMiast ent, IWin32Window oknoRodzica) {
            SetData();
            modyfikacjaPodzialuAdm = false;
            this.Text = this.Text + "modyfikacja";

            modyfikacja = true;
            modyfikowany = ent;
            txtNazwa.Text = ent.nMiasta;
            cmbKraj.SelectedValue = ent.syKraj;
            if(ent.syKraj == "PL") {
                if(ent.lpGmina > 0) {
                    UpdateAll(ent.lpGmina.ToString(), 2);
                } else {
                    cmbWoj.SelectedValue = -1;
                    cmbPow.SelectedValue = -1;
                    cmbGmina.SelectedValue = -1;
                }
            }
            if (cmbWoj.Text == "") {
                if (ent.komentarzSyWoj != "") {
                    cmbWoj.SelectedValue = int.Parse(ent.komentarzSyWoj);
                }
            }
            if (ent.komentarzKodPoczt != "") {
                lblKod.Text += ent.komentarzKodPoczt;
                lblKod.Visible = true;
            }
            if (ent.miastoWies == 'W') {
                cmbMiastoWies.SelectedIndex = 1;
            } else {
                cmbMiastoWies.SelectedIndex = 0;
            }


            txtNazwa._ClearErrors();
            ShowDialog(oknoRodzica);
            return xSlMiast;
        }

        /// <summary>
        /// Validates every extended control, maps the town/village choice, then either updates
        /// (when modyfikacja is set) or inserts. The form closes after a successful save, after
        /// building the result when zapis is false, or when the reference check refuses. After a
        /// controller exception it stays open with xSlMiast null.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e) {
            if(!Formy.InfraFormExtender.Validate(this)) {
                return;
            }

            char mw = '\0';
            // No selection (-1) gives '\0', index 0 gives 'M' and index 1 gives 'W'; the list
            // holds just these two items.
            switch(cmbMiastoWies.SelectedIndex) {
                case -1:
                    mw = '\0';
                    break;
                case 0:
                    mw = 'M';
                    break;
                case 1:
                    mw = 'W';
                    break;

            }

            if(modyfikacja) {
                // sywoj starts as the stored hint. When the chosen voivodeship code differs from
                // it, it replaces the hint at once if the hint was blank. Otherwise the user must
                // answer Yes first; No returns and leaves the form open.
                string sywoj = modyfikowany.komentarzSyWoj;
                if (cmbWoj.SelectedValue != null && modyfikowany.komentarzSyWoj != cmbWoj.SelectedValue.ToString()) {
                    if (!String.IsNullOrWhiteSpace(modyfikowany.komentarzSyWoj)) {
                        var res = OknaDialogowe.QuestionSzablon("Przypisano inne województwo niż sugerowane w komentarzu. Czy zapisać wprowadzone zmiany?", "Uwaga!", this);
                        if (res == DialogResult.Yes) {
                            sywoj = cmbWoj.SelectedValue.ToString();
                        } else {
                            return;
                        }
                    } else {
                        sywoj = cmbWoj.SelectedValue.ToString();
                    }
                }

                // An edit may not change the name key: ObliczNazwaKlucz of the new text must equal
                // the stored nazwaKlucz. Otherwise a warning is shown and nothing is saved.
                if(modyfikowany.nazwaKlucz != XSlMiast.ObliczNazwaKlucz(txtNazwa.Text)) {
                    OknaDialogowe.AsteriskSzablon("Zmiany dokonane w nazwie miejscowości wykraczają poza zakres możliwych zmian. Możliwe zmiany w nazwie miejscowości to poprawa błędów literowych nie zmieniających ilości i kolejności znaków oraz wprowadzanie i usuwanie znaków rozdzielających człony nazwy miejscowości");
                    return;
                }

                // Keeps the original number and postal-code hint. The commune is 0 when cmbGmina
                // is disabled (a non-Polish country); otherwise it is its SelectedValue parsed as
                // an int. The login and the current time stamp the change.
                xSlMiast = new XSlMiast(modyfikowany.nrMiasta,
                                        txtNazwa.Text,
                                        !cmbGmina.Enabled ? 0 : int.Parse(cmbGmina.SelectedValue.ToString()),
                                        XSlMiast.ObliczNazwaKlucz(txtNazwa.Text),
                                        cmbKraj.SelectedValue.ToString(),
                                        modyfikowany.komentarzKodPoczt,
                                        sywoj,
                                        mw,
                                        upr.Login,
                                        DateTime.Now);
                if(zapis) {
                    // A plain edit, one not limited to the division, needs the controller to
                    // confirm it may be modified. On refusal the form closes with xSlMiast null.
                    if(!modyfikacjaPodzialuAdm && !cntrl.SprawdzMozliwoscModyfikacji(xSlMiast)) {
                        OknaDialogowe.AsteriskSzablon("Do tej miejscowości istnieją odwołania w innych modułach. Modyfikacja nie jest możliwa");
                        xSlMiast = null;
                        Close();
                        return;
                    }
                    try {
                        cntrl.IntModyfikuj(xSlMiast);
                    } catch(Exception xcp) {
                        OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, xcp);
                        xSlMiast = null;
                        return;
                    }
                }
                
            } else {
                // A new entity starts with number 0 and empty hints, and is built before the
                // duplicate check so that FrmMiastaPodobne can receive it.
                xSlMiast = new XSlMiast(0,
                                            txtNazwa.Text,
                                            !cmbGmina.Enabled ? 0 : int.Parse(cmbGmina.SelectedValue.ToString()),
                                            XSlMiast.ObliczNazwaKlucz(txtNazwa.Text),
                                            cmbKraj.SelectedValue.ToString(),
                                            "",
                                            "",
                                            mw,
                                            upr.Login,
                                            DateTime.Now);
                
                // If the name key already exists in the country, FrmMiastaPodobne is shown with
                // the candidate. A false result returns without inserting and leaves the form
                // open.
                if(XSlMiast.CzyIstniejeNazwaKluczWKraju(
                                            XSlMiast.ObliczNazwaKlucz(txtNazwa.Text),
                                            cmbKraj.SelectedValue.ToString())) {
                    FrmMiastaPodobne dg = new FrmMiastaPodobne(xSlMiast);
                    bool wynik = dg.ShowDialog(this);
                    if(wynik == false) {
                        return;
                    }
                }

                try {
                    cntrl.IntDodaj(xSlMiast);
                } catch(Exception xcp) {
                    OknaDialogowe.DodawanieNiePowiodloSie(this, xcp);
                    xSlMiast = null;
                    return;
                }
            }
            Close();
        }

        private void btnAnuluj_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// A pick in the country search reloads ds, then selects the country by its code and puts
        /// its naPL value into the combo text. The local cntrl hides the field of the same name.
        /// </summary>
        private void btnKrajSzukaj_Click(object sender, EventArgs e) {
            CntrlXPanstwa cntrl = new CntrlXPanstwa(upr);
            XPanstwa xPanstwa = cntrl.Search(this);
            if(xPanstwa != null) {
                SetData();
                cmbKraj.SelectedValue = xPanstwa.syKraj;
                cmbKraj.Text = xPanstwa.naPL;
            }
        }

        /// <summary>
        /// The voivodeship, county and commune search handlers follow one pattern. Each reloads ds,
        /// sets the country to "PL" (this form offers a division only there), then lets UpdateAll
        /// select the pick in mode 0, 1 or 2.
        /// </summary>
        private void btnWojewodztwoSzukaj_Click(object sender, EventArgs e) {
            CntrlXSlWoj cntrl = new CntrlXSlWoj(upr);
            XSlWoj xSlWoj = cntrl.Szukaj(this);
            if(xSlWoj != null) {
                SetData();
                cmbKraj.SelectedValue = "PL";
                UpdateAll(xSlWoj.syWoj, 0);
            }
        }

        private void btnPowiatSzukaj_Click(object sender, EventArgs e) {
            CntrlXSlPow cntrl = new CntrlXSlPow(upr);
            XSlPow xSlPow = cntrl.Szukaj(this);
            if(xSlPow != null) {
                SetData();
                cmbKraj.SelectedValue = "PL";
                UpdateAll(xSlPow.lpPow.ToString(), 1);
            }

        }

        private void btnGminaSzukaj_Click(object sender, EventArgs e) {
            CntrlXSlGmin cntrl = new CntrlXSlGmin(upr);
            XSlGmin xSlGmin = cntrl.Szukaj(this);
            if(xSlGmin != null) {
                SetData();
                cmbKraj.SelectedValue = "PL";
                UpdateAll(xSlGmin.lpGmina.ToString(), 2);
            }
        }

        /// <summary>
        /// For a non-Polish country, asks XSlMiast.TestMiasto about the name; a Polish place passes
        /// with no check.
        /// </summary>
        private bool Testmiasto() {
            if (cmbKraj.SelectedValue.ToString() != "PL") {
                return XSlMiast.TestMiasto(txtNazwa.Text, cmbKraj.SelectedValue.ToString());
            }
            return true;
        }

        /// <summary>
        /// For country code "PL", enables and requires the three division combos, enables their
        /// search buttons, the grid and the postal-code box, and clears their errors. Any other
        /// code empties, disables and un-requires them, so validation passes without a commune. The
        /// empty catch absorbs the null SelectedValue seen when no country is selected.
        /// </summary>
        private void cmbKraj_SelectedValueChanged(object sender, EventArgs e) {
            try {
                if (cmbKraj.SelectedValue.ToString() == "PL") {
                    cmbWoj.Enabled = true;
                    cmbPow.Enabled = true;
                    cmbGmina.Enabled = true;
                    dgMain.Visible = true;
                    dgMain.Enabled = true;
                    cmbGmina._Wymagane = true;
                    cmbPow._Wymagane = true;
                    cmbWoj._Wymagane = true;
                    cmbWoj._ClearErrors();
                    cmbPow._ClearErrors();
                    cmbGmina._ClearErrors();
                    btnGminaSzukaj.Enabled = true;
                    btnPowiatSzukaj.Enabled = true;
                    btnWojewodztwoSzukaj.Enabled = true;
                    txtKodPocztowy.Enabled = true;
                } else {
                    cmbWoj.SelectedIndex = -1;
                    cmbPow.SelectedIndex = -1;
                    cmbGmina.SelectedIndex = -1;
                    cmbWoj.Text = "";
                    cmbPow.Text = "";
                    cmbGmina.Text = "";
                    cmbWoj.Enabled = false;
                    cmbPow.Enabled = false;
                    cmbGmina.Enabled = false;
                    dgMain.Enabled = false;
                    dgMain.Visible = false;
                    cmbGmina._Wymagane = false;
                    cmbPow._Wymagane = false;
                    cmbWoj._Wymagane = false;
                    cmbWoj._ClearErrors();
                    cmbPow._ClearErrors();
                    cmbGmina._ClearErrors();
                    btnGminaSzukaj.Enabled = false;
                    btnPowiatSzukaj.Enabled = false;
                    btnWojewodztwoSzukaj.Enabled = false;
                    txtKodPocztowy.Enabled = false;
                }
            } catch {
            }
        }

        /// <summary>
        /// Central selector for the division. wartosc is a code at the level given by tryb: 0 is a
        /// voivodeship, 1 a county id, 2 a commune id from a combo or a search, 3 a commune id from
        /// the grid. An empty wartosc clears that level and the ones below it. A non-empty code is
        /// resolved upward to its parents, and each combo gets both SelectedValue and Text.
        /// </summary>
        private void UpdateAll(string wartosc, int tryb) {

            // Setting SelectedValue and Text below raises the combos' TextChanged handlers. Those
            // handlers call back here and return at once while zmiana is set.
            if (zmiana) return;

            zmiana = true;
            // Failed lookups, such as an unknown code or int.Parse of a non-number, end in the
            // empty catch and keep whatever was already set. The error clearing below still runs,
            // and zmiana is reset.
            try {
                switch (tryb) {
                    case 0:
                        if (wartosc == "") {
                            filterWoj = "";
                            filterPow = "";
                            UpdateFilter();
                            cmbWoj.SelectedValue = -1;
                            cmbPow.SelectedValue = -1;
                            cmbGmina.SelectedValue = -1;

                        } else {
                            // Example: voivodeship code c sets filterWoj to c and filterPow to "".
                            // UpdateFilter then filters the grid, communes and counties by
                            // SyWoj='c', and the county and commune combos go back to no
                            // selection.
                            XSlWoj xSlWoj = XSlWoj.DajObiekt(wartosc);
                            filterWoj = xSlWoj.syWoj;
                            filterPow = "";
                            UpdateFilter();
                            cmbWoj.SelectedValue = xSlWoj.syWoj;
                            cmbWoj.Text = xSlWoj.nWojew;
                            cmbPow.SelectedValue = -1;
                            cmbGmina.SelectedValue = -1;
                        }
                        break;
                    case 1:
                        if (wartosc == "") {
                            filterPow = "";
                            UpdateFilter();
                            cmbPow.SelectedValue = -1;
                            cmbGmina.SelectedValue = -1;

                        } else {
                            // A county id is resolved to its voivodeship so that both filters get
                            // a value. With filterPow set, UpdateFilter switches to LpPow: county
                            // 12 gives LpPow=12 on the grid, the communes and the counties.
                            XSlPow xSlPow = XSlPow.DajObiekt(int.Parse(wartosc));
                            XSlWoj xSlWoj = XSlWoj.DajObiekt(xSlPow.syWoj);
                            filterWoj = xSlWoj.syWoj;
                            filterPow = xSlPow.lpPow.ToString();
                            UpdateFilter();
                            cmbWoj.SelectedValue = xSlWoj.syWoj;
                            cmbWoj.Text = xSlWoj.nWojew;
                            cmbPow.SelectedValue = xSlPow.lpPow;
                            cmbPow.Text = xSlPow.nPowiat;
                            cmbGmina.SelectedValue = -1;
                        }
                        break;
                    case 2:
                        // An empty commune clears only the commune combo and keeps the current
                        // filters.
                        if (wartosc == "") {
                            cmbGmina.SelectedValue = -1;

                        } else {
                            // Resolves commune, then county, then voivodeship. After all three are
                            // selected, the grid cursor moves to the row whose LpGmina matches.
                            XSlGmin xSlGmin = XSlGmin.GetByNo(int.Parse(wartosc));
                            XSlPow xSlPow = XSlPow.DajObiekt(xSlGmin.lpPow);
                            XSlWoj xSlWoj = XSlWoj.DajObiekt(xSlPow.syWoj);
                            filterWoj = xSlWoj.syWoj;
                            filterPow = xSlPow.lpPow.ToString();
                            UpdateFilter();
                            cmbWoj.SelectedValue = xSlWoj.syWoj;
                            cmbWoj.Text = xSlWoj.nWojew;
                            cmbPow.SelectedValue = xSlPow.lpPow;
                            cmbPow.Text = xSlPow.nPowiat;
                            cmbGmina.SelectedValue = xSlGmin.lpGmina;
                            cmbGmina.Text = xSlGmin.nGmina;
                            //?prozycjonowanie
                            dgMain._UstawNaWierszu("LpGmina", xSlGmin.lpGmina.ToString());
                        }
                        break;
                    // Same as mode 2 without moving the grid, since dgMain_DoubleClick calls it
                    // with the grid's current row.
                    case 3:
                        if (wartosc == "") {
                            cmbGmina.SelectedValue = -1;

                        } else {
                            XSlGmin xSlGmin = XSlGmin.GetByNo(int.Parse(wartosc));
                            XSlPow xSlPow = XSlPow.DajObiekt(xSlGmin.lpPow);
                            XSlWoj xSlWoj = XSlWoj.DajObiekt(xSlPow.syWoj);
                            filterWoj = xSlWoj.syWoj;
                            filterPow = xSlPow.lpPow.ToString();
                            UpdateFilter();
                            cmbWoj.SelectedValue = xSlWoj.syWoj;
                            cmbWoj.Text = xSlWoj.nWojew;
                            cmbPow.SelectedValue = xSlPow.lpPow;
                            cmbPow.Text = xSlPow.nPowiat;
                            cmbGmina.SelectedValue = xSlGmin.lpGmina;
                            cmbGmina.Text = xSlGmin.nGmina;
                        }
                        break;
                }
            } catch {
            }
            // txtNazwa__CustomValidation reads the commune that may just have changed, so the name
            // is checked again here. The three combos' errors are then cleared after their values
            // were set in code.
            txtNazwa._IsOk();
            cmbWoj._ClearErrors();
            cmbPow._ClearErrors();
            cmbGmina._ClearErrors();
            zmiana = false;

        }

        /// <summary>
        /// Empty text clears the division from the voivodeship down. Otherwise a loaded row whose
        /// name matches when both are upper-cased, but is spelled differently, rewrites the text to
        /// the stored spelling and selects that row. That assignment raises this handler again,
        /// which now finds an exact spelling. With no selection, SelectedValue.ToString throws and
        /// the empty catch swallows it.
        /// </summary>
        private void cmbWoj_TextChanged(object sender, EventArgs e) {
            if(cmbWoj.Text == "") {
                UpdateAll("", 0);
            } else {
                try {
                    foreach (DSXSlMiastModyfikacja.XSlWojRow row in ds.XSlWoj) {
                        if (cmbWoj.Text.ToUpper() == row.NWojew.ToUpper()
                            &&
                            cmbWoj.Text != row.NWojew) {
                            cmbWoj.Text = row.NWojew;
                            cmbWoj.SelectedValue = row.SyWoj;
                            break;
                        }
                    }
                    UpdateAll(cmbWoj.SelectedValue.ToString(), 0);
                } catch { }
            }
        }

        /// <summary>
        /// Same pattern for counties, passing the county id to UpdateAll in mode 1.
        /// </summary>
        private void cmbPow_TextChanged(object sender, EventArgs e) {
            if(cmbPow.Text == "") {
                UpdateAll("", 1);
            } else {
                try {
                    foreach (DSXSlMiastModyfikacja.XSlPowRow row in ds.XSlPow) {
                        if (cmbPow.Text.ToUpper() == row.NPowiat.ToUpper()
                            &&
                            cmbPow.Text != row.NPowiat) {
                            cmbPow.Text = row.NPowiat;
                            cmbPow.SelectedValue = row.LpPow;
                            break;
                        }
                    }
                    UpdateAll(cmbPow.SelectedValue.ToString(), 1);
                } catch { }
            }
        }

        /// <summary>
        /// Same pattern for communes, passing the commune id to UpdateAll in mode 2.
        /// </summary>
        private void cmbGmina_TextChanged(object sender, EventArgs e) {
            if(cmbGmina.Text == "") {
                UpdateAll("", 2);
            } else {
                try {
                    foreach (DSXSlMiastModyfikacja.XSlGminRow row in ds.XSlGmin) {
                        if (cmbGmina.Text.ToUpper() == row.NGmina.ToUpper()
                            &&
                            cmbGmina.Text != row.NGmina) {
                            cmbGmina.Text = row.NGmina;
                            cmbGmina.SelectedValue = row.LpGmina;
                            break;
                        }
                    }
                    UpdateAll(cmbGmina.SelectedValue.ToString(), 2);
                } catch { }
            }
        }

        /// <summary>
        /// Three filter states, shared by the grid, commune and county sources. With both values
        /// empty, every row shows. With only filterWoj set, the filter is SyWoj='code'. Any
        /// filterPow gives LpPow=id, whatever filterWoj holds. bdsWoj is not filtered here.
        /// </summary>
        private void UpdateFilter() {
            if(filterWoj == "" && filterPow == "") {
                bdsGrid.Filter = "";
                bdsGmi.Filter = "";
                bdsPow.Filter = "";
            } else if(filterWoj != "" && filterPow == "") {
                bdsGrid.Filter = "SyWoj='" + filterWoj + "'";
                bdsGmi.Filter = "SyWoj='" + filterWoj + "'";
                bdsPow.Filter = "SyWoj='" + filterWoj + "'";
            } else {
                bdsGrid.Filter = "LpPow=" + filterPow;
                bdsGmi.Filter = "LpPow=" + filterPow;
                bdsPow.Filter = "LpPow=" + filterPow;
            }
        }

        private void FrmXSlMiastDM_VisibleChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// Only with a current record (index above -1) is the row's LpGmina passed to UpdateAll in
        /// mode 3.
        /// </summary>
        private void dgMain_DoubleClick(object sender, EventArgs e) {
            if(dgMain._BiezacyRekordIndeks > -1) {
                UpdateAll(dgMain._BiezacyRekord["LpGmina"].ToString(), 3);
            }
        }

        /// <summary>
        /// Clearing the county text from the keyboard resets the county and commune levels through
        /// UpdateAll's empty branch.
        /// </summary>
        private void cmbPow_KeyUp(object sender, KeyEventArgs e) {
            if(cmbPow.Text == "") {
                UpdateAll("", 1);
            }
        }

        /// <summary>
        /// Trims the name when focus leaves, so the stored name and its key carry no edge spaces.
        /// </summary>
        private void txtNazwa_Leave(object sender, EventArgs e) {
            txtNazwa.Text = txtNazwa.Text.Trim();        
        }

        /// <summary>
        /// Checks run only once a commune is chosen, and an edit that keeps the original name,
        /// ignoring case, skips both. A name key already present in the country gives a
        /// non-critical warning. A name reported by CzyIstniejeNazwaWGminie is critical, and since
        /// it runs second it overwrites the warning. Exceptions in either lookup are ignored.
        /// </summary>
        private void txtNazwa__CustomValidation(object sender, Formy.CustomValidationEventArgs e) {
            if(cmbGmina.SelectedValue != null && cmbGmina.Text != "") {
                try {
                    if((!modyfikacja ||
                        !String.Equals(modyfikowany.nMiasta,
                            txtNazwa.Text,
                            StringComparison.CurrentCultureIgnoreCase))
                        &&
                        XSlMiast.CzyIstniejeNazwaKluczWKraju(
                        XSlMiast.ObliczNazwaKlucz(txtNazwa.Text),
                        cmbKraj.SelectedValue.ToString())) {
                        e.ErrorMessage = "Miasto o podobnej nazwie już istnieje w tym kraju. Można kontynuować";
                        e.CriticalError = false;
                    }
                } catch { }
                try {
                    if((!modyfikacja ||
                        !String.Equals(modyfikowany.nMiasta,
                            txtNazwa.Text,
                            StringComparison.CurrentCultureIgnoreCase))
                        &&
                        XSlMiast.CzyIstniejeNazwaWGminie(
                        txtNazwa.Text,
                        int.Parse(cmbGmina.SelectedValue.ToString()))) {
                        e.ErrorMessage = "Miasto o tej nazwie już istnieje w tej gminie";
                        e.CriticalError = true;
                    }
                } catch {
                }
            }

        }

        private void txtNazwa_TextChanged(object sender, EventArgs e) {
        }

        private void label1_Click(object sender, EventArgs e) {

        }

        /// <summary>
        /// A new entry defaults to "PL" with no division, picks "Miasto", shows unfiltered lists
        /// and puts focus on the country. An edit with a commune runs UpdateAll mode 2 again once
        /// the form is shown.
        /// </summary>
        private void FrmXSlMiastDM_Shown(object sender, EventArgs e) {
            if (!modyfikacja) {
                cmbKraj.SelectedValue = "PL";
                cmbWoj.SelectedValue = -1;
                cmbPow.SelectedValue = -1;
                cmbGmina.SelectedValue = -1;
                cmbMiastoWies.SelectedIndex = 0;
                filterPow = "";
                filterWoj = "";
                UpdateFilter();
                txtNazwa._ClearErrors();
                this.cmbKraj.Select();
            } else {
                if (modyfikowany.lpGmina > 0) {
                    UpdateAll(modyfikowany.lpGmina.ToString(), 2);
                }
            }
        }

        /// <summary>
        /// F5 in each combo opens the same search dialog as the button labelled F5 beside it.
        /// </summary>
        private void cmbKraj_KeyDown(object sender, KeyEventArgs e) {
            if(e.KeyCode == Keys.F5) {
                btnKrajSzukaj_Click(null, null);
            }
        }

        private void cmbWoj_KeyDown(object sender, KeyEventArgs e) {
            if(e.KeyCode == Keys.F5) {
                btnWojewodztwoSzukaj_Click(null, null);
            }

        }

        private void cmbPow_KeyDown(object sender, KeyEventArgs e) {
            if(e.KeyCode == Keys.F5) {
                btnPowiatSzukaj_Click(null, null);
            }
        }

        private void cmbGmina_KeyDown(object sender, KeyEventArgs e) {
            if(e.KeyCode == Keys.F5) {
                btnGminaSzukaj_Click(null, null);
            }

        }

        /// <summary>
        /// A null SelectedValue is a critical error. Empty text asks the user to choose; typed text
        /// that matches no list item says the value is missing from the dictionary. The county and
        /// commune checks below do the same.
        /// </summary>
        private void cmbWoj__CustomValidation(object sender, Formy.CustomValidationEventArgs e) {
            if(cmbWoj.SelectedValue == null) {
                e.CriticalError = true;
                if(cmbWoj.Text == "") {
                    e.ErrorMessage = "Proszę wybrać województwo";
                } else {
                    e.ErrorMessage = "Wpisana wartość nie wystepuje w bazie danych. Proszę dopisać województwo do słownika województw albo wybrać z listy rozwijanej";
                }
            }
        }

        private void cmbPow__CustomValidation(object sender, Formy.CustomValidationEventArgs e) {
            if(cmbPow.SelectedValue == null) {
                e.CriticalError = true;
                if(cmbPow.Text == "") {
                    e.ErrorMessage = "Proszę wybrać powiat";
                } else {
                    e.ErrorMessage = "Wpisana wartość nie wystepuje w bazie danych. Proszę dopisać powiat do słownika powiatów albo wybrać z listy rozwijanej";
                }
            }


        }

        private void cmbGmina__CustomValidation(object sender, Formy.CustomValidationEventArgs e) {
            if(cmbGmina.SelectedValue == null) {
                e.CriticalError = true;
                if(cmbGmina.Text == "") {
                    e.ErrorMessage = "Proszę wybrać gminę";
                } else {
                    e.ErrorMessage = "Wpisana wartość nie wystepuje w bazie danych. Proszę dopisać gminę do słownika gmin albo wybrać z listy rozwijanej";
                }
            }
        }

        /// <summary>
        /// Looks up the code only for 5 characters, or for 6 that parse as a number with the dash
        /// removed, each above 0. For example, "00-950" gives 950 and passes, while "00000" does
        /// not. The service call runs synchronously on each such change. Any exception, from
        /// parsing or from the service, is swallowed.
        /// </summary>
        private void txtKodPocztowy_TextChanged(object sender, EventArgs e) {
            try {
                if((txtKodPocztowy.Text.Length == 5 && int.Parse(txtKodPocztowy.Text) > 0) || (txtKodPocztowy.Text.Length == 6 && int.Parse(txtKodPocztowy.Text.Replace("-", "")) > 0)) {
                    pl.infra.services.Services ser = new pl.infra.services.Services();
                    pl.infra.services.PodzialAdministracyjny[] pAdm = ser.DajPodzialAdministracyjnyDlaKoduPocztowego(txtKodPocztowy.Text);
                    // Only the first result is used. It fills the name, then the voivodeship by
                    // name (as given, then upper-cased), the county within it, and the commune
                    // within that county. The chain stops at the first level not found and keeps
                    // the levels already set.
                    if(pAdm.Length > 0) {
                        txtNazwa.Text = pAdm[0].miejscowosc;
                        XSlWoj xSlWoj = XSlWoj.DajObiektNazwa(pAdm[0].wojewodztwo);
                        if(xSlWoj == null) {
                            xSlWoj = XSlWoj.DajObiektNazwa(pAdm[0].wojewodztwo.ToUpper());

                        }
                        if(xSlWoj == null) {
                            return;
                        }
                        cmbWoj.SelectedValue = xSlWoj.syWoj;
                        XSlPow xSlPow = XSlPow.DajObiekt(xSlWoj.syWoj, pAdm[0].powiat);
                        if(xSlPow == null) {
                            // Retries the county with "m." put before the name. The commune lookup
                            // below retries the same way.
                            xSlPow = XSlPow.DajObiekt(xSlWoj.syWoj, "m." + pAdm[0].powiat);
                            pAdm[0].powiat = "m." + pAdm[0].powiat;
                        }
                        if(xSlPow == null) {
                            return;
                        }
                        cmbPow.SelectedValue = xSlPow.lpPow;
                        XSlGmin xSlGmin = XSlGmin.GetByCountyAndName(xSlPow.lpPow, pAdm[0].gmina);
                        if(xSlGmin == null) {
                            xSlGmin = XSlGmin.GetByCountyAndName(xSlPow.lpPow, "m." + pAdm[0].gmina);
                            pAdm[0].gmina = "m." + pAdm[0].gmina;
                        }
                        if(xSlGmin == null) {
                            return;
                        }
                        cmbGmina.SelectedValue = xSlGmin.lpGmina;
                    }
                }
            } catch {
                    
            }
        }

    }
}
