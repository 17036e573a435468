using System;
using Infra.Standardy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.XInfra.Slowniki.XNagObEw;
using System.Data;
using System.Windows.Forms;

namespace Infra.XInfra
{
	/// <summary>
	/// Obsługa słownika nagłówków obiektów ewidencyjnych.
	/// </summary>
	[InfraExecutable("Infra", "Obsługa słownika nagłówków obiektów ewidencyjnych")]
	[DbVersion(1,11)]
	public class CntrlXNagObEw
	{
		private FrmXNagObEw frmMain = null; //formularz przegladania slownika
		private Uprawnienia upr = null; //uprawnienia uzytkownika
		private char konstrukcjaWykazu = '\0';

		/// <summary>
		/// Set to true only by PokazSlownikWydrukKonstrukcjaWykazu and not reset in this class.
		/// </summary>
		public bool tylkoWydruk = false;

		public const char KategoriaKontrahentow = 'K';
		public const char KategoriaListOsobowych = 'O';
		public const char KategoriaSegmentowStruktury = 'S';
		
		/// <summary>
		/// The value '\0' means no category; the value stays on the instance across calls.
		/// </summary>
		private char kategoria = '\0';
		/// <summary>
		/// Once set by WybierzSySlow with a list, it takes precedence over kategoria in
		/// DajDaneWyborSySlow for the life of this instance.
		/// </summary>
		private char[] kategorie = null;

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="upr">Uprawnienia użytkownika</param>
		public CntrlXNagObEw(Uprawnienia upr)
		{
			this.upr=upr;
		}

		/// <summary>
		/// Metoda statyczna pobierająca obiekt
		/// </summary>
		/// <param name="upr">Uprawnienia użytkownika</param>
		/// <returns>Obiekt CntrlXNagObEw</returns>
		public static CntrlXNagObEw DajUchwyt(Uprawnienia upr)
		{
			// A new controller on every call, so category and form state are not shared between
			// callers.
			return new CntrlXNagObEw(upr);
		}

		/// <summary>
		/// Odpalenie kreatora segmentów struktury organizacyjnej
		/// </summary>
		[InfraExecutable("Infra", "Kreator segmentów struktury organizacyjnej")]
		[InfraPerm("XX","XSLOWSO","KREATOR")]
		public void XSOSEGMKreator()
		{
			// Checks the same permission the InfraPerm attribute declares; without it only the
			// no-permission dialog appears.
			if (!upr.CzyUprawniony("XX","XSLOWSO","KREATOR"))
				OknaDialogowe.BrakUprawnieniaDoFunkcji();
			else
				PokazSlownik(CntrlXNagObEw.KategoriaSegmentowStruktury, "Kreator segmentów struktury organizacyjnej", null);

		}

		/// <summary>
		/// Odpalenie kreatora list osobowych
		/// </summary>
		[InfraExecutable("Infra", "Kreator list osobowych")]
		[InfraPerm("XX","XKOP","KREATOR")]
		public void XKOPKreator()
		{
			if (!upr.CzyUprawniony("XX","XKOP","KREATOR"))
				OknaDialogowe.BrakUprawnieniaDoFunkcji();
			else
				PokazSlownik(CntrlXNagObEw.KategoriaListOsobowych, "Kreator list osobowych", null);

		}

		/// <summary>
		/// Pokazanie modalnego okna ze slownikiem
		/// </summary>
		[InfraExecutable("Infra", "Pokaż słownik nagłówków obiektów ewidencyjnych")]
		public void PokazSlownik()
		{
			// The form must exist before DajDane, which reads its data source.
			this.frmMain = new FrmXNagObEw(upr,this);
			this.DajDane();
			this.frmMain.ShowDialog();
		}

		/// <summary>
		/// Pokazuje modalne okno do wydruku konstrukcji wykazu
		/// </summary>
		public void PokazSlownikWydrukKonstrukcjaWykazu()
		{
			PokazSlownikWydrukKonstrukcjaWykazu(null);
		}

