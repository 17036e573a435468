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
		readonly string adres = "test" + new Random().Next(100000, 999999) + "@example.com";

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
			baza.PolBezW("delete from XNaszaPoczta where AdresMail=@0", adres, DbType.AnsiString, adres.Length);
		}

		[Fact]
		public void ZadanieZMenuPokazujeKontoPocztowe()
		{
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlXNaszaPoczta).Assembly);
			menu.Inicjuj();
			MailAccount konto = new MailAccount();
			konto.adresMail = adres; konto.serverSMTP = "smtp.example.com"; konto.portSMTP = 587; konto.polaczenieSSL = true;
			konto.Dopisz();
			Assert.True(konto.idPoczty > 0);

			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlXNaszaPoczta) && p.Opis == "Słownik naszych kont pocztowych");
			List<string> wiersze = new List<string>();
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXNaszaPoczta okno = Application.OpenForms.OfType<FrmXNaszaPoczta>().FirstOrDefault();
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
	}
}
