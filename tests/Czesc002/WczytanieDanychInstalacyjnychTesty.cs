// Test of the install-data load (001: DaneInst.WczytajWszystko, started by GenerSQL's button
// "dajDane"): the data sets of the install-data service (its stand-in answers from files in the
// folder INFRA_USLUGI names) land in the dictionaries - a province, its district and municipality,
// the town made from the municipality, a bank linked to that town, a PKD section and code, and a
// tax office in that town - and each data set is loaded once per version; a data set with a row
// that does not load is not recorded as loaded (the error is shown). The test writes its own
// data sets (versions above those recorded in XWersjaDb, keys "Q?"), removes its rows and puts the
// recorded versions back. The load shows a splash window (DISPLAY, Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using DaneInstallWS;
using Infra.Bazy;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	public class WczytanieDanychInstalacyjnychTesty : IDisposable
	{
		static readonly string[] Kody = { "WOJEWODZTW", "POWIATY", "GMINY", "BANKI", "PKDDzialy", "PKD" };
		readonly DostepBd baza;
		readonly string katalog, poprzedni;
		readonly Dictionary<string, object> wersje = new Dictionary<string, object>();
		readonly int wersja;
		readonly Random los = new Random();
		readonly string woj, miasto, nrBanku, syPKD;
		readonly int dzial;

		public WczytanieDanychInstalacyjnychTesty()
		{
			baza = Baza.Dostep();
			baza.OtworzPolaczenie();
			int najwyzsza = 0;
			foreach (string kod in Kody)
			{
				DataTable t = baza.PolDajDT_DA("select Numer1 from XWersjaDb where ModulDll=@0", kod, DbType.AnsiString, kod.Length);
				wersje[kod] = t.Rows.Count == 0 ? null : t.Rows[0][0];
				if (t.Rows.Count > 0)
					najwyzsza = Math.Max(najwyzsza, Convert.ToInt32(t.Rows[0][0]));
			}
			wersja = najwyzsza + 1;
			woj = "Q" + (char)('A' + los.Next(26));
			miasto = "Testowo P" + los.Next(1000, 9999);
			nrBanku = "9" + los.Next(1000000, 9999999);
			dzial = 900 + los.Next(99);
			syPKD = dzial + ".11";
			katalog = Path.Combine(Path.GetTempPath(), "p010_uslugi_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(katalog, "InfraDane"));
			poprzedni = Environment.GetEnvironmentVariable(UslugaLokalna.ZmiennaKatalogu);
			Environment.SetEnvironmentVariable(UslugaLokalna.ZmiennaKatalogu, katalog);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable(UslugaLokalna.ZmiennaKatalogu, poprzedni);
			Directory.Delete(katalog, true);
			string wzor = woj + "%";
			baza.PolBezW("delete from XSlUS where KodEUS like @0", wzor, DbType.AnsiString, wzor.Length);
			baza.PolBezW("delete from XSlBank where NrBanku=@0", nrBanku, DbType.AnsiString, nrBanku.Length);
			baza.PolBezW("delete from XSlMiast where KomentarzSyWoj=@0", woj, DbType.AnsiString, woj.Length);
			baza.PolBezW("delete from XSlGmin where KodGus like @0", wzor, DbType.AnsiString, wzor.Length);
			baza.PolBezW("delete from XSlPow where SyWoj=@0", woj, DbType.AnsiString, woj.Length);
			baza.PolBezW("delete from XSlWoj where SyWoj=@0", woj, DbType.AnsiString, woj.Length);
			baza.PolBezW("delete from XPKD where SyPKD=@0", syPKD, DbType.AnsiString, syPKD.Length);
			baza.PolBezW("delete from XPKDDzialy where SyPKDDzial=@0", dzial, DbType.Int16, 2);
			foreach (KeyValuePair<string, object> w in wersje)
				if (w.Value == null)
					baza.PolBezW("delete from XWersjaDb where ModulDll=@0", w.Key, DbType.AnsiString, w.Key.Length);
				else
					baza.PolBezW("update XWersjaDb set Numer1=@0 where ModulDll=@1", w.Value, DbType.Int32, 4, w.Key, DbType.AnsiString, w.Key.Length);
			baza.ZamknijPolaczenie();
		}

		void Zestaw(string kod, int wersjaZestawu, string[] kolumny, params string[][] wiersze)
		{
			DataTable t = new DataTable(kod);
			foreach (string k in kolumny)
				t.Columns.Add(k, typeof(string));
			foreach (string[] w in wiersze)
				t.Rows.Add(w);
			t.WriteXml(Path.Combine(katalog, "InfraDane", kod + "." + wersjaZestawu + ".xml"), XmlWriteMode.WriteSchema);
		}

		string Pole(string sql, params object[] par)
		{
			DataTable t = baza.PolDajDT_DA(sql, par);
			return t.Rows.Count == 0 ? null : t.Rows[0][0].ToString();
		}

		[Fact]
		public void DaneZUslugiWSlownikachRazNaWersje()
		{
			Zestaw("WOJEWODZTWA", wersja, new[] { "kod", "nazwa" }, new[] { woj, "TESTOWE" });
			Zestaw("POWIATY", wersja, new[] { "kodW", "kodP", "nazwa" }, new[] { woj, "01", "testowski" });
			Zestaw("GMINY", wersja, new[] { "kodW", "kodP", "kodG", "nazwa" }, new[] { woj, "01", "011", miasto });
			Zestaw("BANKI", wersja, new[] { "NrBankuOddzialu", "SymbolBanku", "Nazwa1", "Nazwa2", "Ulica", "Kod", "Miasto" },
				new[] { nrBanku, "BT", "Bank Testowy", "Oddział", "Prosta 1", "99-999", miasto });
			Zestaw("PKDDzialy", wersja, new[] { "SyPKDDzial", "NaPKDDzial" }, new[] { dzial.ToString(), "Dział testowy" });
			Zestaw("PKD", wersja, new[] { "SyPKD", "NaPKD" }, new[] { syPKD, "Działalność testowa" });
			Zestaw(UrzadSkarbowy.KodDanych, 1, new[] { "KodUrzedu", "Nazwa", "Miasto", "KodPocztowy", "Ulica" },
				new[] { woj + "71", "Urząd Skarbowy w Testowie", miasto, "99-999", "Skarbowa 1" });

			using (OknoGenerSQL gs = new OknoGenerSQL())
				gs.Klik("dajDane");

			Assert.Equal("TESTOWE", Pole("select NWojew from XSlWoj where SyWoj=@0", woj, DbType.AnsiString, 2));
			string lpPow = Pole("select LpPow from XSlPow where KodGus=@0", woj + "01", DbType.AnsiString, 4);
			Assert.Equal(lpPow, Pole("select LpPow from XSlGmin where KodGus=@0", woj + "01011", DbType.AnsiString, 7));
			string nrMiasta = Pole("select NrMiasta from XSlMiast where NMiasta=@0 and KomentarzSyWoj=@1 and MiastoWies='M'",
				miasto, DbType.String, miasto.Length, woj, DbType.AnsiString, 2);
			Assert.NotNull(nrMiasta);
			Assert.Equal(nrMiasta, Pole("select NrMiasta from XSlBank where NrBanku=@0", nrBanku, DbType.AnsiString, nrBanku.Length));
			Assert.Equal("BT-" + miasto, Pole("select NazwaSkr from XSlBank where NrBanku=@0", nrBanku, DbType.AnsiString, nrBanku.Length));
			Assert.Equal(dzial.ToString(), Pole("select SyPKDDzial from XPKD where SyPKD=@0 and Rok=@1", syPKD, DbType.AnsiString, syPKD.Length, DateTime.Today.Year, DbType.Int16, 2));
			Assert.Equal(nrMiasta, Pole("select NrMiasta from XSlUS where KodEUS=@0", woj + "71", DbType.AnsiString, 4));
			Assert.Equal(wersja.ToString(), Pole("select Numer1 from XWersjaDb where ModulDll='WOJEWODZTW'"));

			// Ta sama wersja zestawu nie jest wczytywana ponownie; nowsza - tak (dopisuje brakujące).
			Zestaw("PKDDzialy", wersja, new[] { "SyPKDDzial", "NaPKDDzial" }, new[] { (dzial + 1).ToString(), "Drugi dział" });
			new DaneInst(baza).WczytajPKDDzialyPKD(0, 0);
			Assert.Null(Pole("select NaPKDDzial from XPKDDzialy where SyPKDDzial=@0", dzial + 1, DbType.Int16, 2));
			Zestaw("PKDDzialy", wersja + 1, new[] { "SyPKDDzial", "NaPKDDzial" }, new[] { dzial.ToString(), "Zmieniony" });
			new DaneInst(baza).WczytajPKDDzialyPKD(0, 0);
			Assert.Equal("Dział testowy", Pole("select NaPKDDzial from XPKDDzialy where SyPKDDzial=@0", dzial, DbType.Int16, 2));
			Assert.Equal((wersja + 1).ToString(), Pole("select Numer1 from XWersjaDb where ModulDll='PKDDzialy'"));
		}

		[Fact]
		public void ZestawZWierszemBezWczytaniaNieJestZapisanyJakoWczytany()
		{
			// Dział "X" (nie liczba) nie wchodzi; pozostałe wiersze tak, a wersja zestawu nie jest zapisana, więc następne
			// wczytanie weźmie zestaw znowu. Błąd pokazany komunikatem.
			Zestaw("PKDDzialy", wersja, new[] { "SyPKDDzial", "NaPKDDzial" }, new[] { "X", "Dział zły" }, new[] { dzial.ToString(), "Dział testowy" });
			List<string> komunikaty = new List<string>();
			using (Ekran.ZamykajKomunikaty(komunikaty))
				new DaneInst(baza).WczytajPKDDzialyPKD(0, 0);
			Assert.Equal("Dział testowy", Pole("select NaPKDDzial from XPKDDzialy where SyPKDDzial=@0", dzial, DbType.Int16, 2));
			Assert.NotEqual(wersja.ToString(), Pole("select Numer1 from XWersjaDb where ModulDll='PKDDzialy'"));
			Assert.Single(komunikaty);
		}
	}
}
