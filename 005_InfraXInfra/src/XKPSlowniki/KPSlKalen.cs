/*
 * Maps rows of the KPSlKalen table to objects and back through one static DostepBd shared by all
 * query methods, so SetBaza has to run first. Readers go through DataRow2KPSlKalen, which turns
 * NULL dates into XKPConst.DataMinimalna, and writers send any date at or below that constant back
 * as NULL, keeping both directions consistent. Query parameters are flat arrays of value, DbType
 * and size triples. The I_ methods serve IKlasaDziedzinowa with string keys parsed into NrKal. A
 * further query lists KPKHP change periods on a given calendar covering a date.
 */
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Pomocnicze;

namespace Infra.XInfra.XKPSlowniki
{
	[InitDb]
	public class KPSlKalen: IKlasaDziedzinowa
	{
        static DostepBd baza = null;

		public int nrKal = 0;
		public bool wzor = false;
		public string nazwaSkr = "";
		public Char systemCzasuPracy = Char.MinValue;
		public DateTime odDnia = Convert.ToDateTime("1-1-1753");
		public DateTime doDnia = Convert.ToDateTime("1-1-1753");
		public string oper = "";
		public DateTime dataCzas = Convert.ToDateTime("1-1-1753");

        public static KPSlKalen DajObiektWzorcowy(int pRok)
        {
            DataTable dt;
            KPSlKalen kalenWzorcowy;

            try
            {
                // Matches template rows that are undated on both ends or start on or before 1
                // January of pRok; descending OdDnia puts the latest start first and, in SQL
                // Server, undated rows last. For pRok 2024 with starts in 2020 and 2023, the 2023
                // row is returned; null when nothing matches.
                dt = baza.PolDajDT_DA("select * from KPSlKalen where Wzor=1 and (OdDnia is null and DoDnia is null or OdDnia is not null and OdDnia<=@0) order by OdDnia desc",
                        new object[] { new DateTime(pRok, 1, 1), DbType.DateTime, 10});

                kalenWzorcowy = null;

                if (dt.Rows.Count > 0)
                    kalenWzorcowy = DataRow2KPSlKalen(dt.Rows[0]);

                return kalenWzorcowy;
            }
            catch
            {
                throw;
            }

            return null;

        }
		
		public KPSlKalen(int nrKal, bool wzor, string nazwaSkr, Char systemCzasuPracy, DateTime odDnia, DateTime doDnia, string oper, DateTime dataCzas)
		{
			this.nrKal = nrKal;
			this.wzor = wzor;
			this.nazwaSkr = nazwaSkr;
			this.systemCzasuPracy = systemCzasuPracy;
			this.odDnia = odDnia;
			this.doDnia = doDnia;
			this.oper = oper;
			this.dataCzas = dataCzas;
						
		}
		
		public KPSlKalen()
		{
		}
		
		public static DataSet DajWszystko(DataSet ds)
		{
			baza.PolDajDS_DA("select nrKal, wzor, nazwaSkr, systemCzasuPracy, odDnia, doDnia, oper, dataCzas from KPSlKalen" , "KPSlKalen", ds);
			// The key on NrKal lets callers use Rows.Find on the filled table.
			ds.Tables["KPSlKalen"].PrimaryKey = new DataColumn[] {ds.Tables["KPSlKalen"].Columns["NrKal"]};
			return ds;
		}
		
		public static KPSlKalen DajObiekt(int nrKal)
		{
			DataTable dt = baza.PolDajDT_DA("select nrKal, wzor, nazwaSkr, systemCzasuPracy, odDnia, doDnia, oper, dataCzas from KPSlKalen where NrKal=@0"
			, new object[] {nrKal, DbType.Int16, 2});
			
			KPSlKalen t = null;
			// Null when no row has this number.
			if (dt.Rows.Count > 0) t = DataRow2KPSlKalen(dt.Rows[0]);
			return t;
		}
		
		public static bool CzyIstnieje(int nrKal)
		{
			int i = 0;
			
			i = baza.PolDajInt("select count(*) from KPSlKalen where NrKal=@0" , new object[] {nrKal, DbType.Int16, 2});
			return i > 0;
		}
		
