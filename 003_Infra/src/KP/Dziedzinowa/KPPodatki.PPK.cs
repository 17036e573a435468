// Member of KPPodatki that the PPK part calls (CntrlPPK.DajDaneDoWydrukuPitPPK: the PIT check of
// PPK contributions): the totals of a person's tax records of one income code in a year.
using System;
using System.Data;
using Infra.KP.Kadry.KPPLA;

namespace Infra.KP.Dziedzinowa
{
	public partial class KPPodatki
	{
		/// <summary>
		/// Sumy zapisów podatkowych osoby z przychodów roku rok o kodzie przychodu kodPrzych, tylko zapisy z numerem
		/// listy płac (naliczone na liście); bez zapisów - zera.
		/// </summary>
		public static PodatkiSuma DajSumyDlaPracownikaIRokuIKoduPrzychoduIJestNrListy(int nrEwid, int rok, string kodPrzych)
		{
			DataTable dt = baza.PolDajDT_DA("select coalesce(sum(Przychod), 0), coalesce(sum(KosztyUzyskania), 0), coalesce(sum(SkladkiZUS), 0), coalesce(sum(Ulga), 0), "
				+ "coalesce(sum(PodatekPobrany), 0), coalesce(sum(PodatekZaniechany), 0) from KPPodatki "
				+ "where NrEwid=@0 AND KodPrzych=@1 AND DataPrzychodu>=@2 AND DataPrzychodu<@3 AND NrListy is not null",
				nrEwid, DbType.Int32, 4, kodPrzych ?? "", DbType.AnsiString, Math.Max(1, (kodPrzych ?? "").Length),
				new DateTime(rok, 1, 1), DbType.DateTime, 8, new DateTime(rok + 1, 1, 1), DbType.DateTime, 8);
			DataRow w = dt.Rows[0];
			return new PodatkiSuma
			{
				SKwotaPrzych = Convert.ToDecimal(w[0]), SKwotaKUP = Convert.ToDecimal(w[1]), SOdliczZUS = Convert.ToDecimal(w[2]),
				SKwotaUlgi = Convert.ToDecimal(w[3]), SPodatek = Convert.ToDecimal(w[4]), SPodatekZaniechany = Convert.ToDecimal(w[5]),
			};
		}
	}
}
