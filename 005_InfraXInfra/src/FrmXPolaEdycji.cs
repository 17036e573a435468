// FrmXPolaEdycji: the common base of the small XInfra edit windows of the contractors dictionary
// (contractor, address, REGON search, company data and its tabs): labelled text fields, check boxes and
// lists one under another and OK / Anuluj; OK
// calls Zatwierdz, which closes the window when it returns true.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infra.XInfra
{
	/// <summary>Okno edycji pól tekstowych z przyciskami OK i Anuluj.</summary>
	public abstract class FrmXPolaEdycji : Form
	{
		private int top = 10;
		private readonly Button btnOk = new Button();
		private readonly Button btnAnuluj = new Button();

		protected FrmXPolaEdycji(string tytul)
		{
			this.Text = tytul;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			btnOk.Text = "&OK";
			btnOk.Click += delegate { if (Zatwierdz()) { this.DialogResult = DialogResult.OK; this.Close(); } };
			btnAnuluj.Text = "&Anuluj";
			btnAnuluj.DialogResult = DialogResult.Cancel;
			this.Controls.Add(btnOk);
			this.Controls.Add(btnAnuluj);
			this.AcceptButton = btnOk;
			this.CancelButton = btnAnuluj;
			Rozmiesc();
		}

		/// <summary>Dodaje pole z etykietą pod ostatnim.</summary>
		protected TextBox Pole(string etykieta, int dlugosc)
		{
			Label l = new Label();
			l.Text = etykieta;
			l.SetBounds(10, top + 3, 190, 20);
			TextBox t = new TextBox();
			t.SetBounds(205, top, 285, 20);
			t.MaxLength = dlugosc;
			this.Controls.Add(l);
			this.Controls.Add(t);
			top += 27;
			Rozmiesc();
			return t;
		}

		/// <summary>Dodaje pole wyboru pod ostatnim polem.</summary>
		protected CheckBox Znacznik(string etykieta)
		{
			CheckBox c = new CheckBox();
			c.Text = etykieta;
			c.SetBounds(205, top, 285, 20);
			this.Controls.Add(c);
			top += 27;
			Rozmiesc();
			return c;
		}

		/// <summary>Dodaje listę wyboru (wartość i opis z kolumn tabeli) z etykietą pod ostatnim polem.</summary>
		protected ComboBox Lista(string etykieta, System.Data.DataTable tabela, string kolumnaWartosci, string kolumnaOpisu)
		{
			Label l = new Label();
			l.Text = etykieta;
			l.SetBounds(10, top + 3, 190, 20);
			ComboBox c = new ComboBox();
			c.DropDownStyle = ComboBoxStyle.DropDownList;
			c.SetBounds(205, top, 285, 20);
			// własny kontekst wiązania: lista ma pozycje od razu, więc wartość ustawiona przed pokazaniem okna (zmiana) zostaje
			c.BindingContext = new BindingContext();
			c.DataSource = tabela;
			c.ValueMember = kolumnaWartosci;
			c.DisplayMember = kolumnaOpisu;
			this.Controls.Add(l);
			this.Controls.Add(c);
			top += 27;
			Rozmiesc();
			return c;
		}

		protected override void OnLoad(EventArgs e)
		{
			// OK / Anuluj, added first, come after the fields: the window opens in its first field, not on OK
			btnOk.TabIndex = this.Controls.Count;
			btnAnuluj.TabIndex = this.Controls.Count + 1;
			base.OnLoad(e);
		}

		private void Rozmiesc()
		{
			btnOk.SetBounds(330, top + 5, 75, 23);
			btnAnuluj.SetBounds(415, top + 5, 75, 23);
			this.ClientSize = new Size(500, top + 38);
		}

		/// <summary>Sprawdza i zapisuje pola; true - okno się zamyka.</summary>
		protected abstract bool Zatwierdz();
	}
}
