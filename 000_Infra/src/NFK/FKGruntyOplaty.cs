// Klasa dziedzinowa tabeli FKGruntyOplaty (opłata roczna z decyzji rejestru gruntów); brakowała w częściach. Pola z przypisań
// wywołujących (GenerSQL ImportMagic), zapis i odczyt z FKTabela.
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.NFK
{
    /// <summary>Opłata roczna z decyzji rejestru gruntów (tabela FKGruntyOplaty); klucz: sySlow, syKth, numerDecyzji, rokOplatyOd.</summary>
    public class FKGruntyOplaty : FKTabela
    {
        private static readonly string[] klucz = { "sySlow", "syKth", "numerDecyzji", "rokOplatyOd" };
        protected override string[] Klucz { get { return klucz; } }

        public string sySlow = null;
        public string syKth = null;
        public string numerDecyzji = null;
        public int? rokOplatyOd = null;
        public decimal? kwotaOplaty = null;
        public decimal? kwotaNetto = null;
        public decimal? kwotaVat = null;
        public string pozVat = null;
        public int? procVat = null;
        public DateTime? terminZaplaty = null;
        public string operZaloz = null;
        public DateTime? dataCzasZaloz = null;
        public string oper = null;
        public DateTime? dataCzas = null;

        /// <summary>Czy istnieje wiersz o kluczu.</summary>
        public static bool CzyIstnieje(string sySlow, string syKth, string numerDecyzji, int? rokOplatyOd)
        {
            return Istnieje("FKGruntyOplaty", klucz, sySlow, syKth, numerDecyzji, rokOplatyOd);
        }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static FKGruntyOplaty DajObiekt(string sySlow, string syKth, string numerDecyzji, int? rokOplatyOd)
        {
            return DajJeden<FKGruntyOplaty>(klucz, sySlow, syKth, numerDecyzji, rokOplatyOd);
        }
    }
}
