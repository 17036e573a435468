// Okno wyboru modelu struktury organizacyjnej kadr (z segmentem stanowisk) do planowania zatrudnienia
// (CntrlKPPlanowanieEtatow.PokazPlanowanieEtatowNKP). Brakowało w częściach: członkowie z wywołań kontrolera.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.XInfra;

namespace Infra.KP.StrukturyOrganizacyjne
{
	/// <summary>Wybór modelu struktury do planowania etatów.</summary>
	public class FrmKPPlanowanieEtatowWyborModelu : Form
	{
		private readonly CntrlKPPlanowanieEtatow cntrl;
		/// <summary>
		/// Filled in the Load handler; the grid is bound to its XSOUser table.
		/// </summary>
		private readonly DSXSOUserMod ds = new DSXSOUserMod();
		/// <summary>
		/// Read-only, with a single full-row selection, so CurrentRow points to at most one model
		/// for Planuj.
		/// </summary>
		private readonly DataGridView siatka = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, Name = "siatka" };

		public FrmKPPlanowanieEtatowWyborModelu(Uprawnienia upr, CntrlKPPlanowanieEtatow cntrl)
		{
			this.cntrl = cntrl;
			Text = "Planowanie zatrudnienia - wybór modelu struktury";
			Width = 640; Height = 360;
			Controls.Add(siatka);
			FlowLayoutPanel pasek = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
			Button zamknij = new Button { Text = "Zamknij", AutoSize = true };
			Button planuj = new Button { Text = "Planowanie", AutoSize = true };
			zamknij.Click += delegate { Close(); };
			planuj.Click += delegate { Planuj(); };
			// A double-click on a cell does the same as the Planowanie button and acts on the
			// current row.
			siatka.CellDoubleClick += delegate { Planuj(); };
			pasek.Controls.Add(zamknij); pasek.Controls.Add(planuj);
			Controls.Add(pasek);
			Load += delegate
			{
				// Loads the models for the company's current period when the form is first shown,
				// not in the constructor.
				cntrl.DajModeleNKPzXSS(CntrlXOkresy.okresFirmy.okresO, ds);
				// nagłówki jak w liście modeli (FrmXSOUserWykaz)
				Infra.Formy.SiatkaDanych.PokazujKolumny(siatka, new[] { "NrDef", "NzDefSO", "TypSlownie", "StatusSlownie" }, new[] { "Nr", "Nazwa modelu", "Typ", "Status" });
				siatka.DataSource = new BindingSource(ds, ds.XSOUser.TableName);
			};
		}

		/// <summary>Planowanie etatów modelu wiersza bieżącego.</summary>
		private void Planuj()
		{
			// With no current row, or a row not bound to a DataRowView, nothing happens.
			DataRowView v = siatka.CurrentRow == null ? null : siatka.CurrentRow.DataBoundItem as DataRowView;
			if (v == null) return;
			DSXSOUserMod.XSOUserRow r = (DSXSOUserMod.XSOUserRow)v.Row;
			// Passes the selected row's own period and model number, and this form as the owner of
			// the planning window.
			cntrl.PlanowanieEtatow(r.OkresO, r.NrDef, this);
		}
	}
}
