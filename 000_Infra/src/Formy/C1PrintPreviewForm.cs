// Okno podglądu wydruku raportu C1Report: pokazuje strony raportu wskazanego właściwością Raport
// (z przyciskami drukowania, stron i powiększenia okna podglądu C1Preview).
using System;
using System.Windows.Forms;
using C1.Win.C1Preview;
using C1.Win.C1Report;

namespace Infra.Formy
{
	/// <summary>
	/// Podgląd wydruku raportu; raport wyświetla się po ustawieniu Raport.
	/// </summary>
	public class C1PrintPreviewForm : C1PrintPreviewDialog
	{
		private C1Report raport;

		public C1PrintPreviewForm()
		{
			WindowState = FormWindowState.Maximized;
		}

		/// <summary>
		/// Raport pokazywany w podglądzie (null: pusty podgląd).
		/// </summary>
		public C1Report Raport
		{
			get { return raport; }
			set
			{
				raport = value;
				Document = raport != null ? raport.Document : null;
			}
		}
	}
}
