// Znacznik zasobów schematu pliku wymiany "GRUPA_PPK" (PPK-PRACODAWCA-DO-PZIP.xsd) dla
// Infra.Xml.ResourcesXmlResolver w PlikPPKBazowy.WalidujZeSchematem. Brakował w częściach.
namespace Infra.KP.XSDSchematy.PPK.GrupaPPKXML
{
    public static class XSD
    {
    }
}
