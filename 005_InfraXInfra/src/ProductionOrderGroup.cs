/*
 * Maps one row of table XSZlecGrupy, a production order group keyed by period (OkresO) and code
 * (SyGrZlec), to an object, with static loaders and instance writes. The database handle and
 * permissions are static and must be set through SetBaza and SetUprawnienia before any query runs.
 * Query parameters are passed as flat triples of value, DbType and size, where a null value
 * becomes DBNull with size 1. The IKlasaDziedzinowa members let value-picker form controls look up
 * groups by code within the company's current period.
 */
using Infra.Standardy;
using System;
using System.Data;
using Infra.Bezpieczenstwo;
using Infra.Bazy;
using Infra.Formy;

namespace Infra.XInfra
{
  [InitDb]
  [InitUpr]
  public class ProductionOrderGroup:IKlasaDziedzinowa
  {
    //*************************** UCHYT DO BAZY I UPRAWNIEN - POCZATEK ************
    //uchyt do bazy danych
    private static DostepBd baza;

    //uchyt klasy upoważnień
    private static Uprawnienia upr;

    /// <summary>
    /// Shared by every instance and static method, so one call configures the whole class.
    /// </summary>
    public static void SetBaza(DostepBd baza1)
    {
      baza = baza1;
    }

    public static void SetUprawnienia(Uprawnienia upr1)
    {
      upr = upr1;
    }
    //*************************** UCHYT DO BAZY I UPRAWNIEN - KONIEC **************

    //pola encji

    public int? okresO;

    /// <summary>
    /// Together with okresO it forms the record key used by every lookup, update and delete.
    /// </summary>
    public String syGrZlec;

    public String naGrZlec;

    public String opis;

    public bool? aktywna;

    public String status;

    public String oper;

    /// <summary>
    /// Loads and writes never take this value from the object: Dopisz and Modyfikuj store the
    /// server's GetDate() instead.
    /// </summary>
    public DateTime? dataCzas;

    public ProductionOrderGroup(int? okresO, String syGrZlec, String naGrZlec, String opis, bool? aktywna, String status, String oper, DateTime? dataCzas)
    {
      this.okresO = okresO;
      this.syGrZlec = syGrZlec;
      this.naGrZlec = naGrZlec;
      this.opis = opis;
      this.aktywna = aktywna;
      this.status = status;
      this.oper = oper;
      this.dataCzas = dataCzas;
    }

    //puste przeciazenie konstruktora
    public ProductionOrderGroup() { }

    //zbieracz koncowych encji z bazy odczytanych do datasetu
    public static DataSet DajWszystko(DataSet ds)
    {
      baza.PolDajDS_DA("select okresO, syGrZlec, naGrZlec, opis, aktywna, status, oper, dataCzas from XSZlecGrupy", "XSZlecGrupy", ds);
      // Column lookup by name is case-insensitive here, so "OkresO" finds the selected "okresO";
      // the key lets callers use Rows.Find with period and code.
      ds.Tables["XSZlecGrupy"].PrimaryKey = new DataColumn[] {
                ds.Tables["XSZlecGrupy"].Columns["OkresO"],
                ds.Tables["XSZlecGrupy"].Columns["SyGrZlec"]
              };
      return ds;
    }

    //pobieracz obiektu po kluczu klasowym
    public static ProductionOrderGroup DajObiekt(int? okresO, String syGrZlec)
    {
      // Size for the Int16 period is 2, and for a string it is its length, so code "AB" is sent as
      // AnsiString of size 2.
      DataTable dt = baza.PolDajDT_DA("select okresO, syGrZlec, naGrZlec, opis, aktywna, status, oper, dataCzas from XSZlecGrupy where OkresO=@0 AND SyGrZlec=@1", new object[] {okresO ?? (object)DBNull.Value, System.Data.DbType.Int16, okresO == null ? 1 : 2, syGrZlec ?? (object)DBNull.Value, System.Data.DbType.AnsiString, syGrZlec == null ? 1 : syGrZlec.Length });
      ProductionOrderGroup ent = null;
      // Yields null when no row matches rather than throwing.
      if (dt.Rows.Count > 0)
        ent = DataRow2XSZlecGrupy(dt.Rows[0]);
      return ent;
    }

    //metoda sprawdzajaca istnienie obiektu w bazie
    public static bool CzyIstnieje(int? okresO, String syGrZlec)
    {
      int wynik = 0;
      // Counts matching rows, so the result is true for one or more matches.
      wynik = baza.PolDajInt("select count(*) from XSZlecGrupy where OkresO=@0 AND SyGrZlec=@1", new object[] {okresO ?? (object)DBNull.Value, System.Data.DbType.Int16, okresO == null ? 1 : 2, syGrZlec ?? (object)DBNull.Value, System.Data.DbType.AnsiString, syGrZlec == null ? 1 : syGrZlec.Length });
      return wynik > 0;
    }

