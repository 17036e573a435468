// Framework type (missing from the given parts): the collection extension that the forms call as
// `rows.AsEnumerable().ForEach(r => ...)` through `using System.Linq.CustomExtensions;`
// (FrmWyborOsobAbs, FrmGrupyKontrachent_wWydruk).
using System.Collections.Generic;

namespace System.Linq.CustomExtensions
{
    /// <summary>
    /// Rozszerzenia kolekcji.
    /// </summary>
    public static class RozszerzeniaKolekcji
    {
        /// <summary>Wykonuje akcję dla każdego elementu, w kolejności wyliczania.</summary>
        public static void ForEach<T>(this IEnumerable<T> elementy, Action<T> akcja)
        {
            foreach (T element in elementy)
                akcja(element);
        }
    }
}
