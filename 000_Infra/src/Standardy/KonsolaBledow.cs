// Konsola błędów (brakowała w częściach): błąd, który wołający łapie i nie pokazuje operatorowi, zapisany
// do śladu programu (Debug / Trace) z opisem miejsca.
using System;
using System.Diagnostics;

namespace Infra.Standardy
{
	public static class KonsolaBledow
	{
		/// <summary>Zapisuje opis i wyjątek do wyjścia Debug.</summary>
		public static void WypiszBladNaDebug(string opis, Exception e)
		{
			Debug.WriteLine(opis + ": " + e);
		}

		/// <summary>Zapisuje opis i wyjątek do wyjścia Trace.</summary>
		public static void WypiszBladNaTrace(string opis, Exception e)
		{
			Trace.WriteLine(opis + ": " + e);
		}
	}
}
