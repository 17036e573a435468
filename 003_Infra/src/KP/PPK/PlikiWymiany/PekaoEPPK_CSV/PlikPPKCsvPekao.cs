/*
 * Turns the PPK contribution and correction rows of a DSPPK data set into arrays of CSV record
 * objects, one exporter class for each kind of file. The caller calls TworzPlik on the base class,
 * which creates a Wspolne.Dane for the given PPK id. It then hands control to the subclass's
 * TworzDaneSzczegolowe. That method walks its table, numbers the records from 1 and fills the
 * participant columns through WypelnijUczestnika, which reads the same Wspolne.Dane. daneWspolne
 * is set only in TworzPlik, so the helpers depend on TworzPlik having run first. Each subclass
 * also supplies a timestamped file name and the CsvHelper class map the writer uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ppk = Infra.KP.PPK;

using System.Linq.Expressions;


using CsvHelper;
using CsvHelper.Configuration;
using Infra.Typy;

using System.Windows.Forms;
using Infra.Narzedzia;
using CsvHelper.TypeConversion;

namespace Infra.KP.PPK.PlikiWymiany.PekaoEPPK_CSV
{
    public class PlikPPKKorekty : PlikPPKEksportBazowy
    {

        public PlikPPKKorekty(string sciezkaFolderu, List<string> bledyIUwagi)
            : base(sciezkaFolderu, bledyIUwagi) { }

        public override string DajNazwePliku()
        {
            // The name is the prefix followed by the local time to the second (year, month, day,
            // underscore, hours, minutes, seconds), so two exports in the same second produce the
            // same name.
            return "KORSKLADKA_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
        }

        public override ClassMap DajCSVClassMap()
        {
            return new SkladkaKorektaPPKzCSVClassMap();
        }

        protected override object[] TworzDaneSzczegolowe(string idPPK, DSPPK ds)
        {

            List<SkladkaKorektaPPKzCSV> rekordyCSV = new List<SkladkaKorektaPPKzCSV>();
            // The row number restarts at 1 on every call and is written as text; it counts records
            // in table order, not participants.
            int lp = 1;
            foreach (DSPPK.PPKKorektyRow dsS in ds.PPKKorekty)
            {
                SkladkaKorektaPPKzCSV nowy = new SkladkaKorektaPPKzCSV();

                nowy.LP = lp.ToString();
                lp++;

                // Fills the identity columns from the Wspolne.Dane created in TworzPlik for this
                // PPK id.
                WypelnijUczestnika(dsS.NrEwid, nowy);

                nowy.WARTOSC_PODST_PRACOWNIKA = dsS.SkladkaPodUcz;
                nowy.WARTOSC_PODST_PRACODAWCY = dsS.SkladkaPodZak;
                nowy.WARTOSC_DODATK_PRACOWNIKA = dsS.SkladkaDodUcz;
                nowy.WARTOSC_DODATK_PRACODAWCY = dsS.SkladkaDodZak;
                // Only the exact string "1" yields "T"; null, "0", an empty string or any other
                // value yields "N".
                nowy.FLAGA_OBNIZENIE_SKL_PODST_PRACOWNIKA = dsS.PodstSkladkaObnizona == "1" ? "T" : "N";

                nowy.ZA_ROK = dsS.Rok;
                nowy.ZA_MIESIAC = dsS.mies;

                rekordyCSV.Add(nowy);
            }
            // The array is returned as object[] so the shared writer can handle every record type
            // through the base signature; an empty table gives an empty array, and the writer then
            // creates no file.
            object[] zwracanie = rekordyCSV.ToArray();
            return zwracanie;
        }
    }

    public class PlikPPKSkladki : PlikPPKEksportBazowy
    {
        public PlikPPKSkladki(string sciezkaFolderu, List<string> bledyIUwagi)
            : base(sciezkaFolderu, bledyIUwagi) { }

        public override ClassMap DajCSVClassMap()
        {
            return new SkladkaPPKzCSVClassMap();
        }

        public override string DajNazwePliku()
        {
            return "SKLADKA_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
        }

        protected override object[] TworzDaneSzczegolowe(string idPPK, DSPPK ds)
        {

            List<SkladkaPPKzCSV> rekordyCSV = new List<SkladkaPPKzCSV>();
            int lp = 1;
            // The same steps as the corrections exporter, but it reads the contribution table and
            // sets the reduction flag in UCZ_OBNIZ_SKL_POD.
            foreach (DSPPK.PPKSkladkiRow dsS in ds.PPKSkladki)
            {
                SkladkaPPKzCSV nowy = new SkladkaPPKzCSV();

                nowy.LP = lp.ToString();
                lp++;

                WypelnijUczestnika(dsS.NrEwid, nowy);

                nowy.WARTOSC_PODST_PRACOWNIKA = dsS.SkladkaPodUcz;
                nowy.WARTOSC_PODST_PRACODAWCY = dsS.SkladkaPodZak;
                nowy.WARTOSC_DODATK_PRACOWNIKA = dsS.SkladkaDodUcz;
                nowy.WARTOSC_DODATK_PRACODAWCY = dsS.SkladkaDodZak;
                nowy.UCZ_OBNIZ_SKL_POD = dsS.PodstSkladkaObnizona == "1" ? "T" : "N";

                nowy.ZA_ROK = dsS.Rok;
                nowy.ZA_MIESIAC = dsS.mies;

                rekordyCSV.Add(nowy);
            }
            object[] zwracanie = rekordyCSV.ToArray();
            return zwracanie;
        }
    }

    //abstrakcyjne klasy bazowe
    public abstract class PlikPPKEksportBazowy
    {
        protected string sciezkaFolderu;
        /// <summary>
        /// The caller passes in this list and shares it with other exporters; the subclasses shown
        /// here do not add to it.
        /// </summary>
        protected List<string> bledyIUwagi;
        /// <summary>
        /// Replaced on every TworzPlik call, so data loaded for one PPK id is not reused for
        /// another.
        /// </summary>
        Wspolne.Dane daneWspolne;

        #region metody abstrakcyjne

        protected abstract object[] TworzDaneSzczegolowe(string idPPK, DSPPK ds);
        public abstract string DajNazwePliku();
        public abstract ClassMap DajCSVClassMap();
        #endregion

        public PlikPPKEksportBazowy(string sciezkaFolderu, List<string> bledyIUwagi)
        {
            this.sciezkaFolderu = sciezkaFolderu;
            this.bledyIUwagi = bledyIUwagi;
        }

        public object[] TworzPlik(string idPPK, DSPPK ds)
        {
            daneWspolne = new Wspolne.Dane(idPPK);
            return TworzDaneSzczegolowe(idPPK, ds);
        }

        #region metody pomocnicze

        protected KPKOP_PPKInfo DajPPKInfo(int nrEwid)
        {
            return daneWspolne.DajPPKInfo(nrEwid);
        }

        /// <summary>
        /// Maps the stored document code to a one-letter column value. For example "PASS" or "P"
        /// gives "P". Any other code, including null (a switch on a null string falls to default),
        /// gives null.
        /// </summary>
        protected string DajTypDokToz(KPKOP_PPKInfo info)
        {

            string typ = info.typDokTozsamosciXkop;

            switch (typ)
            {
                case "DO":
                case "D": typ = "D"; break;  // dowód osobisty
                case "PASS":
                case "P": typ = "P"; break; // paszport
                case "KSP":
                case "K": typ = "K"; break;  // karta stałego pobytu
                default: typ = null; break;
            }

            return typ;

        }

        /// <summary>
        /// Empty or whitespace-only text becomes null, so the CSV field is left empty instead of
        /// holding spaces.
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
        #endregion

        protected void WypelnijUczestnika(int nrEwid, UczestnikzCSV uczestnik)
        {
            var InfoPPK = DajPPKInfo(nrEwid);

            //najpierw sprawdzamy typ dokumentu, gdyż od niego zależy czy wypełniane są dane o serii dok. toż.
            string typDoc = DajTypDokToz(InfoPPK);

            string idEPPK, rachunekPPK;

            // Reads the participant's e-PPK identifier and PPK account for this evidence number
            // from the shared data; WartoscNiepustaLubNull below blanks them when they are empty.
            daneWspolne.DajIdEPPKiRachunek(nrEwid, out idEPPK, out rachunekPPK);
            uczestnik.NR_PESEL = WartoscNiepustaLubNull(InfoPPK.pESEL);
            uczestnik.DOK_TOZSAMOSCI_RODZAJ = typDoc;

            // The series and number are written only when the document type was recognised. For a
            // stored code such as "X", both the type and the number columns stay empty even if a
            // number is stored.
            uczestnik.DOK_TOZSAMOSCI_SERIA_NUMER = typDoc != null ? InfoPPK.nrDokTozsamosci : null;

            // The evidence number goes out as text; the import in PlikWymiany parses this column
            // back with int.TryParse to find the person.
            uczestnik.UCZESTNIK_IDENTYFIKATOR_INFORMATYCZNY = nrEwid.ToString();
            uczestnik.NAZWISKO = InfoPPK.nazwisko;
            uczestnik.IMIE = InfoPPK.imie;

            uczestnik.ID_EPPK_UCZESTNIKA = WartoscNiepustaLubNull(idEPPK);
            uczestnik.PZIF_RACH_PPK = WartoscNiepustaLubNull(rachunekPPK);
        }
    }
}
