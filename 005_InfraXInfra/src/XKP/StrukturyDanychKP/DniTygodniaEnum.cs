// Days of the week numbered from Monday (1) to Sunday (7), as the KP calendars count them.
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>Dni tygodnia, poniedziałek = 1 ... niedziela = 7.</summary>
	public enum DniTygodniaEnum {
		Poniedzialek = 1,
		Wtorek = 2,
		Sroda = 3,
		Czwartek = 4,
		Piatek = 5,
		Sobota = 6,
		Niedziela = 7
	}
}
