// Classes of the KEDU documents (the ZUS electronic document format) that the forms of this folder fill and
// serialise with XmlSerializer: one class a KEDU type, only the members that the forms set.
using System;
using System.Xml.Serialization;

namespace ZUSKedu_2_2
{
    public class t_program
    {
        public string producent;
        public string symbol;
        public string wersja;
    }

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
    }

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

    public class t_naglowek_KEDU
    {
        public t_program program;
    }

    /// <summary>Dokument KEDU: nagłówek i dokumenty ZUS, które formularz w nim zapisuje.</summary>
    [XmlRoot("KEDU")]
    public class t_KEDU
    {
        [XmlElement("naglowek.KEDU")] public t_naglowek_KEDU naglowekKEDU;
        [XmlElement("ZUSRCA", typeof(t_RCA))]
        public object[] Items;
    }

}
