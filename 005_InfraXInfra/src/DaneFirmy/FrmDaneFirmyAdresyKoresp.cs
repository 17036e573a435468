// FrmDaneFirmyAdresyKoresp: the correspondence-address tab of the company data window (FrmDaneFirmy): the
// addresses of the company chosen at the top (from the companies of the window's DataSet); adds, changes,
// deletes them and marks the default one through CntrlDaneFirmy (FrmDaneFirmyAdresyKorespDM).
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra.DaneFirmy
{
	/// <summary>Zakładka adresów do korespondencji okna danych firmy.</summary>
	public class FrmDaneFirmyAdresyKoresp : FrmXSlownikLista<XFirmaCechyKoresp>
	{
		private readonly DSDaneFirmy ds;
		private readonly CntrlDaneFirmy cntrl;
		private readonly ComboBox firmy = new ComboBox();

		public FrmDaneFirmyAdresyKoresp(DSDaneFirmy ds, CntrlDaneFirmy cntrl, Uprawnienia upr)
			: base(upr, "Adresy do korespondencji", new Size(840, 440), "NrKol")
		{
			this.ds = ds;
			this.cntrl = cntrl;
			DodajKolumne("NrKol", "Nr", 40);
			DodajKolumne("Nazwa", "Adresat", 200);
			DodajKolumne("SyKraj", "Kraj", 40);
			DodajKolumne("KodPoczt", "Kod", 70);
			DodajKolumne("Ulica", "Ulica", 160);
			DodajKolumne("NrDomu", "Nr domu", 60);
			DodajKolumne("NrLokalu", "Nr lokalu", 60);
			DodajKolumne(new DataGridViewCheckBoxColumn(), "Domyslny", "Domyślny", 60);
			Wiaz(ds, ds.XFirmaCechyKoresp.TableName);
			ToolStrip narzedzia = new ToolStrip();
			firmy.DropDownStyle = ComboBoxStyle.DropDownList;
			firmy.DataSource = new DataView(ds.XFirmaCechy);
			firmy.ValueMember = "SyPodm";
			firmy.DisplayMember = "NaSkrFirmy";
			firmy.SelectedIndexChanged += delegate { Filtruj(); };
			narzedzia.Items.Add(new ToolStripLabel("Podmiot"));
			narzedzia.Items.Add(new ToolStripControlHost(firmy));
			narzedzia.Items.Add("Domyślny", null, delegate { UstawDomyslny(); });
			this.Controls.Add(narzedzia);
		}

		/// <summary>Okno nie ma wiersza filtru: nie ma czego odznaczać przy zmianie zakładki.</summary>
		public void UncheckFilter() { }

		private XFirmaCechy Firma()
		{
			DataRowView r = firmy.SelectedItem as DataRowView;
			return r == null ? null : XFirmaCechy.DataRow2XFirmaCechy(r.Row);
		}

		private void Filtruj()
		{
			XFirmaCechy f = Firma();
			bds.Filter = f == null ? "1=0" : "SySlow='" + f.sySlow.Replace("'", "''") + "' AND SyPodm='" + f.syPodm.Replace("'", "''") + "'";
		}

		private void UstawDomyslny()
		{
			XFirmaCechyKoresp a = Biezacy();
			if (a == null) return;
			cntrl.UstawDomyslny(a);
			Odswiez(a.nrKol);
		}

		protected override void Wczytaj()
		{
			// Tylko adresy: firmy (cntrl.GetData wczytuje je na nowo) wczytuje zakładka cech ogólnych, za której wybraną
			// firmą idą pozostałe zakładki; ich ponowne wczytanie przestawiało ją na pierwszą.
			ds.XFirmaCechyKoresp.Clear();
			XFirmaCechyKoresp.DajWszystkoDlaDFAdresyKoresp(ds, CntrlXOkresy.okresFirmy.okresO);
			Filtruj();
		}

		protected override XFirmaCechyKoresp Wpis(DataRow r) { return XFirmaCechyKoresp.DataRow2XFirmaCechyKoresp(r); }

		protected override object Klucz(XFirmaCechyKoresp wpis) { return wpis.nrKol; }

		protected override XFirmaCechyKoresp DopiszWpis()
		{
			XFirmaCechy f = Firma();
			return f == null ? null : cntrl.DopiszAdres(f, this);
		}

		protected override XFirmaCechyKoresp ZmienWpis(XFirmaCechyKoresp wpis)
		{
			XFirmaCechy f = Firma();
			return f == null ? null : cntrl.ModyfikujAdres(wpis, f, this);
		}

		protected override void UsunWpis(XFirmaCechyKoresp wpis) { cntrl.UsunAdres(wpis); }
	}
}
