// Test zadania "Słownik grup zleceń produkcyjnych" (Infra.XInfra.ProductionOrderGroupController.
// PokazSlownik): start programu (MenuProgramu) uruchamia zadanie, okno ProductionGroupForm pokazuje
// grupy zleceń bieżącego okresu firmy z bazy (tabela XSZlecGrupy), a grup innego okresu nie; oraz
// dopisanie, zmiana i usunięcie grupy przez kontroler. Test używa własnego okresu (numer spoza
// zwykłych) i własnych grup, usuwa je na końcu. Okno potrzebuje ekranu (DISPLAY, Xvfb).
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
	/// Checks production order groups per period, both through the menu window and through the
	/// controller. Two groups are stored in period 9731 and one in 9732, so the window must show
	/// exactly the two from the user's period. Usun deletes whole periods, which also removes any
	/// group a test adds itself. Each test's data is rebuilt by the constructor.
	/// </summary>
	[Collection("Okna")]
	public class SlownikGrupZlecenTesty : IDisposable
	{
		const int OkresTestu = 9731;
		const int OkresInny = 9732;
		readonly DostepBd baza;
		readonly Uprawnienia upr;

		public SlownikGrupZlecenTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			ProductionOrderGroup.SetBaza(baza);
			ProductionOrderGroup.SetUprawnienia(upr);
			Usun();
			// TGZ3, in the other period, is the row the window must leave out.
			Dopisz(OkresTestu, "TGZ1", "Grupa próbna pierwsza");
			Dopisz(OkresTestu, "TGZ2", "Grupa próbna druga");
			Dopisz(OkresInny, "TGZ3", "Grupa innego okresu");
		}

		void Dopisz(int okresO, string sy, string na)
		{
			ProductionOrderGroup g = new ProductionOrderGroup(okresO, sy, na, "opis " + sy, true, "", "TESTER", DateTime.Now);
			g.Dopisz();
		}

		void Usun()
		{
			baza.PolBezW("delete from XSZlecGrupy where OkresO in (@0, @1)", OkresTestu, DbType.Int16, 2, OkresInny, DbType.Int16, 2);
		}

		public void Dispose() { Usun(); }

		[Fact]
		public void ZadanieZMenuPokazujeGrupyOkresu()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(ProductionOrderGroupController).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(ProductionOrderGroupController) && p.Opis == "Słownik grup zleceń produkcyjnych");
			// Set after Inicjuj and restored in the finally, so a failing call does not leave
			// later tests in period 9731.
			XOkresy poprzedni = CntrlXOkresy.okresFirmy;
			XOkresy okres = new XOkresy();
			okres.okresO = OkresTestu;
			CntrlXOkresy.UstawOkresUzytkownika(okres);

			List<string> wiersze = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				ProductionGroupForm okno = Application.OpenForms.OfType<ProductionGroupForm>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
				foreach (DataGridViewRow r in siatka.Rows)
					wiersze.Add(r.Cells["SyGrZlec"].Value + "/" + r.Cells["NaGrZlec"].Value);
				okno.Close();
			};
			zegar.Start();
			try
			{
				menu.Wywolaj(pozycja, null);
			}
			finally
			{
				zegar.Dispose();
				CntrlXOkresy.UstawOkresUzytkownika(poprzedni);
			}

			// The rows are sorted before comparing because the test does not fix the grid order.
			// An exact match also shows that TGZ3 is absent.
			Assert.Equal(new[] { "TGZ1/Grupa próbna pierwsza", "TGZ2/Grupa próbna druga" }, wiersze.OrderBy(w => w).ToArray());
		}

		[Fact]
		public void KontrolerDopisujeZmieniaIUsuwaGrupe()
		{
			ProductionOrderGroupController cntrl = ProductionOrderGroupController.GetInstance(upr);
			ProductionOrderGroup g = new ProductionOrderGroup(OkresTestu, "TGZ9", "Nowa grupa", "", true, "", "TESTER", DateTime.Now);
			// The controller's add, update and delete are called directly, with no window.
			cntrl.DodajInt(g);
			Assert.Equal("Nowa grupa", cntrl.GetObject(OkresTestu, "TGZ9").naGrZlec);

			g.naGrZlec = "Zmieniona grupa";
			g.aktywna = false;
			cntrl.UpdateInternal(g);
			ProductionOrderGroup odczytana = cntrl.GetObject(OkresTestu, "TGZ9");
			Assert.Equal("Zmieniona grupa", odczytana.naGrZlec);
			Assert.False(odczytana.aktywna.Value);
			// The operator stays TESTER after the update.
			Assert.Equal("TESTER", odczytana.oper);

			// GetData fills the dataset with the period's groups: the two from the constructor
			// plus TGZ9.
			ProductionOrderGroupDataSet ds = cntrl.GetData(new ProductionOrderGroupDataSet(), OkresTestu);
			Assert.Equal(new[] { "TGZ1", "TGZ2", "TGZ9" }, ds.XSZlecGrupy.Select(r => r.SyGrZlec).OrderBy(s => s).ToArray());

			// If an assert fails before this point, Dispose still removes TGZ9, since it deletes
			// by period.
			cntrl.Usun(odczytana);
			// Once the row is gone, GetObject gives null.
			Assert.Null(cntrl.GetObject(OkresTestu, "TGZ9"));
		}
	}
}
