// Framework type (missing from the given parts): validates an XML document against a schema
// loaded through a resolver and returns the list of validation errors.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace Infra.Xml
{
    /// <summary>
    /// Sprawdzanie zgodności dokumentu XML ze schematem XSD.
    /// </summary>
    public class XmlValidator
    {
        private readonly XmlResolver resolver;
        private readonly string nazwaSchematu;
        /// <summary>
        /// Compiled once on first use and then reused by every Validate call. It is set only after
        /// Compile succeeds, so a failed load leaves it null and the next call tries again.
        /// </summary>
        private XmlSchemaSet schematy;

        /// <summary>
        /// Walidator schematu o podanej nazwie pliku; schemat i pliki, które dołącza, daje resolver.
        /// </summary>
        public XmlValidator(XmlResolver resolver, string nazwaSchematu)
        {
            if (resolver == null)
                throw new ArgumentNullException("resolver");
            this.resolver = resolver;
            this.nazwaSchematu = nazwaSchematu;
        }

        private XmlSchemaSet DajSchematy()
        {
            if (schematy != null)
                return schematy;
            XmlSchemaSet zbior = new XmlSchemaSet();
            zbior.XmlResolver = resolver;
            Stream strumien;
            // A ResourcesXmlResolver opens the file through Otworz, which also falls back to a
            // file in the program directory. Any other resolver goes through ResolveUri and
            // GetEntity.
            ResourcesXmlResolver rxr = resolver as ResourcesXmlResolver;
            if (rxr != null)
            {
                strumien = rxr.Otworz(nazwaSchematu);
            }
            else
            {
                Uri uri = resolver.ResolveUri(null, nazwaSchematu);
                strumien = (Stream)resolver.GetEntity(uri, null, typeof(Stream));
            }
            using (strumien)
            {
                XmlReaderSettings ustawienia = new XmlReaderSettings();
                ustawienia.XmlResolver = resolver;
                ustawienia.DtdProcessing = DtdProcessing.Ignore;
                using (XmlReader r = XmlReader.Create(strumien, ustawienia, "zasob:///" + Uri.EscapeDataString(nazwaSchematu)))
                {
                    // A null target namespace means the schema's own targetNamespace is used.
                    zbior.Add(null, r);
                }
            }
            // Schema errors and unresolved references throw here. Validate catches them and
            // reports them as a single error.
            zbior.Compile();
            schematy = zbior;
            return schematy;
        }

        /// <summary>
        /// Sprawdza dokument; zwraca opisy błędów (pusta tablica - dokument zgodny ze schematem).
        /// Brak albo błąd schematu też jest zwracany jako błąd.
        /// </summary>
        public string[] Validate(XmlDocument dokument)
        {
            if (dokument == null)
                throw new ArgumentNullException("dokument");
            List<string> bledy = new List<string>();
            XmlSchemaSet zbior;
            try
            {
                zbior = DajSchematy();
            }
            catch (Exception ex)
            {
                // Any failure while loading the schema ends validation before the document is
                // read.
                bledy.Add("Nie można wczytać schematu " + nazwaSchematu + ": " + ex.Message);
                return bledy.ToArray();
            }
            XmlReaderSettings ustawienia = new XmlReaderSettings();
            ustawienia.ValidationType = ValidationType.Schema;
            ustawienia.Schemas = zbior;
            // Warnings are collected too, with a prefix, so a result holding only warnings is
            // still non-empty.
            ustawienia.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            ustawienia.ValidationEventHandler += (s, e) =>
            {
                // Line and column refer to the OuterXml text being read, not to any file the
                // document came from.
                string miejsce = e.Exception != null && e.Exception.LineNumber > 0
                    ? " (wiersz " + e.Exception.LineNumber + ", kolumna " + e.Exception.LinePosition + ")" : "";
                bledy.Add((e.Severity == XmlSeverityType.Warning ? "Ostrzeżenie: " : "") + e.Message + miejsce);
            };
            using (StringReader sr = new StringReader(dokument.OuterXml))
            using (XmlReader r = XmlReader.Create(sr, ustawienia))
            {
                try
                {
                    // Reading drives validation; each problem reaches the handler as an event
                    // while the reader advances.
                    while (r.Read())
                    {
                    }
                }
                catch (XmlException ex)
                {
                    // Malformed XML stops the reading, and the errors gathered so far are returned
                    // together with this one.
                    bledy.Add(ex.Message);
                }
            }
            return bledy.ToArray();
        }
    }
}
