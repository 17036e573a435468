/*
 * Runs serial printing of documents for employment and civil-law contracts. The public entry
 * points check the KP/DOK/WYD permission and open a modal form. That form calls back into the
 * internal methods to get start parameters, template lists, the documents to print, an optional
 * preview selection and the final print. All queries and printing go to one
 * CntrlPrzetwarzanieSeryjne instance, built in the constructor from the same permissions object.
 * Each data and print method branches on OpcjaDrukuUmowyEnum.TylkoNowe, which chooses between two
 * dataset types, so the DataSet passed for printing must come from a fetch made with the same
 * option.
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
using Infra.Formy;
using Infra.KP.PrzetwarzanieSeryjne.Model;
using Infra.KP.PrzetwarzanieSeryjne.Widok;

namespace Infra.KP.PrzetwarzanieSeryjne.Logika
{
	/// <summary>
	/// Kontroler dla przetwarzania seryjnego dokumentów do umowy o pracę
	/// </summary>
	[InfraExecutable("Infra", "Przetwarzanie seryjne dokumentów do umowy NKP")]
	[DbVersion(1, 55)]
	public class CntrlPrzetwarzanieSeryjneUmowy
	{
		/// <summary>
		/// Helper that does every query and print for this controller; it is created once per
		/// instance and shares the caller's permissions.
		/// </summary>
		CntrlPrzetwarzanieSeryjne cntrl = null;
		/// <summary>
		/// Permissions checked by every public entry point before a form is opened.
		/// </summary>
		Uprawnienia upr = null;
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="upr">uchwyt do uprawnień</param>
		public CntrlPrzetwarzanieSeryjneUmowy(Uprawnienia upr)
		{
			this.upr = upr;
			cntrl = new CntrlPrzetwarzanieSeryjne(upr);
		}

		/// <summary>
		/// Zwraca nowy uchwyt do encji
		/// </summary>
		/// <param name="upr">uchwyt do uprawnień</param>
		/// <returns></returns>
		public static CntrlPrzetwarzanieSeryjneUmowy DajUchwyt(Uprawnienia upr)
		{
			return new CntrlPrzetwarzanieSeryjneUmowy(upr);
		}


		/// <summary>
		/// Otwiera formularz do seryjnego wydruku dokumentów do umowy o pracę
		/// </summary>
		[InfraExecutable("NKP", "Wydruk seryjny dokumentów do umowy o pracę")]
		[InfraPerm("KP", "DOK", "WYD")]
		public void PokazWydrukSeryjnyUmowyOPrace()
		{
			// The same right is checked again inside PokazWydrukSeryjny; a null parent window
			// leaves ownership of the dialog to WinForms.
			if (upr.CzyUprawniony("KP", "DOK", "WYD"))
				PokazWydrukSeryjny(TypUmowyEnum.UmowaOPrace, null);
			else
				OknaDialogowe.BrakUprawnieniaDoFunkcji();
		}

		/// <summary>
		/// Otwiera formularz do seryjnego wydruku dokumentów do umów cywilnoprawnych
		/// </summary>
		[InfraExecutable("NKP", "Wydruk seryjny dokumentów do umów cywilnoprawnych")]
		[InfraPerm("KP", "DOK", "WYD")]
		public void PokazWydrukSeryjnyCywilnoprawne()
		{
			// DajDanePoczatkowe treats any value other than UmowaOPrace as the civil-law branch,
			// so this value only marks "not an employment contract" there.
			if (upr.CzyUprawniony("KP", "DOK", "WYD"))
				PokazWydrukSeryjny(TypUmowyEnum.UmowaCywilnoPrawnaoPraceTymczasowa, null);
			else
				OknaDialogowe.BrakUprawnieniaDoFunkcji();
		}

		/// <summary>
		/// Otwiera formularz do seryjnego wydruku dokumentów do umowy
		/// </summary>
		/// <param name="typUmowy">typ umowy</param>
		/// <param name="oknoRodzica">okno rodzica</param>
		public void PokazWydrukSeryjny(TypUmowyEnum typUmowy, System.Windows.Forms.IWin32Window oknoRodzica)
		{
			if (upr.CzyUprawniony("KP", "DOK", "WYD"))
			{
				// The form gets this controller so it can call the internal methods below, plus
				// the company period that bounds its dates.
				FrmPrzetwarzanieSeryjneUmowy frm = new FrmPrzetwarzanieSeryjneUmowy(this, typUmowy, CntrlXOkresy.okresFirmy);
				frm.ShowDialog(oknoRodzica);
			}
			else
				OknaDialogowe.BrakUprawnieniaDoFunkcji();
		}


		#region oblsuga formularza wydruku

		
		/// <summary>
		/// Ustawia dane poczatkowe do przetwarzania seryjnego
		/// </summary>
		/// <param name="typUmowy">typ umowy</param>
		/// <param name="parametry">parametry</param>
		/// <param name="typyDokumentu">tablica ze zdefiniowanymi typami dokumentu</param>
		/// <param name="typyUmowy">tablica ze zdefiniowanymi typami umowu dla wybranej umowy</param>
		/// <param name="dsWzorce">dsWzorce</param>
		internal void DajDanePoczatkowe(TypUmowyEnum typUmowy, out ParametryWydrukuUmowy parametry, out TypZmianyHistoriaPracyEnum[] typyDokumentu,
			out TypUmowyEnum[] typyUmowy, DSWzorce dsWzorce)
		{			
			// The default print day is today when it lies inside the company period, otherwise the
			// period's start; for example, when the period is a closed past year, its first day is
			// used.
			XOkresy okresFirmy = CntrlXOkresy.okresFirmy;
			DateTime okres = DateTime.Now;
			if (!(okresFirmy.dataOd <= okres && okres <= okresFirmy.dataDo))
				okres = okresFirmy.dataOd;


			// The stored journal symbol becomes the default; it may be empty, and
			// WydrukujDokumentyPostep then saves the user's value.
			string symbolDziennika = cntrl.DajSymbolDziennika();

			// Array order matters: the first element of each array becomes the default in
			// parametry below.
			if (typUmowy == TypUmowyEnum.UmowaOPrace)
			{
				typyUmowy = new TypUmowyEnum[] { TypUmowyEnum.UmowaOPrace};
				typyDokumentu = new TypZmianyHistoriaPracyEnum[] { TypZmianyHistoriaPracyEnum.Dodanie, TypZmianyHistoriaPracyEnum.Wydanie, TypZmianyHistoriaPracyEnum.Zmiana, TypZmianyHistoriaPracyEnum.Wyniagniecie, TypZmianyHistoriaPracyEnum.SkutecznoscUmowy };
			}
			else
			{
				typyUmowy = new TypUmowyEnum[] { TypUmowyEnum.UmowaCywilnoPrawnawZlecenie, TypUmowyEnum.UmowaCywilnoPrawnaoDzielo, TypUmowyEnum.UmowaCywilnoPrawnaagencyjna, TypUmowyEnum.UmowaCywilnoPrawnaoPraceTymczasowa };
				typyDokumentu = new TypZmianyHistoriaPracyEnum[] { TypZmianyHistoriaPracyEnum.Dodanie, TypZmianyHistoriaPracyEnum.Wyniagniecie, TypZmianyHistoriaPracyEnum.SkutecznoscUmowy, TypZmianyHistoriaPracyEnum.Rachunek };
			}

			// OkresOd and OkresDo start equal, so the initial range covers a single day.
			parametry = new ParametryWydrukuUmowy()
			{
				OkresOd = okres,
				OkresDo = okres,
				OpcjaDruku = OpcjaDrukuUmowyEnum.TylkoNowe,
				SymbolDziennika = symbolDziennika,
				TypDokumentu = typyDokumentu[0],
				TypUmowy = typyUmowy[0],
				WybranaDrukarka = null,
				WzorDokumentu = null
			};

			//pobranie danych do tabel
			DajWzorceDokumentow(dsWzorce, parametry.TypUmowy, parametry.TypDokumentu);
			// With no matching templates, WzorDokumentu stays null and the user must pick one.
			if (dsWzorce.Wzorce.Count > 0)
				parametry.WzorDokumentu = dsWzorce.Wzorce[0].symbol;

		}		

		/// <summary>
		/// Zwraca definicje wzorcow dokumentow dla określonego typu umowy i typu dokumentu
		/// </summary>
		/// <param name="dsWzorce">DSWzorce</param>
		/// <param name="typUmowy">typ umowy</param>
		/// <param name="typDokumentu">typ dokumentu</param>
		internal void DajWzorceDokumentow(DSWzorce dsWzorce, TypUmowyEnum typUmowy, TypZmianyHistoriaPracyEnum typDokumentu)
		{
		  // Clearing first keeps templates from an earlier type selection from piling up in the
		  // shared dataset.
		  dsWzorce.Clear();
		  string kategoria = cntrl.DajKategorie(typUmowy);
			XOkresy dataOkresu = CntrlXOkresy.okresFirmy;
			// Templates are looked up for the company period's okresO, not for the OkresOd the
			// user chose.
			cntrl.DajWzorceDokumentow(dataOkresu.okresO, kategoria, typDokumentu, dsWzorce);
		}

		/// <summary>
		/// Wczytuje wybrany wzorzec dokumentu
		/// </summary>
		internal string WczytajWzorzecDokumentu(ParametryWydrukuUmowy parametry, System.Windows.Forms.IWin32Window oknoRodzica)
		{
			WzorceCntrl cntrlWzorce = new WzorceCntrl();
			// Type and category filters are set on Wzorce before Szukaj runs, so the search is
			// limited to the current document and contract type.
			Wzorce.SetTyp(KPEnumRozszerzenia.DajKod(parametry.TypDokumentu));
			Wzorce.SetKategoria(cntrl.DajKategorie(parametry.TypUmowy));
			return cntrlWzorce.Szukaj(oknoRodzica);
		}


		/// <summary>
		/// Zwraca dane do wydruku dokumentow
		/// </summary>
		/// <returns></returns>
		internal DataSet DajDokumentyDoDruku(ParametryWydrukuUmowy parametry)
		{
			// The return type depends on the option: new-document data for TylkoNowe,
			// existing-document data otherwise.
			if (parametry.OpcjaDruku == OpcjaDrukuUmowyEnum.TylkoNowe)
			{
				return cntrl.DajNoweDokumentyUmowyDoDruku(parametry);
			}
			else
			{
				return cntrl.DajDokumentyDoDruku(parametry);
			}
		}

		/// <summary>
		/// Zwraca dane do wydruku dokumentow
		/// </summary>
		/// <returns></returns>
		internal DataSet DajDokumentyDoDrukuPodglad(ParametryWydrukuUmowy parametry, System.Windows.Forms.IWin32Window oknoRodzica)
		{
			DataSet ds = null;
			List<WyborDokumentuDruk> elementyWybor = new List<WyborDokumentuDruk>();
			if (parametry.OpcjaDruku == OpcjaDrukuUmowyEnum.TylkoNowe)
			{
				DSNowyDokumentUmowy dsDokumenty = cntrl.DajNoweDokumentyUmowyDoDruku(parametry);
				// Every found document starts marked for printing; the user can deselect documents
				// in the form.
				foreach (DSNowyDokumentUmowy.KPKHPRow row in dsDokumenty.KPKHP)
				{
					elementyWybor.Add(new WyborDokumentuDruk()
					{
						DataRow = row,
						NrEwid = row.NrEwid,
						DataZmiany = row.DataZmiany,
							Drukowac = true
					});
				}
				ds = dsDokumenty;
			}
			else
			{
				DSDokumentUmowy dsDokumenty = cntrl.DajDokumentyDoDruku(parametry);
				foreach (DSDokumentUmowy.KPKHPRow row in dsDokumenty.KPKHP)
				{
					elementyWybor.Add(new WyborDokumentuDruk()
					{
						DataRow = row,
						NrEwid = row.NrEwid,
						DataZmiany = row.DataZmiany,
						Drukowac = true
					});
				}
				ds = dsDokumenty;
			}

			//dociagniecie Nazwisk, Imion
			int[] nrEwids = elementyWybor.Select((dok) => dok.NrEwid).ToArray();
			DSXKOPNazwiskoImiona dsZapytanie = XKOP.DajNazwiskoImiona(XKPConst.SymbolXNagObEw, nrEwids);
			DSXKOPNazwiskoImiona.XKOPRow rowZap;
			foreach (WyborDokumentuDruk dok in elementyWybor)
			{
				rowZap = dsZapytanie.XKOP.FindBySySlowNrEwid(XKPConst.SymbolXNagObEw, dok.NrEwid);
				dok.Nazwisko = rowZap.Nazwisko;
				dok.Imie = rowZap.Imie1;
				dok.Imie2 = rowZap.Imie2;
			}

			// The form gets the same DataSet instance that this method returns.
			FrmWyborDokumentowDrukUmowy frm =
				new FrmWyborDokumentowDrukUmowy(elementyWybor.ToArray(), ds);
			System.Windows.Forms.DialogResult dres = frm.ShowDialog(oknoRodzica);

			// Only Cancel discards the result; any other dialog result returns the dataset for
			// printing.
			if (dres == System.Windows.Forms.DialogResult.Cancel)
				ds = null;

			return ds;

		}

		/// <summary>
		/// Drukuje wybrane dokumenty
		/// </summary>
		internal void WydrukujDokumentyPostep(ParametryWydrukuUmowy parametry, DataSet dane, IRaportPostepu reporter)
		{
			//zapisanie symbolu dziennika
			string symbolDziennika = cntrl.DajSymbolDziennika();
			// The journal symbol is saved only when none is stored yet, so an existing one is
			// never overwritten.
			if (String.IsNullOrEmpty(symbolDziennika))
				cntrl.ZapiszSymbolDziennika(parametry.SymbolDziennika);


			if (parametry.OpcjaDruku == OpcjaDrukuUmowyEnum.TylkoNowe)
			{
				// The cast needs a dataset fetched with the same OpcjaDruku; a dataset of the
				// other type throws InvalidCastException.
				DSNowyDokumentUmowy ds = (DSNowyDokumentUmowy)dane;
				cntrl.DrukujSeryjnieUmowyNoweDokumenty(parametry, reporter, ds);
			}
			else
			{
				DSDokumentUmowy ds = (DSDokumentUmowy)dane;
				cntrl.DrukujSeryjnieUmowyIstniejaceDokumenty(parametry, reporter, ds);
			}
		}

		#endregion

	}
}
