// Okno reorganizacji słownika użytkownika: przenoszenie pozycji z innych słowników użytkownika (drzewo
// po lewej) do słownika docelowego (lista po prawej) i z powrotem. Brakowało w częściach.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Infra.KP.Slowniki.KPSlRozne.Logika;
using Infra.KP.Slowniki.KPSlRozne.Model;

namespace Infra.KP.Slowniki.KPSlRozne.Widok
{
	using KPSlRozne = Infra.KP.Dziedzinowa.KPSlRozne;

	/// <summary>Reorganizacja słownika użytkownika.</summary>
	public class FrmKPSlownikiReorganizuj : Form, IFrmKPSlownikiReorganizuj
	{
		/// <summary>
		/// Other user dictionaries and their items, the source for the left tree; the tree shows
		/// changes to it only after OdswiezDrzewoDostepnych rebuilds the nodes.
		/// </summary>
		private readonly DSKPSlowniki dostepne = new DSKPSlowniki();
		/// <summary>
		/// Items of the target dictionary, shown in the right-hand grid through a BindingSource.
		/// </summary>
		private readonly DSKPSlRozne slownik = new DSKPSlRozne();
		private readonly TreeView drzewo = new TreeView { Dock = DockStyle.Left, Width = 300, HideSelection = false, Name = "drzewoDostepnych" };
		private readonly Label nazwaDocelowego = new Label { Dock = DockStyle.Top, Height = 22, Name = "nazwaSlownika" };
		private readonly DataGridView siatka;
		private readonly Button dodaj, usun;

		public FrmKPSlownikiReorganizuj(CntrlFrmKPSlownikiReorganizuj cntrl)
		{
			Text = "Reorganizacja słownika";
			Width = 760; Height = 440;
			Panel prawy = new Panel { Dock = DockStyle.Fill };
			siatka = OknoSlownikow.Siatka(prawy, slownik, slownik.KPSlRozne.TableName);
			prawy.Controls.Add(nazwaDocelowego);
			FlowLayoutPanel srodek = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 90, FlowDirection = FlowDirection.TopDown };
			// Docking is laid out from the last added control backwards, so the tree takes the
			// left edge first, the button column docks beside it, and the panel fills what
			// remains. Inside prawy, the label added after the grid docks on top and the grid
			// fills the rest.
			Controls.Add(prawy); Controls.Add(srodek); Controls.Add(drzewo);
			dodaj = new Button { Text = "Dodaj >", Width = 80 };
			usun = new Button { Text = "< Usuń", Width = 80 };
			dodaj.Click += delegate { cntrl.ObsluzZadanieDodajPozycje(); };
			usun.Click += delegate { cntrl.ObsluzZadanieUsunPozycje(); };
			srodek.Controls.Add(dodaj); srodek.Controls.Add(usun);
			FlowLayoutPanel pasek = OknoSlownikow.Pasek(this);
			OknoSlownikow.Przycisk(pasek, "Anuluj", delegate { DialogResult = DialogResult.Cancel; });
			// OK does not set DialogResult itself; closing with a result is left to the controller
			// through the DialogResult member of the view interface.
			OknoSlownikow.Przycisk(pasek, "OK", delegate { cntrl.ObsluzZadanieOk(); });
			drzewo.AfterSelect += delegate { cntrl.ObsluzZadanieZmianaPozycjiDostepny(); };
			siatka.SelectionChanged += delegate { cntrl.ObsluzZadanieZmianaPozycjiSlownik(); };
			Load += delegate { cntrl.InicjalizujWidok(); };
		}

		public bool PrzyciskDodajPozycjeWlaczony { set { dodaj.Enabled = value; } }
		public bool PrzyciskUsunPozycjeWlaczony { set { usun.Enabled = value; } }
		public DSKPSlowniki DSDostepne { get { return dostepne; } }
		public DSKPSlRozne DSSlownik { get { return slownik; } }
		public string NazwaSlownikaDocelowego { set { nazwaDocelowego.Text = value; } }

		public void OdswiezDrzewoDostepnych() { OknoSlownikow.BudujDrzewo(drzewo, dostepne); }

		/// <summary>Pozycja słownika docelowego z wiersza bieżącego albo null.</summary>
		public KPSlRozne WybranaPozycjaSlownik
		{
			get { DataRow r = OknoSlownikow.Wiersz(siatka); return r == null ? null : KPSlRozne.DataRow2KPSlRozne(r); }
		}

		/// <summary>Pozycja wybrana w drzewie (nie słownik) albo null.</summary>
		public KPSlRozne WybranaPozycjaDostepne
		{
			get
			{
				// Top-level nodes carry a KPSlownikiRow tag, so the as-cast gives null and
				// selecting a whole dictionary yields no item.
				DataRow r = drzewo.SelectedNode == null ? null : drzewo.SelectedNode.Tag as DSKPSlowniki.KPSlRozneRow;
				return r == null ? null : KPSlRozne.DataRow2KPSlRozne(r);
			}
		}

		/// <summary>Numer węzła wybranego w drzewie, liczony po kolei przez słowniki i ich pozycje; brak wyboru - -1.</summary>
		public int IndexWierszaDostepnych
		{
			// With no selection, IndexOf(null) gives -1. Example: dictionary A with items A1 and
			// A2, followed by B with B1, flattens to A, A1, A2, B, B1, so selecting B1 gives 4.
			get { return Wezly().IndexOf(drzewo.SelectedNode); }
			// The value is clamped into range: in that example -1 selects A and 9 selects B1,
			// while an empty tree leaves the selection as it is. Rebuilding the tree replaces
			// every node, so this numeric position is what can be carried across
			// OdswiezDrzewoDostepnych.
			set { List<TreeNode> w = Wezly(); if (w.Count > 0) drzewo.SelectedNode = w[Math.Max(0, Math.Min(value, w.Count - 1))]; }
		}

		private List<TreeNode> Wezly()
		{
			List<TreeNode> w = new List<TreeNode>();
			// Only two levels are walked, matching the dictionary-then-item shape that BudujDrzewo
			// builds.
			foreach (TreeNode s in drzewo.Nodes) { w.Add(s); foreach (TreeNode p in s.Nodes) w.Add(p); }
			return w;
		}

		public void PokazBladModyfikacji(Exception ex) { OknoSlownikow.Komunikat(this, ex.Message, "Reorganizacja słownika", MessageBoxIcon.Error); }
	}
}
