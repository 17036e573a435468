namespace Infra.KP.ListaPlac
{
    /// <summary>
    /// Podstawa składek PPK osoby w miesiącu (wynik CntrlListaPlac.KPLPEtap32_PPK).
    /// </summary>
    public class KPLPEtap32Result
    {
        public int NrEwid { get; set; }
        public decimal PodstawaPPK { get; set; }
    }
}
