// FrmXTabVat: the VAT table window opened by CntrlXTabVat.PokazSlownik (and its sales / purchase
// variants): the VAT positions of the company period; adds, changes and deletes them through the
// controller, sets their order (CntrlXTabVat.UstalKolejnosc), and in search mode returns the chosen one.
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Okno tabeli VAT.</summary>
	public class FrmXTabVat : FrmXSlownikLista<XTabVat>
	{
		private readonly CntrlXTabVat cntrl;
		private readonly DSXTabVat ds = new DSXTabVat();

		internal FrmXTabVat(Uprawnienia upr, CntrlXTabVat cntrl)
			: base(upr, "Tabela VAT", new Size(620, 380), "PozVat")
		{
			this.cntrl = cntrl;
			DodajKolumne("LpPrezentacji", "Lp.", 40);
			DodajKolumne("PozVat", "Pozycja", 90);
			DodajKolumne("NaPozVat", "Nazwa", 220);
			DodajKolumne("ProcVat", "Stawka %", 70);
			DodajKolumne(new DataGridViewCheckBoxColumn(), "PozAktywnaSprzedaz", "Sprzedaż", 65);
			DodajKolumne(new DataGridViewCheckBoxColumn(), "PozAktywnaZakup", "Zakup", 55);
			DodajKolumne(new DataGridViewCheckBoxColumn(), "Blokada", "Blokada", 55);
			Wiaz(ds, ds.XTabVat.TableName);
			Button btnKolejnosc = new Button();
			btnKolejnosc.Text = "&Kolejność";
			btnKolejnosc.Dock = DockStyle.Top;
			btnKolejnosc.Click += delegate { cntrl.UstalKolejnosc(this); Wczytaj(); };
			this.Controls.Add(btnKolejnosc);
		}

		protected override void Wczytaj() { cntrl.GetData(ds); }

		protected override XTabVat Wpis(DataRow r) { return XTabVat.DataRow2XTabVat(r); }

		protected override object Klucz(XTabVat wpis) { return wpis.pozVat; }

		protected override XTabVat DopiszWpis() { return cntrl.Dodaj(this); }

		protected override XTabVat ZmienWpis(XTabVat wpis) { return cntrl.Edit(wpis, this); }

		protected override void UsunWpis(XTabVat wpis) { cntrl.Usun(wpis); }
	}
}
