/*
 * Queries the KPWyplatySkladniki table through the static baza helper and returns sums of
 * WartoscLP, filled DataSets, the highest IdPozycjiLP, the latest OkresAbsDo or a single mapped
 * object. Every query passes its arguments as value, DbType, size triples, in the order of the @0,
 * @1, … placeholders. Several queries keep only rows with no NrAbsencji, or whose matching
 * KPAbsenc row has anulowanie equal to 0. The DataSet methods fill a table named
 * KPWyplatySkladniki in the caller's DataSet, give it a six-column primary key and return that
 * same DataSet.
 */
using System;
using System.Windows.Forms;

using Infra.Formy;
using Infra.Standardy;
using Infra.Bazy;
using System.Data;


namespace Infra.KP.Dziedzinowa
{
	// ---------------------------------------------------------------------------------------------
	public partial class KPWyplatySkladniki : IKlasaDziedzinowa
	{
		// ---------------------------------------------------------------------------------------------
		public static decimal DajSumaWartscDlaNrEwidRokMiesRejestrLPNrListyKodSkl(DataSet ds, int nrEwid, int rok, int mies, char rejestrLP, int nrListy, string kodSkl)
		{
			// Sums WartoscLP for one employee, period, register, list and component code. The
			// absence test keeps a row only when NrAbsencji is null or the KPAbsenc lookup yields
			// 0; if no KPAbsenc row matches, the comparison is NULL, so the row is left out as
			// well. kodSkl.Length is read before the query runs, so kodSkl must not be null.
			DataTable dt = baza.PolDajDT_DA(
@"select Sum(WartoscLP) from KPWyplatySkladniki k where k.NrEwid=@0 and k.RokObrach=@1 and k.McObrach=@2 and k.RejestrLP=@3 and k.NrListy=@4 AND k.KodSkPl=@5 AND (k.NrAbsencji is null OR (select a.anulowanie from KPAbsenc a where a.TypUmowy=k.TypUmowy AND a.NrEwid=k.NrEwid AND a.NrAbsencji=k.nrAbsencji)=0)",
					nrEwid, DbType.Int32, 4, rok, DbType.Int32, 4, mies, DbType.Int32, 4, rejestrLP, DbType.StringFixedLength, 1, nrListy, DbType.Int32, 4, kodSkl, DbType.String, kodSkl.Length);
			try
			{
				// SUM over no matching rows gives one row holding NULL. Its ToString() is an empty
				// string, so Convert.ToDecimal throws and the catch returns 0; a sum of 150.50
				// comes back as 150.50.
				return Convert.ToDecimal(dt.Rows[0][0].ToString());
			}
			catch
			{
				// Any failure of the row access or the conversion lands here, so callers cannot
				// tell an error from a zero total.
				return 0.00M;
			}
		}

		// ---------------------------------------------------------------------------------------------
		public static decimal DajSumaWartscDlaNrEwidRokMiesRejestrLPNrListyNrUmowyKodSkl(DataSet ds, int nrEwid, int rok, int mies, char rejestrLP, int nrListy, char typUmowy, string nrUmowyWyplaty, string kodSkl)
		{
			// Same sum as the method above, also narrowed by contract type and NrUmowyWyplaty.
			// typUmowy is sent as a one-character ANSI value, and nrUmowyWyplaty and kodSkl must
			// be non-null because their lengths set the parameter sizes.
			DataTable dt = baza.PolDajDT_DA(
@"select Sum(WartoscLP) from KPWyplatySkladniki k where k.NrEwid=@0 and k.RokObrach=@1 and k.McObrach=@2 and k.RejestrLP=@3 and k.NrListy=@4 AND k.TypUmowy = @5 AND k.NrUmowyWyplaty = @6 AND k.KodSkPl=@7 AND (k.NrAbsencji is null OR (select a.anulowanie from KPAbsenc a where a.TypUmowy=k.TypUmowy AND a.NrEwid=k.NrEwid AND a.NrAbsencji=k.nrAbsencji)=0)",
					nrEwid, DbType.Int32, 4, rok, DbType.Int32, 4, mies, DbType.Int32, 4, rejestrLP, DbType.StringFixedLength, 1, nrListy, DbType.Int32, 4, typUmowy, DbType.AnsiStringFixedLength, 1, nrUmowyWyplaty, DbType.AnsiString, nrUmowyWyplaty.Length, kodSkl, DbType.String, kodSkl.Length);
			try
			{
				// A NULL sum or a missing row is turned into 0 in the same way as in the method
				// above.
				return Convert.ToDecimal(dt.Rows[0][0].ToString());
			}
			catch
			{
				return 0.00M;
			}
		}

