using System;
using System.Windows.Forms;

using LIB_Bazy = Infra.Bazy;
using Standardy = Infra.Standardy;

using LIB_Bezp = Infra.Bezpieczenstwo;
using LIB_Forms = Infra.Formy;

using LIB_XInfra = Infra.XInfra;
using LIB_XInfraKP = Infra.XInfra.XKP;
using LIB_StrukturyKP = Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Slowniki
{
	[LIB_Forms.InitDb]
	public class CtrlKPSlStPr : Standardy.WywolaniePozycjiInfraMenu<Standardy.IObslugaWOkresieWywolaniaInfraMenu>
	{
		public static void SetBaza(LIB_Bazy.DostepBd baza1)
		{
			baza = baza1;
		}
		public KPSTORGDataSet KPSTORGDataSet { get { return this.dataset; } set { this.dataset = value; } }
		public LIB_StrukturyKP.OkresyObrachKPCollection OkresyObrachKP { get { return this.okresyObrachKP; } set { this.okresyObrachKP = value; } }
		public virtual string SymbolSlStPr { get { return LIB_XInfraKP.XKPConst.SymbolSlStPr; } }
		public LIB_XInfra.XNagObEw XKPNagObEw { get { return this.xkpNagObEw; } }
		public LIB_StrukturyKP.TrybPracySlownikaEnum TrybPracySlownika { get { return this.trybPracySlownika; } }

		private KPSTORGDataSet dataset = null;
		private LIB_StrukturyKP.OkresyObrachKPCollection okresyObrachKP = null;
		private LIB_XInfra.XNagObEw xkpNagObEw = null;
		private LIB_StrukturyKP.TrybPracySlownikaEnum trybPracySlownika = LIB_StrukturyKP.TrybPracySlownikaEnum.PelnaObsluga;

		private CtrlKPSlStPr(LIB_Bezp.Uprawnienia par_uprawnienia)
			: base(par_uprawnienia)
		{
			;
		}

		public static CtrlKPSlStPr DajUchwyt(LIB_Bezp.Uprawnienia par_uprawnienia)
		{
			CtrlKPSlStPr ucSlownik = new CtrlKPSlStPr(par_uprawnienia);
			// Null means a message has already been shown: the dictionary is missing or undefined,
			// or the accounting periods failed to load.
			if (ucSlownik.InicjowanieObiektow())
				return ucSlownik;
			else
				return null;
		}

		private bool InicjowanieObiektow()
		{   // i informujemy (jesli cos poszlo nie tak)
			bool ok = false;
			string symbolSlStPr = this.SymbolSlStPr;

			if (LIB_XInfra.XNagObEw.PoszukiwanyXNagObEwSymbol(symbolSlStPr))
			{
				xkpNagObEw = LIB_XInfra.XNagObEw.DajXNagObEw(symbolSlStPr);
				if (xkpNagObEw == null)
					Standardy.OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP007(symbolSlStPr));
				else
					ok = true;
			}
			else
				Standardy.OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP006(symbolSlStPr));

			if (ok)
			{
				try
				{
					okresyObrachKP = new LIB_StrukturyKP.OkresyObrachKPCollection(false);
				}
				catch
				{
					ok = false;
					Standardy.OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP008);
				}
			}
			// The dataset is created even when a check above failed, but DajUchwyt then drops the
			// object.
			dataset = new KPSTORGDataSet();
			var rodzajStanowiskaSluzb = new LIB_StrukturyKP.RodzajStanowiskaSluzbLista();
			dataset.KPSlStPr._RodzajStPrOpisColumn.Expression = rodzajStanowiskaSluzb.WyrazenieColumnExpression();

			return ok;
		}

		/// <summary>
		/// Wywołanie z opcji Menu Infra (w oknie tryb pełnej obsługi)
		/// </summary>
		[LIB_Forms.InfraExecutable("NKP", "Słownik stanowisk służbowych z pełną obsługą")]
		[LIB_Forms.InfraPerm("KP", "SLKADRY", "ORGANIZ")]
		public void WywolanieSlStPrPelnaObsluga()
		{
			this.WywolanieSlStPrPelnaObsluga(null);
		}
		public void WywolanieSlStPrPelnaObsluga(IWin32Window oknoRodzica)
		{
			// The mode is set on every call, so a reused window works in the mode of the latest
			// call.
			this.trybPracySlownika = LIB_StrukturyKP.TrybPracySlownikaEnum.PelnaObsluga;
			// The window is created and the data loaded only once; later calls reuse both.
			if (this.ObslugaWywolaniaInfraMenu == null)
			{
				this.ObslugaWywolaniaInfraMenu = SlStPr.InitSlStPr(this);
				this.WczytanieDanychKPSTORGDataSet();
			}

			// An open window is brought to the front rather than opened a second time.
			if (ObslugaWywolaniaInfraMenu.Visible)  // jeżeli jest już okno słownika to je aktywujemy a nie tworzymy nowe
			{
				ObslugaWywolaniaInfraMenu.Activate();
			}
			else    // jeżeli nie ma instancji wywołania to tworzymy nową
			{
				ObslugaWywolaniaInfraMenu.WywolanieInfraMenu(0, oknoRodzica);
			}
		}

		/// <summary>
		/// Wywołanie jako pomoc (tryb w oknie jedynie podglądu) z parametrem
		/// </summary>
		/// <param name="okres_obrachunkowy">okres obrachunkowy do PrDz</param>
		/// <returns>zapis słownika wybrany przez użytkownika</returns>
		public KPSlStPr WywolanieSlStPrPomoc(int okres_obrachunkowy, IWin32Window oknoRodzica)
		{
			this.trybPracySlownika = LIB_StrukturyKP.TrybPracySlownikaEnum.PodgladJedynieDoOdczytu;
			// The cast is taken before the null check; on the first call both the field and this
			// local get the new window below.
			SlStPr slownikTryb = this.ObslugaWywolaniaInfraMenu as SlStPr;
			if (this.ObslugaWywolaniaInfraMenu == null)
			{
				this.ObslugaWywolaniaInfraMenu = slownikTryb = SlStPr.InitSlStPr(this);
				this.WczytanieDanychKPSTORGDataSet();
			}	
			// Later calls reuse the existing window and dataset, so the data is not reloaded here.
			return slownikTryb.Szukaj(okres_obrachunkowy, oknoRodzica);
		}

		/// <summary>
		/// Wywołanie jako pomoc (tryb w oknie podglądu z dostępem do zmian) z parametrem
		/// </summary>
		/// <param name="okres_obrachunkowy">okres obrachunkowy do PrDz</param>
		/// <returns>zapis słownika wybrany przez użytkownika</returns>
		public KPSlStPr WywolanieSlStPrPomocZPelnaObsluga(int okres_obrachunkowy, IWin32Window oknoRodzica)
		{
			this.trybPracySlownika = LIB_StrukturyKP.TrybPracySlownikaEnum.PelnaObslugaDlaPkt2;
			SlStPr slownikTryb = this.ObslugaWywolaniaInfraMenu as SlStPr;
			if (this.ObslugaWywolaniaInfraMenu == null)
			{
				this.ObslugaWywolaniaInfraMenu = slownikTryb = SlStPr.InitSlStPr(this);
				this.WczytanieDanychKPSTORGDataSet();
			}
			return slownikTryb.Szukaj(okres_obrachunkowy, oknoRodzica);
		}

		public void WczytanieDanychKPSTORGDataSet()
		{
			// Nothing is loaded until InicjowanieObiektow has created the dataset.
			if (this.dataset == null) return;
			// Clearing first keeps rows from an earlier load from mixing with the fresh ones.
			this.dataset.CzyszczeniePrzedWczytaniemDanych();
			try
			{
				// The call may return a different object, which replaces the dataset. Any
				// exception is shown to the user, and the dataset stays empty after the clear above.
				this.dataset = (KPSTORGDataSet)KPSlStPr.DajObszarSlownika(SymbolSlStPr, dataset);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		public void ZapamietanieDanychDataSet(KPSlStPr kpsl)
		{
			dataset.KPSlStPr.AktualizujRekord(kpsl);
		}

		/// <summary>
		/// Zapisanie pojedynczego zapisu do bazy KP
		/// </summary>
		/// <param name="kpsl">zapis tabeli KPSTORG</param>
		/// <returns>true jeżeli poprawnie zapisano dane</returns>
		public bool ZapisanieDanychDoBazy(KPSlStPr kpsl)
		{
			baza.OtworzPolaczenie();
			baza.OtworzTransakcje();

			try
			{
				kpsl.dataCzas = DateTime.Now;
				// Without operator permissions the oper field keeps whatever value it already had.
				if (this.UprawnieniaOperatora != null) kpsl.oper = this.UprawnieniaOperatora.Login;

				// Existence by dictionary symbol and code decides between update and insert, so
				// the same entry is never added twice through this path.
				if (KPSlStPr.CzyIstnieje(kpsl.sySlow, kpsl.kod))
					kpsl.Modyfikuj();
				else
					kpsl.Dopisz();
			}
			catch (Exception)
			{
				// On failure the transaction is rolled back before the connection closes, and the
				// caller gets only false; the exception is not passed on.
				baza.ZamknijTransakcje(false);
				baza.ZamknijPolaczenie();
				return false;
			}
			baza.ZamknijTransakcje(true);
			baza.ZamknijPolaczenie();
			return true;        // zwracamy że wszystko w porzadku
		}


		public bool UsuniecieZapisu(KPSlStPr kpsl, Form oknowywolujace)
		{
			baza.OtworzPolaczenie();
			baza.OtworzTransakcje();
			try
			{
				// The in-memory row is removed only when the database delete reports success. A
				// false result still commits and returns true.
				if (kpsl.Usun())
					dataset.KPSlStPr.UsunZapisSlownika(kpsl.sySlow, kpsl.kod);
			}
			catch (Exception)
			{
				baza.ZamknijTransakcje(false);
				baza.ZamknijPolaczenie();
				return false;
			}
			baza.ZamknijTransakcje(true);
			baza.ZamknijPolaczenie();
			return true;        // zwracamy że wszystko w porzadku
		}

		/// <summary>
		/// Shared by every instance, so SetBaza must run before any save or delete; until then this
		/// stays null.
		/// </summary>
		private static LIB_Bazy.DostepBd baza = null;
	}
}
