/*
 * Shows a tree of payroll components, read through CntrlKPAlgorytmy.DajDaneKPAlgorytmy, with a
 * child node for each of their algorithms, and lets the user add, change or delete an algorithm.
 * Top nodes carry the component code in Tag and child nodes carry the algorithm id, and the
 * handlers tell the two apart by whether the node has a parent. Adding works on a component, or on
 * the component of a selected algorithm, while changing and deleting need an algorithm node.
 * Writes go through the controller, an ArgumentException from it is shown as a warning, and the
 * tree is rebuilt after each attempted write.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.KP.Slowniki
{
    /// <summary>
    /// Okno "Algorytmy KP - Drzewo obliczeń" (CntrlKPAlgorytmy.PokazSlownik): składniki płacowe w kolejności obliczenia
    /// z ich algorytmami (DSKPAlgorytmy), dopisanie algorytmu składnika (okno FrmKPAlgorytmyDM), jego zmiana i usunięcie algorytmu.
    /// Brakowało go w częściach; napisane z wywołań kontrolera.
    /// </summary>
    public class FrmKPAlgorytmy : Form
    {
        private readonly Uprawnienia upr;
        private readonly CntrlKPAlgorytmy cntrl;
        private readonly DSKPAlgorytmy ds = new DSKPAlgorytmy();
        private readonly TreeView tvDrzewo = new TreeView();
        private readonly Button btnDopisz = new Button();
        private readonly Button btnUsun = new Button();
        private readonly Button btnZmien = new Button();
        private readonly Button btnZamknij = new Button();

        public FrmKPAlgorytmy(Uprawnienia upr, CntrlKPAlgorytmy cntrl)
        {
            this.upr = upr;
            this.cntrl = cntrl;
            Text = "Algorytmy KP - drzewo obliczeń";
            Width = 640; Height = 480;
            // With HideSelection off, the chosen node stays highlighted while focus is on a
            // button.
            tvDrzewo.Name = "tvDrzewo"; tvDrzewo.Dock = DockStyle.Fill; tvDrzewo.HideSelection = false;
            // Right-to-left flow puts the first added button, Zamknij, at the right edge, so the
            // buttons read Dopisz, Zmień, Usuń, Zamknij from left to right.
            FlowLayoutPanel pnl = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            btnZamknij.Name = "btnZamknij"; btnZamknij.Text = "Zamknij"; btnZamknij.DialogResult = DialogResult.Cancel;
            btnUsun.Name = "btnUsun"; btnUsun.Text = "Usuń"; btnUsun.Click += btnUsun_Click;
            btnZmien.Name = "btnZmien"; btnZmien.Text = "Zmień"; btnZmien.Click += btnZmien_Click;
            btnDopisz.Name = "btnDopisz"; btnDopisz.Text = "Dopisz"; btnDopisz.Click += btnDopisz_Click;
            pnl.Controls.AddRange(new Control[] { btnZamknij, btnUsun, btnZmien, btnDopisz });
            // The fill-docked tree is added before the bottom panel, so the panel docks first and
            // the tree takes only the space above it.
            Controls.Add(tvDrzewo);
            Controls.Add(pnl);
            CancelButton = btnZamknij;
            // Data is read when the window loads, not in the constructor.
            Load += (s, e) => Odswiez();
        }

        /// <summary>Wczytuje składniki i algorytmy i buduje drzewo (algorytmy pod swoim składnikiem).</summary>
        private void Odswiez()
        {
            cntrl.DajDaneKPAlgorytmy(ds);
            tvDrzewo.BeginUpdate();
            tvDrzewo.Nodes.Clear();
            foreach (DSKPAlgorytmy.XSlSkPlRow s in ds.XSlSkPl)
            {
                // The code is trimmed so that the node key, the Tag and the filter below all use
                // the same text.
                string kod = s.kodSkl.Trim();
                TreeNode wezel = tvDrzewo.Nodes.Add(kod, kod + " - " + (s.IsnazwaSkrNull() ? "" : s.nazwaSkr.Trim()));
                wezel.Tag = kod;
                // Apostrophes in the code are doubled for the filter expression, so a code A'B is
                // written as 'A''B'.
                foreach (DSKPAlgorytmy.AlgorytmySkladnikaRow a in ds.AlgorytmySkladnika.Select("KodSkladn = '" + kod.Replace("'", "''") + "'"))
                {
                    TreeNode n = wezel.Nodes.Add("Algorytm " + (a.IsNrAlgorytmuNull() ? "" : a.NrAlgorytmu.ToString())
                        + ", system wynagradzania " + (a.IsSysWynagrNull() ? "" : a.SysWynagr.Trim()));
                    // The algorithm id goes in Tag and is cast back to int by the change and
                    // delete handlers.
                    n.Tag = a.IdAlgorytmu;
                }
            }
            tvDrzewo.EndUpdate();
        }

        private void btnDopisz_Click(object sender, EventArgs e)
        {
            TreeNode n = tvDrzewo.SelectedNode;
            // When an algorithm node is selected, the new algorithm goes under that algorithm's
            // component.
            if (n != null && n.Parent != null) n = n.Parent;
            if (n == null) return;
            using (Infra.KP.Techniczne.FrmKPAlgorytmyDM f = new Infra.KP.Techniczne.FrmKPAlgorytmyDM(upr, cntrl, (string)n.Tag))
            {
                // Cancelling, or closing with no data entered, returns before the refresh and
                // leaves the tree as it was.
                if (f.ShowDialog(this) != DialogResult.OK || f.DaneWprowadzone == null) return;
                // After a rejected write the warning is shown and the refresh below still runs.
                try { cntrl.DopiszAlgorytm(f.DaneWprowadzone); }
                catch (ArgumentException ex) { MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
            }
            Odswiez();
        }

        /// <summary>Otwiera wybrany algorytm w oknie FrmKPAlgorytmyDM i zapisuje zmiany (CntrlKPAlgorytmy.ZmienAlgorytm).</summary>
        private void btnZmien_Click(object sender, EventArgs e)
        {
            TreeNode n = tvDrzewo.SelectedNode;
            if (n == null || n.Parent == null) return;
            // The dialog gets a fresh object read from the database by the id in Tag, plus the
            // component code from the parent node.
            using (Infra.KP.Techniczne.FrmKPAlgorytmyDM f = new Infra.KP.Techniczne.FrmKPAlgorytmyDM(upr, cntrl, (string)n.Parent.Tag) { DaneWprowadzone = KPAlgorytmy.DajObiekt((int)n.Tag) })
            {
                if (f.ShowDialog(this) != DialogResult.OK) return;
                try { cntrl.ZmienAlgorytm(f.DaneWprowadzone); }
                catch (ArgumentException ex) { MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
            }
            Odswiez();
        }

        private void btnUsun_Click(object sender, EventArgs e)
        {
            TreeNode n = tvDrzewo.SelectedNode;
            if (n == null || n.Parent == null) return;
            // Nothing is deleted unless the user answers Yes.
            if (OknaDialogowe.Usunac(this) != DialogResult.Yes) return;
            try { cntrl.UsunAlgorytm(KPAlgorytmy.DajObiekt((int)n.Tag)); }
            catch (ArgumentException ex) { MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
            Odswiez();
        }
    }
}
