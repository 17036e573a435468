// FrmXSOWykaz: the list of all organisational-structure models of a period (CntrlXSOWykaz.PokazWykazWszystkich,
// Szukaj): each model with its name, founding module and status, the modules that use it; in search mode
// returns the chosen model. Models are added and defined from a module's list (FrmXSOUserWykaz).
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Wykaz wszystkich modeli struktury organizacyjnej.</summary>
	public class FrmXSOWykaz : FrmXSlownikLista<XSOWykaz>
	{
		private readonly CntrlXSOWykaz cntrl;
		private readonly XOkresy okres;
		private readonly DataSet ds = new DataSet();

		internal FrmXSOWykaz(Uprawnienia upr, CntrlXSOWykaz cntrl, XOkresy okres)
			: base(upr, "Wykaz wszystkich struktur organizacyjnych - " + cntrl.DajNazweFirmy(), new Size(600, 380), "NrDef")
		{
			this.cntrl = cntrl;
			this.okres = okres;
			DodajKolumne("NrDef", "Nr", 40);
			DodajKolumne("NzDefSO", "Nazwa modelu", 260);
			DodajKolumne("SymbolModZal", "Moduł zakładający", 110);
			DodajKolumne("StatusSlownie", "Status", 90);
			Przyciski.BtnDopisz.Visible = Przyciski.BtnZmien.Visible = Przyciski.BtnUsun.Visible = false;
			Button btnModuly = new Button { Text = "&Moduły używające modelu", Dock = DockStyle.Top };
			btnModuly.Click += delegate
			{
				XSOWykaz w = Biezacy();
				if (w != null) cntrl.PokazModulyUzytkujace(w.nrDef.Value, w.okresO.Value, this);
			};
			this.Controls.Add(btnModuly);
		}

		protected override void Wczytaj()
		{
			cntrl.GetData(ds, okres.okresO);
			if (bds.DataSource == null) Wiaz(ds, "XSOWykaz");
		}

		protected override XSOWykaz Wpis(DataRow r) { return XSOWykaz.DataRow2XSOWykaz(r); }

		protected override object Klucz(XSOWykaz wpis) { return wpis.nrDef; }

		protected override XSOWykaz DopiszWpis() { return null; }

		protected override XSOWykaz ZmienWpis(XSOWykaz wpis) { return null; }

		protected override void UsunWpis(XSOWykaz wpis) { }
	}
}
