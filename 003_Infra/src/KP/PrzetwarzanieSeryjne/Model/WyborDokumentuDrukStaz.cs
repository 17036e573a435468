// Wiersz okna wyboru dokumentów o stażu pracy do seryjnego wydruku (FrmWyborDokumentowDrukStaz): dla nowych dokumentów
// próg stażu i wymiar, dla istniejących symbol wzorca i nazwa dokumentu.
namespace Infra.KP.PrzetwarzanieSeryjne.Model
{
    public class WyborDokumentuDrukStaz : WyborDokumentuDruk
    {
        public string NrUmowy { get; set; }
        public decimal Staz { get; set; }
        public decimal WymiarStazu { get; set; }
        public string SymbolDokumentu { get; set; }
        public string NrDokumentu { get; set; }
    }
}
