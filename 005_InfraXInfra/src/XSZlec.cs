/*
 * Maps rows of the XSZlec table to objects and back, using ADO.NET DataSet and DataTable reads
 * plus parameterised insert, update, delete and count statements sent through a static DostepBd.
 * Every instance shares the static connection object and permissions, so SetBaza and
 * SetUprawnienia must run before any query or write. Rows come in as DataRows and are turned into
 * objects by DataRow2XSZlec. Writes stamp the login from the permissions object and the server
 * time. The IKlasaDziedzinowa members accept either a bare order symbol, read in the current
 * company period, or a "period\nsymbol" key. Modyfikuj and Usun share one transaction when a
 * connection is already open.
 */
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;
using Infra.Narzedzia;
using Infra.Standardy;
using Infra.Bezpieczenstwo;
using System.Text;
using Infra.XInfra.Refleksja;

namespace Infra.XInfra
{
  /// <summary>
  /// Each instance is one XSZlec row keyed by the pair OkresO and SyZlec. All database work goes
  /// through static methods or instance methods that read the public fields.
  /// </summary>
  [InitDb]
  [InitUpr]
  public class XSZlec : IKlasaDziedzinowa, INazwaSkr, INazwaPelna
  {
    /// <summary>
    /// Shared by every instance and static method; null until SetBaza runs, so any query made
    /// before then throws.
    /// </summary>
    static DostepBd baza;
    /// <summary>
    /// Supplies Login for the Oper and OperOtw audit columns and the parameters passed to
    /// CntrlRefleksja.
    /// </summary>
    static Uprawnienia upr;

    public static void SetBaza(DostepBd baza1)
    {
      baza = baza1;
    }

    public static void SetUprawnienia(Uprawnienia upr1)
    {
      upr = upr1;
    }

    /// <summary>
    /// Each field mirrors one column, and null stands for SQL NULL. ClientSymbol holds SyZak,
    /// OpenedDay DzOtw, ClosedDay DzZam, IsDonor Dawca and CounterpartySymbol SyKth; the other
    /// fields match their column names.
    /// </summary>
    public int? okresO = null;    
    public string syZlec = null;  
    public string sySlow = null;  
    public string ClientSymbol = null;   
    public string naZlec = null;  
    public string syGrZlec = null;
    public string syStan = null;  
    public DateTime? OpenedDay = null;  
    public DateTime? ClosedDay = null;  
    public DateTime? dzTerminWyk = null;  
    public bool? IsDonor = null;  
    public string sySlowKth = null;  
    public string CounterpartySymbol = null;  
    public string opis = null;  
    public string status = null;
    public string operOtw = null;  
    public DateTime? dataOtw = null;  
    public string oper = null;
    public DateTime? dataCzas = null;  
    
    /// <summary>
    /// Parameters follow the column order of the SELECT lists below, so the column-named parameters
    /// land in the renamed fields (syZak to ClientSymbol, dawca to IsDonor, and so on).
    /// </summary>
    public XSZlec(int? okresO, string syZlec, string sySlow, string syZak, string naZlec, string syGrZlec, string syStan, DateTime? dzOtw, DateTime? dzZam, DateTime? dzTerminWyk, bool? dawca, string sySlowKth, string syKth, string opis, string status, string operOtw, DateTime? dataOtw, string oper, DateTime? dataCzas)
    {
      this.okresO = okresO;
      this.syZlec = syZlec;
      this.sySlow = sySlow;
      this.ClientSymbol = syZak;
      this.naZlec = naZlec;
      this.syGrZlec = syGrZlec;
      this.syStan = syStan;
      this.OpenedDay = dzOtw;
      this.ClosedDay = dzZam;
      this.dzTerminWyk = dzTerminWyk;
      this.IsDonor = dawca;
      this.sySlowKth = sySlowKth;
      this.CounterpartySymbol = syKth;
      this.opis = opis;
      this.status = status;
      this.operOtw = operOtw;
      this.dataOtw = dataOtw;
      this.oper = oper;
      this.dataCzas = dataCzas;
    }

