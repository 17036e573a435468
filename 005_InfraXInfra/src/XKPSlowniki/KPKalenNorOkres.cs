/*
 * Maps rows of the KPKalenNorOkres table, one per norm period of a calendar year, to objects and
 * keeps them in step with the database. All database access goes through one static DostepBd, so
 * SetBaza must run before any other static or instance call. A period is keyed by NrKal, Rok and
 * OkresNormy. Static methods read, count, delete and copy rows, or fill a DataSet. Instance
 * methods insert or update the row for the current field values, and DataRow2KPKalenNorOkres turns
 * a fetched row back into an object. The daily norms nD1 to nD7 can be set from a model calendar
 * and read per weekday.
 */
namespace Infra.XInfra.XKPSlowniki
{
    using Infra.Bazy;
    using Infra.Standardy;
    using System;
    using System.Data;
    using Infra.XInfra.XKP;
    using Infra.XInfra.XKP.StrukturyDanychKP;
    using Infra.XInfra.XKP.Kalendarze;
    using Infra.Formy;

    [InitDb]
    public class KPKalenNorOkres : IKlasaDziedzinowa
    {
        /// <summary>
        /// Shared by every instance and static method; left null until SetBaza is called, so any
        /// query made before that fails with a null reference.
        /// </summary>
        static private DostepBd baza;
        /// <summary>
        /// Ustawia dostęp do bazy dla klasy
        /// </summary>
        static public void SetBaza(DostepBd baza1)
        { baza = baza1; }

        /// <summary>
        /// The triple nrKal, rok, okresNormy is the row key used in every where clause and as the
        /// DataTable primary key; all three are sent to the database as Int16.
        /// </summary>
        public int nrKal = 0;
        public int rok = 0;
        public int okresNormy = 0;
        public DateTime okresNOd = Convert.ToDateTime("1-1-1753");
        public DateTime okresNDo = Convert.ToDateTime("1-1-1753");
        public bool czyNDPodstawowa = false;
        public decimal ilGodzPrzerw = 0;
        /// <summary>
        /// Daily norms for Monday (nD1) through Sunday (nD7), as NormaDobowaData maps them; a free
        /// day holds 0.
        /// </summary>
        public decimal nD1 = 0;
        public decimal nD2 = 0;
        public decimal nD3 = 0;
        public decimal nD4 = 0;
        public decimal nD5 = 0;
        public decimal nD6 = 0;
        public decimal nD7 = 0;
        public string oper = "";
        public DateTime dataCzas = Convert.ToDateTime("1-1-1753");
        /// <summary>
        /// Shift and night start times default to XKPConst.DataZerowa; Dopisz and Modyfikuj write
        /// any value at or below XKPConst.DataMinimalna as NULL, and DataRow2KPKalenNorOkres leaves
        /// the default when the column is NULL.
        /// </summary>
        public DateTime gRoz1Zm = XKPConst.DataZerowa;
        public DateTime gRoz2Zm = XKPConst.DataZerowa;
        public DateTime gRoz3Zm = XKPConst.DataZerowa;
        public DateTime grozNoc = XKPConst.DataZerowa;

