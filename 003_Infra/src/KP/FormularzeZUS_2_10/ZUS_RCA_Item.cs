/*
 * Holds one person's row of contribution data as plain fields, with surname, first name,
 * identifier type and identifier kept in the inherited FormularzZUS_Osoba members. The only
 * behaviour is the constructor, which copies each argument into the field with the matching
 * suffix, such as _BP4 into _B_P4. Nothing here is trimmed, validated, rounded or summed, so the
 * values must be right when passed. nrEwid is outside the constructor and keeps its default 0
 * until it is assigned after construction.
 */
namespace Infra.KP.FormularzeZUS_2_10
{
    public class ZUS_RCA_Item : FormularzZUS_Osoba
    {
        /// <summary>
        /// The string fields are stored as given, including null. After the three strings at B_P1
        /// to B_P3, every later B, C and D field is a decimal.
        /// </summary>
        internal string kodTytuluUb_B_P1;
        /// <summary>Numer ewidencyjny osoby, po którym eksport szuka pozycji osoby (nie trafia do formularza).</summary>
        internal int nrEwid;
        internal string kodPrzekroczenia_B_P2;
        internal string wymiarCzasuPracy_B_P3;
        /// <summary>
        /// P4 to P6 are the three bases. Each later field keeps the P number of its constructor
        /// parameter; for example, parKwotaSkladkaUbEUb_BP7 lands in kwotaSkladkaUbEUb_B_P7.
        /// </summary>
        internal decimal podstawaWymiaruSklUbER_B_P4;
        internal decimal podstawaWymiaruSklUbC_B_P5;
        internal decimal podstawaWymiaruSklUbW_B_P6;
        /// <summary>
        /// P7 to P26 are twenty amounts in five runs of four. Each run uses E, R, C and W in that
        /// order with a shared middle part: Ub, Pl, Bp, PF, FK. The constructor parameters follow
        /// this order one for one, so keep both in step.
        /// </summary>
        internal decimal kwotaSkladkaUbEUb_B_P7;
        internal decimal kwotaSkladkaUbRUb_B_P8;
        internal decimal kwotaSkladkaUbCUb_B_P9;
        internal decimal kwotaSkladkaUbWUb_B_P10;
        internal decimal kwotaSkladkaUbEPl_B_P11;
        internal decimal kwotaSkladkaUbRPl_B_P12;
        internal decimal kwotaSkladkaUbCPl_B_P13;
        internal decimal kwotaSkladkaUbWPl_B_P14;
        internal decimal kwotaSkladkaUbEBp_B_P15;
        internal decimal kwotaSkladkaUbRBp_B_P16;
        internal decimal kwotaSkladkaUbCBp_B_P17;
        internal decimal kwotaSkladkaUbWBp_B_P18;
        internal decimal kwotaSkladkaUbEPF_B_P19;
        internal decimal kwotaSkladkaUbRPF_B_P20;
        internal decimal kwotaSkladkaUbCPF_B_P21;
        internal decimal kwotaSkladkaUbWPF_B_P22;
        internal decimal kwotaSkladkaUbEFK_B_P23;
        internal decimal kwotaSkladkaUbRFK_B_P24;
        internal decimal kwotaSkladkaUbCFK_B_P25;
        internal decimal kwotaSkladkaUbWFK_B_P26;
        internal decimal kwotaObnizeniaPodstWymPPE_B_P27;
        internal decimal kwotaObnizeniaPodstWymPPK_B_P28;
        /// <summary>
        /// The total is taken as passed. Nothing here adds up P7 to P26, so the caller must supply
        /// a total that agrees with them.
        /// </summary>
        internal decimal lacznaKwotaSkladek_B_P29;
        internal decimal podstawaWymiaruSklUbZ_C_P1;
        internal decimal kwotaNaleznejSkladki_Pl_C_P2;
        internal decimal kwotaNaleznejSkladki_Bp_C_P3;
        internal decimal kwotaNaleznejSkladki_Ub_C_P4;
        internal decimal kwotaNaleznejSkladki_FK_C_P5;
        /// <summary>
        /// D group: three paid amounts in P1 to P3 and their total in P4.
        /// </summary>
        internal decimal kwotaWyplaconegoZasRodz_D_P1;
        internal decimal kwotaWyplaconegoZasWych_D_P2;
        internal decimal kwotaWyplaconegoZasPielegn_D_P3;
        /// <summary>
        /// Like P29, this total is stored, not computed from D_P1 to D_P3.
        /// </summary>
        internal decimal lacznaKwotaWyplaconegoZas_D_P4;