    /// <summary>
    /// Leaves every field null; DataRow2XSZlec fills it one column at a time.
    /// </summary>
    public XSZlec()
    {
    }

    public static DataSet DajWszystko(DataSet ds)
    {
      // Loads every row of every period into the "XSZlec" table of the caller's DataSet.
      baza.PolDajDS_DA("select okresO, syZlec, sySlow, syZak, naZlec, syGrZlec, syStan, dzOtw, dzZam, dzTerminWyk, dawca, sySlowKth, syKth, opis, status, operOtw, dataOtw, oper, dataCzas from XSZlec", "XSZlec", ds);
      // DataColumnCollection lookups ignore case here, so "OkresO" finds the selected column
      // okresO. The key lets callers use Rows.Find with a period and symbol pair.
      ds.Tables["XSZlec"].PrimaryKey = new DataColumn[] { ds.Tables["XSZlec"].Columns["OkresO"], ds.Tables["XSZlec"].Columns["SyZlec"] };
      return ds;
    }

    public static XSZlec DajObiekt(int? okresO, string syZlec)
    {
      // Parameters come in triples of value, DbType and size. Int16 gets size 2, and a null value
      // is sent as DBNull with size 1. For example, syZlec "Z01" is sent as AnsiString with size
      // 3. Only the first row is used, and null is returned when nothing matches.
      DataTable tabela = baza.PolDajDT_DA("select okresO, syZlec, sySlow, syZak, naZlec, syGrZlec, syStan, dzOtw, dzZam, dzTerminWyk, dawca, sySlowKth, syKth, opis, status, operOtw, dataOtw, oper, dataCzas from XSZlec where OkresO=@0 AND SyZlec=@1", new object[] { okresO.HasValue ? (object) okresO : DBNull.Value, DbType.Int16, okresO.HasValue ? 2 : 1, syZlec != null ? (object) syZlec : DBNull.Value, DbType.AnsiString, syZlec == null ? 1 : syZlec.Length });
      XSZlec zlec = null;
      if (tabela.Rows.Count > 0) zlec = DataRow2XSZlec(tabela.Rows[0]);
      return zlec;
    }

    public static bool CzyIstnieje(int? okresO, string syZlec)
    {
      int i = 0;
      // Uses the same parameter triples as DajObiekt, but only counts. A null okresO or syZlec
      // becomes DBNull, and "= NULL" matches no row in SQL, so the count is then 0.
      i = baza.PolDajInt("select count(*) from XSZlec where OkresO=@0 AND SyZlec=@1", new object[] { okresO.HasValue ? (object) okresO : DBNull.Value, DbType.Int16, okresO.HasValue ? 2 : 1, syZlec != null ? (object) syZlec : DBNull.Value, DbType.AnsiString, syZlec == null ? 1 : syZlec.Length });
      return i > 0;
    }

