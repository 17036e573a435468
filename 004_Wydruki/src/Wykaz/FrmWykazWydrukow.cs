/*
 * Shows the list of printouts for one module in a grid bound through bdsMain to dsWykaz, which the
 * controller fills in SetData, and keeps the status bar and the Parametry and Tłumacz buttons in
 * step with the current row. Cell drawing and clicks on the Wersje and Tłumaczenia wykonane
 * columns look up versions by module and printout symbol and open dialogs for them. The Drukuj
 * drop-down either starts the selected printout after a permission check, or prints the whole
 * list. For the list it reloads dsWydruk and dsWersjeWydruk, reloads the report definitions, binds
 * the second pair of binding sources and hands the reports to FrmWydruk. While that prints,
 * repDetale's section events step bdsWydruk one row per detail section, and the subreport
 * StartReport handlers read whichever row bdsWydruk is on.
 */
namespace Wydruki.Wykaz 
{	
	using System;
	using System.Drawing;
	using System.Resources;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Infra.Formy;
	using Infra.Standardy;
	using Wydruki.Podstawy;
    using Wydruki.Prezentacja;
    using System.Data;
    using Infra.XInfra;
    using C1.Win.C1Report;
    using C1.Win.C1FlexGrid;
    using System.Reflection;

	public class FrmWykazWydrukow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ToolStripContainer toolStripContainer1;
		private Infra.Formy.InfraWordExcelToolStrip WEStrip;
        private Infra.Formy.InfraBindingNavigator BNStrip;
        private System.Windows.Forms.ToolStripLabel bindingNavigatorCountItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator;
        private System.Windows.Forms.ToolStripTextBox bindingNavigatorPositionItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator1;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnParametry;
		private System.Windows.Forms.Button btnTlumacz;
		private Infra.Formy.FilterCheckBox chkFiltr;
		private System.Windows.Forms.StatusStrip stsStatus;
        private DropDownButton btnDrukuj;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.ToolStripStatusLabel lblOpMod;
		private System.Windows.Forms.ToolStripStatusLabel lblDCMod;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel4;
		private System.Windows.Forms.ToolStripStatusLabel lblOpZal;
		private System.Windows.Forms.ToolStripStatusLabel lblDCZal;
		private Infra.Formy.InfraFlexGrid dgMain;
		private Wydruki.Wykaz.DSWykazWydrukow dsWykaz;
		/// <summary>
		/// Drives the grid and the navigator over dsWykaz.XWydrukiWykJez. Its Filter is set by
		/// chkEdytowalne and copied to bdsWydruk when the list is printed.
		/// </summary>
		private System.Windows.Forms.BindingSource bdsMain;
		private Infra.Formy.InfraFormExtender infraFormExtender1;
		private ToolStripStatusLabel lblBlokada;
		private CheckBox chkEdytowalne;
        private C1Report repRaportWyboru;
        private C1Report repOpisKolumn;
        private C1Report repNumeryKolumn;
        /// <summary>
        /// Separate data set used only by the reports. Printing walks bdsWydruk over it, so
        /// bdsMain's position and its CurrentChanged handling are not moved by the report.
        /// </summary>
        private DSWydrukWykaz dsWydruk;
        private BindingSource bdsWydruk;
        private C1Report repDetale;
        /// <summary>
        /// Holds every printout version loaded for the list report. bdsWersjeWydruk over it is
        /// narrowed to one printout at a time by SubreportWersje_StartReport.
        /// </summary>
        private DSWersje dsWersjeWydruk;
        private BindingSource bdsWersjeWydruk;
        private C1Report repFiltr;
		// nasze zmienne	
		private CntrlWykazWydrukow cntrl = null;
		/// <summary>
		/// Permission set used for the button states and every print check. It also turns operator
		/// ids into display names for the status bar.
		/// </summary>
		private Infra.Bezpieczenstwo.Uprawnienia upr = null;
		/// <summary>
		/// Module symbol passed to cntrl.GetData on every reload.
		/// </summary>
		private string modul = "";
		/// <summary>
		/// Grid note managers built on the Opis512/Opis and TytulOpis/TytulSkrot column pairs. They
		/// are created in Shown and created again after each refresh, because SetData reloads the
		/// grid's data.
		/// </summary>
		private CellNoteManager cmgrOpis = null;
		private CellNoteManager cmgrTytul = null;
        /// <summary>
        /// Built only when the list is printed (Drukuj, command 1). repDetale_StartSection and
        /// repRaportWyboru_StartReport read its option values and texts, so they depend on it
        /// existing.
        /// </summary>
        private FrmWydruk frmWydruk = null;
        /// <summary>
        /// Cache of embedded bitmaps keyed by manifest resource name. GetEmbeddedIcon fills it and
        /// Dispose releases it.
        /// </summary>
        private Dictionary<string, Bitmap> ikony = new Dictionary<string, Bitmap>();
        private System.ComponentModel.IContainer components = null;

		#region Nasze metody

		/// <summary>
		/// The order here matters. InitializeComponent creates the controls and reports. upr, cntrl
		/// and modul must be set before SetData uses them. The StartReport handlers are attached
		/// only after the designer has loaded the report definitions that own those subreport
		/// fields.
		/// </summary>
		internal FrmWykazWydrukow(CntrlWykazWydrukow cntrl, Infra.Bezpieczenstwo.Uprawnienia upr, string tytul, string modul)
		{
			InitializeComponent();
			// podstawic uprawnienia
			this.upr = upr;
			this.cntrl = cntrl;
			this.modul = modul;
			infraFormExtender1.ExtendForm();
			SetData();


			this.Text = tytul;

			// Pobieramy uprawnienia
            btnParametry.Enabled = upr.CzyUprawniony("XX", "SLOW", "WYDRUKI", "PARAMETRY"); 
			btnTlumacz.Enabled = upr.CzyUprawniony("XX", "SLOW", "WYDRUKI", "TLUMACZ");
            /* Dodajemy obsługę zdarzeń utworzonych raportów */
            repDetale.Fields["RepTytulPelny"].Subreport.StartReport += new EventHandler(SubreportTytulPelny_StartReport);
            repDetale.Fields["RepWersje"].Subreport.StartReport += new EventHandler(SubreportWersje_StartReport);
            repDetale.Fields["RepOpis"].Subreport.StartReport += new EventHandler(SubreportOpis_StartReport);
            repRaportWyboru.StartReport += new EventHandler(repRaportWyboru_StartReport);
		}

