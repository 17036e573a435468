// Rodzaj plików wymiany PPK utworzonych w eksporcie (WynikiKonstrukcjiPlikow.RodzajPlikow).
// Brakował w częściach; wartości z wywołań.
namespace Infra.KP.PPK.PlikiWymiany
{
    public enum RodzajPlikuEnum
    {
        Skladki,
        Zdarzenia,
    }
}
