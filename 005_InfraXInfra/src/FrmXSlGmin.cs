// FrmXSlGmin: the municipalities dictionary window (list of municipalities with their counties)
// opened by CntrlXSlGmin.PokazSlownik; adds, changes and deletes municipalities through the
// controller, and in search mode (Szukaj) returns the chosen municipality.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>
	/// Okno słownika gmin.
	/// </summary>
	public class FrmXSlGmin : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXSlGmin cntrl;
		private readonly DSXSlGmin ds = new DSXSlGmin();
		private readonly BindingSource bds = new BindingSource();
		private readonly DataGridView grid = new DataGridView();
		private readonly InfraForm4Buttons przyciski = new InfraForm4Buttons();
		private bool trybSzukaj = false;
		private XSlGmin wybrany = null;

		internal FrmXSlGmin(Uprawnienia upr, CntrlXSlGmin cntrl)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.Text = "Słownik gmin";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(760, 420);

			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			grid.MultiSelect = false;
			grid.AutoGenerateColumns = false;
			DodajKolumne("LpGmina", "Nr", 60);
			DodajKolumne("NGmina", "Gmina", 220);
			DodajKolumne("KodGus", "Kod GUS", 90);
			DodajKolumne("Status", "Status", 60);
			DodajKolumne("NPowiat", "Powiat", 200);
			bds.DataSource = ds;
			bds.DataMember = ds.XSlGmin.TableName;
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
		/// Pokazuje słownik do wyboru; zwraca wybraną gminę albo null, gdy wybór anulowano.
		/// </summary>
		internal XSlGmin Szukaj(IWin32Window oknoRodzica)
		{
			trybSzukaj = true;
			przyciski.BtnOkVisible = true;
			this.ShowDialog(oknoRodzica);
			return wybrany;
		}

		/// <summary>Ponownie wczytuje gminy i ustawia kursor na gminie o podanym numerze.</summary>
		private void Odswiez(int? lpGmina)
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
			if (lpGmina != null)
			{
				int i = bds.Find("LpGmina", (short)lpGmina.Value);
				if (i >= 0) bds.Position = i;
			}
		}

		private XSlGmin Biezacy()
		{
			DSXSlGmin.XSlGminRow r = bds.Current == null ? null : (DSXSlGmin.XSlGminRow)((System.Data.DataRowView)bds.Current).Row;
			return r == null ? null : XSlGmin.DataRow2XSlGmin(r);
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
			XSlGmin nowy = cntrl.Dodaj(this);
			if (nowy != null) Odswiez(nowy.lpGmina);
		}

		private void Zmien()
		{
			XSlGmin ent = Biezacy();
			if (ent == null) return;
			XSlGmin zmieniony = cntrl.Modyfikuj(ent, this);
			if (zmieniony != null) Odswiez(zmieniony.lpGmina);
		}

		private void Usun()
		{
			XSlGmin ent = Biezacy();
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
