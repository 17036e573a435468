/*
 * Holds shared constants for the module and a data class that reads and writes rows of the
 * XKOPBank table through a static database access object, baza. XKPConst supplies date bounds,
 * symbols and the key separator. XKOPBank uses DataMinimalna and DataZerowa to map an open-ended
 * doDnia to and from SQL NULL, and ZnakiCzlonyKluczaPSK to join nrEwid, sySlow and rachunek into
 * the newline-separated key that its I_ members split again. Lookups either build one object from
 * the first result row through DataRow2XKOPBank or return raw DataTable and DataSet results, and
 * SetBaza sets the connection object that every query relies on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Infra.Bazy;
using Infra.Standardy;


namespace Infra.XInfra.XKP
{
    #region  >>>>>>>>>>>>>>> XKPConst

    public class XKPConst
    {
        /// <summary>
        /// Separator between the parts of a composite key; I_DajKlucz joins with element 0, and the
        /// I_ members of XKOPBank split on the same '\n' character, so changing it here without
        /// changing those splits would break key round-trips.
        /// </summary>
        public static readonly string[] ZnakiCzlonyKluczaPSK = new string[] { "\n" };


        /// <summary>
        /// Each of these date properties parses a fresh DateTime on every call, so callers can
        /// compare against them freely but should cache the value in tight loops.
        /// </summary>
        public static DateTime DataMaksymalna
        {
            get
            {
                return DateTime.Parse("9999-12-31");
            }
        }

        public static DateTime DataMinimalna
        {
            get
            {
                return DateTime.Parse("1753-01-01");
            }
        }

        public static DateTime DataZerowa
        {
            get
            {
                return DateTime.Parse("0001-01-01");
            }
        }

        public static DateTime DataSpecjalnaKP
        {
            get
            {
                return DateTime.Parse("3000-01-01");
            }
        }

        /// <summary>
        /// Builds the first day of the given year by appending "-01-01" to the year's text; years
        /// outside what DateTime accepts make Parse throw.
        /// </summary>
        public static DateTime DataBOY(int year)
        {
            return DateTime.Parse(year.ToString() + "-01-01");
        }

        public static class LimityAbsencji
        {
            public static int RodzStazuDoWymiaru { get { return 5; } } // do 5 lat
            public static int LimitNaZadanie { get { return 4; } } // do 4 lat
        }


        public static string SymbolModulu { get { return "NKP"; } }
        public static string SymbolModuluNHR { get { return "NHR"; } }

        public static string SymbolXNagObEw { get { return "XKP"; } }

        public static string SymbolXPanstwa { get { return "PL"; } }

        public static string SymbolXZaklad { get { return "XSZ"; } }

        public static string SymbolSlKOrg { get { return "XSK"; } }

        public static string SymbolSlStPr { get { return "XSS"; } }

        public static string SymbolSlSysPl { get { return "XSW"; } }

        public static string SymbolXFirmaCechy { get { return "XFC"; } }

        /// <summary>
        /// Returns a new XOkresy on every call with id 0 and a range spanning the DataZerowa to
        /// DataMaksymalna values, so callers get an independent instance they may modify.
        /// </summary>
        public static XOkresy PustyOkres
        {
            get
            {
                return new XOkresy(0, Convert.ToDateTime("0001-01-01"), Convert.ToDateTime("9999-12-31"), "pusty okres obrachunkowy", "", Convert.ToDateTime("0001-01-01"), "", Convert.ToDateTime("0001-01-01"));
            }
        }

        /// <summary>
        /// Matches the three-character length of SymbolXNagObEw.
        /// </summary>
        public static int DlugoscSymboluXNagObEw
        {
            get
            {
                return 3;
            }
        }

        public static int DlugoscSymboluXKOPNrEwid
        {
            get
            {
                return 10;
            }
        }

        public static int DlugoscSymboluSkladnikaXSlSkPl
        {
            get
            {
                return 8;
            }
        }

        public static string KPDokPracKategoriaNKPDOK
        {
            get
            {
                return "NKPDOK";
            }
        }

        public static string KPDokPracKategoriaNKCDOK
        {
            get
            {
                return "NKCDOK";
            }
        }

        public static string XParGlobSyParamConnStrInfraDOK
        {
            get
            {
                return "10ConStr";
            }
        }

        public static string KPParGlobSyParamSymbolDziennika
        {
            get
            {
                return "GFDZIENNIK";
            }
        }

        public static string KPParGlobSyGrupyDokumenty
        {
            get
            {
                return "GFDOKK";
            }
        }

        public static int KPParGlobOkresO
        {
            get
            {
                return 0;
            }
        }

        public static string KPSlRozneSymbSlowStanCywilny
        {
            get
            {
                return "101";
            }
        }

        public static string KPSlRozneSymbSlowNarodowosc
        {
            get
            {
                return "102";
            }
        }

        public static string KPSlRozneSymbSlowKodZawodu
        {
            get
            {
                return "103";
            }
        }

        public static string KPSlRozneSymbSlowKodWykszt
        {
            get
            {
                return "104";
            }
        }

        public static string KPSlRozneSymbSlowKodNFZ
        {
            get
            {
                return "105";
            }
        }

        public static string KPSlRozneSymbSlowJezyki
        {
            get
            {
                return "106";
            }
        }

        public static string KPSlRozneSymbSlowDokTozsam
        {
            get
            {
                return "112";
            }
        }

        public static string KPSlRozneSymbSlowKodNagrody
        {
            get
            {
                return "10A";
            }
        }

        public static string KPSlRozneSymbSlowKodKary
        {
            get
            {
                return "10G";
            }
        }

        public static string KPSlRozneSymbSlowKodBadania
        {
            get
            {
                return "20C";
            }
        }

        public static string KPSlRozneSymbSlowKodSchorzenia
        {
            get
            {
                return "20D";
            }
        }

        public static string KPSlRozneSymbSlowKodKursuBHP
        {
            get
            {
                return "20E";
            }
        }

        public static string KPSlRozneSymbSlowStopNiepelnospr
        {
            get
            {
                return "210";
            }
        }

        public static string KPSlRozneSymbSlowWarunkiSzczegolnePracy
        {
            get
            {
                return "211";
            }
        }

        public static string KPSlRozneSymbSlowKodUprZawod
        {
            get
            {
                return "307";
            }
        }

        public static string KPSlRozneSymbSlowKodKursu
        {
            get
            {
                return "308";
            }
        }

        public static string KPSlRozneSymbSlowKodSpecjalizacji
        {
            get
            {
                return "309";
            }
        }

        public static string KPSlRozneSymbSlowTekstyUzytkownika
        {
            get
            {
                return "500";
            }
        }
      
        public static string KPKOPWyksztGlowneRownolKodGlowne
        {
            get
            {
                return "G";
            }
        }

        public static string KPKOPWyksztGlowneRownolKodRownolegle
        {
            get
            {
                return "R";
            }
        }

       
    }

    #endregion XKPConst
    #region  >>>>>>>>>>>>>>> XKOPBank

    /// <summary>
    /// One row of XKOPBank, keyed by nrEwid, sySlow and rachunek together; instance methods write
    /// this object's fields to the database and static methods query through the shared baza field.
    /// </summary>
    [Infra.Formy.InitDb]
    public class XKOPBank : KlasaDziedzinowa
    {
        public int nrEwid = 0;
        public string sySlow = "";
        public string rachunek = "";
        public string nrBanku = "";
        /// <summary>
        /// Both this default and the defaults below parse to the same value as
        /// XKPConst.DataMinimalna, so an object whose doDnia is never set is written with DoDnia
        /// NULL.
        /// </summary>
        public DateTime odDnia = Convert.ToDateTime("1-1-1753");
        public DateTime doDnia = Convert.ToDateTime("1-1-1753");
        public string syWaluty = "";
        public string syKraj = "";
        public int priorytet = 0;
        public decimal zLStKwota = 0;
        public decimal zlStProc = 0;
        public string kodSklad = "";
        public string nazwaRach = "";
        public string oper = "";
        public DateTime dataCzas = Convert.ToDateTime("1-1-1753");


        /// <summary>
        /// syWaluty and syKraj start as null here, not as empty strings; DataRow2XKOPBank relies on
        /// this constructor, so they stay null when those columns cannot be read.
        /// </summary>
        public XKOPBank()
        {
            syWaluty = null;
            syKraj = null;
        }

        /// <summary>
        /// Sets only the three key fields; the other fields keep their declared defaults apart from
        /// syWaluty and syKraj, which become null.
        /// </summary>
        public XKOPBank(int nrewid, string symbolxnagobew, string nrkonta)
        {
            nrEwid = nrewid;
            sySlow = symbolxnagobew;
            rachunek = nrkonta;
            syWaluty = null;
            syKraj = null;
        }

        /// <summary>
        /// Picks one row for the person: only rows with no KodSklad (NULL or empty) and no DoDnia,
        /// lowest Priorytet first and, among equal priorities, the latest OdDnia. For example rows
        /// with priorities 2 and 1 give the priority 1 row; two priority 1 rows give the one with
        /// the later OdDnia. Returns null when nothing matches.
        /// </summary>
        public static XKOPBank DajObiekt_NrEwid_KodSklNull_PriorytetMin_DoDniaNull_OdDniaMax(int nrEwid)
        {
            string zapytaniesql = "select top(1) * from XKOPBank x1 where\r\n(x1.KodSklad is null OR x1.KodSklad='')\r\nAND x1.DoDnia is null\r\nAND x1.NrEwid=@0\r\norder by x1.Priorytet asc, x1.OdDnia desc";

            DataTable dt = baza.PolDajDT_DA(zapytaniesql, nrEwid, DbType.Int32, 4);

            XKOPBank XKOPEWOS_XKOPBank = null;

            if (dt.Rows.Count > 0)
                XKOPEWOS_XKOPBank = DataRow2XKOPBank(dt.Rows[0]);

            return XKOPEWOS_XKOPBank;
        }

        public bool Dopisz()
        {
            DostepBd bazalok = baza;
            string zapytaniesql = "insert into XKOPBank(NrEwid, SySlow, Rachunek, NrBanku, OdDnia, DoDnia, SyWaluty, SyKraj, Priorytet, ZLStKwota, ZlStProc, KodSklad, NazwaRach, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14)";
            bazalok.PolBezW(zapytaniesql, nrEwid, DbType.Int32, 4, sySlow, DbType.AnsiString, sySlow.Length, rachunek, DbType.AnsiString, rachunek.Length, nrBanku, DbType.AnsiString, nrBanku.Length, odDnia, DbType.DateTime, 4, (doDnia <= XKPConst.DataMinimalna) ? DBNull.Value : (object)doDnia, DbType.DateTime, (doDnia <= XKPConst.DataMinimalna) ? 1 : 4, syWaluty, DbType.AnsiString, syWaluty.Length, syKraj, DbType.AnsiString, syKraj.Length, priorytet, DbType.Int32, 4, new Infra.Bazy.DecimalParameter(zLStKwota, 10, 2), DbType.Decimal, 5, new Infra.Bazy.DecimalParameter(zlStProc, 6, 2), DbType.Decimal, 5, ((kodSklad != null) ? (object)kodSklad : System.DBNull.Value), DbType.AnsiString, (kodSklad != null) ? kodSklad.Length : 1, nazwaRach, DbType.AnsiString, nazwaRach.Length, oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime, 4);
            return true;
        }

        public bool Modyfikuj(string rachunek_wart_pocz)
        {
            DostepBd bazalok = baza;
            string zapytanieMOD = "update XKOPBank set NrEwid=@0, SySlow=@1, Rachunek=@2, NrBanku=@3, OdDnia=@4, DoDnia=@5, SyWaluty=@6, SyKraj=@7, Priorytet=@8, ZLStKwota=@9, ZlStProc=@10, KodSklad=@11, NazwaRach=@12, Oper=@13, DataCzas=@14 where NrEwid=@15 and SySlow=@16 and Rachunek=@17";
            bazalok.PolBezW(zapytanieMOD, nrEwid, DbType.Int32, 4, sySlow, DbType.AnsiString, sySlow.Length, rachunek, DbType.AnsiString, rachunek.Length, nrBanku, DbType.AnsiString, nrBanku.Length, odDnia, DbType.DateTime, 4, (doDnia <= XKPConst.DataMinimalna) ? DBNull.Value : (object)doDnia, DbType.DateTime, (doDnia <= XKPConst.DataMinimalna) ? 1 : 4, syWaluty, DbType.AnsiString, syWaluty.Length, syKraj, DbType.AnsiString, syKraj.Length, priorytet, DbType.Int32, 4, new Infra.Bazy.DecimalParameter(zLStKwota, 10, 2), DbType.Decimal, 5, new Infra.Bazy.DecimalParameter(zlStProc, 6, 2), DbType.Decimal, 5, ((kodSklad != null) ? (object)kodSklad : System.DBNull.Value), DbType.AnsiString, (kodSklad != null) ? kodSklad.Length : 1, nazwaRach, DbType.AnsiString, nazwaRach.Length, oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime, 4, nrEwid, DbType.Int32, 4, sySlow, DbType.AnsiString, sySlow.Length, rachunek_wart_pocz, DbType.AnsiString, rachunek_wart_pocz.Length);
            return true;
        }

        /// <summary>
        /// Copies each column into a new object inside its own try block, so a missing or
        /// unparsable column only leaves that field at its constructor default and the rest are
        /// still filled. A database NULL in a text column becomes "" because DBNull.ToString() is
        /// empty. Only a failure outside the per-field blocks makes the method return null.
        /// </summary>
        public static XKOPBank DataRow2XKOPBank(DataRow dr)
        {
            object kol = null;
            try
            {
                XKOPBank xKOPBank = new XKOPBank();
                try
                {
                    xKOPBank.nrEwid = int.Parse(dr["NrEwid"].ToString());
                }
                catch
                {
                }

                try
                {
                    xKOPBank.sySlow = dr["SySlow"].ToString();
                }
                catch
                {
                }

                try
                {
                    xKOPBank.rachunek = dr["Rachunek"].ToString();
                }
                catch
                {
                }

                try
                {
                    xKOPBank.nrBanku = dr["NrBanku"].ToString();
                }
                catch
                {
                }

                try
                {
                    xKOPBank.odDnia = DateTime.Parse(dr["OdDnia"].ToString());
                }
                catch
                {
                }

                // A NULL DoDnia is read as DataZerowa, which Dopisz and Modyfikuj turn back into
                // NULL because it is not after DataMinimalna; any other value is parsed from its
                // string form.
                try
                {
                    kol = dr["DoDnia"];
                    if (kol == System.DBNull.Value)
                        xKOPBank.doDnia = XKPConst.DataZerowa;
                    else
                        xKOPBank.doDnia = DateTime.Parse(dr["DoDnia"].ToString());
                }
                catch
                {
                }

                try
                {
                    xKOPBank.syWaluty = dr["SyWaluty"].ToString();
                }
                catch
                {
                }

                try
                {
                    xKOPBank.syKraj = dr["SyKraj"].ToString();
                }
                catch
                {
                }

                try
                {
                    xKOPBank.priorytet = int.Parse(dr["Priorytet"].ToString());
                }
                catch
                {
                }

                try
                {
                    xKOPBank.zLStKwota = decimal.Parse(dr["ZLStKwota"].ToString());
                }
                catch
                {
                }

                try
                {
                    xKOPBank.zlStProc = decimal.Parse(dr["ZlStProc"].ToString());
                }
                catch
                {
                }

                try
                {
                    xKOPBank.kodSklad = dr["KodSklad"].ToString();
                }
                catch
                {
                }

                try
                {
                    xKOPBank.nazwaRach = dr["NazwaRach"].ToString();
                }
                catch
                {
                }

                try
                {
                    xKOPBank.oper = dr["Oper"].ToString();
                }
                catch
                {
                }

                try
                {
                    xKOPBank.dataCzas = DateTime.Parse(dr["DataCzas"].ToString());
                }
                catch
                {
                }

                return xKOPBank;
            }
            catch
            {
                return null;
            }


        }


        /// <summary>
        /// Matches the account number ignoring spaces: REPLACE strips spaces from the stored value
        /// and the argument goes through RemoveWhiteSpace, so a number stored as "12 34" is found
        /// by "1234". Returns the first matching row as an object, or null.
        /// </summary>
        public static XKOPBank DajObiektBezSpacji(int nrEwid, string sySlow, string rachunek)
        {
            string rachunekbezspacji = rachunek.RemoveWhiteSpace();
            string zapytaniesql = "select nrEwid, sySlow, rachunek, nrBanku, odDnia, doDnia, syWaluty, syKraj, priorytet, zLStKwota, zlStProc, kodSklad, nazwaRach, oper, dataCzas from XKOPBank where NrEwid=@0 AND SySlow=@1 AND REPLACE(rachunek, ' ', '')=@2";

            DataTable dt = baza.PolDajDT_DA(zapytaniesql, nrEwid, DbType.Int32, 4, sySlow, DbType.AnsiString, sySlow.Length, rachunekbezspacji, DbType.AnsiString, rachunek.Length);

            XKOPBank XKOPEWOS_XKOPBank = null;

            if (dt.Rows.Count > 0)
                XKOPEWOS_XKOPBank = DataRow2XKOPBank(dt.Rows[0]);

            return XKOPEWOS_XKOPBank;

        }


        /// <summary>
        /// Same space-insensitive match as DajObiektBezSpacji but without nrEwid, so it can match
        /// rows of several people; the query has no ORDER BY, so which matching row comes first is
        /// up to the database.
        /// </summary>
        public static XKOPBank DajObiektWgRachunku(string sySlow, string rachunek)
        {
            string rachunekbezspacji = rachunek.RemoveWhiteSpace();
            string zapytaniesql = "select nrEwid, sySlow, rachunek, nrBanku, odDnia, doDnia, syWaluty, syKraj, priorytet, zLStKwota, zlStProc, kodSklad, nazwaRach, oper, dataCzas from XKOPBank where SySlow=@0 AND REPLACE(rachunek, ' ', '')=@1";

            DataTable dt = baza.PolDajDT_DA(zapytaniesql, sySlow, DbType.AnsiString, sySlow.Length, rachunekbezspacji, DbType.AnsiString, rachunek.Length);

            XKOPBank XKOPEWOS_XKOPBank = null;

            if (dt.Rows.Count > 0)
                XKOPEWOS_XKOPBank = DataRow2XKOPBank(dt.Rows[0]);

            return XKOPEWOS_XKOPBank;
        }

        #region IKlasaDziedzinowa Members

        /// <summary>
        /// Expects the key from I_DajKlucz: part 0 is parsed as nrEwid, part 1 is sySlow and part 2
        /// is rachunek. A key with fewer than three parts throws IndexOutOfRangeException and a
        /// non-numeric first part throws FormatException. The lookup is an exact match on rachunek,
        /// not the space-insensitive one.
        /// </summary>
        public override IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            string[] klucze = klucz.Split(new char[] { '\n' });
            string sySlow = klucze[1];
            string rachunek = klucze[2];
            int nrEwid = int.Parse(klucze[0]);

            XKOPBank xkop = XKOPBank.DajObiekt(nrEwid, sySlow, rachunek);

            return xkop;
        }

        /// <summary>
        /// Parses the key the same way as I_PobierzObiekt and only checks that a row with exactly
        /// those three values exists.
        /// </summary>
        public override bool I_SprawdzPoprawnosc(string klucz)
        {
            List<string> kluczeString = new List<string>();
            kluczeString.AddRange(klucz.Split(new char[] { '\n' }));
            string sySlow = kluczeString[1];
            string rachunek = kluczeString[2];
            int nrEwid = int.Parse(kluczeString[0]);


            return XKOPBank.CzyIstnieje(nrEwid, sySlow, rachunek);
        }

        /// <summary>
        /// Returns the account name of the row named by the key, or "" when no row matches; key
        /// parsing fails the same way as in I_PobierzObiekt.
        /// </summary>
        public override string I_PobierzOpis(string klucz)
        {
            string[] klucze = klucz.Split(new char[] { '\n' });
            string sySlow = klucze[1];
            string rachunek = klucze[2];
            int nrEwid = int.Parse(klucze[0]);

            XKOPBank xkop = XKOPBank.DajObiekt(nrEwid, sySlow, rachunek);

            if (xkop != null)
                return xkop.nazwaRach;
            else
                return "";
        }

        /// <summary>
        /// Returns the full three-part key "nrEwid\nsySlow\nrachunek" that I_PobierzObiekt
        /// expects.
        /// </summary>
        public override string I_DajKlucz()
        {
            // For example nrEwid 42, sySlow "XKP" and rachunek "123" give "42\nXKP\n123", which
            // the I_ methods split back into those three parts.
            return this.nrEwid.ToString() + XKPConst.ZnakiCzlonyKluczaPSK[0] + this.sySlow + XKPConst.ZnakiCzlonyKluczaPSK[0] + this.rachunek;
        }

        #endregion

        /// <summary>
        /// Like the three-argument CzyIstnieje but also requires SyKraj to match, so the same
        /// account with another country code counts as absent.
        /// </summary>
        public static bool CzyIstnieje(int nrEwid, string sySlow, string rachunek, string sykraj)
        {
            int ile = 0;
            ile = baza.PolDajInt("select count(*) from XKOPBank where NrEwid=@0 AND SySlow=@1 AND Rachunek=@2 AND SyKraj=@3", nrEwid, DbType.Int32, 4, sySlow, DbType.AnsiString, sySlow.Length, rachunek, DbType.AnsiString, rachunek.Length, sykraj, DbType.AnsiString, sykraj.Length);
            return ile > 0;

        }

        /// <summary>
        /// The table named nazwatabeli must already exist in ds. Pending edits are accepted first,
        /// then every row of the person's accounts is copied in with ImportRow, and a final
        /// AcceptChanges marks the whole table as unchanged, so the imported rows are not later
        /// seen as new inserts.
        /// </summary>
        public static DataSet DajZapisyOsoby(DataSet ds, string nazwatabeli, string symbolxnagobew, int nrewid)
        {
            ds.Tables[nazwatabeli].AcceptChanges();
            ds.AcceptChanges();
            System.Data.DataTable dt = DajZapisyOsoby(symbolxnagobew, nrewid);
            foreach (DataRow row in dt.Rows)
            {
                ds.Tables[nazwatabeli].ImportRow(row);
            }
            ds.Tables[nazwatabeli].AcceptChanges();
            ds.AcceptChanges();
            return ds;
        }

        /// <summary>
        /// Returns every row for the given sySlow and nrEwid; an empty table means the person has
        /// no accounts.
        /// </summary>
        public static DataTable DajZapisyOsoby(string symbolxnagobew, int nrewid)
        {
            DataTable dt = baza.PolDajDT_DA("SELECT * FROM XKOPBank WHERE (SySlow=@0 AND NrEwid=@1)", symbolxnagobew, DbType.AnsiString, symbolxnagobew.Length, nrewid, DbType.Int32, 4);
            return dt;
        }

        /// <summary>
        /// Exact match on all three key columns; gives the first row as an object, or null when
        /// there is none.
        /// </summary>
        public static XKOPBank DajObiektXKOPEWOS_XKOPBank(int nrEwid, string sySlow, string rachunek)
        {
            DataTable dt = baza.PolDajDT_DA("SELECT * FROM XKOPBank WHERE NrEwid=@0 AND SySlow=@1 AND Rachunek=@2", nrEwid, DbType.Int32, 4, sySlow, DbType.AnsiString, sySlow.Length, rachunek, DbType.AnsiString, rachunek.Length);

            XKOPBank XKOPEWOS_XKOPBank = null;

            if (dt.Rows.Count > 0)
                XKOPEWOS_XKOPBank = XKOPBank.DataRow2XKOPBank(dt.Rows[0]);

            return XKOPEWOS_XKOPBank;
        }

        /// <summary>
        /// The count query always replaces the starting -1, so the result is 0 or more whenever
        /// PolDajInt returns normally.
        /// </summary>
        public static int DajIleRachunkow(int nrEwid, string sySlow)
        {
            int ile = -1;
            ile = baza.PolDajInt("select count(*) from XKOPBank where NrEwid=@0 AND SySlow=@1", nrEwid, DbType.Int32, 4, sySlow, DbType.AnsiString, sySlow.Length);
            return ile;
        }

        /// <summary>
        /// Runs the XKOPBankPriorytetNumer stored procedure with syslow, nrewid, rachunek and
        /// priorytet in that order and returns its first result as a DataTable.
        /// </summary>
        public static DataTable XKOPBankPriorytetNumer(string syslow, int nrewid, string rachunek, int priorytet, DataSet ds)
        {
            DataTable dt = baza.ProcDajDT("XKOPBankPriorytetNumer", syslow, DbType.AnsiString, syslow.Length, nrewid, DbType.Int32, 4, rachunek, DbType.AnsiString, rachunek.Length, priorytet, DbType.Int32, 4);
            return dt;
        }


        /// <summary>
        /// Fills table "XKOPBANK" in ds instead of returning data. It keeps only open accounts
        /// (DoDnia NULL) in the given currency that started on or before dtPrzel and have a
        /// non-zero amount or percentage, ordered by kodsklad and then priorytet.
        /// </summary>
        public static void DajZapisyOsobyDoPrzelewu(string syslow, int nrewid, string syWaluty, System.DateTime dtPrzel, DataSet ds)
        {
            string zapytaniesql = @"SELECT * 
                           FROM XKOPBank 
                           WHERE (SySlow=@0 AND NrEwid=@1 AND syWaluty = @2 AND OdDnia<= @3 AND DoDnia IS NULL AND(ZLStKwota <> 0 OR ZLStProc <> 0) )
                           ORDER BY kodsklad, priorytet";

            baza.PolDajDS_DA(zapytaniesql, "XKOPBANK", ds, syslow, DbType.AnsiString, syslow.Length, nrewid, DbType.Int32, 4, syWaluty, DbType.AnsiString, syWaluty.Length, dtPrzel, DbType.DateTime, 4);

        }

        #region metody z klasy XKOPBank z pliku DANE.M

        /// <summary>
        /// Every query and write in this class goes through the static baza field, so it has to be
        /// set before any of them is called.
        /// </summary>
        public static void SetBaza(Infra.Bazy.DostepBd baza1)
        {
            XKOPBank.baza = baza1;
        }

        /// <summary>
        /// Sets every field from its argument, including null values, with no checks; a null text
        /// field makes the .Length calls in Dopisz and Modyfikuj throw.
        /// </summary>
        public XKOPBank(int nrEwid, string sySlow, string rachunek, string nrBanku, DateTime odDnia, DateTime doDnia, string syWaluty, string syKraj, int priorytet, decimal zLStKwota, decimal zlStProc, string kodSklad, string nazwaRach, string oper, DateTime dataCzas)
        {
            this.nrEwid = nrEwid;
            this.sySlow = sySlow;
            this.rachunek = rachunek;
            this.nrBanku = nrBanku;
            this.odDnia = odDnia;
            this.doDnia = doDnia;
            this.syWaluty = syWaluty;
            this.syKraj = syKraj;
            this.priorytet = priorytet;
            this.zLStKwota = zLStKwota;
            this.zlStProc = zlStProc;
            this.kodSklad = kodSklad;
            this.nazwaRach = nazwaRach;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>
        /// Loads all rows into table "XKOPBank" of ds and sets a primary key on the three key
        /// columns so callers can use Rows.Find with nrEwid, sySlow and rachunek. The column names
        /// in the query differ only in case, which the DataColumnCollection indexer accepts.
        /// </summary>
        public static System.Data.DataSet DajWszystko(System.Data.DataSet ds)
        {
            baza.PolDajDS_DA("select nrEwid, sySlow, rachunek, nrBanku, odDnia, doDnia, syWaluty, syKraj, priorytet, zLStKwota, zlStProc, kodSklad, nazwaRach, oper, dataCzas from XKOPBank", "XKOPBank", ds);
            ds.Tables["XKOPBank"].PrimaryKey = new DataColumn[] { ds.Tables["XKOPBank"].Columns["NrEwid"], ds.Tables["XKOPBank"].Columns["SySlow"], ds.Tables["XKOPBank"].Columns["Rachunek"] };

            return ds;
        }

        /// <summary>
        /// Same as the overload above but limited to rows whose syslow equals the argument.
        /// </summary>
        public static System.Data.DataSet DajWszystko(System.Data.DataSet ds, string syslow)
        {
            baza.PolDajDS_DA("select nrEwid, sySlow, rachunek, nrBanku, odDnia, doDnia, syWaluty, syKraj, priorytet, zLStKwota, zlStProc, kodSklad, nazwaRach, oper, dataCzas from XKOPBank where syslow=@0", "XKOPBank", ds, syslow, System.Data.DbType.String, syslow.Length);
            ds.Tables["XKOPBank"].PrimaryKey = new DataColumn[] { ds.Tables["XKOPBank"].Columns["NrEwid"], ds.Tables["XKOPBank"].Columns["SySlow"], ds.Tables["XKOPBank"].Columns["Rachunek"] };

            return ds;
        }

        /// <summary>
        /// Exact match on all three key columns, which I_PobierzObiekt and I_PobierzOpis rely on;
        /// returns the first row as an object or null.
        /// </summary>
        public static XKOPBank DajObiekt(int nrEwid, string sySlow, string rachunek)
        {
            string rachunekbezspacji = rachunek.RemoveWhiteSpace();
            string zapytaniesql = "select nrEwid, sySlow, rachunek, nrBanku, odDnia, doDnia, syWaluty, syKraj, priorytet, zLStKwota, zlStProc, kodSklad, nazwaRach, oper, dataCzas from XKOPBank where NrEwid=@0 AND SySlow=@1 AND Rachunek=@2";

            DataTable dt = baza.PolDajDT_DA(zapytaniesql, nrEwid, DbType.Int32, 4, sySlow, DbType.AnsiString, sySlow.Length, rachunek, DbType.AnsiString, rachunek.Length);

            XKOPBank XKOPEWOS_XKOPBank = null;

            if (dt.Rows.Count > 0)
                XKOPEWOS_XKOPBank = XKOPBank.DataRow2XKOPBank(dt.Rows[0]);

            return XKOPEWOS_XKOPBank;
        }

        /// <summary>
        /// Returns every account of the person as a raw DataTable, empty when there are none.
        /// </summary>
        public static DataTable DajObiekty(int nrEwid, string sySlow)
        {
            return baza.PolDajDT_DA("select * from XKOPBank where NrEwid=@0 AND SySlow=@1", nrEwid, DbType.Int32, 4, sySlow, DbType.AnsiString, sySlow.Length);
        }

    
        /// <summary>
        /// True when at least one row matches all three key values exactly; I_SprawdzPoprawnosc
        /// uses this.
        /// </summary>
        public static bool CzyIstnieje(int nrEwid, string sySlow, string rachunek)
        {
            int ile = 0;
            ile = baza.PolDajInt("select count(*) from XKOPBank where NrEwid=@0 AND SySlow=@1 AND Rachunek=@2", nrEwid, DbType.Int32, 4, sySlow, DbType.AnsiString, sySlow.Length, rachunek, DbType.AnsiString, rachunek.Length);
            return ile > 0;

        }

        /// <summary>
        /// Deletes by this object's three key fields and returns true whether or not any row was
        /// removed; only an exception from PolBezW signals failure.
        /// </summary>
        public bool Usun()
        {
            baza.PolBezW("delete from XKOPBank where NrEwid=@0 and SySlow=@1 and Rachunek=@2 ", nrEwid, DbType.Int32, 4, sySlow, DbType.AnsiString, sySlow.Length, rachunek, DbType.AnsiString, rachunek.Length);
            return true;
        }

        #endregion


        /// <summary>
        /// Scans the table row by row and returns the index of the first row whose NrEwid, SySlow
        /// and Rachunek, compared as strings, equal those of x. For example if row 1 matches, the
        /// loop stops with i = 1; if none matches, i reaches Rows.Count and -1 is returned. A null
        /// x also gives -1.
        /// </summary>
        public static int SzukajPozWDT(XKOPBank x, DataTable dt)
        {
            if (x != null)
            {
                int i = 0;
                while (i < dt.Rows.Count && !(dt.Rows[i]["NrEwid"].ToString() == x.nrEwid.ToString() && dt.Rows[i]["SySlow"].ToString() == x.sySlow.ToString() && dt.Rows[i]["Rachunek"].ToString() == x.rachunek.ToString())) i++;
                return i == dt.Rows.Count ? -1 : i;
            }
            else
                return -1;
        }


        /// <summary>
        /// Returns the first row whose column nazwaKolumny equals wartKolumny as a string,
        /// converted to an object, or null when no row matches. A column name missing from the
        /// table throws inside the try and also gives null.
        /// </summary>
        public static XKOPBank SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            try
            {                
                int i = 0;
                while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny) i++;
                if (i == dt.Rows.Count)
                    return null;

                return DataRow2XKOPBank(dt.Rows[i]);
            }
            catch
            {
                return null;
            }
        }

    }





    #endregion XKOPBank
}
