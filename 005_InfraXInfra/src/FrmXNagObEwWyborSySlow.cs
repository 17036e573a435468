// FrmXNagObEwWyborSySlow: the choice of register-object dictionaries (XNagObEw symbols) of the
// controller's category or categories (CntrlXNagObEw.WybierzSySlow, PokazSlownikWydrukKonstrukcjaWykazu);
// one symbol or, with multiselect, several; ShowDialog returns the chosen symbols (null - cancelled).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Okno wyboru symboli słowników (nagłówków obiektów ewidencyjnych).</summary>
	public class FrmXNagObEwWyborSySlow : Form
	{
		/// <summary>
		/// Used when the window loads, to fill ds with the symbols to choose from.
		/// </summary>
		private readonly CntrlXNagObEw cntrl;
		private readonly DSWyborSySlow ds = new DSWyborSySlow();
		private readonly DataGridView grid = new DataGridView();
		/// <summary>
		/// Stays null unless Wybierz finds at least one selected row, so Anuluj, Escape or closing
		/// the window all return null.
		/// </summary>
		private string[] wybrane = null;

		internal FrmXNagObEwWyborSySlow(CntrlXNagObEw cntrl, Uprawnienia upr, bool multiselect)
		{
			this.cntrl = cntrl;
			this.Text = "Wybór słowników";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(460, 360);
			grid.SetBounds(8, 8, 444, 308);
			grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.AutoGenerateColumns = false;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			// multiselect only decides whether the grid allows several rows to be selected at
			// once.
			grid.MultiSelect = multiselect;
			// Each triple holds the data column, the header text and the width, which is parsed to
			// an int.
			foreach (string[] k in new[] { new[] { "SySlow", "Symbol", "90" }, new[] { "NzSlow", "Nazwa", "300" } })
			{
				DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
				c.Name = c.DataPropertyName = k[0];
				c.HeaderText = k[1];
				c.Width = int.Parse(k[2]);
				grid.Columns.Add(c);
			}
			grid.CellDoubleClick += delegate(object s, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) Wybierz(); };
			Button ok = new Button(), anuluj = new Button();
			ok.Text = "&OK"; ok.SetBounds(284, 326, 80, 26); ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			ok.Click += delegate { Wybierz(); };
			anuluj.Text = "&Anuluj"; anuluj.SetBounds(372, 326, 80, 26); anuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			anuluj.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { grid, ok, anuluj });
			this.AcceptButton = ok;
			this.CancelButton = anuluj;
			// The symbols are loaded when the window is first shown, not in the constructor, and
			// the grid is bound to the XNagObEw table of ds only afterwards.
			this.Load += delegate
			{
				cntrl.DajDaneWyborSySlow(ds);
				grid.DataSource = ds.XNagObEw;
			};
		}

		private void Wybierz()
		{
			List<string> w = new List<string>();
			foreach (DataGridViewRow r in grid.SelectedRows)
				w.Add(Convert.ToString(r.Cells["SySlow"].Value));
			// With no row selected, the dialog stays open.
			if (w.Count == 0) return;
			// The symbols are returned in the reverse of the order in which SelectedRows lists
			// them.
			w.Reverse();
			wybrane = w.ToArray();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>Pokazuje wybór; zwraca wybrane symbole albo null, gdy wybór anulowano.</summary>
		internal new string[] ShowDialog(IWin32Window oknoRodzica)
		{
			// The DialogResult is ignored; whether wybrane is null is what tells a choice from a
			// cancel.
			base.ShowDialog(oknoRodzica);
			return wybrane;
		}
	}
}
