// Wydruki.Podstawy.XJezykiTeksty: klasa danych tekstów wydruków w językach (tabela XJezykiTeksty:
// tekst o numerze LpTekstu w module, w jednym języku). Napisana według wywołań w
// PrintTranslationController.
namespace Wydruki.Podstawy
{
	using System;
	using System.Data;
	using Infra.Bazy;
	using Infra.Formy;

	/// <summary>
	/// Klasa danych dla obiektów typu XJezykiTeksty.
	/// </summary>
	[InitDb()]
	public class XJezykiTeksty
	{
		static DostepBd baza;

		///<summary>Ustawia bazę używaną przez klasę.</summary>
		public static void SetBaza(DostepBd baza1) { baza = baza1; }

		/// <summary>Kolumny tablicy XJezykiTeksty w kolejności pól obiektu.</summary>
		const string kolumny = "SyJezyka, SymbolModulu, LpTekstu, DlugoscTekstu, Tekst250, GrupaTekstu, DataCzasZaloz, OperZaloz, Oper, DataCzas";

		/// <summary>Symbol języka.</summary>
		public string syJezyka = "";
		/// <summary>Symbol modułu.</summary>
		public string symbolModulu = "";
		/// <summary>Numer tekstu w module.</summary>
		public int lpTekstu = 0;
		/// <summary>Największa długość tekstu.</summary>
		public int dlugoscTekstu = 0;
		/// <summary>Tekst.</summary>
		public string tekst250 = "";
		/// <summary>Grupa tekstu.</summary>
		public char grupaTekstu = ' ';
		/// <summary>Data i czas założenia rekordu.</summary>
		public DateTime dataCzasZaloz = Convert.ToDateTime("1-1-1753");
		/// <summary>Operator, który założył rekord.</summary>
		public string operZaloz = "";
		/// <summary>Operator ostatniej zmiany.</summary>
		public string oper = "";
		/// <summary>Data i czas ostatniej zmiany.</summary>
		public DateTime dataCzas = Convert.ToDateTime("1-1-1753");

		/// <summary>
		/// Konstruktor ustawia pola obiektu.
		/// </summary>
		public XJezykiTeksty(string syJezyka, string symbolModulu, int lpTekstu, int dlugoscTekstu, string tekst250,
			char grupaTekstu, DateTime dataCzasZaloz, string operZaloz, string oper, DateTime dataCzas)
		{
			this.syJezyka = syJezyka;
			this.symbolModulu = symbolModulu;
			this.lpTekstu = lpTekstu;
			this.dlugoscTekstu = dlugoscTekstu;
			this.tekst250 = tekst250;
			this.grupaTekstu = grupaTekstu;
			this.dataCzasZaloz = dataCzasZaloz;
			this.operZaloz = operZaloz;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}

		/// <summary>
		/// Konstruktor bezparametrowy ustawia wszystko na wartości domyślne.
		/// </summary>
		public XJezykiTeksty() { }

		///<summary>
		/// Daje teksty wydruku w jednym języku: teksty modułu, których numery powiązano z wydrukiem
		/// (XWydrukiJezykiTeksty).
		///</summary>
		///<param name="ds">DataSet tłumaczenia wydruku.</param>
		///<returns>Zwraca zmodyfikowany dataset.</returns>
		public static DSWydruki DajWszystko(DSWydruki ds, string syJezyka, string symbolModulu, string symbolWydruku)
		{
			baza.PolDajDS_DA("select SyJezyka, SymbolModulu, LpTekstu, DlugoscTekstu, Tekst250, GrupaTekstu from XJezykiTeksty"
				+ " where SyJezyka=@0 and SymbolModulu=@1"
				+ " and LpTekstu in (select LpTekstu from XWydrukiJezykiTeksty where SymbolModulu=@1 and SymbolWydruku=@2)"
				+ " order by LpTekstu",
				"XJezykiTeksty", ds,
				syJezyka, DbType.AnsiString, syJezyka.Length,
				symbolModulu, DbType.AnsiString, symbolModulu.Length,
				symbolWydruku, DbType.AnsiString, symbolWydruku.Length);
			return ds;
		}

		/// <summary>
		/// Daje obiekt z wybranymi danymi (null, gdy tekstu w tym języku nie ma).
		/// </summary>
		public static XJezykiTeksty DajObiekt(string syJezyka, string symbolModulu, int lpTekstu)
		{
			DataTable dt = baza.PolDajDT_DA("select " + kolumny + " from XJezykiTeksty where SyJezyka=@0 and SymbolModulu=@1 and LpTekstu=@2",
				syJezyka, DbType.AnsiString, syJezyka.Length,
				symbolModulu, DbType.AnsiString, symbolModulu.Length,
				lpTekstu, DbType.Int32, 4);
			XJezykiTeksty x = null;
			if (dt.Rows.Count > 0) x = DataRow2XJezykiTeksty(dt.Rows[0]);
			return x;
		}

		/// <summary>
		/// Dopisuje obiekt bieżący do tablicy XJezykiTeksty.
		/// </summary>
		public bool Dopisz()
		{
			string grupa = grupaTekstu.ToString();
			baza.PolBezW("insert into XJezykiTeksty(" + kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9)",
				syJezyka, DbType.AnsiString, syJezyka.Length, symbolModulu, DbType.AnsiString, symbolModulu.Length,
				lpTekstu, DbType.Int32, 4, dlugoscTekstu, DbType.Int32, 4, tekst250, DbType.String, tekst250.Length,
				grupa, DbType.AnsiString, grupa.Length, dataCzasZaloz, DbType.DateTime, 8, operZaloz, DbType.AnsiString, operZaloz.Length,
				oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime, 8);
			return true;
		}

		/// <summary>
		/// Modyfikuje w tablicy XJezykiTeksty rekord o kluczu głównym jak w obiekcie bieżącym.
		/// </summary>
		public bool Modyfikuj()
		{
			string grupa = grupaTekstu.ToString();
			baza.PolBezW("update XJezykiTeksty set DlugoscTekstu=@3, Tekst250=@4, GrupaTekstu=@5, DataCzasZaloz=@6, OperZaloz=@7, Oper=@8, DataCzas=@9"
				+ " where SyJezyka=@0 and SymbolModulu=@1 and LpTekstu=@2",
				syJezyka, DbType.AnsiString, syJezyka.Length, symbolModulu, DbType.AnsiString, symbolModulu.Length,
				lpTekstu, DbType.Int32, 4, dlugoscTekstu, DbType.Int32, 4, tekst250, DbType.String, tekst250.Length,
				grupa, DbType.AnsiString, grupa.Length, dataCzasZaloz, DbType.DateTime, 8, operZaloz, DbType.AnsiString, operZaloz.Length,
				oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime, 8);
			return true;
		}

		/// <summary>
		/// Tworzy obiekt z wiersza tablicy XJezykiTeksty.
		/// </summary>
		public static XJezykiTeksty DataRow2XJezykiTeksty(DataRow dr)
		{
			string grupa = dr["GrupaTekstu"].ToString();
			return new XJezykiTeksty(dr["SyJezyka"].ToString(), dr["SymbolModulu"].ToString(),
				Convert.ToInt32(dr["LpTekstu"]), Convert.ToInt32(dr["DlugoscTekstu"]), dr["Tekst250"].ToString(),
				grupa.Length > 0 ? grupa[0] : ' ', Convert.ToDateTime(dr["DataCzasZaloz"]), dr["OperZaloz"].ToString(),
				dr["Oper"].ToString(), Convert.ToDateTime(dr["DataCzas"]));
		}
	}
}