    //metoda dopisuje obiekt do bazy
    public bool Dopisz()
    {
      // Oper is filled from upr.Login, not from the oper field; aktywna is always sent with size
      // 1.
      baza.PolBezW("insert into XSZlecGrupy(OkresO, SyGrZlec, NaGrZlec, Opis, Aktywna, Status, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, GetDate())", new object[] {okresO ?? (object)DBNull.Value, System.Data.DbType.Int16, okresO == null ? 1 : 2, syGrZlec ?? (object)DBNull.Value, System.Data.DbType.AnsiString, syGrZlec == null ? 1 : syGrZlec.Length, naGrZlec ?? (object)DBNull.Value, System.Data.DbType.AnsiString, naGrZlec == null ? 1 : naGrZlec.Length, opis ?? (object)DBNull.Value, System.Data.DbType.AnsiString, opis == null ? 1 : opis.Length, aktywna ?? (object)DBNull.Value, System.Data.DbType.Boolean, aktywna != null ? 1 : 1, status ?? (object)DBNull.Value, System.Data.DbType.AnsiString, status == null ? 1 : status.Length, upr.Login, System.Data.DbType.AnsiString, upr.Login.Length });
      return true;
    }

    //metoda modyfikuje rekord odpowiadajacy obiektowi
    public bool Modyfikuj()
    {
      // Parameters @7 and @8 repeat the current key, so the WHERE clause finds the row by the same
      // values it writes; changing okresO or syGrZlec on the object therefore cannot rename an
      // existing row.
      baza.PolBezW("update XSZlecGrupy set OkresO=@0, SyGrZlec=@1, NaGrZlec=@2, Opis=@3, Aktywna=@4, Status=@5, Oper=@6, DataCzas=GetDate() where OkresO=@7 and SyGrZlec=@8", new object[] {okresO ?? (object)DBNull.Value, System.Data.DbType.Int16, okresO == null ? 1 : 2, syGrZlec ?? (object)DBNull.Value, System.Data.DbType.AnsiString, syGrZlec == null ? 1 : syGrZlec.Length, naGrZlec ?? (object)DBNull.Value, System.Data.DbType.AnsiString, naGrZlec == null ? 1 : naGrZlec.Length, opis ?? (object)DBNull.Value, System.Data.DbType.AnsiString, opis == null ? 1 : opis.Length, aktywna ?? (object)DBNull.Value, System.Data.DbType.Boolean, aktywna != null ? 1 : 1, status ?? (object)DBNull.Value, System.Data.DbType.AnsiString, status == null ? 1 : status.Length, upr.Login, System.Data.DbType.AnsiString, upr.Login.Length, okresO ?? (object)DBNull.Value, System.Data.DbType.Int16, okresO == null ? 1 : 2, syGrZlec ?? (object)DBNull.Value, System.Data.DbType.AnsiString, syGrZlec == null ? 1 : syGrZlec.Length });
      return true;
    }

    //metoda usuwajaca rekord odpowiadajacy obiektowi z bazy
    public bool Usun()
    {
      baza.OtworzPolaczenie();
      // Commit or rollback and closing happen only when this call reports it opened the
      // transaction, leaving an outer transaction to its owner.
      bool otarta = baza.OtworzTransakcje();
      // The update that follows stores upr.Login and server time itself; these assignments only
      // bring the in-memory object into line.
      oper = upr.Login;
      dataCzas = DateTime.Now;
      try
      {
        // Stamping the row with the deleting login and time happens inside the same transaction as
        // the delete.
        Modyfikuj();
        baza.PolBezW("delete from XSZlecGrupy where OkresO=@0 and SyGrZlec=@1 ", new object[] {okresO ?? (object)DBNull.Value, System.Data.DbType.Int16, okresO == null ? 1 : 2, syGrZlec ?? (object)DBNull.Value, System.Data.DbType.AnsiString, syGrZlec == null ? 1 : syGrZlec.Length });
        if (otarta)
        {
          baza.ZamknijTransakcje(true);
          baza.ZamknijPolaczenie();
        }
        ;
      } catch (Exception exn)
      {
        // On any failure the transaction is rolled back, when opened here, and the exception is
        // rethrown to the caller.
        if (otarta)
        {
          baza.ZamknijTransakcje(false);
          baza.ZamknijPolaczenie();
        }
        ;
        throw exn;
      }
      ;
      return true;
    }

