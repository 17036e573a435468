/*
 * Drives a person-selection window over XKOP rows for a given dictionary symbol. DajUchwyt builds
 * the controller, attaches a new WyborOsobOKontekst, sets the symbol, runs InicjowanieObiektow to
 * add computed street and city-name columns, and then fills the context's window-call collection.
 * WczytanieDanychWYBOROSOBDataSet loads the rows and makes sure the XSlMiast city dictionary holds
 * every city they refer to, so the city-name expression can resolve through its parent relation.
 * One window instance is kept in ObslugaWywolaniaInfraMenu and reused, with its mode set again on
 * each call.
 */
using Infra.Standardy;
using System;
using System.Data;
using Infra.XInfra.XKP.XKOPEWOS;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using System.Windows.Forms;
using Infra.KP.Kontekst;

namespace Infra.XInfra.OKPEWOS
{
    /// <summary>
    /// Kontroler aplikacyjny interfejsu XINFRA/OKPEWOS.
    /// </summary>
    /// <remarks>
    /// CtrlOKPEWOSPar jest klasą zapewniającą sterowanie pracą interfejsu.
    /// <para>Zawiera metody umożliwiające między innymi:</para>
    /// - uruchamianie okna do wyboru danych osobowych;
    /// Aby pobrać surogat obiektu kontrolera należy skorzystać z metody statycznej CtrlOKPEWOSPar.DajUchwyt,
    /// natomiast uruchamianie okna należy robić poprzez metodę OknoWyboruOKPEWOSPar.
    /// </remarks>
    public class CtrlOKPEWOSPar : CtrlXKOPEWOS
    {
        #region Opakowanie interfejsu w postać dostępną przez menu Fun
        /// <summary>
        /// Wywołanie poprzez interfejs kontekstowy nie jest obsługiwane przez ten kontroler -
        /// metoda wyświetla komunikat XKP009 i zwraca null.
        /// </summary>
        public static CtrlOKPEWOSPar
            WywolanieInterfejsem(Infra.XInfra.XKP.ICtrlKontekstowaXKOP ctrlkontekstowa)
        {
            // This path never produces a controller: it shows message XKP009 and returns null.
            OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP009);
            return null;
        }
        #endregion

        #region Metody nadpisywane - nowe wersje
        /// <inheritdoc/>
        public override void WczytanieDanychWYBOROSOBDataSet()
        {
            // With no data set there is nothing to clear or load.
            if (WyborOsobDataSet == null) return;
            WyborOsobDataSet.CzyszczeniePrzedWczytaniemDanych();

            // The city-name expression is saved and blanked for the load. While blank, the column
            // is a plain stored column, so each row's _NazwaMiasta read below is the loaded value
            // rather than a parent lookup.
            string tmpout = WyborOsobKontekst.DataSet.XKOP._NazwaMiastaColumn.Expression;
            WyborOsobKontekst.DataSet.XKOP._NazwaMiastaColumn.Expression = "";
            short adst = 0;
            string miasto = "";
            try
            {
                // Fills the data set's XKOP table with the persons for SymbolXNagObEw.
                XKOP.DajOKPEWOS(WyborOsobDataSet.ObiektDataSet, WyborOsobDataSet.XKOPforWYBOROSOB.TableName, SymbolXNagObEw);

                // Adds each row's city number and name to XSlMiast if missing, so the restored
                // Parent(XSlMiast_XKOP) expression finds a parent row.
                foreach (WYBOROKPEWOSDataSet.XKOPRow xHeadAk in wyborosobOKontekst.DataSet.XKOP.Rows)
                {
                    // A row whose city fields cannot be read or added is skipped, and the loop
                    // goes on to the next row.
                    try
                    {
                        adst = xHeadAk.AdStNrMiasta; miasto = xHeadAk._NazwaMiasta;
                        wyborosobOKontekst.DataSet.XSlMiast.DopiszJesliBrakuje(adst, miasto);
                    }
                    catch { }
                }
            }
            catch
            {
                // Restored before the error is passed on to the caller.
                WyborOsobKontekst.DataSet.XKOP._NazwaMiastaColumn.Expression = tmpout;
                // The original exception is rethrown unchanged after the expression is restored.
                throw;
            }
            // Restored after a successful load; on failure the catch above restores it.
            WyborOsobKontekst.DataSet.XKOP._NazwaMiastaColumn.Expression = tmpout;
            // The cities added during the load are accepted, so they no longer count as pending
            // changes.
            wyborosobOKontekst.DataSet.XSlMiast.AcceptChanges();
        }

        /// <inheritdoc/>
        protected override bool InicjowanieObiektow()
        {
            // The column expressions are set only when base initialisation succeeded. Any failure
            // while setting them is swallowed, and the base result is returned as it is.
            bool retValue = base.InicjowanieObiektow();
            if (retValue)
            {
                try
                {
                    // Joins street and house number with one space, for example "Long" and "5"
                    // give "Long 5".
                    WyborOsobKontekst.DataSet.XKOP._UlicaNrdomuColumn.Expression = "AdStUlica+' '+AdStNrDomu";
                    // The city name is looked up in the parent XSlMiast row through the relation.
                    WyborOsobKontekst.DataSet.XKOP._NazwaMiastaColumn.Expression = "Parent(XSlMiast_XKOP).NMiasta";
                    WyborOsobKontekst.DataSet.XKOPWybraneOsoby._UlicaNrDomuColumn.Expression =
                        "AdStUlica + ' ' + AdStNrDomu";
                    WyborOsobKontekst.DataSet.XKOPWybraneOsoby._NazwaMiastaColumn.Expression = "Parent(XSlMiast_XKOPWybraneOsoby).NMiasta";
                }
                catch { }
            }
            return retValue;
        }
        #endregion

