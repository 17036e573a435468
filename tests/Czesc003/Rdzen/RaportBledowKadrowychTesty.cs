// Test zadania "Raport błędów" części 003 (Infra.KP.Alerty.CntrlKPKUPICKontrola): menu programu weryfikuje dane kadrowe,
// na pytanie o przeglądanie (odpowiedź Tak) otwiera okno raportu; osoba z umową o pracę bez historii warunków zatrudnienia
// ma w nim zapisy procedur 1 (niekompletne dane umowy) i 2 (brak kalendarza lub etatu); test patrzy tylko na wiersze
// swojej osoby. Wiersze własne testu: osoba o losowym numerze (rejestr XKP) i jej umowa 'T9K/1', usuwane na końcu.
// Okna potrzebują ekranu (Xvfb).
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Alerty;
using Infra.KP.Alerty.Widok;
using Infra.Start;
using Infra.XInfra.XKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class RaportBledowKadrowychTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly MenuProgramu menu;
		readonly Uprawnienia upr;
		readonly int nr = new Random().Next(900000, 999000);

		public RaportBledowKadrowychTesty()
		{
			XKOPBase.SetBaza(baza);
			new XKOP(nr, "XKP") { nazwisko = "Testowa", imie1 = "Ewa", status = "P", oper = "TEST" }.Dopisz();
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd) values ('1', @0, 'T9K/1', 'P', '', '2025-01-01')", nr, DbType.Int32, 4);
			DataTable t = new DataTable();
			t.Columns.Add("Permission"); t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			upr = new Uprawnienia(t, "Kadrowa", "T9KONTR", "INFRA", null);
			upr.SetBaza(baza);
			menu = new MenuProgramu(baza, upr, typeof(CntrlKPKUPICKontrola).Assembly);
			menu.Inicjuj();
		}

		public void Dispose()
		{
			baza.PolBezW("delete from KPKUPiCKontrola where NrEwid=@0", nr, DbType.Int32, 4);
			baza.PolBezW("delete from KPKUPiC where NrEwid=@0", nr, DbType.Int32, 4);
			baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid=@0", nr, DbType.Int32, 4);
		}

		[Fact]
		public void RaportPokazujeBrakiUmowyOPrace()
		{
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlKPKUPICKontrola) && p.Metoda.Name == "KPKUPIC_Kontrola_View");
			Assert.Equal("Raport błędów", poz.Opis);
			int[] procedury = null;
			string[] naglowki = null;
			int tykniecia = 0;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				Form pytanie = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
				if (pytanie != null)
				{
					// Odpowiedź Tak na pytanie "Chcesz przeglądać teraz?".
					pytanie.DialogResult = DialogResult.Yes;
					return;
				}
				FrmKPKUPiCKontrola okno = Application.OpenForms.OfType<FrmKPKUPiCKontrola>().FirstOrDefault();
				if (okno == null || !okno.Visible)
				{
					// Okno nie pojawiło się: zamknięcie wszystkiego zamiast zawieszenia testu.
					if (++tykniecia > 400) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); }
					return;
				}
				zegar.Stop();
				procedury = okno.Dane.KPKUPiCKontrolaView.Where(r => r.NrEwid == nr).Select(r => r.NrProcedury).OrderBy(n => n).ToArray();
				naglowki = Ekran.Naglowki(okno.Controls.OfType<Infra.Formy.InfraFlexGrid>().Single());
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			Assert.NotNull(procedury);
			Assert.Contains(1, procedury);
			Assert.Contains(2, procedury);
			// Siatka ma podpisy kolumn, nie nazwy pól.
			Assert.Equal(new[] { "Data zapisu", "Nr ewid.", "Nazwisko", "Imię" }, naglowki.Take(4));
			Assert.Contains("Opis błędu", naglowki);
		}
	}
}
