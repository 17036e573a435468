using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Infra.KP.ZUSKedu_2_10;

namespace Infra.KP.FormularzeZUS_2_10
{
    public class ZUS_ZZA : FormularzZUS
    {
        /// <summary>
        /// These four fields pass the current TworzFormularz arguments to the section builders.
        /// Each call overwrites them, so they must be set before ZZA runs.
        /// </summary>
        ZUS_ZZA_Item pozycjaFormularza;
        String numerIdFormularza;
        bool ZgloszenieDoUb;
        String ZgloszenieZmiany;
        public ZUS_ZZA(){}
        /// <summary>
        /// nrKolejny only feeds the file name, and parDataDokumentu goes to the inherited
        /// dataDokumentu.
        /// </summary>
        public XmlDocument TworzFormularz(ZUS_ZZA_Item parPozycjaFormularza, String parNumerIdFormularza, bool parZgloszenieDoUb, String parZgloszenieZmiany, int nrKolejny, DateTime parDataDokumentu)
        {
            pozycjaFormularza = parPozycjaFormularza;
            numerIdFormularza = parNumerIdFormularza;
            ZgloszenieDoUb = parZgloszenieDoUb;
            ZgloszenieZmiany = parZgloszenieZmiany;
            dataDokumentu = parDataDokumentu;
            // This must follow the field assignments above, because every section builder reads
            // them. Items holds exactly one element, the t_ZZA.
            Kedu.Items = ZZA();
            // ItemsElementName is the choice identifier that XmlSerializer pairs index by index
            // with Items. It therefore has one entry, which names the single item ZUSZZA.
            Kedu.ItemsElementName = new ItemsChoiceType1[1] { ItemsChoiceType1.ZUSZZA };
            XmlSerializer ser = new XmlSerializer(typeof(t_KEDU));
            XmlDocument xmldoc = new XmlDocument();
            // Serializes into memory and reads the result back into a DOM. Position is reset to 0
            // because after Serialize the stream sits at its end, and the reader would otherwise
            // find no content.
            using (MemoryStream writer = new MemoryStream()){ser.Serialize(writer, Kedu);writer.Position = 0;using (XmlReader reader = XmlReader.Create(writer)){xmldoc.Load(reader);reader.Close();}writer.Close();}
            // The returned document replaces the loaded one, so both the saved file and the return
            // value are the processed version.
            xmldoc = new WalidacjaXML().DajPoprawneStringi(xmldoc); 
            // katalogZapisu is joined without a separator, so it must end with one. The sequence
            // number in the batch keeps apart the files of two people with the same surname and
            // first name. A null name throws.
            xmldoc.Save(katalogZapisu + "ZUS_ZZA_" + pozycjaFormularza.nazwisko.Trim() + "_" + pozycjaFormularza.imiePierwsze.Trim() + "_" + nrKolejny + ".XML");           
            return xmldoc;           
        }

        /// <summary>
        /// Builds the form body in section order. Every section object is created, including VI or
        /// VII when it carries no data, and the array wraps the result for Kedu.Items.
        /// </summary>
        private Object[] ZZA()
        {
            t_ZZA zza = new t_ZZA() 
            {
                id_dokumentu = numerIdFormularza,
                I = ZZA_I(),
                II = ZZA_II(),
                III = ZZA_III(),
                IV = ZZA_IV(),
                V = ZZA_V(),
                VI = ZZA_VI(),
                VII = ZZA_VII(),
                VIII = ZZA_VIII(),
                IX = ZZA_IX(),
                X = ZZA_X(),
                XI = ZZA_XI()
            };
            return new object[]{zza};
        }

        private t_DOZZA ZZA_I()
        {
            // p1 takes the boolean argument of TworzFormularz, and p2 takes the change marker
            // string after DajStr.
            t_DOZZA DOZZA = new t_DOZZA(){ p1 = ZgloszenieDoUb, p2 = DajStr(ZgloszenieZmiany)};
            // XmlSerializer writes a value-type member only when its Specified flag is true, so p1
            // is emitted even when it is false.
            DOZZA.p1Specified = true;
            return DOZZA;
        }

        private t_DIPL ZZA_II()
        {
            // Sections II and XI use whatever DIPL and OPL1 build, not data from the item.
            return DIPL();
        }

        private ZUSKedu_2_10.t_DAU ZZA_III() 
        { 
            // Section III is the DAU object held on the item, used unchanged.
            return pozycjaFormularza.DAU; 
        }

        private t_DEOZ ZZA_IV()
        {
            ZUS_ZZA_Item tmp = pozycjaFormularza;
            // The sex code goes through Plec together with the first name, while the other three
            // values only pass through DajStr.
            return new t_DEOZ() { p1 = DajStr(tmp.imieDrugie), p2 = DajStr(tmp.nazwiskoRodowe), p3 = DajStr(tmp.obywatelstwo), p4 = Plec(DajStr(tmp.plec),tmp.imiePierwsze)};
        }

