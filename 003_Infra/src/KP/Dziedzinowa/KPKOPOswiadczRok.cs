/*
 * Maps the KPKOPOswiadczRok table, whose rows are keyed by nrEwid, dotyczy, rokPodatkowy and
 * nrOswiadczenia, to objects of this class and back. All instances share the static DostepBd and
 * Uprawnienia, so SetBaza and SetUprawnienia must be called before any query or write. Reads
 * return a DataSet, a DataTable or objects built by DataRow2KPKOPOswiadczRok. Writes go through
 * Dopisz and Modyfikuj, which stamp Oper with the current login and DataCzas with the server's
 * GetDate(). Usun runs Modyfikuj and then deletes the row, committing or rolling back only a
 * transaction it opened itself.
 */
using System;
using System.Linq;
using System.Data;
using Infra;
using Infra.Bezpieczenstwo;
using Infra.Bazy;
using Infra.Standardy;
using Infra.Formy;

namespace Infra.KP.Dziedzinowa
{
    [InitDb]
    [InitUpr]
    public class KPKOPOswiadczRok: IKlasaDziedzinowa
    {
        /// <summary>
        /// Shared by every method; stays null until SetBaza runs, so any query before that throws
        /// NullReferenceException.
        /// </summary>
        static DostepBd baza;
        /// <summary>
        /// Only its Login is read, by Dopisz, Modyfikuj and Usun; those throw
        /// NullReferenceException if SetUprawnienia was never called.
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

	// pelny konstruktor
        public KPKOPOswiadczRok(int? nrEwid, char? dotyczy, int? rokPodatkowy, int? nrOswiadczenia, DateTime? dataOswiadczenia, char? formatInf, string tekst, decimal? wartLiczba, bool? wartBit, string oper, DateTime? dataCzas)
        {
            // Copies all eleven values as given; oper and dataCzas are kept on the object but are
            // not sent by Dopisz or Modyfikuj.
            this.nrEwid=nrEwid;
            this.dotyczy=dotyczy;
            this.rokPodatkowy=rokPodatkowy;
            this.nrOswiadczenia=nrOswiadczenia;
            this.dataOswiadczenia=dataOswiadczenia;
            this.formatInf=formatInf;
            this.tekst=tekst;
            this.wartLiczba=wartLiczba;
            this.wartBit=wartBit;
            this.oper=oper;
            this.dataCzas=dataCzas;
        }

        // konstruktor bez parametrow
        public KPKOPOswiadczRok()
        {
        }

	// pola
        public int? nrEwid=null;
        /// <summary>
        /// Fields are nullable so that a NULL column maps to null; rokPodatkowy and nrOswiadczenia
        /// are int here but are sent as DbType.Int16 with size 2.
        /// </summary>
        public char? dotyczy=null;
        public int? rokPodatkowy=null;
        public int? nrOswiadczenia=null;
        public DateTime? dataOswiadczenia=null;
        public char? formatInf=null;
        public string tekst=null;
        public decimal? wartLiczba=null;
        public bool? wartBit=null;
        public string oper=null;
        public DateTime? dataCzas=null;

        public static DataSet DajWszystko(DataSet ds)
        {
            // The data is loaded into the table named KPKOPOswiadczRok inside the given ds, which
            // must not be null; the key columns are then looked up as "NrEwid" etc. even though
            // the select lists lower-case names, which works because DataColumnCollection falls
            // back to a case-insensitive match.
            baza.PolDajDS_DA("select nrEwid, dotyczy, rokPodatkowy, nrOswiadczenia, dataOswiadczenia, formatInf, tekst, wartLiczba, wartBit, oper, dataCzas from KPKOPOswiadczRok", "KPKOPOswiadczRok", ds);
            // ustawienie klucza
	    ds.Tables["KPKOPOswiadczRok"].PrimaryKey=new DataColumn [] {ds.Tables["KPKOPOswiadczRok"].Columns["NrEwid"],ds.Tables["KPKOPOswiadczRok"].Columns["Dotyczy"],ds.Tables["KPKOPOswiadczRok"].Columns["RokPodatkowy"],ds.Tables["KPKOPOswiadczRok"].Columns["NrOswiadczenia"]};
            return ds;
        }

