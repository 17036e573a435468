/*
 * Holds one record of form data as plain fields, all filled in a single step by the constructor.
 * Arguments arrive by position: the first seven go into members inherited from FormularzZUS_Osoba,
 * and the rest go into the internal fields declared here. Optional dates arrive as nullable
 * DateTime and are copied only when present, so an absent date leaves DateTime.MinValue in its
 * field. Nothing is validated or transformed, and strings, including null, are stored exactly as
 * passed.
 */
using System;
using System.Xml.Serialization;

namespace Infra.KP.FormularzeZUS_2_1
{
    /// <summary>
    /// The fields are internal, so other code in the same assembly reads them directly. The class
    /// has no properties and no methods besides the constructor, and nothing in it changes a field
    /// after construction.
    /// </summary>
    public class ZUS_ZUA_Item : FormularzZUS_Osoba
    {
        internal String imieDrugie;
        internal String nazwiskoRodowe;
        internal String obywatelstwo;
        internal String plec;
        internal String kodTytuluUb;
        /// <summary>
        /// Stays at DateTime.MinValue when the constructor gets null for the matching argument. The
        /// same holds for every DateTime field declared in this class.
        /// </summary>
        internal DateTime dataPowstaniaObowUBSpol;
        /// <summary>
        /// These four flags are copied from non-nullable Boolean parameters, so they are always
        /// written and, unlike the dates, have no absent state.
        /// </summary>
        internal Boolean osobaPodlegaUbEm;
        internal Boolean osobaPodlegaUbRen;
        internal Boolean osobaPodlegaUbCh;
        internal Boolean osobaPodlegaUbWyp;
        internal DateTime dataPowstaniaObowUBZdrow;
        internal String kodNFZObow;
        /// <summary>
        /// Each flag is paired with the start date after it. The constructor sets the flag and the
        /// date independently, so a true flag can sit next to a MinValue date, and a real date can
        /// sit next to a false flag.
        /// </summary>
        internal Boolean wniosekObjecieDobrowUbE;
        internal DateTime dataRozpOkresuDobrowUbE;
        internal Boolean wniosekObjecieDobrowUbR;
        internal DateTime dataRozpOkresuDobrowUbR;
        internal Boolean wniosekObjecieDobrowUbC;
        internal DateTime dataRozpOkresuDobrowUbC;
        internal DateTime dataPowstaniaDobrUBZdrow;
        internal String kodNFZDobr;
        internal String kodWykonywanegoZawodu;
        internal String kodPracyWSzczegWarunkach;
        /// <summary>
        /// The start and end of this period are filled separately, and nothing enforces that one
        /// comes before the other.
        /// </summary>
        internal DateTime okresPracywWSzczegWarunkachOd;
        internal DateTime okresPracywWSzczegWarunkachDo;
        /// <summary>
        /// Three address groups follow, suffixed St, Zam and Kor. Each is filled from its own block
        /// of constructor parameters in the same field order.
        /// </summary>
        internal String kodPocztowySt;
        internal String miejscowoscSt;
        internal String gminaSt;
        internal String ulicaSt;
        internal String nrDomuSt;
        internal String nrLokaluSt;
        internal String nrTelefonuSt;
        internal String symbolPanstwa_KodSt;
        internal String kodPocztowyZam;
        internal String miejscowoscZam;
        internal String gminaZam;
        internal String ulicaZam;
        internal String nrDomuZam;
        internal String nrLokaluZam;
        internal String nrTelefonuZam;
        internal String symbolPanstwa_KodZam;
        /// <summary>
        /// The Kor group has no gmina field, so it has one member fewer than the St and Zam groups,
        /// and the constructor takes no gmina argument for it.
        /// </summary>
        internal String kodPocztowyKor;
        internal String miejscowoscKor;
        internal String ulicaKor;
        internal String nrDomuKor;
        internal String nrLokaluKor;
        internal String nrTelefonuKor;
        internal String symbolPanstwa_KodKor;
        internal String adresEmail;
        /// <summary>
        /// Many consecutive parameters share the type String. Swapping two of them, for example
        /// parUlicaStaly and parGminaStaly, still compiles and silently stores each value in the
        /// other's field, so callers must follow the declared order exactly.
        /// </summary>
        public ZUS_ZUA_Item(String parPesel, String parNip,   
            String parRodzajDokumentu, String parSeria_nrdokumentu, String parNazwisko, String parImiepierwsze,   
            DateTime parDataUrodzenia, String parImiedrugie, 
            String parNazwiskoRodowe, String parObywatelstwo, String parPlec, String parKodTytuluUb, 
            DateTime? parDataPowstaniaObowUBSpol, 
            Boolean parOsobaPodlegaUbE, Boolean parOsobaPodlegaUbR, Boolean parOsobaPodlegaUbCh, Boolean parOsobaPodlegaUbW, DateTime? parDataPowstaniaObowUBZdrow, String parKodNFZObow, 
            Boolean parWniosekObjecieDobrowUbE, DateTime? parDataRozpOkresuDobrowUbE, 
            Boolean parWniosekObjecieDobrowUbR, DateTime? parDataRozpOkresuDobrowUbR, 
            Boolean parWniosekObjecieDobrowUbC, DateTime? parDataRozpOkresuDobrowUbC, 
            DateTime? parDataPowstaniaDobrUBZdrow, String parKodNFZDobrow, 
            String parKodWykonywanegoZawodu, String parKodPracyWSzczegWarunkach, DateTime? parOkresPracywWSzczegWarunkachOd,
            DateTime? parOkresPracywWSzczegWarunkachDo, 
            String parKodPocztowyStaly, String parMiejscowoscStaly, String parGminaStaly, String parUlicaStaly, 
            String parNrDomuStaly, String parNrLokaluStaly, String parNrTelefonuStaly, String parSymbolPanstwa_KodStaly, 
            String parKodPocztowyZamieszkania, String parMiejscowoscZamieszkania, String parGminaZamieszkania, String parUlicaZamieszkania,
            String parNrDomuZamieszkania, String parNrLokaluZamieszkania, String parNrTelefonuZamieszkania, String parSymbolPanstwa_KodZamieszkania,
            String parKodPocztowyKorespondencja, String parMiejscowoscKorespondencja, String parUlicaKorespondencja, String parNrDomuKorespondencja, 
            String parNrLokaluKorespondencja, String parNrTelefonuKorespondencja, String parSymbolPanstwa_KodKorespondencja, String parAdresEmail ) 
        {
            // These seven assignments target inherited members. parDataUrodzenia is a non-nullable
            // DateTime, so it is always written, unlike the optional dates below.
            this.pesel = parPesel;
            this.nip = parNip;
            this.rodzajDokumentu = parRodzajDokumentu;
            this.seria_nrDokumentu = parSeria_nrdokumentu;
            this.nazwisko = parNazwisko;
            this.imiePierwsze = parImiepierwsze;                       
            this.dataUrodzenia = parDataUrodzenia; 
            
            this.imieDrugie = parImiedrugie;
            this.nazwiskoRodowe = parNazwiskoRodowe;
            this.obywatelstwo = parObywatelstwo;                       
            this.plec = parPlec;                       
            this.kodTytuluUb = parKodTytuluUb;                        
            // Worked case: passing null makes HasValue false, so the assignment is skipped and the
            // field keeps default(DateTime), which is DateTime.MinValue. Passing a value stores it
            // unchanged, including its Kind and time of day.
            if (parDataPowstaniaObowUBSpol.HasValue)
                this.dataPowstaniaObowUBSpol = parDataPowstaniaObowUBSpol.Value; 
               
            this.osobaPodlegaUbEm = parOsobaPodlegaUbE; 
            this.osobaPodlegaUbRen = parOsobaPodlegaUbR;  
            this.osobaPodlegaUbCh = parOsobaPodlegaUbCh; 
            this.osobaPodlegaUbWyp = parOsobaPodlegaUbW;
            if (parDataPowstaniaObowUBZdrow.HasValue) 
                this.dataPowstaniaObowUBZdrow = parDataPowstaniaObowUBZdrow.Value; 
               
            this.kodNFZObow = parKodNFZObow;
             
            // The flag is set first, then its optional start date; the same pattern repeats for
            // the R and C pairs.
            this.wniosekObjecieDobrowUbE = parWniosekObjecieDobrowUbE;
            if (parDataRozpOkresuDobrowUbE.HasValue)
                this.dataRozpOkresuDobrowUbE = parDataRozpOkresuDobrowUbE.Value;
               
            this.wniosekObjecieDobrowUbR = parWniosekObjecieDobrowUbR;   
            if (parDataRozpOkresuDobrowUbR.HasValue)
                this.dataRozpOkresuDobrowUbR =  parDataRozpOkresuDobrowUbR.Value; 
               
            this.wniosekObjecieDobrowUbC = parWniosekObjecieDobrowUbC; 
            if (parDataRozpOkresuDobrowUbC.HasValue) 
                this.dataRozpOkresuDobrowUbC = parDataRozpOkresuDobrowUbC.Value;
               
            // This date and kodNFZDobr below do not depend on the three flags above; nothing
            // requires any flag to be true.
            if (parDataPowstaniaDobrUBZdrow.HasValue) 
                this.dataPowstaniaDobrUBZdrow = parDataPowstaniaDobrUBZdrow.Value;
               
            this.kodNFZDobr = parKodNFZDobrow;
             
            this.kodWykonywanegoZawodu = parKodWykonywanegoZawodu;
                        
            this.kodPracyWSzczegWarunkach = parKodPracyWSzczegWarunkach;
    
            // Both bounds are optional and checked separately, so one may be set while the other
            // stays at DateTime.MinValue.
            if (parOkresPracywWSzczegWarunkachOd.HasValue)
                this.okresPracywWSzczegWarunkachOd = parOkresPracywWSzczegWarunkachOd.Value;     
               
            if (parOkresPracywWSzczegWarunkachDo.HasValue)
                this.okresPracywWSzczegWarunkachDo = parOkresPracywWSzczegWarunkachDo.Value; 

            // The address blocks are copied verbatim, nulls included, with no trimming and no
            // format or country check.
            this.kodPocztowySt = parKodPocztowyStaly;
            this.miejscowoscSt = parMiejscowoscStaly;
            this.gminaSt = parGminaStaly;
            this.ulicaSt = parUlicaStaly;
            this.nrDomuSt = parNrDomuStaly;
            this.nrLokaluSt = parNrLokaluStaly;
            this.nrTelefonuSt = parNrTelefonuStaly;
            this.symbolPanstwa_KodSt = parSymbolPanstwa_KodStaly;

            this.kodPocztowyZam = parKodPocztowyZamieszkania;
            this.miejscowoscZam = parMiejscowoscZamieszkania;
            this.gminaZam = parGminaZamieszkania;
            this.ulicaZam = parUlicaZamieszkania;
            this.nrDomuZam = parNrDomuZamieszkania;
            this.nrLokaluZam = parNrLokaluZamieszkania;
            this.nrTelefonuZam = parNrTelefonuZamieszkania;
            this.symbolPanstwa_KodZam = parSymbolPanstwa_KodZamieszkania;

            // There are seven assignments here instead of eight, matching the smaller Kor field
            // group.
            this.kodPocztowyKor = parKodPocztowyKorespondencja;
            this.miejscowoscKor = parMiejscowoscKorespondencja;
            this.ulicaKor = parUlicaKorespondencja;
            this.nrDomuKor = parNrDomuKorespondencja;
            this.nrLokaluKor = parNrLokaluKorespondencja;
            this.nrTelefonuKor = parNrTelefonuKorespondencja;
            this.symbolPanstwa_KodKor = parSymbolPanstwa_KodKorespondencja;

            // This is the last positional argument. It is stored as given, with no format check.
            this.adresEmail = parAdresEmail;  
        }
    }
}
