// FrmXSOUserWykaz: the window of the organisational-structure models that a module uses in a period
// (CntrlXSOUser.PokazModeleDlaModulu, Szukaj, SzukajTakzeRobocze): adds a new model or one from the list
// of all models, opens a model's definition, removes the module's link, shows the modules that use a model;
// in search mode returns the chosen link (Szukaj: finished models only, SzukajTakzeRobocze: also working ones).
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Okno modeli struktury organizacyjnej modułu.</summary>
	public class FrmXSOUserWykaz : FrmXSlownikLista<XSOUser>
	{
		private readonly CntrlXSOUser cntrl;
		private readonly XOkresy okres;
		private readonly string symbolModulu;
		private readonly DSXSOUserMod ds = new DSXSOUserMod();
		private readonly Button btnZWykazu = new Button { Text = "Dodaj z &wykazu", Dock = DockStyle.Top };
		private readonly Button btnModuly = new Button { Text = "&Moduły używające modelu", Dock = DockStyle.Top };

		internal FrmXSOUserWykaz(Uprawnienia upr, CntrlXSOUser cntrl, XOkresy okres, string symbolModulu)
			: base(upr, "Modele struktury organizacyjnej modułu " + symbolModulu + " - " + cntrl.DajNazweFirmy(), new Size(640, 380), "NrDef")
		{
			this.cntrl = cntrl;
			this.okres = okres;
			this.symbolModulu = symbolModulu;
			DodajKolumne("NrDef", "Nr", 40);
			DodajKolumne("NzDefSO", "Nazwa modelu", 240);
			DodajKolumne("TypSlownie", "Typ", 90);
			DodajKolumne("StatusSlownie", "Status", 80);
			DodajKolumne("SymbolModZal", "Moduł zakładający", 110);
			Wiaz(ds, ds.XSOUser.TableName);
			btnZWykazu.Click += delegate
			{
				XSOUser u = cntrl.DodajModelZWykazu(symbolModulu, this);
				if (u != null) Odswiez(u.nrDef);
			};
			btnModuly.Click += delegate
			{
				XSOUser u = Biezacy();
				if (u != null) cntrl.PokazModulyUzytkujace(u.nrDef.Value, u.okresO.Value, this);
			};
			this.Controls.Add(btnModuly);
			this.Controls.Add(btnZWykazu);
		}

		/// <summary>Czy widoczne są przyciski dopisania, zmiany i usunięcia.</summary>
		public bool PrzyciskiEdycjiWidoczne
		{
			get { return Przyciski.BtnDopisz.Visible; }
			set { Przyciski.BtnDopisz.Visible = Przyciski.BtnZmien.Visible = Przyciski.BtnUsun.Visible = btnZWykazu.Visible = value; }
		}

		/// <summary>Wybór modelu skończonego (status S).</summary>
		internal new XSOUser Szukaj(IWin32Window oknoRodzica)
		{
			bds.Filter = "Status = 'S'";
			return base.Szukaj(oknoRodzica);
		}

		/// <summary>Wybór modelu, także roboczego.</summary>
		internal XSOUser SzukajTakzeRobocze(IWin32Window oknoRodzica)
		{
			return base.Szukaj(oknoRodzica);
		}

		protected override void Wczytaj() { cntrl.GetData(ds, okres.okresO, symbolModulu); }

		protected override XSOUser Wpis(DataRow r) { return XSOUser.DataRow2XSOUser(r); }

		protected override object Klucz(XSOUser wpis) { return wpis.nrDef; }

		protected override XSOUser DopiszWpis() { return cntrl.DodajNowyModel(symbolModulu, this); }

		protected override XSOUser ZmienWpis(XSOUser wpis)
		{
			XSOWykaz model = XSOWykaz.DajObiekt(wpis.nrDef, wpis.okresO);
			if (model == null) return null;
			cntrl.Modyfikuj(model, this);
			return wpis;
		}

		protected override void UsunWpis(XSOUser wpis) { cntrl.Usun(wpis); }
	}
}
