// FrmMiastaPodobne: asked by the town edit window (FrmXSlMiastDM) before a town is added whose name key
// already stands in the country: lists the towns of that country with the same name key and asks whether
// to add the new one anyway; ShowDialog answers true (add) or false (give up).
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Infra.XInfra
{
	/// <summary>Miejscowości o podobnej nazwie.</summary>
	public class FrmMiastaPodobne : Form
	{
		public FrmMiastaPodobne(XSlMiast nowe)
		{
			Text = "Miejscowości o podobnej nazwie - " + nowe.nMiasta;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(520, 300);
			DataSet ds = new DataSet();
			XSlMiast.DajWszystkoDoKontrolki(ds, nowe.syKraj);
			DataView podobne = new DataView(ds.Tables["XSlMiast"]);
			podobne.RowFilter = "NazwaKlucz='" + (nowe.nazwaKlucz ?? "").Replace("'", "''") + "'";
			DataGridView siatka = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, DataSource = podobne, AllowUserToAddRows = false };
			Infra.Formy.SiatkaDanych.PokazujKolumny(siatka, new[] { "nrMiasta", "nMiasta", "syKraj" }, new[] { "Nr", "Miejscowość", "Kraj" });
			Label pytanie = new Label { Dock = DockStyle.Top, Height = 34, Text = "W słowniku są już miejscowości o tej nazwie. Dopisać nową miejscowość?" };
			FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
			Button nie = new Button { Text = "Nie", DialogResult = DialogResult.No };
			Button tak = new Button { Text = "Dopisz", DialogResult = DialogResult.Yes };
			przyciski.Controls.Add(nie);
			przyciski.Controls.Add(tak);
			CancelButton = nie;
			Controls.Add(siatka);
			Controls.Add(pytanie);
			Controls.Add(przyciski);
		}

		/// <summary>Pokazuje okno; true - dopisać mimo podobnych.</summary>
		public new bool ShowDialog(IWin32Window oknoRodzica)
		{
			return base.ShowDialog(oknoRodzica) == DialogResult.Yes;
		}
	}
}