		/// <summary>
		/// Pokazuje modalne okno do wydruku konstrukcji wykazu
		/// </summary>
		/// <param name="oknoRodzica">Okno rodzica wyświetlanego okna</param>
		public void PokazSlownikWydrukKonstrukcjaWykazu(IWin32Window oknoRodzica)
		{
			// The selection form reads these values back through DajDaneWyborSySlow, so they are
			// set before it is created.
			this.kategoria = CntrlXNagObEw.KategoriaSegmentowStruktury;
			this.konstrukcjaWykazu = 'D';
			this.tylkoWydruk = true;
			FrmXNagObEwWyborSySlow frm = new FrmXNagObEwWyborSySlow(this,this.upr, false);
			frm.ShowDialog(oknoRodzica);
		}

		/// <summary>
		/// Pokazanie modalnego lub niemodalnego okna ze slownikiem
		/// </summary>
		/// <param name="modal">Czy modalnie?</param>
		/// <param name="oknoRodzica">Okno rodzica wyświetlanego okna</param>
		public void PokazSlownik(bool modal, IWin32Window oknoRodzica)
		{
			this.frmMain = new FrmXNagObEw(upr,this);
			this.DajDane();
			if (modal)
			{
				this.frmMain.ShowDialog(oknoRodzica);
			}
			else
			{
				this.frmMain.Show(oknoRodzica);
			}
		}

		/// <summary>
		/// Pokazuje modalne okno z listą słowników nagłówków obiektów ewidencyjnych
		/// </summary>
		/// <param name="kategoria">Kategoria słownika nagłówków obiektów ewiencyjnych</param>
		/// <param name="oknoRodzica">Okno rodzica wyświetlanego okna</param>
		public void PokazSlownik(char kategoria, IWin32Window oknoRodzica)
		{
			this.frmMain = new FrmXNagObEw(upr,this);
			// Category is set before DajDane so the load is filtered by it.
			this.kategoria = kategoria;
			this.DajDane();
			this.frmMain.ShowDialog(oknoRodzica);
		}

		/// <summary>
		/// Pokazuje modalne okno z listą słowników nagłówków obiektów ewidencyjnych
		/// </summary>
		/// <param name="kategoria">Kategoria słownika nagłówków obiektów ewiencyjnych</param>
		/// <param name="konstrukcjaWykazu">Konstrukcja wykazu</param>
		/// <param name="oknoRodzica">Okno rodzica wyświetlanego okna</param>
		public void PokazSlownik(char kategoria, char konstrukcjaWykazu, IWin32Window oknoRodzica)
		{
			this.frmMain = new FrmXNagObEw(upr,this);
			this.kategoria = kategoria;
			this.konstrukcjaWykazu = konstrukcjaWykazu;
			this.DajDane();
			this.frmMain.ShowDialog(oknoRodzica);
		}

		/// <summary>
		/// Pokazuje modalne okno z listą słowników nagłówków obiektów ewidencyjnych
		/// </summary>
		/// <param name="kategoria">Kategoria słownika nagłówków obiektów ewiencyjnych</param>
		/// <param name="oknoRodzica">Okno rodzica wyświetlanego okna</param>
		/// <param name="tytulOkna">Txt wyświetlany jako tytuł okna</param>
		public void PokazSlownik(char kategoria, string tytulOkna, IWin32Window oknoRodzica)
		{
			this.frmMain = new FrmXNagObEw(upr,this);
			this.kategoria = kategoria;
			this.frmMain.UstawTytulOkna(tytulOkna);
			this.DajDane();
			this.frmMain.ShowDialog(oknoRodzica);
		}

		/// <summary>
		/// Wybór symboli słowników nagłówków obiektów ewiencyjnych
		/// </summary>
		/// <param name="multiselect">Pozwalaj na wybór kilku wierszy</param>
		/// <param name="kategoria">Kategoria słownika nagłówków obiektów ewiencyjnych</param>
		/// <param name="oknoRodzica">Okno rodzica wyświetlanego okna</param>
		/// <returns>Tablica wybranych symboli słowników nagłówków obiektów ewiencyjnych</returns>
		public string[] WybierzSySlow(bool multiselect, char kategoria, IWin32Window oknoRodzica)
		{
			// Sets only kategoria; a list set earlier by the char[] overload still wins in
			// DajDaneWyborSySlow.
			this.kategoria = kategoria;
			FrmXNagObEwWyborSySlow frm = new FrmXNagObEwWyborSySlow(this,this.upr, multiselect);
			return frm.ShowDialog(oknoRodzica);
		}

