/*
 * Maps rows of the KPLimityZUSNiepelnosp table, keyed by RokMiesiac, to objects and back. The
 * static baza and upr must be set through SetBaza and SetUprawnienia before use, because every
 * method queries through baza and the writes read upr.Login. Reads either fill a DataSet table or
 * turn one row into an instance through DataRow2KPLimityZUSNiepelnosp. The instance methods
 * Dopisz, Modyfikuj and Usun write the current field values back. Usun runs Modyfikuj and the
 * delete in one transaction, so the row is stamped with the current login just before it is
 * removed.
 */
using System; 
using System.Linq;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.KP.Dziedzinowa
{
  /// <summary>
  /// Urzutuje tabelę slownikową KPLimityZUSNiepelnosp
  /// </summary>
  [InitDb]
  [InitUpr]
  public class KPLimityZUSNiepelnosp : IKlasaDziedzinowa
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
    /// Key of the row; every lookup, update and delete matches on this value alone.
    /// </summary>
    public int? rokMiesiac = null;
    public decimal? stanZatrAllEtatyMcLimit = null;
    public decimal? stanZatrAllEtatyMcReal = null;
    public decimal? stanZatrInwalEtatyMcReal = null;
    public decimal? wskZatrInwalMcLimit = null;
    public decimal? wskZatrInwalMcReal = null;
    /// <summary>
    /// oper and dataCzas are filled only when reading, because Dopisz and Modyfikuj store upr.Login
    /// and the server's GetDate() rather than these fields.
    /// </summary>
    public string oper = null;
    public DateTime? dataCzas = null;
    public KPLimityZUSNiepelnosp(int? rokMiesiac, decimal? stanZatrAllEtatyMcLimit, decimal? stanZatrAllEtatyMcReal, decimal? stanZatrInwalEtatyMcReal, decimal? wskZatrInwalMcLimit, decimal? wskZatrInwalMcReal, string oper, DateTime? dataCzas)
    {
      this.rokMiesiac = rokMiesiac;
      this.stanZatrAllEtatyMcLimit = stanZatrAllEtatyMcLimit;
      this.stanZatrAllEtatyMcReal = stanZatrAllEtatyMcReal;
      this.stanZatrInwalEtatyMcReal = stanZatrInwalEtatyMcReal;
      this.wskZatrInwalMcLimit = wskZatrInwalMcLimit;
      this.wskZatrInwalMcReal = wskZatrInwalMcReal;
      this.oper = oper;
      this.dataCzas = dataCzas;
    }
    public KPLimityZUSNiepelnosp() { }
    /// <summary>
    /// Pobiera wszystkie wiersze z tabeli KPLimityZUSNiepelnosp do DataSet
    /// </summary>
    public static DataSet DajWszystko(DataSet ds)
    {
      // Loads the whole table into ds under the name KPLimityZUSNiepelnosp; ds must not be null,
      // because the next line indexes its tables.
      baza.PolDajDS_DA(@"select rokMiesiac, stanZatrAllEtatyMcLimit, stanZatrAllEtatyMcReal, stanZatrInwalEtatyMcReal, wskZatrInwalMcLimit, wskZatrInwalMcReal, oper, dataCzas from KPLimityZUSNiepelnosp", "KPLimityZUSNiepelnosp", ds);
      // Making RokMiesiac the primary key lets callers use Rows.Find, and it throws if the loaded
      // rows repeat a key. The query names the column rokMiesiac, and it is found here as
      // RokMiesiac because DataTable column lookup falls back to a case-insensitive match.
      ds.Tables["KPLimityZUSNiepelnosp"].PrimaryKey = new DataColumn[] { ds.Tables["KPLimityZUSNiepelnosp"].Columns["RokMiesiac"] };
      return ds;
    }
    /// <summary>
    /// Pobiera poszczególny wiersz instancji do klasy KPLimityZUSNiepelnosp na podstawie klucza głównego
    /// </summary>
    public static KPLimityZUSNiepelnosp DajObiekt(int? rokMiesiac)
    {
      // Each parameter is passed as a value, DbType and size triple, and a null key is sent as
      // DBNull.Value. Only the first returned row is converted, and null is returned when no row
      // comes back.
      DataTable dt = baza.PolDajDT_DA(@"select rokMiesiac, stanZatrAllEtatyMcLimit, stanZatrAllEtatyMcReal, stanZatrInwalEtatyMcReal, wskZatrInwalMcLimit, wskZatrInwalMcReal, oper, dataCzas from KPLimityZUSNiepelnosp where RokMiesiac=@0",
         rokMiesiac==null ? DBNull.Value : (object) rokMiesiac, DbType.Int32, rokMiesiac==null ? 1 : 2);
      KPLimityZUSNiepelnosp limityZUSNiepelnosp = null;
      if (dt.Rows.Count > 0) limityZUSNiepelnosp = DataRow2KPLimityZUSNiepelnosp(dt.Rows[0]);
      return limityZUSNiepelnosp;
    }
    /// <summary>
    /// Sprawdza czy instancja limityZUSNiepelnosp istnieje
    /// </summary>
    public static bool CzyIstnieje(int? rokMiesiac)
    {
      int ile = 0;
      // Counts the matching rows instead of loading them; any count above zero means the key
      // exists.
      ile = baza.PolDajInt(@"select count(*) from KPLimityZUSNiepelnosp where RokMiesiac=@0", rokMiesiac==null ? DBNull.Value : (object) rokMiesiac, DbType.Int32, rokMiesiac==null ? 1 : 2);
      return ile > 0;
    }
    /// <summary>
    /// Wstawia instancję tabeli do bazy
    /// </summary>
    public bool Dopisz()
    {
      // Arguments follow @0 to @6 in order: the key, then five decimals each wrapped in a Paczka
      // with two extra numbers, then upr.Login sized by its length. So upr must be set and its
      // Login must be non-null. DataCzas comes from the database clock.
      baza.PolBezW("insert into KPLimityZUSNiepelnosp(RokMiesiac, StanZatrAllEtatyMcLimit, StanZatrAllEtatyMcReal, StanZatrInwalEtatyMcReal, WskZatrInwalMcLimit, WskZatrInwalMcReal, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, GetDate())", rokMiesiac==null ? DBNull.Value : (object) rokMiesiac, DbType.Int32, rokMiesiac==null ? 1 : 2, new Paczka(stanZatrAllEtatyMcLimit == null ? DBNull.Value : (object)stanZatrAllEtatyMcLimit, 10, 3), DbType.Decimal, 5, new Paczka(stanZatrAllEtatyMcReal == null ? DBNull.Value : (object)stanZatrAllEtatyMcReal, 10, 3), DbType.Decimal, 5, new Paczka(stanZatrInwalEtatyMcReal == null ? DBNull.Value : (object)stanZatrInwalEtatyMcReal, 10, 3), DbType.Decimal, 5, new Paczka(wskZatrInwalMcLimit == null ? DBNull.Value : (object)wskZatrInwalMcLimit, 5, 2), DbType.Decimal, 5, new Paczka(wskZatrInwalMcReal == null ? DBNull.Value : (object)wskZatrInwalMcReal, 5, 2), DbType.Decimal, 5, upr.Login, DbType.AnsiString, upr.Login.Length
      );
      // Returns true without looking at any result from PolBezW.
      return true;
    }
    /// <summary>
    /// Modyfikuje instancję tabeli w bazie
    /// </summary>
    public bool Modyfikuj()
    {
      // The key is bound twice, as @0 in SET and @7 in WHERE, both from rokMiesiac. This rewrites
      // the row that has the current key and cannot move a row to a new key.
      baza.PolBezW("update KPLimityZUSNiepelnosp set RokMiesiac=@0, StanZatrAllEtatyMcLimit=@1, StanZatrAllEtatyMcReal=@2, StanZatrInwalEtatyMcReal=@3, WskZatrInwalMcLimit=@4, WskZatrInwalMcReal=@5, Oper=@6, DataCzas=GetDate() where RokMiesiac=@7", rokMiesiac==null ? DBNull.Value : (object) rokMiesiac, DbType.Int32, rokMiesiac==null ? 1 : 2, new Paczka(stanZatrAllEtatyMcLimit == null ? DBNull.Value : (object)stanZatrAllEtatyMcLimit, 10, 3), DbType.Decimal, 5, new Paczka(stanZatrAllEtatyMcReal == null ? DBNull.Value : (object)stanZatrAllEtatyMcReal, 10, 3), DbType.Decimal, 5, new Paczka(stanZatrInwalEtatyMcReal == null ? DBNull.Value : (object)stanZatrInwalEtatyMcReal, 10, 3), DbType.Decimal, 5, new Paczka(wskZatrInwalMcLimit == null ? DBNull.Value : (object)wskZatrInwalMcLimit, 5, 2), DbType.Decimal, 5, new Paczka(wskZatrInwalMcReal == null ? DBNull.Value : (object)wskZatrInwalMcReal, 5, 2), DbType.Decimal, 5, upr.Login, DbType.AnsiString, upr.Login.Length, rokMiesiac==null ? DBNull.Value : (object) rokMiesiac, DbType.Int32, rokMiesiac==null ? 1 : 2
      );
      return true;
    }
    /// <summary>
    /// Usuwa instancję tabeli z bazy
    /// </summary>
    public bool Usun()
    {
      // OtworzTransakcje returns a flag, and this method commits or rolls back and closes the
      // connection itself only when that flag is true.
      baza.OtworzPolaczenie();
      bool czyByloOtwarte = baza.OtworzTransakcje();
      // These set the instance fields to the deleting login and the local time; the update below
      // takes its login from upr and its time from GetDate().
      oper = upr.Login;
      dataCzas = DateTime.Now;
      try
      {
        // The update runs first, so the row carries the deleting user's login and time within the
        // same transaction as the delete.
        Modyfikuj();
        baza.PolBezW("delete from KPLimityZUSNiepelnosp where RokMiesiac=@0 ", rokMiesiac==null ? DBNull.Value : (object) rokMiesiac, DbType.Int32, rokMiesiac==null ? 1 : 2);
      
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
             // On any failure the transaction is rolled back when this method owns it, and the
             // exception is passed on to the caller.
             baza.ZamknijTransakcje(false);
             baza.ZamknijPolaczenie();
          }
       
          throw ex;
       }
      return true;
    }
    /// <summary>
    /// Konwertuje DataRow do klasy KPLimityZUSNiepelnosp
    /// </summary>
    public static KPLimityZUSNiepelnosp DataRow2KPLimityZUSNiepelnosp( DataRow dr )
    {
      try
      {
        KPLimityZUSNiepelnosp limityZUSNiepelnosp = new KPLimityZUSNiepelnosp();
        // Each field is read in its own try, so a failed parse or a missing column leaves only
        // that field null while the others are still filled. Values round-trip through ToString
        // and Parse, and both steps use the current culture.
        try { limityZUSNiepelnosp.rokMiesiac =    dr.IsNull("RokMiesiac") ? (int?)null :    int.Parse( dr["RokMiesiac"].ToString() ); } catch { }
        try { limityZUSNiepelnosp.stanZatrAllEtatyMcLimit =    dr.IsNull("StanZatrAllEtatyMcLimit") ? (decimal?)null :    decimal.Parse( dr["StanZatrAllEtatyMcLimit"].ToString() ); } catch { }
        try { limityZUSNiepelnosp.stanZatrAllEtatyMcReal =    dr.IsNull("StanZatrAllEtatyMcReal") ? (decimal?)null :    decimal.Parse( dr["StanZatrAllEtatyMcReal"].ToString() ); } catch { }
        try { limityZUSNiepelnosp.stanZatrInwalEtatyMcReal =    dr.IsNull("StanZatrInwalEtatyMcReal") ? (decimal?)null :    decimal.Parse( dr["StanZatrInwalEtatyMcReal"].ToString() ); } catch { }
        try { limityZUSNiepelnosp.wskZatrInwalMcLimit =    dr.IsNull("WskZatrInwalMcLimit") ? (decimal?)null :    decimal.Parse( dr["WskZatrInwalMcLimit"].ToString() ); } catch { }
        try { limityZUSNiepelnosp.wskZatrInwalMcReal =    dr.IsNull("WskZatrInwalMcReal") ? (decimal?)null :    decimal.Parse( dr["WskZatrInwalMcReal"].ToString() ); } catch { }
        try { limityZUSNiepelnosp.oper =    dr.IsNull("Oper") ? null :    dr["Oper"].ToString(); } catch { }
        try { limityZUSNiepelnosp.dataCzas =    dr.IsNull("DataCzas") ? (DateTime?)null :    DateTime.Parse( dr["DataCzas"].ToString() ); } catch { }
        return limityZUSNiepelnosp;
      }
      catch
      {
        return null;
      }
    }
    /// <summary>
    /// Szuka pozycji w tabeli po kolumnie RokMiesiac
    /// </summary>
    public static int SzukajPozWDT(KPLimityZUSNiepelnosp x, DataTable dt)
    {
      // Scans the rows in order and returns the index of the first row whose RokMiesiac text
      // equals that of x.rokMiesiac, or -1 when x is null or no row matches. A key of 7 matches a
      // cell holding 7. A null rokMiesiac gives an empty string, which matches a DBNull cell.
      if (x != null)
      {
        int i = 0;
        while (i < dt.Rows.Count && dt.Rows[i]["RokMiesiac"].ToString() != x.rokMiesiac.ToString()) { i++; }
        return i == dt.Rows.Count ? -1 : i;
      }
      return -1;
    }
    /// <summary>
    /// Szuka pozycji w tabeli po wybranej kolumnie i wartosci
    /// </summary>
    public static KPLimityZUSNiepelnosp SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
    {
      try
      {
        int i = 0;
        // Compares the named column's text with wartKolumny and converts the first match. An
        // unknown column name throws inside the try, so a null result means either no match or a
        // bad column name.
        while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny) { i++; }
        if (i == dt.Rows.Count) return null;
        return DataRow2KPLimityZUSNiepelnosp(dt.Rows[i]);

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
  }
}
