// Notatki komórek siatki: po najechaniu myszą na komórkę wskazanej kolumny siatka pokazuje
// w dymku tekst z innego pola danych tego samego wiersza (np. pełny opis przy skrócie).
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Infra.Formy
{
	/// <summary>
	/// Notatki komórek kolumny siatki: tekst notatki pochodzi z pola danych kolumnaNotatki
	/// wiersza, pokazuje się przy komórkach kolumny kolumnaSiatki.
	/// </summary>
	public class CellNoteManager : IDisposable
	{
		private readonly C1FlexGrid siatka;
		private readonly string kolumnaNotatki;
		private readonly string kolumnaSiatki;
		private readonly ToolTip dymek = new ToolTip();
		private int ostatniWiersz = -1;
		private int ostatniaKolumna = -1;
		private bool pokazPusteNotatki = true;

		/// <summary>
		/// Notatki z pola kolumnaNotatki przy komórkach kolumny kolumnaSiatki.
		/// </summary>
		public CellNoteManager(C1FlexGrid siatka, string kolumnaNotatki, string kolumnaSiatki)
		{
			if (siatka == null) throw new ArgumentNullException("siatka");
			this.siatka = siatka;
			this.kolumnaNotatki = kolumnaNotatki;
			this.kolumnaSiatki = kolumnaSiatki;
			dymek.AutoPopDelay = 15000;
			dymek.InitialDelay = 300;
			siatka.MouseMove += Siatka_MouseMove;
			siatka.MouseLeave += Siatka_MouseLeave;
		}

		/// <summary>Czy pokazywać dymek, gdy notatka jest pusta.</summary>
		[DefaultValue(true)]
		public bool PokazPusteNotatki
		{
			get { return pokazPusteNotatki; }
			set { pokazPusteNotatki = value; }
		}

		/// <summary>Tekst notatki komórki (null, gdy komórka nie ma notatki).</summary>
		public string DajNotatke(int wiersz, int kolumna)
		{
			if (wiersz < siatka.Rows.Fixed || wiersz >= siatka.Rows.Count || kolumna < 0 || kolumna >= siatka.Cols.Count) return null;
			if (!string.Equals(siatka.Cols[kolumna].Name, kolumnaSiatki, StringComparison.OrdinalIgnoreCase)) return null;
			object element = siatka.Rows[wiersz].DataSource;
			object v = null;
			DataRowView drv = element as DataRowView;
			if (drv != null)
			{
				if (drv.Row.Table.Columns.Contains(kolumnaNotatki)) v = drv[kolumnaNotatki];
			}
			else if (element != null)
			{
				PropertyDescriptor pd = TypeDescriptor.GetProperties(element).Find(kolumnaNotatki, true);
				if (pd != null) v = pd.GetValue(element);
			}
			else if (siatka.Cols.IndexOf(kolumnaNotatki) >= 0)
			{
				v = siatka[wiersz, kolumnaNotatki];
			}
			return v == null || v == DBNull.Value ? "" : v.ToString();
		}

		private void Siatka_MouseMove(object sender, MouseEventArgs e)
		{
			HitTestInfo hti = siatka.HitTest();
			if (hti.Row == ostatniWiersz && hti.Column == ostatniaKolumna) return;
			ostatniWiersz = hti.Row;
			ostatniaKolumna = hti.Column;
			string notatka = DajNotatke(hti.Row, hti.Column);
			if (notatka == null || notatka.Length == 0 && !pokazPusteNotatki)
			{
				dymek.Hide(siatka);
				return;
			}
			dymek.Show(notatka.Length == 0 ? " " : notatka, siatka, siatka.PointToClient(Cursor.Position).X + 12, siatka.PointToClient(Cursor.Position).Y + 16, dymek.AutoPopDelay);
		}

		private void Siatka_MouseLeave(object sender, EventArgs e)
		{
			ostatniWiersz = ostatniaKolumna = -1;
			dymek.Hide(siatka);
		}

		public void Dispose()
		{
			siatka.MouseMove -= Siatka_MouseMove;
			siatka.MouseLeave -= Siatka_MouseLeave;
			dymek.Dispose();
		}
	}
}
