/*
 * Builds the shared parts of ZUS KEDU XML forms and post-processes the serialized XML.
 * FormularzZUS creates the t_KEDU root with its program header and reads the payer short name and
 * output directory from global parameters. It also supplies payer data (DIPL) and declaration
 * sections dated with dataDokumentu, and its static helpers turn fixed-layout text codes into
 * schema types. FormularzZUS_Osoba turns a person's identifiers into a DAU block. WalidacjaXML
 * validates a serialized document against embedded schemas so that nodes get schema type
 * information, then rewrites decimals to two places and cuts strings to the length suffix of their
 * type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ZUSKedu_2_2;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.XInfra;
using System.IO;
using System.Reflection;

namespace Infra.KP.FormularzeZUS_2_2
{
#region Formularz ZUS klasa bazowa
    /// <summary>
    /// Base for form classes: a subclass fills Kedu.Items and sets dataDokumentu before calling
    /// OPL1 or OPLR, then saves its output into katalogZapisu.
    /// </summary>
    public class FormularzZUS
    {
        /// <summary>
        /// Payer short name from parameter NaSkrZUSPP; it stays null if reading the parameters
        /// throws first, and it is written to DIPL p6.
        /// </summary>
        public string nazwaSkr;
        public DateTime dataDokumentu;
        /// <summary>
        /// Output directory, kept with a trailing backslash so that a file name can be appended
        /// directly.
        /// </summary>
        public string katalogZapisu;
        /// <summary>
        /// Company period captured at construction; DIPL uses it to pick the active firm record.
        /// </summary>
        int okresB;
        /// <summary>
        /// Root object that subclasses serialize; the constructor fills only its header.
        /// </summary>
        private ZUSKedu_2_2.t_KEDU kedu;
        public ZUSKedu_2_2.t_KEDU Kedu
        {
            get { return kedu; }
        }

        public FormularzZUS()
        {
            kedu = new ZUSKedu_2_2.t_KEDU();
            kedu.naglowekKEDU = NaglowekKedu();

            katalogZapisu = "";
            okresB = CntrlXOkresy.okresFirmy.okresO;
            // Any failure while reading either parameter is swallowed; katalogZapisu then stays
            // empty, and nazwaSkr keeps whatever was read before the failure.
            try
            {
                nazwaSkr = KPParGlob.DajObiekt(0, "NaSkrZUSPP").tekstParam.Trim();
                katalogZapisu = KPParGlob.DajObiekt(0, "DIR_PP").tekstParam.Trim();
            }
            catch
            {
            }
            // Example: C:\ZUS becomes C:\ZUS\; an empty path is left empty.
            if (katalogZapisu != "" && !katalogZapisu.EndsWith("\\")) katalogZapisu += "\\";
            // Directory.Exists is false for an empty path, so a missing DIR_PP parameter also ends
            // here: the user sees a message box and construction fails with
            // DirectoryNotFoundException, which callers creating a form must be prepared for.
            if (!Directory.Exists(katalogZapisu))
            {
                System.Windows.Forms.MessageBox.Show("Błędna ścieżka zapisu formularzy ZUS  - " + katalogZapisu, "Błąd ", System.Windows.Forms.MessageBoxButtons.OK);
                throw new DirectoryNotFoundException();
            }
        }

        private t_naglowek_KEDU NaglowekKedu()
        {
            t_naglowek_KEDU naglKEDU = new t_naglowek_KEDU();
            naglKEDU.program = ProgramKedu();
            return naglKEDU;
        }

        /// <summary>
        /// Fixed producer, symbol and version written into the KEDU header of each generated
        /// document.
        /// </summary>
        private t_program ProgramKedu()
        {
            t_program naglKEDU = new t_program();
            naglKEDU.producent = "INFRA SA";
            naglKEDU.symbol = "KP";
            naglKEDU.wersja = "1.0";
            return naglKEDU;
        }

        /// <summary>
        /// Payer data section built from the firm record active in okresB. NIP loses its dashes,
        /// while REGON and the short name are copied as they are. Only when the legal form code is
        /// F are the PESEL, the two name fields and the activity start date added.
        /// </summary>
        public ZUSKedu_2_2.t_DIPL DIPL()
        {
            ZUSKedu_2_2.t_DIPL diplKEDU = new ZUSKedu_2_2.t_DIPL();
            XFirmaCechy fc = XFirmaCechy.DajObiektAktywny(okresB, "XFC");

            diplKEDU.p1 = fc.nIP?.Replace("-", "");
            diplKEDU.p2 = fc.regon;
            diplKEDU.p6 = nazwaSkr;
            if (fc.syFormyPraw == "F")
            {
                diplKEDU.p3 = fc.pESEL;
                diplKEDU.p7 = fc.naFirmy4;
                diplKEDU.p8 = fc.naFirmy3;
                diplKEDU.p9 = fc.dataRozpDzial.Date;
                diplKEDU.p9Specified = diplKEDU.p9 != null;
            }

            return diplKEDU;
        }

        /// <summary>
        /// Declaration section dated with dataDokumentu, so that field must be set before this
        /// call; TworzFormularz in ZUS_RCA sets it first.
        /// </summary>
        public ZUSKedu_2_2.t_OPL1 OPL1()
        {
            ZUSKedu_2_2.t_OPL1 opl1 = new ZUSKedu_2_2.t_OPL1();
            opl1.p1 = dataDokumentu;
            opl1.p1Specified = opl1.p1 != null;

            return opl1;
        }

        /// <summary>
        /// Same as OPL1 but for the t_OPLR section; ZUS_RCA uses this one as its section V.
        /// </summary>
        public ZUSKedu_2_2.t_OPLR OPLR()
        {
            ZUSKedu_2_2.t_OPLR oplr = new ZUSKedu_2_2.t_OPLR();
            oplr.p1 = dataDokumentu;
            oplr.p1Specified = oplr.p1 != null;

            return oplr;
        }

        /// <summary>
        /// Splits a title code by position after padding it to 10 characters, so short input never
        /// makes Substring throw. For 011010, p1 is 0110, p2 is 1 and p3 is 0; for 0110 the last
        /// two parts become empty strings. A null kodTXT throws.
        /// </summary>
        public static ZUSKedu_2_2.t_KodTytuluUbezpieczenia_6 KodTytuluUbezpieczenia(string kodTXT)
        {
            ZUSKedu_2_2.t_KodTytuluUbezpieczenia_6 kodTU = new ZUSKedu_2_2.t_KodTytuluUbezpieczenia_6();
            string tytulTXT = kodTXT.PadRight(10);
            kodTU.p1 = tytulTXT.Substring(0, 4).Trim();
            kodTU.p2 = tytulTXT.Substring(4, 1).Trim();
            kodTU.p3 = tytulTXT.Substring(5, 1).Trim();

            return kodTU;
        }


        /// <summary>
        /// Trims, then pads to three characters when shorter, e.g. ' 1 ' gives '1  '; longer codes
        /// are kept whole.
        /// </summary>
        public static string KodSwiadczenia_Przerwy(string kodTXT)
        {
            string kodSPR = kodTXT.Trim().PadRight(3);

            return kodSPR;
        }

        /// <summary>
        /// Reads a working-time fraction in one of two layouts. Empty input returns an object with
        /// no parts set. With a slash, the text is split around the first slash, so '1/2' gives 1
        /// and 2. Without one, the text padded to 10 is cut at fixed positions: '001002' gives 001
        /// and 002, and '1' gives 1 and an empty p2.
        /// </summary>
        public static ZUSKedu_2_2.t_WymiarCzasuPracy_6 WymiarCzasuPracy(string wymTXT)
        {
            ZUSKedu_2_2.t_WymiarCzasuPracy_6 wym = new ZUSKedu_2_2.t_WymiarCzasuPracy_6();
            if (wymTXT == "")
                return wym;
            else
            {
                string wymiarTXT = wymTXT.PadRight(10);
                if (wymiarTXT.Contains("/"))
                {
                    wym.p1 = wymiarTXT.Substring(0, wymiarTXT.IndexOf("/")).Trim();
                    wym.p2 = wymiarTXT.Substring(wymiarTXT.IndexOf("/") + 1).Trim();
                    return wym;
                }
                else
                {
                    wym.p1 = wymiarTXT.Substring(0, 3).Trim();
                    wym.p2 = wymiarTXT.Substring(3, 3).Trim();
                    return wym;
                }
            }
        }

        /// <summary>
        /// Blank input or '0' yields null so the element is not filled; any other code is returned
        /// trimmed.
        /// </summary>
        public static string PrzekroczenieRocznejPodstawyWymiaru(string kodPrzekroczenia)
        {
            string kodPRPW = kodPrzekroczenia.Trim();
            if (kodPRPW == "0") return null;
            else if (kodPRPW.Length > 0)
                return kodPRPW;
            else return null;
        }


        /// <summary>
        /// Returns the trimmed code, or null when it is blank.
        /// </summary>
        internal string KodStopniaPokrewienstwa(string kodPokrewienstwa)
        {
            string kSPR = kodPokrewienstwa.Trim();
            if (kSPR.Length > 0)
                return kSPR;
            else return null;
        }


        /// <summary>
        /// Same rule as KodStopniaPokrewienstwa: trimmed value, or null when blank.
        /// </summary>
        internal string KodStopniaNiepelnosprawnosci(string kodNiepelnosprawnosci)
        {
            string kSPR = kodNiepelnosprawnosci.Trim();
            if (kSPR.Length > 0)
                return kSPR;
            else return null;
        }


        /// <summary>
        /// Returns M or K when given, ignoring case and spaces. Otherwise it guesses from the first
        /// name: a name ending in A gives K, and anything else, including an empty name, gives M.
        /// Example: a blank plec with imie 'Anna' gives K.
        /// </summary>
        internal string Plec(string plec, string imie)
        {
            string plc = plec.Trim().ToUpper();
            if ((plc == "M") || (plc == "K"))
                return plc;
            else
            {
                if (imie.ToUpper().Trim().EndsWith("A"))
                    return "K";
                else
                    return "M";
            }
        }

        /// <summary>
        /// Only DO, in any case and with spaces trimmed, maps to 1; everything else maps to an
        /// empty string.
        /// </summary>
        internal string RodzDokum(string rodzDok)
        {
            string rDok = rodzDok.Trim().ToUpper();
            if (rDok == "DO")
                return "1";
            else return "";
        }

        /// <summary>
        /// Trimmed text, or null for null or whitespace-only input.
        /// </summary>
        internal string DajStr(string wartosc)
        {
            if (wartosc != null)
                if (wartosc.Trim() != "")
                    return wartosc.Trim();

            return null;
        }

        /// <summary>
        /// Removes dashes, then keeps at most maxDlugosc characters; padding by maxDlugosc+20 keeps
        /// Substring in range. Example: '12-345' with 3 gives '123'. The blank check runs before
        /// dash removal, so '-' alone gives an empty string rather than null.
        /// </summary>
        internal string DajStr(string wartosc, int maxDlugosc)
        {
            if (wartosc != null)
                if (wartosc.Trim() != "")
                    return wartosc.Replace("-", "").PadRight(maxDlugosc+20).Substring(0, maxDlugosc).Trim();

            return null;
        }

        #endregion

    }

    #region Klasa Osoba bazowa
    /// <summary>
    /// Person data shared by form rows; DAU builds the identity block from these fields.
    /// </summary>
    public class FormularzZUS_Osoba
    {
        public string pesel;
        public string nip;
        public string rodzajDokumentu;
        public string seria_nrDokumentu;
        public string typIdentyfikatora;
        public string identyfikator;
        public string nazwisko;
        public string imiePierwsze;
        public DateTime dataUrodzenia;

        public string RodzajDokumentu
        {
            get
            {
                // Only "DO" maps to document type "1"; any other type, or none, maps to an empty
                // string.
                if (rodzajDokumentu != null && rodzajDokumentu.ToUpper() == "DO")
                    return "1";
                else
                    return "";
            }
            set
            {
                rodzajDokumentu = value;
            }
        }


        /// <summary>
        /// Identity block with one identifier chosen by priority. A non-blank PESEL clears NIP and
        /// the document fields; otherwise a non-blank NIP clears the document fields. Only when
        /// both are blank are the document type (through RodzajDokumentu, cut to one character) and
        /// the series and number filled. The birth date is marked present only after year 1900, so
        /// an unset DateTime is left out.
        /// </summary>
        public t_DAU DAU
        {
            get
            {
                t_DAU dAU = new t_DAU();
                dAU.p1 = DajStr(pesel);
                dAU.p2 = DajStr(nip);
                if ((dAU.p1 != null) && (dAU.p1 != ""))
                {
                    dAU.p2 = null;
                    dAU.p3 = null;
                    dAU.p4 = null;
                }
                else
                {
                    if ((dAU.p2 != null) && (dAU.p2 != ""))
                    {
                        dAU.p3 = null;
                        dAU.p4 = null;
                    }
                    else
                    {
                        dAU.p3 = DajStr(RodzajDokumentu, 1);
                        dAU.p4 = DajStr(seria_nrDokumentu);
                    }
                }
                dAU.p5 = DajStr(nazwisko);
                dAU.p6 = DajStr(imiePierwsze);
                dAU.p7 = dataUrodzenia;
                dAU.p7Specified = dAU.p7.Year > 1900;

                return dAU;
            }
        }

        /// <summary>
        /// Same rules as the DajStr helpers of FormularzZUS, repeated here because this class does
        /// not derive from it.
        /// </summary>
        private string DajStr(string wartosc)
        {
            if (wartosc != null)
                if (wartosc.Trim() != "")
                    return wartosc.Trim();

            return null;
        }

        private string DajStr(string wartosc, int maxDlugosc)
        {
            if (wartosc != null)
                if (wartosc.Trim() != "")
                    return wartosc.Replace("-", "").PadRight(maxDlugosc+20).Substring(0, maxDlugosc).Trim();

            return null;
        }
    }
    #endregion

    #region Poprawki na XML
    /// <summary>
    /// Post-processing passes over a serialized document. Each public method validates only when
    /// the document has no schemas yet, so a second pass on the same document reuses the type
    /// information from the first.
    /// </summary>
    public class WalidacjaXML
    {
        public XmlDocument DajPoprawneLiczbyDecimal(XmlDocument dokumentXML)
        {
            // Both schemas are looked up among the embedded resources by the ending of their
            // names.
            Assembly asm = Assembly.GetExecutingAssembly();

            string schermatResourceName = asm.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("kedu_4.xsd"));
            Stream schematStream = asm.GetManifestResourceStream(schermatResourceName);
            string schermatResourceName2 = asm.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("xmldsig-core-schema.xsd"));
            Stream schematStream2 = asm.GetManifestResourceStream(schermatResourceName2);

            // Validate fills SchemaInfo on the nodes, and DajListeDecimali needs that to recognise
            // decimal-typed nodes; without it nothing would be collected.
            if (dokumentXML.Schemas.Count == 0)
            {
                using (XmlTextReader czytnik = new XmlTextReader(schematStream)) dokumentXML.Schemas.Add(null, czytnik);
                using (XmlTextReader czytnik2 = new XmlTextReader(schematStream2)) dokumentXML.Schemas.Add(null, czytnik2);
                dokumentXML.Validate(XmlDocument_ValidationEventHandler);
            }
            schematStream?.Dispose();
            schematStream2?.Dispose();

            List<XmlNode> listaDecimali = new List<XmlNode>();
            DajListeDecimali(dokumentXML.DocumentElement, listaDecimali);

            Decimal decWynik;
            foreach (XmlNode decimalNode in listaDecimali)
            {
                // Commas become dots, then any text that parses as a decimal is rewritten with two
                // places in invariant culture, so '12,5' becomes '12.50'. Text that does not parse
                // keeps only the comma replacement.
                decimalNode.InnerText = decimalNode.InnerText.Replace(',', '.');
                if (Decimal.TryParse(decimalNode.InnerText, NumberStyles.Any, CultureInfo.InvariantCulture, out decWynik))
                {
                    decimalNode.InnerText = decWynik.ToString("F2", CultureInfo.InvariantCulture);
                }
            }
            return dokumentXML;

        }
        /// <summary>
        /// Does nothing, so validation errors do not stop processing; Validate is called for the
        /// type annotations it leaves on the nodes.
        /// </summary>
        private void XmlDocument_ValidationEventHandler(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
        }
        /// <summary>
        /// Depth-first walk that collects the element and its descendants whose schema type is
        /// decimal; nodes without schema info are skipped.
        /// </summary>
        private void DajListeDecimali(XmlElement element, List<XmlNode> listaDecimali)
        {
            if ((element.SchemaInfo != null) && (element.SchemaInfo.SchemaType != null) && (element.SchemaInfo.SchemaType.TypeCode == XmlTypeCode.Decimal))
            {
                listaDecimali.Add (element);
            }

            foreach (XmlNode node in element.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Attribute)
                {
                    XmlAttribute XA = (XmlAttribute)node;
                    if ((XA.SchemaInfo != null) && (XA.SchemaInfo.SchemaType != null) && (XA.SchemaInfo.SchemaType.TypeCode == XmlTypeCode.Decimal))
                    {
                        listaDecimali.Add(XA);
                    }

                }
                else if (node.NodeType == XmlNodeType.Element)
                {
                    DajListeDecimali((XmlElement)node, listaDecimali);
                }
            }
        }

        /// <summary>
        /// Same schema step as DajPoprawneLiczbyDecimal. Then every string or non-negative-integer
        /// node has its commas replaced by dots and is cut to the number after the last underscore
        /// of its schema type name.
        /// </summary>
        public XmlDocument DajPoprawneStringi(XmlDocument dokumentXML)
        {
            Assembly asm = Assembly.GetExecutingAssembly();

            string schermatResourceName = asm.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("kedu_4.xsd"));
            Stream schematStream = asm.GetManifestResourceStream(schermatResourceName);
            string schermatResourceName2 = asm.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("xmldsig-core-schema.xsd"));
            Stream schematStream2 = asm.GetManifestResourceStream(schermatResourceName2);

            if (dokumentXML.Schemas.Count == 0)
            {
                using (XmlTextReader czytnik = new XmlTextReader(schematStream)) dokumentXML.Schemas.Add(null, czytnik);
                using (XmlTextReader czytnik2 = new XmlTextReader(schematStream2)) dokumentXML.Schemas.Add(null, czytnik2);
                dokumentXML.Validate(XmlDocument_ValidationEventHandler);
            }
            schematStream?.Dispose();
            schematStream2?.Dispose();

            List<XmlNode> listaStringow = new List<XmlNode>();
            DajListeStringow(dokumentXML.DocumentElement, listaStringow);

            foreach (XmlNode stringNode in listaStringow)
            {
                stringNode.InnerText = stringNode.InnerText.Replace(',', '.');
                string nametyp = stringNode.SchemaInfo.SchemaType.Name;
                int dlugoscStringa=1;
                string liczbaTXT="";
                // Example: a type named t_X_31 gives a length of 31, and longer text is truncated.
                // A name without an underscore, or whose last part does not start with a digit,
                // leaves the text uncut.
                if (nametyp.Contains("_"))
                {
                    liczbaTXT = nametyp.Substring(nametyp.LastIndexOf("_")+1);
                    if (Char.IsDigit(liczbaTXT[0]))
                    {
                        Int32.TryParse(liczbaTXT,out dlugoscStringa);
                        if (stringNode.InnerText.Length > dlugoscStringa) stringNode.InnerText = stringNode.InnerText.Substring(0, dlugoscStringa);
                    }
                }
            }
            return dokumentXML;

        }

        /// <summary>
        /// Like DajListeDecimali, but collects nodes typed as string or non-negative integer.
        /// </summary>
        private void DajListeStringow(XmlElement element, List<XmlNode> listaStringow)
        {
            if ((element.SchemaInfo != null) && (element.SchemaInfo.SchemaType != null) && ((element.SchemaInfo.SchemaType.TypeCode == XmlTypeCode.String) || (element.SchemaInfo.SchemaType.TypeCode == XmlTypeCode.NonNegativeInteger)))
            {
                listaStringow.Add(element);
            }

            foreach (XmlNode node in element.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Attribute)
                {
                    XmlAttribute XA = (XmlAttribute)node;
                    if ((XA.SchemaInfo != null) && (XA.SchemaInfo.SchemaType != null) && ((XA.SchemaInfo.SchemaType.TypeCode == XmlTypeCode.String) || (XA.SchemaInfo.SchemaType.TypeCode == XmlTypeCode.NonNegativeInteger)))
                    {
                        listaStringow.Add(XA);
                    }

                }
                else if (node.NodeType == XmlNodeType.Element)
                {
                    DajListeStringow((XmlElement)node, listaStringow);
                }
            }
        }

    }
    #endregion
}
