// Test okna warunków wynagrodzenia umowy o pracę (KPZATR_ANGAZ_DATA) z zadania "KPZATR Zatrudnienie - okno wyboru":
// Umowy o pracę → Aneksy → zakładka Wynagrodzenie → Dopisz otwiera okno, którego siatka składników pokazuje podpisy
// kolumn, nie nazwy pól, a składnik dopisany w oknie składnika ma w siatce swój opis ze słownika. Wiersze własne testu:
// losowy numer ewidencyjny w rejestrze XKP z jedną umową o pracę i jej wpisem historii, składnik płac umowy 'T9U<nr>'. Okno potrzebuje ekranu (Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPZATR;
using Infra.Start;
using Infra.XInfra.XKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// xUnit builds a new instance for each fact, so each test gets its own random number and rows;
	/// tests in the "Czesc003" collection do not run in parallel with each other.
	/// </summary>
	[Collection("Czesc003")]
	public class WarunkiWynagrodzeniaOknoTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		/// <summary>
		/// Random.Next excludes its upper bound, so the number is 9500000 to 9599998; two runs can
		/// draw the same number.
		/// </summary>
		readonly int nrEwid = new Random().Next(9500000, 9599999);

		public WarunkiWynagrodzeniaOknoTesty()
		{
			// Cleanup runs first, so rows left by an earlier run with the same number do not make
			// the inserts below fail.
			Dispose();
			// The person class is given this connection before Dopisz writes the person.
			XKOPBase.SetBaza(baza);
			new XKOP(nrEwid, "XKP") { nazwisko = "Wynagradzana" + nrEwid, imie1 = "Ewa", status = "P", oper = "TEST" }.Dopisz();
			// Contract type '1', number 'T/1', from 2024-01-01; the history row below uses the
			// same type, number and code, so it belongs to this contract.
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd, StatusZatrudn, Oper, DataCzas) values ('1', @0, 'T/1', 'P', 'UP', '2024-01-01', 'P', 'TEST', '2024-01-01')",
				nrEwid, DbType.Int32, 4);
			// History entry with change type 'U' and wage system 'T9P1', which the annex window
			// can list.
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, KodUmowy, DataUmowy, Etat, SysWynagr, MiejsceWypl, Oper, DataCzas) values (@0, '1', 'T/1', '2024-01-01', 'U', 'UP', '2024-01-01', '001/001', 'T9P1', 1, 'TEST', '2024-01-01')",
				nrEwid, DbType.Int32, 4);
		}

		/// <summary>
		/// Deletes rows of this number in each table the test or its windows may write. Deleting
		/// absent rows does nothing, so the constructor can reuse it.
		/// </summary>
		public void Dispose()
		{
			foreach (string t in new[] { "KPKUPiC", "KPKHP", "KPKUPlace", "KPKOP" })
				baza.PolBezW("delete from " + t + " where NrEwid=@0", nrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from XKOP where SySlow='XKP' and NrEwid=@0", nrEwid, DbType.Int32, 4);
			// The component code depends only on nrEwid, so this also runs in the test that never
			// inserts the component.
			baza.PolBezW("delete from XSlSkPl where KodSkl=@0", Skladnik, DbType.AnsiString, 10);
		}

		/// <summary>
		/// Last five digits of the number: 9512345 gives "T9U12345" and 9500042 gives "T9U42", at
		/// most 8 characters against the size 10 used in the queries.
		/// </summary>
		string Skladnik { get { return "T9U" + nrEwid % 100000; } }

		/// <summary>
		/// Controls.Find with true also searches nested controls; Single throws unless exactly one
		/// control has the name.
		/// </summary>
		static T Pole<T>(Form f, string nazwa) where T : Control { return (T)f.Controls.Find(nazwa, true).Single(); }

		[Fact]
		public void SiatkaSkladnikowWynagrodzeniaPokazujePodpisyKolumn()
		{
			string[] naglowki = null;
			// The step returns true at once, so the headers are read on the first tick that finds
			// the data window.
			List<string> komunikaty = OknoWarunkowWynagrodzenia(dane => { naglowki = Ekran.Naglowki(Pole<Control>(dane, "gridWarWynagr")); return true; });

			Assert.Empty(komunikaty);
			Assert.Equal(new[] { "Data zmiany", "Składnik", "Opis składnika", "Wartość", "Waluta", "Kategoria", "Składnik podstawy", "Mnożnik", "Kwota bazowa", "Ważna do" }, naglowki);
		}

		[Fact]
		public void SkladnikDopisanyWOknieSkladnikaMaOpisWSiatce()
		{
			// Dictionary row of the component, so the component window can pick it and the grid
			// can show its short name as the description.
			baza.PolBezW("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, TypSkPl, SyWaluty) values (@0, 'S', 'Zasadnicza T9', 'U', 'PLN')", Skladnik, DbType.AnsiString, 10);
			string[] wiersze = null;
			// Set once the data window's Dopisz has been posted, so later ticks do not click it
			// again while the component window opens.
			bool dopisz = false;
			List<string> komunikaty = OknoWarunkowWynagrodzenia(dane =>
			{
				// Checked before the grid because the data window stays visible under the
				// component window; otherwise the grid would be read before the component is
				// added.
				KPZATR_ANGAZ_SKLADNIK skladnik = Application.OpenForms.OfType<KPZATR_ANGAZ_SKLADNIK>().FirstOrDefault(f => f.Visible);
				if (skladnik != null)
				{
					// Okno składnika: składnik ze słownika i jego wartość, OK.
					Control slownik = Pole<Control>(skladnik, "skladnikumowyProstySlownik");
					// Wartosc is set by reflection on the runtime type of the dictionary control
					// to the component's dictionary object.
					slownik.GetType().GetProperty("Wartosc").SetValue(slownik, Infra.XInfra.XSlSkPl.DajObiekt(Skladnik));
					((C1.Win.C1Input.C1NumericEdit)typeof(KPZATR_ANGAZ_SKLADNIK).GetField("wartoscNumeric", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(skladnik)).Value = 6000m;
					Button ok = Pole<Button>(skladnik, "buttonOK");
					// The click is posted with BeginInvoke so this tick ends first: under Mono the
					// timer does not tick while its handler runs, and OK closing the window must
					// not happen inside it.
					skladnik.BeginInvoke((Action)(() => ok.PerformClick()));
					// false keeps ticking until the component window closes and the grid has a
					// row.
					return false;
				}
				if (!dopisz)
				{
					dopisz = true;
					Button b = Pole<Button>(dane, "buttonDopisz");
					dane.BeginInvoke((Action)(() => b.PerformClick()));
					return false;
				}
				wiersze = Ekran.Wiersze(Pole<Control>(dane, "gridWarWynagr"));
				// Ends only when the grid has a row; if none appears, the helper stops after 100
				// ticks and adds "czas".
				return wiersze.Length > 0;
			});

			Assert.Empty(komunikaty);
			// Skips the first field of each row (Data zmiany) and takes the next two, code and
			// description; exactly one row is expected.
			Assert.Equal(new[] { Skladnik + "|Zasadnicza T9" }, wiersze.Select(w => string.Join("|", w.Split('|').Skip(1).Take(2))).ToArray());
		}

		/// <summary>
		/// Z menu: osoba testu, Umowy o pracę, Aneksy, zakładka Wynagrodzenie, Dopisz; w oknie warunków wynagrodzenia krok
		/// (co tyknięcie zegara) aż zwróci true, potem okna zamknięte. Komunikaty i wyjątki okien - wynik.
		/// </summary>
		List<string> OknoWarunkowWynagrodzenia(Func<KPZATR_ANGAZ_DATA, bool> krok)
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission"); t.Columns.Add("Given");
			// Permissions 'XX' and 'KP', both granted with 'T', for the operator the menu is built
			// for.
			t.Rows.Add("XX", "T"); t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlKPZATR).Assembly);
			menu.Inicjuj();
			// Single throws unless the menu has exactly one position of CtrlKPZATR with this
			// description.
			PozycjaMenu poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPZATR) && p.Opis == "KPZATR Zatrudnienie - okno wyboru");
			List<string> komunikaty = new List<string>();
			// At 200 ms per tick, 100 ticks are about 20 seconds before "czas" is added and
			// windows are closed.
			int tykniecia = 0;
			// Once koniec is set it stays set, and every later tick closes windows instead of
			// stepping.
			bool dopisz = false, koniec = false;
			// A Windows Forms timer ticks on the UI thread, so it keeps firing inside the modal
			// loops that menu.Wywolaj opens.
			Timer obsluga = new Timer { Interval = 200 };
			obsluga.Tick += (s, e) =>
			{
				KPZATR_ANGAZ_DATA dane = Application.OpenForms.OfType<KPZATR_ANGAZ_DATA>().FirstOrDefault(f => f.Visible);
				KPZATR_UP_ANEKS aneksy = Application.OpenForms.OfType<KPZATR_UP_ANEKS>().FirstOrDefault(f => f.Visible);
				if (++tykniecia > 100) { koniec = true; komunikaty.Add("czas"); }
				if (koniec)
				{
					// Closes visible modal windows except the person choice and contracts windows,
					// which the zegar handler closes in its finally blocks; ToArray copies first
					// because closing changes OpenForms.
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !(f is OknoWyborOsobKPZATR) && !(f is KPZATR_UP)).ToArray()) f.Close();
					// The annex window is closed only when no data window is left, so windows
					// close from the top down.
					if (aneksy != null && dane == null) aneksy.Close();
				}
				else if (dane != null) { if (krok(dane)) koniec = true; }
				else if (aneksy != null && !dopisz)
				{
					TabControl zakladki = Pole<TabControl>(aneksy, "tabWarunki");
					// Selects the second tab and returns, so Dopisz is clicked on a later tick
					// after the tab is shown.
					if (zakladki.SelectedIndex != 1) { zakladki.SelectedIndex = 1; return; }
					dopisz = true;
					Button b = Pole<Button>(aneksy, "buttonDopisz");
					aneksy.BeginInvoke((Action)(() => b.PerformClick()));
				}
			};
			// A second timer, every 300 ms, waits for the person choice window that the menu
			// position opens.
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				OknoWyborOsobKPZATR okno = Application.OpenForms.OfType<OknoWyborOsobKPZATR>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				// Stopped first because DoEvents below pumps messages and would fire this handler
				// again.
				zegar.Stop();
				CtrlKPZATR c = okno.RefCtrlKontekstowa;
				try
				{
					c.WybierzOsoby(nrEwid);
					// Opens the contracts window of the selected person, owned by the choice
					// window.
					c.WywolanieKPZATR_UP(okno);
					KPZATR_UP umowy = Application.OpenForms.OfType<KPZATR_UP>().Single(f => f.Visible && f.Owner == okno);
					// Pumps messages for about half a second so the contracts window is loaded
					// before Aneksy is clicked.
					for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
					// umowy is closed once the click returns, even if it throws.
					try { Pole<Button>(umowy, "buttonAneksy").PerformClick(); }
					finally { umowy.Close(); }
				}
				finally { okno.Close(); }
			};
			// Exceptions raised on the UI thread of the windows become messages, not test
			// failures.
			System.Threading.ThreadExceptionEventHandler bledy = (s, e) => komunikaty.Add("wyjątek: " + e.Exception);
			Application.ThreadException += bledy;
			obsluga.Start();
			zegar.Start();
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); obsluga.Dispose(); Application.ThreadException -= bledy; }
			// Empty means no message box, exception or timeout.
			return komunikaty;
		}
	}
}
