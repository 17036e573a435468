/*
 * Drives the medical examinations view for the employee chosen in the parent controller, whose
 * data set, chosen person and chosen contract it shares. It opens or reuses the edit window and
 * loads the person's contracts, work history, personal record and examination rows into the
 * parent's data set. When the chosen contract does not belong to the person, it picks a default
 * contract. Adding, modifying and deleting each check operator permissions before opening the
 * entry dialog or touching the entity. Printing builds a title, subtitle and either a contract
 * line or a legend, then shows a print preview of the grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Infra.XInfra.XKP;
using Infra.KP.Kadry.KPZATR;
using Infra.KP.Dziedzinowa;
using Infra.XInfra;
using Infra.KP.Slowniki;
using Infra.Bezpieczenstwo;

namespace Infra.KP.Kadry.KPZATR
{
    /// <summary>
    /// Kontroler okna wyboru pojedynczej osoby.
    /// </summary>
    public class CtrlKPZATR_BADANIA : CtrlOknoWybranaOsobaXKOP
    {
        #region private field
        /// <summary>
        /// Returned by IDElementKolekcji, and the next constant by OPISMENUElementKolekcji.
        /// </summary>
        public const string idElementKolekcji = "KPZATR_BADANIA";
        public const string opismenuElementKolekcji = "Badania lekarskie";

        /// <summary>
        /// Cached window, rebuilt in OtwarcieOknaDoEdycji when it is null, being disposed or cannot
        /// take focus.
        /// </summary>
        private FrmKPZATR_BADANIA oknoEdycji = null;
        private CtrlKPZATR cntrlKPZATR = null;
        /// <summary>
        /// Filled by WczytanieDanychWybranejOsobyDataSet from the parent's XKOP table, and set to
        /// null when no row matches the chosen person.
        /// </summary>
        private XKOP xKop = null;
        #endregion private field

        /// <summary>
        /// Inicjuje nową instancję klasy <see cref="CtrlKPZATR_BADANIA"/>.
        /// </summary>
        public CtrlKPZATR_BADANIA(CtrlKPZATR cntrlKPZATR)
            : base(cntrlKPZATR)
        {
            this.cntrlKPZATR = cntrlKPZATR;
            // This inherited field is read by Drukuj to build the employee name in the subtitle.
            wybranaosobaXKOP = cntrlKPZATR.WybranaOsoba;
        }

        public override string IDElementKolekcji
        {
            get{ return idElementKolekcji; }
        }

        public override string OPISMENUElementKolekcji
        {
            get { return opismenuElementKolekcji; }
        }

        public CtrlKPZATR CntrlKPZATR
        {
            get { return cntrlKPZATR; }
        }
        /// <summary>
        /// Wybrany pracownik z ZATR
        /// </summary>
        public XKOP WybranyXKOP
        {
            get { return xKop; }
        }
        /// <summary>
        /// Wywolanie kontrolki listy ze zdarzeniami.
        /// </summary>
        /// <param name="oknowywolujace">Okno wolajace.</param>
        public void WywolanieKPZATR_BADANIA(Form oknowywolujace)
        {
            // Defaults: not shown in the taskbar, not modal, menu and status bar visible.
            WywolanieKPZATR_BADANIA(oknowywolujace, false, false, false);
        }

        /// <summary>
        /// Wywolanie kontrolki listy ze zdarzeniami.
        /// </summary>
        /// <param name="oknowywolujace">Okno wolajace.</param>
        /// <param name="showInTaskbar">indicates if the task bar should shown or not</param>
        /// <param name="dialog">indicates if the form should be opend in diglog mode</param>
        /// <param name="ukryjMenu">Indicates if we should hide the Menu and status bar or not</param>
        public void WywolanieKPZATR_BADANIA(Form oknowywolujace, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            // Refreshes the chosen-persons collection from the person-selection table before the
            // window opens, so the window works on the current selection.
            CntrlKPZATR.WybranaOsoba.InicjowanieKolekcjiWybranychOsob(
                WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);
            OtwarcieOknaDoEdycji(oknowywolujace, showInTaskbar, dialog, ukryjMenu);
        }

        /// <summary>
        /// Otworzenie okna edycji kontrolki listy ze zdarzeniami.
        /// </summary>
        /// <param name="oknowywolania">Okno z którego wołana jest metoda</param>
        public override void OtwarcieOknaDoEdycji(Form oknowywolania)
        {
            OtwarcieOknaDoEdycji(oknowywolania, false, false, false);
        }
        /// <summary>
        /// Otworzenie okna edycji kontrolki listy ze zdarzeniami.
        /// </summary>
        /// <param name="oknowywolania">Okno z którego wołana jest metoda</param>
        /// <param name="ukryjMenu">Indicates if we should hide the Menu and status bar or not</param>
        public void OtwarcieOknaDoEdycji(Form oknowywolania, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            // Reuses a live window, so repeated calls bring up the same form rather than stacking
            // new ones.
            if (oknoEdycji == null || oknoEdycji.Disposing || !oknoEdycji.CanFocus) oknoEdycji = new FrmKPZATR_BADANIA(this);
            oknoEdycji.OtworzOknoDoEdycji(oknowywolania, showInTaskbar, dialog, ukryjMenu);
        }
        /// <summary>
        /// Pobiera dane aktualnej pozycji w kolekcji - Wybranej Osoby.
        /// </summary>
        /// <returns></returns>
        public override bool WczytanieDanychWybranejOsobyDataSet()
        {
            // Contracts and work history are loaded first. The default contract search below reads
            // the KPKUPiC table of the same data set.
            cntrlKPZATR.WczytanieDanychWybranejOsobyDataSet_Umowy();
            cntrlKPZATR.WczytanieDanychWybranejOsobyDataSet_HistoriaPracy();
            // Looks up the person by register symbol and NrEwid.
            KPZATRDataSet.XKOPRow xKOPRow = cntrlKPZATR.ZATRDataSet.XKOP.PobierzRekord(WybranaOsoba.SymbolXNagObEw, WybranaOsoba.NrEwid);
            if (xKOPRow != null)
            {
                xKop = XKOP.DataRow2XKOP(xKOPRow);
            }
            else
            {
                xKop = null;
            }
            // Loads examination rows for the person across all contracts.
            // WczytanieDanychWybranejUmowy narrows them to one contract.
            cntrlKPZATR.ZATRDataSet.KPKOPBadania.PobierzRekordy(WybranaOsoba.NrEwid);
            // Keeps the current contract only when it belongs to this person. Otherwise a contract
            // is chosen, so switching persons never leaves another person's contract selected.
            if (cntrlKPZATR.WybranaUmowa == null || cntrlKPZATR.WybranaUmowa.nrEwid != WybranaOsoba.NrEwid)
            {
                DateTime aktualnaData = DateTime.Now;
                // Searches from DateTime.MinValue to now for the latest contract of type "P", and
                // falls back to type "D" when none is found. If both searches fail, WybranaUmowa
                // becomes null.
                KPKUPiC umowa= CtrlKPZATR.FindOstatniaUmowaOkres(WybranaOsoba.NrEwid, "P", DateTime.MinValue, aktualnaData, cntrlKPZATR.ZATRDataSet.KPKUPiC);
                if (umowa == null)
                {
                    umowa = CtrlKPZATR.FindOstatniaUmowaOkres(WybranaOsoba.NrEwid, "D", DateTime.MinValue, aktualnaData, cntrlKPZATR.ZATRDataSet.KPKUPiC);
                }
                cntrlKPZATR.WybranaUmowa = umowa;
            }
            // Returns true on every path.
            return true;
        }
        /// <summary>
        /// Pobiera dane aktualnej jednostki umowy
        /// </summary>
        /// <returns>Indycator powodzenia akcji</returns>
        public bool WczytanieDanychWybranejUmowy()
        {
            KPKUPiC umowa = cntrlKPZATR.WybranaUmowa;
            if (umowa != null)
            {
                // With no chosen contract, the examination rows loaded earlier are left unchanged.
                cntrlKPZATR.ZATRDataSet.KPKOPBadania.PobierzRekordy(WybranaOsoba.NrEwid, umowa.typUmowy , umowa.nrUmowy);
            }
            return true;
        }
        /// <summary>
        /// Inicjuje okno dopisania encji do zbieru encji okną rodzicem
        /// </summary>
        /// <param name="oknoRodzica">owner</param>
        /// <returns>dopisana encja; null - nie dopisano</returns> 
        public KPKOPBadania Dopisz(IWin32Window oknoRodzica)
        {
            Uprawnienia upr = cntrlKPZATR.UprawnieniaOperatora;
            // Either EDYCJA or NOWY is enough. Lacking both throws BrakUprawnienException before
            // any dialog opens.
            if (!upr.CzyUprawniony("KP", "ZATR", "BADANIA", "EDYCJA") &&
                !upr.CzyUprawniony("KP", "ZATR", "BADANIA", "NOWY"))
            {
                throw new BrakUprawnienException();
            }
            
            KPKUPiC umowa =cntrlKPZATR.WybranaUmowa;
            KPKOPBadania rekToReturn = null;
            FrmKPZATR_BADANIA_Dopisz frm = new FrmKPZATR_BADANIA_Dopisz(upr);
            // Passes the chosen contract's NrEwid, type and number, so the new examination is tied
            // to that contract. WybranaUmowa must be set before this call, because it is read
            // without a null check.
            DialogResult wynikFormy = frm.Dopisz(umowa.nrEwid,umowa.typUmowy, umowa.nrUmowy, oknoRodzica);
            if (wynikFormy == DialogResult.OK) 
            {
                rekToReturn = frm.KPKOPBadania;
                // The record is written only after OK. On cancel, null is returned and nothing is
                // saved.
                rekToReturn.Dopisz();
            }
            return rekToReturn;
        }

        /// <summary>
        /// Modyfikuje encje i dodaje do wskazanego zbioru encji okną rodzicem
        /// </summary>
        /// <param name="ent">encja</param>
        /// <param name="oknoRodzica">owner</param>
        /// <returns>zmodyfikowana encja; null - nie zmodyfikowano</returns>
        public KPKOPBadania Modyfikuj(KPKOPBadania ent, IWin32Window oknoRodzica)
        {
            Uprawnienia upr = cntrlKPZATR.UprawnieniaOperatora;
            // Either EDYCJA or ZMIANA grants the change.
            if (!upr.CzyUprawniony("KP", "ZATR", "BADANIA", "EDYCJA") &&
                !upr.CzyUprawniony("KP", "ZATR", "BADANIA", "ZMIANA"))
            {
                throw new BrakUprawnienException();
            }

            KPKOPBadania rekToReturn = null;
            FrmKPZATR_BADANIA_Dopisz frm = new FrmKPZATR_BADANIA_Dopisz(upr);

            DialogResult wynikFormy = frm.Modyfikuj(ent, oknoRodzica);
            if (wynikFormy == DialogResult.OK)
            {
                rekToReturn = frm.KPKOPBadania;
                // The date and code passed here come from ent as passed in, and dataBadania.Value
                // throws if that date is null.
                rekToReturn.Modyfikuj(ent.dataBadania.Value, ent.kodBadania);
            }
            return rekToReturn;
        }
        /// <summary>
        /// Usuwa wybraną encję
        /// </summary>
        /// <param name="ent">encja</param>
        public void UsunInt(KPKOPBadania ent)
        {
            Uprawnienia upr = cntrlKPZATR.UprawnieniaOperatora;
            // Either EDYCJA or USUN grants deletion. The entity is removed straight away, with no
            // dialog in this method.
            if (!upr.CzyUprawniony("KP", "ZATR", "BADANIA", "EDYCJA") &&
                !upr.CzyUprawniony("KP", "ZATR", "BADANIA", "USUN"))
            {
                throw new BrakUprawnienException();
            }
            ent.Usun();
        }

        /// <summary>
        /// Builds the printout headers from the chosen person and either the chosen contract or the
        /// contracts present in the bound rows, then opens a print preview.
        /// </summary>
        public void Drukuj(Infra.Formy.InfraFlexGrid grid, BindingSource dane, bool pojedynczaUmowa, IWin32Window oknoRodzica) 
        {
            Uprawnienia upr = cntrlKPZATR.UprawnieniaOperatora;
            // Only DRUK grants printing. Edit rights alone do not.
            if (!upr.CzyUprawniony("KP", "ZATR", "BADANIA", "DRUK"))
            {
                throw new BrakUprawnienException();
            }
            string tytul = "Ewidencja osobowa. Badania.";
            // Trim drops the trailing space left by an empty second first name.
            string podtytul = string.Format("{0} {1} {2}", wybranaosobaXKOP.Nazwisko, wybranaosobaXKOP.Imie1, wybranaosobaXKOP.Imie2).Trim();
            string txtpodtytul = "Pracownik: " + podtytul;
            String legenda = null;
            if (pojedynczaUmowa)
            {
                KPKUPiC umowa = cntrlKPZATR.WybranaUmowa;
                String nazwaUmowy = KPSlUmowy.DajNazwe(umowa.typUmowy, umowa.kodUmowy);
                DateTime? dataDo = null;
                // The end date prefers dataZakoncz, then dataUmowyDo, and treats
                // XKPConst.DataZerowa as unset. If both are unset, the "do dnia" part is omitted.
                if (umowa.dataZakoncz != XKPConst.DataZerowa)
                {
                    dataDo = umowa.dataZakoncz;
                }
                else if (umowa.dataUmowyDo != XKPConst.DataZerowa)
                {
                    dataDo = umowa.dataUmowyDo;
                }

                String txtTrescUmowy = string.Format("Dotyczy umowy: {0} od dnia {1}", nazwaUmowy, umowa.dataUmowyOd.ToShortDateString());
                if (dataDo.HasValue)
                {
                    txtTrescUmowy += " do dnia " + dataDo.Value.ToShortDateString();
                }
                txtpodtytul += Environment.NewLine + txtTrescUmowy;
            }
            else
            {
                legenda = "Legenda: " + Environment.NewLine;
                // Used only as a seen-set, so each contract number gets one legend line, in the
                // order first met in the bound list. For example, rows with contract numbers 1, 1
                // and 2 yield two lines.
                Dictionary<String, bool> skadinad = new Dictionary<string, bool>();
                foreach (DataRowView dtrow in dane.List)
                {
                    KPZATRDataSet.KPKOPBadaniaRow row = (KPZATRDataSet.KPKOPBadaniaRow)dtrow.Row;
                    if (!skadinad.ContainsKey(row.NrUmowy))
                    {
                        skadinad.Add(row.NrUmowy, true);
                        legenda += String.Format("Nr umowy {0}: {1}{2}", row.NrUmowy, row.CustomDaneUmowy, Environment.NewLine);
                    }
                }

            }
            // In single-contract mode the legend stays null, and the contract details go into the
            // subtitle instead.
            Infra.Formy.DrukowanieGrida drukowanieGrida = new Infra.Formy.DrukowanieGrida(grid, dane);
            drukowanieGrida.Tytul = tytul;
            drukowanieGrida.Podtytul = txtpodtytul;
            XFirmaCechy firma = XInfra.DaneFirmy.CntrlDaneFirmy.DajDomyslneXFirmaCechy();
            // The company short name is left null when no default company features are returned.
            drukowanieGrida.NazwaFirmy = firma != null ? firma.naSkrFirmy : null;
            drukowanieGrida.Legenda = legenda;

            drukowanieGrida.PokazPodgladWydruku(oknoRodzica);
        }
    }
}
