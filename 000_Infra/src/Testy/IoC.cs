// Framework type (missing from the given parts): a small service locator. Object sources are
// registered under a key ("NKP" by the KP start, "IMPORT" by GenerSQL's import) and objects are
// resolved by interface type; tests may register their own sources with stand-in objects.
using System;
using System.Collections.Generic;
using Infra.Testy.ZrodlaObiektow;

namespace Infra.Testy
{
    /// <summary>
    /// Dostęp do obiektów usług wg typu (interfejsu). Obiekty dostarczają źródła obiektów
    /// zarejestrowane pod kluczem.
    /// </summary>
    public static class IoC
    {
        private static readonly object blokada = new object();
        // Kolejność dodania: źródło dodane później ma pierwszeństwo.
        private static readonly List<KeyValuePair<string, IZrodloObiektow>> zrodla = new List<KeyValuePair<string, IZrodloObiektow>>();

        /// <summary>
        /// Dodaje źródło obiektów pod kluczem. Źródło wcześniej zarejestrowane pod tym samym
        /// kluczem jest zastępowane. Ostatnio dodane źródło jest przeszukiwane jako pierwsze.
        /// </summary>
        public static void DodajZrodloObiektow(string klucz, IZrodloObiektow zrodlo)
        {
            if (zrodlo == null)
                throw new ArgumentNullException("zrodlo");
            lock (blokada)
            {
                UsunZrodloObiektowBezBlokady(klucz);
                zrodla.Add(new KeyValuePair<string, IZrodloObiektow>(klucz, zrodlo));
            }
        }

        /// <summary>Usuwa źródło zarejestrowane pod kluczem (brak - nic się nie dzieje).</summary>
        public static void UsunZrodloObiektow(string klucz)
        {
            lock (blokada)
            {
                UsunZrodloObiektowBezBlokady(klucz);
            }
        }

        private static void UsunZrodloObiektowBezBlokady(string klucz)
        {
            zrodla.RemoveAll(z => string.Equals(z.Key, klucz, StringComparison.Ordinal));
        }

        /// <summary>Czy któreś ze źródeł dostarcza obiekt danego typu.</summary>
        public static bool CzyZarejestrowany<T>()
        {
            lock (blokada)
            {
                for (int i = zrodla.Count - 1; i >= 0; i--)
                    if (zrodla[i].Value.CzyDostarcza(typeof(T)))
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Daje obiekt danego typu z ostatnio dodanego źródła, które go dostarcza.
        /// </summary>
        /// <exception cref="InvalidOperationException">Żadne źródło nie dostarcza tego typu.</exception>
        public static T DajObiekt<T>()
        {
            IZrodloObiektow zrodlo = null;
            lock (blokada)
            {
                for (int i = zrodla.Count - 1; i >= 0 && zrodlo == null; i--)
                    if (zrodla[i].Value.CzyDostarcza(typeof(T)))
                        zrodlo = zrodla[i].Value;
            }
            if (zrodlo == null)
                throw new InvalidOperationException("Nie zarejestrowano źródła obiektów typu " + typeof(T).FullName + ".");
            // Poza blokadą: fabryka może sama pobierać inne obiekty z IoC.
            return (T)zrodlo.Pobierz(typeof(T));
        }
    }
}
