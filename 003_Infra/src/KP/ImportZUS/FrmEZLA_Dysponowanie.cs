/*
 * Shows imported e-ZLA certificates with their contracts and turns a chosen certificate into
 * registered absences for the chosen contract. UstawDane reloads the shared DataSet from the
 * controller passed to the constructor. dgMain shows the certificates, and dgUmowy shows the
 * contracts of the current certificate through the chained binding source. The buttons work on the
 * pair selected in the two grids. Qualification opens a dialog, registration saves absences
 * through the absence controller one date segment at a time, and deletion removes the certificate.
 * Each action ends with a reload that tries to restore both grid positions.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.ImportZUS;
using Infra.Standardy;
using Infra.Automaty;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.Testy;
using Infra.Typy;

namespace Infra.KP.ImportZUS
{
    public partial class FrmEZLA_Dysponowanie : Form
    {
        private IWin32Window oknoRodzica = null;
        /// <summary>
        /// Its Login is stamped as the operator on certificates that are registered or deleted, and
        /// it is passed on to the qualification dialog.
        /// </summary>
        private Uprawnienia upr = null;
        /// <summary>
        /// Source of all grid data; it fills ds in UstawDane.
        /// </summary>
        private CntrlImportZUS cntrl = null;

        public FrmEZLA_Dysponowanie(Uprawnienia upr_, CntrlImportZUS cntrl_)
        {
            this.InitializeComponent();
            // ExtendForm must run after InitializeComponent, because the extender control is
            // created there.
            this.infraFormExtender1.ExtendForm();
            this.upr = upr_;
            this.cntrl = cntrl_;

            // Rows are made twice as tall so that two-line cells fit under the two-line captions
            // set below, for example surname above first name.
            dgMain.Rows.DefaultSize *= 2;
            dgMain.Cols[1].Caption = "Nazwisko\nImię";
            dgMain.Cols[2].Caption = "PESEL\nWiek";
            dgMain.Cols[3].Caption = "Okres zw. od\ndo";
            dgMain.Cols[4].Caption = "Okres szpital od\ndo";
        }

        private void FrmEZLA_Dysponowanie_Load(object sender, EventArgs e)
        {
            this.UstawDane();
        }

        private void UstawDane()
        {
            // Positions are saved before the tables are cleared, because clearing resets the
            // grids.
            int curRow = dgMain.Row;
            int curUmowy = dgUmowy.Row;

            // The contract table is cleared before the certificate table, so that no child rows
            // are still linked through the relation that bdsUmowy follows when the parents go.
            this.ds.KPImportZLAUmowy.Clear();
            this.ds.KPImportZLA.Clear();
            this.cntrl.WczytajDaneDoDS(this.ds, false);
            // Sorting by start date on bds also orders dgUmowy, since bdsUmowy is chained to bds.
            this.bds.Sort = "OdDnia";

            // If the reload left fewer rows, setting the old index throws, and the grid falls back
            // to its last row.
            try
            {
                dgMain.Row = curRow;
            }
            catch
            {
                dgMain.Row = dgMain.Rows.Count - 1;
            }

            try
            {
                dgUmowy.Row = curUmowy;
            }
            catch
            {
                dgUmowy.Row = dgUmowy.Rows.Count - 1;
            }
        }

        private void dgMain_Click(object sender, EventArgs e)
        {
        }

        private void infraFlexGrid1_Click(object sender, EventArgs e)
        {

        }

        private void infraTextBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void btnKwalifikacja_Click(object sender, EventArgs e)
        {
            // An index of -1 means no record is selected. Both selections are needed, because the
            // contract is looked up by the certificate key plus NrUmowy.
            if (dgMain._BiezacyRekordIndeks == -1)
            {
                InfraToastNotifier.Ostrzezenie("Nie zaznaczono pozycji", "");
                return;
            }
            if (dgUmowy._BiezacyRekordIndeks == -1)
            {
                InfraToastNotifier.Ostrzezenie("Nie zaznaczono umowy", "");
                return;
            }

            try
            {
                // The certificate is reread from storage by series, number and PESEL instead of
                // taken from the grid row. The contract row is then fetched with the same key and
                // the selected contract number.
                KPImportZLA kpImportZLA = KPImportZLA.DajObiekt(this.dgMain._BiezacyRekord["Seria"].ToString(), this.dgMain._BiezacyRekord["Numer"].ToString(), this.dgMain._BiezacyRekord["Pesel"].ToString());
                int curRow = dgMain.Row;

                KPImportZLAUmowy kpImportZLAUm = KPImportZLAUmowy.DajObiekt(kpImportZLA.seria, kpImportZLA.numer, kpImportZLA.pesel, this.dgUmowy._BiezacyRekord["NrUmowy"].ToString());

               
                using (FrmEZLA_Kwalifikowanie okno = new FrmEZLA_Kwalifikowanie(this.upr, kpImportZLA, kpImportZLAUm))
                {
                    // Data is reloaded only when the dialog confirms with OK; otherwise the grids
                    // keep their current contents.
                    if (okno.ShowDialog(this) == DialogResult.OK)
                    {
                        UstawDane();
                    }
                }
                
                int curUmowy = dgUmowy.Row;

                try
                {
                    dgMain.Row = curRow;
                }
                catch
                {
                    dgMain.Row = dgMain.Rows.Count - 1;
                }

                try
                {
                    dgUmowy.Row = curUmowy;
                }
                catch
                {
                    dgUmowy.Row = dgUmowy.Rows.Count - 1;
                }

            }
            catch (Exception ex)
            {
                // A failed lookup or a dialog error is shown as an error and resets the main grid
                // row.
                Infra.Standardy.OknaDialogowe.ErrorSzablon("Nieznany błąd", ex);
                this.dgMain.Row = 1;
            }
        }

        private void btnZarejestruj_Click(object sender, EventArgs e)
        {      
            if (dgMain._BiezacyRekordIndeks == -1)
            {
                InfraToastNotifier.Ostrzezenie("Nie zaznaczono pozycji", "");
                return;
            }
            if (dgUmowy._BiezacyRekordIndeks == -1)
            {
                InfraToastNotifier.Ostrzezenie("Nie zaznaczono umowy", "");
                return;
            }

            KPImportZLA kpImportZLA = KPImportZLA.DajObiekt(this.dgMain._BiezacyRekord["Seria"].ToString(), this.dgMain._BiezacyRekord["Numer"].ToString(), this.dgMain._BiezacyRekord["Pesel"].ToString());
            int curRow = dgMain.Row;

            KPImportZLAUmowy kpImportZLAUm = KPImportZLAUmowy.DajObiekt(kpImportZLA.seria, kpImportZLA.numer, kpImportZLA.pesel, this.dgUmowy._BiezacyRekord["NrUmowy"].ToString());

            try
            {
                // A hospital stay counts only when its start year is after 1900. The sick period
                // is then split into up to three segments. Example: sick 1–20 March with hospital
                // 5–10 March gives 1–4 March (normal codes), 5–10 March (hospital codes) and 11–20
                // March (normal codes). Each call returns the contract row, which may have been
                // reread, and the next segment uses it, so codes filled in during one segment
                // carry over.
                if (kpImportZLA.szpiOdDnia != null && kpImportZLA.szpiOdDnia.Value.Year > 1900)
                {
                    if (kpImportZLA.szpiOdDnia.Value > kpImportZLA.odDnia.Value)
                    {
                        kpImportZLAUm = RejestrujAbsencje(kpImportZLA, kpImportZLAUm, kpImportZLA.odDnia.Value, kpImportZLA.szpiOdDnia.Value.AddDays(-1), false);
                    }
                    kpImportZLAUm = RejestrujAbsencje(kpImportZLA, kpImportZLAUm, kpImportZLA.szpiOdDnia.Value, kpImportZLA.szpiDoDnia.Value, true);

                    if (kpImportZLA.szpiDoDnia.Value < kpImportZLA.doDnia.Value)
                    {
                        kpImportZLAUm = RejestrujAbsencje(kpImportZLA, kpImportZLAUm, kpImportZLA.szpiDoDnia.Value.AddDays(1), kpImportZLA.doDnia.Value, false);
                    }
                }
                else
                {
                    kpImportZLAUm = RejestrujAbsencje(kpImportZLA, kpImportZLAUm, kpImportZLA.odDnia.Value, kpImportZLA.doDnia.Value, false);
                }
            }
            catch (Exception ex)
            {
                Infra.Standardy.OknaDialogowe.ErrorSzablon("Zapis absencji przerwany", ex);
            }

            // The reload runs whether or not saving failed, so the registered flag and the grids
            // show the stored state.
            this.UstawDane();
        }

        /// <summary>
        /// Registers one date segment. kodAbsencji is the code that is subject to a limit, and
        /// kodNast is the code used for days beyond the limit. The hospital flag decides which pair
        /// of contract fields is read. The return value is the contract row, reread if the user
        /// completed it during this call.
        /// </summary>
        private KPImportZLAUmowy RejestrujAbsencje(KPImportZLA kpImportZLA, KPImportZLAUmowy kpImportZLAUm, DateTime odDnia, DateTime doDnia, bool szpital)
        {
            KPImportZLAUmowy ret = kpImportZLAUm;

            string kodAbsencji = null;
            string kodNast = null;

            if (szpital)
            {
                kodAbsencji = ret.kodAbsSzpitalLimit.Trim();
                kodNast = ret.kodAbsSzpitalNast.Trim();
            }
            else
            {
                kodAbsencji = ret.kodAbsencjiLimit.Trim();
                kodNast = ret.kodAbsNast.Trim();
            }

            ICntrlAbsencje cntrlAbs = IoC.DajObiekt<ICntrlAbsencje>();
            // The contract key is built from the certificate's employee number and from the
            // contract's stored type and number.
            UmowaIdentyfikator umoId = new UmowaIdentyfikator(kpImportZLA.nrEwid.Value, KPEnumParser.DajTypUmowy(ret.typUmowy.ToString()), ret.nrUmowy);

            PrzedzialCzasu przedz = new PrzedzialCzasu(odDnia, doDnia);
            // The segment is clipped to the employee's working time. A null result means no
            // working day falls inside it, so nothing is saved and the certificate stays
            // unregistered for this segment.
            przedz = cntrlAbs.SPR_ABSUP_Godz(umoId, przedz, CzasAbsencjiEnum.Dziennie);

            if (przedz == null)
            {
                MessageBox.Show("Okres absencji w całości poza czasem pracy pracownika, skoryguj czas absencji", "Rejestracja absencji", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return ret;
            }

            // The limit check uses the year of the clipped start date. It reports whether the
            // absence is valid, whether it was shortened, and the period actually allowed in
            // OkresAbsencji.
            WalidacjaAbsencji wali = cntrlAbs.SPR_ABSUP_Limit(umoId, przedz.DataOd.Value.Year, kodAbsencji, CzasAbsencjiEnum.Dziennie, przedz, TrybUdzieleniaAbsencjiEnum.Kadrowy, null, true, false);

            // Set when the limited code is rejected outright but a follow-on code exists. In that
            // case the limited save is skipped and the whole segment is saved under kodNast.
            bool skrotWStoso = false;

            if (wali.CzyAbsencjaPoprawna == false)
            {
                Infra.Standardy.OknaDialogowe.AsteriskSzablon("Nie można zarejestrować absencji:" + kodAbsencji + " z następujących powodów:" + Environment.NewLine + String.Join(Environment.NewLine, wali.KomentarzeBlad.ToArray()));

                if (String.IsNullOrWhiteSpace(kodNast))
                    return ret;
                else
                {
                    skrotWStoso = true;
                    //dalej wykonuj zapis na absencji NAST
                }
            }
            else if (wali.CzySkroconoAbsencje == true)
            {
                InfraToastNotifier.Informacja(String.Join(Environment.NewLine, wali.KomentarzeSkrot.ToArray()), "");
            }

            try
            {
                // If the absence was shortened and no follow-on code is defined, the user may
                // complete the contract. On OK the row is reread and both codes are picked again,
                // so a newly entered follow-on code is used by the save below.
                if (wali.CzySkroconoAbsencje == true && (kodNast == "" || kodNast == null))
                {
                    if (OknaDialogowe.QuestionSzablon("Absencja została skrócona ze względu na osiągnięcie limitu, jednak brak zdefiniowanego kodu absencji powyżej limitu. Czy chcesz uzupełnić dane?", "Uzupełnić dane?", this) == DialogResult.Yes)
                    {
                        using (FrmEZLA_Kwalifikowanie okno = new FrmEZLA_Kwalifikowanie(this.upr, kpImportZLA, ret))
                        {
                            if (okno.ShowDialog(this) == DialogResult.OK)
                            {
                                ret = KPImportZLAUmowy.DajObiekt(ret.seria, ret.numer, ret.pesel, ret.nrUmowy);

                                if (szpital)
                                {
                                    kodAbsencji = ret.kodAbsSzpitalLimit.Trim();
                                    kodNast = ret.kodAbsSzpitalNast.Trim();
                                }
                                else
                                {
                                    kodAbsencji = ret.kodAbsencjiLimit.Trim();
                                    kodNast = ret.kodAbsNast.Trim();
                                }
                            }
                        }
                    }
                }

                string komentarz = "";

                // Only a relationship code that is a digit of 1 or more, together with a
                // relative's birth date, triggers the family lookup. A match puts the relative's
                // names into the comment; no match asks the user whether to continue.
                if (kpImportZLA.pokrew != null && Char.IsDigit(kpImportZLA.pokrew.Value) && Char.GetNumericValue(kpImportZLA.pokrew.Value) >= 1 && kpImportZLA.dataUrodzCzR != null)
                {
                    XKOPRodzina rodzina = XKOPRodzina.DajObiektDataUrodz("XKP", kpImportZLA.nrEwid, kpImportZLA.dataUrodzCzR.Value);

                    if (rodzina == null)
                    {
                        DialogResult wynik = OknaDialogowe.QuestionSzablon("Brak członka rodziny urodzonego dnia " + kpImportZLA.dataUrodzCzR.Value.ToShortDateString() + ". Zapisać pomimo tego?", "Brak danych", this);

                        if (wynik != System.Windows.Forms.DialogResult.Yes)
                        {
                            // Declining stops before any save of this segment.
                            return ret;
                        }
                    }
                    else
                    {
                        komentarz = rodzina.nazwisko + " " + rodzina.imie1 + (rodzina.imie2 != "" ? ", " + rodzina.imie2 : "");
                    }
                }

                if (!skrotWStoso)
                {
                    // Saves the limited code over the allowed, possibly shortened period,
                    // truncated to whole days. The certificate series and number together serve as
                    // the document reference.
                    cntrlAbs.KPEKP_ABS_Zapisz
                       (kpImportZLA.nrEwid.Value, umoId.TypUmowy.DajKod(), umoId.NrUmowy, kodAbsencji, Infra.XInfra.XKP.XKPConst.SymbolModulu, przedz.DataOd.Value.Year,
                       (kpImportZLA.dataWystawienia.HasValue == true ? new Nullable<DateTime>(kpImportZLA.dataWystawienia.Value) : null),
                       TrybUdzieleniaAbsencjiEnum.Kadrowy, CzasAbsencjiEnum.Dziennie,
                       wali.OkresAbsencji.DataOd.Value.Date, wali.OkresAbsencji.DataDo.Value.Date, new WymiarCzasuHMS(wali.OkresAbsencji.DataOd.Value), new WymiarCzasuHMS(wali.OkresAbsencji.DataDo.Value),
                       false, "eZLA", kpImportZLA.seria + kpImportZLA.numer, null, kpImportZLA.kodych, true, true, false, kpImportZLA.dataUrodzCzR, kpImportZLA.pokrew, komentarz, "");

                    InfraToastNotifier.Sukces("Zapisano absencję " + kodAbsencji + " w okresie od " + wali.OkresAbsencji.DataOd.Value.ToShortDateString() + " do " + wali.OkresAbsencji.DataDo.Value.ToShortDateString(), "");
                }

                // The follow-on code covers the days after the allowed period up to the requested
                // end. Example: request 1–20, allowed 1–14, so kodNast is saved for 15–20. When
                // the limited code was rejected, it covers the full unclipped odDnia–doDnia range
                // instead. No family data is passed for this save.
                if ((wali.CzySkroconoAbsencje == true || skrotWStoso == true) && kodNast != null && kodNast != "")
                {
                    DateTime odDnia2 = wali.OkresAbsencji.DataDo.Value.AddDays(1);
                    DateTime doDnia2 = doDnia;

                    if (skrotWStoso == true)
                    {
                        odDnia2 = odDnia;
                        doDnia2 = doDnia;
                    }

                    cntrlAbs.KPEKP_ABS_Zapisz
                            (kpImportZLA.nrEwid.Value, umoId.TypUmowy.DajKod(), umoId.NrUmowy, kodNast, Infra.XInfra.XKP.XKPConst.SymbolModulu, przedz.DataOd.Value.Year,
                            (kpImportZLA.dataWystawienia.HasValue == true ? new Nullable<DateTime>(kpImportZLA.dataWystawienia.Value) : null),
                            TrybUdzieleniaAbsencjiEnum.Kadrowy, CzasAbsencjiEnum.Dziennie,
                            odDnia2, doDnia2, new WymiarCzasuHMS(odDnia2), new WymiarCzasuHMS(doDnia2),
                            false, "eZLA", kpImportZLA.seria + kpImportZLA.numer, null, kpImportZLA.kodych, true, true, false, null, null, "", "");

                    InfraToastNotifier.Sukces("Zapisano absencję " + kodNast + " w okresie od " + odDnia2.ToShortDateString() + " do " + doDnia2.ToShortDateString(), "");
                }
                else
                    if (wali.CzySkroconoAbsencje == true && (kodNast == null || kodNast == ""))
                    {
                        InfraToastNotifier.Ostrzezenie("Absencja została skrócona. Absencja ponad limit nie zapisana przez brak kodu absencji", "");
                    }

                // Every segment call that gets this far marks the certificate as registered and
                // stamps the operator and time. This includes the case where only the over-limit
                // part went unsaved.
                kpImportZLA.zarejestrowany = true;
                kpImportZLA.oper = upr.Login;
                kpImportZLA.dataCzas = DateTime.Now;
                kpImportZLA.Modyfikuj();
            }
            catch (Exception ex)
            {
                // The error is caught here, so the caller still goes on to its remaining segments.
                Infra.Standardy.OknaDialogowe.ErrorSzablon("Wystąpił błąd podczas zapisu danych o absencji: " + ex.Message, "Zapis danych", ex);
            }

            return ret;
        }

        private void btnUsun_Click(object sender, EventArgs e)
        {
            // Deletion works on the bound current row itself, not on a copy reread by key. It
            // stamps the time and operator just before Usun, and reloads only if the deletion
            // succeeded.
            DataRowView widok = bds.Current as DataRowView;
            DSImportZus.KPImportZLARow wiersz = widok != null ? (DSImportZus.KPImportZLARow)widok.Row : null;

            if(wiersz != null)
            {
                if (Infra.Standardy.OknaDialogowe.Usunac(this, "Uwaga", "Usunąć E-ZLA?") == DialogResult.Yes)
                {
                    KPImportZLA importZLA = KPImportZLA.DataRow2KPImportZLA(wiersz);

                    try
                    {
                        importZLA.dataCzas = DateTime.Now;
                        importZLA.oper = this.upr.Login;
                        importZLA.Usun();
                        UstawDane();
                    }
                    catch (Exception ex)
                    {
                        Infra.Standardy.OknaDialogowe.ErrorSzablon("Nie udało się usunąć E-ZLA", "Błąd", this, ex);
                    }
                }
            }
        }
    }
}
