/*
 * Manages a dictionary of organizational units. The static factory builds the controller, checks
 * that the dictionary header for SymbolSlKOrg exists, loads the settlement periods, and returns
 * null if either step fails. The full-handling entry point and the two entry points that return a
 * KPSlKOrg through Szukaj share one form held in ObslugaWywolaniaInfraMenu; whichever runs first
 * creates it and fills the dataset. Saving and deleting each run in one transaction on the static
 * database handle, which SetBaza must set first.
 */
using System;
using Infra;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.Standardy;
using Infra.Formy;
using Infra.Bezpieczenstwo;


namespace Infra.KP.Slowniki
{
	[InitDb]
	public class CtrlKPSlKOrg : WywolaniePozycjiInfraMenu<IObslugaWOkresieWywolaniaInfraMenu> {
		public static void SetBaza(Bazy.DostepBd baza1) { baza = baza1; }

		private KPSTORGDataSet dataset = null;
		private OkresyObrachKPCollection okresyObrachKP = null;
		private XNagObEw xkpNagObEw = null;

		public KPSTORGDataSet KPSTORGDataSet { get { return dataset; } set { dataset = value; } }
		public OkresyObrachKPCollection OkresyObrachKP { get { return okresyObrachKP; } set { okresyObrachKP = value; } }
		public virtual string SymbolSlKOrg { get => XKPConst.SymbolSlKOrg; }
        public XNagObEw XKPNagObEw => xkpNagObEw;

        TrybPracySlownikaEnum trybPracySlownika = TrybPracySlownikaEnum.PelnaObsluga;
		public TrybPracySlownikaEnum TrybPracySlownika { get => trybPracySlownika; }

		private static Bazy.DostepBd baza = null;

		private CtrlKPSlKOrg(Uprawnienia par_uprawnienia) : base(par_uprawnienia) { }

		public static CtrlKPSlKOrg DajUchwyt(Uprawnienia par_uprawnienia) {
			CtrlKPSlKOrg tmp = new CtrlKPSlKOrg(par_uprawnienia);
			// When initialization fails, a message has already been shown and the caller gets null
			// instead of the controller.
			if (tmp.InicjowanieObiektow())
				return tmp;
			else
				return null;
		}

		private bool InicjowanieObiektow() {
			bool wynik = false;

			string sySl = SymbolSlKOrg;
			if (XNagObEw.PoszukiwanyXNagObEwSymbol(sySl)) {
				xkpNagObEw = XNagObEw.DajXNagObEw(sySl);
				if (xkpNagObEw == null)
					Infra.Standardy.OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP007(sySl));
				else
					wynik = true;
			} else
				Infra.Standardy.OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP006(sySl));

