/*
 * Declares two exceptions whose parameterless constructors take their message from fixed
 * KomunikatyKP.KPZATR texts, so throwers supply none.
 */
namespace Infra.KP.Exceptions
{
    public class Exception_NieokreslonyObiektUmowy : System.Exception
    {
        public Exception_NieokreslonyObiektUmowy() : base(KomunikatyKP.KPZATR.KP005)
        { }
    }

    public class Exception_NieokreslonyObiektKPKHP : System.Exception
    {
        public Exception_NieokreslonyObiektKPKHP() : base(KomunikatyKP.KPZATR.KP007)
        { }
    }
}
