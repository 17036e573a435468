/*
 * Maps rows of the XSlFormularzePodatkowe table to objects and back. The composite key of
 * symbDeklaracji, rok and numerWzoru locates single rows. All methods use the static baza, and the
 * write methods also use the static upr, so SetBaza and SetUprawnienia must run before any query
 * or write. Readers fill a DataSet or DataTable through baza and turn rows into objects with
 * DataRow2XSlFormularzePodatkowe. Dopisz, Modyfikuj and Usun write the current field values,
 * stamping Oper with upr.Login and DataCzas with the server's GetDate(). Every SQL parameter is
 * passed to baza as a triple of value, DbType and size, with DBNull and size 1 standing for a null
 * value.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra
{
    [Infra.Formy.InitDb]
    [Infra.Formy.InitUpr]
    public class XSlFormularzePodatkowe : IKlasaDziedzinowa
    {
        /// <summary>
        /// Each field matches one table column; the first three together form the key used by every
        /// single-row where clause.
        /// </summary>
        public string symbDeklaracji = null;
        public Nullable<int> rok = null;
        public Nullable<int> numerWzoru = null;
        public Nullable<int> mcOd = null;
        public string opis = null;
        public string programObslugi = null;
        /// <summary>
        /// On write, Oper and DataCzas come from upr.Login and GetDate(), not from these two
        /// fields, which are only filled when reading.
        /// </summary>
        public string oper = null;
        public Nullable<DateTime> dataCzas = null;

        // ************************ Pola statyczne *****************
        #region UstawienieDostępuDoDanych
        static DostepBd baza;
        static Uprawnienia upr;

        static public void SetBaza(DostepBd baza1) { baza = baza1; }

        static public void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }
        #endregion UstawienieDostępuDoDanych


        // *********************** Konstruktory ********************

        public XSlFormularzePodatkowe(string symbDeklaracji, Nullable<int> rok, Nullable<int> numerWzoru, Nullable<int> mcOd, string opis, string programObslugi, string oper, Nullable<DateTime> dataCzas)
	{
		this.symbDeklaracji = symbDeklaracji;
		this.rok = rok;
		this.numerWzoru = numerWzoru;
		this.mcOd = mcOd;
		this.opis = opis;
		this.programObslugi = programObslugi;
		this.oper = oper;
		this.dataCzas = dataCzas;
	}

        public XSlFormularzePodatkowe() {}

        // *********************** Operacje *************************

        /// <summary>
        /// Pobiera cały słownik z bazy
        /// </summary>
        /// <param name="ds">
        /// Dataset do zapamiętania słownika
        /// </param>
        /// <returns>
        /// Wypełniony dataset
        /// </returns>
        public static System.Data.DataSet DajWszystko(System.Data.DataSet ds)
        {
            // The select returns lowercase column names, yet the key is set with capitalized ones;
            // DataColumnCollection lookup falls back to a case-insensitive match, so this
            // resolves. Setting PrimaryKey fails if the loaded rows hold duplicate or null key
            // values.
            baza.PolDajDS_DA("select symbDeklaracji, rok, numerWzoru, mcOd, opis, programObslugi, oper, dataCzas from XSlFormularzePodatkowe", "XSlFormularzePodatkowe", ds);
            ds.Tables["XSlFormularzePodatkowe"].PrimaryKey = new DataColumn[] { 
			ds.Tables["XSlFormularzePodatkowe"].Columns["SymbDeklaracji"],
			ds.Tables["XSlFormularzePodatkowe"].Columns["Rok"],
			ds.Tables["XSlFormularzePodatkowe"].Columns["NumerWzoru"]};
            return ds;
        }

        /// <summary>
        /// Szuka obiektu w bazie po kluczu głównym
        /// </summary>
        /// <param name="symbDeklaracji">
        /// Wartość klucza
        /// </param>
        /// <param name="rok">
        /// Wartość klucza
        /// </param>
        /// <param name="numerWzoru">
        /// Wartość klucza
        /// </param>
        /// <returns>
        /// Obiekt
        /// </returns>
		public static XSlFormularzePodatkowe DajObiekt(string symbDeklaracji, Nullable<int> rok, Nullable<int> numerWzoru)
		{
			// Strings are sized by their length and ints by 2 to match Int16. A null key part
			// compared with = matches no row under standard NULL semantics, so the method then
			// returns null.
			DataTable dr = baza.PolDajDT_DA("select symbDeklaracji, rok, numerWzoru, mcOd, opis, programObslugi, oper, dataCzas from XSlFormularzePodatkowe" + 
				" where SymbDeklaracji=@0 AND Rok=@1 AND NumerWzoru=@2", (object)symbDeklaracji == null ? DBNull.Value : (object)symbDeklaracji, DbType.AnsiString, 
				(object)symbDeklaracji == null ? 1 : symbDeklaracji.Length, rok == null ? DBNull.Value : (object)rok, DbType.Int16, rok == null ? 1 : 2, numerWzoru == null ? DBNull.Value : (object)numerWzoru, DbType.Int16, numerWzoru == null ? 1 : 2);
			XSlFormularzePodatkowe e = null;
			// Only the first returned row is converted; any further matches are ignored.
			if (dr.Rows.Count > 0)
				e = DataRow2XSlFormularzePodatkowe(dr.Rows[0]);
			return e;
		}

        /// <summary>
        /// Sprawdza czy istnieje rekord w bazie
        /// </summary>
        /// <param name="symbDeklaracji">
        /// Wartość klucza
        /// </param>
        /// <param name="rok">
        /// Wartość klucza
        /// </param>
        /// <param name="numerWzoru">
        /// Wartość klucza
        /// </param>
        /// <returns>
        /// Tak/Nie
        /// </returns>
		public static bool CzyIstnieje(string symbDeklaracji, Nullable<int> rok, Nullable<int> numerWzoru)
		{
			int n = 0;
			n = baza.PolDajInt("select count(*) from XSlFormularzePodatkowe" +
				" where SymbDeklaracji=@0 AND Rok=@1 AND NumerWzoru=@2", (object)symbDeklaracji == null ? DBNull.Value : (object)symbDeklaracji, DbType.AnsiString, 
				(object)symbDeklaracji == null ? 1 : symbDeklaracji.Length, rok == null ? DBNull.Value : (object)rok, DbType.Int16, rok == null ? 1 : 2, numerWzoru == null ? DBNull.Value : (object)numerWzoru, DbType.Int16, numerWzoru == null ? 1 : 2);
			return n > 0;
		}

        /// <summary>
        /// Dopisuje pojedynczy rekord do bazy.
        /// </summary>
        /// <returns>
        /// Tak/Nie w zależności czy się udało czy nie
        /// </returns>
        public bool Dopisz()
        {
            // Returns true whenever PolBezW returns without throwing; a database failure reaches
            // the caller as an exception rather than false.
            baza.PolBezW("insert into XSlFormularzePodatkowe(SymbDeklaracji, Rok, NumerWzoru, McOd, Opis, ProgramObslugi, Oper, DataCzas) values" + 
					" (@0, @1, @2, @3, @4, @5, @6, GetDate())", 
					symbDeklaracji == null ? DBNull.Value : (object)symbDeklaracji, DbType.AnsiString, symbDeklaracji == null ? 1 : symbDeklaracji.Length, 
					rok == null ? DBNull.Value : (object)rok, DbType.Int16, rok == null ? 1 : 2, 
					numerWzoru == null ? DBNull.Value : (object)numerWzoru, DbType.Int16, numerWzoru == null ? 1 : 2, 
					mcOd == null ? DBNull.Value : (object)mcOd, DbType.Int16, mcOd == null ? 1 : 2, 
					opis == null ? DBNull.Value : (object)opis, DbType.AnsiString, opis == null ? 1 : opis.Length, 
					programObslugi == null ? DBNull.Value : (object)programObslugi, DbType.AnsiString, programObslugi == null ? 1 : programObslugi.Length, 
					upr.Login, DbType.AnsiString, upr.Login.Length);
            return true;
        }


        /// <summary>
        /// Modyfikuje pojedynczy rekord w bazie.
        /// </summary>
        /// <returns>
        /// Tak/Nie w zależności czy się udało czy nie
        /// </returns>
        public bool Modyfikuj()
        {
            // The key is sent twice, @0 to @2 as new values and @7 to @9 to find the row, both
            // from the current fields, so the row is located by the in-memory key and its key
            // columns are rewritten with the same values.
            baza.PolBezW("update XSlFormularzePodatkowe" + 
					" set SymbDeklaracji=@0, Rok=@1, NumerWzoru=@2, McOd=@3, Opis=@4, ProgramObslugi=@5, Oper=@6, DataCzas=GetDate()" + 
					" where SymbDeklaracji=@7 and Rok=@8 and NumerWzoru=@9", 
					symbDeklaracji == null ? DBNull.Value : (object)symbDeklaracji, DbType.AnsiString, symbDeklaracji == null ? 1 : symbDeklaracji.Length, 
					rok == null ? DBNull.Value : (object)rok, DbType.Int16, rok == null ? 1 : 2, 
					numerWzoru == null ? DBNull.Value : (object)numerWzoru, DbType.Int16, numerWzoru == null ? 1 : 2, 
					mcOd == null ? DBNull.Value : (object)mcOd, DbType.Int16, mcOd == null ? 1 : 2, 
					opis == null ? DBNull.Value : (object)opis, DbType.AnsiString, opis == null ? 1 : opis.Length, 
					programObslugi == null ? DBNull.Value : (object)programObslugi, DbType.AnsiString, programObslugi == null ? 1 : programObslugi.Length, 
					upr.Login, DbType.AnsiString, upr.Login.Length, 
					symbDeklaracji == null ? DBNull.Value : (object)symbDeklaracji, DbType.AnsiString, symbDeklaracji == null ? 1 : symbDeklaracji.Length, 
					rok == null ? DBNull.Value : (object)rok, DbType.Int16, rok == null ? 1 : 2, 
					numerWzoru == null ? DBNull.Value : (object)numerWzoru, DbType.Int16, numerWzoru == null ? 1 : 2);
            return true;
        }


        /// <summary>
        /// Usuwa wiersz tabeli w transakcji.
        /// </summary>
        /// <returns>
        /// Tak/Nie w zależności czy się udało czy nie
        /// </returns>
        public bool Usun()
        {
            // The transaction and connection are closed here only when OtworzTransakcje returns
            // true; otherwise this method leaves them as they are.
            baza.OtworzPolaczenie();
            bool czyTran = baza.OtworzTransakcje();

            // These assignments only change the in-memory object, because Modyfikuj sends
            // upr.Login and GetDate() itself.
            oper = upr.Login;
            dataCzas = DateTime.Now;

            try
            {
                // Because the update and delete share one transaction, a failed delete also rolls
                // back the stamp written by Modyfikuj when czyTran is true.
                Modyfikuj();    // Tylko po to by zapisać log z kasowania
                baza.PolBezW("delete from XSlFormularzePodatkowe" + 
					" where SymbDeklaracji=@0 and Rok=@1 and NumerWzoru=@2", 
					symbDeklaracji == null ? DBNull.Value : (object)symbDeklaracji, DbType.AnsiString, symbDeklaracji == null ? 1 : symbDeklaracji.Length, 
					rok == null ? DBNull.Value : (object)rok, DbType.Int16, rok == null ? 1 : 2, 
					numerWzoru == null ? DBNull.Value : (object)numerWzoru, DbType.Int16, numerWzoru == null ? 1 : 2);
                if (czyTran)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch (Exception ex)
            {
                if (czyTran)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                // Rethrowing after the rollback means the method never returns false; failure is
                // signalled only by the exception.
                throw (ex);
            }
            return true;
        }



        /// <summary>
        /// Zwraca obiekt na podstawie DataRow
        /// </summary>
        /// <param name="dr">
        /// dr zawierający co najmniej pola z wybranego obiektu
        /// </param>
        /// <returns>
        /// Obiekt
        /// </returns>
        public static XSlFormularzePodatkowe DataRow2XSlFormularzePodatkowe(DataRow dr)
        {
            // Each field has its own try/catch, so a missing column or unparsable value leaves
            // just that field null while the rest still fill. For example, a row without McOd
            // makes dr.IsNull throw, mcOd stays null, and the object is still returned.
            XSlFormularzePodatkowe xSlFormularzePodatkowe = new XSlFormularzePodatkowe();
            try
            {
                xSlFormularzePodatkowe.symbDeklaracji = dr.IsNull("SymbDeklaracji") ? null : (string)dr["SymbDeklaracji"].ToString();
            }
            catch { }
            try
            {
                // Going through ToString and int.Parse accepts any numeric column type; a smallint
                // 2024 becomes "2024" and then 2024.
                xSlFormularzePodatkowe.rok = dr.IsNull("Rok") ? null : (Nullable<int>)int.Parse(dr["Rok"].ToString());
            }
            catch { }
            try
            {
                xSlFormularzePodatkowe.numerWzoru = dr.IsNull("NumerWzoru") ? null : (Nullable<int>)int.Parse(dr["NumerWzoru"].ToString());
            }
            catch { }
            try
            {
                xSlFormularzePodatkowe.mcOd = dr.IsNull("McOd") ? null : (Nullable<int>)int.Parse(dr["McOd"].ToString());
            }
            catch { }
            try
            {
                xSlFormularzePodatkowe.opis = dr.IsNull("Opis") ? null : (string)dr["Opis"].ToString();
            }
            catch { }
            try
            {
                xSlFormularzePodatkowe.programObslugi = dr.IsNull("ProgramObslugi") ? null : (string)dr["ProgramObslugi"].ToString();
            }
            catch { }
            try
            {
                xSlFormularzePodatkowe.oper = dr.IsNull("Oper") ? null : (string)dr["Oper"].ToString();
            }
            catch { }
            try
            {
                // The value is formatted and parsed again with the current culture.
                xSlFormularzePodatkowe.dataCzas = dr.IsNull("DataCzas") ?  null : (Nullable<DateTime>)DateTime.Parse(dr["DataCzas"].ToString());
            }
            catch { }
            return xSlFormularzePodatkowe;
        }

        /// <summary>
        /// Zwraca pozycję obiektu w DataTable
        /// </summary>
        /// <param name="dt">
        /// DataTable w którym szukamy
        /// </param>
        /// <returns>
        /// Indeks wiersza lub -1 gdy obiektu nie ma w DataTable
        /// </returns>
        public static int SzukajPozWDT(XSlFormularzePodatkowe x, DataTable dt)
        {
            // A null x gives -1. The linear scan compares the text of the three key columns, and
            // x.symbDeklaracji must be non-null since ToString is called on it. A null rok or
            // numerWzoru gives "", which matches a DBNull cell, whose text is also "".
            if (x != null)
            {
                int i = 0;
                while (i < dt.Rows.Count && (dt.Rows[i]["SymbDeklaracji"].ToString() != x.symbDeklaracji.ToString() || dt.Rows[i]["Rok"].ToString() != x.rok.ToString()
				 || dt.Rows[i]["NumerWzoru"].ToString() != x.numerWzoru.ToString())
				) { i++; }
                // i equals Rows.Count only when the loop passed every row without a match.
                if (i == dt.Rows.Count) return -1;
                else return i;
            }
            else return -1;
        }

        /// <summary>
        /// Zwraca obiekt na podstawie DataTable i wartości ew. dowolnej kolumny.
        /// </summary>
        /// <param name="nazwaKolumny">
        /// nazwa kolumny
        /// </param>
        /// <param name="wartKolumny">
        /// wartość do wyszukiwania
        /// </param>
        /// <returns>
        /// pierwszy obiekt spełniający warunki.
        /// </returns>
        public static XSlFormularzePodatkowe SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            // Any exception, such as an unknown column name, gives null, the same as no match.
            // Matching is on text, so wartKolumny "2024" finds a Rok of 2024.
            try
            {
                int i = 0;
                while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                { i++; }
                if (i == dt.Rows.Count) return null;
                else return DataRow2XSlFormularzePodatkowe(dt.Rows[i]);
            }
            catch { return null; }
        }




        public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { return null; }
        public bool I_SprawdzPoprawnosc(string klucz) { return false; }
        public string I_PobierzOpis(string klucz) { return ""; }
        public string I_DajKlucz() { return ""; }

        /// <summary>
        /// Counts rows for a single year; a null rok compared with = matches nothing under standard
        /// NULL semantics, so the result is false.
        /// </summary>
        public static bool CzyIstniejeRok(Nullable<int> rok)
        {
            int n = 0;
            n = baza.PolDajInt("select count(*) from XSlFormularzePodatkowe" +
				" where Rok=@0",
				 rok == null ? DBNull.Value : (object)rok, DbType.Int16, rok == null ? 1 : 2);
            return n > 0;
        }


        public static System.Data.DataSet DajFormularzePITDlaRoku(System.Data.DataSet ds, int pRrok)
        {
            // Keeps only symbols starting with PIT. The key is ordered Rok, SymbDeklaracji,
            // NumerWzoru here, unlike DajWszystko, so Rows.Find on this table needs its values in
            // that order.
            baza.PolDajDS_DA(@"
            SELECT        SymbDeklaracji, Rok, NumerWzoru, McOd, Opis, ProgramObslugi, Oper, DataCzas
            FROM          XSlFormularzePodatkowe
            WHERE        (rok = @0 AND SymbDeklaracji LIKE 'PIT%')
            "
            , "XSlFormularzePodatkowe", ds, pRrok, DbType.Int16, 4);
            ds.Tables["XSlFormularzePodatkowe"].PrimaryKey = new DataColumn[] {
			ds.Tables["XSlFormularzePodatkowe"].Columns["Rok"],
			ds.Tables["XSlFormularzePodatkowe"].Columns["SymbDeklaracji"],
			ds.Tables["XSlFormularzePodatkowe"].Columns["NumerWzoru"]};
            return ds;
        }


        public static System.Data.DataTable DajFormularzePITDlaRokuMaxNrWzoru(int pRrok)
        {
            // The correlated subquery keeps, for each symbol in the year, the row with the highest
            // NumerWzoru. For example, rows for the same symbol with NumerWzoru 25 and 26 yield
            // only the 26 row. Here '%PIT%' matches PIT anywhere in the symbol, which is wider
            // than the 'PIT%' used by DajFormularzePITDlaRoku.
            string strSQL = @"SELECT        SymbDeklaracji, Rok, NumerWzoru, McOd, Opis, ProgramObslugi, Oper, DataCzas
                                FROM            XSlFormularzePodatkowe AS f1
                                WHERE        (Rok = @0) AND (NumerWzoru IN
                                    (SELECT        MAX(NumerWzoru) AS Expr1
                                        FROM            XSlFormularzePodatkowe AS f2
                                        WHERE        (f1.SymbDeklaracji = SymbDeklaracji)AND (f1.Rok = Rok)))
                                AND SymbDeklaracji LIKE '%PIT%'";
            System.Data.DataTable dt = baza.PolDajDT_DA(strSQL, pRrok, DbType.Int16, 4);
            return dt;
        }

        /// <summary>
        /// Uses the same highest-NumerWzoru selection for one symbol and year; returns null when
        /// nothing matches, otherwise the first row.
        /// </summary>
        public static XSlFormularzePodatkowe DajObiektMaxNrWzoruWRoku(string symbDeklaracji, Nullable<int> rok)
        {
            string strSQL = @"SELECT        SymbDeklaracji, Rok, NumerWzoru, McOd, Opis, ProgramObslugi, Oper, DataCzas
                                FROM            XSlFormularzePodatkowe AS f1
                                WHERE         (SymbDeklaracji = @0) AND (Rok = @1) AND (NumerWzoru IN
                                    (SELECT        MAX(NumerWzoru) AS Expr1
                                        FROM            XSlFormularzePodatkowe AS f2
                                        WHERE        (f1.SymbDeklaracji = SymbDeklaracji) AND (f1.Rok = Rok)))";

            DataTable dr = baza.PolDajDT_DA(strSQL, (object)symbDeklaracji == null ? DBNull.Value : (object)symbDeklaracji, DbType.AnsiString,
                (object)symbDeklaracji == null ? 1 : symbDeklaracji.Length, rok == null ? DBNull.Value : (object)rok, DbType.Int16, rok == null ? 1 : 2);
            XSlFormularzePodatkowe rezultat = null;
            if (dr.Rows.Count > 0)
                rezultat = DataRow2XSlFormularzePodatkowe(dr.Rows[0]);
            return rezultat;
        }

        public static DataSet DajWszystkoZInformacjaCzySaFKPozDefOkresO(int okresO, DataSet ds)
        {
            // Returns every form with an extra column CzyIstniejaPozDef: 1 when
            // FKFormularzePodatkowePozDef holds at least one row with the given OkresO and the
            // same symbol, year and form number, otherwise 0. The other table names the symbol
            // column SymbolDeklaracji.
            string strSQL = @"SELECT	Formul.*, 
CASE WHEN (SELECT COUNT(*) Ile
			FROM	FKFormularzePodatkowePozDef PozDef
			WHERE	PozDef.OkresO = @0
                AND Formul.SymbDeklaracji = PozDef.SymbolDeklaracji
				AND	Formul.Rok = PozDef.Rok
				AND	Formul.NumerWzoru = PozDef.NumerWzoru) > 0 THEN 1 ELSE 0 END CzyIstniejaPozDef
FROM	XSlFormularzePodatkowe Formul";


            // Unlike DajWszystko, no primary key is set on the filled table.
            baza.PolDajDS_DA(strSQL, "XSlFormularzePodatkowe", ds, okresO, DbType.Int32, 4);
            return ds;
        }


    }
}
