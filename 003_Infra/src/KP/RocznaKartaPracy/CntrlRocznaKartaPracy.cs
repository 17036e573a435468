/*
 * Builds the data for an employee's annual work-time card and absence summary for a chosen year
 * and organisational unit, and opens the print form for it. The entry point checks a permission
 * and makes sure the print definition and its parameters are registered. It then hands the
 * controller to the form. All state lives in the shared dataset robKOP. UtworzROBKOP must fill its
 * RobKOP table with one row per selected contract before OtworzKartyPracy generates missing time
 * records and DrukujKartyPracy builds twelve monthly CzPracy rows per contract plus the yearly
 * CzAbsRok absence totals.
 */
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Kadry.KPZATR;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.KP.Slowniki;
using Infra.Standardy;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Wydruki.Podstawy;

namespace Infra.KP.RocznaKartaPracy
{
    /// <summary>
    /// The caller sets the report filter in the public fields before any build method runs. robKOP
    /// is created once per controller and reused, so the build methods clear RobKOP, CzPracy and
    /// CzAbsRok before refilling them, while TypyAbsencji is only ever appended to.
    /// </summary>
    [InfraExecutable("Infra", "Wydruk rocznej karty pracy")]
    [DbVersion(2,47)]
    public class CntrlRocznaKartaPracy
    {
	    /// <summary>
	    /// vDataOd and vDataDo bound the contract search in UtworzROBKOP. OtworzKartyPracy uses
	    /// only their month numbers, combined with vRok; if the start month is later than the end
	    /// month, no month is processed there.
	    /// </summary>
	    public DateTime vDataOd;
	    public DateTime vDataDo;
	    /// <summary>
	    /// When empty, each contract's unit must instead be found in vListaKomorek; otherwise only
	    /// contracts whose unit equals this symbol are kept.
	    /// </summary>
	    public string vKomorka;
        /// <summary>
        /// Year of the card; every monthly range and the 31 December cut-off for working-conditions
        /// changes are built from it.
        /// </summary>
        public int vRok;
        /// <summary>
        /// Passed to the contract and working-conditions lookups as the contract kind filter.
        /// </summary>
        public char vPodstDodat;
        public List<KPSlKOrg> vListaKomorek;

	    /// <summary>
	    /// Permission context, also handed to every helper controller created in this class.
	    /// </summary>
	    public Uprawnienia upr = null;
        public DSRocznaKartaPracy robKOP = new DSRocznaKartaPracy();

