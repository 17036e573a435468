/*
 * Holds the data objects that a person-selection window uses for the OPERWOS variant. The
 * constructor creates a new typed data set, binding source and window-call collection. The
 * dictionary symbol is a public field that defaults to XKOP.DefaultSymbolXNagObEw and is read
 * through SymbolXNagObEw.
 */
using Infra.Formy;
using Infra.XInfra.XKP.XKOPEWOS;
using Infra.XInfra.XKP;
using System.Windows.Forms;
using System.Data;
using Infra.KP.Kontekst;

namespace Infra.XInfra.OPERWOS
{
    /// <summary>
    /// Kontekst strony/panelu operacyjnego służący do pracy z kontrolkami komponentu XKP
    /// </summary>
    public class WyborOsobOPERWOSKontekst : IWyborOsobKontekst
    {

        /// <inheritdoc/>
        public string SymbolXNagObEw
        {
            get { return symbolXNagObEw; }
        }
        /// <summary>
        /// This field is public and writable, while the property is read-only.
        /// </summary>
        public string symbolXNagObEw = XKOP.DefaultSymbolXNagObEw;

        /// <inheritdoc/>
        public IWYBOROSOBDataSet WyborOsobDataSet
        {
            // Returns the same object as DataSet, typed through the interface.
            get { return wyborosobDataSet; }
        }

        private WYBOROPERWOSDataSet wyborosobDataSet = null;

        /// <inheritdoc/>
        public WYBOROPERWOSDataSet DataSet
        {
            get { return wyborosobDataSet; }
        }

        private BindingSource wyborosobBindingSource = null;

        /// <inheritdoc/>
        public BindingSource WyborOsobBindingSource
        {
            get { return wyborosobBindingSource; }
            set { wyborosobBindingSource = value; }
        }

        private WywolaniaOkienKolekcjaWyborOsobXKOP wywolaniaokienWyborOsob = null;

        /// <inheritdoc/>
        public IWywolaniaOkienKolekcja WywolaniaOkienWyborOsob
        {
            get { return wywolaniaokienWyborOsob; }
            // The value is kept only if it is a WywolaniaOkienKolekcjaWyborOsobXKOP; any other
            // type stores null.
            set { wywolaniaokienWyborOsob = value as WywolaniaOkienKolekcjaWyborOsobXKOP; }
        }

        /// <summary>
        /// Konstruktor standardowy
        /// </summary>
        /// <param name="ctrlkontekst">Interfejs kontrolera kontekstowego dostępny w tworzonym kontekście</param>
        public WyborOsobOPERWOSKontekst(ICtrlKontekstowa ctrlkontekst)
        {
            // Each context gets its own new data set, binding source and collection.
            wyborosobDataSet = new WYBOROPERWOSDataSet();
            wyborosobBindingSource = new BindingSource();
            wywolaniaokienWyborOsob = new WywolaniaOkienKolekcjaWyborOsobXKOP();
        }

    }
}