        // INICJUJĄCE *********************************************************
        public KPKalenNorOkres(
            int nrKal,
            int rok,
            int okresNormy,
            DateTime okresNOd,
            DateTime okresNDo,
            bool czyNDPodstawowa,
            decimal ilGodzPrzerw,
            DateTime gRoz1Zm,
            DateTime gRoz2Zm,
            DateTime gRoz3Zm,
            DateTime grozNoc,
            decimal nD1,
            decimal nD2,
            decimal nD3,
            decimal nD4,
            decimal nD5,
            decimal nD6,
            decimal nD7,
            string oper,
            DateTime dataCzas
        )
        {
            this.nrKal = nrKal;
            this.rok = rok;
            this.okresNormy = okresNormy;
            this.okresNOd = okresNOd;
            this.okresNDo = okresNDo;
            this.czyNDPodstawowa = czyNDPodstawowa;
            this.ilGodzPrzerw = ilGodzPrzerw;
            this.gRoz1Zm = gRoz1Zm;
            this.gRoz2Zm = gRoz2Zm;
            this.gRoz3Zm = gRoz3Zm;
            this.grozNoc = grozNoc;
            this.nD1 = nD1;
            this.nD2 = nD2;
            this.nD3 = nD3;
            this.nD4 = nD4;
            this.nD5 = nD5;
            this.nD6 = nD6;
            this.nD7 = nD7;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }
        public KPKalenNorOkres()
        { }
        // AKCJE **************************************************************
        // Pobierz wszystkie obiekty klasy i zapisz do datasetu
        public static DataSet DajWszystko(DataSet ds)
        {
            // Fills or adds the table named KPKalenNorOkres in the caller's DataSet with every
            // period of every calendar, with no filter.
            baza.PolDajDS_DA
            (
            @"select
                nrKal, rok, okresNormy, okresNOd, okresNDo, czyNDPodstawowa, ilGodzPrzerw, gRoz1Zm, gRoz2Zm, gRoz3Zm, grozNoc, nD1, nD2, nD3, nD4, nD5, nD6, nD7, oper, dataCzas
            from
                KPKalenNorOkres"
            , "KPKalenNorOkres", ds
            );
            // Columns are looked up by name, and DataColumnCollection falls back to a
            // case-insensitive match, so NrKal finds the nrKal column; the key lets Merge in
            // Kopiuj replace rows with the same key instead of adding duplicates.
            ds.Tables["KPKalenNorOkres"].PrimaryKey = new DataColumn[]
            {
                ds.Tables["KPKalenNorOkres"].Columns["NrKal"],
                ds.Tables["KPKalenNorOkres"].Columns["Rok"],
                ds.Tables["KPKalenNorOkres"].Columns["OkresNormy"]

            };
            return ds;
        }
        // Pobierz obiekt klasy
        public static KPKalenNorOkres DajObiekt
        (int nrKal, int rok, int okresNormy)
        {
            // Each parameter is passed as a triple of value, DbType and size, in the order of the
            // @ indexes in the query.
            DataTable a = baza.PolDajDT_DA(
             @"select
                nrKal, rok, okresNormy, okresNOd, okresNDo, czyNDPodstawowa, ilGodzPrzerw, gRoz1Zm, gRoz2Zm, gRoz3Zm, grozNoc, nD1, nD2, nD3, nD4, nD5, nD6, nD7, oper, dataCzas
            from
                KPKalenNorOkres
            where
                NrKal=@0 AND Rok=@1 AND OkresNormy=@2",
             new object[]
                {
                    nrKal, DbType.Int16, 2,
                    rok, DbType.Int16, 2,
                    okresNormy, DbType.Int16, 2
                }
            );
            KPKalenNorOkres o = null;
            // No matching row gives null, so callers must check the result before use.
            if (a.Rows.Count > 0)
                o = DataRow2KPKalenNorOkres(a.Rows[0]);
            return o;
        }