        #region Reporty

        /// <summary>
        /// Puts text number 10 from frmWydruk into the OkresO header field, followed by the company
        /// period in short date format as "from - to". It runs only during a list print, after
        /// frmWydruk has been built.
        /// </summary>
        void repRaportWyboru_StartReport(object sender, EventArgs e)
        {
            repRaportWyboru.Fields["OkresO"].Text = frmWydruk.DajTekst(10) + " " + CntrlXOkresy.okresFirmy.dataOd.ToShortDateString() + " - " + CntrlXOkresy.okresFirmy.dataDo.ToShortDateString();
        }

        /// <summary>
        /// bdsWydruk.Current is the row now being printed, because repDetale_EndSection moves the
        /// position forward after each detail section.
        /// </summary>
        void SubreportOpis_StartReport(object sender, EventArgs e)
        {
            DSWydrukWykaz.XWydrukiWykJezRow row = (DSWydrukWykaz.XWydrukiWykJezRow)((DataRowView)bdsWydruk.Current).Row;
            repDetale.Fields["RepOpis"].Subreport.Fields["Opis512"].Text = row.Opis512;
        }

        /// <summary>
        /// Limits the versions subreport to the current row's module and printout. Single quotes
        /// are doubled for the filter expression, so a symbol O'X becomes the literal 'O''X'.
        /// </summary>
        void SubreportWersje_StartReport(object sender, EventArgs e)
        {
            DSWydrukWykaz.XWydrukiWykJezRow row = (DSWydrukWykaz.XWydrukiWykJezRow)((DataRowView)bdsWydruk.Current).Row;
            bdsWersjeWydruk.Filter = "SymbolModulu='" + row.SymbolModulu.Replace("'", "''") + "' AND SymbolWydruku='" + row.SymbolWydruku.Replace("'", "''") + "'";
        }

        void SubreportTytulPelny_StartReport(object sender, EventArgs e)
        {
            DSWydrukWykaz.XWydrukiWykJezRow row = (DSWydrukWykaz.XWydrukiWykJezRow)((DataRowView)bdsWydruk.Current).Row;

            // The band is made visible here as well. repDetale_StartSection decides whether it is
            // shown at all.
            repDetale.Fields["RepTytulPelny"].Visible = true;
            // First restores full size. Each title line still hidden from the previous row is made
            // visible, and its height is added back to the header, so the trimming below always
            // starts from all four lines.
            foreach (string nazwa in new string[] { "Tytul2", "Tytul3", "Tytul4" })
            {
                if (!repDetale.Fields["RepTytulPelny"].Subreport.Fields[nazwa].Visible)
                {
                    repDetale.Fields["RepTytulPelny"].Subreport.Sections[SectionTypeEnum.Header].Height += repDetale.Fields["RepTytulPelny"].Subreport.Fields[nazwa].Height;
                    repDetale.Fields["RepTytulPelny"].Subreport.Fields[nazwa].Visible = true;
                }
            }
            repDetale.Fields["RepTytulPelny"].Subreport.Fields["Tytul1"].Text = row.Tytul1;
            repDetale.Fields["RepTytulPelny"].Subreport.Fields["Tytul2"].Text = row.Tytul2;
            repDetale.Fields["RepTytulPelny"].Subreport.Fields["Tytul3"].Text = row.Tytul3;
            repDetale.Fields["RepTytulPelny"].Subreport.Fields["Tytul4"].Text = row.Tytul4;

            // dla nie wypelnionych tytulow dostosowanie wyswietlania
            if (row.Tytul4 == "")
            {
                // Trailing empty titles are hidden from Tytul4 downward, and the header shrinks by
                // each hidden field. For example, if Tytul4 and Tytul3 are empty and Tytul2 is
                // filled, both heights are removed and Tytul2 stays. If Tytul4 is filled, all
                // lines stay even when Tytul2 or Tytul3 is empty.
                repDetale.Fields["RepTytulPelny"].Subreport.Sections[SectionTypeEnum.Header].Height -= repDetale.Fields["RepTytulPelny"].Subreport.Fields["Tytul4"].Height;
                repDetale.Fields["RepTytulPelny"].Subreport.Fields["Tytul4"].Visible = false;
                if (row.Tytul3 == "")
                {
                    repDetale.Fields["RepTytulPelny"].Subreport.Sections[SectionTypeEnum.Header].Height -= repDetale.Fields["RepTytulPelny"].Subreport.Fields["Tytul3"].Height;
                    repDetale.Fields["RepTytulPelny"].Subreport.Fields["Tytul3"].Visible = false;
                    if (row.Tytul2 == "")
                    {
                        repDetale.Fields["RepTytulPelny"].Subreport.Sections[SectionTypeEnum.Header].Height -= repDetale.Fields["RepTytulPelny"].Subreport.Fields["Tytul2"].Height;
                        repDetale.Fields["RepTytulPelny"].Subreport.Fields["Tytul2"].Visible = false;
                    }
                }
            }

            
        }

        #endregion // Reporty

		/// <summary>
		/// Reloads dsWykaz through the controller for this form's module. Callers that want to keep
		/// their place save dgMain.Row before calling this and restore it afterwards.
		/// </summary>
		public void SetData()
		{
			cntrl.GetData(dsWykaz, modul);
		}

