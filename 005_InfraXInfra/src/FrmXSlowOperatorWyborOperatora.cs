// FrmXSlowOperatorWyborOperatora: the operators and the actions they have data-area rules for in one
// dictionary (CntrlXSlowOperator.DefiniowanieOgraniczen*); opens the rules of the chosen operator
// (DefiniowanieOgraniczenDlaOperatora) or removes all of them (UsunWszystkieOgraniczenia).
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Okno operatorów z ograniczeniami obszaru danych słownika.</summary>
	public class FrmXSlowOperatorWyborOperatora : Form
	{
		private readonly CntrlXSlowOperator cntrl;
		private readonly string tabela, sySlow, nazwaTabeli;
		/// <summary>
		/// The extra actions are passed both to loading and to the rules window, so their columns
		/// and choices match.
		/// </summary>
		private readonly string[] dzialaniaDodatkowe;
		private readonly DSXSlowOperWyborOperatora ds = new DSXSlowOperWyborOperatora();
		private readonly DataGridView grid;

		internal FrmXSlowOperatorWyborOperatora(Uprawnienia upr, CntrlXSlowOperator cntrl, string tabela, string sySlow, string nazwaTabeli, params string[] dzialaniaDodatkowe)
		{
			this.cntrl = cntrl;
			this.tabela = tabela;
			this.sySlow = sySlow;
			this.nazwaTabeli = nazwaTabeli;
			this.dzialaniaDodatkowe = dzialaniaDodatkowe;
			this.Text = "Obszary uprawnień - " + nazwaTabeli;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(640, 400);
			// The grid shows ds.XSlowOperatorUpr through column-name and header pairs: operator,
			// name, and one column per action.
			grid = FrmWyborOperatora.Siatka(this, new Rectangle(8, 8, 624, 346), ds.XSlowOperatorUpr, "Operator", "Operator", "NazwaOper", "Nazwa",
				"Dopisz", "Dopisz", "Zmien", "Zmień", "Usun", "Usuń", "Edycja", "Edycja", "Wybor", "Wybór");
			// A double click on the header row (RowIndex -1) is ignored.
			grid.CellDoubleClick += delegate(object s, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) Ograniczenia(); };
			// Przycisk moves x by ref, so the buttons are laid out side by side in the order they
			// are created.
			int x = 8;
			FrmWyborOperatora.Przycisk(this, "&Ograniczenia", ref x, delegate { Ograniczenia(); });
			FrmWyborOperatora.Przycisk(this, "&Usuń wszystkie", ref x, delegate
			{
				string oper = Biezacy();
				// Nothing happens without a current operator or without a Yes to the confirmation.
				if (oper == null || OknaDialogowe.Usunac(this) != DialogResult.Yes) return;
				cntrl.UsunWszystkieOgraniczenia(tabela, sySlow, oper);
				Wczytaj();
			});
			FrmWyborOperatora.Przycisk(this, "Za&mknij", ref x, delegate { Close(); });
			// Data is loaded on Load rather than in the constructor, after the grid is bound.
			this.Load += delegate { Wczytaj(); };
		}

		private void Wczytaj() { cntrl.DajDaneOgraniczeniaOperatorow(ds, tabela, sySlow, dzialaniaDodatkowe); }

		private string Biezacy()
		{
			// Returns null when there is no current row or its item is not a DataRowView; both
			// callers stop then.
			DataRowView v = grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DataRowView;
			return v == null ? null : Convert.ToString(v.Row["Operator"]);
		}

		private void Ograniczenia()
		{
			string oper = Biezacy();
			if (oper == null) return;
			cntrl.DefiniowanieOgraniczenDlaOperatora(tabela, sySlow, nazwaTabeli, oper, dzialaniaDodatkowe);
			// Reloads after the rules window closes, because rules may have changed there.
			Wczytaj();
		}
	}
}
