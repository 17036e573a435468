/*
 * Implements IWyborOsobKontekst by creating one WYBOROKPEWOSDataSet, one BindingSource and one
 * WywolaniaOkienKolekcjaWyborOsobXKOP in the constructor. Every read then returns those same
 * instances, so all callers work on shared objects until a setter replaces one.
 */
using System.Windows.Forms;
using Infra.XInfra.XKP;

namespace Infra.XInfra.OKPEWOS
{
    /// <summary>
    /// Kontekst / Model wyboru osoby
    /// </summary>
    public class WyborOsobOKontekst : IWyborOsobKontekst
    {
        public string SymbolXNagObEw
        {
            get
            {
                return this.symbolXNagObEw;
            }
        }
        /// <summary>
        /// SymbolXNagObEw reads this field, so assigning to the field changes what the property
        /// returns. It starts as XKOP.DefaultSymbolXNagObEw.
        /// </summary>
        public string symbolXNagObEw = XKOP.DefaultSymbolXNagObEw;

        public IWYBOROSOBDataSet WyborOsobDataSet
        {
            get
            {
                return this.wyborosobDataSet;
            }
        }
        /// <summary>
        /// Returns the same instance as WyborOsobDataSet, typed as the concrete class.
        /// </summary>
        public WYBOROKPEWOSDataSet DataSet
        {
            get
            {
                return this.wyborosobDataSet;
            }
        }
        public BindingSource WyborOsobBindingSource
        {
            get
            {
                return this.wyborosobBindingSource;
            }
            set
            {
                this.wyborosobBindingSource = value;
            }
        }
        public IWywolaniaOkienKolekcja WywolaniaOkienWyborOsob 
        {
            get
            {
                return this.wywolaniaokienWyborOsob;
            }
            set
            {
                // The as-cast stores null when the value is not a
                // WywolaniaOkienKolekcjaWyborOsobXKOP, and the getter then returns null.
                this.wywolaniaokienWyborOsob = value as WywolaniaOkienKolekcjaWyborOsobXKOP;
            }
        }

        private WYBOROKPEWOSDataSet wyborosobDataSet = null;
        private BindingSource wyborosobBindingSource = null;
        private WywolaniaOkienKolekcjaWyborOsobXKOP wywolaniaokienWyborOsob = null;

        /// <summary>
        /// The three shared objects are created up front, so no getter returns null unless a setter
        /// has assigned one.
        /// </summary>
        public WyborOsobOKontekst(ICtrlKontekstowa ctrlkontekst)
        {
            this.wyborosobDataSet = new WYBOROKPEWOSDataSet();
            this.wyborosobBindingSource = new BindingSource();
            this.wywolaniaokienWyborOsob = new WywolaniaOkienKolekcjaWyborOsobXKOP();
        }
    }
}
