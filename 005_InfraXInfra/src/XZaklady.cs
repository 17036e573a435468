/*
 * Maps rows of the XZaklady table, keyed by okresO and syZak, to and from XZaklady objects, and
 * holds every query the class runs. All static members share one DostepBd and one Uprawnienia, set
 * through SetBaza and SetUprawnienia, and both must be set before any other member is used. Reads
 * fill DataSets or DataTables, and DataRow2XZaklady turns their rows into objects. Writes insert,
 * update or delete the row of the current object, stamping Oper with the login and DataCzas with
 * the server clock. Composite keys given to the IKlasaDziedzinowa members are split into period
 * and symbol before lookup, and Modyfikuj can pass the new names on to XTPKOpis when a parameter
 * is switched on.
 */
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra {

[Infra.Formy.InitDb]
[Infra.Formy.InitUpr]
public class XZaklady : Infra.Standardy.IKlasaDziedzinowa, Infra.Standardy.INazwaPelna, Infra.Standardy.INazwaSkr, Infra.Standardy.IDajWszystko
{
    /// <summary>Nazwa tabeli (kopiowanie okresów).</summary>
    public const string NazwaTabeli = "XZaklady";
    /// <summary>
    /// Shared by every instance and static method. Each query goes through this object, so a null
    /// value here makes the first query throw.
    /// </summary>
    private static DostepBd baza;
    /// <summary>
    /// Supplies Login for the Oper column in Dopisz, Modyfikuj and Usun.
    /// </summary>
    private static Uprawnienia upr;
    public static void SetBaza (DostepBd baza1) {baza = baza1;}
    public static void SetUprawnienia (Uprawnienia upr1) {upr = upr1;}

    /// <summary>
    /// The oper and dataCzas arguments are kept on the object, but Dopisz and Modyfikuj do not send
    /// them. They write upr.Login and the server's GetDate() instead.
    /// </summary>
    public XZaklady(Nullable<int> okresO, string sySlow, string syZak, string grZak, string naZak, string lokalizacja, string opis, string oper, Nullable<DateTime> dataCzas)
    {
        this.okresO = okresO;
        this.sySlow = sySlow;
        this.syZak = syZak;
        this.grZak = grZak;
        this.naZak = naZak;
        this.lokalizacja = lokalizacja;
        this.opis = opis;
        this.oper = oper;
        this.dataCzas = dataCzas;
    }


    // konstruktor bezparametrowy
    public XZaklady() { }

    // Pola klasy
    public Nullable<int> okresO = null;
    public string sySlow = null;
    public string syZak = null;
    public string grZak = null;
    public string naZak = null;
    public string lokalizacja = null;
    public string opis = null;
    public string oper = null;
    public Nullable<DateTime> dataCzas = null;

    // Static - dostęp do obiektów poprzez bazę
    // =============================================

    // Pobranie wszystkich rekordów z tabeli
    public static DataSet DajWszystko(DataSet ds)
    {
        // Every query passes parameters as flat triples of value, DbType and size. A null value is
        // sent as DBNull with size 1, Int16 uses size 2, and strings use their Length.
        baza.PolDajDS_DA("select okresO, sySlow, syZak, grZak, naZak, lokalizacja, opis, oper, dataCzas from XZaklady", "XZaklady", ds); 
        // The columns come back named okresO and syZak. The Columns indexer still finds them as
        // OkresO and SyZak because it falls back to a case-insensitive match.
        ds.Tables["XZaklady"].PrimaryKey = new DataColumn[] {ds.Tables["XZaklady"].Columns["OkresO"], ds.Tables["XZaklady"].Columns["SyZak"] }; 
        return ds;
    }
    
    // Pobranie obiektu
    public static XZaklady DajObiekt(Nullable<int> okresO, string syZak)
    {
        DataTable dt =
          baza.PolDajDT_DA("select okresO, sySlow, syZak, grZak, naZak, lokalizacja, opis, oper, dataCzas from XZaklady where OkresO=@0 AND SyZak=@1",
          new object[] {okresO == null? DBNull.Value : (object)okresO, DbType.Int16, okresO == null? 1 : 2,         syZak == null? DBNull.Value : (object)syZak, DbType.AnsiString, syZak == null? 1 : syZak.Length});
        XZaklady xzaklady = null;
        // Returns null when no row matches. If several rows match, only the first is used.
        if (dt.Rows.Count > 0) xzaklady= DataRow2XZaklady(dt.Rows[0]);
        return xzaklady;
    }
    
    // Ustalenie istnienia obiektu
    public static bool CzyIstnieje(Nullable<int> okresO, string syZak)
    {
        int n = 0;
        n = baza.PolDajInt("select count(*) from XZaklady where OkresO=@0 AND SyZak=@1", new object[] {okresO == null? DBNull.Value : (object)okresO, DbType.Int16, okresO == null? 1 : 2,     syZak == null? DBNull.Value : (object)syZak, DbType.AnsiString, syZak == null? 1 : syZak.Length});
        return n > 0;
    }

    // dopisanie do bazy
    public bool Dopisz()
    {
        // OkresO to Opis come from the fields, Oper comes from upr.Login and DataCzas from
        // GetDate(). The method returns true whatever PolBezW reports.
        baza.PolBezW("insert into XZaklady(OkresO, SySlow, SyZak, GrZak, NaZak, Lokalizacja, Opis, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, GetDate())",new object[]{       okresO == null? DBNull.Value : (object)okresO, DbType.Int16, okresO == null? 1 : 2,        sySlow == null? DBNull.Value : (object)sySlow, DbType.AnsiString, sySlow == null? 1 : sySlow.Length,        syZak == null? DBNull.Value : (object)syZak, DbType.AnsiString, syZak == null? 1 : syZak.Length,        grZak == null? DBNull.Value : (object)grZak, DbType.AnsiString, grZak == null? 1 : grZak.Length,        naZak == null? DBNull.Value : (object)naZak, DbType.AnsiString, naZak == null? 1 : naZak.Length,       lokalizacja == null? DBNull.Value : (object)lokalizacja, DbType.AnsiString, lokalizacja == null? 1 : lokalizacja.Length,        opis == null? DBNull.Value : (object)opis, DbType.AnsiString, opis == null? 1 : opis.Length,        upr.Login, DbType.AnsiString, upr.Login.Length});
        return true;
    }

    // modyfikacja w bazie
    public bool Modyfikuj()
    {
        // Records whether this call opened the connection and transaction itself. Only then does
        // it commit or roll back, so an outer caller such as Usun keeps control of its own
        // transaction.
        bool jestOtwarta = false;
        try
        {
            if (! baza.CzyOtwarta()) 
            { baza.OtworzPolaczenie(); baza.OtworzTransakcje(); jestOtwarta = true;}
            // The SET and WHERE clauses both take OkresO and SyZak from the same fields. This
            // method therefore updates the row at the object's current key and cannot move a row
            // to a new key.
            baza.PolBezW( "update XZaklady set OkresO=@0, SySlow=@1, SyZak=@2, GrZak=@3, NaZak=@4, Lokalizacja=@5, Opis=@6, Oper=@7, DataCzas=GetDate() where OkresO=@8 and SyZak=@9", new object[] {     okresO == null? DBNull.Value : (object)okresO, DbType.Int16, okresO == null? 1 : 2,      sySlow == null? DBNull.Value : (object)sySlow, DbType.AnsiString, sySlow == null? 1 : sySlow.Length,      syZak == null? DBNull.Value : (object)syZak, DbType.AnsiString, syZak == null? 1 : syZak.Length,      grZak == null? DBNull.Value : (object)grZak, DbType.AnsiString, grZak == null? 1 : grZak.Length,      naZak == null? DBNull.Value : (object)naZak, DbType.AnsiString, naZak == null? 1 : naZak.Length,     lokalizacja == null? DBNull.Value : (object)lokalizacja, DbType.AnsiString, lokalizacja == null? 1 : lokalizacja.Length,      opis == null? DBNull.Value : (object)opis, DbType.AnsiString, opis == null? 1 : opis.Length,      upr.Login, DbType.AnsiString, upr.Login.Length,     okresO == null? DBNull.Value : (object)okresO, DbType.Int16, okresO == null? 1 : 2,      syZak == null? DBNull.Value : (object)syZak, DbType.AnsiString, syZak == null? 1 : syZak.Length});
            Refleksja.CntrlRefleksja refl = new Refleksja.CntrlRefleksja(upr);
            // Looks up a parameter by assembly, type name and parameter name for the company's
            // current period, not for this object's okresO.
            Infra.Standardy.IParametr tpk = refl.DajParametr("NFK.dll", "Infra.NFK.FKParGlob", "05AktTPK", CntrlXOkresy.okresFirmy.okresO);
            // The string comparison means only a value exactly equal to bool.TrueString ("True")
            // turns on the propagation below.
            if (tpk != null && tpk.DajWartosc() == bool.TrueString)
            {
                // okresO.Value throws InvalidOperationException when okresO is null. DajNazweSkr
                // and DajNazwePelna also throw if naZak is null.
                XTPKOpis.AktualizujNazweAnalityki (okresO.Value, sySlow, syZak, DajNazweSkr(), DajNazwePelna());
            }
            if (jestOtwarta) { upr.DajDostepBd().ZamknijTransakcje(true); upr.DajDostepBd().ZamknijPolaczenie();}
            return true;
        }
        catch (Exception e)
        {
            // On any failure, a transaction this call opened is rolled back. The exception is then
            // rethrown, so callers still see it.
            if (jestOtwarta) { upr.DajDostepBd().ZamknijTransakcje(false); upr.DajDostepBd().ZamknijPolaczenie();}
            throw e;
        }
    }

    // Usunięcie z bazy
    public bool Usun()
    {
        // Opens a connection and transaction every time. wynBT decides whether this method, rather
        // than an outer caller, commits or rolls back.
        baza.OtworzPolaczenie();
        bool wynBT = baza.OtworzTransakcje(); 
        oper = upr.Login;
        dataCzas = DateTime.Now;
        try
        {
            // The update runs first, inside the same transaction, so the row gets the deleting
            // login and a fresh server time just before the delete. If the delete fails, the
            // rollback also undoes that update.
            this.Modyfikuj();
            baza.PolBezW("delete from XZaklady where OkresO=@0 and SyZak=@1 ", new object[] {okresO == null? DBNull.Value : (object)okresO, DbType.Int16, okresO == null? 1 : 2, syZak == null? DBNull.Value : (object)syZak, DbType.AnsiString, syZak == null? 1 : syZak.Length});
          if (wynBT) 
            {baza.ZamknijTransakcje(true); baza.ZamknijPolaczenie();}
        }
        catch(Exception e) 
        {
            if (wynBT) {baza.ZamknijTransakcje(false); baza.ZamknijPolaczenie();}
            throw e;
        }
        return true;
    }

    // Ustalanie obiektu na podstawie DataRow
    public static XZaklady DataRow2XZaklady(DataRow dr)
    {
        try
        {
            XZaklady xzaklady = new XZaklady();
            // Each field is read in its own try, so one failing conversion leaves only that field
            // at its default. A DBNull becomes "" through ToString: Int32.Parse("") throws and
            // okresO stays null, while string fields become "" rather than null.
            try { xzaklady.okresO = Int32.Parse(dr["OkresO"].ToString()); } catch  { /* może być nullem*/  }
            try { xzaklady.sySlow = dr["SySlow"].ToString(); } catch  { /* może być nullem*/  }
            try { xzaklady.syZak = dr["SyZak"].ToString(); } catch  { /* może być nullem*/  }
            try { xzaklady.grZak = dr["GrZak"].ToString(); } catch  { /* może być nullem*/  }
            try { xzaklady.naZak = dr["NaZak"].ToString(); } catch  { /* może być nullem*/  }
            try { xzaklady.lokalizacja = dr["Lokalizacja"].ToString(); } catch  { /* może być nullem*/  }
            try { xzaklady.opis = dr["Opis"].ToString(); } catch  { /* może być nullem*/  }
            try { xzaklady.oper = dr["Oper"].ToString(); } catch  { /* może być nullem*/  }
            try { xzaklady.dataCzas = DateTime.Parse(dr["DataCzas"].ToString()); } catch  { /* może być nullem*/  }
            
            return xzaklady;
        }
        catch { return null;}
    }

    // Wyznaczanie pozycji obiektu w tabeli 
    public static int SzukajPozWDT(XZaklady x, DataTable dt)
    {
        // A null x gives -1 without touching dt.
        if (x != null)
        {
            int i=0;
            // A linear scan comparing the text of OkresO and SyZak. A null okresO on x compares as
            // "".
            while (i < dt.Rows.Count &&
                   (dt.Rows[i]["OkresO"].ToString() != x.okresO.ToString() ||
                   dt.Rows[i]["SyZak"].ToString() != x.syZak.ToString()))
            { i++;}
            // Returns the index of the first match, or -1 when the scan reaches the end.
            return i == dt.Rows.Count? -1 : i;
        }
         return -1;
    }
    
    /// <summary>
    /// Returns the object built from the first row whose column text equals wartKolumny, not its
    /// index. An unknown column or any other exception gives null.
    /// </summary>
    public static XZaklady SzukajPozWDTPoKolumnie(String nazwaKolumny, String wartKolumny, DataTable dt)
    {
        try
        {
            int i = 0;
            while (i < dt.Rows.Count &&
                   dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
            { i++; }
            if (i == dt.Rows.Count) return null;

            XZaklady x;
            try
            {  x = DataRow2XZaklady(dt.Rows[i]);  }
            catch  {return null;}
            return x;
        }
        catch { return null; }
    }

    /// <summary>
    /// Filters by okresO sent as Int16 with size 2, and returns the highest numeric symbol plus
    /// one.
    /// </summary>
    public static int DajNumerKolejny(int okresO)
    {
        int liczba = 0;
        try
        {
            // SyZak is text, so only purely numeric symbols are compared, as numbers. For example, "10" beats "9", giving 11.
            // With no numeric symbols the parse fails and the result is 1.
            liczba = int.Parse(baza.PolDajStr("Select max(case when SyZak <> '' and SyZak not like '%[^0-9]%' then cast(SyZak as int) end) from XZaklady where okresO=@0", new object[] { okresO, DbType.Int16, 2 }));
        } catch { }
        return liczba + 1;
    }

    public static string DajSymbolPierwszegoZaklad()
    {
        // Spans every period. min works on text here, so "10" sorts before "9". An empty table
        // gives whatever PolDajStr returns for a NULL result.
        string sym = baza.PolDajStr("select min(SyZak) from XZaklady");
        return sym;
    }

    public static DataSet DajWszystkoDlaOkresu(DataSet ds, int okresO)
    {
        // Same columns and key as DajWszystko, restricted to one okresO sent as Int32 with size 4.
        baza.PolDajDS_DA("select okresO, sySlow, syZak, grZak, naZak, lokalizacja, opis, oper, dataCzas from XZaklady where okresO=@0", "XZaklady", ds, new object[] { okresO, DbType.Int32, 4 });
        ds.Tables["XZaklady"].PrimaryKey = new DataColumn[] { ds.Tables["XZaklady"].Columns["OkresO"], ds.Tables["XZaklady"].Columns["SyZak"] };
        return ds;
    }

    //Metoda zwracająca liczbę zakładów w danym okresie
    public static int DajIloscZakladow(int okresO)
    {
        int zakl = baza.PolDajInt("SELECT COUNT(*) FROM XZaklady WHERE okresO=@0", new object[] { okresO, DbType.Int32, 4 });
        return zakl;
    }

    public static DataSet DajOpisyElementowDlaModelu(int okresO, string sySlow, DataSet ds)
    {
        // Fills a table named Elementy with the columns aliased as Kod and Nazwa. The filter uses
        // okresO only.
        baza.PolDajDS_DA("SELECT SyZak Kod, NaZak Nazwa FROM XZaklady WHERE okresO = @0", "Elementy", ds, new object[] { okresO, DbType.Int16, 2 });

        return ds;
    }

    public static DataSet DajOpisElementuDlaModelu(int okresO, string sySlow, string kod, DataSet ds)
    {
        // kod must not be null, because its Length is read to build the parameter.
        baza.PolDajDS_DA("SELECT SyZak Kod, NaZak Nazwa FROM XZaklady WHERE okresO = @0 AND SyZak = @1", "Elementy", ds, new object[] { okresO, DbType.Int16, 2, kod, DbType.AnsiString, kod.Length});

        return ds;
    }

    public static XZaklady PierwszyZakladWOkresie(int okreso, string syslow)
    {
        // top(1) with order by SyZak picks the first symbol in text order. For example, "10" comes
        // before "9". syslow must not be null.
        DataTable dt = baza.PolDajDT_DA("select top(1) * from XZaklady where OkresO=@0 and SySlow=@1 order by SyZak", new object[] { okreso, DbType.Int16, 2, syslow, DbType.AnsiString, syslow.Length});
        if (dt.Rows.Count < 1) return null;
        XZaklady x = DataRow2XZaklady(dt.Rows[0]);
        return x;
    }

    public static int KopiujTabeleDoNowegoOkresu(Uprawnienia upr, int okres, int popOkres)
    {
        System.Text.StringBuilder q = new System.Text.StringBuilder();
        // The left join finds rows of popOkres whose SyZak has no row in okres. Only those rows
        // are inserted, so running it twice copies nothing new. For example, if popOkres holds A
        // and B and okres holds B, only A is inserted and 1 is returned.
        q.Append("INSERT INTO XZaklady (OkresO, SySlow, SyZak, GrZak, NaZak, Lokalizacja, Opis, Oper, DataCzas)")
        .Append(" SELECT @0, t1.SySlow, t1.SyZak, t1.GrZak, t1.NaZak, t1.Lokalizacja, t1.Opis, @1, GETDATE()")
        .Append(" FROM XZaklady t1 LEFT OUTER JOIN XZaklady t2 ON t1.OkresO = @2 AND t2.OkresO = @0 AND t1.SyZak = t2.SyZak")
        .Append(" WHERE t1.OkresO = @2 AND t2.OkresO IS NULL")
        .Append(";SELECT @@ROWCOUNT");
        // Uses the upr argument's login, not the static field. The appended SELECT @@ROWCOUNT
        // makes the returned int the number of rows inserted.
        int ile = baza.PolDajInt(q.ToString(), new object[] { okres, DbType.Int16, 2, upr.Login, DbType.AnsiString, upr.Login.Length, popOkres, DbType.Int16, 2 });
        return ile;
    }

    #region Skorelowane z rozliczaniem roku
    static public string CzlonPrzed(int okreso)
    {
        // Formats the period as a plain integer: 5 gives "5" and -3 gives "-3".
        return okreso.ToString("0");
    }

    #endregion

    #region IKlasaDziedzinowa Members

    private String KluczObiektu
    {
        // Returns syZak alone, not period and symbol. A key built from it is resolved by
        // OkresOZKlucza against the company's current period.
        get { return syZak; }
    }

    /// <summary>
    /// Metoda pozyskuje okres ze składnika klucza PSK
    /// </summary>
    /// <param name="klucz">klucz PSK</param>
    /// <returns>Okres obrachunkowy</returns>
    private int OkresOZKlucza(string klucz)
    {
        // The key is split into at most 3 parts, and the first part is taken as the period.
        // A key with no separator is the symbol alone and uses the company's current period.
        String[] wynik = klucz.Split(XKP.XKPConst.ZnakiCzlonyKluczaPSK, 3, StringSplitOptions.None);
        // With more than one part, Convert.ToInt32 throws FormatException if the first part is not
        // a number.
        if (wynik.Length == 0) return 0;
        else if (wynik.Length == 1) return Convert.ToInt32(CntrlXOkresy.okresFirmy.okresO);
        else return Convert.ToInt32(wynik[0]);
    }

    /// <summary>
    /// Metoda pozyskuje w sposób inteligenty składnik klucza złożonego
    /// </summary>
    /// <param name="klucz">Klucz z wartością składnika złożonego</param>
    /// <returns></returns>
    private string SyZakZKlucza(string klucz)
    {
        // The 3-part limit means the symbol is always the second part, whatever follows it. A key
        // with no separator is returned whole as the symbol.
        String[] wynik = klucz.Split(XKP.XKPConst.ZnakiCzlonyKluczaPSK, 3, StringSplitOptions.None);
        if (wynik.Length > 1) return wynik[1];
        else if (wynik.Length != 0) return wynik[0];
        else return "";
    }
    #endregion
    



    #region IKlasaDziedzinowa Members

    public Standardy.IKlasaDziedzinowa I_PobierzObiekt(string klucz)
    {
        // Returns null when no row matches the split key.
        return DajObiekt(OkresOZKlucza(klucz), SyZakZKlucza(klucz));
    }

    public bool I_SprawdzPoprawnosc(string klucz)
    {
        return CzyIstnieje(OkresOZKlucza(klucz), SyZakZKlucza(klucz));
    }

    public string I_PobierzOpis(string klucz)
    {
        XZaklady xz = DajObiekt(OkresOZKlucza(klucz), SyZakZKlucza(klucz));
        string wynik = "";
        // Gives "" when the key matches no row.
        if (xz != null) wynik = xz.naZak;
        return wynik;
    }

    public string I_DajKlucz()
    {
        return KluczObiektu;
    }


    #endregion

    #region INazwaPelna Members

    public string DajNazwePelna()
    {
        // Trims naZak, then trims the joined result. For example, naZak "Ab  " with a null
        // lokalizacja gives "Ab", and with lokalizacja "X" gives "Ab X". A null naZak throws.
        return (naZak.Trim() + " " + lokalizacja).Trim();
    }

    #endregion

    #region INazwaSkr Members

    public string DajNazweSkr()
    {
        // Throws NullReferenceException when naZak is null.
        return naZak.Trim();
    }

    #endregion

    # region IDajWszystko Members
    public DataSet DajWszystkoOkresO(DataSet ds, string sySlow)
    {
        // Filters by the company's current period rather than by an argument. sySlow is sent as
        // DbType.String and must not be null.
        baza.PolDajDS_DA("select okresO, sySlow, syZak, grZak, naZak, lokalizacja, opis, oper, dataCzas from XZaklady WHERE OkresO=@0 AND SySlow=@1", 
            "XZaklady", ds, new object[]{CntrlXOkresy.okresFirmy.okresO, DbType.Int16, 2, sySlow, DbType.String, sySlow.Length});
        ds.Tables["XZaklady"].PrimaryKey = new DataColumn[] { ds.Tables["XZaklady"].Columns["OkresO"], ds.Tables["XZaklady"].Columns["SyZak"] };
        return ds;
    }


    /// <summary>
    /// Takes the period as an argument instead of using the company's current one, and does not
    /// filter by sySlow.
    /// </summary>
    public static DataSet DajWszystkoOkresO(int okresO, DataSet ds)
    {
        baza.PolDajDS_DA("select okresO, sySlow, syZak, grZak, naZak, lokalizacja, opis, oper, dataCzas from XZaklady WHERE OkresO=@0",
            "XZaklady", ds, new object[] { okresO, DbType.Int32, 4 });
        ds.Tables["XZaklady"].PrimaryKey = new DataColumn[] { ds.Tables["XZaklady"].Columns["OkresO"], ds.Tables["XZaklady"].Columns["SyZak"] };
        return ds;
    }
    #endregion
}
}