			if (wynik) {
				// A constructor exception turns the result to false, although the header found
				// above stays assigned.
				try { okresyObrachKP = new OkresyObrachKPCollection(false); }
				catch {
					wynik = false;
					Infra.Standardy.OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP008);
				}
			}

			// The dataset is created even on failure, but DajUchwyt then discards the whole
			// object.
			dataset = new KPSTORGDataSet();
			return wynik;
		}

		[InfraExecutable("NKP", "Słownik komórek organizacyjnych z pełną obsługą")]
		[InfraPerm("KP", "SLKADRY", "ORGANIZ")]
		public void WywolanieSlKOrgPelnaObsluga() { WywolanieSlKOrgPelnaObsluga(null); }
		public void WywolanieSlKOrgPelnaObsluga(System.Windows.Forms.IWin32Window oknoRodzica) {
			trybPracySlownika = TrybPracySlownikaEnum.PelnaObsluga;
			// The form and data are created only on the first call; later calls reuse the form
			// without reloading the dataset.
			if (ObslugaWywolaniaInfraMenu == null) {
				ObslugaWywolaniaInfraMenu = SlKOrg.InitSlKOrg(this);
				WczytanieDanychKPSTORGDataSet();
			}

			if (ObslugaWywolaniaInfraMenu.Visible == true) {
				((System.Windows.Forms.Form)ObslugaWywolaniaInfraMenu).Activate();
			} else {
				ObslugaWywolaniaInfraMenu.WywolanieInfraMenu(0, oknoRodzica);
			}
		}

		public KPSlKOrg WywolanieSlKOrgPomoc(int okres_obrachunkowy, System.Windows.Forms.IWin32Window oknoRodzica, string kod = null) {
			// The mode is overwritten on every call, so the entry point that ran last decides what
			// TrybPracySlownika reports.
			trybPracySlownika = TrybPracySlownikaEnum.TylkoFunkcjePomocnicze;
			SlKOrg tmp = ObslugaWywolaniaInfraMenu as SlKOrg;
			if (ObslugaWywolaniaInfraMenu == null) {
				ObslugaWywolaniaInfraMenu = tmp = SlKOrg.InitSlKOrg(this);
				WczytanieDanychKPSTORGDataSet();
			}
			return tmp.Szukaj(okres_obrachunkowy, oknoRodzica, kod);
		}

		public KPSlKOrg WywolanieSlKOrgPomocZPelnaObsluga(int okres_obrachunkowy, System.Windows.Forms.IWin32Window oknoRodzica, string kod = null) {
			trybPracySlownika = TrybPracySlownikaEnum.TylkoFunkcjePomocniczeZPelnaObsluga;
			SlKOrg tmp = ObslugaWywolaniaInfraMenu as SlKOrg;
			if (ObslugaWywolaniaInfraMenu == null) {
				ObslugaWywolaniaInfraMenu = tmp = SlKOrg.InitSlKOrg(this);
				WczytanieDanychKPSTORGDataSet();
			}
			return tmp.Szukaj(okres_obrachunkowy, oknoRodzica, kod);
		}

		public void WczytanieDanychKPSTORGDataSet() {
			// Nothing loads if the setter has assigned null.
			if (dataset == null)
				return;
			// The rows are cleared first, so after a failed load the dataset stays empty and only
			// the exception message is shown.
			dataset.CzyszczeniePrzedWczytaniemDanych();
			try {
				// The current dataset is passed in, and the returned object, cast to
				// KPSTORGDataSet, replaces the field.
				dataset = (KPSTORGDataSet)KPSlKOrg.DajObszarSlownika(SymbolSlKOrg, dataset);
			} catch (Exception ex) {
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Only the in-memory row changes; nothing reaches the database.
		/// </summary>
		public void ZapamietanieDanychDataSet(KPSlKOrg kpsl) { dataset.KPSlKOrg.AktualizujRekord(kpsl); }
		
		public bool ZapisanieDanychDoBazy(KPSlKOrg kpsl) {
			baza.OtworzPolaczenie();
			baza.OtworzTransakcje();
			try {
				// The timestamp and operator login are stamped before the existence check; the
				// login is left unchanged when UprawnieniaOperatora is null.
				kpsl.dataCzas = DateTime.Now;
				if (UprawnieniaOperatora != null) kpsl.oper = UprawnieniaOperatora.Login;
				// An existing sySlow/kod pair is modified; otherwise a new record is added.
				if (KPSlKOrg.CzyIstnieje(kpsl.sySlow, kpsl.kod))
					kpsl.Modyfikuj();
				else
					kpsl.Dopisz();

			} catch (Exception) {
				// Any exception rolls back by closing the transaction with false, then closes the
				// connection before returning false.
				baza.ZamknijTransakcje(false);
				baza.ZamknijPolaczenie();
				return false;
			}
			baza.ZamknijTransakcje(true);
			baza.ZamknijPolaczenie();
			return true;
		}

		public bool UsuniecieZapisu(KPSlKOrg kpsl, System.Windows.Forms.Form oknowywolujace) {
			baza.OtworzPolaczenie();
			baza.OtworzTransakcje();
			try {
				// The in-memory row is removed only when Usun reports true; a false result still
				// commits and returns true.
				if (kpsl.Usun())
					dataset.KPSlKOrg.UsunZapisSlownika(kpsl.sySlow, kpsl.kod);
			} catch (Exception) {
				baza.ZamknijTransakcje(false);
				baza.ZamknijPolaczenie();
				return false;
			}
			baza.ZamknijTransakcje(true);
			baza.ZamknijPolaczenie();
			return true;
		}
	}
}
