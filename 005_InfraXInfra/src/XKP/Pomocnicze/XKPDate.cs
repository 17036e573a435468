// Date helpers of the KP dictionaries: first and last day of a year, the Polish day of the week
// (Monday = 1 ... Sunday = 7) and the short date text with unset dates shown as empty.
using System;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra.XKP.Pomocnicze
{
	/// <summary>
	/// Operacje na datach KP.
	/// </summary>
	public static class XKPDate
	{
		/// <summary>1 stycznia roku.</summary>
		public static DateTime PoczatekRoku(int rok)
		{
			return new DateTime(rok, 1, 1);
		}
		/// <summary>1 stycznia roku daty.</summary>
		public static DateTime PoczatekRoku(DateTime data)
		{
			return PoczatekRoku(data.Year);
		}
		/// <summary>31 grudnia roku.</summary>
		public static DateTime KoniecRoku(int rok)
		{
			return new DateTime(rok, 12, 31);
		}
		/// <summary>Dzień tygodnia daty: poniedziałek = 1 ... niedziela = 7.</summary>
		public static DniTygodniaEnum DzienTygodnia(DateTime data)
		{
			return data.DayOfWeek == DayOfWeek.Sunday ? DniTygodniaEnum.Niedziela : (DniTygodniaEnum)(int)data.DayOfWeek;
		}
		/// <summary>Data krótko; data nieustalona (nie późniejsza niż XKPConst.DataMinimalna) - pusty tekst.</summary>
		public static string ToShortDateString(DateTime data)
		{
			return data <= XKPConst.DataMinimalna ? "" : data.ToShortDateString();
		}
		public static string ToShortDateString(DateTime? data)
		{
			return data.HasValue ? ToShortDateString(data.Value) : "";
		}
	}
}
