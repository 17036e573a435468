// Klasa dziedzinowa tabeli KPKOPWarunkiSzczegolne (okresy pracy osoby w warunkach szczególnych lub
// o szczególnym charakterze, z kodem warunku i kodem ZUS). Brakowała w częściach; pola z konstruktora
// wołanego w CntrlHarmonogramy.WarunkiSzczegolne (naliczenie wg stanowisk, źródło danych 'S'), metody z wywołań
// (CntrlHarmonogramy.WarunkiSzczegolne, CntrlExpZus.Raporty, CntrlKPDOKPRAC).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>Okres pracy w warunkach szczególnych (tabela KPKOPWarunkiSzczegolne); klucz: NrEwid, TypUmowy, NrUmowy, OdDnia, KodWarunku.</summary>
    [InitDb]
    [InitUpr]
    public class KPKOPWarunkiSzczegolne
    {
        /// <summary>
        /// Shared by every instance and static method of the class; it stays null until SetBaza is
        /// called, so any query run before that throws a null reference exception.
        /// </summary>
        private static DostepBd baza = null;
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Źródło danych zapisów naliczonych wg stanowisk pracy.</summary>
        public const char ZrodloStanowisko = 'S';

        internal const string Kolumny = "NrEwid, Rok, PodstDodat, OdDnia, NrUmowy, TypUmowy, DoDnia, StanowPr, KodWarunku, KodZus, LiczbaDni, Opis, MetodaObliczDni, ZrodloDanych, Oper, DataCzas";

        public int nrEwid = 0;
        public int rok = 0;
        public char? podstDodat = ' ';
        public DateTime? odDnia = new DateTime(1900, 1, 1);
        public string nrUmowy = "";
        public char? typUmowy = ' ';
        public DateTime? doDnia = new DateTime(1900, 1, 1);
        public string stanowPr = "";
        public string kodWarunku = "";
        public string kodZUS = "";
        public int liczbaDni = 0;
        public string opis = "";
        public char metodaObliczDni = ' ';
        /// <summary>
        /// Defaults to 'S', so objects built by either constructor carry that source until
        /// DataRow2KPKOPWarunkiSzczegolne overwrites it from the row.
        /// </summary>
        public char zrodloDanych = ZrodloStanowisko;
        public string oper = "";
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public KPKOPWarunkiSzczegolne() { }

        /// <summary>Zapis naliczony wg stanowiska pracy (źródło danych 'S').</summary>
        public KPKOPWarunkiSzczegolne(int nrEwid, int rok, char podstDodat, DateTime odDnia, string nrUmowy, char typUmowy, DateTime doDnia,
            string stanowPr, string kodWarunku, string kodZus, int liczbaDni, string opis, char metodaObliczDni, string oper, DateTime dataCzas)
        {
            // zrodloDanych is not a parameter and keeps its field default 'S'; the nullable fields
            // podstDodat, odDnia, typUmowy and doDnia always receive non-null values here.
            this.nrEwid = nrEwid;
            this.rok = rok;
            this.podstDodat = podstDodat;
            this.odDnia = odDnia;
            this.nrUmowy = nrUmowy;
            this.typUmowy = typUmowy;
            this.doDnia = doDnia;
            this.stanowPr = stanowPr;
            this.kodWarunku = kodWarunku;
            this.kodZUS = kodZus;
            this.liczbaDni = liczbaDni;
            this.opis = opis;
            this.metodaObliczDni = metodaObliczDni;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>
        /// Builds the (value, type, size) triple that Razem joins. A char becomes a one-letter
        /// string. A string's size is its length but at least 1, so "" gets 1 and "AB" gets 2. Any
        /// other value gets size 8.
        /// </summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }
        /// <summary>
        /// Takes the first character of the value's text, or a space when the text is empty, as it
        /// is for DBNull.
        /// </summary>
        private static char Znak(object w) { string s = Convert.ToString(w); return s.Length > 0 ? s[0] : ' '; }
        /// <summary>
        /// A null column gives "", and other values are trimmed of surrounding spaces, so "12  "
        /// becomes "12".
        /// </summary>
        private static string Tekst(DataRow dr, string k) { return dr.IsNull(k) ? "" : Convert.ToString(dr[k]).Trim(); }

        /// <summary>
        /// NrEwid, Rok, OdDnia and DoDnia are converted without a null check, so these columns must
        /// be non-null; LiczbaDni and DataCzas fall back to 0 and 1900-01-01.
        /// </summary>
        public static KPKOPWarunkiSzczegolne DataRow2KPKOPWarunkiSzczegolne(DataRow dr)
        {
            KPKOPWarunkiSzczegolne w = new KPKOPWarunkiSzczegolne(Convert.ToInt32(dr["NrEwid"]), Convert.ToInt32(dr["Rok"]), Znak(dr["PodstDodat"]),
                Convert.ToDateTime(dr["OdDnia"]), Tekst(dr, "NrUmowy"), Znak(dr["TypUmowy"]), Convert.ToDateTime(dr["DoDnia"]), Tekst(dr, "StanowPr"),
                Tekst(dr, "KodWarunku"), Tekst(dr, "KodZus"), dr.IsNull("LiczbaDni") ? 0 : Convert.ToInt32(dr["LiczbaDni"]), Tekst(dr, "Opis"),
                Znak(dr["MetodaObliczDni"]), Tekst(dr, "Oper"), dr.IsNull("DataCzas") ? new DateTime(1900, 1, 1) : Convert.ToDateTime(dr["DataCzas"]));
            // Set after construction because the constructor has no source parameter and would
            // otherwise leave the default 'S'.
            w.zrodloDanych = Znak(dr["ZrodloDanych"]);
            return w;
        }

        /// <summary>Zapisy osoby (null - wszystkich osób) przecinające rok kalendarzowy, wg daty początku.</summary>
        public static List<KPKOPWarunkiSzczegolne> DajObiektyWRoku(int? nrEwid, int rok)
        {
            // For rok 2024 the window runs from 2024-01-01 to 2024-12-31 (start plus one year
            // minus a day). A row is taken when it starts on or before the end and ends on or
            // after the start, so a period from 2023-11-15 to 2024-02-10 is included.
            DateTime od = new DateTime(rok, 1, 1);
            // @0 appears twice: a null nrEwid is sent as 0, which makes NrEwid=@0 OR @0=0 true for
            // every row, so all persons are returned, ordered by person and then by start date.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPKOPWarunkiSzczegolne where (NrEwid=@0 OR @0=0) AND OdDnia<=@2 AND DoDnia>=@1 order by NrEwid, OdDnia",
                Razem(P(nrEwid ?? 0, DbType.Int32), P(od, DbType.DateTime), P(od.AddYears(1).AddDays(-1), DbType.DateTime)));
            // Brak okresów w roku: null, jak sprawdza wywołujący (eksport ZSWA pokazuje wtedy "Brak danych dla pracownika").
            return dt.Rows.Count == 0 ? null : dt.Rows.Cast<DataRow>().Select(DataRow2KPKOPWarunkiSzczegolne).ToList();
        }

        /// <summary>
        /// Okresy pracy w warunkach szczególnych osoby przecinające okres (do świadectwa pracy): od, do, kod ZUS,
        /// nazwa warunku i nazwa stanowiska.
        /// </summary>
        public static DataTable Daj_KPU_OSZCZWA(int nrEwid, DateTime dataOd, DateTime dataDo)
        {
            // Uses the same overlap test as DajObiektyWRoku. The left join keeps periods whose
            // StanowPr has no KPSlStPr entry under SySlow 'XSS', and coalesce then shows the raw
            // StanowPr code as NazwaStpr.
            return baza.PolDajDT_DA("select w.OdDnia, w.DoDnia, w.KodZus KodZUS, w.Opis Nazwa, coalesce(s.Nazwa, w.StanowPr) NazwaStpr from KPKOPWarunkiSzczegolne w"
                + " left join KPSlStPr s on s.Kod=w.StanowPr AND s.SySlow='XSS' where w.NrEwid=@0 AND w.OdDnia<=@2 AND w.DoDnia>=@1 order by w.OdDnia",
                Razem(P(nrEwid, DbType.Int32), P(dataOd, DbType.DateTime), P(dataDo, DbType.DateTime)));
        }

        /// <summary>Usuwa zapisy danego źródła danych zaczynające się w miesiącu (przed ponownym naliczeniem miesiąca).</summary>
        public static void UsunNaliczenieDlaRokMcZrodloDanych(int rok, int mc, char zrodloDanych)
        {
            // For rok 2024, mc 2 the range is 2024-02-01 to 2024-02-29. Only rows that start
            // inside it and have the given source are deleted, so a period starting in January is
            // kept even if it runs into February.
            DateTime od = new DateTime(rok, mc, 1);
            baza.PolBezW("delete from KPKOPWarunkiSzczegolne where ZrodloDanych=@0 AND OdDnia>=@1 AND OdDnia<=@2",
                Razem(P(zrodloDanych, DbType.AnsiStringFixedLength), P(od, DbType.DateTime), P(od.AddMonths(1).AddDays(-1), DbType.DateTime)));
        }

        public bool Dopisz()
        {
            // Null text fields are sent as empty strings (size 1) rather than null; the value
            // order must match Kolumny.
            baza.PolBezW("insert into KPKOPWarunkiSzczegolne (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15)",
                Razem(P(nrEwid, DbType.Int32), P(rok, DbType.Int32), P(podstDodat, DbType.AnsiStringFixedLength), P(odDnia, DbType.DateTime),
                    P(nrUmowy ?? "", DbType.AnsiString), P(typUmowy, DbType.AnsiStringFixedLength), P(doDnia, DbType.DateTime), P(stanowPr ?? "", DbType.AnsiString),
                    P(kodWarunku ?? "", DbType.AnsiString), P(kodZUS ?? "", DbType.AnsiString), P(liczbaDni, DbType.Int32), P(opis ?? "", DbType.AnsiString),
                    P(metodaObliczDni, DbType.AnsiStringFixedLength), P(zrodloDanych, DbType.AnsiStringFixedLength), P(oper ?? "", DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }
    }
}
