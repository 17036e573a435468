// Testy ograniczeń operatorów do obszarów danych słowników (Infra.XInfra.CntrlXSlowOperator): zadanie
// "Obszary uprawnień dla zakładów" ze startu programu (MenuProgramu) pokazuje operatorów programu i tych
// z regułami dla zakładów (XSlowOperator) ze znacznikami działań; reguła sprawdzania (CzyUprawniony):
// bez reguł wolno wszystko, z regułami decyduje pierwsza pasująca wg priorytetu, a symbol spoza reguł
// jest zabroniony. Test dopisuje własne reguły (operator TOPER1, okres 1) i nagłówek XSZ, gdy go nie ma,
// i usuwa je na końcu. Okno potrzebuje ekranu (DISPLAY, Xvfb).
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
	public class ObszaryUprawnienOperatorowTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		/// <summary>
		/// True only when the constructor added XSZ, so Dispose deletes only a header it added
		/// itself.
		/// </summary>
		readonly bool dopisanyNaglowek;
		/// <summary>
		/// The rules are written for period 1, so the constructor switches to that period and
		/// Dispose restores this one.
		/// </summary>
		readonly XOkresy poprzedni;

		public ObszaryUprawnienOperatorowTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			XSlowOperator.SetBaza(baza);
			XSlowOperator.SetUprawnienia(upr);
			XNagObEw.SetBaza(baza);
			// Removes TOPER1 rules left from earlier runs.
			// PierwszaPasujacaRegulaDecydujeASymbolSpozaRegulJestZabroniony relies on starting
			// with no rules.
			Usun();
			if (XNagObEw.DajXNagObEw("XSZ") == null)
			{
				new XNagObEw("XSZ", 'X', 'N', 99, "Zakłady", "", "", 'A', 20, 20, false, "", "", "", false, true, "XZaklady", "", false, "TESTER", DateTime.Now, "", "TESTER", DateTime.Now, 'D', false).Dodaj();
				dopisanyNaglowek = true;
			}
			poprzedni = CntrlXOkresy.okresFirmy;
			XOkresy okres = new XOkresy();
			okres.okresO = 1;
			CntrlXOkresy.UstawOkresUzytkownika(okres);
		}

		void Regula(int lp, int priorytet, string kod, string od, string @do, bool dozwolone)
		{
			// Adds a TOPER1 rule for area XSZ on XZaklady in period 1, for the Wybór action. kod
			// names one symbol and od/do give a text range; lp and priorytet set the order of the
			// rules.
			new XSlowOperator("TOPER1", "XSZ", "XZaklady", kod, 1, lp, od, @do, false, dozwolone, null, null, CntrlXSlowOperator.DzialanieWybor, priorytet, "TESTER", DateTime.Now).Dopisz();
		}

		/// <summary>
		/// Deletes every TOPER1 rule in any area, including the XSS rule added by the stations
		/// test.
		/// </summary>
		void Usun() { baza.PolBezW("delete from XSlowOperator where Operator=@0", "TOPER1", DbType.AnsiString, 6); }

		public void Dispose()
		{
			Usun();
			if (dopisanyNaglowek) baza.PolBezW("delete from XNagObEw where SySlow=@0", "XSZ", DbType.String, 3);
			CntrlXOkresy.UstawOkresUzytkownika(poprzedni);
		}

		[Fact]
		public void ZadanieZMenuPokazujeOperatorowZRegulami()
		{
			Regula(1, 1, "Z1", "", "", true);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXSlowOperator).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXSlowOperator) && p.Opis == "Obszary uprawnień dla zakładów");
			List<string> wiersze = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXSlowOperatorWyborOperatora okno = Application.OpenForms.OfType<FrmXSlowOperatorWyborOperatora>().FirstOrDefault();
				if (okno == null) return;
				FrmXSlowOperator reguly = Application.OpenForms.OfType<FrmXSlowOperator>().FirstOrDefault();
				// Second phase: the window opened by Ograniczenia is up. Its first row is read,
				// then both windows are closed.
				if (reguly != null)
				{
					// Okno ograniczeń operatora (przycisk Ograniczenia): reguła "dozwolone" też polem wyboru.
					zegar.Stop();
					DataGridViewRow w = reguly.Controls.OfType<DataGridView>().Single().Rows[0];
					wiersze.Add(w.Cells["Kod32"].Value + "/" + (w.Cells["Dozwolone"] is DataGridViewCheckBoxCell));
					reguly.Close();
					okno.BeginInvoke(new Action(okno.Close));
					return;
				}
				// After the operator rows are read, ticks wait for the rule window instead of
				// reading the rows again.
				if (wiersze.Count > 0) return;
				DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
				foreach (DataGridViewRow r in siatka.Rows)
					wiersze.Add(r.Cells["Operator"].Value + "/" + r.Cells["Wybor"].Value + "/" + r.Cells["Dopisz"].Value + "/" + (r.Cells["Dopisz"] is DataGridViewCheckBoxCell));
				siatka.CurrentCell = siatka.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells["Operator"].Value) == "TOPER1").Cells["Operator"];
				// Posted with BeginInvoke because Ograniczenia opens a window that would otherwise
				// block inside the timer tick.
				okno.BeginInvoke(new Action(okno.Controls.OfType<Button>().Single(b => b.Text == "&Ograniczenia").PerformClick));
			};
			zegar.Start();
			// Expected rows after sorting: TESTER has no rules (False/False), and TOPER1 has the
			// Wybór rule added above but none for Dopisz. The last value of each row shows a
			// checkbox cell, and Z1/True is the row from the rule window.
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }

			// Uprawnienia pokazane polami wyboru, nie tekstem "True"/"False".
			Assert.Equal(new[] { "TESTER/False/False/True", "TOPER1/True/False/True", "Z1/True" }, wiersze.OrderBy(w => w).ToArray());
		}

		[Fact]
		public void ZadanieDlaStanowiskKosztowOtwieraOknoOperatorow()
		{
			// Nagłówek XST ze skryptu bazy: bez niego zadanie kończyło się komunikatem o braku definicji nagłówka.
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXSlowOperator).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXSlowOperator) && p.Opis == "Obszary uprawnień dla stanowisk kosztów");
			List<string> komunikaty = new List<string>();
			string tytul = null;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				FrmXSlowOperatorWyborOperatora okno = Application.OpenForms.OfType<FrmXSlowOperatorWyborOperatora>().FirstOrDefault();
				// Waits until the window is shown, so its title is set.
				if (okno == null || !okno.Visible) return;
				zegar.Stop();
				tytul = okno.Text;
				okno.BeginInvoke(new Action(okno.Close));
			};
			zegar.Start();
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { menu.Wywolaj(pozycja, null); }
				finally { zegar.Dispose(); }

			// No message was collected while the task ran.
			Assert.Empty(komunikaty);
			Assert.Equal("Obszary uprawnień - Stanowiska kosztów", tytul);
		}

		[Fact]
		public void StanowiskoWybraneF2WRegulieZapisujeSieKodem()
		{
			// F2 w polu symbolu reguły otwiera słownik stanowisk; wybrane stanowisko staje w regule samym kodem
			// (klucz stanowiska ma przed kodem obszar "XSS", siatka reguł pokazywała tylko "XSS"). Reguła działania
			// "Dopisz" staje obok reguły "Wybór" tego stanowiska o tym samym Lp (klucz wiersza zawiera działanie).
			baza.PolBezW("delete from KPSlStPr where SySlow='XSS' and Kod='TUP9'");
			baza.PolBezW("insert into KPSlStPr (SySlow, Kod, Nazwa, NazwaSkr, RodzajStPr, Waga) values ('XSS', 'TUP9', 'Stanowisko reguły', 'St. reg.', 'N', 1)");
			// The Wybór rule for TUP9 exists before the window opens. The Dopisz rule added in the
			// dialog takes the same Lp.
			new XSlowOperator("TOPER1", "XSS", "KPSlStPr", "TUP9", 1, 1, "", "", false, true, null, null, CntrlXSlowOperator.DzialanieWybor, 1, "TESTER", DateTime.Now).Dopisz();
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXSlowOperator).Assembly);
			menu.Inicjuj();
			List<string> komunikaty = new List<string>(), kody = new List<string>(), obciete = new List<string>();
			// krok orders the steps across ticks: 0 opens the rules of TOPER1, 1 clicks Dopisz, 2
			// presses F2 in the code box, 3 confirms once the code is filled in, and 4 reads the
			// rules and closes the windows.
			int krok = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				Form okno = Application.OpenForms.OfType<FrmXSlowOperatorWyborOperatora>().FirstOrDefault(f => f.Visible);
				Form reguly = Application.OpenForms.OfType<FrmXSlowOperator>().FirstOrDefault(f => f.Visible);
				Form dm = Application.OpenForms.OfType<FrmXSlowOperatorDM>().FirstOrDefault(f => f.Visible);
				// The station dictionary is found by type name and handled first on any step,
				// since it opens on top of the rule dialog.
				Form slownik = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "SlStPr");
				Func<Form, string, Action> przycisk = (f, t) => f.Controls.OfType<Button>().Single(b => b.Text == t).PerformClick;
				if (slownik != null)
				{
					DataGridView s = slownik.Controls.OfType<DataGridView>().Single();
					// Picks the TUP9 row by its bound Kod, and its first visible cell, because
					// CurrentCell only accepts a visible cell.
					s.CurrentCell = s.Rows.Cast<DataGridViewRow>().Single(r => ((DataRowView)r.DataBoundItem)["Kod"].ToString() == "TUP9").Cells.Cast<DataGridViewCell>().First(c => c.Visible);
					slownik.BeginInvoke(przycisk(slownik, "OK"));
				}
				else if (dm != null && krok == 2)
				{
					krok = 3;
					// A label whose preferred width is larger than its width shows cut text; any
					// such label fails Assert.Empty(obciete).
					obciete.AddRange(dm.Controls.OfType<Label>().Where(l => l.PreferredWidth > l.Width).Select(l => l.Text));
					TextBox kod = dm.Controls.OfType<TextBox>().First(t => t.MaxLength == 32);
					// OnKeyDown is protected, so reflection raises the F2 key event on the code
					// box as if the key were pressed. It is posted with BeginInvoke since it opens
					// the modal dictionary.
					dm.BeginInvoke(new Action(() => typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(kod, new object[] { new KeyEventArgs(Keys.F2) })));
				}
				else if (dm != null && krok == 3 && dm.Controls.OfType<TextBox>().First(t => t.MaxLength == 32).Text != "") { krok = 4; dm.BeginInvoke(przycisk(dm, "&OK")); }
				else if (dm == null && reguly != null && krok == 1) { krok = 2; reguly.BeginInvoke(przycisk(reguly, "&Dopisz")); }
				else if (dm == null && reguly != null && krok == 4)
				{
					zegar.Stop();
					foreach (DataGridViewRow r in reguly.Controls.OfType<DataGridView>().Single().Rows) kody.Add(Convert.ToString(r.Cells["Kod32"].Value));
					reguly.Close();
					okno.BeginInvoke(new Action(okno.Close));
				}
				else if (okno != null && reguly == null && krok == 0)
				{
					krok = 1;
					DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
					siatka.CurrentCell = siatka.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells["Operator"].Value) == "TOPER1").Cells["Operator"];
					okno.BeginInvoke(przycisk(okno, "&Ograniczenia"));
				}
			};
			zegar.Start();
			// The finally removes the test station even when a window step fails; the TOPER1 rules
			// go in Dispose.
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXSlowOperator) && p.Opis == "Obszary uprawnień dla stanowisk pracy"), null); }
				finally { zegar.Dispose(); baza.PolBezW("delete from KPSlStPr where SySlow='XSS' and Kod='TUP9'"); }

			Assert.Empty(komunikaty);
			Assert.Empty(obciete);
			// Two rows: the Wybór rule inserted above and the Dopisz rule added in the dialog,
			// both holding the plain code.
			Assert.Equal(new[] { "TUP9", "TUP9" }, kody.ToArray());
			// The new rule grants Dopisz for TUP9 in the XSS area.
			Assert.True(new CntrlXSlowOperator(upr).CzyUprawniony("KPSlStPr", "XSS", "TOPER1", CntrlXSlowOperator.DzialanieDopisz, "TUP9"));
		}

		[Fact]
		public void PierwszaPasujacaRegulaDecydujeASymbolSpozaRegulJestZabroniony()
		{
			CntrlXSlowOperator cntrl = new CntrlXSlowOperator(upr);
			// TOPER1 has no rules yet, so everything is allowed.
			Assert.True(cntrl.CzyUprawniony("XZaklady", "XSZ", "TOPER1", CntrlXSlowOperator.DzialanieWybor, "Z1"));
			Regula(1, 1, "Z1", "", "", false);
			Regula(2, 2, "", "A", "Z", true);
			// Z1 first matches rule 1 (priority 1, denied), which comes before the range rule.
			Assert.False(cntrl.CzyUprawniony("XZaklady", "XSZ", "TOPER1", CntrlXSlowOperator.DzialanieWybor, "Z1"));
			// B7 does not match rule 1 and lies in the A..Z range of rule 2, which allows it.
			Assert.True(cntrl.CzyUprawniony("XZaklady", "XSZ", "TOPER1", CntrlXSlowOperator.DzialanieWybor, "B7"));
			// As text, ZZ sorts after Z, so it falls outside the range; no rule matches and it is
			// forbidden.
			Assert.False(cntrl.CzyUprawniony("XZaklady", "XSZ", "TOPER1", CntrlXSlowOperator.DzialanieWybor, "ZZ"));
			// Both rules are for Wybór only. TOPER1 has no Dopisz rules, so ZZ is allowed for
			// Dopisz.
			Assert.True(cntrl.CzyUprawniony("XZaklady", "XSZ", "TOPER1", CntrlXSlowOperator.DzialanieDopisz, "ZZ"));
		}
	}
}
