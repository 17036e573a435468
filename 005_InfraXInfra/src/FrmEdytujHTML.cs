// FrmEdytujHTML: the HTML editor of an e-mail template's body (FrmXWzoryMaileDM, button HTML): the HTML
// text in an editable field; OK keeps the edited text in textHTML, Anuluj the
// text it was given. Missing from the first commit; written from its caller.
using System.Drawing;
using System.Windows.Forms;

namespace Infra.XInfra
{
	/// <summary>Edycja treści HTML.</summary>
	public class FrmEdytujHTML : Form
	{
		private readonly TextBox tekst = new TextBox();
		private string wynik = "";

		/// <summary>Treść HTML: przed pokazaniem okna - do edycji, po zamknięciu - wynik.</summary>
		public string textHTML
		{
			get { return wynik; }
			set { wynik = value ?? ""; tekst.Text = wynik; }
		}

		public FrmEdytujHTML(string tytul)
		{
			Text = "Edycja HTML - " + tytul;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(760, 480);
			tekst.Multiline = true;
			tekst.ScrollBars = ScrollBars.Both;
			tekst.AcceptsReturn = true;
			tekst.AcceptsTab = true;
			tekst.Dock = DockStyle.Fill;
			FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
			Button btnAnuluj = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel };
			Button btnOk = new Button { Text = "OK" };
			btnOk.Click += delegate { wynik = tekst.Text; DialogResult = DialogResult.OK; Close(); };
			przyciski.Controls.Add(btnAnuluj);
			przyciski.Controls.Add(btnOk);
			CancelButton = btnAnuluj;
			Controls.Add(tekst);
			Controls.Add(przyciski);
		}
	}
}
