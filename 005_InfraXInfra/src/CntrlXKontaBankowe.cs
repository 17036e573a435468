using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
    /// <summary>
    /// Holds the dictionary symbol and key that select whose bank accounts are listed. They come
    /// either from the current row of a binding source or are fixed at construction.
    /// </summary>
    public class CntrlXKontaBankowe
    {
        /// <summary>
        /// Wybor slownika do powiazania
        /// </summary>
        public enum Slownik
        {
            XSlKth, XFirmaCechy
        }

        Slownik tryb;
        Uprawnienia upr = null;
        BindingSource bds = null;
        string sySlow = "";
        string syKlucz = "";
        DSXKontaBankowe ds = null;

        /// <summary>
        /// Konstruktor w trybie BindingSource
        /// </summary>
        /// <param name="upr">Uprawnienia</param>
        /// <param name="bds">BindingSource</param>
        public CntrlXKontaBankowe(Slownik tryb, Uprawnienia upr, BindingSource bds)
        {
            this.tryb = tryb;
            this.upr = upr;

            this.bds = bds;
            this.bds.CurrentChanged += new EventHandler(bds_CurrentChanged);
            // Called once so the keys match the row that is already current before any change
            // event fires.
            bds_CurrentChanged(null, null);
        }

        /// <summary>
        /// Konstruktor w trybie manualnym 
        /// </summary>
        public CntrlXKontaBankowe(Slownik tryb, Uprawnienia upr, string sySlow, string syKlucz)
        {
            // No binding source is used here, so row changes never update the keys given.
            this.tryb = tryb;
            this.upr = upr;            
            this.sySlow = sySlow;
            this.syKlucz = syKlucz;
        }

        #region Pozwala domyśleć konto

        /// <summary>
        /// Pozwala "domyślić" rachunek na podstawie dat oraz specyfikacji metody na wyborze rachunku.
        /// </summary>
        /// <param name="sySlow">Symbol słownika.</param>
        /// <param name="syKlucz">Klucz przypisana do kontrolera.</param>
        /// <param name="data">Data</param>
        /// <returns>Encja XKontaBankowe</returns>
        public XKontaBankowe DajDomysleKonto(string sySlow, string syKlucz, DateTime data)
        {
            // Passes a null currency to the four-argument overload.
            return DajDomysleKonto(sySlow, syKlucz, data, null);
        }

        /// <summary>
        /// Pozwala "domyślić" rachunek na podstawie dat oraz specyfikacji metody na wyborze rachunku.
        /// </summary>
        /// <param name="sySlow">Symbol słownika.</param>
        /// <param name="syKlucz">Klucz przypisana do kontrolera.</param>
        /// <param name="data">Data</param>
        /// <param name="syWaluty">symbol waluty</param>
        /// <returns>Encja XKontaBankowe</returns>
        public XKontaBankowe DajDomysleKonto(string sySlow, string syKlucz, DateTime? data, string syWaluty)
        {
            return XKontaBankowe.DajKontoDomyslne(sySlow, syKlucz, data, syWaluty);
        }
        #endregion

        private void bds_CurrentChanged(object sender, EventArgs e)
        {
            try
            {
                // A null current row or a missing column throws here, and the outer catch resets
                // both keys to empty.
                DataRow row = ((DataRowView)bds.Current).Row;
                switch (tryb)
                {
                    case Slownik.XFirmaCechy:
                        sySlow = row["SySlow"].ToString();
                        syKlucz = row["SyPodm"].ToString();
                        break;
                    case Slownik.XSlKth:
                        sySlow = row["SySlow"].ToString();
                        syKlucz = row["SyKth"].ToString();
                        break;
                }

                try
                {
                    // Until GetData has been given a dataset, this.ds is null, so no reload
                    // is done. Only the keys change.
                    if (this.ds != null)
                        this.GetData(this.ds);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            catch
            {
                sySlow = "";
                syKlucz = "";
            }
        }

        /// <summary>
        /// Wywołuje okienko przeglądu indywidualnych rachunków bankowych dla danego podmiotu, bez filtra na rachunki aktywne.
        /// </summary>
        /// <param name="oknoRodzica"></param>
        /// <returns></returns>
        public XKontaBankowe Szukaj(IWin32Window oknoRodzica)
        {
            return Szukaj(false, oknoRodzica);
        }

        /// <summary>
        /// Wywołuje okienko przeglądu indywidualnych rachunków bankowych dla danego podmiotu.
        /// </summary>
        /// <param name="czyWyborTylkoAktywne">true, jeżeli po wybraniu rachunku mają być dostępne tylko aktywne rachunki; false - wszystkie.</param>
        /// <param name="oknoRodzica"></param>        
        /// <returns></returns>
        public XKontaBankowe Szukaj(bool czyWyborTylkoAktywne, IWin32Window oknoRodzica)
        {
            using (FrmXKontaBankowe frm = new FrmXKontaBankowe(upr, this, tryb, null))
            {
                frm.WyborTylkoAktywnegoKontaPrzyOK = czyWyborTylkoAktywne;
                frm.ShowOK();
                frm.ShowDialog(oknoRodzica);
                return frm.ent;
            }
        }

        public FrmXKontaBankowe DajFrmXKontaBankowe(Form topForm)
        {
            return new FrmXKontaBankowe(upr, this, tryb, topForm);
        }

        #region Implementacje pośrednie

        internal void GetData(DSXKontaBankowe ds)
        {
            // Kept so later row changes reload into the same dataset.
            this.ds = ds;
            // Cleared first so rows for the previous key do not remain alongside the new ones.
            ds.XKontaBankowe.Clear();

            switch (tryb)
            {
                case Slownik.XFirmaCechy:
                    // XFirmaCechy filters by the key alone; sySlow is not passed.
                    XKontaBankowe.DajWszystkoXFirmaCechy(ds, syKlucz);
                    break;
                case Slownik.XSlKth:
                    XKontaBankowe.DajWszystkoXSlKth(ds, sySlow, syKlucz);
                    break;
            }
        }

        internal void GetDataDM()
        {
        }

        internal string DajNazwe(XKontaBankowe ent)
        {
            // Stays empty if tryb matches neither case.
            string nazwa = "";
            switch (tryb)
            {
                case Slownik.XFirmaCechy:
                    // Errors from this lookup are not caught and reach the caller.
                    XFirmaCechy fc = XFirmaCechy.DajObiekt(CntrlXOkresy.okresFirmy.okresO, ent.sySlow, ent.syPodm);
                    nazwa = fc.naSkrFirmy;
                    try
                    {
                        XSlMiast slMiasta = XSlMiast.DajObiekt(fc.idMiejscowosc);
                        // Only the city part is optional. Short name "ABC" and city "Kraków" give
                        // "ABC Kraków", and a city lookup error leaves "ABC".
                        nazwa = nazwa + " " + slMiasta.nMiasta;
                    }
                    catch {/*nie dodaje miasta, jeżeli występuje błąd*/ }
                    break;
                case Slownik.XSlKth:
                    XSlKth sl_Kth = XSlKth.DajObiekt(ent.sySlow, ent.syKth);
                    nazwa = sl_Kth.naSkrKth;
                    try
                    {
                        XSlMiast slMiasta = XSlMiast.DajObiekt(sl_Kth.idMiejscowosc);
                        nazwa = nazwa + " " + slMiasta.nMiasta;
                    }
                    catch {/*nie dodaje miasta, jeżeli występuje błąd*/}
                    break;
            }

            return nazwa;
        }

        internal XKontaBankowe Dopisz(IWin32Window oknoRodzica)
        {
            // The keys are passed as they are at this moment.
            FrmXKontaBankoweDM frm = new FrmXKontaBankoweDM(sySlow, syKlucz, this, tryb, upr);
            return frm.Dopisz(oknoRodzica);
        }

        internal XKontaBankowe Modyfikuj(XKontaBankowe ent, IWin32Window oknoRodzica)
        {
            FrmXKontaBankoweDM frm = new FrmXKontaBankoweDM(sySlow, syKlucz, this, tryb, upr);
            return frm.Modyfikuj(ent, oknoRodzica);
        }

        internal void DopiszInt(XKontaBankowe ent) 
        {
            ent.Dopisz();
        }

        internal void ModyfikujInt(XKontaBankowe ent) 
        {
            ent.Modyfikuj();
        }

        internal void UsunInt(XKontaBankowe ent)
        {
            ent.Usun();
        }

        #endregion
    }
}