        /// <summary>
        /// Takes 42 positional arguments, 35 of them decimal. Swapping two neighbouring amounts
        /// still compiles and silently moves a value into the wrong field. Surname and first name
        /// come first here, before identifier type and identifier, which is the reverse of the
        /// assignment order below.
        /// </summary>
        public ZUS_RCA_Item(string parNazwisko, string parImiepierwsze,
            string parTypIdentyfikatora_AP3, string parIdentyfikator_AP4,
            string parKodTytuluUb_BP1, string parKodPrzekroczenia_BP2,
            string parWymiarCzasuPracy_BP3, decimal parPodstawaWymiaruSklUbER_BP4,
            decimal parPodstawaWymiaruSklUbC_BP5, decimal parPodstawaWymiaruSklUbW_BP6,
            decimal parKwotaSkladkaUbEUb_BP7, decimal parKwotaSkladkaUbRUb_BP8,
            decimal parKwotaSkladkaUbCUb_BP9, decimal parKwotaSkladkaUbWUb_BP10,
            decimal parKwotaSkladkaUbEPl_BP11, decimal parKwotaSkladkaUbRPl_BP12,
            decimal parKwotaSkladkaUbCPl_BP13, decimal parKwotaSkladkaUbWPl_BP14,
            decimal parKwotaSkladkaUbEBp_BP15, decimal parKwotaSkladkaUbRBp_BP16,
            decimal parKwotaSkladkaUbCBp_BP17, decimal parKwotaSkladkaUbWBp_BP18,
            decimal parKwotaSkladkaUbEPF_BP19, decimal parKwotaSkladkaUbRPF_BP20,
            decimal parKwotaSkladkaUbCPF_BP21, decimal parKwotaSkladkaUbWPF_BP22,
            decimal parKwotaSkladkaUbEFK_BP23, decimal parKwotaSkladkaUbRFK_BP24,
            decimal parKwotaSkladkaUbCFK_BP25, decimal parKwotaSkladkaUbWFK_BP26,
            decimal parKwotaObnizeniaPodstWymPPE_BP27, decimal parKwotaObnizeniaPodstWymPPK_BP28,
            decimal parlacznaKwotaSkladek_B_P29, decimal parPodstawaWymiaruSklUbZ_CP1,
            decimal parKwotaNaleznejSkladkiPl_CP2, decimal parKwotaNaleznejSkladkiBp_CP3,
            decimal parKwotaNaleznejSkladkiUb_CP4, decimal parKwotaNaleznejSkladkiFK_CP5,
            decimal parKwotaWyplaconegoZasRodz_DP1, decimal parKwotaWyplaconegoZasWych_DP2,
            decimal parKwotaWyplaconegoZasPielegn_DP3, decimal parLacznaKwotaWyplaconegoZas_DP4
            )
        {
            // The four inherited person fields are set first. A null among them stays null rather
            // than becoming an empty string.
            typIdentyfikatora = parTypIdentyfikatora_AP3;
            identyfikator = parIdentyfikator_AP4;
            nazwisko = parNazwisko;
            imiePierwsze = parImiepierwsze;
            kodTytuluUb_B_P1 = parKodTytuluUb_BP1;
            kodPrzekroczenia_B_P2 = parKodPrzekroczenia_BP2;
            wymiarCzasuPracy_B_P3 = parWymiarCzasuPracy_BP3;
            podstawaWymiaruSklUbER_B_P4 = parPodstawaWymiaruSklUbER_BP4;
            podstawaWymiaruSklUbC_B_P5 = parPodstawaWymiaruSklUbC_BP5;
            podstawaWymiaruSklUbW_B_P6 = parPodstawaWymiaruSklUbW_BP6;
            kwotaSkladkaUbEUb_B_P7 = parKwotaSkladkaUbEUb_BP7;
            kwotaSkladkaUbRUb_B_P8 = parKwotaSkladkaUbRUb_BP8;
            kwotaSkladkaUbCUb_B_P9 = parKwotaSkladkaUbCUb_BP9;
            kwotaSkladkaUbWUb_B_P10 = parKwotaSkladkaUbWUb_BP10;
            kwotaSkladkaUbEPl_B_P11 = parKwotaSkladkaUbEPl_BP11;
            kwotaSkladkaUbRPl_B_P12 = parKwotaSkladkaUbRPl_BP12;
            kwotaSkladkaUbCPl_B_P13 = parKwotaSkladkaUbCPl_BP13;
            kwotaSkladkaUbWPl_B_P14 = parKwotaSkladkaUbWPl_BP14;
            kwotaSkladkaUbEBp_B_P15 = parKwotaSkladkaUbEBp_BP15;
            kwotaSkladkaUbRBp_B_P16 = parKwotaSkladkaUbRBp_BP16;
            kwotaSkladkaUbCBp_B_P17 = parKwotaSkladkaUbCBp_BP17;
            kwotaSkladkaUbWBp_B_P18 = parKwotaSkladkaUbWBp_BP18;
            kwotaSkladkaUbEPF_B_P19 = parKwotaSkladkaUbEPF_BP19;
            kwotaSkladkaUbRPF_B_P20 = parKwotaSkladkaUbRPF_BP20;
            kwotaSkladkaUbCPF_B_P21 = parKwotaSkladkaUbCPF_BP21;
            kwotaSkladkaUbWPF_B_P22 = parKwotaSkladkaUbWPF_BP22;
            kwotaSkladkaUbEFK_B_P23 = parKwotaSkladkaUbEFK_BP23;
            kwotaSkladkaUbRFK_B_P24 = parKwotaSkladkaUbRFK_BP24;
            kwotaSkladkaUbCFK_B_P25 = parKwotaSkladkaUbCFK_BP25;
            kwotaSkladkaUbWFK_B_P26 = parKwotaSkladkaUbWFK_BP26;
            kwotaObnizeniaPodstWymPPE_B_P27 = parKwotaObnizeniaPodstWymPPE_BP27;
            kwotaObnizeniaPodstWymPPK_B_P28 = parKwotaObnizeniaPodstWymPPK_BP28;
            lacznaKwotaSkladek_B_P29 = parlacznaKwotaSkladek_B_P29;
            podstawaWymiaruSklUbZ_C_P1 = parPodstawaWymiaruSklUbZ_CP1;
            kwotaNaleznejSkladki_Pl_C_P2 = parKwotaNaleznejSkladkiPl_CP2;
            kwotaNaleznejSkladki_Bp_C_P3 = parKwotaNaleznejSkladkiBp_CP3;
            kwotaNaleznejSkladki_Ub_C_P4 = parKwotaNaleznejSkladkiUb_CP4;
            kwotaNaleznejSkladki_FK_C_P5 = parKwotaNaleznejSkladkiFK_CP5;
            kwotaWyplaconegoZasRodz_D_P1 = parKwotaWyplaconegoZasRodz_DP1;
            kwotaWyplaconegoZasWych_D_P2 = parKwotaWyplaconegoZasWych_DP2;
            kwotaWyplaconegoZasPielegn_D_P3 = parKwotaWyplaconegoZasPielegn_DP3;
            lacznaKwotaWyplaconegoZas_D_P4 = parLacznaKwotaWyplaconegoZas_DP4;

        }

    }
}
