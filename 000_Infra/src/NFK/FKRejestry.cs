// Klasa dziedzinowa tabeli FKRejestry (rejestr (dziennik) księgowy w okresie); brakowała w częściach. Pola z przypisań
// wywołujących (GenerSQL ImportMagic), zapis i odczyt z FKTabela.
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.NFK
{
    /// <summary>Rejestr (dziennik) księgowy w okresie (tabela FKRejestry); klucz: okresO, syRejestru.</summary>
    public class FKRejestry : FKTabela
    {
        private static readonly string[] klucz = { "okresO", "syRejestru" };
        protected override string[] Klucz { get { return klucz; } }

        public int? okresO = null;
        public string syRejestru = null;
        public string rdRejestru = null;
        public string nzRejestru = null;
        public char? rdDziennika = null;
        public string sySlow = null;
        public char? jakWaluta = null;
        public string syWaluty = null;
        public string grupaDok = null;
        public bool? czyRejWgObiektow = null;
        public bool? czyZakupOpiNie = null;
        public bool? czySumaZbVat = null;
        public char? jakKsDokument = null;
        public char? jakNumeracja = null;
        public char? jakOkresNum = null;
        public string stalaNum = null;
        public bool? czyDokVat = null;
        public char? jakieDokVat = null;
        public string syRejestruVat = null;
        public string komentarz512 = null;
        public string oper = null;
        public DateTime? dataCzas = null;

        /// <summary>Czy istnieje wiersz o kluczu.</summary>
        public static bool CzyIstnieje(int? okresO, string syRejestru)
        {
            return Istnieje("FKRejestry", klucz, okresO, syRejestru);
        }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static FKRejestry DajObiekt(int? okresO, string syRejestru)
        {
            return DajJeden<FKRejestry>(klucz, okresO, syRejestru);
        }
    }
}