		// ---------------------------------------------------------------------------------------------
		public static DataSet DajWszystkoOkresORokMiesRejestrLPNrListyKodSkl(DataSet ds, int okresO, int rok, int mies, char rejestrLP, int nrListy, string kodSkl)
		{
			// Loads every listed column for one period, register, year, month, list and component
			// code into ds. It uses the same cancelled-absence filter as the sums, and keys on
			// OkresO where the sums key on NrEwid.
			baza.PolDajDS_DA(
@"select k.okresO, k.rejestrLP, k.rokObrach, k.mcObrach, k.nrListy, k.idPozycjiLP, k.nrEwid, k.nrUmowyWyplaty, k.typUmowy, k.nrUmowy, k.podstDodat, k.kodSkPl, k.opisPzycji, k.wartoscLP, k.nrAbsencji, k.nrZasilku, k.okresAbsOd, k.okresAbsDo, k.rokNalezny, k.mcNalezny, k.kwartalNalezny, k.syWaluty, k.kursDoWalutyBilansowej, k.wartoscBilansowa, k.kursDoWalutyLP, k.wartoscWalutyLP, k.symbDokPlac, k.nrDokumZrodlo, k.pochodzenieEtap, k.kolejnoscObliczania, k.kolejnoscPotracania, k.iloscDniPracy, k.dniRobAbsencji, k.godzRobAbsencji, k.indeksK, k.oper, k.dataCzas from KPWyplatySkladniki k where k.OkresO=@0 and k.RokObrach=@1 and k.McObrach=@2 and k.RejestrLP=@3 and k.NrListy=@4 AND k.KodSkPl=@5 AND (k.NrAbsencji is null OR (select a.anulowanie from KPAbsenc a where a.TypUmowy=k.TypUmowy AND a.NrEwid=k.NrEwid AND a.NrAbsencji=k.nrAbsencji)=0)",
				"KPWyplatySkladniki", ds, okresO, DbType.Int32, 4, rok, DbType.Int32, 4, mies, DbType.Int32, 4, rejestrLP, DbType.StringFixedLength, 1, nrListy, DbType.Int32, 4, kodSkl, DbType.String, kodSkl.Length);
			// The key OkresO, RejestrLP, RokObrach, McObrach, NrListy, IdPozycjiLP makes the rows
			// findable with Rows.Find and rejects later duplicates. The lookups still find the
			// lower-case selected columns because DataColumnCollection name lookup ignores case.
			ds.Tables["KPWyplatySkladniki"].PrimaryKey = new System.Data.DataColumn[] { ds.Tables["KPWyplatySkladniki"].Columns["OkresO"], ds.Tables["KPWyplatySkladniki"].Columns["RejestrLP"], ds.Tables["KPWyplatySkladniki"].Columns["RokObrach"], ds.Tables["KPWyplatySkladniki"].Columns["McObrach"], ds.Tables["KPWyplatySkladniki"].Columns["NrListy"], ds.Tables["KPWyplatySkladniki"].Columns["IdPozycjiLP"] };
			// The DataSet passed in is filled and returned, so callers may keep either reference.
			return ds;
		}

