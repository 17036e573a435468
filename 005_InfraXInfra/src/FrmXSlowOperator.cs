// FrmXSlowOperator: the data-area rules of one operator in one dictionary (CntrlXSlowOperator.
// DefiniowanieOgraniczenDlaOperatora, PokazOgraniczeniaOperatora - then only the rules of one action):
// adds, changes, deletes rules and moves their priority through the controller, and opens the test
// of the rules (TestujUprawnienia).
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Okno ograniczeń obszaru danych operatora.</summary>
	public class FrmXSlowOperator : Form
	{
		private readonly CntrlXSlowOperator cntrl;
		/// <summary>
		/// Table, dictionary, table name and operator identify the set of rules; they are passed
		/// unchanged to every controller call.
		/// </summary>
		private readonly string tabela, sySlow, nazwaTabeli, oper;
		/// <summary>
		/// Extra actions that are passed through to loading, adding, changing and testing the
		/// rules.
		/// </summary>
		private readonly string[] dzialaniaDodatkowe;
		private readonly DSXSlowOperator ds = new DSXSlowOperator();
		private readonly BindingSource bds = new BindingSource();

		internal FrmXSlowOperator(Uprawnienia upr, CntrlXSlowOperator cntrl, string tabela, string sySlow, string nazwaTabeli, string oper, params string[] dzialaniaDodatkowe)
		{
			this.cntrl = cntrl;
			this.tabela = tabela;
			this.sySlow = sySlow;
			this.nazwaTabeli = nazwaTabeli;
			this.oper = oper;
			this.dzialaniaDodatkowe = dzialaniaDodatkowe;
			this.Text = "Ograniczenia operatora " + oper + " - " + nazwaTabeli;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(760, 400);
			bds.DataSource = ds;
			bds.DataMember = ds.XSlowOperator.TableName;
			// Sorting by action and then by priority keeps each action's rules together in
			// priority order.
			bds.Sort = "Dzialanie, Priorytet";
			DataGridView grid = FrmWyborOperatora.Siatka(this, new Rectangle(8, 8, 744, 346), bds, "Dzialanie", "Działanie", "Priorytet", "Priorytet",
				"Kod32", "Symbol / maska", "ZakresOd32", "Od", "ZakresDo32", "Do", "KodToMaska", "Maska", "Dozwolone", "Dozwolone");
			// Row index -1 is the header row, so a double click there does not open a change.
			grid.CellDoubleClick += delegate(object s, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) Zmien(); };
			int x = 8;
			// The list is reloaded only when the add dialog returns a rule, so a cancel changes
			// nothing.
			FrmWyborOperatora.Przycisk(this, "&Dopisz", ref x, delegate { if (cntrl.Dodaj(this, tabela, sySlow, nazwaTabeli, oper, dzialaniaDodatkowe) != null) Wczytaj(); });
			FrmWyborOperatora.Przycisk(this, "&Zmień", ref x, delegate { Zmien(); });
			FrmWyborOperatora.Przycisk(this, "&Usuń", ref x, delegate
			{
				XSlowOperator r = Biezacy();
				// The controller deletes the rule only if one is selected and the confirmation
				// gets a Yes.
				if (r == null || OknaDialogowe.Usunac(this) != DialogResult.Yes) return;
				cntrl.Usun(r);
				Wczytaj();
			});
			// After a priority move the list is reloaded so that the grid shows the new order
			// under the sort.
			FrmWyborOperatora.Przycisk(this, "W &górę", ref x, delegate { XSlowOperator r = Biezacy(); if (r != null) { cntrl.PrzesunPriorytetWGore(r); Wczytaj(); } });
			FrmWyborOperatora.Przycisk(this, "W d&ół", ref x, delegate { XSlowOperator r = Biezacy(); if (r != null) { cntrl.PrzesunPriorytetWDol(r); Wczytaj(); } });
			// Testing changes no rule, so the list is not reloaded.
			FrmWyborOperatora.Przycisk(this, "&Test", ref x, delegate { cntrl.TestujUprawnienia(true, this, tabela, sySlow, nazwaTabeli, oper, dzialaniaDodatkowe); });
			FrmWyborOperatora.Przycisk(this, "Za&mknij", ref x, delegate { Close(); });
			// Data is loaded when the window loads, so a filter set by
			// PokazOgraniczeniaDlaDzialania before ShowDialog already applies to it.
			this.Load += delegate { Wczytaj(); };
		}

		private void Wczytaj() { cntrl.DajOgraniczeniaOperatora(ds, tabela, sySlow, oper, dzialaniaDodatkowe); }

		/// <summary>
		/// The rule under the grid's cursor, converted from its data row; null when the list is
		/// empty.
		/// </summary>
		private XSlowOperator Biezacy()
		{
			DataRowView v = bds.Current as DataRowView;
			return v == null ? null : XSlowOperator.DataRow2XSlowOperator(v.Row);
		}

		private void Zmien()
		{
			XSlowOperator r = Biezacy();
			if (r != null && cntrl.Modyfikuj(tabela, this, sySlow, nazwaTabeli, oper, r, dzialaniaDodatkowe) != null) Wczytaj();
		}

		/// <summary>Pokazuje tylko ograniczenia jednego działania.</summary>
		internal void PokazOgraniczeniaDlaDzialania(string dzialanie, IWin32Window oknoRodzica)
		{
			// A null action is treated as empty and quotes are doubled; for example, O'R gives
			// Dzialanie='O''R'.
			bds.Filter = "Dzialanie='" + (dzialanie ?? "").Replace("'", "''") + "'";
			this.ShowDialog(oknoRodzica);
		}
	}
}
