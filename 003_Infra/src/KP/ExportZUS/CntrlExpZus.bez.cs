/*
 * Builds and prints a statement of absences and ZUS benefits for the DRA declaration, and holds
 * helpers that reconcile insurance-title rows in the shared DSExportZus dataset. The menu entry
 * opens a conditions dialog in a loop. Each time it is confirmed, a fresh dataset is created and
 * the report runs under a progress dialog. The report merges absence records clipped to the period
 * and then payroll components into RetAbsencje rows keyed by person, insurance code, ZUS code and
 * sequence start, and totals benefit amounts per benefit code in RobSumySkl. Every step works on
 * the ds field, whose working tables are cleared and reloaded before each lookup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.Standardy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Dziedzinowa;

namespace Infra.KP.ExportZUS
{
    partial class CntrlExpZus 
    {
        /// <summary>
        /// Exposes the same dataset instance that the report fills; assigning it replaces the ds
        /// field used by every method here.
        /// </summary>
        public DSExportZus dsExportZUS
        {
            get { return this.ds; }
            set { this.ds = value; }
        }

        #region Drukuj RSA21

        [InfraExecutable("NKP", "ZUS - Zestawienie absencji i zasiłków do DRA")]
        [InfraPerm("ZUS", "WYDRUK", "ABSENCJE")]
        public void KPEXPZUS_DRUK_RSA_Warunki()
        {
            // True when an active object exists for the current firm period under "XFZ"; it only
            // tells the dialog whether to offer a choice of plant.
            bool podzNaZakl = XFirmaCechy.DajObiektAktywny(CntrlXOkresy.okresFirmy.okresO, "XFZ") != null;
            XOkresy xokres = XOkresy.DajXOkres(CntrlXOkresy.okresFirmy.okresO);
            // The first plant of the period under "XSZ" is preselected in the dialog together with
            // the period's start date.
            XZaklady xzakl = XZaklady.PierwszyZakladWOkresie(xokres.okresO, "XSZ");

            FrmKPEXPZUS_DRUK_Warunki warDialog = new FrmKPEXPZUS_DRUK_Warunki(this.upr);
            warDialog.podzialNaZakl = podzNaZakl;
            warDialog.DataOd = xokres.dataOd;
            warDialog.Zaklad = xzakl;
            warDialog.Text = "Zestawienie absencji i zasiłków do DRA";

            // The dialog stays open for repeated runs: every OK prints one report with the chosen
            // plant, range and variant, and any other result ends the loop.
            while (warDialog.OtworzKPEXPZUS_DRUK_Warunki(null) == DialogResult.OK)
            {
                // RetAbsencje and RobSumySkl are never cleared inside the report, so a new dataset
                // is required here or rows from the previous run would merge into this one.
                ds = new DSExportZus();
                KPEXPZUS_DRUK_RSA(warDialog.Zaklad.syZak, warDialog.DataOd, warDialog.DataDo, warDialog.Wariant, null);
            }
        }

        /// <summary>
        /// Drukuj zestawienie absencji do DRA na podst listy płac - bez banku absencji
        /// </summary>
        /// <param name="parSyZak">skrot nazwy firmy</param>
        /// <param name="parOkresOd">od</param>
        /// <param name="parOkresDo">do</param>
        private void KPEXPZUS_DRUK_RSA(string parSyZak, DateTime parOkresOd, DateTime parOkresDo, char parWariant, IWin32Window oknoRodzica)
        {

            // The progress dialog runs the Logika delegate below and cannot be cancelled; a
            // failure is reported through its result and its Blad property after ShowDialog
            // returns.
            RaportPostepuDialog rp = new RaportPostepuDialog();
            rp.Text = "Przetwarzanie raportów";
            rp.StylPaskaPostepu = ProgressBarStyle.Marquee;
            rp.InformacjaPoczatkowa = "Trwa przetwarzanie, proszę czekać...";
            rp.MoznaAnulowac = false;
            rp.Logika = (reporter) =>
            {
                XSlSkPl xslsk = new XSlSkPl();
                // The absence table is emptied before loading so that only absences from
                // parOkresOd to parOkresDo drive the first pass.
                ds.KPAbsenc.Clear();
                KPAbsenc.DajAbsencje_ZusPdo200_ExportZusDrukRSA21(ds, parOkresOd.Date, parOkresDo.Date);

                #region Tworzenie wierszy grupujących według Nr ewidencji, ub.zus bs,kodu ubezp,daty ciągu
                foreach (DSExportZus.KPAbsencRow rowAbsenc in ds.KPAbsenc)
                {
                    // The pay-component dictionary entry for the absence code supplies the ZUS
                    // code used as part of the grouping key.
                    xslsk = XSlSkPl.DajObiekt(rowAbsenc.KodAbsencji);

                    // The insurance-title table is reused for each absence, so it is cleared and
                    // reloaded for this absence's person, contract and sequence start date before
                    // the inner loop.
                    ds.KPKUPiCUZUS.Clear();
                    KPKUPiCUZUS.DajUmowyZaOkresDo_ExportZusRaporty411(ds, rowAbsenc.NrEwid, rowAbsenc.TypUmowy[0], rowAbsenc.NrUmowy, rowAbsenc.DCiagAbsencji);
                    
                    foreach (DSExportZus.KPKUPiCUZUSRow rowKPKupicUZus in ds.KPKUPiCUZUS)
                    {
                        // The key is person, ZUS insurance code, ZUS absence code and sequence
                        // start date, so absences that belong to the same sequence and title merge
                        // into one row.
                        DSExportZus.RetAbsencjeRow rowRetAbsencje = ds.RetAbsencje.FindByNrEwidKodUbZUSKodZusPDCiag(rowKPKupicUZus.NrEwid, rowKPKupicUZus.KodUbZUS, xslsk.kodZusP, rowAbsenc.DCiagAbsencji.Date);

                        if (rowRetAbsencje != null)
                        {
                            bool modi = false;

                            // For an existing row the end is only pushed later, and the start is
                            // only raised to the period start; the absence's own start is not
                            // applied here.
                            if (DateTime.Compare(rowAbsenc.DataDo, rowRetAbsencje.DoDnia) > 0)
                            {
                                modi = true;
                                rowRetAbsencje.DoDnia = rowAbsenc.DataDo;
                            }
                            // The next two checks clamp the row to the report period. For example,
                            // an absence from day 10 to day 20 with a period ending on day 15
                            // keeps day 10 and becomes day 15.
                            if (DateTime.Compare(parOkresOd.Date, rowRetAbsencje.OdDnia) > 0)
                            {
                                modi = true;
                                rowRetAbsencje.OdDnia = parOkresOd.Date;
                            }
                            if (DateTime.Compare(parOkresDo.Date, rowRetAbsencje.DoDnia) < 0)
                            {
                                modi = true;
                                rowRetAbsencje.DoDnia = parOkresDo.Date;
                            }
                            // Inclusive day count: days 10 to 15 give 5 days of difference plus 1,
                            // which is 6.
                            rowRetAbsencje.IleDni = (rowRetAbsencje.DoDnia - rowRetAbsencje.OdDnia).Days + 1;
                            if (modi) rowRetAbsencje.AcceptChanges();
                        }
                        else
                        {
                            // A new row takes the person's name from the personnel register, and
                            // the absence's own dates are clipped to the period just as for merged
                            // rows.
                            rowRetAbsencje = ds.RetAbsencje.NewRetAbsencjeRow();
                            rowRetAbsencje.NrEwid = rowKPKupicUZus.NrEwid;
                            rowRetAbsencje.Nazwisko = XKOP.DajNazwiskoIImie1("XKP", rowKPKupicUZus.NrEwid);
                            rowRetAbsencje.KodUbZUS = rowKPKupicUZus.KodUbZUS;
                            rowRetAbsencje.KodZusP = xslsk.kodZusP;
                            rowRetAbsencje.DCiag = rowAbsenc.DCiagAbsencji.Date;
                            rowRetAbsencje.OdDnia = rowAbsenc.DataOd;
                            rowRetAbsencje.DoDnia = rowAbsenc.DataDo;
                            rowRetAbsencje.KodAbsencji = rowAbsenc.KodAbsencji;

                            if (DateTime.Compare(parOkresOd.Date, rowRetAbsencje.OdDnia) > 0)
                            {
                                rowRetAbsencje.OdDnia = parOkresOd.Date;
                            }

                            if (DateTime.Compare(parOkresDo.Date, rowRetAbsencje.DoDnia) < 0)
                            {
                                rowRetAbsencje.DoDnia = parOkresDo.Date;
                            }

                            rowRetAbsencje.IleDni = (rowRetAbsencje.DoDnia - rowRetAbsencje.OdDnia).Days + 1;

                            ds.RetAbsencje.AddRetAbsencjeRow(rowRetAbsencje);
                        }
                    }
                }

                #endregion
                

                // The second pass adds data from the payroll lists of the period: every list's
                // absence-related components widen the date ranges and supply benefit amounts.
                KPWyplatyRejestr.DajWyplatyZaOkres_ExportZusDrukRSA3(ds, parOkresOd.Date, parOkresDo.Date);
                foreach (DSExportZus.KPWyplatyRejestrRow rowKPWyplatyRejestr in ds.KPWyplatyRejestr)
                {
                    // The components table is emptied per list so that the inner loop sees only
                    // this list's rows.
                    ds.KpWyplatySkladniki.Clear();
                    ds.AcceptChanges();
                    KPWyplatySkladniki.DajWierszeDlaAbsencji_ExportZusRaportRSA5(ds, rowKPWyplatyRejestr.OkresO, rowKPWyplatyRejestr.RejestrLP[0], rowKPWyplatyRejestr.RokObrach, rowKPWyplatyRejestr.McObrach, rowKPWyplatyRejestr.NrListy);

                    foreach (DSExportZus.KpWyplatySkladnikiRow rowKpWyplatySkladniki in ds.KpWyplatySkladniki)
                    {
                        // A component without an absence number cannot be matched to an absence;
                        // the user is told which list, person and component, and processing
                        // continues with the next component.
                        if (rowKpWyplatySkladniki.IsNrAbsencjiNull())
                        {
                            MessageBox.Show(String.Format("Lista nr {0} pracownik nr {1} składnik {2} pusty numer absencji", rowKpWyplatySkladniki.NrListy.ToString(), rowKpWyplatySkladniki.NrEwid.ToString(), rowKpWyplatySkladniki.KodSkPl), "Popraw dane", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            continue;
                        }

                        int absnr = rowKpWyplatySkladniki.NrAbsencji;
                        xslsk = XSlSkPl.DajObiekt(rowKpWyplatySkladniki.KodSkPl);

                        string kodzup = xslsk.kodZusP;
                        // A description containing "KOREKTA" in any letter case switches to the
                        // correction ZUS code, and "?" marks a missing correction code so it is
                        // reported after the run.
                        if (rowKpWyplatySkladniki.OpisPzycji.ToUpper().Contains("KOREKTA"))
                        {
                            kodzup = xslsk.kodZusPKorekta;
                            if (String.IsNullOrEmpty(kodzup))
                            {
                                kodzup = "?";
                            }

                            
                        }

                        ds.KPKUPiCUZUS.Clear();
                        ds.AcceptChanges();
                        // Unlike the first pass, the titles are loaded for the whole report range,
                        // so one component can feed rows under several insurance codes.
                        KPKUPiCUZUS.DajUmowyZaOkresDo_ExportZusRaporty521(ds, rowKpWyplatySkladniki.NrEwid, rowKpWyplatySkladniki.TypUmowy[0], rowKpWyplatySkladniki.NrUmowy, parOkresOd.Date, parOkresDo.Date);
                        foreach (DSExportZus.KPKUPiCUZUSRow rowKPKupicUZus in ds.KPKUPiCUZUS)
                        {
                            // The absence is found by contract type, person and absence number;
                            // cancelled absences contribute nothing.
                            KPAbsenc rowKpAbsenc = KPAbsenc.DajObiekt(rowKPKupicUZus.TypUmowy[0], rowKPKupicUZus.NrEwid, absnr);
                            if (rowKpAbsenc.anulowanie.Value == true) continue;
                            DSExportZus.RetAbsencjeRow rowRetAbsencje = null;
                            // Any exception from the key lookup leaves the row null, so a new row
                            // is created for this component.
                            try
                            {
                                rowRetAbsencje = ds.RetAbsencje.FindByNrEwidKodUbZUSKodZusPDCiag(rowKPKupicUZus.NrEwid, rowKPKupicUZus.KodUbZUS, kodzup, rowKpAbsenc.dCiagAbsencji.Value.Date);
                            }
                            catch (Exception)
                            {
                            }

                            int kodzKonw = 0;
                            // TryParse leaves 0 when the code is not numeric, so "?" or an empty
                            // code never passes the amount test below.
                            int.TryParse(kodzup, out kodzKonw);


                            if (rowRetAbsencje == null)
                            {
                                rowRetAbsencje = ds.RetAbsencje.NewRetAbsencjeRow();
                                rowRetAbsencje.NrEwid = rowKPKupicUZus.NrEwid;
                                rowRetAbsencje.Nazwisko = XKOP.DajNazwiskoIImie1("XKP", rowKPKupicUZus.NrEwid);
                                rowRetAbsencje.KodUbZUS = rowKPKupicUZus.KodUbZUS;
                                rowRetAbsencje.KodZusP = kodzup;
                                rowRetAbsencje.DCiag = rowKpAbsenc.dCiagAbsencji.Value.Date;
                                // Component dates take precedence; the absence's own dates are
                                // used only when the component leaves them null.
                                rowRetAbsencje.OdDnia = rowKpWyplatySkladniki.IsOkresAbsOdNull() ? rowKpAbsenc.dataOd.Value.Date : rowKpWyplatySkladniki.OkresAbsOd.Date;
                                rowRetAbsencje.DoDnia = rowKpWyplatySkladniki.IsOkresAbsDoNull() ? rowKpAbsenc.dataDo.Value.Date : rowKpWyplatySkladniki.OkresAbsDo.Date;

                                // An amount is recorded only when the code is numerically above
                                // 200 and the balance value is non-zero, and only such rows get a
                                // benefit code for the totals.
                                if (kodzKonw > 200 && Math.Abs(rowKpWyplatySkladniki.WartoscBilansowa) > 0)
                                {
                                    rowRetAbsencje.Kwota = rowKpWyplatySkladniki.WartoscBilansowa;
                                    rowRetAbsencje.KodZasilku = rowKpWyplatySkladniki.KodSkPl;
                                }
                                rowRetAbsencje.KodAbsencji = rowKpWyplatySkladniki.KodSkPl;
                                ds.RetAbsencje.AddRetAbsencjeRow(rowRetAbsencje);
                            }
                            else
                            {
                                // A merged row only widens: an earlier component start moves
                                // OdDnia back and a later component end moves DoDnia forward.
                                // Nothing is clipped to the report period here.
                                if (!rowKpWyplatySkladniki.IsOkresAbsOdNull())
                                {
                                    if (DateTime.Compare(rowKpWyplatySkladniki.OkresAbsOd.Date, rowRetAbsencje.OdDnia) < 0)
                                    {
                                        rowRetAbsencje.OdDnia = rowKpWyplatySkladniki.OkresAbsOd.Date;
                                    }
                                }

                                if (!rowKpWyplatySkladniki.IsOkresAbsDoNull())
                                {
                                    if (DateTime.Compare(rowKpWyplatySkladniki.OkresAbsDo.Date, rowRetAbsencje.DoDnia) > 0)
                                    {
                                        rowRetAbsencje.DoDnia = rowKpWyplatySkladniki.OkresAbsDo.Date;
                                    }
                                }

                                

                                if (kodzKonw > 200 && Math.Abs(rowKpWyplatySkladniki.WartoscBilansowa) > 0)
                                {
                                    // Amounts of all matching components add up, while the benefit
                                    // code is taken from the last component that qualified.
                                    rowRetAbsencje.Kwota += rowKpWyplatySkladniki.WartoscBilansowa;
                                    rowRetAbsencje.KodZasilku = rowKpWyplatySkladniki.KodSkPl;
                                }

                                rowRetAbsencje.AcceptChanges();
                            }

                            // The payroll list fields are overwritten for every component, so a
                            // row ends up with the last list processed; sort variant '2' orders by
                            // these fields.
                            rowRetAbsencje.RejestrLP = rowKPWyplatyRejestr.RejestrLP;
                            rowRetAbsencje.RokObrach = rowKPWyplatyRejestr.RokObrach;
                            rowRetAbsencje.McObrach = rowKPWyplatyRejestr.McObrach;
                            rowRetAbsencje.NrListy = rowKPWyplatyRejestr.NrListy;
                            rowRetAbsencje.DataWyplaty = rowKPWyplatyRejestr.DataWyplaty;
                            rowRetAbsencje.IleDni = (rowRetAbsencje.DoDnia - rowRetAbsencje.OdDnia).Days + 1;

                            rowRetAbsencje.AcceptChanges();
                        }
                    }
                }

                // Rows with an empty benefit code carry no amount and are left out of the per-code
                // totals.
                foreach (DSExportZus.RetAbsencjeRow rowRetAbs in ds.RetAbsencje.Rows)
                {
                    if (rowRetAbs.KodZasilku == "") continue;

                    // One totals row exists per benefit code; it is created on first use with the
                    // component's short name, and later rows add to its Kwota.
                    DSExportZus.RobSumySklRow rowRobSkl = ds.RobSumySkl.FindByKodZasilku(rowRetAbs.KodZasilku);

                    if (rowRobSkl == null)
                    {
                        rowRobSkl = ds.RobSumySkl.NewRobSumySklRow();
                        rowRobSkl.KodZasilku = rowRetAbs.KodZasilku;
                        rowRobSkl.NazwaSkl = XSlSkPl.DajNazweSkr(rowRetAbs.KodZasilku);
                        ds.RobSumySkl.AddRobSumySklRow(rowRobSkl);
                    }

                    rowRobSkl.Kwota += rowRetAbs.Kwota;
                    rowRobSkl.AcceptChanges();
                }
                return null;
            };
            // ShowDialog runs the logic above; Abort is treated as a failure and the error held by
            // the progress dialog is shown instead of the report.
            DialogResult resultat = rp.ShowDialog(oknoRodzica);

            if (resultat == DialogResult.Abort)
                OknaDialogowe.ErrorSzablon("Wystąpił błąd podczas wykonywania operacji", "Błąd", rp.Blad);
            else
            {

                // Absence codes whose row has an empty ZUS code or the "?" correction marker are
                // listed once each, so the user sees which dictionary entries need a code.
                string[] listaAbsencji = ds.RetAbsencje.Where(abs => String.IsNullOrEmpty(abs.KodZusP) || abs.KodZusP == "?").Select(abs => abs.KodAbsencji).Distinct().ToArray();
                if (listaAbsencji.Length > 0)
                {

                    MessageBox.Show("Uwaga raport RSA może nie być zaimportowany do Programu Płatnika, ponieważ niektóre absencje nie mają wskazanego kodu ZUS lub kodu korekty w słowniku absencji: " + Environment.NewLine + String.Join(Environment.NewLine,listaAbsencji), "Brak danych", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                if (ds.RetAbsencje.Rows.Count > 0)
                {
                    // Both binding sources read from the same dataset: the first feeds the detail
                    // rows and the second the per-code totals.
                    BindingSource bs1 = new BindingSource(ds, ds.RetAbsencje.TableName);
                    BindingSource bs2 = new BindingSource(ds, ds.RobSumySkl.TableName);

                    // Variant '1' sorts by name and '2' by payroll list and then name; any other
                    // variant leaves the rows in the order they were added.
                    switch (parWariant)
                    {
                        case '1':
                            bs1.Sort = "Nazwisko";
                            break;
                        case '2':
                            bs1.Sort = "RokObrach, McObrach, NrListy,Nazwisko";
                            break;
                    }

                    bs2.Sort = "KodZasilku";

                    FrmKPZUSDRA02 fDrukData = new FrmKPZUSDRA02(this.upr);
                    // The header shows the range as month/year pairs, with month numbers not
                    // zero-padded.
                    fDrukData.DrukujZPodgladem(bs1, bs2, parSyZak, "Za okres od " + parOkresOd.Month.ToString() + "/" + parOkresOd.Year.ToString() + " do " + parOkresDo.Month.ToString() + "/" + parOkresDo.Year.ToString(), oknoRodzica);
                }
                else
                    MessageBox.Show("Brak danych spełniających warunki dla wydruku.", " Operacja nie powiodła się", MessageBoxButtons.OK);
            }
            // The progress dialog is disposed after both the error and the success paths.
            rp.Dispose();
        }


        #endregion

        #region Funkcje pomocnicze


        /// <summary>
        /// Sprawdza, czy dla pracownika istnieje tytuł ubezpieczenia w tym samym datasecie, w którym obowiązuje inny po tej dacie,
        /// ale inny niż rowid
        /// </summary>
        private bool SprawdzCzyJestInnaWaznaUmowaWDataSet(DSExportZus.KPKUPiCUZUSRow rowKPKupicUZus)
        {
            // flag is never changed, so every path that reaches the end returns false.
            bool flag = false;
            DateTime dstart = rowKPKupicUZus.OkresOd;
            string kodtytub = rowKPKupicUZus.KodUbZUS;
            // All title rows of this person and contract are read from storage, not from the
            // dataset, and sorted by start date ascending so the backward loop meets the latest
            // first.
            DataRow[] dr = KPKUPiCUZUS.DajWierszeNrEwid(rowKPKupicUZus.TypUmowy[0], rowKPKupicUZus.NrEwid, rowKPKupicUZus.NrUmowy, true).Select("", "OkresOd");
            List<KPKUPiCUZUS> kpkupiczus = new List<KPKUPiCUZUS>();
            foreach (DataRow rowdr in dr)
            {
                kpkupiczus.Add(KPKUPiCUZUS.DataRow2KPKUPiCUZUS(rowdr));
            }
            int licz = kpkupiczus.Count();
            if (licz == 0) return false;


            // Scanning from the latest title, rows that start on or after this row's start are
            // skipped; the first title that starts earlier decides the result.
            for (int i = licz - 1; i >= 0; i--)
            {
                KPKUPiCUZUS itemw = kpkupiczus[i];
                if (itemw.okresOd == null) continue;
                if (itemw.okresOd >= dstart) continue;
                if (itemw.okresOd < dstart)
                {
                    // The same code before this row means the title did not change, so false is
                    // returned. For a different code, the result is whether the dataset already
                    // has a row for this person with that earlier code. Example: this row has code
                    // A, and storage has B before A, so the dataset is searched for B.
                    if (itemw.kodUbZUS == kodtytub) return false;
                    kodtytub = itemw.kodUbZUS;
                    var rows = ds.KPKUPiCUZUS.Where(rek => rek.NrEwid == rowKPKupicUZus.NrEwid && rek.KodUbZUS == kodtytub);
                    return (rows.ToArray()).Length > 0 ? true : false;
                }
            }

            return flag;
        }

        /// <summary>
        /// DOpisuje brakujące umowy w dataset dla okresu pochodzącego na liste płac
        /// </summary>
        /// <param name="dopisujKazdaUmowe">True - dopis wszystkie brakujące umowy, które nie są podst dodatkowe
        /// false tylko dla listy typu C</param>
        private void DopiszBrakujaceOsobyWystepujaceNaListach(bool dopisujKazdaUmowe = true)
        {

            /*
             * Wypelnij pracownikami
             */
            List<int> nrEwidOsobyZDataSet = new List<int>();
            // Collects each person number already present in the dataset's titles once; a number
            // in this list means the person will not be added again below.
            for (int i = ds.KPKUPiCUZUS.Count - 1; i >= 0; i--)
            {
                var r_ = ds.KPKUPiCUZUS[i];
                KPKUPiCUZUS item = KPKUPiCUZUS.DataRow2KPKUPiCUZUS(r_);
                if (!nrEwidOsobyZDataSet.Contains(item.nrEwid.Value)) nrEwidOsobyZDataSet.Add(item.nrEwid.Value);
            }
            ds.KPKUPiCUZUS.AcceptChanges();


            DataTable dt = new DataTable();
            DataTable dtUmowyPodstDodat = new DataTable();


            KPWyplatyOsoby kpwo = null;



            // Requires at least one payroll list; the first list's billing year and month give the
            // cut-off date.
            if (ds.KPWyplatyRejestr.Count == 0)
            {
                throw new InvalidOperationException("Brak list płac w wybranym miesiącu");
            }

            var rejestrRow = ds.KPWyplatyRejestr[0];
            // parDataDo is the first day of the billing month, and contracts that ended before it
            // count as expired below.
            DateTime parDataDo = new DateTime((int)rejestrRow.RokObrach, (int)rejestrRow.McObrach, 1);


            foreach (DSExportZus.KPWyplatyRejestrRow rowRejestrWyplat in ds.KPWyplatyRejestr)
            {
                dt = KPWyplatyOsoby.DajWiersze(rowRejestrWyplat.OkresO, rowRejestrWyplat.RejestrLP[0], rowRejestrWyplat.RokObrach, rowRejestrWyplat.McObrach, rowRejestrWyplat.NrListy);

                foreach (DataRow rowKPWyplatyOsoby in dt.Rows)
                {

                    kpwo = KPWyplatyOsoby.DataRow2KPWyplatyOsoby(rowKPWyplatyOsoby);

                    // Reads the person's base or additional insurance title rows for the contract
                    // paid on this list; only the first returned row is used.
                    dtUmowyPodstDodat = KPKUPiCUZUS.DajWierszeNrEwidUbPodstDodat(kpwo.typUmowy.Value, kpwo.nrEwid.Value, kpwo.nrUmowyWyplaty, 'P', true);
                    // This branch applies when a title exists and either every contract is to be
                    // added or the list type is 'C'.
                    if (dtUmowyPodstDodat.Rows.Count > 0 && (dopisujKazdaUmowe || rowRejestrWyplat.RejestrLP[0] == 'C'))
                    {
                        try{
                            KPKUPiCUZUS rekDoWyplat = KPKUPiCUZUS.DataRow2KPKUPiCUZUS(dtUmowyPodstDodat.Rows[0]);
                            // When the exact title (type, person, contract, code, start) is
                            // missing from the dataset, the person is taken out of the known list
                            // so the final step adds the title.
                            if (ds.KPKUPiCUZUS.FindByTypUmowyNrEwidNrUmowyKodUbZUSOkresOd(rekDoWyplat.typUmowy.Value.ToString(), rekDoWyplat.nrEwid.Value, rekDoWyplat.nrUmowy, rekDoWyplat.kodUbZUS, rekDoWyplat.okresOd.Value) == null)
                            {
                                if (nrEwidOsobyZDataSet.Contains(kpwo.nrEwid.Value))
                                    nrEwidOsobyZDataSet.Remove(kpwo.nrEwid.Value);
                            }
                        }
                        catch (Exception ) { 

                        }
                    }
                    else
                    {
                        // Other branch: a title exists but only 'C' lists may add titles, or no
                        // title was found, in which case nothing is done here.
                        if (dtUmowyPodstDodat.Rows.Count > 0)
                        {
                            KPKUPiCUZUS rekZWyplat = KPKUPiCUZUS.DataRow2KPKUPiCUZUS(dtUmowyPodstDodat.Rows[0]);
                            // Looks for a dataset title of the same person and type but under a
                            // different contract number; only the first match is examined.
                            var rowszWDataSet = ds.KPKUPiCUZUS.AsEnumerable().Where(r_ => r_.NrEwid == rekZWyplat.nrEwid.Value && r_.NrUmowy != rekZWyplat.nrUmowy && r_.TypUmowy == rekZWyplat.typUmowy.Value.ToString());
                            var row = rowszWDataSet.ToArray();
                            if (row.Count() > 0 && !row[0].IsOkresDoNull())
                            {

                                try
                                {
                                    // A dataset title that ended before the billing month is
                                    // replaced when the paid contract has no end or runs into that
                                    // month. If the person then has no titles left, they are
                                    // dropped from the known list so the paid contract is added.
                                    if (row[0].OkresDo < parDataDo && (!rekZWyplat.okresDo.HasValue || rekZWyplat.okresDo.Value >= parDataDo))
                                    {
                                        ds.KPKUPiCUZUS.RemoveKPKUPiCUZUSRow(row[0]);
                                        ds.KPKUPiCUZUS.AcceptChanges();

                                        var wPracownika = ds.KPKUPiCUZUS.AsEnumerable().Where(r_ => r_.NrEwid == kpwo.nrEwid.Value);
                                        if (wPracownika.Count() == 0)
                                        {
                                            if (nrEwidOsobyZDataSet.Contains(kpwo.nrEwid.Value))
                                                nrEwidOsobyZDataSet.Remove(kpwo.nrEwid.Value);
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }

                            }
                            else
                            {
                                try
                                {
                                    // When only 'C' lists add titles and the paid contract's title
                                    // is already present, a title of another contract of the same
                                    // person, type and start date is removed from the dataset.
                                    if (!dopisujKazdaUmowe)
                                    {
                                        row = row = ds.KPKUPiCUZUS.AsEnumerable().Where(r_ => r_.OkresOd == rekZWyplat.okresOd.Value && r_.NrEwid == rekZWyplat.nrEwid.Value && r_.NrUmowy == rekZWyplat.nrUmowy && r_.TypUmowy == rekZWyplat.typUmowy.Value.ToString()).ToArray();
                                        if (row.Count() > 0)
                                        {
                                            row = ds.KPKUPiCUZUS.AsEnumerable().Where(r_ => r_.OkresOd == rekZWyplat.okresOd.Value && r_.NrEwid == rekZWyplat.nrEwid.Value && r_.NrUmowy != rekZWyplat.nrUmowy && r_.TypUmowy == rekZWyplat.typUmowy.Value.ToString()).ToArray();
                                            if (row.Count() > 0)
                                            {
                                                ds.KPKUPiCUZUS.RemoveKPKUPiCUZUSRow(row[0]);
                                                ds.KPKUPiCUZUS.AcceptChanges();

                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                }

                            }

                        }
                    }
                    // A person missing from the known list is added to it first, so a person paid
                    // on several lists gets at most one new title row.
                    if (!nrEwidOsobyZDataSet.Contains(kpwo.nrEwid.Value))
                    {
                        nrEwidOsobyZDataSet.Add(kpwo.nrEwid.Value);
                        // The title is read again for this person, and the first row is copied
                        // field by field; nullable values are set only when present.
                        dtUmowyPodstDodat = KPKUPiCUZUS.DajWierszeNrEwidUbPodstDodat(kpwo.typUmowy.Value, kpwo.nrEwid.Value, kpwo.nrUmowyWyplaty, 'P', true);
                        if (dtUmowyPodstDodat.Rows.Count > 0)
                        {
                            KPKUPiCUZUS rekZWyplat = KPKUPiCUZUS.DataRow2KPKUPiCUZUS(dtUmowyPodstDodat.Rows[0]);
                            DSExportZus.KPKUPiCUZUSRow utPoDd = ds.KPKUPiCUZUS.NewKPKUPiCUZUSRow();
                            utPoDd.NrEwid = rekZWyplat.nrEwid.Value;
                            utPoDd.TypUmowy = rekZWyplat.typUmowy.Value.ToString();
                            utPoDd.NrUmowy = rekZWyplat.nrUmowy;
                            utPoDd.KodUbZUS = rekZWyplat.kodUbZUS;
                            utPoDd.OkresOd = rekZWyplat.okresOd.Value;
                            if (rekZWyplat.okresDo.HasValue) utPoDd.OkresDo = rekZWyplat.okresDo.Value;
                            if (rekZWyplat.statusUb.HasValue) utPoDd.StatusUb = rekZWyplat.statusUb.Value.ToString();
                            utPoDd.KodNFZ = rekZWyplat.kodNFZ;
                            if (rekZWyplat.ubPodstDodat.HasValue) utPoDd.UbPodstDodat = rekZWyplat.ubPodstDodat.Value.ToString();
                            if (rekZWyplat.ubezpieczPrzerwa.HasValue) utPoDd.UbezpieczPrzerwa = rekZWyplat.ubezpieczPrzerwa.Value.ToString();
                            utPoDd.KodZUSPrzerwy = rekZWyplat.kodZUSPrzerwy;
                            utPoDd.KodAbsUbDodat = rekZWyplat.kodAbsUbDodat;
                            utPoDd.OpisPrzyczynyUbDod = rekZWyplat.opisPrzyczynyUbDod;
                            utPoDd.Oper = rekZWyplat.oper;
                            // DataCzas records the time the row was added to the dataset, not a
                            // time taken from storage.
                            utPoDd.DataCzas = DateTime.Now;
                            ds.KPKUPiCUZUS.AddKPKUPiCUZUSRow(utPoDd);
                        }
                    }

                }


            }
            /*
             * koniec wypełnienia
             */
        }

        /// <summary>
        /// Sprawdza, czy dla pracownika istnieje tytuł ubezpieczenia w tym samym datasecie, w którym obowiązuje inny po tej dacie,
        /// ale inny niż rowid dla tego okresu i nie jest do wpisany
        /// </summary>
        private bool SprawdzCzyJestInnaWaznaUmowaWDataSetDlaTegoOkresu(DSExportZus.KPKUPiCUZUSRow rowKPKupicUZus, DateTime parDataOd, DateTime parDataDo)
        {
            // flag is never changed, so false is returned unless a title starts inside the period.
            bool flag = false;
            DateTime dstart = parDataOd;
            // Only the person, type and contract number of the given row are used, to read its
            // titles from storage ordered by start date.
            DataRow[] dr = KPKUPiCUZUS.DajWierszeNrEwid(rowKPKupicUZus.TypUmowy[0], rowKPKupicUZus.NrEwid, rowKPKupicUZus.NrUmowy, true).Select("", "OkresOd");
            List<KPKUPiCUZUS> kpkupiczus = new List<KPKUPiCUZUS>();
            foreach (DataRow rowdr in dr)
            {
                kpkupiczus.Add(KPKUPiCUZUS.DataRow2KPKUPiCUZUS(rowdr));
            }
            int licz = kpkupiczus.Count();
            if (licz == 0) return false;

            // Titles with no start are ignored, as are titles that ended before parDataOd. A title
            // that starts on or after parDataOd and before parDataDo gives true. For example, with
            // a range from day 1 of one month to day 1 of the next, a title starting on day 15
            // gives true.
            for (int i = licz - 1; i >= 0; i--)
            {
                KPKUPiCUZUS itemw = kpkupiczus[i];
                if (itemw.okresOd == null) continue;
                if (itemw.okresDo != null && itemw.okresDo < dstart) continue;
                if (itemw.okresOd >= dstart && itemw.okresOd < parDataDo) return true;
            }

            return flag;
        }

        #endregion

        #region KPWYP_EKSP_RBC_FRM_ZUS

        private Infra.XInfra.XKP.Dziedzinowa.XKOPDokId DajDokument(int nrewid, string syslow)
        {
            XKOPDokId dokum = new XKOPDokId();
            XKOPDokId dokum2 = null;
            DataTable dt = null;
            // All identity documents of the person under "XKP" are read, then sorted by issue date
            // ascending.
            dt = XKOPDokId.DajWszystkoNrEwid(nrewid, "XKP");
            if (dt.Rows.Count > 0)
            {

                DataRow[] dra = dt.Select("", "DataWyd");
                // The most recently issued document is the default; the backward scan replaces it
                // with the most recently issued document of type "DO" when one exists.
                dokum = XKOPDokId.DataRow2XKOPDokId(dra[dra.Length - 1]);
                for (int i = dra.Length - 1; i >= 0; i--)
                {

                    dokum2 = XKOPDokId.DataRow2XKOPDokId(dra[i]);
                    if (dokum2.typDokum == "DO")
                    {
                        dokum = dokum2;
                        break;
                    }

                }
            }
            else
            {

                // With no documents, a new object with empty type and number is returned instead
                // of null, so callers can read both fields without a null check.
                dokum.typDokum = "";
                dokum.nrDokum = "";
            }
            return dokum;
        }

        #endregion

    }
}
