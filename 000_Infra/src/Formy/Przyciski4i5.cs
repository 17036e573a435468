// Zestawy przycisków okien słownikowych: OK, Dopisz, Zmień, Usuń (InfraForm4Buttons) oraz
// dodatkowo Drukuj (InfraForm5Buttons); zdarzenia kliknięć i widoczność przycisku OK.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infra.Formy
{
	/// <summary>
	/// Pasek przycisków: OK, Dopisz, Zmień, Usuń ułożonych od prawej.
	/// </summary>
	public class InfraForm4Buttons : UserControl
	{
		private readonly FlowLayoutPanel panel;
		private readonly Button btnOk;
		private readonly Button btnDopisz;
		private readonly Button btnZmien;
		private readonly Button btnUsun;

		/// <summary>Kliknięcie OK.</summary>
		public event EventHandler OkClick;
		/// <summary>Kliknięcie Dopisz.</summary>
		public event EventHandler DopiszClick;
		/// <summary>Kliknięcie Zmień.</summary>
		public event EventHandler ZmienClick;
		/// <summary>Kliknięcie Usuń.</summary>
		public event EventHandler UsunClick;

		public InfraForm4Buttons()
		{
			panel = new FlowLayoutPanel();
			panel.Dock = DockStyle.Fill;
			panel.FlowDirection = FlowDirection.RightToLeft;
			panel.WrapContents = false;
			panel.Margin = new Padding(0);
			panel.Padding = new Padding(0);
			btnOk = NowyPrzycisk("&OK", delegate { if (OkClick != null) OkClick(this, EventArgs.Empty); });
			btnUsun = NowyPrzycisk("&Usuń", delegate { if (UsunClick != null) UsunClick(this, EventArgs.Empty); });
			btnZmien = NowyPrzycisk("&Zmień", delegate { if (ZmienClick != null) ZmienClick(this, EventArgs.Empty); });
			btnDopisz = NowyPrzycisk("&Dopisz", delegate { if (DopiszClick != null) DopiszClick(this, EventArgs.Empty); });
			btnOk.DialogResult = DialogResult.OK;
			btnOk.Visible = false;
			DodajPrzyciski(panel);
			Controls.Add(panel);
			Size = new Size(279, 24);
		}

		/// <summary>Układa przyciski w panelu (od prawej).</summary>
		protected virtual void DodajPrzyciski(FlowLayoutPanel p)
		{
			p.Controls.Add(btnOk);
			p.Controls.Add(btnUsun);
			p.Controls.Add(btnZmien);
			p.Controls.Add(btnDopisz);
		}

		/// <summary>Tworzy przycisk paska.</summary>
		protected Button NowyPrzycisk(string tekst, EventHandler klik)
		{
			Button b = new Button();
			b.Text = tekst;
			b.Size = new Size(66, 23);
			b.Margin = new Padding(1, 0, 1, 0);
			b.UseVisualStyleBackColor = true;
			b.Click += klik;
			return b;
		}

		/// <summary>Czy przycisk OK jest widoczny.</summary>
		[DefaultValue(false)]
		public bool BtnOkVisible
		{
			get { return btnOk.Visible; }
			set { btnOk.Visible = value; }
		}

		/// <summary>Ukrywa przycisk OK.</summary>
		public void _UkryjOK()
		{
			btnOk.Visible = false;
		}

		[Browsable(false)]
		public Button BtnOk { get { return btnOk; } }

		[Browsable(false)]
		public Button BtnDopisz { get { return btnDopisz; } }

		[Browsable(false)]
		public Button BtnZmien { get { return btnZmien; } }

		[Browsable(false)]
		public Button BtnUsun { get { return btnUsun; } }
	}

	/// <summary>
	/// Pasek przycisków: OK, Dopisz, Zmień, Usuń i Drukuj.
	/// </summary>
	public class InfraForm5Buttons : InfraForm4Buttons
	{
		private Button btnDrukuj;

		/// <summary>Kliknięcie Drukuj.</summary>
		public event EventHandler DrukujClick;

		public InfraForm5Buttons()
		{
			Size = new Size(399, 23);
		}

		protected override void DodajPrzyciski(FlowLayoutPanel p)
		{
			btnDrukuj = NowyPrzycisk("Dru&kuj", delegate { if (DrukujClick != null) DrukujClick(this, EventArgs.Empty); });
			p.Controls.Add(btnDrukuj);
			base.DodajPrzyciski(p);
		}

		[Browsable(false)]
		public Button BtnDrukuj { get { return btnDrukuj; } }
	}

	/// <summary>
	/// Pasek nawigacji po BindingSource formularzy Infra (przyciski ustawiane w projektancie).
	/// </summary>
	public class InfraBindingNavigator : BindingNavigator
	{
		public InfraBindingNavigator() : base(false)
		{
		}

		public InfraBindingNavigator(IContainer container) : base(container)
		{
		}

		public InfraBindingNavigator(BindingSource bindingSource) : base(bindingSource)
		{
		}
	}
}
