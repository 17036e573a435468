// Part of the database stand-in (framework, used by DostepBd): a reader over MySqlConnector's
// reader that gives bit(1) columns as Boolean, as SQL Server does (MariaDB sends them as UInt64).
// DostepBd hands it out and fills its DataTables and DataSets from it.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;

namespace Infra.Bazy
{
	/// <summary>
	/// Czytnik wyniku, w którym kolumny bit(1) mają typ <see cref="bool"/>; pozostałe kolumny
	/// przekazuje bez zmian.
	/// </summary>
	internal sealed class CzytnikBitJakoBool : DbDataReader
	{
		private readonly DbDataReader r;
		/// <summary>Które kolumny bieżącego wyniku są typu bit(1).</summary>
		private bool[] bit;

		public CzytnikBitJakoBool(DbDataReader czytnik)
		{
			r = czytnik;
			UstalKolumny();
		}

		private void UstalKolumny()
		{
			int ile = r.IsClosed ? 0 : r.FieldCount;
			bit = new bool[ile];
			DataTable schemat = null;
			for (int i = 0; i < ile; i++)
			{
				if (!string.Equals(r.GetDataTypeName(i), "BIT", StringComparison.OrdinalIgnoreCase))
					continue;
				if (schemat == null)
					schemat = r.GetSchemaTable();
				bit[i] = schemat != null && Convert.ToInt32(schemat.Rows[i][SchemaTableColumn.ColumnSize]) == 1;
			}
		}

		private bool CzyBit(int i)
		{
			return i < bit.Length && bit[i];
		}

		private object Zamien(int i, object wartosc)
		{
			if (!CzyBit(i) || wartosc == null || wartosc == DBNull.Value)
				return wartosc;
			return Convert.ToUInt64(wartosc) != 0;
		}

		public override object GetValue(int ordinal)
		{
			return Zamien(ordinal, r.GetValue(ordinal));
		}

		public override int GetValues(object[] values)
		{
			int n = r.GetValues(values);
			for (int i = 0; i < n; i++)
				values[i] = Zamien(i, values[i]);
			return n;
		}

		public override object this[int ordinal] { get { return GetValue(ordinal); } }
		public override object this[string name] { get { return GetValue(r.GetOrdinal(name)); } }

		public override Type GetFieldType(int ordinal)
		{
			return CzyBit(ordinal) ? typeof(bool) : r.GetFieldType(ordinal);
		}

		public override DataTable GetSchemaTable()
		{
			DataTable schemat = r.GetSchemaTable();
			if (schemat != null)
				for (int i = 0; i < bit.Length && i < schemat.Rows.Count; i++)
					if (bit[i])
						schemat.Rows[i][SchemaTableColumn.DataType] = typeof(bool);
			return schemat;
		}

		public override bool NextResult()
		{
			bool jest = r.NextResult();
			UstalKolumny();
			return jest;
		}

		public override bool Read() { return r.Read(); }
		public override void Close() { r.Close(); }
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				r.Dispose();
			base.Dispose(disposing);
		}

		public override int Depth { get { return r.Depth; } }
		public override int FieldCount { get { return r.FieldCount; } }
		public override bool HasRows { get { return r.HasRows; } }
		public override bool IsClosed { get { return r.IsClosed; } }
		public override int RecordsAffected { get { return r.RecordsAffected; } }
		public override bool GetBoolean(int ordinal) { return r.GetBoolean(ordinal); }
		public override byte GetByte(int ordinal) { return r.GetByte(ordinal); }
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return r.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override char GetChar(int ordinal) { return r.GetChar(ordinal); }
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return r.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override string GetDataTypeName(int ordinal) { return r.GetDataTypeName(ordinal); }
		public override DateTime GetDateTime(int ordinal) { return r.GetDateTime(ordinal); }
		public override decimal GetDecimal(int ordinal) { return r.GetDecimal(ordinal); }
		public override double GetDouble(int ordinal) { return r.GetDouble(ordinal); }
		public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
		public override float GetFloat(int ordinal) { return r.GetFloat(ordinal); }
		public override Guid GetGuid(int ordinal) { return r.GetGuid(ordinal); }
		public override short GetInt16(int ordinal) { return r.GetInt16(ordinal); }
		public override int GetInt32(int ordinal) { return r.GetInt32(ordinal); }
		public override long GetInt64(int ordinal) { return r.GetInt64(ordinal); }
		public override string GetName(int ordinal) { return r.GetName(ordinal); }
		public override int GetOrdinal(string name) { return r.GetOrdinal(name); }
		public override string GetString(int ordinal) { return r.GetString(ordinal); }
		public override bool IsDBNull(int ordinal) { return r.IsDBNull(ordinal); }
	}

	/// <summary>
	/// Wypełnianie tabel i zbiorów danych z czytnika (chronione metody <see cref="DataAdapter"/>),
	/// tak jak robi to DataAdapter bazy: te same nazwy tabel, kolumny dopisywane według wyniku.
	/// </summary>
	internal sealed class WypelnianieZCzytnika : DataAdapter
	{
		/// <summary>Wypełnia tabelę pierwszym wynikiem czytnika.</summary>
		public int Wypelnij(DataTable tabela, IDataReader czytnik)
		{
			return Fill(new[] { tabela }, czytnik, 0, 0);
		}

		/// <summary>Wypełnia tabelę zbioru danych o podanej nazwie (kolejne wyniki: nazwa1, nazwa2, ...).</summary>
		public int Wypelnij(DataSet ds, string tabela, IDataReader czytnik)
		{
			return Fill(ds, tabela, czytnik, 0, 0);
		}
	}
}