		/// <summary>
		/// Wybór symboli słowników nagłówków obiektów ewiencyjnych
		/// </summary>
		/// <param name="multiselect">Pozwalaj na wybór kilku wierszy</param>
		/// <param name="kategorie">Kategorie słowników nagłówków obiektów ewiencyjnych</param>
		/// <param name="oknoRodzica">Okno rodzica wyświetlanego okna</param>
		/// <returns>Tablica wybranych symboli słowników nagłówków obiektów ewiencyjnych</returns>
		public string[] WybierzSySlow(bool multiselect, char[] kategorie, IWin32Window oknoRodzica)
		{
			this.kategorie = kategorie;
			FrmXNagObEwWyborSySlow frm = new FrmXNagObEwWyborSySlow(this,this.upr, multiselect);
			return frm.ShowDialog(oknoRodzica);
		}

		/// <summary>
		/// Pobranie danych w postaci datasetu z bazy danych do okna wyboru symboli słowników
		/// </summary>
		internal void DajDaneWyborSySlow(DSWyborSySlow ds)
		{
			// Cleared first so repeated loads do not pile up rows.
			ds.XNagObEw.Clear();
			if (this.kategorie == null)
			{
				XNagObEw.DajWszystkoSingleTableKategoria(ds, kategoria, this.konstrukcjaWykazu);
			}
			else
			{
				XNagObEw.DajWszystkoSingleTableKategoria(ds, kategorie);
			}
		}

