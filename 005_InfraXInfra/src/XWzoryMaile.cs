/*
 * Maps rows of the XWzoryMaile table to objects whose public fields mirror its columns. The static
 * baza and upr are shared by every instance and must be set through SetBaza and SetUprawnienia
 * before any data method runs. Static methods read rows into a DataSet or a single object. Dopisz,
 * Modyfikuj and Usun write the current field values, stamping Oper with the login and DataCzas
 * with the server's GetDate(). The helpers convert a DataRow into an object and search tables by
 * id or by any column.
 */
using System;
using System.Data;

using Infra.Formy;

namespace Infra.XInfra
{
  //*****************************************************************************
  //*****************************************************************************

  [InitDb]
  [InitUpr]
  public class XWzoryMaile : Infra.Standardy.IKlasaDziedzinowa
  {
    //*************************************************************************
    //** static

    //** baza danych
    private static Bazy.DostepBd baza;
    /// <summary>
    /// Every query method dereferences baza, so calling one before this setter throws
    /// NullReferenceException.
    /// </summary>
    public static void SetBaza (Bazy.DostepBd baza1)
    {
      baza = baza1;
    }

    //** dostep
    private static Bezpieczenstwo.Uprawnienia upr;
    /// <summary>
    /// Dopisz, Modyfikuj and Usun read upr.Login, so this must be set before any write.
    /// </summary>
    public static void SetUprawnienia (Bezpieczenstwo.Uprawnienia upr1)
    {
      upr = upr1;
    }

    //------------------------------------------------------

    public Nullable<Int32> idWzoru = 0;
    /// <summary>
    /// The empty-string defaults apply only to new objects. DataRow2XWzoryMaile sets null for
    /// database nulls, and the writes send null as DBNull.
    /// </summary>
    public string modul = "";
    public string funkcja = "";
    public string temat = "";
    public string tresc = "";
    public string oper = "";
    /// <summary>
    /// Dopisz and Modyfikuj do not send this field; the database stores GetDate() instead.
    /// </summary>
    public Nullable<DateTime> dataCzas = DateTime.MinValue;


    //** konstruktor

    public XWzoryMaile(
      Nullable<Int32> idWzoru
      , string modul
      , string funkcja
      , string temat
      , string tresc
      , string oper
      , Nullable<DateTime> dataCzas
      )
    {
      this.idWzoru = idWzoru;
      this.modul = modul;
      this.funkcja = funkcja;
      this.temat = temat;
      this.tresc = tresc;
      this.oper = oper;
      this.dataCzas = dataCzas;
    }

    public XWzoryMaile()
    {
    }

    //*************************************************************************
    //* I. wczytywanie pojedynczych obiektów
    //*

    // ==============================================================
    // I.1. DajWszystko
    // ==============================================================

    public static DataSet DajWszystko(DataSet ds)
    {
      // The PrimaryKey line looks up "IdWzoru" although the query selects "idWzoru".
      // DataColumnCollection falls back to a case-insensitive name match, so the key lands on that
      // column. Rows.Find then works by id and duplicate ids are rejected.
      baza.PolDajDS_DA("select idWzoru, modul, funkcja, temat, tresc, oper, dataCzas from XWzoryMaile"
      , "XWzoryMaile"
      , ds);

      // PK
      ds.Tables["XWzoryMaile"].PrimaryKey = new DataColumn[] {
        ds.Tables["XWzoryMaile"].Columns["IdWzoru"]};

      return ds;
    }

    // ==============================================================
    // I.2. DajObiekt
    // ==============================================================

    public static XWzoryMaile DajObiekt(Nullable<Int32> idWzoru)
    {
      // Each parameter is passed as a value, DbType and size triple. A null id is sent as DBNull
      // with size 1, and an Int32 is sent with size 4. The same pattern is used in every query
      // below.
      DataTable dt = baza.PolDajDT_DA("select idWzoru, modul, funkcja, temat, tresc, oper, dataCzas from XWzoryMaile where IdWzoru=@0"
        , idWzoru == null ? System.DBNull.Value : (object)idWzoru
        , System.Data.DbType.Int32
        , idWzoru == null ? 1 : 4
      );

      XWzoryMaile xWzoryMaile = null;
      // Only the first row is used, and the result stays null when no row matches.
      if (dt.Rows.Count > 0)
        xWzoryMaile = DataRow2XWzoryMaile(dt.Rows[0]);

      return xWzoryMaile;
    }

