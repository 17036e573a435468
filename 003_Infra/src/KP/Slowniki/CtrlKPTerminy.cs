/*
 * Controller for the KP deadline dictionary. It holds a KPTERMINYDataSet, refills it through
 * KPTerminy.DajWszystko, opens the list window (SlTerminy) and the add window (SlTerminyDopisz),
 * and wraps the insert and delete of single KPTerminy records in a database transaction. Instances
 * come only from DajUchwyt, because the constructor is private. Each public entry point first sets
 * RodzajTerminu and reloads, then opens the window. The chosen kind's Symbol is copied into new
 * records.
 */
using System;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.Bezpieczenstwo;
using Infra.Bazy;
using Infra.Formy;

namespace Infra.KP.Slowniki
{
    [InitDb]
    public class CtrlKPTerminy : WywolaniePozycjiInfraMenu<IObslugaWywolaniaInfraMenu>
    {
        /// <summary>
        /// Static, so it is shared by every instance. SetBaza must have been called before
        /// ZapisanieDanychDoBazy or WywolanieSLTERMINY_KPTerminy_Usun runs, since both use it
        /// directly.
        /// </summary>
        static DostepBd baza = null;
        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;            
        }

        KPTERMINYDataSet dataset = null;
        public KPTERMINYDataSet KPTERMINYDataSet
        {
            get { return dataset; }
            set { dataset = value; }
        }

        /// <summary>
        /// Starts as Niewypelniony, which UstawTerminyKPWszystkieRodzaje sets again. Its Symbol
        /// becomes the akcjaTermin of records created in WywolanieOknoDopisywanie.
        /// </summary>
        RodzajTerminuKP rodzajTerminu = RodzajTerminuKP.Niewypelniony;
        /// <summary>
        /// Created on the first add and reused for later adds.
        /// </summary>
        SlTerminyDopisz oknoTerminyDopisz = null;

        public RodzajTerminuKP RodzajTerminu
        {
            get { return rodzajTerminu; }
        }
        
        CtrlKPTerminy(Uprawnienia par_uprawnienia)
            : base(par_uprawnienia)
        {
        }

        /// <summary>
        /// Returns null only if InicjowanieObiektow fails. As shown, that method always returns
        /// true.
        /// </summary>
        static public CtrlKPTerminy DajUchwyt(Uprawnienia par_uprawnienia)
            {
             CtrlKPTerminy temp = new CtrlKPTerminy(par_uprawnienia);
                if (temp.InicjowanieObiektow())
                   return temp;
                return null;
        }

        bool InicjowanieObiektow()
        {
            dataset = new KPTERMINYDataSet();
            // The computed index pads AkcjaTermin to ten characters and appends Termin, the same
            // form as KPTerminy.AkcjaTerminIndex. For example, action 'W' with term 3 gives 'W',
            // nine spaces and '3'.
            dataset.KPTerminy._AkcjaTerminIndexColumn.Expression = "Substring(AkcjaTermin+'          ',1,10)+Convert(Termin,'System.String')";

            return true;
        } // InicjowanieObiektow 

        public void UstawTerminyKPWyplata()
        {
            rodzajTerminu = RodzajTerminuKP.Wyplata;
            // The load itself reads every row of the table. The kind only reaches other code
            // through RodzajTerminu and through new records.
            WczytanieDanychKPTerminyDataSet();
        }
        public void UstawTerminyKPWszystkieRodzaje()
        {
            rodzajTerminu = RodzajTerminuKP.Niewypelniony;
            WczytanieDanychKPTerminyDataSet();
        }
        public void WywolanieTerminyKPWszystkieRodzaje(IWin32Window oknoRodzica)
        {
            UstawTerminyKPWszystkieRodzaje();
            WywolanieObslugiKPTerminy(oknoRodzica);
        }
        public void WywolanieTerminyKPWyplata(IWin32Window oknoRodzica)
        {
            UstawTerminyKPWyplata();
            WywolanieObslugiKPTerminy(oknoRodzica);
        }

        void WywolanieObslugiKPTerminy(IWin32Window oknoRodzica)
        {
            // The list window is built once and then reused. Right after it is built the data is
            // loaded again, so the first open through the public entry points reads the table
            // twice.
            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = SlTerminy.InitSlTerminy(this);
                WczytanieDanychKPTerminyDataSet();
            }
            // A window that is already visible is brought to the front instead of being opened
            // again.
            if (ObslugaWywolaniaInfraMenu.Visible)
            {
                ObslugaWywolaniaInfraMenu.Activate();
            }
            else
            {
                ObslugaWywolaniaInfraMenu.WywolanieInfraMenu(oknoRodzica);
            }
        }

        public void WczytanieDanychKPTerminyDataSet()
        {
            // Returns without loading only when no dataset exists. InicjowanieObiektow creates one
            // when the controller is made.
            if (dataset == null) return;
            dataset.CzyszczeniePrzedWczytaniemDanych();
            try
            {
                // Any load failure is shown to the user here, leaving the dataset cleared but empty
                // rather than stopping the caller.
                dataset = (KPTERMINYDataSet)KPTerminy.DajWszystko(dataset);
            }
                catch (Exception ex)
               {
                    MessageBox.Show(ex.Message);
                }
        }

        public KPTerminy WywolanieOknoDopisywanie(IWin32Window oknoRodzica)
        {
            KPTerminy kpsl = new KPTerminy();
            // The new record takes the current kind's symbol. termin stays 0, because Dopisz
            // assigns it in the database.
            kpsl.akcjaTermin = rodzajTerminu.Symbol;

            if (oknoTerminyDopisz == null) oknoTerminyDopisz = new SlTerminyDopisz(this);
            return oknoTerminyDopisz.OtworzDoEdycji(kpsl, TrybPracyDopiszModyfikujEnum.dopisz, oknoRodzica);
        }

        public void ZapamietanieDanychDataSet(KPTerminy kpterminy)
        {
            // Changes only the in-memory row. Nothing is written to the database here.
            KPTERMINYDataSet.KPTerminy.AktualizujRekord(kpterminy);
        }

        /// <summary>
        /// Stamps the current time and, when known, the operator login, then inserts the record
        /// inside a transaction. Any exception closes the transaction with false and returns false
        /// instead of reaching the caller.
        /// </summary>
        public bool ZapisanieDanychDoBazy(KPTerminy kpsl)
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();

            try
            {
                kpsl.dataCzas = DateTime.Now;
                if (UprawnieniaOperatora != null)
                    kpsl.oper = UprawnieniaOperatora.Login;
                kpsl.Dopisz();
            }
            catch (Exception)
            {
                // The transaction is closed before the connection, in the same order as on
                // success.
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;

        }
        /// <summary>
        /// Deletes the database row first, then removes it from the dataset. Both steps are inside
        /// the try, so a failure in either one closes the transaction with false.
        /// </summary>
        public bool WywolanieSLTERMINY_KPTerminy_Usun(KPTerminy kpsl, Form oknowywolujace)
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();

            try
            {
                kpsl.Usun();
                dataset.KPTerminy.UsunZapisSlownika(kpsl.akcjaTermin, kpsl.termin);
            }
            catch (Exception)
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }
    }
}