        // Sprawdź, czy istnieje obiekt w bazie, zwraca true lub false
        public static bool CzyIstnieje(int nrKal, int rok, int okresNormy)
        {
            int a = 0;
            a = baza.PolDajInt(
            @"select
                count(*)
            from
                KPKalenNorOkres
            where
                NrKal=@0 AND Rok=@1 AND OkresNormy=@2",
            new object[]
                {
                    nrKal, DbType.Int16, 2,
                    rok, DbType.Int16, 2,
                    okresNormy, DbType.Int16, 2
                }
            );
            // Any positive count means the period exists; the key is unique, so it is 0 or 1 when
            // the key is enforced.
            return a > 0;
        }
        public bool Usun()
        {
            // Deletes only the row with this object's key; the method returns true whether or not
            // a row was removed.
            baza.PolBezW("delete from KPKalenNorOkres where " +
            "NrKal=@0 and " +
            "Rok=@1 and " +
            "OkresNormy=@2 ",
            new object[]
                {
                    nrKal, DbType.Int16, 2,
                    rok, DbType.Int16, 2,
                    okresNormy, DbType.Int16, 2
                }
            );
            return true;
        }
        // Szukaj klasy w DataTable
        static public int SzukajPozWDT(KPKalenNorOkres x, DataTable dt)
        {
            if (x != null)
            {
                int i = 0;
                // Linear scan comparing string forms of the three key columns; the row matches
                // only when all three equal the object's values, e.g. NrKal 5 matches x.nrKal 5
                // because both print as "5".
                while (i < dt.Rows.Count &&
                (dt.Rows[i]["NrKal"].ToString() != x.nrKal.ToString() ||
                dt.Rows[i]["Rok"].ToString() != x.rok.ToString() ||
                dt.Rows[i]["OkresNormy"].ToString() != x.okresNormy.ToString())
                )
                    i++;
                // Reaching the end of the table means no match, reported as -1, the same value
                // returned for a null x.
                if (i == dt.Rows.Count)
                    return -1;
                else
                    return i;
            }
            else
                return -1;
        }
        // Szukaj w DataTable wartości wskazanej kolumny
        static public KPKalenNorOkres SzukajPozWDTPoKolumnie(
        string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            try
            {
                int i = 0;
                // Exact ordinal comparison of the cell's ToString with wartKolumny, so the format
                // matters: a decimal read from the database keeps its scale and prints as "8.00",
                // which does not match "8".
                while (i < dt.Rows.Count &&
                dt.Rows[i][nazwaKolumny].ToString() != wartKolumny
                )
                    i++;
                if (i == dt.Rows.Count)
                    return null;
                else
                    return DataRow2KPKalenNorOkres(dt.Rows[i]);
            }
            catch
            {
                // A column name that does not exist in dt throws inside the loop and ends up here,
                // so it gives the same null as no match.
                return null;
            }
        }

