// Tests of GenerSQL's buttons that send SQL to the install-data service's database (its stand-in
// keeps the commands in Komendy.sql in the folder INFRA_USLUGI names): the SQL command window
// ("wykonajKomendeSQL", WykonajKomendeSqlWBazieWS) and the new PKD codes from a text file
// ("daneDoWS", NoweDaneDoWS: a line "code name" becomes an insert into the service's PKD_1 table).
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DaneInstallWS;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	public class UslugaDanychGenerSQLTesty : IDisposable
	{
		readonly string poprzedni = Environment.GetEnvironmentVariable(UslugaLokalna.ZmiennaKatalogu);
		readonly OknoGenerSQL gs = new OknoGenerSQL();

		public UslugaDanychGenerSQLTesty()
		{
			Environment.SetEnvironmentVariable(UslugaLokalna.ZmiennaKatalogu, Path.Combine(gs.Katalog, "uslugi"));
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable(UslugaLokalna.ZmiennaKatalogu, poprzedni);
			gs.Dispose();
		}

		string[] Komendy()
		{
			return File.ReadAllLines(Path.Combine(gs.Katalog, "uslugi", "InfraDane", "Komendy.sql"));
		}

		[Fact]
		public void KomendaSQLWBazieUslugi()
		{
			gs.Klik("wykonajKomendeSQL", f =>
			{
				OknoGenerSQL.Wszystkie(f).OfType<TextBox>().Single().Text = "update PKD_1 set NaPKD='x' where SyPKD='01.11'";
				OknoGenerSQL.Nacisnij(f, "Wykonaj");
				return false;
			});
			Assert.Equal(new[] { "update PKD_1 set NaPKD='x' where SyPKD='01.11'" }, Komendy());
		}

		[Fact]
		public void NoweKodyPKDDoUslugi()
		{
			string plik = Path.Combine(gs.Katalog, "pkd.txt");
			File.WriteAllLines(plik, new[] { "01.11 Uprawa zbóż", "01.12 Uprawa ryżu's" });
			gs.Klik("daneDoWS", f =>
			{
				if (f.Name != "NoweDaneDoWS")
					return false;
				OknoGenerSQL.Wszystkie(f).OfType<TextBox>().Single(t => t.Name == "plikPKD").Text = plik;
				OknoGenerSQL.Wszystkie(f).OfType<Button>().Single(b => b.Name == "pobierzPKD").PerformClick();
				return false;
			});
			Assert.Equal(new[] {
				"if not exists (select * from PKD_1 where Wersja=1 and SyPKD='01.11') insert into PKD_1 (Wersja, SyPKD, NaPKD) values ( 1, '01.11', 'Uprawa zbóż')",
				"if not exists (select * from PKD_1 where Wersja=1 and SyPKD='01.12') insert into PKD_1 (Wersja, SyPKD, NaPKD) values ( 1, '01.12', 'Uprawa ryżus')" }, Komendy());
		}

		[Fact]
		public void PustyWierszPlikuPKDNieWstrzymujeWczytania()
		{
			// A blank line in the middle of the file is skipped, and the codes after it still reach the service.
			string plik = Path.Combine(gs.Katalog, "pkd.txt");
			File.WriteAllLines(plik, new[] { "01.11 Uprawa zbóż", "", "01.13 Uprawa warzyw" });
			gs.Klik("daneDoWS", f =>
			{
				if (f.Name != "NoweDaneDoWS")
					return false;
				OknoGenerSQL.Wszystkie(f).OfType<TextBox>().Single(t => t.Name == "plikPKD").Text = plik;
				OknoGenerSQL.Wszystkie(f).OfType<Button>().Single(b => b.Name == "pobierzPKD").PerformClick();
				return false;
			});
			Assert.Equal(new[] {
				"if not exists (select * from PKD_1 where Wersja=1 and SyPKD='01.11') insert into PKD_1 (Wersja, SyPKD, NaPKD) values ( 1, '01.11', 'Uprawa zbóż')",
				"if not exists (select * from PKD_1 where Wersja=1 and SyPKD='01.13') insert into PKD_1 (Wersja, SyPKD, NaPKD) values ( 1, '01.13', 'Uprawa warzyw')" }, Komendy());
		}
	}
}
