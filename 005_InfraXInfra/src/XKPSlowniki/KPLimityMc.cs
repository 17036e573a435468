/*
 * Maps rows of the KPLimityMc table, keyed by table number, change date and ordinal Lp, to objects
 * and back. Instance methods insert, update or delete the row described by the object's fields.
 * Static methods read single rows, or whole sets into a DataTable or DataSet, and turn rows into
 * objects through DataRow2KPLimityMc. All database access goes through the static baza field, so
 * SetBaza must be called before any other member. KPLimityBase holds the fields common to limits
 * and supplies virtual write methods that only show message XKP005 and return false unless a
 * subclass overrides them.
 */
using System;
using System.Data;
using System.Runtime;

using Infra;
using Infra.Bazy;
using Infra.Standardy;
using Infra.Formy;

using Infra.XInfra.XKP;

namespace Infra.XInfra.XKPSlowniki
{
	/// <summary>
	/// Opisuje limity. Udostêpnia metody dostêpu i modyfikacji 
	/// danych tabelarycznych.
	/// </summary>
	[Formy.InitDb]
	public partial class KPLimityMc : KPLimityBase, IKlasaDziedzinowa
	{
		/// <summary>
		/// Bounds of the limit, kept here rather than in KPLimityBase and stored in columns MinMc
		/// and MaxMc; DajWszystkoDlaTabeliIDaty sorts its result by MinMc.
		/// </summary>
		public decimal		minMc = 0.0M;
		public decimal		maxMc = 0.0M;

		///////////////////////////////////////////////////////////////////////
		// Patrz opisy w interface IKlasaDziedzinowa                         //
		///////////////////////////////////////////////////////////////////////
		private static DostepBd baza;

		// Dla danej tablicy dodaje do niej nowy limit mc. Zwracane jest true jeœli siê powiedzie.
		public override bool DopiszLimit()
		{
			// Dates earlier than XKPConst.DataMinimalna are raised to it before they are used both
			// as a parameter and in the text of the trailing query.
			if( dataZmiany<XKPConst.DataMinimalna )
				dataZmiany = Infra.XInfra.XKP.XKPConst.DataMinimalna;
			// The trailing query is built as text rather than with parameters, so the date is
			// turned into an integer value that SQL Server casts back to datetime.
			int dataMSSQL=XKP.Pomocnicze.MSSQLServerConverter.DateAsSQLvalue(dataZmiany);

			string sqlNajwyzszyNrLp="execute ('select max(lp) from kplimitymc where NrTablicyKP="+this.nrTablicyKP.ToString()+
				" and DataZmiany= cast("+dataMSSQL.ToString()+" as datetime)')";

			// Lp is computed inside the insert as the highest Lp for the same table and date plus
			// one: with Lp 1, 2 and 3 present the new row gets 4, and with none it gets 1. Because
			// max is an aggregate, the select yields one row even on an empty set, so exactly one
			// row is inserted. The trailing query then selects the highest Lp, which is the new
			// row's, and that value is kept in lp so the object matches the stored row.
			lp = baza.PolDajInt( "insert into KPLimityMc ( "
				+ "NrTablicyKP, DataZmiany, Lp, CzyPrzedzial, Kateg, Stopa, MinMc, MaxMc, Oper, DataCzas ) "
				+ "select "
				+ "@0, @1, "
				+ "isnull(max(Lp), 0) + 1 "
				+ "AS expr_MAXLP, @2, @3, @4, @5, @6, @7, @8 from KPLimityMc "
				+ "where (NrTablicyKP=@9 and DataZmiany=@10) "
				+sqlNajwyzszyNrLp,
				nrTablicyKP, DbType.Int16, 2,
				dataZmiany, DbType.DateTime, 4,
				czyPrzedzial, DbType.Boolean, 1,
				kateg, DbType.AnsiString, kateg.Length,
				new DecimalParameter( stopa, 10, 2 ), DbType.Decimal, 5,
				new DecimalParameter( minMc, 10, 2 ), DbType.Decimal, 5,
				new DecimalParameter( maxMc, 10, 2 ), DbType.Decimal, 5,
				oper, DbType.AnsiString, oper.Length,
				dataCzas, DbType.DateTime, 4,
				nrTablicyKP, DbType.Int16, 2,
				dataZmiany, DbType.DateTime, 4
			);
			// True is returned whenever the call comes back; the returned number is not checked.
			return true;
		}

