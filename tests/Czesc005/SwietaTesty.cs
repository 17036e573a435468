// Zadanie "Słownik świąt z pełną obsługą" (CtrlXSwieta.WywolanieSlXSwietaPelnaObsluga) ze startu
// programu (MenuProgramu): w oknie SlXSwieta rok 2038 i Generuj - święta stałe przechodzą z roku
// poprzedniego (w niedzielę nie obniżają wymiaru czasu pracy), ruchome liczą się od Wielkanocy
// (2038: 25 kwietnia); święto dopisane przez Dopisz (okno SlXSwietaDopisz) jest wierszem wskazanym siatki.
// Test dopisuje święta stałe roku 2037 (i jedno roku 2036) i usuwa lata 2036-2038 na końcu.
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
	/// <summary>
	/// Same Okna collection as the other window tests, so they do not run in parallel.
	/// </summary>
	[Collection("Okna")]
	public class SwietaTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;

		/// <summary>
		/// Deletes the test years first, then writes two fixed holidays in the year before the one
		/// generated, for Generuj to carry over.
		/// </summary>
		public SwietaTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			XSwieta.SetBaza(baza);
			Dispose();
			new XSwieta(new DateTime(2037, 5, 3), "Święto Konstytucji", "SS", true, true, true, "TESTER", DateTime.Now).Dopisz();
			new XSwieta(new DateTime(2037, 8, 15), "Wniebowzięcie", "SS", true, true, true, "TESTER", DateTime.Now).Dopisz();
		}

		public void Dispose()
		{
			// Half-open range that runs from the first day of the first year up to, but not
			// including, the first day after the last year, so times within the last day are kept.
			baza.PolBezW("delete from XSwieta where DataDD>=@0 and DataDD<@1", new DateTime(2036, 1, 1), DbType.DateTime, 8, new DateTime(2039, 1, 1), DbType.DateTime, 8);
		}

		[Fact]
		public void GenerowanieSwiatRokuZOknaZMenu()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlXSwieta).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlXSwieta) && p.Opis == "Słownik świąt z pełną obsługą");

			Dictionary<DateTime, string> swieta = new Dictionary<DateTime, string>();
			string[] naglowki = null, naglowkiPrzed = null;
			HashSet<object> rodzaje = new HashSet<object>();
			// Step counter: 0 before Generuj, 1 while its click runs, 2 after. Ticks that fire
			// during the click, for example under a modal message box, close every other form.
			int krok = 0;
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				SlXSwieta okno = Application.OpenForms.OfType<SlXSwieta>().FirstOrDefault();
				if (okno == null) return;
				if (krok == 1)
				{
					// komunikat o błędzie generowania: zamknąć, by test nie czekał
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != okno).ToList()) f.Close();
					return;
				}
				if (krok != 0) return;
				krok = 1;
				// Headers are also read before generating, so both states of the grid are checked.
				naglowkiPrzed = Ekran.Naglowki(okno.Controls.Find("grid", true).Single());
				((NumericUpDown)okno.Controls.Find("numRok", true).Single()).Value = 2038;
				((Button)okno.Controls.Find("buttonGeneruj", true).Single()).PerformClick();
				krok = 2;
				zegar.Stop();
				naglowki = Ekran.Naglowki(okno.Controls.Find("grid", true).Single());
				foreach (DataGridViewRow r in ((DataGridView)okno.Controls.Find("grid", true).Single()).Rows)
				{
					// Keyed by date; the value is the name and the flag that lowers working time,
					// joined with a slash.
					swieta[(DateTime)r.Cells["DataDD"].Value] = r.Cells["NazwaSwieta"].Value + "/" + r.Cells["ObnizaWymCZP"].Value;
					// FormattedValue is the shown text, expected as 'ruchome' and never as the raw
					// code SR.
					rodzaje.Add(r.Cells["RodzajSwieta"].FormattedValue);
				}
				okno.Close();
			};
			zegar.Start();
			menu.Wywolaj(pozycja, null);
			zegar.Dispose();

			Assert.Equal(new[] { "Data", "Nazwa święta", "Rodzaj święta", "Obniża wymiar" }, naglowkiPrzed);
			Assert.Equal(new[] { "Data", "Nazwa święta", "Rodzaj święta", "Obniża wymiar" }, naglowki);
			// Wielkanoc - niedziela and Zielone Świątki, 49 days after it, fall on Sunday and are
			// False; the Monday and Boże Ciało, 60 days after Easter Sunday, are True.
			Assert.Equal("Wielkanoc - niedziela/False", swieta[new DateTime(2038, 4, 25)]);
			Assert.Equal("Wielkanoc - poniedziałek/True", swieta[new DateTime(2038, 4, 26)]);
			Assert.Equal("Zielone Świątki/False", swieta[new DateTime(2038, 6, 13)]);
			Assert.Equal("Boże Ciało/True", swieta[new DateTime(2038, 6, 24)]);
			// Carried from the prior year: Święto Konstytucji falls on a weekday and lowers
			// working time, while Wniebowzięcie falls on a Sunday and does not.
			Assert.Equal("Święto Konstytucji/True", swieta[new DateTime(2038, 5, 3)]);
			Assert.Equal("Wniebowzięcie/False", swieta[new DateTime(2038, 8, 15)]);
			// Two fixed holidays plus four movable ones, and the same six rows are stored in the
			// database.
			Assert.Equal(6, swieta.Count);
			Assert.Contains("ruchome", rodzaje);
			Assert.DoesNotContain("SR", rodzaje);
			Assert.Equal(6, baza.PolDajInt("select count(*) from XSwieta where DataDD>=@0 and DataDD<@1", new DateTime(2038, 1, 1), DbType.DateTime, 8, new DateTime(2039, 1, 1), DbType.DateTime, 8));
		}

		[Fact]
		public void WielkanocWLatachWyjatkowRegulyGaussa()
		{
			// Lata wyjątków reguły Gaussa (d=29, e=6 oraz d=28, e=6, a>10): Wielkanoc tydzień wcześniej niż z samej reguły.
			CtrlXSwieta ctrl = CtrlXSwieta.DajUchwyt(upr);
			// Without the exception rule, both years would put Easter a week later.
			Assert.Equal(new DateTime(2049, 4, 18), ctrl.WyliczDateWielkanocy(2049));
			Assert.Equal(new DateTime(2076, 4, 19), ctrl.WyliczDateWielkanocy(2076));
		}

		[Fact]
		public void EscPrzyRozwinietejLiscieZwijaTylkoListe()
		{
			// Dopisz, lista "Rodzaj święta" rozwinięta, Esc (jak pętla komunikatów: filtry, potem okno): lista zwinięta, okno dopisania zostaje.
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlXSwieta).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlXSwieta) && p.Opis == "Słownik świąt z pełną obsługą");
			// Set in the dialog tick; null means the dialog has not yet been handled.
			bool? zostalo = null, rozwinieta = null;
			Timer zegar = new Timer { Interval = 200 };
			// Each tick takes one step. While the list window shows and nothing is recorded,
			// Dopisz is clicked through BeginInvoke so the dialog opens after the tick returns.
			// Once results exist, the timer stops and closes the list window.
			zegar.Tick += delegate
			{
				SlXSwietaDopisz dm = Application.OpenForms.OfType<SlXSwietaDopisz>().FirstOrDefault(f => f.Visible);
				SlXSwieta okno = Application.OpenForms.OfType<SlXSwieta>().FirstOrDefault(f => f.Visible);
				// Drops the list down and feeds it an Escape key message as the message loop
				// would, with application filters first and the control's preprocessing only if no
				// filter took it. It then pumps the queue and records whether the dialog stayed
				// open without a result and whether the list is still down.
				if (dm != null && zostalo == null)
				{
					ComboBox rodzaj = dm.Controls.Find("rodzajCombo", true).OfType<ComboBox>().Single();
					rodzaj.Focus();
					rodzaj.DroppedDown = true;
					Message m = Message.Create(rodzaj.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero);
					if (!Application.FilterMessage(ref m)) rodzaj.PreProcessControlMessage(ref m);
					Application.DoEvents();
					zostalo = dm.Visible && dm.DialogResult == DialogResult.None;
					rozwinieta = rodzaj.DroppedDown;
					dm.Close();
				}
				else if (okno != null && zostalo == null)
					okno.BeginInvoke(new Action(((Button)okno.Controls.Find("buttonDopisz", true).Single()).PerformClick));
				else if (okno != null && zostalo != null) { zegar.Stop(); okno.Close(); }
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); } finally { zegar.Dispose(); }
			Assert.True(zostalo);
			Assert.False(rozwinieta);
		}

		[Fact]
		public void UzupelnienieDatSwiatRuchomychPokazujePodpisaneKolumny()
		{
			// Rok 2100 (poza latami, dla których liczy się Wielkanoc) i Generuj: okno uzupełnienia dat świąt ruchomych
			// (TabXSwietaROB) pokazuje datę, nazwę i obniżenie wymiaru pod nagłówkami słownika świąt.
			baza.PolBezW("delete from XSwieta where DataDD>=@0 and DataDD<@1", new DateTime(2099, 1, 1), DbType.DateTime, 8, new DateTime(2101, 1, 1), DbType.DateTime, 8);
			// Years 2099 and 2100 are cleared before and after the test, because Dispose covers
			// only the constructor's years.
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlXSwieta).Assembly);
			menu.Inicjuj();
			string[] naglowki = null;
			// Ensures the year changes and clicks are scheduled once.
			bool klikniete = false;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				// Checked first on every tick, so the completion window is read and closed
				// whenever it appears.
				TabXSwietaROB uzupelnienie = Application.OpenForms.OfType<TabXSwietaROB>().FirstOrDefault(f => f.Visible);
				if (uzupelnienie != null)
				{
					naglowki = Ekran.Naglowki(uzupelnienie.Controls.Find("grid", true).Single());
					uzupelnienie.Close();
					return;
				}
				SlXSwieta okno = Application.OpenForms.OfType<SlXSwieta>().FirstOrDefault();
				if (okno == null || klikniete) return;
				klikniete = true;
				NumericUpDown rok = (NumericUpDown)okno.Controls.Find("numRok", true).Single();
				Button generuj = (Button)okno.Controls.Find("buttonGeneruj", true).Single();
				// BeginInvoke moves the clicks out of the tick; 2099 is generated before 2100, and
				// the list window is closed at the end.
				okno.BeginInvoke((Action)delegate
				{
					rok.Value = 2099;
					generuj.PerformClick();
					rok.Value = 2100;
					generuj.PerformClick();
					okno.Close();
				});
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlXSwieta) && p.Opis == "Słownik świąt z pełną obsługą"), null); }
			finally
			{
				zegar.Dispose();
				baza.PolBezW("delete from XSwieta where DataDD>=@0 and DataDD<@1", new DateTime(2099, 1, 1), DbType.DateTime, 8, new DateTime(2101, 1, 1), DbType.DateTime, 8);
			}

			Assert.Equal(new[] { "Data", "Nazwa święta", "Obniża wymiar" }, naglowki);
		}

		[Fact]
		public void DopisaneSwietoJestWierszemWskazanym()
		{
			// Zmień i Usuń działają na wierszu wskazanym; święto przed dopisywanym (podpowiedź okna: dzisiejszy dzień roku 2036):
			// bez wskazania okno zostaje na nim.
			new XSwieta(new DateTime(2036, 1, DateTime.Today.DayOfYear == 1 ? 2 : 1), "Nowy Rok", "SS", true, true, true, "TESTER", DateTime.Now).Dopisz();
			// The row written above falls on day 2 when today is day 1 of the year, so it never
			// shares the day the dialog suggests.
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlXSwieta).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlXSwieta) && p.Opis == "Słownik świąt z pełną obsługą");
			// okno dopisania jest modalne: obsługuje je drugi zegar (data podpowiedziana w roku okna: dzień dzisiejszy 2036)
			Timer zegarDopisz = new Timer { Interval = 200 };
			// Started just before Dopisz is clicked: the click shows the modal dialog, and this
			// timer fills the name and presses OK while it is open.
			zegarDopisz.Tick += delegate
			{
				SlXSwietaDopisz dopisz = Application.OpenForms.OfType<SlXSwietaDopisz>().FirstOrDefault(f => f.Visible);
				if (dopisz == null) return;
				zegarDopisz.Stop();
				dopisz.Controls.Find("nazwaTextBox", true).Single().Text = "Święto dopisane";
				((Button)dopisz.Controls.Find("buttonOK", true).Single()).PerformClick();
				// Closes the dialog if OK left it open, so the Dopisz click in the other tick can
				// return.
				if (dopisz.Visible) dopisz.Close();
			};
			string wskazane = null;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				SlXSwieta okno = Application.OpenForms.OfType<SlXSwieta>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				// Stopped first so the year is set and Dopisz is clicked once.
				zegar.Stop();
				((NumericUpDown)okno.Controls.Find("numRok", true).Single()).Value = 2036;
				zegarDopisz.Start();
				((Button)okno.Controls.Find("buttonDopisz", true).Single()).PerformClick();
				// Read after the Dopisz click returns, so CurrentRow is the row selected once the
				// dialog is done.
				DataGridView siatka = (DataGridView)okno.Controls.Find("grid", true).Single();
				wskazane = Convert.ToString(siatka.CurrentRow.Cells["NazwaSwieta"].Value);
				okno.Close();
			};
			zegar.Start();
			// Both timers are disposed even when the task throws.
			try { menu.Wywolaj(pozycja, null); } finally { zegar.Dispose(); zegarDopisz.Dispose(); }
			// Exactly one row with that name shows that OK stored the holiday once.
			Assert.Equal(1, baza.PolDajInt("select count(*) from XSwieta where NazwaSwieta=@0", "Święto dopisane", DbType.String, 15));
			Assert.Equal("Święto dopisane", wskazane);
		}
	}
}
