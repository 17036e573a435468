/*
 * Maps rows of the XKPRozdKoGrupyOblicz table, keyed by RejestrLp, LpGrupy and KluczKosztow, to
 * objects and back, running its queries through the shared static baza. SetBaza and SetUprawnienia
 * must be called before any query or write, because every write stamps Oper with upr.Login and
 * DataCzas with the server's GetDate(). Reads go through DajObiekt or DajWszystko, and
 * DataRow2XKPRozdKoGrupyOblicz turns a row into an object. Usun wraps an update and a delete in
 * one transaction. The static helpers at the end count, shift and compute the next
 * KolejnoscObliczania inside one RejestrLp and LpGrupy group.
 */
using System;
using System.Data;
using Infra.Bazy;
using Infra.Standardy;
using Infra.Bezpieczenstwo;
using Wydruki;

namespace Infra.XInfra{
	[Infra.Formy.InitDb]
	[Infra.Formy.InitUpr()]
	public class XKPRozdKoGrupyOblicz : IKlasaDziedzinowa
	{
		static DostepBd baza;
		/// <summary>
		/// Only Login is read from it, as the value that Dopisz, Modyfikuj and Usun write to Oper.
		/// </summary>
		static Uprawnienia upr;

		public static void SetBaza(DostepBd baza1)
		{
			baza = baza1;
		}

		public static void SetUprawnienia(Uprawnienia upr1)
		{
			XKPRozdKoGrupyOblicz.upr = upr1;
		}

		/* Pola z bazy */
		public System.Nullable<char> rejestrLp = new char();
		/// <summary>
		/// These defaults are non-null zero values ('\0', 0, empty string, DateTime.MinValue), and
		/// DataRow2XKPRozdKoGrupyOblicz leaves a field at its default when it cannot convert that
		/// column.
		/// </summary>
		public System.Nullable<int> lpGrupy = new int();
		public string kluczKosztow = "";
		public System.Nullable<int> kolejnoscObliczania = new int();
		public string oper = "";
		public System.Nullable<System.DateTime> dataCzas = new System.DateTime();

		public XKPRozdKoGrupyOblicz(System.Nullable<char> rejestrLp, System.Nullable<int> lpGrupy, string kluczKosztow, System.Nullable<int> kolejnoscObliczania, string oper, System.Nullable<System.DateTime> dataCzas)
		{
			this.rejestrLp = rejestrLp;
			this.lpGrupy = lpGrupy;
			this.kluczKosztow = kluczKosztow;
			this.kolejnoscObliczania = kolejnoscObliczania;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}
		
		public XKPRozdKoGrupyOblicz()
		{
		}

		/// <summary>
		/// Fills ds with the whole table under the name XKPRozdKoGrupyOblicz and returns the same
		/// DataSet, so a caller can pass in an existing one.
		/// </summary>
		public static DataSet DajWszystko(DataSet ds)
		{
			baza.PolDajDS_DA("select " +
				"rejestrLp, " +
				"lpGrupy, " +
				"kluczKosztow, " +
				"kolejnoscObliczania, " +
				"oper, " +
				"dataCzas " +
				"from XKPRozdKoGrupyOblicz", 
				"XKPRozdKoGrupyOblicz", 
				ds);

			// The three-column key lets Rows.Find locate a row by its full key. The names here
			// differ in case from the select list, which still works because DataColumnCollection
			// falls back to a case-insensitive match.
			ds.Tables["XKPRozdKoGrupyOblicz"].PrimaryKey = new DataColumn[] {
				ds.Tables["XKPRozdKoGrupyOblicz"].Columns["RejestrLp"]
,				ds.Tables["XKPRozdKoGrupyOblicz"].Columns["LpGrupy"]
,				ds.Tables["XKPRozdKoGrupyOblicz"].Columns["KluczKosztow"]
};

			return ds;
		}	

