using System.Collections.Generic;

namespace Infra.XInfra.XKP
{
    /// <summary>
    /// Kolekcja definicji wywołań okien.
    /// </summary>
    /// <remarks>
    /// <para>Zawiera informację na temat kolekcji okien dostępnych dla aplikacji: <br/>
    /// - nazwę z numerem seryjnym okna, który będzie pokazany w menu "Okno"<br/>
    /// - zdarzenie do obsługi na wywołanie tego okna<br/>
    /// <br/>
    /// <b>Dodawanie nowych definicji</b><br/>
    /// <br/>
    /// Masz możliwość dziedziczyć z tej klasy i dostosować w zależności od potrzeby.<br/>
    /// </para>
    /// </remarks>
    public abstract class WywolaniaOkienKolekcja : IWywolaniaOkienKolekcja
    {
        /// <summary>
        /// Derived classes decide the storage and how duplicate IDs are handled.
        /// </summary>
        public abstract void Add(IWywolaniaOkienElementKolekcji elementkolekcji);

        public abstract int Count
        {
            get;
        }

        /// <summary>
        /// The menu is built from this enumeration, so its order is the order of the menu items.
        /// </summary>
        public abstract IEnumerable<IWywolaniaOkienElementKolekcji> Values
        {
            get;
        }

        /// <summary>
        /// Lookup by IDElementKolekcji. The result for an unknown ID is left to the derived class.
        /// </summary>
        public abstract IWywolaniaOkienElementKolekcji this[string idelementkolekcji]
        {
            get;
        }
    }
}
