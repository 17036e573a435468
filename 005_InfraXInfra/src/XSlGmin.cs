using System;
using System.Data;
using Infra.Standardy;
using Infra.Formy;

namespace Infra.XInfra
{

        [InitDb]
        [InitUpr]

        public class XSlGmin : IKlasaDziedzinowa
        {
                /// <summary>
                /// The connection and permissions are static and shared by all instances. SetBaza
                /// and SetUprawnienia must be called before any database method.
                /// </summary>
                static Infra.Bazy.DostepBd baza;
                static Infra.Bezpieczenstwo.Uprawnienia upr;
                public static void SetBaza(Infra.Bazy.DostepBd baza1) { baza = baza1; }
                public static void SetUprawnienia(Infra.Bezpieczenstwo.Uprawnienia upr1) { upr = upr1; }

                public string nGmina = "";
                public string status = "";
                public Int32 lpGmina = 0;
                public Int32 lpPow = 0;
                public string GusCode = "";
                public string oper = "";
                /// <summary>
                /// The default is 1 January 1753. Day and month are both 1, so the culture's date
                /// order cannot change the parsed value.
                /// </summary>
                public DateTime dataCzas = Convert.ToDateTime("1-1-1753");

                public XSlGmin(string nGmina, string status, int lpGmina, int lpPow, string kodGus, string oper, DateTime dataCzas) {
                        this.nGmina = nGmina;
                        this.status = status;
                        this.lpGmina = lpGmina;
                        this.lpPow = lpPow;
                        this.GusCode = kodGus;
                        this.oper = oper;
                        this.dataCzas = dataCzas;
                }

                public XSlGmin() { }

                #region Statyczne metody obslugi bazy

                /// <summary>
                /// Zwraca aktualne wszystkie rekordy z tabeli XSlGmin
                /// /// <param name="ds">Zbiór danych opakowujący wynik zapytania</param>
                /// </summary>
                public static DataSet GetAll(DataSet ds) {
                        baza.PolDajDS_DA("select nGmina, status, lpGmina, lpPow, kodGus, oper, dataCzas from XSlGmin", "XSlGmin", ds);
                        // The key on LpGmina lets callers use Rows.Find. DataTable column names
                        // are matched case-insensitively, so "LpGmina" finds the lpGmina column.
                        ds.Tables["XSlGmin"].PrimaryKey = new DataColumn[] { ds.Tables["XSlGmin"].Columns["LpGmina"] };
                        return ds;
                }

                /// <summary>
                /// Zwraca zawartosci wszystkich kolumn tabeli XSlGmin dla wszystkich rekordów.
                /// Pola dodatkowe:
                /// * SyWoj - symbol 2-cyfrowy województwa wlasciwy dla galezi przewodniej XSlPow
                /// Chronologia: wymagane aby byl ustanowiony w systemie co najmniej jeden rekord w tabeli XSlPow
                /// (<b>uwaga: brak zabezpieczenia przeciwko gmine które nie mają swojego powiatu</b>)
                /// /// <param name="ds">Zbiór danych opakowujący wynik zapytania</param>
                /// </summary>
                public static DataSet GetAllByVoivodeship(DataSet ds) {
											// wszystkie info n.t. gmin, + info o województwie z XSlPow
                        baza.PolDajDS_DA(
					"select g.nGmina, g.status, g.lpGmina, g.lpPow, " +
					  "g.kodGus, g.oper, g.dataCzas, p.SyWoj " +
					"from XSlGmin g, XSlPow p where p.LpPow=g.LpPow", "XSlGmin", ds);
                        ds.Tables["XSlGmin"].PrimaryKey = new DataColumn[] { ds.Tables["XSlGmin"].Columns["LpGmina"] };
                        return ds;
                }

                /// <summary>
                /// Zwraca zawartosci wszystkich kolumn tabeli XSlGmin dla wszystkich rekordów. Pola dodatkowe:
                /// * NPowiat - nazwa powiatu, właściwa dla galezi przewodniej XSlPow
                /// Chronologia: wymagane aby byl ustanowiony w systemie co najmniej jeden rekord w tabeli XSlPow
                /// (<b>uwaga: brak zabezpieczenia przeciwko gmine które nie mają swojego powiatu</b>)
                /// /// <param name="ds">Zbiór danych opakowujący wynik zapytania</param>
                /// </summary>
                public static DataSet DajWszystkoPowiat(DataSet ds) {
                        baza.PolDajDS_DA(
					"select g.nGmina, g.status, g.lpGmina, g.lpPow, g.kodGus, "+
					  "g.oper, g.dataCzas, p.NPowiat " +
					"from XSlGmin g, XSlPow p " +
					"where g.LpPow=p.LpPow",
					"XSlGmin", ds);
                        ds.Tables["XSlGmin"].PrimaryKey = new DataColumn[] { ds.Tables["XSlGmin"].Columns["LpGmina"] };
                        return ds;
                }

