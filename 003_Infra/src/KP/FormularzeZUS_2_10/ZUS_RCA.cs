/*
 * Builds a ZUS RCA form. TworzFormularz stores the items, period, form number and document date in
 * fields, and RCA assembles the t_RCA blocks from them. The filled t_KEDU is then serialized to
 * XML, normalized by WalidacjaXML and saved in the payer's output folder. Blocks II and V come
 * from the base DIPL and OPLR, and block III holds one insured-person entry per item. The fields
 * set at the start of TworzFormularz must be in place before RCA runs, because every block reads
 * them. Construction goes through the base constructor, which reads the parameters and can throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using Infra.KP.ZUSKedu_2_10;

namespace Infra.KP.FormularzeZUS_2_10
{
    public class ZUS_RCA : FormularzZUS
    {
        private ZUS_RCA_Item[] pozycjeFormularza;
        private string rok;
        private string miesiac;
        private string numerIdFormularza;

        public ZUS_RCA()
        {
        }
        public XmlDocument TworzFormularz(ZUS_RCA_Item[] parPozycjeFormularza, string parNumerIdFormularza, string parMc, string parRok, DateTime parDataDokumentu)
        {
            pozycjeFormularza = parPozycjeFormularza;
            rok = parRok;
            miesiac = parMc;
            numerIdFormularza = parNumerIdFormularza;
            // dataDokumentu must be set here because RCA_V copies it through OPLR.
            dataDokumentu = parDataDokumentu;

            Kedu.Items = this.RCA();
            // The choice item name tells XmlSerializer which element to write for the single
            // object in Items.
            Kedu.ItemsElementName = new ItemsChoiceType1[] { ItemsChoiceType1.ZUSRCA };

            XmlSerializer xsSubmit = new XmlSerializer(typeof(t_KEDU));
            XmlDocument xmlDocument = new XmlDocument();
            using (MemoryStream stream = new MemoryStream())
            {
                xsSubmit.Serialize(stream, Kedu);
                // Rewinding is needed; otherwise the reader would start at the end of the written
                // stream and load nothing.
                stream.Position = 0;
                using (XmlReader xrdr = XmlReader.Create(stream))
                {
                    xmlDocument.Load(xrdr);
                    xrdr.Close();
                }
                stream.Close();
            }
            // Decimals are normalized first, and the string pass then reuses the schema
            // information from the first pass's validation of the same document.
            xmlDocument = new WalidacjaXML().DajPoprawneLiczbyDecimal(xmlDocument);
            xmlDocument = new WalidacjaXML().DajPoprawneStringi(xmlDocument);

            // The month goes into the file name as it was passed, without padding, and an existing
            // file with the same name is overwritten.
            xmlDocument.Save(katalogZapisu + "ZUS_RCA_" + parMc + "_" + parRok + ".XML");
            return xmlDocument;
        }

        private object[] RCA()
        {
            t_RCA rca= new t_RCA();
            // The identifier joins the form number, the year and the month padded to two digits,
            // so "N", "Y" and "3" give "NY03".
            rca.id_dokumentu= numerIdFormularza + rok + miesiac.Trim().PadLeft(2,'0');
            rca.I = RCA_I();
            rca.II = RCA_II();
            rca.III = RCA_III();
            rca.V = RCA_V();

            return new object[] { rca };
        }
        private t_DORCA RCA_I()
        {
            t_DORCA d = new t_DORCA();
            // The same period in year-dash-month form, giving "Y-03" for the example above.
            d.p1 = new t_IdentyfikatorDeklRap_8() { p1 = numerIdFormularza, p2 = rok + "-" + miesiac.Trim().PadLeft(2, '0') };
            return d;
        }
        private t_DIPL RCA_II()
        {
            return base.DIPL();
        }
        private t_DDORCA[] RCA_III()
        {
            // zmienne pomocnicze
            List<t_DDORCA> lista = new List<t_DDORCA>();
            int id_bloku = 1;
            t_DDORCA blokIII;
            // Items are numbered from 1 in surname order, so id_bloku follows each person's
            // alphabetical position.
            foreach(ZUS_RCA_Item wyn in pozycjeFormularza.OrderBy(poz=> poz.nazwisko))
            {
               blokIII= new t_DDORCA();
                blokIII.id_bloku=(id_bloku++).ToString();
                blokIII.A = new t_DDORCA_A();
                blokIII.A.p1 = wyn.nazwisko;
                blokIII.A.p2 = wyn.imiePierwsze;
                blokIII.A.p3 = wyn.typIdentyfikatora;
                blokIII.A.p4 = wyn.identyfikator;
                
                blokIII.B = new t_DDORCA_B();
                // Stored codes are split by the shared helpers; an unset overrun code becomes null
                // and is left out.
                blokIII.B.p1 = FormularzZUS.KodTytuluUbezpieczenia(wyn.kodTytuluUb_B_P1);
                blokIII.B.p2= FormularzZUS.PrzekroczenieRocznejPodstawyWymiaru(wyn.kodPrzekroczenia_B_P2);
                blokIII.B.p3 = FormularzZUS.WymiarCzasuPracy(wyn.wymiarCzasuPracy_B_P3);

                blokIII.B.p4 = wyn.podstawaWymiaruSklUbER_B_P4;
                blokIII.B.p5 = wyn.podstawaWymiaruSklUbC_B_P5;
                blokIII.B.p6 = wyn.podstawaWymiaruSklUbW_B_P6;

                blokIII.B.p7 = wyn.kwotaSkladkaUbEUb_B_P7;
                blokIII.B.p8 = wyn.kwotaSkladkaUbRUb_B_P8;
                blokIII.B.p9 = wyn.kwotaSkladkaUbCUb_B_P9;
                blokIII.B.p10 = wyn.kwotaSkladkaUbWUb_B_P10;

                blokIII.B.p11 = wyn.kwotaSkladkaUbEPl_B_P11;
                blokIII.B.p12 = wyn.kwotaSkladkaUbRPl_B_P12;
                blokIII.B.p13 = wyn.kwotaSkladkaUbCPl_B_P13;
                blokIII.B.p14 = wyn.kwotaSkladkaUbWPl_B_P14;

                blokIII.B.p15 = wyn.kwotaSkladkaUbEBp_B_P15;
                blokIII.B.p16 = wyn.kwotaSkladkaUbRBp_B_P16;
                blokIII.B.p17 = wyn.kwotaSkladkaUbCBp_B_P17;
                blokIII.B.p18 = wyn.kwotaSkladkaUbWBp_B_P18;

                blokIII.B.p19 = wyn.kwotaSkladkaUbEPF_B_P19;
                blokIII.B.p20 = wyn.kwotaSkladkaUbRPF_B_P20;
                blokIII.B.p21 = wyn.kwotaSkladkaUbCPF_B_P21;
                blokIII.B.p22 = wyn.kwotaSkladkaUbWPF_B_P22;

                blokIII.B.p23 = wyn.kwotaSkladkaUbEFK_B_P23;
                blokIII.B.p24 = wyn.kwotaSkladkaUbRFK_B_P24;
                blokIII.B.p25 =wyn.kwotaSkladkaUbCFK_B_P25;
                blokIII.B.p26 = wyn.kwotaSkladkaUbWFK_B_P26;

                blokIII.B.p27 = wyn.kwotaObnizeniaPodstWymPPE_B_P27;
                blokIII.B.p28 = wyn.kwotaObnizeniaPodstWymPPK_B_P28;

                blokIII.B.p29 = wyn.lacznaKwotaSkladek_B_P29;

                blokIII.C = new t_DDORCA_C();
                blokIII.C.p1 = wyn.podstawaWymiaruSklUbZ_C_P1;
                blokIII.C.p2 = wyn.kwotaNaleznejSkladki_Pl_C_P2;
                blokIII.C.p3 = wyn.kwotaNaleznejSkladki_Bp_C_P3;
                blokIII.C.p4 = wyn.kwotaNaleznejSkladki_Ub_C_P4;
                blokIII.C.p5 = wyn.kwotaNaleznejSkladki_FK_C_P5;

                // Bases and contributions in part B are always written, zero values included.
                blokIII.B.p4Specified = true;
                blokIII.B.p5Specified = true;
                blokIII.B.p6Specified = true;

                blokIII.B.p7Specified = true;
                blokIII.B.p8Specified = true;
                blokIII.B.p9Specified = true;
                blokIII.B.p10Specified = true;

                blokIII.B.p11Specified= true;
                blokIII.B.p12Specified = true;
                blokIII.B.p13Specified = true;
                blokIII.B.p14Specified  = true;

                blokIII.B.p15Specified = true;
                blokIII.B.p16Specified = true;
                blokIII.B.p17Specified = true;
                blokIII.B.p18Specified = true;

                blokIII.B.p19Specified = true;
                blokIII.B.p20Specified = true;
                blokIII.B.p21Specified = true;
                blokIII.B.p22Specified = true;

                blokIII.B.p23Specified = true;
                blokIII.B.p24Specified = true;
                blokIII.B.p25Specified = true;
                blokIII.B.p26Specified = true;

                blokIII.B.p27Specified = true;
                blokIII.B.p28Specified = true;

                blokIII.B.p29Specified = true;

                // Part C amounts are written only when they are non-zero.
                blokIII.C.p1Specified = blokIII.C.p1 != 0;
                blokIII.C.p2Specified = blokIII.C.p2 != 0;
                blokIII.C.p3Specified = blokIII.C.p3 != 0;
                blokIII.C.p4Specified = blokIII.C.p4 != 0;
                blokIII.C.p5Specified = blokIII.C.p5 != 0;

                lista.Add(blokIII);
            }
            // sortujemy listę wynikową według pola p1 by łatwo wyszukiwać
            t_DDORCA[] wynikI = lista.OrderBy(wyn => wyn.A.p1).ToArray();
            return wynikI;
        }

        private t_OPLR RCA_V()
        {
            return base.OPLR();
        }
    }
}
