// Test zakładki "Inni pracodawcy" kartoteki osobowej, otwartej z "KPEWOS Ewidencja osobowa - okno wyboru": okres
// zatrudnienia dopisany bez daty "Zatrudniony do" okno dopisania odmawia komunikatem (nie błędem zapisu), a po
// podaniu daty okres jest zapisany i pokazany w siatce zakładki; w oknie danych personalnych dokument tożsamości
// osoby wybrany z listy zmienia się w oknie dokumentu, które pokazuje jego zapisane pola. Wiersze własne testu: osoba
// o losowym numerze w rejestrze XKP i jej dokument. Okna potrzebują ekranu (Xvfb).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Start;
using Infra.XInfra.OKPEWOS;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Komponent;
using Infra.XInfra.XKP.XKOPEWOS;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class KartotekaInniPracodawcyTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly MenuProgramu menu;
		readonly int nr = new Random().Next(900000, 999000);

		public KartotekaInniPracodawcyTesty()
		{
			XKOPBase.SetBaza(baza);
			new XKOP(nr, "XKP") { nazwisko = "Obcoprac", imie1 = "Ola", status = "P", oper = "TEST" }.Dopisz();
			DataTable t = new DataTable();
			t.Columns.Add("Permission"); t.Columns.Add("Given");
			t.Rows.Add("XX", "T"); t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			menu = new MenuProgramu(baza, upr, typeof(CntrlOKPEWOSParWywolanieMenu).Assembly);
			menu.Inicjuj();
			new KPKOP("XKP", nr).Dopisz();
		}

		public void Dispose()
		{
			baza.PolBezW("delete from XKOPDokId where SySlow='XKP' AND NrEwid=@0", nr, DbType.Int32, 4);
			baza.PolBezW("delete from KPObcyPracStaz where NrEwid=@0", nr, DbType.Int32, 4);
			baza.PolBezW("delete from KPObcyPrac where NrEwid=@0", nr, DbType.Int32, 4);
			baza.PolBezW("delete from KPKOP where SySlow='XKP' AND NrEwid=@0", nr, DbType.Int32, 4);
			baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid=@0", nr, DbType.Int32, 4);
		}

		static IEnumerable<Control> Wszystkie(Control c)
		{
			foreach (Control d in c.Controls) { yield return d; foreach (Control e in Wszystkie(d)) yield return e; }
		}

		[Fact]
		public void OkresBezDatyDoOdmowionyKomunikatemAZDataZapisany()
		{
			var poz = menu.DajPozycje().Single(p => p.Opis == "KPEWOS Ewidencja osobowa - okno wyboru");
			List<string> komunikaty = new List<string>();
			string[] wiersze = null;
			int etap = 0, tykniecia = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				OknoWyborOsobXKOPEWOS okno = Application.OpenForms.OfType<OknoWyborOsobXKOPEWOS>().FirstOrDefault(f => f.Visible);
				FrmXKOPEWOS_OBCYPRAC zakladka = Application.OpenForms.OfType<FrmXKOPEWOS_OBCYPRAC>().FirstOrDefault(f => f.Visible);
				FrmXKOPEWOS_OBCYPRAC_Dopisz edycja = Application.OpenForms.OfType<FrmXKOPEWOS_OBCYPRAC_Dopisz>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				if (++tykniecia > 100) etap = 9;
				if (etap == 0)
				{
					InfraFlexGrid grid = okno.GridOknoWyboruKP;
					grid.Row = Enumerable.Range(grid.Rows.Fixed, grid.Rows.Count - grid.Rows.Fixed).First(i => Convert.ToInt32(grid[i, "NrEwid"]) == nr);
					ToolStripItem b = Wszystkie(okno).OfType<ToolStrip>().SelectMany(ts => ts.Items.Cast<ToolStripItem>()).OfType<ObcyPracToolStripButton>().First();
					etap = 1;
					okno.BeginInvoke(new Action(() => b.PerformClick()));
				}
				else if (etap == 1 && zakladka != null)
				{
					ToolStripItem b = Wszystkie(zakladka).OfType<ToolStrip>().SelectMany(ts => ts.Items.Cast<ToolStripItem>()).First(i => i.Name == "btnDopisz");
					etap = 2;
					zakladka.BeginInvoke(new Action(() => b.PerformClick()));
				}
				else if (etap == 2 && edycja != null)
				{
					// Tylko "Zatrudniony od" i pracodawca.
					((DateTimePicker)edycja.Controls.Find("dzZatrOd", true)[0]).Checked = true;
					edycja.Controls.Find("nZaklad", true)[0].Text = "Firma T9";
					etap = 3;
					edycja.AcceptButton.PerformClick();
				}
				else if (etap == 3 && komunikaty.Count > 0)
				{
					etap = 4;
					if (edycja == null) return;
					((DateTimePicker)edycja.Controls.Find("dzZatrDo", true)[0]).Checked = true;
					edycja.AcceptButton.PerformClick();
				}
				else if (etap == 4 && edycja == null && zakladka != null)
				{
					wiersze = Ekran.Wiersze(Wszystkie(zakladka).OfType<InfraFlexGrid>().First());
					etap = 9;
				}
				if (etap == 9) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != okno).ToArray()) f.Close(); okno.Close(); }
			};
			zegar.Start();
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			Assert.Equal(1, komunikaty.Count);
			Assert.Contains("Proszę podać daty zatrudnienia", komunikaty[0]);
			Assert.Contains(wiersze, w => w.Contains("Firma T9"));
			Assert.Equal(1, baza.PolDajInt("select count(*) from KPObcyPrac where NrEwid=@0 AND DzZatrDo IS NOT NULL", nr, DbType.Int32, 4));
		}

		[Fact]
		public void DokumentTozsamosciZmienionyWOknieDanychPersonalnych()
		{
			baza.PolBezW("insert into XKOPDokId (SySlow, NrEwid, TypDokum, NrDokum, OrganWyd, MiejsceWyd, DoUrzSkarbowego, Oper, DataCzas) values ('XKP', @0, 'D', 'T9DOK1', 'Urząd T9', '', 0, 'TEST', @1)",
				nr, DbType.Int32, 4, DateTime.Now, DbType.DateTime, 8);
			var poz = menu.DajPozycje().Single(p => p.Opis == "KPEWOS Ewidencja osobowa - okno wyboru");
			List<string> komunikaty = new List<string>();
			string numerWOknie = null, naLiscie = null;
			int etap = 0, tykniecia = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				OknoWyborOsobXKOPEWOS okno = Application.OpenForms.OfType<OknoWyborOsobXKOPEWOS>().FirstOrDefault(f => f.Visible);
				XKOPEWOS_PERSONAL dane = Application.OpenForms.OfType<XKOPEWOS_PERSONAL>().FirstOrDefault(f => f.Visible);
				FrmXKOPEWOS_DOKID_Dopisz edycja = Application.OpenForms.OfType<FrmXKOPEWOS_DOKID_Dopisz>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				if (++tykniecia > 100 || komunikaty.Count > 0) etap = 9;
				if (etap == 0)
				{
					InfraFlexGrid grid = okno.GridOknoWyboruKP;
					grid.Row = Enumerable.Range(grid.Rows.Fixed, grid.Rows.Count - grid.Rows.Fixed).First(i => Convert.ToInt32(grid[i, "NrEwid"]) == nr);
					ToolStripItem b = Wszystkie(okno).OfType<ToolStrip>().SelectMany(ts => ts.Items.Cast<ToolStripItem>()).OfType<PersonalneToolStripButton>().First();
					etap = 1;
					okno.BeginInvoke(new Action(() => b.PerformClick()));
				}
				else if (etap == 1 && dane != null)
				{
					naLiscie = dane.Controls.Find("cmbDokumenty", true).First().Text;
					Button b = (Button)dane.Controls.Find("btnZmienDokument", true).First();
					etap = Ekran.WOknie(b) ? 2 : 9;
					dane.BeginInvoke(new Action(() => b.PerformClick()));
				}
				else if (etap == 2 && edycja != null)
				{
					numerWOknie = edycja.Controls.Find("nrDokum", true)[0].Text;
					edycja.Controls.Find("organWyd", true)[0].Text = "Urząd T9 nowy";
					etap = 3;
					edycja.AcceptButton.PerformClick();
				}
				else if (etap == 3 && edycja == null) etap = 9;
				if (etap == 9) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != okno).ToArray()) f.Close(); okno.Close(); }
			};
			zegar.Start();
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			Assert.Empty(komunikaty);
			Assert.Equal("D T9DOK1", naLiscie);
			Assert.Equal("T9DOK1", numerWOknie);
			Assert.Equal("Urząd T9 nowy", baza.PolDajStr("select OrganWyd from XKOPDokId where SySlow='XKP' AND NrEwid=@0 AND NrDokum='T9DOK1'", nr, DbType.Int32, 4));
		}
	}
}
