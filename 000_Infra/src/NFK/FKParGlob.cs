// Klasa dziedzinowa tabeli FKParGlob (parametr globalny księgowości w okresie); brakowała w częściach. Pola z przypisań
// wywołujących (GenerSQL ImportMagic), zapis i odczyt z FKTabela.
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.NFK
{
    /// <summary>Parametr globalny księgowości w okresie (tabela FKParGlob); klucz: okresO, syParam.</summary>
    public class FKParGlob : FKTabela, Infra.Standardy.IParametr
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
            return Istnieje("FKParGlob", klucz, okresO, syParam);
        }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static FKParGlob DajObiekt(int? okresO, string syParam)
        {
            return DajJeden<FKParGlob>(klucz, okresO, syParam);
        }

        /// <summary>Parametr księgowości w okresie (szukany przez refleksję w NFK.dll); brak - null.</summary>
        public Infra.Standardy.IParametr DajParametr(int okresO, string parametr)
        {
            return DajObiekt(okresO, parametr);
        }

        /// <summary>Wartość parametru (TekstParam).</summary>
        public string DajWartosc()
        {
            return tekstParam;
        }
    }
}
