/*
 * Lets the user browse, add, replace and delete links of type "02" between a paid benefit
 * component (dictionary type Z, with algorithm 8) and its compensation component (type Z with type
 * code WR). Selecting a grid row sets powRow, and UstawFormeDlaSkladnika copies it into the edit
 * fields. Dopisz switches to edit mode through UstawFrm(true). OK validates, writes through
 * XSlSkPlPowiazania and then mirrors the change into the dataset's XSlSkPlPowiazania table so the
 * grid shows it. Both combo validators do nothing while the edit group is disabled, so validation
 * only applies in edit mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Infra.XInfra.XKP;
using Infra.XInfra;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Infra.KP.Slowniki;
using Infra.KP.Kadry.KPPLA;

namespace Infra.KP.Kadry.KPPLA_ZASILKI
{
    /// <summary>
    /// Definiowanie powiązań składników płacowych dla zasiłków minimalnych (wyrównanie ustawowe)
    /// </summary>
    public partial class FrmPlaZasilkiMinimalnyDefinicja : Form
    {

        /// <summary>
        /// Link type written into every link this form creates and used in every lookup of existing
        /// links.
        /// </summary>
        private const string typPowiazania = "02";

        /// <summary>
        /// upr supplies the login stored with new links and is passed to the dictionary lookup;
        /// oknorodzica owns the confirmation box shown when a compensation code is replaced.
        /// </summary>
        private Uprawnienia upr;
        private CntrlKPPla cntrl;
        private IWin32Window oknorodzica;

        /// <summary>
        /// The last resolved components, set by the validators, the search buttons and OK; the
        /// compensation validator compares against zasilek to reject the same code.
        /// </summary>
        private XSlSkPl zasilek;
        private XSlSkPl wyrownanie;

        /// <summary>
        ///  aktualnie wskazany wiersz w gridzie
        /// </summary>
        private DSZasilekMinimalny.XSlSkPlPowiazaniaRow powRow;

        public FrmPlaZasilkiMinimalnyDefinicja(IWin32Window poknorodzica, Uprawnienia upr, CntrlKPPla cntrl, DSZasilekMinimalny ds_)
        {
            InitializeComponent();
            this.upr = upr;
            this.cntrl = cntrl;
            // The dataset is replaced after InitializeComponent, so the bindings made there still
            // point at the form's own dataset until Load rebinds them.
            this.ds = ds_;

            this.oknorodzica = poknorodzica;

            infraFormExtender1.ExtendForm();
        }

        private void FrmPlaZasilkiMinimalnyDefinicja_Load(object sender, EventArgs e)
        {
            // Clearing DataSource before reassigning makes the binding source rebuild against the
            // passed dataset; cmbKodZasilku reads through bsSkladniki, so it follows.
            bsSkladniki.DataSource = null;
            bsSkladniki.DataSource = ds;
            bsSkladniki.DataMember = "XSlSkPl";

            // Preselects the benefit code of the first existing link, if any.
            if (ds.XSlSkPlPowiazania.Count > 0) cmbKodZasilku.SelectedValue = ds.XSlSkPlPowiazania[0].KodSkladnika;


            cmbKodSkladnikaWyrownania.DataSource = null;
            cmbKodSkladnikaWyrownania.DataSource = ds;
            cmbKodSkladnikaWyrownania.DataMember = "XSlSkPl";
            cmbKodSkladnikaWyrownania.DisplayMember  = "KodSkl";

            flexG.DataSource = ds;
            flexG.DataMember = "XSlSkPlPowiazania";


            UstawFrm(false);
        }

        /// <summary>
        /// Copies the current grid row into both combos and both description boxes; each [0] lookup
        /// throws if the code is absent from XSlSkPl.
        /// </summary>
        private void UstawFormeDlaSkladnika()
        {
            // Once the last link is gone, powRow is dropped so the fields keep their values
            // instead of reading a removed row.
            if (ds.XSlSkPlPowiazania.Rows.Count == 0) powRow = null;
            if (powRow != null)
            {

                cmbKodZasilku.SelectedValue = powRow.KodSkladnika;
                cmbKodSkladnikaWyrownania.SelectedValue = powRow.KodSkladnikaPowiazanego;

                zasilek = XSlSkPl.DataRow2XSlSkPl((ds.XSlSkPl.Where(rw => rw.KodSkl == powRow.KodSkladnika).ToArray())[0]);
                wyrownanie = XSlSkPl.DataRow2XSlSkPl((ds.XSlSkPl.Where(rw => rw.KodSkl == powRow.KodSkladnikaPowiazanego).ToArray())[0]);

                txtKodZasilku.Text = zasilek.nazwaSkr;
                txtSkladnikWyrownania.Text = wyrownanie.nazwaSkr;

            }
        }
        /// <summary>
        /// true means edit mode: the edit group opens while add, delete and the grid are locked;
        /// false is browse mode, where delete is enabled only if at least one link exists.
        /// </summary>
        private void UstawFrm(bool edycja)
        {
            grBoxEd.Enabled = edycja;
            btnDopisz.Enabled = !edycja;
            btnUsun.Enabled = !edycja && ds.XSlSkPlPowiazania.Rows.Count > 0;

            flexG.Enabled = !edycja;

        }

        /// <summary>
        /// Three cases: if the benefit has no type "02" link, a new one is written; if it has one
        /// with the same compensation code, nothing is written; if it has one with another code,
        /// the user must confirm the replacement, and the old link is removed before the new one is
        /// added.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            bool nowy = false;

            // On failed validation the form stays in edit mode so the user can correct the fields.
            if ( InfraFormExtender.Validate(this) )
            {

                // Resolves by the combos' text; [0] throws if that text is not a code in XSlSkPl.
                zasilek = XSlSkPl.DataRow2XSlSkPl((ds.XSlSkPl.Where(rw => rw.KodSkl == cmbKodZasilku.Text).ToArray())[0]);
                wyrownanie = XSlSkPl.DataRow2XSlSkPl((ds.XSlSkPl.Where(rw => rw.KodSkl == cmbKodSkladnikaWyrownania.Text).ToArray())[0]);

                // Built before the checks but written only when nowy is set.
                XSlSkPlPowiazania xNowy = new XSlSkPlPowiazania(zasilek.kodSkl, typPowiazania, wyrownanie.kodSkl, true, upr.Login, DateTime.Now);

                if (XSlSkPlPowiazania.CzyIstniejeKodTypPowiazania(zasilek.kodSkl, typPowiazania))
                {
                    bool czyIstniejeKodWyrownania = XSlSkPlPowiazania.CzyIstnieje(zasilek.kodSkl, typPowiazania, wyrownanie.kodSkl);

                    if (!czyIstniejeKodWyrownania) // zmiana, zapytaj czy na pewno?
                    {
                        XSlSkPlPowiazania xStary = XSlSkPlPowiazania.DajObiektPierwszy(zasilek.kodSkl, typPowiazania);
                        string kodStary = xStary.kodSkladnikaPowiazanego;
                        // Answering No returns while still in edit mode, leaving the entered
                        // values for another try.
                        if (MessageBox.Show(oknorodzica, "Dotychczas składnikiem wyrównania był " + kodStary + ". Czy chcesz zmienić składnik wyrównania? ", "Zmiana kodu wyrównania", MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            return;
                        }
                        else
                        { // usuń starego i w pamięci i w bazie
                            nowy = true;

                            xStary.Usun();
                            // The dataset row is matched on both codes; Rows.Remove drops it
                            // outright rather than marking it deleted.
                            DSZasilekMinimalny.XSlSkPlPowiazaniaRow r = ds.XSlSkPlPowiazania.Where(rw => rw.KodSkladnika == xStary.kodSkladnika && rw.KodSkladnikaPowiazanego == xStary.kodSkladnikaPowiazanego).ToArray()[0];
                            ds.XSlSkPlPowiazania.Rows.Remove(r);
                        }
                    } // nowy sam w sobie to zmiana

                }
                else
                {
                    nowy = true;
                }

                if (nowy)
                {
                    xNowy.Dopisz();
                    string opisSkladnika = XSlSkPl.DataRow2XSlSkPl((ds.XSlSkPl.Where(rw => rw.KodSkl == xNowy.kodSkladnika).ToArray())[0]).nazwaSkr;
                    string opisSkladnikaPowiazanego = XSlSkPl.DataRow2XSlSkPl((ds.XSlSkPl.Where(rw => rw.KodSkl == xNowy.kodSkladnikaPowiazanego).ToArray())[0]).nazwaSkr;
                    // Adding the row directly lets the grid show the new link without reloading
                    // from storage.
                    ds.XSlSkPlPowiazania.AddXSlSkPlPowiazaniaRow(xNowy.kodSkladnika, opisSkladnika, typPowiazania, xNowy.kodSkladnikaPowiazanego, opisSkladnikaPowiazanego, true, "", DateTime.Now);

                }

                UstawFrm(false);
            }
            else UstawFrm(true);

        }

        /// <summary>
        /// Opens the component dictionary limited to type Z for the company's period, starting at
        /// the current selection; a chosen component becomes the combo value and zasilek.
        /// </summary>
        private void cmbKodZasilku_OnSzukajClick(object sender, EventArgs args)
        {
            XSlSkPl ptk = null;
           if ( cmbKodZasilku.SelectedValue != null ) ptk = XSlSkPl.DataRow2XSlSkPl((ds.XSlSkPl.Where(rw => rw.KodSkl == cmbKodZasilku.SelectedValue.ToString()).ToArray())[0]);

           CtrlXSlSkPl ctrlXSlSkPl = CtrlXSlSkPl.DajUchwyt(upr);
           XSlSkPl wybrany = ctrlXSlSkPl.WywolanieSlSkPlPomocZPelnaObsluga(CntrlXOkresy.okresFirmy.okresO, new TypSkladnikaPlacy("Z", ""), ptk, this);

            if ( wybrany != null)
            {

                cmbKodZasilku.SelectedValue = wybrany.kodSkl;
                zasilek = wybrany;
            }

 
        }

        /// <summary>
        /// Accepts only a component whose sySlowSkPl is Z (case ignored) and which has algorithm
        /// number 8; the first failed check sets a critical error and returns, so zasilek changes
        /// only when both pass.
        /// </summary>
        private void cmbKodZasilku__CustomValidation(object sender, CustomValidationEventArgs e)
        {
            if (!grBoxEd.Enabled) return; // oznacza czy edytuje dane czy też tylko przegląda
            if (cmbKodZasilku.SelectedValue != null)
            {
                XSlSkPl r;
                r = XSlSkPl.DataRow2XSlSkPl((ds.XSlSkPl.Where(rw => rw.KodSkl == cmbKodZasilku.SelectedValue.ToString()).ToArray())[0]);
                if (r != null)
                {
                    txtKodZasilku.Text = r.nazwaSkr;
                    if (Char.ToUpper(r.sySlowSkPl) != 'Z') { e.CriticalError = true; e.ErrorMessage = "Dopuszczalne są tylko składniki Z"; return; }
                    if (!KPAlgorytmy.CzyIstniejeAlgorytmONumerzeDlaSkladnika(8, r.kodSkl))
                    { 
                        e.CriticalError = true; 
                        e.ErrorMessage = "Ten zasiłek nie jest wyliczany wg ustawy o świadcz. z tytułu choroby i macierzyństwa"; 
                        return; 
                    }
                    zasilek = r;
                }
            }
        }

        /// <summary>
        /// Same lookup limited to type Z with type code WR.
        /// </summary>
        private void cmbKodSkladnikaWyrownania_BtnSzukajClick(object sender, EventArgs e)
        {
            XSlSkPl ptk = null;
            if (cmbKodSkladnikaWyrownania.SelectedValue != null) ptk = XSlSkPl.DataRow2XSlSkPl((ds.XSlSkPl.Where(rw => rw.KodSkl == cmbKodSkladnikaWyrownania.SelectedValue.ToString()).ToArray())[0]);

            CtrlXSlSkPl ctrlXSlSkPl = CtrlXSlSkPl.DajUchwyt(upr);
            XSlSkPl wybrany = ctrlXSlSkPl.WywolanieSlSkPlPomocZPelnaObsluga(CntrlXOkresy.okresFirmy.okresO, new TypSkladnikaPlacy("Z", "WR"), ptk, this);

            if (wybrany != null)
            {
                cmbKodSkladnikaWyrownania.SelectedValue = wybrany.kodSkl;
                // A null value here means the chosen code is not yet in ds.XSlSkPl, so the Z
                // dictionary area is reloaded and both selections are set again.
                if (cmbKodSkladnikaWyrownania.SelectedValue == null)
                {
                    string kod = "";
                    // The benefit code is saved first because clearing the table empties the
                    // combo's list.
                    if (cmbKodZasilku.SelectedValue != null) kod = cmbKodZasilku.Text;
                    // odśwież cmbKodZasilku (dodaj nowy składnik do tablicy i wewnętrznego obiektu tablicy wartości)
                    ds.XSlSkPl.Clear();
                    XSlSkPl.DajObszarSlownika("Z", ds);
                    // wyświetl wybrany
                    cmbKodZasilku.SelectedValue = kod;
                    cmbKodSkladnikaWyrownania.SelectedValue = wybrany.kodSkl;

                }
            }

        }

        /// <summary>
        /// Accepts only a type Z component with type code WR that differs from zasilek as last
        /// resolved; wyrownanie is updated only when all checks pass.
        /// </summary>
        private void cmbKodSkladnikaWyrownania__CustomValidation(object sender, CustomValidationEventArgs e)
        {
            if (!grBoxEd.Enabled) return; // oznacza czy edytuje dane czy też tylko przegląda
            if (cmbKodSkladnikaWyrownania.SelectedValue != null)
            {
                XSlSkPl ptk = XSlSkPl.DataRow2XSlSkPl((ds.XSlSkPl.Where(rw => rw.KodSkl == cmbKodSkladnikaWyrownania.SelectedValue.ToString()).ToArray())[0]);
                if (ptk != null)
                {
                    txtSkladnikWyrownania.Text = ptk.nazwaSkr;
                    if (Char.ToUpper(ptk.sySlowSkPl) != 'Z' || ptk.typSkPl != "WR") { e.CriticalError = true; e.ErrorMessage = "Dopuszczalne są tylko składniki Z z typem WR"; }
                    else if (zasilek != null && ptk.kodSkl == zasilek.kodSkl) { e.CriticalError = true; e.ErrorMessage = "Składnik wyrównania musi być różny od wypłaconego"; }
                    else wyrownanie = ptk;
                }
                else return;
            }
        }

        /// <summary>
        /// The same button is the form's CancelButton and carries DialogResult.OK.
        /// </summary>
        private void btnZamknij_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// anulowanie wyboru
        /// </summary>
        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            UstawFrm(false);
        }

        private void btnDopisz_Click(object sender, EventArgs e)
        {
            UstawFrm(true);
        }

        /// <summary>
        /// Removes the stored link found by its three key fields, then its dataset row;
        /// AcceptChanges commits the removal so the table holds no pending change.
        /// </summary>
        private void btnUsun_Click(object sender, EventArgs e)
        {
            if (powRow != null)
            {
                if (MessageBox.Show("Usunąć to powiązanie", "Potwierdź usunięcie", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    XSlSkPlPowiazania x = XSlSkPlPowiazania.DajObiekt(powRow.KodSkladnika, powRow.TypPowiazania, powRow.KodSkladnikaPowiazanego);

                    x.Usun();

                    ds.XSlSkPlPowiazania.RemoveXSlSkPlPowiazaniaRow(powRow);
                    ds.XSlSkPlPowiazania.AcceptChanges();

                    UstawFormeDlaSkladnika();
                    UstawFrm(false);

                }
            }
        }


        /// <summary>
        /// Maps the new grid row to its data row through DataRowView and refreshes the edit fields;
        /// any exception in that step is swallowed, leaving powRow at its previous value.
        /// </summary>
        private void flexG_AfterRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            if (ds.XSlSkPlPowiazania.Count > 0)
            {
                try
                {
                    powRow = (DSZasilekMinimalny.XSlSkPlPowiazaniaRow)((DataRowView)flexG.Rows[e.NewRange.r1].DataSource).Row;
                    UstawFormeDlaSkladnika();
                }
                catch (Exception)
                {

                }
            }
        }


    }
}
