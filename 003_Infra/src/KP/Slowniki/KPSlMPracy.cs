/*
 * Maintains a dictionary of work places and their markers kept in one table: a row whose IdRodzica
 * equals IdMPracy describes a work place, and rows whose ids differ are markers carrying that work
 * place's IdRodzica. KPSlMPracy maps single rows, loads them into DataSets and runs the SQL for
 * reading, inserting, updating and deleting through a static DostepBd set by SetBaza.
 * CtrlKPSlMPracy owns the in-memory KPSLMPRACYDataSet and opens the SlMPracy window. It wraps each
 * database change in a transaction and then mirrors the change in that DataSet.
 * MiejscaPracyZnacznikiFunkcje turns a marker placeholder text into a value looked up by date and
 * by XZaklady symbol or KPSlKOrg code. It reads that same DataSet, so the DataSet must be loaded
 * before markers are resolved.
 */
using System;
using System.Linq;
using System.Data;

using Infra.Bazy;
using Infra.Standardy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.Formy;
using Infra.Tabele;
using Infra.Bezpieczenstwo;

namespace Infra.KP.Slowniki
{
    [InitDb]
    public class KPSlMPracy : IKlasaDziedzinowa
    {
        /// <summary>
        /// Shared by every static and instance method of the class. It stays null until SetBaza is
        /// called, so any query made before that throws a NullReferenceException.
        /// </summary>
        private static DostepBd baza;

        /// <summary>
        /// Fills the MiejscaPracy table of ds with only the rows whose IdRodzica equals IdMPracy.
        /// The table is keyed by IdRodzica alone because such rows have one id per work place, and
        /// the method returns the same ds instance it was given.
        /// </summary>
        public static DataSet DajMiejscaPracy(DataSet ds)
        {
            baza.PolDajDS_DA(
@"select IdRodzica, Znacznik, Domyslny, Oper, DataCzas
from KPSlMPracy
where IdRodzica=IdMPracy",
            "MiejscaPracy", ds);
            // klucz podstawowy
            ds.Tables["MiejscaPracy"].PrimaryKey =
                new DataColumn[] { ds.Tables["MiejscaPracy"].Columns["IdRodzica"] };
            return ds;
        }
        /// <summary>
        /// Fills the Znaczniki table with the rows whose two ids differ. Since one IdRodzica can
        /// carry several such rows, the key is the pair IdRodzica and IdMPracy, and setting it
        /// throws if the loaded rows hold a duplicate pair.
        /// </summary>
        public static DataSet DajZnaczniki(DataSet ds)
        {
            baza.PolDajDS_DA(
@"select *
from KPSlMPracy
where IdRodzica<>IdMPracy",
            "Znaczniki", ds);
            // klucz podstawowy
            ds.Tables["Znaczniki"].PrimaryKey =
                new DataColumn[] { ds.Tables["Znaczniki"].Columns["IdRodzica"], ds.Tables["Znaczniki"].Columns["IdMPracy"] };
            return ds;
        }

        /// <summary>
        /// Returns the first row flagged Domyslny, or null when none is. TOP(1) has no ORDER BY, so
        /// if several rows are flagged the database picks which one comes back.
        /// </summary>
        public static KPSlMPracy DajObiektDomyslny()
        {
            string sql =
@"select TOP(1) * 
from KPSlMPracy
WHERE    Domyslny = 1";
            KPSlMPracy ob = null;
            DataTable dt = baza.PolDajDT_DA(sql);
            if (dt.Rows.Count > 0)
            {
                ob = DataRow2KPSlMPracy(dt.Rows[0]);
            }
            return ob;
        }

        /// <summary>
        /// Adds a new work place row and returns it as read back from the table. The INSERT copies
        /// from the highest existing work place row, so it adds a row only when at least one such
        /// row already exists. For example, with the highest at 7 it writes (8, 8, znacznik, 0,
        /// login, now), the trailing query selects 8, and DajObiekt(8, 8) loads it.
        /// </summary>
        public static KPSlMPracy NowyOpisMiejscaPracy(Infra.Bezpieczenstwo.Uprawnienia uprawnienia, string znacznik)
        {
            // A null permission object or a null marker falls back to an empty string, because the
            // lengths of both values size the AnsiString parameters below.
            string oper = "";
            if (uprawnienia != null)
                oper = uprawnienia.Login;
            if (znacznik == null) znacznik = "";
            int idr = -1;
            // dodanie w wierszu tabeli znaczników wielkości idr z tabeli miejsca pracy opisującego znacznik
            idr = baza.PolDajInt(
@"insert into KPSlMPracy (IdRodzica, IdMPracy, Znacznik, Domyslny, Oper, DataCzas) 
select top 1 IdRodzica + 1, IdRodzica + 1, @1, 0, @0, GETDATE()
from KPSlMPracy
where IdRodzica = IdMPracy
order by IdRodzica desc 
execute ('select max(IdRodzica) from KPSlMPracy where IdRodzica=IdMPracy')",
                        oper,DbType.AnsiString,oper.Length,
                        znacznik, DbType.AnsiString, znacznik.Length);
            return DajObiekt(idr,idr);
        }

