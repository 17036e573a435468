/*
 * Maps the KPSlMWyp table to objects and back. Static methods read every row into a DataSet, load
 * or count one record by key, and find the highest numeric key. Instance methods insert, update or
 * delete the record held in the fields. All SQL goes through the shared static baza, and Modyfikuj
 * also uses the shared upr, so SetBaza and SetUprawnienia must be called first. Rows become
 * objects through DataRow2KPSlMWyp, and the interface members delegate to the static lookups so
 * generic dictionary code can fetch records and descriptions by key.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra;
using Infra.XInfra.Refleksja;
using Infra.XInfra.XKP;

namespace Infra.KP.Slowniki
{
	[InitDb]
	[InitUpr]
	public class KPSlMWyp : IKlasaDziedzinowa, IDajWszystko, INazwaSkr, INazwaPelna  
	{
		#region Korzystanie ze słownika tego formularza przez inne formularze (dostęp do bazy, polityka bezpieczeństwa)
		/// <summary>
		/// Shared by every instance and static method; it stays null until SetBaza runs, so any
		/// query before that fails.
		/// </summary>
		static DostepBd baza;
		public static void SetBaza(DostepBd baza1)
		{
			baza = baza1 ;
		}
		/// <summary>
		/// Set by SetUprawnienia; Modyfikuj reads it to build the reflection helper and to close
		/// the connection it opened.
		/// </summary>
		static Uprawnienia upr ;
		#endregion
		#region definicja
		public string nrMWyp = "" ;			// <= @klucz
		public string nazwaSkr 	= "" ;			// <= @1 nazwa z Tpk
		public string lokalizacja 	= "" ;	
		public DateTime odDnia 	= Convert.ToDateTime("1-1-1753") ;	
		public DateTime doDnia 	= Convert.ToDateTime("1-1-1753") ;	
		public string oper 		= "" ;	
		public DateTime dataCzas 	= Convert.ToDateTime("1-1-1753") ;	

		public KPSlMWyp(string nrMWyp, string nazwaSkr, string lokalizacja, DateTime odDnia, DateTime doDnia, string oper, DateTime dataCzas)
		{
			this.nrMWyp = nrMWyp;
			this.nazwaSkr = nazwaSkr;
			this.lokalizacja = lokalizacja;
			this.odDnia = odDnia;
			this.doDnia = doDnia;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}

		public KPSlMWyp()
		{}
		#endregion
		#region DajWszystko
		public static DataSet DajWszystko(DataSet ds)
		{
			// Fills or refreshes the table named KPSlMWyp inside the caller's DataSet. The key set
			// below lets that table be searched by key.
			baza.PolDajDS_DA("select nrMWyp, nazwaSkr, lokalizacja, odDnia, doDnia, oper, dataCzas from KPSlMWyp", "KPSlMWyp", ds) ;
			ds.Tables["KPSlMWyp"].PrimaryKey = new DataColumn[] {ds.Tables["KPSlMWyp"].Columns["NrMWyp"]} ;
			return ds ;
		}
		#endregion
		#region DajObiekt, Istnieje, CzyIstnieje
		public static KPSlMWyp DajObiekt(string nrMWyp)
		{
			// Parameters are passed as triples of value, DbType and size, so the key is sent as an
			// AnsiString of its own length. Returns null when no row matches.
			DataTable dt = baza.PolDajDT_DA("select nrMWyp, nazwaSkr, lokalizacja, odDnia, doDnia, oper, dataCzas from KPSlMWyp where NrMWyp=@0", new object[] {nrMWyp, DbType.AnsiString,nrMWyp.Length}) ;
			KPSlMWyp kPSlMWyp = null ;
			if (dt.Rows.Count > 0)
				kPSlMWyp = DataRow2KPSlMWyp(dt.Rows[0]) ;
			return kPSlMWyp ;
		}

		public static bool CzyIstnieje(string nrMWyp)
		{
			int i = 0 ;
			// The record exists when at least one row has the key.
			i = baza.PolDajInt("select count(*) from KPSlMWyp where NrMWyp=@0", new object[] {nrMWyp, DbType.AnsiString,nrMWyp.Length}) ;
			return i>0 ;
		}
		#endregion
		#region Usun
		public bool Usun()
		{
			// Returns true whether or not a row matched the key.
			baza.PolBezW("delete from KPSlMWyp where NrMWyp=@0 ", new object[] {nrMWyp, DbType.AnsiString,nrMWyp.Length}) ;
			return true ;
		}
		#endregion
		#region SzukajPozWDT
		/// <summary>
		/// Znajduje pozycję obiektu w tabeli
		/// </summary>
		/// <param name="x">Obiekt</param>
		/// <param name="dt">Tabela</param>
		/// <returns>Pozycja obiektu w tabeli (-1 gdy nie znalezione lub błąd)</returns>
		public static int SzukajPozWDT(KPSlMWyp x, DataTable dt)
		{
			if (x != null)
			{
				int poz = 0 ;
				// Linear scan comparing string forms of the key. With three rows and no match, poz
				// reaches 3 and the method returns -1.
				while (poz<dt.Rows.Count && dt.Rows[poz]["NrMWyp"].ToString()!=x.nrMWyp.ToString())
					poz++ ;
				return poz==dt.Rows.Count ? -1 : poz ;
			}
			else
				return -1 ;
		}

		/// <summary>
		/// Znajduje pozycję obiektu w tabeli
		/// </summary>
		/// <param name="nazwaKolumny">Nazwa kolumny</param>
		/// <param name="wartKolumny">Wartosc kolumny</param>
		/// <param name="dt">Tabela</param>
		/// <returns>Obiekt albo null gdy nie znalezione lub błąd</returns>
		public static KPSlMWyp SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
		{
			try
			{
				int poz = 0 ;
				// The column name and value come from the caller. A bad column name throws, and
				// the catch turns that into null.
				while (poz<dt.Rows.Count && dt.Rows[poz][nazwaKolumny].ToString()!=wartKolumny) 
					poz++ ;
				if (poz==dt.Rows.Count)
					return null ;
				return DataRow2KPSlMWyp(dt.Rows[poz]) ;
			}
			catch
			{return null ;}

		}
		#endregion
		#region NrMWypMax
		public static void SetUprawnienia(Uprawnienia upr1)
		{
			upr = upr1 ;
		}
		/// <summary>
		/// Daje maksymalną wartosc Lp w pliku 
		/// </summary>
		/// <returns>Liczba całkowita</returns>
		public static int NrMWypMax()
		{
			int max = 0 ;
			// ISNULL gives 0 for an empty table. The query throws if a stored key is not
			// numeric.
			string lp = baza.PolDajStr("select ISNULL(MAX(CAST(NrMWyp AS int)),0) from KPSlMWyp");
			// An empty or null reply leaves max at 0.
			if (lp != null && lp.Length > 0) 
				max = Convert.ToInt32(lp) ;
			return max ;
		}
		#endregion
		#region Dopisz
		public bool Dopisz()
		{
			baza.PolBezW("insert into KPSlMWyp(NrMWyp, NazwaSkr, Lokalizacja, OdDnia, DoDnia, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6)", 
				new object[] { nrMWyp, DbType.AnsiString, nrMWyp.Length, nazwaSkr, DbType.AnsiString, nazwaSkr.Length, lokalizacja, DbType.AnsiString, lokalizacja.Length, odDnia<=XKPConst.DataMinimalna?DBNull.Value:(object)odDnia, DbType.DateTime, odDnia<=XKPConst.DataMinimalna? 1 :4, doDnia<=XKPConst.DataMinimalna?DBNull.Value:(object)doDnia, DbType.DateTime,doDnia<=XKPConst.DataMinimalna?1 :4, oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime,4} ) ;
			return true ;
		}
		#endregion

		#region Modyfikuj
		public bool Modyfikuj()
		{
			// Records whether this call opened the connection. When it did, it also owns the
			// transaction and must close both; otherwise it joins the caller's open connection.
			bool znacznik = false;
			try
			{
				if (!baza.CzyOtwarta())
				{
				    baza.OtworzPolaczenie();
				    baza.OtworzTransakcje();
				    znacznik = true;
				}
	            // The key is both assigned and used in the WHERE clause, so this call cannot
	            // change the key of an existing row.
	            baza.PolBezW("update KPSlMWyp set NrMWyp=@0, NazwaSkr=@1, Lokalizacja=@2, OdDnia=@3, DoDnia=@4, Oper=@5, DataCzas=@6 where NrMWyp=@7",
	                new object[] {nrMWyp, DbType.AnsiString, nrMWyp.Length, nazwaSkr, DbType.AnsiString, nazwaSkr.Length, lokalizacja, DbType.AnsiString, lokalizacja.Length, odDnia<=XKPConst.DataMinimalna?DBNull.Value:(object)odDnia, DbType.DateTime, odDnia<=XKPConst.DataMinimalna? 1 :4, doDnia<=XKPConst.DataMinimalna?DBNull.Value:(object)doDnia, DbType.DateTime,doDnia<=XKPConst.DataMinimalna?1 :4, oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime,4, nrMWyp, DbType.AnsiString,nrMWyp.Length} ) ;

	            //aktualizacja nazwy analityki
	            CntrlRefleksja refl = new CntrlRefleksja(upr);
	            // A name update is pushed only when the parameter read through reflection for the
	            // current company period equals Boolean.TrueString.
	            Standardy.IParametr ipar = refl.DajParametr("NFK.dll", "Infra.NFK.FKParGlob", "05AktTPK",      CntrlXOkresy.okresFirmy.okresO);
	            if (ipar != null && ipar.DajWartosc() == Boolean.TrueString)
	            {
	                // Passes the key with the short and full names; both names come from nazwaSkr.
	                XTPKOpis.AktualizujNazweAnalityki(XInfra.CntrlXOkresy.okresFirmy.okresO, "XMW", nrMWyp, DajNazweSkr(), DajNazwePelna());
	            }

				if (znacznik)
				{
				    // The transaction is closed with true on success and with false in the catch
				    // below.
				    upr.DajDostepBd().ZamknijTransakcje(true);
				    upr.DajDostepBd().ZamknijPolaczenie();
				}
				return true;
			}
			catch(Exception e)
			{   
					if (znacznik)
					{
						upr.DajDostepBd().ZamknijTransakcje(false);
						upr.DajDostepBd().ZamknijPolaczenie();
					}
				// The error is rethrown after cleanup, so callers still see the failure.
				throw e;
			}
		}
		#endregion

		public static KPSlMWyp DataRow2KPSlMWyp(DataRow dr)
		{
			object ob = null ;
			try
			{
				KPSlMWyp obiekt= new KPSlMWyp() ;
				// Each field is read in its own try block, so a missing column or a value that
				// will not parse leaves just that field at its default.
				try { obiekt.nrMWyp = dr["NrMWyp"].ToString() ;}
				catch{}
				try { obiekt.nazwaSkr = dr["NazwaSkr"].ToString() ;}
				catch{}
				try { obiekt.lokalizacja = dr["Lokalizacja"].ToString() ;}
				catch{}
				try 
				{
					ob = dr["OdDnia"] ;
					// A NULL date becomes XKPConst.DataZerowa instead of the default.
					if (ob == DBNull.Value)
						obiekt.odDnia = XKPConst.DataZerowa ;
					else
						obiekt.odDnia = DateTime.Parse(dr["OdDnia"].ToString()) ;
				}
				catch{}
				try 
				{
					ob = dr["DoDnia"] ;
					if (ob == DBNull.Value)
						obiekt.doDnia = XKPConst.DataZerowa ;
					else
						obiekt.doDnia = DateTime.Parse(dr["DoDnia"].ToString()) ;
				}
				catch{}
				try { obiekt.oper = dr["Oper"].ToString() ;}
				catch{}
				// There is no DBNull check here. A NULL value gives an empty string, Parse throws,
				// and dataCzas keeps its default.
				try { obiekt.dataCzas = DateTime.Parse(dr["DataCzas"].ToString()) ;}
				catch{}

				return obiekt ;
			}
			catch{return null ;}
		}

//======================================
//IKlasaDziedzinowa
//======================================

		public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
		{
			return DajObiekt(klucz);
		}

		public bool I_SprawdzPoprawnosc(string klucz)
		{
			return CzyIstnieje(klucz);
		}

		public string I_PobierzOpis(string klucz)
		{
			KPSlMWyp k = DajObiekt(klucz);
			string opis="";
			// A missing key yields an empty description rather than null.
			if (k != null)
				opis = k.nazwaSkr ;

			return opis;
		}

		public string I_DajKlucz()
		{
			return nrMWyp ;
		}

//======================================
//IDajWszystko
//======================================
		public DataSet DajWszystkoOkresO(DataSet ds, string sySlow)
		{
			return DajWszystko(ds);
		}

//======================================
//INazwaSkr, INazwaPelna
//======================================

		public string DajNazweSkr()
		{
            return nazwaSkr;
		}

		public string DajNazwePelna()
		{
			return nazwaSkr;
		}
	}
}