		// Dla danej tablicy dodaje do niej nowy limit progresywny. Pole kateg generowane jest
		// wartoœci¹ pola lp. Zwracane jest true jeœli siê powiedzie.
		public override bool DopiszProgres()
		{
			// Same date clamping and trailing query as in DopiszLimit.
			if( dataZmiany<XKPConst.DataMinimalna )
				dataZmiany = Infra.XInfra.XKP.XKPConst.DataMinimalna;

			int dataMSSQL=XKP.Pomocnicze.MSSQLServerConverter.DateAsSQLvalue(dataZmiany);

			string sqlNajwyzszyNrLp="execute ('select max(lp) from kplimitymc where NrTablicyKP="+this.nrTablicyKP.ToString()+
				" and DataZmiany= cast("+dataMSSQL.ToString()+" as datetime)')";

			// Kateg is not taken from the field but set to the new Lp as text, so the third row
			// for a table and date gets Lp 3 and Kateg "3". Because of this the parameters shift
			// by one, with @3 now being stopa.
			lp = baza.PolDajInt( "insert into KPLimityMc ( "
				+ "NrTablicyKP, DataZmiany, Lp, CzyPrzedzial, Kateg, Stopa, MinMc, MaxMc, Oper, DataCzas ) "
				+ "select "
				+ "@0, @1, "
				+ "isnull(max(Lp), 0) + 1 "
				+ "AS expr_MAXLP, @2, "
				+ "cast (isnull(max(Lp),0)+1 as varchar(7)) "
				+ "AS expr_KATEG "
				+ ", @3, @4, @5, @6, @7 from KPLimityMc "
				+ "where (NrTablicyKP=@8 and DataZmiany=@9) "
				+sqlNajwyzszyNrLp,
				nrTablicyKP, DbType.Int16, 2,
				dataZmiany, DbType.DateTime, 4,
				czyPrzedzial, DbType.Boolean, 1,
				new DecimalParameter( stopa, 10, 2 ), DbType.Decimal, 5,
				new DecimalParameter( minMc, 10, 2 ), DbType.Decimal, 5,
				new DecimalParameter( maxMc, 10, 2 ), DbType.Decimal, 5,
				oper, DbType.AnsiString, oper.Length,
				dataCzas, DbType.DateTime, 4,
				nrTablicyKP, DbType.Int16, 2,
				dataZmiany, DbType.DateTime, 4
			);
			return true;
		}

		// Modyfikuje obiektu trwa³ego opisywanego przez tê instacjê klasy w tabeli KPLimityMc w bazie danych. Wymaga, ¿eby
		// wczeœniej zainicjalizowaæ pola obiektu (nie przyjmuje parametrów). Zwracane jest true je¿eli siê powiedzie.
		public override bool Modyfikuj()
		{
			// Kateg is filled with lp as text only when it is empty, so a category stored through
			// DopiszLimit is kept. Rows from DopiszProgres already hold Kateg equal to Lp.
			if( string.IsNullOrEmpty( kateg ) )
				kateg = lp.ToString();
			// The key columns are set to the same values the where clause matches on, so this
			// method never moves a row to another table, date or Lp; only the other columns
			// change.
			baza.PolBezW( "update KPLimityMc set "
				+ "NrTablicyKP=@0"
				+ ", DataZmiany=@1"
				+ ", Lp=@2"
				+ ", CzyPrzedzial=@3"
				+ ", Kateg=@4"
				+ ", Stopa=@5"
				+ ", MinMc=@6"
				+ ", MaxMc=@7"
				+ ", Oper=@8"
				+ ", DataCzas=@9"
				+ " where NrTablicyKP=@10"
				+ " and DataZmiany=@11"
				+ " and Lp=@12",
				nrTablicyKP, DbType.Int16, 2,
				dataZmiany, DbType.DateTime, 4,
				lp, DbType.Int16, 2,
				czyPrzedzial, DbType.Boolean, 1,
				kateg, DbType.AnsiString, kateg.Length,
				new DecimalParameter( stopa, 10, 2 ), DbType.Decimal, 5,
				new DecimalParameter( minMc, 10, 2 ), DbType.Decimal, 5,
				new DecimalParameter( maxMc, 10, 2 ), DbType.Decimal, 5,
				oper, DbType.AnsiString, oper.Length,
				dataCzas, DbType.DateTime, 4,
				nrTablicyKP, DbType.Int16, 2,
				dataZmiany, DbType.DateTime, 4,
				lp, DbType.Int16, 2
			);
			return true;
		}

