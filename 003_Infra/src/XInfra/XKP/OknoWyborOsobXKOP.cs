/*
 * Shows a dialog for picking persons: the grid lists the people from the dataset held by the
 * context object passed to the constructor, sorted by surname and first names, and narrowed by a
 * row filter. The filter has two parts kept in fields, one built from the checked status tree
 * nodes and one from the organisational structure node picked in the tree, and
 * ZmianaWarunkowFiltrowania joins them and applies them to the binding source. The constructor
 * must run its setup steps in order: data binding, toolbar look, dropdown menus, then the first
 * tab handling. On OK the rows picked in the grid go back to the context and the window is hidden
 * rather than closed. A static event lets PowiadomienieModyfikacjaXKOP make every subscribed
 * window reload its data through the context.
 */
namespace Infra.XInfra.XKP
{
  using System;
  using System.ComponentModel;
  using System.Data;
  using System.Drawing;
  using System.Windows.Forms;
  using C1.Win.C1FlexGrid;
  using Infra.Formy;
  using Infra.XInfra.XKP.Kontrolki;
  using Infra.Standardy;
  using Infra.XInfra.XKP.Wspolne.Model;
  using Infra.XInfra.XKP.StrukturyDanychKP;
  using Infra.XInfra;

  public partial class OknoWyborOsobXKOP : OknoWyboruKP
  {
    /// <summary>
    /// Seen through its interface; once the constructor finishes it refers to the context's dataset
    /// set in InitDataSources, not to the dataset the designer creates.
    /// </summary>
    private IWYBOROSOBDataSet dataset;

    protected override void FiltrCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        // Shows or hides the grid's filter row to match the check box.
        gridOknoWyboruKP._WidocznyWierszFiltra = FiltrCheckBox.Checked;
    }

    #region metody i funkcje obłsugi eventów
    
    /// <summary>
    /// The event is static, so it is shared by all instances, and each window subscribes in its
    /// constructor; a subscribed window stays referenced from here until its FormClosing handler
    /// removes it.
    /// </summary>
    [Category(" Infra")]
    [Browsable(true)]
    static private event ModyfikacjaXKOPHandler ModyfikacjaXKOP;

    private delegate void ModyfikacjaXKOPHandler();

    /// <summary>
    /// Raises the shared event so that each subscribed window reloads through OdswiezenieGrida; the
    /// handler is copied to a local first so that an unsubscribe between the null check and the
    /// call cannot cause a null call.
    /// </summary>
    static public void PowiadomienieModyfikacjaXKOP()
    {
      //Wywołanie eventu
      ModyfikacjaXKOPHandler handler = ModyfikacjaXKOP;
      if (handler != null)
        handler();
    }

    #endregion metody i funkcje obłsugi eventów

    #region właściwosci i pola
    protected IWYBOROSOBDataSet RefWYBOROSOBDataSet
    {
      get { return this.dataset; }
    }

    /// <summary>
    /// Created in InitializeComponent; the code reads only its schema (a column name), since the
    /// rows come from the context.
    /// </summary>
    protected WYBOROSOBXKOPDataSet wyborosobDataSet;
    protected BindingSource wyborosobBindingSource;

    /// <summary>
    /// Set only by the public constructor; after the protected constructor it stays null, and most
    /// methods here use it without a check.
    /// </summary>
    public readonly ICtrlKontekstowaXKOP refCtrlKontekstowa = null;
    
    /// <summary>
    /// Starts as Multi, which matches the ListBox selection mode set in the designer; only
    /// UstawTrybPracySlownika changes it.
    /// </summary>
    private TrybPracySlownikaEnum trybPracySlownika = TrybPracySlownikaEnum.Multi;
    public TrybPracySlownikaEnum TrybPracySlownika
    {
      get
      {
        return this.trybPracySlownika;
      }
    }

    private InfraFlexGrid gridOknoWyboruKP;
    public InfraFlexGrid GridOknoWyboruKP
    {
      get { return this.gridOknoWyboruKP; }
    }
    #endregion właściwosci i pola

