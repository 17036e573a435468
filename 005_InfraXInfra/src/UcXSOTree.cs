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
        /// Wczytuje węzły definicji modelu w okresie: węzeł pod węzłem, którego adres (AdresPop, SySlowSegm i KodElem dopełniony
        /// do 7 znaków) jest jego AdresPop (bez niego - pod korzeniem), w kolejności prezentacji.
        /// </summary>
        public void WczytajDrzewo(int nrDef, int okresO, CntrlXSODef ctrlxsodef)
        {
            korzen.Nodes.Clear();
            DataSet ds = XSODef.DajWszystkoDlaModeluPoNrSegmPopLpPrez(okresO, nrDef, new DataSet());
            Dictionary<string, TreeNode> wezly = new Dictionary<string, TreeNode>();
            List<KeyValuePair<string, TreeNode>> rodzice = new List<KeyValuePair<string, TreeNode>>();
            foreach (DataRow r in ds.Tables["XSODef"].Rows)
            {
                XSODef d = XSODef.DataRow2XSODef(r);
                WezelModelu w = new WezelModelu { LpPoz = (short?)d.lpPoz, Kod = (d.kodElem ?? "").Trim(), Nazwa = ctrlxsodef != null ? ctrlxsodef.DajNazweElementu(d.sySlowSegm, d.kodElem, okresO) : (d.kodElem ?? "").Trim() };
                TreeNode n = new TreeNode(DajOpisWezla(w)) { Tag = w };
                wezly[AdresWezla(d)] = n;
                rodzice.Add(new KeyValuePair<string, TreeNode>(d.adresPop ?? "", n));
            }
            foreach (KeyValuePair<string, TreeNode> p in rodzice)
            {
                TreeNode rodzic;
                if (!wezly.TryGetValue(p.Key, out rodzic) || rodzic == p.Value) rodzic = korzen;
                rodzic.Nodes.Add(p.Value);
            }
            korzen.Expand();
        }

        /// <summary>Adres węzła (AdresPop węzłów pod nim): jego AdresPop, SySlowSegm i KodElem dopełniony do 7 znaków.</summary>
        public static string AdresWezla(XSODef d)
        {
            return (d.adresPop ?? "") + (d.sySlowSegm ?? "") + (d.kodElem ?? "").PadRight(XSODef.DlugoscKod);
        }

        /// <summary>Przed usunięciem węzła z drzewa; obsługa może go zostawić (CancelEvent).</summary>
        public event Action<object, XSOTreeUsuwanieElementuEventArgs> UsuwanieElementu;

        /// <summary>Usuwa z drzewa zaznaczony węzeł (bez korzenia), jeśli obsługa UsuwanieElementu tego nie odwoła.</summary>
        public void UsunWybranyElement()
        {
            if (WybranyElement == null) return;
            XSOTreeUsuwanieElementuEventArgs e = new XSOTreeUsuwanieElementuEventArgs(tree.SelectedNode);
            if (UsuwanieElementu != null) UsuwanieElementu(this, e);
            if (!e.CancelEvent) e.UsunietyWezel.Remove();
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
