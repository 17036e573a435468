// FrmXSlKthCechyOgolneMetryczka: the record card of one contractor (CntrlXSlKth.PokazMetryczke): its
// data, addresses, additional information, bank accounts and notes as CntrlXSlKth.GetDataMetryczka
// loads them (confidential notes of other operators left out), shown as text.
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Okno metryczki kontrahenta.</summary>
	public class FrmXSlKthCechyOgolneMetryczka : Form
	{
		private readonly TextBox tekst = new TextBox();

		public FrmXSlKthCechyOgolneMetryczka(CntrlXSlKth cntrl, Uprawnienia upr, string sySlow, string syKth)
		{
			this.Text = "Metryczka kontrahenta " + syKth;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(600, 420);
			tekst.Multiline = true;
			tekst.ReadOnly = true;
			tekst.ScrollBars = ScrollBars.Both;
			tekst.Dock = DockStyle.Fill;
			this.Controls.Add(tekst);
			this.Load += delegate
			{
				DSCechyOgolneMetryczka ds = new DSCechyOgolneMetryczka();
				try { cntrl.GetDataMetryczka(ds, sySlow, syKth); }
				catch (Exception ex) { OknaDialogowe.ErrorSzablon(this, ex); }
				StringBuilder sb = new StringBuilder();
				foreach (DataTable t in new DataTable[] { ds.XSlKth, ds.XSlKthKoresp, ds.XSlKthInfo, ds.XKontaBankowe, ds.XNotatnik, ds.XMedia })
				{
					if (t.Rows.Count == 0) continue;
					sb.AppendLine("[" + t.TableName + "]");
					foreach (DataRow r in t.Rows)
					{
						foreach (DataColumn c in t.Columns)
							if (!r.IsNull(c) && Convert.ToString(r[c]).Trim() != "") sb.AppendLine(c.ColumnName + ": " + Convert.ToString(r[c]).Trim());
						sb.AppendLine();
					}
				}
				tekst.Text = sb.ToString();
				tekst.Select(0, 0);
			};
		}
	}
}
