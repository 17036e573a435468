// Stand-in for ComponentOne C1Preview's print preview dialog (not served by any registry): a form
// with a PrintPreviewControl showing a PrintDocument, or the text of a report's document
// (C1Report.Document), with buttons to print, page and zoom.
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
		readonly TextBox tekst = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both,
			WordWrap = false, BackColor = SystemColors.Window, Font = new Font(FontFamily.GenericMonospace, 9f), Visible = false };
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
			Controls.Add(tekst);
			Controls.Add(pasek);
		}

		/// <summary>The document shown: a PrintDocument.</summary>
		public object Document
		{
			get { return document; }
			set
			{
				document = value;
				// A report's document is shown as its text: a PrintPreviewControl needs an installed printer.
				bool raport = value is C1.Win.C1Report.DokumentRaportu;
				tekst.Visible = raport;
				podglad.Visible = !raport;
				podglad.Document = raport ? null : value as PrintDocument;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (document is C1.Win.C1Report.DokumentRaportu d)
			{
				tekst.Lines = d.Linie();
				tekst.Select(0, 0);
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
