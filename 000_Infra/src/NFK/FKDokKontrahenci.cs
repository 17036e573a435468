// Klasa dziedzinowa tabeli FKDokKontrahenci (kontrahent dokumentu); brakowała w częściach. Pola z przypisań
// wywołujących (GenerSQL ImportMagic), zapis i odczyt z FKTabela.
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.NFK
{
    /// <summary>Kontrahent dokumentu (tabela FKDokKontrahenci); klucz: okresO, rok, mies, dowodNr, dokLp.</summary>
    public class FKDokKontrahenci : FKTabela
    {
        private static readonly string[] klucz = { "okresO", "rok", "mies", "dowodNr", "dokLp" };
        protected override string[] Klucz { get { return klucz; } }

        public int? okresO = null;
        public int? rok = null;
        public int? mies = null;
        public string dowodNr = null;
        public int? dokLp = null;
        public string syKraj = null;
        public string naSkrKth = null;
        public string nIP = null;
        public string naKth1 = null;
        public string naKth2 = null;
        public string naKth3 = null;
        public string naKth4 = null;
        public string kodPoczt = null;
        public int? nrMiasta = null;
        public string nMiasta = null;
        public string ulica = null;
        public string nrDomu = null;
        public string nrLokalu = null;
        public string nIPKlucz = null;
        public string nrKonta = null;
        public string operZaloz = null;
        public DateTime? dataCzasZaloz = null;
        public string oper = null;
        public DateTime? dataCzas = null;
    }
}