    //metoda konverteruje wiersz datarow do obiektu
    public static ProductionOrderGroup DataRow2XSZlecGrupy(DataRow dr)
    {
      try
      {
        ProductionOrderGroup xSZlecGrupy = new ProductionOrderGroup();
        try
        {
          // Each column sits in its own try so a failing one leaves only that field null: a DBNull
          // period gives "" from ToString, Int32.Parse throws, and okresO stays null.
          xSZlecGrupy.okresO = Int32.Parse(dr["OkresO"].ToString());
        } catch
        {
        }
        ;
        try
        {
          // A DBNull string column becomes "" rather than null.
          xSZlecGrupy.syGrZlec = dr["SyGrZlec"].ToString();
        } catch
        {
        }
        ;
        try
        {
          xSZlecGrupy.naGrZlec = dr["NaGrZlec"].ToString();
        } catch
        {
        }
        ;
        try
        {
          xSZlecGrupy.opis = dr["Opis"].ToString();
        } catch
        {
        }
        ;
        try
        {
          // Parses the text form, so "True" or "False" succeed and DBNull leaves aktywna null.
          xSZlecGrupy.aktywna = Boolean.Parse(dr["Aktywna"].ToString());
        } catch
        {
        }
        ;
        try
        {
          xSZlecGrupy.status = dr["Status"].ToString();
        } catch
        {
        }
        ;
        try
        {
          xSZlecGrupy.oper = dr["Oper"].ToString();
        } catch
        {
        }
        ;
        try
        {
          xSZlecGrupy.dataCzas = DateTime.Parse(dr["DataCzas"].ToString());
        } catch
        {
        }
        ;
        return xSZlecGrupy;
      } catch
      {
        // Reached only if the object itself cannot be built, since field errors are swallowed
        // above.
        return null;
      }
      ;
    }

    //metoda szuka obiektu w innym DataTable odpowiadajacego encji
    public static int SzukajPozWDT(ProductionOrderGroup x, DataTable dt)
    {
      if (x != null)
      {
        int pozycja = 0;
        // Linear scan comparing text forms, so period 5 matches a cell whose ToString is "5".
        while (pozycja < dt.Rows.Count && (dt.Rows[pozycja]["OkresO"].ToString() != x.okresO.ToString() || dt.Rows[pozycja]["SyGrZlec"].ToString() != x.syGrZlec.ToString()))
        {
          pozycja++;
        }

        ;
        // Returns the zero-based row index, or -1 when the scan ran past the last row.
        return pozycja == dt.Rows.Count ? -1 : pozycja;
      } else
        return -1;
    }

    //metoda szuka wiersza w innym DataTable po wartosci kolumny i podaje obiekt
    public static ProductionOrderGroup SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
    {
      try
      {
        int pozycja = 0;
        // Returns the first row whose column text equals the value exactly; an unknown column name
        // throws and ends in null.
        while (pozycja < dt.Rows.Count && dt.Rows[pozycja][nazwaKolumny].ToString() != wartKolumny)
        {
          pozycja++;
        }

        ;
        if (pozycja == dt.Rows.Count)
          return null;
        return DataRow2XSZlecGrupy(dt.Rows[pozycja]);
      } catch
      {
        return null;
      }
      ;
    }

    //przeciążone metody z IKlasaDziedzinowa, 
    //potrzebne do działania z kontrolkami pól formularza wyboru wartości

    public IKlasaDziedzinowa I_PobierzObiekt(String klucz)
    {
      // The key given by the picker is the group code; the period always comes from the company's
      // current period.
      return ProductionOrderGroup.DajObiekt(CntrlXOkresy.okresFirmy.okresO, klucz);
    }

    public bool I_SprawdzPoprawnosc(String klucz)
    {
      return ProductionOrderGroup.CzyIstnieje(CntrlXOkresy.okresFirmy.okresO, klucz);
    }

    public string I_PobierzOpis(String klucz)
    {
      // Returns the group name (naGrZlec) as the description shown next to the code.
      return DajObiekt(CntrlXOkresy.okresFirmy.okresO, klucz).naGrZlec;
    }

    public string I_DajKlucz()
    {
      return syGrZlec;
    }

    public static DataSet DajWszystkoDlaOkresu(DataSet ds, int okresO)
    {
      // Same load as DajWszystko limited to one period, with the Int16 parameter sized 2; the key
      // is set again so Rows.Find works on the filtered table.
      baza.PolDajDS_DA("select okresO, syGrZlec, naGrZlec, opis, aktywna, status, oper, dataCzas from XSZlecGrupy where okresO=@0", "XSZlecGrupy", ds, new object[] {okresO, DbType.Int16, (int) 2 });
      ds.Tables["XSZlecGrupy"].PrimaryKey = new DataColumn[] {
                ds.Tables["XSZlecGrupy"].Columns["OkresO"],
                ds.Tables["XSZlecGrupy"].Columns["SyGrZlec"]
              };
      return ds;
    }
  }

}
