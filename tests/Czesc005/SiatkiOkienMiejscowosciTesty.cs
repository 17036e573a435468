// Nagłówki siatek okien miejscowości, otwieranych z zadania "Dane firmy" (Cechy ogólne -> Dopisz -> Miejscowość):
// okno miejscowości o podobnej nazwie (FrmMiastaPodobne), o które pyta dopisanie miejscowości, której klucz nazwy już
// jest w kraju, i okno miejscowości z Internetu (FrmMiastaZInternetu). Test pracuje we własnym okresie, z własnym
// krajem G26 i jego miejscowością; usuwa je na końcu.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Start;
using Infra.XInfra;
using Infra.XInfra.DaneFirmy;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Drives the company data task through nested windows with a WinForms timer, to read the
	/// column headers of two city lookup windows. The constructor builds the menu with a one-row
	/// permission table, switches the user to a random period and stores a country G26 with one
	/// city. Dispose deletes both and restores the period that was in force before the constructor
	/// ran. In each test the timer handler looks for the innermost open window first and performs
	/// one step per window, each guarded by a flag. Clicks are deferred with BeginInvoke, so the
	/// handler returns before the clicked window opens.
	/// </summary>
	[Collection("Okna")]
	public class SiatkiOkienMiejscowosciTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		/// <summary>
		/// Field initializers run before the constructor body, so this holds the period from before
		/// the constructor switches it; Dispose puts it back.
		/// </summary>
		readonly XOkresy poprzedni = CntrlXOkresy.okresFirmy;
		readonly MenuProgramu menu;

		public SiatkiOkienMiejscowosciTesty()
		{
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			Uprawnienia upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			upr.SetBaza(baza);
			menu = new MenuProgramu(baza, upr, typeof(CntrlDaneFirmy).Assembly);
			menu.Inicjuj();
			XOkresy o = new XOkresy();
			// Random.Next(2000) gives 0 to 1999, so the period lies in 7000–8999; for example 431
			// gives 7431.
			o.okresO = 7000 + new Random().Next(2000);
			CntrlXOkresy.UstawOkresUzytkownika(o);
			// G26 is a fixed key, so rows left by an earlier run are cleared first and the insert
			// below starts from none.
			Usun();
			baza.PolBezW("insert into XPanstwa (SyKraj, NaPl, NaAng, Kontynent, Status) values ('G26', 'G26 Kraj', 'G26 Country', 'EUR', '')");
			XSlMiast miasto = new XSlMiast();
			miasto.nrMiasta = miasto.DajNumerKolejny(); miasto.nMiasta = "G26 Miasto"; miasto.syKraj = "G26";
			// The name key is computed from the same text the first test later types into the city
			// form, so the typed name matches this stored key.
			miasto.nazwaKlucz = XSlMiast.ObliczNazwaKlucz(miasto.nMiasta); miasto.oper = "TESTER"; miasto.dataCzas = DateTime.Now;
			miasto.Dopisz();
		}

		void Usun()
		{
			baza.PolBezW("delete from XSlMiast where SyKraj='G26'");
			baza.PolBezW("delete from XPanstwa where SyKraj='G26'");
		}

		public void Dispose()
		{
			// The cities are deleted before the country they point to.
			Usun();
			CntrlXOkresy.UstawOkresUzytkownika(poprzedni);
		}

		/// <summary>
		/// Finds buttons at any depth: first the direct children, then, recursively, the buttons of
		/// each child. A button inside a panel on a tab page is therefore still found.
		/// </summary>
		static IEnumerable<Button> Przyciski(Control c)
		{
			return c.Controls.OfType<Button>().Concat(c.Controls.Cast<Control>().SelectMany(Przyciski));
		}

		[Fact]
		public void MiejscowosciPodobnePokazujaPodpisaneKolumny()
		{
			string[] naglowki = null;
			bool otwarte = false, klikniete = false, slownikOtwarty = false, wpisane = false;
			Timer zegar = new Timer { Interval = 200 };
			// Every 200 ms the handler checks the deepest window first. Outer windows stay open
			// while the inner ones are shown, so checking them first would repeat outer steps. The
			// flags make each outer step happen only once.
			zegar.Tick += delegate
			{
				FrmMiastaPodobne podobne = Application.OpenForms.OfType<FrmMiastaPodobne>().FirstOrDefault(f => f.Visible);
				FrmXSlMiastDM miasto = Application.OpenForms.OfType<FrmXSlMiastDM>().FirstOrDefault(f => f.Visible);
				FrmXSlMiast slownik = Application.OpenForms.OfType<FrmXSlMiast>().FirstOrDefault(f => f.Visible);
				FrmDaneFirmyCechyOgolneDM dialog = Application.OpenForms.OfType<FrmDaneFirmyCechyOgolneDM>().FirstOrDefault(f => f.Visible);
				FrmDaneFirmy okno = Application.OpenForms.OfType<FrmDaneFirmy>().FirstOrDefault();
				if (podobne != null)
				{
					// Single needs exactly one grid among the form's direct controls; closing the
					// window lets the chain of opened windows unwind.
					naglowki = Ekran.Naglowki(podobne.Controls.OfType<DataGridView>().Single());
					podobne.Close();
				}
				else if (miasto != null && !wpisane)
				{
					// Selects country G26 and types the existing city name. OK is clicked later
					// through BeginInvoke, and the form is closed once the click returns.
					wpisane = true;
					((ComboBox)miasto.Controls.Find("cmbKraj", true).Single()).SelectedValue = "G26";
					miasto.Controls.Find("txtNazwa", true).Single().Text = "G26 Miasto";
					Button ok = (Button)miasto.Controls.Find("btnOk", true).Single();
					miasto.BeginInvoke((Action)delegate { ok.PerformClick(); miasto.Close(); });
				}
				else if (slownik != null && !slownikOtwarty)
				{
					slownikOtwarty = true;
					// The dictionary window's button text has no ampersand, unlike the main
					// window's &Dopisz.
					Button dopisz = slownik.Controls.OfType<Button>().Single(b => b.Text == "Dopisz");
					slownik.BeginInvoke((Action)delegate { dopisz.PerformClick(); slownik.Close(); });
				}
				else if (dialog != null && !klikniete)
				{
					klikniete = true;
					// Find with true searches nested controls, so btnAdd is reached inside the
					// first MiastaComboBox.
					Button plus = (Button)dialog.Controls.OfType<MiastaComboBox>().First().Controls.Find("btnAdd", true).Single();
					dialog.BeginInvoke((Action)delegate { plus.PerformClick(); dialog.Close(); });
				}
				else if (okno != null && !otwarte)
				{
					otwarte = true;
					// The tab control sits in the ContentPanel of the form's single
					// ToolStripContainer; &Dopisz is searched at any depth on the first tab page.
					TabControl zakladki = okno.Controls.OfType<ToolStripContainer>().Single().ContentPanel.Controls.OfType<TabControl>().Single();
					okno.BeginInvoke((Action)delegate { Przyciski(zakladki.TabPages[0]).Single(b => b.Text == "&Dopisz").PerformClick(); okno.Close(); });
				}
			};
			zegar.Start();
			// The finally disposes the timer even when the call throws, so the timer cannot tick
			// into later tests of the same collection.
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlDaneFirmy) && p.Opis == "Dane firmy"), null); }
			finally { zegar.Dispose(); }

			// naglowki stays null if the similar-cities window never opened, and the assert then
			// fails.
			Assert.Equal(new[] { "Nr", "Miejscowość", "Kraj" }, naglowki);
		}

		[Fact]
		public void MiejscowosciZInternetuPokazujaPodpisaneKolumny()
		{
			// Miejscowość: trzy litery nazwy i przycisk pobrania z Internetu otwierają okno miejscowości z usługi
			// podziału administracyjnego (FrmMiastaZInternetu).
			string[] naglowki = null;
			bool otwarte = false, klikniete = false;
			Timer zegar = new Timer { Interval = 200 };
			// Uses the same pattern as the first test with one window fewer: the lookup window is
			// checked first, then the company data dialog, then the main window.
			zegar.Tick += delegate
			{
				FrmMiastaZInternetu zInternetu = Application.OpenForms.OfType<FrmMiastaZInternetu>().FirstOrDefault(f => f.Visible);
				FrmDaneFirmyCechyOgolneDM dialog = Application.OpenForms.OfType<FrmDaneFirmyCechyOgolneDM>().FirstOrDefault(f => f.Visible);
				FrmDaneFirmy okno = Application.OpenForms.OfType<FrmDaneFirmy>().FirstOrDefault();
				if (zInternetu != null)
				{
					// This grid is found by its name, grid, at any depth, not among the direct
					// controls.
					naglowki = Ekran.Naglowki(zInternetu.Controls.Find("grid", true).Single());
					zInternetu.Close();
				}
				else if (dialog != null && !klikniete)
				{
					klikniete = true;
					MiastaComboBox miasto = dialog.Controls.OfType<MiastaComboBox>().First();
					// Types G26 into the combo's text box before clicking button1. The click runs
					// later through BeginInvoke, after this handler has returned.
					miasto.Controls.Find("txtText", true).Single().Text = "G26";
					Button zInternetuPrzycisk = (Button)miasto.Controls.Find("button1", true).Single();
					dialog.BeginInvoke((Action)delegate { zInternetuPrzycisk.PerformClick(); dialog.Close(); });
				}
				else if (okno != null && !otwarte)
				{
					otwarte = true;
					TabControl zakladki = okno.Controls.OfType<ToolStripContainer>().Single().ContentPanel.Controls.OfType<TabControl>().Single();
					okno.BeginInvoke((Action)delegate { Przyciski(zakladki.TabPages[0]).Single(b => b.Text == "&Dopisz").PerformClick(); okno.Close(); });
				}
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlDaneFirmy) && p.Opis == "Dane firmy"), null); }
			finally { zegar.Dispose(); }

			// Five headers in this exact order; any change in count, text or order fails the test.
			Assert.Equal(new[] { "Miejscowość", "Kod pocztowy", "Gmina", "Powiat", "Województwo" }, naglowki);
		}
	}
}
