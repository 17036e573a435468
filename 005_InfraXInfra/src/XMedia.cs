/*
 * Reads and writes rows of the XMedia table, where each row holds a Zawartosc value under a
 * GrMedia group that most joined queries link to XMediaInstal. Static query methods run through
 * the shared DostepBd set by SetBaza. They either fill a table in a caller's DataSet, usually
 * keyed on SySlow, SyKlucz and IdMedia, or return a single string, count or object. DataRow2XMedia
 * turns one row into an instance whose public fields mirror the columns. Dopisz, Modyfikuj and
 * Usun write an instance back and take Oper from the Uprawnienia set by SetUprawnienia, so both
 * setters must run before any query or write.
 */
#region Using directives
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Narzedzia;
using Infra.Standardy;
using Infra.Formy;
#endregion

namespace Infra.XInfra
{
	/// <summary>
	/// One instance carries one XMedia row; all database access goes through the two static fields
	/// below, which every instance shares.
	/// </summary>
	[InitDb]
	[InitUpr]
	public class XMedia : IKlasaDziedzinowa
	{
		/// <summary>
		/// Read by every query and write method; until SetBaza is called it is null and any call
		/// fails with a NullReferenceException.
		/// </summary>
		private static DostepBd baza;
		/// <summary>
		/// Only its Login is read, by Dopisz, Modyfikuj and Usun, to fill the Oper column.
		/// </summary>
		private static Uprawnienia upr;


		#region Tab1
		/// <summary>
		/// A null field stands for a database NULL: writes send it as DBNull, and DataRow2XMedia
		/// sets a field back to null when its column is NULL or absent.
		/// </summary>
		public string sySlow = null;
		public string syKlucz = null;
		public string idMedia = null;
		public string syMedia = null;
		public string kategoriaM = null;
		public string grMedia = null;
		public string naMedia = null;
		public string stanowisko = null;
		public string nazwisko = null;
		public string imie = null;
		public string zawartosc = null;
		public bool? poufny = null;
		public string syKth = null;
		public string nrBanku = null;
		public string syPodm = null;
		public int? nrEwid = null;
		public string nrUS = null;
		public string opis = null;
		public string operPoufny = null;
		/// <summary>
		/// Filled when reading a row, but Dopisz and Modyfikuj ignore these two fields and write
		/// Oper from upr.Login and DataCzas from the server's GetDate().
		/// </summary>
		public string oper = null;
		public DateTime? dataCzas = null;

		/// <summary>
		/// Copies every argument into the field of the same name without checks; nothing touches
		/// the database until a write method is called.
		/// </summary>
		public XMedia(string sySlow, string syKlucz, string idMedia, string syMedia, string kategoriaM, string grMedia, string naMedia, string stanowisko, string nazwisko, string imie, string zawartosc, bool? poufny, string syKth, string nrBanku, string syPodm, int? nrEwid, string nrUS, string opis, string operPoufny, string oper, DateTime? dataCzas)
		{
			this.sySlow = sySlow;
			this.syKlucz = syKlucz;
			this.idMedia = idMedia;
			this.syMedia = syMedia;
			this.kategoriaM = kategoriaM;
			this.grMedia = grMedia;
			this.naMedia = naMedia;
			this.stanowisko = stanowisko;
			this.nazwisko = nazwisko;
			this.imie = imie;
			this.zawartosc = zawartosc;
			this.poufny = poufny;
			this.syKth = syKth;
			this.nrBanku = nrBanku;
			this.syPodm = syPodm;
			this.nrEwid = nrEwid;
			this.nrUS = nrUS;
			this.opis = opis;
			this.operPoufny = operPoufny;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}

		/// <summary>
		/// Leaves every field null; DataRow2XMedia starts from this and fills only the columns the
		/// row provides.
		/// </summary>
		public XMedia() {}

		/// <summary>
		/// Replaces the connection for all instances and all later static calls at once.
		/// </summary>
		public static void SetBaza(DostepBd baza1)
		{
			baza = baza1;
		}

		public static void SetUprawnienia(Uprawnienia upr1)
		{
			upr = upr1;
		}

		/// <summary>
		/// Inner join with XMediaInstal on GrMedia, so a row whose group has no XMediaInstal entry
		/// is left out; the extra Typ column comes from XMediaInstal.TypMedia. A null syPodm throws
		/// on .Length before any query runs.
		/// </summary>
		public static DataSet DajWszystkoXFirmaCechy(DataSet ds, string syPodm)
		{
		baza.PolDajDS_DA(@"select m.sySlow, m.syKlucz, m.idMedia, m.syMedia, m.kategoriaM, m.grMedia, i.TypMedia as Typ, m.naMedia, m.stanowisko, m.nazwisko, m.imie, m.zawartosc, m.poufny, m.syKth, m.nrBanku, m.syPodm, m.nrEwid, m.nrUS, m.opis, m.operPoufny, m.oper, m.dataCzas from XMedia m, XMediaInstal i WHERE i.GrMedia=m.GrMedia AND m.SyPodm=@0", "XMedia", ds, syPodm, DbType.String, syPodm.Length);
		// Column lookup by name ignores case here, so "SySlow" finds the sySlow column from the
		// select. Setting the key throws if the loaded rows repeat a SySlow/SyKlucz/IdMedia triple
		// or hold nulls in it.
		ds.Tables["XMedia"].PrimaryKey = new DataColumn[] {ds.Tables["XMedia"].Columns["SySlow"], ds.Tables["XMedia"].Columns["SyKlucz"], ds.Tables["XMedia"].Columns["IdMedia"]};
		return ds;
		}

