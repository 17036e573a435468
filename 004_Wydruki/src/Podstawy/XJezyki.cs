// Wydruki.XJezyki: słownik języków (tabela XJezyki) w postaci, której używa tłumaczenie wydruków
// (PrintTranslationController: XJezyki.DajJezyki do DSWydruki). Klasa stoi w przestrzeni Wydruki, a
// nie Wydruki.Podstawy, bo pliki, które importują Wydruki.Podstawy razem z Infra.XInfra, używają
// Infra.XInfra.XJezyki; tu znajduje ją PrintTranslationController (przestrzeń nadrzędna).
namespace Wydruki
{
	using System;
	using System.Data;
	using Infra.Bazy;
	using Infra.Formy;
	using Wydruki.Podstawy;

	/// <summary>
	/// Języki, na które tłumaczy się wydruki.
	/// </summary>
	[InitDb()]
	public class XJezyki
	{
		static DostepBd baza;

		///<summary>Ustawia bazę używaną przez klasę.</summary>
		public static void SetBaza(DostepBd baza1) { baza = baza1; }

		///<summary>Daje wszystkie języki (symbol i nazwa) do tabeli XJezyki zbioru tłumaczenia wydruku.</summary>
		///<param name="ds">DataSet tłumaczenia wydruku.</param>
		///<returns>Zwraca zmodyfikowany dataset.</returns>
		public static DSWydruki DajJezyki(DSWydruki ds)
		{
			baza.PolDajDS_DA("select SyJezyka, Nazwa from XJezyki order by SyJezyka", "XJezyki", ds);
			return ds;
		}
	}
}
