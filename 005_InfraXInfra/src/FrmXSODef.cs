// FrmXSODef: the definition of an organisational-structure model (CntrlXSODef.ModyfikujDefinicje): the
// model's tree of nodes under the company's name (UcXSOTree), its name and status (R - working,
// S - finished), saved to XSOWykaz; a segment added to the model (XSOModel, dictionary of XNagObEw), a node added under
// the selected node (XSODef, element of the next segment's dictionary) and removed with its branch.
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.XInfra.Refleksja;

namespace Infra.XInfra
{
	/// <summary>Definicja modelu struktury organizacyjnej.</summary>
	public class FrmXSODef : Form
	{
		private readonly XSOWykaz model;
		private readonly CntrlXSODef cntrl;
		private readonly ComboBox cmbSegment = new ComboBox { Left = 100, Top = 66, Width = 180, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "NzSlow", ValueMember = "SySlow" };
		private readonly Label lblSegmenty = new Label { Left = 8, Top = 94, Width = 400 };
		private readonly TextBox txtNazwa = new TextBox { Left = 100, Top = 10, Width = 280, MaxLength = 60 };
		private readonly ComboBox cmbStatus = new ComboBox { Left = 100, Top = 38, Width = 140, DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly UcXSOTree drzewo = new UcXSOTree { Dock = DockStyle.Fill };

		public FrmXSODef(CntrlXSODef cntrl, XSOWykaz model)
		{
			this.model = model;
			this.cntrl = cntrl;
			// The nrDef and okresO values of this model key every segment and node query below.
			// Their .Value reads throw InvalidOperationException when either is null.
			Text = "Definicja modelu struktury organizacyjnej nr " + model.nrDef;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(420, 450);
			txtNazwa.Text = model.nzDefSO;
			cmbStatus.Items.AddRange(new object[] { "Roboczy", "Skończony" });
			// Any status other than "S", including null, selects "Roboczy". Zapisz maps index 1
			// back to "S" and everything else to "R", so an unrecognised status is saved as "R".
			cmbStatus.SelectedIndex = model.status == "S" ? 1 : 0;
			// The combo is bound to the "XNagObEw" table of a fresh DataSet. DopiszSegment reads
			// the Kategoria and SySlow columns of the selected row, so that table must carry them.
			cmbSegment.DataSource = XNagObEw.DajWszystkoSegmentyModelu(new DataSet()).Tables["XNagObEw"];
			Button btnSegment = new Button { Text = "Dopisz segment", Left = 290, Top = 65, Width = 110 };
			btnSegment.Click += delegate { DopiszSegment(); };
			Panel gora = new Panel { Dock = DockStyle.Top, Height = 116 };
			gora.Controls.AddRange(new Control[] { new Label { Text = "Nazwa", Left = 8, Top = 13, Width = 90 }, txtNazwa,
				new Label { Text = "Status", Left = 8, Top = 41, Width = 90 }, cmbStatus,
				new Label { Text = "Segment", Left = 8, Top = 69, Width = 90 }, cmbSegment, btnSegment, lblSegmenty });
			Panel dol = new Panel { Dock = DockStyle.Bottom, Height = 36 };
			Button btnOk = new Button { Text = "OK", Left = 240, Top = 6, Width = 75 };
			Button btnAnuluj = new Button { Text = "Anuluj", Left = 325, Top = 6, Width = 75, DialogResult = DialogResult.Cancel };
			Button btnWezel = new Button { Text = "Dopisz węzeł", Left = 8, Top = 6, Width = 100 };
			Button btnUsun = new Button { Text = "Usuń węzeł", Left = 114, Top = 6, Width = 100 };
			btnOk.Click += delegate { Zapisz(); };
			btnWezel.Click += delegate { DopiszWezel(); };
			// The button only asks the tree to remove its selection. The records themselves are
			// deleted in UsunWezel, which the tree calls through UsuwanieElementu and which can
			// cancel the removal.
			btnUsun.Click += delegate { drzewo.UsunWybranyElement(); };
			drzewo.UsuwanieElementu += UsunWezel;
			dol.Controls.AddRange(new Control[] { btnWezel, btnUsun, btnOk, btnAnuluj });
			CancelButton = btnAnuluj;
			// The tree is added before the two panels. WinForms docks controls from the end of the
			// collection, so the Top and Bottom panels take their strips first and the Fill tree
			// gets the space left between them.
			Controls.Add(drzewo);
			Controls.Add(gora);
			Controls.Add(dol);
			// The company name is assigned before the tree is loaded.
			drzewo.NazwaFirmy = cntrl.DajNazweFirmy();
			drzewo.WczytajDrzewo(model.nrDef.Value, model.okresO.Value, cntrl);
			PokazSegmenty();
		}

		private void PokazSegmenty()
		{
			// Each row appends " NrSegm. SySlowSegm NzSlowSegm", in the order the query returns
			// the rows. With two segments the label reads "Segmenty: 1. <symbol> <name> 2.
			// <symbol> <name>".
			string opis = "Segmenty:";
			foreach (DataRow r in XSOModel.DajWszystkoSortNrSegmZNazwaSegm(model.okresO.Value, model.nrDef.Value, new DataSet()).Tables["XSOModel"].Rows)
				opis += " " + r["NrSegm"] + ". " + r["SySlowSegm"] + " " + r["NzSlowSegm"];
			lblSegmenty.Text = opis;
		}

		/// <summary>Dopisuje do modelu segment o kolejnym numerze ze słownikiem wybranym z listy.</summary>
		private void DopiszSegment()
		{
			// The combo is bound to a DataTable, so its items are DataRowViews. SelectedItem is
			// null when the list is empty, and then nothing is added.
			DataRowView slownik = cmbSegment.SelectedItem as DataRowView;
			if (slownik == null) return;
			try
			{
				// The new number is the current segment count plus one, so 2 segments give segment
				// 3. An empty Kategoria makes [0] throw, which lands in the catch below.
				new XSOModel(model.nrDef, model.okresO, XSOModel.DajLiczbeSegmentow(model.nrDef.Value, model.okresO.Value) + 1, slownik["Kategoria"].ToString()[0],
					slownik["SySlow"].ToString(), 0, 0, 0, cntrl.UprawnieniaOperatora.Login, System.DateTime.Now).Dopisz();
			}
			catch (System.Exception ex)
			{
				OknaDialogowe.DodawanieNiePowiodloSie(this, ex);
			}
			// Runs after both success and failure, so the label always shows what is stored.
			PokazSegmenty();
		}

		/// <summary>
		/// Dopisuje pod zaznaczonym węzłem (korzeń - na poziomie pierwszego segmentu) element wybrany ze słownika następnego
		/// segmentu (kod - ostatni człon klucza elementu): NrSegmPop - numer segmentu węzła nadrzędnego, AdresPop - jego adres
		/// z jego słownikiem i kodem (7 znaków).
		/// </summary>
		private void DopiszWezel()
		{
			// With nothing selected, the first top-level node becomes the parent. This requires
			// the tree to hold at least one node.
			TreeNode rodzic = drzewo.TreeView.SelectedNode ?? drzewo.TreeView.Nodes[0];
			// When the tree reports no selected element, pop stays null and the parent fields
			// written below are empty strings.
			XSODef pop = drzewo.WybranyElement == null ? null : XSODef.DajObiekt(model.okresO, model.nrDef, drzewo.WybranyElement.LpPoz);
			// The child's segment number is the parent's depth plus one. The root at Level 0 takes
			// segment 1, and a node at Level 1 takes segment 2.
			XSOModel segment = XSOModel.DajObiekt(model.nrDef.Value, model.okresO.Value, rodzic.Level + 1);
			if (segment == null)
			{
				OknaDialogowe.WarningSzablon("Model nie ma segmentu nr " + (rodzic.Level + 1) + ".", Text, this);
				return;
			}
			// Opens a search over the dictionary named by the segment's trimmed symbol. A null
			// result means no element was picked.
			IKlasaDziedzinowa element = new CntrlRefleksja(cntrl.UprawnieniaOperatora).DajObiektSzukanie(segment.sySlowSegm.Trim(), this);
			if (element == null) return;
			// Only the last member of the split key is stored as the element's code. A key with
			// three members yields its third member.
			string[] klucz = element.I_DajKlucz().Split(XKP.XKPConst.ZnakiCzlonyKluczaPSK, System.StringSplitOptions.None);
			// The number is fetched before the insert because it is passed to the constructor and
			// later used to select the new node.
			int lpPoz = XSODef.DajNumerKolejny(model.nrDef.Value, model.okresO.Value);
			try
			{
				new XSODef(model.okresO, model.nrDef, lpPoz, rodzic.Level, pop == null ? "" : pop.sySlowSegm, pop == null ? "" : pop.kodElem, segment.sySlowSegm,
					klucz[klucz.Length - 1], pop == null ? "" : UcXSOTree.AdresWezla(pop), null, null, lpPoz, 0, cntrl.UprawnieniaOperatora.Login, System.DateTime.Now).Dopisz();
			}
			catch (System.Exception ex)
			{
				OknaDialogowe.DodawanieNiePowiodloSie(this, ex);
				return;
			}
			// The tree is reloaded from storage, fully expanded, and only then asked to select the
			// new node, so the node can be found and shown wherever it sits.
			drzewo.WczytajDrzewo(model.nrDef.Value, model.okresO.Value, cntrl);
			drzewo.TreeView.ExpandAll();
			drzewo.ZaznaczWezel(lpPoz);
		}

		/// <summary>Usuwa z definicji węzeł usuwany z drzewa i węzły jego gałęzi (po potwierdzeniu).</summary>
		private void UsunWezel(object sender, XSOTreeUsuwanieElementuEventArgs e)
		{
			// CancelEvent is true for any answer other than Yes, and the method returns before any
			// record is touched.
			e.CancelEvent = OknaDialogowe.Usunac(this) != DialogResult.Yes;
			if (e.CancelEvent) return;
			try
			{
				UsunGalaz(e.UsunietyWezel);
			}
			catch (System.Exception ex)
			{
				// A failed deletion also cancels the event, so the tree is told the node is not
				// removed.
				e.CancelEvent = true;
				OknaDialogowe.UsuniecieNiePowiodloSie(this, ex);
			}
		}

		private void UsunGalaz(TreeNode n)
		{
			// Deletion is depth-first: children go before their parent. For A → B → C the order is
			// C, B, A. The Tag must be a WezelModelu, and a missing record throws inside the
			// caller's try.
			foreach (TreeNode d in n.Nodes) UsunGalaz(d);
			XSODef.DajObiekt(model.okresO, model.nrDef, ((WezelModelu)n.Tag).LpPoz).Usun();
		}

		private void Zapisz()
		{
			// The fields are set on the model before Modyfikuj. After a failure they keep the
			// typed values while the dialog stays open.
			model.nzDefSO = txtNazwa.Text.Trim();
			model.status = cmbStatus.SelectedIndex == 1 ? "S" : "R";
			try
			{
				model.Modyfikuj();
			}
			catch (System.Exception ex)
			{
				OknaDialogowe.ModyfikacjaNiePowiodlaSie(this, ex);
				return;
			}
			// DialogResult is set only after a successful write, which closes the modal dialog
			// with OK.
			DialogResult = DialogResult.OK;
		}
	}
}
