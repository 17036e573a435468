// Interfejs kontrolera tablicy domyślnych powiązań karty pracy z listą płac, przez który go
// rozwiązuje IoC (RejestracjaInstancjiIoC); członkowie z wywołań (CntrlHarmonogramy.WydrukSkladnikow).
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Slowniki.KPTPowEKPLp.Logika
{
    /// <summary>
    /// Usługi kontrolera CntrlKPTPowEKPLp.
    /// </summary>
    public interface ICntrlKPTPowEKPLp
    {
        /// <summary>Powiązanie rodzaju godzin pracy ze składnikami listy płac; brak w tablicy - null.</summary>
        Dziedzinowa.KPTPowEKPLp DajKPTPowEKPLp(RodzajGodzinPracyEnum rodzajGodzin);
    }
}
