using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Infra.KP.Statystyki.KlasyUlotne;
using Infra.KP.Statystyki.DataSety;

namespace Infra.KP.Statystyki.Prezentacja
{
	/// <summary>
	/// Obiekt zajmujący się prezentowaniem wyników statystyk w Excelu.
	/// </summary>
	internal class PrezentacjaExcel : IStatystykiPrezentacja
	{
		#region Stałe

		/// <summary>
		/// Nazwa eksportowanego arkusza (zakładki) w pliku Excela, w którym znajduje się lista warunków
		/// wg których generowana jest prezenbtacja.
		/// </summary>
		private const string NazwaArkuszaWarunkow = "[Warunki prezentacji]";

		/// <summary>
		/// Nazwa eksportowanego arkusza (zakładki) w pliku Excela, w którym znajduje się lista wyliczonyvch 
		/// sum.
		/// </summary>
		private const string NazwaArkuszaStatystyki = "[Sumy]";

		#endregion // Stałe

		#region Składowe klasy

		/// <summary>
		/// Szczegóły dotyczące prezentacji danych statystyki.
		/// Musi być podane - to jedyny sposób na dostarczenie do obiektu danych 
		/// sterujących procesem prezentacji.
		/// </summary>
		private DanePrezentacji danePrezentacji;

		/// <summary>
		/// Pliki wynikowy, do którego należy zapisać prezentację.
		/// Musi być podany - to jedyny sposób na dostarczenie do obiektu informacji
		/// gdzie zapisać prezentację.
		/// </summary>
		private string plikWynikowy;

		#endregion // Składowe klasy

		#region Właściwości

		/// <summary>
		/// Szczegóły dotyczące prezentacji danych statystyki.
		/// </summary>
		public DanePrezentacji DanePrezentacji
		{
			get { return this.danePrezentacji; }
			set { this.danePrezentacji = value; }
		}

		/// <summary>
		/// Plik wynikowy, do którego należy zapisać prezentację.
		/// </summary>
		public string PlikWynikowy
		{
			get { return this.plikWynikowy; }
			set { this.plikWynikowy = value; }
		}

		/// <summary>
		/// Kod właściwości wyliczającej, czy powinny być uwzględnione dane kryterium dodatkowego 
		/// przy prezentacji statystyki.
		/// </summary>
		private bool UwzglednicKryteriumDodatkowe
		{
			// An additional criterion counts as used only when its name is non-empty. This decides
			// both the column layout and the subtotal rows.
			get { return !String.IsNullOrEmpty(danePrezentacji.KryteriumDodatkoweNazwa); }
		}

		#endregion // Właściwości

		#region Konstruktory

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public PrezentacjaExcel()
		{
		}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="danePrezentacji">Szczegóły dotyczące prezentacji danych statystyki.</param>
		/// <param name="plikWynikowy">Plik wynikowy, do którego należy zapisać prezentację.</param>
		public PrezentacjaExcel(DanePrezentacji danePrezentacji, string plikWynikowy)
		{
			this.DanePrezentacji = danePrezentacji;
			this.PlikWynikowy = plikWynikowy;
		}

		#endregion // Konstruktory

		#region Metody publiczne interfejsu IStatystykiPrezentacja

		/// <summary>
		/// Prezentuje wynik statystyki w zadany sposób,
		/// na zadanym oknie.
		/// </summary>
		/// <param name="statystyki">Znormalizowane dane statystyki, które należy zaprezentować.</param>
		/// <param name="oknoRodzica">Na jakim oknie umiejscowić prezentację?</param>
		public void Pokaz(DSStatystykiPrezentacja statystyki, System.Windows.Forms.IWin32Window oknoRodzica)
		{
			// Descriptions must be rewritten before any rows are written, because the export reads
			// OpisKluczPodst directly.
			PoprawOpisyWierszy(statystyki);

			// The file is removed first so that CREATE TABLE does not meet sheets left over from
			// an earlier export.
			if (System.IO.File.Exists(PlikWynikowy))
				System.IO.File.Delete(PlikWynikowy);

			string connectionString = String.Format("file://{0};Excel 8.0", PlikWynikowy);

			Bazy.ExcelSQL excel = new Bazy.ExcelSQL(connectionString);
			// The connection is closed and disposed even when creating sheets or inserting rows
			// fails, which can leave a partly written file.
			try
			{
				excel.OtworzPolaczenie();
				PrzygotujArkuszExcel(excel);
				EksportujWarunkiPrezentacji(excel);
				EksportujDaneExcel(excel, statystyki);
			}
			finally
			{
				excel.ZamknijPolaczenie();
				excel.Dispose();
			}
		}

