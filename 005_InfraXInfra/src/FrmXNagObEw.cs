// FrmXNagObEw: the window of the register-object headers dictionary (CntrlXNagObEw.PokazSlownik and
// the two wizards of one category, CntrlXNagObEw.Szukaj): the headers (XNagObEw) with the detail
// lines of the chosen one (XNagObEwDetails, built by CntrlXNagObEw.DajDane); adds and changes a header
// through the controller (Dodaj / Modyfikuj), and in search mode returns the chosen header.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.XInfra.Slowniki.XNagObEw;

namespace Infra.XInfra
{
	/// <summary>Okno słownika nagłówków obiektów ewidencyjnych.</summary>
	public class FrmXNagObEw : Form
	{
		/// <summary>
		/// Held but not read by any code in this class.
		/// </summary>
		private readonly Uprawnienia upr;
		private readonly CntrlXNagObEw cntrl;
		private readonly DSXNagObEw ds = new DSXNagObEw();
		/// <summary>
		/// Drives the headers grid. Its CurrentChanged handler refilters bdsSzczegoly, so the
		/// right-hand grid lists only the current header's detail lines.
		/// </summary>
		private readonly BindingSource bdsNaglowki = new BindingSource();
		private readonly BindingSource bdsSzczegoly = new BindingSource();
		private readonly DataGridView gridNaglowki = new DataGridView();
		private readonly DataGridView gridSzczegoly = new DataGridView();
		private readonly Button btnDopisz = new Button();
		private readonly Button btnZmien = new Button();
		private readonly Button btnOk = new Button();
		private readonly Button btnZamknij = new Button();
		/// <summary>
		/// Set only by Wybierz. If the window is closed any other way it stays null, and Szukaj
		/// returns that as "nothing chosen".
		/// </summary>
		private XNagObEw wybrany = null;