		public bool Dopisz()
		{
			// The new number is max(NrKal)+1 computed inside the insert, 1 for an empty table; the
			// trailing select returns that max, which is then stored back into nrKal.
			int r = baza.PolDajInt("insert into KPSlKalen(NrKal, Wzor, NazwaSkr, SystemCzasuPracy, OdDnia, DoDnia, Oper, DataCzas)"
				 + " select (isnull(max(NrKal), 0) + 1), @1, @2, @3, @4, @5, @6, @7 "
				 + "from KPSlKalen "
				 + "execute ('select max(NrKal) from KPSlKalen')"
				 , new object[] {nrKal, DbType.Int16, 2, wzor, DbType.Boolean, 1, nazwaSkr, DbType.AnsiString, nazwaSkr.Length, systemCzasuPracy, DbType.StringFixedLength, 1, odDnia <= XKPConst.DataMinimalna ? DBNull.Value : (object) odDnia, DbType.DateTime, (odDnia <= XKPConst.DataMinimalna) ? 1 : 4, doDnia <= XKPConst.DataMinimalna ? DBNull.Value : (object) doDnia, DbType.DateTime, (doDnia <= XKPConst.DataMinimalna) ? 1 : 4, oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime, 4}
			);
			
			nrKal = r;
						
			return true;
		}
		
		public bool Modyfikuj()
		{
			// Rewrites every column of the row whose NrKal equals the current nrKal, so the object
			// must carry the number of an existing row.
			baza.PolBezW("update KPSlKalen set NrKal=@0, Wzor=@1, NazwaSkr=@2, SystemCzasuPracy=@3, OdDnia=@4, DoDnia=@5, Oper=@6, DataCzas=@7 where NrKal=@8"
				, new object[] {nrKal, DbType.Int16, 2, wzor, DbType.Boolean, 1, nazwaSkr, DbType.AnsiString, nazwaSkr.Length, systemCzasuPracy, DbType.StringFixedLength, 1, odDnia <= XKPConst.DataMinimalna ? DBNull.Value : (object) odDnia, DbType.DateTime, (odDnia <= XKPConst.DataMinimalna) ? 1 : 4, doDnia <= XKPConst.DataMinimalna ? DBNull.Value : (object) doDnia, DbType.DateTime, (doDnia <= XKPConst.DataMinimalna) ? 1 : 4, oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime, 4, nrKal, DbType.Int16, 2 }
			);

			return true;
		}

		public bool Blokuj()
		{
			// Sets only the end date and the audit columns; once DoDnia is non-null the row no
			// longer appears in DajWszystkieWazne.
			baza.PolBezW("update KPSlKalen set DoDnia=@0, Oper=@1, DataCzas=@2 where NrKal=@3"
				, new object[] {doDnia <= XKPConst.DataMinimalna ? DBNull.Value : (object) doDnia, DbType.DateTime, (doDnia <= XKPConst.DataMinimalna) ? 1 : 4, oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime, 4, nrKal, DbType.Int16, 2 }
			);
			
			return true;
		}

		public bool Usun()
		{
			baza.PolBezW("delete from KPSlKalen where NrKal=@0 ", new object[] {nrKal, DbType.Int16, 2});
			return true;
		}
				
		public static int SzukajPozWDT(KPSlKalen x, DataTable dt)
		{
			int k;
			if (x != null)
			{
				k = 0;
				// Rows are compared by the string form of NrKal; the result is the index of the
				// first match, or -1 when there is none or x is null.
				while (k < dt.Rows.Count)
				{
					if (dt.Rows[k]["NrKal"].ToString() == x.nrKal.ToString()) break;
					k++;
				}
				return k == dt.Rows.Count ? -1 : k;
			}
			else return -1;
		}
		
		public static KPSlKalen SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
		{
			// Any exception, such as an unknown column name, yields null just like a missing
			// match.
			try
			{
				int k;
				k = 0;
				while (k < dt.Rows.Count)
				{
					if (dt.Rows[k][nazwaKolumny].ToString() == wartKolumny) break;
					k++;
				}
				if (k == dt.Rows.Count) return null;
				return DataRow2KPSlKalen(dt.Rows[k]);
			}
			catch
			{
				return null;
			}
		}
		
