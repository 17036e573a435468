/*
 * Holds the filter conditions of an employee report and turns them into an ordered array of
 * label/value pairs (KodOpis) describing which conditions were used. The caller sets the fixed
 * properties directly. Answers to report questions arrive as strings in WarunkiZPytan, keyed by
 * question variables such as "R1_3_Od". DajOpisWarunkow first describes the fixed properties,
 * mapping single-character codes to Polish labels, then describes each question through
 * DodajOpisPytania, which reads answers via DajWartoscPytania. The language code passed to
 * DajOpisWarunkow is kept in a field that the translation helpers read, so that call must set it
 * before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infra.Typy;

namespace Infra.KP.RaportyOZatrudnionych
{
	/// <summary>
	/// Tu będą umieszczane kolejne warunki wydruków dla raportów
	/// Można w razie potrzeby wprowadzić pola nullable dla typow prostych
	/// </summary>
	public class WarunkiWydruku
	{
		/// <summary>
		/// Language code for question labels. It starts empty, so the translation lookups are
		/// skipped until DajOpisWarunkow stores a code. An empty code, or "PL" in any letter case,
		/// keeps the Polish names.
		/// </summary>
		private string syJezyka = "";

		public WarunkiWydruku()
		{
			// Created empty so that lookups on a new object find nothing instead of failing.
			WarunkiZPytan = new Dictionary<string, string>();
		}

		public string SyRaportu { get; set; }
		public int NrRaportu { get; set; }
		
		public int[] LpPytan { get; set; }
		public string[] SyKolumn { get; set; }

		public char StatusOsob { get; set; }
		public bool UwzglednijOsobyObce { get; set; }
		public bool DodajOsobyObceBezUmowy { get; set; }
		public DateTime StanZatrudnieniaNaDzien { get; set; }
		public DateTime UmowyWazneOd { get; set; }
		public DateTime UmowyWazneDo { get; set; }
		public bool StanZatrudnieniaNaPoczatekUmowy { get; set; }
		public DateTime WiekNaDzien { get; set; }
		public char? RodzajZatrudnienia { get; set; }
		public string SystemPlacy { get; set; }
		public char? GrupaUmow { get; set; }
		public char? TerminUmowy { get; set; }
		public short? NrDefModeluSO { get; set; }
		public short? LpPozGaleziModeluSO { get; set; }
		public char? RodzajEtatu { get; set; }
		public char? RodzajStanowiska { get; set; }
		public string KomorkaOrganizacyjna { get; set; }

		public Dictionary<String, String> WarunkiZPytan { get; set; }
		/// <summary>
		/// Returns the raw answer, or null when the key is missing or its value is empty or
		/// whitespace. Callers read null as "question not used".
		/// </summary>
		public string DajWartoscPytania(string zmiennaPytania)
		{
			string wynik = null;
			string tmp;
			if (WarunkiZPytan.TryGetValue(zmiennaPytania, out tmp))
				if (!string.IsNullOrWhiteSpace(tmp))
					wynik = tmp;
			return wynik;
		}
		/// <summary>
		/// Parses the answer as DateTime, int, short, decimal or bool, using the invariant culture
		/// for all but bool. A missing or blank answer, a parse failure or any other T gives null,
		/// the same result as an unused question. For example, "12" as int gives 12, while "abc"
		/// gives null. The casts go through object because T is only known at run time.
		/// </summary>
		public T? DajWartoscPytania<T>(string zmiennaPytania) where T : struct
		{
			T? wynik = null;
			string tmp;
			if (WarunkiZPytan.TryGetValue(zmiennaPytania, out tmp))
				if (!string.IsNullOrWhiteSpace(tmp))
				{
					if (typeof(T) == typeof(DateTime))
					{
						DateTime dt;
						if (DateTime.TryParse(tmp, System.Globalization.CultureInfo.InvariantCulture,
								System.Globalization.DateTimeStyles.None, out dt))
							wynik = (T)(object)dt;
					}
					else
						if (typeof(T) == typeof(int))
					{
						int i;
						if (int.TryParse(tmp, System.Globalization.NumberStyles.Integer,
								System.Globalization.CultureInfo.InvariantCulture, out i))
							wynik = (T)(object)i;
					}
					else
						if (typeof(T) == typeof(short))
					{
						short i;
						if (short.TryParse(tmp, System.Globalization.NumberStyles.Integer,
								System.Globalization.CultureInfo.InvariantCulture, out i))
							wynik = (T)(object)i;
					}
					else
						if (typeof(T) == typeof(decimal))
					{
						decimal i;
						if (decimal.TryParse(tmp, System.Globalization.NumberStyles.Number,
								System.Globalization.CultureInfo.InvariantCulture, out i))
							wynik = (T)(object)i;
					}
					else
						if (typeof(T) == typeof(bool))
					{
						bool b;
						if (bool.TryParse(tmp, out b))
							wynik = (T)(object)b;
					}
				}
			return wynik;
		}

		/// <summary>
		/// Builds the description in a fixed order. The report number, person status, age date and
		/// employment-state date are always added. Each other fixed condition is added only when it
		/// is set, and each question only when it has a usable answer. pWydruk picks brace-wrapped
		/// numeric keys as labels for the fixed conditions, and Polish text otherwise.
		/// </summary>
		public KodOpis[] DajOpisWarunkow(bool pWydruk, string pSyJezyka)
		{
			List<KodOpis> wynik = new List<KodOpis>();
			string wartoscWarunku;
			// Must be stored before the question rows are built, because DodajOpisPytania and
			// DajTlumaczeniePytania read this field.
			this.syJezyka = pSyJezyka;

			if (pWydruk)
				wynik.Add(new KodOpis("{599}", SyRaportu + " " + NrRaportu.ToString()));
			else
				wynik.Add(new KodOpis("Numer raportu", SyRaportu + " " + NrRaportu.ToString()));

			// An unrecognised status code is shown as the bare character.
			switch (StatusOsob)
			{
				case 'W':
					wartoscWarunku = "Wszyscy";
					break;
				case 'P':
					wartoscWarunku = "Pracownik";
					break;
				case 'U':
					wartoscWarunku = "Uczeń";
					break;
				case 'T':
					wartoscWarunku = "Tymczasowy";
					break;
				case 'S':
					wartoscWarunku = "Stażysta";
					break;
				case 'O':
					wartoscWarunku = "Osoba obca";
					break;
				default:
					wartoscWarunku = StatusOsob.ToString();
					break;
			}

			if (pWydruk)
				wynik.Add(new KodOpis("{600}", wartoscWarunku)); //"Status osób"
			else
				wynik.Add(new KodOpis("Status osób", wartoscWarunku));

			if (pWydruk)
				wynik.Add(new KodOpis("{611}", WiekNaDzien.ToShortDateString())); //"Wiek wyliczany na dzień"
			else
				wynik.Add(new KodOpis("Wiek wyliczany na dzień", WiekNaDzien.ToShortDateString()));

			wartoscWarunku = null;
			// The flag takes priority: when it is set, the date is not shown at all.
			if (StanZatrudnieniaNaPoczatekUmowy)
			{
				wartoscWarunku = "początek umowy";
			}
			else
			{
				wartoscWarunku = StanZatrudnieniaNaDzien.ToShortDateString();
			}
			if (!pWydruk)
				wynik.Add(new KodOpis("Stan zatrudnienia na dzień", wartoscWarunku));
			else
				wynik.Add(new KodOpis("{601}", wartoscWarunku));

			// A null code means the filter is unused, so no row is added. The other nullable
			// filters below follow the same rule.
			if (RodzajZatrudnienia != null)
			{
				switch (RodzajZatrudnienia.Value)
				{
					case '1':
						wartoscWarunku = "Umowa o pracę";
						break;
					case '2':
						wartoscWarunku = "Umowa cywilnoprawna";
						break;
					case 'W':
						wartoscWarunku = "Wszystkie umowy";
						break;
					default:
						wartoscWarunku = RodzajZatrudnienia.Value.ToString();
						break;
				}
				if (pWydruk)
					wynik.Add(new KodOpis("{602}", wartoscWarunku)); // "Rodzaj zatrudnienia"
				else
					wynik.Add(new KodOpis("Rodzaj zatrudnienia", wartoscWarunku));
			}

			if (!string.IsNullOrWhiteSpace(SystemPlacy))
			{
				if (pWydruk)
					wynik.Add(new KodOpis("{603}", SystemPlacy)); // "System płacy"
				else
					wynik.Add(new KodOpis("System płacy", SystemPlacy));
			}
			if (GrupaUmow != null)
			{
				switch (GrupaUmow.Value)
				{
					case 'W':
						wartoscWarunku = "Wszystkie";
						break;
					case 'P':
						wartoscWarunku = "Podstawowe";
						break;
					case 'D':
						wartoscWarunku = "Dodatkowe";
						break;
					default:
						wartoscWarunku = GrupaUmow.Value.ToString();
						break;
				}
				if (pWydruk)
					wynik.Add(new KodOpis("{604}", wartoscWarunku)); // "Grupa umów"
				else
					wynik.Add(new KodOpis("Grupa umów", wartoscWarunku));
			}
			if (TerminUmowy != null)
			{
				switch (TerminUmowy.Value)
				{
					case 'W':
						wartoscWarunku = "Wszystkie";
						break;
					case 'B':
						wartoscWarunku = "Bezterminowe";
						break;
					case 'T':
						wartoscWarunku = "Terminowe";
						break;
					default:
						wartoscWarunku = TerminUmowy.ToString();
						break;
				}
				if (pWydruk)
					wynik.Add(new KodOpis("{605}", wartoscWarunku));  // "Termin umowy"
				else
					wynik.Add(new KodOpis("Termin umowy", wartoscWarunku));
			}
			// The branch row is nested, so it can appear only when a model number is set.
			if (NrDefModeluSO != null)
			{
				if (pWydruk)
					wynik.Add(new KodOpis("{606}", NrDefModeluSO.Value.ToString())); // "Model struktury org.", "Numer definicji modelu struktury organizacyjnej"
				else
					wynik.Add(new KodOpis("Model struktury org.", NrDefModeluSO.Value.ToString()));
				if (LpPozGaleziModeluSO != null)
				{
					if (pWydruk)
						wynik.Add(new KodOpis("{607}", LpPozGaleziModeluSO.Value.ToString())); // "Gałąź modelu struktury org.", "Numer gałęzi w modelu struktury organizacyjnej"
					else
						wynik.Add(new KodOpis("Gałąź modelu struktury org.", LpPozGaleziModeluSO.Value.ToString()));
				}
			}
			if (RodzajEtatu != null)
			{
				switch (RodzajEtatu.Value)
				{
					case 'W':
						wartoscWarunku = "Wszystkie";
						break;
					case 'P':
						wartoscWarunku = "Pełne";
						break;
					case 'N':
						wartoscWarunku = "Niepełne";
						break;
					default:
						wartoscWarunku = RodzajEtatu.ToString();
						break;
				}
				if (pWydruk)
					wynik.Add(new KodOpis("{608}", wartoscWarunku));  // "Rodzaj etatu"
				else
					wynik.Add(new KodOpis("Rodzaj etatu", wartoscWarunku));
			}
			if (RodzajStanowiska != null)
			{
				switch (RodzajStanowiska.Value)
				{
					case 'W':
						wartoscWarunku = "Wszystkie";
						break;
					case 'N':
						wartoscWarunku = "Nierobotnicze";
						break;
					case 'R':
						wartoscWarunku = "Robotnicze";
						break;
					default:
						wartoscWarunku = RodzajStanowiska.ToString();
						break;
				}
				if (pWydruk)
					wynik.Add(new KodOpis("{609}", wartoscWarunku)); // "Rodzaj stanowiska"
				else
					wynik.Add(new KodOpis("Rodzaj stanowiska", wartoscWarunku));
			}
			if (!string.IsNullOrWhiteSpace(KomorkaOrganizacyjna))
			{
				if (pWydruk)
					wynik.Add(new KodOpis("{610}", KomorkaOrganizacyjna)); // "Komórka org."
				else
					wynik.Add(new KodOpis("Komórka org.", KomorkaOrganizacyjna));
			}
			

			//pytania
			//R1
			DodajOpisPytania(wynik, "Imię", "R1_1");
			DodajOpisPytania(wynik, "Płeć", "R1_2");
			// The generic overload parses both bounds. A bound that does not parse is treated as
			// absent, and the row is dropped when neither parses.
			DodajOpisPytania<DateTime>(wynik, "Data urodzenia", "R1_3_Od", "R1_3_Do");
			DodajOpisPytania<int>(wynik, "Wiek", "R1_4_Od", "R1_4_Do");
			DodajOpisPytania(wynik, "Dokument tożsamości", "R1_5");
			DodajOpisPytania(wynik, "Kod wykształcenia", "R1_6");
			DodajOpisPytania(wynik, "Ukończona szkoła", "R1_7");
			DodajOpisPytania(wynik, "Zna język obcy", "R1_8");
			DodajOpisPytania(wynik, "Stopień znajomości języka", "R1_9");
			DodajOpisPytania(wynik, "Zawód wykonywany", "R1_10");
			DodajOpisPytania(wynik, "Zawód wyuczony", "R1_11");
			DodajOpisPytania(wynik, "Uprawnienia zawodowe", "R1_12");
			DodajOpisPytania<DateTime>(wynik, "Uprawnienia zaw. ważne", "R1_13_Od", "R1_13_Do");
			DodajOpisPytania(wynik, "Kurs", "R1_14");
			DodajOpisPytania<DateTime>(wynik, "Kurs ważny", "R1_15_Od", "R1_15_Do");
			DodajOpisPytania(wynik, "Stopień niepełnosprawności", "R1_16");
			DodajOpisPytania<DateTime>(wynik, "Orzeczenie niep. ważne", "R1_17_Od", "R1_17_Do");
			DodajOpisPytania(wynik, "Status emeryty rencisty", "R1_18");
			DodajOpisPytania(wynik, "Stopień pokrewieństwa członka rodziny", "R1_20");
			//R2
			string temp = DajWartoscPytania("R2_101");
			if (temp != null)
			{
				//nie da się tego ładnie wyciągnąć niedające się operować w ADO lista, która jest przekonwertowana na ciąg (R2_101 - kody umów)
				wynik.Add(new KodOpis(DajTlumaczeniePytania("Kody umów", 101), string.Join(", ", temp.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))));
			}
			// A single-key date question prints one short date with no "od"/"do" prefix.
			DodajOpisPytania<DateTime>(wynik, "Umowa ważna w dniu", "R2_102");
			DodajOpisPytania<DateTime>(wynik, "Umowy rozpoczęte", "R2_116_Od", "R2_116_Do");
			DodajOpisPytania<DateTime>(wynik, "Umowy zakończone", "R2_115_Od", "R2_115_Do");
			DodajOpisPytania<DateTime>(wynik, "Umowy przeterminowane", "R2_103_Od", "R2_103_Do");
			DodajOpisPytania<DateTime>(wynik, "Umowy zawieszone", "R2_104_Od", "R2_104_Do");
			DodajOpisPytania(wynik, "Badanie", "R2_105");
			DodajOpisPytania<DateTime>(wynik, "Badanie ważne w dniu", "R2_106");
			DodajOpisPytania(wynik, "Szkolenie BHP", "R2_107");
			DodajOpisPytania<DateTime>(wynik, "Szkolenie BHP przeterminowane w dniu", "R2_108");
			DodajOpisPytania<int>(wynik, "Pracuje wg. kalendarza", "R2_109");
			DodajOpisPytania(wynik, "Nagroda", "R2_110");
			DodajOpisPytania<DateTime>(wynik, "Nagroda przyznana w okresie", "R2_111_Od", "R2_111_Do");
			DodajOpisPytania(wynik, "Kara", "R2_112");
			DodajOpisPytania<DateTime>(wynik, "Kara udzielona w okresie", "R2_113_Od", "R2_113_Do");
			DodajOpisPytania(wynik, "Kod NFZ", "R2_114");
			DodajOpisPytania(wynik, "Kod ubezpieczenia ZUS", "R2_117");
			//brak daty wyrejestrowania z ZUS (data wypełniona, data niewypełniona)
			var t= DajWartoscPytania("R2_118");
			if (t != null)
			{
				var wartoscWarunku2 = t;
				switch (wartoscWarunku2)
				{
					case "0":
						wartoscWarunku2 = "Data niewypełniona";
						break;
					case "1":
						wartoscWarunku2 = "Data wypełniona";
						break;
					default:
						wartoscWarunku2 = t;
						break;
				}
				wynik.Add(new KodOpis(DajTlumaczeniePytania("Brak daty wyrejestrowania z ZUS", 118), wartoscWarunku2));
			}
			// wybrane składniki płac
			var tmp = DajWartoscPytania("R2_119");
			if (tmp != null)
			{
				List<Tuple<string, string, string>> zmSkladnikiPlac = null;
				
				if (tmp != null)
				{
				
					zmSkladnikiPlac = tmp.Split(new[] {Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries)
						.Select(skl => new
						{
							skl,
							sklIKategorieTab = skl.Split('|')
						})
						.Where(a => a.sklIKategorieTab.Length == 3)
						.Select(a => new Tuple<string, string, string>(a.sklIKategorieTab[0], a.sklIKategorieTab[1], a.sklIKategorieTab[2]))
						.ToList();
				}
				
				// The chained projections only carry the code and the optional " od "/" do " parts
				// together, then join them into one string per component.
				var sklList = zmSkladnikiPlac
					.Select(skl => new { skl, kod = skl.Item1 })
					.Select(a => new { a, kategoriaOd = string.IsNullOrEmpty(a.skl.Item2) ? "" : " od " + a.skl.Item2 })
					.Select(a => new {a, kategoriaDo = string.IsNullOrEmpty(a.a.skl.Item3) ? "" : " do " + a.a.skl.Item3})
					.Select(a => a.a.a.kod + a.a.kategoriaOd + a.kategoriaDo);
				wynik.Add(new KodOpis(DajTlumaczeniePytania("Wybrane składniki płac", 119), string.Join(", ", sklList)));
			}
			// Date range for wage changes. As with the other ranges, either bound alone is enough
			// to add the row.
			DodajOpisPytania<DateTime>(wynik, "Data zmiany płac", "R2_120_Od", "R2_120_Do");
			DodajOpisPytania(wynik, "Kod warunków szczególnych", "R2_123");
			DodajOpisPytania<DateTime>(wynik, "Okres pracy w warunkach szczególnych", "R2_124_Od", "R2_124_Do");

			//R3

			DodajOpisPytania(wynik, "Rodzaj stażu pracy", "R3_201");
			DodajOpisPytania<int>(wynik, "Przedział lat pracy", "R3_202_Od", "R3_202_Do");
			DodajOpisPytania<DateTime>(wynik, "Przedział dat zmiany wymiaru", "R3_203_Od", "R3_203_Do");
			DodajOpisPytania<DateTime>(wynik, "Przedział dat 1 zatr. u obecnego pracodawcy", "R3_204_Od", "R3_204_Do");
			return wynik.ToArray();
		}

		/// <summary>
		/// Returns the Polish name unless a non-Polish language is set and a lookup object with
		/// non-empty text exists for that question number.
		/// </summary>
		private string DajTlumaczeniePytania(string nazwaPytania, int nrPytania)
		{
			var wynik = nazwaPytania;
			if (syJezyka.Length > 0 && syJezyka.ToUpper() != "PL")
			{
				Dziedzinowa.KPRaportyDefPytaniaJez def = Dziedzinowa.KPRaportyDefPytaniaJez.DajObiekt(this.syJezyka, nrPytania);
				if (def != null && def.trescPytania.Length > 0)
					wynik = def.trescPytania;
			}

			return wynik;
		}
		/// <summary>
		/// Adds one row from a single answer key, or from a "from"/"to" pair when numerPytaniaDo is
		/// given. No row is added when no key has a usable value.
		/// </summary>
		private void DodajOpisPytania(List<KodOpis> listaOpisow, string nazwaPytania, string numerPytaniaOd, string numerPytaniaDo = null)
		{
			var od = DajWartoscPytania(numerPytaniaOd);
			string @do = null;
			if (numerPytaniaDo != null)
			{
				@do = DajWartoscPytania(numerPytaniaDo);
			}
			if (od != null || @do != null)
			{
				KodOpis ko = new KodOpis();
				ko.Kod = nazwaPytania;
				if (syJezyka.Length > 0 && syJezyka.ToUpper() != "PL")
				{
					// Derives the question number from the key by dropping its three-character
					// prefix and cutting at the next underscore. For example, "R1_3_Od" becomes
					// "3_Od" and then "3", and "R1_10" stays "10". int.Parse throws when what is
					// left is not a number.
					string nrPytania = numerPytaniaOd.Substring(3);
					if (nrPytania.IndexOf('_') > 0) nrPytania = nrPytania.Substring(0, nrPytania.IndexOf('_'));
					Dziedzinowa.KPRaportyDefPytaniaJez def = Dziedzinowa.KPRaportyDefPytaniaJez.DajObiekt(this.syJezyka, int.Parse(nrPytania));
					if (def != null && def.trescPytania.Length > 0)
						ko.Kod = def.trescPytania;
				}
				// A range is formatted as "od X do Y", "od X" or "do Y", depending on which bounds
				// are present.
				if (numerPytaniaDo != null)
				{
					if (od != null)
					{
						ko.Opis = "od " + od;
					}
					if (@do != null)
					{
						ko.Opis += ((od != null) ? " " : "") + "do " + @do;
					}
				}
				else
				{
					// A single key is shown as its raw answer text.
					ko.Opis = od;
				}
				listaOpisow.Add(ko);
			}

		}
		/// <summary>
		/// Same flow as the string overload, but each value is parsed to T first and formatted
		/// through DajOpisWartosci. Unparseable answers count as absent.
		/// </summary>
		private void DodajOpisPytania<T>(List<KodOpis> listaOpisow, string nazwaPytania, string numerPytaniaOd, string numerPytaniaDo = null) where T : struct
		{
			var od = DajWartoscPytania<T>(numerPytaniaOd);
			T? @do = null;
			if (numerPytaniaDo != null)
			{
				@do = DajWartoscPytania<T>(numerPytaniaDo);
			}
			if (od != null || @do != null)
			{
				KodOpis ko = new KodOpis();
				ko.Kod = nazwaPytania;
				if (syJezyka.Length > 0 && syJezyka.ToUpper() != "PL")
				{
					// The same prefix-and-underscore rule as in the string overload, so
					// "R2_116_Od" gives 116.
					string nrPytania = numerPytaniaOd.Substring(3);
					if (nrPytania.IndexOf('_') > 0) nrPytania = nrPytania.Substring(0, nrPytania.IndexOf('_'));
					Dziedzinowa.KPRaportyDefPytaniaJez def = Dziedzinowa.KPRaportyDefPytaniaJez.DajObiekt(this.syJezyka, int.Parse(nrPytania));
					if (def != null && def.trescPytania.Length > 0)
						ko.Kod = def.trescPytania;
				}
				if (numerPytaniaDo != null)
				{
					if (od != null)
					{
						ko.Opis = "od " + DajOpisWartosci<T>(od.Value);
					}
					if (@do != null)
					{
						ko.Opis += ((od != null) ? " " : "") + "do " + DajOpisWartosci<T>(@do.Value);
					}
				}
				else
				{
					// od.Value cannot fail here. With no "to" key, @do stays null, so the row is
					// only built when od has a value.
					ko.Opis = DajOpisWartosci<T>(od.Value);
				}
				listaOpisow.Add(ko);
			}

		}
		/// <summary>
		/// Dates use ToShortDateString, which follows the current culture. Every other type uses
		/// its own ToString.
		/// </summary>
		private string DajOpisWartosci<T>(T wartosc) where T : struct
		{
			if (typeof(T) == typeof(DateTime))
			{
				return ((DateTime)(object)wartosc).ToShortDateString();
			}
			else
			{
				return wartosc.ToString();
			}

		}
	}
}
