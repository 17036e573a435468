/*
 * Serves as a context built from a single symbol: the constructor stores it, SymbolXNagObEw
 * returns it, and WyborOsobKontekst passes it to a new ProstyWyborOsobKontekst. The class
 * implements ICtrlKontekstowaXKOP, ICtrlKontekstowa and ICtrlWyborOsobXKOP. WyborOsobKontekst and
 * WybranaOsoba build a new object on each read instead of caching one.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Infra.XInfra.XKP
{
    public class KontekstXKOP : ICtrlKontekstowaXKOP, ICtrlKontekstowa, ICtrlWyborOsobXKOP
    {
        /// <summary>
        /// Only the constructor sets this field, so every context built from this instance carries
        /// the same symbol. A null argument is stored and handed on as is.
        /// </summary>
        private string symbolXNagObEw = null;
        /// <summary>
        /// Konstruktor kontekstu.
        /// </summary>
        /// <param name="symbolXNagObEw">Symbol nagłowków oceny estetyki</param>
        public KontekstXKOP(string symbolXNagObEw)
        {
            this.symbolXNagObEw = symbolXNagObEw;
        }   

        public System.Data.DataSet DataSetKontekstowej
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public Infra.XInfra.XKP.IWyborOsobKontekst WyborOsobKontekst
        {
            get
            {
                // Each read creates a fresh ProstyWyborOsobKontekst. A collection assigned to
                // WywolaniaOkienWyborOsob on one result is therefore absent from the next result
                // of this property.
                return new ProstyWyborOsobKontekst(this.symbolXNagObEw);
            }
        }

        public Infra.Bezpieczenstwo.Uprawnienia UprawnieniaOperatora
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public System.Windows.Forms.Form OknoWlasciciela
        {
            get
            {
                throw new NotImplementedException();
            }
        }
              
        public string SymbolXNagObEw 
        { 
            get 
            { 
                return this.symbolXNagObEw; 
            } 
        }

        public IWYBOROSOBDataSet WyborOsobDataSet
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public WybranaOsobaXKOP WybranaOsoba
        {
            get
            {
                // Each read yields a new WybranaOsobaXKOP, so two reads never return the same
                // object, and changes made through one are not seen through the other.
                return new WybranaOsobaXKOP();
            }
        }

        public Infra.XInfra.XNagObEw XKPNagObEw
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public Infra.XInfra.XFirmaCechy XKPFirmaCechy
        {
            get
            {
                throw new NotImplementedException();
            }
        }
      
        public void WczytanieDanychWYBOROSOBDataSet()
        {
            throw new NotImplementedException();
        }

        public void WczytanieNrEwidWYBOROSOBDataSet(int nrewid)
        {
            throw new NotImplementedException();
        }
    }
}
