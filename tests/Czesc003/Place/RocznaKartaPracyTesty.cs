// Test zadania "Wydruk rocznej karty pracy" części 003 (Infra.KP.RocznaKartaPracy.CntrlRocznaKartaPracy):
// start programu (MenuProgramu) uruchamia zadanie wymagające prawa HR, zadanie zapisuje definicję wydruku
// KP-RK-RABS (gdy jej brak), a okno warunków pokazuje komórki organizacyjne z bazy; rok 1990 i komórka testu,
// Drukuj: podgląd wydruku z wierszem osoby na miesiąc, w marcu godziny ewidencji czasu pracy dwóch dni
// (harmonogram 8 h) i ich suma. Wiersze własne: komórka o losowym kodzie T..., osoba 900981, usuwane na końcu.
// Baza: 000_Infra/baza.sh; okno potrzebuje ekranu (Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.RocznaKartaPracy;
using Infra.Start;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class RocznaKartaPracyTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly string kod = "T" + new Random().Next(100000, 999999);

		public RocznaKartaPracyTesty()
		{
			baza.PolBezW("insert into KPSlKOrg (SySlow, Kod, NazwaSkr) values ('XSK', @0, 'Komórka testowa')", kod, DbType.AnsiString, kod.Length);
		}

		public void Dispose()
		{
			baza.PolBezW("delete from KPSlKOrg where SySlow='XSK' AND Kod=@0", kod, DbType.AnsiString, kod.Length);
			Usun();
		}

		void Usun()
		{
			foreach (string t in new[] { "KPCzPEwid", "KPHarmCzP", "KPKHP", "KPKUPiC" })
				baza.PolBezW("delete from " + t + " where NrEwid=900981");
			baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid=900981");
			baza.PolBezW("delete from KPSlKalen where NrKal=9981");
		}

		Uprawnienia Prawa(params string[] moduly)
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			foreach (string m in moduly) t.Rows.Add(m, "T");
			Uprawnienia u = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			u.SetBaza(baza);
			return u;
		}

		[Fact]
		public void ZadanieZMenuPokazujeKomorkiDoWydruku()
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa("HR"), typeof(CntrlRocznaKartaPracy).Assembly);
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlRocznaKartaPracy) && p.Metoda.Name == "RocznaKartaPracyWydruk");
			Assert.Equal("Wydruk rocznej karty pracy", pozycja.Opis);
			Assert.False(new MenuProgramu(baza, Prawa("XX"), typeof(CntrlRocznaKartaPracy).Assembly).CzyDozwolona(pozycja));
			Usun();
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1) values ('XKP', 900981, 'Kartowa', 'Ewa')");
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', 900981, 'R1', 'P', 'NO', '1990-01-01')");
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Komorka, Etat) values (900981, '1', 'R1', '1990-01-01', 'U', @0, '001/001')", kod, DbType.AnsiString, kod.Length);
			baza.PolBezW("insert into KPHarmCzP (TypUmowy, NrEwid, NrUmowy, DataDD, NrKal, GodzNomin, RodzajDnia) values ('1', 900981, 'R1', '1990-03-05', 9981, 8, 'R'), ('1', 900981, 'R1', '1990-03-06', 9981, 8, 'R')");
			baza.PolBezW("insert into KPCzPEwid (NrEwid, TypUmowy, NrUmowy, LpZapisu, RodzajGodzin, DataDD, NrKal, RodzajDnia, CzasPracy, GodzSwiatNiedz, GodzNocne) values (900981, '1', 'R1', 1, '0', '1990-03-05', 9981, 'R', 8, 0, 0), (900981, '1', 'R1', 2, '0', '1990-03-06', 9981, 'R', 6, 0, 0)");
			baza.PolBezW("insert into KPSlKalen (NrKal, NazwaSkr, SystemCzasuPracy) values (9981, 'Kalendarz testowy', 'P')");

			// Okno warunków z menu: komórki z bazy; rok 1990, komórka testu, umowy podstawowe, Drukuj -> podgląd wydruku.
			List<string> komorki = new List<string>();
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				FrmRocznaKartaPracyWydruk okno = Application.OpenForms.OfType<FrmRocznaKartaPracyWydruk>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				zegar.Stop();
				ComboBox komorka = okno.Controls.OfType<ComboBox>().First();
				komorki.AddRange(((IEnumerable<SymbolOpis>)komorka.DataSource).Select(k => k.Symbol));
				okno.Controls.OfType<NumericUpDown>().Single().Value = 1990;
				komorka.SelectedValue = kod;
				okno.Controls.OfType<Button>().Single(b => b.Text == "Drukuj").PerformClick();
				okno.Close();
			};
			menu.Inicjuj();
			zegar.Start();
			string podglad;
			try { podglad = ListaPlacObliczeniaTesty.Podglad(() => menu.Wywolaj(pozycja, null)); } finally { zegar.Dispose(); }

			Assert.Contains(kod, komorki);
			Assert.Equal("", komorki[0]);
			Assert.Equal(1, baza.PolDajInt("select count(*) from XWydrukiWykJez where SyJezyka='PL' AND SymbolModulu='NKP' AND SymbolWydruku='KP-RK-RABS'"));
			// Wiersz osoby na każdy miesiąc roku; w marcu czas pracy i przepracowane godziny ewidencji dwóch dni (8 + 6).
			Assert.Equal(12, System.Text.RegularExpressions.Regex.Matches(podglad, @"900981\s+1990\s+\d+\s").Count);
			Assert.Matches(@"900981\s+1990\s+3\s+14\s+14\s", podglad);
			// Nad wierszami nagłówki kolumn.
			Assert.Matches(@"Nr ewid\.\s+Rok\s+Miesiąc\s+Czas pracy\s+Przepracowane\s+Nocne\s+Nadliczbowe\s+Dyżury\s+Absencje", podglad);
		}
	}
}
