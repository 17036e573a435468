/*
 * Maps rows of the XNagObEw table, one per dictionary symbol SySlow, to objects and back. It also
 * offers static queries that fill DataSets or return symbol arrays filtered by category, list
 * construction or a symbol list. Every database call goes through the static DostepBd set by
 * SetBaza, and Usun also reads the static Uprawnienia set by SetUprawnienia, so both must be
 * assigned before use. Single records are loaded by I_PobierzObiekt, which DajXNagObEw wraps,
 * while Dodaj, Update and Usun write the current field values keyed on sySlow. Kontynenty is a
 * separate fixed lookup between continent symbols and Polish names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Infra.Bezpieczenstwo;
using Infra.Bazy;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.Formy;
using Infra.Typy;

namespace Infra.XInfra
{	[InitDb]
	[InitUpr]
	public class XNagObEw : IKlasaDziedzinowa
	{
		/// <summary>
		/// Kategoria obiektu ewidencji
		/// "K" - Kontrahenci
		/// "O" - Osoby
		/// "S" - Struktura organizacyjna
		/// "R" - Rodzaje kosztów
		/// "I" - Inne
		/// </summary>
		public char kategoria;
		public char cechaKat;
		public int lpPrezentacji;
		public string nzSlow;
		public string klasaDanych;
		public string nzKlasyDanych;
		/// <summary>
		/// Typ symbolu
		/// "N" - numeryczny całkowity
		/// "T" - tekst
		/// </summary>
		public char typSymb;
		public int dlSymbInst;
		/// <summary>
		/// Symbol length; ZakresDo uses it as the number of 9s in the default upper bound.
		/// </summary>
		public int dlSymbUzyt;
		/// <summary>
		/// Czy symbole tego obiektu ewidencji są strukturalne
		/// </summary>
		public bool czySymbWgStrukt;
		public string opis;
		/// <summary>
		/// Raw range bounds as stored; the ZakresOd and ZakresDo properties normalize them for
		/// numeric symbols, but CzySymbolWZakresie compares these raw strings.
		/// </summary>
		private string zakresOd;
		private string zakresDo;
		public bool nrAuto;
		public bool podzOkresy;
		public string tabela;
		public string symbolModulu;
		public bool akceptacja;
		public string operA;
		public DateTime dataCzasA;
		public string obraz;
		public string oper;
		public DateTime dataCzas;
		public char konstrukcjaWykazu;
		public bool udostepnioneFK;

		#region Extras
		public string PictureKodu
		{
			get{return this.obraz;}
		}
		public string ZakresOd
		{
			get
			{
				// For numeric symbols the stored text is normalized through int.Parse, e.g. "007"
				// becomes "7"; empty or unparsable text gives "0".
				if (typSymb=='N')
				{
					try
					{
						int i = int.Parse(zakresOd);
						return i.ToString();
					}
					catch
					{
						return "0";
					}
				}
				else
				{
					return zakresOd;
				}
			}
			set
			{
				zakresOd = value;
			}
		}
		public string ZakresDo
		{
			get
			{
				if (typSymb=='N')
				{
					try
					{
						int i = int.Parse(zakresDo);
						return i.ToString();
					}
					catch
					{
						// An empty or unparsable upper bound becomes dlSymbUzyt nines, e.g. a
						// length of 4 gives "9999".
						return "".PadLeft(dlSymbUzyt, '9');
					}
				}
				else
				{
					return zakresDo;
				}
			}
			set
			{
				zakresDo = value;
			}
		}
		public bool CzySymbolWZakresie(string symbol)
		{
			// Comparison is by string with CompareTo and is inclusive at both ends; an empty bound
			// leaves that side open. Example: bounds "100" and "200" accept "150" and also "1500",
			// since "1500" sorts before "200".
			if ((zakresOd != "") && (zakresDo != ""))
				return ((symbol.CompareTo(zakresOd) >= 0) && !(symbol.CompareTo(zakresDo) > 0));
			else
				if ((zakresOd != "") && (zakresDo == ""))
					return (symbol.CompareTo(zakresOd) >= 0);
				else
					if ((zakresOd == "") && (zakresDo != ""))
						return (symbol.CompareTo(zakresDo) <= 0);
					else
						if ((zakresOd == "") && (zakresDo == ""))
							return true;
						else
							return false;
		}
		#endregion

		#region Uprawnienia
		/// <summary>
		/// Shared by all instances; Usun reads Login from it, so SetUprawnienia must run before
		/// Usun.
		/// </summary>
		static Uprawnienia upr = null;

		public static void SetUprawnienia(Uprawnienia upr1)
		{
			upr = upr1;
		}
		#endregion

		/// <summary>
		/// Same rule as the instance method, with both bounds given as arguments.
		/// </summary>
		public static bool CzySymbolWZakresie(string symbol, string zakresOd, string zakresDo)
		{
			if ((zakresOd != "") && (zakresDo != ""))
				return ((symbol.CompareTo(zakresOd) >= 0) && !(symbol.CompareTo(zakresDo) > 0));
			else
				if ((zakresOd != "") && (zakresDo == ""))
					return (symbol.CompareTo(zakresOd) >= 0);
				else
					if ((zakresOd == "") && (zakresDo != ""))
						return (symbol.CompareTo(zakresDo) <= 0);
					else
						if ((zakresOd == "") && (zakresDo == ""))
							return true;
						else
							return false;
		}

		/// <summary>
		/// Key of the row, used by Update, Usun and I_DajKlucz. It starts as an empty string, while
		/// the other string fields stay null until set.
		/// </summary>
		public string sySlow = "";

		public XNagObEw()
		{

		}

		public XNagObEw(string sySlow, char kategoria, char cechaKat, int lpPrezentacji, string nzSlow, string klasaDanych, string nzKlasyDanych, char typSymb, int dlSymbInst, int dlSymbUzyt, bool czySymbWgStrukt, string opis, string zakresOd, string zakresDo, bool nrAuto, bool podzOkresy, string tabela, string symbolModulu, bool akceptacja, string operA, DateTime dataCzasA, string obraz, string oper, DateTime dataCzas, char konstrukcjaWykazu, bool udostepnioneFK)
		{
			this.sySlow = sySlow;
			this.kategoria = kategoria;
			this.cechaKat = cechaKat;
			this.lpPrezentacji = lpPrezentacji;
			this.nzSlow = nzSlow;
			this.klasaDanych = klasaDanych;
			this.nzKlasyDanych = nzKlasyDanych;
			this.typSymb = typSymb;
			this.dlSymbInst = dlSymbInst;
			this.dlSymbUzyt = dlSymbUzyt;
			this.czySymbWgStrukt = czySymbWgStrukt;
			this.opis = opis;
			this.zakresOd = zakresOd;
			this.zakresDo = zakresDo;
			this.nrAuto = nrAuto;
			this.podzOkresy = podzOkresy;
			this.tabela = tabela;
			this.symbolModulu = symbolModulu;
			this.akceptacja = akceptacja;
			this.operA = operA;
			this.dataCzasA = dataCzasA;
			this.obraz = obraz;
			this.oper = oper;
			this.dataCzas = dataCzas;
			this.konstrukcjaWykazu = konstrukcjaWykazu;
			this.udostepnioneFK = udostepnioneFK;
		}

		/// <summary>
		/// Shared connection for every query in this class; null until SetBaza is called.
		/// </summary>
		private static DostepBd baza = null;
		/// <summary>
		/// Umożliwia ustawienie połączenia z bazą danych
		/// </summary>
		/// <param name="baza">Połączenie z bazą danych</param>
		public static void SetBaza(DostepBd baza)
		{
			XNagObEw.baza = baza;
		}

		/// <summary>
		/// Kategoria '\0' means no filter. Three tables are filled into the same DataSet in order:
		/// XNagObEwMain with distinct category labels and LpPrezentacji, XNagObEwExpand with label,
		/// symbol, name and picture, and XNagObEw with full rows. The CASE maps each category
		/// letter to its Polish label.
		/// </summary>
		public static void GetAll(DataSet ret, char kategoria)
		{
			if (kategoria == '\0')
			{
				ret = baza.PolDajDS_DA(@"select distinct(CASE Kategoria WHEN 'K' THEN 'Kontrahenci' WHEN 'O' THEN 'Osoby' WHEN 'S' THEN 'Struktura organizacyjna' WHEN 'R' THEN 'Rodzaje kosztów' WHEN 'I' THEN 'Inne' WHEN 'X' THEN 'Tabele stałe INFRA' END) as Kategoria, "
				+ "LpPrezentacji from XNagObEw order by LpPrezentacji",
						  "XNagObEwMain", ret) as Slowniki.XNagObEw.DSXNagObEw;

				ret = baza.PolDajDS_DA(@"select CASE Kategoria WHEN 'K' THEN 'Kontrahenci' WHEN 'O' THEN 'Osoby' WHEN 'S' THEN 'Struktura organizacyjna' WHEN 'R' THEN 'Rodzaje kosztów' WHEN 'I' THEN 'Inne' WHEN 'X' THEN 'Tabele stałe INFRA' END as Kategoria, "
				+ "SySlow, NzSlow, Obraz from XNagObEw",
						  "XNagObEwExpand", ret) as Slowniki.XNagObEw.DSXNagObEw;

				ret = baza.PolDajDS_DA("select * from XNagObEw",
						  "XNagObEw", ret) as Slowniki.XNagObEw.DSXNagObEw;
			}
			else
			{
				// Same three tables, with each query restricted to the given category, passed as a
				// one-character parameter.
				ret = baza.PolDajDS_DA(@"select distinct(CASE Kategoria WHEN 'K' THEN 'Kontrahenci' WHEN 'O' THEN 'Osoby' WHEN 'S' THEN 'Struktura organizacyjna' WHEN 'R' THEN 'Rodzaje kosztów' WHEN 'I' THEN 'Inne' WHEN 'X' THEN 'Tabele stałe INFRA' END) as Kategoria, "
				+ "LpPrezentacji from XNagObEw WHERE Kategoria=@0 order by LpPrezentacji",
						  "XNagObEwMain", ret, kategoria, DbType.String, 1) as Slowniki.XNagObEw.DSXNagObEw;

				ret = baza.PolDajDS_DA(@"select CASE Kategoria WHEN 'K' THEN 'Kontrahenci' WHEN 'O' THEN 'Osoby' WHEN 'S' THEN 'Struktura organizacyjna' WHEN 'R' THEN 'Rodzaje kosztów' WHEN 'I' THEN 'Inne' WHEN 'X' THEN 'Tabele stałe INFRA' END as Kategoria, "
				+ "SySlow, NzSlow, Obraz from XNagObEw WHERE Kategoria=@0",
						  "XNagObEwExpand", ret, kategoria, DbType.String, 1) as Slowniki.XNagObEw.DSXNagObEw;

				ret = baza.PolDajDS_DA("select * from XNagObEw WHERE Kategoria=@0",
						  "XNagObEw", ret, kategoria, DbType.String, 1) as Slowniki.XNagObEw.DSXNagObEw;
			}
		}

		/// <summary>
		/// Loads every row with an explicit column list into table XNagObEw of the given DataSet
		/// and returns that same DataSet.
		/// </summary>
		public static DataSet DajWszystkoSingleTable(DataSet ds)
		{
			baza.PolDajDS_DA("select sySlow, kategoria, cechaKat, lpPrezentacji, nzSlow, klasaDanych, nzKlasyDanych, "
					+ "typSymb, dlSymbInst, dlSymbUzyt, czySymbWgStrukt, konstrukcjaWykazu, opis, zakresOd, zakresDo, nrAuto, podzOkresy, tabela, symbolModulu, "
					+ "akceptacja, udostepnioneFK, operA, dataCzasA, obraz, oper, dataCzas from XNagObEw",
					"XNagObEw", ds);
			return ds;
		}

		public static DataSet DajWszystkoSingleTableKategoria(DataSet ds, char kategoria)
		{
			// '\0' falls back to all rows.
			if (kategoria == '\0')
				return XNagObEw.DajWszystkoSingleTable(ds);
			else
			{
				baza.PolDajDS_DA("select * from XNagObEw WHERE Kategoria=@0",
						  "XNagObEw", ds, kategoria, DbType.String, 1);

				try
				{
					// The display column KonstrukcjaWykazuOpis is filled only for category S: "D"
					// gives "Dowolny", anything else "Wg umowy". Any exception here is swallowed
					// and the DataSet is returned as loaded.
					if (kategoria == 'S')
					{
						foreach (DataRow dr in ds.Tables["XNagObEw"].Rows)
						{
							if (dr["KonstrukcjaWykazu"].ToString() == "D")
								dr["KonstrukcjaWykazuOpis"] = "Dowolny";
							else
								dr["KonstrukcjaWykazuOpis"] = "Wg umowy";
						}
					}
				}
				catch { }

				return ds;
			}
		}

		public static DataSet DajWszystkoSingleTableWystepujeWCzynszach(DataSet ds)
		{
			// Keeps only headers whose symbol occurs as NajemcaSySlow in CZLokatorzy.
			baza.PolDajDS_DA(@"select * from XNagObEw WHERE  
                                 exists (select * from CZLokatorzy where  NajemcaSySlow=SySlow)"
					  , "XNagObEw", ds);
			return ds;
		}

		public static DataSet DajWszystkoSingleTableKategoria(DataSet ds, char kategoria, char pKonstrukcjaWykazu)
		{
			// A construction of '\0' drops that filter. A set construction with category '\0'
			// returns all rows with no filter at all.
			if (pKonstrukcjaWykazu == '\0')
				return XNagObEw.DajWszystkoSingleTableKategoria(ds, kategoria);
			else
				if (kategoria == '\0')
					return XNagObEw.DajWszystkoSingleTable(ds);
				else
				{
					baza.PolDajDS_DA("select * from XNagObEw WHERE Kategoria=@0 and KonstrukcjaWykazu=@1",
							  "XNagObEw", ds, kategoria, DbType.String, 1, pKonstrukcjaWykazu, DbType.String, 1);

					try
					{ 
						if (kategoria == 'S')
						{
							foreach (DataRow dr in ds.Tables["XNagObEw"].Rows)
							{
								if (dr["KonstrukcjaWykazu"].ToString() == "D")
									dr["KonstrukcjaWykazuOpis"] = "Dowolny";
								else
									dr["KonstrukcjaWykazuOpis"] = "Wg umowy";
							}
						}
					}
					catch { }

					return ds;
				}
		}

		public static DataSet DajWszystkoSingleTableKategoria(DataSet ds, char[] kategorie)
		{
			if (kategorie.Length == 0)
				return XNagObEw.DajWszystkoSingleTable(ds);
			else
			{
				// An empty array means no filter; otherwise one placeholder per category, e.g.
				// ['K','O'] builds "Kategoria IN (@0, @1)".
				string zapytanie = "select * from XNagObEw WHERE Kategoria IN (";
				List<object> parametry = new List<object>();
				for (int i = 0; i < kategorie.Length; i++)
				{
					if (i > 0)
					{
						zapytanie += ", ";
					}
					zapytanie += "@" + i;
					// Each parameter goes to PolDajDS_DA as a value, DbType and size triple, in
					// the order of the @n placeholders.
					parametry.Add(kategorie[i]);
					parametry.Add(DbType.String);
					parametry.Add(1);
				}
				zapytanie += ")";

				baza.PolDajDS_DA(zapytanie,
						  "XNagObEw", ds, parametry.ToArray());
				return ds;
			}
		}

		public static void GetAllForFinancialEntries(DataSet ret)
		{
			// Limits the rows to headers referenced in FKObEw for the firm's current period from
			// CntrlXOkresy.
			ret = baza.PolDajDS_DA(@"SELECT * FROM XNagObEw WHERE (SySlow IN (SELECT SySlow FROM FKObEw WHERE (OkresO = @0))) ORDER BY LpPrezentacji ASC"
						, "XNagObEw", ret
						, CntrlXOkresy.okresFirmy.okresO, DbType.Int32, 4
						);
		}

		public static DataSet DajWszystkoDlaSySlows(DataSet ds, string[] sySlows)
		{
			string syslowsStr = "";
			List<object> parametry = new List<object>();

			bool needComma = false;
			for (int i = 0; i < sySlows.Length; i++)
			{
				if (needComma)
				{
					syslowsStr += ", ";
				}
				needComma = true;
				// A null symbol is sent as an empty string with size 0. Example: {"XSZ", null}
				// gives "(@0, @1)" with sizes 3 and 0.
				string symbol = sySlows[i] ?? "";
				syslowsStr += "@" + i;
				parametry.Add(symbol);
				parametry.Add(DbType.String);
				parametry.Add(symbol.Length);
			}
			// With no symbols the list becomes the literal ('%'), so IN matches only a SySlow
			// equal to "%"; it does not act as a wildcard.
			if (syslowsStr == "")
			{
				syslowsStr = "'%'";
			}
			syslowsStr = "(" + syslowsStr + ")";

			baza.PolDajDS_DA("select * from XNagObEw WHERE SySlow in " + syslowsStr, "XNagObEw", ds, parametry.ToArray());
			return ds;
		}

		public static DataSet DajWszystkoSegmentyModelu(DataSet ds)
		{
            // Returns category S rows plus any symbol beginning with XS, whatever its category.
            baza.PolDajDS_DA(@"SELECT * FROM Xnagobew WHERE kategoria='S' OR SySlow LIKE 'XS%'", "XNagObEw", ds);
			return ds;
		}

		/// <summary>
		/// Zwraca symbole wszystkich XNagObEw, które mają ustawioną konstrukcję wykazu na "Dowolny wybór osób"
		/// </summary>
		/// <returns>Symbole wszystkich XNagObEw, które mają ustawioną konstrukcję wykazu na "Dowolny wybór osób"</returns>
		public static string[] DajSySlowDowolnyWyborOsob()
		{
			string zapytanie = @"SELECT
	SySlow
FROM
	XNagObEw
WHERE
	KonstrukcjaWykazu = 'D'";

			List<string> symbole = new List<string>();

			// The using disposes the reader even if reading throws; GetString throws if a SySlow
			// value is null.
			using (IDataReader drObEw = baza.PolDajDataReader(zapytanie))
			{
				while (drObEw.Read())
				{
					symbole.Add(drObEw.GetString(0));
				}
			}

			return symbole.ToArray();
		}

		public void Dodaj()
		{
			// Parameters follow the @0..@25 order as value, DbType and size triples. Sizes come
			// from string Length, so every string field must be non-null, and an empty
			// symbolModulu is stored as DBNull.
			baza.PolBezW(@"insert into XNagObEw (SySlow, Kategoria, CechaKat, LpPrezentacji, NzSlow, KlasaDanych, "
			+ "NzKlasyDanych, TypSymb, DlSymbInst, DlSymbUzyt, CzySymbWgStrukt, Opis, ZakresOd, ZakresDo, NrAuto, "
			+ "PodzOkresy, Tabela, SymbolModulu, Akceptacja, OperA, DataCzasA, Obraz, Oper, DataCzas, KonstrukcjaWykazu, UdostepnioneFK) "
			+ "values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, @25)",
			sySlow, DbType.String, sySlow.Length, kategoria, DbType.AnsiStringFixedLength, 1,
				cechaKat, DbType.AnsiStringFixedLength, 1, lpPrezentacji, DbType.Int16, 2,
				nzSlow, DbType.String, nzSlow.Length, klasaDanych, DbType.String, klasaDanych.Length,
				nzKlasyDanych, DbType.String, nzKlasyDanych.Length, typSymb, DbType.AnsiStringFixedLength, 1,
				dlSymbInst, DbType.Int16, 2, dlSymbUzyt, DbType.Int16, 2,
				czySymbWgStrukt, DbType.Boolean, 1, opis, DbType.String, opis.Length,
				zakresOd, DbType.String, zakresOd.Length, zakresDo, DbType.String, zakresDo.Length,
				nrAuto, DbType.Boolean, 1, podzOkresy, DbType.Boolean, 1,
				tabela, DbType.String, tabela.Length,
				symbolModulu == "" ? (object)DBNull.Value : symbolModulu, DbType.String, symbolModulu.Length,
				akceptacja, DbType.Boolean, 1,
				operA, DbType.String, operA.Length, dataCzasA, DbType.DateTime, 4,
				obraz, DbType.String, obraz.Length, oper, DbType.String, oper.Length, 
				dataCzas, DbType.DateTime, 4, konstrukcjaWykazu, DbType.AnsiStringFixedLength, 1,
				udostepnioneFK, DbType.Boolean, 1);
		}

		public void Update()
		{
			// Both stamp columns are set by the server's getdate(), so the dataCzasA and dataCzas
			// fields are not written. sySlow is only the WHERE key and cannot be changed by this
			// call.
			baza.PolBezW(@"update XNagObEw set NzSlow=@0, Opis=@1, TypSymb=@2, DlSymbInst=@3, DlSymbUzyt=@4, Obraz=@5, ZakresOd=@6, ZakresDo=@7, NrAuto=@8, Akceptacja=@9, Kategoria=@10, CechaKat=@11, LpPrezentacji=@12, KlasaDanych=@13, NzKlasyDanych=@14, CzySymbWgStrukt=@15, KonstrukcjaWykazu=@16, PodzOkresy=@17, Tabela=@18, SymbolModulu=@19, UdostepnioneFK=@20, OperA=@21, DataczasA=getdate(), Oper=@22, DataCzas=getdate() where SySlow=@23",
			nzSlow, DbType.String, nzSlow.Length, opis, DbType.String, opis.Length,
				typSymb, DbType.AnsiStringFixedLength, 1, dlSymbInst, DbType.Int16, 2,
				dlSymbUzyt, DbType.Int16, 2, obraz, DbType.String, obraz.Length,
				zakresOd, DbType.String, zakresOd.Length,
				zakresDo, DbType.String, zakresDo.Length, nrAuto, DbType.Boolean, 1,
				akceptacja, DbType.Boolean, 1, kategoria, DbType.AnsiStringFixedLength, 1,
				cechaKat, DbType.AnsiStringFixedLength, 1, lpPrezentacji, DbType.Int16, 2,
				klasaDanych, DbType.String, klasaDanych.Length,
				nzKlasyDanych, DbType.String, nzKlasyDanych.Length, czySymbWgStrukt, DbType.Boolean, 1,
				konstrukcjaWykazu, DbType.AnsiStringFixedLength, 1, podzOkresy, DbType.Boolean, 1,
				tabela, DbType.String, tabela.Length,
				symbolModulu == "" ? (object)DBNull.Value : symbolModulu, DbType.String, symbolModulu.Length, 
				udostepnioneFK, DbType.Boolean, 1, 
				operA, DbType.String, operA.Length,
				oper, DbType.String, oper.Length, sySlow, DbType.String, sySlow.Length);
		}

		public static XNagObEw DajXNagObEw(string sySlow)
		{
			// An empty instance exists only to call I_PobierzObiekt; the result is null when no
			// row is found or a value fails to parse.
			XNagObEw rowX = new XNagObEw();
			return rowX.I_PobierzObiekt(sySlow) as XNagObEw;
		}

		public void Usun()
		{
			// The row is first rewritten with the current login and time through Update and then
			// deleted, both inside the transaction.
			baza.OtworzPolaczenie();
			bool czySaAktywneTrans = baza.OtworzTransakcje();
			oper = upr.Login;
			dataCzas = DateTime.Now;
			try
			{
				Update();
				baza.PolBezW("delete from XNagObEw where SySlow=@0",
				sySlow, DbType.String, sySlow.Length);

				// Commit or rollback and closing the connection happen only when OtworzTransakcje
				// returned true; otherwise the transaction and connection are left as they were.
				if (czySaAktywneTrans)
				{
					baza.ZamknijTransakcje(true);
					baza.ZamknijPolaczenie();
				}
			}
			catch (Exception e)
			{
				if (czySaAktywneTrans)
				{
					baza.ZamknijTransakcje(false);
					baza.ZamknijPolaczenie();
				}
				throw e;
			}
		}

		public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
		{
			// Takes the first row. No row, an empty single-character column or any parse failure
			// lands in the catch and gives null. Character fields keep only the first character of
			// the column text, and booleans and dates are parsed from their ToString text.
			DataTable tmptbl = baza.PolDajDT_DA("select * from XNagObEw where SySlow=@0",
					  klucz, DbType.String, klucz.Length);

			try
			{
				return new XNagObEw(tmptbl.Rows[0]["SySlow"].ToString(),
				                    tmptbl.Rows[0]["Kategoria"].ToString()[0],
				                    tmptbl.Rows[0]["CechaKat"].ToString()[0],
				                    int.Parse(tmptbl.Rows[0]["LpPrezentacji"].ToString()),
				                    tmptbl.Rows[0]["NzSlow"].ToString(),
				                    tmptbl.Rows[0]["KlasaDanych"].ToString(),
				                    tmptbl.Rows[0]["NzKlasyDanych"].ToString(),
				                    tmptbl.Rows[0]["TypSymb"].ToString()[0],
				                    int.Parse(tmptbl.Rows[0]["DlSymbInst"].ToString()),
				                    int.Parse(tmptbl.Rows[0]["DlSymbUzyt"].ToString()),
				                    bool.Parse(tmptbl.Rows[0]["CzySymbWgStrukt"].ToString()),
				                    tmptbl.Rows[0]["Opis"].ToString(),
				                    tmptbl.Rows[0]["ZakresOd"].ToString(),
				                    tmptbl.Rows[0]["ZakresDo"].ToString(),
				                    bool.Parse(tmptbl.Rows[0]["NrAuto"].ToString()),
				                    bool.Parse(tmptbl.Rows[0]["PodzOkresy"].ToString()),
				                    tmptbl.Rows[0]["Tabela"].ToString(),
				                    tmptbl.Rows[0]["SymbolModulu"].ToString(),
				                    bool.Parse(tmptbl.Rows[0]["Akceptacja"].ToString()),
				                    tmptbl.Rows[0]["OperA"].ToString(),
				                    DateTime.Parse(tmptbl.Rows[0]["DataCzasA"].ToString()),
				                    tmptbl.Rows[0]["Obraz"].ToString(),
				                    tmptbl.Rows[0]["Oper"].ToString(),
				                    DateTime.Parse(tmptbl.Rows[0]["DataCzas"].ToString()),
				                    tmptbl.Rows[0]["KonstrukcjaWykazu"].ToString()[0],
				                    bool.Parse(tmptbl.Rows[0]["UdostepnioneFK"].ToString()));
			}
			catch
			{
				return null;
			}
		}

		public bool I_SprawdzPoprawnosc(string klucz)
		{
			// Valid means a row with this key can be loaded and parsed.
			XNagObEw rowX = XNagObEw.DajXNagObEw(klucz);
			return (rowX != null);
		}

		public string I_PobierzOpis(string klucz)
		{
			XNagObEw rowX = XNagObEw.DajXNagObEw(klucz);
			// Throws when the key is not found, because DajXNagObEw then returns null.
			return rowX.nzSlow;
		}

		public string I_DajKlucz()
		{
			return this.sySlow;
		}

		public static bool PoszukiwanyXNagObEwSymbol(string symbolXNagObEw)
		{
			// A null symbol throws on Length before the query runs.
			return baza.PolDajInt("SELECT COUNT(*) FROM XNagObEw WHERE SySlow=@0"
			, symbolXNagObEw, DbType.String, symbolXNagObEw.Length) > 0;
		}

		public static string DajPierwszyDlaKategorii(char kategoria)
		{
			// "KA" is returned when the query throws; otherwise the result is the alphabetically
			// first symbol of the category.
			string nrWykazuDomyslny = "KA";
			try
			{
				nrWykazuDomyslny = baza.PolDajStr(@"select top 1 syslow from XNagObEw WHERE Kategoria=@0 order by SySlow asc", kategoria, DbType.String, 1);
			}
			catch { }

			return nrWykazuDomyslny;
		}

		public static XNagObEw DajPierwszyObiektDlaKategorii(char kategoria)
		{
			// Null if that symbol has no loadable row.
			return DajXNagObEw(DajPierwszyDlaKategorii(kategoria));
		}

		public static KodOpis[] DajSlownikiKthOsobyPracownicySkrot()
		{
			// Categories K and O plus the single symbol XKP, returned as (symbol, name) pairs.
			string zapytanie = @"SELECT
	XNagObEw.SySlow, XNagObEw.NzSlow
FROM
	XNagObEw
WHERE
	XNagObEw.Kategoria IN ('K', 'O')
	OR	XNagObEw.SySlow = 'XKP'";

			List<KodOpis> idKthOsoba = new List<KodOpis>();

			using (IDataReader drXNagObEw = baza.PolDajDataReader(zapytanie))
			{
				while (drXNagObEw.Read())
				{
					idKthOsoba.Add(new KodOpis(drXNagObEw.GetString(0), drXNagObEw.GetString(1)));
				}
			}

			return idKthOsoba.ToArray();
		}
	}

	/// <summary>
	/// Fixed two-way lookup between seven continent symbols and their Polish names, built once by
	/// the static constructor.
	/// </summary>
	public class Kontynenty
	{
		#region Pola

		static System.Collections.SortedList kontynenty_sort_symbol;
		static System.Collections.SortedList kontynenty_sort_nazwa;

		static string[] symbol_kontynentu;
		static string[] nazwa_polska_kontynentu;

		#endregion

		#region Metody i funkcje

		static Kontynenty()
		{
			symbol_kontynentu = new string[] 
			{
   				"AFR", "APD", "APN", "ANT", "AUS", "ASI", "EUR"
   			};

			nazwa_polska_kontynentu = new string[]
			{ 
				"Afryka", "Ameryka Południowa", "Ameryka Północna", "Antarktyda", "Australia z Oceanią", "Azja", "Europa"
			};

			kontynenty_sort_symbol = new System.Collections.SortedList();
			kontynenty_sort_nazwa = new System.Collections.SortedList();
			// The bound 7 must match both arrays, which are paired by index. A duplicate symbol or
			// name would make SortedList.Add throw.
			for (int i = 0;i<7;i++)
			{
				kontynenty_sort_symbol.Add(symbol_kontynentu[i], nazwa_polska_kontynentu[i]);
				kontynenty_sort_nazwa.Add(nazwa_polska_kontynentu[i], symbol_kontynentu[i]);
			}
		}



		public static string[] Names()
		{
			// Returns the internal array in declaration order, not either sorted list.
			return nazwa_polska_kontynentu;
		}

		public static string NameOf(string symbol)
		{
            string str = "";
            // Lookup is by exact key and an unknown symbol gives an empty string, e.g. "EUR" gives
            // "Europa".
            if (kontynenty_sort_symbol.ContainsKey(symbol))
                str = (string)kontynenty_sort_symbol[symbol.Clone()];
			return str;
		}
	
		public static string Symbol(string nazwa)
		{
            string str = "";
            // Reverse lookup by exact name, e.g. "Azja" gives "ASI"; an unknown name gives an
            // empty string.
            if (kontynenty_sort_nazwa.ContainsKey(nazwa))
                str = (string)kontynenty_sort_nazwa[nazwa.Clone()];
			return str; 
		}

		#endregion
		}
}
