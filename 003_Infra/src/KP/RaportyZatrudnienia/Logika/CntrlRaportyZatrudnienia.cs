/*
 * Builds a monthly employment-movement report and the matching headcount figures.
 * PokazRuchZatrudnieniaWMiesiacu checks the permission and opens the conditions form. The form
 * receives this controller, which supplies default conditions and allowed statuses.
 * GenerujDaneWydruku loads one dataset for the month and sorts each contract row into change cases
 * A to F. The matching Stworz... method builds a RuchZatrudnienia row and then calls
 * WypelnijWspolnePola. That method switches on the first letter of KodZmiany and looks up data by
 * DataZmiany, so each creator must set both first. DajStanNaDzienZeStatystyk reads headcounts as
 * of the day before the month starts, creating or recalculating the daily statistics when needed.
 */
using System;
using System.Collections.Generic;
using Infra.XInfra.XKP;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.KP.RaportyZatrudnienia.DostepDoDanych;
using Infra.KP.RaportyZatrudnienia.Widok;
using System.Windows.Forms;
using Infra.XInfra;
using Infra.KP.RaportyZatrudnienia.Model;
using Infra.Narzedzia;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Statystyki;

namespace Infra.KP.RaportyZatrudnienia.Logika
{
    [InfraExecutable("Infra", "Raporoty zatrudnienia NKP")]
    [DbVersion(1, 55)]
    public class CntrlRaportyZatrudnienia
    {
        /// <summary>
        /// Used for the permission check, for database access in the first constructor, and handed
        /// on to the form, the report and the statistics controller.
        /// </summary>
        private Uprawnienia upr = null;
        /// <summary>
        /// Supplies every dataset the report uses; the second constructor lets a caller supply any
        /// implementation of the interface.
        /// </summary>
        private IRaportyZatrudnieniaDane bazaDanych = null;
        
        #region konstr
        /// <summary>
        /// Tworzy kontroler bez interwencji od zewnątrz, tzn. samemu tworzy "uchwyt" do serwera SQL
        /// </summary>
        /// <param name="upr">Uprawnienia</param>
        public CntrlRaportyZatrudnienia(Uprawnienia upr)
        {
            this.upr = upr;
            // Builds the data layer from upr.DajDostepBd(), so upr must not be null here.
            this.bazaDanych = new RaportyZatrudnieniaDane(upr.DajDostepBd());
        }
        /// <summary>
        /// Tworzy kontroler korzystający z podanego "uchwytu" do instancji serwera SQL
        /// </summary>
        /// <param name="upr">Uprawnienia</param>
        /// <param name="bazaDanych">"Uchwyt instancji serwera SQL</param>
        public CntrlRaportyZatrudnienia(Uprawnienia upr, IRaportyZatrudnieniaDane bazaDanych)
        {
            this.upr = upr;
            this.bazaDanych = bazaDanych;
        }
        /// <summary>
        /// Static factory with the same effect as the single-argument constructor; it returns a new
        /// instance on every call.
        /// </summary>
        public static CntrlRaportyZatrudnienia DajUchwyt(Uprawnienia upr)
		{
			return new CntrlRaportyZatrudnienia(upr);
		}
        #endregion konstr

        #region funkcje interfejsu uzytkownika

