// Klasa dziedzinowa tabeli FKGruntyRejestr (decyzja rejestru gruntów); brakowała w częściach. Pola z przypisań
// wywołujących (GenerSQL ImportMagic), zapis i odczyt z FKTabela.
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.NFK
{
    /// <summary>Decyzja rejestru gruntów (tabela FKGruntyRejestr); klucz: sySlow, syKth, numerDecyzji.</summary>
    public class FKGruntyRejestr : FKTabela
    {
        private static readonly string[] klucz = { "sySlow", "syKth", "numerDecyzji" };
        protected override string[] Klucz { get { return klucz; } }

        public string sySlow = null;
        public string syKth = null;
        public string numerDecyzji = null;
        public int? lpRejestru = null;
        public DateTime? dataDecyzji = null;
        public string statusDecyzji = null;
        public string symbolKlasyfikacji = null;
        public string operZaloz = null;
        public DateTime? dataCzasZaloz = null;
        public string oper = null;
        public DateTime? dataCzas = null;

        /// <summary>Czy istnieje wiersz o kluczu.</summary>
        public static bool CzyIstnieje(string sySlow, string syKth, string numerDecyzji)
        {
            return Istnieje("FKGruntyRejestr", klucz, sySlow, syKth, numerDecyzji);
        }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static FKGruntyRejestr DajObiekt(string sySlow, string syKth, string numerDecyzji)
        {
            return DajJeden<FKGruntyRejestr>(klucz, sySlow, syKth, numerDecyzji);
        }
    }
}
