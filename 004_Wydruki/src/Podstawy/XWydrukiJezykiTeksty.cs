// Wydruki.Podstawy.XWydrukiJezykiTeksty: klasa danych powiązań tekstów z wydrukami (tabela
// XWydrukiJezykiTeksty: tekst LpTekstu modułu należy do wydruku, w danym języku). Napisana według
// wywołań w PrintTranslationController.
namespace Wydruki.Podstawy
{
	using System;
	using System.Data;
	using Infra.Bazy;
	using Infra.Formy;

	/// <summary>
	/// Klasa danych dla obiektów typu XWydrukiJezykiTeksty.
	/// </summary>
	[InitDb()]
	public class XWydrukiJezykiTeksty
	{
		static DostepBd baza;

		///<summary>Ustawia bazę używaną przez klasę.</summary>
		public static void SetBaza(DostepBd baza1) { baza = baza1; }

		/// <summary>Symbol języka.</summary>
		public string syJezyka = "";
		/// <summary>Symbol modułu.</summary>
		public string symbolModulu = "";
		/// <summary>Symbol wydruku.</summary>
		public string symbolWydruku = "";
		/// <summary>Numer tekstu w module.</summary>
		public int lpTekstu = 0;
		/// <summary>Operator ostatniej zmiany.</summary>
		public string oper = "";
		/// <summary>Data i czas ostatniej zmiany.</summary>
		public DateTime dataCzas = Convert.ToDateTime("1-1-1753");

		/// <summary>
		/// Konstruktor ustawia pola obiektu.
		/// </summary>
		public XWydrukiJezykiTeksty(string syJezyka, string symbolModulu, string symbolWydruku, int lpTekstu, string oper, DateTime dataCzas)
		{
			this.syJezyka = syJezyka;
			this.symbolModulu = symbolModulu;
			this.symbolWydruku = symbolWydruku;
			this.lpTekstu = lpTekstu;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}

		/// <summary>
		/// Dopisuje obiekt bieżący do tablicy XWydrukiJezykiTeksty.
		/// </summary>
		public bool Dopisz()
		{
			baza.PolBezW("insert into XWydrukiJezykiTeksty(SyJezyka, SymbolModulu, SymbolWydruku, LpTekstu, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5)",
				syJezyka, DbType.AnsiString, syJezyka.Length, symbolModulu, DbType.AnsiString, symbolModulu.Length,
				symbolWydruku, DbType.AnsiString, symbolWydruku.Length, lpTekstu, DbType.Int32, 4,
				oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime, 8);
			return true;
		}
	}
}
