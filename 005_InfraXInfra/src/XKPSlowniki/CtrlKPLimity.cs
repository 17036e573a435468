/*
 * Controller for the limit and progressive-table dictionary. It opens the SlLimity form in a
 * chosen work mode and call mode, and keeps edits in the KPSKLPLDataSet owned by a linked
 * CtrlXSlSkPl. It writes header and monthly or yearly limit rows to the database and computes
 * amounts from V2 limit rows. Instances are built by Init4CtrlXSlSkPl, which links the
 * CtrlXSlSkPl, and callers reach them through DajUchwyt. The save, delete and
 * InitDataZmiany_ROKwgMC methods go through the static baza, so SetBaza must run before them. Each
 * of them commits on success, and on any exception rolls back and returns false.
 */
using System;
using System.Data;
using System.Linq;
using Infra.Bazy;
using System.Windows.Forms;

using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.Formy;
using Infra.XInfra.XKPSlowniki;
using Infra.XInfra.XKP.Pomocnicze;
using Infra.XInfra.XKP;
using StrukturyDanychKP = Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra.XKPSlowniki
{
    [InitDb]
    public class CtrlKPLimity : WywolaniePozycjiInfraMenu<IObslugaWOkresieWywolaniaInfraMenu>
    {
        /// <summary>
        /// Shared by all instances. Every save, delete and InitDataZmiany_ROKwgMC call dereferences
        /// it without a null check, so it must be set through SetBaza before any of them runs.
        /// </summary>
        static Infra.Bazy.DostepBd baza = null;
        public static void SetBaza(Infra.Bazy.DostepBd baza1)
        {
            baza = baza1;
        }

        /// <summary>
        /// The DataSet belongs to the linked CtrlXSlSkPl; it throws if this
        /// controller was not made through Init4CtrlXSlSkPl.
        /// </summary>
        public KPSKLPLDataSet KPSlLimityDataSet { get { return refCtrlXSlSkPL.SKLPLDataSet; } }

        #region WywolanieSlLimityNaglowki(s)
        [InfraExecutable("NKP", "Tabele limitów i wskaźników")]
        [InfraPerm("KP", "TABELE", "LIMITY")]
        public void WywolanieSlLimityNaglowkiPelnaObsluga()
        {
            // Both mode fields are set before the form is created, so they are already in place
            // when InitSlLimityNaglowki receives this controller. When the form already exists,
            // the new modes apply to it as well.
            trybPracySlownika = StrukturyDanychKP.TrybPracySlownikaEnum.PelnaObsluga;
            trybWywolaniaSlownika = TrybWywolaniaSlownikaEnum.PelnySlownik;

            // The form is created once per controller and kept in ObslugaWywolaniaInfraMenu. Only
            // this first creation loads the DataSet, so later calls reuse whatever data it already
            // holds.
            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = SlLimity.InitSlLimityNaglowki(this);
                WczytanieDanychKPLIMITYDataSet();
            }

            // A form that is already shown is only brought to the front. Otherwise it is opened
            // through the menu call with a zero argument and no extra object.
            if (ObslugaWywolaniaInfraMenu.Visible)
            {
                ObslugaWywolaniaInfraMenu.Activate();
            }
            else
            {
                ObslugaWywolaniaInfraMenu.WywolanieInfraMenu(0, null);
            }
        }

        /// <summary>
        /// Opens the dictionary in lookup mode and returns what Szukaj gives back for
        /// wybranyObiekt, with the dialog owned by oknoRodzica.
        /// </summary>
        public KPLimityNaglowki WywolanieSlLimityNaglowkiPomoc(KPLimityNaglowki wybranyObiekt, IWin32Window oknoRodzica)
        {
            trybPracySlownika = StrukturyDanychKP.TrybPracySlownikaEnum.Pomoc;
            trybWywolaniaSlownika = TrybWywolaniaSlownikaEnum.PelnySlownik;
            // The cast runs before the null check, so on later calls the existing form is used. On
            // the first call the variable is filled by the chained assignment below.
            SlLimity slownik = ObslugaWywolaniaInfraMenu as SlLimity;
            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = slownik = SlLimity.InitSlLimityNaglowki(this);
                WczytanieDanychKPLIMITYDataSet();
            }
            return slownik.Szukaj(wybranyObiekt, oknoRodzica);
        }

        /// <summary>
        /// Same flow as the lookup variant, but the mode is PelnaObslugaBezWyboru, which Szukaj
        /// receives through this controller's TrybPracySlownika.
        /// </summary>
        public KPLimityNaglowki WywolanieSlLimityNaglowkiPomocZPelnaObsluga(KPLimityNaglowki poczatkowyObiekt, IWin32Window oknoRodzica)
        {
            trybPracySlownika = StrukturyDanychKP.TrybPracySlownikaEnum.PelnaObslugaBezWyboru;
            trybWywolaniaSlownika = TrybWywolaniaSlownikaEnum.PelnySlownik;
            SlLimity slownik = ObslugaWywolaniaInfraMenu as SlLimity;
            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = slownik = SlLimity.InitSlLimityNaglowki(this);
                WczytanieDanychKPLIMITYDataSet();
            }

            return slownik.Szukaj(poczatkowyObiekt, oknoRodzica);
        }
        #endregion
        #region WywolanieTabeleLimitów
        [InfraExecutable("NKP", "Tabele limitów")]
        [InfraPerm("KP", "TABELE", "LIMITY")]
        public void WywolanieSlTabeleLimitowPelnaObsluga()
        {
            trybPracySlownika = StrukturyDanychKP.TrybPracySlownikaEnum.PelnaObsluga;
            trybWywolaniaSlownika = TrybWywolaniaSlownikaEnum.TabeleLimitow;

            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = SlLimity.InitSlLimityNaglowki(this);
                WczytanieDanychKPLIMITYDataSet();
            }

            if (ObslugaWywolaniaInfraMenu.Visible)
            {
                ObslugaWywolaniaInfraMenu.Activate();
            }
            else
            {
                ObslugaWywolaniaInfraMenu.WywolanieInfraMenu(0, null);
            }
        }

        /// <summary>
        /// Lookup restricted to limit tables: the call mode is TabeleLimitow, and the rest matches
        /// WywolanieSlLimityNaglowkiPomoc.
        /// </summary>
        public KPLimityNaglowki WywolanieSlTabeleLimitowPomoc(KPLimityNaglowki poczatkowyObiekt, IWin32Window oknoRodzica)
        {
            trybPracySlownika = StrukturyDanychKP.TrybPracySlownikaEnum.Pomoc;
            trybWywolaniaSlownika = TrybWywolaniaSlownikaEnum.TabeleLimitow;
            SlLimity slownik = ObslugaWywolaniaInfraMenu as SlLimity;
            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = slownik = SlLimity.InitSlLimityNaglowki(this);
                WczytanieDanychKPLIMITYDataSet();
            }
            return slownik.Szukaj(poczatkowyObiekt, oknoRodzica);
        }

        /// <summary>
        /// Full-handling lookup without selection, restricted to limit tables through the
        /// TabeleLimitow call mode.
        /// </summary>
        public KPLimityNaglowki WywolanieSlTabeleLimitowPomocZPelnaObsluga(KPLimityNaglowki poczatkowyObiekt, IWin32Window oknoRodzica)
        {
            trybPracySlownika = StrukturyDanychKP.TrybPracySlownikaEnum.PelnaObslugaBezWyboru;
            trybWywolaniaSlownika = TrybWywolaniaSlownikaEnum.TabeleLimitow;
            SlLimity slownik = ObslugaWywolaniaInfraMenu as SlLimity;
            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = slownik = SlLimity.InitSlLimityNaglowki(this);
                WczytanieDanychKPLIMITYDataSet();
            }

            return slownik.Szukaj(poczatkowyObiekt, oknoRodzica);
        }
        #endregion
        #region WywolanieTabeleProgresywne
        [InfraExecutable("NKP", "Tabele progresywne")]
        [InfraPerm("KP", "TABELE", "LIMITY")]
        public void WywolanieSlTabeleProgresywnePelnaObsluga()
        {
            trybPracySlownika = StrukturyDanychKP.TrybPracySlownikaEnum.PelnaObsluga;
            trybWywolaniaSlownika = TrybWywolaniaSlownikaEnum.TabeleProgresywne;

            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = SlLimity.InitSlLimityNaglowki(this);
                WczytanieDanychKPLIMITYDataSet();
            }

            if (ObslugaWywolaniaInfraMenu.Visible)
            {
                ObslugaWywolaniaInfraMenu.Activate();
            }
            else
            {
                ObslugaWywolaniaInfraMenu.WywolanieInfraMenu(0, null);
            }
        }

        /// <summary>
        /// Lookup restricted to progressive tables. The form is created and data loaded only when
        /// no form exists yet.
        /// </summary>
        public KPLimityNaglowki WywolanieSlTabeleProgresywnePomoc(KPLimityNaglowki poczatkowyObiekt, IWin32Window oknoRodzica)
        {
            trybPracySlownika = StrukturyDanychKP.TrybPracySlownikaEnum.Pomoc;
            trybWywolaniaSlownika = TrybWywolaniaSlownikaEnum.TabeleProgresywne;
            SlLimity slownik = ObslugaWywolaniaInfraMenu as SlLimity;
            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = slownik = SlLimity.InitSlLimityNaglowki(this);
                WczytanieDanychKPLIMITYDataSet();
            }
            return slownik.Szukaj(poczatkowyObiekt, oknoRodzica);
        }

        /// <summary>
        /// Full-handling lookup without selection, restricted to progressive tables.
        /// </summary>
        public KPLimityNaglowki WywolanieSlTabeleProgresywnePomocZPelnaObsluga(KPLimityNaglowki poczatkowyObiekt, IWin32Window oknoRodzica)
        {
            trybPracySlownika = StrukturyDanychKP.TrybPracySlownikaEnum.PelnaObslugaBezWyboru;
            trybWywolaniaSlownika = TrybWywolaniaSlownikaEnum.TabeleProgresywne;
            SlLimity slownik = ObslugaWywolaniaInfraMenu as SlLimity;
            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = slownik = SlLimity.InitSlLimityNaglowki(this);
                WczytanieDanychKPLIMITYDataSet();
            }

            return slownik.Szukaj(poczatkowyObiekt, oknoRodzica);
        }
        #endregion

        #region DataSet
        /// <summary>
        /// Delegates the loading to the linked CtrlXSlSkPl, which fills the limit tables of the
        /// shared KPSKLPLDataSet. It does nothing when that DataSet is null.
        /// </summary>
        public void WczytanieDanychKPLIMITYDataSet()
        {
            if (KPSlLimityDataSet == null) return;
            if (refCtrlXSlSkPL != null) refCtrlXSlSkPL.WczytanieDanychKPLimityKPSKLPLDataSet();
        }

        /// <summary>
        /// procedura jest ograniczona do edycji tylko NAGLÓWKÓW !!
        /// </summary>
        /// <param name="kpsl"></param>
        public void ZapamietanieDanychDataSet(KPLimityNaglowki kpsl)
        {
            KPSlLimityDataSet.KPLimityNaglowki.AktualizujRekord(kpsl);
        }

        /// <summary>
        /// Puts a monthly limit object into the KPLimityMc table of the shared DataSet. It only
        /// changes memory; the database is written by the ZapisanieDanychDoBazy methods.
        /// </summary>
        public void ZapamietanieDanychDataSet(KPLimityMc kpsl)
        {
            KPSlLimityDataSet.KPLimityMc.AktualizujRekord(kpsl);
        }

        /// <summary>
        /// Yearly counterpart that updates the KPLimityRok table in memory.
        /// </summary>
        public void ZapamietanieDanychDataSet(KPLimityRok kpsl)
        {
            KPSlLimityDataSet.KPLimityRok.AktualizujRekord(kpsl);
        }
        #endregion
        #region Zapisanie/Usunięcie Danych
        /// <summary>
        /// Stores one header. Audit fields are filled first, then the header is modified if its
        /// nrTablicyKP already exists and inserted otherwise. Any exception rolls back, closes the
        /// connection and returns false; the exception itself is not passed on.
        /// </summary>
        public bool ZapisanieDanychDoBazy(KPLimityNaglowki kpsl)
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                // The timestamp and operator are set before the existence check, so both an update
                // and an insert carry them. Without rights the oper field keeps its previous
                // value.
                kpsl.dataCzas = DateTime.Now;
                if (UprawnieniaOperatora != null) kpsl.oper = UprawnieniaOperatora.Login;

                if (KPLimityNaglowki.CzyIstnieje(kpsl.nrTablicyKP)) kpsl.Modyfikuj();
                else kpsl.Dopisz();
            }
            catch (Exception ex)
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        /// <summary>
        /// Deletes a header in the database. Its DataSet row is removed only when Usun returns
        /// true. The method still returns true when Usun returns false without throwing.
        /// nrTablicyKP.Value requires a non-null table number.
        /// </summary>
        public bool UsuniecieZapisu(KPLimityNaglowki kpsl, Form oknowywolujace)
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();

            try
            {
                // The DataSet removal happens inside the transaction but is not undone by a
                // rollback, because ZamknijTransakcje(false) only affects the database.
                if (kpsl.Usun()) KPSlLimityDataSet.KPLimityNaglowki.UsunZapisSlownika(kpsl.nrTablicyKP.Value);
            }
            catch (Exception ex)
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();

            return true;
        }

        /// <summary>
        /// Public entry for saving one limit-table row; the view value decides insert behaviour in
        /// the private overload.
        /// </summary>
        public bool ZapisanieDanychDoBazy_TablicaLimitow(KPLimityBase kplimitybase)
        {
            return ZapisanieDanychDoBazy(KPLimityView.WidokKontrolkiEnum.TablicaLimitow, kplimitybase);
        }

        /// <summary>
        /// Public entry for saving one progressive-table row, which also has its kateg set from lp.
        /// </summary>
        public bool ZapisanieDanychDoBazy_TablicaProgres(KPLimityBase kplimitybase)
        {
            return ZapisanieDanychDoBazy(KPLimityView.WidokKontrolkiEnum.TablicaProgres, kplimitybase);
        }

        /// <summary>
        /// Writes to the database every monthly (czylimityMIES true) or yearly row of one table and
        /// change date, taken from the DataSet. All rows are written in one transaction, so one
        /// failure rolls back the whole batch.
        /// </summary>
        public bool ZapisanieDanychDoBazy_TablicaKategorii(int nrtablicykp, DateTime datazmiany, bool czylimityMIES)
        {
            DataRow[] DR_limity = null;
            if (czylimityMIES) DR_limity = KPSlLimityDataSet.KPLimityMc.Select_NrTablicyKP_DataZmiany(nrtablicykp, datazmiany);
            else DR_limity = KPSlLimityDataSet.KPLimityRok.Select_NrTablicyKP_DataZmiany(nrtablicykp, datazmiany);
            // With no matching rows the method returns true without opening a connection.
            if (DR_limity.Length < 1) return true;

            KPLimityBase kplimitybase = null;
            // One timestamp and one operator are taken before the loop, so every row of the batch
            // gets identical audit values. A missing operator gives an empty string here, unlike
            // the single-row saves, which leave oper as it was.
            DateTime czas = DateTime.Now;
            string oper = UprawnieniaOperatora == null ? "" : UprawnieniaOperatora.Login;

            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                foreach (DataRow DR in DR_limity)
                {
                    if (czylimityMIES) kplimitybase = KPLimityMc.DataRow2KPLimityMc(DR);
                    else kplimitybase = KPLimityRok.DataRow2KPLimityRok(DR);
                    kplimitybase.dataCzas = czas;
                    kplimitybase.oper = oper;

                    // Rows are matched on the key (nrTablicyKP, dataZmiany, lp). Missing rows are
                    // inserted with DopiszLimit even when they come from a progressive table,
                    // because this path does not read the view.
                    if (kplimitybase.CzyIstniejeZapis(kplimitybase.nrTablicyKP, kplimitybase.dataZmiany, kplimitybase.lp)) kplimitybase.Modyfikuj();
                    else kplimitybase.DopiszLimit();
                }
            }
            catch (Exception ex)
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        /// <summary>
        /// Shared save for single limit rows. The view picks how a missing row is inserted; an
        /// existing row is always modified.
        /// </summary>
        private bool ZapisanieDanychDoBazy(KPLimityView.WidokKontrolkiEnum widoktablicy, KPLimityBase kplimitybase)
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                kplimitybase.dataCzas = DateTime.Now;
                if (UprawnieniaOperatora != null) kplimitybase.oper = UprawnieniaOperatora.Login;

                // In progressive tables the category mirrors the ordinal, so lp 3 stores kateg
                // "3". This is set before the write, so both update and insert carry it.
                if (widoktablicy == KPLimityView.WidokKontrolkiEnum.TablicaProgres) kplimitybase.kateg = kplimitybase.lp.ToString();

                // A view other than the two handled values leaves a missing row unwritten, yet the
                // transaction still commits and the method returns true.
                if (kplimitybase.CzyIstniejeZapis(kplimitybase.nrTablicyKP, kplimitybase.dataZmiany, kplimitybase.lp)) kplimitybase.Modyfikuj();
                else if (widoktablicy == KPLimityView.WidokKontrolkiEnum.TablicaProgres) kplimitybase.DopiszProgres();
                else if (widoktablicy == KPLimityView.WidokKontrolkiEnum.TablicaLimitow) kplimitybase.DopiszLimit();
            }
            catch (Exception ex)
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        /// <summary>
        /// Generic delete for monthly or yearly rows. UsunZapisKPLimityMCROK removes the matching
        /// DataSet row only when the database delete reports true. Exceptions give a rollback and
        /// false.
        /// </summary>
        public bool UsuniecieZapisu<T>(T kplimityMCROK, IWin32Window oknowywolujace) where T : KPLimityBase
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();

            try
            {
                if (kplimityMCROK.Usun()) KPSlLimityDataSet.UsunZapisKPLimityMCROK(kplimityMCROK);
            }
            catch (Exception ex)
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();

            return true;
        }

        /// <summary>
        /// Runs the yearly change-date initialisation for one table and date in the database, then
        /// reloads that table's yearly rows into the shared DataSet. Both steps are inside one
        /// transaction.
        /// </summary>
        public bool InitDataZmiany_ROKwgMC(int nrtablicykp, DateTime datazmiany)
        {
            DateTime dateczas = DateTime.Now;
            string operator_login = "";
            if (UprawnieniaOperatora != null) operator_login = UprawnieniaOperatora.Login;

            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                KPLimityRok.InitDataZmiany_ROKwgMC(nrtablicykp, datazmiany, operator_login, dateczas);
                // Loads into refCtrlXSlSkPL.SKLPLDataSet, the same DataSet that KPSlLimityDataSet
                // returns, so the rebuild below sees the new rows.
                KPLimityRok.DajTabliceDataZmiany(refCtrlXSlSkPL.SKLPLDataSet, nrtablicykp, datazmiany);
            }
            catch (Exception ex)
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();


            // The list of distinct yearly change dates is rebuilt from KPLimityRok only after a
            // successful commit. When an exception occurred, the early return skips it and the
            // list keeps its old content.
            KPSlLimityDataSet.KPLimityRokDataZmiany.LoadUnique_DataZmiany(refCtrlXSlSkPL.SKLPLDataSet.KPLimityRok);
            return true;
        }
        #endregion
        #region Procedury publiczne
        /// <summary>
        /// Returns what PowiazaniaNrTablicyKP reports for this header's table number. Value throws
        /// when nrTablicyKP is null.
        /// </summary>
        public bool PowiazaniaObiektuKPLimityNaglowki(KPLimityNaglowki kplimitynaglowki)
        {
            return KPLimityNaglowki.PowiazaniaNrTablicyKP(kplimitynaglowki.nrTablicyKP.Value);
        }

        /// <summary>
        /// Picks the yearly row with the latest change date up to the end of the given year, as
        /// computed by XKPDate.KoniecRoku. It returns null when the DataSet holds no such row.
        /// </summary>
        public KPLimityRok Daj_KPLimitRok(int nrtablicykp, int rok)
        {
            DataRow DR = KPSlLimityDataSet.KPLimityRok.Select_NrTablicyKP_MAXDataZmiany(nrtablicykp, XKPDate.KoniecRoku(rok));
            if (DR == null) return null;
            return KPLimityRok.DataRow2KPLimityRok(DR);
        }

        /// <summary>
        /// Copies the monthly limits of the latest change date before datazmiany to datazmiany, in
        /// the DataSet only. For example, with change dates A &lt; B &lt; C and datazmiany C, the
        /// rows of B are copied. It returns false when no earlier date exists, and true otherwise,
        /// even when that date has no child rows.
        /// </summary>
        public bool GenPoprzLimityMCDataZmiany(int nrtablicykp, DateTime datazmiany)
        {
            KPSKLPLDataSet DS = KPSlLimityDataSet;

            // The table number is formatted without decimals, so 12 becomes "12". The date is
            // wrapped in # marks, as DataTable.Select expressions require for date literals.
            string expression = DS.KPLimityMcDataZmiany.NrTablicyKPColumn.ColumnName + "=" + nrtablicykp.ToString("0");
            expression += " and " + DS.KPLimityMcDataZmiany.DataZmianyColumn.ColumnName + "<#" + XKPCustomFormat.ShortDate4Expression(datazmiany) + "#";

            // Sorting descending makes DR[0] the nearest earlier change date.
            DataRow[] DR = DS.KPLimityMcDataZmiany.Select(expression, DS.KPLimityMcDataZmiany.DataZmianyColumn.ColumnName + " DESC");
            if (DR.Length < 1) return false;

            DataRow dr_data = DR[0];
            KPSKLPLDataSet.KPLimityMcDataZmianyRow DR_Data = dr_data as KPSKLPLDataSet.KPLimityMcDataZmianyRow;
            if (DR_Data == null) return false;

            //czas operacji
            string oper = uprawnienia == null ? "" : uprawnienia.Login;
            DateTime dateczas = DateTime.Now;

            KPLimityMc poprzLimit = null;
            KPSKLPLDataSet.KPLimityMcRow poprzrowLimit = null;
            // Child rows are the limits linked to that change date through the DataSet relation.
            // The row to fill is taken from PobierzRekord for the same table and lp at the new
            // date.
            foreach (DataRow dr_limit in DR_Data.GetChildRows(DS.Relation_KPLimityMcDataZmiany_KPLimityMc.RelationName))
            {
                KPSKLPLDataSet.KPLimityMcRow DR_limit = dr_limit as KPSKLPLDataSet.KPLimityMcRow;
                poprzrowLimit = DS.KPLimityMc.PobierzRekord(DR_limit.NrTablicyKP, datazmiany, DR_limit.Lp);
                poprzrowLimit.CzyPrzedzial = DR_limit.CzyPrzedzial;
                poprzrowLimit.DataCzas = dateczas;
                poprzrowLimit.DataZmiany = datazmiany;
                poprzrowLimit.Kateg = DR_limit.Kateg;
                poprzrowLimit.Lp = DR_limit.Lp;
                poprzrowLimit.MaxMc = DR_limit.MaxMc;
                poprzrowLimit.MinMc = DR_limit.MinMc;
                poprzrowLimit.NrTablicyKP = DR_limit.NrTablicyKP;
                poprzrowLimit.Stopa = DR_limit.Stopa;
                poprzrowLimit.Oper = oper;
                // AcceptChanges marks the filled row as unchanged, so the DataSet does not report
                // it as a pending edit. It is then turned into an object and registered under the
                // change-date table through DopiszJesliBrakuje.
                poprzrowLimit.AcceptChanges();
                poprzLimit = KPLimityMc.DataRow2KPLimityMc(poprzrowLimit);

                DS.KPLimityMcDataZmiany.DopiszJesliBrakuje(poprzLimit);
            }
            return true;
        }

        /// <summary>
        /// Yearly counterpart of GenPoprzLimityMCDataZmiany. It copies MinRok and MaxRok instead of
        /// the monthly bounds and uses the yearly relation and tables.
        /// </summary>
        public bool GenPoprzLimityROKDataZmiany(int nrtablicykp, DateTime datazmiany)
        {
            KPSKLPLDataSet DS = KPSlLimityDataSet;

            string expression = DS.KPLimityRokDataZmiany.NrTablicyKPColumn.ColumnName + "=" + nrtablicykp.ToString("0");
            expression += " and " + DS.KPLimityRokDataZmiany.DataZmianyColumn.ColumnName + "<#" + XKPCustomFormat.ShortDate4Expression(datazmiany) + "#";

            // The nearest earlier yearly change date comes first because of the descending sort.
            DataRow[] DR = DS.KPLimityRokDataZmiany.Select(expression, DS.KPLimityRokDataZmiany.DataZmianyColumn.ColumnName + " DESC");
            if (DR.Length < 1) return false;

            DataRow dr_data = DR[0];
            KPSKLPLDataSet.KPLimityRokDataZmianyRow DR_Data = dr_data as KPSKLPLDataSet.KPLimityRokDataZmianyRow;
            if (DR_Data == null) return false;

            //czas operacji
            string oper = uprawnienia == null ? "" : uprawnienia.Login;
            DateTime dateczas = DateTime.Now;

            KPLimityRok poprzLimit = null;
            KPSKLPLDataSet.KPLimityRokRow poprzrowLimit = null;
            foreach (DataRow dr_limit in DR_Data.GetChildRows(DS.Relation_KPLimityRokDataZmiany_KPLimityRok.RelationName))
            {
                KPSKLPLDataSet.KPLimityRokRow DR_limit = dr_limit as KPSKLPLDataSet.KPLimityRokRow;
                poprzrowLimit = DS.KPLimityRok.PobierzRekord(DR_limit.NrTablicyKP, datazmiany, DR_limit.Lp);
                poprzrowLimit.CzyPrzedzial = DR_limit.CzyPrzedzial;
                poprzrowLimit.DataCzas = dateczas;
                poprzrowLimit.DataZmiany = datazmiany;
                poprzrowLimit.Kateg = DR_limit.Kateg;
                poprzrowLimit.Lp = DR_limit.Lp;
                poprzrowLimit.MaxRok = DR_limit.MaxRok;
                poprzrowLimit.MinRok = DR_limit.MinRok;
                poprzrowLimit.NrTablicyKP = DR_limit.NrTablicyKP;
                poprzrowLimit.Stopa = DR_limit.Stopa;
                poprzrowLimit.Oper = oper;
                // AcceptChanges clears the row's modified state before conversion. The date row is
                // then registered through DopiszJesliBrakuje.
                poprzrowLimit.AcceptChanges();
                poprzLimit = KPLimityRok.DataRow2KPLimityRok(poprzrowLimit);

                DS.KPLimityRokDataZmiany.DopiszJesliBrakuje(poprzLimit);
            }
            return true;
        }

        /// <summary>
        /// Reads every V2 limit row for the table, period code and date into a fresh DSKPLimity_V2,
        /// then inserts each row again with dataZmiany set to the argument. It uses the connection
        /// from uprawnienia rather than baza. Unlike the other writers, it rethrows after rolling
        /// back instead of returning false.
        /// </summary>
        public void KopiujKPLimityV2(int nrTablicyKP, char okr, DateTime dataZmiany)
        {
            try
            {
                uprawnienia.DajDostepBd().OtworzPolaczenie();
                uprawnienia.DajDostepBd().OtworzTransakcje();

                DSKPLimity_V2 DS = new DSKPLimity_V2();
                KPLimityV2.DajWszystko(nrTablicyKP, okr, dataZmiany, DS, "");
                foreach (DSKPLimity_V2.KPLimityV2Row DR in DS.KPLimityV2.Rows)
                {
                    KPLimityV2 limit = KPLimityV2.DataRow2KPLimityV2(DR);
                    limit.dataZmiany = dataZmiany;
                    limit.Dopisz();
                }

                uprawnienia.DajDostepBd().ZamknijTransakcje(true);
                uprawnienia.DajDostepBd().ZamknijPolaczenie();
            }
            catch (Exception ex)
            {
                uprawnienia.DajDostepBd().ZamknijTransakcje(false);
                uprawnienia.DajDostepBd().ZamknijPolaczenie();
                throw ex;
            }
        }

        /// <summary>
        /// Finds the V2 yearly row whose closed range [LimitOd, LimitDo] contains dochod and
        /// interpolates the relief linearly across it. Example: LimitOd 1000, LimitDo 2000,
        /// UlgaLimitOd 100, UlgaLimitDo 50 and dochod 1500 give 100 + (−50)·500/1000 = 75. It
        /// returns 0 when no row matches.
        /// </summary>
        public decimal KPDajLimitUlga_V2(int nrTablicy, int rok, decimal dochod)
        {
            decimal wynik = 0;
            DSKPLimity_V2 DS = new DSKPLimity_V2();
            // Rows are read for period 'R' at the second day of the requested year.
            KPLimityV2.DajWszystko(nrTablicy, 'R', new DateTime(rok, 1, 2), DS, "");
            foreach (DSKPLimity_V2.KPLimityV2Row DR in DS.KPLimityV2.Rows)
            {
                // Both bounds are inclusive, and the loop has no break, so when ranges touch, the
                // last matching row wins. A row with equal LimitOd and LimitDo that matches would
                // divide a decimal by zero and throw.
                if (dochod >= DR.LimitOd && dochod <= DR.LimitDo)
                {
                    wynik = DR.UlgaLimitOd + (DR.UlgaLimitDo - DR.UlgaLimitOd) * (dochod - DR.LimitOd) / (DR.LimitDo - DR.LimitOd);
                }
            }
            return wynik;
        }

        /// <summary>
        /// Computes a progressive result for a base amount from the V2 rows of one table. A header
        /// that is not progressive returns 0, and czyProgresja.Value throws when the flag is null.
        /// </summary>
        public decimal KPDajLimitP_V2(int nrTablicy, char okresLimitu, DateTime data, decimal podstawaObliczenia)
        {
            decimal wynik = 0;
            KPLimityNaglowki naglowek = KPLimityNaglowki.DajObiekt(nrTablicy);
            if (!naglowek.czyProgresja.Value) return wynik;

            DSKPLimity_V2 DS = new DSKPLimity_V2();
            // The rows are read at one day after the given date, with "LimitOd" passed as the last
            // argument of DajWszystko.
            KPLimityV2.DajWszystko(nrTablicy, okresLimitu, data.AddDays(1), DS, "LimitOd");

            // Method '1' interpolates the result inside the range (LimitOd, LimitDo], which is
            // open at the bottom. Example: LimitOd 0, LimitDo 100, WynikLimitOd 0, WynikLimitDo 20
            // and a base of 50 give 20·50/100 + 0 = 10.
            if (naglowek.sposobObliczaniaStpyProgresji == '1')
            {
                foreach (DSKPLimity_V2.KPLimityV2Row DR in DS.KPLimityV2.Rows)
                {
                    if (podstawaObliczenia > DR.LimitOd && podstawaObliczenia <= DR.LimitDo)
                    {
                        wynik = (DR.WynikLimitDo - DR.WynikLimitOd) * (podstawaObliczenia - DR.LimitOd) / (DR.LimitDo - DR.LimitOd) + DR.WynikLimitOd;
                    }
                }
            }
            else if (naglowek.sposobObliczaniaStpyProgresji == '0')
            {
                foreach (DSKPLimity_V2.KPLimityV2Row DR in DS.KPLimityV2.Rows)
                {
                    // Each row overwrites wynik instead of adding to it. With rows (0, 1000, rate
                    // 0.1) and (1000, 5000, rate 0.2) read in that order, a base of 3000 first
                    // gives 0.1·1000 = 100, then 0.2·3000 = 600, and 600 is returned.
                    if (podstawaObliczenia > DR.LimitOd && podstawaObliczenia <= DR.LimitDo)
                    {
                        wynik = DR.Stopa * podstawaObliczenia;
                    }
                    else if (podstawaObliczenia > DR.LimitOd && podstawaObliczenia > DR.LimitDo)
                    {
                        wynik = DR.Stopa * DR.LimitDo;
                    }
                }
            }
            return wynik;
        }
        #endregion

        #region Metody powiązane z konkretnymi wywołaniami
        /// <summary>
        /// The linked CtrlXSlSkPl that owns the DataSet. It is null unless the instance was built
        /// by Init4CtrlXSlSkPl.
        /// </summary>
        private CtrlXSlSkPl refCtrlXSlSkPL = null;

        public enum KlasaTabeliEnum { TabelaLimitow, TabelaProgresywna };
        /// <summary>
        /// Read by the form through TrybPracySlownika. Every menu entry point overwrites it, so it
        /// reflects the last entry point called.
        /// </summary>
        StrukturyDanychKP.TrybPracySlownikaEnum trybPracySlownika = StrukturyDanychKP.TrybPracySlownikaEnum.PelnaObsluga;
        public StrukturyDanychKP.TrybPracySlownikaEnum TrybPracySlownika
        {
            get { return trybPracySlownika; }
        }

        enum TrybWspolpracyEnum { Indywidualny, PolaczenieXSlSkPl }

        public enum TrybWywolaniaSlownikaEnum { PelnySlownik, TabeleLimitow, TabeleProgresywne };
        /// <summary>
        /// Call mode read through TrybWywolaniaSlownika. Each entry point sets it, which is the
        /// only difference between the three menu entries of each kind.
        /// </summary>
        TrybWywolaniaSlownikaEnum trybWywolaniaSlownika = TrybWywolaniaSlownikaEnum.PelnySlownik;
        public TrybWywolaniaSlownikaEnum TrybWywolaniaSlownika
        {
            get { return trybWywolaniaSlownika; }
        }

        public CtrlKPLimity(Uprawnienia par_uprawnienia)
            : base(par_uprawnienia)
        {

        }

        /// <summary>
        /// The instance is owned by the shared CtrlXSlSkPl, so all callers get the
        /// same controller and the same DataSet.
        /// </summary>
        public static CtrlKPLimity DajUchwyt(Uprawnienia par_uprawnienia)
        {
            // Returns null when no CtrlXSlSkPl handle is available for these rights.
            CtrlXSlSkPl ctrlxslskpl = CtrlXSlSkPl.DajUchwyt(par_uprawnienia); ;
            if (ctrlxslskpl == null) return null;
            return ctrlxslskpl.RefCtrlKPLimity;
        }

        /// <summary>
        /// TWORZENIE BLOKU KONTROLNEGO DLA SŁOWNIKA SkPlan
        /// </summary>
        /// <param name="par_uprawnienia"></param>
        /// <returns></returns>
        internal static CtrlKPLimity Init4CtrlXSlSkPl(Uprawnienia par_uprawnienia, CtrlXSlSkPl ctrlxslskpl)
        {
            // The link is set before InicjowanieObiektow runs, so initialisation already sees the
            // owning controller.
            CtrlKPLimity ctrlkplimity = new CtrlKPLimity(par_uprawnienia);
            ctrlkplimity.refCtrlXSlSkPL = ctrlxslskpl;

            if (ctrlkplimity.InicjowanieObiektow()) return ctrlkplimity;
            return null;
        }

        /// <summary>
        /// Always returns true, so Init4CtrlXSlSkPl always returns the new controller.
        /// </summary>
        bool InicjowanieObiektow()
        {
            bool res = true;
            return res;
        }
        #endregion
    }
}
