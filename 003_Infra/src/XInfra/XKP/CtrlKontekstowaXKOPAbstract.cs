using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra.XKP
{    
    /// <summary>
    /// Abstrakcja kontrolki kontekstowej XKOP.
    /// </summary>
    public abstract class CtrlKontekstowaXKOPAbstract<T> : WywolaniePozycjiInfraMenu<IObslugaWywolaniaInfraMenu>
    {
        /// <summary>
        /// Konstruktor kontrolki kontekstowej
        /// </summary>
        /// <param name="par_uprawnienia">Operator lub grupa operatorów, która uzyskała uprawnienia</param>
        protected CtrlKontekstowaXKOPAbstract(Uprawnienia par_uprawnienia)
            : base(par_uprawnienia)
        {
        }
        /// <summary>
        /// Metoda wykorzystywana ze wzgledu na backword kompatybilnosc.
        /// </summary>
        public static ICtrlKontekstowa WywolanieInterfejsem(ICtrlKontekstowa ctrlkontekstowa)
        {
            // Shows an asterisk message built for this class before passing the argument through.
            OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP006(typeof(CtrlKontekstowaXKOPAbstract<IObslugaWywolaniaInfraMenu>)));
            // The argument is returned unchanged, so callers get back the same context they passed
            // in.
            return ctrlkontekstowa;
        }
        /// <summary>
        /// Odniesienie do kontrolki definicji struktury obsługi SO
        /// </summary>
        public abstract CntrlXSODef RefCtrlXSODef
        {
            // Derived classes decide where the definition comes from; the protected field below is
            // available to hold it.
            get;
        }
        protected CntrlXSODef ctrlXSODef = null;
    }
}
