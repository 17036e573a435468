/*
 * Manages document sets that are tied to contract types, rates systems and contract codes.
 * PokazZestawyDokumentow opens FrmKPZDokU as a modal editor, but only after a permission check.
 * The two Szukaj overloads open the same form with preset filters and return the KPZDokU that the
 * form's own Szukaj yields. The form receives this controller and can call GetData and GetDataGrid
 * on it to fill its DSKPZDOKU dataset.
 */
using System;
using System.Windows.Forms;
using Infra;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.KP.Slowniki;
using Infra.Formy;

namespace Infra.KP.Kadry.KPZDOKU
{
    /// <summary>
    /// Kontroler do obsługi okna ZESTAWY_DOKUMENTOW
    /// </summary>
    [InfraExecutable("Infra", "Wzorce dokumentów")]
    public class CntrlKPZDokU
    {
        private Uprawnienia upr = null;
        /// <summary>
        /// The default category code is NKPDOK, and callers can replace it through the Kategoria
        /// property.
        /// </summary>
        private string kategoria = "NKPDOK";

        public string Kategoria
        {
            get { return kategoria; }
            set { kategoria = value; }
        }
        /// <summary>
        /// Konstruktor
        /// </summary>
        public CntrlKPZDokU(Uprawnienia upr)
        {
            this.upr = upr;
        }
        /// <summary>
        /// Tworzy nowy obiekt klasy i ustawia uprawnienia
        /// </summary>
        public static CntrlKPZDokU DajUchwyt(Uprawnienia upr)
        {
            return new CntrlKPZDokU(upr);
        }
        /// <summary>
        /// Pokazuje okno do definiowania zestawów dokumentów
        /// </summary>        
        [InfraExecutable("NKP", "Zestawy dokumentów do umowy")]
        [InfraPerm("KP", "DOK", "DEF")]
        public void PokazZestawyDokumentow()
        {
            // The check passes a fourth argument, ZESTAWY, that the InfraPerm attribute does not
            // list. If the check fails, the form is never created and the standard
            // missing-permission dialog appears instead.
            if (upr.CzyUprawniony("KP", "DOK", "DEF", "ZESTAWY"))
            {
                FrmKPZDokU frm = new FrmKPZDokU(upr, this);
                frm.ShowDialog();
            }
            else
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
        }
        /// <summary>
        /// Szuka wzorca dokumentów wg rodzaju umowy
        /// </summary>
        /// <param name="typUmowy">typ umowy</param>
        public KPZDokU Szukaj(string typUmowy, IWin32Window oknoRodzica)
        {
            // This overload presets only the contract type. The second overload also presets the
            // contract kind and the rates system before the search runs.
            FrmKPZDokU frm = new FrmKPZDokU(upr, this);
            frm.TypUmowy = typUmowy;
            return frm.Szukaj(oknoRodzica);
        }
        /// <summary>
        /// Szuka wzorca dokumentów wg rodzaju umowy
        /// </summary>
        public KPZDokU Szukaj(string typUmowy, string rodzajUmowy, string sysWynagr, IWin32Window oknoRodzica)
        {
            FrmKPZDokU frm = new FrmKPZDokU(upr, this);
            frm.TypUmowy = typUmowy;
            frm.RodzajUmowy = rodzajUmowy;
            frm.SysWynagr = sysWynagr;
            return frm.Szukaj(oknoRodzica);
        }
        /// <summary>
        /// Pobiera dane do słowników, wzorca dokumentów
        /// </summary>
        internal DSKPZDOKU GetData(DSKPZDOKU ds, string typUmowy)
        {
            ds.KPSlSysPl.Clear();
            ds.KPSlUmowy.Clear();

            // The placeholder row is added after the clear and before the real entries load. This
            // keeps a blank "(nieokreślone)" choice in the dictionary on every call.
            ds.KPSlSysPl.AddKPSlSysPlRow("", " ", "(nieokreślone)", "", "", 1, DateTime.Now, DateTime.Now, "", DateTime.Now);

            KPSlSysPl.DajWszystko(ds);

            // If the contract type is empty, KPSlUmowy stays empty after the clear.
            if (!String.IsNullOrEmpty(typUmowy))
            {
                KPSlUmowy.DajWszystkoTypUmowy(ds, typUmowy);
            }

            return ds;
        }
        /// <summary>
        /// Pobiera dane do tabeli głównej formularza
        /// </summary>
        /// <param name="kodUmowy">tylko dla rodz. U(umowa)</param>
        internal DSKPZDOKU GetDataGrid(DSKPZDOKU ds, string typUmowy, string sysWynagr, string kodUmowy)
        {
            ds.KPZDokU.Clear();

            // If any of the three filters is null or empty, the grid table is still cleared but
            // stays empty.
            if (!String.IsNullOrEmpty(sysWynagr) && !String.IsNullOrEmpty(kodUmowy) &&
                !String.IsNullOrEmpty(typUmowy))
            {
                KPZDokU.DajWszystkoKodUmowySysWynagrTypUmowy(ds, kodUmowy, sysWynagr, typUmowy);
            }

            return ds;
        }

        internal bool CzyIstniejeZestawDokumentow(string typUmowy, string rodzajUmowy, string sysWynagr)
        {
            return KPZDokU.CzyIsteniejeZestawDokumentow(typUmowy, rodzajUmowy, sysWynagr);
        }
    }
}
