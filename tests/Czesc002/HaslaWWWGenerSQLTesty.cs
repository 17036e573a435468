// Tests of GenerSQL's tab "infra.pl": the client web-site passwords from the web service (001:
// DaneInfraWWW; the stand-in of the service answers from the files HaslaFK.txt / HaslaKP.txt in the
// folder INFRA_USLUGI names) - a contractor's account (button "zalozKontoKontrahenta",
// ZalozKontrahenta: login from the names, password from the service) and an employee's password
// (button "dajHasloPracownik", which first says the function was removed, then DajHasloPracownika);
// and the e-services activity log (button "dajLogEUslugi": the service's log, EUslugi.xml of the
// stand-in, counted by user and entity into the chosen text file) and the e-taxpayer declarations log
// (button "dajLogEpodatnik": EPodatnik.xml of the stand-in into the chosen text file); the contractors'
// books: the company service's list written to a text file (button "ksiegi") and that file's lines sent
// to the e-services firm service (button "zapiszKsiegi", with the tax number and a marker appended).
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DaneInstallWS;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	public class HaslaWWWGenerSQLTesty : IDisposable
	{
		readonly string poprzedni = Environment.GetEnvironmentVariable(UslugaLokalna.ZmiennaKatalogu);
		readonly OknoGenerSQL gs = new OknoGenerSQL();

		public HaslaWWWGenerSQLTesty()
		{
			string usluga = Path.Combine(gs.Katalog, "uslugi", "QualeMex");
			Directory.CreateDirectory(usluga);
			File.WriteAllLines(Path.Combine(usluga, "HaslaFK.txt"), new[] { "KA;0001;jan@firma.pl;Kth-tajne" });
			File.WriteAllLines(Path.Combine(usluga, "HaslaKP.txt"), new[] { "1234;ewa@firma.pl;Prac-tajne" });
			Environment.SetEnvironmentVariable(UslugaLokalna.ZmiennaKatalogu, Path.Combine(gs.Katalog, "uslugi"));
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable(UslugaLokalna.ZmiennaKatalogu, poprzedni);
			gs.Dispose();
		}

		static void Wpisz(Form f, string nazwa, string tekst)
		{
			OknoGenerSQL.Wszystkie(f).OfType<TextBox>().Single(t => t.Name == nazwa).Text = tekst;
		}

		static string Etykieta(Form f, string nazwa)
		{
			return OknoGenerSQL.Wszystkie(f).Single(c => c.Name == nazwa).Text;
		}

		[Fact]
		public void KontoKontrahentaNaStronie()
		{
			string login = null, haslo = null;
			gs.Klik("zalozKontoKontrahenta", f =>
			{
				Wpisz(f, "sySlowRdAnal", "KA");
				Wpisz(f, "slAnal", "0001");
				Wpisz(f, "imie", "Jan");
				Wpisz(f, "nazwisko", "Kowalski");
				Wpisz(f, "eMail", "jan@firma.pl");
				OknoGenerSQL.Nacisnij(f, "Wykonaj");
				login = Etykieta(f, "loginLabel");
				haslo = Etykieta(f, "hasloLabel");
				return false;
			});
			Assert.Equal("JanKowalski", login);
			Assert.Equal("Kth-tajne", haslo);
		}

		[Fact]
		public void HasloPracownikaNaStronie()
		{
			string haslo = null;
			gs.Klik("dajHasloPracownik", f =>
			{
				if (f.Name != "DajHasloPracownika")
					return false;
				Wpisz(f, "nrEwid", "1234");
				Wpisz(f, "eMail", "ewa@firma.pl");
				OknoGenerSQL.Nacisnij(f, "Daj hasło");
				haslo = Etykieta(f, "hasloLabel");
				return false;
			});
			Assert.Equal("Prac-tajne", haslo);
		}

		[Fact]
		public void LogAktywnosciEUslug()
		{
			DataTable log = new DataTable("EUslugi");
			foreach (string k in new[] { "Uzytkownik", "Podmiot", "PracKontrMan" })
				log.Columns.Add(k, typeof(string));
			log.Rows.Add("jan", "Firma A", "PRAC");
			log.Rows.Add("Jan", "firma a", "KONTR");
			log.Rows.Add("ewa", "Firma B", "MAN");
			string usluga = Path.Combine(gs.Katalog, "uslugi", "EUslugiLog");
			Directory.CreateDirectory(usluga);
			log.WriteXml(Path.Combine(usluga, "EUslugi.xml"), XmlWriteMode.WriteSchema);
			string plik = Path.Combine(gs.Katalog, "log.txt");
			File.WriteAllText(plik, "");
			gs.Pole<OpenFileDialog>("openFileDialog").FileName = plik;

			// Na końcu program otwiera raport programem skojarzonym, czego Mono nie umie (Win32Exception).
			Exception blad = Record.Exception(() => gs.Klik("dajLogEUslugi", f => OknoGenerSQL.Nacisnij(f, "Open")));
			Assert.True(blad == null || blad is System.ComponentModel.Win32Exception, blad == null ? "" : blad.ToString());
			string[] raport = File.ReadAllLines(plik).Select(w => w.TrimEnd()).ToArray();
			Assert.Contains("    0     2 JAN", raport);
			Assert.Contains("            FIRMA A", raport);
			Assert.Contains("            PRAC", raport);
			Assert.Contains("    1     1 EWA", raport);
		}

		[Fact]
		public void LogDeklaracjiEPodatnika()
		{
			DataTable log = new DataTable("EPodatnik");
			foreach (string k in new[] { "Uzytkownik", "Podmiot", "Deklaracja", "IleDeklaracji", "DataCzas" })
				log.Columns.Add(k, typeof(string));
			log.Rows.Add("jan", "Firma A", "PIT-11", "3", "2026-01-31 10:20:30.000");
			string usluga = Path.Combine(gs.Katalog, "uslugi", "EUslugiLog");
			Directory.CreateDirectory(usluga);
			log.WriteXml(Path.Combine(usluga, "EPodatnik.xml"), XmlWriteMode.WriteSchema);
			string plik = Path.Combine(gs.Katalog, "log.txt");
			File.WriteAllText(plik, "");
			gs.Pole<OpenFileDialog>("openFileDialog").FileName = plik;

			Exception blad = Record.Exception(() => gs.Klik("dajLogEpodatnik", f => OknoGenerSQL.Nacisnij(f, "Open")));
			Assert.True(blad == null || blad is System.ComponentModel.Win32Exception, blad == null ? "" : blad.ToString());
			string[] raport = File.ReadAllLines(plik).Select(w => w.TrimEnd()).ToArray();
			Assert.Contains("    1     3 JAN", raport);
			Assert.Contains("            FIRMA A", raport);
			Assert.Contains("            PIT-11                                   - 2026-01-31 10:20:30", raport);
		}

		[Fact]
		public void KsiegiKontrahentowZUslugiDoPlikuIZPlikuDoUslugi()
		{
			DataTable kontrah = new DataTable("Kontrah");
			kontrah.Columns.Add("Nazwa", typeof(string));
			kontrah.Columns.Add("NIP", typeof(string));
			kontrah.Rows.Add("Firma 'Alfa'", "123-456-78-90");
			string usluga = Path.Combine(gs.Katalog, "uslugi", "InfraInfraPl");
			Directory.CreateDirectory(usluga);
			kontrah.WriteXml(Path.Combine(usluga, "Kontrah.xml"), XmlWriteMode.WriteSchema);
			string plik = Path.Combine(gs.Katalog, "KontrahFIS.txt");
			gs.Pole<OpenFileDialog>("openFileDialog").FileName = plik;
			gs.Klik("ksiegi", f => OknoGenerSQL.Nacisnij(f, "Open"));
			Assert.Equal(new[] { "'Firma \"Alfa\"','123-456-78-90'" }, File.ReadAllLines(plik));

			gs.Pole<FolderBrowserDialog>("folderDialog").SelectedPath = gs.Katalog;
			gs.Klik("zapiszKsiegi", f => OknoGenerSQL.Nacisnij(f, "OK"));
			Assert.Equal(new[] { "'Firma \"Alfa\"','123-456-78-90','1234567890','Kopia',getdate()" },
				File.ReadAllLines(Path.Combine(gs.Katalog, "uslugi", "EUslugiFirma", "Kontrahenci.txt")));
		}
	}
}
