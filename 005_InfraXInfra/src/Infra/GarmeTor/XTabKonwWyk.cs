using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;
using Infra.Bazy;
using Infra.Formy;
using Infra.Standardy;
using Infra.Bezpieczenstwo;
using Infra.Typy;
using ICSharpCode.SharpZipLib.Zip;
using Infra;
using Infra.XInfra;

#pragma warning disable 1591

namespace Infra.GarmeTor
{
	/// <summary>
	/// Klasa encji domenowej 'xTabKonwWyk'
	/// </summary>
	[InitDb]
	[InitUpr]
	public class XTabKonwWyk: IKlasaDziedzinowa
	{
		#region Pola

#pragma warning disable 649

		/// <summary Opis="Okres firmy (bilansowy) - rok">
		/// okresBilansowy <see cref="int"/> NOT NULL
		/// </summary>
		public int? okresO = null;

#pragma warning restore 649

#pragma warning disable 649

		/// <summary Opis="Skrót wyrażenia tabeli konwersji słownika kont (np. SKonBil)">
		/// skSlownTKonw <see cref="string"/> NOT NULL
		/// </summary>
		public string syTabKonw = null;

#pragma warning restore 649

#pragma warning disable 649

		/// <summary Opis="Skrót wyrażenia słownika">
		/// skSlownPodstKonw <see cref="string"/> NOT NULL
		/// </summary>
		public string sySlow = null;

#pragma warning restore 649

#pragma warning disable 649

		/// <summary Opis="Nazwa wyrażenia tabeli konwersji słownika">
		/// nzTabKonw <see cref="string"/>
		/// </summary>
		public string nzTabKonw = null;

#pragma warning restore 649

#pragma warning disable 649

		/// <summary Opis="Algorytm konwersji">
		/// algKonw <see cref="char"/>
		/// </summary>
		public char? algKonw = null;

#pragma warning restore 649

#pragma warning disable 649

		/// <summary Opis="Okres firmy (bilansowy) docelowy">
		/// okresBilansowyDocelowy <see cref="int"/>
		/// </summary>
		public int? okresODocelowy = null;

#pragma warning restore 649

#pragma warning disable 649

		/// <summary Opis="Skrót wyrażenia słownika analityki">
		/// sySlowAnal <see cref="string"/>
		/// </summary>
		public string sySlowAnal = null;

#pragma warning restore 649

#pragma warning disable 649

		/// <summary Opis="Opis wyrażenia tabeli konwersji słownika kont">
		/// opis255 <see cref="string"/>
		/// </summary>
		public string opis255 = null;

#pragma warning restore 649

#pragma warning disable 649

		/// <summary Opis="Operator zakładający">
		/// operZaloz <see cref="string"/>
		/// </summary>
		public string operZaloz = null;

#pragma warning restore 649

#pragma warning disable 649

		/// <summary Opis="Data i czas założenia">
		/// dataCzasZaloz <see cref="DateTime"/>
		/// </summary>
		public DateTime? dataCzasZaloz = null;

#pragma warning restore 649

#pragma warning disable 649

		/// <summary Opis="Operator modyfikujący">
		/// oper <see cref="string"/>
		/// </summary>
		public string oper = null;

#pragma warning restore 649

#pragma warning disable 649

		/// <summary Opis="Data i czas ostatniej modyfikacji">
		/// dataCzas <see cref="DateTime"/>
		/// </summary>
		public DateTime? dataCzas = null;

		#endregion Pola

		#region Konstruktory

		public XTabKonwWyk(int? okresO, string syTabKonw, string sySlow, string nzTabKonw, char? algKonw, int? okresODocelowy, string sySlowAnal, string opis255, string operZaloz, DateTime? dataCzasZaloz, string oper, DateTime? dataCzas)
		{
			this.okresO = okresO;
			this.syTabKonw = syTabKonw;
			this.sySlow = sySlow;
			this.nzTabKonw = nzTabKonw;
			this.algKonw = algKonw;
			this.okresODocelowy = okresODocelowy;
			this.sySlowAnal = sySlowAnal;
			this.opis255 = opis255;
			this.operZaloz = operZaloz;
			this.dataCzasZaloz = dataCzasZaloz;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}

		public XTabKonwWyk()
		{
		}

