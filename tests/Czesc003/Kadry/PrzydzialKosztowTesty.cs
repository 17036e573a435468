// Test zadań "Przydział osób do kont i stanowisk kosztów" części 003 (CntrlKPZATR_StKosz): menu
// programu otwiera okno "komu brak" (prawo KP-ZATR-KOSZTY) z umowami bez przydziału, przydział wpisany
// w oknie zapisuje się do bazy od dnia z okna i umowa znika z listy; reguły danych okna
// (KPKUPiCStKosz.DajUmowySTKosz): w dniu obowiązuje ostatni przydział umowy, bez "wszystkie" tylko umowy
// trwające w dniu, z filtrem typu - tylko umowy o pracę; zmiana z tą samą datą zmiany nadpisuje przydział. Wydruk z menu
// drukuje (przycisk Drukuj okna w trybie WYDRUK) umowę z jej przydziałem. Okno "wszystkie" z menu pokazuje zapisany przydział
// umowy, a zmiana wpisana w oknie zapisuje się od dnia z okna.
// Wiersze własne testu: osoby 900611-900613. Okno potrzebuje ekranu (DISPLAY, Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPZATR_Stkosz;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// The shared xUnit collection name makes these tests run one after another with the other part
	/// 003 test classes instead of in parallel, since they all use the same database and open
	/// windows.
	/// </summary>
	[Collection("Czesc003")]
	public class PrzydzialKosztowTesty : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets its own connection and
		/// runs the constructor and Dispose around itself.
		/// </summary>
		readonly DostepBd baza = Baza.Dostep();

		/// <summary>
		/// Builds an in-memory permission table with one "T" row for each module code given; "KP"
		/// opens the menu items, while "XX" is used to check that they are refused. The user name
		/// "PLACE" is what the window later writes as the operator of a saved row.
		/// </summary>
		Uprawnienia Prawa(params string[] moduly)
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			foreach (string m in moduly) t.Rows.Add(m, "T");
			Uprawnienia u = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			u.SetBaza(baza);
			return u;
		}

		/// <summary>
		/// Removes every row of the test persons 900611-900613 from the allocation, history and
		/// contract tables and their person record; it runs before and after each test, so
		/// leftovers from an aborted run do not change the lists.
		/// </summary>
		void Usun()
		{
			foreach (string t in new[] { "KPKUPiCStKosz", "KPKHP", "KPKUPiC" })
				baza.PolBezW("delete from " + t + " where NrEwid between 900611 and 900613");
			baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid between 900611 and 900613");
		}

		/// <summary>
		/// The allocation class keeps its connection and permissions in static state, so they are
		/// set here before any static call in the tests.
		/// </summary>
		public PrzydzialKosztowTesty()
		{
			Usun();
			KPKUPiCStKosz.SetBaza(baza);
			KPKUPiCStKosz.SetUprawnienia(null);
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1) values ('XKP', 900611, 'Kosztowska', 'Anna')");
			// 900611: umowa o pracę od 2020 z komórką; 900612: zlecenie; 900613: umowa o pracę zakończona w 2021.
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', 900611, 'T611', 'P', 'NO', '2020-01-01')");
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('2', 900612, 'T612', 'P', 'ZL', '2020-01-01')");
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd, DataZakoncz) values ('1', 900613, 'T613', 'P', 'NO', '2020-01-01', '2021-06-30')");
			// The two history rows make K2/S2 (the change of 2023-01-01) the latest position
			// before any day in 2024, which is what the expected rows show.
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Komorka, StanowPr) values (900611, '1', 'T611', '2020-01-01', 'U', 'K1', 'S1')");
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Komorka, StanowPr) values (900611, '1', 'T611', '2023-01-01', 'A', 'K2', 'S2')");
		}

		public void Dispose() { Usun(); }

		/// <summary>
		/// Fills a fresh dataset from the database, keeps only the test persons because the
		/// database is shared, and formats each contract as "NrUmowy" or "NrUmowy:KontoKosztow",
		/// sorted so the comparison does not depend on row order.
		/// </summary>
		static string[] Umowy(DateTime dzien, bool typ1, bool brakujace, bool wszystkie)
		{
			DSKPZATR_StKosz ds = new DSKPZATR_StKosz();
			KPKUPiCStKosz.DajUmowySTKosz(ds, dzien, typ1, brakujace, wszystkie);
			return ds.KPKUPiCStKosz.Where(w => w.NrEwid >= 900611 && w.NrEwid <= 900613)
				.Select(w => w.NrUmowy + (w.IsKontoKosztowNull() ? "" : ":" + w.KontoKosztow)).OrderBy(s => s).ToArray();
		}

		[Fact]
		public void KomuBrakTrwajaceITypUmowyWybierajaUmowy()
		{
			// T611 gets account 501 from 2024-01-01 and 502 from 2024-05-01.
			new KPKUPiCStKosz(900611, '1', "T611", 1, new DateTime(2024, 1, 1), "501", "Z1", "ST1", null, "TEST", DateTime.Now).Dopisz();
			new KPKUPiCStKosz(900611, '1', "T611", 1, new DateTime(2024, 5, 1), "502", "Z1", "ST2", null, "TEST", DateTime.Now).Dopisz();

			// On 2024-06-01 the later allocation 502 applies; T612 has no allocation, and T613 is
			// left out because it ended on 2021-06-30 and "all" is off.
			Assert.Equal(new[] { "T611:502", "T612" }, Umowy(new DateTime(2024, 6, 1), false, false, false));
			// On 2024-03-01 the allocation of May is not yet in force, so 501 applies, and with
			// "all" the ended T613 is listed too.
			Assert.Equal(new[] { "T611:501", "T612", "T613" }, Umowy(new DateTime(2024, 3, 1), false, false, true));
			// On 2023-12-31 T611 has no allocation yet and is listed as missing; T612 is dropped
			// by the type filter and T613 because it has ended.
			Assert.Equal(new[] { "T611" }, Umowy(new DateTime(2023, 12, 31), true, true, false));
			// T611 is now left out because it has an allocation; with "all" the ended T613 stays
			// as a contract without one.
			Assert.Equal(new[] { "T613" }, Umowy(new DateTime(2024, 6, 1), true, true, true));

			DSKPZATR_StKosz d = new DSKPZATR_StKosz();
			KPKUPiCStKosz.DajUmowySTKosz(d, new DateTime(2024, 6, 1), true, false, false);
			DSKPZATR_StKosz.KPKUPiCStKoszRow r = d.KPKUPiCStKosz.FindByNrEwidTypUmowyNrUmowy(900611, "1", "T611");
			// The row joins the person name, the latest history position and SyStan ST2 from the
			// allocation of 2024-05-01.
			Assert.Equal("Kosztowska Anna K2 S2 ST2", r.ImieNazwisko + " " + r.Komorka + " " + r.StanowPr + " " + r.SyStan);

			// A change with the same date 2024-05-01 as an existing allocation, so Modyfikuj
			// overwrites it and the lookup for 2024-06-01 returns 503.
			KPKUPiCStKosz zmiana = new KPKUPiCStKosz(900611, '1', "T611", 1, new DateTime(2024, 5, 1), "503", "Z1", "ST3", "ZL", "TEST", DateTime.Now);
			Assert.True(KPKUPiCStKosz.CzyIstnieje(900611, '1', "T611", 1, new DateTime(2024, 5, 1)));
			zmiana.Modyfikuj();
			Assert.Equal("503", KPKUPiCStKosz.DajObiektNajstarszyDoDaty(900611, '1', "T611", new DateTime(2024, 6, 1)).kontoKosztow);
		}

		/// <summary>Uruchamia akcję, a po pokazaniu okna przydziału woła naOknie i je zamyka.</summary>
		static void ZOknem(Action akcja, Action<FrmKPZATR_StKosz> naOknie)
		{
			// A Windows Forms timer ticks only while a message loop runs, so its callback runs
			// inside the loop of the window that the action opens. It polls every 300 ms.
			Timer zegar = new Timer { Interval = 300 };
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				FrmKPZATR_StKosz okno = Application.OpenForms.OfType<FrmKPZATR_StKosz>().FirstOrDefault();
				if (okno == null)
				{
					// After 30 empty ticks (about 9 s) it closes every open form so the action can
					// return; ToArray copies the list because closing forms changes OpenForms
					// while it is enumerated.
					if (++tykniecia > 30) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); }
					return;
				}
				// Stops first so the callback acts only once, even if naOknie pumps messages.
				zegar.Stop();
				naOknie(okno);
				// Closes only if naOknie has not already closed the window.
				if (okno.Visible) okno.Close();
			};
			zegar.Start();
			// The timer is disposed even when the action throws.
			try { akcja(); } finally { zegar.Dispose(); }
		}

		[Fact]
		public void KomuBrakPokazujeUmoweAPrzydzialZapisanyWOknieUsuwaJaZListy()
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa("KP"), typeof(CntrlKPZATR_StKosz).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPZATR_StKosz) && p.Metoda.Name == "PokazSlownikBrakujace");
			Assert.Equal("Przydział osób do kont i stanowisk kosztów - komu brak", poz.Opis);
			// A menu built with only "XX" must refuse the item that "KP" allows.
			Assert.False(new MenuProgramu(baza, Prawa("XX"), typeof(CntrlKPZATR_StKosz).Assembly).CzyDozwolona(poz));

			// 900612: także umowa o pracę bez komórki w historii (okno nowej umowy nie wymaga komórki).
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', 900612, 'T612P', 'P', 'UP', '2024-01-01')");
			// The second contract of 900612 has history with an Etat but no Komorka; the window
			// must still list it, with an empty Komorka.
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Etat) values (900612, '1', 'T612P', '2024-01-01', 'U', '001/001')");
			string osoba = null, bezKomorki = null;
			bool poZapisie = true;
			ZOknem(() => menu.Wywolaj(poz, null), okno =>
			{
				bezKomorki = okno.Dane.KPKUPiCStKosz.FindByNrEwidTypUmowyNrUmowy(900612, "1", "T612P").Komorka;
				DSKPZATR_StKosz.KPKUPiCStKoszRow w = okno.Dane.KPKUPiCStKosz.FindByNrEwidTypUmowyNrUmowy(900611, "1", "T611");
				osoba = w.ImieNazwisko + " " + w.Komorka + " " + w.StanowPr;
				w.KontoKosztow = "501-611";
				w.SyStan = "ST611";
				// Zapisz must succeed, and afterwards the contract must no longer be in the
				// "missing" data, because it now has an allocation.
				Assert.True(okno.Zapisz());
				poZapisie = okno.Dane.KPKUPiCStKosz.FindByNrEwidTypUmowyNrUmowy(900611, "1", "T611") != null;
			});
			Assert.Equal("Kosztowska Anna K2 S2", osoba);
			Assert.Equal("", bezKomorki);
			Assert.False(poZapisie);

			// Sets the static connection again before the direct reads below.
			KPKUPiCStKosz.SetBaza(baza);
			KPKUPiCStKosz p = KPKUPiCStKosz.DajObiektNajstarszyDoDaty(900611, '1', "T611", DateTime.Today);
			Assert.Equal("501-611", p.kontoKosztow);
			Assert.Equal("ST611", p.syStan);
			// The allocation saved from the window starts today and records the user of Prawa as
			// its operator.
			Assert.Equal(DateTime.Today, p.dataZmiany);
			Assert.Equal("PLACE", p.oper);
		}

		[Fact]
		public void WszystkieZMenuPokazujaPrzydzialAZmianaWOknieZapisujeSie()
		{
			// An existing allocation from 2024-01-01 that the "all" window must show before the
			// change.
			new KPKUPiCStKosz(900611, '1', "T611", 1, new DateTime(2024, 1, 1), "501-V611", "Z1", "ST611", null, "TEST", DateTime.Now).Dopisz();
			MenuProgramu menu = new MenuProgramu(baza, Prawa("KP"), typeof(CntrlKPZATR_StKosz).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPZATR_StKosz) && p.Metoda.Name == "PokazSlownikWszystkie");
			string przed = null, po = null;
			string[] naglowki = null;
			DialogResult poDwukliku = DialogResult.Abort;
			ZOknem(() => menu.Wywolaj(poz, null), okno =>
			{
				Infra.Formy.InfraFlexGrid g = okno.Controls.OfType<Infra.Formy.InfraFlexGrid>().Single();
				naglowki = Ekran.Naglowki(g);
				// Dwuklik w komórkę konta (kursor nad nią) zaczyna edycję, nie zamyka okna.
				g.Row = g.Rows.Fixed;
				System.Drawing.Rectangle k = g.GetCellRect(g.Row, g.Cols["KontoKosztow"].Index, true);
				Cursor.Position = g.PointToScreen(new System.Drawing.Point(k.X + 5, k.Y + 5));
				typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(g, new object[] { EventArgs.Empty });
				poDwukliku = okno.DialogResult;
				DSKPZATR_StKosz.KPKUPiCStKoszRow w = okno.Dane.KPKUPiCStKosz.FindByNrEwidTypUmowyNrUmowy(900611, "1", "T611");
				przed = w.KontoKosztow + " " + w.SyStan;
				w.KontoKosztow = "502-V611";
				Assert.True(okno.Zapisz());
				po = okno.Dane.KPKUPiCStKosz.FindByNrEwidTypUmowyNrUmowy(900611, "1", "T611").KontoKosztow;
			});
			Assert.Equal(new[] { "Nr ewid.", "Typ umowy", "Nr umowy", "Kod umowy", "Podst./dod.", "Nazwisko i imię", "Komórka", "Stanowisko pracy", "Data zmiany",
				"Konto kosztów", "Zakład", "Stanowisko kosztów", "Zlecenie" }, naglowki);
			Assert.Equal(DialogResult.None, poDwukliku);
			Assert.Equal("501-V611 ST611", przed);
			Assert.Equal("502-V611", po);
			KPKUPiCStKosz.SetBaza(baza);
			// Yesterday still resolves to the old account and today to the new one, so the change
			// is saved from today and the earlier allocation is kept.
			Assert.Equal("501-V611", KPKUPiCStKosz.DajObiektNajstarszyDoDaty(900611, '1', "T611", DateTime.Today.AddDays(-1)).kontoKosztow);
			Assert.Equal("502-V611", KPKUPiCStKosz.DajObiektNajstarszyDoDaty(900611, '1', "T611", DateTime.Today).kontoKosztow);
		}

		[Fact]
		public void WydrukZMenuDrukujePrzydzialUmowy()
		{
			new KPKUPiCStKosz(900611, '1', "T611", 1, new DateTime(2024, 1, 1), "501-W611", "Z1", "ST611", null, "TEST", DateTime.Now).Dopisz();
			MenuProgramu menu = new MenuProgramu(baza, Prawa("KP"), typeof(CntrlKPZATR_StKosz).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPZATR_StKosz) && p.Metoda.Name == "PokazSlownikWszystkiwWydruk");
			string podglad = null;
			// Clicks the window's "Drukuj" button inside the preview capture of the payroll tests
			// and keeps the printed text.
			ZOknem(() => menu.Wywolaj(poz, null), okno => podglad = ListaPlacObliczeniaTesty.Podglad(() => okno.Controls.OfType<Button>().Single(b => b.Text == "Drukuj").PerformClick()));
			Assert.Contains("Umowy: trwające w tym dniu", podglad);
			// The printout must show the trading criterion and one line with the person, contract
			// code, cell and the allocation of 2024-01-01.
			Assert.Matches(@"900611\s+Kosztowska Anna\s+NO\s+K2\s+501-W611\s+Z1\s+ST611", podglad);
		}
	}
}
