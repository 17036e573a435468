// Framework type (missing from the given parts): evaluation of arithmetic expressions with named
// variables (payroll formulas, report column formulas), done by the NCalc library.
// NuGet package CoreCLR-NCalc 2.2.113 (namespace NCalc, EvaluateOptions).
using System;
using System.Collections.Generic;
using NCalc;

namespace Infra.Obliczenia
{
    public static partial class Math2
    {
        /// <summary>
        /// Oblicza wartość wyrażenia; zmienne ze słownika (może być null).
        /// </summary>
        /// <exception cref="ArgumentException">Wyrażenie jest błędne.</exception>
        public static object ObliczWyrazenie(string wyrazenie, Dictionary<string, object> zmienne)
        {
            return ObliczWyrazenie(wyrazenie, zmienne, EvaluateOptions.None, null);
        }

        /// <summary>
        /// Oblicza wartość wyrażenia z opcjami; <paramref name="funkcje"/> (może być null) obsługuje
        /// funkcje spoza standardowych.
        /// </summary>
        /// <exception cref="ArgumentException">Wyrażenie jest błędne.</exception>
        public static object ObliczWyrazenie(string wyrazenie, Dictionary<string, object> zmienne,
            EvaluateOptions opcje, EvaluateFunctionHandler funkcje)
        {
            Expression e = Przygotuj(wyrazenie, zmienne, opcje);
            if (e.HasErrors())
                throw new ArgumentException("Błędne wyrażenie \"" + wyrazenie + "\": " + e.Error);
            if (funkcje != null)
                e.EvaluateFunction += funkcje;
            return e.Evaluate();
        }

        /// <summary>
        /// Sprawdza, czy wyrażenie jest poprawne i daje się obliczyć dla podanych zmiennych.
        /// </summary>
        public static bool SprawdzWyrazenie(string wyrazenie, Dictionary<string, object> zmienne)
        {
            try
            {
                Expression e = Przygotuj(wyrazenie, zmienne, EvaluateOptions.None);
                if (e.HasErrors())
                    return false;
                e.Evaluate();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static Expression Przygotuj(string wyrazenie, Dictionary<string, object> zmienne, EvaluateOptions opcje)
        {
            if (wyrazenie == null)
                throw new ArgumentNullException("wyrazenie");
            Expression e = new Expression(wyrazenie, opcje);
            if (zmienne != null)
                foreach (KeyValuePair<string, object> z in zmienne)
                    e.Parameters[z.Key] = z.Value;
            return e;
        }
    }
}
