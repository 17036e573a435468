/*
 * Turns an array of per-person items into one monthly RPA declaration inside the Kedu envelope,
 * saves it and returns it as an XmlDocument. TworzFormularz stores its arguments in instance
 * fields before calling RPA(), because the section builders read those fields. The t_KEDU tree is
 * serialized to memory, reloaded as a DOM, passed through WalidacjaXML for decimals and then
 * strings, and saved under katalogZapisu. Section III gets one block per person in surname order,
 * with optional sub-blocks only for non-zero data.
 */
using Infra.KP.ZUSKedu_2_10;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Infra.KP.FormularzeZUS_2_10
{
    public class ZUS_RPA : FormularzZUS
    {
        /// <summary>
        /// Per-call state: each TworzFormularz call overwrites these, so one instance builds one
        /// form at a time.
        /// </summary>
        private ZUS_RPA_Item[] pozycjeFormularza;
        private string rok;
        private string miesiac;
        private string numerIdFormularza;

        public ZUS_RPA()
        {
        }


        public XmlDocument TworzFormularz(ZUS_RPA_Item[] parPozycjeFormularza,
                                            string parNumerIdFormularza,
                                            string parMc, string parRok,
                                            DateTime parDataDokumentu)
        {
            pozycjeFormularza = parPozycjeFormularza;
            rok = parRok;
            miesiac = parMc;
            numerIdFormularza = parNumerIdFormularza;
            dataDokumentu = parDataDokumentu;

            // Items and ItemsElementName are parallel arrays for XmlSerializer's choice mapping,
            // so the single object from RPA() is written as the ZUSRPA element. Both arrays must
            // keep one entry each, in the same order.
            Kedu.Items = RPA();
            Kedu.ItemsElementName = new[] { ItemsChoiceType1.ZUSRPA };

            var serializer = new XmlSerializer(typeof(t_KEDU));
            var dokument = new XmlDocument();

            using (var memStream = new MemoryStream())
            {
                serializer.Serialize(memStream, Kedu);

                // Serialize leaves the stream at its end. Without this rewind the reader would see
                // no data and Load would fail.
                memStream.Position = 0;
                using (var xtw = XmlReader.Create(memStream))
                {
                    dokument.Load(xtw);
                    xtw.Close();
                }
                memStream.Close();
            }


            WalidacjaXML walidator = new WalidacjaXML();
            dokument = walidator.DajPoprawneLiczbyDecimal(dokument);
            dokument = walidator.DajPoprawneStringi(dokument);

            // The file name uses the month as passed, unpadded, while the id and period use the
            // padded form. With month "3" the name contains "_3_" but the period ends "-03".
            dokument.Save(katalogZapisu + "ZUS_RPA_" + parMc + "_" + parRok + ".XML");
            return dokument;
        }


        private object[] RPA()
        {
            var RPA = new t_RPA();

            // Trim and then PadLeft give a two-digit month: " 3" becomes "03" and "12" stays "12".
            // A null month throws here.
            RPA.id_dokumentu = numerIdFormularza + rok + miesiac.Trim().PadLeft(2, '0');

            RPA.I = RPA_I();
            RPA.II = RPA_II();
            RPA.III = RPA_III();
            RPA.IV = RPA_IV();

            return new object[] { RPA };
        }


        private t_RPAI RPA_I()
        {
            var rpai = new t_RPAI();
            rpai.p1 = new t_IdentyfikatorDeklRap_8();
            rpai.p1.p1 = numerIdFormularza;
            rpai.p1.p2 = rok + "-" + miesiac.Trim().PadLeft(2, '0');
            return rpai;
        }


        private t_DIPL RPA_II()
        {
            return DIPL();
        }


        private t_RPAIII[] RPA_III()
        {
            List<t_RPAIII> result = new List<t_RPAIII>();
            t_RPAIII box;

            int ordereditem = 1;

            foreach (ZUS_RPA_Item poz in pozycjeFormularza.OrderBy(poz => poz.nazwisko))
            {
                box = new t_RPAIII();
                // Post-increment numbers the blocks 1, 2, 3 and so on in surname order.
                box.id_bloku = (ordereditem++).ToString();

                box.A = new t_RPAIIIA();
                box.A.p1 = poz.nazwisko;
                box.A.p2 = poz.imiePierwsze;
                box.A.p3 = poz.typIdentyfikatora;
                box.A.p4 = poz.identyfikator;
                box.A.p5 = KodTytuluUbezpieczenia(poz.kodTytuluUb_A_P5);

                // A year of 0 means the pair is absent. B is created only if at least one of its
                // three years is non-zero, and each pair is filled only when its own year is
                // non-zero, so an amount with year 0 is dropped. For example, years 0, Y, 0 give a
                // B block holding only p3 and p4.
                if (poz.rokNal_B_P1 != 0 || poz.rokNal_B_P3 != 0 || poz.rokNal_B_P5 != 0)
                {
                    box.B = new t_RPAIIIBCE();
                    if (poz.rokNal_B_P1 != 0)
                    {
                        box.B.p1 = poz.rokNal_B_P1.ToString();
                        box.B.p2 = poz.kwota_B_P2;
                        // The Specified flags make XmlSerializer write the decimal amounts;
                        // amounts whose flag is unset are left out.
                        box.B.p2Specified = true;
                    }
                    if (poz.rokNal_B_P3 != 0)
                    {
                        box.B.p3 = poz.rokNal_B_P3.ToString();
                        box.B.p4 = poz.kwota_B_P4;
                        box.B.p4Specified = true;
                    }
                    if (poz.rokNal_B_P5 != 0)
                    {
                        box.B.p5 = poz.rokNal_B_P5.ToString();
                        box.B.p6 = poz.kwota_B_P6;
                        box.B.p6Specified = true;
                    }
                }


                // C, and E below, follow the same year-gated rule as B.
                if (poz.rokNal_C_P1 != 0 || poz.rokNal_C_P3 != 0 || poz.rokNal_C_P5 != 0)
                {
                    box.C = new t_RPAIIIBCE();
                    if (poz.rokNal_C_P1 != 0)
                    {
                        box.C.p1 = poz.rokNal_C_P1.ToString();
                        box.C.p2 = poz.kwota_C_P2;
                        box.C.p2Specified = true;
                    }
                    if (poz.rokNal_C_P3 != 0)
                    {
                        box.C.p3 = poz.rokNal_C_P3.ToString();
                        box.C.p4 = poz.kwota_C_P4;
                        box.C.p4Specified = true;
                    }
                    if (poz.rokNal_C_P5 != 0)
                    {
                        box.C.p5 = poz.rokNal_C_P5.ToString();
                        box.C.p6 = poz.kwota_C_P6;
                        box.C.p6Specified = true;
                    }
                }

                // D has no year, so it is emitted only for a non-zero amount.
                if (poz.kwota_D_P1 != 0)
                {
                    box.D = new t_RPAIIID();
                    box.D.p1 = poz.kwota_D_P1;
                    box.D.p1Specified = true;
                }

                if (poz.rokNal_E_P1 != 0 || poz.rokNal_E_P3 != 0 || poz.rokNal_E_P5 != 0)
                {
                    box.E = new t_RPAIIIBCE();
                    if (poz.rokNal_E_P1 != 0)
                    {
                        box.E.p1 = poz.rokNal_E_P1.ToString();
                        box.E.p2 = poz.kwota_E_P2;
                        box.E.p2Specified = true;
                    }
                    if (poz.rokNal_E_P3 != 0)
                    {
                        box.E.p3 = poz.rokNal_E_P3.ToString();
                        box.E.p4 = poz.kwota_E_P4;
                        box.E.p4Specified = true;
                    }
                    if (poz.rokNal_E_P5 != 0)
                    {
                        box.E.p5 = poz.rokNal_E_P5.ToString();
                        box.E.p6 = poz.kwota_E_P6;
                        box.E.p6Specified = true;
                    }
                }

                result.Add(box);
            }
            // A.p1 holds the surname, so this sorts again by the same key. OrderBy is stable, so
            // the order and the id_bloku sequence stay unchanged.
            t_RPAIII[] w = result.OrderBy(wyn => wyn.A.p1).ToArray();
            return w;
        }


        private t_RPAIV RPA_IV()
        {
            var rpaiv = new t_RPAIV();
            rpaiv.p1 = dataDokumentu;
            rpaiv.p1Specified = true;
            return rpaiv;
        }

    }
}
