// Testy formularzy ZUS w KEDU (Infra.KP.FormularzeZUS_2_1): zadanie "test kedu" (KeduTest.test)
// uruchomione z menu programu buduje ZZA bez pozycji i kończy się NullReferenceException, jak jego
// kod; formularz ZZA osoby zapisany do katalogu z parametru DIR_PP i odczytany z pliku ma jej dane
// (PESEL wypiera NIP), a tytuł ubezpieczenia "24..." przenosi datę z sekcji VI (obowiązkowe) do VII
// (dobrowolne); raport RCA (KEDU 2.10) numeruje bloki osób wg nazwisk i zapisuje kwoty z dwoma
// miejscami po kropce. Parametry DIR_PP i NaSkrZUSPP (okres 0) ustawia test i przywraca na końcu; bez
// aktywnego płatnika XFC dopisuje własnego (T9ZUS). Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.FormularzeZUS_2_1;
using Infra.Start;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class FormularzeKeduTesty : IDisposable
	{
		/// <summary>
		/// One connection object serves the constructor, every test and Dispose. Because xUnit
		/// creates a new instance for each test, the setup and cleanup below run around every test.
		/// </summary>
		readonly DostepBd baza = Baza.Dostep();
		readonly MenuProgramu menu;
		/// <summary>
		/// The "N" format gives 32 hex digits without hyphens, so each instance writes its forms
		/// into its own empty directory.
		/// </summary>
		readonly string katalog = Path.Combine(Path.GetTempPath(), "kedu_" + Guid.NewGuid().ToString("N"));
		readonly string[] parametry = { "DIR_PP", "NaSkrZUSPP" };
		/// <summary>
		/// Holds the previous TekstParam for each entry of parametry at the same index. Null means
		/// the row did not exist, so Dispose deletes the row instead of restoring it.
		/// </summary>
		readonly object[] bylo = new object[2];
		readonly bool dopisanyPlatnik;

		public FormularzeKeduTesty()
		{
			Directory.CreateDirectory(katalog);
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			// The permission table has columns but no rows.
			menu = new MenuProgramu(baza, new Uprawnienia(prawa, "Operator", "TEST", "INFRA", null), typeof(KeduTest).Assembly);
			menu.Inicjuj();
			// These values pair by index with parametry. The company name set here is what the ZZA
			// test reads back at II/p6.
			string[] wartosci = { katalog, "FIRMA TEST" };
			for (int i = 0; i < 2; i++)
			{
				DataTable dt = baza.PolDajDT_DA("select TekstParam from KPParGlob where OkresO=0 and SyParam=@0", parametry[i], DbType.AnsiString, parametry[i].Length);
				bylo[i] = dt.Rows.Count > 0 ? dt.Rows[0][0] : null;
				// Tylko wartość: wiersz parametru (nazwa, grupa okna parametrów) zostaje.
				baza.PolBezW("insert into KPParGlob (OkresO, SyParam, Typ, TekstParam, Status, Aktywna) values (0, @0, 'C', @1, '1', 1) on duplicate key update TekstParam=@1",
					parametry[i], DbType.AnsiString, parametry[i].Length, wartosci[i], DbType.AnsiString, wartosci[i].Length);
			}
			// The payer is looked up and inserted in the current company period, bound as Int16
			// with size 2.
			int okres = CntrlXOkresy.okresFirmy.okresO;
			if (XFirmaCechy.DajObiektAktywny(okres, "XFC") == null)
			{
				dopisanyPlatnik = true;
				baza.PolBezW("insert into XFirmaCechy (OkresO, SySlow, SyPodm, NaSkrFirmy, NIP, Regon, SyFormyPraw, Aktywny) values (@0, 'XFC', 'T9ZUS', 'FIRMA TEST', '5250000000', '010000000', 'P', 1)",
					okres, DbType.Int16, 2);
			}
		}

		public void Dispose()
		{
			// Each parameter goes back to its prior state. A value that was an empty string or
			// DBNull gives "" from ToString, so Math.Max keeps the declared size at 1.
			for (int i = 0; i < 2; i++)
			{
				if (bylo[i] == null)
					baza.PolBezW("delete from KPParGlob where OkresO=0 and SyParam=@0", parametry[i], DbType.AnsiString, parametry[i].Length);
				else
					baza.PolBezW("update KPParGlob set TekstParam=@1 where OkresO=0 and SyParam=@0",
						parametry[i], DbType.AnsiString, parametry[i].Length, bylo[i].ToString(), DbType.AnsiString, Math.Max(1, bylo[i].ToString().Length));
			}
			// The delete matches on SySlow and SyPodm only, not on the period.
			if (dopisanyPlatnik)
				baza.PolBezW("delete from XFirmaCechy where SySlow='XFC' and SyPodm='T9ZUS'");
			// The recursive delete also removes the XML files the forms wrote.
			Directory.Delete(katalog, true);
		}

		[Fact]
		public void ZadanieTestKeduZMenuBudujeZZABezPozycji()
		{
			// Single fails if zero or more than one menu entry has class KeduTest.
			PozycjaMenu test = menu.DajPozycje().Single(p => p.Klasa == typeof(KeduTest));
			Assert.Equal("test kedu", test.Opis);
			Assert.Throws<NullReferenceException>(() => menu.Wywolaj(test, null));
		}

		/// <summary>
		/// The NIP is set next to the PESEL, the surname has a trailing space and the postcode has
		/// a hyphen. The assertions expect "KOWALSKI" and "00950". The date 2026-03-01 belongs to
		/// the first section and 2026-03-02 to the second.
		/// </summary>
		static ZUS_ZZA_Item Osoba(string kodTytulu)
		{
			return new ZUS_ZZA_Item("80010112345", "525-000-00-00", "DO", "ABC123456", "KOWALSKI ", "JAN", new DateTime(1980, 1, 1),
				"", "", "PL", "M", kodTytulu, new DateTime(2026, 3, 1), "07R", new DateTime(2026, 3, 2), "07R",
				"00-950", "WARSZAWA", "WARSZAWA", "POLNA", "1", "2", "", "",
				"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
		}

		/// <summary>
		/// Null means the element is absent. So Assert.Null checks that the element was not
		/// written, which an empty value would not show.
		/// </summary>
		static string Wartosc(XmlDocument d, string sciezka)
		{
			XmlNode n = d.SelectSingleNode(sciezka);
			return n == null ? null : n.InnerText;
		}

		[Fact]
		public void ZZAZapisujeDaneOsobyASekcjeUbezpieczeniaWgTytulu()
		{
			// The file loaded below is named from the trimmed surname, the first name and the 1
			// passed here.
			new ZUS_ZZA().TworzFormularz(Osoba("0110"), true, "", 1, new DateTime(2026, 3, 5));
			XmlDocument d = new XmlDocument();
			d.Load(Path.Combine(katalog, "ZUS_ZZA_KOWALSKI_JAN_1.XML"));
			Assert.Equal("80010112345", Wartosc(d, "/KEDU/ZUSZZA/III/p1"));
			Assert.Null(Wartosc(d, "/KEDU/ZUSZZA/III/p2"));
			Assert.Equal("KOWALSKI", Wartosc(d, "/KEDU/ZUSZZA/III/p5"));
			Assert.Equal("JAN", Wartosc(d, "/KEDU/ZUSZZA/III/p6"));
			Assert.Equal("0110", Wartosc(d, "/KEDU/ZUSZZA/V/p1/p1"));
			Assert.Equal("2026-03-01", Wartosc(d, "/KEDU/ZUSZZA/VI/p1"));
			Assert.Null(Wartosc(d, "/KEDU/ZUSZZA/VII/p1"));
			Assert.Equal("00950", Wartosc(d, "/KEDU/ZUSZZA/VIII/p1"));
			Assert.Equal("FIRMA TEST", Wartosc(d, "/KEDU/ZUSZZA/II/p6"));

			// This check uses the returned document, not the file.
			XmlDocument dobrowolne = new ZUS_ZZA().TworzFormularz(Osoba("2400"), true, "", 2, new DateTime(2026, 3, 5));
			Assert.Null(Wartosc(dobrowolne, "/KEDU/ZUSZZA/VI/p1"));
			Assert.Equal("2026-03-02", Wartosc(dobrowolne, "/KEDU/ZUSZZA/VII/p1"));
		}

		/// <summary>
		/// The only public constructor is called through reflection. Every decimal parameter gets
		/// podstawa, every other one null, and then the first seven are overwritten.
		/// </summary>
		static KP.FormularzeZUS_2_10.ZUS_RCA_Item Pozycja(string nazwisko, string pesel, decimal podstawa)
		{
			// Argumenty: nazwisko, imię, typ i identyfikator, kod tytułu, przekroczenie, wymiar etatu, potem same kwoty.
			var konstruktor = typeof(KP.FormularzeZUS_2_10.ZUS_RCA_Item).GetConstructors().Single();
			object[] arg = konstruktor.GetParameters().Select(p => p.ParameterType == typeof(decimal) ? (object)podstawa : null).ToArray();
			new object[] { nazwisko, "JAN", "P", pesel, "011000", "0", "1/1" }.CopyTo(arg, 0);
			return (KP.FormularzeZUS_2_10.ZUS_RCA_Item)konstruktor.Invoke(arg);
		}

		[Fact]
		public void RCANumerujeBlokiWgNazwiskAKwotyMajaDwaMiejscaPoKropce()
		{
			// The items go in as ZIELINSKI, ADAMSKI, and the expected blocks come back as ADAMSKI,
			// ZIELINSKI.
			XmlDocument d = new KP.FormularzeZUS_2_10.ZUS_RCA().TworzFormularz(new[] {
				Pozycja("ZIELINSKI", "80010112345", 1234.5m), Pozycja("ADAMSKI", "70010112345", 10m) }, "1", "3", "2026", new DateTime(2026, 4, 10));
			// "1" + "2026" + month 3 padded to "03" gives 1202603.
			Assert.Equal("1202603", d.SelectSingleNode("/KEDU/ZUSRCA/@id_dokumentu").Value);
			// 10m becomes "10.00" and 1234.5m becomes "1234.50".
			Assert.Equal(new[] { "1 ADAMSKI 10.00", "2 ZIELINSKI 1234.50" }, d.SelectNodes("/KEDU/ZUSRCA/III").Cast<XmlNode>()
				.Select(n => n.Attributes["id_bloku"].Value + " " + n.SelectSingleNode("A/p1").InnerText + " " + n.SelectSingleNode("B/p4").InnerText));
			// The file name carries the month and year arguments, 3 and 2026.
			Assert.True(File.Exists(Path.Combine(katalog, "ZUS_RCA_3_2026.XML")));
		}
	}
}
