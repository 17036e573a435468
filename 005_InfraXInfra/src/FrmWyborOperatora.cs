// FrmWyborOperatora: the choice of an operator (login) from the users of the program
// (CntrlXSlowOperator.SzukajOperatora, DajWszystkichOperatorow); also the grid helper of the operator
// data-area windows (FrmXSlowOperatorWyborOperatora, FrmXSlowOperator).
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Okno wyboru operatora.</summary>
	public class FrmWyborOperatora : Form
	{
		/// <summary>
		/// Read by Wybierz for its current row; it is bound to the operator table that the
		/// constructor loads.
		/// </summary>
		private readonly DataGridView grid;
		/// <summary>
		/// Stays null unless Wybierz takes a row, so SzukajOperatora returns null when the window
		/// is closed by Anuluj, Escape or the title-bar button.
		/// </summary>
		private string wybrany = null;

		internal FrmWyborOperatora(Uprawnienia upr, CntrlXSlowOperator cntrl)
		{
			this.Text = "Wybór operatora";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(420, 360);
			DSXSlowOperWyborOperatora ds = new DSXSlowOperWyborOperatora();
			// The dataset is filled before Siatka binds its XSlowOperatorUpr table, so the grid
			// opens with every operator the controller returns.
			cntrl.DajWszystkichOperatorow(ds);
			grid = Siatka(this, new Rectangle(8, 8, 404, 310), ds.XSlowOperatorUpr, "Operator", "Operator", "NazwaOper", "Nazwa");
			// RowIndex is -1 for a header double-click, so only a double-click on a data row
			// chooses.
			grid.CellDoubleClick += delegate(object s, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) Wybierz(); };
			Button ok = new Button(), anuluj = new Button();
			// OK has no DialogResult; the window closes only from Wybierz, and only when a row is
			// current.
			ok.Text = "&OK"; ok.SetBounds(244, 326, 80, 26); ok.Click += delegate { Wybierz(); };
			anuluj.Text = "&Anuluj"; anuluj.SetBounds(332, 326, 80, 26); anuluj.DialogResult = DialogResult.Cancel;
			this.Controls.Add(ok);
			this.Controls.Add(anuluj);
			this.AcceptButton = ok;
			this.CancelButton = anuluj;
		}

		/// <summary>Siatka tylko do odczytu związana z tabelą, z kolumnami (pary: kolumna, nagłówek).</summary>
		internal static DataGridView Siatka(Form okno, Rectangle r, object zrodlo, params string[] kolumny)
		{
			DataGridView g = new DataGridView();
			g.Bounds = r;
			g.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			g.ReadOnly = true;
			g.AllowUserToAddRows = false;
			// Turned off so only the listed pairs become columns and no other column of the source
			// is added on binding.
			g.AutoGenerateColumns = false;
			g.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			g.MultiSelect = false;
			// The strings are read as (column, header) pairs; an odd last string is skipped, e.g.
			// five strings give i = 0 and 2, two columns.
			for (int i = 0; i + 1 < kolumny.Length; i += 2)
			{
				// A bool property of the source's items gets a check-box column; any other type,
				// or a name not found (the ?. gives null), gets a text column.
				DataGridViewColumn k = ListBindingHelper.GetListItemProperties(zrodlo).Find(kolumny[i], true)?.PropertyType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
				k.Name = k.DataPropertyName = kolumny[i];
				k.HeaderText = kolumny[i + 1];
				g.Columns.Add(k);
			}
			g.DataSource = zrodlo;
			okno.Controls.Add(g);
			return g;
		}

		/// <summary>Przycisk na dole okna od lewej.</summary>
		internal static void Przycisk(Form okno, string tekst, ref int x, EventHandler klik)
		{
			Button b = new Button();
			b.Text = tekst;
			// The button is placed 34 px above the bottom of the client area; x then moves on by
			// 104 (96 width plus an 8 px gap), so calls from x = 8 place buttons at 8, 112, 216.
			b.SetBounds(x, okno.ClientSize.Height - 34, 96, 26);
			b.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			b.Click += klik;
			okno.Controls.Add(b);
			x += 104;
		}

		private void Wybierz()
		{
			DataRowView v = grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DataRowView;
			if (v == null) return;
			// Convert.ToString turns a DBNull login into an empty string.
			wybrany = Convert.ToString(v.Row["Operator"]);
			this.Close();
		}

		/// <summary>Wybór operatora; zwraca login albo null.</summary>
		internal string SzukajOperatora(bool showInTaskbar, IWin32Window oknoRodzica)
		{
			this.ShowInTaskbar = showInTaskbar;
			this.ShowDialog(oknoRodzica);
			return wybrany;
		}
	}
}