		/// <summary>
		/// Pobranie danych w postaci datasetu z bazy danych
		/// Następnie wypełnienie wiersz wszystkich widoków datasetu przekazywanego do formularza do obsługi słownika
		/// </summary>
		internal void DajDane()
		{
			// Requires frmMain to be created beforehand.
			DSXNagObEw daneDoSlownika = frmMain.DajDataSource();

			// All four tables are emptied before the reload so the detail rows line up with the
			// header rows again.
			daneDoSlownika.XNagObEw.Rows.Clear();
			daneDoSlownika.XNagObEwDetails.Rows.Clear();
			daneDoSlownika.XNagObEwExpand.Rows.Clear();
			daneDoSlownika.XNagObEwMain.Rows.Clear();

			XNagObEw.GetAll(daneDoSlownika, this.kategoria);

			// Any exception during the pre-fill is swallowed, leaving the rows added so far.
			try
			{

				// Pre-fills 18 detail rows per entry, each carrying the entry's symbol with empty
				// Kolumna and Wartosc; n advances every 18 rows, so rows 18 to 35 belong to the
				// second entry. The code below only overwrites these rows by index.
				int n = -1;
				for (int j = 0; j < daneDoSlownika.XNagObEwExpand.Rows.Count * 18; j++)
				{
					if (j % 18 == 0)
						n++;
					daneDoSlownika.XNagObEwDetails.Rows.Add(new object[]{daneDoSlownika.XNagObEw.Rows[n]["SySlow"].ToString(), "", ""});
				}
			}
			catch (Exception ex) { ex.ToString(); }

			#region Wypełnienie wiersz widoków

			string wartosc = "";
			string kolumna = "";
			int numerWiersza = 0;
			// Block offset of the current entry; entry k owns detail rows 18k to 18k+17.
			int wspolczynniKrotnosci = 0;
			bool dodajWiersz = false;

			// Slot layout within each block: 0 "Cechy" heading, 1 to 8 symbol and numbering
			// fields, 9 and 10 last symbol and position count for category K only, 11 empty label,
			// 12 "Założenie" heading with 13 and 14 operator and date, 15 "Aktualizacja" heading
			// with 16 and 17 operator and date. Example: ZakresOd of the third entry lands in row
			// 5 + 18·2 = 41.
			foreach (DSXNagObEw.XNagObEwRow xNagObEw in daneDoSlownika.XNagObEw.Rows)
			{
					
			foreach (DataColumn dc in daneDoSlownika.XNagObEw.Columns)
			{
				dodajWiersz = false;
				// Only the listed columns produce a detail row; all other columns are skipped.
				switch(dc.ColumnName)
				{
					case "TypSymb":
						numerWiersza = 1 + 18 * wspolczynniKrotnosci;
						// Any value other than "A", including an empty one, is shown as Numeryk.
						wartosc = (xNagObEw[dc].ToString() == "A" ? "Alfanumeryk" :  "Numeryk");
						kolumna = "Typ symbolu";
						dodajWiersz = true;
						break;
					case "DlSymbInst":
						numerWiersza = 2 + 18 * wspolczynniKrotnosci;
						wartosc = xNagObEw[dc].ToString();
						kolumna = "Rozmiar maksymalny";
						dodajWiersz = true;
						break;
					case "DlSymbUzyt":
						numerWiersza = 3 + 18 * wspolczynniKrotnosci;
						wartosc = xNagObEw[dc].ToString();
						kolumna = "Rozmiar użytkownika";
						dodajWiersz = true;
						break;
					case "Obraz":
						numerWiersza = 4 + 18 * wspolczynniKrotnosci;
						wartosc = xNagObEw[dc].ToString();
						kolumna = "Format symbolu";
						dodajWiersz = true;
						break;
					case "ZakresOd":
						numerWiersza = 5 + 18 * wspolczynniKrotnosci;
						// DBNull converts to an empty string, so a missing bound also shows as
						// "Nie zdefiniowany".
						wartosc = (xNagObEw[dc].ToString() == "" ? "Nie zdefiniowany" : xNagObEw[dc].ToString());
						kolumna = "Zakres od";
						dodajWiersz = true;
						break;
					case "ZakresDo":
						numerWiersza = 6 + 18 * wspolczynniKrotnosci;
						wartosc = (xNagObEw[dc].ToString() == "" ? "Nie zdefiniowany" : xNagObEw[dc].ToString());
						kolumna = "Zakres do";
						dodajWiersz = true;
						break;
					case "NrAuto":
						numerWiersza = 7 + 18 * wspolczynniKrotnosci;
						// Only the first letter counts, in either case: a value starting with T
						// means automatic numbering.
						wartosc = (Convert.ToString(xNagObEw[dc]).ToUpper()[0]=='T' ? "Automatyczna" : "Przez użytkownika");
						kolumna = "Numeracja";
						dodajWiersz = true;
						break;
					case "Tabela":
						numerWiersza = 8 + 18 * wspolczynniKrotnosci;
						wartosc = xNagObEw[dc].ToString();
						kolumna = "Tabela";
						dodajWiersz = true;
						break;
					case "Oper":
						numerWiersza = 13 + 18 * wspolczynniKrotnosci;
						// The stored login is replaced by the user description from Uprawnienia.
						wartosc = this.upr.DajOpisUzytkownika(xNagObEw[dc].ToString());
						kolumna = "Operator";
						dodajWiersz = true;
						break;
					case "DataCzas":
						numerWiersza = 14 + 18 * wspolczynniKrotnosci;
						wartosc = xNagObEw[dc].ToString();
						kolumna = "Data";
						dodajWiersz = true;
						break;
					case "OperA":
						numerWiersza = 16 + 18 * wspolczynniKrotnosci;
						wartosc = this.upr.DajOpisUzytkownika(xNagObEw[dc].ToString());
						kolumna = "Operator";
						dodajWiersz = true;
						break;
					case "DataCzasA":
						numerWiersza = 17 + 18 * wspolczynniKrotnosci;
						wartosc = xNagObEw[dc].ToString();
						kolumna = "Data";
						dodajWiersz = true;
						break;
				}
				if (dodajWiersz)
				{
					daneDoSlownika.XNagObEwDetails.Rows[numerWiersza]["SySlow"] = xNagObEw.SySlow;
					daneDoSlownika.XNagObEwDetails.Rows[numerWiersza]["Kolumna"] = kolumna;
					daneDoSlownika.XNagObEwDetails.Rows[numerWiersza]["Wartosc"] = wartosc;
				}
			}

			daneDoSlownika.XNagObEwDetails.Rows[0 + 18 * wspolczynniKrotnosci]["SySlow"] = xNagObEw.SySlow;
			daneDoSlownika.XNagObEwDetails.Rows[0 + 18 * wspolczynniKrotnosci]["Kolumna"] = "Cechy";

            // Only the first character of Kategoria decides; for other categories slots 9 and 10
            // keep the empty pre-fill text.
            switch (xNagObEw.Kategoria.Substring(0, 1))
            {
                case "K":
                    daneDoSlownika.XNagObEwDetails.Rows[9 + 18 * wspolczynniKrotnosci]["SySlow"] = xNagObEw.SySlow;
                    daneDoSlownika.XNagObEwDetails.Rows[9 + 18 * wspolczynniKrotnosci]["Kolumna"] = "Ostatni symbol";
                    daneDoSlownika.XNagObEwDetails.Rows[9 + 18 * wspolczynniKrotnosci]["Wartosc"] = Infra.XInfra.XSlKth.DajOstatniSymbolDlaSySlow(xNagObEw.SySlow);

                    daneDoSlownika.XNagObEwDetails.Rows[10 + 18 * wspolczynniKrotnosci]["SySlow"] = xNagObEw.SySlow;
                    daneDoSlownika.XNagObEwDetails.Rows[10 + 18 * wspolczynniKrotnosci]["Wartosc"] = Infra.XInfra.XSlKth.DajIloscPozycjiDlaSySlow(xNagObEw.SySlow);
                    daneDoSlownika.XNagObEwDetails.Rows[10 + 18 * wspolczynniKrotnosci]["Kolumna"] = "Ilość pozycji";
                    break;
            }

			// Slots 11, 12 and 15 get labels only; their Wartosc stays empty from the pre-fill.
			daneDoSlownika.XNagObEwDetails.Rows[11 + 18 * wspolczynniKrotnosci]["SySlow"] = xNagObEw.SySlow;
			daneDoSlownika.XNagObEwDetails.Rows[11 + 18 * wspolczynniKrotnosci]["Kolumna"] = "";

			daneDoSlownika.XNagObEwDetails.Rows[12 + 18 * wspolczynniKrotnosci]["SySlow"] = xNagObEw.SySlow;
			daneDoSlownika.XNagObEwDetails.Rows[12 + 18 * wspolczynniKrotnosci]["Kolumna"] = "Założenie";

			daneDoSlownika.XNagObEwDetails.Rows[15 + 18 * wspolczynniKrotnosci]["SySlow"] = xNagObEw.SySlow;
			daneDoSlownika.XNagObEwDetails.Rows[15 + 18 * wspolczynniKrotnosci]["Kolumna"] = "Aktualizacja";	
				
			// Runs once per entry, after all its slots are written, to move to the next block.
			wspolczynniKrotnosci++;

			}

			#endregion
		}

