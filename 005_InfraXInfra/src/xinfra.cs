/*
 * Maps two database tables, XNagObEwJez and XNaszaPoczta, onto classes with one public field per
 * column. Each class keeps its DostepBd and Uprawnienia in static fields shared by every instance,
 * so SetBaza and SetUprawnienia must run before any query or write. Reads either fill a DataSet
 * with the whole table and set its primary key, or fetch one row by key and turn it into an object
 * through the DataRow2 converter. Dopisz and Modyfikuj write an object's fields back as
 * parameterised SQL. Usun stamps the row with the current login and then deletes it inside one
 * transaction.
 */
using System;
using System.Data;
using Infra.Bezpieczenstwo;
using Infra.Bazy;
using Infra.Formy;
using Infra.Standardy;
using System.Data.Common;
using Infra.Narzedzia;

namespace Infra.XInfra
{
    [InitDb]
    [InitUpr]
    public class LanguageTerm : IKlasaDziedzinowa //tabelka: XNagObEwJez
    {
        /// <summary>
        /// Shared by all LanguageTerm instances; left null until SetBaza is called, so every data
        /// method would throw a NullReferenceException before then.
        /// </summary>
        static DostepBd baza;
        static Uprawnienia upr;

		public static void SetBaza(DostepBd baza1)
		{
			LanguageTerm.baza = baza1;
		}

		public static void SetUprawnienia(Uprawnienia upr1)
		{
			LanguageTerm.upr = upr1;
		}

		public string LanguageCode="";
		public string sySlow="";
		public string WordName="";
		public string operZaloz="";
		/// <summary>
		/// 1753-01-01 is the lowest value SQL Server's datetime type accepts, so an unset date can
		/// still be written by Dopisz or Modyfikuj.
		/// </summary>
		public DateTime dataCzasZaloz=Convert.ToDateTime("1-1-1753");
		public string oper="";
		public DateTime dataCzas=Convert.ToDateTime("1-1-1753");

		public LanguageTerm(string syJezyka, string sySlow, string nzSlowJez, string operZaloz, DateTime dataCzasZaloz, string oper, DateTime dataCzas)
		{
			this.LanguageCode = syJezyka;
			this.sySlow = sySlow;
			this.WordName = nzSlowJez;
			this.operZaloz = operZaloz;
			this.dataCzasZaloz = dataCzasZaloz;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}

		public LanguageTerm()
		{}

        /// <summary>
        /// Loads the whole table into the caller's DataSet under the table name XNagObEwJez. It
        /// then makes the language code and word symbol pair that table's primary key, so rows can
        /// be found with Rows.Find and a repeated pair is rejected inside the DataTable.
        /// </summary>
        static public DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select syJezyka, sySlow, nzSlowJez, operZaloz, dataCzasZaloz, oper, dataCzas from XNagObEwJez", "XNagObEwJez", ds);
            ds.Tables["XNagObEwJez"].PrimaryKey = new DataColumn[] { ds.Tables["XNagObEwJez"].Columns["SyJezyka"], ds.Tables["XNagObEwJez"].Columns["SySlow"] };
            return ds;
        }

        /// <summary>
        /// Returns the first matching row as an object, or null when none matches. A null argument
        /// throws at .Length before any query runs.
        /// </summary>
        static public LanguageTerm DajObiekt(string syJezyka, string sySlow)
        {
            DataTable dt = baza.PolDajDT_DA("select syJezyka, sySlow, nzSlowJez, operZaloz, dataCzasZaloz, oper, dataCzas from XNagObEwJez where SyJezyka=@0 AND SySlow=@1",
                syJezyka, DbType.AnsiString, syJezyka.Length, sySlow, DbType.AnsiString, sySlow.Length);

            LanguageTerm x = null;
            if (dt.Rows.Count > 0)
                x = LanguageTerm.DataRow2XNagObEwJez(dt.Rows[0]);

            return x;
        }

        static public bool CzyIstnieje(string syJezyka, string sySlow)
        {
            int i = 0;

            // Counts rather than fetches, so the existence check does not need to convert any row.
            i = baza.PolDajInt("select count(*) from XNagObEwJez where SyJezyka=@0 AND SySlow=@1", syJezyka, DbType.AnsiString, syJezyka.Length, sySlow, DbType.AnsiString, sySlow.Length);

            return i > 0;
        }

