/*
 * Post-processes a serialized KEDU document against the kedu_5_3 and xmldsig schemas embedded in
 * this assembly. When the document has no schemas yet, each public method first validates it, so
 * that its nodes carry schema type information. It then walks the element tree, collects nodes of
 * the wanted XSD types and rewrites their text in place. DajPoprawneLiczbyDecimal writes decimals
 * with two places and a dot. DajPoprawneStringi cuts strings and non-negative integers to a length
 * read from their type name. Both return the same document object they were given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using System.Xml.Schema;
using System.Globalization;

namespace Infra.KP.FormularzeZUS_2_10
{
    public class WalidacjaXML
    {
        public XmlDocument DajPoprawneLiczbyDecimal(XmlDocument dokumentXML)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Schema resources are found by the end of their name, so the namespace prefix of the
            // resource name does not matter.
            string resourceNamexsd = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("kedu_5_3.xsd"));
            Stream plikKedu_5_3xsd = assembly.GetManifestResourceStream(resourceNamexsd);

            string resourceNamexsdXmldsig = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("xmldsig-core-schema_5.xsd"));
            Stream plikKedu_5_3xsdXmldsig = assembly.GetManifestResourceStream(resourceNamexsdXmldsig);
            // Schemas are loaded and validation is run only on a document without schemas; a
            // document already handled by the other method keeps the schema information from that
            // first validation.
            if (dokumentXML.Schemas.Count == 0)
            {
                using (XmlTextReader czytnikXsd = new XmlTextReader(plikKedu_5_3xsd)) dokumentXML.Schemas.Add(null, czytnikXsd);

                using (XmlTextReader czytnikXmldsig = new XmlTextReader(plikKedu_5_3xsdXmldsig)) dokumentXML.Schemas.Add(null, czytnikXmldsig);
                // Because a handler is passed, validation problems are reported to the empty
                // handler instead of being thrown, and processing goes on even for an invalid
                // document.
                dokumentXML.Validate(XmlDocument_ValidationEventHandler);
            }
            if (plikKedu_5_3xsd != null) plikKedu_5_3xsd.Dispose();
            if (plikKedu_5_3xsdXmldsig != null) plikKedu_5_3xsdXmldsig.Dispose();
            List<XmlNode> listaDecimali = new List<XmlNode>();
            // The traversal starts at the root element and depends on the schema types set by the
            // validation above.
            DajListeDecimali(dokumentXML.DocumentElement, listaDecimali);
            // W polu dec oczekiwane jest natychmiastowe podanie wszystkich znaków liczby, bez przecinka, jako separatora dziesiętnych, o ustalonej na 0-16 liczbie znaków.
            //W polu decPLN oczekiwane jest natychmiastowe podanie wszystkich znaków kwoty w zł i gr, bez przecinka, jako separatora złotówek i groszy.
            // W polu decPLF oczekiwane jest natychmiastowe podanie wszystkich znaków kwoty w zł i gr, bez przecinka, jako separatora złotówek i groszy.
            // W polu decPLX oczekiwane jest natychmiastowe podanie co najmniej 2 znaków kwoty w gr, bez przecinka, jako separatora złotówek i groszy.
            // Dlatego wszędzie zapisywane będą 2 znaki liczby po przecinku
            decimal liczba;
            foreach (XmlNode xn in listaDecimali)
            {
                // Commas become dots, so both "12,5" and "12.5" parse under the invariant culture.
                xn.InnerText = xn.InnerText.Replace(',', '.');
                if (decimal.TryParse(xn.InnerText, NumberStyles.Any, CultureInfo.InvariantCulture, out liczba))
                {
                    // Parsed values are written with exactly two decimal places: "12,5" becomes
                    // "12.50" and "3" becomes "3.00"; text that does not parse keeps its
                    // dot-replaced form.
                    xn.InnerText = liczba.ToString("F2", CultureInfo.InvariantCulture);
                }
            }
            return dokumentXML;
        }

        /// <summary>
        /// Left empty so that validation errors are ignored rather than raised.
        /// </summary>
        void XmlDocument_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
        }

        void DajListeDecimali(XmlElement element, List<XmlNode> listaDecimali)
        {
            if (element.SchemaInfo != null && element.SchemaInfo.SchemaType != null && element.SchemaInfo.SchemaType.TypeCode == XmlTypeCode.Decimal)
            {
                listaDecimali.Add(element);
            }

            // Recursion goes depth first into child elements, so collected nodes are in document
            // order.
            foreach (XmlNode xn in element.ChildNodes)
            {
                if (xn.NodeType == XmlNodeType.Attribute)
                {
                    XmlAttribute xa = (XmlAttribute)xn;
                    if (xa.SchemaInfo != null && xa.SchemaInfo.SchemaType != null && xa.SchemaInfo.SchemaType.TypeCode == XmlTypeCode.Decimal)
                    {
                        listaDecimali.Add(xa);
                    }
                }
                else if (xn.NodeType == XmlNodeType.Element)
                {
                    DajListeDecimali((XmlElement)xn, listaDecimali);
                }
            }
        }

        public XmlDocument DajPoprawneStringi(XmlDocument dokumentXML)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string resourceNamexsd = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("kedu_5_3.xsd"));
            Stream plikKedu_5_3xsd = assembly.GetManifestResourceStream(resourceNamexsd);

            string resourceNamexsdXmldsig = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("xmldsig-core-schema_5.xsd"));
            Stream plikKedu_5_3xsdXmldsig = assembly.GetManifestResourceStream(resourceNamexsdXmldsig);
            if (dokumentXML.Schemas.Count == 0)
            {
                using (XmlTextReader czytnikXsd = new XmlTextReader(plikKedu_5_3xsd)) dokumentXML.Schemas.Add(null, czytnikXsd);

                using (XmlTextReader czytnikXmldsig = new XmlTextReader(plikKedu_5_3xsdXmldsig)) dokumentXML.Schemas.Add(null, czytnikXmldsig);
                dokumentXML.Validate(XmlDocument_ValidationEventHandler);
            }
            if (plikKedu_5_3xsd != null) plikKedu_5_3xsd.Dispose();
            if (plikKedu_5_3xsdXmldsig != null) plikKedu_5_3xsdXmldsig.Dispose();
            List<XmlNode> listaStringow = new List<XmlNode>();
            DajListeStringow(dokumentXML.DocumentElement, listaStringow);

            foreach (XmlNode xn in listaStringow)
            {
                // Commas become dots in every collected string too, before any length check.
                xn.InnerText = xn.InnerText.Replace(',', '.');
                string nazwaTypu = xn.SchemaInfo.SchemaType.Name;
                int liczbaZnakow=1;
                string liczba="";
                if (nazwaTypu.Contains("_"))
                {
                    // The text after the last underscore of the type name is taken as the maximum
                    // length when it starts with a digit; a type named "x_12" limits text to 12
                    // characters, and names without such a suffix leave the text unchanged.
                    liczba = nazwaTypu.Substring(nazwaTypu.LastIndexOf("_") + 1);
                    if (char.IsDigit(liczba[0]))
                    {
                        // If the suffix starts with a digit but does not parse as a whole number,
                        // TryParse sets liczbaZnakow to 0 and any non-empty text is cut to empty.
                        int.TryParse(liczba, out liczbaZnakow);
                        if (xn.InnerText.Length > liczbaZnakow) xn.InnerText = xn.InnerText.Substring(0, liczbaZnakow);
                    }
                }
            }
            return dokumentXML;
        }

        void DajListeStringow(XmlElement element, List<XmlNode> listaStringow)
        {
            // Both xs:string and xs:nonNegativeInteger nodes are collected, so numeric identifiers
            // are length-limited as well.
            if (element.SchemaInfo != null && element.SchemaInfo.SchemaType != null && 
                (element.SchemaInfo.SchemaType.TypeCode == XmlTypeCode.String || element.SchemaInfo.SchemaType.TypeCode == XmlTypeCode.NonNegativeInteger))
            {
                listaStringow.Add(element);
            }

            foreach (XmlNode xn in element.ChildNodes)
            {
                if (xn.NodeType == XmlNodeType.Attribute)
                {
                    XmlAttribute xa = (XmlAttribute)xn;
                    if (xa.SchemaInfo != null && xa.SchemaInfo.SchemaType != null && 
                        (xa.SchemaInfo.SchemaType.TypeCode == XmlTypeCode.String || 
                        xa.SchemaInfo.SchemaType.TypeCode == XmlTypeCode.NonNegativeInteger))
                    {
                        listaStringow.Add(xa);
                    }
                }
                else if (xn.NodeType == XmlNodeType.Element)
                {
                    DajListeStringow((XmlElement)xn, listaStringow);
                }
            }
        }
    }
}
