// Stand-in for the company web service (DaneInstallWS.InfraInfraPl.WebService, an outside
// server): the list of contractors is read from the local file <INFRA_USLUGI>/InfraInfraPl/
// Kontrah.xml (a DataTable written with its schema).
using System.Data;

namespace DaneInstallWS.InfraInfraPl
{
	/// <summary>
	/// Usługa firmowa (zastępca odpowiadający z pliku lokalnego).
	/// </summary>
	public class WebService
	{
		private const string Usluga = "InfraInfraPl";

		/// <summary>Lista kontrahentów.</summary>
		public DataTable Kontrah()
		{
			return UslugaLokalna.CzytajTabele(Usluga, "Kontrah.xml");
		}
	}
}