        [InfraExecutable("NKP", "Raporty zatrudnienia w miesiącu - NKP")]
        [InfraPerm("HR", "PULPITM", "STATYS")]
        public void PokazRuchZatrudnieniaWMiesiacu()
        {
            // Checks the same module, function and permission triple that the InfraPerm attribute
            // names; on failure a dialog is shown and the form is never created.
            if (!upr.CzyUprawniony("HR", "PULPITM", "STATYS"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }
            // The form gets this controller, the permissions and the company period; the using
            // block disposes it once the modal dialog closes.
            using (FrmKPRaportMiesiecznyWarunki frm = new FrmKPRaportMiesiecznyWarunki(this, this.upr, CntrlXOkresy.okresFirmy))
            {
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Zwraca domyślne ustawienia warunków raportu
        /// </summary>
        public void DajDanePoczatkowe(
            out RaportMiesiecznyWarunki warunki,
            out TypUmowyEnum[] dopuszczalneRodzajeZatr, 
            out StatusUmowyEnum[] dopuszczalneStatusy)
        {
            // The default month is the current month, unless that month's first day lies outside
            // the company period.
            XOkresy okresKadr = CntrlXOkresy.okresFirmy;
            DateTime teraz = DateTime.Now;
            DateTime data = new DateTime(teraz.Year, teraz.Month, 1);

            // The first day of the month is compared, not today; if the period starts on the 10th
            // of the current month, the 1st falls before dataOd and the fallback is taken.
            if (!(okresKadr.dataOd <= data && data <= okresKadr.dataDo))
            {
                // Fallback is the first day of the month in which the period starts, which may
                // itself be earlier than dataOd.
                data = new DateTime(okresKadr.dataOd.Year, okresKadr.dataOd.Month, 1);
            }

            // Defaults are employment contracts, the Aktywna status, the detailed variant and only
            // changes of people on the employee register.
            warunki = new RaportMiesiecznyWarunki();
            warunki.Miesiac = data.Month;
            warunki.Rok = data.Year;
            warunki.RodzajZatrudnienia = TypUmowyEnum.UmowaOPrace;
            warunki.StatusOsob = StatusUmowyEnum.Aktywna;
            warunki.WariantRaportu = WariantRaportuEnum.Szczegolowy;
            warunki.ZakresZamian = ZakresZmianEnum.TylkoZmianyOsobWEwidencjiZatrudnionych;

            // Only the two contract types accepted by DajDopuszczalneStatusy are offered, so the
            // call below cannot throw.
            dopuszczalneRodzajeZatr = new TypUmowyEnum[] { TypUmowyEnum.UmowaOPrace, TypUmowyEnum.UmowaCywilnoprawna};
            dopuszczalneStatusy = DajDopuszczalneStatusy(warunki.RodzajZatrudnienia);
        }

        /// <summary>
        /// Zwraca statusy umów możliwe dla danego typu umowy
        /// </summary>
        public StatusUmowyEnum[] DajDopuszczalneStatusy(TypUmowyEnum typUmowy)
        {
            // A new array is built on each call, so a caller may change the result freely.
            StatusUmowyEnum[] dopuszczalneStatusy = null;

            // An employment contract allows five statuses, a civil-law contract only Realizacja,
            // and any other type throws ArgumentException.
            if (typUmowy == TypUmowyEnum.UmowaOPrace)
            {
                dopuszczalneStatusy = new StatusUmowyEnum[] { 
                    StatusUmowyEnum.Aktywna, StatusUmowyEnum.Zawieszona, 
                    StatusUmowyEnum.Wygasła, StatusUmowyEnum.Zakończona, 
                    StatusUmowyEnum.Odwołana};
            }
            else if (typUmowy == TypUmowyEnum.UmowaCywilnoprawna)
            {
                dopuszczalneStatusy = new StatusUmowyEnum[] { StatusUmowyEnum.Realizacja };
            }
            else
            {
                throw new ArgumentException("Niewłaściwy typ umowy: " + typUmowy.ToString() + ". Dopuszczalne wartości to: UmowaOPrace oraz UmowaCywilnoprawna.");
            }
            return dopuszczalneStatusy;
        }

        internal void PokazRaportMiesieczny(
            RuchZatrudnienia[] ruch,
            RaportMiesiecznyWarunki warunki,
            Dictionary<StatusUmowyEnum, int>stanZatrudnienia,
            IWin32Window oknoRodzica)
        {
            // A new report object is created for each display; it receives the permissions and
            // this controller along with the prepared data.
            RptRaportMiesieczny raport = new RptRaportMiesieczny(upr, this);
            raport.PokazRaport(ruch, warunki, stanZatrudnienia, oknoRodzica);
        }

        #endregion funkcje interfejsu uzytkownika

        #region funkcje przetwarzania danych

        /// <summary>
        /// Sprawdza czy w drodze zmiany warunków raportu należy ponownie wygenerować dane
        /// </summary>
        public bool CzyWarunkiZgodne(
            int poprzedniRok,
            int poprzedniMiesiac,
            TypUmowyEnum poprzedniRodzajZatrudnienia,
            RaportMiesiecznyWarunki warunki)
        {
            // Only year, month and contract type are compared; status, variant and ZakresZamian
            // are not part of this check.
            return poprzedniRok == warunki.Rok && poprzedniMiesiac == warunki.Miesiac && poprzedniRodzajZatrudnienia == warunki.RodzajZatrudnienia;
        }
        /// <summary>
        /// Generuje dane wydruku bezpośrednio na podstawie zawartości bazy danych
        /// </summary>
        /// <param name="warunki">Warunki raportu</param>
        public RuchZatrudnienia[] GenerujDaneWydruku(RaportMiesiecznyWarunki warunki)
        {
            // A row may add zero, one or, in the "C" branch, two entries, so the result can be
            // longer than the dataset.
            List<RuchZatrudnienia> wynik = new List<RuchZatrudnienia>();
            
            //Zakres analizy danych
            DateTime dataOd = new DateTime(warunki.Rok, warunki.Miesiac, 1); //pierwszy dzień miesiąca
            // Last day of the month, worked out from the next month's first day; for February of a
            // non-leap year this gives the 28th.
            DateTime dataDo = dataOd.AddMonths(1).AddDays(-1.0d); // ostatni dzień miesiąca 
            
            // Pobranie danych - na razie jedyna metoda
            DSRuchZatrMies tmpDS = bazaDanych.DajDSRuchZatrMies(warunki.Rok, warunki.Miesiac, warunki.RodzajZatrudnienia, XKPConst.SymbolXNagObEw);

            //Przypadek A - zmiany typu A
            foreach (DSRuchZatrMies.KPKUPiCRow row in tmpDS.KPKUPiC)
            {
                //sprawdzenie, czy karta w ogóle pasuje do raportu - czy zmiana danych tej umowy mieści się w okresie badania
                if (dataOd <= row.DataUmowyOd && row.DataUmowyOd <= dataDo)
                {
                    // Case A needs a start date in the month, no earlier ended contract, change
                    // type "U" and a change date in the month. A "U" row that fails here cannot
                    // match E either, since E needs IstniejePoprzedniaZakonczona.
                    if (!row.IstniejePoprzedniaZakonczona
                        && 
                        row.KHPTypZmiany == "U"
                        &&
                        dataOd <= row.KHPDataZmiany && row.KHPDataZmiany <= dataDo
                        )
                    {                      
                        RuchZatrudnienia ruch = StworzRuchZatrudnieniaTypuA(row);                        
                        wynik.Add(ruch);
                        continue;
                    }
                }

                //Przypadek D - zmiany typu D
                if (
                    !row.IsDataZakonczNull()
                    && dataOd <= row.DataZakoncz.AddDays(1.0d)
                    &&
                    row.DataZakoncz.AddDays(1.0d) <= dataDo
                    &&
                    !row.IstniejeNastepnaPrzedluzona
                    &&
                    row.KHPTypZmiany == "Z"                        
                    )
                {
                    // Case D and case F differ only by IstniejeNastepnaPrzedluzona, so a "Z" row
                    // never produces both.
                    RuchZatrudnienia ruch = StworzRuchZatrudnieniaTypuD(row);               
                    wynik.Add(ruch);
                    continue;
                }

                //Przypadki B i C - dotyczą umów o pracę - zarówno zawieszonych jak i wznowionych
                if (row.KHPTypZmiany == "C")
                {
                    if (dataOd <= row.KHPDataZmiany 
                        && row.KHPDataZmiany <= dataDo)
                    {
                        RuchZatrudnienia ruch = StworzRuchZatrudnieniaTypuC(row);
                        wynik.Add(ruch);
                    }

                    // The suspension counts as ended on the day after KHPDZawieszDo, using the
                    // same one-day shift as contract ends.
                    if (!row.IsKHPDZawieszDoNull()
                     &&
                    (dataOd <= row.KHPDZawieszDo.AddDays(1.0d)
                    &&
                    row.KHPDZawieszDo.AddDays(1.0d) <= dataDo            
                    ))
                    {
                        RuchZatrudnienia ruch = StworzRuchZatrudnieniaTypuB(row);
                        wynik.Add(ruch);
                    }
                    continue;
                }

                //Przypadek E - zmiany typu E (początek umowy, gdy istnieje poprzednia umowa)
                if (
                    dataOd <= row.DataUmowyOd && row.DataUmowyOd <= dataDo
                    &&
                    row.IstniejePoprzedniaZakonczona
                    && row.KHPTypZmiany == "U"
                    &&
                    warunki.ZakresZamian == ZakresZmianEnum.WszystkieZmianyUmow
                    )
                    {
                        RuchZatrudnienia ruch = StworzRuchZatrudnieniaTypuE(row);
                        wynik.Add(ruch);
                        continue;
                    }

                //Przypadek F - zmiany typu F - zakończenia umowy, gdy istnieje kolejna umowa przedłużająca 
                if (!row.IsDataZakonczNull() 
                    && dataOd <= row.DataZakoncz.AddDays(1.0d) 
                    && row.DataZakoncz.AddDays(1.0d) <= dataDo
                    && row.IstniejeNastepnaPrzedluzona
                    && row.KHPTypZmiany == "Z"
                    && warunki.ZakresZamian == ZakresZmianEnum.WszystkieZmianyUmow
                    )
                {
                    RuchZatrudnienia ruch = StworzRuchZatrudnieniaTypuF(row);
                    wynik.Add(ruch);
                }

                // w każdym innym przypadku - nie zgadza się data zmiany
            }
            
            //Zwraca otrzymaną tablicę z danymi
            return wynik.ToArray();
        }
        /// <summary>
        /// Zwraca datę dla której wyznaczony jest aktualny stan zatrudnienia
        /// </summary>
        public DateTime DajDateNaliczeniaStanuZatrudnienia(RaportMiesiecznyWarunki warunki)
        {
            // Last day of the previous month; Miesiac 1 yields 31 December of the year before Rok.
            return new DateTime(warunki.Rok, warunki.Miesiac, 1).AddDays(-1.0d);
        }
        /// <summary>
        /// Sprawdza czy korzystając ze statystyk można używać starych wartości danych 
        /// </summary>
        public bool CzyWarunkiStatystykZgodne(
            int poprzedniRok,
            int poprzedniMiesiac,
            StatusUmowyEnum poprzedniStatusOsob,
            RaportMiesiecznyWarunki warunki)
        {
            // Compares the three inputs that DajStanNaDzienZeStatystyk depends on: year, month and
            // StatusOsob.
            return poprzedniRok == warunki.Rok && poprzedniMiesiac == warunki.Miesiac && poprzedniStatusOsob == warunki.StatusOsob;
        }
        /// <summary>
        /// Zwraca stan zatrudnienia wg statystyk
        /// </summary>
        public Dictionary<StatusUmowyEnum, int> DajStanNaDzienZeStatystyk(RaportMiesiecznyWarunki warunki)
        {
            DateTime dataNaliczenia = DajDateNaliczeniaStanuZatrudnienia(warunki);
            Dictionary<StatusUmowyEnum, int> wynik = new Dictionary<StatusUmowyEnum, int>();

            CntrlKPStatystyki cntrlStatystyki = new CntrlKPStatystyki(upr);
            // Makes sure a daily calculation exists and is current before any count is read: it is
            // created if missing and recalculated if stale.
            if (!cntrlStatystyki.CzyIstniejeNaliczenie(XKPConst.SymbolXNagObEw, dataNaliczenia))
            {
                cntrlStatystyki.NoweNaliczenieDzienne(XKPConst.SymbolXNagObEw, dataNaliczenia);
            }
            else if (!cntrlStatystyki.CzyNaliczenieJestAktualne(XKPConst.SymbolXNagObEw, dataNaliczenia))
            {
                cntrlStatystyki.PrzeliczNaliczenieDzienne(XKPConst.SymbolXNagObEw, dataNaliczenia);
            }

            // The Aktywna entry is always present and uses the overload without a status code.
            wynik.Add(StatusUmowyEnum.Aktywna,
                cntrlStatystyki.DajLiczbeOsobDanegoDnia(dataNaliczenia, false));

            // Aktywna adds the five other statuses, six keys in all; each other listed status adds
            // only its own key. No branch adds Aktywna again, so Dictionary.Add cannot meet a
            // duplicate key.
            switch (warunki.StatusOsob)
            {
                case StatusUmowyEnum.Aktywna:
                    wynik.Add(StatusUmowyEnum.Realizacja, WyliczStanOsobZeStatystyk(StatusUmowyEnum.Realizacja, dataNaliczenia, cntrlStatystyki));
                    wynik.Add(StatusUmowyEnum.Zawieszona, WyliczStanOsobZeStatystyk(StatusUmowyEnum.Zawieszona, dataNaliczenia, cntrlStatystyki));
                    wynik.Add(StatusUmowyEnum.Odwołana, WyliczStanOsobZeStatystyk(StatusUmowyEnum.Odwołana, dataNaliczenia, cntrlStatystyki));
                    wynik.Add(StatusUmowyEnum.Zakończona, WyliczStanOsobZeStatystyk(StatusUmowyEnum.Zakończona, dataNaliczenia, cntrlStatystyki));
                    wynik.Add(StatusUmowyEnum.Wygasła, WyliczStanOsobZeStatystyk(StatusUmowyEnum.Wygasła, dataNaliczenia, cntrlStatystyki)); 
                    break;
                case StatusUmowyEnum.Zawieszona:
                    wynik.Add(StatusUmowyEnum.Zawieszona, WyliczStanOsobZeStatystyk(StatusUmowyEnum.Zawieszona, dataNaliczenia, cntrlStatystyki));
                    break;
                case StatusUmowyEnum.Wygasła:
                    wynik.Add(StatusUmowyEnum.Wygasła, WyliczStanOsobZeStatystyk(StatusUmowyEnum.Wygasła, dataNaliczenia, cntrlStatystyki));
                    break;
                case StatusUmowyEnum.Zakończona:
                    wynik.Add(StatusUmowyEnum.Zakończona, WyliczStanOsobZeStatystyk(StatusUmowyEnum.Zakończona, dataNaliczenia, cntrlStatystyki));
                    break;
                case StatusUmowyEnum.Odwołana:
                    wynik.Add(StatusUmowyEnum.Odwołana, WyliczStanOsobZeStatystyk(StatusUmowyEnum.Odwołana, dataNaliczenia, cntrlStatystyki));
                    break;
                case StatusUmowyEnum.Realizacja:
                    wynik.Add(StatusUmowyEnum.Realizacja, WyliczStanOsobZeStatystyk(StatusUmowyEnum.Realizacja, dataNaliczenia, cntrlStatystyki));
                    break;
            }

            return wynik;
        }
        private int WyliczStanOsobZeStatystyk(StatusUmowyEnum statusUmowy, DateTime dataNaliczenia, CntrlKPStatystyki cntrlStatystyki)
        {
            // Converts the enum through RaportMiesiecznyWarunki.DajKod into the code the
            // statistics query takes.
            return cntrlStatystyki.DajLiczbeOsobDanegoDnia(dataNaliczenia, RaportMiesiecznyWarunki.DajKod(statusUmowy), false);
        }

        #region funkcje tworzące wiersz tabeli raportu

        /// <summary>
        /// Builds the row for a contract start with no earlier ended contract; the extra query must
        /// return exactly one row, otherwise ApplicationException is thrown.
        /// </summary>
        private RuchZatrudnienia StworzRuchZatrudnieniaTypuA(DSRuchZatrMies.KPKUPiCRow row)
        {
            RuchZatrudnienia ruch = new RuchZatrudnienia();
            //Zdobycie dodatkowych danych, których nie dostarczyła kwerenda DS
            DSRuchZatrMiesDaneKodAE daneDod = bazaDanych.DajDaneKodUmowyAlubE(row.TypUmowy, row.NrEwid, row.NrUmowy);
            
            if (!(daneDod.DaneKodAE.Count == 1))
            {
                throw new ApplicationException("Nie można odszukać danych dodatkowych dla umowy");
            }

            DSRuchZatrMiesDaneKodAE.DaneKodAERow rd = daneDod.DaneKodAE[0];
            // KodZmiany must be set before WypelnijWspolnePola, which switches on its first
            // character.
            ruch.KodZmiany = "A" + rd.KupicKodUmowy;
            ruch.DataZmiany = row.DataUmowyOd;

            WypelnijWspolnePola(ruch, row);

            // The description is built after WypelnijWspolnePola because DataWaznosci is only
            // filled there. When no end date exists, Trim removes any trailing space.
            ruch.OpisZmianyImienny = string.Format(
                "{0} {1}{2}",
                rd.KupicKodUmowy,
                rd.KpSlUmNazwa,
                ruch.DataWaznosci.HasValue ? 
                 " do " + ruch.DataWaznosci.Value.ToShortDateString() : 
                 string.Empty
                 ).Trim();

            // The summary description leaves out the validity date, so rows with the same code and
            // name read the same.
            ruch.OpisZmianyZbiorczy = string.Format("{0} {1}", rd.KupicKodUmowy, rd.KpSlUmNazwa).Trim();

            return ruch;
        }

        /// <summary>
        /// Builds the row for a contract end; the date of change is the day after DataZakoncz,
        /// matching the test in GenerujDaneWydruku.
        /// </summary>
        private RuchZatrudnienia StworzRuchZatrudnieniaTypuD(DSRuchZatrMies.KPKUPiCRow row)
        {
            RuchZatrudnienia ruch = new RuchZatrudnienia();
            //Zdobycie dodatkowych danych, których nie dostarczyła kwerenda DS
            DSRuchZatrMiesDaneKodDF daneDod = bazaDanych.DajDaneKodUmowyDlubF(row.TypUmowy, row.NrEwid, row.NrUmowy);
            
            if (!(daneDod.DaneKodDF.Count == 1))
            {
                throw new ApplicationException("Nie można odszukać danych dodatkowych dla umowy");
            }

            DSRuchZatrMiesDaneKodDF.DaneKodDFRow rd = daneDod.DaneKodDF[0];
            ruch.KodZmiany = "D" + rd.KupicKodZakoncz;

            ruch.OpisZmianyImienny = string.Format(
                "{0} {1}",
                rd.KupicKodZakoncz,
                rd.IsKpSlZUmowyNazwaNull() ? "" : rd.KpSlZUmowyNazwa).Trim();

            ruch.OpisZmianyZbiorczy = ruch.OpisZmianyImienny;

            ruch.DataZmiany = row.DataZakoncz.AddDays(1.0d);
            
            WypelnijWspolnePola(ruch, row);
                        
            return ruch;
        }
        /// <summary>
        /// Builds the row for the start of a suspension; the extra query is also keyed by
        /// KHPDataZmiany, which becomes the date of change.
        /// </summary>
        private RuchZatrudnienia StworzRuchZatrudnieniaTypuC(DSRuchZatrMies.KPKUPiCRow row)
        {
            RuchZatrudnienia ruch = new RuchZatrudnienia();
            //Zdobycie dodatkowych danych, których nie dostarczyła kwerenda DS
            DSRuchZatrMiesDaneKodBC daneDod = 
                bazaDanych.DajDaneKodUmowyBlubC(row.TypUmowy, row.NrEwid, row.NrUmowy, row.KHPDataZmiany);
            
            if (!(daneDod.DaneKodBC.Count == 1))
            {
                throw new ApplicationException("Nie można odszukać danych dodatkowych dla umowy");
            }

            DSRuchZatrMiesDaneKodBC.DaneKodBCRow rd = daneDod.DaneKodBC[0];
            
            // Case C and case B use the same lookup and differ only in the prefix letter and the
            // date.
            ruch.KodZmiany = "C" + rd.KPKHPKodZawiesz;

            ruch.OpisZmianyImienny = string.Format(
                "{0} {1}",
                rd.IsXSlSkPlKodSklNull() ? "" : rd.XSlSkPlKodSkl,
                rd.IsXSlSkPlNazwaSkrNull() ? "" : rd.XSlSkPlNazwaSkr).Trim();

            ruch.OpisZmianyZbiorczy = ruch.OpisZmianyImienny;
            
            ruch.DataZmiany = row.KHPDataZmiany;
            
            WypelnijWspolnePola(ruch, row);

            return ruch;
        }
        /// <summary>
        /// Builds the row for the end of a suspension. The extra data is looked up by
        /// KHPDataZmiany, but the row is dated the day after KHPDZawieszDo.
        /// </summary>
        private RuchZatrudnienia StworzRuchZatrudnieniaTypuB(DSRuchZatrMies.KPKUPiCRow row)
        {
            RuchZatrudnienia ruch = new RuchZatrudnienia();
                      
            //Zdobycie dodatkowych danych, których nie dostarczyła kwerenda DS
            DSRuchZatrMiesDaneKodBC daneDod =
                bazaDanych.DajDaneKodUmowyBlubC(row.TypUmowy, row.NrEwid, row.NrUmowy, row.KHPDataZmiany);
            
            if (!(daneDod.DaneKodBC.Count == 1))
            {
                throw new ApplicationException("Nie można odszukać danych dodatkowych dla umowy");
            }

            DSRuchZatrMiesDaneKodBC.DaneKodBCRow rd = daneDod.DaneKodBC[0];
            
            ruch.KodZmiany = "B" + rd.KPKHPKodZawiesz;

            ruch.OpisZmianyImienny = string.Format(
                "{0} {1}",
                rd.IsXSlSkPlKodSklNull() ? "" : rd.XSlSkPlKodSkl,
                rd.IsXSlSkPlNazwaSkrNull() ? "" : rd.XSlSkPlNazwaSkr).Trim();

            ruch.OpisZmianyZbiorczy = ruch.OpisZmianyImienny;
            
            // Set before WypelnijWspolnePola, which uses DataZmiany to find the unit and working
            // time.
            ruch.DataZmiany = row.KHPDZawieszDo.AddDays(1.0d);
            
            WypelnijWspolnePola(ruch, row);
            
            return ruch;
        }
        /// <summary>
        /// Same steps as case A with prefix "E", used when an earlier ended contract exists.
        /// </summary>
        private RuchZatrudnienia StworzRuchZatrudnieniaTypuE(DSRuchZatrMies.KPKUPiCRow row)
        {
                RuchZatrudnienia ruch = new RuchZatrudnienia();
                //Zdobycie dodatkowych danych, których nie dostarczyła kwerenda DS
                DSRuchZatrMiesDaneKodAE daneDod = bazaDanych.DajDaneKodUmowyAlubE(row.TypUmowy, row.NrEwid, row.NrUmowy);
                
                if (!(daneDod.DaneKodAE.Count == 1))
                {
                    throw new ApplicationException("Nie można odszukać danych dodatkowych dla umowy");
                }

                DSRuchZatrMiesDaneKodAE.DaneKodAERow rd = daneDod.DaneKodAE[0];
                ruch.KodZmiany = "E" + rd.KupicKodUmowy;
                ruch.DataZmiany = row.DataUmowyOd;

                WypelnijWspolnePola(ruch, row);
                
                ruch.OpisZmianyImienny = string.Format(
                    "{0} {1}{2}",
                    rd.KupicKodUmowy,
                    rd.KpSlUmNazwa,
                    ruch.DataWaznosci.HasValue ? 
                     " do " + ruch.DataWaznosci.Value.ToShortDateString() : 
                     string.Empty
                     ).Trim();

                ruch.OpisZmianyZbiorczy = string.Format("{0} {1}", rd.KupicKodUmowy, rd.KpSlUmNazwa).Trim();

                return ruch;
            }
      
            
        /// <summary>
        /// Same steps as case D with prefix "F", used when a following extending contract exists.
        /// </summary>
        private RuchZatrudnienia StworzRuchZatrudnieniaTypuF(DSRuchZatrMies.KPKUPiCRow row)
        {
            RuchZatrudnienia ruch = new RuchZatrudnienia();
            //Zdobycie dodatkowych danych, których nie dostarczyła kwerenda DS
            DSRuchZatrMiesDaneKodDF daneDod = bazaDanych.DajDaneKodUmowyDlubF(row.TypUmowy, row.NrEwid, row.NrUmowy);
            
            if (!(daneDod.DaneKodDF.Count == 1))
            {
                throw new ApplicationException("Nie można odszukać danych dodatkowych dla umowy");
            }

            DSRuchZatrMiesDaneKodDF.DaneKodDFRow rd = daneDod.DaneKodDF[0];
            ruch.KodZmiany = "F" + rd.KupicKodZakoncz;

            ruch.OpisZmianyImienny = string.Format(
                "{0} {1}",
                rd.KupicKodZakoncz,
                rd.IsKpSlZUmowyNazwaNull() ? "" : rd.KpSlZUmowyNazwa).Trim();

            ruch.OpisZmianyZbiorczy = ruch.OpisZmianyImienny;

            ruch.DataZmiany = row.DataZakoncz.AddDays(1.0d);
            
            WypelnijWspolnePola(ruch, row);

            return ruch;
        }

        #endregion funkcje tworzące wiersz tabeli raportu

        /// <summary>
        /// Fills the fields shared by all cases and needs KodZmiany and DataZmiany already set; an
        /// unknown first letter throws ArgumentException.
        /// </summary>
        private void WypelnijWspolnePola(RuchZatrudnienia ruch, DSRuchZatrMies.KPKUPiCRow row)
        {
            ruch.NrEwid = row.NrEwid;
            ruch.TypUmowy = row.TypUmowy;
            ruch.NrUmowy = row.NrUmowy;
            // When the second given name is empty, TrimEnd drops the trailing space.
            ruch.NazwiskoImiona = string.Format("{0} {1} {2}", row.XKOPNazwisko, row.XKOPImie1, row.XKOPImie2).TrimEnd();
            // Any value other than 'M' maps to Kobieta.
            ruch.Plec = row.XKOPPlec == 'M' ? PlecEnum.Mezczyzna : PlecEnum.Kobieta;
            ruch.Status = row.StatusZatrudnienia;
            // Starts and suspension ends (A, B, E) count +1; suspension starts and contract ends
            // (C, D, F) count -1.
            switch (ruch.KodZmiany[0])
            {
                case 'A':
                case 'B':
                case 'E':
                    ruch.Licznik = 1;
                    break;
                case 'C':
                case 'D':
                case 'F':
                    ruch.Licznik = -1;
                    break;
                default:
                    throw new ArgumentException("Nieznany kod zmiany: " + ruch.KodZmiany[0]);
            }
            DSRuchZatrMiesKomorkaEtat dsKomorkaEtat = null;
            switch (ruch.KodZmiany[0])
            {
                case 'A':   //Przypadek A - zmiany typu A
                case 'E':   //Przypadek E - zmiany typu E (początek umowy, gdy istnieje poprzednia umowa)                
                    // Case A and case E use one lookup, the other four cases another; both are
                    // keyed by the date of change.
                    dsKomorkaEtat = bazaDanych.DajKomorkeEtatDlaAlubE(ruch.TypUmowy, ruch.NrEwid, ruch.NrUmowy, ruch.DataZmiany);
                    break;
                case 'B':   //Przypadek B - zawieszenie umowy
                case 'C':   //Przypadek C - zmiana umowy zawieszonej        
                case 'D':   //Przypadek D - zmiany typu D
                case 'F':   //Przypadek F - zmiany typu F - zakończenia umowy, gdy istnieje kolejna umowa przedłużająca 
                    dsKomorkaEtat = bazaDanych.DajKomorkeEtatDlaBCDlubF(ruch.TypUmowy, ruch.NrEwid, ruch.NrUmowy, ruch.DataZmiany);
                    break;
                default:
                    throw new ArgumentException("Nieznany kod zmiany: " + ruch.KodZmiany[0]);
            }
            // Only the first returned row is read, so the lookup must return at least one row.
            DSRuchZatrMiesKomorkaEtat.KomorkaEtatRow krole = dsKomorkaEtat.KomorkaEtat[0];
            ruch.Komorka = krole.KPKHPKomorka;
            // The working-time string is parsed by WymiarEtatu.FromString00L00M and stored as its
            // decimal value.
            ruch.Etat = new WymiarEtatu().FromString00L00M(krole.KPKHPEtat).DecimalEtat;

            // DataZakoncz takes precedence over DataUmowyDo; when both are null, DataWaznosci is
            // left unset.
            if (!row.IsDataZakonczNull())
            {
                ruch.DataWaznosci = row.DataZakoncz;
            }
            else if (!row.IsDataUmowyDoNull())
            {
                ruch.DataWaznosci = row.DataUmowyDo;
            }
        }

        #endregion funkcje przetwarzania danych
    }
}
