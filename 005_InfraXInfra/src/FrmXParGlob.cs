/*
 * Presents the application's global parameters in a grid grouped into a tree, and lets the user
 * edit each value with an editor control chosen by the row's Typ code. SetData fills the typed
 * dataset through the controller and builds the groups. Editing a cell then runs in order:
 * StartEdit picks and resets an editor (or opens the image picker), SetupEditor loads the stored
 * TekstParam into it, and AfterEdit writes numeric and list choices back. OwnerDrawCell turns
 * stored codes into readable text. On OK the open edit is committed, every row is checked by the
 * custom validation handler, and only then is the dataset saved through the controller.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using C1.Win.C1List;
using C1.Win.C1FlexGrid;
using C1.Win.C1TrueDBGrid;

using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Grafika;
using Infra.Standardy;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.XKPSlowniki;
using Infra.XInfra.XKP;
using SalaryComponent = Infra.XInfra.XSlSkPl;

namespace Infra.XInfra
{
    public partial class FrmXParGlob : Form
    {
        /// <summary>
        /// Cell styles built from the grid's Normal style in the constructor. The underlined,
        /// link-coloured style marks clickable image cells, the italic style marks rows whose
        /// Status is 'usr', and the combined style covers rows that are both.
        /// </summary>
        private C1.Win.C1FlexGrid.CellStyle stylPodkreslenie;
        private C1.Win.C1FlexGrid.CellStyle stylKursywa;
        private C1.Win.C1FlexGrid.CellStyle stylKursywaPodkreslenie;
        /// <summary>
        /// Supplied by the caller. The controller loads and saves the dataset, and upr is passed on
        /// to the search windows and the image picker.
        /// </summary>
        private Uprawnienia upr = null;
        private CntrlXParGlob cntrl = null;
        short okresO = 0;

        public FrmXParGlob(Uprawnienia upr, CntrlXParGlob cntrl)
        {
            InitializeComponent();

            this.cntrl = cntrl;
            this.upr = upr;
            okresO = (short)CntrlXOkresy.okresFirmy.okresO;
            // Without this right the grid becomes read-only. OK still validates and saves the
            // dataset through the controller.
            if (!upr.CzyUprawniony("XX", "PAR", "WYKAZ", "EDYCJA"))
            {
                dgMain.AllowEditing = false;
            }

            stylPodkreslenie = dgMain.Styles.Add("podkreslenie", dgMain.Styles.Normal);
            stylPodkreslenie.Font = new Font(stylPodkreslenie.Font, FontStyle.Underline);
            stylPodkreslenie.ForeColor = new LinkLabel().LinkColor;
            stylKursywa = dgMain.Styles.Add("kursywa", dgMain.Styles.Normal);
            stylKursywa.Font = new Font(stylKursywa.Font, FontStyle.Italic);
            // Built from stylPodkreslenie, so it keeps the link colour and only the font gains
            // italics on top of the underline.
            stylKursywaPodkreslenie = dgMain.Styles.Add("kursywaPokreslenie", stylPodkreslenie);
            stylKursywaPodkreslenie.Font = new Font(stylKursywaPodkreslenie.Font, FontStyle.Italic | FontStyle.Underline);

            // Binds the validation component to this form; its _CustomValidation handler holds the
            // whole-table checks below.
            walForma.Forma = this;
            ifeExtender.ExtendForm();
            ifeExtender.ExtendButtons();
        }

        /// <summary>
        /// Optional caption above the grid. The label starts hidden, so setting Komentarz alone
        /// shows nothing until KomentarzWidoczny is set to true.
        /// </summary>
        public string Komentarz
        {
            get
            {
                return lblKomentarz.Text;
            }
            set
            {
                lblKomentarz.Text = value;
            }
        }

        public bool KomentarzWidoczny
        {
            get
            {
                return lblKomentarz.Visible;
            }
            set
            {
                lblKomentarz.Visible = value;
            }
        }

        internal void SetData()
        {
            // The controller fills dsParametry, which the grid is bound to through its XParGlob
            // table.
            cntrl.GetData(dsParametry);

            // Subtotal opens a new node at every change of value in the grouping column, so the
            // rows are sorted first to keep each group together.
            dgMain._DataView.Sort = "SyGrupy";
            int lastColumn = dgMain.Cols.Count - 1;
            // AggregateEnum.None adds group header rows without computing totals. Level 0 groups
            // on column 1, and the caption "{0}" shows the group's value.
            dgMain.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.None, 0, 1, lastColumn, "{0}");
            // The tree starts collapsed to the level-0 group headers, the same view the collapse
            // button gives.
            dgMain.Tree.Show(0);
        }

        /// <summary>
        /// Builds the choices for list-type parameters. Both the combo editor and OwnerDrawCell use
        /// it, so stored codes and their displayed descriptions come from one place.
        /// </summary>
        private KodOpis[] DajListeWartosciDlaParametru(DSXParGlob.XParGlobRow parametrRow)
        {
            KodOpis[] wartosci = null;

            if (parametrRow.Typ == "W" && !String.IsNullOrWhiteSpace(parametrRow.TabelaListaWartosci))
            {
                string[] skladoweWartosci = parametrRow.TabelaListaWartosci.Split('|');
                // An odd count means a code without a description. The whole list is then dropped,
                // and the fallback below returns only the empty entry.
                if (skladoweWartosci.Length % 2 == 0)
                {
                    // Slot 0 is reserved for an empty choice. For example, 'A|Alfa|B|Beta' gives
                    // three entries: ('',''), ('A','Alfa') and ('B','Beta'), with each pair placed
                    // at index 1 + i/2.
                    wartosci = new KodOpis[1 + skladoweWartosci.Length / 2];

                    wartosci[0] = new KodOpis("", "");

                    for (int i = 0; i < skladoweWartosci.Length; i += 2)
                    {
                        KodOpis wartosc = new KodOpis(skladoweWartosci[i], skladoweWartosci[i + 1]);
                        wartosci[1 + i / 2] = wartosc;
                    }
                }
            }
            else if (parametrRow.Typ == "L")
            {

                // Logical parameters store lowercase 'true' or 'false', shown as Tak and Nie, and
                // have no empty choice.
                wartosci = new KodOpis[]
                    {
                        new KodOpis(Boolean.TrueString.ToLower(), "Tak"), 
                        new KodOpis(Boolean.FalseString.ToLower(), "Nie"), 
                    };
            }

            // Callers search the result and bind it, so it is never null. Any other type, or an
            // unusable list, yields a single empty entry.
            if (wartosci == null)
            {
                wartosci = new KodOpis[] { new KodOpis("", "") };
            }
            return wartosci;
        }

        /// <summary>
        /// Called from dgMain_StartEdit. It assigns the control dgMain will use for this cell and
        /// clears that control, so the previous parameter's value is not carried into the next
        /// edit. Setting dgMain.Editor to null leaves the cell to the grid's built-in editor.
        /// </summary>
        private void PrzygotujEdytorSiatkiDlaParametru(DSXParGlob.XParGlobRow parametryRow)
        {
            switch (parametryRow.Typ)
            {
                case "C":
                    edtTekst.Text = string.Empty;
                    dgMain.Editor = edtTekst;
                    break;
                case "H":
                    edtHaslo.Text = string.Empty;
                    dgMain.Editor = edtHaslo;
                    break;
                case "N":
                    // The numeric box is reset to DBNull here. dgMain_SetupEditor then loads the
                    // stored number if it parses.
                    edtLiczba.ValueIsDbNull = true;
                    dgMain.Editor = edtLiczba;
                    break;
                case "K":
                    // The colour and folder editors are hidden, borderless text boxes. Entering
                    // them immediately opens a dialog (see edtColor_Enter and edtFolder_Enter).
                    dgMain.Editor = edtColor;
                    break;
                case "S":
                    dgMain.Editor = pskEdytorGrida;
                    // The first '|' segment of TabelaListaWartosci names the dictionary. It sets
                    // the lookup control's domain class and the maximum code length. An unknown
                    // name or an empty TabelaListaWartosci falls back to the grid's own editor.
                    if (!String.IsNullOrWhiteSpace(parametryRow.TabelaListaWartosci))
                    {
                        pskEdytorGrida.Text = string.Empty;
                        string nazwaTabeli = parametryRow.TabelaListaWartosci.Split('|')[0];
                        switch (nazwaTabeli.ToUpper())
                        {
                            case "KPSLKLZAL":
                                pskEdytorGrida.UstawKlaseDziedzinowa("Infra.XInfra.XKPSlowniki.KPSlKlZal", "XInfra.dll", string.Empty, string.Empty);
                                pskEdytorGrida.MaxLength = 7;
                                break;
                            case "XSLSKPL":
                                pskEdytorGrida.UstawKlaseDziedzinowa("SalaryComponent", "XInfra.dll", string.Empty, string.Empty);
                                pskEdytorGrida.MaxLength = 8;
                                break;
                            case "KPLIMITYNAGLOWKI":
                                pskEdytorGrida.UstawKlaseDziedzinowa("Infra.XInfra.XKPSlowniki.KPLimityNaglowki", "XInfra.dll", string.Empty, string.Empty);
                                pskEdytorGrida.MaxLength = 8;
                                break;
                            case "XNAGOBEW":
                                pskEdytorGrida.UstawKlaseDziedzinowa("Infra.XInfra.XNagObEw", "XInfra.dll", string.Empty, string.Empty);
                                pskEdytorGrida.MaxLength = 3;
                                break;
                            default:
                                dgMain.Editor = null;
                                break;
                        }
                    }
                    else
                    {
                        dgMain.Editor = null;
                    }
                    break;
                case "W":
                case "L":
                    {
                        dgMain.Editor = null;
                        // The combo's binding source is replaced with this parameter's list before
                        // the combo is handed to the grid, so its items match the row being
                        // edited.
                        KodOpis[] wartosci = DajListeWartosciDlaParametru(parametryRow);
                        bdsEdytorGrida.DataSource = new Infra.Formy.ObjectBindingList<KodOpis>(wartosci);
                        int indeksWybranejWartosci = -1;
                        if (!String.IsNullOrWhiteSpace(parametryRow.TekstParam))
                        {
                            indeksWybranejWartosci = wartosci.FirstIndexOf(w => w.Kod == parametryRow.TekstParam);
                        }
                        // When nothing is stored or the code is not found, the index stays -1, and
                        // Math.Max turns it into 0. That is the empty entry for 'W' lists and
                        // 'Tak' for 'L'.
                        cmbEdytorGrida.SelectedIndex = Math.Max(0, indeksWybranejWartosci);
                        dgMain.Editor = cmbEdytorGrida;
                    }
                    break;
                case "P":
                    dgMain.Editor = edtFolder;
                    break;
                default:
                    dgMain.Editor = null;
                    break;
            }
        }

        /// <summary>
        /// Otwiera okno do wyszukiwania wartości słowników systemu DOK mających listę wartości w oknie wyszukiwania
        /// </summary>
        /// <param name="parametryRow">Parametry pobrane z atrybutami słownikami KPSlKlZal, XSlSkPl, KPLimityNaglowki</param>
        private void OtworzOknoSzukaniaDlaEdytoraSiatki(DSXParGlob.XParGlobRow parametryRow)
        {
            // TabelaListaWartosci is split on '|'. Segment 0 selects the dictionary, and for
            // XNAGOBEW an optional segment 1 may restrict the category. Each branch opens that
            // dictionary's search window starting from the code currently typed. If the user picks
            // an entry, its code is written back into pskEdytorGrida.Text.
            string[] skladoweAtrybuty = parametryRow.TabelaListaWartosci.Split('|');
            string nazwaKlasyDanych = skladoweAtrybuty[0];
            switch (nazwaKlasyDanych.ToUpper())
            {
                case "XSLSKPL":
                    // Passes null as the component type. The helper adds the firm's okresO from
                    // CntrlXOkresy.
                    OtworzOknoWyszukiwaniaXSlSkPl(pskEdytorGrida, null, this);
                    break;
                case "KPSLKLZAL":
                    CtrlKPKlZal ctrlKPKlZal = CtrlKPKlZal.DajUchwyt(upr);
                    KPSlKlZal slKlZal = KPSlKlZal.DajObiekt(pskEdytorGrida.Text);
                    KPSlKlZal zwroconyKlZal = ctrlKPKlZal.WywolanieSlKlZalPomoc(slKlZal, this);
                    if (zwroconyKlZal != null)
                    {
                        pskEdytorGrida.Text = zwroconyKlZal.kodKlucza;
                    }
                    break;
                case "KPLIMITYNAGLOWKI":
                    KPLimityNaglowki kl = null;
                    int wartosc;
                    // A non-numeric code opens the window with no preselected header instead of
                    // failing.
                    if (Int32.TryParse(pskEdytorGrida.Text, out wartosc))
                    {
                        kl = KPLimityNaglowki.DajObiekt(wartosc);
                    }
                    CtrlKPLimity ctrlLimity = CtrlKPLimity.DajUchwyt(upr);
                    KPLimityNaglowki zwroconyKl = ctrlLimity.WywolanieSlLimityNaglowkiPomoc(kl, this);
                    if (zwroconyKl != null)
                    {
                        pskEdytorGrida.Text = zwroconyKl.nrTablicyKP.ToString();
                    }
                    break;
                case "XNAGOBEW":
                    var ctrlXNagObEw = new CntrlXNagObEw(upr);
                    char? kategoria = null;
                    var poczatek = XNagObEw.PoszukiwanyXNagObEwSymbol(pskEdytorGrida.Text) ? pskEdytorGrida.Text : "";
                    // A segment such as KATEGORIA='P' yields 'P': the character right after the
                    // first apostrophe, taken only if it is a letter. Otherwise kategoria stays
                    // null and the search overload without a category is used.
                    if (skladoweAtrybuty.Length > 1)
                    {
                        if (skladoweAtrybuty[1].ToUpper().StartsWith("KATEGORIA"))
                        {
                            string s = skladoweAtrybuty[1];
                            var indexApostrofu = s.IndexOf('\'');
                            if (indexApostrofu >= 0 && indexApostrofu + 1 < s.Length && Char.IsLetter(s[indexApostrofu + 1]))
                                kategoria = s[indexApostrofu + 1];
                        }
                    }
                    var zwroconyXNagObEw = kategoria == null ? ctrlXNagObEw.Szukaj(poczatek, this) : ctrlXNagObEw.Szukaj((char)kategoria, poczatek, this);
                    if (zwroconyXNagObEw != null)
                    {
                        pskEdytorGrida.Text = zwroconyXNagObEw.sySlow;
                    };
                    break;

            }
        }

        /// <summary>
        /// psk.Wartosc is passed as the current component only when it is a SalaryComponent;
        /// otherwise the window receives null. Only the returned kodSkl is copied into the
        /// control's text.
        /// </summary>
        private void OtworzOknoWyszukiwaniaXSlSkPl(ProstySlownikKontrolka psk, XKP.StrukturyDanychKP.TypSkladnikaPlacy typSkPl, System.Windows.Forms.IWin32Window oknoRodzica)
        {
            CtrlXSlSkPl ctrlXSlSkPl = CtrlXSlSkPl.DajUchwyt(upr);
            SalaryComponent edytowanySkladnik = psk.Wartosc as SalaryComponent;
            SalaryComponent zwroconySkladnik = ctrlXSlSkPl.WywolanieSlSkPlPomoc(XInfra.CntrlXOkresy.okresFirmy.okresO, typSkPl, edytowanySkladnik, oknoRodzica);
            if (zwroconySkladnik != null)
            {
                psk.Text = zwroconySkladnik.kodSkl;
            }
        }

        /// <summary>
        /// Uruchamia okno dialogowe do wyboru obrazka i wkleja wybrany obraz do parametru
        /// </summary>
        /// <param name="parametryRow">Parametry</param>
        private void WybierzPlikObrazu(DSXParGlob.XParGlobRow parametryRow)
        {
            // Called from dgMain_StartEdit for 'O' rows in place of a cell editor. TekstParam
            // holds either a numeric image id or a file path. An id is preset in the picker, while
            // a path is preset only if the file still exists.
            try
            {
                using (FrmWybierzObraz frmWybierzObraz = new FrmWybierzObraz(upr))
                {
                    int identyfikator;
                    bool czyJestIdentyfikator = Int32.TryParse(parametryRow.TekstParam, out identyfikator);
                    if (czyJestIdentyfikator)
                    {
                        frmWybierzObraz.DaneWprowadzoneIdObrazkaXPliki = identyfikator;
                    }
                    else
                    {
                        if (System.IO.File.Exists(parametryRow.TekstParam))
                        {
                            frmWybierzObraz.DaneWprowadzoneWybranyPlik = parametryRow.TekstParam;
                        }
                    }

                    DialogResult wynik = frmWybierzObraz.ShowDialog();
                    if (wynik == DialogResult.OK)
                    {
                        // On OK, TekstParam is replaced by the picker's chosen file. If it held an
                        // id before, that id moves to TabelaListaWartosci. For example, TekstParam
                        // '17' plus a chosen file leaves the file in TekstParam and '17' in
                        // TabelaListaWartosci.
                        parametryRow.TekstParam = frmWybierzObraz.DaneWprowadzoneWybranyPlik;
                        if (czyJestIdentyfikator)
                        {
                            parametryRow.TabelaListaWartosci = identyfikator.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including creating or showing the picker, is reported to the user
                // instead of escaping from the grid event.
                Infra.Standardy.OknaDialogowe.ErrorSzablon("Wystąpił błąd przy wyborze obrazu", "Błąd", ex);
            }
        }

        private void FrmXWydrukiPar_Load(object sender, EventArgs e)
        {
            // Data is loaded when the form loads, after the constructor has set up permissions and
            // styles.
            SetData();
        }

        private void tbtExpand_Click(object sender, EventArgs e)
        {
            // Level 1 opens every group node; tbtCollapse_Click uses level 0 to show only the
            // group headers.
            dgMain.Tree.Show(1);
        }

        private void tbtCollapse_Click(object sender, EventArgs e)
        {
            dgMain.Tree.Show(0);
        }

        private void dgMain_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Skips the fixed header rows and rows with no bound DataRowView, such as the group
            // nodes from Subtotal, so only real parameter rows are handled.
            if (e.Row >= dgMain.Rows.Fixed && dgMain.Rows[e.Row].DataSource != null)
            {
                DSXParGlob.XParGlobRow parametryRow = (DSXParGlob.XParGlobRow)((DataRowView)dgMain.Rows[e.Row].DataSource).Row;
                if (parametryRow.Typ == "O")
                {
                    WybierzPlikObrazu(parametryRow);
                    // Cancelling stops the grid from opening an editor. The picker has already
                    // written its result into the row.
                    e.Cancel = true;
                }
                else
                {
                    PrzygotujEdytorSiatkiDlaParametru(parametryRow);
                }
            }
        }

        private void dgMain_SetupEditor(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Fires after StartEdit, once the editor chosen there is in place, and loads the
            // stored TekstParam into it.
            if (e.Row >= dgMain.Rows.Fixed && dgMain.Rows[e.Row].DataSource != null)
            {
                DSXParGlob.XParGlobRow parametryRow = (DSXParGlob.XParGlobRow)((DataRowView)dgMain.Rows[e.Row].DataSource).Row;
                if (parametryRow.Typ == "N")
                {
                    edtLiczba.EmptyAsNull = true;
                    edtLiczba.DataType = typeof(decimal);
                    edtLiczba.FormatType = C1.Win.C1Input.FormatTypeEnum.GeneralNumber;

                    if (!String.IsNullOrEmpty(parametryRow.TekstParam))
                    {
                        decimal wartosc;
                        // Numbers are stored in invariant form, so '12.5' is read as 12.5 whatever
                        // the user's culture. Text that cannot be parsed leaves the DBNull set
                        // earlier, giving an empty box.
                        if (decimal.TryParse(parametryRow.TekstParam, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out wartosc))
                        {
                            edtLiczba.Value = wartosc;
                        }
                    }
                }
                if (parametryRow.Typ == "C")
                {
                    if (!String.IsNullOrEmpty(parametryRow.TekstParam))
                    {
                        edtTekst.Text = parametryRow.TekstParam;
                    }
                }
                if (parametryRow.Typ == "H")
                {
                    if (!String.IsNullOrEmpty(parametryRow.TekstParam))
                    {
                        dgMain.ShowErrors = false;
                        edtHaslo.Text = parametryRow.TekstParam;
                    }
                }
            }
        }

        private void dgMain_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // This handler writes back only 'N' and 'W'/'L' values explicitly.
            if (e.Row >= dgMain.Rows.Fixed && dgMain.Rows[e.Row].DataSource != null)
            {
                DSXParGlob.XParGlobRow parametryRow = (DSXParGlob.XParGlobRow)((DataRowView)dgMain.Rows[e.Row].DataSource).Row;
                if (parametryRow.Typ == "N")
                {
                    // An emptied box is DBNull because of EmptyAsNull, and it leaves TekstParam as
                    // it was. A value typed as 12,5 under a comma culture is stored as '12.5'.
                    if (!edtLiczba.ValueIsDbNull)
                    {
                        decimal liczba = (decimal)edtLiczba.Value;
                        parametryRow.TekstParam = liczba.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                if (parametryRow.Typ == "W" || parametryRow.Typ == "L")
                {
                    // -1 means nothing is selected. Otherwise SelectedValue is the entry's Kod,
                    // because the combo's ValueMember is Kod.
                    if (cmbEdytorGrida.SelectedIndex == -1)
                    {
                        parametryRow.TekstParam = "";
                    }
                    else
                    {
                        parametryRow.TekstParam = (string)cmbEdytorGrida.SelectedValue;
                    }
                }
                if (parametryRow.Typ == "C" || parametryRow.Typ == "H")
                {
                    // If reading TekstParam throws, the value is reset to an empty string.
                    try
                    {
                        string a = parametryRow.TekstParam;
                    }
                    catch
                    {
                        parametryRow.TekstParam = "";
                    }
                }
            }
        }

        private void dgMain_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            // Applies only to data cells of the TekstParam column. It changes only what is shown,
            // never the stored value.
            if (e.Row >= dgMain.Rows.Fixed && dgMain.Cols[e.Col].Name == dsParametry.XParGlob.TekstParamColumn.ColumnName && dgMain.Rows[e.Row].DataSource != null)
            {
                DSXParGlob.XParGlobRow parametryRow = (DSXParGlob.XParGlobRow)((DataRowView)dgMain.Rows[e.Row].DataSource).Row;
                if (parametryRow.Typ == "K")
                {
                    // The stored text is an ARGB integer as written by edtColor_Enter. For
                    // example, '-65536' is opaque red, painted as the cell background behind black
                    // text.
                    e.Style = dgMain.Styles["Subtotal2"];
                    e.Style.ForeColor = Color.Black;
                    e.Style.BackColor = Color.FromArgb(Int32.Parse(e.Text));
                }
                else if (parametryRow.Typ == "W" || parametryRow.Typ == "L")
                {
                    // The list is rebuilt for each painted cell. A stored code with no match is
                    // shown as stored.
                    KodOpis[] wartosci = DajListeWartosciDlaParametru(parametryRow);
                    KodOpis szukanaWartosc = wartosci.FirstOrDefault(w => w.Kod == parametryRow.TekstParam);
                    if (szukanaWartosc != null)
                    {
                        e.Text = szukanaWartosc.Opis;
                    }
                }
                else if (parametryRow.Typ == "H")
                {
                    if (!String.IsNullOrEmpty(parametryRow.TekstParam))
                    {
                        // Only the length is revealed; for example, 'abc' is shown as '[ukryte:
                        // ***]'. An empty value is shown as is.
                        e.Text = "[ukryte: " + ("").PadLeft(parametryRow.TekstParam.Length,'*') + "]";
                    }
                }
                else if (parametryRow.Typ == "O")
                {
                    // Image cells look like links: 'Wybierz obraz...' when empty and 'Zmień
                    // obraz...' once set. Clicking one goes through dgMain_StartEdit to
                    // WybierzPlikObrazu.
                    e.Style = stylPodkreslenie;
                    if (String.IsNullOrEmpty(parametryRow.TekstParam))
                    {
                        e.Text = "Wybierz obraz...";
                    }
                    else
                    {
                        e.Text = "Zmień obraz...";
                    }
                }
                // Runs after the type-specific styling and replaces any style chosen there. The
                // only exception is that image cells keep their underline in the italic variant.
                if (String.Equals(parametryRow.Status, "usr", StringComparison.CurrentCultureIgnoreCase))
                {
                    if (e.Style == stylPodkreslenie)
                    {
                        e.Style = stylKursywaPodkreslenie;
                    }
                    else
                    {
                        e.Style = stylKursywa;
                    }
                }
            }
        }

        private void pskEdytorGrida_OnSzukajClick(object sender, EventArgs args)
        {
            // Uses the grid's current row, the one being edited, to decide which search window
            // opens.
            DSXParGlob.XParGlobRow parametry = (DSXParGlob.XParGlobRow)((DataRowView)dgMain.Rows[dgMain.Row].DataSource).Row;
            OtworzOknoSzukaniaDlaEdytoraSiatki(parametry);
        }

        /// <summary>
        /// The hidden box holds the colour as an ARGB integer string. The dialog starts from that
        /// colour, and a confirmed choice is written back in the same form. FinishEditing then
        /// closes the editor whether or not the dialog was confirmed, so entering the box acts as a
        /// one-click colour picker.
        /// </summary>
        private void edtColor_Enter(object sender, System.EventArgs e)
        {
            dlgColor.Color = Color.FromArgb(Int32.Parse(edtColor.Text));
            edtColor.BackColor = Color.FromArgb(Int32.Parse(edtColor.Text));
            if (dlgColor.ShowDialog(this) == DialogResult.OK)
            {
                edtColor.Text = dlgColor.Color.ToArgb().ToString();
                edtColor.BackColor = Color.FromArgb(Int32.Parse(edtColor.Text));
            }
            dgMain.FinishEditing();
        }

        private void edtFolder_Enter(object sender, System.EventArgs e)
        {
            // Works like edtColor_Enter: the dialog starts from the current path, only a confirmed
            // choice replaces it, and the edit always ends.
            dlgFolder.SelectedPath = edtFolder.Text;
            if (dlgFolder.ShowDialog(this) == DialogResult.OK)
            {
                edtFolder.Text = dlgFolder.SelectedPath;
            }
            dgMain.FinishEditing();
        }

        private void walForma__CustomValidation(object sender, CustomValidationEventArgs e)
        {
            // Checks every row, not just edited ones, and stops at the first failure by setting
            // CriticalError and ErrorMessage. An 'S' row with both a table name and a value must
            // point to an existing dictionary entry. An empty value is not checked.
            foreach (DSXParGlob.XParGlobRow parametryRow in dsParametry.XParGlob.Rows)
            {
                switch (parametryRow.Typ)
                {
                    case "S":
                        {
                            if (!String.IsNullOrWhiteSpace(parametryRow.TabelaListaWartosci) && !String.IsNullOrWhiteSpace(parametryRow.TekstParam))
                            {
                                string[] skladoweAtrybuty = parametryRow.TabelaListaWartosci.Split('|');
                                string nazwaKlasyDanych = skladoweAtrybuty[0];
                                switch (nazwaKlasyDanych.ToUpper())
                                {
                                    case "XSLSKPL":
                                        if (!SalaryComponent.CzyIstnieje(parametryRow.TekstParam))
                                        {
                                            e.CriticalError = true;
                                            e.ErrorMessage = "Podana wartość dla parametru " + parametryRow.NaParam + " jest niepoprawna.";
                                            return;
                                        }
                                        break;
                                    case "KPSLKLZAL":
                                        if (!KPSlKlZal.CzyIstnieje(parametryRow.TekstParam))
                                        {
                                            e.CriticalError = true;
                                            e.ErrorMessage = "Podana wartość dla parametru " + parametryRow.NaParam + " jest niepoprawna.";
                                            return;
                                        }
                                        break;
                                    case "KPLIMITYNAGLOWKI":
                                        int nrTablicy;
                                        if (!Int32.TryParse(parametryRow.TekstParam, out nrTablicy) || !KPLimityNaglowki.CzyIstnieje(nrTablicy))
                                        {
                                            e.CriticalError = true;
                                            e.ErrorMessage = "Podana wartość dla parametru " + parametryRow.NaParam + " jest niepoprawna.";
                                            return;
                                        }
                                        break;
                                    case "XNAGOBEW":
                                        XNagObEw nagObEw = XNagObEw.DajXNagObEw(parametryRow.TekstParam);
                                        if (nagObEw == null)
                                        {
                                            e.CriticalError = true;
                                            e.ErrorMessage = "Podana wartość dla parametru " + parametryRow.NaParam + " jest niepoprawna.";
                                            return;
                                        }
                                        // The category is parsed from segment 1 exactly as in
                                        // OtworzOknoSzukaniaDlaEdytoraSiatki. A required category
                                        // must equal the found entry's kategoria.
                                        char? kategoria = null;
                                        if (skladoweAtrybuty.Length > 1)
                                        {
                                            if (skladoweAtrybuty[1].ToUpper().StartsWith("KATEGORIA"))
                                            {
                                                string s = skladoweAtrybuty[1];
                                                var indexApostrofu = s.IndexOf('\'');
                                                if (indexApostrofu >= 0 && indexApostrofu + 1 < s.Length && Char.IsLetter(s[indexApostrofu + 1]))
                                                    kategoria = s[indexApostrofu + 1];
                                            }
                                        }
                                        if (kategoria != null && nagObEw.kategoria != kategoria)
                                        {
                                            e.CriticalError = true;
                                            e.ErrorMessage = "Podana wartość parametru " + parametryRow.NaParam + " jest niepoprawna: zła kategoria";
                                            return;
                                        }
                                        break;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }

                // Checks keyed by the parameter symbol run for every row after the type check.
                switch (parametryRow.SyParam)
                {
                    case "50Jak%Vat":
                        try
                        {
                            // The comparison is case-sensitive, so only 'C' or 'D' passes. The
                            // catch turns any error while reading the value into the same message.
                            if (parametryRow.TekstParam != "C" && parametryRow.TekstParam != "D")
                            {
                                e.CriticalError = true;
                                e.ErrorMessage = "Parametr 'Ewidencja VAT' musi mieć wartość 'C' lub 'D'";
                                return;
                            }
                        }
                        catch
                        {
                            e.CriticalError = true;
                            e.ErrorMessage = "Parametr 'Ewidencja VAT' musi mieć wartość 'C' lub 'D'";
                            return;
                        }
                        break;
                    case "10ConStr":
                        try
                        {
                            // The connection string is tested by opening and closing a real
                            // connection. Any exception while creating or opening it counts as a
                            // failure, and OK waits for this round trip.
                            bool polaczono = true;
                            try
                            {
                                Infra.Bazy.DostepBd baza = Infra.Bazy.FabrykaDostepu.DajDostepBd(parametryRow.TekstParam);
                                baza.OtworzPolaczenie();
                                baza.ZamknijPolaczenie();
                            }
                            catch 
                            {
                                polaczono = false;
                            }
                            
                            if (!polaczono)
                            {
                                e.CriticalError = true;
                                e.ErrorMessage = "Parametr 'Baza danych systemu InfraDOK' zawiera błędny łańcuch połączeniowy do bazy danych systemu InfraDOK";
                                return;
                            }
                        }
                        catch
                        {
                            e.CriticalError = true;
                            e.ErrorMessage = "Parametr 'Baza danych systemu InfraDOK' zawiera błędny łańcuch połączeniowy do bazy danych systemu InfraDOK";
                            return;
                        }
                    break;
                default:
                    break;
                }
            }
        }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            // Nothing is saved on this path. The button is also the form's CancelButton, so Esc
            // ends up here too.
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits the open cell editor first, so a value still being typed reaches the row
            // before validation and saving.
            dgMain.FinishEditing(false);

            // Saving and closing happen only when validation passes. Otherwise the form stays open
            // with the edits intact.
            if (InfraFormExtender.Validate(this))
            {
                cntrl.Zapis(dsParametry);
                this.Close();
            }
        }
    }
}
