// Test helper for part 002: GenerSQL's main window (Infra.GenerSQL.GenerSQLMain) opened the way the
// program opens it, and its buttons pressed. The window takes a single command-line argument other
// than INFRA as the path of its UDL file; under the test host that argument is the host's own first
// one ("--port"), a relative path: the helper writes the UDL file under that name in a folder of its
// own and opens the window there. Buttons of tabs shown only in INFRA mode are pressed all the same
// (their Click handlers, as wired). Windows need a display (DISPLAY, Xvfb).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infra.Formy;
using Infra.GenerSQL;

namespace Infra.Testy.Jednostkowe
{
	sealed class OknoGenerSQL : IDisposable
	{
		/// <summary>The open windows; a splash on its own thread may change the list while it is read, then it is read again.</summary>
		static Form[] Otwarte()
		{
			while (true)
				try { return Application.OpenForms.Cast<Form>().ToArray(); }
				catch (InvalidOperationException) { }
		}

		public static readonly string[] Udl = { "[oledb]", "; Everything after this line is an OLE DB initstring", Baza.Polaczenie };
		public readonly string Katalog = Path.Combine(Path.GetTempPath(), "p010_" + Guid.NewGuid().ToString("N"));
		public readonly GenerSQLMain Okno;

		/// <param name="polaczenie">Połączenie pliku UDL (bez niego - baza testów).</param>
		public OknoGenerSQL(string polaczenie = null)
		{
			Directory.CreateDirectory(Katalog);
			File.WriteAllLines(Path.Combine(Katalog, Environment.GetCommandLineArgs()[1]), polaczenie == null ? Udl : new[] { Udl[0], Udl[1], polaczenie });
			string byl = Environment.CurrentDirectory;
			Environment.CurrentDirectory = Katalog;
			try { Okno = new GenerSQLMain(); }
			finally { Environment.CurrentDirectory = byl; }
			Okno.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
			Okno.Dispose();
			Directory.Delete(Katalog, true);
		}

		public T Pole<T>(string nazwa)
		{
			return (T)typeof(GenerSQLMain).GetField(nazwa, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Okno);
		}

		/// <summary>
		/// Naciska przycisk okna; zegar podaje każde nowe okno funkcji (false - okno zamyka), okno
		/// postępu pomija.
		/// </summary>
		public void Klik(string przycisk, Func<Form, bool> przyOknie = null)
		{
			// Okna otwarte przed kliknięciem (np. innych testów) nie są oknami tego przycisku.
			HashSet<Form> obsluzone = new HashSet<Form>(Otwarte());
			HashSet<Form> przed = new HashSet<Form>(obsluzone);
			Timer zegar = new Timer { Interval = 200 };
			int tykniecia = 0;
			Exception blad = null;
			zegar.Tick += delegate
			{
				foreach (Form f in Otwarte().Where(f => f != Okno && f.Visible && !obsluzone.Contains(f) && !(f is RaportPostepuDialog) && !(f is SplashDialog)).ToArray())
				{
					obsluzone.Add(f);
					// Poza obsługą zegara: okno może otworzyć następne okno modalne.
					f.BeginInvoke((MethodInvoker)delegate
					{
						bool zamknij = true;
						try { zamknij = przyOknie == null || !przyOknie(f); }
						catch (Exception e) { blad = blad ?? e; }
						if (zamknij) f.Close();
					});
				}
				if (++tykniecia > 150)
				{
					zegar.Stop();
					foreach (Form f in Otwarte().Where(f => f != Okno && !przed.Contains(f)).ToArray())
						f.Close();
				}
			};
			zegar.Start();
			try
			{
				typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Pole<Button>(przycisk), new object[] { EventArgs.Empty });
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
			finally { zegar.Dispose(); }
			if (blad != null)
				throw blad;
		}

		/// <summary>Naciska w oknie pierwszy przycisk o jednym z tekstów (bez '&amp;').</summary>
		public static bool Nacisnij(Form f, params string[] teksty)
		{
			Button b = Wszystkie(f).OfType<Button>().FirstOrDefault(c => teksty.Contains(c.Text.Replace("&", "")));
			if (b != null)
				b.PerformClick();
			return b != null;
		}

		public static IEnumerable<Control> Wszystkie(Control c)
		{
			foreach (Control k in c.Controls)
			{
				yield return k;
				foreach (Control w in Wszystkie(k))
					yield return w;
			}
		}

		/// <summary>Dwuklik w ostatnią komórkę pierwszego wiersza danych siatki (kursor nad nią), jak użytkownik.</summary>
		public static void Dwuklik(C1.Win.C1FlexGrid.C1FlexGrid siatka)
		{
			siatka.Row = siatka.Rows.Fixed;
			System.Drawing.Rectangle k = siatka.GetCellRect(siatka.Row, siatka.Cols.Count - 1, true);
			Cursor.Position = siatka.PointToScreen(new System.Drawing.Point(k.X + 5, k.Y + 5));
			typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(siatka, new object[] { EventArgs.Empty });
		}

		public List<string> Lista(string nazwa)
		{
			return Pole<CheckedListBox>(nazwa).Items.Cast<object>().Select(o => o.ToString()).ToList();
		}

		/// <summary>Zaznacza na liście tabel podstawowych tylko podaną tabelę.</summary>
		public void Zaznacz(string tabela)
		{
			CheckedListBox lista = Pole<CheckedListBox>("tabeleCheck");
			for (int i = 0; i < lista.Items.Count; i++)
				lista.SetItemChecked(i, string.Equals(lista.Items[i].ToString().Substring(5).Split(' ')[0], tabela, StringComparison.OrdinalIgnoreCase));
		}
	}
}
