// Lista obiektów do wiązania danych (źródło list rozwijanych i BindingSource) z sortowaniem
// po właściwości obiektu.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Infra.Formy
{
	/// <summary>
	/// BindingList obiektów z sortowaniem po dowolnej właściwości (np. po kliknięciu kolumny siatki).
	/// </summary>
	public class ObjectBindingList<T> : BindingList<T>
	{
		private bool posortowana = false;
		private PropertyDescriptor wlasciwoscSortowania;
		private ListSortDirection kierunekSortowania = ListSortDirection.Ascending;

		public ObjectBindingList()
		{
		}

		/// <summary>Lista z kopią podanych obiektów.</summary>
		public ObjectBindingList(IEnumerable<T> obiekty)
			: base(new List<T>(obiekty ?? new T[0]))
		{
		}

		protected override bool SupportsSortingCore
		{
			get { return true; }
		}

		protected override bool IsSortedCore
		{
			get { return posortowana; }
		}

		protected override PropertyDescriptor SortPropertyCore
		{
			get { return wlasciwoscSortowania; }
		}

		protected override ListSortDirection SortDirectionCore
		{
			get { return kierunekSortowania; }
		}

		protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
		{
			List<T> elementy = Items as List<T>;
			if (elementy == null || prop == null) return;
			Comparison<T> porownanie = delegate(T a, T b)
			{
				object wa = a == null ? null : prop.GetValue(a);
				object wb = b == null ? null : prop.GetValue(b);
				int wynik;
				// Null items and null values sort before non-null ones; values that are not
				// IComparable are compared by their ToString text in the current culture; a
				// descending sort only flips the sign of the result.
				if (wa == null) wynik = wb == null ? 0 : -1;
				else if (wb == null) wynik = 1;
				else if (wa is IComparable) wynik = ((IComparable)wa).CompareTo(wb);
				else wynik = string.Compare(wa.ToString(), wb.ToString(), StringComparison.CurrentCulture);
				return direction == ListSortDirection.Ascending ? wynik : -wynik;
			};
			// sortowanie stabilne: przy równych wartościach zostaje dotychczasowa kolejność
			List<KeyValuePair<int, T>> zIndeksem = new List<KeyValuePair<int, T>>();
			for (int i = 0; i < elementy.Count; i++) zIndeksem.Add(new KeyValuePair<int, T>(i, elementy[i]));
			// List.Sort is not stable on its own, so ties are broken by the original index:
			// ascending values [2a, 1, 2b] become [1, 2a, 2b].
			zIndeksem.Sort(delegate(KeyValuePair<int, T> x, KeyValuePair<int, T> y)
			{
				int w = porownanie(x.Value, y.Value);
				return w != 0 ? w : x.Key.CompareTo(y.Key);
			});
			// Items are written back into the same inner list, and a Reset event follows so bound
			// controls reread the whole list.
			for (int i = 0; i < elementy.Count; i++) elementy[i] = zIndeksem[i].Value;
			wlasciwoscSortowania = prop;
			kierunekSortowania = direction;
			posortowana = true;
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		protected override void RemoveSortCore()
		{
			// The current order is left as it is; only the state reported by IsSortedCore and
			// SortPropertyCore is cleared, and the direction keeps its last value.
			posortowana = false;
			wlasciwoscSortowania = null;
		}
	}
}
