/*
 * Holds the state for an operator-selection context: a symbol preset from
 * XKOP.DefaultSymbolXNagObEw, plus a data set, binding source and window-invocation collection,
 * each created fresh in the constructor. The symbol and data set can only be read, while the
 * binding source and collection can be replaced through their setters.
 */
using System.Windows.Forms;
using Infra.XInfra.XKP;

namespace Infra.KP.Kontekst.WyborOsobA
{
    public class WyborOsobAKontekst : IWyborOsobKontekst
    {
        private string symbolXNagObEw = XKOP.DefaultSymbolXNagObEw;
        public string SymbolXNagObEw
        {get{return this.symbolXNagObEw;}}        

        private WYBOROSOBXKOPDataSet wyborosobDataSet = null;
        public  IWYBOROSOBDataSet WyborOsobDataSet
        { get { return this.wyborosobDataSet; } }

        private BindingSource wyborosobBindingSource = null;
        public BindingSource WyborOsobBindingSource
        {
            get { return this.wyborosobBindingSource; }
            set { this.wyborosobBindingSource = value; }
        }

        private WywolaniaOkienKolekcjaWyborOsobXKOP wywolaniaokienWyborOsob = null;
        public IWywolaniaOkienKolekcja WywolaniaOkienWyborOsob
        {
            get { return this.wywolaniaokienWyborOsob; }
            // The as-cast means that assigning any IWywolaniaOkienKolekcja that is not a
            // WywolaniaOkienKolekcjaWyborOsobXKOP silently stores null, and the getter then
            // returns null.
            set { this.wywolaniaokienWyborOsob = value as WywolaniaOkienKolekcjaWyborOsobXKOP; }
        }

        public WyborOsobAKontekst(ICtrlKontekstowa ctrlkontekst)
        {
            this.wyborosobDataSet = new WYBOROSOBXKOPDataSet();
            this.wyborosobBindingSource = new BindingSource();
            this.wywolaniaokienWyborOsob = new WywolaniaOkienKolekcjaWyborOsobXKOP();
        }
    }
}
