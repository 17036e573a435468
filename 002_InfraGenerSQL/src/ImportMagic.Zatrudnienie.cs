/*
 * Copies one person's related records from flat source tables into the personnel tables. Each
 * Gener method takes a source row and the already built XKOP, reads linked rows with
 * ZwrocWierszeZTabeli keyed on source columns 1 and 60, maps their columns onto a target object,
 * and writes it with Dopisz unless CzyIstnieje finds the key. All methods share the form's
 * plikLog, oper and checkBoxDouble. A failed single write is logged and the loop goes on; an
 * exception outside that inner try is logged and makes the method return false. The returned flag
 * is ANDed with every counted Dopisz result.
 */
using System;
using System.Windows.Forms;

using Infra.Narzedzia;
using C1.Win.C1FlexGrid;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKPSlowniki;
using Infra.KP.Slowniki;

namespace Infra.GenerSQL
{
	public partial class ImportMagic : Form
	{
		#region KOP

		#region DPM
		/// <summary>
		/// Writes at most one contact entry per person, keyed by dictionary "XKP", the trimmed
		/// nrEwid and media id "0". The method returns true on success, when the entry already
		/// exists, and also when Dopisz throws, because that exception is only logged. It returns
		/// false only when Dopisz returns false or a step outside the inner try throws.
		/// </summary>
		public bool GenerXMedia_Kop(WierszTabeli rowKop, XKOP xkop)
		{
			bool result = true;
			string opis = "";
			string uwagi = "";

			try
			{
				#region XMEDIA DPM
				XMedia xxxx = new XMedia();
				xxxx.sySlow = "XKP";
				xxxx.syKlucz = xkop.nrEwid.ToString().Trim();
				xxxx.idMedia = "0";
				// An existing entry ends the method at once with true, so running the import again
				// adds no second contact.
				if (XMedia.CzyIstnieje(xxxx.sySlow, xxxx.syKlucz, xxxx.idMedia)) return result;

				xxxx.syMedia = "KADRY";
				xxxx.kategoriaM = "Dom";  // domyslnie
				xxxx.grMedia = "10TelStacj"; // domyslnie

				xxxx.naMedia = "Kontakty działu kadr"; // domyslnie
				xxxx.stanowisko = ""; // domyslnie
				xxxx.nazwisko = "";
				xxxx.imie = "";
				// The contact content is the text of source column 34. The remaining fields are
				// fixed defaults.
				xxxx.zawartosc = rowKop.ColS(34);
				xxxx.poufny = false;
				xxxx.syKth = null;
				xxxx.nrEwid = xkop.nrEwid;
				xxxx.opis = "";
				xxxx.operPoufny = "";
				xxxx.oper = oper;
				xxxx.dataCzas = DateTime.Now;
				uwagi = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

				try
				{
					// The `&& result` form keeps an earlier false, so result stays false once any
					// write has failed.
					result = xxxx.Dopisz() && result;
				}
				catch (Exception ex2)
				{
					plikLog.WriteLine(DoBledu("KOP / xMedia - Dopisz"));
					plikLog.WriteLine("xMedia - " + opis + " " + uwagi);
					// Only the SQL Server duplicate-key wording is swapped for the Polish text.
					// Any other error message is logged as it is. opis is never filled in this
					// method, so the log line carries only uwagi.
					string e2 = ex2.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
					plikLog.WriteLine(e2);
				}
				#endregion XMEDIA DPM
			}
			catch (Exception ex1)
			{
				result = false;
				plikLog.WriteLine(DoBledu("KOP / xMedia " + opis));
				plikLog.WriteLine(ex1.Message);
			}
			return result;
		}
		#endregion DPM

