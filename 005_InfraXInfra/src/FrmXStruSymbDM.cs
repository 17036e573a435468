// FrmXStruSymbDM: adds a symbol structure (CntrlXStruSymb.Dodaj) - the table still without a structure in the
// period, the column's length and number of members, description, and its members one by one
// (CntrlXStruSymb.DodajCzlon / ModyfikujCzlon); the structure is saved with its members when their lengths
// and separators fill the column (CzyDanePoprawne). Changing (Modyfikuj) edits the description only.
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Dopisanie / zmiana struktury symbolu.</summary>
	public class FrmXStruSymbDM : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlXStruSymb cntrl;
		/// <summary>
		/// The members are collected in this local DataSet and saved with the structure in one
		/// DodajInt call.
		/// </summary>
		private readonly DSXStruSymbCzl dsCzlony = new DSXStruSymbCzl();
		private readonly ComboBox cmbTablica = new ComboBox { Left = 130, Top = 10, Width = 300, DropDownStyle = ComboBoxStyle.DropDownList };
		/// <summary>
		/// The symbol length is limited to 1..MaxDlugoscSymboluKAIM; the member count (next
		/// control) is limited to 1..15.
		/// </summary>
		private readonly NumericUpDown numDlugosc = new NumericUpDown { Left = 130, Top = 38, Width = 70, Minimum = 1, Maximum = CntrlXStruSymb.MaxDlugoscSymboluKAIM, Value = CntrlXStruSymb.DomyslnaDlugoscSymbolu };
		private readonly NumericUpDown numCzlony = new NumericUpDown { Left = 330, Top = 38, Width = 60, Minimum = 1, Maximum = 15, Value = 1 };
		private readonly TextBox txtOpis = new TextBox { Left = 130, Top = 66, Width = 300, MaxLength = 255 };
		private readonly DataGridView dgCzlony = FrmXStruSymbCzlony.Siatka("dgCzlony");
		/// <summary>
		/// modyfikowany non-null means change mode, in which only the description is saved; wynik
		/// is what Dodaj or Modyfikuj return, null when cancelled or failed.
		/// </summary>
		private XStruSymb modyfikowany = null;
		private XStruSymb wynik = null;

		public FrmXStruSymbDM(Uprawnienia upr, CntrlXStruSymb cntrl)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(460, 340);
			Panel gora = new Panel { Dock = DockStyle.Top, Height = 130 };
			Button btnDodajCzlon = new Button { Text = "Dodaj &człon", Left = 130, Top = 96, Width = 100 };
			Button btnZmienCzlon = new Button { Text = "&Zmień człon", Left = 240, Top = 96, Width = 100 };
			btnDodajCzlon.Click += delegate { DodajCzlon(); };
			btnZmienCzlon.Click += delegate { ZmienCzlon(); };
			gora.Controls.AddRange(new Control[] { new Label { Text = "Tablica", Left = 8, Top = 13, Width = 110 }, cmbTablica,
				new Label { Text = "Długość symbolu", Left = 8, Top = 41, Width = 110 }, numDlugosc, new Label { Text = "Członów", Left = 250, Top = 41, Width = 70 }, numCzlony,
				new Label { Text = "Opis", Left = 8, Top = 69, Width = 110 }, txtOpis, btnDodajCzlon, btnZmienCzlon });
			// The grid is bound straight to the local members table, so members added through the
			// controller appear at once.
			dgCzlony.DataSource = dsCzlony.XStruSymbCzl;
			Panel dol = new Panel { Dock = DockStyle.Bottom, Height = 36 };
			Button btnOk = new Button { Text = "OK", Left = 270, Top = 6, Width = 75 };
			Button btnAnuluj = new Button { Text = "Anuluj", Left = 355, Top = 6, Width = 75, DialogResult = DialogResult.Cancel };
			btnOk.Click += delegate { Zapisz(); };
			dol.Controls.AddRange(new Control[] { btnOk, btnAnuluj });
			// No AcceptButton is set, so Enter does not run Zapisz.
			CancelButton = btnAnuluj;
			// The Fill grid is added before the docked panels so it takes the space they leave.
			Controls.Add(dgCzlony);
			Controls.Add(gora);
			Controls.Add(dol);
		}

		internal XStruSymb Dodaj(IWin32Window oknoRodzica)
		{
			// When every table already has a structure, a message is shown and null is returned
			// without opening the window.
			if (!cntrl.CzyDopisywanieSymboluMozliwe())
			{
				OknaDialogowe.AsteriskSzablon("Struktury symboli wszystkich tablic są już zdefiniowane.");
				return null;
			}
			Text = "Dopisanie struktury symbolu";
			cmbTablica.Items.AddRange(cntrl.DajDopuszczalneTablice());
			cmbTablica.SelectedIndex = 0;
			ShowDialog(oknoRodzica);
			return wynik;
		}

		internal XStruSymb Modyfikuj(XStruSymb ent, IWin32Window oknoRodzica)
		{
			Text = "Zmiana struktury symbolu " + ent.tablica + "." + ent.kolumna;
			modyfikowany = ent;
			cmbTablica.Items.Add(cntrl.DajNazweTabeli(ent.tablica));
			cmbTablica.SelectedIndex = 0;
			// In change mode the table, length and count are locked, and the member buttons do
			// nothing.
			cmbTablica.Enabled = numDlugosc.Enabled = numCzlony.Enabled = false;
			// Maximum is raised before Value so a stored length above the constant cannot throw.
			numDlugosc.Maximum = Math.Max(numDlugosc.Maximum, ent.dlugKol ?? 1);
			numDlugosc.Value = ent.dlugKol ?? 1;
			numCzlony.Value = ent.iloCzl ?? 1;
			txtOpis.Text = ent.opisDef;
			// The stored members are loaded for display only.
			cntrl.DajCzlonyDlaSymbolu(ent, dsCzlony);
			ShowDialog(oknoRodzica);
			return wynik;
		}

		private int MaxDlugoscCzlonu()
		{
			// The controller works out the length still free from the symbol length, the member
			// count and the members entered so far.
			return cntrl.WyliczMaxDlugoscCzlonu((int)numDlugosc.Value, (int)numCzlony.Value, dsCzlony);
		}

		private void DodajCzlon()
		{
			// Members are added only when adding a structure and while fewer exist than declared;
			// with 3 declared and 2 present, member 3 is added.
			if (modyfikowany != null || dsCzlony.XStruSymbCzl.Count >= numCzlony.Value) return;
			int max = MaxDlugoscCzlonu();
			if (max < 1) return;
			// max is passed both as the limit and as the default, so a new member proposes all the
			// free length; its number is Count + 1.
			cntrl.DodajCzlon(max, max, (string)cmbTablica.SelectedItem, dsCzlony.XStruSymbCzl.Count + 1, dsCzlony, this);
		}

		private void ZmienCzlon()
		{
			if (modyfikowany != null || dgCzlony.CurrentRow == null) return;
			DSXStruSymbCzl.XStruSymbCzlRow r = (DSXStruSymbCzl.XStruSymbCzlRow)((System.Data.DataRowView)dgCzlony.CurrentRow.DataBoundItem).Row;
			// The member's own length is added to what MaxDlugoscCzlonu leaves, so the member may
			// keep or grow its current length.
			cntrl.ModyfikujCzlon(r, XStruSymbCzl.DataRow2XStruSymbCzl(r), MaxDlugoscCzlonu() + r.DlCzl, this);
		}

		private void Zapisz()
		{
			try
			{
				if (modyfikowany != null)
				{
					// Only the description is updated on the existing object before ModyfikujInt.
					modyfikowany.opisDef = txtOpis.Text.Trim();
					cntrl.ModyfikujInt(modyfikowany);
					wynik = modyfikowany;
				}
				else
				{
					// The controller checks that lengths and separators fill the symbol and that
					// the number of members matches; otherwise the window stays open.
					if (!cntrl.CzyDanePoprawne((int)numDlugosc.Value, (int)numCzlony.Value, dsCzlony))
					{
						OknaDialogowe.ErrorSzablon("Długości członów i rozdzielniki nie wypełniają długości symbolu albo liczba członów jest inna niż podana.");
						return;
					}
					string nazwa = (string)cmbTablica.SelectedItem;
					// The table code is taken from the chosen name; the column code and the column
					// name are looked up from the table code and from the name.
					string tablica = cntrl.DajKodTabeli(nazwa);
					XStruSymb ent = new XStruSymb(CntrlXOkresy.okresFirmy.okresO, tablica, cntrl.DajKodKolumny(tablica), cntrl.DajNazweKolumny(nazwa),
						(int)numDlugosc.Value, (int)numCzlony.Value, txtOpis.Text.Trim(), upr.Login, DateTime.Now);
					cntrl.DodajInt(ent, dsCzlony);
					wynik = ent;
				}
			}
			catch (Exception ex)
			{
				// An error leaves wynik unset and the window open; Close runs only after a
				// successful save.
				OknaDialogowe.ErrorSzablon(this, ex);
				return;
			}
			Close();
		}
	}
}
