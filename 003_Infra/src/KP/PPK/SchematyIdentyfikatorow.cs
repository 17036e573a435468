// Nazwy zdarzeń uczestnika PPK zapisywane w KPKOP_PPK.Zdarzenie (CntrlPPK.DajStatusWgZdarzenia),
// porównywane przez pliki wymiany. Brakowały w częściach.
namespace Infra.KP.PPK
{
    public static class SchematyIdentyfikatorow
    {
        public enum ZdarzenieZCinsEnum
        {
            REJESTRACJA,
            ZMIANA,
            ZMIANAKONTAKTU,
            WZNOWIENIE,
            ODMOWA,
            REZYGNACJA,
            KONIECZATRUDNIENIA,
        }
    }
}
