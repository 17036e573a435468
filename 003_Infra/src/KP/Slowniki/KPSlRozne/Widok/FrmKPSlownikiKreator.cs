// Okno kreatora słowników użytkownika (symbole 500-599): lista słowników, nowy słownik, zmiana nazwy,
// reorganizacja. Logika w CntrlFrmKPSlownikiKreator. Brakowało w częściach.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki.KPSlRozne.Logika;
using Infra.KP.Slowniki.KPSlRozne.Model;

namespace Infra.KP.Slowniki.KPSlRozne.Widok
{
	/// <summary>Kreator słowników użytkownika.</summary>
	public class FrmKPSlownikiKreator : Form
	{
		/// <summary>
		/// Controller that handles the load, selection and button events wired below; the form
		/// passes itself to it where a parent window is needed.
		/// </summary>
		private readonly CntrlFrmKPSlownikiKreator cntrl;
		/// <summary>
		/// DataSet whose KPSlowniki table feeds the grid through a BindingSource; the controller
		/// fills it through the DSKPSlowniki property.
		/// </summary>
		private readonly DSKPSlowniki ds = new DSKPSlowniki();
		private readonly DataGridView siatka;
		private readonly Button przyciskReorganizuj, przyciskZmienNazwe;

		public FrmKPSlownikiKreator(CntrlFrmKPSlownikiKreator cntrl)
		{
			this.cntrl = cntrl;
			Text = "Kreator słowników użytkownika";
			Width = 560; Height = 400;
			siatka = OknoSlownikow.Siatka(this, ds, ds.KPSlowniki.TableName);
			// The bar flows right to left, so the first button added, Zamknij, sits at the right
			// edge and Nowy, added last, at the left.
			FlowLayoutPanel pasek = OknoSlownikow.Pasek(this);
			OknoSlownikow.Przycisk(pasek, "Zamknij", delegate { Close(); });
			przyciskZmienNazwe = OknoSlownikow.Przycisk(pasek, "Zmień nazwę", delegate { cntrl.ObsluzZadanieZmienNazwe(); });
			przyciskReorganizuj = OknoSlownikow.Przycisk(pasek, "Reorganizuj", delegate { cntrl.ObsluzZadanieReorganizuj(this); });
			OknoSlownikow.Przycisk(pasek, "Nowy", delegate { cntrl.ObsluzZadanieTworzNowy(this); });
			siatka.SelectionChanged += delegate { cntrl.ObsluzZadanieZmianaWiersza(); };
			// Loading the data before the row-change handler runs lets the button states follow
			// the first loaded row instead of an empty grid.
			Load += delegate { cntrl.InicjalizujWidok(); cntrl.ObsluzZadanieZmianaWiersza(); };
		}

		public DSKPSlowniki DSKPSlowniki { get { return ds; } }

		/// <summary>Słownik wiersza bieżącego albo null.</summary>
		public KPSlowniki WybranyWiersz
		{
			// Each read converts the current row anew; with no current row it returns null.
			get { DataRow r = OknoSlownikow.Wiersz(siatka); return r == null ? null : KPSlowniki.DataRow2KPSlowniki(r); }
		}

		public bool PrzyciskReorganizujWlaczony { set { przyciskReorganizuj.Enabled = value; } }
		public bool PrzyciskZmienNazweWlaczony { set { przyciskZmienNazwe.Enabled = value; } }

		/// <summary>
		/// Moves to the first row whose SymbSlow text equals symbSlow exactly; if no row matches,
		/// the current row stays as it was.
		/// </summary>
		public void WybierzWiersz(string symbSlow) { OknoSlownikow.Zaznacz(siatka, "SymbSlow", symbSlow); }

		public void PokazKomunikat(string tresc, string tytul) { OknoSlownikow.Komunikat(this, tresc, tytul, MessageBoxIcon.Information); }

		/// <summary>
		/// Takes the title first, the opposite order to PokazKomunikat, and swaps the two when
		/// calling Komunikat.
		/// </summary>
		public void PokazOstrzezenie(string tytul, string tresc) { OknoSlownikow.Komunikat(this, tresc, tytul, MessageBoxIcon.Warning); }

		public void PokazBladDodawania(Exception ex) { OknoSlownikow.Komunikat(this, ex.Message, "Dodawanie słownika", MessageBoxIcon.Error); }

		/// <summary>Okno nowej nazwy słownika bieżącego; anulowanie - null.</summary>
		public string PokazWidokZmianyNazwy()
		{
			KPSlowniki s = WybranyWiersz;
			// The dialog opens with the current name, or empty text when no row is current. Its OK
			// button is enabled only for a non-blank trimmed name, so an OK result returns that
			// trimmed name and a cancel returns null.
			using (FrmKPSlownikiD d = new FrmKPSlownikiD(s == null ? "" : s.nazwa))
				return d.ShowDialog(this) == DialogResult.OK ? d.WpisanaNazwa : null;
		}
	}
}