		internal bool CzyEdycjaDozwolona(string tabela, string sySlow)
		{
			// Only XSlKth headers can be edited, and only while no positions exist for the symbol;
			// every other table gives false.
			switch (tabela)
			{
				case "XSlKth":
					return XSlKth.DajIloscPozycjiDlaSySlow(sySlow) == 0;
			}

			return false;
		}

		/// <summary>
		/// Pokazuje formularz do dodania wiersza w tabeli słownikowej
		/// </summary>
		/// <param name="oknoRodzica">Okno rodzica wyświetlanego okna</param>
		/// <returns>Obiekt XNagObEw z danymi nowo utworzonego słownika nagłówków obiektów ewidencyjnych</returns>
		public XNagObEw Dodaj(IWin32Window oknoRodzica)
		{
			return Dodaj("", oknoRodzica);
		}

		/// <summary>
		/// Pokazuje formularz do dodania wiersza w tabeli słownikowej
		/// </summary>
		/// <param name="modul">Sygnatura modułu</param>
		/// <param name="oknoRodzica">Okno rodzica wyświetlanego okna</param>
		/// <returns>Obiekt XNagObEw z danymi nowo utworzonego słownika nagłówków obiektów ewidencyjnych</returns>
		public XNagObEw Dodaj(string modul, IWin32Window oknoRodzica)
		{
			FrmXNagObEwDM frm = new FrmXNagObEwDM(this);
			// No category set on this controller, so the form is opened without one.
			if (this.kategoria == '\0')
			{
				return frm.UstawDodawanie(modul, upr.Login, oknoRodzica);
			}
			else
			{
				return frm.UstawDodawanie(modul, upr.Login, kategoria, oknoRodzica);
			}
		}

