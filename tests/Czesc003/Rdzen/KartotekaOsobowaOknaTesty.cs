// Testy okien kartoteki osobowej (CntrlOKPEWOSParWywolanieMenu.XSLKOP, rejestr XKP): przycisk "Dane personalne" otwiera
// okno z opisem danych osoby (pole tylko do odczytu txtDane), którego tekst nie jest cały zaznaczony; "Nowa osoba" po
// danych osoby wybranej wcześniej otwiera okno danych personalnych na nowej osobie. Wiersze własne testu: osoba o losowym
// numerze w rejestrze XKP i osoba "Nowakowa T9" dopisana w oknie. Okna potrzebują ekranu (Xvfb).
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
	public class KartotekaOsobowaOknaTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly MenuProgramu menu;
		readonly int nr = new Random().Next(900000, 999000);

		public KartotekaOsobowaOknaTesty()
		{
			XKOPBase.SetBaza(baza);
			new XKOP(nr, "XKP") { nazwisko = "Opisowa", imie1 = "Ola", pESEL = "90031512341", status = "P", oper = "TEST" }.Dopisz();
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
			baza.PolBezW("delete from KPKOP where SySlow='XKP' AND (NrEwid=@0 OR NrEwid IN (select NrEwid from XKOP where SySlow='XKP' AND Nazwisko LIKE 'Nowakowa T9%'))", nr, DbType.Int32, 4);
			baza.PolBezW("delete from XKOP where SySlow='XKP' AND (NrEwid=@0 OR Nazwisko LIKE 'Nowakowa T9%')", nr, DbType.Int32, 4);
		}

		/// <summary>"Obsługa list osobowych" z menu: w oknie wyboru słowników rejestr XKP, dalej krok testu dostaje etap i okna
		/// (wyboru osób, danych personalnych, edycji; niewidoczne - null) i zwraca następny etap; etap 9 zamyka okna.</summary>
		List<string> Prowadz(Func<int, OknoWyborOsobOKPEWOSPar, XKOPEWOS_PERSONAL, FrmXKOPEWOSEdycja, int> krok)
		{
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlOKPEWOSParWywolanieMenu) && p.Opis == "Obsługa list osobowych");
			List<string> komunikaty = new List<string>();
			int tykniecia = 0, etap = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				Form wybor = Application.OpenForms.OfType<Infra.XInfra.FrmXNagObEwWyborSySlow>().FirstOrDefault(f => f.Visible);
				OknoWyborOsobOKPEWOSPar okno = Application.OpenForms.OfType<OknoWyborOsobOKPEWOSPar>().FirstOrDefault(f => f.Visible);
				if (++tykniecia > 100) etap = 9;
				else if (etap == 0 && wybor != null)
				{
					DataGridView g = wybor.Controls.OfType<DataGridView>().First();
					DataGridViewRow w = g.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (string)r.Cells["SySlow"].Value == "XKP");
					if (w == null) return;
					g.ClearSelection(); w.Selected = true;
					wybor.AcceptButton.PerformClick();
				}
				else etap = krok(etap, okno, Application.OpenForms.OfType<XKOPEWOS_PERSONAL>().FirstOrDefault(f => f.Visible),
					Application.OpenForms.OfType<FrmXKOPEWOSEdycja>().FirstOrDefault(f => f.Visible));
				if (etap == 9)
				{
					zegar.Stop();
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !(f is OknoWyborOsobOKPEWOSPar)).ToArray()) f.Close();
					if (okno != null) okno.Close();
				}
			};
			zegar.Start();
			using (Ekran.ZamykajKomunikaty(komunikaty))
				try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			return komunikaty;
		}

		/// <summary>Wiersz osoby o numerze w siatce okna wyboru osób.</summary>
		static int Wiersz(OknoWyborOsobOKPEWOSPar okno, int numer)
		{
			InfraFlexGrid grid = okno.GridOknoWyboruKP;
			return Enumerable.Range(grid.Rows.Fixed, grid.Rows.Count - grid.Rows.Fixed).First(i => Convert.ToInt32(grid[i, "NrEwid"]) == numer);
		}

		/// <summary>Przycisk paska narzędzi okna wyboru osób, naciśnięty po powrocie z bieżącego zdarzenia.</summary>
		static void Nacisnij<T>(OknoWyborOsobOKPEWOSPar okno) where T : ToolStripItem
		{
			ToolStripItem b = Narzedzia(okno).OfType<T>().First();
			okno.BeginInvoke(new Action(() => b.PerformClick()));
		}

		[Fact]
		public void OpisDanychPersonalnychNieJestZaznaczony()
		{
			string tekst = null;
			int zaznaczone = -1;
			List<string> komunikaty = Prowadz((etap, okno, dane, edycja) =>
			{
				if (etap == 0 && okno != null) { okno.GridOknoWyboruKP.Row = Wiersz(okno, nr); Nacisnij<PersonalneToolStripButton>(okno); return 1; }
				if (etap < 1 || etap >= 4 || dane == null) return etap;
				// Okno pokazane: opis w polu, po jego aktywacji odczyt zaznaczenia.
				if (++etap < 4) return etap;
				TextBox pole = (TextBox)dane.Controls.Find("txtDane", true).Single();
				tekst = pole.Text;
				zaznaczone = pole.SelectionLength;
				return 9;
			});
			Assert.Empty(komunikaty);
			Assert.Contains("PESEL: 90031512341", tekst);
			// Osoba bez daty urodzenia: pole puste, nie data najmniejsza.
			Assert.Contains("Data urodzenia: \r\n", tekst);
			Assert.Equal(0, zaznaczone);
		}

		[Fact]
		public void NowaOsobaPoWybranejOtwieraDanePersonalneNowejOsoby()
		{
			// Dane personalne osoby z testu (osoba wybrana), okno zamknięte, potem Nowa osoba: okno danych na nowej osobie.
			string tekst = null;
			List<string> komunikaty = Prowadz((etap, okno, dane, edycja) =>
			{
				if (etap == 0 && okno != null) { okno.GridOknoWyboruKP.Row = Wiersz(okno, nr); Nacisnij<PersonalneToolStripButton>(okno); return 1; }
				if (etap == 1 && dane != null) { dane.Close(); return 2; }
				if (etap == 2 && dane == null && okno != null) { Nacisnij<NowaOsobaToolStripButton>(okno); return 3; }
				if (etap == 3 && edycja != null)
				{
					edycja.Controls.Find("nazwisko", true)[0].Text = "Nowakowa T9";
					edycja.Controls.Find("imie1", true)[0].Text = "Ewa";
					edycja.BeginInvoke(new Action(edycja.AcceptButton.PerformClick));
					return 4;
				}
				if (etap == 4 && dane != null) { tekst = dane.Controls.Find("txtDane", true).Single().Text; return 9; }
				return etap;
			});
			Assert.Empty(komunikaty);
			Assert.Equal(1, baza.PolDajInt("select count(*) from XKOP where SySlow='XKP' AND Nazwisko='Nowakowa T9'"));
			Assert.Contains("Nazwisko: Nowakowa T9", tekst);
		}

		[Fact]
		public void ZmianaNazwiskaNowejOsobyZmieniaNazweSkroconaWSiatce()
		{
			// Nowa osoba "Nowakowa T9 Ewa", w jej danych personalnych Zmień → nowe nazwisko → OK, okno zamknięte:
			// siatka wyboru pokazuje nazwę skróconą z nowym nazwiskiem.
			string nazwaSkr = null;
			List<string> komunikaty = Prowadz((etap, okno, dane, edycja) =>
			{
				if (etap == 0 && okno != null) { Nacisnij<NowaOsobaToolStripButton>(okno); return 1; }
				if ((etap == 1 || etap == 3) && edycja != null)
				{
					edycja.Controls.Find("nazwisko", true)[0].Text = etap == 1 ? "Nowakowa T9" : "Nowakowa T9 Kowal";
					edycja.Controls.Find("imie1", true)[0].Text = "Ewa";
					edycja.BeginInvoke(new Action(edycja.AcceptButton.PerformClick));
					return etap + 1;
				}
				if (etap == 2 && edycja == null && dane != null)
				{
					Button zmien = (Button)dane.Controls.Find("btnZmien", true).Single();
					dane.BeginInvoke(new Action(zmien.PerformClick));
					return 3;
				}
				if (etap == 4 && edycja == null && dane != null) { dane.Close(); return 5; }
				if (etap != 5 || dane != null || okno == null) return etap;
				int nowa = baza.PolDajInt("select NrEwid from XKOP where SySlow='XKP' AND Nazwisko='Nowakowa T9 Kowal'");
				nazwaSkr = okno.GridOknoWyboruKP.GetDataDisplay(Wiersz(okno, nowa), okno.GridOknoWyboruKP.Cols["NazwaSkr"].Index);
				return 9;
			});
			Assert.Empty(komunikaty);
			Assert.Equal("Nowakowa T9 Kowal Ewa", nazwaSkr);
		}

		static IEnumerable<ToolStripItem> Narzedzia(Control c)
		{
			foreach (Control d in c.Controls)
			{
				if (d is ToolStrip) foreach (ToolStripItem i in ((ToolStrip)d).Items) yield return i;
				foreach (ToolStripItem i in Narzedzia(d)) yield return i;
			}
		}
	}
}
