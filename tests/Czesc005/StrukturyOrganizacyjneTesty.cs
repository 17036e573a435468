// Testy zadań struktur organizacyjnych: "List struktur organizacyjnych - kadry" (CntrlXSOUser.PokazModeleNKP;
// wpisy emat i finansówka idą tą samą drogą, PokazModeleDlaModulu) i "Wykaz wszystkich struktur organizacyjnych"
// (CntrlXSOWykaz.PokazWykazWszystkich): start programu (MenuProgramu) uruchamia zadanie, okno pokazuje modele
// okresu z bazy; oraz reguły, na których stoją statystyki KP: modele modułu, których segmenty są wśród
// podanych słowników, i opis węzła (kod i nazwa elementu słownika). Test używa własnego okresu i usuwa
// swoje wiersze na końcu. Okna potrzebują ekranu (DISPLAY, Xvfb).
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
	/// Shares the Okna xUnit collection, so these window tests do not run in parallel with other
	/// classes in it.
	/// </summary>
	[Collection("Okna")]
	public class StrukturyOrganizacyjneTesty : IDisposable
	{
		/// <summary>
		/// Every row the tests write uses this period, and Usun deletes by it.
		/// </summary>
		const int OkresTestu = 9733;
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		/// <summary>
		/// The field initializer runs before the constructor sets the test period, so this holds
		/// the previous period for Dispose to restore.
		/// </summary>
		readonly XOkresy poprzedni = CntrlXOkresy.okresFirmy;

		/// <summary>
		/// Grants XX and HR, then passes the database and permissions to the static SetBaza and
		/// SetUprawnienia of each listed class through reflection, with a null target because they
		/// are static.
		/// </summary>
		public StrukturyOrganizacyjneTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			prawa.Rows.Add("HR", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			upr.SetBaza(baza);
			foreach (Type t in new[] { typeof(XSOWykaz), typeof(XSOUser), typeof(XSOModel), typeof(XSlowSO), typeof(XFirmaCechy), typeof(Infra.KP.Slowniki.KPSlKOrg) })
			{
				t.GetMethod("SetBaza").Invoke(null, new object[] { baza });
				t.GetMethod("SetUprawnienia").Invoke(null, new object[] { upr });
			}
			UstawOkres();
			// Clears rows left by an earlier run before inserting, so the fixed numbers 901 and
			// 902 can be written again.
			Usun();
			// Status S and R, and below type '0' and '1', are expected in the grids as Skończony
			// and Roboczy, and as Podstawowy and Alternatywny.
			new XSOWykaz(901, OkresTestu, "NKP", "Model testowy", "S", "TESTER", DateTime.Now).Dopisz();
			new XSOWykaz(902, OkresTestu, "NKP", "Model roboczy", "R", "TESTER", DateTime.Now).Dopisz();
			new XSOUser(OkresTestu, 901, '0', "NKP", "TESTER", DateTime.Now).Dopisz();
			new XSOUser(OkresTestu, 902, '1', "NKP", "TESTER", DateTime.Now).Dopisz();
			// Model 901 has only segment SPI, while 902 has SPI and ZZZ; that difference separates
			// them when models are filtered by segment dictionaries.
			new XSOModel(901, OkresTestu, 1, 'X', "SPI", 0, 0, 0, "TESTER", DateTime.Now).Dopisz();
			new XSOModel(902, OkresTestu, 1, 'X', "SPI", 0, 0, 0, "TESTER", DateTime.Now).Dopisz();
			new XSOModel(902, OkresTestu, 2, 'X', "ZZZ", 0, 0, 0, "TESTER", DateTime.Now).Dopisz();
			// Element K1 of SPI supplies the node description K1 Dział testowy.
			new XSlowSO { sySlow = "SPI", okresO = OkresTestu, kod = "K1", nazwaSkr = "Dział testowy", opis = "", wirtualny = false, oper = "TESTER", dataCzas = DateTime.Now }.Dopisz();
			// Inserted without a period, so Usun removes it by Kod.
			baza.PolBezW("insert into KPSlKOrg (SySlow, Kod, Nazwa, NazwaSkr) values ('XSK', 'TSO9733', 'Komórka testowa', 'Kom test')");
		}

		static void UstawOkres()
		{
			XOkresy okres = new XOkresy();
			okres.okresO = OkresTestu;
			CntrlXOkresy.UstawOkresUzytkownika(okres);
		}

		void Usun()
		{
			// XSODef and XZaklady rows are written inside tests, so they are removed here as well.
			foreach (string tabela in new[] { "XSOWykaz", "XSOUser", "XSOModel", "XSODef", "XSlowSO", "XZaklady" })
				baza.PolBezW("delete from " + tabela + " where OkresO=@0", OkresTestu, DbType.Int32, 4);
			baza.PolBezW("delete from KPSlKOrg where Kod='TSO9733'");
		}

		/// <summary>
		/// xUnit creates the class for each test and disposes it afterwards, so every test starts
		/// from the same data and leaves it behind.
		/// </summary>
		public void Dispose()
		{
			Usun();
			CntrlXOkresy.UstawOkresUzytkownika(poprzedni);
		}

		/// <summary>
		/// Starts a menu task the way program start does. A 200 ms timer on the UI thread finds the
		/// window of type T, runs akcja on it, reads the named cells of every grid row joined with
		/// slashes, and closes the window. Rows reach wiersze only if the window appears while
		/// Wywolaj is still pumping messages.
		/// </summary>
		List<string> Uruchom<T>(Type klasa, string opis, Action<T> akcja, params string[] kolumny) where T : Form
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, klasa.Assembly);
			menu.Inicjuj();
			// Set again after Inicjuj so the task starts on the test period.
			UstawOkres();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == klasa && p.Opis == opis);
			List<string> wiersze = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				T okno = Application.OpenForms.OfType<T>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				// Runs before the rows are read; an action that clicks a button returns here only
				// when that click's handler does.
				if (akcja != null) akcja(okno);
				foreach (DataGridViewRow r in okno.Controls.OfType<DataGridView>().Single().Rows)
					wiersze.Add(string.Join("/", kolumny.Select(k => Convert.ToString(r.Cells[k].Value))));
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(pozycja, null); }
			finally { zegar.Dispose(); }
			return wiersze;
		}

		[Fact]
		public void ZadanieZMenuPokazujeModeleKadr()
		{
			List<string> wiersze = Uruchom<FrmXSOUserWykaz>(typeof(CntrlXSOUser), "List struktur organizacyjnych - kadry", null, "NrDef", "NzDefSO", "TypSlownie", "StatusSlownie");
			// Sorted first because list order is not checked here; the full-list test below
			// compares the rows in the order returned.
			Assert.Equal(new[] { "901/Model testowy/Podstawowy/Skończony", "902/Model roboczy/Alternatywny/Roboczy" }, wiersze.OrderBy(w => w).ToArray());
		}

		[Fact]
		public void ZadanieZMenuPokazujeWykazWszystkichModeli()
		{
			List<string> wiersze = Uruchom<FrmXSOWykaz>(typeof(CntrlXSOWykaz), "Wykaz wszystkich struktur organizacyjnych", null, "NrDef", "NzDefSO", "StatusSlownie");
			Assert.Equal(new[] { "901/Model testowy/Skończony", "902/Model roboczy/Roboczy" }, wiersze.ToArray());
		}

		/// <summary>
		/// Depth-first search for a button with exactly this text among nested child controls;
		/// returns null when none matches.
		/// </summary>
		static Button Przycisk(Control c, string tekst)
		{
			return c.Controls.OfType<Button>().FirstOrDefault(b => b.Text == tekst) ?? c.Controls.Cast<Control>().Select(d => Przycisk(d, tekst)).FirstOrDefault(b => b != null);
		}

		[Fact]
		public void WezelDopisanyWOknieDefinicjiModeluJestWDrzewieIWDefinicji()
		{
			// Zmień w oknie modeli kadr otwiera definicję modelu; Dopisz węzeł pod korzeniem: element słownika segmentu 1 (SPI).
			// Węzeł C leży pod B, którego adres (AdresPop + SySlowSegm + KodElem do 7 znaków) jest jego AdresPop.
			foreach (int nr in new[] { 901, 902 })
				baza.PolBezW("insert into XSODef (OkresO, NrDef, LpPoz, NrSegmPop, SySlowSegm, KodElem, AdresPop, LpPrez) values "
					+ "(@0, @1, 1, 0, 'SPI', 'A', '', 1), (@0, @1, 2, 0, 'SPI', 'B', '', 2), (@0, @1, 3, 1, 'ZZZ', 'C', 'SPIB      ', 3)", OkresTestu, DbType.Int32, 4, nr, DbType.Int32, 4);
			// Rows were inserted for both models, so whichever one Zmień opens has A and B under
			// the root and C under B. C's AdresPop 'SPIB' is 10 characters: SPI plus B padded to
			// 7.
			string[] wezly = null;
			Timer zegarDef = new Timer { Interval = 200 };
			zegarDef.Tick += delegate
			{
				Form szukaj = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text.StartsWith("Segmenty struktury organizacyjnej"));
				// The segment dialog is accepted through its default button; returning leaves the
				// tree for a later tick.
				if (szukaj != null) { szukaj.AcceptButton.PerformClick(); return; }
				FrmXSODef def = Application.OpenForms.OfType<FrmXSODef>().FirstOrDefault();
				if (def == null || !def.Visible) return;
				TreeNode korzen = def.Controls.OfType<UcXSOTree>().Single().TreeView.Nodes[0];
				Button dopisz = Przycisk(def, "Dopisz węzeł");
				// Tag marks that Dopisz węzeł was clicked, so the click happens once; BeginInvoke
				// runs it after this tick returns, and a later tick reads the tree.
				if (def.Tag == null && dopisz != null) { def.Tag = "Dopisz"; def.BeginInvoke(new Action(dopisz.PerformClick)); return; }
				// Each root child is written as its text followed by '/' and its children's texts,
				// so B with child C gives B/C.
				wezly = korzen.Nodes.Cast<TreeNode>().Select(n => n.Text + string.Concat(n.Nodes.Cast<TreeNode>().Select(d => "/" + d.Text))).ToArray();
				def.Close();
			};
			zegarDef.Start();
			try { Uruchom<FrmXSOUserWykaz>(typeof(CntrlXSOUser), "List struktur organizacyjnych - kadry", okno => Przycisk(okno, "&Zmień").PerformClick(), "NrDef"); }
			finally { zegarDef.Dispose(); }
			Assert.Equal(new[] { "A", "B/C", "K1 Dział testowy" }, wezly);
			// The test inserted rows 1 to 3, so the added node is LpPoz 4.
			Assert.Equal("K1", baza.PolDajStr("select KodElem from XSODef where LpPoz=4 and OkresO=" + OkresTestu));
		}

		[Fact]
		public void WezelZakladuMaWDrzewieNazweZakladu()
		{
			// Model z segmentem zakładów (XSZ): klucz zakładu (I_DajKlucz) to sam symbol, a jego opis wg klucza czyta
			// okres z pierwszego członu; okno definicji otwierało się z błędem formatu zamiast drzewa.
			new XSOWykaz(903, OkresTestu, "NKP", "Model zakładów", "R", "TESTER", DateTime.Now).Dopisz();
			new XSOUser(OkresTestu, 903, '1', "NKP", "TESTER", DateTime.Now).Dopisz();
			new XSOModel(903, OkresTestu, 1, 'S', "XSZ", 0, 0, 0, "TESTER", DateTime.Now).Dopisz();
			baza.PolBezW("insert into XSODef (OkresO, NrDef, LpPoz, NrSegmPop, SySlowSegm, KodElem, AdresPop, LpPrez) values (@0, 903, 1, 0, 'XSZ', 'TZ9733', '', 1)", OkresTestu, DbType.Int32, 4);
			baza.PolBezW("insert into XZaklady (OkresO, SyZak, NaZak) values (@0, 'TZ9733', 'Zakład testowy')", OkresTestu, DbType.Int32, 4);
			List<string> wynik = new List<string>();
			// Unhandled UI-thread exceptions go into wynik, so an error while opening the window
			// fails the equality check instead of stopping the test.
			System.Threading.ThreadExceptionEventHandler bledy = (s, e) => wynik.Add("wyjątek: " + e.Exception.Message);
			Application.ThreadException += bledy;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				// Each tick takes one step. With the definition window open, it reads the root's
				// children and closes that window. Otherwise, the first tick selects model 903 and
				// clicks Zmień, and a later tick closes the list.
				FrmXSOUserWykaz lista = Application.OpenForms.OfType<FrmXSOUserWykaz>().FirstOrDefault(f => f.Visible);
				FrmXSODef def = Application.OpenForms.OfType<FrmXSODef>().FirstOrDefault(f => f.Visible);
				if (lista == null) return;
				if (def != null)
				{
					wynik.AddRange(def.Controls.OfType<UcXSOTree>().Single().TreeView.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
					def.Close();
				}
				else if (lista.Tag == null)
				{
					lista.Tag = "Zmień";
					DataGridView siatka = lista.Controls.OfType<DataGridView>().Single();
					// Making 903 the current cell points Zmień at the zakład model rather than at
					// the first row; BeginInvoke lets the tick return before the click.
					siatka.CurrentCell = siatka.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells["NrDef"].Value) == "903").Cells["NrDef"];
					lista.BeginInvoke(new Action(Przycisk(lista, "&Zmień").PerformClick));
				}
				else lista.Close();
			};
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXSOUser).Assembly);
			menu.Inicjuj();
			UstawOkres();
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXSOUser) && p.Opis == "List struktur organizacyjnych - kadry"), null); }
			finally { zegar.Dispose(); Application.ThreadException -= bledy; }
			Assert.Equal(new[] { "TZ9733 Zakład testowy" }, wynik.ToArray());
		}

		[Fact]
		public void ModulyUzywajaceModeluPokazujaNazweModulu()
		{
			// "Moduły używające modelu" pokazuje moduły modelu pod nazwą z XModuly (wiersze modułów ze schematu)
			string[] moduly = null;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				FrmUzytkujaceModuly okno = Application.OpenForms.OfType<FrmUzytkujaceModuly>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				// The module list is read from the only ListBox of the window opened by the button
				// clicked in Uruchom's action.
				moduly = okno.Controls.OfType<ListBox>().Single().Items.Cast<string>().ToArray();
				okno.Close();
			};
			zegar.Start();
			try { Uruchom<FrmXSOUserWykaz>(typeof(CntrlXSOUser), "List struktur organizacyjnych - kadry", okno => Przycisk(okno, "&Moduły używające modelu").PerformClick(), "NrDef"); }
			finally { zegar.Dispose(); }
			Assert.Equal(new[] { "NKP - INFRA - KADRY-PŁACE" }, moduly);
		}

		[Fact]
		public void ModeleZSegmentamiZListyIOpisWezla()
		{
			// SPI and XZA cover model 901's only segment, but 902 also has ZZZ, so only 901 is
			// expected; adding ZZZ returns both.
			Assert.Equal(new[] { 901 }, CntrlXSOWykaz.DajUchwyt(upr).DajNumeryDefinicjiDlaModeliZSegmentami("NKP", OkresTestu, "SPI", "XZA"));
			Assert.Equal(new[] { 901, 902 }, CntrlXSOWykaz.DajUchwyt(upr).DajNumeryDefinicjiDlaModeliZSegmentami("NKP", OkresTestu, "SPI", "ZZZ"));
			Assert.Equal("K1 Dział testowy", CntrlXSODef.DajUchwyt(upr).DajOpisWezla("SPI", "K1", OkresTestu));
			// A code missing from the dictionary is described by the code alone.
			Assert.Equal("K9", CntrlXSODef.DajUchwyt(upr).DajOpisWezla("SPI", "K9", OkresTestu));
			// Słownik o kluczu z dwóch członów (symbol i kod): opis wg klucza elementu.
			Assert.Equal("TSO9733 Kom test", CntrlXSODef.DajUchwyt(upr).DajOpisWezla("XSK", "TSO9733", OkresTestu));
		}
	}
}
