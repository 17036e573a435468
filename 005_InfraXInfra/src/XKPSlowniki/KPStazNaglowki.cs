/*
 * Maps rows of the KPStazNaglowki table to objects and back, through one static database handle
 * that SetBaza must set before any query runs. The static readers fill DataSets, DataTables or
 * single objects, and every row-to-object conversion goes through DataRow2KPStazNaglowki. The
 * instance methods Dopisz, Modyfikuj and Usun write or delete the row for the object's current
 * field values, with rodzStazu sent as a 16-bit key parameter. The interface members at the end
 * let generic code fetch, validate and describe a record from its key written as a string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Windows.Forms;
using System.Data;
using System.Data.Common;

using Infra.Bazy;
using Infra.Formy;
using Infra.Standardy;
using SalaryComponent = Infra.XInfra.XSlSkPl;

namespace Infra.XInfra.XKPSlowniki {
	[InitDb]
	public class KPStazNaglowki : IKlasaDziedzinowa, INazwaSkr, INazwaPelna, IDajWszystko {

		/// <summary>
		/// Shared by all instances and static methods; it is null until SetBaza runs, so any query
		/// made before then throws a null reference exception.
		/// </summary>
		static DostepBd baza;

		/// <summary>
		/// Wywoływane z KomunikacjaWindows.cs w statycznym konstruktorze
		/// </summary>
		public static void SetBaza(DostepBd baza1) {
			baza = baza1;
		}
		public Int32 rodzStazu = 0;
		public String nazwaSkr = "";
		/// <summary>
		/// Czy wyliczamy proporcjonalnie do liczby dni w okresie
		/// </summary>
		public Boolean kalendarzowo = false;
		public Boolean razyEtat = false;
		public Boolean proporcjaPelnyMcZatrud = false;
		public String syJeWymiaru = "";
		public Char dzienObliczWymiaruPlace = '\0';
		public Int32 rodzStazPowiazany = 0;
		public String kodSkl = "";
		public String oper = "";
		/// <summary>
		/// The default is the earliest value the SQL Server datetime type can hold.
		/// </summary>
		public DateTime dataCzas = Convert.ToDateTime("1-1-1753");

		//reczny konstruktor
		public KPStazNaglowki(Int32 rodzStazu, String nazwaSkr, Boolean kalendarzowo, Boolean razyEtat, Boolean proporcjaPelnyMcZatrud, String syJeWymiaru, Char dzienObliczWymiaruPlace, Int32 rodzStazPowiazany, String kodSkl, String oper, DateTime dataCzas) {
			this.rodzStazu = rodzStazu;
			this.nazwaSkr = nazwaSkr;
			this.kalendarzowo = kalendarzowo;
			this.razyEtat = razyEtat;
			this.proporcjaPelnyMcZatrud = proporcjaPelnyMcZatrud;
			this.syJeWymiaru = syJeWymiaru;
			this.dzienObliczWymiaruPlace = dzienObliczWymiaruPlace;
			this.rodzStazPowiazany = rodzStazPowiazany;
			this.kodSkl = kodSkl;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}
		public KPStazNaglowki() { }

		
		/// <summary>
		/// The named table must already exist in ds. Clearing it first makes a repeated call
		/// replace the rows instead of appending them. Setting the primary key afterwards lets
		/// callers use Rows.Find by key; the column lookup ignores case, so "RodzStazu" finds the
		/// selected rodzStazu column.
		/// </summary>
		public static DataSet DajWszystko(DataSet ds, String tabela) {
			ds.Tables[tabela].Clear();
			baza.PolDajDS_DA("select rodzStazu, nazwaSkr, kalendarzowo, razyEtat, proporcjaPelnyMcZatrud, syJeWymiaru, dzienObliczWymiaruPlace, rodzStazPowiazany, kodSkl, oper, dataCzas from KPStazNaglowki", tabela, ds);
			ds.Tables[tabela].PrimaryKey = new DataColumn[] { ds.Tables[tabela].Columns["RodzStazu"] };
			return ds;
		}

		/// <summary>
		/// Returns null when no row has this key.
		/// </summary>
		public static KPStazNaglowki DajObiekt(Int32 rodzStazu) {
			DataTable dt = baza.PolDajDT_DA("select rodzStazu, nazwaSkr, kalendarzowo, razyEtat, proporcjaPelnyMcZatrud, syJeWymiaru, dzienObliczWymiaruPlace, rodzStazPowiazany, kodSkl, oper, dataCzas from KPStazNaglowki where RodzStazu=@0", rodzStazu, DbType.Int16, 2);
			KPStazNaglowki x = null;
			if(dt.Rows.Count > 0)
				x = DataRow2KPStazNaglowki(dt.Rows[0]);
			return x;
		}

		/// <summary>
		/// True when at least one row has the key.
		/// </summary>
		public static Boolean CzyIstnieje(Int32 rodzStazu) {
			Int32 i = 0;
			i = baza.PolDajInt("select count(*) from KPStazNaglowki where RodzStazu=@0", rodzStazu, DbType.Int16, 2);
			return i > 0;
		}

		/// <summary>
		/// Deletes by the object's own key and returns true whether or not a row existed.
		/// </summary>
		public Boolean Usun() {
			baza.PolBezW("delete from KPStazNaglowki where RodzStazu=@0 ", this.rodzStazu, DbType.Int16, 2);
			return true;
		}

		/// <summary>
		/// Compares keys as strings in a linear scan and returns the row index. For example, rows
		/// keyed 6, 7, 9 and x.rodzStazu 7 give 1; a null x or no match gives -1.
		/// </summary>
		public static Int32 SzukajPozWDT(KPStazNaglowki x, DataTable dt) {
			if(x != null) {
				Int32 i = 0;
				while(i < dt.Rows.Count && dt.Rows[i]["RodzStazu"].ToString() != x.rodzStazu.ToString()) 
					i++;
				return (i == dt.Rows.Count) ? -1 : i;
			} else
				return -1;
		}

		/// <summary>
		/// Same scan over any column's string form. It returns null when nothing matches, and also
		/// when the column name does not exist, because the exception is swallowed.
		/// </summary>
		public static KPStazNaglowki SzukajPozWDTPoKolumnie(String nazwaKolumny, String wartKolumny, DataTable dt) {
			try {
				Int32 i = 0;
				while(i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny) i++;
				if(i == dt.Rows.Count)
					return null;
				else
					return DataRow2KPStazNaglowki(dt.Rows[i]);
			} catch(Exception) {
                return null;
            }
		}
	
		/// <summary>
		/// Builds a new object with the same field values, so changing the copy's fields leaves
		/// this object unchanged.
		/// </summary>
		public KPStazNaglowki CopyTo() {
			return new KPStazNaglowki(rodzStazu, nazwaSkr, kalendarzowo, razyEtat, proporcjaPelnyMcZatrud, syJeWymiaru, dzienObliczWymiaruPlace, rodzStazPowiazany, kodSkl, oper, dataCzas);
		}
	
		public Boolean Dopisz() {
			// Whitespace-only kodSkl becomes null and is stored as DBNull. nazwaSkr, syJeWymiaru
			// and oper must not be null, because their Length sets the parameter sizes.
			if(kodSkl != null && kodSkl.Trim().Length < 1) kodSkl = null;
			// The new key is computed in SQL as the current maximum plus one, starting at 6 on an
			// empty table (isnull gives 5, then +1), so the incoming rodzStazu value is ignored
			// and replaced by the key of the inserted row returned by the output clause.
			rodzStazu = baza.PolDajInt("insert into KPStazNaglowki(RodzStazu, NazwaSkr, Kalendarzowo, RazyEtat, ProporcjaPelnyMcZatrud, SyJeWymiaru, DzienObliczWymiaruPlace, RodzStazPowiazany, KodSkl, Oper, DataCzas) output inserted.RodzStazu select (isnull(max(RodzStazu),5)+1), @1, @2, @3, @4, @5, @6, @7, @8, @9, @10 from KPStazNaglowki with (updlock, holdlock)",
				rodzStazu, DbType.Int16, 2,
				nazwaSkr, DbType.AnsiString, nazwaSkr.Length,
				kalendarzowo, DbType.Boolean, 1,
				razyEtat, DbType.Boolean, 1,
				proporcjaPelnyMcZatrud, DbType.Boolean, 1,
				syJeWymiaru, DbType.AnsiString, syJeWymiaru.Length,
				dzienObliczWymiaruPlace, DbType.StringFixedLength, 1,
				rodzStazPowiazany, DbType.Int16, 2,
				kodSkl != null ? (Object)kodSkl : DBNull.Value, DbType.AnsiString, (kodSkl == null ? 1 : kodSkl.Length),
				oper, DbType.AnsiString, oper.Length,
				dataCzas, DbType.DateTime, 4
			);
			// Returns true unconditionally, so the result says nothing about success.
			return true;
		}
	
		public Boolean Modyfikuj() {
			if(kodSkl != null && kodSkl.Trim().Length < 1) kodSkl = null;
			// The row is found by @11, which is the same rodzStazu as @0, so the key itself never
			// changes. If no row has that key, the update changes nothing.
			baza.PolBezW("update KPStazNaglowki set RodzStazu=@0, NazwaSkr=@1, Kalendarzowo=@2, RazyEtat=@3, ProporcjaPelnyMcZatrud=@4, SyJeWymiaru=@5, DzienObliczWymiaruPlace=@6, RodzStazPowiazany=@7, KodSkl=@8, Oper=@9, DataCzas=@10 where RodzStazu=@11",
				rodzStazu, DbType.Int16, 2,
				nazwaSkr, DbType.AnsiString, nazwaSkr.Length,
				kalendarzowo, DbType.Boolean, 1,
				razyEtat, DbType.Boolean, 1,
				proporcjaPelnyMcZatrud, DbType.Boolean, 1,
				syJeWymiaru, DbType.AnsiString, syJeWymiaru.Length,
				dzienObliczWymiaruPlace, DbType.StringFixedLength, 1,
				rodzStazPowiazany, DbType.Int16, 2,
				kodSkl != null ? (Object)kodSkl : DBNull.Value, DbType.AnsiString, (kodSkl == null ? 1 : kodSkl.Length),
				oper, DbType.AnsiString, oper.Length,
				dataCzas, DbType.DateTime, 4,
				rodzStazu, DbType.Int16, 2
			);
			return true;
		}
#region dodatkowe definicje dla modulu
		/// <summary>
		/// Makes one SymbolOpis per row, with the key as text. The (string) cast requires NazwaSkr
		/// to be non-null in every row.
		/// </summary>
		public static XKP.StrukturyDanychKP.SymbolOpis[] DajWszystkieRodzajeStazuSkrot() {
			string komenda = @"SELECT	RodzStazu, NazwaSkr
FROM	KPStazNaglowki";

			// pobranie danych
			DataTable dt = baza.PolDajDT_DA(komenda);

			XKP.StrukturyDanychKP.SymbolOpis[] ret = new XKP.StrukturyDanychKP.SymbolOpis[dt.Rows.Count];
			for(int i = 0; i < ret.Length; i++) {
				DataRow row = dt.Rows[i];
				XKP.StrukturyDanychKP.SymbolOpis wynik = new XKP.StrukturyDanychKP.SymbolOpis(row[0].ToString(), (string)row[1]);
				ret[i] = wynik;
			}
			return ret;
		}

		/// <summary>
		/// Both the key and kodSkl must match. kodSkl must not be null, since its Length sizes the
		/// parameter. Returns the first match or null.
		/// </summary>
		public static KPStazNaglowki DajObiektDlaRodzStazuKodSkl(Int32 rodzStazu, string kodSkl) {
			string komenda = @"SELECT    TOP(1) *
FROM    KPStazNaglowki
WHERE   RodzStazu = @0
    AND KodSkl = @1";

			KPStazNaglowki wynik = null;
			DataTable dt = baza.PolDajDT_DA(komenda, rodzStazu, DbType.Int16, 2, kodSkl, DbType.AnsiString, kodSkl.Length);
			if(dt.Rows.Count > 0) {
				wynik = DataRow2KPStazNaglowki(dt.Rows[0]);
			}
			return wynik;
		}

		/// <summary>
		/// Loads the rows that have a component code, then drops those whose component has
		/// sySlowSkPl 'A'. The loop runs backwards so a removal does not shift rows still to be
		/// visited. For example, with rows 0..2 and row 1 marked 'A', the loop keeps 2, removes 1,
		/// then keeps 0.
		/// </summary>
		public static DataTable DajWszystkoDlaKodSklTakiZeSySlowSkPlNieA() {
			DataTable dt = baza.PolDajDT_DA("select * from KPStazNaglowki where KodSkl is not null");
			for(Int32 i = dt.Rows.Count - 1; i >= 0; i--) {
				KPStazNaglowki st = DataRow2KPStazNaglowki(dt.Rows[i]);
				if(SalaryComponent.DajObiekt(st.kodSkl).sySlowSkPl == 'A')
					dt.Rows.Remove(dt.Rows[i]);
			}
			return dt;
		}

		/// <summary>
		/// TOP(1) without ORDER BY returns an arbitrary row when several rows share the code.
		/// </summary>
		public static KPStazNaglowki DajObiektDlaKodSkl(string kodSkl) {
			string komenda = @"SELECT    TOP(1) *
FROM    KPStazNaglowki
WHERE   KodSkl = @0";

			KPStazNaglowki wynik = null;
			DataTable dt = baza.PolDajDT_DA(komenda, kodSkl, DbType.AnsiString, kodSkl.Length);
			if(dt.Rows.Count > 0) {
				wynik = DataRow2KPStazNaglowki(dt.Rows[0]);
			}
			return wynik;
		}

		/// <summary>
		/// Returns null both when no row exists and when KodSkl is NULL. The using block disposes
		/// the reader.
		/// </summary>
		public static string DajKodSklStazu(Int32 rodzStazu) {
			string komenda = @"SELECT    KodSkl
FROM    KPStazNaglowki
WHERE   RodzStazu = @0";

			string wynik = null;
			using(IDataReader rdr = baza.PolDajDataReader(komenda, rodzStazu, DbType.Int16, 2)) {
				if(rdr.Read() && false == rdr.IsDBNull(0)) {
					wynik = rdr.GetString(0);
				}
			}
			return wynik;
		}

#endregion
		
		#region przekazanie z DataRow do obiektu
		/// <summary>
		/// Each field is copied in its own try block, so a missing or unparsable column leaves that
		/// field at its default instead of aborting. For example, DBNull in Kalendarzowo gives "",
		/// which Boolean.Parse rejects, so the field stays false.
		/// </summary>
		public static KPStazNaglowki DataRow2KPStazNaglowki(DataRow dr) {
			if(dr == null) return null;
			Object o = null;
			try {
				KPStazNaglowki x = new KPStazNaglowki();
				
				try {
					x.rodzStazu = Int32.Parse(dr["RodzStazu"].ToString());
				} catch { }
				
				try {
					x.nazwaSkr = dr["NazwaSkr"].ToString();
				} catch { }
				
				try {
					x.kalendarzowo = Boolean.Parse(dr["Kalendarzowo"].ToString());
				} catch { }
				
				try {
					x.razyEtat = Boolean.Parse(dr["RazyEtat"].ToString());
				} catch { }
				
				try {
					x.proporcjaPelnyMcZatrud = Boolean.Parse(dr["ProporcjaPelnyMcZatrud"].ToString());
				} catch { }
				
				try {
					x.syJeWymiaru = dr["SyJeWymiaru"].ToString();
				} catch { }
				
				try {
					// An empty value throws on [0], so the field keeps '\0'.
					x.dzienObliczWymiaruPlace = dr["DzienObliczWymiaruPlace"].ToString()[0];
				} catch { }
				
				try {
					x.rodzStazPowiazany = Int32.Parse(dr["RodzStazPowiazany"].ToString());
				} catch { }
				
				try {
					// A database NULL arrives as DBNull, not null, so both are mapped to null here.
					o = dr["KodSkl"];
					if(o == null || o == DBNull.Value)
						x.kodSkl = null;
					else
						x.kodSkl = o.ToString(); 
				} catch { }
				
				try {
					x.oper = dr["Oper"].ToString();
				} catch { }
				
				try {
					x.dataCzas = DateTime.Parse(dr["DataCzas"].ToString());
				} catch { }
                return x;
			} catch(Exception) {
                return null;
            }
		}
		#endregion
		
		/// <summary>
		/// COALESCE yields 0 for an empty table.
		/// </summary>
		public static Int32 DajMaxRodzaj() {
			string komenda = @"SELECT	COALESCE(MAX(RodzStazu), 0) 
FROM	KPStazNaglowki";
			return baza.PolDajInt(komenda);
		}
		public static String CzlonPrzed() {
			return "";
		}
		#region IKlasaDziedzinowa Members
		/// <summary>
		/// The "0" format gives plain digits, so key 12 becomes "12", the form that I_PobierzObiekt
		/// and the other members below parse back.
		/// </summary>
		String KluczObiektu {
			get {
				return rodzStazu.ToString("0");
			}
		}
		/// <summary>
		/// A non-numeric key returns null without querying the database.
		/// </summary>
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz) {
			KPStazNaglowki wynik = null;
			Int32 x;
			if(Int32.TryParse(klucz, out x)) {
				wynik = DajObiekt(x);
			}
			return wynik;
		}
		/// <summary>
		/// A non-numeric key is reported invalid without querying the database.
		/// </summary>
		public bool I_SprawdzPoprawnosc(string klucz) {
			Int32 x;
			if(Int32.TryParse(klucz, out x)) {
				return KPStazNaglowki.CzyIstnieje(x);
			} else {
				return false;
			}
		}
		/// <summary>
		/// Returns an empty string when the key is non-numeric or no row matches.
		/// </summary>
		public string I_PobierzOpis(string klucz) {
			string wynik = "";
			Int32 x;
			if(Int32.TryParse(klucz, out x)) {
				var o = DajObiekt(x);
				if(o != null)
					wynik = o.nazwaSkr;
			}
			return wynik;
		}
		public string I_DajKlucz() {
			return KluczObiektu;
		}

		#endregion

		#region INazwaSkr Members

		public string DajNazweSkr() {
			return this.nazwaSkr.Trim();
		}

		#endregion

		#region INazwaPelna Members

		/// <summary>
		/// The full name is the same trimmed short name.
		/// </summary>
		public string DajNazwePelna() {
			return this.nazwaSkr.Trim();
		}

		#endregion
        #region IDajWszystko Members

        /// <summary>
        /// sySlow is not used. This method always fills the table named "KPStazNaglowki", which
        /// must already exist in ds.
        /// </summary>
        public DataSet DajWszystkoOkresO(DataSet ds, string sySlow) {
            KPStazNaglowki.DajWszystko(ds, "KPStazNaglowki");
            return ds;
        }

        #endregion
    }
}
