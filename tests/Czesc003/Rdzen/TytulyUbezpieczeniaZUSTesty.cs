// Test zadania "Słownik tytułów ubezpieczenia ZUS" części 003 (Infra.KP.Slowniki.CntrlKPSLTytUZUS.KPSLTYTUZUSView):
// menu otwiera okno z tytułami z bazy i zasadami składek wskazanego tytułu, zmiana nazwy w oknie zmiany
// zapisuje się, a OK zwraca wskazany tytuł; definicje i zasady zmienia i usuwa okno, Usuń tytułu usuwa też jego zasady i definicje. Wiersze własne testu: tytuły 'T901', 'T902'. Okna potrzebują
// ekranu (Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Slowniki;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// The constructor seeds titles T901 and T902, one 1999 rule for T901 and the contribution type
	/// T9E that the rule uses. Usun also clears the definitions, algorithm-14 rows and components
	/// that some tests create.
	/// </summary>
	[Collection("Czesc003")]
	public class TytulyUbezpieczeniaZUSTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		void Usun()
		{
			// The pattern 'T90%' covers both seeded titles. The same pattern is used for rules and
			// definitions, so rows a test adds under T901 are removed too.
			baza.PolBezW("delete from KPSlTytUZUS where KodUbZUS like 'T90%'");
			baza.PolBezW("delete from KPSlSklZUS where KodUbZUS like 'T90%'");
			baza.PolBezW("delete from KPSlTytUZUSDef where KodUbZUS like 'T90%'");
			baza.PolBezW("delete from KPSlTypSkPl where TypSkPl='T9E'");
			// These three deletes clear what Algorytm14DefinicjiMaSkladnikDniUbezpieczenia inserts
			// directly or through the controller.
			baza.PolBezW("delete from KPAlgorytmy where KodSkladn='T9S'");
			baza.PolBezW("delete from XSlSkPl where KodSkl in ('T9S', 'T9U', 'T9N')");
		}

		public TytulyUbezpieczeniaZUSTesty()
		{
			Usun();
			// T902 stays in the grid when T901 is removed, so the removal test checks for one
			// missing code rather than an empty grid.
			baza.PolBezW("insert into KPSlTytUZUS (KodUbZUS, Nazwa) values ('T901', 'Tytuł próbny'), ('T902', 'Tytuł drugi')");
			// This is the single rule whose count the first test expects to be 1. The removal
			// tests expect it to be gone afterwards.
			baza.PolBezW("insert into KPSlSklZUS (KodUbZUS, StatusUb, TypSkladki, DataZmiany, ObowPlatnik, ObowUbezp) values ('T901', 'P', 'T9E', '1999-01-01', 'O', 'O')");
			baza.PolBezW("insert into KPSlTypSkPl (SySlowSkPl, TypSkPl, NazwaSkr) values ('U', 'T9E', 'Składka próbna')");
		}

		public void Dispose() { Usun(); }

		/// <summary>Prawa operatora PLACE do całego KP.</summary>
		private Uprawnienia Prawa()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			// The login PLACE is the operator that the saved titles, rules and definitions must
			// carry in their Oper column.
			Uprawnienia u = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			u.SetBaza(baza);
			return u;
		}

		/// <summary>Menu programu operatora PLACE z prawem do całego KP.</summary>
		private MenuProgramu Menu()
		{
			// Inicjuj is called before any task runs. The tests that call controllers directly
			// invoke Menu() only for this effect and discard the menu.
			MenuProgramu menu = new MenuProgramu(baza, Prawa(), typeof(CntrlKPSLTytUZUS).Assembly);
			menu.Inicjuj();
			return menu;
		}

		[Fact]
		public void OknoPokazujeTytulyZeSkladkamiZmianaZapisujeSieAOkZwracaTytul()
		{
			MenuProgramu menu = Menu();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPSLTytUZUS));
			Assert.Equal("Słownik tytułów ubezpieczenia ZUS", poz.Opis);

			// krok is a step counter. Each tick checks which windows are open and advances only
			// when the expected one has appeared or closed, so ticks that land while a dialog is
			// still opening or closing do nothing. skladki stays -1 if step 0 never runs.
			int krok = 0, skladki = -1;
			string[] naglowki = null;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				SLTytUzus okno = Application.OpenForms.OfType<SLTytUzus>().FirstOrDefault();
				SLTytUzusDopisz zmiana = Application.OpenForms.OfType<SLTytUzusDopisz>().FirstOrDefault();
				Button przycisk(Form f, string tekst) => f.Controls.OfType<Button>().Single(b => b.Text == tekst);
				if (krok == 0 && okno != null)
				{
					krok = 1;
					DataGridView grid = (DataGridView)okno.Controls.Find("gridTytuly", false)[0];
					DataGridViewRow w = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["KodUbZUS"].Value == "T901");
					// Making T901 the current row binds the rule grid to its rules, so the count
					// and headers are read for that title.
					grid.CurrentCell = w.Cells["KodUbZUS"];
					skladki = ((BindingSource)((DataGridView)okno.Controls.Find("gridSkladki", false)[0]).DataSource).Count;
					naglowki = Ekran.Naglowki((DataGridView)okno.Controls.Find("gridSkladki", false)[0]);
					// The click is posted with BeginInvoke, so this tick finishes before the click
					// runs, and later ticks handle the dialog that the click opens.
					okno.BeginInvoke((Action)(() => przycisk(okno, "Zmień").PerformClick()));
				}
				else if (krok == 1 && zmiana != null)
				{
					krok = 2;
					zmiana.Controls.Find("textNazwa", false)[0].Text = "Tytuł zmieniony";
					zmiana.BeginInvoke((Action)(() => przycisk(zmiana, "OK").PerformClick()));
				}
				else if (krok == 2 && zmiana == null && okno != null)
				{
					krok = 3;
					zegar.Stop();
					// OK on the title window ends the menu call, and the call returns the current
					// title row.
					przycisk(okno, "OK").PerformClick();
				}
			};
			zegar.Start();
			object wynik;
			try { wynik = menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }

			Assert.Equal(1, skladki);
			// Only the first five headers are compared in order. The type-and-name header only has
			// to appear somewhere.
			Assert.Equal(new[] { "Kod", "Status ubezpieczonego", "Typ składki", "Data zmiany", "Obowiązek płatnika" }, naglowki.Take(5));
			Assert.Contains("Typ i nazwa składki", naglowki);
			// The returned object is the typed dataset row of the current title, so its key must
			// be T901.
			Assert.Equal("T901", ((KPSLTYTUZUSDataSet.KPSlTytUZUSRow)wynik).KodUbZUS);
			Assert.Equal("Tytuł zmieniony", KPSlTytUZUS.DajObiekt("T901").nazwa);
			Assert.Equal("PLACE", baza.PolDajStr("select Oper from KPSlTytUZUS where KodUbZUS='T901'"));
		}

		[Fact]
		public void DopiszDefinicjeZapisujeDefinicjeTytuluIPokazujeJaWOknie()
		{
			MenuProgramu menu = Menu();
			int krok = 0;
			string widac = null;
			string[] etykiety = null;
			// wOknie stays false if step 0 never runs.
			bool wOknie = false;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				SLTytUzus okno = Application.OpenForms.OfType<SLTytUzus>().FirstOrDefault();
				SLTytUZUSDefDopisz def = Application.OpenForms.OfType<SLTytUZUSDefDopisz>().FirstOrDefault();
				if (krok == 0 && okno != null)
				{
					krok = 1;
					DataGridView grid = (DataGridView)okno.Controls.Find("gridTytuly", false)[0];
					grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["KodUbZUS"].Value == "T901").Cells["KodUbZUS"];
					// FirstOrDefault lets a missing button close the window, so the menu call
					// returns and the assertions fail instead of the test hanging.
					Button b = okno.Controls.OfType<Button>().FirstOrDefault(x => x.Text == "Dopisz definicję");
					// Every control must lie inside the client area and must not intersect any
					// other control. For n controls this checks n×n pairs and skips each control's
					// pair with itself.
					wOknie = okno.Controls.Cast<Control>().All(c => okno.ClientRectangle.Contains(c.Bounds) && okno.Controls.Cast<Control>().All(d => d == c || !d.Bounds.IntersectsWith(c.Bounds)));
					if (b == null) { zegar.Stop(); okno.Close(); }
					else okno.BeginInvoke((Action)(() => b.PerformClick()));
				}
				else if (krok == 1 && def != null)
				{
					krok = 2;
					// The labels are captured before the fields are filled.
					etykiety = def.Controls.OfType<Label>().Select(l => l.Text).ToArray();
					// txt0, txt2 and txt5 receive the type, insured component and payer percent
					// component. The SQL assertion reads back KodSklUbezp and KodProcSklPlatnik as
					// "T9S T9P".
					def.Controls.Find("txt0", false)[0].Text = "T9D";
					def.Controls.Find("txt2", false)[0].Text = "T9S";
					def.Controls.Find("txt5", false)[0].Text = "T9P";
					def.BeginInvoke((Action)(() => ((Button)def.Controls.Find("btnOK", false)[0]).PerformClick()));
				}
				else if (krok == 2 && def == null && okno != null)
				{
					zegar.Stop();
					DataGridView g = (DataGridView)okno.Controls.Find("gridDefinicje", false)[0];
					// Each grid row becomes "type component operator" and rows are joined with
					// ';'. The one expected definition gives "T9D T9S PLACE" with no separator.
					widac = string.Join(";", g.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["TypSkladki"].FormattedValue + " " + r.Cells["KodSklUbezp"].FormattedValue + " " + r.Cells["Oper"].FormattedValue));
					okno.Close();
				}
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPSLTytUZUS)), null); } finally { zegar.Dispose(); }

			Assert.Equal("T9S T9P", baza.PolDajStr("select concat(KodSklUbezp, ' ', KodProcSklPlatnik) from KPSlTytUZUSDef where KodUbZUS='T901' and TypSkladki='T9D'"));
			// Operator zapisu definicji: login, jak przy tytułach i zasadach.
			Assert.Equal("T9D T9S PLACE", widac);
			Assert.True(wOknie);
			// Pola stóp to kody składników procentu (czyta je algorytm 14 i etap ubezpieczeń), nie stopy.
			Assert.Contains("Składnik stopy ubezpieczonego", etykiety);
			Assert.Contains("Składnik stopy płatnika", etykiety);
		}

		[Fact]
		public void ZmienDefinicjeIUsunZasadeZapisujaSieIWidacJeWOknie()
		{
			// This is the one definition the change step edits. The column list gives every other
			// field an empty string.
			baza.PolBezW("insert into KPSlTytUZUSDef (KodUbZUS, TypSkladki, OdDnia, KodDniUbezp, KodSklUbezp, KodProcSklUbezp, KodSklPlatnik, KodProcSklPlatnik, KluczPodstawy)"
				+ " values ('T901', 'T9D', '2026-01-01', '', 'T9S', '', '', 'T9P', '')");
			MenuProgramu menu = Menu();
			int krok = 0, zasady = -1;
			string definicje = null;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				SLTytUzus okno = Application.OpenForms.OfType<SLTytUzus>().FirstOrDefault();
				SLTytUZUSDefDopisz def = Application.OpenForms.OfType<SLTytUZUSDefDopisz>().FirstOrDefault();
				// The question box is found as a visible form whose type is declared inside
				// MessageBox, because it is not a named form class of the program.
				Form pytanie = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().DeclaringType == typeof(MessageBox));
				// If the button is missing, the window is closed so the menu call returns and the
				// assertions fail.
				void kliknij(string tekst)
				{
					Button b = okno.Controls.OfType<Button>().FirstOrDefault(x => x.Text == tekst);
					if (b == null) { zegar.Stop(); okno.Close(); }
					else okno.BeginInvoke((Action)(() => b.PerformClick()));
				}
				if (krok == 0 && okno != null)
				{
					krok = 1;
					DataGridView grid = (DataGridView)okno.Controls.Find("gridTytuly", false)[0];
					grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["KodUbZUS"].Value == "T901").Cells["KodUbZUS"];
					kliknij("Zmień definicję");
				}
				else if (krok == 1 && def != null)
				{
					krok = 2;
					def.Controls.Find("txt2", false)[0].Text = "T9X";
					def.BeginInvoke((Action)(() => ((Button)def.Controls.Find("btnOK", false)[0]).PerformClick()));
				}
				else if (krok == 2 && def == null && okno != null)
				{
					krok = 3;
					DataGridView g = (DataGridView)okno.Controls.Find("gridDefinicje", false)[0];
					definicje = string.Join(";", g.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["TypSkladki"].FormattedValue + " " + r.Cells["KodSklUbezp"].FormattedValue));
					// The only rule of T901 is the 1999 one, so removing the current rule leaves
					// the grid and the table with none.
					kliknij("Usuń zasadę");
				}
				else if (krok == 3 && pytanie != null)
				{
					krok = 4;
					// Setting DialogResult on the shown modal box closes it with Yes, which
					// confirms the removal.
					pytanie.DialogResult = DialogResult.Yes;
				}
				else if (krok == 4 && pytanie == null && okno != null)
				{
					zegar.Stop();
					// The row count is read after the question has closed, and zero means the grid
					// no longer shows the removed rule.
					zasady = ((DataGridView)okno.Controls.Find("gridSkladki", false)[0]).Rows.Count;
					okno.Close();
				}
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPSLTytUZUS)), null); } finally { zegar.Dispose(); }

			Assert.Equal("T9D T9X", definicje);
			Assert.Equal("T9X", baza.PolDajStr("select KodSklUbezp from KPSlTytUZUSDef where KodUbZUS='T901' and TypSkladki='T9D'"));
			Assert.Equal(0, zasady);
			Assert.Equal(0, baza.PolDajInt("select count(*) from KPSlSklZUS where KodUbZUS='T901'"));
		}

		/// <summary>Okno tytułów z menu, tytuł T901 wskazany, w siatce siatka wskazany wiersz wybrany przez wybierz, przycisk
		/// przycisk; w jego dialogu typu T wDialogu (zmiana) i OK. Daje opis wiersza wskazanego w siatce po zamknięciu dialogu.</summary>
		string WskazanyPoZmianie<T>(string siatka, Func<DataGridView, DataGridViewRow> wybierz, string przycisk, Action<T> wDialogu, Func<T, Button> ok, Func<DataGridViewRow, string> opis) where T : Form
		{
			MenuProgramu menu = Menu();
			int krok = 0;
			string wskazana = null;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				SLTytUzus okno = Application.OpenForms.OfType<SLTytUzus>().FirstOrDefault();
				// The dialog is looked up by the type parameter, so the same steps serve the rule
				// dialog and the definition dialog.
				T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
				if (krok == 0 && okno != null)
				{
					krok = 1;
					DataGridView grid = (DataGridView)okno.Controls.Find("gridTytuly", false)[0];
					grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["KodUbZUS"].Value == "T901").Cells["KodUbZUS"];
					DataGridView wiersze = (DataGridView)okno.Controls.Find(siatka, false)[0];
					// The title is selected first so that the chosen grid holds T901's rows before
					// wybierz picks one.
					wiersze.CurrentCell = wybierz(wiersze).Cells[0];
					okno.BeginInvoke((Action)(() => okno.Controls.OfType<Button>().Single(b => b.Text == przycisk).PerformClick()));
				}
				else if (krok == 1 && dialog != null)
				{
					krok = 2;
					wDialogu(dialog);
					dialog.BeginInvoke((Action)(() => ok(dialog).PerformClick()));
				}
				else if (krok == 2 && dialog == null && okno != null)
				{
					zegar.Stop();
					// CurrentRow can be null when the grid has no current row. In that case the
					// method returns null and the caller's equality check fails.
					DataGridViewRow w = ((DataGridView)okno.Controls.Find(siatka, false)[0]).CurrentRow;
					wskazana = w == null ? null : opis(w);
					okno.Close();
				}
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPSLTytUZUS)), null); } finally { zegar.Dispose(); }
			return wskazana;
		}

		[Fact]
		public void DopisanieDefinicjiOIstniejacymKluczuZapisujeNowyKodDni()
		{
			// Definicja T901/T9D od 2026-01-01 z kodem dni T9A; zapis dopisania definicji o tym kluczu z kodem dni T9N.
			baza.PolBezW("insert into KPSlTytUZUSDef (KodUbZUS, TypSkladki, OdDnia, KodDniUbezp, KodSklUbezp, KodProcSklUbezp, KodSklPlatnik, KodProcSklPlatnik, KluczPodstawy)"
				+ " values ('T901', 'T9D', '2026-01-01', 'T9A', 'T9S', '', '', 'T9P', '')");
			// Menu() runs only for Inicjuj, and its result is unused.
			Menu();
			Uprawnienia u = Prawa();
			KPSlTytUZUSDef def = new KPSlTytUZUSDef { kodUbZUS = "T901", typSkladki = "T9D", odDnia = new DateTime(2026, 1, 1), kodDniUbezp = "T9N", kodSklUbezp = "T9S", kodProcSklPlatnik = "T9P" };
			string wagaU, wagaP;
			// The definition has the same title, type and start date as the inserted row, so the
			// save must update its days code from T9A to T9N. The two out values and the last two
			// arguments are not checked.
			CntrlKPSlTytUZUSDef.DajUchwyt(u).KPSlTytUZUSDef_Zapisz(def, out wagaU, out wagaP, false, null);
			Assert.Equal("T9N", baza.PolDajStr("select KodDniUbezp from KPSlTytUZUSDef where KodUbZUS='T901' and TypSkladki='T9D'"));
		}

		[Fact]
		public void Algorytm14DefinicjiMaSkladnikDniUbezpieczenia()
		{
			// Algorytm 14 składki T9S ze stopy T9U, jak go dopisuje zapis definicji z kodem dni T9N: składnik ilości to dni.
			baza.PolBezW("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, NazwaDoPaska, RodzajMiaryEw, TypSkPl, SyWaluty, KolejnoscOblicz, KolejnoscPotrac, NrTablicyKP) values"
				+ " ('T9S', 'S', 'Składka', 'Skł', 'W', 'Z', 'PLN', 5, 1, 0), ('T9U', 'U', '% skł.', '%Skł', 'P', 'OE', 'PLN', 0, 0, 0), ('T9N', 'S', 'Dni', 'Dni', 'I', 'Z', 'PLN', 0, 0, 0)");
			Menu();
			Uprawnienia u = Prawa();
			// The components are passed in the order contribution, rate, days, followed by an
			// empty string, a description and a value with a decimal comma.
			new CntrlKPAlgorytmy(u).KPAlgorytm14_Dopisz("T9S", "T9U", "T9N", "", "Współczynnik obliczenia dla ubezpieczonego", "50,00");
			Assert.Equal("T9N", baza.PolDajStr("select KodSklIlosc from KPAlgorytmy where KodSkladn='T9S' and NrAlgorytmu=14"));
		}

		[Fact]
		public void ZmianaDrugiejZasadyZostawiaJaWskazana()
		{
			// Tytuł T901 z dwiema zasadami (1999 i 2005); wskazana druga, Zmień zasadę (płatnik D), OK: wskazana zostaje
			// zmieniona zasada (była pierwsza).
			baza.PolBezW("insert into KPSlSklZUS (KodUbZUS, StatusUb, TypSkladki, DataZmiany, ObowPlatnik, ObowUbezp) values ('T901', 'P', 'T9E', '2005-01-01', 'O', 'O')");
			string wskazana = WskazanyPoZmianie<SLSklZUSDopisz>("gridSkladki", g => g.Rows[1], "Zmień zasadę",
				d => ((ComboBox)d.Controls.Find("comboPłatnik", false)[0]).SelectedItem = "D", d => d.Controls.OfType<Button>().Single(b => b.Text == "OK"),
				w => w.Cells["DataZmiany"].FormattedValue + " " + w.Cells["ObowPlatnik"].FormattedValue);
			// The date is formatted day.month.year and followed by the payer obligation that was
			// chosen in the dialog.
			Assert.Equal("01.01.2005 D", wskazana);
		}

		[Fact]
		public void ZmianaDrugiejDefinicjiZostawiaJaWskazana()
		{
			// Tytuł T901 z dwiema definicjami (T9D, T9F); wskazana druga, Zmień definicję (składnik ubezpieczonego T9X), OK:
			// wskazana zostaje zmieniona definicja (była pierwsza).
			baza.PolBezW("insert into KPSlTytUZUSDef (KodUbZUS, TypSkladki, OdDnia, KodDniUbezp, KodSklUbezp, KodProcSklUbezp, KodSklPlatnik, KodProcSklPlatnik, KluczPodstawy)"
				+ " values ('T901', 'T9D', '2026-01-01', '', 'T9S', '', '', 'T9P', ''), ('T901', 'T9F', '2026-01-01', '', 'T9S', '', '', 'T9P', '')");
			// The T9F row is chosen by its type value, not by its position, so grid order does not
			// matter.
			string wskazana = WskazanyPoZmianie<SLTytUZUSDefDopisz>("gridDefinicje", g => g.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["TypSkladki"].Value == "T9F"), "Zmień definicję",
				d => d.Controls.Find("txt2", false)[0].Text = "T9X", d => (Button)d.Controls.Find("btnOK", false)[0],
				w => w.Cells["TypSkladki"].FormattedValue + " " + w.Cells["KodSklUbezp"].FormattedValue);
			Assert.Equal("T9F T9X", wskazana);
		}

		[Fact]
		public void UsuniecieTytuluUsuwaJegoZasadyIDefinicje()
		{
			// Only four columns are given, and the other columns take their table defaults.
			baza.PolBezW("insert into KPSlTytUZUSDef (KodUbZUS, TypSkladki, OdDnia, KodSklUbezp) values ('T901', 'T9D', '2026-01-01', 'T9S')");
			MenuProgramu menu = Menu();
			string[] tytuly = null;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				SLTytUzus okno = Application.OpenForms.OfType<SLTytUzus>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				DataGridView grid = (DataGridView)okno.Controls.Find("gridTytuly", false)[0];
				grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["KodUbZUS"].Value == "T901").Cells["KodUbZUS"];
				// No question box is handled here, and the codes are read straight after the
				// click. The removal must therefore show in the grid without further input.
				okno.Controls.OfType<Button>().Single(b => b.Text == "Usuń").PerformClick();
				tytuly = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["KodUbZUS"].Value).ToArray();
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPSLTytUZUS)), null); } finally { zegar.Dispose(); }

			Assert.DoesNotContain("T901", tytuly);
			Assert.Equal(0, baza.PolDajInt("select count(*) from KPSlSklZUS where KodUbZUS='T901'"));
			Assert.Equal(0, baza.PolDajInt("select count(*) from KPSlTytUZUSDef where KodUbZUS='T901'"));
		}
	}
}
