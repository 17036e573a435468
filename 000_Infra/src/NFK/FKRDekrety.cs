// Klasa dziedzinowa tabeli FKRDekrety (pozycja rozrachunkowa dekretu); brakowała w częściach. Pola z przypisań
// wywołujących (GenerSQL ImportMagic), zapis i odczyt z FKTabela.
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.NFK
{
    /// <summary>Pozycja rozrachunkowa dekretu (tabela FKRDekrety); klucz: okresO, rok, mies, dowodNr, nrPozycjiKs, nrDekretu, zStrony, nrPozycjiRozr.</summary>
    public class FKRDekrety : FKTabela
    {
        /// <summary>
        /// The first six columns are the same as the FKDekretyWaluta key, followed by zStrony and
        /// nrPozycjiRozr, so several rows here can share one FKDekretyWaluta key.
        /// </summary>
        private static readonly string[] klucz = { "okresO", "rok", "mies", "dowodNr", "nrPozycjiKs", "nrDekretu", "zStrony", "nrPozycjiRozr" };
        /// <summary>
        /// This one static array is shared by all instances and is also passed directly to Istnieje
        /// and DajJeden below.
        /// </summary>
        protected override string[] Klucz { get { return klucz; } }

        public int? okresO = null;
        public int? rok = null;
        public int? mies = null;
        public string dowodNr = null;
        public int? nrPozycjiKs = null;
        public int? nrDekretu = null;
        public string zStrony = null;
        public int? nrPozycjiRozr = null;
        /// <summary>
        /// Balances are split by side (WN, MA), and each side has a plain amount and a Wal amount.
        /// </summary>
        public decimal? saldoRozlWN = null;
        public decimal? saldoRozlWalWN = null;
        public decimal? saldoRozlMA = null;
        public decimal? saldoRozlWalMA = null;
        public string rodzOperRozr = null;
        public char? statusR = null;
        public string syWalRozl = null;
        public decimal? kursRozl = null;
        public int? kursJednPrzelRozl = null;
        public char? statusWalR = null;
        public DateTime? dataKursuRozl = null;
        public int? tKursuOkresO = null;
        public string tKursuBank = null;
        public string tKursuNz = null;
        public string syRozrachTran = null;
        public string nrPary = null;
        public DateTime? dekretTermZapl = null;
        public int? dekretIloscDniZapl = null;
        public DateTime? dekretDtZaplaty = null;
        public char? rKursowa = null;
        public bool? wskNotyOds = null;
        public string nrNoty = null;
        public bool? wskPrzelewu = null;
        public string nrPrzelewu = null;
        public bool? archiwum = null;
        public string ostatnieKonto = null;
        public DateTime? archiwumDataOd = null;
        public int? ostatniOkresO = null;
        public DateTime? kontoDataDo = null;
        /// <summary>
        /// Only the creating operator and time are kept; unlike most tables here, there is no oper
        /// and dataCzas pair.
        /// </summary>
        public string operZaloz = null;
        public DateTime? dataCzasZaloz = null;
        public int? nrParyArchiwum = null;
        public bool? rozlZatwierdzone = null;

        /// <summary>Czy istnieje wiersz o kluczu.</summary>
        public static bool CzyIstnieje(int? okresO, int? rok, int? mies, string dowodNr, int? nrPozycjiKs, int? nrDekretu, string zStrony, int? nrPozycjiRozr)
        {
            // The table name is passed as a literal, while DajJeden works from the type argument.
            // The eight values are paired with klucz by position, so their order must follow it.
            return Istnieje("FKRDekrety", klucz, okresO, rok, mies, dowodNr, nrPozycjiKs, nrDekretu, zStrony, nrPozycjiRozr);
        }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static FKRDekrety DajObiekt(int? okresO, int? rok, int? mies, string dowodNr, int? nrPozycjiKs, int? nrDekretu, string zStrony, int? nrPozycjiRozr)
        {
            // Arguments go by position only, so a swapped pair of the same type, such as
            // nrPozycjiKs and nrDekretu (both int?), still compiles but looks up a different row.
            return DajJeden<FKRDekrety>(klucz, okresO, rok, mies, dowodNr, nrPozycjiKs, nrDekretu, zStrony, nrPozycjiRozr);
        }
    }
}
