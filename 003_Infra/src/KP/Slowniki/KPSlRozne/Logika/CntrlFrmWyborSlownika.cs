/*
 * Opens the dictionary-selection form in one of two modes and handles the form's callbacks.
 * PokazSlownik and PokazEdycjeSlownikow open it in Edycja mode, where OK opens the chosen
 * dictionary in the CntrlFrmKPSlRozne editor and leaves the selection form open.
 * PokazWyborSlownika opens it in ReadOnly mode and returns the selected row only when the form
 * closes with OK. InicjalizujWidok and ObsluzZadanieOK take the form as an argument and branch on
 * its TrybPracy. Each entry point first checks the same KP/SLOWNIKI/ROZNE/WYBOR permission.
 */
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki.KPSlRozne.Widok;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Slowniki.KPSlRozne.Logika
{
    /// <summary>
    /// Kontroler modułu KP.Kadry.Slowniki.Podstawowe.DM
    /// </summary>
    [InfraExecutable("Infra", "KP słowniki różne")]
    [DbVersion(1, 43)]
    public class CntrlFrmWyborSlownika
    {
        /// <summary>
        /// Permissions used by every access check here and passed on to the editor controller this
        /// class creates.
        /// </summary>
        Uprawnienia upr;
        /// <summary>
        /// Dictionary logic handed to the editor controller, so the selection form and the editor
        /// share one instance.
        /// </summary>
        CntrlKPSlRozne logika;

        #region Konstruktory

        /// <summary>
        /// Builds its own CntrlKPSlRozne from the same permissions; use the two-argument
        /// constructor to share an existing one.
        /// </summary>
        public CntrlFrmWyborSlownika(Uprawnienia upr)
            : this(upr, new CntrlKPSlRozne(upr))
        {
        }

        public CntrlFrmWyborSlownika(Uprawnienia upr, CntrlKPSlRozne logika)
        {
            this.upr = upr;
            this.logika = logika;
        }

        /// <summary>
        /// Static factory, equivalent to the single-argument constructor.
        /// </summary>
        public static CntrlFrmWyborSlownika DajUchwyt(Uprawnienia upr)
        {
            return new CntrlFrmWyborSlownika(upr);
        }
        #endregion


        #region Akcje modułu
        /// <summary>
        /// Wejście do modułu
        /// </summary>
        [InfraExecutable("NKP", "Słowniki powiązane z osobą")]
        [InfraPerm("KP", "SLOWNIKI", "ROZNE")]
        public void PokazSlownik()
        {
            // Without permission the user only sees a dialog and nothing is thrown, whereas
            // PokazEdycjeSlownikow throws BrakUprawnienException for the same check.
            if (!upr.CzyUprawniony("KP", "SLOWNIKI", "ROZNE", "WYBOR"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();           
                return;
            }

            PokazEdycjeSlownikow();
        }

        /// <summary>
        /// Pokazuje widok wyboru słownika. Zwraca wybrany słownik (obiekt KPSlowniki) jeżeli któtąś operacją użytkownik wybrał słownik
        /// a null jeżeli zamknęl widok bez wyboru słownika, lub zażądał edycji słownika.
        /// </summary>
        /// <returns></returns>
        public KPSlowniki PokazWyborSlownika()
        {
            // Throws instead of returning null, so a caller can tell a missing permission apart
            // from a cancelled choice.
            if (!upr.CzyUprawniony("KP", "SLOWNIKI", "ROZNE", "WYBOR"))
            {
                throw new BrakUprawnienException();
            }
            KPSlowniki wynik = null;
            using (FrmWyborSlownika widok = new FrmWyborSlownika(this, TrybPracySlownikaEnum.ReadOnly))
            {
                DialogResult odp = widok.ShowDialog();
                // Any other result, such as Cancel or closing the window, leaves wynik null.
                if (odp == DialogResult.OK)
                {
                    // The selected row is read inside the using block, before the form is
                    // disposed.
                    wynik = widok.WybranyWiersz;
                }
            }
            return wynik;
        }

        /// <summary>
        /// Pokazuje widok wyboru słownika, gdzie obsługiwana jest edycja słownika. Metoda wykorzystywana przez DM oraz w metodzie pokazSlownik
        /// </summary>
        public void PokazEdycjeSlownikow()
        {
            if (!upr.CzyUprawniony("KP", "SLOWNIKI", "ROZNE", "WYBOR"))
            {
                throw new BrakUprawnienException();
            }
            using (FrmWyborSlownika widok = new FrmWyborSlownika(this, TrybPracySlownikaEnum.Edycja))
            {
                widok.ShowDialog();
            }
        }
        #endregion

        #region Operacje pomocnicze na modelu

        /// <summary>
        /// Inicjalizuje widok wyboru slownika na podstawie parametrów przekazanych w konstruktorze. Wywoływane z widoku.
        /// </summary>
        internal void InicjalizujWidok(FrmWyborSlownika widok)
        {
            // The dataset is filled before the mode switch, so it is loaded even when an
            // unsupported mode then throws.
            logika.DajKPSlownikiDoWyboru(widok.DSKPSlowniki);

            switch (widok.TrybPracy)
            {
                case TrybPracySlownikaEnum.Edycja:
                    widok.TekstPrzyciskuOK = "&Edytuj";
                    widok.TekstPrzyciskuAnuluj = "&Zamknij";
                    break;
                case TrybPracySlownikaEnum.ReadOnly:
                    widok.ShowInTaskbar = false;
                    break;
                default:
                    throw new ArgumentException("Niepoprawny tyb pracy. Obsługiwane są wyłącznie: "
                         + TrybPracySlownikaEnum.Edycja.ToString() + ", " + TrybPracySlownikaEnum.ReadOnly.ToString());
            }
        }

        internal void ObsluzZadanieOK(FrmWyborSlownika widok)
        {

            switch (widok.TrybPracy)
            {
                // The editor is opened with this form as owner; nothing closes the selection form,
                // so after editing the user returns to the list.
                case TrybPracySlownikaEnum.Edycja:
                {
                    CntrlFrmKPSlRozne cntrl = new CntrlFrmKPSlRozne(upr, logika);
                    cntrl.PokazSlownik(widok.WybranyWiersz.symbSlow, widok);
                    break;
                }

                case TrybPracySlownikaEnum.ReadOnly:
                    // Setting DialogResult before Close makes ShowDialog in PokazWyborSlownika
                    // return OK, which is what lets it return WybranyWiersz.
                    widok.DialogResult = DialogResult.OK;
                    widok.Close();
                    break;
                default:
                    throw new ArgumentException("Niepoprawny tyb pracy. Obsługiwane są wyłącznie: "
                         + TrybPracySlownikaEnum.Edycja.ToString() + ", " + TrybPracySlownikaEnum.ReadOnly.ToString());
            }
        }

        /// <summary>
        /// Slowniki, ktore wpisane wycinkowo, maja znak zapytania nie diostepne sa do wyboru, przyciskiem OK .
        /// </summary>
        /// <param name="symbSlow"></param>
        /// <returns></returns>
        internal bool CzySymbolSlownikaMoznaWybrac(string symbSlow)
        {
            // For example, "A?" gives false and "A1" gives true; a null symbol throws
            // NullReferenceException.
            return (!symbSlow.Contains("?"));
        }

        #endregion
    }
}
