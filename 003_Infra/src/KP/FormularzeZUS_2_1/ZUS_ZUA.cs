using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace Infra.KP.FormularzeZUS_2_1
{
    public class ZUS_ZUA : FormularzZUS
    {
        ZUS_ZUA_Item pozycjaFormularza;
        bool ZgloszenieDoUb;
        string ZgloszenieZmiany;

        public ZUS_ZUA() { }

        /// <summary>
        /// Eksport formularza ZUA
        /// </summary>
        /// <param name="parPozycjaFormularza">Pozycja formularza</param>
        /// <param name="nrKolejny">Nr kolejnego dokumentu w zbiorze</param>
        /// <param name="parDataDokumentu">Data dokumentu</param>
        /// <returns>Zwraca strukturę XmlDocument zawartości pliku wyjściowego</returns>
        public XmlDocument TworzFormularz(ZUS_ZUA_Item parPozycjaFormularza, bool parZgloszenieDoUb, string parZgloszenieZmiany, int nrKolejny, DateTime parDataDokumentu)
        {
            pozycjaFormularza = parPozycjaFormularza;
            dataDokumentu = parDataDokumentu;
            ZgloszenieDoUb = parZgloszenieDoUb;
            ZgloszenieZmiany = parZgloszenieZmiany;
            Kedu.Items = ZUA();
            // The file is named by surname, first name and the sequence number in the batch.
            // A null name throws here.
            string nazwaPliku = "ZUS_ZUA_" + pozycjaFormularza.nazwisko.Trim() + "_" + pozycjaFormularza.imiePierwsze.Trim() + "_" + nrKolejny + ".XML";

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ZUSKedu_2_1.t_KEDU));
            XmlDocument xmlDoc = new XmlDocument();
            using (System.IO.MemoryStream mstream = new System.IO.MemoryStream())
            {
                xmlSerializer.Serialize(mstream, Kedu);

                // Rewinds the stream so the reader starts at the serialized document.
                mstream.Position = 0;
                using (XmlReader xr = XmlReader.Create(mstream))
                {
                    xmlDoc.Load(xr);
                    xr.Close();
                }
                mstream.Close();
            }
            xmlDoc = new WalidacjaXML().DajPoprawneStringi(xmlDoc);
            // A repeated export with the same surname, first name and nrKolejny writes to the same
            // path and replaces the earlier file.
            xmlDoc.Save(katalogZapisu + nazwaPliku);

            return xmlDoc;
        }

        private object[] ZUA()
        {
            ZUSKedu_2_1.t_ZUA zua = new ZUSKedu_2_1.t_ZUA();

            zua.I = ZUA_I();
            zua.II = ZUA_II();
            zua.III = ZUA_III();
            zua.IV = ZUA_IV();
            zua.V = ZUA_V();
            zua.VI = ZUA_VI();
            zua.VII = ZUA_VII();
            zua.VIII = ZUA_VIII();
            zua.IX = ZUA_IX();
            zua.X = ZUA_X();
            zua.XI = ZUA_XI();
            zua.XII = ZUA_XII();
            zua.XIII = ZUA_XIII();
            zua.XIV = ZUA_XIV();

            return new object[] { zua };
        }

        private ZUSKedu_2_1.t_DOZUA ZUA_I()
        {
            ZUSKedu_2_1.t_DOZUA R1 = new ZUSKedu_2_1.t_DOZUA();

            R1.p1 = this.ZgloszenieDoUb;
            R1.p2 = DajStr(this.ZgloszenieZmiany);
            // Unlike every other boolean flag in this form, p1 is always marked present, so a
            // false ZgloszenieDoUb is still written.
            R1.p1Specified = true;

            return R1;
        }
        private ZUSKedu_2_1.t_DIPL ZUA_II()
        {
            return DIPL();
        }

        private ZUSKedu_2_1.t_DAU ZUA_III()
        {
            // Section III is the item's own DAU object, passed through unchanged.
            return this.pozycjaFormularza.DAU;
        }

        private ZUSKedu_2_1.t_DEOZ ZUA_IV()
        {
            ZUS_ZUA_Item pp = this.pozycjaFormularza;
            ZUSKedu_2_1.t_DEOZ R4 = new ZUSKedu_2_1.t_DEOZ();
            R4.p1 = DajStr(pp.imieDrugie);
            R4.p2 = DajStr(pp.nazwiskoRodowe);
            R4.p3 = DajStr(pp.obywatelstwo);
            R4.p4 = DajStr(pp.plec);
            return R4;
        }

        private ZUSKedu_2_1.t_TYUB ZUA_V()
        {
            return new ZUSKedu_2_1.t_TYUB() { p1 = KodTytuluUbezpieczenia(this.pozycjaFormularza.kodTytuluUb) };
        }

        private ZUSKedu_2_1.t_DOWP ZUA_VI()
        {
            ZUS_ZUA_Item pp = this.pozycjaFormularza;
            ZUSKedu_2_1.t_DOWP R1 = new ZUSKedu_2_1.t_DOWP();

            R1.p1 = pp.dataPowstaniaObowUBSpol;
            R1.p2 = pp.osobaPodlegaUbEm;
            R1.p3 = pp.osobaPodlegaUbRen;
            R1.p4 = pp.osobaPodlegaUbCh;
            R1.p5 = pp.osobaPodlegaUbWyp;
            // The date appears only when its year is after 1900, and each insurance flag appears
            // only when true.
            R1.p1Specified = R1.p1.Year > 1900;
            R1.p2Specified = R1.p2;
            R1.p3Specified = R1.p3;
            R1.p4Specified = R1.p4;
            R1.p5Specified = R1.p5;
            return R1;
        }

        private ZUSKedu_2_1.t_DOOU ZUA_VII()
        {
            ZUS_ZUA_Item pp = this.pozycjaFormularza;
            ZUSKedu_2_1.t_DOOU R1 = new ZUSKedu_2_1.t_DOOU();
            R1.p1 = pp.dataPowstaniaObowUBZdrow;
            R1.p2 = DajStr(pp.kodNFZObow);
            R1.p1Specified = R1.p1.Year > 1900;
            // Without a date the NFZ code is cleared too, so the section carries neither value;
            // section IX below does the same.
            if (!R1.p1Specified) R1.p2 = null;
            return R1;
        }

        private ZUSKedu_2_1.t_DOBU ZUA_VIII()
        {
            ZUS_ZUA_Item pp = this.pozycjaFormularza;
            ZUSKedu_2_1.t_DOBU R1 = new ZUSKedu_2_1.t_DOBU();
            R1.p1 = pp.wniosekObjecieDobrowUbE;
            R1.p2 = pp.dataRozpOkresuDobrowUbE;
            R1.p3 = pp.wniosekObjecieDobrowUbR;
            R1.p4 = pp.dataRozpOkresuDobrowUbR;
            R1.p5 = pp.wniosekObjecieDobrowUbC;
            R1.p6 = pp.dataRozpOkresuDobrowUbC;

            // These are three request and start-date pairs. Each flag is written only when true
            // and each date only when after 1900, independently of each other, so a request can be
            // written without its date.
            R1.p1Specified = R1.p1;
            R1.p2Specified = R1.p2.Year > 1900;
            R1.p3Specified = R1.p3;
            R1.p4Specified = R1.p4.Year > 1900;
            R1.p5Specified = R1.p5;
            R1.p6Specified = R1.p6.Year > 1900;

            return R1;
        }
        private ZUSKedu_2_1.t_DODU ZUA_IX()
        {
            ZUS_ZUA_Item pp = this.pozycjaFormularza;
            ZUSKedu_2_1.t_DODU R1 = new ZUSKedu_2_1.t_DODU();
            R1.p1 = pp.dataPowstaniaDobrUBZdrow;
            R1.p2 = DajStr(pp.kodNFZDobr);
            R1.p1Specified = R1.p1.Year > 1900;
            if (!R1.p1Specified) R1.p2 = null;
            return R1;
        }
        private ZUSKedu_2_1.t_IODZ ZUA_X()
        {
            ZUS_ZUA_Item pp = this.pozycjaFormularza;
            ZUSKedu_2_1.t_IODZ R1 = new ZUSKedu_2_1.t_IODZ();
            R1.p1 = DajStr(pp.kodWykonywanegoZawodu);
            R1.p2 = DajStr(pp.kodPracyWSzczegWarunkach);
            // The special-conditions period is a nested from/to pair whose two ends are marked
            // present independently, each only when after 1900.
            R1.p3 = new ZUSKedu_2_1.t_OkresOdDo_16();
            R1.p3.p1 = pp.okresPracywWSzczegWarunkachOd;
            R1.p3.p2 = pp.okresPracywWSzczegWarunkachDo;
            R1.p3.p1Specified = R1.p3.p1.Year > 1900;
            R1.p3.p2Specified = R1.p3.p2.Year > 1900;
            return R1;
        }
        private ZUSKedu_2_1.t_ADZMAP ZUA_XI()
        {
            ZUS_ZUA_Item pp = this.pozycjaFormularza;
            ZUSKedu_2_1.t_ADZMAP R2 = new ZUSKedu_2_1.t_ADZMAP();

            // Section XI is one of three address blocks and is filled from the St fields; XII uses
            // the Zam fields and XIII the Kor fields. In each block the postal code and phone go
            // through DajStr with 5 and 12 as the second argument.
            R2.p1 = DajStr(pp.kodPocztowySt, 5);
            R2.p2 = DajStr(pp.miejscowoscSt);
            R2.p3 = DajStr(pp.gminaSt);
            R2.p4 = DajStr(pp.ulicaSt);
            R2.p5 = DajStr(pp.nrDomuSt);
            R2.p6 = DajStr(pp.nrLokaluSt);
            R2.p7 = DajStr(pp.nrTelefonuSt, 12);
            R2.p8 = DajStr(pp.symbolPanstwa_KodSt);
            return R2;
        }
        private ZUSKedu_2_1.t_ADKRAP ZUA_XII()
        {
            ZUS_ZUA_Item pp = this.pozycjaFormularza;
            ZUSKedu_2_1.t_ADKRAP R2 = new ZUSKedu_2_1.t_ADKRAP();

            R2.p1 = DajStr(pp.kodPocztowyZam, 5);
            R2.p2 = DajStr(pp.miejscowoscZam);
            R2.p3 = DajStr(pp.gminaZam);
            R2.p4 = DajStr(pp.ulicaZam);
            R2.p5 = DajStr(pp.nrDomuZam);
            R2.p6 = DajStr(pp.nrLokaluZam);
            R2.p7 = DajStr(pp.nrTelefonuZam, 12);
            R2.p8 = DajStr(pp.symbolPanstwa_KodZam);
            return R2;
        }
        private ZUSKedu_2_1.t_ADKB ZUA_XIII()
        {
            ZUS_ZUA_Item pp = this.pozycjaFormularza;
            ZUSKedu_2_1.t_ADKB R2 = new ZUSKedu_2_1.t_ADKB();

            // This block has no municipality: street, house and flat sit at p3 to p5, p6 is left
            // unset, and phone, country and e-mail take p7 to p9.
            R2.p1 = DajStr(pp.kodPocztowyKor, 5);
            R2.p2 = DajStr(pp.miejscowoscKor);
            R2.p3 = DajStr(pp.ulicaKor);
            R2.p4 = DajStr(pp.nrDomuKor);
            R2.p5 = DajStr(pp.nrLokaluKor);
            R2.p7 = DajStr(pp.nrTelefonuKor, 12);
            R2.p8 = DajStr(pp.symbolPanstwa_KodKor);
            R2.p9 = DajStr(pp.adresEmail);
            return R2;
        }

        private ZUSKedu_2_1.t_OPL1 ZUA_XIV()
        {
            return OPL1();
        }
    }
}
