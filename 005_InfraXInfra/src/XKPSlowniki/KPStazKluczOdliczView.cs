/*
 * A WinForms user control that links the code in KodSkl to one staż header record chosen in a
 * dictionary field, and lists grid rows filtered to that code. Setting KodSkl looks up the linked
 * record through the CtrlKPSlStaz controller and sets the binding-source filter. Edits in the
 * field set a pending flag. On validation, or after the search dialog, the change is saved through
 * the controller when AutoZapisZmian is on, and then UserChangedRodzStazuDoWymiaru is raised. The
 * field wartoscpoczKPStazNaglowki holds the starting record: it is used to detect a change and to
 * remove the old link on save.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using C1.Win.C1List;
using C1.Win.C1TrueDBGrid;
using Infra.Formy;
using Infra.Narzedzia;
using Infra.Standardy;
using Infra.XInfra.XKP;

namespace Infra.XInfra.XKPSlowniki
{
    public class KPStazKluczOdliczView : UserControl
    {
        /// <summary>
        /// Controller used for the lookup, the search dialog and the saves; only the public
        /// constructor sets it, and UstawWidokKontrolki uses it without a null check.
        /// </summary>
        private CtrlKPSlStaz refCtrl = null;
        /// <summary>
        /// Starting record of the field, taken on Enter under auto-save or when KodSkl is set
        /// without auto-save; OnTextChange compares it by reference, and ZapisZmianDoBazy clears
        /// its link.
        /// </summary>
        private KPStazNaglowki wartoscpoczKPStazNaglowki = null;
        /// <summary>
        /// Stays true from construction until Load binds the grid, so OnTextChange ignores text
        /// changes made during setup.
        /// </summary>
        private bool ladowaniekontrolki = false;
        private readonly string nazwaObiektu = "POWIĄZANIE ABSENCJI Z RODZAJEM STAŻU";
        private bool autoZapisZmian = true;
        private string kodskl = "";

        [DefaultValue(true)]
        public bool AutoZapisZmian
        {
            get { return autoZapisZmian; }
            set { autoZapisZmian = value; }
        }

        public int RodzStazuDoWymiaru
        {
            // Prefixing "0" lets empty text parse as 0: "" becomes "0" and gives 0, while "12"
            // becomes "012" and gives 12; text that is not digits makes Convert throw
            // FormatException.
            get { return Convert.ToInt32("0" + wymiarwgstazuProstySlownik.Text); }
            set { wymiarwgstazuProstySlownik.Text = value.ToString(); }
        }

        public bool ReadOnly
        {
            get { return wymiarwgstazuProstySlownik.ReadOnly; }
            set
            {
                wymiarwgstazuProstySlownik.ReadOnly = value;
                panelButtons.Enabled = !value;
            }
        }

        public bool IsOK
        {
            get { return wymiarwgstazuProstySlownik._IsOk(); }
        }

        public string KodSkl
        {
            get { return kodskl; }
            set
            {
                // Null becomes an empty code, and the field and the grid filter are refreshed at
                // once.
                kodskl = value != null ? value.Trim() : string.Empty;
                UstawWidokKontrolki();
            }
        }

        private KPStazKluczOdliczView()
        {
            InitializeComponent();
        }

        public KPStazKluczOdliczView(CtrlKPSlStaz ctrl)
        {
            ladowaniekontrolki = true;
            InitializeComponent();
            groupboxObnizaStaze.Text = "Absencja obniża staże pracy";
            refCtrl = ctrl;
            panelButtons.Visible = false;
            wymiarwgstazuProstySlownik.OnSzukajClick += wymiarwgstazuProstySlownik_OnSzukajClick;
            wymiarwgstazuProstySlownik.OnTextChange += wymiarwgstazuProstySlownik_OnTextChange;
            wymiarwgstazuProstySlownik.Validated += wymiarwgstazuProstySlownik_Validated;
            wymiarwgstazuProstySlownik.Enter += wymiarwgstazuProstySlownik_Enter;
            // Binding the grid and ending the loading phase wait for Load.
            this.Load += KPStazKluczOdliczView_Load;
        }

        private void wymiarwgstazuProstySlownik_Enter(object sender, EventArgs e)
        {
            if (this.AutoZapisZmian)
            {
                // Only auto-save takes the start value here; without auto-save,
                // UstawWidokKontrolki sets it when KodSkl changes.
                wartoscpoczKPStazNaglowki = wymiarwgstazuProstySlownik.Wartosc as KPStazNaglowki;
            }
        }

        private void wymiarwgstazuProstySlownik_Validated(object sender, EventArgs e)
        {
            RunUserChangedRodzStazuDoWymiaru();
        }

        private void wymiarwgstazuProstySlownik_OnSzukajClick(object sender, EventArgs args)
        {
            if (refCtrl == null)
                OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP001(nazwaObiektu));
            else
            {
                KPStazNaglowki obj = refCtrl.WywolanieSlownikPomocZPelnaObsluga(this, null) as KPStazNaglowki;
                if (obj != null)
                    wymiarwgstazuProstySlownik.Wartosc = obj;

                // Runs even when the dialog returns nothing, so an edit typed earlier is still
                // saved and reported.
                RunUserChangedRodzStazuDoWymiaru();
            }
        }

        private void wymiarwgstazuProstySlownik_OnTextChange(object sender, EventArgs args)
        {
            // The same object as the start value, compared by reference, means no real change, so
            // no flag is set.
            if (ladowaniekontrolki || ReferenceEquals(wartoscpoczKPStazNaglowki, wymiarwgstazuProstySlownik.Wartosc))
                return;

			// A change counts as a user edit only while a child control has focus; text set from
			// outside the control does not set the flag.
			if (this.ActiveControl != null)
                runeventUserChangedRodzStazuDoWymiaru = true;
        }

        private void KPStazKluczOdliczView_Load(object sender, EventArgs e)
        {
            grid.SetDataBinding(bindingsource, "");
            ladowaniekontrolki = false;
        }

        private void UstawWidokKontrolki()
        {
            this.SuspendLayout();
            // No matching record empties the field instead of keeping the previous selection.
            KPStazNaglowki objkpstaz = refCtrl.FindWgKodSkl(kodskl);
            if (objkpstaz == null)
                wymiarwgstazuProstySlownik.Text = "";
            else
                wymiarwgstazuProstySlownik.Wartosc = objkpstaz;
            // Single quotes are doubled so the code stays one string literal in the filter
            // expression, e.g. O'K becomes KodSkl='O''K'.
            bindingsource.Filter = "KodSkl='" + kodskl.Replace("'", "''") + "'";
            this.ResumeLayout();

			if (!AutoZapisZmian)
			{
				wartoscpoczKPStazNaglowki = objkpstaz;
			}
        }

        private bool runeventUserChangedRodzStazuDoWymiaru = false;

        /// <summary>
        /// The pending flag is cleared only after a successful save, so after a failed save the
        /// change stays pending and the next Validated tries it again.
        /// </summary>
        private void RunUserChangedRodzStazuDoWymiaru()
        {
            if (runeventUserChangedRodzStazuDoWymiaru)
            {
                bool ok = true;
                if (AutoZapisZmian)
                {
                    ok = ZapisZmianDoBazy();
                }

                if (ok)
                {
                    KPStazNaglowki obj = wymiarwgstazuProstySlownik.Wartosc as KPStazNaglowki;
                    if (UserChangedRodzStazuDoWymiaru != null)
                        UserChangedRodzStazuDoWymiaru(new UserChangedRodzStazuDoWymiaruEventArgs(obj));
                    runeventUserChangedRodzStazuDoWymiaru = false;
                }
            }
        }

        public class UserChangedRodzStazuDoWymiaruEventArgs : EventArgs
        {
            /// <summary>
            /// May be null when the field was cleared.
            /// </summary>
            public readonly KPStazNaglowki RefKPStazNaglowki = null;

            private UserChangedRodzStazuDoWymiaruEventArgs() { }

            public UserChangedRodzStazuDoWymiaruEventArgs(KPStazNaglowki refkpstaznaglowki)
            {
                this.RefKPStazNaglowki = refkpstaznaglowki;
            }
        }

        public delegate void DisableAddModifyDeleteHandler();
        public delegate void EnableAddModifyDeleteHandler();
        public delegate void UserChangedRodzStazuDoWymiaruHandler(UserChangedRodzStazuDoWymiaruEventArgs e);
        public event UserChangedRodzStazuDoWymiaruHandler UserChangedRodzStazuDoWymiaru;
        
        public KPStazNaglowki BiezacyKPStazNaglowki
        {
            get { return wymiarwgstazuProstySlownik.Wartosc as KPStazNaglowki; }
        }

        public string DataMember
        {
            get { return bindingsource.DataMember; }
            set { bindingsource.DataMember = value; }
        }

        public Object DataSource
        {
            get { return this.bindingsource.DataSource; }
            set { this.bindingsource.DataSource = value; }
        }

        /// <summary>
        /// Works in order: the old record has kodSkl emptied and is saved, then the new record gets
        /// KodSkl and is saved; each record that saves is also stored into the dataset. If the
        /// first save fails, the second is skipped and false is returned.
        /// </summary>
        public bool ZapisZmianDoBazy()
        {
            bool ok = true;

            KPStazNaglowki obj = wartoscpoczKPStazNaglowki;
            KPStazNaglowki objsurz = wymiarwgstazuProstySlownik.Wartosc as KPStazNaglowki;
            // usuniecie powiazania z poprzedniego ObjKPStazNaglowki
            if (obj != null)
            {
                obj.kodSkl = "";
                ok = refCtrl.ZapisanieDanychDoBazy(obj);
                if (ok) refCtrl.ZapamietanieDanychDataSet(obj);
            }

            // akutalizacja powiazania w ObjKPStazNaglowki
            if (ok && objsurz != null)
            {
                objsurz.kodSkl = this.KodSkl;
                ok = refCtrl.ZapisanieDanychDoBazy(objsurz);
                if (ok) refCtrl.ZapamietanieDanychDataSet(objsurz);
            }

			// Uaktualnienie wartosci pocztkowych do nowych wartosci
			if (ok)
			{
				// The newly linked record becomes the start value, so the next save unlinks it
				// rather than the record just unlinked.
				wartoscpoczKPStazNaglowki = objsurz;
			}

            return ok;
        }

        public void WycofajZmiany()
        {
			if (this.AutoZapisZmian && !runeventUserChangedRodzStazuDoWymiaru)
			{
				// With automatic saving and no pending user change, the start value is first
				// re-read from the current selection, so the text is set back to what is already stored.
				wymiarwgstazuProstySlownik_Enter(null, null);
			}
			// Shows the start record by its rodzStazu number, or empties the field when there is
			// none.
			this.wymiarwgstazuProstySlownik.Text = this.wartoscpoczKPStazNaglowki != null ? this.wartoscpoczKPStazNaglowki.rodzStazu.ToString() : "";
            // Does nothing unless an edit is pending; otherwise it saves (under auto-save) and
            // reports whatever the field holds after the restore.
            RunUserChangedRodzStazuDoWymiaru();
        }

        private Infra.Formy.InfraFlexGrid infraFlexGrid1;
        private System.Windows.Forms.BindingSource bindingsource;
        private System.Windows.Forms.GroupBox groupboxWymiarWgStazu;
        private Infra.Formy.ProstySlownikKontrolka wymiarwgstazuProstySlownik;
        private System.Windows.Forms.GroupBox groupboxObnizaStaze;
        private Infra.Formy.InfraFlexGrid grid;
        private System.Windows.Forms.Panel panelButtons;
        private Infra.Formy.InfraForm4Buttons buttons;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Puts the dictionary field in a group docked at the top, and fills the rest with a group
        /// holding the grid, bound to bindingsource, over a bottom button panel that the public
        /// constructor hides.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KPStazKluczOdliczView));
            this.bindingsource = new System.Windows.Forms.BindingSource(this.components);
            this.infraFlexGrid1 = new Infra.Formy.InfraFlexGrid();
            this.groupboxWymiarWgStazu = new System.Windows.Forms.GroupBox();
            this.groupboxObnizaStaze = new System.Windows.Forms.GroupBox();
            this.grid = new Infra.Formy.InfraFlexGrid();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttons = new Infra.Formy.InfraForm4Buttons();
            this.wymiarwgstazuProstySlownik = new Infra.Formy.ProstySlownikKontrolka();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.infraFlexGrid1)).BeginInit();
            this.groupboxWymiarWgStazu.SuspendLayout();
            this.groupboxObnizaStaze.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // bindingsource
            // 
            this.bindingsource.Filter = "";
            // 
            // infraFlexGrid1
            // 
            this.infraFlexGrid1.AutoSearchDelay = 5D;
            this.infraFlexGrid1.ColumnInfo = "10,1,0,0,0,85,Columns:0{Width:20;AllowEditing:False;}\t";
            this.infraFlexGrid1.Cursor = System.Windows.Forms.Cursors.Default;
            this.infraFlexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infraFlexGrid1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.infraFlexGrid1.Location = new System.Drawing.Point(3, 56);
            this.infraFlexGrid1.Name = "infraFlexGrid1";
            this.infraFlexGrid1.OriginalFilter = "";
            this.infraFlexGrid1.Rows.DefaultSize = 17;
            this.infraFlexGrid1.Rows.Fixed = 2;
            this.infraFlexGrid1.Size = new System.Drawing.Size(297, 252);
            this.infraFlexGrid1.StyleInfo = resources.GetString("infraFlexGrid1.StyleInfo");
            this.infraFlexGrid1.TabIndex = 4;
            // 
            // groupboxWymiarWgStazu
            // 
            this.groupboxWymiarWgStazu.Controls.Add(this.wymiarwgstazuProstySlownik);
            this.groupboxWymiarWgStazu.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupboxWymiarWgStazu.Location = new System.Drawing.Point(0, 0);
            this.groupboxWymiarWgStazu.Name = "groupboxWymiarWgStazu";
            this.groupboxWymiarWgStazu.Padding = new System.Windows.Forms.Padding(8, 8, 8, 0);
            this.groupboxWymiarWgStazu.Size = new System.Drawing.Size(344, 59);
            this.groupboxWymiarWgStazu.TabIndex = 1;
            this.groupboxWymiarWgStazu.TabStop = false;
            this.groupboxWymiarWgStazu.Text = "Wymiar dla pracownika wyliczany ze stażu";
            // 
            // groupboxObnizaStaze
            // 
            this.groupboxObnizaStaze.Controls.Add(this.grid);
            this.groupboxObnizaStaze.Controls.Add(this.panelButtons);
            this.groupboxObnizaStaze.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupboxObnizaStaze.Location = new System.Drawing.Point(0, 59);
            this.groupboxObnizaStaze.Name = "groupboxObnizaStaze";
            this.groupboxObnizaStaze.Padding = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.groupboxObnizaStaze.Size = new System.Drawing.Size(344, 295);
            this.groupboxObnizaStaze.TabIndex = 2;
            this.groupboxObnizaStaze.TabStop = false;
            this.groupboxObnizaStaze.Text = "Absencja obniża staże pracy";
            // 
            // grid
            // 
            this.grid.AutoSearchDelay = 5D;
            this.grid.ColumnInfo = resources.GetString("grid.ColumnInfo");
            this.grid.Cursor = System.Windows.Forms.Cursors.Default;
            this.grid.DataSource = this.bindingsource;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.grid.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.grid.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.grid.Location = new System.Drawing.Point(3, 23);
            this.grid.Name = "grid";
            this.grid.OriginalFilter = "";
            this.grid.Rows.Count = 2;
            this.grid.Rows.DefaultSize = 17;
            this.grid.Rows.Fixed = 2;
            this.grid.Size = new System.Drawing.Size(338, 226);
            this.grid.StyleInfo = resources.GetString("grid.StyleInfo");
            this.grid.TabIndex = 6;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttons);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(3, 249);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(338, 43);
            this.panelButtons.TabIndex = 2;
            // 
            // buttons
            // 
            this.buttons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttons.BtnOkVisible = false;
            this.buttons.Location = new System.Drawing.Point(56, 10);
            this.buttons.Margin = new System.Windows.Forms.Padding(0);
            this.buttons.Name = "buttons";
            this.buttons.Size = new System.Drawing.Size(279, 24);
            this.buttons.TabIndex = 0;
            // 
            // wymiarwgstazuProstySlownik
            // 
            this.wymiarwgstazuProstySlownik._MaskaInfra = false;
            this.wymiarwgstazuProstySlownik._NazwaPola = "Wymiar wg stażu";
            this.wymiarwgstazuProstySlownik.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.wymiarwgstazuProstySlownik.CzlonPo = "";
            this.wymiarwgstazuProstySlownik.CzlonPrzed = "";
            this.wymiarwgstazuProstySlownik.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wymiarwgstazuProstySlownik.EditMask = null;
            this.wymiarwgstazuProstySlownik.KlasaDziedzinowa = "Infra.XInfra.XKPSlowniki.KPStazNaglowki";
            this.wymiarwgstazuProstySlownik.Location = new System.Drawing.Point(8, 21);
            this.wymiarwgstazuProstySlownik.MaxLength = 32767;
            this.wymiarwgstazuProstySlownik.Name = "wymiarwgstazuProstySlownik";
            this.wymiarwgstazuProstySlownik.NullText = null;
            this.wymiarwgstazuProstySlownik.PlikDLL = "xinfra.dll";
            this.wymiarwgstazuProstySlownik.Size = new System.Drawing.Size(328, 20);
            this.wymiarwgstazuProstySlownik.StosunekDlugosci = new decimal(3);
            this.wymiarwgstazuProstySlownik.StronaOpisu = Infra.Formy.StronaWyswietlania.Prawa;
            this.wymiarwgstazuProstySlownik.TabIndex = 0;
            this.wymiarwgstazuProstySlownik.Wartosc = null;
            this.wymiarwgstazuProstySlownik.Wymagane = false;
            // 
            // KPStazKluczOdliczView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupboxObnizaStaze);
            this.Controls.Add(this.groupboxWymiarWgStazu);
            this.Name = "KPStazKluczOdliczView";
            this.Size = new System.Drawing.Size(344, 354);
            ((System.ComponentModel.ISupportInitialize)(this.bindingsource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.infraFlexGrid1)).EndInit();
            this.groupboxWymiarWgStazu.ResumeLayout(false);
            this.groupboxObnizaStaze.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