		#endregion Konstruktory

		#region Metody

		/// <summary>
		/// Both statics must be set before any database method runs, because every query goes
		/// through baza and every write reads upr.Login.
		/// </summary>
		private static DostepBd baza;
		public static void SetBaza(DostepBd baza1)
		{
			baza = baza1;
		}

		private static Uprawnienia upr;
		public static void SetUprawnienia(Uprawnienia upr1)
		{
			upr = upr1;
		}

		#region Metody statyczne

		/// <summary>
		/// Pobiera cała listę obiektów xTabKonwWyk do przekazanego obiektu zestawu danych.
		/// </summary>
		public static DataSet DajWszystko(DataSet ds)
		{
			baza.PolDajDS_DA(
			   @"select okresO, syTabKonw, sySlow, nzTabKonw, algKonw, okresODocelowy, sySlowAnal, opis255, operZaloz, dataCzasZaloz, oper, dataCzas from XTabKonwWyk",
			   "XTabKonwWyk", ds);
			// The key (OkresO, SyTabKonw) is set after the fill so rows can be found with
			// Rows.Find. Setting it fails if the loaded rows repeat a key.
			ds.Tables["XTabKonwWyk"].PrimaryKey = new DataColumn[] {
				ds.Tables["XTabKonwWyk"].Columns["OkresO"],
				ds.Tables["XTabKonwWyk"].Columns["SyTabKonw"]};
			return ds;
		}

		/// <summary>
		/// Pobiera obiekt xTabKonwWyk spełniający przekazane warunki.
		/// </summary>
		public static XTabKonwWyk DajObiekt(int? okresO, string syTabKonw)
		{
			// Returns null when no row matches. When several rows match, only the first is used.
			DataTable dt = baza.PolDajDT_DA(
			   @"select okresO, syTabKonw, sySlow, nzTabKonw, algKonw, okresODocelowy, sySlowAnal, opis255, operZaloz, dataCzasZaloz, oper, dataCzas from XTabKonwWyk where OkresO=@0 AND SyTabKonw=@1",
				   okresO == null ? (object)DBNull.Value : (object)okresO, DbType.Int16, okresO == null ? 1 : 2,
				   syTabKonw == null ? (object)DBNull.Value : (object)syTabKonw, DbType.AnsiString, syTabKonw == null ? 1 : syTabKonw.Length);
			XTabKonwWyk x = null;
			if (dt.Rows.Count > 0) x = XTabKonwWyk.DataRow2XTabKonwWyk(dt.Rows[0]);
			return x;
		}

		/// <summary>
		/// Sprawdza czy obiekt spełniający przekazane warunki istnieje w bazie danych.
		/// </summary>
		public static bool CzyIstnieje(int? okresO, string syTabKonw)
		{
			int il = 0;
			il = baza.PolDajInt(
			   @"select count(*) from XTabKonwWyk where OkresO=@0 AND SyTabKonw=@1",
				   okresO == null ? (object)DBNull.Value : (object)okresO, DbType.Int16, okresO == null ? 1 : 2,
				   syTabKonw == null ? (object)DBNull.Value : (object)syTabKonw, DbType.AnsiString, syTabKonw == null ? 1 : syTabKonw.Length);
			return il > 0;
		}

		#endregion Metody statyczne

		#region Metody składowe

		/// <summary>
		/// Dodaje obiekt do tabeli xTabKonwWyk w bazie danych.
		/// </summary>
		public bool Dopisz()
		{
			baza.PolBezW(
			   @"insert into XTabKonwWyk(OkresO, SyTabKonw, SySlow, NzTabKonw, AlgKonw, OkresODocelowy, SySlowAnal, Opis255, OperZaloz, DataCzasZaloz, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, GetDate(), @9, GetDate())",
				   okresO == null ? (object)DBNull.Value : (object)okresO, DbType.Int16, okresO == null ? 1 : 2,
				   syTabKonw == null ? (object)DBNull.Value : (object)syTabKonw, DbType.AnsiString, syTabKonw == null ? 1 : syTabKonw.Length,
				   sySlow == null ? (object)DBNull.Value : (object)sySlow, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length,
				   nzTabKonw == null ? (object)DBNull.Value : (object)nzTabKonw, DbType.AnsiString, nzTabKonw == null ? 1 : nzTabKonw.Length,
				   algKonw == null ? (object)DBNull.Value : (object)algKonw, DbType.StringFixedLength, algKonw == null ? 1 : 1,
				   okresODocelowy == null ? (object)DBNull.Value : (object)okresODocelowy, DbType.Int16, okresODocelowy == null ? 1 : 2,
                   string.IsNullOrEmpty(sySlowAnal) ? (object)DBNull.Value : (object) sySlowAnal, DbType.AnsiString, (string.IsNullOrEmpty(sySlowAnal) ? 1 : sySlowAnal.Length),
				   opis255 == null ? (object)DBNull.Value : (object)opis255, DbType.AnsiString, opis255 == null ? 1 : opis255.Length,
				   upr.Login, DbType.AnsiString, upr.Login.Length,
				   upr.Login, DbType.AnsiString, upr.Login.Length);
			return true;
		}

