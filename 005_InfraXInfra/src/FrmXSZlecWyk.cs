// FrmXSZlecWyk: the window of the executors (cost positions) of production orders of the company
// period, opened by CntrlXSZlecWyk.PokazSlownik; adds, changes and deletes executors through the
// controller (which keeps the order's closing date in step with its executors).
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Okno wykonawców zleceń produkcyjnych.</summary>
	public class FrmXSZlecWyk : Form
	{
		private readonly CntrlXSZlecWyk cntrl;
		private readonly XOkresy okres;
		/// <summary>
		/// ds holds the executors of the period loaded by the controller; bds binds them to the
		/// grid and its current row feeds Biezacy.
		/// </summary>
		private readonly DSXSZlecWykMod ds = new DSXSZlecWykMod();
		private readonly BindingSource bds = new BindingSource();

		internal FrmXSZlecWyk(Uprawnienia upr, CntrlXSZlecWyk cntrl, XOkresy okres)
		{
			this.cntrl = cntrl;
			this.okres = okres;
			this.Text = "Wykonawcy zleceń produkcyjnych";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(860, 420);
			bds.DataSource = ds;
			bds.DataMember = ds.XSZlecWyk.TableName;
			DataGridView grid = FrmWyborOperatora.Siatka(this, new Rectangle(0, 0, 860, 386), bds, "SyZlec", "Zlecenie", "NaZlec", "Nazwa zlecenia",
				"SyStan", "Wykonawca", "NaStan", "Nazwa wykonawcy", "DzOtw", "Otwarcie", "DzZam", "Zamknięcie", "DzTerminWyk", "Termin");
			// A header double-click has RowIndex -1 and is ignored.
			grid.CellDoubleClick += delegate(object s, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) Zmien(); };
			InfraForm4Buttons przyciski = new InfraForm4Buttons();
			przyciski.Dock = DockStyle.Bottom;
			przyciski.Height = 34;
			// cntrl.Dodaj returns the new executor or null, and Odswiez moves the cursor to it
			// after reloading.
			przyciski.DopiszClick += delegate { Odswiez(cntrl.Dodaj(this)); };
			przyciski.ZmienClick += delegate { Zmien(); };
			przyciski.UsunClick += delegate { Usun(); };
			przyciski.BtnOkVisible = false;
			this.Controls.Add(przyciski);
			// Data is first read on Load, not in the constructor.
			this.Load += delegate { Odswiez(null); };
		}

		/// <summary>Pokazuje słownik jako osobne okno (nie w zakładce okna głównego).</summary>
		internal void PokazSlownikNieWZakladce(IWin32Window oknoRodzica) { this.ShowDialog(oknoRodzica); }

		/// <summary>
		/// Reloads the whole period through the controller and, when ent is given, makes its row
		/// current by matching both order and executor symbols. A failed load shows the error and
		/// leaves the cursor; null (cancel or delete) only reloads.
		/// </summary>
		private void Odswiez(XSZlecWyk ent)
		{
			try { cntrl.GetData(ds, okres.okresO); }
			catch (Exception ex) { OknaDialogowe.ErrorSzablon(this, ex); return; }
			if (ent == null) return;
			for (int i = 0; i < bds.Count; i++)
			{
				DataRow r = ((DataRowView)bds[i]).Row;
				if (Convert.ToString(r["SyZlec"]) == ent.syZlec && Convert.ToString(r["SyStan"]) == ent.syStan) { bds.Position = i; return; }
			}
		}

		private XSZlecWyk Biezacy()
		{
			DataRowView v = bds.Current as DataRowView;
			// Null when no row is current, for example on an empty list.
			return v == null ? null : XSZlecWyk.DataRow2XSZlecWyk(v.Row);
		}

		private void Zmien()
		{
			XSZlecWyk ent = Biezacy();
			if (ent != null) Odswiez(cntrl.Modyfikuj(ent, this));
		}

		private void Usun()
		{
			XSZlecWyk ent = Biezacy();
			// Nothing is deleted without a current row and a Yes answer.
			if (ent == null || OknaDialogowe.Usunac(this) != DialogResult.Yes) return;
			try { cntrl.Usun(ent); }
			catch (Exception ex) { OknaDialogowe.UsuniecieNiePowiodloSie(this, ex); return; }
			// A failed delete returns before this, leaving the list as it was.
			Odswiez(null);
		}
	}
}
