/*
 * Maps rows of the XKontaBankowe table to objects and back. Static query methods read through the
 * shared DostepBd set by SetBaza, fill a DataSet or DataTable, and turn rows into objects through
 * DataRow2XKontaBankowe. Instance methods insert, update and delete the row matched by the
 * object's five-part key (SySlow, SyKlucz, SyKraj, NrBanku, NrKonta). Each write stamps Oper with
 * the login of the Uprawnienia set by SetUprawnienia and DataCzas with the server's GetDate(), so
 * both setters must run before any database call. Several lookups choose one account by ordering
 * on CzyGlowne, Aktywny and DoDnia, and the IKlasaDziedzinowa members split a whitespace-separated
 * key into the same five parts.
 */
using System;
using System.Linq;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Narzedzia;
using Infra.Standardy;

namespace Infra.XInfra {
  /// <summary>
  /// One account row held in public nullable fields. A null field is written as DBNull, and a NULL
  /// column is read back as null.
  /// </summary>
  [InitDb()]
  [InitUpr()]
  public class XKontaBankowe:KlasaDziedzinowa,IKlasaDziedzinowa { 

    /// <summary>
    /// Shared by every instance and static method. It stays null until SetBaza is called, so any
    /// query made before then fails on this reference.
    /// </summary>
    private static DostepBd baza=null;

    public static void SetBaza(DostepBd baza1) { baza=baza1; }

    /// <summary>
    /// Read only for its Login, which Dopisz, Modyfikuj and Usun write into the Oper column.
    /// </summary>
    private static Uprawnienia upr;
    public static void SetUprawnienia(Uprawnienia upr1) { upr=upr1; }

    /// <summary>
    /// The first five fields form the composite key used in every WHERE clause and in the DataTable
    /// primary keys set below.
    /// </summary>
    public string sySlow=null;
    public string syKlucz=null;
    public string syKraj=null;
    public string nrBanku=null;
    public string nrKonta=null;
    public string kodTytuluKonta=null;
    public bool? kontoIBAN=null;
    public string syWaluty=null;
    public bool? czyGlowne=null;
    public string hBProgram=null;
    public bool? aktywny=null;
    public string syKth=null;
    public string syPodm=null;
    public DateTime? doDnia=null;
    public string wBFormat=null;

    /// <summary>
    /// Audit values filled from the database. Dopisz and Modyfikuj ignore whatever these hold and
    /// write upr.Login and GetDate() instead.
    /// </summary>
    public string oper=null;
    public DateTime? dataCzas=null;

    //** konstruktor
    public XKontaBankowe(string sySlow, string syKlucz, string syKraj, string nrBanku, string nrKonta, string kodTytuluKonta, bool? kontoIBAN, string syWaluty, bool? czyGlowne, string hBProgram, bool? aktywny, string syKth, string syPodm, DateTime? doDnia, string wBFormat, string oper, DateTime? dataCzas) { 
      
      // Copies all seventeen values with no checks, so nulls pass through and are saved as NULL.
      this.sySlow=sySlow; 
      this.syKlucz=syKlucz; 
      this.syKraj=syKraj; 
      this.nrBanku=nrBanku; 
      this.nrKonta=nrKonta; 
      this.kodTytuluKonta=kodTytuluKonta; 
      this.kontoIBAN=kontoIBAN; 
      this.syWaluty=syWaluty; 
      this.czyGlowne=czyGlowne; 
      this.hBProgram=hBProgram; 
      this.aktywny=aktywny; 
      this.syKth=syKth; 
      this.syPodm=syPodm; 
      this.doDnia=doDnia; 
      this.wBFormat=wBFormat;

      this.oper=oper; 
      this.dataCzas=dataCzas;

    }

    //** konstruktor
    public XKontaBankowe() { }

    //** dajWszystko
    public static DataSet DajWszystko(DataSet ds) {
      // Loads every row, with no filter, into a table named XKontaBankowe inside the caller's
      // DataSet.
      baza.PolDajDS_DA("select sySlow, syKlucz, syKraj, nrBanku, nrKonta, kodTytuluKonta, kontoIBAN, syWaluty, czyGlowne, hBProgram, aktywny, syKth, syPodm, doDnia, wBFormat, oper, dataCzas from XKontaBankowe","XKontaBankowe",ds);
      // The five key columns become the primary key, which allows Rows.Find by key. The query
      // returns lower-case names such as sySlow; DataColumnCollection falls back to a
      // case-insensitive match, so the names still resolve. Duplicate key values in the loaded
      // rows would make this assignment throw.
      ds.Tables["XKontaBankowe"].PrimaryKey=new DataColumn[]{
        ds.Tables["XKontaBankowe"].Columns["SySlow"],
        ds.Tables["XKontaBankowe"].Columns["SyKlucz"],
        ds.Tables["XKontaBankowe"].Columns["SyKraj"],
        ds.Tables["XKontaBankowe"].Columns["NrBanku"],
        ds.Tables["XKontaBankowe"].Columns["NrKonta"]
      };
      return ds;
    }

