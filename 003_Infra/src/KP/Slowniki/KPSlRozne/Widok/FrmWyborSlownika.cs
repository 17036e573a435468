// Okno wyboru słownika różnych kadr i płac (słowniki powiązane z osobą): w trybie edycji OK otwiera
// pozycje słownika, w trybie tylko do odczytu zwraca wybrany słownik. Logika w CntrlFrmWyborSlownika.
// Brakowało w częściach.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki.KPSlRozne.Logika;
using Infra.KP.Slowniki.KPSlRozne.Model;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Slowniki.KPSlRozne.Widok
{
	/// <summary>Wybór słownika.</summary>
	public class FrmWyborSlownika : Form
	{
		private readonly CntrlFrmWyborSlownika cntrl;
		private readonly TrybPracySlownikaEnum trybPracy;
		private readonly DSKPSlowniki ds = new DSKPSlowniki();
		private readonly DataGridView siatka;
		private readonly Button ok, anuluj;

		public FrmWyborSlownika(CntrlFrmWyborSlownika cntrl, TrybPracySlownikaEnum trybPracy)
		{
			this.cntrl = cntrl;
			this.trybPracy = trybPracy;
			Text = "Słowniki";
			Width = 560; Height = 420;
			siatka = OknoSlownikow.Siatka(this, ds, ds.KPSlowniki.TableName);
			FlowLayoutPanel pasek = OknoSlownikow.Pasek(this);
			anuluj = OknoSlownikow.Przycisk(pasek, "Anuluj", delegate { Close(); });
			ok = OknoSlownikow.Przycisk(pasek, "OK", delegate { if (WybranyWiersz != null) cntrl.ObsluzZadanieOK(this); });
			siatka.SelectionChanged += delegate { UstawOK(); };
			siatka.CellDoubleClick += delegate { if (ok.Enabled) ok.PerformClick(); };
			Load += delegate { cntrl.InicjalizujWidok(this); UstawOK(); };
		}

		private void UstawOK()
		{
			KPSlowniki s = WybranyWiersz;
			ok.Enabled = s != null && cntrl.CzySymbolSlownikaMoznaWybrac(s.symbSlow);
		}

		public TrybPracySlownikaEnum TrybPracy { get { return trybPracy; } }
		public DSKPSlowniki DSKPSlowniki { get { return ds; } }
		public string TekstPrzyciskuOK { set { ok.Text = value; } }
		public string TekstPrzyciskuAnuluj { set { anuluj.Text = value; } }

		/// <summary>Słownik wiersza bieżącego albo null.</summary>
		public KPSlowniki WybranyWiersz
		{
			get { DataRow r = OknoSlownikow.Wiersz(siatka); return r == null ? null : KPSlowniki.DataRow2KPSlowniki(r); }
		}
	}
}