    public bool Dopisz()
    {
      // Every field is written as it stands except DataCzas, which takes the server's GetDate(),
      // and Oper, which takes upr.Login. DateTime parameters get size 4. Dawca gets size 1 whether
      // or not it has a value. The method returns true once PolBezW comes back.
      baza.PolBezW("insert into XSZlec(OkresO, SyZlec, SySlow, SyZak, NaZlec, SyGrZlec, SyStan, DzOtw, DzZam, DzTerminWyk, Dawca, SySlowKth, SyKth, Opis, Status, OperOtw, DataOtw, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, GetDate())", new object[] { okresO.HasValue ? (object) okresO : DBNull.Value, DbType.Int16, okresO.HasValue ? 2 : 1, syZlec != null ? (object) syZlec : DBNull.Value, DbType.AnsiString, syZlec == null ? 1 : syZlec.Length, sySlow != null ? (object) sySlow : DBNull.Value, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length, ClientSymbol != null ? (object) ClientSymbol : DBNull.Value, DbType.AnsiString, ClientSymbol == null ? 1 : ClientSymbol.Length, naZlec != null ? (object) naZlec : DBNull.Value, DbType.AnsiString, naZlec == null ? 1 : naZlec.Length, syGrZlec != null ? (object) syGrZlec : DBNull.Value, DbType.AnsiString, syGrZlec == null ? 1 : syGrZlec.Length, syStan != null ? (object) syStan : DBNull.Value, DbType.AnsiString, syStan == null ? 1 : syStan.Length, OpenedDay.HasValue ? (object) OpenedDay : DBNull.Value, DbType.DateTime, OpenedDay.HasValue ? 4 : 1, ClosedDay.HasValue ? (object) ClosedDay : DBNull.Value, DbType.DateTime, ClosedDay.HasValue ? 4 : 1, dzTerminWyk.HasValue ? (object) dzTerminWyk : DBNull.Value, DbType.DateTime, dzTerminWyk.HasValue ? 4 : 1, IsDonor.HasValue ? (object) IsDonor : DBNull.Value, DbType.Boolean, IsDonor.HasValue ? 1 : 1, sySlowKth != null ? (object) sySlowKth : DBNull.Value, DbType.AnsiString, sySlowKth == null ? 1 : sySlowKth.Length, CounterpartySymbol != null ? (object) CounterpartySymbol : DBNull.Value, DbType.AnsiString, CounterpartySymbol == null ? 1 : CounterpartySymbol.Length, opis != null ? (object) opis : DBNull.Value, DbType.AnsiString, opis == null ? 1 : opis.Length, status != null ? (object) status : DBNull.Value, DbType.AnsiString, status == null ? 1 : status.Length, operOtw != null ? (object) operOtw : DBNull.Value, DbType.AnsiString, operOtw == null ? 1 : operOtw.Length, dataOtw.HasValue ? (object) dataOtw : DBNull.Value, DbType.DateTime, dataOtw.HasValue ? 4 : 1, upr.Login, DbType.AnsiString, upr.Login.Length });
      return true;
    }

    public bool Usun()
    {
      // The connection is opened before the transaction. OtworzTransakcje reports whether this
      // call began the transaction, and only then does Usun commit or roll back and close.
      baza.OtworzPolaczenie();
      bool otw = baza.OtworzTransakcje();
      oper = upr.Login;
      // Both values are set before Modyfikuj so the row holds this user's stamp when it is
      // deleted. The update itself still writes upr.Login and GetDate().
      dataCzas = DateTime.Now;
      try
      {
        // Runs inside the connection opened above. When baza.CzyOtwarta reports it open, Modyfikuj
        // leaves the commit to this method, so the update and the delete succeed or fail together.
        Modyfikuj();
        baza.PolBezW("delete from XSZlec where OkresO=@0 and SyZlec=@1 ", new object[] { okresO.HasValue ? (object) okresO : DBNull.Value, DbType.Int16, okresO.HasValue ? 2 : 1, syZlec != null ? (object) syZlec : DBNull.Value, DbType.AnsiString, syZlec == null ? 1 : syZlec.Length });

        if (otw)
        {
          baza.ZamknijTransakcje(true);
          baza.ZamknijPolaczenie();
        }
      }
      catch (Exception ex)
      {
        if (otw)
        {
          baza.ZamknijTransakcje(false);
          baza.ZamknijPolaczenie();
        }
        // Rethrows after the rollback so callers still see the failure.
        throw ex;
      }

      return true;
    }

