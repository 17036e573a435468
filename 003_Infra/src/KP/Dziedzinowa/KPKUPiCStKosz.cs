// Klasa dziedzinowa tabeli KPKUPiCStKosz (przydział umowy do konta i stanowiska kosztów: zakład,
// stanowisko kosztów, konto kosztów, zlecenie; obowiązuje od daty zmiany), w układzie pozostałych
// klas dziedzinowych KP. Brakowała w częściach; pola z konstruktora wołanego w CntrlKPPla i odczytów
// (CntrlKPPla, CntrlListaPlac, FrmKPLpOsobaEdycja), metody z wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>
    /// Przydział umowy do konta i stanowiska kosztów (tabela KPKUPiCStKosz); klucz: NrEwid,
    /// TypUmowy, NrUmowy, OkresO (okres firmy), DataZmiany.
    /// </summary>
    [InitDb, InitUpr]
    public partial class KPKUPiCStKosz
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr;

        /// <summary>Ustawia obiekt bazy na rzecz klasy.</summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>Ustawia obiekt uprawnień na rzecz klasy.</summary>
        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPKUPiCStKosz w kolejności zapytań.</summary>
        internal const string Kolumny = "NrEwid, TypUmowy, NrUmowy, OkresO, DataZmiany, KontoKosztow, SyZak, SyStan, SyZlec, Oper, DataCzas";

        public int nrEwid;
        public char typUmowy;
        public string nrUmowy = null;
        public int okresO;
        public DateTime dataZmiany;
        public string kontoKosztow = null;
        public string syZak = null;
        public string syStan = null;
        public string syZlec = null;
        public string oper = null;
        public DateTime dataCzas;

        public KPKUPiCStKosz() { }

        public KPKUPiCStKosz(int nrEwid, char typUmowy, string nrUmowy, int okresO, DateTime dataZmiany, string kontoKosztow, string syZak, string syStan, string syZlec, string oper, DateTime dataCzas)
        {
            this.nrEwid = nrEwid;
            this.typUmowy = typUmowy;
            this.nrUmowy = nrUmowy;
            this.okresO = okresO;
            this.dataZmiany = dataZmiany;
            this.kontoKosztow = kontoKosztow;
            this.syZak = syZak;
            this.syStan = syStan;
            this.syZlec = syZlec;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        private static object[] P(params object[] p) { return p; }
        private static object[] Tekst(string s) { return P(s == null ? (object)DBNull.Value : s, DbType.AnsiString, Math.Max(1, (s ?? "").Length)); }
        private static object[] Znak(char c) { return P(c, DbType.StringFixedLength, 1); }
        private static object[] Liczba(int i) { return P(i, DbType.Int32, 4); }
        private static object[] Data(DateTime d) { return P(d, DbType.DateTime, 8); }

        private static string Napis(DataRow dr, string kolumna)
        {
            return dr.IsNull(kolumna) ? null : Convert.ToString(dr[kolumna]).Trim();
        }

        /// <summary>Obiekt z wiersza tabeli KPKUPiCStKosz.</summary>
        public static KPKUPiCStKosz DataRow2KPKUPiCStKosz(DataRow dr)
        {
            KPKUPiCStKosz k = new KPKUPiCStKosz();
            k.nrEwid = Convert.ToInt32(dr["NrEwid"]);
            string typ = Napis(dr, "TypUmowy");
            k.typUmowy = string.IsNullOrEmpty(typ) ? '\0' : typ[0];
            k.nrUmowy = Napis(dr, "NrUmowy");
            k.okresO = dr.IsNull("OkresO") ? 0 : Convert.ToInt32(dr["OkresO"]);
            k.dataZmiany = Convert.ToDateTime(dr["DataZmiany"]);
            k.kontoKosztow = Napis(dr, "KontoKosztow");
            k.syZak = Napis(dr, "SyZak");
            k.syStan = Napis(dr, "SyStan");
            k.syZlec = Napis(dr, "SyZlec");
            k.oper = Napis(dr, "Oper");
            k.dataCzas = dr.IsNull("DataCzas") ? DateTime.MinValue : Convert.ToDateTime(dr["DataCzas"]);
            return k;
        }

        /// <summary>
        /// Przydział obowiązujący w dniu: ostatni zapis umowy z datą zmiany nie późniejszą niż data
        /// (przy równych datach - z późniejszego okresu). Brak - null.
        /// </summary>
        public static KPKUPiCStKosz DajObiektNajstarszyDoDaty(int nrEwid, char typUmowy, string nrUmowy, DateTime data)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPKUPiCStKosz where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataZmiany<=@3 order by DataZmiany desc, OkresO desc",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Data(data)));
            return dt.Rows.Count == 0 ? null : DataRow2KPKUPiCStKosz(dt.Rows[0]);
        }

        /// <summary>Jak wyżej, dla umowy o identyfikatorze.</summary>
        public static KPKUPiCStKosz DajObiektNajstarszyDoDaty(UmowaIdentyfikator umowaId, DateTime data)
        {
            return DajObiektNajstarszyDoDaty(umowaId.NrEwid, umowaId.TypUmowyKod, umowaId.NrUmowy, data);
        }

        /// <summary>Dopisuje wiersz; Oper - login operatora (bez uprawnień - podany w obiekcie), DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            string operator_ = upr != null ? upr.Login : oper;
            baza.PolBezW("insert into KPKUPiCStKosz (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, GetDate())",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Liczba(okresO), Data(dataZmiany), Tekst(kontoKosztow),
                    Tekst(syZak), Tekst(syStan), Tekst(syZlec), Tekst(operator_ ?? " ")));
            return true;
        }
    }
}
