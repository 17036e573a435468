// Okno danych osoby w kontekście wybranych osób (KontekstWybranychOsob): pasek nawigacji po osobach
// kontekstu, nagłówek z numerem, nazwiskiem i imionami wybranej osoby, panel formularza okna
// pochodnego. Okno rejestruje się w kontekście i dostaje od niego zdarzenia zmian (ZmianaOsoby, ...).
// Brakowało w częściach: członkowie z okien pochodnych i kontekstu.
using System;
using System.Windows.Forms;
using Infra.Formy;
using Infra.KP.Wspolne.Model;
using Infra.XInfra.XKP;

namespace Infra.KP.Wspolne.Widok
{
	/// <summary>Bazowe okno danych osoby w kontekście wybranych osób.</summary>
	public class FrmDaneWKontekscie : Form
	{
		/// <summary>Kontekst wybranych osób okna (null w oknie z konstruktora bez kontekstu).</summary>
		protected KontekstWybranychOsob zf;
		/// <summary>Ustawiane przez okno pochodne po wczytaniu danych (Load).</summary>
		protected bool formaZaladowana;

		protected ToolStripContainer toolStripContainer;
		protected BindingNavigator bindingNavigator;
		protected BindingSource bdsWybraneOsoby;
		protected InfraWordExcelToolStrip infraWordExcelToolStrip;
		protected Panel panelFormularz;
		protected Panel panelNazwiskoImiona;
		protected GroupBox groupNazwiskoImiona;
		protected Label labelNrEwid, labelNazwisko, labelImiona;
		protected TextBox txtNrEwid, txtNazwisko, txtImie1, txtImie2;
		protected InfraFormExtender infraFormExtender;

		public FrmDaneWKontekscie()
		{
			toolStripContainer = new ToolStripContainer { Dock = DockStyle.Fill };
			bdsWybraneOsoby = new BindingSource();
			bindingNavigator = new BindingNavigator(true) { BindingSource = bdsWybraneOsoby, Dock = DockStyle.None };
			infraWordExcelToolStrip = new InfraWordExcelToolStrip { Dock = DockStyle.None };
			infraWordExcelToolStrip.RefreshClick += new InfraWordExcelToolStrip.ToolStripButtonClick(infraWordExcelToolStrip_RefreshClick);
			toolStripContainer.TopToolStripPanel.Controls.Add(infraWordExcelToolStrip);
			toolStripContainer.TopToolStripPanel.Controls.Add(bindingNavigator);
			panelFormularz = new Panel { Dock = DockStyle.Fill };
			panelNazwiskoImiona = new Panel { Dock = DockStyle.Top, Height = 100 };
			groupNazwiskoImiona = new GroupBox { Dock = DockStyle.Fill, Text = "Osoba" };
			// trzy wiersze jak nagłówek osoby okna wybranej osoby (OknoWybranaOsobaXKOP); karty stawiają swoje pola od x=542
			labelNrEwid = new Label { Text = "Nr ewid.", Left = 13, Top = 24, AutoSize = true };
			txtNrEwid = new TextBox { Left = 105, Top = 21, Width = 100, ReadOnly = true };
			labelNazwisko = new Label { Text = "Nazwisko", Left = 13, Top = 49, AutoSize = true };
			txtNazwisko = new TextBox { Left = 105, Top = 45, Width = 396, ReadOnly = true };
			labelImiona = new Label { Text = "Imiona", Left = 13, Top = 74, AutoSize = true };
			txtImie1 = new TextBox { Left = 105, Top = 71, Width = 195, ReadOnly = true };
			txtImie2 = new TextBox { Left = 306, Top = 71, Width = 195, ReadOnly = true };
			infraFormExtender = new InfraFormExtender { Visible = false };
			groupNazwiskoImiona.Controls.AddRange(new Control[] { labelNrEwid, txtNrEwid, labelNazwisko, txtNazwisko, labelImiona, txtImie1, txtImie2, infraFormExtender });
			panelNazwiskoImiona.Controls.Add(groupNazwiskoImiona);
			toolStripContainer.ContentPanel.Controls.Add(panelFormularz);
			toolStripContainer.ContentPanel.Controls.Add(panelNazwiskoImiona);
			ClientSize = new System.Drawing.Size(680, 460);
			Controls.Add(toolStripContainer);
			// Karta pokazana z okna wyboru zaraz po oknie warunków początkowych daje się aktywować nad nim (Mono).
			Load += delegate { OknaModalne.Przywroc(); };
			bdsWybraneOsoby.CurrentChanged += delegate
			{
				if (zf != null && bdsWybraneOsoby.Position >= 0) zf.WybranaOsobaIndex = bdsWybraneOsoby.Position;
			};
		}

