// Temporary stand-in for the company-data controller (src/DaneFirmy/CntrlDaneFirmy.cs) while that file is
// out of the build (its window FrmDaneFirmy waits for the media, bank-account, PKD and notebook tabs): only
// the member that the organisational-structure windows call (CntrlXSOUser, CntrlXSOWykaz, CntrlXSODef),
// read as the real one reads it. Infra.csproj compiles this file only while poza_budowa.txt lists
// src/DaneFirmy/CntrlDaneFirmy.cs; it drops out by itself when the real class comes in.
namespace Infra.XInfra.DaneFirmy
{
	public class CntrlDaneFirmy
	{
		/// <summary>Aktywny podmiot słownika firmy "XFC" w okresie firmy; null gdy brak.</summary>
		public static XFirmaCechy DajDomyslneXFirmaCechy()
		{
			return XFirmaCechy.DajObiektAktywny(CntrlXOkresy.okresFirmy.okresO, "XFC");
		}
	}
}
