/*
 * Shows employment statistics as two C1Chart charts side by side: a detailed chart (Podst) and a
 * totals chart (Ogolem), each bound through its own BindingSource to a private DSStatystykiWykres
 * copy. Assigning Statystyki copies rows from a DSStatystykiPrezentacja into both copies
 * (OdswiezDaneWykres), then the height, series and data labels are recomputed from the new rows.
 * TypWykresu, SeriaDanych and PokazWykresPodst constrain each other: a pie chart cannot show the
 * detailed chart, and a bar chart cannot use the KrytPodst series mode, so their setters either
 * throw or reset the other property. Data labels are rebuilt from the charts' point data after
 * every change that alters data or series, and the toolbar buttons save, print, copy or enlarge
 * one chart at a time.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;
using Infra.KP.Statystyki.DataSety;
using System.Drawing.Imaging;

namespace Infra.KP.Statystyki.Prezentacja {
    internal partial class UCStatystykiWykres : UserControl {
        /// <summary>
        /// Series labels for EtatIPlec mode; index 0 to 3 matches the Y columns bound in
        /// PokazWykresSeriaWymiarEtatuIPlec, so the label order and the column order must change
        /// together.
        /// </summary>
        private const string OpisSeriaPZK = "Pełnozatrudnieni - kobiety";
        private const string OpisSeriaPZM = "Pełnozatrudnieni - mężczyźni";
        private const string OpisSeriaNPZK = "Niepełnozatrudnieni - kobiety";
        private const string OpisSeriaNPZM = "Niepełnozatrudnieni - mężczyźni";

        /// <summary>
        /// Labels for the two series shown in Plec mode, in the same index order as the K and M
        /// columns bound in PokazWykresSeriaPlec.
        /// </summary>
        private const string OpisSeriaK = "Kobiety";
        private const string OpisSeriaM = "Mężczyźni";

        /// <summary>
        /// Labels for the two series shown in Etat mode, in the same index order as the PZ and NZ
        /// columns bound in PokazWykresSeriaWymiarEtatu.
        /// </summary>
        private const string OpisSeriaPZ = "Pełnozatrudnieni";
        private const string OpisSeriaNPZ = "Niepełnozatrudnieni";

        /// <summary>
        /// Legend titles, one per SeriaDanych value; UstawTytulLegendy prefixes them with "Seria
        /// danych: ". The KrytPodst title is used only while NazwaKrytPodst is null or empty.
        /// </summary>
        private const string LegendaSeriaEtatIPlec = "Etat i płeć";
        private const string LegendaSeriaPlec = "Płeć";
        private const string LegendaSeriaEtat = "Etat";
        private const string LegendaSeriaKrytPodst = "Kryterium podstawowe";

        /// <summary>
        /// Source data set through Statystyki; while it is null, OdswiezDaneWykres returns without
        /// touching the chart data sets, and the KrytPodst mode hides every series.
        /// </summary>
        private DSStatystykiPrezentacja dsStatystki;
        private TypWykresu typWykresu = TypWykresu.Slupkowy;
        private SeriaDanych seriaDanych = SeriaDanych.EtatIPlec;
        /// <summary>
        /// Inserted between "{0:" and "}" to build the composite format used for every data label.
        /// </summary>
        private string formatEtykiet;

        private bool pokazWykresPodst = true;
        private JednostkaSumowania jednostkaSumowania = JednostkaSumowania.Osoby;
        private bool autorozmiarWykresu = false;
        /// <summary>
        /// Pixels per row of data, used by WyznaczRozmiarKontrolki only when AutorozmiarWykresu is
        /// on and the chart type is bar.
        /// </summary>
        private int autoWysokoscSlupka = 30;
        private int minimalnyRozmiarWykresu = 200;
        private string tytulWykresuPodst = "Stan zatrudnienia";
        private string tytulWykresuOgolem = "Stan zatrudnienia";
        private string nazwaKrytPodst = null;
        private string nazwaKrytDod = null;

        public UCStatystykiWykres() {
            InitializeComponent();
        }

        [Category("Infra")]
        public DSStatystykiPrezentacja Statystyki {
            get { return dsStatystki; }
            // Order matters here: the rows are copied first so that WyznaczRozmiarKontrolki counts
            // the new rows, and the KrytPodst series are rebuilt because they read dsStatystki
            // directly rather than through a binding. Labels come last because they read the
            // charts' current point data. Assigning the same instance again does nothing.
            set {
                if (dsStatystki != value) {
                    dsStatystki = value;
                    OdswiezDaneWykres();
                    WyznaczRozmiarKontrolki();
                    if (SeriaDanych == SeriaDanych.KrytPodst) {
                        UstawSerieDanych();
                        UstawTytulLegendy();
                    }
                    DodajEtykietkiDanych();
                }
            }
        }

        [DefaultValue(TypWykresu.Slupkowy)]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Infra")]
        public TypWykresu TypWykresu {
            get { return typWykresu; }
            // Labels are cleared before the type changes and rebuilt at the end. typWykresu is
            // stored before the dependent properties are changed, so that the PokazWykresPodst and
            // SeriaDanych setters check the new type: switching to pie hides the detailed chart,
            // and switching to bar moves KrytPodst back to EtatIPlec, which that setter would
            // otherwise reject. The data is copied again because pie mode reads SumaOgolna instead
            // of the per-key tables.
            set {
                if (typWykresu != value) {
                    UsunEtykietkiDanych();

                    typWykresu = value;
                    if (typWykresu == TypWykresu.Kolowy) {
                        PokazWykresPodst = false;
                    } else if (typWykresu == TypWykresu.Slupkowy) {
                        if (SeriaDanych == SeriaDanych.KrytPodst) {
                            SeriaDanych = SeriaDanych.EtatIPlec;
                        }
                    }
                    UstawTypWykresu();
                    OdswiezDaneWykres();
                    WyznaczRozmiarKontrolki();
                    DodajEtykietkiDanych();
                }
            }
        }

        [DefaultValue(SeriaDanych.EtatIPlec)]
        [Category("Infra")]
        public SeriaDanych SeriaDanych {
            get { return seriaDanych; }
            set {
                // Validation runs before the equality check, so assigning KrytPodst on a bar chart
                // throws even if the value is already stored. No data is copied again here; the
                // series are only rebound to other columns of the same rows.
                if (value == SeriaDanych.KrytPodst && TypWykresu == TypWykresu.Slupkowy) {
                    throw new ArgumentException("Opcja niedostępna dla wykresów słupkowych");
                }

                if (seriaDanych != value) {
                    seriaDanych = value;

                    UstawSerieDanych();
                    UstawTytulLegendy();
                    DodajEtykietkiDanych();
                }
            }
        }

        [DefaultValue(true)]
        [Category("Infra")]
        public bool PokazWykresPodst {
            get { return pokazWykresPodst; }
            set {
                // Passing true while the chart is a pie throws. Passing false is always accepted,
                // and it enlarges the totals chart into both columns.
                if (value && TypWykresu == TypWykresu.Kolowy) {
                    throw new ArgumentException("Opcja niedostępna dla wykresów kołowych");
                }

                if (pokazWykresPodst != value) {
                    pokazWykresPodst = value;

                    PokazUkryjWykresPodst();
                    WyznaczRozmiarKontrolki();
                }
            }
        }

        [DefaultValue(JednostkaSumowania.Osoby)]
        [Category("Infra")]
        public JednostkaSumowania JednostkaSumowania {
            get { return jednostkaSumowania; }
            // Switches between the O columns (Osoby) and the E columns in the copied rows. All
            // data is copied again, and KrytPodst series are rebuilt because their values are
            // computed from the chosen unit.
            set {
                if (jednostkaSumowania != value) {
                    jednostkaSumowania = value;
                    OdswiezDaneWykres();
                    if (SeriaDanych == SeriaDanych.KrytPodst) {
                        UstawSerieDanych();
                        UstawTytulLegendy();
                    }
                    WyznaczRozmiarKontrolki();
                    DodajEtykietkiDanych();
                }
            }
        }

        [DefaultValue(false)]
        [Category("Infra")]
        [RefreshProperties(RefreshProperties.All)]
        public bool AutorozmiarWykresu {
            get { return autorozmiarWykresu; }
            set {
                // Turning this off does not restore the earlier height; WyznaczRozmiarKontrolki
                // then does nothing and the current Height stays.
                if (autorozmiarWykresu != value) {
                    autorozmiarWykresu = value;

                    WyznaczRozmiarKontrolki();
                }
            }
        }

        [DefaultValue(30)]
        [Category("Infra")]
        [Description("Określa wysokość dla pojedynczego słupka gdy włączona jest opcja automatycznej zmiany rozmiaru wykresu")]
        [RefreshProperties(RefreshProperties.All)]
        public int AutoWysokoscSlupka {
            get { return autoWysokoscSlupka; }
            set {
                // Affects Height only while AutorozmiarWykresu is on; see WyznaczRozmiarKontrolki
                // for how the value enters the calculation.
                if (autoWysokoscSlupka != value) {
                    autoWysokoscSlupka = value;

                    WyznaczRozmiarKontrolki();
                }
            }
        }

        [DefaultValue(200)]
        [Category("Infra")]
        [Description("Określa minimalny rozmiar wykresu gdy włączona jest opcja automatycznej zmiany rozmiaru")]
        [RefreshProperties(RefreshProperties.All)]
        public int MinimalnyRozmiarWykresu {
            get { return minimalnyRozmiarWykresu; }
            set {
                if (minimalnyRozmiarWykresu != value) {
                    minimalnyRozmiarWykresu = value;

                    WyznaczRozmiarKontrolki();
                }
            }
        }

        [DefaultValue(null)]
        [Category("Infra")]
        [Description("Określa format danych wyświetlonych w etykietkach")]
        public string FormatEtykiet {
            get { return formatEtykiet; }
            set {
                // For example "N0" gives the format "{0:N0}", so a value of 1234.5 is shown
                // rounded to a whole number with the culture's group separator. A string that is
                // not a valid numeric format is passed through unchanged into string.Format.
                if (formatEtykiet != value) {
                    formatEtykiet = value;

                    DodajEtykietkiDanych();
                }
            }
        }

        [DefaultValue("Stan zatrudnienia")]
        [Category("Infra")]
        [Description("Tytuł wykresu prezentującego dane dla kryterium podstawowego i złożonego")]
        public string TytulWyresuPodst {
            get { return tytulWykresuPodst; }
            set {
                // Writes straight to the chart header; there is no data or layout recomputation.
                if (tytulWykresuPodst != value) {
                    tytulWykresuPodst = value;

                    chrWykresPodst.Header.Text = tytulWykresuPodst;
                }
            }
        }

        [DefaultValue("Stan zatrudnienia")]
        [Category("Infra")]
        [Description("Tytuł wykresu prezentującego dane tylko z kryterium podstawowego")]
        public string TytulWykresuOgolem {
            get { return tytulWykresuOgolem; }
            set {
                if (tytulWykresuOgolem != value) {
                    tytulWykresuOgolem = value;

                    chrWykresOgolem.Header.Text = tytulWykresuOgolem;
                }
            }
        }

        [DefaultValue(null)]
        [Category("Infra")]
        [Description("Nazwa kryterium podstawowego")]
        public string NazwaKrytPodst {
            get { return nazwaKrytPodst; }
            set {
                // There is no equality check, so every assignment refreshes both the legend title
                // and the X axis titles.
                nazwaKrytPodst = value;
                UstawTytulLegendy();
                UstawNazweOsiX();
            }
        }

        [DefaultValue(null)]
        [Category("Infra")]
        [Description("Nazwa kryterium dodatkowego")]
        public string NazwaKrytDod {
            get { return nazwaKrytDod; }
            set {
                nazwaKrytDod = value;
                UstawTytulLegendy();
                UstawNazweOsiX();
            }
        }

        /// <summary>
        /// Builds the X axis titles for both charts. With NazwaKrytPodst "A" and NazwaKrytDod "B",
        /// the detailed chart gets "A - B" and the totals chart gets "A". With both empty, both get
        /// "Kryterium". With only "B" set, the detailed chart gets "Kryterium - B".
        /// </summary>
        private void UstawNazweOsiX() {
            string nazwaOsiPodst = "Kryterium";
            string nazwaOsiPodstDod = "Kryterium";
            if (!string.IsNullOrEmpty(NazwaKrytPodst)) {
                nazwaOsiPodst = NazwaKrytPodst;
                nazwaOsiPodstDod = NazwaKrytPodst;
            }

            if (!string.IsNullOrEmpty(NazwaKrytDod)) {
                nazwaOsiPodst = nazwaOsiPodst + " - " + NazwaKrytDod;
            }

            chrWykresPodst.ChartArea.AxisX.Text = nazwaOsiPodst;
            chrWykresOgolem.ChartArea.AxisX.Text = nazwaOsiPodstDod;
        }

        /// <summary>
        /// Both charts always get the same legend text. A SeriaDanych value outside the four cases
        /// leaves tytul null, so the legend reads just "Seria danych: ".
        /// </summary>
        private void UstawTytulLegendy() {
            string tytul = null;
            switch(SeriaDanych) {
                case SeriaDanych.EtatIPlec:
                    tytul = LegendaSeriaEtatIPlec;
                    break;
                case SeriaDanych.Plec:
                    tytul = LegendaSeriaPlec;
                    break;
                case SeriaDanych.Etat:
                    tytul = LegendaSeriaEtat;
                    break;
                case SeriaDanych.KrytPodst:
                    if(string.IsNullOrEmpty(NazwaKrytPodst)) {
                        tytul = LegendaSeriaKrytPodst;
                    } else {
                        tytul = NazwaKrytPodst;
                    }
                    break;
            }
            tytul = "Seria danych: " + tytul;
            chrWykresOgolem.Legend.Text = tytul;
            chrWykresPodst.Legend.Text = tytul;
        }

        /// <summary>
        /// Shows the first liczbaWidocznych series and excludes the rest. With 4 series and a count
        /// of 2, series 0 and 1 are shown and 2 and 3 are excluded. A count above the collection
        /// size is clamped, and 0 or a negative count excludes every series.
        /// </summary>
        private void ZmienWidocznoscSeriiDanych(ChartDataSeriesCollection serie, int liczbaWidocznych) {
            if(liczbaWidocznych > serie.Count) {
                liczbaWidocznych = serie.Count;	
            }

            int i = 0;
            for(; i < liczbaWidocznych; i++) {
                serie[i].Display = SeriesDisplayEnum.Show;
            }

            for(; i < serie.Count; i++) {
                serie[i].Display = SeriesDisplayEnum.Exclude;
            }
        }

        /// <summary>
        /// Rebinds X of the first four totals-chart series to the Opis column, undoing
        /// PokazWykresSeriaKrytPodst, which clears X.DataField and fills X manually. It expects at
        /// least four series in the collection.
        /// </summary>
        private void PrzywrocDatabindingOsXWykresOgolem() {
            ChartDataSeriesCollection serie = chrWykresOgolem.ChartGroups.Group0.ChartData.SeriesList;

            serie[0].X.DataField = dsOgolem.StatystykiSuma.OpisColumn.ColumnName;
            serie[1].X.DataField = dsOgolem.StatystykiSuma.OpisColumn.ColumnName;
            serie[2].X.DataField = dsOgolem.StatystykiSuma.OpisColumn.ColumnName;
            serie[3].X.DataField = dsOgolem.StatystykiSuma.OpisColumn.ColumnName;
        }

        /// <summary>
        /// Used only before a chart-type change, so that labels built for the old type's placement
        /// are gone before the data and layout are rebuilt.
        /// </summary>
        private void UsunEtykietkiDanych() {
            chrWykresOgolem.ChartLabels.LabelsCollection.Clear();
            chrWykresPodst.ChartLabels.LabelsCollection.Clear();
        }

        private void DodajEtykietkiDanych() {
            DodajEtykietkiDanych(chrWykresOgolem);
            DodajEtykietkiDanych(chrWykresPodst);
        }

        /// <summary>
        /// Adds one label per point of every series in SeriesList, including excluded series, with
        /// the text taken from series.Y[j] through FormatEtykiet. Each label is attached by data
        /// index (group 0, series i, point j), so it follows its point. Pie labels sit radially
        /// with a connector 20 pixels out, and bar labels sit 10 pixels to the west. Existing
        /// labels on that chart are cleared first, so repeated calls do not pile up labels.
        /// </summary>
        private void DodajEtykietkiDanych(C1Chart wykres) {
            wykres.ChartLabels.LabelsCollection.Clear();
            C1.Win.C1Chart.Label label;

            ChartData chartData = wykres.ChartGroups.Group0.ChartData;
            for(int i = 0; i < chartData.SeriesList.Count; i++) {
                ChartDataSeries series = chartData.SeriesList[i];

                ChartDataArray danePunktow = series.PointData;
                for(int j = 0; j < danePunktow.Length; j++) {

                    label = wykres.ChartLabels.LabelsCollection.AddNewLabel();
                    label.Style.BackColor = Color.White;
                    label.Style.BackColor2 = series.FillStyle.Color1;
                    label.Text = string.Format("{0:" + FormatEtykiet + "}", series.Y[j]);

                    label.AttachMethodData.GroupIndex = 0;
                    label.AttachMethodData.PointIndex = j;
                    label.AttachMethodData.SeriesIndex = i;

                    if(TypWykresu == TypWykresu.Kolowy) {
                        label.Compass = LabelCompassEnum.Radial;
                        label.Connected = true;
                        label.Offset = 20;
                    } else if(TypWykresu == TypWykresu.Slupkowy) {
                        label.Compass = LabelCompassEnum.West;
                        label.Offset = 10;
                    }

                    label.AttachMethod = AttachMethodEnum.DataIndex;

                    label.Visible = true;
                }
            }
        }

        /// <summary>
        /// Runs only with AutorozmiarWykresu on. For bars, the current chart-area height is
        /// replaced by rows × AutoWysokoscSlupka, floored at MinimalnyRozmiarWykresu, plus the
        /// toolbar height. For example, with Height 300, a chart area of 250, 5 rows and 30 per
        /// row: 300 - (250 - 150) = 200, max(200, 200) = 200, plus a 25-pixel toolbar gives 225. A
        /// negative area height, or a pie chart, gives the minimum plus the toolbar.
        /// </summary>
        private void WyznaczRozmiarKontrolki() {
            if(AutorozmiarWykresu) {
                int iloscWierszy;
                if(PokazWykresPodst) {
                    // While both charts are visible, the chart with more rows decides the height.
                    iloscWierszy = Math.Max(dsOgolem.StatystykiSuma.Count, dsPodst.StatystykiSuma.Count);
                } else {
                    iloscWierszy = dsOgolem.StatystykiSuma.Count;
                }
                if(TypWykresu == TypWykresu.Slupkowy) {
                    int rozmiarWykresu = chrWykresOgolem.ChartArea.Size.Height;
                    if(rozmiarWykresu >= 0) {
                        Height = Math.Max(MinimalnyRozmiarWykresu, Height - (rozmiarWykresu - iloscWierszy * AutoWysokoscSlupka)) + tsOgolem.Height;
                    } else {
                        Height = MinimalnyRozmiarWykresu + tsOgolem.Height;
                    }
                    
                } else {
                    Height = MinimalnyRozmiarWykresu + tsOgolem.Height;
                }
            }
        }

        /// <summary>
        /// Only the totals chart changes type; the detailed chart keeps its designer setup, since
        /// it is hidden whenever the type is pie. Pie mode also turns off interaction and 3D.
        /// </summary>
        private void UstawTypWykresu() {
            if(TypWykresu == TypWykresu.Slupkowy) {
                chrWykresOgolem.ChartGroups.Group0.ChartType = Chart2DTypeEnum.Bar;
                chrWykresOgolem.ChartGroups.Group0.Use3D = true;
                chrWykresOgolem.Interaction.Enabled = true;
            } else if(TypWykresu == TypWykresu.Kolowy) {
                chrWykresOgolem.Interaction.Enabled = false;
                chrWykresOgolem.ChartGroups.Group0.Use3D = false;
                chrWykresOgolem.ChartGroups.Group0.ChartType = Chart2DTypeEnum.Pie;
            }
        }

        /// <summary>
        /// Clears both chart data sets and refills them from dsStatystki. Bar mode puts one row per
        /// StatystykiSuma detail into dsPodst and one row per KluczePodst sum into dsOgolem. Pie
        /// mode leaves dsPodst empty and puts the SumaOgolna rows into dsOgolem, described as
        /// "Ogółem". The arguments are positional, so they must follow the column order of the
        /// generated AddStatystykiSumaRow.
        /// </summary>
        private void OdswiezDaneWykres() {
            if(dsStatystki == null) {
                return;
            }
            dsPodst.Clear();
            dsOgolem.Clear();

            if(TypWykresu != TypWykresu.Kolowy) {
                foreach(DSStatystykiPrezentacja.StatystykiSumaRow detale in dsStatystki.StatystykiSuma) {
                    if(jednostkaSumowania == JednostkaSumowania.Osoby) {
                        dsPodst.StatystykiSuma.AddStatystykiSumaRow(detale.IloscOMlod,
                                detale.IloscOER, detale.IloscOMNZ, detale.IloscOKNZ, detale.IloscOMPZ,
                                detale.IloscOKPZ, detale.IloscOOK, detale.IloscOOM, detale.IloscOOPZ, detale.IloscOONZ,
                                detale.KluczDod, detale.KluczPodst, DajOpis(detale.KluczePodstRow.OpisKluczPodst, detale.OpisKluczDod), 
                                detale.KluczDodSort);
                    } else {
                        dsPodst.StatystykiSuma.AddStatystykiSumaRow(detale.IloscEMlod, detale.IloscEER, 
                                detale.IloscEMNZ, detale.IloscEKNZ, detale.IloscEMPZ, detale.IloscEKPZ, 
                                detale.IloscEOK, detale.IloscEOM, detale.IloscEOPZ, detale.IloscEONZ,
                                detale.KluczDod, detale.KluczPodst, DajOpis(detale.KluczePodstRow.OpisKluczPodst, detale.OpisKluczDod), 
                                detale.KluczDodSort);
                    }
                }

                foreach(DSStatystykiPrezentacja.KluczePodstRow suma in dsStatystki.KluczePodst) {
                    if(jednostkaSumowania == JednostkaSumowania.Osoby) {
                        dsOgolem.StatystykiSuma.AddStatystykiSumaRow(suma.SumaIloscOMlod, suma.SumaIloscOER, suma.SumaIloscOMNZ, suma.SumaIloscOKNZ, suma.SumaIloscOMPZ, suma.SumaIloscOKPZ, suma.SumaIloscOOK, suma.SumaIloscOOM, suma.SumaIloscOOPZ, suma.SumaIloscOONZ, "", suma.KluczPodst, suma.OpisKluczPodst, suma.KluczPodstSort);
                    } else {
                         dsOgolem.StatystykiSuma.AddStatystykiSumaRow(suma.SumaIloscEMlod, suma.SumaIloscEER, suma.SumaIloscEMNZ, suma.SumaIloscEKNZ, suma.SumaIloscEMPZ, suma.SumaIloscEKPZ, suma.SumaIloscEOK, suma.SumaIloscEOM, suma.SumaIloscEOPZ, suma.SumaIloscEONZ, "", suma.KluczPodst, suma.OpisKluczPodst, suma.KluczPodstSort);
                    }
                }
            } else {
                foreach(DSStatystykiPrezentacja.SumaOgolnaRow suma in dsStatystki.SumaOgolna) {
                    if(jednostkaSumowania == JednostkaSumowania.Osoby) {
                        dsOgolem.StatystykiSuma.AddStatystykiSumaRow(suma.IloscOMlod, suma.IloscOER, suma.IloscOMNZ, suma.IloscOKNZ, suma.IloscOMPZ, suma.IloscOKPZ, suma.IloscOOK, suma.IloscOOM, suma.IloscOOPZ, suma.IloscOONZ, "", "", "Ogółem", "");
                    } else {
                        dsOgolem.StatystykiSuma.AddStatystykiSumaRow(suma.IloscEMlod, suma.IloscEER, suma.IloscEMNZ, suma.IloscEKNZ, suma.IloscEMPZ, suma.IloscEKPZ, suma.IloscEOK, suma.IloscEOM, suma.IloscEOPZ, suma.IloscEONZ, "", "", "Ogółem", "");
                    }
                }
            }
            // Makes both charts reread the refilled rows; false means the column schema is
            // unchanged.
            bdsPodst.ResetBindings(false);
            bdsOgolem.ResetBindings(false);
        }

        /// <summary>
        /// In pie mode, or when there is no additional-key description, only the basic description
        /// is used. Otherwise "A" and "B" give "A - B".
        /// </summary>
        private string DajOpis(string opisKluczPodst, string opisKluczDod) {
            if (typWykresu == TypWykresu.Kolowy || string.IsNullOrEmpty(opisKluczDod)) {
                return opisKluczPodst;
            } else {
                return opisKluczPodst + " - " + opisKluczDod;
            }
        }

        /// <summary>
        /// Dispatches on the field, not the property; UstawTytulLegendy is called separately by
        /// each caller.
        /// </summary>
        private void UstawSerieDanych() {
            switch(seriaDanych) {
                case SeriaDanych.EtatIPlec:
                    PokazWykresSeriaWymiarEtatuIPlec();
                    break;
                case SeriaDanych.Plec:
                    PokazWykresSeriaPlec();
                    break;
                case SeriaDanych.Etat:
                    PokazWykresSeriaWymiarEtatu();
                    break;
                case SeriaDanych.KrytPodst:
                    PokazWykresSeriaKrytPodst();
                    break;
            }
        }

        /// <summary>
        /// For each chart, the labels are set first, then the visibility, then the Y columns. The X
        /// binding of the totals chart is restored before its series are touched, in case KrytPodst
        /// mode had replaced X with manual values.
        /// </summary>
        private void PokazWykresSeriaWymiarEtatuIPlec() {
            ChartData chartData = chrWykresPodst.ChartGroups.Group0.ChartData;

            chartData.SeriesList[0].Label = OpisSeriaPZK;
            chartData.SeriesList[1].Label = OpisSeriaPZM;
            chartData.SeriesList[2].Label = OpisSeriaNPZK;
            chartData.SeriesList[3].Label = OpisSeriaNPZM;

            ZmienWidocznoscSeriiDanych(chartData.SeriesList, 4);

            chartData.SeriesList[0].Y.DataField = dsPodst.StatystykiSuma.IloscKPZColumn.ColumnName;
            chartData.SeriesList[1].Y.DataField = dsPodst.StatystykiSuma.IloscMPZColumn.ColumnName;
            chartData.SeriesList[2].Y.DataField = dsPodst.StatystykiSuma.IloscKNZColumn.ColumnName;
            chartData.SeriesList[3].Y.DataField = dsPodst.StatystykiSuma.IloscMNZColumn.ColumnName;

            PrzywrocDatabindingOsXWykresOgolem();
            ChartData chartDataOgolem = chrWykresOgolem.ChartGroups.Group0.ChartData;

            chartDataOgolem.SeriesList[0].Label = OpisSeriaPZK;
            chartDataOgolem.SeriesList[1].Label = OpisSeriaPZM;
            chartDataOgolem.SeriesList[2].Label = OpisSeriaNPZK;
            chartDataOgolem.SeriesList[3].Label = OpisSeriaNPZM;

            ZmienWidocznoscSeriiDanych(chartDataOgolem.SeriesList, 4);

            chartDataOgolem.SeriesList[0].Y.DataField = dsOgolem.StatystykiSuma.IloscKPZColumn.ColumnName;
            chartDataOgolem.SeriesList[1].Y.DataField = dsOgolem.StatystykiSuma.IloscMPZColumn.ColumnName;
            chartDataOgolem.SeriesList[2].Y.DataField = dsOgolem.StatystykiSuma.IloscKNZColumn.ColumnName;
            chartDataOgolem.SeriesList[3].Y.DataField = dsOgolem.StatystykiSuma.IloscMNZColumn.ColumnName;
        }

        /// <summary>
        /// Same steps as the EtatIPlec case with two series; series 2 and 3 stay in the collection
        /// but are excluded from both charts.
        /// </summary>
        private void PokazWykresSeriaPlec() {
            ChartData chartData = chrWykresPodst.ChartGroups.Group0.ChartData;

            chartData.SeriesList[0].Label = OpisSeriaK;
            chartData.SeriesList[1].Label = OpisSeriaM;

            ZmienWidocznoscSeriiDanych(chartData.SeriesList, 2);

            chartData.SeriesList[0].Y.DataField = dsPodst.StatystykiSuma.IloscKColumn.ColumnName;
            chartData.SeriesList[1].Y.DataField = dsPodst.StatystykiSuma.IloscMColumn.ColumnName;

            PrzywrocDatabindingOsXWykresOgolem();
            ChartData chartDataOgolem = chrWykresOgolem.ChartGroups.Group0.ChartData;

            chartDataOgolem.SeriesList[0].Label = OpisSeriaK;
            chartDataOgolem.SeriesList[1].Label = OpisSeriaM;

            ZmienWidocznoscSeriiDanych(chartDataOgolem.SeriesList, 2);

            chartDataOgolem.SeriesList[0].Y.DataField = dsOgolem.StatystykiSuma.IloscKColumn.ColumnName;
            chartDataOgolem.SeriesList[1].Y.DataField = dsOgolem.StatystykiSuma.IloscMColumn.ColumnName;
        }

        /// <summary>
        /// Same steps as the Plec case, bound to the PZ and NZ columns instead of the K and M
        /// columns.
        /// </summary>
        private void PokazWykresSeriaWymiarEtatu() {
            ChartData chartData = chrWykresPodst.ChartGroups.Group0.ChartData;

            chartData.SeriesList[0].Label = OpisSeriaPZ;
            chartData.SeriesList[1].Label = OpisSeriaNPZ;

            ZmienWidocznoscSeriiDanych(chartData.SeriesList, 2);

            chartData.SeriesList[0].Y.DataField = dsPodst.StatystykiSuma.IloscPZColumn.ColumnName;
            chartData.SeriesList[1].Y.DataField = dsPodst.StatystykiSuma.IloscNZColumn.ColumnName;

            PrzywrocDatabindingOsXWykresOgolem();
            ChartData chartDataOgolem = chrWykresOgolem.ChartGroups.Group0.ChartData;

            chartDataOgolem.SeriesList[0].Label = OpisSeriaPZ;
            chartDataOgolem.SeriesList[1].Label = OpisSeriaNPZ;

            ZmienWidocznoscSeriiDanych(chartDataOgolem.SeriesList, 2);

            chartDataOgolem.SeriesList[0].Y.DataField = dsOgolem.StatystykiSuma.IloscPZColumn.ColumnName;
            chartDataOgolem.SeriesList[1].Y.DataField = dsOgolem.StatystykiSuma.IloscNZColumn.ColumnName;
        }

        /// <summary>
        /// Changes only the totals chart. It builds one unbound series per KluczePodst row, in
        /// DefaultView order, each with a single point X = 1 and Y = that row's total for the
        /// current unit. Existing series are reused, and new ones are appended when there are more
        /// rows than series. For example, 3 rows with 4 series shows series 0 to 2 and excludes
        /// series 3, while 6 rows with 4 series adds two series that stay in the collection
        /// afterwards.
        /// </summary>
        private void PokazWykresSeriaKrytPodst() {
            ChartData chartData = chrWykresOgolem.ChartGroups.Group0.ChartData;
            ChartDataSeriesCollection serie = chartData.SeriesList;

            if (dsStatystki != null) {
                int i = 0, n = serie.Count;
                foreach (DataRowView vr in dsStatystki.KluczePodst.DefaultView) {
                    DSStatystykiPrezentacja.KluczePodstRow suma = (DSStatystykiPrezentacja.KluczePodstRow)vr.Row;

                    ChartDataSeries series;
                    series = (i < n ? serie[i] : serie.AddNewSeries());

                    decimal iloscOsob = 0;
                    // A unit other than Osoby or Etaty leaves the value at 0.
                    if (this.JednostkaSumowania == JednostkaSumowania.Osoby) {
                        iloscOsob = suma.SumaIloscOOPZ + suma.SumaIloscOONZ;
                    } else if (this.JednostkaSumowania == JednostkaSumowania.Etaty) {
                        iloscOsob = suma.SumaIloscEOPZ + suma.SumaIloscEONZ;
                    }

                    // The data fields are cleared before the manual values are added, so the
                    // binding does not overwrite them. PrzywrocDatabindingOsXWykresOgolem later
                    // rebinds X only.
                    series.X.DataField = null;
                    series.Y.DataField = null;
                    series.Label = suma.OpisKluczPodst;
                    series.Display = SeriesDisplayEnum.Show;
                    series.X.Clear();
                    series.X.Add(1);
                    series.Y.Clear();
                    series.Y.Add(iloscOsob);
                    i++;
                }
                for (; i < n; i++) {
                    serie[i].Display = SeriesDisplayEnum.Exclude;
                }
            } else {
                ZmienWidocznoscSeriiDanych(serie, 0);
            }
        }

        /// <summary>
        /// Hiding the detailed chart also hides the totals chart's enlarge button and separator,
        /// because the totals chart then already fills both columns.
        /// </summary>
        private void PokazUkryjWykresPodst() {
            if (pokazWykresPodst) {
                PokazObaWyrkesy();

                btnPowiekszOgolem.Visible = true;
                sepPowiekszOgolem.Visible = true;
            } else {
                PowiekszWykresOgolem();

                btnPowiekszOgolem.Visible = false;
                sepPowiekszOgolem.Visible = false;
            }
        }

        /// <summary>
        /// The other chart is hidden first, and this one is then moved to column 0 and spans both
        /// columns.
        /// </summary>
        private void PowiekszWykresPodst() {
            tscOgolem.Visible = false;
            tableLayoutPanel.SetColumn(tscPodst, 0);
            tableLayoutPanel.SetColumnSpan(tscPodst, 2);
            tscPodst.Visible = true;
        }

        private void PowiekszWykresOgolem() {
            tscPodst.Visible = false;
            tableLayoutPanel.SetColumn(tscOgolem, 0);
            tableLayoutPanel.SetColumnSpan(tscOgolem, 2);
            tscOgolem.Visible = true;
        }

        /// <summary>
        /// Both spans are reset to 1 while the columns are reassigned, so that a chart previously
        /// spanning both columns does not overlap the other one.
        /// </summary>
        private void PokazObaWyrkesy() {
            tableLayoutPanel.SetColumnSpan(tscOgolem, 1);
            tableLayoutPanel.SetColumn(tscOgolem, 1);

            tableLayoutPanel.SetColumnSpan(tscPodst, 1);
            tableLayoutPanel.SetColumn(tscPodst, 0);

            tscPodst.Visible = true;
            tscOgolem.Visible = true;
        }

        /// <summary>
        /// Both charts reread their bound rows when the control loads, and then the height and
        /// labels are computed from that data.
        /// </summary>
        private void UCStatystykiWykres_Load(object sender, EventArgs e) {
            bdsOgolem.ResetBindings(false);
            bdsPodst.ResetBindings(false);
            WyznaczRozmiarKontrolki();
            DodajEtykietkiDanych();
        }

        /// <summary>
        /// Any result other than Cancel writes a BMP file to the chosen path. The dialog is shared
        /// with the totals chart, so the last FileName is offered on the next save from either
        /// chart.
        /// </summary>
        private void btnZapiszWykresPodst_Click(object sender, EventArgs e) {
            DialogResult rezultat = dlgZapiszWykres.ShowDialog(FindForm());

            if (rezultat != DialogResult.Cancel) {
                chrWykresPodst.SaveImage(dlgZapiszWykres.FileName, ImageFormat.Bmp);
            }
        }

        private void btnZapiszOgolem_Click(object sender, EventArgs e) {
            DialogResult rezultat = dlgZapiszWykres.ShowDialog(FindForm());

            if (rezultat != DialogResult.Cancel) {
                chrWykresOgolem.SaveImage(dlgZapiszWykres.FileName, ImageFormat.Bmp);
            }
        }

        private void btnDrukujWykresPodst_Click(object sender, EventArgs e) {
            chrWykresPodst.PrintChart();
        }

        private void btnDrukujOgolem_Click(object sender, EventArgs e) {
            chrWykresOgolem.PrintChart();
        }

        /// <summary>
        /// Uses the same BMP format as the save buttons, with no dialog and no file name.
        /// </summary>
        private void btnKopiujWykresPodst_Click(object sender, EventArgs e) {
            chrWykresPodst.SaveImage(ImageFormat.Bmp);
        }

        private void btnKopiujOgolem_Click(object sender, EventArgs e) {
            chrWykresOgolem.SaveImage(ImageFormat.Bmp);
        }

        /// <summary>
        /// Acts as a toggle: if the totals chart is visible, the detailed chart takes both columns;
        /// otherwise the side-by-side layout is restored.
        /// </summary>
        private void btnPowiekszWykresPodst_Click(object sender, EventArgs e) {
            if(tscOgolem.Visible) {
                PowiekszWykresPodst();
            } else {
                PokazObaWyrkesy();
            }
        }

        /// <summary>
        /// Mirrors the detailed chart's toggle. Its button is hidden while PokazWykresPodst is
        /// false, so it cannot bring back a detailed chart that should stay hidden.
        /// </summary>
        private void btnPowiekszOgolem_Click(object sender, EventArgs e) {
            if(tscPodst.Visible) {
                PowiekszWykresOgolem();
            } else {
                PokazObaWyrkesy();
            }
        }
    }
}
