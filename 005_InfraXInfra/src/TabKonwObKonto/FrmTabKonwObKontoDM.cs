// FrmTabKonwObKontoDM: adds or changes a conversion table objects - account (CntrlTabKonwObKonto.DopiszWyk,
// ModyfikujWyk): its symbol (key, fixed when changed), name, dictionary of objects, kind of conversion
// (A, B - analytic of the dictionary SySlowAnal, which they need; K, L - account), target period and description.
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.GarmeTor;
using Infra.Standardy;

namespace Infra.XInfra.TabKonwObKonto
{
	/// <summary>Dopisanie / zmiana tablicy konwersji.</summary>
	public class FrmTabKonwObKontoDM : Form
	{
		private readonly CntrlTabKonwObKonto cntrl;
		private readonly Uprawnienia upr;
		private readonly TextBox txtSyTabKonw = Pole(0, 20);
		private readonly TextBox txtNzTabKonw = Pole(1, 100);
		private readonly TextBox txtSySlow = Pole(2, 5);
		/// <summary>
		/// Placed on row 3, where Pole would put it. The list order matters: Zapisz treats indexes
		/// 0 and 1 (A and B) as the kinds that need an analytic dictionary.
		/// </summary>
		private readonly ComboBox cmbAlgKonw = new ComboBox { Left = 150, Top = 12 + 3 * 28, Width = 60, DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly TextBox txtSySlowAnal = Pole(4, 5);
		private readonly NumericUpDown numOkresODocelowy = new NumericUpDown { Left = 150, Top = 12 + 5 * 28, Width = 80, Maximum = 32767 };
		private readonly TextBox txtOpis = Pole(6, 255);
		private XTabKonwWyk modyfikowany = null;
		/// <summary>
		/// modyfikowany is null in add mode and holds the edited record in change mode. wynik stays
		/// null unless a save succeeds, so Dopisz and Modyfikuj return null after Anuluj or closing
		/// the window.
		/// </summary>
		private XTabKonwWyk wynik = null;

		/// <summary>
		/// Places a text box by row index, with Top = 12 + row*28. For example, row 2 gets Top 68
		/// and MaxLength 5.
		/// </summary>
		private static TextBox Pole(int wiersz, int dlugosc) { return new TextBox { Left = 150, Top = 12 + wiersz * 28, Width = 260, MaxLength = dlugosc }; }

		public FrmTabKonwObKontoDM(CntrlTabKonwObKonto cntrl, Uprawnienia upr)
		{
			this.cntrl = cntrl;
			this.upr = upr;
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new System.Drawing.Size(430, 260);
			cmbAlgKonw.Items.AddRange(new object[] { "A", "B", "K", "L" });
			cmbAlgKonw.SelectedIndex = 0;
			string[] etykiety = { "Tablica", "Nazwa", "Słownik obiektów", "Rodzaj konwersji", "Słownik analityki", "Okres docelowy", "Opis" };
			for (int i = 0; i < etykiety.Length; i++)
				Controls.Add(new Label { Text = etykiety[i], Left = 10, Top = 15 + i * 28, Width = 135 });
			Button btnOk = new Button { Text = "OK", Left = 250, Top = 222, Width = 75 };
			// Anuluj closes the dialog through its DialogResult. OK has no DialogResult and closes
			// only when Zapisz succeeds, so a validation or save error keeps the dialog open.
			Button btnAnuluj = new Button { Text = "Anuluj", Left = 335, Top = 222, Width = 75, DialogResult = DialogResult.Cancel };
			btnOk.Click += delegate { Zapisz(); };
			AcceptButton = btnOk;
			CancelButton = btnAnuluj;
			Controls.AddRange(new Control[] { txtSyTabKonw, txtNzTabKonw, txtSySlow, cmbAlgKonw, txtSySlowAnal, numOkresODocelowy, txtOpis, btnOk, btnAnuluj });
			// The company period is the default target period. Modyfikuj overwrites it only when
			// the record has a target period of its own.
			numOkresODocelowy.Value = CntrlXOkresy.okresFirmy.okresO;
		}

		internal XTabKonwWyk Dopisz(IWin32Window oknoRodzica)
		{
			Text = "Dopisanie tablicy konwersji";
			ShowDialog(oknoRodzica);
			return wynik;
		}

		internal XTabKonwWyk Modyfikuj(XTabKonwWyk ent, IWin32Window oknoRodzica)
		{
			Text = "Zmiana tablicy konwersji " + ent.syTabKonw;
			modyfikowany = ent;
			txtSyTabKonw.Text = ent.syTabKonw;
			// The symbol is the key, so it is shown read-only when changing a table.
			txtSyTabKonw.ReadOnly = true;
			txtNzTabKonw.Text = ent.nzTabKonw;
			txtSySlow.Text = ent.sySlow;
			// With no stored kind the combo keeps its default, A.
			if (ent.algKonw.HasValue) cmbAlgKonw.SelectedItem = ent.algKonw.Value.ToString();
			txtSySlowAnal.Text = ent.sySlowAnal;
			if (ent.okresODocelowy.HasValue) numOkresODocelowy.Value = ent.okresODocelowy.Value;
			txtOpis.Text = ent.opis255;
			ShowDialog(oknoRodzica);
			return wynik;
		}

		private void Zapisz()
		{
			// Kinds A and B (index 0 and 1) also need the analytic dictionary. For K or L an empty
			// analytic field passes.
			if (txtSyTabKonw.Text.Trim() == "" || txtSySlow.Text.Trim() == "" || (cmbAlgKonw.SelectedIndex < 2 && txtSySlowAnal.Text.Trim() == ""))
			{
				OknaDialogowe.ErrorSzablon("Podaj symbol tablicy i słownik obiektów (dla A, B także słownik analityki).");
				return;
			}
			// When changing, the creation operator and time are copied from the edited record, and
			// only the modification fields get the current login and time. The period is always
			// the company period.
			XTabKonwWyk ent = new XTabKonwWyk(CntrlXOkresy.okresFirmy.okresO, txtSyTabKonw.Text.Trim(), txtSySlow.Text.Trim(), txtNzTabKonw.Text.Trim(),
				cmbAlgKonw.SelectedItem.ToString()[0], (int)numOkresODocelowy.Value, txtSySlowAnal.Text.Trim(), txtOpis.Text.Trim(),
				modyfikowany != null ? modyfikowany.operZaloz : upr.Login, modyfikowany != null ? modyfikowany.dataCzasZaloz : DateTime.Now, upr.Login, DateTime.Now);
			try
			{
				// An exception from the controller is shown with the add or change message. wynik
				// stays unset and the dialog stays open.
				if (modyfikowany == null) cntrl.DopiszWykInt(ent); else cntrl.ModyfikujWykInt(ent);
			}
			catch (Exception ex)
			{
				if (modyfikowany == null) OknaDialogowe.DodawanieNiePowiodloSie(this, ex); else OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, ex);
				return;
			}
			wynik = ent;
			Close();
		}
	}
}
