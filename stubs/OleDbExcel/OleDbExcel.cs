// Stand-in for the OLE DB providers of Excel workbooks (Microsoft.Jet.OLEDB.4.0 for .xls,
// Microsoft.ACE.OLEDB.12.0 for .xlsx), which exist only on Windows; Mono's System.Data.OleDb throws
// NotImplementedException. Only what GenerSQL's FrmAmorPobierzExcel calls: an OleDbConnection over
// the workbook named by "Data Source=" and an OleDbDataAdapter whose "select * from [Sheet$]" fills
// a DataTable with that sheet - the header row gives the column names, each further non-empty row a
// row. The workbook is read through ExcelDataReader (NuGet). Compiled into GenerSQL (GenerSQL.csproj),
// where these types stand before System.Data's of the same names.
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace System.Data.OleDb
{
	/// <summary>Połączenie ze skoroszytem Excel (plik z "Data Source=").</summary>
	internal sealed class OleDbConnection : IDisposable
	{
		public string ConnectionString { get; set; }

		public OleDbConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		internal string Plik
		{
			get { return Regex.Match(ConnectionString ?? "", @"Data Source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value.Trim(); }
		}

		public void Dispose()
		{
		}
	}

	/// <summary>Wczytanie arkusza skoroszytu do tabeli.</summary>
	internal sealed class OleDbDataAdapter
	{
		readonly string polecenie;
		readonly OleDbConnection polaczenie;

		public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
		{
			polecenie = selectCommandText;
			polaczenie = selectConnection;
		}

		public int Fill(DataTable dataTable)
		{
			string arkusz = Regex.Match(polecenie ?? "", @"from\s*\[([^\]]*)\$\]", RegexOptions.IgnoreCase).Groups[1].Value;
			int wiersze = 0;
			using (FileStream plik = File.Open(polaczenie.Plik, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (IExcelDataReader czytnik = ExcelReaderFactory.CreateReader(plik))
			{
				while (!string.Equals(czytnik.Name, arkusz, StringComparison.OrdinalIgnoreCase))
					if (!czytnik.NextResult())
						throw new InvalidOperationException("Brak arkusza '" + arkusz + "$' w skoroszycie " + polaczenie.Plik);
				if (!czytnik.Read())
					return 0;
				string[] kolumny = new string[czytnik.FieldCount];
				for (int i = 0; i < kolumny.Length; i++)
				{
					string nazwa = Convert.ToString(czytnik.GetValue(i)).Trim();
					kolumny[i] = nazwa.Length > 0 ? nazwa : "F" + (i + 1);
					if (!dataTable.Columns.Contains(kolumny[i]))
						dataTable.Columns.Add(kolumny[i], typeof(object));
				}
				while (czytnik.Read())
				{
					DataRow wiersz = dataTable.NewRow();
					bool pusty = true;
					for (int i = 0; i < kolumny.Length && i < czytnik.FieldCount; i++)
					{
						object wartosc = czytnik.GetValue(i);
						if (wartosc == null || wartosc is string && ((string)wartosc).Length == 0)
							continue;
						wiersz[kolumny[i]] = wartosc;
						pusty = false;
					}
					if (pusty)
						continue;
					dataTable.Rows.Add(wiersz);
					wiersze++;
				}
			}
			return wiersze;
		}
	}
}
