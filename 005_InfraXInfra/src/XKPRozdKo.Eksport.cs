/*
 * Reads the XKPRozdKo cost-split table into a caller's DataSet for exports and printouts, and
 * deletes all rows of one payroll list. Each query passes its parameters to baza as value, DbType
 * and size triples in @0, @1… order. A null argument goes as DBNull of size 1, and because SQL "="
 * never matches NULL, a null filter returns no rows; it does not drop the filter. The query
 * methods return the DataSet they were given, filled under a table name chosen by each method, so
 * several results can share one set.
 */
using System;
using System.Data;
using Infra.XInfra;
using Infra.Bazy;

namespace Infra.XInfra {
	public partial class XKPRozdKo {
		/// <summary>
		/// Totals per account for one year, month and payroll list. SUM of wartoscLPPodst +
		/// wartoscKosztu skips any row where either value is NULL, because the sum of the pair is
		/// then NULL. Example: 100.00 + 20.00 and 50.00 + NULL give 120.00.
		/// </summary>
		public static DataSet DajdaneDoEksportuNavision(DataSet ds, int? rok, int? miesiac, int? listaPlac) {
			// The grouping adds okresO and rejestrLP to the account columns, so one account gives
			// one row for each period and register found on the list.
			baza.PolDajDS_DA(@"select distinct rejestrLP, rodzajKosztow, rok, miesiac, listaPlac, kontoKosztow, SUM(wartoscLPPodst + wartoscKosztu) Wartosc, OkresO from XKPRozdKo 
								where Rok=@0 AND Miesiac=@1 AND ListaPlac=@2 group by rejestrLP, rodzajKosztow, rok, miesiac, listaPlac, kontoKosztow, okresO",
				"XKPRozdKo", ds,
				rok == null ? (object)DBNull.Value : rok, System.Data.DbType.Int16, rok == null ? 1 : 2,
				miesiac == null ? (object)DBNull.Value : miesiac, System.Data.DbType.Int16, miesiac == null ? 1 : 2,
				listaPlac == null ? (object)DBNull.Value : listaPlac, System.Data.DbType.Int16, listaPlac == null ? 1 : 2
				);

			return ds;
		}

