// FrmXSDok: the document types of the company period (CntrlXSDok.PokazSlownik; Szukaj: the active types of a
// module): symbol, name, module, operation, numbering group, action (revenue / expense / special, described
// by CntrlXSDok.DajDzialanieOpis) and auto-generation; adds, changes and deletes them (FrmXSDokDM); in search
// mode returns the chosen type.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Słownik dokumentów.</summary>
	public class FrmXSDok : FrmXSlownikLista<XSDok>
	{
		private readonly CntrlXSDok cntrl;
		private readonly XOkresy okres;
		private readonly string symbolModulu;
		private readonly DSXSDokMod ds = new DSXSDokMod();

		public FrmXSDok(Uprawnienia upr, CntrlXSDok cntrl, XOkresy okres) : this(upr, cntrl, okres, null) { }

		public FrmXSDok(Uprawnienia upr, CntrlXSDok cntrl, XOkresy okres, string symbolModulu)
			: base(upr, "Słownik dokumentów", new Size(800, 420), "SyDok")
		{
			this.cntrl = cntrl;
			this.okres = okres;
			this.symbolModulu = symbolModulu;
			DodajKolumne("SyDok", "Dokument", 80);
			DodajKolumne("NaDok", "Nazwa", 180);
			DodajKolumne("SymbolModulu", "Moduł", 60);
			DodajKolumne("NaOperacji", "Operacja", 150);
			DodajKolumne("SyGrNr", "Grupa numeracji", 100);
			DodajKolumne("DzialanieOpis", "Działanie", 130);
			DodajKolumne("AutoOpis", "Autogenerowanie", 200);
			Wiaz(ds, ds.XSDok.TableName);
		}

		/// <summary>Pokazuje słownik jako osobne okno.</summary>
		internal void PokazBezZakladek(IWin32Window oknoRodzica) { ShowDialog(oknoRodzica); }

		protected override void Wczytaj()
		{
			if (symbolModulu == null) cntrl.GetData(ds, okres.okresO); else cntrl.GetDataModul(ds, okres.okresO, symbolModulu);
			foreach (DSXSDokMod.XSDokRow r in ds.XSDok)
			{
				try { r.DzialanieOpis = cntrl.DajDzialanieOpis(XSDok.DataRow2XSDok(r)); }
				catch (ArgumentException) { r.DzialanieOpis = CntrlXSDok.DzialanieBlednaDefinicjaOpisGrid; }
				r.AutoOpis = cntrl.DajOpisAutoDoGrida(r.IsAutoNull() ? null : r.Auto);
			}
			ds.XSDok.AcceptChanges();
		}

		protected override XSDok Wpis(DataRow r) { return XSDok.DataRow2XSDok(r); }

		protected override object Klucz(XSDok wpis) { return wpis.syDok; }

		protected override XSDok DopiszWpis() { return cntrl.Dodaj(symbolModulu ?? "", this); }

		protected override XSDok ZmienWpis(XSDok wpis) { return cntrl.Modyfikuj(wpis, this); }

		protected override void UsunWpis(XSDok wpis) { cntrl.Usun(wpis); }
	}
}
