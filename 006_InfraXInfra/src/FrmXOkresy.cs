/*
 * Shows a company's accounting periods in a master grid, with each period's per-module rows in a
 * child grid, and lets the user add, change or delete periods and open or close a period for
 * single modules. The controller passed to the constructor fills the typed DataSet through
 * DajDane, and UstawDane rebinds the main grid after every action. The hidden txtOkres is bound to
 * XOkresy.OkresO, and every action reads the period number from its text. Its TextChanged handler
 * rebuilds the open and close drop-down menus from the licensed modules and each module's period
 * status. Szukaj turns the same form into a modal picker that returns the chosen period.
 */
using C1.Win.C1TrueDBGrid;
using Infra.Standardy;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Infra.XInfra
{
    /// <summary>
    /// Formularz do szybkiego wyszukiwania okresu
    /// </summary>
    public class FrmXOkresy : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the binding sources and the form extender created in InitializeComponent; Dispose
        /// releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Controller that supplies the data and performs add, modify, delete and lookup; set once
        /// in the constructor and used by every handler.
        /// </summary>
        CntrlXOkresy cntrl = null;

        /// <summary>
        /// Przekazane uprawnienia
        /// </summary>
        Bezpieczenstwo.Uprawnienia upr = null;

        /// <summary>
        /// XOkresy wybrane przez uzytkownika
        /// </summary>
        XOkresy xOkresy = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Button btnChange;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnOk;
        private Infra.Formy.InfraTrueDbGrid dgExtend;
        private Infra.Formy.InfraTrueDbGrid dgMain;
        private DSXOkresy dsXOkresy;
        /// <summary>
        /// Bound to the OkresO column of the XOkresy table in dsXOkresy; all open, close, change,
        /// delete and OK actions parse the period number from its text.
        /// </summary>
        private System.Windows.Forms.TextBox txtOkres;
        private Infra.Formy.InfraFormExtender ifeExtender;
        private System.Windows.Forms.BindingSource bdsXOkresy;
        private System.Windows.Forms.BindingSource bdsXOkresyModuly;
        private Infra.Formy.DropDownButton btnOtworz;
        private Infra.Formy.DropDownButton btnZamknij;


        //================================================================================
        /// <summary>
        /// Konstruktor
        /// </summary>
        public FrmXOkresy(Bezpieczenstwo.Uprawnienia upr, CntrlXOkresy cntrl)
        {
            // Must run first, because the following lines use controls it creates.
            InitializeComponent();
            // Makes dgExtend the child grid of dgMain; dgExtend is fed through the
            // XOkresy_XOkresyModuly_FK1 relation of the current period.
            dgMain.ChildGrid = dgExtend;
            this.ifeExtender.ExtendForm();
            this.cntrl = cntrl;
            this.upr = upr;
            // Rights are checked once here; Add and Open share the NOWY right.
            // txtOkres_TextChanged re-checks Open each time it rebuilds the menu.
            this.btnAdd.Enabled = upr.CzyUprawniony("XX", "ADMIN", "XOKRESO", "NOWY");
            this.btnOtworz.Enabled = upr.CzyUprawniony("XX", "ADMIN", "XOKRESO", "NOWY");
            this.btnChange.Enabled = upr.CzyUprawniony("XX", "ADMIN", "XOKRESO", "ZMIANA");
            this.btnDel.Enabled = upr.CzyUprawniony("XX", "ADMIN", "XOKRESO", "USUN");
        }// END FrmXOkresy
        //================================================================================

        //--------------------------------------------------------------------------------
        /// <summary>
        /// Zwalnianie zasobów
        /// </summary>
        protected
            override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from the finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }// END Dispose
        //--------------------------------------------------------------------------------


        //--------------------------------------------------------------------------------
        internal void UstawDane(DataSet ds)
        {
            // Binds to the XOkresy table of whatever set the controller returns, then Rebind(true)
            // reloads the rows and keeps the designer's column setup.
            this.dgMain.SetDataBinding(ds, "XOkresy", true);
            this.dgMain.Rebind(true);

        }// END UstawDane
        //--------------------------------------------------------------------------------

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmXOkresy));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnChange = new System.Windows.Forms.Button();
            this.btnDel = new System.Windows.Forms.Button();
            this.dgMain = new Infra.Formy.InfraTrueDbGrid();
            this.dgExtend = new Infra.Formy.InfraTrueDbGrid();
            this.bdsXOkresyModuly = new System.Windows.Forms.BindingSource(this.components);
            this.txtOkres = new System.Windows.Forms.TextBox();
            this.ifeExtender = new Infra.Formy.InfraFormExtender(this.components);
            this.bdsXOkresy = new System.Windows.Forms.BindingSource(this.components);
            this.dsXOkresy = new Infra.XInfra.DSXOkresy();
            this.btnOtworz = new Infra.Formy.DropDownButton();
            this.btnZamknij = new Infra.Formy.DropDownButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgExtend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsXOkresyModuly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsXOkresy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsXOkresy)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnZamknij);
            this.panel1.Controls.Add(this.btnOtworz);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Controls.Add(this.btnChange);
            this.panel1.Controls.Add(this.btnDel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 281);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(644, 28);
            this.panel1.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOk.Location = new System.Drawing.Point(316, 4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = "&Ok";
            this.btnOk.Visible = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAdd.Location = new System.Drawing.Point(400, 4);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 11;
            this.btnAdd.Text = "&Dopisz";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnChange
            // 
            this.btnChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChange.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnChange.Location = new System.Drawing.Point(484, 4);
            this.btnChange.Name = "btnChange";
            this.btnChange.Size = new System.Drawing.Size(75, 23);
            this.btnChange.TabIndex = 12;
            this.btnChange.Text = "&Zmień";
            this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
            // 
            // btnDel
            // 
            this.btnDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnDel.Location = new System.Drawing.Point(568, 4);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(75, 23);
            this.btnDel.TabIndex = 13;
            this.btnDel.Text = "&Usuń";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // dgMain
            // 
            this.dgMain._PoziomRozwijaniaAutomatycznego = 0;
            this.dgMain._RozwijajWiersze = false;
            this.dgMain._SzukanieInkrementacyjne = true;
            this.dgMain.AllowUpdate = false;
            this.dgMain.AllowUpdateOnBlur = false;
            this.dgMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgMain.CaptionHeight = 17;
            this.dgMain.Cursor = System.Windows.Forms.Cursors.Default;
            this.dgMain.DataSource = this.bdsXOkresy;
            this.dgMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgMain.ExtendRightColumn = true;
            this.dgMain.GroupByCaption = "Przeciągnij tu kolumnę by grupować po tej kolumnie";
            this.dgMain.Images.Add(((System.Drawing.Image)(resources.GetObject("dgMain.Images"))));
            this.dgMain.Location = new System.Drawing.Point(0, 0);
            this.dgMain.MaintainRowCurrency = true;
            this.dgMain.MarqueeStyle = C1.Win.C1TrueDBGrid.MarqueeEnum.HighlightRow;
            this.dgMain.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
            this.dgMain.Name = "dgMain";
            this.dgMain.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.dgMain.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.dgMain.PreviewInfo.ZoomFactor = 75;
            this.dgMain.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("dgMain.PrintInfo.PageSettings")));
            this.dgMain.RowHeight = 15;
            this.dgMain.Size = new System.Drawing.Size(644, 281);
            this.dgMain.TabIndex = 1;
            this.dgMain.Text = "infraTrueDbGrid1";
            this.dgMain.RowColChange += new C1.Win.C1TrueDBGrid.RowColChangeEventHandler(this.dgMain_RowColChange);
            this.dgMain.PropBag = resources.GetString("dgMain.PropBag");
            // 
            // dgExtend
            // 
            this.dgExtend._PoziomRozwijaniaAutomatycznego = 0;
            this.dgExtend._RozwijajWiersze = false;
            this.dgExtend._SzukanieInkrementacyjne = true;
            this.dgExtend.AllowUpdate = false;
            this.dgExtend.AllowUpdateOnBlur = false;
            this.dgExtend.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgExtend.CaptionHeight = 17;
            this.dgExtend.DataSource = this.bdsXOkresyModuly;
            this.dgExtend.ExtendRightColumn = true;
            this.dgExtend.GroupByCaption = "Przeciągnij tu kolumnę by grupować po tej kolumnie";
            this.dgExtend.Images.Add(((System.Drawing.Image)(resources.GetObject("dgExtend.Images"))));
            this.dgExtend.Location = new System.Drawing.Point(56, 28);
            this.dgExtend.MaintainRowCurrency = true;
            this.dgExtend.MarqueeStyle = C1.Win.C1TrueDBGrid.MarqueeEnum.HighlightRow;
            this.dgExtend.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.None;
            this.dgExtend.Name = "dgExtend";
            this.dgExtend.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.dgExtend.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.dgExtend.PreviewInfo.ZoomFactor = 75;
            this.dgExtend.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("dgExtend.PrintInfo.PageSettings")));
            this.dgExtend.RowHeight = 15;
            this.dgExtend.Size = new System.Drawing.Size(552, 200);
            this.dgExtend.TabIndex = 2;
            this.dgExtend.TabStop = false;
            this.dgExtend.Text = "infraTrueDbGrid1";
            this.dgExtend.PropBag = resources.GetString("dgExtend.PropBag");
            // 
            // bdsXOkresyModuly
            // 
            this.bdsXOkresyModuly.DataMember = "XOkresy_XOkresyModuly_FK1";
            this.bdsXOkresyModuly.DataSource = this.bdsXOkresy;
            // 
            // txtOkres
            // 
            this.txtOkres.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dsXOkresy, "XOkresy.OkresO", true));
            this.txtOkres.Location = new System.Drawing.Point(488, 232);
            this.txtOkres.Name = "txtOkres";
            this.txtOkres.Size = new System.Drawing.Size(100, 20);
            this.txtOkres.TabIndex = 3;
            this.txtOkres.TabStop = false;
            this.txtOkres.TextChanged += new System.EventHandler(this.txtOkres_TextChanged);
            // 
            // ifeExtender
            // 
            this.ifeExtender.Location = new System.Drawing.Point(12, 256);
            this.ifeExtender.Name = "ifeExtender";
            this.ifeExtender.Size = new System.Drawing.Size(446, 16);
            this.ifeExtender.SupressKeyEvents = false;
            this.ifeExtender.TabIndex = 4;
            this.ifeExtender.TabStop = false;
            // 
            // bdsXOkresy
            // 
            this.bdsXOkresy.DataMember = "XOkresy";
            this.bdsXOkresy.DataSource = this.dsXOkresy;
            // 
            // dsXOkresy
            // 
            this.dsXOkresy.DataSetName = "DSXOkresy";
            this.dsXOkresy.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsXOkresy.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // btnOtworz
            // 
            this.btnOtworz.AkcjaDomyslna = -1;
            this.btnOtworz.ButtonText = "Otwórz okres dla modułu";
            this.btnOtworz.Commands = new string[0];
            this.btnOtworz.Location = new System.Drawing.Point(3, 4);
            this.btnOtworz.Name = "btnOtworz";
            this.btnOtworz.Size = new System.Drawing.Size(150, 23);
            this.btnOtworz.TabIndex = 14;
            this.btnOtworz.Text = "Otwórz okres dla modułu";
            this.btnOtworz.UseVisualStyleBackColor = true;
            this.btnOtworz.ZawszeRozwijajMenu = true;
            this.btnOtworz.CommandClick += new Infra.Formy.DropDownButton.DropDownClick(this.btnOtworz_CommandClick);
            this.btnOtworz.Click += new System.EventHandler(this.btnOtworz_Click);
            // 
            // btnZamknij
            // 
            this.btnZamknij.AkcjaDomyslna = -1;
            this.btnZamknij.ButtonText = "Zamknij okres dla modułu";
            this.btnZamknij.Commands = new string[0];
            this.btnZamknij.Location = new System.Drawing.Point(159, 4);
            this.btnZamknij.Name = "btnZamknij";
            this.btnZamknij.Size = new System.Drawing.Size(150, 23);
            this.btnZamknij.TabIndex = 15;
            this.btnZamknij.Text = "Zamknij okres dla modułu";
            this.btnZamknij.UseVisualStyleBackColor = true;
            this.btnZamknij.ZawszeRozwijajMenu = true;
            this.btnZamknij.CommandClick += new Infra.Formy.DropDownButton.DropDownClick(this.btnZamknij_CommandClick);
            this.btnZamknij.Click += new System.EventHandler(this.btnZamknij_Click);
            // 
            // FrmXOkresy
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(644, 309);
            this.Controls.Add(this.ifeExtender);
            this.Controls.Add(this.dgExtend);
            this.Controls.Add(this.dgMain);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.txtOkres);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(652, 336);
            this.Name = "FrmXOkresy";
            this.Text = "Okresy obrachunkowe firmy";
            this.Load += new System.EventHandler(this.FrmXOkresy_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgExtend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsXOkresyModuly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsXOkresy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsXOkresy)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }// END InitializeComponent

        /// <summary>
        /// Any failure, such as empty or non-numeric text or a failed lookup, leaves xOkresy null.
        /// The form closes either way, so Szukaj returns null in that case.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try {
                xOkresy = cntrl.DajXOkresy(int.Parse(this.txtOkres.Text));
            } catch {
                xOkresy = null;
            }
            this.Close();
        }

        /// <summary>
        /// Picker mode: only OK stays visible, and it moves into the Delete button's slot at the
        /// right edge. ShowDialog blocks until the form closes, then the field set by btnOk_Click
        /// is returned.
        /// </summary>
        internal XOkresy Szukaj(IWin32Window oknoRodzica) {
            this.btnOk.Enabled = true;
            this.btnOk.Visible = true;
            this.btnOk.Left = this.btnDel.Left;
            this.btnOk.Top = this.btnDel.Top;
            this.btnDel.Visible = false;
            this.btnAdd.Visible = false;
            this.btnChange.Visible = false;
            this.btnOtworz.Visible = false;
            this.btnZamknij.Visible = false;
            this.ShowDialog(oknoRodzica);
            return xOkresy;
        }

        /// <summary>
        /// oldRow is saved so that the selection can be restored, or clamped, if anything fails.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e) {
            int oldRow = this.dgMain.Row;
            bool anulowano = false;
            try {
                // This local hides the xOkresy field, so adding never changes the picker's result.
                // Dodaj returns null when the user cancels.
                XOkresy xOkresy = this.cntrl.Dodaj(this);
                anulowano = xOkresy == null;
                if (xOkresy != null) {
                    // The new period is passed in directly because its row is not in the bound
                    // data until UstawDane runs below.
                    this.OtworzXInfra(xOkresy.okresO);
                }
                this.UstawDane(cntrl.DajDane(this.dsXOkresy));
                // On cancel, xOkresy is null, so reading okresO here throws. The catch then sees
                // anulowano, shows no message and only restores the row.
                this.dgMain._UstawNaWierszu("OkresO", xOkresy.okresO.ToString());
            } catch (Exception ex) {
                if (!anulowano) {
                    Standardy.OknaDialogowe.AsteriskSzablon(ex.Message, "Dopisanie okresu", this);
                }
                // Clamps the old row to the new row count. For example, with oldRow 5 and 3 rows
                // left, Row becomes 2.
                if (oldRow > this.dgMain.Splits[0].Rows.Count - 1) {
                    this.dgMain.Row = this.dgMain.Splits[0].Rows.Count - 1;
                } else {
                    this.dgMain.Row = oldRow;
                }
            }
        }

        /// <summary>
        /// A negative Row means no record is selected. The record to modify is looked up by the
        /// number in txtOkres, not by the grid row.
        /// </summary>
        private void btnChange_Click(object sender, EventArgs e) {
            bool anulowano = false;
            try {
                if (dgMain.Row < 0) {
                    OknaDialogowe.AsteriskSzablon("Nie zaznaczono pozycji");
                    return;
                }
                XOkresy xOkresy = cntrl.Modyfikuj(cntrl.DajXOkresy(int.Parse(this.txtOkres.Text)), this);
                // As in btnAdd_Click, a cancel makes the okresO read throw, and the flag
                // suppresses the error dialog.
                anulowano = xOkresy == null;
                this.UstawDane(cntrl.DajDane(this.dsXOkresy));
                dgMain._UstawNaWierszu("OkresO", xOkresy.okresO.ToString());
            } catch (Exception ex) {
                if (!anulowano) {
                    Standardy.OknaDialogowe.AsteriskSzablon(ex.Message, "Zmiana okresu", this);
                }
            }
        }

        /// <summary>
        /// The period to delete is the one shown in txtOkres. Errors from the lookup or the delete
        /// go to the standard delete-failure dialog.
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e) {
            int oldRow = this.dgMain.Row;
            try {
                if (this.dgMain.Row < 0) {
                    OknaDialogowe.AsteriskSzablon("Nie zaznaczono pozycji");
                    return;
                }
                this.cntrl.Usun(this.cntrl.DajXOkresy(int.Parse(this.txtOkres.Text)));
                this.UstawDane(this.cntrl.DajDane(this.dsXOkresy));
            } catch (Exception ex) {
                Infra.Standardy.OknaDialogowe.UsuniecieNiePowiodloSie(this, ex);
            }
            // Runs after both success and failure. Deleting the last of 5 rows (oldRow 4) leaves 4
            // rows, so Row becomes 3.
            if (oldRow > this.dgMain.Splits[0].Rows.Count - 1) {
                this.dgMain.Row = this.dgMain.Splits[0].Rows.Count - 1;
            } else {
                this.dgMain.Row = oldRow;
            }
        }

        /// <summary>
        /// Loads the data, then builds the open and close menus by calling the TextChanged handler
        /// directly, and selects the last row, or row 0 when the grid is empty.
        /// </summary>
        private void FrmXOkresy_Load(object sender, EventArgs e) {
            this.UstawDane(this.cntrl.DajDane(this.dsXOkresy));
            this.txtOkres_TextChanged(null, null);
            this.dgMain.Row = this.dgMain.RowCount > 0 ? this.dgMain.RowCount - 1 : 0;
        }

        private void dgMain_RowColChange(object sender, RowColChangeEventArgs e) {
            // RowBookmark converts the visible grid row into its position in the bound list, so
            // the binding source follows the row the user sees even after sorting.
            this.bdsXOkresy.Position = this.dgMain.RowBookmark(this.dgMain.Row);
        }

        /// <summary>
        /// Clicks are handled per menu item in btnOtworz_CommandClick.
        /// </summary>
        private void btnOtworz_Click(object sender, EventArgs e) {

        }


        private void btnOtworz_CommandClick(object sender, Formy.DropDownClickEventArgs args) {
            // The menu holds display names, so DajSymbolSystemu maps them back to a module symbol.
            // A name with no XModuly match comes back unchanged, which is how the raw "NFK" entry
            // still reaches its case.
            string systemName = DajSymbolSystemu(this.btnOtworz.Commands[args.Akcja]);
            switch (systemName) {
                case "NKP":
                    this.OtworzNKP();
                    break;
                case "PPK":
                    this.OtworzPPK();
                    break;
                case "NFK":
                    this.OtworzNFK();
                    break;
                case "MDT":
                    this.OtworzMDT();
                    break;
                case "PP":
                    this.OtworzPP();
                    break;
                case "CZM":
                    this.OtworzCZYNSZE();
                    break;
                case "KA":
                    this.OtworzKA();
                    break;
                case "HB":
                    this.OtworzHB();
                    break;
                case "WB":
                    this.OtworzWB();
                    break;
                case "BLKB":
                    this.OtworzBLKB();
                    break;
                case "FAKT":
                    this.OtworzFAKT();
                    break;
                case "NAM":
                    this.OtworzNAM();
                    break;
                default:
                    Standardy.OknaDialogowe.AsteriskSzablon("Brak procedury otwarcia", "Otwarcie okresu", this);
                    break;
            }
            // Reloads after any choice, so the child grid shows the new module status.
            this.UstawDane(this.cntrl.DajDane(this.dsXOkresy));
        }

        /// <summary>
        /// Opens NKP first. If no NFK period row exists for the same period, the user is offered to
        /// open NFK too; declining still leaves NKP open.
        /// </summary>
        private void OtworzNKP() {
            int o = int.Parse(this.txtOkres.Text);
            CntrlXOkresyRefleksja cx = new CntrlXOkresyRefleksja(this.upr);
            cx.OtworzOkresNKP(o, this);
            if (!XOkresyModuly.CzyIstnieje("NFK", o)) {
                if (OknaDialogowe.QuestionSzablon("Do poprawnej pracy moduł Kadrowo Płacowy wymaga także otwarcia okresu dla moduły Finansowo Księgowego. Czy otworzyć okres dla modułu Finansowo Księgowego teraz?", "Uwaga", this) == System.Windows.Forms.DialogResult.Yes) {
                    this.OtworzNFK();
                }
            }
        }

        /// <summary>
        /// Receives the period explicitly because it is called before the new row is bound to
        /// txtOkres.
        /// </summary>
        private void OtworzXInfra(int okr) {
            CntrlXOkresyRefleksja cx = new CntrlXOkresyRefleksja(this.upr);
            cx.OtworzOkresXInfra(okr, this);
        }

        /// <summary>
        /// Like the other thin wrappers below, this parses txtOkres, which throws on empty or
        /// non-numeric text, and delegates to a new CntrlXOkresyRefleksja built with the current
        /// rights.
        /// </summary>
        private void OtworzNFK() {
            int o = int.Parse(this.txtOkres.Text);
            CntrlXOkresyRefleksja cx = new CntrlXOkresyRefleksja(this.upr);
            cx.OtworzOkresNFK(o, this);
        }

        private void ZamknijNFK() {
            int o = int.Parse(this.txtOkres.Text);
            CntrlXOkresyRefleksja cx = new CntrlXOkresyRefleksja(this.upr);
            cx.ZamknijOkresNFK(o, this);
        }

        /// <summary>
        /// This wrapper and the next ones pass no owner window, unlike NKP, NFK and Kasa.
        /// </summary>
        private void OtworzMDT() {
            int o = int.Parse(this.txtOkres.Text);
            CntrlXOkresyRefleksja cx = new CntrlXOkresyRefleksja(this.upr);
            cx.OtworzOkresMandaty(o);
        }

        private void OtworzNAM() {
            int o = int.Parse(this.txtOkres.Text);
            CntrlXOkresyRefleksja cx = new CntrlXOkresyRefleksja(this.upr);
            cx.OtworzOkresAmor(o);
        }

        private void OtworzPP() {
            int o = int.Parse(this.txtOkres.Text);
            CntrlXOkresyRefleksja cx = new CntrlXOkresyRefleksja(this.upr);
            cx.OtworzOkresPP(o);
        }

        private void OtworzFAKT() {
            int o = int.Parse(this.txtOkres.Text);
            CntrlXOkresyRefleksja cx = new CntrlXOkresyRefleksja(this.upr);
            cx.OtworzOkresFAKT(o);
        }

        private void OtworzCZYNSZE() {
            int o = int.Parse(this.txtOkres.Text);
            CntrlXOkresyRefleksja cx = new CntrlXOkresyRefleksja(this.upr);
            cx.OtworzOkresCZYNSZE(o);
        }

        private void OtworzCRM() {
            int o = int.Parse(this.txtOkres.Text);
            CntrlXOkresyRefleksja cx = new CntrlXOkresyRefleksja(this.upr);
            cx.OtworzOkresCRM(o);
        }

        /// <summary>
        /// Unlike NKP, the NFK check comes first, and declining aborts without opening Kasa. After
        /// OtworzNFK the NFK row is not checked again.
        /// </summary>
        private void OtworzKA() {
            int o = int.Parse(this.txtOkres.Text);
            if (!XOkresyModuly.CzyIstnieje("NFK", o)) {
                if (OknaDialogowe.QuestionSzablon("Do poprawnej pracy moduł Kasa wymaga także otwarcia okresu dla moduły Finansowo Księgowego. Czy otworzyć okres dla modułu Finansowo Księgowego teraz?", "Uwaga", this) == System.Windows.Forms.DialogResult.Yes) {
                    this.OtworzNFK();
                } else {
                    return;
                }
            }
            CntrlXOkresyRefleksja cx = new CntrlXOkresyRefleksja(this.upr);
            cx.OtworzOkresKasa(o, this);
        }

        /// <summary>
        /// An existing HB row is reopened: the opener and last operator are set to the current
        /// login and time, the status becomes "O", and the row is saved with Modyfikuj. A missing
        /// row is created with the year and month of the period's dataOd.
        /// </summary>
        private void OtworzHB() {
            int o = int.Parse(this.txtOkres.Text);
            if (XOkresyModuly.CzyIstnieje("HB", o)) {
                // wczytać istniejący
                XOkresyModuly xxm = XOkresyModuly.DajOkres(o, "HB");
                xxm.operOtw = this.upr.Login;
                xxm.dataOtw = DateTime.Now;
                xxm.oper = this.upr.Login;
                xxm.dataCzas = DateTime.Now;
                xxm.status = "O";
                xxm.Modyfikuj(this.upr);
            } else {
                XOkresy xo = XOkresy.DajXOkres(o);
                // brak dopisać
                XOkresyModuly res = new XOkresyModuly("HB", o, xo.dataOd.Year, xo.dataOd.Month, "O", this.upr.Login, DateTime.Now, XOkresyModuly.NullData, "", XOkresyModuly.NullData, "", XOkresyModuly.NullData, this.upr.Login, DateTime.Now);
                // The module record must exist before DopiszOtworz, so it is registered here when
                // XModuly has no HB entry.
                XModuly xm = XModuly.DajObiekt("HB");
                if (xm == null) {
                    xm = new XModuly("HB", 33, 33, "INFRA - Homebank", 1, 0, '\0', DateTime.Now);
                    xm.Dopisz();
                }
                res.DopiszOtworz(this.upr);
            }
        }


        /// <summary>
        /// Same reopen-or-create pattern as OtworzHB, for the WB module.
        /// </summary>
        private void OtworzWB() {
            int o = int.Parse(this.txtOkres.Text);
            if (XOkresyModuly.CzyIstnieje("WB", o)) {
                // wczytać istniejący
                XOkresyModuly xxm = XOkresyModuly.DajOkres(o, "WB");
                xxm.operOtw = this.upr.Login;
                xxm.dataOtw = DateTime.Now;
                xxm.oper = this.upr.Login;
                xxm.dataCzas = DateTime.Now;
                xxm.status = "O";
                xxm.Modyfikuj(this.upr);
            } else {
                XOkresy xo = XOkresy.DajXOkres(o);
                // brak dopisać
                XOkresyModuly res = new XOkresyModuly("WB", o, xo.dataOd.Year, xo.dataOd.Month, "O", this.upr.Login, DateTime.Now, XOkresyModuly.NullData, "", XOkresyModuly.NullData, "", XOkresyModuly.NullData, this.upr.Login, DateTime.Now);
                XModuly xm = XModuly.DajObiekt("WB");
                if (xm == null) {
                    xm = new XModuly("WB", 36, 36, "INFRA - Wyciągi Bankowe", 1, 0, '\0', DateTime.Now);
                    xm.Dopisz();
                }
                res.DopiszOtworz(this.upr);
            }
        }

        /// <summary>
        /// Same reopen-or-create pattern as OtworzHB, for the BLKB module.
        /// </summary>
        private void OtworzBLKB() {
            int o = int.Parse(this.txtOkres.Text);
            if (XOkresyModuly.CzyIstnieje("BLKB", o)) {
                // wczytać istniejący
                XOkresyModuly xxm = XOkresyModuly.DajOkres(o, "BLKB");
                xxm.operOtw = this.upr.Login;
                xxm.dataOtw = DateTime.Now;
                xxm.oper = this.upr.Login;
                xxm.dataCzas = DateTime.Now;
                xxm.status = "O";
                xxm.Modyfikuj(this.upr);
            } else {
                XOkresy xo = XOkresy.DajXOkres(o);
                // brak dopisać
                XOkresyModuly res = new XOkresyModuly("BLKB", o, xo.dataOd.Year, xo.dataOd.Month, "O", this.upr.Login, DateTime.Now, XOkresyModuly.NullData, "", XOkresyModuly.NullData, "", XOkresyModuly.NullData, this.upr.Login, DateTime.Now);
                XModuly xm = XModuly.DajObiekt("BLKB");
                if (xm == null) {
                    xm = new XModuly("BLKB", 38, 38, "INFRA - Biała lista kont bankowych", 1, 0, '\0', DateTime.Now);
                    xm.Dopisz();
                }
                res.DopiszOtworz(this.upr);
            }
        }

        /// <summary>
        /// Same reopen-or-create pattern as OtworzHB, for the PPK module.
        /// </summary>
        private void OtworzPPK() {
            int o = int.Parse(this.txtOkres.Text);
            if (XOkresyModuly.CzyIstnieje("PPK", o)) {
                // wczytać istniejący
                XOkresyModuly xxm = XOkresyModuly.DajOkres(o, "PPK");
                xxm.operOtw = this.upr.Login;
                xxm.dataOtw = DateTime.Now;
                xxm.oper = this.upr.Login;
                xxm.dataCzas = DateTime.Now;
                xxm.status = "O";
                xxm.Modyfikuj(this.upr);
            } else {
                XOkresy xo = XOkresy.DajXOkres(o);
                // brak dopisać
                XOkresyModuly res = new XOkresyModuly("PPK", o, xo.dataOd.Year, xo.dataOd.Month, "O", this.upr.Login, DateTime.Now, XOkresyModuly.NullData, "", XOkresyModuly.NullData, "", XOkresyModuly.NullData, this.upr.Login, DateTime.Now);
                XModuly xm = XModuly.DajObiekt("PPK");
                if (xm == null) {
                    xm = new XModuly("PPK", 31, 31, "INFRA - Pracownicze Plany Kapitałowe", 1, 0, '\0', DateTime.Now);
                    xm.Dopisz();
                }
                res.DopiszOtworz(this.upr);
            }
        }

        /// <summary>
        /// Linear search of the XModuly table for the symbol's Nazwa. An unknown symbol is returned
        /// unchanged, so the caller's empty check only skips when the symbol or its stored Nazwa is
        /// empty.
        /// </summary>
        private string DajOpisSystemu(string symbol) {
            foreach (DSXOkresy.XModulyRow row in this.dsXOkresy.XModuly.Rows) {
                if (row.SymbolModulu == symbol) {
                    return row.Nazwa;
                }
            }
            return symbol;
        }

        /// <summary>
        /// Reverse of DajOpisSystemu; the first row whose Nazwa matches wins, and an unmatched name
        /// is returned as is.
        /// </summary>
        private string DajSymbolSystemu(string nazwa) {
            foreach (DSXOkresy.XModulyRow row in this.dsXOkresy.XModuly.Rows) {
                if (row.Nazwa == nazwa) {
                    return row.SymbolModulu;
                }
            }
            return nazwa;
        }

        private void txtOkres_TextChanged(object sender, EventArgs e) {
            // With empty text the menus keep their previous contents and enabled state.
            if (this.txtOkres.Text == "") {
                return;
            }
            int o = int.Parse(this.txtOkres.Text);
            List<string> otwColl = new List<string>();
            List<string> zamColl = new List<string>();
            try {
                bool czyJestFak = false;
                // For each licensed symbol, a missing period row puts its name in the Open list,
                // status empty or "O" puts it in the Close list, and any other status puts it in
                // neither.
                foreach (string lic in CntrlXOkresy.licencje) {
                    string nazwa = this.DajOpisSystemu(lic);
                    if (nazwa != "") {
                        if (lic == "NFK") {
                            czyJestFak = true;
                        }
                        XOkresyModuly xx = XOkresyModuly.DajOkres(o, lic);
                        if (xx == null) {
                            otwColl.Add(nazwa);
                        } else if (xx.status == "" || xx.status == "O") {
                            zamColl.Add(nazwa);
                        } else {
                            // nie daj się otworzyć
                        }

                    } else {
                        // no nazwy nie ma co dawać
                    }
                }
                // When NFK is not among the licences, the raw symbol "NFK" is still offered for
                // opening.
                if (!czyJestFak) {
                    otwColl.Add("NFK");
                }
                if (otwColl.Count > 0) {
                    // Open is enabled only when something can be opened and the user holds the
                    // NOWY right.
                    this.btnOtworz.Enabled = upr.CzyUprawniony("XX", "ADMIN", "XOKRESO", "NOWY");
                    this.btnOtworz.Commands = otwColl.ToArray();
                } else {
                    this.btnOtworz.Enabled = false;
                }

                if (zamColl.Count > 0) {
                    // Close is enabled whenever at least one module is open.
                    this.btnZamknij.Enabled = true;
                    this.btnZamknij.Commands = zamColl.ToArray();
                } else {
                    this.btnZamknij.Enabled = false;
                }
            } catch {
                // wyubezpieczenie na zamykanie okna przyciskiem
            }
        }

        /// <summary>
        /// Clicks are handled per menu item in btnZamknij_CommandClick.
        /// </summary>
        private void btnZamknij_Click(object sender, EventArgs e) {

        }

        private void btnZamknij_CommandClick(object sender, Formy.DropDownClickEventArgs args) {
            // Only NFK has a close procedure; any other name gets a message. The data is reloaded
            // either way.
            string systemName = DajSymbolSystemu(this.btnZamknij.Commands[args.Akcja]);
            switch (systemName) {
                case "NFK":
                    this.ZamknijNFK();
                    break;
                default:
                    Standardy.OknaDialogowe.AsteriskSzablon("Brak procedury zamknięcia", "Zamknięcie okresu", this);
                    break;
            }
            this.UstawDane(this.cntrl.DajDane(this.dsXOkresy));
        }
    }// END FrmXOkresy
}// END namespace XInfra
