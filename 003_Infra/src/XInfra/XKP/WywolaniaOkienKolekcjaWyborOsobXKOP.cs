/*
 * Holds window-call entries keyed by their IDElementKolekcji in a SortedList, so lookups and
 * enumeration follow the sorted order of the ID strings. Each ID can be added only once.
 */
using System.Collections.Generic;

namespace Infra.XInfra.XKP
{
    public class WywolaniaOkienKolekcjaWyborOsobXKOP : WywolaniaOkienKolekcja
    {
        #region atrybuty

        System.Collections.Generic.SortedList<string, IWywolaniaOkienElementKolekcji> sortedlist = null;
        System.Collections.Hashtable ht = null;

        #endregion

        #region metody

        public WywolaniaOkienKolekcjaWyborOsobXKOP()
        {
            sortedlist = new System.Collections.Generic.SortedList<string, IWywolaniaOkienElementKolekcji>();
            ht = new System.Collections.Hashtable();
        }
        public override IWywolaniaOkienElementKolekcji this[string idelementkolekcji]
        {
            get
            {
                // An ID that was never added throws KeyNotFoundException.
                return sortedlist[idelementkolekcji] as IWywolaniaOkienElementKolekcji;
            }
        }
        public override void Add(IWywolaniaOkienElementKolekcji elementkolekcji)
        {
            // A repeated ID throws ArgumentException and a null ID throws ArgumentNullException,
            // so the list is left unchanged.
            sortedlist.Add(elementkolekcji.IDElementKolekcji, elementkolekcji);
        }
        public override int Count
        {
            get { return sortedlist.Count; }
        }
        public override IEnumerable<IWywolaniaOkienElementKolekcji> Values
        {
            // Entries come back in the sorted order of their IDs, not in the order they were
            // added.
            get { return sortedlist.Values as IEnumerable<IWywolaniaOkienElementKolekcji>; }
        }

        #endregion
    }
}
