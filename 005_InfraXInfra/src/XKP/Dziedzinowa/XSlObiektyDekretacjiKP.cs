// Klasa dziedzinowa tabeli XSlObiektyDekretacjiKP (obiekt dekretacji list płac do FK: klucz zaliczania
// kosztów rejestru list płac okresu z kontami Wn/Ma, wzorcem rozdzielnika kosztów i rejestrem FK).
// Brakowała w częściach; członkowie z wywołań: FrmKP_FK_Obiekty_DekretacjiKPDM (konstruktor, DajNrkolejny,
// Dopisz, Modyfikuj, pola) i CntrlSAP (DajObiektKluczRozdzielnik, kontoFKMa).
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.XInfra.XKP.Dziedzinowa
{
    /// <summary>Obiekt dekretacji KP (tabela XSlObiektyDekretacjiKP); klucz: OkresO, RejestrLP, NrKolejny.</summary>
    [InitDb]
    [InitUpr]
    public class XSlObiektyDekretacjiKP
    {
        /// <summary>
        /// Shared by all instances. SetBaza must be called before any query or write.
        /// </summary>
        private static DostepBd baza;
        private static Uprawnienia upr;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        private const string Kolumny = "OkresO, RejestrLP, NrKolejny, KodKlucza, SumujSkladniki, SumujOsoby, SyZak, KontoFKWn, KontoFKMa, RozdzielnikKosztow, KontoKosztowWNWzor, SyRejestru, Oper, DataCzas";

        public int okresO;
        public char rejestrLP;
        public int nrKolejny;
        public string kodKlucza = "";
        /// <summary>
        /// The nullable flags are written as false when null (see Wartosci).
        /// </summary>
        public bool? sumujSkladniki = false;
        public bool? sumujOsoby = false;
        public string syZak = "";
        public string kontoFKWn = "";
        public string kontoFKMa = "";
        public bool? rozdzielnikKosztow = false;
        public string kontoKosztowWNWzor = "";
        public string syRejestru = "";
        public string oper = "";
        /// <summary>
        /// A new object is stamped with the local time at construction, and Dopisz/Modyfikuj store
        /// this value as it is, not the server time.
        /// </summary>
        public DateTime dataCzas = DateTime.Now;

        public XSlObiektyDekretacjiKP() { }

        public XSlObiektyDekretacjiKP(int okresO, char rejestrLP, int nrKolejny, string kodKlucza, bool sumujSkladniki, bool sumujOsoby, string syZak,
            string kontoFKWn, string kontoFKMa, bool rozdzielnikKosztow, string kontoKosztowWNWzor, string syRejestru, string oper, DateTime dataCzas)
        {
            this.okresO = okresO; this.rejestrLP = rejestrLP; this.nrKolejny = nrKolejny; this.kodKlucza = kodKlucza;
            this.sumujSkladniki = sumujSkladniki; this.sumujOsoby = sumujOsoby; this.syZak = syZak; this.kontoFKWn = kontoFKWn; this.kontoFKMa = kontoFKMa;
            this.rozdzielnikKosztow = rozdzielnikKosztow; this.kontoKosztowWNWzor = kontoKosztowWNWzor; this.syRejestru = syRejestru; this.oper = oper; this.dataCzas = dataCzas;
        }

        /// <summary>
        /// A null text is written as an empty string, not DBNull; the size is at least 1.
        /// </summary>
        private static object[] T(string s) { return new object[] { s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length) }; }

        /// <summary>
        /// Builds the 14 parameter triples in Kolumny order: OkresO as Int16 (size 2), RejestrLP as
        /// a one-character fixed string, NrKolejny as Int32 (size 4), then the texts, flags,
        /// operator and time. Dopisz and Modyfikuj both depend on this layout.
        /// </summary>
        private object[] Wartosci()
        {
            System.Collections.Generic.List<object> w = new System.Collections.Generic.List<object> { okresO, DbType.Int16, 2, rejestrLP.ToString(), DbType.AnsiStringFixedLength, 1, nrKolejny, DbType.Int32, 4 };
            w.AddRange(T(kodKlucza)); w.AddRange(new object[] { sumujSkladniki ?? false, DbType.Boolean, 1, sumujOsoby ?? false, DbType.Boolean, 1 });
            w.AddRange(T(syZak)); w.AddRange(T(kontoFKWn)); w.AddRange(T(kontoFKMa)); w.AddRange(new object[] { rozdzielnikKosztow ?? false, DbType.Boolean, 1 });
            w.AddRange(T(kontoKosztowWNWzor)); w.AddRange(T(syRejestru)); w.AddRange(T(oper)); w.AddRange(new object[] { dataCzas, DbType.DateTime, 8 });
            return w.ToArray();
        }

        private static XSlObiektyDekretacjiKP DataRow2XSlObiektyDekretacjiKP(DataRow dr)
        {
            Func<string, string> t = k => dr.IsNull(k) ? "" : Convert.ToString(dr[k]);
            Func<string, bool> b = k => !dr.IsNull(k) && Convert.ToBoolean(dr[k]);
            // An empty RejestrLP becomes a space and a null DataCzas becomes the current time;
            // only KodKlucza is trimmed among the texts.
            return new XSlObiektyDekretacjiKP(Convert.ToInt32(dr["OkresO"]), t("RejestrLP").Length > 0 ? t("RejestrLP")[0] : ' ', Convert.ToInt32(dr["NrKolejny"]), t("KodKlucza").Trim(),
                b("SumujSkladniki"), b("SumujOsoby"), t("SyZak"), t("KontoFKWn"), t("KontoFKMa"), b("RozdzielnikKosztow"), t("KontoKosztowWNWzor"), t("SyRejestru"), t("Oper"),
                dr.IsNull("DataCzas") ? DateTime.Now : Convert.ToDateTime(dr["DataCzas"]));
        }

        /// <summary>Następny numer obiektu w okresie i rejestrze (największy + 1).</summary>
        public static int DajNrkolejny(int okresO, char rejestrLP)
        {
            // Gives 1 when the period and register have no rows yet; for existing numbers 1, 2 and
            // 5 it gives 6. The number is only read, not reserved; it is taken once Dopisz inserts
            // the row.
            return baza.PolDajInt("select coalesce(max(NrKolejny), 0) + 1 from XSlObiektyDekretacjiKP where OkresO=@0 AND RejestrLP=@1",
                okresO, DbType.Int16, 2, rejestrLP.ToString(), DbType.AnsiStringFixedLength, 1);
        }

        /// <summary>
        /// Obiekt dekretacji klucza zaliczania (rodzaju kosztów) w okresie i rejestrze; null, gdy go nie ma.
        /// Przy kilku obiektach klucza pierwszy wg numeru.
        /// </summary>
        public static XSlObiektyDekretacjiKP DajObiektKluczRozdzielnik(int okresO, char rejestrLP, string kodKlucza)
        {
            // Several objects may share a key code; sorting by NrKolejny makes the first one
            // returned the lowest number.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XSlObiektyDekretacjiKP where OkresO=@0 AND RejestrLP=@1 AND KodKlucza=@2 order by NrKolejny",
                okresO, DbType.Int16, 2, rejestrLP.ToString(), DbType.AnsiStringFixedLength, 1, kodKlucza ?? "", DbType.AnsiString, Math.Max(1, (kodKlucza ?? "").Length));
            return dt.Rows.Count > 0 ? DataRow2XSlObiektyDekretacjiKP(dt.Rows[0]) : null;
        }

        public bool Dopisz()
        {
            // Returns true without checking the result of PolBezW.
            baza.PolBezW("insert into XSlObiektyDekretacjiKP (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13)", Wartosci());
            return true;
        }

        public bool Modyfikuj()
        {
            // Reuses the full Wartosci array: @0..@2 locate the row and @3..@13 are written, so
            // period, register and number cannot be changed here.
            baza.PolBezW("update XSlObiektyDekretacjiKP set KodKlucza=@3, SumujSkladniki=@4, SumujOsoby=@5, SyZak=@6, KontoFKWn=@7, KontoFKMa=@8, RozdzielnikKosztow=@9, " +
                "KontoKosztowWNWzor=@10, SyRejestru=@11, Oper=@12, DataCzas=@13 where OkresO=@0 AND RejestrLP=@1 AND NrKolejny=@2", Wartosci());
            return true;
        }
    }
}