		#region UMOPRACE - kupic
		/// <summary>
		/// Turns every UMOPRACE row of the person into a type '1' contract record keyed by nrEwid
		/// and the contract number in column 2. Rows whose key already exists are skipped one by
		/// one, and the rest are still written.
		/// </summary>
		public bool GenerKPKupic(WierszTabeli rowKop, XKOP xkop)
		{
			bool result = true;

			try
			{
				string opis;
				string uwagi;
				DateTime dataTmp;

				WierszTabeli[] tabUM = ZwrocWierszeZTabeli("UMOPRACE", 1, 15, rowKop.ColS(1), rowKop.ColS(60), false);
				// A null result means no contract rows. That is not an error, so the method
				// returns true.
				if (tabUM == null) return result;

				foreach (WierszTabeli rowUM in tabUM)
				{
					dataTmp = minData();
					KPKUPiC xx = new KPKUPiC();
					xx.typUmowy = '1';
					xx.nrEwid = xkop.nrEwid;
					xx.nrUmowy = rowUM.ColS(2);

					if (KPKUPiC.CzyIstnieje(xx.typUmowy, xx.nrEwid, xx.nrUmowy)) 
					{
						continue; 
					}

					// A true boolean in column 10 marks the contract 'D'. Anything else marks it
					// 'P'.
					xx.podstDodat = rowUM.ColB(10) ? 'D' : 'P';
					xx.kodUmowy = rowUM.ColS(9);
					// An unparsable start date becomes minData() rather than skipping the row. The
					// end dates in columns 5 and 7 are set only when those cells are non-null.
					if (!DateTime.TryParse(rowUM.ColD(4), out dataTmp)) dataTmp = minData();
					xx.dataUmowyOd = dataTmp;
					if (rowUM.ColDDNull(5) != null) xx.dataUmowyDo = (DateTime)rowUM.ColDDNull(5);
					if (rowUM.ColDDNull(7) != null) xx.dataZakoncz = (DateTime)rowUM.ColDDNull(7);
					xx.kodZakoncz = rowUM.ColS(8);
					// The column 12 text is filled in only when dataZakoncz is set. Otherwise
					// lLMMDD is an empty string.
					if (xx.dataZakoncz != null)
					{
						xx.lLMMDD = rowUM.ColS(12);
						try
						{
							string[] tmp = rowUM.ColS(12).Split(':');

							// The text is split on ':' into three parts, and each part is prefixed
							// with "0" so that blank parts parse as zero. For example, "2: :15"
							// gives 2, 0 and 15. Fewer than three parts or non-digits throw, and
							// control passes to the catch.
							Infra.XInfra.XKP.StrukturyDanychKP.WymiarCzasuLMD lmddTab = new Infra.XInfra.XKP.StrukturyDanychKP.WymiarCzasuLMD(int.Parse("0" + tmp[0].Trim()), int.Parse("0" + tmp[1].Trim()), int.Parse("0" + tmp[2].Trim()));
							xx.lLMMDD = lmddTab.ToString();
						}
						catch
						{
							// The raw text is repaired in the catch. Any '*' first resets it to "
							// :  : 0", and after spaces become zeros that reads "00:00:00". A text
							// such as ":5" becomes "00:5".
							if (xx.lLMMDD.Contains("*"))
								xx.lLMMDD = "  :  : 0";
							xx.lLMMDD = xx.lLMMDD.Replace(" ", "0");
							if (xx.lLMMDD.StartsWith(":"))
								xx.lLMMDD = "00" + xx.lLMMDD;

						}
					}
					else xx.lLMMDD = "";
					xx.pierwszaPraca = false;
					xx.kierunPrzyj = "";
					xx.statusZatrudn = rowUM.ColS(11);
					// The certificate number set next is kept only when column 16 reads as a
					// positive number, left-padded with zeros to ten characters. For example, 123
					// becomes "0000000123". Zero or less gives an empty string.
					xx.przedmUC = "";
					// Sa zaśmiecone numery świadectw - wyrzucam niepoprawne
					xx.nrUmSwiadPr = rowUM.ColN(16) > 0 ? rowUM.ColS(16).PadLeft(10, '0') : "";
					xx.skOkWyp = false;
					xx.skOkWypPodst = "";
					xx.dzienWypl = 0;
					xx.iloscRatUC = 0;
					xx.ilMcyPowt = 0;
					xx.kodPrzych = "";
					xx.oper = oper;
					xx.dataCzas = DateTime.Now;
					opis = " UMOPRACE - linia " + rowUM.ColS(0);
					uwagi = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

					try
					{
						// An exception from this write is logged with the source line number and
						// the person, and it leaves result unchanged.
						result = xx.Dopisz() && result;
					}
					catch (Exception ex2)
					{
						plikLog.WriteLine(DoBledu("KOP / kpKUPIC - Dopisz"));
						plikLog.WriteLine("kpKUPIC - " + opis + " " + uwagi);
						string e2 = ex2.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
						plikLog.WriteLine(e2);
					}
				}
			}
			catch (Exception ex1)
			{
				plikLog.WriteLine(DoBledu("KOP-UMOPRACE / KPKUPIC"));
				plikLog.WriteLine(ex1.Message);
				result = false;
			}
			return result;
		}
		#endregion DPM

