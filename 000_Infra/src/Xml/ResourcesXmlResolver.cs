// Framework type (missing from the given parts): resolves schema files (and the files they
// include or import) from the resources embedded in an assembly, beside a marker type.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Infra.Xml
{
    /// <summary>
    /// Rozwiązuje adresy plików (schematów XSD) na zasoby osadzone w zestawie podanego typu.
    /// Zasób szukany jest najpierw w przestrzeni nazw typu, potem po samej nazwie pliku; gdy
    /// zasobu brak - plik o tej nazwie w katalogu programu.
    /// </summary>
    public class ResourcesXmlResolver : XmlUrlResolver
    {
        private readonly Type typ;

        /// <summary>Resolver dla zasobów zestawu i przestrzeni nazw typu.</summary>
        public ResourcesXmlResolver(Type typ)
        {
            if (typ == null)
                throw new ArgumentNullException("typ");
            this.typ = typ;
        }

        public override Uri ResolveUri(Uri baseUri, string relativeUri)
        {
            // Same nazwy plików trafiają do GetEntity bez łączenia z adresem bazowym dysku.
            string nazwa = NazwaPliku(relativeUri);
            if (ZnajdzZasob(nazwa) != null)
                return new Uri("zasob:///" + Uri.EscapeDataString(nazwa));
            return base.ResolveUri(baseUri, relativeUri);
        }

        public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
        {
            if (absoluteUri != null && absoluteUri.Scheme == "zasob")
            {
                string nazwa = Uri.UnescapeDataString(absoluteUri.AbsolutePath.TrimStart('/'));
                string zasob = ZnajdzZasob(nazwa);
                if (zasob != null)
                    return typ.Assembly.GetManifestResourceStream(zasob);
                throw new FileNotFoundException("Brak zasobu " + nazwa + " w " + typ.Assembly.GetName().Name);
            }
            return base.GetEntity(absoluteUri, role, ofObjectToReturn);
        }

        /// <summary>Strumień pliku o podanej nazwie (zasób albo plik w katalogu programu).</summary>
        public Stream Otworz(string nazwaPliku)
        {
            string zasob = ZnajdzZasob(nazwaPliku);
            if (zasob != null)
                return typ.Assembly.GetManifestResourceStream(zasob);
            string plik = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, nazwaPliku);
            if (File.Exists(plik))
                return File.OpenRead(plik);
            throw new FileNotFoundException("Nie znaleziono schematu " + nazwaPliku + " (zasoby " + typ.Assembly.GetName().Name + ", katalog programu).", nazwaPliku);
        }

        private string ZnajdzZasob(string nazwaPliku)
        {
            if (string.IsNullOrEmpty(nazwaPliku))
                return null;
            string[] zasoby = typ.Assembly.GetManifestResourceNames();
            string pelna = typ.Namespace + "." + nazwaPliku;
            string wynik = zasoby.FirstOrDefault(z => string.Equals(z, pelna, StringComparison.OrdinalIgnoreCase));
            if (wynik == null)
                wynik = zasoby.FirstOrDefault(z => z.EndsWith("." + nazwaPliku, StringComparison.OrdinalIgnoreCase));
            return wynik;
        }

        private static string NazwaPliku(string adres)
        {
            if (string.IsNullOrEmpty(adres))
                return adres;
            int i = Math.Max(adres.LastIndexOf('/'), adres.LastIndexOf('\\'));
            return i >= 0 ? adres.Substring(i + 1) : adres;
        }
    }
}
