/*
 * Loads the year's model calendar (KPSlKalen.DajObiektWzorcowy), its yearly norm and its norm
 * periods, and keeps them until the next load or reset. UstawWzorcowyRok always resets first. It
 * takes the yearly norm from the controller's dataset when that dataset holds a row for the
 * calendar and year, and otherwise reads it from KPKalenNorRok through the static database access
 * set by SetBaza. The norm periods always come from the database, and ZestawKPKalenNorOkres hands
 * out those rows.
 */
namespace Infra.XInfra.XKP.Kalendarze
{
    using System.Data;
    using Infra.Bazy;
    using Infra.Formy;
    using Infra.XInfra.XKPSlowniki;

    /// <summary>
    /// Kalendarz wzorcowy roku (KPSlKalen z Wzor=1): jego norma roczna i okresy norm, wg których
    /// KPKalenNorOkres.UstawNormeWgWzoru ustawia normy nowego okresu.
    /// </summary>
    [InitDb]
    public class KalendarzWzorcowy
    {
        /// <summary>
        /// Shared by every instance and must be set through SetBaza before UstawWzorcowyRok finds a
        /// model calendar, since the period query always goes through it.
        /// </summary>
        static private DostepBd baza;
        static public void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>Słownik kalendarzy, którego zbiór danych daje normy roku wzorca.</summary>
        private readonly CtrlKPKalendarze refCtrl;

        public KalendarzWzorcowy(CtrlKPKalendarze ctrl)
        {
            refCtrl = ctrl;
        }

        public int Rok = 0;
        public KPSlKalen RefKPSlKalen = null;
        public KPKalenNorRok RefKPKalenNorRok = null;
        private DataTable okresy = new DataTable();

        /// <summary>Ustawia kalendarz wzorcowy roku: gdy go brak, wszystko zostaje puste.</summary>
        public void UstawWzorcowyRok(short rok)
        {
            // Clearing first means that a year without a model calendar leaves every field empty
            // except Rok, which still holds the requested year.
            ResetWzorcowyRok();
            Rok = rok;
            RefKPSlKalen = KPSlKalen.DajObiektWzorcowy(rok);
            if (RefKPSlKalen == null)
                return;
            if (refCtrl != null && refCtrl.RefKPKALENDDataSet != null && refCtrl.RefKPKALENDDataSet.KPKalenNorRok.FindByNrKalRok((short)RefKPSlKalen.nrKal, rok) != null)
                RefKPKalenNorRok = refCtrl.WyszukajNormyRok(rok, RefKPSlKalen.nrKal);
            // An empty table here skips the copy below when the norm has already come from the
            // controller's dataset.
            DataTable dt = RefKPKalenNorRok != null ? new DataTable() : baza.PolDajDT_DA("select SrNorDobPelnyWym, WolnyDT from KPKalenNorRok where NrKal=@0 and Rok=@1",
                new object[] { RefKPSlKalen.nrKal, DbType.Int32, 4, (int)rok, DbType.Int32, 4 });
            if (dt.Rows.Count > 0)
            {
                RefKPKalenNorRok = new KPKalenNorRok();
                RefKPKalenNorRok.nrKal = RefKPSlKalen.nrKal;
                RefKPKalenNorRok.rok = rok;
                // A NULL column leaves the new object's default value in place.
                if (!dt.Rows[0].IsNull(0)) RefKPKalenNorRok.srNorDobPelnyWym = System.Convert.ToDecimal(dt.Rows[0][0]);
                if (!dt.Rows[0].IsNull(1)) RefKPKalenNorRok.wolnyDT = System.Convert.ToInt32(dt.Rows[0][1]);
            }
            okresy = baza.PolDajDT_DA("select * from KPKalenNorOkres where NrKal=@0 and Rok=@1 order by OkresNormy",
                new object[] { RefKPSlKalen.nrKal, DbType.Int16, 2, (int)rok, DbType.Int16, 2 });
        }

        public void ResetWzorcowyRok()
        {
            Rok = 0;
            RefKPSlKalen = null;
            RefKPKalenNorRok = null;
            okresy = new DataTable();
        }

        /// <summary>Okresy norm kalendarza wzorcowego w roku, w kolejności numerów.</summary>
        public DataRow[] ZestawKPKalenNorOkres()
        {
            // Select with no filter returns every row in table order, which is the query's
            // OkresNormy order; before any load or after a reset the array is empty.
            return okresy.Select();
        }
    }
}