        #region Kontroler
        /// <summary>
        /// Referencja do kontekstu obsługującego kontrolę okien wywołania
        /// </summary>
        public WyborOsobOKontekst WyborOsobKontekst
        {
            get { return wyborosobOKontekst; }
            set
            {
                // Also assigns the base-class field wyborosobKontekst, so base code and this class
                // work on the same context.
                wyborosobOKontekst = value;
                wyborosobKontekst = wyborosobOKontekst;
            }
        }
        private WyborOsobOKontekst wyborosobOKontekst = null;

        private CtrlOKPEWOSPar(Infra.Bezpieczenstwo.Uprawnienia par_uprawnienia)
            : base(par_uprawnienia)
        {
            // Keeps the city dictionary in step whenever the current XKOP object changes.
            XKOPChange += new XKOPChangeEventHandler(CtrlOKPEWOSPar_XKOPChange);
        }

        private void CtrlOKPEWOSPar_XKOPChange(XKOPChangeEventArgs e)
        {
            // With no XKOP reference the city number is -1. Otherwise Convert.ToInt16 throws if
            // the number is outside -32768..32767.
            short adst = -1;
            if (e.XKOPReference != null) adst = Convert.ToInt16(((XKOPBase)e.XKOPReference).adStNrMiasta);

            // Adds a city entry with an empty name if that number is missing, so the parent
            // relation resolves.
            wyborosobOKontekst.DataSet.XSlMiast.DopiszJesliBrakuje(adst, "");
        }

        public static CtrlOKPEWOSPar DajUchwyt(Infra.Bezpieczenstwo.Uprawnienia par_uprawnienia, string sySlow)
        {
            // The constructor is private, so controllers are built here.
            CtrlOKPEWOSPar ctrl = new CtrlOKPEWOSPar(par_uprawnienia);

            WyborOsobOKontekst kontekst = new WyborOsobOKontekst(ctrl);
            // The context must be set before InicjowanieObiektow, because that method uses
            // WyborOsobKontekst.DataSet.
            ctrl.WyborOsobKontekst = kontekst;
            kontekst.symbolXNagObEw = sySlow;

            // Returns null when initialisation fails, so callers receive no controller.
            if (ctrl.InicjowanieObiektow())
            {
                // Fills the context's window-call collection once initialisation has succeeded.
                new WywolaniaOkienKPBuilder(ctrl).
                    InicjowanieKolekcjiWywolaniaOkien(ctrl.wyborosobKontekst.WywolaniaOkienWyborOsob);
                return ctrl;
            }
            else
                return null;
        }

        /// <summary>
        /// Wywołanie okna nowego typu
        /// </summary>
        public void OknoWyboruOKPEWOSPar(IWin32Window oknoRodzica)
        {
            // Opens the window in the shared-dictionary mode.
            WywolanieOknoWyboruOKPEWOSPar(TrybPracySlownikaEnum.WybieranieWspolneSloWOsoby,
                oknoRodzica);
        }

        /// <summary>
        ///  Wywołanie okna nowego typu w trybie wyboru wzorca XKOP
        /// </summary>
        /// <returns>Osoba wybrana w oknie</returns>
        public WybranaOsobaXKOP OknoWyboruPomocOKPEWOSPar(IWin32Window oknoRodzica)
        {
            // Opens the window in lookup-only mode, then returns WybranaOsoba as it stands once
            // the call returns.
            WywolanieOknoWyboruOKPEWOSPar(TrybPracySlownikaEnum.TylkoWyborSlowaWOsobie,
            oknoRodzica);
            return WybranaOsoba;
        }


        /// <summary>
        /// Wywołanie okna do wyboru osoby/pracownika
        /// </summary>
        private void WywolanieOknoWyboruOKPEWOSPar(TrybPracySlownikaEnum trybpracy, IWin32Window oknoRodzica)
        {
            OknoWyborOsobXKOP okno;
            // The window is created on the first call only; later calls reuse it.
            if (ObslugaWywolaniaInfraMenu == null)
            {
                OknoWyborOsobOKPEWOSPar wyborosob = new OknoWyborOsobOKPEWOSPar((ICtrlXKOPEWOS)this);
                wyborosob.DomyslnieZaznaczTylkoPracownikow = false;
                this.ObslugaWywolaniaInfraMenu = wyborosob;
            }
            okno = this.ObslugaWywolaniaInfraMenu as OknoWyborOsobXKOP;
            okno.UstawTrybPracySlownika(trybpracy);
            // A window that is already visible is brought to the front instead of being opened
            // again with oknoRodzica.
            if(((IBazowyWywolaniaInfraMenu)ObslugaWywolaniaInfraMenu).Visible)
            ((IBazowyWywolaniaInfraMenu)ObslugaWywolaniaInfraMenu).Activate();
            else
            ObslugaWywolaniaInfraMenu.WywolanieInfraMenu(oknoRodzica);
        }
        #endregion


    }
}