    #region konstruktory
    /// <summary>
    /// Runs only the designer setup: no context, no data binding, no dropdown buttons and no event
    /// subscription, so the toolbar handlers and UstawTrybPracySlownika would find null fields.
    /// </summary>
    protected OknoWyborOsobXKOP()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The order of the calls below matters: InitDataSources needs refCtrlKontekstowa, and
    /// InitFinite reruns the tab handler, which needs the dropdowns made by InitDropDownButton.
    /// </summary>
    public OknoWyborOsobXKOP(ICtrlKontekstowaXKOP ctrlkontekstowa)
    {
      InitializeComponent();
      this.Text = "INFRA-KADRY";
      this.refCtrlKontekstowa = ctrlkontekstowa;
      //Inicjowanie uchwytu definicji struktury organizacyjnej potrzebnego przy filtorwaniu wg SO
      ctrlXSODef = CntrlXSODef.DajUchwyt(refCtrlKontekstowa.UprawnieniaOperatora);
      // If this changes the tab, the SelectedIndexChanged handler wired in InitializeComponent
      // runs now, while the dropdowns are still null; InitFinite runs it again once they exist.
      this.tabOknoWyboruKP.SelectedTab = this.tabpageStatus;

      //Wybór DataSource (dziedziczenie overloading)
      dataset = wyborosobDataSet;

      //Inicjowanie DataSource,konfigurowanie i ustalanie właściwości kntrolek 
      InitDataSources();
      //Pokaż/ukryj przyciski narzędziowe z ikonami
      InitToolStrip();
      //Domyślne ustawienie toolstripbutton
      InitDropDownButton();
      //Inicjowanie właściwości skończonych
      InitFinite();
      //Podpięcie eventów
      ModyfikacjaXKOP += new ModyfikacjaXKOPHandler(OdswiezenieGrida);
      this.FormClosing += new FormClosingEventHandler(OknoWyborOsobXKOP_FormClosing);
      this.KeyDown += new KeyEventHandler(OknoWyborOsobXKOP_KeyDown);
    }
    #endregion konstruktory

    #region metody i funkcje obłsugi eventów

    /// <summary>
    /// Unchecking and then rechecking the root status node makes the tree raise its check events
    /// even if the node was already checked; grid redraw is turned off meanwhile so the grid does
    /// not repaint part way through.
    /// </summary>
    private void tabpageStatus_Enter(object sender, EventArgs e)
    {
      //Wymuszenie odfiltrowania wyników po wejściu w dane okno zakładek przy pierwszym uruchomieniu okna
      this.gridOknoWyboruKP.Redraw = false;
      this.treeStatus.Nodes[0].Checked = false;
      this.treeStatus.Nodes[0].Checked = true;
      this.gridOknoWyboruKP.Redraw = true;
    }
    #endregion metody i funkcje obłsugi eventów

    #region metody i funkcjerefCtrlKontekstowa
    private void InitDataSources()
    {
      // Replaces the designer dataset with the one owned by the context, so the grid and the
      // selected-persons table share that instance.
      dataset = refCtrlKontekstowa.WyborOsobKontekst.WyborOsobDataSet;
      #region usatawienie kolumny komorkanaz jako wyrażenia
      DataTable tabela = dataset.ObiektDataSet.Tables[dataset.XKOPforWYBOROSOB.TableName];
      string grid_colname = wyborosobDataSet.XKOP._KomorkaOpisColumn.ColumnName;

      // Turns the column into a computed one: the unit code, a space and the NazwaSkr of the
      // parent row found through the KPSlKOrg_XKOP relation. With code 0000123 and short name HR
      // it shows "0000123 HR". It is skipped if the context table has no such column.
      if (tabela.Columns.Contains(grid_colname))
        tabela.Columns[grid_colname].Expression = "_KomorkaKod + ' ' + Parent(KPSlKOrg_XKOP).NazwaSkr";
      #endregion

      object obiekt = dataset.ObiektDataSet;
      string tabela_wyborosob = tabela.TableName;

      this.wyborosobBindingSource.DataSource = obiekt;
      this.wyborosobBindingSource.DataMember = tabela_wyborosob;

      // Binding through the BindingSource, rather than the dataset the designer assigned, lets the
      // Filter and Sort set on the BindingSource act on the grid.
      this.gridOknoWyboruKP.SetDataBinding(this.wyborosobBindingSource, null);

      this.gridOknoWyboruKP.AfterSort += new SortColEventHandler(this.gridOknoWyboruKP_AfterSort);
      this.wyborosobBindingSource.Sort = "Nazwisko, Imie1, Imie2";
      // Gives the selected-persons table the same sort order as the grid, so both list people in
      // the same order.
      dataset.XKOPWybraneOsobyforWYBOROSOB.DefaultView.Sort = this.wyborosobBindingSource.Sort;
    }

