// FrmXSZlecMat: the window of material norms of production orders (norms of the company period
// with the order's name and the material's name and unit), opened by CntrlXSZlecMat.PokazSlownik;
// adds, changes and deletes norms through the controller.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>
	/// Okno norm materiałowych zleceń produkcyjnych.
	/// </summary>
	public class FrmXSZlecMat : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXSZlecMat cntrl;
		private readonly XOkresy okres;
		private readonly DSXSZlecMatMod ds = new DSXSZlecMatMod();
		/// <summary>
		/// Sits between the table and the grid. Biezacy and the cursor placement in Odswiez both
		/// work through its Current and Position.
		/// </summary>
		private readonly BindingSource bds = new BindingSource();
		private readonly DataGridView grid = new DataGridView();
		private readonly InfraForm4Buttons przyciski = new InfraForm4Buttons();

		internal FrmXSZlecMat(Uprawnienia upr, CntrlXSZlecMat cntrl, XOkresy okres)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.okres = okres;
			this.Text = "Normy materiałowe zleceń produkcyjnych";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(860, 420);

			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			grid.MultiSelect = false;
			// Only the columns added by DodajKolumne are shown, not every column of the table.
			grid.AutoGenerateColumns = false;
			DodajKolumne("SyZlec", "Zlecenie", 90);
			DodajKolumne("NaZlec", "Nazwa zlecenia", 170);
			DodajKolumne("SyMat", "Materiał", 90);
			DodajKolumne("NaMat", "Nazwa materiału", 170);
			DodajKolumne("SyJeMi", "J.m.", 45);
			DodajKolumne("NormaIlo", "Ilość", 70);
			DodajKolumne("NormaWar", "Wartość", 80);
			DodajKolumne("CenaSr", "Cena śr.", 70);
			DodajKolumne("Aktywny", "Aktywna", 55);
			bds.DataSource = ds;
			bds.DataMember = ds.XSZlecMat.TableName;
			grid.DataSource = bds;
			// RowIndex is -1 for a header double-click, which must not open the edit.
			grid.CellDoubleClick += delegate(object s, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) Zmien(); };

			przyciski.Dock = DockStyle.Bottom;
			przyciski.Height = 34;
			przyciski.DopiszClick += delegate { Dopisz(); };
			przyciski.ZmienClick += delegate { Zmien(); };
			przyciski.UsunClick += delegate { Usun(); };
			// The list has no OK action, so that button is hidden.
			przyciski.BtnOkVisible = false;

			this.Controls.Add(grid);
			this.Controls.Add(przyciski);
			// Data is first loaded when the form loads, not in the constructor.
			this.Load += delegate { Odswiez(null); };
		}

		private void DodajKolumne(string kolumna, string naglowek, int szerokosc)
		{
			// Only Aktywny is shown as a check box. Every other column is text.
			DataGridViewColumn k = kolumna == "Aktywny" ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
			k.DataPropertyName = kolumna;
			k.Name = kolumna;
			k.HeaderText = naglowek;
			k.Width = szerokosc;
			grid.Columns.Add(k);
		}

		/// <summary>Pokazuje słownik jako osobne okno (nie w zakładce okna głównego).</summary>
		internal void PokazSlownikNieWZakladce(IWin32Window oknoRodzica)
		{
			this.ShowDialog(oknoRodzica);
		}

		/// <summary>Ponownie wczytuje normy okresu i ustawia kursor na podanej normie.</summary>
		private void Odswiez(XSZlecMat ent)
		{
			try
			{
				// GetData refills ds. On failure the method returns and the rows loaded earlier
				// stay displayed.
				cntrl.GetData(ds, okres.okresO);
			}
			catch (Exception ex)
			{
				OknaDialogowe.ErrorSzablon(this, ex);
				return;
			}
			if (ent != null)
			{
				// i is the norm's index in the table, not in the binding source. PozycjaWiersza
				// turns table row i into the grid position. The cursor moves only when i is found
				// and bds.Find also finds some row with the same SyMat; otherwise it stays put.
				int i = XSZlecMat.SzukajPozWDT(ent, ds.XSZlecMat);
				if (i >= 0) bds.Position = bds.Find("SyMat", ent.syMat) >= 0 ? PozycjaWiersza(ds.XSZlecMat.Rows[i]) : bds.Position;
			}
		}

		private int PozycjaWiersza(System.Data.DataRow wiersz)
		{
			// A linear scan that compares DataRow references. If the row is not found, the current
			// position is kept.
			for (int i = 0; i < bds.Count; i++)
				if (((System.Data.DataRowView)bds[i]).Row == wiersz) return i;
			return bds.Position;
		}

		private XSZlecMat Biezacy()
		{
			// Current is null when the list is empty.
			if (bds.Current == null) return null;
			return XSZlecMat.DataRow2XSZlecMat(((System.Data.DataRowView)bds.Current).Row);
		}

		private void Dopisz()
		{
			// A null result means the dialog was cancelled, and no refresh is done.
			XSZlecMat nowy = cntrl.Dodaj(this);
			if (nowy != null) Odswiez(nowy);
		}

		private void Zmien()
		{
			XSZlecMat ent = Biezacy();
			if (ent == null) return;
			XSZlecMat zmieniony = cntrl.Modyfikuj(ent, this);
			if (zmieniony != null) Odswiez(zmieniony);
		}

		private void Usun()
		{
			XSZlecMat ent = Biezacy();
			if (ent == null) return;
			// Nothing is deleted unless the user answers Yes.
			if (OknaDialogowe.Usunac(this) != DialogResult.Yes) return;
			try
			{
				cntrl.Usun(ent);
			}
			catch (Exception ex)
			{
				OknaDialogowe.UsuniecieNiePowiodloSie(this, ex);
				return;
			}
			// Reloads after the delete without choosing a row to select.
			Odswiez(null);
		}
	}
}
