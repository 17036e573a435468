// Test zadania "Tabela kursów walut" (CntrlXTabKursowWalut.PokazSlownik): start programu (MenuProgramu)
// uruchamia zadanie, okno FrmXTabKursowWalut pokazuje tabele kursów banków okresu i kursy wybranej tabeli
// (XTabKursowWalut z nazwą waluty) pod pasem tabel banków; oraz reguła kursu średniego, gdy bazie go brak: kurs z ostatniej tabeli
// źródła kursów średnich (zastępca czyta plik w katalogu INFRA_USLUGI) nie późniejszej niż dzień, zapisany
// pod dniem tej tabeli. Test używa własnego okresu i katalogu usług, usuwa swoje wiersze na końcu.
// Okno potrzebuje ekranu (DISPLAY, Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DaneInstallWS;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Start;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Putting the class in the shared "Okna" xUnit collection stops its tests from running in
	/// parallel with other classes in that collection. Each test reads Application.OpenForms and
	/// changes process-wide state: the user's period and an environment variable.
	/// </summary>
	[Collection("Okna")]
	public class TabelaKursowWalutTesty : IDisposable
	{
		/// <summary>
		/// Every row this class inserts carries this period, so cleanup can delete by period.
		/// OkresO is sent as a 2-byte Int16, so the value must stay at or below 32767.
		/// </summary>
		const int OkresTestu = 9734;
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		/// <summary>
		/// The period that was active before the test starts; Dispose puts it back.
		/// </summary>
		readonly XOkresy poprzedni = CntrlXOkresy.okresFirmy;
		/// <summary>
		/// The services-directory variable as it was before the test; it may be null. Dispose
		/// restores it after the constructor points it at the temp directory.
		/// </summary>
		readonly string poprzedniKatalog = Environment.GetEnvironmentVariable(UslugaLokalna.ZmiennaKatalogu);
		/// <summary>
		/// A temp directory unique to each test instance; the GUID in "N" format is 32 hex digits
		/// without dashes. Dispose deletes it recursively if it exists.
		/// </summary>
		readonly string katalog = Path.Combine(Path.GetTempPath(), "uslugi_kursy_" + Guid.NewGuid().ToString("N"));

		public TabelaKursowWalutTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			upr.SetBaza(baza);
			// The static SetBaza and SetUprawnienia methods are looked up by name on each of the
			// three record types. They run before any Dopisz below, so the inserts use this
			// database and these permissions.
			foreach (Type t in new[] { typeof(XTabKursowWalut), typeof(XTabKursowBanki), typeof(XWykazWalut) })
			{
				t.GetMethod("SetBaza").Invoke(null, new object[] { baza });
				t.GetMethod("SetUprawnienia").Invoke(null, new object[] { upr });
			}
			// The test period is set and leftovers from an earlier run are deleted before the
			// fixed rows are inserted again.
			UstawOkres();
			Usun();
			// Bank table "TKW" of kind '1'. The menu test expects it as the only bank row, shown
			// as "TKW/Bank walut".
			new XTabKursowBanki(OkresTestu, "TKW", '1', "", "Bank walut", null, "", null, "", "TESTER", DateTime.Now, "TESTER", DateTime.Now).Dopisz();
			// An EUR rate for 2 March 2026 with buy 4.21 and sell 4.29, under table number
			// "41/A/2026". The first test reads it back as "EUR/4.21/41/A/2026".
			new XTabKursowWalut(OkresTestu, "TKW", "EUR", new DateTime(2026, 3, 2), null, "41/A/2026", 4.21m, 4.29m, 0, 'U', "TESTER", DateTime.Now, "TESTER", DateTime.Now).Dopisz();
			// Set last, so every later UslugaLokalna.Katalog call in this instance resolves inside
			// the temp directory.
			Environment.SetEnvironmentVariable(UslugaLokalna.ZmiennaKatalogu, katalog);
		}

		static void UstawOkres()
		{
			XOkresy okres = new XOkresy();
			okres.okresO = OkresTestu;
			CntrlXOkresy.UstawOkresUzytkownika(okres);
		}

		void Usun()
		{
			// Parameters follow value, DbType, size triples.
			baza.PolBezW("delete from XTabKursowWalut where OkresO=@0", OkresTestu, DbType.Int16, 2);
			baza.PolBezW("delete from XTabKursowBanki where OkresO=@0", OkresTestu, DbType.Int16, 2);
			// Test currencies are removed by code, because the inserts below into XWykazWalut
			// carry no period.
			baza.PolBezW("delete from XWykazWalut where SyWaluty in ('TQX', 'TQY')");
		}

		public void Dispose()
		{
			Usun();
			CntrlXOkresy.UstawOkresUzytkownika(poprzedni);
			Environment.SetEnvironmentVariable(UslugaLokalna.ZmiennaKatalogu, poprzedniKatalog);
			// Checked first, because not every test writes a rate file.
			if (Directory.Exists(katalog)) Directory.Delete(katalog, true);
		}

		[Fact]
		public void ZadanieZMenuPokazujeKursyTabeliBanku()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXTabKursowWalut).Assembly);
			// Each menu test sets the test period again after Inicjuj, so the window opens in
			// period 9734.
			menu.Inicjuj();
			UstawOkres();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXTabKursowWalut));
			List<string> banki = new List<string>();
			List<string> kursy = new List<string>();
			// A WinForms Timer ticks on the UI thread while the modal window's message loop runs.
			// The handler returns early until the form exists, then stops itself so its work runs
			// only once.
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXTabKursowWalut okno = Application.OpenForms.OfType<FrmXTabKursowWalut>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				// Controls.Find searches the whole control tree. Concat keeps the order, so
				// siatki[0] is dgBanki and siatki[1] is dgKursy, provided each name matches
				// exactly one control.
				DataGridView[] siatki = okno.Controls.Find("dgBanki", true).Concat(okno.Controls.Find("dgKursy", true)).Cast<DataGridView>().ToArray();
				foreach (DataGridViewRow r in siatki[0].Rows)
					banki.Add(r.Cells["TKursuBank"].Value + "/" + r.Cells["BankNazwa"].Value);
				foreach (DataGridViewRow r in siatki[1].Rows)
					kursy.Add(r.Cells["SyWaluty"].Value + "/" + Convert.ToDecimal(r.Cells["KursKupno"].Value).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "/" + r.Cells["NrTabeli"].Value);
				// Closing the window lets Wywolaj return, and only then are the collected lists
				// asserted.
				okno.Close();
			};
			zegar.Start();
			// The finally block disposes the timer even if Wywolaj throws, so no stray tick
			// reaches a later test.
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }

			Assert.Equal(new[] { "TKW/Bank walut" }, banki.ToArray());
			Assert.Equal(new[] { "EUR/4.21/41/A/2026" }, kursy.ToArray());
		}

		[Fact]
		public void KursyTabeliMajaWiecejMiejscaNizTabeleBankow()
		{
			// Podział okna jak w kodzie okna: tabele banków u góry w pasie 120 punktów, kursy pod nimi w reszcie okna.
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXTabKursowWalut).Assembly);
			menu.Inicjuj();
			UstawOkres();
			int wysokoscBanki = 0, wysokoscKursy = 0;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				// Waiting for Visible means the heights are read after the window has been laid
				// out.
				FrmXTabKursowWalut okno = Application.OpenForms.OfType<FrmXTabKursowWalut>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				zegar.Stop();
				wysokoscBanki = okno.Controls.Find("dgBanki", true).Single().Height;
				wysokoscKursy = okno.Controls.Find("dgKursy", true).Single().Height;
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXTabKursowWalut)), null); }
			finally { zegar.Dispose(); }

			Assert.Equal(120, wysokoscBanki);
			Assert.True(wysokoscKursy > wysokoscBanki, wysokoscBanki + " / " + wysokoscKursy);
		}

		[Fact]
		public void AktualizacjaZapisujeWpisaneKursyDnia()
		{
			foreach (string w in new[] { "TQX", "TQY" })
				baza.PolBezW("insert into XWykazWalut (SyWaluty, NaWaluty, JePrzelicz, Aktywny) values (@0, 'Waluta testowa', 1, @1)", w, DbType.AnsiString, 3, true, DbType.Boolean, 1);
			// Aktualizacja for the bank table TKW opens the FrmXTabKursowWalutDM window that this
			// timer drives.
			CntrlXTabKursowWalut cntrl = CntrlXTabKursowWalut.DajUchwyt(upr);
			List<string> waluty = new List<string>();
			string naglowki = null, poTab = null;
			string[] widoczne = null;
			bool pasek = true;
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXTabKursowWalutDM okno = Application.OpenForms.OfType<FrmXTabKursowWalutDM>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				// The currency list comes from the BindingSource behind "dg", which holds
				// DataRowView items, not from the displayed cells.
				BindingSource bds = (BindingSource)((C1.Win.C1FlexGrid.C1FlexGrid)okno.Controls.Find("dg", true)[0]).DataSource;
				naglowki = string.Join("|", Ekran.Naglowki(okno.Controls.Find("dg", true)[0]));
				pasek = okno.Controls.Find("infraFormExtender1", true)[0].Visible;
				foreach (DataRowView r in bds.List) waluty.Add(Convert.ToString(r["SyWaluty"]));
				// Kursy wpisane w siatce jak przez użytkownika: kupno, Tab, sprzedaż, Tab - kursor w kupnie następnej waluty.
				DataGridView dgv = okno.Controls.Find("dg", true)[0].Controls.OfType<DataGridView>().First();
				// The row is found by the formatted text of its SyWaluty cell.
				DataGridViewRow tqx = dgv.Rows.Cast<DataGridViewRow>().First(w => Convert.ToString(w.Cells["SyWaluty"].FormattedValue) == "TQX");
				dgv.CurrentCell = tqx.Cells["KursKupno"];
				// The comma decimal texts "4,5" and "4,6" must end up as 4.5m and 4.6m in the
				// database, which the assertions below check.
				foreach (string tekst in new[] { "4,5", "4,6" })
				{
					dgv.BeginEdit(true);
					dgv.EditingControl.Text = tekst;
					// The protected ProcessDialogKey is called through reflection to simulate Tab.
					// The first Tab commits the buy rate and moves to sell. The second commits
					// sell and should land in the next row's KursKupno, giving "TQY/KursKupno".
					typeof(DataGridView).GetMethod("ProcessDialogKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(dgv, new object[] { Keys.Tab });
				}
				widoczne = Ekran.Wiersze(okno.Controls.Find("dg", true)[0]);
				// Records "currency/column" of the current cell after both Tabs.
				poTab = dgv.Rows[dgv.CurrentCell.RowIndex].Cells["SyWaluty"].FormattedValue + "/" + dgv.Columns[dgv.CurrentCell.ColumnIndex].Name;
				((Button)okno.Controls.Find("btnOK", true)[0]).PerformClick();
			};
			zegar.Start();
			try { cntrl.Aktualizacja(XTabKursowBanki.DajObiekt(OkresTestu, "TKW"), null); }
			finally { zegar.Dispose(); }

			Assert.Contains("TQX", waluty);
			Assert.Equal("TQY/KursKupno", poTab);
			// pole komunikatu walidacji bez komunikatu nie leży pustym paskiem na siatce
			Assert.False(pasek);
			// A visible row reads code|name|multiplier|buy|sell| with an empty table number. Rates
			// are shown with four comma decimals, so 4.5 becomes "4,5000".
			Assert.Contains("TQX|Waluta testowa|1|4,5000|4,6000|", widoczne);
			Assert.Equal("Waluta|Nazwa waluty|Przelicznik|Kurs kupna|Kurs sprzedaży|Nr tabeli", naglowki);
			// The saved rate is looked up under today's date, because the update writes the rates
			// of the current day.
			XTabKursowWalut kurs = XTabKursowWalut.DajObiekt(OkresTestu, "TKW", "TQX", DateTime.Today);
			Assert.Equal(4.5m, kurs.kursKupno);
			Assert.Equal(4.6m, kurs.kursSprzedaz);
		}

		[Fact]
		public void KlikniecieInnejKomorkiZostawiaKursPoprzedniej()
		{
			foreach (string w in new[] { "TQX", "TQY" })
				baza.PolBezW("insert into XWykazWalut (SyWaluty, NaWaluty, JePrzelicz, Aktywny) values (@0, 'Waluta testowa', 1, @1)", w, DbType.AnsiString, 3, true, DbType.Boolean, 1);
			string[] widoczne = null;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				FrmXTabKursowWalutDM okno = Application.OpenForms.OfType<FrmXTabKursowWalutDM>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				zegar.Stop();
				Control dg = okno.Controls.Find("dg", true)[0];
				DataGridView dgv = Ekran.Siatka(dg);
				// kursor w kupnie TQX, fokus w numerze tabeli; użytkownik klika sprzedaż TQY: siatka dostaje fokus, potem klik
				Func<string, DataGridViewRow> wiersz = w => dgv.Rows.Cast<DataGridViewRow>().First(k => Convert.ToString(k.Cells["SyWaluty"].FormattedValue) == w);
				// The current cell is set to TQX's buy rate before the grid gets focus, matching
				// the scenario described above.
				dgv.CurrentCell = wiersz("TQX").Cells["KursKupno"];
				dg.Focus();
				// With cutOverflow false, GetCellDisplayRectangle returns the whole cell. The
				// click lands 5 px from its left edge and at mid-height.
				System.Drawing.Rectangle r = dgv.GetCellDisplayRectangle(dgv.Columns["KursSprzedaz"].Index, wiersz("TQY").Index, false);
				MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, r.X + 5, r.Y + r.Height / 2, 0);
				// The protected Control mouse handlers are invoked in the order a real click
				// produces them: down, up, click.
				foreach (string m in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
					typeof(Control).GetMethod(m, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(dgv, new object[] { e });
				widoczne = Ekran.Wiersze(dg);
				okno.Close();
			};
			zegar.Start();
			try { CntrlXTabKursowWalut.DajUchwyt(upr).Aktualizacja(XTabKursowBanki.DajObiekt(OkresTestu, "TKW"), null); }
			finally { zegar.Dispose(); }
			// kurs kupna TQX, z którego kursor zszedł, jest nadal pokazany
			Assert.Contains("TQX|Waluta testowa|1|0,0000|0,0000|", widoczne);
		}

		[Fact]
		public void PobierzKursyZSerweraWpisujeKursySrednieDnia()
		{
			// This test needs only one active currency.
			baza.PolBezW("insert into XWykazWalut (SyWaluty, NaWaluty, JePrzelicz, Aktywny) values ('TQX', 'Waluta testowa', 1, @0)", true, DbType.Boolean, 1);
			// tabela banku za TKW: po zapisie aktualizacji okno zostaje przy niej
			new XTabKursowBanki(OkresTestu, "TKZ", '2', "KOD", "Kursy średnie", null, "", null, "", "TESTER", DateTime.Now, "TESTER", DateTime.Now).Dopisz();
			// Each file line has the form date;code;rate. Today's date with TQX and 4.3100 is what
			// the download should turn into the average rate.
			File.WriteAllLines(Path.Combine(UslugaLokalna.Katalog("KursyWalut"), "KursySrednie.txt"), new[] { DateTime.Today.ToString("yyyy-MM-dd") + ";TQX;4.3100" });
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXTabKursowWalut).Assembly);
			menu.Inicjuj();
			UstawOkres();
			string[] wiersze = null, zapisane = null;
			// krok drives the steps: 0 waits for the tables window, 1 for the edit window, 2 for
			// the status text "Bezczynny - ", 3 for the edit window to close; 4 means done.
			int krok = 0;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				FrmXTabKursowWalut okno = Application.OpenForms.OfType<FrmXTabKursowWalut>().FirstOrDefault(f => f.Visible);
				FrmXTabKursowWalutDM dm = Application.OpenForms.OfType<FrmXTabKursowWalutDM>().FirstOrDefault(f => f.Visible);
				if (krok == 0 && okno != null)
				{
					krok = 1;
					DataGridView banki = (DataGridView)okno.Controls.Find("dgBanki", true)[0];
					// The TKZ row is found through its first cell.
					banki.CurrentCell = banki.Rows.Cast<DataGridViewRow>().Single(w => Convert.ToString(w.Cells[0].FormattedValue) == "TKZ").Cells[0];
					// The click is posted, so the modal edit window opens after this tick returns.
					// krok is already 1, so later ticks go on to the next step.
					okno.BeginInvoke(new Action(() => Przycisk(okno, "&Aktualizacja kursów").PerformClick()));
				}
				else if (krok == 1 && dm != null)
				{
					krok = 2;
					((Button)dm.Controls.Find("btnInternet", true)[0]).PerformClick();
				}
				else if (krok == 2 && ((StatusStrip)dm.Controls.Find("statusStrip1", true)[0]).Items["lblInternet"].Text.StartsWith("Bezczynny - "))
				{
					krok = 3;
					wiersze = Ekran.Wiersze(dm.Controls.Find("dg", true)[0]);
					dm.BeginInvoke(new Action(() => ((Button)dm.Controls.Find("btnOK", true)[0]).PerformClick()));
				}
				else if (krok == 3 && dm == null)
				{
					krok = 4;
					// Read after the edit window has closed, so the grid shows what OK saved. The
					// expected row carries today's date as dd.MM.yyyy, zero buy and sell rates,
					// and average 4,3100.
					zapisane = Ekran.Wiersze(okno.Controls.Find("dgKursy", true)[0]);
					okno.Close();
				}
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXTabKursowWalut)), null); }
			finally { zegar.Dispose(); }
			Assert.Contains("TQX|Waluta testowa|1|4,3100|", wiersze);
			// OK zapisuje kursy; okno tabel pokazuje je przy tej samej tabeli banku
			Assert.Contains(DateTime.Today.ToString("dd.MM.yyyy") + "|TQX|Waluta testowa|1|0,0000|0,0000|4,3100|", zapisane);
		}

		/// <summary>
		/// Depth-first search by exact button text, including the "&amp;" accelerator mark. It
		/// returns null when no button matches.
		/// </summary>
		static Button Przycisk(Control c, string tekst)
		{
			return c.Controls.OfType<Button>().FirstOrDefault(b => b.Text == tekst) ?? c.Controls.Cast<Control>().Select(d => Przycisk(d, tekst)).FirstOrDefault(b => b != null);
		}

		[Fact]
		public void KursSredniBrakujacyWBazieBranyZOstatniejTabeliZrodla()
		{
			// A bank table of kind '2' with an empty code serves as the source of average rates
			// here.
			new XTabKursowBanki(OkresTestu, "TKS", '2', "", "Kursy średnie", null, "", null, "", "TESTER", DateTime.Now, "TESTER", DateTime.Now).Dopisz();
			// The file holds EUR for 2, 5 and 9 March plus USD for 5 March, so the lookup must
			// both pick the date and filter by currency.
			File.WriteAllLines(Path.Combine(UslugaLokalna.Katalog("KursyWalut"), "KursySrednie.txt"),
				new[] { "2026-03-02;EUR;4.2000", "2026-03-05;EUR;4.2500", "2026-03-09;EUR;4.3000", "2026-03-05;USD;3.9000" });
			CntrlXTabKursowWalut cntrl = CntrlXTabKursowWalut.DajUchwyt(upr);

			// Sobota 7 marca: ostatnia tabela z 5 marca.
			XTabKursowWalut kurs = cntrl.DajKursZBazyLubInternetu(OkresTestu, "EUR", "TKS", new DateTime(2026, 3, 7));
			// 5 March is the last EUR line not later than 7 March; 9 March is skipped. The rate is
			// 4.25.
			Assert.Equal(4.25m, kurs.kursSredni);
			Assert.Equal(new DateTime(2026, 3, 5), kurs.dataObOd);
			// The fallback rate is stored in the database under the source table's date, 5 March,
			// not the requested date.
			Assert.Equal(4.25m, XTabKursowWalut.DajObiekt(OkresTestu, "TKS", "EUR", new DateTime(2026, 3, 5)).kursSredni);

			// 1 March is earlier than every EUR line in the file. The EUR row from the constructor
			// belongs to TKW, not TKS, so no rate qualifies and ApplicationException is expected.
			Assert.Throws<ApplicationException>(() => cntrl.DajKursZBazyLubInternetu(OkresTestu, "EUR", "TKS", new DateTime(2026, 3, 1)));
		}
	}
}
