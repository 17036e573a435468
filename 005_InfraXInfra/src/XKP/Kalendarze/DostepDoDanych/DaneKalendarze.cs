/*
 * Reads calendar data from the database through the DostepBd passed to the constructor: the norm
 * object for a calendar and year, the nominal hours of one calendar date, and the calendars in
 * force during a period. Each method runs on its own. The two query methods send parameters by
 * position, so the order of the values passed to PolDajDT_DA must match @0, @1 in the SQL.
 */
using Infra.Bazy;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Infra.XInfra.XKP.Kalendarze.DostepDoDanych
{
    public class DaneKalendarze : IDaneKalendarze
    {
        #region konstruktor

        public DaneKalendarze(DostepBd baza)
        {
            this.baza = baza;
        }

        #endregion konstruktor

        private DostepBd baza;

        public Infra.XInfra.XKPSlowniki.KPKalenNorRok DajObiektKPKalenNorRok(int rok, int nrKal)
        {
            // DajObiekt takes the calendar number first and the year second, the reverse of this
            // method's parameters.
            return Infra.XInfra.XKPSlowniki.KPKalenNorRok.DajObiekt(nrKal, rok);
        }

        public StrukturyDanychKP.WymiarCzasuHMS DajGodzNomZKPKalenDaty(DateTime dataDD, int nrKal)
        {
            string sql =
@"SELECT	GodzNom
FROM	KPKalenDaty
WHERE	NrKal = @0
	AND	DataDD = @1";

            DataTable dt = baza.PolDajDT_DA(sql,
                nrKal, DbType.Int32, 4,
                dataDD, DbType.DateTime, 4);
            // The result stays zero hours unless exactly one row matches. That covers both a
            // missing date and duplicate rows for the same date.
            WymiarCzasuHMS godznom = new WymiarCzasuHMS(0, 0, 0);
            if (dt.Rows.Count == 1)
            {
                DataRow R = dt.Rows[0];
                godznom = WymiarCzasuHMS.FromInfraSqlHM((decimal)R[0]);
            }

            return godznom;
        }


        public StrukturyDanychKP.SymbolOpis[] DajKalendarze(PrzedzialCzasu okresCzasu)
        {
            // A calendar matches when its validity overlaps the period; a null bound is treated
            // as open-ended.
            string sql =
        @"SELECT	NrKal, NazwaSkr
FROM	KPSlKalen
WHERE	(OdDnia IS NULL 
		OR	OdDnia <= @1)
	AND	(DoDnia IS NULL
		OR @0 <= DoDnia)
		
select * from kpslkalen";

            // DataOd binds to @0 and DataDo to @1. A calendar is kept when it starts on or before
            // the period end and ends on or after the period start.
            DataTable dt = baza.PolDajDT_DA(sql,
                    okresCzasu.DataOd.Value, DbType.DateTime, 4,
                    okresCzasu.DataDo.Value, DbType.DateTime, 4);

            List<StrukturyDanychKP.SymbolOpis> kalendarze = new List<StrukturyDanychKP.SymbolOpis>();
            foreach (DataRow r in dt.Rows)
            {
                // NrKal becomes the text symbol and NazwaSkr the description of each returned
                // entry.
                StrukturyDanychKP.SymbolOpis kalendarz =
                    new StrukturyDanychKP.SymbolOpis(r[0].ToString(), (string)r[1]);

                kalendarze.Add(kalendarz);
            }
            return kalendarze.ToArray();
        }

    }
}
