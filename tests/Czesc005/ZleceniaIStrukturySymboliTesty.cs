// Testy zadań "Słownik zleceń" (CntrlXSZlec.PokazSlownik), "Wykonawcy zleceń produkcyjnych"
// (CntrlXSZlecWyk.PokazSlownik) i "Definicja struktur symobli" (CntrlXStruSymb.PokazSlownik): start programu
// (MenuProgramu) uruchamia zadanie, okno pokazuje zlecenia z nazwą zleceniodawcy, wykonawców z nazwą
// stanowiska i zlecenia, struktury symboli z członami; oraz reguły, na których stoją: zlecenie można zamknąć,
// gdy ma wykonawców i wszyscy są zamknięci, a struktura symbolu jest poprawna, gdy człony z rozdzielnikami
// wypełniają długość symbolu. Test używa własnego okresu i usuwa swoje wiersze na końcu. Okna potrzebują
// ekranu (DISPLAY, Xvfb).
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
	[Collection("Okna")]
	public class ZleceniaIStrukturySymboliTesty : IDisposable
	{
		const int OkresTestu = 9736;
		static readonly string[] Tabele = { "XSZlec", "XSZlecWyk", "XStanKosz", "XStruSymb", "XStruSymbCzl" };
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		readonly XOkresy poprzedni = CntrlXOkresy.okresFirmy;

		public ZleceniaIStrukturySymboliTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			upr.SetBaza(baza);
			foreach (Type t in new[] { typeof(XSZlec), typeof(XSZlecWyk), typeof(XStanKosz), typeof(XStruSymb), typeof(XStruSymbCzl) })
			{
				t.GetMethod("SetBaza").Invoke(null, new object[] { baza });
				t.GetMethod("SetUprawnienia").Invoke(null, new object[] { upr });
			}
			UstawOkres();
			Usun();
			Sql("insert into XStanKosz (OkresO, SySlow, SyStan, NaStan, Aktywna) values (@0, 'XST', 'TS1', 'Stanowisko testowe', 1)");
			new XSZlec { okresO = OkresTestu, syZlec = "TZ1", sySlow = "XZL", naZlec = "Zlecenie testowe", syStan = "TS1", IsDonor = false, OpenedDay = new DateTime(2026, 2, 1) }.Dopisz();
			new XSZlec { okresO = OkresTestu, syZlec = "TZ2", sySlow = "XZL", naZlec = "Bez wykonawców", IsDonor = false, OpenedDay = new DateTime(2026, 2, 1) }.Dopisz();
			new XSZlecWyk { okresO = OkresTestu, syStan = "TS1", syZlec = "TZ1", OpenedDay = new DateTime(2026, 2, 2) }.Dopisz();
			new XStruSymb(OkresTestu, CntrlXStruSymb.TablicaXSZlec, "SyZlec", "Symbol zlecenia", 9, 2, "rok i numer", "TESTER", DateTime.Now).Dopisz();
			new XStruSymbCzl { okresO = OkresTestu, tablica = "XSZlec", kolumna = "SyZlec", nrCzl = 1, dlCzl = 4, funkcja = "ROK", znakRozdz = '/', obrazCzl = 'N', defKontr = false }.Dopisz();
			new XStruSymbCzl { okresO = OkresTestu, tablica = "XSZlec", kolumna = "SyZlec", nrCzl = 2, dlCzl = 4, funkcja = "MANUAL", znakRozdz = ' ', obrazCzl = 'N', defKontr = false }.Dopisz();
		}

		void Sql(string sql) { baza.PolBezW(sql, OkresTestu, DbType.Int16, 2); }

		static void UstawOkres()
		{
			XOkresy okres = new XOkresy();
			okres.okresO = OkresTestu;
			CntrlXOkresy.UstawOkresUzytkownika(okres);
		}

		void Usun()
		{
			foreach (string t in Tabele) Sql("delete from " + t + " where OkresO=@0");
		}

		public void Dispose()
		{
			Usun();
			CntrlXOkresy.UstawOkresUzytkownika(poprzedni);
		}

		List<string> Uruchom<T>(Type klasa, string nazwaSiatki, params string[] kolumny) where T : Form
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, klasa.Assembly);
			menu.Inicjuj();
			UstawOkres();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == klasa);
			List<string> wiersze = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				T okno = Application.OpenForms.OfType<T>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				DataGridView siatka = okno.Controls.OfType<DataGridView>().First(s => nazwaSiatki == null ? s.Name != "dgCzlony" : s.Name == nazwaSiatki);
				foreach (DataGridViewRow r in siatka.Rows)
					wiersze.Add(string.Join("/", kolumny.Select(k => Convert.ToString(r.Cells[k].Value))));
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }
			return wiersze;
		}

		[Fact]
		public void ZadanieZMenuPokazujeZleceniaZeZleceniodawca()
		{
			Assert.Equal(new[] { "TZ1/Zlecenie testowe/Stanowisko testowe", "TZ2/Bez wykonawców/" },
				Uruchom<FrmXSZlec>(typeof(CntrlXSZlec), null, "SyZlec", "NaZlec", "NazwaZleceniodawcy").OrderBy(w => w).ToArray());
		}

		[Fact]
		public void ZadanieZMenuPokazujeWykonawcowZlecen()
		{
			Assert.Equal(new[] { "TZ1/Zlecenie testowe/TS1/Stanowisko testowe" },
				Uruchom<FrmXSZlecWyk>(typeof(CntrlXSZlecWyk), null, "SyZlec", "NaZlec", "SyStan", "NaStan").ToArray());
		}

		[Fact]
		public void ZadanieZMenuPokazujeCzlonyStrukturySymbolu()
		{
			Assert.Equal(new[] { "1/4/ROK", "2/4/MANUAL" }, Uruchom<FrmXStruSymb>(typeof(CntrlXStruSymb), "dgCzlony", "NrCzl", "DlCzl", "Funkcja").ToArray());
		}

		[Fact]
		public void ZamkniecieZleceniaIPoprawnoscStruktury()
		{
			CntrlXSZlec zlecenia = CntrlXSZlec.DajUchwyt(upr);
			Assert.False(zlecenia.CzyMoznaZamknacZlecenie(XSZlec.DajObiekt(OkresTestu, "TZ1")));
			Assert.False(zlecenia.CzyMoznaZamknacZlecenie(XSZlec.DajObiekt(OkresTestu, "TZ2")));
			Sql("update XSZlecWyk set DzZam='2026-03-01' where OkresO=@0");
			Assert.True(zlecenia.CzyMoznaZamknacZlecenie(XSZlec.DajObiekt(OkresTestu, "TZ1")));

			CntrlXStruSymb struktury = CntrlXStruSymb.DajUchwyt(upr);
			DSXStruSymbCzl czlony = new DSXStruSymbCzl();
			struktury.DajCzlonyDlaSymbolu(XStruSymb.DajObiekt(OkresTestu, "XSZlec", "SyZlec"), czlony);
			Assert.True(struktury.CzyDanePoprawne(9, 2, czlony));
			Assert.False(struktury.CzyDanePoprawne(10, 2, czlony));
			Assert.False(struktury.CzyDanePoprawne(9, 3, czlony));
		}
	}
}
