// Missing domain class of KP (its callers: GenerSQLMain.PobierzDBFUZlec in 002 and the payroll
// list in 003): one tax record of a person (table KPPodatki, key NrEwid + LpZapisu) - income,
// costs, contributions, relief and tax of one payment, by register and accounting month. Only the
// members that the callers use; the style of the other KP domain classes.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.KP.Dziedzinowa
{
	[InitDb, InitUpr()]
	public partial class KPPodatki
	{
		private static DostepBd baza;
		public static void SetBaza(DostepBd baza1)
		{
			baza = baza1;
		}

		private static Uprawnienia upr;
		public static void SetUprawnienia(Uprawnienia upr1)
		{
			upr = upr1;
		}

		public int? nrEwid;
		public int? lpZapisu;
		public char? rejestrLp;
		public int? rokObrach;
		public int? mcObrach;
		public int? nrListy;
		public DateTime? dataPrzychodu;
		public string kodPrzych = null;
		public char? typPodatku;
		public char? typZapisu;
		public decimal? przychod;
		public decimal? kosztyUzyskania;
		public string kosztyKategoria = null;
		public decimal? kosztyKorekta;
		public decimal? ulga;
		public string ulgaKategoria = null;
		public decimal? ulgaKorekta;
		public decimal? skladkiZUS;
		public decimal? skladkiUZ;
		public decimal? skladkiUZOdlicz;
		public decimal? sumaOdliczOdPrzych;
		public decimal? sumaOdliczOdPodat;
		public decimal? stopaPodatku;
		public decimal? podatekPobrany;
		public decimal? podatekZaniechany;
		public decimal? podatekRozliczenie;
		public string oper = null;
		public string syZak = null;
		public DateTime? dataCzas;

		public KPPodatki() { }

		/// <summary>
		/// Następny numer zapisu podatkowego osoby (1 dla osoby bez zapisów).
		/// </summary>
		public static int DajKolejneLpZapisu(int nrEwid)
		{
			return baza.PolDajInt("select isnull(max(LpZapisu), 0) + 1 from KPPodatki where NrEwid=@0", nrEwid, DbType.Int32, 4);
		}

		/// <summary>
		/// Dochód osoby w roku obrachunkowym narastająco do miesiąca mc włącznie: przychód pomniejszony o koszty
		/// uzyskania i składki ZUS zapisów podatkowych.
		/// </summary>
		public static decimal DajDochodRokMc(int nrEwid, int rok, int mc)
		{
			DataTable dt = baza.PolDajDT_DA("select coalesce(sum(coalesce(Przychod, 0) - coalesce(KosztyUzyskania, 0) - coalesce(SkladkiZUS, 0)), 0) from KPPodatki where NrEwid=@0 AND RokObrach=@1 AND McObrach<=@2",
				nrEwid, DbType.Int32, 4, rok, DbType.Int16, 2, mc, DbType.Int16, 2);
			return dt.Rows.Count == 0 || dt.Rows[0].IsNull(0) ? 0m : Convert.ToDecimal(dt.Rows[0][0]);
		}

		private const string Kolumny = "NrEwid, LpZapisu, RejestrLP, RokObrach, McObrach, NrListy, DataPrzychodu, KodPrzych, TypPodatku, TypZapisu, Przychod, KosztyUzyskania, KosztyKategoria, "
			+ "KosztyKorekta, Ulga, UlgaKategoria, UlgaKorekta, SkladkiZUS, SkladkiUZ, SkladkiUZOdlicz, SumaOdliczOdPrzych, SumaOdliczOdPodat, StopaPodatku, PodatekPobrany, PodatekZaniechany, PodatekRozliczenie, Oper, DataCzas, SyZak";

		/// <summary>Obiekt z wiersza o kolumnach tabeli KPPodatki.</summary>
		public static KPPodatki DataRow2KPPodatki(DataRow dr)
		{
			Func<string, decimal?> d = k => dr.IsNull(k) ? (decimal?)null : Convert.ToDecimal(dr[k]);
			Func<string, int?> i = k => dr.IsNull(k) ? (int?)null : Convert.ToInt32(dr[k]);
			Func<string, string> t = k => dr.IsNull(k) ? null : Convert.ToString(dr[k]);
			Func<string, char?> z = k => string.IsNullOrEmpty(t(k)) ? (char?)null : t(k)[0];
			KPPodatki p = new KPPodatki();
			p.nrEwid = i("NrEwid"); p.lpZapisu = i("LpZapisu"); p.rejestrLp = z("RejestrLP"); p.rokObrach = i("RokObrach"); p.mcObrach = i("McObrach"); p.nrListy = i("NrListy");
			p.dataPrzychodu = dr.IsNull("DataPrzychodu") ? (DateTime?)null : Convert.ToDateTime(dr["DataPrzychodu"]);
			p.kodPrzych = t("KodPrzych"); p.typPodatku = z("TypPodatku"); p.typZapisu = z("TypZapisu");
			p.przychod = d("Przychod"); p.kosztyUzyskania = d("KosztyUzyskania"); p.kosztyKategoria = t("KosztyKategoria"); p.kosztyKorekta = d("KosztyKorekta");
			p.ulga = d("Ulga"); p.ulgaKategoria = t("UlgaKategoria"); p.ulgaKorekta = d("UlgaKorekta"); p.skladkiZUS = d("SkladkiZUS"); p.skladkiUZ = d("SkladkiUZ");
			p.skladkiUZOdlicz = d("SkladkiUZOdlicz"); p.sumaOdliczOdPrzych = d("SumaOdliczOdPrzych"); p.sumaOdliczOdPodat = d("SumaOdliczOdPodat"); p.stopaPodatku = d("StopaPodatku");
			p.podatekPobrany = d("PodatekPobrany"); p.podatekZaniechany = d("PodatekZaniechany"); p.podatekRozliczenie = d("PodatekRozliczenie");
			p.oper = t("Oper"); p.syZak = t("SyZak"); p.dataCzas = dr.IsNull("DataCzas") ? (DateTime?)null : Convert.ToDateTime(dr["DataCzas"]);
			return p;
		}

		/// <summary>Zapisy podatkowe osoby w rejestrze list płac z przychodów roku rokPrzychodu, wg dat przychodu.</summary>
		public static DataTable DajWszystko(int nrEwid, char rejestrLp, int rokPrzychodu)
		{
			return baza.PolDajDT_DA("select " + Kolumny + " from KPPodatki where NrEwid=@0 AND RejestrLP=@1 AND DataPrzychodu>=@2 AND DataPrzychodu<@3 order by DataPrzychodu, LpZapisu",
				nrEwid, DbType.Int32, 4, rejestrLp.ToString(), DbType.StringFixedLength, 1, new DateTime(rokPrzychodu, 1, 1), DbType.DateTime, 8, new DateTime(rokPrzychodu + 1, 1, 1), DbType.DateTime, 8);
		}

		/// <summary>
		/// Dochód osoby narastająco w roku przychodu: przychód pomniejszony o koszty uzyskania i składki ZUS.
		/// </summary>
		public static decimal DajNarstajacoRokDochod(int nrEwid, int rokPrzychodu)
		{
			DataTable dt = baza.PolDajDT_DA("select coalesce(sum(coalesce(Przychod, 0) - coalesce(KosztyUzyskania, 0) - coalesce(SkladkiZUS, 0)), 0) from KPPodatki where NrEwid=@0 AND DataPrzychodu>=@1 AND DataPrzychodu<@2",
				nrEwid, DbType.Int32, 4, new DateTime(rokPrzychodu, 1, 1), DbType.DateTime, 8, new DateTime(rokPrzychodu + 1, 1, 1), DbType.DateTime, 8);
			return dt.Rows.Count == 0 || dt.Rows[0].IsNull(0) ? 0m : Convert.ToDecimal(dt.Rows[0][0]);
		}

		/// <summary>Zapisy rozliczenia rocznego (kod przychodu kodPrzych, np. "RR") rejestru za rok i miesiąc obrachunkowy.</summary>
		public static KPPodatki[] DajObiektyRozliczenieRoczne(char rejestrLp, string kodPrzych, int rokObrach, int mcObrach)
		{
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPPodatki where RejestrLP=@0 AND KodPrzych=@1 AND RokObrach=@2 AND McObrach=@3 order by NrEwid, LpZapisu",
				rejestrLp.ToString(), DbType.StringFixedLength, 1, kodPrzych ?? "", DbType.AnsiString, Math.Max(1, (kodPrzych ?? "").Length), rokObrach, DbType.Int16, 2, mcObrach, DbType.Int16, 2);
			KPPodatki[] w = new KPPodatki[dt.Rows.Count];
			for (int i = 0; i < w.Length; i++) w[i] = DataRow2KPPodatki(dt.Rows[i]);
			return w;
		}

		/// <summary>Zapis rozliczenia rocznego osoby w rejestrze z datą przychodu i miesiącem obrachunkowym; null, gdy go nie ma.</summary>
		public static KPPodatki DajObiektRozliczenieRoczne_Rejestr(char rejestrLp, int nrEwid, string kodPrzych, DateTime dataPrzychodu, int mcObrach)
		{
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPPodatki where RejestrLP=@0 AND NrEwid=@1 AND KodPrzych=@2 AND DataPrzychodu=@3 AND McObrach=@4 order by LpZapisu desc",
				rejestrLp.ToString(), DbType.StringFixedLength, 1, nrEwid, DbType.Int32, 4, kodPrzych ?? "", DbType.AnsiString, Math.Max(1, (kodPrzych ?? "").Length),
				dataPrzychodu.Date, DbType.DateTime, 8, mcObrach, DbType.Int16, 2);
			return dt.Rows.Count > 0 ? DataRow2KPPodatki(dt.Rows[0]) : null;
		}

		/// <summary>Usuwa zapisy podatkowe listy płac (rejestr, rok i miesiąc obrachunkowy, numer listy).</summary>
		public static void UsunWierszeDlaListyPlac(char rejestrLp, Infra.Typy.RokMiesiac rokMiesiac, int nrListy)
		{
			baza.PolBezW("delete from KPPodatki where RejestrLP=@0 AND RokObrach=@1 AND McObrach=@2 AND NrListy=@3",
				rejestrLp.ToString(), DbType.StringFixedLength, 1, rokMiesiac.Rok, DbType.Int16, 2, rokMiesiac.Miesiac, DbType.Int16, 2, nrListy, DbType.Int32, 4);
		}

		/// <summary>
		/// Dopisuje zapis do tabeli KPPodatki; operator z uprawnień (spacja bez nich), czas z serwera.
		/// </summary>
		public bool Dopisz()
		{
			baza.PolBezW("insert into KPPodatki (NrEwid, LpZapisu, RejestrLP, RokObrach, McObrach, NrListy, DataPrzychodu, KodPrzych, TypPodatku, TypZapisu, "
				+ "Przychod, KosztyUzyskania, KosztyKategoria, KosztyKorekta, Ulga, UlgaKategoria, UlgaKorekta, SkladkiZUS, SkladkiUZ, SkladkiUZOdlicz, "
				+ "SumaOdliczOdPrzych, SumaOdliczOdPodat, StopaPodatku, PodatekPobrany, PodatekZaniechany, PodatekRozliczenie, Oper, DataCzas, SyZak) values "
				+ "(@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, @25, @26, GetDate(), @27)",
				nrEwid, DbType.Int32, 4, lpZapisu, DbType.Int32, 4, rejestrLp, DbType.StringFixedLength, 1,
				rokObrach, DbType.Int16, 2, mcObrach, DbType.Int16, 2, nrListy, DbType.Int32, 4, dataPrzychodu, DbType.DateTime, 8,
				kodPrzych ?? "", DbType.AnsiString, Math.Max(1, (kodPrzych ?? "").Length), typPodatku, DbType.StringFixedLength, 1, typZapisu, DbType.StringFixedLength, 1,
				przychod, DbType.Decimal, 16, kosztyUzyskania, DbType.Decimal, 16, kosztyKategoria ?? "", DbType.AnsiString, Math.Max(1, (kosztyKategoria ?? "").Length),
				kosztyKorekta, DbType.Decimal, 16, ulga, DbType.Decimal, 16, ulgaKategoria ?? "", DbType.AnsiString, Math.Max(1, (ulgaKategoria ?? "").Length),
				ulgaKorekta, DbType.Decimal, 16, skladkiZUS, DbType.Decimal, 16, skladkiUZ, DbType.Decimal, 16, skladkiUZOdlicz, DbType.Decimal, 16,
				sumaOdliczOdPrzych, DbType.Decimal, 16, sumaOdliczOdPodat, DbType.Decimal, 16, stopaPodatku, DbType.Decimal, 16,
				podatekPobrany, DbType.Decimal, 16, podatekZaniechany, DbType.Decimal, 16, podatekRozliczenie, DbType.Decimal, 16,
				upr == null ? " " : upr.Login, DbType.AnsiString, upr == null ? 1 : upr.Login.Length,
				(object)syZak ?? DBNull.Value, DbType.AnsiString, Math.Max(1, (syZak ?? "").Length));
			return true;
		}
	}
}
