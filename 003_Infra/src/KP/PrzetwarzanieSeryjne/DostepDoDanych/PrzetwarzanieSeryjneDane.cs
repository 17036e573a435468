/*
 * Reads the data used by batch processing of employee contract documents and turns part of it into
 * typed datasets or objects. The query methods build SQL with positional placeholders @0, @1 and
 * so on, then pass it to the stored DostepBd object's PolDajDS_DA. That call takes each parameter
 * as a value, DbType and size triple, in placeholder order, and fills a table of the typed dataset
 * named after it. The parameter and org-unit methods do not use the stored object; they go through
 * static calls on KPParGlob, XParGlob and KPSlKOrg.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.Common;
using Infra.KP.PrzetwarzanieSeryjne.Model;
using Infra.Bazy;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.XInfra.XKP;
using Infra.KP.Slowniki;

namespace Infra.KP.PrzetwarzanieSeryjne.DostepDoDanych
{
    /// <summary>
    ///Klasa dostępu do danych na potrzeby przetwarzania seryjnego
    /// </summary>
    public class PrzetwarzanieSeryjneDane: IPrzetwarzanieSeryjneDane
    {
        /// <summary>
        /// Obiekt bazy danych.
        /// </summary>
        private DostepBd baza = null;

        /// <summary>
        /// The query methods run their SQL through the object stored here, so it must be set before
        /// any of them is called.
        /// </summary>
        public PrzetwarzanieSeryjneDane(DostepBd baza)
        {
            this.baza = baza;
        }

        public DSNowyDokumentUmowy DajDSNowyDokumentUmowy(string typZmiany, string typUmowy, DateTime dataOd, DateTime dataDo)
        {
            var ds = new DSNowyDokumentUmowy();
            // The inner query keeps KPKHP changes of the given change type and contract type dated
            // within the range that have no matching KPDokPrac row; the LEFT JOIN plus SymbolDok
            // IS NULL drops changes that already have a document. Each kept change takes KodUmowy
            // from the latest 'U' change on or before its date, and SysWynagr from the latest 'U',
            // 'A' or 'P' change on or before it. For example, an 'A' change on D2 after a 'U'
            // change on D1 takes both values from D1. The outer join to KPZDokU then finds the
            // document symbol, and COALESCE gives '' when there is none.
            var sql = 
@"SELECT KHP.NrEwid, KHP.TypUmowy, KHP.NrUmowy, KHP.DataZmiany, KHP.TypZmiany, KHP.KodUmowy, KHP.SysWynagr, COALESCE(DokU.SymbolDok, '') KPZDokUSymbolDok
FROM 
(
	SELECT KHP.NrEwid, KHP.TypUmowy, KHP.NrUmowy, KHP.DataZmiany, KHP.TypZmiany, KHPKodUmowy.KodUmowy, KHPSysWynagr.SysWynagr
	FROM KPKHP KHP
		LEFT OUTER JOIN KPDokPrac DokPrac ON 
			KHP.NrEwid = DokPrac.NrEwid
			AND KHP.TypUmowy = DokPrac.TypUmowy
			AND KHP.NrUmowy = DokPrac.NrUmowy
			AND KHP.TypZmiany = DokPrac.TypDok
			AND KHP.DataZmiany = DokPrac.DataDokumentu
		LEFT OUTER JOIN KPKHP KHPKodUmowy ON
			KHP.NrEwid = KHPKodUmowy.NrEwid
			AND KHP.TypUmowy = KHPKodUmowy.TypUmowy
			AND KHP.NrUmowy = KHPKodUmowy.NrUmowy
			AND KHPKodUmowy.DataZmiany = (SELECT MAX(DataZmiany)
										  FROM KPKHP KHPWew
										  WHERE KHPWew.NrEwid = KHP.NrEwid
											AND KHPWew.TypUmowy = KHP.TypUmowy
											AND KHPWew.NrUmowy = KHP.NrUmowy
											AND KHPWew.DataZmiany <= KHP.DataZmiany
											AND KHPWew.TypZmiany IN ('U'))
		LEFT OUTER JOIN KPKHP KHPSysWynagr ON
			KHP.NrEwid = KHPSysWynagr.NrEwid
			AND KHP.TypUmowy = KHPSysWynagr.TypUmowy
			AND KHP.NrUmowy = KHPSysWynagr.NrUmowy
			AND KHPSysWynagr.DataZmiany = (SELECT MAX(DataZmiany)
										  FROM KPKHP KHPWew
										  WHERE KHPWew.NrEwid = KHP.NrEwid
											AND KHPWew.TypUmowy = KHP.TypUmowy
											AND KHPWew.NrUmowy = KHP.NrUmowy
											AND KHPWew.DataZmiany <= KHP.DataZmiany
											AND KHPWew.TypZmiany IN ('U', 'A', 'P'))
	WHERE KHP.TypZmiany = @0
			AND KHP.TypUmowy = @1
			AND KHP.DataZmiany BETWEEN @2 AND @3
			AND DokPrac.SymbolDok IS NULL
) KHP
LEFT OUTER JOIN KPZDokU DokU ON
	KHP.TypUmowy = DokU.TypUmowy
	AND KHP.KodUmowy = DokU.KodUmowy
	AND KHP.SysWynagr = DokU.SysWynagr
	AND KHP.TypZmiany = DokU.TypDok
ORDER BY NrEwid, NrUmowy, DataZmiany";
            // The triples bind @0 to @3 in this order, and each string's size is its own length,
            // so a null typZmiany or typUmowy throws here before any query runs. The returned
            // value is discarded; the rows land in ds.
            _ = this.baza.PolDajDS_DA(sql, ds.KPKHP.TableName, ds,
                typZmiany, DbType.AnsiString, typZmiany.Length,
                typUmowy, DbType.AnsiString, typUmowy.Length,
                dataOd, DbType.DateTime, 4,
                dataDo, DbType.DateTime, 4);
            return ds;
        }

        public DSDokumentUmowy DajDSDokumentUmowy(string typZmiany, string typUmowy, DateTime dataOd, DateTime dataDo, bool czyZaakceptowane)
        {
            var ds = new DSDokumentUmowy();
            // Unlike the query for new documents, the INNER JOIN returns only changes that already
            // have a matching KPDokPrac document. BlokadaEdycji is then compared with the
            // czyZaakceptowane flag passed in.
            var sql = 
@"SELECT KHP.NrEwid, KHP.TypUmowy, KHP.NrUmowy, KHP.DataZmiany, KHP.TypZmiany, DokPrac.TypDok KPDokPracTypDok, DokPrac.NazwaDok KPDokPracNazwaDok
FROM KPKHP KHP
	INNER JOIN KPDokPrac DokPrac ON 
		KHP.NrEwid = DokPrac.NrEwid
		AND KHP.TypUmowy = DokPrac.TypUmowy
		AND KHP.NrUmowy = DokPrac.NrUmowy
		AND KHP.TypZmiany = DokPrac.TypDok
		AND KHP.DataZmiany = DokPrac.DataDokumentu
WHERE KHP.TypZmiany = @0
		AND KHP.TypUmowy = @1
		AND KHP.DataZmiany BETWEEN @2 AND @3
		AND DokPrac.BlokadaEdycji = @4";

            // The fifth triple binds the bool to @4.
            _ = this.baza.PolDajDS_DA(sql, ds.KPKHP.TableName, ds,
                typZmiany, DbType.AnsiString, typZmiany.Length,
                typUmowy, DbType.AnsiString, typUmowy.Length,
                dataOd, DbType.DateTime, 4,
                dataDo, DbType.DateTime, 4,
                czyZaakceptowane, DbType.Boolean, 1);
            return ds;
        }

        public DSDokumentStazu DajDSDokumentStazu(string podstDodat, int rodzajStazu, DateTime dataOd, DateTime dataDo, bool czyZaakceptowane)
        {
            var ds = new DSDokumentStazu();
            // Returns type 'S' documents for contract type '1', filtered by PodstDodat and
            // RodzStazu. KPUPStaz and KPKUPIC are joined only on employee and contract, so a
            // contract with several matching rows in those tables returns one row per combination.
            var sql =
@"SELECT	KPDokPrac.NrEwid, KPDokPrac.TypUmowy, KPDokPrac.NrUmowy, KPDokPrac.DataDokumentu, KPDokPrac.SymbolDok, KPDokPrac.NazwaDok, RodzStazu, NrTablicySt, DataCiagl
FROM	KPDokPrac
INNER JOIN KPUPStaz
	ON	KPDokPrac.NrEwid = KPUPStaz.NrEwid
	AND	KPDokPrac.TypUmowy = KPUPStaz.TypUmowy
	AND	KPDokPrac.NrUmowy = KPUPStaz.NrUmowy
INNER JOIN	KPKUPIC
	ON	KPDokPrac.NrEwid = KPKUPIC.NrEwid
	AND	KPDokPrac.TypUmowy = KPKUPIC.TypUmowy
	AND	KPDokPrac.NrUmowy = KPKUPIC.NrUmowy
WHERE	KPKUPIC.TypUmowy = '1'
	AND	KPKUPIC.PodstDodat = @0
	AND	KPUPStaz.RodzStazu= @1
	AND	KPDokPrac.DataDokumentu BETWEEN @2 AND @3
	AND	KPDokPrac.TypDok = 'S'
	AND KPDokPrac.BlokadaEdycji = @4";
            // Rows are loaded into the KPDokPrac table of the dataset.
            _ = this.baza.PolDajDS_DA(sql, ds.KPDokPrac.TableName, ds,
                podstDodat, DbType.AnsiString, podstDodat.Length,
                rodzajStazu, DbType.Int32, 4,
                dataOd, DbType.DateTime, 4,
                dataDo, DbType.DateTime, 4,
                czyZaakceptowane, DbType.Boolean, 1);
            return ds;
        }

        public string DajParametrKP(string syParam)
        {
            // Looks the parameter up under the fixed period XKPConst.KPParGlobOkresO; returns null
            // when no such parameter exists.
            KPParGlob par = KPParGlob.DajObiekt(XKPConst.KPParGlobOkresO, syParam);
            return par != null ? par.tekstParam : null;
        }

        /// <summary>
        /// Chooses between update and insert by checking whether a row with the same okresO and
        /// syParam already exists.
        /// </summary>
        public void ZapiszParametrKP(KPParGlob parametr)
        {
            // A parameter stored empty (a print with an empty journal symbol) is changed, not added again.
            if (KPParGlob.CzyIstnieje(parametr.okresO, parametr.syParam)) parametr.Modyfikuj();
            else parametr.Dopisz();
        }

        public string DajParametrGlob(int okresO, string syParam)
        {
            // Unlike DajParametrKP, this reads the general parameter store, and the caller
            // supplies the period; it returns null when the parameter is not found.
            var par = Infra.XInfra.XParGlob.DajObiekt(okresO, syParam);
            return par != null ? par.tekstParam : null;
        }

        public DSAkceptacjaDokumentow DajDSAkceptacjaDokumentow(string typUmowy, string komorka, DateTime dataOd, DateTime dataDo)
        {
            var ds = new DSAkceptacjaDokumentow();
            // Lists unlocked documents (BlokadaEdycji = 0) whose org unit equals komorka. The unit
            // is taken from the latest 'U' or 'A' change dated on or before the document date.
            // Because the WHERE clause requires KHP.Komorka, a document with no such change is
            // dropped even though the join is LEFT. Names come from XKOP rows under the symbol
            // bound to @4.
            var sql = 
@"SELECT DokPrac.TypDok, DokPrac.SymbolDok, DokPrac.NazwaDok, DokPrac.TypUmowy, DokPrac.NrEwid, DokPrac.NrUmowy, DokPrac.Rok, DokPrac.SymbolDziennika, DokPrac.LpDok, DokPrac.DataDokumentu, DokPrac.DataUtworzenia, DokPrac.Data1Druk, DokPrac.DataDruk, DokPrac.DataAkcept, DokPrac.DataBlokowania, DokPrac.DataPrzekazania, DokPrac.BlokadaEdycji, DokPrac.OperAkcept, DokPrac.Komentarz, DokPrac.OpisDok, DokPrac.Oper, DokPrac.DataCzas, XKOP.Nazwisko XKOPNazwisko, XKOP.Imie1 XKOPImie1, XKOP.Imie2 XKOPImie2
FROM KPDokPrac DokPrac
	JOIN XKOP ON XKOP.SySlow = @4
			AND XKOP.NrEwid = DokPrac.NrEwid
	LEFT OUTER JOIN KPKHP KHP ON KHP.NrEwid = DokPrac.NrEwid
			AND KHP.TypUmowy = DokPrac.TypUmowy
			AND KHP.NrUmowy = DokPrac.NrUmowy
			AND KHP.DataZmiany = (SELECT MAX(DataZmiany)
								  FROM KPKHP KHPWew
								  WHERE KHPWew.NrEwid = DokPrac.NrEwid
									AND KHPWew.TypUmowy = DokPrac.TypUmowy
									AND KHPWew.NrUmowy = DokPrac.NrUmowy
									AND KHPWew.DataZmiany <= DokPrac.DataDokumentu
									AND KHPWew.TypZmiany IN ('U', 'A'))
WHERE DokPrac.TypUmowy = @0
	AND KHP.Komorka IS NOT NULL
	AND KHP.Komorka = @1
	AND DokPrac.DataDokumentu BETWEEN @2 AND @3
	AND DokPrac.BlokadaEdycji = 0";

            // The last triple binds the constant XKPConst.SymbolXNagObEw to @4, which the SQL uses
            // in the XKOP join.
            _ = this.baza.PolDajDS_DA(sql, ds.KPDokPrac.TableName, ds,
                typUmowy, DbType.AnsiString, typUmowy.Length,
                komorka, DbType.AnsiString, komorka.Length,
                dataOd, DbType.DateTime, 4,
                dataDo, DbType.DateTime, 4,
                XKPConst.SymbolXNagObEw, DbType.AnsiString, XKPConst.SymbolXNagObEw.Length);

            return ds;
        }

        public KPSlKOrg[] DajKomorkiOrganizacyjne(string sySlow)
        {
            var list = new List<KPSlKOrg>();
            DataSet ds = new DataSet();
            _ = KPSlKOrg.DajObszarSlownika(sySlow, ds);
            // If the dictionary call does not leave exactly one table, the loop is skipped and an
            // empty array is returned, not null.
            if (ds.Tables.Count == 1)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    list.Add(KPSlKOrg.DataRow2KPSlKOrg(row));
                }
            }
            return list.ToArray();
        }
    }
}
