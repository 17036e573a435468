// Dostęp do danych kalendarzy pracy (normy roczne, godziny nominalne dnia, kalendarze okresu):
// interfejs klasy DaneKalendarze, brakował w części.
using System;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra.XKP.Kalendarze.DostepDoDanych
{
    public interface IDaneKalendarze
    {
        /// <summary>Normy roczne kalendarza nrKal w roku rok; brak - null.</summary>
        Infra.XInfra.XKPSlowniki.KPKalenNorRok DajObiektKPKalenNorRok(int rok, int nrKal);

        /// <summary>Godziny nominalne dnia dataDD kalendarza nrKal (brak dnia - zero).</summary>
        WymiarCzasuHMS DajGodzNomZKPKalenDaty(DateTime dataDD, int nrKal);

        /// <summary>Kalendarze (numer, nazwa skrócona) obowiązujące w okresie.</summary>
        SymbolOpis[] DajKalendarze(PrzedzialCzasu okresCzasu);
    }
}
