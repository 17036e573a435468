// Klasa dziedzinowa tabeli FKRozrachTran (rodzaj transakcji rozrachunkowej w okresie); brakowała w częściach. Pola z przypisań
// wywołujących (GenerSQL ImportMagic), zapis i odczyt z FKTabela.
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.NFK
{
    /// <summary>Rodzaj transakcji rozrachunkowej w okresie (tabela FKRozrachTran); klucz: okresO, syRozrachTran.</summary>
    public class FKRozrachTran : FKTabela
    {
        private static readonly string[] klucz = { "okresO", "syRozrachTran" };
        protected override string[] Klucz { get { return klucz; } }

        public int? okresO = null;
        public string syRozrachTran = null;
        public string nzRozrachTran = null;
        public char? rodzRozrach = null;
        public bool? czyWalutowa = null;
        public int? dniZaplaty = null;
        public bool? archiwum = null;
        public string operZaloz = null;
        public DateTime? dataCzasZaloz = null;
        public string oper = null;
        public DateTime? dataCzas = null;

        public FKRozrachTran() { }

        public FKRozrachTran(int? okresO, string syRozrachTran, string nzRozrachTran, char? rodzRozrach, bool? czyWalutowa, int? dniZaplaty, bool? archiwum, string operZaloz, DateTime? dataCzasZaloz, string oper, DateTime? dataCzas)
        {
            this.okresO = okresO;
            this.syRozrachTran = syRozrachTran;
            this.nzRozrachTran = nzRozrachTran;
            this.rodzRozrach = rodzRozrach;
            this.czyWalutowa = czyWalutowa;
            this.dniZaplaty = dniZaplaty;
            this.archiwum = archiwum;
            this.operZaloz = operZaloz;
            this.dataCzasZaloz = dataCzasZaloz;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>Czy istnieje wiersz o kluczu.</summary>
        public static bool CzyIstnieje(int? okresO, string syRozrachTran)
        {
            return Istnieje("FKRozrachTran", klucz, okresO, syRozrachTran);
        }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static FKRozrachTran DajObiekt(int? okresO, string syRozrachTran)
        {
            return DajJeden<FKRozrachTran>(klucz, okresO, syRozrachTran);
        }
    }
}