        public static KPKOPOswiadczRok DajObiekt(int? nrEwid, char? dotyczy, int? rokPodatkowy, int? nrOswiadczenia)
        {
            // Each parameter is passed as a triple of value, DbType and size; a null value is sent
            // as DBNull with size 1, otherwise the type's width, e.g. nrEwid=5 gives (5, Int32,
            // 4).
            DataTable dt = baza.PolDajDT_DA("select nrEwid, dotyczy, rokPodatkowy, nrOswiadczenia, dataOswiadczenia, formatInf, tekst, wartLiczba, wartBit, oper, dataCzas from KPKOPOswiadczRok where NrEwid=@0 AND Dotyczy=@1 AND RokPodatkowy=@2 AND NrOswiadczenia=@3",(nrEwid==null?(object)DBNull.Value:nrEwid),DbType.Int32,(nrEwid==null?1:4),(dotyczy==null?(object)DBNull.Value:dotyczy),DbType.StringFixedLength,(dotyczy==null?1:1),(rokPodatkowy==null?(object)DBNull.Value:rokPodatkowy),DbType.Int16,(rokPodatkowy==null?1:2),(nrOswiadczenia==null?(object)DBNull.Value:nrOswiadczenia),DbType.Int16,(nrOswiadczenia==null?1:2));
            KPKOPOswiadczRok x = null;
            // Only the first row is used; with no rows the result is null.
            if(dt.Rows.Count>0) x=DataRow2KPKOPOswiadczRok(dt.Rows[0]);
            return x;
        }

        public static bool CzyIstnieje(int? nrEwid, char? dotyczy, int? rokPodatkowy, int? nrOswiadczenia)
        {
            int i=0;
            // Any count above zero, including duplicates, counts as existing.
            i=baza.PolDajInt("select count(*) from KPKOPOswiadczRok where NrEwid=@0 AND Dotyczy=@1 AND RokPodatkowy=@2 AND NrOswiadczenia=@3",(nrEwid==null?(object)DBNull.Value:nrEwid),DbType.Int32,(nrEwid==null?1:4),(dotyczy==null?(object)DBNull.Value:dotyczy),DbType.StringFixedLength,(dotyczy==null?1:1),(rokPodatkowy==null?(object)DBNull.Value:rokPodatkowy),DbType.Int16,(rokPodatkowy==null?1:2),(nrOswiadczenia==null?(object)DBNull.Value:nrOswiadczenia),DbType.Int16,(nrOswiadczenia==null?1:2));
            return (i>0);
        }

        // operacje dopisania i modyfikowania
        public bool Dopisz()
        {
            // Parameters @0..@9 follow the column order; tekst "abc" is sent with size 3 and null
            // with size 1, and wartLiczba is wrapped in Paczka together with 10 and 3. Oper gets
            // upr.Login and DataCzas comes from GetDate(), not from the fields.
            baza.PolBezW("insert into KPKOPOswiadczRok(NrEwid, Dotyczy, RokPodatkowy, NrOswiadczenia, DataOswiadczenia, FormatInf, Tekst, WartLiczba, WartBit, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, GetDate())",(nrEwid==null?(object)DBNull.Value:nrEwid),DbType.Int32,(nrEwid==null?1:4),(dotyczy==null?(object)DBNull.Value:dotyczy),DbType.StringFixedLength,(dotyczy==null?1:1),(rokPodatkowy==null?(object)DBNull.Value:rokPodatkowy),DbType.Int16,(rokPodatkowy==null?1:2),(nrOswiadczenia==null?(object)DBNull.Value:nrOswiadczenia),DbType.Int16,(nrOswiadczenia==null?1:2),(dataOswiadczenia==null?(object)DBNull.Value:dataOswiadczenia),DbType.DateTime,(dataOswiadczenia==null?1:4),(formatInf==null?(object)DBNull.Value:formatInf),DbType.StringFixedLength,(formatInf==null?1:1),(tekst==null?(object)DBNull.Value:tekst),DbType.AnsiString,(tekst==null?1:tekst.Length),new Infra.Bazy.Paczka((wartLiczba==null?(object)DBNull.Value:wartLiczba),10,3),DbType.Decimal,5,(wartBit==null?(object)DBNull.Value:wartBit),DbType.Boolean,(wartBit==null?1:1),upr.Login,DbType.AnsiString,upr.Login.Length);
            // True whenever PolBezW returns; the result carries no information beyond that.
            return true;
        }

