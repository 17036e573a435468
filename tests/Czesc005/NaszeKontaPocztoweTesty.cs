// Test zadania "Słownik naszych kont pocztowych" (Infra.XInfra.CntrlXNaszaPoczta.PokazSlownik): start
// programu (MenuProgramu) znajduje i uruchamia zadanie, okno FrmXNaszaPoczta pokazuje konto pocztowe
// zapisane w bazie (numer konta nadaje baza). Test dopisuje własne konto (adres losowy) i usuwa je na
// końcu. Okno potrzebuje ekranu (DISPLAY, Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Start;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Okna")]
	public class NaszeKontaPocztoweTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		/// <summary>
		/// Each test instance gets fresh addresses. Two Random objects made together may share a
		/// seed, but the "test" and "test2" prefixes still keep the two addresses apart.
		/// </summary>
		readonly string adres = "test" + new Random().Next(100000, 999999) + "@example.com";
		readonly string adres2 = "test2" + new Random().Next(100000, 999999) + "@example.com";

		public NaszeKontaPocztoweTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("INFRA", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
		}

		public void Dispose()
		{
			// Both addresses are deleted, even when the test that adds adres2 failed before adding
			// it.
			baza.PolBezW("delete from XNaszaPoczta where AdresMail=@0", adres, DbType.AnsiString, adres.Length);
			baza.PolBezW("delete from XNaszaPoczta where AdresMail=@0", adres2, DbType.AnsiString, adres2.Length);
		}

		[Fact]
		public void ZadanieZMenuPokazujeKontoPocztowe()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXNaszaPoczta).Assembly);
			menu.Inicjuj();
			MailAccount konto = new MailAccount();
			konto.adresMail = adres; konto.serverSMTP = "smtp.example.com"; konto.portSMTP = 587; konto.polaczenieSSL = true;
			// Dopisz fills idPoczty from the database; a positive value shows the row was stored.
			konto.Dopisz();
			Assert.True(konto.idPoczty > 0);

			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXNaszaPoczta) && p.Opis == "Słownik naszych kont pocztowych");
			List<string> wiersze = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXNaszaPoczta okno = Application.OpenForms.OfType<FrmXNaszaPoczta>().FirstOrDefault();
				// Stops only once the window exists. The grid is read and the window closed in the
				// same tick, which ends Wywolaj.
				if (okno == null) return;
				zegar.Stop();
				DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
				foreach (DataGridViewRow r in siatka.Rows)
					wiersze.Add(r.Cells["AdresMail"].Value + "/" + r.Cells["ServerSMTP"].Value + "/" + r.Cells["PortSMTP"].Value + "/" + r.Cells["PolaczenieSSL"].Value);
				okno.Close();
			};
			zegar.Start();
			menu.Wywolaj(pozycja, null);
			zegar.Dispose();

			Assert.Contains(adres + "/smtp.example.com/587/True", wiersze);
		}

		[Fact]
		public void NoweKontoDomyslneZDopiszZostajeJedynymDomyslnym()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXNaszaPoczta).Assembly);
			menu.Inicjuj();
			MailAccount konto = new MailAccount();
			// The first account is saved as default before the window opens. The window must clear
			// this flag when a second default account is added.
			konto.adresMail = adres; konto.serverSMTP = "smtp.example.com"; konto.portSMTP = 25; konto.domyslny = true;
			konto.Dopisz();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXNaszaPoczta) && p.Opis == "Słownik naszych kont pocztowych");
			List<string> wiersze = new List<string>();
			// klikniete keeps Dopisz from being clicked on every tick; dopisane marks that the
			// dialog was filled and submitted.
			bool klikniete = false, dopisane = false;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				FrmXNaszaPocztaDM dialog = Application.OpenForms.OfType<FrmXNaszaPocztaDM>().FirstOrDefault(f => f.Visible);
				// The dialog is checked first because the main window stays visible under it; in
				// the other order the tick would act on the main window.
				if (dialog != null && !dopisane)
				{
					// pola w kolejności okna: adres, serwer SMTP; znacznik "Domyślne"
					TextBox[] pola = dialog.Controls.OfType<TextBox>().OrderBy(t => t.Top).ToArray();
					// Assumes at least two boxes: the topmost takes the address, the next the
					// server.
					pola[0].Text = adres2; pola[1].Text = "smtp2.example.com";
					dialog.Controls.OfType<CheckBox>().Single(c => c.Text == "Domyślne").Checked = true;
					dopisane = true;
					// BeginInvoke lets the tick return before OK runs, so nothing that OK opens
					// blocks inside the timer handler.
					dialog.BeginInvoke(new Action(((Button)dialog.AcceptButton).PerformClick));
					return;
				}
				FrmXNaszaPoczta okno = Application.OpenForms.OfType<FrmXNaszaPoczta>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				// Until the dialog has been filled, the only step is one Dopisz click. It is also
				// posted with BeginInvoke because it opens the modal dialog.
				if (!dopisane) { if (!klikniete) { klikniete = true; okno.BeginInvoke(new Action(Przycisk(okno, "Dopisz").PerformClick)); } return; }
				zegar.Stop();
				DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
				foreach (DataGridViewRow r in siatka.Rows)
					if (new[] { adres, adres2 }.Contains(Convert.ToString(r.Cells["AdresMail"].Value)))
						wiersze.Add(r.Cells["AdresMail"].Value + "/" + r.Cells["Domyslny"].FormattedValue);
				okno.BeginInvoke(new Action(okno.Close));
			};
			List<string> komunikaty = new List<string>();
			zegar.Start();
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { menu.Wywolaj(pozycja, null); }
				finally { zegar.Dispose(); }

			Assert.Empty(komunikaty);
			// OrderBy puts false before true, so the adres row comes first whatever the grid
			// order. The old default must read False and the new one True.
			Assert.Equal(new[] { adres + "/False", adres2 + "/True" }, wiersze.OrderBy(w => w.StartsWith(adres2)).ToArray());
		}

		/// <summary>
		/// Searches depth-first through nested containers. '&amp;' is stripped, so "&amp;Dopisz"
		/// matches "Dopisz". Returns null when nothing matches, and the caller's PerformClick then
		/// throws.
		/// </summary>
		static Button Przycisk(Control okno, string tekst)
		{
			foreach (Control c in okno.Controls)
			{
				if (c is Button && c.Text.Replace("&", "") == tekst) return (Button)c;
				Button b = Przycisk(c, tekst);
				if (b != null) return b;
			}
			return null;
		}
	}
}