        /// <summary>
        /// Writes every field exactly as the object holds it, including the operator and
        /// timestamps, with no stamping. The method returns true once PolBezW returns.
        /// </summary>
        public bool Dopisz()
        {

            baza.PolBezW("insert into XNagObEwJez(SyJezyka, SySlow, NzSlowJez, OperZaloz, DataCzasZaloz, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6)",
                        LanguageCode, DbType.AnsiString, LanguageCode.Length, sySlow, DbType.AnsiString, sySlow.Length, WordName, DbType.AnsiString, WordName.Length, operZaloz, DbType.AnsiString, operZaloz.Length,
                        dataCzasZaloz, DbType.DateTime, 4, oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime, 4);
            return true;
        }

        public bool Modyfikuj()
        {
            // The WHERE clause uses the same two fields that the SET writes. If LanguageCode or
            // sySlow is changed on the object, the update targets the row with the new key, not
            // the row the object was loaded from.
            baza.PolBezW("update XNagObEwJez set SyJezyka=@0, SySlow=@1, NzSlowJez=@2, OperZaloz=@3, DataCzasZaloz=@4, Oper=@5, "
                + "DataCzas=@6 where SyJezyka=@7 and SySlow=@8",
                        LanguageCode, DbType.AnsiString, LanguageCode.Length, sySlow, DbType.AnsiString, sySlow.Length, WordName, DbType.AnsiString, WordName.Length,
                        operZaloz, DbType.AnsiString, operZaloz.Length, dataCzasZaloz, DbType.DateTime, 4, oper, DbType.AnsiString, oper.Length,
                        dataCzas, DbType.DateTime, 4, LanguageCode, DbType.AnsiString, LanguageCode.Length, sySlow, DbType.AnsiString, sySlow.Length);
            return true;
        }

		/// <summary>
		/// Before deleting, it records the current login and time on the row through Modyfikuj, in
		/// the same transaction, so the stamp and the delete are kept or rolled back together.
		/// </summary>
		public bool Usun()
        {
            bool czyWlacz;

            baza.OtworzPolaczenie();
            // The result decides who finishes the work. This method commits or rolls back, and
            // closes the connection, only when OtworzTransakcje returned true; otherwise it leaves
            // both as they are.
            czyWlacz = baza.OtworzTransakcje();

            oper = upr.Login;
            dataCzas = DateTime.Now;
            try
            {
                Modyfikuj();
        		baza.PolBezW("delete from XNagObEwJez where SyJezyka=@0 and SySlow=@1 ", 
                   LanguageCode, DbType.AnsiString, LanguageCode.Length, sySlow, DbType.AnsiString, sySlow.Length);

                if (czyWlacz)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch (Exception e)
            {
                if (czyWlacz)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }

                throw e;
            }
			return true;
        }

		/// <summary>
		/// Each column is read in its own try block, so a missing column or an unparsable date
		/// leaves that field at its default instead of dropping the whole row. Dates round-trip
		/// through ToString and DateTime.Parse, so they depend on the current culture.
		/// </summary>
		public static LanguageTerm DataRow2XNagObEwJez(DataRow dr)
		{
			try
			{
				LanguageTerm x = new LanguageTerm();
				
				try {x.LanguageCode = dr["SyJezyka"].ToString(); } catch {}
				
				try {x.sySlow = dr["SySlow"].ToString(); } catch {}
				
				try {x.WordName = dr["NzSlowJez"].ToString(); } catch {}
				
				try {x.operZaloz = dr["OperZaloz"].ToString(); } catch {}
				
				try {x.dataCzasZaloz = DateTime.Parse(dr["DataCzasZaloz"].ToString()); } catch {}
				
				try {x.oper = dr["Oper"].ToString(); } catch {}
				
				try {x.dataCzas = DateTime.Parse(dr["DataCzas"].ToString()); } catch {}

				return x;
			}
			catch
			{return null;}
		}

		/// <summary>
		/// Linear scan comparing both key columns as strings. For rows ("pl","A"), ("en","A") and x
		/// = ("en","A"), the scan stops at index 1. It returns -1 when x is null or nothing
		/// matches.
		/// </summary>
		public static int SzukajPozWDT(LanguageTerm x, DataTable dt)
		{
			if (x == null)
                return(-1);

			int i=0;

			while (i < dt.Rows.Count && (dt.Rows[i]["SyJezyka"].ToString() != x.LanguageCode.ToString() || dt.Rows[i]["SySlow"].ToString() != x.sySlow.ToString()))
			{
				i++;
			}

			if (i == dt.Rows.Count)
				return -1;
			else
				return i;

		}

