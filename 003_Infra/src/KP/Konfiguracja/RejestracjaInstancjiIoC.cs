/*
 * Builds an object source that maps the KP module's data-access and logic interfaces to factory
 * delegates, then publishes it to the IoC container under the key "NKP". Data-access classes are
 * built around the DostepBd taken from the permissions object. Logic controllers receive the
 * permissions object itself. These interfaces can be resolved from that source only after
 * SetUprawnienia has run.
 */
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Testy;
using Infra.Testy.ZrodlaObiektow;
using Infra.Formy;

using Infra.KP.Wspolne.DostepDoDanych;
using Infra.KP.Wspolne.Logika;
using Infra.XInfra.Wspolne;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.KP.Kadry.KPEKP.DostepDoDanych;
using Infra.KP.Kadry.KPZATR.DostepDoDanych;

using Infra.KP.Import.EInfra.DostepDoDanych;
using Infra.KP.Import.EInfra.Logika;
using Infra.KP.Slowniki.KPTPowEKPLp.Logika;
using Infra.XInfra.XKP.Wspolne.DostepDoDanych;
namespace Infra.KP.Konfiguracja {
    /// <summary>
    /// Rejestracja wybranych instancji usług.
    /// </summary>
    [InitUpr]
    public class RejestracjaInstancjiIoC {
        /// <summary>
        /// Ustawienie uprawnień na obiekty poniżej.
        /// </summary>
        /// <param name="upr1">Informacje o uprawnieniach.</param>
        public static void SetUprawnienia(Uprawnienia upr1) {
            // The database access is read once here, and every data-access lambda below captures
            // this same DostepBd instance.
            DostepBd baza = upr1.DajDostepBd();
            TworzaceZrodloObiektow zrodlo = new TworzaceZrodloObiektow();
            #region DostepDoDanych
            // Each registration stores a lambda rather than an object, so an implementation is
            // constructed only when the source invokes the delegate.
            zrodlo.RejestrujTyp<IKPWspolneDane>(() => new KPWspolneDane(baza));
            zrodlo.RejestrujTyp<IDaneHarmonogramy>(() => new DaneHarmonogramy(baza));
            zrodlo.RejestrujTyp<IDaneAbsencje>(() => new DaneAbsencje(baza));
            zrodlo.RejestrujTyp<IDaneZatrudnienie>(() => new DaneZatrudnienie(baza));
            zrodlo.RejestrujTyp<IEInfraDane>(() => new EInfraDane(baza));
            // Transactions are exposed through the same DostepBd as the data classes, so work done
            // through them shares that database access.
            zrodlo.RejestrujTyp<ITransakcjaBD>(() => new TransakcjaBDDostepBd(baza));
            zrodlo.RejestrujTyp<IDaneWspolne>(() => new DaneWspolne(baza));
            #endregion
            #region Logika
            // Logic controllers get the whole permissions object, so they can read the database
            // and the user's rights themselves.
            zrodlo.RejestrujTyp<ICntrlKPWspolne>(() => new CntrlKPWspolne(upr1));
            zrodlo.RejestrujTyp<ICntrlHarmonogramy>(() => new CntrlHarmonogramy(upr1));
            zrodlo.RejestrujTyp<ICntrlAbsencje>(() => new CntrlAbsencje(upr1));
            zrodlo.RejestrujTyp<ICntrlZatrudnienie>(() => new CntrlZatrudnienie(upr1));
            zrodlo.RejestrujTyp<ICntrlEInfra>(() => new CntrlEInfra(upr1));
            zrodlo.RejestrujTyp<ICntrlKPTPowEKPLp>(() => new CntrlKPTPowEKPLp(upr1));
            // This registration uses fully qualified names, and its implementation comes from the
            // XInfra namespace rather than KP.
            zrodlo.RejestrujTyp<Infra.XInfra.ICntrlXSlowOperator>(() => new Infra.XInfra.CntrlXSlowOperator(upr1));
            #endregion
            // The source is registered under the name "NKP", and consumers must ask the container
            // for that name to reach these registrations.
            IoC.DodajZrodloObiektow("NKP", zrodlo);
        }
    }
}
