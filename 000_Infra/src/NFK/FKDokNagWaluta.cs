// Klasa dziedzinowa tabeli FKDokNagWaluta (dane walutowe dokumentu); brakowała w częściach. Pola z przypisań
// wywołujących (GenerSQL ImportMagic), zapis i odczyt z FKTabela.
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.NFK
{
    /// <summary>Dane walutowe dokumentu (tabela FKDokNagWaluta); klucz: okresO, rok, mies, dowodNr, dokLp.</summary>
    public class FKDokNagWaluta : FKTabela
    {
        private static readonly string[] klucz = { "okresO", "rok", "mies", "dowodNr", "dokLp" };
        protected override string[] Klucz { get { return klucz; } }

        public int? okresO = null;
        public int? rok = null;
        public int? mies = null;
        public string dowodNr = null;
        public int? dokLp = null;
        public string syWalTran = null;
        public decimal? dokKwotaWalTran = null;
        public int? kursJednPrzelTran = null;
        public DateTime? dataKursTranKsiegi = null;
        public double? kursTranKsiegi = null;
        public string syWalRozl = null;
        public double? kursTranRozl = null;
        public int? kursJednPrzelRozl = null;
        public decimal? dokKwotaWalRozl = null;
        public double? kursTranVAT = null;
        public DateTime? dataKursTranVAT = null;
        public decimal? dokKwotaTranVATPln = null;
        public string tKursuBankVAT = null;
        public string kursNzVAT = null;
        public string operZaloz = null;
        public DateTime? dataCzasZaloz = null;
        public string oper = null;
        public DateTime? dataCzas = null;
    }
}
