/*
 * Shows work places as a tree filled from the controller's dataset and lets the user pick one, add
 * one, delete one or set one as default. InitSlMPracy is the only way to build the form;
 * WywolanieInfraMenu and Szukaj then rebuild the tree and show it modally, and Szukaj returns the
 * last picked description. The text box's ReadOnly flag is the mode switch: read-only means
 * browsing, editable means entry started by Dopisz, and OK, Anuluj and the button states all
 * branch on it. Selecting a node parses its name into idkategoriampracy and idmpracy, which decide
 * which buttons are enabled.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Infra.Formy;

using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Pomocnicze;

using Infra.Standardy;

namespace Infra.KP.Slowniki
{
    public partial class SlMPracy : Form, IObslugaWywolaniaInfraMenu, IBazowyWywolaniaInfraMenu
    {

        /// <summary>
        /// Replaced in InitSlMPracy by the controller's dataset, so every tree build reads the
        /// controller's data.
        /// </summary>
        private KPSLMPRACYDataSet kpslmpracyDataSet;

        public Infra.Bezpieczenstwo.Uprawnienia UprawnieniaOperatora { get { return refCtrl.UprawnieniaOperatora; } }

       #region IObslugaWywolaniaInfraMenu Members

        public void WywolanieInfraMenu(IWin32Window oknoRodzica)
        {
            OtwarcieOknaDoEdycji(oknoRodzica);
        }
      #endregion

        #region pola
        /// <summary>
        /// Set only by InitSlMPracy; permissions, saving, deleting and default setting all go
        /// through it.
        /// </summary>
        private CtrlKPSlMPracy refCtrl = null;

        /// <summary>
        /// Node selected when entry mode started, restored when entry ends by OK or Anuluj.
        /// </summary>
        private TreeNode lastselectedNode = null;

        /// <summary>
        /// -1 marks the root or a node name that could not be parsed; categories below 50 and from
        /// 50 up are treated differently.
        /// </summary>
        private int idkategoriampracy = -1;
        private int idmpracy = -1;
        /// <summary>
        /// Returned by Szukaj; filled on every node selection and cleared when Anuluj closes the
        /// dialog in browse mode.
        /// </summary>
        private string opismiejscapracy = "";
        #endregion

        private SlMPracy()
        {
            InitializeComponent();
            this.Text = "Słownik miejsc pracy";
            miejscepracyTextBox.ReadOnly = true;
            //-> wymagalność pola
            InfraFormExtender.DodajDoListy(miejscepracyTextBox, this);
            infraFormExtender.ExtendForm();

            // With no DialogResult the button never closes the dialog by itself, so in entry mode
            // Anuluj only leaves entry mode.
            buttonAnuluj.DialogResult = DialogResult.None;
            infraFormExtender.SupressKeyEvents = true; //inaczej "_KeyUp" buttonAnuluj i tak złapalb Esc
        }

        private void OtwarcieOknaDoEdycji(IWin32Window oknoRodzica)
        {
            OdbudowanieTreeView();
            //ustawienie bazowej konfiguracji formy
            ButtonEnableDisable();
            // Blocks until a handler calls Close.
            this.ShowDialog(oknoRodzica);
        }
        public string Szukaj(IWin32Window oknoRodzica)
        {
            OtwarcieOknaDoEdycji(oknoRodzica);
            // Empty if the user left by Anuluj or Esc while browsing, otherwise the text of the
            // last selected node, even when no OK was pressed.
            return opismiejscapracy;
        }
        public bool OdbudowanieTreeView()
        {
            bool result = false;
            // BeginUpdate and EndUpdate keep the tree from repainting while the builder refills
            // it.
            miejscapracyTreeView.BeginUpdate();
            //zbudowanie treeview
            result = XKPTreeNodeCollectionBuilder.MiejscaPracy.Build(miejscapracyTreeView.Nodes, kpslmpracyDataSet);
            miejscapracyTreeView.EndUpdate();
            miejscapracyTreeView.Update();
            return result;
        }
        private string OpisMiejscaPracy(TreeNode node)
        {
            string s = node.Text;
            // Categories below 50 pass through the controller's marker functions; the rest only
            // lose double quotes, which also strips the quotes buttonOK_Click wraps around new
            // entries.
            if (idkategoriampracy < 50) s = refCtrl.ZnacznikiFunkcje.WywolanieFunkcji(s);
            else s = s.Replace("\"", ""); //usuwanie potencjalnych, nieplanowanych smietnych znaczników

            return s;
        }
        private void ButtonEnableDisable()
        {
            //dopisz
            buttonDopisz.Enabled = miejscepracyTextBox.ReadOnly;
            ButtonUsunEnableDisable();
            ButtonJakoDomysleEnableDisable();

            // In browse mode the button closes the dialog, in entry mode it only cancels the
            // entry.
            buttonAnuluj.Text = miejscepracyTextBox.ReadOnly ? "Koniec" : "Anuluj";
            this.Refresh();
        }
        private void ButtonUsunEnableDisable()
        {
            // Category 50 itself is not deletable, since the test is strictly greater.
            buttonUsun.Enabled = ( miejscepracyTextBox.ReadOnly && idkategoriampracy > 50 );
        }
        private void ButtonJakoDomysleEnableDisable()
        {
            // Not the root, not a node below 50 whose id equals its category (for example 3#3),
            // and any node from 50 up.
            btnJakoDomyslny.Enabled = ( miejscepracyTextBox.ReadOnly
            &&  idkategoriampracy >= 0                               //<- nie dla root
                && ( ( idkategoriampracy < 50 && idkategoriampracy != idmpracy )
                || idkategoriampracy >= 50 )
                );

        }

        #region <-- konstruktory -->
        /// <summary>
        /// Swaps the designer's empty dataset for the controller's before the tree is first built.
        /// </summary>
        public static SlMPracy InitSlMPracy(CtrlKPSlMPracy refctrl)
        {
            SlMPracy slmpracy = new SlMPracy();
            slmpracy.refCtrl = refctrl;
            slmpracy.kpslmpracyDataSet = refctrl.KPSlMPracyDataSet;
            return slmpracy;
        }
        #endregion

        private void buttonAnuluj_Click(object sender, EventArgs e)
        {
            if (miejscepracyTextBox.ReadOnly) //True, gdy nie ma wprowadzania opisu miejsca pracy
            {
                // Browsing: clear the result so Szukaj returns an empty string, then close.
                opismiejscapracy = "";
                this.Close();
            }
            else
            {
                // Entry mode: go back to browsing, restore the earlier node and refill the box
                // from it, or leave it empty when there is none.
                miejscepracyTextBox.ReadOnly = true;
                ButtonEnableDisable();
                miejscapracyTreeView.SelectedNode = lastselectedNode;
                miejscapracyTreeView.Select(); //by sie odswiezyla wartosc miejsca pracy
                miejscepracyTextBox.Text = miejscapracyTreeView.SelectedNode != null ? OpisMiejscaPracy(miejscapracyTreeView.SelectedNode) : "";
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            KPSlMPracy co = null;
            if (miejscepracyTextBox.ReadOnly) //True, gdy nie ma wprowadzania opisu miejsca pracy
            {
                this.Close();
            }
            else
            {
                // An empty description keeps the form in entry mode after the message.
                if (miejscepracyTextBox.Text.Length < 1)
                    OknaDialogowe.AsteriskSzablon("Niedozwolony pusty opis miejsca pracy.");
                else
                {
                    // The description is stored wrapped in double quotes; a null result means
                    // nothing was saved and the form stays in entry mode.
                    co = refCtrl.NowyZapisDoBazy("\"" + miejscepracyTextBox.Text + "\"");
                    if (co == null)
                    {
                        return;
                    }
                    // After the tree is rebuilt the new node is looked up by the name the builder
                    // gives it; if it is missing, indexing [0] throws, the catch swallows it and
                    // the earlier node stays selected.
                    refCtrl.ZapamietanieDanychDataSet(co);
                    //przebudowanie treeview
                    XKPTreeNodeCollectionBuilder.MiejscaPracy.Build(miejscapracyTreeView.Nodes, kpslmpracyDataSet);
                    try { lastselectedNode = miejscapracyTreeView.Nodes.Find(XKPTreeNodeCollectionBuilder.MiejscaPracy.TreeNodeName(co.idMPracy, co.idRodzica), true)[0]; }
                    catch { }
                    miejscepracyTextBox.ReadOnly = true;
                    ButtonEnableDisable();
                    miejscapracyTreeView.SelectedNode = lastselectedNode;
                    miejscapracyTreeView.Select(); //by sie odswiezyla wartosc miejsca pracy
                    miejscepracyTextBox.Text = OpisMiejscaPracy(miejscapracyTreeView.SelectedNode);
                    // Detaches the handler buttonDopisz_Click attached for this entry.
                    miejscepracyTextBox.TextChanged -= miejscepracyTextBox_TextChanged;

                }

            }
        }

        private void btnJakoDomyslny_Click(object sender, EventArgs e)
        {
            KPSlMPracy kmp = null;
           
            TreeNode currentNode = miejscapracyTreeView.SelectedNode;
            // If DajObiekt throws, kmp stays null and nothing changes.
            try { kmp = KPSlMPracy.DajObiekt(idkategoriampracy, idmpracy); }
            catch { }
            // Only when the controller reports success is the tree rebuilt and the box cleared;
            // Select puts focus back on the tree.
            if (kmp != null && refCtrl.JakoDomyslny(kmp, this))
            {
                //przebudowanie treeview
                XKPTreeNodeCollectionBuilder.MiejscaPracy.Build(miejscapracyTreeView.Nodes, kpslmpracyDataSet);
                miejscepracyTextBox.Text = "";

                miejscapracyTreeView.Select();
            }
        }

        private void miejscepracyTextBox_TextChanged(object sender, EventArgs e)
        {
            // OK stays enabled while browsing; in entry mode only while some text is typed.
            buttonOK.Enabled = ( ( ( miejscepracyTextBox.ReadOnly ) || ( miejscepracyTextBox.Text.Length > 0 ) ) );
        }


        private void buttonUsun_Click(object sender, EventArgs e)
        {
            KPSlMPracy kmp = null;

            TreeNode currentNode = miejscapracyTreeView.SelectedNode;
            // Same pattern as btnJakoDomyslny_Click, with the controller's delete instead of
            // default setting.
            try { kmp = KPSlMPracy.DajObiekt(idkategoriampracy, idmpracy); }
            catch { }
            if (kmp != null && refCtrl.UsuniecieZapisu(kmp, this))
            {
                //przebudowanie treeview
                XKPTreeNodeCollectionBuilder.MiejscaPracy.Build(miejscapracyTreeView.Nodes, kpslmpracyDataSet);
                miejscepracyTextBox.Text = "";

                miejscapracyTreeView.Select();
            }
        }

        private void buttonDopisz_Click(object sender, EventArgs e)
        {
            // Reachable only from browse mode, because Dopisz is disabled otherwise, so this
            // switches into entry mode.
            miejscepracyTextBox.ReadOnly = !miejscepracyTextBox.ReadOnly; //True, gdy wprowadzane jest miejsce pracy

            ButtonEnableDisable();
            lastselectedNode = miejscapracyTreeView.SelectedNode;
            // Attached before clearing, so clearing a non-empty box immediately disables OK.
            miejscepracyTextBox.TextChanged += new EventHandler(miejscepracyTextBox_TextChanged);
            miejscepracyTextBox.Text = ""; //!! <- trzeba koniecznie wyczyścić, inaczej otwarcie wyboru m. pracy wklejalo by poprz.
            miejscepracyTextBox.Select(); //ustawienie kursora do wprowadzania miejsca pracy
        }

        private void miejscapracyTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            //ustawianie idkategoriampracy i idmpracy na podstawie nazwy węzła
            try
            {
                // Node names read "category#id": "60#7" gives 60 and 7, "5" gives 5 and -1, and
                // any non-numeric part sends both to -1 through the catch.
                string[] parsedata = e.Node.Name.Split('#');
                if (parsedata.Length != 0)
                {
                    idkategoriampracy = Convert.ToInt32(parsedata[0]);
                }
                else
                {
                    idkategoriampracy = -1;
                }
                if (parsedata.Length > 1)
                {
                    idmpracy = Convert.ToInt32(parsedata[1]);

                }
                else
                {
                    idmpracy = -1;
                }
            }
            catch 
            {
                idkategoriampracy = -1;
                idmpracy = -1;
            }
            //przepisanie
            opismiejscapracy = miejscepracyTextBox.Text = OpisMiejscaPracy(e.Node);

            //enabled dla Usuń:
            ButtonUsunEnableDisable();
            // Delete and default are re-evaluated for the newly parsed ids; Dopisz is not, since
            // selection does not change the mode.
            ButtonJakoDomysleEnableDisable();
        }

        private void miejscepracyTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter acts as OK and Esc as Anuluj; any other key is passed on unhandled.
            e.Handled = true;
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Return : buttonOK_Click(sender, e);  break;   //ok na Enter
                case System.Windows.Forms.Keys.Escape : buttonAnuluj_Click(sender, e); break; //wyjście na Esc
                    default: e.Handled = false; break;
            }
        }


    }
}