		// ---------------------------------------------------------------------------------------------
		public static DataSet DajWszystkoOkresORokMiesRejestrLPNrListyKodSklBezAnulowanychAbsencji(DataSet ds, int okresO, int rok, int mies, char rejestrLP, int nrListy, string kodSkl)
		{
			// Runs the same query and key setup as DajWszystkoOkresORokMiesRejestrLPNrListyKodSkl,
			// so it too drops rows tied to absences whose anulowanie is not 0.
			baza.PolDajDS_DA(
@"select k.okresO, k.rejestrLP, k.rokObrach, k.mcObrach, k.nrListy, k.idPozycjiLP, k.nrEwid, k.nrUmowyWyplaty, k.typUmowy, k.nrUmowy, k.podstDodat, k.kodSkPl, k.opisPzycji, k.wartoscLP, k.nrAbsencji, k.nrZasilku, k.okresAbsOd, k.okresAbsDo, k.rokNalezny, k.mcNalezny, k.kwartalNalezny, k.syWaluty, k.kursDoWalutyBilansowej, k.wartoscBilansowa, k.kursDoWalutyLP, k.wartoscWalutyLP, k.symbDokPlac, k.nrDokumZrodlo, k.pochodzenieEtap, k.kolejnoscObliczania, k.kolejnoscPotracania, k.iloscDniPracy, k.dniRobAbsencji, k.godzRobAbsencji, k.indeksK, k.oper, k.dataCzas from KPWyplatySkladniki k where k.OkresO=@0 and k.RokObrach=@1 and k.McObrach=@2 and k.RejestrLP=@3 and k.NrListy=@4 AND k.KodSkPl=@5 AND (k.NrAbsencji is null OR (select a.anulowanie from KPAbsenc a where a.TypUmowy=k.TypUmowy AND a.NrEwid=k.NrEwid AND a.NrAbsencji=k.nrAbsencji)=0)",
				"KPWyplatySkladniki", ds, okresO, DbType.Int32, 4, rok, DbType.Int32, 4, mies, DbType.Int32, 4, rejestrLP, DbType.StringFixedLength, 1, nrListy, DbType.Int32, 4, kodSkl, DbType.String, kodSkl.Length);
			ds.Tables["KPWyplatySkladniki"].PrimaryKey = new System.Data.DataColumn[] { ds.Tables["KPWyplatySkladniki"].Columns["OkresO"], ds.Tables["KPWyplatySkladniki"].Columns["RejestrLP"], ds.Tables["KPWyplatySkladniki"].Columns["RokObrach"], ds.Tables["KPWyplatySkladniki"].Columns["McObrach"], ds.Tables["KPWyplatySkladniki"].Columns["NrListy"], ds.Tables["KPWyplatySkladniki"].Columns["IdPozycjiLP"] };
			return ds;
		}

		// ---------------------------------------------------------------------------------------------
		public static DataSet DajWszystkoRokMiesKodSkl(DataSet ds, int rok, int mies, string kodSkl)
		{
			// Loads rows for a year, month and component code across all periods, registers and
			// lists. It has no absence filter, so rows tied to cancelled absences are included.
			baza.PolDajDS_DA(
@"select okresO, rejestrLP, rokObrach, mcObrach, nrListy, idPozycjiLP, nrEwid, nrUmowyWyplaty, typUmowy, nrUmowy, podstDodat, kodSkPl, opisPzycji, wartoscLP, nrAbsencji, nrZasilku, okresAbsOd, okresAbsDo, rokNalezny, mcNalezny, kwartalNalezny, syWaluty, kursDoWalutyBilansowej, wartoscBilansowa, kursDoWalutyLP, wartoscWalutyLP, symbDokPlac, nrDokumZrodlo, pochodzenieEtap, kolejnoscObliczania, kolejnoscPotracania, iloscDniPracy, dniRobAbsencji, godzRobAbsencji, indeksK, oper, dataCzas from KPWyplatySkladniki where RokObrach=@0 and McObrach=@1 and KodSkPl=@2",
				"KPWyplatySkladniki", ds, rok, DbType.Int32, 4, mies, DbType.Int32, 4, kodSkl, DbType.String, kodSkl.Length);
			// The key includes OkresO, RejestrLP and NrListy, so rows from different lists in the
			// same month stay distinct.
			ds.Tables["KPWyplatySkladniki"].PrimaryKey = new System.Data.DataColumn[] { ds.Tables["KPWyplatySkladniki"].Columns["OkresO"], ds.Tables["KPWyplatySkladniki"].Columns["RejestrLP"], ds.Tables["KPWyplatySkladniki"].Columns["RokObrach"], ds.Tables["KPWyplatySkladniki"].Columns["McObrach"], ds.Tables["KPWyplatySkladniki"].Columns["NrListy"], ds.Tables["KPWyplatySkladniki"].Columns["IdPozycjiLP"] };
			return ds;
		}