    /// <summary>
    /// Accepts rows from the plain SELECTs and from the joined query in DajWszystkoOkresOMod; extra
    /// columns are ignored.
    /// </summary>
    public static XSZlec DataRow2XSZlec(DataRow dr)
    {
      try
      {
        XSZlec n = new XSZlec();

        // Each column sits in its own try block. A missing column or an unparsable value leaves
        // that one field null and the rest still fill. Values are round-tripped through ToString,
        // so dates and booleans depend on the current culture's parsing.
        try { n.okresO = dr.IsNull("OkresO") ? (int?) null : int.Parse(dr["OkresO"].ToString()); }
        catch { }

        try { n.syZlec = dr.IsNull("SyZlec") ? null : dr["SyZlec"].ToString(); }
        catch { }

        try { n.sySlow = dr.IsNull("SySlow") ? null : dr["SySlow"].ToString(); }
        catch { }

        try { n.ClientSymbol = dr.IsNull("SyZak") ? null : dr["SyZak"].ToString(); }
        catch { }

        try { n.naZlec = dr.IsNull("NaZlec") ? null : dr["NaZlec"].ToString(); }
        catch { }

        try { n.syGrZlec = dr.IsNull("SyGrZlec") ? null : dr["SyGrZlec"].ToString(); }
        catch { }

        try { n.syStan = dr.IsNull("SyStan") ? null : dr["SyStan"].ToString(); }
        catch { }

        try { n.OpenedDay = dr.IsNull("DzOtw") ? (DateTime?) null : DateTime.Parse(dr["DzOtw"].ToString()); }
        catch { }

        try { n.ClosedDay = dr.IsNull("DzZam") ? (DateTime?) null : DateTime.Parse(dr["DzZam"].ToString()); }
        catch { }

        try { n.dzTerminWyk = dr.IsNull("DzTerminWyk") ? (DateTime?) null : DateTime.Parse(dr["DzTerminWyk"].ToString()); }
        catch { }

        // bool.Parse accepts "True" or "False", which is how a boolean column value prints.
        try { n.IsDonor = dr.IsNull("Dawca") ? (bool?) null : bool.Parse(dr["Dawca"].ToString()); }
        catch { }

        try { n.sySlowKth = dr.IsNull("SySlowKth") ? null : dr["SySlowKth"].ToString(); }
        catch { }

        try { n.CounterpartySymbol = dr.IsNull("SyKth") ? null : dr["SyKth"].ToString(); }
        catch { }

        try { n.opis = dr.IsNull("Opis") ? null : dr["Opis"].ToString(); }
        catch { }

        try { n.status = dr.IsNull("Status") ? null : dr["Status"].ToString(); }
        catch { }

        try { n.operOtw = dr.IsNull("OperOtw") ? null : dr["OperOtw"].ToString(); }
        catch { }

        try { n.dataOtw = dr.IsNull("DataOtw") ? (DateTime?) null : DateTime.Parse(dr["DataOtw"].ToString()); }
        catch { }

        try { n.oper = dr.IsNull("Oper") ? null : dr["Oper"].ToString(); }
        catch { }

        try { n.dataCzas = dr.IsNull("DataCzas") ? (DateTime?) null : DateTime.Parse(dr["DataCzas"].ToString()); }
        catch { }

        return n;
      }
      catch
      {
        // Returns null instead of a partly built object if anything outside the per-column blocks
        // throws.
        return null;
      }
    }

    /// <summary>
    /// Linear scan that compares the string forms of OkresO and SyZlec with the object's values. A
    /// null okresO prints as "", as does a DBNull cell, so null periods match each other. Returns
    /// the row index, or -1 when x is null or no row matches.
    /// </summary>
    public static int SzukajPozWDT(XSZlec x, DataTable dt)
    {
      if (x != null)
      {
        int pz = 0;
        while (pz < dt.Rows.Count && !(dt.Rows[pz]["OkresO"].ToString() == x.okresO.ToString() && dt.Rows[pz]["SyZlec"].ToString() == x.syZlec.ToString()))
        {
          pz++;
        }
        return pz == dt.Rows.Count ? -1 : pz;
      }
      else
        return -1;
    }

