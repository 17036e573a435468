// Klasa dziedzinowa tabeli FKDekrety (dekret dowodu księgowego); brakowała w częściach. Pola z przypisań
// wywołujących (GenerSQL ImportMagic), zapis i odczyt z FKTabela.
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.NFK
{
    /// <summary>Dekret dowodu księgowego (tabela FKDekrety); klucz: okresO, rok, mies, dowodNr, nrPozycjiKs, nrDekretu.</summary>
    public class FKDekrety : FKTabela
    {
        private static readonly string[] klucz = { "okresO", "rok", "mies", "dowodNr", "nrPozycjiKs", "nrDekretu" };
        protected override string[] Klucz { get { return klucz; } }

        public int? okresO = null;
        public int? rok = null;
        public int? mies = null;
        public string dowodNr = null;
        public int? nrPozycjiKs = null;
        public int? nrDekretu = null;
        public int? dekretLpDz = null;
        public string dekretDokNr = null;
        public DateTime? dekretDokDtWys = null;
        public string dekretTresc = null;
        public string dekretOpis = null;
        public decimal? dekretKwotaWN = null;
        public decimal? dekretKwotaMA = null;
        public char? podatekWN = null;
        public char? podatekMA = null;
        public char? rKursowaWN = null;
        public char? rKursowaMA = null;
        public string kontoWN = null;
        public string kontoMA = null;
        public string operZaloz = null;
        public DateTime? dataCzasZaloz = null;

        /// <summary>Czy istnieje wiersz o kluczu.</summary>
        public static bool CzyIstnieje(int? okresO, int? rok, int? mies, string dowodNr, int? nrPozycjiKs, int? nrDekretu)
        {
            return Istnieje("FKDekrety", klucz, okresO, rok, mies, dowodNr, nrPozycjiKs, nrDekretu);
        }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static FKDekrety DajObiekt(int? okresO, int? rok, int? mies, string dowodNr, int? nrPozycjiKs, int? nrDekretu)
        {
            return DajJeden<FKDekrety>(klucz, okresO, rok, mies, dowodNr, nrPozycjiKs, nrDekretu);
        }

        /// <summary>Wczytuje dekrety dowodu do tabeli FKDekrety zbioru danych.</summary>
        public static void DajDekretyDowodu(int okresO, int rok, int mies, string dowodNr, DataSet ds)
        {
            DoTabeli(ds.Tables["FKDekrety"], new[] { "okresO", "rok", "mies", "dowodNr" }, okresO, rok, mies, dowodNr);
        }
    }
}
