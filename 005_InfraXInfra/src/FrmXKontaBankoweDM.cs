// FrmXKontaBankoweDM: adds or changes a bank account of one subject (CntrlXKontaBankowe.Dopisz /
// Modyfikuj): country, bank (taken from the account number when not given; it must stand in the bank
// dictionary XSlBank, which the account lists join), number, title, currency, flags and the last day.
// The key (country, bank, number) is fixed when an account is changed.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Dopisanie / zmiana konta bankowego.</summary>
	public class FrmXKontaBankoweDM : Form
	{
		/// <summary>
		/// The dictionary and the owning subject; each new account is written under them, and the
		/// duplicate check uses them.
		/// </summary>
		private readonly string sySlow;
		private readonly string syKlucz;
		private readonly CntrlXKontaBankowe cntrl;
		/// <summary>
		/// Chooses whether a new account's owner goes into syPodm (XFirmaCechy) or syKth (any other
		/// mode).
		/// </summary>
		private readonly CntrlXKontaBankowe.Slownik tryb;
		private readonly Uprawnienia upr;
		/// <summary>
		/// The defaults PL and PLN apply to a new account; Modyfikuj overwrites them.
		/// </summary>
		private readonly TextBox txtKraj = new TextBox { Text = "PL", MaxLength = 3 };
		private readonly TextBox txtBank = new TextBox { MaxLength = 20 };
		private readonly TextBox txtKonto = new TextBox { MaxLength = 60 };
		private readonly TextBox txtTytul = new TextBox { MaxLength = 20 };
		private readonly TextBox txtWaluta = new TextBox { Text = "PLN", MaxLength = 3 };
		private readonly TextBox txtHBProgram = new TextBox { MaxLength = 20 };
		private readonly TextBox txtWBFormat = new TextBox { MaxLength = 20 };
		private readonly CheckBox chkIBAN = new CheckBox { Text = "IBAN" };
		private readonly CheckBox chkGlowne = new CheckBox { Text = "Główne" };
		private readonly CheckBox chkAktywny = new CheckBox { Text = "Aktywne", Checked = true };
		/// <summary>
		/// Unchecked by default, so an account has no last day unless the box is ticked.
		/// </summary>
		private readonly DateTimePicker dtpDoDnia = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false };
		private XKontaBankowe modyfikowany = null;
		/// <summary>
		/// Returned by Dopisz and Modyfikuj; it is set only after a successful save.
		/// </summary>
		private XKontaBankowe wynik = null;

		public FrmXKontaBankoweDM(string sySlow, string syKlucz, CntrlXKontaBankowe cntrl, CntrlXKontaBankowe.Slownik tryb, Uprawnienia upr)
		{
			this.sySlow = sySlow;
			this.syKlucz = syKlucz;
			this.cntrl = cntrl;
			this.tryb = tryb;
			this.upr = upr;
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new Size(440, 300);
			// The two arrays run in parallel: index i gives a label and its field, 26 px apart;
			// field 2, the account number, is 300 px wide. For example, i = 3 puts the label at
			// top 93 and the field at top 90.
			string[] etykiety = { "Kraj", "Nr banku", "Nr konta", "Tytuł konta", "Waluta", "Program HB", "Format wyciągu", "Do dnia" };
			Control[] pola = { txtKraj, txtBank, txtKonto, txtTytul, txtWaluta, txtHBProgram, txtWBFormat, dtpDoDnia };
			for (int i = 0; i < pola.Length; i++)
			{
				Controls.Add(new Label { Text = etykiety[i], Left = 8, Top = 15 + 26 * i, Width = 110 });
				pola[i].SetBounds(120, 12 + 26 * i, i == 2 ? 300 : 160, 20);
				Controls.Add(pola[i]);
			}
			chkIBAN.SetBounds(120, 222, 80, 20);
			chkGlowne.SetBounds(205, 222, 80, 20);
			chkAktywny.SetBounds(290, 222, 80, 20);
			Button btnOk = new Button { Text = "OK", Left = 260, Top = 262, Width = 75 };
			Button btnAnuluj = new Button { Text = "Anuluj", Left = 345, Top = 262, Width = 75, DialogResult = DialogResult.Cancel };
			// OK has no DialogResult; the window closes only when Zapisz has saved.
			btnOk.Click += delegate { Zapisz(); };
			AcceptButton = btnOk;
			CancelButton = btnAnuluj;
			Controls.AddRange(new Control[] { chkIBAN, chkGlowne, chkAktywny, btnOk, btnAnuluj });
		}

		internal XKontaBankowe Dopisz(IWin32Window oknoRodzica)
		{
			// Without an owning subject the window is not shown, and null is returned.
			if (string.IsNullOrEmpty(syKlucz))
			{
				OknaDialogowe.ErrorSzablon("Nie wskazano podmiotu, do którego należy konto.");
				return null;
			}
			Text = "Dopisanie konta bankowego";
			ShowDialog(oknoRodzica);
			return wynik;
		}

		internal XKontaBankowe Modyfikuj(XKontaBankowe ent, IWin32Window oknoRodzica)
		{
			modyfikowany = ent;
			Text = "Zmiana konta bankowego " + ent.nrKonta;
			txtKraj.Text = ent.syKraj; txtBank.Text = ent.nrBanku; txtKonto.Text = ent.nrKonta;
			// The key (country, bank, number) is read-only, and Zapisz does not write the key
			// again for a change.
			txtKraj.ReadOnly = txtBank.ReadOnly = txtKonto.ReadOnly = true;
			txtTytul.Text = ent.kodTytuluKonta; txtWaluta.Text = ent.syWaluty;
			txtHBProgram.Text = ent.hBProgram; txtWBFormat.Text = ent.wBFormat;
			// A null flag shows as unchecked, since only true ticks the box.
			chkIBAN.Checked = ent.kontoIBAN == true; chkGlowne.Checked = ent.czyGlowne == true; chkAktywny.Checked = ent.aktywny == true;
			if (ent.doDnia.HasValue) { dtpDoDnia.Value = ent.doDnia.Value; dtpDoDnia.Checked = true; }
			ShowDialog(oknoRodzica);
			return wynik;
		}

		/// <summary>
		/// Trimmed text, with empty text as null, so blank optional fields are saved as null.
		/// </summary>
		private static string Tekst(TextBox t) { string s = t.Text.Trim(); return s == "" ? null : s; }

		private void Zapisz()
		{
			// Spaces are removed from the number, e.g. "12 1090 0000" becomes "1210900000".
			string nrKonta = txtKonto.Text.Replace(" ", "").Trim();
			string nrBanku = txtBank.Text.Trim();
			if (modyfikowany == null)
			{
				// An empty bank number is taken from XSlBank by the account number; if nothing is
				// found it stays empty, and the check below refuses it.
				if (nrBanku == "" && nrKonta != "")
				{
					XSlBank wgKonta = XSlBank.DajObiektWgKontaIBAN(nrKonta);
					if (wgKonta != null) nrBanku = wgKonta.nrBanku;
				}
				string blad = null;
				// The checks run in this order and only the first failure is reported: missing
				// country or number, then a bank not in XSlBank, then an account already stored
				// for this subject.
				if (txtKraj.Text.Trim() == "" || nrKonta == "") blad = "Podaj kraj i numer konta.";
				else if (nrBanku == "" || XSlBank.DajObiekt(nrBanku) == null) blad = "Bank " + nrBanku + " nie jest w słowniku banków.";
				else if (XKontaBankowe.CzyIstnieje(sySlow, syKlucz, txtKraj.Text.Trim(), nrBanku, nrKonta)) blad = "Konto " + nrKonta + " już jest zapisane.";
				if (blad != null) { OknaDialogowe.ErrorSzablon(blad); return; }
			}
			// When changing, the fields are written onto the object passed to Modyfikuj; when
			// adding, a new object gets the key and owner.
			XKontaBankowe ent = modyfikowany ?? new XKontaBankowe();
			if (modyfikowany == null)
			{
				ent.sySlow = sySlow; ent.syKlucz = syKlucz; ent.syKraj = txtKraj.Text.Trim(); ent.nrBanku = nrBanku; ent.nrKonta = nrKonta;
				if (tryb == CntrlXKontaBankowe.Slownik.XFirmaCechy) ent.syPodm = syKlucz; else ent.syKth = syKlucz;
			}
			ent.kodTytuluKonta = Tekst(txtTytul); ent.syWaluty = Tekst(txtWaluta);
			ent.hBProgram = Tekst(txtHBProgram); ent.wBFormat = Tekst(txtWBFormat);
			ent.kontoIBAN = chkIBAN.Checked; ent.czyGlowne = chkGlowne.Checked; ent.aktywny = chkAktywny.Checked;
			// Only the date part is kept; an unticked picker saves no last day.
			ent.doDnia = dtpDoDnia.Checked ? dtpDoDnia.Value.Date : (DateTime?)null;
			ent.oper = upr.Login;
			try
			{
				// On an exception the matching message is shown and the window stays open with
				// wynik still null.
				if (modyfikowany == null) cntrl.DopiszInt(ent); else cntrl.ModyfikujInt(ent);
			}
			catch (Exception ex)
			{
				if (modyfikowany == null) OknaDialogowe.DodawanieNiePowiodloSie(this, ex); else OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, ex);
				return;
			}
			// The result is set only after the controller's save has returned without an
			// exception.
			wynik = ent;
			Close();
		}
	}
}
