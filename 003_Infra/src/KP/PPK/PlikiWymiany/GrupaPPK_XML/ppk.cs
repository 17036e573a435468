// Klasy pliku wymiany XML "GRUPA_PPK" (pracodawca -> instytucja PPK), serializowane przez
// Infra.Xml.XmlCreator w PlikPPKBazowy i pochodnych (dane deklaracji, zmiana kontaktu, korekty);
// obok sekcjaNumeruPPK. Brakowały w częściach; elementy i typy z wywołań.
using System;
using System.Xml.Serialization;

namespace Infra.KP.PPK.PlikiWymiany.GrupaPPK_XML
{
    /// <summary>Korzeń pliku: wersja, czas generacji, pracodawca i dane uczestników.</summary>
    [XmlRoot("PPK")]
    public partial class ppk
    {
        /// <summary>
        /// Written as the attribute wersja on the PPK root element, separate from the WERSJA child
        /// element below. XmlSerializer omits a null attribute or a null string element, so each of
        /// the two appears only when it is set.
        /// </summary>
        [XmlAttribute("wersja")]
        public string wersja { get; set; }
        public string WERSJA { get; set; }
        public string GENERACJA { get; set; }
        public pracodawca PRACODAWCA { get; set; }
        /// <summary>
        /// Each array entry is written as its own DANE_UCZESTNIKA element directly under PPK, with
        /// no wrapping element. A null or empty array writes no participants.
        /// </summary>
        [XmlElement("DANE_UCZESTNIKA")]
        public uczestnik[] DANE_UCZESTNIKA { get; set; }
    }

    /// <summary>Pracodawca: identyfikatory, numer umowy o prowadzenie PPK, kontakt.</summary>
    public partial class pracodawca
    {
        public string NIP { get; set; }
        public string REGON { get; set; }
        /// <summary>
        /// This is a value-type enum, so XmlSerializer writes it only when DOK_TOZ_TYPSpecified is
        /// true. XmlIgnore keeps the flag itself out of the file. Setting the type without setting
        /// the flag leaves the element out.
        /// </summary>
        public TypDokumentuTozsamosci DOK_TOZ_TYP { get; set; }
        [XmlIgnore]
        public bool DOK_TOZ_TYPSpecified { get; set; }
        public string DOK_TOZ_SYM { get; set; }
        public string NR_UMOWY_PPK { get; set; }
        public string KONTAKT { get; set; }
    }

    /// <summary>Uczestnik: dane identyfikacyjne i jedna sekcja danych (Item) zależna od rodzaju pliku.</summary>
    public partial class uczestnik
    {
        public string IMIE { get; set; }
        public string IMIE_2 { get; set; }
        public string NAZWISKO { get; set; }
        public string ID_KADRY { get; set; }
        public string NR_PESEL { get; set; }
        public TypDokumentuTozsamosci DOK_TOZ_TYP { get; set; }
        [XmlIgnore]
        public bool DOK_TOZ_TYPSpecified { get; set; }
        public string DOK_TOZ_SYM { get; set; }
        /// <summary>
        /// OBYW has no Specified flag, so it is always written. An unset value is the enum's zero
        /// member, AD.
        /// </summary>
        public kraj OBYW { get; set; }
        /// <summary>
        /// PLEC is written only when PLECSpecified is true. The same rule holds for DOK_TOZ_TYP
        /// above and DATA_UR below.
        /// </summary>
        public Plec PLEC { get; set; }
        [XmlIgnore]
        public bool PLECSpecified { get; set; }
        /// <summary>
        /// DataType "date" writes only the date part, as yyyy-MM-dd. The time of day is dropped.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime DATA_UR { get; set; }
        [XmlIgnore]
        public bool DATA_URSpecified { get; set; }
        public string ID_PPK { get; set; }
        public string PZIF_RACH_PPK { get; set; }
        /// <summary>
        /// The runtime type of Item chooses the element name. For example, a
        /// sekcjaDaneKorektWrapper is written as KOREKTY. Null writes nothing, and an object of any
        /// unlisted type makes serialization throw.
        /// </summary>
        [XmlElement("DEKLARACJE", typeof(sekcjaDaneDeklaracjiWrapper))]
        [XmlElement("ZMIANA_KONTAKTU", typeof(sekcjaDaneKontaktuZmiana))]
        [XmlElement("KOREKTY", typeof(sekcjaDaneKorektWrapper))]
        [XmlElement("NUMER_PPK", typeof(sekcjaNumeruPPK))]
        public object Item { get; set; }
    }

    public partial class sekcjaDaneDeklaracjiWrapper
    {
        /// <summary>
        /// Each declaration is written as a DEKLARACJA element directly inside the DEKLARACJE
        /// element that holds this wrapper.
        /// </summary>
        [XmlElement("DEKLARACJA")]
        public sekcjaDaneDeklaracji[] DEKLARACJA { get; set; }
    }