		/// <summary>
		/// Fills ds with totals per account for one register letter. The per-employee breakdown
		/// goes into a clone, ds1, that is never returned, so only the second query reaches the
		/// caller.
		/// </summary>
		public static DataSet DajdaneDoEksportuSAP(DataSet ds, int? rok, int? miesiac, int? listaPlac, char pRejestrLP) {
			// Clone copies only the structure of ds, with no rows, so the first query fills a
			// separate set that has the same tables.
			var ds1 = ds.Clone();
			// NrEwid is part of the grouping here, giving one row per employee and account. The
			// register letter is sent as a fixed-length string of size 1.
			baza.PolDajDS_DA(@"select distinct rejestrLP, rok, miesiac, listaPlac, NrEwid, rodzajKosztow, kontoKosztow, 
                               SUM(wartoscLPPodst + wartoscKosztu) Wartosc, OkresO from XKPRozdKo 
                                  where Rok=@0 AND Miesiac=@1 AND ListaPlac=@2 and RejestrLP=@3
                                  group by rejestrLP, rok, miesiac, listaPlac, nrEwid, rodzajKosztow, kontoKosztow, okresO",
				 "XKPRozdKo", ds1,
				rok == null ? (object)DBNull.Value : rok, System.Data.DbType.Int16, rok == null ? 1 : 2,
				miesiac == null ? (object)DBNull.Value : miesiac, System.Data.DbType.Int16, miesiac == null ? 1 : 2,
				listaPlac == null ? (object)DBNull.Value : listaPlac, System.Data.DbType.Int16, listaPlac == null ? 1 : 2,
				pRejestrLP, System.Data.DbType.StringFixedLength, 1
				);

			// This query uses the same filter and sum but leaves out NrEwid, so each row adds up
			// the per-employee rows above for its account and period.
			baza.PolDajDS_DA(@"select distinct rejestrLP, rok, miesiac, listaPlac, rodzajKosztow, kontoKosztow, 
                                      SUM(wartoscLPPodst + wartoscKosztu) Wartosc, OkresO from XKPRozdKo 
                               where Rok=@0 AND Miesiac=@1 AND ListaPlac=@2 and RejestrLP=@3
                               group by rejestrLP, rok, miesiac, listaPlac, rodzajKosztow, kontoKosztow, okresO",
				 "XKPRozdKo", ds,
				rok == null ? (object)DBNull.Value : rok, System.Data.DbType.Int16, rok == null ? 1 : 2,
				miesiac == null ? (object)DBNull.Value : miesiac, System.Data.DbType.Int16, miesiac == null ? 1 : 2,
				listaPlac == null ? (object)DBNull.Value : listaPlac, System.Data.DbType.Int16, listaPlac == null ? 1 : 2,
				pRejestrLP, System.Data.DbType.StringFixedLength, 1
				);

			return ds;
		}
        /// <summary>
        /// Returns full rows for one period, register, month, list and cost type; any null argument
        /// matches nothing.
        /// </summary>
        public static DataSet GetForDistributor(DataSet ds, int? okresO, char? rejestrLP, int? rok, int? miesiac, int? listaPlac, string rodzajKosztow) {
			var d = baza;
			// Rows come back ungrouped, with the same 27 columns that GetAll selects, but this
			// method sets no primary key on the table.
			var s = @"select okresO, rejestrLP, nrDokumentu, rodzajKosztow, rok, miesiac, listaPlac, nrEwid, nrUmowy, kontoKosztow, grupaZdarz, symbolZdarz, rodzajDokumentow, nrSystemu, wartoscLPPodst, wartoscLPWylac, wartoscDoPodzialu, wspolczPodzialu, procentOdpisu, wartoscKosztu, kluczInfo, info2, info3, info4, info5, oper, dataCzas from XKPRozdKo where OkresO=@0 AND RejestrLP=@1 AND Rok=@2 AND Miesiac=@3 AND listaPlac=@4 and rodzajKosztow=@5";
			// rejestrLP has size 1 whether or not it is null. rodzajKosztow is sent as AnsiString
			// sized to its length, for example 3 for a three-letter type.
			d.PolDajDS_DA(s, "XKPRozdKo", ds,
				okresO == null ? (object)DBNull.Value : okresO, DbType.Int16, okresO == null ? 1 : 2
				,rejestrLP == null ? (object)DBNull.Value : rejestrLP, DbType.StringFixedLength, rejestrLP == null ? 1 : 1
				,rok == null ? (object)DBNull.Value : rok, DbType.Int16, rok == null ? 1 : 2
				,miesiac == null ? (object)DBNull.Value : miesiac, DbType.Int16, miesiac == null ? 1 : 2
				,listaPlac == null ? (object)DBNull.Value : listaPlac, DbType.Int16, listaPlac == null ? 1 : 2
				,rodzajKosztow == null ? (object)DBNull.Value : rodzajKosztow, DbType.AnsiString, rodzajKosztow == null ? 1 : rodzajKosztow.Length
				
				);
			return ds;
		}

		/// <summary>
		/// Unlike the exports above, Sum(a)+Sum(b) adds each column's total, so a NULL in one
		/// column no longer drops the other; but if a whole group is NULL in one column, the group
		/// total is NULL.
		/// </summary>
		public static DataSet DajExportRozdKoMagic(DataSet ds, int? okresO, char? rejestrLP, int? rok, int? miesiac, int? listaPlac) {
			// kluczInfo is grouped together with the document, account and event columns. The
			// result goes to table XKPRozdKoMagic, separate from any XKPRozdKo table in the same
			// set.
			baza.PolDajDS_DA(@"select distinct okresO, rejestrLP, nrDokumentu, rodzajKosztow, kluczInfo, kontoKosztow, grupaZdarz, symbolZdarz, Sum(wartoscLPPodst)+Sum(wartoscKosztu) Wartosc, Info2, Info3 
								from XKPRozdKo where OkresO=@0 AND RejestrLP=@1 AND Rok=@2 AND Miesiac=@3 AND ListaPlac=@4
								group by okresO, rejestrLP, nrDokumentu, rodzajKosztow, kluczInfo, kontoKosztow, grupaZdarz, symbolZdarz, Info2, Info3",
				"XKPRozdKoMagic", ds,
					okresO == null ? (object)DBNull.Value : okresO, DbType.Int16, okresO == null ? 1 : 2,
					rejestrLP == null ? (object)DBNull.Value : rejestrLP, DbType.StringFixedLength, rejestrLP == null ? 1 : 1,
					rok == null ? (object)DBNull.Value : rok, DbType.Int16, rok == null ? 1 : 2,
					miesiac == null ? (object)DBNull.Value : miesiac, DbType.Int16, miesiac == null ? 1 : 2,
					listaPlac == null ? (object)DBNull.Value : listaPlac, DbType.Int16, listaPlac == null ? 1 : 2
					);
			return ds;
		}

