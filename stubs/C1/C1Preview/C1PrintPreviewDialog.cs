// Stand-in for ComponentOne C1Preview's print preview dialog (not served by any registry): a form
// with a PrintPreviewControl showing a PrintDocument (such as C1Report.Document), with buttons to
// print, page and zoom.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace C1.Win.C1Preview
{
	/// <summary>Shows a document in a print preview window.</summary>
	public class C1PrintPreviewDialog : Form
	{
		readonly PrintPreviewControl podglad;
		object document;

		public C1PrintPreviewDialog()
		{
			Text = "Podgląd wydruku";
			Size = new Size(800, 600);
			StartPosition = FormStartPosition.CenterParent;
			podglad = new PrintPreviewControl { Dock = DockStyle.Fill, Zoom = 1.0, UseAntiAlias = true };
			ToolStrip pasek = new ToolStrip();
			pasek.Items.Add(new ToolStripButton("Drukuj", null, delegate { Drukuj(); }));
			pasek.Items.Add(new ToolStripButton("<", null, delegate { if (podglad.StartPage > 0) podglad.StartPage--; }));
			pasek.Items.Add(new ToolStripButton(">", null, delegate { podglad.StartPage++; }));
			pasek.Items.Add(new ToolStripButton("+", null, delegate { podglad.Zoom *= 1.25; }));
			pasek.Items.Add(new ToolStripButton("-", null, delegate { podglad.Zoom /= 1.25; }));
			pasek.Items.Add(new ToolStripButton("Zamknij", null, delegate { Close(); }));
			Controls.Add(podglad);
			Controls.Add(pasek);
		}

		/// <summary>The document shown: a PrintDocument.</summary>
		public object Document
		{
			get { return document; }
			set
			{
				document = value;
				podglad.Document = value as PrintDocument;
			}
		}

		void Drukuj()
		{
			PrintDocument doc = document as PrintDocument;
			if (doc == null) return;
			using (PrintDialog dlg = new PrintDialog { Document = doc, UseEXDialog = true })
				if (dlg.ShowDialog(this) == DialogResult.OK)
					doc.Print();
		}
	}
}
