/*
 * Runs a method of a class in nfk.dll, loaded from the application base directory, through
 * reflection, creating the instance with the stored Uprawnienia. WyslijPobierzFaktKth passes its
 * reporter through and rethrows the invoked method's own exception instead of the reflection
 * wrapper.
 */
using System;
using System.Linq;
using System.Reflection;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra.Refleksja
{
    public class CntrlRefleksjaNFK
    {
        private Uprawnienia upr;

        public CntrlRefleksjaNFK(Uprawnienia upr)
        {
            this.upr = upr;
        }
                
        public void WyslijPobierzFaktKth(IRaportPostepu reporter)
        {
        
          try
          {
              WywolajMetode("Infra.NFK.EInfra.CntrlEInfra", "WyslijPobierzFaktKth", reporter);
          }
          catch (TargetInvocationException ex)
          {
              throw ex.InnerException;
          }
        }
        private void WywolajMetode(string klasa, string nazwaMetody, params object[] parametry)
        {
            Assembly asmbl = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + "nfk.dll");
            Type t = asmbl.GetType(klasa);
            ConstructorInfo ctor = t.GetConstructor(new Type[] { typeof(Uprawnienia) });
            // The overload is matched on each argument's runtime type, so no argument can be null.
            MethodInfo mi = t.GetMethod(nazwaMetody, parametry.Select(p => p.GetType()).ToArray());
            object instance = ctor.Invoke(new object[] { upr });
            mi.Invoke(instance, parametry);
        }
    }
}