		/// <summary>
		/// Modyfikuje obiekt w tabeli xTabKonwWyk w bazie danych.
		/// </summary>
		public bool Modyfikuj()
		{
			baza.PolBezW(
			   @"update XTabKonwWyk set OkresO=@0, SyTabKonw=@1, SySlow=@2, NzTabKonw=@3, AlgKonw=@4, OkresODocelowy=@5, SySlowAnal=@6, Opis255=@7, OperZaloz=@8, DataCzasZaloz=@9, Oper=@10, DataCzas=GetDate() where OkresO=@11 and SyTabKonw=@12",
				   okresO == null ? (object)DBNull.Value : (object)okresO, DbType.Int16, okresO == null ? 1 : 2,
				   syTabKonw == null ? (object)DBNull.Value : (object)syTabKonw, DbType.AnsiString, syTabKonw == null ? 1 : syTabKonw.Length,
				   sySlow == null ? (object)DBNull.Value : (object)sySlow, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length,
				   nzTabKonw == null ? (object)DBNull.Value : (object)nzTabKonw, DbType.AnsiString, nzTabKonw == null ? 1 : nzTabKonw.Length,
				   algKonw == null ? (object)DBNull.Value : (object)algKonw, DbType.StringFixedLength, algKonw == null ? 1 : 1,
				   okresODocelowy == null ? (object)DBNull.Value : (object)okresODocelowy, DbType.Int16, okresODocelowy == null ? 1 : 2,
				   sySlowAnal == null ? (object)DBNull.Value : (object)sySlowAnal, DbType.AnsiString, sySlowAnal == null ? 1 : sySlowAnal.Length,
				   opis255 == null ? (object)DBNull.Value : (object)opis255, DbType.AnsiString, opis255 == null ? 1 : opis255.Length,
				   operZaloz == null ? (object)DBNull.Value : (object)operZaloz, DbType.AnsiString, operZaloz == null ? 1 : operZaloz.Length,
				   dataCzasZaloz == null ? (object)DBNull.Value : (object)dataCzasZaloz, DbType.DateTime, dataCzasZaloz == null ? 1 : 4,
				   upr.Login, DbType.AnsiString, upr.Login.Length,
				   okresO == null ? (object)DBNull.Value : (object)okresO, DbType.Int16, okresO == null ? 1 : 2,
				   syTabKonw == null ? (object)DBNull.Value : (object)syTabKonw, DbType.AnsiString, syTabKonw == null ? 1 : syTabKonw.Length);
			return true;
		}

		/// <summary>
		/// Usuwa obiekt z tabeli xTabKonwWyk w bazie danych.
		/// </summary>
		public bool Usun()
		{
			baza.OtworzPolaczenie();
			// The transaction and connection are closed only when this call opened them. When a
			// caller already holds a transaction, the caller decides whether to commit or roll
			// back.
			bool transOtwarta = baza.OtworzTransakcje();
			// Modyfikuj binds upr.Login and GetDate() directly, so these two assignments change
			// only the in-memory object.
			oper = upr.Login;
			dataCzas = new DateTime?(DateTime.Now);
			try
			{
				this.Modyfikuj();

				baza.PolBezW(
				   @"delete from XTabKonwWyk where OkresO=@0 and SyTabKonw=@1 ",
					   okresO == null ? (object)DBNull.Value : (object)okresO, DbType.Int16, okresO == null ? 1 : 2,
					   syTabKonw == null ? (object)DBNull.Value : (object)syTabKonw, DbType.AnsiString, syTabKonw == null ? 1 : syTabKonw.Length);
				if (transOtwarta)
				{
					baza.ZamknijTransakcje(true);
					baza.ZamknijPolaczenie();
				}
			}
			catch (Exception e)
			{
				if (transOtwarta)
				{
					baza.ZamknijTransakcje(false);
					baza.ZamknijPolaczenie();
				}
				throw e;
			}
			return true;
		}

