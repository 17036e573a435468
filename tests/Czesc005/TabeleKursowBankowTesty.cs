// Test zadania "Wykaz tabele kursów - banki" (Infra.GarmeTor.CntrlXTabKursowBanki.PokazSlownik): start
// programu (MenuProgramu) uruchamia zadanie, okno FrmXTabKursowBanki pokazuje tabele kursów banków
// bieżącego okresu firmy z bazy (XTabKursowBanki) z opisem rodzaju tabeli, a tabel innego okresu nie;
// oraz wyszukanie tabel jednego rodzaju (Szukaj(rodzaj)). Test używa własnego okresu i własnych tabel,
// usuwa je na końcu. Okno potrzebuje ekranu (DISPLAY, Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.GarmeTor;
using Infra.Start;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Shares the "Okna" xUnit collection with the other window tests, so they run one at a time.
	/// </summary>
	[Collection("Okna")]
	public class TabeleKursowBankowTesty : IDisposable
	{
		const int OkresTestu = 9741;
		/// <summary>
		/// A second period whose table TKB3 must never appear in a window opened in OkresTestu.
		/// </summary>
		const int OkresInny = 9742;
		readonly DostepBd baza;
		readonly Uprawnienia upr;

		public TabeleKursowBankowTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			XTabKursowBanki.SetBaza(baza);
			XTabKursowBanki.SetUprawnienia(upr);
			Usun();
			// The kinds '1' and '2' are shown in the grid as their descriptions, as the expected
			// strings below show.
			Dopisz(OkresTestu, "TKB1", '1', "Bank pierwszy");
			Dopisz(OkresTestu, "TKB2", '2', "Bank drugi");
			Dopisz(OkresInny, "TKB3", '1', "Bank innego okresu");
		}

		static void Dopisz(int okresO, string sy, char rodz, string bank)
		{
			new XTabKursowBanki(okresO, sy, rodz, "", bank, null, "", null, "", "TESTER", DateTime.Now, "TESTER", DateTime.Now).Dopisz();
		}

		void Usun()
		{
			// Both periods are cleaned in one statement, each parameter an Int16 of 2 bytes.
			baza.PolBezW("delete from XTabKursowBanki where OkresO in (@0, @1)", OkresTestu, DbType.Int16, 2, OkresInny, DbType.Int16, 2);
		}

		public void Dispose() { Usun(); }

		/// <summary>Uruchamia akcję z oknem tabel kursów w okresie testu i czyta wiersze okna (w trybie szukania wybiera pierwszy).</summary>
		static List<string> WOknie(Action akcja, bool wybierz)
		{
			List<string> wiersze = new List<string>();
			// The firm period is switched to the test period for the duration of the action and
			// restored in finally.
			XOkresy poprzedni = CntrlXOkresy.okresFirmy;
			XOkresy okres = new XOkresy();
			okres.okresO = OkresTestu;
			CntrlXOkresy.UstawOkresUzytkownika(okres);
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXTabKursowBanki okno = Application.OpenForms.OfType<FrmXTabKursowBanki>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
				foreach (DataGridViewRow r in siatka.Rows)
					wiersze.Add(r.Cells["TKursuBank"].Value + "/" + r.Cells["RodzTab"].Value);
				// In search mode the first row is made current and the protected Wybierz of the
				// generic list base is called instead of Close. The window is then expected to end
				// the Szukaj call with that row.
				if (wybierz && siatka.Rows.Count > 0)
				{
					siatka.CurrentCell = siatka.Rows[0].Cells[0];
					typeof(FrmXSlownikLista<XTabKursowBanki>).GetMethod("Wybierz", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(okno, null);
				}
				else okno.Close();
			};
			zegar.Start();
			try { akcja(); }
			finally { zegar.Dispose(); CntrlXOkresy.UstawOkresUzytkownika(poprzedni); }
			return wiersze;
		}

		[Fact]
		public void ZadanieZMenuPokazujeTabeleOkresu()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXTabKursowBanki).Assembly);
			menu.Inicjuj();
			// Matching on Opis picks the one menu item with this description among the
			// controller's items.
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXTabKursowBanki) && p.Opis == "Wykaz tabele kursów - banki");
			List<string> wiersze = WOknie(delegate { menu.Wywolaj(pozycja, null); }, false);
			// Sorted before comparing, because the test does not fix the grid's row order.
			Assert.Equal(new[] { "TKB1/Tabela kursów kupna, sprzedaży", "TKB2/Tabela kursów średnich NBP" }, wiersze.OrderBy(w => w).ToArray());
		}

		[Fact]
		public void KodDostepuWpisanyWOknieTabelZapisany()
		{
			// Kod dostępu tabeli (bez niego "Pobierz kursy z serwera" jest wyłączone) wpisuje użytkownik w oknie z menu.
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXTabKursowBanki).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXTabKursowBanki) && p.Opis == "Wykaz tabele kursów - banki");
			XOkresy poprzedni = CntrlXOkresy.okresFirmy;
			CntrlXOkresy.UstawOkresUzytkownika(new XOkresy { okresO = OkresTestu });
			bool klik = false;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				FrmXTabKursowBankiKodDostepu kod = Application.OpenForms.OfType<FrmXTabKursowBankiKodDostepu>().FirstOrDefault();
				FrmXTabKursowBanki okno = Application.OpenForms.OfType<FrmXTabKursowBanki>().FirstOrDefault();
				// This branch runs on any tick while the code dialog is open. It types "TKOD1" and
				// confirms with "&OK".
				if (kod != null)
				{
					kod.Controls.OfType<TextBox>().Single().Text = "TKOD1";
					kod.Controls.OfType<Button>().Single(b => b.Text == "&OK").PerformClick();
				}
				else if (okno != null && okno.Visible && !klik)
				{
					klik = true;
					// TKB1 is made current first, so the code is written to that table.
					okno.Controls.OfType<DataGridView>().Single().CurrentCell = okno.Controls.OfType<DataGridView>().Single().Rows[0].Cells[0];
					// The posted action clicks "&Kod dostępu", which opens the code dialog, and
					// then closes the window. With ?. a missing button just closes the window, and
					// the assertion below fails.
					okno.BeginInvoke(new Action(() => { okno.Controls.OfType<Button>().SingleOrDefault(b => b.Text == "&Kod dostępu")?.PerformClick(); okno.Close(); }));
				}
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); CntrlXOkresy.UstawOkresUzytkownika(poprzedni); }
			Assert.Equal("TKOD1", XTabKursowBanki.DajObiekt(OkresTestu, "TKB1").kodDostepu);
		}

		[Fact]
		public void SzukanieRodzajuPokazujeTylkoTenRodzajIZwracaWybrana()
		{
			XTabKursowBanki wybrana = null;
			// Szukaj('2', null) opens the list in search mode. WOknie with wybierz true selects
			// the first row and captures the value Szukaj returns.
			List<string> wiersze = WOknie(delegate { wybrana = CntrlXTabKursowBanki.DajUchwyt(upr).Szukaj('2', null); }, true);
			Assert.Equal(new[] { "TKB2/Tabela kursów średnich NBP" }, wiersze.ToArray());
			Assert.Equal("TKB2", wybrana.tKursuBank);
			Assert.Equal('2', wybrana.rodzTab);
		}
	}
}
