/*
 * Reads and writes rows of the XSlBank bank table through a shared static database accessor, and
 * maps them to XSlBank objects. The static lookups run parameterised queries and hand back either
 * raw DataTable/DataSet results or objects built by DataRow2XSlBank. The instance methods Dopisz,
 * Modyfikuj and Usun send the object's own fields back to the table. SetBaza and SetUprawnienia
 * fill static fields that are shared by every instance, and they must be called before any query,
 * or before Usun, which reads the login. The I_ methods satisfy IKlasaDziedzinowa by delegating to
 * DajObiekt and CzyIstnieje with the bank number as the key.
 */
using System;
using Infra.Bazy;
using System.Data;
using Infra.Standardy;

namespace Infra.XInfra
{
    [Infra.Formy.InitDb]
    [Infra.Formy.InitUpr]
    public class XSlBank : IKlasaDziedzinowa
    {
        
        /// <summary>
        /// Returns every column of the banks whose SyKraj equals the given code, and the parameter
        /// size is taken from the code's length.
        /// </summary>
        public static DataTable FindBankNumbersByCountry(string sykraj)
        {
            DataTable tabela = baza.PolDajDT_DA("select * from XSlBank where SyKraj=@0", sykraj, DbType.AnsiString, sykraj.Length);
            return tabela;
        }

        /// <summary>
        /// Loads bank numbers and short names, aliased as Symbol and Nazwa, into the "Analityka"
        /// table of the caller's DataSet, unlike DajWszystko, this sets no primary key.
        /// </summary>
        public static DataSet DajWszystkoSymbolNazwaFrmDokumenty(DataSet ds)
        {
            baza.PolDajDS_DA("select nrBanku Symbol, nazwaSkr Nazwa from XSlBank", "Analityka", ds);
            return ds;
        }

        /// <summary>
        /// Derives the bank number from an account number. Spaces are removed, leading letters are
        /// stripped, 26 digits are required, and the 8 characters after the first two are used. For
        /// example, "PL12 3456 7800 0000 0000 0000 0000" becomes 26 digits, and Substring(2, 8)
        /// gives "34567800". Any other length returns null without querying.
        /// </summary>
        public static XSlBank DajObiektWgKontaIBAN(string nrKonta)
        {
            String nrBanku = "";
            nrKonta = nrKonta.Replace(" ", "");
            while (nrKonta.Length > 0 && Char.IsLetter(nrKonta[0]))
                nrKonta = nrKonta.Substring(1);
            if (nrKonta.Length != 26)
                return null;
            else
                nrBanku = nrKonta.Substring(2, 8);
            DataTable dt= baza.PolDajDT_DA("select nrBanku, syKraj, nzBank1, nzBank2, nazwaSkr, wzorKonta, kodSwift, kodPoczt, nrMiasta, ulica, nrDomu, oper, dataCzas from XSlBank where NrBanku=@0",
                                     nrBanku, DbType.AnsiString, nrBanku.Length);
            // Stays null when no row matches, so callers receive null for an unknown bank.
            XSlBank o = null;
            if (dt.Rows.Count > 0)
                o = DataRow2XSlBank(dt.Rows[0]);
            return o;
        }

        /// <summary>
        /// Matches on the country code and on nzBank1 exactly, and only the first matching row is
        /// returned.
        /// </summary>
        public static XSlBank GetByNameAndCountry(String Nazwa, String Kraj)
        {
            DataTable dt = baza.PolDajDT_DA("select nrBanku, syKraj, nzBank1, nzBank2, nazwaSkr, wzorKonta, kodSwift, kodPoczt, nrMiasta, ulica, nrDomu, oper, dataCzas from XSlBank where syKraj=@0 AND nzBank1=@1",
                                            Kraj, DbType.AnsiString, Kraj.Length, Nazwa, DbType.AnsiString, Nazwa.Length);
            XSlBank o = null;
            if (dt.Rows.Count > 0)
                o = DataRow2XSlBank(dt.Rows[0]);
            return o;
        }

