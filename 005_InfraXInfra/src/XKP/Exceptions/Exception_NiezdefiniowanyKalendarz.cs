/*
 * Exception whose message is XKPSL007 formatted with the dataumowyod date given to the
 * constructor.
 */
using System;

namespace Infra.XInfra.XKP.Exceptions
{
    public class Exception_NiezdefiniowanyKalendarz : Exception
    {
        public Exception_NiezdefiniowanyKalendarz(DateTime dataumowyod)
            : base(KomunikatyXINFRA.XKPSlowniki.XKPSL007(dataumowyod))
        { }
    }
}
