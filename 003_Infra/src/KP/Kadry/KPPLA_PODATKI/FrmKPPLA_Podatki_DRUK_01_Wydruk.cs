/*
 * Builds the data for a tax listing over a date range, picks the report layout and shows the
 * result. TworzWydruk splits the range into month-sized slices and loads tax rows for each income
 * type in each slice. It can drop rows whose workplace, taken from KPKHP, differs from zaklad, and
 * copies the remaining rows into WydrukZaliczka with the slice's month and date span. It then
 * chooses header, number and detail reports by typPodatku and wariant, sorts the rows, numbers
 * them within each slice and income type, and stores its choices in fields. PokazWydruk must be
 * called after TworzWydruk, because it binds those fields to the reports and opens the preview.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Wydruki.Prezentacja;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPPLA_PODATKI;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.XInfra;
using Infra.XInfra.XKP;

namespace Infra.KP.Kadry.KPPLA_PODATKI
{
    public partial class FrmKPPLA_Podatki_DRUK_01_Wydruk : Form
    {
        private Infra.Bezpieczenstwo.Uprawnienia upr;
        /// <summary>
        /// Chosen by TworzWydruk and used by PokazWydruk; null until TworzWydruk has run.
        /// </summary>
        private C1.Win.C1Report.C1Report repNag = null;
        private C1.Win.C1Report.C1Report repNum = null;
        private C1.Win.C1Report.C1Report repDet = null;
        private BindingSource bdsrc = null;

        public FrmKPPLA_Podatki_DRUK_01_Wydruk()
        {
            InitializeComponent();
        }

        /// <summary>
        /// typPodatku 'Z' or 'R' and wariant 1 or 2 choose the layout; an empty kod means all
        /// income types, and an empty zaklad turns off the workplace filter. Returns true when it
        /// finishes.
        /// </summary>
        public bool TworzWydruk(char typPodatku, int wariant, String kod, DateTime okresOd, DateTime okresDo, string zaklad, Uprawnienia upr)
        {
            this.upr = upr;

            // Counts months by month number only, so okresOd and okresDo must fall in the same
            // year; partial first and last months are handled by the slices below.
            int mce = okresDo.Month - okresOd.Month + 1;
            DateTime popOkresOd = okresOd;
            DateTime popOkresDo;

            // The first slice runs from okresOd to the end of its month, clamped to okresDo:
            // starting on day 15 of a 30-day month gives days 15 to 30, or 15 to 20 if okresDo is
            // day 20 of that month.
            DateTime com1 = new DateTime(popOkresOd.Year, popOkresOd.Month, 1);
            com1 = com1.AddMonths(1);
            popOkresDo = com1.AddDays(-1);

            if (popOkresDo > okresDo)
                popOkresDo = okresDo;

            string okresDoWydruku = okresOd.ToShortDateString() + " - " + okresDo.ToShortDateString();
            string typPodatkuWydruku = (typPodatku == 'Z') ? "Zaliczka" : "Ryczałt";
            string kodPrzychWydruku = (kod == "") ? "Wszystkie" : kod;
            String rodzaj = ((wariant == 1) ? "Imienny" : "Zbiorczy");

            DSKPPLA_Podatki_DRUK_01_Wydruk ds = new DSKPPLA_Podatki_DRUK_01_Wydruk();
            // A single Params row feeds repOpis with the printed period, tax type, income code,
            // workplace and variant label.
            ds.Params.AddParamsRow(okresDoWydruku, typPodatkuWydruku, kodPrzychWydruku, zaklad, rodzaj);
            BindingSource bdsOpis = new BindingSource(ds, ds.Params.TableName);
            this.repOpis.DataSource.Recordset = bdsOpis;

            String kodPrzychodu = "";
            String nazwaPrzychodu = "Wszystkie";
            if (kod != "")
            {
                // With a code given, only that income type is copied into ds.KPSlRodzPrzy; its
                // nullable members are read with .Value, so they must be set on the returned
                // object.
                KPSlRodzPrzy rodzPrzController = KPSlRodzPrzy.DajObiekt(kod);
                ds.KPSlRodzPrzy.AddKPSlRodzPrzyRow(rodzPrzController.kodPrzych,
                    rodzPrzController.nazwa,
                    rodzPrzController.rejestrLP.Value.ToString(),
                    rodzPrzController.typKUP.Value.ToString(),
                    rodzPrzController.typPodatku.Value.ToString(),
                    rodzPrzController.sklProcKUP,
                    rodzPrzController.sklProcPodatku,
                    rodzPrzController.kodSklKUP,
                    rodzPrzController.kodSklPodatku,
                    (short)rodzPrzController.nrTablicyKPPodR.Value,
                    rodzPrzController.oper,
                    rodzPrzController.dataCzas.Value);
                kodPrzychWydruku = kod + " " + rodzPrzController.nazwa;
            }
            else
            {
                KPSlRodzPrzy.DajWszystko(ds);
            }

            for (int nrMies = 0; nrMies < mce; nrMies++)
            {
                foreach (DSKPPLA_Podatki_DRUK_01_Wydruk.KPSlRodzPrzyRow rodzPrzychRow in ds.KPSlRodzPrzy.Rows)
                {
                    // KPPodatki is cleared for each income type and month, so it holds only the
                    // rows of the current slice and code.
                    ds.KPPodatki.Clear();
                    KPPodatki.DajWszystkoTypPodatkuOkresOdOkresDoRodzPrzych(ds, typPodatku, popOkresOd, popOkresDo, rodzPrzychRow.KodPrzych);
                    kodPrzychodu = rodzPrzychRow.KodPrzych;
                    nazwaPrzychodu = rodzPrzychRow.Nazwa;

                    //filtr zaklad
                    if (zaklad != "")
                    {
                        // Walks backwards so that removing a row does not shift the indexes still
                        // to be visited.
                        for (int i = ds.KPPodatki.Rows.Count - 1; i >= 0; i--)
                        {
                            // Rows from a payroll list find their workplace through the first
                            // matching payout record and its last KHP entry before the slice end.
                            if (ds.KPPodatki[i].NrListy != 0)
                            {
                                //pasek wyplaty
                                KPWyplatyOsoby[] tkWyplOsoby = KPWyplatyOsoby.DajObiektBezTypuUmowyiNrUmowyWyplaty(
                                    XOkresy.DajOkresDlaDaty(popOkresOd,true).okresO,
                                    ds.KPPodatki[i].RejestrLp[0],
                                    ds.KPPodatki[i].RokObrach,
                                    ds.KPPodatki[i].McObrach,
                                    ds.KPPodatki[i].NrListy,
                                    ds.KPPodatki[i].NrEwid);
                                KPWyplatyOsoby wplOsoby = tkWyplOsoby[0];
                                //sprawdzenie czy zaklad sie zgadza
                                KPKHP kHP = KPKHP.DajObiektOstatniPrzedDataTylkoUA(wplOsoby.nrEwid.Value, wplOsoby.typUmowy.Value, wplOsoby.nrUmowyWyplaty, popOkresDo);
                                if (kHP.zaklad != zaklad)
                                {
                                    ds.KPPodatki.RemoveKPPodatkiRow(ds.KPPodatki[i]);
                                }
                            }
                            else
                            {
                                //kupic
                                if (ds.KPPodatki[i].RejestrLp == "P")
                                {
                                    // Registers P and C look up the KUPiC record by evidence
                                    // number and income date, passing true for P and false for C,
                                    // then compare the KHP workplace the same way.
                                    KPKUPiC kupicF = KPKUPiC.DajObiektDlaDatyNrEwid(true, ds.KPPodatki[i].NrEwid, ds.KPPodatki[i].DataPrzychodu);
                                    KPKHP kHP = KPKHP.DajObiektOstatniPrzedDataTylkoUA(kupicF.nrEwid, kupicF.typUmowy, kupicF.nrUmowy, popOkresDo);
                                    if (kHP.zaklad != zaklad)
                                    {
                                        ds.KPPodatki.RemoveKPPodatkiRow(ds.KPPodatki[i]);
                                    }
                                }
                                //kupicr
                                else if (ds.KPPodatki[i].RejestrLp == "C")
                                {
                                    KPKUPiC kupicF = KPKUPiC.DajObiektDlaDatyNrEwid(false, ds.KPPodatki[i].NrEwid, ds.KPPodatki[i].DataPrzychodu);
                                    KPKHP kHP = KPKHP.DajObiektOstatniPrzedDataTylkoUA(kupicF.nrEwid, kupicF.typUmowy, kupicF.nrUmowy, popOkresDo);
                                    if (kHP.zaklad != zaklad)
                                    {
                                        ds.KPPodatki.RemoveKPPodatkiRow(ds.KPPodatki[i]);
                                    }
                                }
                                else
                                {
                                    // When a workplace filter is set, rows with no list number
                                    // from any other register are removed outright.
                                    ds.KPPodatki.RemoveKPPodatkiRow(ds.KPPodatki[i]);
                                }
                            }
                        }
                    }

                    foreach (DSKPPLA_Podatki_DRUK_01_Wydruk.KPPodatkiRow kPPod in ds.KPPodatki.Rows)
                    {
                        // Rows with McObrach 13 are not printed.
                        if (kPPod.McObrach == 13)
                            continue;
                        XKOP osoba = XKOP.DajObiekt("XKP", kPPod.NrEwid);
                        // Lp is written as 0 here and numbered later; Mies and the Okres text come
                        // from the slice, not from the row, so the sort below groups rows by
                        // slice.
                        ds.WydrukZaliczka.AddWydrukZaliczkaRow(0,
                            osoba.nazwisko + " " + osoba.imie1, (int)kPPod.NrListy,
                            kPPod.DataPrzychodu, kPPod.Przychod,
                            kPPod.KosztyUzyskania, kPPod.SkladkiZUS,
                            kPPod.SumaOdliczOdPrzych, kPPod.Ulga,
                            kPPod.SkladkiUZOdlicz, kPPod.PodatekPobrany,
                            kPPod.PodatekZaniechany, kPPod.KosztyKorekta,
                            kPPod.UlgaKorekta, kodPrzychodu, nazwaPrzychodu,
                            popOkresOd.Month, popOkresOd.ToString("yyyy-MM-dd") + " - " +
                            popOkresDo.ToString("yyyy-MM-dd"), 0);
                    }
                }

                // The next slice starts the day after the previous end and runs to the end of that
                // month, again clamped to okresDo; with okresDo on day 10 of the third month, the
                // last slice is days 1 to 10.
                popOkresOd = popOkresDo.AddDays(1);

                DateTime com = new DateTime(popOkresOd.Year, popOkresOd.Month, 1);
                com = com.AddMonths(1);
                popOkresDo = com.AddDays(-1);

                if (popOkresDo > okresDo)
                    popOkresDo = okresDo;
            }


            if (ds.WydrukZaliczka.Rows.Count > 0)
            {
                // Deferred tax for the whole range is stored only on the first row.
                ds.WydrukZaliczka[0].PodatOdrocz = KPWyplatySkladniki.DajPodatekOdroczony(okresOd, okresDo);
            }

            C1.Win.C1Report.C1Report nag = null;
            C1.Win.C1Report.C1Report num = null;
            C1.Win.C1Report.C1Report det = null;
            BindingSource bds = null;

            if (typPodatku == 'Z')
            {
                if (wariant == 1)
                {
                    nag = repNaglowki11;
                    num = repNumery11;
                    det = repDetale1;
                    bds = new BindingSource(ds, ds.WydrukZaliczka.TableName);
                }
                else if (wariant == 2)
                {
                    nag = repNaglowki12;
                    num = repNumery12;
                    det = repDetale1;
                    // Variant 2 hides the detail section and the income-type group header on the
                    // shared detail report, so no line per person is printed.
                    det.Sections.Detail.Visible = false;
                    det.Groups["RodzPrzych"].SectionHeader.Visible = false;
                    bds = new BindingSource(ds, ds.WydrukZaliczka.TableName);
                }
            }
            else if (typPodatku == 'R')
            {
                if (wariant == 1)
                {
                    nag = repNaglowki21;
                    num = repNumery21;
                    det = repDetale2;
                    bds = new BindingSource(ds, ds.WydrukZaliczka.TableName);
                }
                else if (wariant == 2)
                {
                    nag = repNaglowki22;
                    num = repNumery22;
                    det = repDetale2;
                    det.Sections.Detail.Visible = false;
                    det.Groups["RodzPrzych"].SectionHeader.Visible = false;
                    bds = new BindingSource(ds, ds.WydrukZaliczka.TableName);
                }
            }

            // This sort order must match the numbering key below: Okres, then Mies, then
            // RodzPrzych.
            bds.Sort = "Okres asc, Mies asc, RodzPrzych asc, NazwiskoImie asc";

            int lp = 1;
            // The starting key has month -1, which never equals a real row's Mies of 1 to 12, so
            // the first row always starts at 1.
            var liczPoz = new Tuple<string, int, string>("", -1, "");
            foreach (DataRowView dr in bds)
            {
                DSKPPLA_Podatki_DRUK_01_Wydruk.WydrukZaliczkaRow rw = (DSKPPLA_Podatki_DRUK_01_Wydruk.WydrukZaliczkaRow)dr.Row;
                var klucz = new Tuple<string, int, string>(rw.Okres, rw.Mies, rw.RodzPrzych);
                // Numbering restarts when the slice or income type changes: two rows in slice 3
                // with type A get 1 and 2, and the next row with type B gets 1.
                if (!liczPoz.Equals(klucz))
                {
                    lp = 1;
                    liczPoz = klucz;
                }
                rw.Lp = lp;
                lp++;
            }


            // Stored for PokazWydruk, which binds all three reports to the same sorted source.
            repNag = nag;
            repNum = num;
            repDet = det;
            bdsrc = bds;

            return true;
        }

        /// <summary>
        /// Needs TworzWydruk to have run first; the recordsets are bound only when the preview form
        /// was not cancelled, and the form is then shown modally. Returns true either way.
        /// </summary>
        public bool PokazWydruk()
        {
            Dictionary<string, string> opcje = new Dictionary<string, string>();

            // Passes repOpis as the first report, already bound to the Params row in TworzWydruk.
            FrmWydruk wydFrm = new FrmWydruk(this, upr,
                    "NKP", "KP-US-PIT-01", this.repOpis, null, repNag, repNum, repDet, null, null, true, null,
                    this.bdsrc, opcje, new string[0]);
            if (!wydFrm.Anuluj)
            {
                repNag.DataSource.Recordset = this.bdsrc;
                repNum.DataSource.Recordset = this.bdsrc;
                repDet.DataSource.Recordset = this.bdsrc;
                wydFrm.ShowDialog(this);
            }
            return true;
        }
    }
}
