// Wyjątek rzucany, gdy operator nie ma uprawnienia do wywołanej funkcji.
using System;

namespace Infra.Bezpieczenstwo
{
    /// <summary>
    /// Operator nie ma uprawnienia do funkcji, którą wywołał.
    /// </summary>
    public class BrakUprawnienException : Exception
    {
        public BrakUprawnienException()
            : base("Brak uprawnień do wykonania tej funkcji.")
        {
        }

        public BrakUprawnienException(string komunikat)
            : base(komunikat)
        {
        }
    }
}
