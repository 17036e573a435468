// Klasa dziedzinowa tabeli FKDowNag (nagłówek dowodu księgowego); brakowała w częściach. Pola z przypisań
// wywołujących (GenerSQL ImportMagic), zapis i odczyt z FKTabela.
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.NFK
{
    /// <summary>Nagłówek dowodu księgowego (tabela FKDowNag); klucz: okresO, rok, mies, dowodNr.</summary>
    public class FKDowNag : FKTabela
    {
        private static readonly string[] klucz = { "okresO", "rok", "mies", "dowodNr" };
        protected override string[] Klucz { get { return klucz; } }

        public int? okresO = null;
        public int? rok = null;
        public int? mies = null;
        public string dowodNr = null;
        public string syRejestru = null;
        public string syDanych = null;
        public int? okresStatusRej = null;
        public string dowodStatus = null;
        public int? dowodLpDz = null;
        public int? dowodLpDzKolWpr = null;
        public DateTime? dowodDtSporzadzenia = null;
        public DateTime? dowodDtOperacji = null;
        public string dowodTresc = null;
        public string dowodOpis = null;
        public decimal? dowodObWN = null;
        public decimal? dowodObMA = null;
        public string operRejestrujacy = null;
        public DateTime? dowodDtrejestracji = null;
        public string operZatwierdzajacy = null;
        public DateTime? dowodDtZatwierdzenia = null;
        public string operKsiegujacy = null;
        public string operEdycji = null;
        public DateTime? dowodDtKsiegowania = null;
        public bool? trybEdycji = null;
        public bool? korekta = null;
        public int? dowodNrStos = null;
        public string oper = null;
        public DateTime? dataCzas = null;

        /// <summary>Czy istnieje wiersz o kluczu.</summary>
        public static bool CzyIstnieje(int? okresO, int? rok, int? mies, string dowodNr)
        {
            return Istnieje("FKDowNag", klucz, okresO, rok, mies, dowodNr);
        }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static FKDowNag DajObiekt(int? okresO, int? rok, int? mies, string dowodNr)
        {
            return DajJeden<FKDowNag>(klucz, okresO, rok, mies, dowodNr);
        }

        /// <summary>Dopisuje nowy dowód.</summary>
        public bool DopiszNowy() { return Dopisz(); }

        /// <summary>Wczytuje dowód o kluczu do tabeli FKDowNag zbioru danych.</summary>
        public static void DajObiektDoDataTable(DataTable tabela, int okresO, int rok, int mies, string dowodNr)
        {
            DoTabeli(tabela, klucz, okresO, rok, mies, dowodNr);
        }
    }
}
