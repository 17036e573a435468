// Framework type (missing from the given parts): an electronic form ready to be saved as an XML
// file - its name, document, values shown to the user and validation against its schema.
using System.Xml;

namespace Infra.Xml
{
    /// <summary>
    /// Formularz elektroniczny zapisywany jako plik XML.
    /// </summary>
    public interface IFormularz
    {
        /// <summary>Nazwa formularza (nazwa pliku bez rozszerzenia).</summary>
        string Nazwa { get; }

        /// <summary>Dokument XML formularza.</summary>
        XmlDocument XML { get; }

        /// <summary>Kody wartości, które formularz udostępnia (null, gdy brak).</summary>
        string[] KodyWartosci { get; }

        /// <summary>Wartość o podanym kodzie albo null, gdy brak.</summary>
        decimal? DajWartosc(string kodWartosci);

        /// <summary>Sprawdza dokument z jego schematem; false i lista błędów, gdy niezgodny.</summary>
        bool Waliduj(out string[] bledy);
    }
}
