// Interfejs dostępu do danych e-usług KP (wnioski urlopowe pobierane z serwera e-usługi), przez
// który IoC (RejestracjaInstancjiIoC) daje EInfraDane. Kod części nie woła jeszcze żadnego
// członka, więc interfejs ich nie ma.
namespace Infra.KP.Import.EInfra.DostepDoDanych
{
    /// <summary>
    /// Dostęp do danych e-usług KP.
    /// </summary>
    public interface IEInfraDane
    {
    }
}
