// Test karty składników stałych (KPPLA_STALE.FrmPlaStale) otwartej z zadania "KPPLA - Kartoteki płacowe - okno wyboru"
// (CntrlKPPla.PokazPlacoweKartoteki) dla osoby wybranej w siatce: Dopisz, w oknie składnika kod, data od i wartość, OK -
// składnik stały dopisany tylko dla wybranej umowy osoby (CntrlKPPla.DopiszKPStaleSkladniki) i pokazany w karcie.
// Wiersze własne: osoba 900732 z umową T732, składnik T9K. Okna potrzebują ekranu (Xvfb).
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPPLA;
using Infra.KP.Kadry.KPPLA_STALE;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// The xUnit collection makes these tests run one after another rather than in parallel with
	/// other tests in "Czesc003". That matters because they all use the fixed rows of person
	/// 900732.
	/// </summary>
	[Collection("Czesc003")]
	public class KartaSkladnikowStalychTesty : IDisposable
	{
		/// <summary>
		/// This single database handle serves the constructor, Dispose, the inserts inside tests
		/// and the final count checks.
		/// </summary>
		readonly DostepBd baza = Baza.Dostep();

		public KartaSkladnikowStalychTesty()
		{
			// Removes any rows a run left behind without reaching Dispose, so the inserts below do
			// not hit keys that already exist.
			Dispose();
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1) values ('XKP', 900732, 'Stała', 'Ewa')");
			baza.PolBezW("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, TypSkPl) values ('T9K', 'S', 'Stały karty', 'S')");
			// Contract T732 starts on 2030-01-01, before the 2030-02-01 from-date that the
			// component window enters.
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', 900732, 'T732', 'P', 'NO', '2030-01-01')");
		}

		public void Dispose()
		{
			// Deleting by NrEwid also removes contract T732Z, which one test adds, and every
			// component saved through the card.
			foreach (string t in new[] { "KPStaleSkladniki", "KPKUPiC" }) baza.PolBezW("delete from " + t + " where NrEwid=900732");
			baza.PolBezW("delete from XSlSkPl where KodSkl='T9K'");
			// The person row goes last, after every row that carries its number.
			baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid=900732");
		}

		/// <summary>W oknie wyboru osób osoba 900732 wybrana i kliknięty przycisk "Stałe składniki płac" (po obsłudze zegara).</summary>
		static void KliknijStaleSkladniki(Form wybor)
		{
			Infra.Formy.InfraFlexGrid osoby = wybor.Controls.Find("gridOknoWyboruKP", true).OfType<Infra.Formy.InfraFlexGrid>().Single();
			// Data rows begin at Rows.Fixed. The row bound to NrEwid 900732 becomes current, and
			// Single fails if the person is missing or appears twice.
			osoby.Row = Enumerable.Range(osoby.Rows.Fixed, osoby.Rows.Count - osoby.Rows.Fixed)
				.Single(i => Convert.ToInt32(((DataRowView)osoby.Rows[i].DataSource)["NrEwid"]) == 900732);
			ToolStripButton przycisk = wybor.Controls.Find("toolPasekNarzedzi", true).OfType<ToolStrip>().Single().Items.OfType<ToolStripButton>().Single(b => b.Text == "Stałe\nskładniki płac");
			// The click is posted with BeginInvoke so it runs after the tick returns. The window
			// it opens would otherwise block inside the Tick handler and stop further ticks.
			wybor.BeginInvoke((Action)(() => przycisk.PerformClick()));
		}

		[Fact]
		public void KartaDopisujeSkladnikStalyWybranejUmowy()
		{
			string[] stale = DopiszT9KWKarcie();
			// The card was closed and disposed in step 2 of the helper, so no card window may
			// remain.
			Assert.Empty(Application.OpenForms.OfType<FrmPlaStale>());
			// Exactly one card row is expected, shaped "contract code value". The decimal
			// separator depends on the culture, so the entered "1234,50" matches either form.
			Assert.Matches(@"^T732 T9K 1234[.,]50$", Assert.Single(stale));
			// This counts across all persons, so any other T9K row would fail the check.
			Assert.Equal(1, baza.PolDajInt("select count(*) from KPStaleSkladniki where KodSkladnika='T9K'"));
		}

		[Fact]
		public void KartaDopisujeSkladnikDoUmowyTypuZWarunkowPoczatkowych()
		{
			// Osoba ma też umowę zlecenia rozpoczętą później: warunki początkowe "Umowy o pracę" / "Podstawowe" -
			// składnik stały trafia do umowy o pracę T732, nie do zlecenia (domyślnej umowy kontekstu).
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('2', 900732, 'T732Z', 'P', 'UZ', '2030-03-01')");
			string[] stale = DopiszT9KWKarcie();
			Assert.Matches(@"^T732 T9K 1234[.,]50$", Assert.Single(stale));
			// The saved row must belong to the employment contract "1 T732", not to the later
			// mandate contract T732Z.
			Assert.Equal("1 T732", baza.PolDajStr("select concat(TypUmowy, ' ', NrUmowy) from KPStaleSkladniki where NrEwid=900732"));
		}

		/// <summary>Karta osoby 900732 z warunkami początkowymi domyślnymi (umowy o pracę, podstawowe): Dopisz T9K 1234,50 od 2030-02-01;
		/// daje wiersze karty po dopisaniu (numer umowy, kod, wartość).</summary>
		private string[] DopiszT9KWKarcie()
		{
			// Builds a one-row permission table granting "KP" to the payroll module, enough for
			// the menu to offer the task.
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			upr.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlKPPla).Assembly);
			menu.Inicjuj();
			// Finds the menu position by class and method name; Single fails if it is absent or
			// repeated.
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPPla) && p.Metoda.Name == "PokazPlacoweKartoteki");
			string[] stale = null;
			// krok is a step counter. 0 waits for the selection window, 1 clicks Add on the card,
			// -1 waits while the posted click runs, 2 reads the card, and 3 closes the selection
			// window.
			int krok = 0, tykniecia = 0;
			// A WinForms Timer ticks on the UI thread, so the handler keeps running inside the
			// modal loops that menu.Wywolaj opens.
			Timer zegar = new Timer { Interval = 100 };
			zegar.Tick += delegate
			{
				FrmWyborOsobKPPLA wybor = Application.OpenForms.OfType<FrmWyborOsobKPPLA>().FirstOrDefault(o => o.Visible);
				FrmPlaStaleWarPocz warunki = Application.OpenForms.OfType<FrmPlaStaleWarPocz>().FirstOrDefault(o => o.Visible);
				FrmPlaStale karta = Application.OpenForms.OfType<FrmPlaStale>().FirstOrDefault(o => o.Visible);
				// The component window has no typed lookup here and is found by its caption.
				Form skladnik = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Składnik stały");
				// After 150 ticks (about 15 s at 100 ms) every open form is closed, newest first,
				// so a stuck flow ends with stale still null instead of hanging.
				if (++tykniecia > 150) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToArray()) f.Close(); }
				else if (skladnik != null)
				{
					// The component window is checked before the card because it sits modally on
					// top of it; the value is typed with a decimal comma.
					skladnik.Controls.Find("txtSkladnik", true).Single().Text = "T9K";
					((DateTimePicker)skladnik.Controls.Find("dtpOdDnia", true).Single()).Value = new DateTime(2030, 2, 1);
					skladnik.Controls.Find("txtWartosc", true).Single().Text = "1234,50";
					((Button)skladnik.Controls.Find("btnOK", true).Single()).PerformClick();
				}
				else if (karta != null && krok == 1)
				{
					// Dopisz otwiera okno modalne: poza zdarzeniem zegara; krok 2 po zamknięciu tego okna.
					krok = -1;
					Button dopisz = karta.Controls.Find("btnDopisz", true).OfType<Button>().SingleOrDefault();
					// Setting krok to 2 only after PerformClick returns, once the modal window has
					// closed, makes the next step read rows that include the addition.
					karta.BeginInvoke((Action)(() => { if (dopisz != null) dopisz.PerformClick(); krok = 2; }));
				}
				else if (karta != null && krok == 2)
				{
					krok = 3;
					// Reads the card's data set rather than the grid, producing strings such as
					// "T732 T9K 1234.50".
					stale = karta.Dane.KPStaleSkladniki.Select(r => r.NrUmowy + " " + r.KodSkladnika + " " + r.Wartosc).ToArray();
					// Closing the card returns control to the selection window, which step 3 then
					// closes.
					karta.Close();
					karta.Dispose();
				}
				else if (wybor != null && krok == 3) { zegar.Stop(); wybor.Close(); }
				else if (warunki != null) { warunki.WybranySkladnik = ""; warunki.DialogResult = DialogResult.OK; }
				else if (wybor != null && krok == 0)
				{
					// The step advances before the click is posted, so later ticks do not click
					// again.
					krok = 1;
					KliknijStaleSkladniki(wybor);
				}
			};
			zegar.Start();
			// Wywolaj blocks until the windows close, which is why the timer starts first. The
			// finally block disposes the timer even if the call throws.
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			// Processes messages still queued, such as posted closes, before the result is
			// returned.
			Application.DoEvents();
			return stale;
		}

		[Fact]
		public void KartaZmieniaIUsuwaSkladnikStalyOsoby()
		{
			// Składnik T9K osoby (100): w karcie wiersz wybrany, Zmień, w oknie składnika wartość 250, OK - siatka pokazuje 250;
			// Usuń, w pytaniu Yes - składnik usunięty (CntrlKPPla.ZmienKPStaleSkladniki / UsunKPStaleSkladniki).
			baza.PolBezW("insert into KPStaleSkladniki (NrEwid, TypUmowy, NrUmowy, KodSkladnika, Identyfikator, OdDnia, Wartosc, SyWaluty, IndeksK, Kategor) " +
				"values (900732, '1', 'T732', 'T9K', 1, '2030-02-01', 100, 'PLN', 0, '')");
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			upr.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlKPPla).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPPla) && p.Metoda.Name == "PokazPlacoweKartoteki");
			string poZmianie = null;
			// Steps run 1, -1, 3, 2, -1, 4, 5. Change is clicked, step 3 spends one tick before
			// returning to 2, step 2 reads the grid and clicks Delete, step 4 counts the rows and
			// closes the card, and step 5 closes the selection window. poUsunieciu stays -1 unless
			// step 4 is reached.
			int poUsunieciu = -1, krok = 0, tykniecia = 0;
			Timer zegar = new Timer { Interval = 100 };
			zegar.Tick += delegate
			{
				FrmWyborOsobKPPLA wybor = Application.OpenForms.OfType<FrmWyborOsobKPPLA>().FirstOrDefault(o => o.Visible);
				FrmPlaStaleWarPocz warunki = Application.OpenForms.OfType<FrmPlaStaleWarPocz>().FirstOrDefault(o => o.Visible);
				FrmPlaStale karta = Application.OpenForms.OfType<FrmPlaStale>().FirstOrDefault(o => o.Visible);
				Form skladnik = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Składnik stały");
				// The confirmation box is recognised by its type name, and its Yes button is
				// matched after removing the "&" mnemonic marker.
				Form pytanie = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
				if (++tykniecia > 150) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToArray()) f.Close(); }
				else if (pytanie != null) pytanie.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == "Yes").PerformClick();
				else if (skladnik != null)
				{
					// Only the value is changed to 250; the code and date stay as loaded for the
					// edited row.
					skladnik.Controls.Find("txtWartosc", true).Single().Text = "250";
					((Button)skladnik.Controls.Find("btnOK", true).Single()).PerformClick();
				}
				else if (karta != null && (krok == 1 || krok == 2))
				{
					// Zmień i Usuń otwierają okna modalne: poza zdarzeniem zegara.
					DataGridView siatka = (DataGridView)karta.Controls.Find("gridStale", true).Single();
					// Joins the formatted Wartosc cell of each grid row with spaces, so the single
					// row yields "250,00" or "250.00".
					if (krok == 2) poZmianie = string.Join(" ", siatka.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Single(c => c.OwningColumn.DataPropertyName == "Wartosc").FormattedValue));
					string nazwa = krok == 1 ? "btnZmien" : "btnUsun";
					// dalej is the step set once the modal window closes: 1 becomes 3 and 2
					// becomes 4.
					int dalej = krok + 2;
					krok = -1;
					Button przycisk = karta.Controls.Find(nazwa, true).OfType<Button>().SingleOrDefault();
					karta.BeginInvoke((Action)(() => { if (przycisk != null) przycisk.PerformClick(); krok = dalej; }));
				}
				else if (karta != null && krok == 3) krok = 2;
				else if (karta != null && krok == 4)
				{
					krok = 5;
					// This is the row count in the card data after the deletion, expected to be 0.
					poUsunieciu = karta.Dane.KPStaleSkladniki.Count;
					karta.Close();
					karta.Dispose();
				}
				else if (wybor != null && krok == 5) { zegar.Stop(); wybor.Close(); }
				else if (warunki != null) { warunki.WybranySkladnik = ""; warunki.DialogResult = DialogResult.OK; }
				else if (wybor != null && krok == 0)
				{
					krok = 1;
					KliknijStaleSkladniki(wybor);
				}
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			Application.DoEvents();
			Assert.Matches(@"^250[.,]00$", poZmianie);
			Assert.Equal(0, poUsunieciu);
			// Confirms the deletion also reached the database, not only the card's data set.
			Assert.Equal(0, baza.PolDajInt("select count(*) from KPStaleSkladniki where NrEwid=900732"));
		}
	}
}
