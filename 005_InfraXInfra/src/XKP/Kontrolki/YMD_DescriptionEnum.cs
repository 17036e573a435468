// How a years-months-days value is labelled in XKPMaskTextBox (see PresentationYMD).
namespace Infra.XInfra.XKP.Kontrolki {
	/// <summary>Opis wartości lata-miesiące-dni: brak, krótki (same liczby), długi (ze słowami).</summary>
	public enum YMD_DescriptionEnum {
		empty = 0,
		shortYMD = 1,
		longYMD = 2
	}
}