		// ---------------------------------------------------------------------------------------------
		public static DataSet DajWszystkoOkresORokMiesRejestrLPKodSklNrlistyKluczKosztow(DataSet ds, int okresO, int rok, int mies, char rejestrLP, int nrListy, string kluczKosztow)
		{
			// Keeps only rows whose component code has at least one KPOpisKlZal entry with
			// KodKlucza equal to kluczKosztow. The rows come sorted by employee, then component
			// code, then position id.
			baza.PolDajDS_DA(
@"select okresO, rejestrLP, rokObrach, mcObrach, nrListy, idPozycjiLP, nrEwid, nrUmowyWyplaty, typUmowy, nrUmowy, podstDodat, kodSkPl, opisPzycji, wartoscLP, nrAbsencji, nrZasilku, okresAbsOd, okresAbsDo, rokNalezny, mcNalezny, kwartalNalezny, syWaluty, kursDoWalutyBilansowej, wartoscBilansowa, kursDoWalutyLP, wartoscWalutyLP, symbDokPlac, nrDokumZrodlo, pochodzenieEtap, kolejnoscObliczania, kolejnoscPotracania, iloscDniPracy, dniRobAbsencji, godzRobAbsencji, indeksK, oper, dataCzas from KPWyplatySkladniki where OkresO=@0 and RokObrach=@1 and McObrach=@2 and RejestrLP=@3 and nrListy=@4 and (select COUNT(*) from KPOpisKlZal where KodSkl=KodSkPl and KodKlucza=@5)>0 order by NrEwid asc, KodSkPl asc, IdPozycjiLP asc",
				"KPWyplatySkladniki", ds, okresO, DbType.Int32, 4, rok, DbType.Int32, 4, mies, DbType.Int32, 4, rejestrLP, DbType.StringFixedLength, 1, nrListy, DbType.Int32, 4, kluczKosztow, DbType.String, kluczKosztow.Length);
			// Setting the primary key does not reorder rows, so the table keeps the ORDER BY
			// sequence for callers that iterate it.
			ds.Tables["KPWyplatySkladniki"].PrimaryKey = new System.Data.DataColumn[] { ds.Tables["KPWyplatySkladniki"].Columns["OkresO"], ds.Tables["KPWyplatySkladniki"].Columns["RejestrLP"], ds.Tables["KPWyplatySkladniki"].Columns["RokObrach"], ds.Tables["KPWyplatySkladniki"].Columns["McObrach"], ds.Tables["KPWyplatySkladniki"].Columns["NrListy"], ds.Tables["KPWyplatySkladniki"].Columns["IdPozycjiLP"] };
			return ds;
		}

		// ---------------------------------------------------------------------------------------------
		public static int DajMaxIdPozycjiLP(int pOkresO, char pRejestrLP, int pRokObrach, int pMcObrach, int pNrListy)
		{
			try
			{
				// Ordering by IdPozycjiLp descending and taking the top row yields the highest
				// position id on the list. For ids 1, 2 and 7 it returns 7. The parameters are
				// typed Int16, so the values must fit that range.
				return baza.PolDajInt(@"select top 1 IdPozycjiLP from KPWyplatySkladniki where OkresO=@0 AND RejestrLP=@1 AND RokObrach=@2 AND McObrach=@3 AND NrListy=@4 order by IdPozycjiLp desc"
					, pOkresO, DbType.Int16, 16, pRejestrLP, DbType.StringFixedLength, 1, pRokObrach, DbType.Int16, 16, pMcObrach, DbType.Int16, 16, pNrListy, DbType.Int16, 16);
			}
			catch
			{
				// Any exception yields 0, the same value a caller would see for a list whose
				// highest id is 0.
				return 0;
			}
		}

