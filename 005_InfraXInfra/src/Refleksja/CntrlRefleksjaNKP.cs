/*
 * Loads kpnet.dll from the application's base directory at run time and calls a method on one of
 * its classes by name, so no compile-time reference to that library is needed. WyslijDaneDoEInfra
 * hands its progress reporter to WywolajMetode, which builds the target object with the stored
 * permissions and invokes the named method.
 */
using System;
using Infra.Bezpieczenstwo;
using System.Reflection;
using Infra.Standardy;
using System.Linq;

namespace Infra.XInfra.Refleksja
{
    /// <summary>
    /// Kontroler refleksji odwo³uj¹cy siê do metod znajduj¹cych siê w bibliotece kpnet.dll.
    /// </summary>
    public class CntrlRefleksjaNKP
    {
        private Uprawnienia upr;

        public CntrlRefleksjaNKP( Uprawnienia upr )
        {
            this.upr = upr;
        }

        /// <summary>
        /// Wysy³anie danych do serwisu e-Infra.
        /// </summary>
        /// <param name="reporter">raport postêpu</param>
        public void WyslijDaneDoEInfra( IRaportPostepu reporter )
        {
            try
            {
                WywolajMetode( "Infra.KP.Eksport.EInfra.Logika.CntrlEInfra", "WyslijDane", reporter );
            }
            catch( TargetInvocationException ex )
            {
                // The invoked method's own exception is rethrown, so callers see it instead of the
                // reflection wrapper.
                throw ex.InnerException;
            }
        }

        private void WywolajMetode( string klasa, string nazwaMetody, params object[] parametry )
        {
            System.Reflection.Assembly asm = System.Reflection.Assembly.LoadFile( AppDomain.CurrentDomain.BaseDirectory + "kpnet.dll" );
            Type typ = asm.GetType( klasa );
            // The target class needs a public constructor taking exactly one Uprawnienia.
            ConstructorInfo konstruktor = typ.GetConstructor( new Type[] { typeof( Uprawnienia ) } );
            // The overload is chosen by each argument's runtime type, so a null argument fails
            // here.
            MethodInfo metoda = typ.GetMethod( nazwaMetody, parametry.Select( p => p.GetType() ).ToArray() );
            object obj = konstruktor.Invoke( new object[] { upr } );
            metoda.Invoke( obj, parametry );
        }
    }
}