        public CntrlRocznaKartaPracy(Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>
        /// Returns a fresh controller on each call, so callers never share dataset state.
        /// </summary>
        public static CntrlRocznaKartaPracy DajUchwyt(Uprawnienia upr)
        {
            return new CntrlRocznaKartaPracy(upr);
        }
        
        /// <summary>
        /// Shows the form only when the HR/PULPITM/WYDRUKI/POKAZ right is granted. The print
        /// registration runs first, so the form finds its definition and parameters even on first
        /// use.
        /// </summary>
        [InfraExecutable("NKP", "Wydruk rocznej karty pracy")]
        [InfraPerm("HR", "PULPITM", "WYDRUKI")]
	    public void RocznaKartaPracyWydruk()
        {
            if (this.upr.CzyUprawniony("HR", "PULPITM", "WYDRUKI", "POKAZ"))
            {
    		    this.SprawdzWpisy();

    		    FrmRocznaKartaPracyWydruk frm = new FrmRocznaKartaPracyWydruk(this);
    		    frm.ShowDialog();            
            }
            else
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }

	    /// <summary>
	    /// Registers print "KP-RK-RABS" for language PL and module NKP if it is absent. The first
	    /// block of parameters is guarded only by the existence of "10CzyLogo": if that one exists,
	    /// none of the others in the block is checked or added. "20LegStr1" and "30LegStrO" have
	    /// their own checks, so they are added even where the block already exists. All parameters
	    /// get identical values apart from their group and name.
	    /// </summary>
	    private void SprawdzWpisy()
	    {
		    if (!XWydrukiWykJez.CzyIstnieje("PL", "NKP", "KP-RK-RABS"))
		    {
			    XWydrukiWykJez wdWykJez = new XWydrukiWykJez();
			    wdWykJez.czyTlumacz = false;
			    wdWykJez.czyWydrukZListy = false;
			    wdWykJez.kluczUprawnienie ="HR-PULPITM-WYDRUKI-POKAZ";
			    wdWykJez.nazwaMetody = "";
			    wdWykJez.opis512 = "";
			    wdWykJez.plikDLL = "";
			    wdWykJez.sciezkaKlasy = "";
			    wdWykJez.syJezyka = "PL";
			    wdWykJez.symbolModulu = "NKP";
			    wdWykJez.symbolWydruku = "KP-RK-RABS";
			    wdWykJez.tytul1 = "-";
			    wdWykJez.tytulSkrot = "Roczna karta absencji";
			    wdWykJez.tytul2 = wdWykJez.tytul3 = wdWykJez.tytul4 = "";
			    wdWykJez.wersjaOd = "1.0";

			    wdWykJez.Dopisz();
		    }

		    if (!XWydrukiPar.CzyIstnieje("Instalacja", "PL", "NKP", "KP-RK-RABS", "10CzyLogo"))
		    {
			    var wdWykPar = new XWydrukiPar("Instalacja", "PL", "NKP", "KP-RK-RABS", "ST10", "10CzyLogo", 'L', "", "F", "", true, "", "Instalacja", DateTime.Today, "Instalacja", DateTime.Today);
			    wdWykPar.Dopisz();

			    wdWykPar = new XWydrukiPar("Instalacja", "PL", "NKP", "KP-RK-RABS", "ST10", "20NPStr1", 'L', "", "F", "", true, "", "Instalacja", DateTime.Today, "Instalacja", DateTime.Today);
			    wdWykPar.Dopisz();

			    wdWykPar = new XWydrukiPar("Instalacja", "PL", "NKP", "KP-RK-RABS", "ST10", "30NSStr1", 'L', "", "F", "", true, "", "Instalacja", DateTime.Today, "Instalacja", DateTime.Today);
			    wdWykPar.Dopisz();

			    wdWykPar = new XWydrukiPar("Instalacja", "PL", "NKP", "KP-RK-RABS", "ST10", "40AdrStr1", 'L', "", "F", "", true, "", "Instalacja", DateTime.Today, "Instalacja", DateTime.Today);
			    wdWykPar.Dopisz();

			    wdWykPar = new XWydrukiPar("Instalacja", "PL", "NKP", "KP-RK-RABS", "ST20", "10NPStrN", 'L', "", "F", "", true, "", "Instalacja", DateTime.Today, "Instalacja", DateTime.Today);
			    wdWykPar.Dopisz();

			    wdWykPar = new XWydrukiPar("Instalacja", "PL", "NKP", "KP-RK-RABS", "ST20", "20NSStrN", 'L', "", "F", "", true, "", "Instalacja", DateTime.Today, "Instalacja", DateTime.Today);
			    wdWykPar.Dopisz();

			    wdWykPar = new XWydrukiPar("Instalacja", "PL", "NKP", "KP-RK-RABS", "ST20", "30AdrStrN", 'L', "", "F", "", true, "", "Instalacja", DateTime.Today, "Instalacja", DateTime.Today);
			    wdWykPar.Dopisz();

			    wdWykPar = new XWydrukiPar("Instalacja", "PL", "NKP", "KP-RK-RABS", "ST20", "40OpisKol", 'L', "", "F", "", true, "", "Instalacja", DateTime.Today, "Instalacja", DateTime.Today);
			    wdWykPar.Dopisz();

			    wdWykPar = new XWydrukiPar("Instalacja", "PL", "NKP", "KP-RK-RABS", "ST20", "50TytPelny", 'L', "", "F", "", true, "", "Instalacja", DateTime.Today, "Instalacja", DateTime.Today);
			    wdWykPar.Dopisz();

			    wdWykPar = new XWydrukiPar("Instalacja", "PL", "NKP", "KP-RK-RABS", "ST20", "60TytulSkr", 'L', "", "F", "", true, "", "Instalacja", DateTime.Today, "Instalacja", DateTime.Today);
			    wdWykPar.Dopisz();

			    wdWykPar = new XWydrukiPar("Instalacja", "PL", "NKP", "KP-RK-RABS", "ST20", "70NrKol", 'L', "", "F", "", true, "", "Instalacja", DateTime.Today, "Instalacja", DateTime.Today);
			    wdWykPar.Dopisz();

			    wdWykPar = new XWydrukiPar("Instalacja", "PL", "NKP", "KP-RK-RABS", "ST30", "10DrLeg", 'L', "", "F", "", true, "", "Instalacja", DateTime.Today, "Instalacja", DateTime.Today);
			    wdWykPar.Dopisz();

			    wdWykPar = new XWydrukiPar("Instalacja", "PL", "NKP", "KP-RK-RABS", "ST30", "20DrLeg", 'L', "", "F", "", true, "", "Instalacja", DateTime.Today, "Instalacja", DateTime.Today);
			    wdWykPar.Dopisz();

			    wdWykPar = new XWydrukiPar("Instalacja", "PL", "NKP", "KP-RK-RABS", "ST30", "30DrLeg", 'L', "", "F", "", true, "", "Instalacja", DateTime.Today, "Instalacja", DateTime.Today);
			    wdWykPar.Dopisz();
		    }

		    if (!XWydrukiPar.CzyIstnieje("Instalacja", "PL", "NKP", "KP-RK-RABS", "20LegStr1"))
		    {
			    var wdWykPar = new XWydrukiPar("Instalacja", "PL", "NKP", "KP-RK-RABS", "ST30", "20LegStr1", 'L', "", "F", "", true, "", "Instalacja", DateTime.Today, "Instalacja", DateTime.Today);
			    wdWykPar.Dopisz();
		    }
		    if (!XWydrukiPar.CzyIstnieje("Instalacja", "PL", "NKP", "KP-RK-RABS", "30LegStrO"))
		    {
			    var wdWykPar = new XWydrukiPar("Instalacja", "PL", "NKP", "KP-RK-RABS", "ST30", "30LegStrO", 'L', "", "F", "", true, "", "Instalacja", DateTime.Today, "Instalacja", DateTime.Today);
			    wdWykPar.Dopisz();
		    }
	    }


	    /// <summary>
	    /// Adds one absence type row keyed by type, employee number, contract kind and contract
	    /// number. A repeated key is ignored, so the name given first stays. The only caller
	    /// swallows exceptions thrown here, including those from a failed name lookup.
	    /// </summary>
	    private void DopiszTypAbsencji(string pTypSkl, string pNazwaSkr, int pNrEwid, string pPodstDodat, string pNrUmowy)
	    {
		    //Czy juz jest
		    DSRocznaKartaPracy.TypyAbsencjiRow wTypA = robKOP.TypyAbsencji.FindByTypSkPlNrEwidPodstDodatNrUmowy(pTypSkl, pNrEwid, pPodstDodat, pNrUmowy);
		    if (wTypA != null) return;

		    wTypA = robKOP.TypyAbsencji.NewTypyAbsencjiRow();
		    wTypA.TypSkPl = pTypSkl;
		    wTypA.NazwaSkr = pNazwaSkr;
		    wTypA.NrEwid = pNrEwid;
		    wTypA.PodstDodat = pPodstDodat;
		    wTypA.NrUmowy = pNrUmowy;

		    robKOP.TypyAbsencji.AddTypyAbsencjiRow(wTypA);
	    }

        /// <summary>
        /// Rebuilds RobKOP from contracts valid between vDataOd and vDataDo. For each contract, the
        /// latest position record on or before vDataDo decides the unit. Contracts with no such
        /// record, or outside the chosen unit, are skipped. With pDruk true the contract number is
        /// stored empty, so DopiszROBKOP's key keeps only the first contract per employee and kind;
        /// with false, each contract number gets its own row.
        /// </summary>
        public void UtworzROBKOP(bool pDruk)
        {
            DateTime wDataO = vDataOd;
		DateTime wDataD = vDataDo;

		robKOP.RobKOP.Clear();

		DataTable wTabUmowy = KPKUPiC.DajWazneUmowyWOkresie(wDataO, wDataD, vPodstDodat);
		foreach (DataRow wRow in wTabUmowy.Rows)
		{
			KPKUPiC w = KPKUPiC.DataRow2KPKUPiC(wRow);
			//ustalenie komórki zatrudnienia dla umowy w okresie - musi byc z komorki wybranej przez uzytkownika
                    KPKHP wKomorka = KPKHP.DajObiektOstatniPrzedDataTylkoUA(w.nrEwid, w.typUmowy, w.nrUmowy, wDataD);
                    if (wKomorka != null)
                    {
					    // Default position text is "od: <change date> - <etat>" taken from that
					    // single record.
					    string etat = "od: " + wKomorka.dataZmiany.ToString("dd.MM.yyyy") + " - " + wKomorka.etat;
					    //jesli wydruk ustal etat na koniec roku
					    if (pDruk && wKomorka.dataZmiany.Year >= vRok)
					    {
						    // For print, when the record dates from vRok or later, the text is
						    // rebuilt from the working-conditions changes up to 31 December of
						    // vRok. Changes from later years are skipped, and a change is listed
						    // only when its etat differs from the one listed before it. For
						    // example, changes with etat A, A, B yield "od: d1 - A, od: d3 - B".
						    etat = "";
						    var warunki = KPKHP.DajZmianyWarunkowZatrudnienia(wKomorka.nrEwid, wKomorka.typUmowy, vPodstDodat, new DateTime(vRok,12,31));
						    string wcz = "";
						    for (int wi = 0; wi < warunki.Length; wi++)
						    {
							    if (warunki[wi].DataZmiany.Year <= vRok && wcz != warunki[wi].Etat)
							    {
								    wcz = warunki[wi].Etat;
								    etat += (etat == "" ? "" : ", ") + "od: " + warunki[wi].DataZmiany.ToString("dd.MM.yyyy") + " - " + warunki[wi].Etat;
							    }
						    }
					    }

					    // Uses List.Contains, so matching against vListaKomorek follows KPSlKOrg's
					    // equality.
					    if ((vKomorka.Length > 0 && vKomorka == wKomorka.komorka) ||
						    (vKomorka.Length == 0 && vListaKomorek.Contains(KPSlKOrg.DajObiekt(XKPConst.SymbolSlKOrg, wKomorka.komorka))))
					    {

						    DateTime wDataOd = w.dataUmowyOd;
						    DateTime wDataDo;
						    // End date choice, with any year before 1900 treated as unset. Neither
						    // date set gives DateTime.MaxValue, an open end. Only the termination
						    // date set gives that date, and only the planned end set gives the
						    // planned end. Both set gives the termination date, so a planned end
						    // of 31 December with termination on 30 June yields 30 June.
						    if (w.dataUmowyDo.Year < 1900 && w.dataZakoncz.Year < 1900)
							    wDataDo = DateTime.MaxValue;
						    else
							    if (w.dataZakoncz.Year > 1900 && w.dataUmowyDo.Year < 1900)
								    wDataDo = w.dataZakoncz;
							    else
								    if (w.dataZakoncz.Year < 1900 && w.dataUmowyDo.Year > 1900)
									    wDataDo = w.dataUmowyDo;
								    else
									    wDataDo = w.dataZakoncz;

						    if (pDruk)
							    this.DopiszROBKOP(wKomorka.nrEwid, wKomorka.typUmowy.ToString(), "", wKomorka.komorka, w.podstDodat.ToString(), wDataOd, wDataDo, w.kodUmowy, etat);
						    else
							    this.DopiszROBKOP(wKomorka.nrEwid, wKomorka.typUmowy.ToString(), wKomorka.nrUmowy, wKomorka.komorka, w.podstDodat.ToString(), wDataOd, wDataDo, w.kodUmowy, etat);
					    }
				    }
		}
	    }

	    /// <summary>
	    /// Adds one RobKOP row unless a row already exists with the same employee number, contract
	    /// kind and contract number. The name reads as surname and first name, plus ", second name"
	    /// when one exists.
	    /// </summary>
	    public void DopiszROBKOP(int pNrEwid, string pTypUmowy, string pNrUmowy, string pKomorka, string pPodstDodat, DateTime pDataOd, DateTime pDataDO, string pKodUmowy, string pEtat)
	    {
		    DSRocznaKartaPracy.RobKOPRow wROBKOP = robKOP.RobKOP.FindByNrEwidPodstDodatNrUmowy(pNrEwid, pPodstDodat, pNrUmowy);
		    if (wROBKOP != null) return;

            XKOP opE = XKOP.DajObiekt("XKP", pNrEwid);

		    wROBKOP = robKOP.RobKOP.NewRobKOPRow();
		
		    wROBKOP.NrEwid = pNrEwid;
		    wROBKOP.TypUmowy = pTypUmowy;
		    wROBKOP.NrUmowy = pNrUmowy;
		    wROBKOP.Komorka = pKomorka;
		    wROBKOP.PodstDodat = pPodstDodat;
		    wROBKOP.DataUmowyOd = pDataOd;
		    wROBKOP.DataUmowyDo = pDataDO;
		    wROBKOP.Etat = pEtat;
		    wROBKOP.KodUmowy = pKodUmowy;
		    wROBKOP.NazwiskoImie = opE.nazwisko + " " + opE.imie1 + (opE.imie2.Length > 0 ? ", " + opE.imie2 : "");

		    wROBKOP.Rok = this.vRok;
		    // The format uses "HH", a 24-hour clock.
		    wROBKOP.DataCzas = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
		    // An end year above 3000, as produced by DateTime.MaxValue in UtworzROBKOP, prints as
		    // an open range ending in "-".
		    wROBKOP.UmowaOdDo = pDataOd.ToString("dd.MM.yyyy") + "-" + (pDataDO.Year > 3000 ? "" : pDataDO.ToString("dd.MM.yyyy"));
		
		    robKOP.RobKOP.Rows.Add(wROBKOP);
	    }

	    /// <summary>
	    /// Makes sure time-record entries exist before the card is built. The months are all
	    /// twelve, or vDataOd.Month to vDataDo.Month when calyRok is false. In each month, every
	    /// RobKOP contract overlapping the month is clipped to it. When no time records exist for
	    /// that employee, contract type and number in the clipped range, the schedule controller
	    /// generates them. A contract starting on the 15th therefore has its first month checked
	    /// only from the 15th.
	    /// </summary>
	    public void OtworzKartyPracy(bool calyRok = true)
	    {
		    int wMiesiacOd = 1;
		    int wMiesiacDo = 12;

		    if (!calyRok)
		    {
			    wMiesiacOd = vDataOd.Month;
			    wMiesiacDo = vDataDo.Month;
		    }

		    for (int wMies = wMiesiacOd; wMies <= wMiesiacDo; wMies++)
		    {
			    DateTime wP1 = new DateTime(this.vRok, wMies, 1);
			    // Last day of the month is the first day plus one month minus one day, so a
			    // leap-year February ends on the 29th.
			    DateTime wP2 = new DateTime(this.vRok, wMies, 1).AddMonths(1).AddDays(-1);
			    foreach (DSRocznaKartaPracy.RobKOPRow w in robKOP.RobKOP.Rows)
			    {
				    if (w.DataUmowyDo >= wP1 && w.DataUmowyOd <= wP2)
				    {
					    DateTime wDataO = w.DataUmowyOd > wP1 ? w.DataUmowyOd : wP1;
					    DateTime wDataD = w.DataUmowyDo < wP2 ? w.DataUmowyDo : wP2;

					    // TypUmowy is stored as a string, so its first character recovers the char
					    // type code.
					    var wtCP = KPCzPEwid.DajWierszeNrEwidTypUmowyNrUmowyDataOdDo(w.NrEwid, w.TypUmowy[0], w.NrUmowy, wDataO, wDataD);
					    if (wtCP == null || wtCP.Rows.Count == 0)
					    {
						    CntrlHarmonogramy harmoCntrl = new CntrlHarmonogramy(upr);
						    harmoCntrl.KPEKP_CZEWID_Generuj(new UmowaIdentyfikator(w.NrEwid, w.TypUmowy[0], w.NrUmowy), wDataO, wDataD, null, null);
					    }
				    }
			    }
		    }
	    }

	    /// <summary>
	    /// Reports progress once per RobKOP row and clears CzPracy and CzAbsRok before rebuilding
	    /// them. For every contract it creates twelve CzPracy rows. Each row is blanked and zeroed,
	    /// filled by ObliczGodziny and converted by ZamienNaGodzMin before it is added. CzAbsRok
	    /// rows are created inside ObliczGodziny and keep accumulating across the months.
	    /// </summary>
	    public void DrukujKartyPracy(IRaportPostepu reporter)
	    {
		    reporter.RaportPoczatekPracyEx(robKOP.RobKOP.Count);

		    robKOP.CzPracy.Clear();
		    robKOP.CzAbsRok.Clear();


		    foreach (DSRocznaKartaPracy.RobKOPRow w in robKOP.RobKOP.Rows)
		    {
			    reporter.RaportWiadomoscEx(w.IsNazwiskoImieNull() ? "" : w.NazwiskoImie);

			    for (short wMies = 1; wMies <= 12; wMies++)
			    {
				    var wCP = robKOP.CzPracy.NewCzPracyRow();
				    wCP.NrEwid = w.NrEwid;
				    wCP.PodstDodat = w.PodstDodat;
				    wCP.Mies = wMies;
				    wCP.Rok = this.vRok;
				    // Day d sits at column 2+d for regular hours, 37+d for overtime, 72+d for duty
				    // and 107+d for the absence type. These four loops therefore blank days 1 to
				    // 31 of each grid and leave the columns between the grids alone.
				    for (int wi = 3; wi < 34; wi++)
				    {
					    wCP[wi] = "";
				    }
				    for (int wi = 38; wi < 69; wi++)
				    {
					    wCP[wi] = "";
				    }
				    for (int wi = 73; wi < 104; wi++)
				    {
					    wCP[wi] = "";
				    }

				    for (int wi = 108; wi < 139; wi++)
				    {
					    wCP[wi] = "";
				    }


				    // Per grid, Dz32 collects czasPracy, Dz33 czasPracy less godzSwiatNiedz (or
				    // all of it under system 'Z'), Dz34 godzSwiatNiedz and Dz35 godzNocne. For the
				    // absence grid only T4Dz32 is filled. All sums are kept as DecimalHM.
				    wCP.T1Dz32 = wCP.T1Dz33 = wCP.T1Dz34 = wCP.T1Dz35 = 0;
				    wCP.T2Dz32 = wCP.T2Dz33 = wCP.T2Dz34 = wCP.T2Dz35 = 0;
				    wCP.T3Dz32 = wCP.T3Dz33 = wCP.T3Dz34 = wCP.T3Dz35 = 0;
				    wCP.T4Dz32 = wCP.T4Dz33 = wCP.T4Dz34 = wCP.T4Dz35 = 0;
				    wCP.CzasPracyMies = 0;

				    ObliczGodziny(wMies, w, wCP);

				    // Must run exactly once per row and after all summing, because it turns the
				    // DecimalHM sums into InfraSqlHM.
				    ZamienNaGodzMin(wCP);

				    wCP.NrUmowy = w.NrUmowy;
				    robKOP.CzPracy.Rows.Add(wCP);
			    }

			    reporter.RaportPostepEx(1);
		    }

		    reporter.RaportKoniecPracyEx();
	    }

	    /// <summary>
	    /// Converts CzasPracyMies and the sixteen grid totals from DecimalHM to InfraSqlHM through
	    /// one reused WymiarCzasuHMS value. Running it twice on a row would read already converted
	    /// values as DecimalHM again.
	    /// </summary>
	    private void ZamienNaGodzMin(DSRocznaKartaPracy.CzPracyRow wCP)
	    {
		    WymiarCzasuHMS wCzas = default(WymiarCzasuHMS);
		    wCzas.DecimalHM = wCP.CzasPracyMies;
		    wCP.CzasPracyMies = wCzas.InfraSqlHM;

		    wCzas.DecimalHM = wCP.T1Dz32;
		    wCP.T1Dz32 = wCzas.InfraSqlHM;

		    wCzas.DecimalHM = wCP.T1Dz33;
		    wCP.T1Dz33 = wCzas.InfraSqlHM;

		    wCzas.DecimalHM = wCP.T1Dz34;
		    wCP.T1Dz34 = wCzas.InfraSqlHM;

		    wCzas.DecimalHM = wCP.T1Dz35;
		    wCP.T1Dz35 = wCzas.InfraSqlHM;

		    wCzas.DecimalHM = wCP.T2Dz32;
		    wCP.T2Dz32 = wCzas.InfraSqlHM;

		    wCzas.DecimalHM = wCP.T2Dz33;
		    wCP.T2Dz33 = wCzas.InfraSqlHM;

		    wCzas.DecimalHM = wCP.T2Dz34;
		    wCP.T2Dz34 = wCzas.InfraSqlHM;

		    wCzas.DecimalHM = wCP.T2Dz35;
		    wCP.T2Dz35 = wCzas.InfraSqlHM;

		    wCzas.DecimalHM = wCP.T3Dz32;
		    wCP.T3Dz32 = wCzas.InfraSqlHM;

		    wCzas.DecimalHM = wCP.T3Dz33;
		    wCP.T3Dz33 = wCzas.InfraSqlHM;

		    wCzas.DecimalHM = wCP.T3Dz34;
		    wCP.T3Dz34 = wCzas.InfraSqlHM;

		    wCzas.DecimalHM = wCP.T3Dz35;
		    wCP.T3Dz35 = wCzas.InfraSqlHM;

		    wCzas.DecimalHM = wCP.T4Dz32;
		    wCP.T4Dz32 = wCzas.InfraSqlHM;

		    wCzas.DecimalHM = wCP.T4Dz33;
		    wCP.T4Dz33 = wCzas.InfraSqlHM;

		    wCzas.DecimalHM = wCP.T4Dz34;
		    wCP.T4Dz34 = wCzas.InfraSqlHM;

		    wCzas.DecimalHM = wCP.T4Dz35;
		    wCP.T4Dz35 = wCzas.InfraSqlHM;

	    }

	    /// <summary>
	    /// Fills one month's CzPracy row for contract row w and updates that contract's CzAbsRok
	    /// rows. Time records of contract type '1' are read for the whole month without filtering
	    /// by w.NrUmowy. Rows not covered by a valid contract are dropped and duplicates merged.
	    /// Each remaining day is then written into the grid chosen by rodzajGodzin and added to
	    /// that grid's totals. Afterwards the month's absences, minus delegations, are marked day
	    /// by day and counted into CzAbsRok.
	    /// </summary>
	    private void ObliczGodziny(int pMies, DSRocznaKartaPracy.RobKOPRow w, DSRocznaKartaPracy.CzPracyRow wCP)
	    {
		    var wCntlA = new CntrlAbsencje(upr);
            DniGodzRobocze wDGR;
			
		    //wszystkie dane z czasu ewidencji - na okres
		    var tbCP = KPCzPEwid.DajWierszeNrEwidTypUmowyDataOdDo(w.NrEwid, '1', new DateTime(vRok, pMies, 1), new DateTime(vRok, pMies, 1).AddMonths(1).AddDays(-1));

			
		    //Usunac zbedne wiersze dla okresu umowy niewaznej
		    UsunWierszeDlaNiewaznychUmow(wCP.NrEwid, wCP.Rok, wCP.Mies, KPEnumParser.DajTypUmowyOPrace(wCP.PodstDodat), tbCP);
			

		    //wszystkie godziny na tab arkusza
		    foreach (DataRow wRow in tbCP.Rows)
		    {
			    //Najpierw sprawdzenie typu godzin na podstawie tabeli kalendarz
			    var opKalen = KPSlKalen.DajObiekt(Convert.ToInt32(wRow["NrKal"]));

			    var wCPe = KPCzPEwid.DataRow2KPCzPEwid(wRow);

			    //ustalenie godzin na podstawie tabelki
			    wCntlA.KPKalCzasRob(wCPe.dataDD.Value, wCPe.dataDD.Value, new UmowaIdentyfikator(wCPe.nrEwid.Value, wCPe.typUmowy.Value, wCPe.nrUmowy), out wDGR);

			    // wDGR holds the day's nominal working time for the row's own contract. For
			    // regular hours on a day with nominal time, CzasPracyMies gains the recorded time
			    // when any exists, else the nominal time. So a nominal 8-hour day adds 6 when 6
			    // hours were recorded, and 8 when none were.
			    if (wCPe.rodzajGodzin.Value == '0' && wDGR.GodzinyRobocze.DecimalHM> 0) 
			    {
				    //wymiar czasu jest ustalony tylko na dni robocze
                    if (wCPe.czasPracy.Value > 0)
                    {
                        wCP.CzasPracyMies = DodajGodzMin(wCP.CzasPracyMies, WymiarCzasuHMS.FromInfraSqlHM(wCPe.czasPracy.Value));
                    }
                    else 
				    {
					    // Built from hours and minutes only; seconds are dropped.
					    WymiarCzasuHMS wGodzTMP = new WymiarCzasuHMS(wDGR.GodzinyRobocze.Godziny, wDGR.GodzinyRobocze.minuty, 0);
					    wCP.CzasPracyMies = DodajGodzMin(wCP.CzasPracyMies, wGodzTMP);
				    }
                }

			    
			    // Cell text for regular hours: the nominal time when nothing was recorded, or the
			    // recorded time when both exist. On a day without nominal time, an 'R' day shows
			    // "!" plus the recorded hours and any other day shows its day-kind code. Only the
			    // plain numbers parse back in the absence loop below.
			    if (wCPe.rodzajGodzin.Value == '0')	//praca w dni robocze lub swiateczne i niedz
			    {
				    //Godziny robocze w dniu
				    
				    if (wDGR.GodzinyRobocze.DecimalHM > 0 && wCPe.czasPracy.Value == 0)
				    {
					    wCP[2 + wCPe.dataDD.Value.Day] = (wDGR.GodzinyRobocze.InfraSqlHM).ToString("#0.00");
				    }
				    else
					    if (wDGR.GodzinyRobocze.DecimalHM > 0 && wCPe.czasPracy.Value> 0)
					    {
						    wCP[2 + wCPe.dataDD.Value.Day] = wCPe.czasPracy.Value.ToString("#0.00");
					    }
					    else
					    {
						    if (wCPe.rodzajDnia == "R")
						    {
							    wCP[2 + wCPe.dataDD.Value.Day] = "!" + wCPe.czasPracy.Value.ToString("#0.00");
						    }
						    else
						    {
							    wCP[2 + wCPe.dataDD.Value.Day] = wCPe.rodzajDnia;
						    }
					    }

				    //Podsumowanie
				    wCP.T1Dz32 = DodajGodzMin(wCP.T1Dz32, WymiarCzasuHMS.FromInfraSqlHM(wCPe.czasPracy.Value));
				    // Under system 'Z', all hours go to Dz33 and Dz34 is set to 0 on every such
				    // row. Otherwise godzSwiatNiedz moves from Dz33 to Dz34, so 10 hours with 2
				    // holiday hours add 8 and 2.
				    if (opKalen.systemCzasuPracy == 'Z')
				    {
					    wCP.T1Dz33 = DodajGodzMin(wCP.T1Dz33, WymiarCzasuHMS.FromInfraSqlHM(wCPe.czasPracy.Value));
					    wCP.T1Dz34 = 0;
				    }
				    else
				    {
					    wCP.T1Dz33 = DodajGodzMin(wCP.T1Dz33, WymiarCzasuHMS.FromInfraSqlHM(wCPe.czasPracy.Value) - WymiarCzasuHMS.FromInfraSqlHM(wCPe.godzSwiatNiedz.Value));
					    wCP.T1Dz34 = DodajGodzMin(wCP.T1Dz34, WymiarCzasuHMS.FromInfraSqlHM(wCPe.godzSwiatNiedz.Value));
				    }
				    wCP.T1Dz35 = DodajGodzMin(wCP.T1Dz35, WymiarCzasuHMS.FromInfraSqlHM(wCPe.godzNocne.Value));
			    }
			    else
			    {
                    // Codes '1' and '2' go to the overtime grid as "N" plus the hours, and '3'
                    // goes to the duty grid as "D" plus the hours. The cell is empty when no time
                    // was recorded. Any other code is neither shown nor summed.
                    if (wCPe.rodzajGodzin.Value == '1' || wCPe.rodzajGodzin == '2')
				    {
					    //praca w dzień wolny za godziny nadliczbowe
                        wCP[37 + wCPe.dataDD.Value.Day] = (wCPe.czasPracy.Value > 0 ? "N" + wCPe.czasPracy.Value.ToString("#0.00") : "");
					    //Podsumowanie
					    wCP.T2Dz32 = DodajGodzMin(wCP.T2Dz32, WymiarCzasuHMS.FromInfraSqlHM(wCPe.czasPracy.Value));
					    if (opKalen.systemCzasuPracy == 'Z')
					    {
						    wCP.T2Dz33 = DodajGodzMin(wCP.T2Dz33, WymiarCzasuHMS.FromInfraSqlHM(wCPe.czasPracy.Value));
						    wCP.T2Dz34 = 0;
					    }
					    else
					    {
						    wCP.T2Dz33 = DodajGodzMin(wCP.T2Dz33, WymiarCzasuHMS.FromInfraSqlHM(wCPe.czasPracy.Value) - WymiarCzasuHMS.FromInfraSqlHM(wCPe.godzSwiatNiedz.Value));
						    wCP.T2Dz34 = DodajGodzMin(wCP.T2Dz34, WymiarCzasuHMS.FromInfraSqlHM(wCPe.godzSwiatNiedz.Value));
					    }
					    wCP.T2Dz35 = DodajGodzMin(wCP.T2Dz35, WymiarCzasuHMS.FromInfraSqlHM(wCPe.godzNocne.Value));
				    }
				    else
				    {
					    if (wCPe.rodzajGodzin.Value == '3')
					    {
						    //.....dyżur równoważny w dniu wolnym
						    wCP[72 + wCPe.dataDD.Value.Day] = (wCPe.czasPracy.Value > 0 ? "D" + wCPe.czasPracy.Value.ToString("#0.00") : "");
						    //Podsumowanie
						    wCP.T3Dz32 = DodajGodzMin(wCP.T3Dz32, WymiarCzasuHMS.FromInfraSqlHM(wCPe.czasPracy.Value));
						    if (opKalen.systemCzasuPracy == 'Z')
						    {
							    wCP.T3Dz33 = DodajGodzMin(wCP.T3Dz33, WymiarCzasuHMS.FromInfraSqlHM(wCPe.czasPracy.Value));
							    wCP.T3Dz34 = 0;
						    }
						    else
						    {
							    wCP.T3Dz33 = DodajGodzMin(wCP.T3Dz33, WymiarCzasuHMS.FromInfraSqlHM(wCPe.czasPracy.Value) - WymiarCzasuHMS.FromInfraSqlHM(wCPe.godzSwiatNiedz.Value));
							    wCP.T3Dz34 = DodajGodzMin(wCP.T3Dz34, WymiarCzasuHMS.FromInfraSqlHM(wCPe.godzSwiatNiedz.Value));
						    }
						    wCP.T3Dz35 = DodajGodzMin(wCP.T3Dz35, WymiarCzasuHMS.FromInfraSqlHM(wCPe.godzNocne.Value));
					    }
				    }

			    }

		    }


		    //absencje
		    var taU = KPAbsenc.DajAbsencjeWOkresie(w.NrEwid, '1', w.PodstDodat[0], new DateTime(vRok, pMies, 1), new DateTime(vRok, pMies, 1).AddMonths(1).AddDays(-1), true);
            //wyrzucenie absencji delegacji
            var skladnikiDelegacje = XSlSkPl.DajSkladnikiOTypieLubSySlow("D", "D");
            // Absences whose code matches any delegation component are dropped, so they are
            // neither marked nor counted.
            taU = taU.Where(a => !skladnikiDelegacje.Any(skl => skl.Kod == a.kodAbsencji)).ToArray();

            // Each absence is clipped to the month; an absence from 28 January to 3 February
            // covers days 1 to 3 in the February row.
            for (int i = 0; i < taU.Length; i++)
		    {
			    DateTime wP1 = new DateTime(vRok, pMies, 1);
			    DateTime wP2 = new DateTime(vRok, pMies, 1).AddMonths(1).AddDays(-1);

			    if (wP1 < taU[i].dataOd.Value) wP1 = taU[i].dataOd.Value;
			    if (wP2 > taU[i].dataDo.Value) wP2 = taU[i].dataDo.Value;

			    XSlSkPl slSkplAbs = XSlSkPl.DajObiekt(taU[i].kodAbsencji);

			    //godziny absencji
			    for (int id = wP1.Day; id <= wP2.Day; id++)
			    {
				    DateTime wTmp = new DateTime(wP1.Year, wP1.Month, id);
				    wCntlA.KPKalCzasRob(wTmp, wTmp, new UmowaIdentyfikator(w.NrEwid, '1', taU[i].nrUmowy), out wDGR);

				    // The grid stores the component type, so a later absence on the same day
				    // overwrites an earlier one's mark.
				    wCP[107 + id] = slSkplAbs.typSkPl;

				    bool wGodzinyNominalne;
				    try
				    {
					    // Parsing the regular-hours cell tells whether the day had a plain numeric
					    // entry. A number is added to T4Dz32 and marks the day as nominal. An
					    // empty cell, a day-kind code or "!"-prefixed text throws and counts as
					    // not nominal. The text was written with "#0.00" under the current culture
					    // and is parsed back under the same culture.
					    decimal _a = decimal.Parse(wCP[2 + id].ToString());
					    wCP.T4Dz32 = DodajGodzMin(wCP.T4Dz32, WymiarCzasuHMS.FromInfraSqlHM(_a));
					    wGodzinyNominalne = true;
				    }
				    catch
				    {
					    wGodzinyNominalne = false;
				    }


				    //pobranie/zakup lub dodanie arkusza absencji
				    DSRocznaKartaPracy.CzAbsRokRow wCzAbsR = robKOP.CzAbsRok.FindByNrEwidPodstDodatKodAbsencji(w.NrEwid, w.PodstDodat, taU[i].kodAbsencji);
				    bool wCzyIstnieje = wCzAbsR != null;

				    if (wCzAbsR == null)
				    {
					    // Failures while registering the absence type, such as a missing type
					    // name, are ignored and the row is still built.
					    try { DopiszTypAbsencji(slSkplAbs.typSkPl, KPSlTypSkPl.DajObiekt('A', slSkplAbs.typSkPl).nazwaSkr, w.NrEwid, w.PodstDodat, w.NrUmowy); }
					    catch { }

					    wCzAbsR = robKOP.CzAbsRok.NewCzAbsRokRow();
					    wCzAbsR.NrEwid = w.NrEwid;
					    wCzAbsR.PodstDodat = w.PodstDodat;
					    wCzAbsR.KodAbsencji = taU[i].kodAbsencji;
					    wCzAbsR.LimitRoczny = 0;
					    wCzAbsR.NrUmowy = w.NrUmowy;
					    wCzAbsR.TypAbsencji = slSkplAbs.typSkPl;
					    wCzAbsR.TytulAbsencji = slSkplAbs.nazwaSkr;
					    // Month counters are later addressed by index 2+month, and the year total
					    // through W13.
					    wCzAbsR.W1 = wCzAbsR.W2 = wCzAbsR.W3 = wCzAbsR.W4 = wCzAbsR.W5 = wCzAbsR.W6 = wCzAbsR.W7 = wCzAbsR.W8 = wCzAbsR.W9 = wCzAbsR.W10 = wCzAbsR.W11 = wCzAbsR.W12 = wCzAbsR.W13 = 0;
					    wCzAbsR.LimitRoczny = 0;
					    wCzAbsR.Zalegly = 0;

					    //naglowek wydruku
					    wCzAbsR.DataCzas = w.DataCzas;
					    wCzAbsR.DataUmowyDo = w.DataUmowyDo;
					    wCzAbsR.DataUmowyOd = w.DataUmowyOd;
					    wCzAbsR.Etat = w.Etat;
					    wCzAbsR.KodUmowy = w.KodUmowy;
					    wCzAbsR.Komorka = w.Komorka;
					    wCzAbsR.NazwiskoImie = w.NazwiskoImie;
					    wCzAbsR.Rok = w.Rok;
					    wCzAbsR.UmowaOdDo = w.UmowaOdDo;

					    //wyliczenie przysuguj'cych dni wypoczynku
					    if (slSkplAbs.typSkPl == "W" || slSkplAbs.nrTablicyKP > 0)
					    {
						    try
						    {
							    var wc = wCntlA.KPEKP_ABS_STAN(vRok, taU[i].kodAbsencji, w.NrEwid, w.PodstDodat);
							    wCzAbsR.LimitRoczny = wc.LimitPrzyslugujacy.Value.PrzysDni;
							    wCzAbsR.Zalegly = wc.LimitPrzyslugujacy.Value.BODni;
						    } catch { }
					    }
				    }

				    //zaznaczenie absencji w arkuszu i sumowanie godzin przepracowanych w wolne dni
				    if (slSkplAbs.zaliczacSwieta || wGodzinyNominalne)
				    {
					    if (slSkplAbs.typSkPl != "W")
					    {
						    wCzAbsR[2 + wTmp.Month] = decimal.Parse(wCzAbsR[2 + wTmp.Month].ToString()) + 1;
                            wCzAbsR.W13 = wCzAbsR.W13 + 1;
                        }
					    else
					    {	//urlop
                            // For leave, the day is weighted by the daily norm of an entitlement
                            // entry for this employee, kind and absence code. An entry qualifies
                            // when it is dated on or before the day and has normaDob above 0. The
                            // last qualifying entry in array order wins, unless an entry dated
                            // exactly on the day was already taken. The norm stays 8 when no entry
                            // qualifies.
                            DateTime wPodstDataU = DateTime.MinValue;
						    int wPodstLpZ = 0;
						    decimal wPodstNormaDob = new decimal(8);

						    var wtUmowyArkuszUrlopow = KPLimityAbsPrac.DajLimityAbsencjiDlaUmowySkaldnika(w.NrEwid, w.PodstDodat == "P" ? TypUmowyOPraceEnum.UmowaOPrace : TypUmowyOPraceEnum.UmowaZlecenie, taU[i].kodAbsencji);
						    for (int ia = 0; ia < wtUmowyArkuszUrlopow.Length; ia++)
						    {
							    if (wtUmowyArkuszUrlopow[ia].dataUprawn <= wTmp && wTmp > wPodstDataU && wtUmowyArkuszUrlopow[ia].normaDob > 0)
							    {
								    wPodstDataU = wtUmowyArkuszUrlopow[ia].dataUprawn;
								    wPodstLpZ = wtUmowyArkuszUrlopow[ia].lpZapisu.Value;
								    wPodstNormaDob = wtUmowyArkuszUrlopow[ia].normaDob;
							    }
						    }
						    // The fraction is the day's nominal hours over the norm: a 4-hour day
						    // against an 8-hour norm adds 0.5, and a day with no nominal hours
						    // adds 0.
						    decimal wFrakcjaDnia = wDGR.GodzinyRobocze.DecimalHM / WymiarCzasuHMS.FromInfraSqlHM(wPodstNormaDob).DecimalHM;

						    wCzAbsR[2 + wTmp.Month] = decimal.Parse(wCzAbsR[2 + wTmp.Month].ToString()) + wFrakcjaDnia;
                            wCzAbsR.W13 = wCzAbsR.W13 + wFrakcjaDnia;
                        }
				    }
				    //Wrzucenie absencji do dataseta
				    if (!wCzyIstnieje)
					    robKOP.CzAbsRok.AddCzAbsRokRow(wCzAbsR);
				    else
					    robKOP.CzAbsRok.AcceptChanges();
			    }
		    }

	    }

	    /// <summary>
	    /// Reads p1 as DecimalHM, adds p2 and returns the sum as DecimalHM, which keeps every
	    /// running total in that form until ZamienNaGodzMin.
	    /// </summary>
	    private decimal DodajGodzMin(decimal p1, WymiarCzasuHMS p2)
	    {
		    WymiarCzasuHMS wW1 = WymiarCzasuHMS.FromDecimalHM(p1);
		    wW1 = wW1.Dodaj(p2);
            decimal res = wW1.DecimalHM;
		    return res;
	    }

	    /// <summary>
	    /// Makes two passes over the month's time-record rows. First, a row is removed unless a
	    /// listed contract has the same number and type and covers the row's day. A contract ends
	    /// at its termination date, else its planned end, else never. Second, rows agreeing in day,
	    /// employee, rodzajGodzin and contract number are merged. The later row's czasPracy,
	    /// godzNocne and godzSwiatNiedz are added to the earlier row, and the later row is removed.
	    /// </summary>
	    private void UsunWierszeDlaNiewaznychUmow(int nrEwid, int rok, int mies, TypUmowyOPraceEnum podstDodat, DataTable dt)
	    {
		    if (dt == null || dt.Rows.Count == 0) return;

		    ICntrlZatrudnienie wUmowy = new CntrlZatrudnienie(upr);

		    var wWykazUmowRO = wUmowy.DajWykazUmowKrotkieDane(nrEwid, new RokMiesiac(rok, mies).JakoPrzedzialCzasu(), podstDodat, null);

		    // Walking backwards keeps the indexes of rows not yet visited valid after Rows.Remove.
		    for (int wi = dt.Rows.Count - 1; wi >= 0; wi--)
		    {
			    var wR = dt.Rows[wi];
			    var wCPe = KPCzPEwid.DataRow2KPCzPEwid(wR);

			    if (!wWykazUmowRO.Any(u => u.NrUmowy == wCPe.nrUmowy && u.TypUmowy == wCPe.typUmowy && u.DataUmowyOd <= wCPe.dataDD.Value &&  (u.DataZakoncz ?? u.DataUmowyDo ?? DateTime.MaxValue) >= wCPe.dataDD))
			    {
				    dt.Rows.Remove(wR);
			    }
		    }

		    dt.AcceptChanges();	//z jakiegos powodu inaczej nie działa

		    // With fewer than two rows there is nothing to merge.
		    if (dt.Rows.Count > 1)
		    {
			    //usunac podwojne wpisy
			    for (int i = dt.Rows.Count - 1; i >= 0; i--)
			    {
				    var wR = dt.Rows[i];
				    var wCPe = KPCzPEwid.DataRow2KPCzPEwid(wR);
				    bool wUsuwac = false;
				    // The inner loop stops at the first earlier match. Since that row is itself
				    // examined later as i moves down, three entries for one day chain their sums
				    // into the earliest row.
				    for (int ii = i - 1; ii >= 0 && !wUsuwac; ii--)
				    {
					    var wR2 = dt.Rows[ii];
					    var wCPe2 = KPCzPEwid.DataRow2KPCzPEwid(wR2);

					    if (wCPe.dataDD == wCPe2.dataDD && wCPe.nrEwid.Value == wCPe2.nrEwid.Value && wCPe.rodzajGodzin.Value == wCPe2.rodzajGodzin.Value && wCPe.nrUmowy == wCPe2.nrUmowy)
					    {
						    wUsuwac = true;

						    //dodanie
						    WymiarCzasuHMS wWprac = WymiarCzasuHMS.FromInfraSqlHM(wCPe.czasPracy.Value);
						    wWprac = wWprac.Dodaj(WymiarCzasuHMS.FromInfraSqlHM(wCPe2.czasPracy.Value));

						    WymiarCzasuHMS wWnocne = WymiarCzasuHMS.FromInfraSqlHM(wCPe.godzNocne.Value);
						    wWnocne = wWnocne.Dodaj(WymiarCzasuHMS.FromInfraSqlHM(wCPe2.godzNocne.Value));

						    WymiarCzasuHMS wWnied = WymiarCzasuHMS.FromInfraSqlHM(wCPe.godzSwiatNiedz.Value);
						    wWnied = wWnied.Dodaj(WymiarCzasuHMS.FromInfraSqlHM(wCPe2.godzSwiatNiedz.Value));

						    dt.Rows[ii]["CzasPracy"] = wWprac.InfraSqlHM;
						    dt.Rows[ii]["GodzNocne"] = wWnocne.InfraSqlHM;
						    dt.Rows[ii]["GodzSwiatNiedz"] = wWnied.InfraSqlHM;
						    dt.Rows.Remove(wR);
					    }
				    }
			    }
		    }
		    dt.AcceptChanges();
	    }

    }
}
