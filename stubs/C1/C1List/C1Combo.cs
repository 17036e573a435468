// Stand-in for ComponentOne C1List's C1Combo (not served by any registry): a combo box built on
// the Windows Forms ComboBox. It binds to a DataTable, DataView, DataSet member or BindingSource
// (DisplayMember/ValueMember), keeps SelectedValue, can be read-only, limits typing to the list,
// applies character casing, and keeps the list's look settings (styles, divider, heights).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1List
{
	public enum ComboStyleEnum { DropdownCombo, SimpleCombo, DropdownList }
	public enum LineStyleEnum { None, Single, Double, Raised, Inset }
	public enum DropdownPositionEnum { DefaultPosition, DropDownLeftDown, DropDownLeftUp, DropDownRightDown, DropDownRightUp }

	/// <summary>Look of a part of the list (rows, heading, caption...).</summary>
	public class Style
	{
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		public Font Font { get; set; }
		public bool WrapText { get; set; }
		public string Name { get; set; }
	}

	/// <summary>Lines between the rows of the list.</summary>
	public class GridLines
	{
		public Color Color { get; set; }
		public LineStyleEnum Style { get; set; }
	}

	/// <summary>A column of the combo's list: the data field it shows and its caption.</summary>
	public class C1DataColumn
	{
		public C1DataColumn() { Caption = ""; DataField = ""; }
		public C1DataColumn(string caption, Type dataType) : this() { Caption = caption ?? ""; DataType = dataType; }
		public string Caption { get; set; }
		public string DataField { get; set; }
		public Type DataType { get; set; }
		public string NumberFormat { get; set; }
	}

	/// <summary>The columns of the combo's list, by index or data field.</summary>
	public class C1DataColumnCollection : System.Collections.ObjectModel.Collection<C1DataColumn>
	{
		public C1DataColumn this[string name]
		{
			get
			{
				foreach (C1DataColumn c in this)
					if (string.Equals(c.DataField, name, StringComparison.OrdinalIgnoreCase) || string.Equals(c.Caption, name, StringComparison.OrdinalIgnoreCase))
						return c;
				return null;
			}
		}
	}

	/// <summary>A drop-down combo bound to a list of records.</summary>
	public class C1Combo : ComboBox, ISupportInitialize
	{
		object dataSource;
		string dataMember = "";
		ComboStyleEnum comboStyle = ComboStyleEnum.DropdownCombo;
		bool readOnly;
		CharacterCasing characterCasing = CharacterCasing.Normal;
		readonly GridLines rowDivider = new GridLines();
		readonly List<Image> images = new List<Image>();
		readonly C1DataColumnCollection columns = new C1DataColumnCollection();
		bool zmianaWielkosci;

		/// <summary>The chosen item's value; a value given is first changed to the type of the list's value column, as the list's search does.</summary>
		public new object SelectedValue
		{
			get { return base.SelectedValue; }
			set
			{
				object v = value;
				PropertyDescriptor p = v is IConvertible && DataManager != null && !string.IsNullOrEmpty(ValueMember) ? DataManager.GetItemProperties().Find(ValueMember, true) : null;
				if (p != null && !p.PropertyType.IsInstanceOfType(v))
					try { v = Convert.ChangeType(v, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType); }
					catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException) { }
				base.SelectedValue = v;
			}
		}

		public C1Combo()
		{
			ExtendRightColumn = true;
			AutoCompletion = false;
			EditorBackColor = SystemColors.Window;
			EditorForeColor = SystemColors.WindowText;
			NullText = "";
		}

		/// <summary>Start of the designer's initialization (layout held until EndInit).</summary>
		public void BeginInit() { SuspendLayout(); }

		/// <summary>End of the designer's initialization.</summary>
		public void EndInit() { ResumeLayout(false); }

		/// <summary>The records: a DataTable, DataView, DataSet (with DataMember), BindingSource or list.</summary>
		public new object DataSource
		{
			get { return dataSource; }
			set { dataSource = value; Powiaz(); }
		}

		public string DataMember
		{
			get { return dataMember; }
			set { dataMember = value ?? ""; Powiaz(); }
		}

		void Powiaz()
		{
			string display = DisplayMember, value = ValueMember;
			object lista = dataSource == null ? null
				: dataSource is System.Collections.IList || dataSource is IListSource && dataMember.Length == 0 ? dataSource
				: C1.Pomocnicze.Listy.DajListe(dataSource, dataMember);
			base.DataSource = lista;
			if (lista != null)
			{
				if (!string.IsNullOrEmpty(display)) DisplayMember = display;
				if (!string.IsNullOrEmpty(value)) ValueMember = value;
			}
		}

		/// <summary>An emptied list leaves no text behind (as the native combo's reset does; Mono keeps the old text).</summary>
		protected override void SetItemsCore(System.Collections.IList value)
		{
			base.SetItemsCore(value);
			if (Items.Count == 0 && DropDownStyle != ComboBoxStyle.DropDownList) Text = "";
		}

		public ComboStyleEnum ComboStyle
		{
			get { return comboStyle; }
			set
			{
				comboStyle = value;
				DropDownStyle = value == ComboStyleEnum.DropdownList ? ComboBoxStyle.DropDownList : value == ComboStyleEnum.SimpleCombo ? ComboBoxStyle.Simple : ComboBoxStyle.DropDown;
			}
		}

		/// <summary>When true the value cannot be changed from the keyboard or the list.</summary>
		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; if (value && DroppedDown) DroppedDown = false; }
		}

		public CharacterCasing CharacterCasing
		{
			get { return characterCasing; }
			set { characterCasing = value; }
		}

		/// <summary>When true typed text must match an item of the list.</summary>
		public bool LimitToList { get; set; }
		public bool AllowColMove { get; set; }

		/// <summary>Raised before the list opens; Cancel keeps it closed.</summary>
		public event CancelEventHandler BeforeOpen;

		/// <summary>Reads the records of DataSource again (holdFields keeps DisplayMember and ValueMember).</summary>
		public void Rebind(bool holdFields)
		{
			object wartosc = SelectedValue;
			string display = DisplayMember, value = ValueMember;
			base.DataSource = null;
			Powiaz();
			if (holdFields)
			{
				if (!string.IsNullOrEmpty(display)) DisplayMember = display;
				if (!string.IsNullOrEmpty(value)) ValueMember = value;
			}
			if (wartosc != null && !string.IsNullOrEmpty(ValueMember)) SelectedValue = wartosc;
		}

		public void Rebind() { Rebind(false); }
		public bool AutoCompletion { get; set; }
		public bool AutoDropDown { get; set; }
		public string NullText { get; set; }
		public string Caption { get; set; }
		public int CaptionHeight { get; set; }
		public int ColumnCaptionHeight { get; set; }
		public int ColumnFooterHeight { get; set; }
		public int ColumnWidth { get; set; }
		public int ContentHeight { get; set; }
		public int EditorHeight { get; set; }
		public int GapHeight { get; set; }
		public bool ExtendRightColumn { get; set; }
		public char AddItemSeparator { get; set; }
		public long MatchEntryTimeout { get; set; }
		public DropdownPositionEnum DropdownPosition { get; set; }
		public Color DeadAreaBackColor { get; set; }
		public Color RowSubDividerColor { get; set; }
		public bool SuperBack { get; set; }
		public Cursor MouseCursor { get; set; }
		public string PropBag { get; set; }
		public GridLines RowDivider { get { return rowDivider; } }
		/// <summary>The columns of the list; the items show DisplayMember, the others are kept for the code.</summary>
		public C1DataColumnCollection Columns { get { return columns; } }
		public List<Image> Images { get { return images; } }
		public Style Style { get; set; }
		public Style CaptionStyle { get; set; }
		public Style EvenRowStyle { get; set; }
		public Style OddRowStyle { get; set; }
		public Style FooterStyle { get; set; }
		public Style HeadingStyle { get; set; }
		public Style HighLightRowStyle { get; set; }
		public Style SelectedStyle { get; set; }

		public Color EditorBackColor
		{
			get { return BackColor; }
			set { BackColor = value; }
		}

		public Color EditorForeColor
		{
			get { return ForeColor; }
			set { ForeColor = value; }
		}

		public Font EditorFont
		{
			get { return Font; }
			set { if (value != null) Font = value; }
		}

		/// <summary>Number of items in the list.</summary>
		public int ListCount { get { return Items.Count; } }

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (readOnly && !(e.KeyCode == Keys.Tab || e.KeyCode == Keys.Escape || e.Control && e.KeyCode == Keys.C))
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				return;
			}
			base.OnKeyDown(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (readOnly) { e.Handled = true; return; }
			if (characterCasing == CharacterCasing.Upper) e.KeyChar = char.ToUpper(e.KeyChar);
			else if (characterCasing == CharacterCasing.Lower) e.KeyChar = char.ToLower(e.KeyChar);
			base.OnKeyPress(e);
		}

		protected override void OnDropDown(EventArgs e)
		{
			CancelEventArgs a = new CancelEventArgs(readOnly);
			if (!readOnly && BeforeOpen != null) BeforeOpen(this, a);
			if (a.Cancel)
			{
				BeginInvoke((MethodInvoker)delegate { DroppedDown = false; });
				return;
			}
			base.OnDropDown(e);
		}

		string tekstWyboru;

		/// <summary>A new row is new text: C1 raises TextChanged (Mono's DropDownList combo does not).</summary>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (DropDownStyle == ComboBoxStyle.DropDownList && Text != tekstWyboru) OnTextChanged(EventArgs.Empty);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			tekstWyboru = Text;
			if (!zmianaWielkosci && characterCasing != CharacterCasing.Normal && DropDownStyle != ComboBoxStyle.DropDownList)
			{
				string t = characterCasing == CharacterCasing.Upper ? Text.ToUpper() : Text.ToLower();
				if (t != Text)
				{
					zmianaWielkosci = true;
					int poz = SelectionStart;
					Text = t;
					SelectionStart = poz;
					zmianaWielkosci = false;
				}
			}
			base.OnTextChanged(e);
			if (AutoDropDown && Focused && !readOnly && !DroppedDown && Text.Length > 0 && Items.Count > 0)
			{
				// Mono, opening the list, puts the first matching item in the text, all of it selected: the next key would
				// replace it. The typed text stays, with the caret after it (with AutoCompletion the completed rest selected).
				string wpisany = Text;
				int poz = SelectionStart;
				DroppedDown = true;
				if (Text != wpisany)
				{
					bool dopelniony = AutoCompletion && Text.StartsWith(wpisany, StringComparison.CurrentCultureIgnoreCase);
					if (!dopelniony) Text = wpisany;
					Select(poz, dopelniony ? Text.Length - poz : 0);
				}
			}
		}

		/// <summary>Escape with the list open closes the list, not the window (its cancel button).</summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Escape && DroppedDown)
			{
				DroppedDown = false;
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		/// <summary>With LimitToList, text that matches no item is refused (the previous selection comes back).</summary>
		protected override void OnValidating(CancelEventArgs e)
		{
			if (LimitToList && DropDownStyle != ComboBoxStyle.DropDownList && Text.Length > 0)
			{
				int i = FindStringExact(Text);
				if (i < 0) { e.Cancel = true; SelectAll(); }
				else if (SelectedIndex != i) SelectedIndex = i;
			}
			base.OnValidating(e);
		}
	}
}