		/// <summary>
		/// Ustawia właściwości obiektu na podstawie DataRow.
		/// </summary>
		public static XTabKonwWyk DataRow2XTabKonwWyk(DataRow dr)
		{
			try
			{
				XTabKonwWyk x = new XTabKonwWyk();
				try { x.okresO = dr.IsNull("OkresO") ? (int?)null : int.Parse(dr["OkresO"].ToString()); } catch { }
				try { x.syTabKonw = dr.IsNull("SyTabKonw") ? (string)null : dr["SyTabKonw"].ToString(); } catch { }
				try { x.sySlow = dr.IsNull("SySlow") ? (string)null : dr["SySlow"].ToString(); } catch { }
				try { x.nzTabKonw = dr.IsNull("NzTabKonw") ? (string)null : dr["NzTabKonw"].ToString(); } catch { }
				try { x.algKonw = dr.IsNull("AlgKonw") ? (char?)null : dr["AlgKonw"].ToString()[0]; } catch { }
				try { x.okresODocelowy = dr.IsNull("OkresODocelowy") ? (int?)null : int.Parse(dr["OkresODocelowy"].ToString()); } catch { }
				try { x.sySlowAnal = dr.IsNull("SySlowAnal") ? (string)null : dr["SySlowAnal"].ToString(); } catch { }
				try { x.opis255 = dr.IsNull("Opis255") ? (string)null : dr["Opis255"].ToString(); } catch { }
				try { x.operZaloz = dr.IsNull("OperZaloz") ? (string)null : dr["OperZaloz"].ToString(); } catch { }
				try { x.dataCzasZaloz = dr.IsNull("DataCzasZaloz") ? (DateTime?)null : DateTime.Parse(dr["DataCzasZaloz"].ToString()); } catch { }
				try { x.oper = dr.IsNull("Oper") ? (string)null : dr["Oper"].ToString(); } catch { }
				try { x.dataCzas = dr.IsNull("DataCzas") ? (DateTime?)null : DateTime.Parse(dr["DataCzas"].ToString()); } catch { }
				return x;
			}
			catch { return null; }
		}

		/// <summary>
		/// Metoda szuka znajduje obiekt www tablicy.
		/// </summary>
		/// <param name="x"><see cref="XTabKonwWyk"/>Obiekt szukany.</param>
		/// <param name="dt"><see cref="DataTable"/>Tablica w której znajduje się obiekt</param>		
		/// <returns>Numer pozycji tablicy, na której znajduje się obiekt. -1 jeżeli nie znaleziony. </returns>
		public static int SzukajPozWDT(XTabKonwWyk x, DataTable dt)
		{
			if (x != null)
			{
				int poz = 0;
				while (poz < dt.Rows.Count && (dt.Rows[poz]["OkresO"].ToString() != x.okresO.ToString()
					|| dt.Rows[poz]["SyTabKonw"].ToString() != x.syTabKonw)) poz++;
				return poz == dt.Rows.Count ? -1 : poz;
			}
			else return -1;
		}

		/// <summary>
		/// Szuka obiektu w tablicy na podstawie zadanej wartości pola.
		/// </summary>
		/// <param name="nazwaKolumny">Nazwa kolumny na podstawie której szukamy.</param>
		/// <param name="wartKolumny">Wartość dla pola po którym następuje szukanie obiektów.</param>
		/// <param name="dt">Zestaw danych.</param>
		public static XTabKonwWyk SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
		{
			try
			{
				int poz = 0;
				while (poz < dt.Rows.Count && dt.Rows[poz][nazwaKolumny].ToString() != wartKolumny) poz++;
				if (poz == dt.Rows.Count) return null;
				return XTabKonwWyk.DataRow2XTabKonwWyk(dt.Rows[poz]); ;
			}
			catch { return null; }
		}

