// Testy zadań menu harmonogramów czasu pracy części 003 (CntrlMenu, KPEKP_HARCZP): każde zadanie uruchomione z menu programu otwiera swoje
// pierwsze okno (warunki akcji grupowej otwarcia / zamknięcia miesiąca, warunki wydruku bilansu czasu pracy, parametry
// wydruku planu urlopów, warunki szczególne na podstawie stanowiska, wybór osób testu lekkiego kontekstu) z tytułem zadania; test zamyka je (rezygnacja
// kończy zadanie bez komunikatu). Okna potrzebują ekranu (Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP.Widok;
using Infra.KP.Kadry.KPEKP_HARCZP.Widok;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class HarmonogramyMenuTesty
	{
		readonly Infra.Bazy.DostepBd baza = Baza.Dostep();

		Uprawnienia Prawa()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			t.Rows.Add("HR", "T");
			Uprawnienia u = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			u.SetBaza(baza);
			return u;
		}

		/// <summary>Uruchamia zadanie CntrlMenu z menu; zwraca tytuł pierwszego nowego okna typu T (zamkniętego przez test).</summary>
		string Uruchom<T>(string metoda) where T : Form
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa(), typeof(CntrlMenu).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlMenu) && p.Metoda.Name == metoda);
			HashSet<Form> obce = new HashSet<Form>(Application.OpenForms.OfType<T>());
			string tytul = null;
			Timer zegar = new Timer { Interval = 100 };
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				T okno = Application.OpenForms.OfType<T>().FirstOrDefault(o => !obce.Contains(o) && o.Visible);
				if (okno != null) { tytul = okno.Text; zegar.Stop(); okno.Close(); }
				else if (++tykniecia > 100) zegar.Stop();
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			return tytul;
		}

		[Fact]
		public void OtwarcieZamkniecieMiesiacaZaczynaOdWyboruOsob()
		{
			Assert.Equal("Wybór osób do otwarcia / zamknięcia harmonogramów", Uruchom<FrmWarunkiAkcjiGrupowej>("KPEKP_HARCZP_OtwZamk_Mc"));
		}

		[Fact]
		public void WydrukBilansuCzasuPracyPokazujeWarunki()
		{
			Assert.Equal("Wydruk bilansu czasu pracy w godzinach", Uruchom<FrmWydrukBilansu>("HR_WYDRUKI_CZB"));
		}

		[Fact]
		public void WydrukPlanuUrlopowPytaOOkres()
		{
			Assert.NotNull(Uruchom<FrmPlanUrlopuWieluParametry>("KPEKP_PlanUrlopu_ALL_Druk"));
		}

		[Fact]
		public void WarunkiSzczegolneZbiorowePokazujaOkno()
		{
			Assert.NotNull(Uruchom<FrmKPKOPWarunkiSzczegolneZbiorowe>("KPKOP_WarunkiSzczegolne_Zbiorowe_Start"));
		}

		[Fact]
		public void TestLekkiegoKontekstuPokazujeWyborOsob()
		{
			Assert.NotNull(Uruchom<Infra.KP.Wspolne.Widok.FrmWyborOsobTest>("TestKontekst"));
		}
	}
}
