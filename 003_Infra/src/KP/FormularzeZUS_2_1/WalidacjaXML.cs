/*
 * Post-processes a serialized KEDU XmlDocument against the embedded schema resource whose name
 * ends in kedu_3.xsd. Each public method first attaches that schema and validates the document,
 * but only when the document has no schemas yet; validation gives every node type information in
 * SchemaInfo. A second call on the same document therefore reuses the types from the first
 * validation. A recursive walk then gathers the nodes whose schema type matches, and the public
 * method rewrites their text in place: decimals get a dot separator and two fractional digits, and
 * strings are cut to a length taken from their type name. The same document object is returned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Infra.KP.FormularzeZUS_2_1
{
    public class WalidacjaXML
    {
        public XmlDocument DajPoprawneLiczbyDecimal(XmlDocument dokumentXML)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            // FirstOrDefault takes the first resource whose name ends with kedu_3.xsd; the stream
            // is opened even when the schema is not added below.
            String schema = asm.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("kedu_3.xsd"));
            using (System.IO.Stream schemaStream = asm.GetManifestResourceStream(schema))
            if (dokumentXML.Schemas.Count == 0)
            {
                using (System.Xml.XmlTextReader schemaReader = new System.Xml.XmlTextReader(schemaStream))
                    dokumentXML.Schemas.Add(null, schemaReader);
                // The handler ignores every event, so schema errors neither throw nor stop
                // processing; validation runs only to fill SchemaInfo for the walk below.
                dokumentXML.Validate(XmlDocument_ValidationEventHandler);
            }

            List<XmlNode> listaDecimali = new List<XmlNode>();
            

            DajListeDecimali(dokumentXML.DocumentElement, listaDecimali);

            decimal tmpDec;
            foreach (XmlNode node in listaDecimali)
            {
                node.InnerText = node.InnerText.Replace(',', '.');
                // Commas become dots before parsing with the invariant culture, and F2 then fixes
                // two decimals: "12,5" becomes "12.5", parses to 12.5 and is written as "12.50".
                // Text that does not parse keeps its comma-replaced form.
                if (decimal.TryParse(node.InnerText, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out tmpDec))
                {
                    node.InnerText = tmpDec.ToString("F2", CultureInfo.InvariantCulture);
                }
            }

            return dokumentXML;
        }

        private void XmlDocument_ValidationEventHandler(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
        }

        private void DajListeDecimali(System.Xml.XmlElement element,  List<XmlNode> listaDecimali)
        {
            // Only nodes whose type code is exactly Decimal are taken; built-in types derived from
            // decimal, such as integer, report their own code and are skipped.
            if (element.SchemaInfo != null && element.SchemaInfo.SchemaType != null && element.SchemaInfo.SchemaType.TypeCode == System.Xml.Schema.XmlTypeCode.Decimal)
            {
                listaDecimali.Add(element);
            }

            foreach (XmlNode item in element.ChildNodes)
            {
                if (item.NodeType == XmlNodeType.Attribute)
                {
                    XmlAttribute att = (XmlAttribute)item;
                    if (att.SchemaInfo != null && att.SchemaInfo.SchemaType != null && att.SchemaInfo.SchemaType.TypeCode == System.Xml.Schema.XmlTypeCode.Decimal)
                    {
                        listaDecimali.Add(att);
                    }
                }
                else
                    if (item.NodeType == XmlNodeType.Element)
                    {
                        // Depth-first recursion, so the nodes are listed in document order.
                        DajListeDecimali((XmlElement)item, listaDecimali);
                    }
            }
        }



        public XmlDocument DajPoprawneStringi(XmlDocument dokumentXML)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            String schema = asm.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("kedu_3.xsd"));
            using (System.IO.Stream schemaStream = asm.GetManifestResourceStream(schema))
            if (dokumentXML.Schemas.Count == 0)
            {
                using (System.Xml.XmlTextReader schemaReader = new System.Xml.XmlTextReader(schemaStream))
                    dokumentXML.Schemas.Add(null, schemaReader);
                dokumentXML.Validate(XmlDocument_ValidationEventHandler);
            }

            List<XmlNode> listaStringow = new List<XmlNode>();


            DajListeStringow(dokumentXML.DocumentElement, listaStringow);

            foreach (XmlNode node in listaStringow)
            {
                // Commas are turned into dots in every collected node, strings included.
                node.InnerText = node.InnerText.Replace(',', '.');

                // When the part of the type name after the last underscore starts with a digit, it
                // is read as the maximum length: a type named x_35 holding 40 characters is cut to
                // its first 35.
                String nazwaTypu = node.SchemaInfo.SchemaType.Name;
                int maxDlugosc = 1;
                String strMaxDlugosc = "";

                if (nazwaTypu.Contains("_"))
                {
                    strMaxDlugosc = nazwaTypu.Substring(nazwaTypu.LastIndexOf("_") + 1);
                    if (Char.IsDigit(strMaxDlugosc[0]))
                    {
                        int.TryParse(strMaxDlugosc, out maxDlugosc);
                        if (node.InnerText.Length > maxDlugosc)
                            node.InnerText = node.InnerText.Substring(0, maxDlugosc);
                    }
                }
                
            }

            return dokumentXML;
        }

        private void DajListeStringow(System.Xml.XmlElement element, List<XmlNode> listaStringow)
        {
            // NonNegativeInteger nodes are gathered together with strings, so their text is also
            // length-checked against the type name.
            if (element.SchemaInfo != null && element.SchemaInfo.SchemaType != null && 
                (element.SchemaInfo.SchemaType.TypeCode == System.Xml.Schema.XmlTypeCode.String ||
                element.SchemaInfo.SchemaType.TypeCode == System.Xml.Schema.XmlTypeCode.NonNegativeInteger))
            {
                listaStringow.Add(element);
            }

            foreach (XmlNode item in element.ChildNodes)
            {
                if (item.NodeType == XmlNodeType.Attribute)
                {
                    XmlAttribute att = (XmlAttribute)item;
                    if (att.SchemaInfo != null && att.SchemaInfo.SchemaType != null &&
                        (att.SchemaInfo.SchemaType.TypeCode == System.Xml.Schema.XmlTypeCode.String ||
                        att.SchemaInfo.SchemaType.TypeCode == System.Xml.Schema.XmlTypeCode.NonNegativeInteger))
                    {
                        listaStringow.Add(att);
                    }
                }
                else
                    if (item.NodeType == XmlNodeType.Element)
                    {
                        DajListeStringow((XmlElement)item, listaStringow);
                    }
            }
        }
        
    }
}
