// Test zadania "Generowanie listy płac wg wzorca" części 003 (CntrlListaPlac.PokazGenerowanieLPWgWzorca) i obliczenia
// listy: menu programu otwiera okno generowania listy P/2010/12/1; okno testu wybiera wzorzec i osobę testu i generuje
// jej składniki (składnik stały z KPStaleSkladniki, godziny z ewidencji czasu pracy do obliczenia algorytmem), potem
// obliczenie osoby przyciskiem Oblicz okna edycji osoby listy (FrmKPLpOsobaEdycja, jak z rejestru) liczy godziny algorytmem 1 słownika algorytmów KP z wagą z wyrażenia
// (NCalc, symbol WE - wymiar etatu) i zapisuje netto (X1N), które okno pokazuje do wypłaty, a pasek osoby (Drukuj), lista kasowa, paski listy i sumy wybranych składników (rejestr) drukują. Dane testu z losowymi kluczami, usuwane na końcu.
// Składka ZUS: osoba z okresem ubezpieczenia tytułu z definicją (KPSlTytUZUSDef) dostaje stopę z tablicy limitów, a Oblicz wylicza algorytmem 14 składkę od klucza 0000002 i potrąca ją z wypłaty.
// PPK: aktywny uczestnik aktywnej instytucji dostaje przy Oblicz stopy PPK z systemowych tablic limitów 24 i 25 (S0PPK1, S0PPK2).
// Okno potrzebuje ekranu (DISPLAY, Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.ListaPlac;
using Infra.KP.Slowniki;
using Infra.Formy;
using Infra.KP.ListaPlac.Rejestr;
using Infra.KP.ListaPlac.Wydruki;
using Infra.KP.Wspolne.Model;
using Infra.XInfra.XKP;
using Infra.Start;
using Infra.Typy;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class ListaPlacObliczeniaTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		static readonly int los = new Random().Next(100, 999);
		readonly int nrEwid = 970000 + los, nrEwidZus = 971000 + los, tablicaZus = 31000 + los, tablicaLimitu = 30000 + los;
		readonly string wzorzec = "TW" + los, skladnikStaly = "TLZ" + los, skladnikGodzin = "TLN" + los, potracenie = "TLP" + los, zasilek = "TLZZ" + los, system = "TS" + los, tytulZus = "T" + los;
		// Składka ZUS (własna osoba testu składki, żeby jej składniki i algorytm nie zmieniały obliczeń osoby pozostałych testów).
		readonly string placaZus = "ZP" + los, stopaZus = "UZ" + los, stopaPlatnikaZus = "UP" + los, skladkaZus = "ZS" + los, tytulSkladki = "Z" + los;
		// Zaliczka podatku (ta sama osoba składki): składnik podatku, koszty, kwota zmniejszająca, rodzaj przychodu, klucz składek.
		readonly string podatek = "PD" + los, koszty = "KU" + los, kwotaZmn = "KZ" + los, przychod = "R" + los, kluczSkladek = "K" + los;
		// Instytucja PPK testu (aktywna, pierwsza wg identyfikatora).
		readonly string instytucjaPPK = "0L" + los;
		bool listaTestu, firmaTestu, skladnikiPPK;
		// Komunikat, którego test nie oczekuje (np. po Generuj albo Oblicz), zamyka strażnik, zamiast zawiesić przebieg testów.
		readonly List<string> komunikaty = new List<string>();
		readonly IDisposable straznik;

		void Sql(string sql, params object[] p) { baza.PolBezW(sql, p); }
		object[] P(params object[] w) { return w.SelectMany(x => x is int ? new object[] { x, DbType.Int32, 4 } : new object[] { x, DbType.AnsiString, Math.Max(1, x.ToString().Length) }).ToArray(); }

		public ListaPlacObliczeniaTesty()
		{
			straznik = Ekran.ZamykajKomunikaty(komunikaty);
			Usun();
			// Waluta bilansowa firmy okresu (PLN): firma testu tylko wtedy, gdy okres nie ma aktywnej.
			firmaTestu = baza.PolDajInt("select count(*) from XFirmaCechy where OkresO=1 AND SySlow='XFC' AND Aktywny=1") == 0;
			if (firmaTestu)
				Sql("insert into XFirmaCechy (OkresO, SySlow, SyPodm, NaSkrFirmy, SyWaluty, Aktywny) values (1, 'XFC', @0, 'FIRMA TEST', 'PLN', 1)", P("T" + los));
			listaTestu = baza.PolDajInt("select count(*) from KPWyplatyRejestr where OkresO=1 AND RejestrLP='P' AND RokObrach=2010 AND McObrach=12 AND NrListy=1") == 0;
			if (listaTestu)
				Sql("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, TytulListy, Etap, DataWyplaty, Wzorzec, SyWaluty) values (1, 'P', 2010, 12, 1, 'Test', 0, '2010-12-28', @0, 'PLN')", P(wzorzec));
			else
				Sql("update KPWyplatyRejestr set Wzorzec=@0 where OkresO=1 AND RejestrLP='P' AND RokObrach=2010 AND McObrach=12 AND NrListy=1", P(wzorzec));
			Sql("insert into KPWyplatyWzorce (WzorzecLP, Opis, RejestrLP, JakZSA, JakZSE, JakZSP, JakZSS_typS, JakZSS_typU, JakZSU, JakZSZ) values (@0, 'Wzorzec testu', 'P', '0', '1', '0', '1', '0', '0', '0')", P(wzorzec));
			Sql("insert into KPWyplatyWzorceSkladniki (WzorzecLP, KodSkl) values (@0, @1), (@0, @2), (@0, @3)", P(wzorzec, skladnikStaly, skladnikGodzin, potracenie));
			// Nadgodziny bez rodzaju miary (spacja, jak słownik zapisuje puste pole): paski drukują je jak w bazie SQL Server.
			Sql("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, NazwaDoPaska, RodzajMiaryEw, TypSkPl, SyWaluty, KolejnoscOblicz, KolejnoscPotrac) values (@0, 'S', 'Płaca zasadnicza', 'Płaca zasadnicza', 'K', 'W', 'PLN', 1, 0), (@1, 'E', 'Nadgodziny', 'Nadgodziny', ' ', 'W', 'PLN', 2, 0), (@2, 'S', 'Potrącenie', 'Potrącenie', 'K', 'P', 'PLN', 3, 1)", P(skladnikStaly, skladnikGodzin, potracenie));
			Sql("insert into KPOpisKlZal (KodKlucza, KodSkl) values ('0000002', @0), ('0000002', @1), ('0000003', @2)", P(skladnikStaly, skladnikGodzin, potracenie));
			Sql("insert into KPAlgorytmy (IdAlgorytmu, NrAlgorytmu, SysWynagr, KodSkladn, KodSklPodstawy, KodSklIlosc, Aktywny, SklPodstawyJestMnoznikiem, KontrolujWynik, WagaWyrazenie, Wart_Par1)"
				+ " values (@0, 1, @1, @2, '', '', 1, 1, 0, 'WE * 75', '')", P(nrEwid, system, skladnikGodzin));
			Sql("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1) values ('XKP', @0, 'Testowa', 'Lista')", P(nrEwid));
			Sql("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', @0, 'U1', 'P', 'UP', '2010-01-01')", P(nrEwid));
			Sql("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, SysWynagr, Kalendarz, Etat, MiejsceWypl, Komorka) values (@0, '1', 'U1', '2010-01-01', 'U', @1, 1, '001/001', 'K', 'K1')", P(nrEwid, system));
			Sql("insert into KPStaleSkladniki (NrEwid, TypUmowy, NrUmowy, KodSkladnika, Identyfikator, OdDnia, Wartosc, SyWaluty, IndeksK, Kategor, CzyWartoscWgTabeli) values (@0, '1', 'U1', @1, 1, '2010-01-01', 5000, 'PLN', 0, '', 0), (@0, '1', 'U1', @2, 2, '2010-01-01', 200, 'PLN', 0, '', 0)", P(nrEwid, skladnikStaly, potracenie));
			Sql("insert into KPCzPEwid (NrEwid, TypUmowy, NrUmowy, LpZapisu, TypZapisu, DataDD, CzasPracy, KodSklGodzin) values (@0, '1', 'U1', 1, 'W', '2010-12-10', 6, @1), (@0, '1', 'U1', 2, 'W', '2010-12-11', 4, @1)", P(nrEwid, skladnikGodzin));
			Sql("insert into KPKUPiCUZUS (TypUmowy, NrEwid, NrUmowy, KodUbZUS, OkresOd, StatusUb, UbPodstDodat, UbezpieczPrzerwa, KodNFZ) values ('1', @0, 'U1', @1, '2010-01-01', '0', 'P', '0', '07R')", P(nrEwid, tytulZus));
		}

		void Usun()
		{
			foreach (string t in new[] { "KPWyplatySkladniki", "KPWyplatyOsoby", "KPWyplatyRaport", "KPCzPEwid", "KPStaleSkladniki", "KPKHP", "KPKUPiC", "KPKUPiCUZUS", "KPZasChor", "KPAbsenc", "KPUCRachunki", "KPUCRachSkl", "KPPodstUrlop" })
				Sql("delete from " + t + " where NrEwid in (@0, @1)", P(nrEwid, nrEwidZus));
			Sql("delete from XKOP where SySlow='XKP' AND NrEwid in (@0, @1)", P(nrEwid, nrEwidZus));
			Sql("delete from KPAlgorytmy where IdAlgorytmu in (@0, @1) OR KodSkladn in (@2, @3)", P(nrEwid, nrEwidZus, skladkaZus, podatek));
			Sql("delete from KPSlRodzPrzy where KodPrzych=@0", P(przychod));
			Sql("delete from KPKOP_PPK where NrEwid=@0", P(nrEwid));
			Sql("delete from XFirmaCechyPPK where IdPPK=@0", P(instytucjaPPK));
			if (skladnikiPPK) Sql("delete from XSlSkPl where KodSkl in ('S0PPK1', 'S0PPK2')");
			Sql("delete from KPSlSklZUS where KodUbZUS=@0", P(tytulSkladki));
			Sql("delete from KPSlTytUZUSDef where KodUbZUS=@0", P(tytulSkladki));
			Sql("delete from KPLimityMc where NrTablicyKP in (@0, @1)", P(tablicaZus, tablicaLimitu));
			Sql("delete from KPLimityNaglowki where NrTablicyKP=@0", P(tablicaLimitu));
			Sql("delete from KPSlSysPl where SySlow='XSW' AND Kod=@0", P(system));
			Sql("delete from KPOpisKlZal where KodSkl in (@0, @1, @2, @3, @4, @5)", P(skladnikStaly, skladnikGodzin, potracenie, placaZus, skladkaZus, podatek));
			Sql("delete from XSlSkPl where KodSkl in (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10)", P(skladnikStaly, skladnikGodzin, potracenie, zasilek, placaZus, stopaZus, skladkaZus, stopaPlatnikaZus, podatek, koszty, kwotaZmn));
			Sql("delete from KPWyplatyWzorceSkladniki where WzorzecLP=@0", P(wzorzec));
			Sql("delete from KPWyplatyWzorce where WzorzecLP=@0 OR WzorzecLP=@1", P(wzorzec, "TA" + los));
			Sql("delete from XFirmaCechy where OkresO=1 AND SySlow='XFC' AND SyPodm=@0", P("T" + los));
			Sql("delete from KPWyplatyRejestr where OkresO=1 AND RejestrLP in ('C', 'P') AND RokObrach in (2010, 2026) AND McObrach=12 AND (NrListy=@0 OR TytulListy=@1)", P(900 + los, "Nowa lista testu " + los));
			if (listaTestu) Sql("delete from KPWyplatyRejestr where OkresO=1 AND RejestrLP='P' AND RokObrach=2010 AND McObrach=12 AND NrListy=1 AND TytulListy='Test'");
		}

		public void Dispose() { straznik.Dispose(); Usun(); }

		Uprawnienia Prawa()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia u = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			u.SetBaza(baza);
			return u;
		}

		/// <summary>Kontekst wybranych osób założony bez listy, potem z listą pustą i z listą z osobą: wybrana jest ta osoba.</summary>
		[Fact]
		public void KontekstBezListyOsobWybieraOsobePrzypisanejListy()
		{
			IKluczXKOP osoba = new DSKPLpWyborOsob().WyborOsob.AddWyborOsobRow(nrEwid, "1", "U1", "Testowa Lista", "P", "K1", "", "", "001/001", true);
			KontekstWybranychOsob kontekst = new KontekstWybranychOsob(Prawa(), null);
			kontekst.ListaWybranychOsob = new IKluczXKOP[0];
			kontekst.ListaWybranychOsob = new IKluczXKOP[] { osoba };
			Assert.Same(osoba, kontekst.WybranaOsoba);
		}

		decimal Wartosc(string kod)
		{
			return KPWyplatySkladniki.DajObiektyDlaSkladnika(1, 'P', new RokMiesiac(2010, 12), 1, nrEwid, kod).Sum(s => s.wartoscLP ?? 0);
		}


		/// <summary>Wywołuje zadanie menu; zegar co 50 ms podaje obsłudze każde nowe okno typu T (do skutku lub 400 tyknięć).</summary>
		void ZadanieZOknem<T>(string metoda, string opis, Func<T, bool> obsluga) where T : Form
		{
			Uprawnienia upr = Prawa();
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlListaPlac).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlListaPlac) && p.Metoda.Name == metoda);
			Assert.Equal(opis, poz.Opis);
			HashSet<Form> obce = new HashSet<Form>(Application.OpenForms.OfType<Form>());
			Timer zegar = new Timer { Interval = 50 };
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				foreach (T okno in Application.OpenForms.OfType<T>().Where(o => !obce.Contains(o)).ToArray())
					if (obsluga(okno) || tykniecia > 400) { obce.Add(okno); if (okno.Visible) okno.Close(); }
				if (++tykniecia > 800) zegar.Stop();
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
		}

		static IEnumerable<DataRowView> Wiersze(Form okno)
		{
			DataGridView siatka = okno.Controls.OfType<DataGridView>().First();
			return ((BindingSource)siatka.DataSource).List.Cast<DataRowView>();
		}

		[Fact]
		public void WzorceZMenuPokazujaWzorzecTestu()
		{
			string opis = null;
			ZadanieZOknem<FrmKPSlWzorce>("PokazWzorce", "Wzorce listy płac", okno =>
			{
				opis = Wiersze(okno).Where(r => (string)r["WzorzecLP"] == wzorzec).Select(r => (string)r["Opis"]).FirstOrDefault();
				return opis != null;
			});
			Assert.Equal("Wzorzec testu", opis);
		}

		[Fact]
		public void RejestrZMenuPokazujeListeMiesiaca()
		{
			string wzorzecListy = null;
			bool zwarunkow = false, nowa = false;
			ZadanieZOknem<Form>("PokazRejestrLPUmowyOPrace", "Rejestr list płac z umów o pracę", okno =>
			{
				if (okno is FrmWarunkiKPLpRejestr)
				{
					okno.Controls.OfType<DateTimePicker>().Single().Value = new DateTime(2010, 12, 1);
					okno.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
					zwarunkow = true;
					return false;
				}
				// "Nowa lista" z wzorcem testu: siatka rejestru pokazuje wzorzec dopisanej listy.
				if (okno.Text == "Nowa lista płac")
				{
					okno.Controls.OfType<TextBox>().Single().Text = "Nowa lista testu " + los;
					ComboBox wzorce = okno.Controls.OfType<ComboBox>().FirstOrDefault(c => c.ValueMember == "Kod");
					if (wzorce != null) wzorce.SelectedValue = wzorzec;
					okno.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
					return true;
				}
				if (!(okno is FrmKPLpRejestr)) return false;
				if (!nowa)
				{
					nowa = true;
					okno.BeginInvoke((Action)(() => okno.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<Button>()).Single(b => b.Text == "Nowa lista").PerformClick()));
					return false;
				}
				wzorzecListy = Wiersze(okno).Where(r => Convert.ToString(r["TytulListy"]) == "Nowa lista testu " + los).Select(r => Convert.ToString(r["Wzorzec"])).FirstOrDefault();
				return wzorzecListy != null;
			});
			Assert.True(zwarunkow);
			Assert.Equal(wzorzec, wzorzecListy);
		}

		[Fact]
		public void RejestrCywilnoprawnychZMenuPokazujeListeMiesiaca()
		{
			Sql("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, TytulListy, Etap, DataWyplaty, SyWaluty) values (1, 'C', 2010, 12, @0, 'Umowy zlecenia testu', 0, '2010-12-28', 'PLN')", P(900 + los));
			string tytul = null, biezaca = null;
			ZadanieZOknem<Form>("PokazRejestrLPUmowyCywilnoprawne", "Rejestr list płac z umów cywilnoprawnych", okno =>
			{
				if (okno is FrmWarunkiKPLpRejestr)
				{
					okno.Controls.OfType<DateTimePicker>().Single().Value = new DateTime(2010, 12, 1);
					okno.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
					return false;
				}
				// "Nowa lista" z tytułem testu: po OK rejestr stoi na dopisanej liście (na niej działają Generuj, Paski...).
				if (okno.Text == "Nowa lista płac")
				{
					okno.Controls.OfType<TextBox>().Single().Text = "Nowa lista testu " + los;
					okno.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
					return true;
				}
				if (!(okno is FrmKPLpRejestr)) return false;
				if (tytul == null)
				{
					tytul = Wiersze(okno).Where(r => Convert.ToInt32(r["NrListy"]) == 900 + los).Select(r => Convert.ToString(r["TytulListy"])).FirstOrDefault();
					if (tytul != null) okno.BeginInvoke((Action)(() => okno.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<Button>()).Single(b => b.Text == "Nowa lista").PerformClick()));
					return false;
				}
				BindingSource bds = (BindingSource)okno.Controls.OfType<DataGridView>().First().DataSource;
				biezaca = bds.Current == null ? null : Convert.ToString(((DataRowView)bds.Current)["TytulListy"]);
				return biezaca == "Nowa lista testu " + los;
			});
			Assert.Equal("Umowy zlecenia testu", tytul);
			Assert.Equal("Nowa lista testu " + los, biezaca);
		}


		[Fact]
		public void GenerowanieWgWzorcaIObliczenieAlgorytmem()
		{
			Uprawnienia upr = Prawa();
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlListaPlac).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlListaPlac) && p.Metoda.Name == "PokazGenerowanieLPWgWzorca");
			Assert.Equal("Generowanie listy płac wg wzorca", poz.Opis);

			bool wygenerowano = false;
			string pozycjaOsoby = null;
			HashSet<Form> obce = new HashSet<Form>(Application.OpenForms.OfType<FrmGenerowanieLP>());
			Timer zegar = new Timer { Interval = 50 };
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				foreach (FrmGenerowanieLP okno in Application.OpenForms.OfType<FrmGenerowanieLP>().Where(o => !obce.Contains(o)).ToArray())
				{
					zegar.Stop();
					// okno staje na wzorcu listy
					ComboBox wzorce = okno.Controls.OfType<ComboBox>().Single();
					CheckedListBox osoby = okno.Controls.OfType<CheckedListBox>().Single();
					for (int i = 0; i < osoby.Items.Count; i++) osoby.SetItemChecked(i, ((KodOpis)osoby.Items[i]).Kod == nrEwid.ToString());
					wygenerowano = osoby.CheckedItems.Count == 1 && (string)wzorce.SelectedValue == wzorzec;
					pozycjaOsoby = osoby.CheckedItems.Count == 1 ? osoby.GetItemText(osoby.CheckedItems[0]) : null;
					if (wygenerowano) okno.Controls.OfType<Button>().Single(b => b.Text == "Generuj").PerformClick();
					if (okno.Visible) okno.Close();
				}
				if (++tykniecia > 400) { zegar.Stop(); foreach (Form f in Application.OpenForms.OfType<FrmGenerowanieLP>().Where(o => !obce.Contains(o)).ToArray()) f.Close(); }
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			Assert.True(wygenerowano, string.Join("; ", komunikaty));
			// Osoba na liście wyboru: numer, nazwisko i imię, umowa (numer raz).
			Assert.Equal(nrEwid + " Testowa Lista (1/U1)", pozycjaOsoby);

			// Generowanie: składnik stały wg wzorca i godziny z ewidencji (do obliczenia algorytmem).
			Assert.Equal(5000m, Wartosc(skladnikStaly));
			Assert.Equal(10m, Wartosc(skladnikGodzin));
			Assert.Equal(200m, Wartosc(potracenie));

			// Obliczenie z okna edycji osoby listy (Oblicz - polecenie 0: oblicz wypłatę).
			DSKPLpWyborOsob wybor = new DSKPLpWyborOsob();
			DSKPLpWyborOsob.WyborOsobRow osoba = wybor.WyborOsob.AddWyborOsobRow(nrEwid, "1", "U1", "Testowa Lista", "P", "K1", "", "", "001/001", true);
			string doWyplaty = null, pasekOsoby = null, wzorzecGenerowania = null, pozycjaWyboru = null;
			string[] naglowki = null, przykryte = null, skladniki = null;
			using (FrmKPLpOsobaEdycja okno = new FrmKPLpOsobaEdycja(new KontekstWybranychOsob(upr, new IKluczXKOP[] { osoba }), KPWyplatyRejestr.DajObiekt(1, 'P', 2010, 12, 1)))
			{
				okno.Show();
				DropDownButton oblicz = (DropDownButton)okno.Controls.Find("btnOblicz", true).Single();
				oblicz.ZawszeRozwijajMenu = false;
				oblicz.AkcjaDomyslna = 0;
				oblicz.PerformClick();
				doWyplaty = okno.Controls.Find("txtDoWyplaty", true).Single().Text;
				naglowki = Ekran.Naglowki(okno.Controls.Find("dg", true).Single()).Concat(Ekran.Naglowki(okno.Controls.Find("dgPrzelewy", true).Single())).ToArray();
				skladniki = Ekran.Wiersze(okno.Controls.Find("dg", true).Single());
				Control komorka = okno.Controls.Find("label1", true).Single();
				przykryte = komorka.Parent.Controls.Cast<Control>().Where(c => c != komorka && c.Visible && c.Bounds.IntersectsWith(komorka.Bounds)).Select(c => c.Name).ToArray();
				// Pasek osoby przyciskiem Drukuj (RptPasekJednejOsoby w podglądzie wydruku).
				Timer zegarPaska = new Timer { Interval = 100 };
				zegarPaska.Tick += (s, e) =>
				{
					foreach (C1PrintPreviewForm p in Application.OpenForms.OfType<C1PrintPreviewForm>().Where(p => p.Visible).ToArray())
					{
						pasekOsoby = string.Join("\n", p.Controls.OfType<TextBox>().Where(t => t.Visible).Select(t => t.Text));
						p.Close();
					}
				};
				zegarPaska.Start();
				try { ((Button)okno.Controls.Find("btnDrukuj", true).Single()).PerformClick(); } finally { zegarPaska.Dispose(); }
				// Generuj okna osoby: okno wyboru wzorca staje na wzorcu listy, nie na pierwszym (zamknięte bez wyboru).
				Sql("insert into KPWyplatyWzorce (WzorzecLP, Opis, RejestrLP) values (@0, 'Wzorzec wcześniejszy', 'P')", P("TA" + los));
				Timer zegarWzorca = new Timer { Interval = 100 };
				zegarWzorca.Tick += (s, e) =>
				{
					foreach (FrmPodajWzorzecLP p in Application.OpenForms.OfType<FrmPodajWzorzecLP>().Where(p => p.Visible).ToArray())
					{
						zegarWzorca.Stop();
						wzorzecGenerowania = p.Controls.OfType<ComboBox>().Single().Text;
						p.Close();
					}
				};
				zegarWzorca.Start();
				try { ((Button)okno.Controls.Find("btnGeneruj", true).Single()).PerformClick(); } finally { zegarWzorca.Dispose(); }
				// Wybór osób okna osoby: osoba listy wyboru z numerem raz (okno zamknięte bez wyboru).
				Timer zegarOsobListy = new Timer { Interval = 100 };
				zegarOsobListy.Tick += (s, e) =>
				{
					foreach (FrmKPLpWyborOsob p in Application.OpenForms.OfType<FrmKPLpWyborOsob>().Where(p => p.Visible).ToArray())
					{
						zegarOsobListy.Stop();
						CheckedListBox l = p.Controls.OfType<CheckedListBox>().Single();
						pozycjaWyboru = l.Items.Cast<KodOpis>().Where(k => k.Kod == nrEwid.ToString()).Select(l.GetItemText).FirstOrDefault();
						p.Close();
					}
				};
				zegarOsobListy.Start();
				try { okno.Controls.OfType<ToolStripContainer>().Single().TopToolStripPanel.Controls.OfType<BindingNavigator>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "Wybór osób").PerformClick(); } finally { zegarOsobListy.Dispose(); }
				okno.Close();
			}
			Assert.Matches("^5 ?550[.,]00", doWyplaty);
			Assert.Equal(wzorzec + " - Wzorzec testu", wzorzecGenerowania);
			Assert.Equal(nrEwid + " Testowa Lista (1/U1)", pozycjaWyboru);
			// Siatki składników i przelewów osoby: nagłówki zamiast nazw pól; "Komórka:" niczym nieprzykryta.
			Assert.Equal(new[] { "Kod składnika", "Nazwa składnika", "Opis", "Brutto", "Potrącenia", "Dodatki", "Inne",
				"Odbiorca", "Rachunek", "Przelew", "Gotówka", "Tytuł przelewu", "Data przelewu" }, naglowki);
			Assert.Empty(przykryte);
			// Kwoty składników jak sumy okna ("0.00").
			Assert.Contains(skladniki, w => System.Text.RegularExpressions.Regex.IsMatch(w, "^" + skladnikStaly + @"\|.*\|5000[.,]00\|"));
			Assert.Matches(@"Testowa Lista[\s\S]*Płaca\s+(zasadnicza\s+)?5[ ,.\u00a0]?000[.,]00[\s\S]*Gotówka( PLN:)?\s+5[ ,.\u00a0]?550[.,]00", pasekOsoby);

			// Algorytm 1: 10 godzin razy waga "WE * 75" (etat 1/1) = 750; netto = brutto (klucz 0000002) - potrącenia (0000003).
			Assert.Equal(750m, Wartosc(skladnikGodzin));
			Assert.Equal(5000m, Wartosc(skladnikStaly));
			Assert.Equal(200m, Wartosc(potracenie));
			Assert.Equal(5550m, Wartosc("X1N"));

			// Dane pasków listy: osoba i jej składniki z sektorami paska wg kluczy (2 brutto, 3 potrącenia).
			DSWydrukListyPlac paski = new DSWydrukListyPlac();
			new CntrlListaPlac(upr).DajDaneWydrukListyPlac(new WydrukListyPlacWarunki { ListaPlac = KPWyplatyRejestr.DajObiekt(1, 'P', 2010, 12, 1),
				RodzajWydruku = RodzajWydrukuEnum.Pojedyncza, KryteriumDodatkowe = DodatkoweKryteriumPodzialuEnum.Alfabetycznie }, paski);
			Assert.Equal("Testowa", paski.OsobyDoPaska.Single(o => o.NrEwid == nrEwid).Nazwisko);
			var sektory = paski.SkladnikiDoPaska.Where(k => k.NrEwid == nrEwid).ToDictionary(k => k.KodSkPl.Trim(), k => k.Sektor);
			Assert.Equal(2, sektory[skladnikGodzin]);
			Assert.Equal(3, sektory[potracenie]);

			// Lista kasowa i paski listy (RptKasowaPokwitowaniowa, RptPaski - jak z rejestru): wiersz osoby z kwotą do wypłaty;
			// pasek osoby z nagłówkiem, składnikami w sektorach i wypłatą gotówką.
			WydrukListyPlacWarunki Warunki(RodzajWydrukuEnum rodzaj) => new WydrukListyPlacWarunki { ListaPlac = KPWyplatyRejestr.DajObiekt(1, 'P', 2010, 12, 1),
				RejestrLP = 'P', RodzajWydruku = rodzaj, KryteriumDodatkowe = DodatkoweKryteriumPodzialuEnum._bez, WalutaWydrukuBilansowa = true, WalutaWydrukuSymbol = "PLN" };
			string podglad = Podglad(() => new RptKasowaPokwitowaniowa(upr, new CntrlListaPlac(upr)).PokazRaport(Warunki(RodzajWydrukuEnum.PojedynczaKasowa), null));
			Assert.Matches(@"\d+\s+Testowa Lista\s+5550[.,]00", podglad);
			// Suma listy w kolumnie kwoty wiersza osoby (szerokości kolumn z kodu wydruku: 8/47/15/30, suma 55/15/30).
			string[] linie = podglad.Split('\n');
			Assert.Equal(linie.First(l => l.Contains("Testowa Lista")).IndexOf("5550"), linie.First(l => l.Contains("RAZEM LISTA")).IndexOf("5550"));
			// Domyślne okna warunków: podział wg miejsc wypłaty i "Alfabetycznie" (grupy osoby bez nazwy miejsca i opisu klucza).
			WydrukListyPlacWarunki alfabetycznie = Warunki(RodzajWydrukuEnum.PojedynczaKasowa);
			alfabetycznie.KryteriumDodatkowe = DodatkoweKryteriumPodzialuEnum.Alfabetycznie;
			alfabetycznie.PodzialWgMiejscaWyplaty = true;
			Assert.Matches(@"\d+\s+Testowa Lista\s+5550[.,]00", Podglad(() => new RptKasowaPokwitowaniowa(upr, new CntrlListaPlac(upr)).PokazRaport(alfabetycznie, null)));
			podglad = Podglad(() => new RptPaski(upr, new CntrlListaPlac(upr)).PokazRaport(Warunki(RodzajWydrukuEnum.PojedynczaPaski), null));
			// Komórka osoby z warunków umowy (osoba dopisana do listy w oknie generowania).
			Assert.Contains("Komórka: K1", podglad);
			Assert.Contains("NFZ: 07R", podglad); // kod NFZ z okresu ubezpieczenia umowy
			string pasek = podglad.Substring(podglad.IndexOf(nrEwid.ToString()));
			Assert.Matches(@"^\d+\s+Testowa Lista", pasek);
			Assert.Matches(@"Nadgodziny\s+750[.,]00\s+Potrącenie\s+200[.,]00", pasek);
			Assert.Matches(@"Płaca\s+(zasadnicza\s+)?5[ ,.\u00a0]?000[.,]00", pasek);
			Assert.Matches(@"Brutto:\s+5[ ,.\u00a0]?750[.,]00\s+Potrącenia:\s+200[.,]00", pasek);
			Assert.Matches(@"Gotówka( PLN:)?\s+5[ ,.\u00a0]?550[.,]00", pasek);
			// Sumy grupy i listy liczą gotówkę (X2G) osoby.
			Assert.Matches(@"Ogółem[\s\S]*Gotówka\D*5[ ,.\u00a0]?550[.,]00", pasek);

			// Wybrane składniki listy z okna rejestru (akcja "Wybrane składniki", okno wyboru składników, przycisk Sumy): sumy składników.
			Timer zegarWyboru = new Timer { Interval = 100 };
			zegarWyboru.Tick += (s, e) =>
			{
				Form wybor = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Wybrane składniki" && f.Visible);
				if (wybor == null) return;
				CheckedListBox lista = wybor.Controls.OfType<CheckedListBox>().Single();
				for (int i = 0; i < lista.Items.Count; i++) lista.SetItemChecked(i, new[] { skladnikStaly, skladnikGodzin }.Contains(((KodOpis)lista.Items[i]).Kod));
				wybor.Controls.OfType<Button>().Single(b => b.Text == "Sumy").PerformClick();
			};
			zegarWyboru.Start();
			using (FrmKPLpRejestr rejestr = new FrmKPLpRejestr(upr, new CntrlListaPlac(upr), 'P', new RokMiesiac(2010, 12), 1) { WybranyObiekt = KPWyplatyRejestr.DajObiekt(1, 'P', 2010, 12, 1) })
			{
				rejestr.Show();
				Button akcja = rejestr.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "Wybrane składniki");
				try { podglad = Podglad(() => akcja.PerformClick()); } finally { zegarWyboru.Dispose(); }
			}
			Assert.Matches(skladnikGodzin + @"\s+(Nadgodziny\s+)?750[.,]00", podglad);
			Assert.Matches(skladnikStaly + @"\s+(Płaca zasadnicza\s+)?5[ ,.\u00a0]?000[.,]00", podglad);
			Assert.Matches(@"Razem\D*5[ ,.\u00a0]?750[.,]00", podglad);
		}

		/// <summary>Rejestr list miesiąca (grudzień roku) stoi na liście testu: "Generuj wg wzorca" - okno generowania zaznacza tylko
		/// osobę testu i generuje; wynik - pozycja osoby na liście wyboru (brak - "").</summary>
		string GenerujZRejestru(char rejestrLP, int rok, int? osoba = null)
		{
			Uprawnienia upr = Prawa();
			new MenuProgramu(baza, upr, typeof(CntrlListaPlac).Assembly).Inicjuj();
			string pozycja = null;
			Timer zegar = new Timer { Interval = 100 };
			zegar.Tick += (s, e) =>
			{
				foreach (FrmGenerowanieLP okno in Application.OpenForms.OfType<FrmGenerowanieLP>().Where(o => o.Visible).ToArray())
				{
					CheckedListBox osoby = okno.Controls.OfType<CheckedListBox>().Single();
					for (int i = 0; i < osoby.Items.Count; i++) osoby.SetItemChecked(i, ((KodOpis)osoby.Items[i]).Kod == (osoba ?? nrEwid).ToString());
					pozycja = osoby.CheckedItems.Count == 1 ? osoby.GetItemText(osoby.CheckedItems[0]) : "";
					if (pozycja != "") okno.Controls.OfType<Button>().Single(b => b.Text == "Generuj").PerformClick();
					if (okno.Visible) okno.Close();
				}
			};
			zegar.Start();
			using (FrmKPLpRejestr rejestr = new FrmKPLpRejestr(upr, new CntrlListaPlac(upr), rejestrLP, new RokMiesiac(rok, 12), 1) { WybranyObiekt = KPWyplatyRejestr.DajObiekt(1, rejestrLP, rok, 12, 900 + los) })
			{
				rejestr.Show();
				try { rejestr.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "Generuj wg wzorca").PerformClick(); } finally { zegar.Dispose(); }
			}
			return pozycja;
		}

		[Fact]
		public void GenerowanieWgWzorcaWyplacaZasilekZKartotekiZasilkowej()
		{
			// Zasiłek kartoteki zasiłkowej (z absencji, do wypłaty na liście 2026/12): Generuj wg wzorca z zasiłkami z rejestru
			// przenosi go na listę z kwotą zasiłku i zapisuje w kartotece numer listy.
			Sql("update KPWyplatyWzorce set JakZSZ='1' where WzorzecLP=@0", P(wzorzec));
			Sql("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, TypSkPl, SyWaluty) values (@0, 'Z', 'Zasiłek', 'ZM', 'PLN')", P(zasilek));
			Sql("insert into KPWyplatyWzorceSkladniki (WzorzecLP, KodSkl) values (@0, @1)", P(wzorzec, zasilek));
			Sql("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, TytulListy, Etap, DataWyplaty, Wzorzec, SyWaluty) values (1, 'P', 2026, 12, @0, 'Zasiłki testu', 0, '2026-12-31', @1, 'PLN')", P(900 + los, wzorzec));
			Sql("insert into KPAbsenc (TypUmowy, NrEwid, NrAbsencji, NrUmowy, PodstDodat, KodAbsencji, DataOd, DataDo, NrDokumentu) values ('1', @0, 1, 'U1', 'P', 'CH', '2026-12-01', '2026-12-31', '')", P(nrEwid));
			Sql("insert into KPZasChor (TypUmowy, NrEwid, NrZasilku, NrUmowy, PodstDodat, OkrZasOd, OkrZasDo, NrAbsencji, KodZasilku, DniKalend, CzyKorekta, KwotaZasilku, RokMcLPAbs, RokMcLPZas, NrListyAbs, NrListyZas)"
				+ " values ('1', @0, 1, 'U1', 'P', '2026-12-01', '2026-12-31', 1, @1, 31, 0, 1500, '202612', '202612', 0, 0)", P(nrEwid, zasilek));
			Assert.True(GenerujZRejestru('P', 2026) != "", string.Join("; ", komunikaty));
			Assert.Equal(1500m, KPWyplatySkladniki.DajObiektyDlaSkladnika(1, 'P', new RokMiesiac(2026, 12), 900 + los, nrEwid, zasilek)?.Sum(s => s.wartoscLP ?? 0));
			Assert.Equal(900 + los, baza.PolDajInt("select NrListyZas from KPZasChor where NrEwid=@0", P(nrEwid)));
		}

		[Fact]
		public void GenerowanieWgWzorcaWyplacaRachunekUmowyZakonczonejMiesiacWczesniej()
		{
			// Umowa zlecenia z listopada, jej rachunek z datą wypłaty w grudniu: okno generowania listy cywilnoprawnej
			// grudnia pokazuje osobę z umową, a Generuj przenosi składnik rachunku na listę.
			Sql("insert into KPWyplatyWzorce (WzorzecLP, Opis, RejestrLP) values (@0, 'Wzorzec UC testu', 'C')", P("TA" + los));
			Sql("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, TytulListy, Etap, DataWyplaty, Wzorzec, SyWaluty) values (1, 'C', 2010, 12, @0, 'Rachunki testu', 0, '2010-12-31', @1, 'PLN')", P(900 + los, "TA" + los));
			Sql("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd, DataUmowyDo) values ('2', @0, 'C1', 'P', 'UZ', '2010-11-01', '2010-11-30')", P(nrEwid));
			Sql("insert into KPUCRachunki (NrEwid, TypUmowy, NrUmowy, DataRachunku, NrRachunku, NrDokumZrodlo) values (@0, '2', 'C1', '2010-12-10', 1, 'C1/001')", P(nrEwid));
			Sql("insert into KPUCRachSkl (NrEwid, TypUmowy, NrUmowy, DataRachunku, NrRachunku, DataZmiany, KodSkladn, KwotaBazowa, Wartosc, Waluta, PochodzenieEtap, OkresO, IndeksK) values (@0, '2', 'C1', '2010-12-10', 1, '2010-11-01', @1, 0, 3000, 'PLN', 10, 1, 0)", P(nrEwid, skladnikStaly));
			Assert.Equal(nrEwid + " Testowa Lista (2/C1)", GenerujZRejestru('C', 2010));
			Assert.Equal(3000m, KPWyplatySkladniki.DajObiektyDlaSkladnika(1, 'C', new RokMiesiac(2010, 12), 900 + los, nrEwid, skladnikStaly)?.Sum(s => s.wartoscLP ?? 0));
		}

		/// <summary>Tekst podglądu wydruku (FrmWydruk) pokazanego przez akcję; okno parametrów wydruku zatwierdza OK.</summary>
		internal static string Podglad(Action wydruk)
		{
			string podglad = null;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += (s, e) =>
			{
				Form parametry = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "FrmWyborParametrowWydruku");
				if (parametry != null) { parametry.DialogResult = DialogResult.OK; return; }
				foreach (Wydruki.Prezentacja.FrmWydruk f in Application.OpenForms.OfType<Wydruki.Prezentacja.FrmWydruk>().Where(f => f.Visible).ToArray())
				{
					podglad = string.Join("|", f.Controls.Cast<Control>().Select(c => c.Text));
					f.Close();
				}
			};
			zegar.Start();
			try { wydruk(); } finally { zegar.Dispose(); }
			return podglad;
		}

		[Fact]
		public void NowySkladnikOsobyBezKomorkiZostajePoObliczeniu()
		{
			// Osoba listy bez komórki (umowa bez komórki): Nowy w oknie edycji osoby listy otwiera okno składnika (bez błędu),
			// składnik wpisany w nim (potrącenie 123) zostaje na liście po obliczeniu osoby (Oblicz).
			new MenuProgramu(baza, Prawa(), typeof(CntrlListaPlac).Assembly).Inicjuj();
			DSKPLpWyborOsob wybor = new DSKPLpWyborOsob();
			DSKPLpWyborOsob.WyborOsobRow osoba = wybor.WyborOsob.AddWyborOsobRow(nrEwid, "1", "U1", "Testowa Lista", "P", null, "", "", "001/001", true);
			string[] skladniki = null;
			Timer zegar = new Timer { Interval = 100 };
			zegar.Tick += (s, e) =>
			{
				foreach (FrmKPLpOsobaEdycjaDM f in Application.OpenForms.OfType<FrmKPLpOsobaEdycjaDM>().Where(f => f.Visible).ToArray())
				{
					ComboBox skladnik = f.Controls.OfType<ComboBox>().First();
					skladnik.SelectedItem = skladnik.Items.Cast<KodOpis>().First(k => k.Kod == potracenie);
					f.Controls.OfType<NumericUpDown>().First().Value = 123;
					f.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
				}
			};
			zegar.Start();
			using (FrmKPLpOsobaEdycja okno = new FrmKPLpOsobaEdycja(new KontekstWybranychOsob(Prawa(), new IKluczXKOP[] { osoba }), KPWyplatyRejestr.DajObiekt(1, 'P', 2010, 12, 1)))
			{
				okno.Show();
				try { ((Button)okno.Controls.Find("btnNowy", true).Single()).PerformClick(); } finally { zegar.Dispose(); }
				DropDownButton oblicz = (DropDownButton)okno.Controls.Find("btnOblicz", true).Single();
				oblicz.ZawszeRozwijajMenu = false;
				oblicz.AkcjaDomyslna = 0;
				oblicz.PerformClick();
				skladniki = Ekran.Wiersze(okno.Controls.Find("dg", true).Single());
				okno.Close();
			}
			Assert.True(komunikaty.Count == 0, string.Join("; ", komunikaty));
			Assert.Contains(skladniki, w => w.StartsWith(potracenie + "|") && w.Contains("123"));
		}

		// Osoba aktywnym uczestnikiem PPK (zgłoszona rejestracja w aktywnej instytucji), lista z wypłatą w 2026: Oblicz wypłatę
		// dopisuje stopy PPK z systemowych tablic 24 i 25 (S0PPK1 1,5, S0PPK2 2) bez komunikatu o brakujących tablicach.
		// Składniki stóp w słowniku (obliczenie czyta kolejność obliczania każdego składnika listy): dopisane, gdy ich nie ma.
		[Fact]
		public void ObliczenieOsobyUczestnikaPPKPokazujeStopyPPK()
		{
			skladnikiPPK = baza.PolDajInt("select count(*) from XSlSkPl where KodSkl in ('S0PPK1', 'S0PPK2')") == 0;
			if (skladnikiPPK)
				Sql("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, NazwaDoPaska, RodzajMiaryEw, TypSkPl, SyWaluty, KolejnoscOblicz, KolejnoscPotrac, NrTablicyKP) values"
					+ " ('S0PPK1', 'S', '% PPK pracodawcy', '%PPK1', 'P', 'W', 'PLN', 0, 0, 24), ('S0PPK2', 'S', '% PPK uczestnika', '%PPK2', 'P', 'W', 'PLN', 0, 0, 25)");
			Sql("insert into XFirmaCechyPPK (IdPPK, NazwaPPK, DataUruchomienia, Aktywny) values (@0, 'Instytucja testu', '2019-07-01', 1)", P(instytucjaPPK));
			Sql("insert into KPKOP_PPK (NrEwid, IdPPK, DataPrzystapieniaZmiany, Zdarzenie, Data1Naliczenia, CzyIndywWplata, IndywWplataProcent, IndywWplataDodatProcent, FirmaDodProcent, Aktywny, Zgloszono)"
				+ " values (@0, @1, '2026-01-01', 'REJESTRACJA', '2026-01-01', 0, 0, 0, 0, 1, 1)", P(nrEwid, instytucjaPPK));
			Sql("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, TytulListy, Etap, DataWyplaty, Wzorzec, SyWaluty) values (1, 'P', 2026, 12, @0, 'PPK testu', 0, '2026-12-28', @1, 'PLN')", P(900 + los, wzorzec));
			Assert.NotEqual("", GenerujZRejestru('P', 2026));
			string[] skladniki = ObliczOsobe(2026);
			Assert.True(komunikaty.Count == 0, string.Join("; ", komunikaty));
			Assert.Contains(skladniki, w => System.Text.RegularExpressions.Regex.IsMatch(w, @"^S0PPK1\|.*\|1[.,]50(\||$)"));
			Assert.Contains(skladniki, w => System.Text.RegularExpressions.Regex.IsMatch(w, @"^S0PPK2\|.*\|2[.,]00(\||$)"));
		}

		/// <summary>Oblicz wypłatę (polecenie 0) w oknie edycji osoby testu na liście P/rok/12/900+los: wiersze siatki składników.</summary>
		string[] ObliczOsobe(int rok)
		{
			DSKPLpWyborOsob.WyborOsobRow osoba = new DSKPLpWyborOsob().WyborOsob.AddWyborOsobRow(nrEwid, "1", "U1", "Testowa Lista", "P", "K1", "", "", "001/001", true);
			using (FrmKPLpOsobaEdycja okno = new FrmKPLpOsobaEdycja(new KontekstWybranychOsob(Prawa(), new IKluczXKOP[] { osoba }), KPWyplatyRejestr.DajObiekt(1, 'P', rok, 12, 900 + los)))
			{
				okno.Show();
				DropDownButton oblicz = (DropDownButton)okno.Controls.Find("btnOblicz", true).Single();
				oblicz.ZawszeRozwijajMenu = false;
				oblicz.AkcjaDomyslna = 0;
				oblicz.PerformClick();
				string[] skladniki = Ekran.Wiersze(okno.Controls.Find("dg", true).Single());
				okno.Close();
				return skladniki;
			}
		}

		// Nadgodziny liczone algorytmem 5 z tablicą limitów bez progresji (miesięcznie, 0 - 8): 10 godzin ograniczone do 8, razy
		// waga "WE * 75" = 600.
		[Fact]
		public void ObliczenieAlgorytmem5OgraniczaWartoscDoLimitu()
		{
			Sql("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, TytulListy, Etap, DataWyplaty, Wzorzec, SyWaluty) values (1, 'P', 2010, 12, @0, 'Limit testu', 0, '2010-12-28', @1, 'PLN')", P(900 + los, wzorzec));
			Sql("insert into KPLimityNaglowki (NrTablicyKP, NazwaSkr, Kalendarzowo, CzyProgresja) values (@0, 'Limit testu', 0, 0)", P(tablicaLimitu));
			Sql("insert into KPLimityMc (NrTablicyKP, DataZmiany, Lp, Stopa, MinMc, MaxMc) values (@0, '2010-01-01', 1, 0, 0, 8)", P(tablicaLimitu));
			Sql("update KPAlgorytmy set NrAlgorytmu=5, Wart_Par1=@1, Wart_Par2='M' where IdAlgorytmu=@0", P(nrEwid, tablicaLimitu.ToString()));
			Assert.NotEqual("", GenerujZRejestru('P', 2010));
			string[] skladniki = ObliczOsobe(2010);
			Assert.True(komunikaty.Count == 0, string.Join("; ", komunikaty));
			Assert.Contains(skladniki, w => System.Text.RegularExpressions.Regex.IsMatch(w, "^" + skladnikGodzin + @"\|.*\|600[.,]00\|"));
		}

		// Nadgodziny liczone algorytmem 7 (wynagrodzenie urlopowe z bieżącego miesiąca, sumowanie B): stawka to płaca zasadnicza
		// (5000, klucz podstawy) przez czas pracy (10 godzin, klucz czasu), razy 10 godzin = 5000.
		[Fact]
		public void ObliczenieAlgorytmem7LiczyWynagrodzenieUrlopowe()
		{
			Assert.Contains(ObliczAlgorytmem7(), w => System.Text.RegularExpressions.Regex.IsMatch(w, "^" + skladnikGodzin + @"\|.*\|5000[.,]00\|"));
		}

		// Ten sam wynik 5000 z kontrolą wyniku (miesięcznie, obrachunkowo) wg tablicy limitów składnika: pod maksimum 8000
		// zostaje, ponad maksimum 3000 jest do niego obcięty.
		[Theory]
		[InlineData(8000, "5000")]
		[InlineData(3000, "3000")]
		public void KontrolaWynikuOgraniczaWynikDoMaksimumMiesiaca(int maksimum, string wynik)
		{
			Sql("insert into KPLimityNaglowki (NrTablicyKP, NazwaSkr, Kalendarzowo, CzyProgresja, CzyKategorie) values (@0, 'Limit testu', 0, 0, 0)", P(tablicaLimitu));
			Sql("insert into KPLimityMc (NrTablicyKP, DataZmiany, Lp, Stopa, MinMc, MaxMc) values (@0, '2010-01-01', 1, 0, 0, @1)", P(tablicaLimitu, maksimum));
			Sql("update XSlSkPl set NrTablicyKP=@0 where KodSkl=@1", P(tablicaLimitu, skladnikGodzin));
			Sql("update KPAlgorytmy set KontrolujWynik=1, OkresKontrolny='M', SklZakresuWyniku='' where IdAlgorytmu=@0", P(nrEwid));
			Assert.Contains(ObliczAlgorytmem7(), w => System.Text.RegularExpressions.Regex.IsMatch(w, "^" + skladnikGodzin + @"\|.*\|" + wynik + @"[.,]00\|"));
		}

		string[] ObliczAlgorytmem7()
		{
			Sql("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, TytulListy, Etap, DataWyplaty, Wzorzec, SyWaluty) values (1, 'P', 2010, 12, @0, 'Urlop testu', 0, '2010-12-28', @1, 'PLN')", P(900 + los, wzorzec));
			Sql("insert into KPSlSysPl (SySlow, Kod, NazwaSkr, RodzajStawki, KodZasad) values ('XSW', @0, 'System testu', 'M', @1)", P(system, skladnikStaly));
			Sql("insert into KPOpisKlZal (KodKlucza, KodSkl) values (@0, @1), (@2, @3)", P("A" + los, skladnikStaly, "C" + los, skladnikGodzin));
			Sql("update KPAlgorytmy set NrAlgorytmu=7, IloscMcyWstecz=0, SposobSumowania='B', WagaWyrazenie='', Wart_Par1='', Wart_Par2=@1, Wart_Par3=@2 where IdAlgorytmu=@0", P(nrEwid, "A" + los, "C" + los));
			Assert.NotEqual("", GenerujZRejestru('P', 2010));
			string[] skladniki = ObliczOsobe(2010);
			Assert.True(komunikaty.Count == 0, string.Join("; ", komunikaty));
			return skladniki;
		}

		[Fact]
		public void SkladnikDopisanyWSlownikuBezWalutyLiczySieNaLiscie()
		{
			// Płaca zasadnicza dopisana Dopisz w słowniku składników wynagrodzeń (okno "Składnik płac", pole Waluta nieruszane),
			// potem Generuj wg wzorca i Oblicz: do wypłaty (X1N) płaca z nadgodzinami po potrąceniu (lista liczy tylko składniki w swojej walucie).
			Sql("delete from XSlSkPl where KodSkl=@0", P(skladnikStaly));
			Sql("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, TytulListy, Etap, DataWyplaty, Wzorzec, SyWaluty) values (1, 'P', 2010, 12, @0, 'Waluta testu', 0, '2010-12-28', @1, 'PLN')", P(900 + los, wzorzec));
			// okno dopisania jest modalne: obsługuje je drugi zegar
			Timer zegarDopisz = new Timer { Interval = 100 }, zegarSlownika = new Timer { Interval = 100 };
			zegarDopisz.Tick += (s, e) =>
			{
				Form dopisz = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Składnik płac");
				if (dopisz == null) return;
				zegarDopisz.Stop();
				dopisz.Controls.Find("txtKodSkl", true).Single().Text = skladnikStaly;
				dopisz.Controls.Find("txtNazwaSkr", true).Single().Text = "Płaca zasadnicza";
				dopisz.Controls.Find("txtTypSkPl", true).Single().Text = "W";
				dopisz.Controls.Find("txtRodzajMiaryEw", true).Single().Text = "K";
				((Button)dopisz.Controls.Find("buttonOK", true).Single()).PerformClick();
				if (dopisz.Visible) dopisz.Close();
			};
			zegarSlownika.Tick += (s, e) =>
			{
				SlSkPl slownik = Application.OpenForms.OfType<SlSkPl>().FirstOrDefault(f => f.Visible);
				if (slownik == null) return;
				zegarSlownika.Stop();
				zegarDopisz.Start();
				((Button)slownik.Controls.Find("buttonDopisz", true).Single()).PerformClick();
				slownik.Close();
			};
			zegarSlownika.Start();
			MenuProgramu menu = new MenuProgramu(baza, Prawa(), typeof(CtrlXSlSkPl).Assembly);
			menu.Inicjuj();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlXSlSkPl) && p.Opis == "Słownik składników wynagrodzeń z pełną obsługą"), null); } finally { zegarDopisz.Dispose(); zegarSlownika.Dispose(); }
			Assert.NotEqual("", GenerujZRejestru('P', 2010));
			string[] skladniki = ObliczOsobe(2010);
			Assert.Contains("X1N|Do wypłaty|||||5550,00", skladniki);
			Assert.True(komunikaty.Count == 0, string.Join("; ", komunikaty));
		}

		[Fact]
		public void ObliczenieOsobyPokazujeSkladkeZUSZeStopyTytulu() { SkladkaZUSZeStopyTytulu(false); }

		// Definicja tytułu zapisana jak okno "Dopisz definicję" (KPSlTytUZUSDef_Zapisz, potem algorytm 14 z wagą, którą zapis
		// zwraca: "50,00" przy innej stopie płatnika): waga nie jest udziałem, składka dalej stopa razy podstawa.
		[Fact]
		public void ObliczenieOsobyPokazujeSkladkeZUSTytuluZDefinicjiOkna() { SkladkaZUSZeStopyTytulu(true); }

		// Zaliczka podatku na liście z wypłatą w 2026: rodzaj przychodu płacy (podatek 'Z', koszty 'S'), składnik podatku z tablicą
		// skali 1, koszty 250 (składnik stały), kwota zmniejszająca (typ O, tablica 3) i algorytm 10 systemu płacy osoby zapisany jak Dopisz w Drzewie
		// obliczeń (kolejność obliczenia wg typów parametrów słownika): (6000 - 585,60 - 250) = 5164 x 12% - 300 = 319,68, 320 zł.
		[Fact]
		public void ObliczenieOsobyPokazujeZaliczkePodatku() { SkladkaZUSZeStopyTytulu(false, true); }

		// Ta sama składka ustalona dla umowy (KPKUPiCSklZUS, typ OE obowiązkowy dla ubezpieczonego, bez płatnika).
		[Fact]
		public void ObliczenieOsobyPokazujeSkladkeZUSUstalonaDlaUmowy() { SkladkaZUSZeStopyTytulu(false, false, true); }

		void SkladkaZUSZeStopyTytulu(bool definicjaOkna, bool zaliczka = false, bool skladkaUmowy = false)
		{
			// Wzorzec testu z ubezpieczeniami (JakZSU 1) i płacą osoby składki; stopa emerytalna 9,76% z tablicy limitów składnika
			// stopy, tytuł z definicją (składka ubezpieczonego od klucza 0000002), algorytm 14 bez systemu: składka ze stopy.
			Sql("update KPWyplatyWzorce set JakZSU='1' where WzorzecLP=@0", P(wzorzec));
			Sql("insert into KPWyplatyWzorceSkladniki (WzorzecLP, KodSkl) values (@0, @1)", P(wzorzec, placaZus));
			Sql("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, NazwaDoPaska, RodzajMiaryEw, TypSkPl, SyWaluty, KolejnoscOblicz, KolejnoscPotrac, NrTablicyKP) values"
				+ " (@0, 'S', 'Płaca ZUS', 'Płaca ZUS', 'K', 'W', 'PLN', 1, 0, 0), (@1, 'U', '% skł. emer.', '%Emer', 'P', 'OE', 'PLN', 0, 0, @3), (@2, 'S', 'Składka emer.', 'Emer', 'W', 'Z', 'PLN', 5, 1, 0)",
				P(placaZus, stopaZus, skladkaZus, tablicaZus));
			Sql("insert into KPOpisKlZal (KodKlucza, KodSkl) values ('0000002', @0), ('0000003', @1)", P(placaZus, skladkaZus));
			Sql("insert into KPLimityMc (NrTablicyKP, DataZmiany, Lp, Stopa, MinMc, MaxMc) values (@0, '2010-01-01', 1, 0, 0, 9.76)", P(tablicaZus));
			if (definicjaOkna)
			{
				Sql("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, NazwaDoPaska, RodzajMiaryEw, TypSkPl, SyWaluty, KolejnoscOblicz, KolejnoscPotrac, NrTablicyKP) values (@0, 'U', '% skł. emer. pł.', '%EmerP', 'P', 'OE', 'PLN', 0, 0, @1)", P(stopaPlatnikaZus, tablicaZus));
				// Zapis algorytmu sprawdza pętle po algorytmach składników klucza 0000002; algorytm 1 nadgodzin konstruktora nie ma
				// w bazie wiersza słownika KPSlAlgorytm, a osoby składki nie dotyczy.
				Sql("delete from KPAlgorytmy where IdAlgorytmu=@0", P(nrEwid));
				new MenuProgramu(baza, Prawa(), typeof(CntrlListaPlac).Assembly).Inicjuj();
				KPSlTytUZUSDef def = new KPSlTytUZUSDef { kodUbZUS = tytulSkladki, typSkladki = "OE", odDnia = new DateTime(2010, 1, 1), kodSklUbezp = skladkaZus, kodProcSklUbezp = stopaZus, kodProcSklPlatnik = stopaPlatnikaZus, kluczPodstawy = "0000002" };
				string wagaU, wagaP;
				CntrlKPSlTytUZUSDef.DajUchwyt(Prawa()).KPSlTytUZUSDef_Zapisz(def, out wagaU, out wagaP, false, null);
				new CntrlKPAlgorytmy(Prawa()).KPAlgorytm14_Dopisz(def.kodSklUbezp, def.kodProcSklUbezp, def.kodDniUbezp, def.kluczPodstawy, "Współczynnik obliczenia dla ubezpieczonego", wagaU);
			}
			else
			{
				Sql("insert into KPSlTytUZUSDef (KodUbZUS, TypSkladki, OdDnia, KodDniUbezp, KodSklUbezp, KodProcSklUbezp, KodSklPlatnik, KodProcSklPlatnik, KluczPodstawy) values (@0, 'OE', '2010-01-01', '', @1, @2, '', '', '0000002')", P(tytulSkladki, skladkaZus, stopaZus));
				Sql("insert into KPAlgorytmy (IdAlgorytmu, NrAlgorytmu, SysWynagr, KodSkladn, KodSklPodstawy, KodSklIlosc, Aktywny, SklPodstawyJestMnoznikiem, KontrolujWynik, WagaWyrazenie, Wart_Par1)"
					+ " values (@0, 14, '', @1, @2, '', 1, 1, 0, '', '0000002')", P(nrEwidZus, skladkaZus, stopaZus));
			}
			Sql("insert into KPSlSklZUS (KodUbZUS, StatusUb, TypSkladki, DataZmiany, ObowPlatnik, ObowUbezp) values (@0, 'P', 'OE', '2010-01-01', 'N', 'O')", P(tytulSkladki));
			Sql("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1, Plec, DataUrodz) values ('XKP', @0, 'Testowa', 'Skladka', 'M', '1980-01-01')", P(nrEwidZus));
			Sql("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', @0, 'U1', 'P', 'UP', '2010-01-01')", P(nrEwidZus));
			Sql("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, SysWynagr, Kalendarz, Etat, MiejsceWypl, Komorka) values (@0, '1', 'U1', '2010-01-01', 'U', 'ZS', 1, '001/001', 'K', 'K1')", P(nrEwidZus));
			Sql("insert into KPStaleSkladniki (NrEwid, TypUmowy, NrUmowy, KodSkladnika, Identyfikator, OdDnia, Wartosc, SyWaluty, IndeksK, Kategor, CzyWartoscWgTabeli) values (@0, '1', 'U1', @1, 1, '2010-01-01', 6000, 'PLN', 0, '', 0)", P(nrEwidZus, placaZus));
			Sql("insert into KPKUPiCUZUS (TypUmowy, NrEwid, NrUmowy, KodUbZUS, OkresOd, StatusUb, UbPodstDodat, UbezpieczPrzerwa, KodNFZ) values ('1', @0, 'U1', @1, '2010-01-01', 'P', 'P', '0', '07R')", P(nrEwidZus, tytulSkladki));
			if (skladkaUmowy)
				Sql("insert into KPKUPiCSklZUS (NrEwid, TypUmowy, NrUmowy, KodUbZUS, OkresOd, TypSkladki, DataZmiany, ObowUbezp, ObowPlatnik) values (@0, '1', 'U1', @1, '2010-01-01', 'OE', '2010-01-01', 'O', 'N')", P(nrEwidZus, tytulSkladki));

			if (zaliczka)
			{
				Sql("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, TytulListy, Etap, DataWyplaty, Wzorzec, SyWaluty) values (1, 'P', 2026, 12, @0, 'Podatek testu', 0, '2026-12-28', @1, 'PLN')", P(900 + los, wzorzec));
				Sql("insert into KPSlRodzPrzy (KodPrzych, Nazwa, RejestrLP, TypKUP, TypPodatku, KodSklPodatku) values (@0, 'Wynagrodzenie testu', 'P', 'S', 'Z', @1)", P(przychod, podatek));
				Sql("update XSlSkPl set KodPrzych=@0 where KodSkl=@1", P(przychod, placaZus));
				Sql("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, NazwaDoPaska, RodzajMiaryEw, TypSkPl, SyWaluty, KolejnoscOblicz, KolejnoscPotrac, NrTablicyKP, Dokladnosc) values"
					+ " (@0, 'S', 'Zaliczka podatku', 'Podatek', 'W', 'P', 'PLN', 0, 2, 1, 1), (@1, 'S', 'Koszty uzyskania', 'KUP', 'W', 'W', 'PLN', 1, 0, 0, 0), (@2, 'S', 'Kwota zmniejszająca', 'KZP', 'W', 'O', 'PLN', 1, 0, 3, 0)", P(podatek, koszty, kwotaZmn));
				Sql("insert into KPOpisKlZal (KodKlucza, KodSkl) values ('0000003', @0), (@1, @2)", P(podatek, kluczSkladek, skladkaZus));
				Sql("insert into KPWyplatyWzorceSkladniki (WzorzecLP, KodSkl) values (@0, @1)", P(wzorzec, koszty));
				Sql("insert into KPStaleSkladniki (NrEwid, TypUmowy, NrUmowy, KodSkladnika, Identyfikator, OdDnia, Wartosc, SyWaluty, IndeksK, Kategor, CzyWartoscWgTabeli) values (@0, '1', 'U1', @1, 2, '2010-01-01', 250, 'PLN', 0, '', 0)", P(nrEwidZus, koszty));
				Sql("delete from KPAlgorytmy where IdAlgorytmu=@0", P(nrEwid)); // pętla po algorytmach klucza 0000002, jak wyżej
				new MenuProgramu(baza, Prawa(), typeof(CntrlListaPlac).Assembly).Inicjuj();
				new CntrlKPAlgorytmy(Prawa()).DopiszAlgorytm(new KPAlgorytmy(KPAlgorytmy.DajMaxWartoscIdAlg() + 1, 10, "ZS", podatek, "", "", true, 0, 0, ' ', 'B', false, false,
					"        ;        ", "", "", przychod, koszty, kluczSkladek, "", "", "", kwotaZmn, "", "INFRA", DateTime.Now));
				Assert.NotEqual("", GenerujZRejestru('P', 2026, nrEwidZus));
			}
			// Generowanie z menu tylko dla osoby składki.
			bool wygenerowano = zaliczka;
			if (!zaliczka) ZadanieZOknem<FrmGenerowanieLP>("PokazGenerowanieLPWgWzorca", "Generowanie listy płac wg wzorca", okno =>
			{
				ComboBox wzorce = okno.Controls.OfType<ComboBox>().Single();
				CheckedListBox osoby = okno.Controls.OfType<CheckedListBox>().Single();
				for (int i = 0; i < osoby.Items.Count; i++) osoby.SetItemChecked(i, ((KodOpis)osoby.Items[i]).Kod == nrEwidZus.ToString());
				wygenerowano = osoby.CheckedItems.Count == 1 && (string)wzorce.SelectedValue == wzorzec;
				if (wygenerowano) okno.Controls.OfType<Button>().Single(b => b.Text == "Generuj").PerformClick();
				return wygenerowano;
			});
			Assert.True(wygenerowano, string.Join("; ", komunikaty));

			// Oblicz wypłatę z okna edycji osoby listy.
			DSKPLpWyborOsob wybor = new DSKPLpWyborOsob();
			DSKPLpWyborOsob.WyborOsobRow osoba = wybor.WyborOsob.AddWyborOsobRow(nrEwidZus, "1", "U1", "Testowa Skladka", "P", "K1", "", "", "001/001", true);
			string doWyplaty;
			string[] skladniki;
			using (FrmKPLpOsobaEdycja okno = new FrmKPLpOsobaEdycja(new KontekstWybranychOsob(Prawa(), new IKluczXKOP[] { osoba }),
				zaliczka ? KPWyplatyRejestr.DajObiekt(1, 'P', 2026, 12, 900 + los) : KPWyplatyRejestr.DajObiekt(1, 'P', 2010, 12, 1)))
			{
				okno.Show();
				DropDownButton oblicz = (DropDownButton)okno.Controls.Find("btnOblicz", true).Single();
				oblicz.ZawszeRozwijajMenu = false;
				oblicz.AkcjaDomyslna = 0;
				oblicz.PerformClick();
				doWyplaty = okno.Controls.Find("txtDoWyplaty", true).Single().Text;
				skladniki = Ekran.Wiersze(okno.Controls.Find("dg", true).Single());
				okno.Close();
			}
			// Składka: stopa 9,76% od 6000 (klucz 0000002) = 585,60, potrącona z wypłaty (z zaliczką podatku 320).
			Assert.Contains(skladniki, w => System.Text.RegularExpressions.Regex.IsMatch(w, "^" + skladkaZus + @"\|.*\|585[.,]60\|"));
			if (zaliczka) Assert.Contains(skladniki, w => System.Text.RegularExpressions.Regex.IsMatch(w, "^" + podatek + @"\|.*\|320[.,]00\|"));
			Assert.Matches(zaliczka ? "^5 ?094[.,]40" : "^5 ?414[.,]40", doWyplaty);
		}
	}
}