        // Sprawdź, czy istnieje wiersz w bazie dla nrkal zwraca true lub false
        public static bool CzyIstnieje(int nrkal)
        {
            int a = 0;
            // Checks whether the calendar has any period at all, across all years.
            a = baza.PolDajInt(
            @"select
                count(*)
            from
                KPKalenNorOkres
            where
                NrKal=@0", new object[] { nrkal, DbType.Int16, 2 });
            return a > 0;
        }
        public static bool UsunNrKal(int nrkal)
        {
            // Removes every period of the calendar in every year; returns true whatever the number
            // of rows deleted.
            baza.PolBezW("delete from dbo.KPKalenNorOkres where NrKal=@0",
            new object[] { nrkal, DbType.Int16, 2 });
            return true;
        }
        public static bool UsunNrKal(int nrkal, int rok)
        {
            // Narrower variant: removes only the periods of one year of the calendar.
            baza.PolBezW("delete from dbo.KPKalenNorOkres where (NrKal=@0 and Rok=@1)",
            new object[] { nrkal, DbType.Int16, 2, rok, DbType.Int16, 2 });
            return true;
        }
        public static KPKalenNorOkres DajObiekt(int nrKal, DateTime data)
        {
            // BETWEEN includes both ends, so a date equal to OkresNOd or OkresNDo still selects
            // that period; if several periods overlap the date, the first row returned is used and
            // the query sets no order.
            DataTable a = baza.PolDajDT_DA(
             @"select
                nrKal, rok, okresNormy, okresNOd, okresNDo, czyNDPodstawowa, ilGodzPrzerw, gRoz1Zm, gRoz2Zm, gRoz3Zm, grozNoc, nD1, nD2, nD3, nD4, nD5, nD6, nD7, oper, dataCzas
			from
				KPKalenNorOkres
			where
				NrKal=@0 AND @1 BETWEEN OkresNOd AND OkresNDo",
             new object[]
                {
                    nrKal, DbType.Int16, 2,
                    data, DbType.DateTime, 4
                }
            );
            KPKalenNorOkres o = null;
            if (a.Rows.Count > 0)
                o = DataRow2KPKalenNorOkres(a.Rows[0]);
            return o;
        }

        public decimal NormaDobowa_DzienTygodnia(DniTygodniaEnum dzientygodnia)
        {
            decimal r = 0;

            // Any enum value outside the seven listed days leaves r at 0.
            switch (dzientygodnia)
            {
                case DniTygodniaEnum.Poniedzialek:
                    r = nD1;
                    break;
                case DniTygodniaEnum.Wtorek:
                    r = nD2;
                    break;
                case DniTygodniaEnum.Sroda:
                    r = nD3;
                    break;
                case DniTygodniaEnum.Czwartek:
                    r = nD4;
                    break;
                case DniTygodniaEnum.Piatek:
                    r = nD5;
                    break;
                case DniTygodniaEnum.Sobota:
                    r = nD6;
                    break;
                case DniTygodniaEnum.Niedziela:
                    r = nD7;
                    break;
            }
            return r;
        }

        public decimal NormaDobowaData(DateTime data)
        {
            decimal r = 0;
            DayOfWeek dayofweek = data.DayOfWeek;
            // Sunday is DayOfWeek 0 but maps to nD7, so the fields cannot be indexed by the
            // numeric DayOfWeek; e.g. a Sunday date returns nD7 and a Monday returns nD1.
            switch (dayofweek)
            {
                case DayOfWeek.Monday:
                    r = nD1;
                    break;
                case DayOfWeek.Tuesday:
                    r = nD2;
                    break;
                case DayOfWeek.Wednesday:
                    r = nD3;
                    break;
                case DayOfWeek.Thursday:
                    r = nD4;
                    break;
                case DayOfWeek.Friday:
                    r = nD5;
                    break;
                case DayOfWeek.Saturday:
                    r = nD6;
                    break;
                case DayOfWeek.Sunday:
                    r = nD7;
                    break;
            }
            return r;
        }

        // Dopisz obiekt do bazy
        public bool Dopisz()
        {
            // OkresNormy - jest nadawany atomowo
            string semafor = "where NrKal=" + nrKal.ToString() + " and Rok=" + rok.ToString();
            // The insert-select has max() with no group by, so it yields exactly one row even when
            // the calendar year has no periods yet: isnull turns the missing max into 0 and the
            // new period gets 1. With periods 1 and 2 present it inserts 3, and the following
            // execute returns max(OkresNormy), here 3. The okresNormy value held before the call
            // is ignored.
            int indeks = baza.PolDajInt(
            @"insert into KPKalenNorOkres(NrKal, Rok, OkresNormy, OkresNOd, OkresNDo, CzyNDPodstawowa, IlGodzPrzerw, GRoz1Zm, GRoz2Zm, GRoz3Zm, GrozNoc, ND1, ND2, ND3, ND4, ND5, ND6, ND7, Oper, DataCzas)
				select @0, @1, (isnull(max(OkresNormy),0)+1), @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18 from KPKalenNorOkres " +
            semafor + @" execute ('select max(OkresNormy) from KPKalenNorOkres " + semafor + "')",
            new object[]{
            nrKal, DbType.Int16, 2,
            rok, DbType.Int16, 2,
            okresNOd, DbType.DateTime, 4,
            okresNDo, DbType.DateTime, 4,
            czyNDPodstawowa, DbType.Boolean, 1,
			new DecimalParameter(ilGodzPrzerw , 4, 2), DbType.Decimal, 5,
			gRoz1Zm <= XKPConst.DataMinimalna ? DBNull.Value : (object) gRoz1Zm, DbType.DateTime, gRoz1Zm <= XKPConst.DataMinimalna ? 1: 4,
			gRoz2Zm <= XKPConst.DataMinimalna ? DBNull.Value : (object) gRoz2Zm, DbType.DateTime, gRoz2Zm <= XKPConst.DataMinimalna ? 1: 4,
			gRoz3Zm <= XKPConst.DataMinimalna ? DBNull.Value : (object) gRoz3Zm, DbType.DateTime, gRoz3Zm <= XKPConst.DataMinimalna ? 1: 4,
			grozNoc <= XKPConst.DataMinimalna ? DBNull.Value : (object) grozNoc, DbType.DateTime, grozNoc <= XKPConst.DataMinimalna ? 1: 4,
			new DecimalParameter(nD1, 4, 2), DbType.Decimal, 5,
			new DecimalParameter(nD2, 4, 2), DbType.Decimal, 5,
			new DecimalParameter(nD3, 4, 2), DbType.Decimal, 5,
			new DecimalParameter(nD4, 4, 2), DbType.Decimal, 5,
			new DecimalParameter(nD5, 4, 2), DbType.Decimal, 5,
			new DecimalParameter(nD6, 4, 2), DbType.Decimal, 5,
			new DecimalParameter(nD7, 4, 2), DbType.Decimal, 5,
            oper, DbType.AnsiString, oper.Length,
			dataCzas, DbType.DateTime, 4
                } );
            // Stores the number given by the database so later Modyfikuj or Usun calls address the
            // inserted row.
            okresNormy = indeks;
            return true;
        }
        // Modyfikuj obiekt w bazie
        public bool Modyfikuj()
        {
            // Writes every column, the key columns included, and finds the row by the same current
            // key values, so this method cannot move a row to another key; if no row has that key
            // nothing changes and true is still returned.
            baza.PolBezW
            ("update KPKalenNorOkres set " +
            "NrKal=@0 , " +
            "Rok=@1 , " +
            "OkresNormy=@2 , " +
            "OkresNOd=@3 , " +
            "OkresNDo=@4 , " +
            "CzyNDPodstawowa=@5 , " +
            "IlGodzPrzerw=@6 , " +
            "GRoz1Zm=@7 , " +
            "GRoz2Zm=@8 , " +
            "GRoz3Zm=@9 , " +
            "GrozNoc=@10 , " +
            "ND1=@11 , " +
            "ND2=@12 , " +
            "ND3=@13 , " +
            "ND4=@14 , " +
            "ND5=@15 , " +
            "ND6=@16 , " +
            "ND7=@17 , " +
            "Oper=@18 , " +
            "DataCzas=@19  " +
            "where NrKal=@20 and Rok=@21 and OkresNormy=@22 "
            ,
            new object[]{
            nrKal, DbType.Int16, 2,
            rok, DbType.Int16, 2,
            okresNormy, DbType.Int16, 2,
            okresNOd, DbType.DateTime, 4,
            okresNDo, DbType.DateTime, 4,
            czyNDPodstawowa, DbType.Boolean, 1,
			new DecimalParameter(ilGodzPrzerw , 4, 2), DbType.Decimal, 5,
			gRoz1Zm <= XKPConst.DataMinimalna ? DBNull.Value : (object) gRoz1Zm, DbType.DateTime, gRoz1Zm <= XKPConst.DataMinimalna ? 1: 4,
			gRoz2Zm <= XKPConst.DataMinimalna ? DBNull.Value : (object) gRoz2Zm, DbType.DateTime, gRoz2Zm <= XKPConst.DataMinimalna ? 1: 4,
			gRoz3Zm <= XKPConst.DataMinimalna ? DBNull.Value : (object) gRoz3Zm, DbType.DateTime, gRoz3Zm <= XKPConst.DataMinimalna ? 1: 4,
			grozNoc <= XKPConst.DataMinimalna ? DBNull.Value : (object) grozNoc, DbType.DateTime, grozNoc <= XKPConst.DataMinimalna ? 1: 4,
			new DecimalParameter(nD1, 4, 2), DbType.Decimal, 5,
			new DecimalParameter(nD2, 4, 2), DbType.Decimal, 5,
			new DecimalParameter(nD3, 4, 2), DbType.Decimal, 5,
			new DecimalParameter(nD4, 4, 2), DbType.Decimal, 5,
			new DecimalParameter(nD5, 4, 2), DbType.Decimal, 5,
			new DecimalParameter(nD6, 4, 2), DbType.Decimal, 5,
			new DecimalParameter(nD7, 4, 2), DbType.Decimal, 5,
            oper, DbType.AnsiString, oper.Length,
			dataCzas, DbType.DateTime, 4,
            nrKal, DbType.Int16, 2,
            rok, DbType.Int16, 2,
            okresNormy, DbType.Int16, 2
                } );
            return true;
        }
        public static DataSet Kopiuj(int nrkal, int nrkalNEW, DateTime dataczas, string oper, DataSet ds)
        {
            // Built from an int, so only digits go into the text of the execute query that reads
            // back the target calendar's rows.
            string semafor = "where NrKal=" + nrkalNEW.ToString();
            // Copies every period of calendar nrkal, in all years, to nrkalNEW, keeping Rok and
            // OkresNormy and stamping the given oper and dataczas; the execute then returns all
            // rows now held by nrkalNEW, including any it had before. If nrkalNEW already has a
            // period with the same year and number, the insert meets the existing key.
            DataTable dt =
			baza.PolDajDT_DA
			(
			@"insert into dbo.KPKalenNorOkres (NrKal, Rok, OkresNormy, OkresNOd, OkresNDo, CzyNDPodstawowa, IlGodzPrzerw, GRoz1Zm, GRoz2Zm, GRoz3Zm, GrozNoc, ND1, ND2, ND3, ND4, ND5, ND6, ND7, Oper, DataCzas)
				(select @0, Rok, OkresNormy, OkresNOd, OkresNDo, CzyNDPodstawowa, IlGodzPrzerw, GRoz1Zm, GRoz2Zm, GRoz3Zm, GrozNoc, ND1, ND2, ND3, ND4, ND5, ND6, ND7, @1, @2 from dbo.KPKalenNorOkres where (NrKal=@3))
                execute('select * from dbo.KPKalenNorOkres " + semafor + "')",
			new object[]{
            nrkalNEW, DbType.Int16, 2,
			oper
			, DbType.AnsiString, oper.Length,
			dataczas, DbType.DateTime, 4
			, nrkal
			, DbType.Int16, 2
            , nrkalNEW, DbType.Int16, 2
                 } );
            // The rows are merged only when the DataSet already holds the table, e.g. after
            // DajWszystko; otherwise the database is changed but ds is returned untouched.
            if (ds.Tables.Contains("KPKalenNorOkres"))
                ds.Tables["KPKalenNorOkres"].Merge(dt);

            return ds;
        }
        // Konwertuj z DataRow do KPKalenNorOkres zwraca null gdy wiersz jest niepoprawny
        public static KPKalenNorOkres DataRow2KPKalenNorOkres(DataRow dr)
        {
            if (dr == null)
                return null;
            else
            {
                // The outer catch covers failures outside the per-field blocks, such as in the
                // constructor.
                try
                {
                    KPKalenNorOkres s = new KPKalenNorOkres();
                    // Each field is parsed on its own from the cell's string form; a missing
                    // column, a NULL (whose ToString is empty) or an unparsable value keeps the
                    // field's default instead of failing the whole row.
                    try { s.nrKal = Int32.Parse(dr["NrKal"].ToString()); }
                    catch { }
                    try { s.rok = Int32.Parse(dr["Rok"].ToString()); }
                    catch { }
                    try { s.okresNormy = Int32.Parse(dr["OkresNormy"].ToString()); }
                    catch { }
                    // DateTime.Parse reads the string written by the same thread's culture, so a
                    // date survives the ToString and Parse round trip; a NULL date leaves the
                    // constructor default.
                    try { s.okresNOd = DateTime.Parse(dr["OkresNOd"].ToString()); }
                    catch { }
                    try { s.okresNDo = DateTime.Parse(dr["OkresNDo"].ToString()); }
                    catch { }
                    // A bit column prints as "True" or "False", which Boolean.Parse accepts.
                    try { s.czyNDPodstawowa = Boolean.Parse(dr["CzyNDPodstawowa"].ToString()); }
                    catch { }
                    try { s.ilGodzPrzerw = decimal.Parse(dr["IlGodzPrzerw"].ToString()); }
                    catch { }
                    try { s.gRoz1Zm = DateTime.Parse(dr["GRoz1Zm"].ToString()); }
                    catch { }
                    try { s.gRoz2Zm = DateTime.Parse(dr["GRoz2Zm"].ToString()); }
                    catch { }
                    try { s.gRoz3Zm = DateTime.Parse(dr["GRoz3Zm"].ToString()); }
                    catch { }
                    try { s.grozNoc = DateTime.Parse(dr["GrozNoc"].ToString()); }
                    catch { }
                    try { s.nD1 = decimal.Parse(dr["ND1"].ToString()); }
                    catch { }
                    try { s.nD2 = decimal.Parse(dr["ND2"].ToString()); }
                    catch { }
                    try { s.nD3 = decimal.Parse(dr["ND3"].ToString()); }
                    catch { }
                    try { s.nD4 = decimal.Parse(dr["ND4"].ToString()); }
                    catch { }
                    try { s.nD5 = decimal.Parse(dr["ND5"].ToString()); }
                    catch { }
                    try { s.nD6 = decimal.Parse(dr["ND6"].ToString()); }
                    catch { }
                    try { s.nD7 = decimal.Parse(dr["ND7"].ToString()); }
                    catch { }
                    try { s.oper = dr["Oper"].ToString(); }
                    catch { }
                    try { s.dataCzas = DateTime.Parse(dr["DataCzas"].ToString()); }
                    catch { }
                    return s;
                }
                catch
                {
                    return null;
                }
            }
        }
        // Cała klasa KPKalenNorOkres powinna implementować interfejs IKlasaDziedzinowa
        // dzięki temu będzie możliwe stosować tę klasę w selektorach jako pozycja klasyfikacji
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            return null;
        }

