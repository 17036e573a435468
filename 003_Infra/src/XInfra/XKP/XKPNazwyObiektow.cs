// Nazwy obiektów (tabel) KP do komunikatów (KomunikatyXINFRA.XKP: brak obiektu, błąd zapisu). Brakowało w
// częściach: człony z wywołań (CtrlKPSlSysPl, okna zatrudnienia KPZATR).
namespace Infra.XInfra.XKP
{
	/// <summary>Nazwy obiektów do komunikatów.</summary>
	public static class XKPNazwyObiektow
	{
		/// <summary>Słownik składników płac.</summary>
		public const string XSlSkPl = "XSlSkPl";
		/// <summary>Składniki płacowe umowy.</summary>
		public const string KPKUPlace = "KPKUPlace";
	}
}
