/*
 * Opens the dialogs for listing, searching and adding organisational-structure models, and runs
 * the data calls behind them. Every form built here receives the stored Uprawnienia and this
 * controller. Adding a model shows FrmXSOWykazD modally. If that dialog produced both a list entry
 * and a module link, the definition editor then opens through CntrlXSODef.
 */
using System.Windows.Forms;

using Infra.Formy;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
    [InfraExecutable("Infra", "Modele struktury organizacyjnej")]
    [DbVersion(1, 23)]
    public class CntrlXSOWykaz
    {
        /// <summary>
        /// Rights object given at construction. It is passed to every form and controller created
        /// here, and DodajWykaz uses it for database access.
        /// </summary>
        private Uprawnienia upr = null;

        public CntrlXSOWykaz(Uprawnienia upr)
        {
            this.upr = upr;
        }
        /// <summary>
        /// Metoda ma za zadanie tylko i wyłącznie sporządzić nowy kontroler. W żadnym wypadku nie może ona robić nic innego.
        /// Wywoływana m.in. w kontrolerze menu
        /// </summary>
        /// <param name="upr"></param>
        /// <returns></returns>
        public static CntrlXSOWykaz DajUchwyt(Uprawnienia upr)
        {
            return new CntrlXSOWykaz(upr);
        }

        [InfraExecutable("Infra", "Wykaz wszystkich struktur organizacyjnych")]
        public void PokazWykazWszystkich()
        {
            FrmXSOWykaz f = new FrmXSOWykaz(upr, this, CntrlXOkresy.okresFirmy);
            f.ShowDialog();
        }

        internal XSOWykaz DodajModel(string symbolModulu, bool showInTaskbar, IWin32Window oknoRodzica)
        {
            FrmXSOWykazD f = new FrmXSOWykazD(upr, this, symbolModulu);
            f.ShowInTaskbar = showInTaskbar;
            f.ShowDialog(oknoRodzica);
            // Both results are read after the modal dialog closes. The definition editor opens
            // only when both are non-null, but the XSOWykaz is returned even when the link is
            // null.
            XSOWykaz z = f.DodanyWykaz;
            XSOUser u = f.DodanyUser;
            //API dodawania modelu powinno utworzyc powiązanie z modułem
            if (z != null && u != null)
            {
                CntrlXSODef xd = CntrlXSODef.DajUchwyt(upr);
                xd.ModyfikujDefinicje(z, showInTaskbar, oknoRodzica);
            }
            return z;
        }

        public XSOWykaz Szukaj(IWin32Window oknoRodzica)
        {
            FrmXSOWykaz f = new FrmXSOWykaz(upr, this, CntrlXOkresy.okresFirmy);
            return f.Szukaj(oknoRodzica);
        }

        public int[] DajNumeryDefinicjiDlaModeliZSegmentami(string modul, int okresO, params string[] symboleSegmentow)
        {
            return XSOWykaz.DajNumeryDefinicjiDlaModeliZSegmentami(okresO, modul, symboleSegmentow);
        }

        internal void GetData(System.Data.DataSet ds, int okresO)
        {
            // Existing rows are cleared first, so repeated refreshes into the same DataSet do not
            // pile up rows.
            ds.Clear();
            XSOWykaz.DajWszystkoStatusSlownie(okresO, ds);
        }

        internal bool DodajWykaz(XSOWykaz wykaz, XSOUser user)
        {
            bool wynik = false;

            Infra.Bazy.DostepBd baza = upr.DajDostepBd();
            baza.OtworzPolaczenie();
            try
            {
                // The list entry and its module link are written in one transaction. Any exception
                // rolls both back and turns into a false result instead of propagating, and the
                // connection is closed in every case.
                baza.OtworzTransakcje();
                wykaz.Dopisz();
                user.Dopisz();
                baza.ZamknijTransakcje(true);
                wynik = true;
            }
            catch
            {
                baza.ZamknijTransakcje(false);
            }
            finally
            {
                baza.ZamknijPolaczenie();
            }
            return wynik;
        }


        internal string DajNazweFirmy()
        {
            // This text is returned only when no default company attributes are found. Otherwise
            // the short company name is returned, and it may itself be null.
            string wynik = "Nie zdefiniowano nazwy firmy";

            XFirmaCechy cechyFirmy = Infra.XInfra.DaneFirmy.CntrlDaneFirmy.DajDomyslneXFirmaCechy();
            if (cechyFirmy != null)
            {
                wynik = cechyFirmy.naSkrFirmy;
            }
            return wynik;
        }

        // Przenosi do kontrolera powiązań okno z listą modułów używajacych wybrany model
        internal void PokazModulyUzytkujace(int nrDef, int okresO, IWin32Window oknoNadrzedne)
        {
            CntrlXSOUser cUser = CntrlXSOUser.DajUchwyt(upr);
            cUser.PokazModulyUzytkujace(nrDef, okresO, oknoNadrzedne);
        }

    }
}