		#endregion // Implementacja interfejsu IStatystykiPrezentacja

		#region Pozostałe metody prywatne

		/// <summary>
		/// Rewrites row descriptions before export. In the structure model each row gets its
		/// ancestor path; with TylkoKody set, descriptions are replaced by the bare keys.
		/// </summary>
		private void PoprawOpisyWierszy(DSStatystykiPrezentacja statystyki)
		{
			if (danePrezentacji.UzywanyModelStruktury)
			{
				int aktualnyPoziomStruktury = 0;
				string poprzedniPoziomStrukturyIdent = "";
				List<string> sciezka = new List<string>();
				foreach (DataRowView rowView in statystyki.KluczePodst.DefaultView)
				{
					DSStatystykiPrezentacja.KluczePodstRow row = (DSStatystykiPrezentacja.KluczePodstRow)rowView.Row;

					// Only the part before the first space is treated as the code. A description
					// with no space is used whole.
					string ident = row.OpisKluczPodst;
					int indexSpaecji = ident.IndexOf(' ');
					if (indexSpaecji >= 0) ident = ident.Substring(0, indexSpaecji);

					// Each structure level takes 10 characters of AdresPop, so a 30-character
					// address is level 3. Rows must come in depth-first order for the path to
					// build correctly.
					int poziomStruktury = row.AdresPop.Length / 10;

					// Going one level deeper pushes the previous row's code onto the path. The
					// code assumes a step of at most one level down between rows.
					if (poziomStruktury > aktualnyPoziomStruktury)
					{
						sciezka.Add(poprzedniPoziomStrukturyIdent);
					}
					else if (poziomStruktury < aktualnyPoziomStruktury)
					{
						// Going back up pops one entry per level climbed. Dropping from level 3 to
						// level 1 removes two entries.
						for (int i = 0; i < (aktualnyPoziomStruktury - poziomStruktury); i++)
							sciezka.RemoveAt(sciezka.Count - 1);
					}
					// The path joins ancestor codes with ':'. With ancestors "A" and "B" and a row
					// coded "C", the description becomes "A:B:C", or "A:B:" followed by the full
					// description when TylkoKody is off.
					string sciezkaTekstowo = String.Join(":", sciezka.ToArray());

					if (danePrezentacji.TylkoKody)
						sciezkaTekstowo += (sciezkaTekstowo == "" ? "" : ":") + ident;
					else
						sciezkaTekstowo += (sciezkaTekstowo == "" ? "" : ":") + row.OpisKluczPodst;

					poprzedniPoziomStrukturyIdent = ident;
					aktualnyPoziomStruktury = poziomStruktury;

					// This overwrites the description in the dataset itself, so the export later
					// in this call sees the path form. Calling it twice on the same dataset would
					// nest the paths again.
					row.OpisKluczPodst = sciezkaTekstowo;

				}
			}
			else if (danePrezentacji.TylkoKody)
			{
				foreach (DSStatystykiPrezentacja.KluczePodstRow row in statystyki.KluczePodst.Rows)
				{
					row.OpisKluczPodst = row.KluczPodst;
				}
			}

			if (danePrezentacji.TylkoKody)
			{
				foreach (DSStatystykiPrezentacja.StatystykiSumaRow row in statystyki.StatystykiSuma.Rows)
				{
					row.OpisKluczDod = row.KluczDod;
				}
			}

		}

		/// <summary>
		/// Metoda pomocnicza - zwraca opis jednostki sumowania, zależny od kodu jednostki
		/// sumowania.
		/// </summary>
		/// <returns>Opis jednostki sumowania.</returns>
		private string DajOpisJednostkiSumowania()
		{
			// Only "E" (etaty) and "O" (osoby) are accepted. Any other code throws while the
			// conditions sheet is being written.
			if (danePrezentacji.JednostkaSumowania == "E")
				return "Etaty";
			else if (danePrezentacji.JednostkaSumowania == "O")
				return "Osoby";
			else
				throw new ArgumentException("Nieznany kod jednostki sumowania");
		}

