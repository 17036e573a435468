// CntrlXWzoryMaile: the e-mail templates (XWzoryMaile: subject and body) of one module's function, e.g.
// the payment reminders whose body must hold the |TABELA| marker: adds and changes a template through its
// edit window FrmXWzoryMaileDM (with the HTML editor button when the function sends HTML). Missing from
// the first commit; written from its caller FrmXWzoryMaileDM.
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Wzory maili funkcji modułu.</summary>
	public class CntrlXWzoryMaile
	{
		private readonly Uprawnienia upr;
		private readonly string modul;
		private readonly string funkcja;

		/// <summary>Wzór dopisany lub zmieniany w oknie edycji (null, gdy nic nie zapisano).</summary>
		internal XWzoryMaile xWzoryMaile = null;

		/// <summary>Czy okno edycji pokazuje przycisk edytora HTML.</summary>
		internal bool pokazHTML;

		public CntrlXWzoryMaile(Uprawnienia upr, string modul, string funkcja, bool pokazHTML)
		{
			this.upr = upr;
			this.modul = modul;
			this.funkcja = funkcja;
			this.pokazHTML = pokazHTML;
		}

		/// <summary>Dopisuje wzór w oknie edycji; null, gdy anulowano.</summary>
		public XWzoryMaile Dodaj(IWin32Window oknoRodzica)
		{
			xWzoryMaile = null;
			return new FrmXWzoryMaileDM(upr, this).Dodaj(oknoRodzica);
		}

		/// <summary>Zmienia wzór w oknie edycji.</summary>
		public XWzoryMaile Modyfikuj(XWzoryMaile ent, IWin32Window oknoRodzica)
		{
			return new FrmXWzoryMaileDM(upr, this).Modyfikuj(ent, oknoRodzica);
		}

		/// <summary>Zapisuje nowy wzór funkcji modułu (numer nadaje baza).</summary>
		internal void Dopisz(XWzoryMaile ent)
		{
			ent.modul = modul;
			ent.funkcja = funkcja;
			ent.Dopisz();
			xWzoryMaile = ent;
		}

		internal void Modyfikuj(XWzoryMaile ent)
		{
			ent.Modyfikuj();
		}
	}
}
