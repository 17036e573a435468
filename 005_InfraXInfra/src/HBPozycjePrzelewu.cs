/*
 * Reads and writes rows of the HBPozycjePrzelewu table, where each row links a transfer document
 * to a ledger or settlement item, and maps them to and from objects of this class. Each row is
 * identified by a ten-part key: System, NrPrzelewu, OkresO, RokFK, MiesFK, DowodNr, NrPozycjiKs,
 * NrDekretu, ZStrony and NrPozycjiRozr. The lookup, update and delete statements filter on that
 * key, and DajWszystko uses it as the DataTable primary key. OkresOFK, Oper and DataCzas are the
 * only columns outside the key. The static connection and permissions must be set first, because
 * every query goes through them and Dopisz, Modyfikuj and Usun also read the current login.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using System.Data; using Infra.Bazy; using Ibs = Infra.Bezpieczenstwo; using Infra.Formy;
namespace Infra.XInfra{
 /// <summary>Pozycje powiązań dokumentów przelewowych i rozrachunkowych</summary>
 [Formy.InitDb][Formy.InitUpr]
 public class HBPozycjePrzelewu : Standardy.IKlasaDziedzinowa{static DostepBd baza; static Ibs.Uprawnienia upr;
  /// <summary>
  /// Shared by every instance. All queries fail with a NullReferenceException until this has been
  /// called.
  /// </summary>
  public static void SetBaza(DostepBd baza1) { baza=baza1; }
  /// <summary>
  /// Also shared. Dopisz, Modyfikuj and Usun read upr.Login, so this must be set before any of them
  /// is called.
  /// </summary>
  public static void SetUprawnienia(Ibs.Uprawnienia upr1) { upr=upr1; }
  /// <summary>
  /// System pierwszego dokumentu
  /// </summary>
  public string system=null;
  /// <summary>
  /// Okres syntetyki pierwszego dokumentu
  /// </summary>
  public int? okresO=null; 
  /// <summary>
  /// Decyduje razem z rokiem i miesiącem o jednoznacznej identyfikacji
  /// </summary>
  public string nrPrzelewu=null;
  /// <summary>
  /// Okres syntetyki pierwszego przelewu (domyślnie okres bieżący)
  /// </summary>
  public int? okresOFK=null; 
  /// <summary>
  /// Rok pierwszego przelewu - połączone Rok i Miesiące - określają stronę FK dokumentu lub stronę sprawozdania z wykonania budżetu Dz 800 <br />
  /// (najczęściej jest to rok bieżący)
  /// </summary>
  public int? rokFK=null; 
  /// <summary>
  /// Miesiąc pierwszego przelewu - połączone Rok i Miesiące - określają stronę FK dokumentu lub stronę sprawozdania z wykonania budżetu Dz 800 <br />
  /// (najczęściej jest to miesiąc bieżący)
  /// (na razie zawsze tak by było)
  /// </summary>
  public int? miesFK=null; 
  /// <summary>
  /// DowodNr pierwszego przelewu (rozchodowy)
  /// </summary>
  public string dowodNr=null;
  /// <summary>
  /// Odwołanie do pozycji w UWZ stanowiącej ująęcie drugiej strony wewnętrznego rozchodu
  /// </summary>
  public int? nrPozycjiKs=null; 
  /// <summary>
  /// Odwołanie do pozycji w UWZ stanowiącej ująęcie drugiej strony wewnętrznego rozchodu
  /// </summary>
  public int? nrDekretu=null; 
  /// <summary>
  /// Odwołanie do pozycji w UWZ stanowiącej ująęcie drugiej strony wewnętrznego rozchodu
  /// </summary>
  public string zStrony=null;
  /// <summary>
  /// (dokument rozchodu dotyczący właściwych pozycji) 
  /// </summary>
  public int? nrPozycjiRozr=null; 
  /// <summary>
  /// Login of the last operator who changed the row. On write it is always replaced by upr.Login,
  /// whatever this field holds.
  /// </summary>
  public string oper=null;
  /// <summary>
  /// Time of the last change. Writes use the server's GetDate(), so this field is only filled when
  /// a row is read back.
  /// </summary>
  public DateTime? dataCzas=null;
  public HBPozycjePrzelewu(string system, int? okresO, string nrPrzelewu, int? okresOFK, int? rokFK, int? miesFK, string dowodNr, int? nrPozycjiKs, int? nrDekretu, string zStrony, int? nrPozycjiRozr, string oper, DateTime? dataCzas) { 
   this.system=system; this.okresO=okresO; this.nrPrzelewu=nrPrzelewu; this.okresOFK=okresOFK; this.rokFK=rokFK; this.miesFK=miesFK; this.dowodNr=dowodNr; this.nrPozycjiKs=nrPozycjiKs; this.nrDekretu=nrDekretu; this.zStrony=zStrony; this.nrPozycjiRozr=nrPozycjiRozr; this.oper=oper; this.dataCzas=dataCzas; }
  public HBPozycjePrzelewu() {}
  public static DataSet DajWszystko(DataSet ds) { 
   baza.PolDajDS_DA("select system, okresO, nrPrzelewu, okresOFK, rokFK, miesFK, dowodNr, nrPozycjiKs, nrDekretu, zStrony, nrPozycjiRozr, oper, dataCzas from HBPozycjePrzelewu","HBPozycjePrzelewu",ds);
   // Sets the ten key columns and leaves out OkresOFK, Oper and DataCzas. Column lookup ignores
   // case, so "System" finds the selected "system". Setting the key makes Rows.Find usable, but it
   // throws if the loaded rows hold duplicate key values or a null in any key column.
   ds.Tables["HBPozycjePrzelewu"].PrimaryKey=new[] { ds.Tables["HBPozycjePrzelewu"].Columns["System"], ds.Tables["HBPozycjePrzelewu"].Columns["NrPrzelewu"], ds.Tables["HBPozycjePrzelewu"].Columns["OkresO"], ds.Tables["HBPozycjePrzelewu"].Columns["RokFK"], ds.Tables["HBPozycjePrzelewu"].Columns["MiesFK"], ds.Tables["HBPozycjePrzelewu"].Columns["DowodNr"], ds.Tables["HBPozycjePrzelewu"].Columns["NrPozycjiKs"], ds.Tables["HBPozycjePrzelewu"].Columns["NrDekretu"], ds.Tables["HBPozycjePrzelewu"].Columns["ZStrony"], ds.Tables["HBPozycjePrzelewu"].Columns["NrPozycjiRozr"]};
   return ds; }
  public static HBPozycjePrzelewu DajObiekt(string system, int? okresO, string nrPrzelewu, int? rokFK, int? miesFK, string dowodNr, int? nrPozycjiKs, int? nrDekretu, string zStrony, int? nrPozycjiRozr) {
   // Each parameter is passed as a value, a DbType and a size, in @0, @1 order. Strings get their
   // own length as the size, nulls get size 1 and ints are sent as Int16 with size 2. A null key
   // part becomes DBNull, and under the usual ANSI null handling "column = NULL" is never true, so
   // such a lookup finds no row.
   DataTable dt=baza.PolDajDT_DA("select system, okresO, nrPrzelewu, okresOFK, rokFK, miesFK, dowodNr, nrPozycjiKs, nrDekretu, zStrony, nrPozycjiRozr, oper, dataCzas from HBPozycjePrzelewu where System=@0 AND NrPrzelewu=@1 AND OkresO=@2 AND RokFK=@3 AND MiesFK=@4 AND DowodNr=@5 AND NrPozycjiKs=@6 AND NrDekretu=@7 AND ZStrony=@8 AND NrPozycjiRozr=@9", (object)system??DBNull.Value, DbType.AnsiString, system==null?1:system.Length, (object)nrPrzelewu??DBNull.Value, DbType.AnsiString, nrPrzelewu==null?1:nrPrzelewu.Length, (object)okresO??DBNull.Value, DbType.Int16, okresO==null?1:2, (object)rokFK??DBNull.Value, DbType.Int16, rokFK==null?1:2, (object)miesFK??DBNull.Value, DbType.Int16, miesFK==null?1:2, (object)dowodNr??DBNull.Value, DbType.AnsiString, dowodNr==null?1:dowodNr.Length, (object)nrPozycjiKs??DBNull.Value, DbType.Int16, nrPozycjiKs==null?1:2, (object)nrDekretu??DBNull.Value, DbType.Int16, nrDekretu==null?1:2, (object)zStrony??DBNull.Value, DbType.AnsiString, zStrony==null?1:zStrony.Length, (object)nrPozycjiRozr??DBNull.Value, DbType.Int16, nrPozycjiRozr==null?1:2);
   // Only the first row is mapped. If nothing matches, the result is null.
   HBPozycjePrzelewu x=null; if(dt.Rows.Count>0) x=DataRow2HBPozycjePrzelewu(dt.Rows[0]); 
   return x; }
  public static bool CzyIstnieje(string system, int? okresO, string nrPrzelewu, int? rokFK, int? miesFK, string dowodNr, int? nrPozycjiKs, int? nrDekretu, string zStrony, int? nrPozycjiRozr) {
   int liczba=0;
   // The filter and parameters are the same as in DajObiekt. A count above zero means the key
   // exists.
   liczba=baza.PolDajInt("select count(*) from HBPozycjePrzelewu where System=@0 AND NrPrzelewu=@1 AND OkresO=@2 AND RokFK=@3 AND MiesFK=@4 AND DowodNr=@5 AND NrPozycjiKs=@6 AND NrDekretu=@7 AND ZStrony=@8 AND NrPozycjiRozr=@9", (object)system??DBNull.Value, DbType.AnsiString, system==null?1:system.Length, (object)nrPrzelewu??DBNull.Value, DbType.AnsiString, nrPrzelewu==null?1:nrPrzelewu.Length, (object)okresO??DBNull.Value, DbType.Int16, okresO==null?1:2, (object)rokFK??DBNull.Value, DbType.Int16, rokFK==null?1:2, (object)miesFK??DBNull.Value, DbType.Int16, miesFK==null?1:2, (object)dowodNr??DBNull.Value, DbType.AnsiString, dowodNr==null?1:dowodNr.Length, (object)nrPozycjiKs??DBNull.Value, DbType.Int16, nrPozycjiKs==null?1:2, (object)nrDekretu??DBNull.Value, DbType.Int16, nrDekretu==null?1:2, (object)zStrony??DBNull.Value, DbType.AnsiString, zStrony==null?1:zStrony.Length, (object)nrPozycjiRozr??DBNull.Value, DbType.Int16, nrPozycjiRozr==null?1:2);
   return liczba>0;  }
  public bool Dopisz() { 
   // The parameters follow the column list, so here OkresO is @1 and NrPrzelewu is @2, the reverse
   // of the lookup queries. DataCzas comes from the server clock, and the login is the twelfth
   // triple, @11.
   baza.PolBezW("insert into HBPozycjePrzelewu(System, OkresO, NrPrzelewu, OkresOFK, RokFK, MiesFK, DowodNr, NrPozycjiKs, NrDekretu, ZStrony, NrPozycjiRozr, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, GetDate())", (object)system??DBNull.Value, DbType.AnsiString, system==null?1:system.Length, (object)okresO??DBNull.Value, DbType.Int16, okresO==null?1:2, (object)nrPrzelewu??DBNull.Value, DbType.AnsiString, nrPrzelewu==null?1:nrPrzelewu.Length, (object)okresOFK??DBNull.Value, DbType.Int16, okresOFK==null?1:2, (object)rokFK??DBNull.Value, DbType.Int16, rokFK==null?1:2, (object)miesFK??DBNull.Value, DbType.Int16, miesFK==null?1:2, (object)dowodNr??DBNull.Value, DbType.AnsiString, dowodNr==null?1:dowodNr.Length, (object)nrPozycjiKs??DBNull.Value, DbType.Int16, nrPozycjiKs==null?1:2, (object)nrDekretu??DBNull.Value, DbType.Int16, nrDekretu==null?1:2, (object)zStrony??DBNull.Value, DbType.AnsiString, zStrony==null?1:zStrony.Length, (object)nrPozycjiRozr??DBNull.Value, DbType.Int16, nrPozycjiRozr==null?1:2, upr.Login, DbType.AnsiString, upr.Login.Length);
   // The result is always true. A failed insert, for example a duplicate key, surfaces only as an
   // exception from the database call.
   return true; }
  public bool Modyfikuj() { 
   // @0–@11 supply the new values and @12–@21 the WHERE key, and both halves read the same fields.
   // The object's current key therefore locates the row and rewrites it unchanged. In effect only
   // OkresOFK, Oper and DataCzas change.
   baza.PolBezW("update HBPozycjePrzelewu set System=@0, OkresO=@1, NrPrzelewu=@2, OkresOFK=@3, RokFK=@4, MiesFK=@5, DowodNr=@6, NrPozycjiKs=@7, NrDekretu=@8, ZStrony=@9, NrPozycjiRozr=@10, Oper=@11, DataCzas=GetDate() where System=@12 and NrPrzelewu=@13 and OkresO=@14 and RokFK=@15 and MiesFK=@16 and DowodNr=@17 and NrPozycjiKs=@18 and NrDekretu=@19 and ZStrony=@20 and NrPozycjiRozr=@21", (object)system??DBNull.Value, DbType.AnsiString, system==null?1:system.Length, (object)okresO??DBNull.Value, DbType.Int16, okresO==null?1:2, (object)nrPrzelewu??DBNull.Value, DbType.AnsiString, nrPrzelewu==null?1:nrPrzelewu.Length, (object)okresOFK??DBNull.Value, DbType.Int16, okresOFK==null?1:2, (object)rokFK??DBNull.Value, DbType.Int16, rokFK==null?1:2, (object)miesFK??DBNull.Value, DbType.Int16, miesFK==null?1:2, (object)dowodNr??DBNull.Value, DbType.AnsiString, dowodNr==null?1:dowodNr.Length, (object)nrPozycjiKs??DBNull.Value, DbType.Int16, nrPozycjiKs==null?1:2, (object)nrDekretu??DBNull.Value, DbType.Int16, nrDekretu==null?1:2, (object)zStrony??DBNull.Value, DbType.AnsiString, zStrony==null?1:zStrony.Length, (object)nrPozycjiRozr??DBNull.Value, DbType.Int16, nrPozycjiRozr==null?1:2, upr.Login, DbType.AnsiString, upr.Login.Length, (object)system??DBNull.Value, DbType.AnsiString, system==null?1:system.Length, (object)nrPrzelewu??DBNull.Value, DbType.AnsiString, nrPrzelewu==null?1:nrPrzelewu.Length, (object)okresO??DBNull.Value, DbType.Int16, okresO==null?1:2, (object)rokFK??DBNull.Value, DbType.Int16, rokFK==null?1:2, (object)miesFK??DBNull.Value, DbType.Int16, miesFK==null?1:2, (object)dowodNr??DBNull.Value, DbType.AnsiString, dowodNr==null?1:dowodNr.Length, (object)nrPozycjiKs??DBNull.Value, DbType.Int16, nrPozycjiKs==null?1:2, (object)nrDekretu??DBNull.Value, DbType.Int16, nrDekretu==null?1:2, (object)zStrony??DBNull.Value, DbType.AnsiString, zStrony==null?1:zStrony.Length, (object)nrPozycjiRozr??DBNull.Value, DbType.Int16, nrPozycjiRozr==null?1:2);
   return true; }
  /// <summary>
  /// loc is treated as ownership of the transaction: only when it is true does this method commit
  /// or roll back and close the connection. Otherwise an outer caller's transaction is left open
  /// for that caller to finish.
  /// </summary>
  public bool Usun() { bool loc; baza.OtworzPolaczenie(); loc=baza.OtworzTransakcje(); 
   // These assignments only update the object in memory. The database values come from upr.Login
   // and GetDate() inside Modyfikuj.
   this.oper=upr.Login; this.dataCzas=DateTime.Now; 
   
   // The update runs first and the delete second, inside the same transaction. The row is stamped
   // with the current operator and time just before it is removed, and both steps are undone
   // together if either fails.
   try
   {Modyfikuj();
    // The key order here is the same as in the lookups, with NrPrzelewu as @1 and OkresO as @2.
    baza.PolBezW("delete from HBPozycjePrzelewu where System=@0 and NrPrzelewu=@1 and OkresO=@2 and RokFK=@3 and MiesFK=@4 and DowodNr=@5 and NrPozycjiKs=@6 and NrDekretu=@7 and ZStrony=@8 and NrPozycjiRozr=@9 ", (object)system??DBNull.Value, DbType.AnsiString, system==null?1:system.Length, (object)nrPrzelewu??DBNull.Value, DbType.AnsiString, nrPrzelewu==null?1:nrPrzelewu.Length, (object)okresO??DBNull.Value, DbType.Int16, okresO==null?1:2, (object)rokFK??DBNull.Value, DbType.Int16, rokFK==null?1:2, (object)miesFK??DBNull.Value, DbType.Int16, miesFK==null?1:2, (object)dowodNr??DBNull.Value, DbType.AnsiString, dowodNr==null?1:dowodNr.Length, (object)nrPozycjiKs??DBNull.Value, DbType.Int16, nrPozycjiKs==null?1:2, (object)nrDekretu??DBNull.Value, DbType.Int16, nrDekretu==null?1:2, (object)zStrony??DBNull.Value, DbType.AnsiString, zStrony==null?1:zStrony.Length, (object)nrPozycjiRozr??DBNull.Value, DbType.Int16, nrPozycjiRozr==null?1:2);
    // Commit happens only after both statements have succeeded. If no row matches, the method
    // still commits and returns true.
    if(loc) { baza.ZamknijTransakcje(true); baza.ZamknijPolaczenie(); }
   }
   catch(Exception ex) { if(loc) { baza.ZamknijTransakcje(false); baza.ZamknijPolaczenie(); } throw ex; }
   return true; }
  /// <summary>
  /// Each field is read in its own try block. A missing column or an unparsable value leaves that
  /// field null and mapping continues. The outer catch returns null only if the object itself
  /// cannot be created.
  /// </summary>
  public static HBPozycjePrzelewu DataRow2HBPozycjePrzelewu(DataRow dr) { try{HBPozycjePrzelewu x=new HBPozycjePrzelewu(); 
   try{x.system=dr.IsNull("System")?null:dr["System"].ToString();}catch{/*robi to klauzula catch*/}
   // Numbers go through their text form. For example, a stored 7 becomes "7" and then int.Parse
   // gives 7.
   try{x.okresO=dr.IsNull("OkresO")?(int?)null:int.Parse(dr["OkresO"].ToString());}catch{/*robi to klauzula catch*/}
   try{x.nrPrzelewu=dr.IsNull("NrPrzelewu")?null:dr["NrPrzelewu"].ToString();}catch{/*robi to klauzula catch*/}
   try{x.okresOFK=dr.IsNull("OkresOFK")?(int?)null:int.Parse(dr["OkresOFK"].ToString());}catch{/*robi to klauzula catch*/}
   try{x.rokFK=dr.IsNull("RokFK")?(int?)null:int.Parse(dr["RokFK"].ToString());}catch{/*robi to klauzula catch*/}
   try{x.miesFK=dr.IsNull("MiesFK")?(int?)null:int.Parse(dr["MiesFK"].ToString());}catch{/*robi to klauzula catch*/}
   try{x.dowodNr=dr.IsNull("DowodNr")?null:dr["DowodNr"].ToString();}catch{/*robi to klauzula catch*/}
   try{x.nrPozycjiKs=dr.IsNull("NrPozycjiKs")?(int?)null:int.Parse(dr["NrPozycjiKs"].ToString());}catch{/*robi to klauzula catch*/}
   try{x.nrDekretu=dr.IsNull("NrDekretu")?(int?)null:int.Parse(dr["NrDekretu"].ToString());}catch{/*robi to klauzula catch*/}
   try{x.zStrony=dr.IsNull("ZStrony")?null:dr["ZStrony"].ToString();}catch{/*robi to klauzula catch*/}
   try{x.nrPozycjiRozr=dr.IsNull("NrPozycjiRozr")?(int?)null:int.Parse(dr["NrPozycjiRozr"].ToString());}catch{/*robi to klauzula catch*/}
   try{x.oper=dr.IsNull("Oper")?null:dr["Oper"].ToString();}catch{/*robi to klauzula catch*/}
   // The text round trip uses the current culture's date format, so a value that does not parse
   // back leaves dataCzas null.
   try{x.dataCzas=dr.IsNull("DataCzas")?(DateTime?)null:DateTime.Parse(dr["DataCzas"].ToString());}catch{/*robi to klauzula catch*/}
   return x;}catch { return null; } }
  /// <summary>
  /// Returns the index of the first row in dt whose ten key columns match x, or -1 if x is null or
  /// no row matches.
  /// </summary>
  public static int SzukajPozWDT(HBPozycjePrzelewu x, DataTable dt) {
   if(x!=null) {
    int i=0;
    while(i<dt.Rows.Count && (dt.Rows[i]["System"].ToString()!=(x.system??"") || dt.Rows[i]["NrPrzelewu"].ToString()!=(x.nrPrzelewu??"") || dt.Rows[i]["OkresO"].ToString()!=x.okresO.ToString() || dt.Rows[i]["RokFK"].ToString()!=x.rokFK.ToString() || dt.Rows[i]["MiesFK"].ToString()!=x.miesFK.ToString() || dt.Rows[i]["DowodNr"].ToString()!=(x.dowodNr??"") || dt.Rows[i]["NrPozycjiKs"].ToString()!=x.nrPozycjiKs.ToString() || dt.Rows[i]["NrDekretu"].ToString()!=x.nrDekretu.ToString() || dt.Rows[i]["ZStrony"].ToString()!=(x.zStrony??"") || dt.Rows[i]["NrPozycjiRozr"].ToString()!=x.nrPozycjiRozr.ToString())) i++;
    // The loop stops either on a match or at Rows.Count, so reaching the end means nothing
    // matched.
    if(i==dt.Rows.Count) return -1; else return i;
   } else return -1; }
  /// <summary>
  /// Maps the first row whose named column, as text, equals wartKolumny. It returns null when
  /// nothing matches, or when the column does not exist, because that lookup throws and the catch
  /// swallows the exception.
  /// </summary>
  public static HBPozycjePrzelewu SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt) { try{
   int i=0;
   while(i<dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString()!=wartKolumny) i++;
   if(i==dt.Rows.Count) return null;
   return DataRow2HBPozycjePrzelewu(dt.Rows[i]);} catch{return null;}
  }
  // ----------------- implementacja I_Klasa ----------------------------
  public Standardy.IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return null; }
  public bool I_SprawdzPoprawnosc(string klucz) { return false; }
  public string I_PobierzOpis(string klucz) { return ""; }
  public string I_DajKlucz() { return ""; }
  //---------------------- specyficzne dla plusa ------
  /// <summary>
  /// Lista pozycji przelewu o zadanym systemie, okresie i numerze przelewu
  /// </summary>
  public static List<HBPozycjePrzelewu> DajPozycjeSystemNrPrzelewu(string system, int okresO, int nrPrzelewu) {
   // Only three key parts filter the rows, so many rows may come back. nrPrzelewu is sent here as
   // Int32 with size 4, while the other queries send this field as AnsiString.
   DataTable dt=baza.PolDajDT_DA("select system, okresO, nrPrzelewu, okresOFK, rokFK, miesFK, dowodNr, nrPozycjiKs, nrDekretu, zStrony, nrPozycjiRozr, oper, dataCzas from HBPozycjePrzelewu where System=@0 AND NrPrzelewu=@1 AND OkresO=@2 ", (object)system??DBNull.Value, DbType.AnsiString, system==null?1:system.Length, nrPrzelewu, DbType.Int32, 4, okresO, DbType.Int16, 2);
   // When no rows match, the result is null rather than an empty list, so callers must check for
   // null before iterating.
   if(dt.Rows.Count==0) return null;
   else return dt.AsEnumerable()
     .Select(rw => DataRow2HBPozycjePrzelewu(rw)).ToList();//lista pozycji o zadanym systemie, okresie i numerze przelewu
  }
 }
}