		/* 
		 * Zwraca pojedynczy obiekt na podstawie wartosci pola PrimaryKey
		 */
		public static XKPRozdKoGrupyOblicz DajObiekt(System.Nullable<char> rejestrLp, System.Nullable<int> lpGrupy, string kluczKosztow)
		{
			DataTable temp; 

			// Each parameter is a triple of value, DbType and size: a char goes as a fixed-length
			// string of size 1, an int as Int16 of size 2, and a string with its own length. A
			// null goes as DBNull with size 1.
			temp = baza.PolDajDT_DA("select rejestrLp, lpGrupy, kluczKosztow, kolejnoscObliczania, oper, dataCzas from XKPRozdKoGrupyOblicz " +
				"where RejestrLp=@0 AND LpGrupy=@1 AND KluczKosztow=@2"
				,rejestrLp==null?DBNull.Value:(object)rejestrLp, DbType.StringFixedLength, rejestrLp==null?1:1
				,lpGrupy==null?DBNull.Value:(object)lpGrupy, DbType.Int16, lpGrupy==null?1:2				
				,kluczKosztow==null?DBNull.Value:(object)kluczKosztow, DbType.AnsiString, kluczKosztow==null?1:kluczKosztow.Length
				);
			// Returns null when no row matches; otherwise only the first row is mapped.
			XKPRozdKoGrupyOblicz rec=null;
			if (temp.Rows.Count > 0) 
				rec=DataRow2XKPRozdKoGrupyOblicz(temp.Rows[0]);
			return rec;
		}	


		/* 
		 * Czy istnieje rekord o danym PrimaryKey
		 */
		public static bool CzyIstnieje(System.Nullable<char> rejestrLp, System.Nullable<int> lpGrupy, string kluczKosztow)
		{
			int ile = 0;
			ile = baza.PolDajInt("select count(*) from XKPRozdKoGrupyOblicz " +
				"where RejestrLp=@0 AND LpGrupy=@1 AND KluczKosztow=@2"
				,rejestrLp==null?DBNull.Value:(object)rejestrLp, DbType.StringFixedLength, rejestrLp==null?1:1
				,lpGrupy==null?DBNull.Value:(object)lpGrupy, DbType.Int16, lpGrupy==null?1:2				
				,kluczKosztow==null?DBNull.Value:(object)kluczKosztow, DbType.AnsiString, kluczKosztow==null?1:kluczKosztow.Length
				);
			return ile > 0;
		}	

		/*
		 * Zapisuje zmiany w obiekcie w bazie danych 
		 */
		public bool Dopisz()
		{
			// The object's oper and dataCzas fields are not used. Oper takes upr.Login and
			// DataCzas the server clock, and true is returned once PolBezW completes.
			baza.PolBezW("insert into XKPRozdKoGrupyOblicz(RejestrLp, LpGrupy, KluczKosztow, KolejnoscObliczania, Oper, DataCzas) values (" +
				"@0, " +
				"@1, " +
				"@2, " +
				"@3, " +
				"@4, " +
				" GetDate() " +
				")"
				,rejestrLp==null?DBNull.Value:(object)rejestrLp, DbType.StringFixedLength, rejestrLp==null?1:1
				,lpGrupy==null?DBNull.Value:(object)lpGrupy, DbType.Int16, lpGrupy==null?1:2
				,kluczKosztow==null?DBNull.Value:(object)kluczKosztow, DbType.AnsiString, kluczKosztow==null?1:kluczKosztow.Length
				,kolejnoscObliczania==null?DBNull.Value:(object)kolejnoscObliczania, DbType.Int16, kolejnoscObliczania==null?1:2
				,upr.Login, DbType.AnsiString, upr.Login.Length
				);
			return true;
		}
		
		/*
		 * Zapisuje zmiany w obiekcie w bazie danych 
		 */
		public bool Modyfikuj()
		{
			// The key columns are set and matched from the same fields, so this cannot move a row
			// to a new key. In effect only KolejnoscObliczania, Oper and DataCzas change.
			baza.PolBezW("update XKPRozdKoGrupyOblicz set " +
				"RejestrLp=@0, " +
				"LpGrupy=@1, " +
				"KluczKosztow=@2, " +
				"KolejnoscObliczania=@3, " +
				"Oper=@4, " +
				"DataCzas=GetDate() " +
				"where RejestrLp=@5 and LpGrupy=@6 and KluczKosztow=@7"
				,rejestrLp==null?DBNull.Value:(object)rejestrLp, DbType.StringFixedLength, rejestrLp==null?1:1
				,lpGrupy==null?DBNull.Value:(object)lpGrupy, DbType.Int16, lpGrupy==null?1:2
				,kluczKosztow==null?DBNull.Value:(object)kluczKosztow, DbType.AnsiString, kluczKosztow==null?1:kluczKosztow.Length
				,kolejnoscObliczania==null?DBNull.Value:(object)kolejnoscObliczania, DbType.Int16, kolejnoscObliczania==null?1:2
				,upr.Login, DbType.AnsiString, upr.Login.Length
				,rejestrLp==null?DBNull.Value:(object)rejestrLp, DbType.StringFixedLength, rejestrLp==null?1:1
				,lpGrupy==null?DBNull.Value:(object)lpGrupy, DbType.Int16, lpGrupy==null?1:2				
				,kluczKosztow==null?DBNull.Value:(object)kluczKosztow, DbType.AnsiString, kluczKosztow==null?1:kluczKosztow.Length
				
				);
			return true;
		}

