// FrmXMediaInstal: the media groups (kinds of contact: phone, fax, e-mail, ...) as installed
// (CntrlXMediaInstal.PokazSlownik, Search): group, name, short name and type; the controller offers no
// changes, so the window only shows them and, in search mode, returns the chosen one.
using System.Data;
using System.Drawing;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Grupy mediów.</summary>
	public class FrmXMediaInstal : FrmXSlownikLista<XMediaInstal>
	{
		private readonly CntrlXMediaInstal cntrl;
		private readonly DSXMediaInstal ds = new DSXMediaInstal();

		internal FrmXMediaInstal(Uprawnienia upr, CntrlXMediaInstal cntrl)
			: base(upr, "Grupy mediów", new Size(560, 360), "GrMedia")
		{
			this.cntrl = cntrl;
			DodajKolumne("GrMedia", "Grupa", 100);
			DodajKolumne("NaGrMedia", "Nazwa", 180);
			DodajKolumne("NaSkrMed", "Skrót", 80);
			DodajKolumne("TypMedia", "Typ", 40);
			DodajKolumne("Opis", "Opis", 140);
			Wiaz(ds, ds.XMediaInstal.TableName);
		}

		/// <summary>Przegląd: grupy mediów tylko do odczytu.</summary>
		internal void Prezentacja()
		{
			Przyciski.BtnDopisz.Visible = Przyciski.BtnZmien.Visible = Przyciski.BtnUsun.Visible = false;
		}

		protected override void Wczytaj() { cntrl.GetData(ds); }

		protected override XMediaInstal Wpis(DataRow r) { return XMediaInstal.DataRow2XMediaInstal(r); }

		protected override object Klucz(XMediaInstal wpis) { return wpis.grMedia; }

		protected override XMediaInstal DopiszWpis() { return null; }

		protected override XMediaInstal ZmienWpis(XMediaInstal wpis) { return null; }

		protected override void UsunWpis(XMediaInstal wpis) { }
	}
}
