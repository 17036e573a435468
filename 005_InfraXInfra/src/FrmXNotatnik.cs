// FrmXNotatnik: the notes of one subject of a dictionary, shown by CntrlXNotatnik as a tab of the subject's
// window (it follows the subject's binding source): group, text, active and confidential flags (others'
// confidential notes are left out by the controller); adds, changes and deletes them (FrmXNotatnikDM).
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Notatnik obiektu.</summary>
	public class FrmXNotatnik : FrmXSlownikLista<XNotatnik>
	{
		private readonly CntrlXNotatnik cntrl;
		private readonly Form topForm;
		private readonly DSXNotatnik ds = new DSXNotatnik();

		public FrmXNotatnik(Uprawnienia upr, CntrlXNotatnik cntrl, CntrlXNotatnik.Slownik tryb, Form topForm)
			: base(upr, "Notatnik", new Size(760, 360), "SyNotatki")
		{
			this.cntrl = cntrl;
			this.topForm = topForm;
			DodajKolumne("SyNotatki", "Nr", 40);
			DodajKolumne("DataOtw", "Data", 80);
			DodajKolumne("GrNotatek", "Grupa", 90);
			DodajKolumne("Notatka1", "Notatka", 360);
			DodajKolumne(new DataGridViewCheckBoxColumn(), "Aktywna", "Aktywna", 55);
			DodajKolumne(new DataGridViewCheckBoxColumn(), "Poufna", "Poufna", 50);
			DodajKolumne("Oper", "Operator", 70);
			Wiaz(ds, ds.XNotatnik.TableName);
		}

		/// <summary>Okno nie ma wiersza filtru: nie ma czego odznaczać przy zmianie zakładki.</summary>
		public void UncheckFilter() { }

		protected override void Wczytaj() { cntrl.GetData(ds); }

		protected override XNotatnik Wpis(DataRow r) { return XNotatnik.DataRow2XNotatnik(r); }

		protected override object Klucz(XNotatnik wpis) { return wpis.syNotatki; }

		protected override XNotatnik DopiszWpis() { return cntrl.Dopisz(topForm ?? (IWin32Window)this); }

		protected override XNotatnik ZmienWpis(XNotatnik wpis) { return cntrl.Edit(wpis, topForm ?? (IWin32Window)this); }

		protected override void UsunWpis(XNotatnik wpis) { cntrl.UsunInt(wpis); }
	}
}
