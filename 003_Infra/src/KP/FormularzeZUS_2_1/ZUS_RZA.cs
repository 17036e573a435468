/*
 * Builds a ZUS RZA report and defines the person data used by form items. ZUS_RZA follows the same
 * path as the RCA form: arguments are stored in fields, and the t_RZA block built from them goes
 * into the inherited Kedu object. Kedu is then serialized, reloaded as an XmlDocument, given
 * two-decimal numbers and saved under katalogZapisu. ZUS_RZA_Item adds an insurance title code and
 * two amounts to FormularzZUS_Osoba. The properties of FormularzZUS_Osoba turn a person into
 * identity blocks, choosing PESEL first, then NIP, then a document kind with its series and
 * number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Policy;
using System.Xml;
using System.Xml.Serialization;
using Infra.KP;
using Infra.KP.FormularzeZUS_2_1;
using Infra.KP.ZUSKedu_2_1;

namespace Infra.KP.FormularzeZUS_2_1
{
    public class ZUS_RZA: FormularzZUS
    {
        private ZUS_RZA_Item[] pozycjeFormularza;
        private string rok;
        private string miesiac;
        private string numerIdFormularza;
        
        public ZUS_RZA()
        {
        }
		
		public XmlDocument TworzFormularz(ZUS_RZA_Item[] parPozycjeFormularza, String parNumerIdFormularza, String parMc, String parRok, DateTime parDataDokumentu)
        {
            this.pozycjeFormularza = parPozycjeFormularza;
            this.dataDokumentu = parDataDokumentu;
            this.rok = parRok;
            this.miesiac = parMc;
            this.numerIdFormularza = parNumerIdFormularza;
            Kedu.Items = RZA();
			
            XmlSerializer xmlser = new XmlSerializer(typeof(t_KEDU));
            XmlDocument xmldoc = new XmlDocument();

            using (MemoryStream ms = new MemoryStream())
            {
                xmlser.Serialize(ms, Kedu);
                ms.Position = 0;
                using (XmlReader xr = XmlReader.Create(ms))
                {
                    xmldoc.Load(xr);
                    xr.Close();
                }
                ms.Close();
            }

            // Only the decimal pass runs here; unlike in the RCA form, string lengths are not cut
            // to their schema types.
            xmldoc = new WalidacjaXML().DajPoprawneLiczbyDecimal(xmldoc);
            // As in the RCA form, parMc is used unpadded in the file name.
            xmldoc.Save(katalogZapisu + "ZUS_RZA_" + parMc + "_" + parRok + ".XML");
            return xmldoc;
        }
        
        private object[] RZA()
        {
            t_RZA rza = new t_RZA();
            rza.I = RZA_I();
            rza.II = RZA_II();
            rza.III = RZA_III();
            rza.XIII = RZA_XIII();
            return new object[] { rza };
        }
        
        private t_DORZA RZA_I()
        {
            t_DORZA wyn = new t_DORZA();
            // The period is rok, a dash and the trimmed month padded to two digits, so "7" gives
            // rok + "-07".
            wyn.p1 = new t_IdentyfikatorDeklRap_8
            {
                p1 = this.numerIdFormularza,
                p2 = this.rok + "-" + this.miesiac.Trim().PadLeft(2, '0')
            };
            return wyn;
        }
        
        private t_DIPL RZA_II()
        {
            return DIPL();
        }
        
        private t_DDORZA[] RZA_III()
        {
            List<t_DDORZA> wyn = new List<t_DDORZA>();
            foreach (ZUS_RZA_Item rca in this.pozycjeFormularza)
            {
                t_DDORZA rinew = new t_DDORZA();
                rinew.A = new t_DDORZA_A();
                rinew.B = new t_DDORZA_B();
                rinew.A.p1 = rca.nazwisko;
                rinew.A.p2 = rca.imiePierwsze;
                rinew.A.p3 = rca.typIdentyfikatora;
                rinew.A.p4 = rca.identyfikator;
                rinew.B.p1 = FormularzZUS.KodTytuluUbezpieczenia(rca.kodTytuluUb_B_P1); 
                rinew.B.p2 = rca.podstawaWymiaru_B_P2;
                rinew.B.p3 = rca.kwotaSkladki_B_P3;
                // Base and contribution amounts are always marked specified, so zeros are still
                // written; entries keep the input order, with no sorting.
                rinew.B.p2Specified = true;
                rinew.B.p3Specified = true;
                wyn.Add(rinew);
            }
            return wyn.ToArray();
        }

        private t_OPLR RZA_XIII()
        {
            return OPLR();
        }
    }

    public class ZUS_RZA_Item : FormularzZUS_Osoba
    {
        /// <summary>
        /// Raw code text; KodTytuluUbezpieczenia converts it when section III is built.
        /// </summary>
        internal string kodTytuluUb_B_P1;
        internal decimal podstawaWymiaru_B_P2;
        internal decimal kwotaSkladki_B_P3;

        /// <summary>
        /// Copies every argument into the fields as it is; nothing is validated or trimmed here.
        /// </summary>
        public ZUS_RZA_Item(string parNazwisko, string parImiepierwsze, string parTypIdentyfikatora_AP3, 
                            string parIdentyfikator_AP4, string parKodTytuluUb_BP1, 
                            decimal parPodstawaWymiaru_BP2, decimal parKwotaSkladki_BP3)
        {
            this.typIdentyfikatora = parTypIdentyfikatora_AP3;
            this.identyfikator = parIdentyfikator_AP4;

            this.nazwisko = parNazwisko;
            this.imiePierwsze = parImiepierwsze;
            this.kodTytuluUb_B_P1 = parKodTytuluUb_BP1;
            this.podstawaWymiaru_B_P2 = parPodstawaWymiaru_BP2;
            this.kwotaSkladki_B_P3 = parKwotaSkladki_BP3;
        }
    }

    /// <summary>
    /// Person data shared by form items: raw identifiers and names in public fields, plus
    /// properties that build the identity blocks of KEDU documents.
    /// </summary>
    public class FormularzZUS_Osoba
    {
        public string pesel;
        public string nip;
        public string rodzajDokumentu;
        public string seria_nrDokumentu;

        public string typIdentyfikatora;
        public string identyfikator;
        public string nazwisko;
        public string imiePierwsze;
        /// <summary>
        /// A default DateTime counts as no birth date; see the year check in DAU and DOOPWSW_A.
        /// </summary>
        public DateTime dataUrodzenia;

        /// <summary>
        /// Any document kind other than "DO" (in any case), or none, maps to an empty code. It is
        /// only read when neither PESEL nor NIP is set.
        /// </summary>
        public string RodzajDokumentu
        {
            get
            {
                if (rodzajDokumentu != null && rodzajDokumentu.ToUpper() == "DO")
                    return "1";
                else
                    return "";
            }
            set
            {
                rodzajDokumentu = value;
            }
        }


        public t_DAU DAU
        {
            get
            {
                // Each read builds a new t_DAU from the current field values.
                t_DAU wyn = new t_DAU();
                wyn.p1 = DajStr(this.pesel);
                wyn.p2 = DajStr(this.nip);

                // A non-blank PESEL wins and clears the NIP and document data. Otherwise a
                // non-blank NIP clears the document data. Only when both are blank are the
                // document kind and series/number filled.
                if (wyn.p1 != null && wyn.p1 != "")
                {
                    wyn.p2 = null;
                    wyn.p3 = null;
                    wyn.p4 = null;
                }
                else
                {
                    if (wyn.p2 != null && wyn.p2 != "")
                    {
                        wyn.p3 = null;
                        wyn.p4 = null;
                    }
                    else
                    {
                        // Without a document kind of "DO", RodzajDokumentu returns "", which
                        // DajStr turns into null, so p3 is left out.
                        wyn.p3 = DajStr(this.RodzajDokumentu, 1);
                        wyn.p4 = DajStr(this.seria_nrDokumentu);
                    }
                }
                wyn.p5 = DajStr(this.nazwisko);
                wyn.p6 = DajStr(this.imiePierwsze);
                wyn.p7 = this.dataUrodzenia;
                // The birth date is written only for years after 1900, which leaves out an unset
                // DateTime.
                wyn.p7Specified = this.dataUrodzenia.Year > 1900;

                return wyn;
            }
        }
        public t_DOOPWSW_A DOOPWSW_A
        {
            get
            {
                // Same PESEL, NIP and document priority as in DAU, mapped onto fields p3 to p9 of
                // this block.
                t_DOOPWSW_A wyn = new t_DOOPWSW_A();
                wyn.p3 = DajStr(this.pesel);
                wyn.p4 = DajStr(this.nip);

                if (wyn.p3 != null && wyn.p3 != "")
                {
                    wyn.p4 = null;
                    wyn.p5 = null;
                    wyn.p6 = null;
                }
                else
                {
                    if (wyn.p4 != null && wyn.p4 != "")
                    {
                        wyn.p5 = null;
                        wyn.p6 = null;
                    }
                    else
                    {
                        wyn.p5 = DajStr(this.RodzajDokumentu, 1);
                        wyn.p6 = DajStr(this.seria_nrDokumentu);
                    }
                }
                wyn.p7 = DajStr(this.nazwisko);
                wyn.p8 = DajStr(this.imiePierwsze);
                wyn.p9 = this.dataUrodzenia;
                wyn.p9Specified = this.dataUrodzenia.Year > 1900;

                return wyn;
            }
        }
        
        /// <summary>
        /// Trims the value; null, empty or whitespace-only input gives null rather than an empty
        /// string.
        /// </summary>
        private string DajStr(string wartosc)
        {
            if (wartosc != null && wartosc.Trim() != "")
                return wartosc.Trim();
            else
                return null;

        }

        private string DajStr(string wartosc, int maxDlugosc)
        {
            // Removes hyphens, pads with spaces to maxDlugosc + 20 so Substring cannot run past
            // the end, keeps the first maxDlugosc characters and trims: with length 1, "1" stays
            // "1" and "AB-C" gives "A".
            if (wartosc != null && wartosc.Trim() != "")
                return wartosc.Replace("-", "").PadRight(maxDlugosc + 20).Substring(0, maxDlugosc).Trim();
            else
                return null;

        }
    }
}
