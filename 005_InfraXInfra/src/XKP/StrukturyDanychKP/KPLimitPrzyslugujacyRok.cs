// The absence limit due in a year: the current year's days and hours, days on demand, and the
// days and hours carried over from the year before (BO) (result of CntrlAbsencje.KPDaj_LimitP_Rok).
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Struktura limitu absencji przysługującego w roku.
	/// </summary>
	public struct KPLimitPrzyslugujacyRok {
		/// <summary>Dni przysługujące w roku.</summary>
		public decimal PrzysDni { get; set; }
		/// <summary>Godziny przysługujące w roku.</summary>
		public WymiarCzasuHMS PrzysGodz { get; set; }
		/// <summary>Dni na żądanie przysługujące w roku.</summary>
		public decimal PrzysTel { get; set; }
		/// <summary>Dni z bilansu otwarcia (zaległe).</summary>
		public decimal BODni { get; set; }
		/// <summary>Godziny z bilansu otwarcia (zaległe).</summary>
		public WymiarCzasuHMS BOGodz { get; set; }
	}
}