    //** dajObiekt
    public static XKontaBankowe DajObiekt(string sySlow, string syKlucz, string syKraj, string nrBanku, string nrKonta) {


        // Each parameter is passed as a triple of value, DbType and size. A null string becomes
        // DBNull with size 1, and any other string uses its own length as the size.
        DataTable dt=baza.PolDajDT_DA(@"select sySlow, syKlucz, syKraj, nrBanku, nrKonta, kodTytuluKonta, kontoIBAN, syWaluty, czyGlowne, hBProgram, aktywny, syKth, syPodm, doDnia, wBFormat, oper, dataCzas from XKontaBankowe where SySlow=@0 AND SyKlucz=@1 AND SyKraj=@2 AND NrBanku=@3 AND NrKonta=@4",
          sySlow ?? (Object)DBNull.Value, DbType.AnsiString, sySlow==null ? 1 : sySlow.Length,
          syKlucz ?? (Object)DBNull.Value, DbType.AnsiString, syKlucz==null ? 1 : syKlucz.Length,
          syKraj ?? (Object)DBNull.Value, DbType.AnsiString, syKraj==null ? 1 : syKraj.Length,
          nrBanku ?? (Object)DBNull.Value, DbType.AnsiString, nrBanku==null ? 1 : nrBanku.Length,
          nrKonta ?? (Object)DBNull.Value, DbType.AnsiString, nrKonta==null ? 1 : nrKonta.Length
          );

          XKontaBankowe x=null;
          // Only the first row is used. When no row matches, the result is null.
          if(dt.Rows.Count > 0) x=DataRow2XKontaBankowe(dt.Rows[0]);
          return x;
    }

    //** czyIstnieje
    public static bool CzyIstnieje(string sySlow, string syKlucz, string syKraj, string nrBanku, string nrKonta) {
      int n=0;


            // Counts the rows with this exact key, and the result is true for any count above
            // zero.
            n=baza.PolDajInt(@"select count(*) from XKontaBankowe where SySlow=@0 AND SyKlucz=@1 AND SyKraj=@2 AND NrBanku=@3 AND NrKonta=@4",
            sySlow ?? (Object)DBNull.Value, DbType.AnsiString, sySlow==null ? 1 : sySlow.Length,
            syKlucz ?? (Object)DBNull.Value, DbType.AnsiString, syKlucz==null ? 1 : syKlucz.Length,
            syKraj ?? (Object)DBNull.Value, DbType.AnsiString, syKraj==null ? 1 : syKraj.Length,
            nrBanku ?? (Object)DBNull.Value, DbType.AnsiString, nrBanku==null ? 1 : nrBanku.Length,
            nrKonta ?? (Object)DBNull.Value, DbType.AnsiString, nrKonta==null ? 1 : nrKonta.Length
            );
            return n>0;
    }


    //** dopisz
    public bool Dopisz() {
      
      // GetDate() fills DataCzas on the server, and parameter @15 takes upr.Login instead of the
      // oper field. Nullable booleans and the date go in as DBNull when they have no value.
      baza.PolBezW(@"insert into XKontaBankowe(SySlow, SyKlucz, SyKraj, NrBanku, NrKonta, KodTytuluKonta, KontoIBAN, SyWaluty, CzyGlowne, HBProgram, Aktywny, SyKth, SyPodm, DoDnia, WBFormat, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, GetDate())",
      sySlow ?? (Object)DBNull.Value,DbType.AnsiString,sySlow==null ? 1 : sySlow.Length,
      syKlucz ?? (Object)DBNull.Value,DbType.AnsiString,syKlucz==null ? 1 : syKlucz.Length,
      syKraj ?? (Object)DBNull.Value,DbType.AnsiString,syKraj==null ? 1 : syKraj.Length,
      nrBanku ?? (Object)DBNull.Value,DbType.AnsiString,nrBanku==null ? 1 : nrBanku.Length,
      nrKonta ?? (Object)DBNull.Value,DbType.AnsiString,nrKonta==null ? 1 : nrKonta.Length,
      kodTytuluKonta ?? (Object)DBNull.Value,DbType.AnsiString,kodTytuluKonta==null ? 1 : kodTytuluKonta.Length,
      !kontoIBAN.HasValue ? (Object)DBNull.Value : kontoIBAN,DbType.Boolean,!kontoIBAN.HasValue ? 1 : 1,
      syWaluty ?? (Object)DBNull.Value,DbType.AnsiString,syWaluty==null ? 1 : syWaluty.Length,
      !czyGlowne.HasValue ? (Object)DBNull.Value : czyGlowne,DbType.Boolean,!czyGlowne.HasValue ? 1 : 1,
      hBProgram ?? (Object)DBNull.Value,DbType.AnsiString,hBProgram==null ? 1 : hBProgram.Length,
      !aktywny.HasValue ? (Object)DBNull.Value : aktywny,DbType.Boolean,!aktywny.HasValue ? 1 : 1,
      syKth ?? (Object)DBNull.Value,DbType.AnsiString,syKth==null ? 1 : syKth.Length,
      syPodm ?? (Object)DBNull.Value,DbType.AnsiString,syPodm==null ? 1 : syPodm.Length,
      !doDnia.HasValue ? (Object)DBNull.Value : doDnia,DbType.DateTime,!doDnia.HasValue ? 1 : 4,
      wBFormat ?? (Object)DBNull.Value,DbType.AnsiString,wBFormat==null ? 1 : wBFormat.Length,    
      upr.Login, DbType.AnsiString, upr.Login.Length
      );
      // Returns true whenever the insert does not throw. Database errors reach the caller as
      // exceptions.
      return true;
    }

