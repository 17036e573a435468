// Narzędzia formularzy: wyrównanie szerokości przycisków pasków narzędzi i ułożenie pasków
// w panelu; atrybut widoczności właściwości zależnej od innej właściwości.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infra.Formy
{
	/// <summary>
	/// Pomocnicze operacje na kontrolkach formularzy.
	/// </summary>
	public static class Narzedzia
	{
		/// <summary>
		/// Czy kod działa w projektancie formularzy (a nie w uruchomionym programie).
		/// </summary>
		public static bool DesignMode
		{
			get
			{
				if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime)
					return true;
				try
				{
					string proces = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
					return string.Equals(proces, "devenv", StringComparison.OrdinalIgnoreCase);
				}
				catch (InvalidOperationException)
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Ustawia przyciskom paska szerokość co najmniej podaną (tekst dłuższy dostaje więcej),
		/// żeby przyciski paska były równe.
		/// </summary>
		public static void UstawPreferowanaSzerokoscToolStripItems(ToolStripItemCollection elementy, int szerokosc)
		{
			if (elementy == null) return;
			foreach (ToolStripItem e in elementy)
			{
				if (e is ToolStripSeparator) continue;
				UstawSzerokosc(e, szerokosc);
				// Podpis nadany później (przyciski dzielone okien wyboru osób biorą tekst domyślnej pozycji po tym wywołaniu) poszerza przycisk.
				e.TextChanged += (s, a) => UstawSzerokosc((ToolStripItem)s, szerokosc);
			}
			// Przyciski równej wysokości: niższy (np. dzielony bez obrazka) Mono rysuje z podpisem w środku paska, a klika
			// się tylko jego obszar u góry.
			foreach (ToolStripItem e in elementy)
				if (!(e is ToolStripSeparator)) UstawSzerokosc(e, szerokosc);
		}

		private static void UstawSzerokosc(ToolStripItem e, int szerokosc)
		{
			e.AutoSize = true;
			Size preferowana = e.GetPreferredSize(Size.Empty);
			e.AutoSize = false;
			int wysokosc = preferowana.Height;
			if (e.Owner != null)
				foreach (ToolStripItem i in e.Owner.Items)
					if (i != e && !i.AutoSize && !(i is ToolStripSeparator)) wysokosc = Math.Max(wysokosc, i.Height);
			e.Size = new Size(Math.Max(szerokosc, preferowana.Width), wysokosc);
			// Pasek tak wysoki jak jego przyciski (pasek Mono z AutoSize nie rośnie do ich wysokości, jak pasek .NET).
			if (e.Owner != null && e.Owner.Height < e.Height + 3) { e.Owner.AutoSize = false; e.Owner.Height = e.Height + 3; }
		}

		/// <summary>
		/// Układa paski narzędzi panelu w jednym rzędzie, jeden za drugim od lewej, w kolejności
		/// ich bieżących położeń (bez przerw i nakładania się).
		/// </summary>
		public static void PoprawUlozenieToolStrip(ToolStripPanel panel)
		{
			if (panel == null) return;
			List<ToolStrip> paski = new List<ToolStrip>();
			foreach (Control c in panel.Controls)
			{
				ToolStrip t = c as ToolStrip;
				if (t != null && t.Visible) paski.Add(t);
			}
			paski.Sort(delegate(ToolStrip a, ToolStrip b)
			{
				int w = a.Top.CompareTo(b.Top);
				return w != 0 ? w : a.Left.CompareTo(b.Left);
			});
			panel.SuspendLayout();
			int x = 0;
			foreach (ToolStrip t in paski)
			{
				panel.Join(t, new Point(x + 3, 0));
				x = t.Right;
			}
			panel.ResumeLayout(true);
		}
	}

	/// <summary>
	/// Właściwość widoczna w oknie właściwości tylko wtedy, gdy właściwość logiczna o podanej
	/// nazwie ma wartość true (czyta ją ICustomTypeDescriptor kontrolki).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public sealed class DynamicBrowsableAttribute : Attribute
	{
		private readonly string nazwaWlasciwosci;

		public DynamicBrowsableAttribute(string nazwaWlasciwosci)
		{
			this.nazwaWlasciwosci = nazwaWlasciwosci;
		}

		/// <summary>Nazwa właściwości logicznej decydującej o widoczności.</summary>
		public string PropertyName
		{
			get { return nazwaWlasciwosci; }
		}

		/// <summary>
		/// Czy właściwość z tym atrybutem ma być widoczna dla obiektu.
		/// </summary>
		public bool CzyWidoczna(object obiekt)
		{
			if (obiekt == null) return true;
			System.Reflection.PropertyInfo p = obiekt.GetType().GetProperty(nazwaWlasciwosci);
			if (p == null || p.PropertyType != typeof(bool)) return true;
			return (bool)p.GetValue(obiekt, null);
		}
	}
}
