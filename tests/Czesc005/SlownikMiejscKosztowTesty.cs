// Test zadania "Słownik miejsc powstawania kosztów" (Infra.XInfra.CostCenterController.PokazSlownik):
// start programu (MenuProgramu) uruchamia zadanie, okno DictionaryForm pokazuje miejsca powstawania
// kosztów (XMPK) bieżącego okresu firmy, a innego okresu nie. Test używa własnych okresów i danych,
// usuwa je na końcu; okno dopisania otwiera się z kursorem w polu Symbol. Okno potrzebuje ekranu (DISPLAY, Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Start;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Classes in the same xUnit collection do not run in parallel. The window tests poll
	/// Application.OpenForms, which every test in the process shares, so running them side by side
	/// would mix up their windows.
	/// </summary>
	[Collection("Okna")]
	public class SlownikMiejscKosztowTesty : IDisposable
	{
		/// <summary>
		/// Two period numbers of its own: places in OkresTestu must appear in the window and places
		/// in OkresInny must not. Both fit the Int16 parameters used in Usun.
		/// </summary>
		const int OkresTestu = 9781;
		const int OkresInny = 9782;
		readonly DostepBd baza;
		readonly MenuProgramu menu;

		public SlownikMiejscKosztowTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			// Builds permissions from a one-row table granting "XX". The menu takes its items from
			// the assembly that holds CostCenterController.
			menu = new MenuProgramu(baza, new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null), typeof(CostCenterController).Assembly);
			// Inicjuj must run before DajPozycje, which the tests call to find their item.
			menu.Inicjuj();
			Usun();
			foreach (int okres in new[] { OkresTestu, OkresInny })
			{
				XMPK m = new XMPK();
				// The symbol and name are built from the last digit of the period. 9781 gives
				// "TM1"/"Miejsce 1" and 9782 gives "TM2"/"Miejsce 2", which is how the assertion
				// tells the two periods apart.
				m.okresO = okres; m.sySlow = CostCenterController.SySlow; m.syMPK = "TM" + okres % 10; m.naMPKSkr = "Miejsce " + okres % 10; m.oper = "TESTER";
				m.Dopisz();
			}
		}

		/// <summary>
		/// Removes the places of both test periods. The constructor calls this before inserting,
		/// and Dispose calls it after each test.
		/// </summary>
		void Usun() { baza.PolBezW("delete from XMPK where OkresO in (@0, @1)", OkresTestu, DbType.Int16, 2, OkresInny, DbType.Int16, 2); }

		public void Dispose() { Usun(); }

		[Fact]
		public void ZadanieZMenuPokazujeMiejscaKosztowOkresu()
		{
			// Single throws when no item, or more than one, has this class and description, so a
			// renamed or duplicated menu item fails here.
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CostCenterController) && p.Opis == "Słownik miejsc powstawania kosztów");
			// Keeps the firm's current period so the finally block can restore it. The period is
			// static and the other tests rely on it.
			XOkresy poprzedni = CntrlXOkresy.okresFirmy;
			XOkresy okres = new XOkresy();
			okres.okresO = OkresTestu;
			// Switches the user's period to the test period, and the dictionary window filters by
			// that period.
			CntrlXOkresy.UstawOkresUzytkownika(okres);
			List<string> wiersze = new List<string>();
			// A Forms timer ticks only while a message loop runs, which here is the loop that
			// keeps the window open inside Wywolaj. Every 200 ms the handler checks whether the
			// window has appeared.
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				DictionaryForm okno = Application.OpenForms.OfType<DictionaryForm>().FirstOrDefault();
				// The window is not open yet, so the handler waits for the next tick.
				if (okno == null) return;
				// The timer is stopped before the rows are read, so closing the window cannot lead
				// to a second read.
				zegar.Stop();
				foreach (DataGridViewRow r in okno.Controls.OfType<DataGridView>().Single().Rows)
					wiersze.Add(r.Cells["SyMPK"].Value + "/" + r.Cells["NaMPKSkr"].Value);
				// Closing the window ends its loop, so Wywolaj returns and the assertion runs.
				okno.Close();
			};
			zegar.Start();
			// The finally block disposes the timer and restores the period even when Wywolaj
			// throws, so later tests see the original period.
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); CntrlXOkresy.UstawOkresUzytkownika(poprzedni); }

			// Exactly one row is expected: TM1 from the test period. TM2 from the other period
			// must be filtered out.
			Assert.Equal(new[] { "TM1/Miejsce 1" }, wiersze.ToArray());
		}

		[Fact]
		public void DopisanieOtwieraSieZKursoremWPoluSymbolu()
		{
			// Okno dopisania ma kursor w polu Symbol: wpisywany tekst trafia do pola, nie na przyciski
			// (litera "A" na przycisku to skrót Anuluj i zamykała okno).
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CostCenterController) && p.Opis == "Słownik miejsc powstawania kosztów");
			XOkresy poprzedni = CntrlXOkresy.okresFirmy;
			XOkresy okres = new XOkresy();
			okres.okresO = OkresTestu;
			CntrlXOkresy.UstawOkresUzytkownika(okres);
			// aktywne stays null until the edit window has been inspected. klik records that
			// Dopisz has already been clicked once.
			string aktywne = null;
			bool klik = false;
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				// Only a visible edit window counts, so one that exists but is not yet shown is
				// skipped.
				DictionaryEditForm dm = Application.OpenForms.OfType<DictionaryEditForm>().FirstOrDefault(f => f.Visible);
				if (dm != null)
				{
					// The Symbol field is taken to be the topmost TextBox of the edit window, by
					// its Top coordinate.
					TextBox symbol = dm.Controls.OfType<TextBox>().OrderBy(t => t.Top).First();
					// Records "Symbol" when that field has the focus. Otherwise it records the
					// focused control's text, for example a button caption such as "&Anuluj", so a
					// failure shows where the focus went.
					aktywne = dm.ActiveControl == symbol ? "Symbol" : Convert.ToString(dm.ActiveControl == null ? null : dm.ActiveControl.Text);
					dm.Close();
					// Returns so the list window is not handled on the same tick as the edit
					// window.
					return;
				}
				DictionaryForm okno = Application.OpenForms.OfType<DictionaryForm>().FirstOrDefault();
				if (okno == null || !okno.Visible) return;
				// After the click, the list window is closed only once the edit window has been
				// read. Until then every tick just returns.
				if (klik) { if (aktywne != null) { zegar.Stop(); okno.Close(); } return; }
				klik = true;
				// BeginInvoke queues the Dopisz click on the window's message loop, so this
				// handler finishes first. The timer then keeps ticking inside the edit window's
				// loop. The button is looked up by its caption "&Dopisz" among the children of
				// InfraForm4Buttons.
				okno.BeginInvoke(new Action(okno.Controls.OfType<InfraForm4Buttons>().Single().Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<Button>()).Single(b => b.Text == "&Dopisz").PerformClick));
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); CntrlXOkresy.UstawOkresUzytkownika(poprzedni); }

			Assert.Equal("Symbol", aktywne);
		}
	}
}