		// Usuwa obiekt trwa³y opisywany przez tê instacjê klasy z tabeli KPLimityMc w bazie danych. Wymaga, ¿eby wczeœniej
		// zainicjalizowaæ pola obiektu (nie przyjmuje parametrów). Zwracane jest true je¿eli siê powiedzie.
		public override bool Usun()
		{
			// The row is found by its full key; true is returned whether or not a row matched.
			baza.PolBezW( "delete from KPLimityMc"
				+ " where NrTablicyKP=@0"
				+ " and DataZmiany=@1"
				+ " and Lp=@2 ",
				nrTablicyKP, DbType.Int16, 2,
				dataZmiany, DbType.DateTime, 4,
				lp, DbType.Int16, 2
			);
			return true;
		}

		// Sprawdza czy istnieje w bazie danych taki obiekt jak opisane w obiekcie wykorzystaj¹c klucze.
		public override bool CzyIstniejeZapis( int nrtablicykp, DateTime datazmiany, int lp )
		{
			// Delegates to the static CzyIstnieje with the given arguments and ignores the
			// object's own fields.
			return CzyIstnieje( nrtablicykp, datazmiany, lp );
		}

		/// <summary>
		/// Returns the row with the given Lp whose change date is the latest one not after
		/// dataZmiany. For example, with rows dated January and March and a date in April, the
		/// March row is returned. The result is null when no row qualifies.
		/// </summary>
		public static KPLimityMc DajObiektNajstarszyDoDaty( int nrTablicyKP, DateTime dataZmiany, int lp )
		{
			DataTable dt = baza.PolDajDT_DA( "select "
				+ "nrTablicyKP"
				+ ", dataZmiany"
				+ ", lp"
				+ ", czyPrzedzial"
				+ ", kateg"
				+ ", stopa"
				+ ", minMc"
				+ ", maxMc"
				+ ", oper"
				+ ", dataCzas"
				+ " from KPLimityMc"
				+ " where NrTablicyKP=@0"
				+ " AND DataZmiany<=@1"
				+ " AND Lp=@2"
				+ " order by DataZmiany desc",
				nrTablicyKP, DbType.Int16, 2,
				dataZmiany, DbType.DateTime, 4,
				lp, DbType.Int16, 2
			);
			KPLimityMc kPLimityMc = null;
			if( dt.Rows.Count>0 )
				kPLimityMc = DataRow2KPLimityMc( dt.Rows[0] );
			return kPLimityMc;
		}

		/// <summary>
		/// Takes the latest change date not after dataZmiany and, among the rows of that date, the
		/// one with the smallest Lp; this is the same query as DajObiektMinLp.
		/// </summary>
		public static KPLimityMc DajObiektNajstarszyDoDatyMinLp( int nrTablicyKP, DateTime dataZmiany )
		{
			DataTable dt = baza.PolDajDT_DA( "select TOP(1) "
				+ "nrTablicyKP"
				+ ", dataZmiany"
				+ ", lp"
				+ ", czyPrzedzial"
				+ ", kateg"
				+ ", stopa"
				+ ", minMc"
				+ ", maxMc"
				+ ", oper"
				+ ", dataCzas"
				+ " from KPLimityMc"
				+ " where NrTablicyKP=@0"
				+ " AND DataZmiany<=@1"
				+ " order by DataZmiany desc, Lp ASC",
				nrTablicyKP, DbType.Int16, 2,
				dataZmiany, DbType.DateTime, 4
			);
			KPLimityMc kPLimityMc = null;
			if( dt.Rows.Count>0 )
				kPLimityMc = DataRow2KPLimityMc( dt.Rows[0] );
			return kPLimityMc;
		}

		/// <summary>
		/// Like the Lp variant, but matches the category text; kategoria must not be null because
		/// its Length sizes the parameter.
		/// </summary>
		public static KPLimityMc DajObiektNajstarszyDoDaty( int nrTablicyKP, DateTime dataZmiany, string kategoria )
		{
			DataTable dt = baza.PolDajDT_DA( "select "
				+ "nrTablicyKP"
				+ ", dataZmiany"
				+ ", lp"
				+ ", czyPrzedzial"
				+ ", kateg"
				+ ", stopa"
				+ ", minMc"
				+ ", maxMc"
				+ ", oper"
				+ ", dataCzas"
				+ " from KPLimityMc"
				+ " where NrTablicyKP=@0"
				+ " AND DataZmiany<=@1"
				+ " AND kateg=@2"
				+ " order by DataZmiany desc",
				nrTablicyKP, DbType.Int16, 2,
				dataZmiany, DbType.DateTime, 4,
				kategoria, DbType.String, kategoria.Length
			);
			KPLimityMc kPLimityMc = null;
			if( dt.Rows.Count > 0 )
				kPLimityMc = DataRow2KPLimityMc( dt.Rows[0] );
			return kPLimityMc;
		}

