// Wydruki.Podstawy.XWydrukiWersje: klasa danych wersji wydruków (tabela XWydrukiWersje: kolejne
// wersje wydruku modułu z opisem zmian). Napisana według wywołań w CntrlWykazWydrukow i
// FrmWykazWydrukow.
namespace Wydruki.Podstawy
{
	using System;
	using System.Data;
	using Infra.Bazy;
	using Infra.Formy;
	using Wydruki.Wykaz;

	/// <summary>
	/// Klasa danych dla obiektów typu XWydrukiWersje.
	/// </summary>
	[InitDb()]
	public class XWydrukiWersje
	{
		static DostepBd baza;

		///<summary>Ustawia bazę używaną przez klasę.</summary>
		public static void SetBaza(DostepBd baza1) { baza = baza1; }

		/// <summary>Kolumny tablicy XWydrukiWersje.</summary>
		const string kolumny = "SymbolModulu, SymbolWydruku, Wersja, DataWersji, Opis512, Oper, DataCzas";

		///<summary>Daje wersje wszystkich wydruków.</summary>
		///<param name="ds">DataSet wersji.</param>
		///<returns>Zwraca zmodyfikowany dataset.</returns>
		public static DSWersje DajWszystko(DSWersje ds)
		{
			baza.PolDajDS_DA("select " + kolumny + " from XWydrukiWersje order by SymbolModulu, SymbolWydruku, Wersja",
				"XWydrukiWersje", ds);
			return ds;
		}

		///<summary>Daje wersje jednego wydruku.</summary>
		///<param name="ds">DataSet wersji.</param>
		///<param name="symbolModulu">Symbol modułu.</param>
		///<param name="symbolWydruku">Symbol wydruku.</param>
		///<returns>Zwraca zmodyfikowany dataset.</returns>
		public static DSWersje DajWersjeWydruku(DSWersje ds, string symbolModulu, string symbolWydruku)
		{
			baza.PolDajDS_DA("select " + kolumny + " from XWydrukiWersje where SymbolModulu=@0 and SymbolWydruku=@1 order by Wersja",
				"XWydrukiWersje", ds,
				symbolModulu, DbType.AnsiString, symbolModulu.Length,
				symbolWydruku, DbType.AnsiString, symbolWydruku.Length);
			return ds;
		}

		/// <summary>
		/// Sprawdza czy wydruk ma zapisane wersje.
		/// </summary>
		public static bool CzySaWersje(string symbolModulu, string symbolWydruku)
		{
			int i = baza.PolDajInt("select count(*) from XWydrukiWersje where SymbolModulu=@0 and SymbolWydruku=@1",
				symbolModulu, DbType.AnsiString, symbolModulu.Length,
				symbolWydruku, DbType.AnsiString, symbolWydruku.Length);
			return i > 0;
		}
	}
}
