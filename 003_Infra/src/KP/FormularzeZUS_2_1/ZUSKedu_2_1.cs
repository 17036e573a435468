// Classes of the KEDU documents (the ZUS electronic document format) that the forms of this folder fill and
// serialise with XmlSerializer: one class a KEDU type, only the members that the forms set.
using System;
using System.Xml.Serialization;

namespace Infra.KP.ZUSKedu_2_1
{
    /// <summary>
    /// Written as a ZUSZSWA item of t_KEDU. Its blocks are I, II, a repeated III and a closing VII,
    /// with element names taken from the field names.
    /// </summary>
    public class t_ZSWA
    {
        public t_DOZD I;
        public t_DIPL II;
        /// <summary>
        /// XmlElement on an array writes each item as its own III element directly under the
        /// parent, with no wrapper element. A null array writes nothing.
        /// </summary>
        [XmlElement("III")] public t_DOOPWSW[] III;
        public t_OPL1 VII;
    }

    public class t_DOZD
    {
        public t_IdentyfikatorZgl_7 p1;
        /// <summary>
        /// DataType "date" writes only the yyyy-MM-dd part. With no Specified flag, p2 is always
        /// written, even as 0001-01-01 when left unset.
        /// </summary>
        [XmlElement(DataType = "date")] public DateTime p2;
        public string p3;
    }

    public class t_cecha
    {
        public string nazwa;
        public string wartosc;
    }

    public class t_IdentyfikatorZgl_7
    {
        public string p1;
        public string p2;
    }

    public class t_program
    {
        public string producent;
        public string symbol;
        public string wersja;
    }

    public class t_RCA
    {
        public t_DORCA I;
        public t_DIPL II;
        [XmlElement("III")] public t_DDORCA[] III;
        public t_OPLR VII;
    }

    public class t_DORCA
    {
        public t_IdentyfikatorDeklRap_8 p1;
    }

    /// <summary>
    /// One III block of the report, made of three parts, A, B and C, each written only when not
    /// null.
    /// </summary>
    public class t_DDORCA
    {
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
    /// p1 and p3 have the shapes that FormularzZUS.KodTytuluUbezpieczenia and WymiarCzasuPracy
    /// return. The amounts p4 to p15 follow the Specified pattern.
    /// </summary>
    public class t_DDORCA_B
    {
        public t_KodTytuluUbezpieczenia_6 p1;
        public string p2;
        public t_WymiarCzasuPracy_6 p3;
        public decimal p4;
        /// <summary>
        /// A decimal cannot be null, so XmlSerializer writes p4 only when p4Specified is true.
        /// Setting the amount without the flag drops it from the XML.
        /// </summary>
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
    }

    /// <summary>
    /// Four amounts, each written only when its paired flag is set.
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
    }

    /// <summary>
    /// Two strings identifying the report. A null part is left out of the XML.
    /// </summary>
    public class t_IdentyfikatorDeklRap_8
    {
        public string p1;
        public string p2;
    }

    /// <summary>
    /// Written as a ZUSRSA item. The closing block is named XI here, unlike VII in t_RCA, because
    /// renaming a field changes the element name.
    /// </summary>
    public class t_RSA
    {
        public t_DORSA I;
        public t_DIPL II;
        [XmlElement("III")] public t_DDORSA[] III;
        public t_OPLR XI;
    }

    public class t_DORSA
    {
        public t_IdentyfikatorDeklRap_8 p1;
    }

    public class t_DDORSA
    {
        public t_DDORSA_A A;
        public t_DDORSA_B B;
    }

    public class t_DDORSA_A
    {
        public string p1;
        public string p2;
        public string p3;
        public string p4;
    }

    /// <summary>
    /// p3 and p4 are dates written only with their flags, and p6 is an amount under the same rule.
    /// </summary>
    public class t_DDORSA_B
    {
        public t_KodTytuluUbezpieczenia_6 p1;
        public string p2;
        [XmlElement(DataType = "date")] public DateTime p3;
        [XmlIgnore] public bool p3Specified;
        [XmlElement(DataType = "date")] public DateTime p4;
        [XmlIgnore] public bool p4Specified;
        public string p5;
        public decimal p6;
        [XmlIgnore] public bool p6Specified;
    }

    /// <summary>
    /// Written as a ZUSRZA item, with the same I, II and repeated III shape as t_RSA, and a closing
    /// block named XIII.
    /// </summary>
    public class t_RZA
    {
        public t_DORZA I;
        public t_DIPL II;
        [XmlElement("III")] public t_DDORZA[] III;
        public t_OPLR XIII;
    }

