// Klasa dziedzinowa tabeli KPOpisKlZal (opis klucza zaliczenia: które składniki płac należą do
// klucza). Brakowała w części; metody z wywołań (CtrlKPKlZal, CtrlXSlSkPl, listy płac, eksport
// ZUS, algorytmy, umowy cywilnoprawne). Opis klucza zapisywany w całości przychodzi jako XML
// <root><KPOpisKlZal><KodSkl>..</KodSkl></KPOpisKlZal>...</root> (a opis składnika - z <KodKlucza>).
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.XInfra.XKP;

namespace Infra.XInfra.XKPSlowniki
{
    /// <summary>Składnik w opisie klucza zaliczenia (tabela KPOpisKlZal); klucz: KodKlucza, KodSkl.</summary>
    [InitDb]
    [InitUpr]
    public class KPOpisKlZal
    {
        /// <summary>
        /// Database access used by every query and write below; SetBaza must be called before any
        /// of them, since they all go through this field.
        /// </summary>
        private static DostepBd baza = null;
        /// <summary>
        /// Supplies the login that Operator falls back to when oper is empty; if it is never set,
        /// Operator uses a single space instead.
        /// </summary>
        private static Uprawnienia upr;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        internal const string Kolumny = "KodKlucza, KodSkl, Oper, DataCzas";

        /// <summary>Klucze listy płac, z których składnik może należeć tylko do jednego.</summary>
        private const string Klucze1do5 = "KodKlucza >= '0000001' AND KodKlucza <= '0000005'";

        /// <summary>
        /// These defaults stay in place when DataRow2KPOpisKlZal finds a column missing or DBNull.
        /// </summary>
        public string kodKlucza = "";
        public string kodSkl = "";
        public string oper = "";
        public DateTime dataCzas = XKPConst.DataZerowa;

        public KPOpisKlZal() { }

        public KPOpisKlZal(string kodKlucza) { this.kodKlucza = kodKlucza; }

        private static object[] Tekst(string s) { return KPSlKlZal.Tekst(s); }

        /// <summary>
        /// Reads the first column of each row, trimmed, in row order; an empty table gives an empty
        /// array.
        /// </summary>
        private static string[] Kolumna0(DataTable dt)
        {
            List<string> w = new List<string>();
            foreach (DataRow r in dt.Rows) w.Add(Convert.ToString(r[0]).Trim());
            return w.ToArray();
        }

        /// <summary>
        /// Sets the composite key (KodKlucza, KodSkl) only when the table has none, so repeated
        /// loads into the same DataSet leave an existing key alone and rows can be looked up by the
        /// pair.
        /// </summary>
        private static DataSet UstawKlucz(DataSet ds, string tabela)
        {
            DataTable t = ds.Tables[tabela];
            if (t.PrimaryKey.Length == 0) t.PrimaryKey = new DataColumn[] { t.Columns["KodKlucza"], t.Columns["KodSkl"] };
            return ds;
        }

        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPOpisKlZal order by KodKlucza, KodSkl", "KPOpisKlZal", ds);
            return UstawKlucz(ds, "KPOpisKlZal");
        }

        /// <summary>Składniki klucza do tabeli "KPOpisKlZal" zbioru danych.</summary>
        public static DataSet DajOpisKlucza(string kodKlucza, DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPOpisKlZal where KodKlucza=@0 order by KodSkl", "KPOpisKlZal", ds, Tekst(kodKlucza));
            return UstawKlucz(ds, "KPOpisKlZal");
        }

        public static DataSet DajWszystkoKodKlucza(DataSet ds, string kodKlucza)
        {
            return DajOpisKlucza(kodKlucza, ds);
        }

        public static bool CzyIstnieje(string kodKlucza, string kodSkl)
        {
            // Any count above zero counts as existing, so duplicate rows of the pair still give
            // true.
            return baza.PolDajInt("select count(*) from KPOpisKlZal where KodKlucza=@0 AND KodSkl=@1", KPSlKlZalTekst2(kodKlucza, kodSkl)) > 0;
        }

        private static object[] KPSlKlZalTekst2(string a, string b)
        {
            // Joins the parameter arrays that Tekst builds for each value, so the first value
            // binds to @0 and the second to @1.
            List<object> w = new List<object>(Tekst(a));
            w.AddRange(Tekst(b));
            return w.ToArray();
        }