		private void bdsMain_CurrentChanged(object sender, System.EventArgs e)
		{
			// When there is no current row, for example when the filter leaves the list empty, the
			// labels are cleared and both buttons are disabled.
			try
			{
				if(bdsMain.Current == null)
				{
					lblOpMod.Text = "";
					lblDCMod.Text = "";
					lblOpZal.Text = "";
					lblDCZal.Text = "";
					lblBlokada.Visible = false;
					btnParametry.Enabled = false;
					btnTlumacz.Enabled = false;
					return;
				}
				// The status bar shows who last changed the row and when, and who created it and
				// when. Operator ids go through upr to get names.
				lblOpMod.Text = upr.DajOpisUzytkownika(((DSWykazWydrukow.XWydrukiWykJezRow)((DataRowView)bdsMain.Current).Row).Oper);
				lblDCMod.Text = ((DSWykazWydrukow.XWydrukiWykJezRow)((DataRowView)bdsMain.Current).Row).DataCzas.ToString();
				lblOpZal.Text = upr.DajOpisUzytkownika(((DSWykazWydrukow.XWydrukiWykJezRow)((DataRowView)bdsMain.Current).Row).OperZaloz);
				lblDCZal.Text = ((DSWykazWydrukow.XWydrukiWykJezRow)((DataRowView)bdsMain.Current).Row).DataCzasZaloz.ToString();
				
				// A printout that cannot be printed from the list shows the Blokada label. Both
				// buttons are disabled whatever the user's permissions.
				if(!((DSWykazWydrukow.XWydrukiWykJezRow)((DataRowView)bdsMain.Current).Row).CzyWydrukZListy)
				{
					lblBlokada.Visible = true;
					btnParametry.Enabled = false;
					btnTlumacz.Enabled = false;
				}
				else
				{
					lblBlokada.Visible = false;
                    
                    // sprawdzenie uprawnień dla parametrów
                    btnParametry.Enabled = upr.CzyUprawniony("XX",
                        "SLOW",
                        "WYDRUKI",
                        "PARAMETRY");
                    btnTlumacz.Enabled = upr.CzyUprawniony("XX",
                        "SLOW",
                        "WYDRUKI",
                        "TLUMACZ");
				}
			}
			catch{}
		}

		/// <summary>
		/// strName is the full manifest resource name, for example "Wydruki.Ikony.Opis.bmp". A new
		/// Bitmap is loaded on the first call for a name and reused afterwards.
		/// </summary>
		private System.Drawing.Bitmap GetEmbeddedIcon(string strName)
		{
			Bitmap bmp;
			if(!ikony.TryGetValue(strName, out bmp))
			{
				Assembly asm = Assembly.GetExecutingAssembly();
				using(System.IO.Stream s = asm.GetManifestResourceStream(strName))
				using(Bitmap tmp = new Bitmap(s))
				{
					// Copies the image into a bitmap that does not depend on the stream. The
					// stream and the temporary bitmap can then be closed while the cached copy
					// stays usable.
					bmp = new Bitmap(tmp);
				}
				// Later calls with the same name return this same instance, so callers must not
				// dispose it.
				ikony[strName] = bmp;
			}
			return bmp;
		}
		
		private void dgMain_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
		{
			// Rows below Rows.Fixed are the header rows (the grid is set up with 2). They are
			// drawn unchanged.
			if(e.Row < dgMain.Rows.Fixed)
				e.DrawCell();
			else
			{
				try
				{
					// Looks up the row in dsWykaz by language "PL", module and printout symbol. If
					// the printout cannot be printed from the list, every cell except column 0
					// gets the Frozen style. A failed lookup leaves the default style.
					if(!dsWykaz.XWydrukiWykJez.FindBySyJezykaSymbolModuluSymbolWydruku("PL", dgMain[e.Row, "SymbolModulu"].ToString(), dgMain[e.Row, "SymbolWydruku"].ToString()).CzyWydrukZListy)
					{
						if(e.Col != 0)
							e.Style = dgMain.Styles["Frozen"];
					}
				}
				catch{}

				// Columns are chosen by caption. Wersje and Tłumaczenia wykonane show an icon when
				// versions exist, otherwise the text "Brak". Opis always shows its icon in place
				// of the text.
				switch(dgMain.Cols[e.Col].Caption)
				{
					case "Wersje":
						// This lookup runs on every repaint of a Wersje cell. The click handler
						// repeats the same check before it opens the dialog.
						if(XWydrukiWersje.CzySaWersje(dgMain[e.Row, "SymbolModulu"].ToString(), dgMain[e.Row, "SymbolWydruku"].ToString()))
						{
							e.Image = (Image) GetEmbeddedIcon("Wydruki.Ikony.Wersje.bmp");
							e.Text  = "";
						}
						else
							e.Text = "Brak";	
						break;
					case "Opis":
						e.Image = (Image) GetEmbeddedIcon("Wydruki.Ikony.Opis.bmp");
						e.Text  = "";
						break;
					case "Tłumaczenia wykonane":
						if(XWydrukiWykJez.CzySaWersjeJezykowe(dgMain[e.Row, "SymbolModulu"].ToString(), dgMain[e.Row, "SymbolWydruku"].ToString()))
						{
							e.Image = (Image) GetEmbeddedIcon("Wydruki.Ikony.WersjeJezykoweSa.bmp");
							e.Text  = "";
						}
						else
							e.Text = "Brak";
						break;
				}
				e.DrawCell();
			}
		}

		private void FrmWykazWydrukow_Shown(object sender, System.EventArgs e)
		{
			// The note managers are created once the form is shown. CurrentChanged is then called
			// by hand, so the status bar and buttons match whatever row is current, including
			// none.
			cmgrOpis  = new CellNoteManager(dgMain, "Opis512",   "Opis");
			cmgrTytul = new CellNoteManager(dgMain, "TytulOpis", "TytulSkrot");
			bdsMain_CurrentChanged(null, null);
		}

		private void dgMain_MouseHoverCell(object sender, System.EventArgs e)
		{
			// Cell labels appear only while the mouse is over row 0, the first header row.
			if(dgMain.MouseRow == 0)
				dgMain.ShowCellLabels = true;
			else
				dgMain.ShowCellLabels = false;
		}

		private void WEStrip_RefreshClick(EventArgs args, object sender)
		{
			try
			{
				// The grid row is saved before the reload and restored afterwards. If the old
				// index is no longer valid, the catch moves to the last row.
				int row = dgMain.Row;
				SetData();
				cmgrOpis  = new CellNoteManager(dgMain, "Opis512",   "Opis");
				cmgrTytul = new CellNoteManager(dgMain, "TytulOpis", "TytulSkrot");
				dgMain.Row = row;
			}catch{dgMain.Row = dgMain.Rows.Count - 1;}
		}

