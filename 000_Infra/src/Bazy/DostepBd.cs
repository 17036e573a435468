// Infra.Bazy.DostepBd: the project's access to its database over ADO.NET (MySqlConnector, the
// stand-in for SQL Server). One object holds one connection and at most one transaction; the SQL
// of the callers passes through the T-SQL rewrite of stubs/SqlServer before it is executed, and
// bit(1) columns come back as Boolean, as from SQL Server (CzytnikBitJakoBool).
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using MySqlConnector;
using Stubs.SqlServer;

namespace Infra.Bazy
{
	/// <summary>
	/// Dostęp do bazy danych: połączenie, transakcja i wykonywanie poleceń SQL.
	/// Parametry poleceń podaje się trójkami (wartość, <see cref="DbType"/>, rozmiar), które
	/// wiązane są kolejno z @0, @1, ... Wartością może być też <see cref="Paczka"/>
	/// (liczba dziesiętna z precyzją i skalą).
	/// </summary>
	public class DostepBd : IDisposable
	{
		private readonly string tekstPolaczenia;
		private readonly string nazwaBazy;
		private MySqlConnection polaczenie;
		private MySqlTransaction transakcja;
		/// <summary>Ile razy otwarto połączenie (OtworzPolaczenie) bez zamknięcia.</summary>
		private int licznikOtwarc;
		/// <summary>Licznik otwarć w chwili rozpoczęcia transakcji (-1 bez transakcji).</summary>
		private int licznikPrzyTransakcji = -1;

		/// <summary>
		/// Tworzy dostęp do bazy wskazanej tekstem połączenia (w postaci MySqlConnector;
		/// tekst w postaci SQL Server/OLE DB zamienia <see cref="FabrykaDostepu"/>).
		/// </summary>
		/// <param name="tekstPolaczenia">Tekst połączenia.</param>
		public DostepBd(string tekstPolaczenia)
		{
			this.tekstPolaczenia = tekstPolaczenia;
			this.nazwaBazy = new MySqlConnectionStringBuilder(tekstPolaczenia).Database;
		}

		#region Połączenie i transakcja

		/// <summary>
		/// Czy połączenie z bazą jest otwarte.
		/// </summary>
		public bool CzyOtwarta()
		{
			return polaczenie != null && polaczenie.State == ConnectionState.Open;
		}

		/// <summary>
		/// Otwiera połączenie (jeśli nie jest otwarte). Każde otwarcie zamyka jedno
		/// <see cref="ZamknijPolaczenie"/>; połączenie zamyka się, gdy zamknięto wszystkie
		/// otwarcia i nie trwa transakcja.
		/// </summary>
		public void OtworzPolaczenie()
		{
			Otworz();
			licznikOtwarc++;
		}

		/// <summary>
		/// Zamyka połączenie otwarte przez <see cref="OtworzPolaczenie"/>. Transakcji rozpoczętej
		/// wewnątrz tego otwarcia i niezakończonej wycofuje (jak SQL Server przy zamknięciu połączenia);
		/// transakcji rozpoczętej wcześniej nie przerywa: połączenie zamknie się po <see cref="ZamknijTransakcje"/>.
		/// </summary>
		public void ZamknijPolaczenie()
		{
			if (licznikOtwarc > 0)
				licznikOtwarc--;
			if (transakcja != null && licznikOtwarc < licznikPrzyTransakcji)
				ZamknijTransakcje(false);
			if (licznikOtwarc == 0 && transakcja == null)
				Zamknij();
		}

		/// <summary>
		/// Rozpoczyna transakcję, otwierając w razie potrzeby połączenie.
		/// </summary>
		/// <returns>true, gdy transakcję rozpoczęto tutaj; false, gdy już trwała (wtedy
		/// zamyka ją ten, kto ją rozpoczął).</returns>
		public bool OtworzTransakcje()
		{
			return OtworzTransakcje(IsolationLevel.ReadCommitted);
		}

		/// <summary>
		/// Rozpoczyna transakcję o podanym poziomie izolacji, otwierając w razie potrzeby
		/// połączenie.
		/// </summary>
		/// <param name="poziom">Poziom izolacji transakcji.</param>
		/// <returns>true, gdy transakcję rozpoczęto tutaj; false, gdy już trwała.</returns>
		public bool OtworzTransakcje(IsolationLevel poziom)
		{
			if (transakcja != null)
				return false;
			Otworz();
			transakcja = polaczenie.BeginTransaction(poziom);
			licznikPrzyTransakcji = licznikOtwarc;
			return true;
		}

