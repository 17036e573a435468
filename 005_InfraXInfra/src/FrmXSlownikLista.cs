// FrmXSlownikLista: the common list window of the XInfra dictionaries (banks, municipalities,
// countries, production order groups): a read-only grid bound to the dictionary's DataSet table,
// add/change/delete through the window's controller, and a search mode (Szukaj) that returns the
// chosen entry. Each dictionary window gives its columns, loading and controller calls.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>
	/// Okno listy słownika o wpisach typu T.
	/// </summary>
	public abstract class FrmXSlownikLista<T> : Form where T : class
	{
		protected readonly Uprawnienia upr;
		protected readonly BindingSource bds = new BindingSource();
		private readonly DataGridView grid = new DataGridView();
		private readonly InfraForm4Buttons przyciski = new InfraForm4Buttons();
		private readonly string kolumnaKlucza;
		private bool trybSzukaj = false;
		private T wybrany = null;

		/// <param name="kolumnaKlucza">Kolumna, po której kursor wraca na dopisany lub zmieniony wpis.</param>
		protected FrmXSlownikLista(Uprawnienia upr, string tytul, Size rozmiar, string kolumnaKlucza)
		{
			this.upr = upr;
			this.kolumnaKlucza = kolumnaKlucza;
			this.Text = tytul;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = rozmiar;

			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			grid.MultiSelect = false;
			grid.AutoGenerateColumns = false;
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

		/// <summary>Przyciski okna (wybór, dopisanie, zmiana, usunięcie).</summary>
		protected InfraForm4Buttons Przyciski { get { return przyciski; } }

		/// <summary>Wpis wskazany kursorem; brak - null.</summary>
		protected T Biezacy()
		{
			DataRow r = bds.Current == null ? null : ((DataRowView)bds.Current).Row;
			return r == null ? null : Wpis(r);
		}

		/// <summary>Wiąże siatkę z tabelą słownika.</summary>
		protected void Wiaz(DataSet ds, string tabela)
		{
			bds.DataSource = ds;
			bds.DataMember = tabela;
			grid.DataSource = bds;
		}

		protected void DodajKolumne(string kolumna, string naglowek, int szerokosc)
		{
			DataGridViewTextBoxColumn k = new DataGridViewTextBoxColumn();
			DodajKolumne(k, kolumna, naglowek, szerokosc);
		}

		protected void DodajKolumne(DataGridViewColumn k, string kolumna, string naglowek, int szerokosc)
		{
			k.DataPropertyName = kolumna;
			k.Name = kolumna;
			k.HeaderText = naglowek;
			k.Width = szerokosc;
			grid.Columns.Add(k);
		}

		/// <summary>Wczytuje wpisy słownika do DataSetu okna.</summary>
		protected abstract void Wczytaj();

		/// <summary>Wpis słownika z wiersza tabeli.</summary>
		protected abstract T Wpis(DataRow r);

		/// <summary>Klucz wpisu w wartości kolumny klucza.</summary>
		protected abstract object Klucz(T wpis);

		/// <summary>Dopisuje wpis przez kontroler; null, gdy anulowano.</summary>
		protected abstract T DopiszWpis();

		/// <summary>Zmienia wpis przez kontroler; null, gdy anulowano.</summary>
		protected abstract T ZmienWpis(T wpis);

		protected abstract void UsunWpis(T wpis);

		/// <summary>
		/// Pokazuje słownik do wyboru; zwraca wybrany wpis albo null, gdy wybór anulowano.
		/// </summary>
		internal T Szukaj(IWin32Window oknoRodzica)
		{
			PokazOK();
			this.ShowDialog(oknoRodzica);
			return wybrany;
		}

		/// <summary>Tryb wyboru: przycisk OK i podwójne kliknięcie wybierają wpis i zamykają okno.</summary>
		protected void PokazOK()
		{
			trybSzukaj = true;
			przyciski.BtnOkVisible = true;
		}

		/// <summary>Wpis wybrany w trybie wyboru; brak - null.</summary>
		protected T Wybrany { get { return wybrany; } }

		/// <summary>Czy wpis może być wybrany (w trybie wyboru); odmowa zostawia okno otwarte.</summary>
		protected virtual bool MoznaWybrac(T wpis) { return true; }

		/// <summary>Czy okno pyta przed usunięciem (false, gdy pyta już kontroler).</summary>
		protected virtual bool PytaniePrzedUsunieciem { get { return true; } }

		/// <summary>Zamyka okno po wyborze wpisu (okno osadzone zamyka okno, w którym leży).</summary>
		protected virtual void ZamknijPoWyborze() { this.Close(); }

		/// <summary>Ponownie wczytuje słownik i ustawia kursor na wpisie o podanym kluczu.</summary>
		protected void Odswiez(object klucz)
		{
			try
			{
				Wczytaj();
			}
			catch (Exception ex)
			{
				OknaDialogowe.ErrorSzablon(this, ex);
				return;
			}
			if (klucz != null)
			{
				int i = bds.Find(kolumnaKlucza, klucz);
				if (i >= 0) bds.Position = i;
			}
		}

		private void PodwojneKlikniecie()
		{
			if (trybSzukaj) Wybierz(); else Zmien();
		}

		private void Wybierz()
		{
			T ent = Biezacy();
			if (ent == null || !MoznaWybrac(ent)) return;
			wybrany = ent;
			ZamknijPoWyborze();
		}

		private void Dopisz()
		{
			T nowy = DopiszWpis();
			if (nowy != null) Odswiez(Klucz(nowy));
		}

		private void Zmien()
		{
			T ent = Biezacy();
			if (ent == null) return;
			T zmieniony = ZmienWpis(ent);
			if (zmieniony != null) Odswiez(Klucz(zmieniony));
		}

		private void Usun()
		{
			T ent = Biezacy();
			if (ent == null) return;
			if (PytaniePrzedUsunieciem && OknaDialogowe.Usunac(this) != DialogResult.Yes) return;
			try
			{
				UsunWpis(ent);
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
