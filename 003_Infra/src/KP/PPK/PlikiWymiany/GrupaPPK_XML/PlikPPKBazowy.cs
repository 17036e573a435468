/*
 * Builds the PPK group XML export document and checks it against the PPK-PRACODAWCA-DO-PZIP
 * schema. TworzPlik fills the common header and employer block. It then passes the ppk object to
 * the subclass's TworzDaneSzczegolowe, which adds participant records, usually built through
 * StworzUczestnika. The shared daneWspolne object is created anew for the given PPK id on each
 * TworzPlik call, so the participant helpers work only during or after that call. Problems found
 * in company data are appended as text to the bledyIUwagi list passed in by the caller, which
 * subclasses also write to.
 */
using Infra.KP.PPK.PlikiWymiany.Wspolne;
using Infra.KP.XSDSchematy.PPK.GrupaPPKXML;
using Infra.Typy;
using Infra.Xml;
using Infra.XInfra;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Infra.KP.PPK.PlikiWymiany.GrupaPPK_XML
{
    public abstract class PlikPPKBazowy
    {
        protected string sciezkaFolderu;
        /// <summary>
        /// List owned by the caller; this class and its subclasses only append to it, so one list
        /// can collect messages from several files.
        /// </summary>
        protected List<string> bledyIUwagi;


        /// <summary>
        /// Set by PrzygotujOtoczenie at the start of TworzPlik and read by StworzUczestnika and
        /// DajPPKInfo; it is null before the first TworzPlik call.
        /// </summary>
        private Wspolne.Dane daneWspolne;

        public PlikPPKBazowy(string sciezkaFolderu, List<string> bledyIUwagi)
        {
            this.sciezkaFolderu = sciezkaFolderu;
            this.bledyIUwagi = bledyIUwagi;
        }

        /// <summary>
        /// A null document yields an empty array rather than null, so callers can check Length
        /// alone.
        /// </summary>
        public string[] WalidujZeSchematem(XmlDocument dokument)
        {

            if (dokument != null)
            {
                // The schema is read from embedded resources located through the assembly of the
                // XSD type.
                var validator = new XmlValidator(new ResourcesXmlResolver(typeof(XSD)), "PPK-PRACODAWCA-DO-PZIP.xsd");
                var wynik = validator.Validate(dokument);
                return wynik;
            }
            else
            {
                return new string[] { };
            }

        }

        /// <summary>
        /// Returns null instead of a document when the subclass adds no participants, so callers
        /// must treat null as nothing to write.
        /// </summary>
        public XmlDocument TworzPlik(string idPPK, DSPPK ds)
        {
            // Must run before TworzDaneSzczegolowe, because StworzUczestnika reads identifiers
            // through the object created here.
            PrzygotujOtoczenie(idPPK);

            ppk plikPPK = new ppk();

            plikPPK.wersja = "1.0";
            plikPPK.WERSJA = "GRUPA_PPK 2.00";
            // The generation time comes from the local clock and is formatted by Data2String.
            plikPPK.GENERACJA = Data2String(DateTime.Now);
            plikPPK.PRACODAWCA = Pracodawca(idPPK, bledyIUwagi);


            TworzDaneSzczegolowe(idPPK, plikPPK, ds);//Wypełnianie danych uczestnika i innych zależnie od rodzaju pliku eksportu

            if (plikPPK.DANE_UCZESTNIKA == null || plikPPK.DANE_UCZESTNIKA.Length == 0)
            {
                return null;//Ignoruj plik nie ma żadnych danych.
            }

            Infra.Xml.XmlCreator<ppk> creator = new XmlCreator<ppk>(false);
            var xmlDoc = creator.Create(plikPPK);

            return xmlDoc;
        }

        /// <summary>
        /// Assembles a participant from the person's PPK data plus the PPK id and account number
        /// returned by daneWspolne. Optional schema values are paired with Specified flags. When
        /// the document type is unknown, the symbol is null, the flag is false and D is only a
        /// placeholder. A missing birth date leaves DATA_URSpecified false, with DateTime.MinValue
        /// as filler. An unparseable citizenship falls back to PL.
        /// </summary>
        protected uczestnik StworzUczestnika(int nrEwid)
        {
            var dane = DajPPKInfo(nrEwid);
            var typDok = DajTypDokToz(dane);
            var plec = DajPlec(dane);
            string idPPK, pzifRachPPK;
            daneWspolne.DajIdEPPKiRachunek(nrEwid, out idPPK, out pzifRachPPK);

            uczestnik uczestnik = new uczestnik()
            {
                IMIE = dane.imie,
                IMIE_2 = WartoscNiepustaLubNull(dane.imie2),
                NAZWISKO = dane.nazwisko,
                ID_KADRY = dane.nrKadrowy,
                DOK_TOZ_SYM = typDok.HasValue ? dane.nrDokTozsamosci : null,
                DOK_TOZ_TYP = typDok ?? TypDokumentuTozsamosci.D,//Brak typu wymaga dowolnej wartości
                DOK_TOZ_TYPSpecified = typDok.HasValue,
                NR_PESEL = dane.pESEL,
                OBYW = DajKraj(dane.obywatelstwo) ?? kraj.PL,//wartość wymagana, nieznane obywatelstwo ustawiamy jako PL
                PLEC = plec ?? Plec.N,//Ustawiamy na N gdy nie wiadomo jaka płeć
                PLECSpecified = plec.HasValue,
                DATA_UR = dane.dataUrodzenia ?? DateTime.MinValue,
                DATA_URSpecified = dane.dataUrodzenia.HasValue,
                ID_PPK = idPPK,
                PZIF_RACH_PPK = pzifRachPPK
            };
            return uczestnik;
        }


        protected KPKOP_PPKInfo DajPPKInfo(int nrEwid)
        {
            return daneWspolne.DajPPKInfo(nrEwid);
        }

        /// <summary>
        /// Maps both long and one-letter codes: "DO" or "D" to D, "PASS" or "P" to P, "KSP" or "K"
        /// to K. Matching is case-sensitive, and any other value, including null, gives null.
        /// </summary>
        protected TypDokumentuTozsamosci? DajTypDokToz(KPKOP_PPKInfo info)
        {
            switch (info.typDokTozsamosciXkop)
            {
                case "DO":
                case "D":
                    return TypDokumentuTozsamosci.D;

                case "PASS":
                case "P":
                    return TypDokumentuTozsamosci.P;

                case "KSP":
                case "K":
                    return TypDokumentuTozsamosci.K;
            }
            return null;
        }

        /// <summary>
        /// Case-insensitive parse of the citizenship text into kraj; "pl" gives PL, while blank or
        /// unrecognised text returns null.
        /// </summary>
        protected kraj? DajKraj(string obywatelstwo)
        {
            kraj? krajInfo = null;
            if (!string.IsNullOrWhiteSpace(obywatelstwo))
            {
                kraj krajPoSparsowaniu;
                if (Enum.TryParse(obywatelstwo, true, out krajPoSparsowaniu))
                {
                    krajInfo = krajPoSparsowaniu;
                }
            }
            return krajInfo;
        }

        /// <summary>
        /// Only 'M' and 'K' map to their own values; every other character gives N.
        /// </summary>
        protected Plec? DajPlec(KPKOP_PPKInfo info)
        {
            switch (info.plec)
            {
                case 'M':
                    return Plec.M;

                case 'K':
                    return Plec.K;

                default://Ustawiamy na N gdy nie wiadomo jaka płeć
                    return Plec.N;

            }
        }

        /// <summary>
        /// Takes NIP and REGON from the active company features of the current period, and the
        /// contact and contract number from the PPK institution settings for idPPK.
        /// </summary>
        protected pracodawca Pracodawca(string idPPK, List<string> bledyIUwagi)
        {
            var parametry = Infra.XInfra.XFirmaCechy.DajObiektAktywny(Infra.XInfra.CntrlXOkresy.okresFirmy.okresO, "XFC");

            XFirmaCechyPPK ppkDane = XFirmaCechyPPK.DajObiekt(idPPK);

            string NIP, REGON;
            TypDokumentuTozsamosci? DOK_TOZ_TYP = null;
            string DOK_TOZ_SYM = null;
            if (!string.IsNullOrWhiteSpace(parametry.nIP))
            {
                // Separators are stripped, so "123-45 67" becomes "1234567".
                NIP = parametry.nIP.Replace("-", "").Replace(" ", "");
            }
            else
            {
                bledyIUwagi.Add("W danych firmy nie wypełnionio numeru NIP");
                NIP = null;
            }
            // A missing REGON is left null without a message, unlike NIP, contact and contract
            // number.
            if (!string.IsNullOrWhiteSpace(parametry.regon))
            {
                REGON = parametry.regon.Replace("-", "").Replace(" ", "");
            }
            else
            {
                REGON = null;
            }
            string KONTAKT;
            if (!string.IsNullOrWhiteSpace(ppkDane.firmaKontakt))
            {
                KONTAKT = ppkDane.firmaKontakt;
            }
            else
            {
                bledyIUwagi.Add("W danych instytucji PPK firmy nie wypełnionio kontaktu do osoby uprawnionej do danych");
                KONTAKT = null;
            }
            string NR_UMOWY_PPK;
            if (!string.IsNullOrWhiteSpace(ppkDane.nrUmowyPPK))
            {
                NR_UMOWY_PPK = ppkDane.nrUmowyPPK;
            }
            else
            {
                bledyIUwagi.Add("W danych instytucji PPK firmy nie wypełnionio numeru umowy PPK");
                NR_UMOWY_PPK = null;
            }

            pracodawca obiekt = new pracodawca()
            {
                NIP = NIP,
                REGON = REGON,
                DOK_TOZ_TYP = DOK_TOZ_TYP.GetValueOrDefault(),
                DOK_TOZ_TYPSpecified = DOK_TOZ_TYP.HasValue,
                DOK_TOZ_SYM = DOK_TOZ_SYM,
                NR_UMOWY_PPK = NR_UMOWY_PPK,
                KONTAKT = KONTAKT
            };
            return obiekt;
        }






        /// <summary>
        /// Formats as year-month-day hours:minutes:seconds on a 24-hour clock.
        /// </summary>
        protected string Data2String(DateTime data)
        {
            return data.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Pads the year to four digits and the month to two, so month 7 is written as 07 after the
        /// year and a dash.
        /// </summary>
        protected string RokMiesiac2String(RokMiesiac rokMc)
        {
            return rokMc.Rok.ToString("0000") + "-" + rokMc.Miesiac.ToString("00");
        }

        /// <summary>
        /// Empty or whitespace-only text becomes null; any other text is returned unchanged and
        /// untrimmed.
        /// </summary>
        protected string WartoscNiepustaLubNull(string tekst)
        {
            if (!string.IsNullOrWhiteSpace(tekst))
            {
                return tekst;
            }
            else
            {
                return null;
            }
        }

        private void PrzygotujOtoczenie(string idPPK)
        {
            this.daneWspolne = new Wspolne.Dane(idPPK);
        }

        private void WyladujOtoczenie()
        {
            this.daneWspolne = null;
        }

        /// <summary>
        /// Subclass hook that must set pliPPK.DANE_UCZESTNIKA; leaving it null or empty makes
        /// TworzPlik return null.
        /// </summary>
        protected abstract void TworzDaneSzczegolowe(string idPPK, ppk pliPPK, DSPPK ds);

        /// <returns>Zwraca nazwe pliku + rozszerzenie</returns>
        public abstract string DajNazwePliku();
    }
}