    // ==============================================================
    // I.3. CzyIstnieje
    // ==============================================================

    public static bool CzyIstnieje(Nullable<Int32> idWzoru)
    {
      int ile = 0;
      // The result is a row count, so the next line gives true for one or more matches.
      ile = baza.PolDajInt("select count(*) from XWzoryMaile where IdWzoru=@0", idWzoru == null ? System.DBNull.Value : (object)idWzoru, System.Data.DbType.Int32, idWzoru == null ? 1 : 4);
      return ile > 0;
    }

    //*************************************************************************
    //* III. zapis zmian na bazie danych
    //*

    public bool Dopisz()
    {
      //** dopisuje wzorzec maila do bazy
      idWzoru = baza.PolDajInt(
        "insert into XWzoryMaile(Modul, Funkcja, Temat, Tresc, Oper, DataCzas) "
        + "values (@0, @1, @2, @3, @4, GetDate()); SELECT @@IDENTITY"
        , modul == null ? System.DBNull.Value : (object)modul
        , System.Data.DbType.AnsiString
        , modul == null ? 1 : modul.Length
        , funkcja == null ? System.DBNull.Value : (object)funkcja
        , System.Data.DbType.AnsiString
        , funkcja == null ? 1 : funkcja.Length
        , temat == null ? System.DBNull.Value : (object)temat
        , System.Data.DbType.AnsiString
        , temat == null ? 1 : temat.Length
        , tresc == null ? System.DBNull.Value : (object)tresc
        , System.Data.DbType.AnsiString
        , tresc == null ? 1 : tresc.Length
        , upr.Login
        , System.Data.DbType.AnsiString
        , upr.Login.Length
      );

      // idWzoru now holds the number returned by SELECT @@IDENTITY after the insert. The method
      // returns true whenever no exception was thrown.
      return true;
    }

    /// <summary>
    /// Every column is overwritten from the fields, and the row is matched by idWzoru. Oper comes
    /// from upr.Login, not from the oper field. A string's size parameter is its length, so "abc"
    /// is sent with size 3.
    /// </summary>
    public bool Modyfikuj()
    {
      //** aktualizuje wzorzec maila w bazie
      baza.PolBezW(
        "update XWzoryMaile set Modul=@0, Funkcja=@1, Temat=@2, Tresc=@3, Oper=@4, DataCzas=GetDate() where IdWzoru=@5"
        , modul == null ? System.DBNull.Value : (object)modul
        , System.Data.DbType.AnsiString
        , modul == null ? 1 : modul.Length
        , funkcja == null ? System.DBNull.Value : (object)funkcja
        , System.Data.DbType.AnsiString
        , funkcja == null ? 1 : funkcja.Length
        , temat == null ? System.DBNull.Value : (object)temat
        , System.Data.DbType.AnsiString
        , temat == null ? 1 : temat.Length
        , tresc == null ? System.DBNull.Value : (object)tresc
        , System.Data.DbType.AnsiString
        , tresc == null ? 1 : tresc.Length
        , upr.Login
        , System.Data.DbType.AnsiString
        , upr.Login.Length
        , idWzoru == null ? System.DBNull.Value : (object)idWzoru
        , System.Data.DbType.Int32
        , idWzoru == null ? 1 : 4
      );

      return true;
    }

    /// <summary>
    /// Only when czywtr is true does this method close the transaction and connection itself.
    /// Otherwise it leaves them open for the code that opened them.
    /// </summary>
    public bool Usun()
    {
      baza.OtworzPolaczenie();
      bool czywtr = baza.OtworzTransakcje();

      oper = upr.Login;
      dataCzas = DateTime.Now;

      try
      {
        // Running the update first stamps Oper and DataCzas on the row inside the same
        // transaction, just before the row is deleted.
        Modyfikuj();
        baza.PolBezW("delete from XWzoryMaile where IdWzoru=@0 "
        , idWzoru == null ? System.DBNull.Value : (object)idWzoru
        , System.Data.DbType.Int32
        , idWzoru == null ? 1 : 4
        );

        if (czywtr)
        {
          baza.ZamknijTransakcje(true);
          baza.ZamknijPolaczenie();
        }
      }
      catch (Exception)
      {
        if (czywtr)
        {
          baza.ZamknijTransakcje(false);
          baza.ZamknijPolaczenie();
        }
        // The bare throw rethrows the original exception with its stack trace after the
        // transaction is closed with false.
        throw;
      }

      return true;
    }

    //*************************************************************************
    //* IV. metody pomocnicze
    //*