		#region KOP BHP - KURS
		/// <summary>
		/// Imports safety-training rows (BHP) and attaches each one to a type '1' contract found by
		/// date through DajUmoweTyp1. A row is written even when no contract is found for it.
		/// </summary>
		public bool GenerKPKOPKursBHP(WierszTabeli rowKop, XKOP xkop)
		{
			bool result = true;
			string opis = "";
			string uwagi = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

			try
			{
				WierszTabeli[] tab = ZwrocWierszeZTabeli("BHP", 1, 5, rowKop.ColS(1), rowKop.ColS(60), false);
				if (tab == null) return result;

				foreach (WierszTabeli row in tab)
				{
					opis = "BHP -linia " + row.ColS(0) + " ";

					DateTime dataTmp = minData();
					KPKOPKursBHP xx = new KPKOPKursBHP();
					xx.nrEwid = xkop.nrEwid;
					xx.typUmowy = '1';
					if (!DateTime.TryParse(row.ColD(3), out dataTmp)) dataTmp = minData();
					// Contract search order: first the course date (column 3, or minData() if that
					// does not parse), then that date plus ten days, then the next-course date.
					// The first miss is noted in opis for the log.
					xx.nrUmowy = DajUmoweTyp1(xkop.nrEwid, dataTmp);
					if (xx.nrUmowy == "") opis = "Brak obowiązującej umowy w dniu " + dataTmp.ToShortDateString() + " " + opis;
					if (xx.nrUmowy == "") xx.nrUmowy = DajUmoweTyp1(xkop.nrEwid, dataTmp.AddDays(10));
					xx.dataKursu = dataTmp;
					xx.kodKursu = row.ColS(2);

					dataTmp = minData();
					if (!DateTime.TryParse(row.ColD(4), out dataTmp)) dataTmp = minData();
					// The next-course date is set only when column 4 has text. If that text does
					// not parse, the field gets minData().
					if (row.ColS(4) != "") xx.dataNastKursu = dataTmp;
					// This third lookup uses the parsed next-course date, or minData() when column
					// 4 did not parse.
					if (xx.nrUmowy == "") xx.nrUmowy = DajUmoweTyp1(xkop.nrEwid, dataTmp);
					xx.kodNastKursu = row.ColS(6);

					xx.nrSwiadectwa = "";
					xx.nazwaPodmiotu = "";
					xx.oper = oper;
					xx.dataCzas = DateTime.Now;
					uwagi = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

					try
					{
						// An existing key is written again only when checkBoxDouble is ticked, and
						// that call's result is not counted. Without the tick the row is silently
						// skipped.
						if (KPKOPKursBHP.CzyIstnieje(xx.nrEwid, xx.typUmowy, xx.nrUmowy, xx.dataKursu, xx.kodKursu))
						{
							if (checkBoxDouble.Checked) xx.Dopisz();
						}
						else result = xx.Dopisz() && result;
					}
					catch (Exception ex2)
					{

						plikLog.WriteLine(DoBledu("KOP-BHP / kpKOPKursBHP - Dopisz"));
						plikLog.WriteLine("kpKOPKursBHP - " + opis + " " + uwagi);
						string e2 = ex2.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
						plikLog.WriteLine(e2);
					}
				}
			}
			catch (Exception ex1)
			{
				plikLog.WriteLine(DoBledu("KOP-BHP / kpKOPKursBHP " + opis));
				plikLog.WriteLine(ex1.Message);
				result = false;
			}

			return result;
		}
		#endregion DPM

