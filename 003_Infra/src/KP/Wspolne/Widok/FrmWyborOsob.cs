// Okno wyboru osób KP (bazowe okien wyboru osób modułów, np. FrmWyborOsobKPPLA): osoby kartoteki XKOP rejestru
// osób KP w siatce, drzewo statusów osób zawężające listę, pasek narzędzi, do którego okna pochodne dodają
// swoje akcje, i kontekst wybranych osób (DajKontekst) dla okien danych osoby. Brakowało w częściach:
// członkowie z okien pochodnych.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Wspolne.Model;
using Infra.XInfra.XKP;

namespace Infra.KP.Wspolne.Widok
{
	/// <summary>Okno wyboru osób KP.</summary>
	public class FrmWyborOsob : Form
	{
		protected Uprawnienia upr;
		protected ToolStrip toolPasekNarzedzi;
		protected MenuStrip mnuMenu;
		protected InfraFlexGrid gridOknoWyboruKP;
		protected TreeView trvStatus;
		private readonly WYBOROSOBXKOPDataSet ds = new WYBOROSOBXKOPDataSet();
		private readonly BindingSource bdsOsoby = new BindingSource();

		public FrmWyborOsob()
		{
			Text = "Wybór osób";
			Width = 900; Height = 560;
			toolPasekNarzedzi = new ToolStrip { Name = "toolPasekNarzedzi" };
			trvStatus = new TreeView { Name = "trvStatus", Dock = DockStyle.Left, Width = 160, HideSelection = false };
			gridOknoWyboruKP = new InfraFlexGrid { Name = "gridOknoWyboruKP", Dock = DockStyle.Fill, AutoGenerateColumns = false };
			// Kolumny osób z podpisami, jak w oknie wyboru osób XKOP (OknoWyborOsobXKOP).
			gridOknoWyboruKP.ColumnInfo = "8,1,0,0,0,85,Columns:0{Width:15;}\t1{Name:\"NrEwid\";Caption:\"Nr ewidencyjny\";Width:90;TextAlign:RightCenter;}\t2{Name:\"Nazwisko\";Caption:\"Nazwisko\";Width:140;}\t"
				+ "3{Name:\"Imie1\";Caption:\"Imię\";Width:100;}\t4{Name:\"Imie2\";Caption:\"Drugie imię\";Width:100;}\t5{Name:\"PESEL\";Caption:\"PESEL\";Width:85;}\t6{Name:\"Status\";Caption:\"Status\";Width:45;}\t7{Name:\"_KomorkaOpis\";Caption:\"Komórka\";Width:135;}\t";
			Controls.Add(gridOknoWyboruKP);
			Controls.Add(trvStatus);
			Controls.Add(toolPasekNarzedzi);
			mnuMenu = new MenuStrip { Name = "mnuMenu" };
			Controls.Add(mnuMenu);
			MainMenuStrip = mnuMenu;
			trvStatus.AfterSelect += delegate { bdsOsoby.Filter = trvStatus.SelectedNode == null || trvStatus.SelectedNode.Tag == null ? "" : "Status='" + ((string)trvStatus.SelectedNode.Tag).Replace("'", "''") + "'"; };
		}

		public FrmWyborOsob(Uprawnienia upr) : this()
		{
			this.upr = upr;
			Load += delegate { WczytajOsoby(); };
		}

		/// <summary>Osoby rejestru osób KP do siatki, statusy osób do drzewa (pierwszy węzeł - wszystkie).</summary>
		protected void WczytajOsoby()
		{
			ds.CzyszczeniePrzedWczytaniemDanych();
			XKOP.DajXKOPEWOSwgDS(ds, ds.XKOP.TableName, XKPConst.SymbolXNagObEw);
			// Komórka: kod i nazwa skrócona komórki osoby, jak w oknie wyboru osób XKOP (OknoWyborOsobXKOP.InitDataSources).
			Slowniki.KPSlKOrg.DajNazwyObszarSlownika(XKPConst.SymbolSlKOrg, ds);
			ds.XKOP._KomorkaOpisColumn.Expression = "_KomorkaKod + ' ' + Parent(KPSlKOrg_XKOP).NazwaSkr";
			bdsOsoby.DataSource = ds;
			bdsOsoby.DataMember = ds.XKOP.TableName;
			gridOknoWyboruKP.SetDataBinding(bdsOsoby, null);
			trvStatus.Nodes.Clear();
			trvStatus.Nodes.Add(new TreeNode("Wszystkie osoby"));
			foreach (string s in ds.XKOP.Where(r => !r.IsStatusNull()).Select(r => r.Status.Trim()).Distinct().OrderBy(s => s))
				trvStatus.Nodes.Add(new TreeNode("Status " + s) { Tag = s });
		}

		/// <summary>Kontekst osób zaznaczonych w siatce (bez zaznaczenia - osoby wiersza bieżącego), w kolejności siatki.</summary>
		protected KontekstWybranychOsob DajKontekst()
		{
			List<IKluczXKOP> osoby = new List<IKluczXKOP>();
			ds.WybraneOsoby(gridOknoWyboruKP);
			foreach (WYBOROSOBXKOPDataSet.XKOPWybraneOsobyRow r in ds.XKOPWybraneOsoby)
				osoby.Add(r);
			return new KontekstWybranychOsob(upr, osoby.ToArray(), null, this);
		}

		/// <summary>Osoby zaznaczone w siatce (bez zaznaczenia - osoba wiersza bieżącego).</summary>
		protected IKluczXKOP[] DajWybraneOsoby()
		{
			return DajKontekst().ListaWybranychOsob;
		}
	}
}
