namespace Infra.KP.Dziedzinowa
{
    /// <summary>
    /// Okres należny składnika listy płac (RokNalezny, McNalezny, KwartalNalezny z KPWyplatySkladniki),
    /// zwracany przez CntrlListaPlac.DajOkresyNaleznySkladnikaZListyPlac.
    /// </summary>
    public class OkresNaleznyRokMiesiacKwartal
    {
        public int Rok { get; set; }
        public int? Miesiac { get; set; }
        public int? Kwartal { get; set; }
    }
}
