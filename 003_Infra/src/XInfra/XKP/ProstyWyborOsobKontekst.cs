/*
 * Implements IWyborOsobKontekst while keeping only the symbol and the window-call collection. The
 * data set and BindingSource getters build new objects on every call.
 */
using System.Windows.Forms;
using Infra.XInfra.XKP;

namespace Infra.XInfra.XKP
{
    public class ProstyWyborOsobKontekst : IWyborOsobKontekst
    {
        /// <summary>
        /// Starts as an empty ProstyWywolaniaOkienKolekcja. The setter can replace it with any
        /// implementation, including null.
        /// </summary>
        private IWywolaniaOkienKolekcja kolekcja = new ProstyWywolaniaOkienKolekcja();
        public ProstyWyborOsobKontekst(string symbolXNagObEw)
        {
            this.symbolXNagObEw = symbolXNagObEw;
        }
        #region IWyborOsobKontekst Members

        private string symbolXNagObEw = null;

        public string SymbolXNagObEw
        {
            get { return this.symbolXNagObEw; }
        }

        public IWYBOROSOBDataSet WyborOsobDataSet
        {
            get { return new global::Infra.XInfra.XKP.WyborOsobXKOP.DSProstyWyborOsob(); }
        }

        /// <summary>
        /// A new BindingSource is returned on every read, so configuration applied to one result is
        /// not kept by this context.
        /// </summary>
        public BindingSource WyborOsobBindingSource
        {
            get { return new BindingSource(); }
        }

        public IWywolaniaOkienKolekcja WywolaniaOkienWyborOsob
        {
            get { return this.kolekcja; ; }
            set { this.kolekcja = value; }
        }
        #endregion
    }
}
