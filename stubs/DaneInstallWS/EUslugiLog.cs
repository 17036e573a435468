// Stand-in for the e-services activity log web service (DaneInstallWS.pl.infra.ws.EUslugiLog, an
// outside server): the logs are read from local files in <INFRA_USLUGI>/EUslugiLog:
// EUslugi.xml (columns Uzytkownik, Podmiot, PracKontrMan) and EPodatnik.xml (columns Uzytkownik,
// Podmiot, Deklaracja, IleDeklaracji, DataCzas), each a DataTable written with its schema.
using System.Data;

namespace DaneInstallWS.pl.infra.ws
{
	/// <summary>
	/// Log aktywności e-usług (zastępca odpowiadający z plików lokalnych).
	/// </summary>
	public class EUslugiLog
	{
		private const string Usluga = "EUslugiLog";

		/// <summary>Log dostępu do e-usług.</summary>
		public DataTable EUslugiDajLog()
		{
			return UslugaLokalna.CzytajTabele(Usluga, "EUslugi.xml");
		}

		/// <summary>Log deklaracji wysłanych programem e-Podatnik.</summary>
		public DataTable EPodatnikDajLog()
		{
			return UslugaLokalna.CzytajTabele(Usluga, "EPodatnik.xml");
		}
	}
}
