/*
 * Reads and writes rows of the KPPodstChorKwart table, each identified by an eight-part key:
 * nrEwid, kodZasilku, typUmowy, podstDodat, rokNal, kwartNal, rokOLP, mcOLP. An instance holds one
 * row in nullable fields. Static lookups turn rows into instances through
 * DataRow2KPPodstChorKwart, and the instance methods write those fields back. Every database call
 * goes through the static baza, and the writes stamp the row with upr.Login, so both must be set
 * through SetBaza and SetUprawnienia before any other member is used. Every SQL parameter is
 * passed as a triple of value, DbType and size; a null value is sent as DBNull.Value with size 1.
 */
using System;
using System.Data;
using System.Linq;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Narzedzia;
using Infra.Standardy;
using Infra.Typy;

namespace Infra.KP.Dziedzinowa
{
    [InitDb, InitUpr]
    public class KPPodstChorKwart : IKlasaDziedzinowa
    {
        
        /// <summary>
        /// Shared by all instances and all static methods; it stays null until SetBaza runs, and
        /// until then every query member fails.
        /// </summary>
        private static DostepBd baza;
        /// <summary>
        /// Its Login is written into Oper by Dopisz and Modyfikuj, and into the oper field by Usun.
        /// </summary>
        private static Uprawnienia upr;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }
        
		/// <summary>
		/// The first eight fields form the row key that the where clauses use; podstawaBrutto and
		/// skladkiZUS are the data. oper and dataCzas are filled on read, but the writes ignore
		/// them and use upr.Login and the server's GetDate().
		/// </summary>
		public int? nrEwid = null;
		public string kodZasilku = null;
		public char? typUmowy = null;
		public char? podstDodat = null;
		public int? rokNal = null;
		public int? kwartNal = null;
		public int? rokOLP = null;
		public int? mcOLP = null;
		public decimal? podstawaBrutto = null;
		public decimal? skladkiZUS = null;
		public string oper = null;
		public DateTime? dataCzas = null;

		public KPPodstChorKwart(int? nrEwid, string kodZasilku, char? typUmowy, char? podstDodat, int? rokNal, int? kwartNal, int? rokOLP, int? mcOLP, decimal? podstawaBrutto, decimal? skladkiZUS, string oper, DateTime? dataCzas)
		{
			this.nrEwid = nrEwid;
			this.kodZasilku = kodZasilku;
			this.typUmowy = typUmowy;
			this.podstDodat = podstDodat;
			this.rokNal = rokNal;
			this.kwartNal = kwartNal;
			this.rokOLP = rokOLP;
			this.mcOLP = mcOLP;
			this.podstawaBrutto = podstawaBrutto;
			this.skladkiZUS = skladkiZUS;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}
		
		public KPPodstChorKwart()
        {}