		internal FrmXNagObEw(Uprawnienia upr, CntrlXNagObEw cntrl)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.Text = "Słownik nagłówków obiektów ewidencyjnych";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(820, 460);
			Siatka(gridNaglowki, new Rectangle(8, 8, 470, 408));
			Siatka(gridSzczegoly, new Rectangle(486, 8, 326, 408));
			// Replaces the all-sides anchor that Siatka set. Without Right, this grid keeps its
			// width on resize while the details grid stretches.
			gridNaglowki.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			gridNaglowki.Columns.Add(Kolumna("SySlow", "Symbol", 70));
			gridNaglowki.Columns.Add(Kolumna("Kategoria", "Kat.", 40));
			gridNaglowki.Columns.Add(Kolumna("NzSlow", "Nazwa", 220));
			gridNaglowki.Columns.Add(Kolumna("Tabela", "Tabela", 100));
			gridSzczegoly.Columns.Add(Kolumna("Kolumna", "Cecha", 130));
			gridSzczegoly.Columns.Add(Kolumna("Wartosc", "Wartość", 170));
			// RowIndex below 0 is the column-header row. A visible OK button marks search mode,
			// where a double-click picks the header; otherwise it opens the change dialog.
			gridNaglowki.CellDoubleClick += delegate(object s, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) { if (btnOk.Visible) Wybierz(); else Zmien(); } };
			// Odswiez ignores null, so a cancelled or failed add changes nothing.
			Przycisk(btnDopisz, "&Dopisz", 8, delegate { Odswiez(cntrl.Dodaj(this)); });
			Przycisk(btnZmien, "&Zmień", 96, delegate { Zmien(); });
			Przycisk(btnOk, "&OK", 646, delegate { Wybierz(); });
			Przycisk(btnZamknij, "Za&mknij", 734, delegate { Close(); });
			// Hidden until Szukaj shows it. Its visibility is also how the double-click handler
			// tells search mode from browsing.
			btnOk.Visible = false;
			btnOk.Anchor = btnZamknij.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			// Escape closes the window without a choice.
			this.CancelButton = btnZamknij;
			bdsNaglowki.DataSource = ds;
			bdsNaglowki.DataMember = ds.XNagObEw.TableName;
			// Each move of the header cursor reapplies the details filter.
			bdsNaglowki.CurrentChanged += delegate { Szczegoly(); };
			bdsSzczegoly.DataSource = ds;
			bdsSzczegoly.DataMember = ds.XNagObEwDetails.TableName;
			gridNaglowki.DataSource = bdsNaglowki;
			gridSzczegoly.DataSource = bdsSzczegoly;
		}

		/// <summary>
		/// Shared setup for both grids: read-only, one full row selected at a time, and only the
		/// explicitly added columns shown. The grid is also added to the form.
		/// </summary>
		private void Siatka(DataGridView g, Rectangle r)
		{
			g.Bounds = r;
			g.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			g.ReadOnly = true;
			g.AllowUserToAddRows = false;
			g.AllowUserToDeleteRows = false;
			g.AutoGenerateColumns = false;
			g.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			g.MultiSelect = false;
			this.Controls.Add(g);
		}

		/// <summary>
		/// Name and DataPropertyName are both the data column name, so the column binds to that
		/// field of the table.
		/// </summary>
		private static DataGridViewColumn Kolumna(string kolumna, string naglowek, int szerokosc)
		{
			DataGridViewTextBoxColumn k = new DataGridViewTextBoxColumn();
			k.Name = kolumna;
			k.DataPropertyName = kolumna;
			k.HeaderText = naglowek;
			k.Width = szerokosc;
			return k;
		}

		/// <summary>
		/// Every button sits on one row at y = 426, 80 by 26 pixels, and is anchored bottom-left.
		/// The constructor re-anchors OK and Zamknij to the right.
		/// </summary>
		private void Przycisk(Button b, string tekst, int x, EventHandler klik)
		{
			b.Text = tekst;
			b.SetBounds(x, 426, 80, 26);
			b.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			b.Click += klik;
			this.Controls.Add(b);
		}

		/// <summary>Zbiór danych okna, który wypełnia kontroler (CntrlXNagObEw.DajDane).</summary>
		internal DSXNagObEw DajDataSource() { return ds; }

		internal void UstawTytulOkna(string tytul) { this.Text = tytul; }

		/// <summary>Wybór nagłówka (kursor na sySlow, gdy podany); zwraca wybrany albo null.</summary>
		internal XNagObEw Szukaj(string sySlow, IWin32Window oknoRodzica)
		{
			btnOk.Visible = true;
			if (!string.IsNullOrEmpty(sySlow))
			{
				// Find returns -1 for an unknown symbol, and the cursor then stays where it was.
				// The position is set before ShowDialog, so the window opens on that header.
				int i = bdsNaglowki.Find("SySlow", sySlow);
				if (i >= 0) bdsNaglowki.Position = i;
			}
			this.ShowDialog(oknoRodzica);
			return wybrany;
		}

		private string BiezacySySlow()
		{
			DataRowView v = bdsNaglowki.Current as DataRowView;
			// Null when there is no current row, for example when the table is empty.
			return v == null ? null : Convert.ToString(v.Row["SySlow"]);
		}

		private void Szczegoly()
		{
			string sy = BiezacySySlow();
			// With no current header, the filter "1=0" matches nothing and the details grid is
			// empty. Single quotes are doubled for the filter expression, so a symbol O'K gives
			// SySlow='O''K'.
			bdsSzczegoly.Filter = sy == null ? "1=0" : "SySlow='" + sy.Replace("'", "''") + "'";
		}

		private void Zmien()
		{
			string sy = BiezacySySlow();
			if (sy == null) return;
			// The header passed to the controller is read again by its symbol, not taken from the
			// grid row.
			Odswiez(cntrl.Modyfikuj(XNagObEw.DajXNagObEw(sy), this));
		}

		private void Odswiez(XNagObEw zmieniony)
		{
			if (zmieniony == null) return;
			// Reloads the data set through the controller, then moves the cursor back to the added
			// or changed header by its symbol.
			cntrl.DajDane();
			int i = bdsNaglowki.Find("SySlow", zmieniony.sySlow);
			if (i >= 0) bdsNaglowki.Position = i;
		}

		private void Wybierz()
		{
			string sy = BiezacySySlow();
			if (sy == null) return;
			// Closes without setting DialogResult, so Szukaj's caller goes only by whether wybrany
			// is null.
			wybrany = XNagObEw.DajXNagObEw(sy);
			this.Close();
		}
	}
}
