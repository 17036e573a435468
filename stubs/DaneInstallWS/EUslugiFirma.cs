// Stand-in for the e-services company web service (DaneInstallWS.eu.euslugi.firma.www.WebService,
// an outside server): each contractor row the caller sends (the values list of one row, as
// text) is appended as a line to the local file <INFRA_USLUGI>/EUslugiFirma/Kontrahenci.txt.
using System;
using System.IO;
using System.Text;

namespace DaneInstallWS.eu.euslugi.firma.www
{
	/// <summary>
	/// Usługa e-usług firmy (zastępca zapisujący do pliku lokalnego).
	/// </summary>
	public class WebService
	{
		private const string Usluga = "EUslugiFirma";

		/// <summary>Dopisuje wiersz kontrahenta (lista wartości wiersza).</summary>
		public void KontrahenciDopiszWiersz(string wiersz)
		{
			File.AppendAllText(Path.Combine(UslugaLokalna.Katalog(Usluga), "Kontrahenci.txt"),
				wiersz + Environment.NewLine, Encoding.UTF8);
		}
	}
}