    //** modyfikuj
    public bool Modyfikuj() {
      
      // The WHERE clause (@16 to @20) reads the same key fields as the SET, so the row updated is
      // the one whose key equals the object's current key values. Only the non-key columns and the
      // audit pair actually change.
      baza.PolBezW(@"update XKontaBankowe set SySlow=@0, SyKlucz=@1, SyKraj=@2, NrBanku=@3, NrKonta=@4, KodTytuluKonta=@5, KontoIBAN=@6, SyWaluty=@7, CzyGlowne=@8, HBProgram=@9, Aktywny=@10, SyKth=@11, SyPodm=@12, DoDnia=@13, WBFormat=@14, Oper=@15, DataCzas=GetDate() where SySlow=@16 and SyKlucz=@17 and SyKraj=@18 and NrBanku=@19 and NrKonta=@20",
      sySlow ?? (Object)DBNull.Value,DbType.AnsiString,sySlow==null ? 1 : sySlow.Length,
      syKlucz ?? (Object)DBNull.Value,DbType.AnsiString,syKlucz==null ? 1 : syKlucz.Length,
      syKraj ?? (Object)DBNull.Value,DbType.AnsiString,syKraj==null ? 1 : syKraj.Length,
      nrBanku ?? (Object)DBNull.Value,DbType.AnsiString,nrBanku==null ? 1 : nrBanku.Length,
      nrKonta ?? (Object)DBNull.Value,DbType.AnsiString,nrKonta==null ? 1 : nrKonta.Length,
      kodTytuluKonta ?? (Object)DBNull.Value,DbType.AnsiString,kodTytuluKonta==null ? 1 : kodTytuluKonta.Length,
      !kontoIBAN.HasValue ? (Object)DBNull.Value : kontoIBAN,DbType.Boolean,!kontoIBAN.HasValue ? 1 : 1,
      syWaluty ?? (Object)DBNull.Value,DbType.AnsiString,syWaluty==null ? 1 : syWaluty.Length,
      !czyGlowne.HasValue ? (Object)DBNull.Value : czyGlowne,DbType.Boolean,!czyGlowne.HasValue ? 1 : 1,
      hBProgram ?? (Object)DBNull.Value,DbType.AnsiString,hBProgram==null ? 1 : hBProgram.Length,
      !aktywny.HasValue ? (Object)DBNull.Value : aktywny,DbType.Boolean,!aktywny.HasValue ? 1 : 1,
      syKth ?? (Object)DBNull.Value,DbType.AnsiString,syKth==null ? 1 : syKth.Length,
      syPodm ?? (Object)DBNull.Value,DbType.AnsiString,syPodm==null ? 1 : syPodm.Length,
      !doDnia.HasValue ? (Object)DBNull.Value : doDnia,DbType.DateTime,!doDnia.HasValue ? 1 : 4,
      wBFormat ?? (Object)DBNull.Value,DbType.AnsiString,wBFormat==null ? 1 : wBFormat.Length,    
      upr.Login, DbType.AnsiString, upr.Login.Length,
      sySlow ?? (Object)DBNull.Value,DbType.AnsiString,sySlow==null ? 1 : sySlow.Length,
      syKlucz ?? (Object)DBNull.Value,DbType.AnsiString,syKlucz==null ? 1 : syKlucz.Length,
      syKraj ?? (Object)DBNull.Value,DbType.AnsiString,syKraj==null ? 1 : syKraj.Length,
      nrBanku ?? (Object)DBNull.Value,DbType.AnsiString,nrBanku==null ? 1 : nrBanku.Length,
      nrKonta ?? (Object)DBNull.Value,DbType.AnsiString,nrKonta==null ? 1 : nrKonta.Length
      );
      // Like Dopisz, this returns true whenever no exception is thrown. An update that matches
      // zero rows also returns true.
      return true;
    }

    //** usun
    public bool Usun() {
      
      // The connection is opened before the transaction so that the update and the delete below
      // run together.
      baza.OtworzPolaczenie();
      // f records what OtworzTransakcje returned. The commit or rollback, and the closing of the
      // connection, happen here only when f is true.
      bool f=baza.OtworzTransakcje();
      oper=upr.Login;
      // Mirrors in memory the audit values that Modyfikuj is about to write to the row.
      dataCzas=DateTime.Now;
      try {
        // The row is first rewritten with the current login and server time, and only then
        // deleted, inside the same transaction.
        Modyfikuj();
        baza.PolBezW(@"delete from XKontaBankowe where SySlow=@0 and SyKlucz=@1 and SyKraj=@2 and NrBanku=@3 and NrKonta=@4 ",
          sySlow ?? (Object)DBNull.Value,DbType.AnsiString,sySlow==null ? 1 : sySlow.Length,
          syKlucz ?? (Object)DBNull.Value,DbType.AnsiString,syKlucz==null ? 1 : syKlucz.Length,
          syKraj ?? (Object)DBNull.Value,DbType.AnsiString,syKraj==null ? 1 : syKraj.Length,
          nrBanku ?? (Object)DBNull.Value,DbType.AnsiString,nrBanku==null ? 1 : nrBanku.Length,
          nrKonta ?? (Object)DBNull.Value,DbType.AnsiString,nrKonta==null ? 1 : nrKonta.Length
           );
        
        if (f) { baza.ZamknijTransakcje(true); baza.ZamknijPolaczenie(); }
      } catch(Exception xep) {
        // Any failure in the update or the delete rolls back both (when f is set) and is then
        // rethrown to the caller.
        if (f) { baza.ZamknijTransakcje(false); baza.ZamknijPolaczenie(); }
        throw xep;
      }
      return true;
    }

