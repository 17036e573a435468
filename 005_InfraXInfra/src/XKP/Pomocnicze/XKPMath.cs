// Arithmetic helpers of the KP dictionaries: a decimal turned into a common fraction (e.g. the
// part of a full-time post, 0.75 = 3/4).
using System;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra.XKP.Pomocnicze
{
	/// <summary>
	/// Obliczenia KP.
	/// </summary>
	public static class XKPMath
	{
		/// <summary>
		/// Zapisuje w ułamku wartość dziesiętną jako ułamek zwykły nieskracalny (0.75 = 3/4,
		/// 1.5 = 3/2, 0 = 0/1); liczy się tyle miejsc po przecinku, ile ma wartość (do 9).
		/// </summary>
		public static void Fraction(decimal wartosc, ref UlamekZwykly ulamek)
		{
			decimal w = Math.Round(wartosc, 9);
			long mianownik = 1;
			while (w != decimal.Truncate(w) && mianownik < 1000000000L)
			{
				w *= 10;
				mianownik *= 10;
			}
			long licznik = (long)decimal.Truncate(w);
			long nwd = Nwd(Math.Abs(licznik), mianownik);
			ulamek.Licznik = (int)(licznik / nwd);
			ulamek.Mianownik = (int)(mianownik / nwd);
		}

		private static long Nwd(long a, long b)
		{
			while (b != 0) { long t = a % b; a = b; b = t; }
			return a == 0 ? 1 : a;
		}
	}
}
