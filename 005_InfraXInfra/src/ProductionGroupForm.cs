// ProductionGroupForm: the production order groups dictionary window of the current period, opened
// by ProductionOrderGroupController.PokazSlownik; adds, changes and deletes groups through the
// controller, and in search mode (Szukaj) returns the chosen group.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>
	/// Okno słownika grup zleceń produkcyjnych.
	/// </summary>
	public class ProductionGroupForm : Form
	{
		private readonly Uprawnienia upr;
		private readonly ProductionOrderGroupController cntrl;
		private readonly XOkresy okres;
		private readonly ProductionOrderGroupDataSet ds = new ProductionOrderGroupDataSet();
		private readonly BindingSource bds = new BindingSource();
		private readonly DataGridView grid = new DataGridView();
		private readonly InfraForm4Buttons przyciski = new InfraForm4Buttons();
		private bool trybSzukaj = false;
		private ProductionOrderGroup wybrany = null;

		internal ProductionGroupForm(Uprawnienia upr, ProductionOrderGroupController cntrl, XOkresy okres)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.okres = okres;
			this.Text = "Słownik grup zleceń produkcyjnych";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(640, 400);

			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			grid.MultiSelect = false;
			grid.AutoGenerateColumns = false;
			DodajKolumne("SyGrZlec", "Symbol", 90);
			DodajKolumne("NaGrZlec", "Nazwa", 220);
			DodajKolumne("Opis", "Opis", 220);
			DataGridViewCheckBoxColumn kAktywna = new DataGridViewCheckBoxColumn();
			kAktywna.DataPropertyName = "Aktywna";
			kAktywna.Name = "Aktywna";
			kAktywna.HeaderText = "Aktywna";
			kAktywna.Width = 60;
			grid.Columns.Add(kAktywna);
			bds.DataSource = ds;
			bds.DataMember = ds.XSZlecGrupy.TableName;
			grid.DataSource = bds;
			grid.CellDoubleClick += delegate(object s, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) PodwojneKlikniecie(); };

			przyciski.Dock = DockStyle.Bottom;
			przyciski.Height = 34;
			przyciski.OkClick += delegate { Wybierz(); };
			przyciski.DopiszClick += delegate { Dopisz(); };
			przyciski.ZmienClick += delegate { Zmien(); };
			przyciski.UsunClick += delegate { Usun(); };
			przyciski.BtnOkVisible = false;

			this.Controls.Add(grid);
			this.Controls.Add(przyciski);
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
		/// Pokazuje słownik do wyboru; zwraca wybraną grupę albo null, gdy wybór anulowano.
		/// </summary>
		internal ProductionOrderGroup Szukaj(IWin32Window oknoRodzica)
		{
			trybSzukaj = true;
			przyciski.BtnOkVisible = true;
			this.ShowDialog(oknoRodzica);
			return wybrany;
		}

		/// <summary>Ponownie wczytuje grupy okresu i ustawia kursor na grupie o podanym symbolu.</summary>
		private void Odswiez(string syGrZlec)
		{
			try
			{
				cntrl.GetData(ds, okres.okresO);
			}
			catch (Exception ex)
			{
				OknaDialogowe.ErrorSzablon(this, ex);
				return;
			}
			if (syGrZlec != null)
			{
				int i = bds.Find("SyGrZlec", syGrZlec);
				if (i >= 0) bds.Position = i;
			}
		}

		private ProductionOrderGroup Biezacy()
		{
			ProductionOrderGroupDataSet.XSZlecGrupyRow r = bds.Current == null ? null : (ProductionOrderGroupDataSet.XSZlecGrupyRow)((System.Data.DataRowView)bds.Current).Row;
			return r == null ? null : ProductionOrderGroup.DataRow2XSZlecGrupy(r);
		}

		private void PodwojneKlikniecie()
		{
			if (trybSzukaj) Wybierz(); else Zmien();
		}

		private void Wybierz()
		{
			wybrany = Biezacy();
			if (wybrany != null) this.Close();
		}

		private void Dopisz()
		{
			ProductionOrderGroup nowy = cntrl.Dodaj(this);
			if (nowy != null) Odswiez(nowy.syGrZlec);
		}

		private void Zmien()
		{
			ProductionOrderGroup ent = Biezacy();
			if (ent == null) return;
			ProductionOrderGroup zmieniony = cntrl.Update(ent, this);
			if (zmieniony != null) Odswiez(zmieniony.syGrZlec);
		}

		private void Usun()
		{
			ProductionOrderGroup ent = Biezacy();
			if (ent == null) return;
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
			Odswiez(null);
		}
	}
}
