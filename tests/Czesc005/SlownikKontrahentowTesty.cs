// Test zadania "Słownik kontrahentów" (Infra.XInfra.CntrlXSlKth.PokazSlownik): start programu
// (MenuProgramu) uruchamia zadanie, okno FrmXSlKth pokazuje kontrahentów słowników kategorii K z bazy
// (XSlKth), a przycisk Informacje - informacje dodatkowe wskazanego kontrahenta (CntrlXSlKthInfo, XSlKthInfo),
// Metryczka - jego dane bez zaznaczonego tekstu (FrmXSlKthCechyOgolneMetryczka);
// oraz usunięcie kontrahenta użytego w zleceniu jest wstrzymane (SprawdzReferencje). Test
// dopisuje własny słownik (XNagObEw) i kontrahentów i usuwa je na końcu. Okno potrzebuje ekranu.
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
	/// Checks the contractor dictionary through its window, its buttons and CntrlXSlKth. Each test
	/// instance builds the menu once and clears every row keyed by dictionary TKK. It then stores a
	/// category K header, TKK, and the contractors K1 and K2. Window tests select K1 in the grid,
	/// click a button through BeginInvoke and read the opened window on a later timer tick. Other
	/// tests insert rows directly and call the controller or XSlKth. Dispose repeats the cleanup.
	/// </summary>
	[Collection("Okna")]
	public class SlownikKontrahentowTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		readonly MenuProgramu menu;

		public SlownikKontrahentowTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			menu = new MenuProgramu(baza, upr, typeof(CntrlXSlKth).Assembly);
			menu.Inicjuj();
			Usun();
			// The header is written before the contractors; one test deletes it again to see
			// Dopisz refuse.
			new XNagObEw("TKK", 'K', 'N', 99, "Kontrahenci próbni", "", "", 'A', 20, 20, false, "", "", "", false, false, "XSlKth", "", false, "TESTER", DateTime.Now, "", "TESTER", DateTime.Now, 'D', false).Dodaj();
			foreach (string[] k in new[] { new[] { "K1", "Pierwszy" }, new[] { "K2", "Drugi" } })
			{
				XSlKth x = new XSlKth();
				x.sySlow = "TKK"; x.syKth = k[0]; x.naSkrKth = k[1]; x.syKraj = "PL"; x.oper = "TESTER";
				x.Dopisz();
			}
		}

		/// <summary>
		/// Clears every table the tests write to: addresses, info, contacts, bank accounts, the
		/// bank TKKB1 and orders naming TKK. The header goes last.
		/// </summary>
		void Usun()
		{
			baza.PolBezW("delete from XSlKth where SySlow=@0", "TKK", DbType.AnsiString, 3);
			baza.PolBezW("delete from XSlKthKoresp where SySlow=@0", "TKK", DbType.AnsiString, 3);
			baza.PolBezW("delete from XSlKthInfo where SySlow=@0", "TKK", DbType.AnsiString, 3);
			baza.PolBezW("delete from XMedia where SySlow=@0", "TKK", DbType.AnsiString, 3);
			baza.PolBezW("delete from XKontaBankowe where SySlow=@0", "TKK", DbType.AnsiString, 3);
			baza.PolBezW("delete from XSlBank where NrBanku=@0", "TKKB1", DbType.AnsiString, 5);
			baza.PolBezW("delete from XSZlec where SySlowKth=@0", "TKK", DbType.AnsiString, 3);
			baza.PolBezW("delete from XNagObEw where SySlow=@0", "TKK", DbType.String, 3);
		}

		public void Dispose() { Usun(); }

		[Fact]
		public void ZadanieZMenuPokazujeKontrahentowSlownika()
		{
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXSlKth) && p.Opis == "Słownik kontrahentów");
			List<string> wiersze = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXSlKth okno = Application.OpenForms.OfType<FrmXSlKth>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				// The grid also holds contractors of other dictionaries, so only TKK rows are
				// kept. Convert.ToString turns a null or DBNull cell into an empty string.
				foreach (DataGridViewRow r in okno.Controls.OfType<DataGridView>().Single().Rows)
					if (Convert.ToString(r.Cells["SySlow"].Value) == "TKK") wiersze.Add(r.Cells["SyKth"].Value + "/" + r.Cells["NaSkrKth"].Value);
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }

			Assert.Equal(new[] { "K1/Pierwszy", "K2/Drugi" }, wiersze.OrderBy(w => w).ToArray());
		}

		[Fact]
		public void AdresyPokazujaAdresDomyslnyPolemWyboru()
		{
			// One address for K1, marked as the default with Domyslny true.
			baza.PolBezW("insert into XSlKthKoresp (SySlow, SyKth, NrKol, Domyslny) values (@0, @1, 1, @2)", "TKK", DbType.AnsiString, 3, "K1", DbType.AnsiString, 2, true, DbType.Boolean, 1);
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXSlKth) && p.Opis == "Słownik kontrahentów");
			DataGridViewCell komorka = null;
			bool klik = false;
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXSlKthAdresy adresy = Application.OpenForms.OfType<FrmXSlKthAdresy>().FirstOrDefault();
				FrmXSlKth okno = Application.OpenForms.OfType<FrmXSlKth>().FirstOrDefault();
				// Once the address window is open, the timer is stopped, the Domyslny cell of the
				// first row is read, and both windows are closed.
				if (adresy != null) { zegar.Stop(); komorka = adresy.Controls.OfType<DataGridView>().Single().Rows[0].Cells["Domyslny"]; adresy.Close(); okno.Close(); return; }
				// Waits until the main window is visible and acts only once.
				if (okno == null || !okno.Visible || klik) return;
				klik = true;
				DataGridView grid = okno.Controls.OfType<DataGridView>().Single();
				// Making K1's cell current selects the contractor the button works on.
				grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells["SyKth"].Value) == "K1").Cells["SyKth"];
				okno.BeginInvoke(new Action(() => okno.Controls.OfType<Button>().Single(b => b.Text == "&Adresy").PerformClick()));
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }

			// adres domyślny: zaznaczone pole wyboru, nie tekst "True"
			Assert.IsType<DataGridViewCheckBoxCell>(komorka);
			// The cell holds the boolean true, not the text True.
			Assert.Equal(true, komorka.Value);
		}

		[Fact]
		public void InformacjePokazujaInformacjeDodatkoweKontrahenta()
		{
			// One info row for K1, with SyInfo 100TerminZaplat and value 14 dni.
			baza.PolBezW("insert into XSlKthInfo (SySlow, SyKth, SyInfo, Info1War, Tabela) values (@0, @1, @2, @3, @4)", "TKK", DbType.AnsiString, 3, "K1", DbType.AnsiString, 2,
				"100TerminZaplat", DbType.AnsiString, 15, "14 dni", DbType.AnsiString, 6, "XSlKthInfo", DbType.AnsiString, 10);
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXSlKth) && p.Opis == "Słownik kontrahentów");
			List<string> wiersze = null;
			bool klik = false;
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXSlKthInfo info = Application.OpenForms.OfType<FrmXSlKthInfo>().FirstOrDefault();
				FrmXSlKth okno = Application.OpenForms.OfType<FrmXSlKth>().FirstOrDefault();
				if (info != null && info.Visible)
				{
					zegar.Stop();
					// FormattedValue gives the text the grid displays, so the expected pair is
					// what a user sees.
					wiersze = info.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Select(r => r.Cells["SyInfo"].FormattedValue + "/" + r.Cells["Info1War"].FormattedValue).ToList();
					info.Close(); okno.Close(); return;
				}
				if (okno == null || !okno.Visible || klik) return;
				klik = true;
				DataGridView grid = okno.Controls.OfType<DataGridView>().Single();
				grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells["SyKth"].Value) == "K1").Cells["SyKth"];
				// bez przycisku okno zamyka się samo, a test widzi brak informacji
				okno.BeginInvoke(new Action(() => { Button b = okno.Controls.OfType<Button>().SingleOrDefault(x => x.Text == "&Informacje"); if (b != null) b.PerformClick(); else okno.Close(); }));
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }

			// wiersze stays null if the info window never opened, and the assert then fails.
			Assert.Equal(new[] { "100TerminZaplat/14 dni" }, wiersze);
		}

		[Fact]
		public void BezSlownikaKategoriiKDopiszMowiCoNieTak()
		{
			// Bez nagłówka kategorii K kontrahent zapisany do słownika '' nigdy by się nie pokazał.
			baza.PolBezW("delete from XNagObEw where SySlow=@0", "TKK", DbType.String, 3);
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXSlKth) && p.Opis == "Słownik kontrahentów");
			List<string> komunikaty = new List<string>();
			bool dopisanie = false, klik = false;
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXSlKthCechyOgolneDM dm = Application.OpenForms.OfType<FrmXSlKthCechyOgolneDM>().FirstOrDefault();
				// If the detail form opens despite the missing header, the flag records it and the
				// form is closed.
				if (dm != null) { dopisanie = true; dm.Close(); return; }
				FrmXSlKth okno = Application.OpenForms.OfType<FrmXSlKth>().FirstOrDefault();
				if (okno == null || !okno.Visible || klik) return;
				klik = true;
				// Dopisz is clicked and then the main window is closed, so the task ends whether
				// or not a form opened.
				okno.BeginInvoke(new Action(() => { okno.Controls.OfType<Button>().Single(b => b.Text == "&Dopisz").PerformClick(); okno.Close(); }));
			};
			zegar.Start();
			// The using scope spans the whole menu call, so ZamykajKomunikaty covers every message
			// shown during it.
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { menu.Wywolaj(pozycja, null); }
				finally { zegar.Dispose(); }

			Assert.False(dopisanie);
			// At least one collected message must mention kategorii K.
			Assert.Contains(komunikaty, k => k.Contains("kategorii K"));
		}

		[Fact]
		public void MetryczkaPokazujeKontrahentaBezZaznaczeniaTekstu()
		{
			// Metryczka wskazanego kontrahenta pokazuje jego dane, a tekst okna nie jest cały zaznaczony.
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXSlKth) && p.Opis == "Słownik kontrahentów");
			string tekst = null;
			// zaznaczone starts at -1, so a metryczka that never opened fails the zero check.
			int zaznaczone = -1, tykniecia = 0;
			bool klik = false;
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXSlKthCechyOgolneMetryczka metryczka = Application.OpenForms.OfType<FrmXSlKthCechyOgolneMetryczka>().FirstOrDefault(f => f.Visible);
				if (metryczka != null)
				{
					// Counts the ticks while the metryczka is visible and reads only on the third,
					// about 400 ms after it was first seen, so text and selection have settled.
					if (++tykniecia < 3) return;
					TextBox pole = metryczka.Controls.OfType<TextBox>().Single();
					tekst = pole.Text;
					// A SelectionLength of 0 means no part of the text is selected.
					zaznaczone = pole.SelectionLength;
					metryczka.Close();
					return;
				}
				FrmXSlKth okno = Application.OpenForms.OfType<FrmXSlKth>().FirstOrDefault();
				if (okno == null || !okno.Visible || klik) return;
				klik = true;
				DataGridView grid = okno.Controls.OfType<DataGridView>().Single();
				grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells["SyKth"].Value) == "K1").Cells["SyKth"];
				okno.BeginInvoke(new Action(() => { okno.Controls.OfType<Button>().Single(b => b.Text == "&Metryczka").PerformClick(); okno.Close(); }));
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }

			// The window text must contain K1's short name as NaSkrKth: Pierwszy.
			Assert.Contains("NaSkrKth: Pierwszy", tekst);
			Assert.Equal(0, zaznaczone);
		}

		[Fact]
		public void MetryczkaCzytaKontaktKontrahenta()
		{
			// Kontakt (XMedia) kontrahenta trafia do danych metryczki z kluczem tabeli.
			baza.PolBezW("insert into XMedia (SySlow, SyKlucz, IdMedia, SyKth, GrMedia, NaMedia, Poufny) values ('TKK', 'K1', '1', 'K1', '10TelStacj', '22 111 22 33', 0)");
			// Calls the controller without a window; Single requires exactly one contact row for
			// K1.
			DSCechyOgolneMetryczka ds = new DSCechyOgolneMetryczka();
			new CntrlXSlKth(upr).GetDataMetryczka(ds, "TKK", "K1");
			Assert.Equal("22 111 22 33", ds.XMedia.Single().NaMedia);
		}

		[Fact]
		public void MetryczkaCzytaKontoBankoweKontrahenta()
		{
			// Konto bankowe (XKontaBankowe) kontrahenta trafia do danych metryczki z kluczem tabeli.
			baza.PolBezW("insert into XSlBank (NrBanku, NzBank1, NzBank2) values ('TKKB1', 'Bank', 'próbny')");
			// The bank row TKKB1 is inserted first, so the account points to a stored bank; Usun
			// removes both.
			baza.PolBezW("insert into XKontaBankowe (SySlow, SyKlucz, SyKraj, NrBanku, NrKonta, SyKth) values ('TKK', 'K1', 'PL', 'TKKB1', '1234', 'K1')");
			DSCechyOgolneMetryczka ds = new DSCechyOgolneMetryczka();
			new CntrlXSlKth(upr).GetDataMetryczka(ds, "TKK", "K1");
			Assert.Equal("TKKB1/1234", ds.XKontaBankowe.Single().NrBanku + "/" + ds.XKontaBankowe.Single().NrKonta);
		}

		[Fact]
		public void UsuniecieKontrahentaUsuwaJegoAdresy()
		{
			// Usuń kontrahenta z adresem: nowy kontrahent o tym samym symbolu nie pokazuje w "Adresy" adresu usuniętego.
			baza.PolBezW("insert into XSlKthKoresp (SySlow, SyKth, NrKol, Domyslny) values ('TKK', 'K1', 1, 1)");
			XSlKth k1 = new XSlKth();
			k1.sySlow = "TKK"; k1.syKth = "K1";
			// Only the two key fields are filled before the delete.
			CntrlXSlKth.DajUchwyt(upr).Usun(k1);
			// No address row may remain for K1.
			Assert.Equal(0, baza.PolDajInt("select count(*) from XSlKthKoresp where SySlow='TKK' and SyKth='K1'"));
		}

		[Fact]
		public void KontrahentUzytyWZleceniuMaReferencje()
		{
			// Before the order row exists, K1 has no references.
			Assert.False(XSlKth.SprawdzReferencje("TKK", "K1"));
			// The order row in period 9751 names TKK and K1; Usun clears it by SySlowKth.
			baza.PolBezW("insert into XSZlec (OkresO, SyZlec, SySlowKth, SyKth) values (@0, @1, @2, @3)",
				9751, DbType.Int16, 2, "TZK1", DbType.AnsiString, 4, "TKK", DbType.AnsiString, 3, "K1", DbType.AnsiString, 2);
			Assert.True(XSlKth.SprawdzReferencje("TKK", "K1"));
			// K2 stays unreferenced, so the check is made per contractor.
			Assert.False(XSlKth.SprawdzReferencje("TKK", "K2"));
		}
	}
}