    //** DataRow2XWzoryMaile

    public static XWzoryMaile DataRow2XWzoryMaile(DataRow dr)
    {
      // Each field is read in its own try, so a missing or unparsable column leaves only that
      // field at its default. For example, a row with no DataCzas column still loads, with
      // dataCzas left at DateTime.MinValue.
      try
      {
        XWzoryMaile xWzoryMaile = new XWzoryMaile();

        // The id is converted through its string form, so any value whose text Int32.Parse accepts
        // is read.
        try { xWzoryMaile.idWzoru = dr.IsNull("IdWzoru") ? (Nullable<Int32>)null : Int32.Parse(dr["IdWzoru"].ToString()); }
        catch { }

        try { xWzoryMaile.modul = dr.IsNull("Modul") ? null : dr["Modul"].ToString(); }
        catch { }

        try { xWzoryMaile.funkcja = dr.IsNull("Funkcja") ? null : dr["Funkcja"].ToString(); }
        catch { }

        try { xWzoryMaile.temat = dr.IsNull("Temat") ? null : dr["Temat"].ToString(); }
        catch { }

        try { xWzoryMaile.tresc = dr.IsNull("Tresc") ? null : dr["Tresc"].ToString(); }
        catch { }

        try { xWzoryMaile.oper = dr.IsNull("Oper") ? null : dr["Oper"].ToString(); }
        catch { }

        // The date round-trips through ToString and DateTime.Parse, both of which use the current
        // culture.
        try { xWzoryMaile.dataCzas = dr.IsNull("DataCzas") ? (Nullable<DateTime>)null : DateTime.Parse(dr["DataCzas"].ToString()); }
        catch { }

        return xWzoryMaile;
      }
      catch
      {
        return null;
      }
    }

    //** SzukajPozWDT

    public static int SzukajPozWDT(XWzoryMaile x, DataTable dt)
    {
      // The ids are compared as strings along a linear scan. For rows with ids 5, 7 and 9,
      // searching for 7 returns 1 and searching for 8 returns -1. A null x also returns -1.
      if (x != null)
      {
        int poz = 0;
        while (poz < dt.Rows.Count
        && dt.Rows[poz]["IdWzoru"].ToString() != x.idWzoru.ToString()) { poz++; }
        return poz == dt.Rows.Count ? -1 : poz;
      }
      else return -1;
    }

    //** SzukajPozWDTPoKolumnie
    public static XWzoryMaile SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
    {
      try
      {
        Int32 poz = 0;
        // The first row whose column text equals wartKolumny exactly is taken. An unknown column
        // name throws inside the try, so the method returns null.
        while (poz < dt.Rows.Count && dt.Rows[poz][nazwaKolumny].ToString() != wartKolumny) { poz++; }
        if (poz == dt.Rows.Count) return null;

        return DataRow2XWzoryMaile(dt.Rows[poz]);
      }
      catch
      {
        return null;
      }
    }

    #region I_ wykonanie interfejsu ObInfra.I_Dziedzina (wszystkie polimorficzne klasy dziedzinowe)

    /// <summary>
    /// These interface members return fixed values (null, false and empty strings) and read no
    /// data.
    /// </summary>
    public Standardy.IKlasaDziedzinowa I_PobierzObiekt(string klucz)
    { return null; }

    public bool I_SprawdzPoprawnosc(string klucz)
    { return false; }

    public string I_PobierzOpis(string klucz)
    { return ""; }

    public string I_DajKlucz()
    { return ""; }

    #endregion
    #region szablon odwolan klucze

    //*************************************************************************
    public static DataSet DajWszystko(string pModul, string pFunkcja, DataSet ds)
    {
      // Only templates matching both the module and the function are loaded. A null pModul or
      // pFunkcja throws on .Length before the query runs. The primary key is set the same way as
      // in the unfiltered overload.
      baza.PolDajDS_DA("select idWzoru, modul, funkcja, temat, tresc, oper, dataCzas from XWzoryMaile where Modul=@0 and Funkcja=@1"
      , "XWzoryMaile"
      , ds, pModul, DbType.String, pModul.Length, pFunkcja, DbType.String, pFunkcja.Length);

      // PK
      ds.Tables["XWzoryMaile"].PrimaryKey = new DataColumn[] {
        ds.Tables["XWzoryMaile"].Columns["IdWzoru"]};

      return ds;
    }

    #endregion

  }
  //*****************************************************************************
  //*****************************************************************************
}
