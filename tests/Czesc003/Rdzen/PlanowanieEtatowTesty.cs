// Test zadania "Planowanie zatrudnienia - NKP" części 003 (Infra.KP.StrukturyOrganizacyjne.CntrlKPPlanowanieEtatow):
// menu otwiera wybór modeli struktury kadr z segmentem stanowisk, "Planowanie" pokazuje węzły modelu (suma, węzeł,
// pod nim stanowisko) z planem etatów, a plan wpisany przy stanowisku zapisuje się w definicji modelu. Wiersze
// własne testu: model 9191 okresu firmy. Okna potrzebują ekranu (Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.StrukturyOrganizacyjne;
using Infra.Start;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class PlanowanieEtatowTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly MenuProgramu menu;
		readonly int okresO;

		/// <summary>
		/// Deletes model 9191 from all four model tables. It runs before seeding and again in
		/// Dispose.
		/// </summary>
		void Usun()
		{
			foreach (string t in new[] { "XSOWykaz", "XSOUser", "XSOModel", "XSODef" })
				baza.PolBezW("delete from " + t + " where NrDef=9191");
		}

		public PlanowanieEtatowTesty()
		{
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("HR", "T");
			Uprawnienia upr = new Uprawnienia(prawa, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			menu = new MenuProgramu(baza, upr, typeof(CntrlKPPlanowanieEtatow).Assembly);
			menu.Inicjuj();
			// The model rows are inserted under the firm's current period, bound below as
			// parameter @0.
			okresO = CntrlXOkresy.okresFirmy.okresO;
			Usun();
			object[] o = { okresO, DbType.Int32, 4 };
			baza.PolBezW("insert into XSOWykaz (NrDef, OkresO, SymbolModZal, NzDefSO, Status) values (9191, @0, 'NKP', 'Model T9', 'R')", o);
			baza.PolBezW("insert into XSOUser (OkresO, NrDef, TypModulUser, SymbolModulu) values (@0, 9191, '0', 'NKP')", o);
			// Segment 1 uses dictionary XSK (cells) and segment 2 uses XSS (positions).
			baza.PolBezW("insert into XSOModel (NrDef, OkresO, NrSegm, SySlowSegm) values (9191, @0, 1, 'XSK'), (9191, @0, 2, 'XSS')", o);
			// Node 1 is cell T9K at the top level (no parent segment). Node 2 is position T9S
			// under segment 1 with a plan of 3.5. The planning grid is expected to show a total
			// row plus these two nodes, giving 3 rows.
			baza.PolBezW("insert into XSODef (OkresO, NrDef, LpPoz, NrSegmPop, SySlowSegm, KodElem, LpPrez, IloscEtatow) values "
				+ "(@0, 9191, 1, null, 'XSK', 'T9K', 1, 0), (@0, 9191, 2, 1, 'XSS', 'T9S', 2, 3.5)", o);
		}

		public void Dispose() { Usun(); }

		[Fact]
		public void PlanEtatowWpisanyPrzyStanowiskuZapisujeSieWModelu()
		{
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPPlanowanieEtatow));
			Assert.Equal("Planowanie zatrudnienia - NKP", poz.Opis);

			bool modelNaLiscie = false;
			string[] wezly = null, naglowki = null, naglowkiPlanu = null;
			bool wezlyCale = false;
			decimal[] planPrzed = null;
			// Step counter. 0 means waiting for the model-choice window. 1 means planning was
			// requested from it. 2 means the plan has been saved and its window closed.
			int krok = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				Form plan = Application.OpenForms.OfType<FrmKPPlanowanieEtatow>().FirstOrDefault();
				Form wybor = Application.OpenForms.OfType<FrmKPPlanowanieEtatowWyborModelu>().FirstOrDefault();
				Button przycisk(Form f, string tekst) => f.Controls.OfType<FlowLayoutPanel>().SelectMany(p => p.Controls.OfType<Button>()).Single(b => b.Text == tekst);
				// The plan window is checked first, because the choice window stays open beneath
				// it.
				if (plan != null && krok == 1)
				{
					krok = 2;
					DataGridView g = (DataGridView)plan.Controls.Find("siatka", true)[0];
					DataTable t = (DataTable)g.DataSource;
					wezly = t.Rows.Cast<DataRow>().Select(r => ((string)r["Wezel"]).Trim()).ToArray();
					naglowkiPlanu = Ekran.Naglowki(g);
					// Checks that each node text, measured in the grid font, fits the first
					// column's width.
					wezlyCale = g.Rows.Cast<DataGridViewRow>().All(w => TextRenderer.MeasureText((string)w.Cells[0].Value, g.Font).Width <= g.Columns[0].Width);
					planPrzed = t.Rows.Cast<DataRow>().Select(r => (decimal)r["Plan"]).ToArray();
					// Row 2 is the T9S position (row 0 is the total). After Zapisz, 5 is expected
					// in IloscEtatow of LpPoz 2.
					t.Rows[2]["Plan"] = 5m;
					przycisk(plan, "Zapisz").PerformClick();
					plan.Close();
				}
				else if (plan == null && wybor != null && krok == 0)
				{
					krok = 1;
					DataGridView g = (DataGridView)wybor.Controls.Find("siatka", true)[0];
					DataGridViewRow w = g.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => Convert.ToInt32(((DataRowView)r.DataBoundItem)["NrDef"]) == 9191);
					modelNaLiscie = w != null;
					naglowki = Ekran.Naglowki(g);
					// If the model is missing, close the window so the menu call returns and the
					// modelNaLiscie assertion fails instead of the test hanging.
					if (w == null) { zegar.Stop(); wybor.Close(); return; }
					// DataGridView refuses a hidden cell as the current cell, so the first visible
					// cell of the model's row is used.
					g.CurrentCell = g.Rows[w.Index].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
					Button b = przycisk(wybor, "Planowanie");
					// Posts the click, so it runs after this Tick handler returns rather than
					// inside it.
					wybor.BeginInvoke((Action)b.PerformClick);
				}
				else if (plan == null && wybor != null && krok == 2)
				{
					// Step 2 means the plan was saved and its window closed. Closing the choice
					// window ends menu.Wywolaj.
					zegar.Stop();
					wybor.Close();
				}
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }

			Assert.True(modelNaLiscie);
			Assert.Equal(new[] { "Nr", "Nazwa modelu", "Typ", "Status" }, naglowki);
			Assert.Equal(3, wezly.Length);
			Assert.Equal(new[] { "Węzeł", "Plan", "Rzeczywista" }, naglowkiPlanu);
			Assert.True(wezlyCale);
			Assert.Equal("Razem", wezly[0]);
			Assert.StartsWith("T9K", wezly[1]);
			Assert.StartsWith("T9S", wezly[2]);
			Assert.Equal(new[] { 0m, 0m, 3.5m }, planPrzed);
			// The value is read back from the database, so this checks what was saved, not what
			// the grid shows.
			Assert.Equal(5m, Convert.ToDecimal(baza.PolDajStr("select IloscEtatow from XSODef where NrDef=9191 and LpPoz=2")));
		}
	}
}