    public partial class sekcjaDaneDeklaracji
    {
        [XmlElement(DataType = "date")]
        public DateTime DATA_DEKLARACJI { get; set; }
        /// <summary>
        /// TYP_DEKLARACJI has no Specified flag, so it is always written; unset it is
        /// UCZ_ZMIANA_SKŁADKI_POD. PROCENT_SKLADKI below appears only when its flag is true.
        /// </summary>
        public TypDeklaracji TYP_DEKLARACJI { get; set; }
        public decimal PROCENT_SKLADKI { get; set; }
        [XmlIgnore]
        public bool PROCENT_SKLADKISpecified { get; set; }
    }

    public partial class sekcjaDaneKontaktuZmiana
    {
        /// <summary>
        /// Always written. An unset DateTime becomes 0001-01-01.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime DATA_ZMIANY { get; set; }
        public string KONTAKT_EMAIL { get; set; }
        public string KONTAKT_TEL { get; set; }
    }

    public partial class sekcjaDaneKorektWrapper
    {
        [XmlElement("KOREKTA")]
        public sekcjaDaneKorekt[] KOREKTA { get; set; }
    }

    /// <summary>Korekta składek za okres (rrrr-mm): wartości pracodawcy i uczestnika.</summary>
    public partial class sekcjaDaneKorekt
    {
        /// <summary>
        /// Plain text: the rrrr-mm form is not checked here.
        /// </summary>
        public string SKL_ZA_OKRES { get; set; }
        /// <summary>
        /// The decimal amounts have no Specified flags, so zeros are written too.
        /// </summary>
        public decimal FIR_WAR_POD { get; set; }
        public decimal UCZ_WAR_POD { get; set; }
        public decimal FIR_WAR_DOD { get; set; }
        public decimal UCZ_WAR_DOD { get; set; }
        /// <summary>
        /// Always written; an unset value is T.
        /// </summary>
        public TakNie UCZ_OBNIZ_SKL_POD { get; set; }
    }

    /// <summary>
    /// Member names are written verbatim as element text, including the Ł character, so renaming a
    /// member changes the file content.
    /// </summary>
    public enum TypDeklaracji
    {
        UCZ_ZMIANA_SKŁADKI_POD,
        UCZ_ZMIANA_SKŁADKI_DOD,
        UCZ_REZYGNACJA,
        UCZ_WZNOWIENIE,
    }

    /// <summary>Dokument tożsamości: D dowód osobisty, P paszport, K inny.</summary>
    public enum TypDokumentuTozsamosci { D, P, K }

    /// <summary>Płeć: M, K, N - nieznana.</summary>
    public enum Plec { M, K, N }

    /// <summary>
    /// Member names T and N are the exact text written to the file.
    /// </summary>
    public enum TakNie { T, N }

    /// <summary>Kraj (obywatelstwo) - kod ISO 3166-1 alfa-2.</summary>
    public enum kraj
    {
        /// <summary>
        /// Each name is written as-is as the OBYW text. Order matters only for AD, which is value 0
        /// and therefore the default.
        /// </summary>
        AD, AE, AF, AG, AI, AL, AM, AO, AQ, AR, AS, AT, AU, AW, AX, AZ, BA, BB, BD, BE,
        BF, BG, BH, BI, BJ, BL, BM, BN, BO, BQ, BR, BS, BT, BV, BW, BY, BZ, CA, CC, CD,
        CF, CG, CH, CI, CK, CL, CM, CN, CO, CR, CU, CV, CW, CX, CY, CZ, DE, DJ, DK, DM,
        DO, DZ, EC, EE, EG, EH, ER, ES, ET, FI, FJ, FK, FM, FO, FR, GA, GB, GD, GE, GF,
        GG, GH, GI, GL, GM, GN, GP, GQ, GR, GS, GT, GU, GW, GY, HK, HM, HN, HR, HT, HU,
        ID, IE, IL, IM, IN, IO, IQ, IR, IS, IT, JE, JM, JO, JP, KE, KG, KH, KI, KM, KN,
        KP, KR, KW, KY, KZ, LA, LB, LC, LI, LK, LR, LS, LT, LU, LV, LY, MA, MC, MD, ME,
        MF, MG, MH, MK, ML, MM, MN, MO, MP, MQ, MR, MS, MT, MU, MV, MW, MX, MY, MZ, NA,
        NC, NE, NF, NG, NI, NL, NO, NP, NR, NU, NZ, OM, PA, PE, PF, PG, PH, PK, PL, PM,
        PN, PR, PS, PT, PW, PY, QA, RE, RO, RS, RU, RW, SA, SB, SC, SD, SE, SG, SH, SI,
        SJ, SK, SL, SM, SN, SO, SR, SS, ST, SV, SX, SY, SZ, TC, TD, TF, TG, TH, TJ, TK,
        TL, TM, TN, TO, TR, TT, TV, TW, TZ, UA, UG, UM, US, UY, UZ, VA, VC, VE, VG, VI,
        VN, VU, WF, WS, YE, YT, ZA, ZM, ZW
    }
}
