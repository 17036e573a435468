/*
 * Opens the VAT table dictionary window for browsing, searching, adding, editing and reordering,
 * after checking the user's permission. The public entry points set the shared filter fields and
 * then create a form that is given this controller. GetData reads those fields to decide which
 * rows of the VAT table to load into the dataset. SaveOrder writes changed presentation order
 * numbers back inside one database transaction.
 */
using System;
using System.Windows.Forms;

using Infra.Formy;
using Infra.Standardy;

using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.XInfra;
using System.Data.Common;
using System.Resources;

namespace Infra.XInfra
{
    #region Public


    
    [InfraExecutable("Infra", "Tabela VAT")]
    public class CntrlXTabVat
    {

        /// <summary>
        /// Permission context used for the access checks, for creating forms, for database access
        /// and as the operator login stamped on reordered entries.
        /// </summary>
        Uprawnienia upr = null;
        /// <summary>
        /// The blocking flag is passed to both the sales and the purchase filtered queries.
        /// </summary>
        bool blokada = false;
        bool pozAktywnaSprzedaz = false;
        bool pozAktywnaZakup = false;
        /// <summary>
        /// Chooses the sales query when true and the purchase query when false, but only while
        /// filtr is set.
        /// </summary>
        bool sprzedaz = false;
        /// <summary>
        /// When false, GetData loads every entry. Nothing in this class sets it back to false, so
        /// after a sales or purchase call, later PokazSlownik or Search calls on the same instance
        /// stay filtered.
        /// </summary>
        bool filtr = false;


        public CntrlXTabVat(Uprawnienia upr)
        {
            this.upr = upr;
        }


        /// <summary>
        /// Each call returns a new instance, so filter state is not carried over between handles.
        /// </summary>
        public static CntrlXTabVat GetHandle(Uprawnienia upr)
        {
            return new CntrlXTabVat(upr);
        }

        [InfraExecutable("Infra", "Tabela VAT")]
        [InfraPerm("XX", "SLOW", "TABVAT")]
        public void PokazSlownik()
        {
            // Defaults to a modal window with no owner window.
            PokazSlownik(true, null);
        }

        public void PokazSlownik(bool modal, IWin32Window oknoRodzica) 
        {
            // On a failed permission check, a dialog is shown and the method returns before any
            // form is created.
            if (!upr.CzyUprawniony("XX", "SLOW", "TABVAT")) { OknaDialogowe.BrakUprawnieniaDoFunkcji(); return; }
            FrmXTabVat frm = new FrmXTabVat(upr, this);
            if (modal)
            {
                // ShowDialog blocks until the window closes, while Show returns at once.
                frm.ShowDialog(oknoRodzica);
            }
            else
            {
                frm.Show(oknoRodzica);
            }
        }

        public void PokazSlownikSprzedaz(bool pozAktywnaSprzedaz, bool blokada, IWin32Window oknoRodzica)
        {
            PokazSlownikSprzedaz(pozAktywnaSprzedaz, blokada, true, oknoRodzica);
        }

        public void PokazSlownikSprzedaz(bool pozAktywnaSprzedaz, bool blokada, bool modal, IWin32Window oknoRodzica)
        {
            // The filter fields are set before the permission check, so a refused call still
            // switches the instance to sales filtering.
            filtr = true;
            sprzedaz = true;
            if (!upr.CzyUprawniony("XX", "SLOW", "TABVAT")) { OknaDialogowe.BrakUprawnieniaDoFunkcji(); return; }
            this.pozAktywnaSprzedaz = pozAktywnaSprzedaz;
            this.blokada = blokada;
            FrmXTabVat frm = new FrmXTabVat(upr, this);

            if (modal)
            {
                frm.ShowDialog(oknoRodzica);
            }
            else
            {
                frm.Show(oknoRodzica);
            }
        }

        public void PokazSlownikZakup(bool pozAktywnaZakup, bool blokada, IWin32Window oknoRodzica)
        {
            PokazSlownikZakup(pozAktywnaZakup, blokada, true, oknoRodzica);
        }

        public void PokazSlownikZakup(bool pozAktywnaZakup, bool blokada, bool modal, IWin32Window oknoRodzica)
        {
            // As in the sales variant, a refused call still switches the instance to purchase
            // filtering.
            filtr = true;
            sprzedaz = false;
            if (!upr.CzyUprawniony("XX", "SLOW", "TABVAT")) { OknaDialogowe.BrakUprawnieniaDoFunkcji(); return; }
            this.pozAktywnaZakup = pozAktywnaZakup;
            this.blokada = blokada;
            FrmXTabVat frm = new FrmXTabVat(upr, this);
            if (modal)
            {
                frm.ShowDialog(oknoRodzica);
            }
            else
            {
                frm.Show(oknoRodzica);
            }
        }


