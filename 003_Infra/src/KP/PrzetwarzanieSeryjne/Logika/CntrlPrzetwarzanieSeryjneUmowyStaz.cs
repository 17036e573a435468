/*
 * Runs serial printing of length-of-service documents, always tied to the employment contract
 * category. The public entry points check the KP/DOK/WYD permission and open a modal form, which
 * calls back into the internal methods. Those methods fill defaults, templates and the
 * service-kind dictionary, fetch documents, show a preview selection and print. Queries and
 * printing go to one shared CntrlPrzetwarzanieSeryjne built in the constructor. Each data and
 * print method branches on OpcjaDrukuUmowyEnum.TylkoNowe: new documents come as DSNowyDokumentStaz
 * and existing ones as DSDokumentStazu, and the print step needs the type that matches the option.
 */
using Infra.XInfra.XKP.StrukturyDanychKP;
using ObInfDOK;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Infra.Standardy;
using Infra.Bezpieczenstwo;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Wspolne;
using Infra.XInfra.XKP.Wspolne.Model;
using Infra.XInfra.XKPSlowniki;
using C1.Win.C1Report;
using Infra.Formy;
using Infra.KP.PrzetwarzanieSeryjne.Model;
using Infra.KP.PrzetwarzanieSeryjne.Widok;

namespace Infra.KP.PrzetwarzanieSeryjne.Logika
{
	/// <summary>
	/// Kontroler dla przetwarzania seryjnego dokumentów o stażu pracy
	/// </summary>
	[InfraExecutable("Infra", "Przetwarzanie seryjne dokumentów do umowy NKP")]
	[DbVersion(1, 55)]
	public class CntrlPrzetwarzanieSeryjneUmowyStaz
	{
		/// <summary>
		/// Helper for every staż query and print, created once per instance from the caller's
		/// permissions.
		/// </summary>
		CntrlPrzetwarzanieSeryjne cntrl = null;
		/// <summary>
		/// Permissions checked in each entry point, and also passed to the service-kind dictionary
		/// in WczytajRodzajStazu.
		/// </summary>
		Uprawnienia upr = null;
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="upr">uchwyt do uprawnień</param>
		public CntrlPrzetwarzanieSeryjneUmowyStaz(Uprawnienia upr)
		{
			this.upr = upr;
			cntrl = new CntrlPrzetwarzanieSeryjne(upr);
		}

		/// <summary>
		/// Zwraca nowy uchwyt do encji
		/// </summary>
		/// <param name="upr">uchwyt do uprawnień</param>
		/// <returns></returns>
		public static CntrlPrzetwarzanieSeryjneUmowyStaz DajUchwyt(Uprawnienia upr)
		{
			return new CntrlPrzetwarzanieSeryjneUmowyStaz(upr);
		}


		/// <summary>
		/// Otwiera formularz do seryjnego wydruku dokumentów o stażu pracy
		/// </summary>
		[InfraExecutable("NKP", "Wydruk seryjny dokumentów o stażu pracy")]
		[InfraPerm("KP", "DOK", "WYD")]
		public void PokazWydrukSeryjnyStaz()
		{
			if (upr.CzyUprawniony("KP", "DOK", "WYD"))
				PokazWydrukSeryjnyStaz(TypUmowyEnum.UmowaOPrace, null);
			else
				OknaDialogowe.BrakUprawnieniaDoFunkcji();
		}

		/// <summary>
		/// Otwiera formularz do seryjnego wydruku dokumentów o stażu pracy
		/// </summary>
		/// <param name="typUmowy">typ umowy</param>
		/// <param name="oknoRodzica">okno rodzica</param>
		public void PokazWydrukSeryjnyStaz(TypUmowyEnum typUmowy, System.Windows.Forms.IWin32Window oknoRodzica)
		{
			if (upr.CzyUprawniony("KP", "DOK", "WYD"))
			{
				// The form receives only this controller; the contract category is fixed to
				// UmowaOPrace inside the template methods instead.
				FrmPrzetwarzanieSeryjneUmowyStaz frm = new FrmPrzetwarzanieSeryjneUmowyStaz(this);
				frm.ShowDialog(oknoRodzica);
			}
			else
				OknaDialogowe.BrakUprawnieniaDoFunkcji();
		}


		#region oblsuga formularza wydruku


