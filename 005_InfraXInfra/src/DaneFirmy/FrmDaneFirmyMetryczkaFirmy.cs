// FrmDaneFirmyMetryczkaFirmy: the record card of one company (CntrlDaneFirmy.Metryczka): its general
// features, the chosen correspondence address, bank accounts, media (contacts) and PKD activities, shown as
// text like the contractor's record card (FrmXSlKthCechyOgolneMetryczka).
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra.DaneFirmy
{
	/// <summary>Okno metryczki firmy.</summary>
	public class FrmDaneFirmyMetryczkaFirmy : Form
	{
		private readonly TextBox tekst = new TextBox();

		public FrmDaneFirmyMetryczkaFirmy(Uprawnienia upr, CntrlDaneFirmy cntrl, string syPodm, int nrKol)
		{
			this.Text = "Metryczka firmy " + syPodm;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(600, 420);
			tekst.Multiline = true;
			tekst.ReadOnly = true;
			tekst.ScrollBars = ScrollBars.Both;
			tekst.Dock = DockStyle.Fill;
			this.Controls.Add(tekst);
			// Everything is read when the window loads, not in the constructor, and nrKol selects
			// which correspondence address is shown.
			this.Load += delegate
			{
				StringBuilder sb = new StringBuilder();
				try
				{
					XFirmaCechy f = cntrl.DajObiekt(syPodm);
					// Returning here skips setting tekst.Text, so an unknown company leaves the
					// box empty.
					if (f == null) return;
					sb.AppendLine("[XFirmaCechy]");
					// GetFields returns public fields only; static and constant ones are left out,
					// which leaves one line per instance value.
					foreach (System.Reflection.FieldInfo p in typeof(XFirmaCechy).GetFields())
						if (!p.IsStatic && !p.IsLiteral) sb.AppendLine(p.Name + ": " + p.GetValue(f));
					DataSet ds = new DataSet();
					XFirmaCechyKoresp.DajWszystkoOkresO(f.okresO, ds);
					foreach (DataRow r in ds.Tables["XFirmaCechyKoresp"].Select("SySlow='" + f.sySlow + "' AND SyPodm='" + f.syPodm + "' AND NrKol=" + nrKol))
						Wiersz(sb, "Adres do korespondencji", r);
					XKontaBankowe.DajWszystkoXFirmaCechy(ds, f.syPodm);
					XMedia.DajWszystkoXFirmaCechy(ds, f.syPodm);
					XPKDPodmiot.DajWszystkoXFirmaCechy(ds, f.syPodm);
					// Media marked Poufny are listed only for the operator whose login is in
					// OperPoufny; a null Poufny counts as not confidential.
					foreach (string t in new string[] { "XKontaBankowe", "XMedia", "XPKDPodmiot" })
						foreach (DataRow r in ds.Tables[t].Rows)
							if (t != "XMedia" || !Convert.ToBoolean(r["Poufny"] == DBNull.Value ? false : r["Poufny"]) || Convert.ToString(r["OperPoufny"]) == upr.Login)
								Wiersz(sb, t, r);
				}
				catch (Exception ex) { OknaDialogowe.ErrorSzablon(this, ex); }
				// Runs after the catch as well, so whatever was gathered before an error is still
				// shown.
				tekst.Text = sb.ToString();
				// Puts the caret at the start with nothing selected.
				tekst.Select(0, 0);
			};
		}

		/// <summary>
		/// Writes a header in brackets, then one line per non-null column as name: value.
		/// </summary>
		private static void Wiersz(StringBuilder sb, string naglowek, DataRow r)
		{
			sb.AppendLine("[" + naglowek + "]");
			foreach (DataColumn c in r.Table.Columns)
				if (!r.IsNull(c)) sb.AppendLine(c.ColumnName + ": " + r[c]);
		}
	}
}
