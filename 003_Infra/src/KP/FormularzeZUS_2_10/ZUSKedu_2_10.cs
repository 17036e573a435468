// Classes of the KEDU documents (the ZUS electronic document format) that the forms of this folder fill and
// serialise with XmlSerializer: one class a KEDU type, only the members that the forms set.
using System;
using System.Xml.Serialization;

namespace Infra.KP.ZUSKedu_2_10
{
    /// <summary>
    /// The three header strings naming the producing program.
    /// </summary>
    public class t_program
    {
        public string producent;
        public string symbol;
        public string wersja;
    }

    /// <summary>
    /// Same shape as the 2.1 payer block but a separate type in another namespace, so a t_DIPL
    /// built by FormularzZUS cannot be placed in these documents.
    /// </summary>
    public class t_DIPL
    {
        public string p1;
        public string p2;
        public string p3;
        public string p6;
        public string p7;
        public string p8;
        [XmlElement(DataType = "date")] public DateTime p9;
        [XmlIgnore] public bool p9Specified;
    }

    public class t_OPL1
    {
        [XmlElement(DataType = "date")] public DateTime p1;
        [XmlIgnore] public bool p1Specified;
    }

    public class t_OPLR
    {
        [XmlElement(DataType = "date")] public DateTime p1;
        [XmlIgnore] public bool p1Specified;
    }

    public class t_KodTytuluUbezpieczenia_6
    {
        public string p1;
        public string p2;
        public string p3;
    }

    public class t_WymiarCzasuPracy_6
    {
        public string p1;
        public string p2;
    }

    public class t_DAU
    {
        public string p1;
        public string p2;
        public string p3;
        public string p4;
        public string p5;
        public string p6;
        [XmlElement(DataType = "date")] public DateTime p7;
        [XmlIgnore] public bool p7Specified;
    }

    /// <summary>
    /// id_dokumentu is written as an attribute of the ZUSZWUA element, and it is omitted when null.
    /// Block V is added here, so the closing date moves to VI.
    /// </summary>
    public class t_ZWUA
    {
        [XmlAttribute] public string id_dokumentu;
        public t_DOZWUA I;
        public t_DIPL II;
        public t_DAU III;
        public t_WUBD IV;
        public t_WRSP V;
        public t_OPL1 VI;
    }

    public class t_DOZWUA
    {
        public bool p1;
        [XmlIgnore] public bool p1Specified;
        public bool p2;
        [XmlIgnore] public bool p2Specified;
    }

    public class t_WUBD
    {
        public t_KodTytuluUbezpieczenia_6 p1;
        [XmlElement(DataType = "date")] public DateTime p2;
        public string p3;
    }

    /// <summary>
    /// A flagged date followed by four strings.
    /// </summary>
    public class t_WRSP
    {
        [XmlElement(DataType = "date")] public DateTime p1;
        [XmlIgnore] public bool p1Specified;
        public string p2;
        public string p3;
        public string p4;
        public string p5;
    }

    /// <summary>
    /// Written as a ZUSRCA item with an id_dokumentu attribute. The closing block is V here, not
    /// VII as in the 2.1 classes.
    /// </summary>
    public class t_RCA
    {
        [XmlAttribute] public string id_dokumentu;
        public t_DORCA I;
        public t_DIPL II;
        [XmlElement("III")] public t_DDORCA[] III;
        public t_OPLR V;
    }

    public class t_DORCA
    {
        public t_IdentyfikatorDeklRap_8 p1;
    }

    public class t_DDORCA
    {
        /// <summary>
        /// id_bloku is written as an attribute of each III element when it is not null.
        /// </summary>
        [XmlAttribute] public string id_bloku;
        public t_DDORCA_A A;
        public t_DDORCA_B B;
        public t_DDORCA_C C;
    }

    public class t_DDORCA_A
    {
        public string p1;
        public string p2;
        public string p3;
        public string p4;
    }

