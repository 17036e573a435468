/*
 * Models for monthly employment-change reports: two filter classes and two result-row classes. The
 * filter classes raise PropertyChanged from every setter so bound views see edits, and map enum
 * values to Polish labels through static overloads that return an empty string for values they do
 * not list. The row classes hold either per-code counts or per-person change records. They derive
 * extra read-only fields from the leading characters of KodZmiany. Three of the four classes
 * compare every backing field in Equals, while GetHashCode combines only a subset of those fields.
 */
using System;
using System.ComponentModel;
using Infra.XInfra.XKP.StrukturyDanychKP;
using System.Linq.Expressions;


using Infra.XInfra.Slowniki;



namespace Infra.KP.RaportyZatrudnienia.Model
{
	/// <summary>
	/// Filter for the monthly report. Each setter stores the value and raises PropertyChanged with
	/// its own property name, with no check for an unchanged value, so assigning the same value
	/// still notifies listeners.
	/// </summary>
	public class PrzyjZwolRaportMiesiecznyWarunki : INotifyPropertyChanged
	{
		int rok;
		int miesiac;
		TypUmowyEnum rodzajZatrudnienia;
		StatusUmowyEnum statusOsob;
		PoziomSumEnum poziomySum;
		WariantRaportuEnum wariantRaportu;
		string komorkaOrganizacyjna;
		KryteriaStatystyczneEnum kryteriumStatystyczne;


		public int Rok
		{
			get { return rok; }
			set
			{
				rok = value;
				OnPropertyChanged("Rok");
			}
		}
		public int Miesiac
		{
			get { return miesiac; }
			set
			{
				miesiac = value;
				OnPropertyChanged("Miesiac");
			}
		}
		public TypUmowyEnum RodzajZatrudnienia
		{
			get { return rodzajZatrudnienia; }
			set
			{
				rodzajZatrudnienia = value;
				OnPropertyChanged("RodzajZatrudnienia");
			}
		}

		public StatusUmowyEnum StatusOsob
		{
			get { return statusOsob; }
			set
			{
				statusOsob = value;
				OnPropertyChanged("StatusOsob");
			}
		}

		public PoziomSumEnum PoziomySum
		{
			get { return poziomySum; }
			set
			{
				poziomySum = value;
				OnPropertyChanged("PoziomySum");
			}
		}

		public WariantRaportuEnum WariantRaportu
		{
			get { return wariantRaportu; }
			set
			{
				wariantRaportu = value;
				OnPropertyChanged("WariantRaportu");
			}
		}
		public string KomorkaOrganizacyjna
		{
			get { return komorkaOrganizacyjna; }
			set
			{
				komorkaOrganizacyjna = value;
				OnPropertyChanged("KomorkaOrganizacyjna");
			}
		}

		public KryteriaStatystyczneEnum KryteriumStatystyczne
		{
			get { return kryteriumStatystyczne; }
			set
			{
				kryteriumStatystyczne = value;
				OnPropertyChanged("KryteriumStatystyczne");
			}
		}



		/// <summary>
		/// The null check matters: raising the event with no subscribers would throw
		/// NullReferenceException.
		/// </summary>
		protected void OnPropertyChanged(string propName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propName));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;


