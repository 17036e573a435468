// Stand-in for ComponentOne C1Input's DropDownForm (not served by any registry): the base of a
// form shown as the drop-down part of a C1DropDownControl. It knows the control that owns it and
// closes itself (hides, giving the focus back to the owner) on CloseDropDown.
using System;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
	/// <summary>A form used as a drop-down under a C1DropDownControl.</summary>
	public class DropDownForm : Form
	{
		public DropDownForm()
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			KeyPreview = true;
		}

		/// <summary>The control whose drop-down this form is (null while it is not open).</summary>
		public C1DropDownControl OwnerControl { get; internal set; }

		/// <summary>
		/// Closes the drop-down: the form hides (the owner reads the choice from it when it hides)
		/// and the owner control takes the focus back. doPost tells whether the choice stands.
		/// </summary>
		public void CloseDropDown(bool doPost)
		{
			Hide();
			if (OwnerControl != null && !OwnerControl.IsDisposed && OwnerControl.CanFocus) OwnerControl.Focus();
		}
	}
}
