// Stand-in for SQL Server (part of it): the rewrite, applied where a command is executed, of the
// T-SQL forms in the project's SQL that MariaDB (sql_mode MSSQL) cannot parse or reads otherwise.
// Only forms that the project's SQL holds:
//   SELECT [DISTINCT] TOP n / TOP (n) ...      -> SELECT ... LIMIT n (at the end of that query)
//   ISNULL(a, b)                               -> IFNULL(a, b)
//   = 'TRUE' / = 'FALSE' (a bit column)        -> = 1 / = 0
//   CONVERT(typ, wyr[, styl])                  -> CAST(wyr AS typ)
//   CAST(x AS BIT)                             -> CAST(x AS UNSIGNED)
//   CAST(liczba AS DATETIME)                   -> the day `liczba` counted from 1900-01-01
//   DATEADD(jednostka, n, data)                -> TIMESTAMPADD(jednostka, n, data)
//   dbo.Tabela                                 -> Tabela
//   a + 'tekst' + b (concatenation)            -> CONCAT(a, 'tekst', b)
//   IF [NOT] EXISTS (...) polecenie            -> BEGIN NOT ATOMIC IF ... THEN polecenie; END IF; END
//   IF [NOT] EXISTS (...) BEGIN ... END        -> BEGIN NOT ATOMIC IF ... THEN polecenia; END IF; END
//   PRIMARY KEY CLUSTERED                      -> PRIMARY KEY
//   DROP TRIGGER x                             -> also x_I, x_U, x_D (one trigger an event)
//   ... EXECUTE ('polecenie')                  -> ...; polecenie
//   polecenie SELECT ... (no ';' between)      -> polecenie; SELECT ...
//   UPDATE t SET ... FROM t JOIN ... WHERE ... -> UPDATE t JOIN ... SET ... WHERE ...
//   x IN (SELECT TOP n ...)                    -> x IN (SELECT * FROM (SELECT ... LIMIT n) AS top_n)
//   [EXEC] sp_configure 'opcja', n             -> CALL sp_configure('opcja', n);
//   RECONFIGURE                                -> DO 0 (nothing to apply)
//   sys.configurations                         -> configurations
//   @@ROWCOUNT                                 -> ROW_COUNT()
//   FROM t WITH (UPDLOCK, HOLDLOCK)            -> FROM t ... FOR UPDATE (at the end of the command)
//   INSERT ... OUTPUT inserted.c SELECT ...    -> INSERT ... SELECT ... RETURNING c
// sp_configure and the table configurations are in 020_konfiguracja.sql.
// GETDATE(), LEN(), CHARINDEX(), STR() are stored functions (000_funkcje.sql); [nazwa] is read
// by MariaDB itself in MSSQL mode.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Stubs.SqlServer
{
	/// <summary>
	/// Przepisanie form T-SQL na formy MariaDB (zob. opis na początku pliku).
	/// </summary>
	public static class PrzepisanieTSql
	{
		private enum Rodzaj { Odstep, Tekst, Nazwa, Liczba, Znak, Grupa, Case }

		/// <summary>Element polecenia: leksem albo grupa (nawias lub CASE ... END).</summary>
		private class Wezel
		{
			public Rodzaj Rodzaj;
			public string Tekst;
			public List<Wezel> Dzieci;

			public Wezel(Rodzaj rodzaj, string tekst) { Rodzaj = rodzaj; Tekst = tekst; }

			public bool Jest(string slowo)
			{
				return Rodzaj == Rodzaj.Nazwa && string.Equals(Tekst, slowo, StringComparison.OrdinalIgnoreCase);
			}

			public bool JestZnak(string znak) { return Rodzaj == Rodzaj.Znak && Tekst == znak; }
		}

		/// <summary>
		/// Zwraca polecenie po przepisaniu form T-SQL; polecenie bez nich zwraca bez zmian.
		/// </summary>
		/// <param name="polecenie">Tekst polecenia T-SQL.</param>
		public static string Przepisz(string polecenie)
		{
			if (string.IsNullOrEmpty(polecenie))
				return polecenie;
			int poz = 0;
			List<Wezel> lista = Grupuj(Leksemy(polecenie), ref poz, false);
			lista = PrzepiszListe(lista, true);
			StringBuilder sb = new StringBuilder();
			Zapisz(lista, sb);
			return sb.ToString();
		}

		#region Leksemy i grupy

		private static List<Wezel> Leksemy(string s)
		{
			List<Wezel> w = new List<Wezel>();
			int i = 0;
			while (i < s.Length)
			{
				char c = s[i];
				int p = i;
				if (char.IsWhiteSpace(c))
				{
					while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
					w.Add(new Wezel(Rodzaj.Odstep, s.Substring(p, i - p)));
				}
				else if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
				{
					while (i < s.Length && s[i] != '\n') i++;
					w.Add(new Wezel(Rodzaj.Odstep, s.Substring(p, i - p)));
				}
				else if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
				{
					int k = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
					i = k < 0 ? s.Length : k + 2;
					w.Add(new Wezel(Rodzaj.Odstep, s.Substring(p, i - p)));
				}
				else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\''))
				{
					i = s.IndexOf('\'', p) + 1;
					while (i < s.Length)
					{
						if (s[i] == '\'')
						{
							if (i + 1 < s.Length && s[i + 1] == '\'') { i += 2; continue; }
							i++;
							break;
						}
						i++;
					}
					if (i > s.Length) i = s.Length;
					w.Add(new Wezel(Rodzaj.Tekst, s.Substring(p, i - p)));
				}
				else if (c == '[' || c == '"' || c == '`')
				{
					char z = c == '[' ? ']' : c;
					int k = s.IndexOf(z, i + 1);
					i = k < 0 ? s.Length : k + 1;
					w.Add(new Wezel(Rodzaj.Nazwa, s.Substring(p, i - p)));
				}
				else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#' || c == '$')
				{
					while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
					w.Add(new Wezel(Rodzaj.Nazwa, s.Substring(p, i - p)));
				}
				else if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
				{
					while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
					w.Add(new Wezel(Rodzaj.Liczba, s.Substring(p, i - p)));
				}
				else
				{
					i++;
					if (i < s.Length && ((c == '<' && (s[i] == '=' || s[i] == '>')) || (c == '>' && s[i] == '=') || (c == '!' && s[i] == '=') || (c == '|' && s[i] == '|')))
						i++;
					w.Add(new Wezel(Rodzaj.Znak, s.Substring(p, i - p)));
				}
			}
			return w;
		}

		/// <summary>
		/// Składa leksemy w drzewo: nawiasy i CASE ... END stają się grupami.
		/// </summary>
		private static List<Wezel> Grupuj(List<Wezel> leksemy, ref int poz, bool doKonca)
		{
			List<Wezel> wynik = new List<Wezel>();
			while (poz < leksemy.Count)
			{
				Wezel l = leksemy[poz++];
				if (l.JestZnak("("))
				{
					Wezel g = new Wezel(Rodzaj.Grupa, null);
					g.Dzieci = Grupuj(leksemy, ref poz, false);
					wynik.Add(g);
				}
				else if (l.JestZnak(")") && !doKonca)
					return wynik;
				else if (l.Jest("CASE"))
				{
					Wezel g = new Wezel(Rodzaj.Case, null);
					g.Dzieci = new List<Wezel> { l };
					g.Dzieci.AddRange(Grupuj(leksemy, ref poz, true));
					wynik.Add(g);
				}
				else if (l.Jest("END") && doKonca)
				{
					wynik.Add(l);
					return wynik;
				}
				else
					wynik.Add(l);
			}
			return wynik;
		}

		private static void Zapisz(List<Wezel> lista, StringBuilder sb)
		{
			foreach (Wezel w in lista)
			{
				if (w.Rodzaj == Rodzaj.Grupa)
				{
					sb.Append('(');
					Zapisz(w.Dzieci, sb);
					sb.Append(')');
				}
				else if (w.Rodzaj == Rodzaj.Case)
					Zapisz(w.Dzieci, sb);
				else
					sb.Append(w.Tekst);
			}
		}

		private static string Tekst(List<Wezel> lista)
		{
			StringBuilder sb = new StringBuilder();
			Zapisz(lista, sb);
			return sb.ToString();
		}

		/// <summary>Indeks następnego elementu nie będącego odstępem (albo Count).</summary>
		private static int Nastepny(List<Wezel> l, int i)
		{
			while (i < l.Count && l[i].Rodzaj == Rodzaj.Odstep) i++;
			return i;
		}

		/// <summary>Dzieli zawartość grupy na argumenty rozdzielone przecinkami.</summary>
		private static List<List<Wezel>> Argumenty(List<Wezel> dzieci)
		{
			List<List<Wezel>> a = new List<List<Wezel>> { new List<Wezel>() };
			foreach (Wezel w in dzieci)
			{
				if (w.JestZnak(","))
					a.Add(new List<Wezel>());
				else
					a[a.Count - 1].Add(w);
			}
			return a;
		}

		private static List<Wezel> Przytnij(List<Wezel> l)
		{
			int p = 0, k = l.Count;
			while (p < k && l[p].Rodzaj == Rodzaj.Odstep) p++;
			while (k > p && l[k - 1].Rodzaj == Rodzaj.Odstep) k--;
			return l.GetRange(p, k - p);
		}

		private static Wezel Grupa(List<Wezel> dzieci)
		{
			Wezel g = new Wezel(Rodzaj.Grupa, null);
			g.Dzieci = dzieci;
			return g;
		}

		private static List<Wezel> Polacz(List<List<Wezel>> argumenty)
		{
			List<Wezel> l = new List<Wezel>();
			for (int i = 0; i < argumenty.Count; i++)
			{
				if (i > 0) l.Add(new Wezel(Rodzaj.Znak, ","));
				l.AddRange(argumenty[i]);
			}
			return l;
		}

		#endregion

		#region Przepisanie

		private static List<Wezel> PrzepiszListe(List<Wezel> l, bool poziomPolecenia)
		{
			// najpierw wnętrza grup
			foreach (Wezel w in l)
				if (w.Rodzaj == Rodzaj.Grupa || w.Rodzaj == Rodzaj.Case)
					w.Dzieci = PrzepiszListe(w.Dzieci, false);

			l = Wywolania(l);
			if (poziomPolecenia)
			{
				l = Blokada(l);
				l = Output(l);
				l = Podzial(l);
			}
			l = Top(l);
			l = InZLimitem(l);
			l = Konkatenacja(l);
			if (poziomPolecenia)
			{
				l = UpdateFrom(l);
				l = Konfiguracja(l);
				l = Execute(l);
				l = IfExists(l);
			}
			return l;
		}

		/// <summary>dbo.X, ISNULL, CONVERT, CAST, DATEADD.</summary>
		private static List<Wezel> Wywolania(List<Wezel> l)
		{
			List<Wezel> w = new List<Wezel>();
			for (int i = 0; i < l.Count; i++)
			{
				Wezel x = l[i];
				// = 'TRUE' / = 'FALSE': SQL Server czyta tekst porównywany z kolumną bit jako 1/0, MariaDB - jako liczbę 0.
				int r = Nastepny(l, i + 1);
				if (x.JestZnak("=") && r < l.Count && l[r].Rodzaj == Rodzaj.Tekst
					&& (string.Equals(l[r].Tekst, "'TRUE'", StringComparison.OrdinalIgnoreCase) || string.Equals(l[r].Tekst, "'FALSE'", StringComparison.OrdinalIgnoreCase)))
				{
					w.Add(x);
					w.AddRange(l.GetRange(i + 1, r - i - 1));
					w.Add(new Wezel(Rodzaj.Liczba, l[r].Tekst.Length == 6 ? "1" : "0"));
					i = r;
					continue;
				}
				// PRIMARY KEY CLUSTERED / NONCLUSTERED: rodzaju indeksu MariaDB nie zna.
				if (x.Jest("CLUSTERED") || x.Jest("NONCLUSTERED"))
					continue;
				// @@ROWCOUNT: liczbę wierszy poprzedniego polecenia MariaDB podaje funkcją ROW_COUNT().
				if (x.Jest("@@ROWCOUNT"))
				{
					w.Add(new Wezel(Rodzaj.Nazwa, "ROW_COUNT()"));
					continue;
				}
				// DROP TRIGGER x: wyzwalacz SQL Server na kilka zdarzeń to w MariaDB trzy (x_I, x_U, x_D).
				int t = Nastepny(l, i + 1);
				if (x.Jest("DROP") && t < l.Count && l[t].Jest("TRIGGER") && Nastepny(l, t + 1) < l.Count && !l[Nastepny(l, t + 1)].Jest("IF"))
				{
					int n = Nastepny(l, t + 1), k = n;
					while (k < l.Count && l[k].Rodzaj != Rodzaj.Odstep && !l[k].JestZnak(";"))
						k++;
					string nazwa = Tekst(l.GetRange(n, k - n)).Trim('[', ']');
					w.Add(new Wezel(Rodzaj.Nazwa, "DROP TRIGGER IF EXISTS " + nazwa + "; DROP TRIGGER IF EXISTS " + nazwa + "_I; DROP TRIGGER IF EXISTS "
						+ nazwa + "_U; DROP TRIGGER IF EXISTS " + nazwa + "_D"));
					i = k - 1;
					continue;
				}
				if ((x.Jest("dbo") || (x.Jest("sys") && i + 2 < l.Count && l[i + 2].Jest("configurations"))) && i + 1 < l.Count && l[i + 1].JestZnak("."))
				{
					i++;
					continue;
				}
				int j = Nastepny(l, i + 1);
				if (x.Rodzaj == Rodzaj.Nazwa && j < l.Count && l[j].Rodzaj == Rodzaj.Grupa
					&& (i == 0 || !l[i - 1].JestZnak(".")))
				{
					Wezel g = l[j];
					List<List<Wezel>> a = Argumenty(g.Dzieci);
					if (x.Jest("ISNULL") && a.Count == 2)
					{
						w.Add(new Wezel(Rodzaj.Nazwa, "IFNULL"));
						w.Add(g);
						i = j;
						continue;
					}
					if (x.Jest("CONVERT") && (a.Count == 2 || a.Count == 3))
					{
						List<Wezel> d = new List<Wezel>(a[1]);
						d.Add(new Wezel(Rodzaj.Odstep, " "));
						d.Add(new Wezel(Rodzaj.Nazwa, "AS"));
						d.Add(new Wezel(Rodzaj.Odstep, " "));
						d.AddRange(Typ(Przytnij(a[0])));
						w.Add(new Wezel(Rodzaj.Nazwa, "CAST"));
						w.Add(Grupa(d));
						i = j;
						continue;
					}
					if (x.Jest("CAST"))
					{
						List<Wezel> d = Przytnij(g.Dzieci);
						int k = d.FindLastIndex(e => e.Jest("AS"));
						if (k > 0)
						{
							List<Wezel> typ = Przytnij(d.GetRange(k + 1, d.Count - k - 1));
							List<Wezel> wyr = Przytnij(d.GetRange(0, k));
							if (typ.Count == 1 && typ[0].Jest("DATETIME") && wyr.Count == 1 && wyr[0].Rodzaj == Rodzaj.Liczba)
							{
								w.Add(new Wezel(Rodzaj.Nazwa, "TIMESTAMPADD(DAY, " + wyr[0].Tekst + ", CAST('1900-01-01' AS DATETIME))"));
								i = j;
								continue;
							}
							d = d.GetRange(0, k + 1);
							d.Add(new Wezel(Rodzaj.Odstep, " "));
							d.AddRange(Typ(typ));
							w.Add(x);
							w.Add(Grupa(d));
							i = j;
							continue;
						}
					}
					if (x.Jest("DATEADD") && a.Count == 3)
					{
						List<Wezel> jedn = Przytnij(a[0]);
						if (jedn.Count == 1 && jedn[0].Rodzaj == Rodzaj.Nazwa)
							a[0] = new List<Wezel> { new Wezel(Rodzaj.Nazwa, Jednostka(jedn[0].Tekst)) };
						w.Add(new Wezel(Rodzaj.Nazwa, "TIMESTAMPADD"));
						w.Add(Grupa(Polacz(a)));
						i = j;
						continue;
					}
				}
				w.Add(x);
			}
			return w;
		}

		private static List<Wezel> Typ(List<Wezel> typ)
		{
			if (typ.Count == 1 && typ[0].Jest("BIT"))
				return new List<Wezel> { new Wezel(Rodzaj.Nazwa, "UNSIGNED") };
			return typ;
		}

		private static string Jednostka(string j)
		{
			switch (j.ToLowerInvariant())
			{
				case "yy": case "yyyy": case "year": return "YEAR";
				case "qq": case "q": case "quarter": return "QUARTER";
				case "mm": case "m": case "month": return "MONTH";
				case "wk": case "ww": case "week": return "WEEK";
				case "dd": case "d": case "dy": case "y": case "dw": case "day": case "dayofyear": case "weekday": return "DAY";
				case "hh": case "hour": return "HOUR";
				case "mi": case "n": case "minute": return "MINUTE";
				case "ss": case "s": case "second": return "SECOND";
				default: return j;
			}
		}

		/// <summary>SELECT [DISTINCT] TOP n -> LIMIT n na końcu zapytania.</summary>
		private static List<Wezel> Top(List<Wezel> l)
		{
			for (int i = 0; i < l.Count; i++)
			{
				if (!l[i].Jest("SELECT"))
					continue;
				int j = Nastepny(l, i + 1);
				if (j < l.Count && (l[j].Jest("DISTINCT") || l[j].Jest("ALL")))
					j = Nastepny(l, j + 1);
				if (j >= l.Count || !l[j].Jest("TOP"))
					continue;
				int k = Nastepny(l, j + 1);
				if (k >= l.Count)
					continue;
				string n;
				if (l[k].Rodzaj == Rodzaj.Liczba || (l[k].Rodzaj == Rodzaj.Nazwa && l[k].Tekst.StartsWith("@")))
					n = l[k].Tekst;
				else if (l[k].Rodzaj == Rodzaj.Grupa)
					n = Tekst(Przytnij(l[k].Dzieci));
				else
					continue;
				// koniec zapytania: ';', EXECUTE/EXEC albo koniec listy (grupy)
				int koniec = l.Count;
				for (int m = k + 1; m < l.Count; m++)
					if (l[m].JestZnak(";") || l[m].Jest("EXECUTE") || l[m].Jest("EXEC"))
					{
						koniec = m;
						break;
					}
				while (koniec > k + 1 && l[koniec - 1].Rodzaj == Rodzaj.Odstep)
					koniec--;
				l.Insert(koniec, new Wezel(Rodzaj.Nazwa, " LIMIT " + n));
				l.RemoveRange(j, k + 1 - j);
			}
			return l;
		}

		/// <summary>
		/// IN (SELECT ... LIMIT n): MariaDB nie przyjmuje LIMIT w podzapytaniu IN, więc podzapytanie
		/// staje się tabelą pochodną: IN (SELECT * FROM (SELECT ... LIMIT n) AS top_n).
		/// </summary>
		private static List<Wezel> InZLimitem(List<Wezel> l)
		{
			for (int i = 0; i < l.Count; i++)
			{
				if (!l[i].Jest("IN"))
					continue;
				int j = Nastepny(l, i + 1);
				if (j >= l.Count || l[j].Rodzaj != Rodzaj.Grupa)
					continue;
				List<Wezel> d = l[j].Dzieci;
				int s = Nastepny(d, 0);
				if (s >= d.Count || !d[s].Jest("SELECT") || !d.Exists(e => e.Rodzaj == Rodzaj.Nazwa && e.Tekst.StartsWith(" LIMIT ")))
					continue;
				List<Wezel> n = new List<Wezel> { new Wezel(Rodzaj.Nazwa, "SELECT * FROM "), Grupa(d), new Wezel(Rodzaj.Nazwa, " AS top_n") };
				l[j].Dzieci = n;
			}
			return l;
		}

		private static readonly string[] FunkcjeTekstowe =
		{
			"SUBSTRING", "LEFT", "RIGHT", "LTRIM", "RTRIM", "UPPER", "LOWER", "SPACE", "REPLACE", "STR", "CONCAT", "CHAR", "REPLICATE"
		};

		/// <summary>
		/// Czy wyrażenie (od indeksu p do k) jest tekstem: literał, funkcja tekstowa, COALESCE/IFNULL
		/// albo CASE z tekstową wartością, nawias z konkatenacją.
		/// </summary>
		private static bool CzyTekstowy(List<Wezel> l, int p, int k)
		{
			Wezel x = l[p];
			if (x.Rodzaj == Rodzaj.Tekst)
				return true;
			if (x.Rodzaj == Rodzaj.Nazwa && k > p && l[k].Rodzaj == Rodzaj.Grupa)
			{
				foreach (string f in FunkcjeTekstowe)
					if (x.Jest(f))
						return true;
				if (x.Jest("COALESCE") || x.Jest("IFNULL"))
					foreach (List<Wezel> a in Argumenty(l[k].Dzieci))
					{
						List<Wezel> t = Przytnij(a);
						if (t.Count > 0 && CzyTekstowy(t, 0, t.Count - 1))
							return true;
					}
				if (x.Jest("CAST"))
				{
					List<Wezel> d = Przytnij(l[k].Dzieci);
					int i = d.FindLastIndex(e => e.Jest("AS"));
					int j = i < 0 ? d.Count : Nastepny(d, i + 1);
					return j < d.Count && (d[j].Jest("VARCHAR") || d[j].Jest("CHAR") || d[j].Jest("NVARCHAR") || d[j].Jest("NCHAR"));
				}
				return false;
			}
			if (x.Rodzaj == Rodzaj.Grupa && p == k)
			{
				List<Wezel> t = Przytnij(x.Dzieci);
				return t.Count > 0 && t[0].Jest("CONCAT") || (t.Count > 0 && CzyTekstowy(t, 0, t.Count - 1));
			}
			if (x.Rodzaj == Rodzaj.Case)
			{
				List<Wezel> d = x.Dzieci;
				for (int i = 0; i < d.Count; i++)
					if (d[i].Jest("THEN") || d[i].Jest("ELSE"))
					{
						int j = Nastepny(d, i + 1);
						if (j < d.Count)
						{
							int e = KoniecCzynnika(d, j);
							if (e >= 0 && CzyTekstowy(d, j, e))
								return true;
						}
					}
			}
			return false;
		}

		/// <summary>
		/// Indeks ostatniego elementu czynnika zaczynającego się w p (literał, liczba, parametr,
		/// nazwa[.nazwa...][(...)], nawias, CASE); -1, gdy w p nie zaczyna się czynnik.
		/// </summary>
		private static int KoniecCzynnika(List<Wezel> l, int p)
		{
			Wezel x = l[p];
			if (x.Rodzaj == Rodzaj.Tekst || x.Rodzaj == Rodzaj.Liczba || x.Rodzaj == Rodzaj.Grupa || x.Rodzaj == Rodzaj.Case)
				return p;
			if (x.Rodzaj != Rodzaj.Nazwa || SlowoKluczowe(x))
				return -1;
			int k = p;
			while (k + 2 < l.Count && l[k + 1].JestZnak(".") && l[k + 2].Rodzaj == Rodzaj.Nazwa)
				k += 2;
			int g = Nastepny(l, k + 1);
			if (g < l.Count && l[g].Rodzaj == Rodzaj.Grupa && k == p)
				return g;
			return k;
		}

		private static readonly string[] Kluczowe =
		{
			"SELECT", "FROM", "WHERE", "AND", "OR", "NOT", "AS", "ON", "JOIN", "THEN", "ELSE", "WHEN", "END", "LIKE", "IN",
			"IS", "NULL", "BETWEEN", "ORDER", "GROUP", "BY", "HAVING", "SET", "VALUES", "INTO", "UNION", "DISTINCT", "TOP",
			"INSERT", "UPDATE", "DELETE", "EXISTS", "ASC", "DESC", "INNER", "OUTER", "CROSS", "FULL", "EXECUTE", "EXEC"
		};

		private static bool SlowoKluczowe(Wezel x)
		{
			foreach (string s in Kluczowe)
				if (x.Jest(s))
					return true;
			return false;
		}

		/// <summary>a + 'tekst' + b -> CONCAT(a, 'tekst', b), gdy któryś czynnik łańcucha jest tekstem.</summary>
		private static List<Wezel> Konkatenacja(List<Wezel> l)
		{
			for (int p = 0; p < l.Count; p++)
			{
				if (l[p].Rodzaj == Rodzaj.Odstep)
					continue;
				// czynnik nie może następować po operatorze innym niż + (np. 7 - x + 'a')
				int poprz = p - 1;
				while (poprz >= 0 && l[poprz].Rodzaj == Rodzaj.Odstep) poprz--;
				if (poprz >= 0 && (l[poprz].JestZnak("-") || l[poprz].JestZnak("*") || l[poprz].JestZnak("/") || l[poprz].JestZnak("%") || l[poprz].JestZnak("+") || l[poprz].JestZnak(".")))
					continue;
				int k = KoniecCzynnika(l, p);
				if (k < 0)
					continue;
				List<int[]> czynniki = new List<int[]> { new[] { p, k } };
				int n = Nastepny(l, k + 1);
				while (n < l.Count && l[n].JestZnak("+"))
				{
					int s = Nastepny(l, n + 1);
					if (s >= l.Count) break;
					int e = KoniecCzynnika(l, s);
					if (e < 0) break;
					czynniki.Add(new[] { s, e });
					k = e;
					n = Nastepny(l, k + 1);
				}
				if (czynniki.Count < 2)
				{
					p = k;
					continue;
				}
				bool mieszany = n < l.Count && (l[n].JestZnak("-") || l[n].JestZnak("*") || l[n].JestZnak("/") || l[n].JestZnak("%"));
				bool tekstowy = false;
				foreach (int[] c in czynniki)
					if (CzyTekstowy(l, c[0], c[1]))
						tekstowy = true;
				if (mieszany || !tekstowy)
				{
					p = k;
					continue;
				}
				List<List<Wezel>> argumenty = new List<List<Wezel>>();
				foreach (int[] c in czynniki)
					argumenty.Add(l.GetRange(c[0], c[1] - c[0] + 1));
				List<Wezel> wywolanie = new List<Wezel> { new Wezel(Rodzaj.Nazwa, "CONCAT"), Grupa(Polacz(argumenty)) };
				l.RemoveRange(p, k - p + 1);
				l.InsertRange(p, wywolanie);
				p += 1;
			}
			return l;
		}

		/// <summary>Koniec pierwszego polecenia: indeks ';' albo Count.</summary>
		private static int KoniecPolecenia(List<Wezel> l)
		{
			int k = l.FindIndex(w => w.JestZnak(";"));
			return k < 0 ? l.Count : k;
		}

		/// <summary>FROM t WITH (UPDLOCK, HOLDLOCK) -> FROM t ... FOR UPDATE (blokada do końca transakcji).</summary>
		private static List<Wezel> Blokada(List<Wezel> l)
		{
			int i = l.FindIndex(w => w.Jest("WITH"));
			if (i < 0) return l;
			int g = Nastepny(l, i + 1);
			if (g >= l.Count || l[g].Rodzaj != Rodzaj.Grupa || !l[g].Dzieci.Exists(w => w.Jest("UPDLOCK"))) return l;
			l.RemoveRange(i, g - i + 1);
			l.Insert(KoniecPolecenia(l), new Wezel(Rodzaj.Nazwa, " FOR UPDATE"));
			return l;
		}

		/// <summary>INSERT ... OUTPUT inserted.c SELECT ... -> INSERT ... SELECT ... RETURNING c.</summary>
		private static List<Wezel> Output(List<Wezel> l)
		{
			int u = Nastepny(l, 0);
			int o = l.FindIndex(w => w.Jest("OUTPUT"));
			if (u >= l.Count || !l[u].Jest("INSERT") || o < 0) return l;
			int s = l.FindIndex(o, w => w.Jest("SELECT"));
			if (s < 0) return l;
			List<Wezel> kolumny = l.GetRange(o + 1, s - o - 1).FindAll(w => !w.Jest("inserted") && !w.JestZnak("."));
			l.RemoveRange(o, s - o);
			l.Insert(KoniecPolecenia(l), new Wezel(Rodzaj.Nazwa, " RETURNING " + Tekst(Przytnij(kolumny))));
			return l;
		}

		/// <summary>
		/// Polecenia wsadu T-SQL nie rozdzielone średnikiem: przed SELECT, który zaczyna nowe
		/// polecenie (nie następuje po INSERT ... [(kolumny)], UNION [ALL] ani na początku), wstawia ';'.
		/// </summary>
		private static List<Wezel> Podzial(List<Wezel> l)
		{
			for (int i = 0; i < l.Count; i++)
			{
				if (!l[i].Jest("SELECT"))
					continue;
				int p = i - 1;
				while (p >= 0 && l[p].Rodzaj == Rodzaj.Odstep) p--;
				if (p < 0 || l[p].JestZnak(";") || l[p].Jest("UNION") || l[p].Jest("ALL") || l[p].Jest("INTO") || l[p].Jest("INSERT") || l[p].Jest("AS"))
					continue;
				// INSERT [INTO] tabela [(kolumny)] SELECT
				int q = p;
				if (l[q].Rodzaj == Rodzaj.Grupa)
				{
					q--;
					while (q >= 0 && l[q].Rodzaj == Rodzaj.Odstep) q--;
				}
				if (q >= 0 && l[q].Rodzaj == Rodzaj.Nazwa)
				{
					int r = q - 1;
					while (r >= 0 && (l[r].Rodzaj == Rodzaj.Odstep || l[r].JestZnak(".") || (l[r].Rodzaj == Rodzaj.Nazwa && r + 1 < l.Count && l[r + 1].JestZnak("."))))
						r--;
					if (r >= 0 && (l[r].Jest("INTO") || l[r].Jest("INSERT")))
						continue;
				}
				l.Insert(i, new Wezel(Rodzaj.Znak, ";"));
				l.Insert(i + 1, new Wezel(Rodzaj.Odstep, " "));
				i += 2;
			}
			return l;
		}

		/// <summary>
		/// UPDATE t SET ... FROM t JOIN ... [WHERE ...] -> UPDATE t JOIN ... SET ... [WHERE ...].
		/// </summary>
		private static List<Wezel> UpdateFrom(List<Wezel> l)
		{
			int u = Nastepny(l, 0);
			if (u >= l.Count || !l[u].Jest("UPDATE"))
				return l;
			int set = l.FindIndex(u, e => e.Jest("SET"));
			if (set < 0)
				return l;
			int from = l.FindIndex(set, e => e.Jest("FROM"));
			if (from < 0)
				return l;
			int where = l.FindIndex(from, e => e.Jest("WHERE") || e.JestZnak(";"));
			if (where < 0)
				where = l.Count;
			List<Wezel> w = new List<Wezel>();
			w.AddRange(l.GetRange(0, u + 1));
			w.Add(new Wezel(Rodzaj.Odstep, " "));
			w.AddRange(Przytnij(l.GetRange(from + 1, where - from - 1)));
			w.Add(new Wezel(Rodzaj.Odstep, " "));
			w.AddRange(Przytnij(l.GetRange(set, from - set)));
			w.Add(new Wezel(Rodzaj.Odstep, " "));
			w.AddRange(l.GetRange(where, l.Count - where));
			return w;
		}

		/// <summary>[EXEC] sp_configure 'opcja', n -> CALL sp_configure('opcja', n); RECONFIGURE -> DO 0.</summary>
		private static List<Wezel> Konfiguracja(List<Wezel> l)
		{
			for (int i = 0; i < l.Count; i++)
			{
				if (l[i].Jest("RECONFIGURE"))
					l[i] = new Wezel(Rodzaj.Nazwa, "DO 0");
				if (!l[i].Jest("sp_configure"))
					continue;
				int p = i - 1;
				while (p >= 0 && l[p].Rodzaj == Rodzaj.Odstep) p--;
				if (p < 0 || !(l[p].Jest("EXEC") || l[p].Jest("EXECUTE")))
					p = i;
				// argumenty: do końca wiersza (albo do innego słowa)
				int k = i + 1;
				while (k < l.Count && (l[k].Rodzaj == Rodzaj.Tekst || l[k].Rodzaj == Rodzaj.Liczba || l[k].JestZnak(",")
					|| (l[k].Rodzaj == Rodzaj.Odstep && l[k].Tekst.IndexOf('\n') < 0)))
					k++;
				string argumenty = Tekst(Przytnij(l.GetRange(i + 1, k - i - 1)));
				l.RemoveRange(p, k - p);
				l.Insert(p, new Wezel(Rodzaj.Nazwa, "CALL sp_configure(" + argumenty + ");"));
				i = p;
			}
			return l;
		}

		/// <summary>... EXECUTE ('polecenie') -> ...; polecenie (przepisane).</summary>
		private static List<Wezel> Execute(List<Wezel> l)
		{
			for (int i = 0; i < l.Count; i++)
			{
				if (!(l[i].Jest("EXECUTE") || l[i].Jest("EXEC")))
					continue;
				int j = Nastepny(l, i + 1);
				if (j >= l.Count || l[j].Rodzaj != Rodzaj.Grupa)
					continue;
				List<Wezel> d = Przytnij(l[j].Dzieci);
				if (d.Count != 1 || d[0].Rodzaj != Rodzaj.Tekst || !d[0].Tekst.StartsWith("'"))
					continue;
				string wew = d[0].Tekst.Substring(1, d[0].Tekst.Length - 2).Replace("''", "'");
				bool naPoczatku = Nastepny(l, 0) == i;
				l.RemoveRange(i, j - i + 1);
				l.Insert(i, new Wezel(Rodzaj.Nazwa, (naPoczatku ? "" : "; ") + Przepisz(wew)));
			}
			return l;
		}

		/// <summary>IF [NOT] EXISTS (...) polecenie -> BEGIN NOT ATOMIC IF ... THEN polecenie; END IF; END.</summary>
		/// <summary>Słowa, od których zaczyna się polecenie w bloku BEGIN ... END.</summary>
		private static readonly string[] PoczatekPolecenia = { "CREATE", "ALTER", "DROP", "INSERT", "UPDATE", "DELETE" };

		private static List<Wezel> IfExists(List<Wezel> l)
		{
			int i = Nastepny(l, 0);
			if (i >= l.Count || !l[i].Jest("IF"))
				return l;
			int j = Nastepny(l, i + 1);
			if (j < l.Count && l[j].Jest("NOT"))
				j = Nastepny(l, j + 1);
			if (j >= l.Count || !l[j].Jest("EXISTS"))
				return l;
			int g = Nastepny(l, j + 1);
			if (g >= l.Count || l[g].Rodzaj != Rodzaj.Grupa)
				return l;
			int s = Nastepny(l, g + 1);
			if (s >= l.Count)
				return l;
			if (l[s].Jest("BEGIN"))
			{
				// IF ... BEGIN polecenia END: polecenia bloku; następne zaczyna się w nowym wierszu od słowa polecenia.
				List<Wezel> blok = Przytnij(l.GetRange(s + 1, l.Count - s - 1));
				if (blok.Count == 0 || !blok[blok.Count - 1].Jest("END"))
					return l;
				l = l.GetRange(0, s);
				for (int k = 0; k < blok.Count - 1; k++)
				{
					if (k > 0 && blok[k - 1].Rodzaj == Rodzaj.Odstep && blok[k - 1].Tekst.Contains("\n")
						&& Array.Exists(PoczatekPolecenia, p => blok[k].Jest(p)))
						l.Add(new Wezel(Rodzaj.Znak, ";"));
					l.Add(blok[k]);
				}
			}
			List<Wezel> w = new List<Wezel>();
			w.Add(new Wezel(Rodzaj.Nazwa, "BEGIN NOT ATOMIC "));
			w.AddRange(l.GetRange(i, g - i + 1));
			w.Add(new Wezel(Rodzaj.Nazwa, " THEN "));
			List<Wezel> reszta = Przytnij(l.GetRange(s, l.Count - s));
			if (reszta.Count > 0 && reszta[reszta.Count - 1].JestZnak(";"))
				reszta.RemoveAt(reszta.Count - 1);
			w.AddRange(reszta);
			w.Add(new Wezel(Rodzaj.Nazwa, "; END IF; END"));
			return w;
		}

		#endregion
	}
}
