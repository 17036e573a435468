// CntrlXFormyPrawne: the dictionary of legal forms (XFormyPrawne: symbol, order number, name, legal
// person): adds and changes a form through its edit window FrmXFormyPrawneDM, which proposes the next
// order number. Missing from the first commit; written from its caller FrmXFormyPrawneDM.
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Słownik form prawnych.</summary>
	public class CntrlXFormyPrawne
	{
		private readonly Uprawnienia upr;

		public CntrlXFormyPrawne(Uprawnienia upr)
		{
			this.upr = upr;
		}

		/// <summary>Dopisuje formę prawną w oknie edycji; null, gdy anulowano.</summary>
		internal XFormyPrawne Dodaj(IWin32Window oknoRodzica)
		{
			FrmXFormyPrawneDM f = new FrmXFormyPrawneDM(upr, this);
			f.UstawDodawanie();
			return f.ShowDialog(oknoRodzica);
		}

		/// <summary>Zmienia formę prawną w oknie edycji; null, gdy anulowano.</summary>
		internal XFormyPrawne Modyfikuj(XFormyPrawne ent, IWin32Window oknoRodzica)
		{
			FrmXFormyPrawneDM f = new FrmXFormyPrawneDM(upr, this);
			f.UstawModyfikacje(ent);
			return f.ShowDialog(oknoRodzica);
		}

		/// <summary>Następny numer kolejny (XFormyPrawne.DajMaxNrKol daje największy + 1).</summary>
		internal int DajMaxNrKol()
		{
			return XFormyPrawne.DajMaxNrKol();
		}

		internal void DodajXFormyPrawne(XFormyPrawne ent) { ent.DopiszXFormyPrawne(); }

		internal void ModyfikujXFormyPrawne(XFormyPrawne ent) { ent.ModyfikujXFormyPrawne(); }
	}
}
