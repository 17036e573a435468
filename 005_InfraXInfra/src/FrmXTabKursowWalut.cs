// FrmXTabKursowWalut: the currency rate table (CntrlXTabKursowWalut.PokazSlownik and its Szukaj forms): the
// banks' rate tables of the company period above, the rates of the chosen table below (newest first);
// "Aktualizacja" opens the rates of a day for the chosen table (FrmXTabKursowWalutDM); in search mode returns
// the chosen rate. The controller's filters (bank, currency, day) narrow what GetData reads.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;

namespace Infra.XInfra
{
	/// <summary>Tabela kursów walut.</summary>
	public class FrmXTabKursowWalut : Form
	{
		private readonly CntrlXTabKursowWalut cntrl;
		private readonly DSXTabKursowWalut ds = new DSXTabKursowWalut();
		private readonly BindingSource bdsBanki = new BindingSource();
		private readonly BindingSource bdsKursy = new BindingSource();
		private readonly SplitContainer podzial = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
		private readonly DataGridView dgBanki = Siatka("dgBanki");
		private readonly DataGridView dgKursy = Siatka("dgKursy");
		private readonly Button btnOK = new Button { Text = "OK", Width = 75, Visible = false };
		private XTabKursowWalut wybrany = null;

		public FrmXTabKursowWalut(Uprawnienia upr, CntrlXTabKursowWalut cntrl)
		{
			this.cntrl = cntrl;
			Text = "Tabela kursów walut";
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(680, 460);
			Kolumna(dgBanki, "TKursuBank", "Tabela", 90);
			Kolumna(dgBanki, "BankNazwa", "Bank", 300);
			Kolumna(dgKursy, "DataObOd", "Od dnia", 90);
			Kolumna(dgKursy, "SyWaluty", "Waluta", 60);
			Kolumna(dgKursy, "NaWaluty", "Nazwa waluty", 160);
			Kolumna(dgKursy, "JePrzelicz", "Przelicznik", 70);
			Kolumna(dgKursy, "KursKupno", "Kupno", 80);
			Kolumna(dgKursy, "KursSprzedaz", "Sprzedaż", 80);
			Kolumna(dgKursy, "KursSredni", "Średni", 80);
			Kolumna(dgKursy, "NrTabeli", "Nr tabeli", 90);
			bdsBanki.DataSource = ds;
			bdsBanki.DataMember = ds.XTabKursowBanki.TableName;
			bdsKursy.DataSource = ds;
			bdsKursy.DataMember = ds.XTabKursowWalut.TableName;
			dgBanki.DataSource = bdsBanki;
			dgKursy.DataSource = bdsKursy;
			bdsBanki.CurrentChanged += delegate { FiltrujKursy(); };
			dgKursy.CellDoubleClick += delegate(object s, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0 && btnOK.Visible) Wybierz(); };
			podzial.Panel1.Controls.Add(dgBanki);
			podzial.Panel2.Controls.Add(dgKursy);

			FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
			Button btnZamknij = new Button { Text = "&Zamknij", Width = 75, DialogResult = DialogResult.Cancel };
			Button btnAktualizacja = new Button { Text = "&Aktualizacja kursów", Width = 130 };
			btnOK.Click += delegate { Wybierz(); };
			btnAktualizacja.Click += delegate { Aktualizuj(); };
			przyciski.Controls.AddRange(new Control[] { btnZamknij, btnOK, btnAktualizacja });
			CancelButton = btnZamknij;
			Controls.Add(podzial);
			Controls.Add(przyciski);
			// The tables' band is set once the container has the window's size (on the new 150x100 container it was cut down).
			Load += delegate { podzial.SplitterDistance = 120; Wczytaj(); };
		}

		private static DataGridView Siatka(string nazwa)
		{
			return new DataGridView { Name = nazwa, Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
				SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoGenerateColumns = false };
		}

		private static void Kolumna(DataGridView dg, string kolumna, string naglowek, int szerokosc)
		{
			dg.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = kolumna, Name = kolumna, HeaderText = naglowek, Width = szerokosc });
		}

		/// <summary>Ukrywa wybór tabeli banku (szukanie w tabeli wskazanej przez wołającego).</summary>
		public void HideBankHelp()
		{
			podzial.Panel1Collapsed = true;
		}

		/// <summary>Pokazuje tabelę do wyboru kursu; zwraca wybrany kurs albo null.</summary>
		public XTabKursowWalut Szukaj(IWin32Window oknoRodzica)
		{
			btnOK.Visible = true;
			ShowDialog(oknoRodzica);
			return wybrany;
		}

		private void Wczytaj()
		{
			try
			{
				cntrl.GetData(ds);
			}
			catch (Exception ex)
			{
				OknaDialogowe.ErrorSzablon(this, ex);
			}
			FiltrujKursy();
		}

		private XTabKursowBanki BiezacyBank()
		{
			DataRowView r = bdsBanki.Current as DataRowView;
			return r == null ? null : XTabKursowBanki.DajObiekt(Convert.ToInt32(r["OkresO"]), Convert.ToString(r["TKursuBank"]));
		}

		private void FiltrujKursy()
		{
			DataRowView r = bdsBanki.Current as DataRowView;
			bdsKursy.Filter = r == null || podzial.Panel1Collapsed ? null : "TKursuBank = '" + Convert.ToString(r["TKursuBank"]).Replace("'", "''") + "'";
		}

		private void Aktualizuj()
		{
			XTabKursowBanki bank = BiezacyBank();
			if (bank == null) return;
			cntrl.Aktualizacja(bank, this);
			Wczytaj();
			bdsBanki.Position = bdsBanki.Find("TKursuBank", bank.tKursuBank);
		}

		private void Wybierz()
		{
			DataRowView r = bdsKursy.Current as DataRowView;
			if (r == null) return;
			wybrany = XTabKursowWalut.DataRow2XTabKursowWalut(r.Row);
			Close();
		}
	}
}
