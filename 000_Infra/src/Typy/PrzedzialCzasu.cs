// Framework type (missing from the given parts): a closed time range [DataOd, DataDo] with
// intersection, containment, difference and merging of range lists.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Infra.Typy
{
    /// <summary>
    /// Przedział czasu domknięty z obu stron: od <see cref="DataOd"/> do <see cref="DataDo"/>
    /// włącznie. Brak daty (null) oznacza przedział otwarty z tej strony.
    /// </summary>
    [Serializable]
    public class PrzedzialCzasu
    {
        /// <summary>Przedział pusty (bez dat, czyli nieograniczony).</summary>
        public PrzedzialCzasu()
        {
        }

        /// <summary>Przedział od - do (obie daty włącznie; null to brak ograniczenia).</summary>
        public PrzedzialCzasu(DateTime? dataOd, DateTime? dataDo)
        {
            DataOd = dataOd;
            DataDo = dataDo;
        }

        /// <summary>Przedział zaczynający się w dataOd i trwający podany czas.</summary>
        public PrzedzialCzasu(DateTime dataOd, TimeSpan dlugosc)
        {
            DataOd = dataOd;
            DataDo = dataOd.Add(dlugosc);
        }

        /// <summary>Początek przedziału (null - bez ograniczenia).</summary>
        public DateTime? DataOd { get; set; }

        /// <summary>Koniec przedziału (null - bez ograniczenia).</summary>
        public DateTime? DataDo { get; set; }

        private DateTime Od { get { return DataOd ?? DateTime.MinValue; } }
        private DateTime Do { get { return DataDo ?? DateTime.MaxValue; } }

        private static DateTime? Otworz(DateTime d, bool poczatek)
        {
            if (poczatek && d == DateTime.MinValue) return null;
            if (!poczatek && d == DateTime.MaxValue) return null;
            return d;
        }

        /// <summary>Długość przedziału: DataDo - DataOd.</summary>
        public TimeSpan WyliczDlugosc()
        {
            return Do - Od;
        }

        /// <summary>Czy przedziały mają choć jedną wspólną chwilę (końce włącznie).</summary>
        public bool PrzecinaSieZ(PrzedzialCzasu inny)
        {
            if (inny == null)
                return false;
            return Od <= inny.Do && inny.Od <= Do;
        }

        /// <summary>Część wspólna przedziałów albo null, gdy się nie przecinają.</summary>
        public PrzedzialCzasu CzescWspolna(PrzedzialCzasu inny)
        {
            if (!PrzecinaSieZ(inny))
                return null;
            DateTime od = Od > inny.Od ? Od : inny.Od;
            DateTime @do = Do < inny.Do ? Do : inny.Do;
            return new PrzedzialCzasu(Otworz(od, true), Otworz(@do, false));
        }

        /// <summary>Czy inny przedział mieści się w całości w tym.</summary>
        public bool Zawiera(PrzedzialCzasu inny)
        {
            if (inny == null)
                return false;
            return Od <= inny.Od && inny.Do <= Do;
        }

        /// <summary>Czy chwila leży w przedziale (końce włącznie).</summary>
        public bool Zawiera(DateTime chwila)
        {
            return Od <= chwila && chwila <= Do;
        }

        /// <summary>
        /// Różnica w sensie czasu: to, co z tego przedziału zostaje po odjęciu innego. Końce
        /// odjętego przedziału stają się końcami reszty (np. 8:00-16:00 minus 10:00-12:00 daje
        /// 8:00-10:00 i 12:00-16:00). Kawałki o zerowej długości są pomijane.
        /// </summary>
        public PrzedzialCzasu[] Roznica(PrzedzialCzasu odejmowany)
        {
            return Roznica(new[] { odejmowany });
        }

        /// <summary>Różnica w sensie czasu względem wielu przedziałów (patrz wyżej).</summary>
        public PrzedzialCzasu[] Roznica(PrzedzialCzasu[] odejmowane)
        {
            return Odejmij(odejmowane, TimeSpan.Zero);
        }

        /// <summary>
        /// Różnica w sensie dni: odjęte przedziały zabierają całe swoje dni, a reszta kończy się
        /// dzień przed i zaczyna dzień po odjętym przedziale (np. 1-31 minus 10-12 daje 1-9 i 13-31).
        /// </summary>
        public PrzedzialCzasu[] RoznicaBezBrzeguDni(PrzedzialCzasu odejmowany)
        {
            return RoznicaBezBrzeguDni(new[] { odejmowany });
        }

        /// <summary>Różnica w sensie dni względem wielu przedziałów (patrz wyżej).</summary>
        public PrzedzialCzasu[] RoznicaBezBrzeguDni(PrzedzialCzasu[] odejmowane)
        {
            return Odejmij(odejmowane, TimeSpan.FromDays(1));
        }

        private PrzedzialCzasu[] Odejmij(PrzedzialCzasu[] odejmowane, TimeSpan brzeg)
        {
            List<Tuple<DateTime, DateTime>> reszta = new List<Tuple<DateTime, DateTime>>();
            reszta.Add(Tuple.Create(Od, Do));
            if (odejmowane != null)
            {
                foreach (PrzedzialCzasu p in odejmowane)
                {
                    if (p == null)
                        continue;
                    List<Tuple<DateTime, DateTime>> nowa = new List<Tuple<DateTime, DateTime>>();
                    foreach (var r in reszta)
                    {
                        if (p.Od > r.Item2 || p.Do < r.Item1)
                        {
                            nowa.Add(r);
                            continue;
                        }
                        if (p.Od > r.Item1)
                        {
                            DateTime koniec = Przesun(p.Od, -brzeg);
                            if (brzeg == TimeSpan.Zero ? koniec > r.Item1 : koniec >= r.Item1)
                                nowa.Add(Tuple.Create(r.Item1, koniec));
                        }
                        if (p.Do < r.Item2)
                        {
                            DateTime poczatek = Przesun(p.Do, brzeg);
                            if (brzeg == TimeSpan.Zero ? poczatek < r.Item2 : poczatek <= r.Item2)
                                nowa.Add(Tuple.Create(poczatek, r.Item2));
                        }
                    }
                    reszta = nowa;
                }
            }
            return reszta.Select(r => new PrzedzialCzasu(Otworz(r.Item1, true), Otworz(r.Item2, false))).ToArray();
        }

        private static DateTime Przesun(DateTime d, TimeSpan o)
        {
            if (o > TimeSpan.Zero && d > DateTime.MaxValue - o) return DateTime.MaxValue;
            if (o < TimeSpan.Zero && d < DateTime.MinValue - o) return DateTime.MinValue;
            return d + o;
        }

        /// <summary>
        /// Scala przedziały nachodzące na siebie; wynik jest posortowany wg początku. Pozycje null
        /// są pomijane.
        /// </summary>
        public static PrzedzialCzasu[] Scal(PrzedzialCzasu[] przedzialy)
        {
            List<PrzedzialCzasu> wynik = new List<PrzedzialCzasu>();
            if (przedzialy == null)
                return wynik.ToArray();
            foreach (PrzedzialCzasu p in przedzialy.Where(p => p != null).OrderBy(p => p.Od))
            {
                PrzedzialCzasu ostatni = wynik.Count > 0 ? wynik[wynik.Count - 1] : null;
                if (ostatni != null && p.Od <= ostatni.Do)
                {
                    if (p.Do > ostatni.Do)
                        ostatni.DataDo = p.DataDo;
                }
                else
                {
                    wynik.Add(new PrzedzialCzasu(p.DataOd, p.DataDo));
                }
            }
            return wynik.ToArray();
        }

        /// <summary>Różnica w sensie czasu: każdy przedział z pierwszej listy minus druga lista.</summary>
        public static PrzedzialCzasu[] Roznica(PrzedzialCzasu[] przedzialy, PrzedzialCzasu[] odejmowane)
        {
            if (przedzialy == null)
                return new PrzedzialCzasu[0];
            return przedzialy.Where(p => p != null).SelectMany(p => p.Roznica(odejmowane)).ToArray();
        }

        /// <summary>Różnica w sensie dni: każdy przedział z pierwszej listy minus druga lista.</summary>
        public static PrzedzialCzasu[] RoznicaBezBrzeguDni(PrzedzialCzasu[] przedzialy, PrzedzialCzasu[] odejmowane)
        {
            if (przedzialy == null)
                return new PrzedzialCzasu[0];
            return przedzialy.Where(p => p != null).SelectMany(p => p.RoznicaBezBrzeguDni(odejmowane)).ToArray();
        }

        public override string ToString()
        {
            CultureInfo pl = CultureInfo.GetCultureInfo("pl-PL");
            return (DataOd.HasValue ? DataOd.Value.ToString("d", pl) : "...") + " - " + (DataDo.HasValue ? DataDo.Value.ToString("d", pl) : "...");
        }
    }
}