		#region KOP BADANIA
		/// <summary>
		/// Imports medical examination rows (BADLEK) the same way as the training rows, with
		/// stricter skipping. A row without a readable exam date is dropped. A row without a
		/// contract is dropped when column 1 of the source row reads as 0.
		/// </summary>
		public bool GenerKPKOPBadania(WierszTabeli rowKop, XKOP xkop)
		{
			bool result = true;
			string opis = "";
			string uwagi = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

			try
			{
				WierszTabeli[] tab = ZwrocWierszeZTabeli("BADLEK", 1, 5, rowKop.ColS(1), rowKop.ColS(60), false);
				if (tab == null) return result;

				foreach (WierszTabeli row in tab)
				{
					opis = "BADLEK -linia " + row.ColS(0) + " ";

					DateTime dataTmp = minData();
					KPKOPBadania xx = new KPKOPBadania();
					xx.nrEwid = xkop.nrEwid;
					xx.typUmowy = '1';
					// Unlike the other imports, an unparsable exam date skips the row instead of
					// falling back to minData().
					if (!DateTime.TryParse(row.ColD(3), out dataTmp)) continue;
					
					xx.nrUmowy = DajUmoweTyp1(xkop.nrEwid, dataTmp);
					if (xx.nrUmowy == "")
					{
						opis = "Brak obowiązującej umowy w dniu " + dataTmp.ToShortDateString() + " " + opis;
						xx.nrUmowy = DajUmoweTyp1(xkop.nrEwid, dataTmp.AddDays(10));
					}
					// A missing contract alone is not enough to drop the row. ColI(1) of the
					// person row must also be 0.
					if (xx.nrUmowy == "" && rowKop.ColI(1) == 0) // Jak umowa sie rozeszla
					{
						continue; // Lepiej wyrzucic
					}
						
					xx.dataBadania = dataTmp;
					xx.kodBadania = row.ColS(2);
					xx.wynikBadania = "";
					
					dataTmp = minData();
					if (!DateTime.TryParse(row.ColD(4), out dataTmp)) dataTmp = minData();
					if (row.ColS(4) != "") xx.dataNastBad = dataTmp;
					// The next-exam code repeats this exam's code from column 2, and it is set
					// only when a next date exists in column 4.
					xx.kodNastBad = row.ColS(4) != "" ? row.ColS(2) : "";
					xx.oper = oper;
					xx.dataCzas = DateTime.Now;
					uwagi = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

					try
					{
						// The key includes date and exam code, so two different exams on the same
						// day are kept apart.
						if (KPKOPBadania.CzyIstnieje(xx.nrEwid, xx.typUmowy, xx.nrUmowy, xx.dataBadania, xx.kodBadania))
						{
							if (checkBoxDouble.Checked) xx.Dopisz();
						}
						else result = xx.Dopisz() && result;
					}
					catch (Exception ex2)
					{
						plikLog.WriteLine(DoBledu("KOP-BADLEK / kpKOPBadania - Dopisz"));
						plikLog.WriteLine("kpKOPBadania - " + opis + " " + uwagi);
						string e2 = ex2.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
						plikLog.WriteLine(e2);
					}
				}
			}
			catch (Exception ex1)
			{
				plikLog.WriteLine(DoBledu("KOP-BADLEK / kpKOPBadania " + opis));
				plikLog.WriteLine(ex1.Message);
				result = false;
			}
			return result;
		}
		#endregion DPM

		#region KOP KARY
		/// <summary>
		/// Imports penalty rows (KARY) with the fixed kind 'I', a zero amount and no expiry date.
		/// The contract is looked up only once, on the penalty date, with no ten-day retry.
		/// </summary>
		public bool GenerKPKOPKary(WierszTabeli rowKop, XKOP xkop)
		{
			bool result = true;
			string opis = "";
			string uwagi = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

			try
			{
				WierszTabeli[] tab = ZwrocWierszeZTabeli("KARY", 1, 4, rowKop.ColS(1), rowKop.ColS(60), false);
				if (tab == null) return result;

				foreach (WierszTabeli row in tab)
				{
					opis = "KARY -linia" + row.ColS(0) + " ";

					DateTime dataTmp = minData();
					KPKOPKary xx = new KPKOPKary();
					xx.nrEwid = xkop.nrEwid;
					xx.typUmowy = '1';
					if (!DateTime.TryParse(row.ColD(3), out dataTmp)) dataTmp = minData();
					xx.nrUmowy = DajUmoweTyp1(xkop.nrEwid, dataTmp);
					xx.dataKary = dataTmp;
					xx.rodzajKary = 'I';
					xx.kodKary = row.ColS(2);
					xx.kwota = 0;
					xx.uzasadnienie = "";
					xx.dataPrzedawnienia = null;
					xx.oper = oper;
					xx.dataCzas = DateTime.Now;
					uwagi = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

					try
					{
						// The existence key has no penalty code, so a second penalty on the same
						// contract and day counts as a duplicate.
						if (KPKOPKary.CzyIstnieje(xx.nrEwid, xx.typUmowy, xx.nrUmowy, xx.dataKary))
						{
							if (checkBoxDouble.Checked) xx.Dopisz();
						}
						else result = xx.Dopisz() && result;
					}
					catch (Exception ex2)
					{
						plikLog.WriteLine(DoBledu("KOP-KARY / kpKOPKary - Dopisz"));
						plikLog.WriteLine("kpKOPKary - " + opis + " " + uwagi);
						string e2 = ex2.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
						plikLog.WriteLine(e2);
					}
				}
			}
			catch (Exception ex1)
			{
				plikLog.WriteLine(DoBledu("KOP-KARY / kpKOPKary " + opis));
				plikLog.WriteLine(ex1.Message);
				result = false;
			}
			return result;
		}
		#endregion DPM

