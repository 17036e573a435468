// Wyjątek przerywający pracę anulowaną przez użytkownika w oknie postępu (IRaportPostepu).
using System;

namespace Infra.Standardy
{
	/// <summary>
	/// Zgłaszany, gdy użytkownik anulował pracę raportującą postęp; łapie go wołający, który
	/// wycofuje zmiany.
	/// </summary>
	[Serializable]
	public class AnulujException : Exception
	{
		/// <summary>
		/// Wyjątek z komunikatem standardowym.
		/// </summary>
		public AnulujException()
			: base("Praca została anulowana przez użytkownika.")
		{
		}

		/// <summary>
		/// Wyjątek z podanym komunikatem.
		/// </summary>
		public AnulujException(string komunikat)
			: base(komunikat)
		{
		}
	}
}
