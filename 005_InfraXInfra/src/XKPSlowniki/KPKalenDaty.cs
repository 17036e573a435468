// Klasa dziedzinowa tabeli KPKalenDaty (dzień kalendarza pracy z okresem rozliczeniowym). Brakowała w częściach; pola z przypisań
// wywołujących (GenerSQL ImportMagic, słownik kalendarzy CtrlKPKalendarze), metody z ich wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.XInfra.XKP.Pomocnicze;
using Infra.XInfra.XKP.StrukturyDanychKP;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.XInfra.XKPSlowniki
{
    /// <summary>Dzień kalendarza pracy z okresem rozliczeniowym (tabela KPKalenDaty); klucz: NrKal, DataDD.</summary>
    [InitDb]
    [InitUpr]
    public class KPKalenDaty
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli KPKalenDaty w kolejności zapytań.</summary>
        internal const string Kolumny = "NrKal, DataDD, OkresR, RodzajDnia, GodzNom, RodzajDniaNorma, GodzNomNorma, NrwCyklu, TypZapisu, Oper, DataCzas";

        public int nrKal = 0;
        public DateTime dataDD = new DateTime(1900, 1, 1);
        public int okresR = 0;
        /// <summary>Rodzaj dnia (RodzajDnia.Symbol: R - roboczy) i jego godziny nominalne.</summary>
        public string rodzajDnia = "";
        public decimal godzNom = 0;
        /// <summary>Rodzaj dnia i godziny wg normy (kalendarz bez zmian użytkownika).</summary>
        public string rodzajDniaNorma = "";
        public decimal godzNomNorma = 0;
        /// <summary>Numer dnia w cyklu i sposób zapisu (TypZapisu.Symbol: 1 - generowanie, 0 - zmiana użytkownika).</summary>
        public int nrwCyklu = 0;
        public char typZapisu = ' ';
        public string oper = "";
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public KPKalenDaty() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static KPKalenDaty DajObiekt(int nrKal, DateTime dataDD)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPKalenDaty where NrKal=@0 AND DataDD=@1", Razem(P(nrKal, DbType.Int32), P(dataDD, DbType.DateTime)));
            return dt.Rows.Count == 0 ? null : DataRow2KPKalenDaty(dt.Rows[0]);
        }

        /// <summary>Wiersze kalendarza nrKal od dataOd do dataDo włącznie, po dacie.</summary>
        public static DataTable DajWierszeZaOkres(int nrKal, DateTime dataOd, DateTime dataDo)
        {
            return baza.PolDajDT_DA("select " + Kolumny + " from KPKalenDaty where NrKal=@0 AND DataDD>=@1 AND DataDD<=@2 order by DataDD",
                Razem(P(nrKal, DbType.Int32), P(dataOd.Date, DbType.DateTime), P(dataDo.Date, DbType.DateTime)));
        }

        /// <summary>Liczba dni roboczych (nominalnych) kalendarza nrKal od dataOd do dataDo włącznie.</summary>
        public static int DajSumeDniNomDlaKalIOkresu(int nrKal, DateTime dataOd, DateTime dataDo)
        {
            return baza.PolDajInt("select count(*) from KPKalenDaty where NrKal=@0 AND DataDD>=@1 AND DataDD<=@2 AND RodzajDnia=@3",
                Razem(P(nrKal, DbType.Int32), P(dataOd.Date, DbType.DateTime), P(dataDo.Date, DbType.DateTime), P(RodzajDnia.Roboczy.Symbol, DbType.AnsiString)));
        }

        /// <summary>Suma godzin nominalnych kalendarza nrKal od dataOd do dataDo włącznie.</summary>
        public static decimal DajSumeGodzNomDlaKalIOkresu(int nrKal, DateTime dataOd, DateTime dataDo)
        {
            DataTable dt = baza.PolDajDT_DA("select coalesce(sum(GodzNom), 0) from KPKalenDaty where NrKal=@0 AND DataDD>=@1 AND DataDD<=@2",
                Razem(P(nrKal, DbType.Int32), P(dataOd.Date, DbType.DateTime), P(dataDo.Date, DbType.DateTime)));
            return Convert.ToDecimal(dt.Rows[0][0]);
        }

        /// <summary>Pierwszy dzień roboczy kalendarza nrKal od dataOd do dataDo (null, gdy żadnego); false, gdy kalendarz nie ma w tym
        /// okresie żadnej daty.</summary>
        public static bool DajPierwszyDzienRoboczyDlaKalIOkresu(int nrKal, DateTime dataOd, DateTime dataDo, out DateTime? dzien)
        {
            dzien = null;
            DataTable dt = DajWierszeZaOkres(nrKal, dataOd, dataDo);
            foreach (DataRow dr in dt.Rows)
                if (!dzien.HasValue && Convert.ToString(dr["RodzajDnia"]) == RodzajDnia.Roboczy.Symbol)
                    dzien = Convert.ToDateTime(dr["DataDD"]);
            return dt.Rows.Count > 0;
        }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli KPKalenDaty).</summary>
        public static KPKalenDaty DataRow2KPKalenDaty(DataRow dr)
        {
            if (dr == null) return null;
            KPKalenDaty o = new KPKalenDaty();
            DataColumnCollection c = dr.Table.Columns;
            if (c.Contains("NrKal") && !dr.IsNull("NrKal")) o.nrKal = Convert.ToInt32(dr["NrKal"]);
            if (c.Contains("DataDD") && !dr.IsNull("DataDD")) o.dataDD = Convert.ToDateTime(dr["DataDD"]);
            if (c.Contains("OkresR") && !dr.IsNull("OkresR")) o.okresR = Convert.ToInt32(dr["OkresR"]);
            if (c.Contains("RodzajDnia") && !dr.IsNull("RodzajDnia")) o.rodzajDnia = Convert.ToString(dr["RodzajDnia"]);
            if (c.Contains("GodzNom") && !dr.IsNull("GodzNom")) o.godzNom = Convert.ToDecimal(dr["GodzNom"]);
            if (c.Contains("RodzajDniaNorma") && !dr.IsNull("RodzajDniaNorma")) o.rodzajDniaNorma = Convert.ToString(dr["RodzajDniaNorma"]);
            if (c.Contains("GodzNomNorma") && !dr.IsNull("GodzNomNorma")) o.godzNomNorma = Convert.ToDecimal(dr["GodzNomNorma"]);
            if (c.Contains("NrwCyklu") && !dr.IsNull("NrwCyklu")) o.nrwCyklu = Convert.ToInt32(dr["NrwCyklu"]);
            if (c.Contains("TypZapisu") && !dr.IsNull("TypZapisu") && Convert.ToString(dr["TypZapisu"]).Length > 0) o.typZapisu = Convert.ToString(dr["TypZapisu"])[0];
            if (c.Contains("Oper") && !dr.IsNull("Oper")) o.oper = Convert.ToString(dr["Oper"]);
            if (c.Contains("DataCzas") && !dr.IsNull("DataCzas")) o.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return o;
        }

        /// <summary>Czy kalendarz nrKal ma dzień dataDD.</summary>
        public static bool CzyIstnieje(int nrKal, DateTime dataDD)
        {
            return baza.PolDajInt("select count(*) from KPKalenDaty where NrKal=@0 AND DataDD=@1", Razem(P(nrKal, DbType.Int32), P(dataDD, DbType.DateTime))) > 0;
        }

        /// <summary>Wczytuje wszystkie dni kalendarzy do tabeli KPKalenDaty zbioru ds, z miesiącem i dniem tygodnia każdego dnia.</summary>
        public static KPKALENDDataSet DajWszystkoKPKALEND(KPKALENDDataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPKalenDaty", ds.KPKalenDaty.TableName, ds);
            foreach (KPKALENDDataSet.KPKalenDatyRow r in ds.KPKalenDaty)
            {
                r._miesiac = r.DataDD.Month;
                r._dzientyg = ((int)XKPDate.DzienTygodnia(r.DataDD)).ToString("0");
            }
            ds.KPKalenDaty.AcceptChanges();
            return ds;
        }

        /// <summary>Usuwa wszystkie dni kalendarza nrkal.</summary>
        public static bool UsunNrKal(int nrkal)
        {
            baza.PolBezW("delete from KPKalenDaty where NrKal=@0", P(nrkal, DbType.Int32));
            return true;
        }

        /// <summary>Usuwa dni kalendarza nrkal od dataod do datado włącznie.</summary>
        public static bool UsunNrKalOkres(int nrkal, DateTime dataod, DateTime datado)
        {
            baza.PolBezW("delete from KPKalenDaty where NrKal=@0 AND DataDD>=@1 AND DataDD<=@2",
                Razem(P(nrkal, DbType.Int32), P(dataod.Date, DbType.DateTime), P(datado.Date, DbType.DateTime)));
            return true;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into KPKalenDaty (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10)", Wartosci());
            return true;
        }

        /// <summary>Zapisuje zmiany wiersza o kluczu NrKal, DataDD.</summary>
        public bool Modyfikuj()
        {
            baza.PolBezW("update KPKalenDaty set OkresR=@2, RodzajDnia=@3, GodzNom=@4, RodzajDniaNorma=@5, GodzNomNorma=@6, NrwCyklu=@7, TypZapisu=@8, Oper=@9, DataCzas=@10 where NrKal=@0 AND DataDD=@1", Wartosci());
            return true;
        }

        private object[] Wartosci()
        {
            return Razem(P(nrKal, DbType.Int32), P(dataDD, DbType.DateTime), P(okresR, DbType.Int32), P(rodzajDnia, DbType.AnsiString),
                P(godzNom, DbType.Decimal), P(rodzajDniaNorma, DbType.AnsiString), P(godzNomNorma, DbType.Decimal), P(nrwCyklu, DbType.Int32),
                P(typZapisu, DbType.AnsiStringFixedLength), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime));
        }
    }
}
