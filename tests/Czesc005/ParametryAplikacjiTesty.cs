// Testy zadań parametrów aplikacji (CntrlXParGlob): "Instaluj parametry testowe" dopisuje parametry VAT i
// InfraDok okresu firmy, a "Parametry VAT" (PokazSlownik500VAT; "Parametry aplikacji INFRA" i "Parametry
// InfraDok" idą tą samą drogą, PokazSlownik) otwiera okno FrmXParGlob z parametrami grupy z bazy. Start
// programu (MenuProgramu) uruchamia zadania. Test używa własnego okresu i usuwa jego parametry na końcu.
// Okno potrzebuje ekranu (DISPLAY, Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Start;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Okna")]
	public class ParametryAplikacjiTesty : IDisposable
	{
		/// <summary>
		/// Fixed period number used only by these tests. Every row they insert and every cleanup
		/// delete is keyed on it, so parameter rows of other periods are left alone.
		/// </summary>
		const int OkresTestu = 9737;
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		/// <summary>
		/// Field initializers run before the constructor body, so this holds the period that was
		/// current before UstawOkres replaced it. Dispose restores it.
		/// </summary>
		readonly XOkresy poprzedni = CntrlXOkresy.okresFirmy;

		/// <summary>
		/// xUnit builds a new instance for each test. Each test therefore gets a one-row permission
		/// table for login "TESTER", which the save tests later expect in the oper column. Each
		/// test also gets the test period set and an empty parameter set for that period.
		/// </summary>
		public ParametryAplikacjiTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			upr.SetBaza(baza);
			UstawOkres();
			// Deleting at start as well as in Dispose removes rows left by a run that never
			// reached Dispose.
			Usun();
		}

		/// <summary>
		/// Only okresO is filled in; the rest of the XOkresy object keeps its defaults.
		/// </summary>
		static void UstawOkres()
		{
			XOkresy okres = new XOkresy();
			okres.okresO = OkresTestu;
			CntrlXOkresy.UstawOkresUzytkownika(okres);
		}

		void Usun()
		{
			baza.PolBezW("delete from XParGlob where OkresO=@0", OkresTestu, DbType.Int16, 2);
		}

		/// <summary>
		/// Parameters are deleted first, then the earlier period is restored. Usun itself keys on
		/// the constant, not on the current period.
		/// </summary>
		public void Dispose()
		{
			Usun();
			CntrlXOkresy.UstawOkresUzytkownika(poprzedni);
		}

		[Fact]
		public void InstalacjaIParametryVatZMenu()
		{
			// Inicjuj must run before DajPozycje, which lists the tasks found in the assembly that
			// contains CntrlXParGlob.
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXParGlob).Assembly);
			menu.Inicjuj();
			// The period is set again after Inicjuj, so the test period is the one in effect when
			// the tasks run.
			UstawOkres();
			// Single throws unless exactly one menu item has this class and description. A renamed
			// or duplicated task fails here.
			menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXParGlob) && p.Opis == "Instaluj parametry testowe"), null);
			Assert.Equal("C", XParGlob.DajObiekt(OkresTestu, "50Jak%Vat").tekstParam);
			Assert.Equal("600IDK", XParGlob.DajObiekt(OkresTestu, "10ConStr").syGrupy);

			List<string> parametry = new List<string>();
			// A Windows Forms timer ticks through the message loop. The ticks therefore run while
			// the window opened by Wywolaj is pumping messages. Wywolaj returns only after the
			// handler closes that window.
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				// Okno tego testu (grupa 500VAT): inny test może mieć w tej chwili otwarte własne okno FrmXParGlob.
				FrmXParGlob okno = Application.OpenForms.OfType<FrmXParGlob>().FirstOrDefault(o => o.Controls.Find("dgMain", true).OfType<Infra.Formy.InfraFlexGrid>()
					.Any(g => g._DataView != null && ((DataView)g._DataView).Table.Rows.Cast<DataRow>().Any(r => Convert.ToString(r["SyGrupy"]).Trim() == "500VAT")));
				// No matching window yet: the next tick checks again 200 ms later.
				if (okno == null) return;
				// The timer is stopped before the window is touched, so a later tick cannot read
				// or close it a second time.
				zegar.Stop();
				Infra.Formy.InfraFlexGrid siatka = (Infra.Formy.InfraFlexGrid)okno.Controls.Find("dgMain", true)[0];
				// Each row becomes "group/param/value", for example "500VAT/50Jak%Vat/C" for the
				// row checked below.
				foreach (DataRowView r in (DataView)siatka._DataView)
					parametry.Add(r["SyGrupy"] + "/" + r["SyParam"] + "/" + r["TekstParam"]);
				okno.Close();
			};
			zegar.Start();
			// The finally block disposes the timer even when the task throws.
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXParGlob) && p.Opis == "Parametry VAT"), null); }
			finally { zegar.Dispose(); }

			Assert.Contains("500VAT/50Jak%Vat/C", parametry);
			// Every row must belong to 500VAT. The installed 600IDK row 10ConStr must therefore
			// not show in the VAT window.
			Assert.All(parametry, w => Assert.StartsWith("500VAT/", w));
		}

		[Fact]
		public void ParametrBezStatusuIListyPokazanyIZapisanyOK()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXParGlob).Assembly);
			menu.Inicjuj();
			UstawOkres();
			// Jak wiersz 10ConStr z 000_Infra/sql/050_xinfra.sql: bez statusu i listy wartości.
			new XParGlob(OkresTestu, "T1Str", 'S', "Słownik próbny", "500VAT", "VAT", "T1", "", "", true, "X", DateTime.Now).Dopisz();
			// Clears both columns on every row of the test period, which here is only T1Str.
			baza.PolBezW("update XParGlob set Status=null, TabelaListaWartosci=null where OkresO=@0", OkresTestu, DbType.Int16, 2);
			List<string> ekran = new List<string>();
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				// The first visible FrmXParGlob is taken, because the Tick handler cannot hold a
				// reference to the window.
				FrmXParGlob okno = Application.OpenForms.OfType<FrmXParGlob>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				zegar.Stop();
				Control siatka = okno.Controls.Find("dgMain", true)[0];
				ekran.Add(string.Join("|", Ekran.Naglowki(siatka)));
				// Searching for "|T1Str|" with separators on both sides matches the whole
				// parameter cell, not a value that merely contains the text.
				ekran.AddRange(Ekran.Wiersze(siatka).Where(w => w.Contains("|T1Str|")));
				// Both calls are queued and run in order once the tick returns: OK first, then
				// Close.
				okno.BeginInvoke(new Action(((Button)okno.Controls.Find("btnOK", true)[0]).PerformClick));
				okno.BeginInvoke(new Action(okno.Close));
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXParGlob) && p.Opis == "Parametry VAT"), null); }
			finally { zegar.Dispose(); }
			// One header line and the one T1Str row. Opis is empty, so the row ends with a bare
			// separator.
			Assert.Equal(new[] { "Grupa|Parametr|Nazwa parametru|Wartość|Opis", "VAT|T1Str|Słownik próbny|T1|" }, ekran.ToArray());
			// The row was inserted with operator "X". "TESTER", the login from upr, proves that OK
			// wrote the row again.
			Assert.Equal("TESTER", XParGlob.DajObiekt(OkresTestu, "T1Str").oper);
		}

		[Fact]
		public void WartoscParametruTekstowegoWpisanaWSiatceZapisanaOK()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXParGlob).Assembly);
			menu.Inicjuj();
			UstawOkres();
			new XParGlob(OkresTestu, "T2Chr", 'C', "Tekst próbny", "500VAT", "VAT", "C", "", "", true, "X", DateTime.Now).Dopisz();
			// krok counts ticks. Tick 0 starts editing; the later ticks wait for the editor and
			// then type the value.
			int krok = 0;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				FrmXParGlob okno = Application.OpenForms.OfType<FrmXParGlob>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				Infra.Formy.InfraFlexGrid siatka = (Infra.Formy.InfraFlexGrid)okno.Controls.Find("dgMain", true)[0];
				if (krok++ == 0)
				{
					// Data rows start after the fixed header rows. First throws if no row has
					// SyParam "T2Chr".
					int w = Enumerable.Range(siatka.Rows.Fixed, siatka.Rows.Count - siatka.Rows.Fixed).First(r => Convert.ToString(siatka[r, siatka.Cols["SyParam"].Index]) == "T2Chr");
					siatka.StartEditing(w, siatka.Cols["TekstParam"].Index);
					return;
				}
				// Jak pisanie użytkownika: tekst pola edycji zmienia się bez przypisania Text z kodu.
				TextBox pole = (TextBox)siatka.Editor;
				// The editor may not be shown yet on this tick, so the handler waits for the next
				// one.
				if (!pole.Visible) return;
				zegar.Stop();
				pole.SelectAll();
				// With everything selected, the old value "C" is replaced by "D".
				pole.SelectedText = "D";
				((Button)okno.Controls.Find("btnOK", true)[0]).PerformClick();
				// If OK left the window open, it is closed here so that Wywolaj can return.
				if (okno.Visible) okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXParGlob) && p.Opis == "Parametry VAT"), null); }
			finally { zegar.Dispose(); }
			Assert.Equal("D", XParGlob.DajObiekt(OkresTestu, "T2Chr").tekstParam);
		}

		[Fact]
		public void FormatStawkiVatInnyNizCLubDNieZapisanyOK()
		{
			// "Instaluj parametry testowe" zapisuje parametr jako "50Jak%Vat"; OK z wartością "X" ma odmówić zapisu.
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXParGlob).Assembly);
			menu.Inicjuj();
			UstawOkres();
			// Installation writes "C" for 50Jak%Vat in the test period; the test then tries to
			// change it.
			menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXParGlob) && p.Opis == "Instaluj parametry testowe"), null);
			List<string> komunikaty = new List<string>();
			int krok = 0;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				FrmXParGlob okno = Application.OpenForms.OfType<FrmXParGlob>().FirstOrDefault(f => f.Visible);
				// Ticks are skipped while a MessageBoxForm is open. Step 2 is therefore reached
				// only after the refusal message has gone.
				if (okno == null || Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm")) return;
				Infra.Formy.InfraFlexGrid siatka = (Infra.Formy.InfraFlexGrid)okno.Controls.Find("dgMain", true)[0];
				if (krok == 0)
				{
					krok++;
					// Okno pokazuje parametry wszystkich okresów: wiersz okresu testu.
					int w = Enumerable.Range(siatka.Rows.Fixed, siatka.Rows.Count - siatka.Rows.Fixed).First(r => siatka.Rows[r].DataSource is DataRowView v
						&& Convert.ToInt32(v["OkresO"]) == OkresTestu && Convert.ToString(v["SyParam"]) == "50Jak%Vat");
					siatka.StartEditing(w, siatka.Cols["TekstParam"].Index);
					return;
				}
				if (krok == 1)
				{
					// Same wait as in the previous test: the value can only be typed once the
					// editor is visible.
					TextBox pole = (TextBox)siatka.Editor;
					if (!pole.Visible) return;
					krok++;
					pole.SelectAll();
					pole.SelectedText = "X";
					// The click is queued so the tick ends first. The message it raises is then
					// shown from the window's own loop.
					okno.BeginInvoke(new Action(((Button)okno.Controls.Find("btnOK", true)[0]).PerformClick));
					return;
				}
				// Step 2: the message was shown and closed, and the window is still open, so the
				// test closes it.
				zegar.Stop();
				okno.Close();
			};
			zegar.Start();
			// Messages shown during the task are collected into komunikaty for the assertion
			// below.
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXParGlob) && p.Opis == "Parametry VAT"), null); }
				finally { zegar.Dispose(); }
			Assert.Contains(komunikaty, k => k.Contains("musi mieć wartość 'C' lub 'D'"));
			// After the refusal, the stored value is still the installed "C", not "X".
			Assert.Equal("C", XParGlob.DajObiekt(OkresTestu, "50Jak%Vat").tekstParam);
		}

		[Fact]
		public void ParametryInfraDokZPolaczeniemZeSchematuPrzyjmujaOK()
		{
			// Tekst połączenia z bazą dokumentów i grupa, jakie schemat (000_Infra/sql/050_xinfra.sql) daje okresowi firmy: okno
			// "Parametry InfraDok" pokazuje grupę, OK sprawdza połączenie, otwierając je, i zapisuje parametry.
			string polaczenie = baza.PolDajStr("select TekstParam from XParGlob where SyParam='10ConStr' and OkresO<>@0 order by OkresO limit 1", OkresTestu, DbType.Int16, 2);
			// The group name comes from the same row, so the test row copies both values from the
			// schema data.
			string grupa = baza.PolDajStr("select NaGrupy from XParGlob where SyParam='10ConStr' and OkresO<>@0 order by OkresO limit 1", OkresTestu, DbType.Int16, 2);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXParGlob).Assembly);
			menu.Inicjuj();
			UstawOkres();
			new XParGlob(OkresTestu, "10ConStr", 'S', "Połączenie z bazą dokumentów", "600IDK", grupa, polaczenie, "", "", true, "X", DateTime.Now).Dopisz();
			List<string> komunikaty = new List<string>(), wiersze = new List<string>();
			Timer zegar = new Timer { Interval = 200 };
			// OK is clicked only once. A second tick that still finds the window means the save
			// was refused.
			bool kliknieto = false;
			zegar.Tick += delegate
			{
				// OK raz; okno, które odmówiło zapisu (komunikat już zamknięty), zamyka test.
				FrmXParGlob okno = Application.OpenForms.OfType<FrmXParGlob>().FirstOrDefault(f => f.Visible);
				if (okno == null || Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm")) return;
				if (kliknieto) { zegar.Stop(); okno.Close(); return; }
				kliknieto = true;
				// Only the 10ConStr row is kept, matched as a whole cell as in the other tests.
				wiersze.AddRange(Ekran.Wiersze(okno.Controls.Find("dgMain", true)[0]).Where(w => w.Contains("|10ConStr|")));
				okno.BeginInvoke(new Action(((Button)okno.Controls.Find("btnOK", true)[0]).PerformClick));
			};
			zegar.Start();
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXParGlob) && p.Opis == "Parametry InfraDok"), null); }
				finally { zegar.Dispose(); }
			// No message means the connection check passed and nothing was refused.
			Assert.Empty(komunikaty);
			// The first column shows the group name copied from the schema row.
			Assert.Contains(wiersze, w => w.StartsWith("InfraDOK|10ConStr|"));
			// "TESTER" instead of the inserted "X" shows that OK saved the row.
			Assert.Equal("TESTER", XParGlob.DajObiekt(OkresTestu, "10ConStr").oper);
		}
	}
}
