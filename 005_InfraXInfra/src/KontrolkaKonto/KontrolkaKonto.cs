/*
 * A Windows Forms user control for entering a ledger account number as a chain of parts joined by
 * a configured separator. The first part is the synthetic account, and each later part is either a
 * sub-account or a value from a dictionary named by the previous part's definition. Each text
 * change is handled later through BeginInvoke. WczytajKonto rebuilds the mask and loads or reuses
 * one Segment per part in segmenty, UstawSegment finds the part under the caret and publishes
 * names and symbols, and UstawBlad shows the result on one of three error providers. The field
 * segment and the segmenty dictionary are shared by almost all methods and must stay in step.
 * Format parameters are read from the database in the constructor, and a static Uprawnienia object
 * supplies database access, so it must be set before controls are created outside the designer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infra.XInfra.Refleksja;
using C1.Win.C1Input;
using Infra.Formy;
using Infra.Standardy;
using Infra.NFK;
using System.ComponentModel;
using System.Data;
using System.Drawing;

namespace Infra.XInfra.KontrolkaKonto
{
    /// <summary>
    /// Keeps the segment list, the mask of txtKonto and the caret position consistent as the user
    /// types, searches or assigns Konto. Validation results reach the form framework through the
    /// IKontrolkaDoWalidacji members _IsOk, _ClearErrors and _GetDialogBoxErrorMessage.
    /// </summary>
    [Infra.Formy.InitUpr]
    public class KontrolkaKonto : System.Windows.Forms.UserControl, Infra.Formy.IKontrolkaDoWalidacji, IDisposable
    {
        #region Windows Designer
        private System.ComponentModel.IContainer components = null;
        public C1.Win.C1Input.C1TextBox txtNazwa;
        public System.Windows.Forms.Button btnSearch;
        public System.Windows.Forms.Button btnNazwa;
        private System.Windows.Forms.ToolTip tltTip;
        private System.Windows.Forms.ErrorProvider erpError;
        private System.Windows.Forms.ErrorProvider erpRequired;
        private System.Windows.Forms.MaskedTextBox txtKonto;
        private System.Windows.Forms.TableLayoutPanel tlpTab;
        private System.Windows.Forms.ErrorProvider erpInfo;

        /// <summary>
        /// Lays out a one-row table of five columns: the account box at 60 percent, an empty fixed
        /// 25-pixel column, the search button, the name box at 40 percent and the full-name button.
        /// WyswietlajNazwe later changes the widths of columns 0 and 3 by index, so reordering
        /// these column styles would change which columns it resizes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KontrolkaKonto));
            this.txtNazwa = new C1.Win.C1Input.C1TextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.tltTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnNazwa = new System.Windows.Forms.Button();
            this.erpError = new System.Windows.Forms.ErrorProvider(this.components);
            this.erpRequired = new System.Windows.Forms.ErrorProvider(this.components);
            this.txtKonto = new System.Windows.Forms.MaskedTextBox();
            this.tlpTab = new System.Windows.Forms.TableLayoutPanel();
            this.erpInfo = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.txtNazwa)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.erpError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.erpRequired)).BeginInit();
            this.tlpTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.erpInfo)).BeginInit();
            this.SuspendLayout();
            this.txtNazwa.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtNazwa.Location = new System.Drawing.Point(125, 0);
            this.txtNazwa.Name = "txtNazwa";
            this.txtNazwa.ReadOnly = true;
            this.txtNazwa.Size = new System.Drawing.Size(50, 20);
            this.txtNazwa.TabIndex = 3;
            this.txtNazwa.TabStop = false;
            this.txtNazwa.Tag = null;
            this.txtNazwa.TextDetached = true;
            this.tltTip.SetToolTip(this.txtNazwa, "Nazwa poziomu");
            this.txtNazwa.MouseHover += new System.EventHandler(this.txtNazwa_MouseHover);
            this.btnSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSearch.Location = new System.Drawing.Point(100, 0);
            this.btnSearch.Margin = new System.Windows.Forms.Padding(0);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(25, 20);
            this.btnSearch.TabIndex = 1;
            this.btnSearch.TabStop = false;
            this.btnSearch.Text = "F5";
            this.tltTip.SetToolTip(this.btnSearch, "Szukaj konta");
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.btnNazwa.Image = global::Infra.XInfra.Properties.Resources.Tree;
            this.btnNazwa.Location = new System.Drawing.Point(175, 0);
            this.btnNazwa.Margin = new System.Windows.Forms.Padding(0);
            this.btnNazwa.Name = "btnNazwa";
            this.btnNazwa.Size = new System.Drawing.Size(25, 20);
            this.btnNazwa.TabIndex = 4;
            this.btnNazwa.TabStop = false;
            this.tltTip.SetToolTip(this.btnNazwa, "Nazwa złożona konta");
            this.btnNazwa.UseVisualStyleBackColor = true;
            this.btnNazwa.Click += new System.EventHandler(this.btnNazwa_Click);
            this.erpError.ContainerControl = this;
            this.erpError.Icon = ((System.Drawing.Icon)(resources.GetObject("erpError.Icon"))) ?? this.erpError.Icon;
            this.erpRequired.ContainerControl = this;
            this.erpRequired.Icon = ((System.Drawing.Icon)(resources.GetObject("erpRequired.Icon"))) ?? this.erpRequired.Icon;
            this.txtKonto.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtKonto.Location = new System.Drawing.Point(0, 0);
            this.txtKonto.Margin = new System.Windows.Forms.Padding(0);
            this.txtKonto.Name = "txtKonto";
            this.txtKonto.Size = new System.Drawing.Size(75, 20);
            this.txtKonto.TabIndex = 0;
            this.txtKonto.Click += new System.EventHandler(this.txtKonto_Click);
            this.txtKonto.TextChanged += new System.EventHandler(this.txtKonto_TextChanged);
            this.txtKonto.Enter += new System.EventHandler(this.txtKonto_Enter);
            this.txtKonto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtKonto_KeyDown);
            this.txtKonto.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtKonto_KeyPress);
            this.txtKonto.Leave += new System.EventHandler(this.txtKonto_Leave);
            this.txtKonto.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txtKonto_PreviewKeyDown);
            this.tlpTab.ColumnCount = 5;
            this.tlpTab.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tlpTab.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpTab.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpTab.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tlpTab.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpTab.Controls.Add(this.txtKonto, 0, 0);
            this.tlpTab.Controls.Add(this.btnNazwa, 4, 0);
            this.tlpTab.Controls.Add(this.btnSearch, 2, 0);
            this.tlpTab.Controls.Add(this.txtNazwa, 3, 0);
            this.tlpTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpTab.Location = new System.Drawing.Point(0, 0);
            this.tlpTab.Margin = new System.Windows.Forms.Padding(0);
            this.tlpTab.Name = "tlpTab";
            this.tlpTab.RowCount = 1;
            this.tlpTab.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpTab.Size = new System.Drawing.Size(200, 20);
            this.tlpTab.TabIndex = 5;
            this.erpInfo.ContainerControl = this;
            this.erpInfo.Icon = ((System.Drawing.Icon)(resources.GetObject("erpInfo.Icon"))) ?? this.erpInfo.Icon;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpTab);
            this.MinimumSize = new System.Drawing.Size(0, 20);
            this.Name = "KontrolkaKonto";
            this.Size = new System.Drawing.Size(200, 20);
            this.EnabledChanged += new System.EventHandler(this.KontrolkaKonto_EnabledChanged);
            this.VisibleChanged += new System.EventHandler(this.KontrolkaKonto_VisibleChanged);
            this.Enter += new System.EventHandler(this.KontrolkaKonto_Enter);
            ((System.ComponentModel.ISupportInitialize)(this.txtNazwa)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.erpError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.erpRequired)).EndInit();
            this.tlpTab.ResumeLayout(false);
            this.tlpTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.erpInfo)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region zmienne prywatne
        /// <summary>
        /// Icon of the error provider that last received a message in UstawBlad; DajIkoneBledu
        /// returns it.
        /// </summary>
        private Icon ikona = null;
        /// <summary>
        /// Owning form, looked up lazily by txtKonto_TextChanged; while it is null, text changes
        /// trigger no reload.
        /// </summary>
        private Form f = null;
        /// <summary>
        /// Loaded parts keyed by position: key 0 is the synthetic account and key n is the n-th
        /// part after it. Entries are reused while the text of their part does not change, and
        /// UsunSegmenty removes them from the first part that failed to load.
        /// </summary>
        private Dictionary<int, Segment> segmenty = null;
        /// <summary>
        /// Index of the part being edited. PrzygotujMaske reads segmenty for every index below it,
        /// so segments 0 to segment-1 must be loaded before the mask is rebuilt, otherwise the
        /// lookup throws.
        /// </summary>
        private int _segment = 0;
        /// <summary>
        /// Accounting period used for the parameter, account and dictionary lookups.
        /// </summary>
        int okresO = 0;
        /// <summary>
        /// Set by txtKonto_PreviewKeyDown; true only when the last key seen there was Tab.
        /// </summary>
        public bool tab = false;
        private bool _ksiegowalny = false;
        private string _status = "";
        private bool _nazwa = true;
        private bool _wymagane = true;
        private string _nazwaPola = "";
        /// <summary>
        /// Current validation message and whether it is critical. WczytajKonto clears both at the
        /// start of each load and _ClearErrors clears them too; _IsOk and UstawBlad read them.
        /// </summary>
        private string blad = "";
        private bool bladkrytyczny = false;
        /// <summary>
        /// One-shot flag: when set, the next WczytajKonto returns at once and resets it. It is
        /// raised together with the no-further-branches message, so the reload caused when
        /// UstawSegment trims the trailing separator keeps that message.
        /// </summary>
        private bool pomin = false;
        /// <summary>
        /// Last mask built by PrzygotujMaske or by the constructor.
        /// </summary>
        private string maska = "";
        private string _syntetyka = "";
        private string _analitykaKoncowa = "";
        private string _analitykaKoncowaSymbol = "";
        private Control _kontrolkaSyntetyka = null;
        private Control _kontrolkaAnalitykaKoncowa = null;
        /// <summary>
        /// Caret position captured when Backspace is pressed, before the character is removed; read
        /// by UsunPrzedzielnik.
        /// </summary>
        private int sel = 0;
        /// <summary>
        /// Format parameters read once per control. The value of p02 is the digit count of the
        /// first part, the first character of p10 separates parts, and the first characters of p20
        /// and p30 open and close a bracketed part.
        /// </summary>
        private IParametr p02 = null;
        private IParametr p10 = null;
        private IParametr p20 = null;
        private IParametr p30 = null;
        /// <summary>
        /// Raw conversion text and the dictionary TablicaKonwersji parses from it. It maps a
        /// dictionary symbol to a value that txtKonto_KeyPress fills in automatically.
        /// </summary>
        private string _tabKonw = "";
        private Dictionary<string, string> _konw = null;
        /// <summary>
        /// When not Brak, the first digit of the account is fixed by the mask; see PrzygotujMaske.
        /// </summary>
        private Zespol _zespolKont = Zespol.Brak;
        /// <summary>
        /// With KontoZZaslepka set, a part in the dictionary named SlownikZaslepka holds that name
        /// as literal text instead of a real value, and ZapiszKonta refuses to save.
        /// </summary>
        private bool _kontoZZaslepka = false;
        private bool _tylkoPelneNumeryKont = true;
        private string _slownikZaslepka = "";
        private bool _readOnly = false;
        #endregion

        #region DajuIkoneBledu

        /// <summary>
        /// Pobiera ikonę przypadającą do poziomu zwracanego błędu
        /// </summary>
        /// <returns>Ikona błędu</returns>
        public Icon DajIkoneBledu()
        {
            return ikona;
        }

        #endregion

        #region SetUprawnienia

        /// <summary>
        /// Ustawia zmienna z uprawnieniami
        /// </summary>
        /// <param name="upr1">Uprawnienia</param>
        public static void SetUprawnienia(Infra.Bezpieczenstwo.Uprawnienia upr1)
        {
            // Stores any value, including null, in the static field shared by all instances. The
            // constructor reads it, so at run time it has to be set before the first control is
            // created.
            upr = upr1;
        }

        #endregion

        #region Konstruktory
        /// <summary>
        /// A period of -1 makes the constructor take the company's current period from
        /// CntrlXOkresy.
        /// </summary>
        public KontrolkaKonto()
            : this(-1)
        {

        }

        /// <summary>
        /// A negative period selects the current company period. It reads the four format
        /// parameters and sets an all-optional-digit mask for the first part. Any exception while
        /// reading is discarded.
        /// </summary>
        public KontrolkaKonto(int _okresO)
        {
            InitializeComponent();
            // Raising the public TextChanged is on by default.
            ZdarzenieTextChanged = true;
            // The control has no parent yet, so this normally yields null; txtKonto_TextChanged
            // looks the form up again later.
            f = this.FindForm();
            segmenty = new Dictionary<int, Segment>();

            #region Designtime
            // In the designer no database is used, so only the child controls are set up.
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime || this.DesignMode)
            {
                return;
            }
            #endregion

            if (_okresO < 0)
            {
                this.okresO = CntrlXOkresy.okresFirmy.okresO;
            }
            else
            {
                this.okresO = _okresO;
            }

            CntrlRefleksja refle = new CntrlRefleksja();
            Infra.Bazy.DostepBd dostBD = upr.DajDostepBd();
            // True when the connection was closed on entry. Only then is it closed again in
            // finally, so a connection opened by the caller stays open.
            bool dostBDOtwarty = !dostBD.CzyOtwarta();

            try
            {
                dostBD.OtworzPolaczenie();
                // Each parameter is read for the chosen period through CntrlRefleksja, by module,
                // class and key.
                p02 = refle.DajParametr("NFK.dll", "Infra.NFK.FKParGlob", "02DlSynt", this.okresO);
                p10 = refle.DajParametr("NFK.dll", "Infra.NFK.FKParGlob", "10ZnakR", this.okresO);
                p20 = refle.DajParametr("NFK.dll", "Infra.NFK.FKParGlob", "20ZnakSOtw", this.okresO);
                p30 = refle.DajParametr("NFK.dll", "Infra.NFK.FKParGlob", "30ZnakSZam", this.okresO);

                // Mask character 9 marks an optional digit, so with a p02 value of 3 the mask is
                // 999 and up to three digits are accepted. PrzygotujMaske later replaces it with
                // required digits.
                maska = "".PadLeft(int.Parse(p02.DajWartosc()), '9');
                txtKonto.Mask = maska;
            }
            catch { }
            finally
            {
                if (dostBDOtwarty)
                {
                    dostBD.ZamknijPolaczenie();
                }
            }
        }

        #endregion

        #region Nowe Właściwości

        [DefaultValue("")]
        public string SlownikZaslepka
        {
            get { return _slownikZaslepka; }
            set
            {
                _slownikZaslepka = value;
            }
        }

        /// <summary>
        /// Blocks typing and both buttons together.
        /// </summary>
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                txtKonto.ReadOnly = value;
                btnNazwa.Enabled = !value;
                btnSearch.Enabled = !value;
                _readOnly = value;
            }
        }

        [DefaultValue(false)]
        public bool KontoZZaslepka
        {
            get { return _kontoZZaslepka; }
            set
            {
                _kontoZZaslepka = value;
            }
        }

        [DefaultValue(true)]
        public bool TylkoPelneNumeryKont
        {
            get { return _tylkoPelneNumeryKont; }
            set
            {
                _tylkoPelneNumeryKont = value;
            }
        }

        [DefaultValue(false)]
        public bool BlokadaDopisywaniaKonta { get; set; }

        /// <summary>
        /// Changing the group clears the account, because the fixed first digit in the mask
        /// changes. Errors while clearing are ignored.
        /// </summary>
        [DefaultValue(Zespol.Brak)]
        public Zespol ZespolKont
        {
            get { return _zespolKont; }
            set
            {
                _zespolKont = value;
                try
                {
                    UsunKonto();
                }
                catch { }
            }
        }

        /// <summary>
        /// When false, text changes still reload and validate the account, but the public
        /// TextChanged event is not raised.
        /// </summary>
        [DefaultValue(true)]
        public bool ZdarzenieTextChanged { get; set; }

        #region Przypinanie kontrolek
        private int segment
        {
            get { return _segment; }
            set { _segment = value; }
        }

        /// <summary>
        /// Optional external control that mirrors Syntetyka; it is emptied as soon as it is
        /// attached.
        /// </summary>
        public Control KontrolkaSyntetyka
        {
            get { return _kontrolkaSyntetyka; }
            set
            {
                _kontrolkaSyntetyka = value;
                if (value != null)
                {
                    value.Text = "";
                }
            }
        }

        /// <summary>
        /// Each line is split on the | character. Lines with fewer than two fields are skipped. A
        /// repeated key keeps its first value, because Dictionary.Add throws and the exception is
        /// caught. Setting the property replaces the whole table.
        /// </summary>
        [Description("Tablica konwersji SYSLOW -> SYMBOL. Kazda linia to jedna konwersja. Postac: SySlow|Symbol. Przykład IDZ|K01. Wazne: Tylko jeden symbol na SySlow")]
        public string TablicaKonwersji
        {
            get { return _tabKonw; }
            set
            {
                _tabKonw = value;
                _konw = new Dictionary<string, string>();
                string[] t = _tabKonw.Split('\n');
                foreach (string s in t)
                {
                    try
                    {
                        string[] konwe = s.Split('|');

                        if (konwe.Length > 1)
                        {
                            _konw.Add(konwe[0], konwe[1]);
                        }
                    }
                    catch { }
                }
            }
        }

        public Control KontrolkaAnalitykaKoncowa
        {
            get { return _kontrolkaAnalitykaKoncowa; }
            set
            {
                _kontrolkaAnalitykaKoncowa = value;
                if (value != null)
                {
                    value.Text = "";
                }
            }
        }
        #endregion

        /// <summary>
        /// Definition of the last loaded part. With no segments the lookup of key -1 throws, and
        /// null is returned.
        /// </summary>
        public FKTPKDefinicjaKonta Definicja
        {
            get
            {
                try
                {
                    Segment s = segmenty[segmenty.Count - 1];
                    return s.definicja;
                }
                catch { return null; }
            }
        }

        public string Syntetyka
        {
            get
            {
                return _syntetyka;
            }
            set
            {
                _syntetyka = value;
                if (KontrolkaSyntetyka != null)
                {
                    KontrolkaSyntetyka.Text = value;
                }
            }
        }

        public string SyntetykaSymbol { get; set; }

        /// <summary>
        /// Name of the last part when at least two are loaded; UstawSegment sets it, and it is
        /// mirrored into KontrolkaAnalitykaKoncowa.
        /// </summary>
        public string AnalitykaKoncowa
        {
            get
            {
                return _analitykaKoncowa;
            }
            set
            {
                _analitykaKoncowa = value;
                if (KontrolkaAnalitykaKoncowa != null)
                {
                    KontrolkaAnalitykaKoncowa.Text = value;
                }
            }
        }

        /// <summary>
        /// Falls back to SyntetykaSymbol when no final analytic symbol is set, so a one-part
        /// account returns its synthetic symbol.
        /// </summary>
        public string AnalitykaKoncowaSymbol
        {
            get
            {
                if (_analitykaKoncowaSymbol == null || _analitykaKoncowaSymbol == "")
                {
                    return SyntetykaSymbol;
                }
                else
                {
                    return _analitykaKoncowaSymbol;
                }
            }
            set
            {
                _analitykaKoncowaSymbol = value;
            }
        }

        /// <summary>
        /// Dictionary symbol of the second-to-last part, which names the dictionary the last part
        /// comes from. It is empty when fewer than two parts are loaded or that definition is
        /// missing.
        /// </summary>
        public string AnalitykaKoncowaSySlow
        {
            get
            {
                try
                {
                    Segment s = segmenty[segmenty.Count - 2];
                    return s.definicja.sySlow;
                }
                catch { return ""; }
            }
        }

        /// <summary>
        /// Hides the inherited TextChanged. It is raised from the deferred work in
        /// txtKonto_TextChanged after the account is reloaded, and only while ZdarzenieTextChanged
        /// is true.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable()]
        public event EventHandler TextChanged;

        /// <summary>
        /// Raised from UstawSegment with the previous part's dictionary symbol and either the text
        /// of the part under the caret or an empty value when that part is not loaded.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable]
        public event AnalitykaEventHandler AnalitykaChanged;

        /// <summary>
        /// Fixed first digit of the account; Brak leaves the first digit free.
        /// </summary>
        public enum Zespol { Brak, Zero, Jeden, Dwa, Trzy, Cztery, Piec, Szesc, Siedem, Osiem, Dziewiec };

        /// <summary>
        /// Hides the inherited Text and maps it to Konto, so reading it returns the zero-padded
        /// account.
        /// </summary>
        public string Text
        {
            get
            {
                return this.Konto;
            }
            set
            {
                this.Konto = value;
            }
        }

        /// <summary>
        /// Reading pads the current part with zeros through DajUzupelnioneKonto. Setting an empty
        /// value clears the control. Any other value is loaded part by part, and if loading throws,
        /// the control is cleared instead of keeping a partial account.
        /// </summary>
        public string Konto
        {
            get { return DajUzupelnioneKonto(); }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    try
                    {
                        UsunKonto();
                    }
                    catch { }
                    return;
                }

                try
                {
                    WczytajPelneKonto(value);
                }
                catch
                {
                    try
                    {
                        UsunKonto();
                    }
                    catch { }
                }
            }
        }

        public bool Ksiegowalny
        {
            get
            {
                return _ksiegowalny;
            }
            set
            {
                _ksiegowalny = value;
            }
        }

        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        /// <summary>
        /// Hiding the name gives column 3 zero width and column 0 the full percentage. An unchanged
        /// value returns early, so the layout is not touched again.
        /// </summary>
        public bool WyswietlajNazwe
        {
            get
            {
                return _nazwa;
            }
            set
            {
                if (value == _nazwa)
                {
                    return;
                }

                _nazwa = value;

                if (value == true)
                {
                    tlpTab.ColumnStyles[3].Width = 40f;
                    tlpTab.ColumnStyles[0].Width = 60f;
                    txtNazwa.Visible = true;
                }
                else
                {
                    tlpTab.ColumnStyles[3].Width = 0f;
                    tlpTab.ColumnStyles[0].Width = 100f;
                    txtNazwa.Visible = false;
                }
            }
        }

        /// <summary>
        /// When true, an empty box is a critical error in UstawBlad and passes _IsOk only if it is
        /// optional.
        /// </summary>
        public bool Wymagane
        {
            get
            {
                return _wymagane;
            }
            set
            {
                _wymagane = value;
            }
        }

        public string NazwaPola
        {
            get
            {
                return _nazwaPola;
            }
            set
            {
                _nazwaPola = value;
            }
        }

        /// <summary>
        /// Shared by all instances. A null assignment through the Uprawnienia property is ignored.
        /// </summary>
        private static Infra.Bezpieczenstwo.Uprawnienia upr = null;

        public Infra.Bezpieczenstwo.Uprawnienia Uprawnienia
        {
            get { return upr; }
            set { if (value != null) upr = value; }
        }


        public Color EditorBackColor
        {
            get { return this.txtKonto.BackColor; }
            set { this.txtKonto.BackColor = value; }
        }
        #endregion

        #region Zwyczajne Zdarzenia

        #region Typowe Zdarzenia Okienkowe

        /// <summary>
        /// On Backspace the caret is saved now and UsunPrzedzielnik is queued. It runs after the
        /// text box has removed the character and checks whether the character before the saved
        /// caret is now a separator or an opening bracket.
        /// </summary>
        private void txtKonto_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Back)
                {
                    this.sel = txtKonto.SelectionStart;
                    this.BeginInvoke((MethodInvoker)delegate
                    {
                        UsunPrzedzielnik();
                    });
                }

                if (e.KeyCode == Keys.Tab)
                {
                    this.tab = true;
                }
                else
                {
                    this.tab = false;
                }
            }
            catch { }
        }

        /// <summary>
        /// Shows the full name as a tooltip, since the box may be too narrow for it.
        /// </summary>
        private void txtNazwa_MouseHover(object sender, EventArgs e)
        {
            tltTip.SetToolTip(txtNazwa, txtNazwa.Text);
        }

        private void txtKonto_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 acts like the search button.
            if (e.KeyCode == Keys.F5)
            {
                btnSearch_Click(null, null);
            }
        }

        /// <summary>
        /// When focus moves to the search button the text is left as typed, so the search sees the
        /// raw input. Otherwise the caret goes to the end, the part index is recomputed, and the
        /// current part is zero-padded where DajUzupelnioneKonto pads.
        /// </summary>
        private void txtKonto_Leave(object sender, EventArgs e)
        {
            if (this.ActiveControl != btnSearch)
            {
                txtKonto.SelectionStart = txtKonto.Text.Length;
                UstawSegment();
                UzupelnijKonto();
            }
        }

        /// <summary>
        /// Enabling or disabling the control drops any displayed error.
        /// </summary>
        private void KontrolkaKonto_EnabledChanged(object sender, EventArgs e)
        {
            _ClearErrors();
        }

        private bool wEnter = false;
        private void KontrolkaKonto_Enter(object sender, EventArgs e)
        {
            // Mono raises Enter again when the handler selects the child (.NET once): without the guard, without end.
            if (wEnter) return;
            wEnter = true;
            try { GetFocus(); } finally { wEnter = false; }
            // Caret placement is queued with BeginInvoke, so it runs after the Enter processing
            // has finished.
            if (txtKonto.Text == "")
            {
                try
                {
                    this.BeginInvoke((MethodInvoker)delegate
                    {
                        txtKonto.SelectionStart = 0;
                        txtKonto.SelectionLength = 0;
                    });
                }
                catch { }
            }
            else
            {
                this.BeginInvoke((MethodInvoker)delegate
                {
                    int pozycja = txtKonto.Text.Length;
                    bool szukaj = true;
                    bool wNawiasie = false;
                    // The accessible value includes prompt characters, so an underscore means some
                    // mask positions are unfilled; only then is the caret moved back to the start
                    // of the last part.
                    if (txtKonto.AccessibilityObject.Value.Contains("_"))
                    {
                        // Walks left from the end. Plain characters are skipped up to a separator,
                        // and a closing bracket switches to skipping up to the opening bracket.
                        // Writing the separator as - and the brackets as [ and ], 201-05 leaves
                        // the caret at 4, just after the -, and 201-[AB] leaves it at 5, just
                        // inside the [.
                        while (pozycja > 0 && szukaj)
                        {
                            char znak = txtKonto.Text[pozycja - 1];
                            if (!wNawiasie)
                            {
                                if (znak == p30.DajWartosc()[0])
                                {
                                    pozycja--;
                                    wNawiasie = true;
                                }
                                else if (znak != p10.DajWartosc()[0])
                                {
                                    pozycja--;
                                }
                                else
                                {
                                    szukaj = false;
                                }
                            }
                            else
                            {
                                if (znak == p20.DajWartosc()[0])
                                {
                                    wNawiasie = false;
                                    szukaj = false;
                                }
                                else
                                {
                                    pozycja--;
                                }
                            }
                        }
                        txtKonto.SelectionStart = pozycja;
                        txtKonto.SelectionLength = 0;
                    }
                });
            }
        }

        public void GetFocus()
        {
            txtKonto.Select();
        }

        #endregion

        #region Najważniejsze Zdarzenia
        /// <summary>
        /// Opens a picker for the part under the caret. For the first part it lists accounts and
        /// loads the whole chosen account. For a later part whose previous definition names no
        /// dictionary, it lists accounts under the synthetic prefix. Otherwise it opens the
        /// dictionary search and puts the chosen key after the parts before the caret.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            UstawSegment();

            #region Branie pierwszego segmentu
            if (segment == 0)
            {
                var czr = new CntrlRefleksja(upr);
                XTPKOpis wybranyObj = null;
                switch (_zespolKont)
                {
                    case Zespol.Brak:
                        wybranyObj = czr.WczytajKonto(_status, this.FindForm());
                        break;
                    default:
                        // The first typed character followed by % limits the list to the fixed
                        // group.
                        wybranyObj = czr.WczytajKonto(txtKonto.Text[0] + "%", _status, this.FindForm());
                        break;
                }
                WczytajPelneKonto(wybranyObj);
                txtKonto.Select();
                return;
            }
            #endregion

            #region Branie kolejnego segmentu
            // The definition of the part before the caret decides what the current part holds.
            Segment s = segmenty[segment - 1];
            if (s.definicja.sySlow == "")
            {
                string[] segm = XTPKOpis.Split(txtKonto.Text.ToString(), p10.DajWartosc()[0], p20.DajWartosc()[0], p30.DajWartosc()[0]);
                string syntetyka = segm[0];
                var czr = new CntrlRefleksja(upr);
                var wybranyObj = czr.WczytajKonto(syntetyka + "%", _status, this.FindForm());
                WczytajPelneKonto(wybranyObj);
                txtKonto.Select();
                return;
            }

            CntrlRefleksja czrefleksja = new CntrlRefleksja(upr);
            IKlasaDziedzinowa o = czrefleksja.DajObiektSzukanie(s.definicja.sySlow, this.FindForm());
            if (o == null) { txtKonto.Select(); return; }



            // Example with the separator written as -: segment 1 and text 201-05 give 201, a
            // separator and the chosen key, which replaces 05.
            string[] serg = XTPKOpis.Split(txtKonto.Text.ToString(), p10.DajWartosc()[0], p20.DajWartosc()[0], p30.DajWartosc()[0]);
            string konto = "";
            for (int i = 0; i < segment; i++)
            {
                konto += serg[i];
                if (i < segment)
                {
                    konto += p10.DajWartosc();
                }
            }
            konto += o.I_DajKlucz();
            this.txtKonto.Text = konto;
            txtKonto.SelectionStart = txtKonto.Text.Length;
            // Reloads and validates at once, so the mask, segments and name match the new text
            // before focus returns to the box.
            WczytajKonto();
            UstawBlad();
            UstawSegment();
            txtKonto.Select();
            #endregion

            txtKonto.Select();
        }

        /// <summary>
        /// Queued so the part index uses the caret position after the click has been processed.
        /// </summary>
        private void txtKonto_Click(object sender, EventArgs e)
        {
            this.BeginInvoke((MethodInvoker)delegate
            {
                UstawSegment();
            });
        }

        private void KontrolkaKonto_VisibleChanged(object sender, EventArgs e)
        {
            // Registers the control with its form's validation list each time visibility changes;
            // the constructor cannot do this because no form is found there.
            RejestrujKontrolke();
        }

        private void txtKonto_Enter(object sender, EventArgs e)
        {
            //ustawia aktualny segment
            try
            {
                this.BeginInvoke((MethodInvoker)delegate
                {
                    try
                    {
                        UstawSegment();
                    }
                    catch { }
                });
            }
            catch { }
        }

        /// <summary>
        /// Shows the names of all account levels up to the current part; when the levels cannot be
        /// built, a message is shown instead.
        /// </summary>
        private void btnNazwa_Click(object sender, EventArgs e)
        {
            DataTable dtk = DajKontaNadrzedne();
            if (dtk == null)
            {
                OknaDialogowe.AsteriskSzablon("Błędne konto. Nazwa pełna niedostępna");
                return;
            }
            var czr = new CntrlRefleksja(upr);
            czr.NazwaPelnaKonta(this.FindForm(), dtk);
            txtKonto.Select();
        }

        /// <summary>
        /// Builds one row per level from 0 to segment, with the cumulative account and that level's
        /// name. With the separator written as -, three parts give rows 201, 201-05 and 201-05-3.
        /// The N column is left empty. A missing segment or text part returns null.
        /// </summary>
        public DataTable DajKontaNadrzedne()
        {
            Segment s = null;
            DataTable dt = new DataTable();
            string[] segmenty2 = XTPKOpis.Split(this.txtKonto.Text, p10.DajWartosc()[0], p20.DajWartosc()[0], p30.DajWartosc()[0]);
            string konto = "";
            dt.Columns.Add("N", typeof(string));
            dt.Columns.Add("Konto", typeof(string));
            dt.Columns.Add("Nazwa", typeof(string));

            try
            {
                for (int i = 0; i <= segment; i++)
                {
                    s = segmenty[i];
                    if (konto != "")
                        konto += p10.DajWartosc();
                    konto += segmenty2[i];
                    dt.Rows.Add("", konto, s.NazwaSegmentu);
                }
            }
            catch
            {
                return null;
            }

            return dt;
        }

        /// <summary>
        /// Handles only the separator key; other keys go straight to the mask.
        /// </summary>
        private void txtKonto_KeyPress(object sender, KeyPressEventArgs e)
        {
            #region Designtime
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime || this.DesignMode)
            {
                return;
            }
            #endregion

            try
            {
                //to jest sprawdzenie tylko dochodzenia do segmentacji
                if (e.KeyChar == p10.DajWartosc()[0])
                {
                    // Zero-pads the part being closed, then checks the segment at the current
                    // index.
                    UzupelnijKonto();
                    if (!(segment < segmenty.Count)) { return; }
                    Segment s = segmenty[segment];

                    // A part without a definition allows no children, so a separator after it gets
                    // a non-critical message.
                    if (s.definicja == null)
                    {
                        this.blad = "Nie ma dalszych rozgałęzień w drzewie tego konta";
                        this.bladkrytyczny = false;
                        UstawBlad();
                    }
                    else if (s.obiekt != null)
                    {
                        // The mask grows by the next section only when the part resolved to an
                        // object. The caret is restored because replacing the mask moves it.
                        int nms = txtKonto.SelectionStart;
                        this.segment++;
                        txtKonto.Mask = PrzygotujMaske();
                        txtKonto.SelectionStart = nms;

                        //czy jest uzupełnienie synetyki

                        string wm = AnalizujTabliceKonwersji(s);

                        // If the next part's dictionary has an entry in TablicaKonwersji, or is
                        // the placeholder dictionary, the whole account is reloaded with that
                        // value appended. The value is put in brackets when the definition's
                        // picture contains the opening bracket character.
                        if (wm != "")
                        {
                            string temp = "";
                            // temp holds the parts before the new one, each followed by a
                            // separator; segment has already been incremented.
                            for (int i = 0; i < segment; i++)
                            {
                                temp += segmenty[i].segment;
                                temp += p10.DajWartosc();
                            }
                            if (s.definicja.obraz.Contains(p20.DajWartosc()))
                            {
                                WczytajPelneKonto(temp + p20.DajWartosc() + wm + p30.DajWartosc());
                            }
                            else
                            {
                                WczytajPelneKonto(temp + wm);
                            }
                        }
                        else if (KontoZZaslepka && s.definicja.sySlow == SlownikZaslepka)
                        {
                            string temp = "";
                            for (int i = 0; i < segment; i++)
                            {
                                temp += segmenty[i].segment;
                                temp += p10.DajWartosc();
                            }

                            if (s.definicja.obraz.Contains(p20.DajWartosc()))
                            {
                                WczytajPelneKonto(temp + p20.DajWartosc() + SlownikZaslepka + p30.DajWartosc());
                            }
                            else
                            {
                                WczytajPelneKonto(temp + SlownikZaslepka);
                            }
                        }
                    }
                }

                this.BeginInvoke((MethodInvoker)delegate
                {
                });
            }
            catch { }
        }

        /// <summary>
        /// The reload is queued with BeginInvoke so the mask and segments are rebuilt after the
        /// text box has finished its own update. Nothing is queued until the owning form is known.
        /// </summary>
        private void txtKonto_TextChanged(object sender, EventArgs e)
        {
            #region Designtime
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime || this.DesignMode)
            {
                return;
            }
            #endregion

            try
            {
                if (this.Parent != null && f == null)
                {
                    this.f = this.FindForm();
                }

                if (this.f != null && f.Handle != null)
                {
                    if (ZdarzenieTextChanged)
                    {
                        this.BeginInvoke((MethodInvoker)delegate
                        {
                            WczytajKonto();
                            UstawSegment();
                            UstawBlad();
                            if (TextChanged != null)
                            {
                                TextChanged(this, new EventArgs());
                            }
                        });
                    }
                    else
                    {
                        this.BeginInvoke((MethodInvoker)delegate
                        {
                            WczytajKonto();
                            UstawSegment();
                            UstawBlad();
                        });
                    }
                }
            }
            catch { }
        }
        #endregion

        #endregion

        #region Wszystkie wspolne logiczne metody

        /// <summary>
        /// Resets to an empty first part; the mask shrinks to the first section because segment is
        /// 0.
        /// </summary>
        private void UsunKonto()
        {
            segmenty.Clear();
            segment = 0;
            txtKonto.Text = "";
            txtKonto.Mask = PrzygotujMaske();
        }

        /// <summary>
        /// Finds the part containing the caret and publishes its name. It also sets the synthetic
        /// name and symbol, the final analytic name and symbol, and raises AnalitykaChanged for
        /// that part.
        /// </summary>
        private void UstawSegment()
        {
            string st = txtKonto.Text.ToString();
            // After the no-further-branches message, a trailing separator is removed, since no
            // part may follow.
            if (blad == "Nie ma dalszych rozgałęzień w drzewie tego konta" && txtKonto.Text.EndsWith(p10.DajWartosc()))
            {
                if (txtKonto.Text.Length > 0)
                {
                    txtKonto.Text = txtKonto.Text.Substring(0, txtKonto.Text.Length - 1);
                }
                st = txtKonto.Text.ToString();
            }

            string[] segm = XTPKOpis.Split(st, p10.DajWartosc()[0], p20.DajWartosc()[0], p30.DajWartosc()[0]);
            int pos = System.Math.Min(txtKonto.SelectionStart, txtKonto.Text.Length);

            // Each part counts its length plus one for the separator after it, and the first part
            // whose running total passes the caret is current. With the separator written as -,
            // text 201-05 and caret 5: after 201 the total is 4, after 05 it is 7, so the index is
            // 1.
            int len = 0;
            int i = 0;
            for (i = 0; i < segm.Length; i++)
            {
                len = len + segm[i].Length + 1;
                if (len > pos)
                {
                    break;
                }
            }

            // If no part reaches the caret, the last index is taken.
            if (segm.Length == i)
            {
                segment = i - 1;
            }
            else
            {
                segment = i;
            }

            bool n = false;
            try
            {
                if (segmenty.ContainsKey(i))
                {
                    Segment seg = segmenty[i];
                    // A placeholder part shows a fixed note instead of a dictionary name.
                    if (KontoZZaslepka && SlownikZaslepka == seg.segment)
                    {
                        txtNazwa.Text = "Segment wypełniany w późniejszym terminie";
                    }
                    else
                    {
                        this.txtNazwa.Text = seg.NazwaSegmentu;
                        if (i > 0)
                        {
                            //Syntetyka
                            Segment segmentPoprzedni = segmenty[i - 1];

                            // Notifies listeners of the value now under the caret, keyed by the
                            // previous part's dictionary symbol.
                            if (this.AnalitykaChanged != null && segmentPoprzedni.definicja != null && segmentPoprzedni.definicja.sySlow != "")
                            {
                                AnalitykaChanged(this, new AnalitykaEventArgs(segmentPoprzedni.definicja.sySlow, seg.segment));
                            }
                        }
                    }

                    // Synthetic values come from part 0 and final analytic values from the last
                    // loaded part, regardless of where the caret is.
                    if (segmenty.Count >= 1)
                    {
                        seg = segmenty[0];

                        Syntetyka = seg.NazwaSegmentu;
                        SyntetykaSymbol = seg.segment;

                        if (segmenty.Count > 1)
                        {
                            seg = segmenty[segmenty.Count - 1];

                            if (KontoZZaslepka && SlownikZaslepka == seg.segment)
                            {
                                AnalitykaKoncowa = "Segment wypełniany w późniejszym terminie";
                                AnalitykaKoncowaSymbol = "";
                            }
                            else
                            {
                                AnalitykaKoncowa = seg.NazwaSegmentu;
                                AnalitykaKoncowaSymbol = seg.segment;
                            }
                        }
                    }
                }
                else
                {
                    n = true;
                }
            }
            catch
            {
                n = true;
            }

            // The part under the caret is not loaded, or reading its name failed. The name box is
            // cleared and listeners get an empty value; at index 0 the synthetic values are
            // cleared as well.
            if (n == true)
            {
                txtNazwa.Text = "";

                if (i > 0)
                {
                    if (segmenty.ContainsKey(i - 1))
                    {
                        //Syntetyka
                        Segment segmentPoprzedni = segmenty[i - 1];

                        if (this.AnalitykaChanged != null && segmentPoprzedni.definicja != null && segmentPoprzedni.definicja.sySlow != "")
                        {
                            AnalitykaChanged(this, new AnalitykaEventArgs(segmentPoprzedni.definicja.sySlow, ""));
                        }
                    }
                }

                if (i == 0)
                {
                    SyntetykaSymbol = "";
                    Syntetyka = "";
                    AnalitykaKoncowa = "";
                    AnalitykaKoncowaSymbol = "";
                }
                else
                {
                    AnalitykaKoncowa = "";
                    AnalitykaKoncowaSymbol = "";
                }
            }
        }

        /// <summary>
        /// Builds the mask for the first part and for each part up to segment. With a p02 value of
        /// 3, Brak gives 000, required digits. Dwa gives a backslash and 2 followed by 00, where
        /// the escaped 2 is a literal, so only two digits are typed. Each later section starts with
        /// the separator and is built from the previous part's picture (obraz) through
        /// InfraMask2WinFormsMask.
        /// </summary>
        private string PrzygotujMaske()
        {
            string maskaPadL = "";
            switch (_zespolKont)
            {
                case Zespol.Brak:
                    maskaPadL = "".PadLeft(int.Parse(p02.DajWartosc()), '0');
                    break;

                case Zespol.Jeden:
                    maskaPadL = "\\1" + "".PadLeft(int.Parse(p02.DajWartosc()) - 1, '0');
                    break;

                case Zespol.Dwa:
                    maskaPadL = "\\2" + "".PadLeft(int.Parse(p02.DajWartosc()) - 1, '0');
                    break;

                case Zespol.Trzy:
                    maskaPadL = "\\3" + "".PadLeft(int.Parse(p02.DajWartosc()) - 1, '0');
                    break;

                case Zespol.Cztery:
                    maskaPadL = "\\4" + "".PadLeft(int.Parse(p02.DajWartosc()) - 1, '0');
                    break;

                case Zespol.Piec:
                    maskaPadL = "\\5" + "".PadLeft(int.Parse(p02.DajWartosc()) - 1, '0');
                    break;

                case Zespol.Szesc:
                    maskaPadL = "\\6" + "".PadLeft(int.Parse(p02.DajWartosc()) - 1, '0');
                    break;

                case Zespol.Siedem:
                    maskaPadL = "\\7" + "".PadLeft(int.Parse(p02.DajWartosc()) - 1, '0');
                    break;

                case Zespol.Osiem:
                    maskaPadL = "\\8" + "".PadLeft(int.Parse(p02.DajWartosc()) - 1, '0');
                    break;

                case Zespol.Dziewiec:
                    maskaPadL = "\\9" + "".PadLeft(int.Parse(p02.DajWartosc()) - 1, '0');
                    break;

                case Zespol.Zero: // pierwszy znak == '0'
                    maskaPadL = "\\0" + "".PadLeft(int.Parse(p02.DajWartosc()) - 1, '0');
                    break;
            }

            if (segment > 0)
            {
                Segment s;
                for (int i = 0; i < segment; i++)
                {
                    maskaPadL += p10.DajWartosc();
                    s = segmenty[i];
                    try
                    {
                        // For a part that already has a loaded part after it, the picture is cut
                        // to that part's length so the existing text fits. The last section, or a
                        // missing next part, falls to the catch and uses the full picture.
                        if (!(i == segment - 1))
                        {
                            Segment s2 = segmenty[i + 1];

                            // The placeholder name is added one escaped character at a time, so it
                            // appears as fixed text.
                            if (KontoZZaslepka && s.definicja.sySlow == SlownikZaslepka && SlownikZaslepka != "")
                            {
                                for (int j = 0; j < SlownikZaslepka.Length; j++)
                                {
                                    maskaPadL += "\\" + SlownikZaslepka[j];
                                }
                            }
                            else
                            {
                                maskaPadL += Infra.Konwersje.Strings.InfraMask2WinFormsMask(s.definicja.obraz.Substring(0, s2.segment.Length));
                            }
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    catch
                    {
                        if (KontoZZaslepka && s.definicja.sySlow == SlownikZaslepka && SlownikZaslepka != "")
                        {
                            for (int j = 0; j < SlownikZaslepka.Length; j++)
                            {
                                maskaPadL += "\\" + SlownikZaslepka[j];
                            }
                        }
                        else
                        {
                            maskaPadL += Infra.Konwersje.Strings.InfraMask2WinFormsMask(s.definicja.obraz);
                        }
                    }
                }
            }

            this.maska = maskaPadL;
            return maskaPadL;
        }

        /// <summary>
        /// Rebuilds the segment list from the text. Parts are loaded left to right; the first
        /// failure stops the loop, and every cached segment from that index on is dropped by
        /// UsunSegmenty.
        /// </summary>
        private void WczytajKonto()
        {
            #region Designtime
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime || this.DesignMode)
            {
                return;
            }
            #endregion

            if (pomin) { pomin = false; return; }

            int pozycja = txtKonto.SelectionStart;
            string koncowka = txtKonto.Text;

            // Setting Mask reformats the text, so text and caret are saved first and the text is
            // restored only up to the caret. Anything after the caret is dropped.
            // Mono rebuilds the text (TextChanged, a new deferred reload, without end) also for the same Mask; .NET does nothing.
            string maskaNowa = PrzygotujMaske();
            if (this.txtKonto.Mask != maskaNowa) this.txtKonto.Mask = maskaNowa;

            this.txtKonto.Text = koncowka.Substring(0, pozycja);
            this.txtKonto.SelectionStart = pozycja;

            this.blad = "";
            this.bladkrytyczny = false;
            bool ok = true;
            int i = 0;
            string txt = txtKonto.Text.Trim();

            // Text that begins with a separator has no synthetic part, so the mask and the text
            // are cleared.
            if (txt.StartsWith(p10.DajWartosc()))
            {
                txtKonto.Mask = "";
                txtKonto.Text = "";
            }
            else
            {
                string[] segmenty2 = XTPKOpis.Split(txtKonto.Text.ToString(), p10.DajWartosc()[0], p20.DajWartosc()[0], p30.DajWartosc()[0]);
                // The synthetic part is loaded only once it has more than one character. A
                // one-character first part leaves i at 0, and all segments are dropped.
                if (segmenty2.Length > 0 && segmenty2[0].Length > 1)
                {
                    #region wczytywanie syntetyki
                    try
                    {
                        ok = WczytajSyntetyke(segmenty2[0]);
                    }
                    catch
                    {
                        // An empty optional box and a lone fixed group digit are left without an
                        // error message.
                        if (txtKonto.Text == "" && this._wymagane == false)
                        {
                            return;
                        }

                        if (txtKonto.Text.Length == 1 && ZespolKont != Zespol.Brak)
                        {
                            return;
                        }

                        ok = false;
                        blad = "Błędna syntetyka";
                        bladkrytyczny = true;
                    }
                    #endregion

                    if (ok == true)
                    {
                        #region analityka
                        // Parts from index 1 on. WczytajAnalityke either returns true or throws,
                        // so ok turns false only after an exception.
                        i = 1;
                        while (i < segmenty2.Length)
                        {
                            try
                            {
                                ok = WczytajAnalityke(segmenty2[i], i);
                            }
                            catch
                            {
                                segmenty.Remove(i);
                                ok = false;
                            }

                            if (ok == false)
                            {
                                if (i > 0)
                                {
                                    try
                                    {
                                        // If the previous part has no definition, nothing may
                                        // follow it. The message is set, pomin skips the next
                                        // reload, and the exception thrown here is caught just
                                        // below to leave the loop. A missing previous segment also
                                        // leaves the loop.
                                        Segment anl = segmenty[i - 1];
                                        if (anl.definicja == null)
                                        {
                                            blad = "Nie ma dalszych rozgałęzień w drzewie tego konta";
                                            pomin = true;
                                            bladkrytyczny = true;
                                            throw new Exception();
                                        }
                                    }
                                    catch
                                    {
                                        break;
                                    }

                                    try
                                    {
                                        // The failed part was removed, so a count not above i
                                        // marks an invalid analytic part. The loop goes on, but
                                        // the next part fails too because its previous segment is
                                        // now gone, and that leaves the loop.
                                        if (segmenty.Count <= i)
                                        {
                                            blad = "Błędna analityka";
                                            bladkrytyczny = true;
                                        }
                                    }
                                    catch
                                    {
                                        blad = "Błędna analityka";
                                        bladkrytyczny = true;
                                    }
                                }
                            }
                            i++;
                        }
                        #endregion
                    }
                }
                // i is the index of the first part that was not loaded, or the number of parts
                // when all loaded.
                UsunSegmenty(i, segmenty2);
            }
        }

        /// <summary>
        /// Removes each cached segment whose index is pozycja or more. The keys are copied first,
        /// because a dictionary cannot be changed while it is enumerated.
        /// </summary>
        private void UsunSegmenty(int pozycja, string[] segmentyKonta)
        {
            string konto = "";
            for (int i = 0; i < pozycja; i++)
            {
                if (i > 0)
                {
                    konto += p10.DajWartosc();
                }
                konto += segmentyKonta[i];
            }

            if (pozycja == 0)
            {
                konto = segmentyKonta[0];
            }

            foreach (int i in new List<int>(segmenty.Keys))
            {
                try
                {
                    if (i >= pozycja)
                    {
                        segmenty.Remove(i);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Picks the message and shows it on at most one of three providers. The required provider
        /// is used when the box is empty and required, the error provider when the message is
        /// critical, and the info provider otherwise. The custom validator is consulted only when
        /// no message exists yet. Nothing is shown while the control is disabled.
        /// </summary>
        private void UstawBlad()
        {
            if (_wymagane && txtKonto.Text.ToString() == "")
            {
                blad = "To pole jest wymagane";
                bladkrytyczny = true;
            }

            if (blad == "")
            {
                if (_CustomValidation != null)
                {
                    CustomValidationEventArgs cancelArg = new CustomValidationEventArgs();
                    _CustomValidation(this, cancelArg);

                    if (cancelArg.ErrorMessage != "")
                    {
                        blad = cancelArg.ErrorMessage;
                        bladkrytyczny = cancelArg.CriticalError;
                    }
                }
            }

            if (this.Enabled == true)
            {
                erpRequired.SetError(txtKonto, "");
                erpError.SetError(txtKonto, "");
                erpInfo.SetError(txtKonto, "");

                if (_wymagane && txtKonto.Text == "")
                {
                    erpRequired.SetError(txtKonto, blad);
                    ikona = erpRequired.Icon;
                }
                else if (bladkrytyczny)
                {
                    erpError.SetError(txtKonto, blad);
                    ikona = erpError.Icon;
                }
                else
                {
                    erpInfo.SetError(txtKonto, blad);
                    ikona = erpInfo.Icon;
                }
            }
        }

        /// <summary>
        /// Reuses segment 0 when its text is unchanged; otherwise a new Segment queries the
        /// database for the account. If that lookup finds nothing, the segment keeps no definition
        /// and no object.
        /// </summary>
        private bool WczytajSyntetyke(string segment)
        {
            try
            {
                if (segmenty.ContainsKey(0))
                {
                    Segment s = segmenty[0];
                    if (s.segment == segment)
                    {
                        return true;
                    }
                    segmenty.Remove(0);
                }
            }
            catch { }

            Segment s2 = new Segment(okresO, 0, segment, null, p10.DajWartosc(), p20.DajWartosc(), p30.DajWartosc(), upr, KontoZZaslepka, SlownikZaslepka);

            segmenty.Add(0, s2);

            return true;
        }

        /// <summary>
        /// Runs after Backspace. If the character before the saved caret is now a separator, the
        /// text is cut before it. If it is an opening bracket, the separator before the bracket
        /// goes too. In both cases the last part is dropped, segment goes back by one, the mask is
        /// rebuilt and the shorter account is reloaded. A placeholder part is removed whole, up to
        /// the last separator.
        /// </summary>
        private void UsunPrzedzielnik()
        {
            try
            {
                // At the start of the text there is no boundary to remove.
                if (this.sel == 0)
                {
                    return;
                }

                if (!(txtKonto.Text.Length > sel - 1))
                {
                    return;
                }

                if (txtKonto.Text[sel - 1] == p10.DajWartosc()[0] || txtKonto.Text[sel - 1] == p20.DajWartosc()[0])
                {
                    string mask = "";
                    string konto = "";
                    if (txtKonto.Text[sel - 1] == p10.DajWartosc()[0])
                    {
                        konto = txtKonto.Text.Substring(0, sel - 1);
                    }
                    else if (txtKonto.Text[sel - 1] == p20.DajWartosc()[0])
                    {
                        // Drops the bracket and the separator before it: with the separator
                        // written as -, text 201-[ and the caret after the [, konto becomes 201.
                        konto = txtKonto.Text.Substring(0, sel - 2);
                    }

                    string[] segm = XTPKOpis.Split(txtKonto.Text.ToString(), p10.DajWartosc()[0], p20.DajWartosc()[0], p30.DajWartosc()[0]);

                    UsunSegmenty(segment - 1, segm);
                    segment--;

                    mask = PrzygotujMaske();
                    this.maska = mask;

                    txtKonto.Text = konto;
                    txtKonto.Mask = mask;
                    WczytajPelneKonto(konto);

                    UstawSegment();

                    txtKonto.SelectionStart = txtKonto.Text.Length;
                }
                else if (KontoZZaslepka && segmenty[segment - 1].definicja.sySlow == SlownikZaslepka)
                {
                    string mask = "";
                    string konto = "";

                    string[] segm = XTPKOpis.Split(txtKonto.Text.ToString(), p10.DajWartosc()[0], p20.DajWartosc()[0], p30.DajWartosc()[0]);

                    UsunSegmenty(segment - 1, segm);
                    segment--;

                    mask = PrzygotujMaske();
                    this.maska = mask;

                    int i = txtKonto.Text.LastIndexOf(p10.DajWartosc()[0]);

                    konto = txtKonto.Text.Substring(0, i);

                    txtKonto.Text = konto;
                    txtKonto.Mask = mask;
                    WczytajPelneKonto(konto);

                    UstawSegment();

                    txtKonto.SelectionStart = txtKonto.Text.Length;
                }
            }
            catch { }
        }

        /// <summary>
        /// Reuses the cached segment at lokacja when its text is unchanged. Otherwise the previous
        /// segment is needed: a missing one throws KeyNotFoundException, and a value not found in
        /// its dictionary makes the Segment constructor throw.
        /// </summary>
        private bool WczytajAnalityke(string segment, int lokacja)
        {
            if (segmenty.Count >= lokacja + 1)
            {
                Segment s;
                if (segmenty.TryGetValue(lokacja, out s))
                {
                    if (s != null && s.segment == segment)
                    {
                        return true;
                    }
                }
            }
            Segment poprzedniSegment = segmenty[lokacja - 1];

            Segment s2 = new Segment(okresO, lokacja, segment, poprzedniSegment, p10.DajWartosc(),
p20.DajWartosc(),
p30.DajWartosc(), upr, KontoZZaslepka, SlownikZaslepka);

            segmenty[lokacja] = s2;
            return true;
        }

        /// <summary>
        /// Writes the text back only when padding changed it, so an already padded account causes
        /// no further reload.
        /// </summary>
        private void UzupelnijKonto()
        {
            string konto = DajUzupelnioneKonto();
            if (konto != txtKonto.Text)
            {
                txtKonto.Text = konto;
                WczytajKonto();
            }
        }

        /// <summary>
        /// Zero-pads the part being edited. For the first part with Brak and mask 000, 12 becomes
        /// 012. With a fixed group digit the mask is one character longer than the digit count, so
        /// padding uses its length minus one, and fewer than p02 characters yield an empty string.
        /// A later part is padded only when the previous definition's typSymb is N, to its
        /// picture's length: with a length of 3, 5 becomes 005.
        /// </summary>
        private string DajUzupelnioneKonto()
        {
            if (segment == 0)
            {
                if (txtKonto.Text != "")
                {
                    switch (_zespolKont)
                    {
                        case Zespol.Brak:
                            return txtKonto.Text.PadLeft(txtKonto.Mask.Length, '0');
                        default:
                            if (txtKonto.Text.Length < int.Parse(p02.DajWartosc()))
                            {
                                return "";
                            }
                            else
                            {
                                return txtKonto.Text.PadLeft(txtKonto.Mask.Length - 1, '0');
                            }
                    }
                }
                else
                {
                    return txtKonto.Text;
                }
            }

            Segment s = segmenty[segment - 1];
            if (s.definicja.typSymb != 'N')
            {
                return txtKonto.Text;
            }

            string[] segm = XTPKOpis.Split(txtKonto.Text.ToString(), p10.DajWartosc()[0], p20.DajWartosc()[0], p30.DajWartosc()[0]);
            string txt = "";

            for (int i = 0; i < segment; i++)
            {
                txt = txt + segm[i];
                if (i < segment)
                {
                    txt = txt + p10.DajWartosc();
                }
            }
            // A placeholder part is kept as written.
            if (KontoZZaslepka && s.definicja.sySlow == SlownikZaslepka)
            {
                txt += segm[segm.Length - 1];
            }
            else
            {
                txt += segm[segm.Length - 1].PadLeft(s.definicja.obraz.Length, '0');
            }
            return txt;
        }

        /// <summary>
        /// Loads an account given as text. A stored account is loaded with its data; otherwise a
        /// temporary XTPKOpis holding only the text drives the same part-by-part load. Empty input
        /// throws, and callers such as the Konto setter catch it.
        /// </summary>
        private void WczytajPelneKonto(string konto)
        {
            if (konto.Trim() == "")
            {
                throw new Exception();
            }
            var ts = XTPKOpis.DajObiekt(okresO, konto);
            if (ts != null)
            {
                try
                {
                    WczytajPelneKonto(ts);
                    UstawSegment();
                }
                catch { }
            }
            else
            {
                try
                {
                    ts = new XTPKOpis(okresO, 0, konto, "", "", "", "", "", 0, false, "", "", "", '\0', '\0', false, '\0', false, '\0', false, "", "", DateTime.Now, "", DateTime.Now);
                    WczytajPelneKonto(ts);
                    UstawSegment();
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        private static DateTime CzasOstatniegoGCDateTime = DateTime.Now;

        /// <summary>
        /// Resets the control and types the account in again one part at a time. It reloads after
        /// each part and widens the mask before the next, so each part is checked against the
        /// definition of the part before it.
        /// </summary>
        private void WczytajPelneKonto(XTPKOpis konto)
        {
            // At most once per five seconds, shared by all instances, a full garbage collection
            // runs and pending window messages are processed before loading.
            if (DateTime.Now.Subtract(CzasOstatniegoGCDateTime).TotalSeconds > 5)
            {
                GC.Collect();
                Application.DoEvents();
                CzasOstatniegoGCDateTime = DateTime.Now;
            }

            // A null account leaves the control as it was.
            if (konto == null)
            {
                return;
            }

            string[] segmenty2 = XTPKOpis.Split(konto.konto, p10.DajWartosc()[0], p20.DajWartosc()[0], p30.DajWartosc()[0]);

            // segment is reset before PrzygotujMaske so the mask holds only the first section.
            this.segment = 0;
            this.txtKonto.Text = "";
            txtKonto.Mask = PrzygotujMaske();
            WczytajKonto();

            for (int i = 0; i < segmenty2.Length; i++)
            {
                if (i > 0)
                {
                    Segment temp = segmenty[i - 1];
                    // A part equal to the previous dictionary's symbol, bare or in brackets, names
                    // the dictionary rather than a value. Loading stops before it, with the caret
                    // at the end.
                    if (temp.definicja.sySlow != "" && (temp.definicja.sySlow == segmenty2[i] || p20.DajWartosc() + temp.definicja.sySlow + p30.DajWartosc() == segmenty2[i]))
                    {
                        txtKonto.SelectionStart = txtKonto.Text.Length;
                        return;
                    }
                }
                txtKonto.Text = PrzygotujTekst(segmenty2, i);
                txtKonto.SelectionStart = txtKonto.Text.Length;
                WczytajKonto();
                if (i < segmenty2.Length - 1)
                {
                    txtKonto.Mask += p10.DajWartosc();
                    // The mask gains the next section only after the current part has loaded,
                    // because PrzygotujMaske needs its segment.
                    segment++;
                    txtKonto.Mask = PrzygotujMaske();
                    txtKonto.SelectionStart = txtKonto.Text.Length;
                }
            }
        }

        /// <summary>
        /// Joins parts 0 to i with the separator; for 201, 05 and 3 with i = 1 it gives 201-05,
        /// with the separator written as -.
        /// </summary>
        private string PrzygotujTekst(string[] segmenty, int i)
        {
            string s = "";
            for (int j = 0; j <= i; j++)
            {
                if (j > 0)
                {
                    s = s + p10.DajWartosc();
                }
                s = s + segmenty[j];
            }
            return s;
        }
        #endregion

        #region Świadome, czy wszystko gra
        /// <summary>
        /// Validation entry for the form framework; it returns false for any critical message. It
        /// also checks that the account is complete, postable when Ksiegowalny is set, and matches
        /// Status. It stores any new message and calls UstawBlad.
        /// </summary>
        public bool _IsOk()
        {
            #region designtime
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime || this.DesignMode)
            {
                return true;
            }
            #endregion
            if (blad != "" && bladkrytyczny == true)
            {
                return false;
            }
            if (txtKonto.Text == "" && this._wymagane == false)
            {
                return true;
            }

            string[] segm = null;
            try
            {
                segm = XTPKOpis.Split(txtKonto.Text.ToString(), p10.DajWartosc()[0], p20.DajWartosc()[0], p30.DajWartosc()[0]);
            }
            catch
            {
            }

            // A one-part account must be loaded, and also postable when Ksiegowalny is set; a lone
            // fixed group digit passes.
            if (segm != null && segm.Length == 1)
            {
                try
                {
                    if (segmenty.ContainsKey(segm.Length - 1))
                    {
                        Segment seg = segmenty[segm.Length - 1];
                        if (seg.kontoDefinicyjne.ksiegowalny == true || _ksiegowalny == false)
                        {
                            return true;
                        }
                        else
                        {
                            blad = "Błędne konto";
                            bladkrytyczny = true;
                        }
                    }
                    else
                    {
                        if (txtKonto.Text.Length == 1 && ZespolKont != Zespol.Brak)
                        {
                            return true;
                        }

                        blad = "Błędne konto";
                        bladkrytyczny = true;
                    }
                }
                catch
                {
                    if (txtKonto.Text.Length == 1 && ZespolKont != Zespol.Brak)
                    {
                        return true;
                    }

                    blad = "Błędne konto";
                    bladkrytyczny = true;
                }
                UstawBlad();
            }
            else
            {
                // A null split result or a missing segment ends in the catch with a generic error
                // message.
                try
                {
                    Segment seg = segmenty[segm.Length - 1];
                    // A last part that still has a definition can take further parts, so it is not
                    // a complete account when only full numbers are allowed.
                    if (seg.definicja != null)
                    {
                        if (this.TylkoPelneNumeryKont)
                        {
                            blad = "To nie jest pełny adres konta";
                            bladkrytyczny = true;
                        }
                    }
                    else
                    {
                        if (seg.kontoDefinicyjne.ksiegowalny == false && _ksiegowalny == true)
                        {
                            blad = "Wczytane konto nie posiada atrybutu dekretacji";
                            bladkrytyczny = true;
                        }
                        else if (_status != "")
                        {
                            try
                            {
                                // Status is either a plain number compared for equality or, when
                                // that parse fails, a number prefixed by <=, >=, =, < or >. The
                                // two-character prefixes are tested first, so <= is not read as <.
                                // Example: Status <=3 and an account status of 4 give the status
                                // error.
                                if ((seg.kontoDefinicyjne.statusDopisaniaInt != Int32.Parse(_status)))
                                {
                                    blad = "Wczytane konto posiada błędny status";
                                    bladkrytyczny = true;
                                }
                            }
                            catch
                            {
                                int stint;
                                if (_status.StartsWith("<="))
                                {
                                    stint = int.Parse(_status.Substring(2, _status.Length - 2));

                                    if (seg.kontoDefinicyjne.statusDopisaniaInt > stint)
                                    {
                                        blad = "Wczytane konto posiada błędny status";
                                        bladkrytyczny = true;
                                    }
                                }
                                else if (_status.StartsWith(">="))
                                {
                                    stint = int.Parse(_status.Substring(2, _status.Length - 2));

                                    if (seg.kontoDefinicyjne.statusDopisaniaInt < stint)
                                    {
                                        blad = "Wczytane konto posiada błędny status";
                                        bladkrytyczny = true;
                                    }
                                }
                                else if (_status.StartsWith("="))
                                {
                                    stint = int.Parse(_status.Substring(1, _status.Length - 1));
                                    if (!(seg.kontoDefinicyjne.statusDopisaniaInt == stint))
                                    {
                                        blad = "Wczytane konto posiada błędny status";
                                        bladkrytyczny = true;
                                    }
                                }
                                else if (_status.StartsWith("<"))
                                {
                                    stint = int.Parse(_status.Substring(1, _status.Length - 1));
                                    if (!(seg.kontoDefinicyjne.statusDopisaniaInt < stint))
                                    {
                                        blad = "Wczytane konto posiada błędny status";
                                        bladkrytyczny = true;
                                    }
                                }
                                else if (_status.StartsWith(">"))
                                {
                                    stint = int.Parse(_status.Substring(1, _status.Length - 1));
                                    if (!(seg.kontoDefinicyjne.statusDopisaniaInt > stint))
                                    {
                                        blad = "Wczytane konto posiada błędny status";
                                        bladkrytyczny = true;
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                    blad = "Bledne konto";
                    bladkrytyczny = true;
                }
                UstawBlad();
            }
            if (blad != "" && bladkrytyczny == true)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region metody ze standardu IKontrolkaWalidacji
        /// <summary>
        /// Clears the message and all three providers; also called when Enabled changes.
        /// </summary>
        public void _ClearErrors()
        {
            blad = "";
            bladkrytyczny = false;

            erpRequired.SetError(txtKonto, "");
            erpError.SetError(txtKonto, "");
            erpInfo.SetError(txtKonto, "");
        }

        /// <summary>
        /// Message for a summary dialog, prefixed with the field name.
        /// </summary>
        public string _GetDialogBoxErrorMessage()
        {
            return _nazwaPola + ": " + blad;
        }

        #region Najważniejsze Zdarzenia
        /// <summary>
        /// Removes the control from its current form's validation list and adds it again; any
        /// errors are ignored.
        /// </summary>
        public void RejestrujKontrolke()
        {
            try
            {
                InfraFormExtender.UsunZListy(this, this.FindForm());
                InfraFormExtender.DodajDoListy(this, this.FindForm());
            }
            catch { }
        }

        public void WyrejestrujKontrolke()
        {
            try
            {
                InfraFormExtender.UsunZListy(this, this.FindForm());
            }
            catch { }
        }

        /// <summary>
        /// Raised by UstawBlad only when no message exists yet. A non-empty ErrorMessage in the
        /// arguments becomes the control's message, and CriticalError sets how severe it is.
        /// </summary>
        public event Infra.Formy.ValidateControl _CustomValidation;
        #endregion
        #endregion

        #region Tablica konwersji
        /// <summary>
        /// Returns the configured value for the segment's dictionary symbol. It returns an empty
        /// string when there is no entry, no table was set, or the segment has no definition.
        /// </summary>
        private string AnalizujTabliceKonwersji(Segment s)
        {
            try
            {
                if (_konw.ContainsKey(s.definicja.sySlow))
                {
                    string symb = _konw[s.definicja.sySlow];
                    return symb;
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Calls made through the IDisposable interface reach this method, which only unregisters
        /// the control; child components are disposed by the Dispose(bool) override.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.WyrejestrujKontrolke();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Zapis
        /// <summary>
        /// Saves with validation turned on.
        /// </summary>
        public bool ZapiszKonta()
        {
            return ZapiszKonta(true);
        }

        /// <summary>
        /// Adds each missing level of the typed account to the database. Accounts with a
        /// placeholder part are refused with an exception, and with validation on, an invalid
        /// account returns false without writing. With the separator written as -, for 201-05-3 the
        /// levels 201, 201-05 and 201-05-3 are checked in that order, each with the level before it
        /// as parent.
        /// </summary>
        public bool ZapiszKonta(bool sprawdzajPoprawnosc)
        {
            if (KontoZZaslepka)
            {
                throw new Exception("Konta z segmentem wyliczanym w późniejszym terminie nie mogą być zapisane");
            }

            if ((sprawdzajPoprawnosc && !_IsOk()) && sprawdzajPoprawnosc)
            {
                return false;
            }

            Segment s = null;
            INazwaPelna np;
            INazwaSkr ns;
            string[] temp = XTPKOpis.Split(txtKonto.Text, p10.DajWartosc()[0], p20.DajWartosc()[0], p30.DajWartosc()[0]);
            string konto = "";
            string konto2 = "";
            for (int i = 0; i < temp.Length; i++)
            {
                s = segmenty[i];
                if (konto2 != "")
                {
                    konto = konto2;
                    konto2 += p10.DajWartosc();
                }
                konto2 += temp[i];

                // Only missing levels are written, and none while BlokadaDopisywaniaKonta is set.
                if (XTPKOpis.CzyIstnieje(okresO, konto2) == false && !BlokadaDopisywaniaKonta)
                {
                    XNagObEw daneObiektu = null;
                    if (s.kontoDefinicyjne.sySlow != null && s.kontoDefinicyjne.sySlow != "")
                    {
                        daneObiektu = XNagObEw.DajXNagObEw(s.kontoDefinicyjne.sySlow);
                    }
                    string t = temp[i];
                    // A bracketed value longer than the dictionary's user symbol length is stored
                    // without its first and last characters, so [AB] becomes AB.
                    if (daneObiektu != null && temp[i].StartsWith(p20.DajWartosc()) && temp[i].Length > daneObiektu.dlSymbUzyt)
                    {
                        t = temp[i].Substring(1, temp[i].Length - 2);
                    }
                    np = s.obiekt as INazwaPelna;
                    ns = s.obiekt as INazwaSkr;
                    // The new level uses its index as the level, takes short and full names from
                    // the part's object (the full name cut to 120 characters), copies attributes
                    // from the definitional account, and records the current login as creator and
                    // modifier.
                    XTPKOpis k = new XTPKOpis(okresO,
                        i,
                        konto2,
                        ns.DajNazweSkr(),
                        np.DajNazwePelna().Substr(0, 120),
                        konto,
                        s.kontoDefinicyjne.sySlow,
                        s.kontoDefinicyjne.sySlow != "" ? t : "",
                        2,
                        s.kontoDefinicyjne.ksiegowalny,
                        s.kontoDefinicyjne.tpKonta,
                        s.kontoDefinicyjne.rdKonta,
                        s.kontoDefinicyjne.stronaSalda,
                        s.kontoDefinicyjne.typsalda,
                        s.kontoDefinicyjne.jakieSaldo,
                        s.kontoDefinicyjne.walutowe,
                        s.kontoDefinicyjne.kartotekaRozr,
                        s.kontoDefinicyjne.rozrachunkowe,
                        s.kontoDefinicyjne.rodzRozrach,
                        s.kontoDefinicyjne.blokada,
                        "",
                        upr.Login,
                        DateTime.Now,
                        upr.Login,
                        DateTime.Now);
                    k.Dopisz();
                }
            }
            return true;
        }
        #endregion

        #region wewnętrzne klasy
        /// <summary>
        /// Data for one loaded part: its text, its position, the definitional account, the
        /// definition saying what may follow it, and the object the text refers to. The constructor
        /// performs the database lookups and throws when a dictionary value cannot be found.
        /// </summary>
        internal class Segment
        {
            int okresO;
            /// <summary>
            /// Definition of what follows this part; null means no further parts are allowed.
            /// </summary>
            public FKTPKDefinicjaKonta definicja = null;
            /// <summary>
            /// Object named by the part: the account itself for plain parts, or the dictionary
            /// entry for dictionary values.
            /// </summary>
            public IKlasaDziedzinowa obiekt = null;
            /// <summary>
            /// Account record holding the posting, status and other attributes for this level.
            /// </summary>
            public XTPKOpis kontoDefinicyjne = null;
            public string segment = "";
            public int index = 0;
            public Segment poprzedniSegment = null;

            public Segment(int okresO, int index, string segment, Segment poprzedniSegment, string p10, string p20, string p30, Infra.Bezpieczenstwo.Uprawnienia upr, bool zaslepka, string slownikZaslepka)
            {
                this.okresO = okresO;
                // True when this constructor opened the connection and so has to close it.
                bool czyOtwartaBaza = true;
                try
                {
                    if (upr.DajDostepBd().CzyOtwarta())
                        czyOtwartaBaza = false;
                    else
                        upr.DajDostepBd().OtworzPolaczenie();
                    this.segment = segment;
                    this.index = index;
                    this.poprzedniSegment = poprzedniSegment;
                    if (index == 0)
                    {
                        kontoDefinicyjne = XTPKOpis.DajObiekt(okresO, segment);
                        if (kontoDefinicyjne != null)
                        {
                            definicja = FKTPKDefinicjaKonta.DajObiekt(kontoDefinicyjne.okresO, kontoDefinicyjne.konto);
                            this.obiekt = kontoDefinicyjne;
                        }
                    }
                    else
                    {

                        // With no dictionary, the part is a sub-account, looked up as the previous
                        // account, the separator and this text.
                        if (poprzedniSegment.definicja.sySlow == "")
                        {
                            kontoDefinicyjne = XTPKOpis.DajObiekt(okresO, poprzedniSegment.kontoDefinicyjne.konto + p10 + segment);
                            definicja = FKTPKDefinicjaKonta.DajObiekt(kontoDefinicyjne.okresO, kontoDefinicyjne.konto);
                            this.obiekt = kontoDefinicyjne;
                        }
                        else
                        {
                            // With a dictionary, the definitional account is the previous account
                            // followed by the dictionary symbol, tried bare first and then in
                            // brackets.
                            try
                            {
                                kontoDefinicyjne = XTPKOpis.DajObiekt(okresO, poprzedniSegment.kontoDefinicyjne.konto + p10 + poprzedniSegment.definicja.sySlow);
                            }
                            catch { }
                            if (kontoDefinicyjne == null)
                            {
                                try
                                {
                                    kontoDefinicyjne = XTPKOpis.DajObiekt(okresO, poprzedniSegment.kontoDefinicyjne.konto + p10 + p20 + poprzedniSegment.definicja.sySlow + p30);
                                }
                                catch { }
                            }
                            definicja = FKTPKDefinicjaKonta.DajObiekt(kontoDefinicyjne.okresO, kontoDefinicyjne.konto);
                            CntrlRefleksja refleksja = new CntrlRefleksja(upr);


                            if (zaslepka && poprzedniSegment.definicja.sySlow == slownikZaslepka)
                            {
                                this.obiekt = kontoDefinicyjne;
                            }
                            else
                            {
                                // The value is looked up in the dictionary with the brackets
                                // removed.
                                this.obiekt = refleksja.DajObiekt(poprzedniSegment.definicja.sySlow, segment.Replace(p20, "").Replace(p30, ""), okresO);
                            }

                            if (this.obiekt == null)
                            {
                                // For a previous definition with typSymb N the value is tried
                                // again as a plain integer, so 005 is looked up as 5.
                                if (poprzedniSegment.definicja.typSymb == 'N')
                                {
                                    string ss = poprzedniSegment.definicja.sySlow;
                                    string ssi = Int32.Parse(segment.Replace(p20, "").Replace(p30, "")).ToString();
                                    this.obiekt = refleksja.DajObiekt(ss, ssi, okresO);

                                    if (this.obiekt == null)
                                    {
                                        throw new ApplicationException("Nie odnaleziono obiektu: " + ss + " " + ssi);
                                    }

                                }
                                else
                                {
                                    throw new ApplicationException("Nie odnaleziono obiektu: " + poprzedniSegment.definicja.sySlow +
                                    " " + segment.Replace(p20, "").Replace(p30, ""));
                                }
                            }

                        }
                    }
                }
                finally
                {
                    if (czyOtwartaBaza)
                    {
                        upr.DajDostepBd().ZamknijPolaczenie();
                    }
                }
            }

            /// <summary>
            /// Account name for the first part and for sub-accounts; the dictionary entry's short
            /// name for dictionary values.
            /// </summary>
            public string NazwaSegmentu
            {
                get
                {
                    if (index == 0)
                    {
                        return kontoDefinicyjne.nzKonta;
                    }
                    else
                    {
                        if (poprzedniSegment.definicja.sySlow == "")
                        {
                            return kontoDefinicyjne.nzKonta;
                        }
                        else
                        {
                            return ((INazwaSkr)obiekt).DajNazweSkr();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Arguments of AnalitykaChanged: SySlow names the dictionary, and Analityka is the value
        /// under the caret or empty.
        /// </summary>
        public class AnalitykaEventArgs : EventArgs
        {
            public string SySlow { get { return _sySlow; } set { _sySlow = value; } }
            public string Analityka { get { return _analityka; } set { _analityka = value; } }

            private string _sySlow = "";
            private string _analityka = "";

            public AnalitykaEventArgs(string sySlow, string analityka)
            {
                _sySlow = sySlow;
                _analityka = analityka;
            }
        }
        #endregion
        public delegate void AnalitykaEventHandler(object sender, AnalitykaEventArgs e);
    }
}
