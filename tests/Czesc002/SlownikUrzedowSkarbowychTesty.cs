// Test of the tax office dictionary (Infra.XInfra.XSlUS) as the install-data load uses it
// (DaneInst.WczytajUS: an office is added only when its e-declaration code is not there yet, under
// the next free number) and as the import finds duplicates (DajNrUs by address). The test adds
// its own offices (numbers above the highest in the table, codes "Q8xx") and deletes them.
using System;
using System.Data;
using Infra.Bazy;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	public class SlownikUrzedowSkarbowychTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly string kod1 = "Q8" + new Random().Next(10, 99);

		public SlownikUrzedowSkarbowychTesty()
		{
			baza = Baza.Dostep();
			baza.OtworzPolaczenie();
			XSlUS.SetBaza(baza);
		}

		public void Dispose()
		{
			baza.PolBezW("delete from XSlUS where KodEUS=@0", kod1, DbType.AnsiString, kod1.Length);
			baza.ZamknijPolaczenie();
		}

		[Fact]
		public void DopisanieKolejnegoUrzeduIWyszukanie()
		{
			Assert.False(XSlUS.CzyIstniejeDlaKodEUS(kod1));

			XSlUS us = new XSlUS { kodEUS = kod1, nzUS1 = "Urząd Skarbowy", nzUS2 = "w Testowie", nazwaSkr = "US Testowo",
				kodPoczt = "99999", ulica = "Testowa P002", nrDomu = "7", oper = "TESTER", dataCzas = DateTime.Now };
			int nr = us.DajNumerKolejny();
			us.nrUS = nr.ToString();
			us.Dopisz();

			Assert.True(XSlUS.CzyIstniejeDlaKodEUS(kod1));
			Assert.Equal(nr + 1, new XSlUS().DajNumerKolejny());
			Assert.Equal(us.nrUS, XSlUS.DajNrUs("99999", "Testowa P002", "7"));
			Assert.Equal("", XSlUS.DajNrUs("99999", "Testowa P002", "8"));
			XSlUS odczyt = XSlUS.DajObiekt(us.nrUS);
			Assert.Equal("Urząd Skarbowy w Testowie", odczyt.DajNazwePelna());
			Assert.Null(odczyt.nrMiasta);
		}
	}
}
