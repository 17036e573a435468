// FrmDaneFirmyCechyOgolne: the general tab of the company data window (FrmDaneFirmy): the companies of the
// dictionary in the current period with their general features; one of them is active. Adds, changes and
// deletes them through CntrlDaneFirmy (FrmDaneFirmyCechyOgolneDM), shows a company's record card, stores
// its logo, and in search mode (ShowOK) hands the chosen company to the controller and closes the window.
// Its binding source (bds) is followed by the other tabs.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra.DaneFirmy
{
	/// <summary>Zakładka cech ogólnych okna danych firmy.</summary>
	public class FrmDaneFirmyCechyOgolne : FrmXSlownikLista<XFirmaCechy>
	{
		private readonly DSDaneFirmy ds;
		private readonly CntrlDaneFirmy cntrl;

		/// <summary>Źródło wierszy podmiotów; zakładki okna danych firmy idą za jego bieżącym wierszem.</summary>
		internal new BindingSource bds { get { return base.bds; } }

		public FrmDaneFirmyCechyOgolne(DSDaneFirmy ds, CntrlDaneFirmy cntrl, Uprawnienia upr)
			: base(upr, "Cechy ogólne", new Size(840, 440), "SyPodm")
		{
			this.ds = ds;
			this.cntrl = cntrl;
			DodajKolumne("SyPodm", "Podmiot", 60);
			DodajKolumne("NaSkrFirmy", "Nazwa skrócona", 140);
			DodajKolumne("NaFirmy1", "Nazwa", 220);
			DodajKolumne("NIP", "NIP", 100);
			DodajKolumne("Regon", "REGON", 90);
			DodajKolumne("Ulica", "Ulica", 120);
			DodajKolumne(new DataGridViewCheckBoxColumn(), "Aktywny", "Aktywny", 55);
			Wiaz(ds, ds.XFirmaCechy.TableName);
			ToolStrip narzedzia = new ToolStrip();
			narzedzia.Items.Add("Metryczka", null, delegate { Metryczka(); });
			narzedzia.Items.Add("Logo...", null, delegate { Logo(); });
			this.Controls.Add(narzedzia);
		}

		/// <summary>Tryb wyboru podmiotu (przycisk OK).</summary>
		public void ShowOK() { PokazOK(); }

		/// <summary>Okno nie ma wiersza filtru: nie ma czego odznaczać przy zmianie zakładki.</summary>
		public void UncheckFilter() { }

		/// <summary>Wybrany podmiot trafia do kontrolera, a okno danych firmy się zamyka.</summary>
		protected override void ZamknijPoWyborze()
		{
			cntrl.UstawZnaleziony(Wybrany);
			Form okno = Parent == null ? null : Parent.FindForm();
			if (okno != null) okno.Close(); else Close();
		}

		protected override void Wczytaj() { cntrl.GetData(ds); }

		protected override XFirmaCechy Wpis(DataRow r) { return XFirmaCechy.DataRow2XFirmaCechy(r); }

		protected override object Klucz(XFirmaCechy wpis) { return wpis.syPodm; }

		protected override XFirmaCechy DopiszWpis() { return cntrl.Dopisz(ds, this); }

		protected override XFirmaCechy ZmienWpis(XFirmaCechy wpis) { return cntrl.Modyfikuj(ds, wpis, this); }

		/// <summary>Usunięcie podmiotu aktywnego czyni aktywnym inny podmiot słownika (pierwszy z listy).</summary>
		protected override void UsunWpis(XFirmaCechy wpis)
		{
			cntrl.Usun(wpis, InnyPodmiot(ds, wpis) ?? wpis);
		}

		/// <summary>Pierwszy podmiot tego samego słownika poza podanym; brak - null.</summary>
		internal static XFirmaCechy InnyPodmiot(DSDaneFirmy ds, XFirmaCechy wpis)
		{
			foreach (DSDaneFirmy.XFirmaCechyRow r in ds.XFirmaCechy)
				if (r.SySlow == wpis.sySlow && r.SyPodm != wpis.syPodm)
					return XFirmaCechy.DataRow2XFirmaCechy(r);
			return null;
		}

		private void Metryczka()
		{
			XFirmaCechy ent = Biezacy();
			if (ent == null) return;
			int nrKol = 0;
			foreach (DSDaneFirmy.XFirmaCechyKorespRow a in ds.XFirmaCechyKoresp)
				if (a.SySlow == ent.sySlow && a.SyPodm == ent.syPodm && (nrKol == 0 || (!a.IsDomyslnyNull() && a.Domyslny)))
					nrKol = a.NrKol;
			cntrl.Metryczka(ent.syPodm, nrKol, this);
		}

		private void Logo()
		{
			XFirmaCechy ent = Biezacy();
			if (ent == null) return;
			using (OpenFileDialog plik = new OpenFileDialog())
			{
				plik.Filter = "Obrazy|*.bmp;*.jpg;*.jpeg;*.png;*.gif|Wszystkie pliki|*.*";
				if (plik.ShowDialog(this) == DialogResult.OK)
					cntrl.ZapiszLogo(plik.FileName, ent.syPodm);
			}
		}
	}
}
