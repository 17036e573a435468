// Testy zadań słownika nagłówków obiektów ewidencyjnych (Infra.XInfra.CntrlXNagObEw): start programu
// (MenuProgramu) uruchamia "Pokaż słownik nagłówków obiektów ewidencyjnych" - okno FrmXNagObEw pokazuje
// nagłówki z bazy (XNagObEw) i cechy wskazanego (XNagObEwDetails z CntrlXNagObEw.DajDane); kreator list
// osobowych pokazuje tylko nagłówki kategorii O; nagłówek dopisany w oknie (Dopisz) otwiera się do zmiany
// (Zmień) ze swoją kategorią. Test dopisuje własne nagłówki i usuwa je na końcu.
// Okno potrzebuje ekranu (DISPLAY, Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Start;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Shares the "Okna" collection so it never runs alongside other tests that poll the shared
	/// list of open forms.
	/// </summary>
	[Collection("Okna")]
	public class SlownikNaglowkowTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;

		public SlownikNaglowkowTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			// The static connection and permissions must be set before Dodaj and before the window
			// reads the headers.
			XNagObEw.SetBaza(baza);
			XNagObEw.SetUprawnienia(upr);
			// Clears any leftover test headers before inserting new ones.
			Usun();
			// Two headers that differ in category, 'O' and 'I', which lets the wizard test check
			// that only 'O' is shown.
			Nowy("TNO1", 'O', "Lista osób próbna").Dodaj();
			Nowy("TNI1", 'I', "Inny słownik próbny").Dodaj();
		}

		static XNagObEw Nowy(string sy, char kat, string nazwa)
		{
			// Builds a header from positional values, shared by both test rows. The assertions
			// expect the details grid of TNO1 to show Zakres do = 9999, and that value comes from
			// the arguments here.
			return new XNagObEw(sy, kat, 'N', 99, nazwa, "", "", 'N', 6, 4, false, "", "1", "9999", true, false, "XKOP", "", false, "TESTER", DateTime.Now, "", "TESTER", DateTime.Now, ' ', false);
		}

		/// <summary>
		/// LIKE "TN%" removes every header starting with TN, including TNK1 added through the
		/// window in NaglowekDopisanyWOknieOtwieraSieDoZmiany. The size 3 matches the length of
		/// "TN%".
		/// </summary>
		void Usun() { baza.PolBezW("delete from XNagObEw where SySlow like @0", "TN%", DbType.String, 3); }

		public void Dispose() { Usun(); }

		/// <summary>Uruchamia pozycję menu i czyta okno nagłówków: symbole testowe i cechy pierwszego z nich.</summary>
		List<string> Uruchom(string opis)
		{
			// A new menu is built for each call, so every run starts from a freshly initialized
			// item list.
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXNagObEw).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXNagObEw) && p.Opis == opis);
			List<string> wynik = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXNagObEw okno = Application.OpenForms.OfType<FrmXNagObEw>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				// The grids are taken in the order of the form's Controls collection: index 0 is
				// read as the headers grid and index 1 as the details grid.
				DataGridView[] siatki = okno.Controls.OfType<DataGridView>().ToArray();
				foreach (DataGridViewRow r in siatki[0].Rows)
				{
					string sy = Convert.ToString(r.Cells["SySlow"].Value);
					// Skips rows that do not start with "TN", so headers already in the database
					// do not affect the result.
					if (!sy.StartsWith("TN")) continue;
					wynik.Add(sy);
					if (sy == "TNO1")
					{
						// Makes TNO1 the current row. The details grid is read right after, so
						// this relies on the details being refilled while CurrentCell changes.
						siatki[0].CurrentCell = r.Cells[0];
						foreach (DataGridViewRow d in siatki[1].Rows)
							if (Convert.ToString(d.Cells["Kolumna"].Value) == "Zakres do") wynik.Add("Zakres do=" + d.Cells["Wartosc"].Value);
					}
				}
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }
			// The list comes back in grid order, and callers sort it before comparing.
			return wynik;
		}

		[Fact]
		public void SlownikZMenuPokazujeNaglowkiICechy()
		{
			// Both test headers appear, plus TNO1's Zakres do. They are sorted with OrderBy so
			// grid order does not matter.
			Assert.Equal(new[] { "TNI1", "TNO1", "Zakres do=9999" }, Uruchom("Pokaż słownik nagłówków obiektów ewidencyjnych").OrderBy(s => s).ToArray());
		}

		[Fact]
		public void KreatorListOsobowychPokazujeTylkoKategorieO()
		{
			// The wizard item opens the same window, but the 'I' header TNI1 must be missing from
			// it.
			Assert.Equal(new[] { "TNO1", "Zakres do=9999" }, Uruchom("Kreator list osobowych").OrderBy(s => s).ToArray());
		}

		[Fact]
		public void PoPowiekszeniuOknaCechySaObokNaglowkow()
		{
			// Obie siatki zakotwiczone ze wszystkich stron: w powiększonym (zmaksymalizowanym) oknie siatka nagłówków (wyżej w kolejności) zakrywała
			// cechy, a Zamknij zostawał w środku okna.
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXNagObEw).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXNagObEw) && p.Opis == "Pokaż słownik nagłówków obiektów ewidencyjnych");
			List<string> wynik = new List<string>();
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				FrmXNagObEw okno = Application.OpenForms.OfType<FrmXNagObEw>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				// On the first visible tick, a window narrower than 1400 px is resized to
				// 1400×900. The handler then returns so the layout settles before a later tick
				// measures it.
				if (okno.Width < 1400) { okno.Size = new System.Drawing.Size(1400, 900); return; }
				zegar.Stop();
				// Reads the private grid fields through Pole, because the test needs specific
				// controls rather than whatever order Controls gives.
				DataGridView naglowki = (DataGridView)Pole(okno, "gridNaglowki"), cechy = (DataGridView)Pole(okno, "gridSzczegoly");
				Button zamknij = (Button)Pole(okno, "btnZamknij");
				// Each failed layout check adds a message, so Assert.Empty at the end shows which
				// rule broke.
				if (naglowki.Bounds.IntersectsWith(cechy.Bounds)) wynik.Add("cechy pod nagłówkami");
				if (!Ekran.WOknie(cechy)) wynik.Add("cechy poza oknem");
				// In a correct layout, Zamknij's right edge is not left of the details grid's
				// right edge.
				if (zamknij.Right < cechy.Right) wynik.Add("Zamknij w środku okna");
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }
			Assert.Empty(wynik);
		}

		static object Pole(object okno, string nazwa)
		{
			// Reads a non-public instance field by name. GetField returns null for an unknown
			// name, so a renamed field ends in a NullReferenceException.
			return okno.GetType().GetField(nazwa, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(okno);
		}

		[Fact]
		public void NaglowekDopisanyWOknieOtwieraSieDoZmiany()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXNagObEw).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXNagObEw) && p.Opis == "Pokaż słownik nagłówków obiektów ewidencyjnych");
			List<string> wynik = new List<string>();
			// Step counter. 0: click Dopisz. 1: fill in and accept the add window. 2: after it
			// closes, select TNK1 and click Zmień. 3 to 20: wait for the edit window. 21: done.
			int krok = 0;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				FrmXNagObEw okno = Application.OpenForms.OfType<FrmXNagObEw>().FirstOrDefault();
				// Only a visible edit window is used, so dm == null also means that window has
				// closed.
				FrmXNagObEwDM dm = Application.OpenForms.OfType<FrmXNagObEwDM>().FirstOrDefault(f => f.Visible);
				if (okno == null || !okno.Visible) return;
				// The step moves to 1 before the click is queued, so the next tick cannot click
				// Dopisz a second time.
				if (krok == 0) { krok = 1; okno.BeginInvoke(new Action(((Button)Pole(okno, "btnDopisz")).PerformClick)); }
				else if (krok == 1 && dm != null)
				{
					krok = 2;
					((TextBox)Pole(dm, "txtSySlow")).Text = "TNK1";
					((TextBox)Pole(dm, "txtKategoria")).Text = "K";
					((TextBox)Pole(dm, "txtNzSlow")).Text = "Kontrahenci próbni";
					((TextBox)Pole(dm, "txtDlSymb")).Text = "6";
					// Accepts through AcceptButton, queued with BeginInvoke so the handler returns
					// before the save runs.
					dm.BeginInvoke(new Action(dm.AcceptButton.PerformClick));
				}
				else if (krok == 2 && dm == null)
				{
					krok = 3;
					DataGridView siatka = (DataGridView)Pole(okno, "gridNaglowki");
					// Single throws when TNK1 is missing from the grid, so the new header must
					// already be shown in the list.
					siatka.CurrentCell = siatka.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells["SySlow"].Value) == "TNK1").Cells[0];
					okno.BeginInvoke(new Action(((Button)Pole(okno, "btnZmien")).PerformClick));
				}
				else if (krok >= 3 && krok < 20 && dm == null) krok++; // okno zmiany się nie otworzyło: po 20 tyknięciach koniec
				else if (krok >= 3 && krok <= 20)
				{
					krok = 21;
					// Records the edit window's title and the category it shows. If no window
					// opened, nothing is added and the final Equal fails on an empty list.
					if (dm != null) { wynik.Add(dm.Text + ": " + ((TextBox)Pole(dm, "txtKategoria")).Text); dm.Close(); }
					// The list window is closed through its message loop, which ends Wywolaj.
					okno.BeginInvoke(new Action(okno.Close));
				}
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }
			// The edit window must open in modification mode and keep the category "K" it was
			// added with.
			Assert.Equal(new[] { "Nagłówek obiektu ewidencyjnego - modyfikacja: K" }, wynik.ToArray());
		}
	}
}
