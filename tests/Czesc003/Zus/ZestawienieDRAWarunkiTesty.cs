// Okno warunków "ZUS - Zestawienie składek do DRA" z menu programu: kontroler otwiera je ponownie po każdym wydruku
// (aż do Zamknij); wybrany wariant zostaje w nim jak okres i zaznaczenia. Marzec 2099 bez list płac: wydruk kończy się
// komunikatem o braku danych i okno wraca. Test nie zapisuje danych. Baza: 000_Infra/baza.sh; okna potrzebują ekranu (Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.ExportZUS;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class ZestawienieDRAWarunkiTesty
	{
		[Fact]
		public void PonowneOknoWarunkowPokazujeWybranyWariant()
		{
			DostepBd baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("ZUS/WYDRUK/SKLADKI", "T");
			Uprawnienia upr = new Uprawnienia(prawa, "Operator", "TEST", "INFRA", null);
			upr.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CntrlExpZus).Assembly);
			menu.Inicjuj();
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlExpZus) && p.Metoda.Name == "KPEXPZUS_DRUK_DRA_Warunki");
			List<string> komunikaty = new List<string>();
			int okna = 0;
			string wariant = null;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += delegate
			{
				foreach (FrmKPEXPZUS_DRUK_Warunki w in Application.OpenForms.OfType<FrmKPEXPZUS_DRUK_Warunki>().Where(f => f.Visible).ToArray())
				{
					ComboBox wybor = w.Controls.OfType<ComboBox>().Single(c => c.Items.Contains("2 - listami płac"));
					if (++okna == 1)
					{
						w.DataOd = new DateTime(2099, 3, 1);
						w.DataDo = new DateTime(2099, 3, 31);
						wybor.SelectedItem = "2 - listami płac";
						w.DialogResult = DialogResult.OK;
					}
					else
					{
						wariant = wybor.Text;
						w.DialogResult = DialogResult.Cancel;
					}
				}
				if (okna > 5) zegar.Stop();
			};
			zegar.Start();
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { menu.Wywolaj(pozycja, null); }
				finally { zegar.Dispose(); }
			Assert.Equal(2, okna);
			Assert.Contains(komunikaty, k => k.Contains("Brak danych spełniających warunki dla wydruku"));
			Assert.Equal("2 - listami płac", wariant);
		}
	}
}
