/*
 * Hosts four translation editors as borderless child forms inside the pages of one tab control.
 * Each editor is created the first time its tab is selected and kept in that page's Tag. The Load
 * handler creates the editor for the tab that is selected at startup. Every editor's
 * language-change and language-list-change events come back to this form, which passes them on to
 * the other editors already created. The form also remembers the last chosen language in jezyk, so
 * an editor created later starts with that language.
 */
using System;
using System.Windows.Forms;

using Infra.Bezpieczenstwo;
using Infra.XInfra.Wspolne;
using Infra.Formy;

namespace Infra.KP.RaportyOZatrudnionych
{
    public partial class FrmTlumaczRaportyOZatrudnionych : Form
    {
        #region Pola prywatne

        /// <summary>
        /// Passed to the title, column and question editors; the report-text editor is built
        /// without it.
        /// </summary>
        CntrlRaportyOZatrudnionych cntrl;
        private Uprawnienia upr;

        #endregion

        #region Konstruktory i destruktory

        public FrmTlumaczRaportyOZatrudnionych(CntrlRaportyOZatrudnionych cntrl, Uprawnienia upr)
        {
            InitializeComponent();
            infraFormExtender.ExtendForm();

            this.upr = upr;
            this.cntrl = cntrl;
        }

        #endregion

        #region Właściwości

        /// <summary>
        /// Holds the language last reported by any editor; starts empty and is given to each editor
        /// when it is created.
        /// </summary>
        string jezyk = string.Empty;

        #endregion



        #region Zdarzenia

        private void FrmTlumaczRaportyOZatrudnionych_Load(object sender, EventArgs e)
        {
            // The tab selected at startup gets no Selecting event, so the handler is called by
            // hand to create its editor.
            tcZakladki_Selecting(tcZakladki, new TabControlCancelEventArgs(tcZakladki.SelectedTab, tcZakladki.SelectedIndex, false, TabControlAction.Selecting));
        }

        private void tcZakladki_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // A null Tag means the page has no editor yet; once one is stored, later selections
            // skip creation, so each tab gets at most one editor while the form lives.
            if (e.TabPage.Tag == null)
            {
                Form frm = null;

                if (e.TabPage == tabTeksty)
                {
                    FrmTlumaczTeksty frmTlumaczTeksty = new FrmTlumaczTeksty(upr);
                    frmTlumaczTeksty.Jezyk = jezyk;
                    frmTlumaczTeksty.ZmianaJezyka += new EventHandler(frmTeksty_ZmianaJezyka);
                    frmTlumaczTeksty.ZmianaListyJezykow += new EventHandler(frmTeksty_ZmianaListyJezykow);
                    frm = frmTlumaczTeksty;
                }
                else if (e.TabPage == tabTytuly)
                {
                    FrmTlumaczTytuly frmTlumaczTytuly = new FrmTlumaczTytuly(cntrl, upr);
                    frmTlumaczTytuly.Jezyk = jezyk;
                    frmTlumaczTytuly.ZmianaJezyka += new EventHandler(frmTeksty_ZmianaJezyka);
                    frmTlumaczTytuly.ZmianaListyJezykow += new EventHandler(frmTeksty_ZmianaListyJezykow);
                    frm = frmTlumaczTytuly;
                }
                else if (e.TabPage == tabKolumny)
                {
                    FrmTlumaczKolumny frmTlumaczKolumny = new FrmTlumaczKolumny(cntrl, upr);
                    frmTlumaczKolumny.Jezyk = jezyk;
                    frmTlumaczKolumny.ZmianaJezyka += new EventHandler(frmTeksty_ZmianaJezyka);
                    frmTlumaczKolumny.ZmianaListyJezykow += new EventHandler(frmTeksty_ZmianaListyJezykow);
                    frm = frmTlumaczKolumny;
                }
                else if (e.TabPage == tabPytania)
                {
                    FrmTlumaczPytania frmTlumaczPytania = new FrmTlumaczPytania(cntrl, upr);
                    frmTlumaczPytania.Jezyk = jezyk;
                    frmTlumaczPytania.ZmianaJezyka += new EventHandler(frmTeksty_ZmianaJezyka);
                    frmTlumaczPytania.ZmianaListyJezykow += new EventHandler(frmTeksty_ZmianaListyJezykow);
                    frm = frmTlumaczPytania;
                }

                // Stays null only for a page that is none of the four known tabs.
                if (frm != null)
                {
                    // The Tag is set before Show because the editor can raise events while
                    // loading: the text editor's Load fills its language list, which raises
                    // ZmianaJezyka. With the Tag already set, the handlers see the sender as this
                    // page's own editor and do not push the value back to it.
                    e.TabPage.Tag = frm;
                    // A form must stop being top-level before it can be given a parent control;
                    // otherwise assigning Parent throws.
                    frm.TopLevel = false;
                    frm.FormBorderStyle = FormBorderStyle.None;

                    frm.Parent = e.TabPage;
                    frm.Dock = DockStyle.Fill;
                    frm.Show();
                }
            }
        }