    //** dataRow2XKontaBankowe
    public static XKontaBankowe DataRow2XKontaBankowe(DataRow dr) {
      // Builds an object from any row that has some or all of the expected columns. Queries that
      // omit DoDnia, for example, still map without error.
      XKontaBankowe x;
      try {
        x=new XKontaBankowe();
        // Each field has its own try, so a missing column makes dr.IsNull throw and leaves only
        // that field null. For example, a row from DajWszystkoXFirmaCechy has no DoDnia, so doDnia
        // stays null.
        try { x.sySlow=dr.IsNull("SySlow") ? null : dr["SySlow"].ToString(); } catch {}
        try { x.syKlucz=dr.IsNull("SyKlucz") ? null : dr["SyKlucz"].ToString(); } catch {}
        try { x.syKraj=dr.IsNull("SyKraj") ? null : dr["SyKraj"].ToString(); } catch {}
        try { x.nrBanku=dr.IsNull("NrBanku") ? null : dr["NrBanku"].ToString(); } catch {}
        try { x.nrKonta=dr.IsNull("NrKonta") ? null : dr["NrKonta"].ToString(); } catch {}
        try { x.kodTytuluKonta=dr.IsNull("KodTytuluKonta") ? null : dr["KodTytuluKonta"].ToString(); } catch {}
        // Booleans and dates are converted from the value's string form with bool.Parse and
        // DateTime.Parse. A value that will not parse is caught and leaves the field null.
        try { x.kontoIBAN=dr.IsNull("KontoIBAN") ? (bool?)null : bool.Parse(dr["KontoIBAN"].ToString()); } catch {}
        try { x.syWaluty=dr.IsNull("SyWaluty") ? null : dr["SyWaluty"].ToString(); } catch {}
        try { x.czyGlowne=dr.IsNull("CzyGlowne") ? (bool?)null : bool.Parse(dr["CzyGlowne"].ToString()); } catch {}
        try { x.hBProgram=dr.IsNull("HBProgram") ? null : dr["HBProgram"].ToString(); } catch {}
        try { x.aktywny=dr.IsNull("Aktywny") ? (bool?)null : bool.Parse(dr["Aktywny"].ToString()); } catch {}
        try { x.syKth=dr.IsNull("SyKth") ? null : dr["SyKth"].ToString(); } catch {}
        try { x.syPodm=dr.IsNull("SyPodm") ? null : dr["SyPodm"].ToString(); } catch {}
        try { x.doDnia=dr.IsNull("DoDnia") ? (DateTime?)null : DateTime.Parse(dr["DoDnia"].ToString()); } catch {}
        try { x.wBFormat=dr.IsNull("WBFormat") ? null : dr["WBFormat"].ToString(); } catch {}
        try { x.oper=dr.IsNull("Oper") ? null : dr["Oper"].ToString(); } catch {}
        try { x.dataCzas=dr.IsNull("DataCzas") ? (DateTime?)null : DateTime.Parse(dr["DataCzas"].ToString()); } catch {}
        return x;
      } catch {
        // Reached only if creating the object itself throws, since every field error is caught
        // above.
        return null;
      }
    }



    //** szukajPozWDT
    public static int SzukajPozWDT(XKontaBankowe x, DataTable dt) {
      // Linear scan that compares the string form of all five key columns with the object's key
      // fields. It returns the index of the first matching row, or -1 when there is no match or x
      // is null.
      if (x!=null) {
        int i=0;
        while (i<dt.Rows.Count && !(dt.Rows[i]["SySlow"].ToString()==x.sySlow.ToString() && dt.Rows[i]["SyKlucz"].ToString()==x.syKlucz.ToString() && dt.Rows[i]["SyKraj"].ToString()==x.syKraj.ToString() && dt.Rows[i]["NrBanku"].ToString()==x.nrBanku.ToString() && dt.Rows[i]["NrKonta"].ToString()==x.nrKonta.ToString()) ) i++;
        // The loop stops at Rows.Count when nothing matched. For example, with 3 rows and no
        // match, i ends at 3 and the method returns -1.
        return i==dt.Rows.Count ? -1 : i;
      } else return -1;
    }


    //** szukajPozWDTPoKolumnie
    public static XKontaBankowe SzukajPozWDTPoKolumnie(string nazwaKolumny,string wartKolumny,DataTable dt) {
       // Finds the first row whose named column, as a string, equals wartKolumny. An unknown
       // column name throws inside the loop and gives null, as does an empty table.
       try{
          int i=0;
          while (i<dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString()!=wartKolumny  ) i++;
          if (i==dt.Rows.Count) return null ;
          return DataRow2XKontaBankowe(dt.Rows[i]);
       }catch{
          return null;
       }
    }

