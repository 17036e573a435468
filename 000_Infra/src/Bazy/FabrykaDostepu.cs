// Infra.Bazy.FabrykaDostepu: makes a DostepBd from a connection string. A SQL Server / OLE DB
// style string (from a UDL file's third line or from the start's config) is mapped to the form of
// MySqlConnector, which reaches the MariaDB stand-in: Data Source=host,port -> Server and Port,
// Initial Catalog -> Database, User ID and Password kept, Provider and the like dropped.
using System;
using System.Data.Common;
using MySqlConnector;

namespace Infra.Bazy
{
	/// <summary>
	/// Tworzy obiekty dostępu do bazy danych.
	/// </summary>
	public static class FabrykaDostepu
	{
		/// <summary>
		/// Tworzy dostęp do bazy danych wskazanej tekstem połączenia.
		/// </summary>
		/// <param name="polaczenie">Tekst połączenia (postać SQL Server/OLE DB albo MySqlConnector).</param>
		public static DostepBd DajDostepBd(string polaczenie)
		{
			return new DostepBd(TekstPolaczenia(polaczenie));
		}

		/// <summary>
		/// Zamienia tekst połączenia w postaci SQL Server/OLE DB na postać MySqlConnector
		/// (tekst już w tej postaci przechodzi bez zmian).
		/// </summary>
		/// <param name="polaczenie">Tekst połączenia.</param>
		public static string TekstPolaczenia(string polaczenie)
		{
			if (polaczenie == null)
				throw new ArgumentNullException("polaczenie");
			DbConnectionStringBuilder wej = new DbConnectionStringBuilder();
			wej.ConnectionString = polaczenie.Trim().Trim('\uFEFF', '\0');
			MySqlConnectionStringBuilder wyj = new MySqlConnectionStringBuilder();
			foreach (string klucz in wej.Keys)
			{
				string wartosc = Convert.ToString(wej[klucz]);
				switch (klucz.ToLowerInvariant().Replace(" ", ""))
				{
					case "datasource":
					case "server":
					case "address":
					case "addr":
					case "host":
					case "networkaddress":
						// host[\instancja][,port]
						string host = wartosc;
						int przecinek = host.IndexOf(',');
						if (przecinek >= 0)
						{
							wyj.Port = uint.Parse(host.Substring(przecinek + 1).Trim());
							host = host.Substring(0, przecinek);
						}
						int ukosnik = host.IndexOf('\\');
						if (ukosnik >= 0)
							host = host.Substring(0, ukosnik);
						if (host.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase))
							host = host.Substring(4);
						if (host == "." || host == "(local)")
							host = "127.0.0.1";
						wyj.Server = host.Trim();
						break;
					case "port":
						wyj.Port = uint.Parse(wartosc);
						break;
					case "initialcatalog":
					case "database":
						wyj.Database = wartosc;
						break;
					case "userid":
					case "uid":
					case "user":
					case "username":
						wyj.UserID = wartosc;
						break;
					case "password":
					case "pwd":
						wyj.Password = wartosc;
						break;
					case "connecttimeout":
					case "connectiontimeout":
					case "timeout":
						wyj.ConnectionTimeout = uint.Parse(wartosc);
						break;
					default:
						// Provider, Persist Security Info, Integrated Security, Workstation ID, ...:
						// nie dotyczą MariaDB.
						break;
				}
			}
			if (string.IsNullOrEmpty(wyj.Server))
				throw new ArgumentException("Tekst połączenia nie wskazuje serwera: " + polaczenie);
			wyj.CharacterSet = "utf8mb4";
			// daty zerowe MariaDB (SQL Server ich nie zna) czytane jako DateTime.MinValue
			wyj.ConvertZeroDateTime = true;
			return wyj.ConnectionString;
		}
	}
}
