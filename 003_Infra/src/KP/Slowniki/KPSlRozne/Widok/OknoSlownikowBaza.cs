// Wspólne części okien słowników różnych (Widok): siatka tylko do odczytu, przyciski w pasku u dołu,
// drzewo słowników (KPSlowniki) z ich pozycjami (KPSlRozne) i komunikaty. Brakowały w częściach
// razem z oknami, które z nich korzystają.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.KP.Slowniki.KPSlRozne.Model;

namespace Infra.KP.Slowniki.KPSlRozne.Widok
{
	internal static class OknoSlownikow
	{
		/// <summary>Nagłówki kolumn słowników (KPSlowniki) i ich pozycji (KPSlRozne), jak etykiety okna pozycji.</summary>
		static readonly System.Collections.Generic.Dictionary<string, string> Podpisy = new System.Collections.Generic.Dictionary<string, string> {
			{ "SymbSlow", "Symbol" }, { "KlasyfGus", "Klasyfikacja GUS" }, { "KlasyfZus", "Klasyfikacja ZUS" }, { "TypKoduDostepu", "Typ kodu" },
			{ "KodGUS", "Kod GUS" }, { "KodZus", "Kod ZUS" }, { "Domyslny", "Domyślny" }, { "Oper", "Operator" }, { "DataCzas", "Data zmiany" } };

		/// <summary>Siatka wierszy tabeli (wybór całego wiersza, bez edycji).</summary>
		public static DataGridView Siatka(Control rodzic, object zrodlo, string tabela)
		{
			DataGridView g = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, Name = "siatka" };
			g.ColumnAdded += (s, e) => { string t; if (Podpisy.TryGetValue(e.Column.DataPropertyName ?? "", out t)) e.Column.HeaderText = t; };
			g.DataSource = new BindingSource(zrodlo, tabela);
			rodzic.Controls.Add(g);
			return g;
		}

		/// <summary>Pasek przycisków u dołu okna.</summary>
		public static FlowLayoutPanel Pasek(Form okno)
		{
			FlowLayoutPanel p = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
			okno.Controls.Add(p);
			return p;
		}

		public static Button Przycisk(FlowLayoutPanel pasek, string tekst, EventHandler akcja)
		{
			Button b = new Button { Text = tekst, AutoSize = true };
			b.Click += akcja;
			pasek.Controls.Add(b);
			return b;
		}

		/// <summary>Wiersz bieżący siatki (DataRow) albo null.</summary>
		public static DataRow Wiersz(DataGridView g)
		{
			DataRowView v = g.CurrentRow == null ? null : g.CurrentRow.DataBoundItem as DataRowView;
			return v == null ? null : v.Row;
		}

		/// <summary>Ustawia bieżący wiersz siatki na pierwszy o podanej wartości kolumny.</summary>
		public static bool Zaznacz(DataGridView g, string kolumna, string wartosc)
		{
			foreach (DataGridViewRow r in g.Rows)
			{
				DataRowView v = r.DataBoundItem as DataRowView;
				if (v != null && Convert.ToString(v[kolumna]) == wartosc)
				{
					g.CurrentCell = r.Cells[0];
					return true;
				}
			}
			return false;
		}

		/// <summary>Drzewo: słowniki (Tag KPSlownikiRow), pod nimi ich pozycje (Tag KPSlRozneRow).</summary>
		public static void BudujDrzewo(TreeView drzewo, DSKPSlowniki ds)
		{
			drzewo.BeginUpdate();
			drzewo.Nodes.Clear();
			foreach (DSKPSlowniki.KPSlownikiRow s in ds.KPSlowniki)
			{
				TreeNode w = drzewo.Nodes.Add(s.SymbSlow + " " + (s.IsNazwaNull() ? "" : s.Nazwa));
				w.Tag = s;
				foreach (DSKPSlowniki.KPSlRozneRow p in ds.KPSlRozne.Select("SymbSlow='" + s.SymbSlow.Replace("'", "''") + "'", "Kod"))
					w.Nodes.Add(new TreeNode((p.IsNazwaNull() ? "" : p.Nazwa) + " (" + p.Kod + ")") { Tag = p });
			}
			drzewo.ExpandAll();
			drzewo.EndUpdate();
		}

		public static void Komunikat(IWin32Window okno, string tresc, string tytul, MessageBoxIcon ikona)
		{
			MessageBox.Show(okno, tresc, tytul, MessageBoxButtons.OK, ikona);
		}
	}
}
