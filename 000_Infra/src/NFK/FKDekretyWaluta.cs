// Klasa dziedzinowa tabeli FKDekretyWaluta (dane walutowe dekretu); brakowała w częściach. Pola z przypisań
// wywołujących (GenerSQL ImportMagic), zapis i odczyt z FKTabela.
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.NFK
{
    /// <summary>Dane walutowe dekretu (tabela FKDekretyWaluta); klucz: okresO, rok, mies, dowodNr, nrPozycjiKs, nrDekretu.</summary>
    public class FKDekretyWaluta : FKTabela
    {
        private static readonly string[] klucz = { "okresO", "rok", "mies", "dowodNr", "nrPozycjiKs", "nrDekretu" };
        protected override string[] Klucz { get { return klucz; } }

        public int? okresO = null;
        public int? rok = null;
        public int? mies = null;
        public string dowodNr = null;
        public int? nrPozycjiKs = null;
        public int? nrDekretu = null;
        public decimal? dekretKwotaWalWN = null;
        public decimal? dekretKwotaWalMA = null;
        public double? kursWN = null;
        public double? kursMA = null;
        public int? kursJednPrzelWN = null;
        public int? kursJednPrzelMA = null;
        public string tKursuBankWN = null;
        public string tKursuBankMA = null;
        public string tKursuNzWN = null;
        public string tKursuNzMA = null;
        public string syWalWN = null;
        public string syWalMA = null;
        public DateTime? dekretDataKursuWN = null;
        public DateTime? dekretDataKursuMA = null;
        public decimal? dekretKwotaWalRozlWN = null;
        public string syWalRozlWN = null;
        public double? kursRozlWN = null;
        public int? kursJednPrzelRozlWN = null;
        public decimal? dekretKwotaWalRozlMA = null;
        public string syWalRozlMA = null;
        public double? kursRozlMA = null;
        public int? kursJednPrzelRozlMA = null;

        /// <summary>Czy istnieje wiersz o kluczu.</summary>
        public static bool CzyIstnieje(int? okresO, int? rok, int? mies, string dowodNr, int? nrPozycjiKs, int? nrDekretu)
        {
            return Istnieje("FKDekretyWaluta", klucz, okresO, rok, mies, dowodNr, nrPozycjiKs, nrDekretu);
        }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static FKDekretyWaluta DajObiekt(int? okresO, int? rok, int? mies, string dowodNr, int? nrPozycjiKs, int? nrDekretu)
        {
            return DajJeden<FKDekretyWaluta>(klucz, okresO, rok, mies, dowodNr, nrPozycjiKs, nrDekretu);
        }

        /// <summary>Wczytuje dane walutowe dekretów dowodu do tabeli FKDekretyWaluta zbioru danych.</summary>
        public static void DajDekretyWalutaDowodu(int okresO, int rok, int mies, string dowodNr, DataSet ds)
        {
            DoTabeli(ds.Tables["FKDekretyWaluta"], new[] { "okresO", "rok", "mies", "dowodNr" }, okresO, rok, mies, dowodNr);
        }
    }
}
