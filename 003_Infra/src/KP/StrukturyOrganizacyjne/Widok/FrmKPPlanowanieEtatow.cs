// Okno planowania etatów w węzłach modelu struktury organizacyjnej: drzewo węzłów modelu (wcięcia wg poziomu)
// z planowaną liczbą etatów (do wpisania w liściach) i stanem rzeczywistym na dzień (ze statystyk zatrudnienia);
// pierwszy wiersz - suma ogólna. Logika w CntrlKPPlanowanieEtatow. Brakowało w częściach.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.StrukturyOrganizacyjne.KlasyUlotne;
using Infra.XInfra;

namespace Infra.KP.StrukturyOrganizacyjne
{
	/// <summary>Planowanie etatów modelu struktury.</summary>
	public class FrmKPPlanowanieEtatow : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlKPPlanowanieEtatow cntrl;
		/// <summary>
		/// Users cannot add or delete rows, so grid row i stays matched to tabela row i and to
		/// plan[i]; PrzepiszPlan and the DataBindingComplete handler depend on that index match.
		/// </summary>
		private readonly DataGridView siatka = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, Name = "siatka" };
		private readonly DateTimePicker dataStanu = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 100, Name = "dataStanu" };
		/// <summary>
		/// The Plan and Rzeczywista columns are decimal. Rzeczywista holds DBNull until a real
		/// state has been computed for the row.
		/// </summary>
		private readonly DataTable tabela = new DataTable("Plan");
		/// <summary>
		/// Element 0 is the "Razem" total, followed by the model's nodes in depth-first order.
		/// Pokaz writes the rows in this same order.
		/// </summary>
		private List<PlanEtatow> plan;
		/// <summary>
		/// Kept by PokazPlanowanieDlaModelu for the later Zapisz and Oblicz clicks.
		/// </summary>
		private int okresO, nrDef;

		public FrmKPPlanowanieEtatow(Uprawnienia upr, CntrlKPPlanowanieEtatow cntrl)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			Text = "Planowanie zatrudnienia";
			Width = 720; Height = 480;
			tabela.Columns.Add("Wezel", typeof(string));
			tabela.Columns.Add("Plan", typeof(decimal));
			tabela.Columns.Add("Rzeczywista", typeof(decimal));
			siatka.DataSource = tabela;
			Controls.Add(siatka);
			FlowLayoutPanel pasek = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
			// The flow runs right to left, so the first control added sits at the right edge:
			// Zamknij, then Zapisz, then Oblicz, with the date picker leftmost.
			pasek.Controls.Add(Przycisk("Zamknij", delegate { Close(); }));
			pasek.Controls.Add(Przycisk("Zapisz", delegate { Zapisz(); }));
			pasek.Controls.Add(Przycisk("Oblicz stan rzeczywisty", delegate { Oblicz(); }));
			pasek.Controls.Add(dataStanu);
			Controls.Add(pasek);
			// Runs after each binding. Wezel and Rzeczywista become read-only, and a Plan cell
			// stays editable only where plan[i] is a leaf. The loop stops at the shorter of plan
			// and the grid rows.
			siatka.DataBindingComplete += delegate
			{
				siatka.Columns["Wezel"].ReadOnly = siatka.Columns["Rzeczywista"].ReadOnly = true;
				siatka.Columns["Wezel"].HeaderText = "Węzeł";
				siatka.Columns["Wezel"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
				for (int i = 0; i < plan.Count && i < siatka.Rows.Count; i++)
					siatka.Rows[i].Cells["Plan"].ReadOnly = !plan[i].CzyJestLisciem;
			};
		}

		private static Button Przycisk(string tekst, EventHandler klik)
		{
			Button b = new Button { Text = tekst, AutoSize = true };
			b.Click += klik;
			return b;
		}

		/// <summary>Pokazuje węzły modelu nrDef okresu z planowanymi etatami.</summary>
		public void PokazPlanowanieDlaModelu(int okresO, int nrDef, IWin32Window oknoRodzica)
		{
			this.okresO = okresO;
			this.nrDef = nrDef;
			CntrlXSODef cntrlXsoDef = new CntrlXSODef(upr);
			DSXSODef ds = new DSXSODef();
			cntrl.DajModeleStruktury(okresO, nrDef, cntrlXsoDef, ds);
			// The total row has level 0 and an empty code, so Pokaz shows it as plain "Razem" with
			// no indent.
			plan = new List<PlanEtatow> { new PlanEtatow { Poziom = 0, WezelModelu = new WezelModelu { Kod = "", Nazwa = "Razem" } } };
			// Maps a parent's LpPoz to its child rows. Key -1 gathers the roots.
			Dictionary<int, List<DSXSODef.XSODefRow>> dzieci = new Dictionary<int, List<DSXSODef.XSODefRow>>();
			HashSet<int> pozycje = new HashSet<int>(ds.XSODef.Select(r => r.LpPoz));
			foreach (DSXSODef.XSODefRow r in ds.XSODef)
			{
				// A row becomes a root (-1) when NrSegmPop is null, names a position not in the
				// model, or names the row itself. Example: LpPoz 1 (null), 2 (parent 1), 3 (parent
				// 9, absent) gives dzieci[-1]={1,3} and dzieci[1]={2}.
				int rodzic = !r.IsNrSegmPopNull() && pozycje.Contains(r.NrSegmPop) && r.NrSegmPop != r.LpPoz ? r.NrSegmPop : -1;
				if (!dzieci.ContainsKey(rodzic)) dzieci[rodzic] = new List<DSXSODef.XSODefRow>();
				dzieci[rodzic].Add(r);
			}
			Dodaj(-1, 1, dzieci, cntrlXsoDef);
			// The total is the sum of level-1 plans only, so deeper levels are not counted twice.
			// For example, roots planned at 3 and 2.5 give Razem 5.5.
			plan[0].IloscEtatowPlan = plan.Where(p => p.Poziom == 1).Sum(p => p.IloscEtatowPlan);
			Pokaz();
			ShowDialog(oknoRodzica);
		}

		/// <summary>Węzły pod węzłem nadrzędnym (wg kolejności prezentacji), każdy przed swoimi podrzędnymi.</summary>
		private void Dodaj(int rodzic, int poziom, Dictionary<int, List<DSXSODef.XSODefRow>> dzieci, CntrlXSODef cntrlXsoDef)
		{
			// A position that no row names as its parent has no children, and the recursion stops
			// here.
			if (!dzieci.ContainsKey(rodzic)) return;
			// Siblings are sorted by LpPrez, with a null LpPrez placed last through int.MaxValue.
			// OrderBy is stable, so equal keys keep the data set order.
			foreach (DSXSODef.XSODefRow r in dzieci[rodzic].OrderBy(x => x.IsLpPrezNull() ? int.MaxValue : x.LpPrez))
			{
				string kod = r.IsKodElemNull() ? "" : r.KodElem.Trim();
				plan.Add(new PlanEtatow
				{
					Poziom = poziom,
					CzyJestLisciem = !dzieci.ContainsKey(r.LpPoz),
					LpPrez = r.IsLpPrezNull() ? (int?)null : r.LpPrez,
					IloscEtatowPlan = r.IsIloscEtatowNull() ? 0 : r.IloscEtatow,
					WezelModelu = new WezelModelu { LpPoz = (short)r.LpPoz, Kod = kod, Nazwa = cntrlXsoDef.DajNazweElementu(r.IsSySlowSegmNull() ? "" : r.SySlowSegm, kod, okresO) }
				});
				// Recursing right after adding the node gives pre-order: each node is followed by
				// its whole subtree before the next sibling.
				Dodaj(r.LpPoz, poziom + 1, dzieci, cntrlXsoDef);
			}
		}

		private void Pokaz()
		{
			// Rebuilds every row from plan, which keeps row i matched to plan[i].
			tabela.Clear();
			// Indents 4 spaces per level and adds the code and a space only when there is a code.
			// For example, level 2, code "A1" and name "Kadry" give "        A1 Kadry".
			foreach (PlanEtatow p in plan)
				tabela.Rows.Add(new string(' ', 4 * p.Poziom) + (p.KodWezla.Length > 0 ? p.KodWezla + " " : "") + p.NazwaWezla, p.IloscEtatowPlan,
					p.IloscEtatowRzeczywista.HasValue ? (object)p.IloscEtatowRzeczywista.Value : DBNull.Value);
		}

		/// <summary>Plan z siatki do węzłów.</summary>
		private void PrzepiszPlan()
		{
			// Commits the cell being edited, so a value typed but not yet confirmed still reaches
			// tabela before it is read.
			siatka.EndEdit();
			// An empty Plan cell is taken as 0.
			for (int i = 0; i < plan.Count; i++)
				plan[i].IloscEtatowPlan = tabela.Rows[i].IsNull("Plan") ? 0 : (decimal)tabela.Rows[i]["Plan"];
		}

		private void Zapisz()
		{
			PrzepiszPlan();
			cntrl.ZapiszPlanEtatow(nrDef, okresO, plan);
			Text = "Planowanie zatrudnienia - plan zapisany " + DateTime.Now.ToString("HH:mm");
		}

		private void Oblicz()
		{
			// Edits are copied into plan first because Pokaz rebuilds the table from plan;
			// otherwise, typed but unsaved values would be overwritten. Only the date part of the
			// picker is passed.
			PrzepiszPlan();
			cntrl.ObliczStanRzeczywisty(nrDef, dataStanu.Value.Date, plan);
			Pokaz();
		}
	}
}