        private t_TYUBZ ZZA_V()
        {
            // p1 goes through KodTytuluUb, while the occupation code is copied without DajStr.
            return new t_TYUBZ() { p1 = KodTytuluUbezpieczenia(pozycjaFormularza.kodTytuluUb), p2 = pozycjaFormularza.kodWykonywanegoZawodu };
        }

        private t_DOOU ZZA_VI()
        {
            ZUS_ZZA_Item tmp = pozycjaFormularza;
            t_DOOU DOOU = new t_DOOU();
            // Sections VI and VII are mutually exclusive on the insurance title code. A code
            // starting with "24" leaves VI without p1 and fills VII, and any other code does the
            // reverse. For example, "2400xx" fills VII only and "0110xx" fills VI only. A null
            // code throws here.
            if (pozycjaFormularza.kodTytuluUb.StartsWith("24"))
            {
                DOOU.p1Specified = false;
                return DOOU;
            }
            DOOU.p1 = tmp.dataPowstaniaObowUBZdrow;
            DOOU.p2 = tmp.kodNFZObow;
            DOOU.p1Specified = true;
            return DOOU;
        }

        private t_DODU ZZA_VII()
        {
            ZUS_ZZA_Item tmp = pozycjaFormularza;
            t_DODU DODU = new t_DODU();
            // This is the mirror of the test in ZZA_VI, so exactly one of the two sections gets
            // its date and NFZ code.
            if(!pozycjaFormularza.kodTytuluUb.StartsWith("24"))
            {
                DODU.p1Specified = false;
                return DODU;
            }
            DODU.p1 = tmp.dataPowstaniaDobrUBZdrow;
            DODU.p2 = tmp.kodNFZDobr;
            DODU.p1Specified = true;
            return DODU;
        }

        private t_ADZMAP ZZA_VIII()
        {
            ZUS_ZZA_Item tmp = pozycjaFormularza;
            // Permanent address built from the St fields. The postal code and phone number are
            // passed with the length arguments 5 and 12.
            return new t_ADZMAP() 
            { 
                p1 = DajStr(tmp.kodPocztowySt, 5), 
                p2 = DajStr(tmp.miejscowoscSt), 
                p3 = DajStr(tmp.gminaSt), 
                p4 = DajStr(tmp.ulicaSt), 
                p5 = DajStr(tmp.nrDomuSt), 
                p6 = DajStr(tmp.nrLokaluSt), 
                p7 = DajStr(tmp.nrTelefonuSt,12), 
                p8 = DajStr(tmp.symbolPanstwa_KodSt) 
            };
        }        
        
        private t_ADKRAP ZZA_IX()
        {
            ZUS_ZZA_Item tmp = pozycjaFormularza;
            // Residence address built from the Zam fields, using the same positions as section
            // VIII.
            return new t_ADKRAP()
            {
                p1 = DajStr(tmp.kodPocztowyZam, 5),
                p2 = DajStr(tmp.miejscowoscZam),
                p3 = DajStr(tmp.gminaZam),
                p4 = DajStr(tmp.ulicaZam),
                p5 = DajStr(tmp.nrDomuZam),
                p6 = DajStr(tmp.nrLokaluZam),
                p7 = DajStr(tmp.nrTelefonuZam, 12),
                p8 = DajStr(tmp.symbolPanstwa_KodZam)
            };
        }
       
        private t_ADKB ZZA_X()
        {
            ZUS_ZZA_Item tmp = pozycjaFormularza;
            // The Kor address has no municipality field, so street, house and flat sit in p3 to p5
            // rather than p4 to p6 as in VIII and IX. p9 holds the e-mail address.
            return new t_ADKB()
            {
                p1 = DajStr(tmp.kodPocztowyKor, 5),
                p2 = DajStr(tmp.miejscowoscKor),
                p3 = DajStr(tmp.ulicaKor),
                p4 = DajStr(tmp.nrDomuKor),
                p5 = DajStr(tmp.nrLokaluKor),
                p7 = DajStr(tmp.nrTelefonuKor,12),
                p8 = DajStr(tmp.symbolPanstwa_KodKor),
                p9 = DajStr(tmp.adresEmail)
            };
        }

        private t_OPL1 ZZA_XI()
        {
            return OPL1();
        }
    }

