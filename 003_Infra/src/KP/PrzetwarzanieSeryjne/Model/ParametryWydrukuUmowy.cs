// Parametry seryjnego wydruku dokumentów do umów (okno FrmPrzetwarzanieSeryjneUmowy, CntrlPrzetwarzanieSeryjne).
using System;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.PrzetwarzanieSeryjne.Model
{
    public class ParametryWydrukuUmowy
    {
        /// <summary>Początek okresu dat zmian.</summary>
        public DateTime OkresOd { get; set; }
        /// <summary>Koniec okresu dat zmian.</summary>
        public DateTime OkresDo { get; set; }
        public OpcjaDrukuUmowyEnum OpcjaDruku { get; set; }
        /// <summary>Symbol dziennika pism działu kadr, w którym numerowane są nowe dokumenty.</summary>
        public string SymbolDziennika { get; set; }
        public TypZmianyHistoriaPracyEnum TypDokumentu { get; set; }
        public TypUmowyEnum TypUmowy { get; set; }
        /// <summary>Nazwa drukarki; pusta - wybór drukarki przy wydruku.</summary>
        public string WybranaDrukarka { get; set; }
        /// <summary>Symbol wzorca dokumentu.</summary>
        public string WzorDokumentu { get; set; }
    }
}
