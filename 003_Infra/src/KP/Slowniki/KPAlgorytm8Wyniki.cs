using Infra.Typy;

namespace Infra.KP.Slowniki
{
    /// <summary>
    /// Wyniki algorytmu 8 (podstawa zasiłku) liczone przez CntrlKPAlgorytmy.KPAlgorytm8_ObliczPodstawy
    /// i czytane przy przeliczaniu zasiłku (CntrlKPPla).
    /// </summary>
    public class KPAlgorytm8Wyniki
    {
        public int ProcZas { get; set; }
        public int IleMcyWszystkie { get; set; }
        public int IleMcyZaliczone { get; set; }
        public decimal PodstawaNettoWszystkie { get; set; }
        public decimal PodstawaNettoZaliczone { get; set; }
        public decimal PodstawaZUSPozaChorWszystkie { get; set; }
        public decimal PodstawaZUSPozaChorZaliczone { get; set; }
        public bool NastapilaZmianaEtatu { get; set; }
        public RokMiesiac RokMcPierwszejPodstawy { get; set; }
    }
}
