// Siatka danych nadrzędnych z rozwijanymi danymi podrzędnymi (relacja DataSet): po rozwinięciu
// wiersza pod siatką pokazuje się siatka z wierszami podrzędnymi bieżącego wiersza.
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Infra.Formy
{
	/// <summary>
	/// Siatka drzewiasta: wiersz danych nadrzędnych rozwija się (dwuklik, klawisz +, Ctrl+strzałka
	/// w prawo) w siatkę wierszy podrzędnych według relacji KolumnaRelacjiDoRozwijania.
	/// SetupColumns zgłasza się po każdym podłączeniu danych do tej siatki i do siatki podrzędnej
	/// (nadawcą jest siatka, której kolumny trzeba ustawić).
	/// </summary>
	public class C1FlexDataTree : InfraFlexGrid
	{
		private Column kolumnaRelacji;
		private string nazwaRelacji;
		private bool pozwolNaRozwijanieZwijanie = true;
		private bool rozwiniety = false;
		private readonly Panel panelPodrzednych;
		private readonly Splitter splitter;
		private C1FlexDataTree podrzedna;
		private C1FlexDataTree nadrzedna;

		/// <summary>Ustawienie kolumn po podłączeniu danych.</summary>
		public event EventHandler SetupColumns;

		public C1FlexDataTree()
		{
			DoubleClickAkceptujeOkno = false;
			panelPodrzednych = new Panel();
			panelPodrzednych.Dock = DockStyle.Bottom;
			panelPodrzednych.Height = 150;
			panelPodrzednych.Visible = false;
			splitter = new Splitter();
			splitter.Dock = DockStyle.Bottom;
			splitter.Visible = false;
			Controls.Add(splitter);
			Controls.Add(panelPodrzednych);
		}

		/// <summary>Kolumna relacji do danych podrzędnych.</summary>
		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Column KolumnaRelacjiDoRozwijania
		{
			get { return kolumnaRelacji; }
			set
			{
				kolumnaRelacji = value;
				if (value != null && !string.IsNullOrEmpty(value.Name)) nazwaRelacji = value.Name;
				if (rozwiniety) PokazPodrzedne();
			}
		}

		/// <summary>Nazwa relacji do danych podrzędnych (gdy nie ma jej kolumny w siatce).</summary>
		[DefaultValue(null)]
		public string NazwaRelacjiDoRozwijania
		{
			get { return nazwaRelacji; }
			set
			{
				nazwaRelacji = value;
				if (rozwiniety) PokazPodrzedne();
			}
		}

		/// <summary>Czy wiersze można rozwijać i zwijać.</summary>
		[DefaultValue(true)]
		public bool _PozwolNaRozwijanieZwijanie
		{
			get { return pozwolNaRozwijanieZwijanie; }
			set
			{
				pozwolNaRozwijanieZwijanie = value;
				if (!value) CollapseAll();
			}
		}

		/// <summary>Czy ostatnia kolumna wypełnia szerokość siatki.</summary>
		[DefaultValue(false)]
		public bool ExtendLastColEx
		{
			get { return ExtendLastCol; }
			set { ExtendLastCol = value; }
		}

		/// <summary>Obsługa notatek komórek (nieużywana: siatka nie ma notatek).</summary>
		[DefaultValue(null)]
		public CellNoteManager CellNoteManager { get; set; }

		/// <summary>Siatka wierszy podrzędnych (null, gdy jeszcze jej nie było).</summary>
		[Browsable(false)]
		public C1FlexDataTree SiatkaPodrzedna
		{
			get { return podrzedna; }
		}

		/// <summary>Siatka nadrzędna (dla siatki podrzędnej).</summary>
		[Browsable(false)]
		public C1FlexDataTree SiatkaNadrzedna
		{
			get { return nadrzedna; }
		}

		#region rozwijanie

		/// <summary>Czy bieżący wiersz jest rozwinięty.</summary>
		[Browsable(false)]
		public bool Rozwiniety
		{
			get { return rozwiniety; }
		}

		/// <summary>Rozwija bieżący wiersz (pokazuje jego wiersze podrzędne).</summary>
		public void Expand()
		{
			if (!pozwolNaRozwijanieZwijanie) return;
			rozwiniety = true;
			PokazPodrzedne();
		}

		/// <summary>Zwija wszystkie wiersze.</summary>
		public void CollapseAll()
		{
			rozwiniety = false;
			panelPodrzednych.Visible = false;
			splitter.Visible = false;
			if (podrzedna != null) podrzedna.CollapseAll();
		}

		private string DajNazweRelacji(DataRowView drv)
		{
			if (!string.IsNullOrEmpty(nazwaRelacji) && drv.Row.Table.ChildRelations.Contains(nazwaRelacji)) return nazwaRelacji;
			if (drv.Row.Table.ChildRelations.Count > 0) return drv.Row.Table.ChildRelations[0].RelationName;
			return null;
		}

		private void PokazPodrzedne()
		{
			if (!rozwiniety) return;
			DataRowView drv = Row >= Rows.Fixed && Row < Rows.Count ? Rows[Row].DataSource as DataRowView : null;
			string relacja = drv != null ? DajNazweRelacji(drv) : null;
			if (relacja == null)
			{
				panelPodrzednych.Visible = false;
				splitter.Visible = false;
				return;
			}
			if (podrzedna == null)
			{
				podrzedna = new C1FlexDataTree();
				podrzedna.nadrzedna = this;
				podrzedna.Dock = DockStyle.Fill;
				podrzedna.AllowEditing = AllowEditing;
				podrzedna.SetupColumns += delegate(object s, EventArgs e) { OnSetupColumns(s, e); };
				panelPodrzednych.Controls.Add(podrzedna);
			}
			podrzedna.DataSource = drv.CreateChildView(relacja);
			panelPodrzednych.Visible = true;
			splitter.Visible = true;
		}

		protected override void OnRowColChange(EventArgs e)
		{
			base.OnRowColChange(e);
			if (rozwiniety) PokazPodrzedne();
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (!pozwolNaRozwijanieZwijanie || Row < Rows.Fixed) return;
			if (rozwiniety) CollapseAll();
			else Expand();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (pozwolNaRozwijanieZwijanie && (e.KeyCode == Keys.Add || e.Control && e.KeyCode == Keys.Right))
			{
				Expand();
				e.Handled = true;
				return;
			}
			if (pozwolNaRozwijanieZwijanie && (e.KeyCode == Keys.Subtract || e.Control && e.KeyCode == Keys.Left))
			{
				CollapseAll();
				e.Handled = true;
				return;
			}
			base.OnKeyDown(e);
		}

		#endregion

		#region dane

		protected override void OnAfterDataRefresh(ListChangedEventArgs e)
		{
			base.OnAfterDataRefresh(e);
			// kolumny relacji (typu IBindingList) niosą wiersze podrzędne: siatka ich nie pokazuje, lecz je rozwija
			if (e.ListChangedType == ListChangedType.Reset)
				for (int i = Cols.Fixed; i < Cols.Count; i++)
					if (Cols[i].DataType == typeof(IBindingList)) Cols[i].Visible = false;
			// siatka podrzędna przekazuje zgłoszenie do nadrzędnej (jej SetupColumns obsługuje okno)
			if (e.ListChangedType == ListChangedType.Reset) OnSetupColumns(this, EventArgs.Empty);
			if (rozwiniety) PokazPodrzedne();
		}

		/// <summary>Zgłasza SetupColumns dla podanej siatki.</summary>
		protected virtual void OnSetupColumns(object siatka, EventArgs e)
		{
			if (SetupColumns != null) SetupColumns(siatka, e);
		}

		/// <summary>
		/// Wiersz danych zaznaczony w siatce podrzędnej (gdy ma ona fokus albo wiersz), a w przeciwnym
		/// razie w tej siatce.
		/// </summary>
		public DataRow _SelectedRow()
		{
			if (podrzedna != null && panelPodrzednych.Visible && podrzedna.ContainsFocus)
			{
				DataRow r = podrzedna._SelectedRow();
				if (r != null) return r;
			}
			return _BiezacyRekord;
		}

		/// <summary>
		/// Zapamiętuje pozycję siatki według kolumn klucza, z informacją o rozwinięciu.
		/// </summary>
		public PozycjaSiatki _DajPozycjeSiatki(bool zachowajRozwiniecie, bool zachowajKolumne, string[] kolumnyKlucza)
		{
			PozycjaSiatki p = _DajPozycjeSiatki(kolumnyKlucza);
			p.Rozwiniety = zachowajRozwiniecie && rozwiniety;
			if (!zachowajKolumne) p.Kolumna = -1;
			return p;
		}

		/// <summary>Wraca na zapamiętany rekord i przywraca rozwinięcie.</summary>
		public new void _PrzywrocPozycjeSiatki(PozycjaSiatki pozycja)
		{
			base._PrzywrocPozycjeSiatki(pozycja);
			if (pozycja != null && pozycja.Rozwiniety) Expand();
		}

		#endregion
	}
}
