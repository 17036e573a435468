/*
 * Exception built from XKPSERWIS003 with NORMY ROCZNEJ and opis_zadania, then dolacz_komunikat
 * appended with no separator.
 */
using System;

namespace Infra.XInfra.XKP.Exceptions
{
    public class Exception_NieokreslonyKPKalenNorRok : Exception
    {
        public Exception_NieokreslonyKPKalenNorRok(string opis_zadania, string dolacz_komunikat)
            : base(KomunikatyXINFRA.XKPSERWIS.XKPSERWIS003("NORMY ROCZNEJ", opis_zadania) + dolacz_komunikat)
        { }
    }
}
