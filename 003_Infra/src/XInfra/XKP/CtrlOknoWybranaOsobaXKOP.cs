/*
 * Base for controls that open a window for the person chosen in an XKOP selection, where each
 * control is also an entry in a collection of window calls. The constructor takes the selection
 * context and the chosen person from a context control, and the window-call collection is read and
 * written through that context. WyborOsobXKOPKontekst is that context: it creates the selection
 * data set and a BindingSource bound to its XKOPWybraneOsoby table.
 */
using System.Windows.Forms;

namespace Infra.XInfra.XKP
{
    /// <summary>
    /// Klasa okna wyboru osoby XKOP
    /// </summary>
    public abstract class CtrlOknoWybranaOsobaXKOP : ICtrlOknoWybranaOsobaXKOP, IWywolanieOknaElementemKolekcji
    {
        #region atrybuty

        /// <summary>
        /// Both fields are set once, from the control given to the constructor; derived classes use
        /// them directly.
        /// </summary>
        protected IWyborOsobKontekst wyborosobKontekst = null;
        protected WybranaOsobaXKOP wybranaosobaXKOP = null;

        #endregion

        #region właściowści

        public abstract string IDElementKolekcji { get; }
        public abstract string OPISMENUElementKolekcji { get; }
        public IWyborOsobKontekst WyborOsobKontekst
        {
            get
            {
                return wyborosobKontekst;
            }
        }
        /// <summary>
        /// Goes through the shared context, so setting it changes the collection for every holder
        /// of the same context; a null context throws NullReferenceException here.
        /// </summary>
        public IWywolaniaOkienKolekcja WywolaniaOkienWyborOsob
        {
            get
            {
                return wyborosobKontekst.WywolaniaOkienWyborOsob;
            }
            set
            {
                wyborosobKontekst.WywolaniaOkienWyborOsob = value;
            }
        }

        public IWybranaOsobaXKOP WybranaOsoba
        {
            get
            {
                return wybranaosobaXKOP;
            }
        }

        #endregion

        #region metody

        /// <summary>
        /// Stores the references the control returns at this moment, so if that control later
        /// replaces its context or person, this object keeps the old ones.
        /// </summary>
        public CtrlOknoWybranaOsobaXKOP(
            ICtrlKontekstowaXKOP ref_ctrlkontekstowa
            )
        {
            wyborosobKontekst = ref_ctrlkontekstowa.WyborOsobKontekst;
            wybranaosobaXKOP = ref_ctrlkontekstowa.WybranaOsoba;
        }

        public abstract void OtwarcieOknaDoEdycji(Form oknowywolania);
        public abstract bool WczytanieDanychWybranejOsobyDataSet();

        #endregion
    }

    public class WyborOsobXKOPKontekst : IWyborOsobKontekst
    {
        #region atrybuty

        /// <summary>
        /// There is no setter, so each instance keeps XKOP.DefaultSymbolXNagObEw.
        /// </summary>
        private string symbolXNagObEw = XKOP.DefaultSymbolXNagObEw;
        private WYBOROSOBXKOPDataSet wyborosobDataSet = null;
        private System.Windows.Forms.BindingSource wyborosobBindingSource = null;
        private WywolaniaOkienKolekcjaWyborOsobXKOP wywolaniaokienWyborOsob = null;

        #endregion

        #region właściowści

        public string SymbolXNagObEw
        {
            get { return symbolXNagObEw; }
        }
        public IWYBOROSOBDataSet WyborOsobDataSet
        {
            get { return wyborosobDataSet; }
        }
        public System.Windows.Forms.BindingSource WyborOsobBindingSource
        {
            get { return wyborosobBindingSource; }
            set { wyborosobBindingSource = value; }
        }
        public IWywolaniaOkienKolekcja WywolaniaOkienWyborOsob
        {
            get { return wywolaniaokienWyborOsob; }
            // The as cast stores null when the value is not a WywolaniaOkienKolekcjaWyborOsobXKOP.
            set { wywolaniaokienWyborOsob = value as WywolaniaOkienKolekcjaWyborOsobXKOP; }
        }

        #endregion

        #region metody

        public WyborOsobXKOPKontekst()
        {
            wyborosobDataSet = new WYBOROSOBXKOPDataSet();
            wyborosobBindingSource = new System.Windows.Forms.BindingSource();
            // DataSource is set before DataMember, so the table name is resolved against this data
            // set and the source lists the rows of XKOPWybraneOsoby.
            wyborosobBindingSource.DataSource = wyborosobDataSet;
            wyborosobBindingSource.DataMember = wyborosobDataSet.XKOPWybraneOsoby.TableName;
        }

        #endregion
    }
}