				/// <summary>
				/// Zwraca numery, nazwy oraz powiaty i województwa wszystkich gmin. Przeznaczona dla
				/// formatek selektorów podzbioru gmin
				/// </summary>
				public static DataSet GetGridByCountyVoivodeship(DataSet ds) {
					baza.PolDajDS_DA(
					 "select g.LpGmina, g.nGmina, g.lpPow, p.SyWoj " +
					 "from XSlGmin g, XSlPow p " +
					 "where g.LpPow=p.LpPow order by g.nGmina", "GminyGrid", ds);
					// This result goes to a table named "GminyGrid", sorted by name, and not to
					// "XSlGmin".
					ds.Tables["GminyGrid"].PrimaryKey = new DataColumn[] { ds.Tables["GminyGrid"].Columns["LpGmina"] };
					return ds;
                }

                /// <summary>
                /// Zwraca obiekt z tabeli XSlGmin o lpGmina
                /// </summary>
                /// <param name="lpGmina">Numer pozycji w tabeli XSlGmin</param>
                public static XSlGmin GetByNo(int lpGmina) {	// metoda Statyczna
                        // lpGmina is sent as a two-byte Int16, so numbers must stay within
                        // -32768..32767.
                        DataTable dt = baza.PolDajDT_DA("select nGmina, status, lpGmina, lpPow, kodGus, oper, dataCzas from XSlGmin where LpGmina=@0", lpGmina, DbType.Int16, 2);
                        XSlGmin x=null;
                        if (dt.Rows.Count > 0) x = DataRow2XSlGmin(dt.Rows[0]);
                        return x;
                }
                public static bool CzyIstnieje(int lpGmina) {
                        Int32 cnt = 0;
                        cnt = baza.PolDajInt("select count(*) from XSlGmin where LpGmina=@0", lpGmina, DbType.Int16, 2);
                        return (cnt > 0);
                }

                /// <summary>
                /// Zwraca <b>true</b> jeżeli tabela XSlGmin zawiera rekord o zgodnej nazwie gminy
                /// oraz dopuszczalnej ostatniej cyfrze kodu GUS.
                /// </summary>
                /// <param name="pNazwa">Nazwa gminy</param>
                /// <param name="pKodGUS">
                /// 7-cyfrowy kod teryt GUS z ostatnia cyfra (xx xx x xxx)
                /// </param>
                /// <param name="pLpGmina">
                /// Wiersz gminy z tej listy tabeli, których nie należy traktować jako konfliktów 
                /// (np. jeżeli kopuszczamy zapisanie gminy z niezmienioną nazwa i nowym kodem GUS
                /// to pLpGmina = wierszowi na którym pNazwa i pKodGUS będą występowały jako zmienione)
                /// </param>
                /// <param name="pDlaOstCyfryGUS">
                /// Kody podgmin dla których należy wykryć konflikt (zobacz przykład)
                /// </param>
                /// <returns></returns>
								/// <example>Znajdź gminBidgośc dla ostatnich cyfr kodu GUS: 0, 1
								///	i nie traktuj jako konfliktu jeżeli rekord do ktorego zaliczam uaktualnienie ma id==12:
								/// <blockquote>
								/// CzyIstniejeWPowiecie("bidgośc", "0201030", 12, "01")
								/// </blockquote>
								/// </example>
                public static bool
								CzyIstniejeWPowiecie(string pNazwa, string pKodGUS, int pLpGmina, string pDlaOstCyfryGUS)
								{
									int cnt = 0;
									System.Data.DataTable dt= new DataTable();
                  // Rows match on the first four code characters (voivodeship plus county) and on
                  // the name compared in upper case on both sides. The row pLpGmina is excluded so
                  // a record being edited does not conflict with itself. pKodGUS needs at least
                  // four characters.
                  dt= baza.PolDajDT_DA(
										"select * from XSlGmin "+
										"where substring(KodGus,1,4)=@1 and upper(NGmina)=@0 and LpGmina<>@2 ",
										pNazwa.ToUpper(), DbType.AnsiString, pNazwa.Length,
										pKodGUS.Substring(0,4), DbType.AnsiString, 4,
										pLpGmina, DbType.Int16, 2);
									DataRow r;
									for (int i= 0; i<dt.Rows.Count; i++) {
										r = dt.Rows[i];
										// Substring(6,1) is the seventh character of KodGus, so
										// every matched row must have a code of at least seven
										// characters. The row counts when that character appears
										// anywhere in pDlaOstCyfryGUS: "01" accepts 0 or 1, and an
										// empty filter never matches.
										if (pDlaOstCyfryGUS.Contains(r["KodGus"].ToString().Substring(6,1)))
											cnt++;
									}
									return cnt > 0;
                }
                public bool Dopisz() {

                        // String parameter sizes come from the field lengths, so none of the
                        // string fields may be null here.
                        baza.PolBezW("insert into XSlGmin(NGmina, Status, LpGmina, LpPow, KodGus, Oper, DataCzas) " +
                                "values (@0, @1, @2, @3, @4, @5, @6)",
                                    nGmina, DbType.AnsiString, nGmina.Length,
                                    status, DbType.AnsiString, status.Length,
                                    lpGmina, DbType.Int16, 2,
                                    lpPow, DbType.Int16, 2,
                                    GusCode, DbType.AnsiString, GusCode.Length,
                                    oper, DbType.AnsiString, oper.Length,
                                    dataCzas, DbType.DateTime, 4);
                        return true;
                }

