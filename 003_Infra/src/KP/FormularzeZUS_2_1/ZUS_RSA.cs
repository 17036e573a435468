/*
 * Builds the monthly RSA form as a KEDU XML document, writes it to disk and returns it.
 * TworzFormularz first stores its arguments, including the inherited dataDokumentu, in fields,
 * because RSA() and its section helpers read those fields rather than taking parameters. The
 * finished section object goes into the inherited Kedu envelope. That envelope is serialized to
 * memory, loaded back as an XmlDocument, passed through WalidacjaXML for decimals and then
 * strings, and saved under katalogZapisu. Sections II and XI come from inherited DIPL() and
 * OPLR().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Infra.KP.FormularzeZUS_2_1
{
    public class ZUS_RSA : FormularzZUS
    {
        ZUS_RSA_Item[] pozycjeFormularza;
        string rok, miesiac, numerIdFormularza;

        public ZUS_RSA() { }

        /// <summary>
        /// Eksport formularza RSA
        /// </summary>
        /// <param name="parPozycjeFormularza">Tablica pozycji formularza</param>
        /// <param name="parNumerIdFormularza">Tutaj nazwa pliku wsadowego</param>
        /// <param name="parMc">Miesiąc, którego dotyczy formularz np. "1", "12"</param>
        /// <param name="parRok">Rok, którego dotyczy formularz np. "2013"</param>
        /// <param name="parDataDokumentu">Data dokumentu</param>
        /// <returns>Zwraca strukturę XmlDocument zawartości pliku wyjściowego</returns>
        public XmlDocument TworzFormularz(
            ZUS_RSA_Item[] parPozycjeFormularza, string parNumerIdFormularza, string parMc, string parRok, DateTime parDataDokumentu
            )
        {
            pozycjeFormularza = parPozycjeFormularza;
            rok = parRok;
            miesiac = parMc;
            numerIdFormularza = parNumerIdFormularza;
            dataDokumentu = parDataDokumentu;
            // This must run after the assignments above, since RSA_I and RSA_III read rok,
            // miesiac, numerIdFormularza and pozycjeFormularza.
            Kedu.Items = RSA();

            string nazwaPliku = "ZUS_RSA_" + parMc + "_" + parRok + ".XML";

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ZUSKedu_2_1.t_KEDU));
            XmlDocument xmlDoc = new XmlDocument();
            using (System.IO.MemoryStream mstream = new System.IO.MemoryStream())
            {
                xmlSerializer.Serialize(mstream, Kedu);

                // Rewinds the stream after serialization; without this the reader would start at
                // the end and find no document.
                mstream.Position = 0;
                using (XmlReader xr = XmlReader.Create(mstream))
                {
                    xmlDoc.Load(xr);
                    xr.Close();
                }
                mstream.Close();
            }
            xmlDoc = new WalidacjaXML().DajPoprawneLiczbyDecimal(xmlDoc);
            xmlDoc = new WalidacjaXML().DajPoprawneStringi(xmlDoc);

            // This is plain string concatenation, so katalogZapisu must end with a path separator
            // for the file to land inside that folder.
            xmlDoc.Save(katalogZapisu + nazwaPliku);

            return xmlDoc; ;
        }

        private object[] RSA()
        {
            ZUSKedu_2_1.t_RSA RSA = new ZUSKedu_2_1.t_RSA();
            RSA.I = RSA_I();
            RSA.II = RSA_II();
            RSA.III = RSA_III();
            RSA.XI = RSA_XI();

            return new object[] { RSA };
        }

        private ZUSKedu_2_1.t_DORSA RSA_I()
        {
            ZUSKedu_2_1.t_DORSA R1 = new ZUSKedu_2_1.t_DORSA();

            // p2 is year-dash-month, with the month trimmed and left-padded to two digits: rok
            // "2013" and miesiac " 3" give "2013-03", and a null miesiac throws.
            R1.p1 = new ZUSKedu_2_1.t_IdentyfikatorDeklRap_8()
            {
                p1 = numerIdFormularza,
                p2 = rok + "-" + miesiac.Trim().PadLeft(2, '0')
            };

            return R1;
        }
        private ZUSKedu_2_1.t_DIPL RSA_II()
        {
            return DIPL();
        }

        /// <summary>
        /// Dane o osobach, ktorc pracca-w okresie sprawozdawczYM
        /// </summary>
        private ZUSKedu_2_1.t_DDORSA[] RSA_III()
        {
            // Produces one row per item, in input order. An empty array yields an empty section,
            // and a null array throws at the foreach.
            List<ZUSKedu_2_1.t_DDORSA> pozycjeTabeli = new List<ZUSKedu_2_1.t_DDORSA>();

            foreach (ZUS_RSA_Item ppPoz in pozycjeFormularza)
            {
                ZUSKedu_2_1.t_DDORSA pozycjaTabeli = new ZUSKedu_2_1.t_DDORSA();

                //P.1 Ubezpieczony
                pozycjaTabeli.A = new ZUSKedu_2_1.t_DDORSA_A();
                pozycjaTabeli.A.p1 = ppPoz.nazwisko;
                pozycjaTabeli.A.p2 = ppPoz.imiePierwsze;
                pozycjaTabeli.A.p3 = ppPoz.typIdentyfikatora;
                pozycjaTabeli.A.p4 = ppPoz.identyfikator;

                pozycjaTabeli.B = new ZUSKedu_2_1.t_DDORSA_B();
                pozycjaTabeli.B.p1 = KodTytuluUbezpieczenia(ppPoz.kodTytuluUb_B_P1);
                pozycjaTabeli.B.p2 = KodSwiadczenia_Przerwy(ppPoz.kodSwiadczeniaPrzerwy_B_P2);
                pozycjaTabeli.B.p3 = ppPoz.okresOd_B_P3;
                pozycjaTabeli.B.p4 = ppPoz.okresDo_B_P4;
                // Negative amounts are clamped, so a kwota_B_P6 of -120.50 is written as 0.
                pozycjaTabeli.B.p6 = Math.Max(0, ppPoz.kwota_B_P6);
                // Both dates are always marked present, so an item holding default DateTime values
                // still writes them.
                pozycjaTabeli.B.p3Specified = true;
                pozycjaTabeli.B.p4Specified = true;
                // After the clamp p6 is never below 0, so this flag is always true and B.5 is
                // always copied from liczbaDni_B_P5.
                pozycjaTabeli.B.p6Specified = pozycjaTabeli.B.p6 >= 0;
                if (pozycjaTabeli.B.p6Specified) pozycjaTabeli.B.p5 = ppPoz.liczbaDni_B_P5;

                pozycjeTabeli.Add(pozycjaTabeli);
            }

            return pozycjeTabeli.ToArray();
        }
        private ZUSKedu_2_1.t_OPLR RSA_XI()
        {
            return OPLR();
        }


    }
}
