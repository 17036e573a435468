using System.Data;
using System.Linq;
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
			Assert.Equal(new[] { "Zadanie dozwolone", "Zadanie zabronione" }, pozycje.Select(p => p.Opis));

			menu.Wywolaj(pozycje[0], null);
			Assert.Equal("OPER", ZadanieProbne.Wywolano);
			Assert.Throws<BrakUprawnienException>(() => menu.Wywolaj(pozycje[1], null));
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
	}
}
