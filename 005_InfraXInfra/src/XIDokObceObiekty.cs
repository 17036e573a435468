/*
 * Maps rows of the XIDokObceObiekty table to objects of this class and back, with static helpers
 * to read, look up and count rows and instance methods to insert, update and delete the current
 * object. Every database call goes through the static `baza` connection object, and writes stamp
 * the row with `upr.Login`, so `SetBaza` and `SetUprawnienia` must run before any other member is
 * used. Rows are keyed by five columns (OkresO, GrupaDokRodzSystemu, PodgrupaNrSystemu, OdDnia,
 * NrPolaInfo). That key is set as the primary key on loaded DataSets, used in the WHERE clauses,
 * and compared in `SzukajPozWDT`. Query results are turned into objects by
 * `DataRow2XIDokObceObiekty`, which every single-object reader shares.
 */
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using System;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra
{

  [InitDb]
	[InitUpr]
  public class XIDokObceObiekty : IKlasaDziedzinowa
  {
   /// <summary>
   /// Shared by all instances and static methods. Nothing here assigns it except `SetBaza`, so any
   /// query made before that call dereferences null.
   /// </summary>
   static DostepBd baza = null;
   /// <summary>
   /// Read only for `Login`, which `Dopisz`, `Modyfikuj` and `Usun` write into the Oper column. It
   /// must be set through `SetUprawnienia` before any write.
   /// </summary>
   static Uprawnienia upr = null;

   // służy do inicjacji przy starcie programu
   public static void SetBaza(DostepBd baza1) 
    { baza = baza1; } 

   // służy do inicjacji przy starcie programu
   public static void SetUprawnienia(Uprawnienia upr1)
    { upr = upr1; }

		/// <summary>
		/// The first five fields form the row key used by lookups, updates and deletes. The rest
		/// are payload, plus `oper` and `dataCzas`, which the write methods ignore because the SQL
		/// fills those columns from `upr.Login` and the server's GetDate().
		/// </summary>
		public int? okresO=null;
		public char? grupaDokRodzSystemu=null;
		public char? podgrupaNrSystemu=null;
		public DateTime? odDnia=null;
		public int? nrPolaInfo=null;
		public string opisPolaInfo=null;
		public string sySlow=null;
		public bool? czyRejestrFK=null;
		public bool? czyRodzajDokumentu=null;
		public string oper=null;
		public DateTime? dataCzas=null;

		/// <summary>
		/// Copies every column value as given, with no checks, so a key field left null is sent to
		/// the database as DBNull by the write methods.
		/// </summary>
		public XIDokObceObiekty(int? okresO,char? grupaDokRodzSystemu,char? podgrupaNrSystemu,DateTime? odDnia,int? nrPolaInfo,string opisPolaInfo,string sySlow,bool? czyRejestrFK,bool? czyRodzajDokumentu,string oper, DateTime? dataCzas)
		{
			this.okresO = okresO;
			this.grupaDokRodzSystemu=grupaDokRodzSystemu;
			this.podgrupaNrSystemu=podgrupaNrSystemu;
			this.odDnia=odDnia;
			this.nrPolaInfo=nrPolaInfo;
			this.opisPolaInfo=opisPolaInfo;
			this.sySlow=sySlow;
			this.czyRejestrFK=czyRejestrFK;
			this.czyRodzajDokumentu=czyRodzajDokumentu;
			this.oper=oper;
			this.dataCzas=dataCzas;
		}
		/// <summary>
		/// Used by `DataRow2XIDokObceObiekty`, which fills the fields one by one and leaves a field
		/// null when its column cannot be read.
		/// </summary>
		public XIDokObceObiekty()
		{
		
		}

		// DAJ WSZYSTKO  --------------------------------------------------------------------------------------
		public static DataSet DajWszystko(DataSet ds)
		{
			// Fills or creates the "XIDokObceObiekty" table in the caller's DataSet and returns
			// the same DataSet instance.
			baza.PolDajDS_DA(
				"select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, nrPolaInfo, opisPolaInfo, sySlow, czyRejestrFK, czyRodzajDokumentu, oper, dataCzas from XIDokObceObiekty",
				"XIDokObceObiekty", ds );
    
			// Column lookup by name ignores case when it is unambiguous, so "OkresO" finds the
			// selected "okresO" column. The five-column key allows `Rows.Find` on the table and
			// makes a second row with the same key fail.
			ds.Tables["XIDokObceObiekty"].PrimaryKey = new DataColumn[]{ds.Tables["XIDokObceObiekty"].Columns["OkresO"],ds.Tables["XIDokObceObiekty"].Columns["GrupaDokRodzSystemu"],ds.Tables["XIDokObceObiekty"].Columns["PodgrupaNrSystemu"],ds.Tables["XIDokObceObiekty"].Columns["OdDnia"],ds.Tables["XIDokObceObiekty"].Columns["NrPolaInfo"]};
			return ds;      
		}

		// DAJ OBIEKT  ----------------------------------------------------------------------------------------
		public static XIDokObceObiekty DajObiekt(int? okresO,char? grupaDokRodzSystemu,char? podgrupaNrSystemu,DateTime? odDnia,int? nrPolaInfo)
		{
			// The parameter array holds triples of value, DbType and size. A null argument becomes
			// DBNull with size 1; otherwise the size matches the type: 2 for Int16, 1 for a single
			// char, 4 for DateTime. For example, okresO = 5 gives 5, Int16, 2.
			DataTable dt = baza.PolDajDT_DA(
				"select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, nrPolaInfo, opisPolaInfo, sySlow, czyRejestrFK, czyRodzajDokumentu, oper, dataCzas from XIDokObceObiekty where OkresO=@0 AND GrupaDokRodzSystemu=@1 AND PodgrupaNrSystemu=@2 AND OdDnia=@3 AND NrPolaInfo=@4",
				new object[] {(!okresO.HasValue?DBNull.Value:(object)okresO),DbType.Int16, (!okresO.HasValue?1:2), (!grupaDokRodzSystemu.HasValue?DBNull.Value:(object)grupaDokRodzSystemu),DbType.StringFixedLength, (!grupaDokRodzSystemu.HasValue?1:1), (!podgrupaNrSystemu.HasValue?DBNull.Value:(object)podgrupaNrSystemu),DbType.StringFixedLength, (!podgrupaNrSystemu.HasValue?1:1), (!odDnia.HasValue?DBNull.Value:(object)odDnia),DbType.DateTime, (!odDnia.HasValue?1:4), (!nrPolaInfo.HasValue?DBNull.Value:(object)nrPolaInfo),DbType.Int16, (!nrPolaInfo.HasValue?1:2)}
			);
			XIDokObceObiekty xidokobceobiekty= null;
			// Only the first returned row is converted. When nothing matches, the method returns
			// null rather than an empty object.
			if (dt.Rows.Count > 0) xidokobceobiekty = DataRow2XIDokObceObiekty(dt.Rows[0]);
			return xidokobceobiekty;
		}

		// CZY ISTNIEJE ------------------------------------------------------------------------------------
		public static bool CzyIstnieje(int? okresO,char? grupaDokRodzSystemu,char? podgrupaNrSystemu,DateTime? odDnia,int? nrPolaInfo)
		{
			int q = 0;
			// Uses the same key filter and parameter triples as `DajObiekt`, but asks only for the
			// row count.
			q = baza.PolDajInt(
				"select count(*) from XIDokObceObiekty where OkresO=@0 AND GrupaDokRodzSystemu=@1 AND PodgrupaNrSystemu=@2 AND OdDnia=@3 AND NrPolaInfo=@4",
				new object[] {(!okresO.HasValue?DBNull.Value:(object)okresO),DbType.Int16, (!okresO.HasValue?1:2), (!grupaDokRodzSystemu.HasValue?DBNull.Value:(object)grupaDokRodzSystemu),DbType.StringFixedLength, (!grupaDokRodzSystemu.HasValue?1:1), (!podgrupaNrSystemu.HasValue?DBNull.Value:(object)podgrupaNrSystemu),DbType.StringFixedLength, (!podgrupaNrSystemu.HasValue?1:1), (!odDnia.HasValue?DBNull.Value:(object)odDnia),DbType.DateTime, (!odDnia.HasValue?1:4), (!nrPolaInfo.HasValue?DBNull.Value:(object)nrPolaInfo),DbType.Int16, (!nrPolaInfo.HasValue?1:2)}
			);
			// Reports whether at least one row matched; it does not say how many.
			return q > 0;
		}

		// DODANIE OBIEKTU ---------------------------------------------------------------------------------
		public bool Dopisz()
		{
			// Parameters @0–@8 come from the fields as triples. For strings the size is the text
			// length, so "abc" gives AnsiString, 3. @9 is always `upr.Login`, and DataCzas takes
			// the server's GetDate() rather than the `dataCzas` field.
			baza.PolBezW( 
				"insert into XIDokObceObiekty(OkresO, GrupaDokRodzSystemu, PodgrupaNrSystemu, OdDnia, NrPolaInfo, OpisPolaInfo, SySlow, CzyRejestrFK, CzyRodzajDokumentu, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, GetDate())",
				new object[] { ((object)okresO==null?DBNull.Value:(object)okresO),DbType.Int16, ((object)okresO==null)?1:2, ((object)grupaDokRodzSystemu==null?DBNull.Value:(object)grupaDokRodzSystemu),DbType.StringFixedLength, ((object)grupaDokRodzSystemu==null)?1:1, ((object)podgrupaNrSystemu==null?DBNull.Value:(object)podgrupaNrSystemu),DbType.StringFixedLength, ((object)podgrupaNrSystemu==null)?1:1, ((object)odDnia==null?DBNull.Value:(object)odDnia),DbType.DateTime, ((object)odDnia==null)?1:4, ((object)nrPolaInfo==null?DBNull.Value:(object)nrPolaInfo),DbType.Int16, ((object)nrPolaInfo==null)?1:2, ((object)opisPolaInfo==null?DBNull.Value:(object)opisPolaInfo),DbType.AnsiString, ((object)opisPolaInfo==null)?1:opisPolaInfo.Length, ((object)sySlow==null?DBNull.Value:(object)sySlow),DbType.AnsiString, ((object)sySlow==null)?1:sySlow.Length, ((object)czyRejestrFK==null?DBNull.Value:(object)czyRejestrFK),DbType.Boolean, ((object)czyRejestrFK==null)?1:1, ((object)czyRodzajDokumentu==null?DBNull.Value:(object)czyRodzajDokumentu),DbType.Boolean, ((object)czyRodzajDokumentu==null)?1:1, upr.Login, DbType.AnsiString, upr.Login.Length });
			// The result is true whenever `PolBezW` returns, so it does not show whether a row was
			// actually inserted.
			return true;
		}

		// MODYFIKUJ OBIEKT  -------------------------------------------------------------------------------
		public bool Modyfikuj()
		{
			// The SET values (@0–@9) and the WHERE key (@10–@14) are built from the same current
			// fields. The row is therefore found by the object's present key, and the key columns
			// are rewritten with their own values, so this method cannot move a row to a new key.
			baza.PolBezW( 
				"update XIDokObceObiekty set OkresO=@0, GrupaDokRodzSystemu=@1, PodgrupaNrSystemu=@2, OdDnia=@3, NrPolaInfo=@4, OpisPolaInfo=@5, SySlow=@6, CzyRejestrFK=@7, CzyRodzajDokumentu=@8, Oper=@9, DataCzas=GetDate() where OkresO=@10 and GrupaDokRodzSystemu=@11 and PodgrupaNrSystemu=@12 and OdDnia=@13 and NrPolaInfo=@14",
				new object[] { ((object)okresO==null?DBNull.Value:(object)okresO),DbType.Int16, ((object)okresO==null)?1:2, ((object)grupaDokRodzSystemu==null?DBNull.Value:(object)grupaDokRodzSystemu),DbType.StringFixedLength, ((object)grupaDokRodzSystemu==null)?1:1, ((object)podgrupaNrSystemu==null?DBNull.Value:(object)podgrupaNrSystemu),DbType.StringFixedLength, ((object)podgrupaNrSystemu==null)?1:1, ((object)odDnia==null?DBNull.Value:(object)odDnia),DbType.DateTime, ((object)odDnia==null)?1:4, ((object)nrPolaInfo==null?DBNull.Value:(object)nrPolaInfo),DbType.Int16, ((object)nrPolaInfo==null)?1:2, ((object)opisPolaInfo==null?DBNull.Value:(object)opisPolaInfo),DbType.AnsiString, ((object)opisPolaInfo==null)?1:opisPolaInfo.Length, ((object)sySlow==null?DBNull.Value:(object)sySlow),DbType.AnsiString, ((object)sySlow==null)?1:sySlow.Length, ((object)czyRejestrFK==null?DBNull.Value:(object)czyRejestrFK),DbType.Boolean, ((object)czyRejestrFK==null)?1:1, ((object)czyRodzajDokumentu==null?DBNull.Value:(object)czyRodzajDokumentu),DbType.Boolean, ((object)czyRodzajDokumentu==null)?1:1, upr.Login, DbType.AnsiString, upr.Login.Length, ((object)okresO==null?DBNull.Value:(object)okresO),DbType.Int16, ((object)okresO==null)?1:2, ((object)grupaDokRodzSystemu==null?DBNull.Value:(object)grupaDokRodzSystemu),DbType.StringFixedLength, ((object)grupaDokRodzSystemu==null)?1:1, ((object)podgrupaNrSystemu==null?DBNull.Value:(object)podgrupaNrSystemu),DbType.StringFixedLength, ((object)podgrupaNrSystemu==null)?1:1, ((object)odDnia==null?DBNull.Value:(object)odDnia),DbType.DateTime, ((object)odDnia==null)?1:4, ((object)nrPolaInfo==null?DBNull.Value:(object)nrPolaInfo),DbType.Int16, ((object)nrPolaInfo==null)?1:2 });
			return true;
		}

		// USUN OBIEKT  ------------------------------------------------------------------------------------
		public bool Usun()
		{
			// Holds whether `OtworzTransakcje` reported opening a transaction. Only then does this
			// method commit or roll back and close the connection.
			bool transakcja;
			baza.OtworzPolaczenie();
			transakcja = baza.OtworzTransakcje();
			// Keeps the in-memory fields in line with what the update below writes, so the object
			// shows who removed it; the database itself takes the time from GetDate().
			oper = upr.Login;
			dataCzas = System.DateTime.Now;
			try
			{
				// The update runs before the delete, inside the same transaction, so the row
				// carries the current login and time in Oper and DataCzas at the moment it is
				// deleted.
				Modyfikuj();
				// Deletes by the same five key values that the update just matched.
				baza.PolBezW( 
					"delete from XIDokObceObiekty where OkresO=@0 and GrupaDokRodzSystemu=@1 and PodgrupaNrSystemu=@2 and OdDnia=@3 and NrPolaInfo=@4 ",
					new object[] { ((object)okresO==null?DBNull.Value:(object)okresO),DbType.Int16, ((object)okresO==null)?1:2, ((object)grupaDokRodzSystemu==null?DBNull.Value:(object)grupaDokRodzSystemu),DbType.StringFixedLength, ((object)grupaDokRodzSystemu==null)?1:1, ((object)podgrupaNrSystemu==null?DBNull.Value:(object)podgrupaNrSystemu),DbType.StringFixedLength, ((object)podgrupaNrSystemu==null)?1:1, ((object)odDnia==null?DBNull.Value:(object)odDnia),DbType.DateTime, ((object)odDnia==null)?1:4, ((object)nrPolaInfo==null?DBNull.Value:(object)nrPolaInfo),DbType.Int16, ((object)nrPolaInfo==null)?1:2 });
				// Commits and closes only when this call opened the transaction. Otherwise the
				// transaction and connection are left as they are.
				if (transakcja) {
					baza.ZamknijTransakcje( true );
					baza.ZamknijPolaczenie();
				}
			}
			catch (Exception ex)
			{
				// On any failure during the update or delete, it rolls back (again only when it
				// opened the transaction) and then rethrows to the caller.
				if (transakcja) {
					baza.ZamknijTransakcje( false );
					baza.ZamknijPolaczenie();
				}
				throw ex;
			}
			return true;
		}

		// DataRow2Obiekt ----------------------------------------------------------------------------------
		public static XIDokObceObiekty DataRow2XIDokObceObiekty(System.Data.DataRow dr)
		{
			// The outer try returns null if even creating the object fails. The per-column tries
			// below keep one unreadable column from discarding the others.
			try 
			{
				XIDokObceObiekty xidokobceobiekty = new XIDokObceObiekty();
				// Numbers are parsed from their text form. A missing column or text that will not
				// parse throws, which the empty catch swallows, so the field stays null.
				try { xidokobceobiekty.okresO = dr.IsNull("OkresO") ? (int?)null : int.Parse(dr["OkresO"].ToString()); } catch { }
				// Takes the first character of the text value. An empty value throws on [0], which
				// is caught, so the field stays null.
				try { xidokobceobiekty.grupaDokRodzSystemu = dr.IsNull("GrupaDokRodzSystemu") ? (char?)null : dr["GrupaDokRodzSystemu"].ToString()[0]; } catch { }
				try { xidokobceobiekty.podgrupaNrSystemu = dr.IsNull("PodgrupaNrSystemu") ? (char?)null : dr["PodgrupaNrSystemu"].ToString()[0]; } catch { }
				// Round-trips the date through `ToString` and `DateTime.Parse`, both in the
				// current culture, so the parsed value is only as precise as that text form.
				try { xidokobceobiekty.odDnia = dr.IsNull("OdDnia") ? (DateTime?)null :  DateTime.Parse(dr["OdDnia"].ToString()); } catch { }
				try { xidokobceobiekty.nrPolaInfo = dr.IsNull("NrPolaInfo") ? (int?)null : int.Parse(dr["NrPolaInfo"].ToString()); } catch { }
				try { xidokobceobiekty.opisPolaInfo = dr.IsNull("OpisPolaInfo") ? null : dr["OpisPolaInfo"].ToString(); } catch { }
				try { xidokobceobiekty.sySlow = dr.IsNull("SySlow") ? null : dr["SySlow"].ToString(); } catch { }
				// A Boolean column's `ToString` gives "True" or "False", which `bool.Parse` reads
				// back. Any other text leaves the field null.
				try { xidokobceobiekty.czyRejestrFK = dr.IsNull("CzyRejestrFK") ? (bool?)null : bool.Parse(dr["CzyRejestrFK"].ToString()); } catch { }
				try { xidokobceobiekty.czyRodzajDokumentu = dr.IsNull("CzyRodzajDokumentu") ? (bool?)null : bool.Parse(dr["CzyRodzajDokumentu"].ToString()); } catch { }
				try { xidokobceobiekty.oper = dr.IsNull("Oper") ? null : dr["Oper"].ToString(); } catch { }
				try { xidokobceobiekty.dataCzas = dr.IsNull("DataCzas") ? (DateTime?)null :  DateTime.Parse(dr["DataCzas"].ToString()); } catch { }

				return xidokobceobiekty;
      }
			catch
			{
				return null;
			}
		}

		// SzukajPozWTab -----------------------------------------------------------------------------------
		public static int SzukajPozWDT(XIDokObceObiekty x, DataTable dt)
		{
			// A null object is reported like a missing row, as -1.
			if (x == null) return -1;
			int i = 0;
			// Scans the rows in order, comparing the five key columns by their string forms, and
			// stops at the first row where all five match. Dates therefore match only when both
			// sides format to the same text.
			while (i < dt.Rows.Count && (
				dt.Rows[i]["OkresO"].ToString() != x.okresO.ToString() ||
				dt.Rows[i]["GrupaDokRodzSystemu"].ToString() != x.grupaDokRodzSystemu.ToString() ||
				dt.Rows[i]["PodgrupaNrSystemu"].ToString() != x.podgrupaNrSystemu.ToString() ||
				dt.Rows[i]["OdDnia"].ToString() != x.odDnia.ToString() ||
				dt.Rows[i]["NrPolaInfo"].ToString() != x.nrPolaInfo.ToString()))
			{i++;}
			// Running past the last row means no match; otherwise the index of the matching row is
			// returned.
			return (i == dt.Rows.Count) ? -1 : i;
		}

		// SzukajPozWTabPoKol ------------------------------------------------------------------------------
		public static XIDokObceObiekty SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
		{
			try 
			{
				int i = 0;
				// A linear scan that compares the named column's text with `wartKolumny` exactly,
				// including case, and stops at the first equal row.
				while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
				{ i++; }
				// An unknown column name throws inside the loop and, like no match, ends in null
				// through the catch below.
				if (i == dt.Rows.Count) return null; // nie znalazl
				return (XIDokObceObiekty.DataRow2XIDokObceObiekty(dt.Rows[i]));
			}
			catch
			{
				return null;
			}
		}
			#region IKlasaDziedzinowa Members

		/// <summary>
		/// Pobieranie obiektu na podstawie klucza nie jest obsługiwane
		/// </summary>
		/// <param name="klucz">Klucz obiektu</param>
		/// <returns>Zawsze null</returns>
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
		{
			return null;
		}

		/// <summary>
		/// Sprawdzanie poprawności klucza nie jest obsługiwane
		/// </summary>
		/// <param name="klucz">Sprawdzany klucz</param>
		/// <returns>Zawsze false</returns>
		public bool I_SprawdzPoprawnosc(string klucz)
		{
			return false;
		}

		/// <summary>
		/// Pobieranie opisu obiektu na podstawie klucza nie jest obsługiwane
		/// </summary>
		/// <param name="klucz">Klucz obiektu</param>
		/// <returns>Zawsze pusty tekst</returns>
		public string I_PobierzOpis(string klucz)
		{
			return "";
		}

		/// <summary>
		/// Tworzenie klucza nie jest obsługiwane
		/// </summary>
		/// <returns>Zawsze pusty tekst</returns>
		public string I_DajKlucz()
		{
      return "";
		}

			#endregion

    /// <summary>
    /// Like `DajWszystko`, but limited to one value of OkresO, sent as Int32 with size 4.
    /// </summary>
    public static System.Data.DataSet DajWszystkoOkresO(System.Data.DataSet ds, int okresO)
    {
      // The trailing value, DbType and size are passed straight to `PolDajDS_DA` as the single
      // parameter triple for @0.
      baza.PolDajDS_DA(
        "select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, nrPolaInfo, opisPolaInfo, sySlow, czyRejestrFK, czyRodzajDokumentu, oper, dataCzas from XIDokObceObiekty where OkresO=@0",
        "XIDokObceObiekty", ds, okresO, System.Data.DbType.Int32, 4);

      // Sets the same five-column primary key as `DajWszystko`, so both loaders give tables that
      // behave alike.
      ds.Tables["XIDokObceObiekty"].PrimaryKey = new System.Data.DataColumn[] { ds.Tables["XIDokObceObiekty"].Columns["OkresO"], ds.Tables["XIDokObceObiekty"].Columns["GrupaDokRodzSystemu"], ds.Tables["XIDokObceObiekty"].Columns["PodgrupaNrSystemu"], ds.Tables["XIDokObceObiekty"].Columns["OdDnia"], ds.Tables["XIDokObceObiekty"].Columns["NrPolaInfo"] };
      return ds;
    }

    /// <summary>
    /// Wczytuje wszystkie rekordy z podanego okresu
    /// </summary>
    /// <param name="okresO"></param>
    /// <param name="ds"></param>
    /// <returns></returns>
    public static System.Data.DataSet DajWszystkoWOkresie(int okresO, System.Data.DataSet ds)
    {

      // Same filter as `DajWszystkoOkresO`, but the parameter is sent as Int16 with size 2.
      baza.PolDajDS_DA(
        @"select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, nrPolaInfo, opisPolaInfo, sySlow, czyRejestrFK, czyRodzajDokumentu, oper, dataCzas from XIDokObceObiekty
            WHERE okresO = @0",
        "XIDokObceObiekty", ds,
        okresO, System.Data.DbType.Int16, 2);

      ds.Tables["XIDokObceObiekty"].PrimaryKey = new System.Data.DataColumn[] { ds.Tables["XIDokObceObiekty"].Columns["OkresO"], ds.Tables["XIDokObceObiekty"].Columns["GrupaDokRodzSystemu"], ds.Tables["XIDokObceObiekty"].Columns["PodgrupaNrSystemu"], ds.Tables["XIDokObceObiekty"].Columns["OdDnia"], ds.Tables["XIDokObceObiekty"].Columns["NrPolaInfo"] };
      return ds;
    }

    /// <summary>
    /// Dajemy tylko 1 rekord: najwcześniejszy od podanego dnia z ustawionym CzyRejestrFK
    /// </summary>
    /// <param name="okresO"></param>
    /// <param name="grupaDokRodzSystemu"></param>
    /// <param name="podgrupaNrSystemu"></param>
    /// <param name="odDnia"></param>
    /// <returns></returns>
    public static XIDokObceObiekty DajObiektDataZmianyWiekszaOdCzyRejFKTrue(int? okresO, char? grupaDokRodzSystemu, char? podgrupaNrSystemu, DateTime? odDnia)
    {
      // Takes rows with czyRejestrFK = 1 and OdDnia on or after the given date, earliest first.
      // For example, with rows on days 10, 20 and 30 and a request for day 15, the rows come back
      // as 20 and 30, and day 20 is kept.
      DataTable dt = baza.PolDajDT_DA(
        "select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, nrPolaInfo, opisPolaInfo, sySlow, czyRejestrFK, czyRodzajDokumentu, oper, dataCzas from XIDokObceObiekty where OkresO=@0 AND GrupaDokRodzSystemu=@1 AND PodgrupaNrSystemu=@2 AND OdDnia>=@3 AND czyRejestrFK=1 order by OdDnia asc",
        new object[] { okresO, DbType.Int16, okresO, (!grupaDokRodzSystemu.HasValue ? DBNull.Value : (object)grupaDokRodzSystemu), DbType.StringFixedLength, (!grupaDokRodzSystemu.HasValue ? 1 : 1), (!podgrupaNrSystemu.HasValue ? DBNull.Value : (object)podgrupaNrSystemu), DbType.StringFixedLength, (!podgrupaNrSystemu.HasValue ? 1 : 1), (!odDnia.HasValue ? DBNull.Value : (object)odDnia), DbType.DateTime, (!odDnia.HasValue ? 1 : 4) }
      );
      // Only the earliest qualifying row is converted; null means no row at or after the date has
      // czyRejestrFK set.
      XIDokObceObiekty xidokumobceiobiekty = null;
      if (dt.Rows.Count > 0) xidokumobceiobiekty = XIDokObceObiekty.DataRow2XIDokObceObiekty(dt.Rows[0]);
      return xidokumobceiobiekty;
    }

    /// <summary>
    /// Dla podanego nrPolaInfo daje rekord obowiązujący w danym dniu dokumentu. 
    /// </summary>
    /// <param name="okresO"></param>
    /// <param name="grupaDokRodzSystemu"></param>
    /// <param name="podgrupaNrSystemu"></param>
    /// <param name="odDnia"></param>
    /// <param name="nrPolaInfo"></param>
    /// <returns></returns>
    public static XIDokObceObiekty DajObiektDataZmianyWiekszaRownaOd(int? okresO, char? grupaDokRodzSystemu, char? podgrupaNrSystemu, DateTime? odDnia, int nrPolaInfo)
    {
      // Selects rows for one NrPolaInfo whose OdDnia is on or before the given date, latest first.
      // With rows on days 10, 20 and 30, a request for day 25 picks day 20, and a request for day
      // 5 finds nothing.
      DataTable dt = baza.PolDajDT_DA(
        "select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, nrPolaInfo, opisPolaInfo, sySlow, czyRejestrFK, czyRodzajDokumentu, oper, dataCzas from XIDokObceObiekty where OkresO=@0 AND GrupaDokRodzSystemu=@1 AND PodgrupaNrSystemu=@2 AND OdDnia<=@3 AND NrPolaInfo=@4 order by OdDnia desc",
        new object[] { okresO, DbType.Int16, okresO, (!grupaDokRodzSystemu.HasValue ? DBNull.Value : (object)grupaDokRodzSystemu), DbType.StringFixedLength, (!grupaDokRodzSystemu.HasValue ? 1 : 1), (!podgrupaNrSystemu.HasValue ? DBNull.Value : (object)podgrupaNrSystemu), DbType.StringFixedLength, (!podgrupaNrSystemu.HasValue ? 1 : 1), (!odDnia.HasValue ? DBNull.Value : (object)odDnia), DbType.DateTime, (!odDnia.HasValue ? 1 : 4), nrPolaInfo, DbType.Int32, nrPolaInfo }
      );
      XIDokObceObiekty xidokumobceiobiekty = null;
      // The first row is the one in force on the given date; null means the field had no entry yet
      // at that date.
      if (dt.Rows.Count > 0) xidokumobceiobiekty = XIDokObceObiekty.DataRow2XIDokObceObiekty(dt.Rows[0]);
      return xidokumobceiobiekty;
    }


    /// <summary>
    /// Daje wszystkie pola dla podanej grupy
    /// </summary>
    /// <param name="pGrupa"></param>
    /// <param name="ds"></param>
    /// <returns></returns>
    public static System.Data.DataSet DajWszystkoDlaGrupy(XIDokObceGrupy pGrupa, System.Data.DataSet ds)
    {
      // The four group key values are read out of `pGrupa` before the query. The group's
      // `ValidFrom` supplies the exact OdDnia to match.
      int okresO = pGrupa.okresO.Value;
      char grupaDokRodzSystemu = pGrupa.grupaDokRodzSystemu.Value;
      char podgrupaNrSystemu = pGrupa.podgrupaNrSystemu.Value;
      System.DateTime odDnia = pGrupa.ValidFrom.Value;
      // Loads every NrPolaInfo entry of the group as of exactly that OdDnia, using four parameter
      // triples: Int16 size 2, two one-character fields, and DateTime size 4.
      baza.PolDajDS_DA(
      @"select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, nrPolaInfo, opisPolaInfo, sySlow, czyRejestrFK, czyRodzajDokumentu, oper, dataCzas from XIDokObceObiekty
            WHERE okresO = @0 AND grupaDokRodzSystemu = @1 AND podgrupaNrSystemu = @2 AND odDnia = @3",
        "XIDokObceObiekty", ds,
        okresO, System.Data.DbType.Int16, 2, grupaDokRodzSystemu, System.Data.DbType.StringFixedLength, 1, podgrupaNrSystemu, System.Data.DbType.StringFixedLength, 1, odDnia, System.Data.DbType.DateTime, 4);

      ds.Tables["XIDokObceObiekty"].PrimaryKey = new System.Data.DataColumn[] { ds.Tables["XIDokObceObiekty"].Columns["OkresO"], ds.Tables["XIDokObceObiekty"].Columns["GrupaDokRodzSystemu"], ds.Tables["XIDokObceObiekty"].Columns["PodgrupaNrSystemu"], ds.Tables["XIDokObceObiekty"].Columns["OdDnia"], ds.Tables["XIDokObceObiekty"].Columns["NrPolaInfo"] };
      return ds;
    }




    /// <summary>
    /// Daje pierwszy rekord grupy o podanej wartości czyRodzajDokumentu
    /// </summary>
    /// <param name="okresO"></param>
    /// <param name="grupaDokRodzSystemu"></param>
    /// <param name="podgrupaNrSystemu"></param>
    /// <param name="odDnia"></param>
    /// <param name="czyRodzajDokumentu"></param>
    /// <returns></returns>
    public static XIDokObceObiekty DajObiekt(int? okresO, char? grupaDokRodzSystemu, char? podgrupaNrSystemu, DateTime? odDnia, bool czyRodzajDokumentu)
    {
      // Matches the group's four key values and the given czyRodzajDokumentu flag, sent as Boolean
      // with size 1. There is no ORDER BY, so when several rows match, the database decides which
      // comes first.
      DataTable dt = baza.PolDajDT_DA(
        "select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, nrPolaInfo, opisPolaInfo, sySlow, czyRejestrFK, czyRodzajDokumentu, oper, dataCzas from XIDokObceObiekty where OkresO=@0 AND GrupaDokRodzSystemu=@1 AND PodgrupaNrSystemu=@2 AND OdDnia=@3 AND czyRodzajDokumentu=@4",
        new object[] { (!okresO.HasValue ? DBNull.Value : (object)okresO), DbType.Int16, (!okresO.HasValue ? 1 : 2), (!grupaDokRodzSystemu.HasValue ? DBNull.Value : (object)grupaDokRodzSystemu), DbType.StringFixedLength, (!grupaDokRodzSystemu.HasValue ? 1 : 1), (!podgrupaNrSystemu.HasValue ? DBNull.Value : (object)podgrupaNrSystemu), DbType.StringFixedLength, (!podgrupaNrSystemu.HasValue ? 1 : 1), (!odDnia.HasValue ? DBNull.Value : (object)odDnia), DbType.DateTime, (!odDnia.HasValue ? 1 : 4), czyRodzajDokumentu, DbType.Boolean, 1 }
      );
      XIDokObceObiekty xidokobceobiekty = null;
      // Only the first returned row is converted; null means no row of the group has that flag
      // value.
      if (dt.Rows.Count > 0) xidokobceobiekty = XIDokObceObiekty.DataRow2XIDokObceObiekty(dt.Rows[0]);
      return xidokobceobiekty;
    }






  }
}
