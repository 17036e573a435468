// Missing piece of DaneInst (its caller is WczytajWszystko): the install data of the KP
// miscellaneous dictionaries (table KPSlRozne, key SymbSlow + Kod) from the install-data service,
// loaded like the other data sets: only when the service has a newer version, only rows not yet
// in the table, columns as the service's data set gives them.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;

namespace DaneInstallWS
{
	public partial class DaneInst
	{
		/// <summary>
		/// Dopisuje brakujące pozycje słowników różnych KP (KPSlRozne) z usługi danych instalacyjnych.
		/// </summary>
		public void WczytajDaneInstalacyjneKPSlRozne(DostepBd pBaza)
		{
			string kod = "KPSlRozne";
			int wesja = DajWersjeDanych(kod);
			int wNowa = infraDane.DajWersjeDanych(kod, wesja, 0, 0);
			if (wesja >= wNowa)
				return;
			splash.Napis = "Słowniki różne KP";
			DataTable dTab = DajDane(kod, wNowa);
			List<string> kolumny = new List<string>();
			foreach (DataColumn c in dTab.Columns)
				if (!string.Equals(c.ColumnName, "Oper", StringComparison.OrdinalIgnoreCase)
					&& !string.Equals(c.ColumnName, "DataCzas", StringComparison.OrdinalIgnoreCase))
					kolumny.Add(c.ColumnName);
			// @0, @1 - klucz; @2... - wartości kolumn
			string sql = "if not exists (select * from KPSlRozne where SymbSlow = @0 and Kod = @1) "
				+ " insert into KPSlRozne (" + string.Join(", ", kolumny) + ", Oper, DataCzas) values (";
			for (int k = 0; k < kolumny.Count; k++)
				sql += "@" + (k + 2) + ", ";
			sql += "'Instalacja', getdate())";
			Exception blad = null;
			foreach (DataRow dRow in dTab.Rows)
				try
				{
					List<object> par = new List<object>();
					string symb = dRow["SymbSlow"].ToString(), kodPoz = dRow["Kod"].ToString();
					par.AddRange(new object[] { symb, DbType.AnsiString, symb.Length, kodPoz, DbType.AnsiString, kodPoz.Length });
					foreach (string k in kolumny)
					{
						object w = dRow[k];
						string s = w == DBNull.Value ? "" : w.ToString();
						par.AddRange(new object[] { w, DbType.AnsiString, Math.Max(1, s.Length) });
					}
					pBaza.PolBezW(sql, par.ToArray());
				}
				catch (Exception e) { blad = e; }
			// Wiersz, który nie wszedł: błąd pokazany, wersja niezapisana (zestaw wczytany znowu następnym razem).
			if (blad == null) WpiszWersjeDanych(kod, wNowa);
			else Infra.Standardy.OknaDialogowe.ErrorSzablon("Błąd", blad);
		}
	}
}
