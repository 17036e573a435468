// FrmXSlGminDM: the window that adds a municipality or changes one (name, voivodeship and county,
// GUS code, status), opened by CntrlXSlGmin.Dodaj and CntrlXSlGmin.Modyfikuj.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>
	/// Okno dopisania / zmiany gminy.
	/// </summary>
	public class FrmXSlGminDM : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXSlGmin cntrl;
		/// <summary>
		/// ds holds the voivodeships and counties that the constructor loads once through
		/// GetDataModyfikacja for both combo boxes.
		/// </summary>
		private readonly DSPowiaty ds = new DSPowiaty();
		private XSlGmin xSlGmin = null;
		/// <summary>
		/// A null modyfikowana means add mode; otherwise its lpGmina is kept as the number of the
		/// saved municipality.
		/// </summary>
		private XSlGmin modyfikowana = null;

		private readonly TextBox txtNazwa = new TextBox();
		private readonly ComboBox cmbWoj = new ComboBox();
		private readonly ComboBox cmbPowiat = new ComboBox();
		private readonly TextBox txtKodGus = new TextBox();
		private readonly TextBox txtStatus = new TextBox();
		private readonly Button btnOk = new Button();
		private readonly Button btnAnuluj = new Button();
		/// <summary>
		/// powiaty is the county list sorted by name; FiltrujPowiaty narrows it to one voivodeship.
		/// </summary>
		private readonly DataView powiaty;

		internal FrmXSlGminDM(Uprawnienia upr, CntrlXSlGmin cntrl)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.Text = "Gmina - ";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(420, 180);

			int top = 10;
			Pole("Nazwa gminy", txtNazwa, ref top);
			Pole("Województwo", cmbWoj, ref top);
			Pole("Powiat", cmbPowiat, ref top);
			Pole("Kod GUS", txtKodGus, ref top);
			Pole("Status", txtStatus, ref top);
			txtNazwa.MaxLength = 60;
			txtKodGus.MaxLength = 7;
			txtStatus.MaxLength = 10;

			// The data must be loaded before the combos bind to it; FiltrujPowiaty then runs once
			// so the counties match the voivodeship selected by the binding.
			cntrl.GetDataModyfikacja(ds);
			cmbWoj.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbWoj.DataSource = ds.XSlWoj;
			cmbWoj.DisplayMember = "NWojew";
			cmbWoj.ValueMember = "SyWoj";
			powiaty = new DataView(ds.XSlPow, "", "NPowiat", DataViewRowState.CurrentRows);
			cmbPowiat.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbPowiat.DataSource = powiaty;
			cmbPowiat.DisplayMember = "NPowiat";
			cmbPowiat.ValueMember = "LpPow";
			cmbWoj.SelectedIndexChanged += delegate { FiltrujPowiaty(); };
			FiltrujPowiaty();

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
			// The height is recomputed from the rows: five rows end at 145, giving 187 instead of
			// the 180 set above.
			this.ClientSize = new Size(420, top + 42);
		}

		private void Pole(string opis, Control pole, ref int top)
		{
			Label l = new Label();
			l.Text = opis;
			l.SetBounds(10, top + 3, 110, 20);
			pole.SetBounds(125, top, 285, 20);
			this.Controls.Add(l);
			this.Controls.Add(pole);
			top += 27;
		}

		/// <summary>Lista powiatów ograniczona do wybranego województwa.</summary>
		private void FiltrujPowiaty()
		{
			// With no voivodeship selected the filter is cleared and all counties are listed;
			// quotes are doubled so a code containing ' stays a valid RowFilter literal.
			string syWoj = cmbWoj.SelectedValue as string;
			powiaty.RowFilter = syWoj == null ? "" : "SyWoj='" + syWoj.Replace("'", "''") + "'";
		}

		/// <summary>Dopisanie gminy; zwraca dopisaną gminę albo null.</summary>
		internal XSlGmin Dodaj(IWin32Window oknoRodzica)
		{
			this.Text += "dopisanie";
			this.ShowDialog(oknoRodzica);
			return xSlGmin;
		}

		/// <summary>Zmiana gminy (numer bez zmian); zwraca zmienioną gminę albo null.</summary>
		internal XSlGmin Modyfikuj(XSlGmin ent, IWin32Window oknoRodzica)
		{
			this.Text += "modyfikacja";
			modyfikowana = ent;
			txtNazwa.Text = ent.nGmina;
			// When the county is found, its voivodeship is selected first and the filter
			// reapplied, so the county is in the list before it is selected. If it is not found,
			// both combos keep their defaults.
			XSlPow pow = cntrl.DajPowiat(ent.lpPow);
			if (pow != null)
			{
				cmbWoj.SelectedValue = pow.syWoj;
				FiltrujPowiaty();
				// The value is boxed as short, since a boxed int does not compare equal to a boxed
				// short.
				cmbPowiat.SelectedValue = (short)pow.lpPow;
			}
			txtKodGus.Text = ent.GusCode;
			txtStatus.Text = ent.status;
			this.ShowDialog(oknoRodzica);
			return xSlGmin;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (txtNazwa.Text.Trim() == "")
			{
				OknaDialogowe.AsteriskSzablon("Należy podać nazwę gminy.", this.Text, this);
				return;
			}
			// No selected county, for example a voivodeship with no counties, blocks the save.
			if (cmbPowiat.SelectedValue == null)
			{
				OknaDialogowe.AsteriskSzablon("Należy wybrać powiat.", this.Text, this);
				return;
			}
			// An add passes 0 as the municipality number; a change keeps the existing number and
			// stamps the current login and time.
			XSlGmin g = new XSlGmin(txtNazwa.Text.Trim(), txtStatus.Text.Trim(), modyfikowana == null ? 0 : modyfikowana.lpGmina,
				Convert.ToInt32(cmbPowiat.SelectedValue), txtKodGus.Text.Trim(), upr.Login, DateTime.Now);
			try
			{
				if (modyfikowana != null) cntrl.IntModyfikuj(g); else cntrl.IntDodaj(g);
			}
			catch (Exception exc)
			{
				// On failure the window stays open and xSlGmin stays null, so Dodaj or Modyfikuj
				// return null.
				if (modyfikowana != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return;
			}
			xSlGmin = g;
			this.Close();
		}
	}
}