		/// <summary>
		/// Metoda pomocnicza - przygotowuje tekst do wstawienia do zapytania SQL
		/// jako literał tekstowy (podwaja apostrofy).
		/// </summary>
		/// <param name="tekst">Tekst do wstawienia.</param>
		/// <returns>Tekst bezpieczny do umieszczenia między apostrofami.</returns>
		private static string PrzygotujTekstSql(string tekst)
		{
			// Doubling apostrophes lets text sit inside a SQL literal. O'Brien becomes O''Brien.
			// Null passes through, and the resulting '' literal is an empty string.
			return tekst == null ? null : tekst.Replace("'", "''");
		}

		#region Prezentacja w Excelu

		/// <summary>
		/// Creates both sheets. The statistics sheet has one extra text column only when an
		/// additional criterion is in use, and every INSERT in EksportujDane must match this column
		/// count.
		/// </summary>
		private void PrzygotujArkuszExcel(Infra.Bazy.ExcelSQL excel)
		{
			// Utworzenie listy warunków prezentacji
			StringBuilder createTableSql = new StringBuilder();
			createTableSql
				.Append("CREATE TABLE ").Append(NazwaArkuszaWarunkow)
				.Append(" ([Warunek] VARCHAR(200), [Wartosc] VARCHAR(200))");
			excel.PolBezW(createTableSql.ToString());

			// Utworzenie tablicy ze statystykami
			createTableSql = new StringBuilder();
			createTableSql
				.Append("CREATE TABLE ").Append(NazwaArkuszaStatystyki)
				.Append(" ([").Append(DajNazweNaglowkaKrytPodst()).Append("] VARCHAR(200)");
			if (UwzglednicKryteriumDodatkowe)
			{
				createTableSql
				.Append(", [").Append(danePrezentacji.KryteriumDodatkoweNazwa).Append("] VARCHAR(200)");
			}
			createTableSql
				.Append(", [Pełnozatrudnieni - ogółem] DOUBLE, [Pełnozatrudnieni - kobiety] DOUBLE, [Pełnozatrudnieni - mężczyźni] DOUBLE")
				.Append(", [Niepełnozatrudnieni - ogółem] DOUBLE, [Niepełnozatrudnieni - kobiety] DOUBLE, [Niepełnozatrudnieni - mężczyźni] DOUBLE")
				.Append(", [Młodociani] DOUBLE, [Emeryci / renciści] DOUBLE)");

			excel.PolBezW(createTableSql.ToString());
		}

		/// <summary>
		/// Metoda pomocnicza - zwraca nazwę kolumny z nazwą kryterium podstawowego.
		/// </summary>
		/// <returns>Nazwa kolumny z nazwą kryterium podstawowego.</returns>
		private string DajNazweNaglowkaKrytPodst()
		{
			if (danePrezentacji.UzywanyModelStruktury)
				return "Segment struktury";
			else
				return danePrezentacji.KryteriumPodstawoweNazwa;
		}

		/// <summary>
		/// Eksportuje do Excela listę warunków prezentacji.
		/// </summary>
		/// <param name="excel">Wskazanie na plik Excela, do którego należy eksportować statystyki.</param>
		private void EksportujWarunkiPrezentacji(Bazy.ExcelSQL excel)
		{
			EksportujWarunekPrezentacji(excel, "Tytuł", danePrezentacji.Naglowek);
			if (!String.IsNullOrEmpty(danePrezentacji.MetodaSumowania))
			{
				EksportujWarunekPrezentacji(excel, "Metoda sumowania", danePrezentacji.MetodaSumowania);
			}
			// Both the label and the value of this condition come from DanePrezentacji, not from a
			// fixed name.
			EksportujWarunekPrezentacji(excel, danePrezentacji.StanNaOpis, danePrezentacji.StanNaWartosc);
			EksportujWarunekPrezentacji(excel, "Kryterium podstawowe", danePrezentacji.KryteriumPodstawoweNazwa);
			EksportujWarunekPrezentacji(excel, "Kryterium dodatkowe", (UwzglednicKryteriumDodatkowe ? danePrezentacji.KryteriumDodatkoweNazwa : "(brak)"));
			EksportujWarunekPrezentacji(excel, "Status zatrudnionych", danePrezentacji.StatusZatrudnionych);
			EksportujWarunekPrezentacji(excel, "Jednostka sumowania", DajOpisJednostkiSumowania());
			EksportujWarunekPrezentacji(excel, "Opcje dodatkowe", (danePrezentacji.TylkoKody ? "Tylko kody" : "(brak)"));
		}

