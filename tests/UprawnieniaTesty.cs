/*
 * Tests loading Uprawnienia from the database. A seeded user has the KP root granted and one
 * deeper KP path denied. Paths under a granted root should pass, the explicitly denied path should
 * fail, and an unknown login should throw.
 */
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	public class UprawnieniaTesty
	{
		[Fact]
		public void PrawaZBazyNadajaIOdbieraja()
		{
			DostepBd baza = Baza.Dostep();
			baza.PolBezW("delete from UprawnieniaUzytkownikow where Login = 'TESTUPR'");
			baza.PolBezW("delete from Uzytkownicy where Login = 'TESTUPR'");
			baza.PolBezW("insert into Uzytkownicy (Login, Opis) values ('TESTUPR', 'Kadrowa')");
			// The second row denies one path below the granted KP root; the asserts expect this
			// deeper denial to win over the root grant.
			baza.PolBezW("insert into UprawnieniaUzytkownikow (Login, Uprawnienie, Nadane) values ('TESTUPR', 'KP', 'T'), ('TESTUPR', 'KP/EKP/UPABS/USUN', 'N')");

			// Passed in lower case, yet Login is asserted as TESTUPR.
			Uprawnienia upr = Uprawnienia.Wczytaj(baza, "testupr", "INFRA");

			Assert.Equal("TESTUPR", upr.Login);
			Assert.Same(baza, upr.DajDostepBd());
			Assert.True(upr.CzyUprawniony("KP", "EKP", "UPABS"));
			// EDYCJA is not seeded, so it is expected to follow the grant on KP.
			Assert.True(upr.CzyUprawniony("KP", "EKP", "UPABS", "EDYCJA"));
			Assert.False(upr.CzyUprawniony("KP", "EKP", "UPABS", "USUN"));
			Assert.False(upr.CzyUprawniony("HR", "ADMIN", "LOG"));
			Assert.Equal("Kadrowa", upr.DajOpisUzytkownika("TESTUPR"));
		}

		[Fact]
		public void NieznanyLoginNieDostajeUprawnien()
		{
			Assert.Throws<BrakUprawnienException>(() => Uprawnienia.Wczytaj(Baza.Dostep(), "NIKT_TAKI", "INFRA"));
		}
	}
}