        /// <summary>Kody składników klucza.</summary>
        public static string[] DajKodySkladnikowDlaKlZal(string kodKlucza)
        {
            return Kolumna0(baza.PolDajDT_DA("select KodSkl from KPOpisKlZal where KodKlucza=@0 order by KodSkl", Tekst(kodKlucza)));
        }

        /// <summary>Kody składników klucza z rodzajem miary ewidencji składnika (XSlSkPl.RodzajMiaryEw).</summary>
        public static Dictionary<string, char> DajKodySkladnikowDlaKlZalWrazZMiaraEwid(string kodKlucza)
        {
            // The left outer join keeps components with no XSlSkPl row. Their null RodzajMiaryEw
            // becomes ' ', and otherwise only the first character is kept. A KodSkl that repeats
            // after trimming overwrites the earlier entry.
            DataTable dt = baza.PolDajDT_DA("select o.KodSkl, s.RodzajMiaryEw from KPOpisKlZal o left outer join XSlSkPl s on s.KodSkl = o.KodSkl where o.KodKlucza=@0", Tekst(kodKlucza));
            Dictionary<string, char> w = new Dictionary<string, char>();
            foreach (DataRow r in dt.Rows)
            {
                string miara = r.IsNull(1) ? "" : Convert.ToString(r[1]);
                w[Convert.ToString(r[0]).Trim()] = miara.Length == 0 ? ' ' : miara[0];
            }
            return w;
        }

        /// <summary>Kod klucza 0000001-0000005, do którego należy składnik; brak - pusty.</summary>
        public static string DajKodKluczaDla12345(string kodSkl)
        {
            // Codes are compared as strings. Rows are sorted by KodKlucza, so a component in
            // several of these keys returns the lowest one: for example, membership in 0000004 and
            // 0000002 returns "0000002".
            string[] k = Kolumna0(baza.PolDajDT_DA("select KodKlucza from KPOpisKlZal where KodSkl=@0 AND " + Klucze1do5 + " order by KodKlucza", Tekst(kodSkl)));
            return k.Length == 0 ? "" : k[0];
        }

        /// <summary>Składniki należące do kluczy 0000001-0000005 innych niż podany.</summary>
        public static string[] DajSkladnikiWKluczach1do5OproczKlucza(string kodKlucza)
        {
            // There is no DISTINCT, so a component listed in several of the other keys appears
            // once per key.
            return Kolumna0(baza.PolDajDT_DA("select KodSkl from KPOpisKlZal where " + Klucze1do5 + " AND KodKlucza<>@0", Tekst(kodKlucza)));
        }

        /// <summary>Kopiuje opis klucza bazowego pod kod nowego klucza (bez składników, które nowy już ma).</summary>
        public static bool KopiujOpisKlucza(KPSlKlZal kpslnew, KPSlKlZal kpslbase)
        {
            // Runs one existence query per component of the base key and inserts only the missing
            // ones, stamped with the new key's oper; the method returns true in every case.
            foreach (string kodSkl in DajKodySkladnikowDlaKlZal(kpslbase.kodKlucza))
            {
                if (CzyIstnieje(kpslnew.kodKlucza, kodSkl)) continue;
                KPOpisKlZal o = new KPOpisKlZal(kpslnew.kodKlucza);
                o.kodSkl = kodSkl;
                o.oper = kpslnew.oper;
                o.Dopisz();
            }
            return true;
        }

        private static List<string> Wartosci(string xml, string element)
        {
            // Collects the text of each matching element in document order, without trimming;
            // elements under other paths are ignored.
            XmlDocument d = new XmlDocument();
            d.LoadXml(xml);
            List<string> w = new List<string>();
            foreach (XmlNode n in d.SelectNodes("/root/KPOpisKlZal/" + element)) w.Add(n.InnerText);
            return w;
        }