        public bool I_SprawdzPoprawnosc(string klucz)
        {
            return false;
        }

        public string I_PobierzOpis(string klucz)
        {
            return "";
        }
        // Udostępnij kod obiektu jako zmienna typu string
        public string I_DajKlucz()
        {
            return "";
        }

        #region -------------------------------------------------------- LOKALNE ---
        /// <summary>
        /// Ustawia normy dobowe dla okresu normy.
        /// </summary>
        public void UstawNormyDobowe(decimal normadobowa, int wolnydt)
        {
            // Every day first gets the same norm; at most one day is then set to 0, the one whose
            // SymbolIndex equals wolnydt. For example normadobowa 8 with Sunday's index gives
            // nD1..nD6 = 8 and nD7 = 0; an index matching no day leaves all seven at 8.
            nD7 = nD6 = nD5 = nD4 = nD3 = nD2 = nD1 = normadobowa;
            if (wolnydt == DniTygodniaPL.Poniedzialek.SymbolIndex)
                nD1 = 0;
            else if (wolnydt == DniTygodniaPL.Wtorek.SymbolIndex)
                nD2 = 0;
            else if (wolnydt == DniTygodniaPL.Sroda.SymbolIndex)
                nD3 = 0;
            else if (wolnydt == DniTygodniaPL.Czwartek.SymbolIndex)
                nD4 = 0;
            else if (wolnydt == DniTygodniaPL.Piatek.SymbolIndex)
                nD5 = 0;
            else if (wolnydt == DniTygodniaPL.Sobota.SymbolIndex)
                nD6 = 0;
            else if (wolnydt == DniTygodniaPL.Niedziela.SymbolIndex)
                nD7 = 0;
        }
        /// <summary>
        /// Ustawia normę okresu wg wzorca kalendarza
        /// </summary>
        public void UstawNormeWgWzoru(
        KalendarzWzorcowy kalendarzwzorcowy)
        {
            // Missing model data leaves every field unchanged, and the caller gets no signal.
            if (kalendarzwzorcowy == null)
                return;
            if (kalendarzwzorcowy.RefKPKalenNorRok == null)
                return;
            // The daily norms come from the model's year record, not from its period rows.
            UstawNormyDobowe(kalendarzwzorcowy.RefKPKalenNorRok.srNorDobPelnyWym,
            kalendarzwzorcowy.RefKPKalenNorRok.wolnyDT);
            DataRow[] przedzial =
            kalendarzwzorcowy.ZestawKPKalenNorOkres();
            // Only the shift times and break hours of the first period row returned by the model
            // are copied; with no rows they keep their current values.
            if (przedzial.Length > 0)
            {
                KPKalenNorOkres kalendarz =
                KPKalenNorOkres.DataRow2KPKalenNorOkres(przedzial[0]);
                this.gRoz1Zm = kalendarz.gRoz1Zm;
                this.gRoz2Zm = kalendarz.gRoz2Zm;
                this.gRoz3Zm = kalendarz.gRoz3Zm;
                this.grozNoc = kalendarz.grozNoc;
                this.ilGodzPrzerw = kalendarz.ilGodzPrzerw;
            }
        }