		// ---------------------------------------------------------------------------------------------
		public static DateTime? DajOstatniaDateRozliczonaDlaNrAbsencji(char typUmowy, int nrEwid, int nrAbsencji)
		{
			// MAX always returns exactly one row: it holds the latest OkresAbsDo for the absence,
			// or NULL when no component row refers to it.
			string sql = "SELECT\tMAX(OkresAbsDo)\r\nFROM\tKPWyplatySkladniki\r\nWHERE\tTypUmowy = @0\r\n\tAND\tNrEwid = @1\r\n\tAND\tNrAbsencji = @2";

			DateTime? ret = null;
			// The using block disposes the reader even if reading throws.
			using (IDataReader dr = baza.PolDajDataReader(sql, typUmowy, DbType.AnsiStringFixedLength, 1, nrEwid, DbType.Int32, 4, nrAbsencji, DbType.Int32, 4))
			{
				if (dr.Read())
				{
					// For an absence with no rows, the single row holds NULL, so ret stays null
					// rather than becoming a default DateTime.
					if (!dr.IsDBNull(0))
					{
						ret = dr.GetDateTime(0);
					}
				}
			}
			return ret;
		}
		// ---------------------------------------------------------------------------------------------
		public static KPWyplatySkladniki DajObiekt(int? okresO, char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy, string OpisPzycji, int? pNrEwid, string pNrUmowyWyplaty, string pKodSkladnika)
		{
			// Each null argument is sent as DBNull with size 1. Because a column = NULL comparison
			// is never true in SQL, a null argument means no row matches and the method returns
			// null. Non-null Int16 values use size 2, and string sizes come from their lengths.
			DataTable dt = baza.PolDajDT_DA(@"select okresO, rejestrLP, rokObrach, mcObrach, nrListy, idPozycjiLP, nrEwid, nrUmowyWyplaty, typUmowy, nrUmowy, podstDodat, kodSkPl, opisPzycji, wartoscLP, nrAbsencji, nrZasilku, okresAbsOd, okresAbsDo, rokNalezny, mcNalezny, kwartalNalezny, syWaluty, kursDoWalutyBilansowej, wartoscBilansowa, kursDoWalutyLP, wartoscWalutyLP, symbDokPlac, nrDokumZrodlo, pochodzenieEtap, kolejnoscObliczania, kolejnoscPotracania, iloscDniPracy, dniRobAbsencji, godzRobAbsencji, indeksK, oper, dataCzas from KPWyplatySkladniki where OkresO=@0 AND RejestrLP=@1 AND RokObrach=@2 AND McObrach=@3 AND NrListy=@4 AND OpisPzycji=@5 and NrEwid=@6 and NrUmowyWyplaty=@7 and KodSkPl=@8"
					, okresO != null ? okresO : (object)DBNull.Value, DbType.Int16, okresO != null ? 2 : 1
					, rejestrLP != null ? rejestrLP : (object)DBNull.Value, DbType.StringFixedLength, rejestrLP != null ? 1 : 1
					, rokObrach != null ? rokObrach : (object)DBNull.Value, DbType.Int16, rokObrach != null ? 2 : 1
					, mcObrach != null ? mcObrach : (object)DBNull.Value, DbType.Int16, mcObrach != null ? 2 : 1
					, nrListy != null ? nrListy : (object)DBNull.Value, DbType.Int16, nrListy != null ? 2 : 1
					, OpisPzycji != null ? OpisPzycji : (object)DBNull.Value, DbType.AnsiString, OpisPzycji == null ? 1 : OpisPzycji.Length
					, pNrEwid != null ? pNrEwid : (object)DBNull.Value, DbType.Int32, pNrEwid != null ? 2 : 1
					, pNrUmowyWyplaty != null ? pNrUmowyWyplaty : (object)DBNull.Value, DbType.AnsiString, pNrUmowyWyplaty == null ? 1 : pNrUmowyWyplaty.Length
					, pKodSkladnika != null ? pKodSkladnika : (object)DBNull.Value, DbType.AnsiString, pKodSkladnika == null ? 1 : pKodSkladnika.Length
					);
			KPWyplatySkladniki rpw = null;
			// Without an ORDER BY, if several rows match, the row mapped here is whichever the
			// database returns first.
			if (dt.Rows.Count > 0)
				rpw = DataRow2KPWyplatySkladniki(dt.Rows[0]);
			return rpw;
		}

