// Uzupełnienie KPSlownika składników płac (KPSKLPLDataSet z KPSKLPLDataSet.xsd): relacje, po których
// CtrlXSlSkPl liczy kolumny opisowe (Parent(...)), czyszczenie przed wczytaniem i zapamiętanie
// w tabelach obiektów zapisanych do bazy (AktualizujRekord) lub usuniętych (UsunZapisSlownika).
using System;
using System.Data;
using System.Reflection;
using Infra.XInfra.XKPSlowniki;

namespace Infra.XInfra
{
    /// <summary>Przepisywanie obiektów dziedzinowych do wierszy zbiorów danych słowników.</summary>
    public static class WierszSlownika
    {
        /// <summary>
        /// Przepisuje pola publiczne obiektu do kolumn o tych samych nazwach (bez względu na wielkość
        /// liter; kolumny wyliczane pomija) wiersza o kluczu obiektu; brakujący wiersz dopisuje.
        /// </summary>
        public static DataRow AktualizujRekord(DataTable t, object obiekt)
        {
            // A null object yields null and leaves the table untouched.
            if (obiekt == null) return null;
            Type typ = obiekt.GetType();
            // The key is read from the object's fields named like the table's primary key columns,
            // in key order. Rows.Find throws MissingPrimaryKeyException when the table has no
            // primary key, so any table passed here needs one set.
            object[] klucz = new object[t.PrimaryKey.Length];
            for (int i = 0; i < klucz.Length; i++) klucz[i] = Wartosc(typ, obiekt, t.PrimaryKey[i]);
            DataRow r = t.Rows.Find(klucz);
            // When no row has the key, a detached row is built and added to the table only after
            // all fields are copied, so it enters the table with its values already in place.
            bool nowy = r == null;
            if (nowy) r = t.NewRow();
            foreach (DataColumn c in t.Columns)
            {
                // Assigning to read-only and expression columns throws, so they are skipped. A
                // column is filled only from a public instance field of the same name, ignoring
                // case (field kodSkl fills column KodSkl). Other columns keep their current or
                // default value.
                if (c.ReadOnly || !string.IsNullOrEmpty(c.Expression)) continue;
                FieldInfo f = typ.GetField(c.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (f != null) r[c] = Wartosc(typ, obiekt, c);
            }
            if (nowy) t.Rows.Add(r);
            // Accepting the changes leaves the row Unchanged, so an added or edited row is not
            // reported as a pending change of the dataset.
            r.AcceptChanges();
            return r;
        }

        /// <summary>
        /// Takes the value from the field named like the column. A missing field or a null value
        /// becomes DBNull, and a char goes into a string column as one letter ('A' becomes "A"). A
        /// value whose type differs from the column's is converted with Convert.ChangeType, which
        /// throws when no conversion exists.
        /// </summary>
        private static object Wartosc(Type typ, object obiekt, DataColumn c)
        {
            FieldInfo f = typ.GetField(c.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            object v = f == null ? null : f.GetValue(obiekt);
            if (v == null) return DBNull.Value;
            if (v is char) return c.DataType == typeof(string) ? (object)v.ToString() : v;
            return c.DataType == v.GetType() ? v : Convert.ChangeType(v, c.DataType);
        }

        /// <summary>Usuwa z tabeli wiersz o kluczu (jeśli jest).</summary>
        public static void UsunZapisSlownika(DataTable t, params object[] klucz)
        {
            // Rows.Find matches the key values against the primary key columns in order. When
            // nothing matches, the table is left as it is.
            DataRow r = t.Rows.Find(klucz);
            if (r == null) return;
            // Delete marks an accepted row Deleted, and AcceptChanges then takes it out of the
            // table, so no pending deletion remains.
            r.Delete();
            r.AcceptChanges();
        }
    }

    public partial class KPSKLPLDataSet
    {
        /// <summary>
        /// Adds the relation without constraints on first use and afterwards returns it by name.
        /// Because createConstraints is false, child rows may hold values that no parent row has.
        /// If a relation of that name already exists, it is returned whatever its columns.
        /// </summary>
        private DataRelation Relacja(string nazwa, DataColumn[] rodzic, DataColumn[] dziecko)
        {
            if (!Relations.Contains(nazwa)) Relations.Add(nazwa, rodzic, dziecko, false);
            return Relations[nazwa];
        }

        /// <summary>
        /// Each property builds its relation on its first read, so a relation is in Relations only
        /// after its property has been read once.
        /// </summary>
        public DataRelation Relation_KPSlKlZal_KPOpisKlZal { get { return Relacja("KPSlKlZal_KPOpisKlZal", new[] { KPSlKlZal.KodKluczaColumn }, new[] { KPOpisKlZal.KodKluczaColumn }); } }
        public DataRelation RelationXSlSkPl_KPOpisKlZal { get { return Relacja("XSlSkPl_KPOpisKlZal", new[] { XSlSkPl.KodSklColumn }, new[] { KPOpisKlZal.KodSklColumn }); } }
        public DataRelation Relation_KPLimityNaglowki_KPSlKlZal { get { return Relacja("KPLimityNaglowki_KPSlKlZal", new[] { KPLimityNaglowki.NrTablicyKPColumn }, new[] { KPSlKlZal.NrTablicyKPColumn }); } }
        public DataRelation Relation_KPLimityNaglowki_KPSlTypSkPl { get { return Relacja("KPLimityNaglowki_KPSlTypSkPl", new[] { KPLimityNaglowki.NrTablicyKPColumn }, new[] { KPSlTypSkPl.NrTablicyKPColumn }); } }
        public DataRelation Relation_KPLimityNaglowki_KPLimityMcDataZmiany { get { return Relacja("KPLimityNaglowki_KPLimityMcDataZmiany", new[] { KPLimityNaglowki.NrTablicyKPColumn }, new[] { KPLimityMcDataZmiany.NrTablicyKPColumn }); } }
        public DataRelation Relation_KPLimityNaglowki_KPLimityRokDataZmiany { get { return Relacja("KPLimityNaglowki_KPLimityRokDataZmiany", new[] { KPLimityNaglowki.NrTablicyKPColumn }, new[] { KPLimityRokDataZmiany.NrTablicyKPColumn }); } }
        public DataRelation RelationKPStazNaglowki_KPStazKluczOdlicz { get { return Relacja("KPStazNaglowki_KPStazKluczOdlicz", new[] { KPStazNaglowki.RodzStazuColumn }, new[] { KPStazKluczOdlicz.RodzStazuColumn }); } }

        /// <summary>Czyści wszystkie tabele przed ponownym wczytaniem słowników.</summary>
        public void CzyszczeniePrzedWczytaniemDanych()
        {
            // Clear drops the rows but keeps columns, primary keys and relations, so Rows.Find
            // keeps working after a reload.
            foreach (DataTable t in Tables) t.Clear();
        }

        public partial class XSlSkPlDataTable
        {
            public void AktualizujRekord(XSlSkPl x) { WierszSlownika.AktualizujRekord(this, x); }
            /// <summary>
            /// The key values go to Rows.Find with kodSkl first, then sySlowSkPl.
            /// </summary>
            public void UsunZapisSlownika(string sySlowSkPl, string kodSkl) { WierszSlownika.UsunZapisSlownika(this, kodSkl, sySlowSkPl); }
        }

        public partial class KPSlKlZalDataTable
        {
            public void AktualizujRekord(KPSlKlZal x) { WierszSlownika.AktualizujRekord(this, x); }
            public void UsunZapisSlownika(string kodKlucza) { WierszSlownika.UsunZapisSlownika(this, kodKlucza); }
        }

        public partial class KPOpisKlZalDataTable
        {
            public void AktualizujRekord(KPOpisKlZal x) { WierszSlownika.AktualizujRekord(this, x); }
            /// <summary>
            /// The key is taken from the object itself: kodKlucza first, then kodSkl.
            /// </summary>
            public void UsunZapisSlownika(KPOpisKlZal x) { WierszSlownika.UsunZapisSlownika(this, x.kodKlucza, x.kodSkl); }
        }

        public partial class KPSlTypSkPlDataTable
        {
            public void AktualizujRekord(KPSlTypSkPl x) { WierszSlownika.AktualizujRekord(this, x); }
            public void UsunZapisSlownika(string sySlowSkPl, string typSkPl) { WierszSlownika.UsunZapisSlownika(this, sySlowSkPl, typSkPl); }
        }

        public partial class KPStazNaglowkiDataTable
        {
            public void AktualizujRekord(KPStazNaglowki x) { WierszSlownika.AktualizujRekord(this, x); }
            public void UsunZapisSlownika(int rodzStazu) { WierszSlownika.UsunZapisSlownika(this, rodzStazu); }
        }
    }
}
