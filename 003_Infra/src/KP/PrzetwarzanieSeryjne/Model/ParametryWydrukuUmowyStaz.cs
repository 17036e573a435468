// Parametry seryjnego wydruku dokumentów o stażu pracy (okno FrmPrzetwarzanieSeryjneUmowyStaz, CntrlPrzetwarzanieSeryjne).
using System;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.PrzetwarzanieSeryjne.Model
{
    public class ParametryWydrukuUmowyStaz
    {
        /// <summary>Początek okresu, w którym osiągnięto próg stażu (dat dokumentów).</summary>
        public DateTime OkresOd { get; set; }
        /// <summary>Koniec okresu.</summary>
        public DateTime OkresDo { get; set; }
        public OpcjaDrukuUmowyEnum OpcjaDruku { get; set; }
        /// <summary>Symbol dziennika pism działu kadr.</summary>
        public string SymbolDziennika { get; set; }
        public TypZmianyHistoriaPracyEnum TypDokumentu { get; set; }
        /// <summary>Grupa umów o pracę (podstawowa, dodatkowa).</summary>
        public TypUmowyOPraceEnum PodstDodat { get; set; }
        public string WybranaDrukarka { get; set; }
        public string WzorDokumentu { get; set; }
        /// <summary>Rodzaj stażu ze słownika stażu; pusty, gdy słownik jest pusty.</summary>
        public int? RodzajStazu { get; set; }
    }
}
