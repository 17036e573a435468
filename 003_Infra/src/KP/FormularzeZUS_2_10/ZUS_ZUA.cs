using Infra.KP.ZUSKedu_2_10;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Infra.KP.FormularzeZUS_2_10
{
    public class ZUS_ZUA : FormularzZUS
    {
        /// <summary>
        /// Set on each TworzFormularz call and read by the section builders; a second call replaces
        /// them.
        /// </summary>
        private ZUS_ZUA_Item pozycjaFormularza;
        private string numerIdFormularza;
        private bool ZgloszenieDoUb;
        private string ZgloszenieZmiany;

        public ZUS_ZUA()
        {
        }


        /// <summary>
        /// nrKolejny is used only in the file name.
        /// </summary>
        public XmlDocument TworzFormularz(ZUS_ZUA_Item parPozycjaFormularza,
                                    string parNumerIdFormularza, bool parZgloszenieDoUb,
                                    string parZgloszenieZmiany, int nrKolejny,
                                    DateTime parDataDokumentu)
        {

            pozycjaFormularza = parPozycjaFormularza;
            numerIdFormularza = parNumerIdFormularza;
            dataDokumentu = parDataDokumentu;
            ZgloszenieDoUb = parZgloszenieDoUb;
            ZgloszenieZmiany = parZgloszenieZmiany;


            Kedu.Items = ZUA();
            // One object in Items pairs with one ZUSZUA tag in ItemsElementName, so the two arrays
            // must stay aligned.
            Kedu.ItemsElementName = new[] { ItemsChoiceType1.ZUSZUA };

            var serializer = new XmlSerializer(typeof(t_KEDU));
            var dokument = new XmlDocument();

            using (var memStream = new MemoryStream())
            {
                serializer.Serialize(memStream, Kedu);

                // Rewind after writing so the reader starts at the first byte of the serialized
                // XML.
                memStream.Position = 0;
                using (var xtw = XmlReader.Create(memStream))
                {
                    dokument.Load(xtw);
                    xtw.Close();
                }
                memStream.Close();
            }

            WalidacjaXML walidator = new WalidacjaXML();
            // Only strings are normalized here; unlike the RPA form, this one skips the decimal
            // pass.
            dokument = walidator.DajPoprawneStringi(dokument);

            // The file name uses the trimmed surname and first name and the sequence number in the
            // batch; a null name throws before saving.
            dokument.Save(katalogZapisu + "ZUS_ZUA_" +
                    pozycjaFormularza.nazwisko.Trim() + "_" +
                    pozycjaFormularza.imiePierwsze.Trim() + "_" + nrKolejny + ".XML");
            return dokument;
        }


        private object[] ZUA()
        {
            t_ZUA ZUA = new t_ZUA();

            // The id is the passed value unchanged, with no year or month appended.
            ZUA.id_dokumentu = numerIdFormularza;

            ZUA.I = ZUA_I();
            ZUA.II = ZUA_II();
            ZUA.III = ZUA_III();
            ZUA.IV = ZUA_IV();
            ZUA.V = ZUA_V();
            ZUA.VI = ZUA_VI();
            ZUA.VII = ZUA_VII();
            ZUA.VIII = ZUA_VIII();
            ZUA.IX = ZUA_IX();
            ZUA.X = ZUA_X();
            ZUA.XI = ZUA_XI();
            ZUA.XII = ZUA_XII();
            ZUA.XIII = ZUA_XIII();
            ZUA.XIV = ZUA_XIV();

            return new object[] { ZUA };
        }


        private t_DOZUA ZUA_I()
        {
            t_DOZUA dozua = new t_DOZUA();
            dozua.p1 = ZgloszenieDoUb;
            dozua.p2 = DajStr(ZgloszenieZmiany);
            // p1Specified is always true, so a false ZgloszenieDoUb is still written out.
            dozua.p1Specified = true;

            return dozua;
        }


        private t_DIPL ZUA_II()
        {
            return DIPL();
        }


        private t_DAU ZUA_III()
        {
            // Section III is taken whole from the item's DAU member; nothing here fills or checks
            // it.
            return pozycjaFormularza.DAU;
        }


        private t_DEOZ ZUA_IV()
        {
            t_DEOZ deoz = new t_DEOZ();
            ZUS_ZUA_Item poz = pozycjaFormularza;

            deoz.p1 = DajStr(poz.imieDrugie);
            deoz.p2 = DajStr(poz.nazwiskoRodowe);
            deoz.p3 = DajStr(poz.obywatelstwo);
            deoz.p4 = DajStr(poz.plec);

            return deoz;
        }


        private t_TYUB ZUA_V()
        {
            t_TYUB tyub = new t_TYUB();
            tyub.p1 = KodTytuluUbezpieczenia(pozycjaFormularza.kodTytuluUb);

            return tyub;
        }


        private t_DOWP ZUA_VI()
        {
            t_DOWP downp = new t_DOWP();
            ZUS_ZUA_Item poz = pozycjaFormularza;

            downp.p1 = poz.dataPowstaniaObowUBSpol;
            downp.p2 = poz.osobaPodlegaUbEm;
            downp.p3 = poz.osobaPodlegaUbRen;
            downp.p4 = poz.osobaPodlegaUbCh;
            downp.p5 = poz.osobaPodlegaUbWyp;

            // A year of 1900 or earlier means no date; a default DateTime has year 1, so it is
            // omitted. Each osobaPodlega flag is written only when true, so a false flag is left
            // out rather than written as false.
            downp.p1Specified = downp.p1.Year > 1900;
            downp.p2Specified = downp.p2;
            downp.p3Specified = downp.p3;
            downp.p4Specified = downp.p4;
            downp.p5Specified = downp.p5;

            return downp;
        }


        private t_DOOU ZUA_VII()
        {
            t_DOOU dooou = new t_DOOU();
            ZUS_ZUA_Item poz = pozycjaFormularza;

            dooou.p1 = poz.dataPowstaniaObowUBZdrow;
            dooou.p2 = DajStr(poz.kodNFZObow);

            // Without a start date, kodNFZObow is cleared even if the item has one, so this
            // section never carries the code without its date.
            dooou.p1Specified = dooou.p1.Year > 1900;
            if (!dooou.p1Specified)
                dooou.p2 = null;

            return dooou;
        }


        private t_DOBU ZUA_VIII()
        {
            t_DOBU dobu = new t_DOBU();
            ZUS_ZUA_Item poz = pozycjaFormularza;

            dobu.p1 = poz.wniosekObjecieDobrowUbE;
            dobu.p2 = poz.dataRozpOkresuDobrowUbE;
            dobu.p3 = poz.wniosekObjecieDobrowUbR;
            dobu.p4 = poz.dataRozpOkresuDobrowUbR;
            dobu.p5 = poz.wniosekObjecieDobrowUbC;
            dobu.p6 = poz.dataRozpOkresuDobrowUbC;

            dobu.p1Specified = dobu.p1;
            // Each wniosek flag and its start date are gated separately, so a true flag with no
            // date is emitted without the date.
            dobu.p2Specified = dobu.p2.Year > 1900;
            dobu.p3Specified = dobu.p3;
            dobu.p4Specified = dobu.p4.Year > 1900;
            dobu.p5Specified = dobu.p5;
            dobu.p6Specified = dobu.p6.Year > 1900;

            return dobu;
        }


        private t_DODU ZUA_IX()
        {
            t_DODU dodu = new t_DODU();
            ZUS_ZUA_Item poz = pozycjaFormularza;

            dodu.p1 = poz.dataPowstaniaDobrUBZdrow;
            dodu.p2 = DajStr(poz.kodNFZDobr);

            dodu.p1Specified = dodu.p1.Year > 1900;
            // Same rule as section VII: with no date, kodNFZDobr is dropped.
            if (dodu.p1Specified == false)
                dodu.p2 = null;

            return dodu;
        }


        private t_IODZ ZUA_X()
        {
            t_IODZ iodz = new t_IODZ();
            ZUS_ZUA_Item poz = pozycjaFormularza;

            iodz.p1 = DajStr(poz.kodWykonywanegoZawodu);
            iodz.p2 = DajStr(poz.kodPracyWSzczegWarunkach);
            iodz.p3 = new t_OkresOdDo_16();
            iodz.p3.p1 = poz.okresPracywWSzczegWarunkachOd;
            iodz.p3.p2 = poz.okresPracywWSzczegWarunkachDo;

            // Each end of the period is checked on its own, so a period with only a start date
            // emits only p1.
            iodz.p3.p1Specified = iodz.p3.p1.Year > 1900;
            iodz.p3.p2Specified = iodz.p3.p2.Year > 1900;

            return iodz;
        }



        private t_ADZMAP ZUA_XI()
        {
            t_ADZMAP adzmap = new t_ADZMAP();
            ZUS_ZUA_Item poz = pozycjaFormularza;

            // Postal code and phone go through the two-argument DajStr with 5 and 12; the rest use
            // the one-argument form. Section XII repeats this pattern with the residence fields.
            adzmap.p1 = DajStr(poz.kodPocztowySt, 5);
            adzmap.p2 = DajStr(poz.miejscowoscSt);
            adzmap.p3 = DajStr(poz.gminaSt);
            adzmap.p4 = DajStr(poz.ulicaSt);
            adzmap.p5 = DajStr(poz.nrDomuSt);
            adzmap.p6 = DajStr(poz.nrLokaluSt);
            adzmap.p7 = DajStr(poz.nrTelefonuSt, 12);
            adzmap.p8 = DajStr(poz.symbolPanstwa_KodSt);

            return adzmap;
        }


        private t_ADKRAP ZUA_XII()
        {
            t_ADKRAP adkrap = new t_ADKRAP();
            ZUS_ZUA_Item poz = pozycjaFormularza;

            adkrap.p1 = DajStr(poz.kodPocztowyZam, 5);
            adkrap.p2 = DajStr(poz.miejscowoscZam);
            adkrap.p3 = DajStr(poz.gminaZam);
            adkrap.p4 = DajStr(poz.ulicaZam);
            adkrap.p5 = DajStr(poz.nrDomuZam);
            adkrap.p6 = DajStr(poz.nrLokaluZam);
            adkrap.p7 = DajStr(poz.nrTelefonuZam, 12);
            adkrap.p8 = DajStr(poz.symbolPanstwa_KodZam);

            return adkrap;
        }


        private t_ADKB ZUA_XIII()
        {
            t_ADKB adkb = new t_ADKB();
            ZUS_ZUA_Item poz = pozycjaFormularza;

            // This section has no gmina field. It sets p1 to p5 and p7 to p9, leaving p6 unset,
            // and p9 carries adresEmail.
            adkb.p1 = DajStr(poz.kodPocztowyKor, 5);
            adkb.p2 = DajStr(poz.miejscowoscKor);
            adkb.p3 = DajStr(poz.ulicaKor);
            adkb.p4 = DajStr(poz.nrDomuKor);
            adkb.p5 = DajStr(poz.nrLokaluKor);
            adkb.p7 = DajStr(poz.nrTelefonuKor, 12);
            adkb.p8 = DajStr(poz.symbolPanstwa_KodKor);
            adkb.p9 = DajStr(poz.adresEmail);

            return adkb;
        }


        private t_OPL1 ZUA_XIV()
        {
            return OPL1();
        }
    }
}