		#endregion Metody składowe

		#region interface IKlasaDziedzinowa

		public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return null; }
		public bool I_SprawdzPoprawnosc(string klucz) { return false; }
		public string I_PobierzOpis(string klucz) { return ""; }
		public string I_DajKlucz() { return ""; }

		#endregion interface IKlasaDziedzinowa

		#region New methods

		/// <summary>
		/// Pobiera cała listę obiektów xTabKonwWyk do przekazanego obiektu zestawu danych.
		/// </summary>
		public static DataSet DajWszystkoOkresO(DataSet ds, int okresO)
		{
			baza.PolDajDS_DA(
			   @"select okresO, syTabKonw, sySlow, nzTabKonw, algKonw, okresODocelowy, sySlowAnal, opis255, operZaloz, dataCzasZaloz, oper, dataCzas from XTabKonwWyk where OkresO=@0",
			   "XTabKonwWyk", ds, okresO, DbType.Int32, 4);
			ds.Tables["XTabKonwWyk"].PrimaryKey = new DataColumn[] {
				ds.Tables["XTabKonwWyk"].Columns["OkresO"],
				ds.Tables["XTabKonwWyk"].Columns["SyTabKonw"]};
			return ds;
		}

		/// <summary>
		/// XNagObEw is joined twice. The inner join on x drops tables whose base dictionary has no
		/// header row, and the left join on x2 keeps tables without an analytic dictionary.
		/// RodzKonw is a display text built from AlgKonw: 'A' for analytics, 'K' for accounts,
		/// empty for anything else. The period is the current company period.
		/// </summary>
		public static DataSet DajWszystkoFrmTabKonwObKonto(DataSet ds)
		{
			baza.PolDajDS_DA(
			   @"select 
t.okresO, 
t.syTabKonw, 
t.sySlow, 
x.NzSlow,
CASE(t.AlgKonw)
    WHEN 'A' THEN 'Słownik '+t.SySlow+' - analityka '+t.SySlowAnal+' '+ISNULL(x2.NzSlow,'')
	WHEN 'K' THEN 'Słownik '+t.SySlow+' - konta'
	ELSE ''
END as RodzKonw, 
t.okresODocelowy,
t.nzTabKonw, 
t.algKonw, 
t.sySlowAnal, 
t.opis255, 
t.operZaloz, 
t.dataCzasZaloz, 
t.oper, 
t.dataCzas 
from XTabKonwWyk t LEFT OUTER JOIN XNagObEw x2 ON t.SySlowAnal=x2.SySlow, XNagObEw x where t.OkresO=@0 and t.SySlow=x.SySlow",
			   "XTabKonwWyk", ds, CntrlXOkresy.okresFirmy.okresO, DbType.Int16, 2);
			ds.Tables["XTabKonwWyk"].PrimaryKey = new DataColumn[] {
				ds.Tables["XTabKonwWyk"].Columns["OkresO"],
				ds.Tables["XTabKonwWyk"].Columns["SyTabKonw"]};
			return ds;
		}


		/// <summary>
		/// Metoda DajNumerKolejny zwraca kolejny numer dodawanego słownika tabeli konwersji - istotne dla tabeli konwersji analityki - sprawdza tydzież ile istnieje już tabel konwersji  i stosowny numer kolejny jest wyliczany
		/// </summary>
		/// <param name="sySlow">słownik podstawowy dla tabeli konwersji</param>
		/// <param name="algKonw">A kont konwersji dla artykułów, K - konta</param>
		/// <returns>wyliczony numer kolejny danego rodzaju tabeli konwersji</returns>
		public static int DajNumerKolejny(string sySlow, char algKonw)
		{
			try
			{	// zwracana jest liczba tabel konwersji danego typu dla danego słownika podstawowego w danym roku zwiększona o jeden
				return (baza.PolDajInt("Select COUNT(*) from XTabKonwWyk where OkresO=@0 and AlgKonw=@1 and SySlow=@2", CntrlXOkresy.okresFirmy.okresO, DbType.Int16, 2, algKonw, DbType.StringFixedLength, 1, sySlow, DbType.String, sySlow.Length) + 1);
			}
			catch { throw; }
		}

