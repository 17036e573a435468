/*
 * Lets an administrator assign personnel records to an HR or payroll operator, or take them away.
 * A menu action checks the permission, asks for an operator login in a loop and, for each login,
 * opens a selection window set up with that login and operator kind. Loading the window's data set
 * reads the login and kind back from the window. It works out each row's current operator from a
 * parent row, keeps only rows that are unassigned or held by that login, and marks the latter as
 * assigned. Saving compares those marks with the current assignment and sends the differences to
 * KPKOP inside a transaction.
 */
using System.Collections.Generic;
using Infra.XInfra.XKP.XKOPEWOS;
using Infra.XInfra.XKP;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.OPERWOS;
using Infra.KP.Kontekst;
using Infra.Bazy;

namespace Infra.XInfra.OPERWOS
{
    public class CtrlOPERWOS : CtrlXKOPEWOS
    {
        private WyborOsobOPERWOSKontekst wyborosobOPERWOSKontekst=null;
        /// <summary>
        /// Returns the caller itself when it is already this controller. Otherwise it builds a new
        /// controller on the caller's selection context and returns null when that context is not a
        /// WyborOsobOPERWOSKontekst or initialisation fails. It then copies the caller's selected
        /// person and reloads the XKOPEWOS data.
        /// </summary>
        public static CtrlOPERWOS WywolanieInterfejsem(ICtrlKontekstowaXKOP ctrlkontekstowa)
        {
            // sprawdzenie czy ctrl typu oper_wos
            if (ctrlkontekstowa is CtrlOPERWOS)
                return ctrlkontekstowa as CtrlOPERWOS;

            // pobranie uchwytu
            CtrlOPERWOS ctrl = DajUchwytWKontekscie(ctrlkontekstowa.WyborOsobKontekst, ctrlkontekstowa.UprawnieniaOperatora);
            if (ctrl == null) return null;
            // ustawienie wywolania konktekstowego
            if (ctrlkontekstowa.WybranaOsoba != null) ctrl.wybranaOsoba = ctrlkontekstowa.WybranaOsoba;
            // wczytanie nowych danych
            ctrl.WczytanieDanychXKOPEWOSDataSet();
            return ctrl;
        }

        #region Funkcjonalność obiektu
        /// <summary>
        /// Returns at once when there is no data set; every later step needs it.
        /// </summary>
        public override void WczytanieDanychWYBOROSOBDataSet()
        {
            if (WyborOsobDataSet == null) return;

            WyborOsobDataSet.CzyszczeniePrzedWczytaniemDanych();

            // The computed operator column is reset to no expression before the data is cleared
            // and refilled. The expression for the current operator kind is set again only after
            // loading.
            WyborOsobKontekst.DataSet.XKOP._OperatorColumn.Expression = "";

            string NazwaTabeli = "Błąd";
            try
            {
                NazwaTabeli = WyborOsobDataSet.XKOPforWYBOROSOB.TableName;
                KPKOP.DajObszarSySlow(WyborOsobDataSet.ObiektDataSet, this.SymbolXNagObEw);
                XKOP.DajXKOPEWOSwgDS(WyborOsobDataSet.ObiektDataSet, NazwaTabeli, this.SymbolXNagObEw);
            }
            catch { throw; }
            
            // The login and operator kind come from the selection window, so
            // WywolanieOknoWyboruOsob must set them before this load runs.
            OknoWyborOsobOPERWOS okno = ObslugaWywolaniaInfraMenu as OknoWyborOsobOPERWOS;
            string loginOperatora = okno.LoginOperatora;
            RodzajOperatoraEnum rodzajOperatora = okno.RodzajOperatora;          
            // Makes _Operator a computed column that reads OperKadr or OperPlac from the parent
            // row, so each row shows who currently holds the record for the chosen kind.
            WyborOsobKontekst.DataSet.XKOP._OperatorColumn.Expression = ZbudujExpressionKolumnyOpearator(rodzajOperatora);

            foreach (WYBOROPERWOSDataSet.XKOPRow wiersz in WyborOsobDataSet.ObiektDataSet.Tables[NazwaTabeli].Rows)
            {
                // Rows without a KPKOP parent have no record that can be assigned, so they are
                // dropped.
                if (wiersz.KPKOPRow == null)
                {
                    wiersz.Delete();
                    continue;
                }

                // A row held by a different operator is dropped. With login "op1", a row whose
                // _Operator is "op2" is removed, while rows with "" or "op1" are kept.
                if (wiersz._Operator != string.Empty && !CzyOperatorPrzydzielony(wiersz, loginOperatora))
                {
                    wiersz.Delete();
                    continue;
                }

                // The check box starts checked only for records already held by this login.
                // ZapiszZmiany later compares it against the same test to find what changed.
                wiersz._Przydziel = CzyOperatorPrzydzielony(wiersz, loginOperatora);
            }
            // Commits the deletions so the deleted rows leave the table and every remaining row
            // counts as unchanged.
            WyborOsobDataSet.ObiektDataSet.AcceptChanges();
        }
        #endregion

