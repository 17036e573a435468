/*
 * Hosts the company dictionary in tabs. The general tab (`f1`) is built in the constructor. Each
 * other tab's form is built when its tab is first selected and embedded as a borderless child
 * form. The child forms take `f1.bds` or the shared `ds`. In picking mode only the general tab
 * remains.
 */
namespace Infra.XInfra.DaneFirmy {
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra.Slowniki;

public class FrmDaneFirmy: Form
{
	private ToolStripContainer toolStripContainer1;
	private TabControl tabControl1;
	private TabPage tabPage1;
	private TabPage tabPage2;
	private TabPage tabPage4;
	private TabPage tabPage6;
	private TabPage tabPage9;
	private TabPage tabPage5;
	private TabPage tabPage10;
	private IContainer components;
	private InfraFormExtender infraFormExtender1;

	private Uprawnienia upr = null;
	private CntrlDaneFirmy cntrl = null;
	/// <summary>
	/// Filled by `cntrl.GetData` and shared with the general tab and the address tab.
	/// </summary>
	private DSDaneFirmy ds = null;
	/// <summary>
	/// Every child form except `f1` stays null until its tab is first selected.
	/// </summary>
	private FrmDaneFirmyCechyOgolne f1 = null;
	private FrmXKontaBankowe f4 = null;
	private FrmXMedia f2 = null;
	private FrmXPKDPodmiot f9 = null;
	private FrmXNotatnik f10 = null;
	private FrmDaneFirmyAdresyKoresp f5 = null;

	public FrmDaneFirmy(CntrlDaneFirmy cntrl, Uprawnienia upr, bool trybHelp)
	{
		InitializeComponent();

		ds = new DSDaneFirmy();
		cntrl.GetData(ds);
		this.upr = upr;
		this.cntrl = cntrl;
		// Created before any other tab because the lazily built forms take `f1.bds`.
		f1 = new FrmDaneFirmyCechyOgolne(ds, cntrl, upr);
		// `TopLevel` must be false before a form can be given a control as its `Parent`.
		f1.TopLevel = false; f1.FormBorderStyle = FormBorderStyle.None;
		f1.Parent = tabPage1; f1.Dock = DockStyle.Fill;
		f1.Show();
		// Mono's ShowDialog disables every other open form, f1 too although it lies in this window's tab.
		this.Shown += delegate { f1.Enabled = true; };

		// Removing the pages here also means `tabControl1_Selecting` never builds their forms.
		if (trybHelp)
		{
			tabControl1.TabPages.Remove(tabPage2);
			tabControl1.TabPages.Remove(tabPage4);
			tabControl1.TabPages.Remove(tabPage5);
			tabControl1.TabPages.Remove(tabPage6);
			tabControl1.TabPages.Remove(tabPage9);
			tabControl1.TabPages.Remove(tabPage10);
			f1.ShowOK();
			this.Text = "Dane firmy za okres od " + CntrlXOkresy.okresFirmy.dataOd.ToShortDateString() 
			+ " do " + CntrlXOkresy.okresFirmy.dataDo.ToShortDateString() + " - szukanie";
		}
		else
			this.Text = "Dane firmy za okres od " + CntrlXOkresy.okresFirmy.dataOd.ToShortDateString() 
			+ " do " + CntrlXOkresy.okresFirmy.dataDo.ToShortDateString();

        infraFormExtender1.ExtendForm();
	}

