// Kontroler karty pracy (003 CtrlKPEKP) widziany ze słownika kalendarzy (CtrlKPKalendarze): po zmianie
// normy okresu kalendarza przelicza godziny nominalne kart pracy. Brakował w części.
using Infra.XInfra.XKPSlowniki;

namespace Infra.XInfra.XKP.Kalendarze
{
    public interface ICtrlKPEKP
    {
        /// <summary>Przelicza godziny nominalne wg zmienionego okresu normy kalendarza.</summary>
        void PrzeliczGodzNom_wg_KPKalenNorOkres(KPKalenNorOkres kpkalennorokres);
    }
}
