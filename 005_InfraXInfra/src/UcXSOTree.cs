// Kontrolka drzewa modelu struktury organizacyjnej (brakowała w częściach): węzły modelu (XSODef okresu
// i definicji) pod korzeniem z nazwą firmy, wybrany węzeł jako WezelModelu. Członkowie z wywołań (okna
// wyboru osób KP, FrmDropDownXSOTree, PlanEtatow).
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Infra.XInfra
{
    /// <summary>Węzeł modelu struktury organizacyjnej: pozycja definicji, kod i nazwa elementu.</summary>
    public class WezelModelu
    {
        public short? LpPoz { get; set; }
        public string Kod { get; set; }
        public string Nazwa { get; set; }
    }

    public class UcXSOTree : UserControl
    {
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly TreeNode korzen = new TreeNode("");

        public UcXSOTree()
        {
            tree.Nodes.Add(korzen);
            Controls.Add(tree);
        }

        public TreeView TreeView { get { return tree; } }

        /// <summary>Tekst korzenia drzewa (nazwa skrócona firmy).</summary>
        public string NazwaFirmy
        {
            get { return korzen.Text; }
            set { korzen.Text = value ?? ""; }
        }

        /// <summary>
        /// Wczytuje węzły definicji modelu w okresie: węzeł pozycji LpPoz pod węzłem pozycji NrSegmPop (bez niej - pod korzeniem),
        /// w kolejności prezentacji.
        /// </summary>
        public void WczytajDrzewo(int nrDef, int okresO, CntrlXSODef ctrlxsodef)
        {
            korzen.Nodes.Clear();
            DataSet ds = XSODef.DajWszystkoDlaModeluPoNrSegmPopLpPrez(okresO, nrDef, new DataSet());
            Dictionary<int, TreeNode> wezly = new Dictionary<int, TreeNode>();
            List<KeyValuePair<int?, TreeNode>> rodzice = new List<KeyValuePair<int?, TreeNode>>();
            foreach (DataRow r in ds.Tables["XSODef"].Rows)
            {
                XSODef d = XSODef.DataRow2XSODef(r);
                WezelModelu w = new WezelModelu { LpPoz = (short?)d.lpPoz, Kod = (d.kodElem ?? "").Trim(), Nazwa = ctrlxsodef != null ? ctrlxsodef.DajNazweElementu(d.sySlowSegm, d.kodElem, okresO) : (d.kodElem ?? "").Trim() };
                TreeNode n = new TreeNode(DajOpisWezla(w)) { Tag = w };
                if (d.lpPoz.HasValue) wezly[d.lpPoz.Value] = n;
                rodzice.Add(new KeyValuePair<int?, TreeNode>(d.nrSegmPop, n));
            }
            foreach (KeyValuePair<int?, TreeNode> p in rodzice)
            {
                TreeNode rodzic;
                if (!p.Key.HasValue || !wezly.TryGetValue(p.Key.Value, out rodzic) || rodzic == p.Value) rodzic = korzen;
                rodzic.Nodes.Add(p.Value);
            }
            korzen.Expand();
        }

        /// <summary>Węzeł zaznaczony w drzewie (korzeń i brak zaznaczenia - null).</summary>
        public WezelModelu WybranyElement
        {
            get { return tree.SelectedNode == null ? null : tree.SelectedNode.Tag as WezelModelu; }
        }

        /// <summary>Zaznacza węzeł pozycji definicji.</summary>
        public void ZaznaczWezel(int lpPoz)
        {
            TreeNode n = Szukaj(korzen, lpPoz);
            if (n != null) tree.SelectedNode = n;
        }

        private static TreeNode Szukaj(TreeNode n, int lpPoz)
        {
            WezelModelu w = n.Tag as WezelModelu;
            if (w != null && w.LpPoz == lpPoz) return n;
            foreach (TreeNode d in n.Nodes)
            {
                TreeNode z = Szukaj(d, lpPoz);
                if (z != null) return z;
            }
            return null;
        }

        /// <summary>Opis węzła: kod i nazwa elementu.</summary>
        public static string DajOpisWezla(WezelModelu wezel)
        {
            if (wezel == null) return "";
            return wezel.Kod == wezel.Nazwa || string.IsNullOrEmpty(wezel.Kod) ? (wezel.Nazwa ?? "") : wezel.Kod + " " + wezel.Nazwa;
        }
    }
}
