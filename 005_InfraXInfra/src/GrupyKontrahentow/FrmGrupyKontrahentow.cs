// FrmGrupyKontrahentow: the contractor groups window opened by CntrlGrupyKontrahentow.PokazSlownik and
// Szukaj: the groups (XGrKthNag; a new row is added, a changed name saved through the controller when
// the row is left), the contractors of the current group (XGrSyKth), adding a contractor to the group
// (CntrlGrupyKontrahentow.DopiszKontrahentaDoGrupy), deleting and the printout of the group's contractors
// (first-commit FrmGrupyKontrachentówWydruk); in search mode returns the chosen group.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra.GrupyKontrahentow
{
	/// <summary>Okno grup kontrahentów.</summary>
	public class FrmGrupyKontrahentow : Form
	{
		private readonly CntrlGrupyKontrahentow cntrl;
		private readonly Uprawnienia upr;
		private readonly DSGrupyKontrahentow ds = new DSGrupyKontrahentow();
		private readonly BindingSource bdsGrupy = new BindingSource();
		/// <summary>
		/// A view over the contractors of all loaded groups; Filtruj narrows it to the current
		/// group.
		/// </summary>
		private readonly DataView dvKth;
		/// <summary>
		/// The groups grid is edited in place. gridGrupy_CellBeginEdit guards its key columns, and
		/// Zapisz writes its changes.
		/// </summary>
		private readonly DataGridView gridGrupy = new SiatkaDanych();
		private readonly DataGridView gridKth = new DataGridView();
		private readonly Button btnWybierz = new Button();
		/// <summary>
		/// Returned by Szukaj; it is null unless a saved group was chosen.
		/// </summary>
		private XGrKthNag wybrana = null;
		/// <summary>
		/// True while Odswiez refills the dataset, so that Zapisz does not send freshly read rows
		/// back to the database.
		/// </summary>
		private bool wczytywanie = false;

		internal FrmGrupyKontrahentow(CntrlGrupyKontrahentow cntrl, Uprawnienia upr)
		{
			this.cntrl = cntrl;
			this.upr = upr;
			this.Text = "Grupy kontrahentów";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(640, 480);

			gridGrupy.AutoGenerateColumns = false;
			gridGrupy.AllowUserToDeleteRows = false;
			gridGrupy.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			Kolumna(gridGrupy, "SyGrKth", "Grupa", 110);
			Kolumna(gridGrupy, "SyGrKth2", "Podgrupa", 110);
			Kolumna(gridGrupy, "NzGrKth", "Nazwa", 300);
			DataGridViewCheckBoxColumn k2 = new DataGridViewCheckBoxColumn();
			k2.DataPropertyName = k2.Name = "Czy2PoziomyGr"; k2.HeaderText = "Dwa poziomy"; k2.Width = 80;
			gridGrupy.Columns.Add(k2);
			bdsGrupy.DataSource = ds;
			bdsGrupy.DataMember = ds.XGrKthNag.TableName;
			gridGrupy.DataSource = bdsGrupy;
			gridGrupy.SetBounds(5, 5, 630, 210);
			gridGrupy.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			gridGrupy.CellBeginEdit += gridGrupy_CellBeginEdit;
			// Zapisz can run twice for one row change. That is harmless, because it visits only
			// rows still marked added or modified.
			gridGrupy.RowValidated += delegate { Zapisz(); };
			// Mono zatwierdza nowy wiersz w tabeli dopiero przy zmianie pozycji, po RowValidated.
			bdsGrupy.PositionChanged += delegate { Zapisz(); };
			// A double-click chooses a group only in search mode.
			gridGrupy.CellDoubleClick += delegate { if (btnWybierz.Visible) Wybierz(); };
			bdsGrupy.CurrentChanged += delegate { Filtruj(); };
			// Podgrupa niewpisana = grupa (wiersz nie może trafić do tabeli z pustym kluczem przed Zapisz).
			ds.XGrKthNag.ColumnChanged += (s, e) => { if (e.Column.ColumnName == "SyGrKth" && e.Row.IsNull("SyGrKth2")) e.Row["SyGrKth2"] = e.ProposedValue; };

			dvKth = new DataView(ds.XGrSyKth);
			gridKth.AutoGenerateColumns = false;
			gridKth.ReadOnly = true;
			gridKth.AllowUserToAddRows = false;
			gridKth.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			Kolumna(gridKth, "SySlow", "Słownik", 90);
			Kolumna(gridKth, "SyKth", "Kontrahent", 110);
			Kolumna(gridKth, "NzSkr", "Nazwa skrócona", 200);
			Kolumna(gridKth, "NIP", "NIP", 110);
			gridKth.DataSource = dvKth;
			gridKth.SetBounds(5, 220, 630, 215);
			gridKth.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			FlowLayoutPanel p = new FlowLayoutPanel();
			p.Dock = DockStyle.Bottom;
			p.Height = 36;
			p.FlowDirection = FlowDirection.RightToLeft;
			// Zamknij also carries DialogResult.Cancel, which makes it the Escape target.
			Button btnZamknij = Przycisk(p, "&Zamknij", delegate { this.Close(); });
			btnZamknij.DialogResult = DialogResult.Cancel;
			Przycisk(p, "&Usuń kontrahenta", delegate { UsunKontrahenta(); });
			Przycisk(p, "&Dopisz kontrahenta", delegate { DopiszKontrahenta(); });
			Przycisk(p, "Usuń &grupę", delegate { UsunGrupe(); });
			// Buttons flow right to left, so Zamknij ends up at the right edge and Wybierz, added
			// last, at the left.
			Przycisk(p, "Wyd&ruk", delegate { Drukuj(); }).Width = 80;
			btnWybierz.Text = "&Wybierz";
			btnWybierz.Width = 110;
			btnWybierz.Visible = false;
			btnWybierz.Click += delegate { Wybierz(); };
			p.Controls.Add(btnWybierz);
			this.Controls.AddRange(new Control[] { gridGrupy, gridKth, p });
			this.CancelButton = btnZamknij;
			this.Load += delegate { Odswiez(); };
		}

		private static void Kolumna(DataGridView g, string kolumna, string naglowek, int szerokosc)
		{
			DataGridViewTextBoxColumn k = new DataGridViewTextBoxColumn();
			k.DataPropertyName = k.Name = kolumna;
			k.HeaderText = naglowek;
			k.Width = szerokosc;
			g.Columns.Add(k);
		}

		private static Button Przycisk(Control p, string tekst, EventHandler klik)
		{
			Button b = new Button();
			b.Text = tekst;
			b.Width = 130;
			b.Click += klik;
			p.Controls.Add(b);
			return b;
		}

		/// <summary>Pokazuje okno do wyboru; zwraca wybraną grupę albo null.</summary>
		internal XGrKthNag Szukaj()
		{
			btnWybierz.Visible = true;
			this.ShowDialog();
			return wybrana;
		}

		private void Odswiez()
		{
			// Wiersze wczytywane z bazy nie są zapisywane (Zapisz po opuszczeniu wiersza).
			wczytywanie = true;
			// The current group is remembered before the reload. A new, unsaved row yields null,
			// and then the position is not restored.
			XGrKthNag biezaca = Biezaca();
			gridGrupy.DataSource = null;
			try { cntrl.GetData(ds); }
			catch (Exception ex) { OknaDialogowe.ErrorSzablon(this, ex); }
			finally { wczytywanie = false; }
			gridGrupy.DataSource = bdsGrupy;
			// Bieżąca zostaje grupa sprzed odświeżenia (po dopisaniu kontrahenta nie pierwsza z listy).
			for (int i = 0; biezaca != null && i < bdsGrupy.Count; i++)
				if (((DataRowView)bdsGrupy[i])["SyGrKth"].ToString() == biezaca.GroupCode && ((DataRowView)bdsGrupy[i])["SyGrKth2"].ToString() == biezaca.ContractorCode) bdsGrupy.Position = i;
			// Filtruj runs after the position is restored, so the lower grid shows the contractors
			// of the restored group.
			Filtruj();
		}

		private XGrKthNag Biezaca()
		{
			DataRowView v = bdsGrupy.Current as DataRowView;
			// New or added but unsaved rows count as no group. Deleting, printing, adding
			// contractors and choosing therefore all need a saved group.
			return v == null || v.IsNew || v.Row.RowState == DataRowState.Added ? null : XGrKthNag.DataRow2XGrKthNag(v.Row);
		}

		private void Filtruj()
		{
			XGrKthNag g = Biezaca();
			// "1=0" empties the lower grid when no saved group is current. Quotes are doubled for
			// the filter, e.g. group O'K becomes 'O''K'.
			dvKth.RowFilter = g == null ? "1=0" : "SyGrKth='" + g.GroupCode.Replace("'", "''") + "' AND SyGrKth2='" + g.ContractorCode.Replace("'", "''") + "'";
		}

		private void gridGrupy_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			// Klucz (grupa, podgrupa) wpisuje się tylko w nowym wierszu.
			string kol = gridGrupy.Columns[e.ColumnIndex].Name;
			DataRowView v = gridGrupy.Rows[e.RowIndex].DataBoundItem as DataRowView;
			bool nowy = v == null || v.IsNew || v.Row.RowState == DataRowState.Added;
			// In search mode no cell can be edited. Otherwise the key columns can be edited only
			// in a new row.
			if (btnWybierz.Visible || (!nowy && (kol == "SyGrKth" || kol == "SyGrKth2"))) e.Cancel = true;
		}

		/// <summary>Zapisuje dopisany lub zmieniony wiersz grupy przez kontroler.</summary>
		private void Zapisz()
		{
			if (wczytywanie) return;
			foreach (DataRow r in ds.XGrKthNag.Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent))
			{
				// Rows without a group symbol are skipped and stay pending, e.g. a new row where
				// only the name has been typed so far.
				if (r.IsNull("SyGrKth") || r["SyGrKth"].ToString().Trim() == "") continue;
				// An empty subgroup defaults to the group, the same rule as the ColumnChanged
				// handler.
				if (r.IsNull("SyGrKth2")) r["SyGrKth2"] = r["SyGrKth"];
				XGrKthNag g = XGrKthNag.DataRow2XGrKthNag(r);
				try
				{
					// Added rows go to DopiszGrInt and modified ones to ModyfikujGrInt.
					// AcceptChanges then marks the row unchanged, so it is not sent again.
					if (r.RowState == DataRowState.Added) cntrl.DopiszGrInt(g); else cntrl.ModyfikujGrInt(g);
					r.AcceptChanges();
				}
				catch (Exception ex)
				{
					OknaDialogowe.ErrorSzablon(this, ex);
					// On failure an added row is removed from the table, and a modified row gets
					// its previous values back.
					r.RejectChanges();
				}
			}
			Filtruj();
		}

		private void UsunGrupe()
		{
			XGrKthNag g = Biezaca();
			if (g == null || OknaDialogowe.Usunac(this) != DialogResult.Yes) return;
			try { cntrl.UsunGrInt(g); }
			catch (Exception ex) { OknaDialogowe.UsuniecieNiePowiodloSie(this, ex); }
			// The list is reloaded whether or not the delete succeeded.
			Odswiez();
		}

		private void Drukuj()
		{
			XGrKthNag g = Biezaca();
			if (g == null) return;
			// The printout receives the whole dataset, the group symbol, and whether the group has
			// two levels (a null flag counts as false).
			new FrmGrupyKontrachentówWydruk(upr, ds).PokazWydruk(this, g.GroupCode, g.czy2PoziomyGr == true);
		}

		private void DopiszKontrahenta()
		{
			XGrKthNag g = Biezaca();
			if (g == null) return;
			// The list is reloaded only when the controller reports an added contractor.
			if (cntrl.DopiszKontrahentaDoGrupy(g, this) != null) Odswiez();
		}

		private void UsunKontrahenta()
		{
			// Nothing happens when no contractor row is current.
			if (gridKth.CurrentRow == null) return;
			DataRowView v = (DataRowView)gridKth.CurrentRow.DataBoundItem;
			if (OknaDialogowe.Usunac(this) != DialogResult.Yes) return;
			try { cntrl.UsunKthInt(XGrSyKth.DataRow2XGrSyKth(v.Row)); }
			catch (Exception ex) { OknaDialogowe.UsuniecieNiePowiodloSie(this, ex); }
			// The list is reloaded whether or not the delete succeeded.
			Odswiez();
		}

		private void Wybierz()
		{
			wybrana = Biezaca();
			// The window closes only when a saved group is current.
			if (wybrana != null) this.Close();
		}
	}
}