		public static DataSet DajWszystkoOkresO(DataSet ds)
		{
			baza.PolDajDS_DA(
			   @"select okresO, syTabKonw, sySlow, nzTabKonw, algKonw, okresODocelowy, sySlowAnal, opis255, operZaloz, dataCzasZaloz, oper, dataCzas from XTabKonwWyk where OkresO=@0",
			   "XTabKonwWyk", ds, CntrlXOkresy.okresFirmy.okresO, DbType.Int16, 2);
			ds.Tables["XTabKonwWyk"].PrimaryKey = new DataColumn[] {
				ds.Tables["XTabKonwWyk"].Columns["OkresO"],
				ds.Tables["XTabKonwWyk"].Columns["SyTabKonw"]};
			return ds;
		}

		/// <summary>
		/// Uses the current company period as the year.
		/// </summary>
		public static DataSet DajWszystkoOkresOAlgKonw(char algKonw, DataSet ds)
		{
			return (XTabKonwWyk.DajWszystkoOkresOAlgKonw(algKonw, CntrlXOkresy.okresFirmy.okresO, ds));
		}
		public static DataSet DajWszystkoOkresOAlgKonw(char algKonw, int okresO, DataSet ds)
		{
			baza.PolDajDS_DA(
			   @"select okresO, syTabKonw, sySlow, nzTabKonw, algKonw, okresODocelowy, sySlowAnal, opis255, operZaloz, dataCzasZaloz, oper, dataCzas from XTabKonwWyk where OkresO=@0 AND AlgKonw = @1",
			   "XTabKonwWyk", ds, okresO, DbType.Int16, 2, algKonw, DbType.AnsiStringFixedLength, 1);
			ds.Tables["XTabKonwWyk"].PrimaryKey = new DataColumn[] {
				ds.Tables["XTabKonwWyk"].Columns["OkresO"],
				ds.Tables["XTabKonwWyk"].Columns["SyTabKonw"]};
			return ds;
		}

		/// <summary>
		/// Przeszukuje tabelę XTabKonwWyk i dostarcza wszystkie tablice konwersji które dotyczą
		/// danego słownika podstawowego lub analitycznego w podanym okresie obrachunkowym.
		/// </summary>
		/// <param name="okresO">Rok obrachunkowy</param>
		/// <param name="sySlow">Skrót słownika podstawowego</param>
		/// <param name="sySlowAnal">Skrót analityki</param>
		/// <returns>Dostarczona lista par kod - opis. Kod to Skrót wyrażenia tabeli konwersji słownika 
		/// (np. SKonBil),a opis to Nazwa wyrażenia tabeli konwersji słownika</returns>
		public static KodOpis[] DajTabliceKonwersjiDlaSlownikow(int okresO, string sySlow, string sySlowAnal)
		{
			string sql = "SELECT\tSyTabKonw, NzTabKonw\r\nFROM\tXTabKonwWyk\r\nWHERE\tOkresO = @0\r\n\tAND\tSySlow = @1\r\n    AND (SySlowAnal = @2 OR (@2 IS NULL AND SySlowAnal IS NULL))";
			List<KodOpis> listKO = new List<KodOpis>();
			using (IDataReader dr = baza.PolDajDataReader(sql, okresO, DbType.Int16, 2,
				sySlow, DbType.AnsiString, sySlow.Length, sySlowAnal == null ? (object)DBNull.Value : (object)sySlowAnal, DbType.AnsiString, sySlowAnal == null ? 1 : sySlowAnal.Length))
				while (dr.Read())
				{
					// GetString throws on a NULL NzTabKonw, so each returned table needs a name.
					listKO.Add(new KodOpis(dr.GetString(0), dr.GetString(1)));
				}
			return listKO.ToArray();
		}

		#endregion New methods

