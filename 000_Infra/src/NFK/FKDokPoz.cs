// Klasa dziedzinowa tabeli FKDokPoz (pozycja dokumentu); brakowała w częściach. Pola z przypisań
// wywołujących (GenerSQL ImportMagic), zapis i odczyt z FKTabela.
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.NFK
{
    /// <summary>Pozycja dokumentu (tabela FKDokPoz); klucz: okresO, rok, mies, dowodNr, dokLp, dokLpPoz.</summary>
    public class FKDokPoz : FKTabela
    {
        /// <summary>
        /// Six key columns: the first five repeat the FKDokNag key, and dokLpPoz tells apart the
        /// positions of one document.
        /// </summary>
        private static readonly string[] klucz = { "okresO", "rok", "mies", "dowodNr", "dokLp", "dokLpPoz" };
        /// <summary>
        /// Hands the key column names to FKTabela through the override; every instance shares the
        /// one static array.
        /// </summary>
        protected override string[] Klucz { get { return klucz; } }

        /// <summary>
        /// Every field starts as null, so a value never set stays distinct from zero, false or an
        /// empty string.
        /// </summary>
        public int? okresO = null;
        public int? rok = null;
        public int? mies = null;
        public string dowodNr = null;
        public int? dokLp = null;
        public int? dokLpPoz = null;
        public decimal? kwotaPozBrutto = null;
        public decimal? kwotaPozNetto = null;
        public decimal? kwotaPozVat = null;
        public int? procVat = null;
        public string pozVat = null;
        public string pozEwVat = null;
        public string syKlasyfPoz = null;
        public string rdRejestru = null;
        public double? procentR = null;
        public decimal? kwotaPozBruttoR = null;
        public decimal? kwotaPozNettoR = null;
        public decimal? kwotaPozVatR = null;
        public string trescPozycji = null;
        public string syFunKwVat = null;
        public int? rokVatNalezny = null;
        public int? miesiacVatNalezny = null;
        public DateTime? dataObVatNalezny = null;
        public bool? czyVatNalezny = null;
        public int? rokVatNaliczony = null;
        public int? miesiacVatNaliczony = null;
        public DateTime? dataObVatNaliczony = null;
        public bool? czyVatNaliczony = null;
        public string oper = null;
        public DateTime? dataCzas = null;

        /// <summary>Pozycje dokumentu (do modyfikacji i zapisu przez Modyfikuj).</summary>
        public static List<FKDokPoz> DajWszystkoModyfikacja(FKDokNag nag)
        {
            // Filters on the first five key columns only, taking their values from the header, so
            // the result holds all positions of that document whatever their dokLpPoz. Column
            // names and values are paired by position, so both lists must keep the same order. A
            // null nag throws NullReferenceException before any query is made.
            return DajListe<FKDokPoz>(new[] { "okresO", "rok", "mies", "dowodNr", "dokLp" }, nag.okresO, nag.rok, nag.mies, nag.dowodNr, nag.dokLp);
        }
    }
}
