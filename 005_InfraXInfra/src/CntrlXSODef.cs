// Kontroler definicji struktury organizacyjnej (brakował w częściach): uchwyt tworzony z uprawnień operatora
// (konstruktor albo DajUchwyt), przekazywany oknom wyboru osób i kontrolerom kartoteki osób; członkowie
// z wywołań.
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
    public class CntrlXSODef
    {
        private readonly Uprawnienia upr;

        /// <summary>Uprawnienia operatora, dla którego utworzono uchwyt.</summary>
        public Uprawnienia UprawnieniaOperatora { get { return upr; } }

        public CntrlXSODef(Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>Uchwyt kontrolera dla operatora (bez uprawnień - null).</summary>
        public static CntrlXSODef DajUchwyt(Uprawnienia upr)
        {
            return upr == null ? null : new CntrlXSODef(upr);
        }
    }
}