                public bool Update() {
                        // LpGmina is both set and used as the filter with the same value, so
                        // Update cannot change a record's number.
                        baza.PolBezW("update XSlGmin set NGmina=@0, Status=@1, LpGmina=@2, LpPow=@3, KodGus=@4, Oper=@5, DataCzas=@6 " +
                                "where LpGmina=@7",
                                    nGmina, DbType.AnsiString, nGmina.Length,
                                    status, DbType.AnsiString, status.Length,
                                    lpGmina, DbType.Int16, 2,
                                    lpPow, DbType.Int16, 2,
                                    GusCode, DbType.AnsiString, GusCode.Length,
                                    oper, DbType.AnsiString, oper.Length,
                                    dataCzas, DbType.DateTime, 4,
                                    lpGmina, DbType.Int16, 2);
                        return true;
                }

								/// <summary>
								/// Dokonuje zmiany wszystkich kodów GUS posiadających określony (dwucyfrowy) kod województwa.
								/// </summary>
								/// <param name="staryGusFiltr">Dwuczęściowy kod XX z GUS-u województwa</param>
								/// <param name="nowyGusFiltr">Nowy dwucyfrowy kod XX województwa</param>
								/// <returns></returns>
								/// <example>
								/// Filtrze "06" na "78":
								/// <blockquote>	XSlGmin.UpdateGusCodeVoivodeship("06","78");
								/// </blockquote></example>
                public static bool UpdateGusCodeVoivodeship(string staryGusFiltr, string nowyGusFiltr) {  
                       // SQL substring is 1-based, so substring(KodGUS, 3, 5) is everything after
                       // the two-character prefix. For example "0201030" with "02" to "78" gives
                       // "7801030". The new filter must have exactly two characters to keep the
                       // seven-character layout.
                       baza.PolBezW("update XSlGmin set KodGUS=@0+substring(KodGUS, 3, 5) "+
												"where substring(KodGUS, 1, 2)=@1",
													nowyGusFiltr, DbType.String, nowyGusFiltr.Length, 
													staryGusFiltr, DbType.String, staryGusFiltr.Length );
                       return true;
                }

				/// <summary>
				/// Dokonuje zmiany wszystkich kodów GUS posiadających określony (czterocyfrowy) kod województwa+powiatu.
				/// </summary>
				/// <param name="staryGusFiltr">Czterocyfrowy kod XXYY z GUS-u woj+powiat</param>
				/// <param name="nowyGusFiltr">Nowy czterocyfrowy kod XXYY woj+powiat</param>
				/// <returns></returns>
				/// <example>
				/// Filtrze "0108" na "0178":
				/// <blockquote>	XSlGmin.ModyfikujGUSPow("0108","0178");
				/// </blockquote></example>
                public static bool ModyfikujGUSPow(string staryGusFiltr, string nowyGusFiltr) {  
                       // substring(KodGUS, 5, 3) keeps the last three characters. For example
                       // "0108123" with "0108" to "0178" gives "0178123". The new filter must have
                       // four characters.
                       baza.PolBezW("update XSlGmin set KodGUS=@0+substring(KodGUS, 5, 3) "+
												"where substring(KodGUS, 1, 4)=@1",
													nowyGusFiltr, DbType.String, nowyGusFiltr.Length, 
													staryGusFiltr, DbType.String, staryGusFiltr.Length );
                       return true;
                }


