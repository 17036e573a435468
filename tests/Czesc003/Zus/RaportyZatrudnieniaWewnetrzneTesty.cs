// Test zadania "Raporty zatrudnienia wewnętrzne w miesiącu - NKP" (CntrlRaportyZatrudnieniaWewnetrzne):
// okno warunków otwiera się z menu programu; ruchy do wydruku to przejścia osoby między komórkami w
// miesiącu: para G i H z kodami komórek (G - przyjście do komórki docelowej, H - wyjście ze źródłowej, obie z dniem
// przejścia) o liczniku łącznie zero. Osoba 900971 (XKOP, KPKUPiC, KPKHP) przechodzi
// z K1 do K2 10. dnia bieżącego miesiąca okresu firmy; Wydruk okna pokazuje to przejście pod nagłówkiem i kolumnami;
// zakończenie umowy (wiersz bez komórki) nie jest przejściem; wiersze usuwane na końcu. Baza: 000_Infra/baza.sh.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.RaportyZatrudnienia.Logika;
using Infra.KP.RaportyZatrudnienia.Model;
using Infra.Start;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class RaportyZatrudnieniaWewnetrzneTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly MenuProgramu menu;
		readonly Uprawnienia upr;

		public RaportyZatrudnieniaWewnetrzneTesty()
		{
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("HR/PULPITM/STATYS", "T");
			upr = new Uprawnienia(prawa, "Operator", "TEST", "INFRA", null);
			upr.SetBaza(baza);
			menu = new MenuProgramu(baza, upr, typeof(CntrlRaportyZatrudnieniaWewnetrzne).Assembly);
			menu.Inicjuj();
			Usun();
		}

		void Usun()
		{
			foreach (string t in new[] { "XKOP", "KPKUPiC", "KPKHP" })
				baza.PolBezW("delete from " + t + " where NrEwid=900971");
		}

		public void Dispose()
		{
			Usun();
		}

		[Fact]
		public void WydrukPokazujePrzejscieMiedzyKomorkami()
		{
			// Miesiąc, który okno proponuje: bieżący, a poza okresem firmy - pierwszy miesiąc okresu.
			XOkresy okres = CntrlXOkresy.okresFirmy;
			DateTime miesiac = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
			if (miesiac < okres.dataOd || miesiac > okres.dataDo)
				miesiac = new DateTime(okres.dataOd.Year, okres.dataOd.Month, 1);
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1, Plec) values ('XKP', 900971, 'WEWNETRZNY', 'JAN', 'M')");
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, DataUmowyOd) values ('1', 900971, '1', 'P', @0)", miesiac.AddYears(-1), DbType.DateTime, 8);
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Komorka, Etat) values (900971, '1', '1', @0, 'U', 'K1', '001/001'),"
				+ " (900971, '1', '1', @1, 'A', 'K2', '001/001')", miesiac.AddYears(-1), DbType.DateTime, 8, miesiac.AddDays(9), DbType.DateTime, 8);

			string[] grupy = null, podglad = null, ekran = null;
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlRaportyZatrudnieniaWewnetrzne));
			Timer zegar = new Timer { Interval = 300 };
			int tykniecia = 0;
			zegar.Tick += delegate
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
					if (f is Wydruki.Prezentacja.FrmWyborParametrowWydruku)
						f.DialogResult = DialogResult.OK;
					else if (f is Wydruki.Prezentacja.FrmWydruk w)
					{
						podglad = w.RaportGlowny.Tekst.ToArray();
						ekran = w.Controls.OfType<TextBox>().Single().Lines;
						w.Close();
					}
					else if (f is Infra.KP.RaportyZatrudnienia.Widok.FrmKPWewRaportMiesiecznyWarunki && grupy == null)
					{
						// Lista "Grupa umów" (pierwsza w oknie) pokazuje nazwy grup, które okno dopuszcza; potem Wydruk miesiąca.
						grupy = f.Controls.OfType<ComboBox>().First().Items.Cast<object>().Select(o => o.ToString()).ToArray();
						f.Controls.OfType<DateTimePicker>().Single().Value = miesiac;
						f.BeginInvoke(new Action(((Button)f.AcceptButton).PerformClick));
					}
					else if (f is Infra.KP.RaportyZatrudnienia.Widok.FrmKPWewRaportMiesiecznyWarunki && (podglad != null || tykniecia > 30))
						f.Close();
				if (++tykniecia > 60) zegar.Stop();
			};
			zegar.Start();
			menu.Wywolaj(pozycja, null);
			zegar.Dispose();
			Assert.Equal(new[] { "Wszystkie", "Z_rejestru_RUO" }, grupy);
			// Podgląd: nagłówek z miesiącem i nagłówki kolumn nad wierszami ruchu.
			Assert.Contains(podglad, l => l.Contains("za miesiąc " + miesiac.ToString("MM.yyyy")));
			Assert.Contains(podglad, l => l.Contains("Kod zmiany") && l.Contains("Licznik"));
			// Przejście osoby raz: przyjście do K2 w dniu przejścia, z datą bez godziny.
			Assert.Single(podglad, l => l.Contains("GK2\tWEWNETRZNY JAN\t" + miesiac.AddDays(9).ToString("dd.MM.yyyy")) && !l.Contains("00:00"));
			// Na ekranie podglądu kolumny stoją osobno: nazwisko, data i licznik ruchu pod nagłówkami swoich kolumn.
			string naglowek = ekran.First(l => l.Contains("Kod zmiany")), ruch = ekran.Single(l => l.Contains("GK2 "));
			Assert.Equal(naglowek.IndexOf("Nazwisko i imiona"), ruch.IndexOf("WEWNETRZNY JAN"));
			Assert.Matches(@"^\d\d\.\d\d\.\d{4} ", ruch.Substring(naglowek.IndexOf("Data")));
			Assert.Equal(naglowek.IndexOf("Licznik"), ruch.LastIndexOf(' ') + 1);

			// Wydruk okna liczy ruchy tak jak kontroler dla warunków miesiąca (wszystkie grupy umów).
			var warunki = new WewRaportMiesiecznyWarunki { Rok = miesiac.Year, Miesiac = miesiac.Month, GrupaUmow = Infra.XInfra.XKP.StrukturyDanychKP.TypUmowyOPraceEnum.Wszystkie };
			var wydrukowane = new CntrlRaportyZatrudnieniaWewnetrzne(upr).GenerujDaneWydruku(warunki).Where(r => r.NrEwid == 900971).ToList();
			Assert.Equal(new[] { "GK2", "HK1" }, wydrukowane.Select(r => r.KodZmiany).OrderBy(k => k).ToArray());
			Assert.Equal(0, wydrukowane.Sum(r => r.Licznik));
		}
	

		[Fact]
		public void ZakonczenieUmowyNieJestPrzejsciemDoInnejKomorki()
		{
			// Osoba w K1 od roku, umowa zakończona 10. dnia miesiąca (wiersz zakończenia bez komórki): żadnego ruchu G ani H.
			XOkresy okres = CntrlXOkresy.okresFirmy;
			DateTime miesiac = new DateTime(okres.dataOd.Year, okres.dataOd.Month, 1).AddMonths(1);
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1, Plec) values ('XKP', 900971, 'WEWNETRZNY', 'JAN', 'M')");
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, DataUmowyOd) values ('1', 900971, '1', 'P', @0)", miesiac.AddYears(-1), DbType.DateTime, 8);
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Komorka, Etat) values (900971, '1', '1', @0, 'U', 'K1', '001/001'),"
				+ " (900971, '1', '1', @1, 'Z', NULL, NULL)", miesiac.AddYears(-1), DbType.DateTime, 8, miesiac.AddDays(9), DbType.DateTime, 8);

			var warunki = new WewRaportMiesiecznyWarunki { Rok = miesiac.Year, Miesiac = miesiac.Month, GrupaUmow = Infra.XInfra.XKP.StrukturyDanychKP.TypUmowyOPraceEnum.Wszystkie };
			Assert.Empty(new CntrlRaportyZatrudnieniaWewnetrzne(upr).GenerujDaneWydruku(warunki).Where(r => r.NrEwid == 900971).Select(r => r.KodZmiany));
		}
	}
}
