// Test numeracji składników list płac (KPWyplatySkladniki.DopiszAutoLP), z której korzystają listy płac
// i import danych GenerSQL: każda lista numeruje swoje pozycje od 1, a zapisany składnik czyta się z bazy.
// Wiersze własne testu: okres 9901. Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using Infra.Bazy;
using Infra.KP.Dziedzinowa;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class SkladnikiWyplatTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		public SkladnikiWyplatTesty()
		{
			Dispose();
			KPWyplatySkladniki.SetBaza(baza);
			KPWyplatySkladniki.SetUprawnienia(null);
		}

		public void Dispose() { baza.PolBezW("delete from KPWyplatySkladniki where OkresO=9901"); }

		static KPWyplatySkladniki Skladnik(int nrListy, string kodSkl, decimal wartosc)
		{
			return new KPWyplatySkladniki(9901, 'P', 2024, 5, nrListy, 0, 77, "U1", '1', "U1", 'P', kodSkl, "test", wartosc, null, null, null, null,
				2024, 5, 0, "PLN", 0, 0, 0, 0, "", "", "10", 0, 0, 0, 0, 0, 0, "TEST", DateTime.Now);
		}

		[Fact]
		public void KazdaListaNumerujeSwojePozycjeOdJedynki()
		{
			Assert.Equal(1, Skladnik(1, "ZAS", 1000.25m).DopiszAutoLP());
			Assert.Equal(2, Skladnik(1, "PRE", 200m).DopiszAutoLP());
			Assert.Equal(1, Skladnik(2, "ZAS", 900m).DopiszAutoLP());

			DataTable dt = baza.PolDajDT_DA("select * from KPWyplatySkladniki where OkresO=9901 and NrListy=1 and IdPozycjiLP=1");
			KPWyplatySkladniki k = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(dt.Rows[0]);
			Assert.Equal("ZAS", k.kodSkPl);
			Assert.Equal(1000.25m, k.wartoscLP);
			Assert.Equal('P', k.rejestrLP);
			Assert.Equal("TEST", k.oper);
		}
	}
}
