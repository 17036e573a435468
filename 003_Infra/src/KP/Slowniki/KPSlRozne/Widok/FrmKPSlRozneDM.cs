// Okno dopisania i zmiany pozycji słownika różnych kadr i płac: kod (gdy słownik ma kody użytkownika),
// nazwa, kody GUS i ZUS (gdy słownik je klasyfikuje), opis, pozycja domyślna. Logika w CntrlFrmKPSlRozneDM.
// Brakowało w częściach.
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki.KPSlRozne.Logika;

namespace Infra.KP.Slowniki.KPSlRozne.Widok
{
	using KPSlRozne = Infra.KP.Dziedzinowa.KPSlRozne;

	/// <summary>Dopisanie / zmiana pozycji słownika.</summary>
	public class FrmKPSlRozneDM : Form
	{
		private readonly Uprawnienia upr;
		private readonly CntrlFrmKPSlRozneDM cntrl;
		/// <summary>
		/// The panel has two columns: each Pole call adds a label and then its text box, so each
		/// pair fills one row.
		/// </summary>
		private readonly TableLayoutPanel pola = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
		private readonly TextBox textKod, textNazwa, textKodGUS, textKodZUS, textOpis;
		private readonly CheckBox checkDomyslny = new CheckBox { Name = "checkDomyslny", Text = "Pozycja domyślna", AutoSize = true };
		private KPSlowniki slownik;
		private bool dopisywanie;

		public FrmKPSlRozneDM(Uprawnienia upr, CntrlFrmKPSlRozneDM cntrl)
		{
			this.upr = upr;
			this.cntrl = cntrl;
			Width = 460; Height = 260;
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(pola);
			textKod = Pole("Kod", "textKod", 60);
			textNazwa = Pole("Nazwa", "textNazwa", 60);
			textKodGUS = Pole("Kod GUS", "textKodGUS", 60);
			textKodZUS = Pole("Kod ZUS", "textKodZUS", 60);
			textOpis = Pole("Opis", "textOpis", 255);
			// The empty label fills the first column, so the checkbox lines up with the text
			// boxes.
			pola.Controls.Add(new Label()); pola.Controls.Add(checkDomyslny);
			FlowLayoutPanel pasek = OknoSlownikow.Pasek(this);
			Button anuluj = OknoSlownikow.Przycisk(pasek, "Anuluj", delegate { DialogResult = DialogResult.Cancel; });
			Button zapisz = OknoSlownikow.Przycisk(pasek, "Zapisz", delegate { Zatwierdz(); });
			// Enter triggers Zapisz and validation; Esc closes with Cancel.
			AcceptButton = zapisz; CancelButton = anuluj;
		}

		private TextBox Pole(string etykieta, string nazwa, int dlugosc)
		{
			TextBox t = new TextBox { Name = nazwa, MaxLength = dlugosc, Width = 300 };
			pola.Controls.Add(new Label { Text = etykieta, AutoSize = true });
			pola.Controls.Add(t);
			return t;
		}

		/// <summary>Pozycja z pól okna po zatwierdzeniu.</summary>
		public KPSlRozne Wynik { get; private set; }

		public DialogResult Dopisz(KPSlowniki slownik, string nazwa, IWin32Window oknoRodzica)
		{
			// A new item has the dictionary symbol, an empty code and the suggested name (null
			// becomes empty). GUS, ZUS and description are empty, it is not the default, and it
			// carries the operator login and local time.
			return Pokaz(slownik, new KPSlRozne(slownik.symbSlow, "", nazwa ?? "", "", "", "", false, upr.Login, DateTime.Now), true, oknoRodzica);
		}

		public DialogResult Modyfikuj(KPSlowniki slownik, KPSlRozne modyfikowany, IWin32Window oknoRodzica)
		{
			return Pokaz(slownik, modyfikowany, false, oknoRodzica);
		}

		private DialogResult Pokaz(KPSlowniki slownik, KPSlRozne p, bool dopisywanie, IWin32Window oknoRodzica)
		{
			this.slownik = slownik;
			this.dopisywanie = dopisywanie;
			Text = (dopisywanie ? "Dopisanie pozycji: " : "Zmiana pozycji: ") + slownik.nazwa;
			// The fields are filled from the item passed in; for a new item, only the name may be
			// non-empty.
			textKod.Text = p.kod; textNazwa.Text = p.nazwa; textKodGUS.Text = p.kodGUS; textKodZUS.Text = p.kodZus; textOpis.Text = p.opis;
			checkDomyslny.Checked = p.domyslny ?? false;
			// The code is editable only when adding and when the controller says this dictionary
			// takes user codes; when modifying, the key stays read-only.
			textKod.Enabled = dopisywanie && cntrl.CzyWczytacKod(slownik);
			textKodGUS.Enabled = cntrl.CzyWczytacKodGUS(slownik);
			textKodZUS.Enabled = cntrl.CzyWczytacKodZUS(slownik);
			// Wynik is cleared before each showing, so it stays null after a cancel.
			Wynik = null;
			return ShowDialog(oknoRodzica);
		}

		/// <summary>Sprawdza pola (kod nowej pozycji wolny, nazwa niepusta i nie powtórzona w słowniku) i zamyka okno z OK.</summary>
		private void Zatwierdz()
		{
			string kod = textKod.Text.Trim(), nazwa = textNazwa.Text.Trim();
			string blad = null;
			// The checks stop at the first failure: empty name, then missing code, then a code
			// already taken. The code checks run only when the code field is enabled, so
			// automatically numbered items pass with an empty code.
			if (nazwa.Length == 0) blad = "Podaj nazwę pozycji.";
			else if (textKod.Enabled && kod.Length == 0) blad = "Podaj kod pozycji.";
			else if (textKod.Enabled && cntrl.CzyIstniejeKod(slownik.symbSlow, kod)) blad = "Pozycja o kodzie " + kod + " już istnieje.";
			else
			{
				string kodNazwy = cntrl.DajKodDlaNazwy(slownik.symbSlow, nazwa);
				// A name clash counts when adding, or when the name belongs to another code. For
				// example, when editing code A1 whose name is already X, DajKodDlaNazwy returns A1
				// and the save is allowed.
				if (kodNazwy != null && (dopisywanie || kodNazwy != kod)) blad = "Pozycja o nazwie " + nazwa + " już istnieje.";
			}
			if (blad != null)
			{
				OknoSlownikow.Komunikat(this, blad, Text, MessageBoxIcon.Warning);
				return;
			}
			// The result is built from trimmed field values; the caller gets it only through Wynik
			// after DialogResult OK closes the dialog.
			Wynik = new KPSlRozne(slownik.symbSlow, kod, nazwa, textKodGUS.Text.Trim(), textKodZUS.Text.Trim(), textOpis.Text.Trim(), checkDomyslny.Checked, upr.Login, DateTime.Now);
			DialogResult = DialogResult.OK;
		}
	}
}
