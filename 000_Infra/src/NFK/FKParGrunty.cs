// Klasa dziedzinowa tabeli FKParGrunty (parametr ewidencji gruntów w okresie); brakowała w częściach. Pola z przypisań
// wywołujących (GenerSQL ImportMagic), zapis i odczyt z FKTabela.
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.NFK
{
    /// <summary>Parametr ewidencji gruntów w okresie (tabela FKParGrunty); klucz: okresO, syParam.</summary>
    public class FKParGrunty : FKTabela
    {
        private static readonly string[] klucz = { "okresO", "syParam" };
        protected override string[] Klucz { get { return klucz; } }

        public int? okresO = null;
        public string syParam = null;
        public string tekstParam = null;
        public string oper = null;
        public DateTime? dataCzas = null;

        /// <summary>Czy istnieje wiersz o kluczu.</summary>
        public static bool CzyIstnieje(int? okresO, string syParam)
        {
            return Istnieje("FKParGrunty", klucz, okresO, syParam);
        }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static FKParGrunty DajObiekt(int? okresO, string syParam)
        {
            return DajJeden<FKParGrunty>(klucz, okresO, syParam);
        }
    }
}
