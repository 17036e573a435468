// Test okna "Dokumenty pracownika" części 003 (CntrlKPDOKPRAC.PokazSlownik, jak wołane z przycisku Dokumenty okna umów
// o pracę): Szczegóły dokumentu zmienionego po utworzeniu podają w "Utworzył" datę utworzenia, nie ostatniej zmiany.
// Wiersz własny testu (losowy numer osoby). Okna potrzebują ekranu (Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPDOKPRAC;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class DokumentyPracownikaTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		/// <summary>
		/// Random person number in the range 970000–989999, so parallel or repeated runs rarely
		/// reuse one.
		/// </summary>
		readonly int nrEwid = 970000 + new Random().Next(20000);

		/// <summary>
		/// Only the document row is inserted by the test, so only KPDokPrac rows of this person are
		/// removed.
		/// </summary>
		public void Dispose()
		{
			baza.PolBezW("delete from KPDokPrac where NrEwid=@0", nrEwid, DbType.Int32, 4);
		}

		[Fact]
		public void SzczegolyPodajaDateUtworzeniaDokumentu()
		{
			// Created at 2024-01-02 10:00 but last changed (DataCzas) at 2024-03-05 12:00, so the
			// final assertion can tell the creation date from the date of the last change.
			baza.PolBezW("insert into KPDokPrac (TypDok, SymbolDok, NazwaDok, TypUmowy, NrEwid, NrUmowy, Rok, SymbolDziennika, LpDok, DataDokumentu, DataUtworzenia, OpisDok, Oper, DataCzas)"
				+ " values ('U', 'WZ', @1, '1', @0, 'T/1', 2024, 'DZ', 1, '2024-01-01', '2024-01-02 10:00:00', 'umowa', 'TEST', '2024-03-05 12:00:00')",
				nrEwid, DbType.Int32, 4, "Dok" + nrEwid, DbType.AnsiString, 20);
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			new MenuProgramu(baza, upr, typeof(CntrlKPDOKPRAC).Assembly).Inicjuj();

			string dane = null;
			bool klik = false;
			int tykniecia = 0;
			Timer zegar = new Timer { Interval = 200 };
			// Each tick runs on the message loop of the modal windows. Once the details window is
			// shown, its labels are read and it is cancelled. Once the documents window is shown,
			// "Szczegóły" is clicked a single time through BeginInvoke, so that dialog opens after
			// the tick returns. After the details are read, or after 50 ticks (about 10 s), the
			// documents window is cancelled and PokazSlownik returns.
			zegar.Tick += (s, e) =>
			{
				Form szczegoly = Application.OpenForms.OfType<FrmKPDOKPRACSzczegoly>().FirstOrDefault(f => f.Visible);
				Form okno = Application.OpenForms.OfType<FrmKPDOKPRAC>().FirstOrDefault(f => f.Visible);
				if (szczegoly != null)
				{
					dane = string.Join(" ", szczegoly.Controls.OfType<Label>().Select(l => l.Text));
					szczegoly.DialogResult = DialogResult.Cancel;
				}
				else if (okno != null && !klik)
				{
					klik = true;
					// Looks only one level deep, among the children of the form's direct controls.
					Button b = okno.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<Button>().First(x => x.Text == "Szczegóły");
					okno.BeginInvoke((Action)b.PerformClick);
				}
				else if (okno != null && (dane != null || ++tykniecia > 50)) { zegar.Stop(); okno.DialogResult = DialogResult.Cancel; }
			};
			zegar.Start();
			try { new CntrlKPDOKPRAC(upr).PokazSlownik(nrEwid, "1", "T/1", null, null, "XKP", CntrlKPDOKPRAC.TypUmowy.UP, null); }
			finally { zegar.Dispose(); }

			Assert.NotNull(dane);
			// The date is expected in DateTime's default ToString format for the current culture.
			Assert.Contains("Utworzył: TEST " + new DateTime(2024, 1, 2, 10, 0, 0), dane);
		}
	}
}
