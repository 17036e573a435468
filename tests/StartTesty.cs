/*
 * Tests start-up through MenuProgramu. It is built over a database access and a permission set. On
 * Inicjuj it is expected to fill the static fields of marked task classes and list their
 * InfraExecutable methods as menu items. Wywolaj should then run an item only when its InfraPerm
 * path is granted. The other facts check menu items from the real build, that the main window's
 * menus fit the screen and hold every item, and that UruchomAlerty runs without errors.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[InitDb, InitUpr]
	public class ZadanieProbne
	{
		public static DostepBd Baza;
		public static Uprawnienia Upr;
		/// <summary>
		/// Shared across tests; holds whatever the last executed task wrote, so the test can tell
		/// whether a task body actually ran.
		/// </summary>
		public static string Wywolano;
		private readonly Uprawnienia upr;

		public static void SetBaza(DostepBd baza) { Baza = baza; }
		public static void SetUprawnienia(Uprawnienia upr) { Upr = upr; }
		public static ZadanieProbne GetHandle(Uprawnienia upr) { return new ZadanieProbne(upr); }
		private ZadanieProbne(Uprawnienia upr) { this.upr = upr; }

		[InfraExecutable("Próba", "Zadanie dozwolone")]
		[InfraPerm("KP", "SLOW", "PROBA")]
		public void Dozwolone() { Wywolano = upr.Login; }

		[InfraExecutable("Próba", "Zadanie zabronione")]
		[InfraPerm("HR", "ADMIN", "LOG")]
		public void Zabronione() { Wywolano = "zabronione"; }
	}

	public class StartTesty
	{
		private static Uprawnienia Prawa()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			return new Uprawnienia(t, "Operator", "OPER", "INFRA", null);
		}

		[Fact]
		public void StartUstawiaKlasyIWywolujeZadanieZMenu()
		{
			DostepBd baza = Baza.Dostep();
			Uprawnienia upr = Prawa();
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(ZadanieProbne).Assembly);
			menu.Inicjuj();
			Assert.Same(baza, ZadanieProbne.Baza);
			Assert.Same(upr, ZadanieProbne.Upr);

			var pozycje = menu.DajPozycje().Where(p => p.Modul == "Próba").ToList();
			// Order is asserted too, because pozycje[0] and pozycje[1] below rely on it.
			Assert.Equal(new[] { "Zadanie dozwolone", "Zadanie zabronione" }, pozycje.Select(p => p.Opis));

			menu.Wywolaj(pozycje[0], null);
			// Dozwolone copies upr.Login, so the value also shows which permission set reached the
			// task.
			Assert.Equal("OPER", ZadanieProbne.Wywolano);
			Assert.Throws<BrakUprawnienException>(() => menu.Wywolaj(pozycje[1], null));
			// Still OPER after the refusal, which proves the forbidden body never ran.
			Assert.Equal("OPER", ZadanieProbne.Wywolano);
		}

		[Fact]
		public void MenuProgramuListujeZadaniaZBudowy()
		{
			DostepBd baza = Baza.Dostep();
			Uprawnienia upr = Uprawnienia.Wczytaj(baza, "INFRA", "INFRA");
			MenuProgramu menu = new MenuProgramu(baza, upr);
			menu.Inicjuj();
			PozycjaMenu wykaz = menu.DajPozycje().Single(p => p.Klasa.FullName == "Wydruki.Wykaz.CntrlWykazWydrukow");
			Assert.Equal("Infra", wykaz.Modul);
			Assert.Equal("Wykaz wydruków", wykaz.Opis);
			Assert.True(menu.CzyDozwolona(wykaz));
			Assert.Empty(menu.Bledy);
		}

		[Fact]
		public void MenuOknaGlownegoMiesciSieNaEkranieZKazdaPozycja()
		{
			DostepBd baza = Baza.Dostep();
			Uprawnienia upr = Uprawnienia.Wczytaj(baza, "INFRA", "INFRA");
			MenuProgramu menu = new MenuProgramu(baza, upr);
			List<string> pozycje = new List<string>();
			using (OknoGlowne okno = new OknoGlowne(menu, upr))
			{
				void Przejdz(ToolStripItemCollection elementy)
				{
					foreach (ToolStripMenuItem m in elementy.OfType<ToolStripMenuItem>())
					{
						if (m.DropDownItems.Count == 0) { pozycje.Add(m.Text); continue; }
						// Each submenu's preferred height must fit the primary screen's working
						// area; the item text names the failing submenu.
						Assert.True(m.DropDown.PreferredSize.Height <= Screen.PrimaryScreen.WorkingArea.Height, m.Text);
						Przejdz(m.DropDownItems);
					}
				}
				Przejdz(okno.MainMenuStrip.Items);
			}
			// Both sides are sorted, so only the multiset of leaf texts must match the listed
			// descriptions, not their order.
			Assert.Equal(menu.DajPozycje().Select(p => p.Opis).OrderBy(o => o), pozycje.OrderBy(o => o));
		}

		[Fact]
		public void StartUruchamiaAlerty()
		{
			DostepBd baza = Baza.Dostep();
			// Removing the row first makes the check at the end prove that the alerts created it
			// again.
			baza.PolBezW("delete from KPParGlob where OkresO=0 and SyParam='GFRKOblicz'");
			Uprawnienia upr = Uprawnienia.Wczytaj(baza, "INFRA", "INFRA");
			MenuProgramu menu = new MenuProgramu(baza, upr);
			menu.Inicjuj();
			// Komunikaty alertów (jednorazowe powiadomienia) zamyka zegar.
			Timer zegar = new Timer { Interval = 300 };
			// ToArray snapshots OpenForms, because closing a form removes it from that collection
			// while it is being enumerated.
			zegar.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); };
			zegar.Start();
			// The finally block stops the timer even if UruchomAlerty throws, so later tests do
			// not have their forms closed.
			try { menu.UruchomAlerty(); } finally { zegar.Dispose(); }
			Assert.Empty(menu.Bledy);
			Assert.True(Infra.XInfra.XKP.Dziedzinowa.KPParGlob.CzyIstnieje(0, "GFRKOblicz"));
		}
	}
}
