/*
 * Maps rows of the KPWyplatySkladniki table to and from this class. Modyfikuj writes every field
 * back to the row with the six-column key, and Usun rewrites that row and then deletes it inside a
 * transaction it opens. The two DajWszystko methods load filtered rows into a DataSet table of the
 * same name, with that key as its primary key. DataRow2KPWyplatySkladniki builds an object from
 * one loaded row, field by field. The two SzukajPozWDT methods scan a DataTable row by row, either
 * by key or by the text of one column. All database calls go through the shared baza object, and
 * the operator login comes from upr.
 */
using System;
using System.Data;
namespace Infra.KP.Dziedzinowa  
    {
    	/// <summary>
	    /// Skladniki list Plac, skladniki absencji, skladniki zasilkow. Tabela w bazie danych o nazwie KPWyplatySkladniki.
    	/// </summary>	
    public partial class KPWyplatySkladniki: Infra.Standardy.IKlasaDziedzinowa
       {  
		/// <summary>
		/// Writes the object's current field values to the one row whose OkresO, RejestrLP,
		/// RokObrach, McObrach, NrListy and IdPozycjiLP match its own key fields. It opens no
		/// transaction of its own, so it runs in whatever connection state baza is in at the time
		/// of the call.
		/// </summary>
		public bool Modyfikuj()
		    {          
            // Arguments come in triples of value, DbType and size: @0 to @35 fill the SET list and
            // @36 to @41 repeat the key for the WHERE clause. A null field is sent as DBNull.Value
            // with size 1, for example a null okresO gives (DBNull, Int16, 1), while okresO 3
            // gives (3, Int16, 2). Because the key values in SET and WHERE come from the same
            // fields, the key columns are rewritten with their own values and cannot change here.
            // Oper is taken from upr.Login rather than the oper field, and DataCzas is set by the
            // server's GetDate().
            baza.PolBezW("update KPWyplatySkladniki set OkresO=@0, RejestrLP=@1, RokObrach=@2, McObrach=@3, NrListy=@4, IdPozycjiLP=@5, NrEwid=@6, NrUmowyWyplaty=@7, TypUmowy=@8, NrUmowy=@9, PodstDodat=@10, KodSkPl=@11, OpisPzycji=@12, WartoscLP=@13, NrAbsencji=@14, NrZasilku=@15, OkresAbsOd=@16, OkresAbsDo=@17, RokNalezny=@18, McNalezny=@19, KwartalNalezny=@20, SyWaluty=@21, KursDoWalutyBilansowej=@22, WartoscBilansowa=@23, KursDoWalutyLP=@24, WartoscWalutyLP=@25, SymbDokPlac=@26, NrDokumZrodlo=@27, PochodzenieEtap=@28, KolejnoscObliczania=@29, KolejnoscPotracania=@30, IloscDniPracy=@31, DniRobAbsencji=@32, GodzRobAbsencji=@33, IndeksK=@34, Oper=@35, DataCzas=GetDate() where OkresO=@36 and RejestrLP=@37 and RokObrach=@38 and McObrach=@39 and NrListy=@40 and IdPozycjiLP=@41",  (object)okresO ?? DBNull.Value, System.Data.DbType.Int16, okresO != null ? 2 : 1, (object)rejestrLP ?? DBNull.Value, System.Data.DbType.StringFixedLength, rejestrLP != null ? 1 : 1, (object)rokObrach ?? DBNull.Value, System.Data.DbType.Int16, rokObrach != null ? 2 : 1, (object)mcObrach ?? DBNull.Value, System.Data.DbType.Int16, mcObrach != null ? 2 : 1, (object)nrListy ?? DBNull.Value, System.Data.DbType.Int16, nrListy != null ? 2 : 1, (object)idPozycjiLP ?? DBNull.Value, System.Data.DbType.Int32, idPozycjiLP != null ? 4 : 1, (object)nrEwid ?? DBNull.Value, System.Data.DbType.Int32, nrEwid != null ? 4 : 1, (object)nrUmowyWyplaty ?? DBNull.Value, System.Data.DbType.AnsiString, nrUmowyWyplaty != null ? nrUmowyWyplaty.Length : 1, (object)typUmowy ?? DBNull.Value, System.Data.DbType.StringFixedLength, typUmowy != null ? 1 : 1, (object)nrUmowy ?? DBNull.Value, System.Data.DbType.AnsiString, nrUmowy != null ? nrUmowy.Length : 1, (object)podstDodat ?? DBNull.Value, System.Data.DbType.StringFixedLength, podstDodat != null ? 1 : 1, (object)kodSkPl ?? DBNull.Value, System.Data.DbType.AnsiString, kodSkPl != null ? kodSkPl.Length : 1, (object)opisPzycji ?? DBNull.Value, System.Data.DbType.AnsiString, opisPzycji != null ? opisPzycji.Length : 1, new Infra.Bazy.Paczka((object)wartoscLP ?? DBNull.Value, 16, 4), System.Data.DbType.Decimal, 5, (object)nrAbsencji ?? DBNull.Value, System.Data.DbType.Int32, nrAbsencji != null ? 4 : 1, (object)nrZasilku ?? DBNull.Value, System.Data.DbType.Int32, nrZasilku != null ? 4 : 1, (object)okresAbsOd ?? DBNull.Value, System.Data.DbType.DateTime, okresAbsOd != null ? 4 : 1, (object)okresAbsDo ?? DBNull.Value, System.Data.DbType.DateTime, okresAbsDo != null ? 4 : 1, (object)rokNalezny ?? DBNull.Value, System.Data.DbType.Int16, rokNalezny != null ? 2 : 1, (object)mcNalezny ?? DBNull.Value, System.Data.DbType.Int16, mcNalezny != null ? 2 : 1, (object)kwartalNalezny ?? DBNull.Value, System.Data.DbType.Int16, kwartalNalezny != null ? 2 : 1, (object)syWaluty ?? DBNull.Value, System.Data.DbType.AnsiString, syWaluty != null ? syWaluty.Length : 1, new Infra.Bazy.Paczka((object)kursDoWalutyBilansowej ?? DBNull.Value, 10, 5), System.Data.DbType.Decimal, 5, new Infra.Bazy.Paczka((object)wartoscBilansowa ?? DBNull.Value, 16, 2), System.Data.DbType.Decimal, 5, new Infra.Bazy.Paczka((object)kursDoWalutyLP ?? DBNull.Value, 10, 5), System.Data.DbType.Decimal, 5, new Infra.Bazy.Paczka((object)wartoscWalutyLP ?? DBNull.Value, 16, 2), System.Data.DbType.Decimal, 5, (object)symbDokPlac ?? DBNull.Value, System.Data.DbType.AnsiString, symbDokPlac != null ? symbDokPlac.Length : 1, (object)nrDokumZrodlo ?? DBNull.Value, System.Data.DbType.AnsiString, nrDokumZrodlo != null ? nrDokumZrodlo.Length : 1, (object)pochodzenieEtap ?? DBNull.Value, System.Data.DbType.AnsiString, pochodzenieEtap != null ? pochodzenieEtap.Length : 1, (object)kolejnoscObliczania ?? DBNull.Value, System.Data.DbType.Int16, kolejnoscObliczania != null ? 2 : 1, (object)kolejnoscPotracania ?? DBNull.Value, System.Data.DbType.Int16, kolejnoscPotracania != null ? 2 : 1, (object)iloscDniPracy ?? DBNull.Value, System.Data.DbType.Int16, iloscDniPracy != null ? 2 : 1, new Infra.Bazy.Paczka((object)dniRobAbsencji ?? DBNull.Value, 7, 4), System.Data.DbType.Decimal, 5, new Infra.Bazy.Paczka((object)godzRobAbsencji ?? DBNull.Value, 8, 4), System.Data.DbType.Decimal, 5, (object)indeksK ?? DBNull.Value, System.Data.DbType.Int32, indeksK != null ? 4 : 1, upr.Login, System.Data.DbType.AnsiString, upr.Login.Length, (object)okresO ?? DBNull.Value, System.Data.DbType.Int16, okresO != null ? 2 : 1, (object)rejestrLP ?? DBNull.Value, System.Data.DbType.StringFixedLength, rejestrLP != null ? 1 : 1, (object)rokObrach ?? DBNull.Value, System.Data.DbType.Int16, rokObrach != null ? 2 : 1, (object)mcObrach ?? DBNull.Value, System.Data.DbType.Int16, mcObrach != null ? 2 : 1, (object)nrListy ?? DBNull.Value, System.Data.DbType.Int16, nrListy != null ? 2 : 1, (object)idPozycjiLP ?? DBNull.Value, System.Data.DbType.Int32, idPozycjiLP != null ? 4 : 1);
            // The result is true whenever PolBezW returns without throwing, whether or not any row
            // matched the key.
            return true;
		    }
		
		/// <summary>
		/// Stamps the row through Modyfikuj and then deletes it by the same six-column key. Both
		/// statements run in the transaction opened here when OtworzTransakcje returns true.
		/// </summary>
		public bool Usun()
		    {
	        bool t;
            baza.OtworzPolaczenie();
            // t records whether this call opened the transaction. Only in that case does the
            // method commit or roll back and close the connection. Otherwise it leaves both as
            // they are for the code that opened them.
            t = baza.OtworzTransakcje();
            oper = upr.Login;
            // Sets the object's own oper and dataCzas. Modyfikuj writes upr.Login and the server
            // time instead, so these values change only the in-memory object.
            dataCzas = DateTime.Now;
            try
                {
                // Runs the full UPDATE first, so the row carries the current login and time just
                // before the DELETE. If the UPDATE throws, the DELETE is never reached.
                this.Modyfikuj();
                baza.PolBezW("delete from KPWyplatySkladniki where OkresO=@0 and RejestrLP=@1 and RokObrach=@2 and McObrach=@3 and NrListy=@4 and IdPozycjiLP=@5 ", (object)okresO ?? DBNull.Value, System.Data.DbType.Int16, okresO != null ? 2 : 1, (object)rejestrLP ?? DBNull.Value, System.Data.DbType.StringFixedLength, rejestrLP != null ? 1 : 1, (object)rokObrach ?? DBNull.Value, System.Data.DbType.Int16, rokObrach != null ? 2 : 1, (object)mcObrach ?? DBNull.Value, System.Data.DbType.Int16, mcObrach != null ? 2 : 1, (object)nrListy ?? DBNull.Value, System.Data.DbType.Int16, nrListy != null ? 2 : 1, (object)idPozycjiLP ?? DBNull.Value, System.Data.DbType.Int32, idPozycjiLP != null ? 4 : 1);
                if (t)
                   {
                     baza.ZamknijTransakcje(true);
                     baza.ZamknijPolaczenie();
                   }
                }
             catch (Exception w)
                {
                 // On any failure, a transaction opened by this call is rolled back and the
                 // connection closed before the exception is rethrown.
                 if (t)
                    {
                     baza.ZamknijTransakcje(false);
                     baza.ZamknijPolaczenie();
                    }
                 throw w;
                }
             return true;
		    }
		
		/// <summary>
		/// Copies one DataRow into a new object. Each column is read in its own try block. A
		/// missing column or a value that fails to parse leaves only that field at its default
		/// (null) and does not stop the others.
		/// </summary>
		public static KPWyplatySkladniki DataRow2KPWyplatySkladniki(DataRow dr)
		   {
		    try 
			   { 
			   KPWyplatySkladniki v=new KPWyplatySkladniki();
				try
				   {
				   // Integers go through text. A column value of 7 becomes "7" and then 7. A
				   // column holding non-integer text throws inside this block and leaves okresO
				   // null.
				   v.okresO=dr.IsNull("OkresO")?(int?)null:int.Parse(dr["OkresO"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   // Only the first character of the text is kept, so "A " gives 'A'. An empty
				   // string throws on [0], and the catch leaves the field null.
				   v.rejestrLP=dr.IsNull("RejestrLP")?(char?)null:dr["RejestrLP"].ToString()[0];
				   }
				catch
				   {
				   }
				try
				   {
				   v.rokObrach=dr.IsNull("RokObrach")?(int?)null:int.Parse(dr["RokObrach"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.mcObrach=dr.IsNull("McObrach")?(int?)null:int.Parse(dr["McObrach"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.nrListy=dr.IsNull("NrListy")?(int?)null:int.Parse(dr["NrListy"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.idPozycjiLP=dr.IsNull("IdPozycjiLP")?(int?)null:int.Parse(dr["IdPozycjiLP"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.nrEwid=dr.IsNull("NrEwid")?(int?)null:int.Parse(dr["NrEwid"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.nrUmowyWyplaty=dr.IsNull("NrUmowyWyplaty")?null:dr["NrUmowyWyplaty"].ToString();
				   }
				catch
				   {
				   }
				try
				   {
				   v.typUmowy=dr.IsNull("TypUmowy")?(char?)null:dr["TypUmowy"].ToString()[0];
				   }
				catch
				   {
				   }
				try
				   {
				   v.nrUmowy=dr.IsNull("NrUmowy")?null:dr["NrUmowy"].ToString();
				   }
				catch
				   {
				   }
				try
				   {
				   v.podstDodat=dr.IsNull("PodstDodat")?(char?)null:dr["PodstDodat"].ToString()[0];
				   }
				catch
				   {
				   }
				try
				   {
				   v.kodSkPl=dr.IsNull("KodSkPl")?null:dr["KodSkPl"].ToString();
				   }
				catch
				   {
				   }
				try
				   {
				   v.opisPzycji=dr.IsNull("OpisPzycji")?null:dr["OpisPzycji"].ToString();
				   }
				catch
				   {
				   }
				try
				   {
				   // Decimals also round-trip through ToString and decimal.Parse. Both use the
				   // current culture, so the decimal separator matches on both sides.
				   v.wartoscLP=dr.IsNull("WartoscLP")?(decimal?)null:decimal.Parse(dr["WartoscLP"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.nrAbsencji=dr.IsNull("NrAbsencji")?(int?)null:int.Parse(dr["NrAbsencji"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.nrZasilku=dr.IsNull("NrZasilku")?(int?)null:int.Parse(dr["NrZasilku"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.okresAbsOd=dr.IsNull("OkresAbsOd")?(DateTime?)null:DateTime.Parse(dr["OkresAbsOd"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.okresAbsDo=dr.IsNull("OkresAbsDo")?(DateTime?)null:DateTime.Parse(dr["OkresAbsDo"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.rokNalezny=dr.IsNull("RokNalezny")?(int?)null:int.Parse(dr["RokNalezny"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.mcNalezny=dr.IsNull("McNalezny")?(int?)null:int.Parse(dr["McNalezny"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.kwartalNalezny=dr.IsNull("KwartalNalezny")?(int?)null:int.Parse(dr["KwartalNalezny"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.syWaluty=dr.IsNull("SyWaluty")?null:dr["SyWaluty"].ToString();
				   }
				catch
				   {
				   }
				try
				   {
				   v.kursDoWalutyBilansowej=dr.IsNull("KursDoWalutyBilansowej")?(decimal?)null:decimal.Parse(dr["KursDoWalutyBilansowej"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.wartoscBilansowa=dr.IsNull("WartoscBilansowa")?(decimal?)null:decimal.Parse(dr["WartoscBilansowa"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.kursDoWalutyLP=dr.IsNull("KursDoWalutyLP")?(decimal?)null:decimal.Parse(dr["KursDoWalutyLP"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.wartoscWalutyLP=dr.IsNull("WartoscWalutyLP")?(decimal?)null:decimal.Parse(dr["WartoscWalutyLP"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.symbDokPlac=dr.IsNull("SymbDokPlac")?null:dr["SymbDokPlac"].ToString();
				   }
				catch
				   {
				   }
				try
				   {
				   v.nrDokumZrodlo=dr.IsNull("NrDokumZrodlo")?null:dr["NrDokumZrodlo"].ToString();
				   }
				catch
				   {
				   }
				try
				   {
				   v.pochodzenieEtap=dr.IsNull("PochodzenieEtap")?null:dr["PochodzenieEtap"].ToString();
				   }
				catch
				   {
				   }
				try
				   {
				   v.kolejnoscObliczania=dr.IsNull("KolejnoscObliczania")?(int?)null:int.Parse(dr["KolejnoscObliczania"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.kolejnoscPotracania=dr.IsNull("KolejnoscPotracania")?(int?)null:int.Parse(dr["KolejnoscPotracania"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.iloscDniPracy=dr.IsNull("IloscDniPracy")?(int?)null:int.Parse(dr["IloscDniPracy"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.dniRobAbsencji=dr.IsNull("DniRobAbsencji")?(decimal?)null:decimal.Parse(dr["DniRobAbsencji"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.godzRobAbsencji=dr.IsNull("GodzRobAbsencji")?(decimal?)null:decimal.Parse(dr["GodzRobAbsencji"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.indeksK=dr.IsNull("IndeksK")?(int?)null:int.Parse(dr["IndeksK"].ToString());
				   }
				catch
				   {
				   }
				try
				   {
				   v.oper=dr.IsNull("Oper")?null:dr["Oper"].ToString();
				   }
				catch
				   {
				   }
				try
				   {
				   // DateTime.ToString() in the default format drops fractional seconds, so
				   // dataCzas keeps only whole seconds after this round trip.
				   v.dataCzas=dr.IsNull("DataCzas")?(DateTime?)null:DateTime.Parse(dr["DataCzas"].ToString());
				   }
				catch
				   {
				   }
				return v;
				}
			catch
				{
				// Reached only for an exception outside the per-field blocks, for example from the
				// constructor.
				return null;
				}															   
		   }
		
		/// <summary>
		/// Returns the index of the first row in dt whose six key columns equal x's key fields, or
		/// -1 if x is null or no row matches. A null dt is not checked and throws.
		/// </summary>
		public static int SzukajPozWDT(KPWyplatySkladniki x, System.Data.DataTable dt)
		   {
		    if (x!=null)
		       {
					int wa=0;
					// Keys are compared as text. A DBNull cell and a null nullable field both give
					// "", so they count as equal. With a RejestrLP column of "A" and rejestrLP
					// 'A', the texts also match.
					while(wa<dt.Rows.Count && 
				    (dt.Rows[wa]["OkresO"].ToString()!=x.okresO.ToString() ||
				    dt.Rows[wa]["RejestrLP"].ToString()!=x.rejestrLP.ToString() ||
				    dt.Rows[wa]["RokObrach"].ToString()!=x.rokObrach.ToString() ||
				    dt.Rows[wa]["McObrach"].ToString()!=x.mcObrach.ToString() ||
				    dt.Rows[wa]["NrListy"].ToString()!=x.nrListy.ToString() ||
				    dt.Rows[wa]["IdPozycjiLP"].ToString()!=x.idPozycjiLP.ToString())
				    )
						{
						++wa;
						}
					// The loop stops at the first match or at Rows.Count. With three rows and a
					// match at index 2 it returns 2. With no match, wa reaches 3, which equals
					// Count, and it returns -1.
					return wa==dt.Rows.Count?-1:wa;
				    }
		    return -1;
		   }
		
		/// <summary>
		/// Finds the first row whose nazwaKolumny cell, as text, equals wartKolumny and converts
		/// that row with DataRow2KPWyplatySkladniki. A DBNull cell reads as "", so searching for ""
		/// also matches nulls.
		/// </summary>
		public static KPWyplatySkladniki SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, System.Data.DataTable dt)
		    {
		     try
				{
				int wa=0;
				while(wa<dt.Rows.Count && 
			    dt.Rows[wa][nazwaKolumny].ToString()!=wartKolumny)
					 ++wa;
				// No match gives null. An unknown column name or a null dt throws inside the try,
				// and that also gives null, so callers cannot tell these cases apart.
				if (wa==dt.Rows.Count) return null; else return DataRow2KPWyplatySkladniki(dt.Rows[wa]);
				}
			 catch
				{
			 	return null;
				}
		    }
		
		    #region IKlasaDziedzinowa Members

		///Metoda nie jest jeszcze zaimplementowana
		public Infra.Standardy.IKlasaDziedzinowa I_PobierzObiekt(string klucz)
		     {
		     // Returns null for every key.
		     return null; 
		     }
			
		///Metoda nie jest jeszcze zaimplementowana
		public bool I_SprawdzPoprawnosc(string klucz)
		     {
		     // Returns false for every key.
		     return false; 
		     }
		
		///Metoda nie jest jeszcze zaimplementowana	    
		public string I_PobierzOpis(string klucz)
		    {
         	// Returns an empty string for every key.
         	return ""; 
            }

		///Metoda nie jest jeszcze zaimplementowana
		public string I_DajKlucz()
		    {
         	// Returns an empty string on every call.
         	return ""; 
            }
        #endregion
        /// <summary>
        /// Loads every row for one period, year, month, register and component code into ds as
        /// table "KPWyplatySkladniki" and returns the same ds. kodSkl must not be null, because its
        /// Length is read while the arguments are built, before any query runs.
        /// </summary>
        public static DataSet DajWszystkoOkresORokMiesRejestrLPKodSkl(DataSet ds, int okresO, int rok, int mies, char rejestrLP, string kodSkl)
			{
			// The filter parameters are sent as Int32 here, while Modyfikuj and Usun send the same
			// columns as Int16. The component code is sent as String with size kodSkl.Length.
			baza.PolDajDS_DA("select okresO, rejestrLP, rokObrach, mcObrach, nrListy, idPozycjiLP, nrEwid, nrUmowyWyplaty, typUmowy, nrUmowy, podstDodat, kodSkPl, opisPzycji, wartoscLP, nrAbsencji, nrZasilku, okresAbsOd, okresAbsDo, rokNalezny, mcNalezny, kwartalNalezny, syWaluty, kursDoWalutyBilansowej, wartoscBilansowa, kursDoWalutyLP, wartoscWalutyLP, symbDokPlac, nrDokumZrodlo, pochodzenieEtap, kolejnoscObliczania, kolejnoscPotracania, iloscDniPracy, dniRobAbsencji, godzRobAbsencji, indeksK, oper, dataCzas from KPWyplatySkladniki where OkresO=@0 and RokObrach=@1 and McObrach=@2 and RejestrLP=@3 and KodSkPl=@4", "KPWyplatySkladniki", ds, okresO, System.Data.DbType.Int32, 4, rok, System.Data.DbType.Int32, 4, mies, System.Data.DbType.Int32, 4, rejestrLP, System.Data.DbType.StringFixedLength, 1, kodSkl, System.Data.DbType.String, kodSkl.Length);
			// Setting the six-column primary key lets callers use Rows.Find on the table.
			// DataTable throws when this key is set while the loaded rows already contain a
			// duplicate key.
			ds.Tables["KPWyplatySkladniki"].PrimaryKey = new System.Data.DataColumn[]{ds.Tables["KPWyplatySkladniki"].Columns["OkresO"], ds.Tables["KPWyplatySkladniki"].Columns["RejestrLP"], ds.Tables["KPWyplatySkladniki"].Columns["RokObrach"], ds.Tables["KPWyplatySkladniki"].Columns["McObrach"], ds.Tables["KPWyplatySkladniki"].Columns["NrListy"], ds.Tables["KPWyplatySkladniki"].Columns["IdPozycjiLP"]};
			return ds;
			}
        /// <summary>
        /// Same load and primary key as the method above, but filtered by the list number NrListy
        /// instead of the component code, with nrListy sent as Int32.
        /// </summary>
        public static DataSet DajWszystkoOkresORokMiesRejestrLPNrListy(DataSet ds, int okresO, int rok, int mies, char rejestrLP, int nrListy)
			{
			baza.PolDajDS_DA("select okresO, rejestrLP, rokObrach, mcObrach, nrListy, idPozycjiLP, nrEwid, nrUmowyWyplaty, typUmowy, nrUmowy, podstDodat, kodSkPl, opisPzycji, wartoscLP, nrAbsencji, nrZasilku, okresAbsOd, okresAbsDo, rokNalezny, mcNalezny, kwartalNalezny, syWaluty, kursDoWalutyBilansowej, wartoscBilansowa, kursDoWalutyLP, wartoscWalutyLP, symbDokPlac, nrDokumZrodlo, pochodzenieEtap, kolejnoscObliczania, kolejnoscPotracania, iloscDniPracy, dniRobAbsencji, godzRobAbsencji, indeksK, oper, dataCzas from KPWyplatySkladniki where OkresO=@0 and RokObrach=@1 and McObrach=@2 and RejestrLP=@3 and NrListy=@4", "KPWyplatySkladniki", ds, okresO, System.Data.DbType.Int32, 4, rok, System.Data.DbType.Int32, 4, mies, System.Data.DbType.Int32, 4, rejestrLP, System.Data.DbType.StringFixedLength, 1, nrListy, System.Data.DbType.Int32, 4);
			ds.Tables["KPWyplatySkladniki"].PrimaryKey = new System.Data.DataColumn[]{ds.Tables["KPWyplatySkladniki"].Columns["OkresO"], ds.Tables["KPWyplatySkladniki"].Columns["RejestrLP"], ds.Tables["KPWyplatySkladniki"].Columns["RokObrach"], ds.Tables["KPWyplatySkladniki"].Columns["McObrach"], ds.Tables["KPWyplatySkladniki"].Columns["NrListy"], ds.Tables["KPWyplatySkladniki"].Columns["IdPozycjiLP"]};
			return ds;
			}
		}
    }