    /// <summary>
    /// Returns the first row whose column, printed as a string, equals wartKolumny, converted to an
    /// object. An unknown column name throws inside the try and gives null, the same as no match.
    /// </summary>
    public static XSZlec SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
    {
      try
      {
        int pz = 0;
        while (pz < dt.Rows.Count && dt.Rows[pz][nazwaKolumny].ToString()!= wartKolumny )
        {
          pz++;
        }
        if (pz == dt.Rows.Count) return null;
        return DataRow2XSZlec(dt.Rows[pz]);
        
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Expects a composite key "period\nsymbol". For "5\nZ01", pola is {"5","Z01"}, so this returns
    /// 5 and DajKluczklucza returns "Z01".
    /// </summary>
    private int DajOkresklucza(string klucz)
    {
      string[] pola = klucz.Split('\n');
      return int.Parse(pola[0]);
  }

    private string DajKluczklucza(string klucz)
    {
      string[] pola = klucz.Split('\n');

      return pola[1];
    }


    #region metody interfejsu IKlasaDziedzinowa
    public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
    {
      // A key with a newline names its own period. A bare symbol is looked up in the company's
      // current period from CntrlXOkresy.
      if (klucz.Contains("\n"))
      {
        return DajObiekt(DajOkresklucza(klucz), DajKluczklucza(klucz));
      }
      else
      {
        return DajObiekt(CntrlXOkresy.okresFirmy.okresO, klucz);
      }

    }

    public bool I_SprawdzPoprawnosc(string klucz)
    {
      if (klucz.Contains("\n"))
      {
        return CzyIstnieje(DajOkresklucza(klucz), DajKluczklucza(klucz));
      }
      else
      {
        return CzyIstnieje(CntrlXOkresy.okresFirmy.okresO, klucz);
      }
    }

    public string I_PobierzOpis(string klucz)
    {
      if (klucz.Contains("\n"))
      {
        // Returns the order's name, naZlec, as the description.
        return DajObiekt(DajOkresklucza(klucz), DajKluczklucza(klucz)).naZlec;
      }
      else
      {
        return DajObiekt(CntrlXOkresy.okresFirmy.okresO, klucz).naZlec;
      }
    }

    /// <summary>
    /// Returns only the symbol, without the period, so it matches the bare-key form accepted by the
    /// methods above.
    /// </summary>
    public string I_DajKlucz()
    {
      return syZlec;
    }
    #endregion metody interfejsu IKlasaDziedzinowa

    public bool Modyfikuj()
    {
      bool otw = false;
      try
      {
        // A connection opened by a caller such as Usun is joined, not committed. Only when this
        // method opens the connection and transaction itself does otw become true and the commit
        // and close happen here.
        if (!baza.CzyOtwarta())
        {
          baza.OtworzPolaczenie();
          baza.OtworzTransakcje();
          otw = true;
        }

        // The WHERE clause uses the same okresO and syZlec values as the SET, in parameters 18 and
        // 19. So this rewrites the row's other columns and cannot move a row to a new key. Oper
        // comes from upr.Login and DataCzas from GetDate().
        baza.PolBezW("update XSZlec set OkresO=@0, SyZlec=@1, SySlow=@2, SyZak=@3, NaZlec=@4, SyGrZlec=@5, SyStan=@6, DzOtw=@7, DzZam=@8, DzTerminWyk=@9, Dawca=@10, SySlowKth=@11, SyKth=@12, Opis=@13, Status=@14, OperOtw=@15, DataOtw=@16, Oper=@17, DataCzas=GetDate() where OkresO=@18 and SyZlec=@19"
                    , new object[] { okresO.HasValue ? (object) okresO : DBNull.Value, DbType.Int16, okresO.HasValue ? 2 : 1, syZlec != null ? (object) syZlec : DBNull.Value, DbType.AnsiString, syZlec == null ? 1 : syZlec.Length, sySlow != null ? (object) sySlow : DBNull.Value, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length, ClientSymbol != null ? (object) ClientSymbol : DBNull.Value, DbType.AnsiString, ClientSymbol == null ? 1 : ClientSymbol.Length, naZlec != null ? (object) naZlec : DBNull.Value, DbType.AnsiString, naZlec == null ? 1 : naZlec.Length, syGrZlec != null ? (object) syGrZlec : DBNull.Value, DbType.AnsiString, syGrZlec == null ? 1 : syGrZlec.Length, syStan != null ? (object) syStan : DBNull.Value, DbType.AnsiString, syStan == null ? 1 : syStan.Length, OpenedDay.HasValue ? (object) OpenedDay : DBNull.Value, DbType.DateTime, OpenedDay.HasValue ? 4 : 1, ClosedDay.HasValue ? (object) ClosedDay : DBNull.Value, DbType.DateTime, ClosedDay.HasValue ? 4 : 1, dzTerminWyk.HasValue ? (object) dzTerminWyk : DBNull.Value, DbType.DateTime, dzTerminWyk.HasValue ? 4 : 1, IsDonor.HasValue ? (object) IsDonor : DBNull.Value, DbType.Boolean, IsDonor.HasValue ? 1 : 1, sySlowKth != null ? (object) sySlowKth : DBNull.Value, DbType.AnsiString, sySlowKth == null ? 1 : sySlowKth.Length, CounterpartySymbol != null ? (object) CounterpartySymbol : DBNull.Value, DbType.AnsiString, CounterpartySymbol == null ? 1 : CounterpartySymbol.Length, opis != null ? (object) opis : DBNull.Value, DbType.AnsiString, opis == null ? 1 : opis.Length, status != null ? (object) status : DBNull.Value, DbType.AnsiString, status == null ? 1 : status.Length, operOtw != null ? (object) operOtw : DBNull.Value, DbType.AnsiString, operOtw == null ? 1 : operOtw.Length, dataOtw.HasValue ? (object) dataOtw : DBNull.Value, DbType.DateTime, dataOtw.HasValue ? 4 : 1, upr.Login, DbType.AnsiString, upr.Login.Length, okresO.HasValue ? (object) okresO : DBNull.Value, DbType.Int16, okresO.HasValue ? 2 : 1, syZlec != null ? (object) syZlec : DBNull.Value, DbType.AnsiString, syZlec == null ? 1 : syZlec.Length });
        CntrlRefleksja cntRefl = new CntrlRefleksja(upr);
        // Reads the global setting "05AktTPK" from NFK.dll for the current company period through
        // reflection. The analytic name is refreshed only when its value equals bool.TrueString,
        // "True".
        IParametr p_TPK = cntRefl.DajParametr("NFK.dll", "Infra.NFK.FKParGlob", "05AktTPK", CntrlXOkresy.okresFirmy.okresO);
        if (p_TPK != null && p_TPK.DajWartosc() == bool.TrueString)
        {
          // Passes naZlec as both the short and the full name, since DajNazweSkr and DajNazwePelna
          // both return it.
          XTPKOpis.AktualizujNazweAnalityki(CntrlXOkresy.okresFirmy.okresO, sySlow, syZlec, DajNazweSkr(), DajNazwePelna());

        }
        if (otw)
        {
          // Commit and close go through the access object returned by upr.DajDostepBd.
          upr.DajDostepBd().ZamknijTransakcje(true);
          upr.DajDostepBd().ZamknijPolaczenie();
        }
        return true;
      }
      catch (Exception ex)
      {
        if (otw)
        {
          upr.DajDostepBd().ZamknijTransakcje(false);
          upr.DajDostepBd().ZamknijPolaczenie();
        }
        throw ex;
      }
    }

    public bool DopiszDataOtw()
    {
      // Differs from Dopisz in its stamps: DataOtw and DataCzas both take GetDate(), and OperOtw
      // and Oper both take upr.Login. The object's own dataOtw and operOtw fields are not sent.
      baza.PolBezW("insert into XSZlec(OkresO, SyZlec, SySlow, SyZak, NaZlec, SyGrZlec, SyStan, DzOtw, DzZam, DzTerminWyk, Dawca, SySlowKth, SyKth, Opis, Status, OperOtw, DataOtw, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, GetDate(), @16, GetDate())", new object[] { okresO.HasValue ? (object) okresO : DBNull.Value, DbType.Int16, okresO.HasValue ? 2 : 1, syZlec != null ? (object) syZlec : DBNull.Value, DbType.AnsiString, syZlec == null ? 1 : syZlec.Length, sySlow != null ? (object) sySlow : DBNull.Value, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length, ClientSymbol != null ? (object) ClientSymbol : DBNull.Value, DbType.AnsiString, ClientSymbol == null ? 1 : ClientSymbol.Length, naZlec != null ? (object) naZlec : DBNull.Value, DbType.AnsiString, naZlec == null ? 1 : naZlec.Length, syGrZlec != null ? (object) syGrZlec : DBNull.Value, DbType.AnsiString, syGrZlec == null ? 1 : syGrZlec.Length, syStan != null ? (object) syStan : DBNull.Value, DbType.AnsiString, syStan == null ? 1 : syStan.Length, OpenedDay.HasValue ? (object) OpenedDay : DBNull.Value, DbType.DateTime, OpenedDay.HasValue ? 4 : 1, ClosedDay.HasValue ? (object) ClosedDay : DBNull.Value, DbType.DateTime, ClosedDay.HasValue ? 4 : 1, dzTerminWyk.HasValue ? (object) dzTerminWyk : DBNull.Value, DbType.DateTime, dzTerminWyk.HasValue ? 4 : 1, IsDonor.HasValue ? (object) IsDonor : DBNull.Value, DbType.Boolean, IsDonor.HasValue ? 1 : 1, sySlowKth != null ? (object) sySlowKth : DBNull.Value, DbType.AnsiString, sySlowKth == null ? 1 : sySlowKth.Length, CounterpartySymbol != null ? (object) CounterpartySymbol : DBNull.Value, DbType.AnsiString, CounterpartySymbol == null ? 1 : CounterpartySymbol.Length, opis != null ? (object) opis : DBNull.Value, DbType.AnsiString, opis == null ? 1 : opis.Length, status != null ? (object) status : DBNull.Value, DbType.AnsiString, status == null ? 1 : status.Length, upr.Login, DbType.AnsiString, upr.Login.Length, upr.Login, DbType.AnsiString, upr.Login.Length });
      return true;
    }

    /// <summary>
    /// Sprawdza ile jest wierszy w tabeli w danym okresie obrachunkowym
    /// </summary>
    public static int IloscWierszy(int okresO)
    {
      int ile = 0;
      // The period goes in as Int16 with size 2, the same as in the other queries.
      ile = baza.PolDajInt("select count(*) from XSZlec where OkresO=@0", new object[] { okresO, DbType.Int16, 2 });

      return ile;
    }


    /// <summary>
    ///  Sprawdza czy istnieje zlecenie w bazie danych
    /// </summary>
    public static bool CzyIstniejeFragmentXSZlec(string syZlec, int okresO, int odZnaku)
    {
      // Builds a LIKE pattern that starts matching at position odZnaku. For syZlec "AB" and
      // odZnaku 3, the pattern becomes "__AB%" and matches symbols whose third and fourth
      // characters are "AB". An odZnaku of 1 or less gives a plain prefix match "AB%". Any '_' or
      // '%' in syZlec also acts as a wildcard.
      string fr = syZlec + "%";
      fr = fr.PadLeft(fr.Length+(odZnaku - 1), '_');
      int i = 0;
      i = baza.PolDajInt("select count(*) from XSZlec where OkresO=@0 AND SyZlec LIKE @1", new object[] { okresO, DbType.Int16, 2, fr != null ? (object) fr : DBNull.Value, DbType.AnsiString, fr == null ? 1 : fr.Length });
      return i > 0;
    }

    /// <summary>
    /// Pobiera wszystkie zlecenie dla danego okresu
    /// </summary>
    public static DataSet DajWszystkoOkresOMod(DataSet ds, int okresO)
    {

      
      StringBuilder sb = new StringBuilder();
     
      
      // Adds the name of the order group, NaGrZlec, to the order columns, then picks the party
      // fields by the Dawca flag.
      sb.Append("select Z.okresO, Z.syZlec, Z.sySlow, Z.syZak, Z.naZlec, Z.syGrZlec, Z.syStan, Z.dzOtw, Z.dzZam, Z.dzTerminWyk, Z.dawca, Z.sySlowKth, Z.syKth , Z.opis, Z.status, Z.operOtw, Z.dataOtw, Z.oper, Z.dataCzas, ZG.NaGrZlec, ");
      // Dawca 0 selects the cost-point branch: the fixed 'XZL' label, syStan, and naStan from
      // XStanKosz. Any other value, NULL included, takes the counterparty columns and naSkrKth
      // from XSlKth.
      sb.Append("CASE Z.dawca");
      sb.Append(" WHEN 0 THEN 'XZL'");
      sb.Append(" ELSE Z.SySlowKth");
      sb.Append(" END AS dawcaSlow, ");
      // All three joins are LEFT OUTER, so orders without a matching cost point, counterparty or
      // group are still returned, with nulls in the joined columns.
      sb.Append(@"CASE Z.dawca
                         WHEN 0 THEN Z.syStan
		                 ELSE Z.SyKth
                         END AS dawcaSymb,
	                    CASE Z.dawca
		                 WHEN 0 THEN SK.naStan
                         ELSE K.naSkrKth
                         END AS nazwaZleceniodawcy
                        FROM XSZlec Z LEFT OUTER JOIN XStanKosz SK ON Z.syStan = SK.syStan AND Z.okresO = SK.okresO
									  LEFT OUTER JOIN XSlKth K ON Z.sySlowKth = K.sySlow AND Z.syKth = K.syKth
                                      LEFT OUTER JOIN XSZlecGrupy ZG ON Z.SyGrZlec = ZG.SyGrZlec AND ZG.okresO = Z.okresO
                        WHERE Z.okresO = @0");



      baza.PolDajDS_DA(sb.ToString(),"XSZlec", ds, new object[] { okresO, DbType.Int16, 2 });
      // The same composite key as in DajWszystko, so rows can be found with Rows.Find.
      ds.Tables["XSZlec"].PrimaryKey = new DataColumn[] { ds.Tables["XSZlec"].Columns["OkresO"], ds.Tables["XSZlec"].Columns["SyZlec"] };
      return ds;
    }

    public static DataSet DajWszystkoSySlowSyKth(DataSet ds,string sySlow, string syKth)
    {            
      // The sySlow argument filters the sySlowKth column, not sySlow. Both arguments must be
      // non-null because their lengths set the parameter sizes. Rows from every period are
      // returned.
      baza.PolDajDS_DA("select okresO, syZlec, sySlow, syZak, naZlec, syGrZlec, syStan, dzOtw, dzZam, dzTerminWyk, dawca, sySlowKth, syKth, opis, status, operOtw, dataOtw, oper, dataCzas from XSZlec where sySlowKth=@0 and syKth=@1", "XSZlec", ds, new object[] { sySlow,  DbType.String,sySlow.Length,syKth,DbType.String, syKth.Length});
      ds.Tables["XSZlec"].PrimaryKey = new DataColumn[] { ds.Tables["XSZlec"].Columns["OkresO"], ds.Tables["XSZlec"].Columns["SyZlec"] };
      return ds;
    }

    #region INazwaSkr Members

    public string DajNazweSkr()
    {
      // Returns naZlec, the same value as DajNazwePelna, so the short and full names are the same.
      return naZlec;
    }

    #endregion

    #region INazwaPelna Members

    public string DajNazwePelna()
    {
      return naZlec;
    }

    #endregion
  }
}
