// FrmXSlKthInfoDM: adds an additional information to a contractor or changes its values
// (CntrlXSlKthInfo.Dopisz / Modify): the kind is chosen from the kinds installed for XSlKthInfo that the
// contractor does not have yet (fixed when changed), then two values and a description.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Dopisanie / zmiana informacji dodatkowej kontrahenta.</summary>
	internal class FrmXSlKthInfoDM : FrmXPolaEdycji
	{
		private readonly string sySlow;
		/// <summary>
		/// Contractor symbol the information belongs to; together with sySlow it is the owner of
		/// every new entry and the key of the duplicate check.
		/// </summary>
		private readonly string syKlucz;
		private readonly CntrlXSlKthInfo cntrl;
		/// <summary>
		/// The installed kinds of information; loaded in the constructor before the list is built
		/// from its XInfoInstal table.
		/// </summary>
		private readonly DSXSlKthInfoDM dsRodzaje = new DSXSlKthInfoDM();
		private readonly ComboBox rodzaj;
		private readonly TextBox info1War, info2War, opis;
		private XSlKthInfo modyfikowany = null;
		private XSlKthInfo wynik = null;

		internal FrmXSlKthInfoDM(string sySlow, string syKlucz, CntrlXSlKthInfo cntrl, Uprawnienia upr) : base("Informacja dodatkowa - ")
		{
			this.sySlow = sySlow;
			this.syKlucz = syKlucz;
			this.cntrl = cntrl;
			cntrl.GetDataDM(dsRodzaje);
			// The list shows NaInfo and has SyInfo as its value, which Modyfikuj uses to select
			// the kind of the changed entry.
			rodzaj = Lista("Informacja", dsRodzaje.XInfoInstal, "SyInfo", "NaInfo");
			info1War = Pole("Wartość", 255);
			info2War = Pole("Wartość 2", 255);
			opis = Pole("Opis", 255);
		}

		internal XSlKthInfo Dopisz(IWin32Window oknoRodzica)
		{
			this.Text += "dopisanie";
			ShowDialog(oknoRodzica);
			return wynik;
		}

		internal XSlKthInfo Modyfikuj(XSlKthInfo ent, IWin32Window oknoRodzica)
		{
			this.Text += "zmiana";
			modyfikowany = ent;
			rodzaj.SelectedValue = ent.syInfo;
			// The kind identifies the entry, so it is fixed while changing.
			rodzaj.Enabled = false;
			info1War.Text = ent.info1War; info2War.Text = ent.info2War; opis.Text = ent.opis;
			ShowDialog(oknoRodzica);
			return wynik;
		}

		protected override bool Zatwierdz()
		{
			// A changed entry keeps its kind, table and group; only the values and description
			// below are rewritten.
			XSlKthInfo i = modyfikowany;
			if (i == null)
			{
				DataRowView r = rodzaj.SelectedItem as DataRowView;
				// A new entry needs a chosen kind that the contractor does not already have; each
				// of the two cases gets its own message.
				if (r == null || XSlKthInfo.CzyIstnieje(sySlow, syKlucz, r["SyInfo"].ToString()))
				{
					OknaDialogowe.AsteriskSzablon(r == null ? "Należy wybrać informację." : "Kontrahent ma już tę informację.", this.Text, this);
					return false;
				}
				i = new XSlKthInfo();
				i.sySlow = sySlow; i.syKth = syKlucz; i.syInfo = r["SyInfo"].ToString();
				// Table and group are copied from the installed kind; a null group is stored as an
				// empty string.
				i.tabela = r["Tabela"].ToString();
				i.grupaInfo = r.Row.IsNull("GrupaInfo") ? "" : r["GrupaInfo"].ToString();
			}
			i.info1War = info1War.Text.Trim(); i.info2War = info2War.Text.Trim(); i.opis = opis.Text.Trim();
			try
			{
				// A failure is reported by the matching message and the entry is refused, so wynik
				// stays null.
				if (modyfikowany != null) cntrl.ModifyInternal(i); else cntrl.DopiszInt(i);
			}
			catch (Exception exc)
			{
				if (modyfikowany != null) OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, exc);
				else OknaDialogowe.DodawanieNiePowiodloSie(this, exc);
				return false;
			}
			wynik = i;
			return true;
		}
	}
}
