// Status uczestnika PPK wyznaczany ze zdarzeń (CntrlPPK.DajStatusWgZdarzenia) i stan osoby na
// dzień (CntrlPPK.DajStatusPPK). Brakowały w częściach; wartości i pola z wywołań.
using System;

namespace Infra.KP.PPK
{
    public enum StatusPPKEnum
    {
        Nieokreslony,
        OczekujeNaRejestracje,
        Aktywny,
        Odmowa,
        Rezygnacja,
        KoniecZatrudnienia,
    }

    /// <summary>Status PPK osoby na dzień i według ostatniego zdarzenia.</summary>
    public class StatusPPKPracownika
    {
        public int NrEwid { get; set; }
        public DateTime? DataStatusu { get; set; }
        public StatusPPKEnum StatusPPK { get; set; }
        public bool CzyWyslane { get; set; }
        public DateTime? OstDataStatusu { get; set; }
        public StatusPPKEnum OstStatusPPK { get; set; }
        public bool OstCzyWyslane { get; set; }
    }
}
