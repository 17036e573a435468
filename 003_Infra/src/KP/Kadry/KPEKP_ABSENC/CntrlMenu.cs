/*
 * Provides menu entry points for absence reports and a monthly absence export, and each one checks
 * an HR permission before it opens a form or does any work. The CSV export asks for a month,
 * fetches rows from KPAbsenc, asks for a folder and writes one semicolon-separated line per
 * absence. HR_WYDRUKI_ABSLIMGEN fills the dataset in ds with one limit row per employee. Because
 * ds is internal, code that is handed this instance, such as the limit form, can read those rows.
 * WyznaczWartoscKolumnyLPNazImieSortIUsunNazwiska then numbers the rows in the order given by a
 * binding source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infra.Automaty;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Slowniki;
using Infra.Standardy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using System.Data;
using Application = System.Windows.Forms.Application;
using DataTable = System.Data.DataTable;
using Infra.KP.Kadry.KPEKP_ABSENC.Model;

namespace Infra.KP.Kadry.KPEKP_ABSENC
{
    [InfraExecutable("Infra", "Zestawienie absencji za okres")]
    [DbVersion(1, 64)]
    public class CntrlMenu
    {
        /// <summary>
        /// Holds the operator's rights, which every permission check here uses and which are passed
        /// on to each form and controller created here.
        /// </summary>
        private Uprawnienia upr = null;
        /// <summary>
        /// HR_WYDRUKI_ABSLIMGEN replaces this dataset with a new instance on each run, so a
        /// reference taken to the earlier instance will not see the new rows.
        /// </summary>
        internal DSRobAbsencje ds = new DSRobAbsencje();

        public CntrlMenu(Uprawnienia upr)
        {
            this.upr = upr;
        }


        #region Statyczne

        /// <summary>
        /// Creates a new controller on every call; no instance is cached or shared between callers.
        /// </summary>
        public static CntrlMenu DajUchwyt(Uprawnienia upr)
        {
            CntrlMenu cntrl = new CntrlMenu(upr);
            return cntrl;
        }

        #endregion Statyczne

        #region Wydruki

        [InfraExecutable("NKP", "Zestawienie absencji za okres")]
        [InfraPerm("HR", "PULPITM", "WYDRUKI")]
        public void HR_WYDRUKI_ABSENCJE()
        {
            // Unlike the other entry points, this check also requires the POKAZ action under the
            // same permission path.
            if (upr.CzyUprawniony("HR", "PULPITM", "WYDRUKI", "POKAZ"))
            {
                FrmWydrukAbsencji bFrm = new FrmWydrukAbsencji(upr);
                bFrm.PokazWydrukAbsencji(null);
            }
            else
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }
        [InfraExecutable("NKP", "Zestawienie stanu absencji z limitem za rok kalendarzowy")]
        [InfraPerm("HR", "PULPITM", "WYDRUKI")]
        public void HR_WYDRUKI_ABSLIM()
        {
            if (upr.CzyUprawniony("HR", "PULPITM", "WYDRUKI"))
            {
                // The form receives this controller, which gives it access to HR_WYDRUKI_ABSLIMGEN
                // and to the internal ds field.
                FrmWydrukAbsencjiLimit bFrm = new FrmWydrukAbsencjiLimit(upr, this);
                bFrm.PokazWydrukAbsencji(null);
            }
            else
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }

        [InfraExecutable("NKP", "Eksport absencji do pliku")]
        [InfraPerm("HR", "PULPITM", "WYDRUKI")]
        public void FEPA_EksportAbcencji()
        {
            if (upr.CzyUprawniony("HR", "PULPITM", "WYDRUKI"))
            {
                FrmWyborDaty frmDat = new FrmWyborDaty("Eksport absencji", "Wybierz miesiąc");
                frmDat.StartPosition = FormStartPosition.CenterScreen;
                frmDat.WlasnyFormat = "MM/yyyy";
                // A null result means no month was chosen, so the export stops before any data is
                // read or any file is touched.
                DateTime? dOkres = frmDat.PokazOkno("Eksport absencji", "Wybierz miesiąc", DateTime.Today);
                if (dOkres == null)
                {
                    return;
                }
                // The row count decides the path: an empty month only shows an information toast,
                // and no folder dialog opens.
                DataTable dt = KPAbsenc.FEPA_EksportAbcencji(dOkres.Value);
                if (dt.Rows.Count > 0)
                {
                    FrmFolder frmSciezka = new FrmFolder("Folder zapisu pliku", null, "Eksport absencji");
                    frmSciezka.StartPosition = FormStartPosition.CenterScreen;
                    if (frmSciezka.Pokaz() == DialogResult.OK)
                    {
                        // The file name is built from the chosen month, with the month padded to
                        // two digits, so month 3 yields "_03.csv" after the year.
                        var nazwa = "abs_fepa_" + dOkres.Value.Year + "_" + dOkres.Value.Month.ToString().PadLeft(2, '0') + ".csv";
                        var sciezka = Path.Combine(frmSciezka.Folder, nazwa);
                        FileInfo fiEksportAbs = new FileInfo(sciezka);
                        // Any existing file with the same name is deleted first, so a repeated
                        // export for the same month replaces the earlier file.
                        if (fiEksportAbs.Exists) fiEksportAbs.Delete();
                        StreamWriter swEksportAbs = fiEksportAbs.CreateText();
                        swEksportAbs.WriteLine(
                            "RodzajID; " +
                            "ID; " +
                            "KodAbsencji; " +
                            "Nazwisko; " +
                            "Imie; " +
                            "OdDnia; " +
                            "OdGodz; " +
                            "DoDnia; " +
                            "DoGodz; " +
                            "Anulowana");
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Columns are written by position. Columns 0–4 and 9 go out as trimmed
                            // text, 5 and 7 as short dates, and 6 and 8 as short times, all in the
                            // current culture's formats. Columns 5 to 8 are cast directly to
                            // DateTime.
                            swEksportAbs.WriteLine(
                                dr[0].ToString().Trim() + ";" +
                                dr[1].ToString().Trim() + ";" +
                                dr[2].ToString().Trim() + ";" +
                                dr[3].ToString().Trim() + ";" +
                                dr[4].ToString().Trim() + ";" +
                                ((DateTime)dr[5]).ToShortDateString().Trim() + ";" +
                                ((DateTime)dr[6]).ToShortTimeString().Trim() + ";" +
                                ((DateTime)dr[7]).ToShortDateString().Trim() + ";" +
                                ((DateTime)dr[8]).ToShortTimeString().Trim() + ";" +
                                dr[9].ToString().Trim()
                                );
                        }
                        // Closing flushes the buffered lines to disk before the success toast is
                        // shown.
                        swEksportAbs.Close();
                        InfraToastNotifier.Sukces("Zapisano plik eksportu absencji", "");
                    }
                }
                else
                {
                    InfraToastNotifier.Informacja("Brak absencji w wybranym miesiącu", "");
                }
            }
            else
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }

        /// <summary>
        /// Fills ds.ROBAbsencjeLimit with one row per employee who has a contract valid between
        /// pDataOd and pDataDo, for absence code pKodAbs. It reads the limit state for the calendar
        /// year of pDataDo. pPodstDodat and pTypUmowy are read by their first character, so both
        /// must be non-empty.
        /// </summary>
        internal void HR_WYDRUKI_ABSLIMGEN(DateTime pDataOd,
                                                 DateTime pDataDo,
                                                 string pTypUmowy,
                                                 string pPodstDodat,
                                                 string pKodAbs)
        {
            CntrlAbsencje cAbs = new CntrlAbsencje(upr);
            // A new dataset is created on each run, so rows from a previous call are dropped.
            ds = new DSRobAbsencje();
            CntrlXSlowOperator cntrlSlOperUprawn = new CntrlXSlowOperator(upr);
            ds.ROBAbsencjeLimit.Clear();
            DataTable infUKP = KPKUPiC.DajWazneUmowyWOkresie(pDataOd, pDataDo, pPodstDodat[0]);
            SymbolOpis[] dostKO = KPSlKOrg.DajObszarSlownikaSkrot("XSK");
            // ToDictionary throws if the XSK area contains the same symbol twice.
            Dictionary<string, string> komorkiOrgan = dostKO.ToDictionary(ko => ko.Symbol, ko => ko.Opis);
            // The keys are copied to a list first, because removing entries from a dictionary
            // while enumerating its own Keys collection would throw.
            foreach (string ko in komorkiOrgan.Keys.ToList())
            {
                // Each department is checked against the operator's Wybor right as of pDataDo, and
                // departments that are refused are removed.
                if (cntrlSlOperUprawn.
                        CzyUprawniony("KPSLKORG",
                        "XKP", upr.Login,
                        "Wybor", ko, pDataDo) == false) komorkiOrgan.Remove(ko);
            }
            int nrEwid = 0;
            int rokKalendarzowy = pDataDo.Year;
            KPKUPiC KUPiC = null;
            KPKHP KHP = null;
            XKOP XKOP1 = null;
            string komorka = "";
            string nzKomorka = "";
            WymiarEtatu dost1;
            decimal etat;
            bool okrNieprzepracowany = false;
            foreach (DataRow r in infUKP.Rows)
            {
                KUPiC = KPKUPiC.DataRow2KPKUPiC(r);
                // Only the first row of each run of equal nrEwid values is processed, so an
                // employee with several contracts is reported once, from the first contract in row
                // order. This depends on the rows arriving grouped by nrEwid.
                if (nrEwid != KUPiC.nrEwid)
                    nrEwid = KUPiC.nrEwid;
                else
                    continue;

                // Takes the employee's last history record before pDataDo for this contract; if
                // there is none, the employee is skipped.
                KHP = KPKHP.DajObiektOstatniPrzedDataTylkoUA(nrEwid,
                                                     pTypUmowy[0],
                                                     KUPiC.nrUmowy,
                                                     pDataDo);
                if (KHP == null) continue;
                komorka = KHP.komorka;
                nzKomorka = KHP.nzKomorka;
                // Departments the operator lacks "Wybor" rights for were removed above, so their
                // employees are skipped here, as are those with no cell in their history.
                if (komorka == null || !komorkiOrgan.ContainsKey(komorka)) continue;
                etat = 0;
                if (!string.IsNullOrEmpty(KHP.etat))
                {
                    dost1 = new WymiarEtatu();
                    dost1 = dost1.FromString00L00M(KHP.etat);
                    etat = dost1.DecimalEtat;
                }
                okrNieprzepracowany = false;
                // The employee is marked suspended when any type C history record has a suspension
                // range that contains pDataDo, with both ends inclusive.
                KPKHP[] khpOk = KPKHP.DajObiektyTypZmiany(nrEwid, pTypUmowy[0], KUPiC.nrUmowy, "C");
                if (khpOk != null)
                {
                    foreach (KPKHP kk in khpOk)
                    {
                        if (kk.dZawieszOd <= pDataDo && pDataDo <= kk.dZawieszDo)
                        {
                            okrNieprzepracowany = true;
                            break;
                        }
                    }
                }
                KPLimitAbsStan2 stanAb = cAbs.KPEKP_ABS_STAN(rokKalendarzowy, pKodAbs, nrEwid, pPodstDodat);
                // A pPodstDodat of "P" selects enum value 0, and any other value selects 1.
                KPLimityAbsPrac[] limitAbsPl = KPLimityAbsPrac.DajLimityAbsencjiDlaUmowySkaldnika(nrEwid, (TypUmowyOPraceEnum)(pPodstDodat=="P"?0:1),pKodAbs);
                decimal bodniAbs = 0;
                decimal wymAbs = 0;
                DSRobAbsencje.ROBAbsencjeLimitRow rAbs = ds.ROBAbsencjeLimit.NewROBAbsencjeLimitRow();
                // The used day and hour totals start from the yearly state and are added onto the
                // new row's default values.
                rAbs.LimitWykorzDni += stanAb.LimitWykorzystany.LimitDni;
                rAbs.LimitWykorzGodz = stanAb.LimitWykorzystany.LimitGodzin.InfraSqlHM;
                rAbs.LimitWykorzGodzDec = rAbs.LimitWykorzGodzDec + stanAb.LimitWykorzystany.LimitGodzin.DecimalHM;
                bool bylWolneZaNadgod = false;
                foreach (KPLimityAbsPrac nArb in limitAbsPl)
                {
                    // bodniAbs keeps the first non-zero daily norm found for the year, in
                    // InfraSqlHM form. wymAbs keeps the largest wymNabytyStaz among that year's
                    // entries.
                    if (nArb.rok == rokKalendarzowy && nArb.normaDob != 0)
                    {
                        if (bodniAbs == 0) bodniAbs = nArb.normaDob;
                    }

                    if (nArb.rok == rokKalendarzowy && nArb.wymNabytyStaz > wymAbs) wymAbs = nArb.wymNabytyStaz;
                    // Entries for the year with action WE and this absence code are added both to
                    // the WE counters and to the used totals. The hours text is rebuilt by adding
                    // HMS values. Example: 1 day and 8 hours used, plus a WE entry of 1 day and 4
                    // hours, gives 2 days and 12 hours used.
                    if (nArb.rok == rokKalendarzowy && nArb.akcja3 == "WE" && nArb.kodSkl == pKodAbs)
                    {
                        rAbs.LimitWykorzWEDni += nArb.limitDni;
                        rAbs.LimitWykorzWEGodzDec += WymiarCzasuHMS.FromInfraSqlHM(nArb.limitGodz).DecimalHM;
                        rAbs.LimitWykorzDni += nArb.limitDni;
                        rAbs.LimitWykorzGodzDec += WymiarCzasuHMS.FromInfraSqlHM(nArb.limitGodz).DecimalHM;
                        rAbs.LimitWykorzGodz =
                            (WymiarCzasuHMS.FromInfraSqlHM(nArb.limitGodz) +
                            WymiarCzasuHMS.FromInfraSqlHM(rAbs.LimitWykorzGodz)).InfraSqlHM;
                        bylWolneZaNadgod = true;
                    }
                }

                rAbs.NrEwid = nrEwid;
                rAbs.PodstDodat = pPodstDodat;
                rAbs.KodAbsencji = pKodAbs;
                rAbs.WymiarNabyty = wymAbs;
                if (stanAb.LimitPrzyslugujacy != null)
                {
                    rAbs.LimitBODni = stanAb.LimitPrzyslugujacy.Value.BODni;
                    rAbs.LimitBiezacyDni = stanAb.LimitPrzyslugujacy.Value.PrzysDni;
                    rAbs.LimitDniTel = stanAb.LimitPrzyslugujacy.Value.PrzysTel;
                }
                if (stanAb.LimitPozostaly != null)
                {
                    rAbs.LimitPozostDni = stanAb.LimitPozostaly.Value.LimitDni;
                    rAbs.LimitPozostGodz = stanAb.LimitPozostaly.Value.LimitGodzin.InfraSqlHM;
                    // When WE entries were found, their days and hours are subtracted from the
                    // remaining amounts taken from the yearly state.
                    if (bylWolneZaNadgod)
                    {
                        rAbs.LimitPozostDni = rAbs.LimitPozostDni -  rAbs.LimitWykorzWEDni;
                        rAbs.LimitPozostGodz =
                            (stanAb.LimitPozostaly.Value.LimitGodzin - WymiarCzasuHMS.FromDecimalHM(rAbs.LimitWykorzWEGodzDec)).InfraSqlHM;
                    }
                    rAbs.LimitPozostTel = stanAb.LimitPozostaly.Value.LimitDniNZ;
                    // Remaining hours without the opening balance are found by subtracting the
                    // opening days multiplied by the daily norm. Example: 2 opening days with a
                    // norm whose DecimalHM is 8 give 16, so 40 remaining becomes 24.
                    WymiarCzasuHMS gg = WymiarCzasuHMS.FromInfraSqlHM(bodniAbs);
                    decimal bodec = rAbs.LimitBODni * gg.DecimalHM;
                    rAbs.LimitPozostGodzBezBODec =
                        (WymiarCzasuHMS.FromInfraSqlHM(rAbs.LimitPozostGodz) - WymiarCzasuHMS.FromDecimalHM(bodec)).DecimalHM;
                }
                // Counts the opening-balance days still unused. Example: 5 opening days with 3
                // used leaves 2 days, and their hours are 2 times the daily norm. If the result is
                // zero or below, both fields keep their defaults.
                decimal dniBOWzZw = rAbs.LimitBODni - rAbs.LimitWykorzDni;
                if (dniBOWzZw > 0)
                {
                    rAbs.LimitPozostBoDni = dniBOWzZw;
                    WymiarCzasuHMS tt = WymiarCzasuHMS.FromInfraSqlHM(bodniAbs);
                    rAbs.LimitPozostBoGodzDec = tt.DecimalHM * dniBOWzZw;
                }
                rAbs.Komorka = komorka;
                rAbs.KomorkaOpis = nzKomorka;
                XKOP1 = XKOP.DajObiekt("XKP", nrEwid);
                rAbs.Status = XKOP1.status;
                rAbs.NazwiskoImiona = XKOP1.DajNazweSkr();
                rAbs.Zawieszona = okrNieprzepracowany;
                // A contract counts as ended only when its end date falls after year 1900 and
                // before pDataDo; an end date in 1900 or earlier is treated as not ended.
                rAbs.Zakonczona = KUPiC.dataZakoncz.Year>1900 && KUPiC.dataZakoncz < pDataDo;
                ds.ROBAbsencjeLimit.AddROBAbsencjeLimitRow(rAbs);
            }

        }
        #endregion Wydruki

        /// <summary>
        /// Walks the rows in bs order and writes two numbers. LPNAzImieSort is a running number
        /// assigned at each change of NrEwid. LP is a group number that rises whenever the sort-key
        /// values differ from the previous row's.
        /// </summary>
        internal void WyznaczWartoscKolumnyLPNazImieSortIUsunNazwiska(BindingSource bs, DSRobAbsencje dset)
        {
            DataColumn[] sltCol;
            Type stringType = typeof(string);
            string bsSort = bs.Sort;
            if (string.IsNullOrWhiteSpace(bsSort))
            {
                sltCol = new DataColumn[0];
            }
            else
            {
                // Each comma-separated sort clause contributes its first space-separated word, so
                // "Komorka ASC, NrEwid DESC" yields the columns Komorka and NrEwid. These names
                // must exist in ROBAbsencjeLimit.
                string[] ff = bsSort.Split(',');
                List<string> colSort = new List<string>();
                for (int i = 0; i < ff.Length; i++)
                {
                    string sr = ff[i];
                    string sr1 = sr.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                    colSort.Add(sr1);
                }
                sltCol = new DataColumn[colSort.Count];
                for (int i = 0; i < sltCol.Length; i++)
                {
                    sltCol[i] = dset.ROBAbsencjeLimit.Columns[colSort[i]];
                }
            }
            object[] prevVals = new object[sltCol.Length];
            object[] vals = new object[sltCol.Length];
            int rowNo = 0;
            int groupNo = 0;
            int nrewid = 0;
            int lpnm = 1;
            var bs1 = bs;
            foreach (DataRowView item in bs1)
            {
                DSRobAbsencje.ROBAbsencjeLimitRow ab = (DSRobAbsencje.ROBAbsencjeLimitRow)item.Row;
                // Only the first row of each consecutive run with the same NrEwid receives a
                // number; later rows in that run keep their existing value. Comparison starts from
                // 0.
                if (ab.NrEwid != nrewid)
                {
                    nrewid = ab.NrEwid;
                    ab.LPNAzImieSort = (lpnm++).ToString();
                }
                // With no sort, LP is simply the 1-based position in the view.
                if (sltCol.Length == 0)
                {
                    ab.LP = rowNo + 1;
                }
                else
                {
                    for (int i = 0; i < sltCol.Length; i++)
                    {
                        if (sltCol[i].DataType == stringType)
                        {
                            // Null strings are compared as empty text, so a null value and an
                            // empty value fall into the same group.
                            if (ab.IsNull(sltCol[i]))
                            {
                                vals[i] = "";
                            }
                            else
                            {
                                vals[i] = ab[sltCol[i]];
                            }
                        }
                        else vals[i] = ab[sltCol[i]];
                    }
                    // Example with sort Komorka and rows A, A, B: LP becomes 1, 1, 2.
                    // SequenceEqual compares the boxed values element by element using Equals.
                    if (rowNo == 0 || !vals.SequenceEqual(prevVals))
                    {
                        groupNo++;
                    }
                    ab.LP = groupNo;
                    // The current key is copied into prevVals rather than referenced, because vals
                    // is overwritten on the next row.
                    Array.Copy(vals, prevVals, vals.Length);
                }
                rowNo++;
            }
            var nfe = new DSRobAbsencje.ROBAbsencjeLimitDataTable();
            // Setting Sort here leaves the caller's binding source ordered by LP after the method
            // returns.
            bs.Sort = "LP";
            foreach (DataRowView item in bs)
            {
                DSRobAbsencje.ROBAbsencjeLimitRow nb = (DSRobAbsencje.ROBAbsencjeLimitRow)item.Row;
                nfe.ImportRow(nb);
            }
        }
        
    }
}
