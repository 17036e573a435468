namespace Infra.KP.FormularzeZUS_2_10 {
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Registration record that adds to the inherited identity fields (pesel, nip, document, names,
    /// birth date) the insurance titles, dates, health fund codes, special work conditions and
    /// three address sets: the St, Zam and Kor fields.
    /// </summary>
    public class ZUS_ZUA_Item : FormularzZUS_Osoba {
        
        internal string imieDrugie;
        
        internal string nazwiskoRodowe;
        
        internal string obywatelstwo;
        
        internal string plec;
        
        internal string kodTytuluUb;
        
        internal System.DateTime dataPowstaniaObowUBSpol;
        
        internal bool osobaPodlegaUbEm;
        
        internal bool osobaPodlegaUbRen;
        
        internal bool osobaPodlegaUbCh;
        
        internal bool osobaPodlegaUbWyp;
        
        internal System.DateTime dataPowstaniaObowUBZdrow;
        
        internal string kodNFZObow;
        
        internal bool wniosekObjecieDobrowUbE;
        
        internal System.DateTime dataRozpOkresuDobrowUbE;
        
        internal bool wniosekObjecieDobrowUbR;
        
        internal System.DateTime dataRozpOkresuDobrowUbR;
        
        internal bool wniosekObjecieDobrowUbC;
        
        internal System.DateTime dataRozpOkresuDobrowUbC;
        
        internal System.DateTime dataPowstaniaDobrUBZdrow;
        
        internal string kodNFZDobr;
        
        internal string kodWykonywanegoZawodu;
        
        internal string kodPracyWSzczegWarunkach;
        
        internal System.DateTime okresPracywWSzczegWarunkachOd;
        
        internal System.DateTime okresPracywWSzczegWarunkachDo;
        
        internal string kodPocztowySt;
        
        internal string miejscowoscSt;
        
        internal string gminaSt;
        
        internal string ulicaSt;
        
        internal string nrDomuSt;
        
        internal string nrLokaluSt;
        
        internal string nrTelefonuSt;
        
        internal string symbolPanstwa_KodSt;
        
        internal string kodPocztowyZam;
        
        internal string miejscowoscZam;
        
        internal string gminaZam;
        
        internal string ulicaZam;
        
        internal string nrDomuZam;
        
        internal string nrLokaluZam;
        
        internal string nrTelefonuZam;
        
        internal string symbolPanstwa_KodZam;
        
        internal string kodPocztowyKor;
        
        internal string miejscowoscKor;
        
        internal string ulicaKor;
        
        internal string nrDomuKor;
        
        internal string nrLokaluKor;
        
        internal string nrTelefonuKor;
        
        internal string symbolPanstwa_KodKor;
        
        internal string adresEmail;

        /// <summary>
        /// Copies every argument into the matching field, including fields declared in
        /// FormularzZUS_Osoba, without validating or trimming anything. Strings are stored as
        /// given, so null arguments leave null fields. Each nullable date is copied only when it
        /// has a value.
        /// </summary>
        public ZUS_ZUA_Item(string parPesel, string parNip, 
            string parRodzajDokumentu, string parSeria_nrdokumentu, 
            string parNazwisko, string parImiepierwsze, System.DateTime parDataUrodzenia, 
            string parImiedrugie, string parNazwiskoRodowe, string parObywatelstwo, string parPlec, 
            string parKodTytuluUb, System.DateTime? parDataPowstaniaObowUBSpol, bool parOsobaPodlegaUbE, bool parOsobaPodlegaUbR, bool parOsobaPodlegaUbCh, bool parOsobaPodlegaUbW,
            System.DateTime? parDataPowstaniaObowUBZdrow, string parKodNFZObow, bool parWniosekObjecieDobrowUbE,
            System.DateTime? parDataRozpOkresuDobrowUbE, bool parWniosekObjecieDobrowUbR, System.DateTime? parDataRozpOkresuDobrowUbR,
            bool parWniosekObjecieDobrowUbC, System.DateTime? parDataRozpOkresuDobrowUbC, System.DateTime? parDataPowstaniaDobrUBZdrow,
            string parKodNFZDobrow, string parKodWykonywanegoZawodu, string parKodPracyWSzczegWarunkach,
            DateTime? parOkresPracywWSzczegWarunkachOd, DateTime? parOkresPracywWSzczegWarunkachDo, 
            string parKodPocztowyStaly, string parMiejscowoscStaly, string parGminaStaly, 
            string parUlicaStaly, string parNrDomuStaly, string parNrLokaluStaly, string parNrTelefonuStaly, 
            string parSymbolPanstwa_KodStaly, string parKodPocztowyZamieszkania, string parMiejscowoscZamieszkania, string parGminaZamieszkania, 
            string parUlicaZamieszkania, string parNrDomuZamieszkania, string parNrLokaluZamieszkania, string parNrTelefonuZamieszkania, 
            string parSymbolPanstwa_KodZamieszkania, string parKodPocztowyKorespondencja, string parMiejscowoscKorespondencja, 
            string parUlicaKorespondencja, string parNrDomuKorespondencja, string parNrLokaluKorespondencja, string parNrTelefonuKorespondencja, 
            string parSymbolPanstwa_KodKorespondencja,
            string parAdresEmail) {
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
            // When the argument is null the field keeps default(DateTime), which is 0001-01-01
            // 00:00:00, so a missing date cannot be told apart from that value later; the other
            // nullable dates below follow the same rule.
            if (parDataPowstaniaObowUBSpol.HasValue)
                dataPowstaniaObowUBSpol = parDataPowstaniaObowUBSpol.Value;
            osobaPodlegaUbEm = parOsobaPodlegaUbE;
            osobaPodlegaUbRen = parOsobaPodlegaUbR;
            osobaPodlegaUbCh = parOsobaPodlegaUbCh;
            osobaPodlegaUbWyp = parOsobaPodlegaUbW;
            if (parDataPowstaniaObowUBZdrow.HasValue)
                dataPowstaniaObowUBZdrow = parDataPowstaniaObowUBZdrow.Value;
            kodNFZObow = parKodNFZObow;
            wniosekObjecieDobrowUbE = parWniosekObjecieDobrowUbE;
            if (parDataRozpOkresuDobrowUbE.HasValue)
                dataRozpOkresuDobrowUbE = parDataRozpOkresuDobrowUbE.Value;
            wniosekObjecieDobrowUbR = parWniosekObjecieDobrowUbR;
            if (parDataRozpOkresuDobrowUbR.HasValue)
                dataRozpOkresuDobrowUbR = parDataRozpOkresuDobrowUbR.Value;
            wniosekObjecieDobrowUbC = parWniosekObjecieDobrowUbC;
            if (parDataRozpOkresuDobrowUbC.HasValue)
                dataRozpOkresuDobrowUbC = parDataRozpOkresuDobrowUbC.Value;
            if (parDataPowstaniaDobrUBZdrow.HasValue)
                dataPowstaniaDobrUBZdrow = parDataPowstaniaDobrUBZdrow.Value;
            kodNFZDobr = parKodNFZDobrow;
            kodWykonywanegoZawodu = parKodWykonywanegoZawodu;
            kodPracyWSzczegWarunkach = parKodPracyWSzczegWarunkach;
            if (parOkresPracywWSzczegWarunkachOd.HasValue)
                okresPracywWSzczegWarunkachOd = parOkresPracywWSzczegWarunkachOd.Value;
            if (parOkresPracywWSzczegWarunkachDo.HasValue)
                okresPracywWSzczegWarunkachDo = parOkresPracywWSzczegWarunkachDo.Value;
            kodPocztowySt = parKodPocztowyStaly;
            miejscowoscSt = parMiejscowoscStaly;
            gminaSt = parGminaStaly;
            ulicaSt = parUlicaStaly;
            nrDomuSt = parNrDomuStaly;
            nrLokaluSt = parNrLokaluStaly;
            nrTelefonuSt = parNrTelefonuStaly;
            symbolPanstwa_KodSt = parSymbolPanstwa_KodStaly;
            kodPocztowyZam = parKodPocztowyZamieszkania;
            miejscowoscZam = parMiejscowoscZamieszkania;
            gminaZam = parGminaZamieszkania;
            ulicaZam = parUlicaZamieszkania;
            nrDomuZam = parNrDomuZamieszkania;
            nrLokaluZam = parNrLokaluZamieszkania;
            nrTelefonuZam = parNrTelefonuZamieszkania;
            symbolPanstwa_KodZam = parSymbolPanstwa_KodZamieszkania;
            kodPocztowyKor = parKodPocztowyKorespondencja;
            miejscowoscKor = parMiejscowoscKorespondencja;
            ulicaKor = parUlicaKorespondencja;
            nrDomuKor = parNrDomuKorespondencja;
            nrLokaluKor = parNrLokaluKorespondencja;
            nrTelefonuKor = parNrTelefonuKorespondencja;
            symbolPanstwa_KodKor = parSymbolPanstwa_KodKorespondencja;
            adresEmail = parAdresEmail;
        }
    }
    
    /// <summary>
    /// Klasa tworzy formularz ZWUA (wyrejestrowanie z ubezpieczen) i zwraca XmlDocument.
    /// </summary>
    public class ZUS_ZWUA : FormularzZUS {
        
        /// <summary>
        /// Deregistration record for the form currently being built, set by TworzFormularz and read
        /// by the section methods ZWUA_III, ZWUA_IV and ZWUA_V.
        /// </summary>
        private ZUS_ZWUA_Item pozycjaFormularza;
        
        /// <summary>
        /// These fields carry state from TworzFormularz into the private section builders, and each
        /// call to TworzFormularz overwrites all of them before ZWUA() runs.
        /// </summary>
        private string numerIdFormularza;
        
        private bool wyrejestrowanie;

        private bool korekta;
        
        /// <summary>
        /// Sequence number of the form in a batch; also used in the saved file name.
        /// </summary>
        private int nrKol;

        /// <summary>
        /// Only the value '1' makes ZWUA_V fill section V; any other character leaves that section
        /// empty.
        /// </summary>
        private char typUmowy;

        /// <summary>
        /// Needs no setup here; Kedu, dataDokumentu and katalogZapisu come from the FormularzZUS
        /// base and are used by TworzFormularz.
        /// </summary>
        public ZUS_ZWUA() {}

        /// <summary>
        /// Metoda zwracajaca XmlDocument na podstawie przekazanych zmiennych.
        /// </summary>
        public System.Xml.XmlDocument TworzFormularz(ZUS_ZWUA_Item parPozycjaFormularza, string parNumerIdFormularza,
            bool parWyrejestrowanie, bool parKorektaDanychWyrejestrowania, int nrKolejny, System.DateTime parDataDokumentu,
            char typUmowy) {
            this.typUmowy = typUmowy;
            this.pozycjaFormularza = parPozycjaFormularza;
            this.numerIdFormularza = parNumerIdFormularza;
            this.wyrejestrowanie = parWyrejestrowanie;
            this.korekta = parKorektaDanychWyrejestrowania;
            this.dataDokumentu = parDataDokumentu;
            this.nrKol = nrKolejny;
            // Items and ItemsElementName are paired by index for the XmlSerializer choice mapping,
            // so the single t_ZWUA entry is written under the ZUSZWUA element name; adding items
            // requires adding names in the same order.
            this.Kedu.Items = this.ZWUA();
            this.Kedu.ItemsElementName = new ZUSKedu_2_10.ItemsChoiceType1[] {
                    ZUSKedu_2_10.ItemsChoiceType1.ZUSZWUA};
            // A new serializer is built for the whole t_KEDU root type on every call.
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(ZUSKedu_2_10.t_KEDU));
                    System.Xml.XmlDocument xmlDokument = new System.Xml.XmlDocument();
                    using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
                        // serialize object
                        serializer.Serialize(ms, Kedu);
                        // The stream is rewound after writing so that the reader starts at the
                        // beginning of the serialized XML; without this Load would find no
                        // content.
                        ms.Position = 0;
                        // deserialize and create XmlDocument
                        using (System.Xml.XmlReader xreader = System.Xml.XmlReader.Create(ms)) {
                            xmlDokument.Load(xreader);
                            xreader.Close();
                        }
                        ms.Close();
                    }
            // The document that is saved and returned is the one produced by DajPoprawneStringi,
            // not the raw serialized one.
            xmlDokument = new WalidacjaXML().DajPoprawneStringi(xmlDokument);
            // The file name is built from the trimmed surname and first name and the sequence
            // number in the batch. A null nazwisko or imiePierwsze throws here, after the document
            // has already been built.
            xmlDokument.Save(katalogZapisu + "ZUS_ZWUA_" + pozycjaFormularza.nazwisko.Trim() + "_" + pozycjaFormularza.imiePierwsze.Trim() + "_" + nrKolejny + ".XML");
            return xmlDokument;
        }
        
        /// <summary>
        /// Metoda zwracajaca calosc zawartosci formularza ZWUA.
        /// </summary>
        private object[] ZWUA() {
            // Builds the single ZUSZWUA element from the six section methods, which depend on the
            // fields set by TworzFormularz.
            ZUSKedu_2_10.t_ZWUA tZwua = new ZUSKedu_2_10.t_ZWUA();
            tZwua.id_dokumentu = this.numerIdFormularza;
            tZwua.I = ZWUA_I();
            tZwua.II = ZWUA_II();
            tZwua.III = ZWUA_III();
            tZwua.IV = ZWUA_IV();
            tZwua.V = ZWUA_V();
            tZwua.VI = ZWUA_VI();
            tZwua.id_dokumentu = this.nrKol.ToString();

            // Returned as an array because Kedu.Items is an object array matched element by
            // element with ItemsElementName.
            return new object[] { tZwua };

        }

        /// <summary>
        /// Metoda zwracajaca wolumin I formularza ZWUA.
        /// </summary>
        private ZUSKedu_2_10.t_DOZWUA ZWUA_I() {
            ZUSKedu_2_10.t_DOZWUA tDozwua = new ZUSKedu_2_10.t_DOZWUA();
            tDozwua.p1 = wyrejestrowanie;
            tDozwua.p2 = korekta;
            // With the XmlSerializer Specified pattern, setting these to true makes p1 and p2
            // appear in the XML even when their value is false.
            tDozwua.p1Specified = true;
            tDozwua.p2Specified = true;
            return tDozwua;
        }

        /// <summary>
        /// Metoda zwracajaca wolumin II formularza ZWUA.
        /// </summary>
        private ZUSKedu_2_10.t_DIPL ZWUA_II() {
            // Section II is produced by the base class method DIPL rather than from
            // pozycjaFormularza.
            return DIPL(); 
        }

        /// <summary>
        /// Metoda zwracajaca wolumin III formularza ZWUA.
        /// </summary>
        private ZUSKedu_2_10.t_DAU ZWUA_III() {
            // Section III is taken as it stands from the DAU member of the item.
            return pozycjaFormularza.DAU;
        }

        /// <summary>
        /// Metoda zwracajaca wolumin IV formularza ZWUA.
        /// </summary>
        private ZUSKedu_2_10.t_WUBD ZWUA_IV() {
            // Section IV combines the item's title code, passed through
            // FormularzZUS.KodTytuluUbezpieczenia, with the deregistration date and the reason
            // code passed through DajStr.
            ZUSKedu_2_10.t_WUBD tWubd = new ZUSKedu_2_10.t_WUBD();
            ZUS_ZWUA_Item tmpItem = pozycjaFormularza;
            tWubd.p1 = FormularzZUS.KodTytuluUbezpieczenia(tmpItem.kodTytuluUb);
            // If the item was built without a deregistration date this writes default(DateTime).
            tWubd.p2 = tmpItem.dataWyrejestrowania;
            tWubd.p3 = DajStr(tmpItem.kodPrzyczynyWyrejestrowania);
            return tWubd;
        }

        /// <summary>
        /// Metoda zwracajaca wolumin V formularza ZWUA.
        /// </summary>
        private ZUSKedu_2_10.t_WRSP ZWUA_V() {
            // Section V is filled only for typUmowy '1'; for any other value an empty t_WRSP is
            // returned with p1Specified false, so its date is left out of the XML.
            ZUSKedu_2_10.t_WRSP tWrsp = new ZUSKedu_2_10.t_WRSP();
            if(typUmowy != '1') {
                tWrsp.p1Specified = false;
                return tWrsp;
            }
            ZUS_ZWUA_Item tmpItem = pozycjaFormularza;
            // A missing expiry date in the item gives default(DateTime) here, and p1Specified is
            // still set to true, so that value is written.
            tWrsp.p1 = tmpItem.dataWygasnieciaUmowy;
            tWrsp.p1Specified = true;
            // Each text field goes through DajStr with its own numeric argument: 3, 3, 72 and 1.
            tWrsp.p2 = DajStr(tmpItem.kodWygasniecia, 3);
            tWrsp.p3 = DajStr(tmpItem.kodPodstPrawnejWygasniecia, 3);
            tWrsp.p4 = DajStr(tmpItem.podstPrawna, 72);
            tWrsp.p5 = DajStr(tmpItem.stronaInicjujaca, 1);
            return tWrsp;
        }

        /// <summary>
        /// Metoda zwracajaca wolumin VI formularza ZWUA.
        /// </summary>
        private ZUSKedu_2_10.t_OPL1 ZWUA_VI() {
            // Section VI is produced by the base class method OPL1.
            return OPL1();
        }

    }
    
    /// <summary>
    /// Deregistration record used by ZUS_ZWUA, holding the title code and deregistration data and,
    /// for section V, the contract expiry data.
    /// </summary>
    public class ZUS_ZWUA_Item : FormularzZUS_Osoba {

        internal string kodTytuluUb;

        internal DateTime dataWyrejestrowania;

        internal string kodPrzyczynyWyrejestrowania;

        internal DateTime dataWygasnieciaUmowy;

        /// <summary>
        /// The empty string initializers are replaced by the constructor arguments, so a null
        /// argument leaves these fields null.
        /// </summary>
        internal string kodWygasniecia = "";

        internal string kodPodstPrawnejWygasniecia = "";

        internal string podstPrawna = "";

        internal string stronaInicjujaca = "";

        /// <summary>
        /// Copies the arguments into inherited and own fields without validation; the two nullable
        /// dates are copied only when they have a value and otherwise stay at default(DateTime).
        /// </summary>
        public ZUS_ZWUA_Item(string parPesel, string parNip, string parRodzajDokumentu, string parSeria_nrdokumentu, 
            string parNazwisko, string parImiepierwsze, DateTime parDataUrodzenia, 
            string parKodTytuluUb, DateTime? parDataWyrejestrowania, string parKodPrzyczynyWyrejestrowania,
            DateTime? parDataWygasniecia, string parKodWygasniecia, string parKodPodstawyPrawnejWygasniecia, string parPodstawaPrawna, string parStronaInicjujaca) {
            this.pesel = parPesel;
            this.nip = parNip;
            this.rodzajDokumentu = parRodzajDokumentu;
            this.seria_nrDokumentu = parSeria_nrdokumentu;
            this.nazwisko = parNazwisko;
            this.imiePierwsze = parImiepierwsze;
            this.dataUrodzenia = parDataUrodzenia;
            kodTytuluUb = parKodTytuluUb;
            if (parDataWyrejestrowania.HasValue) {
                dataWyrejestrowania = parDataWyrejestrowania.Value;
            }
            kodPrzyczynyWyrejestrowania = parKodPrzyczynyWyrejestrowania;
            if (parDataWygasniecia.HasValue) {
                dataWygasnieciaUmowy = parDataWygasniecia.Value;
            }
            kodWygasniecia = parKodWygasniecia;
            kodPodstPrawnejWygasniecia = parKodPodstawyPrawnejWygasniecia;
            podstPrawna = parPodstawaPrawna;
            stronaInicjujaca = parStronaInicjujaca;
        }
    }
}
