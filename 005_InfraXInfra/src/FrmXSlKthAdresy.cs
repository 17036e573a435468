// FrmXSlKthAdresy: the correspondence addresses of one contractor (CntrlXSlKth.GetFrmAdresy), from the
// contractors window's DSXSlKth; adds, changes, deletes an address and sets the default one through
// the controller, reloading the addresses (CntrlXSlKth.GetDataAdresy).
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Okno adresów korespondencyjnych kontrahenta.</summary>
	public class FrmXSlKthAdresy : Form
	{
		/// <summary>
		/// Controller through which every button's add, change, delete and default action runs, and
		/// which reloads ds afterwards.
		/// </summary>
		private readonly CntrlXSlKth cntrl;
		/// <summary>
		/// Data set shared with the contractors window; its XSlKthKoresp table may hold addresses
		/// of other contractors, which the filter on bds hides.
		/// </summary>
		private readonly DSXSlKth ds;
		private readonly string sySlow, syKth;
		/// <summary>
		/// Binding source over XSlKthKoresp, filtered to this dictionary and contractor; both the
		/// grid and Biezacy read through it.
		/// </summary>
		private readonly BindingSource bds = new BindingSource();

		public FrmXSlKthAdresy(CntrlXSlKth cntrl, Uprawnienia upr, DSXSlKth ds, string syKth, string syKthPoprzedni, string sySlow, Form topForm, BindingSource bdsKontrahentow)
		{
			this.cntrl = cntrl;
			this.ds = ds;
			this.sySlow = sySlow;
			this.syKth = syKth;
			this.Text = "Adresy kontrahenta " + syKth;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(640, 300);
			DataGridView grid = new DataGridView();
			grid.SetBounds(8, 8, 624, 250);
			grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.AutoGenerateColumns = false;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			// Each pair is a column name and a header; the column name is also used as
			// DataPropertyName, so it must match a column of XSlKthKoresp.
			foreach (string[] k in new[] { new[] { "NrKol", "Nr" }, new[] { "Nazwa", "Adresat" }, new[] { "KodPoczt", "Kod" }, new[] { "Ulica", "Ulica" }, new[] { "NrDomu", "Nr domu" }, new[] { "Domyslny", "Domyślny" } })
			{
				// Only the default flag gets a check box column; the other five columns show as
				// text.
				DataGridViewColumn c = k[0] == "Domyslny" ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
				c.Name = c.DataPropertyName = k[0];
				c.HeaderText = k[1];
				grid.Columns.Add(c);
			}
			bds.DataSource = ds;
			bds.DataMember = ds.XSlKthKoresp.TableName;
			// Quotes are doubled so that a symbol such as O'K becomes the literal 'O''K' in the
			// filter expression instead of ending it early.
			bds.Filter = "SySlow='" + sySlow.Replace("'", "''") + "' AND SyKth='" + syKth.Replace("'", "''") + "'";
			grid.DataSource = bds;
			this.Controls.Add(grid);
			int x = 8;
			// Each button is placed 88 pixels to the right of the previous one, starting at x = 8.
			// The grid is reloaded only when the controller returns an address, so a cancelled add
			// leaves the list as it was.
			Przycisk("&Dopisz", ref x, delegate { if (cntrl.DopiszAdr(Kontrahent(), this) != null) Odswiez(); });
			Przycisk("&Zmień", ref x, delegate { XSlKthKoresp a = Biezacy(); if (a != null && cntrl.ModyfikujAdr(Kontrahent(), a, this) != null) Odswiez(); });
			// Deleting needs a selected row and a Yes in the confirmation box.
			Przycisk("&Usuń", ref x, delegate { XSlKthKoresp a = Biezacy(); if (a != null && OknaDialogowe.Usunac(this) == DialogResult.Yes) { cntrl.Usun(a); Odswiez(); } });
			Przycisk("D&omyślny", ref x, delegate { XSlKthKoresp a = Biezacy(); if (a != null) { cntrl.UstawDomyslny(a); Odswiez(); } });
		}

		private void Przycisk(string tekst, ref int x, EventHandler klik)
		{
			Button b = new Button();
			b.Text = tekst;
			b.SetBounds(x, 266, 80, 26);
			b.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			b.Click += klik;
			this.Controls.Add(b);
			x += 88;
		}

		/// <summary>
		/// Looked up from the two symbols on each click rather than kept in a field.
		/// </summary>
		private XSlKth Kontrahent() { return XSlKth.DajObiekt(sySlow, syKth); }

		/// <summary>
		/// The address under the grid's cursor, converted from its data row; null when the filtered
		/// list is empty.
		/// </summary>
		private XSlKthKoresp Biezacy()
		{
			DataRowView v = bds.Current as DataRowView;
			return v == null ? null : XSlKthKoresp.DataRow2XSlKthKoresp(v.Row);
		}

		/// <summary>
		/// Reloads the addresses into the shared ds; the filter stays on bds, so only this
		/// contractor's rows show again.
		/// </summary>
		private void Odswiez() { cntrl.GetDataAdresy(ds); }
	}
}