        #region IKlasaDziedzinowa Members

        /// <summary>
        /// The IKlasaDziedzinowa members ignore the key: the lookup yields null, the check yields
        /// false, and the description and key yield empty strings.
        /// </summary>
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

        public string I_DajKlucz()
        {
            return "";
        }

        #endregion

        /// <summary>
        /// Must run before any other static member is used, since every query goes through the
        /// field it sets.
        /// </summary>
        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        /// <summary>
        /// Defaults for a fresh object; DataRow2KPSlMPracy keeps them for any column it cannot
        /// parse.
        /// </summary>
        public int idRodzica = 0;
        public int idMPracy = 0;
        public String znacznik = "";
        public bool domyslny = false;
        public String oper = "";
        /// <summary>
        /// 1753-01-01 is the earliest value a SQL Server datetime accepts. The string reads the
        /// same whether the culture puts day or month first.
        /// </summary>
        public DateTime dataCzas = Convert.ToDateTime("1-1-1753");

        public KPSlMPracy(int idRodzica, int idMPracy, String znacznik, bool domyslny, String oper, DateTime dataCzas)
        {
            this.idRodzica = idRodzica;
            this.idMPracy = idMPracy;
            this.znacznik = znacznik;
            this.domyslny = domyslny;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        public KPSlMPracy()
        {
        }

        /// <summary>
        /// Loads every row, work places and markers alike, into a table named KPSlMPracy keyed by
        /// both ids, and returns the ds it was given.
        /// </summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA(
            "select idRodzica, idMPracy, znacznik, domyslny, oper, dataCzas from KPSlMPracy",
            "KPSlMPracy", ds);
            // klucz podstawowy
            ds.Tables["KPSlMPracy"].PrimaryKey =
                new DataColumn[] { ds.Tables["KPSlMPracy"].Columns["IdRodzica"], ds.Tables["KPSlMPracy"].Columns["IdMPracy"] };
            return ds;
        }

        /// <summary>
        /// Sends both ids as Int16 parameters of size 2 and returns null when no row has that pair.
        /// </summary>
        public static KPSlMPracy DajObiekt(int idRodzica,int idMPracy)
        {
            DataTable dt = baza.PolDajDT_DA(
            "select idRodzica, idMPracy, znacznik, domyslny, oper, dataCzas from KPSlMPracy where IdRodzica=@0 AND IdMPracy=@1",
                            idRodzica,DbType.Int16,2 ,idMPracy,DbType.Int16,2);
            KPSlMPracy ob = null;
            if (dt.Rows.Count > 0) ob = DataRow2KPSlMPracy(dt.Rows[0]);
            return ob;
        }

        /// <summary>
        /// Counts the rows with the pair and reports whether there is at least one.
        /// ZapisanieDanychDoBazy uses it to choose between update and insert.
        /// </summary>
        public static bool CzyIstnieje(int idRodzica, int idMPracy)
        {
            int liczd = 0;
            liczd = baza.PolDajInt(
                            "select count(*) from KPSlMPracy where IdRodzica=@0 AND IdMPracy=@1",
                            idRodzica, DbType.Int16, 2, idMPracy, DbType.Int16, 2);
            return liczd > 0;
        }

        /// <summary>
        /// Inserts this object's fields as a new row. znacznik and oper must not be null, because
        /// their lengths size the parameters. The result is always true; a database error surfaces
        /// only as an exception, which the callers in CtrlKPSlMPracy catch.
        /// </summary>
        public bool Dopisz()
        {
            baza.PolBezW(
            "insert into KPSlMPracy(IdRodzica, IdMPracy, Znacznik, Domyslny, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5)",
                            idRodzica, DbType.Int16, 2, idMPracy, DbType.Int16, 2, 
                            znacznik, DbType.AnsiString, znacznik.Length,
                            domyslny, DbType.Boolean, 1,
                            oper, DbType.AnsiString, oper.Length,
                            dataCzas, DbType.DateTime, 4);
           return true;
        }

