/*
 * Defines the iPKO variant of the contribution CSV: 14 columns without e-PPK identifier or account
 * fields, and the exporter base class that fills them. Contribution and correction records share
 * one property set and one column order, but they are separate types so that each has its own
 * class map. The base class works like the Pekao one: TworzPlik creates Wspolne.Dane for the PPK
 * id and then calls the subclass's TworzDaneSzczegolowe. That method relies on WypelnijUczestnika
 * for the identity columns. Here the permanent residence card is written as "C", and only identity
 * fields are filled.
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

namespace Infra.KP.PPK.PlikiWymiany.iPKOiPPK_CSV
{
    public class UczestnikzCSV
    {
        public string LP { get; set; }
        public string NR_PESEL { get; set; }
        /// <summary>
        /// Expects "C" for the permanent residence card, unlike the "K" written in the Pekao
        /// format.
        /// </summary>
        public string DOK_TOZSAMOSCI_RODZAJ { get; set; } //D dowód osobisty; P - paszport; C - karta stałego pobytu
        public string DOK_TOZSAMOSCI_SERIA_NUMER { get; set; }
        public string UCZESTNIK_IDENTYFIKATOR_INFORMATYCZNY { get; set; }
        public string NAZWISKO { get; set; }
        public string IMIE { get; set; }
    }


    public class SkladkaPPKzCSV : UczestnikzCSV
    {
        public decimal WARTOSC_PODST_PRACODAWCY { get; set; }
        public decimal WARTOSC_PODST_PRACOWNIKA { get; set; }
        public decimal WARTOSC_DODATK_PRACODAWCY { get; set; }
        public decimal WARTOSC_DODATK_PRACOWNIKA { get; set; }
        public int ZA_MIESIAC { get; set; }
        public int ZA_ROK { get; set; }
        public string UCZ_OBNIZ_SKL_POD { get; set; }
    }


    /// <summary>
    /// Same properties as SkladkaPPKzCSV; being a distinct type lets CsvHelper register a separate
    /// class map for it.
    /// </summary>
    public class SkladkaKorektaPPKzCSV : UczestnikzCSV
    {
        public decimal WARTOSC_PODST_PRACODAWCY { get; set; }
        public decimal WARTOSC_PODST_PRACOWNIKA { get; set; }
        public decimal WARTOSC_DODATK_PRACODAWCY { get; set; }
        public decimal WARTOSC_DODATK_PRACOWNIKA { get; set; }
        public int ZA_MIESIAC { get; set; }
        public int ZA_ROK { get; set; }
        public string UCZ_OBNIZ_SKL_POD { get; set; }
    }


    /// <summary>
    /// Columns 7 to 10 put the employer value before the employee value. For example, index 7 holds
    /// WARTOSC_PODST_PRACODAWCY here, while in the Pekao layout it holds WARTOSC_PODST_PRACOWNIKA.
    /// The reduction flag comes last, at index 13.
    /// </summary>
    public sealed class SkladkaKorektaPPKzCSVClassMap : ClassMap<SkladkaKorektaPPKzCSV>
    {
        public SkladkaKorektaPPKzCSVClassMap()
        {
            Map(m => m.LP).Index(0);
            Map(m => m.NR_PESEL).Index(1);
            Map(m => m.DOK_TOZSAMOSCI_RODZAJ).Index(2);
            Map(m => m.DOK_TOZSAMOSCI_SERIA_NUMER).Index(3);
            Map(m => m.UCZESTNIK_IDENTYFIKATOR_INFORMATYCZNY).Index(4);
            Map(m => m.NAZWISKO).Index(5);
            Map(m => m.IMIE).Index(6);
            Map(m => m.WARTOSC_PODST_PRACODAWCY).Index(7);
            Map(m => m.WARTOSC_PODST_PRACOWNIKA).Index(8);
            Map(m => m.WARTOSC_DODATK_PRACODAWCY).Index(9);
            Map(m => m.WARTOSC_DODATK_PRACOWNIKA).Index(10);
            Map(m => m.ZA_MIESIAC).Index(11);
            Map(m => m.ZA_ROK).Index(12);
            Map(m => m.UCZ_OBNIZ_SKL_POD).Index(13);
        }
    }

    /// <summary>
    /// Column for column the same as the correction map, so both iPKO files share one layout.
    /// </summary>
    public sealed class SkladkaPPKzCSVClassMap : ClassMap<SkladkaPPKzCSV>
    {
        public SkladkaPPKzCSVClassMap()
        {
            Map(m => m.LP).Index(0);
            Map(m => m.NR_PESEL).Index(1);
            Map(m => m.DOK_TOZSAMOSCI_RODZAJ).Index(2);
            Map(m => m.DOK_TOZSAMOSCI_SERIA_NUMER).Index(3);
            Map(m => m.UCZESTNIK_IDENTYFIKATOR_INFORMATYCZNY).Index(4);
            Map(m => m.NAZWISKO).Index(5);
            Map(m => m.IMIE).Index(6);
            Map(m => m.WARTOSC_PODST_PRACODAWCY).Index(7);
            Map(m => m.WARTOSC_PODST_PRACOWNIKA).Index(8);
            Map(m => m.WARTOSC_DODATK_PRACODAWCY).Index(9);
            Map(m => m.WARTOSC_DODATK_PRACOWNIKA).Index(10);
            Map(m => m.ZA_MIESIAC).Index(11);
            Map(m => m.ZA_ROK).Index(12);
            Map(m => m.UCZ_OBNIZ_SKL_POD).Index(13);
        }
    }

    //abstrakcyjne klasy bazowe
    public abstract class PlikPPKEksportBazowy
    {
        protected string sciezkaFolderu;
        protected List<string> bledyIUwagi;
        /// <summary>
        /// Set only by TworzPlik, so the helpers below depend on it having run.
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

        /// <summary>
        /// Creates fresh shared data for idPPK and only then asks the subclass to build its
        /// records.
        /// </summary>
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
        /// Maps "DO"/"D" to "D", "PASS"/"P" to "P" and "KSP"/"K" to "C"; any other code, including
        /// null, gives null.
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
                case "K": typ = "C"; break;  // karta stałego pobytu
                default: typ = null; break;
            }

            return typ;

        }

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

        /// <summary>
        /// Unlike the Pekao version, this fills only PESEL, document, identifier and name columns;
        /// it does not read e-PPK identifiers or accounts.
        /// </summary>
        protected void WypelnijUczestnika(int nrEwid, UczestnikzCSV uczestnik)
        {
            var InfoPPK = DajPPKInfo(nrEwid);

            //najpierw sprawdzamy typ dokumentu, gdyż od niego zależy czy wypełniane są dane o serii dok. toż.
            string typDoc = DajTypDokToz(InfoPPK);

            uczestnik.NR_PESEL = WartoscNiepustaLubNull(InfoPPK.pESEL);
            uczestnik.DOK_TOZSAMOSCI_RODZAJ = typDoc;

            // The document number is written only together with a recognised type, so an unknown
            // type leaves both columns empty.
            uczestnik.DOK_TOZSAMOSCI_SERIA_NUMER = typDoc != null ? InfoPPK.nrDokTozsamosci : null;

            uczestnik.UCZESTNIK_IDENTYFIKATOR_INFORMATYCZNY = nrEwid.ToString();
            uczestnik.NAZWISKO = InfoPPK.nazwisko;
            uczestnik.IMIE = InfoPPK.imie;
        }
    }
}
