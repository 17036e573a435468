// The missing part of the MDF service reference (Referencje_do_Us_ugi_MDF.cs holds the client
// WebAPISoapClient and MDFRejestr, MDFKontrahent.cs the contractor): the service contract WebAPISoap
// that the client's channel carries, and the data classes of its invoice, correction, VAT-event and
// ledger-row operations. Written from the client's calls: the contract has the client's operations
// with their parameters.
using System.ServiceModel;

namespace Infra.XInfra.MDF
{
	/// <summary>Kontrakt usługi MDF (WebAPI).</summary>
	[ServiceContract(ConfigurationName = "Infra.XInfra.MDF.WebAPISoap")]
	public interface WebAPISoap
	{
		[OperationContract]
		[XmlSerializerFormat]
		MDFKontrahent MDFDajKontrahenta(string UserDoSerwisu, string PasswordDoSerwisu, string UserAPI, string PasswordAPI, string KontrahentIdentyfikator);

		[OperationContract]
		[XmlSerializerFormat]
		MDFKontrahent[] MDFDajKontrahentow(string UserDoSerwisu, string PasswordDoSerwisu, string UserAPI, string PasswordAPI);

		[OperationContract]
		[XmlSerializerFormat]
		string MDFDopiszModyfikujKontrahenta(string UserDoSerwisu, string PasswordDoSerwisu, string UserAPI, string PasswordAPI, MDFKontrahent kontrahent);

		[OperationContract]
		[XmlSerializerFormat]
		string MDFUsunKontrahenta(string UserDoSerwisu, string PasswordDoSerwisu, string UserAPI, string PasswordAPI, string KontrahentIdentyfikator);

		[OperationContract]
		[XmlSerializerFormat]
		MDFRejestr[] MDFDajRejestryFaktur(string UserDoSerwisu, string PasswordDoSerwisu, string UserAPI, string PasswordAPI);

		[OperationContract]
		[XmlSerializerFormat]
		MDFFaktura[] MDFDajFakturyWystawioneWMiesiacu(string UserDoSerwisu, string PasswordDoSerwisu, string UserAPI, string PasswordAPI, int miesiac, int rok, string rejestr);

		[OperationContract]
		[XmlSerializerFormat]
		string MDFZapamietajFakture(string UserDoSerwisu, string PasswordDoSerwisu, string UserAPI, string PasswordAPI, MDFFaktura faktura);

		[OperationContract]
		[XmlSerializerFormat]
		string MDFZapamietajKorekte(string UserDoSerwisu, string PasswordDoSerwisu, string UserAPI, string PasswordAPI, MDFKorekta korekta);

		[OperationContract]
		[XmlSerializerFormat]
		string MDFUsunFakture(string UserDoSerwisu, string PasswordDoSerwisu, string UserAPI, string PasswordAPI, int miesiac, int rok, string rejestr, int nrFaktury);

		[OperationContract]
		[XmlSerializerFormat]
		MDFRodzajZdarzVAT[] MDFRodzajeZdarzenVAT(string UserDoSerwisu, string PasswordDoSerwisu, string UserAPI, string PasswordAPI);

		[OperationContract]
		[XmlSerializerFormat]
		string MDFZapiszWierszPkPiR(string UserDoSerwisu, string PasswordDoSerwisu, string UserAPI, string PasswordAPI, MDFWierszPKPiR w);
	}

	// The data classes of the invoice, correction, VAT-event and ledger-row operations: no caller reads or
	// sets a member of them, so they hold none.

	/// <summary>Faktura rejestru MDF.</summary>
	public class MDFFaktura { }

	/// <summary>Korekta faktury rejestru MDF.</summary>
	public class MDFKorekta { }

	/// <summary>Rodzaj zdarzenia VAT.</summary>
	public class MDFRodzajZdarzVAT { }

	/// <summary>Wiersz podatkowej księgi przychodów i rozchodów.</summary>
	public class MDFWierszPKPiR { }
}