    /// <summary>
    /// Copies whatever sort the binding source holds after a grid sort onto the selected-persons
    /// view, to keep the two orders in line.
    /// </summary>
    private void gridOknoWyboruKP_AfterSort(object sender, SortColEventArgs e)
    {
      dataset.XKOPWybraneOsobyforWYBOROSOB.DefaultView.Sort = this.wyborosobBindingSource.Sort;
    } 

    /// <summary>
    /// Reads the ParametryKP icon settings into the shared imageScaling and displayStyle fields and
    /// applies them to every item of the toolbar; derived forms may override it.
    /// </summary>
    protected virtual void InitToolStrip()
    {
      //Pokaż/ukryj przyciski narzędziowe z ikonami
      if (ParametryKP.IkonaSkaluj)
        imageScaling = ToolStripItemImageScaling.SizeToFit;
      else
        imageScaling = ToolStripItemImageScaling.None;

      if (ParametryKP.IkonaNapis)
        displayStyle = ToolStripItemDisplayStyle.ImageAndText;
      else
        displayStyle = ToolStripItemDisplayStyle.Image;

      foreach (ToolStripItem item in this.toolOknoWyboruKP.Items)
      {
        item.DisplayStyle = displayStyle;
        item.ImageScaling = imageScaling;
      }
    }

    private ToolStripDropDown dropdownStrukt = null;
    private ToolStripDropDown dropdownStatus = null;
    private ToolStripDropDown dropdownGrid = null;

    private ToolStripItemImageScaling imageScaling = ToolStripItemImageScaling.None;
    private ToolStripItemDisplayStyle displayStyle = ToolStripItemDisplayStyle.ImageAndText;

    private ToolStripButton toolstripbuttonFiltrujWgSO = null;
    private ToolStripButton toolstripbuttonResetujFiltrWgSO = null;

    private ToolStripButton toolstripbuttonZwinWszystko = null;
    private ToolStripButton toolstripbuttonRozwinWszystko = null;

    private ToolStripButton toolstripbuttonZaznaczWszystkie = null;
    private ToolStripButton toolstripbuttonOK = null;

    /// <summary>
    /// Fetched in the constructor; toolstripbuttonFiltrujWgSO_Click fetches it again if it is still
    /// null.
    /// </summary>
    private CntrlXSODef ctrlXSODef = null;
    
    /// <summary>
    /// The two filter fragments; an empty fragment means no restriction from that side.
    /// </summary>
    private string filtrStatus = "";
    private string filtrStruktOrg = "";

    private ToolStripButton zmienikony = null;
    private ToolStripButton podpisyikony = null;

    /// <summary>
    /// Builds the three dropdown menus; dropdownStatus stays empty, so the first split button shows
    /// no menu on the status tab. The OK item starts hidden and becomes visible only in Single
    /// mode.
    /// </summary>
    private void InitDropDownButton()
    {
      dropdownStrukt = new ToolStripDropDown();
      dropdownStatus = new ToolStripDropDown();
      dropdownGrid = new ToolStripDropDown();

      this.toolstripbuttonFiltrujWgSO = new ToolStripButton("OK");
      this.toolstripbuttonFiltrujWgSO.Click += new System.EventHandler(this.toolstripbuttonFiltrujWgSO_Click);

      this.toolstripbuttonResetujFiltrWgSO = new ToolStripButton("Resetuj filtry wg struktury organizacyjnej");
      this.toolstripbuttonResetujFiltrWgSO.Click += new System.EventHandler(this.toolstripbuttonResetujFiltrWgSO_Click);

      dropdownStrukt.Items.AddRange(new ToolStripItem[] { toolstripbuttonFiltrujWgSO, toolstripbuttonResetujFiltrWgSO });

      this.splitbutton1OknoWyboruKP.DefaultItem = this.toolstripbuttonFiltrujWgSO;
      this.splitbutton1OknoWyboruKP.Text = this.splitbutton1OknoWyboruKP.DefaultItem.Text;
      this.splitbutton2OknoWyboruKP.DropDown = dropdownGrid;

      this.toolstripbuttonZaznaczWszystkie = new ToolStripButton("&Zaznacz wszystkie osoby");
      this.toolstripbuttonZaznaczWszystkie.Click += new System.EventHandler(this.toolstripbuttonZaznaczWszystkie_Click);

      this.toolstripbuttonOK = new ToolStripButton("&OK");
      this.toolstripbuttonOK.Click += new System.EventHandler(this.toolstripbuttonOK_Click);
      this.toolstripbuttonOK.Visible = false;

      dropdownGrid.Items.AddRange(new ToolStripItem[] {this.toolstripbuttonZaznaczWszystkie, this.toolstripbuttonOK });
    
      this.splitbutton2OknoWyboruKP.DefaultItem = this.toolstripbuttonZaznaczWszystkie;
      this.splitbutton2OknoWyboruKP.Text = this.splitbutton2OknoWyboruKP.DefaultItem.Text;
    }

