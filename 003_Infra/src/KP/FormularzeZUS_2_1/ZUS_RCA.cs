/*
 * Builds a ZUS RCA report as XML. TworzFormularz stores its arguments in fields that the section
 * builders read, so they must be set before RCA() runs. It then places the resulting t_RCA in the
 * shared Kedu object inherited from FormularzZUS and serializes Kedu with XmlSerializer. The
 * output is loaded into an XmlDocument, its decimals and then its strings are normalised with
 * WalidacjaXML, and the file is saved under katalogZapisu. Sections II and VII come from the
 * inherited DIPL and OPLR builders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using Infra.KP.ZUSKedu_2_1;



namespace Infra.KP.FormularzeZUS_2_1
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

        public XmlDocument TworzFormularz(ZUS_RCA_Item[] parPozycjeFormularza, String parNumerIdFormularza, String parMc, String parRok, DateTime parDataDokumentu)
        {
            this.pozycjeFormularza = parPozycjeFormularza;
            this.rok = parRok;
            this.miesiac = parMc;
            this.numerIdFormularza = parNumerIdFormularza;
            this.dataDokumentu = parDataDokumentu;
            Kedu.Items = RCA();

            XmlSerializer xmlser = new XmlSerializer(typeof(t_KEDU));
            XmlDocument xmldoc = new XmlDocument();

            using (MemoryStream ms = new MemoryStream())
            {
                xmlser.Serialize(ms, Kedu);
                // The stream is rewound so the reader starts at the serialized XML rather than at
                // its end.
                ms.Position = 0;
                using (XmlReader xr = XmlReader.Create(ms))
                {
                    xmldoc.Load(xr);
                    xr.Close();
                }
                ms.Close();
            }

            // The decimal pass runs first, and this call validates and types the nodes; the string
            // pass relies on that, because it skips validation once a schema is attached.
            xmldoc = new WalidacjaXML().DajPoprawneLiczbyDecimal(xmldoc);
            xmldoc = new WalidacjaXML().DajPoprawneStringi(xmldoc);
            // The file name uses parMc as given, so month "3" writes ZUS_RCA_3_ plus the year and
            // .XML, although the period inside the form is padded to 03.
            xmldoc.Save(katalogZapisu + "ZUS_RCA_" + parMc + "_" + parRok + ".XML");
            return xmldoc;
        }

        private object[] RCA()
        {
            t_RCA rca = new t_RCA();
            rca.I = RCA_I();
            rca.II = RCA_II();
            rca.III = RCA_III();
            rca.VII = RCA_VII();
            return new object[] { rca };
        }


        private t_DORCA RCA_I()
        {
            t_DORCA wyn = new t_DORCA();
            // The period is rok, a dash and the trimmed month padded to two digits: miesiac " 3"
            // gives rok + "-03".
            wyn.p1 = new t_IdentyfikatorDeklRap_8 
            { 
                p1 = this.numerIdFormularza, 
                p2 = this.rok + "-" + this.miesiac.Trim().PadLeft(2,'0')
            };
            return wyn;
        }

        private t_DIPL RCA_II()
        {
            return DIPL();
        }

        private t_DDORCA[] RCA_III()
        {
            List<t_DDORCA> wyn = new List<t_DDORCA>();
            foreach (ZUS_RCA_Item rca in this.pozycjeFormularza)
            {
                t_DDORCA rinew = new t_DDORCA();
                rinew.A = new t_DDORCA_A();
                rinew.B = new t_DDORCA_B();
                rinew.C = new t_DDORCA_C();
                rinew.A.p1 = rca.nazwisko;
                rinew.A.p2 = rca.imiePierwsze;
                rinew.A.p3 = rca.typIdentyfikatora;
                rinew.A.p4 = rca.identyfikator;
                // Code fields go through the inherited FormularzZUS converters; amounts are copied
                // as they are.
                rinew.B.p1 = FormularzZUS.KodTytuluUbezpieczenia(rca.kodTytuluUb_B_P1);
                rinew.B.p2 = FormularzZUS.PrzekroczenieRocznejPodstawyWymiaru(rca.kodPrzekroczenia_B_P2);
                rinew.B.p3 = FormularzZUS.WymiarCzasuPracy(rca.wymiarCzasuPracy_B_P3);
                rinew.B.p4 = rca.podstawaWymiaruSklUbER_B_P4;
                rinew.B.p5 = rca.podstawaWymiaruSklUbCW_B_P5;
                rinew.B.p6 = rca.podstawaWymiaruSklUbZ_B_P6;
                rinew.B.p7 = rca.kwotaSkladkaUbEUb_B_P7;
                rinew.B.p8 = rca.kwotaSkladkaUbRUb_B_P8;
                rinew.B.p9 = rca.kwotaSkladkaUbC_B_P9;
                rinew.B.p10 = rca.kwotaSkladkaUbZ_B_P10;
                rinew.B.p11 = rca.kwotaSkladkaUbEPl_B_P11;
                rinew.B.p12 = rca.kwotaSkladkaUbRPl_B_P12;
                rinew.B.p13 = rca.kwotaSkladkaUbW_B_P13;
                rinew.B.p14 = rca.kwotaObnizeniaUbS_B_P14;
                rinew.B.p15 = rca.lacznaKwotaSkladek_B_P15;

                rinew.C.p1 = rca.kwotaWyplaconegoZasRodz_C_P1;
                rinew.C.p2 = rca.kwotaWyplaconegoZasWych_C_P2;
                rinew.C.p3 = rca.kwotaWyplaconegoZasPielegn_C_P3;
                rinew.C.p4 = rca.lacznaKwotaWyplaconegoZas_C_P4;
                // B amounts p4 to p15 are always marked specified, so zero contributions still
                // appear in the XML.
                rinew.B.p4Specified = true ;
                rinew.B.p5Specified = true ;
                rinew.B.p6Specified = true ;
                rinew.B.p7Specified = true ;
                rinew.B.p8Specified = true ;
                rinew.B.p9Specified = true ;
                rinew.B.p10Specified = true ;
                rinew.B.p11Specified = true ;
                rinew.B.p12Specified = true ;
                rinew.B.p13Specified = true ;
                rinew.B.p14Specified = true ;
                rinew.B.p15Specified = true ;

                // C benefit amounts are written only when non-zero; a zero value leaves the
                // element out.
                rinew.C.p1Specified = rinew.C.p1 != Decimal.Zero;
                rinew.C.p2Specified = rinew.C.p2 != Decimal.Zero;
                rinew.C.p3Specified = rinew.C.p3 != Decimal.Zero;
                rinew.C.p4Specified = rinew.C.p4 != Decimal.Zero;

                wyn.Add(rinew);
            }
            // Entries are sorted by surname (A.p1), and OrderBy is stable, so equal surnames keep
            // their input order. A null item array makes the loop above throw.
            return wyn.OrderBy( wyn2 => wyn2.A.p1 ).ToArray();
        }

        private t_OPLR RCA_VII()
        {
            return OPLR();
        }

    }
}
