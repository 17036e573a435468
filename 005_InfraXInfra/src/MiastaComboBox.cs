/*
 * Provides a city picker: a combo bound through bds to the XSlMiast table of ds, with buttons to
 * search for and add cities. GetData reloads the table, restores the selection and reapplies the
 * city and country filter, guarded by busy so its own selection changes are not passed on as
 * SelectedValueChanged. Before Load, SelectedValue and SelectedText only store a pending choice;
 * Load applies one of them or loads the data. _IsOk, _ClearErrors and _GetDialogBoxErrorMessage
 * implement validation, showing messages through three ErrorProviders.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Infra.XInfra
{
    /// <summary> 
    /// Kontrolka do wyboru miejscowosci za pomoca comoboboxa
    /// </summary>
    ///
    public partial class MiastaComboBox : System.Windows.Forms.UserControl, Infra.Formy.IKontrolkaDoWalidacji, IDisposable
    {
        #region Zmienne prywatne

        private DSXSlMiastKontrolka ds;
        private BindingSource bds;
        private ErrorProvider erpBlad;
        private ErrorProvider erpWymagane;
        private Panel pnlPanel;
        private Button btnMiastoSzukaj;
        private Button btnAdd;
        private ToolTip toolTip1;
        private Infra.Formy.InfraC1Combo txtText;
        private ErrorProvider erpInfo;
        /// <summary>
        /// Filter fragments joined in UpdateFilter; an empty string adds no condition.
        /// </summary>
        private string krajFilter = "";
        private string miastoFilter = "";
        private bool wymagane = true;
        private string nazwa = "";
        private string kraj = "";	// kod kraju miejscowosci do wyszukania
        private Infra.Bezpieczenstwo.Uprawnienia upr = null;
        private String blad = "";
        private Button button1;
        /// <summary>
        /// Set while GetData runs; it blocks re-entry and stops combo selection changes from being
        /// forwarded.
        /// </summary>
        private bool busy = false;

        /// <summary>
        /// False until the Load event; until then the selection properties read and write the
        /// pending fields below instead of the combo.
        /// </summary>
        private bool isLoaded = false;

        /// <summary>
        /// Pending choice applied in Load; setting one clears the other, and the number wins if
        /// both are present.
        /// </summary>
        private string selectedTextLoad = "";
        private int selectedValueLoad = -1;

        /// <summary>
        /// DefaultPosition means txtText_BeforeOpen picks the dropdown corner each time the list
        /// opens.
        /// </summary>
        private C1.Win.C1List.DropdownPositionEnum _dropDownPosition = C1.Win.C1List.DropdownPositionEnum.DefaultPosition;
        
        #endregion

        public MiastaComboBox()
        {
            InitializeComponent();
        }

        #region Metody prywatne

        /// <summary>
        /// Reloads all cities into ds and keeps the current selection across the reload; does
        /// nothing in the designer or while already running.
        /// </summary>
        private void GetData()
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime ||
                DesignMode) return;
            if (busy) return;
            
            busy = true;

            try
            {
                // Clearing the table loses the combo's selection, so the number is saved and set
                // back; the nested GetData in the setter returns at once because busy is set.
                int selectedValueTemp = SelectedValue;

                ds.XSlMiast.Clear();
                XSlMiast.DajWszystkoDoKontrolki(ds, "");

                SelectedValue = selectedValueTemp;

                UpdateFilter();
            }
            catch
            {
                busy = false;
                throw;
            }
            // The catch resets the flag before rethrowing, so a failed load still releases it.
            busy = false;
        }

        /// <summary>
        /// Joins the two fragments with AND, e.g. miastoFilter empty and krajFilter "SyKraj='PL'"
        /// gives just "SyKraj='PL'"; both empty removes the filter.
        /// </summary>
        private void UpdateFilter()
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime ||
                DesignMode) return;
            
            string filter = "";
            bool dodane = false;

            if (miastoFilter != "")
            {
                filter += miastoFilter;
                dodane = true;
            }
            if (krajFilter != "")
            {
                if (dodane)
                {
                    filter += " AND ";
                }
                filter += krajFilter;
            }

            bds.Filter = filter;
            if (bds.Count == 0)
                if (txtText.Text != "")
                {
                    var miaststa = new Infra.XInfra.pl.infra.services.Services();
                    var miasta = miaststa.DajMiejscowosci(txtText.Text);
                }
        }

        #endregion

        #region Zdarzenia

        public event System.EventHandler SelectedValueChanged;

        /// <summary>
        /// Metoda wywolujaca zdarzenie SelectedValueChanged
        /// </summary>
        /// <param name="eventArgs"></param>
        private void OnSelectedValueChanged(System.EventArgs eventArgs)
        {
            if (SelectedValueChanged != null)
            {
                SelectedValueChanged(this, eventArgs);
            }
        }

        #endregion

        #region Metody zdarzeniowe

        /// <summary>
        /// Metoda wykonyjąca się przy załadowaniu formy
        /// </summary>
        /// <param name="sender">Zarzadzający wywołaniem</param>
        /// <param name="e"></param>
        private void MiastaComboBox_Load(object sender, EventArgs e)
        {   
            // Set first so the property setters below act on the combo instead of storing the
            // value again.
            isLoaded = true;

            // A stored number takes priority over stored text; both setters reload the data
            // themselves, so GetData is called directly only when nothing was stored.
            if (selectedValueLoad != -1)
                SelectedValue = selectedValueLoad;
            else
                if (!string.IsNullOrEmpty(selectedTextLoad))
                    SelectedText = selectedTextLoad;
                else
                    GetData();
        }

        private void MiastaComboBox_VisibleChanged(object sender, EventArgs e)
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime ||
                DesignMode) return;
            
            // Each visibility change removes and then adds the control again, using the form
            // FindForm returns at that moment.
            WyrejestrujKontrolke();
            RejestrujKontrolke();
        }

        /// <summary>
        /// Metoda szukajaca miejscowosci po nacisnieciu F5
        /// </summary>
        private void txtText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                btnMiastoSzukaj_Click(null, null);
            }
        }

        private void btnMiastoSzukaj_Click(object sender, EventArgs e)
        {
            XSlMiast miasto;
            // With a city selected, the search starts from its number; otherwise it searches only
            // by country.
            if (SelectedValue > -1)
            {
                Int32 nr = SelectedValue;
                miasto = CntrlXSlMiast.DajUchwyt(upr).Szukaj(_Kraj,nr, FindForm());
            }
            else
                miasto = CntrlXSlMiast.DajUchwyt(upr).Szukaj(_Kraj, FindForm());

            // The table is reloaded before the returned city's row is looked up, so FindByNrMiasta
            // sees current data.
            GetData();
            if (miasto != null)
            {
                _ClearErrors();
                // FindByNrMiasta takes a short, so the number is converted through its string
                // form; the row index becomes the binding position.
                bds.Position = ds.XSlMiast.Rows.IndexOf(ds.XSlMiast.FindByNrMiasta(short.Parse(miasto.nrMiasta.ToString())));
                SelectedValue = miasto.nrMiasta;
                txtText.Select();
            }
            else
                txtText.Select();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Searches by the typed text within the current country; the result is handled the
            // same way as in the search button handler.
            XSlMiast miasto = CntrlXSlMiast.DajUchwyt(upr).Szukaj(_Kraj,txtText.Text,FindForm());
            GetData();
            if (miasto != null)
            {
                _ClearErrors();
                bds.Position = ds.XSlMiast.Rows.IndexOf(ds.XSlMiast.FindByNrMiasta(short.Parse(miasto.nrMiasta.ToString())));
                SelectedValue = miasto.nrMiasta;
                txtText.Select();
            }
            else
                txtText.Select();
        }

        private void txtText_SelectedValueChanged(object sender, EventArgs e)
        {
            // Changes caused by GetData reloading the list are not passed on to subscribers.
            if (busy) return;

            OnSelectedValueChanged(EventArgs.Empty);
        }

        private void txtText_Leave(object sender, EventArgs e)
        {
            // Validation runs whenever focus leaves the combo; the result is not used here, only
            // the error icons change.
            _IsOk();
        }
        #endregion

        private void txtText_BeforeOpen(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only in automatic mode; a fixed position was already pushed to the combo by the
            // DropDownPosition setter.
            if (DropDownPosition == C1.Win.C1List.DropdownPositionEnum.DefaultPosition)
            {
                // Expected list height counts one item row per visible item, capped at
                // MaxDropDownItems, e.g. gap 0, caption 17, item 15, 20 max and 50 items gives 17
                // + 300 = 317 pixels.
                int wysokoscDropDown = txtText.GapHeight+txtText.CaptionHeight + txtText.ItemHeight * Math.Min(txtText.MaxDropDownItems, txtText.ListCount);
                // Screen position of this control's top-left corner, used for both the horizontal
                // and vertical choice.
                Point pozycja = Parent.PointToScreen(Location);

                // If the list is wider than the screen space left of the control, it opens aligned
                // to the left, otherwise to the right; in each case it opens upward when its
                // bottom would pass the screen height.
                if (txtText.DropDownWidth > pozycja.X)
                {
                    if (wysokoscDropDown + pozycja.Y > Screen.FromPoint(pozycja).Bounds.Height)
                        txtText.DropdownPosition = C1.Win.C1List.DropdownPositionEnum.DropDownLeftUp;
                    else
                        txtText.DropdownPosition = C1.Win.C1List.DropdownPositionEnum.DropDownLeftDown;
                }
                else
                {
                    if (wysokoscDropDown + pozycja.Y > Screen.FromPoint(pozycja).Bounds.Height)
                        txtText.DropdownPosition = C1.Win.C1List.DropdownPositionEnum.DropDownRightUp;
                    else
                        txtText.DropdownPosition = C1.Win.C1List.DropdownPositionEnum.DropDownRightDown;
                }
            }
        }

        #region Włąściwości kontrolki

        /// <summary>
        /// Właściśiwość będąca odwolaniem do readonly contolki comboBoxEx.
        /// </summary>
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get
            {
                return txtText.ReadOnly;
            }

            set
            {
                // Read-only also disables the search and add buttons; button1 keeps its state.
                txtText.ReadOnly = value;
                btnMiastoSzukaj.Enabled = !value;
                btnAdd.Enabled = !value;
            }
        }

        /// <summary>
        /// Właściwość będąca odwołaniem do włączenia lub wyłączenia kontrolki
        /// </summary>
        [DefaultValue(true)]
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                // Declared with new, so only callers typed as MiastaComboBox reach this setter; it
                // sets the combo and both buttons as well as the base control.
                txtText.Enabled = value;
                btnMiastoSzukaj.Enabled = value;
                btnAdd.Enabled = value;
                base.Enabled = value;
            }
        }
        
        /// <summary>
        /// Właściwość określająca kod kraju miejscowości do wyszukania. Jeśli pusty, lista nie jest filtrowana po kraju.
        /// </summary>
        public string _Kraj
        {
            get
            {
                return kraj;
            }
            set
            {
                // Only a real change rebuilds krajFilter, e.g. "PL" gives SyKraj='PL' and an empty
                // string removes the country condition.
                if (!(String.Equals(kraj, value)))
                {
                    kraj = value;
                    if (value == "")
                    {
                        krajFilter = "";
                    }
                    else
                    {
                        krajFilter = "SyKraj='" + value + "'";
                    }
                    // Before Load the new filter waits for the first GetData; afterwards the list
                    // is reloaded at once and any error from the reload is ignored.
                    if (isLoaded)
                    {
                        try
                        {
                            GetData();
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Właściwość określa czy kontrolka miasta jest wymagana
        /// </summary>
        public bool _Wymagane
        {
            set
            {
                wymagane = value;
            }
            get
            {
                return wymagane;
            }
        }

        /// <summary>
        /// Właściwość określająca nazwę kontrolki. Jest ona wykorzytana przez funkcje walidujące pole
        /// </summary>
        public string _Nazwa
        {
            get
            {
                return nazwa;
            }
            set
            {
                nazwa = value;
            }
        }

        /// <summary>
        /// Właściwość pozwalająca pobrac i ustawic wybrany numer miejscowosci
        /// </summary>
        [DefaultValue(-1)]
        public Int32 SelectedValue
        {
            get
            {
                // -1 means no selection, and is also returned when the combo holds no value.
                Int32 ret = -1;
                
                if(isLoaded)
                {
                    if (txtText.SelectedValue != null)
                        Int32.TryParse(txtText.SelectedValue.ToString(), out ret);
                }
                else
                {
                    ret = selectedValueLoad;
                }

                return ret;
            }
            set
            {
                // Setting the current value does nothing, so there is no reload and no event.
                if (value == SelectedValue)
                    return;

                if (isLoaded)
                {
                    // Reloaded first so the number is looked for among current rows.
                    GetData();

                    txtText.SelectedValue = value;
                    // A number not in the list leaves the combo with no selection; the text is
                    // cleared and the change is raised directly.
                    if (txtText.SelectedValue == null)
                    {
                        txtText.Text = string.Empty;
                        OnSelectedValueChanged(EventArgs.Empty);
                    }
                }
                else
                {
                    // Before Load the number is only stored, and any stored text is dropped.
                    selectedValueLoad = value;
                    selectedTextLoad = "";
                }
            }
        }

        /// <summary>
        /// Właściwość określająca gdzie ma się wyświetliś lista z mistami po kliknięciu na strałkę. 
        /// Przy wartości DefaultPosition, kontrolka automatycznie wyznacza położnie: czy z gory czy z dołu oraz - inaczej jak zwykły combo box - czy z lewej czy z prawej.
        /// </summary>
        [Description("Określa gdzie ma się wyświetliś lista z mistami po kliknięciu na strałkę. Przy wartości DefaultPosition, kontrolka automatycznie wyznacza położnie: czy z gory czy z dołu oraz - inaczej jak zwykły combo box - czy z lewej czy z prawej.")]
        [System.ComponentModel.DefaultValue(C1.Win.C1List.DropdownPositionEnum.DefaultPosition)]
        public C1.Win.C1List.DropdownPositionEnum DropDownPosition
        {
            get
            {
                return _dropDownPosition;
            }
            set
            {
                _dropDownPosition = value;
                // DefaultPosition is not passed to the combo; txtText_BeforeOpen works out the
                // real position at each opening.
                if (_dropDownPosition != C1.Win.C1List.DropdownPositionEnum.DefaultPosition)
                    txtText.DropdownPosition = value;
            }
           
        }

        /// <summary>
        /// Właściwość pozwalająca pobrać i ustawić tekst okreslający miejscowość
        /// </summary>
        [DefaultValue("")]
        public string SelectedText
        {
            get
            {
                string ret;
                if(isLoaded)
                    ret = txtText.Text;
                else
                    ret = selectedTextLoad;
                return ret;
            }
            set
            {
                // Compared with the combo text after Load, or with the stored text before it.
                if (!String.Equals(value, SelectedText))
                {
                    if (isLoaded)
                    {
                        GetData();
                        // Text is set only after the reload, so it is matched against the current
                        // list.
                        txtText.Text = value;
                    }
                    else
                    {
                        selectedTextLoad = value;
                        selectedValueLoad = -1;
                    }
                }
            }
        }

        public Infra.Bezpieczenstwo.Uprawnienia Uprawnienia
        {
            set
            {
                upr = value;
            }
            get
            {
                return upr;
            }
        }

        /// <summary>
        /// Reads and writes only the combo's color, not the user control's own background.
        /// </summary>
        public override Color BackColor
        {
            set
            {
                this.txtText.BackColor = value;
            }
            get
            {
                return txtText.BackColor;
            }
        }
        #endregion

        #region Metody univesalne
        
        /// <summary>
        /// Icon of the last reported message, returned by DajIkoneBledu; _ClearErrors does not
        /// reset it.
        /// </summary>
        private Icon ikona = null;
        public event Infra.Formy.ValidateControl _CustomValidation = null;

        /// <summary>
        /// Metoda walidujaca dane.
        /// </summary>
        /// <returns>
        /// Funkcja zwraca true jeżeli dane poprawnie, false jeżeli dane błędne.
        /// </returns>
        public bool _IsOk()
        {
            _ClearErrors();

            // A required field fails at once when the text is empty or has no matching number,
            // before any custom validation runs.
            if (wymagane && (txtText.Text == "" || SelectedValue==-1))
            {
                blad = "To pole jest wymagane";
                erpWymagane.SetError(this, blad);
                ikona = erpWymagane.Icon;
                return false;
            }
            else if (txtText.Text != "" && SelectedValue == -1)
            {
                blad = "Wpisana miejscowość nie występuje w bazie. Proszę dopisać miejscowość do bazy lub zmienić nazwę miejscowości";
                erpBlad.SetError(this, blad);
                ikona = erpBlad.Icon;
            }

            // Subscribers fill ErrorMessage; a critical message fails validation, any other
            // non-empty message is shown as information and passes.
            if (_CustomValidation != null)
            {
            	Infra.Formy.CustomValidationEventArgs f = new Infra.Formy.CustomValidationEventArgs();
            	_CustomValidation(this, f );
            	if( f.ErrorMessage != "")
            	{
                    if (f.CriticalError)
                    {
                        erpBlad.SetError(this, f.ErrorMessage);
                        blad = f.ErrorMessage;
                        ikona = erpBlad.Icon;
                        return false;
                    }
                    else
                    {
                        erpInfo.SetError(this, f.ErrorMessage);
                        blad = f.ErrorMessage;
                        ikona = erpInfo.Icon;
                    }
            	}
            }
	        return true;
        }
        public Icon DajIkoneBledu()
        {
            return ikona;
        }
        /// <summary>
        /// Metoda zerująca kontrolki błędów.
        /// </summary>
        public void _ClearErrors()
        {
            blad = "";
            erpWymagane.SetError(this, "");
            erpBlad.SetError(this, "");
            erpInfo.SetError(this, "");
        }
        /// <summary>
        /// Metoda zwracająca tekst błędu dla walidatora.
        /// </summary>
        /// <returns>
        /// Funkcja zwraca tekst z nazwa kontrolki, na której znaleziono błąd i samym błędem.
        /// </returns>
        public string _GetDialogBoxErrorMessage()
        {
            // For example, _Nazwa "Miasto" after a required-field failure gives "Miasto: To pole
            // jest wymagane".
            return _Nazwa + ": " + blad;
        }
        #endregion
    }

}