		private void dgMain_Click(object sender, System.EventArgs e)
		{
			// Wersje		
			try
			{
				// Each column is handled in its own try block, so a failure in one does not
				// prevent the other check. A dialog opens only when versions exist for the clicked
				// row, and it is disposed when it closes. The constructors take the printout
				// symbol before the module symbol.
				if(dgMain.Cols[dgMain.MouseCol].Caption == "Wersje")
				{
					if(XWydrukiWersje.CzySaWersje(dgMain[dgMain.MouseRow, "SymbolModulu"].ToString(), dgMain[dgMain.MouseRow, "SymbolWydruku"].ToString()))
					{
						FrmWersje frmWersje = new FrmWersje(dgMain[dgMain.MouseRow, "SymbolWydruku"].ToString(), dgMain[dgMain.MouseRow, "SymbolModulu"].ToString(), cntrl);
						frmWersje.ShowDialog(this);
						frmWersje.Dispose();
					}
				}
			}catch{}
			
			// Tłumaczenia wykonane
			try
			{
				if(dgMain.Cols[dgMain.MouseCol].Caption == "Tłumaczenia wykonane")
				{
					if(XWydrukiWykJez.CzySaWersjeJezykowe(dgMain[dgMain.MouseRow, "SymbolModulu"].ToString(), dgMain[dgMain.MouseRow, "SymbolWydruku"].ToString()))
					{
						FrmTlumaczenia frmTlumaczenia = new FrmTlumaczenia(dgMain[dgMain.MouseRow, "SymbolWydruku"].ToString(), dgMain[dgMain.MouseRow, "SymbolModulu"].ToString(), cntrl);
						frmTlumaczenia.ShowDialog(this);
						frmTlumaczenia.Dispose();
					}
				}
			}catch{}
		}

		private void fcbFiltr_CheckedChanged(object sender, System.EventArgs e)
		{
			// While the grid filter box is checked, the translatable-only box cannot be changed.
			if(chkFiltr.Checked)
				chkEdytowalne.Enabled = false;
			else
				chkEdytowalne.Enabled = true;	
		}

        #endregion // Nasze metody

        #region Event handlery

		private void chkEdytowalne_CheckedChanged(object sender, System.EventArgs e)
		{
			// CzyTlumacz=True keeps only printouts open to translation. An empty string removes
			// the filter.
			if(chkEdytowalne.Checked)
			{
				bdsMain.Filter = "CzyTlumacz=True";
			}
			else
			{
				bdsMain.Filter = "";
			}
		}

		private void btnDrukuj_CommandClick(object sender, DropDownClickEventArgs args)
		{
			// Akcja is the index into btnDrukuj.Commands: 0 is "Wybrany wydruk" and 1 is "Wykaz
			// wydruków".
			switch(args.Akcja)
			{				
                case 0: // drukujemy wybrany wydruk
					// Czy mozliwa jest edycja
					if(bdsMain.Current == null)
						break;
					if(!((DSWykazWydrukow.XWydrukiWykJezRow)((DataRowView)bdsMain.Current).Row).CzyWydrukZListy)
					{
						OknaDialogowe.AsteriskSzablon("Ten wydruk nie może być drukowany z listy", "Wydruk z listy niedostępny");
						break;
					}
					// Obrabiamy ciag z uprawnieniami
					string[] kluczUpr = ((DSWykazWydrukow.XWydrukiWykJezRow)((DataRowView)bdsMain.Current).Row).KluczUprawnienie.Split('-');
					if(kluczUpr.Length == 4)
					{
						if(!upr.CzyUprawniony(kluczUpr[0], kluczUpr[1], kluczUpr[2], kluczUpr[3]))
						{
							OknaDialogowe.AsteriskSzablon("Nie masz uprawnień do tego wydruku", "Brak uprawnień");
							break;
						}
					}
					else
					{
						if(!upr.CzyUprawniony(kluczUpr[0], kluczUpr[1], kluczUpr[2]))
						{
							OknaDialogowe.AsteriskSzablon("Nie masz uprawnień do tego wydruku", "Brak uprawnień");
							break;
						}
					}
					// The invoker for the selected printout is built for language "PL" and
					// started. The form does not wait for that printout.
					MethodInvoker invoker = XWydrukiWykJez.DajMethodInvoker("PL", ((DSWykazWydrukow.XWydrukiWykJezRow)((DataRowView)bdsMain.Current).Row).SymbolModulu, ((DSWykazWydrukow.XWydrukiWykJezRow)((DataRowView)bdsMain.Current).Row).SymbolWydruku, upr);
					invoker.Start();
					break;
                case 1: // drukujemy wykaz wydruków
                    // sprawdzenie czy wydruk ma uprawnienia
                    if (!upr.CzyUprawniony("XX", "SLOW", "WYDRUKIWYK", "DRUKUJ"))
                    {
                        OknaDialogowe.AsteriskSzablon("Nie masz uprawnień do tego wydruku", "Brak uprawnień");
                        break;
                    }

                    // Both report data sets are emptied and refilled on each print, so the report
                    // always reflects the current data.
                    dsWydruk.XWydrukiWykJez.Clear();
                    dsWersjeWydruk.XWydrukiWersje.Clear();

                    // losujemy wstepne dane
                    XWydrukiWykJez.XWydrukiWykJezWykazWydruk(dsWydruk);
                    XWydrukiWersje.DajWszystko(dsWersjeWydruk);

                    // podstawiamy datasource
                    System.ComponentModel.ComponentResourceManager resPD = new System.ComponentModel.ComponentResourceManager(typeof(FrmWykazWydrukow));
                    repDetale.ReportDefinition = resPD.GetString("repDetale.ReportDefinition");
                    repRaportWyboru.ReportDefinition = resPD.GetString("repRaportWyboru.ReportDefinition");
                    repOpisKolumn.ReportDefinition = resPD.GetString("repOpisKolumn.ReportDefinition");
                    repNumeryKolumn.ReportDefinition = resPD.GetString("repNumeryKolumn.ReportDefinition");
                    repFiltr.ReportDefinition = resPD.GetString("repFiltr.ReportDefinition");
                    /* nie wywal budowania raportu tylko podstaw w jego miejscu - tak aby
                     * miec mozliwosc obslugi wielu jezykow jednoczesnie */

                    /* W C1Report'cie raport nie posiada właściwości DataSource.DataMember
                     * przypisanie source'a znajduje się w propertie DataSource.Reocord.
                     * Musimy więc ręcznie zamienić w raporcie nazepwy kolumn. Idziemy na skróty
                     * i podstawiamy cały bindingsource kontrolki bdsMain */
                    /* Piękna rzecz - przenoszenie albo kopiowanie raportów pomiędzy formami
                    /* jest bardzo proste i wszystko działa, tylko trzeba uważać na powiązania 
                     * source'ów i wewnętrzne eventy */
                    repDetale.DataSource.Recordset = bdsWydruk;
                    // The subreport gets its own binding source. SubreportWersje_StartReport then
                    // filters it per printed row.
                    repDetale.Fields["RepWersje"].Subreport.DataSource.Recordset = bdsWersjeWydruk;
                    /* rozwiązałem problemy z eventami i bindingsource'm! Raaażam
                     * najpierw musi być wszystko poustawiane w raporcie (w s.Subreport.Filteringu
                     * tego w swoim reporcie) a dopiero potem podstawiac ją i eventy */
                    repDetale.Fields["RepTytulPelny"].Subreport.StartReport += new EventHandler(SubreportTytulPelny_StartReport);
                    // Reloading the definitions created new field objects, so the StartReport
                    // handlers are attached again.
                    repDetale.Fields["RepWersje"].Subreport.StartReport += new EventHandler(SubreportWersje_StartReport);
                    repDetale.Fields["RepOpis"].Subreport.StartReport += new EventHandler(SubreportOpis_StartReport);
                    repRaportWyboru.StartReport += new EventHandler(repRaportWyboru_StartReport);

                    /* Proste jak budowa cepa. Wszystko musi się odbyć w innym bindingsource'ie - 
                     * tym przeznaczonym dlatego na tej formie muszę zrobić filtrowanie dla niego */
                    /* Uwaga! nie wolno obciążać jednej form raportami drugich - zabierają
                     * one wtedy zdarzenia jej - np. chowają one bdsMain CurrentItemChanged -
                     * pole BindingContext i inne nie wrócą na miejsce same */
                    bdsWydruk.Filter = bdsMain.Filter;

                    /* dodajemy słownik generujący gotowe parametry do wysłania */
                    Dictionary<string, string> slownikKolumn = new Dictionary<string, string>();
                    // Maps upper-case column keys to the Polish labels passed to FrmWydruk. The
                    // last three constructor arguments name keys from this map.
                    slownikKolumn.Add("SYMBOLWYDRUKU", "Symbol");
                    slownikKolumn.Add("OPIS", "Opis");
                    slownikKolumn.Add("TYTULSKROT", "Tytuł Skrócony");
                    slownikKolumn.Add("CZYTLUMACZ", "Wydruk dostępny do tłumaczenia");

                    // The form receives this form, the permissions, the fixed "XAD" and
                    // "XX-SL-WYDRUKI" codes, the five reports (with null in one slot), bdsWydruk
                    // and the column map.
                    frmWydruk = new FrmWydruk(
                        this,
                        upr,
                        "XAD", // taki sztuczny okreslnik raportow artefaktow
                        "XX-SL-WYDRUKI",
                        repRaportWyboru,
                        null,
                        repOpisKolumn,
                        repNumeryKolumn,
                        repDetale,
                        repFiltr,
                        bdsWydruk,
                        slownikKolumn,
                        "SYMBOLWYDRUKU",
                        "TYTULSKROT",
                        "CZYTLUMACZ");
                    // The print dialog opens only if FrmWydruk was not cancelled while it was
                    // being built. Errors raised while it is shown are reported to the user.
                    if (frmWydruk.Anuluj == false)
                    {
                        try
                        {
                            frmWydruk.PokazSlownik();
                        }
                        catch (Exception ex)
                        {
                            OknaDialogowe.ErrorSzablon(ex.Message, "Błąd wydruku");
                        }
                    }

					break;
			}
		}

