// Lista rozwijana formularzy Infra: walidacja (pole wymagane, walidacja własna), tryb tylko do
// odczytu z kolorami, pozycja wybierana na start, opcjonalny przycisk szukania obok listy.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infra.Formy
{
	/// <summary>
	/// ComboBox z walidacją InfraFormExtender i trybem tylko do odczytu.
	/// </summary>
	public class InfraCombo : ComboBox, IKontrolkaDoWalidacji
	{
		/// <summary>
		/// Win32 left-button press and double-click messages; WndProc swallows them while the list
		/// is read-only.
		/// </summary>
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_LBUTTONDBLCLK = 0x0203;

		/// <summary>
		/// Created once in the constructor with this control. _NazwaPola and the validation methods
		/// below all go through this helper.
		/// </summary>
		private readonly PomocnikWalidacji walidacja;
		private bool wymagane = false;
		/// <summary>
		/// -1 means no item is picked on start. The value is applied whenever it is set and again
		/// after each data source change.
		/// </summary>
		private int pierwszaWartosc = -1;
		private string nullText = null;
		private bool readOnly = false;
		private Color readOnlyBackColor = SystemColors.Control;
		private Color readOnlyForeColor = SystemColors.WindowText;
		/// <summary>
		/// Editing colours saved when read-only mode is switched on. They stay null until then, so
		/// leaving read-only only restores colours that were actually saved.
		/// </summary>
		private Color? backColorEdycji;
		private Color? foreColorEdycji;
		private Button btnSzukaj;
		private bool btnSzukajVisible = false;

		/// <summary>Walidacja własna pola.</summary>
		public event ValidateControl _CustomValidation;

		/// <summary>Zmiana trybu tylko do odczytu.</summary>
		public event EventHandler ReadOnlyChanged;

		/// <summary>Kliknięcie przycisku szukania obok listy.</summary>
		public event EventHandler BtnSzukajClick;

		public InfraCombo()
		{
			walidacja = new PomocnikWalidacji(this);
		}

		#region właściwości

		/// <summary>Czy trzeba wybrać pozycję.</summary>
		[DefaultValue(false)]
		public bool _Wymagane
		{
			get { return wymagane; }
			set { wymagane = value; }
		}

		/// <summary>Nazwa pola w komunikatach walidacji.</summary>
		[DefaultValue("")]
		public string _NazwaPola
		{
			get { return walidacja.NazwaPola; }
			set { walidacja.NazwaPola = value ?? ""; }
		}

		/// <summary>
		/// Indeks pozycji wybieranej po podłączeniu danych (-1: żadna).
		/// </summary>
		[DefaultValue(-1)]
		public int _PierwszaWartosc
		{
			get { return pierwszaWartosc; }
			set
			{
				pierwszaWartosc = value;
				// Applied at once, so setting it after the data is bound still selects the item.
				UstawPierwszaWartosc();
			}
		}

		/// <summary>Tekst pokazywany, gdy nic nie wybrano.</summary>
		[DefaultValue(null)]
		public string NullText
		{
			get { return nullText; }
			set { nullText = value; }
		}

		/// <summary>
		/// Tylko do odczytu: lista nie rozwija się i nie przyjmuje klawiszy zmieniających wybór.
		/// </summary>
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return readOnly; }
			set
			{
				// Without this early return, setting true twice would save the read-only colours
				// as the editing colours, and the original ones would be lost.
				if (readOnly == value) return;
				readOnly = value;
				if (readOnly)
				{
					backColorEdycji = BackColor;
					foreColorEdycji = ForeColor;
					base.BackColor = readOnlyBackColor;
					base.ForeColor = readOnlyForeColor;
				}
				else
				{
					if (backColorEdycji != null) base.BackColor = backColorEdycji.Value;
					if (foreColorEdycji != null) base.ForeColor = foreColorEdycji.Value;
				}
				// The search button is usable only when the list is enabled and editable;
				// UlozPrzycisk applies the same rule.
				if (btnSzukaj != null) btnSzukaj.Enabled = Enabled && !readOnly;
				if (ReadOnlyChanged != null) ReadOnlyChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>Kolor tła w trybie tylko do odczytu.</summary>
		public Color ReadOnlyBackColor
		{
			get { return readOnlyBackColor; }
			set
			{
				readOnlyBackColor = value;
				// Outside read-only mode the colour is only stored. It takes effect on the next
				// switch to read-only.
				if (readOnly) base.BackColor = value;
			}
		}

		/// <summary>Kolor tekstu w trybie tylko do odczytu.</summary>
		public Color ReadOnlyForeColor
		{
			get { return readOnlyForeColor; }
			set
			{
				readOnlyForeColor = value;
				if (readOnly) base.ForeColor = value;
			}
		}

		/// <summary>Czy obok listy jest przycisk szukania.</summary>
		[DefaultValue(false)]
		public bool BtnSzukajVisible
		{
			get { return btnSzukajVisible; }
			set
			{
				btnSzukajVisible = value;
				UlozPrzycisk();
			}
		}

		#endregion

		#region przycisk szukania

		private void UlozPrzycisk()
		{
			// A hidden or parentless state only hides the button. It is created lazily, on the
			// first layout that has both the flag and a parent.
			if (!btnSzukajVisible || Parent == null)
			{
				if (btnSzukaj != null) btnSzukaj.Visible = false;
				return;
			}
			if (btnSzukaj == null)
			{
				btnSzukaj = new Button();
				btnSzukaj.Text = "...";
				btnSzukaj.TabStop = false;
				btnSzukaj.Click += delegate
				{
					if (BtnSzukajClick != null) BtnSzukajClick(this, EventArgs.Empty);
				};
			}
			// Moves the button when the list itself is moved to another container.
			if (btnSzukaj.Parent != Parent)
			{
				if (btnSzukaj.Parent != null) btnSzukaj.Parent.Controls.Remove(btnSzukaj);
				if (Parent is TableLayoutPanel)
				{
					// w komórce tabeli jest miejsce tylko na listę: przycisk leży w marginesie
					Controls.Add(btnSzukaj);
				}
				else
				{
					Parent.Controls.Add(btnSzukaj);
				}
			}
			// Inside the list the button sits just left of the arrow. For example, Width 200 and
			// Height 21 give a 21×21 button at x=158, leaving the last 21 pixels for the arrow.
			// Outside the list it is placed 2 px to the right of the list, at the same top.
			if (btnSzukaj.Parent == this)
			{
				btnSzukaj.Bounds = new Rectangle(Width - 2 * Height, 0, Height, Height);
			}
			else
			{
				btnSzukaj.Bounds = new Rectangle(Right + 2, Top, Height, Height);
			}
			btnSzukaj.Visible = Visible;
			btnSzukaj.Enabled = Enabled && !readOnly;
			// Keeps the button drawn above the list and its siblings.
			btnSzukaj.BringToFront();
		}

		/// <summary>
		/// Calls the layout unconditionally, because this is where the button is first created once
		/// a parent exists. The other handlers only re-layout an existing button.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			UlozPrzycisk();
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);
			if (btnSzukaj != null) UlozPrzycisk();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (btnSzukaj != null) UlozPrzycisk();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (btnSzukaj != null) UlozPrzycisk();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			if (btnSzukaj != null) UlozPrzycisk();
		}

		#endregion

		#region tylko do odczytu i pierwsza wartość

		protected override void WndProc(ref Message m)
		{
			// In read-only mode a click only gives focus, so the list cannot be opened or changed
			// with the mouse.
			if (readOnly && (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_LBUTTONDBLCLK))
			{
				Focus();
				return;
			}
			base.WndProc(ref m);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Tab, Enter and Escape still pass, so navigation and the form's Enter/Esc handling
			// keep working.
			if (readOnly && e.KeyCode != Keys.Tab && e.KeyCode != Keys.Enter && e.KeyCode != Keys.Escape)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				return;
			}
			base.OnKeyDown(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (readOnly)
			{
				e.Handled = true;
				return;
			}
			base.OnKeyPress(e);
		}

		protected override void OnDropDown(EventArgs e)
		{
			base.OnDropDown(e);
			// Closes the list straight away if it opens some other way while read-only.
			if (readOnly) DroppedDown = false;
		}

		protected override void OnDataSourceChanged(EventArgs e)
		{
			base.OnDataSourceChanged(e);
			// Binding replaces the items, so the start item is selected again.
			UstawPierwszaWartosc();
		}

		// Pole "Tabela.Kolumna" listy związanej z DataSet: .NET wiąże listę z tą tabelą, Mono - z samym DataSet (jedna
		// pozycja, SelectedValue daje wyjątek). Tu lista dostaje tabelę, a pole samą kolumnę.
		protected override void OnDisplayMemberChanged(EventArgs e)
		{
			string kolumna = KolumnaTabeli(DisplayMember);
			// Assigning the bare column name raises this override again. That second call finds no
			// dot and reaches base; the return skips base for the dotted name.
			if (kolumna != null) { DisplayMember = kolumna; return; }
			base.OnDisplayMemberChanged(e);
		}

		protected override void OnValueMemberChanged(EventArgs e)
		{
			string kolumna = KolumnaTabeli(ValueMember);
			if (kolumna != null) { ValueMember = kolumna; return; }
			base.OnValueMemberChanged(e);
		}

		private string KolumnaTabeli(string pole)
		{
			// For "Klienci.Nazwa" with a DataSet holding table Klienci, the source becomes that
			// table and "Nazwa" is returned. If the source already is table Klienci, "Nazwa" is
			// returned unchanged. In all other cases null is returned and the name is used as
			// given.
			int kropka = pole == null ? -1 : pole.IndexOf('.');
			if (kropka < 0) return null;
			string tabela = pole.Substring(0, kropka);
			System.Data.DataSet ds = DataSource as System.Data.DataSet;
			if (ds != null && ds.Tables.Contains(tabela)) DataSource = ds.Tables[tabela];
			else if (!(DataSource is System.Data.DataTable && ((System.Data.DataTable)DataSource).TableName == tabela)) return null;
			return pole.Substring(kropka + 1);
		}

		private void UstawPierwszaWartosc()
		{
			// Indexes at or above Count are skipped. With a data source, negative indexes are also
			// skipped; without one, -1 clears the selection. Other invalid values raise an
			// ArgumentException, which is ignored here.
			if (pierwszaWartosc < Items.Count && (DataSource == null || pierwszaWartosc >= 0))
			{
				try
				{
					SelectedIndex = pierwszaWartosc;
				}
				catch (ArgumentException)
				{
				}
			}
		}

		#endregion

		#region walidacja

		public bool _IsOk()
		{
			// In an editable list, typed text counts as a value even with no item selected. In
			// DropDownList only the selection counts.
			bool pusta = SelectedIndex < 0 && string.IsNullOrEmpty(Text);
			if (DropDownStyle == ComboBoxStyle.DropDownList) pusta = SelectedIndex < 0;
			return walidacja.Sprawdz(wymagane, pusta, null, _CustomValidation, this);
		}

		public void _ClearErrors()
		{
			walidacja.Wyczysc();
		}

		public string _GetDialogBoxErrorMessage()
		{
			return walidacja.Komunikat();
		}

		public Icon DajIkoneBledu()
		{
			return walidacja.Ikona;
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			// A read-only list is not validated on leave, because the user could not have changed
			// it.
			if (!readOnly) _IsOk();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				walidacja.Dispose();
				// A button placed inside the list is disposed by the base class along with its
				// child controls. One placed in the parent container has to be disposed here.
				if (btnSzukaj != null && btnSzukaj.Parent != this) btnSzukaj.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
