// Adres węzła modelu struktury organizacyjnej (brakował w części; z adresów XSODef.DajAdresyLisciGaleziModelu
// korzystają CntrlRaportyPlacowe i PrzeszukiwaczStrukturyOrganizacyjnej): kolejne człony adresu to symbol
// słownika segmentu (3 znaki, np. XSZ, XSK, XSS) i kod elementu dopełniony spacjami do 7 znaków.
using System;
using System.Collections.Generic;

namespace Infra.KP.RaportyOZatrudnionych
{
    public class AdresWezlaModelu
    {
        private const int DlSymbolu = 3, DlKodu = 7;

        /// <summary>Pełny adres węzła.</summary>
        public string Adres { get; private set; }
        /// <summary>Symbole słowników segmentów od korzenia do węzła.</summary>
        public List<string> SySlowAdresu { get; private set; }
        /// <summary>Kod elementu (bez spacji) wg symbolu słownika segmentu.</summary>
        public Dictionary<string, string> KodyAdresu { get; private set; }

        public AdresWezlaModelu(string adres)
        {
            if (adres == null)
                throw new ArgumentNullException("adres");
            Adres = adres;
            SySlowAdresu = new List<string>();
            KodyAdresu = new Dictionary<string, string>();
            for (int i = 0; i + DlSymbolu <= adres.Length; i += DlSymbolu + DlKodu)
            {
                string sy = adres.Substring(i, DlSymbolu);
                string kod = adres.Substring(i + DlSymbolu, Math.Min(DlKodu, adres.Length - i - DlSymbolu)).Trim();
                SySlowAdresu.Add(sy);
                KodyAdresu[sy] = kod;
            }
        }
    }
}