        /// <summary>
        /// Pobiera godziny zmian dla zadanego NrKal, i daty w momencie t0
        /// </summary>
        public static void DajGodzinyZmian(int nrKal, DateTime data, out DateTime gRoz1Zm, out DateTime gRoz2Zm, out DateTime gRoz3Zm)
        {
            // Each time starts as midnight of the given date and is replaced only by a non-null
            // column of the matched period, so with no period covering the date all three outputs
            // equal data.Date.
            gRoz1Zm = gRoz2Zm = gRoz3Zm = data.Date;

            string zapytanie =
            @"SELECT	TOP(1) GRoz1Zm, GRoz2Zm, GRoz3Zm
FROM	KPKalenNorOkres
WHERE	NrKal = @0
	AND	@1 BETWEEN OkresNOd AND OkresNDo";

            // TOP(1) without ORDER BY, so when periods overlap the date, which one supplies the
            // times is not fixed by the query.
            DataTable dtRes = baza.PolDajDT_DA(zapytanie, new object[]{
                    nrKal, DbType.Int16, 2,
                    data, DbType.DateTime, 4
                });
            if (dtRes.Rows.Count == 1)
            {
                DataRow dr = dtRes.Rows[0];
                if (!dr.IsNull(0))
                {
                    // The direct cast needs the column to come back as DateTime.
                    gRoz1Zm = (DateTime)dr[0];
                }
                if (!dr.IsNull(1))
                {
                    gRoz2Zm = (DateTime)dr[1];
                }
                if (!dr.IsNull(2))
                {
                    gRoz3Zm = (DateTime)dr[2];
                }
            }
        }