		/// <summary>
		/// The subquery finds the latest change date not after dataMax for the table, and every
		/// limit of that date is loaded into table KPLimityMc of ds ordered by MinMc. With changes
		/// on 1 March and 1 June and dataMax in May, only the March rows are read.
		/// </summary>
		public static void DajWszystkoDlaTabeliIDaty(int nrTabeliKP, DateTime dataMax, DataSet ds)
		{
			string sql = "SELECT	Limity.NrTablicyKP, Limity.DataZmiany, Limity.Lp, Limity.CzyPrzedzial, Limity.Kateg, "
					   +			"Limity.Stopa, Limity.MinMc, Limity.MaxMc, Limity.Oper, Limity.DataCzas "
					   + "FROM	KPLimityMc Limity "
					   + "WHERE	NrTablicyKP = @0 "
					   + "	AND	DataZmiany =	(SELECT	MAX(DataZmiany) "
					   + "						 FROM	KPLimityMc LimityWew "
					   + "						 WHERE	LimityWew.NrTablicyKP = Limity.NrTablicyKP "
					   + "							AND	DataZmiany <= @1) order by Limity.MinMc";
				baza.PolDajDS_DA(sql, "KPLimityMc", ds, nrTabeliKP, DbType.Int16, nrTabeliKP, dataMax, DbType.DateTime, 4);
		}

		/// <summary>
		/// Every member of this class uses baza without a null check, so this must run first.
		/// </summary>
		public new static void SetBaza( DostepBd baza1 )
		{
			baza=baza1;
		}

		public KPLimityMc( int nrTablicyKP,
			DateTime dataZmiany,
			int		lp,
			bool	czyPrzedzial,
			string	kateg,
			decimal	stopa,
			decimal	minMc,
			decimal	maxMc,
			string	oper,
			DateTime dataCzas
		)
		{
			this.nrTablicyKP = nrTablicyKP;
			this.dataZmiany	= dataZmiany;
			this.lp			= lp;
			this.czyPrzedzial = czyPrzedzial;
			this.kateg		= kateg;
			this.stopa		= stopa;
			this.minMc		= minMc;
			this.maxMc		= maxMc;
			this.oper		= oper;
			this.dataCzas	= dataCzas;
		}

		/// <summary>
		/// Sets only the table number; the other fields keep their defaults, such as the 1753
		/// dates.
		/// </summary>
		public KPLimityMc( int nrTablicyKP )
		{
			this.nrTablicyKP = nrTablicyKP;
		}

		public KPLimityMc()
		{
		}

		public static DataSet DajWszystko( DataSet ds )
		{
			baza.PolDajDS_DA( "select nrTablicyKP, dataZmiany, lp, czyPrzedzial, kateg, stopa, minMc, maxMc, oper, dataCzas from KPLimityMc", "KPLimityMc", ds );
			// The three-column key lets callers use Rows.Find with table number, date and Lp.
			ds.Tables["KPLimityMc"].PrimaryKey = new DataColumn[3] {
   ds.Tables["KPLimityMc"].Columns["NrTablicyKP"], ds.Tables["KPLimityMc"].Columns["DataZmiany"],
   ds.Tables["KPLimityMc"].Columns["Lp"]};
			return ds;
		}

		public static KPLimityMc DajObiekt( int nrTablicyKP, DateTime dataZmiany, int lp )
		{
			DataTable dt=baza.PolDajDT_DA( "select nrTablicyKP, dataZmiany, lp, czyPrzedzial, kateg, stopa, minMc, maxMc, oper, dataCzas from KPLimityMc where NrTablicyKP=@0 AND DataZmiany=@1 AND Lp=@2",
				nrTablicyKP, DbType.Int16, 2,
				dataZmiany, DbType.DateTime, 4,
				lp, DbType.Int16, 2
			);
			KPLimityMc kPLimityMc=null;
			if( dt.Rows.Count>0 )
				kPLimityMc=DataRow2KPLimityMc( dt.Rows[0] );
			return kPLimityMc;
		}

