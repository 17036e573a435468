/*
 * Reads and writes rows of the XTPKOpis table, which is keyed by OkresO and Konto and holds a tree
 * of Konto codes linked through KontoParent and Poziom. It also parses Konto strings into levels
 * by a separator character, and separators inside a bracket pair do not split. Static members run
 * SQL through the shared baza and upr fields, so SetBaza and SetUprawnienia must run before any
 * query; until then baza is null and every call throws NullReferenceException. Instance members
 * hold one row: DataRow2XTPKOpis or the constructor fills the fields, and Dopisz, Modyfikuj and
 * Usun write them back. Several queries also join dictionary tables to build display names,
 * settlement lists and contractor records.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Infra.Bezpieczenstwo;
using Infra.Bazy;
using Infra.Formy;
using Infra.Sluzba;

namespace Infra.XInfra
{
    /// <summary>
    /// The class implements IKlasaDziedzinowa. The I_ methods near the end resolve a key string
    /// against the current company period from CntrlXOkresy.
    /// </summary>
    [InitDb]
    [InitUpr]
    public class XTPKOpis : Infra.Standardy.IKlasaDziedzinowa
    {
        /// <summary>
        /// Each public field maps one to one onto a column of the same name, except syAnal, which
        /// is stored in the Analityka column. Dopisz and Modyfikuj send all of them as parameters
        /// in declaration order.
        /// </summary>
        public int okresO = 0; 
		public int poziom = 0;
		public string konto = "";
		public string nzKonta = "";
		public string nzPelnaKonta = "";
		public string kontoParent = "";
		public string sySlow="";
		public string syAnal="";
        /// <summary>
        /// Queries in this class filter on several values of this field: -1 and 0 in
        /// DajWszystkoSkrotStatus0iMinus1, 2 in AktualizujAnalitykiFrmXTpkOpis, and &gt;=0 or
        /// &lt;=0 elsewhere.
        /// </summary>
        public int statusDopisaniaInt = 0;
        public bool ksiegowalny = false;
        public string tpKonta = "";
        public string rdKonta = "";
        public string stronaSalda = "";
        /// <summary>
        /// The char fields default to '\0' unless set. Dopisz and Modyfikuj send them as
        /// one-character fixed-length strings.
        /// </summary>
        public Char typsalda;
        public Char jakieSaldo;
        public bool walutowe = false;
        /// <summary>
        /// DataRow2XTPKOpis fills this from the first character of the column. When that column is
        /// empty, the field stays '\0'.
        /// </summary>
        public Char kartotekaRozr;
        public bool rozrachunkowe = false;
        public Char rodzRozrach;
        public bool blokada = false;
        public string komentarz512 = "";
        public string operZaloz = "";
        /// <summary>
        /// The two timestamps start from a fixed early value that Convert.ToDateTime parses with
        /// the current culture. Any real value comes from the constructor or DataRow2XTPKOpis.
        /// </summary>
        public DateTime dataCzasZaloz = Convert.ToDateTime("1-1-1753");
        public string oper = "";
        public DateTime dataCzas = Convert.ToDateTime("1-1-1753");

        //konstruktor parametryczny
        public XTPKOpis (int okresO, int poziom, string konto, string nzKonta,
            string nzPelnaKonta, string kontoParent, string sySlow, string syAnal,
            int statusDopisaniaInt, bool ksiegowalny, string tpKonta, string rdKonta,
            string stronaSalda, Char typsalda, Char jakieSaldo, bool walutowe,
            Char kartotekaRozr, bool rozrachunkowe, Char rodzRozrach, bool blokada,
            string komentarz512, string operZaloz, DateTime dataCzasZaloz, string oper,
            DateTime dataCzas)
        {
            // The constructor copies every argument into its field without validation. A null
            // string passed here makes Dopisz, Modyfikuj or the lookups throw later, when they
            // read its .Length for the parameter size.
            this.okresO = okresO;
            this.poziom = poziom;
            this.konto = konto;
            this.nzKonta = nzKonta;
            this.nzPelnaKonta = nzPelnaKonta;
            this.kontoParent = kontoParent;
            this.sySlow = sySlow;
            this.syAnal = syAnal;
            this.statusDopisaniaInt = statusDopisaniaInt;
            this.ksiegowalny = ksiegowalny;
            this.tpKonta = tpKonta;
            this.rdKonta = rdKonta;
            this.stronaSalda = stronaSalda;
            this.typsalda = typsalda;
            this.jakieSaldo = jakieSaldo;
            this.walutowe = walutowe;
            this.kartotekaRozr = kartotekaRozr;
            this.rozrachunkowe = rozrachunkowe;
            this.rodzRozrach = rodzRozrach;
            this.blokada = blokada;
            this.komentarz512 = komentarz512;
            this.operZaloz = operZaloz;
            this.dataCzasZaloz = dataCzasZaloz;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>
        /// This constructor leaves every field at its declared default. DataRow2XTPKOpis uses it
        /// and then overwrites whichever columns the row supplies.
        /// </summary>
        public XTPKOpis()
        { }

        /// <summary>
        /// This field is shared by every instance and caller, and only SetBaza assigns it. Each
        /// query in the class goes through it.
        /// </summary>
        private static DostepBd baza;
        /// <summary>
        /// Only SetUprawnienia assigns this field. Usun reads Login from it, and the Konto checks
        /// pass it to KontrolkaKonto.
        /// </summary>
        private static Uprawnienia upr;

        /// <summary>
        /// The property exposes syAnal under the database column name Analityka. The getter and
        /// setter only read and write the field.
        /// </summary>
        public string Analityka
        {
            get
            {
                return syAnal;
            }
            set
            {
                syAnal = value;
            }
        }

		/// <summary>
		/// Loads every row for every period into the table named XTPKOpis. KontoParent is not in
		/// the column list, so rows from here give an empty kontoParent in DataRow2XTPKOpis.
		/// </summary>
		public static System.Data.DataSet DajWszystko(System.Data.DataSet ds) 
        {
            // PolDajDS_DA takes the SQL text, the target table name and the DataSet. Parameters
            // follow as value, DbType and size triples matched to @0, @1 and so on in order.
            // Analityka is aliased to syAnal to match the field name.
            baza.PolDajDS_DA("select okresO, poziom, konto, nzKonta, nzPelnaKonta, sySlow, Analityka syAnal, statusDopisaniaInt, ksiegowalny, tpKonta, rdKonta, stronaSalda, typsalda, jakieSaldo, walutowe, kartotekaRozr, rozrachunkowe, rodzRozrach, blokada, komentarz512, operZaloz, dataCzasZaloz, oper, dataCzas from XTPKOpis", "XTPKOpis", ds);
			// DataColumnCollection lookup falls back to a case-insensitive match, so "OkresO"
			// finds the selected okresO column. Setting the two-column key throws if the loaded
			// rows hold a duplicate OkresO and Konto pair.
			ds.Tables["XTPKOpis"].PrimaryKey=new DataColumn[]{ds.Tables["XTPKOpis"].Columns["OkresO"], ds.Tables["XTPKOpis"].Columns["Konto"]};
			return ds;
		}

		/// <summary>
		/// Fills the table named by tabela with Konto and NzKonta of the level 0 rows that have
		/// StatusDopisaniaInt &lt;= 0 in one period. No primary key is set on that table.
		/// </summary>
		public static System.Data.DataSet DajWszystkoStatusDopisaniaMniejszyRownyZeroKontaPrzeciwstawne(System.Data.DataSet ds, int okresO, string tabela) 
        {
            baza.PolDajDS_DA("select konto, \r\n" +
                             "nzKonta \r\n" +
                             "from XTPKOpis where StatusDopisaniaInt <=0 and OkresO=@0 and Poziom=0", tabela, ds, okresO, DbType.Int16, 2);
			return ds;
		}

        /// <summary>
        /// Builds a display-ready list for one period. The stored codes are turned into labels, and
        /// a DU flag is added. status is spliced into the SQL text right after the column name. An
        /// empty status gives "&lt;=0", and a value such as "&gt;=0" gives
        /// x.StatusDopisaniaInt&gt;=0. A poz of -1 drops the Poziom filter.
        /// </summary>
        public static System.Data.DataSet DajWszystkoStatusDopisaniaMniejszyRownyZero(System.Data.DataSet ds, int okresO, string status, int poz)
        {
            // Each CASE maps a stored code to a label. TpKonta, RdKonta, StronaSalda and
            // JakieSaldo keep an unmatched code unchanged, while Typsalda, Walutowe, Rozrachunkowe
            // and RodzRozrach turn it into an empty string. DU is 1 when at least one FKKontaDU
            // row has the same Konto and OkresO, otherwise 0. The poz value is always passed as
            // @1, even when the filter is left out.
            baza.PolDajDS_DA("select x.okresO, \r\n" +
                             "x.poziom, \r\n" +
                             "x.konto, \r\n" +
                             "x.nzKonta, \r\n" +
                             "x.nzPelnaKonta, \r\n" +
                             "x.sySlow, \r\n" +
                             "x.Analityka syAnal, \r\n" +
                             "x.statusDopisaniaInt, \r\n" +
                             "x.ksiegowalny, \r\n" +
                             "CASE (x.tpKonta) \r\n" +
                             "   WHEN 'B' THEN 'Bilansowe'\r\n" +
                             "   WHEN 'W' THEN 'Wynikowe'\r\n" +
                             "   WHEN 'T' THEN 'Techniczne'\r\n" +
                             "   WHEN 'P' THEN 'Pozabilansowe'\r\n" +
                             "   ELSE x.TpKonta\r\n" +
                             "END as TpKonta, \r\n" +
                             "CASE (x.rdKonta)\r\n" +
                             "   WHEN 'A' THEN 'Aktywne'\r\n" +
                             "   WHEN 'P' THEN 'Pasywne'\r\n" +
                             "   WHEN 'AP' THEN 'Aktywno Pasywne'\r\n" +
                             "   WHEN 'W+' THEN 'Wynikowe przychodowe'\r\n" +
                             "   WHEN 'W-' THEN 'Wynikowe kosztowe'\r\n" +
                             "   WHEN 'NN' THEN ''\r\n" +
                             "   ELSE x.RdKonta\r\n" +
                             "END as RdKonta, \r\n" +
                             "CASE (x.stronaSalda)\r\n" +
                             "   WHEN 'WM' THEN 'WN : MA'\r\n" +
                             "   ELSE x.StronaSalda\r\n" +
                             "END as StronaSalda, \r\n" +
                             "CASE (x.typsalda)\r\n" +
                             "   WHEN 'P' THEN 'Statystyczne'\r\n" +
                             "   ELSE ''\r\n" +
                             "END as Typsalda, \r\n" +
                             "CASE (x.jakieSaldo)\r\n" +
                             "   WHEN 'D' THEN 'D Dwustronne'\r\n" +
                             "   WHEN 'P' THEN 'P Persaldo'\r\n" +
                             "   ELSE x.JakieSaldo\r\n" +
                             "END as JakieSaldo, \r\n" +
                             "CASE (x.walutowe)\r\n" +
                             "   WHEN 1 THEN 'Walutowe'\r\n" +
                             "   ELSE ''\r\n" +
                             "END as Walutowe, \r\n" +
                             "CASE (x.kartotekaRozr)\r\n" +
                             "   WHEN 'P' THEN 'P podatkowe'\r\n" +
                             "   WHEN 'N' THEN 'N niepodatkowe'\r\n" +
                             "   WHEN ' ' THEN ' '\r\n" +
                             "   ELSE ''\r\n" +
                             "END as KartotekaRozr, \r\n" +
                             "CASE (x.rozrachunkowe)\r\n" +
                             "   WHEN 1 THEN 'Rozrachunkowe'\r\n" +
                             "   ELSE ''\r\n" +
                             "END as Rozrachunkowe, \r\n" +
                             "CASE (x.rodzRozrach)\r\n" +
                             "   WHEN 'P' THEN 'P Pełny'\r\n" +
                             "   WHEN 'U' THEN 'U Uproszczony'\r\n" +
                             "   ELSE ''\r\n" +
                             "END as RodzRozrach, \r\n" +
                             "x.blokada, \r\n" +
                             "x.komentarz512, \r\n" +
                             "x.operZaloz, \r\n" +
                             "x.dataCzasZaloz, \r\n" +
                             "x.oper, \r\n" +
                             "x.dataCzas,\r\n" +
                             "(SELECT CASE(COUNT(*)) WHEN 0 THEN 0 ELSE 1 END as DU FROM FKKontaDU f WHERE f.Konto=x.Konto AND f.OkresO=x.OkresO) as DU\r\n" +
                             "from XTPKOpis x where x.StatusDopisaniaInt" + ((status == "") ? "<=0" : status) + " and x.OkresO=@0" + ((poz == -1) ? "" : " and x.Poziom=@1"), "XTPKOpis", ds, okresO, DbType.Int16, 2, poz, DbType.Int32, 4);
			return ds;
		}

        public static System.Data.DataSet DajWszystkoStatusDopisaniaMniejszyRownyZero(System.Data.DataSet ds, int okresO, string konto, string status, int poz)
        {
            baza.PolDajDS_DA("select x.okresO, \r\n" +
                             "x.poziom, \r\n" +
                             "x.konto, \r\n" +
                             "x.nzKonta, \r\n" +
                             "x.nzPelnaKonta, \r\n" +
                             "x.sySlow, \r\n" +
                             "x.Analityka syAnal, \r\n" +
                             "x.statusDopisaniaInt, \r\n" +
                             "x.ksiegowalny, \r\n" +
                             "CASE (x.tpKonta) \r\n" +
                             "   WHEN 'B' THEN 'Bilansowe'\r\n" +
                             "   WHEN 'W' THEN 'Wynikowe'\r\n" +
                             "   WHEN 'T' THEN 'Techniczne'\r\n" +
                             "   WHEN 'P' THEN 'Pozabilansowe'\r\n" +
                             "   ELSE x.TpKonta\r\n" +
                             "END as TpKonta, \r\n" +
                             "CASE (x.rdKonta)\r\n" +
                             "   WHEN 'A' THEN 'Aktywne'\r\n" +
                             "   WHEN 'P' THEN 'Pasywne'\r\n" +
                             "   WHEN 'AP' THEN 'Aktywno Pasywne'\r\n" +
                             "   WHEN 'W+' THEN 'Wynikowe przychodowe'\r\n" +
                             "   WHEN 'W-' THEN 'Wynikowe kosztowe'\r\n" +
                             "   WHEN 'NN' THEN ''\r\n" +
                             "   ELSE x.RdKonta\r\n" +
                             "END as RdKonta, \r\n" +
                             "CASE (x.stronaSalda)\r\n" +
                             "   WHEN 'WM' THEN 'WN : MA'\r\n" +
                             "   ELSE x.StronaSalda\r\n" +
                             "END as StronaSalda, \r\n" +
                             "CASE (x.typsalda)\r\n" +
                             "   WHEN 'P' THEN 'Statystyczne'\r\n" +
                             "   ELSE ''\r\n" +
                             "END as Typsalda, \r\n" +
                             "CASE (x.jakieSaldo)\r\n" +
                             "   WHEN 'D' THEN 'D Dwustronne'\r\n" +
                             "   WHEN 'P' THEN 'P Persaldo'\r\n" +
                             "   ELSE x.JakieSaldo\r\n" +
                             "END as JakieSaldo, \r\n" +
                             "CASE (x.walutowe)\r\n" +
                             "   WHEN 1 THEN 'Walutowe'\r\n" +
                             "   ELSE ''\r\n" +
                             "END as Walutowe, \r\n" +
                             "CASE (x.kartotekaRozr)\r\n" +
                             "   WHEN 'P' THEN 'P podatkowe'\r\n" +
                             "   WHEN 'N' THEN 'N niepodatkowe'\r\n" +
                             "   WHEN ' ' THEN ' '\r\n" +
                             "   ELSE ''\r\n" +
                             "END as KartotekaRozr, \r\n" +
                             "CASE (x.rozrachunkowe)\r\n" +
                             "   WHEN 1 THEN 'Rozrachunkowe'\r\n" +
                             "   ELSE ''\r\n" +
                             "END as Rozrachunkowe, \r\n" +
                             "CASE (x.rodzRozrach)\r\n" +
                             "   WHEN 'P' THEN 'P Pełny'\r\n" +
                             "   WHEN 'U' THEN 'U Uproszczony'\r\n" +
                             "   ELSE ''\r\n" +
                             "END as RodzRozrach, \r\n" +
                             "x.blokada, \r\n" +
                             "x.komentarz512, \r\n" +
                             "x.operZaloz, \r\n" +
                             "x.dataCzasZaloz, \r\n" +
                             "x.oper, \r\n" +
                             "x.dataCzas,\r\n" +
                             "(SELECT CASE(COUNT(*)) WHEN 0 THEN 0 ELSE 1 END as DU FROM FKKontaDU f WHERE f.Konto=x.Konto AND f.OkresO=x.OkresO) as DU\r\n" +
                             "from XTPKOpis x where x.StatusDopisaniaInt" + ((status == "") ? "<=0" : status) + " and x.OkresO=@0 and x.konto like @1" + ((poz == -1) ? "" : " and x.Poziom=@2"), "XTPKOpis", ds, okresO, DbType.Int16, 2, konto, DbType.String, konto.Length, poz, DbType.Int32, 4);
            return ds;
        }

		/// <summary>
		/// Loads the rows of one period and one level with StatusDopisaniaInt &lt;= 0 into the
		/// table named tabela. Only Konto, the parent code, the two names and the comment are
		/// selected.
		/// </summary>
		public static System.Data.DataSet DajWszystkoStatusDopisaniaMniejszyRownyZeroZNazwaTabeli(System.Data.DataSet ds, int okresO, string tabela, int poziom) 
        {
            baza.PolDajDS_DA("select konto, KontoParent, NzKonta, NzPelnaKonta, Komentarz512 from XTPKOpis where StatusDopisaniaInt<=0 and OkresO=@0 and Poziom=@1", tabela, ds, okresO, DbType.Int16, 2, poziom, DbType.Int32, 4);
			// The key is Konto alone, because OkresO is fixed by the WHERE clause. The result has
			// no OkresO column.
			ds.Tables[tabela].PrimaryKey=new DataColumn[]{ds.Tables[tabela].Columns["Konto"]};
			return ds;
		}

        /// <summary>
        /// Convenience overload that writes into the table named XTPKOpis.
        /// </summary>
        public static System.Data.DataSet DajWszystkoOkresO(System.Data.DataSet ds, int okresO)
        {
            return DajWszystkoOkresO(ds, okresO, "XTPKOpis");
        }


        /// <summary>
        /// Loads one period ordered by poziom, so level 0 rows come first and every row follows the
        /// rows of lower levels. As in DajWszystko, KontoParent is not selected.
        /// </summary>
        public static System.Data.DataSet DajWszystkoOkresO(System.Data.DataSet ds, int okresO, string tabela)
        {
            baza.PolDajDS_DA("select okresO, poziom, konto, nzKonta, nzPelnaKonta, sySlow, Analityka syAnal, statusDopisaniaInt, ksiegowalny, tpKonta, rdKonta, stronaSalda, typsalda, jakieSaldo, walutowe, kartotekaRozr, rozrachunkowe, rodzRozrach, blokada, komentarz512, operZaloz, dataCzasZaloz, oper, dataCzas from XTPKOpis where OkresO=@0 order by poziom", tabela, ds, okresO, DbType.Int16, 2);
            ds.Tables[tabela].PrimaryKey = new DataColumn[] { ds.Tables[tabela].Columns["OkresO"], ds.Tables[tabela].Columns["Konto"] };
            return ds;
        }

		/// <summary>
		/// Unlike the other loaders, this uses select *. The table therefore gets KontoParent and
		/// the raw Analityka column under its own name, and DataRow2XTPKOpis handles that by
		/// reading Analityka when the column exists.
		/// </summary>
		public static System.Data.DataSet DajWszystko(System.Data.DataSet ds, int okresO) 
        {
            baza.PolDajDS_DA("select * from XTPKOpis where OkresO=@0 order by poziom", "XTPKOpis", ds, okresO, DbType.Int16, 2);
			ds.Tables["XTPKOpis"].PrimaryKey=new DataColumn[]{ds.Tables["XTPKOpis"].Columns["OkresO"], ds.Tables["XTPKOpis"].Columns["Konto"]};
			return ds;
		}

		/// <summary>
		/// Fetches one row by period and Konto and converts it with DataRow2XTPKOpis. It returns
		/// null when no row matches, and a null konto throws at konto.Length before the query runs.
		/// </summary>
		public static XTPKOpis DajObiekt(int okresO, string konto) 
        {
			DataTable dt = baza.PolDajDT_DA("select okresO, poziom, konto, kontoParent, nzKonta, nzPelnaKonta, sySlow, Analityka syAnal, statusDopisaniaInt, ksiegowalny, tpKonta, rdKonta, stronaSalda, typsalda, jakieSaldo, walutowe, kartotekaRozr, rozrachunkowe, rodzRozrach, blokada, komentarz512, operZaloz, dataCzasZaloz, oper, dataCzas from XTPKOpis where OkresO=@0 AND Konto=@1", okresO, DbType.Int16, 2, konto, DbType.AnsiString, konto.Length);

            // The result stays null unless a row was found. Only the first row is used, and the
            // key makes it the only one.
            XTPKOpis obKlasa = null;
            if (dt.Rows.Count > 0)
                obKlasa = DataRow2XTPKOpis(dt.Rows[0]);

			return obKlasa;
		}

        /// <summary>
        /// Counts the rows of one period, at any level and any status.
        /// </summary>
        public static int IleKontWOkresie(int okresO)
        {
            return baza.PolDajInt("select count(*) from XTpkOpis where OkresO=@0", okresO, DbType.Int16, 2);
        }

		/// <summary>
		/// Returns true when the period holds at least one row with exactly this Konto. Many
		/// callers below check this before creating or reading a row.
		/// </summary>
		public static bool CzyIstnieje(int okresO, string konto)
		{
			int i=0;
			i = baza.PolDajInt("select count(*) from XTPKOpis where OkresO=@0 AND Konto=@1", okresO, DbType.Int16, 2, konto, DbType.AnsiString, konto.Length);
			return i>0;
		}

        /// <summary>
        /// Unpacks the separator, opening and closing characters from ZnakiSpecjalneKonta and calls
        /// the char overload.
        /// </summary>
        public static string DajOstatniSymbol(int okresO, string konto, ZnakiSpecjalneKonta znakiSpecjalne)
        {
            return DajOstatniSymbol(okresO, konto, znakiSpecjalne.ZnakRozdzielajacy, znakiSpecjalne.ZnakOtwierajacy, znakiSpecjalne.ZnakZamykajacy);
        }

        /// <summary>
        /// Finds the highest code, in ascending text order, that starts with konto and lies at most
        /// one level below it. The result is formatted as "Konto - NzKonta", or "" when nothing
        /// matches. Example with '-' as separator and konto "201": Split gives 1 segment, so c = 2.
        /// For rows 201, 201-01, 201-02 and 201-02-05 the segment counts are 1, 2, 2 and 3. The
        /// last row is skipped, and 201-02 is returned.
        /// </summary>
        public static string DajOstatniSymbol(int okresO, string konto, char znakR, char znakSepOtw, char znakSepZam) 
        {
            // The pattern is konto plus %, so its size is konto.Length + 1. The match is a plain
            // text prefix, so a code such as 2010 also qualifies for konto 201. The ascending
            // order is what makes the loop below keep the highest match.
            DataTable dt = baza.PolDajDT_DA("select konto Konto, nzkonta NzKonta from XTPKOpis where OkresO=@0 AND Konto like @1 order by konto asc", okresO, DbType.Int16, 2, konto + "%", DbType.AnsiString, konto.Length+1);
			
			// The input is split with bracket awareness, but the candidate rows below are split
			// with a plain String.Split on znakR. A bracketed segment containing znakR therefore
			// counts as several segments in a candidate.
			string[] split = Split(konto, znakR, znakSepOtw, znakSepZam);
			// Allows one level more than the input has.
			int c = split.Length + 1;

			string znalezione="";
			for(int i=0; i<dt.Rows.Count; i++)
			{
                // Counts the candidate's segments by plain separator count.
                string[] split2 = dt.Rows[i]["Konto"].ToString().Split(znakR);
				int d = split2.Length;
				// A row deeper than one level below konto is skipped. Shallower rows, including
				// konto itself, are accepted.
				if(d>c)
					continue;
				// Each accepted row overwrites the previous one, so the last accepted row in
				// ascending order is returned.
				znalezione = dt.Rows[i]["Konto"].ToString() + " - " + dt.Rows[i]["NzKonta"].ToString();
			}
			
			return znalezione;
		}

        /// <summary>
        /// Unpacks ZnakiSpecjalneKonta and calls the char overload.
        /// </summary>
        public static string[] Split(string konto, ZnakiSpecjalneKonta znakiSpecjalne)
        {
            return Split(konto, znakiSpecjalne.ZnakRozdzielajacy, znakiSpecjalne.ZnakOtwierajacy, znakiSpecjalne.ZnakZamykajacy);
        }

		/// <summary>
		/// Cuts konto into top-level segments at znakRozdzielajacy and ignores separators between
		/// an opening and a closing character. Example with '-', '(' and ')': "201-(01-02)-5" gives
		/// "201", "(01-02)" and "5". Brackets are tracked by one flag, not a counter, so nested
		/// brackets are not supported. The first closing character ends the protected span.
		/// </summary>
		public static string[] Split(string konto, char znakRozdzielajacy, char znakSeparatoraOtw, char znakSeparatoraZam) 
        {
			string[] split=new String[0];
			string[] split2=new String[0];
			int x = 0;

            // The flag is set by the opening character and cleared by the closing one, and both
            // checks run before the separator test at the same index.
            bool separatorEncountered = false;

            for (int i = 0; i < konto.Length; i++)
            {
                // The opening and closing characters themselves stay inside the segment text.
                if (konto[i] == znakSeparatoraOtw)
                    separatorEncountered = true;

                if (konto[i] == znakSeparatoraZam)
                    separatorEncountered = false;

                if (konto[i] == znakRozdzielajacy)
                {
                    // A separator inside brackets is left in the text and does not start a new
                    // segment.
                    if (!separatorEncountered)
                    {
                        split2 = split;
                        split = new String[split.Length + 1];
                        split2.CopyTo(split, 0);
                        // The new segment runs from x, which is one past the previous separator,
                        // up to this separator. Two separators in a row give an empty segment.
                        split[split.Length - 1] = konto.Substring(x, i - x);
                        x = i + 1;
                    }
                }			
			}

			// The text after the last top-level separator is always appended. An empty konto
			// therefore returns one empty segment, and a trailing separator returns an empty last
			// segment. A null konto throws at konto.Length.
			split2 = split;
			split = new String[split.Length + 1];
			split2.CopyTo(split, 0);
			split[split.Length-1] = konto.Substring(x, konto.Length-x);
			return split;
		}

        /// <summary>
        /// Unpacks ZnakiSpecjalneKonta and calls the char overload.
        /// </summary>
        public static string DajKontoNadrzedne(string konto, ZnakiSpecjalneKonta znakiSpecjalne)
        {
            return DajKontoNadrzedne(konto, znakiSpecjalne.ZnakRozdzielajacy, znakiSpecjalne.ZnakOtwierajacy, znakiSpecjalne.ZnakZamykajacy);
        }

		/// <summary>
		/// Returns konto without its last top-level segment, or null when konto has no top-level
		/// separator. Example: "201-(01-02)-5" gives "201-(01-02)", and "201-(01-02)" gives "201".
		/// The scan runs from the end backward, and the loop stops as soon as kontoNadrzedne is
		/// set.
		/// </summary>
		public static string DajKontoNadrzedne(string konto, char znakRozdzielajacy, char znakSeparatoraOtw, char znakSeparatoraZam)
        {
		    string kontoNadrzedne = null;
            int separatorCount = 0;

            // A counter is used here instead of Split's flag, so nested brackets are handled.
            for (int i = konto.Length - 1; i >= 0 && kontoNadrzedne == null; i--)
            {
                char znak = konto[i];

                // Scanning backward, a closing character enters a bracket and an opening character
                // leaves it. The counter returns to 0 only outside every bracket.
                if (znak == znakSeparatoraZam)
                    separatorCount++;

                else if (znak == znakSeparatoraOtw)
                    separatorCount--;

                else if (znak == znakRozdzielajacy)
                {
                    // This is the rightmost separator at depth 0. Everything before it is the
                    // parent code.
                    if (separatorCount == 0)
                    {
                        kontoNadrzedne = konto.Substring(0, i);
                    }
                }
            }

            return kontoNadrzedne;
		}

        /// <summary>
        /// Unpacks ZnakiSpecjalneKonta and calls the char overload.
        /// </summary>
        public static string DajSyntetyke(string konto, ZnakiSpecjalneKonta znakiSpecjalne)
        {
            return DajSyntetyke(konto, znakiSpecjalne.ZnakRozdzielajacy, znakiSpecjalne.ZnakOtwierajacy, znakiSpecjalne.ZnakZamykajacy);
        }

        /// <summary>
        /// Returns the first top-level segment of konto, or the whole konto when it has no
        /// top-level separator. Example: "201-(01-02)-5" gives "201", and "(1-2)" is returned
        /// unchanged because its only separator is inside brackets.
        /// </summary>
        public static string DajSyntetyke(string konto, char znakRozdzielajacy, char znakSeparatoraOtw, char znakSeparatoraZam) 
        {
			// This starts as the whole input, so a code without a separator is its own first
			// segment.
			string syntetyka = konto;
            int separatorCount = 0;

            for (int i = 0; i < konto.Length; i++)
            {
                char znak = konto[i];

                if (znak == znakSeparatoraOtw)
                    separatorCount++;

                else if (znak == znakSeparatoraZam)
                    separatorCount--;

                else if (znak == znakRozdzielajacy)
                {
                    // The first separator at depth 0 ends the scan, and later separators are not
                    // examined.
                    if (separatorCount == 0)
                    {
                        syntetyka = konto.Substring(0, i);
                        break;
                    }
                }
            }

            return syntetyka;
		}

        /// <summary>
        /// Unpacks ZnakiSpecjalneKonta and calls the char overload.
        /// </summary>
        public static short WyliczPoziomKonta(string konto, ZnakiSpecjalneKonta znakiSpecjalne)
        {
            return WyliczPoziomKonta(konto, znakiSpecjalne.ZnakRozdzielajacy, znakiSpecjalne.ZnakOtwierajacy, znakiSpecjalne.ZnakZamykajacy);
        }

        /// <summary>
        /// Counts the separators at bracket depth 0. A code with none is level 0, and
        /// "201-(01-02)-5" is level 2. Without nested brackets this equals Split(...).Length - 1.
        /// Opening characters increase the depth and closing characters decrease it.
        /// </summary>
        public static short WyliczPoziomKonta(string konto, char znakRozdzielajacy, char znakSeparatoraOtw, char znakSeparatoraZam)
        {
            short poziom = 0;
            int separatorCount = 0;

            for (int i = 0; i < konto.Length; i++)
            {
                char znak = konto[i];

                if (znak == znakSeparatoraOtw)
                    separatorCount++;

                else if (znak == znakSeparatoraZam)
                    separatorCount--;

                else if (znak == znakRozdzielajacy)
                {
                    // Separators inside brackets do not add a level.
                    if (separatorCount == 0)
                        poziom++;
                }
            }

            return poziom;
        }

        /// <summary>
        /// Returns true only when exactly one row in the period has this KontoParent. Zero rows or
        /// two or more rows both give false.
        /// </summary>
        public static bool CzyKontoZSySlowMoznaModyfikowac(string kontoParent, int okresO)
        {
            return baza.PolDajInt("select count(*) from XTPKOpis where kontoParent=@0 and OkresO=@1", kontoParent, DbType.String, kontoParent.Length, okresO, DbType.Int32, 4) == 1;
        }

        /// <summary>
        /// Each read runs a query on the database function dbo.PoziomRKonta with this instance's
        /// okresO and konto. Nothing is cached, so repeated reads mean repeated queries.
        /// </summary>
        public int PoziomR
        {
            get
            {
                return baza.PolDajInt("select dbo.PoziomRKonta(@0, @1)", okresO, DbType.Int32, 4, konto, DbType.AnsiString, konto.Length);
            }
        }

		/// <summary>
		/// Inserts this instance as a new row with all 25 columns. An empty sySlow is stored as
		/// DBNull, and its size is set to 1 so the parameter still has a length. The method returns
		/// true unconditionally, and no other outcome is produced here.
		/// </summary>
		public bool Dopisz() 
        {
			// The parameter order matches the column list. The timestamps go as DateTime with size
			// 4, and the char fields go as fixed-length strings of size 1.
			baza.PolBezW("insert into XTPKOpis(OkresO, Poziom, Konto, NzKonta, NzPelnaKonta, KontoParent, SySlow, Analityka, StatusDopisaniaInt, Ksiegowalny, TpKonta, RdKonta, StronaSalda, Typsalda, JakieSaldo, Walutowe, KartotekaRozr, Rozrachunkowe, RodzRozrach, Blokada, Komentarz512, OperZaloz, DataCzasZaloz, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24)", okresO, DbType.Int16, 2, poziom, DbType.Int16, 2, konto, DbType.AnsiString, konto.Length, nzKonta, DbType.AnsiString, nzKonta.Length, nzPelnaKonta, DbType.AnsiString, nzPelnaKonta.Length, kontoParent, DbType.String, kontoParent.Length, sySlow == "" ? System.DBNull.Value : (object)sySlow, DbType.String, sySlow == "" ? 1 : sySlow.Length, syAnal, DbType.AnsiString, syAnal.Length, statusDopisaniaInt, DbType.Int16, 2, ksiegowalny, DbType.Boolean, 1, tpKonta, DbType.AnsiString, tpKonta.Length, rdKonta, DbType.AnsiString, rdKonta.Length, stronaSalda, DbType.AnsiString, stronaSalda.Length, typsalda, DbType.StringFixedLength, 1, jakieSaldo, DbType.StringFixedLength, 1, walutowe, DbType.Boolean, 1, kartotekaRozr, DbType.StringFixedLength, 1, rozrachunkowe, DbType.Boolean, 1, rodzRozrach, DbType.StringFixedLength, 1, blokada, DbType.Boolean, 1, komentarz512, DbType.AnsiString, komentarz512.Length, operZaloz, DbType.AnsiString, operZaloz.Length, dataCzasZaloz, DbType.DateTime, 4, oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime, 4);
			return true;
		}

		public bool Modyfikuj() 
        {
			baza.PolBezW("update XTPKOpis set OkresO=@0, Poziom=@1, Konto=@2, NzKonta=@3, NzPelnaKonta=@4, KontoParent=@5, SySlow=@6, Analityka=@7, StatusDopisaniaInt=@8, Ksiegowalny=@9, TpKonta=@10, RdKonta=@11, StronaSalda=@12, Typsalda=@13, JakieSaldo=@14, Walutowe=@15, KartotekaRozr=@16, Rozrachunkowe=@17, RodzRozrach=@18, Blokada=@19, Komentarz512=@20, OperZaloz=@21, DataCzasZaloz=@22, Oper=@23, DataCzas=@24 where OkresO=@25 and Konto=@26", okresO, DbType.Int16, 2, poziom, DbType.Int16, 2, konto, DbType.AnsiString, konto.Length, nzKonta, DbType.AnsiString, nzKonta.Length, nzPelnaKonta, DbType.AnsiString, nzPelnaKonta.Length, kontoParent, DbType.String, kontoParent.Length, sySlow == "" ? System.DBNull.Value : (object)sySlow, DbType.String, sySlow == "" ? 1 : sySlow.Length, syAnal, DbType.AnsiString, syAnal.Length, statusDopisaniaInt, DbType.Int16, 2, ksiegowalny, DbType.Boolean, 1, tpKonta, DbType.AnsiString, tpKonta.Length, rdKonta, DbType.AnsiString, rdKonta.Length, stronaSalda, DbType.AnsiString, stronaSalda.Length, typsalda, DbType.StringFixedLength, 1, jakieSaldo, DbType.StringFixedLength, 1, walutowe, DbType.Boolean, 1, kartotekaRozr, DbType.StringFixedLength, 1, rozrachunkowe, DbType.Boolean, 1, rodzRozrach, DbType.StringFixedLength, 1, blokada, DbType.Boolean, 1, komentarz512, DbType.AnsiString, komentarz512.Length, operZaloz, DbType.AnsiString, operZaloz.Length, dataCzasZaloz, DbType.DateTime, 4, oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime, 4, okresO, DbType.Int16, 2, konto, DbType.AnsiString, konto.Length);
			return true;
		}

		/// <summary>
		/// First updates the row with the current login in oper and the current time in dataCzas,
		/// then deletes it. Both statements run inside the transaction opened here, when
		/// OtworzTransakcje reports that it opened one.
		/// </summary>
		public bool Usun() 
        {
			// The connection is opened on every call. It is closed here only in the branches where
			// transakcja is true.
			baza.OtworzPolaczenie();
			// The returned flag decides whether this method commits, rolls back and closes. When
			// it is false, neither the transaction nor the connection is closed here.
			bool transakcja = baza.OtworzTransakcje();

			// Reading Login needs SetUprawnienia to have run first.
			oper=upr.Login;
			dataCzas=DateTime.Now;

			try
			{
				// The update runs before the delete so the row holds the deleting operator and
				// time at the moment it is removed.
				Modyfikuj();
				baza.PolBezW("delete from XTPKOpis where OkresO=@0 and Konto=@1 ", okresO, DbType.Int16, 2, konto, DbType.AnsiString, konto.Length);

                // Commit happens only after both statements succeed.
                if (transakcja)
				{
					baza.ZamknijTransakcje(true);
					baza.ZamknijPolaczenie();
				}
			}
			catch(Exception ex)
			{
				// Any exception from the update or the delete rolls back the transaction opened
				// here before being rethrown.
				if (transakcja)
				{
					baza.ZamknijTransakcje(false);
					baza.ZamknijPolaczenie();
				}
				// Rethrowing with throw ex resets the exception's stack trace to this line.
				throw ex;
			}
			
			return true;
		}

		/// <summary>
		/// Returns the Konto of every row in every period, with no OkresO filter, so the same code
		/// can appear once per period.
		/// </summary>
		public ICollection IdList() 
        {
			return baza.PolDajLista("select konto from XTPKOpis");
		}

        /// <summary>
        /// Reads StronaSalda for one row, or returns null when no row matches.
        /// IDataReader.GetString throws if the stored value is NULL.
        /// </summary>
        public static string DajStroneSalda(int okresO, string konto)
        {
            string cmd = "SELECT	StronaSalda " +
                "FROM	XTPKOpis " +
                "WHERE	OkresO = @0 " +
                    "AND	Konto = @1";

            string stronaSalda = null;
            // OkresO is sent as Int32 here, while most other queries in the class send it as
            // Int16. The using block disposes the reader, even when reading throws.
            using (IDataReader reader = baza.PolDajDataReader(cmd, okresO, DbType.Int32, 4, konto, DbType.AnsiString, konto.Length))
            {
                if (reader.Read())
                {
                    // Only the first row is read, and the key makes it the only one.
                    stronaSalda = reader.GetString(0);
                }
            }

            return stronaSalda;
        }

        /// <summary>
        /// Reads Poziom for one row and returns -1 when the row does not exist. Callers can tell a
        /// missing row from level 0 this way.
        /// </summary>
        public static short DajPoziom(int okresO, string konto)
        {
            string cmd = "SELECT	Poziom " +
                "FROM	XTPKOpis " +
                "WHERE	OkresO = @0 " +
                    "AND	Konto = @1";

            // -1 is never a computed level, since WyliczPoziomKonta starts at 0, so it marks the
            // not-found case.
            short poziom = -1;
            using (IDataReader reader = baza.PolDajDataReader(cmd, okresO, DbType.Int32, 4, konto, DbType.AnsiString, konto.Length))
            {
                if (reader.Read())
                {
                    poziom = reader.GetInt16(0);
                }
            }

            return poziom;
        }

        /// <summary>
        /// Reads JakieSaldo as a string and returns null when no row matches.
        /// </summary>
        public static string DajJakieSaldo(int okresO, string konto)
        {
            string cmd = "SELECT	JakieSaldo " +
                "FROM	XTPKOpis " +
                "WHERE	OkresO = @0 " +
                    "AND	Konto = @1";

            string jakieSaldo = null;
            using (IDataReader reader = baza.PolDajDataReader(cmd, okresO, DbType.Int32, 4, konto, DbType.AnsiString, konto.Length))
            {
                if (reader.Read())
                {
                    jakieSaldo = reader.GetString(0);
                }
            }

            return jakieSaldo;
        }

        /// <summary>
        /// Reads RodzRozrach and returns its first character, or null when no row matches.
        /// </summary>
        public static char? DajRodzRozrach(int okresO, string konto)
        {
            string cmd = "SELECT	RodzRozrach " +
                "FROM	XTPKOpis " +
                "WHERE	OkresO = @0 " +
                    "AND	Konto = @1";

            char? rodzRozrach = null;
            using (IDataReader reader = baza.PolDajDataReader(cmd, okresO, DbType.Int32, 4, konto, DbType.AnsiString, konto.Length))
            {
                if (reader.Read())
                {
                    // Only the first character is kept. An empty stored string throws
                    // IndexOutOfRangeException here.
                    rodzRozrach = reader.GetString(0)[0];
                }
            }

            return rodzRozrach;
        }

        /// <summary>
        /// Lists every Konto in one period, in whatever order the database returns them.
        /// </summary>
        public static string[] DajWszystkieKonta(int okresO)
        {
            string cmd = "SELECT    Konto " +
                "FROM    XTPKOpis " +
                "WHERE   OkresO = @0";

            List<string> list = new List<string>();

            using (IDataReader reader = baza.PolDajDataReader(cmd, okresO, DbType.Int16, 2))
            {
                while (reader.Read())
                {
                    list.Add(reader.GetString(0));
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Reads the short form of every row at one level of a period. The column order must stay
        /// as PrzeczytajKontaSkrotZDataReader expects, because it reads by position 0 to 14.
        /// </summary>
        public static XTPKOpisSkrot[] DajWszystkoZPoziomuSkrot(int okresO, int poziom)
        {
            // JestKomentarz is computed in SQL as a bit: 1 when Komentarz512 is neither NULL nor
            // empty, otherwise 0. The comment text itself is not transferred.
            string cmd = "SELECT	Konto, NzKonta, Ksiegowalny, Poziom, StronaSalda, JakieSaldo, SySlow, Analityka, StatusDopisaniaInt, TpKonta, RdKonta, Walutowe, Rozrachunkowe, RodzRozrach, CASE WHEN Komentarz512 IS NOT NULL AND Komentarz512 <> '' THEN CAST(1 AS BIT) ELSE CAST(0 AS BIT) END AS JestKomentarz " +
                "FROM	XTPKOpis " +
                "WHERE	OkresO = @0 " +
                "    AND Poziom = @1";

            XTPKOpisSkrot[] xTPKOpisSkrots;

            using (IDataReader reader = baza.PolDajDataReader(cmd, okresO, DbType.Int16, 2, poziom, DbType.Int16, 2))
            {
                xTPKOpisSkrots = PrzeczytajKontaSkrotZDataReader(reader);
            }

            return xTPKOpisSkrots;
        }

        /// <summary>
        /// Same short form as DajWszystkoZPoziomuSkrot for every level of the period.
        /// </summary>
        public static XTPKOpisSkrot[] DajWszystkoSkrot(int okresO)
        {
            string cmd = "SELECT	Konto, NzKonta, Ksiegowalny, Poziom, StronaSalda, JakieSaldo, SySlow, Analityka, StatusDopisaniaInt, TpKonta, RdKonta, Walutowe, Rozrachunkowe, RodzRozrach, CASE WHEN Komentarz512 IS NOT NULL AND Komentarz512 <> '' THEN CAST(1 AS BIT) ELSE CAST(0 AS BIT) END AS JestKomentarz " +
                "FROM	XTPKOpis " +
                "WHERE	OkresO = @0";

            XTPKOpisSkrot[] xTPKOpisSkrots;

            using (IDataReader reader = baza.PolDajDataReader(cmd, okresO, DbType.Int16, 2))
            {
                xTPKOpisSkrots = PrzeczytajKontaSkrotZDataReader(reader);
            }

            return xTPKOpisSkrots;
        }

        /// <summary>
        /// Short form restricted to rows whose StatusDopisaniaInt is -1 or 0.
        /// </summary>
        public static XTPKOpisSkrot[] DajWszystkoSkrotStatus0iMinus1(int okresO)
        {
            string cmd = "SELECT	Konto, NzKonta, Ksiegowalny, Poziom, StronaSalda, JakieSaldo, SySlow, Analityka, StatusDopisaniaInt, TpKonta, RdKonta, Walutowe, Rozrachunkowe, RodzRozrach, CASE WHEN Komentarz512 IS NOT NULL AND Komentarz512 <> '' THEN CAST(1 AS BIT) ELSE CAST(0 AS BIT) END AS JestKomentarz " +
                "FROM	XTPKOpis " +
                "WHERE	OkresO = @0 " +
                "        AND StatusDopisaniaInt IN (-1, 0)";

            XTPKOpisSkrot[] xTPKOpisSkrots;

            using (IDataReader reader = baza.PolDajDataReader(cmd, okresO, DbType.Int16, 2))
            {
                xTPKOpisSkrots = PrzeczytajKontaSkrotZDataReader(reader);
            }

            return xTPKOpisSkrots;
        }

        /// <summary>
        /// Short form for every row except those with StatusDopisaniaInt equal to -1.
        /// </summary>
        public static XTPKOpisSkrot[] DajWszystkoSkrotStatusNieMinusJeden(int okresO)
        {
            string cmd = "SELECT	Konto, NzKonta, Ksiegowalny, Poziom, StronaSalda, JakieSaldo, SySlow, Analityka, StatusDopisaniaInt, TpKonta, RdKonta, Walutowe, Rozrachunkowe, RodzRozrach, CASE WHEN Komentarz512 IS NOT NULL AND Komentarz512 <> '' THEN CAST(1 AS BIT) ELSE CAST(0 AS BIT) END AS JestKomentarz " +
                "FROM	XTPKOpis " +
                "WHERE	OkresO = @0 " +
                "    AND StatusDopisaniaInt <> -1";

            XTPKOpisSkrot[] xTPKOpisSkrots;

            using (IDataReader reader = baza.PolDajDataReader(cmd, okresO, DbType.Int16, 2))
            {
                xTPKOpisSkrots = PrzeczytajKontaSkrotZDataReader(reader);
            }

            return xTPKOpisSkrots;
        }

        /// <summary>
        /// Turns each reader row into an XTPKOpisSkrot by column position. The four Skrot queries
        /// above share this mapping, so their SELECT lists must keep the same fifteen columns in
        /// the same order.
        /// </summary>
        private static XTPKOpisSkrot[] PrzeczytajKontaSkrotZDataReader(IDataReader reader)
        {
            List<XTPKOpisSkrot> list = new List<XTPKOpisSkrot>();

            while (reader.Read())
            {
                // Only SySlow is checked for DBNull, and NULL becomes null. A NULL in any other
                // column throws from the typed getter, and an empty RodzRozrach throws when index
                // 0 is read.
                list.Add(new XTPKOpisSkrot()
                {
                    Konto = reader.GetString(0),
                    NzKonta = reader.GetString(1),
                    Ksiegowalny = reader.GetBoolean(2),
                    Poziom = reader.GetInt16(3),
                    StronaSalda = reader.GetString(4),
                    JakieSaldo = reader.GetString(5),
                    SySlow = reader.IsDBNull(6) ? null : reader.GetString(6),
                    Analityka = reader.GetString(7),
                    StatusDopisaniaInt = reader.GetInt16(8),
                    TpKonta = reader.GetString(9),
                    RdKonta = reader.GetString(10),
                    Walutowe = reader.GetBoolean(11),
                    Rozrachunkowe = reader.GetBoolean(12),
                    RodzRozrach = reader.GetString(13)[0],
                    JestKomentarz = reader.GetBoolean(14)
                });
            }

            return list.ToArray();
        }
        
        /// <summary>
        /// Fills tabela with the Konto choices for settlement rules in one period. A synthetic
        /// first row labelled domyślne is followed by non-postable settlement rows with RodzRozrach
        /// R and the parent rows of postable ones. UNION drops duplicate rows across the three
        /// parts.
        /// </summary>
        public static System.Data.DataSet DajKontaZarzRozrachParRozlicz(int okresO, System.Data.DataSet ds, string tabela)
        {
            // The synthetic row builds OkresO into the SQL text from okresO.ToString(), while the
            // other two parts bind it as @0 and @1. The same value is passed twice for that
            // reason. The third part lists a parent only when its own Rozrachunkowe is 0 and it
            // has a postable settlement child.
            baza.PolDajDS_DA("select " + okresO.ToString() + " OkresO, 'domyślne' Konto, 'Reguła domyślna dla wszystkich kont' NzPelnaKonta, 'Konto domyślne' NzKonta\r\n" +
                             "union\r\n" +
                             "select tpk1.OkresO, tpk1.Konto, tpk1.NzPelnaKonta, tpk1.NzKonta \r\n" +
                             "	from XTPKOpis tpk1\r\n" +
                             "	where tpk1.Rozrachunkowe=1 and tpk1.RodzRozrach='R' and tpk1.StatusDopisaniaInt>=0 and tpk1.Ksiegowalny=0 and tpk1.OkresO=@0\r\n" +
                             "union select tpkParent.OkresO, tpkParent.Konto, tpkParent.NzPelnaKonta, tpkParent.NzKonta from XTPKOpis tpk2, XTPKOpis tpkParent \r\n" +
                             "	where tpk2.Konto<>tpkParent.KontoParent and tpk2.OkresO=tpkParent.OkresO and tpkParent.Konto=tpk2.KontoParent and tpk2.Rozrachunkowe=1 and tpk2.RodzRozrach='R' and tpk2.StatusDopisaniaInt>=0 and tpk2.Ksiegowalny=1 and tpkParent.Rozrachunkowe=0 and tpk2.OkresO=@1",
                             tabela, ds, okresO, DbType.Int32, 4, okresO, DbType.Int32, 4);
            return ds;
        }

        /// <summary>
        /// Lists the distinct SySlow and NzSlow pairs from XNagObEw that are used by postable
        /// settlement rows whose Konto starts with konto. When domyslnyRowAdd is true, a synthetic
        /// domyślna row is joined in with UNION.
        /// </summary>
        public static System.Data.DataSet DajSySlowZarzRozrachParRozlicz(int okresO, string konto, System.Data.DataSet ds, string tabela, bool domyslnyRowAdd)
        {
            string kontoLike = konto + "%";
            // konto gets a % appended here, so the caller passes a bare prefix. @0 is the period
            // and @1 the pattern, in the order of the arguments that follow.
            baza.PolDajDS_DA((domyslnyRowAdd ? "select 'domyślna' SySlow, 'domyślna' NzSlow union " : "") + "select distinct nag.SySlow, nag.NzSlow\r\n" +
                             "from XNagObEw nag, XTPKOpis tpk\r\n" +
                             "where tpk.Rozrachunkowe=1 and tpk.RodzRozrach='R' and tpk.Ksiegowalny=1 and tpk.Konto like @1 and tpk.SySlow=nag.SySlow and tpk.OkresO=@0",
                             tabela, ds, okresO, DbType.Int32, 4, kontoLike, DbType.String, kontoLike.Length);
            return ds;
        }

        /// <summary>
        /// Same distinct SySlow and NzSlow list as above for the whole period, without a Konto
        /// prefix. The result goes into dt's own table name inside dt's DataSet, so dt must already
        /// belong to a DataSet, and that DataSet is returned.
        /// </summary>
        public static System.Data.DataSet DajSySlowUzgadnianieRozrach(int okresO, System.Data.DataTable dt)
        {
            // The INNER JOIN leaves out rows whose SySlow has no XNagObEw header.
            baza.PolDajDS_DA("\r\n" +
                             "SELECT DISTINCT nag.SySlow, nag.NzSlow\r\n" +
                             "FROM	XTPKOpis tpk\r\n" +
                             "INNER JOIN XNagObEw nag\r\n" +
                             "	ON	tpk.SySlow = nag.SySlow\r\n" +
                             "WHERE	tpk.Rozrachunkowe = 1\r\n" +
                             "	AND	tpk.RodzRozrach = 'R'\r\n" +
                             "	AND	tpk.Ksiegowalny = 1\r\n" +
                             "	AND	tpk.OkresO = @0",
                             dt.TableName, dt.DataSet, okresO, DbType.Int32, 4);
            return dt.DataSet;
        }

        /// <summary>
        /// Lists each distinct Analityka of one SySlow among postable settlement rows, with a
        /// display name. The name's source depends on the Kategoria of the SySlow in XNagObEw.
        /// </summary>
        public static System.Data.DataSet DajAnalitykiUzgadnianieRozrach(int okresO, string sySlow, System.Data.DataTable dt)
        {
            string sql = "select distinct \r\n" +
                "	tpk.SySlow, \r\n" +
                "	tpk.Analityka, \r\n" +
                "	case (ob.Kategoria) \r\n" +
                "		when 'K' then\r\n" +
                "			(select top (1) case LEN(NaSkrKth) when 0 then NaKth1 + ' '+ NaKth2 else NaSkrKth end\r\n" +
                "			from XSlKth where SyKth=tpk.Analityka and SySlow = tpk.SySlow) \r\n" +
                "		when 'O' then\r\n" +
                "			(select top (1) case LEN(NazwaSkr) when 0 then Nazwisko + ' ' + Imie1 else NazwaSkr end\r\n" +
                "			from XKOP where NrEwid=tpk.Analityka and SySlow = tpk.SySlow) \r\n" +
                "		when 'I' then\r\n" +
                "			(select top (1) case LEN(NazwaSkr) when 0 then NzPelna else NazwaSkr end\r\n" +
                "			from XSlAnal where SyAnal=tpk.Analityka and SySlow = tpk.SySlow) \r\n" +
                "		when 'X' then \r\n" +
                "			case tpk.SySlow\r\n" +
                "				when 'XKP' then \r\n" +
                "					(select top (1) case LEN(NazwaSkr) when 0 then Nazwisko + ' ' + Imie1 else NazwaSkr end\r\n" +
                "					from XKOP where NrEwid=tpk.Analityka and SySlow = tpk.SySlow) \r\n" +
                "				when 'XUS' then\r\n" +
                "					(select top (1) case LEN(NazwaSkr) when 0 then NzUS1 + ' ' + NzUS2 else NazwaSkr end\r\n" +
                "					from XSlUS where NrUS=tpk.Analityka) \r\n" +
                "			end\r\n" +
                "		else case LEN(tpk.NzKonta) when 0 then tpk.NzPelnaKonta else tpk.NzKonta end \r\n" +
                "	end as Nazwa\r\n" +
                "from	XTPKOpis as tpk\r\n" +
                "left outer join XNagObEw ob\r\n" +
                "	on	tpk.SySlow = ob.SySlow\r\n" +
                "where \r\n" +
                "		tpk.OkresO = @0\r\n" +
                "	and tpk.SySlow = @1\r\n" +
                "	and tpk.Rozrachunkowe=1\r\n" +
                "	and tpk.RodzRozrach='R' \r\n" +
                "	and tpk.Ksiegowalny=1\r\n" +
                "	and tpk.StatusDopisaniaInt>=0\r\n" +
                "order by tpk.Analityka";
            
            // dt must be attached to a DataSet. The rows are loaded into dt's table by name, and
            // the DataSet is returned.
            baza.PolDajDS_DA(sql, dt.TableName, dt.DataSet, okresO, DbType.Int32, 4, sySlow, DbType.AnsiString, sySlow.Length);
            return dt.DataSet;
        }

        /// <summary>
        /// Builds the Analityka list of DajAnalitykiUzgadnianieRozrach as Kontrahent objects, each
        /// with tax number, short name, full name and address, plus an upper-case copy of each text
        /// for searching.
        /// </summary>
        public static Infra.Standardy.KatalogKth.Kontrahent[] DajAnalitykiUzgadnianieRozrachJakoKontrahent(int okresO, string sySlow)
        {
            string sql = "select distinct \r\n" +
                "	tpk.SySlow, \r\n" +
                "	tpk.Analityka,\r\n" +
                "	COALESCE(case (ob.Kategoria) \r\n" +
                "		when 'K' then\r\n" +
                "			(select top (1) NIPKlucz\r\n" +
                "			from XSlKth where SyKth=tpk.Analityka and SySlow = tpk.SySlow) \r\n" +
                "		when 'O' then\r\n" +
                "			(select top (1) REPLACE(NIP, '-', '') AS NIP\r\n" +
                "			from XKOP where NrEwid=tpk.Analityka and SySlow = tpk.SySlow) \r\n" +
                "		when 'I' then\r\n" +
                "			''\r\n" +
                "		when 'X' then \r\n" +
                "			case tpk.SySlow\r\n" +
                "				when 'XKP' then \r\n" +
                "					(select top (1) REPLACE(NIP, '-', '') AS NIP\r\n" +
                "					 from XKOP where NrEwid=tpk.Analityka and SySlow = tpk.SySlow) \r\n" +
                "				when 'XUS' then\r\n" +
                "					''\r\n" +
                "			end\r\n" +
                "		else ''\r\n" +
                "	end, '') as NIP,\r\n" +
                "	COALESCE(case (ob.Kategoria) \r\n" +
                "		when 'K' then\r\n" +
                "			(select top (1) case LEN(NaSkrKth) when 0 then NaKth1 + ' '+ NaKth2 else NaSkrKth end\r\n" +
                "			from XSlKth where SyKth=tpk.Analityka and SySlow = tpk.SySlow) \r\n" +
                "		when 'O' then\r\n" +
                "			(select top (1) case LEN(NazwaSkr) when 0 then Nazwisko + ' ' + Imie1 else NazwaSkr end\r\n" +
                "			from XKOP where NrEwid=tpk.Analityka and SySlow = tpk.SySlow) \r\n" +
                "		when 'I' then\r\n" +
                "			(select top (1) case LEN(NazwaSkr) when 0 then NzPelna else NazwaSkr end\r\n" +
                "			from XSlAnal where SyAnal=tpk.Analityka and SySlow = tpk.SySlow) \r\n" +
                "		when 'X' then \r\n" +
                "			case tpk.SySlow\r\n" +
                "				when 'XKP' then \r\n" +
                "					(select top (1) case LEN(NazwaSkr) when 0 then Nazwisko + ' ' + Imie1 else NazwaSkr end\r\n" +
                "					from XKOP where NrEwid=tpk.Analityka and SySlow = tpk.SySlow) \r\n" +
                "				when 'XUS' then\r\n" +
                "					(select top (1) case LEN(NazwaSkr) when 0 then NzUS1 + ' ' + NzUS2 else NazwaSkr end\r\n" +
                "					from XSlUS where NrUS=tpk.Analityka) \r\n" +
                "			end\r\n" +
                "		else case LEN(tpk.NzKonta) when 0 then tpk.NzPelnaKonta else tpk.NzKonta end \r\n" +
                "	end, '') as Nazwa,\r\n" +
                "	COALESCE(case (ob.Kategoria) \r\n" +
                "		when 'K' then\r\n" +
                "			(select top (1) LTRIM(RTRIM(NaKth1 + ' ' + NaKth2 + ' ' + NaKth3 + ' ' + NaKth4 + ' ' + NaKth5 + ' ' + NaKth6)) AS NaPelnaKth\r\n" +
                "			from XSlKth where SyKth=tpk.Analityka and SySlow = tpk.SySlow) \r\n" +
                "		when 'O' then\r\n" +
                "			(select top (1) LTRIM(RTRIM(Nazwisko + ' ' + Imie1 + ' ' + Imie2)) AS NaPelnaKth\r\n" +
                "			from XKOP where NrEwid=tpk.Analityka and SySlow = tpk.SySlow) \r\n" +
                "		when 'I' then\r\n" +
                "			(select top (1) case LEN(NzPelna) when 0 then NazwaSkr else NzPelna end\r\n" +
                "			from XSlAnal where SyAnal=tpk.Analityka and SySlow = tpk.SySlow) \r\n" +
                "		when 'X' then \r\n" +
                "			case tpk.SySlow\r\n" +
                "				when 'XKP' then \r\n" +
                "					(select top (1) LTRIM(RTRIM(Nazwisko + ' ' + Imie1 + ' ' + Imie2)) AS NaPelnaKth\r\n" +
                "					from XKOP where NrEwid=tpk.Analityka and SySlow = tpk.SySlow) \r\n" +
                "				when 'XUS' then\r\n" +
                "					(select top (1) LTRIM(RTRIM(NzUS1 + ' ' + NzUS2)) AS NaPelnaKth\r\n" +
                "					from XSlUS where NrUS=tpk.Analityka) \r\n" +
                "			end\r\n" +
                "		else case LEN(tpk.NzKonta) when 0 then tpk.NzPelnaKonta else tpk.NzKonta end \r\n" +
                "	end, '') as NazwaPelna,\r\n" +
                "	COALESCE(case (ob.Kategoria) \r\n" +
                "		when 'K' then\r\n" +
                "			(select top (1) kth.kodPoczt + ' ' + (CASE WHEN kthPoczta.NMiasta IS NOT NULL AND kthPoczta.NMiasta = '' THEN COALESCE(kthMiasto.NMiasta, '') ELSE COALESCE(kthPoczta.NMiasta, '') END) + ', '\r\n" +
                "					+ (CASE WHEN kth.ulica IS NOT NULL AND kth.ulica <> '' AND kthMiasto.NMiasta IS NOT NULL AND kthMiasto.NMiasta <> '' AND kthPoczta.NMiasta IS NOT NULL AND kthPoczta.NMiasta <> '' AND kthMiasto.NMiasta <> kthPoczta.NMiasta THEN kthMiasto.NMiasta + ', ' ELSE '' END)\r\n" +
                "					+ (CASE WHEN kth.ulica IS NOT NULL AND kth.ulica <> '' THEN kth.ulica ELSE (CASE WHEN kthMiasto.NMiasta IS NOT NULL AND kthMiasto.NMiasta <> '' THEN kthMiasto.NMiasta ELSE (CASE WHEN kthPoczta.NMiasta IS NOT NULL AND kthPoczta.NMiasta <> '' THEN kthPoczta.NMiasta ELSE '' END) END) END)\r\n" +
                "					+ ' ' + kth.NrDomu + (CASE WHEN kth.NrLokalu IS NOT NULL AND kth.NrLokalu <> '' THEN '/' + kth.NrLokalu ELSE '' END) \r\n" +
                "					+ (CASE WHEN kth.SyKraj IS NOT NULL AND kth.SyKraj <> '' AND kth.SyKraj <> 'PL' THEN ', ' + (CASE WHEN kthPanstwo.NaPL IS NOT NULL AND kthPanstwo.NaPL <> '' THEN kthPanstwo.NaPL ELSE kth.SyKraj END) ELSE '' END) AS AdresKth\r\n" +
                "			FROM	XSlKth kth\r\n" +
                "			LEFT OUTER JOIN XSlMiast kthMiasto\r\n" +
                "				ON	kth.IdMiejscowosc = kthMiasto.NrMiasta\r\n" +
                "			LEFT OUTER JOIN XSlMiast kthPoczta\r\n" +
                "				ON	kth.IdPocztaMiejsc = kthPoczta.NrMiasta\r\n" +
                "			LEFT OUTER JOIN XPanstwa kthPanstwo\r\n" +
                "				ON	kth.Sykraj = kthPanstwo.SyKraj\r\n" +
                "			where kth.SyKth=tpk.Analityka and kth.SySlow = tpk.SySlow) \r\n" +
                "		when 'O' then\r\n" +
                "			(select top (1) kth.AdStKod + ' ' + (CASE WHEN kthPoczta.NMiasta IS NOT NULL AND kthPoczta.NMiasta = '' THEN COALESCE(kthMiasto.NMiasta, '') ELSE COALESCE(kthPoczta.NMiasta, '') END) + ', '\r\n" +
                "				+ (CASE WHEN kth.AdStUlica IS NOT NULL AND kth.AdStUlica <> '' AND kthMiasto.NMiasta IS NOT NULL AND kthMiasto.NMiasta <> '' AND kthPoczta.NMiasta IS NOT NULL AND kthPoczta.NMiasta <> '' AND kthMiasto.NMiasta <> kthPoczta.NMiasta THEN kthMiasto.NMiasta + ', ' ELSE '' END)\r\n" +
                "				+ (CASE WHEN kth.AdStUlica IS NOT NULL AND kth.AdStUlica <> '' THEN kth.AdStUlica ELSE (CASE WHEN kthMiasto.NMiasta IS NOT NULL AND kthMiasto.NMiasta <> '' THEN kthMiasto.NMiasta ELSE (CASE WHEN kthPoczta.NMiasta IS NOT NULL AND kthPoczta.NMiasta <> NULL THEN kthPoczta.NMiasta ELSE '' END) END) END)\r\n" +
                "				+ ' ' + kth.AdStNrDomu + (CASE WHEN kth.AdStNrMiesz IS NOT NULL AND kth.AdStNrMiesz <> '' THEN '/' + kth.AdStNrMiesz ELSE '' END) \r\n" +
                "				+ (CASE WHEN kth.AdStKraj IS NOT NULL AND kth.AdStKraj <> '' AND kth.AdStKraj <> 'PL' THEN ', ' + (CASE WHEN kthPanstwo.NaPL IS NOT NULL AND kthPanstwo.NaPL <> '' THEN kthPanstwo.NaPL ELSE kth.AdStKraj END) ELSE '' END) AS AdresKth\r\n" +
                "			FROM XKOP kth\r\n" +
                "			LEFT OUTER JOIN XSlMiast kthMiasto\r\n" +
                "				ON	kth.AdStNrMiasta = kthMiasto.NrMiasta\r\n" +
                "			LEFT OUTER JOIN XSlMiast kthPoczta\r\n" +
                "				ON	kth.AdStNrPoczta = kthPoczta.NrMiasta\r\n" +
                "			LEFT OUTER JOIN XPanstwa kthPanstwo\r\n" +
                "				ON	kth.AdStKraj = kthPanstwo.SyKraj\r\n" +
                "			where kth.NrEwid=tpk.Analityka and kth.SySlow = tpk.SySlow) \r\n" +
                "		when 'I' then\r\n" +
                "			''\r\n" +
                "		when 'X' then \r\n" +
                "			case tpk.SySlow\r\n" +
                "				when 'XKP' then \r\n" +
                "					(select top (1) kth.AdStKod + ' ' + (CASE WHEN kthPoczta.NMiasta IS NOT NULL AND kthPoczta.NMiasta = '' THEN COALESCE(kthMiasto.NMiasta, '') ELSE COALESCE(kthPoczta.NMiasta, '') END) + ', '\r\n" +
                "						+ (CASE WHEN kth.AdStUlica IS NOT NULL AND kth.AdStUlica <> '' AND kthMiasto.NMiasta IS NOT NULL AND kthMiasto.NMiasta <> '' AND kthPoczta.NMiasta IS NOT NULL AND kthPoczta.NMiasta <> '' AND kthMiasto.NMiasta <> kthPoczta.NMiasta THEN kthMiasto.NMiasta + ', ' ELSE '' END)\r\n" +
                "						+ (CASE WHEN kth.AdStUlica IS NOT NULL AND kth.AdStUlica <> '' THEN kth.AdStUlica ELSE (CASE WHEN kthMiasto.NMiasta IS NOT NULL AND kthMiasto.NMiasta <> '' THEN kthMiasto.NMiasta ELSE (CASE WHEN kthPoczta.NMiasta IS NOT NULL AND kthPoczta.NMiasta <> NULL THEN kthPoczta.NMiasta ELSE '' END) END) END)\r\n" +
                "						+ ' ' + kth.AdStNrDomu + (CASE WHEN kth.AdStNrMiesz IS NOT NULL AND kth.AdStNrMiesz <> '' THEN '/' + kth.AdStNrMiesz ELSE '' END) \r\n" +
                "						+ (CASE WHEN kth.AdStKraj IS NOT NULL AND kth.AdStKraj <> '' AND kth.AdStKraj <> 'PL' THEN ', ' + (CASE WHEN kthPanstwo.NaPL IS NOT NULL AND kthPanstwo.NaPL <> '' THEN kthPanstwo.NaPL ELSE kth.AdStKraj END) ELSE '' END) AS AdresKth\r\n" +
                "					FROM XKOP kth\r\n" +
                "					LEFT OUTER JOIN XSlMiast kthMiasto\r\n" +
                "						ON	kth.AdStNrMiasta = kthMiasto.NrMiasta\r\n" +
                "					LEFT OUTER JOIN XSlMiast kthPoczta\r\n" +
                "						ON	kth.AdStNrPoczta = kthPoczta.NrMiasta\r\n" +
                "					LEFT OUTER JOIN XPanstwa kthPanstwo\r\n" +
                "						ON	kth.AdStKraj = kthPanstwo.SyKraj\r\n" +
                "					where kth.NrEwid=tpk.Analityka and kth.SySlow = tpk.SySlow)\r\n" +
                "				when 'XUS' then\r\n" +
                "					''\r\n" +
                "			end\r\n" +
                "		else ''\r\n" +
                "	end, '') as Adres,\r\n" +
                "    '' AS AdresyEMail\r\n" +
                "from	XTPKOpis as tpk\r\n" +
                "left outer join XNagObEw ob\r\n" +
                "	on	tpk.SySlow = ob.SySlow\r\n" +
                "where \r\n" +
                "		tpk.OkresO = @0\r\n" +
                "	and tpk.SySlow = @1\r\n" +
                "	and tpk.Rozrachunkowe=1\r\n" +
                "	and tpk.RodzRozrach='R' \r\n" +
                "	and tpk.Ksiegowalny=1\r\n" +
                "	and tpk.StatusDopisaniaInt>=0\r\n" +
                "order by tpk.Analityka";

            // Results are collected in a List and returned as an array, empty when no row
            // qualifies.
            List<Infra.Standardy.KatalogKth.Kontrahent> lista = new List<Infra.Standardy.KatalogKth.Kontrahent>();

            using(IDataReader reader = baza.PolDajDataReader(sql, okresO, DbType.Int32, 4, sySlow, DbType.AnsiString, sySlow.Length))
            {
                while (reader.Read())
                {
                    Infra.Standardy.KatalogKth.Kontrahent kontrHandl = new Infra.Standardy.KatalogKth.Kontrahent();
                    kontrHandl.SySlow = reader.GetString(0);
                    // ToUpper uses the current culture, so the upper-case copies follow the
                    // thread's culture rules.
                    kontrHandl.SySlowUpper = kontrHandl.SySlow.ToUpper();

                    kontrHandl.SyKth = reader.GetString(1);
                    kontrHandl.SyKthUpper = kontrHandl.SyKth.ToUpper();

                    // Dashes are removed again on the client. This covers the K branch, which
                    // returns NIPKlucz as stored.
                    kontrHandl.NIP = reader.GetString(2).Replace("-", "");

                    kontrHandl.NazwaSkr = reader.GetString(3);
                    kontrHandl.NazwaSkrUpper = kontrHandl.NazwaSkr.ToUpper();

                    kontrHandl.NazwaPelna = reader.GetString(4);
                    kontrHandl.NazwaPelnaUpper = kontrHandl.NazwaPelna.ToUpper();

                    kontrHandl.Adres = reader.GetString(5);
                    kontrHandl.AdresUpper = kontrHandl.Adres.ToUpper();
                    // The SQL always supplies '' here, so both e-mail fields end up empty strings.
                    kontrHandl.AdresyEMail = reader.GetString(6);
                    kontrHandl.AdresyEMailUpper = kontrHandl.AdresyEMail.ToUpper();

                    lista.Add(kontrHandl);
                }
            }

            return lista.ToArray();
        }

        /// <summary>
        /// Lists the postable settlement rows for one SySlow and Analityka pair with their
        /// settlement algorithm and method. The output goes into dt's table inside dt's DataSet.
        /// </summary>
        public static System.Data.DataSet DajKontaAnalitykiUzgadnianieRozrach(int okresO, string sySlow, string analityka, System.Data.DataTable dt)
        {
            // Nazwa comes from the parent row reached through KontoParent: its full name, or its
            // short name when the full name is empty. The INNER JOIN drops rows with no parent
            // row. The features row is matched through dbo.NrWyjatkuKonta. When it has no
            // GrupaRoz, AlgRoz and MetRoz come from it directly, otherwise from the group row with
            // the same OkresO and GrupaRoz. Without a features row, both stay NULL.
            string sql = "select \r\n" +
                "	tpk.OkresO,\r\n" +
                "	tpk.konto as Konto, \r\n" +
                "	case LEN(tpk2.NzPelnaKonta) \r\n" +
                "		when 0 then tpk2.NzKonta \r\n" +
                "		else tpk2.NzPelnaKonta \r\n" +
                "	end as Nazwa,\r\n" +
                "	tpk.SySlow,\r\n" +
                "	tpk.Analityka,\r\n" +
                "	case \r\n" +
                "		when (cechy.GrupaRoz is null) then cechy.AlgRoz\r\n" +
                "		else (select top (1) grupy.AlgRoz \r\n" +
                "				from FKRozrachunkiGrupy grupy \r\n" +
                "				where grupy.OkresO=cechy.OkresO \r\n" +
                "					and grupy.GrupaRoz=cechy.GrupaRoz)\r\n" +
                "	end as Algorytm,\r\n" +
                "	case \r\n" +
                "		when (cechy.GrupaRoz is null) then cechy.MetRoz\r\n" +
                "		else (select top (1) grupy.MetRoz \r\n" +
                "				from FKRozrachunkiGrupy grupy \r\n" +
                "				where grupy.OkresO=cechy.OkresO \r\n" +
                "					and grupy.GrupaRoz=cechy.GrupaRoz)\r\n" +
                "	end as Metoda,\r\n" +
                "	cechy.NrWyjatku,\r\n" +
                "	cechy.GrupaRoz\r\n" +
                "from	XTPKOpis tpk\r\n" +
                "inner join XTPKOpis as tpk2 \r\n" +
                "	on tpk.OkresO=tpk2.OkresO \r\n" +
                "	and tpk.KontoParent=tpk2.Konto\r\n" +
                "left outer join FKRozrachunkiCechy cechy \r\n" +
                "	on tpk.OkresO=cechy.OkresO \r\n" +
                "	and cechy.NrWyjatku= dbo.NrWyjatkuKonta(tpk.OkresO, \r\n" +
                "							tpk.Konto) \r\n" +
                "where	tpk.OkresO=@0\r\n" +
                "	and tpk.Rozrachunkowe=1\r\n" +
                "	and tpk.RodzRozrach='R' \r\n" +
                "	and tpk.StatusDopisaniaInt>=0\r\n" +
                "	and tpk.Ksiegowalny=1\r\n" +
                "	and tpk.SySlow=@1\r\n" +
                "	and tpk.Analityka=@2\r\n" +
                "order by tpk.konto";

            // @1 and @2 are sent as AnsiString with their own lengths. A null sySlow or analityka
            // throws at .Length.
            baza.PolDajDS_DA(sql, dt.TableName, dt.DataSet, okresO, DbType.Int32, 4, sySlow, DbType.AnsiString, sySlow.Length, analityka, DbType.AnsiString, analityka.Length);
            return dt.DataSet;
        }

        /// <summary>
        /// Loads one row for printing into the table Dane, with the name column chosen by lang and
        /// nazwaPelna. For PL, NzKonta or NzPelnaKonta is used. For any other language, NzKontaJez
        /// is used from XTPKOpisJez for that language, and it is NULL when there is no translation
        /// row.
        /// </summary>
        public static void DajTPKWydruk(System.Data.DataSet ds, int OkresO, string konto, string lang, bool nazwaPelna)
        {
            string sql = "SELECT\r\n" +
                "\tx.konto,";

            // The three ifs cover every combination, so exactly one Nazwa column is appended. A
            // null lang fails the PL tests, takes the third branch and later throws at
            // lang.Length.
            if (lang == "PL" && !nazwaPelna)
                sql += "x.NzKonta Nazwa, ";
            if (lang == "PL" && nazwaPelna)
                sql += "x.NzPelnaKonta Nazwa, ";
            if (lang != "PL")
                sql += "xj.NzKontaJez Nazwa, ";

            // RdKonta NN is shown as empty, and StronaSalda WM is shown as WN/MA. Other codes pass
            // through unchanged.
            sql += "x.TpKonta Typ,\r\n" +
                "\tCASE x.RdKonta WHEN 'NN' THEN '' ELSE x.RdKonta END Rodz,\r\n" +
                "\tCASE x.StronaSalda WHEN 'WM' THEN 'WN/MA' ELSE x.StronaSalda END Strona,\r\n" +
                "\tx.JakieSaldo Saldo,\r\n" +
                "\tx.Walutowe Waluta,\r\n" +
                "\tx.Rozrachunkowe Rozr,\r\n" +
                "\tx.Komentarz512 Komentarz\r\n" +
                "FROM\r\n" +
                "\tXTPKOpis x LEFT OUTER JOIN XTPKOpisJez xj \r\n" +
                "\t\tON x.Konto=xj.Konto AND x.OkresO=xj.OkresO AND xj.SyJezyka=@0\r\n" +
                "WHERE\r\n" +
                "    x.OkresO=@1\r\n" +
                "    AND \r\n" +
                "    x.Konto=@2";

            // The language is @0, the period @1 and the Konto @2, matching the order used in the
            // SQL text.
            baza.PolDajDS_DA(sql, "Dane", ds, lang, DbType.String, lang.Length, OkresO, DbType.Int32, 4, konto, DbType.String, konto.Length);
        }

        /// <summary>
        /// Refreshes NzKonta and NzPelnaKonta of rows with StatusDopisaniaInt 2 in the current
        /// company period. The new names are copied from the dictionary table that XNagObEw.Tabela
        /// names for each row's SySlow. A non-empty syslow limits the update to that SySlow, and a
        /// non-empty analityka limits it to that SySlow and Analityka.
        /// </summary>
        public static void AktualizujAnalitykiFrmXTpkOpis(string syslow, string analityka)
        {
            // When Tabela names a known table but that table's LEFT JOIN finds no matching row,
            // the CASE yields NULL and ISNULL stores ''. An unknown Tabela keeps the current
            // names. The XSlUS join ignores the row's SySlow and matches only when it equals XUS.
            // The XKOP join converts Analityka to int.
            baza.PolBezW("\r\n" +
                            "update XTPKOpis\r\n" +
                            "set \r\n" +
                            "	NzKonta = \r\n" +
                            "		ISNULL(case XNagObEw.Tabela\r\n" +
                            "			when 'XSLKTH' then\r\n" +
                            "				XSlKth.NaSkrKth\r\n" +
                            "			when 'XSLANAL' then \r\n" +
                            "				XSlAnal.NazwaSkr \r\n" +
                            "			when 'XMPK' then \r\n" +
                            "				XMPK.NaMPKSkr\r\n" +
                            "			when 'XStanKosz' then \r\n" +
                            "				XStanKosz.NaStan\r\n" +
                            "			when 'XSZlec' then \r\n" +
                            "				XSZlec.NaZlec\r\n" +
                            "			when 'XZaklady' then \r\n" +
                            "				XZaklady.NaZak\r\n" +
                            "			when 'XSlowSO' then \r\n" +
                            "				XSlowSO.NazwaSkr\r\n" +
                            "			when 'XSlUS' then \r\n" +
                            "				XSlUS.NazwaSkr\r\n" +
                            "			when 'XKOP' then \r\n" +
                            "				XKOP.NazwaSkr\r\n" +
                            "			else XTPKOpis.NzKonta\r\n" +
                            "		end, ''),\r\n" +
                            "	NzPelnaKonta =\r\n" +
                            "		ISNULL(case XNagObEw.Tabela\r\n" +
                            "			when 'XSLKTH' then \r\n" +
                            "				XSlKth.NaKth1+' '+XSlKth.NaKth2\r\n" +
                            "			when 'XSLANAL' then \r\n" +
                            "				XSlAnal.NzPelna\r\n" +
                            "			when 'XMPK' then \r\n" +
                            "				XMPK.NaMPKPelna\r\n" +
                            "			when 'XStanKosz' then \r\n" +
                            "				XStanKosz.Opis\r\n" +
                            "			when 'XSZlec' then \r\n" +
                            "				XSZlec.Opis\r\n" +
                            "			when 'XZaklady' then \r\n" +
                            "				XZaklady.Opis\r\n" +
                            "			when 'XSlowSO' then \r\n" +
                            "				XSlowSO.Opis\r\n" +
                            "			when 'XSlUS' then \r\n" +
                            "				XSlUS.NzUS1+' '+XSlUS.NzUS2\r\n" +
                            "			when 'XKOP' then \r\n" +
                            "				XKOP.Nazwisko + ' ' +XKOP.Imie1\r\n" +
                            "			else XTPKOpis.NzPelnaKonta\r\n" +
                            "		end, '')\r\n" +
                            "FROM	XTPKOpis\r\n" +
                            "LEFT OUTER JOIN XNagObEw\r\n" +
                            "	ON	XTPKOpis.SySlow = XNagObEw.SySlow\r\n" +
                            "LEFT OUTER JOIN XSlKth\r\n" +
                            "	ON	XTPKOpis.SySlow = XSlKth.SySlow\r\n" +
                            "	AND	XTPKOpis.Analityka = XSlKth.SyKth\r\n" +
                            "LEFT OUTER JOIN XSlAnal\r\n" +
                            "	ON	XTPKOpis.SySlow = XSlAnal.SySlow\r\n" +
                            "	AND	XTPKOpis.Analityka = XSlAnal.SyAnal\r\n" +
                            "	AND	XTPKOpis.OkresO = XSlAnal.OkresO\r\n" +
                            "LEFT OUTER JOIN XMPK\r\n" +
                            "	ON	XTPKOpis.SySlow = XMPK.SySlow\r\n" +
                            "	AND	XTPKOpis.Analityka = XMPK.SyMPK\r\n" +
                            "	AND	XTPKOpis.OkresO = XMPK.OkresO	\r\n" +
                            "LEFT OUTER JOIN XStanKosz\r\n" +
                            "	ON	XTPKOpis.SySlow = XStanKosz.SySlow\r\n" +
                            "	AND	XTPKOpis.Analityka = XStanKosz.SyStan\r\n" +
                            "	AND	XTPKOpis.OkresO = XStanKosz.OkresO\r\n" +
                            "LEFT OUTER JOIN XSZlec\r\n" +
                            "	ON	XTPKOpis.SySlow = XSZlec.SySlow\r\n" +
                            "	AND	XTPKOpis.Analityka = XSZlec.SyZlec\r\n" +
                            "	AND	XTPKOpis.OkresO = XSZlec.OkresO\r\n" +
                            "LEFT OUTER JOIN XZaklady\r\n" +
                            "	ON	XTPKOpis.SySlow = XZaklady.SySlow\r\n" +
                            "	AND	XTPKOpis.Analityka = XZaklady.SyZak\r\n" +
                            "	AND	XTPKOpis.OkresO = XZaklady.OkresO\r\n" +
                            "LEFT OUTER JOIN XSlowSO\r\n" +
                            "	ON	XTPKOpis.SySlow = XSlowSO.SySlow\r\n" +
                            "	AND	XTPKOpis.Analityka = XSlowSO.Kod\r\n" +
                            "	AND	XTPKOpis.OkresO = XSlowSO.OkresO\r\n" +
                            "LEFT OUTER JOIN XSlUS\r\n" +
                            "	ON	XTPKOpis.SySlow = 'XUS'\r\n" +
                            "	AND	XTPKOpis.Analityka = XSlUS.NrUS\r\n" +
                            "LEFT OUTER JOIN XKOP\r\n" +
                            "	ON	XTPKOpis.SySlow = XKOP.SySlow\r\n" +
                            "	AND	convert(int,XTPKOpis.Analityka) = XKOP.NrEwid\r\n" +
                            "where XTPKOpis.OkresO=@0 and XTPKOpis.SySlow is not null " +
                            " and XTPKOpis.StatusDopisaniaInt=2" +
                            (syslow!=null && syslow!="" ? " and XTPKOpis.SySlow =@1" : "") +
                            (analityka!=null && analityka!="" ? " and XTPKOpis.SySlow =@1 and XTPKOpis.Analityka=@2" : ""),
                            CntrlXOkresy.okresFirmy.okresO, DbType.Int32, 4, syslow, DbType.String, syslow == null ? 0 : syslow.Length, analityka, DbType.String, analityka == null ? 0 : analityka.Length);
        }

        /// <summary>
        /// Sets both names on every row of the period with this SySlow and Analityka, whatever its
        /// level or status. Each argument's length is read, so a null argument throws.
        /// </summary>
        public static void AktualizujNazweAnalityki(int okresO, string sySlow, string syAnal, string nowaNzKonta, string nowaNzPelnaKonta)
        {
            baza.PolBezW("update XTPKOpis set NzKonta=@0, NzPelnaKonta=@1 where OkresO=@2 AND SySlow=@3 AND Analityka=@4",
                nowaNzKonta, DbType.String, nowaNzKonta.Length, nowaNzPelnaKonta, DbType.String, nowaNzPelnaKonta.Length, okresO, DbType.Int32, 4, sySlow, DbType.String, sySlow.Length, syAnal, DbType.String, syAnal.Length);
        }

        /// <summary>
        /// Writes this instance's kartotekaRozr to every row of its period that shares its SySlow
        /// and KontoParent. Sibling rows change too, not only this one.
        /// </summary>
        public void UpdateKartotekaRozr()
        {
            baza.PolBezW("update XTPKOpis set KartotekaRozr=@0 WHERE OkresO=@1 AND SySlow=@2 AND KontoParent=@3",
                kartotekaRozr, DbType.String, 1, okresO, DbType.Int32, 4, sySlow, DbType.String, sySlow.Length, kontoParent, DbType.String, kontoParent.Length);
        }

        /// <summary>
        /// Returns true when konto exists in the period, or can be created through KontrolkaKonto,
        /// and no row at level other than 0 names it as KontoParent. A false result covers a code
        /// that fails validation, a code the control changed, and a code that still has children.
        /// </summary>
        public static bool CzyOstatnieKonto(string konto, int okreso)
        {
            bool czyIstnieje = false;
            // The control is used only for a missing code: it validates the code and, if the code
            // is unchanged, saves it.
            if (!CzyIstnieje(okreso, konto))
            {
                // The control receives the period, the shared upr and the code before _IsOk is
                // asked.
                Infra.XInfra.KontrolkaKonto.KontrolkaKonto kontrola = new Infra.XInfra.KontrolkaKonto.KontrolkaKonto(okreso);
                kontrola.Uprawnienia = upr;
                kontrola.Konto = konto;
                if (!kontrola._IsOk())
                {
                    return false;
                }
                else
                {
                    // When _IsOk leaves the code unchanged, the code is saved. A code the control
                    // rewrote counts as a failure and nothing is saved.
                    if (kontrola.Konto == konto)
                        kontrola.ZapiszKonta();
                    else
                        return false;
                }
            }

            // Existence is checked again, because ZapiszKonta's effect is confirmed only by
            // reading the table.
            if (!CzyIstnieje(okreso, konto))
                return false;
            else
            {
                // Any child at a level other than 0 makes the result false. With no such children,
                // the code is a leaf and true is returned.
                czyIstnieje = baza.PolDajInt("select count (*) from XTPKOpis where poziom<>0 and" +
                        " KontoParent=@0 and OkresO=@1", konto, DbType.String, konto.Length, okreso, DbType.Int32, 4) > 0 ? false : true;
                return czyIstnieje;
            }
        }

        /// <summary>
        /// Like CzyOstatnieKonto but without the leaf test. An existing code returns true at once,
        /// and a missing one returns true only after the control accepts it unchanged and saves it.
        /// </summary>
        public static bool CzyPoprawneKonto(string konto, int okreso)
        {
            if (!CzyIstnieje(okreso, konto))
            {
                Infra.XInfra.KontrolkaKonto.KontrolkaKonto kontrola = new Infra.XInfra.KontrolkaKonto.KontrolkaKonto(okreso);
                // Unlike CzyOstatnieKonto, the control is switched out of full-code-only mode
                // here, so a partial code can also pass.
                kontrola.TylkoPelneNumeryKont = false;
                kontrola.Uprawnienia = upr;
                kontrola.Konto = konto;
                if (!kontrola._IsOk())
                {
                    return false;
                }
                else
                {
                    if (kontrola.Konto == konto)
                    {
                        kontrola.ZapiszKonta();
                        return true;
                    }
                    else
                        return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Copies rdKonta, stronaSalda, typsalda, oper and dataCzas from this instance to every row
        /// of the period whose Konto starts with konto, this row included. The match is a plain
        /// text prefix, so for konto 201 a row 2010 is updated too. Returns true unconditionally.
        /// </summary>
        public bool ModyfikujSubkontaSyntetyki()
        {
            // The % is appended here, and the parameter size is taken from the padded string.
            string subKonto = konto + "%";

            baza.PolBezW("update XTPKOpis set RdKonta=@0, StronaSalda=@1, Typsalda=@2, Oper=@3, DataCzas=@4 where OkresO=@5 and Konto like @6", rdKonta, DbType.AnsiString, rdKonta.Length, stronaSalda, DbType.AnsiString, stronaSalda.Length, typsalda, DbType.StringFixedLength, 1, oper, DbType.AnsiString, oper.Length, dataCzas, DbType.DateTime, 4, okresO, DbType.Int16, 2, subKonto, DbType.AnsiString, subKonto.Length);

            return true;
        }

        /// <summary>
        /// Builds an instance from a DataRow of any of this class's queries. Each column is read in
        /// its own try, so a missing column, a DBNull or a value that does not parse leaves that
        /// field at its default. Example: DBNull.ToString() is "", so int.Parse fails and poziom
        /// stays 0. Rows from the aliased queries carry SyAnal, and select * rows carry Analityka,
        /// so both are tried.
        /// </summary>
        public static XTPKOpis DataRow2XTPKOpis(System.Data.DataRow dr)
        {
            try
            {
                XTPKOpis xxtpkO = new XTPKOpis();

                // int.Parse fails for DBNull, because its text is empty, and the field keeps 0.
                try { xxtpkO.okresO = int.Parse(dr["OkresO"].ToString()); }
                catch { };
                try { xxtpkO.poziom = int.Parse(dr["Poziom"].ToString()); }
                catch { };
                try { xxtpkO.konto = dr["Konto"].ToString(); }
                catch { };
                try { xxtpkO.nzKonta = dr["NzKonta"].ToString(); }
                catch { };
                try { xxtpkO.nzPelnaKonta = dr["NzPelnaKonta"].ToString(); }
                catch { };
                try { xxtpkO.kontoParent = dr["KontoParent"].ToString(); }
                catch { };
                try { xxtpkO.sySlow = dr["SySlow"].ToString(); }
                catch { };
                // Covers queries that alias Analityka as syAnal. DataRow lookup ignores case.
                try { xxtpkO.syAnal = dr["SyAnal"].ToString(); }
                catch { };
                // Runs after the SyAnal read, so a raw Analityka column from select * wins when
                // both exist.
                try { if (dr.Table.Columns.Contains("Analityka")) { xxtpkO.syAnal = dr["Analityka"].ToString(); } }
                catch { };
                try { xxtpkO.statusDopisaniaInt = int.Parse(dr["StatusDopisaniaInt"].ToString()); }
                catch { };
                try { xxtpkO.ksiegowalny = bool.Parse(dr["Ksiegowalny"].ToString()); }
                catch { };
                try { xxtpkO.tpKonta = dr["TpKonta"].ToString(); }
                catch { };
                try { xxtpkO.rdKonta = dr["RdKonta"].ToString(); }
                catch { };
                try { xxtpkO.stronaSalda = dr["StronaSalda"].ToString(); }
                catch { };
                // Only the first character of the stored text is kept. An empty or NULL value
                // leaves '\0'.
                try { xxtpkO.typsalda = dr["Typsalda"].ToString()[0]; }
                catch { };
                try { xxtpkO.jakieSaldo = dr["JakieSaldo"].ToString()[0]; }
                catch { };
                try { xxtpkO.walutowe = bool.Parse(dr["Walutowe"].ToString()); }
                catch { };
                try { xxtpkO.kartotekaRozr = dr["KartotekaRozr"].ToString()[0]; }
                catch { };
                try { xxtpkO.rozrachunkowe = bool.Parse(dr["Rozrachunkowe"].ToString()); }
                catch { };
                try { xxtpkO.rodzRozrach = dr["RodzRozrach"].ToString()[0]; }
                catch { };
                try { xxtpkO.blokada = bool.Parse(dr["Blokada"].ToString()); }
                catch { };
                try { xxtpkO.komentarz512 = dr["Komentarz512"].ToString(); }
                catch { };
                try { xxtpkO.operZaloz = dr["OperZaloz"].ToString(); }
                catch { };
                try { xxtpkO.dataCzasZaloz = DateTime.Parse(dr["DataCzasZaloz"].ToString()); }
                catch { };
                try { xxtpkO.oper = dr["Oper"].ToString(); }
                catch { };
                try { xxtpkO.dataCzas = DateTime.Parse(dr["DataCzas"].ToString()); }
                catch { };

                // A row that matches no column still yields an object with every field at its
                // default. null comes only from the outer catch.
                return xxtpkO;
            }
            catch
            {
                return null;
            }
        }

		/// <summary>
		/// Returns the index of the first row whose OkresO and Konto text equal x's, or -1 when x
		/// is null or no row matches. Comparison is ordinal string equality, so the column values
		/// must format exactly as x's fields do.
		/// </summary>
		public static int SzukajPozWDT(XTPKOpis x, System.Data.DataTable dt)
		{
            if (x != null)
            {
                int i = 0;
                // Linear scan. Reaching Rows.Count means no match was found.
                while (i < dt.Rows.Count &&
                        !(dt.Rows[i]["OkresO"].ToString() == x.okresO.ToString() &&
                        dt.Rows[i]["Konto"].ToString() == x.konto.ToString()))
                {
                    i++;
                }
                return (i == dt.Rows.Count) ? -1 : i;
            }
            else
                return -1;
		}
		/// <summary>
		/// Returns the first row whose named column, as text, equals wartKolumny, converted through
		/// DataRow2XTPKOpis. It returns null when no row matches or anything throws, for example an
		/// unknown column name.
		/// </summary>
		public static XTPKOpis SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, System.Data.DataTable dt)
		{
            try
            {
                int i = 0;
                while (i < dt.Rows.Count &&
                        dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                {
                    i++;
                }
                if (i == dt.Rows.Count)
                    return null;
                return XTPKOpis.DataRow2XTPKOpis(dt.Rows[i]);
            }
            catch
            {
                return null;
            }
		}	

        /// <summary>
        /// Looks the key up as a Konto in the current company period and returns null when it does
        /// not exist.
        /// </summary>
        public Infra.Standardy.IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            return XTPKOpis.DajObiekt(CntrlXOkresy.okresFirmy.okresO, klucz);
        }
        public bool I_SprawdzPoprawnosc(string klucz)
        {
            return XTPKOpis.CzyIstnieje(CntrlXOkresy.okresFirmy.okresO, klucz);
        }
        /// <summary>
        /// The name is read straight from DajObiekt's result. For a key with no row, that result is
        /// null and this throws NullReferenceException.
        /// </summary>
        public string I_PobierzOpis(string klucz)
        {
            return XTPKOpis.DajObiekt(CntrlXOkresy.okresFirmy.okresO, klucz).nzKonta;
        }
        /// <summary>
        /// The key of an instance is its Konto alone. The period comes from CntrlXOkresy when a key
        /// is resolved.
        /// </summary>
        public string I_DajKlucz()
        {
            return this.konto;
        }

        /// <summary>
        /// Joins segments 0 through poziom with the separator. Example: for "201", "(01-02)" and
        /// "5" with poziom 1, the result is "201-(01-02)". A poziom of length or more throws
        /// IndexOutOfRangeException, and a negative poziom returns "".
        /// </summary>
        public static string KontoDoPoziomu(string[] konto, int poziom, char c10ZnakR)
        {
            string kontoPoziom = "";

            bool middle = false;
            // middle puts the separator before every segment after the first, so the result has no
            // leading separator.
            for (int i = 0; i <= poziom; i++)
            {
                if (middle)
                {
                    kontoPoziom += c10ZnakR;
                }
                kontoPoziom += konto[i];
                middle = true;
            }
            return kontoPoziom;
        }

        /// <summary>
        /// Unpacks ZnakiSpecjalneKonta and calls the char overload.
        /// </summary>
        public static DataTable NazwaZlozonaKonta(string konto, ZnakiSpecjalneKonta znakiSpecjalne, int okresO)
        {
            return NazwaZlozonaKonta(konto, znakiSpecjalne.ZnakRozdzielajacy, znakiSpecjalne.ZnakOtwierajacy, znakiSpecjalne.ZnakZamykajacy, okresO);
        }

        /// <summary>
        /// Builds a table with one row per level of konto: the label "Poziom = i", the code cut to
        /// that level, and its NzKonta. Example: "201-01" gives level 0 for 201 and level 1 for
        /// 201-01.
        /// </summary>
        public static DataTable NazwaZlozonaKonta(string konto, char znakRozdzielajacy, char znakSeparatoraOtw, char znakSeparatoraZam, int okresO)
        {
            string[] split = Split(konto, znakRozdzielajacy, znakSeparatoraOtw, znakSeparatoraZam);

            DataTable dtKonta = new DataTable("Konta");
            dtKonta.Columns.Add("Poziom");
            dtKonta.Columns.Add("Konto");
            dtKonta.Columns.Add("Nazwa");

            for (int i = 0; i < split.Length; i++)
            {
                string kontoPoziom = KontoDoPoziomu(split, i, znakRozdzielajacy);
                XTPKOpis xInfraTPKOpis = XTPKOpis.DajObiekt(okresO, kontoPoziom);
                // DajObiekt returns null for a prefix with no row, and reading nzKonta then
                // throws. Every prefix level must therefore exist in the period.
                dtKonta.Rows.Add("Poziom = " + i, kontoPoziom, xInfraTPKOpis.nzKonta);
            }

            return dtKonta;
        }

        /// <summary>
        /// Counts the rows under this code by Konto prefix, excluding the code itself. Example:
        /// with 201, 201-01 and 201-02 in the period, konto 201 gives 3 - 1 = 2. Any exception,
        /// including a code with no row, returns 0.
        /// </summary>
        public static int IleKontPodrzednych(string konto, int okresO)
        {
            try
            {
                XTPKOpis xTPKOpis = XTPKOpis.DajObiekt(okresO, konto);

                // A row with a SySlow and status -1 is counted from its parent's prefix instead.
                if (xTPKOpis.sySlow != null && xTPKOpis.sySlow!="" && xTPKOpis.statusDopisaniaInt == -1)
                {
                    string konto2 = xTPKOpis.kontoParent + "%";
                    // Counts everything under the parent's prefix and subtracts 2 instead of 1.
                    return baza.PolDajInt("select count(*) from XTPKOpis where Konto like @0 and OkresO=@1", konto2, DbType.String, konto2.Length, okresO, DbType.Int16, 2) - 2;
                }
                else
                {
                    string konto2 = xTPKOpis.konto + "%";
                    // The row's own code matches its prefix pattern, hence the subtraction of 1.
                    return baza.PolDajInt("select count(*) from XTPKOpis where Konto like @0 and OkresO=@1", konto2, DbType.String, konto2.Length, okresO, DbType.Int16, 2) - 1;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Loads every row of the period whose Konto starts with konto into the table XTPKOpis.
        /// Descending text order lists longer codes under the same stem before their prefixes, for
        /// example 201-02, then 201-01, then 201.
        /// </summary>
        public static System.Data.DataSet DajKontaPodrzedne(string konto, int okresO, System.Data.DataSet ds)
        {
            string konto2 = konto + "%";
            return baza.PolDajDS_DA("select okresO, poziom, konto, nzKonta, nzPelnaKonta, KontoParent, sySlow, Analityka syAnal, statusDopisaniaInt, ksiegowalny, tpKonta, rdKonta, stronaSalda, typsalda, jakieSaldo, walutowe, kartotekaRozr, rozrachunkowe, rodzRozrach, blokada, komentarz512, operZaloz, dataCzasZaloz, oper, dataCzas from XTPKOpis where Konto like @0 and OkresO=@1 ORDER BY Konto DESC",
                "XTPKOpis", ds, konto2, DbType.String, konto2.Length, okresO, DbType.Int16, 2);
        }

        public static System.Data.DataSet DajWszystkoDlaFkObEw(System.Data.DataSet ds)
        {
            return baza.PolDajDS_DA("SELECT     LpPrezentacji, FK.SySlow, XNag.NzSlow, XNag.Opis, RTRIM(dbo.FKObEwObKonta(@0, FK.SySlow)) AS Konta\r\n" +
                                    "                                        FROM        XNagObEw XNag, FkObEw FK\r\n" +
                                    "                                            WHERE\t\tXNag.SySlow=FK.SySlow AND FK.OkresO=@1 AND FK.SySlow IN (SELECT SySlow from XTPKOpis where SySlow=FK.SySlow) ORDER BY FK.SySlow",
                                    "FkObEwKonta", ds, CntrlXOkresy.okresFirmy.okresO, DbType.Int16, 2, CntrlXOkresy.okresFirmy.okresO, DbType.Int16, 2);
        }

        /// <summary>
        /// Same count as IleKontWOkresie for the current company period. Any exception, such as an
        /// unset baza or CntrlXOkresy state, gives 0 instead of propagating.
        /// </summary>
        public static int IleKontWOkresO()
        {
            try
            {
                return baza.PolDajInt("select count(*) from XTPKOpis where OkresO=@0", CntrlXOkresy.okresFirmy.okresO, DbType.Int16, 2);
            }
            catch
            {
                return 0;
            }
        }

		/// <summary>
		/// Stores the database access object used by every query in the class. It must be called
		/// before any other member, and a later call replaces it for all callers.
		/// </summary>
		public static void SetBaza(DostepBd baza1) 
        {
			baza=baza1;
		}
		
		/// <summary>
		/// Stores the permissions object that Usun and the Konto checks read. A later call replaces
		/// it for all callers.
		/// </summary>
		public static void SetUprawnienia(Uprawnienia upr1) 
        {
			upr=upr1;
		}
    }
}
