// FrmXSlKth: the contractors window of CntrlXSlKth (PokazSlownik, Szukaj): the contractors of the
// controller's dictionaries (DSXSlKth from CntrlXSlKth.GetDataCechyOgolne); add, change and delete
// through the controller (a contractor used elsewhere is not deleted), its addresses, record card and
// additional information (CntrlXSlKthInfo, following the chosen contractor);
// in search mode OK (or a double click) hands the chosen contractor to the controller.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Okno słownika kontrahentów.</summary>
	public class FrmXSlKth : Form
	{
		private readonly CntrlXSlKth cntrl;
		private readonly Uprawnienia upr;
		private readonly DSXSlKth ds = new DSXSlKth();
		private readonly BindingSource bds = new BindingSource();
		private readonly DataGridView grid = new DataGridView();
		private readonly Button btnOk = new Button();
		/// <summary>
		/// In search mode the OK button shows, and a double click chooses the contractor instead of
		/// opening the change.
		/// </summary>
		private bool szukanie;
		/// <summary>
		/// The key Szukaj asks for; the Load handler moves the cursor to it once the data is read.
		/// </summary>
		private string szukanySySlow, szukanySyKth;
		/// <summary>
		/// Created on the first Informacje click and reused afterwards.
		/// </summary>
		private CntrlXSlKthInfo info;

		/// <summary>Czy okno ma stać nad innymi oknami.</summary>
		public bool WymusOknoNaWierzch { get { return this.TopMost; } set { this.TopMost = value; } }

		public FrmXSlKth(CntrlXSlKth cntrl, Uprawnienia upr, bool szukanie)
		{
			this.cntrl = cntrl;
			this.upr = upr;
			this.szukanie = szukanie;
			this.Text = "Słownik kontrahentów";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(820, 460);
			grid.SetBounds(8, 8, 804, 410);
			grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.AutoGenerateColumns = false;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			grid.MultiSelect = false;
			// Each triple is the column and data property name, the header and the width in
			// pixels, which int.Parse reads.
			foreach (string[] k in new[] { new[] { "SySlow", "Słownik", "60" }, new[] { "SyKth", "Symbol", "90" }, new[] { "NaSkrKth", "Nazwa skrócona", "200" },
				new[] { "NIP", "NIP", "100" }, new[] { "KodPoczt", "Kod", "60" }, new[] { "Ulica", "Ulica", "180" }, new[] { "NrDomu", "Nr", "50" } })
			{
				DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
				c.Name = c.DataPropertyName = k[0];
				c.HeaderText = k[1];
				c.Width = int.Parse(k[2]);
				grid.Columns.Add(c);
			}
			// A header double-click has RowIndex -1 and is ignored.
			grid.CellDoubleClick += delegate(object s, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) { if (this.szukanie) Wybierz(); else Zmien(); } };
			this.Controls.Add(grid);
			int x = 8;
			// A new contractor goes into the first dictionary symbol; an empty symbol means the
			// controller gave none, so a message is shown instead.
			Przycisk("&Dopisz", ref x, delegate { if (DajSySlows()[0] == "") OknaDialogowe.AsteriskSzablon("Brak słownika kontrahentów (nagłówka obiektu ewidencyjnego kategorii K).", this.Text, this); else Odswiez(cntrl.Dopisz(DajSySlows()[0], ds, this)); });
			Przycisk("&Zmień", ref x, delegate { Zmien(); });
			Przycisk("&Usuń", ref x, delegate { Usun(); });
			// Adresy, Metryczka and Informacje do nothing without a current row.
			Przycisk("&Adresy", ref x, delegate { XSlKth k = Biezacy(); if (k != null) cntrl.GetFrmAdresy(k.syKth, k.sySlow, ds, this, bds).ShowDialog(this); });
			Przycisk("&Metryczka", ref x, delegate { XSlKth k = Biezacy(); if (k != null) cntrl.PokazMetryczke(k.sySlow, k.syKth, this); });
			Przycisk("&Informacje", ref x, delegate { if (Biezacy() != null) (info ?? (info = new CntrlXSlKthInfo(upr, bds))).DajFrmXSlKthInfo(this).ShowDialog(this); });
			btnOk.Text = "&OK"; btnOk.SetBounds(644, 426, 80, 26); btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOk.Click += delegate { Wybierz(); };
			// OK starts visible only in search mode; UstawSzukanie can turn it on later.
			btnOk.Visible = szukanie;
			Button zamknij = new Button();
			zamknij.Text = "Za&mknij"; zamknij.SetBounds(732, 426, 80, 26); zamknij.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			zamknij.Click += delegate { Close(); };
			this.Controls.Add(btnOk);
			this.Controls.Add(zamknij);
			// Esc closes the window through Zamknij.
			this.CancelButton = zamknij;
			bds.DataSource = ds;
			bds.DataMember = ds.XSlKth.TableName;
			grid.DataSource = bds;
			// The cursor is placed after the reload, because Odswiez(null) does not move it.
			this.Load += delegate { Odswiez(null); if (szukanySyKth != null) Ustaw(szukanySySlow, szukanySyKth); };
		}

		/// <summary>
		/// Never returns null or an empty array: when the controller gives none, the result is a
		/// single "" that the Dopisz button checks.
		/// </summary>
		private string[] DajSySlows() { string[] s = cntrl.DajSySlows(); return s == null || s.Length == 0 ? new[] { "" } : s; }

		/// <summary>
		/// Buttons go left to right 88 pixels apart (8, 96, 184 and so on), so the six buttons end
		/// at 528, left of OK at 644.
		/// </summary>
		private void Przycisk(string tekst, ref int x, EventHandler klik)
		{
			Button b = new Button();
			b.Text = tekst;
			b.SetBounds(x, 426, 80, 26);
			b.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			b.Click += klik;
			this.Controls.Add(b);
			x += 88;
		}

		/// <summary>Tryb szukania: przycisk OK wybiera kontrahenta.</summary>
		public void UstawSzukanie() { szukanie = true; btnOk.Visible = true; }

		/// <summary>
		/// Shows the window modally, with no preset cursor position.
		/// </summary>
		public void Szukaj(IWin32Window oknoRodzica) { this.ShowDialog(oknoRodzica); }

		/// <summary>Szukanie z kursorem na kontrahencie o kluczu.</summary>
		public void Szukaj(string sySlow, string syKth, IWin32Window oknoRodzica)
		{
			szukanySySlow = sySlow;
			szukanySyKth = syKth;
			this.ShowDialog(oknoRodzica);
		}

		public void CloseForm() { this.Close(); }

		/// <summary>
		/// Reloads through GetDataCechyOgolne and, if a contractor is given, moves the cursor to
		/// it; a failed load shows the error and does not move.
		/// </summary>
		private void Odswiez(XSlKth zmieniony)
		{
			try { cntrl.GetDataCechyOgolne(ds); }
			catch (Exception ex) { OknaDialogowe.ErrorSzablon(this, ex); return; }
			if (zmieniony != null) Ustaw(zmieniony.sySlow, zmieniony.syKth);
		}

		/// <summary>
		/// Scans the rows for a match on both dictionary and contractor symbols; when none matches,
		/// the position is left unchanged.
		/// </summary>
		private void Ustaw(string sySlow, string syKth)
		{
			for (int i = 0; i < bds.Count; i++)
			{
				DataRow r = ((DataRowView)bds[i]).Row;
				if (Convert.ToString(r["SySlow"]) == sySlow && Convert.ToString(r["SyKth"]) == syKth) { bds.Position = i; return; }
			}
		}

		private XSlKth Biezacy()
		{
			DataRowView v = bds.Current as DataRowView;
			return v == null ? null : XSlKth.DataRow2XSlKth(v.Row);
		}

		private void Zmien()
		{
			XSlKth k = Biezacy();
			if (k != null) Odswiez(cntrl.Modyfikuj(k, ds, this));
		}

		private void Usun()
		{
			XSlKth k = Biezacy();
			if (k == null) return;
			// A contractor still referenced elsewhere is refused before any confirmation is asked.
			if (cntrl.SprawdzReferencje(k.sySlow, k.syKth))
			{
				OknaDialogowe.AsteriskSzablon("Kontrahent " + k.syKth + " jest używany i nie może być usunięty.", this.Text, this);
				return;
			}
			if (OknaDialogowe.Usunac(this) != DialogResult.Yes) return;
			try { cntrl.Usun(k); }
			catch (Exception ex) { OknaDialogowe.UsuniecieNiePowiodloSie(this, ex); return; }
			// After a successful delete the list is reloaded; a failed delete returns earlier and
			// leaves it as it was.
			Odswiez(null);
		}

		private void Wybierz()
		{
			// Without a current row the window stays open; otherwise the contractor goes to the
			// controller and the window closes.
			XSlKth k = Biezacy();
			if (k == null) return;
			cntrl.UstawZnaleziony(k);
			this.Close();
		}
	}
}
