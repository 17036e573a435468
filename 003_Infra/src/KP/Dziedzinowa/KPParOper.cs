/*
 * Maps rows of the KPParOper table, keyed by OkresO, SyParam and Operatr together, to objects and
 * back. The static baza and upr must be set through SetBaza and SetUprawnienia before use. Reads
 * go through DataRow2KPParOper, and Usun stamps the row with Modyfikuj before deleting it in one
 * transaction. The Odwolania_do_procedur region treats KPParOper rows as per-operator overrides of
 * KPParGlob: it uses a LEFT OUTER JOIN on OkresO and SyParam for one operator, and COALESCE takes
 * the operator's value where one exists and the global value otherwise.
 */
using System; 
using System.Linq;
using System.Text;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.KP.Dziedzinowa
{
  /// <summary>
  /// Urzutuje tabelę slownikową KPParOper
  /// </summary>
  [InitDb]
  [InitUpr]
  public class KPParOper : IKlasaDziedzinowa
  {
    /// <summary>
    /// Obiekt dostepdu do bazy
    /// </summary>
    static DostepBd baza;
    /// <summary>
    /// Obiekt uprawnien
    /// </summary>
    static Uprawnienia upr;
    /// <summary>
    /// Ustawis objekt bazy na rzecz klasy
    /// </summary>
    public static void SetBaza(DostepBd baza1)
    { baza = baza1; }
    /// <summary>
    /// Ustawis objekt upr na rzecz klasy
    /// </summary>
    public static void SetUprawnienia(Uprawnienia upr1)
    { upr = upr1; }
    /// <summary>
    /// okresO is held as int?, but every query binds it as DbType.Int16.
    /// </summary>
    public int? okresO = null;
    public string syParam = null;
    public string operatr = null;
    public string tekstParam = null;
    /// <summary>
    /// As with the insert and update below, the stored Oper and DataCzas come from upr.Login and
    /// GetDate(), not from these fields.
    /// </summary>
    public string oper = null;
    public DateTime? dataCzas = null;
    public KPParOper(int? okresO, string syParam, string operatr, string tekstParam, string oper, DateTime? dataCzas)
    {
      this.okresO = okresO;
      this.syParam = syParam;
      this.operatr = operatr;
      this.tekstParam = tekstParam;
      this.oper = oper;
      this.dataCzas = dataCzas;
    }
    public KPParOper() { }
    /// <summary>
    /// Pobiera wszystkie wiersze z tabeli KPParOper do DataSet
    /// </summary>
    public static DataSet DajWszystko(DataSet ds)
    {
      baza.PolDajDS_DA(@"select okresO, syParam, operatr, tekstParam, oper, dataCzas from KPParOper", "KPParOper", ds);
      // The three key columns together form the DataTable primary key, so Rows.Find takes three
      // values in this order. Setting the key throws if the loaded rows repeat a combination.
      ds.Tables["KPParOper"].PrimaryKey = new DataColumn[] { ds.Tables["KPParOper"].Columns["OkresO"], ds.Tables["KPParOper"].Columns["SyParam"], ds.Tables["KPParOper"].Columns["Operatr"] };
      return ds;
    }
    /// <summary>
    /// Pobiera poszczególny wiersz instancji do klasy KPParOper na podstawie klucza głównego
    /// </summary>
    public static KPParOper DajObiekt(int? okresO, string syParam, string operatr)
    {
      // Each string parameter is sized by its length, or by 1 when it is null and sent as
      // DBNull.Value. All three key parts must match; only the first row is converted, and null is
      // returned when no row matches.
      DataTable dt = baza.PolDajDT_DA(@"select okresO, syParam, operatr, tekstParam, oper, dataCzas from KPParOper where OkresO=@0 AND SyParam=@1 AND Operatr=@2",
         okresO==null ? DBNull.Value : (object) okresO, DbType.Int16, okresO==null ? 1 : 2, syParam == null ? DBNull.Value : (object)syParam, DbType.AnsiString, syParam == null ? 1 : syParam.Length, operatr == null ? DBNull.Value : (object)operatr, DbType.AnsiString, operatr == null ? 1 : operatr.Length);
      KPParOper parOper = null;
      if (dt.Rows.Count > 0) parOper = DataRow2KPParOper(dt.Rows[0]);
      return parOper;
    }
    /// <summary>
    /// Sprawdza czy instancja parOper istnieje
    /// </summary>
    public static bool CzyIstnieje(int? okresO, string syParam, string operatr)
    {
      int ile = 0;
      // Counts the rows that match all three key parts; any count above zero means the row exists.
      ile = baza.PolDajInt(@"select count(*) from KPParOper where OkresO=@0 AND SyParam=@1 AND Operatr=@2", okresO==null ? DBNull.Value : (object) okresO, DbType.Int16, okresO==null ? 1 : 2, syParam == null ? DBNull.Value : (object)syParam, DbType.AnsiString, syParam == null ? 1 : syParam.Length, operatr == null ? DBNull.Value : (object)operatr, DbType.AnsiString, operatr == null ? 1 : operatr.Length);
      return ile > 0;
    }
    /// <summary>
    /// Wstawia instancję tabeli do bazy
    /// </summary>
    public bool Dopisz()
    {
      baza.PolBezW("insert into KPParOper(OkresO, SyParam, Operatr, TekstParam, Oper, DataCzas) values (@0, @1, @2, @3, @4, GetDate())", okresO==null ? DBNull.Value : (object) okresO, DbType.Int16, okresO==null ? 1 : 2, syParam == null ? DBNull.Value : (object)syParam, DbType.AnsiString, syParam == null ? 1 : syParam.Length, operatr == null ? DBNull.Value : (object)operatr, DbType.AnsiString, operatr == null ? 1 : operatr.Length, tekstParam == null ? DBNull.Value : (object)tekstParam, DbType.AnsiString, tekstParam == null ? 1 : tekstParam.Length, upr.Login, DbType.AnsiString, upr.Login.Length
      );
      return true;
    }
    /// <summary>
    /// Modyfikuje instancję tabeli w bazie
    /// </summary>
    public bool Modyfikuj()
    {
      // The key is bound twice from the same fields, as @0 to @2 in SET and @5 to @7 in WHERE. In
      // effect only TekstParam, Oper and DataCzas change, and a row cannot be moved to a new key
      // this way.
      baza.PolBezW("update KPParOper set OkresO=@0, SyParam=@1, Operatr=@2, TekstParam=@3, Oper=@4, DataCzas=GetDate() where OkresO=@5 and SyParam=@6 and Operatr=@7", okresO==null ? DBNull.Value : (object) okresO, DbType.Int16, okresO==null ? 1 : 2, syParam == null ? DBNull.Value : (object)syParam, DbType.AnsiString, syParam == null ? 1 : syParam.Length, operatr == null ? DBNull.Value : (object)operatr, DbType.AnsiString, operatr == null ? 1 : operatr.Length, tekstParam == null ? DBNull.Value : (object)tekstParam, DbType.AnsiString, tekstParam == null ? 1 : tekstParam.Length, upr.Login, DbType.AnsiString, upr.Login.Length, okresO==null ? DBNull.Value : (object) okresO, DbType.Int16, okresO==null ? 1 : 2, syParam == null ? DBNull.Value : (object)syParam, DbType.AnsiString, syParam == null ? 1 : syParam.Length, operatr == null ? DBNull.Value : (object)operatr, DbType.AnsiString, operatr == null ? 1 : operatr.Length
      );
      return true;
    }
    /// <summary>
    /// Usuwa instancję tabeli z bazy
    /// </summary>
    public bool Usun()
    {
      baza.OtworzPolaczenie();
      // The commit, rollback and close below run only when OtworzTransakcje returns true.
      bool czyByloOtwarte = baza.OtworzTransakcje();
      oper = upr.Login;
      dataCzas = DateTime.Now;
      try
      {
        // The update runs first, so the deleting login and time are written within the same
        // transaction as the delete.
        Modyfikuj();
        baza.PolBezW("delete from KPParOper where OkresO=@0 and SyParam=@1 and Operatr=@2 ", okresO==null ? DBNull.Value : (object) okresO, DbType.Int16, okresO==null ? 1 : 2, syParam == null ? DBNull.Value : (object)syParam, DbType.AnsiString, syParam == null ? 1 : syParam.Length, operatr == null ? DBNull.Value : (object)operatr, DbType.AnsiString, operatr == null ? 1 : operatr.Length);
      
       if( czyByloOtwarte)
          {
             baza.ZamknijTransakcje(true);
             baza.ZamknijPolaczenie();
          }
      }
      catch(Exception ex)
       {
         if( czyByloOtwarte)
          {
             baza.ZamknijTransakcje(false);
             baza.ZamknijPolaczenie();
          }
       
          // The exception reaches the caller after the rollback, if a rollback was done here.
          throw ex;
       }
      return true;
    }
    /// <summary>
    /// Konwertuje DataRow do klasy KPParOper
    /// </summary>
    public static KPParOper DataRow2KPParOper( DataRow dr )
    {
      try
      {
        KPParOper parOper = new KPParOper();
        // Each field is read in its own try, so a failed parse or a missing column leaves only
        // that field null. OkresO and DataCzas round-trip through text using the current culture.
        try { parOper.okresO =    dr.IsNull("OkresO") ? (int?)null :    int.Parse( dr["OkresO"].ToString() ); } catch { }
        try { parOper.syParam =    dr.IsNull("SyParam") ? null :    dr["SyParam"].ToString(); } catch { }
        try { parOper.operatr =    dr.IsNull("Operatr") ? null :    dr["Operatr"].ToString(); } catch { }
        try { parOper.tekstParam =    dr.IsNull("TekstParam") ? null :    dr["TekstParam"].ToString(); } catch { }
        try { parOper.oper =    dr.IsNull("Oper") ? null :    dr["Oper"].ToString(); } catch { }
        try { parOper.dataCzas =    dr.IsNull("DataCzas") ? (DateTime?)null :    DateTime.Parse( dr["DataCzas"].ToString() ); } catch { }
        return parOper;
      }
      catch
      {
        return null;
      }
    }
    /// <summary>
    /// Szuka pozycji w tabeli po kolumnach OkresO, SyParam, Operatr
    /// </summary>
    public static int SzukajPozWDT(KPParOper x, DataTable dt)
    {
      if (x != null)
      {
        int i = 0;
        // A row matches only when all three key texts are equal. A null okresO becomes an empty
        // string and matches a DBNull cell. A null syParam or operatr is compared as null against
        // the cell's text, which is never null, so it matches no row.
        while (i < dt.Rows.Count && (dt.Rows[i]["OkresO"].ToString() != x.okresO.ToString() || dt.Rows[i]["SyParam"].ToString() != x.syParam || dt.Rows[i]["Operatr"].ToString() != x.operatr)) { i++; }
        return i == dt.Rows.Count ? -1 : i;
      }
      return -1;
    }
    /// <summary>
    /// Szuka pozycji w tabeli po wybranej kolumnie i wartosci
    /// </summary>
    public static KPParOper SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
    {
      try
      {
        int i = 0;
        while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny) { i++; }
        if (i == dt.Rows.Count) return null;
        return DataRow2KPParOper(dt.Rows[i]);

      }
      catch
      {
        return null;
      }
    }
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
    #region Odwolania_do_procedur
    /// <summary>
    /// Returns TekstParam for syParam, taking the value from the operator's KPParOper row when that
    /// row has non-null text and from KPParGlob otherwise. For example, with global text g and an
    /// override o for operator A, A gets o and any other operator gets g. syParam and oper must be
    /// non-null, because their Length sizes the parameters. Null is returned when KPParGlob has no
    /// row for syParam.
    /// </summary>
    public static string DajWartoscParametruWgOperLubGlob(string syParam, string oper)
    {
      string sql =
      @"SELECT	Glob.OkresO, Glob.SyParam, COALESCE(Oper.Operatr, @1) Operatr, COALESCE(Oper.TekstParam, Glob.TekstParam) TekstParam, COALESCE(Oper.Oper, Glob.Oper) Oper, COALESCE(Oper.DataCzas, Glob.DataCzas) DataCzas
FROM	KPParGlob Glob
LEFT OUTER JOIN KPParOper Oper
	ON	Oper.OkresO = Glob.OkresO
	AND	Oper.SyParam = Glob.SyParam
	AND Oper.Operatr = @1
WHERE	Glob.SyParam = @0";
      string result = null;
      using (IDataReader dr = baza.PolDajDataReader(sql, syParam, DbType.AnsiString, syParam.Length, oper, DbType.AnsiString, oper.Length))
      {
        if (dr.Read())
        {

          // Only the first returned row is read; column 3 is the coalesced TekstParam.
          result = dr.GetString(3);
        }
        
      }
      return result;
    }

    /// <summary>
    /// Reads the operator's own text for OkresO 0 only, with no fallback to KPParGlob, and returns
    /// null when that row is absent. Both arguments must be non-null, because their lengths size
    /// the parameters.
    /// </summary>
    public static string DajWartoscParametru(string syParam, string oper)
    {
      string sql =
      @"SELECT	TekstParam
FROM	KPParOper
WHERE	OkresO = 0
    AND SyParam = @0
    AND Operatr = @1";

      string result = null;
      using (IDataReader dr = baza.PolDajDataReader(sql, syParam, DbType.AnsiString, syParam.Length, oper, DbType.AnsiString, oper.Length))
      {
        if (dr.Read())
        {

          result = dr.GetString(0);
        }
        
      }
      return result;
    }

    /// <summary>
    /// Uses the same override join for a single OkresO and returns the result as a KPParOper.
    /// Operatr is coalesced to the requested operatr, so the object names that operator even when
    /// it holds the global text. Null is returned when KPParGlob has no row for this OkresO and
    /// SyParam.
    /// </summary>
    public static KPParOper DajObiektLubDajWgParGlob(int? okresO, string syParam, string operatr)
    {
      string sql =
      @"SELECT	Glob.OkresO, Glob.SyParam, COALESCE(Oper.Operatr, @2) Operatr, COALESCE(Oper.TekstParam, Glob.TekstParam) TekstParam, COALESCE(Oper.Oper, Glob.Oper) Oper, COALESCE(Oper.DataCzas, Glob.DataCzas) DataCzas
FROM	KPParGlob Glob
LEFT OUTER JOIN KPParOper Oper
	ON	Oper.OkresO = Glob.OkresO
	AND	Oper.SyParam = Glob.SyParam
	AND Oper.Operatr = @2
WHERE	Glob.SyParam = @1
    AND Glob.OkresO = @0";
      DataTable dt = baza.PolDajDT_DA(sql, okresO==null ? DBNull.Value : (object) okresO, DbType.Int16, okresO==null ? 1 : 2, syParam == null ? DBNull.Value : (object)syParam, DbType.AnsiString, syParam == null ? 1 : syParam.Length, operatr == null ? DBNull.Value : (object)operatr, DbType.AnsiString, operatr == null ? 1 : operatr.Length);
      KPParOper parOper = null;
      if (dt.Rows.Count > 0) parOper = DataRow2KPParOper(dt.Rows[0]);
      return parOper;
    }
    /// <summary>
    /// Loads every KPParGlob row with Status 'usr' into the XParGlob table of ds, overlaying the
    /// operator's TekstParam, Oper and DataCzas where an override row exists. Status gets a dash
    /// and the operator name appended only when the override text is non-null and non-empty, so
    /// 'usr' becomes 'usr-A' for operator A. operatr must be non-null.
    /// </summary>
    public static DataSet DajWszystkoJakoXParGlob(string operatr, DataSet ds)
    {
      string sql =
      @"SELECT	Glob.OkresO, Glob.SyParam, Glob.Typ, Glob.NaParam, Glob.SyGrupy, Glob.NaGrupy, COALESCE(Oper.TekstParam, Glob.TekstParam) TekstParam, Glob.DodOpisParam, Glob.TabelaListaWartosci, CASE WHEN Oper.TekstParam IS NOT NULL AND Oper.TekstParam <> '' THEN Glob.[Status] + '-' + Oper.Operatr ELSE Glob.[Status] END [Status], Glob.Aktywna, COALESCE(Oper.Oper, Glob.Oper) Oper, COALESCE(Oper.DataCzas, Glob.DataCzas) DataCzas
FROM	KPParGlob Glob
LEFT OUTER JOIN KPParOper Oper
	ON	Oper.OkresO = Glob.OkresO
	AND	Oper.SyParam = Glob.SyParam
	AND Oper.Operatr = @0
WHERE   Glob.[Status] = 'usr'";
      baza.PolDajDS_DA(sql, "XParGlob", ds, operatr, DbType.AnsiString, operatr.Length);
      return ds;
    }
    #endregion
  }
}
