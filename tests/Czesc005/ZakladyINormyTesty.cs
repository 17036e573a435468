// Testy zadań "Słownik zakładów" (Infra.XInfra.CntrlXZaklady.PokazSlownik) i "Normy materiałowe zleceń
// produkcyjnych" (CntrlXSZlecMat.PokazSlownik): start programu (MenuProgramu) uruchamia zadanie, a okno
// pokazuje z bazy zakłady (XZaklady) albo normy (XSZlecMat z nazwą zlecenia XSZlec i materiału EMKAIM)
// bieżącego okresu firmy, a innego okresu nie. Test używa własnych okresów i danych, usuwa je na końcu.
// Okna potrzebują ekranu (DISPLAY, Xvfb).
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
	public class ZakladyINormyTesty : IDisposable
	{
		const int OkresTestu = 9761;
		const int OkresInny = 9762;
		readonly DostepBd baza;
		readonly MenuProgramu menu;

		public ZakladyINormyTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			menu = new MenuProgramu(baza, new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null), typeof(CntrlXZaklady).Assembly);
			menu.Inicjuj();
			Usun();
			foreach (int okres in new[] { OkresTestu, OkresInny })
			{
				Sql("insert into XZaklady (OkresO, SySlow, SyZak, NaZak) values (@0, @1, @2, @3)", okres, "XSZ", "TZ" + okres % 10, "Zakład " + okres % 10);
				Sql("insert into XSZlec (OkresO, SyZlec, NaZlec) values (@0, @1, @2)", okres, "TZL" + okres % 10, "Zlecenie " + okres % 10);
				Sql("insert into EMKAIM (OkresO, SyMat, NaMat) values (@0, @1, @2)", okres, "TM" + okres % 10, "Materiał " + okres % 10);
				Sql("insert into XSZlecMat (OkresO, SyZlec, SyMat, NormaIlo, NormaWar) values (@0, @1, @2, 2, 10)", okres, "TZL" + okres % 10, "TM" + okres % 10);
			}
		}

		void Sql(string polecenie, int okres, params string[] teksty)
		{
			List<object> p = new List<object> { okres, DbType.Int16, 2 };
			foreach (string t in teksty) { p.Add(t); p.Add(DbType.AnsiString); p.Add(t.Length); }
			baza.PolBezW(polecenie, p.ToArray());
		}

		void Usun()
		{
			foreach (string t in new[] { "XZaklady", "XSZlecMat", "XSZlec", "EMKAIM" })
				baza.PolBezW("delete from " + t + " where OkresO in (@0, @1)", OkresTestu, DbType.Int16, 2, OkresInny, DbType.Int16, 2);
		}

		public void Dispose() { Usun(); }

		/// <summary>Uruchamia pozycję menu w okresie testu i czyta podane kolumny siatki okna typu T.</summary>
		List<string> Uruchom<T>(Type klasa, string opis, params string[] kolumny) where T : Form
		{
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == klasa && p.Opis == opis);
			XOkresy poprzedni = CntrlXOkresy.okresFirmy;
			XOkresy okres = new XOkresy();
			okres.okresO = OkresTestu;
			CntrlXOkresy.UstawOkresUzytkownika(okres);
			List<string> wiersze = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				T okno = Application.OpenForms.OfType<T>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				DataGridView siatka = okno.Controls.OfType<DataGridView>().First();
				foreach (DataGridViewRow r in siatka.Rows)
					wiersze.Add(string.Join("/", kolumny.Select(k => Convert.ToString(r.Cells[k].Value)).ToArray()));
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); CntrlXOkresy.UstawOkresUzytkownika(poprzedni); }
			return wiersze;
		}

		[Fact]
		public void SlownikZakladowPokazujeZakladyOkresu()
		{
			Assert.Equal(new[] { "TZ1/Zakład 1" }, Uruchom<FrmXZaklady>(typeof(CntrlXZaklady), "Słownik zakładów", "SyZak", "NaZak").ToArray());
		}

		[Fact]
		public void NormyMaterialowePokazujaNormyOkresuZNazwami()
		{
			Assert.Equal(new[] { "TZL1/Zlecenie 1/TM1/Materiał 1" },
				Uruchom<FrmXSZlecMat>(typeof(CntrlXSZlecMat), "Normy materiałowe zleceń produkcyjnych", "SyZlec", "NaZlec", "SyMat", "NaMat").ToArray());
		}
	}
}