    /// <summary>
    /// Twenty-six amounts, p4 to p29, each written only with its paired Specified flag.
    /// </summary>
    public class t_DDORCA_B
    {
        public t_KodTytuluUbezpieczenia_6 p1;
        public string p2;
        public t_WymiarCzasuPracy_6 p3;
        public decimal p4;
        [XmlIgnore] public bool p4Specified;
        public decimal p5;
        [XmlIgnore] public bool p5Specified;
        public decimal p6;
        [XmlIgnore] public bool p6Specified;
        public decimal p7;
        [XmlIgnore] public bool p7Specified;
        public decimal p8;
        [XmlIgnore] public bool p8Specified;
        public decimal p9;
        [XmlIgnore] public bool p9Specified;
        public decimal p10;
        [XmlIgnore] public bool p10Specified;
        public decimal p11;
        [XmlIgnore] public bool p11Specified;
        public decimal p12;
        [XmlIgnore] public bool p12Specified;
        public decimal p13;
        [XmlIgnore] public bool p13Specified;
        public decimal p14;
        [XmlIgnore] public bool p14Specified;
        public decimal p15;
        [XmlIgnore] public bool p15Specified;
        public decimal p16;
        [XmlIgnore] public bool p16Specified;
        public decimal p17;
        [XmlIgnore] public bool p17Specified;
        public decimal p18;
        [XmlIgnore] public bool p18Specified;
        public decimal p19;
        [XmlIgnore] public bool p19Specified;
        public decimal p20;
        [XmlIgnore] public bool p20Specified;
        public decimal p21;
        [XmlIgnore] public bool p21Specified;
        public decimal p22;
        [XmlIgnore] public bool p22Specified;
        public decimal p23;
        [XmlIgnore] public bool p23Specified;
        public decimal p24;
        [XmlIgnore] public bool p24Specified;
        public decimal p25;
        [XmlIgnore] public bool p25Specified;
        public decimal p26;
        [XmlIgnore] public bool p26Specified;
        public decimal p27;
        [XmlIgnore] public bool p27Specified;
        public decimal p28;
        [XmlIgnore] public bool p28Specified;
        public decimal p29;
        [XmlIgnore] public bool p29Specified;
    }

    /// <summary>
    /// Five amounts, one more than the 2.1 version, under the same flag rule.
    /// </summary>
    public class t_DDORCA_C
    {
        public decimal p1;
        [XmlIgnore] public bool p1Specified;
        public decimal p2;
        [XmlIgnore] public bool p2Specified;
        public decimal p3;
        [XmlIgnore] public bool p3Specified;
        public decimal p4;
        [XmlIgnore] public bool p4Specified;
        public decimal p5;
        [XmlIgnore] public bool p5Specified;
    }

    public class t_IdentyfikatorDeklRap_8
    {
        public string p1;
        public string p2;
    }

    /// <summary>
    /// Parts B, C and E share t_RPAIIIBCE, while D holds a single amount.
    /// </summary>
    public class t_RPAIII
    {
        [XmlAttribute] public string id_bloku;
        public t_RPAIIIA A;
        public t_RPAIIIBCE B;
        public t_RPAIIIBCE C;
        public t_RPAIIID D;
        public t_RPAIIIBCE E;
    }

    public class t_RPAIIIA
    {
        public string p1;
        public string p2;
        public string p3;
        public string p4;
        /// <summary>
        /// The insurance title code sits inside part A here, after four strings.
        /// </summary>
        public t_KodTytuluUbezpieczenia_6 p5;
    }

    /// <summary>
    /// Three pairs of a string and an amount (p1-p2, p3-p4, p5-p6). Each amount appears only when
    /// its flag is set.
    /// </summary>
    public class t_RPAIIIBCE
    {
        public string p1;
        public decimal p2;
        [XmlIgnore] public bool p2Specified;
        public string p3;
        public decimal p4;
        [XmlIgnore] public bool p4Specified;
        public string p5;
        public decimal p6;
        [XmlIgnore] public bool p6Specified;
    }

    public class t_RPAIIID
    {
        public decimal p1;
        [XmlIgnore] public bool p1Specified;
    }

    /// <summary>
    /// Same fourteen blocks as the 2.1 ZUA, plus the id_dokumentu attribute.
    /// </summary>
    public class t_ZUA
    {
        [XmlAttribute] public string id_dokumentu;
        public t_DOZUA I;
        public t_DIPL II;
        public t_DAU III;
        public t_DEOZ IV;
        public t_TYUB V;
        public t_DOWP VI;
        public t_DOOU VII;
        public t_DOBU VIII;
        public t_DODU IX;
        public t_IODZ X;
        public t_ADZMAP XI;
        public t_ADKRAP XII;
        public t_ADKB XIII;
        public t_OPL1 XIV;
    }

    public class t_DOZUA
    {
        public bool p1;
        [XmlIgnore] public bool p1Specified;
        public string p2;
    }

    public class t_DEOZ
    {
        public string p1;
        public string p2;
        public string p3;
        public string p4;
    }

    public class t_TYUB
    {
        public t_KodTytuluUbezpieczenia_6 p1;
    }

    public class t_DOWP
    {
        [XmlElement(DataType = "date")] public DateTime p1;
        [XmlIgnore] public bool p1Specified;
        public bool p2;
        [XmlIgnore] public bool p2Specified;
        public bool p3;
        [XmlIgnore] public bool p3Specified;
        public bool p4;
        [XmlIgnore] public bool p4Specified;
        public bool p5;
        [XmlIgnore] public bool p5Specified;
    }

    public class t_DOOU
    {
        [XmlElement(DataType = "date")] public DateTime p1;
        [XmlIgnore] public bool p1Specified;
        public string p2;
    }

