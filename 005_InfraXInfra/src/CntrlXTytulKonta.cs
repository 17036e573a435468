/*
 * Controller for the account-title dictionary. It opens the list form FrmXTytulKonta or the edit
 * form FrmXTytulKontaDM, passing itself and the user's rights. Those forms call back into its
 * internal methods, which hand reading, adding, updating and deleting to XTytulKonta. Public
 * Dodaj, Update and Search each build a fresh form and return that form's result.
 */
using Infra.Formy;
using Infra.Standardy;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	[InfraExecutable("Infra", "Obsługa słownika tytułów kont")]
	[DbVersion(1,11)]
	public class CntrlXTytulKonta
	{
		/// <summary>
		/// Replaced on every PokazSlownik call.
		/// </summary>
		private FrmXTytulKonta frmMain = null;
		private Uprawnienia upr = null;

		#region Public

		public CntrlXTytulKonta(Uprawnienia upr) {
			this.upr = upr;
		}

		public static CntrlXTytulKonta GetHandle(Uprawnienia upr) {
			return new CntrlXTytulKonta (upr);
		}


		[Formy.InfraExecutable("Infra", "Saper - Słownik tytułów kont")]
		public void PokazSlownik() {
			PokazSlownik(true, null);
		}

		public void PokazSlownik(bool modal, IWin32Window oknoRodzica) {
			frmMain = new FrmXTytulKonta(upr, this);
			if (modal) {
				// ShowDialog waits until the form closes; Show returns at once.
				frmMain.ShowDialog(oknoRodzica);
			} else {
				frmMain.Show(oknoRodzica);
			}

		}
		#endregion

		#region Metody interfejsowe formy
		// metody wydzielone do tej klasy aby uniknac bezpoeniego
		// dostepu form do struktury Entity
		internal DSXTytulKonta GetData(DSXTytulKonta ds) {
			// Cleared first so a refill does not add the rows a second time.
			ds.XTytulKonta.Clear();
			XTytulKonta.DajWszystko(ds);
			return ds;
		}

		internal void InternalUpdate(XTytulKonta ent){
			ent.Modyfikuj();
		}

		internal void IntDodaj(XTytulKonta ent) {
			ent.Dopisz();
		}

		internal bool CzyIstnieje(string symbol) {
			return XTytulKonta.CzyIstnieje(symbol);
		}

		internal XTytulKonta GetObject(string symbol) {
			return XTytulKonta.DajObiekt(symbol);
		}

		internal void Usun(XTytulKonta ent) {
			ent.Usun();
		}
		#endregion

		#region Metody interfejsowe

		public XTytulKonta Dodaj(IWin32Window oknoRodzica) {
			FrmXTytulKontaDM frm = new FrmXTytulKontaDM(upr, this);
			return frm.Dodaj(oknoRodzica);
		}

		public XTytulKonta Update(XTytulKonta ent, IWin32Window oknoRodzica) {
			FrmXTytulKontaDM frm = new FrmXTytulKontaDM(upr, this);
			return frm.Modyfikuj(ent, oknoRodzica);
		}

		public XTytulKonta Search(IWin32Window oknoRodzica) {
			FrmXTytulKonta frm = new FrmXTytulKonta(upr, this);
			return frm.Szukaj(oknoRodzica);
		}
		#endregion
	}
}
