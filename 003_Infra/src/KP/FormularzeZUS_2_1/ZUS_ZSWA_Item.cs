/*
 * Holds one person's ZSWA row: the two section A flags, one insurance title code, and up to four
 * blocks of work code, period and working time for section B. The constructor copies the arguments
 * into these fields and into inherited identification fields (pesel, nip, document type and
 * series, names, birth date). Each nullable period date is copied only when it has a value. A
 * missing date therefore leaves DateTime.MinValue, which ZUS_ZSWA treats as absent because it
 * writes only dates after 1900.
 */
using System;

namespace Infra.KP.FormularzeZUS_2_1
{
    public class ZUS_ZSWA_Item : FormularzZUS_Osoba
    {
        //Pozycje formularza ZSWA
        internal bool zgloszenie_A_P1_;
        /// <summary>
        /// This flag and zgloszenie_A_P1_ reach section A only when true; a false value drops the
        /// element instead of writing false.
        /// </summary>
        internal bool zgloszenieKorekty_A_P2_;
        ///B.1 Dotyczy pierwszego tytulu ubezieczenia
        internal string kodTytuluUb_;
        ///B.2 Dotyczy pierwszego tytulu ubezieczenia
        internal string kodPracy_B_P2_;
        ///B.6	Dotyczy drugiego tytulu ubezieczenia
        internal string kodPracy_B_P6_;
        ///B.10 Dotyczy trzeciego tytulu ubezieczenia
        internal string kodPracy_B_P10_;
        ///B.14 Dotyczy czwartego tytulu ubezieczenia
        internal string kodPracy_B_P14_;

        ///B.3 Dotyczy pierwszego tytulu ubezieczenia
        internal DateTime okresOd_B_P3_;
        ///B.7 Dotyczy drugiego tytulu ubezieczenia
        internal DateTime okresOd_B_P7_;
        ///B.11 Dotyczy trzeciego tytulu ubezpieczenia
        internal DateTime okresOd_B_P11_;
        ///B.15 Dotyczy czwartego tytulu ubezpieczenia
        internal DateTime okresOd_B_P15_;

        ///B.4 Dotyczy pierwszego tytulu ubezieczenia
        internal DateTime okresDo_B_P4_;
        ///B.8 Dotyczy drugiego tytulu ubezieczenia
        internal DateTime okresDo_B_P8_;
        ///B.12 Dotyczy trzeciego tytulu ubezieczenia
        internal DateTime okresDo_B_P12_;
        ///B.16 Dotyczy czwartego tytulu ubezpieczenia
        internal DateTime okresDo_B_P16_;

        ///B.5 Dotyczy pierwszego tytulu ubezieczenia
        internal string wymiarCzasuPracy_B_P5_;
        ///B.9 Dotyczy drugiego tytulu ubezieczenia
        internal string wymiarCzasuPracy_B_P9_;
        ///B.13 Dotyczy trzeciego tytulu ubezieczenia
        internal string wymiarCzasuPracy_B_P13_;
        ///B.17 Dotyczy czwartego tytulu ubezieczenia
        internal string wymiarCzasuPracy_B_P17_;

        /// <summary>
        /// Arguments follow form order. Unlike the RSA and RCA items, this one takes pesel, nip and
        /// identity-document data instead of an identifier type and value, and it leaves
        /// typIdentyfikatora and identyfikator unset.
        /// </summary>
        public ZUS_ZSWA_Item(
                            bool parZgloszenie,
                            bool parZgloszenieKorekty,
                            string parPesel,
                            string parNip,
                            string parRodzajDokumentu,
                            string parSeria_nrdokumentu,
                            string parNazwisko,
                            string parImiepierwsze,
                            DateTime parDataUrodzenia,
                            string parKodTytuluUb,
                            string parKodPracy_B_P2,
                            DateTime? parOkresOd_B_P3,
                            DateTime? parOkresDo_B_P4,
                            string parWymiarCzasuPracy_B_P5,
                            string parKodPracy_B_P6,
                            DateTime? parOkresOd_B_P7,
                            DateTime? okresDo_B_P8,
                            string parWymiarCzasuPracy_B_P9,
                            string parKodPracy_B_P10,
                            DateTime? parOkresOd_B_P11,
                            DateTime? parOkresDo_B_P12,
                            string parWymiarCzasuPracy_B_P13,
                            string parKodPracy_B_P14,
                            DateTime? parOkresOd_B_P15,
                            DateTime? parOkresDo_B_P16,
                            string parWymiarCzasuPracy_B_P17
            )
        {
            zgloszenie_A_P1_ = parZgloszenie;
            zgloszenieKorekty_A_P2_ = parZgloszenieKorekty;
            pesel = parPesel;
            nip = parNip;
            rodzajDokumentu = parRodzajDokumentu;
            seria_nrDokumentu = parSeria_nrdokumentu;
            nazwisko = parNazwisko;
            imiePierwsze = parImiepierwsze;
            // dataUrodzenia is not nullable, so the birth date is always stored exactly as given.
            dataUrodzenia = parDataUrodzenia;
            kodTytuluUb_ = parKodTytuluUb;
            kodPracy_B_P2_ = parKodPracy_B_P2;
            // With no value, okresOd_B_P3_ keeps DateTime.MinValue. A date given as, for example,
            // 1900-06-01 is stored but still dropped from the XML, because its year is not above
            // 1900.
            if (parOkresOd_B_P3.HasValue)
                okresOd_B_P3_ = parOkresOd_B_P3.Value;
            if (parOkresDo_B_P4.HasValue)
                okresDo_B_P4_ = parOkresDo_B_P4.Value;
            // Working-time and work-code strings are copied even when null; the period checks do
            // not gate them.
            wymiarCzasuPracy_B_P5_ = parWymiarCzasuPracy_B_P5;
            kodPracy_B_P6_ = parKodPracy_B_P6;
            if (parOkresOd_B_P7.HasValue)
                okresOd_B_P7_ = parOkresOd_B_P7.Value;
            // The parameter okresDo_B_P8 differs from the field okresDo_B_P8_ only by the trailing
            // underscore, so this line assigns the field.
            if (okresDo_B_P8.HasValue)
                okresDo_B_P8_ = okresDo_B_P8.Value;
            wymiarCzasuPracy_B_P9_ = parWymiarCzasuPracy_B_P9;
            kodPracy_B_P10_ = parKodPracy_B_P10;
            if (parOkresOd_B_P11.HasValue)
                okresOd_B_P11_ = parOkresOd_B_P11.Value;
            if (parOkresDo_B_P12.HasValue)
                okresDo_B_P12_ = parOkresDo_B_P12.Value;
            wymiarCzasuPracy_B_P13_ = parWymiarCzasuPracy_B_P13;
            kodPracy_B_P14_ = parKodPracy_B_P14;
            if (parOkresOd_B_P15.HasValue)
                okresOd_B_P15_ = parOkresOd_B_P15.Value;
            if (parOkresDo_B_P16.HasValue)
                okresDo_B_P16_ = parOkresDo_B_P16.Value;
            wymiarCzasuPracy_B_P17_ = parWymiarCzasuPracy_B_P17;
        }
    }
}