		/// <summary>
		/// Proposes the next IdMedia within one SyPodm as the highest numeric IdMedia plus one.
		/// </summary>
		public static string DajNumerXFirmaCechy(string syPodm)
		{
			try
			{
				// SQL str() right-pads the number into a fixed-width string, so Trim is needed: a
				// maximum IdMedia of 7 gives str(8), which is "8" after trimming.
				string str = baza.PolDajStr("select str(max(convert(int, idMedia))+1) from XMedia WHERE SyPodm=@0", syPodm, DbType.String, syPodm.Length);
				return str.Trim();
			}
			catch
			{
				// Any failure here, such as an IdMedia that convert cannot turn into an int, gives
				// "0" rather than an exception.
				return "0";
			}
		}

		/// <summary>
		/// Unlike DajNumerXKOP, int.Parse(nrEwid) runs outside any try, so a non-numeric nrEwid
		/// throws FormatException to the caller.
		/// </summary>
		public static DataSet DajWszystkoXKOP(DataSet ds, string sySlow, string nrEwid)
		{
		baza.PolDajDS_DA(@"select m.sySlow, m.syKlucz, m.idMedia,m.syMedia, m.kategoriaM, m.grMedia, i.TypMedia as Typ, m.naMedia, m.stanowisko, m.nazwisko, m.imie, m.zawartosc, m.poufny, m.syKth, m.nrBanku, m.syPodm, m.nrEwid, m.nrUS, m.opis, m.operPoufny, m.oper, m.dataCzas from XMedia m, XMediaInstal i WHERE i.GrMedia=m.GrMedia AND m.SySlow=@0 AND m.NrEwid=@1", "XMedia", ds, sySlow, DbType.String, sySlow.Length, int.Parse(nrEwid), DbType.Int32, 4);
		ds.Tables["XMedia"].PrimaryKey = new DataColumn[] {ds.Tables["XMedia"].Columns["SySlow"], ds.Tables["XMedia"].Columns["SyKlucz"], ds.Tables["XMedia"].Columns["IdMedia"]};
		return ds;
		}

		/// <summary>
		/// Scoped by SySlow plus NrEwid; here a non-numeric nrEwid fails inside the try and yields
		/// "0".
		/// </summary>
		public static string DajNumerXKOP(string sySlow, string nrEwid)
		{
			try
			{
				string str = baza.PolDajStr("select str(max(convert(int, idMedia))+1) from XMedia WHERE SySlow=@0 AND NrEwid=@1", sySlow, DbType.String, sySlow.Length, int.Parse(nrEwid), DbType.Int32, 4);
				return str.Trim();
			}
			catch
			{
				return "0";
			}
		}

		/// <summary>
		/// nrBanku arrives as a string but is parsed and bound as Int32, so a value such as "12a"
		/// throws FormatException before the query.
		/// </summary>
		public static DataSet DajWszystkoXSlBank(DataSet ds, string nrBanku)
		{
		baza.PolDajDS_DA(@"select m.sySlow, m.syKlucz, m.idMedia, m.syMedia, m.kategoriaM, m.grMedia, i.TypMedia as Typ, m.naMedia, m.stanowisko, m.nazwisko, m.imie, m.zawartosc, m.poufny, m.syKth, m.nrBanku, m.syPodm, m.nrEwid, m.nrUS, m.opis, m.operPoufny, m.oper, m.dataCzas from XMedia m, XMediaInstal i WHERE i.GrMedia=m.GrMedia AND m.NrBanku=@0", "XMedia", ds, int.Parse(nrBanku), DbType.Int32, 4);
		ds.Tables["XMedia"].PrimaryKey = new DataColumn[] {ds.Tables["XMedia"].Columns["SySlow"], ds.Tables["XMedia"].Columns["SyKlucz"], ds.Tables["XMedia"].Columns["IdMedia"]};
		return ds;
		}

		/// <summary>
		/// Same max-plus-one rule as the other DajNumer methods, scoped by NrBanku; a parse failure
		/// of nrBanku returns "0".
		/// </summary>
		public static string DajNumerXSlBank(string nrBanku)
		{
			try
			{
				string str = baza.PolDajStr("select str(max(convert(int, idMedia))+1) from XMedia WHERE NrBanku=@0", int.Parse(nrBanku), DbType.Int32, 4);
				return str.Trim();
			}
			catch
			{
				return "0";
			}
		}

