// Rozszerzenie formularza: rejestr kontrolek do walidacji każdego formularza, walidacja
// formularza (lista błędów), obsługa klawiszy Enter/Esc i przycisków OK/Anuluj.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Infra.Formy
{
	/// <summary>
	/// Kontrolka kładziona na formularzu: wyświetla pierwszy błąd ostatniej walidacji, a po
	/// ExtendForm obsługuje klawisze formularza (Enter przechodzi do następnego pola, Esc zamyka).
	/// Statyczne DodajDoListy/UsunZListy/Validate prowadzą rejestr kontrolek do walidacji
	/// każdego formularza.
	/// </summary>
	[ToolboxItem(true)]
	public class InfraFormExtender : Label
	{
		private static readonly Dictionary<Form, List<IKontrolkaDoWalidacji>> listy =
			new Dictionary<Form, List<IKontrolkaDoWalidacji>>();

		private bool supressKeyEvents = false;
		// Esc wciśnięty w tym oknie: puszczenie Esc zamkniętego nim dialogu trafia do okna pod nim i go nie zamyka.
		private bool escWcisniety = false;
		private Form rozszerzonaForma = null;

		public InfraFormExtender()
		{
			this.TabStop = false;
			this.ForeColor = Color.Red;
			this.AutoEllipsis = true;
			this.Visible = false;
		}

		/// <summary>Pole widać tylko z komunikatem: puste nie zasłania kontrolek, na których leży.</summary>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Visible = Text.Length > 0;
		}

		public InfraFormExtender(IContainer container) : this()
		{
			if (container != null) container.Add(this);
		}

		/// <summary>
		/// Gdy true, formularz nie reaguje na Enter i Esc (np. okno osadzone w innym oknie albo
		/// z własną obsługą Esc).
		/// </summary>
		[DefaultValue(false)]
		public bool SupressKeyEvents
		{
			get { return supressKeyEvents; }
			set { supressKeyEvents = value; }
		}

		#region rejestr kontrolek do walidacji

		/// <summary>
		/// Dopisuje kontrolkę do listy walidowanych kontrolek formularza (raz).
		/// </summary>
		public static void DodajDoListy(IKontrolkaDoWalidacji kontrolka, Form form)
		{
			if (kontrolka == null || form == null) return;
			List<IKontrolkaDoWalidacji> lista;
			if (!listy.TryGetValue(form, out lista))
			{
				lista = new List<IKontrolkaDoWalidacji>();
				listy.Add(form, lista);
				form.Disposed += Form_Disposed;
			}
			if (!lista.Contains(kontrolka)) lista.Add(kontrolka);
		}

		/// <summary>
		/// Usuwa kontrolkę z listy formularza; bez formularza (null) z list wszystkich formularzy.
		/// </summary>
		public static void UsunZListy(IKontrolkaDoWalidacji kontrolka, Form form)
		{
			if (kontrolka == null) return;
			if (form != null)
			{
				List<IKontrolkaDoWalidacji> lista;
				if (listy.TryGetValue(form, out lista)) lista.Remove(kontrolka);
			}
			else
			{
				foreach (List<IKontrolkaDoWalidacji> lista in listy.Values) lista.Remove(kontrolka);
			}
		}

		private static void Form_Disposed(object sender, EventArgs e)
		{
			Form form = sender as Form;
			if (form != null) listy.Remove(form);
		}

		/// <summary>
		/// Kontrolki zarejestrowane na formularzu.
		/// </summary>
		public static IKontrolkaDoWalidacji[] DajListe(Form form)
		{
			List<IKontrolkaDoWalidacji> lista;
			if (form == null || !listy.TryGetValue(form, out lista)) return new IKontrolkaDoWalidacji[0];
			return lista.ToArray();
		}

		#endregion

		#region walidacja

		/// <summary>
		/// Waliduje zarejestrowane kontrolki formularza leżące w podanym kontenerze (formularzu
		/// lub jego części), widoczne i dostępne. Przy błędach pokazuje ich listę, ustawia kursor
		/// na pierwszym błędnym polu i zwraca false.
		/// </summary>
		public static bool Validate(Control kontener)
		{
			if (kontener == null) return true;
			Form form = kontener as Form ?? kontener.FindForm();
			if (form == null) return true;

			List<string> bledy = new List<string>();
			Control pierwszyBledny = null;
			foreach (IKontrolkaDoWalidacji k in DajListe(form))
			{
				Control kontrolka = DajKontrolke(k);
				if (kontrolka != null)
				{
					if (kontrolka.IsDisposed) continue;
					if (kontrolka != kontener && !kontener.Contains(kontrolka)) continue;
					if (!CzyWidocznaIDostepna(kontrolka, form)) continue;
				}
				else if (!(k is WalidacjaFormy) && kontener != form)
				{
					continue;
				}

				if (!k._IsOk())
				{
					bledy.Add(k._GetDialogBoxErrorMessage());
					if (pierwszyBledny == null) pierwszyBledny = kontrolka;
				}
			}

			InfraFormExtender ext = ZnajdzExtender(form);
			if (bledy.Count == 0)
			{
				if (ext != null) ext.Text = "";
				return true;
			}

			if (ext != null) ext.Text = bledy[0];
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("Proszę poprawić następujące pola:");
			sb.AppendLine();
			foreach (string b in bledy) sb.AppendLine(b);
			Infra.Standardy.OknaDialogowe.WarningSzablon(sb.ToString(), "Błędne dane", form);

			if (pierwszyBledny != null && pierwszyBledny.CanSelect) pierwszyBledny.Select();
			return false;
		}

		/// <summary>
		/// Waliduje formularz, na którym leży kontrolka.
		/// </summary>
		public bool Validate()
		{
			Form form = rozszerzonaForma ?? FindForm();
			return Validate(form);
		}

		private static Control DajKontrolke(IKontrolkaDoWalidacji k)
		{
			Control c = k as Control;
			if (c != null) return c;
			KomponentDoWalidacji komp = k as KomponentDoWalidacji;
			if (komp != null) return komp._Kontrolka;
			return null;
		}

		/// <summary>
		/// Kontrolka i wszyscy jej rodzice aż do formularza są widoczni i dostępni. Kontrolki na
		/// niewybranych zakładkach liczą się jako widoczne.
		/// </summary>
		private static bool CzyWidocznaIDostepna(Control kontrolka, Form form)
		{
			for (Control c = kontrolka; c != null && c != form; c = c.Parent)
			{
				if (!c.Enabled) return false;
				if (c is TabPage) continue;
				if (!c.Visible && !(c.Parent is TabControl)) return false;
			}
			return true;
		}

		private static InfraFormExtender ZnajdzExtender(Control kontener)
		{
			foreach (Control c in kontener.Controls)
			{
				InfraFormExtender e = c as InfraFormExtender;
				if (e != null) return e;
				e = ZnajdzExtender(c);
				if (e != null) return e;
			}
			return null;
		}

		#endregion

		#region rozszerzenie formularza

		/// <summary>
		/// Włącza obsługę klawiszy formularza: Enter przechodzi do następnego pola, Esc klika
		/// przycisk anulowania (albo zamyka okno).
		/// </summary>
		public void ExtendForm()
		{
			Form form = FindForm();
			if (form == null || form == rozszerzonaForma) return;
			rozszerzonaForma = form;
			form.KeyPreview = true;
			form.KeyDown += Form_KeyDown;
			form.KeyUp += Form_KeyUp;
		}

		/// <summary>
		/// Ustawia przyciski akceptacji i anulowania formularza według DialogResult przycisków,
		/// jeśli formularz ich nie ma.
		/// </summary>
		public void ExtendButtons()
		{
			Form form = rozszerzonaForma ?? FindForm();
			if (form == null) return;
			foreach (Button b in DajPrzyciski(form))
			{
				if (form.CancelButton == null && b.DialogResult == DialogResult.Cancel) form.CancelButton = b;
				else if (form.AcceptButton == null && b.DialogResult == DialogResult.OK) form.AcceptButton = b;
			}
		}

		/// <summary>
		/// Ukrywa okna oczekiwania (SplashDialog), żeby nie zasłaniały formularza.
		/// </summary>
		public void HideSplash()
		{
			SplashDialog.UkryjWszystkie();
		}

		private static List<Button> DajPrzyciski(Control kontener)
		{
			List<Button> wynik = new List<Button>();
			foreach (Control c in kontener.Controls)
			{
				Button b = c as Button;
				if (b != null) wynik.Add(b);
				wynik.AddRange(DajPrzyciski(c));
			}
			return wynik;
		}

		private void Form_KeyDown(object sender, KeyEventArgs e)
		{
			if (supressKeyEvents || e.Handled) return;
			Form form = (Form)sender;
			if (e.KeyCode == Keys.Escape) escWcisniety = true;
			if (e.KeyCode == Keys.Enter && !e.Control && !e.Alt && CzyEnterPrzechodzi(form.ActiveControl))
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				form.SelectNextControl(form.ActiveControl, !e.Shift, true, true, true);
			}
		}

		private void Form_KeyUp(object sender, KeyEventArgs e)
		{
			if (supressKeyEvents || e.Handled) return;
			Form form = (Form)sender;
			if (e.KeyCode == Keys.Escape && !e.Control && !e.Alt && escWcisniety)
			{
				escWcisniety = false;
				e.Handled = true;
				IButtonControl anuluj = form.CancelButton;
				if (anuluj != null)
				{
					Control c = anuluj as Control;
					if (c == null || c.Enabled) anuluj.PerformClick();
				}
				else if (!form.Modal && form.MdiParent == null && form.TopLevel)
				{
					form.Close();
				}
				else if (form.Modal)
				{
					form.DialogResult = DialogResult.Cancel;
				}
			}
		}

		/// <summary>
		/// Enter przechodzi dalej z pól edycyjnych; przyciski, pola wielowierszowe i siatki
		/// obsługują go same.
		/// </summary>
		private static bool CzyEnterPrzechodzi(Control aktywna)
		{
			if (aktywna == null) return false;
			while (aktywna is ContainerControl && ((ContainerControl)aktywna).ActiveControl != null)
				aktywna = ((ContainerControl)aktywna).ActiveControl;
			if (aktywna is ButtonBase) return false;
			TextBoxBase tb = aktywna as TextBoxBase;
			if (tb != null && tb.Multiline) return false;
			TextBox t = aktywna as TextBox;
			if (t != null && t.AcceptsReturn) return false;
			if (aktywna is DataGridView || aktywna is ListView || aktywna is TreeView) return false;
			if (aktywna.GetType().Name.IndexOf("Grid", StringComparison.OrdinalIgnoreCase) >= 0) return false;
			for (Control p = aktywna.Parent; p != null; p = p.Parent)
				if (p.GetType().Name.IndexOf("Grid", StringComparison.OrdinalIgnoreCase) >= 0) return false;
			return true;
		}

		#endregion
	}
}
