// Część klasy KPPodatki dla karty podatkowej i rozliczenia rocznego (CntrlKPPla) i korekt PIT-0 (KPPodatkiOblicz): zapisy
// osoby w roku, zapisy typu podatku z okresu, sumy roku i zapis rozliczenia rocznego. Brakowało w częściach; treść z wywołań (KPPLA_Podatek_RR, RozliczPodatek, DajDanePodatki).
using System;
using System.Data;
using Infra.KP.Kadry.KPPLA;

namespace Infra.KP.Dziedzinowa
{
	public partial class KPPodatki
	{
		/// <summary>
		/// Zapisy podatkowe osoby z przychodów roku do tabeli "KPPodatki" (wg dat przychodu); źródło przychodów (rejestr P / C) i typ
		/// podatku puste nie zawężają.
		/// </summary>
		public static DataSet DajWszystko(int nrEwid, int rokPodatkowy, string zrodloPrzychodow, string typPodatku, DataSet ds)
		{
			return baza.PolDajDS_DA("select " + Kolumny + " from KPPodatki where NrEwid=@0 AND DataPrzychodu>=@1 AND DataPrzychodu<@2 AND (@3='' OR RejestrLP=@3) AND (@4='' OR TypPodatku=@4) "
				+ "order by DataPrzychodu, LpZapisu", "KPPodatki", ds,
				nrEwid, DbType.Int32, 4, new DateTime(rokPodatkowy, 1, 1), DbType.DateTime, 8, new DateTime(rokPodatkowy + 1, 1, 1), DbType.DateTime, 8,
				zrodloPrzychodow ?? "", DbType.AnsiString, Math.Max(1, (zrodloPrzychodow ?? "").Length), typPodatku ?? "", DbType.AnsiString, Math.Max(1, (typPodatku ?? "").Length));
		}

		/// <summary>Zapisy podatkowe typu podatku z przychodów od-do (włącznie) do tabeli "KPPodatki" (wg osób i dat) - korekty PIT-0 (KPPodatkiOblicz).</summary>
		public static DataSet DajWszystkoTypPodatkuOkresOdOkresDo(DataSet ds, char typPodatku, DateTime okresOd, DateTime okresDo)
		{
			return baza.PolDajDS_DA("select " + Kolumny + " from KPPodatki where TypPodatku=@0 AND DataPrzychodu>=@1 AND DataPrzychodu<=@2 order by NrEwid, DataPrzychodu, LpZapisu", "KPPodatki", ds,
				typPodatku.ToString(), DbType.StringFixedLength, 1, okresOd.Date, DbType.DateTime, 8, okresDo.Date, DbType.DateTime, 8);
		}

		/// <summary>Sumy zapisów podatkowych osoby z przychodów roku, bez zapisu rozliczenia rocznego (kod "RR").</summary>
		public static PodatkiSuma DajSumyDlaPracownikaIRoku(int nrEwid, int rok)
		{
			DataTable dt = baza.PolDajDT_DA("select coalesce(sum(Przychod), 0), coalesce(sum(KosztyUzyskania), 0), coalesce(sum(SkladkiZUS), 0), coalesce(sum(SumaOdliczOdPrzych), 0), "
				+ "coalesce(sum(Ulga), 0), coalesce(sum(SkladkiUZOdlicz), 0), coalesce(sum(SumaOdliczOdPodat), 0), coalesce(sum(PodatekPobrany), 0), coalesce(sum(PodatekZaniechany), 0), "
				+ "coalesce(sum(KosztyKorekta), 0), coalesce(sum(UlgaKorekta), 0) from KPPodatki where NrEwid=@0 AND DataPrzychodu>=@1 AND DataPrzychodu<@2 AND KodPrzych<>'RR'",
				nrEwid, DbType.Int32, 4, new DateTime(rok, 1, 1), DbType.DateTime, 8, new DateTime(rok + 1, 1, 1), DbType.DateTime, 8);
			Func<int, decimal> s = k => dt.Rows.Count == 0 || dt.Rows[0].IsNull(k) ? 0m : Convert.ToDecimal(dt.Rows[0][k]);
			PodatkiSuma suma = new PodatkiSuma();
			suma.SKwotaPrzych = s(0);
			suma.SKwotaKUP = s(1);
			suma.SOdliczZUS = s(2);
			suma.SOdliczInnePrzych = s(3);
			suma.SKwotaUlgi = s(4);
			suma.SOdliczNFZ = s(5);
			suma.SOdliczInnePodat = s(6);
			suma.SPodatek = s(7);
			suma.SPodatekZaniechany = s(8);
			suma.SKUP = s(9);
			suma.SUlga = s(10);
			suma.SDoPodatku = suma.SKwotaPrzych - suma.SKwotaKUP - suma.SKUP - suma.SOdliczZUS - suma.SOdliczInnePrzych;
			return suma;
		}

		/// <summary>Zapis rozliczenia rocznego osoby (kod przychodu, data przychodu, miesiąc obrachunkowy); null, gdy go nie ma.</summary>
		public static KPPodatki DajObiektRozliczenieRoczne(int nrEwid, string kodPrzych, DateTime dataPrzychodu, int mcObrach)
		{
			DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPPodatki where NrEwid=@0 AND KodPrzych=@1 AND DataPrzychodu=@2 AND McObrach=@3 order by LpZapisu desc",
				nrEwid, DbType.Int32, 4, kodPrzych ?? "", DbType.AnsiString, Math.Max(1, (kodPrzych ?? "").Length), dataPrzychodu.Date, DbType.DateTime, 8, mcObrach, DbType.Int16, 2);
			return dt.Rows.Count > 0 ? DataRow2KPPodatki(dt.Rows[0]) : null;
		}

		/// <summary>Zapisuje zapis o kluczu obiektu (usunięcie i ponowne dopisanie wszystkich pól).</summary>
		public bool Modyfikuj()
		{
			Usun();
			return Dopisz();
		}

		/// <summary>Usuwa zapis o kluczu obiektu.</summary>
		public bool Usun()
		{
			baza.PolBezW("delete from KPPodatki where NrEwid=@0 AND LpZapisu=@1", nrEwid, DbType.Int32, 4, lpZapisu, DbType.Int32, 4);
			return true;
		}
	}
}
