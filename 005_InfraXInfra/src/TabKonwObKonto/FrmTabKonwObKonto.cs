// FrmTabKonwObKonto: the conversion tables objects - account (CntrlTabKonwObKonto.PokazSlownik, Szukaj): the
// tables of the company period (dictionary, kind of conversion, target period) with add, change, delete, and
// below the symbols of the chosen table with their account or analytic; "Aktualizacja" brings the table's
// symbols up to date with its dictionary, "Ustal powiązanie" sets the account or analytic of a symbol
// (FrmTabKonwObKontoUstalPowiazanie); in search mode returns the chosen table.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.GarmeTor;

namespace Infra.XInfra.TabKonwObKonto
{
	/// <summary>Tablice konwersji obiekty - konto.</summary>
	public class FrmTabKonwObKonto : FrmXSlownikLista<XTabKonwWyk>
	{
		private readonly CntrlTabKonwObKonto cntrl;
		private readonly DSTabKonwObKonto ds = new DSTabKonwObKonto();
		private readonly BindingSource bdsSymbole = new BindingSource();
		/// <summary>
		/// Detail grid for the symbols of the chosen table, docked below the list.
		/// AutoGenerateColumns is off, so only the five columns added in the constructor appear.
		/// </summary>
		private readonly DataGridView dgSymbole = new DataGridView { Name = "dgSymbole", Dock = DockStyle.Bottom, Height = 170, ReadOnly = true, AllowUserToAddRows = false,
			AllowUserToDeleteRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoGenerateColumns = false };

		internal FrmTabKonwObKonto(Uprawnienia upr, CntrlTabKonwObKonto cntrl)
			: base(upr, "Tablica konwersji obiekty - konto", new Size(720, 480), "SyTabKonw")
		{
			this.cntrl = cntrl;
			DodajKolumne("SyTabKonw", "Tablica", 80);
			DodajKolumne("NzTabKonw", "Nazwa", 180);
			DodajKolumne("NzSlow", "Słownik", 140);
			DodajKolumne("RodzKonw", "Rodzaj konwersji", 200);
			DodajKolumne("OkresODocelowy", "Okres docelowy", 90);
			Wiaz(ds, ds.XTabKonwWyk.TableName);
			// Each entry gives column name, header and width, with the width parsed from text, for
			// example "90".
			foreach (string[] k in new[] { new[] { "SymbolSySlow", "Symbol", "90" }, new[] { "NzSymbolSySlow", "Nazwa", "200" }, new[] { "Konto", "Konto", "110" },
				new[] { "Analityka", "Analityka", "90" }, new[] { "NzAnalitykiKonta", "Nazwa konta / analityki", "180" } })
				dgSymbole.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = k[0], Name = k[0], HeaderText = k[1], Width = int.Parse(k[2]) });
			// The symbols are bound to the same DataSet as the tables, so one GetData refreshes
			// both grids. Only the filter separates the current table's symbols from the rest.
			bdsSymbole.DataSource = ds;
			bdsSymbole.DataMember = ds.XTabKonwSymbole.TableName;
			dgSymbole.DataSource = bdsSymbole;
			dgSymbole.CellDoubleClick += delegate(object s, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) UstalPowiazanie(); };
			// Every move of the list cursor refilters the symbols, which keeps the lower grid in
			// step with the chosen table.
			bds.CurrentChanged += delegate { FiltrujSymbole(); };

			FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
			Button btnAktualizacja = new Button { Text = "&Aktualizacja", Width = 100 };
			Button btnPowiazanie = new Button { Text = "Ustal &powiązanie", Width = 120 };
			btnAktualizacja.Click += delegate
			{
				// Nothing happens without a current table. After the update, Odswiez gets the
				// table symbol, the same value Klucz returns, to reload and find the table again.
				XTabKonwWyk wyk = Biezacy();
				if (wyk == null) return;
				cntrl.Aktualizacja(wyk);
				Odswiez(wyk.syTabKonw);
			};
			btnPowiazanie.Click += delegate { UstalPowiazanie(); };
			przyciski.Controls.AddRange(new Control[] { btnAktualizacja, btnPowiazanie });
			this.Controls.Add(dgSymbole);
			this.Controls.Add(przyciski);
		}

		protected override void Wczytaj()
		{
			// The symbols are refiltered after loading because the current table can change with
			// the new data.
			cntrl.GetData(ds);
			FiltrujSymbole();
		}

		private void FiltrujSymbole()
		{
			XTabKonwWyk wyk = Biezacy();
			// Quotes in the symbol are doubled for the filter string, so O'K becomes 'O''K'. With
			// no current table the filter asks for SyTabKonw = '', which matches only rows with an
			// empty symbol.
			bdsSymbole.Filter = "SyTabKonw = '" + (wyk == null ? "" : wyk.syTabKonw.Replace("'", "''")) + "'";
		}

		private void UstalPowiazanie()
		{
			XTabKonwWyk wyk = Biezacy();
			DataRowView r = bdsSymbole.Current as DataRowView;
			// Needs both a current table and a current symbol row. The list is reloaded only when
			// the dialog returns a record, which means something was saved.
			if (wyk == null || r == null) return;
			FrmTabKonwObKontoUstalPowiazanie f = new FrmTabKonwObKontoUstalPowiazanie(upr, cntrl, wyk);
			if (f.Modyfikuj(XTabKonwSymbole.DataRow2XTabKonwSymbole(r.Row), this) != null)
				Odswiez(wyk.syTabKonw);
		}

		protected override XTabKonwWyk Wpis(DataRow r) { return XTabKonwWyk.DataRow2XTabKonwWyk(r); }

		/// <summary>
		/// The table symbol is the key used to find the row again after add, change or delete.
		/// </summary>
		protected override object Klucz(XTabKonwWyk wpis) { return wpis.syTabKonw; }

		protected override XTabKonwWyk DopiszWpis() { return cntrl.DopiszWyk(this); }

		protected override XTabKonwWyk ZmienWpis(XTabKonwWyk wpis) { return cntrl.ModyfikujWyk(wpis, this); }

		protected override void UsunWpis(XTabKonwWyk wpis) { cntrl.UsunWyk(wpis); }

		/// <summary>CntrlTabKonwObKonto.UsunWyk pyta sam (z ostrzeżeniem o definicji konwersji).</summary>
		protected override bool PytaniePrzedUsunieciem { get { return false; } }
	}
}
