// Stand-in helper shared by the ComponentOne stand-ins (not served by any registry): resolves a
// data source and member to a list and its fields without the framework calls Mono lacks.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace C1.Pomocnicze
{
	internal static class Listy
	{
		/// <summary>A click on a row's header makes that row current, as C1's grids do (Mono's DataGridView only selects it).</summary>
		internal static void WierszNaglowka(DataGridView g, MouseEventArgs e)
		{
			DataGridView.HitTestInfo h = g.HitTest(e.X, e.Y);
			if (e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.None && h.Type == DataGridViewHitTestType.RowHeader && h.RowIndex >= 0 && (g.CurrentCell == null || g.CurrentCell.RowIndex != h.RowIndex))
				g.CurrentCell = g.Rows[h.RowIndex].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
		}

		/// <summary>The list a data source and member stand for (a DataView for a table), or null.</summary>
		internal static IList DajListe(object zrodlo, string czlonek)
		{
			if (zrodlo == null) return null;
			if (string.IsNullOrEmpty(czlonek))
			{
				IListSource ls = zrodlo as IListSource;
				if (ls != null && !(zrodlo is IList)) return ls.GetList() as IList ?? (zrodlo as DataSet != null && ((DataSet)zrodlo).Tables.Count > 0 ? ((DataSet)zrodlo).Tables[0].DefaultView : null);
				return zrodlo as IList ?? new object[] { zrodlo };
			}
			DataSet ds = zrodlo as DataSet;
			if (ds != null && ds.Tables.Contains(czlonek)) return ds.Tables[czlonek].DefaultView;
			try
			{
				IList l = ListBindingHelper.GetList(zrodlo, czlonek) as IList;
				if (l != null) return l;
			}
			catch (NotImplementedException) { }
			return new BindingSource(zrodlo, czlonek);
		}

		/// <summary>The fields of the list's items.</summary>
		internal static PropertyDescriptorCollection DajPola(IList lista)
		{
			if (lista == null) return new PropertyDescriptorCollection(null);
			ITypedList t = lista as ITypedList;
			if (t != null) return t.GetItemProperties(null);
			if (lista.Count > 0 && lista[0] != null) return TypeDescriptor.GetProperties(lista[0]);
			System.Reflection.PropertyInfo indeks = lista.GetType().GetProperty("Item", new[] { typeof(int) });
			if (indeks != null && indeks.PropertyType != typeof(object)) return TypeDescriptor.GetProperties(indeks.PropertyType);
			Type element = lista.GetType().GetElementType();
			return element != null ? TypeDescriptor.GetProperties(element) : new PropertyDescriptorCollection(null);
		}
	}
}
