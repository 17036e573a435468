// FrmXStruSymb: the symbol structures of the company period (CntrlXStruSymb.PokazSlownik): each structure of a
// table's symbol column (length, number of members, description) with its members below; adds a structure with
// its members (FrmXStruSymbDM), changes its description, deletes it with its members, shows its record card.
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
	/// <summary>Definicja struktur symboli.</summary>
	public class FrmXStruSymb : FrmXSlownikLista<XStruSymb>
	{
		private readonly CntrlXStruSymb cntrl;
		private readonly XOkresy okres;
		private readonly DSXStruSymbMod ds = new DSXStruSymbMod();
		private readonly BindingSource bdsCzlony = new BindingSource();
		private readonly DataGridView dgCzlony = FrmXStruSymbCzlony.Siatka("dgCzlony");

		internal FrmXStruSymb(Uprawnienia upr, CntrlXStruSymb cntrl, XOkresy okres)
			: base(upr, "Definicja struktur symboli", new Size(700, 460), "Tablica")
		{
			this.cntrl = cntrl;
			this.okres = okres;
			DodajKolumne("Tablica", "Tablica", 90);
			DodajKolumne("NaKolumny", "Kolumna", 220);
			DodajKolumne("DlugKol", "Długość", 60);
			DodajKolumne("IloCzl", "Członów", 60);
			DodajKolumne("OpisDef", "Opis", 220);
			Wiaz(ds, ds.XStruSymb.TableName);
			// The members grid reads the same DataSet as the structure list; Filtruj narrows it to
			// the current structure.
			bdsCzlony.DataSource = ds;
			bdsCzlony.DataMember = ds.XStruSymbCzl.TableName;
			dgCzlony.DataSource = bdsCzlony;
			dgCzlony.Dock = DockStyle.Bottom;
			dgCzlony.Height = 150;
			// The members are filtered again every time the structure cursor moves.
			bds.CurrentChanged += delegate { Filtruj(); };
			Button btnMetryczka = new Button { Text = "&Metryczka", Dock = DockStyle.Bottom };
			// The record card opens only for a current structure.
			btnMetryczka.Click += delegate { XStruSymb s = Biezacy(); if (s != null) cntrl.Metryczka(s, this); };
			this.Controls.Add(dgCzlony);
			this.Controls.Add(btnMetryczka);
		}

		private void Filtruj()
		{
			XStruSymb s = Biezacy();
			// Quotes are doubled for the filter literal; for example, table O'K gives "Tablica =
			// 'O''K' and Kolumna = '...'". With no current structure, only rows with an empty
			// Tablica match.
			bdsCzlony.Filter = s == null ? "Tablica = ''" : "Tablica = '" + s.tablica.Replace("'", "''") + "' and Kolumna = '" + s.kolumna.Replace("'", "''") + "'";
		}

		/// <summary>
		/// The filter is applied again after loading, so the members match whichever structure is
		/// current after the reload.
		/// </summary>
		protected override void Wczytaj() { cntrl.GetData(ds, okres.okresO); Filtruj(); }

		protected override XStruSymb Wpis(DataRow r) { return XStruSymb.DataRow2XStruSymb(r); }

		protected override object Klucz(XStruSymb wpis) { return wpis.tablica; }

		protected override XStruSymb DopiszWpis() { return cntrl.Dodaj(this); }

		protected override XStruSymb ZmienWpis(XStruSymb wpis) { return cntrl.Modyfikuj(wpis, this); }

		protected override void UsunWpis(XStruSymb wpis) { cntrl.Usun(wpis); }
	}

	/// <summary>Siatka członów struktury symbolu (okna struktur symboli).</summary>
	internal static class FrmXStruSymbCzlony
	{
		internal static DataGridView Siatka(string nazwa)
		{
			DataGridView dg = new DataGridView { Name = nazwa, Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
				SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoGenerateColumns = false };
			// Each triple is the column name, header and width; the width is parsed to int, so
			// "40" gives 40 pixels.
			foreach (string[] k in new[] { new[] { "NrCzl", "Nr", "40" }, new[] { "DlCzl", "Długość", "60" }, new[] { "Funkcja", "Funkcja", "80" },
				new[] { "TablicaCzl", "Słownik", "100" }, new[] { "OdZnaku", "Od znaku", "60" }, new[] { "ZnakRozdz", "Rozdzielnik", "70" }, new[] { "ObrazCzl", "Obraz", "50" } })
				dg.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = k[0], Name = k[0], HeaderText = k[1], Width = int.Parse(k[2]) });
			return dg;
		}
	}
}
