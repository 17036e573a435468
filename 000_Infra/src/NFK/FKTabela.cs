// Wspólna podstawa klas dziedzinowych księgowości (Infra.NFK), których brakowało w częściach: każda
// klasa FKxxx odwzorowuje tabelę o tej samej nazwie, jej publiczne pola to kolumny tabeli (nazwy pól
// jak nazwy kolumn). Wywołujący (GenerSQL ImportMagic) ustawia bazę i uprawnienia przez SetBaza /
// SetUprawnienia, wypełnia pola i woła Dopisz / Modyfikuj; CzyIstnieje i DajObiekt szukają po kluczu.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.NFK
{
    /// <summary>
    /// Wiersz tabeli księgowej: pola publiczne klasy pochodnej są kolumnami tabeli o nazwie klasy.
    /// </summary>
    [InitDb]
    [InitUpr]
    public abstract class FKTabela
    {
        /// <summary>Baza danych klas księgowych (ustawiana przez SetBaza).</summary>
        protected static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        protected static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny klucza tabeli (nazwy pól).</summary>
        protected abstract string[] Klucz { get; }

        /// <summary>Nazwa tabeli: nazwa klasy.</summary>
        protected string Tabela { get { return GetType().Name; } }

        private static FieldInfo[] Pola(Type t)
        {
            return t.GetFields(BindingFlags.Public | BindingFlags.Instance);
        }

        /// <summary>Trójka parametru (wartość, DbType, rozmiar) dla wartości pola.</summary>
        protected static object[] Parametr(object w)
        {
            if (w == null) return new object[] { null, DbType.AnsiString, 1 };
            if (w is char) w = w.ToString();
            if (w is string) return new object[] { w, DbType.AnsiString, Math.Max(1, ((string)w).Length) };
            if (w is bool) return new object[] { w, DbType.Boolean, 1 };
            if (w is DateTime) return new object[] { w, DbType.DateTime, 8 };
            if (w is decimal) return new object[] { w, DbType.Decimal, 17 };
            if (w is double) return new object[] { w, DbType.Double, 8 };
            if (w is short) return new object[] { w, DbType.Int16, 2 };
            return new object[] { Convert.ToInt32(w), DbType.Int32, 4 };
        }

        private static object[] Parametry(IEnumerable<object> wartosci)
        {
            return wartosci.SelectMany(Parametr).ToArray();
        }

        private static string Warunek(string[] kolumny, int od)
        {
            return string.Join(" AND ", kolumny.Select((k, i) => k + "=@" + (od + i)));
        }

        /// <summary>Dopisuje wiersz z wartościami wszystkich pól.</summary>
        public bool Dopisz()
        {
            FieldInfo[] pola = Pola(GetType());
            string polecenie = "insert into " + Tabela + " (" + string.Join(", ", pola.Select(p => p.Name))
                + ") values (" + string.Join(", ", pola.Select((p, i) => "@" + i)) + ")";
            return baza.PolBezW(polecenie, Parametry(pola.Select(p => p.GetValue(this)))) == 1;
        }

        /// <summary>Zapisuje pola spoza klucza w wierszu o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            FieldInfo[] pola = Pola(GetType()).Where(p => !Klucz.Contains(p.Name)).ToArray();
            string polecenie = "update " + Tabela + " set " + string.Join(", ", pola.Select((p, i) => p.Name + "=@" + i))
                + " where " + Warunek(Klucz, pola.Length);
            object[] wartosci = pola.Select(p => p.GetValue(this))
                .Concat(Klucz.Select(k => GetType().GetField(k).GetValue(this))).ToArray();
            return baza.PolBezW(polecenie, Parametry(wartosci)) == 1;
        }

        /// <summary>Czy w tabeli jest wiersz o podanych wartościach kolumn.</summary>
        protected static bool Istnieje(string tabela, string[] kolumny, params object[] wartosci)
        {
            return baza.PolDajInt("select count(*) from " + tabela + " where " + Warunek(kolumny, 0), Parametry(wartosci)) > 0;
        }

        /// <summary>Wiersze tabeli klasy T o podanych wartościach kolumn (wg klucza).</summary>
        protected static List<T> DajListe<T>(string[] kolumny, params object[] wartosci) where T : FKTabela, new()
        {
            T wzor = new T();
            DataTable dt = baza.PolDajDT_DA("select * from " + wzor.Tabela + " where " + Warunek(kolumny, 0)
                + " order by " + string.Join(", ", wzor.Klucz), Parametry(wartosci));
            return dt.Rows.Cast<DataRow>().Select(ZWiersza<T>).ToList();
        }

        /// <summary>Obiekt klasy T o podanych wartościach kolumn; brak - null.</summary>
        protected static T DajJeden<T>(string[] kolumny, params object[] wartosci) where T : FKTabela, new()
        {
            return DajListe<T>(kolumny, wartosci).FirstOrDefault();
        }

        /// <summary>Wypełnia tabelę zbioru danych wierszami tabeli o podanych wartościach kolumn.</summary>
        protected static void DoTabeli(DataTable tabela, string[] kolumny, params object[] wartosci)
        {
            DataTable dt = baza.PolDajDT_DA("select * from " + tabela.TableName + " where " + Warunek(kolumny, 0), Parametry(wartosci));
            foreach (DataRow r in dt.Rows)
            {
                DataRow n = tabela.NewRow();
                foreach (DataColumn c in dt.Columns)
                    if (tabela.Columns.Contains(c.ColumnName) && r[c] != DBNull.Value)
                        n[c.ColumnName] = Wartosc(r[c], tabela.Columns[c.ColumnName].DataType);
                tabela.Rows.Add(n);
            }
        }

        /// <summary>Obiekt z wiersza tabeli (kolumny jak pola).</summary>
        protected static T ZWiersza<T>(DataRow r) where T : FKTabela, new()
        {
            T o = new T();
            foreach (FieldInfo p in Pola(typeof(T)))
                if (r.Table.Columns.Contains(p.Name) && r[p.Name] != DBNull.Value)
                    p.SetValue(o, Wartosc(r[p.Name], Nullable.GetUnderlyingType(p.FieldType) ?? p.FieldType));
            return o;
        }

        private static object Wartosc(object w, Type typ)
        {
            if (typ == typeof(char)) return Convert.ToString(w).Length > 0 ? Convert.ToString(w)[0] : '\0';
            if (typ == typeof(bool) && w is byte[]) return ((byte[])w).Length > 0 && ((byte[])w)[0] != 0;
            if (typ == typeof(string)) return Convert.ToString(w).TrimEnd();
            return Convert.ChangeType(w, typ);
        }
    }
}