		/// <summary>
		/// Looks up a Zawartosc whose GrMedia starts with "10" or "30" and whose KategoriaM is
		/// "dom" for the given SySlow and NrEwid. Any exception gives "0", so "0" can stand for
		/// both "no result" and "error".
		/// </summary>
		public static string DajNumerTelefonuDom(string sySlow, int nrEwid)
		{
			try
			{
				string str = baza.PolDajStr(@"SELECT        Zawartosc
                    FROM            XMedia
                    WHERE        (SySlow = @0) AND (GrMedia LIKE '10%' OR
                         GrMedia LIKE '30%') AND (NrEwid = @1) AND (KategoriaM = 'dom')", sySlow, DbType.String, sySlow.Length, nrEwid, DbType.Int32, 4);
				return str.Trim();
			}
			catch
			{
				return "0";
			}
		}

		/// <summary>
		/// Same pattern with GrMedia starting with "40"; on any exception the caller gets "0"
		/// instead of an address.
		/// </summary>
		public static string DajAdresEmail(string sySlow, int nrEwid)
		{
			try
			{
				string str = baza.PolDajStr(@"SELECT        Zawartosc
                    FROM            XMedia
                    WHERE        (SySlow = @0) AND (NrEwid = @1) AND (GrMedia LIKE '40%') ", sySlow, DbType.String, sySlow.Length, nrEwid, DbType.Int32, 4);
				return str.Trim();
			}
			catch
			{
				return "0";
			}
		}

		/// <summary>
		/// Filters by both SySlow and SyKth and joins XMediaInstal as the other DajWszystkoX*
		/// loaders do.
		/// </summary>
		public static DataSet DajWszystkoXSlKth(DataSet ds, string sySlow, string syKth)
		{
		baza.PolDajDS_DA(@"select m.sySlow, m.syKlucz, m.idMedia, m.syMedia, m.kategoriaM, m.grMedia, i.TypMedia as Typ, m.naMedia, m.stanowisko, m.nazwisko, m.imie, m.zawartosc, m.poufny, m.syKth, m.nrBanku, m.syPodm, m.nrEwid, m.nrUS, m.opis, m.operPoufny, m.oper, m.dataCzas from XMedia m, XMediaInstal i WHERE i.GrMedia=m.GrMedia AND m.SySlow=@0 AND m.SyKth=@1", "XMedia", ds, sySlow, DbType.String, sySlow.Length, syKth, DbType.String, syKth.Length);
		ds.Tables["XMedia"].PrimaryKey = new DataColumn[] {ds.Tables["XMedia"].Columns["SySlow"], ds.Tables["XMedia"].Columns["SyKlucz"], ds.Tables["XMedia"].Columns["IdMedia"]};
		return ds;
		}

		/// <summary>
		/// Max-plus-one IdMedia within one SySlow/SyKth pair; any failure yields "0".
		/// </summary>
		public static string DajNumerXSlKth(string sySlow, string syKth)
		{
			try
			{
				string str = baza.PolDajStr("select str(max(convert(int, idMedia))+1) from XMedia WHERE SySlow=@0 AND SyKth=@1", sySlow, DbType.String, sySlow.Length, syKth, DbType.String, syKth.Length);
				return str.Trim();
			}
			catch
			{
				return "0";
			}
		}

		/// <summary>
		/// NrUS is bound as a string here, unlike NrBanku above, which is parsed to Int32.
		/// </summary>
		public static DataSet DajWszystkoXSlUS(DataSet ds, string nrUS)
		{
		baza.PolDajDS_DA(@"select m.sySlow, m.syKlucz, m.idMedia, m.syMedia, m.kategoriaM, m.grMedia, i.TypMedia as Typ, m.naMedia, m.stanowisko, m.nazwisko, m.imie, m.zawartosc, m.poufny, m.syKth, m.nrBanku, m.syPodm, m.nrEwid, m.nrUS, m.opis, m.operPoufny, m.oper, m.dataCzas from XMedia m, XMediaInstal i WHERE i.GrMedia=m.GrMedia AND m.NrUS=@0", "XMedia", ds, nrUS, DbType.String, nrUS.Length);
		ds.Tables["XMedia"].PrimaryKey = new DataColumn[] {ds.Tables["XMedia"].Columns["SySlow"], ds.Tables["XMedia"].Columns["SyKlucz"], ds.Tables["XMedia"].Columns["IdMedia"]};
		return ds;
		}

		/// <summary>
		/// Next IdMedia within one NrUS; a null nrUS throws on .Length inside the try and also ends
		/// as "0".
		/// </summary>
		public static string DajNumerXSlUS(string nrUS)
		{
			try
			{
				string str = baza.PolDajStr("select str(max(convert(int, idMedia))+1) from XMedia WHERE NrUS=@0", nrUS, DbType.String, nrUS.Length);
				return str.Trim();
			}
			catch
			{
				return "0";
			}
		}

		/// <summary>
		/// Rows loaded here lack GrMedia, SyKth, NrEwid and the other columns not selected, so
		/// DataRow2XMedia leaves those fields null for them; the type column keeps the name
		/// TypMedia rather than Typ.
		/// </summary>
		public static DataSet DajWszystkoXSlKthMetryczka(DataSet ds, string sySlow, string syKth)
		{
		// This view returns only summary columns, NazwiskoImie among them. SySlow, SyKlucz and
		// IdMedia are selected as well, so the columns used for the primary key below exist in
		// this table.
		baza.PolDajDS_DA(@"select m.sySlow, m.syKlucz, m.idMedia, m.syMedia, i.TypMedia, m.kategoriaM, m.naMedia, m.stanowisko, m.nazwisko + ' ' + m.imie as NazwiskoImie, m.zawartosc, m.poufny, m.operPoufny from XMedia m, XMediaInstal i WHERE i.GrMedia=m.GrMedia AND m.SySlow=@0 AND m.SyKth=@1", "XMedia", ds, sySlow, DbType.String, sySlow.Length, syKth, DbType.String, syKth.Length);
		ds.Tables["XMedia"].PrimaryKey = new DataColumn[] {ds.Tables["XMedia"].Columns["SySlow"], ds.Tables["XMedia"].Columns["SyKlucz"], ds.Tables["XMedia"].Columns["IdMedia"]};
		return ds;
		}

		/// <summary>
		/// No primary key is set on the filled table, so keyed lookups such as Rows.Find cannot be
		/// used on it. Group information comes back as the XMediaInstalNaSkrMed column.
		/// </summary>
		public static DataSet DajWszystkoXKOPEWOSDataSet(DataSet ds, string sySlow, int nrEwid)
		{
			string sql = @"SELECT XM.SySlow, XM.SyKlucz, XM.IdMedia, XM.SyMedia, XM.KategoriaM, XM.GrMedia, XM.NaMedia, XM.Stanowisko, XM.Nazwisko, XM.Imie, XM.Zawartosc, XM.Poufny, XM.SyKth, XM.NrBanku, XM.SyPodm, XM.NrEwid, XM.NrUS, XM.Opis, XM.OperPoufny, XM.Oper, XM.DataCzas, XMediaInstal.NaSkrMed XMediaInstalNaSkrMed
FROM XMedia XM
	JOIN XMediaInstal ON XM.GrMedia = XMediaInstal.GrMedia
WHERE SySlow = @0
	AND NrEwid = @1";
			baza.PolDajDS_DA(sql, "XMedia", ds, sySlow, DbType.AnsiString, sySlow.Length, nrEwid, DbType.Int32, 4);
			return ds;
		}
		
		/// <summary>
		/// Matches the employee number against SyKlucz, not NrEwid, and returns the Zawartosc of a
		/// "40EMAIL" row. TOP(1) without ORDER BY means any one of several matches may be returned.
		/// </summary>
		public static string DajDowolnyEMailPracownika(string sySlow, int nrEwid)
		{
			string sql = @"SELECT	TOP(1) Zawartosc
FROM	XMedia
WHERE	GrMedia = @0
	AND	SySlow = @1
	AND	SyKlucz = @2";
			// The number is compared as text, so nrEwid 123 matches SyKlucz "123" only, not
			// "0123".
			string kluczStr = nrEwid.ToString();
			return baza.PolDajStr(sql,
				"40EMAIL", DbType.AnsiString, "40EMAIL".Length, sySlow,
				DbType.AnsiString, sySlow.Length, kluczStr, DbType.AnsiString, kluczStr.Length);
		}
		
		/// <summary>
		/// Reads XMedia alone with no join, so rows are kept even when their GrMedia has no
		/// XMediaInstal entry, and no Typ column is added.
		/// </summary>
		public static DataSet DajWszystkoSySlowSyKth(DataSet ds, string sySlow, string syKth)
		{
			baza.PolDajDS_DA(@"select sySlow, syKlucz, idMedia, syMedia, kategoriaM, grMedia, naMedia, stanowisko, nazwisko, imie, zawartosc, poufny, syKth, nrBanku, syPodm, nrEwid, nrUS, opis, operPoufny, oper, dataCzas from XMedia WHERE SySlow=@0 AND SyKth=@1", "XMedia", ds, sySlow, DbType.String, sySlow.Length, syKth, DbType.String, syKth.Length);
			ds.Tables["XMedia"].PrimaryKey = new DataColumn[] {ds.Tables["XMedia"].Columns["SySlow"], ds.Tables["XMedia"].Columns["SyKlucz"], ds.Tables["XMedia"].Columns["IdMedia"]};
			return ds;
		}

		/// <summary>
		/// Loads every "40EMAIL" row in the table with all its columns.
		/// </summary>
		public static DataSet DajEmaile(DataSet ds)
		{
			baza.PolDajDS_DA(@"select * from XMedia WHERE GrMedia = @0", "XMedia", ds, "40EMAIL", DbType.AnsiString, "40EMAIL".Length);
			ds.Tables["XMedia"].PrimaryKey = new DataColumn[] { ds.Tables["XMedia"].Columns["SySlow"], ds.Tables["XMedia"].Columns["SyKlucz"], ds.Tables["XMedia"].Columns["IdMedia"] };
			return ds;
		}

		/// <summary>
		/// Same as DajEmaile, narrowed to one SySlow/SyKth pair; the DataSet comes last in the
		/// argument list here.
		/// </summary>
		public static DataSet DajEmaileDlaSySlowSyKth(String pSySlow, String pSyKth, DataSet ds)
		{
			baza.PolDajDS_DA(@"select * from XMedia WHERE GrMedia = @0 and SySlow=@1 and SyKth=@2", "XMedia", ds, "40EMAIL", DbType.String, "40EMAIL".Length, 
				pSySlow, DbType.String, pSySlow.Length, 
				pSyKth, DbType.String, pSyKth.Length);
			ds.Tables["XMedia"].PrimaryKey = new DataColumn[] { ds.Tables["XMedia"].Columns["SySlow"], ds.Tables["XMedia"].Columns["SyKlucz"], ds.Tables["XMedia"].Columns["IdMedia"] };
			return ds;
		}

		/// <summary>
		/// Loads rows of three exact groups: "40EMAIL", "30TelKom" and "10TelStacj". Matching is
		/// exact, unlike the LIKE prefixes in DajNumerTelefonuDom.
		/// </summary>
		public static DataSet DajEmaileTelefony(DataSet ds)
		{
			baza.PolDajDS_DA(@"select * from XMedia WHERE GrMedia = @0 or GrMedia = @1 or GrMedia = @2", "XMedia", ds, "40EMAIL", DbType.AnsiString, "40EMAIL".Length, "30TelKom", DbType.AnsiString, "30TelKom".Length, "10TelStacj", DbType.AnsiString, "10TelStacj".Length);
			ds.Tables["XMedia"].PrimaryKey = new DataColumn[] { ds.Tables["XMedia"].Columns["SySlow"], ds.Tables["XMedia"].Columns["SyKlucz"], ds.Tables["XMedia"].Columns["IdMedia"] };
			return ds;
		}

		/// <summary>
		/// pTableName lets a caller load into a table other than "XMedia", so two such results can
		/// sit in one DataSet. The key is set on that same table.
		/// </summary>
		public static DataSet DajEmaileTelefonyDlaSySlowSyKth(String pSySlow, String pSyKth, DataSet ds, String pTableName = "XMedia")
		{
			baza.PolDajDS_DA(@"select * from XMedia WHERE (GrMedia = @0 or GrMedia = @1 or GrMedia = @2) and SySlow=@3 and SyKth=@4", pTableName, ds,
				"40EMAIL", DbType.AnsiString, "40EMAIL".Length, "30TelKom", DbType.AnsiString, "30TelKom".Length, "10TelStacj", DbType.AnsiString, "10TelStacj".Length,
				pSySlow, DbType.String, pSySlow.Length,
				pSyKth, DbType.String, pSyKth.Length);
			ds.Tables[pTableName].PrimaryKey = new DataColumn[] { ds.Tables[pTableName].Columns["SySlow"], ds.Tables[pTableName].Columns["SyKlucz"], ds.Tables[pTableName].Columns["IdMedia"] };
			return ds;
		}

		public static bool CzyIstniejeZawartosc(string sySlow, string syKlucz, string pZawartosc)
		{
			int ile = 0;
			ile = baza.PolDajInt("select count(*) from XMedia where SySlow=@0 AND SyKlucz=@1 AND upper(Zawartosc)=@2", (Object)sySlow ?? DBNull.Value, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length, (Object)syKlucz ?? DBNull.Value, DbType.AnsiString, syKlucz == null ? 1 : syKlucz.Length, pZawartosc.ToUpper(), DbType.AnsiString, pZawartosc.Length); 
			return (ile > 0);
		}

		/// <summary>
		/// Overload that drops the SyKlucz filter and returns the matching rows themselves instead
		/// of a yes or no answer.
		/// </summary>
		public static DataSet CzyIstniejeZawartosc(string sySlow, string pZawartosc, DataSet ds)
		{
			baza.PolDajDS_DA(@"select * from XMedia where SySlow=@0 AND upper(Zawartosc)=@1", "XMedia", ds, (Object)sySlow ?? DBNull.Value, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length, pZawartosc.ToUpper(), DbType.AnsiString, pZawartosc.Length); 
			ds.Tables["XMedia"].PrimaryKey = new DataColumn[] {ds.Tables["XMedia"].Columns["SySlow"], ds.Tables["XMedia"].Columns["SyKlucz"], ds.Tables["XMedia"].Columns["IdMedia"]};
			return ds;
		}
		
		/// <summary>
		/// Returns an object for the first matching row, or null when none match; without ORDER BY,
		/// which of several matches comes first is not fixed.
		/// </summary>
		public static XMedia DajObiektSySlowSyKluczZawartosc(string sySlow, string syKlucz, string pZawartosc)
		{
			DataTable dt;
			dt = baza.PolDajDT_DA("select * from XMedia where SySlow=@0 AND SyKlucz=@1 AND upper(Zawartosc)=@2", (Object)sySlow ?? DBNull.Value, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length, (Object)syKlucz ?? DBNull.Value, DbType.AnsiString, syKlucz == null ? 1 : syKlucz.Length, pZawartosc.ToUpper(), DbType.AnsiString, pZawartosc.Length); 
			XMedia x = null;
			if (dt.Rows.Count > 0) 
				x = DataRow2XMedia(dt.Rows[0]);
			return x;;
		}
		
		/// <summary>
		/// Same count query as the static CzyIstnieje, using this instance's own three key fields.
		/// </summary>
		public bool CzyIstnieje()
		{
			int ile = 0;
			ile = baza.PolDajInt("select count(*) from XMedia where SySlow=@0 AND SyKlucz=@1 AND IdMedia=@2", (Object)sySlow ?? DBNull.Value, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length, (Object)syKlucz ?? DBNull.Value, DbType.AnsiString, syKlucz == null ? 1 : syKlucz.Length, (Object)idMedia ?? DBNull.Value, DbType.AnsiString, idMedia == null ? 1 : idMedia.Length); 
			return (ile > 0);
		}

		/// <summary>
		/// No primary key is set here, and a null sySlow or syKlucz throws on .Length rather than
		/// being sent as NULL.
		/// </summary>
		public static DataSet DajDaneSySlowSyKlucz(string sySlow, string syKlucz, DataSet ds)
		{
			string sql = @"SELECT	*
FROM	XMedia
WHERE	SySlow = @0
	AND	SyKlucz = @1";
			baza.PolDajDS_DA(sql, "XMedia", ds, sySlow, DbType.AnsiString, sySlow.Length, syKlucz, DbType.AnsiString, syKlucz.Length);
			return ds;
		}
		
		/// <summary>
		/// Exact match on GrMedia; DajMaileSySlowSyKlucz reuses this with "40EMAIL".
		/// </summary>
		public static DataSet DajDaneSySlowSyKluczGrMedia(string sySlow, string syKlucz, string grMedia, DataSet ds)
		{
			string sql = @"SELECT	*
FROM	XMedia
WHERE	SySlow = @0
	AND	SyKlucz = @1
	AND	GrMedia = @2";
			baza.PolDajDS_DA(sql, "XMedia", ds, sySlow, DbType.AnsiString, sySlow.Length, syKlucz,
				DbType.AnsiString, syKlucz.Length, grMedia, DbType.AnsiString, grMedia.Length);
			return ds;
		}
		
		/// <summary>
		/// Same as the GrMedia variant but filters on SyMedia.
		/// </summary>
		public static DataSet DajDaneSySlowSyKluczSyMedia(string sySlow, string syKlucz, string syMedia, DataSet ds)
		{
			string sql = @"SELECT	*
FROM	XMedia
WHERE	SySlow = @0
	AND	SyKlucz = @1
	AND	SyMedia = @2";
			baza.PolDajDS_DA(sql, "XMedia", ds, sySlow, DbType.AnsiString, sySlow.Length, syKlucz,
				DbType.AnsiString, syKlucz.Length, syMedia, DbType.AnsiString, syMedia.Length);
			return ds;
		}
		
		/// <summary>
		/// Passes the group name "40EMAIL", so its result holds e-mail rows only.
		/// </summary>
		public static DataSet DajMaileSySlowSyKlucz(string sySlow, string syKlucz, DataSet ds)
		{
			return DajDaneSySlowSyKluczGrMedia(sySlow, syKlucz, "40EMAIL", ds);
		}
		
		#endregion

		#region DajWszystko, DajObiekt, CzyIstnieje

		/// <summary>
		/// Loads the whole table with no filter and keys it on the three identifying columns.
		/// </summary>
		public static DataSet DajWszystko(DataSet ds)
		{
			baza.PolDajDS_DA(@"select sySlow, syKlucz, idMedia, syMedia, kategoriaM, grMedia, naMedia, stanowisko, nazwisko, imie, zawartosc, poufny, syKth, nrBanku, syPodm, nrEwid, nrUS, opis, operPoufny, oper, dataCzas from XMedia", "XMedia", ds);
			ds.Tables["XMedia"].PrimaryKey = new DataColumn[] {ds.Tables["XMedia"].Columns["SySlow"], ds.Tables["XMedia"].Columns["SyKlucz"], ds.Tables["XMedia"].Columns["IdMedia"]};
			return ds;
		}
		
		/// <summary>
		/// Returns null when no row matches; a null argument is sent as DBNull rather than
		/// throwing.
		/// </summary>
		public static XMedia DajObiekt(string sySlow, string syKlucz, string idMedia)
		{
			DataTable dt = baza.PolDajDT_DA("select sySlow, syKlucz, idMedia, syMedia, kategoriaM, grMedia, naMedia, stanowisko, nazwisko, imie, zawartosc, poufny, syKth, nrBanku, syPodm, nrEwid, nrUS, opis, operPoufny, oper, dataCzas from XMedia where SySlow=@0 AND SyKlucz=@1 AND IdMedia=@2", (Object)sySlow ?? DBNull.Value, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length, (Object)syKlucz ?? DBNull.Value, DbType.AnsiString, syKlucz == null ? 1 : syKlucz.Length, (Object)idMedia ?? DBNull.Value, DbType.AnsiString, idMedia == null ? 1 : idMedia.Length); 
			XMedia x = null;
			if (dt.Rows.Count > 0) 
				x = DataRow2XMedia(dt.Rows[0]);
			return x;;
		}
		
		/// <summary>
		/// True when at least one row has this SySlow/SyKlucz/IdMedia triple.
		/// </summary>
		public static bool CzyIstnieje(string sySlow, string syKlucz, string idMedia)
		{
			int ile = 0;
			ile = baza.PolDajInt("select count(*) from XMedia where SySlow=@0 AND SyKlucz=@1 AND IdMedia=@2", (Object)sySlow ?? DBNull.Value, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length, (Object)syKlucz ?? DBNull.Value, DbType.AnsiString, syKlucz == null ? 1 : syKlucz.Length, (Object)idMedia ?? DBNull.Value, DbType.AnsiString, idMedia == null ? 1 : idMedia.Length); 
			return (ile > 0);
		}
		#endregion

		#region operacje Do, Mo, Us

		/// <summary>
		/// Inserts the instance as a new row. Returns true unconditionally once PolBezW comes back;
		/// IdMedia must be set beforehand, for example from a DajNumer method.
		/// </summary>
		public bool Dopisz()
		{
			// Arguments go in triples of value, DbType and size. A null string becomes DBNull with
			// size 1, Poufny always has size 1, and NrEwid uses Int32 with size 4. The twentieth
			// value is upr.Login, and DataCzas is set by GetDate() on the server.
			baza.PolBezW(@"insert into XMedia(SySlow, SyKlucz, IdMedia, SyMedia, KategoriaM, GrMedia, NaMedia, Stanowisko, Nazwisko, Imie, Zawartosc, Poufny, SyKth, NrBanku, SyPodm, NrEwid, NrUS, Opis, OperPoufny, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, GetDate())", (Object)sySlow ?? DBNull.Value, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length, (Object)syKlucz ?? DBNull.Value, DbType.AnsiString, syKlucz == null ? 1 : syKlucz.Length, (Object)idMedia ?? DBNull.Value, DbType.AnsiString, idMedia == null ? 1 : idMedia.Length, (Object)syMedia ?? DBNull.Value, DbType.AnsiString, syMedia == null ? 1 : syMedia.Length, (Object)kategoriaM ?? DBNull.Value, DbType.AnsiString, kategoriaM == null ? 1 : kategoriaM.Length, (Object)grMedia ?? DBNull.Value, DbType.AnsiString, grMedia == null ? 1 : grMedia.Length, (Object)naMedia ?? DBNull.Value, DbType.AnsiString, naMedia == null ? 1 : naMedia.Length, (Object)stanowisko ?? DBNull.Value, DbType.AnsiString, stanowisko == null ? 1 : stanowisko.Length, (Object)nazwisko ?? DBNull.Value, DbType.AnsiString, nazwisko == null ? 1 : nazwisko.Length, (Object)imie ?? DBNull.Value, DbType.AnsiString, imie == null ? 1 : imie.Length, (Object)zawartosc ?? DBNull.Value, DbType.AnsiString, zawartosc == null ? 1 : zawartosc.Length, poufny == null ? (Object)DBNull.Value: poufny, DbType.Boolean, poufny == null ? 1 : 1, (Object)syKth ?? DBNull.Value, DbType.AnsiString, syKth == null ? 1 : syKth.Length, (Object)nrBanku ?? DBNull.Value, DbType.AnsiString, nrBanku == null ? 1 : nrBanku.Length, (Object)syPodm ?? DBNull.Value, DbType.AnsiString, syPodm == null ? 1 : syPodm.Length, nrEwid == null ? (Object)DBNull.Value: nrEwid, DbType.Int32, nrEwid == null ? 1 : 4, (Object)nrUS ?? DBNull.Value, DbType.AnsiString, nrUS == null ? 1 : nrUS.Length, (Object)opis ?? DBNull.Value, DbType.AnsiString, opis == null ? 1 : opis.Length, (Object)operPoufny ?? DBNull.Value, DbType.AnsiString, operPoufny == null ? 1 : operPoufny.Length, upr.Login, DbType.AnsiString, upr.Login.Length); 
			return true;
		}

		/// <summary>
		/// Rewrites every column of the row that has the instance's key.
		/// </summary>
		public bool Modyfikuj()
		{
			// The key fields appear both in SET and in WHERE with the same values, so the key
			// cannot change through this method; editing a key field makes it target a different
			// row.
			baza.PolBezW(@"update XMedia set SySlow=@0, SyKlucz=@1, IdMedia=@2, SyMedia=@3, KategoriaM=@4, GrMedia=@5, NaMedia=@6, Stanowisko=@7, Nazwisko=@8, Imie=@9, Zawartosc=@10, Poufny=@11, SyKth=@12, NrBanku=@13, SyPodm=@14, NrEwid=@15, NrUS=@16, Opis=@17, OperPoufny=@18, Oper=@19, DataCzas=GetDate() where SySlow=@20 and SyKlucz=@21 and IdMedia=@22", (Object)sySlow ?? DBNull.Value, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length, (Object)syKlucz ?? DBNull.Value, DbType.AnsiString, syKlucz == null ? 1 : syKlucz.Length, (Object)idMedia ?? DBNull.Value, DbType.AnsiString, idMedia == null ? 1 : idMedia.Length, (Object)syMedia ?? DBNull.Value, DbType.AnsiString, syMedia == null ? 1 : syMedia.Length, (Object)kategoriaM ?? DBNull.Value, DbType.AnsiString, kategoriaM == null ? 1 : kategoriaM.Length, (Object)grMedia ?? DBNull.Value, DbType.AnsiString, grMedia == null ? 1 : grMedia.Length, (Object)naMedia ?? DBNull.Value, DbType.AnsiString, naMedia == null ? 1 : naMedia.Length, (Object)stanowisko ?? DBNull.Value, DbType.AnsiString, stanowisko == null ? 1 : stanowisko.Length, (Object)nazwisko ?? DBNull.Value, DbType.AnsiString, nazwisko == null ? 1 : nazwisko.Length, (Object)imie ?? DBNull.Value, DbType.AnsiString, imie == null ? 1 : imie.Length, (Object)zawartosc ?? DBNull.Value, DbType.AnsiString, zawartosc == null ? 1 : zawartosc.Length, poufny == null ? (Object)DBNull.Value: poufny, DbType.Boolean, poufny == null ? 1 : 1, (Object)syKth ?? DBNull.Value, DbType.AnsiString, syKth == null ? 1 : syKth.Length, (Object)nrBanku ?? DBNull.Value, DbType.AnsiString, nrBanku == null ? 1 : nrBanku.Length, (Object)syPodm ?? DBNull.Value, DbType.AnsiString, syPodm == null ? 1 : syPodm.Length, nrEwid == null ? (Object)DBNull.Value: nrEwid, DbType.Int32, nrEwid == null ? 1 : 4, (Object)nrUS ?? DBNull.Value, DbType.AnsiString, nrUS == null ? 1 : nrUS.Length, (Object)opis ?? DBNull.Value, DbType.AnsiString, opis == null ? 1 : opis.Length, (Object)operPoufny ?? DBNull.Value, DbType.AnsiString, operPoufny == null ? 1 : operPoufny.Length, upr.Login, DbType.AnsiString, upr.Login.Length, (Object)sySlow ?? DBNull.Value, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length, (Object)syKlucz ?? DBNull.Value, DbType.AnsiString, syKlucz == null ? 1 : syKlucz.Length, (Object)idMedia ?? DBNull.Value, DbType.AnsiString, idMedia == null ? 1 : idMedia.Length);
			return true;
		}

		/// <summary>
		/// Stamps the row with the current login and server time and then deletes it.
		/// </summary>
		public bool Usun()
		{
			#region transakcja
			baza.OtworzPolaczenie();
			// When this returns false, the method neither commits nor rolls back nor closes the
			// connection.
			bool flaga = baza.OtworzTransakcje();
			#endregion

			// Only the in-memory fields change here; Modyfikuj writes upr.Login and GetDate()
			// itself.
			oper = upr.Login;
			dataCzas = DateTime.Now;

			try
			{
				// The update runs before the delete on the same connection, so the last Oper and
				// DataCzas are written to the row just before it is removed.
				Modyfikuj();
				baza.PolBezW(@"delete from XMedia where SySlow=@0 and SyKlucz=@1 and IdMedia=@2 ", (Object)sySlow ?? DBNull.Value, DbType.AnsiString, sySlow == null ? 1 : sySlow.Length, (Object)syKlucz ?? DBNull.Value, DbType.AnsiString, syKlucz == null ? 1 : syKlucz.Length, (Object)idMedia ?? DBNull.Value, DbType.AnsiString, idMedia == null ? 1 : idMedia.Length); 

				#region transakcja
				if (flaga)
				{
						baza.ZamknijTransakcje(true);
						baza.ZamknijPolaczenie();
				}
				#endregion
			}
			catch (Exception ex)
			{
				#region transakcja
				if (flaga)
				{
					baza.ZamknijTransakcje(false);
					baza.ZamknijPolaczenie();
				}
				#endregion

				// Rethrown after the rollback so the caller still sees the failure.
				throw ex;
			}
			return true;
		}

		#endregion

		#region metody

		/// <summary>
		/// Builds an instance from any row that has some or all of the XMedia columns; a column can
		/// be missing without failing the whole conversion.
		/// </summary>
		public static XMedia DataRow2XMedia(DataRow dr)
		{
			try
			{
				XMedia x = new XMedia();


				// Each field has its own try, so a column absent from the row (IsNull throws for
				// an unknown name) leaves only that field null.
				try { x.sySlow = dr.IsNull("SySlow")? null: dr["SySlow"].ToString(); } catch { }

				try { x.syKlucz = dr.IsNull("SyKlucz")? null: dr["SyKlucz"].ToString(); } catch { }

				try { x.idMedia = dr.IsNull("IdMedia")? null: dr["IdMedia"].ToString(); } catch { }

				try { x.syMedia = dr.IsNull("SyMedia")? null: dr["SyMedia"].ToString(); } catch { }

				try { x.kategoriaM = dr.IsNull("KategoriaM")? null: dr["KategoriaM"].ToString(); } catch { }

				try { x.grMedia = dr.IsNull("GrMedia")? null: dr["GrMedia"].ToString(); } catch { }

				try { x.naMedia = dr.IsNull("NaMedia")? null: dr["NaMedia"].ToString(); } catch { }

				try { x.stanowisko = dr.IsNull("Stanowisko")? null: dr["Stanowisko"].ToString(); } catch { }

				try { x.nazwisko = dr.IsNull("Nazwisko")? null: dr["Nazwisko"].ToString(); } catch { }

				try { x.imie = dr.IsNull("Imie")? null: dr["Imie"].ToString(); } catch { }

				try { x.zawartosc = dr.IsNull("Zawartosc")? null: dr["Zawartosc"].ToString(); } catch { }

				// Goes through ToString, so a bit column reading "True" or "False" parses; any
				// other text leaves poufny null.
				try { x.poufny = dr.IsNull("Poufny")? (bool?)null: bool.Parse(dr["Poufny"].ToString()); } catch { }

				try { x.syKth = dr.IsNull("SyKth")? null: dr["SyKth"].ToString(); } catch { }

				try { x.nrBanku = dr.IsNull("NrBanku")? null: dr["NrBanku"].ToString(); } catch { }

				try { x.syPodm = dr.IsNull("SyPodm")? null: dr["SyPodm"].ToString(); } catch { }

				// A value that int.Parse cannot read leaves nrEwid null instead of failing the
				// row.
				try { x.nrEwid = dr.IsNull("NrEwid")? (int?)null: int.Parse(dr["NrEwid"].ToString()); } catch { }

				try { x.nrUS = dr.IsNull("NrUS")? null: dr["NrUS"].ToString(); } catch { }

				try { x.opis = dr.IsNull("Opis")? null: dr["Opis"].ToString(); } catch { }

				try { x.operPoufny = dr.IsNull("OperPoufny")? null: dr["OperPoufny"].ToString(); } catch { }

				try { x.oper = dr.IsNull("Oper")? null: dr["Oper"].ToString(); } catch { }

				// The date makes a round trip through its text form under the current culture; if
				// parsing fails, dataCzas stays null.
				try { x.dataCzas = dr.IsNull("DataCzas")? (DateTime?)null: DateTime.Parse(dr["DataCzas"].ToString()); } catch { }

	
				return x;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Linear scan for the row whose three key columns equal x's as strings. x.sySlow,
		/// x.syKlucz and x.idMedia must be non-null, since ToString is called on them.
		/// </summary>
		public static int   SzukajPozWDT(XMedia x, DataTable dt)
		{
			if (x != null)
			{
				int i = 0;
				while (
						(i < dt.Rows.Count) && 
					!((dt.Rows[i]["SySlow"].ToString() == x.sySlow.ToString()) && 
				(dt.Rows[i]["SyKlucz"].ToString() == x.syKlucz.ToString()) && 
				(dt.Rows[i]["IdMedia"].ToString() == x.idMedia.ToString())))
					i++;
				// The loop stops at a match or at the end: with 3 rows and no match, i reaches 3
				// and -1 is returned.
				return (i == dt.Rows.Count) ? -1 : i;
			}
			else
				return -1;
		}

		/// <summary>
		/// Returns an object built from the first row whose named column matches, or null. A
		/// missing column also gives null, through the catch.
		/// </summary>
		public static XMedia SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
		{
			try
			{
				int i = 0;
				// Comparison is exact and case-sensitive on ToString; a NULL cell reads as "", so
				// wartKolumny "" matches the first NULL.
				while ((i < dt.Rows.Count) && (dt.Rows[i][nazwaKolumny].ToString() != wartKolumny))
					i++;
				if (i == dt.Rows.Count)
					return null;
				return DataRow2XMedia(dt.Rows[i]);
			}
			catch
			{
				return null;
			}
		}

		#endregion

		#region IKlasaDziedzinowa Members

		/// <summary>
		/// Returns null for any key; no lookup is made.
		/// </summary>
		public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
		{
			return null;
		}

		/// <summary>
		/// Returns false for any key without checking it.
		/// </summary>
		public bool I_SprawdzPoprawnosc(string klucz)
		{
			return false;
		}

		/// <summary>
		/// Returns an empty string for any key.
		/// </summary>
		public string I_PobierzOpis(string klucz)
		{
			return "";
		}

		/// <summary>
		/// Returns an empty string regardless of the instance's fields.
		/// </summary>
		public string I_DajKlucz()
		{
			return "";
		}

		#endregion
	}
}
