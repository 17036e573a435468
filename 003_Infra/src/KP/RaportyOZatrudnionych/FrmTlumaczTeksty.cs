/*
 * Lets the user translate report texts for one print symbol at a time. A toolbar picks a target
 * language and a print symbol. Picking any symbol other than the "(brak)" entry at index 0 builds
 * a PrintTranslationController for that symbol and embeds the window it returns, replacing the
 * previous one. Language changes are raised as ZmianaJezyka and passed on to the current
 * controller. The "..." button opens the language dictionary and raises ZmianaListyJezykow. Jezyk
 * may be set before the form is created; the value is kept in jezykPoczatkowy and used by Load
 * when the language list is filled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using Infra.Bezpieczenstwo;
using Wydruki.Podstawy;
using Infra.XInfra;
using Infra.XInfra.Wspolne;
using Infra.Formy;
namespace Infra.KP.RaportyOZatrudnionych
{
    public partial class FrmTlumaczTeksty : Form, IFormaTlumaczenia
    {
        private Uprawnienia upr = null;
        #region Uchwyty

        /// <summary>
        /// Null until the first real symbol is chosen, then replaced by a new controller with every
        /// later symbol choice.
        /// </summary>
        private PrintTranslationController cntrlJezyki = null;

        #endregion


        string staryTekst = "";
        /// <summary>
        /// The translation window embedded in the content panel, or null when none is shown.
        /// </summary>
        Form pnlTlumaczenieTekstow = null;

        string jezykPoczatkowy = string.Empty;

        /// <summary>
        /// Before the form is created, reads and writes go to jezykPoczatkowy. After that, the
        /// getter returns the selected combo item, or null when the list is empty.
        /// </summary>
        public string Jezyk
        {
            get
            {
                string result = null;
                if (!Created)
                {
                    result = jezykPoczatkowy;
                }
                else
                {
                    if (cmbJezyki.Items.Count > 0)
                    {
                        result = (string)cmbJezyki.SelectedItem;
                    }
                }
                return result;
            }
            set
            {
                if (!Created)
                {
                    jezykPoczatkowy = value;
                }
                else
                {
                    // Skipping an equal value avoids firing SelectedIndexChanged, and through it
                    // ZmianaJezyka, when the host pushes this form's own language back.
                    if (value != Jezyk)
                    {
                        try
                        {
                            cmbJezyki.Text = value;
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        public event EventHandler ZmianaListyJezykow;

        public event EventHandler ZmianaJezyka;
        #region Konstruktory

        public FrmTlumaczTeksty(Uprawnienia upr)
        {
            InitializeComponent();

            //ustawienie kolejność wyświetlenia w ToolStripie z painelami
            Infra.Formy.Narzedzia.PoprawUlozenieToolStrip(toolStripContainer1.TopToolStripPanel);

            this.upr = upr;

        }

        #endregion

        private void UstawOknoDlaSymboluWydruku()
        {
            // Index 0 is the "(brak)" entry added by OdswiezSymboleWydrukow, so it shows the
            // placeholder label and no translation window.
            if (cmbSymbolWydruku.SelectedIndex == 0)
            {
                pnlWybierzSymbolWydruku.Visible = true;
                UsunPanelTlumaczeniaTekstow();
            }
            else
            {
                pnlWybierzSymbolWydruku.Visible = false;
                cntrlJezyki = new PrintTranslationController(upr, "NKP", (string)cmbSymbolWydruku.SelectedItem);
                // The old window is removed and disposed before the new controller's window takes
                // its place.
                UsunPanelTlumaczeniaTekstow();

                // The window opens in the language selected now; later changes reach it through
                // ChangeLanguage.
                pnlTlumaczenieTekstow = cntrlJezyki.GetWindow(Jezyk);

                // Must stop being top-level before it can be parented into the content panel.
                pnlTlumaczenieTekstow.TopLevel = false;
                pnlTlumaczenieTekstow.FormBorderStyle = FormBorderStyle.None;

                pnlTlumaczenieTekstow.Parent = toolStripContainer1.ContentPanel;
                pnlTlumaczenieTekstow.Dock = DockStyle.Fill;
                pnlTlumaczenieTekstow.Show();
            }
        }

        private void UsunPanelTlumaczeniaTekstow()
        {
            if (pnlTlumaczenieTekstow != null)
            {
                // The window is detached from the panel, disposed and set to null, so a repeated
                // call does nothing.
                this.toolStripContainer1.ContentPanel.Controls.Remove(pnlTlumaczenieTekstow);
                pnlTlumaczenieTekstow.Dispose();
                pnlTlumaczenieTekstow = null;
            }
        }

        public void OdswiezJezyki(string wybranyJezyk)
        {
            // Reloads the language rows from the data source and leaves any "PL" symbol out of the
            // combo, whatever its case. Example: rows PL, EN, DE with an empty wybranyJezyk give
            // the items EN and DE, with EN selected. Changing the selection raises ZmianaJezyka.
            dsxJezyki.XJezyki.Clear();
            CntrlXJezyki cntrl = new CntrlXJezyki(upr);
            cntrl.GetData(dsxJezyki);

            cmbJezyki.Items.Clear();
            for (int i = 0; i < dsxJezyki.XJezyki.Rows.Count; i++)
            {
                if (dsxJezyki.XJezyki[i].SyJezyka.ToUpper() == "PL")
                {
                    continue;
                }
                cmbJezyki.Items.Add(dsxJezyki.XJezyki[i].SyJezyka);
            }

            if (!string.IsNullOrEmpty(wybranyJezyk) && wybranyJezyk.ToUpper() != "PL")
                cmbJezyki.Text = wybranyJezyk;
            else if (cmbJezyki.Items.Count > 0)
            {
                cmbJezyki.SelectedIndex = 0;
            }
        }

        private void OdswiezSymboleWydrukow()
        {
            string[] symbole = PrintTranslationController.DajSymboleWydrukowZMaski("NKP", "KP-RK-R%");
            cmbSymbolWydruku.Items.Clear();
            // Kept first so that index 0 always means no symbol chosen.
            cmbSymbolWydruku.Items.Add("(brak)");
            foreach (string item in symbole)
            {
                cmbSymbolWydruku.Items.Add(item);
            }
        }

        protected virtual void OnZmianaJezyka(EventArgs e)
        {
            if (ZmianaJezyka != null)
            {
                // The form passes itself as sender; the host compares the sender with its tab Tags
                // to skip this form.
                ZmianaJezyka(this, e);
            }
        }

        protected virtual void OnZmianaListyJezykow(EventArgs e)
        {
            if (ZmianaListyJezykow != null)
            {
                ZmianaListyJezykow(this,e);
            }
        }


        private void FrmTlumaczTeksty_Load(object sender, EventArgs e)
        {
            // Adds the extender only when this form runs on its own; the host sets TopLevel to
            // false before Show, so an embedded editor skips this.
            if (this.TopLevel)
            {
                InfraFormExtender frmExtender = new InfraFormExtender(components);
                this.Controls.Add(frmExtender);
                frmExtender.ExtendForm();
            }

            OdswiezJezyki(jezykPoczatkowy);
            OdswiezSymboleWydrukow();

            lblSymbolWydruku.Visible = true;
            cmbSymbolWydruku.Visible = true;
            stsStatus.Visible = false;
            // Items.Clear in OdswiezSymboleWydrukow leaves SelectedIndex at -1, so on first load
            // index 0 is selected. That fires SelectedIndexChanged and shows the placeholder.
            if (cmbSymbolWydruku.SelectedIndex < 0)
            {
                cmbSymbolWydruku.SelectedIndex = 0;
            }
        }

        #region Obsługa zdarzeń ToolStripa

        private void cmbJezyki_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event is raised before the controller is told, so hosts learn of the change even
            // if ChangeLanguage throws; any exception from it is ignored.
            OnZmianaJezyka(EventArgs.Empty);

            try
            {
                if (cntrlJezyki != null)
                {
                    cntrlJezyki.ChangeLanguage(cmbJezyki.Text);
                }
            }
            catch { }
        }
        #endregion

        private void cmbSymbolWydruku_SelectedIndexChanged(object sender, EventArgs e)
        {
            UstawOknoDlaSymboluWydruku();
        }

        private void infraWordExcelToolStrip1_RefreshClick(EventArgs args, object sender)
        {
            string wybranyJezyk = cmbJezyki.Text;
            OdswiezJezyki(wybranyJezyk);
        }

        private void btnJezyki_Click(object sender, EventArgs e)
        {
            // The dictionary may change the language list, so other editors are told to reload.
            // This form then selects the language picked in the dictionary, or keeps its current
            // one when nothing was picked.
            XJezyki xJ = CntrlXJezyki.DajUchwyt(upr).Szukaj(this);
            OnZmianaListyJezykow(EventArgs.Empty);
            string wybJezyk;
            if (xJ != null)
                wybJezyk = xJ.syJezyka;
            else wybJezyk = Jezyk;
            OdswiezJezyki(wybJezyk);
        }
    }
}
