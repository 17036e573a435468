// Test okna karty czasu pracy części 003 (przycisk "Ewidencja czasu pracy" okna wyboru osób karty pracy z menu programu,
// CtrlKPEKP.WywolanieKPEKP_KPCZPEWID): okno FrmKPCzPEwid z widokiem ewidencji UCEwidencjaCzasuPracy pokazuje zapisy
// ewidencji umowy osoby z miesiąca warunków, a zamknięcie miesiąca jest dostępne, dopóki bilans miesiąca nie jest
// zamknięty; wydruk karty drukuje też zapis bez kodu składnika godzin (jak z otwarcia miesiąca). W oknach harmonogramu
// i karty umowę osoby wybiera się z listy jej umów. Wiersze własne
// testu: osoba XKP o losowym numerze z umową o pracę i jednym zapisem ewidencji w marcu 2024.
// Okna potrzebują ekranu (Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Kadry.KPEKP_HARCZP.Widok;
using Infra.Start;
using Infra.Typy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Shares the Czesc003 collection, so xUnit runs these tests one after another with the other
	/// Czesc003 classes.
	/// </summary>
	[Collection("Czesc003")]
	public class KartaCzasuPracyOknoTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		/// <summary>
		/// The upper bound of Random.Next is exclusive: numbers 9500000 to 9599998.
		/// </summary>
		readonly int nrEwid = new Random().Next(9500000, 9599999);
		/// <summary>
		/// Calendar number from the last three digits of the person number, e.g. 9512345 gives
		/// 7345.
		/// </summary>
		int NrKal { get { return 7000 + nrEwid % 1000; } }

		public KartaCzasuPracyOknoTesty()
		{
			// Clears rows left by an earlier run that drew the same number; xUnit creates a new
			// instance and calls Dispose for every test.
			Dispose();
			// Sets the database XKOP uses before Dopisz writes the person.
			XKOPBase.SetBaza(baza);
			new XKOP(nrEwid, "XKP") { nazwisko = "Ewidencja" + nrEwid, imie1 = "Ewa", status = "P", oper = "TEST" }.Dopisz();
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd, StatusZatrudn, Oper, DataCzas) values ('1', @0, 'T/1', 'P', 'UP', '2024-01-01', 'P', 'TEST', '2024-01-01')",
				nrEwid, DbType.Int32, 4);
			// The one evidence record: 4.03.2024, 8 hours from 7:00 to 15:00, with hour code T9G
			// that the print assert expects after the day type.
			baza.PolBezW("insert into KPCzPEwid (NrEwid, TypUmowy, NrUmowy, LpZapisu, RodzajGodzin, DataDD, NrKal, RodzajDnia, CzasPracy, DataRozpPracy, GodzRozpPracy, DataZakPracy, GodzZakPracy, NrZmiany,"
				+ " KodSklGodzin, LiczycDodZmianowy, GodzNocne, GodzSwiatNiedz) values (@0, '1', 'T/1', 1, '0', '2024-03-04', @1, 'R', 8.00, '2024-03-04', 7.00, '2024-03-04', 15.00, '1', 'T9G', 0, 0, 0)", nrEwid, DbType.Int32, 4, NrKal, DbType.Int32, 4);
			baza.PolBezW("insert into KPSlKalen (NrKal, NazwaSkr, SystemCzasuPracy) values (@0, 'Kalendarz karty', 'P')", NrKal, DbType.Int32, 4);
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Kalendarz, Etat, Komorka) values (@0, '1', 'T/1', '2024-01-01', 'U', @1, '001/001', 'KCP')", nrEwid, DbType.Int32, 4, NrKal, DbType.Int32, 4);
			// 33 days from 29.02.2024 reach 1.04.2024: all of March, each a working day of 8
			// hours, plus one day on each side.
			baza.PolBezW("insert into KPKalenDaty (NrKal, DataDD, RodzajDnia, GodzNom) values " + string.Join(", ", Enumerable.Range(0, 33)
				.Select(i => "(@0, '" + new DateTime(2024, 2, 29).AddDays(i).ToString("yyyy-MM-dd") + "', 'R', 8.00)")), NrKal, DbType.Int32, 4);
			// One norm period covering all of 2024.
			baza.PolBezW("insert into KPKalenNorOkres (NrKal, Rok, OkresNormy, OkresNOd, OkresNDo, IlGodzPrzerw, GRoz1Zm, GrozNoc) values (@0, 2024, 1, '2024-01-01', '2024-12-31', 0, '1900-01-01 07:00', '1900-01-01 22:00')",
				NrKal, DbType.Int32, 4);
		}

		public void Dispose()
		{
			// Per-person tables first, then the calendar tables, the person, and the fixed keys
			// KCP and KCPA that Przycisk and the absence tests insert.
			foreach (string t in new[] { "KPKUPiC", "KPCzPEwid", "KPKHP", "KPAbsenc", "KPZasChor" })
				baza.PolBezW("delete from " + t + " where NrEwid=@0", nrEwid, DbType.Int32, 4);
			foreach (string t in new[] { "KPKalenDaty", "KPKalenNorOkres", "KPSlKalen" })
				baza.PolBezW("delete from " + t + " where NrKal=@0", NrKal, DbType.Int32, 4);
			baza.PolBezW("delete from XKOP where SySlow='XKP' and NrEwid=@0", nrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from KPSlKOrg where SySlow='XSK' and Kod='KCP'");
			baza.PolBezW("delete from XSlSkPl where KodSkl='KCPA'");
		}

		[Fact]
		public void KartaCzasuPracyPokazujeZapisyEwidencjiMiesiaca()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission"); t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlKPEKP).Assembly);
			menu.Inicjuj();
			// Exactly one menu position must call OknoWyboruOsobKPEKP on CtrlKPEKP, else Single
			// throws.
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPEKP) && p.Metoda.Name == "OknoWyboruOsobKPEKP");

			// Windows already open before the menu call are excluded, so only windows this test
			// opens are handled.
			HashSet<Form> obce = new HashSet<Form>(Application.OpenForms.Cast<Form>());
			DateTime[] dni = null;
			bool zamknieciaMiesiaca = false, otwarcieWOknie = false;
			string podglad = null;
			string[] naglowki = null;
			Exception blad = null;
			Timer zegar = new Timer { Interval = 300 };
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				// Only a visible selection window that was not open before the call counts.
				OknoWyborOsobKPEKP okno = Application.OpenForms.OfType<OknoWyborOsobKPEKP>().FirstOrDefault(f => f.Visible && !obce.Contains(f));
				// Gives up after 60 ticks of 300 ms, about 18 seconds; blad stays null and the
				// asserts on the collected values fail.
				if (okno == null) { if (++tykniecia > 60) zegar.Stop(); return; }
				// Stops first so the long work below does not run again on later ticks.
				zegar.Stop();
				try
				{
					okno.RefCtrlKontekstowa.WybierzOsoby(nrEwid);
					// Opens the card for March 2024 and basic contracts for the selected person.
					okno.RefCtrlKontrolna.WywolanieKPEKP_KPCZPEWID(okno, new WarunkiAkcjiGrupowej { GrupaUmow = TypUmowyOPraceEnum.Podstawowa, RokMiesiac = new RokMiesiac(2024, 3) });
					FrmKPCzPEwid karta = Application.OpenForms.OfType<FrmKPCzPEwid>().First(f => !obce.Contains(f));
					UCEwidencjaCzasuPracy widok = karta.Controls.Find("ucEwidencja", true).OfType<UCEwidencjaCzasuPracy>().Single();
					// Reads the dates from the typed rows behind the view, not from the grid.
					dni = widok.DataTable.Cast<DSHarmonogramy.KPCzPEwidRow>().Select(r => r.DataDD).ToArray();
					naglowki = Ekran.Naglowki(widok.Controls.Find("dgKartaCzasuPracy", true).Single());
					zamknieciaMiesiaca = widok.Controls.Find("btnZamknijMc", true).Single().Enabled;
					Control otworz = widok.Controls.Find("btnOtworzMc", true).Single();
					// The button's rectangle, taken to screen and then to card client coordinates,
					// must lie wholly inside the card's client area.
					otwarcieWOknie = karta.ClientRectangle.Contains(karta.RectangleToClient(otworz.RectangleToScreen(otworz.ClientRectangle)));
					// Podglad of ListaPlacObliczeniaTesty runs the click and returns the print
					// preview as text for the regex asserts.
					podglad = ListaPlacObliczeniaTesty.Podglad(() => ((Button)widok.Controls.Find("btnDrukuj", true).Single()).PerformClick());
					// The card is closed here and the selection window in finally, so menu.Wywolaj
					// returns.
					karta.Close();
				}
				catch (Exception ex) { blad = ex; }
				finally { okno.Close(); }
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }

			Assert.Null(blad);
			Assert.Equal(new[] { new DateTime(2024, 3, 4) }, dni);
			// Only the columns at grid positions 3, 5 and 13 are compared.
			Assert.Equal(new[] { "Data", "Rodzaj godzin", "Czas pracy" }, new[] { naglowki[3], naglowki[5], naglowki[13] });
			Assert.True(zamknieciaMiesiaca);
			Assert.True(otwarcieWOknie, "przycisk Otwórz m-c poza oknem");
			Assert.Matches("Pracownik: Ewa Ewidencja" + nrEwid + @"\s+Miesiąc: 3/2024", podglad);
			// Day line: date, type with hour code, 8 hours, a column then the times 07:00 - 15:00,
			// and 8 hours again.
			Assert.Matches(@"2024-03-04\s+R - T9G\s+8[.,]00\s+\S+ 07:00 - 15:00\s+8[.,]00", podglad);
			// Nominal 248 is 31 March days of 8 hours; then 0 absence hours and 8 hours by
			// schedule.
			Assert.Matches(@"Razem\s+248[.,]00\s+0[.,]00\s+8[.,]00", podglad);
			// The preview keeps an empty field's room: the total stands under its column's number.
			string[] linie = podglad.Split('\n');
			// The start of " 3 " plus one is the column of heading 3 in the numbering line; the
			// total 248 must start at that same column.
			Assert.Equal(linie.First(l => l.TrimStart().StartsWith("1 ")).IndexOf(" 3 ") + 1, linie.First(l => l.TrimStart().StartsWith("Razem ")).IndexOf("248"));
		}

		[Fact]
		public void WydrukKartyBezKoduGodzinPokazujeDzien()
		{
			// Zapis godzin podstawowych bez kodu składnika (jak z otwarcia miesiąca): karta drukuje się z godzinami dnia.
			baza.PolBezW("update KPCzPEwid set KodSklGodzin=NULL where NrEwid=@0", nrEwid, DbType.Int32, 4);
			DataTable t = new DataTable();
			t.Columns.Add("Permission"); t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlKPEKP).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPEKP) && p.Metoda.Name == "OknoWyboruOsobKPEKP");
			HashSet<Form> obce = new HashSet<Form>(Application.OpenForms.Cast<Form>());
			List<string> komunikaty = new List<string>();
			string podglad = null;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				OknoWyborOsobKPEKP okno = Application.OpenForms.OfType<OknoWyborOsobKPEKP>().FirstOrDefault(f => f.Visible && !obce.Contains(f));
				if (okno == null) return;
				zegar.Stop();
				try
				{
					okno.RefCtrlKontekstowa.WybierzOsoby(nrEwid);
					okno.RefCtrlKontrolna.WywolanieKPEKP_KPCZPEWID(okno, new WarunkiAkcjiGrupowej { GrupaUmow = TypUmowyOPraceEnum.Podstawowa, RokMiesiac = new RokMiesiac(2024, 3) });
					// First form opened since the snapshot, so a card left open earlier is not
					// taken.
					FrmKPCzPEwid karta = Application.OpenForms.OfType<FrmKPCzPEwid>().First(f => !obce.Contains(f));
					Control widok = karta.Controls.Find("ucEwidencja", true).Single();
					// Message boxes shown during printing are closed and their texts collected;
					// the test expects none.
					using (Ekran.ZamykajKomunikaty(komunikaty))
						podglad = ListaPlacObliczeniaTesty.Podglad(() => ((Button)widok.Controls.Find("btnDrukuj", true).Single()).PerformClick());
					karta.Close();
				}
				finally { okno.Close(); }
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }

			Assert.Empty(komunikaty);
			// Without an hour code the day type R stands alone, not as R - T9G.
			Assert.Matches(@"2024-03-04\s+R\s+8[.,]00\s+\S+ 07:00 - 15:00", podglad);
		}

		[Fact]
		public void HarmonogramyPracyPoWarunkachOtwierajaOknoHarmonogramu()
		{
			// Przycisk "Harmonogramy pracy" okna wyboru osób: okno warunków (marzec 2024, domyślna reszta), OK - okno harmonogramów osoby.
			List<string> widziane = Przycisk("toolstripbuttonHarmonogramyPracy", 2, f =>
			{
				if (!(f is FrmWarunkiWyboruPrezentacji)) return false;
				// The NumericUpDown whose maximum is 12 takes the month 3, every other one the
				// year 2024.
				foreach (NumericUpDown n in f.Controls.OfType<NumericUpDown>()) n.Value = n.Maximum == 12 ? 3 : 2024;
				f.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
				return true;
			});

			// Przycisk returns windows in the order first seen: conditions, then the harmonogram
			// window.
			Assert.Equal(2, widziane.Count);
			Assert.StartsWith("FrmWarunkiWyboruPrezentacji", widziane[0]);
			Assert.StartsWith("FrmHarCzP", widziane[1]);
		}

		[Fact]
		public void KartaCzasuPracyPozwalaWybracUmoweOsoby()
		{
			// Osoba z umową o pracę T/1 (zapis ewidencji 4.03.2024) i późniejszą umową zlecenia U/1, którą kontroler proponuje:
			// w karcie czasu pracy umowa T/1 jest do wyboru, a jej wybór pokazuje jej ewidencję.
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd, StatusZatrudn, Oper, DataCzas) values ('2', @0, 'U/1', 'P', 'UZ', '2024-02-01', 'P', 'TEST', '2024-02-01')",
				nrEwid, DbType.Int32, 4);
			DataTable t = new DataTable();
			t.Columns.Add("Permission"); t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlKPEKP).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPEKP) && p.Metoda.Name == "OknoWyboruOsobKPEKP");
			HashSet<Form> obce = new HashSet<Form>(Application.OpenForms.Cast<Form>());
			string[] umowy = null;
			DateTime[] przedWyborem = null, poWyborze = null;
			Exception blad = null;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				OknoWyborOsobKPEKP okno = Application.OpenForms.OfType<OknoWyborOsobKPEKP>().FirstOrDefault(f => f.Visible && !obce.Contains(f));
				if (okno == null) return;
				zegar.Stop();
				try
				{
					okno.RefCtrlKontekstowa.WybierzOsoby(nrEwid);
					okno.RefCtrlKontrolna.WywolanieKPEKP_KPCZPEWID(okno, new WarunkiAkcjiGrupowej { GrupaUmow = TypUmowyOPraceEnum.Podstawowa, RokMiesiac = new RokMiesiac(2024, 3) });
					FrmKPCzPEwid karta = Application.OpenForms.OfType<FrmKPCzPEwid>().First(f => !obce.Contains(f));
					ComboBox lista = (ComboBox)karta.Controls.Find("cmbUmowa", true).Single();
					// GetItemText gives each item's displayed text, which the asserts search.
					umowy = lista.Items.Cast<object>().Select(lista.GetItemText).ToArray();
					// Rows shown before any choice; the test expects none for the contract first
					// shown.
					przedWyborem = karta.DataTable.Cast<DSHarmonogramy.KPCzPEwidRow>().Select(r => r.DataDD).ToArray();
					// The asserts on poWyborze rely on the card reloading its rows as soon as
					// SelectedIndex changes.
					lista.SelectedIndex = Array.FindIndex(umowy, u => u.StartsWith("Umowa T/1"));
					poWyborze = karta.DataTable.Cast<DSHarmonogramy.KPCzPEwidRow>().Select(r => r.DataDD).ToArray();
					karta.Close();
				}
				catch (Exception ex) { blad = ex; }
				finally { okno.Close(); }
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }

			Assert.Null(blad);
			// Text shown for the T/1 contract: number, code UP and start date.
			Assert.Contains("Umowa T/1 (UP) od 01.01.2024", umowy);
			Assert.Empty(przedWyborem);
			Assert.Equal(new[] { new DateTime(2024, 3, 4) }, poWyborze);
		}

		[Fact]
		public void HarmonogramPozwalaWybracUmoweOsoby()
		{
			// Osoba z umową o pracę T/1 (harmonogram 4.03.2024) i późniejszą umową zlecenia U/1, którą kontroler proponuje:
			// w oknie harmonogramu umowa T/1 jest do wyboru, a jej wybór pokazuje jej harmonogram.
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd, StatusZatrudn, Oper, DataCzas) values ('2', @0, 'U/1', 'P', 'UZ', '2024-02-01', 'P', 'TEST', '2024-02-01')",
				nrEwid, DbType.Int32, 4);
			// Harmonogram day for T/1 on 4.03.2024; the constructor and Dispose do not touch
			// KPHarmCzP, so finally removes it.
			baza.PolBezW("insert into KPHarmCzP (TypUmowy, NrEwid, NrUmowy, DataDD, OkresR, NrKal, GodzNomin, RodzajDnia, Zamkniety) values ('1', @0, 'T/1', '2024-03-04', 1, @1, 8, 'R', 0)",
				nrEwid, DbType.Int32, 4, NrKal, DbType.Int32, 4);
			string[] umowy = null, przedWyborem = null, poWyborze = null;
			try
			{
				// Returning true tells Przycisk the window was handled, so Przycisk does not close
				// it; windows for which false is returned are closed.
				Przycisk("toolstripbuttonHarmonogramyPracy", 2, f =>
				{
					if (f is FrmWarunkiWyboruPrezentacji)
					{
						foreach (NumericUpDown n in f.Controls.OfType<NumericUpDown>()) n.Value = n.Maximum == 12 ? 3 : 2024;
						f.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
						return true;
					}
					if (!(f is FrmHarCzP)) return false;
					ComboBox lista = (ComboBox)f.Controls.Find("cmbUmowa", true).Single();
					// Ekran.Wiersze reads the grid's rows as text before and after the choice.
					Control siatka = f.Controls.Find("gridHarmonogram", true).Single();
					umowy = lista.Items.Cast<object>().Select(lista.GetItemText).ToArray();
					przedWyborem = Ekran.Wiersze(siatka);
					lista.SelectedIndex = Array.FindIndex(umowy, u => u.StartsWith("Umowa T/1"));
					poWyborze = Ekran.Wiersze(siatka);
					f.Close();
					return true;
				});
			}
			finally { baza.PolBezW("delete from KPHarmCzP where NrEwid=@0", nrEwid, DbType.Int32, 4); }

			Assert.Contains("Umowa T/1 (UP) od 01.01.2024", umowy);
			Assert.Empty(przedWyborem);
			// A row beginning with 04.03.2024 shows the T/1 harmonogram.
			Assert.Contains(poWyborze, w => w.StartsWith("04.03.2024"));
		}

		[Fact]
		public void AbsencjeOtwierajaOknoAbsencjiOsoby()
		{
			// Przycisk "Absencje" okna wyboru osób: okno absencji wybranej osoby, bez komunikatu błędu przed nim; siatki absencji
			// i wniosków pokazują tylko kolumny z podpisami.
			string[] wnioski = null, absencje = null;
			List<string> widziane = Przycisk("toolstripbuttonAbsencje", 1, f =>
			{
				// Other windows return false and are closed by Przycisk.
				if (!(f is KPEKP_ABSENC)) return false;
				wnioski = Ekran.Naglowki(f.Controls.Find("gridWnioski", true).Single());
				absencje = Ekran.Naglowki(f.Controls.Find("gridAbsencje", true).Single());
				f.Close();
				return true;
			});

			// Assert.Single fails unless exactly one window was seen and returns that entry.
			Assert.StartsWith("KPEKP_ABSENC", Assert.Single(widziane));
			// The expected headers list only captioned columns; Okres nieobecności appears twice.
			Assert.Equal(new[] { "Kod absencji", "Data wniosku", "Umowa", "Okres nieobecności", "Okres nieobecności", "Akceptacja", "Data akceptacji", "Akceptujący" }, wnioski);
			Assert.Equal(new[] { "Kod absencji", "Data od", "Data do", "Dni kalend.", "Dni robocze", "Godz. robocze", "Umowa", "Tryb", "Godzinowa", "Anulowana", "Opis" }, absencje);
		}

		[Fact]
		public void OknoAbsencjiOsobyBezDatyUrodzeniaNiePokazujeWieku()
		{
			// Osoba bez daty urodzenia (jak dopisana w "Nowa osoba" bez niej): okno absencji nie liczy wieku od roku 1.
			string wiek = null;
			// The constructor's XKOP row sets no birth date field, so the label must show the
			// no-date text.
			Przycisk("toolstripbuttonAbsencje", 1, f =>
			{
				if (!(f is KPEKP_ABSENC)) return false;
				wiek = f.Controls.Find("lblWiekNaPoczatkuRoku", true).Single().Text;
				f.Close();
				return true;
			});

			Assert.EndsWith("= (brak daty urodzenia)", wiek);
		}

		[Fact]
		public void AbsencjaRozliczonaDajeSieAnulowacPoWyborzeSymbolu()
		{
			// Absencja rozliczona zasiłkiem (KPZasChor), jej symbol wpisany: "Anuluj absencję" dostępne; okno zamyka się, absencja nieanulowana.
			string rok = DateTime.Today.Year.ToString();
			// Fixed code KCPA, removed in Dispose; TypSkPl is C here and W in the height test.
			baza.PolBezW("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, TypSkPl) values ('KCPA', 'A', 'Absencja karty', 'C')");
			// An insert without a column list: the values follow KPAbsenc's column order, so they
			// must stay in step with the table definition.
			baza.PolBezW("insert into KPAbsenc select '1', @0, 1, 'T/1', 'P', 'KCPA', '" + rok + "-01-05', '" + rok + "-01-06', 0, '" + rok + "-01-05', '" + rok + "-01-06', 2, 0, 0, '', 'F', '" + rok
				+ "-01-05', '" + rok + "-01-05', '" + rok + "-01-05', null, null, 0, null, 0, '', '', '', '', '', null, '', null, 0, null, 0, null, '', 'TEST', now()", nrEwid, DbType.Int32, 4);
			// Benefit record linked to absence 1 over the same two days.
			baza.PolBezW("insert into KPZasChor (TypUmowy, NrEwid, NrZasilku, NrUmowy, NrAbsencji, OkrZasOd, OkrZasDo) values ('1', @0, 1, 'T/1', 1, '" + rok + "-01-05', '" + rok + "-01-06')", nrEwid, DbType.Int32, 4);
			bool? anuluj = null, otwarte = null;
			Przycisk("toolstripbuttonAbsencje", 1, f =>
			{
				if (!(f is KPEKP_ABSENC)) return false;
				// Reads private fields of the absence window by name through reflection.
				Func<string, object> pole = n => typeof(KPEKP_ABSENC).GetField(n, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f);
				// Pumps the message loop for two seconds, calling Application.DoEvents every 50
				// ms, so work queued on the UI thread runs before the next step.
				Action czekaj = () => { for (DateTime k = DateTime.Now.AddSeconds(2); DateTime.Now < k; System.Threading.Thread.Sleep(50)) Application.DoEvents(); };
				czekaj();
				((Control)pole("absencjaProstySlownik")).Text = "KCPA";
				// Setting Text does not raise Validated, which WinForms raises on leaving the
				// control, so the handler is invoked directly.
				typeof(KPEKP_ABSENC).GetMethod("absencjaProstySlownik_Validated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
				// Waits again so the window finishes reacting to the code before the button is
				// read.
				czekaj();
				// buttonAnuluj must be enabled for the absence settled by the benefit.
				anuluj = ((Button)pole("buttonAnuluj")).Enabled;
				f.Close();
				// Visible is read after Close; the assert expects the window gone.
				otwarte = f.Visible;
				return true;
			});

			Assert.True(anuluj);
			Assert.False(otwarte);
			// The absence must stay not cancelled after the window closes.
			Assert.Equal(0, Convert.ToInt32(baza.PolDajDT_DA("select count(*) from KPAbsenc where NrEwid=@0 and Anulowanie=1", nrEwid, DbType.Int32, 4).Rows[0][0]));
		}

		[Fact]
		public void DopisanieAbsencjiPonownieMaTeSamaWysokosc()
		{
			// Symbol wpisany, "Dopisz" dwa razy: okno dopisania (to samo, użyte znów) nie jest za drugim razem niższe, grupa "Opieka" cała w oknie
			// (przy pierwszym otwarciu była ucięta o wysokość paska tytułu).
			baza.PolBezW("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, TypSkPl) values ('KCPA', 'A', 'Absencja karty', 'W')");
			List<int> wysokosci = new List<int>();
			int ucieta = 0;
			Przycisk("toolstripbuttonAbsencje", 1, f =>
			{
				if (!(f is KPEKP_ABSENC)) return false;
				var bf = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				Func<string, object> pole = n => typeof(KPEKP_ABSENC).GetField(n, bf).GetValue(f);
				((Control)pole("absencjaProstySlownik")).Text = "KCPA";
				typeof(KPEKP_ABSENC).GetMethod("absencjaProstySlownik_Validated", bf).Invoke(f, new object[] { null, EventArgs.Empty });
				// Timer that records each add window's client height and whether grbOpieka sticks
				// out below its parent, then closes that window.
				Timer z = new Timer { Interval = 300 };
				z.Tick += (s, e) =>
				{
					// Only a visible add window counts; Close removes it until the next click.
					Form d = Application.OpenForms.OfType<KPEKP_ABSENC_DopiszA>().FirstOrDefault(o => o.Visible);
					if (d == null) return;
					// ClientSize height, compared between the first and second opening.
					wysokosci.Add(d.ClientSize.Height);
					Control opieka = d.Controls.Find("grbOpieka", true)[0];
					// The group counts as cut off when its bottom lies below its parent's client
					// height.
					if (opieka.Bottom > opieka.Parent.ClientSize.Height) ucieta++;
					d.Close();
				};
				z.Start();
				// Two clicks; the timer closes each add window it finds visible.
				for (int i = 0; i < 2; i++) ((Button)pole("buttonDopisz")).PerformClick();
				// Disposed before the absence window closes, so it no longer looks for add
				// windows.
				z.Dispose();
				f.Close();
				return true;
			});
			// Two heights recorded, equal, and the Opieka group never cut off.
			Assert.Equal(2, wysokosci.Count);
			Assert.Equal(wysokosci[0], wysokosci[1]);
			Assert.Equal(0, ucieta);
		}

		/// <summary>Okno wyboru osób karty pracy z menu programu, osoba testu wybrana, klik przycisku; okna otwarte po nim (typ, tytuł,
		/// teksty kontrolek), każde zamykane, chyba że obsluz je obsłużyło; koniec po ile oknach.</summary>
		List<string> Przycisk(string przycisk, int ile, Func<Form, bool> obsluz)
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission"); t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlKPEKP).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPEKP) && p.Metoda.Name == "OknoWyboruOsobKPEKP");
			// Organisation unit KCP named in the constructor's KPKHP row; inserted on each call
			// and removed in Dispose.
			baza.PolBezW("insert into KPSlKOrg (SySlow, Kod, Nazwa, NazwaSkr) values ('XSK', 'KCP', 'Komórka karty', 'KCP')");
			// poczatkowe stays fixed for the timeout cleanup; obce grows as windows are seen, so
			// each window is recorded once.
			Form[] poczatkowe = Application.OpenForms.Cast<Form>().ToArray();
			HashSet<Form> obce = new HashSet<Form>(poczatkowe);
			List<string> widziane = new List<string>();
			Timer zegar = new Timer { Interval = 300 };
			int tykniecia = 0;
			// Set once the button is queued, so later ticks do not click again.
			bool klikniete = false;
			zegar.Tick += (s, e) =>
			{
				// After 100 ticks, about 30 seconds, closes every window opened since the start,
				// in reverse of Application.OpenForms order, and stops.
				if (++tykniecia > 100) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !poczatkowe.Contains(f)).Reverse().ToArray()) f.Close(); return; }
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !obce.Contains(f)).ToArray())
				{
					if (f is OknoWyborOsobKPEKP okno)
					{
						// The button is clicked only once, and not while the selection window owns
						// a visible window.
						if (klikniete || f.OwnedForms.Any(o => o.Visible)) continue;
						klikniete = true;
						// Selects the person in the selection window's controller.
						okno.RefCtrlKontekstowa.WybierzOsoby(nrEwid);
						// Okno absencji bierze osobę z bieżącego wiersza siatki (jak klik użytkownika w wiersz osoby).
						for (int i = okno.GridOknoWyboruKP.Rows.Fixed; i < okno.GridOknoWyboruKP.Rows.Count; i++)
							if ((okno.GridOknoWyboruKP.Rows[i].DataSource as DataRowView)?.Row["NrEwid"].Equals(nrEwid) == true) okno.GridOknoWyboruKP.Row = i;
						// The toolbar button is a private field of the selection window, read by
						// its name through reflection.
						ToolStripButton b = (ToolStripButton)typeof(OknoWyborOsobKPEKP).GetField(przycisk, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(okno);
						// Queued so this tick ends before the button's window opens.
						BeginInvokeKlik(okno, b);
						continue;
					}
					obce.Add(f);
					// Entry: type name, title and texts of the top-level controls.
					widziane.Add(f.GetType().Name + ": " + f.Text + " " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)));
					// Closed unless obsluz returns true.
					if (!obsluz(f)) f.Close();
				}
				// Done once the button was clicked, no unseen visible window other than selection
				// windows is open, and at least ile windows were recorded; closing the selection
				// window lets menu.Wywolaj return.
				if (klikniete && !Application.OpenForms.Cast<Form>().Any(f => f.Visible && !(f is OknoWyborOsobKPEKP) && !obce.Contains(f)) && widziane.Count >= ile)
				{
					zegar.Stop();
					foreach (Form f in Application.OpenForms.OfType<OknoWyborOsobKPEKP>().ToArray()) f.Close();
				}
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			return widziane;
		}

		/// <summary>
		/// Queues PerformClick on the window's thread through BeginInvoke.
		/// </summary>
		static void BeginInvokeKlik(Form okno, ToolStripButton b) { okno.BeginInvoke((Action)(() => b.PerformClick())); }

		[Fact]
		public void OdbiorIOdwolanieWolnegoPokazujaPodpisaneKolumny()
		{
			// Zapis z przelicznikiem czasu wolnego i udzielony odbiór wolnego: przyciski "Odbiór wolnego" i "Odwołaj wolne"
			// karty otwierają okna, których siatki mają nagłówki jak kolumny karty.
			baza.PolBezW("update KPCzPEwid set PrzelicznikCzasuWolnego=1.5 where NrEwid=@0", nrEwid, DbType.Int32, 4);
			// Every calendar day gets OkresR 1.
			baza.PolBezW("update KPKalenDaty set OkresR=1 where NrKal=@0", NrKal, DbType.Int32, 4);
			// Leave taken on 20.03.2024 against evidence record 1, with 1 hour chosen.
			baza.PolBezW("insert into KPCzPOdbiorWolnego (NrEwid, LpPoz, TypUmowy, NrUmowy, LpZapisu, DataOdbioru, GodzWybrane) values (@0, 1, '1', 'T/1', 1, '2024-03-20', 1)",
				nrEwid, DbType.Int32, 4);
			DataTable t = new DataTable();
			t.Columns.Add("Permission"); t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlKPEKP).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPEKP) && p.Metoda.Name == "OknoWyboruOsobKPEKP");
			HashSet<Form> obce = new HashSet<Form>(Application.OpenForms.Cast<Form>());
			string[] odbior = null, odwolanie = null;
			Exception blad = null;
			// Second timer, started just before the clicks; it reads the grid headers of each
			// leave window and closes it.
			Timer okna = new Timer { Interval = 300 };
			okna.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && (f is FrmOdbiorWolnego || f is FrmOdwolajWolne)).ToArray())
				{
					// The two grids have different names, so each window type fills its own array.
					if (f is FrmOdbiorWolnego) odbior = Ekran.Naglowki(f.Controls.Find("gridNadgodziny", true).Single());
					else odwolanie = Ekran.Naglowki(f.Controls.Find("gridOdbiory", true).Single());
					f.Close();
				}
			};
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				OknoWyborOsobKPEKP okno = Application.OpenForms.OfType<OknoWyborOsobKPEKP>().FirstOrDefault(f => f.Visible && !obce.Contains(f));
				if (okno == null) return;
				zegar.Stop();
				try
				{
					okno.RefCtrlKontekstowa.WybierzOsoby(nrEwid);
					okno.RefCtrlKontrolna.WywolanieKPEKP_KPCZPEWID(okno, new WarunkiAkcjiGrupowej { GrupaUmow = TypUmowyOPraceEnum.Podstawowa, RokMiesiac = new RokMiesiac(2024, 3) });
					FrmKPCzPEwid karta = Application.OpenForms.OfType<FrmKPCzPEwid>().First(f => !obce.Contains(f));
					// Started only once the card is open, so the two clicks below meet it.
					okna.Start();
					foreach (string przycisk in new[] { "btnOdbiorWolnego", "btnOdwolajWolne" })
						((Button)karta.Controls.Find(przycisk, true).Single()).PerformClick();
					karta.Close();
				}
				catch (Exception ex) { blad = ex; }
				finally { okno.Close(); }
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); }
			finally
			{
				zegar.Dispose();
				okna.Dispose();
				// Leave rows are not in Dispose's table list, so they are removed here.
				baza.PolBezW("delete from KPCzPOdbiorWolnego where NrEwid=@0", nrEwid, DbType.Int32, 4);
			}

			Assert.Null(blad);
			// Both header lists are compared in full, in display order.
			Assert.Equal(new[] { "Typ umowy", "Nr ewid.", "Nr umowy", "Data", "Lp", "Nr kalendarza", "Okres rozliczeniowy", "Czas pracy", "Godziny wybrane",
				"Termin odbioru", "Przelicznik czasu wolnego" }, odbior);
			Assert.Equal(new[] { "Nr ewid.", "Lp odbioru", "Typ umowy", "Nr umowy", "Nr absencji", "Lp" }, odwolanie);
		}
	}
}
