// Testy reguł umów (Infra.KP.Dziedzinowa.KPKUPiC), na których stoją zadania kadrowe części 003:
// umowa obowiązująca w dniu, pokrywanie się okresów umów, pierwsza umowa ciągu bez przerwy, nowy
// numer umowy, zapis i odczyt pól (daty "bez końca" jako NULL). Wiersze własne testu: numery
// ewidencyjne 900311-900312, usuwane na końcu. Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// Classes in the same xUnit collection do not run in parallel, so tests that share these
	/// static settings and rows run one after another.
	/// </summary>
	[Collection("Czesc003")]
	public class KPKUPiCTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		public KPKUPiCTesty()
		{
			// The database and the permissions are set statically on KPKUPiC, so every test
			// instance overwrites them before using the class.
			KPKUPiC.SetBaza(baza);
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			// ZapisIOdczytUmowy expects a saved contract's oper to equal "KADRY", the same string
			// passed here.
			KPKUPiC.SetUprawnienia(new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null));
			Usun();
		}

		void Usun() { baza.PolBezW("delete from KPKUPiC where NrEwid between 900311 and 900312"); }
		public void Dispose() { Usun(); }

		/// <summary>
		/// Each contract is of type '1' with code "CN" and status "P"; the test fails at once if
		/// Dopisz returns false.
		/// </summary>
		static KPKUPiC Umowa(int nrEwid, string nr, DateTime od, DateTime zakoncz, char podstDodat = 'P')
		{
			KPKUPiC u = new KPKUPiC('1', nrEwid, nr);
			u.podstDodat = podstDodat;
			u.kodUmowy = "CN";
			u.dataUmowyOd = od;
			u.dataZakoncz = zakoncz;
			u.statusZatrudn = "P";
			Assert.True(u.Dopisz());
			return u;
		}

		[Fact]
		public void ZapisIOdczytUmowy()
		{
			// XKPConst.DataZerowa as the end date is stored as NULL (checked by the count below)
			// and read back as DataZerowa.
			Umowa(900311, "0000000001", new DateTime(2020, 1, 1), XKPConst.DataZerowa);
			KPKUPiC u = KPKUPiC.DajObiekt('1', 900311, "0000000001");
			Assert.Equal('P', u.podstDodat);
			Assert.Equal(new DateTime(2020, 1, 1), u.dataUmowyOd);
			Assert.Equal(XKPConst.DataZerowa, u.dataZakoncz);
			Assert.Equal("KADRY", u.oper);
			Assert.Equal(1, baza.PolDajInt("select count(*) from KPKUPiC where NrEwid=900311 and DataZakoncz is null"));

			u.dataZakoncz = new DateTime(2020, 12, 31);
			u.Modyfikuj();
			Assert.Equal(new DateTime(2020, 12, 31), KPKUPiC.DajObiekt('1', 900311, "0000000001").dataZakoncz);
			// The next number after "0000000001" for this person is "0000000002", zero-padded to
			// ten digits.
			Assert.Equal("0000000002", KPKUPiC.NowyNumerUmowy('1', 900311, "KADRY"));
			u.Usun();
			Assert.False(KPKUPiC.CzyIstnieje('1', 900311, "0000000001"));
		}

		[Fact]
		public void UmowaWDniuPokrywanieICiagloscUmow()
		{
			// Contract 1 runs Jan–Jun 2020 and contract 2 Jul–Dec 2020 (adjacent). After a January
			// 2021 gap, contract 3 is open-ended, and contract 4 is an additional 'D' in March
			// 2021.
			Umowa(900312, "1", new DateTime(2020, 1, 1), new DateTime(2020, 6, 30));
			Umowa(900312, "2", new DateTime(2020, 7, 1), new DateTime(2020, 12, 31));
			Umowa(900312, "3", new DateTime(2021, 2, 1), XKPConst.DataZerowa);
			Umowa(900312, "4", new DateTime(2021, 3, 1), new DateTime(2021, 3, 31), 'D');

			Assert.Equal("2", KPKUPiC.DajObiektDlaDatyNrEwid(true, 900312, new DateTime(2020, 7, 1)).nrUmowy);
			// 15 Jan 2021 falls in the gap between contracts 2 and 3, so no contract is in force.
			Assert.Null(KPKUPiC.DajObiektDlaDatyNrEwid(true, 900312, new DateTime(2021, 1, 15)));
			// Contracts 3 and 4 both cover 15 Mar 2021; the result is 3, not the additional
			// contract 4.
			Assert.Equal("3", KPKUPiC.DajObiektDlaDatyNrEwid(true, 900312, new DateTime(2021, 3, 15)).nrUmowy);
			Assert.Equal("4", KPKUPiC.DajUmoweWDniu(900312, '1', 'D', new DateTime(2021, 3, 15)).nrUmowy);

			// A period starting 31 Dec 2020 overlaps the last day of contract 2.
			Assert.True(KPKUPiC.PokrywanieUmowWOkresie('1', 900312, 'P', new DateTime(2020, 12, 31), XKPConst.DataZerowa));
			Assert.False(KPKUPiC.PokrywanieUmowWOkresie('1', 900312, 'P', new DateTime(2021, 1, 1), new DateTime(2021, 1, 31)));
			// Excluding contract "3", nothing basic covers Feb 2021 onward; contract 4 is 'D', not
			// 'P'.
			Assert.False(KPKUPiC.PokrywanieUmowWOkresie('1', 900312, 'P', new DateTime(2021, 2, 1), XKPConst.DataZerowa, "3"));
			Assert.True(KPKUPiC.CzyJestUmowaNiezakonczona('1', 900312, 'P', new DateTime(2022, 1, 1), XKPConst.DataZerowa));

			// Contract 2 starts the day after contract 1 ends, so its chain starts at 1; contract
			// 3 follows a gap and starts its own chain.
			UmowaIdentyfikator pierwsza = KPKUPiC.DajPierwszaUmoweWCiaglosci(new UmowaIdentyfikator(900312, '1', "2"));
			Assert.Equal("1", pierwsza.NrUmowy);
			Assert.Equal("3", KPKUPiC.DajPierwszaUmoweWCiaglosci(new UmowaIdentyfikator(900312, '1', "3")).NrUmowy);
			Assert.Equal("2", KPKUPiC.DajPoprzedniaUmowe(new UmowaIdentyfikator(900312, '1', "3")).NrUmowy);
			Assert.Equal(new DateTime(2020, 1, 1), KPKUPiC.DajPierwszaDateUmowyOPracePracownika(900312));

			DataTable ciag = KPKUPiC.DajWykazUmowOPrace(KPKUPiC.DajObiekt('1', 900312, "2"));
			Assert.Equal(2, ciag.Rows.Count);

			var dni = KPKUPiC.DajLiczbeDniPracyWOkresie(new DateTime(2021, 1, 1), new DateTime(2021, 3, 31), '1');
			// Only contract 3 covers the period: 28 days of February plus 31 of March gives 59,
			// and contract 4 adds nothing.
			Assert.Equal(59, dni[900312]);
		}
	}
}
