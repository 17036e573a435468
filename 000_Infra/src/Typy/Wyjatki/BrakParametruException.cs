// Wyjątek rzucany, gdy brakuje parametru systemu potrzebnego do pracy (np. połączenia z bazą dokumentów).
using System;

namespace Infra.Typy.Wyjatki
{
    /// <summary>
    /// Brak parametru systemu, bez którego funkcja nie może działać.
    /// </summary>
    public class BrakParametruException : Exception
    {
        public BrakParametruException(string komunikat)
            : base(komunikat)
        {
        }
    }
}
