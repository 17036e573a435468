// Infra.Bazy.Narzedzia: helpers over the DataSets that DostepBd fills: rows into objects, one row's
// values into another row.
using System;
using System.Data;

namespace Infra.Bazy
{
	/// <summary>
	/// Narzędzia do danych odczytanych z bazy.
	/// </summary>
	public static class Narzedzia
	{
		/// <summary>
		/// Zamienia wiersze tabeli na obiekty.
		/// </summary>
		/// <param name="tabela">Tabela z wierszami.</param>
		/// <param name="konwersja">Zamiana wiersza na obiekt.</param>
		public static T[] DataTable2Obiekt<T>(DataTable tabela, Func<DataRow, T> konwersja)
		{
			T[] wynik = new T[tabela.Rows.Count];
			for (int i = 0; i < wynik.Length; i++)
				wynik[i] = konwersja(tabela.Rows[i]);
			return wynik;
		}

		/// <summary>
		/// Zamienia na obiekty wiersze pierwszej tabeli zbioru danych (pusty zbiór - brak obiektów).
		/// </summary>
		/// <param name="ds">Zbiór danych wypełniony jednym zapytaniem.</param>
		/// <param name="konwersja">Zamiana wiersza na obiekt.</param>
		public static T[] DataTable2Obiekt<T>(DataSet ds, Func<DataRow, T> konwersja)
		{
			if (ds.Tables.Count == 0)
				return new T[0];
			return DataTable2Obiekt(ds.Tables[0], konwersja);
		}

		/// <summary>
		/// Przepisuje do wiersza docelowego wartości kolumn o tych samych nazwach z wiersza
		/// źródłowego (kolumny wyliczane i tylko do odczytu pomija).
		/// </summary>
		/// <param name="zrodlo">Wiersz źródłowy.</param>
		/// <param name="cel">Wiersz docelowy.</param>
		public static void KopiujWiersz(DataRow zrodlo, DataRow cel)
		{
			foreach (DataColumn k in cel.Table.Columns)
			{
				if (k.ReadOnly || k.Expression.Length > 0 || !zrodlo.Table.Columns.Contains(k.ColumnName))
					continue;
				cel[k] = zrodlo[k.ColumnName];
			}
		}
	}
}