		public static KPSlKalen DataRow2KPSlKalen(DataRow dr)
		{
			object obj = null;
			
			try
			{
				KPSlKalen x = new KPSlKalen();
			
				// Each column is read in its own try, so a missing or unparsable value leaves that
				// field's default instead of failing the whole row; an empty SystemCzasuPracy
				// keeps Char.MinValue.
				try {x.nrKal = Int32.Parse(dr["NrKal"].ToString());} catch {};
				try {x.wzor = Boolean.Parse(dr["Wzor"].ToString());} catch {};
				try {x.nazwaSkr = dr["NazwaSkr"].ToString();} catch {};
				try {x.systemCzasuPracy = dr["SystemCzasuPracy"].ToString()[0];} catch {};
				// NULL dates become XKPConst.DataMinimalna, which the writers turn back into NULL.
				try {obj = dr["OdDnia"]; if (obj == DBNull.Value) x.odDnia = XKPConst.DataMinimalna; else x.odDnia = DateTime.Parse(dr["OdDnia"].ToString());} catch {};
				try {obj = dr["DoDnia"]; if (obj == DBNull.Value) x.doDnia = XKPConst.DataMinimalna; else x.doDnia = DateTime.Parse(dr["DoDnia"].ToString());} catch {};
				try {x.oper = dr["Oper"].ToString();} catch {};
				try {x.dataCzas = DateTime.Parse(dr["DataCzas"].ToString());} catch {};
				
				return x;
			}
			catch
			{
				return null;
			}
		}
		
		public static DataTable OkresyWaznosciKalendarza_KPKHP_Data(int nrkal, DateTime data)
		{
			// The LIKE test keeps only change types that occur within 'AKU'.
			string warunek = "'AKU' LIKE '%' + KPKHP.TypZmiany + '%' AND KPKHP.Kalendarz=" + nrkal.ToString() +
				" AND KPKHP.DataZmiany<=" + MSSQLServerConverter.DateAsSQLvalue(data).ToString() +
				" AND b.DataZmiany>=" + MSSQLServerConverter.DateAsSQLvalue(data).ToString();

			// Each KPKHP change is paired with a later change b of the same NrEwid and NrUmowy,
			// where KPKHP is the latest qualifying change before b; the filter keeps pairs on
			// calendar nrkal whose span from KPKHP.DataZmiany to b.DataZmiany contains data.
			DataTable dataTable = baza.PolDajDT_DA("SELECT KPKHP.NrEwid, KPKHP.NrUmowy, KPKHP.DataZmiany, KPKHP.TypZmiany, b.DataZmiany, b.TypZmiany " +
			"FROM KPKHP INNER JOIN KPKHP AS b ON b.NrEwid = KPKHP.NrEwid AND b.NrUmowy = KPKHP.NrUmowy AND b.DataZmiany > KPKHP.DataZmiany " +
			"AND 'AKU' LIKE '%' + b.TypZmiany + '%' AND KPKHP.DataZmiany IN (SELECT top 1 kpkhp.DataZmiany FROM KPKHP WHERE (KPKHP.NrEwid = b.NrEwid) AND " +
			"(KPKHP.NrUmowy = b.NrUmowy) AND ('AKU' LIKE '%' + KPKHP.TypZmiany + '%') AND (KPKHP.DataZmiany < b.DataZmiany) order by datazmiany DESC) " +
			"WHERE (" 
			+ warunek 
			+ ")"
			);

			return dataTable;
		}
		
		public static string DajNazweSkr(short nrKal)
		{
			String zapytanie = "SELECT\tNazwaSkr\r\nFROM\tKPSlKalen\r\nWHERE\tNrKal = @0";

			return baza.PolDajStr(zapytanie , new object[] { nrKal, DbType.Int16, 2 });

		}
		
		public static DataSet DajWszystkieWazne(DataSet ds)
		{
			baza.PolDajDS_DA("select * from KPSlKalen where DoDnia is null", "KPSlKalen", ds);
			ds.Tables["KPSlKalen"].PrimaryKey = new DataColumn[] { ds.Tables["KPSlKalen"].Columns["NrKal"] };
			return ds;
		}
		
		/// <summary>
		/// An unparsable key gives 0, so lookups then search for NrKal 0.
		/// </summary>
		static int NrKalZKlucza(string klucz)
		{
			int k = 0;
			Int32.TryParse(klucz, out k);
			return k;
		}
		
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
		{
			return DajObiekt(NrKalZKlucza(klucz));
		}
		
		public bool I_SprawdzPoprawnosc(string klucz)
		{
			return CzyIstnieje(NrKalZKlucza(klucz));
		}
		
		public string I_PobierzOpis(string klucz)
		{
			KPSlKalen o = DajObiekt(NrKalZKlucza(klucz));
			if (o == null) return ""; else return o.nazwaSkr;
		}
		
		public string I_DajKlucz()
		{
			// Pads to at least two digits: 5 gives "05", 123 stays "123".
			return nrKal.ToString("00");
		}


        public static void SetBaza(DostepBd baza1)
        {
            // Until this runs baza is null, so every query method fails.
            baza = baza1;
        }
	}
}
