// Okna raportów o zatrudnionych: tłumaczenie raportów R1-R3 otwiera przycisk Tłumacz wykazu wydruków (zadanie
// "Wykaz wydruków") na wydruku RK-KP-R1; tytuł raportu przetłumaczony na zakładce tytułów trafia do
// KPRaportyTytulyJez. Wydruk RptRaportyWydruk (nic w częściach go nie otwiera) daje wypełnione pola przez
// zastępstwo C1Report: nagłówek kolumny w języku wydruku, wiersze i sumę osób i etatów. Język, moduł wykazu,
// raport i jego kolumny mają losowe klucze i są usuwane na końcu. Baza: 000_Infra/baza.sh.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.RaportyOZatrudnionych;
using Infra.Start;
using Wydruki.Wykaz;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Tests the translation window for employee reports, reached from the print list, and the
	/// RptRaportyWydruk print. Two tests run the print list's PokazSlownik menu item. Their timer
	/// selects the row of this run's module and queues a click on Tłumacz. In the translation
	/// window it switches to the titles tab and sets the test language, then either saves a
	/// translation or reads the column headers. The print test fills DSRaportyWydruk in memory,
	/// picks the test language in the parameter dialog and checks the rendered lines. The
	/// constructor adds the language and draws random keys; Dispose deletes every row the tests may
	/// add.
	/// </summary>
	[Collection("Czesc003")]
	public class RaportyOZatrudnionychTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly Uprawnienia upr;
		readonly MenuProgramu menu;
		readonly string jezyk, modul, syRaportu;
		readonly int nrRaportu;

		public RaportyOZatrudnionychTesty()
		{
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Operator", "TEST", "INFRA", null);
			upr.SetBaza(baza);
			menu = new MenuProgramu(baza, upr, typeof(CntrlWykazWydrukow).Assembly);
			menu.Inicjuj();
			// Seeding from a GUID hash keeps instances created at nearly the same moment from
			// drawing identical keys.
			Random los = new Random(Guid.NewGuid().GetHashCode());
			// "Q" plus two capital letters, for example QKD: exactly three characters, matching
			// the declared size 3.
			jezyk = "Q" + (char)('A' + los.Next(26)) + (char)('A' + los.Next(26));
			modul = "TR" + los.Next(100000, 999999);
			syRaportu = "T" + los.Next(100000, 999999);
			// Report numbers 900000–998999.
			nrRaportu = los.Next(900000, 999999);
			baza.PolBezW("insert into XJezyki (SyJezyka, Nazwa) values (@0, 'Testowy')", jezyk, DbType.AnsiString, 3);
		}

		public void Dispose()
		{
			baza.PolBezW("delete from XJezyki where SyJezyka=@0", jezyk, DbType.AnsiString, 3);
			// Print list rows are removed by module (from the translation tests) or by the symbol
			// "KP-RK-" plus syRaportu (from the print test); seven plus six characters give the
			// declared size 13.
			baza.PolBezW("delete from XWydrukiWykJez where SymbolModulu=@0 OR SymbolWydruku=@1", modul, DbType.AnsiString, modul.Length,
				"KP-RK-" + syRaportu, DbType.AnsiString, 13);
			foreach (string t in new[] { "KPRaportyTytulyJez", "KPRaportyDefKolumnyJez" })
				baza.PolBezW("delete from " + t + " where SyJezyka=@0", jezyk, DbType.AnsiString, 3);
			baza.PolBezW("delete from KPRaportyTytuly where NrRaportu=@0", nrRaportu, DbType.Int32, 4);
			baza.PolBezW("delete from KPRaportyDefKolumny where SyRaportu=@0", syRaportu, DbType.AnsiString, syRaportu.Length);
		}

		/// <summary>
		/// Walks the tree depth first, each control before its children, so controls on tab pages
		/// and in forms held by tab Tags are reached without names.
		/// </summary>
		static IEnumerable<Control> Kontrolki(Control c)
		{
			foreach (Control k in c.Controls)
			{
				yield return k;
				foreach (Control w in Kontrolki(k))
					yield return w;
			}
		}

		[Fact]
		public void TlumaczWykazuWydrukowTlumaczyTytulRaportu()
		{
			// A print list entry under this run's module for print RK-KP-R1, so the timer can find
			// its row by SymbolModulu.
			new Wydruki.Podstawy.XWydrukiWykJez("PL", modul, "RK-KP-R1", "1.0", "Raporty o zatrudnionych", "", "", "", "Raporty R1", true, true, "",
				"XX-SLOW-WYDRUKI", "", "", "", "TEST", DateTime.Now, "TEST", DateTime.Now).Dopisz();
			// An R1 title with this run's number, so the titles tab has a row to translate.
			baza.PolBezW("insert into KPRaportyTytuly (SyRaportu, NrRaportu, TytulRaportu) values ('R1', @0, 'Stan zatrudnienia')", nrRaportu, DbType.Int32, 4);
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlWykazWydrukow) && p.Metoda.Name == "PokazSlownik");

			bool kliknieto = false, tekstyWydrukow = false;
			int tykniecia = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				// After 80 ticks, about 24 seconds, all forms are closed so Wywolaj returns and
				// the checks fail instead of hanging.
				if (++tykniecia > 80) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); return; }
				FrmTlumaczRaportyOZatrudnionych okno = Application.OpenForms.OfType<FrmTlumaczRaportyOZatrudnionych>().FirstOrDefault(f => f.Visible);
				if (okno != null)
				{
					zegar.Stop();
					TabControl zakladki = Kontrolki(okno).OfType<TabControl>().Single();
					// The first tab's Tag must hold the print-texts translation form.
					tekstyWydrukow = zakladki.TabPages[0].Tag is FrmTlumaczTeksty;
					zakladki.SelectedIndex = 1;
					// Lets the tab change be processed before the second tab's Tag is read.
					Application.DoEvents();
					FrmTlumaczTytuly tytuly = (FrmTlumaczTytuly)zakladki.TabPages[1].Tag;
					// The language is set before the rows are searched. Single throws if this
					// run's report number is missing or appears twice.
					tytuly.Jezyk = jezyk;
					DataRow w = tytuly.Teksty.Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["NrRaportu"]) == nrRaportu);
					w["Tlumaczenie"] = "Employment";
					// Saving through the toolstrip's btnZapisz writes the translation to
					// KPRaportyTytulyJez.
					Kontrolki(tytuly).OfType<ToolStrip>().Single().Items["btnZapisz"].PerformClick();
					okno.Close();
					return;
				}
				FrmWykazWydrukow wykaz = Application.OpenForms.OfType<FrmWykazWydrukow>().FirstOrDefault(f => f.Visible);
				if (wykaz == null)
					return;
				// kliknieto keeps later ticks from queuing another click while the print list is
				// still visible.
				if (kliknieto) return;
				BindingSource bds = (BindingSource)typeof(FrmWykazWydrukow).GetField("bdsMain", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wykaz);
				// Moves the list's position onto the row of this run's module; with several
				// matches the last one wins.
				for (int i = 0; i < bds.Count; i++)
					if (((Wydruki.Wykaz.DSWykazWydrukow.XWydrukiWykJezRow)((DataRowView)bds[i]).Row).SymbolModulu == modul)
						bds.Position = i;
				kliknieto = true;
				// Okno tłumaczenia jest modalne: klik po wyjściu z obsługi zegara, żeby zegar tykał w jego pętli.
				Button tlumacz = Kontrolki(wykaz).OfType<Button>().Single(b => b.Name == "btnTlumacz");
				// wykaz.Close runs after the modal translation window returns, which ends the menu
				// item.
				wykaz.BeginInvoke(new Action(() => { tlumacz.PerformClick(); wykaz.Close(); }));
			};
			zegar.Start();
			// Blocks until the print list closes.
			menu.Wywolaj(pozycja, null);
			zegar.Dispose();

			Assert.True(tekstyWydrukow);
			Assert.Equal("Employment", baza.PolDajStr("select TytulRaportu from KPRaportyTytulyJez where SyJezyka=@0 AND SyRaportu='R1' AND NrRaportu=@1",
				jezyk, DbType.AnsiString, 3, nrRaportu, DbType.Int32, 4));
		}

		[Fact]
		public void WydrukRaportuDajeWierszeINaglowkiWJezykuWydruku()
		{
			baza.PolBezW("insert into KPRaportyTytuly (SyRaportu, NrRaportu, TytulRaportu) values (@0, @1, 'Etaty i składniki')",
				syRaportu, DbType.AnsiString, syRaportu.Length, nrRaportu, DbType.Int32, 4);
			// Four column definitions for the report, in the order SyKolumn uses below.
			baza.PolBezW("insert into KPRaportyDefKolumny (SyRaportu, SyKolumny, OpisKolumny) values (@0, 'R1Nazwisko', 'Nazwisko'), (@0, 'R2Etat', 'Etat'),"
				+ " (@0, 'R2KodSkl', 'Składnik'), (@0, 'R2Kwota', 'Kwota')", syRaportu, DbType.AnsiString, syRaportu.Length);
			// Only R2Kwota is translated, so the header line should mix "Amount" with the
			// untranslated "Nazwisko".
			baza.PolBezW("insert into KPRaportyDefKolumnyJez (SyJezyka, SyKolumny, OpisKolumny) values (@0, 'R2Kwota', 'Amount')", jezyk, DbType.AnsiString, 3);
			// Print list entries in Polish and in the test language, so the parameter dialog can
			// offer the test language.
			foreach (string j in new[] { "PL", jezyk })
				new Wydruki.Podstawy.XWydrukiWykJez(j, "NKP", "KP-RK-" + syRaportu, "1.0", "Raport", "", "", "", "Raport", true, true, "", "XX-SLOW-WYDRUKI",
					"", "", "", "TEST", DateTime.Now, "TEST", DateTime.Now).Dopisz();

			DSRaportyWydruk ds = new DSRaportyWydruk();
			// Osoba 1: jedna umowa na pół etatu, dwa składniki; osoba 2: cały etat; wiersz sumy całkowitej.
			ds.Dane.AddDaneRow(1, "1", "1", false, false, 1, 1, "Jan", "", "Kowalski", "", 0.5m, "ZAS", 1000m);
			ds.Dane.AddDaneRow(1, "1", "1", false, false, 2, 1, "Jan", "", "Kowalski", "", 0.5m, "PREM", 200m);
			ds.Dane.AddDaneRow(2, "1", "1", false, false, 3, 2, "Anna", "", "Nowak", "", 1m, "ZAS", 3000m);
			// The total row: etat 0.5 counted once for the shared contract plus 1 gives 1.5;
			// amounts 1000 + 200 + 3000 give 4200.
			ds.Dane.AddDaneRow(0, "", "", false, true, 0, 0, "", "", "", "", 1.5m, "", 4200m);
			BindingSource bds = new BindingSource(ds, "Dane");
			// SyKolumn fixes which columns print and in what order.
			WarunkiWydruku warunki = new WarunkiWydruku { SyRaportu = syRaportu, NrRaportu = nrRaportu, StatusOsob = 'W',
				SyKolumn = new[] { "R1Nazwisko", "R2Etat", "R2KodSkl", "R2Kwota" } };

			string[] wydruk = null;
			int tykniecia = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				Form parametry = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "FrmWyborParametrowWydruku");
				Wydruki.Prezentacja.FrmWydruk podglad = Application.OpenForms.OfType<Wydruki.Prezentacja.FrmWydruk>().FirstOrDefault(f => f.Visible);
				if (parametry != null)
				{
					// Wydruk w języku testu: jego tłumaczenia nagłówków.
					Kontrolki(parametry).OfType<ComboBox>().First().SelectedValue = jezyk;
					// Setting DialogResult closes the dialog as OK. After 61 ticks with neither
					// window, all forms are closed and wydruk stays null.
					parametry.DialogResult = DialogResult.OK;
				}
				else if (podglad != null)
				{
					zegar.Stop();
					podglad.RaportGlowny.Render();
					wydruk = podglad.RaportGlowny.Tekst.ToArray();
					podglad.Close();
				}
				else if (++tykniecia > 60) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); }
			};
			zegar.Start();
			try
			{
				// PokazWydruk returns once the preview is closed by the timer.
				using (RptRaportyWydruk rpt = new RptRaportyWydruk(upr))
					rpt.PokazWydruk(warunki, bds, null);
			}
			finally { zegar.Dispose(); }

			Assert.NotNull(wydruk);
			Assert.Contains(wydruk, l => l.Contains("Etaty i składniki"));
			// The translated amount header and the untranslated surname header appear on the same
			// line.
			Assert.Contains(wydruk, l => l.Contains("Amount") && l.Contains("Nazwisko"));
			// Drugi składnik tej samej umowy: nazwisko i etat umowy się nie powtarzają.
			Assert.Contains(wydruk, l => l.Trim() == "2\tPREM\t200");
			// Either decimal separator is accepted; the summary must read 2 people and 1.5 etats
			// to four decimal places, with the 4200 total on the same line.
			Assert.Contains(wydruk, l => System.Text.RegularExpressions.Regex.IsMatch(l, @"Osób: 2, Etatów: 1[.,]5000") && l.Contains("4200"));
		}

		[Fact]
		public void ZakladkaTytulowPokazujePodpisaneKolumny()
		{
			// Wykaz wydruków -> Tłumacz na wydruku RK-KP-R1 -> zakładka "Tłumacz - tytuły": siatka tytułów raportów pod
			// nagłówkami do czytania.
			new Wydruki.Podstawy.XWydrukiWykJez("PL", modul, "RK-KP-R1", "1.0", "Raporty o zatrudnionych", "", "", "", "Raporty R1", true, true, "",
				"XX-SLOW-WYDRUKI", "", "", "", "TEST", DateTime.Now, "TEST", DateTime.Now).Dopisz();
			baza.PolBezW("insert into KPRaportyTytuly (SyRaportu, NrRaportu, TytulRaportu) values ('R1', @0, 'Stan zatrudnienia')", nrRaportu, DbType.Int32, 4);
			string[] naglowki = null;
			bool kliknieto = false;
			int tykniecia = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				// Same 80-tick limit as the first translation test.
				if (++tykniecia > 80) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); return; }
				FrmTlumaczRaportyOZatrudnionych okno = Application.OpenForms.OfType<FrmTlumaczRaportyOZatrudnionych>().FirstOrDefault(f => f.Visible);
				if (okno != null)
				{
					zegar.Stop();
					TabControl zakladki = Kontrolki(okno).OfType<TabControl>().Single();
					zakladki.SelectedIndex = 1;
					Application.DoEvents();
					FrmTlumaczTytuly tytuly = (FrmTlumaczTytuly)zakladki.TabPages[1].Tag;
					tytuly.Jezyk = jezyk;
					// Only the headers are read; the window is closed without saving.
					naglowki = Ekran.Naglowki(Kontrolki(tytuly).OfType<DataGridView>().Single());
					okno.Close();
					return;
				}
				FrmWykazWydrukow wykaz = Application.OpenForms.OfType<FrmWykazWydrukow>().FirstOrDefault(f => f.Visible);
				// One guard covers both waiting for the print list and the click already being
				// queued.
				if (wykaz == null || kliknieto) return;
				BindingSource bds = (BindingSource)typeof(FrmWykazWydrukow).GetField("bdsMain", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wykaz);
				for (int i = 0; i < bds.Count; i++)
					if (((Wydruki.Wykaz.DSWykazWydrukow.XWydrukiWykJezRow)((DataRowView)bds[i]).Row).SymbolModulu == modul)
						bds.Position = i;
				kliknieto = true;
				Button tlumacz = Kontrolki(wykaz).OfType<Button>().Single(b => b.Name == "btnTlumacz");
				// The click is queued with BeginInvoke so the modal translation window runs after
				// the tick handler returns and the timer keeps ticking inside it.
				wykaz.BeginInvoke(new Action(() => { tlumacz.PerformClick(); wykaz.Close(); }));
			};
			zegar.Start();
			menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlWykazWydrukow) && p.Metoda.Name == "PokazSlownik"), null);
			zegar.Dispose();

			// The titles grid must show these four headers in this order.
			Assert.Equal(new[] { "Raport", "Nr raportu", "Tekst", "Tłumaczenie" }, naglowki);
		}
	}
}