    /// <summary>
    /// Passes nulls because the tab handler ignores its arguments; focusing the grid lets keyboard
    /// selection start at once.
    /// </summary>
    private void InitFinite()
    {
      //pierwsze zbudowanie filtra
      this.tabOknoWyboruKP_SelectedIndexChanged(null, null);
      //ustawienie uchwytu sterującego na grida wyboru
      this.gridOknoWyboruKP.Select();
    }

    /// <summary>
    /// Gives the structure tree the company short name; does nothing if the context or its
    /// XKPFirmaCechy is null.
    /// </summary>
    protected override void ParametryStrukturyOrg()
    {
      if (refCtrlKontekstowa == null) return;
      if (refCtrlKontekstowa.XKPFirmaCechy == null) return;
      this.ucXSOTree.NazwaFirmy = this.refCtrlKontekstowa.XKPFirmaCechy.naSkrFirmy;
    }
    #endregion metody i funkcje obłsugi eventów

    #region Metody publiczne

    /// <summary>
    /// Reloads through the context before showing the window modally; ShowDialog returns once the
    /// window is hidden by OK or closed.
    /// </summary>
    public override void WywolanieInfraMenu(IWin32Window oknoRodzica)
    {
      OdswiezenieGrida();
      this.ShowDialog(oknoRodzica);
    }

    public override Infra.Bezpieczenstwo.Uprawnienia UprawnieniaOperatora
    {
      get { return this.refCtrlKontekstowa.UprawnieniaOperatora; }
    }
    #endregion

    #region Metody Event Handlers

    /// <summary>
    /// Only in Single mode does Enter confirm, by clicking the OK item; in Multi mode this handler
    /// ignores Enter.
    /// </summary>
    private void OknoWyborOsobXKOP_KeyDown(object sender, KeyEventArgs e)
    {
      if (this.trybPracySlownika == TrybPracySlownikaEnum.Single &&
          e.KeyCode == Keys.Return)
        this.toolstripbuttonOK.PerformClick();
    }
    /// <summary>
    /// Removes this window from the static event; a new delegate on the same method and target
    /// matches the one added. Any exception is swallowed. Hide does not raise FormClosing, so a
    /// hidden window stays subscribed.
    /// </summary>
    private void OknoWyborOsobXKOP_FormClosing(object sender, FormClosingEventArgs e)
    {
      try
      {
        ModyfikacjaXKOP -= new ModyfikacjaXKOPHandler(OdswiezenieGrida);
      }
      catch { }
    }