    //** dajWszystkoXFirmaCechy
    public static DataSet DajWszystkoXFirmaCechy(DataSet ds, string syPodm) {
      // The inner comma join with XSlBank adds KodSWIFT and drops accounts whose NrBanku has no
      // bank row. SySlow is fixed to 'XFC' and only SyPodm is a parameter. DoDnia is not selected.
      baza.PolDajDS_DA(@"select k.sySlow, k.syKlucz, k.syKraj, k.nrBanku, k.nrKonta, k.kodTytuluKonta, k.kontoIBAN, k.syWaluty, k.czyGlowne, k.hBProgram, k.aktywny, k.syKth, k.syPodm, k.wBFormat, k.oper, k.dataCzas, b.KodSWIFT from XKontaBankowe k, XSlBank b WHERE SySlow='XFC' AND SyPodm=@0 AND k.NrBanku=b.NrBanku","XKontaBankowe",ds, syPodm
        , DbType.String, syPodm.Length);
      ds.Tables["XKontaBankowe"].PrimaryKey=new DataColumn[]{
        ds.Tables["XKontaBankowe"].Columns["SySlow"],
        ds.Tables["XKontaBankowe"].Columns["SyKlucz"],
        ds.Tables["XKontaBankowe"].Columns["SyKraj"],
        ds.Tables["XKontaBankowe"].Columns["NrBanku"],
        ds.Tables["XKontaBankowe"].Columns["NrKonta"]
      };
      return ds;
    }

	   /// <summary>
	   /// Same filter and join as DajWszystkoXFirmaCechy, but adds the bank's short name as
	   /// XSlBankNazwaSkr instead of the SWIFT code.
	   /// </summary>
	   public static DataSet DajWszystkoXFirmaCechyDlaFaktury(DataSet ds, string syPodm) {
	       baza.PolDajDS_DA(@"select k.sySlow, k.syKlucz, k.syKraj, k.nrBanku, k.nrKonta, k.kodTytuluKonta, k.kontoIBAN, k.syWaluty, k.czyGlowne, k.hBProgram, k.aktywny, k.syKth, k.syPodm, k.wBFormat, k.oper, k.dataCzas, b.NazwaSkr XSlBankNazwaSkr from XKontaBankowe k, XSlBank b WHERE SySlow='XFC' AND SyPodm=@0 AND k.NrBanku=b.NrBanku","XKontaBankowe",ds, syPodm
	         , DbType.String, syPodm.Length);
	       ds.Tables["XKontaBankowe"].PrimaryKey=new DataColumn[]{
	         ds.Tables["XKontaBankowe"].Columns["SySlow"],
	         ds.Tables["XKontaBankowe"].Columns["SyKlucz"],
	         ds.Tables["XKontaBankowe"].Columns["SyKraj"],
	         ds.Tables["XKontaBankowe"].Columns["NrBanku"],
	         ds.Tables["XKontaBankowe"].Columns["NrKonta"]
	       };
	       return ds;
	    }

	    	        
    /// <summary>
    /// Both joins are INNER, so an account appears only when its KodTytuluKonta exists in
    /// XTytulKonta and its NrBanku exists in XSlBank. The two descriptions come back as extra
    /// columns.
    /// </summary>
    public static DataSet DajWszystkoXFirmaCechyDoWyciagow(DataSet ds, string syPodm) {
	       
	       string sql = @"SELECT k.sySlow, k.syKlucz, k.syKraj, k.nrBanku, k.nrKonta, k.kodTytuluKonta, k.kontoIBAN, k.syWaluty, k.czyGlowne, k.hBProgram, k.aktywny, k.syKth, k.syPodm,k.wBFormat, k.oper, k.dataCzas, t.Opis XTytulKontaOpis, b.NazwaSkr XSlBankNazwaSkr
FROM	XKontaBankowe k
INNER JOIN	XTytulKonta t
	ON	t.KodTytuluKonta = k.KodTytuluKonta
INNER JOIN	XSlBank b 
	ON	b.NrBanku = k.NrBanku
WHERE SySlow = 'XFC'
	AND SyPodm = @0"; 

	       // syPodm is read for its Length, so a null syPodm throws here before any query runs.
	       baza.PolDajDS_DA(sql,"XKontaBankowe",ds, syPodm
	         , DbType.String, syPodm.Length);
	       ds.Tables["XKontaBankowe"].PrimaryKey=new DataColumn[]{
	         ds.Tables["XKontaBankowe"].Columns["SySlow"],
	         ds.Tables["XKontaBankowe"].Columns["SyKlucz"],
	         ds.Tables["XKontaBankowe"].Columns["SyKraj"],
	         ds.Tables["XKontaBankowe"].Columns["NrBanku"],
	         ds.Tables["XKontaBankowe"].Columns["NrKonta"]
	       };
	       return ds;
	    }