	#region Windows Forms Designer generated code
	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	private void InitializeComponent()
	{
		this.components = new Container();
		this.toolStripContainer1 = new ToolStripContainer();
		this.tabControl1 = new TabControl();
		this.tabPage1 = new TabPage();
		this.infraFormExtender1 = new InfraFormExtender(this.components);
		this.tabPage2 = new TabPage();
		this.tabPage4 = new TabPage();
		this.tabPage6 = new TabPage();
		this.tabPage10 = new TabPage();
		this.tabPage5 = new TabPage();
		this.tabPage9 = new TabPage();
		this.toolStripContainer1.ContentPanel.SuspendLayout();
		this.toolStripContainer1.SuspendLayout();
		this.tabControl1.SuspendLayout();
		this.tabPage1.SuspendLayout();
		this.SuspendLayout();
		// 
		// toolStripContainer1
		// 
		this.toolStripContainer1.ContentPanel.Controls.Add(this.tabControl1);
		this.toolStripContainer1.ContentPanel.Size = new Size(854, 475);
		this.toolStripContainer1.Dock = DockStyle.Fill;
		this.toolStripContainer1.Location = new Point(0, 0);
		this.toolStripContainer1.Name = "toolStripContainer1";
		this.toolStripContainer1.Size = new Size(854, 500);
		this.toolStripContainer1.TabIndex = 0;
		this.toolStripContainer1.Text = "toolStripContainer1";
		// 
		// tabControl1
		// 
		this.tabControl1.Controls.Add(this.tabPage1);
		this.tabControl1.Controls.Add(this.tabPage2);
		this.tabControl1.Controls.Add(this.tabPage4);
		this.tabControl1.Controls.Add(this.tabPage6);
		this.tabControl1.Controls.Add(this.tabPage5);
		this.tabControl1.Controls.Add(this.tabPage9);
		this.tabControl1.Controls.Add(this.tabPage10);
		this.tabControl1.Dock = DockStyle.Fill;
		this.tabControl1.Location = new Point(0, 0);
		this.tabControl1.Margin = new Padding(0);
		this.tabControl1.Name = "tabControl1";
		this.tabControl1.SelectedIndex = 0;
		this.tabControl1.Size = new Size(854, 475);
		this.tabControl1.TabIndex = 0;
		this.tabControl1.Selecting += new TabControlCancelEventHandler(this.tabControl1_Selecting);
		this.tabControl1.Deselecting += new TabControlCancelEventHandler(this.tabControl1_Deselecting);
		// 
		// tabPage1
		// 
		this.tabPage1.Controls.Add(this.infraFormExtender1);
		this.tabPage1.Location = new Point(4, 22);
		this.tabPage1.Margin = new Padding(0);
		this.tabPage1.Name = "tabPage1";
		this.tabPage1.Size = new Size(846, 449);
		this.tabPage1.TabIndex = 0;
		this.tabPage1.Text = "Cechy ogólne";
		this.tabPage1.UseVisualStyleBackColor = true;
		// 
		// infraFormExtender1
		// 
		this.infraFormExtender1.Location = new Point(305, 396);
		this.infraFormExtender1.Name = "infraFormExtender1";
		this.infraFormExtender1.Size = new Size(446, 16);
		this.infraFormExtender1.SupressKeyEvents = false;
		this.infraFormExtender1.TabIndex = 0;
		// 
		// tabPage2
		// 
		this.tabPage2.Location = new Point(4, 22);
		this.tabPage2.Margin = new Padding(0);
		this.tabPage2.Name = "tabPage2";
		this.tabPage2.Size = new Size(846, 449);
		this.tabPage2.TabIndex = 1;
		this.tabPage2.Text = "Kontakty";
		this.tabPage2.UseVisualStyleBackColor = true;
		// 
		// tabPage4
		// 
		this.tabPage4.Location = new Point(4, 22);
		this.tabPage4.Margin = new Padding(0);
		this.tabPage4.Name = "tabPage4";
		this.tabPage4.Size = new Size(846, 449);
		this.tabPage4.TabIndex = 3;
		this.tabPage4.Text = "Konta bankowe";
		this.tabPage4.UseVisualStyleBackColor = true;
		// 
		// tabPage6
		// 
		this.tabPage6.Location = new Point(4, 22);
		this.tabPage6.Margin = new Padding(0);
		this.tabPage6.Name = "tabPage6";
		this.tabPage6.Size = new Size(846, 449);
		this.tabPage6.TabIndex = 4;
		this.tabPage6.Text = "Informacje dodatkowe";
		this.tabPage6.UseVisualStyleBackColor = true;
		// 
		// tabPage10
		// 
		this.tabPage10.Location = new Point(4, 22);
		this.tabPage10.Name = "tabPage10";
		this.tabPage10.Size = new Size(846, 449);
		this.tabPage10.TabIndex = 9;
		this.tabPage10.Text = "Notatnik";
		this.tabPage10.UseVisualStyleBackColor = true;
		// 
		// tabPage5
		// 
		this.tabPage5.Location = new Point(4, 22);
		this.tabPage5.Name = "tabPage5";
		this.tabPage5.Size = new Size(846, 449);
		this.tabPage5.TabIndex = 8;
		this.tabPage5.Text = "Adresy do korespondencji";
		this.tabPage5.UseVisualStyleBackColor = true;
		// 
		// tabPage9
		// 
		this.tabPage9.Location = new Point(4, 22);
		this.tabPage9.Margin = new Padding(0);
		this.tabPage9.Name = "tabPage9";
		this.tabPage9.Size = new Size(846, 449);
		this.tabPage9.TabIndex = 7;
		this.tabPage9.Text = "Działalności";
		this.tabPage9.UseVisualStyleBackColor = true;
		// 
		// FrmDaneFirmy
		// 
		this.AutoScaleBaseSize = new Size(5, 13);
		this.ClientSize = new Size(854, 500);
		this.Controls.Add(this.toolStripContainer1);
		this.KeyPreview = true;
		this.MinimumSize = new Size(672, 348);
		this.Name = "FrmDaneFirmy";
		this.Text = "Dane firmy za okres";
		this.toolStripContainer1.ContentPanel.ResumeLayout(false);
		this.toolStripContainer1.ResumeLayout(false);
		this.toolStripContainer1.PerformLayout();
		this.tabControl1.ResumeLayout(false);
		this.tabPage1.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	/// <summary>
	/// Matches pages by the `Name` set in `InitializeComponent`. Each form is built once: for
	/// example, the first visit to "Konta bankowe" creates `f4`, and later visits find it non-null
	/// and skip creation.
	/// </summary>
	private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
	{
		string name = e.TabPage.Name;
		switch (name)
		{
			case "tabPage2":
				if(f2==null)		//Media
				{
					// Receives `f1.bds`, the same binding source as the general tab.
					CntrlXMedia cntrlMedia = new CntrlXMedia(CntrlXMedia.Slownik.XFirmaCechy, upr, f1.bds);
					f2 = cntrlMedia.DajFrmXMedia(null);
					f2.TopLevel = false; f2.FormBorderStyle = FormBorderStyle.None;
					f2.Parent = tabPage2; f2.Dock = DockStyle.Fill;
					f2.Show();
				}
				break;
			case "tabPage4":
				if(f4==null)		//Konta bankowe
				{
					CntrlXKontaBankowe cntrlKonta = new CntrlXKontaBankowe(CntrlXKontaBankowe.Slownik.XFirmaCechy, upr, f1.bds);
					f4 = cntrlKonta.DajFrmXKontaBankowe(null);
					f4.TopLevel = false; f4.FormBorderStyle = FormBorderStyle.None;
					f4.Parent = tabPage4; f4.Dock = DockStyle.Fill;
					f4.Show();
				}
		        break;
			case "tabPage5":
				if(f5==null)	// Adresy korespondencyjne
				{
					// Reuses the already loaded `ds` and this window's controller instead of
					// building a new controller.
					f5 = new FrmDaneFirmyAdresyKoresp(ds, cntrl, upr);
					f5.TopLevel = false; f5.FormBorderStyle = FormBorderStyle.None;
					f5.Parent = tabPage5; f5.Dock = DockStyle.Fill;
					f5.Show();
				}
		        break;
			case "tabPage9":		// PKD
				if(f9==null)
				{
					CntrlXPKDPodmiot cntrlPKDPodmiot = new CntrlXPKDPodmiot(CntrlXPKDPodmiot.Slownik.XFirmaCechy, upr, f1.bds, "XAD");
					f9 = cntrlPKDPodmiot.DajFrmXPKDPodmiot(null);
					f9.TopLevel = false; f9.FormBorderStyle = FormBorderStyle.None;
					f9.Parent = tabPage9; f9.Dock = DockStyle.Fill;
					f9.Show();
				}
				break;
            case "tabPage10":		// Notatnik
				if(f10==null)
				{
					CntrlXNotatnik cntrlNotatnik = new CntrlXNotatnik(CntrlXNotatnik.Slownik.XFirmaCechy, upr, f1.bds);
					f10 = cntrlNotatnik.DajFrmXNotatnik(null);
					f10.TopLevel = false; f10.FormBorderStyle = FormBorderStyle.None;
					f10.Parent = tabPage10; f10.Dock = DockStyle.Fill;
					f10.Show();
				}
				break;

		}
	}

	/// <summary>
	/// Runs on every tab change and clears the filter in each child form. Forms not built yet are
	/// null, and the empty catch skips them along with any other exception.
	/// </summary>
	private void tabControl1_Deselecting(object sender, TabControlCancelEventArgs e)
	{
		try{f1.UncheckFilter();}catch{}
		try{f2.UncheckFilter();}catch{}
		try{f4.UncheckFilter();}catch{}
		try{f5.UncheckFilter();}catch{}
		try{f9.UncheckFilter();}catch{}
		try{f10.UncheckFilter();}catch{}
	}

	#endregion

}

}
