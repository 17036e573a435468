// How an absence is granted (stored as KPAbsenc.TrybUdzielenia); used by the absence checks and
// the absence entry (CntrlAbsencje, CntrlHarmonogramy, KPEKP_ABSENC_DopiszA, FrmEZLA_Dysponowanie).
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>Tryb udzielenia absencji.</summary>
	public enum TrybUdzieleniaAbsencjiEnum {
		/// <summary>bez trybu</summary>
		Pusty,
		/// <summary>udzielona przez kadry</summary>
		Kadrowy,
		/// <summary>na żądanie pracownika</summary>
		NaŻądanie,
		/// <summary>udzielona automatycznie (plan urlopów)</summary>
		Automatycznie,
		/// <summary>rozliczenie standardowe (odbiór wolnego za nadgodziny)</summary>
		RozliczenieStandardowe
	}
}