    /// <summary>
    /// The status tab gets the empty dropdown and hides the left tool panel; the structure tab gets
    /// the filter and reset items and shows the panel. Any other tab leaves both as they were.
    /// </summary>
    private void tabOknoWyboruKP_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (this.tabOknoWyboruKP.SelectedTab == this.tabpageStatus)
      {
        this.splitbutton1OknoWyboruKP.DropDown = this.dropdownStatus;
        panel1toolbuttons.Visible = false;
      }
      else if (this.tabOknoWyboruKP.SelectedTab == this.tabpageStruktOrg)
      {
        this.splitbutton1OknoWyboruKP.DropDown = this.dropdownStrukt;
        panel1toolbuttons.Visible = true;
      }
    }
    /// <summary>
    /// Each step needs the one before it: the model number for the current period and module (a
    /// negative value means none), the model list entry, the structure handle, the tree node
    /// picked, and the definition element for that node. At the first failure a message is shown
    /// and the filter stays as it was.
    /// </summary>
    private void toolstripbuttonFiltrujWgSO_Click(object sender, EventArgs e)
    {
      int nrDef = XSOUser.DajNrDef(CntrlXOkresy.okresFirmy.okresO, XKPConst.SymbolModulu,TypModeluXSO.Podstawowy.Symbol[0]);

      if (nrDef < 0)
      {
        OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP014("podstawowego", XKPConst.SymbolModulu));
        return;
      }
      XSOWykaz xsowykaz = XSOWykaz.DajObiekt(nrDef, CntrlXOkresy.okresFirmy.okresO);

      if (xsowykaz == null)
      {
        OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP008("WYKAZ MODELI STRUKTURY ORGANIZACYJNEJ"));
        return;
      }

      if (this.ctrlXSODef == null)
      {
        ctrlXSODef = CntrlXSODef.DajUchwyt(this.refCtrlKontekstowa.UprawnieniaOperatora);
        if (this.ctrlXSODef == null)
        {
          OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP001("DEFINICJI STRUKTURY ORGANIZACYJNEJ"));
          return;
        }
      }

      XSODef xsodef = null;
      WezelModelu wezelModelu = null;
      try
      {
          // An exception from the tree is treated like having no node picked.
          wezelModelu = this.ucXSOTree.WybranyElement;
      }
      catch
      {
      }

      if (wezelModelu == null)
      {
        OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP015(""));
        return;
      }

      try
      {
        // An exception here, for example when LpPoz has no value, leaves xsodef null and shows the
        // message below.
        xsodef = XSODef.DajObiekt(xsowykaz.okresO, xsowykaz.nrDef,(int)wezelModelu.LpPoz.Value);
      }
      catch { }
      if (xsodef == null) OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP008("ELEMENT DEFINICJI STRUKTURY ORGANIZACYJNEJ"));
      else ZmianaWarunkowFiltrowaniaWgSO(xsodef);
    }
    /// <summary>
    /// Clears only the structure part; the status filter stays in force.
    /// </summary>
    private void toolstripbuttonResetujFiltrWgSO_Click(object sender, EventArgs e)
    {
      this.filtrStruktOrg = "";
      ZmianaWarunkowFiltrowania();
    }

    /// <summary>
    /// Puts the cursor at row 0 and stretches the selection to the last row; with 3 rows, RowSel
    /// becomes 2.
    /// </summary>
    private void toolstripbuttonZaznaczWszystkie_Click(object sender, EventArgs e)
    {
      this.gridOknoWyboruKP.Row = 0;
      this.gridOknoWyboruKP.Col = 0;
      this.gridOknoWyboruKP.RowSel = this.gridOknoWyboruKP.Rows.Count - 1;
      this.splitbutton2OknoWyboruKP.DefaultItem = this.toolstripbuttonZaznaczWszystkie;
      this.splitbutton2OknoWyboruKP.Text = this.splitbutton2OknoWyboruKP.DefaultItem.Text;
    }
    /// <summary>
    /// The grid selection decides which rows reach the context. Hiding keeps the instance, its data
    /// and its event subscription alive for the next ShowDialog.
    /// </summary>
    protected virtual void toolstripbuttonOK_Click(object sender, EventArgs e)
    {
      //Przekazanie tylko wybranych osób do Kontekstu wyboru osoby KP (poprzez Null-a trafią wszystkie osoby
      IXKOPWybraneOsobyDataTable tab = this.RefWYBOROSOBDataSet.WybraneOsoby(this.gridOknoWyboruKP);
      this.refCtrlKontekstowa.WybranaOsoba.InicjowanieKolekcjiWybranychOsob(tab);
      this.Hide();
    }

    private void toolstripbuttonZwinWszystko_Click(object sender, EventArgs e)
    {
      this.splitbutton1OknoWyboruKP.DefaultItem = this.toolstripbuttonZwinWszystko;
      this.splitbutton1OknoWyboruKP.Text = this.splitbutton1OknoWyboruKP.DefaultItem.Text;
    }

    private void toolstripbuttonRozwinWszystko_Click(object sender, EventArgs e)
    {
      this.splitbutton1OknoWyboruKP.DefaultItem = this.toolstripbuttonRozwinWszystko;
      this.splitbutton1OknoWyboruKP.Text = this.splitbutton1OknoWyboruKP.DefaultItem.Text;
    }

    #endregion Event Handlers

    #region Metody publiczne

    /// <summary>
    /// Multi gives ListBox selection with "select all" as the default item; Single gives whole-row
    /// selection with OK as the default item and clears the context's current pick through
    /// WyborOsobyIndeks(-1, false). Any other value changes no controls but is still stored. It
    /// needs the buttons made by the public constructor.
    /// </summary>
    public virtual void UstawTrybPracySlownika(TrybPracySlownikaEnum trybpracy)
    {
      switch (trybpracy)
      {
        case TrybPracySlownikaEnum.Multi:
          this.gridOknoWyboruKP.SelectionMode = SelectionModeEnum.ListBox;
          this.splitbutton2OknoWyboruKP.DefaultItem = this.toolstripbuttonZaznaczWszystkie;
          this.toolstripbuttonZaznaczWszystkie.Visible = true;
          this.toolstripbuttonOK.Visible = false;
          break;
        case TrybPracySlownikaEnum.Single:
          this.gridOknoWyboruKP.SelectionMode = SelectionModeEnum.Row;
          this.splitbutton2OknoWyboruKP.DefaultItem = this.toolstripbuttonOK;
          this.toolstripbuttonZaznaczWszystkie.Visible = false;
          this.toolstripbuttonOK.Visible = true;
          this.refCtrlKontekstowa.WybranaOsoba.WyborOsobyIndeks(-1,false);
          break;
      }
      this.splitbutton2OknoWyboruKP.Text = this.splitbutton2OknoWyboruKP.DefaultItem.Text;
      this.trybPracySlownika = trybpracy;
    }

    private void ZmianaWarunkowFiltrowania()
    {
      // If either fragment is empty the product of the lengths is 0, so no AND is added. With
      // "(Status='P')" and "_KomorkaKod='0000123'" the result is "(Status='P') AND
      // _KomorkaKod='0000123'"; with both empty the filter is empty and shows all rows.
      string koncowka = this.filtrStatus.Length * this.filtrStruktOrg.Length < 1 ? "" : " AND ";
      string woFilterAfter = "";
      woFilterAfter = this.filtrStatus + koncowka + this.filtrStruktOrg;
      this.gridOknoWyboruKP.OriginalFilter = woFilterAfter;
      this.wyborosobBindingSource.Filter = woFilterAfter;
      // Turns drawing back on after ZmianaWarunkowFiltrowaniaWgSO switched it off.
      this.gridOknoWyboruKP.Redraw = true;
      this.gridOknoWyboruKP.Refresh();
    }
   
    public override void ZmianaWarunkowFiltrowaniaStatus()
    {
      // Skipped at design time, when the tree and data are not ready.
      if (LicenseManager.UsageMode == LicenseUsageMode.Designtime || this.DesignMode)
        return;

      // Filtr statusowy
      string statusfiltr = "";
      string operator_sum = "";

      // A filter is built only while the status tab is active; on any other tab both strings stay
      // empty, so the status filter is cleared.
      if (this.tabOknoWyboruKP.SelectedTab == this.tabpageStatus)
      {
        // Each checked child of the first root node adds an equality on its status letter, joined
        // by OR; children with other names are skipped.
        foreach (TreeNode treenode in this.treeStatus.Nodes[0].Nodes)
        {
          if (treenode.Checked)
          {
            switch (treenode.Name)
            {
              case "PracownikNode":
                {
                  statusfiltr += operator_sum + "Status='P'";
                  operator_sum = " OR ";
                  break;
                }
              case "UczenNode":
                {
                  statusfiltr += operator_sum + "Status='U'";
                  operator_sum = " OR ";
                  break;
                }
              case "TymczasowyNode":
                {
                  statusfiltr += operator_sum + "Status='T'";
                  operator_sum = " OR ";
                  break;
                }
              case "StazystaNode":
                {
                  statusfiltr += operator_sum + "Status='S'";
                  operator_sum = " OR ";
                  break;
                }
              case "ObcyNode":
                {
                  statusfiltr += operator_sum + "Status='O'";
                  operator_sum = " OR ";
                  break;
                }
            }
          }
        }
        // The second root node adds every status starting with A.
        TreeNode awplusnode = this.treeStatus.Nodes[1];
        if (awplusnode.Checked)
        {
          statusfiltr += operator_sum + "Status LIKE 'A%'";
          operator_sum = " OR ";
        }
        // With nothing checked, the filter 0=1 matches no row, so the grid is empty instead of
        // unfiltered.
        if (statusfiltr.Length < 1)
        {
          statusfiltr = "0=1";
        }
      }
      
      // Brackets are added only if at least one clause was added, so the OR chain holds together
      // under the AND; 0=1 is left bare. With P and T checked this gives "(Status='P' OR
      // Status='T')".
      if (operator_sum.Length < 1)
        this.filtrStatus = statusfiltr;
      else
        this.filtrStatus = "(" + statusfiltr + ")";
      ZmianaWarunkowFiltrowania();
    }

    /// <summary>
    /// Turns drawing off before the filter changes; ZmianaWarunkowFiltrowania turns it back on. In
    /// design mode it returns before that.
    /// </summary>
    public void ZmianaWarunkowFiltrowaniaWgSO(XSODef xsodef)
    {
      if (LicenseManager.UsageMode == LicenseUsageMode.Designtime || this.DesignMode)
        return;
      this.gridOknoWyboruKP.Redraw = false;

      // Filtr wg struktury organizacyjnej
      string struktfilter = "";
      string koncowka = "";

      //definicja slownikowa 
      if (xsodef.sySlowSegm == XKPConst.SymbolSlKOrg)
        koncowka = xsodef.kodElem;
      //definicja polskladowa 
      else
      {
        // For a composite element the unit code is cut from adresPop; with the symbol at index 5,
        // the code is the 7 characters from index 8. This needs at least 10 characters from pos,
        // or Substring throws.
        int pos = xsodef.adresPop.IndexOf(XKPConst.SymbolSlKOrg);
        if (pos < 0)
        { /*metoda jest nad słownikiem*/}
        else
          koncowka = xsodef.adresPop.Substring(pos + 3, 7); //3 to offset od symbolu do pozycji kodu 7 to stała ilość cyfr    
      }

      // With no code found, the structure filter becomes empty, which drops the structure
      // restriction.
      if (koncowka.Length > 0)
        struktfilter = "_KomorkaKod='" + koncowka + "'";

      this.filtrStruktOrg = struktfilter;

      ZmianaWarunkowFiltrowania();
    }

    /// <summary>
    /// Reloading is left to the context, which refills the dataset the grid is bound to; it is
    /// called before each ShowDialog and on the shared event.
    /// </summary>
    public virtual void OdswiezenieGrida()
    {
      refCtrlKontekstowa.WczytanieDanychWYBOROSOBDataSet();
    }

    #endregion Metody publiczne

    #region Metody chronione
    /// <summary>
    /// Loads the tree for the base structure model of the current company period; if no model list
    /// entry is found the tree is not loaded. A null handle is replaced by a new one for this call
    /// only, and the field is not updated.
    /// </summary>
    protected virtual void WczytanieStrukturXSO(CntrlXSODef ctrlxsodef)
    {
      DateTime czas = DateTime.Now;
      XOkresy okres = CntrlXOkresy.okresFirmy;
      int nrDef = XSOUser.DajNrDef(okres.okresO, XKPConst.SymbolModulu, TypModeluXSO.Podstawowy.Symbol[0]);
      XSOWykaz xsowykaz = XSOWykaz.DajObiekt(nrDef, okres.okresO);

      if (xsowykaz != null)
      {
        if (ctrlxsodef == null) ctrlxsodef = new CntrlXSODef(this.refCtrlKontekstowa.UprawnieniaOperatora);
        ucXSOTree.WczytajDrzewo(xsowykaz.nrDef.Value, xsowykaz.okresO.Value, ctrlxsodef);
      }
  }
    #endregion Metody chronione
  }
}
