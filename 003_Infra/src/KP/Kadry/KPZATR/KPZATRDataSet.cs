// Uzupełnienie typowanego zbioru KPZATRDataSet (KPZATRDataSet.xsd) o człony, których używają kontroler zatrudnienia
// CtrlKPZATR i jego okna: pobranie osoby, umowy, okresów ubezpieczeń i badań z bazy do zbioru, wybór umów osoby
// (wszystkich, wg rodzaju i daty, ważnych w dniu), wpis historii w dniu i aktualizacja wierszy z obiektów dziedzinowych.
using System;
using System.Data;
using System.Reflection;
using Infra.Bazy;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKP;
using XKOPOsoba = Infra.XInfra.XKP.XKOP;
using KPKUPiCUmowa = Infra.KP.Dziedzinowa.KPKUPiC;
using KPKHPWpis = Infra.KP.Dziedzinowa.KPKHP;

namespace Infra.KP.Kadry.KPZATR
{
    [InitDb]
    public partial class KPZATRDataSet
    {
        private static DostepBd baza = null;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>Czyści dane osób (osoby, umowy, historię, okresy ubezpieczeń, badania) przed ponownym wczytaniem; słowniki umów zostają.</summary>
        public void CzyszczeniePrzedWczytaniemDanych()
        {
            KPKHP.Clear();
            KPKUPiCUZUS.Clear();
            KPKOPBadania.Clear();
            KPKUPiC.Clear();
            XKOP.Clear();
        }

        /// <summary>Relacja słownika umów z umowami (opis kodu umowy).</summary>
        public DataRelation RelationKPSlUmowy_KPKUPiC { get { return Relations["KPSlUmowy_KPKUPiC"]; } }

        /// <summary>Nazwy sposobów zakończenia umów wg kodu (najnowsza zmiana ustawy) - mapa kolumny _OpisKodZakoncz w siatkach umów.</summary>
        public System.Collections.IDictionary KPSlZUmowyDictionary
        {
            get
            {
                System.Collections.Specialized.ListDictionary nazwy = new System.Collections.Specialized.ListDictionary();
                foreach (DataRow r in KPSlZUmowy.Select("", "DataZmUstawy ASC"))
                    nazwy[Convert.ToString(r["Kod"])] = Convert.ToString(r["Nazwa"]);
                return nazwy;
            }
        }

        /// <summary>Opis sposobu zakończenia umowy w kolumnie _OpisKodZakoncz: kod zakończenia (nazwa zależy od daty, bierze ją okno).</summary>
        public static class KPSlZUmowyIDictionary
        {
            public const string DataColumnExpression = "KodZakoncz";
        }

        private static string L(string w) { return (w ?? "").Replace("'", "''"); }
        private static string D(DateTime d) { return "#" + d.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture) + "#"; }

