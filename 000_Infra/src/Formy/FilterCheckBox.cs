// Pole wyboru "Filtr" włączające i wyłączające wiersz filtra wskazanej siatki (InfraFlexGrid
// albo siatki C1TrueDBGrid, np. InfraTrueDbGrid).
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infra.Formy
{
	/// <summary>
	/// Zaznaczenie pokazuje wiersz filtra siatki Grid, odznaczenie go chowa (i zdejmuje filtr).
	/// </summary>
	public class FilterCheckBox : CheckBox
	{
		private Control grid;

		/// <summary>Siatka (InfraFlexGrid albo C1TrueDBGrid), której wiersz filtra przełącza pole.</summary>
		[DefaultValue(null)]
		public Control Grid
		{
			get { return grid; }
			set
			{
				grid = value;
				if (grid != null && !DesignMode) UstawWierszFiltra(Checked);
			}
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			if (grid != null && !DesignMode) UstawWierszFiltra(Checked);
			base.OnCheckedChanged(e);
		}

		private void UstawWierszFiltra(bool widoczny)
		{
			InfraFlexGrid flex = grid as InfraFlexGrid;
			if (flex != null)
			{
				flex._WidocznyWierszFiltra = widoczny;
				return;
			}
			C1.Win.C1TrueDBGrid.C1TrueDBGrid tdb = grid as C1.Win.C1TrueDBGrid.C1TrueDBGrid;
			if (tdb != null) tdb.FilterBar = widoczny;
		}
	}
}