        public bool Modyfikuj()
        {
            // The key columns are set to the same values used in the WHERE clause, so this can
            // never move a row to a new key; when no row has the current key, nothing changes and
            // true is still returned.
            baza.PolBezW("update KPKOPOswiadczRok set NrEwid=@0, Dotyczy=@1, RokPodatkowy=@2, NrOswiadczenia=@3, DataOswiadczenia=@4, FormatInf=@5, Tekst=@6, WartLiczba=@7, WartBit=@8, Oper=@9, DataCzas=GetDate() where NrEwid=@10 and Dotyczy=@11 and RokPodatkowy=@12 and NrOswiadczenia=@13",(nrEwid==null?(object)DBNull.Value:nrEwid),DbType.Int32,(nrEwid==null?1:4),(dotyczy==null?(object)DBNull.Value:dotyczy),DbType.StringFixedLength,(dotyczy==null?1:1),(rokPodatkowy==null?(object)DBNull.Value:rokPodatkowy),DbType.Int16,(rokPodatkowy==null?1:2),(nrOswiadczenia==null?(object)DBNull.Value:nrOswiadczenia),DbType.Int16,(nrOswiadczenia==null?1:2),(dataOswiadczenia==null?(object)DBNull.Value:dataOswiadczenia),DbType.DateTime,(dataOswiadczenia==null?1:4),(formatInf==null?(object)DBNull.Value:formatInf),DbType.StringFixedLength,(formatInf==null?1:1),(tekst==null?(object)DBNull.Value:tekst),DbType.AnsiString,(tekst==null?1:tekst.Length),new Infra.Bazy.Paczka((wartLiczba==null?(object)DBNull.Value:wartLiczba),10,3),DbType.Decimal,5,(wartBit==null?(object)DBNull.Value:wartBit),DbType.Boolean,(wartBit==null?1:1),upr.Login,DbType.AnsiString,upr.Login.Length,(nrEwid==null?(object)DBNull.Value:nrEwid),DbType.Int32,(nrEwid==null?1:4),(dotyczy==null?(object)DBNull.Value:dotyczy),DbType.StringFixedLength,(dotyczy==null?1:1),(rokPodatkowy==null?(object)DBNull.Value:rokPodatkowy),DbType.Int16,(rokPodatkowy==null?1:2),(nrOswiadczenia==null?(object)DBNull.Value:nrOswiadczenia),DbType.Int16,(nrOswiadczenia==null?1:2));
            return true;
        }

