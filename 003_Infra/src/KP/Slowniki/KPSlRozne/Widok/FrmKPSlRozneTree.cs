// Okno wyboru nazwy pozycji z drzewa słowników o symbolach pasujących do maski, z szybkim dopisaniem
// nowej pozycji do słownika wybranego w drzewie. Logika w CntrlFrmKPSlRozneTree. Brakowało w częściach.
using System;
using System.Windows.Forms;
using Infra.KP.Slowniki.KPSlRozne.Logika;
using Infra.KP.Slowniki.KPSlRozne.Model;

namespace Infra.KP.Slowniki.KPSlRozne.Widok
{
	/// <summary>Drzewo słowników z wyborem pozycji.</summary>
	public class FrmKPSlRozneTree : Form
	{
		private readonly DSKPSlowniki ds = new DSKPSlowniki();
		private readonly TreeView drzewo = new TreeView { Dock = DockStyle.Fill, HideSelection = false, Name = "drzewo" };
		private readonly Label nazwaSlownika = new Label { Dock = DockStyle.Top, Height = 22, Name = "nazwaSlownika" };
		private readonly TextBox textDopisz = new TextBox { Dock = DockStyle.Fill, Name = "textDopisz", MaxLength = 50 };
		private readonly Button ok;

		public FrmKPSlRozneTree(CntrlFrmKPSlRozneTree cntrl)
		{
			Text = "Słowniki";
			Width = 480; Height = 480;
			// The tree is added first, so under WinForms docking order it fills the space left
			// after the top label and the bottom panels dock.
			Controls.Add(drzewo);
			Controls.Add(nazwaSlownika);
			FlowLayoutPanel pasek = OknoSlownikow.Pasek(this);
			OknoSlownikow.Przycisk(pasek, "Anuluj", delegate { DialogResult = DialogResult.Cancel; });
			// OK and Dopisz only pass the request to the controller, which decides whether the
			// dialog closes.
			ok = OknoSlownikow.Przycisk(pasek, "OK", delegate { cntrl.ObsluzZadanieOK(); });
			OknoSlownikow.Przycisk(pasek, "Dopisz", delegate { cntrl.ObsluzZadanieDopisz(this); });
			Panel dopisz = new Panel { Dock = DockStyle.Bottom, Height = 24 };
			dopisz.Controls.Add(textDopisz);
			Controls.Add(dopisz);
			// Each selection change notifies the controller, which reads the Wybrany properties
			// and sets the dictionary label and the OK button.
			drzewo.AfterSelect += delegate { cntrl.ObsluzZadanieZmianaWiersza(); };
			// On load the controller initialises the view first; then the selection handler runs
			// once, so the label and the OK button match the initial state.
			Load += delegate { cntrl.InicjalizujWidok(); cntrl.ObsluzZadanieZmianaWiersza(); };
		}

		public DSKPSlowniki DSKPSlowniki { get { return ds; } }
		/// <summary>
		/// Null is stored as an empty string.
		/// </summary>
		public string TekstDoDopisania { get { return textDopisz.Text; } set { textDopisz.Text = value ?? ""; } }
		public string NazwaWybranegoSlownika { set { nazwaSlownika.Text = value; } }
		public bool WlaczonyPrzyciskOk { set { ok.Enabled = value; } }

		public void OdswiezDrzewoSlownikow() { OknoSlownikow.BudujDrzewo(drzewo, ds); }

		/// <summary>
		/// For item nodes the Tag is an item row; for dictionary nodes the cast gives null.
		/// </summary>
		private DSKPSlowniki.KPSlRozneRow Pozycja { get { return drzewo.SelectedNode == null ? null : drzewo.SelectedNode.Tag as DSKPSlowniki.KPSlRozneRow; } }

		/// <summary>Symbol słownika wybranego węzła (słownika albo pozycji); brak wyboru - null.</summary>
		public string WybranySymbSlow
		{
			get
			{
				if (drzewo.SelectedNode == null) return null;
				DSKPSlowniki.KPSlownikiRow s = drzewo.SelectedNode.Tag as DSKPSlowniki.KPSlownikiRow;
				// A dictionary node gives its own symbol; any other node is read as an item, and
				// its row's symbol is used.
				return s != null ? s.SymbSlow : Pozycja.SymbSlow;
			}
		}

		public string WybranyKod { get { return Pozycja == null ? null : Pozycja.Kod; } }
		/// <summary>
		/// Null both when no item is selected and when the item's Nazwa is database null.
		/// </summary>
		public string WybranaNazwa { get { return Pozycja == null || Pozycja.IsNazwaNull() ? null : Pozycja.Nazwa; } }

		/// <summary>Wybiera w drzewie pierwszą pozycję o podanej nazwie.</summary>
		public void ZaznaczWierszONazwie(string nazwa)
		{
			if (string.IsNullOrEmpty(nazwa)) return;
			// Only two levels are searched: root nodes are dictionaries and their children are
			// items, whose Tag is cast directly to an item row. The first match in tree order
			// wins, and setting SelectedNode raises AfterSelect, which notifies the controller.
			foreach (TreeNode s in drzewo.Nodes)
				foreach (TreeNode p in s.Nodes)
				{
					DSKPSlowniki.KPSlRozneRow r = (DSKPSlowniki.KPSlRozneRow)p.Tag;
					if (!r.IsNazwaNull() && r.Nazwa == nazwa) { drzewo.SelectedNode = p; return; }
				}
		}

		public void PokazOstrzezenie(string tresc, string tytul) { OknoSlownikow.Komunikat(this, tresc, tytul, MessageBoxIcon.Warning); }
		public void PokazBladDodawania(Exception ex) { OknoSlownikow.Komunikat(this, ex.Message, "Dopisywanie", MessageBoxIcon.Error); }
	}
}
