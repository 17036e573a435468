// Okno pozycji jednego słownika różnych kadr i płac: dopisanie, zmiana, usunięcie pozycji, a w trybie
// wyboru zwrot wybranej pozycji. Logika w CntrlFrmKPSlRozne. Brakowało w częściach.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki.KPSlRozne.Logika;
using Infra.KP.Slowniki.KPSlRozne.Model;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Slowniki.KPSlRozne.Widok
{
	using KPSlRozne = Infra.KP.Dziedzinowa.KPSlRozne;

	/// <summary>Pozycje słownika.</summary>
	public class FrmKPSlRozne : Form
	{
		private readonly CntrlFrmKPSlRozne cntrl;
		private readonly string symbSlow;
		private readonly DSKPSlRozne ds = new DSKPSlRozne();
		private readonly DataGridView siatka;
		private readonly Button wybierz;

		/// <summary>
		/// The title and the visibility of Wybierz are set on Load, not here. So TrybPracySlownika
		/// and WybranyObiekt must be assigned before the form is shown; the row matching
		/// WybranyObiekt is selected after the first load.
		/// </summary>
		public FrmKPSlRozne(Uprawnienia upr, CntrlFrmKPSlRozne cntrl, string symbSlow)
		{
			this.cntrl = cntrl;
			this.symbSlow = symbSlow;
			Width = 640; Height = 440;
			siatka = OknoSlownikow.Siatka(this, ds, ds.KPSlRozne.TableName);
			FlowLayoutPanel pasek = OknoSlownikow.Pasek(this);
			OknoSlownikow.Przycisk(pasek, "Zamknij", delegate { Close(); });
			wybierz = OknoSlownikow.Przycisk(pasek, "Wybierz", delegate { Wybierz(); });
			OknoSlownikow.Przycisk(pasek, "Usuń", delegate { Usun(); });
			OknoSlownikow.Przycisk(pasek, "Modyfikuj", delegate { Modyfikuj(); });
			OknoSlownikow.Przycisk(pasek, "Dopisz", delegate
			{
				// The controller returns the added item, which is selected after the reload; if it
				// returns null, the list reloads with no row selected.
				try { Odswiez(cntrl.Dopisz(symbSlow, this)); }
				catch (Exception ex) { OknoSlownikow.Komunikat(this, ex.Message, "Dopisywanie pozycji", MessageBoxIcon.Error); }
			});
			Load += delegate
			{
				// If the controller has no name for the dictionary, its symbol is used as the
				// title.
				Text = cntrl.DajNazweSlownika(symbSlow) ?? symbSlow;
				wybierz.Visible = TrybPracySlownika == TrybPracySlownikaEnum.Wybor;
				Odswiez(WybranyObiekt);
			};
		}

		public TrybPracySlownikaEnum TrybPracySlownika { get; set; }

		/// <summary>Pozycja wybrana (w trybie wyboru zwracana wołającemu); przed otwarciem - pozycja do zaznaczenia.</summary>
		public KPSlRozne WybranyObiekt { get; set; }

		private KPSlRozne Biezacy
		{
			// Rebuilt from the grid's current row on every read; it is null when no row is
			// current.
			get { DataRow r = OknoSlownikow.Wiersz(siatka); return r == null ? null : KPSlRozne.DataRow2KPSlRozne(r); }
		}

		/// <summary>Wczytuje pozycje słownika i zaznacza podaną.</summary>
		private void Odswiez(KPSlRozne zaznacz)
		{
			// The controller refills the dataset bound to the grid, so the grid shows the reloaded
			// rows.
			cntrl.DajDaneSlownika(symbSlow, ds);
			// Matching is on the Kod column only, since the grid holds the items of one
			// dictionary.
			if (zaznacz != null) OknoSlownikow.Zaznacz(siatka, "Kod", zaznacz.kod);
		}

		private void Wybierz()
		{
			if (Biezacy == null) return;
			WybranyObiekt = Biezacy;
			// Setting DialogResult closes the form when it is shown modally; the caller then reads
			// WybranyObiekt.
			DialogResult = DialogResult.OK;
		}

		private void Modyfikuj()
		{
			if (Biezacy == null) return;
			// If the controller returns null, the item read from the grid before the reload is
			// selected again, so the cursor stays on the edited row.
			try { Odswiez(cntrl.Modyfikuj(symbSlow, Biezacy, this) ?? Biezacy); }
			catch (Exception ex) { OknoSlownikow.Komunikat(this, ex.Message, "Modyfikacja pozycji", MessageBoxIcon.Error); }
		}

		private void Usun()
		{
			KPSlRozne p = Biezacy;
			if (p == null) return;
			// The usage check comes before the confirmation, so the user is never asked about an
			// item that cannot be deleted.
			if (!cntrl.CzyMoznaUsunac(p))
			{
				OknoSlownikow.Komunikat(this, "Nie można usunąć pozycji, gdyż występuje ona w ewidencji osobowej.", "Usuwanie pozycji", MessageBoxIcon.Warning);
				return;
			}
			if (MessageBox.Show(this, "Usunąć pozycję " + p.kod + " " + p.nazwa + "?", "Usuwanie pozycji", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
			// After deletion the list is reloaded with no selection, because the deleted row no
			// longer exists.
			try { cntrl.Usun(p); Odswiez(null); }
			catch (Exception ex) { OknoSlownikow.Komunikat(this, ex.Message, "Usuwanie pozycji", MessageBoxIcon.Error); }
		}
	}
}
