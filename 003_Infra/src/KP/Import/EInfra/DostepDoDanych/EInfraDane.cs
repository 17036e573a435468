// Dostęp do danych e-usług KP na połączeniu podanym przy rejestracji w IoC (RejestracjaInstancjiIoC).
using Infra.Bazy;

namespace Infra.KP.Import.EInfra.DostepDoDanych
{
    /// <summary>
    /// Dane e-usług KP.
    /// </summary>
    public class EInfraDane : IEInfraDane
    {
        private DostepBd baza = null;

        public EInfraDane(DostepBd baza)
        {
            this.baza = baza;
        }
    }
}