		/// <summary>Okno w kontekście: rejestruje się w nim (do zamknięcia okna) i nawiguje po jego osobach.</summary>
		public FrmDaneWKontekscie(KontekstWybranychOsob kontekst) : this()
		{
			zf = kontekst;
			zf.DodajFormeDoKontekstu(this);
			FormClosed += delegate { zf.UsunFormeZKontekstu(this); };
			bdsWybraneOsoby.DataSource = zf.ListaWybranychOsob;
			if (zf.WybranaOsobaIndex >= 0) bdsWybraneOsoby.Position = zf.WybranaOsobaIndex;
			PokazOsobe();
		}

		/// <summary>Numer, nazwisko i imiona wybranej osoby kontekstu w nagłówku okna (kartoteka XKOP rejestru osób KP).</summary>
		private void PokazOsobe()
		{
			IKluczXKOP osoba = zf == null ? null : zf.WybranaOsoba;
			XKOP xkop = osoba == null ? null : XKOP.DajObiekt(XKPConst.SymbolXNagObEw, osoba.NrEwid);
			txtNrEwid.Text = osoba == null ? "" : osoba.NrEwid.ToString();
			txtNazwisko.Text = xkop == null ? "" : xkop.nazwisko;
			txtImie1.Text = xkop == null ? "" : xkop.imie1;
			txtImie2.Text = xkop == null ? "" : xkop.imie2;
		}

		/// <summary>Zmiana listy osób kontekstu: nawigacja po nowej liście.</summary>
		public virtual void ZmianaListyOsob()
		{
			bdsWybraneOsoby.DataSource = zf.ListaWybranychOsob;
		}

		/// <summary>Zmiana wybranej osoby kontekstu: pozycja nawigacji i nagłówek osoby.</summary>
		public virtual void ZmianaOsoby()
		{
			if (zf.WybranaOsobaIndex >= 0 && bdsWybraneOsoby.Position != zf.WybranaOsobaIndex) bdsWybraneOsoby.Position = zf.WybranaOsobaIndex;
			PokazOsobe();
		}

		/// <summary>Zmiana danych wybranej osoby: nagłówek osoby.</summary>
		public virtual void ZmianaDanychOsoby()
		{
			PokazOsobe();
		}

		public virtual void ZmianaUmowy() { }

		public virtual void ZmianaDanychUmowy() { }

		/// <summary>Odśwież paska: okno pochodne wczytuje dane na nowo.</summary>
		protected virtual void infraWordExcelToolStrip_RefreshClick(EventArgs args, object sender) { }

		private Label lblOperDataCzas;

		/// <summary>Pokazuje operatora i czas ostatniej zmiany bieżących danych okna (pasek u dołu okna).</summary>
		protected void PokazOperDataCzas(string oper, DateTime dataCzas)
		{
			DajLabelOperDataCzas().Text = "Zmienił: " + oper + "  " + dataCzas.ToString("yyyy-MM-dd HH:mm");
		}

		/// <summary>Czyści informację o operatorze i czasie zmiany (brak bieżących danych).</summary>
		protected void PokazOperDataCzasBrak()
		{
			DajLabelOperDataCzas().Text = "";
		}

		private Label DajLabelOperDataCzas()
		{
			if (lblOperDataCzas == null)
			{
				lblOperDataCzas = new Label { Dock = DockStyle.Bottom, Height = 18, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
				toolStripContainer.ContentPanel.Controls.Add(lblOperDataCzas);
			}
			return lblOperDataCzas;
		}
	}
}