        /// <summary>
        /// Every created editor except the sender reloads its language list and keeps its current
        /// selection. The sender already reloaded its own list.
        /// </summary>
        void frmTeksty_ZmianaListyJezykow(object sender, EventArgs e)
        {
            if (tabTeksty.Tag != null && sender != tabTeksty.Tag)
            {
                FrmTlumaczTeksty frmTlumaczTeksty = (FrmTlumaczTeksty)tabTeksty.Tag;
                frmTlumaczTeksty.OdswiezJezyki(frmTlumaczTeksty.Jezyk);
            }
            if (tabTytuly.Tag != null && sender != tabTytuly.Tag)
            {
                FrmTlumaczTytuly frmTlumaczTytuly = (FrmTlumaczTytuly)tabTytuly.Tag;
                frmTlumaczTytuly.OdswiezJezyki(frmTlumaczTytuly.Jezyk);
            }
            if (tabKolumny.Tag != null && sender != tabKolumny.Tag)
            {
                FrmTlumaczKolumny frmTlumaczKolumny = (FrmTlumaczKolumny)tabKolumny.Tag;
                frmTlumaczKolumny.OdswiezJezyki(frmTlumaczKolumny.Jezyk);
            }
            if (tabPytania.Tag != null && sender != tabPytania.Tag)
            {
                FrmTlumaczPytania frmTlumaczPytania = (FrmTlumaczPytania)tabPytania.Tag;
                frmTlumaczPytania.OdswiezJezyki(frmTlumaczPytania.Jezyk);
            }
        }

        void frmTeksty_ZmianaJezyka(object sender, EventArgs e)
        {
            // The sender must implement IFormaTlumaczenia. The shared language is recorded first,
            // so tabs opened later start with it.
            Infra.XInfra.Wspolne.IFormaTlumaczenia frmZrodlo = (Infra.XInfra.Wspolne.IFormaTlumaczenia)sender;
            jezyk = frmZrodlo.Jezyk;

            // Setting Jezyk on another editor may raise ZmianaJezyka again from that editor. The
            // loop ends because, in the text editor, Jezyk changes the combo only when the value
            // differs, so the second pass changes nothing.
            if (tabTeksty.Tag != null && sender != tabTeksty.Tag)
            {
                FrmTlumaczTeksty frmTlumaczTeksty = (FrmTlumaczTeksty)tabTeksty.Tag;
                frmTlumaczTeksty.Jezyk = jezyk;
            }
            if (tabTytuly.Tag != null && sender != tabTytuly.Tag)
            {
                FrmTlumaczTytuly frmTlumaczTytuly = (FrmTlumaczTytuly)tabTytuly.Tag;
                frmTlumaczTytuly.Jezyk = jezyk;
            }
            if (tabKolumny.Tag != null && sender != tabKolumny.Tag)
            {
                FrmTlumaczKolumny frmTlumaczKolumny = (FrmTlumaczKolumny)tabKolumny.Tag;
                frmTlumaczKolumny.Jezyk = jezyk;
            }
            if (tabPytania.Tag != null && sender != tabPytania.Tag)
            {
                FrmTlumaczPytania frmTlumaczPytania = (FrmTlumaczPytania)tabPytania.Tag;
                frmTlumaczPytania.Jezyk = jezyk;
            }
        }

        #endregion
    }
}
