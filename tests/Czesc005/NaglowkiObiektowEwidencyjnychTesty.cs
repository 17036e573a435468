// Testy nagłówków obiektów ewidencyjnych (Infra.XInfra.XNagObEw, dawniej pod nazwą DictionaryEntry):
// zapis, odczyt po symbolu, zmiana i usunięcie nagłówka w bazie z 000_Infra/baza.sh, wczytanie
// słownika do DSXNagObEw (kategorie, pozycje kategorii, pełne wiersze) oraz reguła zakresu symboli.
// Test dopisuje własny nagłówek (symbol losowy) i usuwa go na końcu.
using System;
using System.Data;
using System.Linq;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.XInfra;
using Infra.XInfra.Slowniki.XNagObEw;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	public class NaglowkiObiektowEwidencyjnychTesty : IDisposable
	{
		readonly DostepBd baza;
		/// <summary>
		/// A TN prefix plus a random six-digit number keeps each run's header apart; Dispose
		/// deletes by this symbol.
		/// </summary>
		readonly string sySlow;

		public NaglowkiObiektowEwidencyjnychTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			// The database and the rights are set statically on XNagObEw, so they stay set for any
			// later use of the class.
			XNagObEw.SetBaza(baza);
			XNagObEw.SetUprawnienia(new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null));
			sySlow = "TN" + new Random().Next(100000, 999999);
		}

		public void Dispose()
		{
			baza.PolBezW("delete from XNagObEw where SySlow=@0", sySlow, DbType.String, sySlow.Length);
		}

		XNagObEw Nowy()
		{
			// Positional arguments: the asserts tie 'I' to kategoria, 77 to lpPrezentacji, "10" to
			// the lower range and 'D' to konstrukcjaWykazu. The upper range is the empty string.
			return new XNagObEw(sySlow, 'I', 'N', 77, "Nagłówek testowy", "", "", 'N', 6, 4, false, "opis", "10", "", true, false,
				"XSlAnal", "", false, "TESTER", DateTime.Now, "", "TESTER", DateTime.Now, 'D', true);
		}

		[Fact]
		public void NaglowekZapisanyOdczytanyZmienionyIUsuniety()
		{
			// False before Dodaj shows the random symbol is not yet in use.
			Assert.False(XNagObEw.PoszukiwanyXNagObEwSymbol(sySlow));
			Nowy().Dodaj();
			Assert.True(XNagObEw.PoszukiwanyXNagObEwSymbol(sySlow));

			XNagObEw odczytany = XNagObEw.DajXNagObEw(sySlow);
			Assert.NotNull(odczytany);
			Assert.Equal('I', odczytany.kategoria);
			Assert.Equal("Nagłówek testowy", odczytany.nzSlow);
			Assert.Equal(77, odczytany.lpPrezentacji);
			Assert.True(odczytany.nrAuto);
			Assert.True(odczytany.udostepnioneFK);
			Assert.Equal('D', odczytany.konstrukcjaWykazu);
			// Numeryczny zakres bez górnej granicy: dlSymbUzyt dziewiątek.
			Assert.Equal("10", odczytany.ZakresOd);
			// Four nines, matching the 4 among the lengths passed in Nowy.
			Assert.Equal("9999", odczytany.ZakresDo);

			odczytany.nzSlow = "Nagłówek zmieniony";
			// Update writes the changed object; the next assert reads a fresh object through
			// DajXNagObEw, not odczytany.
			odczytany.Update();
			Assert.Equal("Nagłówek zmieniony", XNagObEw.DajXNagObEw(sySlow).nzSlow);

			odczytany.Usun();
			Assert.False(XNagObEw.PoszukiwanyXNagObEwSymbol(sySlow));
			// After Usun, DajXNagObEw returns null instead of throwing.
			Assert.Null(XNagObEw.DajXNagObEw(sySlow));
		}

		[Fact]
		public void SlownikKategoriiWczytanyDoDataSetu()
		{
			Nowy().Dodaj();
			DSXNagObEw ds = new DSXNagObEw();
			// Fills the tables for category 'I' only. The asserts check the category label row,
			// the item row and the full row by key.
			XNagObEw.GetAll(ds, 'I');

			Assert.Contains(ds.XNagObEwMain.Rows.Cast<DataRow>(), r => r["Kategoria"].ToString() == "Inne");
			DataRow poz = ds.XNagObEwExpand.Rows.Cast<DataRow>().Single(r => r["SySlow"].ToString() == sySlow);
			Assert.Equal("Inne", poz["Kategoria"]);
			Assert.Equal("Nagłówek testowy", poz["NzSlow"]);
			Assert.NotNull(ds.XNagObEw.FindBySySlow(sySlow));
			// Every full row has category 'I', so the filter also applies to the XNagObEw table.
			Assert.All(ds.XNagObEw.Rows.Cast<DataRow>(), r => Assert.Equal("I", r["Kategoria"].ToString()));
		}

		[Fact]
		public void SymbolWZakresiePorownywanyJakTekst()
		{
			Assert.True(XNagObEw.CzySymbolWZakresie("15", "10", "20"));
			Assert.False(XNagObEw.CzySymbolWZakresie("25", "10", "20"));
			// Porównanie tekstowe: "100" leży między "10" a "20".
			Assert.True(XNagObEw.CzySymbolWZakresie("100", "10", "20"));
			// An empty lower bound means no lower limit: "5" ≤ "6" passes and "7" fails.
			Assert.True(XNagObEw.CzySymbolWZakresie("5", "", "6"));
			Assert.False(XNagObEw.CzySymbolWZakresie("7", "", "6"));
			// Empty bounds accept any symbol, but null bounds reject it, so null and empty are
			// treated differently.
			Assert.True(XNagObEw.CzySymbolWZakresie("cokolwiek", "", ""));
			Assert.False(XNagObEw.CzySymbolWZakresie("x", null, null));
		}
	}
}
