// Zadania słowników składników płac ze startu programu (MenuProgramu): "Słownik składników wynagrodzeń
// z pełną obsługą" (CtrlXSlSkPl, okno SlSkPl pokazuje tylko składniki swojego obszaru, S), "Słownik
// typów składników płac z pełną obsługą" (CtrlKPSlTypSkPl, SlTypSkPl) i "Klucze zaliczenia"
// (CtrlKPKlZal, SlKlZal; Dopisz otwiera okno SlKlZalDopisz, które zapisuje nowy klucz). Typ i klucz dopisane
// przez Dopisz są wierszem wskazanym siatki (Zmień i Usuń działają na nim). Test dopisuje
// własne wiersze (kody losowe) i usuwa je.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Start;
using Infra.XInfra;
using Infra.XInfra.XKPSlowniki;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Shares the "Okna" collection, because these tests poll Application.OpenForms for their
	/// windows.
	/// </summary>
	[Collection("Okna")]
	public class SlownikiSkladnikowPlacTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		readonly string kod;

		public SlownikiSkladnikowPlacTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			// These tasks are granted the "KP" permission, unlike the "XX" used in the other
			// window tests.
			prawa.Rows.Add("KP", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			// Seven characters, for example "T482913". The keys derived from it ("A", "N" or "K"
			// appended, or "Z" prefixed) are one longer, hence the Length + 1 parameter sizes.
			kod = "T" + new Random().Next(100000, 999999);
			// Dispose is called before the inserts to clear leftovers under the same random code.
			// It works here because kod is already set.
			Dispose();
			// The same code goes into two areas: kod under S and kod + "A" under A. The wages
			// dictionary must show only the first.
			baza.PolBezW("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, TypSkPl) values (@0, 'S', 'PŁACA TEST', 'T')", kod, DbType.AnsiString, kod.Length);
			baza.PolBezW("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, TypSkPl) values (@0, 'A', 'ABSENCJA TEST', 'T')", kod + "A", DbType.AnsiString, kod.Length + 1);
			baza.PolBezW("insert into KPSlTypSkPl (SySlowSkPl, TypSkPl, NazwaSkr) values ('S', @0, 'TYP TEST')", kod, DbType.AnsiString, kod.Length);
			baza.PolBezW("insert into KPSlKlZal (KodKlucza, NazwaSkr) values (@0, 'KLUCZ TEST')", kod, DbType.AnsiString, kod.Length);
		}

		public void Dispose()
		{
			// Deletes every component code any test here may create: kod, kod + "A" and kod + "N".
			baza.PolBezW("delete from XSlSkPl where KodSkl in (@0, @1, @2)", kod, DbType.AnsiString, kod.Length, kod + "A", DbType.AnsiString, kod.Length + 1, kod + "N", DbType.AnsiString, kod.Length + 1);
			baza.PolBezW("delete from KPSlTypSkPl where TypSkPl in (@0, @1)", kod, DbType.AnsiString, kod.Length, kod + "N", DbType.AnsiString, kod.Length + 1);
			// Removes the key assignment that SkladnikDostajeKluczZaliczeniaWybranyWOknieKluczy
			// saves for the test component.
			baza.PolBezW("delete from KPOpisKlZal where KodSkl=@0", kod, DbType.AnsiString, kod.Length);
			// Removes the base key, the key added as kod + "K" and the key added as "Z" + kod.
			baza.PolBezW("delete from KPSlKlZal where KodKlucza in (@0, @1, @2)", kod, DbType.AnsiString, kod.Length, kod + "K", DbType.AnsiString, kod.Length + 1,
				"Z" + kod, DbType.AnsiString, kod.Length + 1);
		}

		/// <summary>Uruchamia zadanie z menu i czyta kolumnę siatki jego okna T.</summary>
		List<string> Siatka<T>(Type klasa, string opis, string kolumna, Action<T> wOknie = null) where T : Form
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlXSlSkPl).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == klasa && p.Opis == opis);
			List<string> wartosci = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				// The window is found by its form type T, so one helper serves SlSkPl, SlTypSkPl
				// and SlKlZal.
				T okno = Application.OpenForms.OfType<T>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				// wOknie runs inside the tick, before the grid is read. A PerformClick in it
				// returns only after the modal window it opens has closed, so the read below
				// already sees rows added there.
				if (wOknie != null) wOknie(okno);
				// Find with true searches nested controls too, so the grid is found even inside a
				// panel.
				foreach (DataGridViewRow r in ((DataGridView)okno.Controls.Find("grid", true).Single()).Rows)
					wartosci.Add(Convert.ToString(r.Cells[kolumna].Value));
				okno.Close();
			};
			zegar.Start();
			// No try/finally here, so the timer is disposed only when Wywolaj returns normally.
			menu.Wywolaj(pozycja, null);
			zegar.Dispose();
			return wartosci;
		}

		[Fact]
		public void SlownikSkladnikowWynagrodzenPokazujeTylkoSwojObszar()
		{
			// Reads the KodSkl column of the wages dictionary.
			List<string> kody = Siatka<SlSkPl>(typeof(CtrlXSlSkPl), "Słownik składników wynagrodzeń z pełną obsługą", "KodSkl");
			Assert.Contains(kod, kody);
			// kod + "A" belongs to area A, so the wages dictionary must not show it.
			Assert.DoesNotContain(kod + "A", kody);
		}

		[Fact]
		public void SlownikAbsencjiDopisujeAbsencje()
		{
			// okno dopisania jest modalne: obsługuje je drugi zegar; symbol słownika (A) proponuje okno
			Timer zegarDopisz = new Timer { Interval = 200 };
			zegarDopisz.Tick += delegate
			{
				// The modal add window is found by its title, and only once it is visible.
				Form dopisz = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Składnik płac");
				if (dopisz == null) return;
				zegarDopisz.Stop();
				dopisz.Controls.Find("txtKodSkl", true).Single().Text = kod + "N";
				dopisz.Controls.Find("txtNazwaSkr", true).Single().Text = "ABSENCJA NOWA";
				dopisz.Controls.Find("txtTypSkPl", true).Single().Text = "W";
				// The currency is entered in lower case. The database check below expects "PLN",
				// so the window must store it in upper case.
				dopisz.Controls.Find("txtSyWaluty", true).Single().Text = "pln";
				((Button)dopisz.Controls.Find("buttonOK", true).Single()).PerformClick();
				// If OK left the window open, for example because the input was rejected, it is
				// closed so the outer handler can continue.
				if (dopisz.Visible) dopisz.Close();
			};
			zegarDopisz.Start();
			string[] wiersze = null;
			Siatka<SlSkPl>(typeof(CtrlXSlSkPl), "Słownik absencji z pełną obsługą", "KodSkl", okno =>
			{
				((Button)okno.Controls.Find("buttonDopisz", true).Single()).PerformClick();
				// The rows are read right after the modal add window closed. The assertion expects
				// each row as its columns joined by "|".
				wiersze = Ekran.Wiersze(okno.Controls.Find("grid", true).Single());
			});
			zegarDopisz.Dispose();
			// The area A was never typed in, so the window itself must fill it in for the absence
			// dictionary.
			Assert.Contains(kod + "N|A|ABSENCJA NOWA|W", wiersze);
			// SQL joins the name and the currency, so one comparison checks both stored values.
			Assert.Equal("ABSENCJA NOWA|PLN", baza.PolDajStr("select concat(NazwaSkr, '|', SyWaluty) from XSlSkPl where SySlowSkPl='A' AND TypSkPl='W' AND KodSkl=@0", kod + "N", DbType.AnsiString, kod.Length + 1));
		}

		[Fact]
		public void SlownikSkladnikowPlacPokazujeDopisanySkladnik()
		{
			// okno dopisania jest modalne: obsługuje je drugi zegar; słownik bez obszaru - symbol słownika wpisuje użytkownik
			Timer zegarDopisz = new Timer { Interval = 200 };
			zegarDopisz.Tick += delegate
			{
				Form dopisz = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Składnik płac");
				if (dopisz == null) return;
				zegarDopisz.Stop();
				// This dictionary has no fixed area, so the test types "S" itself.
				dopisz.Controls.Find("txtSySlowSkPl", true).Single().Text = "S";
				dopisz.Controls.Find("txtKodSkl", true).Single().Text = kod + "N";
				dopisz.Controls.Find("txtNazwaSkr", true).Single().Text = "P24 SKŁADNIK";
				dopisz.Controls.Find("txtTypSkPl", true).Single().Text = "T";
				((Button)dopisz.Controls.Find("buttonOK", true).Single()).PerformClick();
				if (dopisz.Visible) dopisz.Close();
			};
			zegarDopisz.Start();
			string[] wiersze = null;
			Siatka<SlSkPl>(typeof(CtrlXSlSkPl), "Słownik składników płac z pełną obsługą", "KodSkl", okno =>
			{
				((Button)okno.Controls.Find("buttonDopisz", true).Single()).PerformClick();
				wiersze = Ekran.Wiersze(okno.Controls.Find("grid", true).Single());
			});
			zegarDopisz.Dispose();
			// The database must hold the new name, for example "P24 SKŁADNIK" under kod + "N".
			Assert.Equal("P24 SKŁADNIK", baza.PolDajStr("select NazwaSkr from XSlSkPl where KodSkl=@0", kod + "N", DbType.AnsiString, kod.Length + 1));
			Assert.Contains(kod + "N|S|P24 SKŁADNIK|T", wiersze);
		}

		[Fact]
		public void ZmianaSkladnikaZapisujeKodZusIDokladnosc()
		{
			// okno zmiany jest modalne: obsługuje je drugi zegar; kod ZUS składnika (czyta go eksport DRA/RSA) wpisany w jego polu,
			// dokładność 1 (wynik algorytmu, np. zaliczka podatku, w pełnych złotych)
			bool widoczne = false;
			Timer zegarZmien = new Timer { Interval = 200 };
			zegarZmien.Tick += delegate
			{
				Form zmien = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Składnik płac");
				if (zmien == null) return;
				zegarZmien.Stop();
				// FirstOrDefault rather than Single, so a missing field fails
				// Assert.True(widoczne) instead of throwing inside the tick.
				TextBox kodZus = zmien.Controls.Find("txtKodZusP", true).OfType<TextBox>().FirstOrDefault();
				if (kodZus != null)
				{
					// Checks that the field is visible, editable and fully within the window's
					// client area.
					widoczne = kodZus.Visible && !kodZus.ReadOnly && zmien.ClientRectangle.Contains(kodZus.Bounds);
					kodZus.Text = "711";
				}
				TextBox dokladnosc = zmien.Controls.Find("txtDokladnosc", true).OfType<TextBox>().FirstOrDefault();
				if (dokladnosc != null) dokladnosc.Text = "1";
				((Button)zmien.Controls.Find("buttonOK", true).Single()).PerformClick();
				if (zmien.Visible) zmien.Close();
			};
			zegarZmien.Start();
			Siatka<SlSkPl>(typeof(CtrlXSlSkPl), "Słownik składników wynagrodzeń z pełną obsługą", "KodSkl", okno =>
			{
				// Selects the row for kod before Zmień, so the edit window opens for the test
				// component.
				Wskaz(okno.Controls.Find("grid", true).Single(), "KodSkl", kod);
				((Button)okno.Controls.Find("buttonZmień", true).Single()).PerformClick();
			});
			zegarZmien.Dispose();
			Assert.True(widoczne);
			Assert.Equal("711", baza.PolDajStr("select KodZusP from XSlSkPl where KodSkl=@0", kod, DbType.AnsiString, kod.Length));
			// The stored value is parsed to decimal, so "1" and "1.00" both equal 1m.
			Assert.Equal(1m, decimal.Parse(baza.PolDajStr("select Dokladnosc from XSlSkPl where KodSkl=@0", kod, DbType.AnsiString, kod.Length)));
		}

		/// <summary>Okno słownika z menu (opis), wiersz kod w kolumnie kolumna, Zmień: w oknie zmiany o tytule tytul numer tablicy
		/// limitów 207 i OK. Zwraca, czy pole numeru tablicy było widoczne, w oknie i do wpisania.</summary>
		bool ZmienNrTablicy<T>(string tytul, Type kontroler, string opis, string kolumna) where T : Form
		{
			bool widoczne = false;
			Timer zegarZmien = new Timer { Interval = 200 };
			zegarZmien.Tick += delegate
			{
				Form zmien = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == tytul);
				if (zmien == null) return;
				zegarZmien.Stop();
				// FirstOrDefault leaves widoczne false when the table number field is missing,
				// instead of throwing inside the tick.
				TextBox nrTablicy = zmien.Controls.Find("txtNrTablicyKP", true).OfType<TextBox>().FirstOrDefault();
				if (nrTablicy != null)
				{
					widoczne = nrTablicy.Visible && !nrTablicy.ReadOnly && zmien.ClientRectangle.Contains(nrTablicy.Bounds);
					nrTablicy.Text = "207";
				}
				((Button)zmien.Controls.Find("buttonOK", true).Single()).PerformClick();
				if (zmien.Visible) zmien.Close();
			};
			zegarZmien.Start();
			// The same steps serve components and component types. Only the form type, controller,
			// menu item and key column differ.
			Siatka<T>(kontroler, opis, kolumna, okno =>
			{
				// Selects the kod row in the given column, so Zmień edits the test row.
				Wskaz(okno.Controls.Find("grid", true).Single(), kolumna, kod);
				((Button)okno.Controls.Find("buttonZmień", true).Single()).PerformClick();
			});
			zegarZmien.Dispose();
			return widoczne;
		}

		[Fact]
		public void ZmianaSkladnikaZapisujeNrTablicyLimitow()
		{
			// składki ZUS do wzoru umowy cywilnoprawnej czytają stopę z tablicy limitów składnika procentowego (XSlSkPl.nrTablicyKP)
			bool widoczne = ZmienNrTablicy<SlSkPl>("Składnik płac", typeof(CtrlXSlSkPl), "Słownik składników wynagrodzeń z pełną obsługą", "KodSkl");
			Assert.True(widoczne);
			// Reads the number back from the database: the one typed in the edit window must be
			// stored for the test component.
			Assert.Equal(207, baza.PolDajInt("select NrTablicyKP from XSlSkPl where KodSkl=@0", kod, DbType.AnsiString, kod.Length));
		}

		[Fact]
		public void SlownikTypowSkladnikowPokazujeIDopisujeTypy()
		{
			// okno dopisania jest modalne: obsługuje je drugi zegar
			Timer zegarDopisz = new Timer { Interval = 200 };
			zegarDopisz.Tick += delegate
			{
				// The add window of the types dictionary is found by its title "Typ składnika
				// płac".
				Form dopisz = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Typ składnika płac");
				if (dopisz == null) return;
				zegarDopisz.Stop();
				dopisz.Controls.Find("txtSySlowSkPl", true).Single().Text = "S";
				dopisz.Controls.Find("txtTypSkPl", true).Single().Text = kod + "N";
				dopisz.Controls.Find("txtNazwaSkr", true).Single().Text = "TYP NOWY";
				((Button)dopisz.Controls.Find("buttonOK", true).Single()).PerformClick();
				if (dopisz.Visible) dopisz.Close();
			};
			zegarDopisz.Start();
			List<string> typy = Siatka<SlTypSkPl>(typeof(CtrlKPSlTypSkPl), "Słownik typów składników płac z pełną obsługą", "TypSkPl",
				okno => ((Button)okno.Controls.Find("buttonDopisz", true).Single()).PerformClick());
			zegarDopisz.Dispose();
			Assert.Contains(kod, typy);
			Assert.Contains(kod + "N", typy);
			// The new type must be stored under area S with its name.
			Assert.Equal("TYP NOWY", baza.PolDajStr("select NazwaSkr from KPSlTypSkPl where SySlowSkPl='S' AND TypSkPl=@0", kod + "N", DbType.AnsiString, kod.Length + 1));
		}

		[Fact]
		public void ZmianaTypuSkladnikaZapisujeNrTablicyLimitow()
		{
			// roczny limit dni typu absencji (CntrlAbsencje) czyta tablicę limitów typu składnika (KPSlTypSkPl.nrTablicyKP)
			bool widoczne = ZmienNrTablicy<SlTypSkPl>("Typ składnika płac", typeof(CtrlKPSlTypSkPl), "Słownik typów składników płac z pełną obsługą", "TypSkPl");
			Assert.True(widoczne);
			// The number must be stored on the type row inserted in the constructor, area S and
			// key kod.
			Assert.Equal(207, baza.PolDajInt("select NrTablicyKP from KPSlTypSkPl where SySlowSkPl='S' AND TypSkPl=@0", kod, DbType.AnsiString, kod.Length));
		}

		[Fact]
		public void DopisanyTypJestWierszemWskazanym()
		{
			// okno dopisania jest modalne: obsługuje je drugi zegar; typ obszaru W staje za typami obszaru S
			Timer zegarDopisz = new Timer { Interval = 200 };
			zegarDopisz.Tick += delegate
			{
				Form dopisz = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Typ składnika płac");
				if (dopisz == null) return;
				zegarDopisz.Stop();
				// Area W is used here, so the new row is not the last of the S rows that the grid
				// shows first.
				dopisz.Controls.Find("txtSySlowSkPl", true).Single().Text = "W";
				dopisz.Controls.Find("txtTypSkPl", true).Single().Text = kod + "N";
				dopisz.Controls.Find("txtNazwaSkr", true).Single().Text = "TYP DOPISANY";
				((Button)dopisz.Controls.Find("buttonOK", true).Single()).PerformClick();
				if (dopisz.Visible) dopisz.Close();
			};
			zegarDopisz.Start();
			string wskazany = null;
			Siatka<SlTypSkPl>(typeof(CtrlKPSlTypSkPl), "Słownik typów składników płac z pełną obsługą", "TypSkPl", okno =>
			{
				((Button)okno.Controls.Find("buttonDopisz", true).Single()).PerformClick();
				// CurrentRow is read after PerformClick has returned, so the add window has closed
				// and the grid has been refreshed.
				DataGridViewRow wiersz = ((DataGridView)okno.Controls.Find("grid", true).Single()).CurrentRow;
				wskazany = Convert.ToString(wiersz.Cells["TypSkPl"].Value) + "|" + Convert.ToString(wiersz.Cells["NazwaSkr"].Value);
			});
			zegarDopisz.Dispose();
			Assert.Equal("TYP DOPISANY", baza.PolDajStr("select NazwaSkr from KPSlTypSkPl where SySlowSkPl='W' AND TypSkPl=@0", kod + "N", DbType.AnsiString, kod.Length + 1));
			// The current row must be the new type, for example "T482913N|TYP DOPISANY".
			Assert.Equal(kod + "N|TYP DOPISANY", wskazany);
		}

		[Fact]
		public void KluczeZaliczeniaDopisanieWOknie()
		{
			// okno dopisania jest modalne: obsługuje je drugi zegar
			Timer zegarDopisz = new Timer();
			zegarDopisz.Interval = 200;
			zegarDopisz.Tick += delegate
			{
				// This add window is found by its form type, not by a title.
				SlKlZalDopisz dopisz = Application.OpenForms.OfType<SlKlZalDopisz>().FirstOrDefault();
				if (dopisz == null) return;
				zegarDopisz.Stop();
				// The new key is kod + "K", and Dispose removes it afterwards.
				dopisz.Controls.Find("symbolTextBox", true).Single().Text = kod + "K";
				dopisz.Controls.Find("nazwaTextBox", true).Single().Text = "KLUCZ NOWY";
				((Button)dopisz.Controls.Find("buttonOK", true).Single()).PerformClick();
				if (dopisz.Visible) dopisz.Close();
			};
			zegarDopisz.Start();
			List<string> klucze = Siatka<SlKlZal>(typeof(CtrlKPKlZal), "Klucze zaliczenia", "KodKlucza",
				okno => ((Button)okno.Controls.Find("buttonDopisz", true).Single()).PerformClick());
			zegarDopisz.Dispose();
			// The grid must hold both the constructor's key and the new one.
			Assert.Contains(kod, klucze);
			Assert.Contains(kod + "K", klucze);
			Assert.Equal("KLUCZ NOWY", baza.PolDajStr("select NazwaSkr from KPSlKlZal where KodKlucza=@0", kod + "K", DbType.AnsiString, kod.Length + 1));
		}

		[Fact]
		public void DopisanyKluczJestWierszemWskazanym()
		{
			// okno dopisania jest modalne: obsługuje je drugi zegar; klucz testowy (kod) stoi przed dopisywanym: bez wskazania
			// okno zostaje na wcześniejszym wierszu
			Timer zegarDopisz = new Timer { Interval = 200 };
			zegarDopisz.Tick += delegate
			{
				SlKlZalDopisz dopisz = Application.OpenForms.OfType<SlKlZalDopisz>().FirstOrDefault();
				if (dopisz == null) return;
				zegarDopisz.Stop();
				// "Z" + kod sorts after kod ("Z" comes after "T"), which puts the new row after
				// the test key.
				dopisz.Controls.Find("symbolTextBox", true).Single().Text = "Z" + kod;
				dopisz.Controls.Find("nazwaTextBox", true).Single().Text = "KLUCZ DOPISANY";
				((Button)dopisz.Controls.Find("buttonOK", true).Single()).PerformClick();
				if (dopisz.Visible) dopisz.Close();
			};
			zegarDopisz.Start();
			string wskazany = null;
			Siatka<SlKlZal>(typeof(CtrlKPKlZal), "Klucze zaliczenia", "KodKlucza", okno =>
			{
				((Button)okno.Controls.Find("buttonDopisz", true).Single()).PerformClick();
				DataGridViewRow wiersz = ((DataGridView)okno.Controls.Find("grid", true).Single()).CurrentRow;
				wskazany = Convert.ToString(wiersz.Cells["KodKlucza"].Value) + "|" + Convert.ToString(wiersz.Cells["NazwaSkr"].Value);
			});
			zegarDopisz.Dispose();
			Assert.Equal("KLUCZ DOPISANY", baza.PolDajStr("select NazwaSkr from KPSlKlZal where KodKlucza=@0", "Z" + kod, DbType.AnsiString, kod.Length + 1));
			// The current row must be the new key, not the earlier test key.
			Assert.Equal("Z" + kod + "|KLUCZ DOPISANY", wskazany);
		}

		[Fact]
		public void SkladnikDostajeKluczZaliczeniaWybranyWOknieKluczy()
		{
			// okno kluczy jest modalne: drugi zegar za pierwszym razem dodaje klucz testowy i daje OK, za drugim czyta wybrane
			List<string[]> wybrane = new List<string[]>();
			List<string> komunikaty = new List<string>();
			// Holds the last keys window handled, so the same window is not handled again on a
			// later tick.
			Form poprzednie = null;
			Timer zegarKlucze = new Timer { Interval = 200 };
			zegarKlucze.Tick += delegate
			{
				Form okno = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Klucze zaliczenia opisane wybranym symbolem składnika płac");
				// Ignores ticks with no keys window, or with the window already handled.
				if (okno == null || okno == poprzednie) return;
				poprzednie = okno;
				// Copies the selected keys before any change, so the first entry shows the state
				// before adding.
				wybrane.Add(Ekran.Wiersze(okno.Controls.Find("gridTarget", true).Single()));
				if (wybrane.Count == 1)
				{
					// On the first opening, selects kod in the source grid, adds it and confirms
					// with OK. On the second opening the window is only read.
					Wskaz(okno.Controls.Find("gridSource", true).Single(), "KodKlucza", kod);
					((Button)okno.Controls.Find("buttonDodaj", true).Single()).PerformClick();
					((Button)okno.Controls.Find("buttonOK", true).Single()).PerformClick();
				}
				// Closes the window if OK or a read left it open, so the click that opened it can
				// return.
				if (okno.Visible) okno.Close();
			};
			zegarKlucze.Start();
			// Messages shown during the run are collected in komunikaty, and the test later
			// asserts that none appeared.
			using (Ekran.ZamykajKomunikaty(komunikaty))
				Siatka<SlSkPl>(typeof(CtrlXSlSkPl), "Słownik składników wynagrodzeń z pełną obsługą", "KodSkl", okno =>
				{
					// Selects the test component first, because the keys are assigned to the
					// selected row.
					Wskaz(okno.Controls.Find("grid", true).Single(), "KodSkl", kod);
					((Button)okno.Controls.Find("buttonKlucze", true).Single()).PerformClick();
					((Button)okno.Controls.Find("buttonKlucze", true).Single()).PerformClick();
				});
			zegarKlucze.Dispose();
			Assert.Empty(komunikaty);
			// The chosen key must be saved for the test component.
			Assert.Equal(kod, baza.PolDajStr("select KodKlucza from KPOpisKlZal where KodSkl=@0", kod, DbType.AnsiString, kod.Length));
			Assert.Equal(2, wybrane.Count);
			// The first opening must show no keys, because the component had none.
			Assert.Empty(wybrane[0]);
			// The second opening must show the saved key as "code|name".
			Assert.Contains(kod + "|KLUCZ TEST", wybrane[1]);
		}

		static void Wskaz(Control siatka, string kolumna, string wartosc)
		{
			// Ekran.Siatka supplies the DataGridView for the given control, and the row is picked
			// in that grid.
			DataGridView g = Ekran.Siatka(siatka);
			// First throws when no row holds the value. The current cell is set in the searched
			// column, so the row is also selected.
			g.CurrentCell = g.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells[kolumna].Value) == wartosc).Cells[kolumna];
		}
	}
}
