// FrmXZakladyDM: the window that adds a company unit or changes one (symbol, name, group,
// location, description) and shows a unit's record data (who saved it and when); opened by
// CntrlXZaklady.Dodaj, CntrlXZaklady.Update and CntrlXZaklady.ShowMetadata.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>
	/// Okno dopisania / zmiany / metryczki zakładu.
	/// </summary>
	public class FrmXZakladyDM : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXZaklady cntrl;
		/// <summary>
		/// The dictionary header. When it is given, its sySlow is used for new units.
		/// </summary>
		private readonly XNagObEw ew;
		private XZaklady wynik = null;
		/// <summary>
		/// Non-null in change mode: the duplicate check is skipped, and the unit's sySlow is kept.
		/// </summary>
		private XZaklady zmieniany = null;
		/// <summary>
		/// The period the unit is saved in. Dodaj takes it from the caller, and Modyfikuj from the
		/// unit, with 0 when the unit has none.
		/// </summary>
		private int okresO;

		private readonly TextBox txtSyZak = new TextBox();
		private readonly TextBox txtNaZak = new TextBox();
		private readonly TextBox txtGrZak = new TextBox();
		private readonly TextBox txtLokalizacja = new TextBox();
		private readonly TextBox txtOpis = new TextBox();
		private readonly TextBox txtOper = new TextBox();
		private readonly TextBox txtDataCzas = new TextBox();
		private readonly Button btnOk = new Button();
		private readonly Button btnAnuluj = new Button();

		internal FrmXZakladyDM(Uprawnienia upr, CntrlXZaklady cntrl, XNagObEw ew)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.ew = ew;
			this.Text = "Zakład - ";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(420, 240);

			// top grows by 27 per field. Seven fields put the buttons at 10 + 7*27 + 8 = 207,
			// inside the client height of 240.
			int top = 10;
			Pole("Symbol", txtSyZak, ref top, 20);
			Pole("Nazwa", txtNaZak, ref top, 100);
			Pole("Grupa", txtGrZak, ref top, 20);
			Pole("Lokalizacja", txtLokalizacja, ref top, 100);
			Pole("Opis", txtOpis, ref top, 500);
			Pole("Operator", txtOper, ref top, 30);
			Pole("Data zapisu", txtDataCzas, ref top, 30);
			// Operator and save date are display only; Pokaz fills them from the stored record.
			txtOper.ReadOnly = true;
			txtDataCzas.ReadOnly = true;

			btnOk.Text = "&OK";
			btnOk.SetBounds(250, top + 8, 75, 23);
			btnOk.Click += new EventHandler(btnOk_Click);
			btnAnuluj.Text = "&Anuluj";
			btnAnuluj.SetBounds(335, top + 8, 75, 23);
			btnAnuluj.DialogResult = DialogResult.Cancel;
			this.Controls.Add(btnOk);
			this.Controls.Add(btnAnuluj);
			this.AcceptButton = btnOk;
			this.CancelButton = btnAnuluj;
		}

		/// <summary>
		/// Places a label and its box on one row, sets dlugosc as the box's MaxLength, and moves
		/// top to the next row.
		/// </summary>
		private void Pole(string opis, TextBox pole, ref int top, int dlugosc)
		{
			Label l = new Label();
			l.Text = opis;
			l.SetBounds(10, top + 3, 110, 20);
			pole.SetBounds(125, top, 285, 20);
			pole.MaxLength = dlugosc;
			this.Controls.Add(l);
			this.Controls.Add(pole);
			top += 27;
		}

		private void Pokaz(XZaklady ent)
		{
			txtSyZak.Text = ent.syZak;
			// The symbol is disabled whenever an existing unit is shown, both in change mode and
			// in the metadata view.
			txtSyZak.Enabled = false;
			txtNaZak.Text = ent.naZak;
			txtGrZak.Text = ent.grZak;
			txtLokalizacja.Text = ent.lokalizacja;
			txtOpis.Text = ent.opis;
			txtOper.Text = ent.oper;
			// The date is shown as yyyy-MM-dd HH:mm:ss, or left empty when none is stored.
			txtDataCzas.Text = ent.dataCzas.HasValue ? ent.dataCzas.Value.ToString("yyyy-MM-dd HH:mm:ss") : "";
		}

		/// <summary>Dopisanie zakładu w okresie; zwraca dopisany zakład albo null.</summary>
		internal XZaklady Dodaj(int okresO, IWin32Window oknoRodzica)
		{
			this.Text += "dopisanie";
			this.okresO = okresO;
			this.ShowDialog(oknoRodzica);
			return wynik;
		}

		/// <summary>Zmiana zakładu (symbol bez zmian); zwraca zmieniony zakład albo null.</summary>
		internal XZaklady Modyfikuj(XZaklady ent, IWin32Window oknoRodzica)
		{
			this.Text += "modyfikacja";
			zmieniany = ent;
			okresO = ent.okresO ?? 0;
			Pokaz(ent);
			this.ShowDialog(oknoRodzica);
			return wynik;
		}

		/// <summary>Metryczka zakładu: dane tylko do odczytu.</summary>
		internal void Metryczka(XZaklady ent, IWin32Window oknoRodzica)
		{
			this.Text += "metryczka";
			Pokaz(ent);
			// Every TextBox becomes read-only and OK is hidden, so the window can only be closed.
			foreach (Control c in this.Controls)
				if (c is TextBox) ((TextBox)c).ReadOnly = true;
			btnOk.Visible = false;
			btnAnuluj.Text = "&Zamknij";
			this.ShowDialog(oknoRodzica);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// Only the symbol and the group are trimmed; the name, location and description are
			// saved as typed.
			string syZak = txtSyZak.Text.Trim();
			if (syZak == "")
			{
				OknaDialogowe.AsteriskSzablon("Należy podać symbol zakładu.", this.Text, this);
				return;
			}
			// The duplicate check runs only when adding, and it searches the dialog's period.
			if (zmieniany == null && XZaklady.CzyIstnieje(okresO, syZak))
			{
				OknaDialogowe.AsteriskSzablon("Zakład " + syZak + " już istnieje.", this.Text, this);
				return;
			}
			// A new object is always built with the current login and time, so a change also
			// restamps oper and dataCzas. sySlow comes from the changed unit if there is one,
			// otherwise from the header, otherwise CntrlXZaklady.SySlow.
			XZaklady ent = new XZaklady(okresO, zmieniany != null ? zmieniany.sySlow : (ew != null ? ew.sySlow : CntrlXZaklady.SySlow),
				syZak, txtGrZak.Text.Trim(), txtNaZak.Text, txtLokalizacja.Text, txtOpis.Text, upr.Login, DateTime.Now);
			try
			{
				if (zmieniany != null) cntrl.UpdateInternal(ent); else cntrl.DodajInt(ent);
			}
			catch (Exception exc)
			{
				if (zmieniany != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return;
			}
			wynik = ent;
			// OK is reported only after a successful save; every failure returns earlier and
			// leaves the dialog open.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