		/// <summary>
		/// Returns the first row whose named column, as a string, equals wartKolumny, converted to
		/// an object. DBNull compares as "". An unknown column name throws inside the loop and is
		/// caught, so null means either no match or a bad column.
		/// </summary>
		public static LanguageTerm SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
		{
			try
			{
				int i=0;

				while (i<dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
				{
					i++;
				}

				if (i==dt.Rows.Count)
					return null;
				else
				{
                     return DataRow2XNagObEwJez(dt.Rows[i]);
				}
			}
			catch
			{
				return null;
			}
		}

        #region IKlasaDziedzinowa Members

        /// <summary>
        /// Returns null for any key.
        /// </summary>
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
            string s="";



            return s;
        }

        /// <summary>
        /// Returns an empty string, so no key is exposed through the interface.
        /// </summary>
        public string I_DajKlucz()
        {



            return "";
        }


        #endregion
    }


    [InitDb]
    [InitUpr]
	public class MailAccount: IKlasaDziedzinowa //tabelka: XNaszaPoczta
	{
		/// <summary>
		/// Like LanguageTerm's statics, these are shared by every MailAccount and must be set
		/// before any query.
		/// </summary>
		static DostepBd baza;
		static Uprawnienia upr;

		public static void SetBaza(DostepBd baza1)
		{
			MailAccount.baza = baza1;
		}

		public static void SetUprawnienia(Uprawnienia upr1)
		{
			MailAccount.upr = upr1;
		}

		/// <summary>
		/// Every field is nullable; null fields are sent to the database as DBNull.
		/// </summary>
		public int? idPoczty=null;
		public string serverSMTP=null;
		public int? portSMTP=null;
		public string serverPOP3=null;
		public int? portPOP3=null;
		public string userLogin=null;
		public string userPassword=null;
		public string adresMail=null;
		public bool? polaczenieSSL=null;
		public bool? domyslny=null;
		public string oper=null;
		public DateTime? dataCzas=null;

		public MailAccount(int? idPoczty, string serverSMTP, int? portSMTP, string serverPOP3, int? portPOP3, string userLogin, string userPassword, string adresMail, bool? polaczenieSSL, bool? domyslny
			, string oper, DateTime? dataCzas)
		{
			this.idPoczty = idPoczty;
			this.serverSMTP = serverSMTP;
			this.portSMTP = portSMTP;
			this.serverPOP3 = serverPOP3;
			this.portPOP3 = portPOP3;
			this.userLogin = userLogin;
			this.userPassword = userPassword;
			this.adresMail = adresMail;
			this.polaczenieSSL = polaczenieSSL;
			this.domyslny = domyslny;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}

		public MailAccount()
		{}

        static public DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select idPoczty, serverSMTP, portSMTP, serverPOP3, portPOP3, userLogin, userPassword, adresMail, polaczenieSSL, domyslny, oper, dataCzas from XNaszaPoczta", "XNaszaPoczta", ds);
            // Makes IdPoczty the primary key of the loaded table, so Rows.Find can look accounts
            // up by id.
            ds.Tables["XNaszaPoczta"].PrimaryKey = new DataColumn[] { ds.Tables["XNaszaPoczta"].Columns["IdPoczty"] };
            return ds;
        }

        static public MailAccount DajObiekt(int? idPoczty)
        {
            // A null id is sent as DBNull with size 1. Because a comparison with NULL is never
            // true, a null id matches no row and the method returns null.
            DataTable dt = baza.PolDajDT_DA("select idPoczty, serverSMTP, portSMTP, serverPOP3, portPOP3, userLogin, userPassword, adresMail, polaczenieSSL, domyslny, oper, dataCzas from XNaszaPoczta where IdPoczty=@0",
                idPoczty == null ? (object)DBNull.Value : idPoczty, DbType.Int32, idPoczty == null ? 1 : 4);


            MailAccount x = null;
            if (dt.Rows.Count > 0)
                x = MailAccount.DataRow2XNaszaPoczta(dt.Rows[0]);

            return x;
        }

        static public bool CzyIstnieje(int? idPoczty)
        {
            int i = 0;

            i = baza.PolDajInt("select count(*) from XNaszaPoczta where IdPoczty=@0", idPoczty == null ? (object)DBNull.Value : idPoczty, DbType.Int32, idPoczty == null ? 1 : 4);

            return i > 0;
        }

		public bool Dopisz()
		{
			// Oper and DataCzas come from upr.Login and the server's GetDate(), not from the
			// object's fields, and those fields are not updated. SELECT @@IDENTITY returns the new
			// row's generated id, which is stored into idPoczty. Each nullable value becomes
			// DBNull with size 1; for example, portSMTP 587 is sent as Int32 with size 4.
			idPoczty = baza.PolDajInt(
				"insert into XNaszaPoczta(ServerSMTP, PortSMTP, ServerPOP3, PortPOP3, UserLogin, UserPassword, AdresMail, PolaczenieSSL, Domyslny, Oper, DataCzas) " +
				"values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, GetDate()); SELECT @@IDENTITY", serverSMTP == null ? (object)DBNull.Value : serverSMTP, DbType.AnsiString, serverSMTP == null ? 1 : serverSMTP.Length, portSMTP == null ? (object)DBNull.Value : portSMTP, DbType.Int32, portSMTP == null ? 1 : 4, serverPOP3 == null ? (object)DBNull.Value : serverPOP3, DbType.AnsiString, serverPOP3 == null ? 1 : serverPOP3.Length, portPOP3 == null ? (object)DBNull.Value : portPOP3, DbType.Int32, portPOP3 == null ? 1 : 4, userLogin == null ? (object)DBNull.Value : userLogin, DbType.AnsiString, userLogin == null ? 1 : userLogin.Length, userPassword == null ? (object)DBNull.Value : userPassword, DbType.AnsiString, userPassword == null ? 1 : userPassword.Length, adresMail == null ? (object)DBNull.Value : adresMail, DbType.AnsiString, adresMail == null ? 1 : adresMail.Length, polaczenieSSL == null ? (object)DBNull.Value : polaczenieSSL, DbType.Boolean, polaczenieSSL == null ? 1 : 1, domyslny == null ? (object)DBNull.Value : domyslny, DbType.Boolean, domyslny == null ? 1 : 1, upr.Login, DbType.AnsiString, upr.Login.Length);
			return true;


		}

		public bool Modyfikuj()
		{
			// Rewrites every column of the row with the object's id, again stamping the login and
			// server time. A null idPoczty makes the WHERE match no row.
			baza.PolBezW(
				"update XNaszaPoczta set ServerSMTP=@0, PortSMTP=@1, ServerPOP3=@2, PortPOP3=@3, UserLogin=@4, UserPassword=@5, AdresMail=@6" +
				", PolaczenieSSL=@7, Domyslny=@8, Oper=@9, " +
				"DataCzas=GetDate() where IdPoczty=@10", serverSMTP == null ? (object)DBNull.Value : serverSMTP, DbType.AnsiString, serverSMTP == null ? 1 : serverSMTP.Length, portSMTP == null ? (object)DBNull.Value : portSMTP, DbType.Int32, portSMTP == null ? 1 : 4, serverPOP3 == null ? (object)DBNull.Value : serverPOP3, DbType.AnsiString, serverPOP3 == null ? 1 : serverPOP3.Length, portPOP3 == null ? (object)DBNull.Value : portPOP3, DbType.Int32, portPOP3 == null ? 1 : 4, userLogin == null ? (object)DBNull.Value : userLogin, DbType.AnsiString, userLogin == null ? 1 : userLogin.Length, userPassword == null ? (object)DBNull.Value : userPassword, DbType.AnsiString, userPassword == null ? 1 : userPassword.Length, adresMail == null ? (object)DBNull.Value : adresMail, DbType.AnsiString, adresMail == null ? 1 : adresMail.Length, polaczenieSSL == null ? (object)DBNull.Value : polaczenieSSL, DbType.Boolean, polaczenieSSL == null ? 1 : 1, domyslny == null ? (object)DBNull.Value : domyslny, DbType.Boolean, domyslny == null ? 1 : 1
				, upr.Login, DbType.AnsiString, upr.Login.Length, idPoczty == null ? (object)DBNull.Value : idPoczty, DbType.Int32, idPoczty == null ? 1 : 4);
			return true;


		}

		/// <summary>
		/// Follows the same stamp-then-delete order and transaction handling as LanguageTerm.Usun.
		/// The local oper and dataCzas assignments only affect the object, because Modyfikuj takes
		/// these values from the login and GetDate().
		/// </summary>
		public bool Usun()
		{
            bool czyWlacz;

            baza.OtworzPolaczenie();
            czyWlacz = baza.OtworzTransakcje();

			oper = upr.Login;
			dataCzas = DateTime.Now;
			try
			{
				Modyfikuj();
				baza.PolBezW("delete from XNaszaPoczta where IdPoczty=@0 ", idPoczty == null ? (object)DBNull.Value : idPoczty, DbType.Int32, idPoczty == null ? 1 : 4);

                if (czyWlacz)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
                
            }
			catch(Exception e)
            {
                if (czyWlacz)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                
                throw e;
			}
			return true;

		}

		/// <summary>
		/// Each column is checked with IsNull first, so a database NULL gives a null field. A value
		/// that fails to parse, or a missing column, is swallowed by its own try block and leaves
		/// the field null.
		/// </summary>
		public static MailAccount DataRow2XNaszaPoczta(DataRow dr)
		{
			try
			{
				MailAccount x = new MailAccount();

                try { x.idPoczty = dr.IsNull("IdPoczty") ? null : (int?)(int.Parse(dr["IdPoczty"].ToString())); }
                catch { }
				
				try { x.serverSMTP = dr.IsNull("ServerSMTP") ? null : dr["ServerSMTP"].ToString(); }
				catch {}
				
				try { x.portSMTP = dr.IsNull("PortSMTP") ? null : (int?)(int.Parse(dr["PortSMTP"].ToString())); }
				catch {}
				
				try { x.serverPOP3 = dr.IsNull("ServerPOP3") ? null : dr["ServerPOP3"].ToString(); }
				catch {}
				
				try { x.portPOP3 = dr.IsNull("PortPOP3") ? null : (int?)(int.Parse(dr["PortPOP3"].ToString())); }
				catch {}
				
				try { x.userLogin = dr.IsNull("UserLogin") ? null : dr["UserLogin"].ToString(); }
				catch {}
				
				try { x.userPassword = dr.IsNull("UserPassword") ? null : dr["UserPassword"].ToString(); }
				catch {}
				
				try { x.adresMail = dr.IsNull("AdresMail") ? null : dr["AdresMail"].ToString(); }
				catch {}
				
				// The value is parsed from its string form, so it must read as "True" or "False",
				// which is the form a boolean column's ToString gives.
				try { x.polaczenieSSL = dr.IsNull("PolaczenieSSL") ? null : (bool?)(bool.Parse(dr["PolaczenieSSL"].ToString())); }
				catch {}
				
				try { x.domyslny = dr.IsNull("Domyslny") ? null : (bool?)(bool.Parse(dr["Domyslny"].ToString())); }
				catch {}
				
				try { x.oper = dr.IsNull("Oper") ? null : dr["Oper"].ToString(); }
				catch {}
				
				try { x.dataCzas = dr.IsNull("DataCzas") ? null : (DateTime?)(DateTime.Parse(dr["DataCzas"].ToString())); }
				catch {}

				return x;
			}
			catch
			{return null;}
		}

		/// <summary>
		/// The scan compares string forms. A null idPoczty gives "", the same string DBNull gives,
		/// so a null id matches the first row whose IdPoczty is DBNull.
		/// </summary>
		public static int SzukajPozWDT(MailAccount x, DataTable dt)
		{
			if (x == null)
                return(-1);

			int i=0;

			while (i < dt.Rows.Count && dt.Rows[i]["IdPoczty"].ToString() != x.idPoczty.ToString())
			{
				i++;
			}
            
            if (i == dt.Rows.Count)
				return -1;
			else
				return i;

		}

		/// <summary>
		/// Behaves like LanguageTerm.SzukajPozWDTPoKolumnie: it returns the first match, and
		/// returns null both when nothing matches and when the column name is unknown.
		/// </summary>
		public static MailAccount SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
		{
			try
			{
				int i=0;

				while (i<dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
				{
					i++;
				}

				if (i==dt.Rows.Count)
					return null;
				else
				{
					return DataRow2XNaszaPoczta(dt.Rows[i]);
				}
			}
			catch
			{
				return null;
			}
		}

        #region IKlasaDziedzinowa Members

        /// <summary>
        /// Returns null for any key.
        /// </summary>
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
            string s="";



            return s;
        }

        public string I_DajKlucz()
        {


            return "";
        }


        #endregion


        /// <summary>
        /// Sets Domyslny to 0 on every account row, so afterwards no account is marked as the
        /// default.
        /// </summary>
        static public void ZgasDomyslny()
        {
            baza.PolDajDS_DA("update XNaszaPoczta set Domyslny=0");
        }

    }


}
