/*
 * Makes sure the global parameter "GFRKOblicz" exists. It is created with a false default only
 * when missing, so repeated runs leave an already configured value untouched.
 */
using Infra.Formy;
using Infra.XInfra.XKP.Dziedzinowa;
using System;

namespace Infra.KP.Alerty
{
    [InfraAlert]
    public static class KPAlerty
    {
        public static void Alert()
        {
            if (!KPParGlob.CzyIstnieje(0, "GFRKOblicz"))
            {
                KPParGlob i = new KPParGlob(0, "GFRKOblicz", 'L',
                "Decyzyjne obliczanie wybranych kosztów dla listy płac", "GFRKOSZ",
                 "Parametry rozdzielnika kosztów", bool.FalseString,
                 "Nie=Oblicz wszystkie zdefiniowane obiekty rozdzielnika kosztów, \n" +
                 "Tak=Obliczaj rodzaj kosztu wybrany przez użytkownika", "", "", true, "Instalacja", DateTime.Now);

                i.Dopisz();
            }
        }
    }
}
