// Testy zadań "TECHNICZNE" części 003 (Infra.KP.Techniczne.CntrlTechniczne): menu programu znajduje
// zadania i uruchamia GCCollect przy prawie XX-ADMIN-GC (bez niego - brak uprawnień), raport
// operacji dla osób czyta zapisy tabel KP z operatorem i czasem operacji (wiersze własne testu,
// numery ewidencyjne 900301-900303, usuwane na końcu). Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Techniczne;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Tests reach the technical tasks in two ways: through MenuProgramu, built over the
	/// CntrlTechniczne assembly with a permission set from Prawa, and directly through the static
	/// helpers of FrmRaportOperacjiDlaOsob. Usun runs both before and after each test, so rows left
	/// by an interrupted run never reach the report or the grid. Tests that open a window start a
	/// Windows Forms timer before Wywolaj and drive the window from its Tick handler. After 30
	/// empty ticks the handler closes every open form, so the test fails on its assertion instead
	/// of hanging.
	/// </summary>
	[Collection("Czesc003")]
	public class TechniczneTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		/// <summary>
		/// Builds permissions from a Permission/Given table with one row per module name, each
		/// marked "T". Prawa("XX") gives the single row ("XX", "T"); with no arguments the table
		/// has no rows.
		/// </summary>
		static Uprawnienia Prawa(params string[] moduly)
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			foreach (string m in moduly) t.Rows.Add(m, "T");
			return new Uprawnienia(t, "Operator", "TECHN", "INFRA", null);
		}

		/// <summary>
		/// Both tables are cleared for the whole number range 900301-900303, because the report
		/// test writes rows for all three numbers into KPKUPiC and into KPAbsenc.
		/// </summary>
		void Usun()
		{
			baza.PolBezW("delete from KPKUPiC where NrEwid between 900301 and 900303");
			baza.PolBezW("delete from KPAbsenc where NrEwid between 900301 and 900303");
		}

		/// <summary>
		/// xUnit creates a new instance for each test, so the constructor and Dispose put a cleanup
		/// before and after every test method.
		/// </summary>
		public TechniczneTesty() { Usun(); }
		public void Dispose() { Usun(); }

		[Fact]
		public void MenuZnajdujeZadaniaTechniczneIUruchamiaGCCollectZPrawem()
		{
			// Permission "XX" is the one GCCollect accepts; the menu finds its entries by scanning
			// the assembly that defines CntrlTechniczne.
			MenuProgramu menu = new MenuProgramu(baza, Prawa("XX"), typeof(CntrlTechniczne).Assembly);
			var pozycje = menu.DajPozycje().Where(p => p.Klasa == typeof(CntrlTechniczne)).ToList();
			// Both name lists are sorted before comparing, so the order of DajPozycje does not
			// matter; CntrlTechniczne must contribute exactly these three entries.
			Assert.Equal(new[] { "KPRaportOperacjiWykonanychDlaOsob", "GCCollect", "TestGrid" }.OrderBy(x => x),
				pozycje.Select(p => p.Metoda.Name).OrderBy(x => x));

			var gc = pozycje.Single(p => p.Metoda.Name == "GCCollect");
			Assert.Equal("TECHNICZNE - GC", gc.Opis);
			// With "XX" the call must complete without an exception; nothing else is checked about
			// the collection itself.
			menu.Wywolaj(gc, null);

			// Permission "KP" alone is not enough: calling GCCollect throws
			// BrakUprawnienException, and CzyDozwolona reports the operations report as not
			// allowed either.
			MenuProgramu bezPrawa = new MenuProgramu(baza, Prawa("KP"), typeof(CntrlTechniczne).Assembly);
			Assert.Throws<BrakUprawnienException>(() => bezPrawa.Wywolaj(gc, null));
			Assert.False(bezPrawa.CzyDozwolona(pozycje.Single(p => p.Metoda.Name == "KPRaportOperacjiWykonanychDlaOsob")));
		}

		/// <summary>
		/// Inserts a KPKUPiC row that carries an operator and an operation time. Each query
		/// parameter is passed as a value, DbType, size triple, and each string's size is its own
		/// length.
		/// </summary>
		void Umowa(int nrEwid, string nrUmowy, string oper, DateTime kiedy)
		{
			baza.PolBezW("insert into KPKUPiC(TypUmowy, NrEwid, NrUmowy, PodstDodat, DataUmowyOd, Oper, DataCzas) values ('1', @0, @1, 'P', @2, @3, @4)",
				nrEwid, DbType.Int32, 4, nrUmowy, DbType.AnsiString, nrUmowy.Length, new DateTime(2020, 1, 1), DbType.DateTime, 8,
				oper, DbType.AnsiString, oper.Length, kiedy, DbType.DateTime, 8);
		}

		[Fact]
		public void RaportOperacjiPokazujeOperacjeWybranychOsobWOkresie()
		{
			// Period 1-31 March 2026: the 23:30 row on 31 March must be in and the midnight row on
			// 1 April must be out, so the end date covers the whole last day.
			Umowa(900301, "1", "ANNA", new DateTime(2026, 3, 10, 12, 0, 0));
			Umowa(900301, "2", "JAN", new DateTime(2026, 3, 31, 23, 30, 0));
			Umowa(900301, "3", "JAN", new DateTime(2026, 4, 1, 0, 0, 0));
			Umowa(900302, "1", "EWA", new DateTime(2026, 3, 15));
			Umowa(900303, "1", "OLA", new DateTime(2026, 3, 15));
			baza.PolBezW("insert into KPAbsenc(TypUmowy, NrEwid, NrAbsencji, Oper, DataCzas) values ('1', 900302, 1, 'EWA', @0)",
				new DateTime(2026, 3, 20), DbType.DateTime, 8);

			// Only 900301 and 900302 are asked for, so the 900303 row inserted on 15 March is
			// excluded even though its date falls inside the period.
			DataTable dt = FrmRaportOperacjiDlaOsob.DajOperacje(baza, new[] { 900301, 900302 }, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31));

			// Rows come out newest first across both tables: JAN 31.03, the EWA absence 20.03, the
			// EWA contract 15.03, ANNA 10.03.
			Assert.Equal(new[] { "JAN", "EWA", "EWA", "ANNA" }, dt.Rows.Cast<DataRow>().Select(r => (string)r["Oper"]));
			Assert.Equal(new[] { "Umowy", "Absencje", "Umowy", "Umowy" }, dt.Rows.Cast<DataRow>().Select(r => (string)r["Tabela"]));
			Assert.DoesNotContain(dt.Rows.Cast<DataRow>(), r => (int)r["NrEwid"] == 900303);
		}

		[Fact]
		public void RaportOperacjiZMenuPokazujePodpisyKolumn()
		{
			// This row for 900302 is the one the form is expected to find after the number is
			// typed and Pokaż is clicked.
			Umowa(900302, "8", "EWA", DateTime.Now);
			Uprawnienia prawa = Prawa("HR");
			prawa.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, prawa, typeof(CntrlTechniczne).Assembly);
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlTechniczne) && p.Metoda.Name == "KPRaportOperacjiWykonanychDlaOsob");
			string[] podpisy = null;
			int tykniecia = 0;
			// At 300 ms a tick, the 30-tick limit gives the window roughly nine seconds to appear.
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				Form okno = Application.OpenForms.OfType<FrmRaportOperacjiDlaOsob>().FirstOrDefault();
				if (okno == null)
				{
					// The open forms are copied to an array first, because closing a form changes
					// Application.OpenForms while it is being enumerated.
					if (++tykniecia > 30) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); }
					return;
				}
				zegar.Stop();
				// Types the person number into the form's single TextBox and clicks Pokaż, the
				// same way a user would.
				okno.Controls.OfType<TextBox>().Single().Text = "900302";
				okno.Controls.OfType<Button>().Single(b => b.Text == "Pokaż").PerformClick();
				InfraFlexGrid grid = okno.Controls.OfType<InfraFlexGrid>().Single();
				// Reads captions only from the first non-fixed column onward: with Fixed = 1 and
				// Count = 5 this reads columns 1-4, which gives the four expected captions.
				podpisy = Enumerable.Range(grid.Cols.Fixed, grid.Cols.Count - grid.Cols.Fixed).Select(c => grid.Cols[c].Caption).ToArray();
				okno.Close();
			};
			zegar.Start();
			menu.Wywolaj(poz, null);
			zegar.Dispose();
			Assert.Equal(new[] { "Tabela", "Nr ewid.", "Operator", "Data operacji" }, podpisy);
		}

		[Fact]
		public void NumeryOsobZTekstu()
		{
			int[] n;
			Assert.True(FrmRaportOperacjiDlaOsob.SprobujOdczytacNumery("12, 7;12", out n));
			Assert.Equal(new[] { 12, 7 }, n);
			Assert.False(FrmRaportOperacjiDlaOsob.SprobujOdczytacNumery("12, x", out n));
			Assert.False(FrmRaportOperacjiDlaOsob.SprobujOdczytacNumery("  ", out n));
		}

		[Fact]
		public void TestGridZMenuPokazujeUmowy()
		{
			Umowa(900303, "7", "OLA", new DateTime(2026, 3, 15));
			// Klasy [InitDb] ustawia się tu wprost (Inicjuj ustawiłby bazę wszystkim klasom, także
			// używanym równolegle przez testy innych części).
			KPKUPiC.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, Prawa("XX"), typeof(CntrlTechniczne).Assembly);
			var test = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlTechniczne) && p.Metoda.Name == "TestGrid");
			// -1 tells "window never appeared" apart from "window showed zero rows for 900303".
			int wierszeTestu = -1, tykniecia = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				Form okno = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is FrmTestGrid);
				if (okno == null)
				{
					// Okno nie pojawiło się (np. komunikat błędu): zamknięcie wszystkiego zamiast zawieszenia testu.
					if (++tykniecia > 30) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); }
					return;
				}
				zegar.Stop();
				InfraFlexGrid grid = okno.Controls.OfType<InfraFlexGrid>().Single();
				DataTable dt = (DataTable)grid.DataSource;
				// Exactly one row for 900303 proves the grid is filled with live KPKUPiC data,
				// including the row inserted just above.
				wierszeTestu = dt.Rows.Cast<DataRow>().Count(r => Convert.ToInt32(r["NrEwid"]) == 900303);
				okno.Close();
			};
			zegar.Start();
			menu.Wywolaj(test, null);
			zegar.Dispose();
			Assert.Equal(1, wierszeTestu);
		}
	}
}
