/*
 * Holds one legal form, which is one row of the XFormyPrawne table, and does its database work.
 * The database handle and the user permissions are static and are set through SetBaza and
 * SetUprawnienia; every database method needs the handle, and deletion also needs the permissions.
 * Instance methods insert or update the row from the public fields. The static methods read the
 * whole table, fetch one row by symbol, delete a row, and suggest the next order number. The
 * IKlasaDziedzinowa members look rows up by symbol and turn a missing row or an unreadable row
 * into null, false or an empty string.
 */
using System;
using Infra.Bazy;
using System.Data;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>
	/// Forma prawna.
	/// </summary>
	[InitDb]
	[InitUpr]
	public class XFormyPrawne:IKlasaDziedzinowa
	{

		static DostepBd baza;
		static Uprawnienia upr = null;

		public string syFormyPraw = "";
		public int nrKol = 0;
		public string nazwa = "";
        public bool osobaPrawna = false;
		public string oper = "";
		public DateTime dataCzas;

		public XFormyPrawne()
		{
		}

		public XFormyPrawne(string syFormyPraw, int nrKol, string nazwa, bool osobaPrawna, string oper, DateTime dataCzas)
		{
			this.syFormyPraw = syFormyPraw;
			this.nrKol = nrKol;
			this.nazwa = nazwa;
            this.osobaPrawna = osobaPrawna;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}

		/// <summary>
		/// Przekazuje obiektowi uprawnienia do uzywania przy logowaniu
		/// </summary>
		public static void SetUprawnienia(Uprawnienia upr1)
		{
			upr = upr1;
		}

		public void DopiszXFormyPrawne()
		{
            // Arguments come in triples of value, DbType and size and bind by position to @0..@5;
            // string sizes are their current lengths.
            baza.PolBezW(
                "Insert into XFormyPrawne (" + 
                    "SyFormyPraw, " +
                    "NrKol, " + 
                    "Nazwa, " + 
                    "OsobaPrawna, " + 
                    "Oper, " + 
                    "DataCzas" + 
                ") " + 
                "values (@0, @1, @2, @3, @4, @5)" +
                    "",
                this.syFormyPraw, DbType.String, this.syFormyPraw.Length,
                    this.nrKol, DbType.Int16, 2, 
                    this.nazwa, DbType.String, this.nazwa.Length,  
                    this.osobaPrawna, DbType.Boolean, 1,
                    oper, DbType.String, oper.Length,
                    dataCzas, DbType.DateTime, 4);
		}

		public static DataSet DajWszystko(DataSet ds)
		{
            ds = baza.PolDajDS_DA(
                "select * " +
                " from XFORMYPRAWNE " +
                "order by NrKol asc, SyFormyPraw desc",
                "XFormyPrawne",
                ds);
			// Setting the symbol as the primary key lets callers find a row with
			// Rows.Find(symbol).
			ds.Tables["XFormyPrawne"].PrimaryKey = new DataColumn[]{ds.Tables["XFormyPrawne"].Columns["SyFormyPraw"]};
			return ds;
		}

		static public void SetBaza(DostepBd baza)
		{
			XFormyPrawne.baza = baza;
		}

		static public void UsunXFormyPrawne(string syFormyPraw)
		{
			baza.OtworzPolaczenie();
			// Commit or rollback, and closing the connection, happen only when t is true.
			bool t = baza.OtworzTransakcje();
			try
			{
				XFormyPrawne xFormyPrawne = XFormyPrawne.DajXFormyPrawne(syFormyPraw); //some trick to log deletion
                // If the symbol does not exist, the fetch returns null and this line throws, so
                // the catch rolls back and rethrows without deleting anything.
                xFormyPrawne.oper = XFormyPrawne.upr.Login;
                xFormyPrawne.dataCzas = DateTime.Now;
				xFormyPrawne.ModyfikujXFormyPrawne();
                baza.PolBezW("delete from XFormyPrawne where SyFormyPraw=@0",
                syFormyPraw, DbType.String, syFormyPraw.Length);
				if (t)
				{
					baza.ZamknijTransakcje(true);
					baza.ZamknijPolaczenie();
				}

			}
			catch (Exception e)
			{
				if (t)
				{
					baza.ZamknijTransakcje(false);
					baza.ZamknijPolaczenie();
				}
				throw e;
			}
		}

		static public XFormyPrawne DajXFormyPrawne(string syFormyPraw)
		{
			return new XFormyPrawne().I_PobierzObiekt(syFormyPraw) as XFormyPrawne;
		}

		public void ModyfikujXFormyPrawne()
		{
            baza.PolBezW(
                "update XFormyPrawne set " +
                    "NrKol=@0, " +
                    "Nazwa=@1, " +
                    "OsobaPrawna=@2, " +
                    "Oper=@3, " +
                    "DataCzas=@4 " +
                "where SyFormyPraw=@5",
                nrKol, DbType.Int16, 2,
                nazwa, DbType.String, nazwa.Length,
                osobaPrawna, DbType.Boolean, 1,
                oper, DbType.String, oper.Length,
                dataCzas, DbType.DateTime, 4,
                syFormyPraw, DbType.String, syFormyPraw.Length);
		}

		public static int DajMaxNrKol()
		{
            DataTable dt = baza.PolDajDT_DA("select MAX(NrKol) from XFormyPrawne");
			try
			{
				// The result is the largest order number plus one, for example 7 gives 8. An empty
				// table gives a NULL maximum, so int.Parse fails and 0 is returned, not 1.
				return (int.Parse(dt.Rows[0][0].ToString()) + 1);
			}
			catch
			{
				return 0;
			}
		}

		#region IKlasaDziedzinowa Members

		public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
		{
			try
			{
				DataTable dt = baza.PolDajDT_DA("select * from XFormyPrawne where SyFormyPraw=@0",
                "XFormyPrawne",
                klucz, DbType.String, klucz.Length );

				// A missing row, where Rows[0] throws, or any column that fails to parse falls to
				// the catch and yields null. OsobaPrawna goes through bool.Parse of its text.
				return new XFormyPrawne(dt.Rows[0]["SyFormyPraw"].ToString(), int.Parse(dt.Rows[0]["NrKol"].ToString()), dt.Rows[0]["Nazwa"].ToString(), bool.Parse(dt.Rows[0]["OsobaPrawna"].ToString()),  dt.Rows[0]["Oper"].ToString(), DateTime.Parse(dt.Rows[0]["DataCzas"].ToString()));
			}
			catch
			{
				return null;
			}
		}


		public bool I_SprawdzPoprawnosc(string klucz)
		{
			IKlasaDziedzinowa xFormyPrawne = null;
			try
			{
				xFormyPrawne = this.I_PobierzObiekt(klucz);
			}
			catch{}
			// The result is true only when the symbol names a row that could be read in full.
			return (xFormyPrawne!=null);
		}

		public string I_PobierzOpis(string klucz)
		{
			IKlasaDziedzinowa xFormyPrawne = null;
			string opis = "";
			try
			{
				xFormyPrawne = this.I_PobierzObiekt(klucz);
				// When the lookup returns null, the cast gives null, reading nazwa throws and is
				// caught, and the method returns an empty description.
				opis = ((XFormyPrawne)xFormyPrawne).nazwa;
			}
			catch{}
			return opis;
		}

		public string I_DajKlucz()
		{
			return this.syFormyPraw;
		}
		#endregion
	}
}
