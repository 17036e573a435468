/*
 * Reads one row of a PPK contribution correction CSV file. A CsvHelper class map binds sixteen
 * columns, by position rather than by header name, to the properties of SkladkaKorektaPPKzCSV.
 * CsvHelper converts the amount columns to decimal and the month and year columns to int while it
 * reads each record.
 */
using CsvHelper.Configuration;
using System;
using Infra.XInfra.Wspolne;

namespace Infra.KP.PPK.PlikiWymiany.PekaoEPPK_CSV
{
    public sealed class SkladkaKorektaPPKzCSVClassMap : ClassMap<SkladkaKorektaPPKzCSV>
    {
        public SkladkaKorektaPPKzCSVClassMap()
        {
            // Indexes are column positions in each record. Identity fields take 0–6, the four
            // amounts 7–10, the reduction flag 11, the period 12–13, and the account and
            // participant id 14–15.
            Map(m => m.LP).Index(0);
            Map(m => m.NR_PESEL).Index(1);
            Map(m => m.DOK_TOZSAMOSCI_RODZAJ).Index(2);
            Map(m => m.DOK_TOZSAMOSCI_SERIA_NUMER).Index(3);
            Map(m => m.UCZESTNIK_IDENTYFIKATOR_INFORMATYCZNY).Index(4);
            Map(m => m.NAZWISKO).Index(5);
            Map(m => m.IMIE).Index(6);
            Map(m => m.WARTOSC_PODST_PRACOWNIKA).Index(7);
            Map(m => m.WARTOSC_DODATK_PRACOWNIKA).Index(8);
            Map(m => m.WARTOSC_PODST_PRACODAWCY).Index(9);
            Map(m => m.WARTOSC_DODATK_PRACODAWCY).Index(10);
            Map(m => m.FLAGA_OBNIZENIE_SKL_PODST_PRACOWNIKA).Index(11);
            Map(m => m.ZA_MIESIAC).Index(12);
            Map(m => m.ZA_ROK).Index(13);
            Map(m => m.PZIF_RACH_PPK).Index(14);
            Map(m => m.ID_EPPK_UCZESTNIKA).Index(15);
        }
    }        

    /// <summary>
    /// LP through IMIE, PZIF_RACH_PPK and ID_EPPK_UCZESTNIKA are mapped above but not declared
    /// here, so they come from UczestnikzCSV.
    /// </summary>
    public class SkladkaKorektaPPKzCSV : UczestnikzCSV
    {
        public decimal WARTOSC_PODST_PRACOWNIKA { get; set; } = 0;
        public decimal WARTOSC_DODATK_PRACOWNIKA { get; set; } = 0;
        public decimal WARTOSC_PODST_PRACODAWCY { get; set; } = 0;
        public decimal WARTOSC_DODATK_PRACODAWCY { get; set; } = 0;
        /// <summary>
        /// Stays a string: the map applies no conversion to this column.
        /// </summary>
        public string FLAGA_OBNIZENIE_SKL_PODST_PRACOWNIKA { get; set; }

        /// <summary>
        /// dotyczy pracownika, od 1 do 12
        /// </summary>
        public int ZA_MIESIAC { get; set; }
        /// <summary>
        /// rok, dotyczy pracownika, 2021
        /// </summary>
        public int ZA_ROK { get; set; }
    }
}
