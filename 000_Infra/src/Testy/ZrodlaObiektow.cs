// Framework types (missing from the given parts): object sources for Infra.Testy.IoC. A creating
// source holds one factory per type and builds a new object on every request.
using System;
using System.Collections.Generic;

namespace Infra.Testy.ZrodlaObiektow
{
    /// <summary>
    /// Źródło obiektów dla <see cref="Infra.Testy.IoC"/>.
    /// </summary>
    public interface IZrodloObiektow
    {
        /// <summary>Czy źródło dostarcza obiekt danego typu.</summary>
        bool CzyDostarcza(Type typ);

        /// <summary>Daje obiekt danego typu.</summary>
        object Pobierz(Type typ);
    }

    /// <summary>
    /// Źródło tworzące: dla każdego typu zarejestrowana jest fabryka, wywoływana przy każdym
    /// pobraniu (każde pobranie daje nowy obiekt).
    /// </summary>
    public class TworzaceZrodloObiektow : IZrodloObiektow
    {
        private readonly Dictionary<Type, Func<object>> fabryki = new Dictionary<Type, Func<object>>();

        /// <summary>
        /// Rejestruje fabrykę obiektów typu T. Wcześniejsza rejestracja tego typu jest zastępowana.
        /// </summary>
        public void RejestrujTyp<T>(Func<T> fabryka)
        {
            if (fabryka == null)
                throw new ArgumentNullException("fabryka");
            lock (fabryki)
            {
                fabryki[typeof(T)] = () => fabryka();
            }
        }

        /// <summary>Tworzy obiekt typu T zarejestrowaną fabryką.</summary>
        /// <exception cref="InvalidOperationException">Typ nie jest zarejestrowany.</exception>
        public T Pobierz<T>()
        {
            return (T)Pobierz(typeof(T));
        }

        /// <summary>Czy typ jest zarejestrowany.</summary>
        public bool CzyDostarcza(Type typ)
        {
            lock (fabryki)
            {
                return fabryki.ContainsKey(typ);
            }
        }

        /// <summary>Tworzy obiekt danego typu zarejestrowaną fabryką.</summary>
        public object Pobierz(Type typ)
        {
            Func<object> fabryka;
            lock (fabryki)
            {
                if (!fabryki.TryGetValue(typ, out fabryka))
                    throw new InvalidOperationException("Typ " + typ.FullName + " nie jest zarejestrowany w źródle obiektów.");
            }
            return fabryka();
        }
    }
}
