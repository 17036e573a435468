// Klasa dziedzinowa tabeli FKDokumenty (rodzaj dokumentu księgowego w okresie); brakowała w częściach. Pola z przypisań
// wywołujących (GenerSQL ImportMagic), zapis i odczyt z FKTabela.
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.NFK
{
    /// <summary>Rodzaj dokumentu księgowego w okresie (tabela FKDokumenty); klucz: okresO, syDokumentu.</summary>
    public class FKDokumenty : FKTabela
    {
        private static readonly string[] klucz = { "okresO", "syDokumentu" };
        protected override string[] Klucz { get { return klucz; } }

        public int? okresO = null;
        public string syDokumentu = null;
        public string nzDokumentu = null;
        public bool? czyVat = null;
        public bool? aktywny = null;
        public string operZaloz = null;
        public DateTime? dataCzasZaloz = null;
        public string oper = null;
        public DateTime? dataCzas = null;

        public FKDokumenty() { }

        public FKDokumenty(int? okresO, string syDokumentu, string nzDokumentu, bool? czyVat, bool? aktywny, string operZaloz, DateTime? dataCzasZaloz, string oper, DateTime? dataCzas)
        {
            this.okresO = okresO;
            this.syDokumentu = syDokumentu;
            this.nzDokumentu = nzDokumentu;
            this.czyVat = czyVat;
            this.aktywny = aktywny;
            this.operZaloz = operZaloz;
            this.dataCzasZaloz = dataCzasZaloz;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>Czy istnieje wiersz o kluczu.</summary>
        public static bool CzyIstnieje(int? okresO, string syDokumentu)
        {
            return Istnieje("FKDokumenty", klucz, okresO, syDokumentu);
        }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static FKDokumenty DajObiekt(int? okresO, string syDokumentu)
        {
            return DajJeden<FKDokumenty>(klucz, okresO, syDokumentu);
        }
    }
}
