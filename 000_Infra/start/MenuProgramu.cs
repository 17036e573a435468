// Logika startu bez okna: ustawia wspólne połączenie i uprawnienia w klasach [InitDb]/[InitUpr],
// wylicza zadania [InfraExecutable] i uruchamia wybrane (z kontrolą [InfraPerm]).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.Start
{
    /// <summary>
    /// Pozycja menu: metoda oznaczona [InfraExecutable] i jej klasa.
    /// </summary>
    public class PozycjaMenu
    {
        public string Modul { get; internal set; }
        public string Opis { get; internal set; }
        public Type Klasa { get; internal set; }
        public MethodInfo Metoda { get; internal set; }

        public override string ToString()
        {
            return Modul + " / " + Opis + " (" + Klasa.Name + "." + Metoda.Name + ")";
        }
    }

    /// <summary>
    /// Odkrywanie i wywoływanie zadań programu w podanych zestawach.
    /// </summary>
    public class MenuProgramu
    {
        private const BindingFlags Wszystkie = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
        private readonly Assembly[] zestawy;
        private readonly DostepBd baza;
        private readonly Uprawnienia upr;

        /// <summary>Klasy, których SetBaza/SetUprawnienia się nie powiodło, z przyczyną.</summary>
        public List<string> Bledy { get; private set; }

        public MenuProgramu(DostepBd baza, Uprawnienia upr, params Assembly[] zestawy)
        {
            this.baza = baza;
            this.upr = upr;
            this.zestawy = zestawy.Length > 0 ? zestawy : new[] { typeof(InfraExecutableAttribute).Assembly };
            Bledy = new List<string>();
        }

        /// <summary>Typy zestawów (także gdy części typów nie da się wczytać).</summary>
        private IEnumerable<Type> Typy()
        {
            foreach (Assembly a in zestawy)
            {
                Type[] typy;
                try { typy = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { typy = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in typy)
                    yield return t;
            }
        }

        /// <summary>
        /// Woła statyczne SetBaza(DostepBd) w klasach [InitDb] i SetUprawnienia(Uprawnienia) w klasach [InitUpr]
        /// i włącza przywracanie okien modalnych pod Mono (OknaModalne), zanim zadania otworzą okna.
        /// </summary>
        public void Inicjuj()
        {
            OknaModalne.Wlacz();
            foreach (Type t in Typy().Where(t => !t.ContainsGenericParameters))
            {
                if (t.IsDefined(typeof(InitDbAttribute), false))
                    Ustaw(t, "SetBaza", typeof(DostepBd), baza);
                if (t.IsDefined(typeof(InitUprAttribute), false))
                    Ustaw(t, "SetUprawnienia", typeof(Uprawnienia), upr);
            }
        }

        /// <summary>
        /// Woła statyczne Alert() klas [InfraAlert] (po zalogowaniu, gdy klasy mają już bazę i uprawnienia).
        /// </summary>
        public void UruchomAlerty()
        {
            foreach (Type t in Typy().Where(t => t.IsDefined(typeof(InfraAlertAttribute), false)))
                Ustaw(t, "Alert", null, null);
        }

        private void Ustaw(Type t, string nazwa, Type typParametru, object wartosc)
        {
            MethodInfo m = t.GetMethods(Wszystkie | BindingFlags.FlattenHierarchy).FirstOrDefault(x => x.IsStatic && x.Name == nazwa
                && (typParametru == null ? x.GetParameters().Length == 0
                    : x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsAssignableFrom(typParametru)));
            try
            {
                if (m == null)
                    throw new MissingMethodException(t.FullName, nazwa);
                m.Invoke(null, typParametru == null ? new object[0] : new[] { wartosc });
            }
            catch (Exception e)
            {
                Bledy.Add(t.FullName + "." + nazwa + ": " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException.Message : e.Message));
            }
        }

        /// <summary>
        /// Wszystkie metody [InfraExecutable] klas, które da się utworzyć, wg modułu i opisu.
        /// </summary>
        public List<PozycjaMenu> DajPozycje()
        {
            List<PozycjaMenu> pozycje = new List<PozycjaMenu>();
            foreach (Type t in Typy().Where(t => t.IsClass && !t.ContainsGenericParameters && !(t.IsAbstract && !t.IsSealed)))
                foreach (MethodInfo m in t.GetMethods(Wszystkie | BindingFlags.DeclaredOnly))
                {
                    InfraExecutableAttribute ie = m.GetCustomAttributes<InfraExecutableAttribute>(false).FirstOrDefault();
                    if (ie != null && !m.ContainsGenericParameters)
                        pozycje.Add(new PozycjaMenu { Modul = ie.Modul ?? "", Opis = ie.Opis ?? m.Name, Klasa = t, Metoda = m });
                }
            return pozycje.OrderBy(p => p.Modul, StringComparer.CurrentCultureIgnoreCase)
                .ThenBy(p => p.Opis, StringComparer.CurrentCultureIgnoreCase).ToList();
        }

        /// <summary>
        /// Czy operator ma uprawnienia [InfraPerm] klasy i metody pozycji.
        /// </summary>
        public bool CzyDozwolona(PozycjaMenu p)
        {
            foreach (InfraPermAttribute ip in p.Klasa.GetCustomAttributes<InfraPermAttribute>(false).Concat(p.Metoda.GetCustomAttributes<InfraPermAttribute>(false)))
                if (upr == null || !upr.CzyUprawniony(ip.Modul, ip.Obszar, ip.Funkcja))
                    return false;
            return true;
        }

        /// <summary>
        /// Uruchamia pozycję: tworzy jej klasę (statyczne GetHandle/DajUchwyt, konstruktor z
        /// Uprawnienia albo bezparametrowy) i woła metodę. Bez uprawnienia zgłasza BrakUprawnienException;
        /// wyjątek metody przekazuje dalej bez opakowania.
        /// </summary>
        /// <param name="okno">Okno rodzica, podawane metodom, które go oczekują.</param>
        public object Wywolaj(PozycjaMenu p, IWin32Window okno)
        {
            if (!CzyDozwolona(p))
                throw new BrakUprawnienException("Brak uprawnień do funkcji: " + p.Opis);
            try
            {
                object obiekt = p.Metoda.IsStatic ? null : Utworz(p);
                return p.Metoda.Invoke(obiekt, Argumenty(p.Metoda.GetParameters(), p.Modul, okno));
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Uruchomienie po zalogowaniu (argumenty startu: opis pozycji menu i do trzech argumentów): argumenty trafiają
        /// do CntrlXOkresyRefleksja.poZalogowaniuUruchomArg1..3, pozycja jest wywołana; zwraca jej wynik
        /// (poZalogowaniuStringResult albo poZalogowaniuBoolResult), null gdy nie dała żadnego.
        /// </summary>
        public string UruchomPoZalogowaniu(string[] args)
        {
            PozycjaMenu p = DajPozycje().FirstOrDefault(x => x.Opis == args[0]);
            if (p == null)
                throw new ArgumentException("Nie ma pozycji menu: " + args[0]);
            Infra.XInfra.CntrlXOkresyRefleksja.poZalogowaniuUruchomArg1 = args.Length > 1 ? args[1] : null;
            Infra.XInfra.CntrlXOkresyRefleksja.poZalogowaniuUruchomArg2 = args.Length > 2 ? args[2] : null;
            Infra.XInfra.CntrlXOkresyRefleksja.poZalogowaniuUruchomArg3 = args.Length > 3 ? args[3] : null;
            Infra.XInfra.CntrlXOkresyRefleksja.poZalogowaniuStringResult = null;
            Infra.XInfra.CntrlXOkresyRefleksja.poZalogowaniuBoolResult = null;
            Wywolaj(p, null);
            bool? b = Infra.XInfra.CntrlXOkresyRefleksja.poZalogowaniuBoolResult;
            return Infra.XInfra.CntrlXOkresyRefleksja.poZalogowaniuStringResult ?? (b == null ? null : b.ToString());
        }

        private object Utworz(PozycjaMenu p)
        {
            Type t = p.Klasa;
            IEnumerable<MethodBase> sposoby = t.GetMethods(Wszystkie | BindingFlags.FlattenHierarchy)
                .Where(m => m.IsStatic && (m.Name == "GetHandle" || m.Name == "DajUchwyt" || m.Name == "Create") && t.IsAssignableFrom(m.ReturnType))
                .Cast<MethodBase>()
                .Concat(t.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
            // Pierwszy sposób, którego wszystkie parametry są znane (Uprawnienia, DostepBd, moduł);
            // wśród nich najpierw te, które biorą uprawnienia.
            MethodBase sposob = sposoby.Where(m => m.GetParameters().All(x => Znany(x)))
                .OrderByDescending(m => m.GetParameters().Any(x => x.ParameterType == typeof(Uprawnienia)))
                .ThenBy(m => m is ConstructorInfo ? 1 : 0).FirstOrDefault();
            if (sposob == null)
                throw new MissingMethodException("Nie umiem utworzyć klasy " + t.FullName);
            object[] arg = Argumenty(sposob.GetParameters(), p.Modul, null);
            return sposob is ConstructorInfo ? ((ConstructorInfo)sposob).Invoke(arg) : sposob.Invoke(null, arg);
        }

        private static bool Znany(ParameterInfo x)
        {
            return x.ParameterType == typeof(Uprawnienia) || x.ParameterType == typeof(DostepBd)
                || (x.ParameterType == typeof(string) && x.Name.Equals("modul", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Argumenty wg typu: uprawnienia, baza, okno rodzica, bool (tryb modalny) = true, moduł, reszta domyślna.
        /// </summary>
        private object[] Argumenty(ParameterInfo[] parametry, string modul, IWin32Window okno)
        {
            return parametry.Select(x =>
            {
                Type pt = x.ParameterType;
                if (pt == typeof(Uprawnienia)) return upr;
                if (pt == typeof(DostepBd)) return baza;
                if (pt.IsInstanceOfType(okno)) return okno;
                if (pt == typeof(bool)) return true;
                if (pt == typeof(string) && x.Name.Equals("modul", StringComparison.OrdinalIgnoreCase)) return modul;
                if (x.HasDefaultValue) return x.DefaultValue;
                return pt.IsValueType ? Activator.CreateInstance(pt) : null;
            }).ToArray();
        }
    }
}