		/*
		 * Usuwa rekord w bazie danych odpowiadajacy temu obiektowi
		 * UWAGA! Sprawdzic wczesniej, czy nie sa uzywane obiekty zalezne!
		 */
		public bool Usun()
		{
			// Opens its own connection and transaction so that the stamping update and the delete
			// are committed or rolled back together.
			baza.OtworzPolaczenie();
			bool tranOpen = baza.OtworzTransakcje();
			
			oper=upr.Login;
			dataCzas=DateTime.Now;
			try 
			{   
				// The row is first updated so that its Oper and DataCzas name this user and time
				// just before removal, inside the same transaction.
				Modyfikuj();
				baza.PolBezW("delete from XKPRozdKoGrupyOblicz " +
					"where RejestrLp=@0 and LpGrupy=@1 and KluczKosztow=@2 "
					,rejestrLp==null?DBNull.Value:(object)rejestrLp, DbType.StringFixedLength, rejestrLp==null?1:1
					,lpGrupy==null?DBNull.Value:(object)lpGrupy, DbType.Int16, lpGrupy==null?1:2
					,kluczKosztow==null?DBNull.Value:(object)kluczKosztow, DbType.AnsiString, kluczKosztow==null?1:kluczKosztow.Length
					);
				// Commit and close happen only when OtworzTransakcje returned true; otherwise this
				// method leaves both open.
				if(tranOpen)
				{
					baza.ZamknijTransakcje(true);
					baza.ZamknijPolaczenie();
				}                   
			}
			catch ( System.Exception ex )
			{
				// Rolls back under the same condition, then rethrows to the caller.
				if(tranOpen)
				{
					baza.ZamknijTransakcje(false);
					baza.ZamknijPolaczenie();
				}
				throw ex;
			}
			return true;
		}

		/*
		 * Zwraca obiekt z wiersza danych
		 */
		public static XKPRozdKoGrupyOblicz DataRow2XKPRozdKoGrupyOblicz(DataRow dr)
		{
			try{
				XKPRozdKoGrupyOblicz obj =new XKPRozdKoGrupyOblicz();
				// Each column is converted in its own try block, so a failure affects only that
				// field. For example, an empty RejestrLp text makes ToString()[0] throw, so
				// rejestrLp stays '\0' while the other fields are still filled.
				try{obj.rejestrLp=dr.IsNull("RejestrLp")?(char?)null:dr["RejestrLp"].ToString()[0];}catch{}
				try{obj.lpGrupy=dr.IsNull("LpGrupy")?(int?)null:int.Parse(dr["LpGrupy"].ToString());}catch{}
				try{obj.kluczKosztow=dr.IsNull("KluczKosztow")?null:dr["KluczKosztow"].ToString();}catch{}
				try{obj.kolejnoscObliczania=dr.IsNull("KolejnoscObliczania")?(int?)null:int.Parse(dr["KolejnoscObliczania"].ToString());}catch{}
				try{obj.oper=dr.IsNull("Oper")?null:dr["Oper"].ToString();}catch{}
				try{obj.dataCzas=dr.IsNull("DataCzas")?(System.DateTime?)null:System.DateTime.Parse(dr["DataCzas"].ToString());}catch{}
				return obj;
			}catch{return null;}
		}


		/*
		 * Zwraca index w DataTable na podstawie wartosci obiektu
		 * Porownywanie odbywa sie tylko na podstawie PrimaryKey
		 */
		public static int SzukajPozWDT(XKPRozdKoGrupyOblicz x, DataTable dt)
		{
			if (x == null) 
				return -1;

            int i = 0;
            // Does a linear scan comparing the key as text, so rejestrLp 'A' and lpGrupy 3 compare
            // as "A" and "3". A null nullable gives "", which matches a DBNull cell because its
            // ToString() is also empty.
            while (
                i < dt.Rows.Count && 
                ! (
                dt.Rows[i]["RejestrLp"].ToString()==x.rejestrLp.ToString()
 && dt.Rows[i]["LpGrupy"].ToString()==x.lpGrupy.ToString() 
 && dt.Rows[i]["KluczKosztow"].ToString()==x.kluczKosztow.ToString()
				)) 
			{ i++; }
			
			// Running past the last row means no match, reported as -1, the same as for a null x.
			if (i == dt.Rows.Count ) 
				i = -1;

			return i;
		}


