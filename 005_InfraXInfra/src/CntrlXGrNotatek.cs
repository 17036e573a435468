using System.Windows.Forms;

using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.Formy;

namespace Infra.XInfra
{
    /// <summary>
    /// Grupy notatek
    /// </summary>
    [InfraExecutable( "Infra", "Grupy notatek" )]
    public class CntrlXGrNotatek
    {
        #region Inicjalizacja
        /// <summary>
        /// Uprawnienia użytkownika
        /// </summary>
        public Uprawnienia permissions = null;

        /// <summary>
        /// Konstruktor 
        /// </summary>
        public CntrlXGrNotatek( Uprawnienia upr )
        {
            // These permissions are passed to every window this controller opens.
            this.permissions = upr;
        }

        /// <summary>
        /// Funkcja zwraca nowy obiekt kontrolera grup notatek
        /// </summary>
        /// <param name="upr">Uprawnienia, z którymi kontroler będzie działał</param>
        public static CntrlXGrNotatek GetHandle( Uprawnienia upr )
        {
            return new CntrlXGrNotatek( upr );
        }
        #endregion

        #region Slownik

        /// <summary>
        /// Funkcja uruchamia okno słownika z parametrami do utworzenia.
        /// </summary>
        [InfraExecutable( "Infra", "Grupy notatek" )]
        public void PokazSlownik()
        {
            // With no parent window the dictionary opens modally over the active window.
            PokazSlownik( true, null );
        }

        /// <summary>
        /// Funkcja uruchamia okno słownika z parametrami do utworzenia.
        /// </summary>
        public void PokazSlownik( bool modal, System.Windows.Forms.IWin32Window oknoRodzica )
        {
            FrmXGrNotatek frm = new FrmXGrNotatek( permissions, this );
            // A modal window blocks until closed; a modeless one returns at once and its lifetime
            // then belongs to the form.
            if( modal )
            {
                frm.ShowDialog( oknoRodzica );
                frm.Dispose();
            }
            else
            {
                frm.Show( oknoRodzica );
            }
        }

        /// <summary>
        /// Funkcja powoduje wyświetlenie listy słownika pozwalając na zaznaczenie elementu.
        /// Wybrany element jest zwracany, lub null jeżeli wybór został anulowany.
        /// </summary>
        /// <param name="oknoRodzica">Okno rodzica modalnego od którego tworzona jest lista i zależne od niej inne okna.</param>
        /// <returns>Wybrana grupa notatek.</returns>
        public XGrNotatek Search( System.Windows.Forms.IWin32Window oknoRodzica )
        {
            FrmXGrNotatek frm = new FrmXGrNotatek( permissions, this );
            // Returns the chosen group, or null when the choice was cancelled.
            return frm.Szukaj( oknoRodzica );
        }
        #endregion

        #region wewnetrzne operacje na encjach
        /// <summary>
        /// Funkcja pobiera dane do zbioru danych.
        /// </summary>
        /// <param name="ds">Wypełniany zbiór danych.</param>
        internal void GetData( DSXGrNotatek ds )
        {
            // Clearing first stops DajWszystko from adding rows on top of the ones already loaded.
            ds.XGrNotatek.Clear();
            XGrNotatek.DajWszystko( ds );
        }

        /// <summary>
        /// Funkcja umożliwiająca utworzenie i wpisanie nowej grupy notatek.
        /// </summary>
        /// <param name="oknoRodzica">Okno dla którego będzie utworzone okno do wypełnienia danych.</param>
        internal XGrNotatek Dopisz( System.Windows.Forms.IWin32Window oknoRodzica )
        {
            FrmXGrNotatekDM frmDM = new FrmXGrNotatekDM( permissions, this );
            // The edit window collects the data and returns the new group; the save itself goes
            // through DopiszInt.
            return frmDM.Dopisz( oknoRodzica );
        }

        /// <summary>
        /// Funkcja umożliwiająca wpisanie grupy notatek na listę.
        /// </summary>
        /// <param name="ent">Grupa notatek, która ma być dopisana.</param>
        internal void DopiszInt( XGrNotatek ent )
        {
            // Saves directly with no dialog and is used by the edit window after it collects the
            // data.
            ent.Dopisz();
        }

        /// <summary>
        /// Funkcja modyfikująca wybraną grupę notatek.
        /// </summary>
        /// <param name="ent">Grupa notatek, która ma być modyfikowana.</param>
        /// <param name="oknoRodzica">Okno rodzica na rzecz którego zostanie utworzone okno do modyfikacji.</param>
        internal XGrNotatek UpdateWithDialog( XGrNotatek ent, System.Windows.Forms.IWin32Window oknoRodzica )
        {
            FrmXGrNotatekDM frmDM = new FrmXGrNotatekDM( permissions, this );
            // The edit window shows the given group and returns the changed one.
            return frmDM.Modyfikuj( ent, oknoRodzica );
        }

        /// <summary>
        /// Funkcja modyfikująca wybraną grupę notatek.
        /// </summary>
        /// <param name="ent">Grupa notatek, która ma być modyfikowana.</param>
        internal void UpdateInternal( XGrNotatek ent )
        {
            ent.Modyfikuj();
        }

        /// <summary>
        /// Funkcja usuwająca grupę notatek z listy.
        /// </summary>
        /// <param name="ent">Grupa notatek, która ma być usunięta.</param>
        internal void Usun( XGrNotatek ent )
        {
            // Deletes without asking; any confirmation is left to the calling window.
            ent.Usun();
        }
        #endregion

    }
}
