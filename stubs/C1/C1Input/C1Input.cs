// Stand-in for ComponentOne C1Input (not served by any registry): C1TextBox, C1DateEdit and
// C1NumericEdit built on a TextBox. The control keeps a typed Value (DBNull when empty), shows it
// with the display format and edits it with the edit format, parses the text back into Value on
// validation, reports parse errors, and offers drop-down, modal and up/down buttons.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
	public enum FormatTypeEnum
	{
		DefaultFormat, UseEvent, CustomFormat, GeneralNumber, Currency, FixedPoint, StandardNumber, Percent, Scientific,
		Integer, Hexadecimal, YesNo, TrueFalse, OnOff, GeneralDate, LongDate, MediumDate, ShortDate, LongTime, MediumTime,
		ShortTime, ShortDateShortTime, ExtendedDate,
		/// <summary>Numeric input without formatting: the value shows as entered.</summary>
		NumericInput
	}

	/// <summary>Which settings of a FormatInfo come from the control instead of the FormatInfo itself.</summary>
	[Flags]
	public enum FormatInfoInheritFlags
	{
		None = 0, FormatType = 1, CustomFormat = 2, NullText = 4, EmptyAsNull = 8, TrimStart = 16, TrimEnd = 32,
		DateFormat = 64, EoFormat = 128, CaseSensitive = 256, All = 511
	}

	[Flags]
	public enum DropDownControlButtonFlags { None = 0, UpDown = 1, DropDown = 2, Modal = 4, Custom = 8, All = 15 }

	[Flags]
	public enum NumericInputKeyFlags { None = 0, Minus = 1, Plus = 2, Decimal = 4, X = 8, F9 = 16, Math = 32, Default = 7, All = 63 }

	public enum ValueChangedBehaviorEnum { Default, FireOnAnyChange }

	/// <summary>How a value is turned into text (and back) for display or for editing.</summary>
	public class FormatInfo
	{
		internal C1TextBox Wlasciciel;
		FormatTypeEnum formatType;
		string customFormat = "", nullText = "";
		bool emptyAsNull, trimStart, trimEnd;

		internal FormatInfo(C1TextBox wlasciciel) { Wlasciciel = wlasciciel; Inherit = FormatInfoInheritFlags.All; }

		public FormatInfoInheritFlags Inherit { get; set; }

		public FormatTypeEnum FormatType
		{
			get { return (Inherit & FormatInfoInheritFlags.FormatType) != 0 && Wlasciciel != null ? Wlasciciel.FormatType : formatType; }
			set { formatType = value; Inherit &= ~FormatInfoInheritFlags.FormatType; Wlasciciel?.Odswiez(); }
		}

		public string CustomFormat
		{
			get { return ((Inherit & FormatInfoInheritFlags.CustomFormat) != 0 || customFormat.Length == 0) && Wlasciciel != null ? Wlasciciel.CustomFormat : customFormat; }
			set { customFormat = value ?? ""; Inherit &= ~FormatInfoInheritFlags.CustomFormat; Wlasciciel?.Odswiez(); }
		}

		public string NullText
		{
			get { return (Inherit & FormatInfoInheritFlags.NullText) != 0 && Wlasciciel != null ? Wlasciciel.NullText : nullText; }
			set { nullText = value ?? ""; Inherit &= ~FormatInfoInheritFlags.NullText; Wlasciciel?.Odswiez(); }
		}

		public bool EmptyAsNull
		{
			get { return (Inherit & FormatInfoInheritFlags.EmptyAsNull) != 0 && Wlasciciel != null ? Wlasciciel.EmptyAsNull : emptyAsNull; }
			set { emptyAsNull = value; Inherit &= ~FormatInfoInheritFlags.EmptyAsNull; }
		}

		public bool TrimStart
		{
			get { return (Inherit & FormatInfoInheritFlags.TrimStart) != 0 && Wlasciciel != null ? Wlasciciel.TrimStart : trimStart; }
			set { trimStart = value; Inherit &= ~FormatInfoInheritFlags.TrimStart; }
		}

		public bool TrimEnd
		{
			get { return (Inherit & FormatInfoInheritFlags.TrimEnd) != 0 && Wlasciciel != null ? Wlasciciel.TrimEnd : trimEnd; }
			set { trimEnd = value; Inherit &= ~FormatInfoInheritFlags.TrimEnd; }
		}

		/// <summary>The .NET format string of the FormatType (null for the value's own ToString).</summary>
		internal string WzorzecNet()
		{
			switch (FormatType)
			{
				case FormatTypeEnum.CustomFormat: return string.IsNullOrEmpty(CustomFormat) ? null : CustomFormat;
				case FormatTypeEnum.GeneralNumber: return "G";
				case FormatTypeEnum.Currency: return "C";
				case FormatTypeEnum.FixedPoint: return "F";
				case FormatTypeEnum.StandardNumber: return "N";
				case FormatTypeEnum.Percent: return "P";
				case FormatTypeEnum.Scientific: return "E";
				case FormatTypeEnum.Integer: return "0";
				case FormatTypeEnum.Hexadecimal: return "X";
				case FormatTypeEnum.GeneralDate: return "G";
				case FormatTypeEnum.LongDate: return "D";
				case FormatTypeEnum.MediumDate: return "dd-MMM-yy";
				case FormatTypeEnum.ShortDate: return "d";
				case FormatTypeEnum.LongTime: return "T";
				case FormatTypeEnum.MediumTime: return "hh:mm tt";
				case FormatTypeEnum.ShortTime: return "t";
				case FormatTypeEnum.ShortDateShortTime: return "g";
				case FormatTypeEnum.ExtendedDate: return "d";
				default: return null;
			}
		}
	}

	/// <summary>What the control does when its text cannot be turned into a value.</summary>
	public class ErrorInfo
	{
		public ErrorInfo() { ShowErrorMessage = true; CanLoseFocus = false; ErrorMessageCaption = ""; ErrorMessage = ""; }
		public string ErrorMessage { get; set; }
		public string ErrorMessageCaption { get; set; }
		public bool ShowErrorMessage { get; set; }
		public bool BeepOnError { get; set; }
		public bool CanLoseFocus { get; set; }
		/// <summary>When set, errors are shown with it next to the control instead of in a message box.</summary>
		public ErrorProvider ErrorProvider { get; set; }
	}

	/// <summary>Images of the control's buttons.</summary>
	public class DropDownButtonImages
	{
		internal Action Zmiana;
		Image drop, modal, up, down;
		public Image DropImage { get { return drop; } set { drop = value; Zmiana?.Invoke(); } }
		public Image ModalImage { get { return modal; } set { modal = value; Zmiana?.Invoke(); } }
		public Image UpImage { get { return up; } set { up = value; Zmiana?.Invoke(); } }
		public Image DownImage { get { return down; } set { down = value; Zmiana?.Invoke(); } }
	}

	/// <summary>The input mask: EditMask (as in MaskedTextBox: 0 digit, 9 optional digit, L letter, literals) and the prompt character.</summary>
	public class MaskInfo
	{
		internal Action Zmiana;
		string editMask = "";
		char promptChar = '_';
		public string EditMask { get { return editMask; } set { editMask = value ?? ""; Zmiana?.Invoke(); } }
		public char PromptChar { get { return promptChar; } set { promptChar = value; Zmiana?.Invoke(); } }
	}

	public delegate void FormatEventHandler(object sender, FormatEventArgs e);
	public delegate void ParseEventHandler(object sender, ParseEventArgs e);

	/// <summary>Asks for the text of a value (FormatType UseEvent).</summary>
	public class FormatEventArgs : EventArgs
	{
		public FormatEventArgs(object value, string text) { Value = value; Text = text; }
		public object Value { get; private set; }
		public string Text { get; set; }
	}

	/// <summary>Asks for the value of a text (FormatType UseEvent).</summary>
	public class ParseEventArgs : EventArgs
	{
		public ParseEventArgs(string text, object value) { Text = text; Value = value; Succeeded = true; }
		public string Text { get; private set; }
		public object Value { get; set; }
		public bool Succeeded { get; set; }
	}

	/// <summary>A text box holding a typed value.</summary>
	public class C1TextBox : TextBox, ISupportInitialize, ICustomTypeDescriptor
	{
		AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
		string ICustomTypeDescriptor.GetClassName() { return TypeDescriptor.GetClassName(this, true); }
		string ICustomTypeDescriptor.GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
		TypeConverter ICustomTypeDescriptor.GetConverter() { return TypeDescriptor.GetConverter(this, true); }
		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(this, true); }
		object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return TypeDescriptor.GetEvents(this, true); }
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() { return TypeDescriptor.GetProperties(this, true); }
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) { return TypeDescriptor.GetProperties(this, attributes, true); }
		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }

		object value = DBNull.Value;
		Type dataType = typeof(string);
		FormatTypeEnum formatType = FormatTypeEnum.DefaultFormat;
		string customFormat = "", nullText = "";
		bool ustawianieTekstu;
		bool tekstZmieniony;
		bool bladPokazany; // the invalid text's message was shown (once for each text the user types)
		readonly FormatInfo displayFormat, editFormat;
		readonly ErrorInfo errorInfo = new ErrorInfo();
		readonly MaskInfo maskInfo = new MaskInfo();
		MaskedTextProvider maska;
		CultureInfo kultura = CultureInfo.CurrentCulture;

		public C1TextBox()
		{
			displayFormat = new FormatInfo(this);
			editFormat = new FormatInfo(this);
			maskInfo.Zmiana = UtworzMaske;
		}

		/// <summary>The input mask; while it is set, typed characters fill its positions.</summary>
		public MaskInfo MaskInfo { get { return maskInfo; } }

		/// <summary>Start of the designer's initialization (layout held until EndInit).</summary>
		public void BeginInit() { SuspendLayout(); }

		/// <summary>End of the designer's initialization.</summary>
		public void EndInit() { ResumeLayout(false); }

		void UtworzMaske()
		{
			maska = null;
			if (maskInfo.EditMask.Length == 0) return;
			try { maska = new MaskedTextProvider(maskInfo.EditMask, kultura) { PromptChar = maskInfo.PromptChar, ResetOnPrompt = true, SkipLiterals = true }; }
			catch (ArgumentException) { maska = null; }
		}

		/// <summary>Puts the text into the mask's positions and shows the mask's text.</summary>
		void UstawTekstMaski(string tekst)
		{
			if (maska == null) return;
			maska.Clear();
			int dummy; MaskedTextResultHint podpowiedz;
			if (!string.IsNullOrEmpty(tekst) && !maska.Set(tekst, out dummy, out podpowiedz))
				for (int i = 0, poz = 0; i < tekst.Length && poz < maska.Length; i++)
				{
					poz = maska.FindEditPositionFrom(poz, true);
					if (poz < 0) break;
					if (tekst[i] == maska.PromptChar || maska.Replace(tekst[i], poz)) poz++;
				}
			ustawianieTekstu = true;
			try { base.Text = maska.ToDisplayString(); }
			finally { ustawianieTekstu = false; }
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (maska != null && !ReadOnly && !e.Handled)
			{
				UstawTekstMaskiJesliTrzeba();
				int poz = SelectionStart;
				if (e.KeyChar == '\b')
				{
					int p = SelectionLength > 0 ? poz : maska.FindEditPositionFrom(Math.Max(poz - 1, 0), false);
					if (p >= 0) { maska.Replace(maska.PromptChar, p); PokazMaske(p); }
					e.Handled = true;
				}
				else if (!char.IsControl(e.KeyChar))
				{
					int p = maska.FindEditPositionFrom(poz, true);
					if (p >= 0 && maska.VerifyChar(e.KeyChar, p, out MaskedTextResultHint h) && maska.Replace(e.KeyChar, p)) PokazMaske(p + 1);
					e.Handled = true;
				}
			}
			base.OnKeyPress(e);
		}

		void UstawTekstMaskiJesliTrzeba()
		{
			if (maska != null && base.Text != maska.ToDisplayString()) UstawTekstMaski(base.Text);
		}

		void PokazMaske(int kursor)
		{
			base.Text = maska.ToDisplayString();
			SelectionStart = Math.Min(Math.Max(kursor, 0), base.Text.Length);
			SelectionLength = 0;
		}

		public event EventHandler ValueChanged;
		public event ConvertEventHandler BindingFormatting;
		public event ConvertEventHandler BindingParsing;
		public event FormatEventHandler Formatting;
		public event ParseEventHandler Parsing;
		/// <summary>Raised after the text was turned into a value (Succeeded tells whether it could be).</summary>
		public event ParseEventHandler Parsed;

		/// <summary>The value; DBNull.Value when empty. Setting it shows its formatted text.</summary>
		[Bindable(true)]
		public object Value
		{
			get { return value; }
			set
			{
				object nowa = value ?? DBNull.Value;
				if (nowa != DBNull.Value && dataType != null && !dataType.IsInstanceOfType(nowa))
				{
					object k;
					if (Konwertuj(nowa, out k)) nowa = k;
				}
				bool zmiana = !Equals(this.value, nowa);
				this.value = nowa;
				if (!TextDetached) PokazWartosc();
				tekstZmieniony = false;
				if (zmiana) OnValueChanged(EventArgs.Empty);
			}
		}

		/// <summary>The text; set from code, it is also parsed into Value (when it is a valid value).</summary>
		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				if (ustawianieTekstu || TextDetached || displayFormat == null) return;
				object v;
				if (Parsuj(value ?? "", Focused ? editFormat : displayFormat, out v))
				{
					tekstZmieniony = false;
					if (!Equals(this.value, v)) { this.value = v; OnValueChanged(EventArgs.Empty); }
				}
			}
		}

		public bool ValueIsDbNull
		{
			get
			{
				// A text emptied in the control and not yet parsed into Value counts as null where the format reads an empty text so.
				object v;
				if (tekstZmieniony && !TextDetached && base.Text.Length == 0 && Parsuj("", Focused ? editFormat : displayFormat, out v)) return v == DBNull.Value;
				return value == null || value == DBNull.Value;
			}
			set { if (value) Value = DBNull.Value; }
		}

		/// <summary>The type of Value; the text is parsed into it.</summary>
		public Type DataType
		{
			get { return dataType; }
			set
			{
				dataType = value ?? typeof(string);
				// The value held takes the new type (as the Value setter converts).
				object k;
				if (this.value != null && this.value != DBNull.Value && !dataType.IsInstanceOfType(this.value) && Konwertuj(this.value, out k)) this.value = k;
			}
		}

		public FormatTypeEnum FormatType { get { return formatType; } set { formatType = value; Odswiez(); } }
		public string CustomFormat { get { return customFormat; } set { customFormat = value ?? ""; Odswiez(); } }
		public string NullText { get { return nullText; } set { nullText = value ?? ""; Odswiez(); } }
		public bool EmptyAsNull { get; set; }
		public bool TrimStart { get; set; }
		public bool TrimEnd { get; set; }
		public string EditMask { get { return maskInfo.EditMask; } set { maskInfo.EditMask = value; } }
		/// <summary>When true, Text and Value are independent of each other.</summary>
		public bool TextDetached { get; set; }
		/// <summary>
		/// DisableOnNoData is only stored in this stub and never read, so the control stays enabled
		/// without data. In C1Input, the control is disabled when it has no data.
		/// </summary>
		public bool DisableOnNoData { get; set; }
		public ValueChangedBehaviorEnum ValueChangedBehavior { get; set; }
		public FormatInfo DisplayFormat { get { return displayFormat; } }
		public FormatInfo EditFormat { get { return editFormat; } }
		public ErrorInfo ErrorInfo { get { return errorInfo; } }

		/// <summary>Culture id used to format and parse.</summary>
		public int Culture
		{
			get { return kultura.LCID; }
			set { kultura = (CultureInfo)new CultureInfo(value).Clone(); Odswiez(); }
		}

		public CultureInfo CultureInfo
		{
			get { return kultura; }
			set { kultura = value ?? CultureInfo.CurrentCulture; Odswiez(); }
		}

		protected virtual void OnValueChanged(EventArgs e) { if (ValueChanged != null) ValueChanged(this, e); }

		/// <summary>Shows Value with the edit format while focused, otherwise with the display format.</summary>
		internal void Odswiez()
		{
			if (!TextDetached) PokazWartosc();
		}

		void PokazWartosc()
		{
			ustawianieTekstu = true;
			try { base.Text = Formatuj(value, Focused && !ReadOnly ? editFormat : displayFormat); }
			finally { ustawianieTekstu = false; }
		}

		/// <summary>The text of a value in the given format.</summary>
		protected virtual string Formatuj(object v, FormatInfo fi)
		{
			if (fi.FormatType == FormatTypeEnum.UseEvent && Formatting != null)
			{
				FormatEventArgs a = new FormatEventArgs(v, v == null || v == DBNull.Value ? fi.NullText : Convert.ToString(v, kultura));
				Formatting(this, a);
				return a.Text ?? "";
			}
			if (v == null || v == DBNull.Value) return fi.NullText;
			if (v is bool)
			{
				bool b = (bool)v;
				if (fi.FormatType == FormatTypeEnum.YesNo) return b ? "Yes" : "No";
				if (fi.FormatType == FormatTypeEnum.OnOff) return b ? "On" : "Off";
				return b ? "True" : "False";
			}
			string wzorzec = fi.WzorzecNet();
			IFormattable f = v as IFormattable;
			if (f != null && wzorzec != null)
			{
				try { return f.ToString(wzorzec, kultura); }
				catch (FormatException) { }
			}
			return Convert.ToString(v, kultura);
		}

		/// <summary>Turns a value of another type into DataType.</summary>
		bool Konwertuj(object v, out object wynik)
		{
			wynik = v;
			string s = v as string;
			if (s != null) return Parsuj(s, editFormat, out wynik);
			try
			{
				Type t = Nullable.GetUnderlyingType(dataType) ?? dataType;
				wynik = Convert.ChangeType(v, t, kultura);
				return true;
			}
			catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException) { return false; }
		}

		/// <summary>The value of a text in the given format; false if it is not one.</summary>
		protected virtual bool Parsuj(string tekst, FormatInfo fi, out object wynik)
		{
			wynik = DBNull.Value;
			if (fi.TrimStart) tekst = tekst.TrimStart();
			if (fi.TrimEnd) tekst = tekst.TrimEnd();
			if (fi.FormatType == FormatTypeEnum.UseEvent && Parsing != null)
			{
				ParseEventArgs a = new ParseEventArgs(tekst, tekst);
				Parsing(this, a);
				wynik = a.Value ?? DBNull.Value;
				return a.Succeeded;
			}
			Type t = Nullable.GetUnderlyingType(dataType) ?? dataType;
			if (tekst.Length == 0 || tekst == fi.NullText && fi.NullText.Length > 0)
			{
				if (t == typeof(string) && !fi.EmptyAsNull && !EmptyAsNull && tekst.Length == 0) { wynik = ""; return true; }
				wynik = DBNull.Value;
				return true;
			}
			if (t == typeof(string)) { wynik = tekst; return true; }
			if (t == typeof(DateTime))
			{
				DateTime d;
				string wz = fi.WzorzecNet();
				if (wz != null && DateTime.TryParseExact(tekst, wz, kultura, DateTimeStyles.AllowWhiteSpaces, out d)
					|| DateTime.TryParse(tekst, kultura, DateTimeStyles.AllowWhiteSpaces, out d))
				{
					// A time format shows no date: the text changes only the time of the current value.
					bool bezDaty = wz != null && (wz == "T" || wz == "t" || wz.Length > 1 && wz.IndexOfAny(new[] { 'd', 'M', 'y' }) < 0);
					if (bezDaty && value is DateTime) d = ((DateTime)value).Date + d.TimeOfDay;
					wynik = d; return true;
				}
				return false;
			}
			if (t == typeof(TimeSpan))
			{
				TimeSpan ts;
				if (TimeSpan.TryParse(tekst, kultura, out ts)) { wynik = ts; return true; }
				return false;
			}
			if (t == typeof(bool))
			{
				string s = tekst.Trim().ToLowerInvariant();
				if (s == "true" || s == "yes" || s == "on" || s == "1" || s == "tak") { wynik = true; return true; }
				if (s == "false" || s == "no" || s == "off" || s == "0" || s == "nie") { wynik = false; return true; }
				return false;
			}
			if (t.IsPrimitive || t == typeof(decimal))
			{
				string s = tekst.Replace(kultura.NumberFormat.CurrencySymbol, "").Replace(kultura.NumberFormat.PercentSymbol, "").Trim();
				decimal d;
				if (!decimal.TryParse(s, NumberStyles.Any, kultura, out d)) return false;
				if (fi.FormatType == FormatTypeEnum.Percent) d /= 100;
				try { wynik = Convert.ChangeType(d, t, kultura); return true; }
				catch (OverflowException) { return false; }
			}
			try { wynik = TypeDescriptor.GetConverter(t).ConvertFromString(null, kultura, tekst); return true; }
			catch (Exception ex) when (ex is FormatException || ex is NotSupportedException || ex is ArgumentException) { return false; }
		}

		/// <summary>Parses the current text into Value; false (and the error shown) if it is not a valid value.</summary>
		public bool UpdateValueWithCurrentText()
		{
			if (TextDetached) return true;
			object v;
			bool udane = Parsuj(base.Text, Focused ? editFormat : displayFormat, out v);
			if (Parsed != null) Parsed(this, new ParseEventArgs(base.Text, v) { Succeeded = udane });
			if (!udane)
			{
				PokazBlad();
				return false;
			}
			if (errorInfo.ErrorProvider != null) errorInfo.ErrorProvider.SetError(this, "");
			Value = v;
			return true;
		}

		void PokazBlad()
		{
			string komunikat = string.IsNullOrEmpty(errorInfo.ErrorMessage) ? "Niepoprawna wartość: " + base.Text : errorInfo.ErrorMessage;
			if (errorInfo.BeepOnError) System.Media.SystemSounds.Beep.Play();
			if (errorInfo.ErrorProvider != null) errorInfo.ErrorProvider.SetError(this, komunikat);
			else if (errorInfo.ShowErrorMessage && !bladPokazany) { bladPokazany = true; MessageBox.Show(this, komunikat, errorInfo.ErrorMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (!ustawianieTekstu)
			{
				tekstZmieniony = true;
				bladPokazany = false;
				if (ValueChangedBehavior == ValueChangedBehaviorEnum.FireOnAnyChange && !TextDetached)
				{
					object v;
					if (Parsuj(base.Text, Focused ? editFormat : displayFormat, out v) && !Equals(v, value))
					{
						value = v;
						OnValueChanged(EventArgs.Empty);
					}
				}
			}
			base.OnTextChanged(e);
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			if (maska != null && !ReadOnly && base.Text.Length == 0) UstawTekstMaski("");
			if (!TextDetached && !tekstZmieniony && !ReadOnly) PokazWartosc();
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			if (tekstZmieniony && !ReadOnly && !UpdateValueWithCurrentText() && !errorInfo.CanLoseFocus)
				e.Cancel = true;
			base.OnValidating(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			if (!TextDetached && !tekstZmieniony) PokazWartosc();
		}

		/// <summary>Formats the bound value with BindingFormatting (if handled) before it reaches Value.</summary>
		protected override void OnBindingContextChanged(EventArgs e)
		{
			base.OnBindingContextChanged(e);
			foreach (Binding b in DataBindings)
			{
				b.Format -= Wiazanie_Format;
				b.Format += Wiazanie_Format;
				b.Parse -= Wiazanie_Parse;
				b.Parse += Wiazanie_Parse;
			}
		}

		void Wiazanie_Format(object sender, ConvertEventArgs e) { if (BindingFormatting != null) BindingFormatting(this, e); }
		void Wiazanie_Parse(object sender, ConvertEventArgs e) { if (BindingParsing != null) BindingParsing(this, e); }
	}

	/// <summary>A C1TextBox with optional drop-down, modal and up/down buttons at its right edge.</summary>
	public class C1DropDownControl : C1TextBox
	{
		DropDownControlButtonFlags visibleButtons = DropDownControlButtonFlags.DropDown;
		readonly DropDownButtonImages buttonImages = new DropDownButtonImages();
		readonly Button przyciskRozwin, przyciskModalny;
		readonly Button przyciskGora, przyciskDol;

		public C1DropDownControl()
		{
			przyciskRozwin = UtworzPrzycisk("▾", delegate { OnDropDownOpened(EventArgs.Empty); });
			przyciskModalny = UtworzPrzycisk("…", delegate { OnModalButtonClick(EventArgs.Empty); });
			przyciskGora = UtworzPrzycisk("+", delegate { if (!ReadOnly) OnUpDownButtonClick(1); });
			przyciskDol = UtworzPrzycisk("-", delegate { if (!ReadOnly) OnUpDownButtonClick(-1); });
			buttonImages.Zmiana = UstawPrzyciski;
			UstawPrzyciski();
		}

		public event EventHandler ModalButtonClick;
		public event EventHandler DropDownOpened;
		public event EventHandler DropDownClosed;

		Button UtworzPrzycisk(string tekst, EventHandler klik)
		{
			Button b = new Button { Width = 16, Dock = DockStyle.Right, FlatStyle = FlatStyle.Flat, TabStop = false, Cursor = Cursors.Default };
			b.FlatAppearance.BorderSize = 0;
			// The sign is drawn here: Mono draws no caption on a button lower than its font with margins (the field's height).
			b.Paint += delegate(object s, PaintEventArgs e)
			{
				if (b.Image == null)
					TextRenderer.DrawText(e.Graphics, tekst, b.Font, b.ClientRectangle, b.Enabled ? b.ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			};
			b.Click += klik;
			Controls.Add(b);
			return b;
		}

		void UstawPrzyciski()
		{
			if (przyciskRozwin == null || przyciskDol == null) return;
			przyciskRozwin.Visible = (visibleButtons & DropDownControlButtonFlags.DropDown) != 0;
			przyciskModalny.Visible = (visibleButtons & DropDownControlButtonFlags.Modal) != 0;
			przyciskGora.Visible = przyciskDol.Visible = (visibleButtons & DropDownControlButtonFlags.UpDown) != 0;
			przyciskRozwin.Image = buttonImages.DropImage;
			// UpImage and DownImage are stored in ButtonImages, but this stub never puts them on
			// the + and - buttons, which always draw their signs. C1Input shows those images on
			// its up/down buttons.
			przyciskModalny.Image = buttonImages.ModalImage;
		}

		public DropDownControlButtonFlags VisibleButtons
		{
			get { return visibleButtons; }
			set { visibleButtons = value; UstawPrzyciski(); }
		}

		public DropDownButtonImages ButtonImages { get { return buttonImages; } }

		protected virtual void OnModalButtonClick(EventArgs e) { if (ModalButtonClick != null) ModalButtonClick(this, e); }
		protected virtual void OnDropDownOpened(EventArgs e) { if (DropDownOpened != null) DropDownOpened(this, e); }
		protected virtual void OnDropDownClosed(EventArgs e) { if (DropDownClosed != null) DropDownClosed(this, e); }
		/// <summary>
		/// In this stub, up/down clicks and the Up/Down keys only reach this empty method and raise
		/// no event, so a derived class must override it to react. C1Input raises an
		/// UpDownButtonClick event instead.
		/// </summary>
		protected virtual void OnUpDownButtonClick(int kierunek) { }

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.F4 || e.Alt && e.KeyCode == Keys.Down) && (visibleButtons & DropDownControlButtonFlags.DropDown) != 0)
			{
				OnDropDownOpened(EventArgs.Empty);
				e.Handled = true;
			}
			else if ((visibleButtons & DropDownControlButtonFlags.UpDown) != 0 && !ReadOnly && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && !e.Alt)
			{
				OnUpDownButtonClick(e.KeyCode == Keys.Up ? 1 : -1);
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}
	}

	/// <summary>Texts shown by the drop-down calendar.</summary>
	public class UIStrings
	{
		public string[] Content { get; set; }
	}

	/// <summary>The drop-down calendar of a C1DateEdit.</summary>
	public class DateEditCalendar
	{
		readonly UIStrings uiStrings = new UIStrings();
		public DateEditCalendar() { ShowToday = true; ShowClearButton = true; }
		public bool ShowToday { get; set; }
		public bool ShowClearButton { get; set; }
		public UIStrings UIStrings { get { return uiStrings; } }
	}

	/// <summary>A date box: Value is a DateTime (or DBNull); the drop-down button opens a calendar.</summary>
	public class C1DateEdit : C1DropDownControl
	{
		readonly DateEditCalendar calendar = new DateEditCalendar();

		public C1DateEdit()
		{
			DataType = typeof(DateTime);
			FormatType = FormatTypeEnum.ShortDate;
		}

		public DateEditCalendar Calendar { get { return calendar; } }

		/// <summary>Shows a month calendar below the box; the chosen day becomes Value (its time of day kept).</summary>
		protected override void OnDropDownOpened(EventArgs e)
		{
			base.OnDropDownOpened(e);
			if (ReadOnly || !Enabled) return;
			MonthCalendar mc = new MonthCalendar { MaxSelectionCount = 1, ShowToday = calendar.ShowToday };
			if (Value is DateTime) mc.SetDate((DateTime)Value);
			ToolStripControlHost host = new ToolStripControlHost(mc) { Margin = Padding.Empty, Padding = Padding.Empty };
			ToolStripDropDown dd = new ToolStripDropDown { Padding = Padding.Empty };
			dd.Items.Add(host);
			if (calendar.ShowClearButton)
			{
				ToolStripButton czysc = new ToolStripButton(calendar.UIStrings.Content != null && calendar.UIStrings.Content.Length > 1 ? calendar.UIStrings.Content[1] : "Wyczyść");
				czysc.Click += delegate { dd.Close(); Value = DBNull.Value; };
				dd.Items.Add(czysc);
			}
			mc.DateSelected += delegate (object s, DateRangeEventArgs a)
			{
				DateTime czas = Value is DateTime ? ((DateTime)Value).TimeOfDay == TimeSpan.Zero ? a.Start : a.Start.Date + ((DateTime)Value).TimeOfDay : a.Start;
				dd.Close();
				Value = czas;
			};
			dd.Closed += delegate { OnDropDownClosed(EventArgs.Empty); };
			dd.Show(this, new Point(0, Height));
		}

		protected override void OnUpDownButtonClick(int kierunek)
		{
			Value = (Value is DateTime ? (DateTime)Value : DateTime.Today).AddDays(kierunek);
		}
	}

	/// <summary>A number box: Value is of DataType (decimal by default); up/down change it by Increment.</summary>
	public class C1NumericEdit : C1DropDownControl
	{
		public C1NumericEdit()
		{
			DataType = typeof(decimal);
			FormatType = FormatTypeEnum.GeneralNumber;
			VisibleButtons = DropDownControlButtonFlags.UpDown;
			Increment = 1;
			NumericInputKeys = NumericInputKeyFlags.Default;
			TextAlign = HorizontalAlignment.Right;
		}

		public object Increment { get; set; }
		public NumericInputKeyFlags NumericInputKeys { get; set; }

		protected override void OnUpDownButtonClick(int kierunek)
		{
			decimal v = 0, krok = 1;
			if (!ValueIsDbNull) { try { v = Convert.ToDecimal(Value, CultureInfo); } catch (FormatException) { } }
			if (Increment != null) { try { krok = Convert.ToDecimal(Increment, CultureInfo.InvariantCulture); } catch (FormatException) { } }
			Value = v + kierunek * krok;
		}

		/// <summary>Lets through digits, the separators and, as NumericInputKeys allow, the signs.</summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			char c = e.KeyChar;
			NumberFormatInfo nf = CultureInfo.NumberFormat;
			bool dozwolony = char.IsControl(c) || char.IsDigit(c) || nf.NumberDecimalSeparator.IndexOf(c) >= 0 || nf.NumberGroupSeparator.IndexOf(c) >= 0
				|| c == ' ' || c == '\u00a0'
				|| (c == '-' && (NumericInputKeys & NumericInputKeyFlags.Minus) != 0)
				|| (c == '+' && (NumericInputKeys & NumericInputKeyFlags.Plus) != 0)
				|| ((c == '.' || c == ',') && (NumericInputKeys & NumericInputKeyFlags.Decimal) != 0)
				|| FormatType == FormatTypeEnum.UseEvent || FormatType == FormatTypeEnum.CustomFormat;
			if (!dozwolony) e.Handled = true;
			base.OnKeyPress(e);
		}
	}
}
