// Stałe algorytmów KP, których brakowało w częściach (wołane w obliczeniach list płac, CntrlListaPlac.Algorytmy4Do6.cs):
// sposób sumowania algorytmu (KPAlgorytmy.SposobSumowania, kody jak w oknie algorytmu FrmKPAlgorytmyDM) i rodzaj
// sumowanych składników (waluta sumowania 'B' - wartości bilansowe, jak w SS_OB i SK_OB).
namespace Infra.KP.Slowniki
{
    /// <summary>Sposób sumowania składników algorytmu (KPAlgorytmy.sposobSumowania).</summary>
    public static class KPAlgorytmySposobSumowania
    {
        /// <summary>Bieżąca lista płac.</summary>
        public const char BIEZACO = 'B';
        /// <summary>Obrachunkowy miesiąc.</summary>
        public const char OB = 'O';
        /// <summary>Miesiąc wypłaty.</summary>
        public const char WYPL = 'W';
        /// <summary>Należny miesiąc.</summary>
        public const char NALEZNOSCI = 'N';
    }

    /// <summary>Rodzaj sumowanych wartości składników w algorytmach (waluta sumowania sum SS_*, SK_*).</summary>
    public static class KPAlgorytmyRodzajSkladnika
    {
        /// <summary>Wartości bieżącego okresu w walucie bilansowej.</summary>
        public const char OKRES_BIEZACO = 'B';
    }
}
