// Nazwy członków klasy XSlSkPlPowiazania, pod którymi wołają ją kartoteki płacowe części 003 (CntrlKPPla,
// FrmPlaZasilkiMinimalnyDefinicja); wskazują na te same członki pod nazwami, których używa część 005.
using System.Data;

namespace Infra.XInfra
{
    public partial class XSlSkPlPowiazania
    {
        /// <summary>Kod składnika (ComponentCode).</summary>
        public string kodSkladnika
        {
            get { return ComponentCode; }
            set { ComponentCode = value; }
        }

        public static XSlSkPlPowiazania DajObiekt(string kodSkladnika, string typPowiazania, string kodSkladnikaPowiazanego)
        {
            return GetByKey(kodSkladnika, typPowiazania, kodSkladnikaPowiazanego);
        }

        public static XSlSkPlPowiazania DajObiektPierwszy(string kodSkladnika, string typPowiazania)
        {
            return GetFirstByCodeAndType(kodSkladnika, typPowiazania);
        }

        public static DataSet DajWszystko(DataSet ds, string typPowiazania)
        {
            return LoadAllByLinkType(ds, typPowiazania);
        }
    }
}
