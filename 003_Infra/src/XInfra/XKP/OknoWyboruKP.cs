// Okno bazowe wyboru osób KP (brakowało w częściach): po lewej zakładki filtrów - status osoby (drzewo
// z polami wyboru: zatrudnieni wg statusu i archiwalni "A+") i struktura organizacyjna (drzewo modelu),
// po prawej siatka okna pochodnego; u góry menu i pasek narzędzi z dwoma przyciskami dzielonymi, na dole
// pola przycisków i "Filtr" (wiersz filtra siatki). Okna pochodne (OknoWyborOsobXKOP i jego potomkowie)
// ustawiają rozmiary kontrolek i budują filtry; kontrolki i metody wirtualne z ich wywołań.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra.XKP
{
    public class OknoWyboruKP : Infra.Formy.OknoBazoweProjektanta, IObslugaWywolaniaInfraMenu
    {
        protected MenuStrip menuOknoWyboruKP;
        protected ToolStrip toolOknoWyboruKP;
        protected ToolStripSplitButton splitbutton1OknoWyboruKP;
        protected ToolStripSplitButton splitbutton2OknoWyboruKP;
        protected SplitContainer splitOknoWyboruKP;
        protected Panel paneltab;
        protected TabControl tabOknoWyboruKP;
        protected TabPage tabpageStatus;
        protected TabPage tabpageStruktOrg;
        protected TreeView treeStatus;
        protected TreeView treeStruktOrg;
        protected UcXSOTree ucXSOTree;
        protected Panel panel1toolbuttons;
        protected Panel panel1;
        protected Panel panel2toolbuttons;
        protected CheckBox FiltrCheckBox;
        protected Panel panelStatusStrip;
        private bool strukturaPokazana = false;
        private bool zmianaZaznaczen = false;

        public OknoWyboruKP()
        {
            SuspendLayout();
            menuOknoWyboruKP = new MenuStrip { Name = "menuOknoWyboruKP" };
            splitbutton1OknoWyboruKP = new ToolStripSplitButton { Name = "splitbutton1OknoWyboruKP" };
            splitbutton2OknoWyboruKP = new ToolStripSplitButton { Name = "splitbutton2OknoWyboruKP" };
            // Domyślna pozycja po zakończeniu kliknięcia paska (ukrycie okna w jego trakcie zostawia pod Mono otwartą listę przycisku).
            splitbutton1OknoWyboruKP.ButtonClick += (s, e) => { if (splitbutton1OknoWyboruKP.DefaultItem != null) BeginInvoke((Action)splitbutton1OknoWyboruKP.DefaultItem.PerformClick); };
            splitbutton2OknoWyboruKP.ButtonClick += (s, e) => { if (splitbutton2OknoWyboruKP.DefaultItem != null) BeginInvoke((Action)splitbutton2OknoWyboruKP.DefaultItem.PerformClick); };
            toolOknoWyboruKP = new ToolStrip { Name = "toolOknoWyboruKP" };
            toolOknoWyboruKP.Items.AddRange(new ToolStripItem[] { splitbutton1OknoWyboruKP, splitbutton2OknoWyboruKP });

            treeStatus = new TreeView { Name = "treeStatus", CheckBoxes = true, Dock = DockStyle.Fill };
            TreeNode zatrudnieni = new TreeNode("Osoby wg statusu") { Name = "StatusNode", Checked = true };
            string[,] statusy = { { "PracownikNode", "Pracownik" }, { "UczenNode", "Uczeń" }, { "TymczasowyNode", "Pracownik tymczasowy" },
                { "StazystaNode", "Stażysta" }, { "ObcyNode", "Osoba obca" } };
            for (int i = 0; i < statusy.GetLength(0); i++)
                zatrudnieni.Nodes.Add(new TreeNode(statusy[i, 1]) { Name = statusy[i, 0], Checked = true });
            treeStatus.Nodes.Add(zatrudnieni);
            treeStatus.Nodes.Add(new TreeNode("Archiwalne (A+)") { Name = "AWPlusNode" });
            treeStatus.ExpandAll();
            treeStatus.AfterCheck += treeStatus_AfterCheck;
            treeStruktOrg = new TreeView { Name = "treeStruktOrg", Visible = false };
            ucXSOTree = new UcXSOTree { Name = "ucXSOTree", Dock = DockStyle.Fill };

            tabpageStatus = new TabPage("Status") { Name = "tabpageStatus" };
            tabpageStatus.Controls.Add(treeStatus);
            tabpageStruktOrg = new TabPage("Struktura organizacyjna") { Name = "tabpageStruktOrg" };
            tabpageStruktOrg.Controls.Add(ucXSOTree);
            tabpageStruktOrg.Controls.Add(treeStruktOrg);
            tabOknoWyboruKP = new TabControl { Name = "tabOknoWyboruKP", Dock = DockStyle.Fill };
            tabOknoWyboruKP.TabPages.AddRange(new[] { tabpageStatus, tabpageStruktOrg });
            tabOknoWyboruKP.SelectedIndexChanged += (s, e) =>
            {
                if (tabOknoWyboruKP.SelectedTab == tabpageStruktOrg && !strukturaPokazana) { strukturaPokazana = true; ParametryStrukturyOrg(); }
            };
            paneltab = new Panel { Name = "paneltab", Dock = DockStyle.Fill };
            paneltab.Controls.Add(tabOknoWyboruKP);
            panel1toolbuttons = new Panel { Name = "panel1toolbuttons", Dock = DockStyle.Bottom, Height = 25 };

            panel1 = new Panel { Name = "panel1", Dock = DockStyle.Fill };
            FiltrCheckBox = new CheckBox { Name = "FiltrCheckBox", Text = "Filtr", AutoSize = true, Location = new Point(4, 4) };
            FiltrCheckBox.CheckedChanged += (s, e) => FiltrCheckBox_CheckedChanged(s, e);
            panel2toolbuttons = new Panel { Name = "panel2toolbuttons", Dock = DockStyle.Bottom, Height = 25 };
            panel2toolbuttons.Controls.Add(FiltrCheckBox);

            splitOknoWyboruKP = new SplitContainer { Name = "splitOknoWyboruKP", Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            splitOknoWyboruKP.Panel1.Controls.Add(paneltab);
            splitOknoWyboruKP.Panel1.Controls.Add(panel1toolbuttons);
            splitOknoWyboruKP.Panel2.Controls.Add(panel1);
            splitOknoWyboruKP.Panel2.Controls.Add(panel2toolbuttons);
            panelStatusStrip = new Panel { Name = "panelStatusStrip", Dock = DockStyle.Bottom, Height = 23 };

            Controls.Add(splitOknoWyboruKP);
            Controls.Add(panelStatusStrip);
            Controls.Add(toolOknoWyboruKP);
            Controls.Add(menuOknoWyboruKP);
            MainMenuStrip = menuOknoWyboruKP;
            StartPosition = FormStartPosition.CenterParent;
            Shown += (s, e) => ZmianaWarunkowFiltrowaniaStatus();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Okno pokazane modalnie i ukryte (OK okna pochodnego: Hide) kończy okno dialogowe jak zamknięcie: Mono kończy
        /// ShowDialog przy ukryciu, ale zostawia okno wołające zablokowane.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            if (!value && Modal && DialogResult == DialogResult.None) { DialogResult = DialogResult.OK; return; }
            base.SetVisibleCore(value);
        }

        /// <summary>Zaznaczenie węzła statusów przenosi się na jego podwęzły; każda zmiana przebudowuje filtr statusu.</summary>
        private void treeStatus_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (zmianaZaznaczen) return;
            zmianaZaznaczen = true;
            try { foreach (TreeNode n in e.Node.Nodes) n.Checked = e.Node.Checked; }
            finally { zmianaZaznaczen = false; }
            ZmianaWarunkowFiltrowaniaStatus();
        }

        /// <summary>Pokazanie albo ukrycie wiersza filtra siatki okna pochodnego.</summary>
        protected virtual void FiltrCheckBox_CheckedChanged(object sender, EventArgs e) { }

        /// <summary>Parametry zakładki struktury organizacyjnej (przy pierwszym jej pokazaniu).</summary>
        protected virtual void ParametryStrukturyOrg() { }

        /// <summary>Przebudowa filtra wg zaznaczonych statusów.</summary>
        public virtual void ZmianaWarunkowFiltrowaniaStatus() { }

        /// <summary>Uprawnienia operatora okna (okno pochodne - z kontrolera).</summary>
        public virtual Uprawnienia UprawnieniaOperatora { get { return null; } }

        /// <summary>Otwiera okno modalnie względem okna rodzica.</summary>
        public virtual void WywolanieInfraMenu(IWin32Window oknoRodzica)
        {
            ShowDialog(oknoRodzica);
        }
    }
}
