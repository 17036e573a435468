/*
 * Holds one insured person's row for the RCA contribution report. It carries the identification
 * fields inherited from FormularzZUS_Osoba, plus the section B codes, bases and contribution
 * amounts and the section C benefit amounts. The constructor copies each argument into the
 * matching internal field, and form-building code in the same assembly then reads those fields
 * directly. Nothing is computed or checked here, so every amount, totals included, arrives exactly
 * as the caller passes it.
 */
using System.Xml.Serialization;

namespace Infra.KP.FormularzeZUS_2_1
{
    public class ZUS_RCA_Item : FormularzZUS_Osoba
    {
        /// <summary>
        /// Field suffixes name the form slot: _B_P1 is section B position 1 and _C_P4 is section C
        /// position 4. The constructor parameters carry the same numbers without the inner
        /// underscore, as in parKodTytuluUb_BP1.
        /// </summary>
        internal string kodTytuluUb_B_P1;
        /// <summary>Numer ewidencyjny osoby, po którym eksport szuka pozycji osoby (nie trafia do formularza).</summary>
        internal int nrEwid;
        internal string kodPrzekroczenia_B_P2;
        internal string wymiarCzasuPracy_B_P3;
        internal decimal podstawaWymiaruSklUbER_B_P4;
        internal decimal podstawaWymiaruSklUbCW_B_P5;
        internal decimal podstawaWymiaruSklUbZ_B_P6;
        internal decimal kwotaSkladkaUbEUb_B_P7;
        internal decimal kwotaSkladkaUbRUb_B_P8;
        internal decimal kwotaSkladkaUbC_B_P9;
        internal decimal kwotaSkladkaUbZ_B_P10;
        internal decimal kwotaSkladkaUbEPl_B_P11;
        internal decimal kwotaSkladkaUbRPl_B_P12;
        internal decimal kwotaSkladkaUbW_B_P13;
        internal decimal kwotaObnizeniaUbS_B_P14;
        /// <summary>
        /// B.15 is stored as passed and is not recomputed from B.7 to B.14, so keeping it
        /// consistent with them is up to the caller.
        /// </summary>
        internal decimal lacznaKwotaSkladek_B_P15;

        internal decimal kwotaWyplaconegoZasRodz_C_P1;
        internal decimal kwotaWyplaconegoZasWych_C_P2;
        internal decimal kwotaWyplaconegoZasPielegn_C_P3;
        /// <summary>
        /// C.4 is likewise taken as given rather than summed from C.1 to C.3.
        /// </summary>
        internal decimal lacznaKwotaWyplaconegoZas_C_P4;

        /// <summary>
        /// Arguments come in form order: surname and first name first, then the identifier type and
        /// value (A.3, A.4), then sections B and C. nrEwid is not among them, so it keeps its
        /// default 0 until code holding the object assigns it.
        /// </summary>
        public ZUS_RCA_Item(
                           string parNazwisko,
                           string parImiepierwsze,
                           string parTypIdentyfikatora_AP3,
                           string parIdentyfikator_AP4,
                           string parKodTytuluUb_BP1,
                           string parKodPrzekroczenia_BP2,
                           string parWymiarCzasuPracy_BP3,
                           decimal parPodstawaWymiaruSklUbER_BP4,
                           decimal parPodstawaWymiaruSklUbCW_BP5,
                           decimal parPodstawaWymiaruSklUbZ_BP6,
                           decimal parKwotaSkladkaUbEUb_BP7,
                           decimal parKwotaSkladkaUbRUb_BP8,
                           decimal parKwotaSkladkaUbC_BP9,
                           decimal parKwotaSkladkaUbZ_BP10,
                           decimal parKwotaSkladkaUbEPl_BP11,
                           decimal parKwotaSkladkaUbRPl_BP12,
                           decimal parKwotaSkladkaUbW_BP13,
                           decimal parKwotaObnizeniaUbS_BP14,
                           decimal parLacznaKwotaSkladek_BP15,
                           decimal parKwotaWyplaconegoZasRodz_CP1,
                           decimal parKwotaWyplaconegoZasWych_CP2,
                           decimal parKwotaWyplaconegoZasPielegn_CP3,
                           decimal parLacznaKwotaWyplaconegoZas_CP4
            )
        {
            typIdentyfikatora = parTypIdentyfikatora_AP3;
            identyfikator = parIdentyfikator_AP4;
            nazwisko = parNazwisko;
            imiePierwsze = parImiepierwsze;
            kodTytuluUb_B_P1 = parKodTytuluUb_BP1;
            kodPrzekroczenia_B_P2 = parKodPrzekroczenia_BP2;
            wymiarCzasuPracy_B_P3 = parWymiarCzasuPracy_BP3;
            podstawaWymiaruSklUbER_B_P4 = parPodstawaWymiaruSklUbER_BP4;
            podstawaWymiaruSklUbCW_B_P5 = parPodstawaWymiaruSklUbCW_BP5;
            podstawaWymiaruSklUbZ_B_P6 = parPodstawaWymiaruSklUbZ_BP6;
            kwotaSkladkaUbEUb_B_P7 = parKwotaSkladkaUbEUb_BP7;
            kwotaSkladkaUbRUb_B_P8 = parKwotaSkladkaUbRUb_BP8;
            kwotaSkladkaUbC_B_P9 = parKwotaSkladkaUbC_BP9;
            kwotaSkladkaUbZ_B_P10 = parKwotaSkladkaUbZ_BP10;
            kwotaSkladkaUbEPl_B_P11 = parKwotaSkladkaUbEPl_BP11;
            kwotaSkladkaUbRPl_B_P12 = parKwotaSkladkaUbRPl_BP12;
            kwotaSkladkaUbW_B_P13 = parKwotaSkladkaUbW_BP13;
            kwotaObnizeniaUbS_B_P14 = parKwotaObnizeniaUbS_BP14;
            lacznaKwotaSkladek_B_P15 = parLacznaKwotaSkladek_BP15;
            kwotaWyplaconegoZasRodz_C_P1 = parKwotaWyplaconegoZasRodz_CP1;
            kwotaWyplaconegoZasWych_C_P2 = parKwotaWyplaconegoZasWych_CP2;
            kwotaWyplaconegoZasPielegn_C_P3 = parKwotaWyplaconegoZasPielegn_CP3;
            lacznaKwotaWyplaconegoZas_C_P4 = parLacznaKwotaWyplaconegoZas_CP4;
        }
    }
}
