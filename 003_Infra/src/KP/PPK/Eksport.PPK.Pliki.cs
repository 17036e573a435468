// Eksport plików PPK z okna FrmPPKExpImp (brakował w części): zgłoszenia - niezgłoszone zdarzenia
// instytucji aktywnej do plików XML GRUPA_PPK, składki - wpłaty i korekty miesiąca obu rejestrów do
// plików CSV. Przed zapisem dane pokazuje FrmPPKExportWykazExportowanychDanych; zapis tylko po
// akceptacji (pole akceptacja). Wynik (pliki, uwagi) trafia do etykiety okna, brak pliku - też do komunikatu.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.KP.PPK.PlikiWymiany;
using Infra.Typy;

namespace Infra.KP.PPK
{
	public partial class CntrlExportImport
	{
		/// <summary>Eksport niezgłoszonych zdarzeń instytucji aktywnej do folderu.</summary>
		public void Rejestracja(Label lblInfo, string folder, IWin32Window oknoRodzica)
		{
			string idPPK = IdAktywnejPPK();
			CntrlPPK cntrlPPK = new CntrlPPK(upr);
			var wymiana = new PlikiWymiany.GrupaPPK_XML.PlikWymiany(upr, cntrlPPK);
			DataTable dt = new DataTable("Zdarzenia");
			// nagłówki wykazu; nazwisko w trzeciej, szerokiej kolumnie okna wykazu
			foreach (string k in new[] { "Nr ewid.", "Data", "Nazwisko i imię", "Zdarzenie" })
				dt.Columns.Add(k);
			foreach (var w in wymiana.DajZdarzeniaNiezgloszone(idPPK, new DSPPK()).KPKOP_PPK)
				dt.Rows.Add(w.NrEwid, w.DataPrzystapieniaZmiany.ToShortDateString(), w.IsNazwiskoImieNull() ? "" : w.NazwiskoImie, w.Zdarzenie);
			if (Akceptuj(dt, "Zdarzenia PPK do zgłoszenia", oknoRodzica))
				PokazWynik(lblInfo, wymiana.UtworzPlikiZdarzen(folder, idPPK));
		}

		/// <summary>Eksport wpłat i korekt miesiąca (oba rejestry list płac) instytucji aktywnej do folderu.</summary>
		public void SkladkiKorekty(Label lblInfo, string folder, int mies, int rok, IWin32Window oknoRodzica)
		{
			string idPPK = IdAktywnejPPK();
			CntrlPPK cntrlPPK = new CntrlPPK(upr);
			RokMiesiac rm = new RokMiesiac(rok, mies);
			DSPPK ds = new DSPPK();
			cntrlPPK.DajSkladkiIKorektyDoEksportuDoPlikuScaloneDlaW(idPPK, rm, 'W', ds);
			DataTable dt = new DataTable("Wplaty");
			foreach (string k in new[] { "Nr ewid.", "Rodzaj", "Podstawowa pracodawcy", "Podstawowa uczestnika", "Dodatkowa pracodawcy", "Dodatkowa uczestnika" })
				dt.Columns.Add(k);
			foreach (var s in ds.PPKSkladki)
				dt.Rows.Add(s.NrEwid, "Składka", s.SkladkaPodZak, s.SkladkaPodUcz, s.SkladkaDodZak, s.SkladkaDodUcz);
			foreach (var s in ds.PPKKorekty)
				dt.Rows.Add(s.NrEwid, "Korekta", s.SkladkaPodZak, s.SkladkaPodUcz, s.SkladkaDodZak, s.SkladkaDodUcz);
			if (Akceptuj(dt, "Wpłaty PPK za " + rm, oknoRodzica))
				PokazWynik(lblInfo, new PlikiWymiany.PekaoEPPK_CSV.PlikWymiany(upr, cntrlPPK).UtworzPlikiSkladek(folder, idPPK, 'W', rm));
		}

		private static string IdAktywnejPPK()
		{
			XFirmaCechyPPK inst = XFirmaCechyPPK.DajObiektAktywny();
			if (inst == null)
				throw new InvalidOperationException("Brak aktywnej instytucji PPK.");
			return inst.idPPK;
		}

		private bool Akceptuj(DataTable dt, string opis, IWin32Window oknoRodzica)
		{
			akceptacja = false;
			using (var f = new FrmPPKExportWykazExportowanychDanych(upr, this, dt, opis))
				f.ShowDialog(oknoRodzica);
			return akceptacja;
		}

		private static void PokazWynik(Label lblInfo, WynikiKonstrukcjiPlikow w)
		{
			lblInfo.Text = (w.CzyUtworzono ? "Utworzono: " + string.Join(", ", w.NazwaPlikow.Select(System.IO.Path.GetFileName)) : "Brak danych do eksportu.")
				+ (w.BledyIUwagiKonstrukcji.Length > 0 ? " Uwagi: " + string.Join("; ", w.BledyIUwagiKonstrukcji) : "");
			lblInfo.Refresh();
			// Okno eksportu zamyka się po eksporcie: brak pliku (i jego uwagi) pokazuje komunikat.
			if (!w.CzyUtworzono)
				MessageBox.Show(lblInfo.Text, "PPK", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
}
