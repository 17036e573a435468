// Test składki ZUS na liście płac części 003: generowanie listy P/2010/12/1 wg wzorca z ubezpieczeniami (okno menu
// "Generowanie listy płac wg wzorca") dopisuje osobie z okresem ubezpieczenia tytułu testu składnik stopy procentowej
// składki (definicja tytułu KPSlTytUZUSDef, stopa z tablicy limitów składnika), a Oblicz okna edycji osoby listy
// (FrmKPLpOsobaEdycja, jak z rejestru) wylicza algorytmem 14 słownika algorytmów składkę ubezpieczonego od podstawy
// klucza 0000002 i pokazuje ją w siatce składników osoby, potrąconą z wypłaty. Dane testu z losowymi kluczami, usuwane
// na końcu. Okno potrzebuje ekranu (DISPLAY, Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.ListaPlac;
using Infra.Formy;
using Infra.KP.ListaPlac.Rejestr;
using Infra.KP.Wspolne.Model;
using Infra.XInfra.XKP;
using Infra.Start;
using Infra.Typy;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class SkladkiZUSListyPlacTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		static readonly int los = new Random().Next(100, 999);
		readonly int nrEwid = 971000 + los, tablica = 31000 + los;
		readonly string wzorzec = "ZW" + los, placa = "ZP" + los, stopa = "UZ" + los, skladka = "ZS" + los, tytul = "Z" + los;
		bool listaTestu, firmaTestu;
		readonly List<string> komunikaty = new List<string>();
		readonly IDisposable straznik;

		void Sql(string sql, params object[] p) { baza.PolBezW(sql, p); }
		object[] P(params object[] w) { return w.SelectMany(x => x is int ? new object[] { x, DbType.Int32, 4 } : new object[] { x, DbType.AnsiString, Math.Max(1, x.ToString().Length) }).ToArray(); }

		public SkladkiZUSListyPlacTesty()
		{
			straznik = Ekran.ZamykajKomunikaty(komunikaty);
			Usun();
			firmaTestu = baza.PolDajInt("select count(*) from XFirmaCechy where OkresO=1 AND SySlow='XFC' AND Aktywny=1") == 0;
			if (firmaTestu)
				Sql("insert into XFirmaCechy (OkresO, SySlow, SyPodm, NaSkrFirmy, SyWaluty, Aktywny) values (1, 'XFC', @0, 'FIRMA TEST', 'PLN', 1)", P("Z" + los));
			listaTestu = baza.PolDajInt("select count(*) from KPWyplatyRejestr where OkresO=1 AND RejestrLP='P' AND RokObrach=2010 AND McObrach=12 AND NrListy=1") == 0;
			if (listaTestu)
				Sql("insert into KPWyplatyRejestr (OkresO, RejestrLP, RokObrach, McObrach, NrListy, TytulListy, Etap, DataWyplaty, Wzorzec, SyWaluty) values (1, 'P', 2010, 12, 1, 'Test', 0, '2010-12-28', @0, 'PLN')", P(wzorzec));
			else
				Sql("update KPWyplatyRejestr set Wzorzec=@0 where OkresO=1 AND RejestrLP='P' AND RokObrach=2010 AND McObrach=12 AND NrListy=1", P(wzorzec));
			// Wzorzec: składniki stałe z wykazu i ubezpieczenia (JakZSU 1).
			Sql("insert into KPWyplatyWzorce (WzorzecLP, Opis, RejestrLP, JakZSA, JakZSE, JakZSP, JakZSS_typS, JakZSS_typU, JakZSU, JakZSZ) values (@0, 'Wzorzec ZUS', 'P', '0', '0', '0', '1', '0', '1', '0')", P(wzorzec));
			Sql("insert into KPWyplatyWzorceSkladniki (WzorzecLP, KodSkl) values (@0, @1)", P(wzorzec, placa));
			Sql("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, NazwaDoPaska, RodzajMiaryEw, TypSkPl, SyWaluty, KolejnoscOblicz, KolejnoscPotrac, NrTablicyKP) values"
				+ " (@0, 'S', 'Płaca ZUS', 'Płaca ZUS', 'K', 'W', 'PLN', 1, 0, 0), (@1, 'U', '% skł. emer.', '%Emer', 'P', 'OE', 'PLN', 0, 0, @3), (@2, 'S', 'Składka emer.', 'Emer', 'K', 'Z', 'PLN', 5, 1, 0)",
				P(placa, stopa, skladka, tablica));
			Sql("insert into KPOpisKlZal (KodKlucza, KodSkl) values ('0000002', @0), ('0000003', @1)", P(placa, skladka));
			Sql("insert into KPLimityMc (NrTablicyKP, DataZmiany, Lp, Stopa, MinMc, MaxMc) values (@0, '2010-01-01', 1, 0, 0, 9.76)", P(tablica));
			Sql("insert into KPSlTytUZUSDef (KodUbZUS, TypSkladki, OdDnia, KodDniUbezp, KodSklUbezp, KodProcSklUbezp, KodSklPlatnik, KodProcSklPlatnik, KluczPodstawy) values (@0, 'OE', '2010-01-01', '', @1, @2, '', '', '0000002')", P(tytul, skladka, stopa));
			Sql("insert into KPSlSklZUS (KodUbZUS, StatusUb, TypSkladki, DataZmiany, ObowPlatnik, ObowUbezp) values (@0, 'P', 'OE', '2010-01-01', 'N', 'O')", P(tytul));
			Sql("insert into KPAlgorytmy (IdAlgorytmu, NrAlgorytmu, SysWynagr, KodSkladn, KodSklPodstawy, KodSklIlosc, Aktywny, SklPodstawyJestMnoznikiem, KontrolujWynik, WagaWyrazenie, Wart_Par1)"
				+ " values (@0, 14, '', @1, @2, '', 1, 1, 0, '', '0000002')", P(nrEwid, skladka, stopa));
			Sql("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1, Plec, DataUrodz) values ('XKP', @0, 'Testowa', 'Skladka', 'M', '1980-01-01')", P(nrEwid));
			Sql("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', @0, 'U1', 'P', 'UP', '2010-01-01')", P(nrEwid));
			Sql("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, SysWynagr, Kalendarz, Etat, MiejsceWypl, Komorka) values (@0, '1', 'U1', '2010-01-01', 'U', 'ZS', 1, '001/001', 'K', 'K1')", P(nrEwid));
			Sql("insert into KPStaleSkladniki (NrEwid, TypUmowy, NrUmowy, KodSkladnika, Identyfikator, OdDnia, Wartosc, SyWaluty, IndeksK, Kategor, CzyWartoscWgTabeli) values (@0, '1', 'U1', @1, 1, '2010-01-01', 6000, 'PLN', 0, '', 0)", P(nrEwid, placa));
			Sql("insert into KPKUPiCUZUS (TypUmowy, NrEwid, NrUmowy, KodUbZUS, OkresOd, StatusUb, UbPodstDodat, UbezpieczPrzerwa, KodNFZ) values ('1', @0, 'U1', @1, '2010-01-01', 'P', 'P', '0', '07R')", P(nrEwid, tytul));
		}

		void Usun()
		{
			foreach (string t in new[] { "KPWyplatySkladniki", "KPWyplatyOsoby", "KPWyplatyRaport", "KPStaleSkladniki", "KPKHP", "KPKUPiC", "KPKUPiCUZUS" })
				Sql("delete from " + t + " where NrEwid=@0", P(nrEwid));
			Sql("delete from XKOP where SySlow='XKP' AND NrEwid=@0", P(nrEwid));
			Sql("delete from KPAlgorytmy where IdAlgorytmu=@0", P(nrEwid));
			Sql("delete from KPSlSklZUS where KodUbZUS=@0", P(tytul));
			Sql("delete from KPSlTytUZUSDef where KodUbZUS=@0", P(tytul));
			Sql("delete from KPLimityMc where NrTablicyKP=@0", P(tablica));
			Sql("delete from KPOpisKlZal where KodSkl in (@0, @1)", P(placa, skladka));
			Sql("delete from XSlSkPl where KodSkl in (@0, @1, @2)", P(placa, stopa, skladka));
			Sql("delete from KPWyplatyWzorceSkladniki where WzorzecLP=@0", P(wzorzec));
			Sql("delete from KPWyplatyWzorce where WzorzecLP=@0", P(wzorzec));
			if (listaTestu) Sql("delete from KPWyplatyRejestr where OkresO=1 AND RejestrLP='P' AND RokObrach=2010 AND McObrach=12 AND NrListy=1");
			if (firmaTestu) Sql("delete from XFirmaCechy where OkresO=1 AND SySlow='XFC' AND SyPodm=@0", P("Z" + los));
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

		[Fact]
		public void ObliczenieOsobyPokazujeSkladkeZUSZeStopyTytulu()
		{
			Uprawnienia upr = Prawa();
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlListaPlac).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlListaPlac) && p.Metoda.Name == "PokazGenerowanieLPWgWzorca");
			bool wygenerowano = false;
			HashSet<Form> obce = new HashSet<Form>(Application.OpenForms.OfType<FrmGenerowanieLP>());
			Timer zegar = new Timer { Interval = 50 };
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				foreach (FrmGenerowanieLP okno in Application.OpenForms.OfType<FrmGenerowanieLP>().Where(o => !obce.Contains(o)).ToArray())
				{
					zegar.Stop();
					ComboBox wzorce = okno.Controls.OfType<ComboBox>().Single();
					CheckedListBox osoby = okno.Controls.OfType<CheckedListBox>().Single();
					for (int i = 0; i < osoby.Items.Count; i++) osoby.SetItemChecked(i, ((KodOpis)osoby.Items[i]).Kod == nrEwid.ToString());
					wygenerowano = osoby.CheckedItems.Count == 1 && (string)wzorce.SelectedValue == wzorzec;
					if (wygenerowano) okno.Controls.OfType<Button>().Single(b => b.Text == "Generuj").PerformClick();
					if (okno.Visible) okno.Close();
				}
				if (++tykniecia > 400) { zegar.Stop(); foreach (Form f in Application.OpenForms.OfType<FrmGenerowanieLP>().Where(o => !obce.Contains(o)).ToArray()) f.Close(); }
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			Assert.True(wygenerowano, string.Join("; ", komunikaty));

			// Oblicz wypłatę z okna edycji osoby listy.
			DSKPLpWyborOsob wybor = new DSKPLpWyborOsob();
			DSKPLpWyborOsob.WyborOsobRow osoba = wybor.WyborOsob.AddWyborOsobRow(nrEwid, "1", "U1", "Testowa Skladka", "P", "K1", "", "", "001/001", true);
			string doWyplaty;
			string[] skladniki;
			using (FrmKPLpOsobaEdycja okno = new FrmKPLpOsobaEdycja(new KontekstWybranychOsob(upr, new IKluczXKOP[] { osoba }), KPWyplatyRejestr.DajObiekt(1, 'P', 2010, 12, 1)))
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
			// Składka: stopa 9,76% od 6000 (klucz 0000002) = 585,60, potrącona z wypłaty.
			Assert.Contains(skladniki, w => System.Text.RegularExpressions.Regex.IsMatch(w, "^" + skladka + @"\|.*\|585[.,]60\|"));
			Assert.Matches("^5 ?414[.,]40", doWyplaty);
		}
	}
}
