// FrmXMediaDM: adds or changes a medium (contact) of one subject (CntrlXMedia.Dopisz / Modyfikuj): its
// group (from the media groups XMediaInstal), name, content, person and confidentiality (a confidential
// entry is seen only by the operator who marked it).
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Dopisanie / zmiana medium.</summary>
	public class FrmXMediaDM : FrmXPolaEdycji
	{
		/// <summary>
		/// Holds the operator's rights; Zatwierdz uses only its Login, to stamp who marked an entry
		/// as confidential.
		/// </summary>
		private readonly Uprawnienia upr;
		private readonly CntrlXMedia cntrl;
		private readonly DSXMediaInstal dsGrupy = new DSXMediaInstal();
		private readonly ComboBox grMedia;
		private readonly TextBox naMedia, zawartosc, nazwisko, imie, stanowisko, opis;
		private readonly CheckBox poufny;
		/// <summary>
		/// Null while adding. Modyfikuj sets it, and Zatwierdz then calls ModyfikujInt instead of
		/// DopiszInt and writes the form's values straight into this caller-owned object.
		/// </summary>
		private XMedia modyfikowany = null;
		/// <summary>
		/// Set only after a successful save in Zatwierdz, so Dopisz and Modyfikuj return null when
		/// the dialog is cancelled or saving throws.
		/// </summary>
		private XMedia wynik = null;

		public FrmXMediaDM(Uprawnienia upr, CntrlXMedia cntrl) : base("Kontakt - ")
		{
			this.upr = upr;
			this.cntrl = cntrl;
			// Groups are loaded into dsGrupy before Lista binds the combo box to its XMediaInstal
			// table.
			cntrl.GetDataDM(dsGrupy);
			grMedia = Lista("Grupa", dsGrupy.XMediaInstal, "GrMedia", "NaGrMedia");
			naMedia = Pole("Nazwa", 60);
			zawartosc = Pole("Zawartość", 255);
			nazwisko = Pole("Nazwisko", 60);
			imie = Pole("Imię", 60);
			stanowisko = Pole("Stanowisko", 60);
			opis = Pole("Opis", 255);
			poufny = Znacznik("Poufny");
		}

		internal XMedia Dopisz(IWin32Window oknoRodzica)
		{
			this.Text += "dopisanie";
			ShowDialog(oknoRodzica);
			return wynik;
		}

		internal XMedia Modyfikuj(XMedia ent, IWin32Window oknoRodzica)
		{
			this.Text += "zmiana";
			modyfikowany = ent;
			// A null group is not assigned, so the combo box keeps the selection it already had.
			if (ent.grMedia != null) grMedia.SelectedValue = ent.grMedia;
			naMedia.Text = ent.naMedia; zawartosc.Text = ent.zawartosc; nazwisko.Text = ent.nazwisko;
			imie.Text = ent.imie; stanowisko.Text = ent.stanowisko; opis.Text = ent.opis;
			// Only a value equal to true checks the box; anything else leaves it unchecked.
			poufny.Checked = ent.poufny == true;
			ShowDialog(oknoRodzica);
			return wynik;
		}

		protected override bool Zatwierdz()
		{
			// Group and content are the only required fields; content made only of spaces counts
			// as empty.
			if (grMedia.SelectedValue == null || zawartosc.Text.Trim() == "")
			{
				OknaDialogowe.AsteriskSzablon("Należy podać grupę i zawartość.", this.Text, this);
				return false;
			}
			// When changing, the fields below are written into the entry the caller passed in,
			// before the controller is called.
			XMedia m = modyfikowany ?? cntrl.NoweMedium();
			m.grMedia = grMedia.SelectedValue.ToString();
			m.naMedia = naMedia.Text.Trim(); m.zawartosc = zawartosc.Text.Trim(); m.nazwisko = nazwisko.Text.Trim();
			m.imie = imie.Text.Trim(); m.stanowisko = stanowisko.Text.Trim(); m.opis = opis.Text.Trim();
			m.poufny = poufny.Checked;
			// operPoufny holds the current login only while the entry is confidential; unchecking
			// the box clears it to null.
			m.operPoufny = poufny.Checked ? upr.Login : null;
			try
			{
				if (modyfikowany != null) cntrl.ModyfikujInt(m); else cntrl.DopiszInt(m);
			}
			catch (Exception exc)
			{
				if (modyfikowany != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return false;
			}
			// Reached only when the controller call returned without an exception.
			wynik = m;
			return true;
		}
	}
}
