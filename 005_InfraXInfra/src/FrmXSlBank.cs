// FrmXSlBank: the banks dictionary window (list of banks with their towns) opened by
// CntrlXSlBank.PokazSlownik; adds, changes and deletes banks through the controller, and in
// search mode (Szukaj) returns the chosen bank.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>
	/// Okno słownika banków.
	/// </summary>
	public class FrmXSlBank : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXSlBank cntrl;
		private readonly DSXSlBank ds = new DSXSlBank();
		private readonly BindingSource bds = new BindingSource();
		private readonly DataGridView grid = new DataGridView();
		private readonly InfraForm4Buttons przyciski = new InfraForm4Buttons();
		private bool trybSzukaj = false;
		private XSlBank wybrany = null;

		internal FrmXSlBank(Uprawnienia upr, CntrlXSlBank cntrl)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.Text = "Słownik banków";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(760, 420);

			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			grid.MultiSelect = false;
			grid.AutoGenerateColumns = false;
			DodajKolumne("NrBanku", "Nr banku", 90);
			DodajKolumne("SyKraj", "Kraj", 45);
			DodajKolumne("NazwaSkr", "Nazwa skrócona", 150);
			DodajKolumne("NzBank1", "Nazwa", 220);
			DodajKolumne("KodSwift", "SWIFT", 90);
			DodajKolumne("NMiasta", "Miejscowość", 130);
			bds.DataSource = ds;
			bds.DataMember = ds.XSlBank.TableName;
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
		/// Pokazuje słownik do wyboru; zwraca wybrany bank albo null, gdy wybór anulowano.
		/// </summary>
		internal XSlBank Szukaj(IWin32Window oknoRodzica)
		{
			trybSzukaj = true;
			przyciski.BtnOkVisible = true;
			this.ShowDialog(oknoRodzica);
			return wybrany;
		}

		/// <summary>Ponownie wczytuje banki i ustawia kursor na banku o podanym numerze.</summary>
		private void Odswiez(string nrBanku)
		{
			try
			{
				cntrl.GetData(ds);
			}
			catch (Exception ex)
			{
				OknaDialogowe.ErrorSzablon(this, ex);
				return;
			}
			if (nrBanku != null)
			{
				int i = bds.Find("NrBanku", nrBanku);
				if (i >= 0) bds.Position = i;
			}
		}

		private XSlBank Biezacy()
		{
			DSXSlBank.XSlBankRow r = bds.Current == null ? null : (DSXSlBank.XSlBankRow)((System.Data.DataRowView)bds.Current).Row;
			return r == null ? null : XSlBank.DataRow2XSlBank(r);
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
			XSlBank nowy = cntrl.Dodaj(this);
			if (nowy != null) Odswiez(nowy.nrBanku);
		}

		private void Zmien()
		{
			XSlBank ent = Biezacy();
			if (ent == null) return;
			XSlBank zmieniony = cntrl.Modyfikuj(ent, this);
			if (zmieniony != null) Odswiez(zmieniony.nrBanku);
		}

		private void Usun()
		{
			XSlBank ent = Biezacy();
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
