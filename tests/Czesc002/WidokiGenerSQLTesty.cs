// Test of GenerSQL's tab "Widoki" after a technical table was ticked on a tables tab: the views tab
// hides the technical list, so "Przeglądaj widok" (button5) with one view ticked opens that view
// (it counted the hidden ticks and answered "Należy zaznaczyć 1. i tylko 1. tabelę"). The test
// makes its own view and drops it. The filter box above the lists narrows the list of views there (it put the
// tables in its place). Windows need a display (DISPLAY, Xvfb).
using System;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	public class WidokiGenerSQLTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly string widok = "G6W" + new Random().Next(10000, 99999);

		public void Dispose()
		{
			baza.PolBezW("drop view if exists " + widok);
		}

		[Fact]
		public void PrzegladWidokuPoZaznaczeniuTabeliTechnicznej()
		{
			baza.PolBezW("create view " + widok + " as (select 6 as Jeden, 'g' as Znak)");
			string wiersze = null;
			using (OknoGenerSQL gs = new OknoGenerSQL())
			{
				TabControl tc = gs.Pole<TabControl>("tabControl");
				tc.SelectedIndex = 1;
				Application.DoEvents();
				gs.Pole<CheckedListBox>("tabeleTechniczne").SetItemChecked(0, true);
				tc.SelectedTab = tc.TabPages["widoki"];
				Application.DoEvents();
				gs.Pole<CheckedListBox>("tabeleCheck").SetItemChecked(gs.Lista("tabeleCheck").FindIndex(w => w.Trim().Equals(widok, StringComparison.OrdinalIgnoreCase)), true);
				gs.Klik("button5", f =>
				{
					C1.Win.C1FlexGrid.C1FlexGrid siatka = (C1.Win.C1FlexGrid.C1FlexGrid)OknoGenerSQL.Wszystkie(f).Single(c => c.Name == "grid");
					wiersze = string.Join(" ", Enumerable.Range(siatka.Cols.Fixed, siatka.Cols.Count - siatka.Cols.Fixed).Select(c => Convert.ToString(siatka[siatka.Rows.Fixed, c])));
					return false;
				});
			}
			Assert.Equal("6 g", wiersze);
		}

		[Fact]
		public void FiltrNaZakladceWidokowZawezaListeWidokow()
		{
			baza.PolBezW("create view " + widok + " as (select 6 as Jeden)");
			using (OknoGenerSQL gs = new OknoGenerSQL())
			{
				TabControl tc = gs.Pole<TabControl>("tabControl");
				tc.SelectedTab = tc.TabPages["widoki"];
				Application.DoEvents();
				gs.Pole<TextBox>("filtr").Text = widok.Substring(1);
				Assert.Equal(new[] { widok.ToLower() }, gs.Lista("tabeleCheck").Select(w => w.Trim().ToLower()));
			}
		}
	}
}