        /// <summary>Przepisuje pola obiektu dziedzinowego do kolumn wiersza o tej samej nazwie (bez względu na wielkość liter); znak jako tekst, data zerowa jako brak.</summary>
        internal static void ObiektDoWiersza(object obiekt, DataRow wiersz)
        {
            foreach (DataColumn k in wiersz.Table.Columns)
            {
                if (k.ReadOnly || k.Expression.Length > 0) continue;
                FieldInfo pole = obiekt.GetType().GetField(k.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (pole == null) continue;
                object w = pole.GetValue(obiekt);
                if (w is char) w = (char)w == '\0' ? null : w.ToString();
                if (w is DateTime && ((DateTime)w).Year <= 1900) w = null;
                wiersz[k] = w ?? DBNull.Value;
            }
        }

        /// <summary>Wczytuje wynik zapytania do tabeli (wiersze o tym samym kluczu zastępuje).</summary>
        private static void Wczytaj(DataTable tabela, string sql, params object[] parametry)
        {
            foreach (DataRow z in baza.PolDajDT_DA(sql, parametry).Rows)
            {
                DataRow r = tabela.NewRow();
                foreach (DataColumn k in z.Table.Columns)
                    if (tabela.Columns.Contains(k.ColumnName)) r[k.ColumnName] = z[k];
                tabela.Rows.Add(r);
            }
        }

        public partial class XKOPDataTable
        {
            /// <summary>Osoba rejestru; gdy jej nie ma w zbiorze, pobiera ją z bazy. Brak osoby - null.</summary>
            public XKOPRow PobierzRekord(string sySlow, int nrEwid)
            {
                XKOPRow r = FindByNrEwidSySlow(nrEwid, sySlow);
                if (r != null) return r;
                XKOPOsoba x = XKOPOsoba.DajObiekt(sySlow, nrEwid);
                return x == null ? null : (XKOPRow)XKOPOsoba.DoWiersza(x, this);
            }

            /// <summary>Zapisuje w zbiorze dane osoby (nowy wiersz albo zmiana istniejącego).</summary>
            public void AktualizujRekord(XKOPOsoba x)
            {
                XKOPRow r = FindByNrEwidSySlow(x.nrEwid, x.sySlow);
                if (r == null) XKOPOsoba.DoWiersza(x, this);
                else ObiektDoWiersza(x, r);
            }
        }

        public partial class KPKUPiCDataTable : IKPKUPiCInfraTable
        {
            /// <summary>Umowa osoby; gdy jej nie ma w zbiorze, pobiera ją z bazy. Brak umowy - null.</summary>
            public KPKUPiCRow PobierzRekord(string typUmowy, int nrEwid, string nrUmowy)
            {
                KPKUPiCRow r = FindByTypUmowyNrEwidNrUmowy(typUmowy, nrEwid, nrUmowy);
                if (r != null || string.IsNullOrEmpty(typUmowy)) return r;
                KPKUPiCUmowa u = KPKUPiCUmowa.DajObiekt(typUmowy[0], nrEwid, nrUmowy);
                if (u == null) return null;
                AktualizujRekord(u);
                return FindByTypUmowyNrEwidNrUmowy(typUmowy, nrEwid, nrUmowy);
            }

            /// <summary>Umowa o kluczu (typ, osoba, numer) w zbiorze; brak - null.</summary>
            public IKPKUPiCRow FindTypUmowyNrEwidNrUmowy(string typUmowy, int nrEwid, string nrUmowy)
            {
                return FindByTypUmowyNrEwidNrUmowy(typUmowy, nrEwid, nrUmowy);
            }

            /// <summary>Zapisuje w zbiorze umowę (nowy wiersz albo zmiana istniejącego).</summary>
            public void AktualizujRekord(KPKUPiCUmowa u)
            {
                KPKUPiCRow r = FindByTypUmowyNrEwidNrUmowy(u.typUmowy.ToString(), u.nrEwid, u.nrUmowy);
                bool nowy = r == null;
                if (nowy) r = NewKPKUPiCRow();
                ObiektDoWiersza(u, r);
                if (nowy) AddKPKUPiCRow(r);
            }

            /// <summary>Umowy osoby w zbiorze, od najpóźniej rozpoczętej.</summary>
            public DataRow[] WybierzUmowyOsoby(int nrEwid)
            {
                return Select("NrEwid=" + nrEwid, "DataUmowyOd DESC");
            }

            /// <summary>Umowy osoby danego typu i rodzaju (podstawowa/dodatkowa; pusty - każdy) zawarte najpóźniej w dniu, od najpóźniejszej.</summary>
            public DataRow[] WybierzUmowyOsoby(int nrEwid, string typUmowy, string podstDodat, DateTime dzien)
            {
                string f = "NrEwid=" + nrEwid + " AND TypUmowy='" + L(typUmowy) + "' AND DataUmowyOd<=" + D(dzien);
                if (!string.IsNullOrEmpty(podstDodat)) f += " AND PodstDodat='" + L(podstDodat) + "'";
                return Select(f, "DataUmowyOd DESC");
            }

            /// <summary>Umowy osoby ważne w dniu: rozpoczęte najpóźniej w tym dniu i niezakończone przed nim.</summary>
            public DataRow[] WybierzWazneUmowyOsoby(int nrEwid, DateTime dzien)
            {
                return Select("NrEwid=" + nrEwid + " AND DataUmowyOd<=" + D(dzien) + " AND " + KPKUPiCInfraTable.WarunekNiezakonczonej(dzien), "DataUmowyOd DESC");
            }
        }

        public partial class KPKUPiCRow : IKPKUPiCRow
        {
            /// <summary>Wiersz umowy jako DataRow tabeli.</summary>
            public DataRow RefDataRow { get { return this; } }
        }

        public partial class KPKHPDataTable
        {
            /// <summary>Usuwa ze zbioru historię umowy.</summary>
            public void UsunZapisyUmowy(int nrEwid, string typUmowy, string nrUmowy)
            {
                foreach (DataRow r in Select("NrEwid=" + nrEwid + " AND TypUmowy='" + L(typUmowy) + "' AND NrUmowy='" + L(nrUmowy) + "'"))
                    Rows.Remove(r);
            }

            /// <summary>Ostatni wpis historii umowy o typie zmiany z maski (np. "AU"), ze zmianą najpóźniej w dniu; brak - null.</summary>
            public object WyszukajZapisDataZmiany(KPKUPiCUmowa umowa, string maska, DateTime dzien)
            {
                if (umowa == null) return null;
                string typy = "";
                foreach (char c in maska ?? "") typy += (typy.Length > 0 ? ", '" : "'") + c + "'";
                DataRow[] w = Select("NrEwid=" + umowa.nrEwid + " AND TypUmowy='" + umowa.typUmowy + "' AND NrUmowy='" + L(umowa.nrUmowy) + "' AND DataZmiany<=" + D(dzien)
                    + (typy.Length > 0 ? " AND TypZmiany IN (" + typy + ")" : ""), "DataZmiany DESC");
                return w.Length > 0 ? w[0] : null;
            }

            /// <summary>Zapisuje w zbiorze wpis historii (nowy wiersz albo zmiana istniejącego).</summary>
            public void AktualizujRekord(KPKHPWpis h)
            {
                KPKHPRow r = FindByNrEwidTypUmowyNrUmowyDataZmiany(h.nrEwid, h.typUmowy.ToString(), h.nrUmowy, h.dataZmiany);
                bool nowy = r == null;
                if (nowy) r = NewKPKHPRow();
                ObiektDoWiersza(h, r);
                if (nowy) AddKPKHPRow(r);
            }
        }

        public partial class KPKUPiCUZUSDataTable
        {
            private const string Kolumny = "TypUmowy, NrEwid, NrUmowy, KodUbZUS, OkresOd, OkresDo, StatusUb, KodNFZ, UbPodstDodat, UbezpieczPrzerwa, DataDokZglosz, DataDokWyrej, KodZUSPrzerwy, KodAbsUbDodat, OpisPrzyczynyUbDod, Oper, DataCzas";

            /// <summary>Okresy ubezpieczeń wszystkich umów osoby pobrane z bazy (zastępują te w zbiorze).</summary>
            public void PobierzRekordy(int nrEwid)
            {
                foreach (DataRow r in Select("NrEwid=" + nrEwid)) Rows.Remove(r);
                Wczytaj(this, "select " + Kolumny + " from KPKUPiCUZUS where NrEwid=@0 order by OkresOd", nrEwid, DbType.Int32, 4);
                UzupelnijDaneUmowy();
            }

            /// <summary>Okresy ubezpieczeń umowy pobrane z bazy (zastępują te w zbiorze).</summary>
            public void PobierzRekordy(int nrEwid, char typUmowy, string nrUmowy)
            {
                foreach (DataRow r in Select("NrEwid=" + nrEwid + " AND TypUmowy='" + typUmowy + "' AND NrUmowy='" + L(nrUmowy) + "'")) Rows.Remove(r);
                Wczytaj(this, "select " + Kolumny + " from KPKUPiCUZUS where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 order by OkresOd",
                    nrEwid, DbType.Int32, 4, typUmowy.ToString(), DbType.StringFixedLength, 1, nrUmowy ?? "", DbType.AnsiString, Math.Max(1, (nrUmowy ?? "").Length));
                UzupelnijDaneUmowy();
            }

            /// <summary>Opis umowy okresu (do legendy wydruku): nazwa umowy i jej daty.</summary>
            private void UzupelnijDaneUmowy()
            {
                foreach (KPKUPiCUZUSRow r in this)
                    if (r.IsCustomDaneUmowyNull()) r.CustomDaneUmowy = KPKUPiCInfraTable.OpisUmowy(r.TypUmowy, r.NrEwid, r.NrUmowy);
            }
        }

        public partial class KPKOPBadaniaDataTable
        {
            private const string Kolumny = "NrEwid, TypUmowy, NrUmowy, DataBadania, KodBadania, WynikBadania, DataNastBad, KodNastBad, Oper, DataCzas";

            /// <summary>Badania osoby pobrane z bazy (zastępują te w zbiorze).</summary>
            public void PobierzRekordy(int nrEwid)
            {
                foreach (DataRow r in Select("NrEwid=" + nrEwid)) Rows.Remove(r);
                Wczytaj(this, "select " + Kolumny + " from KPKOPBadania where NrEwid=@0 order by DataBadania", nrEwid, DbType.Int32, 4);
                UzupelnijDaneUmowy();
            }

            /// <summary>Badania umowy pobrane z bazy (zastępują te w zbiorze).</summary>
            public void PobierzRekordy(int nrEwid, char typUmowy, string nrUmowy)
            {
                foreach (DataRow r in Select("NrEwid=" + nrEwid + " AND TypUmowy='" + typUmowy + "' AND NrUmowy='" + L(nrUmowy) + "'")) Rows.Remove(r);
                Wczytaj(this, "select " + Kolumny + " from KPKOPBadania where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 order by DataBadania",
                    nrEwid, DbType.Int32, 4, typUmowy.ToString(), DbType.StringFixedLength, 1, nrUmowy ?? "", DbType.AnsiString, Math.Max(1, (nrUmowy ?? "").Length));
                UzupelnijDaneUmowy();
            }

            private void UzupelnijDaneUmowy()
            {
                foreach (KPKOPBadaniaRow r in this)
                    if (r.IsCustomDaneUmowyNull()) r.CustomDaneUmowy = KPKUPiCInfraTable.OpisUmowy(r.TypUmowy, r.NrEwid, r.NrUmowy);
            }
        }
    }
}
