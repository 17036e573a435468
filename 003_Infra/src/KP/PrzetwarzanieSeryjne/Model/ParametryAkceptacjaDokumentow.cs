// Parametry wyszukiwania dokumentów kadrowych do gromadnej akceptacji (CntrlPrzetwarzanieSeryjne.DajDokumentyDoAkceptacji).
using System;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.PrzetwarzanieSeryjne.Model
{
    public class ParametryAkceptacjaDokumentow
    {
        public TypUmowyEnum TypUmowy { get; set; }
        /// <summary>Komórka organizacyjna umowy.</summary>
        public string Komorka { get; set; }
        public DateTime DataOd { get; set; }
        public DateTime DataDo { get; set; }
    }
}