		#region KOP NAGRODY
		/// <summary>
		/// Imports award rows (NAGRODY). It is the same as the penalty import apart from the field
		/// names: fixed kind 'I', amount 0, and one contract lookup on the award date.
		/// </summary>
		public bool GenerKPKOPNagrody(WierszTabeli rowKop, XKOP xkop)
		{
			bool result = true;
			string opis = "";
			string uwagi = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

			try
			{
				WierszTabeli[] tab = ZwrocWierszeZTabeli("NAGRODY", 1, 4, rowKop.ColS(1), rowKop.ColS(60), false);
				if (tab == null) return result;

				foreach (WierszTabeli row in tab)
				{
					opis = "NAGRODY -linia" + row.ColS(0) + " ";

					DateTime dataTmp = minData();
					KPKOPNagrody xx = new KPKOPNagrody();
					xx.nrEwid = xkop.nrEwid;
					xx.typUmowy = '1';
					if (!DateTime.TryParse(row.ColD(3), out dataTmp)) dataTmp = minData();
					xx.nrUmowy = DajUmoweTyp1(xkop.nrEwid, dataTmp);
					xx.dataNagrody = dataTmp;
					xx.rodzajNagrody = 'I';
					xx.kodNagrody = row.ColS(2);
					xx.kwota = 0;
					xx.uzasadnienie = "";
					xx.oper = oper;
					xx.dataCzas = DateTime.Now;
					uwagi = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);

					try
					{
						// As with penalties, the key is contract plus date only, so same-day
						// awards collapse into one record.
						if (KPKOPNagrody.CzyIstnieje(xx.nrEwid, xx.typUmowy, xx.nrUmowy, xx.dataNagrody))
						{
							if (checkBoxDouble.Checked) xx.Dopisz();
						}
						else result = xx.Dopisz() && result;
					}
					catch (Exception ex2)
					{
						plikLog.WriteLine(DoBledu("KOP-NAGRODY / kpKOPNagrody - Dopisz"));
						plikLog.WriteLine("kpKOPNagrody - " + opis + " " + uwagi);
						string e2 = ex2.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
						plikLog.WriteLine(e2);
					}
				}
			}
			catch (Exception ex1)
			{
				plikLog.WriteLine(DoBledu("KOP-NAGRODY / kpKOPnagrody " + opis));
				plikLog.WriteLine(ex1.Message);
				result = false;
			}
			return result;
		}
		#endregion DPM

		#region KPKHP - czyli UMOPRACE i HISTORIA (Płace) - tworzymy historię
		/// <summary>
		/// Builds the employment history from the HISTORIA rows, one record per contract number and
		/// change date. The matching UMOPRACE row supplies the payment place. The xnagobew header
		/// decides how the workplace symbol is converted.
		/// </summary>
		public bool GenerKPKHP(WierszTabeli rowKop, XKOP xkop, XNagObEw xnagobew)
		{
			bool result = true;
			string opis, uwagi;
			string nzzw = "HISTORIA";
			opis = "";
			uwagi = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);
			string tmp;
			DateTime dataTmp;

