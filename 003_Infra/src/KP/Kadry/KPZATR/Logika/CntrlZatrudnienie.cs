/*
 * Manages employment contracts. It can suspend a contract, or undo a suspension, by editing the
 * contract's work-history rows, and it answers lookups about contracts: short data, neighbouring
 * contracts, the contract valid on a day, default contracts and the first contract in a
 * continuity. Most methods resolve an IDaneZatrudnienie from the IoC container on each call and
 * pass the call straight to it, so no data-access object is held between calls. The only stored
 * state is the Uprawnienia given to the constructor, whose Login is written into new history rows.
 * Two methods compute their results here: working-time dimensions clipped to a period, and the
 * first contract in continuity before a given date, which chains other lookups of this class.
 */
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPZATR.DostepDoDanych;
using Infra.KP.Wspolne.Model;
using Infra.Testy;
using Infra.Typy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra.KP.Kadry.KPZATR.Logika
{
    public class CntrlZatrudnienie : ICntrlZatrudnienie
    {
        /// <summary>
        /// Only Login is read from this object, to fill the author field of a history row created
        /// in KPZawieszenieUmowy.
        /// </summary>
        private Uprawnienia upr;

        public CntrlZatrudnienie(Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>
        /// Records a suspension with the given absence code. The history row found for the contract
        /// on odDnia decides between three cases: extend an existing suspension, convert a
        /// contract-start row, or add a new row.
        /// </summary>
        public void KPZawieszenieUmowy(UmowaIdentyfikator umowaId, DateTime odDnia, DateTime doDnia, string kodAbsencji)
        {
            var dane = IoC.DajObiekt<IDaneZatrudnienie>();

            // Both dates are cut to midnight so the lookup and the stored dates compare at day
            // granularity, whatever time of day the caller passes.
            odDnia = odDnia.Date;
            doDnia = doDnia.Date;


            KPKHP kphp = dane.DajWierszHistoriaPracy(umowaId, odDnia);
            if (kphp != null)
            {
                // A suspension with the same absence code already starting that day only gets its
                // end date replaced, and its stored start date is kept. Change types are compared
                // by the first character of the enum's code.
                if (kphp.typZmiany == (KPEnumRozszerzenia.DajKod(TypZmianyHistoriaPracyEnum.zawieszenie))[0] && kphp.kodZawiesz == kodAbsencji)
                {
                    kphp.dZawieszDo = doDnia;
                    dane.ZmienHistoriePracy(kphp);
                }
                else
                {
                    // A contract-start row on the same day is reused: its change type is
                    // overwritten with the suspension type and it gets the suspension code and
                    // dates.
                    if (kphp.typZmiany == (KPEnumRozszerzenia.DajKod(TypZmianyHistoriaPracyEnum.DataUmowyOd))[0])
                    {
                        kphp.typZmiany = (KPEnumRozszerzenia.DajKod(TypZmianyHistoriaPracyEnum.zawieszenie))[0];
                        kphp.kodZawiesz = kodAbsencji;
                        kphp.dZawieszOd = odDnia;
                        kphp.dZawieszDo = doDnia;
                        dane.ZmienHistoriePracy(kphp);
                    }
                    else
                    {
                        // Any other change type on that day, or a suspension with a different
                        // code, stops the operation without writing anything.
                        throw new ArgumentException("Na podany dzien jest już zarejestrowana zmiana w historii pracy inna niż zawieszenie o kodzie: " + kodAbsencji);
                    }
                }
            }
            else
            {
                // With no row for that day, a new suspension row is built. Fields unrelated to
                // suspension get empty strings, 0 or XKPConst.DataMinimalna, and the row is
                // stamped with the caller's login and the current local time.
                kphp = new KPKHP(umowaId.NrEwid, KPEnumRozszerzenia.DajKod(umowaId.TypUmowy)[0], umowaId.NrUmowy, odDnia, (KPEnumRozszerzenia.DajKod(TypZmianyHistoriaPracyEnum.zawieszenie))[0], string.Empty, XKPConst.DataMinimalna,
                    XKPConst.DataMinimalna, XKPConst.DataMinimalna, string.Empty, string.Empty, string.Empty, string.Empty, 0, kodAbsencji, odDnia, doDnia, string.Empty,
                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                    string.Empty, upr.Login,
                    DateTime.Now);
                dane.DopiszHistoriePracy(kphp);
            }
        }

        /// <summary>
        /// Undoes a suspension by deleting the history row for that day. It raises
        /// ArgumentException if there is no row for that day, or if the row is not of the
        /// suspension type.
        /// </summary>
        public void KPCofnijZawieszenieUmowy(UmowaIdentyfikator umowaId, DateTime dataZawieszenia)
        {
            var dane = IoC.DajObiekt<IDaneZatrudnienie>();

            // Truncated to the date for the same reason as in KPZawieszenieUmowy, so it finds the
            // row that method wrote for odDnia.
            dataZawieszenia = dataZawieszenia.Date;
            KPKHP kphp = dane.DajWierszHistoriaPracy(umowaId, dataZawieszenia);
            if (kphp == null)
                throw new ArgumentException("Nie odnaleziono wpisu w historii pracy dla umowy " + umowaId + " i dnia " + dataZawieszenia.ToShortDateString());

            if (kphp.typZmiany != (KPEnumRozszerzenia.DajKod(TypZmianyHistoriaPracyEnum.zawieszenie))[0])
                throw new ArgumentException("Nie odnaleziono wpisu o zawieszeniu umowy w historii pracy dla umowy " + umowaId + " i dnia " + dataZawieszenia.ToShortDateString());

            // The row deletes itself through Usun, not through the IDaneZatrudnienie instance
            // resolved above.
            kphp.Usun();
        }

        /// <summary>
        /// Returns the full contract record from the data layer, unlike DajUmoweKrotkieDane.
        /// </summary>
        public KPKUPiC DajUmowe(UmowaIdentyfikator umowaId)
        {
            var dane = IoC.DajObiekt<IDaneZatrudnienie>();

            return dane.DajUmowe(umowaId);
        }

        /// <summary>
        /// Metoda pobiera krotkie dane umowy: nr ewid, typ umowy, nr umowy, daty: od, do, zawarcia, rozwiązania (lub null)
        /// Wymagane w BROG, TERM itp.
        /// </summary>
        public KrotkieDaneUmowy DajUmoweKrotkieDane(UmowaIdentyfikator umowaId)
        {
            var dane = IoC.DajObiekt<IDaneZatrudnienie>();
            return dane.DajUmoweKrotkieDane(umowaId);
        }

        /// <summary>
        /// 04.10.2011 - metoda nie powinna mieć miejsca; z góry określanie podstawa dodatkowa nie pozadzaje sensu
        /// </summary>
        public UmowaIdentyfikator DajUmoweWaznaNaDzien(UmowaIdentyfikator umowaZrodlowa, DateTime dzien)
        {
            var dane = IoC.DajObiekt<IDaneZatrudnienie>();
            return dane.DajUmoweWaznaNaDzien(umowaZrodlowa, dzien);
        }

        /// <summary>
        /// Metoda zwraca najnowszą umowę starszą niż umowa wzorcowa przy zachowaniu tego samego typu umowy.
        /// </summary>
        public UmowaIdentyfikator DajPoprzedniaUmowe(UmowaIdentyfikator umowaWzorcowa)
        {
            var dane = IoC.DajObiekt<IDaneZatrudnienie>();
            return dane.DajPoprzedniaUmowe(umowaWzorcowa);
        }

        /// <summary>
        /// Metoda zwraca najstarszą umowę nowszą niż umowa wzorcowa przy zachowaniu tego samego typu umowy.
        /// </summary>
        public UmowaIdentyfikator DajNastepnaUmowe(UmowaIdentyfikator umowaWzorcowa)
        {
            var dane = IoC.DajObiekt<IDaneZatrudnienie>();
            return dane.DajNastepnaUmowe(umowaWzorcowa);
        }

        /// <summary>
        /// Metoda zwraca wymiary etatu w podanym okresie
        /// </summary>
        public WymiarEtatuOkres[] DajWymiaryEtatuWOkresie(int nrEwid, char typUmowy, char podstDodat, PrzedzialCzasu okres)
        {
            List<WymiarEtatuOkres> ret = new List<WymiarEtatuOkres>();
            // Reads every change of employment conditions up to the period's end. Each change
            // lasts until the day before the next one, or stays open if there is no next change.
            // For example, with changes on day 1 and day 10 and a period from day 5 to day 20, the
            // ranges are 1–9 and 10–open, and the results are 5–9 and 10–20.
            ZmianaWarunkowZatrudnienia[] zmiany = KPKHP.DajZmianyWarunkowZatrudnienia(nrEwid, typUmowy, podstDodat, okres.DataDo);
            // If there are no changes, the method returns an empty array, never null.
            if (zmiany != null && zmiany.Length > 0)
            {
                foreach (ZmianaWarunkowZatrudnienia zmiana in zmiany)
                {
                    PrzedzialCzasu przedzialZmiany;
                    if (zmiana.DataZmianyNast != null)
                        przedzialZmiany = new PrzedzialCzasu(zmiana.DataZmiany, zmiana.DataZmianyNast.Value.AddDays(-1));
                    else
                        przedzialZmiany = new PrzedzialCzasu(zmiana.DataZmiany, null);

                    // Changes whose range does not overlap the period are dropped. The output
                    // keeps the order of the zmiany array.
                    if (przedzialZmiany.PrzecinaSieZ(okres))
                    {
                        WymiarEtatuOkres wymOkres = new WymiarEtatuOkres();
                        wymOkres.WymiarEtatu = new WymiarEtatu(zmiana.Etat);
                        wymOkres.Okres = przedzialZmiany.CzescWspolna(okres);
                        ret.Add(wymOkres);
                    }
                }
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Metoda zwraca pierwszą umowę w ciągłości umów.
        /// </summary>
        public UmowaIdentyfikator DajPierwszaUmoweWCiaglosci(UmowaIdentyfikator umowaWzorcowa)
        {
            var dane = IoC.DajObiekt<IDaneZatrudnienie>();
            return dane.DajPierwszaUmoweWCiaglosci(umowaWzorcowa);
        }

        /// <summary>
        /// Overload that takes the employee number, contract type and group directly instead of a
        /// source contract identifier.
        /// </summary>
        public UmowaIdentyfikator DajUmoweWaznaNaDzien(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum podstDodat, DateTime dzien)
        {
            var dane = IoC.DajObiekt<IDaneZatrudnienie>();
            return dane.DajUmoweWaznaNaDzien(nrEwid, typUmowy, podstDodat, dzien);
        }

        public UmowaIdentyfikator DajOstatniaUmoweWRoku(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum podstDodat, int rok)
        {
            var dane = IoC.DajObiekt<IDaneZatrudnienie>();
            return dane.DajOstatniaUmoweWRoku(nrEwid, typUmowy, podstDodat, rok);
        }

        /// <summary>
        /// Metoda zwraca określoną na podstawie danych okreslających warunki propozycji umowy zlecenie lub o pracę i daającą się 
        /// utworzyoć w ORG wg przyjętych w biurze ustaleń/zwyczajów dotychczasowej współpracy (w tym sek. o pracę dla nauczycieli >KPNOORG(<<<KP:Body<<<KPDFormularzPrzyjecieDoPracy))
        /// jako krotkie dane umowy.
        /// Metoda wyznacza z góry typ i podstawę dodatkową umowy, które dotędy algorytm tworzonej propozycji umowy
        /// </summary>
        public KrotkieDaneUmowy DajDomyslnaUmowe(WarunkiPropozycjiUmowy warunki)
        {
            var dane = IoC.DajObiekt<IDaneZatrudnienie>();
            return dane.DajPropozycjeUmowy(warunki);
        }

        /// <summary>
        /// Null filter arguments are passed to the data layer unchanged.
        /// </summary>
        public KrotkieDaneUmowy[] DajDomyslneUmowy(TypUmowyEnum? typUmowyFiltr, TypUmowyOPraceEnum? typUmowyOPraceFiltr, PrzedzialCzasu przedzialCzasuFiltr)
        {
            var dane = IoC.DajObiekt<IDaneZatrudnienie>();
            return dane.DajDomyslneUmowy(typUmowyFiltr, typUmowyOPraceFiltr, przedzialCzasuFiltr);
        }

        public UmowaIdentyfikator[] DajUmowyOplacajaceSkladkiEmerytalne(PrzedzialCzasu okresWaznosciUmow)
        {
            var dane = IoC.DajObiekt<IDaneZatrudnienie>();
            return dane.DajUmowyOplacajaceSkladkiEmerytalne(okresWaznosciUmow);
        }

        /// <summary>
        /// Metoda pobiera krótkie dane wszystkich umów patrudnionej osoby w określonym przedziale czasu lub wszystkich umów.
        /// Metoda wymagana np. w formularzach (karta wynagrodzen i) rozliczenia składek ZUS
        /// </summary>
        /// <param name="typUmowyOPraceFiltr">typ umowy o pracę, będący filtrem, lub null (wszystkie)</param>
        public KrotkieDaneUmowy[] DajWykazUmowKrotkieDane(int nrEwid, PrzedzialCzasu przedzialCzasuFiltr, TypUmowyOPraceEnum? typUmowyOPraceFiltr, TypUmowyEnum? typUmowyFiltr)
        {
            var dane = IoC.DajObiekt<IDaneZatrudnienie>();
            return dane.DajWykazUmowKrotkieDane(nrEwid, przedzialCzasuFiltr, typUmowyOPraceFiltr, typUmowyFiltr);
        }

        /// <summary>
        /// Same as the overload above, but without the employee-number restriction.
        /// </summary>
        public KrotkieDaneUmowy[] DajWykazUmowKrotkieDane(PrzedzialCzasu przedzialCzasuFiltr, TypUmowyOPraceEnum? typUmowyOPraceFiltr, TypUmowyEnum? typUmowyFiltr)
        {
            var dane = IoC.DajObiekt<IDaneZatrudnienie>();
            return dane.DajWykazUmowKrotkieDane(przedzialCzasuFiltr, typUmowyOPraceFiltr, typUmowyFiltr);
        }

        public bool CzyOsobaMaUmowe(int nrEwid)
        {
            var dane = IoC.DajObiekt<IDaneZatrudnienie>();
            return dane.CzyOsobaMaUmowe(nrEwid);
        }

        /// <summary>
        /// Looks at contracts with an open start up to dataStart and keeps those whose type code
        /// matches typUmowy. It takes the one with the latest DataUmowyOd, then walks back to the
        /// first contract in that one's continuity and returns that contract's short data.
        /// </summary>
        public KrotkieDaneUmowy DajPierwszaUmoweWCiaglosci(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum grupaUmow, DateTime dataStart)
        {
            KrotkieDaneUmowy pierwszaWCiaglosci = null;
            //znajduje umowę

            KrotkieDaneUmowy umowaPrzed = DajWykazUmowKrotkieDane(nrEwid, new PrzedzialCzasu(null, dataStart), grupaUmow, typUmowy).Where(u => u.TypUmowy == KPEnumRozszerzenia.DajKod(typUmowy)[0]).OrderByDescending(u => u.DataUmowyOd).FirstOrDefault();

            // If no contract exists before dataStart, the method returns null.
            if (umowaPrzed != null)
            {
                UmowaIdentyfikator pierwsza = DajPierwszaUmoweWCiaglosci(umowaPrzed.DajIdentyfikator());
                pierwszaWCiaglosci = DajUmoweKrotkieDane(pierwsza);
            }

            return pierwszaWCiaglosci;
        }

        /// <summary>
        /// Passes straight to the static KPKUPiC method; the contract type is given as a
        /// single-character code.
        /// </summary>
        public Dictionary<int, int> DajLiczbeDniPracyWOkresie(DateTime dataOd, DateTime dataDo, char typUmowy)
        {
            return KPKUPiC.DajLiczbeDniPracyWOkresie(dataOd, dataDo, typUmowy);
        }

        /// <summary>
        /// Same calculation as the overload above, without a contract-type argument.
        /// </summary>
        public Dictionary<int, int> DajLiczbeDniPracyWOkresie(DateTime dataOd, DateTime dataDo)
        {
            return KPKUPiC.DajLiczbeDniPracyWOkresie(dataOd, dataDo);
        }
    }
}
