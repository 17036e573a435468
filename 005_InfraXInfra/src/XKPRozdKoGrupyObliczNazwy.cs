/*
 * Maps rows of XKPRozdKoGrupyObliczNazwy, keyed by RejestrLp and LpGrupy and carrying
 * NazwaGrupyOblicz, to objects and back. It uses a static baza and upr that SetBaza and
 * SetUprawnienia must set before use. Reading, mapping, inserting, updating and deleting follow
 * the same pattern as XKPRozdKoGrupyOblicz, but with a two-column key. DajNastLpGrupy computes the
 * next group number in a register. DajGrupyIKoszty_KPFK_Obiekty_Dekretacji merges these names with
 * the cost rows of XKPRozdKoGrupyOblicz into one ordered table.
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
	public class XKPRozdKoGrupyObliczNazwy : IKlasaDziedzinowa
	{
		static DostepBd baza;
		/// <summary>
		/// Only Login is read, as the value written to Oper on insert, update and delete.
		/// </summary>
		static Uprawnienia upr;

		public static void SetBaza(DostepBd baza1)
		{
			baza = baza1;
		}

		public static void SetUprawnienia(Uprawnienia upr1)
		{
			XKPRozdKoGrupyObliczNazwy.upr = upr1;
		}

		/* Pola z bazy */
		public System.Nullable<char> rejestrLp = new char();
		/// <summary>
		/// These non-null defaults stay in a field whenever DataRow2XKPRozdKoGrupyObliczNazwy fails
		/// to convert its column.
		/// </summary>
		public System.Nullable<int> lpGrupy = new int();
		public string nazwaGrupyOblicz = "";
		public string oper = "";
		public System.Nullable<System.DateTime> dataCzas = new System.DateTime();

		public XKPRozdKoGrupyObliczNazwy(System.Nullable<char> rejestrLp, System.Nullable<int> lpGrupy, string nazwaGrupyOblicz, string oper, System.Nullable<System.DateTime> dataCzas)
		{
			this.rejestrLp = rejestrLp;
			this.lpGrupy = lpGrupy;
			this.nazwaGrupyOblicz = nazwaGrupyOblicz;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}
		
		public XKPRozdKoGrupyObliczNazwy()
		{
		}

		public static DataSet DajWszystko(DataSet ds)
		{
			baza.PolDajDS_DA("select " +
				"rejestrLp, " +
				"lpGrupy, " +
				"nazwaGrupyOblicz, " +
				"oper, " +
				"dataCzas " +
				"from XKPRozdKoGrupyObliczNazwy", 
				"XKPRozdKoGrupyObliczNazwy", 
				ds);

			// The two-column key lets Rows.Find locate a group row; the case-insensitive column
			// lookup matches the lower-case select names.
			ds.Tables["XKPRozdKoGrupyObliczNazwy"].PrimaryKey = new DataColumn[] {
				ds.Tables["XKPRozdKoGrupyObliczNazwy"].Columns["RejestrLp"]
,				ds.Tables["XKPRozdKoGrupyObliczNazwy"].Columns["LpGrupy"]
};

			return ds;
		}	

		/* 
		 * Zwraca pojedynczy obiekt na podstawie wartosci pola PrimaryKey
		 */
		public static XKPRozdKoGrupyObliczNazwy DajObiekt(System.Nullable<char> rejestrLp, System.Nullable<int> lpGrupy)
		{
			DataTable temp; 

			// Parameters are value, DbType and size triples: a char as a fixed string of size 1,
			// an int as Int16 of size 2, and a null as DBNull with size 1.
			temp = baza.PolDajDT_DA("select rejestrLp, lpGrupy, nazwaGrupyOblicz, oper, dataCzas from XKPRozdKoGrupyObliczNazwy " +
				"where RejestrLp=@0 AND LpGrupy=@1"
				,rejestrLp==null?DBNull.Value:(object)rejestrLp, DbType.StringFixedLength, rejestrLp==null?1:1
				,lpGrupy==null?DBNull.Value:(object)lpGrupy, DbType.Int16, lpGrupy==null?1:2				
				);
			XKPRozdKoGrupyObliczNazwy rec=null;
			if (temp.Rows.Count > 0) 
				rec=DataRow2XKPRozdKoGrupyObliczNazwy(temp.Rows[0]);
			return rec;
		}	


		/* 
		 * Czy istnieje rekord o danym PrimaryKey
		 */
		public static bool CzyIstnieje(System.Nullable<char> rejestrLp, System.Nullable<int> lpGrupy)
		{
			int ile = 0;
			ile = baza.PolDajInt("select count(*) from XKPRozdKoGrupyObliczNazwy " +
				"where RejestrLp=@0 AND LpGrupy=@1"
				,rejestrLp==null?DBNull.Value:(object)rejestrLp, DbType.StringFixedLength, rejestrLp==null?1:1
				,lpGrupy==null?DBNull.Value:(object)lpGrupy, DbType.Int16, lpGrupy==null?1:2				
				);
			return ile > 0;
		}	

		/*
		 * Zapisuje zmiany w obiekcie w bazie danych 
		 */
		public bool Dopisz()
		{
			// Oper comes from upr.Login and DataCzas from GetDate(), not from the object's own
			// fields.
			baza.PolBezW("insert into XKPRozdKoGrupyObliczNazwy(RejestrLp, LpGrupy, NazwaGrupyOblicz, Oper, DataCzas) values (" +
				"@0, " +
				"@1, " +
				"@2, " +
				"@3, " +
				" GetDate() " +
				")"
				,rejestrLp==null?DBNull.Value:(object)rejestrLp, DbType.StringFixedLength, rejestrLp==null?1:1
				,lpGrupy==null?DBNull.Value:(object)lpGrupy, DbType.Int16, lpGrupy==null?1:2
				,nazwaGrupyOblicz==null?DBNull.Value:(object)nazwaGrupyOblicz, DbType.AnsiString, nazwaGrupyOblicz==null?1:nazwaGrupyOblicz.Length
				,upr.Login, DbType.AnsiString, upr.Login.Length
				);
			return true;
		}
		
		/*
		 * Zapisuje zmiany w obiekcie w bazie danych 
		 */
		public bool Modyfikuj()
		{
			// The key is both set and matched from the same fields, so only NazwaGrupyOblicz, Oper
			// and DataCzas take new values.
			baza.PolBezW("update XKPRozdKoGrupyObliczNazwy set " +
				"RejestrLp=@0, " +
				"LpGrupy=@1, " +
				"NazwaGrupyOblicz=@2, " +
				"Oper=@3, " +
				"DataCzas=GetDate() " +
				"where RejestrLp=@4 and LpGrupy=@5"
				,rejestrLp==null?DBNull.Value:(object)rejestrLp, DbType.StringFixedLength, rejestrLp==null?1:1
				,lpGrupy==null?DBNull.Value:(object)lpGrupy, DbType.Int16, lpGrupy==null?1:2
				,nazwaGrupyOblicz==null?DBNull.Value:(object)nazwaGrupyOblicz, DbType.AnsiString, nazwaGrupyOblicz==null?1:nazwaGrupyOblicz.Length
				,upr.Login, DbType.AnsiString, upr.Login.Length
				,rejestrLp==null?DBNull.Value:(object)rejestrLp, DbType.StringFixedLength, rejestrLp==null?1:1
				,lpGrupy==null?DBNull.Value:(object)lpGrupy, DbType.Int16, lpGrupy==null?1:2				
				
				);
			return true;
		}

		/*
		 * Usuwa rekord w bazie danych odpowiadajacy temu obiektowi
		 * UWAGA! Sprawdzic wczesniej, czy nie sa uzywane obiekty zalezne!
		 */
		public bool Usun()
		{
			baza.OtworzPolaczenie();
			bool tranOpen = baza.OtworzTransakcje();
			
			oper=upr.Login;
			dataCzas=DateTime.Now;
			try 
			{   
				// Stamps the current user and time on the row inside the transaction before it is
				// removed.
				Modyfikuj();
				// Deletes only the name row; XKPRozdKoGrupyOblicz rows with the same RejestrLp and
				// LpGrupy are not touched here.
				baza.PolBezW("delete from XKPRozdKoGrupyObliczNazwy " +
					"where RejestrLp=@0 and LpGrupy=@1 "
					,rejestrLp==null?DBNull.Value:(object)rejestrLp, DbType.StringFixedLength, rejestrLp==null?1:1
					,lpGrupy==null?DBNull.Value:(object)lpGrupy, DbType.Int16, lpGrupy==null?1:2
					);
				// Commits and closes only when this call opened the transaction, going by
				// OtworzTransakcje's result.
				if(tranOpen)
				{
					baza.ZamknijTransakcje(true);
					baza.ZamknijPolaczenie();
				}                   
			}
			catch ( System.Exception ex )
			{
				// Rolls back under the same condition and rethrows.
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
		public static XKPRozdKoGrupyObliczNazwy DataRow2XKPRozdKoGrupyObliczNazwy(DataRow dr)
		{
			try{
				XKPRozdKoGrupyObliczNazwy obj =new XKPRozdKoGrupyObliczNazwy();
				// Each field has its own try block, so a failed conversion leaves just that field
				// at its default and the object is still returned.
				try{obj.rejestrLp=dr.IsNull("RejestrLp")?(char?)null:dr["RejestrLp"].ToString()[0];}catch{}
				try{obj.lpGrupy=dr.IsNull("LpGrupy")?(int?)null:int.Parse(dr["LpGrupy"].ToString());}catch{}
				try{obj.nazwaGrupyOblicz=dr.IsNull("NazwaGrupyOblicz")?null:dr["NazwaGrupyOblicz"].ToString();}catch{}
				try{obj.oper=dr.IsNull("Oper")?null:dr["Oper"].ToString();}catch{}
				try{obj.dataCzas=dr.IsNull("DataCzas")?(System.DateTime?)null:System.DateTime.Parse(dr["DataCzas"].ToString());}catch{}
				return obj;
			}catch{return null;}
		}


		/*
		 * Zwraca index w DataTable na podstawie wartosci obiektu
		 * Porownywanie odbywa sie tylko na podstawie PrimaryKey
		 */
		public static int SzukajPozWDT(XKPRozdKoGrupyObliczNazwy x, DataTable dt)
		{
			if (x == null) 
				return -1;

            int i = 0;
            // A row matches when the text of both key cells equals x's key text; a null nullable
            // gives "", which matches a DBNull cell.
            while (
                i < dt.Rows.Count && 
                ! (
                dt.Rows[i]["RejestrLp"].ToString()==x.rejestrLp.ToString()
 && dt.Rows[i]["LpGrupy"].ToString()==x.lpGrupy.ToString() 
				)) 
			{ i++; }
			
			if (i == dt.Rows.Count ) 
				i = -1;

			return i;
		}


		/*
		 * Zwraca index w DataTable na podstawie wartosci wybranej kolumny
		 */
        public static XKPRozdKoGrupyObliczNazwy SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
		{
            try
            {
                int i = 0;
                // Returns the first exact text match as an object, and null both when none is
                // found and when the column name does not exist.
                while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                { i++; }

                if (i == dt.Rows.Count)
                    return null;

                return DataRow2XKPRozdKoGrupyObliczNazwy(dt.Rows[i]);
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

		public static int DajNastLpGrupy(char rejestrLP)
		{
			try
			{
				// The register's highest LpGrupy plus one, so groups 1 to 3 give 4. If the query
				// or its conversion throws, 1 is returned. The register character is sent as a
				// one-character String.
				return baza.PolDajInt("select max(LpGrupy) from XKPRozdkoGrupyObliczNazwy where RejestrLP=@0",
					rejestrLP.ToString(), System.Data.DbType.String, 1)+1;
			}
			catch(Exception)
			{
				return 1;
			}
		}

        /// <summary>
        /// Sprawdzanie, czy w przypadku dekretacji prawidłowo wprowadzono
        /// grupę kosztów obiektu oraz jego podział
        /// </summary>
        /// <param name="RejestrLP">rejestr dekretacji</param>
        /// <param name="ds">dataset, w którym znajdzie się tabelka</param>
        /// <param name="tabela">nazwa tabelki, w której otrzymamy wynik działania funkcji</param>
        /// <returns >zwraca tabelę z danymi studium, w którym zapisany jest grupa kosztów
        /// obiektu</returns>
        public static DataSet DajGrupyIKoszty_KPFK_Obiekty_Dekretacji(char RejestrLP, DataSet ds, string tabela)
        {
            // The first branch yields one row per group, with LpObliczen -1 and empty cost
            // columns. The second yields one row per cost key, joined to its group name and to
            // KPSlKlZal by KodKlucza, so a key without a KPSlKlZal entry is left out. UNION and
            // GROUP BY keep each distinct row once. Ordering by LpGrupy then LpObliczen puts a
            // group's -1 row before its cost rows whenever their orders are above -1.
            return baza.PolDajDS_DA(@"SELECT 
	RejestrLP, 
	LpGrupy,
	Grupa,
	NazwaGrupy, 
	LpObliczen, 
	RodzajKosztow, 
	Nazwa
FROM
(SELECT RejestrLP, LpGrupy, LpGrupy Grupa, NazwaGrupyOblicz NazwaGrupy, -1 LpObliczen, '' RodzajKosztow, '' Nazwa 
FROM XKPRozdkoGrupyObliczNazwy 
WHERE RejestrLP=@0
UNION
SELECT k.RejestrLP, k.LpGrupy, k.LpGrupy Grupa, g.NazwaGrupyOblicz NazwaGrupy, k.KolejnoscObliczania LpObliczen, k.kluczKosztow RodzajKosztow, n.NazwaSkr Nazwa
FROM XKPRozdkoGrupyOblicz k, XKPRozdkoGrupyObliczNazwy g, KPSlKlZal n
WHERE k.RejestrLp=g.RejestrLp AND k.LpGrupy=g.LpGrupy AND k.RejestrLP=@0 AND k.KluczKosztow=n.KodKlucza) t 
GROUP BY RejestrLP, LpGrupy, Grupa, NazwaGrupy, LpObliczen, RodzajKosztow, Nazwa
ORDER BY LpGrupy, Grupa, LpObliczen",
                tabela,
                ds,
                RejestrLP.ToString(), DbType.String, 1,
                CntrlXOkresy.okresFirmy.okresO, DbType.Int32, 4);
        }
    }
}
