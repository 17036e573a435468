// FrmXSlowOperatorTest: the test of an operator's data-area rules (CntrlXSlowOperator.TestujUprawnienia):
// for an action and a symbol it shows whether the operator may act on it (CntrlXSlowOperator.CzyUprawniony).
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Okno testu uprawnień operatora do obszaru danych.</summary>
	public class FrmXSlowOperatorTest : FrmXPolaEdycji
	{
		private readonly CntrlXSlowOperator cntrl;
		private readonly string tabela, sySlow, oper;
		private readonly TextBox dzialanie, symbol, wynik;

		internal FrmXSlowOperatorTest(Uprawnienia upr, CntrlXSlowOperator cntrl, string tabela, string sySlow, string nazwaTabeli, string oper, params string[] dzialaniaDodatkowe)
			: base("Test uprawnień operatora " + oper + " - " + nazwaTabeli)
		{
			this.cntrl = cntrl;
			this.tabela = tabela;
			this.sySlow = sySlow;
			this.oper = oper;
			dzialanie = Pole("Działanie", 30);
			dzialanie.Text = CntrlXSlowOperator.DzialanieWybor;
			symbol = Pole("Symbol", 32);
			wynik = Pole("Wynik", 40);
			wynik.ReadOnly = true;
		}

		/// <summary>Sprawdza uprawnienie; okno zostaje otwarte z wynikiem.</summary>
		protected override bool Zatwierdz()
		{
			wynik.Text = cntrl.CzyUprawniony(tabela, sySlow, oper, dzialanie.Text.Trim(), symbol.Text.Trim()) ? "dozwolone" : "niedozwolone";
			return false;
		}
	}
}
