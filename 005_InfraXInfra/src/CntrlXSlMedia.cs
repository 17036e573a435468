using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;


namespace Infra.XInfra
    {
    /// <summary>
    /// Sterownik obiektu X Słownik Media.
    /// </summary>
    public class CntrlXSlMedia
        {
        Uprawnienia upr = null;

        /// <summary>
        /// Tworzy nowy obiekt sterownika X Słownik Media. W konstruktorze
        /// jawnie ustalany jest poziom uprawnień dostępu przez obiekt
        /// sterownika.
        /// </summary>
        /// <param name="upr">Deklaracja poziomu uprawnień dostępu do metod
        /// sterownika i reprezentowanych przezeń danych.
        /// </param>
        public CntrlXSlMedia(Uprawnienia upr)
            {
            // The permissions are stored as given and passed on to every window this controller
            // opens.
            this.upr = upr;
            }

        /// <summary>
        /// Tworzy wystąpienie obiektu sterownika X Słownik Media w sposób
        /// instancyjnie bezpieczny.
        /// </summary>
        /// <param name="upr">Deklaracja poziomu uprawnień dostępu do metod
        /// sterownika i reprezentowanych przezeń danych.
        /// </param>
        public static CntrlXSlMedia DajUchwyt(Uprawnienia upr)
            {
            // Each call returns a new controller, so no state is shared between callers.
            return new CntrlXSlMedia(upr);
            }

        /// <summary>
        /// Pokazuje okno okno modalne standardowego słownika
        /// </summary>
        /// <param name="oknoRodzica">Okno bezpośrednio nadrzędne dla
        /// modalnego okna standardowego słownika.</param>
        public void PokazSlownik(IWin32Window oknoRodzica)
            {
            PokazSlownik(true, oknoRodzica);
            }

        /// <summary>
        /// Pokazuje okno okno modalne lub niemodalne standardowego słownika
        /// </summary>
        /// <remarks>
        /// 
        /// <para>
        /// Przykład użycia <c>modal</c>.
        /// </para>
        /// 
        /// <para>
        /// Jeżeli okno standardowego słownika jest wyświetlane jako modalne, to
        /// nie mogą zostać otworzone żadne inne okna aplikacji, dopóki okno 
        /// słownika nie zostanie zamknięte.
        /// </para>
        /// 
        /// <para>
        /// Jeżeli okno standardowego słownika jest wyświetlane jako niemodalne, 
        /// to okna dowolnej aplikacji, w tym okno wydruków, pozostaną 
        /// otwarte po wywołaniu metody PokazSlownik i pozostaną aktywne.
        /// </para> 
        /// 
        /// </remarks>
        /// <param name="modal">Deklaracja okna słownika jako
        /// <c>modal</c> lub <c>niemodal</c>.
        /// </param>
        /// <param name="oknoRodzica">Okno bezpośrednio nadrzędne dla
        /// modalnego lub niemodalnego okna standardowego słownika.
        /// </param>
        public void PokazSlownik(Boolean modal, IWin32Window oknoRodzica)
            {
            // Every call builds a new window, so two calls give two separate dictionary windows.
            // The form gets the permissions and this controller so it can call back for search,
            // add, edit and delete.
            FrmXSlMedia ufrm = new FrmXSlMedia(upr, this);
            if (modal)
                {
                // ShowDialog blocks until the user closes the window, and the other windows of the
                // application stay inactive until then.
                ufrm.ShowDialog(oknoRodzica);
                }
            else
                {
                // Show returns at once and the window stays open alongside the caller.
                ufrm.Show(oknoRodzica);
                }
            }

        /// <summary>
        /// Szukaj w obrębie X Słownik Media. Zwraca wskazany wiersz obiektu X Słownik Media.
        /// </summary>
        /// <param name="oknoRodzica">Okno, będące oknem właścicielem okna wyszukiwań.</param>
        public XSlMedia Szukaj(IWin32Window oknoRodzica)
            {
            // Searching uses its own fresh window, so it never depends on a dictionary window
            // already being open. The entry returned is whatever that window hands back.
            FrmXSlMedia ufrm = new FrmXSlMedia(upr, this);
            return ufrm.Szukaj(oknoRodzica);
            }

        /// <summary>
        /// Dodaje nowy wiersz w operacji Dodaj
        /// </summary>
        /// <param name="oknoRodzica">Okno właściciel dla wyświetlanego okna.</param>
        internal XSlMedia Dodaj(IWin32Window oknoRodzica)
            {
            // Adding and editing use the separate edit window, which gets this controller so it
            // can call DodajInt or ModyfikujInt to store the entry.
            FrmXSlMediaDM ufrmDM = new FrmXSlMediaDM(upr, this);
            return ufrmDM.Dodaj(oknoRodzica);
            }

        /// <summary>
        /// Modyfikuje wybrany wiersz w operacji Zmodyfikuj.
        /// </summary>
        /// <param name="ent">Reprezentacja modyfikowanego wiersza</param>
        /// <param name="oknoRodzica">Okno właściciel dla wyświetlanego okna.</param>
        internal XSlMedia Modyfikuj(XSlMedia ent, IWin32Window oknoRodzica)
            {
            FrmXSlMediaDM ufrmDM = new FrmXSlMediaDM(upr, this);
            return ufrmDM.Modyfikuj(ent, oknoRodzica);
            }

        /// <summary>
        /// Metoda realizuje operację Dodaj.
        /// </summary>
        /// <param name="ent">Reprezentacja wiersza obiektu</param>
        internal void DodajInt(XSlMedia ent)
            {
            ent.Dopisz();
            }

        /// <summary>
        /// Metoda realizuje operację Modyfikuj.
        /// </summary>
        /// <param name="ent">Reprezentacja wiersza obiektu</param>
        internal void ModyfikujInt(XSlMedia ent)
            {
            ent.Modyfikuj();
            }

        /// <summary>
        /// Metoda realizuje usuwa wiersza obiektu
        /// </summary>
        /// <param name="ent">Reprezentacja wiersza obiektu</param>
        internal void Usun(XSlMedia ent)
            {
            ent.Usun();
            }

        /// <summary>
        /// Odświerza zawartosc wiersza obiektu
        /// </summary>
        /// <param name="ds">DataSet z obiektem</param>
        internal DSXSlMedia GetData(DSXSlMedia ds)
            {
            // Clear the table first so the reload replaces the rows instead of appending to them.
            // The same data set that was passed in is filled and returned, so callers holding it
            // see the new rows.
            ds.XSlMedia.Clear();
            XSlMedia.DajWszystko(ds);
            return ds;
            }

        }
    }
