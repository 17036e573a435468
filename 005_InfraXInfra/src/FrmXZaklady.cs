// FrmXZaklady: the company units window (units of the given company period), opened by
// CntrlXZaklady.PokazSlownik; adds, changes, deletes units and shows their record data through
// the controller, and in search mode (Szukaj) returns the chosen unit.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>
	/// Okno słownika zakładów.
	/// </summary>
	public class FrmXZaklady : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXZaklady cntrl;
		/// <summary>
		/// The period whose units are listed and into which new units are added.
		/// </summary>
		private readonly XOkresy okres;
		private readonly DSXZaklady ds = new DSXZaklady();
		private readonly BindingSource bds = new BindingSource();
		private readonly DataGridView grid = new DataGridView();
		private readonly InfraForm4Buttons przyciski = new InfraForm4Buttons();
		private readonly Button btnMetryczka = new Button();
		/// <summary>
		/// Set by Szukaj. It turns a row double-click from changing the unit into choosing it.
		/// </summary>
		private bool trybSzukaj = false;
		/// <summary>
		/// Returned by Szukaj; it is null when the window closes without a choice.
		/// </summary>
		private XZaklady wybrany = null;

		internal FrmXZaklady(Uprawnienia upr, CntrlXZaklady cntrl, XOkresy okres, XNagObEw ew)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.okres = okres;
			// The dictionary header names the window when it is defined.
			this.Text = ew != null && !string.IsNullOrEmpty(ew.nzSlow) ? ew.nzSlow : "Słownik zakładów";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(700, 400);

			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			grid.MultiSelect = false;
			grid.AutoGenerateColumns = false;
			DodajKolumne("SyZak", "Symbol", 80);
			DodajKolumne("NaZak", "Nazwa", 220);
			DodajKolumne("GrZak", "Grupa", 80);
			DodajKolumne("Lokalizacja", "Lokalizacja", 140);
			DodajKolumne("Opis", "Opis", 160);
			bds.DataSource = ds;
			bds.DataMember = ds.XZaklady.TableName;
			grid.DataSource = bds;
			// A double-click on the header row (RowIndex -1) is ignored.
			grid.CellDoubleClick += delegate(object s, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) { if (trybSzukaj) Wybierz(); else Zmien(); } };

			przyciski.Dock = DockStyle.Bottom;
			przyciski.Height = 34;
			przyciski.OkClick += delegate { Wybierz(); };
			przyciski.DopiszClick += delegate { Dopisz(); };
			przyciski.ZmienClick += delegate { Zmien(); };
			przyciski.UsunClick += delegate { Usun(); };
			// OK is hidden until Szukaj shows it.
			przyciski.BtnOkVisible = false;
			btnMetryczka.Text = "&Metryczka";
			btnMetryczka.Dock = DockStyle.Bottom;
			btnMetryczka.Click += delegate { XZaklady ent = Biezacy(); if (ent != null) cntrl.ShowMetadata(ent, this); };

			// Controls added later are docked first, so the button strip sits at the very bottom,
			// Metryczka above it, and the grid fills the rest.
			this.Controls.Add(grid);
			this.Controls.Add(btnMetryczka);
			this.Controls.Add(przyciski);
			// Data is read on Load, so every ShowDialog shows the current rows of the period.
			this.Load += delegate { Odswiez(null); };
		}

		private void DodajKolumne(string kolumna, string naglowek, int szerokosc)
		{
			DataGridViewTextBoxColumn k = new DataGridViewTextBoxColumn();
			k.DataPropertyName = kolumna;
			k.Name = kolumna;
			k.HeaderText = naglowek;
			k.Width = szerokosc;
			grid.Columns.Add(k);
		}

		/// <summary>
		/// Pokazuje słownik do wyboru; zwraca wybrany zakład albo null, gdy wybór anulowano.
		/// </summary>
		internal XZaklady Szukaj(IWin32Window oknoRodzica)
		{
			trybSzukaj = true;
			przyciski.BtnOkVisible = true;
			this.ShowDialog(oknoRodzica);
			return wybrany;
		}

		/// <summary>Ponownie wczytuje zakłady okresu i ustawia kursor na zakładzie o podanym symbolu.</summary>
		private void Odswiez(string syZak)
		{
			// On a read failure the error is shown and the cursor is left unchanged.
			try
			{
				cntrl.GetData(ds, okres.okresO);
			}
			catch (Exception ex)
			{
				OknaDialogowe.ErrorSzablon(this, ex);
				return;
			}
			// Passing null keeps the binding's position, as after a delete. A symbol moves the
			// cursor to that unit, e.g. to "Z02" just added; a symbol that is not found (-1)
			// leaves the position alone.
			if (syZak != null)
			{
				int i = bds.Find("SyZak", syZak);
				if (i >= 0) bds.Position = i;
			}
		}

		private XZaklady Biezacy()
		{
			// Returns null when the list is empty.
			if (bds.Current == null) return null;
			return XZaklady.DataRow2XZaklady(((System.Data.DataRowView)bds.Current).Row);
		}

		private void Wybierz()
		{
			wybrany = Biezacy();
			// The window closes only when a row exists, so an empty list keeps the search dialog
			// open.
			if (wybrany != null) this.Close();
		}

		private void Dopisz()
		{
			// Dodaj returns null when cancelled, and then nothing is reloaded.
			XZaklady nowy = cntrl.Dodaj(okres.okresO, this);
			if (nowy != null) Odswiez(nowy.syZak);
		}

		private void Zmien()
		{
			XZaklady ent = Biezacy();
			if (ent == null) return;
			XZaklady zmieniony = cntrl.Update(ent, this);
			if (zmieniony != null) Odswiez(zmieniony.syZak);
		}

		private void Usun()
		{
			XZaklady ent = Biezacy();
			if (ent == null) return;
			// Any answer other than Yes cancels the delete.
			if (OknaDialogowe.Usunac(this) != DialogResult.Yes) return;
			try
			{
				cntrl.Usun(ent);
			}
			catch (Exception ex)
			{
				// After a failure the list is not reloaded.
				OknaDialogowe.UsuniecieNiePowiodloSie(this, ex);
				return;
			}
			Odswiez(null);
		}
	}
}
