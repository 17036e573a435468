// Odwzorowanie kolumn tabel e-ZLA (KPImportZLA, KPImportZLAUmowy) na pola klas dziedzinowych: pole ma
// nazwę kolumny od małej litery; z wiersza czyta się kolumny, które wiersz ma, a do zapytań idą
// trójki parametrów (wartość, DbType, rozmiar) dla @0, @1, ...
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Infra.KP.Dziedzinowa
{
    internal static class KolumnyEZLA
    {
        private static FieldInfo Pole(Type t, string kolumna)
        {
            return t.GetField(char.ToLower(kolumna[0]) + kolumna.Substring(1), BindingFlags.Public | BindingFlags.Instance);
        }

        /// <summary>Obiekt z wiersza: każda kolumna wiersza, której odpowiada pole, wypełnia pole.</summary>
        internal static T ZWiersza<T>(DataRow dr) where T : new()
        {
            T x = new T();
            foreach (DataColumn c in dr.Table.Columns)
            {
                FieldInfo f = Pole(typeof(T), c.ColumnName);
                if (f == null || dr.IsNull(c)) continue;
                object v = dr[c];
                Type typ = Nullable.GetUnderlyingType(f.FieldType) ?? f.FieldType;
                if (typ == typeof(char)) { string s = v.ToString(); if (s.Length > 0) f.SetValue(x, s[0]); }
                else if (typ == typeof(string)) f.SetValue(x, v.ToString());
                else f.SetValue(x, Convert.ChangeType(v, typ));
            }
            return x;
        }

        /// <summary>Parametry (wartość, DbType, rozmiar) pól podanych kolumn, w ich kolejności.</summary>
        internal static object[] Parametry(object x, params string[] kolumny)
        {
            List<object> w = new List<object>();
            foreach (string k in kolumny)
            {
                FieldInfo f = Pole(x.GetType(), k);
                object v = f.GetValue(x);
                Type typ = Nullable.GetUnderlyingType(f.FieldType) ?? f.FieldType;
                if (typ == typeof(DateTime)) w.AddRange(new object[] { v ?? DBNull.Value, DbType.DateTime, 8 });
                else if (typ == typeof(int)) w.AddRange(new object[] { v ?? DBNull.Value, DbType.Int32, 4 });
                else if (typ == typeof(bool)) w.AddRange(new object[] { v ?? DBNull.Value, DbType.Boolean, 1 });
                else
                {
                    string s = v == null ? null : v.ToString();
                    w.AddRange(new object[] { (object)s ?? DBNull.Value, DbType.AnsiString, s == null ? 1 : Math.Max(1, s.Length) });
                }
            }
            return w.ToArray();
        }

        /// <summary>"@0, @1, ..." dla n parametrów od numeru od.</summary>
        internal static string Znaczniki(int od, int n)
        {
            string[] z = new string[n];
            for (int i = 0; i < n; i++) z[i] = "@" + (od + i);
            return string.Join(", ", z);
        }

        /// <summary>"K1=@od, K2=@od+1, ..." dla listy kolumn.</summary>
        internal static string Przypisania(int od, string[] kolumny, string separator)
        {
            string[] z = new string[kolumny.Length];
            for (int i = 0; i < kolumny.Length; i++) z[i] = kolumny[i] + "=@" + (od + i);
            return string.Join(separator, z);
        }

        internal static object[] Razem(params object[][] czesci)
        {
            List<object> w = new List<object>();
            foreach (object[] c in czesci) w.AddRange(c);
            return w.ToArray();
        }
    }
}