        public XTabVat Search(IWin32Window oknoRodzica)
        {
            // Returns null when permission is missing. Otherwise the result is whatever the form's
            // Szukaj returns.
            if (!upr.CzyUprawniony("XX", "SLOW", "TABVAT")) { OknaDialogowe.BrakUprawnieniaDoFunkcji(); return null; }
            FrmXTabVat frm = new FrmXTabVat(upr, this);
            return frm.Szukaj(oknoRodzica);
        }

        public XTabVat SearchSales(bool pozAktywnaSprzedaz, bool blokada, IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("XX", "SLOW", "TABVAT")) { OknaDialogowe.BrakUprawnieniaDoFunkcji(); return null; }
            // Here the check comes first, so a refused search leaves the filter state unchanged.
            filtr = true;
            sprzedaz = true;
            this.pozAktywnaSprzedaz = pozAktywnaSprzedaz;
            this.blokada = blokada;
            FrmXTabVat frm = new FrmXTabVat(upr, this);
            return frm.Szukaj(oknoRodzica);
        }

        public XTabVat SearchPurchase(bool pozAktywnaZakup, bool blokada, IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("XX", "SLOW", "TABVAT")) { OknaDialogowe.BrakUprawnieniaDoFunkcji(); return null; }
            filtr = true;
            sprzedaz = false;
            this.pozAktywnaZakup = pozAktywnaZakup;
            this.blokada = blokada;
            FrmXTabVat frm = new FrmXTabVat(upr, this);
            return frm.Szukaj(oknoRodzica);
        }


        #endregion

        #region Internal
        #region DM

        internal XTabVat Dodaj(IWin32Window oknoRodzica)
        {
            FrmXTabVatDM frm = new FrmXTabVatDM(upr, this);
            return frm.Dodaj(oknoRodzica);
        }

        internal XTabVat Edit(XTabVat ent, IWin32Window oknoRodzica)
        {
            FrmXTabVatDM frm = new FrmXTabVatDM(upr, this);
            return frm.Modyfikuj(ent, oknoRodzica);
        }

        /// <summary>
        /// These three methods pass persistence straight to the entity, with no permission check or
        /// transaction of their own.
        /// </summary>
        internal void DodajInt(XTabVat ent)
        {
            ent.Dopisz();
        }

        internal void EditInternal(XTabVat ent)
        {
            ent.Modyfikuj();
        }

        internal void Usun(XTabVat ent)
        {
            ent.Usun();
        }

        #endregion
        #region ===
        internal DSXTabVat GetData(DSXTabVat ds)
        {
            // Clears the table first so that repeated loads do not stack duplicate rows.
            ds.XTabVat.Clear();
            if (!filtr)//domniemanie - ogol wszystkich
                XTabVat.DajWszystkoFrmXTabVatOkresO(ds);
            else
            {
                if (sprzedaz)
                {
                    // Only the flag for the chosen direction reaches the query. For example, in
                    // sales mode pozAktywnaZakup is ignored.
                    XTabVat.DajWszystkoFrmXTabVatOkresOPozAktywnaSprzedazBlokada(ds, pozAktywnaSprzedaz, blokada);
                }
                else
                {
                    XTabVat.DajWszystkoFrmXTabVatOkresOPozAktywnaZakupBlokada(ds, pozAktywnaZakup, blokada);
                }
            }

            return ds;

        }
        #endregion
        #region DODATKOWE
        internal void UstalKolejnosc(IWin32Window oknoRodzica)
        {
            FrmXTabVatKolejnosc frm = new FrmXTabVatKolejnosc(upr, this);
            frm.ShowDialog(oknoRodzica);
        }

        internal void SaveOrder(DSXTabVat ds)
        {
            // A single connection and transaction cover every row update, so the new order is
            // saved as a whole or not at all.
            DostepBd dprw = upr.DajDostepBd();
            dprw.OtworzPolaczenie();
            dprw.OtworzTransakcje();
            try
            {
                XTabVat ent = null;
                foreach (DSXTabVat.XTabVatRow row in ds.XTabVat.Rows)
                {
                    // Each row's entity is reloaded by PozVat for the current company period. Only
                    // entries whose order number differs are modified. For example, if only one of
                    // three rows moved from 3 to 5, a single Modyfikuj runs.
                    ent = XTabVat.DajObiekt(CntrlXOkresy.okresFirmy.okresO, row.PozVat);
                    if (ent.lpPrezentacji != row.LpPrezentacji)
                    {
                        ent.lpPrezentacji = row.LpPrezentacji;
                        ent.dataCzas = DateTime.Now;
                        ent.oper = upr.Login;
                        ent.Modyfikuj();
                    }
                }
                dprw.ZamknijTransakcje(true);
                dprw.ZamknijPolaczenie();
            }
            catch (Exception)
            {
                // On any exception the transaction is rolled back and the connection closed before
                // the exception is rethrown.
                dprw.ZamknijTransakcje(false);
                dprw.ZamknijPolaczenie();
                throw;
            }


        }


        #endregion

        #endregion

    }

}
