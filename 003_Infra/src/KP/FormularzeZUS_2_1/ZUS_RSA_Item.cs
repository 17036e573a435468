/*
 * One person's row for the RSA report. The constructor copies the identification values into
 * inherited fields and the section B values into its own fields, which ZUS_RSA.RSA_III reads.
 */
using System;

namespace Infra.KP.FormularzeZUS_2_1
{
    public class ZUS_RSA_Item : FormularzZUS_Osoba
    {
        internal string kodTytuluUb_B_P1;
        internal string kodSwiadczeniaPrzerwy_B_P2;
        /// <summary>
        /// These dates are non-nullable, and ZUS_RSA always marks B.3 and B.4 as present, so
        /// callers need to pass real dates.
        /// </summary>
        internal DateTime okresOd_B_P3;
        internal DateTime okresDo_B_P4;
        /// <summary>
        /// Kept as a string and written to B.5 unchanged.
        /// </summary>
        internal string liczbaDni_B_P5;
        /// <summary>
        /// This may be negative here; ZUS_RSA clamps it to 0 when writing B.6.
        /// </summary>
        internal decimal kwota_B_P6;

        public ZUS_RSA_Item(
                           string parNazwisko,
                           string parImiepierwsze,
                           string parTypIdentyfikatora_AP3,
                           string parIdentyfikator_AP4,
                           string parKodTytuluUb_BP1,
                           string parKodSwiadczeniaPrzerwy_BP2,
                           DateTime parOkresOd_BP3,
                           DateTime parOkresDo_BP4,
                           string parLiczbaDni_BP5,
                           decimal parKwota_BP6
            )
        {

            typIdentyfikatora = parTypIdentyfikatora_AP3;
            identyfikator = parIdentyfikator_AP4;
            nazwisko = parNazwisko;
            imiePierwsze = parImiepierwsze;
            kodTytuluUb_B_P1 = parKodTytuluUb_BP1;
            kodSwiadczeniaPrzerwy_B_P2 = parKodSwiadczeniaPrzerwy_BP2;
            okresOd_B_P3 = parOkresOd_BP3;
            okresDo_B_P4 = parOkresDo_BP4;
            liczbaDni_B_P5 = parLiczbaDni_BP5;
            kwota_B_P6 = parKwota_BP6;
        }
    }
}