    public class t_DOBU
    {
        public bool p1;
        [XmlIgnore] public bool p1Specified;
        [XmlElement(DataType = "date")] public DateTime p2;
        [XmlIgnore] public bool p2Specified;
        public bool p3;
        [XmlIgnore] public bool p3Specified;
        [XmlElement(DataType = "date")] public DateTime p4;
        [XmlIgnore] public bool p4Specified;
        public bool p5;
        [XmlIgnore] public bool p5Specified;
        [XmlElement(DataType = "date")] public DateTime p6;
        [XmlIgnore] public bool p6Specified;
    }

    public class t_DODU
    {
        [XmlElement(DataType = "date")] public DateTime p1;
        [XmlIgnore] public bool p1Specified;
        public string p2;
    }

    public class t_IODZ
    {
        public string p1;
        public string p2;
        public t_OkresOdDo_16 p3;
    }

    public class t_OkresOdDo_16
    {
        [XmlElement(DataType = "date")] public DateTime p1;
        [XmlIgnore] public bool p1Specified;
        [XmlElement(DataType = "date")] public DateTime p2;
        [XmlIgnore] public bool p2Specified;
    }

    public class t_ADZMAP
    {
        public string p1;
        public string p2;
        public string p3;
        public string p4;
        public string p5;
        public string p6;
        public string p7;
        public string p8;
    }

    public class t_ADKRAP
    {
        public string p1;
        public string p2;
        public string p3;
        public string p4;
        public string p5;
        public string p6;
        public string p7;
        public string p8;
    }

    public class t_ADKB
    {
        public string p1;
        public string p2;
        public string p3;
        public string p4;
        public string p5;
        public string p7;
        public string p8;
        public string p9;
    }

    public class t_DOZZA
    {
        public bool p1;
        [XmlIgnore] public bool p1Specified;
        public string p2;
    }

    public class t_ZZA
    {
        [XmlAttribute] public string id_dokumentu;
        public t_DOZZA I;
        public t_DIPL II;
        public t_DAU III;
        public t_DEOZ IV;
        public t_TYUBZ V;
        public t_DOOU VI;
        public t_DODU VII;
        public t_ADZMAP VIII;
        public t_ADKRAP IX;
        public t_ADKB X;
        public t_OPL1 XI;
    }

    /// <summary>
    /// Adds a string p2 after the code, which the 2.1 t_TYUBZ does not have.
    /// </summary>
    public class t_TYUBZ
    {
        public t_KodTytuluUbezpieczenia_6 p1;
        public string p2;
    }

    public class t_RPA
    {
        [XmlAttribute] public string id_dokumentu;
        public t_RPAI I;
        public t_DIPL II;
        [XmlElement("III")] public t_RPAIII[] III;
        public t_RPAIV IV;
    }

    public class t_RPAI
    {
        public t_IdentyfikatorDeklRap_8 p1;
    }

    public class t_RPAIV
    {
        [XmlElement(DataType = "date")] public DateTime p1;
        [XmlIgnore] public bool p1Specified;
    }

    public class t_blad
    {
    }

    /// <summary>
    /// Unlike the 2.1 header, there is no creation date field here, only the program.
    /// </summary>
    public class t_naglowek_KEDU
    {
        public t_program program;
    }

    /// <summary>Nazwy dokumentów, które może zawierać KEDU (równoległe do Items).</summary>
    [XmlType(IncludeInSchema = false)]
    public enum ItemsChoiceType1
    {
        /// <summary>
        /// Each member name is an element name from t_KEDU.Items. IncludeInSchema = false keeps
        /// this enum out of generated schemas.
        /// </summary>
        ZUSRCA,
        ZUSRPA,
        ZUSZUA,
        ZUSZZA,
        ZUSZWUA,
    }

    /// <summary>Dokument KEDU: nagłówek i dokumenty ZUS, które formularz w nim zapisuje.</summary>
    [XmlRoot("KEDU")]
    public class t_KEDU
    {
        [XmlElement("naglowek.KEDU")] public t_naglowek_KEDU naglowekKEDU;
        /// <summary>
        /// XmlChoiceIdentifier links each Items entry to the ItemsElementName value at the same
        /// index. That value picks the element name and must match the item's type, or
        /// serialisation fails.
        /// </summary>
        [XmlElement("ZUSRCA", typeof(t_RCA)), XmlElement("ZUSRPA", typeof(t_RPA)), XmlElement("ZUSZUA", typeof(t_ZUA)),
         XmlElement("ZUSZZA", typeof(t_ZZA)), XmlElement("ZUSZWUA", typeof(t_ZWUA)), XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;
        [XmlIgnore] public ItemsChoiceType1[] ItemsElementName;
    }

}
