// Test zadania "Raporty zatrudnienia w miesiącu - NKP" (CntrlRaportyZatrudnienia): okno warunków
// otwiera się z menu programu; ruch miesiąca (który liczy Wydruk okna) to m.in. przyjęcie (A): umowa
// o pracę zaczęta w miesiącu z warunkami (KPKHP 'U') z tego dnia, bez wcześniejszej zakończonej. Osoba 900962 (XKOP, KPKUPiC, KPKHP; rodzaj umowy T962
// w KPSlUmowy) przyjęta 10. dnia miesiąca, który okno proponuje (po pierwszym miesiącu okresu firmy); Wydruk pokazuje
// ją w podglądzie, a po podglądzie okno warunków przyjmuje kliknięcia (Zamknij); wiersze usuwane na końcu.
// Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.RaportyZatrudnienia.Logika;
using Infra.KP.RaportyZatrudnienia.Model;
using Infra.KP.RaportyZatrudnienia.Widok;
using Infra.Start;
using Infra.XInfra;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Wydruki.Prezentacja;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class RaportyZatrudnieniaTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly MenuProgramu menu;
		readonly DateTime miesiac;
		readonly Uprawnienia upr;

		public RaportyZatrudnieniaTesty()
		{
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("HR/PULPITM/STATYS", "T");
			upr = new Uprawnienia(prawa, "Operator", "TEST", "INFRA", null);
			upr.SetBaza(baza);
			menu = new MenuProgramu(baza, upr, typeof(CntrlRaportyZatrudnienia).Assembly);
			menu.Inicjuj();
			// Miesiąc, który okno proponuje: bieżący, a poza okresem firmy - pierwszy miesiąc okresu.
			XOkresy okres = CntrlXOkresy.okresFirmy;
			miesiac = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
			if (miesiac < okres.dataOd || miesiac > okres.dataDo)
				miesiac = new DateTime(okres.dataOd.Year, okres.dataOd.Month, 1);
			// Stan zatrudnienia raportu jest z dnia przed miesiącem: w pierwszym miesiącu okresu firmy brak okresu tego dnia.
			if (miesiac.Year == okres.dataOd.Year && miesiac.Month == okres.dataOd.Month)
				miesiac = miesiac.AddMonths(1);
			Usun();
		}

		void Usun()
		{
			foreach (string t in new[] { "XKOP", "KPKUPiC", "KPKHP" })
				baza.PolBezW("delete from " + t + " where NrEwid=900962");
			baza.PolBezW("delete from KPSlUmowy where TypUmowy='1' AND Kod='T962'");
		}

		public void Dispose()
		{
			Usun();
		}

		[Fact]
		public void RaportPokazujePrzyjecieWMiesiacu()
		{
			// Bez płci (okno nowej osoby zostawia Płeć pustą): raport liczy ją jak pierwszy commit (nie 'M' - kobieta).
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1, Plec) values ('XKP', 900962, 'MIESIECZNY', 'JAN', '')");
			baza.PolBezW("insert into KPSlUmowy (TypUmowy, Kod, Nazwa) values ('1', 'T962', 'na okres próbny')");
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', 900962, '1', 'P', 'T962', @0)",
				miesiac.AddDays(9), DbType.DateTime, 8);
			// Bez komórki organizacyjnej i wymiaru etatu (okno umowy zapisuje je tylko wpisane, po ostrzeżeniu o brakach).
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany) values (900962, '1', '1', @0, 'U')",
				miesiac.AddDays(9), DbType.DateTime, 8);

			// Wydruk (język: OK), podgląd zamknięty, potem okno warunków: czy przyjmuje kliknięcia (Zamknij).
			bool okno = false;
			bool? klikalne = null;
			string[] podglad = null;
			PozycjaMenu pozycja = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlRaportyZatrudnienia));
			Timer zegar = new Timer { Interval = 300 };
			int tykniecia = 0;
			zegar.Tick += delegate
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
					if (f is FrmWyborParametrowWydruku)
						f.DialogResult = DialogResult.OK;
					else if (f is FrmWydruk w)
					{
						podglad = w.RaportGlowny.Tekst.ToArray();
						w.Close();
					}
					else if (f is FrmKPRaportMiesiecznyWarunki && !okno)
					{
						okno = true;
						f.Controls.OfType<DateTimePicker>().Single().Value = miesiac;
						f.BeginInvoke(new Action(((Button)f.AcceptButton).PerformClick));
					}
					else if (f is FrmKPRaportMiesiecznyWarunki && podglad != null && f.Enabled)
					{
						// Mono nie przekazuje kliknięć myszy oknu wyłączonemu w swoim Hwnd.
						Type hwnd = typeof(Control).Assembly.GetType("System.Windows.Forms.Hwnd");
						object h = hwnd.GetMethod("ObjectFromHandle").Invoke(null, new object[] { f.Handle });
						klikalne = (bool)hwnd.GetProperty("Enabled").GetValue(h);
						f.Close();
					}
				if (++tykniecia > 60) zegar.Stop();
			};
			zegar.Start();
			menu.Wywolaj(pozycja, null);
			zegar.Dispose();
			// Nagłówek z miesiącem i nagłówki kolumn nad wierszami; data zmiany bez godziny.
			Assert.Contains(podglad, l => l.Contains("Raport zatrudnienia za miesiąc " + miesiac.ToString("MM.yyyy")));
			Assert.Contains(podglad, l => l.Contains("Data zmiany\tNr ewid.\tNazwisko i imiona"));
			Assert.Contains(podglad, l => l.Contains(" (zakończone): "));
			Assert.Contains(podglad, l => l.Contains("status osób: aktywne"));
			Assert.Contains(podglad, l => l.Contains("MIESIECZNY JAN") && l.Contains(miesiac.AddDays(9).ToShortDateString() + "\t"));
			Assert.True(klikalne, "okno warunków po podglądzie wydruku nie przyjmuje kliknięć (Zamknij)");

			var warunki = new RaportMiesiecznyWarunki { Rok = miesiac.Year, Miesiac = miesiac.Month, RodzajZatrudnienia = TypUmowyEnum.UmowaOPrace, StatusOsob = StatusUmowyEnum.Aktywna };
			var ruch = new CntrlRaportyZatrudnienia(upr).GenerujDaneWydruku(warunki).Where(r => r.NrEwid == 900962).ToList();
			Assert.Single(ruch);
			Assert.Equal("A", ruch[0].RodzajZmiany);
			Assert.Equal(miesiac.AddDays(9), ruch[0].DataZmiany);
			Assert.StartsWith("T962 na okres próbny", ruch[0].OpisZmianyImienny);
		}
	}
}