		/// <summary>
		/// Kończy trwającą transakcję: zatwierdza ją albo wycofuje. Bez transakcji nic nie robi.
		/// </summary>
		/// <param name="zatwierdz">true - zatwierdź (commit), false - wycofaj (rollback).</param>
		public void ZamknijTransakcje(bool zatwierdz)
		{
			if (transakcja == null)
				return;
			MySqlTransaction t = transakcja;
			transakcja = null;
			licznikPrzyTransakcji = -1;
			try
			{
				if (zatwierdz)
					t.Commit();
				else
					t.Rollback();
			}
			finally
			{
				t.Dispose();
				if (licznikOtwarc == 0)
					Zamknij();
			}
		}

		/// <summary>
		/// Czy trwa transakcja.
		/// </summary>
		public bool CzyTransakcja()
		{
			return transakcja != null;
		}

		/// <summary>
		/// Nazwa bazy danych, do której prowadzi połączenie.
		/// </summary>
		public string DajNazweBazy()
		{
			return nazwaBazy;
		}

		/// <summary>
		/// Zamyka połączenie, wycofując niezakończoną transakcję.
		/// </summary>
		public void Dispose()
		{
			ZamknijTransakcje(false);
			licznikOtwarc = 0;
			Zamknij();
		}

		private void Otworz()
		{
			if (polaczenie == null)
				polaczenie = new MySqlConnection(tekstPolaczenia);
			if (polaczenie.State != ConnectionState.Open)
			{
				if (polaczenie.State != ConnectionState.Closed)
					polaczenie.Close();
				polaczenie.Open();
			}
		}

		private void Zamknij()
		{
			if (polaczenie != null && polaczenie.State != ConnectionState.Closed)
				polaczenie.Close();
		}

		#endregion

		#region Polecenia

		/// <summary>
		/// Wykonuje polecenie, które nie zwraca wierszy (insert, update, delete, ...).
		/// </summary>
		/// <param name="polecenie">Tekst polecenia z parametrami @0, @1, ...</param>
		/// <param name="parametry">Trójki (wartość, DbType, rozmiar).</param>
		/// <returns>Liczba wierszy, których dotyczyło polecenie.</returns>
		public int PolBezW(string polecenie, params object[] parametry)
		{
			return Wykonaj(polecenie, parametry, k => k.ExecuteNonQuery());
		}

		/// <summary>
		/// Zwraca pierwszą kolumnę pierwszego wiersza wyniku jako liczbę całkowitą.
		/// Gdy wynik jest pusty albo NULL, zgłasza wyjątek.
		/// </summary>
		public int PolDajInt(string polecenie, params object[] parametry)
		{
			return Convert.ToInt32(Wartosc(polecenie, parametry));
		}

		/// <summary>
		/// Zwraca pierwszą kolumnę pierwszego wiersza wyniku jako tekst (null, gdy wynik jest
		/// pusty albo NULL).
		/// </summary>
		public string PolDajStr(string polecenie, params object[] parametry)
		{
			object w = Wykonaj(polecenie, parametry, Skalar);
			if (w == null || w == DBNull.Value)
				return null;
			return Convert.ToString(w);
		}

		/// <summary>
		/// Zwraca pierwszą kolumnę pierwszego wiersza wyniku jako datę.
		/// Gdy wynik jest pusty albo NULL, zgłasza wyjątek.
		/// </summary>
		public DateTime PolDajDateTime(string polecenie, params object[] parametry)
		{
			return Convert.ToDateTime(Wartosc(polecenie, parametry));
		}

		/// <summary>
		/// Zwraca wynik zapytania jako tabelę (wypełnianą przez DataAdapter).
		/// Jeśli liczba parametrów nie dzieli się przez trzy, a pierwszy z nich jest tekstem,
		/// jest on nazwą tabeli wyniku; pozostałe to trójki parametrów.
		/// </summary>
		public DataTable PolDajDT_DA(string polecenie, params object[] parametry)
		{
			string nazwa = null;
			if (parametry != null && parametry.Length % 3 == 1 && parametry[0] is string)
			{
				nazwa = (string)parametry[0];
				object[] reszta = new object[parametry.Length - 1];
				Array.Copy(parametry, 1, reszta, 0, reszta.Length);
				parametry = reszta;
			}
			DataTable tabela = nazwa == null ? new DataTable() : new DataTable(nazwa);
			Wykonaj(polecenie, parametry, k => Wypelnij(k, tabela));
			return tabela;
		}

