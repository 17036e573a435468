// Test zadania "Raporty płacowe" części 003 (Infra.KP.RaportyPlacowe.CntrlRaportyPlacowe.KPPLA_RAPORTY_R4): start
// programu (MenuProgramu) otwiera okno wykazu raportów z definicją zapisaną w bazie; raport z kolumną składnika i kolumną
// wyrażenia K1*2 i kolumną tekstu, wybrany w wykazie na marzec (rok własnego okresu), przyciskiem Drukuj daje podgląd z wierszami osoby:
// suma składnika z listy płac, wyrażenie podwojone i tekst kolumny. Wiersze własne: osoba 900983, składnik T9983, raporty testu.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.RaportyPlacowe;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// xUnit runs the classes of one named collection one after another, never in parallel with
	/// each other; these tests need that because they share one database and search
	/// Application.OpenForms for their windows.
	/// </summary>
	[Collection("Czesc003")]
	public class RaportyPlacoweTesty : IDisposable
	{
		/// <summary>
		/// xUnit creates a new instance for every test method, so each test gets its own title and
		/// year, and Dispose cleans up after that one test.
		/// </summary>
		readonly DostepBd baza = Baza.Dostep();
		/// <summary>
		/// The six-digit random suffix keeps the title unique per run, e.g. "Raport testowy
		/// 482913"; Dispose finds the report rows only through this title.
		/// </summary>
		readonly string tytul = "Raport testowy " + new Random().Next(100000, 999999);
		// Rok własnego okresu firmy (statystyka miesięczna raportu wymaga okresu obrachunkowego miesiąca).
		readonly int rok = 2300 + new Random().Next(200);

		/// <summary>
		/// Column rows are deleted before title rows because their delete finds report numbers
		/// through KPRaportyTytuly; in the other order the subquery would find nothing and the
		/// columns would stay. Person 900983 rows, the year's period and the statistics rows are
		/// removed even when the test stopped before writing them.
		/// </summary>
		public void Dispose()
		{
			baza.PolBezW("delete from KPRaportyKolumny where SyRaportu='R4' AND NrRaportu in (select NrRaportu from KPRaportyTytuly where SyRaportu='R4' AND TytulRaportu=@0)", tytul, DbType.String, tytul.Length);
			baza.PolBezW("delete from KPRaportyTytuly where SyRaportu='R4' AND TytulRaportu=@0", tytul, DbType.String, tytul.Length);
			baza.PolBezW("delete from KPWyplatySkladniki where NrEwid=900983");
			baza.PolBezW("delete from KPWyplatyOsoby where NrEwid=900983");
			baza.PolBezW("delete from KPKHP where NrEwid=900983");
			baza.PolBezW("delete from KPKUPiC where NrEwid=900983");
			baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid=900983");
			baza.PolBezW("delete from XOkresy where OkresO=@0", rok, DbType.Int32, 4);
			// Statistics rows are keyed by rok * 100 + 3, e.g. 235003 when rok is 2350, which
			// matches the March range the tests print.
			foreach (string t in new[] { "KPStArchS", "KPStZatrS", "KPStZatrSOs" })
				baza.PolBezW("delete from " + t + " where LpNaliczenia=@0", rok * 100 + 3, DbType.Int32, 4);
		}

		/// <summary>
		/// Builds a permission table with one row that grants the given module ("T" in Given) and
		/// binds it to the test's database; "XX" is used to show that the menu entry is refused.
		/// </summary>
		Uprawnienia Prawa(string modul)
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add(modul, "T");
			Uprawnienia u = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			u.SetBaza(baza);
			return u;
		}

		/// <summary>
		/// Three columns numbered 1 to 3: kind S sums component T9983, kind O evaluates K1*2 over
		/// column 1 (the first test expects 125.50 doubled to 251.00), and kind T prints fixed
		/// text; the number of the stored report is returned.
		/// </summary>
		int Definiuj(CntrlRaportyPlacowe cntrl)
		{
			var kolumny = new DSRaportyPlacoweDefinicja().KPRaportyKolumny;
			kolumny.AddKPRaportyKolumnyRow(1, "S", "T9983", "Składnik");
			kolumny.AddKPRaportyKolumnyRow(2, "O", "K1*2", "Podwójnie");
			kolumny.AddKPRaportyKolumnyRow(3, "T", "Uwaga testu", "Tekst");
			return cntrl.DopiszDefinicjeRaportu(tytul, false, kolumny).nrRaportu;
		}

		/// <summary>Raport testu (kolumna składnika i wyrażenie K1*2), własny okres firmy i wypłata osoby 900983 z marca.</summary>
		int Dane()
		{
			// The report is defined first, then a period spanning the whole year rok, the person
			// record and one March list with two T9983 rows of 100 and 25.5, so the report sums
			// them to 125.50; the returned number lets the UI tests check which report was chosen.
			int nr = Definiuj(CntrlRaportyPlacowe.DajUchwyt(Prawa("HR")));
			new Infra.XInfra.XOkresy(rok, new DateTime(rok, 1, 1), new DateTime(rok, 12, 31), "ROK TESTOWY", "TESTER", DateTime.Now, "TESTER", DateTime.Now).Dodaj();
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1) values ('XKP', 900983, 'Raportowa', 'Ewa')");
			baza.PolBezW("insert into KPWyplatyOsoby (OkresO, RejestrLP, RokObrach, McObrach, NrListy, NrEwid, NrUmowyWyplaty, TypUmowy) values (@0, 'P', @1, 3, 1, 900983, 'R1', '1')",
				rok, DbType.Int32, 4, rok, DbType.Int32, 4);
			baza.PolBezW("insert into KPWyplatySkladniki (OkresO, RejestrLP, RokObrach, McObrach, NrListy, IdPozycjiLP, NrEwid, NrUmowyWyplaty, TypUmowy, KodSkPl, WartoscLP, WartoscBilansowa) values "
				+ "(@0, 'P', @1, 3, 1, 998301, 900983, 'R1', '1', 'T9983', 100, 100), (@0, 'P', @1, 3, 1, 998302, 900983, 'R1', '1', 'T9983', 25.5, 25.5)",
				rok, DbType.Int32, 4, rok, DbType.Int32, 4);
			return nr;
		}

		[Fact]
		public void MenuOtwieraWykazRaportow()
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa("HR"), typeof(CntrlRaportyPlacowe).Assembly);
			// Single throws unless exactly one menu entry maps to
			// CntrlRaportyPlacowe.KPPLA_RAPORTY_R4, so a missing or duplicated entry fails here.
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlRaportyPlacowe) && p.Metoda.Name == "KPPLA_RAPORTY_R4");
			Assert.Equal("Raporty płacowe", pozycja.Opis);
			// A second menu, built with only the "XX" permission, must refuse the same entry.
			Assert.False(new MenuProgramu(baza, Prawa("XX"), typeof(CntrlRaportyPlacowe).Assembly).CzyDozwolona(pozycja));
			menu.Inicjuj();
			int nr = Dane();

			// Okno wykazu z menu: raport testu wybrany w wykazie, okres marzec, Drukuj -> podgląd wydruku.
			string[] tytuly = null;
			string naglowki = null;
			// The window is driven from a WinForms timer, whose Tick runs on the UI thread while
			// the window's message loop is active; it polls every 200 ms until a visible
			// FrmRaportyPlacoweWykaz exists, then stops so the handler acts only once.
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				FrmRaportyPlacoweWykaz okno = Application.OpenForms.OfType<FrmRaportyPlacoweWykaz>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				zegar.Stop();
				DataGridView raporty = (DataGridView)okno.Controls.Find("dgRaporty", true)[0];
				// Titles and visible headers (in DisplayIndex order) are read before anything is
				// selected, so the asserts see the list as the window loaded it.
				tytuly = raporty.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells["TytulRaportu"].Value)).ToArray();
				naglowki = string.Join("|", raporty.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).Select(c => c.HeaderText));
				DataGridViewRow wiersz = raporty.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells["TytulRaportu"].Value) == tytul);
				// The row is made both current and selected before WybranyNr is read; both date
				// pickers get 1 March of rok, so the range is that single month.
				raporty.CurrentCell = wiersz.Cells[0];
				wiersz.Selected = true;
				foreach (string nazwa in new[] { "dtpOd", "dtpDo" })
					((DateTimePicker)okno.Controls.Find(nazwa, true)[0]).Value = new DateTime(rok, 3, 1);
				Button drukuj = (Button)okno.Controls.Find("btnDrukuj", true)[0];
				// Drukuj is clicked only when the window reports the test's report number;
				// otherwise no preview is produced and the asserts on podglad fail instead of
				// checking another report.
				if (okno.WybranyNr == nr) drukuj.PerformClick();
				// Closing the window ends its message loop, which lets menu.Wywolaj return.
				okno.Close();
			};
			zegar.Start();
			string podglad;
			// The timer is disposed in finally, so it stops ticking even if the call throws; the
			// text returned by Podglad is what the asserts search.
			try { podglad = ListaPlacObliczeniaTesty.Podglad(() => menu.Wywolaj(pozycja, null)); } finally { zegar.Dispose(); }
			Assert.Contains(tytul, tytuly);
			// The grid must show exactly these three visible columns in this order, joined with
			// "|".
			Assert.Equal("Numer raportu|Tytuł|Prywatny", naglowki);
			// Nagłówek wydruku: tytuł raportu i nagłówki kolumn.
			Assert.Contains(tytul, podglad);
			Assert.Contains("Opis składników", podglad);
			// Wiersze osoby: składnik (100 + 25,50) i wyrażenie K1*2 podwojone.
			string[] wydruk = podglad.Split('\n');
			// 100 + 25.5 gives 125.50; the regex accepts a dot or a comma, so the check holds
			// under either decimal separator.
			Assert.Contains(wydruk, l => l.Contains("Raportowa") && l.Contains("T9983") && System.Text.RegularExpressions.Regex.IsMatch(l, @"125[.,]50"));
			// The K1*2 column doubles 125.50 to 251.00 on a line of the same person.
			Assert.Contains(wydruk, l => l.Contains("Raportowa") && l.Contains("Podwójnie") && System.Text.RegularExpressions.Regex.IsMatch(l, @"251[.,]00"));
			Assert.Contains(wydruk, l => l.Contains("Raportowa") && l.Contains("Tekst") && l.Contains("Uwaga testu"));
		}

		[Fact]
		public void OknoDopisujeRaportZKolumnaWpisanaWSiatce()
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa("HR"), typeof(CntrlRaportyPlacowe).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlRaportyPlacowe) && p.Metoda.Name == "KPPLA_RAPORTY_R4");
			// An exception inside the Tick handler is stored instead of thrown, so the window is
			// still closed below and the call returns; Assert.Null then reports it.
			Exception blad = null;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				FrmRaportyPlacoweWykaz okno = Application.OpenForms.OfType<FrmRaportyPlacoweWykaz>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				zegar.Stop();
				try
				{
					((Button)okno.Controls.Find("btnNowy", true)[0]).PerformClick();
					okno.Controls.Find("tbxTytul", true)[0].Text = tytul;
					// Nowy wiersz siatki kolumn: klik w "Rodzaj", wybór "Składnik płacowy", składnik, nagłówek, Enter.
					DataGridView kolumny = (DataGridView)okno.Controls.Find("dgKolumny", true)[0];
					// NewRowIndex is the grid's empty append row; cells 1, 2 and 3 get kind S,
					// component T9983 and the header text, in that order.
					int nowy = kolumny.NewRowIndex;
					foreach (var k in new[] { new[] { "1", "S" }, new[] { "2", "T9983" }, new[] { "3", "Składnik" } })
					{
						kolumny.CurrentCell = kolumny.Rows[nowy].Cells[int.Parse(k[0])];
						kolumny.BeginEdit(true);
						// A combo-box editor is set through SelectedValue (the stored code, here
						// "S"), any other editor through Text; NotifyCurrentCellDirty(true) marks
						// the cell as changed so the value is committed when the current cell
						// moves on.
						if (kolumny.EditingControl is ComboBox) ((ComboBox)kolumny.EditingControl).SelectedValue = k[1];
						else kolumny.EditingControl.Text = k[1];
						kolumny.NotifyCurrentCellDirty(true);
					}
					// Moving the current cell to the following row commits the last edit before
					// Dopisz reads the grid; that row exists because editing the append row makes
					// the grid add a new one.
					kolumny.CurrentCell = kolumny.Rows[nowy + 1].Cells[1];
					((Button)okno.Controls.Find("btnDopisz", true)[0]).PerformClick();
				}
				catch (Exception ex) { blad = ex; }
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); } finally { zegar.Dispose(); }
			Assert.Null(blad);
			// Exactly one column must be stored for the title; its number, kind, component and
			// header are compared after each value is trimmed.
			DataTable dt = baza.PolDajDT_DA("select k.LpKolumny, k.SyKolumny, k.OpisKolumny, k.OpisNaglowek from KPRaportyKolumny k join KPRaportyTytuly t on t.SyRaportu=k.SyRaportu AND t.NrRaportu=k.NrRaportu"
				+ " where t.SyRaportu='R4' AND t.TytulRaportu=@0", tytul, DbType.String, tytul.Length);
			Assert.Equal(1, dt.Rows.Count);
			Assert.Equal("1 S T9983 Składnik", string.Join(" ", dt.Rows[0].ItemArray.Select(o => Convert.ToString(o).Trim())));
		}

		[Fact]
		public void KartotekaZarobkowaDrukujeWierszeWybranegoRaportu()
		{
			new MenuProgramu(baza, Prawa("KP"), typeof(CntrlRaportyPlacowe).Assembly).Inicjuj();
			int nr = Dane();
			// The contract and employment-history rows start on 1 January of rok, before the
			// printed March range.
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', 900983, 'R1', 'P', 'UP', @0)", new DateTime(rok, 1, 1), DbType.DateTime, 8);
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany) values (900983, '1', 'R1', @0, 'U')", new DateTime(rok, 1, 1), DbType.DateTime, 8);
			// Warunki wydruku (raport testu, marzec), osoby do wydruku (OK), podgląd wydruku.
			string osoby = null;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				Form okno = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.StartsWith("FrmPlaZarobkiDruk"));
				// This is the person-choice dialog: its grid headers are recorded and DialogResult
				// OK closes it; the timer keeps running because this dialog and the conditions
				// window both need it.
				if (okno is Infra.KP.Kadry.KPPLA_ZAROBKI.FrmPlaZarobkiDruk_WyborOsob) { osoby = string.Join("|", Ekran.Naglowki(okno.Controls.Find("gridOsoby", true)[0])); okno.DialogResult = DialogResult.OK; return; }
				// Tag marks the conditions window as already filled, so later ticks leave it alone
				// while it stays open behind the dialogs it starts.
				if (okno == null || okno.Tag != null) return;
				okno.Tag = true;
				// Combo items are matched by their text "number title", e.g. "12 Raport testowy
				// 482913", in every combo box placed directly on the form.
				foreach (ComboBox c in okno.Controls.OfType<ComboBox>()) foreach (object o in c.Items) if (o.ToString() == nr + " " + tytul) c.SelectedItem = o;
				((DateTimePicker)okno.Controls.Find("dtpOd", true)[0]).Value = new DateTime(rok, 3, 1);
				((DateTimePicker)okno.Controls.Find("dtpDo", true)[0]).Value = new DateTime(rok, 3, 31);
				// BeginInvoke posts the click so that it runs after this handler returns rather
				// than inside it.
				okno.BeginInvoke((Action)(() => ((Button)okno.AcceptButton).PerformClick()));
			};
			zegar.Start();
			string podglad;
			// The print action is called directly on the payroll controller, not through the menu.
			try { podglad = ListaPlacObliczeniaTesty.Podglad(() => new Infra.KP.Kadry.KPPLA.CntrlKPPla(Prawa("KP")).KPPLA_WYPLATY_AkcjeZbiorowe_DRUK(null)); } finally { zegar.Dispose(); }
			Assert.Equal("Nr ewidencyjny|Nazwisko|Imię|Wybór", osoby);
			// Nagłówek osoby i wiersz kolumny składnika raportu.
			Assert.Contains("900983  Raportowa Ewa", podglad);
			// The component line must carry the March sum 125.50.
			Assert.Contains(podglad.Split('\n'), l => l.Contains("T9983") && System.Text.RegularExpressions.Regex.IsMatch(l, @"125[.,]50"));
		}
	}
}
