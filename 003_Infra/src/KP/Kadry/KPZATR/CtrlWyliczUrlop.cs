/*
 * Recalculates employees' annual leave limits for a chosen year and prints what was generated.
 * WywolajObliczenia collects the parameters through a dialog, then runs WykonajObliczenia under a
 * progress dialog. WykonajObliczenia first checks that every valid calendar has a daily norm for
 * that year. It then walks the selected employees and, for basic ('P') and additional ('D')
 * contracts, writes carried-over ("BO") and current-year ("ST") limits through KP_URLOP_PRZYS,
 * collecting printable rows in the TabWydruk table. The finished DataSet is kept in dsA, which
 * WywolajObliczenia reads afterwards to decide whether to print.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra.XKP;
using Infra.Bezpieczenstwo;
using Infra.XInfra.XKPSlowniki;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Kadry.KPEKP.Logika;
using System.Data;

namespace Infra.KP.Kadry.KPZATR
{
    /// <summary>
    /// Holds the parameters picked in the dialog as public fields, so they stay readable after
    /// WywolajObliczenia returns.
    /// </summary>
    public class CtrlWyliczUrlop
    {
        /// <summary>
        /// Permissions object passed to every dialog, report and data-access object created here;
        /// its Login is stored as the operator on new limit records.
        /// </summary>
        Uprawnienia upr;
        //
        public int rokWybrany;
        /// <summary>
        /// Code of the absence (leave) component whose limits are generated; it is used as the key
        /// for every limit lookup and write.
        /// </summary>
        public string kodUrlopu;
        public string kodNazwaUrlopu;
        /// <summary>
        /// Short status code passed to XKOP.DajWszystko to filter employees; statusZatrudnieniaLong
        /// is only its text for the report header.
        /// </summary>
        public string statusZatrudnienia;
        public string statusZatrudnieniaLong;
        /// <summary>
        /// Switch for the current-year "ST" calculation; obliczUrlopZalegly is the switch for the
        /// carried-over "BO" part.
        /// </summary>
        public bool obliczLimitBiezacy;
        public bool obliczUrlopZalegly;
        //
        DataSet dsA;
        //
        public CtrlWyliczUrlop(Uprawnienia upr) { this.upr = upr; }

        /// <summary>
        /// Returns a fresh instance on every call; no state is shared between handles.
        /// </summary>
        public static CtrlWyliczUrlop DajUchwyt(Uprawnienia upr) { return new CtrlWyliczUrlop(upr); }

        /// <summary>
        /// Same as the overload below, but the dialogs have no owner window.
        /// </summary>
        public void WywolajObliczenia() { WywolajObliczenia(null); }

        /// <summary>
        /// Order matters here: parameters are copied from the dialog first, because
        /// WykonajObliczenia reads these fields while the progress dialog runs it.
        /// </summary>
        public void WywolajObliczenia(IWin32Window oknoRodzica)
        {
            OknoDanychWyliczUrlop fd = new OknoDanychWyliczUrlop(upr);
            fd.ShowDialog(oknoRodzica);
            // Cancelling the parameter dialog leaves every field and dsA as they were and prints
            // nothing.
            if (!fd.nacisnietoOK) return;
            rokWybrany = fd.rokWybrany;
            kodUrlopu = fd.kodUrlopu;
            kodNazwaUrlopu = fd.KodNazwaUrlopu;
            statusZatrudnienia = fd.statusZatrudnienia;
            statusZatrudnieniaLong = fd.StatusZatrudnienia;
            obliczLimitBiezacy = fd.obliczLimitBiezacy;
            obliczUrlopZalegly = fd.obliczUrlopZalegly;
            //
            RaportPostepuDialog rpd = new RaportPostepuDialog();
            rpd.InformacjaFormat = "Generowanie limitów urlopów (wykonano kroków: {1} z {2})";
            rpd.Text = "Generowanie limitów urlopów";
            rpd.InformacjaPoczatkowa = "Generowanie limitów urlopów, proszę czekać...";
            rpd.MoznaAnulowac = false;
            // The lambda returns null because the results are passed back through dsA, not through
            // the return value.
            rpd.Logika = new RaportPostepuBGW.PracaZRaportem((IRaportPostepu reporter) => { WykonajObliczenia(reporter); return null; });    
            rpd.ShowDialog(oknoRodzica); //aby odczekal do wygenerowania
            // Abort is how the progress dialog reports that the work failed; rpd.Blad carries the
            // error into the message.
            if (rpd.DialogResult == DialogResult.Abort)
            {
                OknaDialogowe.ErrorSzablon("Wystąpił bład podczas generowania limitów urlopów.", "Generowanie limitów urlopów", rpd.Blad);
            }
            // dsA is reset to null at the start of WykonajObliczenia and set only at its end, so
            // after a failure or an early return nothing is printed.
            if (dsA != null)
            {
                using (RptWyliczUrlop rwu = new RptWyliczUrlop(upr, oknoRodzica))
                {
                    // Binds only the TabWydruk table and sorts it by name, so rows of one employee
                    // come together however they were added.
                    BindingSource bsWydr = new BindingSource(dsA, "TabWydruk");
                    bsWydr.Sort = "NazwiskoImie";
                    rwu.Txt = string.Format("   Wygenerowane urlopy {0} na rok {1}. {2} Status zatrudnionych: {3}",
                        kodNazwaUrlopu, rokWybrany.ToString(),Environment.NewLine, statusZatrudnieniaLong);
                    rwu.DrukujZPodgladem(bsWydr);
                }
            }
        }

        /// <summary>
        /// Runs inside the progress dialog and reports one step per employee. It writes limit
        /// records to the database as it goes, so rows written before a failure stay written.
        /// </summary>
        private void WykonajObliczenia(IRaportPostepu raporter)
        {
            try
            {
                // Despite its name, this DataSet only holds the valid calendars used for the
                // precheck below.
                DataSet czyDalej = new DataSet();
                // Cleared first so that a stale result from an earlier run cannot be printed after
                // this one stops early.
                dsA = null;
                KPSlKalen.DajWszystkieWazne(czyDalej);
                bool powalilo = true;
                foreach (DataRow drK in czyDalej.Tables[0].Rows)
                {
                    KPSlKalen krkal = KPSlKalen.DataRow2KPSlKalen(drK);
                    Infra.XInfra.XKPSlowniki.KPKalenNorRok xkStd = Infra.XInfra.XKPSlowniki.KPKalenNorRok.DajObiekt(krkal.nrKal, rokWybrany);
                    // The scan stops at the first calendar that has no norm record for the year or
                    // a zero full-time daily norm; the flag then ends false.
                    if (xkStd == null || xkStd.srNorDobPelnyWym == 0) { powalilo = false; break; }
                }
                if (!powalilo)
                {
                    System.Windows.Forms.MessageBox.Show("Występują braki w opisie kalendarzy na rok " + rokWybrany.ToString() + " - normy dobowe. Zweryfikuj wszystkie kalendarze i uruchom ponownie"
                        ,"Błąd w kalendarzach", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    // Returns before any limit is written, so a calendar gap never leads to a
                    // partial run.
                    return;
                }
                CntrlAbsencje cntrlAbsencje = new CntrlAbsencje(upr);
                // The calculation always starts on 1 January of the chosen year.
                DateTime pData = new DateTime(rokWybrany,1,1);
                DataSet ds = new DataSet();
                ds = XKOP.DajWszystko(ds, "XKP", statusZatrudnienia);
                // The print table's six string columns match, in order, the six values added to
                // every row below.
                DataTable dt = new DataTable("TabWydruk");
                dt.Columns.Add(new DataColumn("Nrewid", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("NazwiskoImie", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("Data", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("Umowa", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("Zdarzenie", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("Wymiar", System.Type.GetType("System.String")));
                ds.Tables.Add(dt);
                if (raporter != null)
                {
                    // Tables[0] is the employee table loaded above, since TabWydruk is added after
                    // it, so the step total is the employee count.
                    raporter.RaportPoczatekPracy(ds.Tables[0].Rows.Count);
                }
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    XKOP kp = XKOP.DataRow2XKOP(dr);
                    // An employee is handled only when a 'P' limit for this code already exists
                    // for the previous year.
                    if (KPLimityAbsPrac.CzyIstnieje(kp.nrEwid, rokWybrany - 1, 'P', kodUrlopu))
                    {
                        // Contracts in force on 31 December of the previous year and on 1 January
                        // of this year are both needed, so the calculation runs only across a
                        // continuing contract.
                        KPKUPiC kpKUPiCOld = KPKUPiC.DajUmoweWDniu(kp.nrEwid, '1', 'P', new DateTime(rokWybrany - 1, 12, 31));
                        KPKUPiC kpKUPiC = KPKUPiC.DajUmoweWDniu(kp.nrEwid, '1', 'P', new DateTime(rokWybrany, 1, 1));
                        // The BO part also needs both contracts to have a start date after
                        // 1900-01-01, and obliczUrlopZalegly set.
                        if (kpKUPiCOld!=null && kpKUPiCOld.dataUmowyOd > new DateTime(1900, 1, 1) && kpKUPiC != null && kpKUPiC.dataUmowyOd > new DateTime(1900, 1, 1) && obliczUrlopZalegly)
                        {
                            // A null result means no carried-over leave was produced, and then
                            // nothing is printed for BO.
                            string strUrlopBO = cntrlAbsencje.KP_URLOP_BO(pData, kodUrlopu, kp.nrEwid, TypUmowyOPraceEnum.PodstawowyStosunekPracy);
                            if (strUrlopBO != null)
                            {
                                Infra.KP.Kadry.KPEKP.DostepDoDanych.DaneAbsencje dabs = new Infra.KP.Kadry.KPEKP.DostepDoDanych.DaneAbsencje(upr.DajDostepBd());
                                KPLimityAbsPrac[] kpSksiPracx = dabs.DajLimityAbsencjiPracDlaUmowySkaldnikaAkcji(kp.nrEwid, pData, TypUmowyOPraceEnum.PodstawowyStosunekPracy, kodUrlopu, "BO");
                                KPLimityAbsPrac kpSksiPrac = null;
                                if (kpSksiPracx != null && kpSksiPracx.Length > 0)
                                {
                                    kpSksiPrac = kpSksiPracx[0];
                                    // Only the first BO limit returned is printed, padded into
                                    // fixed-width text columns for the report.
                                    ds.Tables["TabWydruk"].Rows.Add(new object[] { kpSksiPrac.nrEwid.ToString().PadLeft(9),
                                                                    (kp.nazwisko + " " + kp.imie1).PadRight(31),
                                                                    kpSksiPrac.dataUprawn.ToString("dd'/'MM'/'yyyy"),
                                                                    ("Podst " + kpSksiPrac.nrUmowy.Trim()).PadRight(9),
                                                                    ("BO       "),
                                                                    kpSksiPrac.limitDni.ToString().PadLeft(9) });
                                }
                            }
                        }
                        // The ST part needs only that both contracts exist; their start dates are
                        // not checked here.
                        if (kpKUPiCOld != null && kpKUPiC != null && obliczLimitBiezacy)
                        {
                            // wymuszoneObliczenie is false, so limit records an operator entered
                            // by hand are not recalculated.
                            string[] retPris = KP_URLOP_PRZYS(pData, 'P', kpKUPiC.nrUmowy, "ST", kodUrlopu, kpKUPiC, false);
                            for(int i=0;i<retPris.Length;i++)
                                if (retPris[i] != null)
                                {
                                    // Each entry returned is "date;contract;event;days", which
                                    // fills the last four columns in order.
                                    string[] wydr = retPris[i].Split(';');
                                    ds.Tables["TabWydruk"].Rows.Add(new object[] { kpKUPiC.nrEwid.ToString().PadLeft(9),
                                                                    (kp.nazwisko + " " + kp.imie1).PadRight(31),
                                                                    wydr[0],wydr[1],wydr[2],wydr[3] });
                                }
                        }
                    }
                    // Same steps as the 'P' block above, for additional ('D') contracts; an
                    // employee can get rows from both blocks.
                    if (KPLimityAbsPrac.CzyIstnieje(kp.nrEwid, rokWybrany - 1, 'D', kodUrlopu))
                    {
                        KPKUPiC kpKUPiCOld = KPKUPiC.DajUmoweWDniu(kp.nrEwid, '1', 'D', new DateTime(rokWybrany - 1, 12, 31));
                        KPKUPiC kpKUPiC = KPKUPiC.DajUmoweWDniu(kp.nrEwid, '1', 'D', new DateTime(rokWybrany, 1, 1));
                        if (kpKUPiCOld != null && kpKUPiCOld.dataUmowyOd > new DateTime(1900, 1, 1) && kpKUPiC != null && kpKUPiC.dataUmowyOd > new DateTime(1900, 1, 1) && obliczUrlopZalegly)
                        {

                            string strUrlopBO = cntrlAbsencje.KP_URLOP_BO(pData, kodUrlopu, kp.nrEwid, TypUmowyOPraceEnum.UmowaDodatkowa);
                            if (strUrlopBO != null)
                            {
                                Infra.KP.Kadry.KPEKP.DostepDoDanych.DaneAbsencje dabs = new Infra.KP.Kadry.KPEKP.DostepDoDanych.DaneAbsencje(upr.DajDostepBd());
                                KPLimityAbsPrac[] kpSksiPracx = dabs.DajLimityAbsencjiPracDlaUmowySkaldnikaAkcji(kp.nrEwid, pData, TypUmowyOPraceEnum.UmowaDodatkowa, kodUrlopu, "BO");
                                KPLimityAbsPrac kpSksiPrac = null;
                                if (kpSksiPracx != null && kpSksiPracx.Length > 0)
                                {
                                    kpSksiPrac = kpSksiPracx[0];
                                    ds.Tables["TabWydruk"].Rows.Add(new object[] { kpSksiPrac.nrEwid.ToString().PadLeft(9),
                                                                    (kp.nazwisko + " " + kp.imie1).PadRight(31),
                                                                    kpSksiPrac.dataUprawn.ToString("dd'/'MM'/'yyyy"),
                                                                    ("Dodat " + kpSksiPrac.nrUmowy.Trim()).PadRight(9),
                                                                    ("BO       "),
                                                                    kpSksiPrac.limitDni.ToString().PadLeft(9)
                                                                });
                                }
                            }
                        }
                        if (kpKUPiCOld != null && kpKUPiC != null && obliczLimitBiezacy)
                        {
                            string[] retPris = KP_URLOP_PRZYS(pData, 'D', kpKUPiC.nrUmowy, "ST", kodUrlopu, kpKUPiC, false);
                            for (int i = 0; i < retPris.Length; i++)
                                if (retPris[i] != null)
                                {
                                    string[] wydr = retPris[i].Split(';');
                                    ds.Tables["TabWydruk"].Rows.Add(new object[] { kpKUPiC.nrEwid.ToString().PadLeft(9),
                                                                    (kp.nazwisko + " " + kp.imie1).PadRight(31),
                                                                    wydr[0],wydr[1],wydr[2],wydr[3] });
                                }
                        }
                    }
                    if (raporter != null)
                    {
                        // One step per employee, whether or not any limit was generated for them.
                        raporter.RaportPostep( 1);
                    }
                }
                if (raporter != null)
                {
                    RaportPostepuRozszerzenia.RaportKoniecPracyEx(raporter);
                }
                // Published only here, after every employee is done, which is what the print check
                // in WywolajObliczenia relies on.
                dsA = ds;
            }
            catch
            {
                throw;
            }
        }
        
        /// <summary>
        /// Computes and saves the leave limits of one contract for the year of pData, one record
        /// per event date, and returns a print line for each saved record. The first pass uses
        /// pAkcja; each later pass is a seniority change ("ST") at the next date from
        /// Oblicz_KP_URLOP_NABYTY, until that date leaves the year.
        /// </summary>
        public string[] KP_URLOP_PRZYS(DateTime pData, char vRodzajUmowyPodstDodat, string vNrUmowy, string pAkcja, string vKodAbsencji, KPKUPiC kpKUPiC, bool wymuszoneObliczenie) 
        {
            //akcja : ST tabela stazowa, BO urlop zaległy, PR przyslugujacy w roku podanym w pData.Year

            List<string> zwr = new List<string>();
            string akcja = pAkcja;
            DateTime wData = pData;
            // End of the counted period: the contract end date when it falls in this year,
            // otherwise 31 December.
            DateTime kpKUPiCdatakoncaPracyLubKoniecROKU = new DateTime(wData.Year, 12, 31);
            if (kpKUPiC.dataUmowyDo.Year == wData.Year) kpKUPiCdatakoncaPracyLubKoniecROKU = kpKUPiC.dataUmowyDo;

            DateTime dataNastAkcja = wData;
            // These are declared outside the loop; when the status/type branch below is skipped,
            // proporcja, iloscMcy2, czyWyliczacProporcje and wymiarDlaNormyDob keep their starting
            // values or those of the previous pass.
            decimal vWymNabytyStaz = 0, vWymNabytyEtat=0;
            WymiarEtatu wymEtatu=new WymiarEtatu();
            decimal vStaz = 0; //w latach
            int vNrTablicySt = 0;    //1..15
            decimal vPrzysluga = 0;
            decimal wymiarDlaNormyDob = 0;
            string strWymEtatuOld="";
            bool czyWypelnicZdarzenie = false;
            bool czyWyliczacProporcje = false;
            int iloscMcy2 = 0;
            decimal proporcja = 0;

            // dataNastAkcja starts equal to pData, so the loop always runs at least once.
            while (dataNastAkcja.Year == pData.Year) {
                CtrlKPZATR_LIMITYABS ctrl = new CtrlKPZATR_LIMITYABS(CtrlKPZATR.DajUchwyt(upr));            
                KPKHP kphp = KPKHP.DajObiektOstatniPrzedDataTylkoUA(kpKUPiC.nrEwid,kpKUPiC.typUmowy,vNrUmowy,wData);
                KPUPStaz kpstaz = KPUPStaz.DajObiekt(kpKUPiC.nrEwid, kpKUPiC.typUmowy, vNrUmowy,5);

                // Supplies the entitlement by seniority, the entitlement scaled by working time,
                // the working-time fraction, the seniority table number and the next seniority
                // change date.
                KPUrlopNabyty retOblUrlop = ctrl.Oblicz_KP_URLOP_NABYTY(wData, vKodAbsencji,kpKUPiC, kphp, kpstaz, false);
                vWymNabytyStaz = retOblUrlop.WymNabytyStaz;
                vWymNabytyEtat = retOblUrlop.WymNabytyEtat;
                wymEtatu.FromString00L00M(retOblUrlop.WymEtatu);
                vStaz = retOblUrlop.Staz;
                vNrTablicySt = retOblUrlop.NrTablicySt;
                // The date of the next event is read here, but wData moves to it only at the end
                // of the pass.
                dataNastAkcja = retOblUrlop.StazNastData;
                //
                decimal normaDob = 0;
                KPKHP kphpStd = KPKHP.DajObiektOstatniPrzedDataTylkoUA(kpKUPiC.nrEwid, kpKUPiC.typUmowy, vNrUmowy, wData);
                if (kphpStd != null && kphpStd.kalendarz > 0)
                {
                    Infra.XInfra.XKPSlowniki.KPKalenNorRok xkStd = Infra.XInfra.XKPSlowniki.KPKalenNorRok.DajObiekt(kphpStd.kalendarz, wData.Year);
                    if (xkStd != null) normaDob = xkStd.srNorDobPelnyWym;
                }
                // The daily norm falls back to 8 hours when no calendar value is found and is
                // capped at 8, so 7.5 stays 7.5, 0 becomes 8 and 10 becomes 8.
                if (normaDob <= 0) normaDob = (decimal)8.0;
                normaDob = Math.Min(8.0m, normaDob);
                // Default entitlement when no branch below applies: the full working-time-scaled
                // amount.
                vPrzysluga = vWymNabytyEtat;

                strWymEtatuOld = XInfra.XSlSkPl.DajObiekt(vKodAbsencji).typSkPl;
                // Only components of type "W" get the special handling and hours; others get plain
                // day counts.
                czyWypelnicZdarzenie = (strWymEtatuOld == "W"); //- wypelnic tylko dla wymiaru - nie wypelnAC na same dni

                decimal ilUrlScum = 0;
                // ilUrlScum sums the day limits already recorded this year for this contract type
                // and code, skipping BO, WE and records of the current action.
                KPLimityAbsPrac[] kpSksiPrac = KPLimityAbsPrac.DajLimityAbsencjiRokDlaUmowySkaldnika(kpKUPiC.nrEwid, wData.Year, vRodzajUmowyPodstDodat == 'P' ? TypUmowyOPraceEnum.PodstawowyStosunekPracy : TypUmowyOPraceEnum.UmowaDodatkowa, vKodAbsencji);
                for(int i=0;i<kpSksiPrac.Length;i++)
                    if(kpSksiPrac[i].akcja3 != "BO" && kpSksiPrac[i].akcja3 != "WE" && kpSksiPrac[i].akcja3!=akcja) ilUrlScum+=kpSksiPrac[i].limitDni;

                // The event-specific rules apply only to status P or T with a type "W" component;
                // the single & still evaluates both sides.
                if (((kpKUPiC.statusZatrudn=="P" || kpKUPiC.statusZatrudn=="T")) & czyWypelnicZdarzenie) {
                    DateTime dataPoprzAkcja = DateTime.MinValue;
                    int iloscMcy = 0;
                    WymiarEtatu wymagEtatu = new WymiarEtatu(); wymagEtatu.DecimalEtat = 0;
                    decimal wymStPop = 0,wymStPopEtatu=0;
                    // Months left in the period. For UU, UA and ST a start on day 1 counts its
                    // month and an end on day 1 drops one. For example, 1 January to 31 December
                    // gives 12 - 1 + 1 - 0 = 12, while 15 March to 31 December gives 12 - 3 = 9.
                    iloscMcy2 = kpKUPiCdatakoncaPracyLubKoniecROKU.Month - wData.Month + ((akcja == "UU" || akcja == "UA" || akcja=="ST") ? (wData.Day == 1 ? 1 : 0) - (kpKUPiCdatakoncaPracyLubKoniecROKU.Day == 1 ? 1 : 0) : 0);
                    proporcja = 0;

                    // Finds the latest earlier event record (dataUprawn strictly before wData,
                    // excluding BO, WE and empty) and takes its months, working time and
                    // entitlements as the "previous" state.
                    for(int i=0;i<kpSksiPrac.Length;i++)
                        if(kpSksiPrac[i].akcja3 != "BO" && kpSksiPrac[i].akcja3 != "WE" && kpSksiPrac[i].akcja3 != "")
                        if(dataPoprzAkcja < kpSksiPrac[i].dataUprawn && kpSksiPrac[i].dataUprawn < wData) {
                            dataPoprzAkcja = kpSksiPrac[i].dataUprawn;
                            iloscMcy = kpSksiPrac[i].ilMcyZatrudn; 
                            wymagEtatu = wymagEtatu.FromString00L00M(kpSksiPrac[i].wymEtatu);
                            wymStPopEtatu = kpSksiPrac[i].wymNabytyStazEtat;
                            wymStPop = kpSksiPrac[i].wymNabytyStaz;
                        }
                    // UU and UA are handled here, while the ST and UZ rules follow below.
                    if (akcja == "UU" || akcja == "UA") { //wyliczamy proporcje
                        proporcja = KP_URLOP_PROP_Wer2(vWymNabytyEtat, iloscMcy2, true,false); //wyliczamy proporcje
                        if (akcja != "UU")
                            vPrzysluga = (wymEtatu.DecimalEtat - wymagEtatu.DecimalEtat) * (decimal)vWymNabytyStaz * (decimal)iloscMcy2 / (decimal)12.0;
                        else
                            vPrzysluga = 0;
                        if (dataPoprzAkcja != DateTime.MinValue && dataPoprzAkcja.Year == wData.Year && akcja=="UU") {
                            vPrzysluga = vPrzysluga + proporcja;
                        }
                        if (akcja=="UA") {
                            vPrzysluga = Math.Ceiling(vPrzysluga); //ZAOKR WGORE
                        } else {
                            vPrzysluga = Math.Round(vPrzysluga, MidpointRounding.AwayFromZero); //ZAOKR NAJBLIZEJ
                        }
                        // The result is capped so the year's recorded days never exceed the
                        // seniority entitlement.
                        vPrzysluga = Math.Min(vWymNabytyStaz - ilUrlScum, vPrzysluga);
                        czyWyliczacProporcje = true;
                        wymiarDlaNormyDob = 0;
                        if (czyWypelnicZdarzenie) {
                            wymiarDlaNormyDob = normaDob * vPrzysluga;
                        }
                    }
                    if (akcja == "ST") {
                        // On the contract start date or 1 January the record gets the full
                        // proportional amount, rounded up. For example, 26 days over 9 months
                        // gives 19.5, which becomes 20.
                        if (wData.Date == kpKUPiC.dataUmowyOd.Date || wData.DayOfYear == 1) { //- pierwszy w roku - przepisac proporcje
                            proporcja = KP_URLOP_PROP_Wer2(vWymNabytyEtat, iloscMcy2, true,true); //wyliczamy proporcje
                            vPrzysluga = proporcja;
                            czyWyliczacProporcje = true;
                            wymiarDlaNormyDob = 0;
                        } else {
                            // On a mid-year seniority change only the increase over the previous
                            // record is granted. For example, 26 now minus 20 * 1.0 before gives
                            // 6; with 20 days already recorded and a cap of 26, min(26, 26) - 20 =
                            // 6 remains.
                            vPrzysluga = vWymNabytyEtat - Math.Round(wymStPop * wymagEtatu.DecimalEtat,0,MidpointRounding.AwayFromZero);
                            decimal wczesniej = Math.Min(vWymNabytyStaz, ilUrlScum + vPrzysluga);
                            vPrzysluga = wczesniej - ilUrlScum;
                            czyWyliczacProporcje = false;
                            wymiarDlaNormyDob = 0;
                            //isc za trescia tabeli
                        }
                        if(czyWypelnicZdarzenie) wymiarDlaNormyDob = normaDob * vPrzysluga;
                    }
                    if (akcja == "UZ") {
                        //- odjac ile przysluguje do nabytego -
                        decimal ilePrzysHist = Math.Abs(vWymNabytyStaz * (decimal)iloscMcy2 / (decimal)12.0);
                        decimal fraction = ilePrzysHist - Math.Truncate(ilePrzysHist);
                        if (fraction < (decimal)(0.98)) vPrzysluga = Math.Floor(ilePrzysHist); else vPrzysluga = Math.Ceiling(ilePrzysHist);
                        vPrzysluga = vPrzysluga * -1;
                        czyWyliczacProporcje = true;
                        wymiarDlaNormyDob = 0;
                        if (czyWypelnicZdarzenie) {
                            wymiarDlaNormyDob = normaDob * vPrzysluga;
                        }
                        proporcja = KP_URLOP_PROP_Wer2(vWymNabytyEtat, iloscMcy2, true, false); //wyliczamy proporcje - tylko do wyswietlenia
                    }
                }
                // Records are keyed by employee, year, contract type, P/D, code, date and action.
                // A missing record is first inserted with zeros and then filled in by the update
                // below.
                KPLimityAbsPrac limitAbs = KPLimityAbsPrac.DajObiekt(kpKUPiC.nrEwid, wData.Year, kpKUPiC.typUmowy, vRodzajUmowyPodstDodat, vKodAbsencji, wData, akcja);
                if (limitAbs == null) {
                    limitAbs = new KPLimityAbsPrac(); //dopisuje
                    limitAbs.akcja3 = akcja;
                    limitAbs.czyProporcja = false;
                    limitAbs.dataCzas = System.DateTime.Today;
                    limitAbs.dataUprawn = wData;
                    limitAbs.ilMcyZatrudn = 0;
                    limitAbs.kodSkl = vKodAbsencji;
                    limitAbs.limitDni = 0;
                    limitAbs.limitGodz = 0;
                    limitAbs.limitNaZadanie = 0;
                    limitAbs.normaDob = normaDob;
                    limitAbs.nrEwid = kpKUPiC.nrEwid;
                    limitAbs.nrUmowy = vNrUmowy;
                    limitAbs.oper = this.upr.Login;
                    limitAbs.opis = akcja == "ST" ? "Staż-tabela nr " + vNrTablicySt.ToString() :
                        (akcja == "UU" ? "Nowa umowa" : 
                            (akcja == "UA" ? "Aneks-zmiana etatu" : 
                            (akcja=="UZ" ? "Zakończenie umowy" : ""
                            )));
                    limitAbs.podstDodat = vRodzajUmowyPodstDodat;
                    limitAbs.rok = wData.Year;
                    limitAbs.typUmowy = '1';
                    limitAbs.wymEtatu = "";
                    limitAbs.wymNabytyStaz = 0;
                    limitAbs.wymNabytyStazEtat = 0;
                    limitAbs.wymPrzysPropDni = 0;
                    limitAbs.zapisOperatora = false;
                    // The sequence number is taken just before insertion, per employee, year, P/D,
                    // code and date.
                    limitAbs.lpZapisu = KPLimityAbsPrac.DajNastepnyLpZapisu(kpKUPiC.nrEwid, wData.Year, vRodzajUmowyPodstDodat.ToString(), vKodAbsencji, wData);
                    limitAbs.Dopisz();
                }
                // A record saved by an operator is left untouched and produces no print line
                // unless the calculation is forced.
                if (wymuszoneObliczenie || limitAbs.zapisOperatora == false)
                {
                    limitAbs.wymEtatu = wymEtatu.ToString();
                    limitAbs.wymNabytyStaz = vWymNabytyStaz;
                    limitAbs.wymNabytyStazEtat = vWymNabytyEtat;
                    // The 4 on-demand days are set only on records dated 1 January for ST or UU.
                    limitAbs.limitNaZadanie = wData.Month == 1 && wData.Day == 1 && (akcja == "ST" || akcja == "UU") ? 4 : 0;
                    limitAbs.ilMcyZatrudn = czyWyliczacProporcje ? iloscMcy2 : 0;
                    limitAbs.czyProporcja = czyWyliczacProporcje;
                    limitAbs.wymPrzysPropDni = czyWyliczacProporcje ? proporcja : 0;
                    limitAbs.limitDni = vPrzysluga;
                    limitAbs.limitGodz = wymiarDlaNormyDob;
                    limitAbs.Modyfikuj();
                    // The four ';'-separated fields line up with the Data, Umowa, Zdarzenie and
                    // Wymiar print columns; ST values get two decimals.
                    zwr.Add(wData.ToString("dd'/'MM'/'yyyy") + ";" + ((vRodzajUmowyPodstDodat == 'P' ? "Podst " : "Dodat ") + vNrUmowy.Trim()).PadRight(9) + ";" + akcja.PadRight(9) + ";" + vPrzysluga.ToString((akcja == "ST" ? "F2" : "")).PadLeft(9));
                }
                wData = dataNastAkcja;
                // Every later pass in the same call is a seniority-table change.
                akcja = "ST";
            }
            return zwr.ToArray();
        }

        /// <summary>
        /// Prorates a yearly day entitlement over a number of months, optionally rounded to whole
        /// days. For example, 20 * 7 / 12 = 11.67 gives 12 either way, while 26 * 9 / 12 = 19.5
        /// gives 20 both half-away-from-zero and when rounded up.
        /// </summary>
        public decimal KP_URLOP_PROP_Wer2(decimal parWymiarEtatDni, decimal parIleMcy, bool parZaokraglic,bool parZaokrWGore=false)
        {
            decimal Zwr = parWymiarEtatDni * parIleMcy / 12;
            if (parZaokraglic) {
                if (parZaokrWGore==false) Zwr = Math.Round(Zwr,0,MidpointRounding.AwayFromZero); else Zwr = Math.Ceiling(Zwr);
            }
            return Zwr;
        }


    }
}
