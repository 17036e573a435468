// Testy zadań słownika nagłówków obiektów ewidencyjnych (Infra.XInfra.CntrlXNagObEw): start programu
// (MenuProgramu) uruchamia "Pokaż słownik nagłówków obiektów ewidencyjnych" - okno FrmXNagObEw pokazuje
// nagłówki z bazy (XNagObEw) i cechy wskazanego (XNagObEwDetails z CntrlXNagObEw.DajDane); kreator list
// osobowych pokazuje tylko nagłówki kategorii O. Test dopisuje własne nagłówki i usuwa je na końcu.
// Okno potrzebuje ekranu (DISPLAY, Xvfb).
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
	public class SlownikNaglowkowTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;

		public SlownikNaglowkowTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			XNagObEw.SetBaza(baza);
			XNagObEw.SetUprawnienia(upr);
			Usun();
			Nowy("TNO1", 'O', "Lista osób próbna").Dodaj();
			Nowy("TNI1", 'I', "Inny słownik próbny").Dodaj();
		}

		static XNagObEw Nowy(string sy, char kat, string nazwa)
		{
			return new XNagObEw(sy, kat, 'N', 99, nazwa, "", "", 'N', 6, 4, false, "", "1", "9999", true, false, "XKOP", "", false, "TESTER", DateTime.Now, "", "TESTER", DateTime.Now, ' ', false);
		}

		void Usun() { baza.PolBezW("delete from XNagObEw where SySlow like @0", "TN%", DbType.String, 3); }

		public void Dispose() { Usun(); }

		/// <summary>Uruchamia pozycję menu i czyta okno nagłówków: symbole testowe i cechy pierwszego z nich.</summary>
		List<string> Uruchom(string opis)
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXNagObEw).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXNagObEw) && p.Opis == opis);
			List<string> wynik = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXNagObEw okno = Application.OpenForms.OfType<FrmXNagObEw>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				DataGridView[] siatki = okno.Controls.OfType<DataGridView>().ToArray();
				foreach (DataGridViewRow r in siatki[0].Rows)
				{
					string sy = Convert.ToString(r.Cells["SySlow"].Value);
					if (!sy.StartsWith("TN")) continue;
					wynik.Add(sy);
					if (sy == "TNO1")
					{
						siatki[0].CurrentCell = r.Cells[0];
						foreach (DataGridViewRow d in siatki[1].Rows)
							if (Convert.ToString(d.Cells["Kolumna"].Value) == "Zakres do") wynik.Add("Zakres do=" + d.Cells["Wartosc"].Value);
					}
				}
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }
			return wynik;
		}

		[Fact]
		public void SlownikZMenuPokazujeNaglowkiICechy()
		{
			Assert.Equal(new[] { "TNI1", "TNO1", "Zakres do=9999" }, Uruchom("Pokaż słownik nagłówków obiektów ewidencyjnych").OrderBy(s => s).ToArray());
		}

		[Fact]
		public void KreatorListOsobowychPokazujeTylkoKategorieO()
		{
			Assert.Equal(new[] { "TNO1", "Zakres do=9999" }, Uruchom("Kreator list osobowych").OrderBy(s => s).ToArray());
		}
	}
}
