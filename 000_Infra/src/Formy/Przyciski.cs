// Przyciski formularzy Infra: przycisk z rozwijaną listą poleceń (DropDownButton), przycisk
// słownikowy (SlButton) i pole wyboru z trybem tylko do odczytu (InfraCheckBox).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infra.Formy
{
	/// <summary>
	/// Argumenty wyboru polecenia z DropDownButton: numer polecenia w Commands.
	/// </summary>
	public class DropDownClickEventArgs : EventArgs
	{
		private readonly int akcja;

		public DropDownClickEventArgs(int akcja)
		{
			this.akcja = akcja;
		}

		/// <summary>Indeks wybranego polecenia w DropDownButton.Commands.</summary>
		public int Akcja
		{
			get { return akcja; }
		}
	}

	/// <summary>
	/// Przycisk z menu poleceń: kliknięcie rozwija menu z poleceniami Commands (albo, gdy
	/// ZawszeRozwijajMenu jest false i ustawiono AkcjaDomyslna, od razu wykonuje to polecenie).
	/// Wybór polecenia zgłasza CommandClick.
	/// </summary>
	public class DropDownButton : Button
	{
		/// <summary>Wybór polecenia z menu przycisku.</summary>
		public delegate void DropDownClick(object sender, DropDownClickEventArgs args);

		/// <summary>Wybrano polecenie.</summary>
		public event DropDownClick CommandClick;

		private string[] commands = new string[0];
		private bool zawszeRozwijajMenu = false;
		private int akcjaDomyslna = -1;
		private ContextMenuStrip splitMenuStrip;
		private readonly ContextMenuStrip menuPolecen = new ContextMenuStrip();

		/// <summary>Polecenia menu.</summary>
		public string[] Commands
		{
			get { return commands; }
			set { commands = value ?? new string[0]; }
		}

		/// <summary>Napis przycisku.</summary>
		[DefaultValue("")]
		public string ButtonText
		{
			get { return Text; }
			set { Text = value; }
		}

		/// <summary>Czy kliknięcie zawsze rozwija menu (a nie wykonuje akcji domyślnej).</summary>
		[DefaultValue(false)]
		public bool ZawszeRozwijajMenu
		{
			get { return zawszeRozwijajMenu; }
			set { zawszeRozwijajMenu = value; }
		}

		/// <summary>Polecenie wykonywane kliknięciem, gdy menu nie musi się rozwijać (-1: brak).</summary>
		[DefaultValue(-1)]
		public int AkcjaDomyslna
		{
			get { return akcjaDomyslna; }
			set { akcjaDomyslna = value; }
		}

		/// <summary>Własne menu pokazywane zamiast menu z Commands.</summary>
		[DefaultValue(null)]
		public ContextMenuStrip SplitMenuStrip
		{
			get { return splitMenuStrip; }
			set { splitMenuStrip = value; }
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (!zawszeRozwijajMenu && akcjaDomyslna >= 0 && akcjaDomyslna < commands.Length)
			{
				ZglosPolecenie(akcjaDomyslna);
				return;
			}
			PokazMenu();
		}

		/// <summary>
		/// Rozwija menu pod przyciskiem.
		/// </summary>
		public void PokazMenu()
		{
			ContextMenuStrip menu = splitMenuStrip;
			if (menu == null || menu.Items.Count == 0)
			{
				menuPolecen.Items.Clear();
				for (int i = 0; i < commands.Length; i++)
				{
					ToolStripItem item = menuPolecen.Items.Add(commands[i]);
					item.Tag = i;
					item.Click += Polecenie_Click;
				}
				menu = menuPolecen;
			}
			else
			{
				for (int i = 0; i < menu.Items.Count; i++)
				{
					menu.Items[i].Click -= Polecenie_Click;
					if (menu.Items[i].Tag == null) menu.Items[i].Tag = i;
					menu.Items[i].Click += Polecenie_Click;
				}
			}
			if (menu.Items.Count > 0) menu.Show(this, new Point(0, Height));
		}

		private void Polecenie_Click(object sender, EventArgs e)
		{
			ToolStripItem item = (ToolStripItem)sender;
			int akcja = item.Tag is int ? (int)item.Tag : item.Owner.Items.IndexOf(item);
			ZglosPolecenie(akcja);
		}

		private void ZglosPolecenie(int akcja)
		{
			if (CommandClick != null) CommandClick(this, new DropDownClickEventArgs(akcja));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) menuPolecen.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Rodzaj przycisku SlButton.
	/// </summary>
	public enum Rodzaj
	{
		/// <summary>Zwykły przycisk: przejście z pola uruchamia walidację.</summary>
		PrzyciskZwykly,
		/// <summary>Przycisk szczególny (np. Anuluj): nie uruchamia walidacji pól.</summary>
		PrzyciskSzczegolny
	}

	/// <summary>
	/// Przycisk okien słownikowych.
	/// </summary>
	public class SlButton : Button
	{
		private Rodzaj rodzajKlawisza = Rodzaj.PrzyciskZwykly;

		/// <summary>
		/// Rodzaj przycisku; przycisk szczególny nie uruchamia walidacji pól przy przejściu na niego.
		/// </summary>
		[DefaultValue(Rodzaj.PrzyciskZwykly)]
		public Rodzaj RodzajKlawisza
		{
			get { return rodzajKlawisza; }
			set
			{
				rodzajKlawisza = value;
				CausesValidation = value != Rodzaj.PrzyciskSzczegolny;
			}
		}
	}

	/// <summary>
	/// Pole wyboru z trybem tylko do odczytu (nie zmienia stanu po kliknięciu ani klawiszem).
	/// </summary>
	public class InfraCheckBox : CheckBox
	{
		private bool readOnly = false;
		private string nazwaPola = "";

		/// <summary>Tylko do odczytu.</summary>
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return readOnly; }
			set
			{
				readOnly = value;
				AutoCheck = !value;
			}
		}

		/// <summary>Nazwa pola w komunikatach.</summary>
		[DefaultValue("")]
		public string _NazwaPola
		{
			get { return nazwaPola; }
			set { nazwaPola = value ?? ""; }
		}
	}
}
