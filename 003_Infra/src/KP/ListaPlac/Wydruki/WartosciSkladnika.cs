/*
 * Holds the summed amounts and the display attributes of one pay-slip component.
 * SumaSkladnikowDoPaska creates, fills and reads these objects.
 */
namespace Infra.KP.ListaPlac.Wydruki
{
    public class WartosciSkladnika
    {
        public decimal WartoscLP = 0.0M;
        public decimal WartoscWalutaLP = 0.0M;
        public decimal WartosbBilansowa = 0.0M;
        public string NazwaDoPaska { get; set; }
        public int KolejnoscPotracania { get; set; }
        public char RodzajMiaryEw { get; set; }
        public int Sektor { get; set; }
        public string SyWaluty { get; set; }
    }
}