		/// <summary>
		/// Wypełnia wynikiem zapytania tabelę o podanej nazwie w zbiorze danych (także typowanym:
		/// kolumny wyniku trafiają do kolumn o tych samych nazwach).
		/// </summary>
		/// <param name="polecenie">Tekst zapytania z parametrami @0, @1, ...</param>
		/// <param name="tabela">Nazwa tabeli zbioru danych.</param>
		/// <param name="ds">Zbiór danych (null - nowy).</param>
		/// <param name="parametry">Trójki (wartość, DbType, rozmiar).</param>
		/// <returns>Wypełniony zbiór danych.</returns>
		public DataSet PolDajDS_DA(string polecenie, string tabela, DataSet ds, params object[] parametry)
		{
			if (ds == null)
				ds = new DataSet();
			Wykonaj(polecenie, parametry, k =>
			{
				using (DbDataReader r = Czytnik(k, CommandBehavior.Default))
					return new WypelnianieZCzytnika().Wypelnij(ds, tabela, r);
			});
			return ds;
		}

		/// <summary>
		/// Wykonuje polecenie bez parametrów; wynik zapytania (jeśli jest) trafia do tabeli
		/// "Table" nowego zbioru danych.
		/// </summary>
		/// <param name="polecenie">Tekst polecenia.</param>
		/// <returns>Zbiór danych z wynikiem (pusty dla poleceń bez wyniku).</returns>
		public DataSet PolDajDS_DA(string polecenie)
		{
			return PolDajDS_DA(polecenie, "Table", null);
		}

		/// <summary>
		/// Zwraca czytnik wyniku zapytania. Połączenie otwarte tylko na potrzeby czytnika zamyka
		/// się wraz z nim.
		/// </summary>
		public IDataReader PolDajDataReader(string polecenie, params object[] parametry)
		{
			bool bylaOtwarta = CzyOtwarta();
			Otworz();
			try
			{
				MySqlCommand k = Polecenie(polecenie, parametry);
				return Czytnik(k, bylaOtwarta ? CommandBehavior.Default : CommandBehavior.CloseConnection);
			}
			catch
			{
				if (!bylaOtwarta && transakcja == null && licznikOtwarc == 0)
					Zamknij();
				throw;
			}
		}

		/// <summary>
		/// Zwraca wartości pierwszej kolumny wszystkich wierszy wyniku.
		/// </summary>
		public ICollection PolDajLista(string polecenie, params object[] parametry)
		{
			ArrayList lista = new ArrayList();
			Wykonaj(polecenie, parametry, k =>
			{
				using (DbDataReader r = Czytnik(k, CommandBehavior.Default))
					while (r.Read())
						lista.Add(r.GetValue(0));
				return lista.Count;
			});
			return lista;
		}

		/// <summary>
		/// Wywołuje procedurę składowaną i zwraca jej wynik jako tabelę.
		/// </summary>
		/// <param name="procedura">Nazwa procedury.</param>
		/// <param name="parametry">Trójki (wartość, DbType, rozmiar) jej kolejnych parametrów.</param>
		public DataTable ProcDajDT(string procedura, params object[] parametry)
		{
			int ile = parametry == null ? 0 : parametry.Length / 3;
			string[] nazwy = new string[ile];
			for (int i = 0; i < ile; i++)
				nazwy[i] = "@" + i;
			DataTable tabela = new DataTable(procedura);
			Wykonaj("call " + procedura + "(" + string.Join(", ", nazwy) + ")", parametry, k => Wypelnij(k, tabela));
			return tabela;
		}

		private object Wartosc(string polecenie, object[] parametry)
		{
			object w = Wykonaj(polecenie, parametry, Skalar);
			if (w == null || w == DBNull.Value)
				throw new InvalidCastException("Zapytanie nie zwróciło wartości: " + polecenie);
			return w;
		}

		/// <summary>
		/// Czytnik wyniku polecenia, w którym kolumny bit(1) są typu bool (jak w SQL Server).
		/// </summary>
		private static DbDataReader Czytnik(MySqlCommand k, CommandBehavior zachowanie)
		{
			return new CzytnikBitJakoBool(k.ExecuteReader(zachowanie));
		}

