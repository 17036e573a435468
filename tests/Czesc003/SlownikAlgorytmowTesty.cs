// Test zadania "Słownik algorytmów" części 003 (Infra.KP.Slowniki.CntrlKPSlAlgorytm): menu programu
// otwiera okno słownika z algorytmami z bazy (prawo KP-SLOWNIKI-ALGORYTMY), a wybór w oknie daje
// algorytm z jego parametrami; w oknie "Algorytmy KP - test okna dopisywania" pierwszy znak wpisany w komórkę siatki
// parametrów trafia do edytora parametru. Wiersze własne testu: algorytmy 900301-900302, usuwane na końcu.
// Okno potrzebuje ekranu (DISPLAY, Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Slowniki;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// The constructor sets static database and permission state on KPSlAlgorytm before adding
	/// algorithms 900301 and 900302. That state is shared by every test here, and Dispose deletes
	/// both numbers.
	/// </summary>
	[Collection("Czesc003")]
	public class SlownikAlgorytmowTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		/// <summary>
		/// Each module name becomes a granted permission row. Prawa("XX") grants only an unrelated
		/// module, which the menu check below must refuse.
		/// </summary>
		static Uprawnienia Prawa(params string[] moduly)
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			foreach (string m in moduly) t.Rows.Add(m, "T");
			return new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
		}

		void Usun() { baza.PolBezW("delete from KPSlAlgorytm where NrAlgorytmu between 900301 and 900302"); }

		public SlownikAlgorytmowTesty()
		{
			Usun();
			KPSlAlgorytm.SetBaza(baza);
			KPSlAlgorytm.SetUprawnienia(Prawa("KP"));
			// After the number and description, the arguments come in triples of type, a second
			// string and description, with '\0' and empty strings in unused slots. For 900302 the
			// triples are 'N'/"99"/"Procent" and 'S'/"XXX"/"Składnik podstawy", which the
			// selection test reads back.
			new KPSlAlgorytm(900301, "Składka ZUS z kontrolą podstawy", 'K', "XXXXXXX", "Klucz podstawy wymiaru składki",
				'\0', "", "", '\0', "", "", '\0', "", "", '\0', "", "", '\0', "", "", '\0', "", "", '\0', "", "", "", DateTime.Now).Dopisz();
			new KPSlAlgorytm(900302, "Dodatek stażowy", 'N', "99", "Procent",
				'S', "XXX", "Składnik podstawy", '\0', "", "", '\0', "", "", '\0', "", "", '\0', "", "", '\0', "", "", '\0', "", "", "", DateTime.Now).Dopisz();
		}

		public void Dispose() { Usun(); }

		/// <summary>Uruchamia akcję, a po pokazaniu okna słownika woła naOknie i je zamyka.</summary>
		static void ZOknem(Action akcja, Action<FrmKPSlAlgorytm> naOknie)
		{
			// At most 30 empty ticks of 300 ms are allowed, about 9 seconds, before every open
			// form is closed.
			Timer zegar = new Timer { Interval = 300 };
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				FrmKPSlAlgorytm okno = Application.OpenForms.OfType<FrmKPSlAlgorytm>().FirstOrDefault();
				if (okno == null)
				{
					// Okno nie pojawiło się (np. komunikat błędu): zamknięcie wszystkiego zamiast zawieszenia testu.
					if (++tykniecia > 30) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); }
					return;
				}
				zegar.Stop();
				naOknie(okno);
				// naOknie may already have closed the window (for example by clicking OK), so
				// Close is called only if it is still visible.
				if (okno.Visible) okno.Close();
			};
			zegar.Start();
			try { akcja(); } finally { zegar.Dispose(); }
		}

		[Fact]
		public void MenuOtwieraSlownikZAlgorytmamiZBazy()
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa("KP"), typeof(CntrlKPSlAlgorytm).Assembly);
			// The method name is part of the filter because the same controller class can provide
			// other menu items.
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPSlAlgorytm) && p.Metoda.Name == "PokazSlownik");
			Assert.Equal("Słownik algorytmów", poz.Opis);
			Assert.False(new MenuProgramu(baza, Prawa("XX"), typeof(CntrlKPSlAlgorytm).Assembly).CzyDozwolona(poz));

			string[] opisy = null;
			object naglowek = null;
			ZOknem(() => menu.Wywolaj(poz, null), okno =>
			{
				// Row 0 of the grid holds the column captions, so GetData returns the header texts
				// for the two columns.
				naglowek = okno.Controls.OfType<InfraFlexGrid>().Single().GetData(0, "NrAlgorytmu") + "|" + okno.Controls.OfType<InfraFlexGrid>().Single().GetData(0, "Par2_Typ");
				DataTable dt = (DataTable)okno.Controls.OfType<InfraFlexGrid>().Single().DataSource;
				// Only numbers from 900301 upwards are kept and sorted, so other algorithms in the
				// database do not affect the expected list.
				opisy = dt.Rows.Cast<DataRow>().Where(r => (int)r["NrAlgorytmu"] >= 900301).OrderBy(r => (int)r["NrAlgorytmu"])
					.Select(r => (string)r["Opis"]).ToArray();
			});
			Assert.Equal(new[] { "Składka ZUS z kontrolą podstawy", "Dodatek stażowy" }, opisy);
			Assert.Equal("Nr algorytmu|Parametr 2 - typ", naglowek);
		}

		[Fact]
		public void WyborWOknieDajeAlgorytmZParametrami()
		{
			CntrlKPSlAlgorytm cntrl = CntrlKPSlAlgorytm.DajUchwyt(Prawa("KP"));
			KPSlAlgorytm wynik = null;
			// Szukaj starts from algorithm 900302, and clicking OK makes it return that algorithm
			// with its parameters.
			ZOknem(() => wynik = cntrl.Szukaj(KPSlAlgorytm.DajObiekt(900302), null), okno =>
			{
				okno.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
			});
			Assert.NotNull(wynik);
			Assert.Equal(900302, wynik.nrAlgorytmu);
			Assert.Equal('N', wynik.par1_typ);
			Assert.Equal("Procent", wynik.par1_Opis);
			Assert.Equal('S', wynik.par2_Typ);
			Assert.Equal("Składnik podstawy", wynik.par2_Opis);
		}

		/// <summary>Klawisz znaku wysłany do okna kontrolki jak z klawiatury (WM_KEYDOWN, WM_CHAR w kolejce komunikatów).</summary>
		static void Klawisz(Control c, char znak, bool wcisniecie = true)
		{
			// The PostMessage with four parameters is taken by reflection from the internal
			// XplatUI class. The message type is read from its second parameter, and the codes are
			// converted to that enum.
			var post = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
				.First(m => m.Name == "PostMessage" && m.GetParameters().Length == 4);
			Type msg = post.GetParameters()[1].ParameterType;
			// The key-down carries the upper-cased character as its key code. For '7' both values
			// are 55.
			if (wcisniecie) post.Invoke(null, new object[] { c.Handle, Enum.ToObject(msg, 0x100), (IntPtr)(int)char.ToUpper(znak), IntPtr.Zero });
			post.Invoke(null, new object[] { c.Handle, Enum.ToObject(msg, 0x102), (IntPtr)(int)znak, IntPtr.Zero });
		}

		[Fact]
		public void PierwszyZnakWpisanyWSiatceParametrowTrafiaDoEdytora()
		{
			// "Algorytmy KP - test okna dopisywania": Nr algorytmu 900302, w siatce parametrów komórka "Wartość" parametru 1, klawisze 7 i 5.
			MenuProgramu menu = new MenuProgramu(baza, Prawa("KP"), typeof(CntrlKPSlAlgorytm).Assembly);
			menu.Inicjuj();
			// This item is found by its description, unlike the dictionary item, which is found by
			// class and method.
			var poz = menu.DajPozycje().Single(p => p.Opis == "Algorytmy KP - test okna dopisywania");
			string wpisane = null;
			int etap = 0, tykniecia = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				Form okno = Application.OpenForms.OfType<Infra.KP.Techniczne.FrmKPAlgorytmyDM>().FirstOrDefault(f => f.Visible);
				// The tick count is capped at 40, about 12 seconds. After that every form is
				// closed so the menu call cannot hang.
				if (++tykniecia > 40) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); return; }
				if (okno == null) return;
				// The search is recursive because the parameter grid is not a direct child of the
				// form.
				var siatka = (C1.Win.C1FlexGrid.C1FlexGrid)okno.Controls.Find("dgParametry", true)[0];
				if (etap == 0)
				{
					etap = 1;
					TextBox nr = okno.Controls.Find("pskNrAlgorytmu", true)[0].Controls.OfType<TextBox>().First();
					// The next step waits until the grid has rows beyond its fixed header rows
					// after the number is entered.
					nr.Focus(); nr.Text = "900302"; siatka.Focus();
				}
				else if (etap == 1 && siatka.Rows.Count > siatka.Rows.Fixed)
				{
					etap = 2;
					// The first row after the fixed rows is selected, in the Wartosc column.
					siatka.Select(siatka.Rows.Fixed, siatka.Cols.IndexOf("Wartosc"));
					// The first key goes to the DataGridView inside the flex grid, as both
					// key-down and character.
					Klawisz(siatka.Controls.OfType<DataGridView>().Single(), '7');
				}
				else if (etap == 2 && siatka.Editor != null && siatka.Editor.Visible && siatka.Editor.Focused)
				{
					etap = 3;
					// Only the character message is posted, and the editor text must then read
					// "75".
					Klawisz(siatka.Editor, '5', false);
				}
				else if (etap == 3)
				{
					zegar.Stop();
					wpisane = siatka.Editor.Text;
					okno.Close();
				}
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			Assert.Equal("75", wpisane);
		}
	}
}
