/*
 * Opens, or for NFK also closes, an accounting period in a separate module assembly by late
 * binding, with no compile-time reference to those DLLs. Each public method follows the same
 * chain: load the named DLL from the application base directory, find the controller type by its
 * full name, call its static DajUchwyt with the stored Uprawnienia to get an instance, then find
 * the period method by exact parameter types and invoke it on that instance. The only state the
 * methods share is the Uprawnienia given to the constructor.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Reflection;

namespace Infra.XInfra
{
    /// <summary>
    /// Each call repeats the whole reflection lookup and caches nothing, so the methods can be
    /// called in any order and any number of times.
    /// </summary>
    public class CntrlXOkresyRefleksja
    {
        public static string poZalogowaniuUruchomArg1 = null;
        public static string poZalogowaniuUruchomArg2 = null;
        public static string poZalogowaniuUruchomArg3 = null;
        public static bool? poZalogowaniuBoolResult = null;
        public static string poZalogowaniuStringResult = null;
        /// <summary>
        /// Passed as the only argument to every DajUchwyt call; it stays null when the
        /// parameterless constructor was used, and the module factories then receive that null.
        /// </summary>
        private Uprawnienia upr = null;

        public CntrlXOkresyRefleksja(Uprawnienia upr)
        {
            this.upr = upr;
        }

        public CntrlXOkresyRefleksja()
        {
        }

        #region OtworzOkresXInfra
        public void OtworzOkresXInfra(int okres, IWin32Window oknoRodzica)
        {
            // LoadFile needs an absolute path, and this concatenation relies on BaseDirectory
            // ending with a path separator; a missing file throws FileNotFoundException here,
            // before any module code runs.
            Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + "XInfra.dll");
            // GetType returns null rather than throwing when the full name does not match, so a
            // mismatched name shows up as a NullReferenceException on the next line.
            Type cntrlType = asm.GetType("Infra.XInfra.OkresyObrachunkowe.CntrlOkresyObrachunkowe");
            MethodInfo mtInfo = cntrlType.GetMethod("DajUchwyt");
            // A null target makes this a static call; the object DajUchwyt returns becomes the
            // receiver of the second reflected call.
            object okresObrachunkofcy = mtInfo.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { this.upr }, System.Globalization.CultureInfo.CurrentUICulture);
            // The Type[] filter selects exactly the (int, IWin32Window) overload, so another
            // overload with the same name is never picked; the period number and the owner window
            // pass straight through.
            mtInfo = cntrlType.GetMethod("OtworzOkres", new Type[] { typeof(int), typeof(IWin32Window) });
            // Exceptions thrown inside the module arrive wrapped in TargetInvocationException,
            // with the module's own exception as InnerException.
            mtInfo.Invoke(okresObrachunkofcy, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { okres, oknoRodzica }, System.Globalization.CultureInfo.CurrentUICulture);
        }
        #endregion

        #region OtworzOkresNKP
        /// <summary>
        /// Same chain as OtworzOkresXInfra, but it runs against KPNET.dll and calls a method named
        /// OtworzOkresNKP instead of OtworzOkres.
        /// </summary>
        public void OtworzOkresNKP(int okres, IWin32Window oknoRodzica)
        {
            Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + "KPNET.dll");
            Type cntrlType = asm.GetType("Infra.KP.OkresyObrachunkowe.CntrlKPOkresyObrachunkowe");
            MethodInfo mtInfo = cntrlType.GetMethod("DajUchwyt");
            object okresObrachunkofcy = mtInfo.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { this.upr }, System.Globalization.CultureInfo.CurrentUICulture);
            mtInfo = cntrlType.GetMethod("OtworzOkresNKP", new Type[] { typeof(int), typeof(IWin32Window) });
            mtInfo.Invoke(okresObrachunkofcy, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { okres, oknoRodzica }, System.Globalization.CultureInfo.CurrentUICulture);
        }
        #endregion

        #region OtworzOkresNFK
        /// <summary>
        /// Same two-argument chain against NFK.dll. ZamknijOkresNFK resolves the same controller
        /// type.
        /// </summary>
        public void OtworzOkresNFK(int okres, IWin32Window oknoRodzica)
        {
            Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + "NFK.dll");
            Type cntrlType = asm.GetType("Infra.NFK.OkresyObrachunkowe.CntrlOkresyObrachunkowe");
            MethodInfo mtInfo = cntrlType.GetMethod("DajUchwyt");
            object okresObrachunkofcy = mtInfo.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { this.upr }, System.Globalization.CultureInfo.CurrentUICulture);
            mtInfo = cntrlType.GetMethod("OtworzOkres", new Type[] { typeof(int), typeof(IWin32Window) });
            mtInfo.Invoke(okresObrachunkofcy, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { okres, oknoRodzica }, System.Globalization.CultureInfo.CurrentUICulture);
        }
        #endregion 

        #region ZamknijOkresNFK
        /// <summary>
        /// The only closing operation in this class: the lookup is the same as in OtworzOkresNFK,
        /// but the second call targets ZamknijOkres with the same (int, IWin32Window) signature.
        /// </summary>
        public void ZamknijOkresNFK(int okres, IWin32Window oknoRodzica)
        {
            Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + "NFK.dll");
            Type cntrlType = asm.GetType("Infra.NFK.OkresyObrachunkowe.CntrlOkresyObrachunkowe");
            MethodInfo mtInfo = cntrlType.GetMethod("DajUchwyt");
            object okresObrachunkofcy = mtInfo.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { this.upr }, System.Globalization.CultureInfo.CurrentUICulture);
            mtInfo = cntrlType.GetMethod("ZamknijOkres", new Type[] { typeof(int), typeof(IWin32Window) });
            mtInfo.Invoke(okresObrachunkofcy, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { okres, oknoRodzica }, System.Globalization.CultureInfo.CurrentUICulture);
        }
        #endregion

        #region OtworzOkresMandaty
        /// <summary>
        /// The modules from here through OtworzOkresCRM expose a one-argument OtworzOkres(int), so
        /// no parent window is passed and the Type[] filter holds only typeof(int).
        /// </summary>
        public void OtworzOkresMandaty(int okres)
        {
            Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + "Mandaty.dll");
            Type cntrlType = asm.GetType("Infra.Mandaty.CntrlMandaty");
            MethodInfo mtInfo = cntrlType.GetMethod("DajUchwyt");
            object mandaty = mtInfo.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { this.upr }, System.Globalization.CultureInfo.CurrentUICulture);
            mtInfo = cntrlType.GetMethod("OtworzOkres", new Type[] { typeof(int) });
            mtInfo.Invoke(mandaty, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { okres }, System.Globalization.CultureInfo.CurrentUICulture);
        }
        #endregion

        #region OtworzOkresAmor
        /// <summary>
        /// Same one-argument chain, against Amor.dll.
        /// </summary>
        public void OtworzOkresAmor(int okres)
        {
            Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + "Amor.dll");
            Type cntrlType = asm.GetType("Infra.Amor.CntrlAmor");
            MethodInfo mtInfo = cntrlType.GetMethod("DajUchwyt");
            object amor = mtInfo.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { this.upr }, System.Globalization.CultureInfo.CurrentUICulture);
            mtInfo = cntrlType.GetMethod("OtworzOkres", new Type[] { typeof(int) });
            mtInfo.Invoke(amor, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { okres }, System.Globalization.CultureInfo.CurrentUICulture);
        }
        #endregion

        #region OtworzOkresPP
        /// <summary>
        /// Same one-argument chain, against PakietPrzewozowy.dll.
        /// </summary>
        public void OtworzOkresPP(int okres)
        {
            Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + "PakietPrzewozowy.dll");
            Type cntrlType = asm.GetType("Infra.PakietPrzewozowy.CntrlPakietPrzewozowy");
            MethodInfo mtInfo = cntrlType.GetMethod("DajUchwyt");
            object pakiet = mtInfo.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { this.upr }, System.Globalization.CultureInfo.CurrentUICulture);
            mtInfo = cntrlType.GetMethod("OtworzOkres", new Type[] { typeof(int) });
            mtInfo.Invoke(pakiet, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { okres }, System.Globalization.CultureInfo.CurrentUICulture);
        }
        #endregion

        #region OtworzOkresFAKT
        /// <summary>
        /// Same one-argument chain; this controller's full name starts with Faktura rather than
        /// Infra, so the string given to GetType has a different shape from the others.
        /// </summary>
        public void OtworzOkresFAKT(int okres)
        {
            Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + "Faktura.dll");
            Type cntrlType = asm.GetType("Faktura.CntrlOkresy");
            MethodInfo mtInfo = cntrlType.GetMethod("DajUchwyt");
            object fakt = mtInfo.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { this.upr }, System.Globalization.CultureInfo.CurrentUICulture);
            mtInfo = cntrlType.GetMethod("OtworzOkres", new Type[] { typeof(int) });
            mtInfo.Invoke(fakt, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { okres }, System.Globalization.CultureInfo.CurrentUICulture);
        }
        #endregion  

        #region OtworzOkresCZYNSZE
        /// <summary>
        /// Same one-argument chain, against Czynsze.dll.
        /// </summary>
        public void OtworzOkresCZYNSZE(int okres)
        {
            Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + "Czynsze.dll");
            Type cntrlType = asm.GetType("Infra.Czynsze.CntrlCzynsze");
            MethodInfo mtInfo = cntrlType.GetMethod("DajUchwyt");
            object czynsze = mtInfo.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { this.upr }, System.Globalization.CultureInfo.CurrentUICulture);
            mtInfo = cntrlType.GetMethod("OtworzOkres", new Type[] { typeof(int) });
            mtInfo.Invoke(czynsze, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { okres }, System.Globalization.CultureInfo.CurrentUICulture);
        }
        #endregion

        #region OtworzOkresCRM
        /// <summary>
        /// Same one-argument chain; like Faktura, the CRM controller's full name does not start
        /// with Infra.
        /// </summary>
        public void OtworzOkresCRM(int okres)
        {
            Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + "CRM.dll");
            Type cntrlType = asm.GetType("CRM.CntrlCRM");
            MethodInfo mtInfo = cntrlType.GetMethod("DajUchwyt");
            object crm = mtInfo.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { this.upr }, System.Globalization.CultureInfo.CurrentUICulture);
            mtInfo = cntrlType.GetMethod("OtworzOkres", new Type[] { typeof(int) });
            mtInfo.Invoke(crm, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { okres }, System.Globalization.CultureInfo.CurrentUICulture);
        }
        #endregion

        #region OtworzOkresKasa
        /// <summary>
        /// Kasa uses the two-argument form again and passes the parent window, like the XInfra, NKP
        /// and NFK methods.
        /// </summary>
        public void OtworzOkresKasa(int okres, IWin32Window oknoRodzica)
        {
            Assembly asm = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + "Kasa.dll");
            Type cntrlType = asm.GetType("Infra.Kasa.CntrlKasa");
            MethodInfo mtInfo = cntrlType.GetMethod("DajUchwyt");
            object kasa = mtInfo.Invoke(null, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { this.upr }, System.Globalization.CultureInfo.CurrentUICulture);
            mtInfo = cntrlType.GetMethod("OtworzOkres", new Type[] { typeof(int), typeof(IWin32Window) });
            mtInfo.Invoke(kasa, BindingFlags.InvokeMethod, new SimpleBinder(), new object[] { okres, oknoRodzica }, System.Globalization.CultureInfo.CurrentUICulture);
        }
        #endregion
    }
}
