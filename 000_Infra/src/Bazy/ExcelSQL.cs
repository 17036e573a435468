// Infra.Bazy.ExcelSQL: writes an Excel workbook through SQL, the way a data link to an Excel file
// did: "CREATE TABLE [arkusz] ([kolumna] TYP, ...)" adds a sheet with a header row and
// "INSERT INTO [arkusz] VALUES (...)" appends a row (INT/DECIMAL columns get numbers). The
// connection string is "file://<path>;Excel 8.0"; the workbook (EPPlus) is saved when the
// connection is closed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using OfficeOpenXml;

namespace Infra.Bazy
{
	/// <summary>
	/// Zapis do skoroszytu Excela poleceniami SQL (CREATE TABLE, INSERT INTO).
	/// </summary>
	public class ExcelSQL : IDisposable
	{
		private class Arkusz
		{
			public ExcelWorksheet Strona;
			public List<string> Typy = new List<string>();
			public List<string> Nazwy = new List<string>();
			public int Wiersz = 1;
		}

		private static readonly Regex WzorTabeli = new Regex(@"^\s*CREATE\s+TABLE\s+(\[[^\]]+\]|[^\s(]+)\s*\((.*)\)\s*;?\s*$",
			RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private static readonly Regex WzorWstawienia = new Regex(@"^\s*INSERT\s+INTO\s+(\[[^\]]+\]|[^\s(]+)\s*(?:\(([^)]*)\))?\s*VALUES\s*\((.*)\)\s*;?\s*$",
			RegexOptions.IgnoreCase | RegexOptions.Singleline);

		private readonly string plik;
		private ExcelPackage skoroszyt;
		private readonly Dictionary<string, Arkusz> arkusze = new Dictionary<string, Arkusz>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Tworzy połączenie ze skoroszytem.
		/// </summary>
		/// <param name="polaczenie">Tekst połączenia "file://ścieżka;Excel 8.0".</param>
		public ExcelSQL(string polaczenie)
		{
			string s = polaczenie;
			if (s.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				s = s.Substring(7);
			int srednik = s.IndexOf(';');
			if (srednik >= 0)
				s = s.Substring(0, srednik);
			plik = s.Trim();
		}

		/// <summary>
		/// Otwiera skoroszyt (istniejący plik albo nowy).
		/// </summary>
		public void OtworzPolaczenie()
		{
			if (skoroszyt == null)
				skoroszyt = new ExcelPackage(new FileInfo(plik));
		}

		/// <summary>
		/// Zapisuje skoroszyt do pliku i zamyka go.
		/// </summary>
		public void ZamknijPolaczenie()
		{
			if (skoroszyt == null)
				return;
			if (skoroszyt.Workbook.Worksheets.Count > 0)
				skoroszyt.Save();
			skoroszyt.Dispose();
			skoroszyt = null;
			arkusze.Clear();
		}

		/// <summary>
		/// Wykonuje polecenie CREATE TABLE albo INSERT INTO na skoroszycie.
		/// </summary>
		/// <param name="polecenie">Tekst polecenia.</param>
		/// <returns>Liczba dopisanych wierszy.</returns>
		public int PolBezW(string polecenie)
		{
			if (skoroszyt == null)
				throw new InvalidOperationException("Połączenie ze skoroszytem nie jest otwarte.");
			Match m = WzorTabeli.Match(polecenie);
			if (m.Success)
			{
				UtworzArkusz(Nazwa(m.Groups[1].Value), m.Groups[2].Value);
				return 0;
			}
			m = WzorWstawienia.Match(polecenie);
			if (m.Success)
			{
				Wstaw(Nazwa(m.Groups[1].Value), m.Groups[2].Success ? m.Groups[2].Value : null, m.Groups[3].Value);
				return 1;
			}
			throw new NotSupportedException("Polecenie nieobsługiwane w skoroszycie Excela: " + polecenie);
		}

		/// <summary>
		/// Zamyka skoroszyt bez zapisu, jeśli nie zamknięto go wcześniej.
		/// </summary>
		public void Dispose()
		{
			if (skoroszyt != null)
			{
				skoroszyt.Dispose();
				skoroszyt = null;
			}
		}

		private static string Nazwa(string nazwa)
		{
			nazwa = nazwa.Trim();
			if (nazwa.StartsWith("[") && nazwa.EndsWith("]"))
				nazwa = nazwa.Substring(1, nazwa.Length - 2);
			return nazwa;
		}

		private void UtworzArkusz(string nazwa, string kolumny)
		{
			if (arkusze.ContainsKey(nazwa) || skoroszyt.Workbook.Worksheets[nazwa] != null)
				throw new InvalidOperationException("Arkusz " + nazwa + " już istnieje.");
			Arkusz a = new Arkusz();
			a.Strona = skoroszyt.Workbook.Worksheets.Add(nazwa);
			foreach (string k in Podziel(kolumny, ','))
			{
				Match m = Regex.Match(k.Trim(), @"^(\[[^\]]+\]|\S+)\s*(.*)$", RegexOptions.Singleline);
				a.Nazwy.Add(Nazwa(m.Groups[1].Value));
				a.Typy.Add(m.Groups[2].Value.Trim().ToUpperInvariant());
			}
			for (int i = 0; i < a.Nazwy.Count; i++)
				a.Strona.Cells[1, i + 1].Value = a.Nazwy[i];
			arkusze[nazwa] = a;
		}

		private void Wstaw(string nazwa, string kolumny, string wartosci)
		{
			Arkusz a;
			if (!arkusze.TryGetValue(nazwa, out a))
				throw new InvalidOperationException("Brak arkusza " + nazwa + ".");
			List<string> w = Podziel(wartosci, ',');
			List<int> indeksy = new List<int>();
			if (kolumny != null)
				foreach (string k in Podziel(kolumny, ','))
					indeksy.Add(a.Nazwy.FindIndex(n => string.Equals(n, Nazwa(k), StringComparison.OrdinalIgnoreCase)));
			else
				for (int i = 0; i < w.Count; i++)
					indeksy.Add(i);
			if (indeksy.Count != w.Count || indeksy.Exists(i => i < 0 || i >= a.Nazwy.Count))
				throw new InvalidOperationException("Liczba wartości nie zgadza się z kolumnami arkusza " + nazwa + ".");
			a.Wiersz++;
			for (int i = 0; i < w.Count; i++)
				a.Strona.Cells[a.Wiersz, indeksy[i] + 1].Value = Wartosc(w[i].Trim(), a.Typy[indeksy[i]]);
		}

		/// <summary>Wartość literału SQL w typie kolumny arkusza.</summary>
		private static object Wartosc(string literal, string typ)
		{
			if (string.Equals(literal, "NULL", StringComparison.OrdinalIgnoreCase))
				return null;
			string tekst = literal;
			if (tekst.StartsWith("'") && tekst.EndsWith("'") && tekst.Length >= 2)
				tekst = tekst.Substring(1, tekst.Length - 2).Replace("''", "'");
			bool calkowita = typ.StartsWith("INT") || typ.StartsWith("SMALLINT") || typ.StartsWith("BIGINT");
			bool liczba = calkowita || typ.StartsWith("DECIMAL") || typ.StartsWith("NUMERIC") || typ.StartsWith("FLOAT")
				|| typ.StartsWith("REAL") || typ.StartsWith("MONEY") || typ.StartsWith("DOUBLE");
			if (liczba)
			{
				decimal d;
				if (decimal.TryParse(tekst, NumberStyles.Number, CultureInfo.CurrentCulture, out d)
					|| decimal.TryParse(tekst, NumberStyles.Number, CultureInfo.InvariantCulture, out d))
					return calkowita ? (object)(long)Math.Round(d, MidpointRounding.AwayFromZero) : d;
			}
			return tekst;
		}

		/// <summary>Dzieli tekst separatorem leżącym poza nawiasami i literałami.</summary>
		private static List<string> Podziel(string s, char separator)
		{
			List<string> wynik = new List<string>();
			StringBuilder b = new StringBuilder();
			int glebokosc = 0;
			bool wTekscie = false, wNawiasieKw = false;
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (wTekscie)
				{
					if (c == '\'')
					{
						if (i + 1 < s.Length && s[i + 1] == '\'') { b.Append("''"); i++; continue; }
						wTekscie = false;
					}
				}
				else if (wNawiasieKw)
				{
					if (c == ']') wNawiasieKw = false;
				}
				else if (c == '\'') wTekscie = true;
				else if (c == '[') wNawiasieKw = true;
				else if (c == '(') glebokosc++;
				else if (c == ')') glebokosc--;
				else if (c == separator && glebokosc == 0)
				{
					wynik.Add(b.ToString());
					b.Length = 0;
					continue;
				}
				b.Append(c);
			}
			wynik.Add(b.ToString());
			return wynik;
		}
	}
}
