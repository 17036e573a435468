// Klasa dziedzinowa tabeli XIDokDod (dokumenty obce czekające na dekretację w FK: rok, rodzaj dokumentów,
// numer systemu, numer dokumentu, treść, kwota brutto, pola informacyjne Info1..Info6 z kontami Wn/Ma);
// brakowała w częściach. Członkowie z wywołań: CntrlSAP (DajObiektyI_6_8, info1, info5, info6,
// kwotaBrutto, tresc); kolumny jak w zapytaniach ExternalAccount (Rok, RodzajDokumentow, NrSystemu, Info1..6).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Formy;

namespace Infra.XInfra
{
	[InitDb]
	public class XIDokDoD
	{
		static DostepBd baza = null;

		// służy do inicjacji przy starcie programu
		public static void SetBaza(DostepBd baza1)
		{ baza = baza1; }

		public int? rok = null;
		public char? rodzajDokumentow = null;
		public char? nrSystemu = null;
		public string nrDokumentu = null;
		public string tresc = null;
		public decimal? kwotaBrutto = null;
		public string info1 = null;
		public string info5 = null;
		public string info6 = null;

		/// <summary>
		/// Dokumenty rodzaju 'I' systemu nrSystemu ('6' albo '8') o numerze nrDokumentu w roku, w kolejności pozycji.
		/// </summary>
		public static XIDokDoD[] DajObiektyI_6_8(int rok, char nrSystemu, string nrDokumentu)
		{
			DataTable dt = baza.PolDajDT_DA(
				"select rok, rodzajDokumentow, nrSystemu, nrDokumentu, tresc, kwotaBrutto, info1, info5, info6 from XIDokDod where Rok=@0 AND RodzajDokumentow='I' AND NrSystemu=@1 AND NrDokumentu=@2 order by Lp",
				new object[] { rok, DbType.Int16, 2, nrSystemu, DbType.StringFixedLength, 1, nrDokumentu, DbType.AnsiString, nrDokumentu.Length });
			List<XIDokDoD> wynik = new List<XIDokDoD>();
			foreach (DataRow dr in dt.Rows)
				wynik.Add(DataRow2XIDokDoD(dr));
			return wynik.ToArray();
		}

		// DataRow2Obiekt ----------------------------------------------------------------------------------
		public static XIDokDoD DataRow2XIDokDoD(DataRow dr)
		{
			XIDokDoD x = new XIDokDoD();
			try { x.rok = dr.IsNull("Rok") ? (int?)null : int.Parse(dr["Rok"].ToString()); } catch { }
			try { x.rodzajDokumentow = dr.IsNull("RodzajDokumentow") ? (char?)null : dr["RodzajDokumentow"].ToString()[0]; } catch { }
			try { x.nrSystemu = dr.IsNull("NrSystemu") ? (char?)null : dr["NrSystemu"].ToString()[0]; } catch { }
			try { x.nrDokumentu = dr.IsNull("NrDokumentu") ? null : dr["NrDokumentu"].ToString(); } catch { }
			try { x.tresc = dr.IsNull("Tresc") ? null : dr["Tresc"].ToString(); } catch { }
			try { x.kwotaBrutto = dr.IsNull("KwotaBrutto") ? (decimal?)null : Convert.ToDecimal(dr["KwotaBrutto"]); } catch { }
			try { x.info1 = dr.IsNull("Info1") ? null : dr["Info1"].ToString(); } catch { }
			try { x.info5 = dr.IsNull("Info5") ? null : dr["Info5"].ToString(); } catch { }
			try { x.info6 = dr.IsNull("Info6") ? null : dr["Info6"].ToString(); } catch { }
			return x;
		}
	}
}