    /// <summary>
    /// Holds one person's data for the form, on top of the identity fields inherited from
    /// FormularzZUS_Osoba. The fields are internal and are set only by the constructor.
    /// </summary>
    public class ZUS_ZZA_Item : FormularzZUS_Osoba
    {
        internal String imieDrugie;
        internal String nazwiskoRodowe;
        internal String obywatelstwo;
        internal String plec;
        internal String kodTytuluUb;
        internal String kodWykonywanegoZawodu;
        internal DateTime dataPowstaniaObowUBZdrow;
        internal String kodNFZObow;
        internal DateTime dataPowstaniaDobrUBZdrow;
        internal String kodNFZDobr;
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
        internal String kodPocztowyKor;
        internal String miejscowoscKor;
        internal String ulicaKor;
        internal String nrDomuKor;
        internal String nrLokaluKor;
        internal String nrTelefonuKor;
        internal String symbolPanstwa_KodKor;
        internal String adresEmail;

        public ZUS_ZZA_Item(String parPesel, String parNip, String parRodzajDokumentu, String parSeria_nrdokumentu, String parNazwisko, String parImiepierwsze, DateTime parDataUrodzenia, String parImiedrugie, String parNazwiskoRodowe, String parObywatelstwo, String parPlec, String parKodTytuluUb, String parKodWykonywanegoZawodu, DateTime? parDataPowstaniaObowUBZdrow, String parKodNFZObow, DateTime? parDataPowstaniaDobrUBZdrow, String parKodNFZDobrow, String parKodPocztowyStaly, String parMiejscowoscStaly, String parGminaStaly, String parUlicaStaly, String parNrDomuStaly, String parNrLokaluStaly, String parNrTelefonuStaly, String parSymbolPanstwa_KodStaly, String parKodPocztowyZamieszkania, String parMiejscowoscZamieszkania, String parGminaZamieszkania, String parUlicaZamieszkania, String parNrDomuZamieszkania, String parNrLokaluZamieszkania, String parNrTelefonuZamieszkania, String parSymbolPanstwa_KodZamieszkania, String parKodPocztowyKorespondencja, String parMiejscowoscKorespondencja, String parUlicaKorespondencja, String parNrDomuKorespondencja, String parNrLokaluKorespondencja, String parNrTelefonuKorespondencja, String parSymbolPanstwa_KodKorespondencja, String parAdresEmail)
        {
            pesel = parPesel;
            nip = parNip;
            rodzajDokumentu = parRodzajDokumentu;
            seria_nrDokumentu = parSeria_nrdokumentu;
            nazwisko = parNazwisko;
            imiePierwsze = parImiepierwsze;
            dataUrodzenia = parDataUrodzenia;
            imieDrugie = parImiedrugie;
            nazwiskoRodowe = parNazwiskoRodowe;
            obywatelstwo = parObywatelstwo;
            plec = parPlec;
            kodTytuluUb = parKodTytuluUb;
            kodWykonywanegoZawodu = parKodWykonywanegoZawodu;
            // A null date leaves the field at default(DateTime). Later, only the date matching the
            // title code is read, in ZZA_VI or ZZA_VII.
            if(parDataPowstaniaObowUBZdrow != null)
                dataPowstaniaObowUBZdrow = (DateTime)parDataPowstaniaObowUBZdrow;
            kodNFZObow = parKodNFZObow;
            if (parDataPowstaniaDobrUBZdrow != null)
                dataPowstaniaDobrUBZdrow = (DateTime)parDataPowstaniaDobrUBZdrow;
            kodNFZDobr = parKodNFZDobrow;



            // Hyphens are removed from all three postal codes, so "12-345" becomes "12345". A null
            // postal code throws NullReferenceException, while the other strings are stored as
            // given.
            kodPocztowySt = parKodPocztowyStaly.Replace("-", "");
            miejscowoscSt = parMiejscowoscStaly;
            gminaSt = parGminaStaly;
            ulicaSt = parUlicaStaly;
            nrDomuSt = parNrDomuStaly;
            nrLokaluSt = parNrLokaluStaly;
            nrTelefonuSt = parNrTelefonuStaly;
            symbolPanstwa_KodSt = parSymbolPanstwa_KodStaly;
            kodPocztowyZam = parKodPocztowyZamieszkania.Replace("-", "");
            miejscowoscZam = parMiejscowoscZamieszkania;
            gminaZam = parGminaZamieszkania;
            ulicaZam = parUlicaZamieszkania;
            nrDomuZam = parNrDomuZamieszkania;
            nrLokaluZam = parNrLokaluZamieszkania;
            nrTelefonuZam = parNrTelefonuZamieszkania;
            symbolPanstwa_KodZam = parSymbolPanstwa_KodZamieszkania;
            kodPocztowyKor = parKodPocztowyKorespondencja.Replace("-", "");
            miejscowoscKor = parMiejscowoscKorespondencja;
            ulicaKor = parUlicaKorespondencja;
            nrDomuKor = parNrDomuKorespondencja;
            nrLokaluKor = parNrLokaluKorespondencja;
            nrTelefonuKor = parNrTelefonuKorespondencja;
            symbolPanstwa_KodKor = parSymbolPanstwa_KodKorespondencja;
            adresEmail = parAdresEmail;
        }
    }
}