		/// <summary>
		/// Eksportuje do Excela pojeczyncy warunek prezentacji - nazwę oraz wartość warunku
		/// przekazanego w parametrze.
		/// </summary>
		/// <param name="excel">Wskazanie na plik Excela, do którego należy eksportować statystyki.</param>
		/// <param name="nazwaWarunku">Nazwa warunku prezentacji.</param>
		/// <param name="wartosc">Wartość warunku prezentacji.</param>
		private void EksportujWarunekPrezentacji(Bazy.ExcelSQL excel, string nazwaWarunku, string wartosc)
		{
			StringBuilder insertSql = new StringBuilder();
			insertSql
				.Append("INSERT INTO ").Append(NazwaArkuszaWarunkow)
				.Append(" VALUES ('").Append(PrzygotujTekstSql(nazwaWarunku)).Append("', '").Append(PrzygotujTekstSql(wartosc)).Append("')");

			excel.PolBezW(insertSql.ToString());
		}

		/// <summary>
		/// Poleca wyeksportować dane statystyki do programu Excel.
		/// </summary>
		/// <param name="excel">Wskazanie na plik Excela, do którego należy eksportować statystyki.</param>
		/// <param name="statystyki">Dane statystyki, które należy eksportować do Exceli.</param>
		private void EksportujDaneExcel(Infra.Bazy.ExcelSQL excel, DSStatystykiPrezentacja statystyki)
		{
			// Iteracja po kolejnych wierszach kryterium podstawowego
			foreach (DataRowView row in statystyki.KluczePodst.DefaultView)
			{
				DSStatystykiPrezentacja.KluczePodstRow kluczPodstRow =
					(DSStatystykiPrezentacja.KluczePodstRow)row.Row;

				// Iteracja po wszystkich danych kryterium dodatkowych - trzeba to zrobić, gdyż
				// w prezentacji mogą być brane pod uwagę wszystkie klucze dodatkowe
				foreach (DataRowView rowSumy in statystyki.StatystykiSuma.DefaultView)
				{
					DSStatystykiPrezentacja.StatystykiSumaRow sumaRow =
						(DSStatystykiPrezentacja.StatystykiSumaRow)rowSumy.Row;

					if (sumaRow.KluczPodst == kluczPodstRow.KluczPodst)
					{
						// Eksport poszczególnej pozycji statystyki do pliku Excela
						EksportujDaneKryterium(excel, kluczPodstRow, sumaRow);
					}

				}

				// Jeżeli mamy prezentację z kryterium dodatkowym, należy na koniec (tzn. pod pozycjami kryterium
				// dodatkowego) wyeksportować sumę per pozycja kryterium podstawowego
				if (this.UwzglednicKryteriumDodatkowe)
				{
					EksportujSumeDlaKlucza(excel, kluczPodstRow);
				}
			}

			// Wyświetlenie sum ogólnych
			if (statystyki.SumaOgolna.Count == 1)
			{
				DSStatystykiPrezentacja.SumaOgolnaRow row = statystyki.SumaOgolna[0];
				EksportujSumeOgolna(excel, row);
			}
		}

