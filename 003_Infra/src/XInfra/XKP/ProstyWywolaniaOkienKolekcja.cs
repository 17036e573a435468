/*
 * Keeps window-call elements in a dictionary keyed by each element's IDElementKolekcji. The class
 * exposes adding, a count, enumeration of the elements and lookup by that id.
 */
using Infra.XInfra.XKP;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infra.XInfra.XKP
{
    public class ProstyWywolaniaOkienKolekcja : IWywolaniaOkienKolekcja
    {
        private Dictionary<string, IWywolaniaOkienElementKolekcji> slownik = new Dictionary<string, IWywolaniaOkienElementKolekcji>();
        #region IWywolaniaOkienKolekcja Members

        public void Add(IWywolaniaOkienElementKolekcji elementkolekcji)
        {
            // Adding an element whose id is already present throws ArgumentException. A null id
            // throws ArgumentNullException.
            this.slownik.Add(elementkolekcji.IDElementKolekcji, elementkolekcji);
        }

        public int Count
        {
            get { return this.slownik.Count; }
        }
        public IEnumerable<IWywolaniaOkienElementKolekcji> Values
        {
            get { return this.slownik.Values; }
        }
        /// <summary>
        /// An unknown id throws KeyNotFoundException instead of returning null.
        /// </summary>
        public IWywolaniaOkienElementKolekcji this[string idelementkolekcji]
        {
            get 
            {
                return slownik[idelementkolekcji];
            }
        }

        #endregion
    }
}