        // usun
        public bool Usun()
        {
            // The connection is opened before the transaction so that the update and the delete
            // below run on the same one.
            baza.OtworzPolaczenie();
            // The commit, rollback and close below happen only when this returned true; otherwise
            // they are left open.
            bool mamTransakcje = baza.OtworzTransakcje();
            // These assignments only refresh the object; the update sends upr.Login and GetDate()
            // regardless.
            oper=upr.Login;
            dataCzas=DateTime.Now;
            try
            {
            // The row is stamped with the current login and server time before it is deleted.
            Modyfikuj();
            // Deletes by the full four-part key taken from the object's current fields.
            baza.PolBezW("delete from KPKOPOswiadczRok where NrEwid=@0 and Dotyczy=@1 and RokPodatkowy=@2 and NrOswiadczenia=@3 ",(nrEwid==null?(object)DBNull.Value:nrEwid),DbType.Int32,(nrEwid==null?1:4),(dotyczy==null?(object)DBNull.Value:dotyczy),DbType.StringFixedLength,(dotyczy==null?1:1),(rokPodatkowy==null?(object)DBNull.Value:rokPodatkowy),DbType.Int16,(rokPodatkowy==null?1:2),(nrOswiadczenia==null?(object)DBNull.Value:nrOswiadczenia),DbType.Int16,(nrOswiadczenia==null?1:2));
            if(mamTransakcje) {baza.ZamknijTransakcje(true);baza.ZamknijPolaczenie(); }
            }
            catch(Exception e)
            {
            // On any failure the transaction this method opened is rolled back and the exception
            // is passed on to the caller.
            if(mamTransakcje) {baza.ZamknijTransakcje(false);baza.ZamknijPolaczenie(); }
            throw e;
            }
            return true;
        }

        /// <summary>
        /// Converts one row through its string form, column by column.
        /// </summary>
        public static KPKOPOswiadczRok DataRow2KPKOPOswiadczRok(DataRow dr)
        {
            try
            {
                // Each field is filled in its own try, so an absent column or a value that does
                // not parse leaves only that field null; an empty Dotyczy or FormatInf string
                // fails at [0] and also stays null.
                KPKOPOswiadczRok x = new KPKOPOswiadczRok();
                try {
		x.nrEwid=(dr.IsNull("NrEwid")?default(int?):int.Parse(dr["NrEwid"].ToString()));
                } catch{ }
                try {
		x.dotyczy=(dr.IsNull("Dotyczy")?default(char?):dr["Dotyczy"].ToString()[0]);
                } catch{ }
                try {
		x.rokPodatkowy=(dr.IsNull("RokPodatkowy")?default(int?):int.Parse(dr["RokPodatkowy"].ToString()));
                } catch{ }
                try {
		x.nrOswiadczenia=(dr.IsNull("NrOswiadczenia")?default(int?):int.Parse(dr["NrOswiadczenia"].ToString()));
                } catch{ }
                try {
		x.dataOswiadczenia=(dr.IsNull("DataOswiadczenia")?default(DateTime?):DateTime.Parse(dr["DataOswiadczenia"].ToString()));
                } catch{ }
                try {
		x.formatInf=(dr.IsNull("FormatInf")?default(char?):dr["FormatInf"].ToString()[0]);
                } catch{ }
                try {
		x.tekst=(dr.IsNull("Tekst")?null:dr["Tekst"].ToString());
                } catch{ }
                try {
		x.wartLiczba=(dr.IsNull("WartLiczba")?default(decimal?):decimal.Parse(dr["WartLiczba"].ToString()));
                } catch{ }
                try {
		// bool.Parse accepts only the text "True" or "False", which is what a boolean column's
		// ToString yields.
		x.wartBit=(dr.IsNull("WartBit")?default(bool?):bool.Parse(dr["WartBit"].ToString()));
                } catch{ }
                try {
		x.oper=(dr.IsNull("Oper")?null:dr["Oper"].ToString());
                } catch{ }
                try {
		x.dataCzas=(dr.IsNull("DataCzas")?default(DateTime?):DateTime.Parse(dr["DataCzas"].ToString()));
                } catch{ }
            return x;
            }
            catch
            {
            // Reached only if the object itself cannot be created; the per-field failures above
            // never get here.
            return null;
            }
        }

