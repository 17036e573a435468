// Staż pracy osoby dla umowy i rodzaju stażu (tabela KPUPStaz): okres zaliczany, data ciągłości stażu (początek
// stażu po doliczeniu okresów zaliczonych i odliczeniu nieobecności), staż w postaci LL:MM:DD, numer tablicy wymiarów
// stażu i data uprawnienia do wypłaty. Wylicza go i zapisuje kontroler stażu CtrlKPZATR_STAZ; czytają go limity
// absencji, dokumenty pracownicze, alerty. Brakowało w częściach; układ jak klasy dziedzinowe KP (KPKOPBadania).
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Formy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;

namespace Infra.KP.Dziedzinowa
{
    [InitDb]
    public partial class KPUPStaz
    {
        /// <summary>
        /// Every query and write below goes through this access object, so SetBaza has to be called
        /// before any of them.
        /// </summary>
        private static DostepBd baza = null;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        internal const string Kolumny = "NrEwid, TypUmowy, NrUmowy, RodzStazu, Zalicz, ZalOkrOd, ZalOkrDo, LLMMDD, DataCiagl, OkresyZaliczDni, OkresyOdliczDni, KorektaDni, NrTablicySt, DataUprWyplaty, Oper, DataCzas";

        public int nrEwid = 0;
        public char typUmowy = ' ';
        public string nrUmowy = "";
        public int rodzStazu = 0;
        public char zalicz = 'T';
        /// <summary>
        /// DataRow2KPUPStaz keeps these starting dates when a column is null, so an unset date
        /// reads as 1 January 1753 rather than DateTime.MinValue.
        /// </summary>
        public DateTime zalOkrOd = new DateTime(1753, 1, 1);
        public DateTime zalOkrDo = new DateTime(1753, 1, 1);
        public string lLMMDD = "00:00:00";
        public DateTime dataCiagl = new DateTime(1753, 1, 1);
        public int okresyZaliczDni = 0;
        public int okresyOdliczDni = 0;
        public int korektaDni = 0;
        public int nrTablicySt = 0;
        public DateTime dataUprWyplaty = new DateTime(1753, 1, 1);
        public string oper = "";
        public DateTime dataCzas = new DateTime(1753, 1, 1);

        public KPUPStaz() { }

        public KPUPStaz(int nrEwid, char typUmowy, string nrUmowy, int rodzStazu, char zalicz, DateTime zalOkrOd, DateTime zalOkrDo, string lLMMDD,
            DateTime dataCiagl, int okresyZaliczDni, int okresyOdliczDni, int korektaDni, int nrTablicySt, DateTime dataUprWyplaty, string oper, DateTime dataCzas)
        {
            this.nrEwid = nrEwid; this.typUmowy = typUmowy; this.nrUmowy = nrUmowy; this.rodzStazu = rodzStazu; this.zalicz = zalicz;
            this.zalOkrOd = zalOkrOd; this.zalOkrDo = zalOkrDo; this.lLMMDD = lLMMDD; this.dataCiagl = dataCiagl;
            this.okresyZaliczDni = okresyZaliczDni; this.okresyOdliczDni = okresyOdliczDni; this.korektaDni = korektaDni;
            this.nrTablicySt = nrTablicySt; this.dataUprWyplaty = dataUprWyplaty; this.oper = oper; this.dataCzas = dataCzas;
        }

        /// <summary>Staż liczony od początku umowy (bez zapisu w bazie), np. do wymiaru urlopu przed wyliczeniem stażu.</summary>
        public KPUPStaz(KPKUPiC kpkupic, int rodzStazu)
            : this(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, rodzStazu, 'T', kpkupic.dataUmowyOd, kpkupic.dataUmowyDo, "00:00:00",
                   kpkupic.dataUmowyOd, 0, 0, 0, 0, kpkupic.dataUmowyOd, "", DateTime.Now)
        {
        }

        #region Zapytania
        private static object[] Klucz(int nrEwid, char typUmowy, string nrUmowy, int rodzStazu)
        {
            return new object[] { nrEwid, DbType.Int32, 4, typUmowy.ToString(), DbType.StringFixedLength, 1, nrUmowy ?? "", DbType.AnsiString, Math.Max(1, (nrUmowy ?? "").Length), rodzStazu, DbType.Int16, 2 };
        }