		/// <summary>
		/// Same filter and sums as DajExportRozdKoMagic but without kluczInfo, so rows that differ
		/// only in kluczInfo add up into one printout line in table XKPRozdKosztDruk.
		/// </summary>
		public static DataSet DajExportRozdKoDruk(DataSet ds, int? okresO, char? rejestrLP, int? rok, int? miesiac, int? listaPlac) {
			baza.PolDajDS_DA(@"select distinct okresO, rejestrLP, nrDokumentu, rodzajKosztow, kontoKosztow, grupaZdarz, symbolZdarz, Sum(wartoscLPPodst)+Sum(wartoscKosztu) Wartosc, Info2, Info3 
								from XKPRozdKo where OkresO=@0 AND RejestrLP=@1 AND Rok=@2 AND Miesiac=@3 AND ListaPlac=@4
								group by okresO, rejestrLP, nrDokumentu, rodzajKosztow, kontoKosztow, grupaZdarz, symbolZdarz, Info2, Info3",
				"XKPRozdKosztDruk", ds,
				okresO == null ? (object)DBNull.Value : okresO, DbType.Int16, okresO == null ? 1 : 2,
				rejestrLP == null ? (object)DBNull.Value : rejestrLP, DbType.StringFixedLength, rejestrLP == null ? 1 : 1,
				rok == null ? (object)DBNull.Value : rok, DbType.Int16, rok == null ? 1 : 2,
				miesiac == null ? (object)DBNull.Value : miesiac, DbType.Int16, miesiac == null ? 1 : 2,
				listaPlac == null ? (object)DBNull.Value : listaPlac, DbType.Int16, listaPlac == null ? 1 : 2
				);
			return ds;
		}
		
		/// <summary>
		/// Monthly summary over all payroll lists, with no list filter.
		/// </summary>
		public static DataSet DajExportRozdKoDrukZbiorczoMc(DataSet ds, int? okresO, char? rejestrLP, int? rok, int? miesiac) {
			// nrDokumentu and listaPlac are not grouped, so two lists in the month with 100.00 and
			// 40.00 on the same account and event give one row of 140.00.
			baza.PolDajDS_DA(@"select distinct okresO, rejestrLP,rok, miesiac, Info2, Info3, rodzajKosztow, kontoKosztow, grupaZdarz, symbolZdarz, Sum(wartoscLPPodst)+Sum(wartoscKosztu) Wartosc 
								from XKPRozdKo where OkresO=@0 AND RejestrLP=@1 AND Rok=@2 AND Miesiac=@3 group by okresO,  rejestrLP, rok, miesiac,
								Info2, Info3, rodzajKosztow, kontoKosztow, grupaZdarz, symbolZdarz",
				"XKPRozdKosztDrukMC", ds,
				okresO == null ? (object)DBNull.Value : okresO, DbType.Int16, okresO == null ? 1 : 2,
				rejestrLP == null ? (object)DBNull.Value : rejestrLP, DbType.StringFixedLength, rejestrLP == null ? 1 : 1,
				rok == null ? (object)DBNull.Value : rok, DbType.Int16, rok == null ? 1 : 2,
				miesiac == null ? (object)DBNull.Value : miesiac, DbType.Int16, miesiac == null ? 1 : 2
				);
			return ds;
		}

