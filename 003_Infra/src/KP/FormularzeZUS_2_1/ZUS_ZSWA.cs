/*
 * Builds the yearly ZSWA form for a batch of people as a KEDU XML document, saves it and returns
 * it. TworzFormularz stores its arguments in fields first, because ZSWA() and the section helpers
 * read only those fields, and then puts the result into the inherited Kedu envelope. The envelope
 * is serialized to memory, reloaded as an XmlDocument, passed through WalidacjaXML for strings and
 * then decimals, and saved under katalogZapisu. Sections II and VII come from inherited DIPL() and
 * OPL1().
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace Infra.KP.FormularzeZUS_2_1
{
    public class ZUS_ZSWA : FormularzZUS
    {
        ZUS_ZSWA_Item[] pozycjeFormularza;
        /// <summary>
        /// Rok, którego dotyczy formularz
        /// </summary>
        string rok, numerIdFormularza;

        public ZUS_ZSWA() { }

        /// <summary>
        /// Eksport formularza ZSWA
        /// </summary>
        /// <param name="pozycjeFormularza_">Tablica pozycji formularza</param>
        /// <param name="numerIdFormularza_">Tutaj nazwa pliku wsadowego</param>
        /// <param name="rok_">Rok, którego dotyczy formularz np. "2013"</param>
        /// <returns>Zwraca strukturę XmlDocument zawartości pliku wyjściowego</returns>
        public XmlDocument TworzFormularz(
            ZUS_ZSWA_Item[] pozycjeFormularza_, string numerIdFormularza_, string rok_, DateTime parDataDokumentu
           )
        {
            this.pozycjeFormularza = pozycjeFormularza_;
            this.rok = rok_;
            this.numerIdFormularza = numerIdFormularza_;
            this.dataDokumentu = parDataDokumentu;
            
            // This must follow the assignments above, because ZSWA_I and ZSWA_III read rok,
            // numerIdFormularza and pozycjeFormularza.
            Kedu.Items = ZSWA();

            // ToShortDateString follows the current culture, so the file name depends on the
            // machine's regional settings; path separators in the date are replaced with dashes.
            string nazwaPliku = "ZUS_ZSWA_" + rok.ToString() + "_" + dataDokumentu.ToShortDateString().Replace('/', '-').Replace('\\', '-') + ".XML";

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ZUSKedu_2_1.t_KEDU));
            XmlDocument xmlDoc = new XmlDocument();
            using (System.IO.MemoryStream mstream = new System.IO.MemoryStream())
            {
                xmlSerializer.Serialize(mstream, Kedu);

                // Rewinds the stream so XmlReader reads the serialized document from its start.
                mstream.Position = 0;
                using (XmlReader xr = XmlReader.Create(mstream))
                {
                    xmlDoc.Load(xr);
                    xr.Close();
                }
                mstream.Close();
            }
            xmlDoc = new WalidacjaXML().DajPoprawneStringi(xmlDoc);
            xmlDoc = new WalidacjaXML().DajPoprawneLiczbyDecimal(xmlDoc);

            // The path is a plain concatenation, so katalogZapisu needs a trailing separator. A
            // second export for the same year on the same document date replaces the earlier file.
            xmlDoc.Save(katalogZapisu + nazwaPliku);

            return xmlDoc; ;
        }

        private object[] ZSWA()
        {
            ZUSKedu_2_1.t_ZSWA zswa = new ZUSKedu_2_1.t_ZSWA();

            zswa.I = ZSWA_I();
            zswa.II = ZSWA_II();
            zswa.III = ZSWA_III();
            zswa.VII = ZSWA_VII();
            return new object[] { zswa };
        }

        private ZUSKedu_2_1.t_DOZD ZSWA_I()
        {
            ZUSKedu_2_1.t_DOZD z1 = new ZUSKedu_2_1.t_DOZD();
            z1.p1 = new ZUSKedu_2_1.t_IdentyfikatorZgl_7() { p1 = numerIdFormularza, p2 = rok };
            return z1;
        }
        private ZUSKedu_2_1.t_DIPL ZSWA_II()
        {
            return DIPL();
        }

        private ZUSKedu_2_1.t_DOOPWSW[] ZSWA_III()
        {
            // The list holds the rows, one per item in input order; a null pozycjeFormularza
            // throws at the foreach.
            List<ZUSKedu_2_1.t_DOOPWSW> liczbaPozycji = new List<ZUSKedu_2_1.t_DOOPWSW>();

            foreach (ZUS_ZSWA_Item pp in pozycjeFormularza)
            {
                ZUSKedu_2_1.t_DOOPWSW poz = new ZUSKedu_2_1.t_DOOPWSW();

                // Section A reuses the item's own DOOPWSW_A, and the two flags are then set on it.
                poz.A = pp.DOOPWSW_A;
                poz.A.p1 = pp.zgloszenie_A_P1_;
                poz.A.p2 = pp.zgloszenieKorekty_A_P2_;
                // Each flag is written only when true: with zgloszenie true and korekta false,
                // only A.1 appears.
                poz.A.p1Specified = poz.A.p1;
                poz.A.p2Specified = poz.A.p2;

                // Section B holds one title code and up to four blocks of work code, from date, to
                // date and working time: B.2 to B.5, B.6 to B.9, B.10 to B.13 and B.14 to B.17.
                poz.B = new ZUSKedu_2_1.t_DOOPWSW_B();
                poz.B.p1 = KodTytuluUbezpieczenia(pp.kodTytuluUb_);
                poz.B.p2 = DajStr(pp.kodPracy_B_P2_);
                poz.B.p3 = pp.okresOd_B_P3_;
                poz.B.p4 = pp.okresDo_B_P4_;
                poz.B.p5 = WymiarCzasuPracy(pp.wymiarCzasuPracy_B_P5_);
                poz.B.p6 = DajStr(pp.kodPracy_B_P6_);
                poz.B.p7 = pp.okresOd_B_P7_;
                poz.B.p8 = pp.okresDo_B_P8_;
                poz.B.p9 = WymiarCzasuPracy(pp.wymiarCzasuPracy_B_P9_);
                poz.B.p10 = DajStr(pp.kodPracy_B_P10_);
                poz.B.p11 = pp.okresOd_B_P11_;
                poz.B.p12 = pp.okresDo_B_P12_;
                poz.B.p13 = WymiarCzasuPracy(pp.wymiarCzasuPracy_B_P13_);
                poz.B.p14 = DajStr(pp.kodPracy_B_P14_);
                poz.B.p15 = pp.okresOd_B_P15_;
                poz.B.p16 = pp.okresDo_B_P16_;
                poz.B.p17 = WymiarCzasuPracy(pp.wymiarCzasuPracy_B_P17_);

                // A date counts as present only when its year is after 1900. An unset field holds
                // DateTime.MinValue (year 1) and is omitted, so an item with only the first block
                // filled emits B.3 and B.4 but none of B.7 to B.16.
                poz.B.p3Specified = poz.B.p3.Year > 1900;
                poz.B.p4Specified = poz.B.p4.Year > 1900;
                poz.B.p7Specified = poz.B.p7.Year > 1900;
                poz.B.p8Specified = poz.B.p8.Year > 1900;
                poz.B.p11Specified = poz.B.p11.Year > 1900;
                poz.B.p12Specified = poz.B.p12.Year > 1900;
                poz.B.p15Specified = poz.B.p15.Year > 1900;
                poz.B.p16Specified = poz.B.p16.Year > 1900;

                liczbaPozycji.Add(poz);
            }

            return liczbaPozycji.ToArray();
        }

        private ZUSKedu_2_1.t_OPL1 ZSWA_VII()
        {
            return OPL1();
        }
    }
}
