// Test zadania "Saper - Słownik gmin" (Infra.XInfra.CntrlXSlGmin.PokazSlownik): start programu
// (MenuProgramu) uruchamia zadanie, okno FrmXSlGmin pokazuje gminy z bazy wraz z nazwą powiatu;
// oraz podział administracyjny, na którym stoją słowniki: miejscowość -> gmina -> powiat ->
// województwo (XSlMiast.DajDaneMiejscowosci) i klucz nazwy miejscowości. Test dopisuje własne
// województwo, powiat, gminę i miejscowość (numery losowe) i usuwa je na końcu. Okno potrzebuje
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
	/// <summary>
	/// Builds a small administrative chain with random keys — voivodeship, county, municipality and
	/// one city — and checks it both from the municipality window and from the XSlMiast lookups.
	/// The rows are inserted parent first and deleted child first, both before the inserts and in
	/// Dispose. The second test also works out name keys from fixed strings.
	/// </summary>
	[Collection("Okna")]
	public class SlownikGminTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		readonly string syWoj;
		readonly int lpPow;
		readonly int lpGmina;
		readonly int nrMiasta;
		readonly string gmina;

		public SlownikGminTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			XSlWoj.SetBaza(baza);
			XSlPow.SetBaza(baza);
			XSlGmin.SetBaza(baza);
			XSlGmin.SetUprawnienia(upr);
			XSlMiast.SetBaza(baza);

			Random los = new Random();
			// Q plus one letter gives only 26 symbols. The numbers are drawn from 20000 to 24999.
			syWoj = "Q" + (char)('A' + los.Next(26));
			lpPow = 20000 + los.Next(5000);
			lpGmina = 20000 + los.Next(5000);
			nrMiasta = 20000 + los.Next(5000);
			gmina = "Gmina Próbna " + syWoj;
			// Runs before the inserts because random keys can repeat between runs.
			Usun();
			new XSlWoj("WOJEWÓDZTWO " + syWoj, "", syWoj, "99", "TESTER", DateTime.Now).Dopisz();
			new XSlPow("Powiat Próbny", syWoj, lpPow, "", "9901", "TESTER", DateTime.Now).Dopisz();
			new XSlGmin(gmina, "", lpGmina, lpPow, "9901011", "TESTER", DateTime.Now).Dopisz();
			// The city links to the municipality by lpGmina and carries syWoj and country PL.
			new XSlMiast(nrMiasta, "Bielsko-Biała Dolna", lpGmina, XSlMiast.ObliczNazwaKlucz("Bielsko-Biała Dolna"), "PL", "", syWoj, 'M', "TESTER", DateTime.Now).Dopisz();
		}

		void Usun()
		{
			// Also deletes by name key, so no other city has this key and the key lookup in the
			// test can only find this one.
			baza.PolBezW("delete from XSlMiast where NrMiasta=@0 or NazwaKlucz='BIELSKOBIALADOLNA'", nrMiasta, DbType.Int16, 2);
			baza.PolBezW("delete from XSlGmin where LpGmina=@0", lpGmina, DbType.Int16, 2);
			baza.PolBezW("delete from XSlPow where LpPow=@0", lpPow, DbType.Int16, 2);
			baza.PolBezW("delete from XSlWoj where SyWoj=@0", syWoj, DbType.AnsiString, syWoj.Length);
		}

		public void Dispose() { Usun(); }

		[Fact]
		public void ZadanieZMenuPokazujeGminyZPowiatem()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXSlGmin).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXSlGmin) && p.Opis == "Saper - Słownik gmin");

			List<string> wiersze = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXSlGmin okno = Application.OpenForms.OfType<FrmXSlGmin>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
				foreach (DataGridViewRow r in siatka.Rows)
					wiersze.Add(r.Cells["LpGmina"].Value + "/" + r.Cells["NGmina"].Value + "/" + r.Cells["NPowiat"].Value);
				okno.Close();
			};
			zegar.Start();
			menu.Wywolaj(pozycja, null);
			zegar.Dispose();

			// NPowiat shows the county name, reached through the municipality's lpPow.
			Assert.Contains(lpGmina + "/" + gmina + "/Powiat Próbny", wiersze);
		}

		[Fact]
		public void MiejscowoscZnanaZKluczaNazwyIZPodzialuAdministracyjnego()
		{
			// Worked key: the hyphen and the double space are dropped, ł is folded to L and the
			// result is upper case. Likewise Żółć gives ZOLC.
			Assert.Equal("BIELSKOBIALADOLNA", XSlMiast.ObliczNazwaKlucz("Bielsko-Biała  Dolna"));
			Assert.Equal("ZOLC", XSlMiast.ObliczNazwaKlucz("Żółć"));

			// Lower case, with space and hyphen swapped, still matches, because the lookup
			// compares keys.
			Assert.Equal(nrMiasta, XSlMiast.SzukajNMiastaPLpoKluczu("bielsko biała-dolna"));
			Assert.True(XSlMiast.CzyIstniejeNazwaWGminie("Bielsko-Biała Dolna", lpGmina));
			Assert.Equal(nrMiasta, XSlMiast.DajObiekt(lpGmina, "Bielsko-Biała Dolna").nrMiasta);

			// Walks from the city to its municipality, county and voivodeship.
			DaneMiejscowosci dane = XSlMiast.DajDaneMiejscowosci(nrMiasta);
			Assert.Equal("Bielsko-Biała Dolna", dane.NazwaMiasta);
			Assert.Equal(gmina, dane.Gmina);
			Assert.Equal("Powiat Próbny", dane.Powiat);
			Assert.Equal("WOJEWÓDZTWO " + syWoj, dane.Wojewodztwo);

			Assert.Equal(lpPow, XSlPow.DajObiekt(syWoj, "Powiat Próbny").lpPow);
			Assert.Equal(syWoj, XSlWoj.DajObiektNazwa("WOJEWÓDZTWO " + syWoj).syWoj);
		}
	}
}
