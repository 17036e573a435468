/*
 * Collects the conditions for a monthly, per-person headcount statistic and produces it as a
 * printout or as an Excel file. PokazKryteriaMiesieczne must run first: it decodes the month and
 * year, fills the lookup lists and shows the form modally. Changing the organisational structure
 * model reloads that model's segments through OdswiezSegmentyModelu. The Wydruk and Excel buttons
 * both call UtworzROBa, which rebuilds dsROBOsoby with one row per person and structure node. The
 * print window or the Excel export then reads those rows. The month fields set when the form is
 * shown are read by every later step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;

using Infra.Bezpieczenstwo;
using Infra.KP.ListaPlac.Wydruki;
using Infra.KP.Statystyki.DataSety;
using Infra.KP.Statystyki.Dziedzinowa;
using Infra.KP.Statystyki.KlasyUlotne;
using Infra.KP.Statystyki.Prezentacja;
using Infra.KP.Wspolne.Model;
using Infra.Formy;
using Infra.KP.Slowniki;
using Infra.KP.Kadry;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Dziedzinowa;
using Infra.Standardy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Statystyki {
    public partial class FrmWarunkiPrezentacjiImienne : Form {
        /// <summary>
        /// Passed on to CntrlXSODef, CntrlAbsencje and the print window.
        /// </summary>
        private Infra.Bezpieczenstwo.Uprawnienia upr = null;
        /// <summary>
        /// Supplies the lookup lists, the structure models and the recalculation check, and writes
        /// the Excel file.
        /// </summary>
        private CntrlKPStatystyki cntrl = null;
        private const string EtykietaStanNaDzienOpis = "Stan na dzień:";
        private const string EtykietaStanNaMiesiacOpis = "Miesiąc naliczenia:";
        private const string EtykietaStanNaPunktyOpis = "Okres naliczenia:";
        private const int MaxLiczbaPrzedzialow = 10;
        private const string KolumnaUwagiSOPunktowe = "Uwagi";

        /// <summary>
        /// The Int32.MinValue fields below are placeholders until PokazKryteriaMiesieczne runs.
        /// UtworzROBa builds DateTime values from the year and month, and a year of Int32.MinValue
        /// would throw ArgumentOutOfRangeException.
        /// </summary>
        private DateTime naliczenieDzienneData = DateTime.MinValue;
        private int lpNaliczeniaMiesieczne = Int32.MinValue;
        private int rokNaliczeniaMiesieczne = Int32.MinValue;
        private int miesiacNaliczeniaMiesieczne = Int32.MinValue;
        /// <summary>
        /// OdswiezSegmentyModelu sets this to 0 and then to the chosen model's NrDef. UtworzROBa
        /// overwrites it with the NrDef of the chosen segment row.
        /// </summary>
        private int nrDefinicji = -1;
        /// <summary>
        /// Taken from the chosen model row. The segment lookups and the name dictionaries in
        /// UtworzROBa read it.
        /// </summary>
        private int okresO = -1;
        /// <summary>
        /// Given to the constructor. Before printing, btnWydruk_Click passes it to the check that
        /// the monthly computation is up to date.
        /// </summary>
        private string sySlow;
        /// <summary>
        /// UtworzROBa sets this to the code of the model's last segment.
        /// </summary>
        private string wybSySlowSegm;

        #region Uprawnien i setup

        /// <summary>
        /// ifeExtend is only created inside InitializeComponent, so ExtendForm has to be called
        /// after it.
        /// </summary>
        public FrmWarunkiPrezentacjiImienne(Infra.Bezpieczenstwo.Uprawnienia upr, CntrlKPStatystyki cntrl, string sySlow) {
            InitializeComponent();
            ifeExtend.ExtendForm();
            this.upr = upr;
            this.cntrl = cntrl;
            this.sySlow = sySlow;
            // Lp wiersza osoby na wydruku: jej pozycja w źródle wierszy wydruku.
            rptDetale.StartSection += (s, e) => { if (e.Section == C1.Win.C1Report.SectionTypeEnum.Detail) rptDetale.Fields["Lp"].Value = bdsROBOsoby.Position + 1; };
        }

        #endregion

        #region Gettery od kontrolek w oknie, plus enumy

        /// <summary>
        ///     Klucz na jednostki sumowania
        /// </summary>
        private string JednostkaSumowaniaKod {
            // Returns the Wartosc column of the chosen summation unit, or null when the list has
            // no current row. DajDanePrezentacji reads it for the Excel data.
            get {
                if (bdsJednostkaSumowania.Current != null) {
                    DSKluczWartosc.KluczWartoscRow rowKW =
                        (DSKluczWartosc.KluczWartoscRow)((DataRowView)bdsJednostkaSumowania.Current).Row;
                    return rowKW.Wartosc;
                } else {
                    return null;
                }
            }
        }

        /// <summary>
        ///     Klucz na status zatrudnionych
        /// </summary>
        private string StatusZatrudnionychOpis {
            // Unlike JednostkaSumowaniaKod, this returns the Klucz column, which is the text the
            // combo displays, and not the value.
            get {
                if (bdsStatusZatrudnionych.Current != null) {
                    DSKluczWartosc.KluczWartoscRow rowKW =
                        (DSKluczWartosc.KluczWartoscRow)((DataRowView)bdsStatusZatrudnionych.Current).Row;
                    return rowKW.Klucz;
                } else {
                    return null;
                }
            }
        }

        ///<summary>
        ///     Sposob przeprowadzania sumowania                      
        ///</summary>
        private Infra.KP.Statystyki.KlasyUlotne.OkresSumowaniaEnum okresSumowania;

        /// <summary>
        /// Sets all per-month state and then blocks in ShowDialog until the form is closed.
        /// lpNaliczenia is decoded into the year and month fields that UtworzROBa and both buttons
        /// rely on.
        /// </summary>
        public void PokazKryteriaMiesieczne(int lpNaliczenia, IWin32Window oknoRodzica) {
            okresSumowania = OkresSumowaniaEnum.Miesieczne;
            lpNaliczeniaMiesieczne = lpNaliczenia;
            CntrlKPStatystyki.DajRokMiesiacNaliczenia(lpNaliczenia, out rokNaliczeniaMiesieczne, out miesiacNaliczeniaMiesieczne);
            cntrl.DajJednostkiSumowaniaMiesieczne(dsKluczWartoscJednostkaSumowania);
            cntrl.DajStatusOsobMiesieczne(dSKluczWartoscStatusZatrudn);
            // Selects the first summation unit. Because the combo is then read-only, that first
            // unit is the one always used.
            bdsJednostkaSumowania.Position = 0;
            cmbJednostkaSumowania.ReadOnly = true;
            lblStanNaDzienMiesiac.Text = EtykietaStanNaMiesiacOpis;
            System.Globalization.DateTimeFormatInfo formatNazwyMiesiaca = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
            // Month names come from the current culture. For example, month 3 gives that culture's
            // name for the third month, a space, and then the year.
            txtDzienMiesiac.Text = String.Format("{0} {1}", formatNazwyMiesiaca.GetMonthName(miesiacNaliczeniaMiesieczne),
                rokNaliczeniaMiesieczne);
            // Models are loaded only while the table is empty, so a second call keeps the loaded
            // list and the current selection. The first row whose TypModulUser is "0" is selected
            // in advance, and its index is stored in _PierwszaWartosc.
            if (dsXSOUserMod.XSOUser.Count == 0) {
                cntrl.DajModeleSO(dsXSOUserMod);
                Int32 index = bdsXSOUser.Find("TypModulUser", "0");
                if (index >= 0) {
                    bdsXSOUser.Position = index;
                    cmbModelStrukturyOrg._PierwszaWartosc = index;
                }
            }

            cmbModelStrukturyOrg.Enabled = true;
            cmbModelStrukturyOrg._Wymagane = true;
            // Sprawdzenie po pokazaniu okna: lista pod Mono bierze wiersze modeli dopiero wtedy.
            Shown += delegate { cmbModelStrukturyOrg._IsOk(); };

            base.ShowDialog(oknoRodzica);
        }

        #endregion

        #region Guziki dla slownikow i operacji

        /// <summary>
        /// WyszukajModelSO returns the model picked in the search window, or null. On a pick, the
        /// matching row is found by its NrDef and made current, which also moves the combo.
        /// </summary>
        private void cmbModelStrukturyOrg_BtnSzukajClick(object sender, EventArgs e) {
            XSOUser xS = cntrl.WyszukajModelSO(this);
            if (xS != null) {
                Int32 index = bdsXSOUser.Find(dsXSOUserMod.XSOUser.NrDefColumn.ColumnName, xS.nrDef);
                bdsXSOUser.Position = index;
            }
        }

        /// <summary>
        /// Any change of the model text reloads the segment list, so the segment combo always
        /// matches the shown model.
        /// </summary>
        private void cmbModelStrukturyOrg_TextChanged(object sender, EventArgs e) {
            OdswiezSegmentyModelu();
        }

        /// <summary>
        /// Clears the segment table first, so that without a current model both the segment combo
        /// and the two fields stay empty or zero. With a model, its segments are loaded sorted by
        /// number, with their names, into dsWarunki.XSOModel, which feeds cmbNumerSegmentu through
        /// bdsSegmenty. The load uses the firm's period from CntrlXOkresy, while okresO stores the
        /// OkresO of the model row.
        /// </summary>
        private void OdswiezSegmentyModelu() {
            nrDefinicji = 0;
            okresO = 0;
            dsWarunki.XSOModel.Clear();
            DSXSOUserMod.XSOUserRow currentUser = null;
            if (bdsXSOUser.Current != null) {
                currentUser = (DSXSOUserMod.XSOUserRow)((DataRowView)bdsXSOUser.Current).Row;
            }

            if (currentUser != null) {
                CntrlXSODef cntrlDef = new CntrlXSODef(upr);
                XSOModel.DajWszystkoSortNrSegmZNazwaSegm(CntrlXOkresy.okresFirmy.okresO, currentUser.NrDef, dsWarunki);
                nrDefinicji = currentUser.NrDef;
                okresO = currentUser.OkresO;
            }
        }

        /// <summary>
        /// The form's CancelButton is also this button, so Esc closes the form the same way.
        /// </summary>
        private void btnAnuluj_Click(object sender, EventArgs e) {
			this.Close();
		}

        /// <summary>
        /// Validation must pass first. If the stored monthly computation is not current, it is
        /// recalculated before UtworzROBa reads it, so the rows reflect the latest data.
        /// </summary>
        private void btnWydruk_Click(object sender, EventArgs e) {
            if (!InfraFormExtender.Validate(this)) {
                return;
            }

            Int32 rok, miesiac;
            CntrlKPStatystyki.DajRokMiesiacNaliczenia(lpNaliczeniaMiesieczne, out rok, out miesiac);

            if(!cntrl.CzyNaliczenieMiesieczneJestAktualne(sySlow, rok, miesiac)) {
                cntrl.PrzeliczNaliczenieMiesieczne(sySlow, lpNaliczeniaMiesieczne);
            }

            UtworzROBa();

            // Poprawa nazw kolumn na wydruku
            Dictionary<string, string> nazwyPol = new Dictionary<string, string>();
            nazwyPol.Add("NAZWISKO", "Nazwisko");
            nazwyPol.Add("ETAT", "Etat");
            nazwyPol.Add("DNINOMIN", cbCzyDniRobocze.Checked ? "Dni nomin." : "Dni kalend.");
            nazwyPol.Add("KOREKTACHOR", "W tym korekta etatu o dni choroby");
            nazwyPol.Add("ADRESPOPRZEDNIKA", "Węzeł struktury");

            // Both casts need a current model row and a current segment row. With no current row,
            // Current is null and reading .Row fails.
            DSXSOUserMod.XSOUserRow workingXSO = (DSXSOUserMod.XSOUserRow)((DataRowView)bdsXSOUser.Current).Row;
            DSWarunkiWydrukuListyPlac.XSOModelRow workingSegm = (DSWarunkiWydrukuListyPlac.XSOModelRow)((DataRowView)bdsSegmenty.Current).Row;
            rptDetale.DataSource.Recordset = bdsROBOsoby;
            rptNaglowek.Fields["txtStanNaS"].Text = txtDzienMiesiac.Text;
            rptNaglowek.Fields["txtStatusZatrudnS"].Text = cmdStatusZatrudnionych.Text;
            rptNaglowek.Fields["txtJednostkaSumowaniaS"].Text = cmbJednostkaSumowania.Text;
            rptNaglowek.Fields["txtKryteriumPodstawoweS"].Text = workingXSO.NzDefSO;
            rptNaglowek.Fields["txtOpcjeDodatkoweS"].Text = "Podział do segmentu: " + workingSegm.ExprOpisSegmentu + (cbCzyDniRobocze.Checked ? ", wyliczać etat w proporcji dni roboczych" : "") + (cbCzyKorektaOChorobowe.Checked ? ", korygować etat o abs. chor. ZUS (1/30 za dzień)" : "");
            // tytNomin keeps its label from the report definition unless the working-day option is
            // off.
            if (!cbCzyDniRobocze.Checked) {
                rptTabelaNazwy.Fields["tytNomin"].Text = "Dni kalendarzowe";
            }
            // This is the number of distinct persons, not the number of rows, because one person
            // can appear under several nodes.
            rptDetale.Fields["iloscOsob"].Text = DajLiczbeOsobROBa().ToString();
            // Resets Lp before printing. The detail-section handler set up in the constructor then
            // numbers each row from bdsROBOsoby.Position.
            rptDetale.Fields["Lp"].Value = 0;
            int ss = dsROBOsoby.Tables.Count;
            // The string array lists the columns the print window shows, in order. Each one has a
            // header in nazwyPol.
            global::Wydruki.Prezentacja.FrmWydruk oknoWyd = new global::Wydruki.Prezentacja.FrmWydruk(this, upr,
                "NKP", "KP-ST-ZATRSI", 
                rptNaglowek, null, rptTabelaNazwy, rptTabelaNumery, rptDetale, null,
                bdsROBOsoby, nazwyPol, new string[] { 
                "NAZWISKO", "ETAT", "DNINOMIN",
                "KOREKTACHOR", "ADRESPOPRZEDNIKA"});
            oknoWyd.PokazSlownik();
        }

        /// <summary>
        /// Builds the descriptive data for the Excel export. KryteriumPodstawoweNazwa starts empty,
        /// so a model shown as "ABC" gives ": ABC". The summation method is empty and TylkoKody is
        /// false.
        /// </summary>
        private DanePrezentacji DajDanePrezentacji() {
            string naglowek = DajNaglowekWydruku();

            string stanNaOpis = DajOpisStanNaWydruku();
            string stanNaWartosc = DajWartoscStanNaWydruku();

            string metodaSum = "";
            bool czyUzywanyModelStruktury = true;
            DanePrezentacji danePrezentacji = new DanePrezentacji();
            danePrezentacji.Naglowek = naglowek;
            danePrezentacji.StanNaOpis = stanNaOpis;
            danePrezentacji.StanNaWartosc = stanNaWartosc;
            danePrezentacji.KryteriumPodstawoweNazwa = "";
            danePrezentacji.JednostkaSumowania = JednostkaSumowaniaKod;
            danePrezentacji.StatusZatrudnionych = StatusZatrudnionychOpis;
            danePrezentacji.MetodaSumowania = metodaSum;
            danePrezentacji.TylkoKody = false;
            danePrezentacji.UzywanyModelStruktury = czyUzywanyModelStruktury;
            danePrezentacji.OkresSumowania = okresSumowania;

            if (czyUzywanyModelStruktury) {
                danePrezentacji.KryteriumPodstawoweNazwa = danePrezentacji.KryteriumPodstawoweNazwa + ": " +
                    cmbModelStrukturyOrg.Text;
            }

            return danePrezentacji;
        }

        private string DajNaglowekWydruku() {
            string naglowek = null;

            // After formatting, the header reads "...pracowników w etatach - imienny.".
            naglowek = "Średni stan zatrudnienia pracowników w {0} - imienny.";
            naglowek = String.Format(naglowek, "etatach");

            return naglowek;
        }

        private string DajOpisStanNaWydruku() {
            string dzienMiesiacOpis = "";

            dzienMiesiacOpis = "Stan na m-c/rok:";

            return dzienMiesiacOpis;
        }

        /// <summary>
        /// Not zero-padded: month 3 gives "3/" followed by the year.
        /// </summary>
        private string DajWartoscStanNaWydruku() {
            string dzienMiesiacWartosc = "";

            dzienMiesiacWartosc = String.Format("{0}/{1}", miesiacNaliczeniaMiesieczne, rokNaliczeniaMiesieczne);

            return dzienMiesiacWartosc;
        }

        /// <summary>
        ///     Wypelnia bezposredni dataset danymi, ustawia parametry w formatce wydruku i uruchamia
        /// prezentacje
        /// </summary>
        private void UtworzROBa() {
            // Clearing first lets repeated clicks rebuild the table instead of adding to old
            // totals.
            dsROBOsoby.ROBOsoby.Clear();
            var wybrana = (DSXSOUserMod.XSOUserRow)((DataRowView)bdsXSOUser.Current).Row;
            DSWarunkiWydrukuListyPlac.XSOModelRow wybranaSegm = (DSWarunkiWydrukuListyPlac.XSOModelRow)((DataRowView)bdsSegmenty.Current).Row;
            nrDefinicji = wybranaSegm.NrDef;
            // sySlowKoncowyA is the code of the segment whose number equals the segment count,
            // which is the last one. Only assignment rows at that segment are counted at 848.
            int liczbaSegm = XSOModel.DajLiczbeSegmentow(nrDefinicji, okresO);
            int nrSegm = wybranaSegm.NrSegm;
            string sySlowSegm = XSOModel.DajObiekt(nrDefinicji, okresO, nrSegm).sySlowSegm;
            sySlowSegm = wybranaSegm.SySlowSegm;
            string sySlowKoncowyA = XSOModel.DajObiekt(nrDefinicji, okresO, liczbaSegm).sySlowSegm;
            wybSySlowSegm = sySlowKoncowyA;

            DataSet dsTemp = new DataSet();
            // Reads every statistic row of this monthly computation for system "XKP" and for the
            // employment status value chosen in the combo.
            dsTemp = KPStZatrS.DajWszystkoSySlowLpNaliczStatusZatr(dsTemp, lpNaliczeniaMiesieczne, "XKP",
                cmdStatusZatrudnionych.SelectedValue.ToString());
            DateTime dataPoczOkresu = new DateTime(rokNaliczeniaMiesieczne, miesiacNaliczeniaMiesieczne, 1);
            // This is the last day of the month. For example, a 30-day month gives day 30, and
            // February of a leap year gives day 29.
            DateTime dataKonOkresu = dataPoczOkresu.AddMonths(1).AddDays(-1);
            // The loop runs backwards so that removing row i does not shift rows not yet visited.
            // It compares each row with the one before it and relies on rows of one contract being
            // next to each other. With the working-day option on, a later row is dropped when it
            // is for the same person and contract, its change date is the month's last day, and
            // the contract ends on that day.
            for (int i = dsTemp.Tables[0].Rows.Count - 1; i >= 0; i--) {
                if (i > 0) {
                    KPStZatrS rek1 = KPStZatrS.DataRow2KPStZatrS(dsTemp.Tables[0].Rows[i]);
                    KPStZatrS rek2 = KPStZatrS.DataRow2KPStZatrS(dsTemp.Tables[0].Rows[i - 1]);
                    if (rek1.nrEwid == rek2.nrEwid && rek1.typUmowy == rek2.typUmowy && rek1.nrUmowy == rek2.nrUmowy &&
                        rek1.dataZmiany == dataKonOkresu) {
                        KrotkieDaneUmowy krotkaUmowa = Infra.KP.Dziedzinowa.KPKUPiC.DajKrotkieDaneUmowy(
                              new UmowaIdentyfikator(rek1.nrEwid.Value, rek1.typUmowy.Value, rek1.nrUmowy));
                        if ((krotkaUmowa.DataZakoncz != null && krotkaUmowa.DataZakoncz == dataKonOkresu) &&
                            cbCzyDniRobocze.Checked) {
                            DataRow dr = dsTemp.Tables[0].Rows[i];
                            dsTemp.Tables[0].Rows.Remove(dr);
                        }
                    }
                }
            }


            for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++) {
                // The bounds are reset on every row because the steps below narrow them for each
                // contract.
                dataPoczOkresu = new DateTime(rokNaliczeniaMiesieczne, miesiacNaliczeniaMiesieczne, 1);
                dataKonOkresu = dataPoczOkresu.AddMonths(1).AddDays(-1);
                KPStZatrS rek1 = KPStZatrS.DataRow2KPStZatrS(dsTemp.Tables[0].Rows[i]);
                // The calendar comes from the year's template object. Its nominal days over the
                // whole month become DniNomin when the working-day option is on.
                Int32 wartoscNominalna =
                    Infra.XInfra.XKPSlowniki.KPSlKalen.DajObiektWzorcowy(rokNaliczeniaMiesieczne).nrKal;
                Int32 iloscDniNomin = Infra.XInfra.XKPSlowniki.KPKalenDaty.DajSumeDniNomDlaKalIOkresu(wartoscNominalna, dataPoczOkresu.Date,
                    dataKonOkresu.Date);
                // This counts both ends. For example, days 1 to 30 give (30 - 1) + 1 = 30.
                Int32 iloscDniKalendarz = (dataKonOkresu - dataPoczOkresu).Days + 1;
                KrotkieDaneUmowy krotkaUmowa = Infra.KP.Dziedzinowa.KPKUPiC.DajKrotkieDaneUmowy(new UmowaIdentyfikator(rek1.nrEwid.Value, rek1.typUmowy.Value, rek1.nrUmowy));
                // A termination date takes precedence over the contract's end date. Either one
                // only shortens the period, and only when it falls before the month's end.
                if (krotkaUmowa.DataZakoncz != null) {
                    if (krotkaUmowa.DataZakoncz < dataKonOkresu) {
                        dataKonOkresu = krotkaUmowa.DataZakoncz.Value; // skracamy okres do momentu rozwiazania umowy
                    }
                } else if (krotkaUmowa.DataUmowyDo != null) {
                    if (krotkaUmowa.DataUmowyDo < dataKonOkresu) {
                        dataKonOkresu = krotkaUmowa.DataUmowyDo.Value; // skracamy okres do momentu wygasniecia umowy
                    }
                }

                Int32 nrEwid = rek1.nrEwid.Value;
                // A row that starts mid-month moves the start to its change date.
                if (rek1.dataZmiany.Value > dataPoczOkresu)
                    dataPoczOkresu = rek1.dataZmiany.Value; // jesli umowa w ktorejs czesci miesiaca
                // When the next row is for the same person and the same podstDodat, this interval
                // ends at that row's change date. Otherwise it runs to the end of the period.
                DateTime dataKonPrzedzialu = dataKonOkresu;
                if (i + 1 < dsTemp.Tables[0].Rows.Count) {
                    KPStZatrS rek2 = KPStZatrS.DataRow2KPStZatrS(dsTemp.Tables[0].Rows[i + 1]);
                    if (rek1.nrEwid == rek2.nrEwid && rek1.podstDodat == rek2.podstDodat) {
                        dataKonPrzedzialu = rek2.dataZmiany.Value;
                    }
                }


                // Without the working-day option, the proportion uses the stored dniEtatoPrac.
                // With it, the value is recomputed from the calendar.
                Int32 ilDniProp = (Int32)rek1.dniEtatoPrac.Value;
                if (cbCzyDniRobocze.Checked) {
                    CntrlAbsencje cntrlAbs = new CntrlAbsencje(upr);

                    DniGodzRobocze dniGodzRobocze;
                    dniGodzRobocze = new DniGodzRobocze();
                    var dataKOkresu = new DateTime(dataPoczOkresu.Year, dataPoczOkresu.Month, 1).AddMonths(1).AddDays(-1);
                    // The working-day range includes its last day only when the interval runs to
                    // the period end, which is the month's last day or the contract's end.
                    // Otherwise dataKonPrzedzialu is the day the next row takes over,
                    // so one day is dropped. Example: next row from day 15 means days 1–14 are
                    // counted here.
                    bool czyPrzedzialKoniecMiesiaca = dataKonPrzedzialu == dataKonOkresu &&
                        (dataKonOkresu <= dataKOkresu ||dataPoczOkresu == dataKonOkresu);
                    cntrlAbs.KPKalCzasRob(dataPoczOkresu, dataKonPrzedzialu.AddDays(czyPrzedzialKoniecMiesiaca ? 0 : -1), nrEwid, rek1.typUmowy.Value.ToString(), rek1.nrUmowy, out dniGodzRobocze);
                    ilDniProp = dniGodzRobocze.DniRobocze;

                    KPAbsenc[] listaAbsencji = KPAbsenc.DajAbsencjeWOkresie(nrEwid, rek1.typUmowy.Value, rek1.podstDodat.Value,
                        dataPoczOkresu, dataKonOkresu, true);
                    // Only absences with a "B" type in XSlSkPl, or with zawiesza set to 'T', are
                    // subtracted. The range is clipped to the later of the two starts and the
                    // earlier of the two ends. For example, 22 working days in the interval minus
                    // an absence covering 5 working days leaves 17.
                    for (int ii = 0; ii < listaAbsencji.Length; ii++) {
                        if (XSlSkPl.DajObiekt(listaAbsencji[ii].kodAbsencji).typSkPl == "B" ||
                             listaAbsencji[ii].zawiesza.Value=='T') {
                            DateTime odKied = dataPoczOkresu;
                            if (listaAbsencji[ii].dataOd.Value > odKied)
                                odKied = listaAbsencji[ii].dataOd.Value;
                            DateTime doKiedy = dataKonPrzedzialu.AddDays(dataKonPrzedzialu == dataKonOkresu ? 0: -1);
                            if (listaAbsencji[ii].dataDo.Value < doKiedy)
                                doKiedy = listaAbsencji[ii].dataDo.Value;
                            cntrlAbs.KPKalCzasRob(odKied, doKiedy, nrEwid, rek1.typUmowy.ToString(),
                                rek1.nrUmowy, out dniGodzRobocze);

                            Int32 dniRob = dniGodzRobocze.DniRobocze;
                            ilDniProp = ilDniProp - dniRob;
                        }
                    }
                }

                // Loads this row's assignments to structure elements. Only those of the chosen
                // definition that sit at the last segment are counted.
                DataTable dtSoS = new DataTable();
                dtSoS = KPStZatrSoS.DajObiektySySlowLpNaliczeniaNrEwidNrUmowyTypUmowyDataZmiany(rek1.sySlow, rek1.lpNaliczenia,
                    nrEwid, rek1.nrUmowy, rek1.typUmowy, rek1.dataZmiany);
                foreach (DataRow drSoS in dtSoS.Rows) {
                    KPStZatrSoS rek1SoS = KPStZatrSoS.DataRow2KPStZatrSoS(drSoS);
                    if (rek1SoS.nrDef.Value == nrDefinicji &&
                        rek1SoS.sySlowElem == sySlowKoncowyA) {
                        string kodGl = "";
                        string adresGl = "";
                        // When a higher segment is chosen, its code is looked up in adresPop, and
                        // assignments without it are skipped. kodGl is the text after the three
                        // characters at the match. adresGl is the text before the match, minus one
                        // character. For example, a match at index 10 gives kodGl from index 13
                        // and adresGl of the first 9 characters.
                        if (sySlowSegm != sySlowKoncowyA) {
                            int idx = rek1SoS.adresPop.IndexOf(sySlowSegm.ToString());
                            if (idx < 0) {
                                continue;
                            }
                            kodGl = rek1SoS.adresPop.Substring(idx + 3);
                            if (idx > 0) {
                                adresGl = rek1SoS.adresPop.Substring(0, idx - 1);
                            } else {
                                adresGl = "";
                            }
                        } else {
                            // When the last segment is chosen, the element's own code and its full
                            // path are used as they are.
                            kodGl = rek1SoS.kodElem;
                            adresGl = rek1SoS.adresPop;
                        }
                        string elementGlowny = "";
                        // Reads the element's name from the dictionary for the segment code,
                        // giving "code - name". If any lookup throws, only the code is kept.
                        try {
                            switch (wybranaSegm.SySlowSegm) {
                                case "XSZ":
                                    elementGlowny = XZaklady.DajObiekt(okresO, kodGl).naZak;
                                    break;
                                case "XSW":
                                    elementGlowny = KPSlSysPl.DajObiekt("XSW", kodGl).nazwaSkr;
                                    break;
                                case "XSK":
                                    elementGlowny = KPSlKOrg.DajObiekt("XSK", kodGl).nazwaSkr;
                                    break;
                                case "XSS":
                                    elementGlowny = KPSlStPr.DajObiekt("XSS", kodGl).nazwaSkr;
                                    break;
                                case "XST":
                                    elementGlowny = XStanKosz.DajObiekt(okresO, kodGl).DajNazweSkr();
                                    break;
                                default:
                                    elementGlowny = XSlowSO.DajObiekt(wybranaSegm.SySlowSegm, okresO, kodGl).nazwaSkr;
                                    break;
                            }
                            elementGlowny = kodGl.Trim() + " - " + elementGlowny.Trim();
                        } catch {
                            elementGlowny = kodGl;
                        }
                        // The lookup is by the three values (node text, path, person number), so
                        // each person has at most one row per node. A new row starts with zero
                        // totals and the full name, with DniNomin set to nominal or calendar days
                        // according to the option.
                        DSROBOsoby.ROBOsobyRow robOsoby =
                            (DSROBOsoby.ROBOsobyRow)
                            dsROBOsoby.ROBOsoby.Rows.Find(new object[] { elementGlowny , adresGl, rek1SoS.nrEwid.Value});
                        if (robOsoby == null) {
                            XKOP dP = XKOP.DajObiekt("XKP", rek1SoS.nrEwid.Value);
                            robOsoby = dsROBOsoby.ROBOsoby.AddROBOsobyRow(elementGlowny, adresGl, rek1SoS.nrEwid.Value, 
                            dP.nazwisko + " " + dP.imie1 + " " + dP.imie2, 0.0M, cbCzyDniRobocze.Checked ? iloscDniNomin : iloscDniKalendarz, 0, 0);
                        }
                        WymiarEtatu wymEt = new WymiarEtatu();
                        wymEt = wymEt.FromString00L00M(rek1.etat);
                        // Etat is proportional to days, optionally plus a sick-leave term, with
                        // sick days capped at 30. For example, a full-time etat with 11 of 22 days
                        // gives 0.5, and 3 sick days add 0.1 for 0.6. DniNomin must not be zero,
                        // because dividing a decimal by zero throws.
                        decimal nowyEtat = (wymEt.DecimalEtat * ilDniProp) / robOsoby.DniNomin + (cbCzyKorektaOChorobowe.Checked ?(wymEt.DecimalEtat * (rek1.dniEtatoChoroby.Value > 30 ? 30 : rek1.dniEtatoChoroby.Value) / 30) : 0);
                        // Each row's share is capped at that row's etat, and the shares then add
                        // up across rows for the same person and node.
                        if (nowyEtat > wymEt.DecimalEtat) nowyEtat = wymEt.DecimalEtat;
                        robOsoby.Etat += nowyEtat;
                        // The sick-leave correction builds up whether or not the checkbox is on,
                        // so the report can always show it separately.
                        robOsoby.KorektaChor += (rek1.dniEtatoChoroby.Value > 30 ? 30 : rek1.dniEtatoChoroby.Value) * wymEt.DecimalEtat / 30;
                        robOsoby.DniPracy += ilDniProp;
                    }
                } // foreach (DataRow drSoS in dtSoS.Rows)

            } // for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)

            // With the correction on, a negative Etat is moved into KorektaChor: Etat -0.2 and
            // correction 0.3 become 0 and 0.5. With it off, a correction larger than Etat is set
            // to -Etat: 0.4 and 0.6 become 0.4 and -0.4. DniPracy is also capped at DniNomin.
            foreach (DataRow dr in dsROBOsoby.ROBOsoby.Rows) {
                DSROBOsoby.ROBOsobyRow dRow = (DSROBOsoby.ROBOsobyRow)dr;
                if (cbCzyKorektaOChorobowe.Checked && dRow.Etat < 0) {
                    dRow.KorektaChor = dRow.KorektaChor - dRow.Etat;
                    dRow.Etat = 0;
                }
                else if (!cbCzyKorektaOChorobowe.Checked && dRow.Etat < Math.Abs(dRow.KorektaChor)) {
                    dRow.KorektaChor = -dRow.Etat;
                }
                if (dRow.DniPracy > dRow.DniNomin) {
                    dRow.DniPracy = dRow.DniNomin;
                }
            }
        } // UtworzROBa()

        /// <summary>
        /// A person listed under several nodes has several rows. The dictionary acts as a set of
        /// person numbers, so each person is counted once.
        /// </summary>
        private Int32 DajLiczbeOsobROBa() {
            Dictionary<Int32, string> lista = new Dictionary<Int32, string>();
            foreach (DSROBOsoby.ROBOsobyRow row in dsROBOsoby.ROBOsoby.Rows) {
                Int32 nrEwid = row.NrEwid;
                if (!lista.ContainsKey(nrEwid)) 
                    lista.Add(nrEwid, nrEwid.ToString());
            }
            return lista.Count;
        }

        #endregion

        /// <summary>
        /// The rows are built before the file dialog opens, so cancelling still leaves dsROBOsoby
        /// filled. Unlike printing, this path does not check whether the monthly computation is
        /// current.
        /// </summary>
        private void btnExcel_Click(object sender, EventArgs e) {
            if (!InfraFormExtender.Validate(this)) {
                return;
            }

            DSXSOUserMod.XSOUserRow workingXSO = (DSXSOUserMod.XSOUserRow)((DataRowView)bdsXSOUser.Current).Row;
            DSWarunkiWydrukuListyPlac.XSOModelRow workingSegm = (DSWarunkiWydrukuListyPlac.XSOModelRow)((DataRowView)bdsSegmenty.Current).Row;
            UtworzROBa();

            // For example, month 3 gives a suggested file name of "KPSTI_3-" followed by the year
            // and ".xls".
            string nazwaRaportu = "KPSTI_" + miesiacNaliczeniaMiesieczne.ToString() + "-" + rokNaliczeniaMiesieczne.ToString() + ".xls";
            dlgPlikWynikowyExcel.FileName = nazwaRaportu;
            DialogResult drWybranoPlikWynikowy = dlgPlikWynikowyExcel.ShowDialog(this);
            if (drWybranoPlikWynikowy == DialogResult.Cancel) {
                return;
            }

            DanePrezentacji danePrezentacji = DajDanePrezentacji();
            PrezentacjaExcel prezentacja = new PrezentacjaExcel(danePrezentacji, dlgPlikWynikowyExcel.FileName);

            int rok, miesiac;
            CntrlKPStatystyki.DajRokMiesiacNaliczenia(lpNaliczeniaMiesieczne, out rok, out miesiac);
            danePrezentacji.RokNaliczenia = rok;
            danePrezentacji.MiesiacNaliczenia = miesiac;

            // Dictionary keys must be unique, so the two option lines without a label use "" and "
            // ". The second one gets " " only when the first is already present.
            Dictionary<string, string> dodatkoweOpcje = new Dictionary<string, string>();
            dodatkoweOpcje.Add("Stan na:", txtDzienMiesiac.Text);
            dodatkoweOpcje.Add("Status zatrudnionych:", cmdStatusZatrudnionych.Text);
            dodatkoweOpcje.Add("Jednostka sumowania:", cmbJednostkaSumowania.Text);
            dodatkoweOpcje.Add("Model struktury:", workingXSO.NzDefSO);
            dodatkoweOpcje.Add("Opcje dodatkowe:", "Podział do segmentu: " + workingSegm.ExprOpisSegmentu);
            if (cbCzyDniRobocze.Checked) {
                dodatkoweOpcje.Add("", "Wyliczać etat w proporcji dni roboczych");
            }
            if (cbCzyKorektaOChorobowe.Checked) {
                dodatkoweOpcje.Add(dodatkoweOpcje.ContainsKey("") ? " " : "", "Korygować etat o abs. chor. ZUS (1/30 za dzień)");
            }

            // The splash is shown without blocking. It is closed on both the success path and the
            // error path, before any message box appears.
            SplashDialog okno = new SplashDialog("Eskport danych", 
                "Proszę czekać - eksport danych w toku...");
            okno.Show();

            try {
                // The export writes dsROBOsoby to the chosen file. The working-day flag is passed
                // on so the export can label the day column to match.
                cntrl.PokazStatystykiMiesieczneImienne(lpNaliczeniaMiesieczne, rokNaliczeniaMiesieczne, 
                    miesiacNaliczeniaMiesieczne, dodatkoweOpcje, dsROBOsoby, dlgPlikWynikowyExcel.FileName, cbCzyDniRobocze.Checked);
                okno.Close();
                DialogResult otworz = MessageBox.Show(this, "Statyski pomyślnie zapisane w pliku: " + dlgPlikWynikowyExcel.FileName
                    + Environment.NewLine + "Otworzyć plik statystyk?", "Esport danych - Excel", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                if (otworz == DialogResult.Yes) {
                    try {
                        try {
                            // Process.Start opens the file with the program associated with its
                            // extension. Any failure to start it is shown as an error message and
                            // does not end the export.
                            Process.Start(dlgPlikWynikowyExcel.FileName);
                        } catch (Exception ex) {
                            OknaDialogowe.ErrorSzablon("Nie można uruchomić aplikacji Excel aby wyświetlić statystki. Upewnij się że aplikacja jest zainstalowana, oraz że plik statystyk nie został już otwarty.", "Błąd", ex);
                        }
                    } catch(Exception ex) {
                        OknaDialogowe.ErrorSzablon("Nie można uruchomić aplikacji Excel aby wyświetlić statystki. Upewnij się że aplikacja jest zainstalowana, oraz że plik statystyk nie został już otwarty.", "Błąd", ex);
                    }
                }
            } catch (Exception ex) {
                // The splash is closed before the error is shown, so it does not stay on screen
                // over the message.
                okno.Close();
                OknaDialogowe.ErrorSzablon("Wystąplił błąd podczas eksportu danych do pliku Excel'a. Upewnij się że plik wynikowy nie został otwarty oraz że posiadasz uprawnienia zapisu dla pliku wynikowego.",
                    "Błąd eksportu",
                    this, ex);
            }
        }


    } // public class FrmWarunkiPrezentacjiImienne : Form
} // namespace Infra.KP.Statystyki
