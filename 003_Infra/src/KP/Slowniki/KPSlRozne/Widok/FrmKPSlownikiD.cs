// Okno podania nazwy słownika użytkownika (nowy słownik w kreatorze, zmiana nazwy). Brakowało w częściach.
using System;
using System.Windows.Forms;

namespace Infra.KP.Slowniki.KPSlRozne.Widok
{
	/// <summary>Okno nazwy słownika.</summary>
	public class FrmKPSlownikiD : Form
	{
		private readonly TextBox textNazwa = new TextBox { Name = "textNazwa", Dock = DockStyle.Top, MaxLength = 100 };

		public FrmKPSlownikiD() : this("") { }

		public FrmKPSlownikiD(string nazwa)
		{
			Text = "Nazwa słownika";
			Width = 420; Height = 120;
			StartPosition = FormStartPosition.CenterParent;
			textNazwa.Text = nazwa ?? "";
			Controls.Add(textNazwa);
			FlowLayoutPanel pasek = OknoSlownikow.Pasek(this);
			Button anuluj = OknoSlownikow.Przycisk(pasek, "Anuluj", delegate { DialogResult = DialogResult.Cancel; });
			Button ok = OknoSlownikow.Przycisk(pasek, "OK", delegate { DialogResult = DialogResult.OK; });
			ok.Enabled = WpisanaNazwa.Length > 0;
			textNazwa.TextChanged += delegate { ok.Enabled = WpisanaNazwa.Length > 0; };
			AcceptButton = ok; CancelButton = anuluj;
		}

		/// <summary>Nazwa wpisana w oknie (bez spacji na brzegach).</summary>
		public string WpisanaNazwa { get { return textNazwa.Text.Trim(); } }
	}
}
