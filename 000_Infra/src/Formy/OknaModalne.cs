// Okna pokazane (Show) z okna modalnego, jak na .NET Framework, dają się aktywować nad nim. Mono po zamknięciu okna
// modalnego otwartego z innego okna modalnego zeruje kontekst pętli (pole Form.context) tego zewnętrznego okna, a gdy
// menedżer okien aktywuje okno o tym samym (pustym) kontekście, Mono aktywuje z powrotem okno modalne: okno pokazane
// po takim dialogu (np. karta z okna "Płacowe kartoteki" po oknie warunków początkowych) leży pod oknem modalnym i nie
// daje się kliknąć. Tu, gdy pętla komunikatów jest bezczynna, okno modalne bez kontekstu dostaje własny. Pole jest
// czytane przez refleksję; gdzie go nie ma (.NET Framework), nic się nie zmienia. Tak samo okno pokazane poza ekranem
// (dialog wyśrodkowany nad mniejszym oknem rodzica) jest raz przesuwane na ekran, jak robi to .NET (CenterToParent),
// a Esc przy rozwiniętej liście pola wyboru zwija tylko listę, jak na .NET (Mono naciskał nim Anuluj i zamykał dialog).
// Litera "i" w oknie komunikatu bez przycisku Ignore nic nie robi, jak na .NET (Mono szukał nią tego przycisku i kończył
// się NullReferenceException w oknie błędu programu).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Infra.Formy
{
	/// <summary>Przywraca pod Mono kontekst okien modalnych po zamknięciu dialogów otwartych z nich.</summary>
	public static class OknaModalne
	{
		static readonly FieldInfo kontekst = typeof(Form).GetField("context", BindingFlags.NonPublic | BindingFlags.Instance) is FieldInfo f
			&& f.FieldType == typeof(ApplicationContext) ? f : null;
		static bool wlaczone;
		static readonly HashSet<Form> naEkranie = new HashSet<Form>();

		/// <summary>Włącza przywracanie (raz na proces).</summary>
		public static void Wlacz()
		{
			if (kontekst == null || wlaczone)
				return;
			wlaczone = true;
			Application.Idle += delegate { Przywroc(); NaEkran(); };
			Application.AddMessageFilter(new EscListy());
		}

		/// <summary>Esc (WM_KEYDOWN) w polu wyboru z rozwiniętą listą zwija listę i nie idzie dalej do okna; "i" (WM_CHAR)
		/// w oknie komunikatu MessageBox bez przycisku Ignore nie idzie dalej.</summary>
		sealed class EscListy : IMessageFilter
		{
			public bool PreFilterMessage(ref Message m)
			{
				Form komunikat = m.Msg == 0x102 && char.ToLower((char)(int)m.WParam) == 'i' ? Control.FromHandle(m.HWnd)?.FindForm() : null;
				if (komunikat != null && komunikat.GetType().Name == "MessageBoxForm")
					return !komunikat.Controls.OfType<Button>().Any(b => b.DialogResult == DialogResult.Ignore);
				ComboBox lista = m.Msg == 0x100 && (Keys)(int)m.WParam == Keys.Escape ? Control.FromHandle(m.HWnd) as ComboBox : null;
				if (lista == null || !lista.DroppedDown)
					return false;
				lista.DroppedDown = false;
				return true;
			}
		}

		/// <summary>Okna modalne bez kontekstu dostają własny (okno pokazywane po dialogu woła to przy wczytaniu, przed
		/// pokazaniem na ekranie, gdy pętla nie była jeszcze bezczynna). Tylko włączone: okno wyłączone przez następny
		/// dialog dostaje kontekst po nim, bo Mono włącza z powrotem natywnie tylko okno bez kontekstu.</summary>
		public static void Przywroc()
		{
			if (kontekst == null)
				return;
			foreach (Form f in Application.OpenForms)
				if (f.Modal && f.Enabled && kontekst.GetValue(f) == null)
					kontekst.SetValue(f, new ApplicationContext());
		}

		/// <summary>Okno pokazane poza ekranem przesuwa raz na ekran (przy pierwszej bezczynności po pokazaniu).</summary>
		static void NaEkran()
		{
			foreach (Form f in Application.OpenForms)
				if (f.Visible && f.TopLevel && f.WindowState == FormWindowState.Normal && naEkranie.Add(f))
				{
					f.FormClosed += (s, e) => naEkranie.Remove((Form)s);
					Rectangle ekran = Screen.FromControl(f).WorkingArea;
					f.Location = new Point(Math.Max(ekran.X, Math.Min(f.Left, ekran.Right - f.Width)), Math.Max(ekran.Y, Math.Min(f.Top, ekran.Bottom - f.Height)));
				}
		}
	}
}