        /// <summary>
        /// Finds the row by the object's current two ids and rewrites all six columns, so the ids
        /// themselves never change here. Like Dopisz, it returns true and fails only by throwing.
        /// </summary>
        public bool Modyfikuj()
        {
            baza.PolBezW(
            "update KPSlMPracy set IdRodzica=@0, IdMPracy=@1, Znacznik=@2, Domyslny=@3, Oper=@4, DataCzas=@5 where IdRodzica=@6 and IdMPracy=@7",
                            idRodzica, DbType.Int16, 2, idMPracy, DbType.Int16, 2, 
                            znacznik, DbType.AnsiString, znacznik.Length,
                            domyslny, DbType.Boolean, 1,
                            oper,DbType.AnsiString,oper.Length,
                            dataCzas, DbType.DateTime, 4,
                            idRodzica, DbType.Int16, 2,idMPracy, DbType.Int16, 2);
            return true;
        }

        /// <summary>
        /// Deletes the row with the object's two ids and returns true unless the call throws.
        /// </summary>
        public bool Usun()
        {
            baza.PolBezW(
            "delete from KPSlMPracy where IdRodzica=@0 and IdMPracy=@1 ", 
            idRodzica, DbType.Int16, 2, idMPracy, DbType.Int16, 2);
            return true;
        }

        /// <summary>
        /// Builds an object from a row field by field. Each field is parsed in its own try, so a
        /// missing column, a DBNull (whose text is empty) or bad text leaves only that field at its
        /// default while the others are still filled. For example, Domyslny read as "True" parses
        /// to true, while DBNull gives "" and stays false.
        /// </summary>
        public static KPSlMPracy DataRow2KPSlMPracy(DataRow dr)
        {
            try
            {
                KPSlMPracy x = new KPSlMPracy();
                try { x.idRodzica = int.Parse(dr["IdRodzica"].ToString()); }
                catch { ; }
                try { x.idMPracy = int.Parse(dr["IdMPracy"].ToString()); }
                catch { ; }
                try { x.znacznik = dr["Znacznik"].ToString(); }
                catch { ; }
                try { x.domyslny = bool.Parse(dr["Domyslny"].ToString()); }
                catch { ; }
                try { x.oper = dr["Oper"].ToString(); }
                catch { ; }
                try { x.dataCzas = DateTime.Parse(dr["DataCzas"].ToString()); }
                catch { ; }
                return x;
            }
            catch
            {
                return null;
            }
        }                

        /// <summary>
        /// Returns the index of the first row whose IdRodzica and IdMPracy texts equal the object's
        /// ids, or -1 when x is null or nothing matches. Comparing as text makes the match
        /// independent of the column's numeric type. With rows (1,1), (1,5), (2,2) and x = (1,5),
        /// the loop stops at index 1.
        /// </summary>
        public static int SzukajPozWDT(KPSlMPracy x, DataTable dt)
        {
            if (x != null)
            {
                int i = 0;
                while (i < dt.Rows.Count && (dt.Rows[i]["IdRodzica"].ToString() != x.idRodzica.ToString()
                    || dt.Rows[i]["IdMPracy"].ToString() != x.idMPracy.ToString()))
                {
                    i++;
                }
                // The loop reaches Rows.Count only when no row matched, and that case maps to -1.
                return i == dt.Rows.Count ? -1 : i;
            }
            else return -1;
        }

