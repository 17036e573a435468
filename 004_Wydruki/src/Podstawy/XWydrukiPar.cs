// Wydruki.Podstawy.XWydrukiPar: klasa danych parametrów wydruków (tabela XWydrukiPar: parametr
// wydruku modułu w jednym języku, dla użytkownika albo instalacji, w grupie parametrów, z typem i
// wartością). Napisana według wywołań w CntrlRocznaKartaPracy i CntrlXWydrukiPar.
namespace Wydruki.Podstawy
{
	using System;
	using System.Data;
	using Infra.Bazy;
	using Infra.Formy;

	/// <summary>
	/// Klasa danych dla obiektów typu XWydrukiPar.
	/// </summary>
	[InitDb()]
	public class XWydrukiPar
	{
		static DostepBd baza;

		///<summary>Ustawia bazę używaną przez klasę.</summary>
		public static void SetBaza(DostepBd baza1) { baza = baza1; }

		/// <summary>Kolumny tablicy XWydrukiPar w kolejności pól obiektu.</summary>
		internal const string kolumny = "Uzytkownik, SyJezyka, SymbolModulu, SymbolWydruku, SymbolGrupy, SymbolParametru, TypParametru, Maska, Wartosc, Opis, CzyWidoczny, Slownik, Oper, DataCzas, OperZaloz, DataCzasZaloz";

		/// <summary>Użytkownik, którego jest parametr ("Instalacja" - wartość z instalacji).</summary>
		public string uzytkownik = "";
		/// <summary>Symbol języka.</summary>
		public string syJezyka = "";
		/// <summary>Symbol modułu.</summary>
		public string symbolModulu = "";
		/// <summary>Symbol wydruku.</summary>
		public string symbolWydruku = "";
		/// <summary>Symbol grupy parametrów (np. ST10).</summary>
		public string symbolGrupy = "";
		/// <summary>Symbol parametru (np. 10CzyLogo).</summary>
		public string symbolParametru = "";
		/// <summary>Typ parametru ('L' - logiczny: wartość T albo F).</summary>
		public char typParametru = 'L';
		/// <summary>Maska wartości.</summary>
		public string maska = "";
		/// <summary>Wartość parametru.</summary>
		public string wartosc = "";
		/// <summary>Opis parametru.</summary>
		public string opis = "";
		/// <summary>Czy parametr jest pokazywany użytkownikowi.</summary>
		public bool czyWidoczny = true;
		/// <summary>Lista dozwolonych wartości.</summary>
		public string slownik = "";
		/// <summary>Operator ostatniej zmiany.</summary>
		public string oper = "";
		/// <summary>Data i czas ostatniej zmiany.</summary>
		public DateTime dataCzas = Convert.ToDateTime("1-1-1753");
		/// <summary>Operator, który założył rekord.</summary>
		public string operZaloz = "";
		/// <summary>Data i czas założenia rekordu.</summary>
		public DateTime dataCzasZaloz = Convert.ToDateTime("1-1-1753");

		/// <summary>
		/// Konstruktor ustawia pola obiektu.
		/// </summary>
		public XWydrukiPar(string uzytkownik, string syJezyka, string symbolModulu, string symbolWydruku, string symbolGrupy,
			string symbolParametru, char typParametru, string maska, string wartosc, string opis, bool czyWidoczny, string slownik,
			string oper, DateTime dataCzas, string operZaloz, DateTime dataCzasZaloz)
		{
			this.uzytkownik = uzytkownik;
			this.syJezyka = syJezyka;
			this.symbolModulu = symbolModulu;
			this.symbolWydruku = symbolWydruku;
			this.symbolGrupy = symbolGrupy;
			this.symbolParametru = symbolParametru;
			this.typParametru = typParametru;
			this.maska = maska;
			this.wartosc = wartosc;
			this.opis = opis;
			this.czyWidoczny = czyWidoczny;
			this.slownik = slownik;
			this.oper = oper;
			this.dataCzas = dataCzas;
			this.operZaloz = operZaloz;
			this.dataCzasZaloz = dataCzasZaloz;
		}

