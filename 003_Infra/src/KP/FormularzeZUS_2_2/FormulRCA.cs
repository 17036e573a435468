/*
 * Builds a monthly RCA contribution report as KEDU XML from a list of per-person rows and saves it
 * in the configured directory. ZUS_RCA_Item holds one person's identity and amount fields as the
 * caller supplies them. TworzFormularz stores its arguments in fields and builds the RCA object
 * through RCA and its section methods. It then serializes the whole t_KEDU into an XmlDocument,
 * fixes decimal formats and string lengths with WalidacjaXML, writes the file and returns the
 * document. Payer data and the statement date come from the FormularzZUS base, whose constructor
 * requires an existing output directory.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZUSKedu_2_2;
using System.IO;
using System.Xml;
using System.Linq;

namespace Infra.KP.FormularzeZUS_2_2
{
    /*! \brief Formularz ZUS RCA - Rozliczenie składek na ubezpieczenia społeczne za miesiąc oraz informacje wypłaconych zasiłkach
     */
    public class ZUS_RCA : FormularzZUS
    {
        /// <summary>
        /// Rows passed to the last TworzFormularz call; each becomes one block of section III.
        /// </summary>
        private ZUS_RCA_Item[] pozycjeFormularza;
        /// <summary>
        /// Year and month as the caller gives them; the month is trimmed and zero-padded to two
        /// digits in the document id and in section I, but not in the file name.
        /// </summary>
        string rok;
        string miesiac;

        /// <summary>
        /// Form number prefix used in id_dokumentu and in section I.
        /// </summary>
        string numerIdFormularza;

        /// <summary>
        /// The base constructor runs first: it reads parameters, builds the header and throws
        /// DirectoryNotFoundException if the output directory does not exist.
        /// </summary>
        public ZUS_RCA()
        {
        }

        /// <summary>
        /// Wypełnia i zapisuje formularz XML.
        /// </summary>
        /// <param name="parRok">Rok za który generowany jest dokument</param>
        /// <param name="parMc">Miesiąc za które generowany jest dokument</param>
        /// <param name="parDataDokumentu">Data dokumentu</param>
        /// <returns></returns>
        public XmlDocument TworzFormularz(ZUS_RCA_Item[] parPozycjeFormularza, string parNumerIdFormularza, string parMc, string parRok, DateTime parDataDokumentu)
        {
            // These fields and dataDokumentu must be set before RCA() is called, because it and
            // its section methods read all of them.
            pozycjeFormularza = parPozycjeFormularza;
            rok = parRok;
            miesiac = parMc;
            numerIdFormularza = parNumerIdFormularza;
            dataDokumentu = parDataDokumentu;
            // The RCA object is the only item of the KEDU root; a repeated call replaces it.
            Kedu.Items = RCA();

            // The object is serialized into a MemoryStream and loaded back, so the WalidacjaXML
            // passes can work on an XmlDocument.
            XmlSerializer xs = new XmlSerializer(typeof(t_KEDU));
            XmlDocument xDoc = new XmlDocument();
            using (MemoryStream ms = new MemoryStream())
            {
                 xs.Serialize(ms, Kedu);
                ms.Position = 0;
                using (XmlReader reader = XmlReader.Create(ms))
                {
                    xDoc.Load(reader);
                    reader.Close();
                }
                ms.Close();
            }
            // The decimal pass validates and annotates the document; the string pass then finds
            // the schemas already present and reuses those annotations instead of validating
            // again.
            xDoc = new WalidacjaXML().DajPoprawneLiczbyDecimal(xDoc);
            xDoc = new WalidacjaXML().DajPoprawneStringi(xDoc);

            // Any existing file for the same month and year is overwritten. Example: parMc '3'
            // yields a name starting ZUS_RCA_3_ followed by parRok.
            xDoc.Save(katalogZapisu + "ZUS_RCA_" + parMc + "_" + parRok + ".XML");

            return xDoc;
        }

        private object[] RCA()
        {
            t_RCA rCA = new t_RCA();
            // The id joins the form number, the year and the two-digit month with no separator, so
            // a month of ' 3' contributes 03.
            rCA.id_dokumentu = numerIdFormularza + rok + miesiac.Trim().PadLeft(2, '0');
            rCA.I = RCA_I();
            rCA.II = RCA_II();
            rCA.III = RCA_III();
            rCA.V = RCA_V();
            return new object[1] { rCA };
        }

        /// <summary>
        /// RCA.I – Sekcja – Identyfikatory wewnętrzne dokumentu
        /// </summary>
        /// <returns>Sekcja identyfikatorów wew.</returns>
        private t_DORCA RCA_I()
        {
            t_DORCA dORCA = new t_DORCA();
            dORCA.p1 = new t_IdentyfikatorDeklRap_8() { p1 = numerIdFormularza, p2 = rok + "-" + miesiac.Trim().PadLeft(2, '0') };

            return dORCA;
        }

        /// <summary>
        /// RCA.II – Sekcja – Dane płatnika składek
        /// </summary>
        /// <returns>Sekcja danych dotyczących płatnika składek</returns>
        private t_DIPL RCA_II()
        {
            return DIPL();
        }

        /// <summary>
        /// RCA.III – Sekcja – Dane ubezpieczonego z tytułu ubezpieczeń i zatrudnienia
        /// </summary>
        /// <returns>Sekcja danych ubezpieczonego z tytułu ubezp. i zatrudnienia</returns>
        private t_DDORCA[] RCA_III()
        {
            List<t_DDORCA> plc = new List<t_DDORCA>();

            // Blocks are numbered from 1 in surname order. The final sort by A.p1, which holds the
            // same surname, is stable, so the numbering stays in sequence.
            int numerBloku = 1;
            foreach (ZUS_RCA_Item poz in pozycjeFormularza.OrderBy(poz => poz.nazwisko))
            {
                t_DDORCA ubezpieczony = new t_DDORCA();
                ubezpieczony.id_bloku = (numerBloku++).ToString();
                ubezpieczony.A = new t_DDORCA_A();
                ubezpieczony.A.p1 = poz.nazwisko;
                ubezpieczony.A.p2 = poz.imiePierwsze;
                // Identity is taken from typIdentyfikatora and identyfikator as given, not through
                // the DAU property of the base class.
                ubezpieczony.A.p3 = poz.typIdentyfikatora;
                ubezpieczony.A.p4 = poz.identyfikator;

                ubezpieczony.B = new t_DDORCA_B();
                // Codes go through the FormularzZUS helpers: a blank or '0' overrun code becomes
                // null, and an empty working-time text gives an empty fraction object.
                ubezpieczony.B.p1 = FormularzZUS.KodTytuluUbezpieczenia(poz.kodTytuluUb_B_P1);
                ubezpieczony.B.p2 = FormularzZUS.PrzekroczenieRocznejPodstawyWymiaru(poz.kodPrzekroczenia_B_P2);
                ubezpieczony.B.p3 = FormularzZUS.WymiarCzasuPracy(poz.wymiarCzasuPracy_B_P3);
                // Section B bases and contribution amounts are copied without calculation; the
                // caller supplies totals such as p28.
                ubezpieczony.B.p4 = poz.podstawaWymiaruSklUbER_B_P4;
                ubezpieczony.B.p5 = poz.podstawaWymiaruSklUbC_B_P5;
                ubezpieczony.B.p6 = poz.podstawaWymiaruSklUbW_B_P6;
                ubezpieczony.B.p7 = poz.kwotaSkladkaUbEUb_B_P7;
                ubezpieczony.B.p8 = poz.kwotaSkladkaUbRUb_B_P8;
                ubezpieczony.B.p9 = poz.kwotaSkladkaUbCUb_B_P9;
                ubezpieczony.B.p10 = poz.kwotaSkladkaUbWUb_B_P10;
                ubezpieczony.B.p11 = poz.kwotaSkladkaUbEPl_B_P11;
                ubezpieczony.B.p12 = poz.kwotaSkladkaUbRPl_B_P12;
                ubezpieczony.B.p13 = poz.kwotaSkladkaUbCPl_B_P13;
                ubezpieczony.B.p14 = poz.kwotaSkladkaUbWPl_B_P14;
                ubezpieczony.B.p15 = poz.kwotaSkladkaUbEBp_B_P15;
                ubezpieczony.B.p16 = poz.kwotaSkladkaUbRBp_B_P16;
                ubezpieczony.B.p17 = poz.kwotaSkladkaUbCBp_B_P17;
                ubezpieczony.B.p18 = poz.kwotaSkladkaUbWBp_B_P18;
                ubezpieczony.B.p19 = poz.kwotaSkladkaUbEPF_B_P19;
                ubezpieczony.B.p20 = poz.kwotaSkladkaUbRPF_B_P20;
                ubezpieczony.B.p21 = poz.kwotaSkladkaUbCPF_B_P21;
                ubezpieczony.B.p22 = poz.kwotaSkladkaUbWPF_B_P22;
                ubezpieczony.B.p23 = poz.kwotaSkladkaUbEFK_B_P23;
                ubezpieczony.B.p24 = poz.kwotaSkladkaUbRFK_B_P24;
                ubezpieczony.B.p25 = poz.kwotaSkladkaUbCFK_B_P25;
                ubezpieczony.B.p26 = poz.kwotaSkladkaUbWFK_B_P26;
                ubezpieczony.B.p27 = poz.kwotaObnizeniaPodstWym_B_P27;
                ubezpieczony.B.p28 = poz.lacznaKwotaSkladek_B_P28;

                ubezpieczony.C = new t_DDORCA_C();
                ubezpieczony.C.p1 = poz.podstawaWymiaruSklUbZ_C_P1;
                ubezpieczony.C.p2 = poz.kwotaNaleznejSkladki_Pl_C_P2;
                ubezpieczony.C.p3 = poz.kwotaNaleznejSkladki_Bp_C_P3;
                ubezpieczony.C.p4 = poz.kwotaNaleznejSkladki_Ub_C_P4;
                ubezpieczony.C.p5 = poz.kwotaNaleznejSkladki_FK_C_P5;

                // Every B amount from p4 to p28 is marked present, so zero amounts are written
                // too.
                ubezpieczony.B.p4Specified = true;
                ubezpieczony.B.p5Specified = true;
                ubezpieczony.B.p6Specified = true;
                ubezpieczony.B.p7Specified = true;
                ubezpieczony.B.p8Specified = true;
                ubezpieczony.B.p9Specified = true;
                ubezpieczony.B.p10Specified = true;
                ubezpieczony.B.p11Specified = true;
                ubezpieczony.B.p12Specified = true;
                ubezpieczony.B.p13Specified = true;
                ubezpieczony.B.p14Specified = true;
                ubezpieczony.B.p15Specified = true;
                ubezpieczony.B.p16Specified = true;
                ubezpieczony.B.p17Specified = true;
                ubezpieczony.B.p18Specified = true;
                ubezpieczony.B.p19Specified = true;
                ubezpieczony.B.p20Specified = true;
                ubezpieczony.B.p21Specified = true;
                ubezpieczony.B.p22Specified = true;
                ubezpieczony.B.p23Specified = true;
                ubezpieczony.B.p24Specified = true;
                ubezpieczony.B.p25Specified = true;
                ubezpieczony.B.p26Specified = true;
                ubezpieczony.B.p27Specified = true;
                ubezpieczony.B.p28Specified = true;

                // Section C amounts are marked present only when nonzero; a zero leaves the
                // element out.
                ubezpieczony.C.p1Specified = ubezpieczony.C.p1 != 0;
                ubezpieczony.C.p2Specified = ubezpieczony.C.p2 != 0;
                ubezpieczony.C.p3Specified = ubezpieczony.C.p3 != 0;
                ubezpieczony.C.p4Specified = ubezpieczony.C.p4 != 0;
                ubezpieczony.C.p5Specified = ubezpieczony.C.p5 != 0;


                plc.Add(ubezpieczony);
            }

            t_DDORCA[] result = plc.OrderBy(wyn => wyn.A.p1).ToArray();
            return result;
        }

        /// <summary>
        /// RCA.V – Sekcja – Oświadczenia
        /// </summary>
        /// <returns>Sekcja oświadczenia</returns>
        private t_OPLR RCA_V()
        {
            return OPLR();
        }
    }

    #region Klasa do grida
    /// <summary>
    /// One grid row of the RCA report. The constructor copies its arguments field by field, and
    /// RCA_III reads the A, B and C fields.
    /// </summary>
    public class ZUS_RCA_Item : FormularzZUS_Osoba
    {
        /// <summary>
        /// Raw title code, split into three parts by KodTytuluUbezpieczenia.
        /// </summary>
        internal string kodTytuluUb_B_P1;
        /// <summary>Numer ewidencyjny osoby, po którym eksport szuka pozycji osoby (nie trafia do formularza).</summary>
        internal int nrEwid;
        /// <summary>
        /// Overrun code; a blank value or '0' means none.
        /// </summary>
        internal string kodPrzekroczenia_B_P2;
        /// <summary>
        /// Working-time text, either with a slash such as 1/2 or in the fixed-position layout read
        /// by WymiarCzasuPracy.
        /// </summary>
        internal string wymiarCzasuPracy_B_P3;
        internal decimal podstawaWymiaruSklUbER_B_P4;
        internal decimal podstawaWymiaruSklUbC_B_P5;
        internal decimal podstawaWymiaruSklUbW_B_P6;

        internal decimal kwotaSkladkaUbEUb_B_P7;
        internal decimal kwotaSkladkaUbRUb_B_P8;
        internal decimal kwotaSkladkaUbCUb_B_P9;
        internal decimal kwotaSkladkaUbWUb_B_P10;
        internal decimal kwotaSkladkaUbEPl_B_P11;
        internal decimal kwotaSkladkaUbRPl_B_P12;
        internal decimal kwotaSkladkaUbCPl_B_P13;
        internal decimal kwotaSkladkaUbWPl_B_P14;
        internal decimal kwotaSkladkaUbEBp_B_P15;
        internal decimal kwotaSkladkaUbRBp_B_P16;
        internal decimal kwotaSkladkaUbCBp_B_P17;
        internal decimal kwotaSkladkaUbWBp_B_P18;
        internal decimal kwotaSkladkaUbEPF_B_P19;
        internal decimal kwotaSkladkaUbRPF_B_P20;
        internal decimal kwotaSkladkaUbCPF_B_P21;
        internal decimal kwotaSkladkaUbWPF_B_P22;
        internal decimal kwotaSkladkaUbEFK_B_P23;
        internal decimal kwotaSkladkaUbRFK_B_P24;
        internal decimal kwotaSkladkaUbCFK_B_P25;
        internal decimal kwotaSkladkaUbWFK_B_P26;
        internal decimal kwotaObnizeniaPodstWym_B_P27;
        internal decimal lacznaKwotaSkladek_B_P28;

        internal decimal podstawaWymiaruSklUbZ_C_P1;
        internal decimal kwotaNaleznejSkladki_Pl_C_P2;
        internal decimal kwotaNaleznejSkladki_Bp_C_P3;
        internal decimal kwotaNaleznejSkladki_Ub_C_P4;
        internal decimal kwotaNaleznejSkladki_FK_C_P5;

        internal decimal kwotaWyplaconegoZasRodz_D_P1;
        internal decimal kwotaWyplaconegoZasWych_D_P2;
        internal decimal kwotaWyplaconegoZasPielegn_D_P3;
        internal decimal lacznaKwotaWyplaconegoZas_D_P4;


        /// <summary>
        /// Sets the identity from the first four arguments; pesel, nip and dataUrodzenia of the
        /// base class stay unset.
        /// </summary>
        public ZUS_RCA_Item(string parNazwisko, string parImiepierwsze, string parTypIdentyfikatora_AP3, string parIdentyfikator_AP4, string parKodTytuluUb_BP1, string parKodPrzekroczenia_BP2, string parWymiarCzasuPracy_BP3, decimal parPodstawaWymiaruSklUbER_BP4, decimal parPodstawaWymiaruSklUbC_BP5, decimal parPodstawaWymiaruSklUbW_BP6,
                             decimal parKwotaSkladkaUbEUb_BP7, decimal parKwotaSkladkaUbRUb_BP8, decimal parKwotaSkladkaUbCUb_BP9, decimal parKwotaSkladkaUbWUb_BP10, decimal parKwotaSkladkaUbEPl_BP11, decimal parKwotaSkladkaUbRPl_BP12, decimal parKwotaSkladkaUbCPl_BP13, decimal parKwotaSkladkaUbWPl_BP14,
                             decimal parKwotaSkladkaUbEBp_BP15, decimal parKwotaSkladkaUbRBp_BP16, decimal parKwotaSkladkaUbCBp_BP17, decimal parKwotaSkladkaUbWBp_BP18, decimal parKwotaSkladkaUbEPF_BP19, decimal parKwotaSkladkaUbRPF_BP20, decimal parKwotaSkladkaUbCPF_BP21, decimal parKwotaSkladkaUbWPF_BP22,
                             decimal parKwotaSkladkaUbEFK_BP23, decimal parKwotaSkladkaUbRFK_BP24, decimal parKwotaSkladkaUbCFK_BP25, decimal parKwotaSkladkaUbWFK_BP26, decimal parKwotaObnizeniaPodstWym_BP27, decimal parLacznaKwotaSkladek_BP28,
                             decimal parPodstawaWymiaruSklUbZ_CP1, decimal parKwotaNaleznejSkladkiPl_CP2, decimal parKwotaNaleznejSkladkiBp_CP3, decimal parKwotaNaleznejSkladkiUb_CP4, decimal parKwotaNaleznejSkladkiFK_CP5,
                             decimal parKwotaWyplaconegoZasRodz_DP1, decimal parKwotaWyplaconegoZasWych_DP2, decimal parKwotaWyplaconegoZasPielegn_DP3, decimal parLacznaKwotaWyplaconegoZas_DP4)
        {
            typIdentyfikatora = parTypIdentyfikatora_AP3;
            identyfikator = parIdentyfikator_AP4;
            nazwisko = parNazwisko;
            imiePierwsze = parImiepierwsze;
            kodTytuluUb_B_P1 = parKodTytuluUb_BP1;
            kodPrzekroczenia_B_P2 = parKodPrzekroczenia_BP2;
            wymiarCzasuPracy_B_P3 = parWymiarCzasuPracy_BP3;
            podstawaWymiaruSklUbER_B_P4 = parPodstawaWymiaruSklUbER_BP4;
            podstawaWymiaruSklUbC_B_P5 = parPodstawaWymiaruSklUbC_BP5;
            podstawaWymiaruSklUbW_B_P6 = parPodstawaWymiaruSklUbW_BP6;
            kwotaSkladkaUbEUb_B_P7 = parKwotaSkladkaUbEUb_BP7;
            kwotaSkladkaUbRUb_B_P8 = parKwotaSkladkaUbRUb_BP8;
            kwotaSkladkaUbCUb_B_P9 = parKwotaSkladkaUbCUb_BP9;
            kwotaSkladkaUbWUb_B_P10 = parKwotaSkladkaUbWUb_BP10;
            kwotaSkladkaUbEPl_B_P11 = parKwotaSkladkaUbEPl_BP11;
            kwotaSkladkaUbRPl_B_P12 = parKwotaSkladkaUbRPl_BP12;
            kwotaSkladkaUbCPl_B_P13 = parKwotaSkladkaUbCPl_BP13;
            kwotaSkladkaUbWPl_B_P14 = parKwotaSkladkaUbWPl_BP14;
            kwotaSkladkaUbEBp_B_P15 = parKwotaSkladkaUbEBp_BP15;
            kwotaSkladkaUbRBp_B_P16 = parKwotaSkladkaUbRBp_BP16;
            kwotaSkladkaUbCBp_B_P17 = parKwotaSkladkaUbCBp_BP17;
            kwotaSkladkaUbWBp_B_P18 = parKwotaSkladkaUbWBp_BP18;
            kwotaSkladkaUbEPF_B_P19 = parKwotaSkladkaUbEPF_BP19;
            kwotaSkladkaUbRPF_B_P20 = parKwotaSkladkaUbRPF_BP20;
            kwotaSkladkaUbCPF_B_P21 = parKwotaSkladkaUbCPF_BP21;
            kwotaSkladkaUbWPF_B_P22 = parKwotaSkladkaUbWPF_BP22;
            kwotaSkladkaUbEFK_B_P23 = parKwotaSkladkaUbEFK_BP23;
            kwotaSkladkaUbRFK_B_P24 = parKwotaSkladkaUbRFK_BP24;
            kwotaSkladkaUbCFK_B_P25 = parKwotaSkladkaUbCFK_BP25;
            kwotaSkladkaUbWFK_B_P26 = parKwotaSkladkaUbWFK_BP26;
            kwotaObnizeniaPodstWym_B_P27 = parKwotaObnizeniaPodstWym_BP27;
            lacznaKwotaSkladek_B_P28 = parLacznaKwotaSkladek_BP28;
            podstawaWymiaruSklUbZ_C_P1 = parPodstawaWymiaruSklUbZ_CP1;
            kwotaNaleznejSkladki_Pl_C_P2 = parKwotaNaleznejSkladkiPl_CP2;
            kwotaNaleznejSkladki_Bp_C_P3 = parKwotaNaleznejSkladkiBp_CP3;
            kwotaNaleznejSkladki_Ub_C_P4 = parKwotaNaleznejSkladkiUb_CP4;
            kwotaNaleznejSkladki_FK_C_P5 = parKwotaNaleznejSkladkiFK_CP5;
            kwotaWyplaconegoZasRodz_D_P1 = parKwotaWyplaconegoZasRodz_DP1;
            kwotaWyplaconegoZasWych_D_P2 = parKwotaWyplaconegoZasWych_DP2;
            kwotaWyplaconegoZasPielegn_D_P3 = parKwotaWyplaconegoZasPielegn_DP3;
            lacznaKwotaWyplaconegoZas_D_P4 = parLacznaKwotaWyplaconegoZas_DP4;


        }
    }

    #endregion
}