        /// <summary>
        /// Fills or extends the KPPodstChorKwart table in ds with every row, then sets the eight
        /// key columns as that table's primary key. That lets callers use Rows.Find with the same
        /// key. Setting the key throws if the loaded data holds duplicate key combinations.
        /// </summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select nrEwid, kodZasilku, typUmowy, podstDodat, rokNal, kwartNal, rokOLP, mcOLP, podstawaBrutto, skladkiZUS, oper, dataCzas from KPPodstChorKwart", "KPPodstChorKwart", ds);
            ds.Tables["KPPodstChorKwart"].PrimaryKey = new DataColumn[] {ds.Tables["KPPodstChorKwart"].Columns["NrEwid"], ds.Tables["KPPodstChorKwart"].Columns["KodZasilku"], ds.Tables["KPPodstChorKwart"].Columns["TypUmowy"], ds.Tables["KPPodstChorKwart"].Columns["PodstDodat"], ds.Tables["KPPodstChorKwart"].Columns["RokNal"], ds.Tables["KPPodstChorKwart"].Columns["KwartNal"], ds.Tables["KPPodstChorKwart"].Columns["RokOLP"], ds.Tables["KPPodstChorKwart"].Columns["McOLP"]};
            return ds;
        }
		
		/// <summary>
		/// Returns the row with this exact key as an object, or null when none matches. If several
		/// match, only the first row is used.
		/// </summary>
		public static KPPodstChorKwart DajObiekt(int? nrEwid, string kodZasilku, char? typUmowy, char? podstDodat, int? rokNal, int? kwartNal, int? rokOLP, int? mcOLP)
        {
            // The size in each triple is 4 for Int32, 2 for Int16, 1 for a single char or a null,
            // and the string length for kodZasilku. For example, the code "ABC" is sent with size
            // 3.
            DataTable dt = baza.PolDajDT_DA("select nrEwid, kodZasilku, typUmowy, podstDodat, rokNal, kwartNal, rokOLP, mcOLP, podstawaBrutto, skladkiZUS, oper, dataCzas from KPPodstChorKwart where NrEwid=@0 AND KodZasilku=@1 AND TypUmowy=@2 AND PodstDodat=@3 AND RokNal=@4 AND KwartNal=@5 AND RokOLP=@6 AND McOLP=@7", (nrEwid!=null)?(object)nrEwid:DBNull.Value, DbType.Int32, (nrEwid!=null)?4:1, (object)kodZasilku??DBNull.Value, DbType.AnsiString, (kodZasilku==null)?1:kodZasilku.Length, (typUmowy!=null)?(object)typUmowy:DBNull.Value, DbType.StringFixedLength, (typUmowy!=null)?1:1, (podstDodat!=null)?(object)podstDodat:DBNull.Value, DbType.StringFixedLength, (podstDodat!=null)?1:1, (rokNal!=null)?(object)rokNal:DBNull.Value, DbType.Int16, (rokNal!=null)?2:1, (kwartNal!=null)?(object)kwartNal:DBNull.Value, DbType.Int16, (kwartNal!=null)?2:1, (rokOLP!=null)?(object)rokOLP:DBNull.Value, DbType.Int16, (rokOLP!=null)?2:1, (mcOLP!=null)?(object)mcOLP:DBNull.Value, DbType.Int16, (mcOLP!=null)?2:1);

            KPPodstChorKwart x = null;
            if (dt.Rows.Count > 0)
            {
                x = DataRow2KPPodstChorKwart(dt.Rows[0]);
            }
            return x;
        }
        
        /// <summary>
        /// Runs the same key filter as DajObiekt but only counts the matching rows, so nothing is
        /// converted.
        /// </summary>
        public static bool CzyIstnieje(int? nrEwid, string kodZasilku, char? typUmowy, char? podstDodat, int? rokNal, int? kwartNal, int? rokOLP, int? mcOLP)
        {
            int count = 0;
            count = baza.PolDajInt("select count(*) from KPPodstChorKwart where NrEwid=@0 AND KodZasilku=@1 AND TypUmowy=@2 AND PodstDodat=@3 AND RokNal=@4 AND KwartNal=@5 AND RokOLP=@6 AND McOLP=@7", (nrEwid!=null)?(object)nrEwid:DBNull.Value, DbType.Int32, (nrEwid!=null)?4:1, (object)kodZasilku??DBNull.Value, DbType.AnsiString, (kodZasilku==null)?1:kodZasilku.Length, (typUmowy!=null)?(object)typUmowy:DBNull.Value, DbType.StringFixedLength, (typUmowy!=null)?1:1, (podstDodat!=null)?(object)podstDodat:DBNull.Value, DbType.StringFixedLength, (podstDodat!=null)?1:1, (rokNal!=null)?(object)rokNal:DBNull.Value, DbType.Int16, (rokNal!=null)?2:1, (kwartNal!=null)?(object)kwartNal:DBNull.Value, DbType.Int16, (kwartNal!=null)?2:1, (rokOLP!=null)?(object)rokOLP:DBNull.Value, DbType.Int16, (rokOLP!=null)?2:1, (mcOLP!=null)?(object)mcOLP:DBNull.Value, DbType.Int16, (mcOLP!=null)?2:1);
            return (count > 0);
        }

        /// <summary>
        /// Inserts the current field values as a new row and returns true in every case; the result
        /// of the insert is never checked. Oper comes from upr.Login and DataCzas from GetDate(),
        /// whatever the oper and dataCzas fields hold.
        /// </summary>
        public bool Dopisz()
        {
            // The two decimals are each wrapped in a Paczka together with the pairs 10,2 and 15,2
            // and sent with DbType.Decimal and size 5.
            baza.PolBezW("insert into KPPodstChorKwart(NrEwid, KodZasilku, TypUmowy, PodstDodat, RokNal, KwartNal, RokOLP, McOLP, PodstawaBrutto, SkladkiZUS, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, GetDate())", (nrEwid!=null)?(object)nrEwid:DBNull.Value, DbType.Int32, (nrEwid!=null)?4:1, (object)kodZasilku??DBNull.Value, DbType.AnsiString, (kodZasilku==null)?1:kodZasilku.Length, (typUmowy!=null)?(object)typUmowy:DBNull.Value, DbType.StringFixedLength, (typUmowy!=null)?1:1, (podstDodat!=null)?(object)podstDodat:DBNull.Value, DbType.StringFixedLength, (podstDodat!=null)?1:1, (rokNal!=null)?(object)rokNal:DBNull.Value, DbType.Int16, (rokNal!=null)?2:1, (kwartNal!=null)?(object)kwartNal:DBNull.Value, DbType.Int16, (kwartNal!=null)?2:1, (rokOLP!=null)?(object)rokOLP:DBNull.Value, DbType.Int16, (rokOLP!=null)?2:1, (mcOLP!=null)?(object)mcOLP:DBNull.Value, DbType.Int16, (mcOLP!=null)?2:1, new Paczka((podstawaBrutto!=null)?(object)podstawaBrutto:DBNull.Value, 10, 2), DbType.Decimal, 5, new Paczka((skladkiZUS!=null)?(object)skladkiZUS:DBNull.Value, 15, 2), DbType.Decimal, 5, upr.Login, DbType.AnsiString, upr.Login.Length);
            return true;
        }

        public bool Modyfikuj()
        {
            baza.PolBezW("update KPPodstChorKwart set NrEwid=@0, KodZasilku=@1, TypUmowy=@2, PodstDodat=@3, RokNal=@4, KwartNal=@5, RokOLP=@6, McOLP=@7, PodstawaBrutto=@8, SkladkiZUS=@9, Oper=@10, DataCzas=GetDate() where NrEwid=@11 and KodZasilku=@12 and TypUmowy=@13 and PodstDodat=@14 and RokNal=@15 and KwartNal=@16 and RokOLP=@17 and McOLP=@18", (nrEwid!=null)?(object)nrEwid:DBNull.Value, DbType.Int32, (nrEwid!=null)?4:1, (object)kodZasilku??DBNull.Value, DbType.AnsiString, (kodZasilku==null)?1:kodZasilku.Length, (typUmowy!=null)?(object)typUmowy:DBNull.Value, DbType.StringFixedLength, (typUmowy!=null)?1:1, (podstDodat!=null)?(object)podstDodat:DBNull.Value, DbType.StringFixedLength, (podstDodat!=null)?1:1, (rokNal!=null)?(object)rokNal:DBNull.Value, DbType.Int16, (rokNal!=null)?2:1, (kwartNal!=null)?(object)kwartNal:DBNull.Value, DbType.Int16, (kwartNal!=null)?2:1, (rokOLP!=null)?(object)rokOLP:DBNull.Value, DbType.Int16, (rokOLP!=null)?2:1, (mcOLP!=null)?(object)mcOLP:DBNull.Value, DbType.Int16, (mcOLP!=null)?2:1, new Paczka((podstawaBrutto!=null)?(object)podstawaBrutto:DBNull.Value, 10, 2), DbType.Decimal, 5, new Paczka((skladkiZUS!=null)?(object)skladkiZUS:DBNull.Value, 15, 2), DbType.Decimal, 5, upr.Login, DbType.AnsiString, upr.Login.Length, (nrEwid!=null)?(object)nrEwid:DBNull.Value, DbType.Int32, (nrEwid!=null)?4:1, (object)kodZasilku??DBNull.Value, DbType.AnsiString, (kodZasilku==null)?1:kodZasilku.Length, (typUmowy!=null)?(object)typUmowy:DBNull.Value, DbType.StringFixedLength, (typUmowy!=null)?1:1, (podstDodat!=null)?(object)podstDodat:DBNull.Value, DbType.StringFixedLength, (podstDodat!=null)?1:1, (rokNal!=null)?(object)rokNal:DBNull.Value, DbType.Int16, (rokNal!=null)?2:1, (kwartNal!=null)?(object)kwartNal:DBNull.Value, DbType.Int16, (kwartNal!=null)?2:1, (rokOLP!=null)?(object)rokOLP:DBNull.Value, DbType.Int16, (rokOLP!=null)?2:1, (mcOLP!=null)?(object)mcOLP:DBNull.Value, DbType.Int16, (mcOLP!=null)?2:1);
            return true;
        }

        /// <summary>
        /// First updates the row, which stamps Oper with the current login and DataCzas with server
        /// time, and then deletes it. Both statements run inside one transaction when this call is
        /// the one that opens it.
        /// </summary>
        public bool Usun()
        {
            baza.OtworzPolaczenie();
            // Commit and close happen here only when this returns true; otherwise ending the
            // transaction and the connection is left to whoever opened them.
            bool inTrans = baza.OtworzTransakcje();

            // These two lines update only the in-memory object; the Modyfikuj call below takes its
            // own values from upr.Login and GetDate().
            oper = upr.Login;
            dataCzas = DateTime.Now;

            try
            {
                Modyfikuj();
                baza.PolBezW("delete from KPPodstChorKwart where NrEwid=@0 and KodZasilku=@1 and TypUmowy=@2 and PodstDodat=@3 and RokNal=@4 and KwartNal=@5 and RokOLP=@6 and McOLP=@7 ", (nrEwid!=null)?(object)nrEwid:DBNull.Value, DbType.Int32, (nrEwid!=null)?4:1, (object)kodZasilku??DBNull.Value, DbType.AnsiString, (kodZasilku==null)?1:kodZasilku.Length, (typUmowy!=null)?(object)typUmowy:DBNull.Value, DbType.StringFixedLength, (typUmowy!=null)?1:1, (podstDodat!=null)?(object)podstDodat:DBNull.Value, DbType.StringFixedLength, (podstDodat!=null)?1:1, (rokNal!=null)?(object)rokNal:DBNull.Value, DbType.Int16, (rokNal!=null)?2:1, (kwartNal!=null)?(object)kwartNal:DBNull.Value, DbType.Int16, (kwartNal!=null)?2:1, (rokOLP!=null)?(object)rokOLP:DBNull.Value, DbType.Int16, (rokOLP!=null)?2:1, (mcOLP!=null)?(object)mcOLP:DBNull.Value, DbType.Int16, (mcOLP!=null)?2:1);
                if (inTrans)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch (Exception ex)
            {
                // On failure the transaction is rolled back, but only if this call opened it. The
                // exception is then passed on to the caller.
                if (inTrans)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw ex;
            }

            return true;
        }

        /// <summary>
        /// Converts a row that holds the twelve named columns. Each field is parsed in its own try,
        /// so a missing or unparsable column leaves only that field null while the others are still
        /// filled. The outer catch returns null.
        /// </summary>
        public static KPPodstChorKwart DataRow2KPPodstChorKwart(DataRow dr)
        {
            try
            {
                KPPodstChorKwart x = new KPPodstChorKwart();
                // Values go through ToString and then Parse, so a numeric column stored as Int16
                // or Int32 becomes an int either way.
                try { x.nrEwid = (!dr.IsNull("NrEwid")) ? int.Parse(dr["NrEwid"].ToString()) : (int?)null; } catch { }
                try { x.kodZasilku = dr.IsNull("KodZasilku")?null:dr["KodZasilku"].ToString(); } catch { }
                // Only the first character is kept, so "U" becomes 'U'. An empty string throws
                // inside the try, and the field stays null.
                try { x.typUmowy = (!dr.IsNull("TypUmowy")) ? dr["TypUmowy"].ToString()[0] : (char?)null; } catch { }
                try { x.podstDodat = (!dr.IsNull("PodstDodat")) ? dr["PodstDodat"].ToString()[0] : (char?)null; } catch { }
                try { x.rokNal = (!dr.IsNull("RokNal")) ? int.Parse(dr["RokNal"].ToString()) : (int?)null; } catch { }
                try { x.kwartNal = (!dr.IsNull("KwartNal")) ? int.Parse(dr["KwartNal"].ToString()) : (int?)null; } catch { }
                try { x.rokOLP = (!dr.IsNull("RokOLP")) ? int.Parse(dr["RokOLP"].ToString()) : (int?)null; } catch { }
                try { x.mcOLP = (!dr.IsNull("McOLP")) ? int.Parse(dr["McOLP"].ToString()) : (int?)null; } catch { }
                try { x.podstawaBrutto = (!dr.IsNull("PodstawaBrutto")) ? decimal.Parse(dr["PodstawaBrutto"].ToString()) : (decimal?)null; } catch { }
                try { x.skladkiZUS = (!dr.IsNull("SkladkiZUS")) ? decimal.Parse(dr["SkladkiZUS"].ToString()) : (decimal?)null; } catch { }
                try { x.oper = dr.IsNull("Oper")?null:dr["Oper"].ToString(); } catch { }
                try { x.dataCzas = (!dr.IsNull("DataCzas")) ? DateTime.Parse(dr["DataCzas"].ToString()) : (DateTime?)null; } catch { }
                return x;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the index of the first row in dt whose eight key columns, compared as strings,
        /// equal x's key, or -1 when there is no such row or x is null. A null key field turns into
        /// "" and so matches a DBNull cell. For example, with rows keyed nrEwid 5 and 7, searching
        /// for 7 gives 1.
        /// </summary>
        public static int SzukajPozWDT(KPPodstChorKwart x, DataTable dt)
        {
            if (x != null)
            {
                int i = 0;
                // This for loop has an empty body, so all the work is in the condition: i moves on
                // while any of the eight keys differs, and it stops at the first full match or at
                // the end of the table.
                for (; i < dt.Rows.Count && (dt.Rows[i]["NrEwid"].ToString() != x.nrEwid.ToString() || dt.Rows[i]["KodZasilku"].ToString() != (x.kodZasilku ?? "") || dt.Rows[i]["TypUmowy"].ToString() != x.typUmowy.ToString() || dt.Rows[i]["PodstDodat"].ToString() != x.podstDodat.ToString() || dt.Rows[i]["RokNal"].ToString() != x.rokNal.ToString() || dt.Rows[i]["KwartNal"].ToString() != x.kwartNal.ToString() || dt.Rows[i]["RokOLP"].ToString() != x.rokOLP.ToString() || dt.Rows[i]["McOLP"].ToString() != x.mcOLP.ToString()); i++) ;
                return (i == dt.Rows.Count) ? -1 : i;
            }
            else
                return -1;
        }

        /// <summary>
        /// Finds the first row whose named column, as a string, equals wartKolumny and converts it
        /// to an object. It returns null when no row matches, when the column does not exist or
        /// when dt is null.
        /// </summary>
        public static KPPodstChorKwart SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            try
            {
                int i = 0;
                for (; i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny; i++) ;
                if (i == dt.Rows.Count)
                    return null;
                return DataRow2KPPodstChorKwart(dt.Rows[i]);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Each of the four interface members below ignores klucz and returns a fixed value: null,
        /// false or "".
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
            return "";
        }

        public string I_DajKlucz()
        {
            return "";
        }

        #region Metody niestandardowe

        /// <summary>
        /// Adds up PodstawaBrutto minus SkladkiZUS over every row of the given key and quarter,
        /// across all rokOLP and mcOLP values. For example, rows 3000-400 and 2500-350 give 4750.
        /// SQL SUM skips rows in which either value is NULL and gives NULL when nothing is left, so
        /// the method then returns null. A null kodZasilku throws at .Length.
        /// </summary>
        public static decimal? DajSumeBruttoMinusZus(int nrEwid, string kodZasilku, char typUmowy, char podstDodat, RokKwartal kwartalNal)
        {
            const string sqlQry =
@"SELECT	SUM(PodstawaBrutto - SkladkiZUS)
FROM	KPPodstChorKwart
WHERE	NrEwid = @0
	AND	KodZasilku = @1
	AND	TypUmowy = @2
	AND	PodstDodat = @3
	AND	RokNal = @4
	AND	KwartNal = @5";

            decimal? wynik = null;

            // Unlike the generic methods above, these parameters are non-nullable and are sent
            // directly. The chars use AnsiStringFixedLength with size 1, and the year and quarter
            // of kwartalNal go in as Int16.
            using (var reader = baza.PolDajDataReader(sqlQry,
                nrEwid, DbType.Int32, 4,
                kodZasilku, DbType.AnsiString, kodZasilku.Length,
                typUmowy, DbType.AnsiStringFixedLength, 1,
                podstDodat, DbType.AnsiStringFixedLength, 1,
                kwartalNal.Rok, DbType.Int16, 2,
                kwartalNal.Kwartal, DbType.Int16, 2))
            {
                // The SUM query returns one row; a DBNull there means no row added to the sum, and
                // wynik then stays null.
                if (reader.Read() && !reader.IsDBNull(0))
                {
                    wynik = reader.GetDecimal(0);
                }
            }

            return wynik;
        }

        /// <summary>
        /// Deletes every row of the given key and quarter, whatever its rokOLP and mcOLP, in a
        /// single statement. No transaction is opened here, so the caller supplies one when this
        /// must stay atomic with other writes.
        /// </summary>
        public static void UsunWierszeDlaKwartalu(int nrEwid, string kodZasilku, char typUmowy, char podstDodat, RokKwartal kwartalNal)
		{
		    const string sqlQry =
@"DELETE
FROM	KPPodstChorKwart
WHERE	NrEwid = @0
	AND	KodZasilku = @1
	AND	TypUmowy = @2
	AND	PodstDodat = @3
	AND	RokNal = @4
	AND	KwartNal = @5";
            
            baza.PolBezW(sqlQry,
                nrEwid, DbType.Int32, 4,
                kodZasilku, DbType.AnsiString, kodZasilku.Length,
                typUmowy, DbType.AnsiStringFixedLength, 1,
                podstDodat, DbType.AnsiStringFixedLength, 1,
                kwartalNal.Rok, DbType.Int16, 2,
                kwartalNal.Kwartal, DbType.Int16, 2);
        }

        /// <summary>
        /// Loads all quarters for one employee key into the KPPodstChorKwart table of ds, newest
        /// year and quarter first. Unlike DajWszystko, this sets no primary key on that table.
        /// </summary>
        public static void DajWszystkoDlaPracownikaZasilkuUmowy(int nrEwid, string kodZasilku, char typUmowy, char podstDodat, DataSet ds)
        {
            const string sqlQry =
@"SELECT	NrEwid, KodZasilku, TypUmowy, PodstDodat, RokNal, KwartNal, RokOLP, McOLP, PodstawaBrutto, SkladkiZUS, Oper, DataCzas
FROM	KPPodstChorKwart
WHERE	NrEwid = @0
	AND	KodZasilku = @1
	AND	TypUmowy = @2
	AND	PodstDodat = @3
ORDER BY RokNal DESC, KwartNal DESC";

            baza.PolDajDS_DA(sqlQry, "KPPodstChorKwart", ds,
                nrEwid, DbType.Int32, 4,
                kodZasilku, DbType.AnsiString, kodZasilku.Length,
                typUmowy, DbType.AnsiStringFixedLength, 1,
                podstDodat, DbType.AnsiStringFixedLength, 1);
        }

		#endregion

	}
}
