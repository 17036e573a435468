/*
 * Runs the dictionary window for XSlGmin records and answers its data requests. The controller
 * keeps the Uprawnienia given at construction and passes both that and itself to each FrmXSlGmin
 * or FrmXSlGminDM form it creates, so those forms can call back into its internal methods. The
 * internal methods clear the tables of a data set and refill them, or check, read, add, modify and
 * delete single records. They do this by handing off to static or instance methods on XSlGmin,
 * XSlPow and XSlWoj, so no data access is written here.
 */
using System;

using Infra.Bezpieczenstwo;
using Infra.Formy;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Infra.XInfra
{
    /// <summary>
    /// Obsługuje okno, obiekt, model
    /// </summary>
	[InfraExecutable("Infra", "Obsługa słownika gmin")]
	[DbVersion(1, 11)]
    public class CntrlXSlGmin
    {
        /// <summary>
        /// Uchwyt na głowny formularz okna.
        /// </summary>
        FrmXSlGmin frmMain = null;

        /// <summary>
        /// Uprawnieinia do systemu.
        /// </summary>
        Uprawnienia upr = null;

        public CntrlXSlGmin(Uprawnienia upr)
        {
            this.upr = upr;
        }

        
        /// <summary>
        /// Daje uchog na kontroler.
        /// </summary>
        static public CntrlXSlGmin DajUchwyt(Uprawnienia upr)
        {
            // A new controller is built on every call, so callers never share frmMain or any other
            // instance state.
            return new CntrlXSlGmin(upr);
        }
        
        /// <summary>
        /// Pokazuje okno tabeli XSlGmin
        /// </summary>
        [InfraExecutable("Infra", "Saper - Słownik gmin")]
        public void PokazSlownik()
        {
            PokazSlownik(true, null);
        }


        /// <summary>
        /// Pokazuje okno tabeli XSlGmin
        /// </summary>
        public void PokazSlownik(Boolean modal, IWin32Window oknoRodzica)
        {
            // frmMain is replaced on each call and only refers to the most recently opened window;
            // the non-modal branch returns at once while the window stays open.
            frmMain = new FrmXSlGmin(upr, this);
            if (modal) frmMain.ShowDialog(oknoRodzica);
            else frmMain.Show(oknoRodzica);
        }


        /// <summary>
        /// Wykonuje działanie zwracające now je wartości dla siatki danych.
        /// </summary>
        internal DSXSlGmin GetData(DSXSlGmin ds)
        {
            // Clearing before the fill keeps rows from an earlier load from accumulating when the
            // form refreshes the same data set.
            ds.XSlGmin.Clear();
            XSlGmin.DajWszystkoPowiat(ds);
            return ds;
        }
        internal DSPowiaty GetDataModyfikacja(DSPowiaty ds)
        {
            // All three tables are cleared before refilling, including PowiatyGrid, which the
            // overload that takes syWoj leaves untouched.
            ds.XSlPow.Clear();
            ds.XSlWoj.Clear();
            ds.PowiatyGrid.Clear();
            XSlWoj.DajWszystko(ds);
            XSlPow.DajWszystko(ds);
            XSlPow.DajWszystkoNazwaSymbolSyWoj(ds); 
            return ds;
        }
        internal DSPowiaty GetDataModyfikacja(DSPowiaty ds, string syWoj)
        {
            ds.XSlPow.Clear();
            ds.XSlWoj.Clear();
            // Only the powiat rows for the given syWoj are loaded, unlike the parameterless
            // overload, which loads all of them.
            XSlPow.DajWszystkoNazwaSymbolDlaWoj(ds, syWoj);  
            XSlWoj.DajWszystkoNazwaSymbol(ds);  
            return ds;
        }
        internal void IntModyfikuj(XSlGmin ent)
        {
            ent.Modyfikuj();
        }
        internal void IntDodaj(XSlGmin ent)
        {
            // Zero marks an unassigned number. For example, an entity with lpGmina 0 gets the
            // value from DajNumerKolejny before Dopisz runs, while a nonzero lpGmina is inserted
            // as given.
            if (ent.lpGmina == 0) { ent.lpGmina = ent.DajNumerKolejny(); }
            ent.Dopisz();
        }
        internal Boolean CzyIstnieje(Int32 lpGmina)
        {
            return XSlGmin.CzyIstnieje(lpGmina);
        }

        internal XSlGmin DajObiekt(Int32 lpGmina)
        {
            return XSlGmin.DajObiekt(lpGmina);
        }
        internal void Usun(XSlGmin ent)
        {
            ent.Usun();
        }

        public XSlGmin Dodaj(IWin32Window oknoRodzica)
        {
            // Each call builds a fresh add/modify form and returns whatever that form's Dodaj
            // produces.
            FrmXSlGminDM frmXSlGminDM = new FrmXSlGminDM(upr, this);
            return frmXSlGminDM.Dodaj(oknoRodzica);
        }

        public XSlGmin Modyfikuj(XSlGmin ent, IWin32Window oknoRodzica)
        {
            FrmXSlGminDM frmXSlGminDM = new FrmXSlGminDM(upr, this);
            return frmXSlGminDM.Modyfikuj(ent, oknoRodzica);
        }

        public XSlGmin Szukaj(IWin32Window oknoRodzica)
        {
            // Opens a separate FrmXSlGmin in search mode; it does not touch frmMain.
            FrmXSlGmin frmXSlGmin = new FrmXSlGmin(upr, this);
            return frmXSlGmin.Szukaj(oknoRodzica);
        }
        internal XSlPow DajPowiat(int lpPow)
        {
            return XSlPow.DajObiekt(lpPow);
        }
    }
}