        /// <summary>
        /// Pobiera GRoz1Zm zmiany dla zadanego NrKal, i daty w momencie t0
        /// </summary>
        public static void DajGodzine1Zm(int nrKal, DateTime data, out DateTime gRoz1Zm)
        {
            // Same rule as DajGodzinyZmian, for the first shift only: midnight of the date unless
            // a covering period has a non-null GRoz1Zm.
            gRoz1Zm = data.Date;

            string zapytanie =
            @"SELECT	TOP(1) GRoz1Zm
FROM	KPKalenNorOkres
WHERE	NrKal = @0
	AND	@1 BETWEEN OkresNOd AND OkresNDo";

            DataTable dtRes = baza.PolDajDT_DA(zapytanie, new object[]{
                    nrKal, DbType.Int16, 2,
                    data, DbType.DateTime, 4
                });
            if (dtRes.Rows.Count == 1)
            {
                DataRow dr = dtRes.Rows[0];
                if (!dr.IsNull(0))
                {
                    gRoz1Zm = (DateTime)dr[0];
                }
            }
        }

        public static KPKanelNorOkresIdentyfikator[] DajNormyKalendarzaBezGRoz1ZmGRozNoc(
            DateTime dataOd, DateTime dataDo)
        {
            // Selects periods lacking a first-shift or night start time that overlap the range:
            // the four tests catch a period starting inside, ending inside, containing dataOd or
            // containing dataDo. For example a period from January 1 to March 31 and a range from
            // February 1 to February 28 match only through the third test.
            string zapytanie =
            @"SELECT	NrKal, Rok, OkresNormy
FROM	KPKalenNorOkres
WHERE	(GRoz1Zm IS NULL
		OR	GRozNoc IS NULL)
    AND (OkresNOd BETWEEN @0 AND @1
		OR	OkresNDo BETWEEN @0 AND @1
		OR  @0 BETWEEN OkresNOd AND OkresNDo
		OR	@1 BETWEEN OkresNOd AND OkresNDo)";

            DataTable dt = baza.PolDajDT_DA(zapytanie, new object[]{
                    dataOd, DbType.DateTime, 4,
                    dataDo, DbType.DateTime, 4
                });
            // Builds an array of the same length as the result, empty when nothing matches, never
            // null.
            int n = dt.Rows.Count;
            KPKanelNorOkresIdentyfikator[] zestawid = new KPKanelNorOkresIdentyfikator[n];
            for (int i=0; i<n; i++)
            {
                DataRow row = dt.Rows[i];
                // The direct casts to short need the key columns to come back as Int16, the same
                // type the queries above use for these parameters.
                KPKanelNorOkresIdentyfikator id = new KPKanelNorOkresIdentyfikator
                {
                    NrKal = (short)row[0],
                    Rok = (short)row[1],
                    OkresNormy = (short)row[2],
                };
                zestawid[i] = id;
            }
            return zestawid;
        }
        #endregion
    }
}
