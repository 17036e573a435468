// Okno, które otwiera okno podrzędne i daje mu swój kontekst: samo okno, uprawnienia operatora i datę, na którą
// okno podrzędne pracuje (okno warunków umowy KPZATR_ANGAZ_DATA dla okna składnika płacy KPZATR_ANGAZ_SKLADNIK).
// Brakował w częściach; człony z implementacji i wywołań.
using System;
using System.Windows.Forms;

namespace Infra.XInfra.XKP
{
    public interface IOknoWywolujace
    {
        Form OknoWywolujace { get; }
        Infra.Bezpieczenstwo.Uprawnienia Uprawnienia { get; }
        DateTime DataBazowa { get; }
    }
}
