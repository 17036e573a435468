// Opcja seryjnego wydruku dokumentów: nowe dokumenty albo istniejące, niezaakceptowane lub zaakceptowane.
namespace Infra.KP.PrzetwarzanieSeryjne.Model
{
    public enum OpcjaDrukuUmowyEnum
    {
        /// <summary>Tworzy i drukuje dokumenty zmian, które ich jeszcze nie mają.</summary>
        TylkoNowe,
        /// <summary>Drukuje istniejące dokumenty niezaakceptowane.</summary>
        Niezaakceptowane,
        /// <summary>Drukuje istniejące dokumenty zaakceptowane.</summary>
        Zaakceptowane
    }
}
