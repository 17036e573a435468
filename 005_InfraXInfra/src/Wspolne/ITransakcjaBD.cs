using System;
using System.Data;

namespace Infra.XInfra.Wspolne
{
    /// <summary>
    /// Uproszczony interfejs do niektórych metod ITransaction
    /// <example>
    /// Przyk³adowe wykorzystanie
    /// using (ITransakcjaBD trans = BD.NowaTransakcja())
    /// {
    ///     trans.RozpocznijTransakcje();
    ///     trans.ZatwierdzPrzyDispose();
    /// }
    /// </example>
    /// </summary>
    public interface ITransakcjaBD : System.IDisposable
    {
        /// <summary>
        /// After this call, disposing commits instead of rolling back.
        /// </summary>
        void ZatwierdzPrzyDispose();
        /// <summary>
        /// True when this object started the transaction itself rather than joining one already
        /// open.
        /// </summary>
        bool CzyWlasnaTransakcja { get; }
    }

    /// <summary>
    /// Adapts the base transaction class to ITransakcjaBD; both members just forward to the base
    /// implementation.
    /// </summary>
    public class TransakcjaBDDostepBd : Infra.Bazy.TransakcjaDostepBd, ITransakcjaBD
    {
        #region Konstruktory

        /// <summary>
        /// Tworzy instancjê obiektu służ¹cego do obsługi transakcji w bazie danych
        /// </summary>
        /// <param name="baza">Baza danych, na której chcemy wykonywaæ transakcjê.</param>
        public TransakcjaBDDostepBd(Infra.Bazy.DostepBd baza)
            : base(baza)
        {
        }

        /// <summary>
        /// Tworzy instancjê obiektu służ¹cego do obsługi transakcji w bazie danych
        /// </summary>
        /// <param name="baza">Baza danych, na której chcemy wykonywaæ transakcjê.</param>
        /// <param name="iso">Poziom izolacji transakcji.</param>
        public TransakcjaBDDostepBd(Infra.Bazy.DostepBd baza, System.Data.IsolationLevel iso)
            : base(baza, iso)
        {
        }

        #endregion

        #region Metody interfejsu ITransakcjaBD

        void ITransakcjaBD.ZatwierdzPrzyDispose()
        {
            base.ZatwierdzPrzyDispose();
        }

        bool ITransakcjaBD.CzyWlasnaTransakcja => base.CzyWlasnaTransakcja;

        #endregion
    }
}