        /// <summary>
        /// Static and shared by all instances, every query method dereferences it, so it must be
        /// set before use.
        /// </summary>
        private static DostepBd baza;
        public static void SetBaza(Infra.Bazy.DostepBd baza1)
        {
            baza = baza1;
        }
        /// <summary>
        /// Read only by Usun, which takes the operator login from it.
        /// </summary>
        private static Infra.Bezpieczenstwo.Uprawnienia upr;
        public static void SetUprawnienia(Infra.Bezpieczenstwo.Uprawnienia upr1)
        {
            upr = upr1;
        }
        public String nrBanku = "";
        /// <summary>
        /// Maps to the SyKraj column. PostalCode likewise maps to KodPoczt.
        /// </summary>
        public String CountryCode = "";
        public String nzBank1 = "";
        public String nzBank2 = "";
        public String nazwaSkr = "";
        public String wzorKonta = "";
        public String kodSwift = "";
        public String PostalCode = "";
        /// <summary>
        /// Zero means no city, Dopisz and Modyfikuj write it as NULL, and DataRow2XSlBank leaves it
        /// at 0 when the column is NULL.
        /// </summary>
        public int nrMiasta = 0;
        public String ulica = "";
        public String nrDomu = "";
        public String oper = "";
        public DateTime dataCzas = Convert.ToDateTime("1-1-1753");
        public XSlBank(String nrBanku, String syKraj, String nzBank1, String nzBank2, String nazwaSkr, String wzorKonta, String kodSwift, String kodPoczt, int nrMiasta, String ulica, String nrDomu, String oper, DateTime dataCzas)
        {
            this.nrBanku = nrBanku;
            this.CountryCode = syKraj;
            this.nzBank1 = nzBank1;
            this.nzBank2 = nzBank2;
            this.nazwaSkr = nazwaSkr;
            this.wzorKonta = wzorKonta;
            this.kodSwift = kodSwift;
            this.PostalCode = kodPoczt;
            this.nrMiasta = nrMiasta;
            this.ulica = ulica;
            this.nrDomu = nrDomu;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }
        public XSlBank()
        {
        }

        /// <summary>
        /// Sets NrBanku as the primary key of the loaded table, so callers can locate rows with
        /// Rows.Find.
        /// </summary>
        public static System.Data.DataSet DajWszystko(System.Data.DataSet ds)
        {
            baza.PolDajDS_DA("select nrBanku, syKraj, nzBank1, nzBank2, nazwaSkr, wzorKonta, kodSwift, kodPoczt, nrMiasta, ulica, nrDomu, oper, dataCzas from XSlBank", "XSlBank", ds);
            ds.Tables["XSlBank"].PrimaryKey = new DataColumn[] { ds.Tables["XSlBank"].Columns["NrBanku"] };
            return ds;
        }
        /// <summary>
        /// The left join keeps banks without a matching XSlMiast row, and their NMiasta comes back
        /// as DBNull.
        /// </summary>
        public static System.Data.DataSet DajWszystkoMiasto(System.Data.DataSet ds)
        {
            baza.PolDajDS_DA("SELECT     b.NrBanku, b.SyKraj, b.NzBank1, b.NzBank2, b.NazwaSkr, b.WzorKonta, b.KodSwift, b.KodPoczt, b.NrMiasta, b.Ulica, b.NrDomu, b.Oper, b.DataCzas, m.NMiasta FROM XSlBank AS b LEFT OUTER JOIN XSlMiast AS m ON b.NrMiasta = m.NrMiasta", "XSlBank", ds);
            ds.Tables["XSlBank"].PrimaryKey = new DataColumn[] { ds.Tables["XSlBank"].Columns["NrBanku"] };
            return ds;
        }

