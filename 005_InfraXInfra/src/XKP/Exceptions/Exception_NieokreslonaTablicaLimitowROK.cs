/*
 * Exception with a fixed message, the XKPSL006 text, and a constructor that takes no arguments.
 */
using System;

namespace Infra.XInfra.XKP.Exceptions
{
    public class Exception_NieokreslonaTablicaLimitowROK : Exception
    {
        public Exception_NieokreslonaTablicaLimitowROK()
            : base(KomunikatyXINFRA.XKPSlowniki.XKPSL006)
        { }
    }
}
