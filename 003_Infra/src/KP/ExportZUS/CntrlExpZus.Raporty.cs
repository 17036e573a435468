/*
 * Builds ZUS declaration data for export. It covers ZSWA items for work in special conditions and
 * the monthly RSA and RCA reports, and RPA is produced after RCA. Each entry method opens a choice
 * dialog in a loop. It then sets the shared wersja_Kedu and nrKolejny fields and calls a builder.
 * The builder gathers rows, merges them per key and hands an item array to a FormularzeZUS form's
 * TworzFormularz. RSA work goes through the shared ds dataset: each section fills its tables and
 * clears them afterwards. ZSWA also writes one KPZUSDokZglosz record for each employee it reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;


using System.Data.SqlClient;

using C1.Win.C1Input;

using Infra;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Dziedzinowa;

using Infra.KP.ExportZUS;
using Infra.KP.Dziedzinowa;

using Infra.Formy;
using Infra.Standardy;

using Infra.Bezpieczenstwo;

using Infra.KP.FormularzeZUS_2_1;

namespace Infra.KP.ExportZUS
{
    internal partial class CntrlExpZus
    {
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------

        private void KPZUSDOK_Zglosz(string parSyForm, int parNrEwid, int parlpCzR, DateTime parDataDok, XKOP xkop)
        {
            KPZUSDokZglosz xout;

            // The lookup key is form code, document date, nrEwid and lpCzR, so repeating an export
            // for the same key finds the record written last time.
            xout = KPZUSDokZglosz.DajObiekt(parSyForm, parDataDok, parNrEwid, parlpCzR);

            // Any earlier record for this key is deleted first, so the new one replaces it rather
            // than adding a second record for the same key.
            if ( xout != null )
                xout.Usun();

            // The NIP is padded to 20 characters, cut to its first 10 and trimmed. For example
            // "1234567890123" gives "1234567890", and "123" gives "123". The flags 'N', 'N', '0'
            // and the empty strings are the defaults that the ZCNA branch below may overwrite.
            xout = new KPZUSDokZglosz
                (
                    parSyForm, parDataDok, parNrEwid, parlpCzR,
                    xkop.pESEL, xkop.nIP.PadRight(20).Substring(0,10).Trim(), "", xkop.nazwisko, xkop.imie1, xkop.dataUrodz, "", 'N', 'N', '0',
                    upr.Login, DateTime.Now
                );

            // For ZCNA the identity fields are replaced with those of the family member
            // XKOPRodzina record found by nrEwid and lpCzR. If there is no such record, the
            // employee's own data from xkop stays.
            if ( parSyForm == "ZCNA" )
            {
                XKOPRodzina xr = XKOPRodzina.DajObiekt("XKP", parNrEwid, parlpCzR);
                if ( xr != null )
                {
                    xout.pesel = xr.pesel;
                    xout.nIPZUS = xr.nIP;
                    xout.nazwiskoZUS = xr.nazwisko;
                    xout.imie1ZUS = xr.imie1;
                    xout.dataUrodz = xr.dataUrodz;
                    xout.kodPokrewZUS = xr.kodPokrew;
                    // These three nullable fields are read with .Value, so the family record must
                    // have them set when it exists.
                    xout.czyUtrzymOsUbezp = xr.czyUtrzymOsUbezp.Value;
                    xout.czyWspolneGospDom = xr.czyWspGospDom.Value;
                    xout.kodStNiepelnospr = xr.kodStNiepelnospr.Value;
                }
            }

            // The record is written once, after the optional ZCNA overwrite, so the stored row
            // already holds the family member data.
            xout.Dopisz();

            return;
        }

        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------

        [InfraExecutable("NKP", "Eksport dokumentów ZSWA")]
        [InfraPerm("ZUS", "EKSPORT", "ZGLOSZENIA")]
        public void KPEXPZUS_ZSWA_Wybor() 
        {
            
            
            // The version defaults to 3 and becomes 4 when the WZOR_RCA_2014 global parameter
            // starts with "T" or "t". The ZSWA path uses no year rule here.
            wersja_Kedu = 3;
            string sParGlob = Infra.XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0,"WZOR_RCA_2014");
            if (!string.IsNullOrEmpty(sParGlob) && sParGlob.ToUpper().StartsWith("T"))
                wersja_Kedu = 4;

            // The shared running number is reset before each session of this dialog.
            this.nrKolejny = 0;
            
            FrmKPEXPZUS_ZSWA_Wybor f = new FrmKPEXPZUS_ZSWA_Wybor(upr);

            // The dialog reopens after each export and the loop ends on any result other than OK.
            // The form's selections are read again on each pass.
            while (f.OtworzKPEXPZUS_ZSWA_Wybor(null) == DialogResult.OK)
            {
                int rRaportu = f.RokRaportu;

                string szRaportu = f.NrRaportu;

                bool czyKorekta = f.Korekta;

                DateTime dDokum = f.DataDok;

                XKOP xkop = f.Xkop;

                KPEkspZUS_Form_ZSWA(dDokum, czyKorekta, xkop, rRaportu, szRaportu);
            }

        }
        
        /// <summary>
        /// Builds ZUS_ZSWA items from the special-conditions records of one year. Each item holds
        /// up to four periods with a code, dates and the etat value, for one employee. When the
        /// employee changes or a fifth period arrives, the pending item is closed and a new one
        /// begins. The last pending item is added after the loop.
        /// </summary>
        private void KPEkspZUS_Form_ZSWA(DateTime parDataDok, bool czyKorekta, XKOP xkop, int rok, string nrraportu)
        {
            

            try
            {
                // nrEwid stays null when the dialog gave no employee, and it is passed to the year
                // query as null.
                int? nrEwid = null;
                if (xkop != null)
                    nrEwid = xkop.nrEwid;

                List<KPKOPWarunkiSzczegolne> lstKPKOpWartunkiSzczegolne = KPKOPWarunkiSzczegolne.DajObiektyWRoku( nrEwid, rok);

                // Only a null list stops here with a message. A list that is returned but empty
                // goes on to the final item block.
                if (lstKPKOpWartunkiSzczegolne == null)
                {
                    MessageBox.Show("Brak danych do wygenerowania dokumentu", "Brak danych dla pracownika");
                    return;
                };

                FormularzeZUS_2_1.ZUS_ZSWA form = new FormularzeZUS_2_1.ZUS_ZSWA();

                XKOPDokId d = null;

                List<ZUS_ZSWA_Item> lst_zsziBase = new List<ZUS_ZSWA_Item>();

                string ss_kodZus = null;
                string rodzaj1 = "";
                string rodzaj2 = "";
                string rodzaj3 = "";
                string rodzaj4 = "";
                string rodzaj1_Etat = "";
                string rodzaj2_Etat = "";
                string rodzaj3_Etat = "";
                string rodzaj4_Etat = "";

                // DateTime.MinValue marks period slots that were never filled, and the unused
                // slots are passed to the item like that.
                DateTime dtOd1 = DateTime.MinValue, dtOd2 = DateTime.MinValue, dtOd3 = DateTime.MinValue, dtOd4 = DateTime.MinValue;
                DateTime dtDo1 = DateTime.MinValue, dtDo2 = DateTime.MinValue, dtDo3 = DateTime.MinValue, dtDo4 = DateTime.MinValue;
                // This is the number of the next period slot to fill, from 1 to 4. The value 5
                // means the pending item must be closed before the current record is stored.
                int ilZugDlaTegoPracownika = 1;
                KPKUPiCUZUS kpKupicuzus = null;
                KPKHP kpKhp = null;
                // nrEwid is reused as the number of the employee being gathered. Starting at 0
                // makes the first record count as a change of employee without closing any item.
                nrEwid = 0;
                foreach (Infra.KP.Dziedzinowa.KPKOPWarunkiSzczegolne kpKOPWarSzcz in lstKPKOpWartunkiSzczegolne)
                {
                    // The previous employee, document and ZUS code are kept before the reload
                    // below, because the closing case 5 must build its item from them and not from
                    // the new employee.
                    XKOP xkopPoprz = xkop;
                    XKOPDokId dPoprz = d;
                    string ss_kodZusPoprz = ss_kodZus;
                    // Only a change of employee reloads the person, the identity document, the
                    // newest KPKUPiCUZUS for the contract and the last KPKHP before odDnia. Later
                    // records of the same employee reuse the values found on its first record.
                    if (nrEwid != kpKOPWarSzcz.nrEwid)
                    {
                        // The counter is forced to 5 only when an earlier employee exists. Then
                        // the switch first closes that employee's item and starts slot 1 for the
                        // new one.
                        if (nrEwid > 0)
                            ilZugDlaTegoPracownika = 5;
                        nrEwid = kpKOPWarSzcz.nrEwid;

                        xkop = XKOP.DajObiekt( "XKP", nrEwid.Value);

                        d = DajDokument(nrEwid.Value, "XKP");

                        // The start date is passed only when doDnia is set. Otherwise the date
                        // argument is null.
                        kpKupicuzus = KPKUPiCUZUS.DajObiektNajmłodszyDlaUmoway(kpKOPWarSzcz.typUmowy.Value,
                                                                        nrEwid.Value,
                                                                        kpKOPWarSzcz.nrUmowy,
                                                                        kpKOPWarSzcz.podstDodat.Value.ToString(),
                                                                        kpKOPWarSzcz.doDnia == null ? (DateTime?)null : kpKOPWarSzcz.odDnia,
                                                                        "");
                        kpKhp = KPKHP.DajObiektOstatniPrzedDataTylkoUA( nrEwid.Value, kpKOPWarSzcz.typUmowy.Value, kpKOPWarSzcz.nrUmowy, kpKOPWarSzcz.odDnia.Value);
                        ss_kodZus = kpKupicuzus.kodUbZUS;
                    }

                    // Trace for records A1, A2, B1. A1 fills slot 1 and the counter becomes 2. A2
                    // fills slot 2 and the counter becomes 3. B1 changes the employee, so the
                    // counter is 5: the item for A is added and B1 goes into slot 1. After the
                    // loop, the item for B is added, two items in all.
                    switch (ilZugDlaTegoPracownika)
                    { 
                        case 1:
                            rodzaj1 = kpKOPWarSzcz.kodZUS;
                            dtOd1 = kpKOPWarSzcz.odDnia.Value;
                            dtDo1 = kpKOPWarSzcz.doDnia.Value;
                            rodzaj1_Etat = kpKhp.etat;
                            // Only slot 1 writes the ZSWA registration record, always with lpCzR
                            // 1. So each new item gets one registration, which replaces any
                            // earlier record with the same key.
                            KPZUSDOK_Zglosz("ZSWA", nrEwid.Value, 1, parDataDok, xkop);
                            break;
                        case 2:
                            rodzaj2 = kpKOPWarSzcz.kodZUS;
                            dtOd2 = kpKOPWarSzcz.odDnia.Value;
                            dtDo2 = kpKOPWarSzcz.doDnia.Value;
                            rodzaj2_Etat = kpKhp.etat;
                            break;
                        case 3:
                            rodzaj3 = kpKOPWarSzcz.kodZUS;
                            dtOd3 = kpKOPWarSzcz.odDnia.Value;
                            dtDo3 = kpKOPWarSzcz.doDnia.Value;
                            rodzaj3_Etat = kpKhp.etat;
                            break;
                        case 4:
                            rodzaj4 = kpKOPWarSzcz.kodZUS;
                            dtOd4 = kpKOPWarSzcz.odDnia.Value;
                            dtDo4 = kpKOPWarSzcz.doDnia.Value;
                            rodzaj4_Etat = kpKhp.etat;
                            break;
                        case 5:
                            // This case also runs when one employee has more than four periods.
                            // The fifth record then closes an item whose previous values are that
                            // same employee, and the employee continues in a new item.
                            ZUS_ZSWA_Item zszi = new ZUS_ZSWA_Item(!czyKorekta, czyKorekta, xkopPoprz.pESEL, xkopPoprz.nIP, dPoprz.typDokum, dPoprz.nrDokum, xkopPoprz.nazwisko.ToUpper(), xkopPoprz.imie1.ToUpper(), xkopPoprz.dataUrodz,
                                ss_kodZusPoprz,
                                rodzaj1, dtOd1, dtDo1, rodzaj1_Etat,
                                rodzaj2, dtOd2, dtDo2, rodzaj2_Etat,
                                rodzaj3, dtOd3, dtDo3, rodzaj3_Etat,
                                rodzaj4, dtOd4, dtDo4, rodzaj4_Etat);
                            lst_zsziBase.Add(zszi);

                            // All slots and dates are cleared so that the new item does not carry
                            // periods from the closed one.
                            ilZugDlaTegoPracownika = 1;

                            rodzaj1 = "";
                            rodzaj2 = "";
                            rodzaj3 = "";
                            rodzaj4 = "";
                            rodzaj1_Etat = "";
                            rodzaj2_Etat = "";
                            rodzaj3_Etat = "";
                            rodzaj4_Etat = "";

                            dtOd4 = dtOd3 = dtOd2 = dtOd1 = DateTime.MinValue;
                            dtDo4 = dtDo3 = dtDo2 = dtDo1 = DateTime.MinValue;

                            // Control moves to case 1 so the current record goes into the first
                            // slot of the new item. The increment after the switch then moves the
                            // counter to 2.
                            goto case 1;
                    }
                    // This runs after every case, so the slot of the next record for the same
                    // employee moves up by one.
                    ilZugDlaTegoPracownika++;

                } //foreach

                {
                    // The last employee's pending item is added here, because the loop only closes
                    // an item when a later record arrives.
                    ZUS_ZSWA_Item zszi = new ZUS_ZSWA_Item(!czyKorekta, czyKorekta, xkop.pESEL, xkop.nIP, d.typDokum, d.nrDokum, xkop.nazwisko.ToUpper(), xkop.imie1.ToUpper(), xkop.dataUrodz,
                        ss_kodZus,
                        rodzaj1, dtOd1, dtDo1, rodzaj1_Etat,
                        rodzaj2, dtOd2, dtDo2, rodzaj2_Etat,
                        rodzaj3, dtOd3, dtDo3, rodzaj3_Etat,
                        rodzaj4, dtOd4, dtDo4, rodzaj4_Etat);
                    lst_zsziBase.Add(zszi);
                }

                if (lst_zsziBase.Count > 0)
                {
                    // The form gets the whole array with the report number, year and document
                    // date. The message below reports how many items were passed.
                    form.TworzFormularz(lst_zsziBase.ToArray(), nrraportu, rok.ToString(), parDataDok);

                    MessageBox.Show(String.Format("Dopisanych pozycji: {0}", lst_zsziBase.Count), "Zakończono generowanie ZSWA");
                }
            }
            catch
            {
                throw;
            }
        }

        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------

        [InfraExecutable("NKP", "Eksport raportów ZUS")]
        [InfraPerm("ZUS", "EKSPORT", "DRA" )]
        public void KPEXPZUS_Raporty_Wybor()
        {
            // Records across all passes of the dialog whether any form produced data.
            bool bylyFormularze = false;
            this.nrKolejny = 0;

            FrmKPEXPZUS_Raporty_Wybor frm = new FrmKPEXPZUS_Raporty_Wybor(upr);

            // Each confirmed choice gets a new DSExportZus, so data from an earlier report does
            // not carry into the next one.
            while (frm.OtworzKPEXPZUS_Raporty_Wybor(null) == DialogResult.OK)
            {
                // The shared field is set before the work starts, because the RSA builder reads
                // kodZusUMZAK from the field and not from a parameter.
                kodZusUMZAK = frm.kodZusUMZAK;
                this.ds = new DSExportZus();
                bool bylFormularz = false;
                // These flags are set inside the lambda below and read after ShowDialog returns.
                bool bylFormularzRPA = false;

                string vKodFormularza = frm.KodFormularza;
                string vNrRaportu = frm.NrRaportu;
                int vMcRaportu = frm.McRaportu;
                int vRokRaportu = frm.RokRaportu;
                DateTime vDataDok = frm.DataDok;


                // wersja RCA
                wersja_Kedu = 3;
               
                string sParGlob = Infra.XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0, "WZOR_RCA_2014");
                if (!string.IsNullOrEmpty(sParGlob) && sParGlob.ToUpper().StartsWith("T"))
                    wersja_Kedu = 4;

                // From 2019 on, the year decides the version no matter what the parameter says:
                // RCA uses 5 and every other code uses 4. For example, RSA for 2019 gets version 4
                // even when the parameter is "T".
                if (vRokRaportu >= 2019) wersja_Kedu = vKodFormularza == "RCA" ? 5 : 4;



                // The report runs under a progress dialog with a marquee bar, and it cannot be
                // cancelled.
                RaportPostepuDialog reporter = new RaportPostepuDialog();
                reporter.Text = "Przetwarzanie raportów";
                reporter.StylPaskaPostepu = ProgressBarStyle.Marquee;
                reporter.InformacjaPoczatkowa = "Trwa przetwarzanie, proszę czekać...";
                reporter.MoznaAnulowac = false;

                // The lambda holds the form dispatch. The local flags it sets are captured
                // variables, so their values can be read when the dialog closes.
                reporter.Logika = new RaportPostepuBGW.PracaZRaportem((Standardy.IRaportPostepu reporter2) =>
                {
                    switch (vKodFormularza)
                    {
                        case "RSA":
                            bylFormularz = KPEkspZUS_Form_RSA(vMcRaportu, vRokRaportu, vNrRaportu, vDataDok);
                            // The OR keeps a true value from an earlier pass, so bylyFormularze
                            // never returns to false inside this method.
                            bylyFormularze = bylFormularz || bylyFormularze;
                            break;
                        case "RCA":
                            bylFormularz = KPEkspZUS_Form_RCA(vMcRaportu, vRokRaportu, vNrRaportu, vDataDok, frm.kodZusUMZAK);
                                bylyFormularze = bylFormularz || bylyFormularze;

                            // RPA is generated only when this RCA pass produced data.
                            if (bylFormularz)
                            {
                                bylFormularzRPA = KPEkspZUS_Form_RPA(vMcRaportu, vRokRaportu, vNrRaportu, vDataDok, frm.kodZusUMZAK);
                            }
                            break;
                        case "RZA":
                            bylFormularz = KPEkspZUS_Form_RZA(vMcRaportu, vRokRaportu, vNrRaportu, vDataDok);
                            bylyFormularze = bylFormularz || bylyFormularze;
                            break;
                    }

                    // The lambda returns no result object, and only the captured flags carry its
                    // outcome.
                    return null;
                }
                );

                // Abort comes with the error that the reporter stores in Blad. Any other result is
                // treated as a finished run, and the result message depends on the flags.
                DialogResult dres = reporter.ShowDialog();
                if (dres == DialogResult.Abort)
                {
                    OknaDialogowe.ErrorSzablon("Wystąpił błąd podczas wykonywania operacji", "Błąd", reporter.Blad);
                }
                else
                {
                    // The message tells three cases apart: the form plus RPA, the form alone, or
                    // no data for the chosen form.
                    if (bylFormularz)
                    {
                        if (bylFormularzRPA)
                        {
                            MessageBox.Show("Wygenerowano formularze " + vKodFormularza + " oraz RPA", "Operacja przebiegła poprawnie",
                                            MessageBoxButtons.OK);

                        }
                        else
                        {
                            MessageBox.Show("Wygenerowano formularze " + vKodFormularza, "Operacja przebiegła poprawnie",
                                            MessageBoxButtons.OK);
                        }
                    }
                    else
                        MessageBox.Show("Brak danych spełniających warunki dla formularza " + vKodFormularza, "Operacja nie powiodła się",
                                        MessageBoxButtons.OK);
                }
                // The dialog is disposed at the end of each pass, because each pass creates its
                // own.
                reporter.Dispose();

            } // while
        }

        #region RSA
        /// <summary>
        /// Builds the RSA report for one month in three sections. They are absence breaks, absence
        /// payments from the payroll lists, and breaks not caused by incapacity found from
        /// contracts. The sections put their rows into one item list. The method returns true when
        /// any section found a row, and only then is the form created.
        /// </summary>
        private bool KPEkspZUS_Form_RSA(int vMcRaportu, int vRokRaportu, string vNrRaportu, DateTime vDataDok)
        {
            bool bylo = false;
            FormularzeZUS_2_1.ZUS_RSA frm = new FormularzeZUS_2_1.ZUS_RSA();
            FormularzeZUS_2_1.ZUS_RSA_Item zszi = null;

            List<FormularzeZUS_2_1.ZUS_RSA_Item> lst_zsziBase = new List<FormularzeZUS_2_1.ZUS_RSA_Item>();

            XKOP xkop = null;

            // Daty określające okres absencji
            DateTime dt_pocz_bie = new DateTime(vRokRaportu, vMcRaportu, 1);
            // The month runs from its first to its last day, found by adding a month to the first
            // day and subtracting one day. For example, March 2024 gives 2024-03-01 to 2024-03-31.
            DateTime dt_kon_bie;
            DateTime dtV = new DateTime(vRokRaportu, vMcRaportu, 1);
            dtV = dtV.AddMonths(1);
            dt_kon_bie = dtV.AddDays(-1);

            try
            {
                // Wczytaj dane do DS 
                XSlSkPl S = new XSlSkPl();

                //---------------------------------------------------------- 
                // Pobierz przerwy z absencji
                ds.KPAbsenc.Clear();
                // Loads the absences of the month into ds.KPAbsenc, which was emptied first so
                // that rows from an earlier run do not remain.
                KPAbsenc.DajAbsencje_ZusPdo200_ExportZusRaport41(ds, vRokRaportu, vMcRaportu);

                foreach (DSExportZus.KPAbsencRow ab_row in ds.KPAbsenc)
                {
                    // The absence code's XSlSkPl supplies kodZusP, which becomes part of the merge
                    // key below.
                    S = XSlSkPl.DajObiekt(ab_row.KodAbsencji);

                    ds.KPKUPiCUZUS.Clear();
                    // The contract table is cleared and reloaded for each absence, so the inner
                    // loop sees only the contracts of that absence.
                    KPKUPiCUZUS.DajUmowyZaOkresDo_ExportZusRaporty411(ds, ab_row.NrEwid, ab_row.TypUmowy[0], ab_row.NrUmowy, ab_row.DCiagAbsencji);

                    foreach (DSExportZus.KPKUPiCUZUSRow umw_row in ds.KPKUPiCUZUS)
                    {
                        bool nadpisz = false;

                        // A contract that ended before the month is kept only when UbPodstDodat is
                        // "P". If no such contract exists at the month start, its period is set to
                        // the whole month and its code is replaced with kodZusUMZAK.
                        if (!umw_row.IsOkresDoNull() && umw_row.OkresDo < dt_pocz_bie)
                        {
                            if (umw_row.UbPodstDodat != "P")
                            {
                                continue;
                            }
                            else
                                if (!KPKUPiCUZUS.CzyIstnieje(umw_row.TypUmowy[0], umw_row.NrEwid, umw_row.NrUmowy, umw_row.KodUbZUS, dt_pocz_bie))
                                { 
                                    nadpisz = true;
                                    umw_row.OkresOd = dt_pocz_bie;
                                    umw_row.OkresDo = dt_kon_bie;
                                }

                        }

                        if (nadpisz)
                        {
                            umw_row.KodUbZUS = kodZusUMZAK;
                        }

                        // Rows merge on employee, insurance code, kodZusP and the day the absence
                        // chain starts. So absence parts that belong to one chain give a single
                        // RSA row.
                        DSExportZus.RetAbsencjeRow retAb = ds.RetAbsencje.FindByNrEwidKodUbZUSKodZusPDCiag(
                                                                            umw_row.NrEwid, umw_row.KodUbZUS, S.kodZusP, ab_row.DCiagAbsencji.Date);
                        if (retAb == null)
                        {
                            retAb = ds.RetAbsencje.NewRetAbsencjeRow();

                            retAb.NrEwid = umw_row.NrEwid;
                            retAb.KodUbZUS = umw_row.KodUbZUS;
                            retAb.KodZusP = S.kodZusP;
                            retAb.DCiag = ab_row.DCiagAbsencji.Date;
                            retAb.OdDnia = ab_row.DataOd;
                            retAb.DoDnia = ab_row.DataDo;
                            ds.RetAbsencje.AddRetAbsencjeRow(retAb);
                          

                            // A new row is cut to the month. For example, an absence from
                            // 2024-02-25 to 2024-03-05 gives 2024-03-01 to 2024-03-05.
                            if (System.DateTime.Compare(dt_pocz_bie.Date, retAb.OdDnia) > 0)
                            {
                                retAb.OdDnia = dt_pocz_bie.Date;
                            }

                            if (System.DateTime.Compare(dt_kon_bie.Date, retAb.DoDnia) < 0)
                            {
                                retAb.DoDnia = dt_kon_bie.Date;
                            }
                        }
                        else
                        {
                            bool zmodyfikuj=false;

                            // When the row exists, only the end date moves out to the later
                            // DataDo. The dates are then cut to the month again, and a row that
                            // changed has its changes accepted.
                            if (System.DateTime.Compare(ab_row.DataDo, retAb.DoDnia) > 0)
                            {
                                zmodyfikuj = true;
                                retAb.DoDnia = ab_row.DataDo;
                            }

                            if (System.DateTime.Compare(dt_pocz_bie.Date, retAb.OdDnia) > 0)
                            {
                                zmodyfikuj = true;
                                retAb.OdDnia = dt_pocz_bie.Date;
                            }

                            if (System.DateTime.Compare(dt_kon_bie.Date, retAb.DoDnia) < 0)
                            {
                                zmodyfikuj = true;
                                retAb.DoDnia = dt_kon_bie.Date;
                            }
                            if (zmodyfikuj) retAb.AcceptChanges();
                        }
                    }
                }
                // The dates are inclusive, so the day count is the difference plus one. For
                // example, the 5th to the 9th gives 4 + 1 = 5. These rows carry an amount of 0.
                foreach (DSExportZus.RetAbsencjeRow retAb in ds.RetAbsencje)
                {

                    xkop = XKOP.DajObiekt( "XKP", retAb.NrEwid);

                    bylo = true;

                    double doIle = (retAb.DoDnia - retAb.OdDnia).TotalDays + 1;

                    zszi = new FormularzeZUS_2_1.ZUS_RSA_Item(xkop.nazwisko.ToUpper(), xkop.imie1.ToUpper(),
                                                                             "P", xkop.pESEL,
                                                                             retAb.KodUbZUS, retAb.KodZusP,
                                                                             retAb.OdDnia.Date, retAb.DoDnia.Date, doIle.ToString(),
                                                                             0);
                    lst_zsziBase.Add(zszi);
                }
                // RetAbsencje is emptied so that the payment section below merges its rows from
                // scratch.
                ds.RetAbsencje.Clear();
                ds.AcceptChanges();

              

                // Wczytaj wypłaty RSA 2 
                KPWyplatyRejestr.DajWyplatyZaRokMiesiac_ExportZusRaportRSA2(ds,  vRokRaportu, vMcRaportu);

                foreach (DSExportZus.KPWyplatyRejestrRow wyp_row in ds.KPWyplatyRejestr)
                {
                    // Wczytaj wypłaty do absencji RSA 5 
                    ds.KpWyplatySkladniki.Clear();
                    ds.AcceptChanges();
                    // The components of each payroll list are loaded into a table that was cleared
                    // first.
                    KPWyplatySkladniki.DajWierszeDlaAbsencji_ExportZusRaportRSA5(ds, wyp_row.OkresO,  wyp_row.RejestrLP[0], wyp_row.RokObrach, wyp_row.McObrach, wyp_row.NrListy);

                    int nrAbs;
                    foreach (DSExportZus.KpWyplatySkladnikiRow skladnik in ds.KpWyplatySkladniki)
                    {

                        // A missing absence number shows a warning and the component is skipped.
                        if (skladnik.IsNrAbsencjiNull())
                        {
                            // The message names the list, the employee and the component code so
                            // the data can be corrected.
                            MessageBox.Show("Lista nr " + skladnik.NrListy.ToString() + " pracownik nr " + skladnik.NrEwid.ToString() + " składnik " + skladnik.KodSkPl + " pusty numer absencji", 
                            "Popraw dane", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            continue;
                        }

                        nrAbs = skladnik.NrAbsencji;

                        S = XSlSkPl.DajObiekt(skladnik.KodSkPl);

                        string kodZusP = S.kodZusP;
                        // A position whose description contains "KOREKTA", in any case, uses the
                        // correction code of the component instead of the normal one.
                        if (skladnik.OpisPzycji.ToUpper().Contains("KOREKTA"))
                        {
                            kodZusP = S.kodZusPKorekta;
                        }

                        ds.KPKUPiCUZUS.Clear();
                        ds.AcceptChanges();
                        // For each component, the contracts valid in the month are loaded again
                        // into the cleared table.
                        KPKUPiCUZUS.DajUmowyZaOkresDo_ExportZusRaporty521(ds, skladnik.NrEwid, skladnik.TypUmowy[0], skladnik.NrUmowy, dt_pocz_bie, dt_kon_bie);

                        foreach (DSExportZus.KPKUPiCUZUSRow umw_row in ds.KPKUPiCUZUS)
                        {
                            bool nadpisz = false;

                            // Same rule as above, but the check for an existing contract uses the
                            // payment's contract number and the contract valid at the month start.
                            if (!umw_row.IsOkresDoNull() && umw_row.OkresDo < dt_pocz_bie)
                            {
                                if (umw_row.UbPodstDodat != "P")
                                {
                                    continue;
                                }
                                else
                                                if (!KPKUPiCUZUS.CzyIstniejeObowiazujacaWDacie(umw_row.TypUmowy[0], umw_row.NrEwid, skladnik.NrUmowyWyplaty, umw_row.KodUbZUS, dt_pocz_bie))
                                { 
                                    nadpisz = true;
                                    umw_row.OkresOd = dt_pocz_bie;
                                    umw_row.OkresDo = dt_kon_bie;
                                }
                            }
                            if (nadpisz)
                            {
                                umw_row.KodUbZUS = kodZusUMZAK;
                            }

                            // Sprawdź czy anulowanie
                            KPAbsenc abs = KPAbsenc.DajObiekt(umw_row.TypUmowy[0] , umw_row.NrEwid, skladnik.NrAbsencji);
                            // Components of a cancelled absence add nothing to the report.
                            if (abs.anulowanie.Value)
                                continue;

                            int kodZusN = 0;
                            // A code that does not parse leaves kodZusN at 0, so no amount is
                            // taken for it.
                            int.TryParse(kodZusP, out kodZusN);

                            DSExportZus.RetAbsencjeRow retAb = ds.RetAbsencje.FindByNrEwidKodUbZUSKodZusPDCiag(
                                                                            umw_row.NrEwid, umw_row.KodUbZUS, kodZusP, abs.dCiagAbsencji.Value.Date);
                            if (retAb == null)
                            {
                                retAb = ds.RetAbsencje.NewRetAbsencjeRow();
                             
                                retAb.NrEwid = umw_row.NrEwid;
                                retAb.KodUbZUS = umw_row.KodUbZUS;
                                retAb.KodZusP = kodZusP;
                                retAb.DCiag = abs.dCiagAbsencji.Value.Date;
                                retAb.OdDnia =  skladnik.OkresAbsOd.Date;
                                retAb.DoDnia =  skladnik.OkresAbsDo.Date;

                                // Only codes above 200 carry an amount. WartoscBilansowa starts
                                // the sum here and later components with the same key add to it.
                                if (kodZusN > 200)
                                    retAb.Kwota = skladnik.WartoscBilansowa;

                                ds.RetAbsencje.AddRetAbsencjeRow(retAb);
                            }
                            else
                            {
                                // Merging widens the row to the earliest start and latest end of
                                // its components. Unlike the absence section, the dates are not
                                // cut to the month.
                                if (System.DateTime.Compare(skladnik.OkresAbsOd.Date, retAb.OdDnia) < 0)
                                {
                                    retAb.OdDnia = skladnik.OkresAbsOd.Date;
                                }

                                if (System.DateTime.Compare(skladnik.OkresAbsDo.Date, retAb.DoDnia) > 0)
                                {
                                    retAb.DoDnia = skladnik.OkresAbsDo.Date;
                                }

                                if (kodZusN > 200)
                                    retAb.Kwota += skladnik.WartoscBilansowa;
                                
                                retAb.AcceptChanges();
                            }
                        }
                    }
                }

                foreach (DSExportZus.RetAbsencjeRow retAb in ds.RetAbsencje)
                {
                    xkop = XKOP.DajObiekt("XKP", retAb.NrEwid);

                    bylo = true;

                    double doIle = 1;

                    // Codes 321 to 324 always count as 1 day. Other codes count inclusive days,
                    // for example the 1st to the 10th gives 10.
                    switch (retAb.KodZusP)
                    {
                        case "321":
                        case "322":
                        case "323":
                        case "324":
                            doIle = 1;
                            break;
                        default:
                            {
                                TimeSpan ts = retAb.DoDnia - retAb.OdDnia;
                                doIle = ts.TotalDays + 1;
                                break;
                            }
                    }

                    zszi = new FormularzeZUS_2_1.ZUS_RSA_Item(xkop.nazwisko.ToUpper(), xkop.imie1.ToUpper(),
                                                                             "P", xkop.pESEL,
                                                                             retAb.KodUbZUS, retAb.KodZusP,
                                                                             retAb.OdDnia.Date, retAb.DoDnia.Date, doIle.ToString(),
                                                                             retAb.Kwota);
                    lst_zsziBase.Add(zszi);
                }
                ds.RetAbsencje.Clear();
                ds.AcceptChanges();

                // Przerwy niespowodowane niezdolnością do pracy
                ds.KPKUPiCUZUS.Clear();
                ds.AcceptChanges();

                // The third section loads contracts of the month straight into the cleared
                // contract table, with one RSA row for each contract.
                KPKUPiCUZUS.DajUmowyZaOkresDo_ExportZusRaporty61(ds, dt_pocz_bie, dt_kon_bie);

                foreach (DSExportZus.KPKUPiCUZUSRow umw_row in ds.KPKUPiCUZUS)
                {
                    bool nadpisz = false;
                    if (!umw_row.IsOkresDoNull() && umw_row.OkresDo < dt_pocz_bie)
                    {
                        if (umw_row.UbPodstDodat != "P")
                        {
                            continue;
                        }
                        else
                                        if (!KPKUPiCUZUS.CzyIstnieje(umw_row.TypUmowy[0], umw_row.NrEwid, umw_row.NrUmowy, umw_row.KodUbZUS, dt_pocz_bie))
                        {
                            nadpisz = true;
                            umw_row.OkresOd = dt_pocz_bie;
                            umw_row.OkresDo = dt_kon_bie;
                        }
                    }
                    if (nadpisz)
                    {
                        umw_row.KodUbZUS = kodZusUMZAK;
                    }

                    xkop = XKOP.DajObiekt("XKP", umw_row.NrEwid);

                    bylo = true;

                    DateTime odDnia = dt_pocz_bie;
                    DateTime doDnia = dt_kon_bie;

                    // The period is the month, narrowed to the contract's start and end. For
                    // example, a contract from 2024-03-10 with no end gives 2024-03-10 to
                    // 2024-03-31.
                    if (System.DateTime.Compare(dt_pocz_bie, umw_row.OkresOd) < 0)
                    {
                        odDnia = umw_row.OkresOd.Date;
                    }

                    // OkresDo is read only when set; an open-ended contract keeps the month end.
                    if (!umw_row.IsOkresDoNull() && System.DateTime.Compare(dt_kon_bie.Date, umw_row.OkresDo) > 0)
                    {
                        doDnia = umw_row.OkresDo.Date;
                    }

                    double doIle = 1;

                    switch (umw_row.KodZUSPrzerwy)
                    {
                        case "321":
                        case "322":
                        case "323":
                        case "324":
                            doIle = 1;
                            break;
                        default:
                            {
                                TimeSpan ts = doDnia - odDnia;
                                doIle = ts.TotalDays + 1;
                                break;
                            }
                    }


                    zszi = new FormularzeZUS_2_1.ZUS_RSA_Item(xkop.nazwisko.ToUpper(), xkop.imie1.ToUpper(),
                                                                            "P", xkop.pESEL,
                                                                            umw_row.KodUbZUS, umw_row.KodZUSPrzerwy,
                                                                            odDnia, doDnia, doIle.ToString(),
                                                                            0);
                    lst_zsziBase.Add(zszi);
                }

                if (bylo)
                {
                    foreach (FormularzeZUS_2_1.ZUS_RSA_Item zszi1 in lst_zsziBase)
                    {
                        try
                        {
                            // An item with a code of 300 or more and an amount of 0 gets "0" days.
                            // Items whose code does not parse are left unchanged, because the
                            // catch ignores that error.
                            if (Int32.Parse(zszi1.kodSwiadczeniaPrzerwy_B_P2) >= 300 && zszi1.kwota_B_P6 == 0 )
                            {
                                zszi1.liczbaDni_B_P5 = "0";
                            }
                        }
                        catch
                        {  
                        }
                    }

                    // The form is created only when some section found a row, with the month and
                    // year passed as text.
                    frm.TworzFormularz(lst_zsziBase.ToArray(), vNrRaportu, vMcRaportu.ToString(), vRokRaportu.ToString(), vDataDok);
                }
            }
            catch
            {
                throw;
            }
            return bylo;
        }
        #endregion RSA

        #region RCA
        /// <summary>
        /// Builds RCA data for the month into three item lists, one for each form version.
        /// wersja_Kedu then chooses which list is sent to which form. It returns whether there was
        /// data.
        /// </summary>
        private bool KPEkspZUS_Form_RCA(int vMcRaportu, int vRokRaportu, string vNrRaportu, DateTime vDataDok, string kodZusUMZAK)
        {
            List<FormularzeZUS_2_1.ZUS_RCA_Item> zszibase = new List<FormularzeZUS_2_1.ZUS_RCA_Item>();
            List<FormularzeZUS_2_2.ZUS_RCA_Item> zszibase2 = new List<FormularzeZUS_2_2.ZUS_RCA_Item>();
            List<FormularzeZUS_2_10.ZUS_RCA_Item> zszibase10 = new List<FormularzeZUS_2_10.ZUS_RCA_Item>();

            // The helper is given all three lists, and its result decides whether any form is
            // created.
            bool bylo = PrzygotujDaneRCA_WypelnijRobRCZA(vMcRaportu, vRokRaportu, kodZusUMZAK, zszibase, zszibase2, zszibase10);
            if (bylo)
            {
                // Version 3 uses the FormularzeZUS_2_1 form, 4 uses 2_2 and 5 uses 2_10. Any other
                // value creates no form and still returns the helper's result.
                switch (wersja_Kedu)
                {
                    case 3:
                        FormularzeZUS_2_1.ZUS_RCA fr = new FormularzeZUS_2_1.ZUS_RCA();
                        fr.TworzFormularz(zszibase.ToArray(), vNrRaportu, vMcRaportu.ToString(), vRokRaportu.ToString(), vDataDok);
                        break;
                    case 4:
                        FormularzeZUS_2_2.ZUS_RCA fr2 = new FormularzeZUS_2_2.ZUS_RCA();
                        fr2.TworzFormularz(zszibase2.ToArray(), vNrRaportu, vMcRaportu.ToString(), vRokRaportu.ToString(), vDataDok);
                        break;
                    case 5:
                        FormularzeZUS_2_10.ZUS_RCA fr3 = new FormularzeZUS_2_10.ZUS_RCA();
                        fr3.TworzFormularz(zszibase10.ToArray(), vNrRaportu, vMcRaportu.ToString(), vRokRaportu.ToString(), vDataDok);
                        break;
                }

            }
            return bylo;
        }
        #endregion RCA

        //--------------------------------------------------------------------------
        //--------------------------------------------------------------------------

    }
}