			try
			{
				WierszTabeli[] tabHIS = ZwrocWierszeZTabeli(nzzw, 1, 33, rowKop.ColS(1), rowKop.ColS(60), false);
				if (tabHIS == null) return result;
				// tabUM may be null here. In that case the payment place below stays empty.
				WierszTabeli[] tabUM = ZwrocWierszeZTabeli("UMOPRACE", 1, 15, rowKop.ColS(1), rowKop.ColS(60), false);

				foreach (WierszTabeli rowHIS in tabHIS)
				{
					opis = nzzw + " -linia " + rowHIS.ColS(0) + " ";

					KPKHP xx = new KPKHP();
					xx.nrEwid = xkop.nrEwid;
					xx.typUmowy = '1';
					// The contract number must parse as an integer. Values below 1 skip the row,
					// but a non-numeric value throws outside the inner try, so the outer catch
					// ends the whole loop and returns false.
					xx.nrUmowy = rowHIS.ColS(2);

					// Jak numer umowy jest ujemny - a takie przypadki były
					if (int.Parse(xx.nrUmowy) < 1)
					{
						continue;	
					}

					// The existence check comes before any other mapping, so a row that is already
					// imported costs no dictionary lookups.
					xx.dataZmiany = rowHIS.ColDD(4);

					if (KPKHP.CzyIstnieje(xx.nrEwid, xx.typUmowy, xx.nrUmowy, xx.dataZmiany))
					{
						continue;
					}

					xx.typZmiany = rowHIS.ColC(3);
					xx.kodUmowy = rowHIS.ColS(21);
					if (rowHIS.ColDDNull(5) != null) xx.dataUmowy = rowHIS.ColDD(5);
					if (rowHIS.ColDDNull(9) != null) xx.dataWazn = rowHIS.ColDD(9);
					if (rowHIS.ColDDNull(8) != null) xx.dataZakoncz = rowHIS.ColDD(8);

					// The length dlSymbUzyt is passed only when the header's typSymb is 'N'. In
					// every other case it is 0.
					xx.zaklad = Konwersja_Zaklad(rowHIS.ColS(11), xnagobew.typSymb == 'N' ? xnagobew.dlSymbUzyt : 0);
					xx.komorka = rowHIS.ColS(13);
					xx.stanowPr = rowHIS.ColS(15);
					xx.sysWynagr = rowHIS.ColS(18);
					xx.kalendarz = rowHIS.ColI(28);
					
					string nzSkl = "";
					// The suspension code is looked up only for a non-empty column 24. The
					// suspension dates in columns 6 and 7 are copied either way. The component
					// name returned in nzSkl is not used.
					if (rowHIS.ColS(24) != "") 
						xx.kodZawiesz = Daj_KodSkladnika(rowHIS.ColS(24), out nzSkl);
					xx.dZawieszOd = rowHIS.ColDD(6);
					xx.dZawieszDo = rowHIS.ColDD(7);
					// The dismissal code goes through Daj_KodSkladnika even when column 25 is
					// empty.
					xx.kodZwoln = Daj_KodSkladnika(rowHIS.ColS(25), out nzSkl);

					// Column 17 is padded to six characters and split after the third, so "001001"
					// becomes "001/001" and "1" becomes "1  /   ". PadRight guarantees
					// Substring(0, 3) cannot fail.
					tmp = rowHIS.ColS(17, true).PadRight(6);
					xx.etat = tmp.Substring(0, 3) + "/" + tmp.Substring(3);
					
					tmp = "";
					// Linear search for the contract row with the same number in column 2. The
					// first match gives the payment place from column 14. If nothing matches, it
					// stays "".
					if (tabUM!=null)
					{
						foreach (WierszTabeli rowUM in tabUM)
						{
							if (rowUM.ColS(2) == xx.nrUmowy)
							{
								tmp = rowUM.ColS(14);
								break;
							}
						}
					}
					xx.miejsceWypl = tmp;
					xx.miejscePracy = rowHIS.ColS(14);

					// Uzupelniamy nazwy zakladu i słowników
					xx.nzZaklad = rowHIS.ColS(34);
					xx.nzKomorka = rowHIS.ColS(14);
					xx.nzStanowPr = rowHIS.ColS(16);
					xx.nzSysWynagr = rowHIS.ColS(19);
					// The short names are filled only when the dictionary returns an object. An
					// unknown code leaves the name at the object's default.
					KPSlKalen xxKal = KPSlKalen.DajObiekt(xx.kalendarz);
					if (xxKal != null)
						xx.nzKalendarz = xxKal.nazwaSkr;
					KPSlMWyp xxMWyp = KPSlMWyp.DajObiekt(xx.miejsceWypl);
					if (xxMWyp != null)
						xx.nzMiejsceWypl = xxMWyp.nazwaSkr;


					xx.oper = oper;
					xx.dataCzas = DateTime.Now;
					uwagi = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);
					
					try
					{
						result = xx.Dopisz() && result;
					}
					catch (Exception ex2)
					{
						plikLog.WriteLine(DoBledu(nzzw + " / KPHP - Dopisz"));
						plikLog.WriteLine("KPHP - " + opis + " " + uwagi);
						string e2 = ex2.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
						plikLog.WriteLine(e2);
					}
				}
			}
			catch (Exception ex1)
			{
				plikLog.WriteLine(DoBledu(nzzw + " / KPHP " + opis));
				plikLog.WriteLine(ex1.Message);
				result = false;
			}
			return result;
		}
		#endregion DPM

		#region XKopBank
		/// <summary>
		/// Adds the person's bank account, taken from source column 55 or, when zFK is set, from
		/// konto. Accounts that are empty, contain '-', have no bank found, or fail the NRB check
		/// are skipped with true, because a missing account is not treated as an import failure.
		/// </summary>
		public bool GenerXKopBank(WierszTabeli rowKop, XKOP xkop, bool zFK = false, string konto = "")
		{
			bool result = true;
			string opis, uwagi;
			string rach = "";
			// A failure reading column 55 is swallowed, leaving an empty account and an early
			// return.
			try { rach = rowKop.ColS(55); }
			catch { };
			if (zFK) rach = konto;

			string nzzw = "KOP";
			opis = "";
			try
			{
				
				if (rach.Trim() == "") return true;
				// DajBank takes the account by ref and may rewrite it. The checks after this line
				// work on the value it leaves.
				if (rach.Contains("-") || DajBank(ref rach) == "") return true;

				opis = nzzw + " -linia " + rowKop.ColS(0) + " ";

				XKOPBank xx = new XKOPBank();
				xx.nrEwid = xkop.nrEwid;
				xx.sySlow = xkop.sySlow;
				xx.kodSklad = null;

				xx.rachunek = rach;
				// This second call works on the account already passed through DajBank once, and
				// its return fills nrBanku.
				xx.nrBanku = DajBank(ref xx.rachunek);
				xx.syWaluty = "PLN";
				xx.syKraj = "PL";
				xx.priorytet = 0;
				xx.zLStKwota = 0;
				xx.zlStProc = 100;
				xx.nazwaRach = xkop.nazwisko + " " + xkop.imie1;
				try
				{
					// The start date comes from the person's first contract. If the lookup throws,
					// the default DateTime stays, and its year below 1900 is replaced by minData()
					// in the next step.
					xx.odDnia = KPKUPiC.DajPierwszaDateUmowyOPracePracownika(xkop.nrEwid);
				}
				catch { }; // bo moze nie byc rekordu
				if (xx.odDnia.Year < 1900) xx.odDnia = minData();
				xx.oper = oper;
				xx.dataCzas = DateTime.Now;

				uwagi = "";
				try
				{
					uwagi = xkop.nazwisko + " " + xkop.imie1 + " " + rowKop.ColS(1) + " / " + rowKop.ColS(60);
				}
				catch { };

				// An invalid number is only logged. The method still returns true, and no bank or
				// account record is written.
				if (!ZweryfikujNRB_PL(rach))
				{
					plikLog.WriteLine("XKopBank - " + opis + " " + uwagi);
					plikLog.WriteLine("Niepoprawny numer konta bankowego ");
					return true;
				}

				// An unknown bank number gets a dictionary entry built from column 54. A failure
				// there is ignored, and the account write is still attempted.
				if (!XSlBank.CzyIstnieje(xx.nrBanku))
				{
					XSlBank xxxSlBank = new XSlBank(xx.nrBanku, xx.syKraj, rowKop.ColS(54), "", rowKop.ColS(54, 35),
						 "99BBBBBBBB9999999999999999", xx.nrBanku, "", 0, "", "", oper, DateTime.Now.Date);

					try
					{
						xxxSlBank.Dopisz();
					}
					catch { };
				}


				try
				{
					// The account key is person, dictionary and account number, so a second
					// account for the same person is added as a new record.
					if (XKOPBank.CzyIstnieje(xx.nrEwid, xx.sySlow, xx.rachunek))
					{
						if (checkBoxDouble.Checked) xx.Dopisz();
					}
					else result = xx.Dopisz() && result;

				}
				catch (Exception ex2)
				{
					plikLog.WriteLine(DoBledu(nzzw + " / XKopBank - Dopisz"));
					plikLog.WriteLine("XKopBank - " + opis + " " + uwagi);
					string e2 = ex2.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
					plikLog.WriteLine(e2);
				}
			}
			catch (Exception ex1)
			{
				plikLog.WriteLine(DoBledu(nzzw + " / XKopBank " + opis));
				plikLog.WriteLine(ex1.Message);
				result = false;
			}
			return result;
		}
		#endregion DPM

		#region XKoPRodzina
		/// <summary>
		/// Imports family members for persons whose status does not start with "A", and returns
		/// true at once for those that do. The RODZINA rows are matched only on source column 1,
		/// with an empty second key.
		/// </summary>
		public bool GenerXKopRodzina(WierszTabeli rowKop, XKOP xkop)
		{
			if (xkop.status.StartsWith("A")) return true;
			bool result = true;
			string opis;
			string pok = "";
			string uwagi;

			string nzzw = "RODZINA";
			opis = "";

			try
			{
				WierszTabeli[] tab = ZwrocWierszeZTabeli(nzzw, 1, 0, rowKop.ColS(1), "", false);
				if (tab == null) return result;
				
				opis = nzzw + " -linia " + rowKop.ColS(0) + " ";

				// Ordinal numbers start at 1 and follow the source row order. The existence check
				// uses this number, so a rerun over unchanged rows matches the same records.
				int lp = 1;
				foreach (WierszTabeli rowRod in tab)
				{
					XKOPRodzina xx = new XKOPRodzina();
					xx.nrEwid = xkop.nrEwid;
					xx.sySlow = xkop.sySlow;
					xx.lpCzR = lp++;

					pok = rowRod.ColS(8).ToUpper().Trim();
					// After upper-casing and trimming, "D" gives kinship "01" and the flag 'T',
					// and "W" gives "10" and 'N'. Any other value gives an empty code and 'N'.
					xx.kodPokrew = pok == "D" ? "01" : pok == "W" ? "10" : "";
					xx.nazwisko = rowRod.ColS(2);
					xx.imie1 = rowRod.ColS(3);
					xx.imie2 = "";
					xx.pesel = rowRod.ColS(4);
					xx.nIP = rowRod.ColS(5);
					xx.dataUrodz = rowRod.ColDD(7);
					xx.innyAdresZam = false;
					xx.czyUtrzymOsUbezp = pok=="D" ? 'T' : 'N';
					xx.czyWspGospDom = 'T';
					xx.typDokum = "";
					xx.nrDokum = "";
					xx.adStKod = "";
					xx.adStUlica = "";
					xx.adStNrDomu = "";
					xx.adStNrMiesz = "";
					xx.kodStNiepelnospr = '0';
					xx.czyUbezpZUS = false;
					xx.oper = oper;
					xx.dataCzas = DateTime.Now;
					uwagi = "";
					uwagi = xx.nazwisko + " " + xx.imie1;

					try
					{
						// An existing ordinal is overwritten only when checkBoxDouble is ticked,
						// and that call's result does not affect the return value.
						if (XKOPRodzina.CzyIstnieje(xx.sySlow, xx.nrEwid, xx.lpCzR))
						{
							if (checkBoxDouble.Checked) xx.Dopisz();
						}
						else result = xx.Dopisz() && result;

					}
					catch (Exception ex2)
					{
						plikLog.WriteLine(DoBledu(nzzw + " / XKopRodzina - Dopisz"));
						plikLog.WriteLine("XKopRodzina - " + opis + " " + uwagi);
						string e2 = ex2.Message.Replace("Cannot insert duplicate key in object", "Rekord istnieje w tabeli");
						plikLog.WriteLine(e2);
					}
				}
			}
			catch (Exception ex1)
			{
				plikLog.WriteLine(DoBledu(nzzw + " / XKoprodzina " + opis));
				plikLog.WriteLine(ex1.Message);
				result = false;
			}
			return result;
		}
		#endregion DPM
		#endregion KOP
	}
}