		#endregion Metody
	}

	/// <summary>
	/// Klasa KLAXTabKursowBanki
	/// </summary>
	[InfraExecutable("Infra", "Wykaz tabele kursów - banki")]
	public class CntrlXTabKursowBanki
	{
		private Uprawnienia upr = null;
		/// <summary>
		/// Zero means no table kind is chosen, so GetData loads all bank rate tables.
		/// </summary>
		private char rodzTab = '\x0';
		public CntrlXTabKursowBanki(Uprawnienia upr)
		{
			this.upr = upr;
		}

		public static CntrlXTabKursowBanki DajUchwyt(Uprawnienia upr)
		{
			return (new CntrlXTabKursowBanki(upr));
		}

		/// <summary>
		/// Pokazuje formę celem połączenia tabelki.
		/// </summary>
		[InfraExecutable("Infra", "Wykaz tabele kursów - banki")]
		[InfraPerm("XX", "SLOW", "TABKURSOWBANKI")]
		public void PokazSlownik()
		{
			PokazSlownik(true, null);
		}

		/// <summary>
		/// The permission is checked here as well, so the overload that takes arguments also
		/// refuses users without the right.
		/// </summary>
		public void PokazSlownik(bool modal, IWin32Window oknoRodzica)
		{
			if (!upr.CzyUprawniony("XX", "SLOW", "TABKURSOWBANKI"))
			{
				OknaDialogowe.BrakUprawnieniaDoFunkcji();
				return;
			}
			else
			{
				FrmXTabKursowBanki frmEdit = new FrmXTabKursowBanki(upr, this);
				if (modal)
					frmEdit.ShowDialog(oknoRodzica);
				else
					frmEdit.Show(oknoRodzica);
			}
		}

		public XTabKursowBanki Szukaj(IWin32Window oknoRodzica)
		{
			if (!upr.CzyUprawniony("XX", "SLOW", "TABKURSOWBANKI"))
			{
				OknaDialogowe.BrakUprawnieniaDoFunkcji();
				return null;
			}
			else
			{
				FrmXTabKursowBanki frmEdit = new FrmXTabKursowBanki(upr, this);
				return frmEdit.Szukaj(oknoRodzica);
			}
		}
		public XTabKursowBanki Szukaj(char rodzTab, IWin32Window oknoRodzica)
		{
			if (!upr.CzyUprawniony("XX", "SLOW", "TABKURSOWBANKI"))
			{
				OknaDialogowe.BrakUprawnieniaDoFunkcji();
				return null;
			}
			else
			{
				// The chosen kind stays on this instance and limits every later GetData call, not
				// just this search.
				this.rodzTab = rodzTab;
				FrmXTabKursowBanki frmEdit = new FrmXTabKursowBanki(upr, this);
				return frmEdit.Szukaj(oknoRodzica);
			}
		}
		/// <summary>
		/// These internal members open the add, edit and access-code forms without checking
		/// permission themselves.
		/// </summary>
		internal XTabKursowBanki Dodaj(IWin32Window oknoRodzica)
		{
			FrmXTabKursowBankiDM frmDM = new FrmXTabKursowBankiDM(upr, this);
			return frmDM.Dodaj(oknoRodzica);
		}

		internal XTabKursowBanki Modyfikuj(XTabKursowBanki ent, IWin32Window oknoRodzica)
		{
			FrmXTabKursowBankiDM frmDM = new FrmXTabKursowBankiDM(upr, this);
			return frmDM.Modyfikuj(ent, oknoRodzica);
		}
		internal XTabKursowBanki ModyfikujKod(XTabKursowBanki ent, IWin32Window oknoRodzica)
		{
			FrmXTabKursowBankiKodDostepu frmKD =
				new FrmXTabKursowBankiKodDostepu(ent, this, upr);
			return frmKD.UstawKodDostepu(oknoRodzica);
		}

		internal void DodajInt(XTabKursowBanki ent)
		{
			ent.Dopisz();
		}
		internal void ModyfikujInt(XTabKursowBanki ent)
		{
			ent.Modyfikuj();
		}
		internal void Usun(XTabKursowBanki ent)
		{
			ent.Usun();
		}

		internal DSXTabKursowBanki GetData(DSXTabKursowBanki ds)
		{
			// Clearing the table first keeps rows from an earlier load from mixing with the new
			// ones.
			ds.XTabKursowBanki.Clear();
			if (rodzTab == 0)
				XTabKursowBanki.DajWszystkoFrmXTabKursowBanki(ds);
			else
				XTabKursowBanki.DajWszystkoFrmXTabKursowBankiRodzTab(ds, rodzTab);
			return ds;
		}
	}
}