		/// <summary>
		/// Ustawia dane poczatkowe do przetwarzania seryjnego
		/// </summary>
		/// <param name="parametry">parametry</param>
		/// <param name="typyDokumentu">tablica ze zdefiniowanymi typami dokumentu</param>
		/// <param name="dsWzorce">dsWzorce</param>
		internal void DajDanePoczatkowe(out ParametryWydrukuUmowyStaz parametry, out TypZmianyHistoriaPracyEnum[] typyDokumentu, out TypUmowyOPraceEnum[] podstDodat,
			DSWzorce dsWzorce, KPSLSTAZDataSet dsStaz)
		{
			// The default print day is today when it lies inside the company period, otherwise the
			// period's start date.
			XOkresy okresFirmy = CntrlXOkresy.okresFirmy;
			DateTime okres = DateTime.Now;
			if (!(okresFirmy.dataOd <= okres && okres <= okresFirmy.dataDo))
				okres = okresFirmy.dataOd;

			string symbolDziennika = cntrl.DajSymbolDziennika();

			// The first element of each array becomes the default in parametry below.
			podstDodat = new TypUmowyOPraceEnum[] { TypUmowyOPraceEnum.UmowaOPraceWlasneZezwoleniePrzezDyrWHins, TypUmowyOPraceEnum.ZaswiadczenieOZatruciuWHins };
			typyDokumentu = new TypZmianyHistoriaPracyEnum[] { TypZmianyHistoriaPracyEnum.Staz };

			// RodzajStazu starts null and is filled below only when the dictionary has at least
			// one row.
			parametry = new ParametryWydrukuUmowyStaz()
			{
				OkresOd = okres,
				OkresDo = okres,
				OpcjaDruku = OpcjaDrukuUmowyEnum.TylkoNowe,
				SymbolDziennika = symbolDziennika,
				TypDokumentu = typyDokumentu[0],
				PodstDodat = podstDodat[0],
				WybranaDrukarka = null,
				WzorDokumentu = null,
				RodzajStazu = null
			};

			//pobranie danych do tabel
			DajWzorceDokumentow(dsWzorce, parametry.TypDokumentu);
			// The service-kind dictionary is reloaded on every call; its first header supplies the
			// default kind.
			DajRodzajeStazu(dsStaz);
			if (dsStaz.KPStazNaglowki.Count > 0)
			{
				parametry.RodzajStazu = dsStaz.KPStazNaglowki[0].RodzStazu;
			}

		}

		/// <summary>
		/// Zwraca definicje wzorcow dokumentow dla umowy o pracę i określonego typu dokumentu
		/// </summary>
		/// <param name="dsWzorce">DSWzorce</param>		
		/// <param name="typDokumentu">typ dokumentu</param>
		internal void DajWzorceDokumentow(DSWzorce dsWzorce, TypZmianyHistoriaPracyEnum typDokumentu)
		{
			dsWzorce.Clear();
			// The category is always that of an employment contract, whatever document type is
			// chosen.
			string kategoria = cntrl.DajKategorie(TypUmowyEnum.UmowaOPrace);
			XOkresy dataOkresu = CntrlXOkresy.okresFirmy;
			cntrl.DajWzorceDokumentow(dataOkresu.okresO, kategoria, typDokumentu, dsWzorce);
		}

		/// <summary>
		/// Zwraca definicje rodzajow stazu
		/// </summary>
		/// <param name="ds">KPSLSTAZDataSet</param>
		internal void DajRodzajeStazu(KPSLSTAZDataSet ds)
		{
			ds.Clear();
			// Loads all headers into the table named by the dataset itself, after clearing it so
			// rows from earlier calls are not kept.
			KPStazNaglowki.DajWszystko(ds, ds.KPStazNaglowki.TableName);
		}

		/// <summary>
		/// Wczytuje wybrany wzorzec dokumentu
		/// </summary>
		internal string WczytajWzorzecDokumentu(ParametryWydrukuUmowyStaz parametry, System.Windows.Forms.IWin32Window oknoRodzica)
		{
			WzorceCntrl cntrlWzorce = new WzorceCntrl();
			Wzorce.SetTyp(KPEnumRozszerzenia.DajKod(parametry.TypDokumentu));
			// Filters are set on Wzorce before the search opens, limited to the staż document type
			// and the employment contract category.
			Wzorce.SetKategoria(cntrl.DajKategorie(TypUmowyEnum.UmowaOPrace));
			return cntrlWzorce.Szukaj(oknoRodzica);
		}

		/// <summary>
		/// Wczytuje wybrany rodzaj stażu
		/// </summary>
		internal short? WczytajRodzajStazu(ParametryWydrukuUmowyStaz parametry, System.Windows.Forms.IWin32Window oknoRodzica)
		{
			// This local cntrl hides the field; it is the dictionary controller, not the printing
			// helper.
			CtrlKPSlStaz cntrl = CtrlKPSlStaz.DajUchwyt(upr);
			// The dictionary is opened for the company period's okresO, with the current
			// RodzajStazu passed in.
			KPStazNaglowki row = cntrl.WywolanieSlownikPomoc(CntrlXOkresy.okresFirmy.okresO, oknoRodzica, parametry.RodzajStazu);
			// The result is null when the dictionary returns no row; otherwise it is the row's
			// rodzStazu converted to short.
			return row != null ? (short)row.rodzStazu : (short?)null;
		}


		/// <summary>
		/// Zwraca dane do wydruku dokumentow
		/// </summary>
		/// <returns></returns>
		internal DataSet DajDokumentyDoDruku(ParametryWydrukuUmowyStaz parametry)
		{
			if (parametry.OpcjaDruku == OpcjaDrukuUmowyEnum.TylkoNowe)
			{
				// The returned dataset type follows the option and must be matched later by
				// WydrukujDokumentyPostep.
				return cntrl.DajNoweDokumentyDoDrukuStaz(parametry);
			}
			else
			{
				return cntrl.DajDokumentyDoDrukuStaz(parametry);
			}
		}