    public class t_DORZA
    {
        public t_IdentyfikatorDeklRap_8 p1;
    }

    public class t_DDORZA
    {
        public t_DDORZA_A A;
        public t_DDORZA_B B;
    }

    public class t_DDORZA_A
    {
        public string p1;
        public string p2;
        public string p3;
        public string p4;
    }

    /// <summary>
    /// After the insurance title code come two amounts, each needing its flag to appear.
    /// </summary>
    public class t_DDORZA_B
    {
        public t_KodTytuluUbezpieczenia_6 p1;
        public decimal p2;
        [XmlIgnore] public bool p2Specified;
        public decimal p3;
        [XmlIgnore] public bool p3Specified;
    }

    /// <summary>
    /// Shared block used as part III by t_ZCNA, t_ZUA, t_ZWUA and t_ZZA. Only p7 is a date, and it
    /// is written only with p7Specified.
    /// </summary>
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
    /// The bool fields p1 and p2 also need flags. Without its flag a value is omitted whatever it
    /// holds; with the flag a false value is written as "false".
    /// </summary>
    public class t_DOOPWSW_A
    {
        public bool p1;
        [XmlIgnore] public bool p1Specified;
        public bool p2;
        [XmlIgnore] public bool p2Specified;
        public string p3;
        public string p4;
        public string p5;
        public string p6;
        public string p7;
        public string p8;
        [XmlElement(DataType = "date")] public DateTime p9;
        [XmlIgnore] public bool p9Specified;
    }

    /// <summary>
    /// Written as a ZUSZCNA item. It has no block I, and IV repeats once per array entry.
    /// </summary>
    public class t_ZCNA
    {
        public t_DIPL II;
        public t_DAU III;
        [XmlElement("IV")] public t_DCRAP[] IV;
        public t_OPL1 VI;
    }

    public class t_DCRAP
    {
        public t_DCRAP_A A;
        public t_DCRAP_B B;
    }

    /// <summary>
    /// Mixes dates (p2, p9) and a bool (p11), each written only when its flag is set, with plain
    /// strings that are left out when null.
    /// </summary>
    public class t_DCRAP_A
    {
        public string p1;
        [XmlElement(DataType = "date")] public DateTime p2;
        [XmlIgnore] public bool p2Specified;
        public string p3;
        public string p4;
        public string p5;
        public string p6;
        public string p7;
        public string p8;
        [XmlElement(DataType = "date")] public DateTime p9;
        [XmlIgnore] public bool p9Specified;
        public string p10;
        public bool p11;
        [XmlIgnore] public bool p11Specified;
        public string p12;
    }

    public class t_DCRAP_B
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

    public class t_ZIUA
    {
        public t_DOZIUA I;
        public t_DIPL II;
        public t_DIOP III;
        public t_ADIU IV;
        public t_OPL1 V;
    }

    public class t_DOZIUA
    {
        public string p1;
    }

    public class t_DIOP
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

    public class t_ADIU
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
    /// The repeated III entry of t_ZSWA, with parts A and B.
    /// </summary>
    public class t_DOOPWSW
    {
        public t_DOOPWSW_A A;
        public t_DOOPWSW_B B;
    }

    /// <summary>
    /// After the p1 code come four groups of the same shape: a string, two flagged dates and a
    /// working-time dimension (p2-p5, p6-p9, p10-p13, p14-p17).
    /// </summary>
    public class t_DOOPWSW_B
    {
        public t_KodTytuluUbezpieczenia_6 p1;
        public string p2;
        [XmlElement(DataType = "date")] public DateTime p3;
        [XmlIgnore] public bool p3Specified;
        [XmlElement(DataType = "date")] public DateTime p4;
        [XmlIgnore] public bool p4Specified;
        public t_WymiarCzasuPracy_6 p5;
        public string p6;
        [XmlElement(DataType = "date")] public DateTime p7;
        [XmlIgnore] public bool p7Specified;
        [XmlElement(DataType = "date")] public DateTime p8;
        [XmlIgnore] public bool p8Specified;
        public t_WymiarCzasuPracy_6 p9;
        public string p10;
        [XmlElement(DataType = "date")] public DateTime p11;
        [XmlIgnore] public bool p11Specified;
        [XmlElement(DataType = "date")] public DateTime p12;
        [XmlIgnore] public bool p12Specified;
        public t_WymiarCzasuPracy_6 p13;
        public string p14;
        [XmlElement(DataType = "date")] public DateTime p15;
        [XmlIgnore] public bool p15Specified;
        [XmlElement(DataType = "date")] public DateTime p16;
        [XmlIgnore] public bool p16Specified;
        public t_WymiarCzasuPracy_6 p17;
    }