		// ---------------------------------------------------------------------------------------------
		public static KPWyplatySkladniki DajObiektEtap(int? okresO, char? rejestrLP, int? rokObrach, int? mcObrach, int? nrListy, int? pNrEwid, string pNrUmowyWyplaty, string pPochodzenieEtap)
		{
			// Finds one row by list, employee, NrUmowyWyplaty and PochodzenieEtap.
			// pPochodzenieEtap is passed directly and its Length is read, so unlike the other
			// arguments it must not be null.
			DataTable dt = baza.PolDajDT_DA(@"select * from KPWyplatySkladniki where OkresO=@0 AND RejestrLP=@1 AND RokObrach=@2 AND McObrach=@3 AND NrListy=@4 AND NrEwid=@5 and NrUmowyWyplaty=@6 and PochodzenieEtap=@7"
					, okresO != null ? okresO : (object)DBNull.Value, DbType.Int16, okresO != null ? 2 : 1
					, rejestrLP != null ? rejestrLP : (object)DBNull.Value, DbType.StringFixedLength, rejestrLP != null ? 1 : 1
					, rokObrach != null ? rokObrach : (object)DBNull.Value, DbType.Int16, rokObrach != null ? 2 : 1
					, mcObrach != null ? mcObrach : (object)DBNull.Value, DbType.Int16, mcObrach != null ? 2 : 1
					, nrListy != null ? nrListy : (object)DBNull.Value, DbType.Int16, nrListy != null ? 2 : 1
					, pNrEwid != null ? pNrEwid : (object)DBNull.Value, DbType.Int32, pNrEwid != null ? 2 : 1
					, pNrUmowyWyplaty != null ? pNrUmowyWyplaty : (object)DBNull.Value, DbType.AnsiString, pNrUmowyWyplaty == null ? 1 : pNrUmowyWyplaty.Length
					, pPochodzenieEtap, DbType.AnsiString, pPochodzenieEtap.Length
					);
			KPWyplatySkladniki rpw = null;
			if (dt.Rows.Count > 0)
				rpw = DataRow2KPWyplatySkladniki(dt.Rows[0]);
			return rpw;
		}

		// ---------------------------------------------------------------------------------------------
		public static KPWyplatySkladniki DajObiekt(int pOkresO, char pRejestrLP, int pRokObrach, int pMiesObrach, int pNrListy, int pNrEwid, string pNrUmowy, string pKodSkPl)
		{
			// This overload matches on NrUmowy, not NrUmowyWyplaty, and takes non-nullable keys.
			// pNrUmowy and pKodSkPl must be non-null because their lengths set the parameter
			// sizes. The first returned row is mapped, or null when nothing matches.
			DataTable dt = baza.PolDajDT_DA(@"select * from KPWyplatySkladniki where Okreso=@0 and RejestrLP=@1 and RokObrach=@2 and McObrach=@3 and NrListy=@4 and NrEwid=@5 AND NrUmowy=@6 AND KodSkPl=@7"
						, pOkresO, DbType.Int16, 16, pRejestrLP, DbType.StringFixedLength, 1, pRokObrach, DbType.Int16, 16, pMiesObrach, DbType.Int16, 16, pNrListy, DbType.Int16, 16, pNrEwid, DbType.Int32, 32, pNrUmowy, DbType.AnsiString, pNrUmowy.Length, pKodSkPl, DbType.AnsiString, pKodSkPl.Length);
			KPWyplatySkladniki rpw = null;
			if (dt.Rows.Count > 0)
				rpw = DataRow2KPWyplatySkladniki(dt.Rows[0]);
			return rpw;
		}
	}
}