		/// <summary>
		/// Zwraca dane do wydruku dokumentow
		/// </summary>
		/// <returns></returns>
		internal DataSet DajDokumentyDoDrukuPodglad(ParametryWydrukuUmowyStaz parametry, System.Windows.Forms.IWin32Window oknoRodzica)
		{
			DataSet ds = null;
			List<WyborDokumentuDrukStaz> elementyWybor = new List<WyborDokumentuDrukStaz>();
			if (parametry.OpcjaDruku == OpcjaDrukuUmowyEnum.TylkoNowe)
			{
				// New documents come from KPUPStaz rows and carry Wymiar and Staz. Existing ones
				// below come from KPDokPrac and carry the document symbol and name instead.
				DSNowyDokumentStaz dsDokumenty = cntrl.DajNoweDokumentyDoDrukuStaz(parametry);
				foreach (DSNowyDokumentStaz.KPUPStazRow row in dsDokumenty.KPUPStaz)
				{
					elementyWybor.Add(new WyborDokumentuDrukStaz()
					{
						DataRow = row,
						NrEwid = row.NrEwid,
						DataZmiany = row.DataZmianyStaz,
						WymiarStazu = row.Wymiar,
						Staz = row.Staz,
						NrUmowy = row.NrUmowy,
						Drukowac = true
					});
				}
				ds = dsDokumenty;
			}
			else
			{
				DSDokumentStazu dsDokumenty = cntrl.DajDokumentyDoDrukuStaz(parametry);
				foreach (DSDokumentStazu.KPDokPracRow row in dsDokumenty.KPDokPrac)
				{
					elementyWybor.Add(new WyborDokumentuDrukStaz()
					{
						DataRow = row,
						NrEwid = row.NrEwid,
						DataZmiany = row.DataDokumentu,
						NrUmowy = row.NrUmowy,
						SymbolDokumentu = row.SymbolDok,
						NrDokumentu = row.NazwaDok,
						Drukowac = true
					});
				}
				ds = dsDokumenty;
			}

			//dociagniecie Nazwisk, Imion
			int[] nrEwids = elementyWybor.Select((dok) => dok.NrEwid).ToArray();
			DSXKOPNazwiskoImiona dsZapytanie = XKOP.DajNazwiskoImiona(XKPConst.SymbolXNagObEw, nrEwids);
			DSXKOPNazwiskoImiona.XKOPRow rowZap;
			foreach (WyborDokumentuDrukStaz dok in elementyWybor)
			{
				rowZap = dsZapytanie.XKOP.FindBySySlowNrEwid(XKPConst.SymbolXNagObEw, dok.NrEwid);
				dok.Nazwisko = rowZap.Nazwisko;
				dok.Imie = rowZap.Imie1;
				dok.Imie2 = rowZap.Imie2;
			}

			FrmWyborDokumentowDrukStaz frm =
				new FrmWyborDokumentowDrukStaz(elementyWybor.ToArray(), ds);
			// The form is told whether it shows existing documents; this is true for any option
			// other than TylkoNowe.
			frm.PokazJakoIstniejaceDokumenty = parametry.OpcjaDruku != OpcjaDrukuUmowyEnum.TylkoNowe;
			System.Windows.Forms.DialogResult dres = frm.ShowDialog(oknoRodzica);

			// Only Cancel yields null; any other dialog result returns the same dataset the form
			// was given.
			if (dres == System.Windows.Forms.DialogResult.Cancel)
				ds = null;

			return ds;

		}

		/// <summary>
		/// Drukuje wybrane dokumenty
		/// </summary>
		internal void WydrukujDokumentyPostep(ParametryWydrukuUmowyStaz parametry, DataSet dane, IRaportPostepu reporter)
		{
			//zapisanie symbolu dziennika
			string symbolDziennika = cntrl.DajSymbolDziennika();
			// The journal symbol is stored only when none exists yet, so the user's entry never
			// replaces a saved one.
			if (String.IsNullOrEmpty(symbolDziennika))
				cntrl.ZapiszSymbolDziennika(parametry.SymbolDziennika);

			if (parametry.OpcjaDruku == OpcjaDrukuUmowyEnum.TylkoNowe)
			{
				// The cast needs data fetched with the same OpcjaDruku; a dataset of the other
				// type throws InvalidCastException.
				DSNowyDokumentStaz ds = (DSNowyDokumentStaz)dane;
				cntrl.DrukujSeryjnieStazNoweDokumenty(parametry, reporter, ds);
			}
			else
			{
				DSDokumentStazu ds = (DSDokumentStazu)dane;
				cntrl.DrukujSeryjnieStazIstniejaceDokumenty(parametry, reporter, ds);
			}
		}

		#endregion

	}
}
