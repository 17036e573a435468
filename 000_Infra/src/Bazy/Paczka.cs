// Infra.Bazy.Paczka: a decimal value of a command parameter packed with its precision and scale
// (passed to DostepBd in place of the value of a (value, DbType, size) triple).
using System;

namespace Infra.Bazy
{
	/// <summary>
	/// Wartość parametru dziesiętnego z precyzją i skalą.
	/// </summary>
	public class Paczka
	{
		/// <summary>Wartość parametru (liczba albo DBNull).</summary>
		public object Wartosc { get; private set; }
		/// <summary>Liczba cyfr.</summary>
		public byte Precyzja { get; private set; }
		/// <summary>Liczba cyfr po przecinku.</summary>
		public byte Skala { get; private set; }

		/// <summary>
		/// Pakuje wartość z precyzją i skalą.
		/// </summary>
		/// <param name="wartosc">Wartość parametru (null albo DBNull - NULL).</param>
		/// <param name="precyzja">Liczba cyfr.</param>
		/// <param name="skala">Liczba cyfr po przecinku.</param>
		public Paczka(object wartosc, byte precyzja, byte skala)
		{
			Wartosc = wartosc ?? DBNull.Value;
			Precyzja = precyzja;
			Skala = skala;
		}
	}
}
