// Klasa dziedzinowa tabeli FKDokVat (dane VAT dokumentu); brakowała w częściach. Pola z przypisań
// wywołujących (GenerSQL ImportMagic), zapis i odczyt z FKTabela.
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.NFK
{
    /// <summary>Dane VAT dokumentu (tabela FKDokVat); klucz: okresO, rok, mies, dowodNr, dokLp.</summary>
    public class FKDokVat : FKTabela
    {
        private static readonly string[] klucz = { "okresO", "rok", "mies", "dowodNr", "dokLp" };
        protected override string[] Klucz { get { return klucz; } }

        public int? okresO = null;
        public int? rok = null;
        public int? mies = null;
        public string dowodNr = null;
        public int? dokLp = null;
        public string statusVat = null;
        public bool? obrotKrajowy = null;
        public bool? zaplacona = null;
        public int? rokVatNalezny = null;
        public int? miesiacVatNalezny = null;
        public DateTime? dataObVatNalezny = null;
        public DateTime? dataGranicznaVatNalezny = null;
        public bool? czyVatNalezny = null;
        public int? rokVatNaliczony = null;
        public int? miesiacVatNaliczony = null;
        public DateTime? dataObVatNaliczony = null;
        public DateTime? dataGranicznaVatNaliczony = null;
        public bool? czyVatNaliczony = null;
        public string syRejestru = null;
        public string syRejestruVat = null;
        public bool? tranTrojstronna = null;
        public int? korDekMc = null;
        public int? korDekRok = null;
        public string vatOpis = null;
        public string oper = null;
        public DateTime? dataCzas = null;

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static FKDokVat DajObiekt(int? okresO, int? rok, int? mies, string dowodNr, int? dokLp)
        {
            return DajJeden<FKDokVat>(klucz, okresO, rok, mies, dowodNr, dokLp);
        }
    }
}
