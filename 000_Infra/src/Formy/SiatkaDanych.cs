// Siatka (DataGridView) związana z listą danych (DataTable przez BindingSource), w której użytkownik dopisuje
// wiersze w wierszu nowym, jak na .NET Framework. Na Mono siatka związana z listą gubi wiersz nowy: dodanie
// elementu do listy przesuwa pozycję, zanim siatka doda jego wiersz, więc siatka dodaje element drugi raz,
// zatwierdzając pierwszy pusty; zatwierdzenie komórki kończy cały wiersz i przechodzi do następnego; DataView
// zgłasza zatwierdzony wiersz jako dodany drugi raz. Tu wiersz nowy trwa, aż użytkownik przejdzie do innego
// wiersza (wiersz, w którym nic nie wpisano, znika), a pod nim stoi kolejny wiersz nowy. Pola wewnętrzne siatki Mono są czytane przez refleksję; gdzie ich
// nie ma (.NET Framework), siatka działa bez zmian.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Infra.Formy
{
	/// <summary>Siatka związana z listą, w której wiersz nowy działa pod Mono jak na .NET Framework.</summary>
	public class SiatkaDanych : DataGridView
	{
		const BindingFlags Ukryte = BindingFlags.Instance | BindingFlags.NonPublic;
		static readonly FieldInfo nowyWiersz = typeof(DataGridView).GetField("new_row_editing", Ukryte);
		static readonly FieldInfo wierszEdycji = typeof(DataGridView).GetField("editing_row", Ukryte);
		static readonly PropertyInfo wzorzecWiersza = typeof(DataGridView).GetProperty("RowTemplateFull", Ukryte);
		static readonly MethodInfo dodajWiersz = typeof(DataGridViewRowCollection).GetMethod("AddInternal", Ukryte, null, new[] { typeof(DataGridViewRow), typeof(bool) }, null);
		static readonly MethodInfo zmianaPozycji = typeof(DataGridView).GetMethod("OnListPositionChanged", Ukryte, null, new[] { typeof(object), typeof(EventArgs) }, null);
		static readonly MethodInfo zmianaListy = typeof(DataGridView).GetMethod("OnListChanged", Ukryte, null, new[] { typeof(object), typeof(ListChangedEventArgs) }, null);

		private bool dodawanie, wstrzymanaPozycja;
		private object[] wartosciPoczatkowe;
		private DataRow dodawany;
		private CurrencyManager menedzer;

		private bool Obejscie
		{
			get { return menedzer != null && nowyWiersz != null && wierszEdycji != null && wzorzecWiersza != null && dodajWiersz != null && zmianaListy != null && zmianaPozycji != null; }
		}

		/// <summary>Po związaniu z listą zmiany listy idą do siatki przez <see cref="ZmianaListy"/>.</summary>
		protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
		{
			if (menedzer != null)
			{
				menedzer.ListChanged -= ZmianaListy;
				menedzer.PositionChanged -= ZmianaPozycji;
			}
			menedzer = DataSource == null ? null : BindingContext[DataSource, DataMember] as CurrencyManager;
			if (Obejscie)
			{
				menedzer.ListChanged -= (ListChangedEventHandler)Delegate.CreateDelegate(typeof(ListChangedEventHandler), this, zmianaListy);
				menedzer.ListChanged += ZmianaListy;
				menedzer.PositionChanged -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), this, zmianaPozycji);
				menedzer.PositionChanged += ZmianaPozycji;
			}
			base.OnDataBindingComplete(e);
		}

		/// <summary>
		/// Pozycja listy idzie do siatki, gdy siatka pokazuje już element na tej pozycji: pierwszy element pustej listy
		/// zmienia pozycję przed dodaniem jego wiersza, a siatka weszłaby wtedy w wiersz nowy.
		/// </summary>
		private void ZmianaPozycji(object sender, EventArgs e)
		{
			if (wstrzymanaPozycja || !dodawanie && Rows.Count - (wierszEdycji.GetValue(this) == null ? 0 : 1) < menedzer.Count) return;
			zmianaPozycji.Invoke(this, new[] { sender, e });
		}

		/// <summary>Wiersz zatwierdzony w liście, który siatka już pokazuje, nie jest dodawany drugi raz.</summary>
		private void ZmianaListy(object sender, ListChangedEventArgs e)
		{
			DataRowView widok = e.ListChangedType == ListChangedType.ItemAdded && e.NewIndex >= 0 && e.NewIndex < menedzer.Count ? menedzer.List[e.NewIndex] as DataRowView : null;
			if (widok != null && dodawany != null && widok.Row == dodawany) return;
			// Lista wczytana na nowo nie ma już dopisywanego elementu: siatka staje pod nią z wierszem nowym.
			if (e.ListChangedType == ListChangedType.Reset) nowyWiersz.SetValue(this, false);
			zmianaListy.Invoke(this, new[] { sender, e });
		}

		/// <summary>Wejście w wiersz nowy dodaje do listy jeden element; pod jego wierszem staje kolejny wiersz nowy.</summary>
		protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
		{
			if (!Obejscie) { base.OnUserAddedRow(e); return; }
			if (dodawanie) { nowyWiersz.SetValue(this, true); return; }
			// Pierwszy element pustej listy: lista zmienia pozycję, zanim siatka doda jego wiersz; siatka nie śledzi
			// wtedy pozycji, a komórka bieżąca staje potem w kolumnie, w której użytkownik wszedł w wiersz.
			int kolumna = menedzer.Count == 0 ? Math.Max(CurrentCellAddress.X, 0) : -1;
			wstrzymanaPozycja = kolumna >= 0;
			dodawanie = true;
			try
			{
				base.OnUserAddedRow(e);
				// Mono nie zgłasza DefaultValuesNeeded: wartości domyślne elementu, jak przy wejściu w wiersz nowy na .NET.
				OnDefaultValuesNeeded(new DataGridViewRowEventArgs(Rows[NewRowIndex]));
			}
			finally
			{
				dodawanie = false;
				wstrzymanaPozycja = false;
			}
			DataRowView element = menedzer.Current as DataRowView;
			wartosciPoczatkowe = element == null ? null : element.Row.ItemArray;
			dodawany = element == null ? null : element.Row;
			DataGridViewRow wiersz = (DataGridViewRow)wzorzecWiersza.GetValue(this, null);
			wierszEdycji.SetValue(this, wiersz);
			dodajWiersz.Invoke(Rows, new object[] { wiersz, false });
			if (kolumna >= 0) CurrentCell = Rows[NewRowIndex - 1].Cells[kolumna];
		}

		/// <summary>Wyjście z wiersza nowego, w którym nic nie wpisano, usuwa jego element z listy.</summary>
		protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
		{
			if (Obejscie && dodawanie)
			{
				// Przesunięcie w trakcie dodawania elementu nie anuluje dodawanego wiersza.
				object edycja = nowyWiersz.GetValue(this);
				nowyWiersz.SetValue(this, false);
				try { return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick); }
				finally { nowyWiersz.SetValue(this, edycja); }
			}
			if (Obejscie && !IsCurrentCellDirty && !IsCurrentCellInEditMode && Pusty() && rowIndex >= 0 && rowIndex != NewRowIndex - 1 && (bool)nowyWiersz.GetValue(this))
			{
				nowyWiersz.SetValue(this, false);
				dodawanie = true;
				try { menedzer.CancelCurrentEdit(); }
				finally { dodawanie = false; }
				if (rowIndex > NewRowIndex) rowIndex = NewRowIndex;
			}
			try { return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick); }
			catch (Exception ex) when (Obejscie && dodawany != null && dodawany.RowState == DataRowState.Detached && !(ex is TargetInvocationException))
			{
				// Element, którego lista nie przyjmuje (np. pusty klucz), nie kończy programu: komunikat błędu, element odrzucony.
				nowyWiersz.SetValue(this, false);
				menedzer.CancelCurrentEdit();
				Infra.Standardy.OknaDialogowe.ErrorSzablon(FindForm(), ex);
				return false;
			}
		}

		/// <summary>Element wiersza nowego ma tylko wartości, z którymi powstał.</summary>
		private bool Pusty()
		{
			DataRowView element = menedzer.Position < 0 ? null : menedzer.Current as DataRowView;
			return element != null && element.IsNew && wartosciPoczatkowe != null && element.Row.ItemArray.SequenceEqual(wartosciPoczatkowe);
		}

		/// <summary>Siatka pokazuje tylko podane pola, pod podanymi nagłówkami. Ustawiane po każdym związaniu, bo Mono tworzy
		/// kolumny związanej siatki na nowo, gdy okno się pokazuje.</summary>
		public static void PokazujKolumny(DataGridView siatka, string[] pola, string[] naglowki)
		{
			siatka.DataBindingComplete += delegate
			{
				foreach (DataGridViewColumn c in siatka.Columns) { int k = Array.IndexOf(pola, c.Name); c.Visible = k >= 0; if (k >= 0) c.HeaderText = naglowki[k]; }
			};
		}

		/// <summary>Klik w nagłówek wiersza przenosi na ten wiersz bieżącą komórkę, jak na .NET Framework (Mono tylko go zaznacza).</summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			HitTestInfo h = HitTest(e.X, e.Y);
			if (e.Button == MouseButtons.Left && ModifierKeys == Keys.None && h.Type == DataGridViewHitTestType.RowHeader && h.RowIndex >= 0 && (CurrentCell == null || CurrentCell.RowIndex != h.RowIndex))
				CurrentCell = Rows[h.RowIndex].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
		}

		/// <summary>Przejście do innego wiersza zatwierdza dopisywany element listy.</summary>
		protected override void OnRowEnter(DataGridViewCellEventArgs e)
		{
			if (Obejscie && !dodawanie && e.RowIndex != NewRowIndex - 1 && (bool)nowyWiersz.GetValue(this))
			{
				nowyWiersz.SetValue(this, false);
				menedzer.EndCurrentEdit();
			}
			base.OnRowEnter(e);
		}

		/// <summary>Wyjście z siatki (np. do przycisku zapisu) zatwierdza dopisywany element, w którym coś wpisano, jak na .NET Framework.</summary>
		protected override void OnLeave(EventArgs e)
		{
			if (Obejscie && (bool)nowyWiersz.GetValue(this) && EndEdit() && !Pusty())
			{
				nowyWiersz.SetValue(this, false);
				try { menedzer.EndCurrentEdit(); }
				catch (Exception ex)
				{
					// Komórka bieżąca odrzuconego elementu przestaje być bieżąca, zanim jego wiersz zniknie z siatki.
					CurrentCell = null;
					menedzer.CancelCurrentEdit();
					Infra.Standardy.OknaDialogowe.ErrorSzablon(FindForm(), ex);
				}
			}
			base.OnLeave(e);
		}

		/// <summary>Kolumna listy pokazuje opis wartości i zapisuje wartość wybranego opisu (Mono pokazuje i zapisuje sam tekst).</summary>
		protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
		{
			DataGridViewComboBoxColumn lista = e.Column as DataGridViewComboBoxColumn;
			if (lista != null && lista.CellTemplate.GetType() == typeof(DataGridViewComboBoxCell))
			{
				object zrodlo = lista.DataSource;
				string opis = lista.DisplayMember, wartosc = lista.ValueMember;
				lista.CellTemplate = new KomorkaListy();
				lista.DataSource = zrodlo;
				lista.DisplayMember = opis;
				lista.ValueMember = wartosc;
			}
			base.OnColumnAdded(e);
		}

		/// <summary>Komórka listy, która tłumaczy wartość na opis (wyświetlanie) i opis na wartość (zapis).</summary>
		private class KomorkaListy : DataGridViewComboBoxCell
		{
			private object Znajdz(object szukana, string pole, string zwracane)
			{
				IList elementy = DataSource is IListSource ? ((IListSource)DataSource).GetList() : DataSource as IList;
				if (elementy == null || string.IsNullOrEmpty(DisplayMember) || string.IsNullOrEmpty(ValueMember)) return null;
				foreach (object element in elementy)
				{
					PropertyDescriptorCollection pola = TypeDescriptor.GetProperties(element);
					if (Convert.ToString(pola[pole].GetValue(element)) == Convert.ToString(szukana)) return pola[zwracane].GetValue(element);
				}
				return null;
			}

			protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
			{
				return Znajdz(value, ValueMember, DisplayMember) ?? base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
			}

			public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
			{
				return Znajdz(formattedValue, DisplayMember, ValueMember) ?? base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
			}
		}
	}
}