		/// <summary>
		/// Eksportuje dane pojedynczej pozycji statystyki.
		/// </summary>
		/// <param name="excel">Wskazanie na plik Excela, do którego należy eksportować statystyki.</param>
		/// <param name="kluczPodstRow">Wiersz kryterium podstawowego.</param>
		/// <param name="sumaRow">Wiersz kryterium dodatkowych.</param>
		private void EksportujDaneKryterium(Infra.Bazy.ExcelSQL excel, DSStatystykiPrezentacja.KluczePodstRow kluczPodstRow, DSStatystykiPrezentacja.StatystykiSumaRow sumaRow)
		{
			string kluczPodstOpis = kluczPodstRow.OpisKluczPodst;
			string kluczDodOpis = null;
			if (this.UwzglednicKryteriumDodatkowe)
				kluczDodOpis = sumaRow.OpisKluczDod;

			if (danePrezentacji.JednostkaSumowania == "E")	// Etatowa prezentacja statystyki
			{
				EksportujDane(excel, kluczPodstOpis, kluczDodOpis,
					sumaRow.IloscEOPZ, sumaRow.IloscEKPZ, sumaRow.IloscEMPZ,
					sumaRow.IloscEONZ, sumaRow.IloscEKNZ, sumaRow.IloscEMNZ,
					sumaRow.IloscEMlod, sumaRow.IloscEER);
			}
			else if (danePrezentacji.JednostkaSumowania == "O") // Osobowa prezentacja statystyki
			{
				EksportujDane(excel, kluczPodstOpis, kluczDodOpis,
					sumaRow.IloscOOPZ, sumaRow.IloscOKPZ, sumaRow.IloscOMPZ,
					sumaRow.IloscOONZ, sumaRow.IloscOKNZ, sumaRow.IloscOMNZ,
					sumaRow.IloscOMlod, sumaRow.IloscOER);
			}
			else
			{
				throw new ArgumentException("Nieznany kod jednostki sumowania: '" + danePrezentacji.JednostkaSumowania + "'");
			}
		}

		/// <summary>
		/// Writes the subtotal for one primary key. The label is "Średnio" when calculation dates
		/// exist and "Ogółem" otherwise. It goes into the additional-criterion column when that
		/// column exists, and into the primary column otherwise.
		/// </summary>
		private void EksportujSumeDlaKlucza(Infra.Bazy.ExcelSQL excel, DSStatystykiPrezentacja.KluczePodstRow kluczPodstRow)
		{
			string kluczPodstOpis = null;
			string kluczDodOpis = null;
			if (this.UwzglednicKryteriumDodatkowe)
			{
				kluczPodstOpis = kluczPodstRow.OpisKluczPodst;
				if (danePrezentacji.DatyNaliczenia != null && danePrezentacji.DatyNaliczenia.Length != 0)
				{
					kluczDodOpis = "Średnio";
				}
				else
				{
					kluczDodOpis = "Ogółem";
				}
			}
			else
			{
				if (danePrezentacji.DatyNaliczenia != null && danePrezentacji.DatyNaliczenia.Length != 0)
				{
					kluczPodstOpis = "Średnio";
				}
				else
				{
					kluczPodstOpis = "Ogółem";
				}
			}

			if (danePrezentacji.JednostkaSumowania == "E")	// Etatowa prezentacja statystyki
			{
				EksportujDane(excel, kluczPodstOpis, kluczDodOpis,
					kluczPodstRow.SumaIloscEOPZ, kluczPodstRow.SumaIloscEKPZ, kluczPodstRow.SumaIloscEMPZ,
					kluczPodstRow.SumaIloscEONZ, kluczPodstRow.SumaIloscEKNZ, kluczPodstRow.SumaIloscEMNZ,
					kluczPodstRow.SumaIloscEMlod, kluczPodstRow.SumaIloscEER);
			}
			else if (danePrezentacji.JednostkaSumowania == "O") // Osobowa prezentacja statystyki
			{
				EksportujDane(excel, kluczPodstOpis, kluczDodOpis,
					kluczPodstRow.SumaIloscOOPZ, kluczPodstRow.SumaIloscOKPZ, kluczPodstRow.SumaIloscOMPZ,
					kluczPodstRow.SumaIloscOONZ, kluczPodstRow.SumaIloscOKNZ, kluczPodstRow.SumaIloscOMNZ,
					kluczPodstRow.SumaIloscOMlod, kluczPodstRow.SumaIloscOER);
			}
			else
			{
				throw new ArgumentException("Nieznany kod jednostki sumowania: '" + danePrezentacji.JednostkaSumowania + "'");
			}
		}

