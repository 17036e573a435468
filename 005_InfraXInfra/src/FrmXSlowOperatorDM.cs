// FrmXSlowOperatorDM: the window that adds a data-area rule of an operator or changes one (action, a
// symbol or a range of symbols or a mask, allowed or not, validity dates), opened by
// CntrlXSlowOperator.Dodaj / Modyfikuj; a new rule gets the next Lp and the lowest priority of its
// action; the symbol can be chosen from the dictionary (CntrlXSlowOperator.SzukajSymbolu): the rule takes the
// code after the key's last separator (keys such as "XSS\ncode" of positions and cells carry the dictionary first).
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Okno dopisania / zmiany ograniczenia operatora.</summary>
	public class FrmXSlowOperatorDM : FrmXPolaEdycji
	{
		/// <summary>
		/// upr is read only in Zatwierdz, where its Login is stored as the rule's last changer
		/// (oper), separate from the restricted operator (_operator).
		/// </summary>
		private readonly Uprawnienia upr;
		private readonly CntrlXSlowOperator cntrl;
		private readonly string tabela, sySlow, oper;
		private readonly ComboBox cmbDzialanie = new ComboBox();
		private readonly TextBox kod32, zakresOd, zakresDo, dataOd, dataDo;
		private readonly CheckBox chkMaska = new CheckBox(), chkDozwolone = new CheckBox();
		/// <summary>
		/// regula stays null until Zatwierdz saves the rule, so Dodaj and Modyfikuj return null
		/// when the window closes without a successful save.
		/// </summary>
		private XSlowOperator regula = null;
		/// <summary>
		/// A non-null value switches Zatwierdz to change mode; that same object is edited and
		/// passed to ModyfikujInt.
		/// </summary>
		private XSlowOperator modyfikowana = null;

		internal FrmXSlowOperatorDM(Uprawnienia upr, CntrlXSlowOperator cntrl, string tabela, string sySlow, string nazwaTabeli, string oper, params string[] dzialaniaDodatkowe)
			: base("Ograniczenie operatora " + oper + " - " + nazwaTabeli + " - ")
		{
			this.upr = upr;
			this.cntrl = cntrl;
			this.tabela = tabela;
			this.sySlow = sySlow;
			this.oper = oper;
			// The text box from Pole only supplies the laid-out position of the labelled row; the
			// combo takes its Bounds and the box is removed. The two check boxes below use the
			// same placeholder rows.
			TextBox dz = Pole("Działanie", 30);
			cmbDzialanie.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbDzialanie.Bounds = dz.Bounds;
			this.Controls.Remove(dz);
			this.Controls.Add(cmbDzialanie);
			// Extra actions are added to the table from DajStandardoweDzialania with the same text
			// as key and value; a null params array counts as none.
			DataTable dzialania = cntrl.DajStandardoweDzialania().KluczWartosc;
			foreach (string d in dzialaniaDodatkowe ?? new string[0]) dzialania.Rows.Add(d, d);
			cmbDzialanie.DisplayMember = "Klucz";
			cmbDzialanie.ValueMember = "Wartosc";
			cmbDzialanie.DataSource = dzialania;
			kod32 = Pole("Symbol / maska (F2 - słownik)", 32);
			// F2 keeps only the part after the last occurrence of the first character of
			// ZnakiCzlonyKluczaPSK. If that character is absent, LastIndexOf gives -1, so
			// Substring(0) keeps the whole key. A null result from the search leaves the text
			// unchanged.
			kod32.KeyDown += delegate(object s, KeyEventArgs e) { if (e.KeyCode == Keys.F2) { string k = cntrl.SzukajSymbolu(sySlow, this); if (k != null) kod32.Text = k.Substring(k.LastIndexOf(XKP.XKPConst.ZnakiCzlonyKluczaPSK[0]) + 1); } };
			zakresOd = Pole("Zakres od", 32);
			zakresDo = Pole("Zakres do", 32);
			dataOd = Pole("Ważne od (rrrr-mm-dd)", 10);
			dataDo = Pole("Ważne do (rrrr-mm-dd)", 10);
			TextBox pm = Pole("", 1);
			chkMaska.Text = "symbol jest maską (* ?)";
			chkMaska.Bounds = new Rectangle(pm.Left, pm.Top, 200, 20);
			this.Controls.Remove(pm);
			this.Controls.Add(chkMaska);
			TextBox pd = Pole("", 1);
			chkDozwolone.Text = "dozwolone";
			// New rules start as allowed; Modyfikuj overwrites this with the stored value.
			chkDozwolone.Checked = true;
			chkDozwolone.Bounds = new Rectangle(pd.Left, pd.Top, 200, 20);
			this.Controls.Remove(pd);
			this.Controls.Add(chkDozwolone);
		}

		internal XSlowOperator Dodaj(IWin32Window oknoRodzica)
		{
			// The base title ends with " - ", so the mode word completes it.
			this.Text += "dopisanie";
			this.ShowDialog(oknoRodzica);
			return regula;
		}

		internal XSlowOperator Modyfikuj(XSlowOperator xso, IWin32Window oknoRodzica)
		{
			this.Text += "modyfikacja";
			modyfikowana = xso;
			// The action is locked because Zatwierdz writes dzialanie only for a new rule; a
			// changed selection would not be saved.
			cmbDzialanie.SelectedValue = xso.dzialanie;
			cmbDzialanie.Enabled = false;
			kod32.Text = xso.kod32; zakresOd.Text = xso.zakresOd32; zakresDo.Text = xso.zakresDo32;
			dataOd.Text = xso.dataWaznosciOd.HasValue ? xso.dataWaznosciOd.Value.ToString("yyyy-MM-dd") : "";
			dataDo.Text = xso.dataWaznosciDo.HasValue ? xso.dataWaznosciDo.Value.ToString("yyyy-MM-dd") : "";
			// A null stored flag is shown unchecked and is saved as false on OK.
			chkMaska.Checked = xso.kodToMaska ?? false;
			chkDozwolone.Checked = xso.dozwolone ?? false;
			this.ShowDialog(oknoRodzica);
			return regula;
		}

		/// <summary>
		/// Blank or unparseable text becomes null without a message, so a mistyped date saves the
		/// rule with no date on that side.
		/// </summary>
		private static DateTime? Data(string s) { DateTime d; return DateTime.TryParse(s.Trim(), out d) ? d : (DateTime?)null; }

		protected override bool Zatwierdz()
		{
			string dz = Convert.ToString(cmbDzialanie.SelectedValue);
			// An action is required, plus either a symbol or both ends of the range. For example,
			// an empty symbol with range "A" to "" is rejected.
			if (dz == "" || (kod32.Text.Trim() == "" && (zakresOd.Text.Trim() == "" || zakresDo.Text.Trim() == "")))
			{
				OknaDialogowe.AsteriskSzablon("Należy podać działanie i symbol, maskę albo zakres symboli.", this.Text, this);
				return false;
			}
			XSlowOperator r = modyfikowana ?? new XSlowOperator();
			if (modyfikowana == null)
			{
				// Identity fields, the company period, and the next Lp and priority within this
				// table, dictionary, operator and action are set only for a new rule; a changed
				// rule keeps its own.
				r._operator = oper; r.sySlow = sySlow; r.tabela = tabela; r.dzialanie = dz;
				r.okres = CntrlXOkresy.okresFirmy.okresO;
				r.lp = cntrl.DajNastepneLP(tabela, sySlow, oper, dz);
				r.priorytet = cntrl.DajNastepnyPriorytet(tabela, sySlow, oper, dz);
			}
			r.kod32 = kod32.Text.Trim(); r.zakresOd32 = zakresOd.Text.Trim(); r.zakresDo32 = zakresDo.Text.Trim();
			r.kodToMaska = chkMaska.Checked; r.dozwolone = chkDozwolone.Checked;
			r.dataWaznosciOd = Data(dataOd.Text); r.dataWaznosciDo = Data(dataDo.Text);
			r.oper = upr.Login; r.dataCzas = DateTime.Now;
			try
			{
				// On failure a mode-specific message is shown and false is returned, so regula
				// stays null.
				if (modyfikowana != null) cntrl.ModyfikujInt(r); else cntrl.DodajInt(r);
			}
			catch (Exception exc)
			{
				if (modyfikowana != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return false;
			}
			// regula is set only after the controller call succeeds.
			regula = r;
			return true;
		}
	}
}
