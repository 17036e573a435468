// FrmXTabVatKolejnosc: the window that sets the presentation order of the VAT positions, opened by
// CntrlXTabVat.UstalKolejnosc: positions move up and down, OK numbers them 1, 2, ... and saves the
// order through CntrlXTabVat.SaveOrder.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Okno ustalenia kolejności pozycji tabeli VAT.</summary>
	public class FrmXTabVatKolejnosc : Form
	{
		private readonly CntrlXTabVat cntrl;
		private readonly DSXTabVat ds = new DSXTabVat();
		/// <summary>
		/// Holds the PozVat symbols in display order. On OK each symbol's index plus one becomes
		/// its LpPrezentacji.
		/// </summary>
		private readonly ListBox lista = new ListBox();

		internal FrmXTabVatKolejnosc(Uprawnienia upr, CntrlXTabVat cntrl)
		{
			this.cntrl = cntrl;
			this.Text = "Tabela VAT - kolejność pozycji";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(360, 320);
			lista.SetBounds(5, 5, 260, 310);
			Button btnWyzej = new Button(); btnWyzej.Text = "W&yżej"; btnWyzej.SetBounds(275, 5, 80, 23); btnWyzej.Click += delegate { Przesun(-1); };
			Button btnNizej = new Button(); btnNizej.Text = "&Niżej"; btnNizej.SetBounds(275, 33, 80, 23); btnNizej.Click += delegate { Przesun(1); };
			Button btnOk = new Button(); btnOk.Text = "&OK"; btnOk.SetBounds(275, 262, 80, 23); btnOk.Click += new EventHandler(btnOk_Click);
			Button btnAnuluj = new Button(); btnAnuluj.Text = "&Anuluj"; btnAnuluj.SetBounds(275, 290, 80, 23); btnAnuluj.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { lista, btnWyzej, btnNizej, btnOk, btnAnuluj });
			this.CancelButton = btnAnuluj;
			this.Load += delegate
			{
				// Positions are listed in the order GetData leaves the rows in the table.
				cntrl.GetData(ds);
				foreach (DSXTabVat.XTabVatRow r in ds.XTabVat.Rows) lista.Items.Add(r.PozVat);
			};
		}

		/// <summary>
		/// Moves the selected symbol by o places (-1 is up, +1 is down) and keeps it selected. It
		/// does nothing when nothing is selected or the move would pass an end, e.g. index 0 with o
		/// = -1.
		/// </summary>
		private void Przesun(int o)
		{
			int i = lista.SelectedIndex;
			if (i < 0 || i + o < 0 || i + o >= lista.Items.Count) return;
			object p = lista.Items[i];
			lista.Items.RemoveAt(i);
			lista.Items.Insert(i + o, p);
			lista.SelectedIndex = i + o;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// Each row is looked up by the session period and its symbol. For example, a list
			// reading 23, 8, 0 gives LpPrezentacji 1, 2 and 3.
			for (int i = 0; i < lista.Items.Count; i++)
				ds.XTabVat.FindByOkresOPozVat(CntrlXOkresy.okresFirmy.okresO, (string)lista.Items[i]).LpPrezentacji = i + 1;
			// After a failed save the window stays open, and the numbers already written into ds
			// are kept.
			try { cntrl.SaveOrder(ds); }
			catch (Exception exc) { OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc); return; }
			this.Close();
		}
	}
}