    //** dajWszystkoXSlKth
    public static DataSet DajWszystkoXSlKth(DataSet ds, string sySlow, string syKth) {
      // Accounts for one sySlow and syKth pair, with the SWIFT code joined from XSlBank. Key
      // columns for the primary key are taken from the k. columns.
      baza.PolDajDS_DA(@"select k.sySlow, k.syKlucz, k.syKraj, k.nrBanku, k.nrKonta, k.kodTytuluKonta, k.kontoIBAN, k.syWaluty, k.czyGlowne, k.hBProgram, k.aktywny, k.syKth, k.syPodm, k.wBFormat, k.oper, k.dataCzas, b.KodSWIFT from XKontaBankowe k, XSlBank b WHERE SySlow=@0 AND SyKth=@1 AND k.NrBanku=b.NrBanku","XKontaBankowe",ds, sySlow
        , DbType.String, sySlow.Length,syKth, DbType.String, syKth.Length);
      ds.Tables["XKontaBankowe"].PrimaryKey=new DataColumn[]{
        ds.Tables["XKontaBankowe"].Columns["SySlow"],
        ds.Tables["XKontaBankowe"].Columns["SyKlucz"],
        ds.Tables["XKontaBankowe"].Columns["SyKraj"],
        ds.Tables["XKontaBankowe"].Columns["NrBanku"],
        ds.Tables["XKontaBankowe"].Columns["NrKonta"]
      };
      return ds;
    }

    //**dajGlowne
    public static XKontaBankowe DajGlowne(string sySlow, string syPodm) {
        
        // This empty object is what the method returns when none of the three queries below finds
        // a row, so the caller never gets null here.
        XKontaBankowe x = new XKontaBankowe();

        // First choice: the main account (CzyGlowne = 'TRUE') of this sySlow and syPodm whose bank
        // exists in XSlBank.
        DataTable dt=baza.PolDajDT_DA(@"select k.sySlow, k.syKlucz, k.syKraj, k.nrBanku, k.nrKonta, k.kodTytuluKonta, k.kontoIBAN, k.syWaluty, k.czyGlowne, k.hBProgram, k.aktywny, k.syKth, k.syPodm, k.wBFormat, k.oper, k.dataCzas, b.KodSWIFT from XKontaBankowe k, XSlBank b WHERE SySlow=@0 AND SyPodm=@1 AND CzyGlowne = 'TRUE' AND k.NrBanku=b.NrBanku","XKontaBankowe",
        sySlow, DbType.String, sySlow.Length, syPodm, DbType.String, syPodm.Length
        );
        if(dt.Rows.Count > 0) x=DataRow2XKontaBankowe(dt.Rows[0]);
        else {
            // Fallback when the first query finds nothing: every main account of this sySlow,
            // whatever its SyPodm and without the XSlBank join.
            dt=baza.PolDajDT_DA(@"select k.sySlow, k.syKlucz, k.syKraj, k.nrBanku, k.nrKonta, k.kodTytuluKonta, k.kontoIBAN, k.syWaluty, k.czyGlowne, k.hBProgram, k.aktywny, k.syKth, k.syPodm, k.doDnia, k.wBFormat, k.oper, k.dataCzas from XKontaBankowe k WHERE SySlow=@0 AND CzyGlowne = 'TRUE'","XKontaBankowe",
            sySlow, DbType.String, sySlow.Length
            );
            if (dt.Rows.Count > 0){
                // Every found row is re-pointed to the requested syPodm in the DataTable before
                // the rows are turned into objects.
                dt.AsEnumerable().ToList().ForEach(rw => rw.SetField<string>("SyPodm", syPodm));
                // Each row is mapped and saved through Modyfikuj. SyPodm is not part of the key,
                // so the update writes the new SyPodm and stamps Oper and DataCzas on each
                // account.
                dt.AsEnumerable().ToList().Select(rw => DataRow2XKontaBankowe(rw)).ToList()
                .ForEach(ob => ob.Modyfikuj());
                // The first updated row is returned directly, whether or not its bank number has
                // a match in XSlBank.
                return DataRow2XKontaBankowe(dt.Rows[0]);
            }
            // Reached only when the second query also returned no rows, because the branch above
            // returns.
            if(dt.Rows.Count == 0) {
                // Last resort: any account of this sySlow that has HBProgram set. The first one
                // found is returned without being modified.
                dt=baza.PolDajDT_DA(@"select k.sySlow, k.syKlucz, k.syKraj, k.nrBanku, k.nrKonta, k.kodTytuluKonta, k.kontoIBAN, k.syWaluty, k.czyGlowne, k.hBProgram, k.aktywny, k.syKth, k.syPodm, k.wBFormat, k.oper, k.dataCzas from XKontaBankowe k WHERE SySlow=@0 AND HBProgram is not null","XKontaBankowe",
                sySlow, DbType.String, sySlow.Length
                );
                if (dt.Rows.Count > 0){
                    x=DataRow2XKontaBankowe(dt.Rows[0]);
                    return x;
                }
            }
        }
        return x;
    }
    