		/*
		 * Zwraca index w DataTable na podstawie wartosci wybranej kolumny
		 */
        public static XKPRozdKoGrupyOblicz SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
		{
            try
            {
                int i = 0;
                // Returns the first row whose column text equals wartKolumny exactly, mapped to an
                // object rather than an index. A missing column throws inside the try and also
                // yields null.
                while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                { i++; }

                if (i == dt.Rows.Count)
                    return null;

                return DataRow2XKPRozdKoGrupyOblicz(dt.Rows[i]);
            }
            catch
            {
                return null;
            }
		}

		
		/* Implementacja IKlasaDziedzinowa */
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
		{
			return null;
		}
		
		public bool I_SprawdzPoprawnosc(string klucz)
		{
			return false;
		}
		
		public string I_PobierzOpis(string klucz)
		{
			return "";
		}
		
		public string I_DajKlucz()
		{
			return "";
		}

		public static bool CzyKolejnoscZajeta(System.Nullable<char> rejestrLp, System.Nullable<int> lpGrupy, int kolejnosc)
		{
			return baza.PolDajInt(
				"select count(*) from XKPRozdKoGrupyOblicz " +
				"where RejestrLp=@0 AND LpGrupy=@1 AND kolejnoscObliczania=@2"
				,rejestrLp==null?DBNull.Value:(object)rejestrLp, DbType.StringFixedLength, rejestrLp==null?1:1
				,lpGrupy==null?DBNull.Value:(object)lpGrupy, DbType.Int16, lpGrupy==null?1:2
				,kolejnosc, DbType.Int32, 4
				)>0;
		}
		/// <summary>
		/// Adds 1 only to rows whose order equals kolejnosc and does not cascade: orders 1, 2, 3
		/// with kolejnosc 2 become 1, 3, 3.
		/// </summary>
		public static void Przenumeruj(System.Nullable<char> rejestrLp, System.Nullable<int> lpGrupy, int kolejnosc)
		{
			baza.PolBezW(
				"update XKPRozdKoGrupyOblicz set kolejnoscObliczania=kolejnoscObliczania+1 " +
				"where RejestrLp=@0 AND LpGrupy=@1 AND kolejnoscObliczania=@2"
				,rejestrLp==null?DBNull.Value:(object)rejestrLp, DbType.StringFixedLength, rejestrLp==null?1:1
				,lpGrupy==null?DBNull.Value:(object)lpGrupy, DbType.Int16, lpGrupy==null?1:2
				,kolejnosc, DbType.Int32, 4
				);
		}

		
		public static bool CzySaKosztyWGrupie(System.Nullable<char> rejestrLp, System.Nullable<int> lpGrupy)
		{
			return baza.PolDajInt(
				"select count(*) from XKPRozdKoGrupyOblicz " +
				"where RejestrLp=@0 AND LpGrupy=@1"
				,rejestrLp==null?DBNull.Value:(object)rejestrLp, DbType.StringFixedLength, rejestrLp==null?1:1
				,lpGrupy==null?DBNull.Value:(object)lpGrupy, DbType.Int16, lpGrupy==null?1:2
				)>0;
		}

	
		public static int DajNastKolejnoscObliczania(System.Nullable<char> rejestrLp, System.Nullable<int> lpGrupy)
		{
			try
			{
				// The group's highest order plus one, so orders 1 and 4 give 5. If the query or
				// its conversion throws, 1 is returned.
				return baza.PolDajInt(
					"select MAX(KolejnoscObliczania) from XKPRozdKoGrupyOblicz " +
					"where RejestrLp=@0 AND LpGrupy=@1"
					,rejestrLp==null?DBNull.Value:(object)rejestrLp, DbType.StringFixedLength, rejestrLp==null?1:1
					,lpGrupy==null?DBNull.Value:(object)lpGrupy, DbType.Int16, lpGrupy==null?1:2
					)+1;   
			 }
			 catch
			 { return 1; }
		}
	}
}