        /// <summary>
        /// Loads rows of every person, not only one, so callers narrow the table themselves, for
        /// example by a NrEwid filter.
        /// </summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPUPStaz", "KPUPStaz", ds);
            DataTable t = ds.Tables["KPUPStaz"];
            // The key is set only when the table has none yet, so refilling the same set keeps the
            // existing key instead of replacing it.
            if (t.PrimaryKey.Length == 0)
                t.PrimaryKey = new DataColumn[] { t.Columns["NrEwid"], t.Columns["TypUmowy"], t.Columns["NrUmowy"], t.Columns["RodzStazu"] };
            return ds;
        }

        public static KPUPStaz DajObiekt(int nrEwid, char typUmowy, string nrUmowy, int rodzStazu)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPUPStaz where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND RodzStazu=@3", Klucz(nrEwid, typUmowy, nrUmowy, rodzStazu));
            // Only the first returned row is used; no row gives null.
            return dt.Rows.Count == 0 ? null : DataRow2KPUPStaz(dt.Rows[0]);
        }

        public static bool CzyIstnieje(int nrEwid, char typUmowy, string nrUmowy, int rodzStazu)
        {
            return baza.PolDajInt("select count(*) from KPUPStaz where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND RodzStazu=@3", Klucz(nrEwid, typUmowy, nrUmowy, rodzStazu)) > 0;
        }

        /// <summary>Staże umowy (wszystkich rodzajów) zapisane z datą ciągłości nie późniejszą niż data.</summary>
        public static KPUPStaz[] DajStazeDlaUmowy(int nrEwid, char typUmowy, string nrUmowy, DateTime data)
        {
            // Rows are ordered by RodzStazu, so the array lists staż kinds in ascending order.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPUPStaz where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND DataCiagl<=@3 order by RodzStazu",
                nrEwid, DbType.Int32, 4, typUmowy.ToString(), DbType.StringFixedLength, 1, nrUmowy ?? "", DbType.AnsiString, Math.Max(1, (nrUmowy ?? "").Length), data, DbType.DateTime, 8);
            return Lista(dt).ToArray();
        }

        /// <summary>Staże danego rodzaju ze wszystkich umów osoby danego typu (w kolejności okresów).</summary>
        public static List<KPUPStaz> DajStazeDlaNrEwidRodzStazu(int nrEwid, char typUmowy, int rodzStazu)
        {
            // Covers every contract number of the given type, with earlier counted periods first.
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPUPStaz where NrEwid=@0 AND TypUmowy=@1 AND RodzStazu=@2 order by ZalOkrOd",
                nrEwid, DbType.Int32, 4, typUmowy.ToString(), DbType.StringFixedLength, 1, rodzStazu, DbType.Int16, 2);
            return Lista(dt);
        }

        private static List<KPUPStaz> Lista(DataTable dt)
        {
            List<KPUPStaz> w = new List<KPUPStaz>();
            // Rows are mapped in table order, so the SQL ordering carries through to the list and
            // arrays.
            foreach (DataRow r in dt.Rows) w.Add(DataRow2KPUPStaz(r));
            return w;
        }

        public static KPUPStaz DataRow2KPUPStaz(DataRow dr)
        {
            KPUPStaz k = new KPUPStaz();
            k.nrEwid = Convert.ToInt32(dr["NrEwid"]);
            // Appending a space before taking the first character turns an empty TypUmowy into ' '
            // instead of throwing.
            k.typUmowy = (Convert.ToString(dr["TypUmowy"]) + " ")[0];
            k.nrUmowy = Convert.ToString(dr["NrUmowy"]);
            k.rodzStazu = Convert.ToInt32(dr["RodzStazu"]);
            // A nullable column is read only when present, so a null keeps the field default:
            // Zalicz stays 'T' and LLMMDD stays 00:00:00.
            if (!dr.IsNull("Zalicz")) k.zalicz = (Convert.ToString(dr["Zalicz"]) + " ")[0];
            if (!dr.IsNull("ZalOkrOd")) k.zalOkrOd = Convert.ToDateTime(dr["ZalOkrOd"]);
            if (!dr.IsNull("ZalOkrDo")) k.zalOkrDo = Convert.ToDateTime(dr["ZalOkrDo"]);
            if (!dr.IsNull("LLMMDD")) k.lLMMDD = Convert.ToString(dr["LLMMDD"]);
            if (!dr.IsNull("DataCiagl")) k.dataCiagl = Convert.ToDateTime(dr["DataCiagl"]);
            if (!dr.IsNull("OkresyZaliczDni")) k.okresyZaliczDni = Convert.ToInt32(dr["OkresyZaliczDni"]);
            if (!dr.IsNull("OkresyOdliczDni")) k.okresyOdliczDni = Convert.ToInt32(dr["OkresyOdliczDni"]);
            if (!dr.IsNull("KorektaDni")) k.korektaDni = Convert.ToInt32(dr["KorektaDni"]);
            if (!dr.IsNull("NrTablicySt")) k.nrTablicySt = Convert.ToInt32(dr["NrTablicySt"]);
            if (!dr.IsNull("DataUprWyplaty")) k.dataUprWyplaty = Convert.ToDateTime(dr["DataUprWyplaty"]);
            if (!dr.IsNull("Oper")) k.oper = Convert.ToString(dr["Oper"]);
            if (!dr.IsNull("DataCzas")) k.dataCzas = Convert.ToDateTime(dr["DataCzas"]);
            return k;
        }
        #endregion

        #region Wyliczenia
        /// <summary>Staż (lata.miesiące) od daty ciągłości do dnia data włącznie; brak stażu albo data przed ciągłością - 0.</summary>
        public static decimal LICZSTAZ(KPUPStaz staz, DateTime data)
        {
            // Only dates are compared, not times. For example, a dataCiagl of 1 March 2020 and a
            // data of 15 February 2020 give 0.
            if (staz == null || data.Date < staz.dataCiagl.Date) return 0M;
            return new WymiarCzasuLMD(staz.dataCiagl.Date, data.Date).DecimalLM;
        }

        /// <summary>Wymiar z tablicy stażu (rodzaj i numer tablicy stażu) dla stażu stazLM (z granicami przedziału stażu).</summary>
        public static KPStazTWymiary LICZWYMIARST(KPUPStaz staz, decimal stazLM)
        {
            // Unlike LICZSTAZ, this method reads staz without a null check, so it needs a staż
            // object.
            return KPStazTWymiary.DajObiekt(staz.rodzStazu, staz.nrTablicySt, stazLM);
        }
        #endregion

        #region Modyfikacja bazy danych
        private object[] Wartosci()
        {
            return new object[] {
                nrEwid, DbType.Int32, 4, typUmowy.ToString(), DbType.StringFixedLength, 1, nrUmowy ?? "", DbType.AnsiString, Math.Max(1, (nrUmowy ?? "").Length),
                rodzStazu, DbType.Int16, 2, zalicz.ToString(), DbType.StringFixedLength, 1, zalOkrOd, DbType.DateTime, 8, zalOkrDo, DbType.DateTime, 8,
                lLMMDD ?? "", DbType.AnsiString, Math.Max(1, (lLMMDD ?? "").Length), dataCiagl, DbType.DateTime, 8, okresyZaliczDni, DbType.Int32, 4,
                okresyOdliczDni, DbType.Int32, 4, korektaDni, DbType.Int32, 4, nrTablicySt, DbType.Int16, 2, dataUprWyplaty, DbType.DateTime, 8,
                oper ?? "", DbType.AnsiString, Math.Max(1, (oper ?? "").Length), dataCzas, DbType.DateTime, 8 };
        }

        public bool Dopisz()
        {
            // The return value is always true and says nothing about the insert.
            baza.PolBezW("insert into KPUPStaz (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15)", Wartosci());
            return true;
        }

        public bool Modyfikuj()
        {
            // Key values @0 to @3 only select the row and cannot be changed here. Every other
            // column is overwritten, so oper and dataCzas must be set first, as ZapiszTablice
            // does.
            baza.PolBezW("update KPUPStaz set Zalicz=@4, ZalOkrOd=@5, ZalOkrDo=@6, LLMMDD=@7, DataCiagl=@8, OkresyZaliczDni=@9, OkresyOdliczDni=@10, KorektaDni=@11,"
                + " NrTablicySt=@12, DataUprWyplaty=@13, Oper=@14, DataCzas=@15 where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND RodzStazu=@3", Wartosci());
            return true;
        }

        public bool Usun()
        {
            // Only the four key fields matter. The result is true whether or not a row matched.
            baza.PolBezW("delete from KPUPStaz where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND RodzStazu=@3", Klucz(nrEwid, typUmowy, nrUmowy, rodzStazu));
            return true;
        }
        #endregion
    }
}
