/*
 * Holds the data for a printed working-time record: header data, one row per day, hours per pay
 * component, period totals and a summary grouped into absence, work and readiness components.
 * Apart from two computed display strings, the classes only carry values and hold no logic.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPEKP.Model
{
    public class KPCzPEwidWydrukDaneNaglowkowe
    {
        public String ImiePracownika { get; set; }
        public String NazwiskoPracownika { get; set; }
        public SymbolOpis StanowiskoPracy { get; set; }
        public SymbolOpis KomorkaOrg { get; set; }
        public String OperatorZatwierdzajacy { get; set; }
        public String OperatorSporzadzajacy { get; set; }
    }

    public class KPCzPEwidWydrukDanePracy
    {
        public DateTime DataDD { get; set; }
        public decimal? GodzNom { get; set; }
        public String KodGodzin { get; set; }
        public decimal? CzasAbsencji { get; set; }
        public decimal? GodzPracyHarm { get; set; }
        public decimal? GodzPracyNadl { get; set; }
        public decimal? GodzRozp { get; set; }
        public decimal? GodzZak { get; set; }
        public decimal? Godz2ZmBezNocy { get; set; }
        public decimal? Godz3ZmBezNocy { get; set; }
        public decimal? GodzNocne { get; set; }
        public decimal? GodzSWiN { get; set; }
        public decimal? GodzDniWolne { get; set; }
        public decimal? GodzGotowosci { get; set; }
        public DateTime? DataRozp { get; set; }
        public DateTime? DataZak { get; set; }
        public String RodzajGodzin { get; set; }
        public char SystemCzasuPracy { get; set; }

        public String RodzajDnia { get; set; }

        /// <summary>
        /// Returns null unless the system code is not 'Z', start and end hours and DataRozp are
        /// set, and at least one of these holds: scheduled or overtime hours exist, absence is set
        /// and differs from GodzNom (null counts as 0), or RodzajGodzin equals the LiczbaEwid code.
        /// Because &amp;&amp; binds tighter than ||, the absence check and the LiczbaEwid check are
        /// alternatives.
        /// </summary>
        public String CzasOdDo
        {
            get
            {
                string res = null;
                if ((SystemCzasuPracy != 'Z') &&
                    GodzRozp.HasValue &&
                    GodzZak.HasValue &&
                    (GodzPracyHarm.HasValue || GodzPracyNadl.HasValue || (CzasAbsencji.HasValue && CzasAbsencji.Value != GodzNom.GetValueOrDefault() || RodzajGodzin == KPEnumRozszerzenia.DajKod(RodzajGodzinPracyEnum.LiczbaEwid))) &&
                    DataRozp.HasValue)
                {
                    // The separator follows the current culture, so the printed time matches the
                    // user's locale.
                    var ts = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator;
                    var rozp = WymiarCzasuHMS.FromInfraSqlHM(GodzRozp.Value);
                    var zak = WymiarCzasuHMS.FromInfraSqlHM(GodzZak.Value);
                    // {0:dd-ddd} prints the day number and abbreviated day name of DataRozp. For
                    // example, start 7:00, end 15:30 and separator ":" give something like "05-Mon
                    // 07:00 - 15:30".
                    res = string.Format("{0:dd-ddd} {1:00}{5}{2:00} - {3:00}{5}{4:00}", DataRozp, rozp.Godziny, rozp.Minuty, zak.Godziny, zak.Minuty, ts);
                }
                return res;
            }
        }

        /// <summary>
        /// Joins the day kind and the hours code with " - " only when the code has visible
        /// characters. If RodzajDnia is null and KodGodzin is "X", the result is " - X", since
        /// concatenating null yields an empty string.
        /// </summary>
        public String RodzajDniaKodGodzin
        {
            get
            {
                if (!String.IsNullOrWhiteSpace(KodGodzin))
                {
                    return RodzajDnia + " - " + KodGodzin;
                }
                else
                {
                    return RodzajDnia ?? "";
                }
            }
        }
    }

    public class KPCzPEwidWydrukGodzinySkladnika
    {
        public string KodSkladnika { get; set; }
        public String NazwaSkladnika { get; set; }
        public decimal Godziny { get; set; }
        /// <summary>
        /// A null code or name prints as empty, but the " - " separator is always present.
        /// </summary>
        public string KodNazwaSkladnika { get { return string.Format("{0} - {1}", KodSkladnika, NazwaSkladnika); } }
    }

    public class KPCzPEwidWydrukSumaDanychPrac
    {
        public decimal SumaGodzNom { get; set; }
        public decimal SumaCzasAbs { get; set; }
        public decimal SumaGodzPracHarm { get; set; }
        public decimal SumaGodzPracNadl { get; set; }
        public decimal SumaGodz2ZmBezNocy { get; set; }
        public decimal SumaGodz3ZmBezNocy { get; set; }
        public decimal SumaGodzNocne { get; set; }
        public decimal SumaGodzSWiN { get; set; }
        public decimal SumaGodzDniWolne { get; set; }
        public decimal SumaGodzGotowosci { get; set; }
        public decimal SumaKontrolnaGodzinDlaPlac { get; set; }
        public decimal SumaKontrolnaCzasuPracy { get; set; }
    }

    public class KPCzPEwidWydrukZestawienieWgSklanikow
    {
        public KPCzPEwidWydrukGodzinySkladnika[] SkladnikiAbsencji { get; set; }
        public decimal SumaGodzinAbsencji { get; set; }
        public KPCzPEwidWydrukGodzinySkladnika[] SkladnikiPracy { get; set; }
        public decimal SumaGodzinPracy { get; set; }
        public KPCzPEwidWydrukGodzinySkladnika[] SkladnikiGotowosci { get; set; }
        public decimal SumaGodzinGotowosci { get; set; }
    }
}
