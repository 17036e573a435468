// Atrybuty, którymi kod oznacza zadania dla menu programu (InfraExecutable, InfraPerm) oraz klasy,
// które przy starcie dostają wspólne połączenie (InitDb), uprawnienia operatora (InitUpr),
// wymaganą wersję bazy (DbVersion) i alerty uruchamiane przy starcie (InfraAlert).
// AllowMultiple: części jednej klasy (partial, w kilku plikach) powtarzają te same atrybuty.
using System;

namespace Infra.Formy
{
    /// <summary>
    /// Oznacza klasę kontrolera i jej metody jako pozycje menu programu: moduł (podmenu) i opis pozycji.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
    public sealed class InfraExecutableAttribute : Attribute
    {
        /// <summary>Moduł, w którego podmenu pozycja się pojawia.</summary>
        public string Modul { get; private set; }

        /// <summary>Opis pozycji w menu.</summary>
        public string Opis { get; private set; }

        public InfraExecutableAttribute(string modul, string opis)
        {
            Modul = modul;
            Opis = opis;
        }
    }

    /// <summary>
    /// Uprawnienie wymagane do uruchomienia pozycji menu: ścieżka moduł/obszar/funkcja sprawdzana
    /// przez Uprawnienia.CzyUprawniony.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
    public sealed class InfraPermAttribute : Attribute
    {
        public string Modul { get; private set; }
        public string Obszar { get; private set; }
        public string Funkcja { get; private set; }

        public InfraPermAttribute(string modul, string obszar, string funkcja)
        {
            Modul = modul;
            Obszar = obszar;
            Funkcja = funkcja;
        }
    }

    /// <summary>
    /// Klasa ma statyczną metodę SetBaza(DostepBd), wołaną przy starcie ze wspólnym połączeniem.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class InitDbAttribute : Attribute
    {
    }

    /// <summary>
    /// Klasa ma statyczną metodę SetUprawnienia(Uprawnienia), wołaną przy starcie z uprawnieniami operatora.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class InitUprAttribute : Attribute
    {
    }

    /// <summary>
    /// Wersja bazy danych (główna, podrzędna), której klasa wymaga. Nazwa bez przyrostka Attribute,
    /// bo kod odwołuje się do typu Infra.Formy.DbVersion (using DbVersion = Infra.Formy.DbVersion).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class DbVersion : Attribute
    {
        public int Glowna { get; private set; }
        public int Podrzedna { get; private set; }

        public DbVersion(int glowna, int podrzedna)
        {
            Glowna = glowna;
            Podrzedna = podrzedna;
        }
    }

    /// <summary>
    /// Klasa ma statyczną metodę Alert(), uruchamianą po starcie programu.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class InfraAlertAttribute : Attribute
    {
    }
}
