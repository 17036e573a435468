// FrmXTabKursowBanki: the window of the banks' rate tables of the company period, opened by
// CntrlXTabKursowBanki.PokazSlownik; adds, changes and deletes tables through the controller, and in
// search mode (CntrlXTabKursowBanki.Szukaj) returns the chosen table; "Kod dostępu" sets a table's access code
// (CntrlXTabKursowBanki.ModyfikujKod), which the rate update's "Pobierz kursy z serwera" needs.
using System.Data;
using System.Drawing;
using Infra.Bezpieczenstwo;
using Infra.XInfra;

namespace Infra.GarmeTor
{
	/// <summary>Okno wykazu tabel kursów banków.</summary>
	public class FrmXTabKursowBanki : FrmXSlownikLista<XTabKursowBanki>
	{
		private readonly CntrlXTabKursowBanki cntrl;
		private readonly DSXTabKursowBanki ds = new DSXTabKursowBanki();

		internal FrmXTabKursowBanki(Uprawnienia upr, CntrlXTabKursowBanki cntrl)
			: base(upr, "Wykaz tabel kursów - banki", new Size(700, 400), "TKursuBank")
		{
			this.cntrl = cntrl;
			DodajKolumne("TKursuBank", "Tabela", 90);
			DodajKolumne("BankNazwa", "Bank", 220);
			DodajKolumne("RodzTab", "Rodzaj tabeli", 220);
			DodajKolumne("Http", "Adres", 140);
			Wiaz(ds, ds.XTabKursowBanki.TableName);
			System.Windows.Forms.Button btnKod = new System.Windows.Forms.Button { Text = "&Kod dostępu", Dock = System.Windows.Forms.DockStyle.Top };
			btnKod.Click += delegate { XTabKursowBanki t = Biezacy(); if (t != null && cntrl.ModyfikujKod(t, this) != null) Odswiez(t.tKursuBank); };
			this.Controls.Add(btnKod);
		}

		protected override void Wczytaj() { cntrl.GetData(ds); }

		/// <summary>Wpis z bazy (w siatce rodzaj tabeli jest opisem, nie symbolem).</summary>
		protected override XTabKursowBanki Wpis(DataRow r)
		{
			return XTabKursowBanki.DajObiekt(System.Convert.ToInt32(r["OkresO"]), System.Convert.ToString(r["TKursuBank"]));
		}

		protected override object Klucz(XTabKursowBanki wpis) { return wpis.tKursuBank; }

		protected override XTabKursowBanki DopiszWpis() { return cntrl.Dodaj(this); }

		protected override XTabKursowBanki ZmienWpis(XTabKursowBanki wpis) { return cntrl.Modyfikuj(wpis, this); }

		protected override void UsunWpis(XTabKursowBanki wpis) { cntrl.Usun(wpis); }
	}
}