        private void btnParametry_Click(object sender, EventArgs e)
        {
            try
            {
                // Any failure, including having no current row, ends in the "parameters not
                // installed" message.
                CntrlXWydrukiPar tParametry = new CntrlXWydrukiPar(upr, ((DSWykazWydrukow.XWydrukiWykJezRow)((DataRowView)bdsMain.Current).Row).SymbolModulu, ((DSWykazWydrukow.XWydrukiWykJezRow)((DataRowView)bdsMain.Current).Row).SymbolWydruku, "PL");
                tParametry.PokazSlownik(this);
            }
            catch
            {
                OknaDialogowe.ErrorSzablon("Parametry dla wydruku nie zostały zainstalowane. Skontaktuj się z administratorem w celu instalacji parametrów dla tego wydruku", "Brak parametrów");
            }
        }

		private void btnTlumacz_Click(object sender, System.EventArgs e)
		{
			try
			{
                string symbolWydruku = ((DSWykazWydrukow.XWydrukiWykJezRow)((DataRowView)bdsMain.Current).Row).SymbolWydruku;

                // sprawdz czy jestesmy na liscie wydrukow HR
                if ((symbolWydruku == "RK-KP-R1") || (symbolWydruku == "RK-KP-R2") || (symbolWydruku == "RK-KP-R3"))
                {
                    // wywolaj formę z HZ
                    try
                    {
                        // The KP classes stand in this same assembly (one library), not in kpnet.dll.
                        Assembly assembly = typeof(FrmWykazWydrukow).Assembly;
                        Type type = assembly.GetType("Infra.KP.RaportyOZatrudnionych.CntrlRaportyOZatrudnionych");

                        MethodInfo method = type.GetMethod("DajUchwyt");
                        // The static DajUchwyt is called with upr and returns the instance. The
                        // parameterless HR_WYDRUKI_TLUMACZ is then invoked on that instance. Any
                        // reflection failure shows the HR error message.
                        object obj = method.Invoke(null, BindingFlags.InvokeMethod, new Infra.Reflection.SimpleBinder(), new object[] { upr }, System.Globalization.CultureInfo.CurrentUICulture);

                        method = type.GetMethod("HR_WYDRUKI_TLUMACZ", new Type[] { });
                        method.Invoke(obj, BindingFlags.InvokeMethod, new Infra.Reflection.SimpleBinder(), new object[] { }, System.Globalization.CultureInfo.CurrentUICulture);
                    }
                    catch
                    {
                        // błąd ładowania raportów HR
                        OknaDialogowe.ErrorSzablon("Nie udało się załadować okna tłumaczenia wydrukó kadrowych. Skontaktuj się z administratorem systemu.", "Błąd tłumaczenia");                        
                    }
                }
                else
                {
                    // zaladuj standardową formę
                    PrintTranslationController tWydPrzetlum = new PrintTranslationController(upr, ((DSWykazWydrukow.XWydrukiWykJezRow)((DataRowView)bdsMain.Current).Row).SymbolModulu, ((DSWykazWydrukow.XWydrukiWykJezRow)((DataRowView)bdsMain.Current).Row).SymbolWydruku);
                    tWydPrzetlum.PokazSlownik(this);
                }

 
				// Od nowo wypelniamy 
				int row = dgMain.Row;
				// Reloads after either translation path, because translations change the row's
				// data. The grid row is restored, falling back to the last row if the old index is
				// no longer valid.
				SetData();
				try
				{
					dgMain.Row = row;
				}catch{dgMain.Row = dgMain.Rows.Count - 1;}
			}
			catch
			{
                // An exception on the outer path, such as no current row or a failure in the
                // standard translation form, shows the "texts not installed" message.
                OknaDialogowe.ErrorSzablon("Teksty dla wydruku nie zostały zainstalowane. Skontaktuj się z administratorem w celu instalacji tekstów dla tego wydruku", "Brak tekstów");
			}
		}  
        #endregion // Event handlery

