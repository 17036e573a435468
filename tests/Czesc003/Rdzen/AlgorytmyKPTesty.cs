// Test zadania "Algorytmy KP - Drzewo obliczeń" (CntrlKPAlgorytmy.PokazSlownik): okno FrmKPAlgorytmy pokazuje składnik
// z jego algorytmem z bazy. Wiersze własne testu: składnik 'T9ALG', algorytm 99901. Okna potrzebują ekranu (Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Slowniki;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Tests in one xUnit collection run one after another, not in parallel, so two of them never
	/// insert or delete the 'T9ALG', 99901 and 'T9S' rows at the same time.
	/// </summary>
	[Collection("Czesc003")]
	public class AlgorytmyKPTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly MenuProgramu menu;

		/// <summary>
		/// Removes every row the constructor inserts, found only by the test's own codes; the
		/// algorithm row goes before the component row it names.
		/// </summary>
		void Usun()
		{
			baza.PolBezW("delete from KPAlgorytmy where KodSkladn='T9ALG'");
			baza.PolBezW("delete from XSlSkPl where KodSkl='T9ALG'");
			baza.PolBezW("delete from KPSlSysPl where SySlow='XSW' and Kod='T9S'");
		}

		/// <summary>
		/// xUnit builds a new instance for each test, so this runs before every test. Usun comes
		/// first so rows left by an interrupted run cannot duplicate the inserts. Then it adds the
		/// component, one algorithm for it (id 99901, number 1, system 'T9') and the 'T9S' entry of
		/// dictionary 'XSW' that the tests type into "System płacy".
		/// </summary>
		public AlgorytmyKPTesty()
		{
			Usun();
			baza.PolBezW("insert into XSlSkPl (KodSkl, NazwaSkr, KolejnoscOblicz) values ('T9ALG', 'Składnik testu', 0)");
			baza.PolBezW("insert into KPAlgorytmy (IdAlgorytmu, NrAlgorytmu, SysWynagr, KodSkladn) values (99901, 1, 'T9', 'T9ALG')");
			baza.PolBezW("insert into KPSlSysPl (SySlow, Kod, NazwaSkr) values ('XSW', 'T9S', 'System testu')");
			// Permission table with one row pairing permission "KP" with Given "T", handed to
			// Uprawnienia together with the database.
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			// Menu entries come from the assembly holding CntrlKPAlgorytmy; Inicjuj has run before
			// any test calls DajPozycje.
			menu = new MenuProgramu(baza, upr, typeof(CntrlKPAlgorytmy).Assembly);
			menu.Inicjuj();
		}

		/// <summary>
		/// Dispose runs after each test, failed ones included, so the rows do not outlive it.
		/// </summary>
		public void Dispose() { Usun(); }

		[Fact]
		public void DrzewoObliczenPokazujeAlgorytmSkladnika()
		{
			// Single throws when no entry or more than one entry matches, so a missing or
			// duplicated menu position stops the test here.
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPAlgorytmy) && p.Opis.StartsWith("Algorytmy KP - Drzewo"));
			string[] algorytmy = null;
			int tykniecia = 0;
			// A Windows Forms timer raises Tick on the UI thread, so while Wywolaj is running the
			// window the handler can read its controls; the locals it fills are checked after
			// Wywolaj returns.
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				Form okno = Application.OpenForms.OfType<FrmKPAlgorytmy>().FirstOrDefault();
				// With no window yet the tick only counts; after 30 empty ticks of 300 ms, about 9
				// s, every open form is closed and algorytmy stays null for the assertion.
				if (okno == null)
				{
					// Okno nie pojawiło się (np. komunikat błędu): zamknięcie wszystkiego zamiast zawieszenia testu.
					if (++tykniecia > 30) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); }
					return;
				}
				// Stopped before the window is touched, so no later tick reads a window that is
				// closing.
				zegar.Stop();
				TreeView tv = (TreeView)okno.Controls.Find("tvDrzewo", true)[0];
				// Top-level nodes carry the component code as Tag and their children the algorithm
				// ids; without the component node an empty array is stored instead.
				TreeNode n = tv.Nodes.Cast<TreeNode>().FirstOrDefault(w => (string)w.Tag == "T9ALG");
				algorytmy = n == null ? new string[0] : n.Nodes.Cast<TreeNode>().Select(w => w.Tag.ToString()).ToArray();
				okno.Close();
			};
			zegar.Start();
			// The timer is disposed even when Wywolaj throws.
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			// Exactly one child is expected: the algorithm inserted by the constructor.
			Assert.Equal(new[] { "99901" }, algorytmy);
		}
		[Fact]
		public void DopisanieAlgorytmuPrzyjmujeNumerZeSlownika()
		{
			// Drzewo obliczeń → składnik → Dopisz → "Nr algorytmu" 7 (wiersz KPSlAlgorytm z 060_kp.sql) i "System płacy"
			// (klucz: symbol słownika XSW i kod rozdzielone "\n"), wyjście z pól: siatka pokazuje parametry algorytmu.
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPAlgorytmy) && p.Opis.StartsWith("Algorytmy KP - Drzewo"));
			// Filled by the tick handler and asserted after Wywolaj returns; null means the add
			// window was never reached.
			string opis = null, blad = null, system = null;
			string[] parametry = null;
			bool naEkranie = false;
			int tykniecia = 0;
			bool klik = false;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				Form dm = Application.OpenForms.OfType<Infra.KP.Techniczne.FrmKPAlgorytmyDM>().FirstOrDefault(), drzewo = Application.OpenForms.OfType<FrmKPAlgorytmy>().FirstOrDefault();
				// The 40-tick cap, about 12 s, is checked before anything else and closes all
				// forms.
				if (++tykniecia > 40) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); return; }
				if (dm != null && dm.Visible)
				{
					zegar.Stop();
					// True only when the add window's whole rectangle lies inside the working area
					// of its screen.
					naEkranie = Screen.FromControl(dm).WorkingArea.Contains(dm.Bounds);
					var psk = (ProstySlownikKontrolka)dm.Controls.Find("pskNrAlgorytmu", true)[0];
					TextBox nr = psk.Controls.OfType<TextBox>().First();
					// Each field gets focus before its text is set, so moving focus afterwards is
					// a field exit; the final nr.Focus() leaves pskSysPl, and only then are both
					// labels and the error text read.
					nr.Focus(); nr.Text = "7";
					var sys = (ProstySlownikKontrolka)dm.Controls.Find("pskSysPl", true)[0];
					TextBox sp = sys.Controls.OfType<TextBox>().First();
					sp.Focus(); sp.Text = "T9S";
					nr.Focus();
					system = sys.Controls.OfType<Label>().First().Text;
					opis = psk.Controls.OfType<Label>().First().Text;
					blad = psk._GetDialogBoxErrorMessage();
					var siatka = (C1.Win.C1FlexGrid.C1FlexGrid)dm.Controls.Find("dgParametry", true)[0];
					// Data rows only, from Rows.Fixed to Count - 1: with one fixed row and six
					// rows this is rows 1 to 5, the five descriptions asserted below.
					parametry = Enumerable.Range(siatka.Rows.Fixed, siatka.Rows.Count - siatka.Rows.Fixed).Select(r => (string)siatka.GetData(r, "Opis")).ToArray();
					// Closing both windows lets Wywolaj return.
					dm.Close(); drzewo.Close();
				}
				else if (!klik && drzewo != null && drzewo.Visible)
				{
					// Until the add window shows, each tick would find the tree visible again;
					// klik limits the Dopisz click to one.
					klik = true;
					TreeView tv = (TreeView)drzewo.Controls.Find("tvDrzewo", true)[0];
					tv.SelectedNode = tv.Nodes.Cast<TreeNode>().First(w => (string)w.Tag == "T9ALG");
					// BeginInvoke queues the click to run after this handler returns; the add
					// window it opens is picked up on a later tick.
					drzewo.BeginInvoke((Action)(() => ((Button)drzewo.Controls.Find("btnDopisz", true)[0]).PerformClick()));
				}
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			Assert.Equal("Wynagrodzenie za urlop: (składniki zmienne + zasadnicze) / czas pracy z podstaw urlopowych", opis);
			Assert.Equal("Nr algorytmu: ", blad);
			Assert.Equal(new[] { "Klucz składników zmiennych podstawy", "Klucz składników zasadniczych podstawy", "Klucz czasu pracy",
				"Godziny urlopu wg kalendarza absencji", "Stawka godzinowa zaokrąglona do groszy" }, parametry);
			Assert.Equal("System testu", system);
			Assert.True(naEkranie, "okno dopisywania wyśrodkowane nad mniejszym drzewem leży poza ekranem");
		}
		[Fact]
		public void TestOknaDopisywaniaOtwieraOknoZTytulem()
		{
			// A separate menu entry, matched by its exact description.
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPAlgorytmy) && p.Opis == "Algorytmy KP - test okna dopisywania");
			string tytul = null;
			// Starting values of -1 mark counts that were never read.
			int sposoby = -1, okresy = -1, tykniecia = 0, po2 = -1, po99 = -1;
			bool wPolu = false, otwarte = false;
			List<string> komunikaty = new List<string>();
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				Form okno = Application.OpenForms.OfType<Infra.KP.Techniczne.FrmKPAlgorytmyDM>().FirstOrDefault();
				if (okno == null || !okno.Visible)
				{
					if (++tykniecia > 30) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); }
					return;
				}
				zegar.Stop();
				tytul = okno.Text;
				sposoby = ((ComboBox)okno.Controls.Find("cmbSposobSumowania", true)[0]).Items.Count;
				okresy = ((ComboBox)okno.Controls.Find("cmbOkresKontrolny", true)[0]).Items.Count;
				// Klik w pole "Nr algorytmu", gdy kursor stoi na "Aktywny" (kończył program: nieskończone wejście w pole).
				okno.Controls.Find("chkAktywny", true)[0].Select();
				TextBox nr = okno.Controls.Find("pskNrAlgorytmu", true)[0].Controls.OfType<TextBox>().First();
				nr.Focus();
				// Records whether focus really landed in the number box after the selection sat on
				// chkAktywny.
				wPolu = nr.Focused;
				// Numer 2 i wyjście z pola (parametry algorytmu), potem 99 i wyjście: okno zostaje bez parametrów (znikało,
				// program stawał), a OK podaje komunikat słownika.
				Control inne = okno.Controls.Find("chkAktywny", true)[0], siatka = okno.Controls.Find("dgParametry", true)[0];
				// Typing 2 and focusing chkAktywny is the field exit; the grid then holds that
				// algorithm's parameters, so po2 must be above zero.
				nr.Text = "2"; inne.Focus();
				po2 = Ekran.Wiersze(siatka).Length;
				// For 99 the grid must end empty; DoEvents processes queued messages before the
				// rows are counted, and otwarte checks the window stayed open.
				nr.Focus(); nr.Text = "99"; inne.Focus();
				Application.DoEvents();
				po99 = Ekran.Wiersze(siatka).Length;
				otwarte = okno.Visible;
				((Button)okno.Controls.Find("btnOK", true)[0]).PerformClick();
				// Closed explicitly, since OK on number 99 is expected to leave the window open
				// with a message.
				okno.Close();
			};
			zegar.Start();
			// Messages shown while this block is active end up as text in komunikaty, which the
			// last assertion searches for the missing-code message.
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			Assert.Equal("Definiowanie parametrów algorytmu dla składnika", tytul);
			Assert.Equal(4, sposoby);
			Assert.Equal(3, okresy);
			Assert.True(wPolu);
			Assert.True(po2 > 0);
			Assert.Equal(0, po99);
			Assert.True(otwarte);
			Assert.Contains(komunikaty, k => k.Contains("Brak pozycji o kodzie '99' w słowniku"));
		}
		[Fact]
		public void ParametrWpisanyWSiatceZapisanyIPokazanyPoOtwarciuAlgorytmu()
		{
			// Drzewo → T9ALG → Dopisz → Nr 8, system T9S, w siatce parametrów "Procent zasiłku" (Lp 6) 80, OK; potem Zmień.
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPAlgorytmy) && p.Opis.StartsWith("Algorytmy KP - Drzewo"));
			string pokazane = null, skladnik = null;
			// etap orders the steps across ticks: 0 click Dopisz, 1 enter number and system and
			// start editing the Lp 6 value, 2 type 80 and OK, 3 wait for the new algorithm node
			// and click Zmień, 4 read the shown value.
			int etap = 0, tykniecia = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				// Only a visible add window counts, so after OK dm is null until Zmień opens the
				// window again.
				Form dm = Application.OpenForms.OfType<Infra.KP.Techniczne.FrmKPAlgorytmyDM>().FirstOrDefault(f => f.Visible), drzewo = Application.OpenForms.OfType<FrmKPAlgorytmy>().FirstOrDefault();
				// After 60 ticks, about 18 s, all forms are closed.
				if (++tykniecia > 60) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); return; }
				if (drzewo == null || !drzewo.Visible) return;
				TreeView tv = (TreeView)drzewo.Controls.Find("tvDrzewo", true)[0];
				TreeNode skl = tv.Nodes.Cast<TreeNode>().First(w => (string)w.Tag == "T9ALG");
				var siatka = dm == null ? null : (C1.Win.C1FlexGrid.C1FlexGrid)dm.Controls.Find("dgParametry", true)[0];
				// wiersz is the data row whose Lp equals the boxed int 6 (Equals matches only an
				// int cell), and FirstOrDefault gives 0 when none does; kol is the Wartosc column;
				// both are -1 without an add window.
				int wiersz = siatka == null ? -1 : Enumerable.Range(siatka.Rows.Fixed, siatka.Rows.Count - siatka.Rows.Fixed).FirstOrDefault(r => Equals(siatka.GetData(r, "Lp"), 6)), kol = siatka == null ? -1 : siatka.Cols.IndexOf("Wartosc");
				if (etap == 0 && dm == null) { etap = 1; tv.SelectedNode = skl; drzewo.BeginInvoke((Action)(() => ((Button)drzewo.Controls.Find("btnDopisz", true)[0]).PerformClick())); }
				else if (etap == 1 && dm != null)
				{
					etap = 2;
					TextBox nr = dm.Controls.Find("pskNrAlgorytmu", true)[0].Controls.OfType<TextBox>().First(), sp = dm.Controls.Find("pskSysPl", true)[0].Controls.OfType<TextBox>().First();
					// Focus moves from nr to sp to the grid, so each field is left after its text
					// is set.
					nr.Focus(); nr.Text = "8"; sp.Focus(); sp.Text = "T9S"; siatka.Focus();
					// The editor may only become visible on a later tick, which step 2 waits for.
					siatka.StartEditing(Enumerable.Range(siatka.Rows.Fixed, siatka.Rows.Count - siatka.Rows.Fixed).First(r => Equals(siatka.GetData(r, "Lp"), 6)), kol);
				}
				else if (etap == 2 && dm != null && siatka.Editor != null && siatka.Editor.Visible)
				{
					etap = 3;
					siatka.Editor.Text = "80";
					// FinishEditing puts "80" into the cell before OK is clicked.
					siatka.FinishEditing();
					((Button)dm.Controls.Find("btnOK", true)[0]).PerformClick();
				}
				else if (etap == 3 && skl.Nodes.Cast<TreeNode>().Any(w => w.Text.StartsWith("Algorytm 8")))
				{
					etap = 4;
					tv.SelectedNode = skl.Nodes.Cast<TreeNode>().First(w => w.Text.StartsWith("Algorytm 8"));
					drzewo.BeginInvoke((Action)(() => ((Button)drzewo.Controls.Find("btnZmien", true)[0]).PerformClick()));
				}
				else if (etap == 4 && dm != null)
				{
					zegar.Stop();
					// wiersz and kol were computed this tick from the reopened window's grid.
					pokazane = siatka.GetDataDisplay(wiersz, kol);
					skladnik = dm.Controls.Find("txtSkladnikObliczany", true)[0].Text;
					dm.Close(); drzewo.Close();
				}
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			// The value must be stored in Wart_Par6 of the new row as well as shown after
			// reopening.
			Assert.Equal("80", baza.PolDajStr("select Wart_Par6 from KPAlgorytmy where KodSkladn='T9ALG' and NrAlgorytmu=8"));
			Assert.Equal("80", pokazane);
			Assert.Equal("T9ALG", skladnik);
		}
	}
}