		/// <summary>
		/// Two filters are equal only when all eight backing fields match; KomorkaOrganizacyjna
		/// uses string ==, so the comparison is ordinal and case-sensitive, and two nulls count as
		/// equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			var o = obj as PrzyjZwolRaportMiesiecznyWarunki;
			return o != null && o.komorkaOrganizacyjna == komorkaOrganizacyjna && o.kryteriumStatystyczne == kryteriumStatystyczne && o.miesiac == miesiac && o.poziomySum == poziomySum
				&& o.rodzajZatrudnienia == rodzajZatrudnienia && o.rok == rok && o.statusOsob == statusOsob && o.wariantRaportu == wariantRaportu;
		}

		/// <summary>
		/// Only Rok, Miesiac and StatusOsob feed the hash. Equal filters always share these three
		/// fields, so they get equal hashes. Filters that differ only in other fields collide,
		/// which is allowed.
		/// </summary>
		public override int GetHashCode()
		{
			return rok.GetHashCode() + miesiac.GetHashCode() + statusOsob.GetHashCode();
		}




		/// <summary>
		/// Returns the label for each of the six listed statuses. Zleceniobiorcy is labelled
		/// "Tymczasowi"; any other value yields "".
		/// </summary>
		public static string DajOpisSlowny(StatusUmowyEnum statusUmowy)
		{

			string opis;

			switch (statusUmowy)
			{
				case StatusUmowyEnum.Wszyscy:
					{
						opis = "Wszyscy zatrudnieni";
						break;
					}

				case StatusUmowyEnum.Pracownicy:
					{
						opis = "Pracownicy";
						break;
					}

				case StatusUmowyEnum.Uczniowie:
					{
						opis = "Uczniowie";
						break;
					}

				case StatusUmowyEnum.Zleceniobiorcy:
					{
						opis = "Tymczasowi";
						break;
					}

				case StatusUmowyEnum.Stazyci:
					{
						opis = "Stażyści";
						break;
					}

				case StatusUmowyEnum.Obcy:
					{
						opis = "Obcy";
						break;
					}

				default:
					{
						opis = "";
						break;
					}
			}

			return opis;
		}

		/// <summary>
		/// Builds a one-letter code from the first character of the label, so Pracownicy gives "P"
		/// and Zleceniobiorcy gives "T" (from "Tymczasowi"). The six labels start with distinct
		/// letters (W, P, U, T, S, O), so the codes do not clash; an unlisted status gives "".
		/// </summary>
		public static string DajKod(StatusUmowyEnum statusUmowy)
		{
			var opis = DajOpisSlowny(statusUmowy);
			return !string.IsNullOrEmpty(opis) ? opis[0].ToString() : "";
		}






		/// <summary>
		/// Only UmowyOPrace and ProwizyjneUmowyZlecenia_itp have labels; other values give
		/// string.Empty.
		/// </summary>
		public static string DajOpisSlowny(TypUmowyEnum rodzajZatrudnienia)
		{

			string opis;

			switch (rodzajZatrudnienia)
			{
				case TypUmowyEnum.UmowyOPrace:
					{
						opis = "Umowy o pracę";
						break;
					}

				case TypUmowyEnum.ProwizyjneUmowyZlecenia_itp:
					{
						opis = "Umowy cywilnoprawne";
						break;
					}

				default:
					{
						opis = string.Empty;
						break;
					}
			}

			return opis;
		}


		/// <summary>
		/// TylkoSumyCalosciowe maps to "Ogółem" and WgKomorekOrganizacyjnych to the per-unit label;
		/// anything else gives string.Empty.
		/// </summary>
		public static string DajOpisSlowny(PoziomSumEnum poziomSum)
		{

			string opis;


			switch (poziomSum)
			{
				case PoziomSumEnum.TylkoSumyCalosciowe:
					{
						opis = "Ogółem";
						break;
					}

				case PoziomSumEnum.WgKomorekOrganizacyjnych:
					{
						opis = "Wg komórek organizacyjnych";
						break;
					}

				default:
					{
						opis = string.Empty;
						break;
					}
			}

			return opis;
		}


		/// <summary>
		/// This overload lists Statystyczny and Imienny; Zbiorczy falls to the default and returns
		/// "". The overload in WewRaportMiesiecznyWarunki does the reverse for Statystyczny.
		/// </summary>
		public static string DajOpisSlowny(WariantRaportuEnum wariant)
		{

			string opis;

			switch (wariant)
			{
				case WariantRaportuEnum.Statystyczny:
					{
						opis = "Statystyka";
						break;
					}


				case WariantRaportuEnum.Imienny:
					{
						opis = "Imienny";
						break;
					}

				default:
					{
						opis = "";
						break;
					}
			}
			return opis;
		}

		/// <summary>
		/// Brak maps to the visible text "(brak)", while a value with no case maps to string.Empty,
		/// so callers can tell "none chosen" from "unknown".
		/// </summary>
		public static string DajOpisSlowny(KryteriaStatystyczneEnum kryterium)
		{
			string opis;
			switch (kryterium)
			{
				case KryteriaStatystyczneEnum.RodzajStanowiskaPracy:
					{
						opis = "Rodzaju stanowiska pracy";
						break;
					}

				case KryteriaStatystyczneEnum.SystemPlacy:
					{
						opis = "Systemu płacy";
						break;
					}

				case KryteriaStatystyczneEnum.StanowiskoPracy:
					{
						opis = "Stanowiska pracy";
						break;
					}

				case KryteriaStatystyczneEnum.EmeryciRencisci:
					{
						opis = "Emeryci / renciści";
						break;
					}

				case KryteriaStatystyczneEnum.Mlodociani:
					{
						opis = "Młodociani";
						break;
					}

				case KryteriaStatystyczneEnum.StopienNiepelnosprawnosci:
					{
						opis = "Stopnia niepełnosprawności";
						break;
					}

				case KryteriaStatystyczneEnum.KodWyksztalcenia:
					{
						opis = "Kodu wykształcenia";
						break;
					}

				case KryteriaStatystyczneEnum.KodZawodu:
					{
						opis = "Kodu zawodu";
						break;
					}
				case KryteriaStatystyczneEnum.Wszystkie:
					{
						opis = "Wszystkie";
						break;
					}
                case KryteriaStatystyczneEnum.Brak:
                    {
                        opis = "(brak)";
                        break;
                    }
                default:
					{
						opis = string.Empty;
						break;
					}
			}

			return opis;
		}

	}










	/// <summary>
	/// One count row, identified by change code, unit and status. The four int counters start at
	/// zero and are only ever set from outside.
	/// </summary>
	public class StatRuchZatrudnienia
	{
		string kodZmiany;
		string komorka;
		string status;
		string opisZmiany;
		int pzm = 0;
		int pzk = 0;
		int npzm = 0;
		int npzk = 0;


		public string KodZmiany
		{
			get { return kodZmiany; }
			set { kodZmiany = value; }
		}

		public string Komorka
		{
			get { return komorka; }
			set { komorka = value; }
		}

		public string Status
		{
			get { return status; }
			set { status = value; }
		}

		public string OpisZmiany
		{
			get { return opisZmiany; }
			set { opisZmiany = value; }
		}

		public int PZM
		{
			get { return pzm; }
			set { pzm = value; }
		}

		public int PZK
		{
			get { return pzk; }
			set { pzk = value; }
		}

		public int NPZM
		{
			get { return npzm; }
			set { npzm = value; }
		}

		public int NPZK
		{
			get { return npzk; }
			set { npzk = value; }
		}

		//property tylko do odczytu, wzyliczane nie podlega XmlSerialize

		public string RodzajZmiany
		{
			// Code letter: "A0" gives "A"; null or empty KodZmiany gives string.Empty instead of
			// throwing.
			get
			{ return string.IsNullOrEmpty(KodZmiany) ? string.Empty : KodZmiany[0].ToString(); }
		}

		public string NrKryterium
		{
			// Reads the second character, so a one-character KodZmiany such as "A" throws
			// IndexOutOfRangeException. Only null or empty codes are guarded.
			get
			{ return string.IsNullOrEmpty(KodZmiany) ? string.Empty : KodZmiany[1].ToString(); }
		}

		/// <summary>
		/// Picks the label from the two derived characters. For "A0", NrKryterium is "0" and
		/// RodzajZmiany is "A", giving "Przyjęci ogółem". For "B3" only the digit matters, giving
		/// "wg stanowisk pracy". For criteria "4" and "5" the stored OpisZmiany is returned as is.
		/// </summary>
		public string RodzajNrKryteriumOpis
		{
			get
			{
				// Starts as null rather than empty. A digit outside 0–8, or "0" paired with a
				// letter other than A–D, returns null, unlike the DajOpisSlowny methods, which
				// return "".
				string opis = null;
				switch (NrKryterium)
				{
					case "0":
						{
							switch (RodzajZmiany)
							{
								case "A":
									{
										opis = "Przyjęci ogółem";
										break;
									}

								case "B":
									{
										opis = "Powrócili z absencji";
										break;
									}

								case "C":
									{
										opis = "Zawieszono umowę";
										break;
									}
								case "D":
									{
										opis = "Zakończono umowę";
										break;
									}
							}
							break;
						}

					case "1":
						{
							opis = "wg rodzajów stanowisk pracy";
							break;
						}

					case "2":
						{
							opis = "wg systemów płacy";
							break;
						}

					case "3":
						{
							opis = "wg stanowisk pracy";
							break;
						}

					case "4":
						{
							opis = OpisZmiany;
							break;
						}


					case "5":
						{
							opis = OpisZmiany;
							break;
						}


					case "6":
						{
							opis = "wg stopnia niepełnosprawności";
							break;
						}

					case "7":
						{
							opis = "wg kodów wykształcenia";
							break;
						}

					case "8":
						{
							opis = "wg kodów zawodu";
							break;
						}

				}

				return opis;
			}
		}



		/// <summary>
		/// Equality covers all eight fields, including the four counters and OpisZmiany.
		/// </summary>
		public override bool Equals(object obj)
		{
			var o = obj as StatRuchZatrudnienia;
			return o != null && o.kodZmiany == kodZmiany && o.komorka == komorka && o.status == status && o.npzk == npzk && o.npzm == npzm
				&& o.opisZmiany == opisZmiany && o.pzk == pzk && o.pzm == pzm;
		}

		/// <summary>
		/// The hash sums only the three string keys, with null contributing 0. Rows that differ
		/// only in counters or OpisZmiany hash alike, and equal rows always hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			var hc = 0;

			if (kodZmiany != null)
			{
				hc += kodZmiany.GetHashCode();
			}
			if (komorka != null)
			{
				hc += komorka.GetHashCode();
			}
			if (status != null)
			{
				hc += status.GetHashCode();
			}

			return hc;
		}

	}






	/// <summary>
	/// Filter for the second monthly report, with the same notification pattern as the first. It
	/// has a contract group instead of employment type, unit and criterion. It has no Equals or
	/// GetHashCode override, so instances compare by reference.
	/// </summary>
	public class WewRaportMiesiecznyWarunki : INotifyPropertyChanged
	{
		int rok;
		int miesiac;
		StatusUmowyEnum statusOsob;
		TypUmowyOPraceEnum grupaUmow;
		PoziomSumEnum poziomySum;
		WariantRaportuEnum wariantRaportu;


		public int Rok
		{
			get { return rok; }
			set
			{
				rok = value;
				OnPropertyChanged("Rok");
			}
		}
		public int Miesiac
		{
			get { return miesiac; }
			set
			{
				miesiac = value;
				OnPropertyChanged("Miesiac");
			}
		}

		public TypUmowyOPraceEnum GrupaUmow
		{
			get { return grupaUmow; }
			set
			{
				grupaUmow = value;
				OnPropertyChanged("GrupaUmow");
			}
		}

		public StatusUmowyEnum StatusOsob
		{
			get { return statusOsob; }
			set
			{
				statusOsob = value;
				OnPropertyChanged("StatusOsob");
			}
		}

		public PoziomSumEnum PoziomySum
		{
			get { return poziomySum; }
			set
			{
				poziomySum = value;
				OnPropertyChanged("PoziomySum");
			}
		}

		public WariantRaportuEnum WariantRaportu
		{
			get { return wariantRaportu; }
			set
			{
				wariantRaportu = value;
				OnPropertyChanged("WariantRaportu");
			}
		}



		protected void OnPropertyChanged(string propName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propName));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;



		/// <summary>
		/// Same mapping as the status overload in PrzyjZwolRaportMiesiecznyWarunki; both must be
		/// edited together to keep labels and the codes from DajKod in step.
		/// </summary>
		public static string DajOpisSlowny(StatusUmowyEnum statusUmowy)
		{

			string opis;

			switch (statusUmowy)
			{
				case StatusUmowyEnum.Wszyscy:
					{
						opis = "Wszyscy zatrudnieni";
						break;
					}

				case StatusUmowyEnum.Pracownicy:
					{
						opis = "Pracownicy";
						break;
					}

				case StatusUmowyEnum.Uczniowie:
					{
						opis = "Uczniowie";
						break;
					}

				case StatusUmowyEnum.Zleceniobiorcy:
					{
						opis = "Tymczasowi";
						break;
					}

				case StatusUmowyEnum.Stazyci:
					{
						opis = "Stażyści";
						break;
					}

				case StatusUmowyEnum.Obcy:
					{
						opis = "Obcy";
						break;
					}

				default:
					{
						opis = "";
						break;
					}
			}

			return opis;
		}

		/// <summary>
		/// First letter of the status label, or "" when the status has no label.
		/// </summary>
		public static string DajKod(StatusUmowyEnum statusUmowy)
		{
			var opis = DajOpisSlowny(statusUmowy);
			return !string.IsNullOrEmpty(opis) ? opis[0].ToString() : "";
		}






		/// <summary>
		/// Podstawowe and Dodatkowe have labels; any other group gives string.Empty.
		/// </summary>
		public static string DajOpisSlowny(TypUmowyOPraceEnum grupaUmow)
		{

			string opis;

			switch (grupaUmow)
			{
				case TypUmowyOPraceEnum.Podstawowe:
					{
						opis = "Podstawowe";
						break;
					}

				case TypUmowyOPraceEnum.Dodatkowe:
					{
						opis = "Dodatkowe";
						break;
					}

				default:
					{
						opis = string.Empty;
						break;
					}
			}

			return opis;
		}


		public static string DajOpisSlowny(PoziomSumEnum poziomSum)
		{

			string opis;


			switch (poziomSum)
			{
				case PoziomSumEnum.TylkoSumyCalosciowe:
					{
						opis = "Ogółem";
						break;
					}

				case PoziomSumEnum.WgKomorekOrganizacyjnych:
					{
						opis = "Wg komórek organizacyjnych";
						break;
					}

				default:
					{
						opis = string.Empty;
						break;
					}
			}

			return opis;
		}


		/// <summary>
		/// Zbiorczy and Imienny are labelled here; Statystyczny falls to the default and returns
		/// "".
		/// </summary>
		public static string DajOpisSlowny(WariantRaportuEnum wariant)
		{

			string opis;

			switch (wariant)
			{
				case WariantRaportuEnum.Zbiorczy:
					{
						opis = "Zbiorczy";
						break;
					}


				case WariantRaportuEnum.Imienny:
					{
						opis = "Imienny";
						break;
					}

				default:
					{
						opis = "";
						break;
					}
			}
			return opis;
		}


	}









	/// <summary>
	/// One per-person change record with date, record number, contract, sex, unit and FTE value.
	/// Derived read-only properties split KodZmiany into its leading letter and the remainder.
	/// </summary>
	public class WewRuchZatrudnienia
	{
		string status;
		DateTime dataZmiany;
		int nrEwid;
		string kodZmiany;
		string kierunekZmiany;
		int licznik;
		string nazwiskoImiona;
		string opisZmiany1;
		string opisZmiany2;
		string typUmowy;
		string nrUmowy;
		PlecEnum plec;
		string komorka;
		decimal etat;




		public string Status
		{
			get { return status; }
			set { status = value; }
		}

		public DateTime DataZmiany
		{
			get { return dataZmiany; }
			set { dataZmiany = value; }
		}

		public int NrEwid
		{
			get { return nrEwid; }
			set { nrEwid = value; }
		}

		public string KodZmiany
		{
			get { return kodZmiany; }
			set { kodZmiany = value; }
		}


		//wyliczane nie podlega XmlSerialize, property tylko do odczytu

		public string RodzajZmiany
		{
			// Leading letter of the code, or string.Empty when KodZmiany is null or empty.
			get
			{ return string.IsNullOrEmpty(KodZmiany) ? string.Empty : KodZmiany[0].ToString(); }
		}

		public string KodZmianyBezRodzaju
		{
			// Everything after the first character: "G12" gives "12", and a one-character code
			// such as "G" gives "" from Substring(1).
			get
			{ return string.IsNullOrEmpty(KodZmiany) ? string.Empty : KodZmiany.Substring(1); }
		}


		/// <summary>
		/// Labels only the letters "G" and "H". For "G12" the result is "Przyjście do komórki", and
		/// any other letter yields string.Empty.
		/// </summary>
		public string RodzajZmianyOpis
		{

			get
			{
				string opis;
				switch (RodzajZmiany)
				{
					case "G":
						{
							opis = "Przyjście do komórki";
							break;
						}

					case "H":
						{
							opis = "Wyjście z komórki";
							break;
						}

					default:
						{
							opis = string.Empty;
							break;
						}
				}

				return opis;
			}
		}

		public string KierunekZmiany
		{
			get { return kierunekZmiany; }
			set { kierunekZmiany = value; }
		}

		public int Licznik
		{
			get { return licznik; }
			set { licznik = value; }
		}

		public string NazwiskoImiona
		{
			get { return nazwiskoImiona; }
			set { nazwiskoImiona = value; }
		}

		public string OpisZmiany1
		{
			get { return opisZmiany1; }
			set { opisZmiany1 = value; }
		}

		public string OpisZmiany2
		{
			get { return opisZmiany2; }
			set { opisZmiany2 = value; }
		}

		public string TypUmowy
		{
			get { return typUmowy; }
			set { typUmowy = value; }
		}

		public string NrUmowy
		{
			get { return nrUmowy; }
			set { nrUmowy = value; }
		}

		public PlecEnum Plec
		{
			get { return plec; }
			set { plec = value; }
		}

		/// <summary>
		/// Maps K and M to words. The result starts as string.Empty, so any other PlecEnum value
		/// returns "".
		/// </summary>
		public string PlecSlownie
		{
			get
			{
				string slownie = string.Empty;
				switch (Plec)
				{
					case PlecEnum.K:
						slownie = "Kobieta";
						break;
					case PlecEnum.M:
						slownie = "Mężczyzna";
						break;
				}
				return slownie;
			}
		}

		public string Komorka
		{
			get { return komorka; }
			set { komorka = value; }
		}

		public decimal Etat
		{
			get { return etat; }
			set { etat = value; }
		}



		/// <summary>
		/// All fourteen fields take part. Etat is a decimal, so 1.0 and 1.00 compare equal, and
		/// DataZmiany compares full DateTime ticks, time of day included.
		/// </summary>
		public override bool Equals(object obj)
		{
			var o = obj as WewRuchZatrudnienia;
			return o != null && o.dataZmiany == dataZmiany && o.etat == etat && o.kierunekZmiany == kierunekZmiany && o.kodZmiany == kodZmiany
				&& o.komorka == komorka && o.licznik == licznik && o.nazwiskoImiona == nazwiskoImiona && o.nrEwid == nrEwid && o.nrUmowy == nrUmowy && o.opisZmiany1 == opisZmiany1
					&& o.opisZmiany2 == opisZmiany2 && o.plec == plec && o.status == status && o.typUmowy == typUmowy;
		}

		/// <summary>
		/// The hash uses only DataZmiany and KodZmiany, with a null code adding 0. Equal records
		/// always match on both fields, so their hashes agree.
		/// </summary>
		public override int GetHashCode()
		{
			return dataZmiany.GetHashCode() + (kodZmiany != null ? kodZmiany.GetHashCode() : 0);
		}

	}



}