    public class t_ZUA
    {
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

    /// <summary>
    /// The bool p1 is written only with p1Specified, while p2 is a plain string.
    /// </summary>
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

    /// <summary>
    /// p3 nests a from-to period whose two ends are each optional.
    /// </summary>
    public class t_IODZ
    {
        public string p1;
        public string p2;
        public t_OkresOdDo_16 p3;
    }

    /// <summary>
    /// Each end of the period appears only when its own flag is set, so an open-ended period sets
    /// just p1Specified.
    /// </summary>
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

    /// <summary>
    /// The field numbering goes from p5 to p7, so no p6 element is ever written for this block.
    /// </summary>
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

    public class t_TYUB
    {
        public t_KodTytuluUbezpieczenia_6 p1;
    }

    public class t_ZWUA
    {
        public t_DOZWUA I;
        public t_DIPL II;
        public t_DAU III;
        public t_WUBD IV;
        public t_OPL1 V;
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
        /// <summary>
        /// p2 has no flag, so it is always written, even when left at its default value.
        /// </summary>
        [XmlElement(DataType = "date")] public DateTime p2;
        public string p3;
    }

    /// <summary>
    /// Written as a ZUSZZA item. It reuses several block types of t_ZUA, but uses t_TYUBZ in block
    /// V and places its blocks under different numerals.
    /// </summary>
    public class t_ZZA
    {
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

    public class t_DOZZA
    {
        public bool p1;
        [XmlIgnore] public bool p1Specified;
        public string p2;
    }

    public class t_TYUBZ
    {
        public t_KodTytuluUbezpieczenia_6 p1;
    }

    /// <summary>
    /// Filled by FormularzZUS.DIPL. There are no p4 or p5 fields, and p9 is written only with its
    /// flag.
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

    /// <summary>
    /// Same shape as t_OPLR but a separate type. FormularzZUS.OPL1 always sets the flag, so the
    /// date is always written.
    /// </summary>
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

    public class t_nrumwyp
    {
    }

    /// <summary>
    /// Filled from character positions 0-3, 4 and 5 by FormularzZUS.KodTytuluUbezpieczenia. Missing
    /// positions become "", which XmlSerializer writes as empty elements rather than omitting them.
    /// </summary>
    public class t_KodTytuluUbezpieczenia_6
    {
        public string p1;
        public string p2;
        public string p3;
    }

    /// <summary>
    /// Both parts stay null for an empty input, so the element has no children.
    /// </summary>
    public class t_WymiarCzasuPracy_6
    {
        public string p1;
        public string p2;
    }

    public class t_naglowek_KEDU
    {
        public t_program program;
        /// <summary>
        /// There is no date DataType here, so the full date and time are written; FormularzZUS sets
        /// it to DateTime.Now.
        /// </summary>
        public DateTime data_utworzenia_KEDU;
    }

    /// <summary>Dokument KEDU: nagłówek i dokumenty ZUS, które formularz w nim zapisuje.</summary>
    [XmlRoot("KEDU")]
    public class t_KEDU
    {
        /// <summary>
        /// Written first under the root as an element named naglowek.KEDU, because fields serialise
        /// in declaration order.
        /// </summary>
        [XmlElement("naglowek.KEDU")] public t_naglowek_KEDU naglowekKEDU;
        /// <summary>
        /// The element name of each item is chosen by its runtime type, and item order is kept.
        /// Adding an item of a type not listed here makes serialisation throw.
        /// </summary>
        [XmlElement("ZUSZUA", typeof(t_ZUA)), XmlElement("ZUSZZA", typeof(t_ZZA)), XmlElement("ZUSZWUA", typeof(t_ZWUA)),
         XmlElement("ZUSZIUA", typeof(t_ZIUA)), XmlElement("ZUSZCNA", typeof(t_ZCNA)), XmlElement("ZUSRCA", typeof(t_RCA)),
         XmlElement("ZUSRSA", typeof(t_RSA)), XmlElement("ZUSRZA", typeof(t_RZA)), XmlElement("ZUSZSWA", typeof(t_ZSWA))]
        public object[] Items;
    }

}