		/// <summary>
		/// Metoda przyjmująca parametr obiektu XNagObEw
		/// Pokazuje formularz do modyfikacji wiersza w tabeli słownikowej; ustawia w widokach formularza parametry przekazanego obiektu
		/// </summary>
		/// <param name="xNag">Obiekt XNagObEw z danymi słownika nagłówków obiektów ewidencyjnych</param>
		/// <param name="oknoRodzica">Okno rodzica wyświetlanego okna</param>
		/// <returns>Obiekt XNagObEw z danymi zmodyfikowanego słownika nagłówków obiektów ewidencyjnych</returns>
		public XNagObEw Modyfikuj(XNagObEw xNag, IWin32Window oknoRodzica)
		{
			FrmXNagObEwDM frm = new FrmXNagObEwDM(this);
			return frm.UstawModyfikacje(xNag, upr.Login, oknoRodzica);
		}

		/// <summary>
		/// Pobranie danych ze słownika nagłówków obiektów ewidencyjnych 
		/// </summary>
		/// <param name="sySlow">Symbol słownika nagłówków obiektów ewidencyjnych</param>
		/// <returns>Obiekt XNagObEw</returns>
		public XNagObEw DajXNagObEw(string sySlow)
		{
			return XNagObEw.DajXNagObEw(sySlow);
		}

		/// <summary>
		/// Modalne okno wyboru słownika nagłówków obiektów ewidencyjnych
		/// </summary>
		/// <param name="oknoRodzica">Okno rodzica wyświetlanego okna</param>
		/// <returns>Obiekt XNagObEw</returns>
		public XNagObEw Szukaj(IWin32Window oknoRodzica)
		{
			return Szukaj("", oknoRodzica);
		}

		/// <summary>
		/// Modalne okno wyboru słownika nagłówków obiektów ewidencyjnych
		/// </summary>
		/// <param name="kategoria">Kategoria słownika nagłówków obiektów ewiencyjnych</param>
		/// <param name="oknoRodzica">Okno rodzica wyświetlanego okna</param>
		/// <returns>Obiekt XNagObEw</returns>
		public XNagObEw Szukaj(char kategoria, IWin32Window oknoRodzica)
		{
			// The category stays set on the controller for later calls.
			this.kategoria = kategoria;
			return Szukaj("", oknoRodzica);
		}

		/// <summary>
		/// Modalne okno wyboru słownika nagłówków obiektów ewidencyjnych
		/// </summary>
		/// <param name="kategoria">Kategoria słownika nagłówków obiektów ewiencyjnych</param>
		/// <param name="sySlow">Sygnatura słownika nagłówków obiektów ewidencyjnych</param>
		/// <param name="oknoRodzica">Okno rodzica wyświetlanego okna</param>
		/// <returns>Obiekt XNagObEw</returns>
		public XNagObEw Szukaj(char kategoria, string sySlow, IWin32Window oknoRodzica)
		{
			this.kategoria = kategoria;
			return Szukaj(sySlow, oknoRodzica);
		}

		/// <summary>
		/// Modalne okno wyboru słownika nagłówków obiektów ewidencyjnych
		/// </summary>
		/// <param name="sySlow">Sygnatura słownika nagłówków obiektów ewidencyjnych</param>
		/// <param name="oknoRodzica">Okno rodzica wyświetlanego okna</param>
		/// <returns>Obiekt XNagObEw</returns>
		public XNagObEw Szukaj(string sySlow, IWin32Window oknoRodzica)
		{
			// A new form and a full reload on every search, filtered by the category last set on
			// this instance.
			this.frmMain = new FrmXNagObEw(upr,this);
			this.DajDane();
			return this.frmMain.Szukaj(sySlow, oknoRodzica);
		}

	}
}