        /// <summary>
        /// Returns the first row whose column text equals wartKolumny, converted to an object, or
        /// null when none matches. An unknown column name or a null dt throws inside the try and
        /// also ends as null.
        /// </summary>
        public static KPSlMPracy SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            try
            {
                int i = 0;
                // Cells are compared by their ToString text, so a DBNull cell matches only an
                // empty wartKolumny.
                while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                {
                    i++;
                }
                if (i == dt.Rows.Count) return null;
                return DataRow2KPSlMPracy(dt.Rows[i]);
            }
            catch
            {
                return null;
            }
        }
    }

    [InitDb]
    public class CtrlKPSlMPracy : WywolaniePozycjiInfraMenu<IObslugaWywolaniaInfraMenu>
    {
        /// <summary>
        /// This field is separate from KPSlMPracy's field of the same name, so both SetBaza methods
        /// must be called. Transactions are opened and closed on this one, while the SQL in
        /// KPSlMPracy goes through the other.
        /// </summary>
        private static DostepBd baza = null;
        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        /// <summary>
        /// Created once in InicjowanieObiektow and refilled in place by
        /// WczytanieDanychKPSLMPRACYDataSet. MiejscaPracyZnacznikiFunkcje keeps its own reference
        /// to this instance, so assigning a different DataSet through the setter leaves that helper
        /// reading the old one.
        /// </summary>
        private KPSLMPRACYDataSet dataset = null;
        /// <summary>
        /// Typowane pole tabeli w pamięci kontroli KPSlMPracy.
        /// </summary>
        public KPSLMPRACYDataSet KPSlMPracyDataSet
        {
            get { return dataset; }
            set { dataset = value; }
        }

        private OkresyObrachKPCollection okresyObrachKP = null;
        /// <summary>
        /// Kolekcja okresów obrachunkowych KP.
        /// </summary>
        public OkresyObrachKPCollection OkresyObrachKP
        {
            get { return okresyObrachKP; }
            set { okresyObrachKP = value; }
        }

        /// <summary>
        /// Set to Wywolanie or Pomoc by the two window-opening methods; the property has no setter.
        /// </summary>
        private TrybPracySlownikaEnum trybPracySlownika = TrybPracySlownikaEnum.Wywolanie;
        /// <summary>
        /// Tryb pracy slownika.
        /// </summary>
        public TrybPracySlownikaEnum TrybPracySlownika
        {
            get { return trybPracySlownika; }
        }

        private MiejscaPracyZnacznikiFunkcje znacznikifunkcje = null;
        /// <summary>
        /// Obiekt funkcji znaczników.
        /// </summary>
        public MiejscaPracyZnacznikiFunkcje ZnacznikiFunkcje
        {
            get { return znacznikifunkcje; }
        }

        /// <summary>
        /// Konstruktor prywatny, by nie wywoływać.
        /// </summary>
        /// <param name="par_uprawnienia"></param>
        private CtrlKPSlMPracy(Uprawnienia par_uprawnienia)
            : base(par_uprawnienia)
        {

        }
        /// <summary>
        /// Statyczna metoda tworzenia tej kontroli.
        /// </summary>
        /// <returns></returns>
        public static CtrlKPSlMPracy DajUchwyt(Uprawnienia par_uprawnienia)
        {
            // Only this factory can build the controller, and it returns null when
            // InicjowanieObiektow reports a failure, so callers must check the result.
            CtrlKPSlMPracy x = new CtrlKPSlMPracy(par_uprawnienia);
            if (x.InicjowanieObiektow()) return x;
            else return null;
        }
        /// <summary>
        /// Inicjuje obiekty pomocnicze kontroli.
        /// </summary>
        /// <returns></returns>
        private bool InicjowanieObiektow()
        {
            bool czyspoko = true;
            try
            {
                // If building the period collection fails, message KP008 is shown and the factory
                // returns null. The DataSet and the helper below are still built either way.
                okresyObrachKP = new OkresyObrachKPCollection(false);
            }
            catch
            {
                czyspoko = false;
                OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP008);
            }
            dataset = new KPSLMPRACYDataSet();
            // The DataSet must exist before the helper is built, because the helper's constructor
            // copies KPSlMPracyDataSet into its own field.
            znacznikifunkcje = new MiejscaPracyZnacznikiFunkcje(this);
            return czyspoko;
        }
        /// <summary>
        /// Wywołanie referencyjnościowe standardowe.
        /// </summary>
        /// <param name="oknoRodzica"></param>
        public void WywolanieSlMPracy(System.Windows.Forms.IWin32Window oknoRodzica)
        {
            // The window is created and the data loaded only on the first call. Later calls reuse
            // the window without reloading: they bring it forward if it is visible or show it
            // again if not.
            trybPracySlownika = TrybPracySlownikaEnum.Wywolanie;
            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = SlMPracy.InitSlMPracy(this);
                WczytanieDanychKPSLMPRACYDataSet();
            }
            if (ObslugaWywolaniaInfraMenu.Visible)
            {
               ((IBazowyWywolaniaInfraMenu)ObslugaWywolaniaInfraMenu).Activate();
            }
            else
            {
                ObslugaWywolaniaInfraMenu.WywolanieInfraMenu(oknoRodzica);
            }
        }

        /// <summary>
        /// Wywołanie pomocnicze do szybkiego pozyskania lokalizacji z uwzględnieniem obsługi Enterem.
        /// </summary>
        /// <param name="oknoRodzica"></param>
        /// <returns></returns>
        public string WywolanieSlMPracyPomoc(System.Windows.Forms.IWin32Window oknoRodzica)
        {
            trybPracySlownika = TrybPracySlownikaEnum.Pomoc;
            // sl is taken before the null check so that an existing SlMPracy window is reused. On
            // the first call, both the handler and sl are set to the new window and the data is
            // loaded; the returned string is whatever Szukaj yields.
            SlMPracy sl = ObslugaWywolaniaInfraMenu as SlMPracy;
            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = sl = SlMPracy.InitSlMPracy(this);
                WczytanieDanychKPSLMPRACYDataSet();
            }
            return sl.Szukaj(oknoRodzica);
        }



        #region Metody Ctrl Aplikacji

        /// <summary>
        /// Wczytanie danych słownika kodów X.
        /// </summary>
        public void WczytanieDanychKPSLMPRACYDataSet()
        {
            // Without a DataSet there is nothing to fill. Clear empties every table first, so a
            // reload does not mix old rows with new ones. Any error in the loads below is
            // swallowed, which can leave the later tables empty.
            if (dataset == null) return;
            dataset.Clear();
            try
            {
                // dane słownika kodów
                dataset = (KPSLMPRACYDataSet)KPSlMPracy.DajMiejscaPracy(dataset);
                // The KPSlMPracy loaders return the ds they were given, so these casts keep the
                // same instance that the helper object holds.
                dataset = (KPSLMPRACYDataSet)KPSlMPracy.DajZnaczniki(dataset);
                // dane z tabeli zakładów
                dataset = (KPSLMPRACYDataSet)XZaklady.DajWszystko(dataset);
                // Keys XZaklady by the triple that the helper's FindByOkresOSySlowSyZak lookup
                // searches.
                dataset.XZaklady.PrimaryKey = 
                    new DataColumn[] { dataset.XZaklady.OkresOColumn, dataset.XZaklady.SySlowColumn, dataset.XZaklady.SyZakColumn };
                // dane z tabeli komórek organizacyjnych
                dataset = (KPSLMPRACYDataSet)KPSlKOrg.DajObszarSlownika(XKPConst.SymbolSlKOrg, dataset);
            }
            catch { ; }
        }

        /// <summary>
        /// Zapamiętanie rekordu w tabeli w pamięci kontroli.
        /// </summary>
        /// <param name="kpsl"></param>
        public void ZapamietanieDanychDataSet(KPSlMPracy kpsl)
        {
            /* Miejsce pracy */
            // uaktualnienie rekordu w obszarze miejsc pracy
            KPSlMPracyDataSet.MiejscaPracy.AktualizujRekord(kpsl);
        }

        /// <summary>
        /// Usunięcie rekordu z tabeli w pamięci kontroli.
        /// </summary>
        /// <param name="kpsl"></param>
        public void UsuwanieDanychDataSet(KPSlMPracy kpsl)
        {
            /* Znacznik*/
            // usunięcie rekordu w przypadku istnienia znacznika z definicji
            KPSLMPRACYDataSet.ZnacznikiRow znx = 
                KPSlMPracyDataSet.Znaczniki.FindByIdRodzicaIdMPracy(Convert.ToInt16(kpsl.idRodzica), Convert.ToInt16(kpsl.idMPracy));
            // This lookup finds only markers: a work place row has equal ids and is never loaded
            // into Znaczniki. Convert.ToInt16 throws OverflowException for ids above 32767.
            if (znx != null) 
                znx.Delete();
            // Committing the marker deletion removes its row, so the Select below counts only the
            // remaining markers. A work place row leaves MiejscaPracy only when it is itself the
            // deleted object and no marker with its IdRodzica remains. For example, deleting (5,5)
            // while marker (5,9) exists keeps the work place row in memory.
            KPSlMPracyDataSet.Znaczniki.AcceptChanges();
            // Jeżeli nie ma pozycji podzielonych dla bieżącej pozycji - usunięcie jest obsługiwane tylko z poziomu obszaru miejsca pracy!
            if (kpsl.idRodzica == kpsl.idMPracy && KPSlMPracyDataSet.Znaczniki.Select("IdRodzica=" + kpsl.idRodzica.ToString()).Length < 1)
            {
                /* Miejsce pracy */
                // usunięcie z obszaru
                KPSLMPRACYDataSet.MiejscaPracyRow mp = 
                    KPSlMPracyDataSet.MiejscaPracy.FindByIdRodzica(Convert.ToInt16(kpsl.idRodzica));
                if (mp != null) mp.Delete();
            }
            // potwierdzenie zmian w tabeli w pamięci
            KPSlMPracyDataSet.AcceptChanges();
        }

        /// <summary>
        /// Nowy zapis rekordu do bazy.
        /// </summary>
        public KPSlMPracy NowyZapisDoBazy(string nowyznacznik)
        {
            KPSlMPracy obiekt = null;
            // Runs the insert inside a transaction: any exception rolls back, closes the
            // connection and returns null; otherwise the insert is committed. A null result can
            // also come back after a commit when the new row cannot be read back.
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                // zapis obiektu do bazy
                obiekt = KPSlMPracy.NowyOpisMiejscaPracy(UprawnieniaOperatora,nowyznacznik);
            }
            catch (Exception)
            {
                // w przypadku wypadku
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return null;
            }
            // jeżeli wszystko OK - potwierdzenie transakcji
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return obiekt;
        }

        /// <summary>
        /// Zapis rekordu do bazy.
        /// </summary>
        /// <param name="kpsl">Nazwa parametru</param>
        public bool ZapisanieDanychDoBazy(KPSlMPracy kpsl)
        {
            // jeżeli wywołujący nie istnieje to konczymy
            if (kpsl == null) return false;
            // A null object returns false before any connection is opened. Inside the transaction,
            // the operator's login, when known, overwrites oper. The existence check picks
            // Modyfikuj for a known id pair and Dopisz otherwise. An exception from any step rolls
            // everything back and yields false.
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                // wymuszenie podpisania obiektu kodem operatora
                if (UprawnieniaOperatora != null)
                    kpsl.oper = UprawnieniaOperatora.Login;
                // zapis obiektu do bazy
                if (KPSlMPracy.CzyIstnieje(kpsl.idRodzica, kpsl.idMPracy))
                    kpsl.Modyfikuj();
                else
                    kpsl.Dopisz();
            }
            catch (Exception)
            {
                // w przypadku wypadku
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            // jeżeli wszystko OK - potwierdzenie transakcji
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        /// <summary>
        /// Usunięcie zapisu z bazy.
        /// </summary>
        /// <param name="kpsl">Nazwa parametru.</param>
        /// <param name="oknowywolujace">Nazwa parametru.</param>
        public bool UsuniecieZapisu(KPSlMPracy kpsl, System.Windows.Forms.Form oknowywolujace)
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            // kpsl must not be null; a null object throws inside this try and ends as a rollback
            // and false. Usun returns true whenever it does not throw, so the in-memory removal
            // runs in the same try, and if that removal throws, the database deletion is rolled
            // back too.
            try
            {
                // usunięcie wskazanego rekordu
                if (kpsl.Usun())
                    UsuwanieDanychDataSet(kpsl);
            }
            catch (Exception)
            {
                // w przypadku wypadku
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            // jeżeli wszystko OK - potwierdzenie transakcji
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        /// <summary>
        /// Ustawienie miejsca pracy jako domyślnego do raportowania przez zakład.
        /// </summary>
        /// <param name="kpsl">Obiekt zaznaczony do ustawienia domyślnej miejsca pracy.</param>
        /// <returns></returns>
        internal bool JakoDomyslny(KPSlMPracy kpsl, SlMPracy slMPracy)
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            // First clears the flag in the database on every row that the in-memory tables
            // currently mark as default. Each row is read back with DajObiekt so that only
            // Domyslny changes, and a work place row is addressed as (IdRodzica, IdRodzica). Rows
            // flagged in the database but not in memory are not touched.
            try
            {
                // uaktualnienie obszaru domyślności
                foreach (cp<short, short> kps in
                    KPSlMPracyDataSet.MiejscaPracy.Where(m => m.Domyslny).Select(m => new cp<short, short>(m.IdRodzica, m.IdRodzica))
                    .Union(
                    KPSlMPracyDataSet.Znaczniki.Where(m => m.Domyslny).Select(m => new cp<short, short>(m.IdRodzica, m.IdMPracy))
                    )
                    )
                {
                    KPSlMPracy kpsl2 = KPSlMPracy.DajObiekt(kps.IdRodzica, kps.IdMPracy);
                    if (kpsl2 != null)
                    {
                        kpsl2.domyslny = false;
                        kpsl2.Modyfikuj();
                    }
                }
                // uaktualnienie cechy domyślności w tabelach w pamięci
                foreach (KPSLMPRACYDataSet.MiejscaPracyRow mpr in KPSlMPracyDataSet.MiejscaPracy)
                {
                    // A work place row stays default only when the chosen object is itself a work
                    // place with that IdRodzica. Choosing marker (3,8) clears every work place row
                    // here, and the loop below sets only marker row (3,8).
                    if (kpsl.idRodzica == kpsl.idMPracy && mpr.IdRodzica == kpsl.idRodzica)
                    {
                        mpr.Domyslny = true;
                    }
                    else
                    {
                        mpr.Domyslny = false;
                    }
                }
                foreach (KPSLMPRACYDataSet.ZnacznikiRow znr in KPSlMPracyDataSet.Znaczniki)
                {
                    if (znr.IdRodzica == kpsl.idRodzica && znr.IdMPracy == kpsl.idMPracy)
                    {
                        znr.Domyslny = true;
                    }
                    else
                    {
                        znr.Domyslny = false;
                    }
                }
                // The chosen row is written last, after the old defaults are cleared, and the
                // whole sequence of database writes commits or rolls back as one transaction.
                kpsl.domyslny = true;
                kpsl.Modyfikuj();
            }
            catch (Exception)
            {
                // w przypadku wypadku
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            // jeżeli wszystko OK - potwierdzenie transakcji
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        #endregion

    }

    /// <summary>
    /// Obiekt pomocniczy dla CtrlKPSlMPracy.
    /// </summary>
    public class MiejscaPracyZnacznikiFunkcje
    {
        /// <summary>
        /// Kontrolka słownika miejsc pracy.
        /// </summary>
        private CtrlKPSlMPracy refctrl = null;
        /// <summary>
        /// Dataset słownika miejsc pracy.
        /// </summary>
        private KPSLMPRACYDataSet refdataset = null;
        /// <summary>
        /// Informacje bazowe.
        /// </summary>
        private InformacjeBazowe informacjeBazowe = null;
        /// <summary>
        /// The helper's only InformacjeBazowe; callers set its date and symbols before calling
        /// WywolanieFunkcji. Its Data starts as the moment the object was created and is not
        /// refreshed, so markers resolve against that date unless a caller sets it.
        /// </summary>
        public InformacjeBazowe MiejscaPracyInformacjeBazowe
        {
            get { return informacjeBazowe; }
        }

        /// <summary>
        /// Konstruktor slownika miejsc pracy i funkcji znaczników.
        /// </summary>
        /// <param name="refctrl"></param>
        public MiejscaPracyZnacznikiFunkcje(CtrlKPSlMPracy refctrl)
        {
            this.refctrl = refctrl;
            // refdataset captures the controller's DataSet at this moment, which is why the
            // controller builds its DataSet before this object.
            this.refdataset = this.refctrl.KPSlMPracyDataSet;
            informacjeBazowe = new InformacjeBazowe();
        }

        /// <summary>
        /// Obsługa komunikacji z SlMPracy w sprawie wywołania funkcji znacznika.
        /// </summary>
        /// <param name="znacznik"></param>
        public string WywolanieFunkcji(string znacznik)
        {
            string funkcja = "";
            DateTime data = informacjeBazowe.Data;
            // Matches the placeholder text exactly and case-sensitively, using the date and
            // symbols currently in informacjeBazowe. Any other text, including null, falls to
            // default and yields an empty string.
            switch (znacznik)
            {
                    // wywołania miejsca pracy
                case "<Adres pracodawcy - miejscowość>":
                    funkcja = AdresPracodawcy_Miejscowosc(data);
                    break;
                case "<Nazwa skrócona pracodawcy>":
                    funkcja = NazwaSkroconaPracodawcy(data);
                    break;
                case "<Lokalizacja zakładu>":
                    funkcja = LokalizacjaZakladu(data, informacjeBazowe.SymbolZakladu);
                    break;
                case "<Nazwa zakładu>":
                    funkcja = NazwaZakladu(data, informacjeBazowe.SymbolZakladu);
                    break;
                case "<Lokalizacja komórki>":
                    funkcja = LokalizacjaKomorki(data, informacjeBazowe.SymbolKomorki);
                    break;
                case "<Nazwa skrócona komórki>":
                    funkcja = NazwaSkroconaKomorki(data, informacjeBazowe.SymbolKomorki);
                    break;
                default:
                    break;
            }
            return funkcja;
        }

        /// <summary>
        /// Wywołanie familii miejsc pracy.
        /// </summary>
        /// <param name="data"></param>
        public string AdresPracodawcy_Miejscowosc(DateTime data)
        {
            // Each lookup step (the period for the date, the active firm record for that period,
            // then the city) returns an empty string as soon as one is missing.
            OkresObrachKP okres = refctrl.OkresyObrachKP.WybierzOkresObrachNaDzien(data);
            if (okres == null) return "";
            XFirmaCechy xfirmacechy = XFirmaCechy.DajObiektAktywny(okres.IdOkresO, XKPConst.SymbolXFirmaCechy);
            if (xfirmacechy == null) return "";
            XSlMiast xslmiasta = XSlMiast.DajObiekt(xfirmacechy.idMiejscowosc);
            if (xslmiasta == null) return "";
            return xslmiasta.nMiasta;
        }
        public string NazwaSkroconaPracodawcy(DateTime data)
        {
            OkresObrachKP okres = refctrl.OkresyObrachKP.WybierzOkresObrachNaDzien(data);
            if (okres == null) return "";
            XFirmaCechy xfirmacechy = XFirmaCechy.DajObiektAktywny(okres.IdOkresO, XKPConst.SymbolXFirmaCechy);
            if (xfirmacechy == null) return "";
            return xfirmacechy.naSkrFirmy;
        }
        public string LokalizacjaZakladu(DateTime data, string syzak)
        {
            // A null or empty symbol returns the message text instead of an empty string. A date
            // outside every period, or a symbol absent from the loaded XZaklady rows, still gives
            // an empty string.
            if (syzak == null || syzak.Length < 1)
                return informacjeBazowe.KomunikatSymbolZakladu;
            OkresObrachKP okres = refctrl.OkresyObrachKP.WybierzOkresObrachNaDzien(data);
            if (okres == null) return "";
            // Searches only the in-memory XZaklady table, so the result depends on
            // WczytanieDanychKPSLMPRACYDataSet having run. The period id is converted to Int16 for
            // the key.
            KPSLMPRACYDataSet.XZakladyRow xzakladyrow = refdataset.XZaklady.FindByOkresOSySlowSyZak(Convert.ToInt16(okres.IdOkresO), XKPConst.SymbolXZaklad, syzak);
            if (xzakladyrow == null) return "";
            return xzakladyrow.Lokalizacja;
        }
        public string NazwaZakladu(DateTime data, string syzak)
        {
            if (syzak == null || syzak.Length < 1)
                return informacjeBazowe.KomunikatSymbolZakladu;
            OkresObrachKP okres = refctrl.OkresyObrachKP.WybierzOkresObrachNaDzien(data);
            if (okres == null) return "";
            KPSLMPRACYDataSet.XZakladyRow xzakladyrow = refdataset.XZaklady.FindByOkresOSySlowSyZak(Convert.ToInt16(okres.IdOkresO), XKPConst.SymbolXZaklad, syzak);
            if (xzakladyrow == null) return "";
            return xzakladyrow.NaZak;
        }
        public string LokalizacjaKomorki(DateTime data, string kod)
        {
            if (kod == null || kod.Length < 1)
                return informacjeBazowe.KomunikatSymbolKomorki;
            // The unit lookups ignore the date and search only the in-memory KPSlKOrg rows loaded
            // for XKPConst.SymbolSlKOrg.
            KPSLMPRACYDataSet.KPSlKOrgRow kpslkorgrow = refdataset.KPSlKOrg.FindBySySlowKod(XKPConst.SymbolSlKOrg, kod);
            if (kpslkorgrow == null) return "";
            return kpslkorgrow.Lokalizacja;
        }
        public string NazwaSkroconaKomorki(DateTime data, string kod)
        {
            if (kod == null || kod.Length < 1)
                return informacjeBazowe.KomunikatSymbolKomorki;
            KPSLMPRACYDataSet.KPSlKOrgRow kpslkorgrow = refdataset.KPSlKOrg.FindBySySlowKod(XKPConst.SymbolSlKOrg, kod);
            if (kpslkorgrow == null) return "";
            return kpslkorgrow.NazwaSkr;
        }

        /// <summary>
        /// Podklasa informacji bazowych o wywołaniu.
        /// </summary>
        public class InformacjeBazowe
        {
            /// <summary>
            /// Data bazowa.
            /// </summary>
            public DateTime Data = DateTime.Now;
            /// <summary>
            /// Symbol zakładu bazowy.
            /// </summary>
            public string SymbolZakladu = "";
            /// <summary>
            /// Returned in place of a value when SymbolZakladu is empty.
            /// </summary>
            public readonly string KomunikatSymbolZakladu = "niezdefiniowany symbol zakładu";
            /// <summary>
            /// Symbol komórki bazowy.
            /// </summary>
            public string SymbolKomorki = "";
            /// <summary>
            /// Returned in place of a value when SymbolKomorki is empty.
            /// </summary>
            public readonly string KomunikatSymbolKomorki = "niezdefiniowany symbol komórki";

            /// <summary>
            /// Zastrzeżony konstruktor informacji bazowych.
            /// </summary>
            internal InformacjeBazowe()
            {
            }
        }
    }
}
