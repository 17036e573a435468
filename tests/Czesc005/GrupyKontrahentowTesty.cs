// Test zadania "Grupy kontrahentów" (Infra.XInfra.GrupyKontrahentow.CntrlGrupyKontrahentow.PokazSlownik):
// start programu (MenuProgramu) uruchamia zadanie, okno FrmGrupyKontrahentow pokazuje grupy z bazy
// (XGrKthNag) i kontrahentów bieżącej grupy (XGrSyKth), a Wydruk - podgląd wydruku kontrahentów grupy
// (FrmGrupyKontrachentówWydruk); oraz usunięcie grupy z podgrupami przez
// kontroler. Test używa własnych symboli i usuwa je na końcu. Okno potrzebuje ekranu (DISPLAY, Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Start;
using Infra.XInfra;
using Infra.XInfra.GrupyKontrahentow;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// The "Okna" collection puts this class in one xUnit collection with the other window tests,
	/// so xUnit runs them one after another and they never share Application.OpenForms or a message
	/// loop at the same time.
	/// </summary>
	[Collection("Okna")]
	public class GrupyKontrahentowTesty : IDisposable
	{
		/// <summary>
		/// Database access used both for the record setup and for the raw deletes in Usun.
		/// </summary>
		readonly DostepBd baza;
		/// <summary>
		/// Built from a one-row permission table that gives "XX" the value "T"; the same object is
		/// handed to the record classes, the menu and the controller.
		/// </summary>
		readonly Uprawnienia upr;

		public GrupyKontrahentowTesty()
		{
			// xUnit creates a new instance for each test, so this setup and the cleanup in Dispose
			// run around every test.
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			// The static SetBaza and SetUprawnienia calls come before any Dopisz below, so the
			// records are written through this database and these permissions.
			XGrKthNag.SetBaza(baza);
			XGrKthNag.SetUprawnienia(upr);
			XGrSyKth.SetBaza(baza);
			// Usun runs first and clears rows left by a run that never reached Dispose, so the
			// Dopisz calls below do not meet existing TGK rows.
			Usun();
			// Group TGK1 and subgroup TGK1A share the first key TGK1; the seventh argument is true
			// for the group and false for the subgroup.
			new XGrKthNag("TGK1", "TGK1", "Grupa pierwsza", null, false, null, true, null, null, null, null).Dopisz();
			new XGrKthNag("TGK1", "TGK1A", "Podgrupa", null, false, null, false, null, null, null, null).Dopisz();
			// One contractor, TGKK1 from dictionary TGKS, in group TGK1; the first test expects
			// exactly this row in the second grid as "TGKS/TGKK1".
			new XGrSyKth("TGK1", "TGK1", "TGKS", "TGKK1", "TESTER", DateTime.Now).Dopisz();
		}

		void Usun()
		{
			// Memberships and group headers are matched by the "TGK%" prefix, which also covers
			// TGK2 created by the grid test; each parameter is passed with its DbType and a length
			// that matches the value.
			baza.PolBezW("delete from XGrSyKth where SyGrKth like @0", "TGK%", DbType.AnsiString, 4);
			baza.PolBezW("delete from XGrKthNag where SyGrKth like @0", "TGK%", DbType.AnsiString, 4);
			// Contractors of dictionaries TGS and TGKS and the TGS dictionary header are created
			// inside single tests and removed here by exact symbol.
			baza.PolBezW("delete from XSlKth where SySlow=@0", "TGS", DbType.AnsiString, 3);
			baza.PolBezW("delete from XSlKth where SySlow=@0", "TGKS", DbType.AnsiString, 4);
			baza.PolBezW("delete from XNagObEw where SySlow=@0", "TGS", DbType.String, 3);
		}

		/// <summary>
		/// Dispose runs after each test, including a failed one, so test rows do not reach the next
		/// test.
		/// </summary>
		public void Dispose() { Usun(); }

		[Fact]
		public void ZadanieZMenuPokazujeGrupyIKontrahentow()
		{
			// The menu is built over the assembly that holds CntrlGrupyKontrahentow; Single throws
			// unless exactly one menu position has that class.
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlGrupyKontrahentow).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlGrupyKontrahentow));
			List<string> grupy = new List<string>();
			List<string> kth = new List<string>(), biezace = new List<string>();
			// A Windows Forms timer ticks on the UI thread inside the message loop that Wywolaj
			// runs, so the handler can read and click controls directly; it polls every 200 ms
			// until the window and its rows exist.
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmGrupyKontrahentow okno = Application.OpenForms.OfType<FrmGrupyKontrahentow>().FirstOrDefault();
				if (okno == null) return;
				DataGridView[] siatki = okno.Controls.OfType<DataGridView>().ToArray();
				// While the groups grid has fewer than two rows it counts as not loaded yet; the
				// setup alone gives it TGK1 and TGK1A.
				if (siatki[0].Rows.Count < 2) return;
				// The timer is stopped before the inspection, so the inspection runs only once.
				zegar.Stop();
				// grupy od ostatniej: klik w nagłówek wiersza czyni go bieżącym (kontrahenci bieżącej grupy)
				foreach (DataGridViewRow r in siatki[0].Rows.Cast<DataGridViewRow>().Reverse())
				{
					// Skips the new-row placeholder and groups from other data; the filter uses
					// SyGrKth, which is TGK1 for both test rows, while SyGrKth2 tells the group
					// from the subgroup.
					if (r.IsNewRow || !Convert.ToString(r.Cells["SyGrKth"].Value).StartsWith("TGK")) continue;
					grupy.Add(r.Cells["SyGrKth2"].Value + "/" + r.Cells["NzGrKth"].Value);
					Ekran.KliknijNaglowekWiersza(siatki[0], r.Index);
					// Rows are walked in reverse, so with TGK1 shown above TGK1A the expected
					// order is "TGK1A", "TGK1"; this shows that each header click changed the
					// current row.
					biezace.Add(Convert.ToString(siatki[0].CurrentRow.Cells["SyGrKth2"].Value));
					// The contractor grid is read only right after the TGK1 header click, when it
					// shows that group's members.
					if (Convert.ToString(r.Cells["SyGrKth2"].Value) == "TGK1")
					{
						foreach (DataGridViewRow k in siatki[1].Rows) kth.Add(k.Cells["SySlow"].Value + "/" + k.Cells["SyKth"].Value);
					}
				}
				// Zamknięcie po starcie pętli okna (zegar bywa obsłużony jeszcze w trakcie Load).
				okno.BeginInvoke(new Action(okno.Close));
			};
			zegar.Start();
			// Wywolaj blocks while the window runs; finally disposes the timer even if the call
			// throws, so it cannot tick into a later test.
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }

			// Groups are sorted before the comparison, so this assertion does not depend on grid
			// order; the biezace assertion below does.
			Assert.Equal(new[] { "TGK1/Grupa pierwsza", "TGK1A/Podgrupa" }, grupy.OrderBy(g => g).ToArray());
			Assert.Equal(new[] { "TGKS/TGKK1" }, kth.ToArray());
			Assert.Equal(new[] { "TGK1A", "TGK1" }, biezace.ToArray());
		}

		/// <summary>Okno z menu: tekst wpisany w kolumnę nowego wiersza siatki grup, przejście do pierwszego wiersza; zwraca widoczne wiersze.</summary>
		private string[] WpiszWNowyWiersz(string kolumna, string tekst, out Exception blad, List<string> komunikaty, bool wyjscieZSiatki = false)
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlGrupyKontrahentow).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlGrupyKontrahentow));
			Exception wyjatek = null;
			string[] widoczne = null;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				FrmGrupyKontrahentow okno = Application.OpenForms.OfType<FrmGrupyKontrahentow>().FirstOrDefault();
				if (okno == null) return;
				DataGridView siatka = okno.Controls.OfType<DataGridView>().First();
				if (siatka.Rows.Count < 2) return;
				zegar.Stop();
				try
				{
					// Puts the current cell on the new-row placeholder in the requested column and
					// opens its editor, as a user typing into the empty row would.
					siatka.CurrentCell = siatka.Rows[siatka.NewRowIndex].Cells[kolumna];
					siatka.BeginEdit(true);
					siatka.EditingControl.Text = tekst;
					// Marks the cell as changed, as a keystroke would, so that leaving the cell
					// commits the text that was set on the editing control.
					siatka.NotifyCurrentCellDirty(true);
					// Leaves the edited row either by moving to row 0 of the same grid or, with
					// wyjscieZSiatki, by moving focus to the last grid; callers check how the
					// window reacts.
					if (wyjscieZSiatki) okno.Controls.OfType<DataGridView>().Last().Select(); else siatka.CurrentCell = siatka.Rows[0].Cells[kolumna];
					// Ekran.Wiersze returns the visible rows as strings, which callers match with
					// patterns such as "TGK2|TGK2|".
					widoczne = Ekran.Wiersze(siatka);
				}
				catch (Exception ex) { wyjatek = ex; }
				// Close is posted with BeginInvoke, so it runs after the tick handler has
				// returned.
				okno.BeginInvoke(new Action(okno.Close));
			};
			zegar.Start();
			// Messages gathered while this using block lasts go into komunikaty, which callers
			// expect to be empty or to mention SyGrKth.
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { menu.Wywolaj(pozycja, null); }
				finally { zegar.Dispose(); }
			// blad is assigned only after Wywolaj returns, because C# does not allow an out
			// parameter to be used inside an anonymous method.
			blad = wyjatek;
			return widoczne;
		}

		[Fact]
		public void GrupaWpisanaWNowyWierszZostajeZapisana()
		{
			// Użytkownik wpisuje grupę w nowy wiersz siatki i przechodzi do następnego wiersza (zapis okna).
			List<string> komunikaty = new List<string>();
			Exception blad;
			string[] widoczne = WpiszWNowyWiersz("SyGrKth", "TGK2", out blad, komunikaty);

			Assert.Null(blad);
			Assert.Empty(komunikaty);
			// Only SyGrKth was typed, yet the group is expected under both keys TGK2.
			Assert.True(XGrKthNag.CzyIstnieje("TGK2", "TGK2"));
			Assert.Contains(widoczne, w => w.StartsWith("TGK2|TGK2|"));
			// Grupa wpisana bez zaznaczenia "Dwa poziomy" daje się usunąć (Czy2PoziomyGr nie pusty).
			CntrlGrupyKontrahentow.DajUchwyt(upr).UsunGrInt(XGrKthNag.DajObiekt("TGK2", "TGK2"));
			Assert.False(XGrKthNag.CzyIstnieje("TGK2", "TGK2"));
		}

		[Fact]
		public void WierszBezGrupyPokazujeBladAOknoZostaje()
		{
			// Nazwa wpisana w nowy wiersz bez grupy: przejście do innego wiersza pokazuje błąd, wiersz znika, okno działa dalej.
			List<string> komunikaty = new List<string>();
			Exception blad;
			string[] widoczne = WpiszWNowyWiersz("NzGrKth", "TGK BEZ GRUPY", out blad, komunikaty);

			Assert.Null(blad);
			// The failure message joins every gathered message, so a failed run shows what was
			// actually displayed.
			Assert.True(komunikaty.Any(k => k.Contains("SyGrKth")), string.Join(" | ", komunikaty));
			Assert.DoesNotContain(widoczne, w => w.Contains("TGK BEZ GRUPY"));
		}

		[Fact]
		public void WyjscieZSiatkiZWierszemBezGrupyPokazujeBlad()
		{
			// Nazwa bez grupy, potem wyjście z siatki do siatki kontrahentów: komunikat podaje błąd (pod Mono był sam typ argumentów).
			List<string> komunikaty = new List<string>();
			Exception blad;
			// The last argument is true, so focus moves to the contractors grid instead of another
			// row of the groups grid.
			WpiszWNowyWiersz("NzGrKth", "TGK BEZ GRUPY", out blad, komunikaty, true);

			Assert.Null(blad);
			Assert.True(komunikaty.Any(k => k.Contains("SyGrKth")), string.Join(" | ", komunikaty));
		}

		[Fact]
		public void DopisanieKontrahentaZostawiaBiezacaGrupe()
		{
			// Kontrahent dopisany do drugiej grupy: po odświeżeniu bieżąca zostaje ta grupa (była pierwsza z listy).
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlGrupyKontrahentow).Assembly);
			menu.Inicjuj();
			// Creates dictionary header TGS over table XSlKth, so TGKK3 can be chosen from it in
			// the add dialog; Usun removes both again.
			new XNagObEw("TGS", 'K', 'N', 99, "Kontrahenci grup", "", "", 'A', 20, 20, false, "", "", "", false, false, "XSlKth", "", false, "TESTER", DateTime.Now, "", "TESTER", DateTime.Now, 'D', false).Dodaj();
			XSlKth x = new XSlKth { sySlow = "TGS", syKth = "TGKK3", naSkrKth = "Trzeci", syKraj = "PL", oper = "TESTER" };
			x.Dopisz();
			string biezaca = null;
			string[] kth = null;
			// krok drives one step per tick: 0 selects TGK1A and opens the add dialog, 1 picks TGS
			// and presses OK, 2 reads the state once the dialog has closed.
			int krok = 0;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				FrmGrupyKontrahentow okno = Application.OpenForms.OfType<FrmGrupyKontrahentow>().FirstOrDefault();
				Form dopisanie = Application.OpenForms.OfType<FrmGrupyKontrahentowDopisanieKontrahenta>().FirstOrDefault();
				if (okno == null || okno.Controls.OfType<DataGridView>().First().Rows.Count < 2) return;
				DataGridView[] siatki = okno.Controls.OfType<DataGridView>().ToArray();
				if (krok == 0)
				{
					krok = 1;
					Ekran.KliknijNaglowekWiersza(siatki[0], siatki[0].Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells["SyGrKth2"].Value) == "TGK1A").Index);
					Button b = okno.Controls.OfType<FlowLayoutPanel>().First().Controls.OfType<Button>().First(c => c.Text == "&Dopisz kontrahenta");
					// The click is posted with BeginInvoke, so the tick handler returns first and
					// later ticks can see the dialog it opens.
					okno.BeginInvoke(new Action(b.PerformClick));
				}
				else if (krok == 1 && dopisanie != null && dopisanie.Visible)
				{
					krok = 2;
					dopisanie.Controls.OfType<ComboBox>().First().SelectedValue = "TGS";
					dopisanie.Controls.OfType<Button>().First(c => c.Text == "&OK").PerformClick();
				}
				else if (krok == 2 && dopisanie == null)
				{
					zegar.Stop();
					biezaca = Convert.ToString(siatki[0].CurrentRow.Cells["SyGrKth2"].Value);
					kth = Ekran.Wiersze(siatki[1]);
					okno.BeginInvoke(new Action(okno.Close));
				}
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlGrupyKontrahentow)), null); }
			finally { zegar.Dispose(); }

			// TGK1A is not the first group in the list, so this shows the refresh kept the chosen
			// group current.
			Assert.Equal("TGK1A", biezaca);
			Assert.Contains(kth, w => w.StartsWith("TGS|TGKK3|Trzeci"));
		}

		[Fact]
		public void WydrukGrupyPokazujeKontrahentowGrupy()
		{
			// Wydruk bieżącej grupy: podgląd wydruku z kontrahentami grupy (symbol, nazwa skrócona, ulica).
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlGrupyKontrahentow).Assembly);
			menu.Inicjuj();
			// Gives TGKK1 from TGKS, which the constructor put in group TGK1, a short name and a
			// street, so that one print line can be checked for all three.
			new XSlKth { sySlow = "TGKS", syKth = "TGKK1", naSkrKth = "Pierwszy kth", ulica = "Testowa", syKraj = "PL", oper = "TESTER" }.Dopisz();
			string[] wydruk = null;
			bool klik = false;
			// Counts only ticks that match no other branch; after 60 of them, about 18 s at 300
			// ms, every open form is closed, so the test ends with wydruk null instead of hanging.
			int tykniecia = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				Form parametry = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "FrmWyborParametrowWydruku");
				Wydruki.Prezentacja.FrmWydruk podglad = Application.OpenForms.OfType<Wydruki.Prezentacja.FrmWydruk>().FirstOrDefault(f => f.Visible);
				FrmGrupyKontrahentow okno = Application.OpenForms.OfType<FrmGrupyKontrahentow>().FirstOrDefault();
				// Setting DialogResult ends a form that is shown modally, so the parameters step
				// passes with OK.
				if (parametry != null) parametry.DialogResult = DialogResult.OK;
				else if (podglad != null)
				{
					zegar.Stop();
					// Render comes before Tekst is read, so the text holds the report lines.
					podglad.RaportGlowny.Render();
					wydruk = podglad.RaportGlowny.Tekst.ToArray();
					podglad.Close();
					okno.BeginInvoke(new Action(okno.Close));
				}
				else if (okno != null && !klik && okno.Controls.OfType<DataGridView>().First().Rows.Count > 1)
				{
					klik = true;
					DataGridView siatka = okno.Controls.OfType<DataGridView>().First();
					Ekran.KliknijNaglowekWiersza(siatka, siatka.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells["SyGrKth2"].Value) == "TGK1").Index);
					// bez przycisku okno zamyka się samo, a test widzi brak wydruku
					Button b = okno.Controls.OfType<FlowLayoutPanel>().First().Controls.OfType<Button>().FirstOrDefault(c => c.Text == "Wyd&ruk");
					okno.BeginInvoke(new Action(() => { if (b != null) b.PerformClick(); else okno.Close(); }));
				}
				else if (++tykniecia > 60) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); }
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlGrupyKontrahentow)), null); }
			finally { zegar.Dispose(); }

			Assert.NotNull(wydruk);
			Assert.Contains(wydruk, l => l.Contains("TGKK1") && l.Contains("Pierwszy kth") && l.Contains("Testowa"));
		}

		[Fact]
		public void UsunieciePodgrupyZostawiaGrupe()
		{
			CntrlGrupyKontrahentow cntrl = CntrlGrupyKontrahentow.DajUchwyt(upr);
			// Deleting subgroup TGK1A through the controller must leave its parent TGK1.
			cntrl.UsunGrInt(XGrKthNag.DajObiekt("TGK1", "TGK1A"));
			Assert.True(XGrKthNag.CzyIstnieje("TGK1", "TGK1"));
			Assert.False(XGrKthNag.CzyIstnieje("TGK1", "TGK1A"));
		}
	}
}
