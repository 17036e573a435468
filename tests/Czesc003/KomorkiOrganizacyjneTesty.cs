// Test słownika komórek organizacyjnych (KPSlKOrg), z którego biorą komórki okna wyboru osób,
// zestawienia absencji i statystyki: obszar słownika daje tylko swoje komórki, wg kodu, a klucz
// obiektu (obszar i kod) wskazuje komórkę. Wiersze własne testu: obszary 'T9A', 'T9B'. Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using Infra.Bazy;
using Infra.KP.Slowniki;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class KomorkiOrganizacyjneTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		void Usun() { baza.PolBezW("delete from KPSlKOrg where SySlow in ('T9A', 'T9B')"); }

		public KomorkiOrganizacyjneTesty()
		{
			Usun();
			KPSlKOrg.SetBaza(baza);
			KPSlKOrg.SetUprawnienia(null);
			new KPSlKOrg("T9A", "K20", "Dział płac", "Płace", "", "TEST", DateTime.Now).Dopisz();
			new KPSlKOrg("T9A", "K10", "Dział kadr", "Kadry", "", "TEST", DateTime.Now).Dopisz();
			new KPSlKOrg("T9B", "K10", "Magazyn", "Magazyn", "", "TEST", DateTime.Now).Dopisz();
		}

		public void Dispose() { Usun(); }

		[Fact]
		public void ObszarSlownikaDajeSwojeKomorkiWgKodu()
		{
			Assert.Equal(new[] { "K10 Kadry", "K20 Płace" }, KPSlKOrg.DajObszarSlownikaSkrot("T9A").Select(s => s.SymbolIOpis).ToArray());

			DataSet ds = KPSlKOrg.DajObszarSlownika("T9B", new DataSet());
			Assert.Equal("Magazyn", ds.Tables["KPSlKOrg"].Rows.Find(new object[] { "T9B", "K10" })["Nazwa"]);

			KPSlKOrg k = KPSlKOrg.DajObiekt("T9A", "K20");
			k.nazwa = "Dział płac i wynagrodzeń";
			k.Modyfikuj();
			Assert.Equal("Dział płac i wynagrodzeń", KPSlKOrg.DajObiekt("T9A", "K20").nazwa);
			Assert.Equal("Płace", new KPSlKOrg().I_PobierzOpis(k.I_DajKlucz()));
			Assert.False(new KPSlKOrg().I_SprawdzPoprawnosc("T9B" + "\n" + "K20"));
		}
	}
}
