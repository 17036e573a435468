// CntrlXJezyki: the dictionary of languages (XJezyki: symbol and name) for the translated printouts: loads
// it, shows it for choosing (FrmXJezyki) and adds or changes a language (FrmXJezykiDM). Missing from the
// first commit; written from its callers (FrmXJezykiDM, the translation window of the employment reports)
// after its neighbours' controllers.
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Słownik języków.</summary>
	public class CntrlXJezyki
	{
		private readonly Uprawnienia upr;

		public CntrlXJezyki(Uprawnienia upr)
		{
			this.upr = upr;
		}

		public static CntrlXJezyki DajUchwyt(Uprawnienia upr)
		{
			return new CntrlXJezyki(upr);
		}

		/// <summary>Pokazuje słownik do wyboru; zwraca wybrany język albo null.</summary>
		public XJezyki Szukaj(IWin32Window oknoRodzica)
		{
			return new FrmXJezyki(upr, this).Szukaj(oknoRodzica);
		}

		internal void GetData(DSXJezyki ds)
		{
			ds.XJezyki.Clear();
			XJezyki.DajWszystko(ds);
		}

		internal XJezyki Dodaj(IWin32Window oknoRodzica)
		{
			return new FrmXJezykiDM(upr, this).Dodaj(oknoRodzica);
		}

		internal XJezyki Modyfikuj(XJezyki ent, IWin32Window oknoRodzica)
		{
			return new FrmXJezykiDM(upr, this).Modyfikuj(ent, oknoRodzica);
		}

		internal void IntDodaj(XJezyki ent) { ent.Dopisz(); }

		internal void IntModyfikuj(XJezyki ent) { ent.Modyfikuj(); }

		internal void Usun(XJezyki ent) { ent.Usun(); }
	}
}
