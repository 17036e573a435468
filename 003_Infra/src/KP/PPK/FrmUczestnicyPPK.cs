/*
 * Manages the participants of a PPK program in one window. The combo box picks a program row from
 * the XFirmaCechyPPK table of dsPPK, and OdswiezDane reloads that program's people, events and
 * payments into the same dataset through cntrl. One tree grid, bound through bdsKOPPPK to
 * KPKOP_PPK_OSOBY, serves all four tabs; each tab changes which columns show, which child relation
 * expands and whether cells can be edited. Each action reads the selected grid row, opens a modal
 * dialog, writes through cntrl and then calls OdswiezDane so the grid shows what was stored. The
 * formaZaladowana flag keeps the combo box and tab handlers idle until FrmUczestnicyPPK_Load has
 * finished its first full setup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Infra.Bezpieczenstwo;
using Infra.Konwersje;
using Infra.KP.Properties;
using Infra.Standardy;
using Infra.Typy;

namespace Infra.KP.PPK
{

    
/// <summary>
/// Holds a controller and a permissions object passed in by the caller, plus a typed DSPPK dataset
/// created in InitializeComponent. Reads and writes go through the controller, while the dataset is
/// the store that the grid and combo box bind to. Child dialogs and reports receive the same
/// permissions and controller, so they work against the same back end as this window.
/// </summary>
public class FrmUczestnicyPPK : System.Windows.Forms.Form
{
    /// <summary>
    /// These names are used twice: as keys into the grid's Styles collection in
    /// dgTree_OwnerDrawCell, and as event type values compared with Zdarzenie or zdarzenie. The
    /// grid style names must therefore match the stored event type strings.
    /// </summary>
    private const string StylZmiana = "ZMIANA";
    private const string StylOdmowa = "ODMOWA";
    private const string StylRezygnacja = "REZYGNACJA";

    private System.Windows.Forms.Panel panelButtons;
    private Formy.InfraFormExtender infraFormExtender;

    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox cbxXFirmaCechyPPK;

    /// <summary>
    /// Shared dataset. XFirmaCechyPPK feeds the combo box through bdsPPK and KPKOP_PPK_OSOBY feeds
    /// the grid through bdsKOPPPK. Its child relations to KPKOP_PPK and PPKWplaty supply the rows
    /// shown when a person is expanded. OdswiezDane passes this same object to cntrl, so the
    /// bindings stay attached across reloads.
    /// </summary>
    private DSPPK dsPPK;
    private System.Windows.Forms.BindingSource bdsPPK;
    private System.Windows.Forms.BindingSource bdsKOPPPK;
    private System.Windows.Forms.Button btnDopisz;

    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.TabControl tabControl;
    private System.Windows.Forms.TabPage PRACOWNICY;
    private System.Windows.Forms.TabPage IDENTYFIKATORY;
    private System.Windows.Forms.TabPage SKLADKI;

    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStripMenuItem akcjeZbioroweToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem mnuDopiszZbirowoNowiPrac;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem specjalneToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem mnuDopiszZbiorowoWstapieniePPK;
    private System.Windows.Forms.Button btnEdycjaDanych;
    private System.Windows.Forms.Button btnRezygnacjaOdmowa;
    private System.Windows.Forms.Button btnUsun;
    private Formy.DropDownButton dbtnNowaZmiana;
    private System.Windows.Forms.ContextMenuStrip cmnuNowaZmiana;
    private System.Windows.Forms.ToolStripMenuItem cmnuZmianaDeklaracji;
    private System.Windows.Forms.ToolStripMenuItem cmnuZmianaDanychKontaktowych;
    private System.Windows.Forms.ToolStripMenuItem cmnuPrzystapienieDoPPK;
    private System.Windows.Forms.Label lblInformacjaZdarzenie;
    private Formy.C1FlexDataTree dgTree;
    private System.Windows.Forms.ToolStripMenuItem cmnuWznowienieWplat;
    private System.Windows.Forms.Panel pnlPrzyciskiUczestnicy;
    private System.Windows.Forms.Panel pnlPrzyciskiIdentyfikatory;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.Label lblIdentyfiaktoryPPK;
    private System.Windows.Forms.OpenFileDialog dlgPlikCSVXML;
    private System.Windows.Forms.ToolStripMenuItem wydrukiToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem mnuWydrukOsobDoPPKNaDzien;
    private System.Windows.Forms.ToolStripMenuItem mnuWydrukUczestnikowPPKNaDzien;
    private System.Windows.Forms.ToolStripMenuItem mnuWydrukWymaganychZmianNaDzien;
    private System.Windows.Forms.ToolStripMenuItem importEksportToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem eksportZdarzeńDoPlikuToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem wykazWyeksportowanychZdarzeńToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
    private System.Windows.Forms.ToolStripMenuItem eksportSkładekDoPlikuToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
    private System.Windows.Forms.ToolStripMenuItem importIdentyfikatorówIRachunkówPPKToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
    private System.Windows.Forms.ToolStripMenuItem mnuDaneIdentyfikacyjneUczestnikow;
    private System.Windows.Forms.TabPage WPLATY;
    private System.Windows.Forms.ToolStripMenuItem mnuWydrukWplat;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
    private System.Windows.Forms.ToolStripMenuItem mnuZestawienieKontrolkePitPPK;

    /// <summary>
    /// Set in the constructor after InitializeComponent. Every data load and write in this window
    /// goes through it, so it must be set before Load runs.
    /// </summary>
    private CntrlPPK cntrl = null;
    /// <summary>
    /// Passed unchanged to every child dialog and report; this window never reads it itself.
    /// </summary>
    private Uprawnienia upr = null;
    /// <summary>
    /// Stays false until FrmUczestnicyPPK_Load completes its setup. The combo box and tab handlers
    /// check it, so the selection changes that Load itself causes do not trigger extra reloads.
    /// </summary>
    private bool formaZaladowana = false;


    /// <summary>
    /// Captured by dgTree_StartEdit and compared in dgTree_AfterEdit, so a cell left with its old
    /// text is not written. It is also put back into the row when a save is refused.
    /// </summary>
    private string wartoscPrzedEdycja = null;

    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Builds the designer controls first, so the panel for the extra button exists, and then
    /// stores the controller and permissions. Nothing is loaded here; data arrives in
    /// FrmUczestnicyPPK_Load.
    /// </summary>
    public FrmUczestnicyPPK(Uprawnienia pUpr, CntrlPPK pCntrl)
      : base()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // btnOznaczJakoWyslane_Click nie miał przycisku: wpis, którego eksport zdarzeń nie zapisuje do pliku (rejestracja ze stawkami domyślnymi), oznacza jako zgłoszony
      Button btnOznaczJakoWyslane = new Button { Name = "btnOznaczJakoWyslane", Text = "Oznacz jako wysłane", Location = new Point(383, 25), Size = new Size(135, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right };
      btnOznaczJakoWyslane.Click += this.btnOznaczJakoWyslane_Click;
      // Placed on pnlPrzyciskiUczestnicy, so it shows and hides with that panel when the tab
      // changes. UstawAktywnePrzyciski does not touch it, so on the participants tab it stays
      // visible even with no row selected.
      this.pnlPrzyciskiUczestnicy.Controls.Add(btnOznaczJakoWyslane);
      this.cntrl = pCntrl;
      this.upr = pUpr;
      // ExtendForm runs last, after every control, including the added button, is in place.
      this.infraFormExtender.ExtendForm();
    }

    private string WybranyIDPPK
    {
      // The combo box's ValueMember is IdPPK, so this is the selected program's key. It is null
      // when nothing is selected, and OdswiezDane then leaves the dataset as it was.
      get { return this.cbxXFirmaCechyPPK.SelectedValue as string; }
    }

    public XFirmaCechyPPK WybranaInstytucjaPPK
    {
      get
      {
        XFirmaCechyPPK result = null;
        // Reads bdsPPK.Current rather than the combo box item. The combo box is bound to bdsPPK,
        // so its position follows the selection. Returns null when no program row exists; each
        // action that needs a program checks for that before it goes on.
        if (this.cbxXFirmaCechyPPK.SelectedIndex >= 0)
        {
          DataRow r = ((DataRowView)this.bdsPPK.Current).Row;
          result = XFirmaCechyPPK.DataRow2XFirmaCechyPPK(r);
        }
        return result;
      }
    }

    public DSPPK.KPKOP_PPK_OSOBYRow WybranyWierszOsoba
    {
      get
      {
        DSPPK.KPKOP_PPK_OSOBYRow result = null;
        // Header rows below Rows.Fixed and rows flagged IsNode are skipped, so only plain data
        // rows count. The cast assumes such a row is bound to KPKOP_PPK_OSOBY. Event rows are
        // looked up by WybranyWierszZdarzenie.
        if (this.dgTree.Row >= this.dgTree.Rows.Fixed && !this.dgTree.Rows[this.dgTree.Row].IsNode)
        {
          result = (DSPPK.KPKOP_PPK_OSOBYRow)((DataRowView)this.dgTree.Rows[this.dgTree.Row].DataSource).Row;
        }
        return result;
      }
    }

    private DSPPK.KPKOP_PPKRow WybranyWierszZdarzenie
    {
      get
      {
        // The as-cast yields null when the grid's selected row is not a KPKOP_PPK row. Callers use
        // that to test for an event row first and fall back to the person row.
        DSPPK.KPKOP_PPKRow result = this.dgTree._SelectedRow() as DSPPK.KPKOP_PPKRow;
        return result;
      }
    }

    public DSPPK.KPKOP_PPK_OSOBYRow DajDaneZSiatki(int row)
    {
      DSPPK.KPKOP_PPK_OSOBYRow result = null;
      // The row index must lie between the header rows and Rows.Count. Out-of-range indexes and
      // unbound rows give null, which dgTree_OwnerDrawCell and the edit handlers test before use.
      if (row >= this.dgTree.Rows.Fixed && row < this.dgTree.Rows.Count)
      {
        object d = this.dgTree.Rows[row].DataSource;
        if (d != null)
        {
          result = (DSPPK.KPKOP_PPK_OSOBYRow)((DataRowView)d).Row;
        }
      }
      return result;
    }

    #region funkcje do sterowania widokiem

    private void OdswiezDane()
    {
      // Remembers the grid position, keyed by the NrEwid column, before reloading. After the
      // refill the cursor returns to the same person instead of the first row. Restoring in
      // finally puts it back even when a load throws.
      Formy.PozycjaSiatki p = dgTree._DajPozycjeSiatki(true, true,
        new[] { this.dsPPK.KPKOP_PPK.NrEwidColumn.ColumnName });
      try
      {
        if (this.WybranyIDPPK != null)
        {
          // Both loads fill dsPPK for the selected program only. Where this passes null as the
          // second argument, the participants print passes the chosen date.
          this.cntrl.DajKPKOP_PPK_OSOBYIZdarzenia(this.WybranyIDPPK, null, this.dsPPK);
          this.cntrl.DajKPKOP_PPK_Wplaty(this.WybranyIDPPK, null, null, this.dsPPK);
        }
      }
      finally
      {
        dgTree._PrzywrocPozycjeSiatki(p);
      }
    }

    private void OdswiezPodmiotyPPK()
    {
      // Fills the XFirmaCechyPPK table that the combo box lists. Any selection change this causes
      // refreshes the grid only once formaZaladowana is set.
      this.cntrl.DajXFirmaCechyPPK(this.dsPPK);
    }
    #endregion

    #region funkcje repozycjonujące

    /// <summary>
    /// Prepares the shared grid for the selected tab. It collapses open rows first, since each tab
    /// expands a different relation or shows different child columns. It then applies the header
    /// layout and the expand, edit and panel settings.
    /// </summary>
    private void PrzygotujFormeWybranaZakladka()
    {
      dgTree.CollapseAll();
      UstawKolumnyNaglowek(this.dgTree);
      // The cases match TabPage Name values set in InitializeComponent. A tab with any other name
      // keeps the previous tab's expand, edit and panel settings.
      switch (tabControl.SelectedTab.Name)
      {
        case "PRACOWNICY":
          {
            this.dgTree._PozwolNaRozwijanieZwijanie = true;
            this.dgTree.AllowEditing = false;
            this.pnlPrzyciskiUczestnicy.Visible = true;
            this.pnlPrzyciskiIdentyfikatory.Visible = false;
            break;
          }
        case "IDENTYFIKATORY":
          {
            this.dgTree._PozwolNaRozwijanieZwijanie = false;
            // Only this tab lets the grid edit, and dgTree_AfterEdit then writes the changed
            // identifier or account number. Expanding and collapsing are switched off here.
            this.dgTree.AllowEditing = true;
            this.pnlPrzyciskiUczestnicy.Visible = false;
            this.pnlPrzyciskiIdentyfikatory.Visible = true;
            break;
          }
        case "SKLADKI":
          {
            // SKLADKI and WPLATY hide both button panels, so these tabs only display data.
            this.dgTree._PozwolNaRozwijanieZwijanie = true;
            this.dgTree.AllowEditing = false;
            this.pnlPrzyciskiUczestnicy.Visible = false;
            this.pnlPrzyciskiIdentyfikatory.Visible = false;
            break;
          }
        case "WPLATY":
          {
            this.dgTree._PozwolNaRozwijanieZwijanie = true;
            this.dgTree.AllowEditing = false;
            this.pnlPrzyciskiUczestnicy.Visible = false;
            this.pnlPrzyciskiIdentyfikatory.Visible = false;
            break;
          }
      }
    }

    /// <summary>
    /// Shows the buttons that fit the selected row. An event row offers edit and delete. For a
    /// person row, cntrl.DajStatusWgZdarzenia derives a status from its Zdarzenie and Zgloszono.
    /// That status drives the button set, the entries of the new change menu, and the caption and
    /// enabled state of the refusal/resignation button. With no row selected, all five controls
    /// handled here are hidden.
    /// </summary>
    private void UstawAktywnePrzyciski()
    {
      DSPPK.KPKOP_PPKRow w = this.WybranyWierszZdarzenie;
      if (w != null)
      {
        this.lblInformacjaZdarzenie.Visible = false;
        this.dbtnNowaZmiana.Visible = false;
        this.btnEdycjaDanych.Visible = true;
        this.btnRezygnacjaOdmowa.Visible = false;
        this.btnUsun.Visible = true;
      }
      else
      {
        DSPPK.KPKOP_PPK_OSOBYRow o = this.WybranyWierszOsoba;
        if (o != null)
        {
          StatusPPKEnum status = this.cntrl.DajStatusWgZdarzenia(o.Zdarzenie, o.Zgloszono);
          // A reported entry can be followed by a new change or a resignation but is not edited
          // from here. An unreported one shows the info label and can be edited; the refusal
          // button appears only while the status awaits registration.
          if (o.Zgloszono)
          {
            this.lblInformacjaZdarzenie.Visible = false;
            this.dbtnNowaZmiana.Visible = true;
            this.btnEdycjaDanych.Visible = false;
            this.btnRezygnacjaOdmowa.Visible = true;
            this.btnUsun.Visible = true;
          }
          else
          {
            this.lblInformacjaZdarzenie.Text = "Zmiana typu: " + o.Zdarzenie + " jest wprowadzona i oczekuje na zgłoszenie do PPK";
            this.lblInformacjaZdarzenie.Visible = true;
            this.dbtnNowaZmiana.Visible = false;
            this.btnEdycjaDanych.Visible = true;
            if (status == StatusPPKEnum.OczekujeNaRejestracje)
              this.btnRezygnacjaOdmowa.Visible = true;
            else
              this.btnRezygnacjaOdmowa.Visible = false;
            this.btnUsun.Visible = true;
          }

          // uaktualnij dropdown menu z opcjami nowej zmiany
          if (status == StatusPPKEnum.Aktywny)
          {
            // New change menu by status: Aktywny offers a declaration or contact change, Odmowa
            // offers joining, and Rezygnacja offers resuming payments. Any other status leaves all
            // four entries hidden.
            this.cmnuZmianaDeklaracji.Visible = true;
            this.cmnuZmianaDanychKontaktowych.Visible = true;
            this.cmnuPrzystapienieDoPPK.Visible = false;
            this.cmnuWznowienieWplat.Visible = false;
          }
          else
          {
            this.cmnuZmianaDeklaracji.Visible = false;
            this.cmnuZmianaDanychKontaktowych.Visible = false;
            if (status == StatusPPKEnum.Odmowa)
            {
              this.cmnuPrzystapienieDoPPK.Visible = true;
              this.cmnuWznowienieWplat.Visible = false;
            }
            else if (status == StatusPPKEnum.Rezygnacja)
            {
              this.cmnuPrzystapienieDoPPK.Visible = false;
              this.cmnuWznowienieWplat.Visible = true;
            }
            else
            {
              this.cmnuPrzystapienieDoPPK.Visible = false;
              this.cmnuWznowienieWplat.Visible = false;
            }
          }

          // uaktualnij przycisk odmowa / rezygnacja
          if (status == StatusPPKEnum.OczekujeNaRejestracje)
          {
            // One button serves two actions. btnRezygnacjaOdmowa_Click makes the same status test,
            // so the caption and the action it runs stay in step.
            this.btnRezygnacjaOdmowa.Text = "Odmowa przystąpienia";
          }
          else
          {
            this.btnRezygnacjaOdmowa.Text = "Rezygnacja z PPK";
          }
          if (status != StatusPPKEnum.Aktywny &&
            status != StatusPPKEnum.OczekujeNaRejestracje)
          {
            // Any status other than Aktywny or OczekujeNaRejestracje disables the button. For
            // example, a person whose status is Rezygnacja sees it greyed out.
            this.btnRezygnacjaOdmowa.Enabled = false;
          }
          else
          {
            this.btnRezygnacjaOdmowa.Enabled = true;
          }
        }
        else
        {
          // btnDopisz is not touched here, so a participant can still be added with no row
          // selected.
          this.lblInformacjaZdarzenie.Visible = false;
          this.btnRezygnacjaOdmowa.Visible = false;
          this.btnEdycjaDanych.Visible = false;
          this.dbtnNowaZmiana.Visible = false;
          this.btnUsun.Visible = false;
        }
      }
    }

    /// <summary>
    /// Allows a new change only once the person's current entry has been reported. A row with
    /// Zgloszono false is refused with a message, and a null row gets a "nothing selected" message.
    /// The four change menu handlers and the resignation path call this before building a new
    /// entry.
    /// </summary>
    private bool SprawdzCzyMozliwaNowaZmiana(DSPPK.KPKOP_PPK_OSOBYRow wiersz)
    {
      if (wiersz == null)
      {
        OknaDialogowe.AsteriskSzablon("Nie zaznaczono pozycji", "Uwaga!");
        return false;
      }
      else
      {
        if (!wiersz.Zgloszono)
        {
          // jeżeli istnieje zdarzenie które nie jest jeszcze zgłoszone nie pozwól na dodanie obok niego kolejnego zdarzenia
          Standardy.OknaDialogowe.AsteriskSzablon(
            "Pracownik ma już zapisaną zmianę, która oczekuje na zgłoszenie do PPK. Proszę zmienić wpis lub zgłosić zmianę aby dopisać kolejną.",
            "Nie można zmienic wpisu", this);
          return false;
        }
        return true;
      }
    }

    /// <summary>
    /// Asks before deletion and returns false when nothing is selected or the user declines. A
    /// reported entry other than a refusal gets a warning with No as the default button. Anything
    /// else gets a plain confirmation with Yes as the default.
    /// </summary>
    private bool SprawdzCzyMozliweUsuniecie(KPKOP_PPK dane)
    {
      if (dane == null)
      {
        OknaDialogowe.AsteriskSzablon("Nie zaznaczono pozycji", "Uwaga!");
        return false;
      }
      else
      {
        if (dane.zgloszono.Value && dane.zdarzenie != StylOdmowa)
        {
          DialogResult r = MessageBox.Show(this, "UWAGA: ten wpis został już przekazany do PPK i nie powinien być usuwany. Zamiast usunięcia powinno się zarejestrować nową zmianę lub rezygnacje z PPK." + Environment.NewLine + Environment.NewLine +
            "Czy mimo to nadal chcesz usunąć wpis?",
            "UWAGA: usuwasz zgłoszony wpis",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Warning,
            MessageBoxDefaultButton.Button2);
          if (r == DialogResult.Cancel || r == DialogResult.No)
          {
            return false;
          }
        }
        else
        {
          DialogResult r = MessageBox.Show(this, "Na pewno usunąć zaznaczony wpis?",
            "Usuwanie wpisu",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Question,
            MessageBoxDefaultButton.Button1);
          if (r == DialogResult.Cancel || r == DialogResult.No)
          {
            return false;
          }
        }
        return true;
      }
    }
    #endregion

    #region przekazywanie danych do siatki
    /// <summary>
    /// Chooses the person row layout for the current tab. It is called when a tab is prepared and
    /// from dgTree_SetupColumns when the grid binds KPKOP_PPK_OSOBY.
    /// </summary>
    private void UstawKolumnyNaglowek(Formy.C1FlexDataTree grid)
    {
      switch (this.tabControl.SelectedTab.Name)
      {
        case "PRACOWNICY":
          {
            UstawKolumnyNaglowekZakladkaUczestnicy(grid);
            break;
          }
        case "IDENTYFIKATORY":
          {
            UstawKolumnyNaglowekZakladkaIdentyfikatory(grid);
            break;
          }
        case "SKLADKI":
          {
            UstawKolumnyNaglowekZakladkaSkladki(grid);
            break;
          }
        case "WPLATY":
          {
            UstawKolumnyNaglowekZakladkaWplaty(grid);
            break;
          }
      }
    }

    /// <summary>
    /// Sets the relation column the tree expands, hides the columns not wanted on this tab, and
    /// moves the wanted ones into place. The relation name must match a DataRelation of
    /// KPKOP_PPK_OSOBY; dgTree_AfterDataRefresh adds a grid column for each such relation.
    /// </summary>
    private void UstawKolumnyNaglowekZakladkaUczestnicy(Formy.C1FlexDataTree grid)
    {
      // ukryj wszystko i pokaż text do parowania
      grid.KolumnaRelacjiDoRozwijania = grid.Cols["KPKOP_PPK_OSOBY_KPKOP_PPK"];

      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.IdPPKColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.NrEksportuColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataEksportuColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.CzyIndywWplataColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.IndywWplataProcentColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.IndywWplataDodatProcentColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.Data1NaliczeniaColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.PrzyczynaWystapieniaColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.AktywnyColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataZapisuKStaleColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.RachunekPPKColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.IdEPPKColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.ZgloszonoColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.FirmaDodProcentColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.FirmaDodProcOpisColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.OperColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataCzasColumn.ColumnName].Visible = false;

      // Placement starts at the first non-fixed column, and each Move(pos++) takes the next slot.
      // With one fixed column, Nr ewid. lands at index 1, the name at 2 and E-Mail at 10.
      var pos = grid.Cols.Fixed;
      Column col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.NrEwidColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Nr ewid.";
      col.Width = 40;
      col.Visible = true;
      col.AllowEditing = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.NazwiskoImieColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Nazwisko i imiona";
      col.Width = 200;
      col.Visible = true;
      col.AllowEditing = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataPrzystapieniaZmianyColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Data zmiany";
      col.Width = 90;
      col.Visible = true;
      col.AllowEditing = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.ZdarzenieColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Zdarzenie";
      col.Width = 90;
      col.Visible = true;
      col.AllowEditing = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.WiekColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Wiek";
      col.Width = 40;
      col.Visible = true;
      col.AllowEditing = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.StatusPPKOpisColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Status PPK";
      col.Width = 120;
      col.Visible = true;
      col.AllowEditing = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataWystapieniaColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Data wystąpienia";
      col.Width = 90;
      col.Visible = true;
      col.AllowEditing = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataAutoWznowieniaColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Data autowznowienia";
      col.Width = 90;
      col.Visible = true;
      col.AllowEditing = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.KontaktTelefonColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Telefon";
      col.Width = 90;
      col.Visible = true;
      col.AllowEditing = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.KontaktEMailColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "E-Mail";
      col.Width = 160;
      col.Visible = true;
      col.AllowEditing = false;
    }

    /// <summary>
    /// Uses the same relation as the participants tab, but hides every column except number, name,
    /// EPPK identifier and PPK account. Only the last two allow editing, which matches the two
    /// columns dgTree_AfterEdit saves.
    /// </summary>
    private void UstawKolumnyNaglowekZakladkaIdentyfikatory(Formy.C1FlexDataTree grid)
    {
      // ukryj wszystko i pokaż text do parowania
      grid.KolumnaRelacjiDoRozwijania = grid.Cols["KPKOP_PPK_OSOBY_KPKOP_PPK"];

      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.IdPPKColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.NrEksportuColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataEksportuColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.CzyIndywWplataColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.IndywWplataProcentColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.IndywWplataDodatProcentColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.Data1NaliczeniaColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.PrzyczynaWystapieniaColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.AktywnyColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataZapisuKStaleColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.ZgloszonoColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.FirmaDodProcentColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.FirmaDodProcOpisColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.OperColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataCzasColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataPrzystapieniaZmianyColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.ZdarzenieColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.WiekColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.StatusPPKOpisColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataWystapieniaColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataAutoWznowieniaColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.KontaktTelefonColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.KontaktEMailColumn.ColumnName].Visible = false;


      var pos = grid.Cols.Fixed;
      Column col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.NrEwidColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Nr ewid.";
      col.Width = 40;
      col.Visible = true;
      col.AllowEditing = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.NazwiskoImieColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Nazwisko i imiona";
      col.Width = 200;
      col.Visible = true;
      col.AllowEditing = false;

      // Editable together with the account column below. The grid as a whole becomes editable only
      // when PrzygotujFormeWybranaZakladka switches to this tab.
      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.IdEPPKColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Identyfikator EPPK";
      col.Width = 150;
      col.Visible = true;
      col.AllowEditing = true;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.RachunekPPKColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Rachunek PPK";
      col.Width = 200;
      col.Visible = true;
      col.AllowEditing = true;
    }

    /// <summary>
    /// Shows contribution settings, all read only: status, first calculation date, individual
    /// percentages, and the firm's additional percentage with its description.
    /// </summary>
    private void UstawKolumnyNaglowekZakladkaSkladki(Formy.C1FlexDataTree grid)
    {
      // ukryj wszystko i pokaż text do parowania
      grid.KolumnaRelacjiDoRozwijania = grid.Cols["KPKOP_PPK_OSOBY_KPKOP_PPK"];

      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.IdPPKColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.NrEksportuColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataEksportuColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.CzyIndywWplataColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.IndywWplataProcentColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.IndywWplataDodatProcentColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.PrzyczynaWystapieniaColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.AktywnyColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataZapisuKStaleColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.ZgloszonoColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.FirmaDodProcentColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.FirmaDodProcOpisColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.OperColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataCzasColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataPrzystapieniaZmianyColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.ZdarzenieColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.WiekColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataWystapieniaColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataAutoWznowieniaColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.KontaktTelefonColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.KontaktEMailColumn.ColumnName].Visible = false;

      // ukryj drugorzedne na tej zakladce
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.IdEPPKColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.RachunekPPKColumn.ColumnName].Visible = false;

      var pos = grid.Cols.Fixed;
      Column col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.NrEwidColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Nr ewid.";
      col.Width = 40;
      col.Visible = true;
      col.AllowEditing = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.NazwiskoImieColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Nazwisko i imiona";
      col.Width = 200;
      col.Visible = true;
      col.AllowEditing = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.StatusPPKOpisColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Status PPK";
      col.Width = 120;
      col.Visible = true;
      col.AllowEditing = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.Data1NaliczeniaColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Data 1-go nalcizenia";
      col.Width = 90;
      col.Visible = true;
      col.AllowEditing = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.CzyIndywWplataColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Indyw. wpłata";
      col.Width = 80;
      col.Visible = true;
      col.AllowEditing = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.IndywWplataProcentColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "% indyw. wpł. podst";
      col.Width = 100;
      col.Visible = true;
      col.AllowEditing = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.IndywWplataDodatProcentColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "% wpł. dodat.";
      col.Width = 100;
      col.Visible = true;
      col.AllowEditing = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.FirmaDodProcentColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "% wpł. dodat. firmy";
      col.Width = 100;
      col.Visible = true;
      col.AllowEditing = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.FirmaDodProcOpisColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Opis wpłaty dodatkowej firmy";
      col.Width = 200;
      col.Visible = true;
      col.AllowEditing = false;
    }

    /// <summary>
    /// Expands the PPKWplaty relation instead of the events relation. On this tab the children of
    /// each person are payment rows, laid out by UstawKolumnyPozycjeZakladkaWplaty.
    /// </summary>
    private void UstawKolumnyNaglowekZakladkaWplaty(Formy.C1FlexDataTree grid)
    {
      // ukryj wszystko i pokaż text do parowania
      grid.KolumnaRelacjiDoRozwijania = grid.Cols["KPKOP_PPK_OSOBY_PPKWplaty"];

      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.IdPPKColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.NrEksportuColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataEksportuColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.CzyIndywWplataColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.IndywWplataProcentColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.IndywWplataDodatProcentColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.PrzyczynaWystapieniaColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.AktywnyColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataZapisuKStaleColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.ZgloszonoColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.FirmaDodProcentColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.FirmaDodProcOpisColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.OperColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataCzasColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataPrzystapieniaZmianyColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.ZdarzenieColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.WiekColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataWystapieniaColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.DataAutoWznowieniaColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.KontaktTelefonColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.KontaktEMailColumn.ColumnName].Visible = false;

      // ukryj drugorzedne na tej zakladce
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.IdEPPKColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.RachunekPPKColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.Data1NaliczeniaColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.CzyIndywWplataColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.IndywWplataProcentColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.IndywWplataDodatProcentColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.FirmaDodProcentColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.FirmaDodProcOpisColumn.ColumnName].Visible = false;

      // Only number, name and status stay visible on person rows; payment details appear in the
      // expanded rows.
      var pos = grid.Cols.Fixed;
      Column col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.NrEwidColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Nr ewid.";
      col.Width = 40;
      col.Visible = true;
      col.AllowEditing = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.NazwiskoImieColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Nazwisko i imiona";
      col.Width = 200;
      col.Visible = true;
      col.AllowEditing = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK_OSOBY.StatusPPKOpisColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Status PPK";
      col.Width = 120;
      col.Visible = true;
      col.AllowEditing = false;
    }

    /// <summary>
    /// Lays out and sorts the child rows shown under an expanded person. Sort takes a first and a
    /// last column index. The layout methods place the change date and ExprNotZgloszono next to
    /// each other, so on the event tabs the child rows are ordered newest change date first, both
    /// keys descending.
    /// </summary>
    private void UstawKolumnyPozycje(Formy.C1FlexDataTree grid)
    {
      switch (this.tabControl.SelectedTab.Name)
      {
        case "PRACOWNICY":
          {
            UstawKolumnyPozycjeZakladkaUczestnicy(grid);
            grid.Sort(SortFlags.Descending,
              grid.Cols[this.dsPPK.KPKOP_PPK.DataPrzystapieniaZmianyColumn.ColumnName].Index,
              grid.Cols[this.dsPPK.KPKOP_PPK.ExprNotZgloszonoColumn.ColumnName].Index
              );
            break;
          }
        case "IDENTYFIKATORY":
          {
            // On this tab the child rows are sorted without a child column layout being applied
            // first.
            grid.Sort(SortFlags.Descending,
              grid.Cols[this.dsPPK.KPKOP_PPK.DataPrzystapieniaZmianyColumn.ColumnName].Index,
              grid.Cols[this.dsPPK.KPKOP_PPK.ExprNotZgloszonoColumn.ColumnName].Index
              );
            break;
          }
        case "SKLADKI":
          {
            UstawKolumnyPozycjeZakladkaSkladki(grid);
            grid.Sort(SortFlags.Descending,
              grid.Cols[this.dsPPK.KPKOP_PPK.DataPrzystapieniaZmianyColumn.ColumnName].Index,
              grid.Cols[this.dsPPK.KPKOP_PPK.ExprNotZgloszonoColumn.ColumnName].Index
              );
            break;
          }
        case "WPLATY":
          {
            UstawKolumnyPozycjeZakladkaWplaty(grid);
            // Payments sort with the newest year first. With the WPLATY layout, the two indexes
            // span year, month, registry, payment kind and transfer date.
            grid.Sort(SortFlags.Descending,
              grid.Cols[this.dsPPK.PPKWplaty.RokColumn.ColumnName].Index,
              grid.Cols[this.dsPPK.PPKWplaty.DataPrzekazaniaPlikuColumn.ColumnName].Index
              );
            break;
          }
      }
    }

    private void UstawKolumnyPozycjeZakladkaUczestnicy(Formy.C1FlexDataTree grid)
    {
      // Hides the key and person fields already shown on the parent row, plus the audit and
      // contribution fields. Columns not listed keep their current visibility.
      grid.Cols[this.dsPPK.KPKOP_PPK.NrEwidColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.IdPPKColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.NazwiskoImieColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.NrEksportuColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.DataEksportuColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.CzyIndywWplataColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.IndywWplataProcentColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.IndywWplataDodatProcentColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.Data1NaliczeniaColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.AktywnyColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.DataZapisuKStaleColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.RachunekPPKColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.IdEPPKColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.FirmaDodProcentColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.FirmaDodProcOpisColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.OperColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.DataCzasColumn.ColumnName].Visible = false;

      var pos = grid.Cols.Fixed;
      Column col = grid.Cols[this.dsPPK.KPKOP_PPK.DataPrzystapieniaZmianyColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Data zmiany";
      col.Width = 90;

      // Zero width and hidden. It serves only as the second sort key, placed right after the
      // change date so the sort range covers both.
      col = grid.Cols[this.dsPPK.KPKOP_PPK.ExprNotZgloszonoColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Oczekuje";
      col.Width = 0;
      col.Visible = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK.WiekColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Wiek";
      col.Width = 40;

      col = grid.Cols[this.dsPPK.KPKOP_PPK.ZdarzenieColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Zdarzenie";
      col.Width = 80;

      // Visible on child rows, although the header layout hides it on person rows; there the
      // status cell colour in dgTree_OwnerDrawCell reflects it instead.
      col = grid.Cols[this.dsPPK.KPKOP_PPK.ZgloszonoColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Zgłoszono";
      col.Width = 40;

      col = grid.Cols[this.dsPPK.KPKOP_PPK.DataWystapieniaColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Data wystąpienia";
      col.Width = 90;

      col = grid.Cols[this.dsPPK.KPKOP_PPK.DataAutoWznowieniaColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Data autowznowienia";
      col.Width = 90;

      col = grid.Cols[this.dsPPK.KPKOP_PPK.PrzyczynaWystapieniaColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Przyczyna wystąpienia";
      col.Width = 100;

      col = grid.Cols[this.dsPPK.KPKOP_PPK.KontaktTelefonColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Telefon";
      col.Width = 90;

      col = grid.Cols[this.dsPPK.KPKOP_PPK.KontaktEMailColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "E-Mail";
      col.Width = 160;
    }

    /// <summary>
    /// The first five columns follow the participants layout, in the same order. After them come
    /// contribution settings instead of exit and contact data.
    /// </summary>
    private void UstawKolumnyPozycjeZakladkaSkladki(Formy.C1FlexDataTree grid)
    {
      grid.Cols[this.dsPPK.KPKOP_PPK.NrEwidColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.IdPPKColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.NazwiskoImieColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.NrEksportuColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.DataEksportuColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.AktywnyColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.DataZapisuKStaleColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.RachunekPPKColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.IdEPPKColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.OperColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.DataCzasColumn.ColumnName].Visible = false;

      grid.Cols[this.dsPPK.KPKOP_PPK.DataWystapieniaColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.DataAutoWznowieniaColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.PrzyczynaWystapieniaColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.KontaktTelefonColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.KPKOP_PPK.KontaktEMailColumn.ColumnName].Visible = false;

      var pos = grid.Cols.Fixed;
      Column col = grid.Cols[this.dsPPK.KPKOP_PPK.DataPrzystapieniaZmianyColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Data zmiany";
      col.Width = 90;

      col = grid.Cols[this.dsPPK.KPKOP_PPK.ExprNotZgloszonoColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Oczekuje";
      col.Width = 0;
      col.Visible = false;

      col = grid.Cols[this.dsPPK.KPKOP_PPK.WiekColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Wiek";
      col.Width = 40;

      col = grid.Cols[this.dsPPK.KPKOP_PPK.ZdarzenieColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Zdarzenie";
      col.Width = 80;

      col = grid.Cols[this.dsPPK.KPKOP_PPK.ZgloszonoColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Zgłoszono";
      col.Width = 40;

      col = grid.Cols[this.dsPPK.KPKOP_PPK.Data1NaliczeniaColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Data 1-go naliczenia";
      col.Width = 90;

      col = grid.Cols[this.dsPPK.KPKOP_PPK.CzyIndywWplataColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Indyw. wpłata";
      col.Width = 80;

      col = grid.Cols[this.dsPPK.KPKOP_PPK.IndywWplataProcentColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "% indyw. wpł. podst";
      col.Width = 100;

      col = grid.Cols[this.dsPPK.KPKOP_PPK.IndywWplataDodatProcentColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "% wpł. dodat.";
      col.Width = 100;

      col = grid.Cols[this.dsPPK.KPKOP_PPK.FirmaDodProcentColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "% wpł. dodat. firmy";
      col.Width = 100;

      col = grid.Cols[this.dsPPK.KPKOP_PPK.FirmaDodProcOpisColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Opis wpłaty dodatkowej firmy";
      col.Width = 200;
    }

    /// <summary>
    /// Payment rows hide the key, base amounts, tax date and audit columns. Period, registry, kind,
    /// transfer date and four amounts show in that order.
    /// </summary>
    private void UstawKolumnyPozycjeZakladkaWplaty(Formy.C1FlexDataTree grid)
    {
      grid.Cols[this.dsPPK.PPKWplaty.NrEwidColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.PPKWplaty.IdPPKColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.PPKWplaty.PodstawaSkladekColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.PPKWplaty.PodstSkladkaObnizonaColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.PPKWplaty.DataObliczeniaPodatkuColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.PPKWplaty.OperColumn.ColumnName].Visible = false;
      grid.Cols[this.dsPPK.PPKWplaty.DataCzasColumn.ColumnName].Visible = false;

      var pos = grid.Cols.Fixed;
      Column col = grid.Cols[this.dsPPK.PPKWplaty.RokColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Rok";
      col.Width = 90;

      col = grid.Cols[this.dsPPK.PPKWplaty.miesColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Miesiąc";
      col.Width = 90;

      col = grid.Cols[this.dsPPK.PPKWplaty.RejestrLPColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Rejestr";
      col.Width = 90;

      col = grid.Cols[this.dsPPK.PPKWplaty.RodzajWplatyColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Rodzaj wpłaty";
      col.Width = 90;

      col = grid.Cols[this.dsPPK.PPKWplaty.DataPrzekazaniaPlikuColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Data przekazania";
      col.Width = 90;

      col = grid.Cols[this.dsPPK.PPKWplaty.SkladkaPodZakColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Podstawowa zakład";
      // N2 is the .NET numeric format with two decimals and group separators. Under an en-US
      // culture, 1234.5 shows as 1,234.50; the separators follow the current culture.
      col.Format = "N2";
      col.Width = 90;

      col = grid.Cols[this.dsPPK.PPKWplaty.SkladkaDodZakColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Dodatkowa zakład";
      col.Format = "N2";
      col.Width = 90;

      col = grid.Cols[this.dsPPK.PPKWplaty.SkladkaPodUczColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Podstawowa uczestnik";
      col.Format = "N2";
      col.Width = 90;

      col = grid.Cols[this.dsPPK.PPKWplaty.SkladkaDodUczColumn.ColumnName];
      col.Move(pos++);
      col.Caption = "Dodatkowa uczestnik";
      col.Format = "N2";
      col.Width = 90;
    }
    #endregion

    #region zdarzenia formularza
    /// <summary>
    /// Loads programs before anything reads the combo box, picks cntrl's default program when one
    /// is returned, sorts by name, loads data and prepares the first tab. Setting SelectedValue
    /// fires SelectedIndexChanged, which does nothing yet because formaZaladowana is still false.
    /// OdswiezDane therefore runs once, explicitly.
    /// </summary>
    private void FrmUczestnicyPPK_Load(object sender, System.EventArgs e)
    {
      try
      {
        this.OdswiezPodmiotyPPK();
        string idXFirmaCechyPpk = this.cntrl.DajDomyslneIdPPK();
        if (idXFirmaCechyPpk != null)
        {
          this.cbxXFirmaCechyPPK.SelectedValue = idXFirmaCechyPpk;
        }
        this.dgTree.Sort(SortFlags.Ascending, this.dgTree.Cols[this.dsPPK.KPKOP_PPK_OSOBY.NazwiskoImieColumn.ColumnName].Index);
        this.OdswiezDane();
        this.tabControl.SelectedTab = this.PRACOWNICY;
        this.PrzygotujFormeWybranaZakladka();
        this.UstawAktywnePrzyciski();
        // Set only after every step above succeeded. If a step throws, the flag stays false, and
        // later combo box or tab changes leave the grid as it is.
        this.formaZaladowana = true;
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorWLoad(ex);
      }
    }

    /// <summary>
    /// Runs two first-use checks after the window appears. With no program rows, it explains the
    /// module, opens the dictionary through cntrl.PokazSlownik and reloads. With no person rows,
    /// checked after that reload, it offers the bulk add and starts it through the menu item, whose
    /// handler repeats the program check.
    /// </summary>
    private void FrmUczestnicyPPK_Shown(object sender, EventArgs e)
    {

      if (this.dsPPK.XFirmaCechyPPK.Count == 0)
      {
        // to pierwszy raz więc wyświetl dodatkowe informacja powitalne
        string t = "Witaj w module PPK" + Environment.NewLine + Environment.NewLine +
          "Okno uczestników PPK to główne okno do obsługi zgłoszeń, zmian i rezygnacji pracowników z PPK." + Environment.NewLine +
          "Przed rozpoczęciem pracy należy dodać informacje o umowie z instytucją finansową PPK.";

        MessageBox.Show(this, t, "Rozpoczęcie pracy z modułem PPK",
          MessageBoxButtons.OK,
          MessageBoxIcon.Information);

        try
        {
          this.cntrl.PokazSlownik();
          OdswiezPodmiotyPPK();
          OdswiezDane();
        }
        catch (Exception ex)
        {
          // A failure in the dictionary or the reload is reported without closing the window, and
          // the person check below still runs.
          OknaDialogowe.ErrorSzablon(this, ex);
        }

      }

      if (this.dsPPK.KPKOP_PPK_OSOBY.Count == 0)
      {
        // to pierwszy raz więc wyświetl dodatkowe informacja powitalne
        string t = "Witaj module PPK" + Environment.NewLine + Environment.NewLine +
          "Możemy za Ciebie wyszukać i dodać do listy wszystkich pracowników uprawnionych do przystąpienia do PPK." + Environment.NewLine +
          "Dla każdej osoby dodanej do listy będzie można określić między innymi:" + Environment.NewLine +
          "    - procent wpłaty podstawowej i dodatkowej pracownika" + Environment.NewLine +
          "    - procent wpłaty dodatkowej pracodawcy" + Environment.NewLine +
          "    - dane kontaktowe dla PPK" + Environment.NewLine +
          "    - zarejestrować odmowę lub rezygnację z przystąpienia do PPK" + Environment.NewLine + Environment.NewLine +
          "Czy dopisać osoby do listy?";
        DialogResult dr = MessageBox.Show(this, t, "Rozpoczęcie pracy z modułem PPK",
          MessageBoxButtons.YesNo,
          MessageBoxIcon.Question,
          MessageBoxDefaultButton.Button1);
        if (dr == DialogResult.Yes)
        {
          // PerformClick runs mnuDopiszZbiorowoWstapieniePPK_Click as if it were chosen from the
          // menu, with its own dialogs and error handling.
          this.mnuDopiszZbiorowoWstapieniePPK.PerformClick();
        }
      }
    }

    /// <summary>
    /// Ignores the changes raised while Load fills and selects programs. Afterwards, choosing
    /// another program reloads the dataset and re-applies the tab layout.
    /// </summary>
    private void cbxXFirmaCechyPPK_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (!formaZaladowana)
      {
        return;
      }

      this.OdswiezDane();
      this.PrzygotujFormeWybranaZakladka();
      return;
    }

    private void dgTree_AfterDataRefresh(object sender, System.ComponentModel.ListChangedEventArgs e)
    {
      // On a full reset of the main grid, makes sure each child relation of KPKOP_PPK_OSOBY has a
      // grid column named after it and typed IBindingList. The layout methods look these columns
      // up by relation name as KolumnaRelacjiDoRozwijania, so they must exist before a layout
      // runs.
      if (e.ListChangedType == ListChangedType.Reset && sender == this.dgTree)
      {
        // najpierw dodaj wszystkie moliwe kolumny relacji
        foreach (DataRelation r in this.dsPPK.KPKOP_PPK_OSOBY.ChildRelations)
        {
          if (!this.dgTree.Cols.Contains(r.RelationName))
          {
            Column col = this.dgTree.Cols.Add();
            col.Name = r.RelationName;
            col.DataType = typeof(IBindingList);
          }
          else
          {
            Column col = this.dgTree.Cols[r.RelationName];
            // A column that already exists, for instance from the designer's ColumnInfo, gets the
            // type only if it has none.
            if (col.DataType == null)
            {
              col.DataType = typeof(IBindingList);
            }
          }
        }
      }
    }

    private void dgTree_SetupColumns(object sender, System.EventArgs e)
    {
      // Applies the layout that matches the table the grid is bound to. The name comes from
      // DataTable.TableName or, for a list binding, from the BindingSource's DataMember or
      // ITypedList.GetListName. The code expects the source to be one of those two kinds.
      var grid = sender as Formy.C1FlexDataTree;
      if (grid.DataSource != null)
      {
        var tl = grid.DataSource as ITypedList;
        var dt = grid.DataSource as DataTable;
        string tn = "";
        if (tl == null)
        {
          tn = dt.TableName;
        }
        else
        {
          // Mono's BindingSource names the item type (DataRowView) here, not the list: its DataMember is the table.
          var bs = grid.DataSource as BindingSource;
          tn = bs != null && !string.IsNullOrEmpty(bs.DataMember) ? bs.DataMember : tl.GetListName(null);
        }

        // Any table other than KPKOP_PPK_OSOBY, events or payments alike, goes to
        // UstawKolumnyPozycje, which picks its layout from the current tab.
        if (tn == this.dsPPK.KPKOP_PPK_OSOBY.TableName)
        {
          // dane pracowników
          UstawKolumnyNaglowek(grid);
        }
        else
        {
          // dane zdarzeń
          UstawKolumnyPozycje(grid);
        }
      }

    }

    private void bdsKOPPPK_CurrentChanged(object sender, System.EventArgs e)
    {

    }

    private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (!formaZaladowana)
      {
        return;
      }
      // Re-applies the layout and panels for the new tab without reloading data; this is ignored
      // until Load has finished.
      this.PrzygotujFormeWybranaZakladka();
    }

    private void dgMain_LeaveEdit(object sender, RowColEventArgs e)
    {

    }

    /// <summary>
    /// Adds one person. It lists who is eligible today, lets the user pick one, builds a
    /// registration entry dated today, lets the user complete it, stores it, and moves the cursor
    /// to the new row. Cancelling either dialog or picking nobody ends without changes.
    /// </summary>
    private void btnDopisz_Click(object sender, System.EventArgs e)
    {
      try
      {
        XFirmaCechyPPK inst = this.WybranaInstytucjaPPK;
        if (inst == null)
        {
          MessageBox.Show(this, "Proszę dopisać instytucję PPK aby dodać uczestników", "PPK",
            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          return;
        }
        DSPPK dsIt = new DSPPK();
        DateTime dataUprawnien = DateTime.Today;
        // Eligible people are loaded into a separate dataset, so the main dataset and its grid are
        // untouched until the save.
        this.cntrl.DajPracownikowDoPPK(inst.idPPK, dataUprawnien, dsIt);
        string tytWp = "Lista osób uprawnionych do PPK na dzień " + dataUprawnien.ToShortDateString();
        // This text is shown to the user only; the eligibility itself is decided by
        // cntrl.DajPracownikowDoPPK.
        string opisWp = "Poniższa lista przedstawia osoby, które są uprawnione do dołączenia do PPK na dzień " + dataUprawnien.ToShortDateString() + ", to znaczy:" + Environment.NewLine +
            " - mają conajmniej 3 miesiące stażu w ciągu ostatnich 12 miesięcy od dnia " + dataUprawnien.ToShortDateString() + Environment.NewLine +
            " - mają mniej niż 70 lat na dzień " + dataUprawnien.ToShortDateString() + Environment.NewLine +
            " - osoby, które ukończyły 55 lat na dzień " + dataUprawnien.ToShortDateString() + " mogą przystąpic do PPK tylko, jeżeli przedłożą deklaracje przystąpienia.";
        using (var f = new FrmListaOsobDoAkcjiPPK(upr, cntrl))
        {
          f.DaneWprowadzoneTytul = tytWp;
          f.DaneWprowadzoneOpis = opisWp;
          f.DaneWprowadzoneOsoby = dsIt.PracDoAkcjiZbiorczej;
          // Restricts the list to one choice, unlike the bulk add, which does not set this flag.
          f.PojedynczyWybor = true;
          DialogResult r = f.ShowDialog(this);
          if (r == DialogResult.OK)
          {
            // Takes the first row marked CustWybor; if no row is marked, nothing is added.
            DSPPK.PracDoAkcjiZbiorczejRow wybranaOsoba = f.DaneWprowadzoneOsoby.FirstOrDefault(o => o.CustWybor);
            if (wybranaOsoba != null)
            {
              // The entry is built for today's date with null as the last argument. The dialog
              // gets true to mark a new entry, where editing passes false.
              KPKOP_PPK wpis = cntrl.StworzKPKOP_PPKRejestracja(wybranaOsoba.NrEwid, inst.idPPK, DateTime.Today, null);
              using (FrmUczestnicyPPKRejestracja w = new FrmUczestnicyPPKRejestracja(upr, cntrl, wpis, true))
              {
                DialogResult r2 = w.ShowDialog(this);
                if (r2 == DialogResult.OK)
                {
                  cntrl.DopiszWpisPPK(w.DaneWprowadzone);
                  // Reload first so the new row exists, then position the cursor by the key triple
                  // of number, change date and event type, passed as column-name and value pairs.
                  this.OdswiezDane();
                  // ustaw na pozycji z dodanemn wierszem
                  this.dgTree._UstawNaWierszu(
                    new[] { 
                        dsIt.KPKOP_PPK.NrEwidColumn.ColumnName, w.DaneWprowadzone.nrEwid.ToString(),
                        dsIt.KPKOP_PPK.DataPrzystapieniaZmianyColumn.ColumnName, w.DaneWprowadzone.dataPrzystapieniaZmiany.ToString(),
                        dsIt.KPKOP_PPK.ZdarzenieColumn.ColumnName, w.DaneWprowadzone.zdarzenie.ToString()
                    }
                  );
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorSzablon("Wystąpił błąd", "Błąd", this, ex);
      }
    }

    /// <summary>
    /// Bulk first enrolment. A dialog collects the joining date and the first payment date.
    /// Eligibility is then checked on the program's launch date, the user ticks any number of
    /// people, and cntrl adds them all in one call.
    /// </summary>
    private void mnuDopiszZbiorowoWstapieniePPK_Click(object sender, System.EventArgs e)
    {
      try
      {
        XFirmaCechyPPK inst = this.WybranaInstytucjaPPK;
        if (inst == null)
        {
          MessageBox.Show(this, "Proszę dopisać instytucję PPK aby dodać uczestników", "PPK",
            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          return;
        }

        using (var fd = new FrmUczestnicyPPKDopiszWstapienie(upr, cntrl))
        {
          fd.InstytucjaPPK = inst;
          DialogResult dr = fd.ShowDialog(this);
          if (dr == DialogResult.OK)
          {
            // 1. pobierz i wyświetl listę pracowników których można dodać
            // 1.1. znajdź listę pracowników
            DSPPK dsIt = new DSPPK();
            // The check date is the selected program's launch date, not the dates just entered, so
            // the list shows who was eligible when the program started.
            var dd = inst.dataUruchomienia.Value;
            this.cntrl.DajPracownikowDoPPK(inst.idPPK, dd, dsIt);
            string tytWp = "Lista osób uprawnionych do PPK na dzień przystąpienia do PPK";
            string opisWp = "Poniższa lista przedstawia osoby, które są uprawnione do dołączenia do PPK na dzień uruchomienia programu PPK (" + dd.ToShortDateString() + "), to znaczy:" + Environment.NewLine +
                " - mają conajmniej 3 miesiące stażu w ciągu ostatnich 12 miesięcy od dnia " + dd.ToShortDateString() + Environment.NewLine +
                " - mają mniej niż 70 lat na dzień " + dd.ToShortDateString() + Environment.NewLine +
                " - osoby, które ukończyły 55 lat na dzień " + dd.ToShortDateString() + " mogą przystąpic do PPK tylko, jeżeli przedłożą deklaracje przystąpienia.";
            using (var f = new FrmListaOsobDoAkcjiPPK(upr, cntrl))
            {
              f.DaneWprowadzoneTytul = tytWp;
              f.DaneWprowadzoneOpis = opisWp;
              f.DaneWprowadzoneOsoby = dsIt.PracDoAkcjiZbiorczej;
              DialogResult r = f.ShowDialog(this);
              if (r == DialogResult.OK)
              {
                // Collects the number of every ticked person; if nobody was ticked, the array is
                // empty and is still passed on.
                int[] nrEwidLista = dsIt.PracDoAkcjiZbiorczej.Where(o => o.CustWybor).Select(p => p.NrEwid).ToArray();
                // The joining date and the first payment date come from the first dialog, not from
                // the eligibility list.
                cntrl.DopiszDoPPKPoPrzystapieniu(inst.idPPK, nrEwidLista,
                  fd.DaneWprowadzoneDataPrzystapienia, fd.DaneWprowadzoneData1Wplaty, null);
                this.OdswiezDane();
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorSzablon("Wystąpił błąd", "Błąd", this, ex);
      }
    }

    /// <summary>
    /// Edits the selected entry. A selected person row supplies the key fields; otherwise a
    /// selected event row does. Reported entries need an explicit Yes. The event type then picks
    /// the dialog, opened with false for edit mode, and ModyfikujWpisPPK receives the original and
    /// edited copies it returns. Any other event type, such as ODMOWA, opens nothing.
    /// </summary>
    private void btnEdycjaDanych_Click(object sender, System.EventArgs e)
    {
      try
      {
        KPKOP_PPK wpis = null;
        DSPPK.KPKOP_PPK_OSOBYRow w = this.WybranyWierszOsoba;
        if (w != null)
        {
          // DajObiekt loads the entry by number, program, change date and event type, the four
          // values used as the entry key throughout this window.
          wpis = KPKOP_PPK.DajObiekt(w.NrEwid, w.IdPPK, w.DataPrzystapieniaZmiany, w.Zdarzenie);
        }
        else
        {
          DSPPK.KPKOP_PPKRow o = this.WybranyWierszZdarzenie;
          if (o != null)
          {
            wpis = KPKOP_PPK.DajObiekt(o.NrEwid, o.IdPPK, o.DataPrzystapieniaZmiany, o.Zdarzenie);
          }
        }
        if (wpis == null)
        {
          OknaDialogowe.AsteriskSzablon("Nie zaznaczono pozycji", "Uwaga!");
          return;
        }
        if (wpis.zgloszono.Value)
        {
          // No is the default button, so pressing Enter leaves the reported entry unchanged.
          DialogResult r = MessageBox.Show(this, "UWAGA: ten wpis został już przekazany do PPK i nie powinien być zmieniany. Zamiast zmiany wpisu powinno się zarejestrować nową zmianę lub rezygnacje z PPK." + Environment.NewLine + Environment.NewLine +
            "Czy mimo to nadal chcesz zmienić wpis?",
            "UWAGA: zmieniasz zgłoszony wpis",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Warning,
            MessageBoxDefaultButton.Button2);
          if (r == DialogResult.Cancel || r == DialogResult.No)
          {
            return;
          }
        }

        if (wpis.zdarzenie == "REJESTRACJA")
        {
          using (FrmUczestnicyPPKRejestracja f = new FrmUczestnicyPPKRejestracja(upr, cntrl, wpis, false))
          {
            DialogResult d = f.ShowDialog(this);
            if (d == DialogResult.OK)
            {
              cntrl.ModyfikujWpisPPK(f.DaneWprowadzonePoczatkowe, f.DaneWprowadzone);
              this.OdswiezDane();
            }
          }
        }
        else if (wpis.zdarzenie == StylZmiana || wpis.zdarzenie == StylZmiana)
        {
          // StylZmiana holds ZMIANA, so entries of that event type reopen in the declaration
          // change dialog.
          using (FrmUczestnicyPPKZmianaDeklaracji f = new FrmUczestnicyPPKZmianaDeklaracji(upr, cntrl, wpis, false))
          {
            DialogResult d = f.ShowDialog(this);
            if (d == DialogResult.OK)
            {
              cntrl.ModyfikujWpisPPK(f.DaneWprowadzonePoczatkowe, f.DaneWprowadzone);
              this.OdswiezDane();
            }
          }
        }
        else if (wpis.zdarzenie == "ZMIANAKONTAKTU")
        {
          using (FrmUczestnicyPPKZmianaKontaktu f = new FrmUczestnicyPPKZmianaKontaktu(upr, cntrl, wpis, false))
          {
            DialogResult d = f.ShowDialog(this);
            if (d == DialogResult.OK)
            {
              cntrl.ModyfikujWpisPPK(f.DaneWprowadzonePoczatkowe, f.DaneWprowadzone);
              this.OdswiezDane();
            }
          }
        }
        else if (wpis.zdarzenie == StylRezygnacja)
        {
          using (FrmUczestnicyPPKRezygnacja f = new FrmUczestnicyPPKRezygnacja(upr, cntrl, wpis, false))
          {
            DialogResult d = f.ShowDialog(this);
            if (d == DialogResult.OK)
            {
              cntrl.ModyfikujWpisPPK(f.DaneWprowadzonePoczatkowe, f.DaneWprowadzone);
              this.OdswiezDane();
            }
          }
        }
        else if (wpis.zdarzenie == "WZNOWIENIE")
        {
          using (FrmUczestnicyPPKWznowienie f = new FrmUczestnicyPPKWznowienie(upr, cntrl, wpis, false))
          {
            DialogResult d = f.ShowDialog(this);
            if (d == DialogResult.OK)
            {
              cntrl.ModyfikujWpisPPK(f.DaneWprowadzonePoczatkowe, f.DaneWprowadzone);
              this.OdswiezDane();
            }
          }
        }
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorSzablon("Wystąpił błąd", "Bład", this, ex);
      }
    }

    private void dbtnNowaZmiana_CommandClick(object sender,
      Formy.DropDownClickEventArgs args)
    {
    }

    /// <summary>
    /// Starts a declaration change from the selected person's current entry. After
    /// SprawdzCzyMozliwaNowaZmiana passes, DajObiekt loads that entry and its change date is set to
    /// today. The dialog, opened in new mode, returns the entry that DopiszWpisPPK adds; this
    /// handler does not modify the entry it started from.
    /// </summary>
    private void cmnuZmianaDeklaracji_Click(object sender, EventArgs e)
    {
      // Read before the try block; a null value is caught by the check below before any field is
      // used.
      DSPPK.KPKOP_PPK_OSOBYRow w = this.WybranyWierszOsoba;
      try
      {
        if (!this.SprawdzCzyMozliwaNowaZmiana(w))
        {
          return;
        }

        // tu tworzę tylko nowy pusty obiekt (z przepisaniem niektórych pól)
        // dopisanie obiektu do bazy nastąpi w oknie wprowadź zmianę
        KPKOP_PPK wpis = KPKOP_PPK.DajObiekt(w.NrEwid, w.IdPPK, w.DataPrzystapieniaZmiany, w.Zdarzenie);
        // Today becomes the new change's date; the other fields come from the entry it is based
        // on.
        wpis.dataPrzystapieniaZmiany = DateTime.Today;

        using (FrmUczestnicyPPKZmianaDeklaracji f = new FrmUczestnicyPPKZmianaDeklaracji(upr, cntrl, wpis, true))
        {
          DialogResult d = f.ShowDialog(this);
          if (d == DialogResult.OK)
          {
            cntrl.DopiszWpisPPK(f.DaneWprowadzone);
            this.OdswiezDane();
          }
        }
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorSzablon("Wystąpił błąd", "Błąd", this, ex);
      }
    }

    /// <summary>
    /// Same flow as the declaration change, but with the resume dialog. UstawAktywnePrzyciski shows
    /// this menu entry only for the Rezygnacja status.
    /// </summary>
    private void cmnuWznowienieWplat_Click(object sender, EventArgs e)
    {
      DSPPK.KPKOP_PPK_OSOBYRow w = this.WybranyWierszOsoba;
      try
      {
        if (!this.SprawdzCzyMozliwaNowaZmiana(w))
        {
          return;
        }

        // tu tworzę tylko nowy pusty obiekt (z przepisaniem niektórych pól)
        // dopisanie obiektu do bazy nastąpi w oknie wprowadź zmianę
        KPKOP_PPK wpis = KPKOP_PPK.DajObiekt(w.NrEwid, w.IdPPK, w.DataPrzystapieniaZmiany, w.Zdarzenie);
        wpis.dataPrzystapieniaZmiany = DateTime.Today;

        using (FrmUczestnicyPPKWznowienie f = new FrmUczestnicyPPKWznowienie(upr, cntrl, wpis, true))
        {
          DialogResult d = f.ShowDialog(this);
          if (d == DialogResult.OK)
          {
            cntrl.DopiszWpisPPK(f.DaneWprowadzone);
            this.OdswiezDane();
          }
        }
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorSzablon("Wystąpił błąd", "Błąd", this, ex);
      }
    }

    /// <summary>
    /// Same flow for a contact data change; the menu shows this entry only for the Aktywny status.
    /// </summary>
    private void cmnuZmianaDanychKontaktowych_Click(object sender, EventArgs e)
    {
      DSPPK.KPKOP_PPK_OSOBYRow w = this.WybranyWierszOsoba;
      try
      {
        if (!this.SprawdzCzyMozliwaNowaZmiana(w))
        {
          return;
        }

        // tu tworzę tylko nowy pusty obiekt (z przepisaniem niektórych pól)
        // dopisanie obiektu do bazy nastąpi w oknie wprowadź zmianę
        KPKOP_PPK wpis = KPKOP_PPK.DajObiekt(w.NrEwid, w.IdPPK, w.DataPrzystapieniaZmiany, w.Zdarzenie);
        wpis.dataPrzystapieniaZmiany = DateTime.Today;

        using (FrmUczestnicyPPKZmianaKontaktu f = new FrmUczestnicyPPKZmianaKontaktu(upr, cntrl, wpis, true))
        {
          DialogResult d = f.ShowDialog(this);
          if (d == DialogResult.OK)
          {
            cntrl.DopiszWpisPPK(f.DaneWprowadzone);
            this.OdswiezDane();
          }
        }
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorSzablon("Wystąpił błąd", "Błąd", this, ex);
      }
    }

    /// <summary>
    /// Same flow using the registration dialog. This menu entry appears only for a person whose
    /// status is Odmowa.
    /// </summary>
    private void cmnuPrzystapienieDoPPK_Click(object sender, System.EventArgs e)
    {
      DSPPK.KPKOP_PPK_OSOBYRow w = this.WybranyWierszOsoba;
      try
      {
        if (!this.SprawdzCzyMozliwaNowaZmiana(w))
        {
          return;
        }

        // tu tworzę tylko nowy pusty obiekt (z przepisaniem niektórych pól)
        // dopisanie obiektu do bazy nastąpi w oknie wprowadź zmianę
        KPKOP_PPK wpis = KPKOP_PPK.DajObiekt(w.NrEwid, w.IdPPK, w.DataPrzystapieniaZmiany, w.Zdarzenie);
        wpis.dataPrzystapieniaZmiany = DateTime.Today;

        using (FrmUczestnicyPPKRejestracja f = new FrmUczestnicyPPKRejestracja(upr, cntrl, wpis, true))
        {
          DialogResult d = f.ShowDialog(this);
          if (d == DialogResult.OK)
          {
            cntrl.DopiszWpisPPK(f.DaneWprowadzone);
            this.OdswiezDane();
          }
        }
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorSzablon("Wystąpił błąd", "Błąd", this, ex);
      }
    }

    /// <summary>
    /// Deletes the selected entry once SprawdzCzyMozliweUsuniecie confirms. The key is read from
    /// the person row when one is selected, else from the event row.
    /// </summary>
    private void btnUsun_Click(object sender, EventArgs e)
    {
      try
      {
        KPKOP_PPK wpis = null;
        DSPPK.KPKOP_PPK_OSOBYRow w = this.WybranyWierszOsoba;
        if (w != null)
        {
          wpis = KPKOP_PPK.DajObiekt(w.NrEwid, w.IdPPK, w.DataPrzystapieniaZmiany, w.Zdarzenie);
        }
        else
        {
          DSPPK.KPKOP_PPKRow o = this.WybranyWierszZdarzenie;
          if (o != null)
          {
            wpis = KPKOP_PPK.DajObiekt(o.NrEwid, o.IdPPK, o.DataPrzystapieniaZmiany, o.Zdarzenie);
          }
        }
        if (!this.SprawdzCzyMozliweUsuniecie(wpis))
        {
          return;
        }

        // UsunWpisPPK removes the stored entry; the grid changes only after OdswiezDane reloads.
        cntrl.UsunWpisPPK(wpis);
        this.OdswiezDane();
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorSzablon("Wystąpił błąd", "Błąd", this, ex);
      }
    }

    /// <summary>
    /// Records a refusal for the selected person, but only when the entry is an unreported
    /// REJESTRACJA; a reported entry or any other event type gets a message instead. The date
    /// picker defaults to today, and a null result writes nothing.
    /// </summary>
    private void btnOdmowa_Click(object sender, EventArgs e)
    {
      DSPPK.KPKOP_PPK_OSOBYRow w = this.WybranyWierszOsoba;
      if (w == null)
      {
        OknaDialogowe.AsteriskSzablon("Nie zaznaczono pozycji", "Uwaga!");
        return;
      }
      if (w.Zgloszono)
      {
        OknaDialogowe.AsteriskSzablon(
          "Wybrany wpis został już zgłoszony. Proszę zarejestrować zmianę aby dokonać korekty.",
          "Nie można zmienic wpisu", this);
        return;
      }
      if (w.Zdarzenie != "REJESTRACJA")
      {
        OknaDialogowe.AsteriskSzablon(
          "Odmowe można zarejestrować tylko jeżeli pracownik nie został jeszcze zarejestrowany. Proszę zarejestrować rezygnację.",
          "Nie można zmienic wpisu", this);
        return;
      }
      using (var f = new Formy.FrmWyborDaty("Odmowa przystąpienia do PPK", "Proszę wskazać datę przyjęcia odmowy"))
      {
        DateTime? dr = f.PokazOkno("Odmowa przystąpienia do PPK", "Proszę wskazać datę przyjęcia odmowy", DateTime.Today);
        if (dr != null)
        {
          // The program key comes from the combo box, not from the row's IdPPK.
          this.cntrl.DopiszOdmowe(w.NrEwid, this.WybranyIDPPK, dr.Value);
          this.OdswiezDane();
        }
      }

      return;
    }

    /// <summary>
    /// One button, two actions, chosen by the person's status. A status awaiting registration
    /// records a refusal through a date picker. Any other status opens the resignation dialog as a
    /// new entry, after the pending-entry check; since the button is disabled outside Aktywny and
    /// awaiting registration, that is the Aktywny case.
    /// </summary>
    private void btnRezygnacjaOdmowa_Click(object sender, EventArgs e)
    {
      DSPPK.KPKOP_PPK_OSOBYRow w = this.WybranyWierszOsoba;
      try
      {
        if (w == null)
        {
          OknaDialogowe.AsteriskSzablon("Nie zaznaczono pozycji", "Uwaga!");
          return;
        }
        StatusPPKEnum status = this.cntrl.DajStatusWgZdarzenia(w.Zdarzenie, w.Zgloszono);
        if (status == StatusPPKEnum.OczekujeNaRejestracje)
        {
          // ustaw odmowa
          using (var f = new Formy.FrmWyborDaty("Odmowa przystąpienia do PPK", "Proszę wskazać datę przyjęcia odmowy"))
          {
            DateTime? dr = f.PokazOkno("Odmowa przystąpienia do PPK", "Proszę wskazać datę przyjęcia odmowy", DateTime.Today);
            if (dr != null)
            {
              this.cntrl.DopiszOdmowe(w.NrEwid, this.WybranyIDPPK, dr.Value);
              this.OdswiezDane();
            }
          }
        }
        else
        {
          // ustaw rezygnacje
          if (!this.SprawdzCzyMozliwaNowaZmiana(w))
          {
            return;
          }
          // tu tworzę tylko nowy pusty obiekt (z przepisaniem niektórych pól)
          // dopisanie obiektu do bazy nastąpi w oknie wprowadź zmianę
          KPKOP_PPK wpis = KPKOP_PPK.DajObiekt(w.NrEwid, w.IdPPK, w.DataPrzystapieniaZmiany, w.Zdarzenie);
          // Only the date is reset; the resignation entry keeps the other fields copied from the
          // entry it follows.
          wpis.dataPrzystapieniaZmiany = DateTime.Today;

          using (FrmUczestnicyPPKRezygnacja f = new FrmUczestnicyPPKRezygnacja(upr, cntrl, wpis, true))
          {
            DialogResult d = f.ShowDialog(this);
            if (d == DialogResult.OK)
            {
              cntrl.DopiszWpisPPK(f.DaneWprowadzone);
              this.OdswiezDane();
            }
          }
        }
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorSzablon("Wystąpił błąd", "Błąd", this, ex);
      }
      return;
    }

    /// <summary>
    /// Marks the selected person's entry as reported without exporting it. A clone of the loaded
    /// entry gets zgloszono set to true, and both copies go to ModyfikujWpisPPK. Entries already
    /// reported are left alone without a message; a missing flag counts as not reported.
    /// </summary>
    private void btnOznaczJakoWyslane_Click(object sender, EventArgs e)
    {
      DSPPK.KPKOP_PPK_OSOBYRow w = this.WybranyWierszOsoba;
      try
      {
        if (w == null)
        {
          OknaDialogowe.AsteriskSzablon("Nie zaznaczono pozycji", "Uwaga!");
          return;
        }

        KPKOP_PPK wpis = KPKOP_PPK.DajObiekt(w.NrEwid, w.IdPPK, w.DataPrzystapieniaZmiany, w.Zdarzenie);
        if (!wpis.zgloszono.GetValueOrDefault(false))
        {
          // The clone leaves the loaded entry untouched, so it can be passed as the old version.
          KPKOP_PPK wpis2 = (KPKOP_PPK)wpis.Clone();
          wpis2.zgloszono = true;
          cntrl.ModyfikujWpisPPK(wpis, wpis2);
          this.OdswiezDane();
        }
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorSzablon("Wystąpił błąd", "Błąd", this, ex);
      }
    }
    #endregion

    #region własne obsługiwane zdarzenia na siatce C1
    /// <summary>
    /// Colours the status cell of each person row. An unreported entry gets the ZMIANA style and a
    /// reported ODMOWA or REZYGNACJA entry gets its own style; any other reported entry keeps the
    /// default. The handler runs because InitializeComponent sets DrawMode to OwnerDraw, and the
    /// three style names must exist in the grid's Styles.
    /// </summary>
    private void dgTree_OwnerDrawCell(object sender,
      OwnerDrawCellEventArgs e)
    {
      if (e.Row >= this.dgTree.Rows.Fixed && e.Col >= this.dgTree.Cols.Fixed
        && this.dgTree.Cols[e.Col].Name == this.dsPPK.KPKOP_PPK_OSOBY.StatusPPKOpisColumn.ColumnName
        && !this.dgTree.Rows[e.Row].IsNode)
      {
        var w = this.DajDaneZSiatki(e.Row);
        if (w != null)
        {
          if (!w.Zgloszono)
          {
            e.Style = this.dgTree.Styles[StylZmiana];
          }
          else
          {
            if (w.Zdarzenie == StylOdmowa)
            {
              e.Style = this.dgTree.Styles[StylOdmowa];
            }
            else if (w.Zdarzenie == StylRezygnacja)
            {
              e.Style = this.dgTree.Styles[StylRezygnacja];
            }
          }
        }
      }
    }

    private void dgTree_RowColChange(object sender, EventArgs e)
    {
      // Each change of the current cell recomputes which buttons and menu entries apply.
      this.UstawAktywnePrzyciski();
    }

    private void dgTree_StartEdit(object sender, RowColEventArgs e)
    {
      // Cleared first so that a failed read below leaves null rather than the previous cell's
      // value. The catch ignores any error, for example a row that yields no person data.
      wartoscPrzedEdycja = null;
      try
      {
        if (e.Row >= this.dgTree.Rows.Fixed)
        {
          var w = this.DajDaneZSiatki(e.Row);
          // The grid column name equals the bound DataColumn name, so it indexes the DataRow
          // directly; a non-string value gives null.
          wartoscPrzedEdycja = w[this.dgTree.Cols[e.Col].Name] as string;
        }
      }
      catch
      {
        // nie interesuje nas
      }

    }

    /// <summary>
    /// Saves edits made on the IDENTYFIKATORY tab; an unchanged value returns at once. A changed
    /// EPPK identifier or PPK account is copied to every REJESTRACJA entry of that person and
    /// program that holds a different value. With no such entry, an error is shown, the old value
    /// restored and the edit cancelled. Other columns are not saved here.
    /// </summary>
    private void dgTree_AfterEdit(object sender, RowColEventArgs e)
    {

      try
      {
        if (e.Row >= this.dgTree.Rows.Fixed)
        {
          var w = this.DajDaneZSiatki(e.Row);
          string wartoscPoEdycji = w[this.dgTree.Cols[e.Col].Name] as string;
          if (wartoscPoEdycji == wartoscPrzedEdycja)
          {
            return;
          }
          if (this.dgTree.Cols[e.Col].Name == this.dsPPK.KPKOP_PPK_OSOBY.IdEPPKColumn.ColumnName)
          {
            // zmiana identyfikatora EPPK dotyczy wszyskich wpisów tej osoby
            DSPPK dsit = new DSPPK();
            // Loads into a fresh dataset, so the rows bound to the grid are not refilled while a
            // cell is being edited.
            KPKOP_PPK.DajWszystkoDlaOsobyZdarzenia(w.IdPPK, w.NrEwid, "REJESTRACJA", dsit);
            if (dsit.KPKOP_PPK.Count > 0)
            {
              foreach (var wpis in dsit.KPKOP_PPK)
              {
                // Entries that already hold the new value are skipped. With two registrations, one
                // of which matches, only the other is written.
                if (wpis.IdEPPK != w.IdEPPK)
                {
                  KPKOP_PPK wpis1 = KPKOP_PPK.DajObiekt(wpis.NrEwid, wpis.IdPPK, wpis.DataPrzystapieniaZmiany, wpis.Zdarzenie);
                  KPKOP_PPK wpis2 = (KPKOP_PPK)wpis1.Clone();
                  // LimitLength gets 20 for the identifier. The result is also written back to the
                  // grid row, so the row shows what was stored.
                  wpis2.idEPPK = Strings.LimitLength(w.IdEPPK, 20);
                  w.IdEPPK = wpis2.idEPPK;
                  this.cntrl.ModyfikujWpisPPK(wpis1, wpis2);
                }
              }
            }
            else
            {
              MessageBox.Show(this, "Nie można wpisać wartości, ponieważ dla tej osoby brak zdarzenia typu \"Rejestracja\".",
                "Nie można zapisać: brak danych o rejestracji",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
              w.IdEPPK = wartoscPrzedEdycja;
              e.Cancel = true;
            }
          }
          else if (this.dgTree.Cols[e.Col].Name == this.dsPPK.KPKOP_PPK_OSOBY.RachunekPPKColumn.ColumnName)
          {
            // zmiana rachunku PPK dotyczy wszyskich wpisów tej osoby
            DSPPK dsit = new DSPPK();
            KPKOP_PPK.DajWszystkoDlaOsobyZdarzenia(w.IdPPK, w.NrEwid, "REJESTRACJA", dsit);
            if (dsit.KPKOP_PPK.Count > 0)
            {
              foreach (var wpis in dsit.KPKOP_PPK)
              {
                if (wpis.RachunekPPK != w.RachunekPPK)
                {
                  KPKOP_PPK wpis1 = KPKOP_PPK.DajObiekt(wpis.NrEwid, wpis.IdPPK, wpis.DataPrzystapieniaZmiany, wpis.Zdarzenie);
                  KPKOP_PPK wpis2 = (KPKOP_PPK)wpis1.Clone();
                  // The account passes 50 to LimitLength; otherwise this branch works like the
                  // identifier branch.
                  wpis2.rachunekPPK = Strings.LimitLength(w.RachunekPPK, 50);
                  w.RachunekPPK = wpis2.rachunekPPK;
                  this.cntrl.ModyfikujWpisPPK(wpis1, wpis2);
                }
              }
            }
            else
            {
              MessageBox.Show(this, "Nie można wpisać wartości, ponieważ dla tej osoby brak zdarzenia typu \"Rejestracja\".",
                "Nie można zapisać: brak danych o rejestracji",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
              w.RachunekPPK = wartoscPrzedEdycja;
              e.Cancel = true;
            }
          }
        }
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorSzablon("Wystąpił bład przy zapisie zmiany", "Błąd", this, ex);
      }
    }
    #endregion

    /// <summary>
    /// Needs a selected program. After the export window closes, whatever its result, the data is
    /// reloaded so any changes the export made show in the grid.
    /// </summary>
    private void mnuEksportZdarzen_Click(object sender, EventArgs e)
    {
      try
      {
        XFirmaCechyPPK inst = this.WybranaInstytucjaPPK;
        if (inst == null)
        {
          MessageBox.Show(this, "Proszę dopisać instytucję PPK", "PPK",
            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          return;
        }
        using (var f = new ExportImport.FrmPPKExportZdarzen(upr, cntrl, this.WybranyIDPPK))
        {
          f.ShowDialog(this);
          this.OdswiezDane();
        }

        return;
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorSzablon(this, ex);
      }

    }

    private void mnuWykazWyeksportowanychZdarzen_Click(object sender, EventArgs e)
    {
      try
      {
        using (var f = new ExportImport.FrmPPKExportWykaz(upr, cntrl))
        {
          // The default range covers the last 30 days, from today minus 30 days through today.
          f.DaneWprowadzoneDataEksportuDo = DateTime.Today;
          f.DaneWprowadzoneDataEksportuOd = DateTime.Today.AddDays(-30);
          f.ShowDialog(this);
          this.OdswiezDane();
        }

        return;
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorSzablon(this, ex);
      }
    }

    /// <summary>
    /// Imports PPK identifiers and account numbers from a chosen file. The import runs inside
    /// RaportPostepuDialog, which takes the Logika delegate with a progress reporter and cannot be
    /// cancelled. The result comes back in Wynik, or the error in Blad when the dialog ends with
    /// Abort. The data is reloaded once a file has been chosen, whatever the outcome.
    /// </summary>
    private void mnuImportIDIRachPPK_Click(object sender, System.EventArgs e)
    {
      var inst = this.WybranaInstytucjaPPK;
      if (inst == null)
      {
        MessageBox.Show(this, "Proszę dopisać instytucję PPK", "PPK",
          MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }
      try
      {
        // wybierz plik csv przy użyciu MS dialog
        DialogResult dr = this.dlgPlikCSVXML.ShowDialog();
        // wczytaj plik 
        if (dr == DialogResult.OK)
        {
          string sciezkaPliku = this.dlgPlikCSVXML.FileName;
          using (var ff = new Formy.RaportPostepuDialog())
          {
            ff.InformacjaFormat = "Importowanie danych... {1}/{2}";
            ff.InformacjaPoczatkowa = "Importowanie danych, proszę czekać...";
            ff.Text = "Importowanie danych";
            ff.MoznaAnulowac = false;
            ff.Logika = (Standardy.IRaportPostepu reporter) =>
            {
              // The file format is chosen by extension. An upper-cased .xml or .ppk ends in XML or
              // PPK and goes to the XML reader; any other extension, .csv included, goes to the
              // CSV reader.
              var ext = new System.IO.FileInfo(sciezkaPliku).Extension.ToUpper();
              PlikiWymiany.WynikiImportuPlikow wynik;
              if (ext.EndsWith("XML") || ext.EndsWith("PPK"))
              {
                // import pliku XML
                var fp = new Infra.KP.PPK.PlikiWymiany.GrupaPPK_XML.PlikWymiany(upr, cntrl);
                wynik = fp.ImportujIDIRachunkiPPK(inst.idPPK, dlgPlikCSVXML.FileName, reporter);
              }
              else
              {
                // domyślny import pliku CSV
                var fp = new Infra.KP.PPK.PlikiWymiany.PekaoEPPK_CSV.PlikWymiany(upr, cntrl);
                wynik = fp.ImportujIDIRachunkiPPK(inst.idPPK, dlgPlikCSVXML.FileName, reporter);
              }
              return wynik;

            };

            DialogResult r1 = ff.ShowDialog(this);
            if (r1 == DialogResult.OK)
            {
              var wynik = (PlikiWymiany.WynikiImportuPlikow)ff.Wynik;
              // Three outcomes. No errors and nobody left unread shows the count read. No errors
              // but some people unread shows nothing. Any error lists all messages, one per line.
              if (wynik.BledyIUwagi.Length == 0)
              {
                if (wynik.NrEwidNiewczytaneOsoby.Length == 0)
                {
                  MessageBox.Show(this, string.Format("Dane poprawnie wczytane. Zaimportowano: {0} {1}",
                    wynik.NrEwidWczytaneOsoby.Length, Infra.Konwersje.Strings.OdmienSlowoWgLiczebnika(wynik.NrEwidWczytaneOsoby.Length, "wiersz", "", "e", "y")),
                  "Import danych",
                  MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
              }
              else
              {
                MessageBox.Show(this, "Przy wyczytaniu danych wystąpiły błędy: " + Environment.NewLine +
                  string.Join(Environment.NewLine, wynik.BledyIUwagi),
                  "Import danych",
                  MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
              }
            }
            else if (r1 == DialogResult.Abort)
            {
              // Abort means the import logic failed; the error the dialog kept is shown.
              OknaDialogowe.ErrorSzablon(this, ff.Blad);
            }
          }
          this.OdswiezDane();
        }
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorSzablon(this, ex);
      }

    }

    private void mnuDopiszZbirowoNowiPrac_Click(object sender, EventArgs e)
    {

    }

    private void eksportSkładekToolStripMenuItem1_Click(object sender, EventArgs e)
    {

      // Opens the contribution export with no program check and no reload afterwards.
      using (var f = new ExportImport.FrmPPKExportSkladek(upr, cntrl))
      {
        f.ShowDialog();
      }
    }

    /// <summary>
    /// Prints everyone cntrl returns for the chosen date, which is passed as both date arguments.
    /// The report's parameter dialog runs first, and cancelling it prints nothing.
    /// </summary>
    private void mnuWydrukOsobDoPPKNaDzien_Click(object sender, EventArgs e)
    {
      try
      {
        XFirmaCechyPPK inst = this.WybranaInstytucjaPPK;
        if (inst == null)
        {
          MessageBox.Show(this, "Proszę dopisać instytucję PPK aby utworzyć wydruk", "PPK",
            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          return;
        }
        DateTime dr;
        using (var ff = new Formy.FrmWyborDaty())
        {
          DateTime? d = ff.PokazOkno("Wybierz datę dla listy osób",
            "Proszę wybrać datę, dla której utworzyć wydurk z listą osób",
            DateTime.Today);
          if (d == null)
          {
            return;
          }
          // .Date drops any time part from the picked value.
          dr = d.Value.Date;
        }
        var dsx = new DSPPK();

        this.cntrl.DajPracownikowDoPPK(inst.idPPK, dr, dr, dsx);
        string tyt = "Lista osób dla PPK";
        string opis = "Stan na dzień: " + (dr.ToShortDateString());
        using (var cc = new Wydruki.RptListaOsob(upr, cntrl))
        {
          if (cc.PokazWyborParametrow(this))
          {
            cc.PokazWydruk(dsx, tyt, opis,
            DateTime.Today, this);
          }
        }
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorSzablon("Wystąpił błąd", "Błąd", this, ex);
      }

    }

    /// <summary>
    /// Prints participants on a chosen date. It loads the person rows as of that date, asks cntrl
    /// for the service period tied to that date, and fetches those people with their status. It
    /// then keeps only rows whose StatusPPK equals the Aktywny enum name, labelled as one group.
    /// </summary>
    private void mnuWydrukUczestnikowPPKNaDzien_Click(object sender, EventArgs e)
    {
      try
      {
        XFirmaCechyPPK inst = this.WybranaInstytucjaPPK;
        if (inst == null)
        {
          MessageBox.Show(this, "Proszę dopisać instytucję PPK aby utworzyć wydruk", "PPK",
            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          return;
        }

        DateTime dr;
        using (var ff = new Formy.FrmWyborDaty())
        {
          DateTime? d = ff.PokazOkno("Wybierz datę dla listy osób",
            "Proszę wybrać datę, dla której utworzyć wydurk z listą osób",
            DateTime.Today);
          if (d == null)
          {
            return;
          }
          dr = d.Value.Date;
        }
        var dsx = new DSPPK();
        this.cntrl.DajKPKOP_PPK_OSOBYIZdarzenia(this.WybranyIDPPK, dr, dsx);
        var nrEwidLst = dsx.KPKOP_PPK_OSOBY.Select(p => p.NrEwid).ToArray();
        // Both ends of the period are read with .Value, so DajOkresStazuDoPPK must return a period
        // with both dates set.
        PrzedzialCzasu okres = this.cntrl.DajOkresStazuDoPPK(dr);
        this.cntrl.DajPracownikowDoPPK(inst.idPPK, nrEwidLst, okres.DataOd.Value, okres.DataDo.Value, dr, dr, dsx);
        var sz = StatusPPKEnum.Aktywny.ToString();
        // The loop walks backwards so that removing a row does not shift the rows still to be
        // checked.
        for (int i = dsx.PracDoAkcjiZbiorczej.Count - 1; i >= 0; i--)
        {
          var w = dsx.PracDoAkcjiZbiorczej[i];
          if (w.StatusPPK != sz)
          {
            dsx.PracDoAkcjiZbiorczej.RemovePracDoAkcjiZbiorczejRow(w);
          }
          else
          {
            w.CustGrupaPrac = "Uczestnicy";
          }
        }
        // Marks the remaining, relabelled rows as unchanged before the dataset goes to the report.
        dsx.PracDoAkcjiZbiorczej.AcceptChanges();
        string tyt = "Lista uczestników PPK";
        string opis = "Stan na dzień: " + (dr.ToShortDateString());
        using (var cc = new Wydruki.RptListaOsob(upr, cntrl))
        {
          if (cc.PokazWyborParametrow(this))
          {
            cc.PokazWydruk(dsx, tyt, opis,
            DateTime.Today, this);
          }
        }
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorSzablon("Wystąpił błąd", "Błąd", this, ex);
      }

    }

    /// <summary>
    /// Prints people who still need registering. A row is dropped when its status is already set,
    /// when it has no entitlement date, or when that date is 30 days or more after the chosen date.
    /// What remains is people entitled now and people entitled soon, the latter in their own group.
    /// For chosen day D, an entitlement date of D+10 is kept and one of D+30 is dropped.
    /// </summary>
    private void mnuWydrukWymaganychZmianNaDzien_Click(object sender, EventArgs e)
    {
      try
      {
        XFirmaCechyPPK inst = this.WybranaInstytucjaPPK;
        if (inst == null)
        {
          MessageBox.Show(this, "Proszę dopisać instytucję PPK aby utworzyć wydruk", "PPK",
            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          return;
        }

        DateTime dr;
        using (var ff = new Formy.FrmWyborDaty())
        {
          DateTime? d = ff.PokazOkno("Wybierz datę dla listy nowych osób do PPK",
            "Proszę wybrać datę, dla której utworzyć wydurk z listą osób do zapisania do PPK",
            DateTime.Today);
          if (d == null)
          {
            return;
          }
          dr = d.Value.Date;
        }
        var dsx = new DSPPK();

        this.cntrl.DajPracownikowDoPPK(inst.idPPK, dr, dr, dsx);
        for (int i = dsx.PracDoAkcjiZbiorczej.Count - 1; i >= 0; i--)
        {
          var w = dsx.PracDoAkcjiZbiorczej[i];
          if (w.CzyStatusPPKOkreslony || w.IsDataOtrzymaniaUprawnienDoPPKNull() ||
            w.DataOtrzymaniaUprawnienDoPPK >= dr.AddDays(30)
            )
          {
            dsx.PracDoAkcjiZbiorczej.RemovePracDoAkcjiZbiorczejRow(w);
          }
          else
          {
            if (!w.CzyUprawnionyDoPPK && !w.IsDataOtrzymaniaUprawnienDoPPKNull())
            {
              // Adding 10 keeps the inner order but puts this group after the base values; a sort
              // value of 1 becomes 11.
              w.CustGrupaPracSort = 10 + w.CustGrupaPracSort;
              w.CustGrupaPrac = "Osoby, które wkrótce nabęda uprawnienia do PPK";
            }
            else if (!w.CzyUprawnionyDoPPK)
            {
              w.CustGrupaPracSort = 20 + w.CustGrupaPracSort;
            }
          }
        }
        string tyt = "Lista osób do dopisania do PPK";
        string opis = "Stan na dzień: " + (dr.ToShortDateString());
        using (var cc = new Wydruki.RptListaOsob(upr, cntrl))
        {
          // Every remaining row has an unset status, so this list shows the entitlement date in
          // place of the status column.
          cc.PokazKolumneStatusPPK = false;
          cc.PokazKolumneDataOtrzymaniaUprawnienDoPPK = true;
          if (cc.PokazWyborParametrow(this))
          {
            cc.PokazWydruk(dsx, tyt, opis,
            DateTime.Today, this);
          }
        }
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorSzablon("Wystąpił błąd", "Błąd", this, ex);
      }

    }

    /// <summary>
    /// Opens the participants' identification data for the selected program, or shows a message
    /// when no program exists.
    /// </summary>
    private void mnuDaneIdentyfikacyjneUczestnikow_Click(object sender, EventArgs e)
    {
      var inst = this.WybranaInstytucjaPPK;
      if (inst == null)
      {
        MessageBox.Show(this, "Proszę najpierw dopisać instytucję PPK", "PPK",
          MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }
      try
      {
        using (var ff = new ExportImport.FrmKPKOP_PPKInfo(upr, cntrl,
          this.WybranyIDPPK))
        {
          ff.ShowDialog(this);
        }
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorSzablon(this, ex);
      }

      return;
    }

    /// <summary>
    /// Prints payments for the registry and month chosen in FrmWydrukWplatWarunki. They are loaded
    /// into a fresh dataset, so the payment rows bound to the grid stay as they are.
    /// </summary>
    private void mnuWydrukWplat_Click(object sender, EventArgs e)
    {
      var inst = this.WybranaInstytucjaPPK;
      if (inst == null)
      {
        MessageBox.Show(this, "Proszę najpierw dopisać instytucję PPK", "PPK",
          MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }
      try
      {
        using (var ff = new FrmWydrukWplatWarunki())
        {
          DialogResult r = ff.ShowDialog(this);
          if (r == DialogResult.OK)
          {
            DSPPK ds = new DSPPK();
            this.cntrl.DajKPKOP_PPK_Wplaty(this.WybranyIDPPK, ff.DaneWprowadzoneRejestrLP, ff.DaneWprowadzoneRokMiesiac, ds);
            string rejestr;
            // A null registry falls back to W, which matches neither case, so it prints as all
            // registries; P and C get their own labels.
            switch (ff.DaneWprowadzoneRejestrLP.GetValueOrDefault('W'))
            {
              case 'P':
                rejestr = "umowy o pracę";
                break;
              case 'C':
                rejestr = "umowy cywilnoprawne";
                break;
              default:
                rejestr = "wszystkie";
                break;
            }
            string tyt = "Lista wpłat przekazanych do PPK";
            string opis = "Miesiąc " + ff.DaneWprowadzoneRokMiesiac.ToString() + ", rejestr list płac: " + rejestr;
            using (var rpt = new Wydruki.RptWplaty(upr, cntrl))
            {
              if (rpt.PokazWyborParametrow(this))
              {
                rpt.PokazWydruk(ds, tyt, opis,
                DateTime.Today, this);
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorSzablon(this, ex);
      }

      return;
    }

    /// <summary>
    /// Prints the PIT control summary for the chosen year and the selected program, after the year
    /// dialog and the report's parameter dialog.
    /// </summary>
    private void mnuZestawienieKontrolkePitPPK_Click(object sender, EventArgs e)
    {
      var inst = this.WybranaInstytucjaPPK;
      if (inst == null)
      {
        MessageBox.Show(this, "Proszę najpierw dopisać instytucję PPK", "PPK",
          MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }
      try
      {
        using (var ff = new FrmWydrukPitPPKWarunki())
        {
          DialogResult r = ff.ShowDialog(this);
          if (r == DialogResult.OK)
          {
            using (var rpt = new Wydruki.RptPitPPK(upr, cntrl))
            {
              if (rpt.PokazWyborParamtrow(this))
              {
                rpt.PokazWydruk(ff.DaneWprowadzoneRok, inst.idPPK, this);
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        OknaDialogowe.ErrorSzablon(this, ex);
      }

      return;
    }

    /// <summary>
    /// Disposes the components container, which holds the binding sources, the context menu and the
    /// form extender created with it, before the base form disposes its controls.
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
    /// Designer setup. The grid binds to bdsKOPPPK on KPKOP_PPK_OSOBY and draws its cells itself.
    /// The combo box binds to bdsPPK, showing NazwaPPK with IdPPK as the value. The two button
    /// panels fill the same area, and PrzygotujFormeWybranaZakladka shows at most one of them. Most
    /// event handlers of this class are attached here; the added button's handler is attached in
    /// the constructor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmUczestnicyPPK));
      this.panelButtons = new System.Windows.Forms.Panel();
      this.pnlPrzyciskiUczestnicy = new System.Windows.Forms.Panel();
      this.btnUsun = new System.Windows.Forms.Button();
      this.lblInformacjaZdarzenie = new System.Windows.Forms.Label();
      this.btnDopisz = new System.Windows.Forms.Button();
      this.btnRezygnacjaOdmowa = new System.Windows.Forms.Button();
      this.btnEdycjaDanych = new System.Windows.Forms.Button();
      this.dbtnNowaZmiana = new Formy.DropDownButton();
      this.cmnuNowaZmiana = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.cmnuZmianaDeklaracji = new System.Windows.Forms.ToolStripMenuItem();
      this.cmnuZmianaDanychKontaktowych = new System.Windows.Forms.ToolStripMenuItem();
      this.cmnuPrzystapienieDoPPK = new System.Windows.Forms.ToolStripMenuItem();
      this.cmnuWznowienieWplat = new System.Windows.Forms.ToolStripMenuItem();
      this.pnlPrzyciskiIdentyfikatory = new System.Windows.Forms.Panel();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.lblIdentyfiaktoryPPK = new System.Windows.Forms.Label();
      this.infraFormExtender = new Formy.InfraFormExtender(this.components);
      this.panel1 = new System.Windows.Forms.Panel();
      this.label1 = new System.Windows.Forms.Label();
      this.cbxXFirmaCechyPPK = new System.Windows.Forms.ComboBox();
      this.bdsPPK = new System.Windows.Forms.BindingSource(this.components);
      this.dsPPK = new DSPPK();
      this.bdsKOPPPK = new System.Windows.Forms.BindingSource(this.components);
      this.panel2 = new System.Windows.Forms.Panel();
      this.dgTree = new Formy.C1FlexDataTree();
      this.tabControl = new System.Windows.Forms.TabControl();
      this.PRACOWNICY = new System.Windows.Forms.TabPage();
      this.IDENTYFIKATORY = new System.Windows.Forms.TabPage();
      this.SKLADKI = new System.Windows.Forms.TabPage();
      this.WPLATY = new System.Windows.Forms.TabPage();
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.akcjeZbioroweToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuDopiszZbirowoNowiPrac = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
      this.specjalneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuDopiszZbiorowoWstapieniePPK = new System.Windows.Forms.ToolStripMenuItem();
      this.wydrukiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuWydrukOsobDoPPKNaDzien = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuWydrukUczestnikowPPKNaDzien = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuWydrukWymaganychZmianNaDzien = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuWydrukWplat = new System.Windows.Forms.ToolStripMenuItem();
      this.importEksportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.eksportZdarzeńDoPlikuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.wykazWyeksportowanychZdarzeńToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
      this.eksportSkładekDoPlikuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
      this.importIdentyfikatorówIRachunkówPPKToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
      this.mnuDaneIdentyfikacyjneUczestnikow = new System.Windows.Forms.ToolStripMenuItem();
      this.dlgPlikCSVXML = new System.Windows.Forms.OpenFileDialog();
      this.mnuZestawienieKontrolkePitPPK = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
      this.panelButtons.SuspendLayout();
      this.pnlPrzyciskiUczestnicy.SuspendLayout();
      this.cmnuNowaZmiana.SuspendLayout();
      this.pnlPrzyciskiIdentyfikatory.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.bdsPPK)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsPPK)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.bdsKOPPPK)).BeginInit();
      this.panel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgTree)).BeginInit();
      this.tabControl.SuspendLayout();
      this.menuStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelButtons
      // 
      this.panelButtons.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.panelButtons.Controls.Add(this.pnlPrzyciskiUczestnicy);
      this.panelButtons.Controls.Add(this.pnlPrzyciskiIdentyfikatory);
      this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panelButtons.Location = new System.Drawing.Point(0, 565);
      this.panelButtons.Name = "panelButtons";
      this.panelButtons.Size = new System.Drawing.Size(1122, 61);
      this.panelButtons.TabIndex = 2;
      // 
      // pnlPrzyciskiUczestnicy
      // 
      this.pnlPrzyciskiUczestnicy.Controls.Add(this.btnUsun);
      this.pnlPrzyciskiUczestnicy.Controls.Add(this.lblInformacjaZdarzenie);
      this.pnlPrzyciskiUczestnicy.Controls.Add(this.btnDopisz);
      this.pnlPrzyciskiUczestnicy.Controls.Add(this.btnRezygnacjaOdmowa);
      this.pnlPrzyciskiUczestnicy.Controls.Add(this.btnEdycjaDanych);
      this.pnlPrzyciskiUczestnicy.Controls.Add(this.dbtnNowaZmiana);
      this.pnlPrzyciskiUczestnicy.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlPrzyciskiUczestnicy.Location = new System.Drawing.Point(0, 0);
      this.pnlPrzyciskiUczestnicy.Name = "pnlPrzyciskiUczestnicy";
      this.pnlPrzyciskiUczestnicy.Size = new System.Drawing.Size(1118, 57);
      this.pnlPrzyciskiUczestnicy.TabIndex = 10;
      // 
      // btnUsun
      // 
      this.btnUsun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnUsun.Image = global::Infra.KP.Properties.Resources.Delete;
      this.btnUsun.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.btnUsun.Location = new System.Drawing.Point(971, 25);
      this.btnUsun.Name = "btnUsun";
      this.btnUsun.Size = new System.Drawing.Size(135, 23);
      this.btnUsun.TabIndex = 18;
      this.btnUsun.Text = "Usuń wpis";
      this.btnUsun.UseVisualStyleBackColor = true;
      this.btnUsun.Click += new System.EventHandler(this.btnUsun_Click);
      // 
      // lblInformacjaZdarzenie
      // 
      this.lblInformacjaZdarzenie.AutoSize = true;
      this.lblInformacjaZdarzenie.BackColor = System.Drawing.SystemColors.Info;
      this.lblInformacjaZdarzenie.ForeColor = System.Drawing.SystemColors.InfoText;
      this.lblInformacjaZdarzenie.Location = new System.Drawing.Point(687, 8);
      this.lblInformacjaZdarzenie.Name = "lblInformacjaZdarzenie";
      this.lblInformacjaZdarzenie.Size = new System.Drawing.Size(379, 13);
      this.lblInformacjaZdarzenie.TabIndex = 22;
      this.lblInformacjaZdarzenie.Text = "Zmiana typu: ZMIANAKONTAKTU jest wprowadzona i oczekuje na zgłoszenie";
      // 
      // btnDopisz
      // 
      this.btnDopisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDopisz.Image = global::Infra.KP.Properties.Resources.Dopisywanie;
      this.btnDopisz.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.btnDopisz.Location = new System.Drawing.Point(524, 25);
      this.btnDopisz.Name = "btnDopisz";
      this.btnDopisz.Size = new System.Drawing.Size(134, 23);
      this.btnDopisz.TabIndex = 3;
      this.btnDopisz.Text = "&Dopisz uczestnika";
      this.btnDopisz.UseVisualStyleBackColor = true;
      this.btnDopisz.Click += new System.EventHandler(this.btnDopisz_Click);
      // 
      // btnRezygnacjaOdmowa
      // 
      this.btnRezygnacjaOdmowa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnRezygnacjaOdmowa.Image = global::Infra.KP.Properties.Resources.do_archiwum16;
      this.btnRezygnacjaOdmowa.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.btnRezygnacjaOdmowa.Location = new System.Drawing.Point(805, 25);
      this.btnRezygnacjaOdmowa.Name = "btnRezygnacjaOdmowa";
      this.btnRezygnacjaOdmowa.Size = new System.Drawing.Size(160, 23);
      this.btnRezygnacjaOdmowa.TabIndex = 19;
      this.btnRezygnacjaOdmowa.Text = "Odmowa / Rezygnacja";
      this.btnRezygnacjaOdmowa.UseVisualStyleBackColor = true;
      this.btnRezygnacjaOdmowa.Click += new System.EventHandler(this.btnRezygnacjaOdmowa_Click);
      // 
      // btnEdycjaDanych
      // 
      this.btnEdycjaDanych.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnEdycjaDanych.Image = global::Infra.KP.Properties.Resources.Modyfikacja;
      this.btnEdycjaDanych.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.btnEdycjaDanych.Location = new System.Drawing.Point(665, 25);
      this.btnEdycjaDanych.Name = "btnEdycjaDanych";
      this.btnEdycjaDanych.Size = new System.Drawing.Size(135, 23);
      this.btnEdycjaDanych.TabIndex = 8;
      this.btnEdycjaDanych.Text = "Edytuj wpis";
      this.btnEdycjaDanych.UseVisualStyleBackColor = true;
      this.btnEdycjaDanych.Click += new System.EventHandler(this.btnEdycjaDanych_Click);
      // 
      // dbtnNowaZmiana
      // 
      this.dbtnNowaZmiana.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.dbtnNowaZmiana.ButtonText = "Nowa zmiana";
      this.dbtnNowaZmiana.Commands = new string[] {
        "Zmiana deklaracji",
        "Zmiana danych kontaktowych"};
      this.dbtnNowaZmiana.ContextMenuStrip = this.cmnuNowaZmiana;
      this.dbtnNowaZmiana.Image = global::Infra.KP.Properties.Resources.Add;
      this.dbtnNowaZmiana.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.dbtnNowaZmiana.Location = new System.Drawing.Point(665, 25);
      this.dbtnNowaZmiana.Name = "dbtnNowaZmiana";
      this.dbtnNowaZmiana.Size = new System.Drawing.Size(135, 23);
      this.dbtnNowaZmiana.SplitMenuStrip = this.cmnuNowaZmiana;
      this.dbtnNowaZmiana.TabIndex = 17;
      this.dbtnNowaZmiana.Text = "Nowa zmiana";
      this.dbtnNowaZmiana.UseVisualStyleBackColor = true;
      this.dbtnNowaZmiana.ZawszeRozwijajMenu = true;
      this.dbtnNowaZmiana.CommandClick += new Formy.DropDownButton.DropDownClick(this.dbtnNowaZmiana_CommandClick);
      // 
      // cmnuNowaZmiana
      // 
      this.cmnuNowaZmiana.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.cmnuZmianaDeklaracji,
        this.cmnuZmianaDanychKontaktowych,
        this.cmnuPrzystapienieDoPPK,
        this.cmnuWznowienieWplat});
      this.cmnuNowaZmiana.Name = "cmnuNowaZmiana";
      this.cmnuNowaZmiana.Size = new System.Drawing.Size(222, 92);
      // 
      // cmnuZmianaDeklaracji
      // 
      this.cmnuZmianaDeklaracji.Name = "cmnuZmianaDeklaracji";
      this.cmnuZmianaDeklaracji.Size = new System.Drawing.Size(221, 22);
      this.cmnuZmianaDeklaracji.Text = "Zmiana deklaracji";
      this.cmnuZmianaDeklaracji.Click += new System.EventHandler(this.cmnuZmianaDeklaracji_Click);
      // 
      // cmnuZmianaDanychKontaktowych
      // 
      this.cmnuZmianaDanychKontaktowych.Name = "cmnuZmianaDanychKontaktowych";
      this.cmnuZmianaDanychKontaktowych.Size = new System.Drawing.Size(221, 22);
      this.cmnuZmianaDanychKontaktowych.Text = "Zmiana danych kontaktowy";
      this.cmnuZmianaDanychKontaktowych.Click += new System.EventHandler(this.cmnuZmianaDanychKontaktowych_Click);
      // 
      // cmnuPrzystapienieDoPPK
      // 
      this.cmnuPrzystapienieDoPPK.Name = "cmnuPrzystapienieDoPPK";
      this.cmnuPrzystapienieDoPPK.Size = new System.Drawing.Size(221, 22);
      this.cmnuPrzystapienieDoPPK.Text = "Przystąpienie do PPK";
      this.cmnuPrzystapienieDoPPK.Visible = false;
      this.cmnuPrzystapienieDoPPK.Click += new System.EventHandler(this.cmnuPrzystapienieDoPPK_Click);
      // 
      // cmnuWznowienieWplat
      // 
      this.cmnuWznowienieWplat.Name = "cmnuWznowienieWplat";
      this.cmnuWznowienieWplat.Size = new System.Drawing.Size(221, 22);
      this.cmnuWznowienieWplat.Text = "Wznowienie wpłat";
      this.cmnuWznowienieWplat.Click += new System.EventHandler(this.cmnuWznowienieWplat_Click);
      // 
      // pnlPrzyciskiIdentyfikatory
      // 
      this.pnlPrzyciskiIdentyfikatory.Controls.Add(this.pictureBox1);
      this.pnlPrzyciskiIdentyfikatory.Controls.Add(this.lblIdentyfiaktoryPPK);
      this.pnlPrzyciskiIdentyfikatory.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlPrzyciskiIdentyfikatory.Location = new System.Drawing.Point(0, 0);
      this.pnlPrzyciskiIdentyfikatory.Name = "pnlPrzyciskiIdentyfikatory";
      this.pnlPrzyciskiIdentyfikatory.Size = new System.Drawing.Size(1118, 57);
      this.pnlPrzyciskiIdentyfikatory.TabIndex = 25;
      // 
      // pictureBox1
      // 
      this.pictureBox1.Image = global::Infra.KP.Properties.Resources.informationImage;
      this.pictureBox1.Location = new System.Drawing.Point(16, 12);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(16, 16);
      this.pictureBox1.TabIndex = 24;
      this.pictureBox1.TabStop = false;
      // 
      // lblIdentyfiaktoryPPK
      // 
      this.lblIdentyfiaktoryPPK.AutoSize = true;
      this.lblIdentyfiaktoryPPK.Location = new System.Drawing.Point(38, 15);
      this.lblIdentyfiaktoryPPK.Name = "lblIdentyfiaktoryPPK";
      this.lblIdentyfiaktoryPPK.Size = new System.Drawing.Size(593, 13);
      this.lblIdentyfiaktoryPPK.TabIndex = 23;
      this.lblIdentyfiaktoryPPK.Text = "Aby wprowadzić identyfikator i rachunek PPK, proszę edytować wiersze bezpośrednio w tabeli, lub skorzystać z opcji importu";
      // 
      // infraFormExtender
      // 
      this.infraFormExtender.Location = new System.Drawing.Point(641, 7);
      this.infraFormExtender.Name = "infraFormExtender";
      this.infraFormExtender.Size = new System.Drawing.Size(446, 16);
      this.infraFormExtender.SupressKeyEvents = false;
      this.infraFormExtender.TabIndex = 2;
      this.infraFormExtender.TabStop = false;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.label1);
      this.panel1.Controls.Add(this.infraFormExtender);
      this.panel1.Controls.Add(this.cbxXFirmaCechyPPK);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(0, 24);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(1122, 38);
      this.panel1.TabIndex = 3;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 10);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(73, 13);
      this.label1.TabIndex = 1;
      this.label1.Text = "Program PPK:";
      // 
      // cbxXFirmaCechyPPK
      // 
      this.cbxXFirmaCechyPPK.DataSource = this.bdsPPK;
      this.cbxXFirmaCechyPPK.DisplayMember = "NazwaPPK";
      this.cbxXFirmaCechyPPK.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxXFirmaCechyPPK.FormattingEnabled = true;
      this.cbxXFirmaCechyPPK.Location = new System.Drawing.Point(101, 7);
      this.cbxXFirmaCechyPPK.Name = "cbxXFirmaCechyPPK";
      this.cbxXFirmaCechyPPK.Size = new System.Drawing.Size(359, 21);
      this.cbxXFirmaCechyPPK.TabIndex = 0;
      this.cbxXFirmaCechyPPK.ValueMember = "IdPPK";
      this.cbxXFirmaCechyPPK.SelectedIndexChanged += new System.EventHandler(this.cbxXFirmaCechyPPK_SelectedIndexChanged);
      // 
      // bdsPPK
      // 
      this.bdsPPK.DataMember = "XFirmaCechyPPK";
      this.bdsPPK.DataSource = this.dsPPK;
      // 
      // dsPPK
      // 
      this.dsPPK.DataSetName = "DSPPK";
      this.dsPPK.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
      // 
      // bdsKOPPPK
      // 
      this.bdsKOPPPK.DataMember = "KPKOP_PPK_OSOBY";
      this.bdsKOPPPK.DataSource = this.dsPPK;
      this.bdsKOPPPK.CurrentChanged += new System.EventHandler(this.bdsKOPPPK_CurrentChanged);
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.dgTree);
      this.panel2.Controls.Add(this.tabControl);
      this.panel2.Controls.Add(this.panelButtons);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel2.Location = new System.Drawing.Point(0, 62);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(1122, 626);
      this.panel2.TabIndex = 7;
      // 
      // dgTree
      // 
      this.dgTree._EdycjaPoWejsciu = true;
      this.dgTree._TabTylkoPoEdytowalnych = true;
      this.dgTree.AllowEditing = false;
      this.dgTree.AutoSearch = C1.Win.C1FlexGrid.AutoSearchEnum.FromTop;
      this.dgTree.AutoSearchDelay = 5D;
      this.dgTree.CellNoteManager = null;
      this.dgTree.ColumnInfo = resources.GetString("dgTree.ColumnInfo");
      this.dgTree.DataSource = this.bdsKOPPPK;
      this.dgTree.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dgTree.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
      this.dgTree.EditOptions = C1.Win.C1FlexGrid.EditFlags.AutoSearch;
      this.dgTree.ExtendLastColEx = false;
      this.dgTree.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
      this.dgTree.KolumnaRelacjiDoRozwijania = null;
      this.dgTree.Location = new System.Drawing.Point(0, 26);
      this.dgTree.Name = "dgTree";
      this.dgTree.Rows.Count = 1;
      this.dgTree.Rows.DefaultSize = 17;
      this.dgTree.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
      this.dgTree.Size = new System.Drawing.Size(1122, 539);
      this.dgTree.StyleInfo = resources.GetString("dgTree.StyleInfo");
      this.dgTree.TabIndex = 9;
      this.dgTree.SetupColumns += new System.EventHandler(this.dgTree_SetupColumns);
      this.dgTree.RowColChange += new System.EventHandler(this.dgTree_RowColChange);
      this.dgTree.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.dgTree_StartEdit);
      this.dgTree.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.dgTree_AfterEdit);
      this.dgTree.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.dgTree_AfterDataRefresh);
      this.dgTree.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.dgTree_OwnerDrawCell);
      // 
      // tabControl
      // 
      this.tabControl.Controls.Add(this.PRACOWNICY);
      this.tabControl.Controls.Add(this.IDENTYFIKATORY);
      this.tabControl.Controls.Add(this.SKLADKI);
      this.tabControl.Controls.Add(this.WPLATY);
      this.tabControl.Dock = System.Windows.Forms.DockStyle.Top;
      this.tabControl.Location = new System.Drawing.Point(0, 0);
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      this.tabControl.Size = new System.Drawing.Size(1122, 26);
      this.tabControl.TabIndex = 7;
      this.tabControl.TabStop = false;
      this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
      // 
      // PRACOWNICY
      // 
      this.PRACOWNICY.BackColor = System.Drawing.SystemColors.Control;
      this.PRACOWNICY.Location = new System.Drawing.Point(4, 22);
      this.PRACOWNICY.Name = "PRACOWNICY";
      this.PRACOWNICY.Padding = new System.Windows.Forms.Padding(3);
      this.PRACOWNICY.Size = new System.Drawing.Size(1114, 0);
      this.PRACOWNICY.TabIndex = 0;
      this.PRACOWNICY.Text = "Uczestnicy";
      // 
      // IDENTYFIKATORY
      // 
      this.IDENTYFIKATORY.BackColor = System.Drawing.SystemColors.Control;
      this.IDENTYFIKATORY.Location = new System.Drawing.Point(4, 22);
      this.IDENTYFIKATORY.Name = "IDENTYFIKATORY";
      this.IDENTYFIKATORY.Padding = new System.Windows.Forms.Padding(3);
      this.IDENTYFIKATORY.Size = new System.Drawing.Size(1114, 0);
      this.IDENTYFIKATORY.TabIndex = 1;
      this.IDENTYFIKATORY.Text = "Identyfikator PPK";
      // 
      // SKLADKI
      // 
      this.SKLADKI.BackColor = System.Drawing.SystemColors.Control;
      this.SKLADKI.Location = new System.Drawing.Point(4, 22);
      this.SKLADKI.Name = "SKLADKI";
      this.SKLADKI.Size = new System.Drawing.Size(1114, 0);
      this.SKLADKI.TabIndex = 2;
      this.SKLADKI.Text = "Składki";
      // 
      // WPLATY
      // 
      this.WPLATY.Location = new System.Drawing.Point(4, 22);
      this.WPLATY.Name = "WPLATY";
      this.WPLATY.Size = new System.Drawing.Size(1114, 0);
      this.WPLATY.TabIndex = 3;
      this.WPLATY.Text = "Wpłaty";
      this.WPLATY.UseVisualStyleBackColor = true;
      // 
      // menuStrip1
      // 
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.akcjeZbioroweToolStripMenuItem,
        this.wydrukiToolStripMenuItem,
        this.importEksportToolStripMenuItem});
      this.menuStrip1.Location = new System.Drawing.Point(0, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.Size = new System.Drawing.Size(1122, 24);
      this.menuStrip1.TabIndex = 8;
      this.menuStrip1.Text = "menuStrip1";
      // 
      // akcjeZbioroweToolStripMenuItem
      // 
      this.akcjeZbioroweToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.mnuDopiszZbirowoNowiPrac,
        this.toolStripMenuItem1,
        this.specjalneToolStripMenuItem});
      this.akcjeZbioroweToolStripMenuItem.Name = "akcjeZbioroweToolStripMenuItem";
      this.akcjeZbioroweToolStripMenuItem.Size = new System.Drawing.Size(99, 20);
      this.akcjeZbioroweToolStripMenuItem.Text = "Akcje zbiorowe";
      // 
      // mnuDopiszZbirowoNowiPrac
      // 
      this.mnuDopiszZbirowoNowiPrac.Name = "mnuDopiszZbirowoNowiPrac";
      this.mnuDopiszZbirowoNowiPrac.Size = new System.Drawing.Size(268, 22);
      this.mnuDopiszZbirowoNowiPrac.Text = "Dodaj nowych uczestników do PPK...";
      this.mnuDopiszZbirowoNowiPrac.Click += new System.EventHandler(this.mnuDopiszZbirowoNowiPrac_Click);
      // 
      // toolStripMenuItem1
      // 
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      this.toolStripMenuItem1.Size = new System.Drawing.Size(265, 6);
      // 
      // specjalneToolStripMenuItem
      // 
      this.specjalneToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.mnuDopiszZbiorowoWstapieniePPK});
      this.specjalneToolStripMenuItem.Name = "specjalneToolStripMenuItem";
      this.specjalneToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
      this.specjalneToolStripMenuItem.Text = "Specjalne";
      // 
      // mnuDopiszZbiorowoWstapieniePPK
      // 
      this.mnuDopiszZbiorowoWstapieniePPK.Name = "mnuDopiszZbiorowoWstapieniePPK";
      this.mnuDopiszZbiorowoWstapieniePPK.Size = new System.Drawing.Size(397, 22);
      this.mnuDopiszZbiorowoWstapieniePPK.Text = "&Dodaj uczestników do PPK (1-szy raz po wstąpieniu do PPK)...";
      this.mnuDopiszZbiorowoWstapieniePPK.Click += new System.EventHandler(this.mnuDopiszZbiorowoWstapieniePPK_Click);
      // 
      // wydrukiToolStripMenuItem
      // 
      this.wydrukiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.mnuWydrukOsobDoPPKNaDzien,
        this.mnuWydrukUczestnikowPPKNaDzien,
        this.mnuWydrukWymaganychZmianNaDzien,
        this.mnuWydrukWplat,
        this.toolStripMenuItem2,
        this.mnuZestawienieKontrolkePitPPK});
      this.wydrukiToolStripMenuItem.Name = "wydrukiToolStripMenuItem";
      this.wydrukiToolStripMenuItem.Size = new System.Drawing.Size(63, 20);
      this.wydrukiToolStripMenuItem.Text = "Wydruki";
      // 
      // mnuWydrukOsobDoPPKNaDzien
      // 
      this.mnuWydrukOsobDoPPKNaDzien.Name = "mnuWydrukOsobDoPPKNaDzien";
      this.mnuWydrukOsobDoPPKNaDzien.Size = new System.Drawing.Size(383, 22);
      this.mnuWydrukOsobDoPPKNaDzien.Text = "Wydruk osób dla PPK na dzień...";
      this.mnuWydrukOsobDoPPKNaDzien.Click += new System.EventHandler(this.mnuWydrukOsobDoPPKNaDzien_Click);
      // 
      // mnuWydrukUczestnikowPPKNaDzien
      // 
      this.mnuWydrukUczestnikowPPKNaDzien.Name = "mnuWydrukUczestnikowPPKNaDzien";
      this.mnuWydrukUczestnikowPPKNaDzien.Size = new System.Drawing.Size(383, 22);
      this.mnuWydrukUczestnikowPPKNaDzien.Text = "Wydruk uczestników PPK na dzień...";
      this.mnuWydrukUczestnikowPPKNaDzien.Click += new System.EventHandler(this.mnuWydrukUczestnikowPPKNaDzien_Click);
      // 
      // mnuWydrukWymaganychZmianNaDzien
      // 
      this.mnuWydrukWymaganychZmianNaDzien.Name = "mnuWydrukWymaganychZmianNaDzien";
      this.mnuWydrukWymaganychZmianNaDzien.Size = new System.Drawing.Size(383, 22);
      this.mnuWydrukWymaganychZmianNaDzien.Text = "Wydruk nowych osób do zarejestrowania w PPK...";
      this.mnuWydrukWymaganychZmianNaDzien.Click += new System.EventHandler(this.mnuWydrukWymaganychZmianNaDzien_Click);
      // 
      // mnuWydrukWplat
      // 
      this.mnuWydrukWplat.Name = "mnuWydrukWplat";
      this.mnuWydrukWplat.Size = new System.Drawing.Size(383, 22);
      this.mnuWydrukWplat.Text = "Wydruk wpłat za miesiąc...";
      this.mnuWydrukWplat.Click += new System.EventHandler(this.mnuWydrukWplat_Click);
      // 
      // importEksportToolStripMenuItem
      // 
      this.importEksportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.eksportZdarzeńDoPlikuToolStripMenuItem,
        this.wykazWyeksportowanychZdarzeńToolStripMenuItem,
        this.toolStripMenuItem3,
        this.eksportSkładekDoPlikuToolStripMenuItem,
        this.toolStripMenuItem4,
        this.importIdentyfikatorówIRachunkówPPKToolStripMenuItem,
        this.toolStripMenuItem5,
        this.mnuDaneIdentyfikacyjneUczestnikow});
      this.importEksportToolStripMenuItem.Name = "importEksportToolStripMenuItem";
      this.importEksportToolStripMenuItem.Size = new System.Drawing.Size(105, 20);
      this.importEksportToolStripMenuItem.Text = "Import / Eksport";
      // 
      // eksportZdarzeńDoPlikuToolStripMenuItem
      // 
      this.eksportZdarzeńDoPlikuToolStripMenuItem.Name = "eksportZdarzeńDoPlikuToolStripMenuItem";
      this.eksportZdarzeńDoPlikuToolStripMenuItem.Size = new System.Drawing.Size(297, 22);
      this.eksportZdarzeńDoPlikuToolStripMenuItem.Text = "Eksport zdarzeń do pliku...";
      this.eksportZdarzeńDoPlikuToolStripMenuItem.Click += new System.EventHandler(this.mnuEksportZdarzen_Click);
      // 
      // wykazWyeksportowanychZdarzeńToolStripMenuItem
      // 
      this.wykazWyeksportowanychZdarzeńToolStripMenuItem.Name = "wykazWyeksportowanychZdarzeńToolStripMenuItem";
      this.wykazWyeksportowanychZdarzeńToolStripMenuItem.Size = new System.Drawing.Size(297, 22);
      this.wykazWyeksportowanychZdarzeńToolStripMenuItem.Text = "Wykaz wyeksportowanych zdarzeń";
      this.wykazWyeksportowanychZdarzeńToolStripMenuItem.Click += new System.EventHandler(this.mnuWykazWyeksportowanychZdarzen_Click);
      // 
      // toolStripMenuItem3
      // 
      this.toolStripMenuItem3.Name = "toolStripMenuItem3";
      this.toolStripMenuItem3.Size = new System.Drawing.Size(294, 6);
      // 
      // eksportSkładekDoPlikuToolStripMenuItem
      // 
      this.eksportSkładekDoPlikuToolStripMenuItem.Name = "eksportSkładekDoPlikuToolStripMenuItem";
      this.eksportSkładekDoPlikuToolStripMenuItem.Size = new System.Drawing.Size(297, 22);
      this.eksportSkładekDoPlikuToolStripMenuItem.Text = "Eksport składek do pliku...";
      this.eksportSkładekDoPlikuToolStripMenuItem.Click += new System.EventHandler(this.eksportSkładekToolStripMenuItem1_Click);
      // 
      // toolStripMenuItem4
      // 
      this.toolStripMenuItem4.Name = "toolStripMenuItem4";
      this.toolStripMenuItem4.Size = new System.Drawing.Size(294, 6);
      // 
      // importIdentyfikatorówIRachunkówPPKToolStripMenuItem
      // 
      this.importIdentyfikatorówIRachunkówPPKToolStripMenuItem.Name = "importIdentyfikatorówIRachunkówPPKToolStripMenuItem";
      this.importIdentyfikatorówIRachunkówPPKToolStripMenuItem.Size = new System.Drawing.Size(297, 22);
      this.importIdentyfikatorówIRachunkówPPKToolStripMenuItem.Text = "Import identyfikatorów i rachunków PPK...";
      this.importIdentyfikatorówIRachunkówPPKToolStripMenuItem.Click += new System.EventHandler(this.mnuImportIDIRachPPK_Click);
      // 
      // toolStripMenuItem5
      // 
      this.toolStripMenuItem5.Name = "toolStripMenuItem5";
      this.toolStripMenuItem5.Size = new System.Drawing.Size(294, 6);
      // 
      // mnuDaneIdentyfikacyjneUczestnikow
      // 
      this.mnuDaneIdentyfikacyjneUczestnikow.Name = "mnuDaneIdentyfikacyjneUczestnikow";
      this.mnuDaneIdentyfikacyjneUczestnikow.Size = new System.Drawing.Size(297, 22);
      this.mnuDaneIdentyfikacyjneUczestnikow.Text = "Dane identyfikacyjne uczestników...";
      this.mnuDaneIdentyfikacyjneUczestnikow.Click += new System.EventHandler(this.mnuDaneIdentyfikacyjneUczestnikow_Click);
      // 
      // dlgPlikCSVXML
      // 
      this.dlgPlikCSVXML.DefaultExt = "csv";
      this.dlgPlikCSVXML.Filter = "Pliki XML lub CSV|*.csv;*.xml;*.ppk|Wszystkie pliki|*.*";
      this.dlgPlikCSVXML.Title = "Wskaż plik z idetyfikatoram i rachunkami PPK";
      // 
      // mnuZestawienieKontrolkePitPPK
      // 
      this.mnuZestawienieKontrolkePitPPK.Name = "mnuZestawienieKontrolkePitPPK";
      this.mnuZestawienieKontrolkePitPPK.Size = new System.Drawing.Size(383, 22);
      this.mnuZestawienieKontrolkePitPPK.Text = "Zestawienie kontrolne różnic rozliczenia przychodu z PPK...";
      this.mnuZestawienieKontrolkePitPPK.Click += new System.EventHandler(this.mnuZestawienieKontrolkePitPPK_Click);
      // 
      // toolStripMenuItem2
      // 
      this.toolStripMenuItem2.Name = "toolStripMenuItem2";
      this.toolStripMenuItem2.Size = new System.Drawing.Size(380, 6);
      // 
      // FrmUczestnicyPPK
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1122, 688);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.menuStrip1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "FrmUczestnicyPPK";
      this.Text = "Uczestnicy PPK";
      this.Load += new System.EventHandler(this.FrmUczestnicyPPK_Load);
      this.Shown += new System.EventHandler(this.FrmUczestnicyPPK_Shown);
      this.panelButtons.ResumeLayout(false);
      this.pnlPrzyciskiUczestnicy.ResumeLayout(false);
      this.pnlPrzyciskiUczestnicy.PerformLayout();
      this.cmnuNowaZmiana.ResumeLayout(false);
      this.pnlPrzyciskiIdentyfikatory.ResumeLayout(false);
      this.pnlPrzyciskiIdentyfikatory.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.bdsPPK)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsPPK)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.bdsKOPPPK)).EndInit();
      this.panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dgTree)).EndInit();
      this.tabControl.ResumeLayout(false);
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

}

}