		/// <summary>
		/// Returns the latest row not after the date; unlike DajObiektMinLp, rows sharing that date
		/// are not ordered by Lp.
		/// </summary>
		public static KPLimityMc DajObiekt( int nrTablicyKP, DateTime dataZmiany )
		{
			DataTable dt=baza.PolDajDT_DA( "select "
				+ "top 1"
				+ " nrTablicyKP"
				+ ", dataZmiany"
				+ ", lp"
				+ ", czyPrzedzial"
				+ ", kateg"
				+ ", stopa"
				+ ", minMc"
				+ ", maxMc"
				+ ", oper"
				+ ", dataCzas"
				+ " from KPLimityMc where NrTablicyKP=@0 AND DataZmiany<=@1 order by DataZmiany desc",
				nrTablicyKP, DbType.Int16, 2,
				dataZmiany, DbType.DateTime, 4
			);
			KPLimityMc kPLimityMc=null;
			if( dt.Rows.Count > 0 )
				kPLimityMc=DataRow2KPLimityMc( dt.Rows[0] );
			return kPLimityMc;
		}

		public static KPLimityMc DajObiektMinLp( int nrTablicyKP, DateTime dataZmiany )
		{
			DataTable dt=baza.PolDajDT_DA( "select "
				+ "top 1"
				+ " nrTablicyKP"
				+ ", dataZmiany"
				+ ", lp"
				+ ", czyPrzedzial"
				+ ", kateg"
				+ ", stopa"
				+ ", minMc"
				+ ", maxMc"
				+ ", oper"
				+ ", dataCzas"
				+ " from KPLimityMc where NrTablicyKP=@0 AND DataZmiany<=@1 order by DataZmiany desc, Lp ASC",
				nrTablicyKP, DbType.Int16, 2,
				dataZmiany, DbType.DateTime, 4
			);
			KPLimityMc kPLimityMc=null;
			if( dt.Rows.Count > 0 )
				kPLimityMc=DataRow2KPLimityMc( dt.Rows[0] );
			return kPLimityMc;
		}

		/// <summary>
		/// The category comes before the date here, the reverse of DajObiektNajstarszyDoDaty's
		/// order.
		/// </summary>
		public static KPLimityMc DajObiekt( int nrTablicyKP , string pKateg, DateTime dataZmiany )
		{
			DataTable dt=baza.PolDajDT_DA( "select "
				+ "top 1"
				+ " nrTablicyKP"
				+ ", dataZmiany"
				+ ", lp"
				+ ", czyPrzedzial"
				+ ", kateg"
				+ ", stopa"
				+ ", minMc"
				+ ", maxMc"
				+ ", oper"
				+ ", dataCzas"
				+ " from KPLimityMc where NrTablicyKP=@0 AND Kateg=@1 and DataZmiany<=@2 order by DataZmiany desc",
				nrTablicyKP, DbType.Int16, 2,
				pKateg, DbType.AnsiString, pKateg.Length,
				dataZmiany, DbType.DateTime, 4
			);
			KPLimityMc kPLimityMc=null;
			if( dt.Rows.Count > 0 )
				kPLimityMc=DataRow2KPLimityMc( dt.Rows[0] );
			return kPLimityMc;
		}

		public static bool CzyIstnieje( int nrTablicyKP, DateTime dataZmiany, int lp )
		{
			int count=0;
			count=baza.PolDajInt( "select count(*) from KPLimityMc where NrTablicyKP=@0 AND DataZmiany=@1 AND Lp=@2",
				nrTablicyKP, DbType.Int16, 2,
				dataZmiany, DbType.DateTime, 4,
				lp, DbType.Int16, 2
			);
			return count > 0;
		}