        public static XSlBank DajObiekt(String nrBanku)
        {
            DataTable dt= baza.PolDajDT_DA("select nrBanku, syKraj, nzBank1, nzBank2, nazwaSkr, wzorKonta, kodSwift, kodPoczt, nrMiasta, ulica, nrDomu, oper, dataCzas from XSlBank where NrBanku=@0",
                                     nrBanku, DbType.AnsiString, nrBanku.Length);
            XSlBank o=null;
            if (dt.Rows.Count > 0)
                o = DataRow2XSlBank(dt.Rows[0]);
            return o;
        }
        /// <summary>
        /// Existence check by row count, cheaper than DajObiekt when only presence matters.
        /// </summary>
        public static bool CzyIstnieje(String nrBanku)
        {
            int ile = 0;
            ile = baza.PolDajInt("select count(*) from XSlBank where NrBanku=@0",
                                     nrBanku, DbType.AnsiString, nrBanku.Length);
            return ile > 0;
        }

        public bool Dopisz()
        {
            baza.PolBezW("insert into XSlBank(NrBanku, SyKraj, NzBank1, NzBank2, NazwaSkr, WzorKonta, KodSwift, KodPoczt, NrMiasta, Ulica, NrDomu, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12)",
             nrBanku, DbType.AnsiString, nrBanku.Length,CountryCode, DbType.AnsiString, CountryCode.Length,nzBank1, DbType.AnsiString, nzBank1.Length,nzBank2, DbType.AnsiString, nzBank2.Length,nazwaSkr, DbType.AnsiString, nazwaSkr.Length,wzorKonta, DbType.AnsiString, wzorKonta.Length,kodSwift, DbType.AnsiString, kodSwift.Length,PostalCode, DbType.AnsiString, PostalCode.Length,nrMiasta == 0 ? (Object) DBNull.Value : nrMiasta, DbType.Int16, nrMiasta == 0 ? 1 : 2,ulica, DbType.AnsiString, ulica.Length,nrDomu, DbType.AnsiString, nrDomu.Length,oper, DbType.AnsiString, oper.Length,dataCzas, DbType.DateTime, 4);
            return true;
        }
        public bool Modyfikuj()
        {
            baza.PolBezW("update XSlBank set NrBanku=@0, SyKraj=@1, NzBank1=@2, NzBank2=@3, NazwaSkr=@4, WzorKonta=@5, KodSwift=@6, KodPoczt=@7, NrMiasta=@8, Ulica=@9, NrDomu=@10, Oper=@11, DataCzas=@12 where NrBanku=@13",
             nrBanku, DbType.AnsiString, nrBanku.Length,CountryCode, DbType.AnsiString, CountryCode.Length,nzBank1, DbType.AnsiString, nzBank1.Length,nzBank2, DbType.AnsiString, nzBank2.Length,nazwaSkr, DbType.AnsiString, nazwaSkr.Length,wzorKonta, DbType.AnsiString, wzorKonta.Length,kodSwift, DbType.AnsiString, kodSwift.Length,PostalCode, DbType.AnsiString, PostalCode.Length,nrMiasta == 0 ? (Object) DBNull.Value : nrMiasta, DbType.Int16, nrMiasta == 0 ? 1 : 2,ulica, DbType.AnsiString, ulica.Length,nrDomu, DbType.AnsiString, nrDomu.Length,oper, DbType.AnsiString, oper.Length,dataCzas, DbType.DateTime, 4,nrBanku, DbType.AnsiString, nrBanku.Length);
            return true;
        }
        /// <summary>
        /// Stamps the current login and time, saves them via Modyfikuj, then deletes the row, with
        /// both statements in one transaction.
        /// </summary>
        public bool Usun()
        {
            baza.OtworzPolaczenie();
            bool czyOtwarlem = baza.OtworzTransakcje();
            this.oper = upr.Login;
            this.dataCzas = DateTime.Now;
            try
            {
                this.Modyfikuj(); // by zapisać dane o tym, kto usunął i kiedy.
                baza.PolBezW("delete from XSlBank where NrBanku=@0 " ,
             nrBanku, DbType.AnsiString, nrBanku.Length);
                // The transaction is ended and the connection closed only when this call's
                // OtworzTransakcje returned true, otherwise the caller that owns the transaction
                // finishes it.
                if (czyOtwarlem)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch (Exception her)
            {
                // On failure the transaction is ended with false under the same ownership rule,
                // and the exception is then passed on.
                if (czyOtwarlem)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw her;
            }
            return true;
        }
  
        /// <summary>
        /// Each column is read in its own try block, so a missing column or a value that cannot be
        /// parsed leaves that field at its default instead of failing the whole row. A NULL
        /// NrMiasta becomes "" and int.Parse fails on it, which keeps nrMiasta at 0.
        /// </summary>
        public static XSlBank DataRow2XSlBank(System.Data.DataRow dr)
        {
           try 
            {
            XSlBank o = new XSlBank();
            try { o.nrBanku = dr["NrBanku"].ToString(); }
            catch { }
            try { o.CountryCode = dr["SyKraj"].ToString(); }
            catch { }
            try { o.nzBank1 = dr["NzBank1"].ToString(); }
            catch { }
            try { o.nzBank2 = dr["NzBank2"].ToString(); }
            catch { }
            try { o.nazwaSkr = dr["NazwaSkr"].ToString(); }
            catch { }
            try { o.wzorKonta = dr["WzorKonta"].ToString(); }
            catch { }
            try { o.kodSwift = dr["KodSwift"].ToString(); }
            catch { }
            try { o.PostalCode = dr["KodPoczt"].ToString(); }
            catch { }
            try { o.nrMiasta = int.Parse(dr["NrMiasta"].ToString()); }
            catch { }
            try { o.ulica = dr["Ulica"].ToString(); }
            catch { }
            try { o.nrDomu = dr["NrDomu"].ToString(); }
            catch { }
            try { o.oper = dr["Oper"].ToString(); }
            catch { }
            try { o.dataCzas = DateTime.Parse(dr["DataCzas"].ToString()); }
            catch { }
            return o;
            }catch{return null;}
        }
        /// <summary>
        /// A linear scan comparing NrBanku as strings. For example, with 3 rows and no match, i
        /// reaches 3 and -1 is returned. A null x also gives -1.
        /// </summary>
        public static int FindPositionInTable(XSlBank x, DataTable dt)
        {
            if (x != null)
            {
                int i = 0;
                while (i < dt.Rows.Count && dt.Rows[i]["NrBanku"].ToString() != x.nrBanku.ToString())
                {
                    i++;
                }
                return i == dt.Rows.Count ? -1 : i;
            }
            else return -1;
        }
        /// <summary>
        /// Finds the first row whose named column, as a string, equals the value. It returns null
        /// when nothing matches, and also when any exception occurs, such as an unknown column
        /// name.
        /// </summary>
        public static XSlBank FindByColumn(String nazwaKolumny, String wartKolumny, DataTable dt)
        {
            try
            {
                int i = 0;

                while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                {
                    i++;
                }
                if (i == dt.Rows.Count) return null;
                return DataRow2XSlBank(dt.Rows[i]);
            }
            catch { return null; }
        }
        /// <summary>
        /// Returns null for a key that is not in the table.
        /// </summary>
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            return DajObiekt(klucz);
        }

        public bool I_SprawdzPoprawnosc(string klucz)
        {
            return CzyIstnieje(klucz);
        }
        public string I_PobierzOpis(string klucz)
        {
            // Expects an existing bank number, since DajObiekt returns null for an unknown
            // one.
            return DajObiekt(klucz).nazwaSkr;
        }
        /// <summary>
        /// The bank number serves as the key that the other I_ methods accept.
        /// </summary>
        public string I_DajKlucz() { return (nrBanku); }
    }
}