		/// <summary>
		/// Sprawdza czy istnieje obiekt danego klucza.
		/// </summary>
		public static bool CzyIstnieje(string uzytkownik, string syJezyka, string symbolModulu, string symbolWydruku, string symbolParametru)
		{
			int i = baza.PolDajInt("select count(*) from XWydrukiPar where Uzytkownik=@0 and SyJezyka=@1 and SymbolModulu=@2 and SymbolWydruku=@3 and SymbolParametru=@4",
				uzytkownik, DbType.AnsiString, uzytkownik.Length, syJezyka, DbType.AnsiString, syJezyka.Length,
				symbolModulu, DbType.AnsiString, symbolModulu.Length, symbolWydruku, DbType.AnsiString, symbolWydruku.Length,
				symbolParametru, DbType.AnsiString, symbolParametru.Length);
			return i > 0;
		}

		/// <summary>
		/// Daje widoczne parametry wydruku w języku (wszystkich użytkowników), w kolejności grup i symboli.
		/// </summary>
		public static DataTable DajParametryWydruku(string syJezyka, string symbolModulu, string symbolWydruku)
		{
			return baza.PolDajDT_DA("select " + kolumny + " from XWydrukiPar where SyJezyka=@0 and SymbolModulu=@1 and SymbolWydruku=@2 and CzyWidoczny=@3"
				+ " order by Uzytkownik, SymbolGrupy, SymbolParametru",
				"XWydrukiPar",
				syJezyka, DbType.AnsiString, syJezyka.Length, symbolModulu, DbType.AnsiString, symbolModulu.Length,
				symbolWydruku, DbType.AnsiString, symbolWydruku.Length, true, DbType.Boolean, 1);
		}

		/// <summary>
		/// Dopisuje obiekt bieżący do tablicy XWydrukiPar.
		/// </summary>
		public bool Dopisz()
		{
			string typ = typParametru.ToString();
			baza.PolBezW("insert into XWydrukiPar(" + kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15)",
				uzytkownik, DbType.AnsiString, uzytkownik.Length, syJezyka, DbType.AnsiString, syJezyka.Length,
				symbolModulu, DbType.AnsiString, symbolModulu.Length, symbolWydruku, DbType.AnsiString, symbolWydruku.Length,
				symbolGrupy, DbType.AnsiString, symbolGrupy.Length, symbolParametru, DbType.AnsiString, symbolParametru.Length,
				typ, DbType.AnsiString, typ.Length, maska, DbType.String, maska.Length, wartosc, DbType.String, wartosc.Length,
				opis, DbType.String, opis.Length, czyWidoczny, DbType.Boolean, 1, slownik, DbType.String, slownik.Length,
				oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime, 8, operZaloz, DbType.AnsiString, operZaloz.Length,
				dataCzasZaloz, DbType.DateTime, 8);
			return true;
		}

		/// <summary>
		/// Zapisuje nową wartość parametru (o kluczu z wiersza tabeli z <see cref="DajParametryWydruku"/>).
		/// </summary>
		public static bool ZmienWartosc(DataRow dr, string wartosc, string oper)
		{
			string uzytkownik = dr["Uzytkownik"].ToString(), syJezyka = dr["SyJezyka"].ToString(), symbolModulu = dr["SymbolModulu"].ToString(),
				symbolWydruku = dr["SymbolWydruku"].ToString(), symbolParametru = dr["SymbolParametru"].ToString();
			int n = baza.PolBezW("update XWydrukiPar set Wartosc=@0, Oper=@1, DataCzas=@2"
				+ " where Uzytkownik=@3 and SyJezyka=@4 and SymbolModulu=@5 and SymbolWydruku=@6 and SymbolParametru=@7",
				wartosc, DbType.String, wartosc.Length, oper, DbType.AnsiString, oper.Length, DateTime.Now, DbType.DateTime, 8,
				uzytkownik, DbType.AnsiString, uzytkownik.Length, syJezyka, DbType.AnsiString, syJezyka.Length,
				symbolModulu, DbType.AnsiString, symbolModulu.Length, symbolWydruku, DbType.AnsiString, symbolWydruku.Length,
				symbolParametru, DbType.AnsiString, symbolParametru.Length);
			return n == 1;
		}
	}
}
