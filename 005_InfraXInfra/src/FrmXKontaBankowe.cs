// FrmXKontaBankowe: the bank accounts of one subject of a dictionary (a company of XFirmaCechy, a
// contractor of XSlKth), shown by CntrlXKontaBankowe as a tab of the subject's window (it follows the
// subject's binding source) or as a search window (Szukaj, optionally active accounts only). Adds,
// changes and deletes accounts through the controller (FrmXKontaBankoweDM).
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Konta bankowe podmiotu.</summary>
	public class FrmXKontaBankowe : FrmXSlownikLista<XKontaBankowe>
	{
		private readonly CntrlXKontaBankowe cntrl;
		private readonly CntrlXKontaBankowe.Slownik tryb;
		private readonly Form topForm;
		private readonly DSXKontaBankowe ds = new DSXKontaBankowe();

		/// <summary>Konto wybrane w trybie wyboru; brak - null.</summary>
		public XKontaBankowe ent { get { return Wybrany; } }

		/// <summary>Czy w trybie wyboru można wybrać tylko konto aktywne.</summary>
		public bool WyborTylkoAktywnegoKontaPrzyOK = false;

		public FrmXKontaBankowe(Uprawnienia upr, CntrlXKontaBankowe cntrl, CntrlXKontaBankowe.Slownik tryb, Form topForm)
			: base(upr, "Konta bankowe", new Size(760, 360), "NrKonta")
		{
			this.cntrl = cntrl;
			this.tryb = tryb;
			this.topForm = topForm;
			DodajKolumne("NrBanku", "Nr banku", 80);
			DodajKolumne("KodSWIFT", "SWIFT", 80);
			DodajKolumne("SyKraj", "Kraj", 40);
			DodajKolumne("NrKonta", "Nr konta", 220);
			DodajKolumne("SyWaluty", "Waluta", 50);
			DodajKolumne("KodTytuluKonta", "Tytuł", 80);
			DodajKolumne(new DataGridViewCheckBoxColumn(), "CzyGlowne", "Główne", 50);
			DodajKolumne(new DataGridViewCheckBoxColumn(), "Aktywny", "Aktywne", 55);
			DodajKolumne("DoDnia", "Do dnia", 80);
			Wiaz(ds, ds.XKontaBankowe.TableName);
		}

		/// <summary>Tryb wyboru konta (przycisk OK).</summary>
		public void ShowOK() { PokazOK(); }

		/// <summary>Okno nie ma wiersza filtru: nie ma czego odznaczać przy zmianie zakładki.</summary>
		public void UncheckFilter() { }

		protected override bool MoznaWybrac(XKontaBankowe wpis)
		{
			if (!WyborTylkoAktywnegoKontaPrzyOK || wpis.aktywny == true) return true;
			OknaDialogowe.ErrorSzablon("Konto " + wpis.nrKonta + " nie jest aktywne.");
			return false;
		}

		protected override void Wczytaj() { cntrl.GetData(ds); }

		protected override XKontaBankowe Wpis(DataRow r) { return XKontaBankowe.DataRow2XKontaBankowe(r); }

		protected override object Klucz(XKontaBankowe wpis) { return wpis.nrKonta; }

		protected override XKontaBankowe DopiszWpis() { return cntrl.Dopisz(topForm ?? (IWin32Window)this); }

		protected override XKontaBankowe ZmienWpis(XKontaBankowe wpis) { return cntrl.Modyfikuj(wpis, topForm ?? (IWin32Window)this); }

		protected override void UsunWpis(XKontaBankowe wpis) { cntrl.UsunInt(wpis); }
	}
}
