/*
 * Carries one person's RPA data as fields that ZUS_RPA reads when it builds a section III block.
 * The constructor only copies arguments, and the name and identifier go to the inherited person
 * fields.
 */
namespace Infra.KP.FormularzeZUS_2_10
{
    public class ZUS_RPA_Item : FormularzZUS_Osoba
    {
        internal string kodTytuluUb_A_P5;
        /// <summary>
        /// Years and amounts come in pairs. ZUS_RPA treats a year of 0 as no entry and then ignores
        /// the paired amount, so set the year whenever its amount should appear.
        /// </summary>
        internal int rokNal_B_P1;
        internal decimal kwota_B_P2;
        internal int rokNal_B_P3;
        internal decimal kwota_B_P4;
        internal int rokNal_B_P5;
        internal decimal kwota_B_P6;
        internal int rokNal_C_P1;
        internal decimal kwota_C_P2;
        internal int rokNal_C_P3;
        internal decimal kwota_C_P4;
        internal int rokNal_C_P5;
        internal decimal kwota_C_P6;
        /// <summary>
        /// D has no year; a value of 0 leaves the whole D block out of the form.
        /// </summary>
        internal decimal kwota_D_P1;
        internal int rokNal_E_P1;
        internal decimal kwota_E_P2;
        internal int rokNal_E_P3;
        internal decimal kwota_E_P4;
        internal int rokNal_E_P5;
        internal decimal kwota_E_P6;


        /// <summary>
        /// Positional order is surname, first name, identifier type, identifier, then the fields in
        /// declaration order. An int year passed where an amount is expected still compiles,
        /// because int converts to decimal implicitly.
        /// </summary>
        public ZUS_RPA_Item(string parNazwisko, string parImiepierwsze,
            string parTypIdentyfikatora_AP3, string parIdentyfikator_AP4,
            string kodTytuluUb_A_P5, int rokNal_B_P1, decimal kwota_B_P2,
            int rokNal_B_P3, decimal kwota_B_P4, int rokNal_B_P5, decimal kwota_B_P6,
            int rokNal_C_P1, decimal kwota_C_P2, int rokNal_C_P3, decimal kwota_C_P4,
            int rokNal_C_P5, decimal kwota_C_P6, decimal kwota_D_P1, int rokNal_E_P1,
            decimal kwota_E_P2, int rokNal_E_P3, decimal kwota_E_P4, int rokNal_E_P5,
            decimal kwota_E_P6
            )
        {
            typIdentyfikatora = parTypIdentyfikatora_AP3;
            identyfikator = parIdentyfikator_AP4;
            nazwisko = parNazwisko;
            imiePierwsze = parImiepierwsze;
            // Parameters share the field names, so this. is required; without it each line would
            // assign the parameter to itself.
            this.kodTytuluUb_A_P5 = kodTytuluUb_A_P5;
            this.rokNal_B_P1 = rokNal_B_P1;
            this.kwota_B_P2 = kwota_B_P2;
            this.rokNal_B_P3 = rokNal_B_P3;
            this.kwota_B_P4 = kwota_B_P4;
            this.rokNal_B_P5 = rokNal_B_P5;
            this.kwota_B_P6 = kwota_B_P6;
            this.rokNal_C_P1 = rokNal_C_P1;
            this.kwota_C_P2 = kwota_C_P2;
            this.rokNal_C_P3 = rokNal_C_P3;
            this.kwota_C_P4 = kwota_C_P4;
            this.rokNal_C_P5 = rokNal_C_P5;
            this.kwota_C_P6 = kwota_C_P6;
            this.kwota_D_P1 = kwota_D_P1;
            this.rokNal_E_P1 = rokNal_E_P1;
            this.kwota_E_P2 = kwota_E_P2;
            this.rokNal_E_P3 = rokNal_E_P3;
            this.kwota_E_P4 = kwota_E_P4;
            this.rokNal_E_P5 = rokNal_E_P5;
            this.kwota_E_P6 = kwota_E_P6;
        }

    }
}