     //**dajKontoDomyslne
    public static XKontaBankowe DajKontoDomyslne(string sySlow, string syKlucz) {
        
        // Returns null when nothing matches, unlike DajGlowne and the four-argument overload,
        // which return an empty object.
        XKontaBankowe x = new XKontaBankowe(); 
        // Sorting puts main accounts first, then active ones, then by DoDnia ascending. SQL Server
        // orders NULL before any value in ascending order, so among equal flags an account with no
        // DoDnia comes first.
        DataTable dt=baza.PolDajDT_DA(@"select k.sySlow, k.syKlucz, k.syKraj, k.nrBanku, k.nrKonta, k.kodTytuluKonta, k.kontoIBAN, k.syWaluty, k.czyGlowne, k.hBProgram, k.aktywny, k.syKth, k.syPodm, k.wBFormat, k.oper, k.dataCzas, b.KodSWIFT from XKontaBankowe k, XSlBank b WHERE SySlow=@0 AND SyKlucz = @1 AND k.NrBanku=b.NrBanku order by CzyGlowne desc, Aktywny desc, DoDnia asc","XKontaBankowe",
        sySlow, DbType.String, sySlow.Length, syKlucz, DbType.String, syKlucz.Length
        );
        if(dt.Rows.Count > 0) x=DataRow2XKontaBankowe(dt.Rows[0]);
        else return null;
        return x;
    }
    
    //** dajKontoDomyslne
    public static XKontaBankowe DajKontoDomyslne(string sySlow, string syKlucz, DateTime? data, string syWaluty) {
        
      // @2 keeps accounts that have no end date or that end on or after the given date, and a null
      // @2 disables that filter. @3 filters by currency when it is not null. ISNULL sorts undated
      // accounts after dated ones: with two main, active accounts, A undated and B dated, B is
      // returned.
      string sql = @"SELECT	k.sySlow, k.syKlucz, k.syKraj, k.nrBanku, k.nrKonta, k.kodTytuluKonta, k.kontoIBAN, k.syWaluty, k.czyGlowne, k.hBProgram, k.aktywny, k.syKth, k.syPodm, k.wBFormat, k.oper, k.dataCzas, b.KodSWIFT 
FROM	XKontaBankowe k
INNER JOIN XSlBank b
	ON	k.NrBanku = b.NrBanku
WHERE	SySlow= @0 
	AND SyKlucz = @1 
	AND (@2 IS NULL 
			OR DoDnia IS NULL 
			OR DoDnia >= @2)
	AND (@3 IS NULL 
			OR SyWaluty = @3)
ORDER BY CzyGlowne DESC, Aktywny DESC, ISNULL(DoDnia, CONVERT(datetime, '9999-01-01', 120)) ASC"; 
  
      XKontaBankowe x = new XKontaBankowe();
      DataTable dt=baza.PolDajDT_DA(sql,"XKontaBankowe",
      sySlow, DbType.String, sySlow.Length, 
      syKlucz , DbType.String, syKlucz.Length, 
      data.HasValue ? (Object)data.Value : DBNull.Value , DbType.DateTime, 1, 
      syWaluty ?? (Object)DBNull.Value, DbType.AnsiString, syWaluty != null ? syWaluty.Length : 1
      );
      
      // With no match, the empty object created above is returned rather than null.
      if(dt.Rows.Count > 0) x=DataRow2XKontaBankowe(dt.Rows[0]);
      return x;
    }

    //**dajKontoDomyslneKodTytuluKonta
    public static XKontaBankowe DajKontoDomyslneKodTytuluKonta(string sySlow, string syKlucz, string tytulKonta) {
        
        XKontaBankowe x = new XKontaBankowe();  
        // Same ordering as the two-argument DajKontoDomyslne, restricted to one account title
        // code. Null sySlow, syKlucz or tytulKonta throws on Length before the query runs.
        DataTable dt=baza.PolDajDT_DA(@"select k.sySlow, k.syKlucz, k.syKraj, k.nrBanku, k.nrKonta, k.kodTytuluKonta, k.kontoIBAN, k.syWaluty, k.czyGlowne, k.hBProgram, k.aktywny, k.syKth, k.syPodm, k.wBFormat, k.oper, k.dataCzas, b.KodSWIFT from XKontaBankowe k, XSlBank b WHERE SySlow=@0 AND SyKlucz = @1 AND k.NrBanku=b.NrBanku AND k.kodTytuluKonta=@2 order by k.CzyGlowne desc, k.Aktywny desc, k.DoDnia asc","XKontaBankowe",
        sySlow, DbType.String, sySlow.Length, syKlucz, DbType.String, syKlucz.Length, tytulKonta, DbType.String, tytulKonta.Length
        );
        if(dt.Rows.Count > 0) x=DataRow2XKontaBankowe(dt.Rows[0]);
        return x;
    }


    //** dajWszystkoXSlKthMetryczka
    public static DataSet DajWszystkoXSlKthMetryczka(DataSet ds, string sySlow, string syKth) {
      // Summary columns for a sySlow and syKth pair. The bank name is NzBank1 and NzBank2 joined
      // with a space. The LEFT OUTER JOIN keeps banks without a matching town, giving a null
      // Miejscowosc.
      baza.PolDajDS_DA(@"select 
k.sySlow, 
k.syKlucz, 
k.syKraj, 
k.nrBanku, 
k.nrKonta, 
k.kodTytuluKonta, 
k.kontoIBAN, 
k.czyGlowne, 
k.aktywny, 
b.KodSWIFT AS SWIFT,
b.NzBank1 + ' ' + b.NzBank2 as NazwaBanku,
m.NMiasta as Miejscowosc,
k.hBProgram 
from XKontaBankowe k, XSlBank b LEFT OUTER JOIN XSlMiast m ON b.NrMiasta=m.NrMiasta
WHERE k.NrBanku=b.NrBanku AND k.SySlow=@0 AND k.SyKth=@1"
,"XKontaBankowe",ds, sySlow, DbType.String, sySlow.Length
        ,syKth, DbType.String, syKth.Length);
      // The key columns are selected unaliased, so the primary key can be built just as in the
      // other loaders.
      ds.Tables["XKontaBankowe"].PrimaryKey=new DataColumn[]{
        ds.Tables["XKontaBankowe"].Columns["SySlow"],
        ds.Tables["XKontaBankowe"].Columns["SyKlucz"],
        ds.Tables["XKontaBankowe"].Columns["SyKraj"],
        ds.Tables["XKontaBankowe"].Columns["NrBanku"],
        ds.Tables["XKontaBankowe"].Columns["NrKonta"]
      };
      return ds;
    }



