// FrmXPKDPodmiot: the PKD activities of one subject (a company or a contractor), shown by CntrlXPKDPodmiot
// as a tab of the subject's window (it follows the subject's binding source): year, code, name and the main
// activity; adds, changes and deletes them through the controller (FrmXPKDPodmiotDM).
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Działalności PKD podmiotu.</summary>
	public class FrmXPKDPodmiot : FrmXSlownikLista<XPKDPodmiot>
	{
		private readonly CntrlXPKDPodmiot cntrl;
		private readonly Form topForm;
		private readonly DSXPKDPodmiot ds = new DSXPKDPodmiot();

		public FrmXPKDPodmiot(Uprawnienia upr, CntrlXPKDPodmiot cntrl, CntrlXPKDPodmiot.Slownik tryb, Form topForm)
			: base(upr, "Działalności", new Size(640, 360), "SyPKD")
		{
			this.cntrl = cntrl;
			this.topForm = topForm;
			DodajKolumne("Rok", "Rok", 50);
			DodajKolumne("SyPKD", "PKD", 70);
			DodajKolumne("NaPKD", "Nazwa", 380);
			DodajKolumne(new DataGridViewCheckBoxColumn(), "Glowna", "Główna", 55);
			Wiaz(ds, ds.XPKDPodmiot.TableName);
		}

		/// <summary>Okno nie ma wiersza filtru: nie ma czego odznaczać przy zmianie zakładki.</summary>
		public void UncheckFilter() { }

		protected override void Wczytaj() { cntrl.GetData(ds); }

		protected override XPKDPodmiot Wpis(DataRow r) { return XPKDPodmiot.DataRow2XPKDPodmiot(r); }

		protected override object Klucz(XPKDPodmiot wpis) { return wpis.syPKD; }

		protected override XPKDPodmiot DopiszWpis() { return cntrl.Dopisz(topForm ?? (IWin32Window)this); }

		protected override XPKDPodmiot ZmienWpis(XPKDPodmiot wpis) { return cntrl.Modyfikuj(wpis, topForm ?? (IWin32Window)this); }

		protected override void UsunWpis(XPKDPodmiot wpis) { cntrl.UsunInt(wpis); }
	}
}