        #region Konstruktor,uchwyt,inicjacja

        /// <summary>
        /// The setter also stores the value in the base-class field, so base code and this class
        /// use the same context object.
        /// </summary>
        public WyborOsobOPERWOSKontekst WyborOsobKontekst
        {
            get
            {
                return wyborosobOPERWOSKontekst;
            }
            set
            {
                wyborosobOPERWOSKontekst = value;
                wyborosobKontekst = wyborosobOPERWOSKontekst;
            }
        }

        private CtrlOPERWOS(Uprawnienia par_uprawnienia) : base(par_uprawnienia)
        {
        }
        
        /// <summary>
        /// Hides the base factory. It creates its own context, and only after a successful
        /// initialisation does it build the collection of window calls for that context.
        /// </summary>
        public new static CtrlOPERWOS DajUchwyt(Uprawnienia par_uprawnienia)
        {
            CtrlOPERWOS ctrl = new CtrlOPERWOS(par_uprawnienia);
            ctrl.WyborOsobKontekst = new WyborOsobOPERWOSKontekst(ctrl);
            if (ctrl.InicjowanieObiektow())
            {
                new WywolaniaOkienKPBuilder(ctrl).InicjowanieKolekcjiWywolaniaOkien(ctrl.wyborosobKontekst.WywolaniaOkienWyborOsob);
                return ctrl;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reuses a context supplied by another controller instead of creating one, and does not
        /// build the window-call collection. It returns null for a context of any other type or
        /// when initialisation fails.
        /// </summary>
        public static CtrlOPERWOS DajUchwytWKontekscie(IWyborOsobKontekst wyborosobkontekst , Uprawnienia uprawnienia)
        {
            CtrlOPERWOS ctrl = new CtrlOPERWOS(uprawnienia);
            ctrl.WyborOsobKontekst = wyborosobkontekst as WyborOsobOPERWOSKontekst;
            if (ctrl.WyborOsobKontekst == null)
            {
                return null;
            }
            if (ctrl.InicjowanieObiektow())
            {
                return ctrl;
            }
            return null;
        }
        #endregion


        #region Akcje z menu

        [InfraExecutable("Infra", "Przydział kartotek osobowych do kadrowca")]
        [InfraPerm("XX", "ADMIN", "PRAWAOP")]
        public void PrzydzialOperatoraKadr()
        {
            // Checks at run time the same permission that the attribute declares, and shows a
            // dialog instead of proceeding.
            if (!UprawnieniaOperatora.CzyUprawniony("XX", "ADMIN", "PRAWAOP"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }

            // The loop repeats until the operator search returns null or an empty string. Each
            // round opens the selection window for one chosen HR operator.
            string operator_ = CntrlXSlowOperator.DajUchwyt(uprawnienia).SzukajOperatora(true, null);
            while (!string.IsNullOrEmpty(operator_))
            {

                WywolanieOknoWyboruOsob(Infra.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.PracaStandardowa,
                                        RodzajOperatoraEnum.OperatorKadr, operator_, null);

                operator_ = CntrlXSlowOperator.DajUchwyt(uprawnienia).SzukajOperatora(true, null);

                // After each operator the window is disposed and the handle cleared, so the next
                // round creates a fresh window.
                Form okno = ObslugaWywolaniaInfraMenu as Form;
                if (okno != null) {
                    // usunięcie uchwytu
                    okno.Dispose();
                    ObslugaWywolaniaInfraMenu = null;
                }
            }
        }

        [InfraExecutable("Infra", "Przydział kartotek osobowych do referenta płac")]
        [InfraPerm("XX", "ADMIN", "PRAWAOP")]
        public void PrzydzialOperatoraPlac()
        {
            if (!UprawnieniaOperatora.CzyUprawniony("XX", "ADMIN", "PRAWAOP"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }

            string operator_ = CntrlXSlowOperator.DajUchwyt(uprawnienia).SzukajOperatora(true, null);
            // Same loop for payroll operators. Here the window handle is not cleared, so
            // WywolanieOknoWyboruOsob reconfigures the existing window on later rounds.
            while (!string.IsNullOrEmpty(operator_))
            {
                WywolanieOknoWyboruOsob(Infra.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.PracaStandardowa,
                                       RodzajOperatoraEnum.OperatorPlac, operator_, null);

                operator_ = CntrlXSlowOperator.DajUchwyt(uprawnienia).SzukajOperatora(true, null);
            }
        }
        #endregion
        private void WywolanieOknoWyboruOsob(TrybPracySlownikaEnum trybpracy, RodzajOperatoraEnum rodzajOperatora , string loginOperatora ,IWin32Window oknoRodzica)
        {
            // Creates the window lazily. The mode, operator kind and login are then set before the
            // refresh, because loading reads them from this window.
            if (ObslugaWywolaniaInfraMenu == null) ObslugaWywolaniaInfraMenu = new OknoWyborOsobOPERWOS(this);
            OknoWyborOsobOPERWOS okno = ObslugaWywolaniaInfraMenu as OknoWyborOsobOPERWOS;

            okno.UstawTrybPracySlownika(trybpracy);
            okno.RodzajOperatora = rodzajOperatora;
            okno.LoginOperatora = loginOperatora;
            okno.OdswiezOkno();

            // A window that is already shown is only brought to front; otherwise it is opened with
            // the given parent.
            if (ObslugaWywolaniaInfraMenu.Visible)
            {
                ObslugaWywolaniaInfraMenu.Activate();
            }
            else
            {
                ObslugaWywolaniaInfraMenu.WywolanieInfraMenu(oknoRodzica);
            }
        }

        private bool CzyOperatorPrzydzielony(WYBOROPERWOSDataSet.XKOPRow row, string login)
        {
            return row._Operator == login;
        }

        /// <summary>
        /// Builds an ADO.NET expression of the form Parent(relation).column over the second
        /// relation of the data set. Any other operator kind gives an empty expression, which
        /// leaves the column uncomputed.
        /// </summary>
        private string ZbudujExpressionKolumnyOpearator(RodzajOperatoraEnum rodzajOperatora)
        {
            string expression = "";
            switch (rodzajOperatora)
            {
                case RodzajOperatoraEnum.OperatorKadr:
                    expression = "Parent(" + wyborosobOPERWOSKontekst.DataSet.Relations[1].RelationName + ").OperKadr";
                    break;
                case RodzajOperatoraEnum.OperatorPlac:
                    expression = "Parent(" + wyborosobOPERWOSKontekst.DataSet.Relations[1].RelationName + ").OperPlac";
                    break;
            }
            return expression;
        }

        /// <summary>
        /// Collects the NrEwid values whose check box differs from the current assignment. With
        /// login "op1", a checked row whose _Operator is "" goes to przydzielonych. An unchecked
        /// row holding "op1" goes to odebranych. Unchanged rows are skipped.
        /// </summary>
        internal void ZapiszZmiany(string loginOperatora , RodzajOperatoraEnum rodzajOperatora)
        {
            List<int> przydzielonych = new List<int>();
            List<int> odebranych = new List<int>();

            string NazwaTabeli = WyborOsobDataSet.XKOPforWYBOROSOB.TableName;
            foreach (WYBOROPERWOSDataSet.XKOPRow wiersz in WyborOsobDataSet.ObiektDataSet.Tables[NazwaTabeli].Rows)
            { 
                // sprawdzanie, czy wartość została zmieniona
                if (wiersz._Przydziel == CzyOperatorPrzydzielony(wiersz, loginOperatora))
                    continue;

                // dodanie wiersza do przydzielonych lub odebranych
                if (wiersz._Przydziel)
                {
                    przydzielonych.Add(wiersz.NrEwid);
                }
                else
                {
                    odebranych.Add(wiersz.NrEwid);
                }
            }

            DostepBd dbase = uprawnienia.DajDostepBd();
            dbase.OtworzPolaczenie();
            // When OtworzTransakcje returns true, this method owns the transaction: it commits on
            // success, rolls back and rethrows on an exception, and closes the connection.
            // Otherwise it leaves all three to the code that opened them.
            bool czytransakcja=!dbase.OtworzTransakcje();
            try
            {
                switch (rodzajOperatora)
                {
                    // Assignments are written before removals for the chosen operator kind. Both
                    // calls get their lists even when they are empty.
                    case RodzajOperatoraEnum.OperatorKadr:
                        KPKOP.PrzydzielOperatoraKadr(przydzielonych, loginOperatora);
                        KPKOP.OdbierzOperatoraKadr(odebranych);
                        break;
                    case RodzajOperatoraEnum.OperatorPlac:
                        KPKOP.PrzydzielOperatoraPlac(przydzielonych, loginOperatora);
                        KPKOP.OdbierzOperatoraPlac(odebranych);
                        break;
                }

                if (!czytransakcja)
                {
                    dbase.ZamknijTransakcje(true);
                }
            }
            catch
            {
                if (!czytransakcja)
                {
                    dbase.ZamknijTransakcje(false);
                }
                throw;
            }
            finally
            {
                if (!czytransakcja)
                {
                    dbase.ZamknijPolaczenie();
                }
            }
        }
    }
}
