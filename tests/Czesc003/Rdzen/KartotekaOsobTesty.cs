// Testy kartoteki osób (Infra.XInfra.XKP.XKOP) i wyboru osób, na których stoją okna wyboru osób KP:
// zapis i odczyt osoby, wolny numer ewidencyjny rejestru, wczytanie osób z kodem komórki z ostatniej
// zmiany umowy o pracę, przepisanie zaznaczonych osób i chodzenie po osobach wybranych. Wiersze własne
// testu: rejestr 'T9O'. Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using Infra.Bazy;
using Infra.XInfra.XKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Shares the "Czesc003" collection, so it does not run in parallel with the other tests there.
	/// </summary>
	[Collection("Czesc003")]
	public class KartotekaOsobTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		public KartotekaOsobTesty()
		{
			// Dispose runs first to clear rows left by an earlier run; database and permissions
			// are static settings, here this database and null permissions.
			Dispose();
			XKOPBase.SetBaza(baza);
			XKOPBase.SetUprawnienia(null);
			Infra.XInfra.XNagObEw.SetBaza(baza);
		}

		public void Dispose()
		{
			baza.PolBezW("delete from XKOP where SySlow='T9O'");
			// Only contracts numbered 'T9…' of the two test numbers are removed.
			baza.PolBezW("delete from KPKHP where NrEwid in (9101, 9102) and NrUmowy like 'T9%'");
		}

		static XKOP Osoba(int nr, string nazwisko, string imie, string status)
		{
			// PESEL is "8001010" followed by the number: 9102 gives "80010109102", the value
			// DajObiektPoPesel looks up.
			return new XKOP(nr, "T9O") { nazwisko = nazwisko, imie1 = imie, status = status, pESEL = "8001010" + nr, adStNrMiasta = 12, zgodaNaPrzetw = '1', oper = "TEST" };
		}

		[Fact]
		public void OsobaZapisujeSieINumerujeRejestr()
		{
			Assert.Equal(1, XKOP.DajWolnyNrEwid("T9O"));
			Osoba(9101, "Kowalska", "Anna", "P").Dopisz();
			Osoba(9102, "Nowak", "Jan", "AP").Dopisz();
			// 1 on an empty register, then 9103 and not 3 after 9101 and 9102, so the free number
			// follows the highest one.
			Assert.Equal(9103, XKOP.DajWolnyNrEwid("T9O"));

			XKOP k = XKOP.DajObiekt("T9O", 9101);
			Assert.Equal("Kowalska", k.nazwisko);
			Assert.Equal(12, k.adStNrMiasta);
			Assert.Equal('1', k.zgodaNaPrzetw);
			Assert.Equal(DateTime.Today, k.dataZaloz);
			k.imie2 = "Maria";
			k.Modyfikuj();
			Assert.Equal("Kowalska Anna Maria", XKOP.DajStringNazwiskoImiona("T9O", 9101));
			Assert.Equal(9102, XKOP.DajObiektPoPesel("T9O", "80010109102").nrEwid);
			Assert.Null(XKOP.DajObiekt("T9O", 9199));
			// Filter "P" returns 9101 but not 9102 with "AP", so the status must equal the
			// argument.
			Assert.Equal(new[] { 9101 }, XKOP.DajWszystko(new DataSet(), "T9O", "P").Tables["XKOP"].Rows.Cast<DataRow>().Select(r => (int)r["NrEwid"]).ToArray());
		}

		[Fact]
		public void WyborOsobDajeKomorkeZOstatniejZmianyIChodziPoWybranych()
		{
			Osoba(9101, "Kowalska", "Anna", "P").Dopisz();
			Osoba(9102, "Nowak", "Jan", "P").Dopisz();
			// Two changes for 9101, K01 in 2020 and K02 in 2022; K02, the later one, is expected,
			// and 9102 has none, so its cell is null.
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Komorka) values (9101, '1', 'T9U', '2020-01-01', 'U', 'K01'), (9101, '1', 'T9U', '2022-01-01', 'A', 'K02')");

			WYBOROSOBXKOPDataSet ds = new WYBOROSOBXKOPDataSet();
			XKOP.DajXKOPEWOSwgDS(ds, ds.XKOP.TableName, "T9O");
			Assert.Equal("K02", ds.XKOP.FindBySySlowNrEwid("T9O", 9101)._KomorkaKod);
			Assert.True(ds.XKOP.FindBySySlowNrEwid("T9O", 9102).Is_KomorkaKodNull());

			IXKOPWybraneOsobyDataTable wybrane = ds.WybraneOsoby((Infra.Formy.InfraFlexGrid)null);
			Assert.Equal(0, wybrane.Count);
			foreach (DataRow r in ds.XKOP.Rows) ds.XKOPWybraneOsoby.ImportRow(r);
			// Descending surnames put Nowak at index 0 and person 9101 at index 1.
			wybrane.DefaultView.Sort = "Nazwisko DESC";

			WybranaOsobaXKOP osoba = new WybranaOsobaXKOP();
			int zmiany = 0;
			osoba.ZmianaOsoby += (s, e) => zmiany++;
			osoba.InicjowanieKolekcjiWybranychOsob(wybrane);
			Assert.Equal(2, osoba.LiczbaWybranychOsob);
			Assert.Equal("Nowak", osoba.Nazwisko);
			osoba.WyborOsobyIndeks(1, false);
			Assert.Equal(9101, osoba.NrEwid);
			osoba.WyborOsobyIndeks(-1, false);
			Assert.Equal(0, osoba.NrEwid);
			// Three ZmianaOsoby events: initialisation, index 1 and index -1, which leaves NrEwid
			// 0.
			Assert.Equal(3, zmiany);

			XKOP zmieniona = XKOP.DajObiekt("T9O", 9101);
			zmieniona.nazwisko = "Kowalska-Nowak";
			// Updates the row found by register and number with the changed surname.
			ds.XKOPWybraneOsoby.AktualizujRekord(zmieniona);
			Assert.Equal("Kowalska-Nowak", ds.XKOPWybraneOsoby.FindBySySlowNrEwid("T9O", 9101).Nazwisko);
		}
	}
}