    //**dajDlaNrKonta
    public static XKontaBankowe DajDlaNrKonta(string nrKonta) {
        
      XKontaBankowe x = null;  
      // REPLACE strips spaces from the passed number only, so an input of "12 3456" matches a
      // stored "123456". Only rows with Aktywny=1 are considered, and the first match or null is
      // returned.
      DataTable dt=baza.PolDajDT_DA(
        @"select k.sySlow, k.syKlucz, k.syKraj, k.nrBanku, k.nrKonta, k.kodTytuluKonta, k.kontoIBAN, k.syWaluty, k.czyGlowne, k.hBProgram, k.aktywny, k.syKth, k.syPodm, k.wBFormat, k.oper, k.dataCzas from XKontaBankowe k WHERE NrKonta=REPLACE(@0,' ','') AND Aktywny=1","XKontaBankowe",
      nrKonta, DbType.String, nrKonta.Length
        );
        if(dt.Rows.Count > 0) x=DataRow2XKontaBankowe(dt.Rows[0]);
        return x;
    }


    //**  dajWszystkoSySlowSyKth
    public static DataSet DajWszystkoSySlowSyKth(DataSet ds, string sySlow, string syKth) {
      // Like DajWszystko but filtered by sySlow and syKth, with all seventeen columns including
      // DoDnia.
      baza.PolDajDS_DA(@"select sySlow, syKlucz, syKraj, nrBanku, nrKonta, kodTytuluKonta, kontoIBAN, syWaluty, czyGlowne, hBProgram, aktywny, syKth, syPodm, doDnia, wBFormat, oper, dataCzas from XKontaBankowe WHERE SySlow=@0 AND SyKth=@1","XKontaBankowe",ds, sySlow
        , DbType.String, sySlow.Length,syKth, DbType.String, syKth.Length);
      ds.Tables["XKontaBankowe"].PrimaryKey=new DataColumn[]{
        ds.Tables["XKontaBankowe"].Columns["SySlow"],
        ds.Tables["XKontaBankowe"].Columns["SyKlucz"],
        ds.Tables["XKontaBankowe"].Columns["SyKraj"],
        ds.Tables["XKontaBankowe"].Columns["NrBanku"],
        ds.Tables["XKontaBankowe"].Columns["NrKonta"]
      };
      return ds;
    }




    //** implementacja IKlasaDziedzinowa

    public override IKlasaDziedzinowa I_PobierzObiekt(string klucz) {
        // The key is split on whitespace into exactly the five key parts in key order. A key with
        // fewer than five parts throws IndexOutOfRangeException, which is swallowed, and null is
        // returned.
        XKontaBankowe x = null;
        try {
            string[] ix=klucz.Split();
            string sySlow = ix[0];
            string syKlucz = ix[1];
            string syKraj = ix[2];
            string nrBanku = ix[3];
            string nrKonta = ix[4];
            x=DajObiekt(sySlow, syKlucz, syKraj, nrBanku, nrKonta);
        } catch {
        }
        return x;
    }

    /// <summary>
    /// Returns true only when the five parsed parts name an existing row. A malformed key or a
    /// database error gives false.
    /// </summary>
    public bool I_SprawdzPoprawnosc(string klucz) {
        bool r =false;
        try {
            string[] ix=klucz.Split();
            string sySlow = ix[0];
            string syKlucz = ix[1];
            string syKraj = ix[2];
            string nrBanku = ix[3];
            string nrKonta = ix[4];
            r=CzyIstnieje(sySlow, syKlucz, syKraj, nrBanku, nrKonta);
        } catch {
        }
        return r;
    }

    public string I_PobierzOpis(string klucz) {
        // A key that does not resolve gives null here, and an empty string is returned.
        XKontaBankowe ob=(XKontaBankowe)(I_PobierzObiekt(klucz));
        // The description needs both a found account and a found bank: it is the bank's nzBank1
        // followed by the title code in parentheses.
        if(ob != null && ob.nrKonta != null) {
            XSlBank xSlBank=XSlBank.DajObiekt(ob.nrBanku);
            if(xSlBank != null)
                return xSlBank.nzBank1+" ("+ob.kodTytuluKonta+")";
        }
        return ""; 
    }

    /// <summary>
    /// Builds the key from the five key fields in the same order that I_PobierzObiekt reads them.
    /// </summary>
    public override string I_DajKlucz() {
        return BudowanieKluczaCzlonPrzediKlucz_Linie(new object[]{sySlow, syKlucz, syKraj, nrBanku, nrKonta});
    }

  }
}
