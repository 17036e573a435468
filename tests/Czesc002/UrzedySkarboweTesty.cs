// Test of the install-data load's tax office list (001: DaneInstallWS.UrzadSkarbowy, read by
// DaneInst.WczytajUS): the list comes from the newest version of the URZEDYSKARBOWE data set of
// the install-data service (its stand-in answers from files in the folder INFRA_USLUGI names),
// keyed by the office code; a repeated code keeps its first row, a code shorter than two
// characters (no province) is skipped. The test writes its own data set files to a temp folder.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using DaneInstallWS;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	public class UrzedySkarboweTesty : IDisposable
	{
		readonly string katalog;
		readonly string poprzedni;

		public UrzedySkarboweTesty()
		{
			katalog = Path.Combine(Path.GetTempPath(), "p002_uslugi_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(katalog, "InfraDane"));
			poprzedni = Environment.GetEnvironmentVariable(UslugaLokalna.ZmiennaKatalogu);
			Environment.SetEnvironmentVariable(UslugaLokalna.ZmiennaKatalogu, katalog);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable(UslugaLokalna.ZmiennaKatalogu, poprzedni);
			Directory.Delete(katalog, true);
		}

		void ZapiszZestaw(int wersja, params string[][] wiersze)
		{
			DataTable t = new DataTable("US");
			foreach (string k in new[] { "KodUrzedu", "Nazwa", "Miasto", "KodPocztowy", "Ulica" })
				t.Columns.Add(k, typeof(string));
			foreach (string[] w in wiersze)
				t.Rows.Add(w);
			t.WriteXml(Path.Combine(katalog, "InfraDane", UrzadSkarbowy.KodDanych + "." + wersja + ".xml"), XmlWriteMode.WriteSchema);
		}

		[Fact]
		public void UrzedyZNajnowszejWersjiWedlugKodu()
		{
			ZapiszZestaw(1, new[] { "0201", "Stary urząd", "Stare Miasto", "00-000", "Stara 1" });
			ZapiszZestaw(2,
				new[] { "0202", "Urząd Skarbowy w Bolesławcu", "Bolesławiec", "59-700", "Kubika 1" },
				new[] { "1471", "Pierwszy Urząd Skarbowy Warszawa", "Warszawa", "00-001", "Długa 2 " },
				new[] { "1471", "Powtórzony kod", "Radom", "26-600", "Krótka 3" },
				new[] { "1", "Kod bez województwa", "Gdzieś", "", "" });

			Dictionary<string, UrzadSkarbowy> urzedy = new UrzadSkarbowy().DajUrzedySkarbowe();

			Assert.Equal(new[] { "0202", "1471" }, new List<string>(urzedy.Keys).ToArray());
			Assert.Equal("Bolesławiec", urzedy["0202"].City);
			Assert.Equal("59-700", urzedy["0202"].PostalCode);
			Assert.Equal("Pierwszy Urząd Skarbowy Warszawa", urzedy["1471"].Name);
			Assert.Equal("Długa 2", urzedy["1471"].StreetAddress);
		}

		[Fact]
		public void BezZestawuPustaLista()
		{
			Assert.Empty(new UrzadSkarbowy().DajUrzedySkarbowe());
		}
	}
}
