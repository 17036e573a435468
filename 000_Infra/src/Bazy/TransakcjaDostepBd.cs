// Infra.Bazy.TransakcjaDostepBd: a transaction of a DostepBd as an object for a using block. It
// joins a transaction already open on that DostepBd, or starts its own, which Dispose ends: it
// commits after ZatwierdzPrzyDispose, otherwise it rolls back.
using System;
using System.Data;

namespace Infra.Bazy
{
	/// <summary>
	/// Transakcja bazy danych kończona przy Dispose.
	/// </summary>
	public class TransakcjaDostepBd : IDisposable
	{
		private readonly DostepBd baza;
		private readonly bool wlasna;
		private bool zatwierdz;
		private bool zakonczona;

		/// <summary>
		/// Rozpoczyna transakcję na podanej bazie (albo dołącza do już trwającej).
		/// </summary>
		/// <param name="baza">Baza danych, na której wykonywana jest transakcja.</param>
		public TransakcjaDostepBd(DostepBd baza)
			: this(baza, IsolationLevel.ReadCommitted)
		{
		}

		/// <summary>
		/// Rozpoczyna transakcję o podanym poziomie izolacji (albo dołącza do już trwającej).
		/// </summary>
		/// <param name="baza">Baza danych, na której wykonywana jest transakcja.</param>
		/// <param name="iso">Poziom izolacji transakcji.</param>
		public TransakcjaDostepBd(DostepBd baza, IsolationLevel iso)
		{
			this.baza = baza;
			wlasna = baza.OtworzTransakcje(iso);
		}

		/// <summary>
		/// Czy ten obiekt rozpoczął transakcję (a nie dołączył do trwającej).
		/// </summary>
		public bool CzyWlasnaTransakcja
		{
			get { return wlasna; }
		}

		/// <summary>
		/// Po tym wywołaniu Dispose zatwierdza transakcję zamiast ją wycofać.
		/// </summary>
		public void ZatwierdzPrzyDispose()
		{
			zatwierdz = true;
		}

		/// <summary>
		/// Kończy własną transakcję (zatwierdza po ZatwierdzPrzyDispose, inaczej wycofuje)
		/// i zamyka połączenie, które do niej otwarto. Cudzej transakcji nie zmienia.
		/// </summary>
		public void Dispose()
		{
			if (zakonczona)
				return;
			zakonczona = true;
			if (wlasna)
			{
				baza.ZamknijTransakcje(zatwierdz);
				baza.ZamknijPolaczenie();
			}
		}
	}
}
