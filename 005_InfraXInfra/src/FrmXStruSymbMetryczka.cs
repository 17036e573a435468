// FrmXStruSymbMetryczka: the record card of a symbol structure (CntrlXStruSymb.Metryczka): the structure
// (table, column, length, members, description, who and when) and its members, read only.
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Metryczka struktury symbolu.</summary>
	public class FrmXStruSymbMetryczka : Form
	{
		public FrmXStruSymbMetryczka(CntrlXStruSymb cntrl, Uprawnienia upr, XStruSymb ent, XOkresy okres)
		{
			Text = "Metryczka struktury symbolu " + ent.tablica + "." + ent.kolumna;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(560, 300);
			DSXStruSymbMod ds = cntrl.GetDataMetryczka(new DSXStruSymbMod(), ent);
			Label opis = new Label { Dock = DockStyle.Top, Height = 48, Text = ent.naKolumny + " (" + ent.tablica + "." + ent.kolumna + "), długość " + ent.dlugKol
				+ ", członów " + ent.iloCzl + "\n" + ent.opisDef + "\nZmienił: " + ent.oper + " " + ent.dataCzas };
			DataGridView dg = FrmXStruSymbCzlony.Siatka("dgCzlony");
			dg.DataSource = ds.XStruSymbCzl;
			Controls.Add(dg);
			Controls.Add(opis);
		}
	}
}
