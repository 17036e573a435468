// Klasa dziedzinowa tabeli FKDokPozWaluta (dane walutowe pozycji dokumentu); brakowała w częściach. Pola z przypisań
// wywołujących (GenerSQL ImportMagic), zapis i odczyt z FKTabela.
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.NFK
{
    /// <summary>Dane walutowe pozycji dokumentu (tabela FKDokPozWaluta); klucz: okresO, rok, mies, dowodNr, dokLp, dokLpPoz.</summary>
    public class FKDokPozWaluta : FKTabela
    {
        /// <summary>
        /// Uses the same six key columns as FKDokPoz, so a row here is addressed by exactly the
        /// values that address one FKDokPoz position.
        /// </summary>
        private static readonly string[] klucz = { "okresO", "rok", "mies", "dowodNr", "dokLp", "dokLpPoz" };
        /// <summary>
        /// Supplies the key names to FKTabela; unlike FKDokPoz, this class adds no static lookup of
        /// its own.
        /// </summary>
        protected override string[] Klucz { get { return klucz; } }

        /// <summary>
        /// All fields are nullable and start as null, keeping unset columns apart from zero amounts
        /// or empty strings.
        /// </summary>
        public int? okresO = null;
        public int? rok = null;
        public int? mies = null;
        public string dowodNr = null;
        public int? dokLp = null;
        public int? dokLpPoz = null;
        public string syWalVAT = null;
        public int? kursJednPrzelVAT = null;
        public DateTime? dataKursVAT = null;
        public double? kursVAT = null;
        /// <summary>
        /// The amount fields come in groups by suffix (Wal, RWal, PlnVAT, RPlnVAT, PlnKsiegi), each
        /// group holding a brutto, a netto and a VAT value.
        /// </summary>
        public decimal? kwotaPozBruttoWal = null;
        public decimal? kwotaPozNettoWal = null;
        public decimal? kwotaPozVATWal = null;
        public decimal? kwotaPozBruttoRWal = null;
        public decimal? kwotaPozNettoRWal = null;
        public decimal? kwotaPozVATRWal = null;
        public decimal? kwotaPozBruttoPlnVAT = null;
        public decimal? kwotaPozNettoPlnVAT = null;
        public decimal? kwotaPozPlnVAT = null;
        public decimal? kwotaPozBruttoRPlnVAT = null;
        public decimal? kwotaPozNettoRPlnVAT = null;
        public decimal? kwotaPozRPlnVAT = null;
        public decimal? kwotaPozBruttoPlnKsiegi = null;
        public decimal? kwotaPozNettoPlnKsiegi = null;
        public decimal? kwotaPozVATPlnKsiegi = null;
        public string tKursuBankVAT = null;
        public string kursNzVAT = null;
        public string oper = null;
        public DateTime? dataCzas = null;
    }
}
