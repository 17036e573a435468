/*
 * Runs a modal dictionary window for calendar definitions. A grid lists rows of the controller's
 * KPSlKalen table, filtered by the year in rokNumeric. Beside it, a tab control shows the
 * "Charakterystyka" page, which edits the calendar and its norm row for that year, and two pages
 * that host KPKalenOkresyView and KPKalenRozkladView only while they are selected. The form
 * switches between a browse mode, where read-only controls are bound to the current row, and an
 * edit mode, where bindings are removed and fields are writable. Saving runs
 * NoweWartosciCharakterystyka, which builds returnKPSlKalen and returnKPKalenNorRok, and then
 * ZapisDanych, which hands them to the controller.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Pomocnicze;
using Infra.XInfra.XKP.Bezpieczenstwo;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKP.Kontrolki;
using Infra.XInfra.XKP.Kalendarze.KPSlKalendarze;
using KomunikatyXINFRA = Infra.XInfra.XKP.KomunikatyXINFRA;

using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra.XKPSlowniki 
{
	/// <summary>
	/// The constructor is private, so instances come only from InitKPSlKalendarze. They are then
	/// shown through WywolanieInfraMenu or Szukaj, which both end in a modal ShowDialog.
	/// </summary>
	public class KPSlKalendarze : System.Windows.Forms.Form, Infra.Standardy.IObslugaWOkresieWywolaniaInfraMenu, Infra.Standardy.IBazowyWywolaniaInfraMenu
	{
		/// <summary>
		/// Master source over the KPSlKalen table. InitDataBindings repoints it from the designer's
		/// local dataset to the controller's dataset, and WarunkiFiltrowania sets its Filter for
		/// the selected year.
		/// </summary>
		private System.Windows.Forms.BindingSource bindingSource;

		private System.Windows.Forms.ToolStripContainer toolStripContainer;

		private System.Windows.Forms.Panel panelButtons;
		private InfraFormExtender infraFormExtender;
		private System.Windows.Forms.StatusStrip statusStrip;
		private InfraBindingNavigator infraBindingNavigator;
		private System.Windows.Forms.ToolStripButton bindingNavigatorAddNewItem;
		private System.Windows.Forms.ToolStripLabel bindingNavigatorCountItem;
		private System.Windows.Forms.ToolStripButton bindingNavigatorDeleteItem;
		private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem;
		private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem;
		private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator;
		private System.Windows.Forms.ToolStripTextBox bindingNavigatorPositionItem;
		private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator1;
		private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem;
		private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem;
		private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator2;
    private System.Windows.Forms.ToolStripStatusLabel statusDataAktualizacjiOpis;
    private System.Windows.Forms.ToolStripStatusLabel statusOperatorOpis;
    private System.Windows.Forms.ToolStripStatusLabel statusDataAktualizacji;
    private System.Windows.Forms.ToolStripStatusLabel statusOperator;
    private System.Windows.Forms.GroupBox aktywnepozycjeGroup;
		private System.Windows.Forms.RadioButton wszystkiepozycjeRadio;
    private System.Windows.Forms.RadioButton aktywnewokresieRadio;
    private System.Windows.Forms.Panel panelOKAnuluj;
    private System.Windows.Forms.Button buttonEdycjaOK;
    private System.Windows.Forms.Button buttonEdycjaAnuluj;
    private System.Windows.Forms.Panel panelInfraButtons;
		/// <summary>
		/// Linked to the grid in the constructor; it sits inside panelInfraButtons, so it is
		/// disabled with that panel during editing.
		/// </summary>
		private FilterCheckBox filterCheckBox;		
		/// <summary>
		/// Used only as the designer-time source; InitDataBindings replaces it with
		/// refCtrl.RefKPKALENDDataSet before any binding is used.
		/// </summary>
		private KPKALENDDataSet kpkalendDataSet;
    private System.Windows.Forms.Panel panelDopiszZmienUsun;
    private System.Windows.Forms.Button buttonZmien;
    private System.Windows.Forms.Button buttonDopisz;
    private System.Windows.Forms.Button buttonBlokuj;
    private System.Windows.Forms.Button buttonKopiuj;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.Button buttonUsun;
    private InfraTrueDbGrid grid;
		private System.Windows.Forms.GroupBox groupRok;
    private System.Windows.Forms.NumericUpDown rokNumeric;
    private System.Windows.Forms.Label labelRok;
		private System.Windows.Forms.Panel panelInformacje;
    private System.Windows.Forms.TabControl tabOpis;
    private System.Windows.Forms.TabPage tabpageCharakterystyka;
		private System.Windows.Forms.GroupBox groupAktywny;
    private InfraDateEdit aktywnydoDate;
    private System.Windows.Forms.GroupBox groupNormy;
    private System.Windows.Forms.Label label;
    private NumbersTextBox dniwolneNumbers;
    private NumbersTextBox dniroboczeNumbers;
    private System.Windows.Forms.Label labelCykle;
    private System.Windows.Forms.GroupBox linia;
    private System.Windows.Forms.Label labelNormaOdpoczTyg;
    private System.Windows.Forms.Label labelNormaOdpoczDob;
    private System.Windows.Forms.Label labelNormaSredTyg;
    private System.Windows.Forms.Label labelNormaMaxDob;
    private System.Windows.Forms.Label labelNormaPodstDob;
    private System.Windows.Forms.Label labelDzienWolny;
    private InfraCombo dzienwolnyCombo;
    private System.Windows.Forms.GroupBox groupOkresRozliczeniowy;
    private NumbersTextBox dlugokresuNumbers;
    private System.Windows.Forms.Label labelJednOkresu;
    private System.Windows.Forms.Label labelDlugOkresu;
    private InfraCombo jednokresuCombo;
    private System.Windows.Forms.GroupBox groupOpisSymbolu;
    private System.Windows.Forms.Label labelSystem;
    private InfraCombo systemczasupracyCombo;
    private InfraCheckBox wzorcowyCheckBox;
    private InfraTextBox nazwaText;
    private System.Windows.Forms.Label labelNazwa;
    private System.Windows.Forms.TabPage tabpageNormyDobowe;
    private System.Windows.Forms.TabPage tabpageRozklad;
    /// <summary>
    /// Child source over the KPSlKalen_KPKalenNorRok relation, with bindingSource as its
    /// DataSource, so it follows the master's current row. Its "Rok=" filter narrows that to the
    /// norm row of the selected year, which feeds the norm fields and the Kopiuj button state.
    /// </summary>
    private System.Windows.Forms.BindingSource bindingSourceKPKalenNorRok;
    private System.Windows.Forms.BindingSource bindingSourceKPKalenDaty;
    private XKPMaskTextBox normapodstdobXkpMask;
    private XKPMaskTextBox normamaxdobXkpMask;
    private XKPMaskTextBox normaodpocztygXkpMask;
    private XKPMaskTextBox normaodpoczdobXkpMask;
    private XKPMaskTextBox normasredtygXkpMask;
    private Panel panelRozkladViewButtons;
    private XKPMaskTextBox normamaxtygXkpMask;
    private Label labelNormaMaxTyg;
    private LinkLabel linkKopiowanieNowyRok;

    private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Forwards to the controller, so it is valid only once refCtrl is set.
		/// </summary>
		public Infra.Bezpieczenstwo.Uprawnienia UprawnieniaOperatora { get { return refCtrl.UprawnieniaOperatora; } }

    public string zdarzenia = "";

    #region CONTROL, WYWOLANIE, OBIEKTY
    /// <summary>
    /// Supplies the dataset, permissions, splash dialog, template calendar and every database
    /// operation used here. It is assigned right after InitializeComponent because everything that
    /// follows in the constructor reads it.
    /// </summary>
    private CtrlKPKalendarze refCtrl = null;
    public XOkresy XOkres { get { return xokres; } }
    private SplashDialog refOknoSplashDialog { get { return refCtrl.RefOknoSplashDialog; } }
    /// <summary>
    /// The calendar object of the current row. It is refreshed by bindingSource_CurrentChanged,
    /// PrzeksztalcenieDoKPSlKalen and NoweWartosciCharakterystyka, is read by most button handlers
    /// and the tab handler, and is returned by Szukaj.
    /// </summary>
    private KPSlKalen returnKPSlKalen = null;
    /// <summary>
    /// Norm row of the current calendar for the selected year. It is set only by
    /// PrzeksztalcenieDoKPSlKalen and NoweWartosciCharakterystyka, not on row change, so callers
    /// refresh it first.
    /// </summary>
    private KPKalenNorRok returnKPKalenNorRok = null;
    /// <summary>
    /// Set by UstalOkresObrachunkowy and exposed through XOkres.
    /// </summary>
    private XOkresy xokres = null;
		#endregion

    #region POLA

    /// <summary>
    /// True while the Charakterystyka page is in edit mode; tabOpis_Deselecting reads it to stop
    /// the user leaving that page mid-edit.
    /// </summary>
    private bool kontrolkiTrybEDYCJA = false;
    /// <summary>
    /// Guards linkKopiowanieNowyRok_LinkClicked against a second click starting another copy while
    /// one is still running.
    /// </summary>
    private bool trwakopiowanie_KompletNowyRok = false;

		/// <summary>
		/// These views are created once and moved in and out of their tab pages by the tab
		/// handlers, so their state survives tab switches.
		/// </summary>
		private Infra.XInfra.XKP.Kalendarze.KPSlKalendarze.KPKalenOkresyView kontrolkaOkresyView = null;
		private Infra.XInfra.XKP.Kalendarze.KPSlKalendarze.KPKalenRozkladView kontrolkaRozkladView = null;
		private Infra.XInfra.XKP.Kalendarze.KPSlKalendarze.KPKalenRozkladViewButtons buttonsRozkladView = null;

		/// <summary>
		/// Tells NoweWartosciCharakterystyka whether to take the calendar number from the current
		/// row (Modyfikuj), and tells ZapisDanych whether to build a template period and move to
		/// the new row (Dopisz).
		/// </summary>
		private TrybPracyDopiszModyfikujEnum trybPracy = TrybPracyDopiszModyfikujEnum.Przegladanie;

		#endregion

    #region CONSTRUCTOR, INIT
		private KPSlKalendarze(CtrlKPKalendarze ref_ctrlk)
		{
			InitializeComponent();

			refCtrl = ref_ctrlk;

			// The child views get the same controller, so they work on the same dataset as the
			// grid.
			this.kontrolkaOkresyView = new KPKalenOkresyView(ref_ctrlk);
			this.kontrolkaOkresyView.Dock = DockStyle.Fill;
			
      this.kontrolkaRozkladView = new KPKalenRozkladView(ref_ctrlk);
			this.kontrolkaRozkladView.Dock = DockStyle.Fill;

      // The schedule-view buttons stay hidden until the Rozklad tab is selected; tabOpis_Selecting
      // swaps them with panelDopiszZmienUsun.
      this.panelRozkladViewButtons.Visible = false;
      this.buttonsRozkladView = new KPKalenRozkladViewButtons();
      this.panelRozkladViewButtons.Controls.Add(this.buttonsRozkladView);
			this.buttonsRozkladView.Dock = DockStyle.Fill;

      // The filter radios are hidden, but UstalOkresObrachunkowy still checks them, and
      // aktywnewokresieRadio's CheckedChanged refilters the grid.
      this.aktywnepozycjeGroup.Visible = false;

			// This must run before KontrolkiTrybDATASHOW, which binds controls by column name
			// against bindingSource and therefore needs it to point at the controller's dataset.
			InitDataBindings();

			// The combo lists are filled first so that the SelectedValue bindings added by
			// KontrolkiTrybDATASHOW can match values. The controls are then cleared, and because
			// every binding uses DataSourceUpdateMode.Never, clearing does not write back to the
			// dataset.
			this.InitKontrolkiDefinicje();
      this.KontrolkiTrybDATASHOW();
      this.KontrolkiCzyszczenieZawartosci();

			// The grid is read-only with single-row selection, and MaintainRowCurrency keeps its
			// row in step with bindingSource.Position, which every action reads.
			this.grid.GroupByAreaVisible = false;
			this.grid.AllowUpdate = false;
			this.grid.AllowColSelect = false;
			this.grid.AllowRowSelect = true;
			this.grid.EmptyRows = false;
			this.grid.MaintainRowCurrency = true;
			this.grid.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;

			this.filterCheckBox.Grid = grid;
      this.rokNumeric.ValueChanged += new EventHandler(rokNumeric_ValueChanged);

      this.filterCheckBox.Checked = false;
      this.grid.FilterChange += new System.EventHandler(this.gridSkladniki_FilterChange);
			
      // These handlers run when InfraFormExtender validates the form; setting CriticalError makes
      // that validation fail and blocks the save in buttonOK_Click.
      this.nazwaText._CustomValidation += new ValidateControl(nazwaText__CustomValidation);
      this.systemczasupracyCombo._CustomValidation += new ValidateControl(systemczasupracyCombo__CustomValidation);
      this.jednokresuCombo._CustomValidation += new ValidateControl(jednokresuCombo__CustomValidation);
      this.dlugokresuNumbers._CustomValidation += new ValidateControl(dlugokresuNumbers__CustomValidation);
      this.dzienwolnyCombo._CustomValidation += new ValidateControl(dzienwolnycykleCombo__CustomValidation);
      this.normapodstdobXkpMask._CustomValidation += new ValidateControl(normapodstdobXkpMask__CustomValidation);
      this.normamaxdobXkpMask._CustomValidation += new ValidateControl(normamaxdobXkpMask__CustomValidation);
      this.normamaxtygXkpMask._CustomValidation += new ValidateControl(normamaxtygXkpMask__CustomValidation);
      this.normasredtygXkpMask._CustomValidation += new ValidateControl(normasredtygXkpMask__CustomValidation);

      this.linkKopiowanieNowyRok.LinkClicked += new LinkLabelLinkClickedEventHandler(linkKopiowanieNowyRok_LinkClicked);
      this.buttonOK.Click += new EventHandler(this.BtnOk_Click);
      this.buttonDopisz.Click += new EventHandler(this.btnDopisz_Click);
      this.buttonZmien.Click += new EventHandler(this.btnZmien_Click);
      this.buttonUsun.Click += new EventHandler(this.btnUsun_Click);
      this.buttonBlokuj.Click += new EventHandler(this.buttonBlokuj_Click);
      this.buttonKopiuj.Click += new EventHandler(this.buttonKopiuj_Click);

      this.buttonsRozkladView.buttonCykle.Click += new EventHandler(buttonCykle_Click);
      this.buttonsRozkladView.buttonGeneruj.Click += new EventHandler(buttonGeneruj_Click);
      this.buttonsRozkladView.buttonPrzelicz.Click += new EventHandler(buttonPrzelicz_Click);
      this.buttonsRozkladView.buttonSwieta.Click += new EventHandler(buttonSwieta_Click);
			
      this.buttonEdycjaAnuluj.Click += new EventHandler(this.buttonAnuluj_Click);
      this.buttonEdycjaOK.Click += new EventHandler(this.buttonOK_Click);
		  this.bindingSource.CurrentChanged += new System.EventHandler(this.bindingSource_CurrentChanged);
      this.aktywnewokresieRadio.CheckedChanged += new System.EventHandler(this.WarunkiFiltrowania_Changed);
      
      // InitializeComponent has already attached these two handlers, so removing them before
      // adding them again leaves exactly one subscription of each.
      this.tabOpis.Selecting -= new TabControlCancelEventHandler(tabOpis_Selecting);
      this.tabOpis.Deselecting -= new TabControlCancelEventHandler(tabOpis_Deselecting);
      this.tabOpis.Selecting += new TabControlCancelEventHandler(tabOpis_Selecting);
      this.tabOpis.Deselecting += new TabControlCancelEventHandler(tabOpis_Deselecting);

      this.Shown += new EventHandler(KPSlKalendarze_Shown);			

      // Runs last, after all controls and handlers are in place.
      this.infraFormExtender.ExtendForm();
		}

    /// <summary>
    /// Copies the calendar definitions to the year shown in rokNumeric through the controller. It
    /// still requires a current row (PrzeksztalcenieDoKPSlKalen) even though only the year is
    /// passed on. The flag stays set while the splash is shown, so repeated clicks return at once.
    /// </summary>
    private void linkKopiowanieNowyRok_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (this.trwakopiowanie_KompletNowyRok) return;
      if (!this.PrzeksztalcenieDoKPSlKalen()) return;
      int roknastepny = Convert.ToInt32(this.rokNumeric.Value);
      if (OknaDialogowe.QuestionSzablon("Czy skopiować definicje kalendarzy do wskazanego roku " + roknastepny.ToString("0") + " ?") != DialogResult.Yes) return;
      this.trwakopiowanie_KompletNowyRok = true;
      this.refOknoSplashDialog.ChangeText("Trwa kopiowanie definicji kalendarzy do wskazanego roku.");
      this.refOknoSplashDialog.Show();
      try
      {
        // Exceptions are caught and reported, so the splash is always closed and the flag always reset.
        this.refCtrl.KopiowanieKompletNowyRok(roknastepny);
      }
      catch (Exception ex)
      {
        OknaDialogowe.AsteriskSzablon(ex.Message);
      }
      this.refOknoSplashDialog.Close();
      this.trwakopiowanie_KompletNowyRok = false;
    }

    /// <summary>
    /// Opens the holiday dictionary for the selected year, with this form as owner.
    /// </summary>
    private void buttonSwieta_Click(object sender, EventArgs e)
    {
      this.refCtrl.RefCtrlXSwieta.WywolanieSlownikPelnaObsluga(Convert.ToInt32(rokNumeric.Value), true, this);
    }

    /// <summary>
    /// Delegates the recalculation to the schedule view, which works on the calendar and year it
    /// received in tabOpis_Selecting.
    /// </summary>
    private void buttonPrzelicz_Click(object sender, EventArgs e)
    {
      this.kontrolkaRozkladView.Polecenie_PrzeliczRozklad();
    }

    /// <summary>
    /// Generation needs the norm row of the current calendar, so returnKPKalenNorRok is refreshed
    /// first. The grid position is saved and restored around the command so that the same calendar
    /// stays selected.
    /// </summary>
    private void buttonGeneruj_Click(object sender, EventArgs e)
    {
      int podk = this.bindingSource.Position;
      if (this.PrzeksztalcenieDoKPSlKalen()) this.kontrolkaRozkladView.Polecenie_GenerujRozklad(this.returnKPKalenNorRok);
      this.bindingSource.Position = podk;
    }

    /// <summary>
    /// Restores the grid position after the view regenerates the cycles, as buttonGeneruj_Click
    /// does.
    /// </summary>
    private void buttonCykle_Click(object sender, EventArgs e)
    {
      int podk = this.bindingSource.Position;
      this.kontrolkaRozkladView.Polecenie_GenerujCykle();
      this.bindingSource.Position = podk;
    }
				
		/// <summary>
		/// Rejects a weekly day off set together with a work/off cycle: the product is positive
		/// only when both sides are non-zero. For example, day value 6 with cycle 4/2 gives
		/// 6*(4+2)=36, an error, while day value 0 with cycle 4/2 gives 0 and passes. Cycle text
		/// that does not parse counts as 0, because TryParse leaves the out value at 0.
		/// </summary>
		private void dzienwolnycykleCombo__CustomValidation(object sender, CustomValidationEventArgs e)
		{
			e.CriticalError = false;
			e.ErrorMessage = "";

      // In browse mode every editor is read-only, so each validator returns without an error and
      // does not block anything.
      if (this.dzienwolnyCombo.ReadOnly) return;

      int dzwo = 0;
      dzwo = Convert.ToInt32(dzienwolnyCombo.SelectedValue);
      int crob = 0; int.TryParse(this.dniroboczeNumbers.Text, out crob);
      int cwol = 0; int.TryParse(this.dniwolneNumbers.Text, out cwol);
      if (dzwo * (crob + cwol) > 0)
      {
        e.ErrorMessage = "Nie można równocześnie wyznaczyć dnia wolnego i cykli";
        e.CriticalError = true;
      }
    }

    /// <summary>
    /// A value that cannot be converted leaves nms at 0, which passes. The limit of 168 is 24 hours
    /// times 7 days; for example 170 fails and 48 passes.
    /// </summary>
    private void normamaxtygXkpMask__CustomValidation(object sender, CustomValidationEventArgs e)
    {
      this.normamaxtygXkpMask._ClearErrors();
      e.CriticalError = false;
      e.ErrorMessage = "";

      if (this.normamaxtygXkpMask.ReadOnly) return;

      decimal nms = 0;
      try
      {
        nms = Convert.ToDecimal(this.normamaxtygXkpMask.Value);
      }
      catch { }

      if (nms > 168)
      {
        e.ErrorMessage = "norma maksymalna nie może przekroczyć 168 godzin";
        e.CriticalError = true;
      }
    }

    /// <summary>
    /// The second check runs even after the first has failed and overwrites the message. With
    /// average 0 and maximum 40, only the "greater than zero" message remains. With average 40 and
    /// maximum 38, the message says the maximum is below the average. If the maximum fails to
    /// convert after the average has converted, nm stays 0, so any positive average also fails the
    /// second check.
    /// </summary>
    private void normasredtygXkpMask__CustomValidation(object sender, CustomValidationEventArgs e)
    {
      this.normasredtygXkpMask._ClearErrors();
      e.CriticalError = false;
      e.ErrorMessage = "";

      if (this.normasredtygXkpMask.ReadOnly) return;

      decimal nms = 0, nm = 0;
      try
      {
        nms = Convert.ToDecimal(this.normasredtygXkpMask.Value);
        nm = Convert.ToDecimal(this.normamaxtygXkpMask.Value);
      }
      catch { }

      if (nms < 1)
      {
        e.ErrorMessage = "należy wpisać wartość większą od zera";
        e.CriticalError = true;
      }

      if (nm < nms)
      {
        e.ErrorMessage = "norma maksymalna tygodniowa nie może być mniejsza niż norma średnia tygodniowa";
        e.CriticalError = true;
      }
    }

    /// <summary>
    /// If the basic norm fails to convert, the maximum is never read and both stay 0, which passes.
    /// The checks are exclusive: a maximum of 25 reports only the 24-hour limit, and basic 8 with
    /// maximum 7.5 reports that the maximum is below the basic norm.
    /// </summary>
    private void normamaxdobXkpMask__CustomValidation(object sender, CustomValidationEventArgs e)
    {
      this.normamaxdobXkpMask._ClearErrors();
      e.CriticalError = false;
      e.ErrorMessage = "";

      if (this.normamaxdobXkpMask.ReadOnly) return;

      decimal nsp = 0, nm = 0;
      try
      {
        nsp = Convert.ToDecimal(this.normapodstdobXkpMask.Value);
        nm = Convert.ToDecimal(this.normamaxdobXkpMask.Value);
      }
      catch { }

      if (nm > 24)
      {
        e.ErrorMessage = "norma maksymalna nie może przekroczyć 24 godzin";
        e.CriticalError = true;
      }
      else if (nm < nsp)
      {
        e.ErrorMessage = "norma maksymalna nie może być mniejsza niż norma podstawowa";
        e.CriticalError = true;
      }
    }

    /// <summary>
    /// The two ranges cannot both match, so at most one message is set. Values 0 and 25 fail, and 8
    /// passes.
    /// </summary>
    private void normapodstdobXkpMask__CustomValidation(object sender, CustomValidationEventArgs e)
    {
      this.normapodstdobXkpMask._ClearErrors();
      e.CriticalError = false;
      e.ErrorMessage = "";

      if (this.normapodstdobXkpMask.ReadOnly) return;

      decimal nsp = 0;
      try
      {
        nsp = Convert.ToDecimal(this.normapodstdobXkpMask.Value);
      }
      catch { }

      if (nsp < 1)
      {
        e.ErrorMessage = "należy wpisać wartość większą od zera";
        e.CriticalError = true;
      }

      if (nsp > 24)
      {
        e.ErrorMessage = "norma dobowa nie może przekroczyć 24 godzin";
        e.CriticalError = true;
      }
    }
						
		/// <summary>
		/// The "0" prefix turns empty text into "0", which fails; "12" becomes "012" and parses as
		/// 12.
		/// </summary>
		private void dlugokresuNumbers__CustomValidation(object sender, CustomValidationEventArgs e)
		{
			e.CriticalError = false;
			e.ErrorMessage = "";

			if (this.dlugokresuNumbers.ReadOnly) return;

			int dlugokres = 0;
			int.TryParse("0" + this.dlugokresuNumbers.Text, out dlugokres);
			if (dlugokres < 1)
			{
				e.ErrorMessage = "należy wpisać wartość większą od zera";
				e.CriticalError = true;
			}

		}
						
		/// <summary>
		/// A DropDownList combo with no selection has a null SelectedValue;
		/// KontrolkiCzyszczenieZawartosci leaves it that way by setting SelectedIndex to -1.
		/// </summary>
		private void jednokresuCombo__CustomValidation(object sender, CustomValidationEventArgs e)
		{
			e.CriticalError = false;
			e.ErrorMessage = "";

			if (this.jednokresuCombo.ReadOnly) return;

			if (jednokresuCombo.SelectedValue == null )
			{
				e.ErrorMessage = "pole nie może być puste";
				e.CriticalError = true;
			}
		}

		private void systemczasupracyCombo__CustomValidation(object sender, CustomValidationEventArgs e)
		{
			e.CriticalError = false;
			e.ErrorMessage = "";

      if (this.systemczasupracyCombo.ReadOnly) return;

      if (systemczasupracyCombo.SelectedValue == null )
			{
				e.ErrorMessage = "pole nie może być puste";
				e.CriticalError = true;
			}
		}

		/// <summary>
		/// The name is required, and its length is capped at 35 by the control's MaxLength.
		/// </summary>
		private void nazwaText__CustomValidation(object sender, CustomValidationEventArgs e)
		{
			e.CriticalError = false;
			e.ErrorMessage = "";

      if (this.nazwaText.ReadOnly) return;

      if (nazwaText.Text.Length < 1)
			{
				e.ErrorMessage = "pole nie może być puste";
				e.CriticalError = true;
			}
		}

    private void kontrolkaLimityView_UserChangedNrTablicyKP(KPLimityView.UserChangedNrTablicyKPEventArgs e)
    {
      if (this.PrzeksztalcenieDoKPSlKalen())
      {
      }
    }

		/// <summary>
		/// panelInfraButtons holds the filter checkbox, the button panel and the schedule buttons,
		/// so disabling it locks all of them during editing.
		/// </summary>
		private void DisablePanelInfraButtons()
		{
			panelInfraButtons.Enabled = false;
		}

		private void EnablePanelInfraButtons()
		{
      panelInfraButtons.Enabled = true;
		}


		private void gridSkladniki_FilterChange(object sender, System.EventArgs e)
		{
		}


    #endregion

    #region CONTROLS_INIT
		/// <summary>
		/// The child source takes bindingSource itself as its DataSource together with the relation
		/// name. This is what makes it show only the norm rows of the master's current calendar.
		/// </summary>
		private void InitDataBindings()
		{
			this.bindingSource.DataSource = refCtrl.RefKPKALENDDataSet;
			this.bindingSource.DataMember = refCtrl.RefKPKALENDDataSet.KPSlKalen.TableName;

			this.bindingSourceKPKalenNorRok.DataSource = bindingSource;
      this.bindingSourceKPKalenNorRok.DataMember = refCtrl.RefKPKALENDDataSet.KPSlKalen_KPKalenNorRok.RelationName;
		}

    /// <summary>
    /// The combos are DropDownList, so only list items can be chosen. Their ValueMember (Symbol, or
    /// SymbolIndex for the day off) is what the bindings match and what NoweWartosciCharakterystyka
    /// reads back.
    /// </summary>
    private void InitKontrolkiDefinicje()
    {
      // Setting the active colour equal to the normal colour stops the link changing colour while
      // it is clicked.
      this.linkKopiowanieNowyRok.ActiveLinkColor = this.linkKopiowanieNowyRok.LinkColor;
      this.linkKopiowanieNowyRok.LinkBehavior = LinkBehavior.HoverUnderline;
      this.linkKopiowanieNowyRok.AutoEllipsis = true;

      this.systemczasupracyCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.systemczasupracyCombo.DataSource = new Infra.Formy.ObjectBindingList<SystemCzasuPracy>((new SystemCzasuPracyList()).Cast<SystemCzasuPracy>());
			this.systemczasupracyCombo.ValueMember = "Symbol";
			this.systemczasupracyCombo.DisplayMember = "Opis";
      
      this.jednokresuCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.jednokresuCombo.DataSource = new Infra.Formy.ObjectBindingList<JednostkaOkresu>((new JednostkaOkresuList()).Cast<JednostkaOkresu>());
			this.jednokresuCombo.ValueMember = "Symbol";
			this.jednokresuCombo.DisplayMember = "Opis";

      this.dzienwolnyCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.dzienwolnyCombo.DataSource = new Infra.Formy.ObjectBindingList<DniTygodniaPL>((new DzienWolnyOdPracyList()).Cast<DniTygodniaPL>());
			this.dzienwolnyCombo.ValueMember = "SymbolIndex";
			this.dzienwolnyCombo.DisplayMember = "Opis";

      this.aktywnydoDate._Wymagane = false;

			// Turns DBNull from the data source into null, so an empty DoDnia shows as NullText
			// rather than failing to format.
			this.aktywnydoDate.BindingFormatting += new ConvertEventHandler(this.secure_BindingFormatting);
			 
			this.aktywnydoDate.NullText = "";
      // Any date typed below DataMinimalna is marked as DB null by aktywnydoDate_ValueChanged.
      this.aktywnydoDate.ValueChanged += new EventHandler(aktywnydoDate_ValueChanged);

			this.groupAktywny.Visible = true;
		}
		/// <summary>
		/// Runs on every switch to browse mode. Before it runs again, KontrolkiTrybEDYCJA calls
		/// KontrolkiWylaczDataBindings so the same property is not bound twice. All bindings except
		/// DoDnia use DataSourceUpdateMode.Never, so edits made in the controls do not reach the
		/// dataset; saving goes through the controller.
		/// </summary>
		private void KontrolkiDataBindings()
		{
			this.nazwaText.DataBindings.Add("Text", bindingSource, refCtrl.RefKPKALENDDataSet.KPSlKalen.NazwaSkrColumn.ColumnName, false, DataSourceUpdateMode.Never);
			this.wzorcowyCheckBox.DataBindings.Add("Checked", bindingSource, refCtrl.RefKPKALENDDataSet.KPSlKalen.WzorColumn.ColumnName, false, DataSourceUpdateMode.Never);
			this.systemczasupracyCombo.DataBindings.Add("SelectedValue", bindingSource, refCtrl.RefKPKALENDDataSet.KPSlKalen.SystemCzasuPracyColumn.ColumnName, false, DataSourceUpdateMode.Never);

			// The norm and cycle fields bind to the child source, so they show the selected year's
			// norm row of the current calendar.
			this.jednokresuCombo.DataBindings.Add("SelectedValue", bindingSourceKPKalenNorRok, refCtrl.RefKPKALENDDataSet.KPKalenNorRok.JednOkresuRozColumn.ColumnName, false, DataSourceUpdateMode.Never);
			this.dlugokresuNumbers.DataBindings.Add("Text", bindingSourceKPKalenNorRok, refCtrl.RefKPKALENDDataSet.KPKalenNorRok.DlugoscOkresuRozColumn.ColumnName, false, DataSourceUpdateMode.Never);
			this.dzienwolnyCombo.DataBindings.Add("SelectedValue", bindingSourceKPKalenNorRok, refCtrl.RefKPKALENDDataSet.KPKalenNorRok.WolnyDTColumn.ColumnName, false, DataSourceUpdateMode.Never);
      this.dzienwolnyCombo.DataBindings[0].Format += new ConvertEventHandler(KPSlKalendarze_Format);

			this.normapodstdobXkpMask.DataBindings.Add("ValueXKP", bindingSourceKPKalenNorRok, refCtrl.RefKPKALENDDataSet.KPKalenNorRok.SrNorDobPelnyWymColumn.ColumnName, false, DataSourceUpdateMode.Never);
			this.normamaxdobXkpMask.DataBindings.Add("ValueXKP", bindingSourceKPKalenNorRok, refCtrl.RefKPKALENDDataSet.KPKalenNorRok.MaxNorDobPelnyWymColumn.ColumnName, false, DataSourceUpdateMode.Never);
			this.normamaxtygXkpMask.DataBindings.Add("ValueXKP", bindingSourceKPKalenNorRok, refCtrl.RefKPKALENDDataSet.KPKalenNorRok.MaxNorTygPelnyWymColumn.ColumnName, false, DataSourceUpdateMode.Never);
			this.normasredtygXkpMask.DataBindings.Add("ValueXKP", bindingSourceKPKalenNorRok, refCtrl.RefKPKALENDDataSet.KPKalenNorRok.SrNorTygPelnyWymColumn.ColumnName, false, DataSourceUpdateMode.Never);
			this.normaodpoczdobXkpMask.DataBindings.Add("ValueXKP", bindingSourceKPKalenNorRok, refCtrl.RefKPKALENDDataSet.KPKalenNorRok.OdpoczynekDobColumn.ColumnName, false, DataSourceUpdateMode.Never);
			this.normaodpocztygXkpMask.DataBindings.Add("ValueXKP", bindingSourceKPKalenNorRok, refCtrl.RefKPKALENDDataSet.KPKalenNorRok.OdpoczynekTygColumn.ColumnName, false, DataSourceUpdateMode.Never);

      this.dniroboczeNumbers.DataBindings.Add("Text", bindingSourceKPKalenNorRok, refCtrl.RefKPKALENDDataSet.KPKalenNorRok.CyklDniRobColumn.ColumnName, false, DataSourceUpdateMode.Never);
			this.dniwolneNumbers.DataBindings.Add("Text", bindingSourceKPKalenNorRok, refCtrl.RefKPKALENDDataSet.KPKalenNorRok.CyklDniWolneColumn.ColumnName, false, DataSourceUpdateMode.Never);
			// Unlike the other controls, this binding uses the Binding constructor's default
			// update mode.
			Binding dooddodnia = new Binding("Value", bindingSource, refCtrl.RefKPKALENDDataSet.KPSlKalen.DoDniaColumn.ColumnName);
			this.aktywnydoDate.DataBindings.Add(dooddodnia);
			
      // blokacja kalendarza
			dooddodnia = new Binding("Enabled", bindingSource, refCtrl.RefKPKALENDDataSet.KPSlKalen.DoDniaColumn.ColumnName, true, DataSourceUpdateMode.Never);
			// Enabled is bound to the DoDnia column, and the Format handler computes the flag each
			// time the row changes or the bindings are reset.
			dooddodnia.Format += new ConvertEventHandler(ButtonBlokujEnableDisable);
			// The collection is cleared because this method runs on every return to browse mode,
			// and binding the same property a second time would fail.
			this.buttonBlokuj.DataBindings.Clear();
			this.buttonBlokuj.DataBindings.Add(dooddodnia);
			
      // usuniecie kalendarza
      dooddodnia = new Binding("Enabled", bindingSource, refCtrl.RefKPKALENDDataSet.KPSlKalen.DoDniaColumn.ColumnName, true, DataSourceUpdateMode.Never);
			dooddodnia.Format += new ConvertEventHandler(ButtonUsunEnableDisable);
			this.buttonUsun.DataBindings.Clear();
			this.buttonUsun.DataBindings.Add(dooddodnia);

      // kopiowanie kalendarza
      dooddodnia = new Binding("Enabled", bindingSourceKPKalenNorRok, refCtrl.RefKPKALENDDataSet.KPKalenNorRok.NrKalColumn.ColumnName, true, DataSourceUpdateMode.Never);
			dooddodnia.Format += new ConvertEventHandler(ButtonKopiujEnableDisable);
			this.buttonKopiuj.DataBindings.Clear();
			this.buttonKopiuj.DataBindings.Add(dooddodnia);
		}


    private void KPSlKalendarze_Format(object sender, ConvertEventArgs e)
    {
    }


		/// <summary>
		/// Resets every Charakterystyka editor to empty or zero. It is used before defaults are
		/// filled for a new calendar and when editing is cancelled. With Never-mode bindings the
		/// dataset is not changed.
		/// </summary>
		private void KontrolkiCzyszczenieZawartosci()
		{

			this.nazwaText.Text = "";
			this.wzorcowyCheckBox.Checked = false;
			this.systemczasupracyCombo.SelectedIndex = -1;

      this.jednokresuCombo.SelectedIndex = -1;
			this.dlugokresuNumbers.Text = "";
			this.dzienwolnyCombo.SelectedIndex = -1;

      // The mask boxes get both their NullText and a zero ValueXKP, so the displayed text and the
      // value agree.
      this.normamaxdobXkpMask.Text = this.normamaxdobXkpMask.NullText; this.normamaxdobXkpMask.ValueXKP = 0;
      this.normamaxtygXkpMask.Text = this.normamaxtygXkpMask.NullText; this.normamaxtygXkpMask.ValueXKP = 0;

			this.normaodpoczdobXkpMask.Text = this.normaodpoczdobXkpMask.NullText; this.normaodpoczdobXkpMask.ValueXKP = 0;
			this.normaodpocztygXkpMask.Text = this.normaodpocztygXkpMask.NullText; this.normaodpocztygXkpMask.ValueXKP = 0;
			this.normapodstdobXkpMask.Text = this.normapodstdobXkpMask.NullText; this.normapodstdobXkpMask.ValueXKP = 0;

			this.normasredtygXkpMask.Text = this.normasredtygXkpMask.NullText; this.normasredtygXkpMask.ValueXKP = 0;
			this.dniroboczeNumbers.Text = "0";
			this.dniwolneNumbers.Text = "0";

			this.aktywnydoDate.Value = XKPConst.DataZerowa;

		}
		#endregion

		#region ZAPISZ NOWE SKLADNIKI	
		/// <summary>
		/// Validates the whole form, then builds new KPSlKalen and KPKalenNorRok objects from the
		/// control values. Only on success are they stored in returnKPSlKalen and
		/// returnKPKalenNorRok for ZapisDanych. In add mode the calendar number is left as the new
		/// objects set it; the year always comes from rokNumeric.
		/// </summary>
		private bool NoweWartosciCharakterystyka()
		{
			bool result = InfraFormExtender.Validate(this);
			if (!result) return result;

			KPSlKalen kal = new KPSlKalen();
			KPKalenNorRok norma = new KPKalenNorRok();
      norma.rok = Convert.ToInt32(this.rokNumeric.Value);
      // When modifying, the number of the current row is copied to both objects so that the save
      // targets the existing calendar. If the row cannot be read, the method returns before
      // anything is stored.
      if (this.trybPracy == TrybPracyDopiszModyfikujEnum.Modyfikuj)
      {
        // przeksztalcenie
        if (this.PrzeksztalcenieDoKPSlKalen())
        {
          kal.nrKal = norma.nrKal = this.returnKPSlKalen.nrKal;
        }
        else return false;
      }
			// Any exception while reading the controls shows one generic message for the section
			// and leaves the stored objects unchanged.
			try
			{
				kal.nazwaSkr = this.nazwaText.Text;
				kal.wzor = this.wzorcowyCheckBox.Checked;
        if (systemczasupracyCombo.SelectedValue == null || systemczasupracyCombo.SelectedValue.ToString().Length < 1)
				{
					OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP018("SYSTEM CZASU PRACY"));
					return false;
				}
				// Only the first character of the selected Symbol is stored; a Symbol "AB" would
				// be saved as 'A'.
				kal.systemCzasuPracy = systemczasupracyCombo.SelectedValue.ToString()[0];

				if (jednokresuCombo.SelectedValue == null || jednokresuCombo.SelectedValue.ToString().Length < 1)
				{
					OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP018("JEDNOSTKA OKRESU ROZLICZENIOWEGO"));
					return false;
				}
				norma.jednOkresuRoz = jednokresuCombo.SelectedValue.ToString()[0];
				// The "0" prefix lets empty text parse: " 3 " is trimmed to "3" and gives "03",
				// which is 3, and "" gives "0".
				norma.dlugoscOkresuRoz = Convert.ToInt32("0" + this.dlugokresuNumbers.Text.Trim());

				if (dzienwolnyCombo.SelectedValue == null)
				{
					OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP018("WOLNY DZIEŃ TYGODNIA"));
					return false;
				}
				norma.wolnyDT = Convert.ToInt32(this.dzienwolnyCombo.SelectedValue.ToString());

        // The norms are converted from the displayed HH:MM text, not from the ValueXKP property.
        norma.srNorDobPelnyWym = XKPMaskTextBox.TimeHHMMStringToDecimal(normapodstdobXkpMask.Text);
        norma.maxNorDobPelnyWym = XKPMaskTextBox.TimeHHMMStringToDecimal(normamaxdobXkpMask.Text);
        norma.maxNorTygPelnyWym = XKPMaskTextBox.TimeHHMMStringToDecimal(normamaxtygXkpMask.Text);
        norma.srNorTygPelnyWym = XKPMaskTextBox.TimeHHMMStringToDecimal(normasredtygXkpMask.Text);
        norma.odpoczynekDob = XKPMaskTextBox.TimeHHMMStringToDecimal(normaodpoczdobXkpMask.Text);
        norma.odpoczynekTyg = XKPMaskTextBox.TimeHHMMStringToDecimal(normaodpocztygXkpMask.Text);

				norma.cyklDniRob = Convert.ToInt32("0" + this.dniroboczeNumbers.Text.ToString());
        norma.cyklDniWolne = Convert.ToInt32("0" + this.dniwolneNumbers.Text.ToString());

				// When the date field is cleared, Value is read as it stands; a conversion error
				// lands in the catch below.
				kal.doDnia = this.aktywnydoDate.Value;

			}
			catch (Exception)
			{
				OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP008("CHARAKTERYSTYKA KALENDARZA"));
				return false;
			}
			this.returnKPSlKalen = kal;
			this.returnKPKalenNorRok = norma;
			return true;
		}

    /// <summary>
    /// Sends returnKPSlKalen and returnKPKalenNorRok to the controller. Only if the database save
    /// succeeds are they stored in the dataset and the grid moved. Layout is suspended throughout
    /// and resumed on both paths.
    /// </summary>
    private bool ZapisDanych()
    {
      bool zapisok = false;
      this.SuspendLayout();
      KPSlKalen kal = this.returnKPSlKalen;
			KPKalenNorRok norma = this.returnKPKalenNorRok;
			KPKalenNorOkres nokres = null;

			if (refCtrl.ZapisanieDanychDoBazy(kal, norma))
			{
				// Tworzenie wzorcowego okresu dla kalendarza wzorcowego
				if (refCtrl.RefKalendarzWzorcowy.Rok > 0 && this.trybPracy==TrybPracyDopiszModyfikujEnum.Dopisz)
				{
					nokres = new KPKalenNorOkres();
					nokres.nrKal = kal.nrKal;
					nokres.czyNDPodstawowa = true;
					nokres.okresNOd = XKPDate.PoczatekRoku(norma.rok);
					nokres.okresNDo = XKPDate.KoniecRoku(norma.rok);
					nokres.okresNormy = 0;
					nokres.rok = norma.rok;
					nokres.UstawNormeWgWzoru(refCtrl.RefKalendarzWzorcowy);
				}
				zapisok = true;
				// Updates the in-memory dataset after the database save, so the grid shows the
				// change without a reload.
				refCtrl.ZapamietanieDanychDataSet(kal, norma);
				if (this.trybPracy == TrybPracyDopiszModyfikujEnum.Dopisz) refCtrl.ZapamietanieDanychDataSet(nokres, true);
				// MoveLast points at the last row; buttonOK_Click then repositions the grid on the
				// saved calendar's number.
				this.bindingSource.MoveLast();
      }
			else OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP020("CHARAKTERYSTYKA KALENDARZA"));

      this.ResumeLayout();
      return zapisok;
		}
    #endregion
								
		#region TRYBY PRACY
		private void KontrolkiWylaczDataBindings()
		{
			GroupBoxAutomation.WylaczDataBindings(this.groupAktywny);
			GroupBoxAutomation.WylaczDataBindings(this.groupOkresRozliczeniowy);
			GroupBoxAutomation.WylaczDataBindings(this.groupNormy);
			GroupBoxAutomation.WylaczDataBindings(this.groupOpisSymbolu);
		}
		/// <summary>
		/// Applied to all four Charakterystyka groups; other pages are not touched.
		/// </summary>
		private void KontrolkiReadOnly(bool czyreadonly)
		{
			GroupBoxAutomation.WszystkieKontrolkiReadOnly(this.groupOpisSymbolu, czyreadonly);
			GroupBoxAutomation.WszystkieKontrolkiReadOnly(this.groupAktywny, czyreadonly);
			GroupBoxAutomation.WszystkieKontrolkiReadOnly(this.groupOkresRozliczeniowy, czyreadonly);
			GroupBoxAutomation.WszystkieKontrolkiReadOnly(this.groupNormy, czyreadonly);
		}
		
		/// <summary>
		/// Hides the browse OK button, locks the browse buttons and shows the edit OK/Anuluj pair.
		/// </summary>
		private void PrzyciskiInfraButtonsEDYCJA()
		{
			buttonOK.Visible = false;
			this.DisablePanelInfraButtons();
      this.panelOKAnuluj.Visible = true;
		}

		/// <summary>
		/// Runs on every return to browse mode, so the OK visibility set here replaces any value
		/// set earlier by WywolanieInfraMenu or Szukaj.
		/// </summary>
		private void PrzyciskiInfraButtonsDATASHOW()
		{
			buttonOK.Visible = false;
			EnablePanelInfraButtons();
      this.panelOKAnuluj.Visible = false;
      if (refCtrl.TrybPracySlownika >= Infra.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.PelnaObsluga)
      {
        buttonOK.Visible = true;
      }
		}
		/// <summary>
		/// The tab pages call this with (true, false). Zmien stays enabled whatever the arguments,
		/// because on the norms page it starts norm editing.
		/// </summary>
		private void PrzyciskiModyfikacjiSlownika_ZmienEnabled(bool visible, bool enable)
		{
			buttonUsun.Enabled = buttonKopiuj.Enabled = buttonDopisz.Enabled = buttonBlokuj.Enabled = enable;
			buttonUsun.Visible = buttonKopiuj.Visible = buttonDopisz.Visible = buttonBlokuj.Visible = visible;
			this.buttonZmien.Enabled = true;
		}
		/// <summary>
		/// Removes the bindings before writing to the controls, so defaults and typed values belong
		/// to the controls alone. It also disables the grid and the year box, so the row and year
		/// the save will use cannot change mid-edit. Any exception falls back to browse mode.
		/// </summary>
		private void KontrolkiTrybEDYCJA()
		{
			try 
			{ 
				KontrolkiWylaczDataBindings();
				KontrolkiSetEnabled();

        KontrolkiReadOnly(false);
        this.grid.SuspendLayout();
        this.grid.Enabled = false;
				this.groupRok.Enabled = false;
				
				this.PrzyciskiInfraButtonsEDYCJA();

				// Defaults for a new calendar: normal system, one month as the settlement period,
				// Saturday off, 8 h daily and 40 h weekly. The template flag is set only when no
				// template calendar exists.
				if (this.trybPracy == TrybPracyDopiszModyfikujEnum.Dopisz)
				{
					this.KontrolkiCzyszczenieZawartosci();
          this.wzorcowyCheckBox.Checked = (refCtrl.RefKalendarzWzorcowy.RefKPSlKalen == null);
					this.systemczasupracyCombo.SelectedValue = SystemCzasuPracy.Normalny.Symbol;
					this.jednokresuCombo.SelectedValue = JednostkaOkresu.Miesiac.Symbol;
					this.dlugokresuNumbers.Text = "1";
					this.dzienwolnyCombo.SelectedValue = DniTygodniaPL.Sobota.SymbolIndex;
					this.normamaxdobXkpMask.ValueXKP = this.normapodstdobXkpMask.ValueXKP = 8d;
					this.normamaxtygXkpMask.ValueXKP = this.normasredtygXkpMask.ValueXKP = 40d;
					// For years before 2004 both rest norms are 0. Otherwise daily rest is 11 h,
					// or equals the basic daily norm under the Rownowazny system, and weekly rest
					// is 35 h. For example, year 2010 with the normal system gives 11 and 35.
					if (this.rokNumeric.Value < 2004)
					{
						this.normaodpocztygXkpMask.ValueXKP = this.normaodpoczdobXkpMask.ValueXKP = 0;
					}
					else
					{
						this.normaodpoczdobXkpMask.ValueXKP = (this.systemczasupracyCombo.SelectedValue.ToString() == SystemCzasuPracy.Rownowazny.Symbol) ? this.normapodstdobXkpMask.ValueXKP : 11d;
						this.normaodpocztygXkpMask.ValueXKP = 35d;
					}
					this.dniroboczeNumbers.Text = this.dniwolneNumbers.Text = "0";
				}

				// Key events are suppressed in the extender while editing; KontrolkiTrybDATASHOW
				// restores them.
				this.infraFormExtender.SupressKeyEvents = true;

        this.kontrolkiTrybEDYCJA = true;
				this.nazwaText.Select();
				this.PerformLayout();

        // Each entry into edit mode adds this handler and each return to browse mode removes one,
        // so Escape cancels only while editing.
        this.KeyPress += new KeyPressEventHandler(KPSlKalendarze_KeyPress);
			}
			catch
			{
        this.KontrolkiTrybDATASHOW();
			}
		}

    private void KPSlKalendarze_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Character 27 is Escape; it runs the same path as the Anuluj button.
      if (e.KeyChar == 27) this.buttonAnuluj_Click(this, null);
    }

		/// <summary>
		/// Clears the error marks left by the validators, makes the editors read-only and binds
		/// them to the current row again. The grid and year box are enabled last, and
		/// kontrolkiTrybEDYCJA is reset so tab switching is allowed again.
		/// </summary>
		private void KontrolkiTrybDATASHOW()
		{
      this.tabpageCharakterystyka.SuspendLayout();

      this.nazwaText._ClearErrors();
      this.systemczasupracyCombo._ClearErrors();
      this.jednokresuCombo._ClearErrors();
      this.dlugokresuNumbers._ClearErrors();
      this.dzienwolnyCombo._ClearErrors();
      this.normapodstdobXkpMask._ClearErrors();
      this.normamaxdobXkpMask._ClearErrors();
      this.normamaxtygXkpMask._ClearErrors();
      this.normasredtygXkpMask._ClearErrors();

			this.PrzyciskiInfraButtonsDATASHOW();
			KontrolkiReadOnly(true);
			KontrolkiDataBindings();
			KontrolkiSetEnabled();
			
			this.KeyPress -= new KeyPressEventHandler(KPSlKalendarze_KeyPress);
			this.infraFormExtender.SupressKeyEvents = false;
      this.tabpageCharakterystyka.ResumeLayout(true);

      this.groupRok.Enabled = true;
      this.grid.Enabled = true;
			this.grid.ResumeLayout();

      this.kontrolkiTrybEDYCJA = false;
		}

		/// <summary>
		/// Mask boxes are re-enabled after every mode change and when the form is shown.
		/// </summary>
		private void KontrolkiSetEnabled()
		{
			this.normamaxdobXkpMask.Enabled = true;
			this.normamaxtygXkpMask.Enabled = true;
			this.normaodpoczdobXkpMask.Enabled = true;
			this.normaodpocztygXkpMask.Enabled = true;
			this.normapodstdobXkpMask.Enabled = true;
			this.normasredtygXkpMask.Enabled = true;
		}
		#endregion

    #region PRZELICZENIA, METODY POMOCNICZE				
    /// <summary>
    /// Refreshes returnKPSlKalen and returnKPKalenNorRok from the current grid row and the selected
    /// year, and returns whether that worked. With no current row it shows a message and returns
    /// false. The norm row is looked up by (nrKal, year) converted to Int16; for example calendar
    /// 12 in 2024 calls FindByNrKalRok(12, 2024). A number above 32767 throws in Convert.ToInt16
    /// and lands in the catch.
    /// </summary>
    private bool PrzeksztalcenieDoKPSlKalen()
    {
      DataRow slowniknonpracy = null;
      try
      {
        slowniknonpracy = ((DataRowView)this.bindingSource.Current).Row;
      }
      catch { }

      if (slowniknonpracy == null)
      {
				OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP015(""));
        return false;
      }

			KPKALENDDataSet.KPSlKalenDataTable kpslkalen = refCtrl.RefKPKALENDDataSet.KPSlKalen;
			KPKALENDDataSet.KPKalenNorRokDataTable kpkalennorrok = refCtrl.RefKPKALENDDataSet.KPKalenNorRok;

      try
      {
        returnKPSlKalen = KPSlKalen.DataRow2KPSlKalen(slowniknonpracy);
				returnKPKalenNorRok = KPKalenNorRok.DataRow2KPKalenNorRok(kpkalennorrok.FindByNrKalRok( Convert.ToInt16(returnKPSlKalen.nrKal), Convert.ToInt16(this.rokNumeric.Value) ));
      }
      catch
      {
        // On failure only returnKPSlKalen is cleared; returnKPKalenNorRok keeps its earlier value.
        returnKPSlKalen = null;
        return false;
      }
      return true;
    }

    /// <summary>
    /// Period 0 selects the company period and the "all items" radio. Any other id loads that
    /// period and checks the "active" radio, whose CheckedChanged handler refilters the grid.
    /// </summary>
    private void UstalOkresObrachunkowy(int okresobrach)
    {
      if (okresobrach == 0)
			{
				xokres = CntrlXOkresy.okresFirmy;
				wszystkiepozycjeRadio.Checked = true;
			}
			else
			{
				xokres = XOkresy.DajXOkres(okresobrach);
				aktywnewokresieRadio.Checked = true;
			}
    }

    /// <summary>
    /// Rebinds the grid, selects the requested calendar if one is given, then sets the year, which
    /// refilters through rokNumeric_ValueChanged only if the value actually changes. A year below
    /// DataMinimalna.Year, such as the 0 passed by WywolanieInfraMenu, is replaced by the start
    /// year of the company period. The dialog then runs modally, and an exception thrown from it is
    /// shown as a message.
    /// </summary>
    private void OtworzOkno(int rok, int? nrKal, IWin32Window oknoRodzica)
    {
      this.SuspendLayout();
      this.grid.Rebind(true);
      if (nrKal != null)
      {
        this.bindingSource.Position = grid._SzukajWiersza(new string[] { "NrKal", ((int)nrKal).ToString() });
        this.grid.Row = this.bindingSource.Position;
      }
      if (rok < XKPConst.DataMinimalna.Year) 
        this.rokNumeric.Value = CntrlXOkresy.okresFirmy.dataOd.Year;
      else
        this.rokNumeric.Value = rok;
      this.ResumeLayout(true);
      try
      {
        ShowDialog(oknoRodzica);
      }
      catch (Exception e)
      {
        OknaDialogowe.AsteriskSzablon(e.Message);
      }
    }


    /// <summary>
    /// Moves the grid to the row whose NrKal matches returnKPSlKalen; it does nothing when that
    /// field is null.
    /// </summary>
    private void UstawKursorSiatki()
    {
      if (this.returnKPSlKalen == null) return;
			KPKALENDDataSet.KPSlKalenDataTable kpslkalen = refCtrl.RefKPKALENDDataSet.KPSlKalen;
			this.bindingSource.Position = bindingSource.Find(kpslkalen.NrKalColumn.ColumnName, returnKPSlKalen.nrKal);
    }

    /// <summary>
    /// Both filters follow the year: the master uses the dataset's filter string for that year, and
    /// the child uses, for example, "Rok=2024". This keeps the norm fields matched to the year the
    /// grid is showing.
    /// </summary>
    private void WarunkiFiltrowania()
    {
      this.SuspendLayout();
			string filtr = refCtrl.RefKPKALENDDataSet.GetFiltrKalendarzeZRoku(Convert.ToInt32(this.rokNumeric.Value));
			
      this.bindingSource.Filter = filtr;
			this.bindingSourceKPKalenNorRok.Filter = "Rok=" + this.rokNumeric.Value.ToString("0");
      this.ResumeLayout();
    }
    #endregion



    /// <summary>
    /// Steps back, forward and back, so CurrentChanged fires three times. From row 5 it ends on row
    /// 4; from row 0 MovePrevious has no effect, so it ends on row 0.
    /// </summary>
    private void SZTUCZKAx()
    {
      bindingSource.MovePrevious();
      bindingSource.MoveNext();
      bindingSource.MovePrevious();
    }

    #region INTERFEJSY
		/// <summary>
		/// Wywołanie okna w trybie umożliwającym wybór jednostki.
		/// </summary>
		/// <param name="okresobrach">id okresu obrachunkowego. 0 = okres firmy</param>
		public void WywolanieInfraMenu(int okresobrach, IWin32Window oknoRodzica)
		{
			// Visibility depends on the dictionary mode and on permissions. In Pomoc mode every
			// modifying button is hidden. The OK button is shown outside full mode, until
			// KontrolkiTrybDATASHOW sets it again.
			this.UstalOkresObrachunkowy(okresobrach);

			this.buttonOK.Visible = refCtrl.TrybPracySlownika != Infra.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.PelnaObsluga;
			this.buttonDopisz.Visible = refCtrl.TrybPracySlownika != Infra.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.Pomoc && KPUprawnienia.CZASPRACY_KALEN_NOWY(refCtrl.UprawnieniaOperatora);
			this.buttonZmien.Visible = refCtrl.TrybPracySlownika != Infra.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.Pomoc && KPUprawnienia.CZASPRACY_KALEN_ZMIANA(refCtrl.UprawnieniaOperatora);
			this.buttonBlokuj.Visible = refCtrl.TrybPracySlownika != Infra.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.Pomoc && KPUprawnienia.CZASPRACY_KALEN_ZMIANA(refCtrl.UprawnieniaOperatora);
			this.buttonUsun.Visible = refCtrl.TrybPracySlownika != Infra.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.Pomoc && KPUprawnienia.CZASPRACY_KALEN_USUN(refCtrl.UprawnieniaOperatora);
      this.buttonKopiuj.Visible = refCtrl.TrybPracySlownika != Infra.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.Pomoc && KPUprawnienia.CZASPRACY_KALEN_NOWY(refCtrl.UprawnieniaOperatora);
			
			// Year 0 makes OtworzOkno fall back to the company period's start year.
			this.OtworzOkno(0, null, oknoRodzica);
		}

    /// <summary>
    /// Factory for the form; the constructor already runs browse mode, so the result is ready for
    /// WywolanieInfraMenu or Szukaj.
    /// </summary>
    public static KPSlKalendarze InitKPSlKalendarze(CtrlKPKalendarze ref_ctrl)
		{
      KPSlKalendarze fm = new KPSlKalendarze(ref_ctrl);
      fm.Text = "Kalendarze";
      return fm;
		}

    /// <summary>
    /// Lookup mode: OK is the accept button, so Enter confirms a row. BtnOk_Click sets
    /// DialogResult.OK only when the current row converts. Any other way of closing returns null;
    /// otherwise the calendar of the row under the cursor is returned.
    /// </summary>
    internal KPSlKalen Szukaj(int rok, int? nrKal, IWin32Window oknoRodzica)
    {
      this.buttonOK.Visible = true;
      this.AcceptButton = this.buttonOK;
      this.ShowInTaskbar = false;
      this.OtworzOkno(rok, nrKal, oknoRodzica);
      this.AcceptButton = null;
      if (this.DialogResult != DialogResult.OK)
      {
        returnKPSlKalen = null;
      }
      return returnKPSlKalen;
    }
    #endregion

    #region EVENTS
    /// <summary>
    /// Dates below DataMinimalna are treated as empty by marking the value as DB null.
    /// </summary>
    private void aktywnydoDate_ValueChanged(object sender, EventArgs e)
    {
      if (aktywnydoDate.Value < XKPConst.DataMinimalna) aktywnydoDate.ValueIsDbNull = true;
    }

    /// <summary>
    /// A null value passes through unchanged; only DBNull is converted.
    /// </summary>
    private void secure_BindingFormatting(object sender, ConvertEventArgs e)
    {
      if (e.Value == null) return;
      if (e.Value.GetType() == typeof(System.DBNull)) e.Value = null;
    }
    
    /// <summary>
    /// After the form appears, focus moves to the grid and its row is synced with
    /// bindingSource.Position, which OtworzOkno may have changed before showing.
    /// </summary>
    private void KPSlKalendarze_Shown(object sender, EventArgs e)
    {
      this.grid.PerformLayout();
      this.grid.Select();
      this.KontrolkiSetEnabled();
      this.grid.Row = bindingSource.Position;
    }

		/// <summary>
		/// Fills the status strip with the last update date and operator of the current row, and
		/// blanks both when there is no row or it cannot be converted. It also replaces
		/// returnKPSlKalen on every row change, which is the value tabOpis_Selecting passes to the
		/// views; returnKPKalenNorRok is not refreshed here.
		/// </summary>
		private void bindingSource_CurrentChanged(object sender, System.EventArgs e)
		{
      bool slownikOK = true;
      DataRow slowniknonpracy = null;
      try
      {
        slowniknonpracy = ((DataRowView)this.bindingSource.Current).Row;
        if (slowniknonpracy == null) slownikOK = false;
      }
      catch { slownikOK = false; }
      
      if (slownikOK)
      {
        try
        {
          returnKPSlKalen = KPSlKalen.DataRow2KPSlKalen(slowniknonpracy);
        }
        catch { slownikOK = false; }
      }

      if (slownikOK)
      {
        statusDataAktualizacji.Text = returnKPSlKalen.dataCzas.ToShortDateString();
        statusOperator.Text = refCtrl.UprawnieniaOperatora.DajOpisUzytkownika(returnKPSlKalen.oper);
      }
      else
      {
        statusDataAktualizacji.Text = statusOperator.Text = "";
      }
		}

    /// <summary>
    /// After refiltering, the year is passed only to the view on the visible tab. The other view
    /// receives it in tabOpis_Selecting when its page is opened.
    /// </summary>
    private void rokNumeric_ValueChanged(object sender, EventArgs e)
    {
      this.WarunkiFiltrowania_Changed(sender, e);
      if (tabOpis.SelectedTab == this.tabpageNormyDobowe)
        kontrolkaOkresyView.Rok = Convert.ToInt32(rokNumeric.Value);
      else if (tabOpis.SelectedTab == this.tabpageRozklad)
        kontrolkaRozkladView.Rok = Convert.ToInt32(rokNumeric.Value);
    }

		private void WarunkiFiltrowania_Changed(object sender, System.EventArgs e)
		{
			this.WarunkiFiltrowania();
			this.grid.Select();
		}

    /// <summary>
    /// Closes the dialog with OK only when the current row converts, so Szukaj returns a calendar
    /// from that row.
    /// </summary>
    private void BtnOk_Click(object sender, System.EventArgs e)
    {
      if (this.PrzeksztalcenieDoKPSlKalen())
      {
        this.DialogResult = DialogResult.OK;
        this.Close();
      }
    }

    /// <summary>
    /// Only the Charakterystyka page can add. The template year is reset and then loaded for the
    /// selected year before entering edit mode, because ZapisDanych and the template checkbox
    /// default read it. On other pages the edit and browse button states are applied back to back,
    /// which ends in browse mode.
    /// </summary>
    private void btnDopisz_Click(object sender, EventArgs e)
    {
      this.SuspendLayout();
      if (this.tabOpis.SelectedTab == this.tabpageCharakterystyka)
      {
        trybPracy = TrybPracyDopiszModyfikujEnum.Dopisz;
        this.refCtrl.RefKalendarzWzorcowy.ResetWzorcowyRok();
        this.refCtrl.RefKalendarzWzorcowy.UstawWzorcowyRok(Convert.ToInt16(this.rokNumeric.Value));
        
        this.KontrolkiTrybEDYCJA();
      }
      else
      {
        this.PrzyciskiInfraButtonsEDYCJA();
        this.panelOKAnuluj.Visible = false;

        if (this.tabOpis.SelectedTab == this.tabpageNormyDobowe)
        {
        }
        else if (this.tabOpis.SelectedTab == this.tabpageRozklad)
        {
        }

        this.PrzyciskiInfraButtonsDATASHOW();
      }
      this.ResumeLayout(true);
    }

    /// <summary>
    /// On Charakterystyka this clears the template year and edits the current row in Modyfikuj
    /// mode. On the norms page norm editing is delegated to the view. On the Rozklad page the
    /// button states end back in browse mode.
    /// </summary>
    private void btnZmien_Click(object sender, System.EventArgs e)
    {
      this.SuspendLayout();

      if (this.tabOpis.SelectedTab == this.tabpageCharakterystyka)
      {
        refCtrl.RefKalendarzWzorcowy.ResetWzorcowyRok();
        trybPracy = TrybPracyDopiszModyfikujEnum.Modyfikuj;
        
        this.KontrolkiTrybEDYCJA();
        this.PrzyciskiInfraButtonsEDYCJA();
        this.nazwaText.Select();
      }
			else if (this.tabOpis.SelectedTab == this.tabpageNormyDobowe)
			{
				kontrolkaOkresyView.Polecenie_EdycjaNorm();
			}
      else
      {
        this.PrzyciskiInfraButtonsEDYCJA();
        this.panelOKAnuluj.Visible = false;
        
        if (this.tabOpis.SelectedTab == this.tabpageRozklad)
        {
        }
        
        this.PrzyciskiInfraButtonsDATASHOW();
      }
      this.ResumeLayout(true);
    }

		/// <summary>
		/// Deleting works only from the Charakterystyka page and stops at the first failed check.
		/// The row must convert, and DoDnia must be set past DataMinimalna. Its year must be before
		/// the company period's start year: with a period starting in 2024, 2023-12-31 passes and
		/// 2024-03-01 is rejected. The controller must return a table, and that table must be
		/// empty. Only then is the user asked to confirm.
		/// </summary>
		private void btnUsun_Click(object sender, System.EventArgs e)
		{
			if (this.tabOpis.SelectedTab == this.tabpageCharakterystyka)
			{
				trybPracy = TrybPracyDopiszModyfikujEnum.Przegladanie;
				
				if (!PrzeksztalcenieDoKPSlKalen()) return;
				
				if (returnKPSlKalen.doDnia < XKPConst.DataMinimalna.AddDays(1) )
				{
					OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKPSlowniki.XKPSL002);
					return;
				}

				if (returnKPSlKalen.doDnia.Year >= CntrlXOkresy.okresFirmy.dataOd.Year )
				{
					OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP028("kalendarza"));
					return;
				}

				DataTable okresywaznosci = refCtrl.OkresyWaznosciKalendarzaKPKHP(returnKPSlKalen.nrKal, returnKPSlKalen.doDnia);

				if (okresywaznosci == null)
				{
					OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP029("USUWANIE DEFINICJI KALENDARZA"));
					return;
				}
        
      	if (okresywaznosci!=null && okresywaznosci.Rows.Count > 0)
				{
          DateTime krok = returnKPSlKalen.doDnia;
					OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKPSlowniki.XKPSL001(returnKPSlKalen.nrKal, krok.AddDays(0)));
					return;
				}

				if (OknaDialogowe.QuestionSzablon("Czy decydujesz się usunąć definicje kalendarza: \nnr " + returnKPSlKalen.nrKal.ToString() + " " + returnKPSlKalen.nazwaSkr + " ?") != DialogResult.Yes) return;

        // USUWANIE Z KALENDARZA, GENDROWANIE, PODSUMOWANIA
        if (this.refCtrl.UsunPelnaDefKalen(this.returnKPSlKalen))
        {
				  // After a successful delete the cursor moves one row back.
				  bindingSource.MovePrevious();
          OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKPSlowniki.XKPSL003);
        }
        else
        {
          OknaDialogowe.WarningSzablon(KomunikatyXINFRA.XKP.XKP019("DEFINICJA KALENDARZA"));
        }
			}
			else
			{
			}
		}

    /// <summary>
    /// Opens the blocking dialog for the current calendar with this form as owner; the row must
    /// convert first.
    /// </summary>
    private void buttonBlokuj_Click(object sender, EventArgs e)
    {
      if (!PrzeksztalcenieDoKPSlKalen()) return;
      this.SuspendLayout();
      trybPracy = TrybPracyDopiszModyfikujEnum.Przegladanie;
      KPSlKalendarzeBlokuj ctrlblokuj = new KPSlKalendarzeBlokuj(this.refCtrl);
      ctrlblokuj.OtworzOkno(this, this.returnKPSlKalen);
      this.ResumeLayout();
    }

    /// <summary>
    /// Creates a new calendar from the current one. The number is set to 0, the name gets the
    /// "KOPIA " prefix, and the template flag and both dates are cleared. Because trybPracy is
    /// Przegladanie, ZapisDanych builds no template period. If the save succeeds, the norm periods
    /// are copied from the old number to returnKPSlKalen.nrKal as read after ZapisDanych, and the
    /// schedule is generated for the whole year.
    /// </summary>
    private void buttonKopiuj_Click(object sender, EventArgs e)
    {
      if (!PrzeksztalcenieDoKPSlKalen()) return;
			trybPracy = TrybPracyDopiszModyfikujEnum.Przegladanie;
			if (OknaDialogowe.QuestionSzablon("Czy skopiować kalendarz nr " + returnKPSlKalen.nrKal.ToString() + " " + returnKPSlKalen.nazwaSkr + " do nowej definicji ?") != DialogResult.Yes)
				return;

      this.refCtrl.RefKalendarzWzorcowy.ResetWzorcowyRok();

			int nrKalOld = returnKPSlKalen.nrKal;
      
      returnKPSlKalen.nrKal = 0;
			returnKPSlKalen.nazwaSkr = "KOPIA " + returnKPSlKalen.nazwaSkr;
			// The name is capped at 35 characters, the same limit as nazwaText: a 33-character
			// name becomes 39 characters with the prefix and is cut to 35.
			returnKPSlKalen.nazwaSkr = returnKPSlKalen.nazwaSkr.Substring(0, Math.Min(returnKPSlKalen.nazwaSkr.Length,35)  );
			returnKPSlKalen.wzor = false;
      returnKPSlKalen.odDnia = XKPConst.DataMinimalna;
      returnKPSlKalen.doDnia = XKPConst.DataMinimalna;

			returnKPKalenNorRok.nrKal = 0;
			int rokdef = returnKPKalenNorRok.rok;
      if (this.ZapisDanych())
			{
				refCtrl.KopiowanieOkresyNorm(nrKalOld, returnKPSlKalen.nrKal);
				refCtrl.KPKalenRozkladGeneruj(rokdef, returnKPSlKalen.nrKal, XKPDate.PoczatekRoku(rokdef), XKPDate.KoniecRoku(rokdef), true, true);
			}
    }

    private void btnDrukuj_Click(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// The edit OK button. On Charakterystyka it validates, builds the objects and saves; only a
    /// successful save returns to browse mode and moves the grid to the saved calendar's number. On
    /// the norms page saving is delegated to the view.
    /// </summary>
    private void buttonOK_Click(object sender, System.EventArgs e)
    {						
      if (this.tabOpis.SelectedTab == this.tabpageCharakterystyka)
      {
        if (!this.infraFormExtender.Validate()) return;
        if (this.NoweWartosciCharakterystyka())
        {
          if (!ZapisDanych()) return;
          KontrolkiTrybDATASHOW();
          grid.Row = grid._SzukajWiersza(new string[] { refCtrl.RefKPKALENDDataSet.KPSlKalen.NrKalColumn.ColumnName, returnKPSlKalen.nrKal.ToString() });
        }
      }
			else if (this.tabOpis.SelectedTab == this.tabpageNormyDobowe)
			{
				kontrolkaOkresyView.Polecenie_ZapisNorm();
			}
    }

    /// <summary>
    /// Clearing and then returning to browse mode throws away the typed values; rebinding shows the
    /// current row again.
    /// </summary>
    private void buttonAnuluj_Click(object sender, EventArgs e)
		{
			if (this.tabOpis.SelectedTab == this.tabpageCharakterystyka)
			{
				KontrolkiCzyszczenieZawartosci();
				KontrolkiTrybDATASHOW();
			}
			else if (this.tabOpis.SelectedTab == this.tabpageNormyDobowe)
			{
				kontrolkaOkresyView.Polecenie_PrzegladanieNorm();
			}
		}

    /// <summary>
    /// Runs before a page becomes visible. It hands the view its calendar number (bound to NrKal,
    /// and set from returnKPSlKalen) and the year, then adds the view to the page. On the norms
    /// page the modification buttons stay visible but disabled. On the Rozklad page the schedule
    /// buttons replace the main button panel, sized to fit them.
    /// </summary>
    private void tabOpis_Selecting(object sender, TabControlCancelEventArgs e)
    {
			if (e.TabPage == this.tabpageNormyDobowe)
			{
				kontrolkaOkresyView.Polecenie_PrzegladanieNorm();
				kontrolkaOkresyView.DataBindings.Clear();
				kontrolkaOkresyView.DataBindings.Add("NrKal", this.bindingSource, refCtrl.RefKPKALENDDataSet.KPSlKalen.NrKalColumn.ColumnName);
				kontrolkaOkresyView.Rok = Convert.ToInt32(rokNumeric.Value);
        kontrolkaOkresyView.NrKal = returnKPSlKalen.nrKal;
        e.TabPage.Controls.Add(kontrolkaOkresyView);

        PrzyciskiModyfikacjiSlownika_ZmienEnabled(true, false);
        kontrolkaOkresyView.TrybEdycjaNormChanged += new EventHandler(this.kontrolkaOkresyView_TrybEdycjaNormChanged);

			}
			else if (e.TabPage == this.tabpageRozklad)
			{
				kontrolkaRozkladView.DataBindings.Clear();
				kontrolkaRozkladView.DataBindings.Add("NrKal", this.bindingSource, refCtrl.RefKPKALENDDataSet.KPSlKalen.NrKalColumn.ColumnName);
				kontrolkaRozkladView.Rok = Convert.ToInt32(rokNumeric.Value);
        kontrolkaRozkladView.NrKal = returnKPSlKalen.nrKal;
        e.TabPage.Controls.Add(kontrolkaRozkladView);


        panelDopiszZmienUsun.Visible = false;
        panelRozkladViewButtons.Visible = true;
        panelRozkladViewButtons.MinimumSize = buttonsRozkladView.Size;
        panelRozkladViewButtons.Size = panelRozkladViewButtons.MinimumSize;
			}
			// Re-reads the current row, so the new view bindings and the button Enabled formatters
			// are evaluated for the newly selected page.
			this.bindingSource.ResetBindings(false);
    }

    /// <summary>
    /// Leaving the Charakterystyka or norms page is cancelled while it is being edited. Otherwise
    /// the view of the page being left is unbound and removed, and the handler or button changes
    /// made on selection are undone.
    /// </summary>
    private void tabOpis_Deselecting(object sender, System.Windows.Forms.TabControlCancelEventArgs e)
    {
      if ((this.tabOpis.SelectedTab == this.tabpageCharakterystyka && this.kontrolkiTrybEDYCJA) ||
          (this.tabOpis.SelectedTab == this.tabpageNormyDobowe && kontrolkaOkresyView.TrybEDYCJANORM)
        )
      {
        e.Cancel = true;
			}
			else if (e.TabPage == this.tabpageNormyDobowe)
			{
				kontrolkaOkresyView.DataBindings.Clear();
				if (e.TabPage.Controls.Contains(kontrolkaOkresyView)) e.TabPage.Controls.Remove(kontrolkaOkresyView);
        kontrolkaOkresyView.TrybEdycjaNormChanged -= new EventHandler(this.kontrolkaOkresyView_TrybEdycjaNormChanged);
        PrzyciskiModyfikacjiSlownika_ZmienEnabled(true, true);
			}
			else if (e.TabPage == this.tabpageRozklad)
			{
        kontrolkaRozkladView.DataBindings.Clear();
				if (e.TabPage.Controls.Contains(kontrolkaRozkladView)) e.TabPage.Controls.Remove(kontrolkaRozkladView);

        panelRozkladViewButtons.Visible = false;
        panelDopiszZmienUsun.Visible = true;
			}
    }

		/// <summary>
		/// While norms are being edited, the grid, year box and browse buttons are locked. When
		/// editing ends they are unlocked, and the modification buttons go back to disabled as the
		/// norms page expects.
		/// </summary>
		private void kontrolkaOkresyView_TrybEdycjaNormChanged(object sender, System.EventArgs e)
		{
			if (kontrolkaOkresyView.TrybEDYCJANORM)
			{
				grid.SuspendLayout();
				grid.Enabled = false;
				groupRok.Enabled = false;
				PrzyciskiInfraButtonsEDYCJA();
			}
			else
			{
				grid.ResumeLayout();
				grid.Enabled = true;
				groupRok.Enabled = true;
				PrzyciskiInfraButtonsDATASHOW();
        PrzyciskiModyfikacjiSlownika_ZmienEnabled(true, false);
			}
		}

		/// <summary>
		/// On the norms and Rozklad pages the button keeps its current state, so the disabled state
		/// from PrzyciskiModyfikacjiSlownika_ZmienEnabled is not overridden. On Charakterystyka,
		/// for a Boolean target and a DateTime or DBNull value, the button is enabled only with the
		/// change permission and when DoDnia is empty or exactly DataMinimalna. Any other type
		/// leaves the value unconverted.
		/// </summary>
		private void ButtonBlokujEnableDisable(object sender, ConvertEventArgs cevent)
		{
			if (this.tabOpis.SelectedTab == this.tabpageNormyDobowe || this.tabOpis.SelectedTab == tabpageRozklad)
			{
				cevent.Value = this.buttonBlokuj.Enabled;
			}
			else
			{
				Type desiredType = cevent.DesiredType;
				Type typ = cevent.Value.GetType();
				if (desiredType != typeof(System.Boolean) || (typ != typeof(System.DateTime) && typ != typeof(System.DBNull))) return;
				bool uprawnienia = KPUprawnienia.CZASPRACY_KALEN_ZMIANA(refCtrl.UprawnieniaOperatora);
				cevent.Value = (uprawnienia && (typ == typeof(System.DBNull) || Convert.ToDateTime(cevent.Value) == XKPConst.DataMinimalna));
			}
		}

		/// <summary>
		/// Enabled only with the delete permission and when DoDnia is a date later than
		/// DataMinimalna. This is the opposite DoDnia condition to Blokuj, so for any one row the
		/// two buttons are never both enabled.
		/// </summary>
		private void ButtonUsunEnableDisable(object sender, ConvertEventArgs cevent)
		{
			if (this.tabOpis.SelectedTab == this.tabpageNormyDobowe || this.tabOpis.SelectedTab == tabpageRozklad)
			{
				cevent.Value = this.buttonUsun.Enabled;
			}
			else
			{
				Type desiredType = cevent.DesiredType;
				Type typ = cevent.Value.GetType();
				if (desiredType != typeof(System.Boolean) || (typ != typeof(System.DateTime) && typ != typeof(System.DBNull))) return;
				bool uprawnienia = KPUprawnienia.CZASPRACY_KALEN_USUN(refCtrl.UprawnieniaOperatora);
				cevent.Value = (uprawnienia && (typ != typeof(System.DBNull) && Convert.ToDateTime(cevent.Value) > XKPConst.DataMinimalna));
			}
		}

		/// <summary>
		/// NrKal of the norm row is parsed from text: 12 enables the button when the user has the
		/// right to create calendars, while DBNull gives "", the parse fails, k stays 0, and the
		/// button is disabled.
		/// </summary>
		private void ButtonKopiujEnableDisable(object sender, ConvertEventArgs cevent)
		{
			if (this.tabOpis.SelectedTab == this.tabpageNormyDobowe || this.tabOpis.SelectedTab == tabpageRozklad)
			{
				cevent.Value = this.buttonKopiuj.Enabled;
			}
			else
			{
				Type desiredType = cevent.DesiredType;
				if (desiredType != typeof(System.Boolean)) return;
				bool uprawnienia = KPUprawnienia.CZASPRACY_KALEN_NOWY(refCtrl.UprawnieniaOperatora);
				int k = 0;
				int.TryParse(cevent.Value.ToString(), out k);
				bool rekord = (k > 0);
				cevent.Value = (uprawnienia && rekord);
			}
		}
		#endregion



		#region Windows Forms Designer generated code
		/// <summary>
		/// Standard designer disposal of the component container, then the base Form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KPSlKalendarze));
			this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.kpkalendDataSet = new Infra.XInfra.XKPSlowniki.KPKALENDDataSet();
			this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.statusDataAktualizacjiOpis = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusDataAktualizacji = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusOperatorOpis = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusOperator = new System.Windows.Forms.ToolStripStatusLabel();
			this.grid = new Infra.Formy.InfraTrueDbGrid();
			this.groupRok = new System.Windows.Forms.GroupBox();
			this.linkKopiowanieNowyRok = new System.Windows.Forms.LinkLabel();
			this.rokNumeric = new System.Windows.Forms.NumericUpDown();
			this.labelRok = new System.Windows.Forms.Label();
			this.panelInformacje = new System.Windows.Forms.Panel();
			this.tabOpis = new System.Windows.Forms.TabControl();
			this.tabpageCharakterystyka = new System.Windows.Forms.TabPage();
			this.groupAktywny = new System.Windows.Forms.GroupBox();
			this.aktywnydoDate = new Infra.Formy.InfraDateEdit();
			this.groupNormy = new System.Windows.Forms.GroupBox();
			this.normamaxtygXkpMask = new Infra.XInfra.XKP.Kontrolki.XKPMaskTextBox();
			this.labelNormaMaxTyg = new System.Windows.Forms.Label();
			this.normaodpocztygXkpMask = new Infra.XInfra.XKP.Kontrolki.XKPMaskTextBox();
			this.normaodpoczdobXkpMask = new Infra.XInfra.XKP.Kontrolki.XKPMaskTextBox();
			this.normasredtygXkpMask = new Infra.XInfra.XKP.Kontrolki.XKPMaskTextBox();
			this.normamaxdobXkpMask = new Infra.XInfra.XKP.Kontrolki.XKPMaskTextBox();
			this.normapodstdobXkpMask = new Infra.XInfra.XKP.Kontrolki.XKPMaskTextBox();
			this.label = new System.Windows.Forms.Label();
			this.dniwolneNumbers = new Infra.Formy.NumbersTextBox();
			this.dniroboczeNumbers = new Infra.Formy.NumbersTextBox();
			this.labelCykle = new System.Windows.Forms.Label();
			this.linia = new System.Windows.Forms.GroupBox();
			this.labelNormaOdpoczTyg = new System.Windows.Forms.Label();
			this.labelNormaOdpoczDob = new System.Windows.Forms.Label();
			this.labelNormaSredTyg = new System.Windows.Forms.Label();
			this.labelNormaMaxDob = new System.Windows.Forms.Label();
			this.labelNormaPodstDob = new System.Windows.Forms.Label();
			this.labelDzienWolny = new System.Windows.Forms.Label();
			this.dzienwolnyCombo = new Infra.Formy.InfraCombo();
			this.groupOkresRozliczeniowy = new System.Windows.Forms.GroupBox();
			this.dlugokresuNumbers = new Infra.Formy.NumbersTextBox();
			this.labelJednOkresu = new System.Windows.Forms.Label();
			this.labelDlugOkresu = new System.Windows.Forms.Label();
			this.jednokresuCombo = new Infra.Formy.InfraCombo();
			this.groupOpisSymbolu = new System.Windows.Forms.GroupBox();
			this.labelSystem = new System.Windows.Forms.Label();
			this.systemczasupracyCombo = new Infra.Formy.InfraCombo();
			this.wzorcowyCheckBox = new Infra.Formy.InfraCheckBox();
			this.nazwaText = new Infra.Formy.InfraTextBox();
			this.labelNazwa = new System.Windows.Forms.Label();
			this.tabpageNormyDobowe = new System.Windows.Forms.TabPage();
			this.tabpageRozklad = new System.Windows.Forms.TabPage();
			this.aktywnepozycjeGroup = new System.Windows.Forms.GroupBox();
			this.wszystkiepozycjeRadio = new System.Windows.Forms.RadioButton();
			this.aktywnewokresieRadio = new System.Windows.Forms.RadioButton();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.infraFormExtender = new Infra.Formy.InfraFormExtender(this.components);
			this.panelInfraButtons = new System.Windows.Forms.Panel();
			this.panelRozkladViewButtons = new System.Windows.Forms.Panel();
			this.panelDopiszZmienUsun = new System.Windows.Forms.Panel();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonUsun = new System.Windows.Forms.Button();
			this.buttonZmien = new System.Windows.Forms.Button();
			this.buttonDopisz = new System.Windows.Forms.Button();
			this.buttonBlokuj = new System.Windows.Forms.Button();
			this.buttonKopiuj = new System.Windows.Forms.Button();
			this.filterCheckBox = new Infra.Formy.FilterCheckBox();
			this.panelOKAnuluj = new System.Windows.Forms.Panel();
			this.buttonEdycjaOK = new System.Windows.Forms.Button();
			this.buttonEdycjaAnuluj = new System.Windows.Forms.Button();
			this.infraBindingNavigator = new Infra.Formy.InfraBindingNavigator();
			this.bindingNavigatorAddNewItem = new System.Windows.Forms.ToolStripButton();
			this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
			this.bindingNavigatorDeleteItem = new System.Windows.Forms.ToolStripButton();
			this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
			this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
			this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
			this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
			this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
			this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.bindingSourceKPKalenNorRok = new System.Windows.Forms.BindingSource(this.components);
			this.bindingSourceKPKalenDaty = new System.Windows.Forms.BindingSource(this.components);
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kpkalendDataSet)).BeginInit();
			this.toolStripContainer.BottomToolStripPanel.SuspendLayout();
			this.toolStripContainer.ContentPanel.SuspendLayout();
			this.toolStripContainer.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer.SuspendLayout();
			this.statusStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
			this.groupRok.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rokNumeric)).BeginInit();
			this.panelInformacje.SuspendLayout();
			this.tabOpis.SuspendLayout();
			this.tabpageCharakterystyka.SuspendLayout();
			this.groupAktywny.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.aktywnydoDate)).BeginInit();
			this.groupNormy.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.normamaxtygXkpMask)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.normaodpocztygXkpMask)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.normaodpoczdobXkpMask)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.normasredtygXkpMask)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.normamaxdobXkpMask)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.normapodstdobXkpMask)).BeginInit();
			this.groupOkresRozliczeniowy.SuspendLayout();
			this.groupOpisSymbolu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nazwaText)).BeginInit();
			this.aktywnepozycjeGroup.SuspendLayout();
			this.panelButtons.SuspendLayout();
			this.panelInfraButtons.SuspendLayout();
			this.panelDopiszZmienUsun.SuspendLayout();
			this.panelOKAnuluj.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.infraBindingNavigator)).BeginInit();
			this.infraBindingNavigator.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceKPKalenNorRok)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceKPKalenDaty)).BeginInit();
			this.SuspendLayout();
			// 
			// bindingSource
			// 
			this.bindingSource.DataMember = "KPSlKalen";
			this.bindingSource.DataSource = this.kpkalendDataSet;
			// 
			// kpkalendDataSet
			// 
			this.kpkalendDataSet.DataSetName = "RefKPKALENDDataSet";
			this.kpkalendDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// toolStripContainer
			// 
			// 
			// toolStripContainer.BottomToolStripPanel
			// 
			this.toolStripContainer.BottomToolStripPanel.Controls.Add(this.statusStrip);
			// 
			// toolStripContainer.ContentPanel
			// 
			this.toolStripContainer.ContentPanel.Controls.Add(this.grid);
			this.toolStripContainer.ContentPanel.Controls.Add(this.groupRok);
			this.toolStripContainer.ContentPanel.Controls.Add(this.panelInformacje);
			this.toolStripContainer.ContentPanel.Controls.Add(this.aktywnepozycjeGroup);
			this.toolStripContainer.ContentPanel.Controls.Add(this.panelButtons);
			this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(959, 656);
			this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStripContainer.Location = new System.Drawing.Point(0, 0);
			this.toolStripContainer.Name = "toolStripContainer";
			this.toolStripContainer.Size = new System.Drawing.Size(959, 703);
			this.toolStripContainer.TabIndex = 1;
			this.toolStripContainer.Text = "toolStripContainer1";
			// 
			// toolStripContainer.TopToolStripPanel
			// 
			this.toolStripContainer.TopToolStripPanel.Controls.Add(this.infraBindingNavigator);
			// 
			// statusStrip
			// 
			this.statusStrip.Dock = System.Windows.Forms.DockStyle.None;
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusDataAktualizacjiOpis,
            this.statusDataAktualizacji,
            this.statusOperatorOpis,
            this.statusOperator});
			this.statusStrip.Location = new System.Drawing.Point(0, 0);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.statusStrip.Size = new System.Drawing.Size(959, 22);
			this.statusStrip.TabIndex = 0;
			// 
			// statusDataAktualizacjiOpis
			// 
			this.statusDataAktualizacjiOpis.Name = "statusDataAktualizacjiOpis";
			this.statusDataAktualizacjiOpis.Size = new System.Drawing.Size(143, 17);
			this.statusDataAktualizacjiOpis.Text = "Data ostatniej aktualizacji:";
			// 
			// statusDataAktualizacji
			// 
			this.statusDataAktualizacji.Name = "statusDataAktualizacji";
			this.statusDataAktualizacji.Size = new System.Drawing.Size(122, 17);
			this.statusDataAktualizacji.Text = "statusDataAktualizacji";
			// 
			// statusOperatorOpis
			// 
			this.statusOperatorOpis.Name = "statusOperatorOpis";
			this.statusOperatorOpis.Size = new System.Drawing.Size(72, 17);
			this.statusOperatorOpis.Text = "Wprowadził:";
			// 
			// statusOperator
			// 
			this.statusOperator.Name = "statusOperator";
			this.statusOperator.Size = new System.Drawing.Size(85, 17);
			this.statusOperator.Text = "statusOperator";
			// 
			// grid
			// 
			this.grid._PoziomRozwijaniaAutomatycznego = 0;
			this.grid._RozwijajWiersze = false;
			this.grid._SzukanieInkrementacyjne = true;
			this.grid.DataSource = this.bindingSource;
			this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grid.ExtendRightColumn = true;
			this.grid.GroupByCaption = "Przeciągnij tu kolumnę by grupować po tej kolumnie";
			this.grid.Images.Add(((System.Drawing.Image)(resources.GetObject("grid.Images"))));
			this.grid.Location = new System.Drawing.Point(0, 71);
			this.grid.MaintainRowCurrency = true;
			this.grid.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
			this.grid.Name = "grid";
			this.grid.PreviewInfo.Location = new System.Drawing.Point(0, 0);
			this.grid.PreviewInfo.Size = new System.Drawing.Size(0, 0);
			this.grid.PreviewInfo.ZoomFactor = 75;
			this.grid.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("grid.PrintInfo.PageSettings")));
			this.grid.Size = new System.Drawing.Size(402, 544);
			this.grid.TabIndex = 8;
			this.grid.Text = "infraTrueDbGrid1";
			this.grid.PropBag = resources.GetString("grid.PropBag");
			// 
			// groupRok
			// 
			this.groupRok.Controls.Add(this.linkKopiowanieNowyRok);
			this.groupRok.Controls.Add(this.rokNumeric);
			this.groupRok.Controls.Add(this.labelRok);
			this.groupRok.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupRok.Location = new System.Drawing.Point(0, 35);
			this.groupRok.Name = "groupRok";
			this.groupRok.Size = new System.Drawing.Size(402, 36);
			this.groupRok.TabIndex = 7;
			this.groupRok.TabStop = false;
			// 
			// linkKopiowanieNowyRok
			// 
			this.linkKopiowanieNowyRok.AutoSize = true;
			this.linkKopiowanieNowyRok.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.linkKopiowanieNowyRok.Location = new System.Drawing.Point(128, 15);
			this.linkKopiowanieNowyRok.Name = "linkKopiowanieNowyRok";
			this.linkKopiowanieNowyRok.Size = new System.Drawing.Size(179, 13);
			this.linkKopiowanieNowyRok.TabIndex = 3;
			this.linkKopiowanieNowyRok.TabStop = true;
			this.linkKopiowanieNowyRok.Text = "kopiowanie definicji do nowego roku";
			// 
			// rokNumeric
			// 
			this.rokNumeric.Location = new System.Drawing.Point(61, 11);
			this.rokNumeric.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.rokNumeric.Minimum = new decimal(new int[] {
            1900,
            0,
            0,
            0});
			this.rokNumeric.Name = "rokNumeric";
			this.rokNumeric.Size = new System.Drawing.Size(64, 20);
			this.rokNumeric.TabIndex = 2;
			this.rokNumeric.TabStop = false;
			this.rokNumeric.Value = new decimal(new int[] {
            2000,
            0,
            0,
            0});
			// 
			// labelRok
			// 
			this.labelRok.AutoSize = true;
			this.labelRok.Location = new System.Drawing.Point(23, 15);
			this.labelRok.Name = "labelRok";
			this.labelRok.Size = new System.Drawing.Size(27, 13);
			this.labelRok.TabIndex = 1;
			this.labelRok.Text = "Rok";
			// 
			// panelInformacje
			// 
			this.panelInformacje.Controls.Add(this.tabOpis);
			this.panelInformacje.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelInformacje.Location = new System.Drawing.Point(402, 35);
			this.panelInformacje.Name = "panelInformacje";
			this.panelInformacje.Size = new System.Drawing.Size(557, 580);
			this.panelInformacje.TabIndex = 5;
			// 
			// tabOpis
			// 
			this.tabOpis.Controls.Add(this.tabpageCharakterystyka);
			this.tabOpis.Controls.Add(this.tabpageNormyDobowe);
			this.tabOpis.Controls.Add(this.tabpageRozklad);
			this.tabOpis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabOpis.Location = new System.Drawing.Point(0, 0);
			this.tabOpis.Name = "tabOpis";
			this.tabOpis.SelectedIndex = 0;
			this.tabOpis.Size = new System.Drawing.Size(557, 580);
			this.tabOpis.TabIndex = 0;
			this.tabOpis.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabOpis_Selecting);
			this.tabOpis.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabOpis_Deselecting);
			// 
			// tabpageCharakterystyka
			// 
			this.tabpageCharakterystyka.Controls.Add(this.groupAktywny);
			this.tabpageCharakterystyka.Controls.Add(this.groupNormy);
			this.tabpageCharakterystyka.Controls.Add(this.groupOkresRozliczeniowy);
			this.tabpageCharakterystyka.Controls.Add(this.groupOpisSymbolu);
			this.tabpageCharakterystyka.Location = new System.Drawing.Point(4, 22);
			this.tabpageCharakterystyka.Name = "tabpageCharakterystyka";
			this.tabpageCharakterystyka.Padding = new System.Windows.Forms.Padding(3);
			this.tabpageCharakterystyka.Size = new System.Drawing.Size(549, 554);
			this.tabpageCharakterystyka.TabIndex = 0;
			this.tabpageCharakterystyka.Text = "Charakterystyka";
			this.tabpageCharakterystyka.UseVisualStyleBackColor = true;
			// 
			// groupAktywny
			// 
			this.groupAktywny.Controls.Add(this.aktywnydoDate);
			this.groupAktywny.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupAktywny.Location = new System.Drawing.Point(3, 494);
			this.groupAktywny.Name = "groupAktywny";
			this.groupAktywny.Size = new System.Drawing.Size(543, 57);
			this.groupAktywny.TabIndex = 7;
			this.groupAktywny.TabStop = false;
			this.groupAktywny.Text = "aktywny do dnia";
			// 
			// aktywnydoDate
			// 
			this.aktywnydoDate._NazwaPola = "";
			this.aktywnydoDate._Wymagane = false;
			// 
			// aktywnydoDate.ButtonImages
			// 
			this.aktywnydoDate.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage")));
			// 
			// aktywnydoDate.Calendar
			// 
			this.aktywnydoDate.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};

			this.aktywnydoDate.EmptyAsNull = true;
			this.aktywnydoDate.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortDate;
			this.aktywnydoDate.Location = new System.Drawing.Point(162, 19);
			this.aktywnydoDate.Name = "aktywnydoDate";
			this.aktywnydoDate.Size = new System.Drawing.Size(130, 20);
			this.aktywnydoDate.TabIndex = 0;
			this.aktywnydoDate.Tag = null;
			this.aktywnydoDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
			// 
			// groupNormy
			// 
			this.groupNormy.Controls.Add(this.normamaxtygXkpMask);
			this.groupNormy.Controls.Add(this.labelNormaMaxTyg);
			this.groupNormy.Controls.Add(this.normaodpocztygXkpMask);
			this.groupNormy.Controls.Add(this.normaodpoczdobXkpMask);
			this.groupNormy.Controls.Add(this.normasredtygXkpMask);
			this.groupNormy.Controls.Add(this.normamaxdobXkpMask);
			this.groupNormy.Controls.Add(this.normapodstdobXkpMask);
			this.groupNormy.Controls.Add(this.label);
			this.groupNormy.Controls.Add(this.dniwolneNumbers);
			this.groupNormy.Controls.Add(this.dniroboczeNumbers);
			this.groupNormy.Controls.Add(this.labelCykle);
			this.groupNormy.Controls.Add(this.linia);
			this.groupNormy.Controls.Add(this.labelNormaOdpoczTyg);
			this.groupNormy.Controls.Add(this.labelNormaOdpoczDob);
			this.groupNormy.Controls.Add(this.labelNormaSredTyg);
			this.groupNormy.Controls.Add(this.labelNormaMaxDob);
			this.groupNormy.Controls.Add(this.labelNormaPodstDob);
			this.groupNormy.Controls.Add(this.labelDzienWolny);
			this.groupNormy.Controls.Add(this.dzienwolnyCombo);
			this.groupNormy.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupNormy.Location = new System.Drawing.Point(3, 219);
			this.groupNormy.Name = "groupNormy";
			this.groupNormy.Size = new System.Drawing.Size(543, 275);
			this.groupNormy.TabIndex = 6;
			this.groupNormy.TabStop = false;
			this.groupNormy.Text = "normy dla pełnego wymiaru czasu pracy";
			// 
			// normamaxtygXkpMask
			// 
			this.normamaxtygXkpMask._ErrorText = "Proszę wypełnić poprawną wartością.";
			this.normamaxtygXkpMask._NazwaPola = "maksymalna tygodniowa";
			this.normamaxtygXkpMask._PoleWymagane = false;
			this.normamaxtygXkpMask._PowiekszajPierwszaLitere = false;
			this.normamaxtygXkpMask.EditMask = "00:00";
			this.normamaxtygXkpMask.EmptyText = "00:00";
			this.normamaxtygXkpMask.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
			this.normamaxtygXkpMask.ErrorInfo.ErrorMessageCaption = "Błąd maski";
			this.normamaxtygXkpMask.ErrorInfo.ShowErrorMessage = false;
			this.normamaxtygXkpMask.FormatType = C1.Win.C1Input.FormatTypeEnum.UseEvent;
			this.normamaxtygXkpMask.Location = new System.Drawing.Point(162, 106);
			this.normamaxtygXkpMask.MaskInfo.PromptChar = '0';
			this.normamaxtygXkpMask.Name = "normamaxtygXkpMask";
			this.normamaxtygXkpMask.NullText = "00:00";
			this.normamaxtygXkpMask.Size = new System.Drawing.Size(129, 20);
			this.normamaxtygXkpMask.TabIndex = 20;
			this.normamaxtygXkpMask.Tag = null;
			this.normamaxtygXkpMask.Text = "00:00";
			this.normamaxtygXkpMask.TextDetached = true;
			this.normamaxtygXkpMask.ValueXKP = "00:00";
			this.normamaxtygXkpMask.XKPMask = Infra.XInfra.XKP.Kontrolki.XKPMaskTextBox.XKPMaskEnum.TimeHHMM;
			this.normamaxtygXkpMask.YMDPresentation = new Infra.XInfra.XKP.Kontrolki.PresentationYMD(Infra.XInfra.XKP.Kontrolki.YMD_DescriptionEnum.empty, new Infra.XInfra.XKP.Kontrolki.FigureYMD(false, false, false));
			// 
			// labelNormaMaxTyg
			// 
			this.labelNormaMaxTyg.AutoSize = true;
			this.labelNormaMaxTyg.Location = new System.Drawing.Point(35, 110);
			this.labelNormaMaxTyg.Name = "labelNormaMaxTyg";
			this.labelNormaMaxTyg.Size = new System.Drawing.Size(122, 13);
			this.labelNormaMaxTyg.TabIndex = 33;
			this.labelNormaMaxTyg.Text = "maksymalna tygodniowa";
			// 
			// normaodpocztygXkpMask
			// 
			this.normaodpocztygXkpMask._ErrorText = "Proszę wypełnić poprawną wartością.";
			this.normaodpocztygXkpMask._NazwaPola = "odpoczynek tygodniowy";
			this.normaodpocztygXkpMask._PoleWymagane = false;
			this.normaodpocztygXkpMask._PowiekszajPierwszaLitere = false;
			this.normaodpocztygXkpMask.EditMask = "00:00";
			this.normaodpocztygXkpMask.EmptyText = "00:00";
			this.normaodpocztygXkpMask.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
			this.normaodpocztygXkpMask.ErrorInfo.ErrorMessageCaption = "Błąd maski";
			this.normaodpocztygXkpMask.ErrorInfo.ShowErrorMessage = false;
			this.normaodpocztygXkpMask.FormatType = C1.Win.C1Input.FormatTypeEnum.UseEvent;
			this.normaodpocztygXkpMask.Location = new System.Drawing.Point(162, 184);
			this.normaodpocztygXkpMask.MaskInfo.PromptChar = '0';
			this.normaodpocztygXkpMask.Name = "normaodpocztygXkpMask";
			this.normaodpocztygXkpMask.NullText = "00:00";
			this.normaodpocztygXkpMask.Size = new System.Drawing.Size(129, 20);
			this.normaodpocztygXkpMask.TabIndex = 25;
			this.normaodpocztygXkpMask.Tag = null;
			this.normaodpocztygXkpMask.Text = "00:00";
			this.normaodpocztygXkpMask.TextDetached = true;
			this.normaodpocztygXkpMask.ValueXKP = "00:00";
			this.normaodpocztygXkpMask.XKPMask = Infra.XInfra.XKP.Kontrolki.XKPMaskTextBox.XKPMaskEnum.TimeHHMM;
			this.normaodpocztygXkpMask.YMDPresentation = new Infra.XInfra.XKP.Kontrolki.PresentationYMD(Infra.XInfra.XKP.Kontrolki.YMD_DescriptionEnum.empty, new Infra.XInfra.XKP.Kontrolki.FigureYMD(false, false, false));
			// 
			// normaodpoczdobXkpMask
			// 
			this.normaodpoczdobXkpMask._ErrorText = "Proszę wypełnić poprawną wartością.";
			this.normaodpoczdobXkpMask._NazwaPola = "odpoczynek dobowy";
			this.normaodpoczdobXkpMask._PoleWymagane = false;
			this.normaodpoczdobXkpMask._PowiekszajPierwszaLitere = false;
			this.normaodpoczdobXkpMask.EditMask = "00:00";
			this.normaodpoczdobXkpMask.EmptyText = "00:00";
			this.normaodpoczdobXkpMask.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
			this.normaodpoczdobXkpMask.ErrorInfo.ErrorMessageCaption = "Błąd maski";
			this.normaodpoczdobXkpMask.ErrorInfo.ShowErrorMessage = false;
			this.normaodpoczdobXkpMask.FormatType = C1.Win.C1Input.FormatTypeEnum.UseEvent;
			this.normaodpoczdobXkpMask.Location = new System.Drawing.Point(162, 158);
			this.normaodpoczdobXkpMask.MaskInfo.PromptChar = '0';
			this.normaodpoczdobXkpMask.Name = "normaodpoczdobXkpMask";
			this.normaodpoczdobXkpMask.NullText = "00:00";
			this.normaodpoczdobXkpMask.Size = new System.Drawing.Size(129, 20);
			this.normaodpoczdobXkpMask.TabIndex = 23;
			this.normaodpoczdobXkpMask.Tag = null;
			this.normaodpoczdobXkpMask.Text = "00:00";
			this.normaodpoczdobXkpMask.TextDetached = true;
			this.normaodpoczdobXkpMask.ValueXKP = "00:00";
			this.normaodpoczdobXkpMask.XKPMask = Infra.XInfra.XKP.Kontrolki.XKPMaskTextBox.XKPMaskEnum.TimeHHMM;
			this.normaodpoczdobXkpMask.YMDPresentation = new Infra.XInfra.XKP.Kontrolki.PresentationYMD(Infra.XInfra.XKP.Kontrolki.YMD_DescriptionEnum.empty, new Infra.XInfra.XKP.Kontrolki.FigureYMD(false, false, false));
			// 
			// normasredtygXkpMask
			// 
			this.normasredtygXkpMask._ErrorText = "Proszę wypełnić poprawną wartością.";
			this.normasredtygXkpMask._NazwaPola = "średnia tygodniowa";
			this.normasredtygXkpMask._PoleWymagane = false;
			this.normasredtygXkpMask._PowiekszajPierwszaLitere = false;
			this.normasredtygXkpMask.EditMask = "00:00";
			this.normasredtygXkpMask.EmptyText = "00:00";
			this.normasredtygXkpMask.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
			this.normasredtygXkpMask.ErrorInfo.ErrorMessageCaption = "Błąd maski";
			this.normasredtygXkpMask.ErrorInfo.ShowErrorMessage = false;
			this.normasredtygXkpMask.FormatType = C1.Win.C1Input.FormatTypeEnum.UseEvent;
			this.normasredtygXkpMask.Location = new System.Drawing.Point(162, 132);
			this.normasredtygXkpMask.MaskInfo.PromptChar = '0';
			this.normasredtygXkpMask.Name = "normasredtygXkpMask";
			this.normasredtygXkpMask.NullText = "00:00";
			this.normasredtygXkpMask.Size = new System.Drawing.Size(129, 20);
			this.normasredtygXkpMask.TabIndex = 21;
			this.normasredtygXkpMask.Tag = null;
			this.normasredtygXkpMask.Text = "00:00";
			this.normasredtygXkpMask.TextDetached = true;
			this.normasredtygXkpMask.ValueXKP = "00:00";
			this.normasredtygXkpMask.XKPMask = Infra.XInfra.XKP.Kontrolki.XKPMaskTextBox.XKPMaskEnum.TimeHHMM;
			this.normasredtygXkpMask.YMDPresentation = new Infra.XInfra.XKP.Kontrolki.PresentationYMD(Infra.XInfra.XKP.Kontrolki.YMD_DescriptionEnum.empty, new Infra.XInfra.XKP.Kontrolki.FigureYMD(false, false, false));
			// 
			// normamaxdobXkpMask
			// 
			this.normamaxdobXkpMask._ErrorText = "Proszę wypełnić poprawną wartością.";
			this.normamaxdobXkpMask._NazwaPola = "maksymalna dobowa";
			this.normamaxdobXkpMask._PoleWymagane = false;
			this.normamaxdobXkpMask._PowiekszajPierwszaLitere = false;
			this.normamaxdobXkpMask.EditMask = "00:00";
			this.normamaxdobXkpMask.EmptyText = "00:00";
			this.normamaxdobXkpMask.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
			this.normamaxdobXkpMask.ErrorInfo.ErrorMessageCaption = "Błąd maski";
			this.normamaxdobXkpMask.ErrorInfo.ShowErrorMessage = false;
			this.normamaxdobXkpMask.FormatType = C1.Win.C1Input.FormatTypeEnum.UseEvent;
			this.normamaxdobXkpMask.Location = new System.Drawing.Point(162, 80);
			this.normamaxdobXkpMask.MaskInfo.PromptChar = '0';
			this.normamaxdobXkpMask.Name = "normamaxdobXkpMask";
			this.normamaxdobXkpMask.NullText = "00:00";
			this.normamaxdobXkpMask.Size = new System.Drawing.Size(129, 20);
			this.normamaxdobXkpMask.TabIndex = 19;
			this.normamaxdobXkpMask.Tag = null;
			this.normamaxdobXkpMask.Text = "00:00";
			this.normamaxdobXkpMask.TextDetached = true;
			this.normamaxdobXkpMask.ValueXKP = "00:00";
			this.normamaxdobXkpMask.XKPMask = Infra.XInfra.XKP.Kontrolki.XKPMaskTextBox.XKPMaskEnum.TimeHHMM;
			this.normamaxdobXkpMask.YMDPresentation = new Infra.XInfra.XKP.Kontrolki.PresentationYMD(Infra.XInfra.XKP.Kontrolki.YMD_DescriptionEnum.empty, new Infra.XInfra.XKP.Kontrolki.FigureYMD(false, false, false));
			// 
			// normapodstdobXkpMask
			// 
			this.normapodstdobXkpMask._ErrorText = "Proszę wypełnić poprawną wartością.";
			this.normapodstdobXkpMask._NazwaPola = "podstawowa dobowa";
			this.normapodstdobXkpMask._PoleWymagane = false;
			this.normapodstdobXkpMask._PowiekszajPierwszaLitere = false;
			this.normapodstdobXkpMask.EditMask = "00:00";
			this.normapodstdobXkpMask.EmptyText = "00:00";
			this.normapodstdobXkpMask.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
			this.normapodstdobXkpMask.ErrorInfo.ErrorMessageCaption = "Błąd maski";
			this.normapodstdobXkpMask.ErrorInfo.ShowErrorMessage = false;
			this.normapodstdobXkpMask.FormatType = C1.Win.C1Input.FormatTypeEnum.UseEvent;
			this.normapodstdobXkpMask.Location = new System.Drawing.Point(162, 54);
			this.normapodstdobXkpMask.MaskInfo.PromptChar = '0';
			this.normapodstdobXkpMask.Name = "normapodstdobXkpMask";
			this.normapodstdobXkpMask.NullText = "00:00";
			this.normapodstdobXkpMask.Size = new System.Drawing.Size(129, 20);
			this.normapodstdobXkpMask.TabIndex = 17;
			this.normapodstdobXkpMask.Tag = null;
			this.normapodstdobXkpMask.Text = "00:00";
			this.normapodstdobXkpMask.TextDetached = true;
			this.normapodstdobXkpMask.ValueXKP = "00:00";
			this.normapodstdobXkpMask.XKPMask = Infra.XInfra.XKP.Kontrolki.XKPMaskTextBox.XKPMaskEnum.TimeHHMM;
			this.normapodstdobXkpMask.YMDPresentation = new Infra.XInfra.XKP.Kontrolki.PresentationYMD(Infra.XInfra.XKP.Kontrolki.YMD_DescriptionEnum.empty, new Infra.XInfra.XKP.Kontrolki.FigureYMD(false, false, false));
			// 
			// label
			// 
			this.label.AutoSize = true;
			this.label.Location = new System.Drawing.Point(220, 245);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(12, 13);
			this.label.TabIndex = 31;
			this.label.Text = "/";
			// 
			// dniwolneNumbers
			// 
			this.dniwolneNumbers._NazwaPola = "";
			this.dniwolneNumbers.FieldReference = "";
			this.dniwolneNumbers.Location = new System.Drawing.Point(236, 241);
			this.dniwolneNumbers.MaxLength = 3;
			this.dniwolneNumbers.Name = "dniwolneNumbers";
			this.dniwolneNumbers.Size = new System.Drawing.Size(55, 20);
			this.dniwolneNumbers.TabIndex = 30;
			// 
			// dniroboczeNumbers
			// 
			this.dniroboczeNumbers._NazwaPola = "";
			this.dniroboczeNumbers.FieldReference = "";
			this.dniroboczeNumbers.Location = new System.Drawing.Point(162, 241);
			this.dniroboczeNumbers.MaxLength = 3;
			this.dniroboczeNumbers.Name = "dniroboczeNumbers";
			this.dniroboczeNumbers.Size = new System.Drawing.Size(54, 20);
			this.dniroboczeNumbers.TabIndex = 29;
			// 
			// labelCykle
			// 
			this.labelCykle.AutoSize = true;
			this.labelCykle.Location = new System.Drawing.Point(38, 223);
			this.labelCykle.Name = "labelCykle";
			this.labelCykle.Size = new System.Drawing.Size(256, 13);
			this.labelCykle.TabIndex = 28;
			this.labelCykle.Text = "cykle powtórzeń - liczba dni roboczych / dni wolnych";
			// 
			// linia
			// 
			this.linia.Location = new System.Drawing.Point(41, 209);
			this.linia.Name = "linia";
			this.linia.Size = new System.Drawing.Size(376, 7);
			this.linia.TabIndex = 27;
			this.linia.TabStop = false;
			// 
			// labelNormaOdpoczTyg
			// 
			this.labelNormaOdpoczTyg.AutoSize = true;
			this.labelNormaOdpoczTyg.Location = new System.Drawing.Point(36, 188);
			this.labelNormaOdpoczTyg.Name = "labelNormaOdpoczTyg";
			this.labelNormaOdpoczTyg.Size = new System.Drawing.Size(121, 13);
			this.labelNormaOdpoczTyg.TabIndex = 26;
			this.labelNormaOdpoczTyg.Text = "odpoczynek tygodniowy";
			// 
			// labelNormaOdpoczDob
			// 
			this.labelNormaOdpoczDob.AutoSize = true;
			this.labelNormaOdpoczDob.Location = new System.Drawing.Point(52, 162);
			this.labelNormaOdpoczDob.Name = "labelNormaOdpoczDob";
			this.labelNormaOdpoczDob.Size = new System.Drawing.Size(105, 13);
			this.labelNormaOdpoczDob.TabIndex = 24;
			this.labelNormaOdpoczDob.Text = "odpoczynek dobowy";
			// 
			// labelNormaSredTyg
			// 
			this.labelNormaSredTyg.AutoSize = true;
			this.labelNormaSredTyg.Location = new System.Drawing.Point(59, 136);
			this.labelNormaSredTyg.Name = "labelNormaSredTyg";
			this.labelNormaSredTyg.Size = new System.Drawing.Size(98, 13);
			this.labelNormaSredTyg.TabIndex = 22;
			this.labelNormaSredTyg.Text = "średnia tygodniowa";
			// 
			// labelNormaMaxDob
			// 
			this.labelNormaMaxDob.AutoSize = true;
			this.labelNormaMaxDob.Location = new System.Drawing.Point(51, 84);
			this.labelNormaMaxDob.Name = "labelNormaMaxDob";
			this.labelNormaMaxDob.Size = new System.Drawing.Size(106, 13);
			this.labelNormaMaxDob.TabIndex = 20;
			this.labelNormaMaxDob.Text = "maksymalna dobowa";
			// 
			// labelNormaPodstDob
			// 
			this.labelNormaPodstDob.AutoSize = true;
			this.labelNormaPodstDob.Location = new System.Drawing.Point(49, 58);
			this.labelNormaPodstDob.Name = "labelNormaPodstDob";
			this.labelNormaPodstDob.Size = new System.Drawing.Size(108, 13);
			this.labelNormaPodstDob.TabIndex = 18;
			this.labelNormaPodstDob.Text = "podstawowa dobowa";
			// 
			// labelDzienWolny
			// 
			this.labelDzienWolny.AutoSize = true;
			this.labelDzienWolny.Location = new System.Drawing.Point(51, 31);
			this.labelDzienWolny.Name = "labelDzienWolny";
			this.labelDzienWolny.Size = new System.Drawing.Size(106, 13);
			this.labelDzienWolny.TabIndex = 16;
			this.labelDzienWolny.Text = "dzień wolny od pracy";
			// 
			// dzienwolnyCombo
			// 
			this.dzienwolnyCombo._NazwaPola = "";
			this.dzienwolnyCombo._PierwszaWartosc = -1;
			this.dzienwolnyCombo._Wymagane = false;
			this.dzienwolnyCombo.FormattingEnabled = true;
			this.dzienwolnyCombo.Location = new System.Drawing.Point(162, 27);
			this.dzienwolnyCombo.Name = "dzienwolnyCombo";
			this.dzienwolnyCombo.NullText = null;
			this.dzienwolnyCombo.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
			this.dzienwolnyCombo.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
			this.dzienwolnyCombo.Size = new System.Drawing.Size(129, 21);
			this.dzienwolnyCombo.TabIndex = 15;
			// 
			// groupOkresRozliczeniowy
			// 
			this.groupOkresRozliczeniowy.Controls.Add(this.dlugokresuNumbers);
			this.groupOkresRozliczeniowy.Controls.Add(this.labelJednOkresu);
			this.groupOkresRozliczeniowy.Controls.Add(this.labelDlugOkresu);
			this.groupOkresRozliczeniowy.Controls.Add(this.jednokresuCombo);
			this.groupOkresRozliczeniowy.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupOkresRozliczeniowy.Location = new System.Drawing.Point(3, 123);
			this.groupOkresRozliczeniowy.Name = "groupOkresRozliczeniowy";
			this.groupOkresRozliczeniowy.Size = new System.Drawing.Size(543, 96);
			this.groupOkresRozliczeniowy.TabIndex = 1;
			this.groupOkresRozliczeniowy.TabStop = false;
			this.groupOkresRozliczeniowy.Text = "okres rozliczeniowy";
			// 
			// dlugokresuNumbers
			// 
			this.dlugokresuNumbers._NazwaPola = "";
			this.dlugokresuNumbers.FieldReference = "";
			this.dlugokresuNumbers.Location = new System.Drawing.Point(162, 54);
			this.dlugokresuNumbers.Name = "dlugokresuNumbers";
			this.dlugokresuNumbers.Size = new System.Drawing.Size(129, 20);
			this.dlugokresuNumbers.TabIndex = 17;
			// 
			// labelJednOkresu
			// 
			this.labelJednOkresu.AutoSize = true;
			this.labelJednOkresu.Location = new System.Drawing.Point(69, 30);
			this.labelJednOkresu.Name = "labelJednOkresu";
			this.labelJednOkresu.Size = new System.Drawing.Size(88, 13);
			this.labelJednOkresu.TabIndex = 14;
			this.labelJednOkresu.Text = "jednostka okresu";
			// 
			// labelDlugOkresu
			// 
			this.labelDlugOkresu.AutoSize = true;
			this.labelDlugOkresu.Location = new System.Drawing.Point(76, 56);
			this.labelDlugOkresu.Name = "labelDlugOkresu";
			this.labelDlugOkresu.Size = new System.Drawing.Size(81, 13);
			this.labelDlugOkresu.TabIndex = 16;
			this.labelDlugOkresu.Text = "długość okresu";
			// 
			// jednokresuCombo
			// 
			this.jednokresuCombo._NazwaPola = "";
			this.jednokresuCombo._PierwszaWartosc = -1;
			this.jednokresuCombo._Wymagane = false;
			this.jednokresuCombo.FormattingEnabled = true;
			this.jednokresuCombo.Location = new System.Drawing.Point(162, 27);
			this.jednokresuCombo.Name = "jednokresuCombo";
			this.jednokresuCombo.NullText = null;
			this.jednokresuCombo.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
			this.jednokresuCombo.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
			this.jednokresuCombo.Size = new System.Drawing.Size(255, 21);
			this.jednokresuCombo.TabIndex = 15;
			// 
			// groupOpisSymbolu
			// 
			this.groupOpisSymbolu.Controls.Add(this.labelSystem);
			this.groupOpisSymbolu.Controls.Add(this.systemczasupracyCombo);
			this.groupOpisSymbolu.Controls.Add(this.wzorcowyCheckBox);
			this.groupOpisSymbolu.Controls.Add(this.nazwaText);
			this.groupOpisSymbolu.Controls.Add(this.labelNazwa);
			this.groupOpisSymbolu.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupOpisSymbolu.Location = new System.Drawing.Point(3, 3);
			this.groupOpisSymbolu.Name = "groupOpisSymbolu";
			this.groupOpisSymbolu.Size = new System.Drawing.Size(543, 120);
			this.groupOpisSymbolu.TabIndex = 0;
			this.groupOpisSymbolu.TabStop = false;
			this.groupOpisSymbolu.Text = "opis kalendarza";
			// 
			// labelSystem
			// 
			this.labelSystem.AutoSize = true;
			this.labelSystem.Location = new System.Drawing.Point(58, 81);
			this.labelSystem.Name = "labelSystem";
			this.labelSystem.Size = new System.Drawing.Size(99, 13);
			this.labelSystem.TabIndex = 13;
			this.labelSystem.Text = "system czasu pracy";
			// 
			// systemczasupracyCombo
			// 
			this.systemczasupracyCombo._NazwaPola = "";
			this.systemczasupracyCombo._PierwszaWartosc = -1;
			this.systemczasupracyCombo._Wymagane = false;
			this.systemczasupracyCombo.FormattingEnabled = true;
			this.systemczasupracyCombo.Location = new System.Drawing.Point(162, 78);
			this.systemczasupracyCombo.Name = "systemczasupracyCombo";
			this.systemczasupracyCombo.NullText = null;
			this.systemczasupracyCombo.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
			this.systemczasupracyCombo.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
			this.systemczasupracyCombo.Size = new System.Drawing.Size(255, 21);
			this.systemczasupracyCombo.TabIndex = 12;
			// 
			// wzorcowyCheckBox
			// 
			this.wzorcowyCheckBox._NazwaPola = "";
			this.wzorcowyCheckBox.AutoSize = true;
			this.wzorcowyCheckBox.Location = new System.Drawing.Point(162, 55);
			this.wzorcowyCheckBox.Name = "wzorcowyCheckBox";
			this.wzorcowyCheckBox.ReadOnly = false;
			this.wzorcowyCheckBox.Size = new System.Drawing.Size(122, 17);
			this.wzorcowyCheckBox.TabIndex = 11;
			this.wzorcowyCheckBox.Text = "kalendarz wzorcowy";
			this.wzorcowyCheckBox.UseVisualStyleBackColor = true;
			// 
			// nazwaText
			// 
			this.nazwaText._ErrorText = "Proszę wypełnić poprawną wartością.";
			this.nazwaText._NazwaPola = "nazwa składnika";
			this.nazwaText._PoleWymagane = false;
			this.nazwaText._PowiekszajPierwszaLitere = false;
			this.nazwaText.EditMask = null;
			this.nazwaText.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
			this.nazwaText.ErrorInfo.ErrorMessageCaption = "Błąd maski";
			this.nazwaText.ErrorInfo.ShowErrorMessage = false;
			this.nazwaText.Location = new System.Drawing.Point(162, 27);
			this.nazwaText.MaxLength = 35;
			this.nazwaText.Name = "nazwaText";
			this.nazwaText.NullText = null;
			this.nazwaText.Size = new System.Drawing.Size(257, 20);
			this.nazwaText.TabIndex = 10;
			this.nazwaText.Tag = null;
			this.nazwaText.Value = "";
			// 
			// labelNazwa
			// 
			this.labelNazwa.AutoSize = true;
			this.labelNazwa.Location = new System.Drawing.Point(64, 30);
			this.labelNazwa.Name = "labelNazwa";
			this.labelNazwa.Size = new System.Drawing.Size(93, 13);
			this.labelNazwa.TabIndex = 3;
			this.labelNazwa.Text = "nazwa kalendarza";
			// 
			// tabpageNormyDobowe
			// 
			this.tabpageNormyDobowe.Location = new System.Drawing.Point(4, 22);
			this.tabpageNormyDobowe.Name = "tabpageNormyDobowe";
			this.tabpageNormyDobowe.Padding = new System.Windows.Forms.Padding(3);
			this.tabpageNormyDobowe.Size = new System.Drawing.Size(523, 554);
			this.tabpageNormyDobowe.TabIndex = 1;
			this.tabpageNormyDobowe.Text = "Normy dobowe";
			this.tabpageNormyDobowe.UseVisualStyleBackColor = true;
			// 
			// tabpageRozklad
			// 
			this.tabpageRozklad.Location = new System.Drawing.Point(4, 22);
			this.tabpageRozklad.Name = "tabpageRozklad";
			this.tabpageRozklad.Padding = new System.Windows.Forms.Padding(3);
			this.tabpageRozklad.Size = new System.Drawing.Size(523, 554);
			this.tabpageRozklad.TabIndex = 2;
			this.tabpageRozklad.Text = "Rozkład";
			this.tabpageRozklad.UseVisualStyleBackColor = true;
			// 
			// aktywnepozycjeGroup
			// 
			this.aktywnepozycjeGroup.Controls.Add(this.wszystkiepozycjeRadio);
			this.aktywnepozycjeGroup.Controls.Add(this.aktywnewokresieRadio);
			this.aktywnepozycjeGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this.aktywnepozycjeGroup.Location = new System.Drawing.Point(0, 0);
			this.aktywnepozycjeGroup.Name = "aktywnepozycjeGroup";
			this.aktywnepozycjeGroup.Size = new System.Drawing.Size(959, 35);
			this.aktywnepozycjeGroup.TabIndex = 4;
			this.aktywnepozycjeGroup.TabStop = false;
			// 
			// wszystkiepozycjeRadio
			// 
			this.wszystkiepozycjeRadio.AutoSize = true;
			this.wszystkiepozycjeRadio.Location = new System.Drawing.Point(299, 11);
			this.wszystkiepozycjeRadio.Name = "wszystkiepozycjeRadio";
			this.wszystkiepozycjeRadio.Size = new System.Drawing.Size(109, 17);
			this.wszystkiepozycjeRadio.TabIndex = 1;
			this.wszystkiepozycjeRadio.Text = "wszystkie pozycje";
			this.wszystkiepozycjeRadio.UseVisualStyleBackColor = true;
			// 
			// aktywnewokresieRadio
			// 
			this.aktywnewokresieRadio.AutoSize = true;
			this.aktywnewokresieRadio.Checked = true;
			this.aktywnewokresieRadio.Location = new System.Drawing.Point(6, 11);
			this.aktywnewokresieRadio.Name = "aktywnewokresieRadio";
			this.aktywnewokresieRadio.Size = new System.Drawing.Size(283, 17);
			this.aktywnewokresieRadio.TabIndex = 0;
			this.aktywnewokresieRadio.TabStop = true;
			this.aktywnewokresieRadio.Text = "pozycje aktywne w wybranym okresie obrachunkowym";
			this.aktywnewokresieRadio.UseVisualStyleBackColor = true;
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.infraFormExtender);
			this.panelButtons.Controls.Add(this.panelInfraButtons);
			this.panelButtons.Controls.Add(this.panelOKAnuluj);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelButtons.Location = new System.Drawing.Point(0, 615);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(959, 41);
			this.panelButtons.TabIndex = 0;
			// 
			// infraFormExtender
			// 
			this.infraFormExtender.Location = new System.Drawing.Point(12, 3);
			this.infraFormExtender.Name = "infraFormExtender";
			this.infraFormExtender.Size = new System.Drawing.Size(446, 16);
			this.infraFormExtender.SupressKeyEvents = false;
			this.infraFormExtender.TabIndex = 2;
			this.infraFormExtender.TabStop = false;
			// 
			// panelInfraButtons
			// 
			this.panelInfraButtons.Controls.Add(this.panelRozkladViewButtons);
			this.panelInfraButtons.Controls.Add(this.panelDopiszZmienUsun);
			this.panelInfraButtons.Controls.Add(this.filterCheckBox);
			this.panelInfraButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelInfraButtons.Location = new System.Drawing.Point(0, 0);
			this.panelInfraButtons.Name = "panelInfraButtons";
			this.panelInfraButtons.Size = new System.Drawing.Size(787, 41);
			this.panelInfraButtons.TabIndex = 7;
			// 
			// panelRozkladViewButtons
			// 
			this.panelRozkladViewButtons.AutoSize = true;
			this.panelRozkladViewButtons.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelRozkladViewButtons.Location = new System.Drawing.Point(268, 0);
			this.panelRozkladViewButtons.MinimumSize = new System.Drawing.Size(29, 10);
			this.panelRozkladViewButtons.Name = "panelRozkladViewButtons";
			this.panelRozkladViewButtons.Size = new System.Drawing.Size(29, 41);
			this.panelRozkladViewButtons.TabIndex = 2;
			// 
			// panelDopiszZmienUsun
			// 
			this.panelDopiszZmienUsun.Controls.Add(this.buttonOK);
			this.panelDopiszZmienUsun.Controls.Add(this.buttonUsun);
			this.panelDopiszZmienUsun.Controls.Add(this.buttonZmien);
			this.panelDopiszZmienUsun.Controls.Add(this.buttonDopisz);
			this.panelDopiszZmienUsun.Controls.Add(this.buttonBlokuj);
			this.panelDopiszZmienUsun.Controls.Add(this.buttonKopiuj);
			this.panelDopiszZmienUsun.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelDopiszZmienUsun.Location = new System.Drawing.Point(297, 0);
			this.panelDopiszZmienUsun.Name = "panelDopiszZmienUsun";
			this.panelDopiszZmienUsun.Size = new System.Drawing.Size(490, 41);
			this.panelDopiszZmienUsun.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonOK.Location = new System.Drawing.Point(3, 11);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "&OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonUsun
			// 
			this.buttonUsun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonUsun.Location = new System.Drawing.Point(408, 11);
			this.buttonUsun.Name = "buttonUsun";
			this.buttonUsun.Size = new System.Drawing.Size(75, 23);
			this.buttonUsun.TabIndex = 7;
			this.buttonUsun.Text = "&Usuń";
			this.buttonUsun.UseVisualStyleBackColor = true;
			// 
			// buttonZmien
			// 
			this.buttonZmien.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonZmien.Location = new System.Drawing.Point(327, 11);
			this.buttonZmien.Name = "buttonZmien";
			this.buttonZmien.Size = new System.Drawing.Size(75, 23);
			this.buttonZmien.TabIndex = 6;
			this.buttonZmien.Text = "&Zmień";
			this.buttonZmien.UseVisualStyleBackColor = true;
			// 
			// buttonDopisz
			// 
			this.buttonDopisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonDopisz.Location = new System.Drawing.Point(246, 11);
			this.buttonDopisz.Name = "buttonDopisz";
			this.buttonDopisz.Size = new System.Drawing.Size(75, 23);
			this.buttonDopisz.TabIndex = 5;
			this.buttonDopisz.Text = "&Dopisz";
			this.buttonDopisz.UseVisualStyleBackColor = true;
			// 
			// buttonBlokuj
			// 
			this.buttonBlokuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonBlokuj.Location = new System.Drawing.Point(165, 11);
			this.buttonBlokuj.Name = "buttonBlokuj";
			this.buttonBlokuj.Size = new System.Drawing.Size(75, 23);
			this.buttonBlokuj.TabIndex = 4;
			this.buttonBlokuj.Text = "&Blokuj";
			this.buttonBlokuj.UseVisualStyleBackColor = true;
			// 
			// buttonKopiuj
			// 
			this.buttonKopiuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonKopiuj.Location = new System.Drawing.Point(84, 11);
			this.buttonKopiuj.Name = "buttonKopiuj";
			this.buttonKopiuj.Size = new System.Drawing.Size(75, 23);
			this.buttonKopiuj.TabIndex = 3;
			this.buttonKopiuj.Text = "&Kopiuj";
			this.buttonKopiuj.UseVisualStyleBackColor = true;
			// 
			// filterCheckBox
			// 
			this.filterCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.filterCheckBox.AutoSize = true;
			this.filterCheckBox.Grid = null;
			this.filterCheckBox.Location = new System.Drawing.Point(3, 14);
			this.filterCheckBox.Name = "filterCheckBox";
			this.filterCheckBox.Size = new System.Drawing.Size(94, 17);
			this.filterCheckBox.TabIndex = 0;
			this.filterCheckBox.TabStop = false;
			this.filterCheckBox.Text = "filtr kalendarze";
			this.filterCheckBox.UseVisualStyleBackColor = true;
			// 
			// panelOKAnuluj
			// 
			this.panelOKAnuluj.Controls.Add(this.buttonEdycjaOK);
			this.panelOKAnuluj.Controls.Add(this.buttonEdycjaAnuluj);
			this.panelOKAnuluj.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelOKAnuluj.Location = new System.Drawing.Point(787, 0);
			this.panelOKAnuluj.Name = "panelOKAnuluj";
			this.panelOKAnuluj.Size = new System.Drawing.Size(172, 41);
			this.panelOKAnuluj.TabIndex = 4;
			// 
			// buttonEdycjaOK
			// 
			this.buttonEdycjaOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonEdycjaOK.Location = new System.Drawing.Point(7, 11);
			this.buttonEdycjaOK.Name = "buttonEdycjaOK";
			this.buttonEdycjaOK.Size = new System.Drawing.Size(75, 23);
			this.buttonEdycjaOK.TabIndex = 1;
			this.buttonEdycjaOK.Text = "&OK";
			this.buttonEdycjaOK.UseVisualStyleBackColor = true;
			// 
			// buttonEdycjaAnuluj
			// 
			this.buttonEdycjaAnuluj.Location = new System.Drawing.Point(88, 11);
			this.buttonEdycjaAnuluj.Name = "buttonEdycjaAnuluj";
			this.buttonEdycjaAnuluj.Size = new System.Drawing.Size(75, 23);
			this.buttonEdycjaAnuluj.TabIndex = 2;
			this.buttonEdycjaAnuluj.Text = "&Anuluj";
			this.buttonEdycjaAnuluj.UseVisualStyleBackColor = true;
			// 
			// infraBindingNavigator
			// 
			this.infraBindingNavigator.AddNewItem = this.bindingNavigatorAddNewItem;
			this.infraBindingNavigator.BindingSource = this.bindingSource;
			this.infraBindingNavigator.CountItem = this.bindingNavigatorCountItem;
			this.infraBindingNavigator.DeleteItem = this.bindingNavigatorDeleteItem;
			this.infraBindingNavigator.Dock = System.Windows.Forms.DockStyle.None;
			this.infraBindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorMoveFirstItem,
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorSeparator,
            this.bindingNavigatorPositionItem,
            this.bindingNavigatorCountItem,
            this.bindingNavigatorSeparator1,
            this.bindingNavigatorMoveNextItem,
            this.bindingNavigatorMoveLastItem});
			this.infraBindingNavigator.Location = new System.Drawing.Point(3, 0);
			this.infraBindingNavigator.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
			this.infraBindingNavigator.MoveLastItem = this.bindingNavigatorMoveLastItem;
			this.infraBindingNavigator.MoveNextItem = this.bindingNavigatorMoveNextItem;
			this.infraBindingNavigator.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
			this.infraBindingNavigator.Name = "infraBindingNavigator";
			this.infraBindingNavigator.PositionItem = this.bindingNavigatorPositionItem;
			this.infraBindingNavigator.Size = new System.Drawing.Size(203, 25);
			this.infraBindingNavigator.TabIndex = 0;
			// 
			// bindingNavigatorAddNewItem
			// 
			this.bindingNavigatorAddNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.bindingNavigatorAddNewItem.Enabled = false;
			this.bindingNavigatorAddNewItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorAddNewItem.Image")));
			this.bindingNavigatorAddNewItem.Name = "bindingNavigatorAddNewItem";
			this.bindingNavigatorAddNewItem.RightToLeftAutoMirrorImage = true;
			this.bindingNavigatorAddNewItem.Size = new System.Drawing.Size(23, 22);
			this.bindingNavigatorAddNewItem.Text = "Add new";
			this.bindingNavigatorAddNewItem.ToolTipText = "Dodaj nowy";
			// 
			// bindingNavigatorCountItem
			// 
			this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
			this.bindingNavigatorCountItem.Size = new System.Drawing.Size(35, 22);
			this.bindingNavigatorCountItem.Text = "of {0}";
			this.bindingNavigatorCountItem.ToolTipText = "Całkowita ilość rekordów";
			// 
			// bindingNavigatorDeleteItem
			// 
			this.bindingNavigatorDeleteItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.bindingNavigatorDeleteItem.Enabled = false;
			this.bindingNavigatorDeleteItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorDeleteItem.Image")));
			this.bindingNavigatorDeleteItem.Name = "bindingNavigatorDeleteItem";
			this.bindingNavigatorDeleteItem.RightToLeftAutoMirrorImage = true;
			this.bindingNavigatorDeleteItem.Size = new System.Drawing.Size(23, 22);
			this.bindingNavigatorDeleteItem.Text = "Delete";
			this.bindingNavigatorDeleteItem.ToolTipText = "Usuń";
			// 
			// bindingNavigatorMoveFirstItem
			// 
			this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.bindingNavigatorMoveFirstItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveFirstItem.Image")));
			this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
			this.bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
			this.bindingNavigatorMoveFirstItem.Size = new System.Drawing.Size(23, 22);
			this.bindingNavigatorMoveFirstItem.Text = "Move first";
			this.bindingNavigatorMoveFirstItem.ToolTipText = "Pierwszy rekord";
			// 
			// bindingNavigatorMovePreviousItem
			// 
			this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.bindingNavigatorMovePreviousItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMovePreviousItem.Image")));
			this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
			this.bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
			this.bindingNavigatorMovePreviousItem.Size = new System.Drawing.Size(23, 22);
			this.bindingNavigatorMovePreviousItem.Text = "Move previous";
			this.bindingNavigatorMovePreviousItem.ToolTipText = "Poprzedni rekord";
			// 
			// bindingNavigatorSeparator
			// 
			this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
			this.bindingNavigatorSeparator.Size = new System.Drawing.Size(6, 25);
			// 
			// bindingNavigatorPositionItem
			// 
			this.bindingNavigatorPositionItem.AccessibleName = "Position";
			this.bindingNavigatorPositionItem.AutoSize = false;
			this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
			this.bindingNavigatorPositionItem.Size = new System.Drawing.Size(50, 21);
			this.bindingNavigatorPositionItem.Text = "0";
			this.bindingNavigatorPositionItem.ToolTipText = "Aktualna pozycja";
			// 
			// bindingNavigatorSeparator1
			// 
			this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
			this.bindingNavigatorSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// bindingNavigatorMoveNextItem
			// 
			this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.bindingNavigatorMoveNextItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveNextItem.Image")));
			this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
			this.bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
			this.bindingNavigatorMoveNextItem.Size = new System.Drawing.Size(23, 22);
			this.bindingNavigatorMoveNextItem.Text = "Move next";
			this.bindingNavigatorMoveNextItem.ToolTipText = "Następny rekord";
			// 
			// bindingNavigatorMoveLastItem
			// 
			this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.bindingNavigatorMoveLastItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveLastItem.Image")));
			this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
			this.bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
			this.bindingNavigatorMoveLastItem.Size = new System.Drawing.Size(23, 22);
			this.bindingNavigatorMoveLastItem.Text = "Move last";
			this.bindingNavigatorMoveLastItem.ToolTipText = "Ostatni rekord";
			// 
			// bindingNavigatorSeparator2
			// 
			this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
			this.bindingNavigatorSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// bindingSourceKPKalenNorRok
			// 
			this.bindingSourceKPKalenNorRok.DataMember = "KPSlKalen_KPKalenNorRok";
			this.bindingSourceKPKalenNorRok.DataSource = this.bindingSource;
			// 
			// bindingSourceKPKalenDaty
			// 
			this.bindingSourceKPKalenDaty.DataMember = "KPSlKalen_KPKalenDaty";
			this.bindingSourceKPKalenDaty.DataSource = this.bindingSource;
			// 
			// KPSlKalendarze
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(959, 703);
			this.Controls.Add(this.toolStripContainer);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(850, 710);
			this.Name = "KPSlKalendarze";
			this.Text = "Kalendarze";
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.kpkalendDataSet)).EndInit();
			this.toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
			this.toolStripContainer.BottomToolStripPanel.PerformLayout();
			this.toolStripContainer.ContentPanel.ResumeLayout(false);
			this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainer.TopToolStripPanel.PerformLayout();
			this.toolStripContainer.ResumeLayout(false);
			this.toolStripContainer.PerformLayout();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
			this.groupRok.ResumeLayout(false);
			this.groupRok.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.rokNumeric)).EndInit();
			this.panelInformacje.ResumeLayout(false);
			this.tabOpis.ResumeLayout(false);
			this.tabpageCharakterystyka.ResumeLayout(false);
			this.groupAktywny.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.aktywnydoDate)).EndInit();
			this.groupNormy.ResumeLayout(false);
			this.groupNormy.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.normamaxtygXkpMask)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.normaodpocztygXkpMask)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.normaodpoczdobXkpMask)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.normasredtygXkpMask)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.normamaxdobXkpMask)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.normapodstdobXkpMask)).EndInit();
			this.groupOkresRozliczeniowy.ResumeLayout(false);
			this.groupOkresRozliczeniowy.PerformLayout();
			this.groupOpisSymbolu.ResumeLayout(false);
			this.groupOpisSymbolu.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nazwaText)).EndInit();
			this.aktywnepozycjeGroup.ResumeLayout(false);
			this.aktywnepozycjeGroup.PerformLayout();
			this.panelButtons.ResumeLayout(false);
			this.panelInfraButtons.ResumeLayout(false);
			this.panelInfraButtons.PerformLayout();
			this.panelDopiszZmienUsun.ResumeLayout(false);
			this.panelOKAnuluj.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.infraBindingNavigator)).EndInit();
			this.infraBindingNavigator.ResumeLayout(false);
			this.infraBindingNavigator.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceKPKalenNorRok)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceKPKalenDaty)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion




    #region IBazowyWywolaniaInfraMenu Members

    /// <summary>
    /// Explicit interface member that forwards to the Form's own Visible property.
    /// </summary>
    bool Infra.Standardy.IBazowyWywolaniaInfraMenu.Visible
    {
      get
      {
        return this.Visible;
      }
      set
      {
        this.Visible = value;
      }
    }

    /// <summary>
    /// Forwards to Form.Activate, so the menu can bring this window to the front.
    /// </summary>
    void Infra.Standardy.IBazowyWywolaniaInfraMenu.Activate()
    {
      this.Activate();
    }
    #endregion

  }
}
