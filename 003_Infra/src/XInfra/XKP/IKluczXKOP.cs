// Osoba na liście wybranych osób kontekstu okien KP (KontekstWybranychOsob): numer ewidencyjny osoby
// kartoteki XKOP. Brakował w częściach: członkowie z wywołań.
namespace Infra.XInfra.XKP
{
	/// <summary>Klucz osoby wybranej (numer ewidencyjny w kartotece XKOP).</summary>
	public interface IKluczXKOP
	{
		int NrEwid { get; }
	}
}
