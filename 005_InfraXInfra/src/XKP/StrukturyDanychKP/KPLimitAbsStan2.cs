// The state of an absence limit in a year: due, used, remaining, and used as time off for
// overtime (WE) (result of CntrlAbsencje.KPEKP_ABS_STAN; read by the absence windows and printouts).
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Stan limitu absencji w roku.
	/// </summary>
	public class KPLimitAbsStan2 {
		/// <summary>Limit przysługujący; brak limitów - null.</summary>
		public KPLimitPrzyslugujacyRok? LimitPrzyslugujacy { get; set; }
		/// <summary>Limit wykorzystany.</summary>
		public KPLimitAbsencji LimitWykorzystany { get; set; }
		/// <summary>Limit pozostały; brak limitu przysługującego - null.</summary>
		public KPLimitAbsencji? LimitPozostaly { get; set; }
		/// <summary>Limit wykorzystany jako wolne za nadgodziny (akcja WE); brak - null.</summary>
		public KPLimitAbsencji? LimitWykorzystanyWE { get; set; }
	}
}