                public bool Usun()
                {
					// The row is first rewritten with the deleting login and time, then deleted.
					// Both statements run in one transaction, so a failed delete also rolls back
					// the stamp.
					baza.OtworzPolaczenie(); bool transakcja = baza.OtworzTransakcje();
					oper = upr.Login; dataCzas = DateTime.Now;
					try
					{
								Update();
								baza.PolBezW("delete from XSlGmin where LpGmina=@0 ", lpGmina, DbType.Int16, 2);
							
						// Commit and close only when OtworzTransakcje returned true; otherwise the
						// caller owns the transaction and the connection.
						if (transakcja)
						{
							baza.ZamknijTransakcje(true);
							baza.ZamknijPolaczenie();
						}
					}
					catch (Exception e)
					{
						// Rollback follows the same rule as commit: only the call that opened the
						// transaction ends it.
						if (transakcja)
						{
							baza.ZamknijTransakcje(false);
							baza.ZamknijPolaczenie();
						}
						throw e;
					}
                	return true;
                }

				/// <summary>
				/// Zwraca mozliwy nowy unikalny numer dla klucza operacyjnego XSlGmin.
				/// NOTE: Uwaga! Metoda nie jest Statyczna
				/// </summary>
				public int DajNumerKolejny()
				{
					int iNum = 0;
					try {
						// If the query throws, iNum stays 0 and 1 is returned. Otherwise the
						// result is the maximum plus one, for example 41 gives 42.
						iNum = baza.PolDajInt("Select max(LpGmina) from XSlGmin");
					}
					catch {}
					return ++iNum;
				}

                #endregion

                #region "Statyczne metody konwersji"

                /// <summary>
                /// Zwraca obiekt XSlGmin z argumentu typu DataRow.
                /// Operuje na nazwach pol (skutecznie dziala jak tabela posiada te same nazwy pol co bierzaca powloka)
                /// Jest zabezpieczona przed bledami (pole pozostaje z wartoscia domyslna) jezeli tabela nie posiada wszyskich
                /// nazw pol
                /// </summary>
                /// <param name="dr">Obiekt do przerobienia</param>
                public static XSlGmin DataRow2XSlGmin(DataRow dr) {
                        try {
								XSlGmin x = new XSlGmin();
								// Each field is read on its own. A missing column or a value that
								// cannot be parsed leaves that field at its default. DBNull
								// becomes "", so numbers fall back to 0 and the date to 1753.
								try { x.nGmina = dr["NGmina"].ToString(); } catch {};
								try { x.status = dr["Status"].ToString(); } catch {};
								try { x.lpGmina = Int32.Parse(dr["LpGmina"].ToString()); } catch {};
								try { x.lpPow = Int32.Parse(dr["LpPow"].ToString()); } catch {};
								try { x.GusCode = dr["KodGus"].ToString(); } catch {};
								try { x.oper = dr["Oper"].ToString(); } catch {};
								// The date is turned into text and parsed back with the current
								// culture settings.
								try { x.dataCzas = DateTime.Parse(dr["DataCzas"].ToString()); } catch {};
                                return x;
								} catch {
                                return null;
								}
                }

                /// <summary>
                /// Przeszukuje tablice dt w poszukiwaniu obiektu x i zwraca numer jego pozycji. Metoda nie jest
                /// nastawiona na szybkosc dzialania, jezeli jednak trzeba szukac na liscie tablicy dt staloby sie uciazliwe
                /// warto t umieścić w słowniku o kluczu lpGmina i zwracajacym Int (w tym przypadku numer wiersza).
                /// </summary>
                /// <param name="x">Obiekt - szukany element</param>
                /// <param name="dt">Tabela w ktorej nalezy zlokalizowac pozycje x</param>
                public static int FindIndexInTable(XSlGmin x, DataTable dt) {
										if (x != null) {
											int i = 0;
											while (i < dt.Rows.Count)
                        {
                                // Numbers are compared as text, which works whatever the column's
                                // numeric type is.
                                if (dt.Rows[i]["LpGmina"].ToString() == x.lpGmina.ToString()) break;
                                i++;
                        }
                        // The result is -1 both when x is null and when no row has that number.
                        return (i==dt.Rows.Count)?-1:i;
										} else return -1;
                }

