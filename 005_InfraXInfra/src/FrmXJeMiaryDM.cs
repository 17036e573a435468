// FrmXJeMiaryDM: the window that adds a unit of measure or changes one (symbol, name, GUS unit, the
// net-mass mark), opened by CntrlXJeMiary.Dodaj and CntrlXJeMiary.Modyfikuj; the GUS units come from
// CntrlXJeMiary.PobierzJednostkiGUS, only one unit carries the net-mass mark
// (CntrlXJeMiary.DajJednostkeZMasaNetto); saves through the controller.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Okno dopisania / zmiany jednostki miary.</summary>
	public class FrmXJeMiaryDM : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXJeMiary cntrl;
		/// <summary>
		/// Set only after a save succeeds; Dodaj and Modyfikuj return it, so it is null on Anuluj
		/// or after a failed save.
		/// </summary>
		private XJeMiary jednostka = null;
		/// <summary>
		/// Non-null only in change mode; it turns the save into an update and skips the duplicate
		/// check.
		/// </summary>
		private XJeMiary modyfikowana = null;
		private readonly DSXJeMiaryGUS dsGUS = new DSXJeMiaryGUS();

		private readonly TextBox txtSyJedn = new TextBox();
		private readonly TextBox txtNaJedn = new TextBox();
		private readonly ComboBox cmbGUS = new ComboBox();
		private readonly CheckBox chkMasaNetto = new CheckBox();
		private readonly Button btnOk = new Button();
		private readonly Button btnAnuluj = new Button();

		internal FrmXJeMiaryDM(Uprawnienia upr, CntrlXJeMiary cntrl)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.Text = "Jednostka miary - ";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			Label l1 = new Label(); l1.Text = "Symbol"; l1.SetBounds(10, 13, 110, 20);
			Label l2 = new Label(); l2.Text = "Nazwa"; l2.SetBounds(10, 40, 110, 20);
			Label l3 = new Label(); l3.Text = "Jednostka GUS"; l3.SetBounds(10, 67, 110, 20);
			txtSyJedn.SetBounds(125, 10, 100, 20);
			txtSyJedn.MaxLength = 10;
			txtNaJedn.SetBounds(125, 37, 285, 20);
			txtNaJedn.MaxLength = 60;
			cmbGUS.SetBounds(125, 64, 285, 20);
			// DropDownList allows only the units of the list, including the empty row inserted
			// below.
			cmbGUS.DropDownStyle = ComboBoxStyle.DropDownList;
			chkMasaNetto.Text = "Jednostka masy netto";
			chkMasaNetto.SetBounds(125, 91, 200, 20);
			btnOk.Text = "&OK";
			btnOk.SetBounds(250, 120, 75, 23);
			btnOk.Click += new EventHandler(btnOk_Click);
			btnAnuluj.Text = "&Anuluj";
			btnAnuluj.SetBounds(335, 120, 75, 23);
			btnAnuluj.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { l1, l2, l3, txtSyJedn, txtNaJedn, cmbGUS, chkMasaNetto, btnOk, btnAnuluj });
			this.AcceptButton = btnOk;
			this.CancelButton = btnAnuluj;
			this.ClientSize = new Size(420, 153);
			// The GUS units are loaded once in the constructor; an empty row is then inserted at
			// position 0 as the "no GUS unit" choice.
			cntrl.PobierzJednostkiGUS(dsGUS);
			DSXJeMiaryGUS.XJeMiaryGUSRow pusty = dsGUS.XJeMiaryGUS.NewXJeMiaryGUSRow();
			pusty.SyJmGUS = "";
			pusty.SyNaGUS = "";
			dsGUS.XJeMiaryGUS.Rows.InsertAt(pusty, 0);
			// The combo shows SyNaGUS and yields SyJmGUS as its value; the empty row yields "".
			cmbGUS.DataSource = dsGUS.XJeMiaryGUS;
			cmbGUS.DisplayMember = "SyNaGUS";
			cmbGUS.ValueMember = "SyJmGUS";
		}

		/// <summary>Dopisanie jednostki; zwraca dopisaną jednostkę albo null.</summary>
		internal XJeMiary Dodaj(IWin32Window oknoRodzica)
		{
			this.Text += "dopisanie";
			this.ShowDialog(oknoRodzica);
			return jednostka;
		}

		/// <summary>Zmiana jednostki (symbol bez zmian); zwraca zmienioną jednostkę albo null.</summary>
		internal XJeMiary Modyfikuj(XJeMiary ent, IWin32Window oknoRodzica)
		{
			this.Text += "modyfikacja";
			modyfikowana = ent;
			txtSyJedn.Text = ent.syJedn;
			txtSyJedn.Enabled = false;
			txtNaJedn.Text = ent.naJedn;
			chkMasaNetto.Checked = ent.masaNetto;
			// The selection is made on Load, once the window is being shown; a null GUS symbol
			// becomes "", which selects the empty row.
			this.Load += delegate { cmbGUS.SelectedValue = ent.syJmGUS ?? ""; };
			this.ShowDialog(oknoRodzica);
			return jednostka;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// The symbol is only trimmed here; its case is kept as typed.
			string sy = txtSyJedn.Text.Trim();
			if (sy == "" || txtNaJedn.Text.Trim() == "")
			{
				OknaDialogowe.AsteriskSzablon("Należy podać symbol i nazwę jednostki miary.", this.Text, this);
				return;
			}
			if (modyfikowana == null && XJeMiary.CzyIstnieje(sy))
			{
				OknaDialogowe.AsteriskSzablon("Jednostka miary o symbolu " + sy + " już istnieje.", this.Text, this);
				return;
			}
			// Only one unit may carry the net-mass mark; the save is refused if another unit holds
			// it, e.g. "kg" holds it and "t" is saved with the box ticked, but saving "kg" itself
			// passes.
			if (chkMasaNetto.Checked)
			{
				XJeMiary zMasa = cntrl.DajJednostkeZMasaNetto();
				if (zMasa != null && zMasa.syJedn != sy)
				{
					OknaDialogowe.AsteriskSzablon("Jednostką masy netto jest już jednostka " + zMasa.syJedn + ".", this.Text, this);
					return;
				}
			}
			// The empty row's "" (or no selection) is stored as null, so an empty choice is never
			// saved as "".
			string gus = cmbGUS.SelectedValue as string;
			XJeMiary x = new XJeMiary(sy, txtNaJedn.Text.Trim(), string.IsNullOrEmpty(gus) ? null : gus, chkMasaNetto.Checked);
			try
			{
				// On an exception the matching message is shown and the window stays open with
				// jednostka still null.
				if (modyfikowana != null) cntrl.ModyfikujInt(x); else cntrl.DodajInt(x);
			}
			catch (Exception exc)
			{
				if (modyfikowana != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return;
			}
			// The result is set only once the controller has saved without an exception.
			jednostka = x;
			this.Close();
		}
	}
}