		/// <summary>
		/// Each column is parsed from its string form in its own try, so a null or unparsable value
		/// leaves that field at its default instead of failing the whole row. For example, a DBNull
		/// MinMc becomes an empty string, Decimal.Parse throws and minMc stays 0. If anything else
		/// fails, the outer catch returns null.
		/// </summary>
		public static KPLimityMc DataRow2KPLimityMc( DataRow dr )
		{
			try
			{
				KPLimityMc limit = new KPLimityMc();
				try { limit.nrTablicyKP = Int32.Parse(dr["NrTablicyKP"].ToString()); } catch { }
				try { limit.dataZmiany = DateTime.Parse(dr["DataZmiany"].ToString()); } catch { }
				try { limit.lp = Int32.Parse(dr["Lp"].ToString()); } catch { }
				try { limit.czyPrzedzial = Boolean.Parse(dr["CzyPrzedzial"].ToString()); } catch { }
				try { limit.kateg = dr["Kateg"].ToString(); } catch { }
				try { limit.stopa = Decimal.Parse(dr["Stopa"].ToString()); } catch { }
				try { limit.minMc = Decimal.Parse(dr["MinMc"].ToString()); } catch { }
				try { limit.maxMc = Decimal.Parse(dr["MaxMc"].ToString()); } catch { }
				try { limit.oper = dr["Oper"].ToString(); } catch { }
				try { limit.dataCzas = DateTime.Parse(dr["DataCzas"].ToString()); } catch { }
				return limit;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Linear search on the three key values compared as strings. It returns the row index, or
		/// -1 when x is null or no row matches. With three rows and a match in the second, 1 is
		/// returned; without a match, count reaches 3 and -1 is returned.
		/// </summary>
		public static int SzukajPozWDT( KPLimityMc x, DataTable dt )
		{
			if( x == null ) return -1;
			int count = 0;
			while( count < dt.Rows.Count && ( dt.Rows[count]["NrTablicyKP"].ToString() != x.nrTablicyKP.ToString()
					|| dt.Rows[count]["DataZmiany"].ToString() != x.dataZmiany.ToString()
						|| dt.Rows[count]["Lp"].ToString() != x.lp.ToString() ) )
			{
				count++;
			}
			return count==dt.Rows.Count ? -1 : count;
		}

		/// <summary>
		/// Returns the first row whose column, as text, equals wartKolumny, converted to an object.
		/// The result is null when no row matches or when the lookup throws, for example on an
		/// unknown column name.
		/// </summary>
		public static KPLimityMc SzukajPozWDTPoKolumnie( string nazwaKolumny, string wartKolumny, DataTable dt )
		{
			try
			{
				int count = 0;
				while( count < dt.Rows.Count && dt.Rows[count][nazwaKolumny].ToString() != wartKolumny )
				{
					count++;
				}
				if( count==dt.Rows.Count )
					return null;
				return DataRow2KPLimityMc( dt.Rows[count] );
			}
			catch
			{
				return null;
			}
		}

		#region Opis interface IKlasaDziedzinowa
		/// <summary>
		/// The IKlasaDziedzinowa members return fixed empty results: null, false and empty strings.
		/// </summary>
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
		{ return null; }
		public bool I_SprawdzPoprawnosc(string klucz)
		{ return false; }
		public string I_PobierzOpis(string klucz)
		{ return ""; }
		public string I_DajKlucz()
		{
			return "";
		}
		#endregion
	}

	/// <summary>
	/// Jest to bazowa dla KPLimityMc. Dzieki temu mozna uzyc wskaznikow polimorficznych.
	/// </summary>
	public abstract class KPLimityBase : KlasaDziedzinowa
	{
		public int			nrTablicyKP = 0;
		/// <summary>
		/// Both dates default to 1 January 1753, the earliest value of SQL Server's datetime type.
		/// </summary>
		public DateTime		dataZmiany = Convert.ToDateTime("1-1-1753");
		public int			lp = 0;
		public bool			czyPrzedzial = false;
		public string		kateg = "";
		public decimal		stopa = 0.0M;
		public DateTime		dataCzas = Convert.ToDateTime("1-1-1753");
		public string		oper = "";

		/// <summary>
		/// Each write method here only shows message XKP005 and returns false; KPLimityMc overrides
		/// all five.
		/// </summary>
		public virtual bool DopiszLimit()
		{
			OknaDialogowe.AsteriskSzablon( KomunikatyXINFRA.XKP.XKP005 );
			return false;
		}
		public virtual bool DopiszProgres()
		{
			OknaDialogowe.AsteriskSzablon( KomunikatyXINFRA.XKP.XKP005 );
			return false;
		}
		public virtual bool Modyfikuj()
		{
			OknaDialogowe.AsteriskSzablon( KomunikatyXINFRA.XKP.XKP005 );
			return false;
		}
		public virtual bool Usun()
		{
			OknaDialogowe.AsteriskSzablon( KomunikatyXINFRA.XKP.XKP005 );
			return false;
		}
		public virtual bool CzyIstniejeZapis( int nrTablicyKP, DateTime dataZmiany, int lp )
		{
			OknaDialogowe.AsteriskSzablon( KomunikatyXINFRA.XKP.XKP005 );
			return false;
		}

	};
}
