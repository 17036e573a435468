// Rozszerzenie kolekcji używane przez okna (wybór pozycji listy według warunku): numer pierwszego
// elementu spełniającego warunek.
using System;
using System.Collections.Generic;

namespace Infra.Formy
{
	/// <summary>
	/// Operacje na kolekcjach.
	/// </summary>
	public static class RozszerzeniaKolekcji
	{
		/// <summary>
		/// Numer (od 0) pierwszego elementu spełniającego warunek; -1, gdy żaden go nie spełnia.
		/// </summary>
		public static int FirstIndexOf<T>(this IEnumerable<T> elementy, Func<T, bool> warunek)
		{
			if (elementy == null) throw new ArgumentNullException("elementy");
			if (warunek == null) throw new ArgumentNullException("warunek");
			int i = 0;
			foreach (T e in elementy)
			{
				if (warunek(e)) return i;
				i++;
			}
			return -1;
		}
	}
}