        /// <summary>
        /// Returns the index of the first row whose four key columns match x as text, or -1 if none
        /// matches or x is null.
        /// </summary>
        public static int SzukajPozWDT(KPKOPOswiadczRok x, DataTable dt)
        {
            if (x != null)
            {
	      int i;
              // The comparison is by ToString, so a null field ("") matches a DBNull cell (also
              // ""); e.g. nrEwid 12 matches a cell holding 12 whatever its column type.
              for(i=0;i<dt.Rows.Count && (dt.Rows[i]["NrEwid"].ToString() != x.nrEwid.ToString() || dt.Rows[i]["Dotyczy"].ToString() != x.dotyczy.ToString() || dt.Rows[i]["RokPodatkowy"].ToString() != x.rokPodatkowy.ToString() || dt.Rows[i]["NrOswiadczenia"].ToString() != x.nrOswiadczenia.ToString());i++){}
              return (i==dt.Rows.Count?-1:i);
            }
            else
                return -1;
        }

        public static KPKOPOswiadczRok SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            try
            {
              int i;
              // Linear scan for the first row whose column, as text, equals wartKolumny; a missing
              // column or a null dt throws and ends in the catch.
              for(i=0;i<dt.Rows.Count && (dt.Rows[i][nazwaKolumny].ToString() != wartKolumny);i++){}
              if(i==dt.Rows.Count) return null;
              return DataRow2KPKOPOswiadczRok(dt.Rows[i]);
            }
            catch
            {
            return null;
            }
        }


        // interface
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            // These interface members return fixed values and do not read the object.
            return null;
        }
        public Boolean I_SprawdzPoprawnosc(string klucz)
        {
            return false;
        }
        public string I_PobierzOpis(string klucz)
        {
            return "";
        }
        public string I_DajKlucz()
        {
            return "";
        }

        public static DataTable DajTabele(int? nrEwid, char? dotyczy, int? rokPodatkowy)
        {
            // Returns every row for one nrEwid, dotyczy and year, i.e. all nrOswiadczenia values.
            DataTable dt = baza.PolDajDT_DA("select nrEwid, dotyczy, rokPodatkowy, nrOswiadczenia, dataOswiadczenia, formatInf, tekst, wartLiczba, wartBit, oper, dataCzas from KPKOPOswiadczRok where NrEwid=@0 AND Dotyczy=@1 AND RokPodatkowy=@2",(nrEwid==null?(object)DBNull.Value:nrEwid),DbType.Int32,(nrEwid==null?1:4),(dotyczy==null?(object)DBNull.Value:dotyczy),DbType.StringFixedLength,(dotyczy==null?1:1),(rokPodatkowy==null?(object)DBNull.Value:rokPodatkowy),DbType.Int16,(rokPodatkowy==null?1:2));
            return dt;
        }

        public static int DajMinRok()
        {
          int i = 0;
          try
          {
            // Any exception from the query or its conversion leaves the result at 0.
            i = baza.PolDajInt("select min(rokPodatkowy) from KPKOPOswiadczRok");
          }
          catch{}
          return i;
        }

        public static KPKOPOswiadczRok DajObiekt(int? nrEwid, char? dotyczy, int? rokPodatkowy)
        {
            // Matches on three of the four key parts and takes the first returned row; with no
            // ORDER BY, which nrOswiadczenia that is is not fixed by the query.
            DataTable dt = baza.PolDajDT_DA("select * from KPKOPOswiadczRok where NrEwid=@0 AND Dotyczy=@1 AND RokPodatkowy=@2",(nrEwid==null?(object)DBNull.Value:nrEwid),DbType.Int32,(nrEwid==null?1:4),(dotyczy==null?(object)DBNull.Value:dotyczy),DbType.StringFixedLength,(dotyczy==null?1:1),(rokPodatkowy==null?(object)DBNull.Value:rokPodatkowy),DbType.Int16,(rokPodatkowy==null?1:2));
            KPKOPOswiadczRok x = null;
            if(dt.Rows.Count>0) x=DataRow2KPKOPOswiadczRok(dt.Rows[0]);
            return x;
        }
    }
}
