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
	public class KPPodatki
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

		public int nrEwid;
		public int lpZapisu;
		public char rejestrLp;
		public int rokObrach;
		public int mcObrach;
		public int nrListy;
		public DateTime dataPrzychodu;
		public string kodPrzych = null;
		public char typPodatku;
		public char typZapisu;
		public decimal przychod;
		public decimal kosztyUzyskania;
		public string kosztyKategoria = null;
		public decimal kosztyKorekta;
		public decimal ulga;
		public string ulgaKategoria = null;
		public decimal ulgaKorekta;
		public decimal skladkiZUS;
		public decimal skladkiUZ;
		public decimal skladkiUZOdlicz;
		public decimal sumaOdliczOdPrzych;
		public decimal sumaOdliczOdPodat;
		public decimal stopaPodatku;
		public decimal podatekPobrany;
		public decimal podatekZaniechany;
		public decimal podatekRozliczenie;
		public string oper = null;
		public DateTime dataCzas;

		public KPPodatki() { }

		/// <summary>
		/// Następny numer zapisu podatkowego osoby (1 dla osoby bez zapisów).
		/// </summary>
		public static int DajKolejneLpZapisu(int nrEwid)
		{
			return baza.PolDajInt("select isnull(max(LpZapisu), 0) + 1 from KPPodatki where NrEwid=@0", nrEwid, DbType.Int32, 4);
		}

		/// <summary>
		/// Dopisuje zapis do tabeli KPPodatki; operator z uprawnień (spacja bez nich), czas z serwera.
		/// </summary>
		public bool Dopisz()
		{
			baza.PolBezW("insert into KPPodatki (NrEwid, LpZapisu, RejestrLP, RokObrach, McObrach, NrListy, DataPrzychodu, KodPrzych, TypPodatku, TypZapisu, "
				+ "Przychod, KosztyUzyskania, KosztyKategoria, KosztyKorekta, Ulga, UlgaKategoria, UlgaKorekta, SkladkiZUS, SkladkiUZ, SkladkiUZOdlicz, "
				+ "SumaOdliczOdPrzych, SumaOdliczOdPodat, StopaPodatku, PodatekPobrany, PodatekZaniechany, PodatekRozliczenie, Oper, DataCzas) values "
				+ "(@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, @25, @26, GetDate())",
				nrEwid, DbType.Int32, 4, lpZapisu, DbType.Int32, 4, rejestrLp, DbType.StringFixedLength, 1,
				rokObrach, DbType.Int16, 2, mcObrach, DbType.Int16, 2, nrListy, DbType.Int32, 4, dataPrzychodu, DbType.DateTime, 8,
				kodPrzych ?? "", DbType.AnsiString, Math.Max(1, (kodPrzych ?? "").Length), typPodatku, DbType.StringFixedLength, 1, typZapisu, DbType.StringFixedLength, 1,
				przychod, DbType.Decimal, 16, kosztyUzyskania, DbType.Decimal, 16, kosztyKategoria ?? "", DbType.AnsiString, Math.Max(1, (kosztyKategoria ?? "").Length),
				kosztyKorekta, DbType.Decimal, 16, ulga, DbType.Decimal, 16, ulgaKategoria ?? "", DbType.AnsiString, Math.Max(1, (ulgaKategoria ?? "").Length),
				ulgaKorekta, DbType.Decimal, 16, skladkiZUS, DbType.Decimal, 16, skladkiUZ, DbType.Decimal, 16, skladkiUZOdlicz, DbType.Decimal, 16,
				sumaOdliczOdPrzych, DbType.Decimal, 16, sumaOdliczOdPodat, DbType.Decimal, 16, stopaPodatku, DbType.Decimal, 16,
				podatekPobrany, DbType.Decimal, 16, podatekZaniechany, DbType.Decimal, 16, podatekRozliczenie, DbType.Decimal, 16,
				upr == null ? " " : upr.Login, DbType.AnsiString, upr == null ? 1 : upr.Login.Length);
			return true;
		}
	}
}