        /// <summary>Zastępuje cały opis klucza składnikami z XML i wczytuje go do zbioru danych.</summary>
        public static void PelnyOpisKlucza(DataSet ds, string kodKlucza, string xml, string oper)
        {
            // Deletes every component of the key and then inserts one row per KodSkl element, so
            // the key ends up with exactly the XML list. XML with no KodSkl elements leaves the
            // key empty.
            baza.PolBezW("delete from KPOpisKlZal where KodKlucza=@0", Tekst(kodKlucza));
            foreach (string kodSkl in Wartosci(xml, "KodSkl"))
            {
                KPOpisKlZal o = new KPOpisKlZal(kodKlucza);
                o.kodSkl = kodSkl;
                o.oper = oper;
                o.Dopisz();
            }
            // Reloads through DajOpisKlucza, which also sets the primary key on the table.
            DajOpisKlucza(kodKlucza, ds);
        }

        /// <summary>Zastępuje klucze, w których opisie jest składnik, kluczami z XML i wczytuje je do zbioru danych.</summary>
        public static void SkladnikOpisujacyKlucze(DataSet ds, string kodSkl, string xml, string oper)
        {
            // Same replace pattern, keyed on the component: it is removed from every key, then
            // added to each key listed in the KodKlucza elements.
            baza.PolBezW("delete from KPOpisKlZal where KodSkl=@0", Tekst(kodSkl));
            foreach (string kodKlucza in Wartosci(xml, "KodKlucza"))
            {
                KPOpisKlZal o = new KPOpisKlZal(kodKlucza);
                o.kodSkl = kodSkl;
                o.oper = oper;
                o.Dopisz();
            }
            // Unlike PelnyOpisKlucza, this load has no ORDER BY and does not set a primary key.
            baza.PolDajDS_DA("select " + Kolumny + " from KPOpisKlZal where KodSkl=@0", "KPOpisKlZal", ds, Tekst(kodSkl));
        }

        /// <summary>
        /// Each column is optional and the string values are trimmed, so rows from narrower selects
        /// (for example, KodSkl only) still map.
        /// </summary>
        public static KPOpisKlZal DataRow2KPOpisKlZal(DataRow dr)
        {
            KPOpisKlZal k = new KPOpisKlZal();
            DataColumnCollection c = dr.Table.Columns;
            if (c.Contains("KodKlucza") && !dr.IsNull("KodKlucza")) k.kodKlucza = Convert.ToString(dr["KodKlucza"]).Trim();
            if (c.Contains("KodSkl") && !dr.IsNull("KodSkl")) k.kodSkl = Convert.ToString(dr["KodSkl"]).Trim();
            if (c.Contains("Oper") && !dr.IsNull("Oper")) k.oper = Convert.ToString(dr["Oper"]).Trim();
            if (c.Contains("DataCzas") && !dr.IsNull("DataCzas")) k.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return k;
        }

        /// <summary>
        /// Priority: the explicit oper first, then the user's login, then a single space, which
        /// keeps the parameter length at one or more.
        /// </summary>
        private string Operator { get { return !string.IsNullOrEmpty(oper) ? oper : (upr != null ? upr.Login : " "); } }

        public bool Dopisz()
        {
            // Parameters are passed as value, type and size triples. Math.Max(1, …) gives an empty
            // code size 1. DataCzas comes from the server clock, not from the dataCzas field.
            baza.PolBezW("insert into KPOpisKlZal (" + Kolumny + ") values (@0, @1, @2, GetDate())",
                kodKlucza, DbType.AnsiString, Math.Max(1, kodKlucza.Length), kodSkl, DbType.AnsiString, Math.Max(1, kodSkl.Length), Operator, DbType.AnsiString, Operator.Length);
            return true;
        }

        public bool Modyfikuj()
        {
            // Only Oper and DataCzas change; the key pair just selects the row. The method returns
            // true however many rows are affected.
            baza.PolBezW("update KPOpisKlZal set Oper=@0, DataCzas=GetDate() where KodKlucza=@1 AND KodSkl=@2",
                Operator, DbType.AnsiString, Operator.Length, kodKlucza, DbType.AnsiString, Math.Max(1, kodKlucza.Length), kodSkl, DbType.AnsiString, Math.Max(1, kodSkl.Length));
            return true;
        }

        public bool Usun()
        {
            // Binds the key pair the same way CzyIstnieje does, and returns true whether or not a
            // row matched.
            baza.PolBezW("delete from KPOpisKlZal where KodKlucza=@0 AND KodSkl=@1", KPSlKlZalTekst2(kodKlucza, kodSkl));
            return true;
        }
    }
}
