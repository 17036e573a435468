/*
 * Builds and shows a working-time balance printout from a bilans data table, in a statistical or a
 * per-employee (Imienny) layout, summed either overall or per organisational unit (WgKomorek).
 * DrukujZPodgladem asks the ICntrlHarmonogramy logic for grouped rows, binds them to subreport
 * fields of the chosen C1 reports, fills the summary and report-condition fields by formatting
 * each field's text, and hands the parts to FrmWydruk. Rows for each unit and each employee are
 * filled while the report renders, by StartSection handlers that walk arrays stored in report
 * Tags. These handlers use the two index fields as shared cursors, which must be reset before
 * rendering starts. UstawTagPola keeps each field's original text so it can be reused as a format
 * template for every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infra.KP.Kadry.KPEKP.Model;
using Wydruki.Prezentacja;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP.Logika;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    // Porządek wydruku z wariantu Statystycznego zbiorczego
    /*
     * --------------------------------------------------------------------------------
     * "RAPORT Z BILANSU CZASU PRACY <wariant>: <zbiorcze/wg komórek>[:{nazwa komórki}]"
     * zakres danych (data od, data do)
     * Status zatrudnionych: {status}
     * Grupa umów: {grupa umów}
     * Kalendarz: {kalendarz}
     * Okresy rozliczeniowe
     *  nr | symbol | Data od | Data do | Liczba dni | Dni robocze | Dni święta | dni weekendowe
     * Rozkład czasu pracy z okresów:
     * ---------------------------------------
     * Czas nominalny (zgodnie z kalendarzem)
     * Liczba przepracowanych
     *  godzin w normie
     *  godzin nadliczbowych płatnych
     * Liczba godzin absencji nominalnej
     * Bilans okresu
     * Bilans normy tygodniowej
     * 
     * * Sekcja wg. komórek jest tabelą z dodatkowym wierszem poprzedzającym wiersz sum ogółem:
     * Komórka: <nazwa komórki>
     * ----------------------- Sumy ogólem: 
     * --------------------------------------------------------------------------------
     */
    public partial class RptWariantZbiorczy : Form
    {
        /// <summary>
        /// Permissions, passed on unchanged to FrmWydruk when the print window is created.
        /// </summary>
        Infra.Bezpieczenstwo.Uprawnienia upr;

        /// <summary>
        /// Report-data logic resolved in the constructor; it is used both while preparing the
        /// printout and inside the StartSection handlers during rendering.
        /// </summary>
        ICntrlHarmonogramy logika;

        /// <summary>
        /// Cursor into the unit array stored in the detail report's Tag. Each Detail start of a
        /// per-unit subreport reads the element at this index and then advances it, so it must be 0
        /// before rendering begins.
        /// </summary>
        int rptBiezacyIndexKom = 0;
        /// <summary>
        /// Cursor into the current employee array. It is reset to 0 before rendering and, in the
        /// per-unit per-employee variant, again for every unit, so employee rows are counted from
        /// the start of each unit's list.
        /// </summary>
        int rptBiezacyIndexPrac = 0;

        public RptWariantZbiorczy(Uprawnienia upr)
        {
            InitializeComponent();
            this.upr = upr;
            // The logic comes from the container at construction, so it is available to
            // DrukujZPodgladem and to the handlers.
            logika = Testy.IoC.DajObiekt<ICntrlHarmonogramy>();
        }

        /// <summary>
        /// Each of the four WariantRaportu/PoziomSum combinations computes its own grouping. Every
        /// branch reduces it to a flat sequence of BilCzPWydrukDane rows, which feeds both the
        /// grand totals and the settlement-period table. podrDane, the top-level recordset, is also
        /// passed to FrmWydruk.
        /// </summary>
        public void DrukujZPodgladem(ParametryWydrukuBilansu parametry, DSHarmonogramy.KPCzPBilansDataTable dane, IWin32Window oknoRodzica)
        {
            // Top-level grouping (rows, units or employees, depending on the branch) bound to the
            // chosen variant's main subreport field.
            BindingSource podrDane = new BindingSource();

            // Grand totals over every row of the chosen variant; set inside the branches and read
            // afterwards by the summary fields.
            BilCzPWydrukDane daneSumErgo = null;

            // Scratch reference reused for whichever report field is being filled next.
            C1.Win.C1Report.Field dynPodraport = null;

            C1.Win.C1Report.C1Report tabelaNaglowkow = null;
            C1.Win.C1Report.C1Report tabelaNumerow = null;
            C1.Win.C1Report.C1Report tabelaDetali = null;

            // Text for the closing-information field; it stays empty for GFMetodaNT values other
            // than the two handled below.
            string nawiaz = "";
            switch (Infra.XInfra.XKP.Wspolne.Model.ParametryKP.GFMetodaNT)
            {
                case XInfra.XKP.StrukturyDanychKP.WyliczanieNormyTygodniowejEnum.Metoda40:
                    nawiaz = "wg normy 40 godzin na tydzień";
                    break;
                case XInfra.XKP.StrukturyDanychKP.WyliczanieNormyTygodniowejEnum.Metoda40ZSwietami:
                    nawiaz = "z uwzględnieniem świąt";
                    break;
            }

            // The statistical variant uses the Stat header, numbering and detail reports; the
            // per-employee variant below uses the Imienne set.
            if (parametry.WariantRaportu == XInfra.XKP.StrukturyDanychKP.WariantRaportuEnum.Statystyczny)
            {
                tabelaNaglowkow = rptTabelaNaglowkowStat;
                tabelaNumerow = rptTabelaNumerowStat;
                tabelaDetali = rptDetaleStat;

                // Recordset for the settlement-period subreport, built from the distinct periods
                // of the same rows that are summed.
                BindingSource podrOkresDane = new BindingSource();
                if (parametry.PoziomSum == XInfra.XKP.StrukturyDanychKP.PoziomSumEnum.Zbiorczy)
                {
                    // In overall statistical mode the logic returns flat rows, so they are summed
                    // and bound directly, with no handler.
                    var zestawienieZbiorcze = logika.WyliczDaneOBilansieCzasuPracyWydrukOgolemStat(parametry, dane);
                    daneSumErgo = logika.SumujZbiorDanychBilCzPWydruk(zestawienieZbiorcze);
                    podrOkresDane.DataSource = DajOkresyR(zestawienieZbiorcze, parametry.NrKal);

                    podrDane.DataSource = zestawienieZbiorcze;
                    dynPodraport = PolePodraportStatZbiorczy;
                    dynPodraport.Visible = true;
                    dynPodraport.Subreport.DataSource.Recordset = podrDane;

                    // With no rows, the Detail section of the statistical detail report is hidden.
                    if (podrDane.Count == 0)
                        rptDetaleStat.Sections[C1.Win.C1Report.SectionTypeEnum.Detail].Visible = false;
                }
                else if (parametry.PoziomSum == XInfra.XKP.StrukturyDanychKP.PoziomSumEnum.WgKomorek)
                {
                    // Each element holds a unit and its rows in DaneWKomorce; SelectMany flattens
                    // all units so the grand totals and periods cover every unit.
                    var zestawienieWgKom = logika.WyliczDaneOBilansieCzasuPracyWydrukWgKomStat(parametry, dane);

                    var zestawienieZbiorcze = zestawienieWgKom.SelectMany(daneKom => daneKom.DaneWKomorce);
                    daneSumErgo = logika.SumujZbiorDanychBilCzPWydruk(zestawienieZbiorcze);
                    podrOkresDane.DataSource = DajOkresyR(zestawienieZbiorcze, parametry.NrKal);

                    podrDane.DataSource = zestawienieWgKom;
                    dynPodraport = PolePodraportStatWgKom;
                    dynPodraport.Visible = true;
                    dynPodraport.Subreport.DataSource.Recordset = podrDane;
                    // As each unit row starts to render, the handler fills that unit's nested row
                    // subreport and its subtotals.
                    dynPodraport.Subreport.StartSection += PolePodraportStatWgKom_StartSection;

                    if (podrDane.Count == 0)
                        rptDetaleStat.Sections[C1.Win.C1Report.SectionTypeEnum.Detail].Visible = false;

                    // The handler reads the unit array back from this Tag and indexes it with
                    // rptBiezacyIndexKom, so both must be set here before rendering. Its cast
                    // needs this value to be a BilCzPWydrukKomorkaDane array.
                    rptDetaleStat.Tag = zestawienieWgKom;
                    rptBiezacyIndexKom = 0;
                }

                //Summary

                dynPodraport = PoleStatSumaGodzNom;
                // Each summary field's design-time Text serves as the format template: {0} becomes
                // the HM-formatted total, and the result overwrites Text.
                dynPodraport.Text = string.Format(dynPodraport.Text, daneSumErgo.GodzNomPracHM);

                dynPodraport = PoleStatSumaGodzPrzeprac;
                dynPodraport.Text = string.Format(dynPodraport.Text, daneSumErgo.GodzPrzepracOgolemHM);

                dynPodraport = PoleStatSumaGodzNadlPlatne;
                dynPodraport.Text = string.Format(dynPodraport.Text, daneSumErgo.GodzPrzepracNadlPlatneHM);

                dynPodraport = PoleStatSumaGodzAbsencji;
                dynPodraport.Text = string.Format(dynPodraport.Text, daneSumErgo.GodzAbsencHM);

                dynPodraport = PoleStatSumaGodzBZOR;
                dynPodraport.Text = string.Format(dynPodraport.Text, daneSumErgo.BilansOkresuHM);

                dynPodraport = PoleStatSumaGodzBZORNT;
                dynPodraport.Text = string.Format(dynPodraport.Text, daneSumErgo.BilansNormyTygHM);

                dynPodraport = PoleStatSumaGodzPracyWnZak;
                dynPodraport.Text = string.Format(dynPodraport.Text, daneSumErgo.GodzNadlWnZakHM);

                // The closing note receives the weekly-norm method text chosen above, which may be
                // empty.
                dynPodraport = PoleStatInformacjeKoncowe;
                dynPodraport.Text = string.Format(dynPodraport.Text, nawiaz);

                // The settlement-period subreport lists the distinct periods found in the summed
                // rows.
                dynPodraport = PoleStatPodraportOkresyR;
                dynPodraport.Subreport.DataSource.Recordset = podrOkresDane;
            }
            else if (parametry.WariantRaportu == XInfra.XKP.StrukturyDanychKP.WariantRaportuEnum.Imienny)
            {
                // The per-employee variant mirrors the statistical branch, but its groupings carry
                // an employee level above the rows.
                tabelaNaglowkow = rptTabelaNaglowkowImienne;
                tabelaNumerow = rptTabelaNumerowImienne;
                tabelaDetali = rptDetaleImmienne;

                BindingSource podrOkresDane = new BindingSource();

                if (parametry.PoziomSum == XInfra.XKP.StrukturyDanychKP.PoziomSumEnum.Zbiorczy)
                {
                    // Each element carries one employee's rows in DaneDlaPracownika; flattening
                    // them gives the rows used for the totals and the periods.
                    var zestawienieZbiorcze = logika.WyliczDaneOBilansieCzasuPracyWydrukOgolemImienny(parametry, dane);
                    var daneJednorodne = zestawienieZbiorcze.SelectMany(danePrac => danePrac.DaneDlaPracownika);
                    daneSumErgo = logika.SumujZbiorDanychBilCzPWydruk(daneJednorodne);
                    podrOkresDane.DataSource = DajOkresyR(daneJednorodne, parametry.NrKal);

                    podrDane.DataSource = zestawienieZbiorcze;
                    dynPodraport = PolePodraportImiennyZbiorczy;
                    dynPodraport.Visible = true;
                    dynPodraport.Subreport.DataSource.Recordset = podrDane;
                    // The handler takes the employee array from this subreport's Tag, set next,
                    // and indexes it with rptBiezacyIndexPrac.
                    dynPodraport.Subreport.StartSection += PolePodraportImiennyZbiorczy_StartSection;

                    dynPodraport.Subreport.Tag = zestawienieZbiorcze;

                    rptBiezacyIndexPrac = 0;

                    if (podrDane.Count == 0)
                        rptDetaleImmienne.Sections[C1.Win.C1Report.SectionTypeEnum.Detail].Visible = false;
                }
                else if (parametry.PoziomSum == XInfra.XKP.StrukturyDanychKP.PoziomSumEnum.WgKomorek)
                {
                    // Two SelectMany calls flatten units, then employees, then rows, so the grand
                    // totals include every row of every employee in every unit.
                    var zestawienieWgKom = logika.WyliczDaneOBilansieCzasuPracyWydrukWgKomImienny(parametry, dane);
                    var daneJednorodne = zestawienieWgKom.SelectMany(daneKom => daneKom.DanePracWKomorce).SelectMany(danePrac => danePrac.DaneDlaPracownika);
                    daneSumErgo = logika.SumujZbiorDanychBilCzPWydruk(daneJednorodne);
                    podrOkresDane.DataSource = DajOkresyR(daneJednorodne, parametry.NrKal);

                    podrDane.DataSource = zestawienieWgKom;
                    dynPodraport = PolePodraportImiennyWgKom;
                    dynPodraport.Visible = true;
                    dynPodraport.Subreport.DataSource.Recordset = podrDane;
                    // This handler fills each unit row. It also resets the employee cursor and the
                    // nested subreport's Tag for that unit.
                    dynPodraport.Subreport.StartSection += PolePodraportImiennyWgKom_StartSection;

                    // The nested employee subreport inside each unit row reuses the overall
                    // per-employee handler, which reads the Tag set per unit by
                    // PolePodraportImiennyWgKom_StartSection.
                    PolePodraportImiennyWgKomPodraportPracownicy(dynPodraport.Subreport).Subreport.StartSection += PolePodraportImiennyZbiorczy_StartSection;

                    if (podrDane.Count == 0)
                        rptDetaleImmienne.Sections[C1.Win.C1Report.SectionTypeEnum.Detail].Visible = false;

                    // The per-unit handler reads the unit array from this Tag; its cast needs this
                    // value to be a BilCzPWydrukKomorkaPracDane array.
                    rptDetaleImmienne.Tag = zestawienieWgKom;
                    rptBiezacyIndexKom = 0;
                    rptBiezacyIndexPrac = 0;
                }

                dynPodraport = PoleImiennySumaGodzNom;
                dynPodraport.Text = string.Format(dynPodraport.Text, daneSumErgo.GodzNomPracHM);

                dynPodraport = PoleImiennySumaGodzPrzeprac;
                dynPodraport.Text = string.Format(dynPodraport.Text, daneSumErgo.GodzPrzepracOgolemHM);

                dynPodraport = PoleImiennySumaGodzNadlPlatne;
                dynPodraport.Text = string.Format(dynPodraport.Text, daneSumErgo.GodzPrzepracNadlPlatneHM);

                dynPodraport = PoleImiennySumaGodzAbsencji;
                dynPodraport.Text = string.Format(dynPodraport.Text, daneSumErgo.GodzAbsencHM);

                dynPodraport = PoleImiennySumaGodzBZOR;
                dynPodraport.Text = string.Format(dynPodraport.Text, daneSumErgo.BilansOkresuHM);

                dynPodraport = PoleImiennySumaGodzBZORNT;
                dynPodraport.Text = string.Format(dynPodraport.Text, daneSumErgo.BilansNormyTygHM);

                dynPodraport = PoleImiennySumaGodzPracyWnZak;
                dynPodraport.Text = string.Format(dynPodraport.Text, daneSumErgo.GodzNadlWnZakHM);

                dynPodraport = PoleImiennyInformacjeKoncowe;
                dynPodraport.Text = string.Format(dynPodraport.Text, nawiaz);

                dynPodraport = PolePodraportImiennyOkresyR;
                dynPodraport.Subreport.DataSource.Recordset = podrOkresDane;
            }

            // The report-condition fields are shared by both variants. For example, Imienny with
            // WgKomorek and Komorka "K1" gives "imienne" and "wg komórek organizacynych komórka:
            // K1".
            dynPodraport = PoleWarunkiRodzajRaportu;
            string rodzajZest = parametry.WariantRaportu == XInfra.XKP.StrukturyDanychKP.WariantRaportuEnum.Imienny ? "imienne" : "statystyczne";
            string typSum = parametry.PoziomSum == XInfra.XKP.StrukturyDanychKP.PoziomSumEnum.Zbiorczy ? "zbiorcze" : "wg komórek organizacynych";
            if(parametry.Komorka!=null)
                typSum +=" komórka: "+parametry.Komorka;
            dynPodraport.Text = string.Format(dynPodraport.Text, rodzajZest, typSum);

            dynPodraport = PoleWarunkiOkresRaportu;
            // Both dates of OkresRaportu must have values, because .Value on an empty nullable
            // throws InvalidOperationException.
            dynPodraport.Text = string.Format(dynPodraport.Text, parametry.OkresRaportu.DataOd.Value.ToShortDateString(), parametry.OkresRaportu.DataDo.Value.ToShortDateString());

            dynPodraport = PoleWarunkiGrupaUmow;
            dynPodraport.Text = string.Format(dynPodraport.Text, XInfra.XKP.StrukturyDanychKP.KPEnumRozszerzenia.DajOpis(parametry.GrupaUmow));

            dynPodraport = PoleWarunkiStatusZatrudnionych;
            dynPodraport.Text = string.Format(dynPodraport.Text, XInfra.XKP.StrukturyDanychKP.KPEnumRozszerzenia.DajOpis(parametry.StatusOsob));

            dynPodraport = PoleWarunkiKalendarz;
            dynPodraport.Text = string.Format(dynPodraport.Text, parametry.Kalendarz.Opis);

            // FrmWydruk receives the condition, header, numbering, detail and filter reports plus
            // the top-level recordset. PokazSlownik is called on it only when its Anuluj is false
            // after construction.
            FrmWydruk okienkoWydruk = new FrmWydruk(oknoRodzica, upr, Infra.XInfra.XKP.XKPConst.SymbolModulu, "KP-RK-CZB",
                rptWarunkiRaportu, null, tabelaNaglowkow, tabelaNumerow, tabelaDetali, rptTabelaFiltra, podrDane, new Dictionary<string, string>());
            if (!okienkoWydruk.Anuluj)
                okienkoWydruk.PokazSlownik();
        }

        /// <summary>
        /// Anonymous types compare by value, so Distinct keeps one entry per (year, period) pair.
        /// For example, rows with pairs (Y,1), (Y,1), (Y,2) give two entries, so DajDaneOkresuR is
        /// called twice.
        /// </summary>
        DaneOkresuR[] DajOkresyR(IEnumerable<BilCzPWydrukDane> dane,int nrKal)
        {
            return dane.Select(d => new { Rok = d.RokMiesiac.Rok, OkresR = d.OkresR })
                .Distinct()
                    .Select(okres => logika.DajDaneOkresuR(okres.OkresR, nrKal, okres.Rok)).ToArray();
        }

        #region Wydruk Statystyczny

        /// <summary>
        /// Fires at each section start of the per-unit statistical subreport but acts only on
        /// Detail, where one unit row renders. It reads the unit at rptBiezacyIndexKom, binds that
        /// unit's rows to the nested subreport, writes the unit subtotals and then advances the
        /// cursor. This relies on Detail starting once per unit, in array order.
        /// </summary>
        void PolePodraportStatWgKom_StartSection(object sender, C1.Win.C1Report.ReportEventArgs e)
        {
            if (e.Section == C1.Win.C1Report.SectionTypeEnum.Detail)
            {
                var daneArray = (BilCzPWydrukKomorkaDane[])rptDetaleStat.Tag;

                // An empty array has nothing to index, but the cursor still advances below.
                if (daneArray.Length != 0)
                {
                    // The sender is the subreport instance being rendered, so fields are looked up
                    // on it rather than on rptDetaleStat.
                    var rpt = (C1.Win.C1Report.C1Report)sender;

                    var dane = daneArray[rptBiezacyIndexKom];

                    var polePodraport = PolePodraportStatWgKomPodraportDanePracy(rpt);
                    polePodraport.Subreport.DataSource.Recordset = new BindingSource(dane.DaneWKomorce, null);


                    // Unit subtotals use the same summing as the grand totals, over this unit's
                    // rows only.
                    var daneSumerg = logika.SumujZbiorDanychBilCzPWydruk(dane.DaneWKomorce);

                    var polePodrSumy = PolePodraportStatWgKomSumaKomGodzNom(rpt);
                    // The format comes from Tag, the original template kept by UstawTagPola, not
                    // from Text. After the first unit, Text already holds the previous values and
                    // has no placeholder left.
                    polePodrSumy.Text = string.Format((string)polePodrSumy.Tag, daneSumerg.GodzNomPracHM);

                    polePodrSumy = PolePodraportStatWgKomSumaKomGodzPrzeprac(rpt);
                    polePodrSumy.Text = string.Format((string)polePodrSumy.Tag, daneSumerg.GodzPrzepracOgolemHM);

                    polePodrSumy = PolePodraportStatWgKomSumaKomGodzNadlPlatne(rpt);
                    polePodrSumy.Text = string.Format((string)polePodrSumy.Tag, daneSumerg.GodzPrzepracNadlPlatneHM);

                    polePodrSumy = PolePodraportStatWgKomSumaKomGodzAbsencji(rpt);
                    polePodrSumy.Text = string.Format((string)polePodrSumy.Tag, daneSumerg.GodzAbsencHM);

                    polePodrSumy = PolePodraportStatWgKomSumaKomGodzBZOR(rpt);
                    polePodrSumy.Text = string.Format((string)polePodrSumy.Tag, daneSumerg.BilansOkresuHM);

                    polePodrSumy = PolePodraportStatWgKomSumaKomGodzBZORNT(rpt);
                    polePodrSumy.Text = string.Format((string)polePodrSumy.Tag, daneSumerg.BilansNormyTygHM);

                    polePodrSumy = PolePodraportStatWgKomSumaKomGodzPracyWnZak(rpt);
                    polePodrSumy.Text = string.Format((string)polePodrSumy.Tag, daneSumerg.GodzNadlWnZakHM);

                    C1.Win.C1Report.Field field = PolePodraportStatWgKomOgolemEtykieta(rpt);
                    // The Tag's doubled braces are collapsed before formatting, so a template such
                    // as "Razem {{0}}" becomes "Razem {0}", which gives "Razem K1" for unit symbol
                    // "K1". Without the replacement, Format would output literal braces instead of
                    // the symbol.
                    field.Text = string.Format(((string)field.Tag).Replace("{{", "{").Replace("}}", "}"), dane.Komorka.Symbol);
                }

                rptBiezacyIndexKom++;
            }
        }

        #endregion

        #region Wydruk Imienny

        /// <summary>
        /// Per-unit handler for the per-employee variant. It works like the statistical one, but
        /// its nested level is employees: it stores them in the nested subreport's Tag for
        /// PolePodraportImiennyZbiorczy_StartSection.
        /// </summary>
        void PolePodraportImiennyWgKom_StartSection(object sender, C1.Win.C1Report.ReportEventArgs e)
        {
            if (e.Section == C1.Win.C1Report.SectionTypeEnum.Detail)
            {
                var daneArray = (BilCzPWydrukKomorkaPracDane[])rptDetaleImmienne.Tag;

                if (daneArray.Length != 0)
                {
                    var rpt = (C1.Win.C1Report.C1Report)sender;

                    var dane = daneArray[rptBiezacyIndexKom];

                    var polePodraport = PolePodraportImiennyWgKomPodraportPracownicy(rpt);
                    polePodraport.Subreport.DataSource.Recordset = new BindingSource(dane.DanePracWKomorce, null);
                    polePodraport.Subreport.Tag = dane.DanePracWKomorce;

                    // The employee cursor restarts for each unit, because the nested handler
                    // indexes this unit's own employee array.
                    rptBiezacyIndexPrac = 0;

                    // The unit subtotals flatten every employee's rows within this unit.
                    var daneSumerg = logika.SumujZbiorDanychBilCzPWydruk(dane.DanePracWKomorce.SelectMany(daneKom => daneKom.DaneDlaPracownika));

                    var polePodrSumy = PolePodraportImiennyWgKomSumaKomGodzNom(rpt);
                    polePodrSumy.Text = string.Format((string)polePodrSumy.Tag, daneSumerg.GodzNomPracHM);

                    polePodrSumy = PolePodraportImiennyWgKomSumaKomGodzPrzeprac(rpt);
                    polePodrSumy.Text = string.Format((string)polePodrSumy.Tag, daneSumerg.GodzPrzepracOgolemHM);

                    polePodrSumy = PolePodraportImiennyWgKomSumaKomGodzNadlPlatne(rpt);
                    polePodrSumy.Text = string.Format((string)polePodrSumy.Tag, daneSumerg.GodzPrzepracNadlPlatneHM);

                    polePodrSumy = PolePodraportImiennyWgKomSumaKomGodzAbsencji(rpt);
                    polePodrSumy.Text = string.Format((string)polePodrSumy.Tag, daneSumerg.GodzAbsencHM);

                    polePodrSumy = PolePodraportImiennyWgKomSumaKomGodzBZOR(rpt);
                    polePodrSumy.Text = string.Format((string)polePodrSumy.Tag, daneSumerg.BilansOkresuHM);

                    polePodrSumy = PolePodraportImiennyWgKomSumaKomGodzBZORNT(rpt);
                    polePodrSumy.Text = string.Format((string)polePodrSumy.Tag, daneSumerg.BilansNormyTygHM);

                    polePodrSumy = PolePodraportImiennyWgKomSumaKomGodzPracyWnZak(rpt);
                    polePodrSumy.Text = string.Format((string)polePodrSumy.Tag, daneSumerg.GodzNadlWnZakHM);

                    C1.Win.C1Report.Field field = PolePodraportImiennyWgKomOgolemEtykieta(rpt);
                    field.Text = string.Format(((string)field.Tag).Replace("{{", "{").Replace("}}", "}"), dane.Komorka.Symbol);
                }

                rptBiezacyIndexKom++;
            }
        }

        /// <summary>
        /// Shared by the overall per-employee subreport and by the employee subreport nested in
        /// each unit row. It reads the array from the sender's Tag, which both callers set, binds
        /// one employee's rows and writes that employee's header.
        /// </summary>
        void PolePodraportImiennyZbiorczy_StartSection(object sender, C1.Win.C1Report.ReportEventArgs e)
        {
            if (e.Section == C1.Win.C1Report.SectionTypeEnum.Detail)
            {
                var rpt = (C1.Win.C1Report.C1Report)sender;
                var daneArray = (BilCzPWydrukPracDane[])rpt.Tag;

                if (daneArray.Length != 0)
                {
                    BilCzPWydrukPracDane dane = daneArray[rptBiezacyIndexPrac];

                    var polePodraport = PolePodraportImiennyZbiorczyPodraportDanePracy(rpt);
                    polePodraport.Subreport.DataSource.Recordset = new BindingSource(dane.DaneDlaPracownika, null);

                    C1.Win.C1Report.Field field = PolePodraportImiennyDanePracNaglowek(rpt);
                    // The header is the saved Tag text, a space, the employee's number, a space
                    // and NazwiskoImie. For example, Tag "T" with NrEwid 12 gives "T 12 " followed
                    // by the name.
                    field.Text = string.Format(field.Tag + " {0} {1}", dane.NrEwid, dane.NazwiskoImie);

                }
                // The cursor advances even when the array is empty, matching one increment per
                // Detail start.
                rptBiezacyIndexPrac++;
            }
        }

        #endregion

        #region Metody pomocnicze

        /// <summary>
        /// Copies Text into Tag only while Tag is null. Later calls therefore leave the first
        /// template in Tag, while callers overwrite Text for each row.
        /// </summary>
        C1.Win.C1Report.Field UstawTagPola(C1.Win.C1Report.Field pole)
        {
            if (pole.Tag == null)//nie zmieniamy już raz ustawionego Tag.
                pole.Tag = pole.Text;
            return pole;
        }

        #endregion

        #region Pole na warunki raportu

        /// <summary>
        /// These fields are looked up by name in the condition report, so the names must match
        /// field names in its report definition.
        /// </summary>
        C1.Win.C1Report.Field PoleWarunkiRodzajRaportu { get { return rptWarunkiRaportu.Fields["RodzajZestawienia"]; } }
        C1.Win.C1Report.Field PoleWarunkiOkresRaportu { get { return rptWarunkiRaportu.Fields["OkresZestawienia"]; } }
        C1.Win.C1Report.Field PoleWarunkiStatusZatrudnionych { get { return rptWarunkiRaportu.Fields["StatusZatrudnionych"]; } }
        C1.Win.C1Report.Field PoleWarunkiGrupaUmow { get { return rptWarunkiRaportu.Fields["GrupaUmow"]; } }
        C1.Win.C1Report.Field PoleWarunkiKalendarz { get { return rptWarunkiRaportu.Fields["Kalendarz"]; } }

        #endregion

        #region Pola pomocnicze dla zestawienia statystycznego

        /// <summary>
        /// Top-level fields of the statistical detail report, looked up by name; their Text is
        /// formatted once per print.
        /// </summary>
        C1.Win.C1Report.Field PolePodraportStatZbiorczy { get { return rptDetaleStat.Fields["rptStatZbiorczy"]; } }
        C1.Win.C1Report.Field PolePodraportStatWgKom { get { return rptDetaleStat.Fields["rptStatWgKom"]; } }

        C1.Win.C1Report.Field PoleStatSumaGodzNom { get { return rptDetaleStat.Fields["OgolemGodzNom"]; } }
        C1.Win.C1Report.Field PoleStatSumaGodzPrzeprac { get { return rptDetaleStat.Fields["OgolemGodzPrzeprac"]; } }
        C1.Win.C1Report.Field PoleStatSumaGodzNadlPlatne { get { return rptDetaleStat.Fields["OgolemGodzNadlPlatne"]; } }
        C1.Win.C1Report.Field PoleStatSumaGodzAbsencji { get { return rptDetaleStat.Fields["OgolemGodzAbsencji"]; } }
        C1.Win.C1Report.Field PoleStatSumaGodzBZOR { get { return rptDetaleStat.Fields["OgolemBZOR"]; } }
        C1.Win.C1Report.Field PoleStatSumaGodzBZORNT { get { return rptDetaleStat.Fields["OgolemBZORNT"]; } }
        C1.Win.C1Report.Field PoleStatSumaGodzPracyWnZak { get { return rptDetaleStat.Fields["OgolemGodzPracyWnZak"]; } }
        C1.Win.C1Report.Field PoleStatInformacjeKoncowe { get { return rptDetaleStat.Fields["lblInformacjeKoncowe"]; } }
        C1.Win.C1Report.Field PoleStatPodraportOkresyR { get { return rptDetaleStat.Fields["rptOkresyR"]; } }

        /// <summary>
        /// These lookups take the subreport instance passed to a handler. Those wrapped in
        /// UstawTagPola are reformatted for every unit row, so they need the saved template.
        /// </summary>
        C1.Win.C1Report.Field PolePodraportStatWgKomPodraportDanePracy(C1.Win.C1Report.C1Report raport) { return raport.Fields["RptStatKomWgDanePracy"]; }

        C1.Win.C1Report.Field PolePodraportStatWgKomSumaKomGodzNom(C1.Win.C1Report.C1Report raport) { return UstawTagPola(raport.Fields["OgolemKomGodzNom"]); }
        C1.Win.C1Report.Field PolePodraportStatWgKomSumaKomGodzPrzeprac(C1.Win.C1Report.C1Report raport) { return UstawTagPola(raport.Fields["OgolemKomGodzPrzeprac"]); }
        C1.Win.C1Report.Field PolePodraportStatWgKomSumaKomGodzNadlPlatne(C1.Win.C1Report.C1Report raport) { return UstawTagPola(raport.Fields["OgolemKomGodzNadlPlatne"]); }
        C1.Win.C1Report.Field PolePodraportStatWgKomSumaKomGodzAbsencji(C1.Win.C1Report.C1Report raport) { return UstawTagPola(raport.Fields["OgolemKomGodzAbsencji"]); }
        C1.Win.C1Report.Field PolePodraportStatWgKomSumaKomGodzBZOR(C1.Win.C1Report.C1Report raport) { return UstawTagPola(raport.Fields["OgolemKomBZOR"]); }
        C1.Win.C1Report.Field PolePodraportStatWgKomSumaKomGodzBZORNT(C1.Win.C1Report.C1Report raport) { return UstawTagPola(raport.Fields["OgolemKomBZORNT"]); }
        C1.Win.C1Report.Field PolePodraportStatWgKomSumaKomGodzPracyWnZak(C1.Win.C1Report.C1Report raport) { return UstawTagPola(raport.Fields["OgolemKomGodzPracyWnZak"]); }
        C1.Win.C1Report.Field PolePodraportStatWgKomOgolemEtykieta(C1.Win.C1Report.C1Report raport) { return UstawTagPola(raport.Fields["OgolemKomEtykieta"]); }
        #endregion

        #region Pola pomocnicze dla zestawienia imiennego

        /// <summary>
        /// These carry the same field names as the statistical ones but are looked up in
        /// rptDetaleImmienne.
        /// </summary>
        C1.Win.C1Report.Field PolePodraportImiennyZbiorczy { get { return rptDetaleImmienne.Fields["rptImiennyZbiorczy"]; } }
        C1.Win.C1Report.Field PolePodraportImiennyWgKom { get { return rptDetaleImmienne.Fields["rptImiennyWgKom"]; } }

        C1.Win.C1Report.Field PoleImiennySumaGodzNom { get { return rptDetaleImmienne.Fields["OgolemGodzNom"]; } }
        C1.Win.C1Report.Field PoleImiennySumaGodzPrzeprac { get { return rptDetaleImmienne.Fields["OgolemGodzPrzeprac"]; } }
        C1.Win.C1Report.Field PoleImiennySumaGodzNadlPlatne { get { return rptDetaleImmienne.Fields["OgolemGodzNadlPlatne"]; } }
        C1.Win.C1Report.Field PoleImiennySumaGodzAbsencji { get { return rptDetaleImmienne.Fields["OgolemGodzAbsencji"]; } }
        C1.Win.C1Report.Field PoleImiennySumaGodzBZOR { get { return rptDetaleImmienne.Fields["OgolemBZOR"]; } }
        C1.Win.C1Report.Field PoleImiennySumaGodzBZORNT { get { return rptDetaleImmienne.Fields["OgolemBZORNT"]; } }
        C1.Win.C1Report.Field PoleImiennySumaGodzPracyWnZak { get { return rptDetaleImmienne.Fields["OgolemGodzPracyWnZak"]; } }
        C1.Win.C1Report.Field PolePodraportImiennyOkresyR { get { return rptDetaleImmienne.Fields["rptOkresyR"]; } }
        C1.Win.C1Report.Field PoleImiennyInformacjeKoncowe { get { return rptDetaleImmienne.Fields["lblInformacjeKoncowe"]; } }

        /// <summary>
        /// The employee subreport nested in each unit row; its StartSection is hooked to the shared
        /// per-employee handler.
        /// </summary>
        C1.Win.C1Report.Field PolePodraportImiennyWgKomPodraportPracownicy(C1.Win.C1Report.C1Report raport) { return raport.Fields["rptPracWKom"]; }

        C1.Win.C1Report.Field PolePodraportImiennyZbiorczyPodraportDanePracy(C1.Win.C1Report.C1Report raport) { return raport.Fields["rptDanePracy"]; }

        /// <summary>
        /// The header is rewritten for every employee, so its original text is kept in Tag through
        /// UstawTagPola.
        /// </summary>
        C1.Win.C1Report.Field PolePodraportImiennyDanePracNaglowek(C1.Win.C1Report.C1Report raport) { return UstawTagPola(raport.Fields["PracownikNaglowek"]); }

        C1.Win.C1Report.Field PolePodraportImiennyWgKomSumaKomGodzNom(C1.Win.C1Report.C1Report raport) { return UstawTagPola(raport.Fields["OgolemKomGodzNom"]); }
        C1.Win.C1Report.Field PolePodraportImiennyWgKomSumaKomGodzPrzeprac(C1.Win.C1Report.C1Report raport) { return UstawTagPola(raport.Fields["OgolemKomGodzPrzeprac"]); }
        C1.Win.C1Report.Field PolePodraportImiennyWgKomSumaKomGodzNadlPlatne(C1.Win.C1Report.C1Report raport) { return UstawTagPola(raport.Fields["OgolemKomGodzNadlPlatne"]); }
        C1.Win.C1Report.Field PolePodraportImiennyWgKomSumaKomGodzAbsencji(C1.Win.C1Report.C1Report raport) { return UstawTagPola(raport.Fields["OgolemKomGodzAbsencji"]); }
        C1.Win.C1Report.Field PolePodraportImiennyWgKomSumaKomGodzBZOR(C1.Win.C1Report.C1Report raport) { return UstawTagPola(raport.Fields["OgolemKomBZOR"]); }
        C1.Win.C1Report.Field PolePodraportImiennyWgKomSumaKomGodzBZORNT(C1.Win.C1Report.C1Report raport) { return UstawTagPola(raport.Fields["OgolemKomBZORNT"]); }
        C1.Win.C1Report.Field PolePodraportImiennyWgKomSumaKomGodzPracyWnZak(C1.Win.C1Report.C1Report raport) { return UstawTagPola(raport.Fields["OgolemKomGodzPracyWnZak"]); }
        C1.Win.C1Report.Field PolePodraportImiennyWgKomOgolemEtykieta(C1.Win.C1Report.C1Report raport) { return UstawTagPola(raport.Fields["OgolemKomEtykieta"]); }
        #endregion
    }
}