        /// <summary>
        /// Removes every row of one payroll list. Each row is stamped with the login first, so the
        /// delete can be traced to the user. Unlike Usun, no transaction is opened here, so a
        /// failed delete can leave the stamp in place.
        /// </summary>
        public static bool UsunDlaListy(int? okresO, char? rejestrLP, int? rok, int? miesiac, int? listaPlac) {
			try {
				// The order matters here: if this update ran after the delete, it would match no
				// rows. The login is sent as String sized to its length.
				baza.PolBezW("update XKPRozdKo set Oper=@0, DataCzas=GetDate() where OkresO=@1 AND RejestrLP=@2 AND Rok=@3 AND Miesiac=@4 AND ListaPlac=@5",
					upr.Login, System.Data.DbType.String, upr.Login.Length,
					okresO == null ? (object)DBNull.Value : okresO, DbType.Int16, okresO == null ? 1 : 2,
					rejestrLP == null ? (object)DBNull.Value : rejestrLP, DbType.StringFixedLength, rejestrLP == null ? 1 : 1,
					rok == null ? (object)DBNull.Value : rok, DbType.Int16, rok == null ? 1 : 2,
					miesiac == null ? (object)DBNull.Value : miesiac, DbType.Int16, miesiac == null ? 1 : 2,
					listaPlac == null ? (object)DBNull.Value : listaPlac, DbType.Int16, listaPlac == null ? 1 : 2);
				// The filters match the update's @1 to @5, in the same order, as @0 to @4, so both
				// statements reach the same rows.
				baza.PolBezW("delete from XKPRozdKo where OkresO=@0 AND RejestrLP=@1 AND Rok=@2 AND Miesiac=@3 AND ListaPlac=@4",
					okresO == null ? (object)DBNull.Value : okresO, DbType.Int16, okresO == null ? 1 : 2,
					rejestrLP == null ? (object)DBNull.Value : rejestrLP, DbType.StringFixedLength, rejestrLP == null ? 1 : 1,
					rok == null ? (object)DBNull.Value : rok, DbType.Int16, rok == null ? 1 : 2,
					miesiac == null ? (object)DBNull.Value : miesiac, DbType.Int16, miesiac == null ? 1 : 2,
					listaPlac == null ? (object)DBNull.Value : listaPlac, DbType.Int16, listaPlac == null ? 1 : 2);
			} catch (Exception ex) {
				throw ex;
			}
			// Execution reaches this line only when both statements ran without an error, even if
			// they matched no rows, so the result does not show whether anything was deleted.
			return true;
		}

		/// <summary>
		/// All arguments are required; a null string throws on .Length before any query runs. The
		/// primary key is set as in GetAll.
		/// </summary>
		public static DataSet DajWszystkoRokRodzajDokumentowNrSystemuNrDokumentuRodzajKosztowInfo2Info3(int rok, char rodzajDokumentow, string nrSystemu, string nrDokumentu, string rodzajKosztow, string info2, string info3, DataSet ds) {
			// Unlike the other queries, rok goes as Int32 of size 4 and the text arguments go as
			// String sized to their length. rodzajDokumentow goes as a one-character String.
			baza.PolDajDS_DA("select okresO, rejestrLP, nrDokumentu, rodzajKosztow, rok, miesiac, listaPlac, nrEwid, nrUmowy, kontoKosztow, grupaZdarz, symbolZdarz, rodzajDokumentow, nrSystemu, wartoscLPPodst, wartoscLPWylac, wartoscDoPodzialu, wspolczPodzialu, procentOdpisu, wartoscKosztu, kluczInfo, info2, info3, info4, info5, oper, dataCzas from XKPRozdKo where rok=@0 AND rodzajDokumentow=@1 AND nrSystemu=@2 AND nrDokumentu=@3 AND rodzajKosztow=@4 AND info2=@5 AND info3=@6", "XKPRozdKo", ds,
				rok, DbType.Int32, 4,
				rodzajDokumentow, DbType.String, 1,
				nrSystemu, DbType.String, nrSystemu.Length,
				nrDokumentu, DbType.String, nrDokumentu.Length,
				rodzajKosztow, DbType.String, rodzajKosztow.Length,
				info2, DbType.String, info2.Length,
				info3, DbType.String, info3.Length
				);
			// The select returns lower-case names such as okresO, while the key asks for OkresO.
			// DataTable column lookup falls back to a case-insensitive match, so the two resolve
			// to the same column. Duplicate key values among the filled rows make this assignment
			// throw.
			ds.Tables["XKPRozdKo"].PrimaryKey = new System.Data.DataColumn[]{ds.Tables["XKPRozdKo"].Columns["OkresO"], ds.Tables["XKPRozdKo"].Columns["RejestrLP"], ds.Tables["XKPRozdKo"].Columns["NrDokumentu"], ds.Tables["XKPRozdKo"].Columns["RodzajKosztow"], ds.Tables["XKPRozdKo"].Columns["Rok"], ds.Tables["XKPRozdKo"].Columns["Miesiac"], ds.Tables["XKPRozdKo"].Columns["ListaPlac"], ds.Tables["XKPRozdKo"].Columns["NrEwid"], ds.Tables["XKPRozdKo"].Columns["NrUmowy"], ds.Tables["XKPRozdKo"].Columns["KontoKosztow"], ds.Tables["XKPRozdKo"].Columns["GrupaZdarz"], ds.Tables["XKPRozdKo"].Columns["SymbolZdarz"]};
			return ds;
		}
	}
}