		/// <summary>
		/// Wypełnia tabelę pierwszym wynikiem polecenia (kolumny bit(1) jako bool).
		/// </summary>
		private static int Wypelnij(MySqlCommand k, DataTable tabela)
		{
			using (DbDataReader r = Czytnik(k, CommandBehavior.Default))
				return new WypelnianieZCzytnika().Wypelnij(tabela, r);
		}

		/// <summary>
		/// Pierwsza kolumna pierwszego wiersza wyniku (jak ExecuteScalar; bit(1) jako bool);
		/// null, gdy żaden wynik nie ma wierszy.
		/// </summary>
		private static object Skalar(MySqlCommand k)
		{
			using (DbDataReader r = Czytnik(k, CommandBehavior.Default))
			{
				do
				{
					if (r.FieldCount > 0 && r.Read())
						return r.GetValue(0);
				}
				while (r.NextResult());
			}
			return null;
		}

		/// <summary>
		/// Wykonuje polecenie na połączeniu (otwieranym na ten czas, jeśli było zamknięte)
		/// i w trwającej transakcji.
		/// </summary>
		private T Wykonaj<T>(string polecenie, object[] parametry, Func<MySqlCommand, T> akcja)
		{
			bool bylaOtwarta = CzyOtwarta();
			Otworz();
			try
			{
				using (MySqlCommand k = Polecenie(polecenie, parametry))
					return akcja(k);
			}
			catch (MySqlException e) when (e.ErrorCode == MySqlErrorCode.DuplicateKeyEntry)
			{
				// Powtórzony klucz w słowach SQL Server, których wywołujący szukają w treści błędu.
				throw new DataException("Violation of PRIMARY KEY constraint. Cannot insert duplicate key in object. " + e.Message, e);
			}
			finally
			{
				if (!bylaOtwarta && transakcja == null && licznikOtwarc == 0)
					Zamknij();
			}
		}

		/// <summary>
		/// Tworzy polecenie: tekst po przepisaniu form T-SQL, parametry @0, @1, ... z trójek.
		/// </summary>
		private MySqlCommand Polecenie(string polecenie, object[] parametry)
		{
			MySqlCommand k = polaczenie.CreateCommand();
			k.Transaction = transakcja;
			k.CommandTimeout = 0;
			k.CommandText = PrzepisanieTSql.Przepisz(polecenie);
			if (parametry != null)
			{
				if (parametry.Length % 3 != 0)
					throw new ArgumentException("Parametry polecenia podaje się trójkami (wartość, DbType, rozmiar).");
				for (int i = 0; i < parametry.Length; i += 3)
				{
					MySqlParameter p = k.CreateParameter();
					p.ParameterName = "@" + (i / 3);
					object wartosc = parametry[i];
					Paczka paczka = wartosc as Paczka;
					if (paczka != null)
					{
						wartosc = paczka.Wartosc;
						p.Precision = paczka.Precyzja;
						p.Scale = paczka.Skala;
					}
					if (parametry[i + 1] is DbType)
						p.DbType = (DbType)parametry[i + 1];
					if (wartosc is char)
						wartosc = wartosc.ToString();
					p.Value = wartosc ?? DBNull.Value;
					k.Parameters.Add(p);
				}
			}
			// Stand-in: a T-SQL LIKE pattern with a [..] class, given as a parameter, becomes a MariaDB RLIKE on the equivalent regex.
			foreach (MySqlParameter p in k.Parameters)
			{
				string w = p.Value as string;
				if (w == null || w.IndexOf('[') < 0) continue;
				System.Text.RegularExpressions.Regex like = new System.Text.RegularExpressions.Regex(@"\bLIKE(\s+" + p.ParameterName + @")\b", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				if (!like.IsMatch(k.CommandText)) continue;
				k.CommandText = like.Replace(k.CommandText, "RLIKE$1");
				System.Text.StringBuilder r = new System.Text.StringBuilder("^");
				for (int j = 0; j < w.Length; j++)
				{
					char c = w[j];
					if (c == '%') r.Append(".*");
					else if (c == '_') r.Append('.');
					else if (c == '[') { int z = w.IndexOf(']', j); if (z < 0) { r.Append(@"\["); continue; } r.Append(w, j, z - j + 1); j = z; }
					else r.Append(System.Text.RegularExpressions.Regex.Escape(c.ToString()));
				}
				p.Value = r.Append('$').ToString();
			}
			return k;
		}

		#endregion
	}
}