        /// <summary>
        /// Moves bdsWydruk to the next row after each detail section. StartSection and the
        /// subreport handlers for the next detail then see that row.
        /// </summary>
        private void repDetale_EndSection(object sender, ReportEventArgs e)
        {
            /* kazda linia na formie */
            if (e.Section == SectionTypeEnum.Detail)
            {
                bdsWydruk.Position = bdsWydruk.Position + 1;
            }
        }

        private void repDetale_PrintSection(object sender, ReportEventArgs e)
        {
        }

        /// <summary>
        /// Decides, for each detail row, which subreport bands appear.
        /// </summary>
        private void repDetale_StartSection(object sender, ReportEventArgs e)
        {
            /* kazda linia na formie */
            if (e.Section == SectionTypeEnum.Detail)
            {
                DSWydrukWykaz.XWydrukiWykJezRow row = (DSWydrukWykaz.XWydrukiWykJezRow)((DataRowView)bdsWydruk.Current).Row;

                /* Ustawienie paska subreportu */
                /* TytulPelny */
                if (row.Tytul1 == row.TytulSkrot && row.Tytul2 == "" && row.Tytul3 == "" && row.Tytul4 == "")
                {
                    repDetale.Fields["RepTytulPelny"].Visible = false;
                }
                else
                {
                    repDetale.Fields["RepTytulPelny"].Visible = true;
                }
                /* Wersje */
                if (XWydrukiWersje.CzySaWersje(row.SymbolModulu, row.SymbolWydruku)
                    && frmWydruk.DajWartoscOpcji("10Wersje").ToUpper() == "TRUE")
                {
                    repDetale.Fields["RepWersje"].Visible = true;
                    repDetale.Fields["RepLiniaPusta"].Visible = true;
                }
                else
                {
                    repDetale.Fields["RepWersje"].Visible = false;
                    repDetale.Fields["RepLiniaPusta"].Visible = false;
                }
                /* Opis */
                if (frmWydruk.DajWartoscOpcji("20Opis").ToUpper() == "TRUE")
                {
                    repDetale.Fields["RepOpis"].Visible = true;
                }
                else
                {
                    repDetale.Fields["RepOpis"].Visible = false;
                }
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// The cached icons are released only on explicit disposal, after the designer
			// components, and the cache is then emptied.
			if (disposing)
			{
				foreach (Bitmap b in ikony.Values)
					b.Dispose();
				ikony.Clear();
			}
			base.Dispose(disposing);
		}

        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWykazWydrukow));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.stsStatus = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblOpMod = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblDCMod = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblOpZal = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblDCZal = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblBlokada = new System.Windows.Forms.ToolStripStatusLabel();
            this.dgMain = new Infra.Formy.InfraFlexGrid();
            this.bdsMain = new System.Windows.Forms.BindingSource(this.components);
            this.dsWykaz = new Wydruki.Wykaz.DSWykazWydrukow();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnTlumacz = new System.Windows.Forms.Button();
            this.chkEdytowalne = new System.Windows.Forms.CheckBox();
            this.btnParametry = new System.Windows.Forms.Button();
            this.infraFormExtender1 = new Infra.Formy.InfraFormExtender(this.components);
            this.btnDrukuj = new Infra.Formy.DropDownButton();
            this.chkFiltr = new Infra.Formy.FilterCheckBox();
            this.WEStrip = new Infra.Formy.InfraWordExcelToolStrip();
            this.BNStrip = new Infra.Formy.InfraBindingNavigator();
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.repRaportWyboru = new C1.Win.C1Report.C1Report();
            this.dsWydruk = new Wydruki.Wykaz.DSWydrukWykaz();
            this.repOpisKolumn = new C1.Win.C1Report.C1Report();
            this.repNumeryKolumn = new C1.Win.C1Report.C1Report();
            this.repDetale = new C1.Win.C1Report.C1Report();
            this.repFiltr = new C1.Win.C1Report.C1Report();
            this.bdsWydruk = new System.Windows.Forms.BindingSource(this.components);
            this.dsWersjeWydruk = new Wydruki.Wykaz.DSWersje();
            this.bdsWersjeWydruk = new System.Windows.Forms.BindingSource(this.components);
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.stsStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsWykaz)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BNStrip)).BeginInit();
            this.BNStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repRaportWyboru)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsWydruk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repOpisKolumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repNumeryKolumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repDetale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repFiltr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsWydruk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsWersjeWydruk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsWersjeWydruk)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.stsStatus);
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.dgMain);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.panel1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(708, 390);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(708, 437);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.WEStrip);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.BNStrip);
            // 
            // stsStatus
            // 
            this.stsStatus.Dock = System.Windows.Forms.DockStyle.None;
            this.stsStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.lblOpMod,
            this.lblDCMod,
            this.toolStripStatusLabel4,
            this.lblOpZal,
            this.lblDCZal,
            this.lblBlokada});
            this.stsStatus.Location = new System.Drawing.Point(0, 0);
            this.stsStatus.Name = "stsStatus";
            this.stsStatus.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.stsStatus.Size = new System.Drawing.Size(708, 22);
            this.stsStatus.TabIndex = 0;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(121, 17);
            this.toolStripStatusLabel1.Text = "Ostatnia aktualizacja: ";
            // 
            // lblOpMod
            // 
            this.lblOpMod.Name = "lblOpMod";
            this.lblOpMod.Size = new System.Drawing.Size(54, 17);
            this.lblOpMod.Text = "Operator";
            // 
            // lblDCMod
            // 
            this.lblDCMod.Name = "lblDCMod";
            this.lblDCMod.Size = new System.Drawing.Size(55, 17);
            this.lblDCMod.Text = "DataCzas";
            // 
            // toolStripStatusLabel4
            // 
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            this.toolStripStatusLabel4.Size = new System.Drawing.Size(63, 17);
            this.toolStripStatusLabel4.Text = "Założenie: ";
            // 
            // lblOpZal
            // 
            this.lblOpZal.Name = "lblOpZal";
            this.lblOpZal.Size = new System.Drawing.Size(54, 17);
            this.lblOpZal.Text = "Operator";
            // 
            // lblDCZal
            // 
            this.lblDCZal.Name = "lblDCZal";
            this.lblDCZal.Size = new System.Drawing.Size(55, 17);
            this.lblDCZal.Text = "DataCzas";
            // 
            // lblBlokada
            // 
            this.lblBlokada.Name = "lblBlokada";
            this.lblBlokada.Size = new System.Drawing.Size(49, 17);
            this.lblBlokada.Text = "Blokada";
            // 
            // dgMain
            // 
            this.dgMain._ZmieniajWysokosc = true;
            this.dgMain.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.Both;
            this.dgMain.AutoSearchDelay = 5D;
            this.dgMain.ColumnInfo = resources.GetString("dgMain.ColumnInfo");
            this.dgMain.Cursor = System.Windows.Forms.Cursors.Default;
            this.dgMain.DataSource = this.bdsMain;
            this.dgMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgMain.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.dgMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.dgMain.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.dgMain.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.dgMain.Location = new System.Drawing.Point(0, 0);
            this.dgMain.Name = "dgMain";
            this.dgMain.OriginalFilter = "";
            this.dgMain.Rows.Count = 2;
            this.dgMain.Rows.DefaultSize = 17;
            this.dgMain.Rows.Fixed = 2;
            this.dgMain.ShowCellLabels = false;
            this.dgMain.Size = new System.Drawing.Size(708, 363);
            this.dgMain.StyleInfo = resources.GetString("dgMain.StyleInfo");
            this.dgMain.TabIndex = 1;
            this.dgMain.Click += new System.EventHandler(this.dgMain_Click);
            this.dgMain.MouseHoverCell += new System.EventHandler(this.dgMain_MouseHoverCell);
            this.dgMain.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.dgMain_OwnerDrawCell);
            // 
            // bdsMain
            // 
            this.bdsMain.AllowNew = false;
            this.bdsMain.DataMember = "XWydrukiWykJez";
            this.bdsMain.DataSource = this.dsWykaz;
            this.bdsMain.Filter = "";
            this.bdsMain.CurrentChanged += new System.EventHandler(this.bdsMain_CurrentChanged);
            // 
            // dsWykaz
            // 
            this.dsWykaz.DataSetName = "DSWykazWydrukow";
            this.dsWykaz.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnTlumacz);
            this.panel1.Controls.Add(this.chkEdytowalne);
            this.panel1.Controls.Add(this.btnParametry);
            this.panel1.Controls.Add(this.infraFormExtender1);
            this.panel1.Controls.Add(this.btnDrukuj);
            this.panel1.Controls.Add(this.chkFiltr);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 363);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(708, 27);
            this.panel1.TabIndex = 0;
            // 
            // btnTlumacz
            // 
            this.btnTlumacz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTlumacz.Location = new System.Drawing.Point(549, 3);
            this.btnTlumacz.Name = "btnTlumacz";
            this.btnTlumacz.Size = new System.Drawing.Size(75, 23);
            this.btnTlumacz.TabIndex = 2;
            this.btnTlumacz.Text = "&Tłumacz";
            this.btnTlumacz.UseVisualStyleBackColor = true;
            this.btnTlumacz.Click += new System.EventHandler(this.btnTlumacz_Click);
            // 
            // chkEdytowalne
            // 
            this.chkEdytowalne.AutoSize = true;
            this.chkEdytowalne.Location = new System.Drawing.Point(51, 6);
            this.chkEdytowalne.Name = "chkEdytowalne";
            this.chkEdytowalne.Size = new System.Drawing.Size(175, 17);
            this.chkEdytowalne.TabIndex = 6;
            this.chkEdytowalne.Text = "Tylko dostępne do tłumaczenia";
            this.chkEdytowalne.UseVisualStyleBackColor = true;
            this.chkEdytowalne.CheckedChanged += new System.EventHandler(this.chkEdytowalne_CheckedChanged);
            // 
            // btnParametry
            // 
            this.btnParametry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnParametry.Location = new System.Drawing.Point(468, 3);
            this.btnParametry.Name = "btnParametry";
            this.btnParametry.Size = new System.Drawing.Size(75, 23);
            this.btnParametry.TabIndex = 3;
            this.btnParametry.Text = "&Parametry";
            this.btnParametry.UseVisualStyleBackColor = true;
            this.btnParametry.Click += new System.EventHandler(this.btnParametry_Click);
            // 
            // infraFormExtender1
            // 
            this.infraFormExtender1.Location = new System.Drawing.Point(51, 6);
            this.infraFormExtender1.Name = "infraFormExtender1";
            this.infraFormExtender1.Size = new System.Drawing.Size(446, 16);
            this.infraFormExtender1.SupressKeyEvents = false;
            this.infraFormExtender1.TabIndex = 5;
            this.infraFormExtender1.TabStop = false;
            // 
            // btnDrukuj
            // 
            this.btnDrukuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDrukuj.ButtonText = "&Drukuj";
            this.btnDrukuj.Commands = new string[] {
        "Wybrany wydruk",
        "Wykaz wydruków"};
            this.btnDrukuj.Location = new System.Drawing.Point(630, 2);
            this.btnDrukuj.Name = "btnDrukuj";
            this.btnDrukuj.Size = new System.Drawing.Size(75, 24);
            this.btnDrukuj.TabIndex = 4;
            this.btnDrukuj.Text = "&Drukuj";
            this.btnDrukuj.CommandClick += new Infra.Formy.DropDownButton.DropDownClick(this.btnDrukuj_CommandClick);
            // 
            // chkFiltr
            // 
            this.chkFiltr.AutoSize = true;
            this.chkFiltr.Grid = this.dgMain;
            this.chkFiltr.Location = new System.Drawing.Point(3, 6);
            this.chkFiltr.Name = "chkFiltr";
            this.chkFiltr.Size = new System.Drawing.Size(42, 17);
            this.chkFiltr.TabIndex = 0;
            this.chkFiltr.TabStop = false;
            this.chkFiltr.Text = "Filtr";
            this.chkFiltr.UseVisualStyleBackColor = true;
            this.chkFiltr.CheckedChanged += new System.EventHandler(this.fcbFiltr_CheckedChanged);
            // 
            // WEStrip
            // 
            this.WEStrip._Grid = this.dgMain;
            this.WEStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.WEStrip.Location = new System.Drawing.Point(3, 0);
            this.WEStrip.Name = "WEStrip";
            this.WEStrip.Size = new System.Drawing.Size(64, 25);
            this.WEStrip.TabIndex = 0;
            this.WEStrip.RefreshClick += new Infra.Formy.InfraWordExcelToolStrip.ToolStripButtonClick(this.WEStrip_RefreshClick);
            // 
            // BNStrip
            // 
            this.BNStrip.AddNewItem = null;
            this.BNStrip.BindingSource = this.bdsMain;
            this.BNStrip.CountItem = this.bindingNavigatorCountItem;
            this.BNStrip.DeleteItem = null;
            this.BNStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.BNStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorMoveFirstItem,
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorSeparator,
            this.bindingNavigatorPositionItem,
            this.bindingNavigatorCountItem,
            this.bindingNavigatorSeparator1,
            this.bindingNavigatorMoveNextItem,
            this.bindingNavigatorMoveLastItem});
            this.BNStrip.Location = new System.Drawing.Point(67, 0);
            this.BNStrip.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.BNStrip.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.BNStrip.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.BNStrip.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.BNStrip.Name = "BNStrip";
            this.BNStrip.PositionItem = this.bindingNavigatorPositionItem;
            this.BNStrip.Size = new System.Drawing.Size(203, 25);
            this.BNStrip.TabIndex = 1;
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            this.bindingNavigatorCountItem.Size = new System.Drawing.Size(35, 22);
            this.bindingNavigatorCountItem.Text = "of {0}";
            this.bindingNavigatorCountItem.ToolTipText = "Całkowita ilość rekordów";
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
            // repRaportWyboru
            // 
            this.repRaportWyboru.DataSource.DataObject = this.dsWydruk;
            // 
            // repRaportWyboru.ReportDefinition xml
            // 
            this.repRaportWyboru.ReportDefinition = resources.GetString("repRaportWyboru.ReportDefinition");
            this.repRaportWyboru.ReportName = "New Report";
            // 
            // dsWydruk
            // 
            this.dsWydruk.DataSetName = "DSWydrukWykaz";
            this.dsWydruk.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // repOpisKolumn
            // 
            this.repOpisKolumn.DataSource.DataObject = this.dsWydruk;
            // 
            // repOpisKolumn.ReportDefinition xml
            // 
            this.repOpisKolumn.ReportDefinition = resources.GetString("repOpisKolumn.ReportDefinition");
            this.repOpisKolumn.ReportName = "New Report";
            // 
            // repNumeryKolumn
            // 
            this.repNumeryKolumn.DataSource.DataObject = this.dsWydruk;
            // 
            // repNumeryKolumn.ReportDefinition xml
            // 
            this.repNumeryKolumn.ReportDefinition = resources.GetString("repNumeryKolumn.ReportDefinition");
            this.repNumeryKolumn.ReportName = "New Report";
            // 
            // repDetale
            // 
            this.repDetale.DataSource.DataObject = this.dsWydruk;
            // 
            // repDetale.ReportDefinition xml
            // 
            this.repDetale.ReportDefinition = resources.GetString("repDetale.ReportDefinition");
            this.repDetale.ReportName = "XWydrukiWykJez Report";
            this.repDetale.PrintSection += new C1.Win.C1Report.ReportEventHandler(this.repDetale_PrintSection);
            this.repDetale.StartSection += new C1.Win.C1Report.ReportEventHandler(this.repDetale_StartSection);
            this.repDetale.EndSection += new C1.Win.C1Report.ReportEventHandler(this.repDetale_EndSection);
            // 
            // repFiltr
            // 
            // 
            // repFiltr.ReportDefinition xml
            // 
            this.repFiltr.ReportDefinition = resources.GetString("repFiltr.ReportDefinition");
            this.repFiltr.ReportName = "New Report";
            // 
            // bdsWydruk
            // 
            this.bdsWydruk.AllowNew = false;
            this.bdsWydruk.DataMember = "XWydrukiWykJez";
            this.bdsWydruk.DataSource = this.dsWydruk;
            // 
            // dsWersjeWydruk
            // 
            this.dsWersjeWydruk.DataSetName = "DSWersje";
            this.dsWersjeWydruk.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // bdsWersjeWydruk
            // 
            this.bdsWersjeWydruk.AllowNew = false;
            this.bdsWersjeWydruk.DataMember = "XWydrukiWersje";
            this.bdsWersjeWydruk.DataSource = this.dsWersjeWydruk;
            // 
            // FrmWykazWydrukow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(708, 437);
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "FrmWykazWydrukow";
            this.Text = "Wykaz wydruków systemu Infra Net";
            this.Shown += new System.EventHandler(this.FrmWykazWydrukow_Shown);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.stsStatus.ResumeLayout(false);
            this.stsStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsWykaz)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BNStrip)).EndInit();
            this.BNStrip.ResumeLayout(false);
            this.BNStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repRaportWyboru)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsWydruk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repOpisKolumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repNumeryKolumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repDetale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repFiltr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsWydruk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsWersjeWydruk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsWersjeWydruk)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
