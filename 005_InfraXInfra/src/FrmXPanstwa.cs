// FrmXPanstwa: the countries dictionary window opened by CntrlXPanstwa.PokazSlownik; adds, changes
// and deletes countries through the controller, and in search mode (Szukaj) returns the chosen
// country.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>
	/// Okno słownika państw.
	/// </summary>
	public class FrmXPanstwa : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXPanstwa cntrl;
		private readonly DSXPanstwa ds = new DSXPanstwa();
		private readonly BindingSource bds = new BindingSource();
		private readonly DataGridView grid = new DataGridView();
		private readonly InfraForm4Buttons przyciski = new InfraForm4Buttons();
		private bool trybSzukaj = false;
		private XPanstwa wybrany = null;

		internal FrmXPanstwa(Uprawnienia upr, CntrlXPanstwa cntrl)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.Text = "Słownik państw";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(760, 420);

			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			grid.MultiSelect = false;
			grid.AutoGenerateColumns = false;
			DodajKolumne("SyKraj", "Symbol", 60);
			DodajKolumne("NaPL", "Nazwa polska", 200);
			DodajKolumne("NaAng", "Nazwa angielska", 200);
			DodajKolumne("Kontynent", "Kontynent", 70);
			DodajKolumne("SyWaluty", "Waluta", 60);
			DodajKolumne("ISO", "ISO", 50);
			bds.DataSource = ds;
			bds.DataMember = ds.XPanstwa.TableName;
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
		/// Pokazuje słownik do wyboru; zwraca wybrane państwo albo null, gdy wybór anulowano.
		/// </summary>
		internal XPanstwa Szukaj(IWin32Window oknoRodzica)
		{
			trybSzukaj = true;
			przyciski.BtnOkVisible = true;
			this.ShowDialog(oknoRodzica);
			return wybrany;
		}

		/// <summary>Ponownie wczytuje państwa i ustawia kursor na państwie o podanym symbolu.</summary>
		private void Odswiez(string syKraj)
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
			if (syKraj != null)
			{
				int i = bds.Find("SyKraj", syKraj);
				if (i >= 0) bds.Position = i;
			}
		}

		private XPanstwa Biezacy()
		{
			DSXPanstwa.XPanstwaRow r = bds.Current == null ? null : (DSXPanstwa.XPanstwaRow)((System.Data.DataRowView)bds.Current).Row;
			return r == null ? null : XPanstwa.DataRow2XPanstwa(r);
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
			XPanstwa nowy = cntrl.Dodaj(this);
			if (nowy != null) Odswiez(nowy.syKraj);
		}

		private void Zmien()
		{
			XPanstwa ent = Biezacy();
			if (ent == null) return;
			XPanstwa zmieniony = cntrl.Modify(ent, this);
			if (zmieniony != null) Odswiez(zmieniony.syKraj);
		}

		private void Usun()
		{
			XPanstwa ent = Biezacy();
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
