// Framework type (missing from the given parts): turns an object of a class generated from an XSD
// schema into an XML document with XmlSerializer.
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Infra.Xml
{
    /// <summary>
    /// Tworzy dokument XML z obiektu klasy serializowalnej (np. wygenerowanej ze schematu XSD).
    /// </summary>
    /// <typeparam name="T">Typ obiektu - korzeń dokumentu.</typeparam>
    public class XmlCreator<T>
    {
        private readonly bool przestrzenieXsiXsd;
        private readonly XmlSerializer serializer = new XmlSerializer(typeof(T));

        /// <summary>
        /// Tworzy obiekt.
        /// </summary>
        /// <param name="przestrzenieXsiXsd">true - korzeń dostaje deklaracje przestrzeni xsi i xsd
        /// (domyślne zachowanie XmlSerializer); false - tylko przestrzenie samego dokumentu.</param>
        public XmlCreator(bool przestrzenieXsiXsd)
        {
            this.przestrzenieXsiXsd = przestrzenieXsiXsd;
        }

        /// <summary>Dokument XML (UTF-8) z obiektu.</summary>
        public XmlDocument Create(T obiekt)
        {
            if (obiekt == null)
                throw new ArgumentNullException("obiekt");
            XmlDocument dokument = new XmlDocument();
            using (MemoryStream ms = new MemoryStream())
            {
                XmlWriterSettings ustawienia = new XmlWriterSettings();
                ustawienia.Encoding = new UTF8Encoding(false);
                ustawienia.Indent = true;
                using (XmlWriter w = XmlWriter.Create(ms, ustawienia))
                {
                    if (przestrzenieXsiXsd)
                    {
                        serializer.Serialize(w, obiekt);
                    }
                    else
                    {
                        XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                        ns.Add("", "");
                        serializer.Serialize(w, obiekt, ns);
                    }
                }
                ms.Position = 0;
                dokument.PreserveWhitespace = false;
                dokument.Load(ms);
            }
            return dokument;
        }
    }
}