                /// <summary>
                /// Przeszukuje dt i zwraca obiekt, którego pole podpada pod określone kryterium
                /// </summary>
                /// <param name="nazwaKolumny">Nazwa kolumny</param>
                /// <param name="wartKolumny">Szukana wartość kolumny</param>
                /// <param name="dt">DataTable do przeszukania</param>
                public static XSlGmin FindInTableByColumn(string nazwaKolumny, string wartKolumny, DataTable dt) {
                        try {
						int i = 0;
                        while (i < dt.Rows.Count)
                        {
                                // Values are compared as text. An unknown column name throws,
                                // which is caught, and null is returned.
                                if (dt.Rows[i][nazwaKolumny].ToString() == wartKolumny) break;
                                i++;
                        }
                        if (i==dt.Rows.Count) return null;
                        return DataRow2XSlGmin(dt.Rows[i]);
                        } catch { return null; }
                }
                #endregion
        
                #region Implementacja IKlasaDziedzinowa
                
                public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
                {
                        // The key must be a decimal integer; otherwise Int32.Parse throws.
                        return GetByNo(Int32.Parse(klucz));
                }

                public bool I_SprawdzPoprawnosc(string klucz)
                {
                        return CzyIstnieje(Int32.Parse(klucz));
                }

                public string I_PobierzOpis(string klucz)
                {
                        // This throws when no municipality has that number, because GetByNo then
                        // returns null.
                        return GetByNo(Int32.Parse(klucz)).nGmina;
                }

                public string I_DajKlucz() { return this.lpGmina.ToString();}
                #endregion
        		public static XSlGmin GetByCountyAndName(int lpPow, string nazwa) {	// metoda Statyczna
                        // Only the first row is used. The name is compared exactly, not in upper
                        // case as in CzyIstniejeWPowiecie.
                        DataTable dt = baza.PolDajDT_DA("select nGmina, status, lpGmina, lpPow, kodGus, oper, dataCzas from XSlGmin where lpPow=@0 AND nGmina=@1", lpPow, DbType.Int16, 2, nazwa, DbType.String, nazwa.Length);
                        XSlGmin x=null;
                        if (dt.Rows.Count > 0) x = DataRow2XSlGmin(dt.Rows[0]);
                        return x;
                }

                #region Nazwy, pod którymi wołają inne części
                // Callers name these operations in Polish; they run the methods above.
                public static XSlGmin DajObiekt(int lpGmina) { return GetByNo(lpGmina); }
                public static XSlGmin DajObiekt(int lpPow, string nazwa) { return GetByCountyAndName(lpPow, nazwa); }
                public static DataSet DajWszystko(DataSet ds) { return GetAll(ds); }

                /// <summary>
                /// Gminy z województwem ich powiatu do tabeli "XSlGmin" i z nazwami powiatu i województwa do tabeli
                /// "GminyGrid" (okno zmiany miejscowości filtruje je wg województwa i powiatu).
                /// </summary>
                public static DataSet DajWszystkoZPowiatemIWojewodztwem(DataSet ds) {
                        baza.PolDajDS_DA("select g.LpGmina, g.NGmina, g.LpPow, p.SyWoj from XSlGmin g left join XSlPow p on p.LpPow=g.LpPow order by g.NGmina", "XSlGmin", ds);
                        baza.PolDajDS_DA("select g.LpGmina, g.NGmina, g.LpPow, p.NPowiat, p.SyWoj, w.NWojew from XSlGmin g left join XSlPow p on p.LpPow=g.LpPow left join XSlWoj w on w.SyWoj=p.SyWoj order by g.NGmina", "GminyGrid", ds);
                        return ds;
                }
                public static bool ModyfikujGUSWoj(string staryGusFiltr, string nowyGusFiltr) { return UpdateGusCodeVoivodeship(staryGusFiltr, nowyGusFiltr); }
                public bool Modyfikuj() { return Update(); }
                #endregion
        }
}