		/// <summary>
		/// Writes the grand-total row. An empty additional-criterion value, rather than null, keeps
		/// the column count when the extra column is present.
		/// </summary>
		private void EksportujSumeOgolna(Infra.Bazy.ExcelSQL excel, DSStatystykiPrezentacja.SumaOgolnaRow sumaOgolnaRow)
		{
			string opisSumagolnej;
			if (danePrezentacji.DatyNaliczenia != null && danePrezentacji.DatyNaliczenia.Length != 0)
			{
				opisSumagolnej = "Średnio ogółem";
			}
			else
			{
				opisSumagolnej = "Ogółem";
			}

			string opisSumagolnejKD = null;
			if (this.UwzglednicKryteriumDodatkowe)
			{
				// This must not be null, because EksportujDane skips the column for null and the
				// INSERT would then have one value too few.
				opisSumagolnejKD = "";
			}

			if (danePrezentacji.JednostkaSumowania == "E")	// Etatowa prezentacja statystyki
			{
				EksportujDane(excel, opisSumagolnej, opisSumagolnejKD,
					sumaOgolnaRow.IloscEOPZ, sumaOgolnaRow.IloscEKPZ, sumaOgolnaRow.IloscEMPZ,
					sumaOgolnaRow.IloscEONZ, sumaOgolnaRow.IloscEKNZ, sumaOgolnaRow.IloscEMNZ,
					sumaOgolnaRow.IloscEMlod, sumaOgolnaRow.IloscEER);
			}
			else if (danePrezentacji.JednostkaSumowania == "O") // Osobowa prezentacja statystyki
			{
				EksportujDane(excel, opisSumagolnej, opisSumagolnejKD,
					sumaOgolnaRow.IloscOOPZ, sumaOgolnaRow.IloscOKPZ, sumaOgolnaRow.IloscOMPZ,
					sumaOgolnaRow.IloscOONZ, sumaOgolnaRow.IloscOKNZ, sumaOgolnaRow.IloscOMNZ,
					sumaOgolnaRow.IloscOMlod, sumaOgolnaRow.IloscOER);
			}
			else
			{
				throw new ArgumentException("Nieznany kod jednostki sumowania: '" + danePrezentacji.JednostkaSumowania + "'");
			}
		}

		/// <summary>
		/// The argument order must follow the column order in PrzygotujArkuszExcel: full-time
		/// total, women, men, then part-time total, women, men, juveniles, pensioners.
		/// </summary>
		private void EksportujDane(Infra.Bazy.ExcelSQL excel, string kluczPodstOpis, string kluczDodOpis,
			decimal pelnozatrOgolem, decimal pelnozatrKobiety, decimal pelnozatrMezcz,
			decimal niepelnozatrOgolem, decimal niepelnozatrKobiety, decimal niepelnozatrMezcz,
			decimal mlod, decimal emren)
		{

			StringBuilder insertSql = new StringBuilder();
			insertSql
				.Append("INSERT INTO ").Append(NazwaArkuszaStatystyki)
				.Append(" VALUES (");

			insertSql.Append("'").Append(PrzygotujTekstSql(kluczPodstOpis)).Append("', ");

			// When the column exists, a null description skips it entirely. Callers must therefore
			// pass "" to keep the column, which is why the grand total does so.
			if (this.UwzglednicKryteriumDodatkowe && kluczDodOpis != null)
				insertSql.Append("'").Append(PrzygotujTekstSql(kluczDodOpis)).Append("', ");

			// Numbers go in as quoted text in the current culture's decimal format. In a culture
			// that uses a comma, 1.5 becomes '1,5'.
			insertSql.Append("'").Append(pelnozatrOgolem).Append("', ");
			insertSql.Append("'").Append(pelnozatrKobiety).Append("', ");
			insertSql.Append("'").Append(pelnozatrMezcz).Append("', ");
			insertSql.Append("'").Append(niepelnozatrOgolem).Append("', ");
			insertSql.Append("'").Append(niepelnozatrKobiety).Append("', ");
			insertSql.Append("'").Append(niepelnozatrMezcz).Append("', ");
			insertSql.Append("'").Append(mlod).Append("', ");
			insertSql.Append("'").Append(emren).Append("'");

			insertSql.Append(")");

			excel.PolBezW(insertSql.ToString());
		}

		#endregion // Prezentacja w Excelu

		#endregion // Pozostałe metody prywatne
	}

}
