// Test zadania "Interfejs zewnętrzny - czy ostatnie konto" (Infra.XInfra.InterfejsyZewnetrzne.
// CntrlInterfejsyZewnetrzne.CzyOstatnieKonto): start programu uruchomiony z opisem zadania i kontem
// (MenuProgramu.UruchomPoZalogowaniu, argument do CntrlXOkresyRefleksja.poZalogowaniuUruchomArg1), a wynik mówi, czy konto planu kont
// (XTPKOpis) bieżącego okresu nie ma kont podrzędnych. Test dopisuje własne konta w okresie spoza
// zwykłych i usuwa je na końcu.
using System;
using System.Data;
using System.Linq;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Start;
using Infra.XInfra;
using Infra.XInfra.InterfejsyZewnetrzne;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Okna")]
	public class InterfejsyZewnetrzneTesty : IDisposable
	{
		const int OkresTestu = 9771;
		readonly DostepBd baza;
		readonly MenuProgramu menu;

		public InterfejsyZewnetrzneTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			menu = new MenuProgramu(baza, new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null), typeof(CntrlInterfejsyZewnetrzne).Assembly);
			menu.Inicjuj();
			Usun();
			foreach (string[] k in new[] { new[] { "T01", "0", "" }, new[] { "T01-1", "1", "T01" } })
				baza.PolBezW("insert into XTPKOpis (OkresO, Konto, Poziom, KontoParent, NzKonta) values (@0, @1, @2, @3, @1)",
					OkresTestu, DbType.Int16, 2, k[0], DbType.AnsiString, k[0].Length, int.Parse(k[1]), DbType.Int16, 2, k[2], DbType.AnsiString, Math.Max(1, k[2].Length));
		}

		void Usun() { baza.PolBezW("delete from XTPKOpis where OkresO=@0", OkresTestu, DbType.Int16, 2); }

		public void Dispose() { Usun(); }

		bool? CzyOstatnie(string konto)
		{
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlInterfejsyZewnetrzne) && p.Opis == "Interfejs zewnętrzny - czy ostatnie konto");
			XOkresy poprzedni = CntrlXOkresy.okresFirmy;
			XOkresy okres = new XOkresy();
			okres.okresO = OkresTestu;
			CntrlXOkresy.UstawOkresUzytkownika(okres);
			try
			{
				return bool.Parse(menu.UruchomPoZalogowaniu(new[] { pozycja.Opis, konto }));
			}
			finally { CntrlXOkresy.UstawOkresUzytkownika(poprzedni); }
		}

		[Fact]
		public void KontoZPodrzednymNieJestOstatnimAKontoAnalityczneJest()
		{
			Assert.False(CzyOstatnie("T01").Value);
			Assert.True(CzyOstatnie("T01-1").Value);
		}
	}
}
