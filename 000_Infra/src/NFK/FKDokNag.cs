// Klasa dziedzinowa tabeli FKDokNag (nagłówek dokumentu (faktury) dowodu księgowego); brakowała w częściach. Pola z przypisań
// wywołujących (GenerSQL ImportMagic), zapis i odczyt z FKTabela.
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.NFK
{
    /// <summary>Nagłówek dokumentu (faktury) dowodu księgowego (tabela FKDokNag); klucz: okresO, rok, mies, dowodNr, dokLp.</summary>
    public class FKDokNag : FKTabela
    {
        private static readonly string[] klucz = { "okresO", "rok", "mies", "dowodNr", "dokLp" };
        protected override string[] Klucz { get { return klucz; } }

        public int? okresO = null;
        public int? rok = null;
        public int? mies = null;
        public string dowodNr = null;
        public int? dokLp = null;
        public string syDokumentu = null;
        public string dokNr = null;
        public string sySlow = null;
        public string analityka = null;
        public DateTime? dokDtWys = null;
        public DateTime? dokDtSp = null;
        public DateTime? dokDtWp = null;
        public string nrPary = null;
        public DateTime? dokDtOdprCelnej = null;
        public DateTime? dokTermZapl = null;
        public int? dokIloscDniZapl = null;
        public char? rozrachTran = null;
        public string dokTresc = null;
        public string kluczObcy = null;
        public string dokOpis = null;
        public string rodzajFaktury = null;
        public char? jakKth = null;
        public string dokNrFW = null;
        public bool? bezFaktKthFW = null;
        public char? jakLiczycVat = null;
        public bool? pozWaluta = null;
        public bool? dokKorekta = null;
        public string dokKorDokNr = null;
        public bool? czyVatWgPozycji = null;
        public decimal? dokKwotaTranKsiegiPln = null;
        public string operZaloz = null;
        public DateTime? dataCzasZaloz = null;
        public string oper = null;
        public DateTime? dataCzas = null;

        /// <summary>Czy istnieje wiersz o kluczu.</summary>
        public static bool CzyIstnieje(int? okresO, int? rok, int? mies, string dowodNr, int? dokLp)
        {
            return Istnieje("FKDokNag", klucz, okresO, rok, mies, dowodNr, dokLp);
        }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static FKDokNag DajObiekt(int? okresO, int? rok, int? mies, string dowodNr, int? dokLp)
        {
            return DajJeden<FKDokNag>(klucz, okresO, rok, mies, dowodNr, dokLp);
        }
    }
}
