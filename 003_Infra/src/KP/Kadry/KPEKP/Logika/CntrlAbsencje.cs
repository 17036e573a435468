using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using Infra.Bezpieczenstwo;
using Infra.Typy;
using Infra.Testy;
using Infra.KP.Dziedzinowa;
using Infra.XInfra;
using Infra.XInfra.XKP.StrukturyDanychKP;
using static Infra.XInfra.XKP.StrukturyDanychKP.TypySkladnikowPlac;
using Infra.XInfra.XKP;
using Infra.Obliczenia;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.KP.Wspolne.Logika;
using Infra.KP.Wspolne.Model;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Kadry.KPEKP.DostepDoDanych;
using Infra.XInfra.Wspolne;
using Infra.XInfra.XKP.Wspolne.DostepDoDanych;
using Infra.XInfra.XKP.Wspolne.Model;
using Infra.KP.Kadry.KPEKP_ABSENC.Model;

namespace Infra.KP.Kadry.KPEKP.Logika
{
    /// <summary>
    /// Klasa kontrolera modułu KP w którym znajdują się przypadki użycia systemu KADRY.
    /// </summary>
    public class CntrlAbsencje : ICntrlAbsencje
    {
        private Uprawnienia upr = null;
        private IDaneAbsencje bazaDanych = null;

        /// <summary>
        /// Tworzy kontroler przypadku użycia systemu KADRY.
        /// </summary>
        /// <param name="upr"></param>
        public CntrlAbsencje(Uprawnienia upr)
        {
            this.upr = upr;
            this.bazaDanych = new DostepDoDanych.DaneAbsencje(upr.DajDostepBd());
        }

        /// <summary>
        /// Tworzy kontroler przypadku użycia systemu KADRY.
        /// </summary>
        /// <param name="upr">Obiekt uprawnień.</param>
        /// <param name="bazaDanych">Klasa bazowa danych. Używana do testów.</param>
        public CntrlAbsencje(Uprawnienia upr, IDaneAbsencje bazaDanych)
        {
            this.upr = upr;
            this.bazaDanych = bazaDanych;
        }

        /// <summary>Funkcja zwraca dni i godziny robocze wg kalendarza KP lub harmonogramu w podanym okresie.</summary>
        /// <param name="odDnia">Data początku okresu.</param>
        /// <param name="doDnia">Data końca okresu.</param>
        /// <param name="umowaId">Identyfikator umowy</param>
        /// <param name="wynik">Wynikowa struktura DniGodzRobocze</param>
        /// <returns>Zwraca informację czy prawidłowo wyliczono wymiar.</returns>
        public bool KPKalCzasRob(DateTime odDnia, DateTime doDnia, UmowaIdentyfikator umowaId, out DniGodzRobocze wynik)
        {
            // The typed contract identifier is turned into its code so that both overloads share
            // one calculation.
            return KPKalCzasRob(odDnia, doDnia, umowaId.NrEwid, KPEnumRozszerzenia.DajKod(umowaId.TypUmowy), umowaId.NrUmowy, out wynik);
        }

        /// <summary>Funkcja zwraca dni i godziny robocze wg kalendarza KP lub harmonogramu w podanym okresie.</summary>
        /// <param name="odDnia">Data początku okresu.</param>
        /// <param name="doDnia">Data końca okresu.</param>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy">Typ umowy: 0 - umowa o pracę, 1 - umowa cywilnoprawna.</param>
        /// <param name="nrUmowy">Numer umowy.</param>
        /// <param name="wynik">Wynikowa struktura DniGodzRobocze</param>
        /// <returns>Zwraca informację czy prawidłowo wyliczono wymiar.</returns>
        public bool KPKalCzasRob(DateTime odDnia, DateTime doDnia, int nrEwid, string typUmowy, string nrUmowy, out DniGodzRobocze wynik)
        {
            bool retVal = true;

            DSAbsencje ds = new DSAbsencje();
            DSAbsencje.KPHarmCzPDataTable tblHarmonogram = ds.KPHarmCzP;
            this.bazaDanych.DajDaneZKPHarmCzP(tblHarmonogram, nrEwid, typUmowy, nrUmowy, odDnia, doDnia);

            int iloscDniRoboczych = 0;
            decimal godzinyRoboczeRaw = 0m;
            WymiarCzasuHMS godzinyRobocze = new WymiarCzasuHMS();
            WymiarEtatu wymiarEtatu = new WymiarEtatu();

            // Time of day is dropped so that each date in the range is counted once, with both
            // ends included.
            odDnia = odDnia.Date;
            doDnia = doDnia.Date;

            //sumujemy dni kolejno po dacie
            for (DateTime i = odDnia; i <= doDnia; i = i.AddDays(1))
            {
                DSAbsencje.KPHarmCzPRow rowHarmonogram = tblHarmonogram.FindByDataDD(i);

                // For a given day the schedule takes priority over the contract calendar.
                if (rowHarmonogram != null)
                {
                    if (rowHarmonogram.GodzNomin > 0.0M)
                    {
                        iloscDniRoboczych++;
                        // Schedule hours already cover the employee's actual hours, so they are
                        // not scaled by FTE.
                        godzinyRobocze.InfraSqlHM = rowHarmonogram.GodzNomin;
                        godzinyRoboczeRaw += godzinyRobocze.DecimalHM;
                    }
                }
                else
                {
                    //nie ma harmonogramu, patrzmy na kalendarz umowy pracy
                    DSAbsencje.KPKHPRow rowKalendarz = this.KPJakiKalPrac(nrEwid, typUmowy, nrUmowy, i);

                    if (rowKalendarz != null && !rowKalendarz.IsKPKalenDatyGodzNomNull())
                    {
                        if (rowKalendarz.KPKalenDatyGodzNom > 0.0M)
                        {
                            iloscDniRoboczych++;
                            //przeliczamy ja na godziny i etat
                            godzinyRobocze.InfraSqlHM = rowKalendarz.KPKalenDatyGodzNom;
                            wymiarEtatu = wymiarEtatu.FromString00L00M(rowKalendarz.Etat);
                            // Calendar hours are for a full-time post and are scaled by FTE. 8:00
                            // at 1/2 FTE counts as 4:00.
                            godzinyRoboczeRaw += (godzinyRobocze.DecimalHM * wymiarEtatu.DecimalEtat);
                        }
                    }
                    else
                    {
                        //nie ma ani kalendarza i harmonogramu, nie wyliczy się.
                        retVal = false;
                    }
                }
            }

            wynik = new DniGodzRobocze();
            wynik.DniRobocze = iloscDniRoboczych;
            wynik.GodzinyRobocze.DecimalHM = godzinyRoboczeRaw;

            return retVal;
        }

        /// <summary>Pobiera dane o kalendarzu prac dla wybranego dnia i dla konkretnej umowy. Typ umowy i grupa umów zostanie automatycznie ustalona na podstawie umowy pracownika.</summary>
        /// <param name="umowaId">Identyfikator umowy</param>
        /// <param name="dataKal">Data dla której szukany jest kalendarz prac.</param>
        /// <returns>Zwraca wiersz danych kalendarza prac dla podanego dnia i umowy.</returns>
        public DSAbsencje.KPKHPRow KPJakiKalPrac(UmowaIdentyfikator umowaId, DateTime dataKal)
        {
            return KPJakiKalPrac(umowaId.NrEwid, KPEnumRozszerzenia.DajKod(umowaId.TypUmowy), umowaId.NrUmowy, dataKal);
        }

        /// <summary>Pobiera dane o kalendarzu prac dla wybranego dnia i dla konkretnej umowy. Typ umowy i grupa umów zostanie automatycznie ustalona na podstawie umowy pracownika.</summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy">Typ umowy: 0 - umowa o pracę, 1 - umowa cywilnoprawna.</param>
        /// <param name="nrUmowy">Numer umowy.</param>
        /// <param name="dataKal">Data dla której szukany jest kalendarz prac.</param>
        /// <returns>Zwraca wiersz danych kalendarza prac dla podanego dnia i umowy.</returns>
        public DSAbsencje.KPKHPRow KPJakiKalPrac(int nrEwid, string typUmowy, string nrUmowy, DateTime dataKal)
        {
            DSAbsencje ds = new DSAbsencje();

            this.bazaDanych.DajKalendarzZKPKHP(ds.KPKHP, nrEwid, typUmowy, nrUmowy, dataKal);                

            DSAbsencje.KPKHPRow retVal = null;
            // Zero rows or several rows for the day both give null, so the caller cannot tell an
            // ambiguous calendar from a missing one.
            if (ds.KPKHP.Count == 1)
            {
                retVal = ds.KPKHP[0];
            }

            return retVal;
        }

        /// <summary>Pobiera dane z historii KP o kalendarzach prac pracownika w zadanym przedziale.</summary>
        /// <param name="umowaId">Identyfikator umowy</param>
        /// <param name="dodajDniPoprzedzajaceUmowe">Jeżeli wartość jest true to dodaje do okresu podany okres poprzedzający umowę w celu wykrycia zmian kalendarza przed rozpoczęciem umowy.</param>
        /// <param name="dataOd">Data od której pobranie</param>
        /// <param name="dataDo">Data do której pobranie</param>
        /// <returns></returns>
        public DSAbsencje.KPKHPDataTable KPJakiKalPrac(UmowaIdentyfikator umowaId, bool dodajDniPoprzedzajaceUmowe, DateTime dataOd, DateTime dataDo)
        {
            return KPJakiKalPrac(umowaId.NrEwid, KPEnumRozszerzenia.DajKod(umowaId.TypUmowy), umowaId.NrUmowy, dodajDniPoprzedzajaceUmowe, dataOd, dataDo);
        }

        /// <summary>Pobiera dane z historii KP o kalendarzach prac pracownika w zadanym przedziale.</summary>
        /// <param name="nrEwid">Identyfikator pracownika.</param>
        /// <param name="typUmowy">Typ umowy</param>
        /// <param name="nrUmowy">Numer umowy</param>
        /// <param name="dodajDniPoprzedzajaceUmowe">Jeżeli wartość jest true to dodaje do okresu podany okres poprzedzający umowę w celu wykrycia zmian kalendarza przed rozpoczęciem umowy.</param>
        /// <param name="dataOd">Data od której pobranie</param>
        /// <param name="dataDo">Data do której pobranie</param>
        /// <returns></returns>
        public DSAbsencje.KPKHPDataTable KPJakiKalPrac(int nrEwid, string typUmowy, string nrUmowy, bool dodajDniPoprzedzajaceUmowe, DateTime dataOd, DateTime dataDo)
        {
            DSAbsencje ds = new DSAbsencje();

            if (dodajDniPoprzedzajaceUmowe)
            {
                bazaDanych.DajKalendarzZKPKHPDodajDniPoprzedzajaceUmowe(ds.KPKHP, nrEwid, typUmowy, nrUmowy, dataOd, dataDo);
            }
            else
            {
                bazaDanych.DajKalendarzZKPKHP(ds.KPKHP, nrEwid, typUmowy, nrUmowy, dataOd, dataDo);
            }

            return ds.KPKHP;
        }

        /// <summary>Funkcja wylicza należny i wykorzystany limit rocznego przysługującego pracownikowi urlopu w wybranym roku.</summary>
        /// <param name="rok">Rok kalendarzowy za który wyliczone mają być limity</param>
        /// <param name="kodAbsencji">Kod słownikowy dla rodzaju abscencji.</param>
        /// <param name="nrEwid">NrEwid pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy pracy</param>
        /// <returns>Zwraca strukturkę informacji o przysługującym urlopie oraz wykorzystanych urlopach. Na podstawie tych danych można policzyć pozostały urlop.</returns>
        public KPLimitAbsStan2 KPEKP_ABS_STAN(int rok, string kodAbsencji, int nrEwid, string podstDodat)
        {
            KPLimitPrzyslugujacyRok? limitPrzyslugujacy = this.KPDaj_LimitP_Rok(rok, kodAbsencji, nrEwid, podstDodat);

            // Without any employee limit rows, the yearly default from the limit table is used, at
            // 8 hours for each day.
            if (!limitPrzyslugujacy.HasValue)
            {
                //brak limitów pracownika, przyjmujemy limit roczny z tabeli limitów
                DSAbsencje.KPLimityRokRow limitDni = KPDaj_LimitS_Rok(rok, kodAbsencji);
                if (limitDni != null)
                {
                    KPLimitPrzyslugujacyRok limitPrzyslugujacy2 = new KPLimitPrzyslugujacyRok();
                    limitPrzyslugujacy2.PrzysDni = limitDni.MaxRok;
                    limitPrzyslugujacy2.PrzysGodz = WymiarCzasuHMS.FromInfraSqlHM(limitDni.MaxRok * 8m);
                    limitPrzyslugujacy = limitPrzyslugujacy2;
                }
            }

            KPLimityAbsPrac[] limityAbs = bazaDanych.DajLimityAbsencjiRokDlaUmowySkaldnika(nrEwid, rok, KPEnumParser.DajTypUmowyOPrace(podstDodat), kodAbsencji);
            KPLimitAbsencji limitWykorzystany = this.KPDaj_GabS_Rok(nrEwid, rok, kodAbsencji, podstDodat, limityAbs);

            KPLimitAbsencji? limitPozostaly = null;
            if (limitPrzyslugujacy.HasValue)
            {
                KPLimitAbsencji limitPoz = new KPLimitAbsencji();
                // Remaining days are the days granted plus the carried-over (BO) days minus the
                // days used.
                limitPoz.LimitDni = limitPrzyslugujacy.Value.PrzysDni + limitPrzyslugujacy.Value.BODni - limitWykorzystany.LimitDni;

                limitPoz.LimitDniNZ = limitPrzyslugujacy.Value.PrzysTel - limitWykorzystany.LimitDniNZ;

                // The hours remaining are calculated only when some hours have been used.
                // Otherwise LimitGodzin keeps its default value.
                if (limitWykorzystany.LimitGodzin.DecimalHM > 0.0M)
                {
                    //licznie limit godzin
                    limitPoz.LimitGodzin = limitPrzyslugujacy.Value.PrzysGodz - limitWykorzystany.LimitGodzin;
                }

                ICntrlHarmonogramy cntrlHarmonogramy = IoC.DajObiekt<ICntrlHarmonogramy>();
                // For holiday leave the remaining hours are set again as remaining days times the
                // daily norm of the newest limit with a non-zero norm. 5 days at 8:00 gives 40:00.
                if (cntrlHarmonogramy.DajSkladnikPlac(kodAbsencji).typSkPl == SlownikA.UrlopWypoczynkowy.MaskaTypu)
                {
                    //dla urlopu wypoczynkowego godziny liczymy wg normy dobowej z ostatniego limitu
                    KPLimityAbsPrac ostatniLimit = limityAbs
                        .Where(limit => limit.normaDob != 0.0M)
                        .OrderByDescending(limit => limit.dataUprawn)
                        .FirstOrDefault();
                    if (ostatniLimit != null)
                    {
                        limitPoz.LimitGodzin = WymiarCzasuHMS.FromInfraSqlHM(ostatniLimit.normaDob) * limitPoz.LimitDni;
                    }
                }

                limitPozostaly = limitPoz;
            }

            //suma limitów z akcją WE
            KPLimitAbsencji? limitWykorzystanyWE = null;
            // WE rows add up the equivalent entries written at dismissal. Callers take them off
            // what can be carried over.
            IEnumerable<KPLimityAbsPrac> limityWE = limityAbs.Where(rw => rw.akcja3 == "WE");
            if (limityWE != null && limityWE.Count() > 0)
            {
                WymiarCzasuHMS godzinyWE = WymiarCzasuHMS.Zero;
                KPLimitAbsencji limitWE = new KPLimitAbsencji();
                limitWE.LimitDni = 0.0M;
                foreach (KPLimityAbsPrac limitRow in limityWE)
                {
                    limitWE.LimitDni += limitRow.limitDni;
                    godzinyWE += WymiarCzasuHMS.FromInfraSqlHM(limitRow.limitGodz);
                }
                limitWE.LimitGodzin = godzinyWE;
                limitWykorzystanyWE = limitWE;
            }

            KPLimitAbsStan2 wynik = new KPLimitAbsStan2();
            wynik.LimitPrzyslugujacy = limitPrzyslugujacy;
            wynik.LimitWykorzystany = limitWykorzystany;
            wynik.LimitPozostaly = limitPozostaly;
            wynik.LimitWykorzystanyWE = limitWykorzystanyWE;

            return wynik;
        }

        /// <summary>Dopisuje lub aktualizuje limit urlopu zaległego (akcja BO) dla umowy cywilnoprawnej zawartej w ciągłości z wcześniejszą umową.</summary>
        /// <param name="data">Data rozpoczęcia umowy.</param>
        /// <param name="kodAbs">Kod słownikowy dla rodzaju abscencji.</param>
        /// <param name="nrEwid">NrEwid pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy pracy.</param>
        /// <returns>Zwraca numer umowy, dla której zapisano limit, lub null gdy nie ma odpowiedniej umowy.</returns>
        public string KP_URLOP_BO(DateTime data, string kodAbs, int nrEwid, TypUmowyOPraceEnum podstDodat)
        {
            string retVal = null;

            ICntrlZatrudnienie cntrlKpZatr = IoC.DajObiekt<ICntrlZatrudnienie>();

            //Czy umowa cywilnoprawna jest ważna na wskazany dzień
            UmowaIdentyfikator umowaCyw = cntrlKpZatr.DajUmoweWaznaNaDzien(nrEwid, TypUmowyEnum.UmowaCywilnoprawna, podstDodat, data);
            // A carried-over entry is written only when a civil contract is in force on the given
            // day and another contract was in force the day before, so the two run without a
            // break.
            if (umowaCyw == null)
            {
                return retVal;
            }

            // Czy wcześniej istniała inna umowa 
            UmowaIdentyfikator umowaPracaCyw = cntrlKpZatr.DajUmoweWaznaNaDzien(umowaCyw, data.AddDays(-1));
            if (umowaPracaCyw == null)
            {
                return retVal;
            }

            retVal = umowaCyw.NrUmowy;

            //stan limitu za poprzedni rok
            KPLimitAbsStan2 valPKW = KPEKP_ABS_STAN(data.Year - 1, kodAbs, nrEwid, KPEnumRozszerzenia.DajKod(podstDodat));

            UmowaIdentyfikator umHarm = cntrlKpZatr.DajPierwszaUmoweWCiaglosci(umowaCyw);
            KrotkieDaneUmowy umHarmDat = cntrlKpZatr.DajUmoweKrotkieDane(umHarm);

            decimal dniOficjalnePoprzednie = 0.0M;
            decimal dniNaZlecenie = valPKW.LimitPozostaly.Value.LimitDni;
            if (valPKW.LimitWykorzystanyWE.HasValue)
            {
                dniNaZlecenie -= valPKW.LimitWykorzystanyWE.Value.LimitDni;
            }

            WymiarCzasuHMS godzinyOficjalnePoprzednie = new WymiarCzasuHMS();
            WymiarCzasuHMS godzNaZlecenie = valPKW.LimitPozostaly.Value.LimitGodzin;
            if (valPKW.LimitWykorzystanyWE.HasValue)
            {
                godzNaZlecenie -= valPKW.LimitWykorzystanyWE.Value.LimitGodzin;
            }

            //przy zatrudnieniu dłuższym niż 3 lata ograniczamy limit do sumy limitów z ostatnich 3 lat
            if (umHarmDat.DataUmowyOd.Year < data.Year - 3)
            {
                for (int minus = 1; minus <= 3; minus++)
                {
                    foreach (KPLimityAbsPrac limity in bazaDanych.DajLimityAbsencjiRokDlaUmowySkaldnika(nrEwid, data.Year - minus, podstDodat, kodAbs))
                    {
                        if (limity.akcja3 != "BO" && limity.akcja3 != "WE")
                        {
                            dniOficjalnePoprzednie += limity.limitDni;
                            godzinyOficjalnePoprzednie += WymiarCzasuHMS.FromInfraSqlHM(limity.limitGodz);
                        }
                    }
                }

                dniNaZlecenie = Math.Min(dniNaZlecenie, dniOficjalnePoprzednie);

                // The hours cap applies only when some hours were actually granted in those years.
                if (godzNaZlecenie > godzinyOficjalnePoprzednie && godzinyOficjalnePoprzednie.InfraSqlHM > 0)
                {
                    godzNaZlecenie = godzinyOficjalnePoprzednie;
                }
            }

            // Only one BO row is kept for each date. An existing row is updated instead of a
            // second one being added.
            KPLimityAbsPrac[] limityAbsBO = this.bazaDanych.DajLimityAbsencjiPracDlaUmowySkaldnikaAkcji(nrEwid, data, podstDodat, kodAbs, "BO");
            KPLimityAbsPrac limityAbsBORow = limityAbsBO.FirstOrDefault();
            if (limityAbsBORow == null)
            {
                limityAbsBORow = new KPLimityAbsPrac();
                limityAbsBORow.nrEwid = nrEwid;
                limityAbsBORow.rok = data.Year;
                limityAbsBORow.podstDodat = KPEnumRozszerzenia.DajKod(podstDodat)[0];
                limityAbsBORow.kodSkl = kodAbs;
                limityAbsBORow.dataUprawn = data;
                limityAbsBORow.lpZapisu = bazaDanych.DajLimityAbsPracNastepnyLpZapisu(nrEwid, data.Year, KPEnumRozszerzenia.DajKod(podstDodat), kodAbs, data);
                limityAbsBORow.typUmowy = KPEnumRozszerzenia.DajKod(umowaCyw.TypUmowy)[0];
                limityAbsBORow.nrUmowy = umowaCyw.NrUmowy;
                limityAbsBORow.akcja3 = "BO";
                // A BO row has no FTE, norm or seniority of its own. Only its days and hours
                // count.
                limityAbsBORow.wymEtatu = "000/000";
                limityAbsBORow.normaDob = WymiarCzasuHMS.Zero.InfraSqlHM;
                limityAbsBORow.wymNabytyStaz = WymiarCzasuHMS.Zero.InfraSqlHM;
                limityAbsBORow.wymNabytyStazEtat = WymiarCzasuHMS.Zero.InfraSqlHM;
                limityAbsBORow.opis = "Urlop zaległy";
                limityAbsBORow.ilMcyZatrudn = 0;
                limityAbsBORow.wymPrzysPropDni = WymiarCzasuHMS.Zero.InfraSqlHM;
                limityAbsBORow.limitDni = dniNaZlecenie;
                limityAbsBORow.limitGodz = godzNaZlecenie.InfraSqlHM;
                limityAbsBORow.limitNaZadanie = 0.0M;
                limityAbsBORow.zapisOperatora = false;
                limityAbsBORow.oper = this.upr.Login;
                limityAbsBORow.dataCzas = DateTime.Now;

                this.bazaDanych.DopiszKPLimityAbsPrac(limityAbsBORow);
            }
            else
            {
                limityAbsBORow.limitDni = dniNaZlecenie;
                limityAbsBORow.limitGodz = godzNaZlecenie.InfraSqlHM;
                limityAbsBORow.limitNaZadanie = 0.0M;
                limityAbsBORow.zapisOperatora = false;
                limityAbsBORow.oper = this.upr.Login;
                limityAbsBORow.dataCzas = DateTime.Now;

                this.bazaDanych.ModyfikujKPLimityAbsPrac(limityAbsBORow);
            }

            return retVal;
        }

        /// <summary>
        /// Usuwa z puli urlopów pracownika najstarszy z rok urlop przy zwalnianiu pracownika z pracy.
        /// W przypadku ekwiwalentu urlopu okresowego.
        /// </summary>
        /// <param name="umowaId">Identyfikator umowy.</param>
        /// <param name="dataZwolnienia">Data zwolnienia pracownika, od której zostanie usunięty urlop.</param>
        /// <param name="kodAbs">Kod absencji, z puli której zostanie usunięta część urlopu.</param>
        public void KP_URLOP_EKW(UmowaIdentyfikator umowaId, DateTime dataZwolnienia, string kodAbs)
        {
            KPLimityAbsPrac[] limityPoczatek = DajLimityAbsencjiRokDlaUmowySkaldnika(umowaId.NrEwid, dataZwolnienia.Year, TypUmowyOPraceEnum.UmowaOPrace, kodAbs);
            // Rows up to the dismissal date are sorted newest first. On the same date a WE row
            // sorts before the others, and then higher record numbers come first.
            limityPoczatek = limityPoczatek
                .Where(l => l.dataUprawn <= dataZwolnienia)
                .Select(l => new { l, akcjaSort = l.akcja3 == "WE" ? 0 : 1 })
                .OrderByDescending(a => a.l.dataUprawn)
                .ThenBy(a => a.akcjaSort)                
                .ThenByDescending(a => a.l.lpZapisu)
                .Select(a => a.l).ToArray();
            if (limityPoczatek.Length == 0)
            {
                // Without any limit up to the dismissal date there is nothing to settle, so the
                // method fails.
                throw new InvalidOperationException("Brak limitów");
            }

            int idxPierw = 0;
            // A WE row at the top is the equivalent entry already written for this year. It is
            // updated, not counted in the limit.
            if (limityPoczatek.First().akcja3 == "WE")
            {
                idxPierw = 1;
            }

            KPLimityAbsPrac limitPierwszy = limityPoczatek[idxPierw];

            //znajdź limity za poprzednie rok
            int idxOstatni = -1;
            // The limits for the year run from the first non-WE row up to the row just before a WE
            // row. Without any WE row they run to the end of the list.
            for (int i = idxPierw; i < limityPoczatek.Length; i++)
            {
                KPLimityAbsPrac lim = limityPoczatek[i];
                if (lim.akcja3 == "WE")
                {
                    idxOstatni = i - 1;
                    break;
                }
            }

            if (idxOstatni == -1)
            {
                idxOstatni = limityPoczatek.Length - 1;
            }

            // Leave taken this year is read from every contract that appears in these limit rows,
            // with each contract counted once.
            List<UmowaIdentyfikator> umowy = new List<UmowaIdentyfikator>();
            for (int i = idxPierw; i <= idxOstatni; i++)
            {
                KPLimityAbsPrac lim = limityPoczatek[i];
                UmowaIdentyfikator uzywaneUmowa = new UmowaIdentyfikator(lim.nrEwid, KPEnumParser.DajTypUmowy(lim.typUmowy.ToString()), lim.nrUmowy);
                if (!umowy.Contains(uzywaneUmowa))
                {
                    umowy.Add(uzywaneUmowa);
                }
            }

            List<KPAbsenc> absencje = new List<KPAbsenc>();
            PrzedzialCzasu przedzial = new PrzedzialCzasu(new DateTime(dataZwolnienia.Year, 1, 1), dataZwolnienia);
            foreach (UmowaIdentyfikator uzywanaUmowa in umowy)
            {
                absencje.AddRange(this.DajAbsencjeWOkresie(uzywanaUmowa, przedzial, true));
            }

            //liczymy dni i godziny urlopu wykorzystanego od początku roku
            DniGodzUrlopowe dgu = new DniGodzUrlopowe();
            foreach (KPAbsenc abs in absencje)
            {
                if (abs.kodAbsencji != kodAbs)
                {
                    continue;
                }

                WymiarCzasuHMS? godzRobocze = null;
                if (abs.godzinowa.GetValueOrDefault())
                {
                    godzRobocze = WymiarCzasuHMS.FromInfraSqlHM(abs.godzRobocze.Value);
                }

                UmowaIdentyfikator uzywaneUmowa = new UmowaIdentyfikator(abs.nrEwid.Value, KPEnumParser.DajTypUmowy(abs.typUmowy.Value.ToString()), abs.nrUmowy);
                DniGodzUrlopowe dgu2;
                this.KPKalCzasUrlop(abs.dataOd.Value, abs.dataDo.Value, godzRobocze, uzywaneUmowa, abs.kodAbsencji, out dgu2);
                dgu.DniUrlopowe += dgu2.DniUrlopowe;
                dgu.GodzinyRobocze += dgu2.GodzinyRobocze;
            }

            //wyliczmy jaki limit przysługuje za dany rok kalendarzowy
            decimal limitRocznyDni = 0.0M;
            for (int i = idxPierw; i <= idxOstatni; i++)
            {
                KPLimityAbsPrac limit = limityPoczatek[i];
                limitRocznyDni += limit.limitDni;
            }

            //sprawdźmy czy istnieje już wpis WE za bieżący rok
            KPLimityAbsPrac limityWykorzys = null;
            if (limityPoczatek.First().akcja3 == "WE")
            {
                limityWykorzys = limityPoczatek.First();
            }

            if (limityWykorzys == null)
            {
                limityWykorzys = new KPLimityAbsPrac();

                limityWykorzys.nrEwid = umowaId.NrEwid;
                limityWykorzys.rok = dataZwolnienia.Year;
                limityWykorzys.podstDodat = limitPierwszy.podstDodat;
                limityWykorzys.kodSkl = kodAbs;
                limityWykorzys.dataUprawn = dataZwolnienia;
                limityWykorzys.lpZapisu = bazaDanych.DajLimityAbsPracNastepnyLpZapisu(umowaId.NrEwid, dataZwolnienia.Year, limityWykorzys.podstDodat.ToString(), kodAbs, dataZwolnienia);
                limityWykorzys.typUmowy = KPEnumRozszerzenia.DajKod(umowaId.TypUmowy)[0];
                limityWykorzys.nrUmowy = umowaId.NrUmowy;
                limityWykorzys.akcja3 = "WE";
                limityWykorzys.wymEtatu = limitPierwszy.wymEtatu;
                limityWykorzys.normaDob = limitPierwszy.normaDob;
                limityWykorzys.wymNabytyStaz = WymiarCzasuHMS.Zero.InfraSqlHM;
                limityWykorzys.wymNabytyStazEtat = WymiarCzasuHMS.Zero.InfraSqlHM;
                limityWykorzys.opis = "Ekwiwalent";
                limityWykorzys.ilMcyZatrudn = 0;
                limityWykorzys.wymPrzysPropDni = WymiarCzasuHMS.Zero.InfraSqlHM;
                // The equivalent equals the days granted minus the leave days used since 1
                // January. Hours use the daily norm of the newest limit: 6 days at 8:00 gives
                // 48:00.
                limityWykorzys.limitDni = limitRocznyDni - dgu.DniUrlopowe;
                limityWykorzys.limitGodz = (WymiarCzasuHMS.FromInfraSqlHM(limitPierwszy.normaDob) * limityWykorzys.limitDni).InfraSqlHM;
                limityWykorzys.limitNaZadanie = 0.0M;
                limityWykorzys.zapisOperatora = false;
                limityWykorzys.oper = this.upr.Login;
                limityWykorzys.dataCzas = DateTime.Now;

                bazaDanych.DopiszKPLimityAbsPrac(limityWykorzys);
            }
            else
            {
                limityWykorzys.wymEtatu = limitPierwszy.wymEtatu;
                limityWykorzys.limitDni = limitRocznyDni - dgu.DniUrlopowe;
                limityWykorzys.limitGodz = (WymiarCzasuHMS.FromInfraSqlHM(limitPierwszy.normaDob) * limityWykorzys.limitDni).InfraSqlHM;
                limityWykorzys.zapisOperatora = false;
                limityWykorzys.oper = this.upr.Login;
                limityWykorzys.dataCzas = DateTime.Now;

                bazaDanych.ModyfikujKPLimityAbsPrac(limityWykorzys);
            }
        }

        /// <summary>Funkcja wylicza należny limit rocznego przysługującego pracownikowi urlopu w wybranym roku.</summary>
        /// <param name="rok">Rok kalendarzowy za który wyliczone mają być limity</param>
        /// <param name="kodAbsencji">Kod słownikowy dla rodzaju abscencji.</param>
        /// <param name="nrEwid">NrEwid pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy pracy</param>
        /// <returns>Zwraca strukturkę informacji o przysługującym urlopie w wybranym okresie czasu lub null, gdy brak limitów.</returns>
        public KPLimitPrzyslugujacyRok? KPDaj_LimitP_Rok(int rok, string kodAbsencji, int nrEwid, string podstDodat)
        {
            WymiarCzasuHMS retPrzysGodz = new WymiarCzasuHMS();
            decimal retPrzysDni = 0.0M;
            WymiarCzasuHMS retBOGodz = new WymiarCzasuHMS();
            decimal retBODni = 0.0M;
            decimal retPrzysTel = 0.0M;

            DSAbsencje ds = new DSAbsencje();
            this.bazaDanych.DajLimityAbsencjiPrac(ds.KPLimityAbsPrac, nrEwid, rok, kodAbsencji, podstDodat);

            string typSkPl = this.bazaDanych.DajTypAbsencji(kodAbsencji);

            KPLimitPrzyslugujacyRok? retVal;
            if (ds.KPLimityAbsPrac.Count > 0)
            {
                foreach (DSAbsencje.KPLimityAbsPracRow limit in ds.KPLimityAbsPrac)
                {
                    // BO and WE rows are not part of the yearly grant. BO is added up separately
                    // as carried-over leave, and WE is ignored here.
                    if (limit.Akcja3 != "BO" && limit.Akcja3 != "WE")
                    {
                        WymiarCzasuHMS limitGodz = WymiarCzasuHMS.FromInfraSqlHM(limit.LimitGodz);

                        // Hours and minutes are added separately, so a minute total of 60 or more
                        // is not carried into hours here.
                        retPrzysGodz.Godziny += limitGodz.Godziny;
                        retPrzysGodz.Minuty += limitGodz.Minuty;
                        retPrzysDni += limit.LimitDni;
                        retPrzysTel += limit.LimitNaZadanie;
                    }
                    else if (limit.Akcja3 == "BO")
                    {
                        WymiarCzasuHMS limitGodz = WymiarCzasuHMS.FromInfraSqlHM(limit.LimitGodz);

                        retBOGodz.Godziny += limitGodz.Godziny;
                        retBOGodz.Minuty += limitGodz.Minuty;
                        retBODni += limit.LimitDni;
                    }
                }

                // Type W always gets 4 on-demand days, whatever the limit rows say.
                if (typSkPl == "W")
                {
                    retPrzysTel = 4;
                }

                retVal = new KPLimitPrzyslugujacyRok()
                {
                    BODni = retBODni,
                    BOGodz = retBOGodz,
                    PrzysDni = retPrzysDni,
                    PrzysGodz = retPrzysGodz,
                    PrzysTel = retPrzysTel
                };
            }
            else
            {
                retVal = null;
            }

            if (!retVal.HasValue)
            {
                // Care leave with no limit rows gets 2 days. Hours come from the contract in force
                // on 1 January, or today's contract if there is none, at 16 times the year-end FTE
                // rounded up. At 1/2 FTE this gives 8 hours.
                if (typSkPl == SlownikA.UrlopOpieka.MaskaTypu)
                {
                    KPKUPiC umowa = KPKUPiC.DajObiektDlaDatyNrEwid(true, nrEwid, new DateTime(rok, 1, 1)); //umowa z danego roku
                    if (umowa == null)
                    {
                        umowa = KPKUPiC.DajObiektDlaDatyNrEwid(true, nrEwid, DateTime.Today);
                    }
                    string etat = KPKHP.DajEtatPracownikaTypUmowyGrupaUmow(nrEwid, umowa.typUmowy, umowa.podstDodat, new DateTime(rok, 12, 31));

                    WymiarEtatu wymEtatu = new WymiarEtatu();
                    wymEtatu = wymEtatu.FromString00L00M(etat);
                    decimal przys_dni = Math.Ceiling(16m * wymEtatu.DecimalEtat);
                    WymiarCzasuHMS przys_godz = new WymiarCzasuHMS();
                    przys_godz.DecimalHM = przys_dni;
                    //przysługują 2 dni opieki

                    retVal = new KPLimitPrzyslugujacyRok()
                                        {
                                            PrzysDni = 2,
                                            PrzysGodz = przys_godz
                                        };
                }
            }

            return retVal;
        }       

        /// <summary>Funkcja wyszukuje wszystkie limity przydzielone pracownikowi na dany okres czasu.</summary>
        /// <param name="rok">Rok dla którego prowadzone są poszukiwania</param>
        /// <param name="kodAbsencji">Kod szukanej absencji</param>
        /// <returns>Zwraca strukturkę danych dt. limitów pracownika dla szukanej absencji. Jeżeli nie ma limitów dla absencji, to dostajemy Null.</returns>
        public DSAbsencje.KPLimityRokRow KPDaj_LimitS_Rok(int rok, string kodAbsencji)
        {
            DSAbsencje ds = new DSAbsencje();

            this.bazaDanych.DajKPLimityRok(ds.KPLimityRok, rok, kodAbsencji);
            DSAbsencje.KPLimityRokRow retVal = null;
            // A result only comes back when exactly one yearly row matches.
            if (ds.KPLimityRok.Count == 1)
            {
                retVal = ds.KPLimityRok[0];
            }

            return retVal;
        }

        /// <summary>Funkcja wyszukuje wszystkie limity przydzielone pracownikowi na dany okres czasu.</summary>
        /// <param name="rok">Rok dla którego prowadzone są poszukiwania</param>
        /// <param name="nrTablicyKP">Numer tablicy KP dla typu absencji</param>
        /// <returns>Zwraca strukturkę danych dt. limitów pracownika dla szukanej absencji. Jeżeli nie ma limitów dla absencji, to dostajemy Null.</returns>
        public DSAbsencje.KPLimityRokRow KPDaj_LimitS_Rok(int rok, int nrTablicyKP)
        {
            DSAbsencje ds = new DSAbsencje();

            this.bazaDanych.DajKPLimityRok(ds.KPLimityRok, rok, nrTablicyKP);
            DSAbsencje.KPLimityRokRow retVal = null;
            if (ds.KPLimityRok.Count == 1)
            {
                retVal = ds.KPLimityRok[0];
            }

            return retVal;
        }

        /// <summary>Funkcja wylicza liczbę absencji z wybranego rodzaju.</summary>
        /// <param name="nrEwid">Numer EWID pracownika.</param>
        /// <param name="rok">Rok dla którego wyliczane są limity.</param>
        /// <param name="kodAbs">Kod symboliczny absenceji w tabeli słownikowej.</param>
        /// <param name="podstDodat">Oznaczenie podstawy dodatkowej umowy.</param>
        /// <returns></returns>
        public KPLimitAbsencji KPDaj_GabS_Rok(int nrEwid, int rok, string kodAbs, string podstDodat)
        {
            KPLimityAbsPrac[] douprawnienia = this.bazaDanych.DajLimityAbsencjiRokDlaUmowySkaldnika(nrEwid, rok, KPEnumParser.DajTypUmowyOPrace(podstDodat), kodAbs);
            return this.KPDaj_GabS_Rok(nrEwid, rok, kodAbs, podstDodat, douprawnienia);
        }

        /// <summary>
        /// Funkcja wylicza liczbę absencji z wybranego rodzaju.
        /// </summary>
        /// <param name="nrEwid">Numer EWID pracownika.</param>
        /// <param name="rok">Rok dla którego wyliczane są limity.</param>
        /// <param name="kodAbs">Kod symboliczny absenceji w tabeli słownikowej.</param>
        /// <param name="podstDodat">Oznaczenie podstawy dodatkowej umowy.</param>
        /// <param name="limityAbs">Limity dostępne dla absencji.</param>
        /// <returns>Zwraca strukturkę informacji o wykorzystanych absencjach w wybranym okresie czasu.</returns>
        public KPLimitAbsencji KPDaj_GabS_Rok(int nrEwid, int rok, string kodAbs, string podstDodat, KPLimityAbsPrac[] limityAbs)
        {
            DSAbsencje ds = new DSAbsencje();
            this.bazaDanych.DajKPAbsenc(ds.KPAbsenc, nrEwid, rok, kodAbs, podstDodat);

            ICntrlHarmonogramy cntrlHarmonogramy = IoC.DajObiekt<ICntrlHarmonogramy>();
            XSlSkPl skPlSel = cntrlHarmonogramy.DajSkladnikPlac(kodAbs);
            bool zaliczacSwieta = skPlSel.zaliczacSwieta;

            decimal iloscDni = 0.0M;
            decimal iloscGodzin = 0.0M;
            decimal iloscDniNZ = 0.0M;

            foreach (DSAbsencje.KPAbsencRow absRow in ds.KPAbsenc)
            {
                DniGodzRobocze iloscdni = new DniGodzRobocze();
                // Absences that count holidays use calendar days. All others use working days.
                if (zaliczacSwieta)
                {
                    //liczymy po dniach kalendarzowych
                    iloscdni.DniRobocze = absRow.DniKalend;
                }
                else
                {
                    iloscdni.DniRobocze = absRow.DniRobocze;
                }

                //wyliczamy dni w przypadku błędów wyliczeń
                if (absRow.Godzinowa || (absRow.DniRobocze > 0 && absRow.GodzRobocze > 0.0M))
                {
                    iloscdni.GodzinyRobocze = WymiarCzasuHMS.FromInfraSqlHM(absRow.GodzRobocze);
                }
                else
                {
                    DniGodzRobocze dres;
                    this.KPKalCzasRob(absRow.DataOd, absRow.DataDo, nrEwid, absRow.TypUmowy, absRow.NrUmowy, out dres);
                    if (!zaliczacSwieta)
                    {
                        iloscdni.DniRobocze = dres.DniRobocze;
                    }
                    iloscdni.GodzinyRobocze = dres.GodzinyRobocze;

                    // A stored row whose days or hours differ from the recalculated values is
                    // overwritten in the database as a side effect of this calculation.
                    if (absRow.DniRobocze != dres.DniRobocze || absRow.GodzRobocze != dres.GodzinyRobocze.InfraSqlHM)
                    {
                        Debug.WriteLine("KPDaj_GabS_Rok: Poprawiam absencje", "UWAGA");
                        KPAbsenc abs = this.bazaDanych.DajAbsencje(absRow.TypUmowy[0], absRow.NrEwid, absRow.NrAbsencji);
                        abs.dniRobocze = dres.DniRobocze;
                        abs.godzRobocze = dres.GodzinyRobocze.InfraSqlHM;
                        this.bazaDanych.ModyfikujAbsencje(abs);
                    }
                }

                // Holiday leave is counted in leave days calculated from hours and the daily norm,
                // not as whole working days.
                if (skPlSel.typSkPl == SlownikA.UrlopWypoczynkowy.MaskaTypu)
                {
                    //policzmy urlop
                    WymiarCzasuHMS? godzRobocze = null;
                    if (absRow.Godzinowa)
                    {
                        godzRobocze = WymiarCzasuHMS.FromInfraSqlHM(absRow.GodzRobocze);
                    }

                    UmowaIdentyfikator umowa = new UmowaIdentyfikator(absRow.NrEwid, absRow.TypUmowy[0], absRow.NrUmowy);

                    DniGodzUrlopowe dgu;
                    this.KPKalCzasUrlop(absRow.DataOd.Date, absRow.DataDo.Date, godzRobocze, umowa, absRow.KodAbsencji, out dgu);

                    iloscDni += dgu.DniUrlopowe;
                    iloscGodzin += dgu.GodzinyRobocze.DecimalHM;
                }
                else
                {
                    iloscDni += iloscdni.DniRobocze;
                    iloscGodzin += iloscdni.GodzinyRobocze.DecimalHM;
                }



                // Only absences granted on demand ('T') count toward the on-demand days used.
                if (absRow.TrybUdzielenia == "T")
                {
                    iloscDniNZ += iloscdni.DniRobocze;
                }
            }

            KPLimitAbsencji retVal = new KPLimitAbsencji()
            {
                LimitDni = iloscDni,
                LimitGodzin = WymiarCzasuHMS.FromDecimalHM(iloscGodzin),
                LimitDniNZ = iloscDniNZ
            };

            return retVal;
        }

        /// <summary>Funkcja wyszukuje liczbę dni ustawowo usuniętych w związku z obnizeniem limitu z danego urlopu.</summary>
        /// <param name="rok">Rok kalendarzowny dla którego poszukiwany jest bilans obniżenia limitu urlopu</param>
        /// <param name="kodUrlopu">Kod słowny/logiczny urlopu</param>
        /// <param name="nrEwid">Numer EWID pracownika</param>
        /// <param name="podstDodat">Podstawa dodatkowa obecnej umowy pracy</param>
        /// <param name="retIlMcyOdlicz">Ilość miesięcy jakie zostały wzięte pod uwagę przy wyliczeniu obniżenia wymiaru urlopu</param>
        /// <param name="retWymiarOdlicz">Wymiar dni urlopu, o jakie zmniejszono limitu urlopu zgodnie z ustawą</param>
        public void KPDaj_LimitUrlopu_Obnizenie(int rok, string kodUrlopu, int nrEwid, string podstDodat, out int retIlMcyOdlicz, out int retWymiarOdlicz)
        {
            #region walidacja danych
            retWymiarOdlicz = 0;
            retIlMcyOdlicz = 0;
            XSlSkPl skPlSkUrl = XSlSkPl.DajObiekt(kodUrlopu);
            // Type W and unknown codes do not reduce the limit, so both outputs stay 0.
            if (skPlSkUrl == null || String.Equals(skPlSkUrl.typSkPl, "W", StringComparison.CurrentCultureIgnoreCase))
            {
                //brak skl. płacowego lub typ W - pomijamy
                return;
            }
            #endregion

            #region pobieranie limitów urlopu i absencji pracownika w danym roku

            KPLimityAbsPrac[] limityUrlop = KPLimityAbsPrac.DajLimityAbsencjiRokDlaUmowySkaldnika(nrEwid, rok, KPEnumParser.DajTypUmowyOPrace(podstDodat), kodUrlopu);
            // Only the first record for each date with seniority-based FTE entitlement counts.
            // They are sorted by date so that the right limit can be found for any day.
            limityUrlop = limityUrlop.Where(l => l.lpZapisu == 1 && l.wymNabytyStazEtat > 0).ToArray();
            if (limityUrlop == null || limityUrlop.Length == 0)
            {
                return;
            }

            limityUrlop = limityUrlop.OrderBy(l => l.dataUprawn).ToArray();

            //pobieramy wszystkie słowniki absencji - do wyfiltrowania absencji urlopowych
            DataSet dssk = new DataSet();
            XSlSkPl.DajWszystko(dssk);

            var idxWszystkichSkladnikowDostepnych =
                dssk.Tables[0].Rows
                    .Cast<DataRow>()
                    .Select(rowSkPl => new { rowSkPl, xSlSkPl = XSlSkPl.DataRow2XSlSkPl(rowSkPl) })
                    .Where(a => a.xSlSkPl.sySlowSkPl == 'A'
                                &&
                                (String.Equals(a.xSlSkPl.typSkPl, "B", StringComparison.CurrentCultureIgnoreCase)
                                || String.Equals(a.xSlSkPl.typSkPl, "Y", StringComparison.CurrentCultureIgnoreCase)))
                    .Select(a => a.xSlSkPl.kodSkl)
                    .ToArray();
            Array.Sort(idxWszystkichSkladnikowDostepnych); //sortujemy dla wyszukiwania binarnego

            //pobieranie absencji od początku do końca roku
            DateTime poczatekRoku = new DateTime(rok, 1, 1);
            DateTime koniecRoku = new DateTime(rok, 12, 31);

            KPAbsenc[] absencje = this.bazaDanych.DajAbsencjeWOkresie(nrEwid, KPEnumRozszerzenia.DajKod(TypUmowyEnum.UmowaCywilnoprawna)[0], podstDodat[0],
                poczatekRoku, koniecRoku, true);
            //usuwamy wszystkie absencje poza urlopami
            absencje = absencje.Where(abs => Array.BinarySearch(idxWszystkichSkladnikowDostepnych, abs.kodAbsencji) >= 0).ToArray();
            //sortujemy wszytko po dacie
            absencje = absencje.OrderBy(a => a.dataOd.Value).ToArray();

            ICntrlZatrudnienie cntrlKpZatr = IoC.DajObiekt<ICntrlZatrudnienie>();
            KrotkieDaneUmowy[] umowyPracownika = cntrlKpZatr.DajDomyslneUmowy(null, KPEnumParser.DajTypUmowyOPrace(podstDodat), new PrzedzialCzasu(poczatekRoku, koniecRoku));
            umowyPracownika = umowyPracownika.OrderBy(u => u.DataUmowyOd).ToArray();

            // Each absence is tied to the latest contract started on or before its first day and
            // cut off at the earliest of its own end, the year end and the contract end. Absences
            // with no such contract are left out.
            int liczbaDniZroboczychObniarjacychMcoWymiar = absencje.Select(abs => new
            {
                abs,
                umowa = umowyPracownika.LastOrDefault(u => u.DataUmowyOd <= abs.dataOd)
            })
                .Where(a => a.umowa != null) //podstawy dodatkowe muszą się zgadzać, a nie jest tego gwarantowane wcześniej
                .Select(a => new
                {
                    a,
                    dataDo = Math2.Min(new DateTime?[] { a.abs.dataDo, koniecRoku, a.umowa.DataZakoncz, a.umowa.DataUmowyDo },
                        PorownywanieDatyNullEnum.PomijajNull).Value
                })
                .Sum(a => (a.dataDo - a.a.abs.dataOd.Value).Days + 1);

            //przeliczamy dni na pełne miesiące (po 30 dni)
            //wynik 29 - 0, 30-59 - 1
            int mcy = liczbaDniZroboczychObniarjacychMcoWymiar / 30;
            int mcyDni = mcy * 30;

            //wyliczamy wymiar dni obniżających limit urlopu - wyjaśnienie KPEKP.065.Z021
            int retMcyDni = 0;
            int retWymDni = 0;
            foreach (KPAbsenc abs in absencje)
            {
                // Days are used from the oldest absence onwards, and only up to the whole-month
                // total.
                if (retMcyDni >= mcyDni)
                {
                    break;
                }

                var umowa = umowyPracownika.LastOrDefault(u => u.DataUmowyOd <= abs.dataOd);
                if (umowa == null)
                {
                    continue;
                }
                DateTime dataOd = Math2.Max(poczatekRoku, abs.dataOd.Value);
                DateTime dataDo = Math2.Min(new DateTime?[] { abs.dataDo, koniecRoku, umowa.DataZakoncz, umowa.DataUmowyDo },
                    PorownywanieDatyNullEnum.PomijajNull).Value;
                int dni = (dataDo - dataOd).Days + 1;

                dni = Math.Min(mcyDni - retMcyDni, dni);
                //policzmy okres za jaki wzięto pod uwagę dni obniżające limit
                dataDo = dataOd.AddDays(dni - 1);
                //dzielimy ten przedział na pasujące limity uprawnień
                KPLimityAbsPrac limitAbs = limityUrlop.LastOrDefault(l => l.dataUprawn <= dataOd);

                KPLimityAbsPrac[] limityDoOkresu =
                    limityUrlop.Where(l => l.dataUprawn <= dataDo && l.dataUprawn > limitAbs.dataUprawn).ToArray();
                DateTime start = dataOd;
                // The counted range is split wherever a newer limit begins, so each part uses the
                // entitlement in force at that time.
                while (start <= dataDo)
                {
                    DateTime koniec = dataDo;
                    int mnoznk = (int)Math.Ceiling(limitAbs.wymNabytyStazEtat);
                    KPLimityAbsPrac nastLimit = limityDoOkresu.FirstOrDefault(l => l.dataUprawn > limitAbs.dataUprawn);
                    if (nastLimit != null)
                    {
                        koniec = nastLimit.dataUprawn.AddDays(-1);
                        limitAbs = nastLimit;
                    }
                    var diff = (koniec - start).Days + 1;
                    retMcyDni += diff;
                    retWymDni += diff * mnoznk;

                    start = koniec.AddDays(1);
                }
            }

            retIlMcyOdlicz = mcy;
            // The result is rounded down by integer division twice, first by 30 days and then by
            // 12 months.
            retWymiarOdlicz = retWymDni / 30 / 12; //wymiar na pełny etat wyliczono za 12 miesięcy

            #endregion
        }

        /// <summary>Sprawdzenie absencji pod kątem wymagań Kodeksu Pracy.</summary>        
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy">Typ umowy: 0 - umowa o pracę, 1 - umowa cywilnoprawna.</param>
        /// <param name="nrUmowy">Numer umowy.</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <param name="modul">Symbol modułu. Moduły mogą dodawać zestaw reguł swojej walidacji.</param>
        /// <param name="rok">Rok kalendarzowy.</param>
        /// <param name="trybUdzielenia">Tryb udzielenia absencji.</param>
        /// <param name="czasAbsencji">Czy jest to absencja w dniach czy w godzinach.</param>
        /// <param name="odDnia">Data od.</param>
        /// <param name="doDnia">Data do.</param>
        /// <param name="odGodz">Godzina od.</param>
        /// <param name="doGodz">Godzina do.</param>
        /// <param name="nrAbsencji">Numer absencji. Używany przy edycji.</param>
        /// <param name="komentarz">Komentarze do weryfikacji.</param>
        /// <param name="ponadLimit">Wymuszenie dopisanie absencji mimo przekroczenie limtu.</param>
        /// <returns>Zwraca wiadomość o błędach w wprowadzanej absencji. Brak komenatrzy oznacza że wszystko się poprawnie sprawdza.</returns>
        /// <remarks>Funkcja sprawdza:
        /// 1. Czy data rozpoczęcia i zakończenia mieści się w umowie pracy.
        /// 2. Czy rok kalendarzowy jest taki sam jaki podał użytkownik.
        /// 3. Czy w przypadku absencji godzinowej odpowiedni pojawiły się wartości godzin rozpoczęcia i zakończenia
        /// 4. Czy wyliczony okres absencji przypada na odpowiednie dni / godziny pracujące.
        /// 5. Czy wyliczona i wykorzystana absencja nie przekractza limit absencji przysługujeca danemu pracownikowi.</remarks>
        public bool KPEKP_ABS_Valid(int nrEwid, string typUmowy, string nrUmowy, string kodAbs, string modul, int rok, TrybUdzieleniaAbsencjiEnum trybUdzielenia, CzasAbsencjiEnum czasAbsencji, DateTime odDnia, DateTime doDnia, WymiarCzasuHMS odGodz, WymiarCzasuHMS doGodz, int? nrAbsencji, out string[] komentarz, bool ponadLimit = false)
        {
            DSAbsencje ds = new DSAbsencje();
            UmowaIdentyfikator umowaId = new UmowaIdentyfikator(nrEwid, KPEnumParser.DajTypUmowy(typUmowy), nrUmowy);
            this.bazaDanych.DajKPEKPAbsValid(ds.KPEKPAbsValid, umowaId, kodAbs);

            // Exactly one row must come back for the contract and absence code. Anything else
            // counts as a wrong contract identifier.
            if (ds.KPEKPAbsValid.Count != 1)
            {
                throw new ArgumentException("Nieprawidłowy symbol umowy.");
            }

            DSAbsencje.KPEKPAbsValidRow umowa = ds.KPEKPAbsValid[0];

            if (umowa.IsXSlSkPlTypSkPlNull())
            {
                throw new ArgumentException("Nieznany kod absencji: " + kodAbs);
            }

            List<string> komentarzValid = new List<string>();
            if (odDnia < umowa.KPKUPICDataUmowyOd)
            {
                komentarzValid.Add("Data rozpoczęcia poza terminem umowy.");
            }
            if (doDnia < umowa.KPKUPICDataUmowyOd)
            {
                komentarzValid.Add("Data zakończenia poza terminem umowy");
            }

            //chorobowe mogą wychodzić poza termin umowy
            if (umowa.XSlSkPlTypSkPl != SlownikA.Chorobowe.MaskaTypu)
            {
                //data zakończenia umowy
                if (!umowa.IsKPKUPICDataZakonczNull() || !umowa.IsKPKUPICDataUmowyDoNull())
                {
                    // The actual termination date takes priority over the planned end date.
                    DateTime dataZakoncenia = !umowa.IsKPKUPICDataZakonczNull() ? umowa.KPKUPICDataZakoncz : umowa.KPKUPICDataUmowyDo;

                    if (odDnia > dataZakoncenia)
                    {
                        komentarzValid.Add("Data rozpoczęcia poza terminem umowy");
                    }

                    if (doDnia > dataZakoncenia)
                    {
                        komentarzValid.Add("Data zakończenia poza terminem umowy");
                    }
                }
            }

            // The year checks apply only when the call comes from this module.
            if (modul == XKPConst.SymbolModulu)
            {
                if (!(odDnia.Year == rok))
                {
                    komentarzValid.Add("Data rozpoczęcia nezgodna z wybranym rokiem");
                }
                if (!(doDnia.Year == rok))
                {
                    komentarzValid.Add("Data zakończenia niezgodna z wybranym rokiem");
                }
            }

            if (czasAbsencji == CzasAbsencjiEnum.Godzinowa)
            {
                DateTime dataOd = odDnia.Add(odGodz);
                DateTime dataDo = doDnia.Add(doGodz);

                if (!(dataDo > dataOd))
                {
                    komentarzValid.Add("Błędna godzna zakończenia");
                }
            }

            if (czasAbsencji == CzasAbsencjiEnum.Dzienna)
            {
                if (doDnia < odDnia)
                {
                    komentarzValid.Add("Błędna data zakończenia");
                }
            }

            // sprawdzenie nakładania się absencji
            IEnumerable<KPAbsenc> absKolizZakres = this.bazaDanych.DajAbsencjeWOkresie(umowaId, new PrzedzialCzasu(odDnia.Add(odGodz), 
                doDnia.Add(doGodz)), true);

            if (nrAbsencji.HasValue)
            {
                absKolizZakres = absKolizZakres.Where(a => a.nrAbsencji.Value != nrAbsencji.Value);
            }

            var absKoliz = absKolizZakres.FirstOrDefault();

            if (absKoliz != null)
            {
                komentarzValid.Add(String.Format("Kolizja z okresem: {0} - {1}; {2}", absKoliz.dataOd.Value.Add(new WymiarCzasuHMS(absKoliz.godzRozpocz.Value)), absKoliz.dataDo.Value.Add(new WymiarCzasuHMS(absKoliz.godzZakoncz.Value)), absKoliz.kodAbsencji));
            }


            //sprawdzmy czy okres absencji pokrywa się z godzinami pracy pracownika
            PrzedzialCzasu przedzialOrg = new PrzedzialCzasu(odDnia.Add(odGodz), doDnia.Add(doGodz));
            PrzedzialCzasu przedzialAbs = this.SPR_ABSUP_Godz(umowaId, przedzialOrg, czasAbsencji);

            // If an hourly absence does not fit inside working hours, the range is cut and no
            // longer equals the original, which counts as an error.
            if (przedzialOrg != przedzialAbs)
            {
                komentarzValid.Add("Okres absencji poza godzinami pracy pracownika");
            }

            //sprawdzenie limitów absencji
            WalidacjaAbsencji valLimit = SPR_ABSUP_Limit(umowaId, rok, kodAbs, czasAbsencji, przedzialOrg, trybUdzielenia, nrAbsencji, false, ponadLimit);
            if (!valLimit.CzyAbsencjaPoprawna)
            {
                komentarzValid.AddRange(valLimit.KomentarzeBlad);
            }

            komentarz = komentarzValid.ToArray();
            return komentarz.Length == 0;
        }

        /// <summary>Funkcja sprawdza czy dana absencja nie przekracza wymiaru dostępnego dla godzin pracy.</summary>
        /// <param name="umowaId">Identyfikator umowy.</param>
        /// <param name="okresAbsencji">Okres absencji.</param>
        /// <param name="czasAbsencji">Czy został wybrany rodzaj absencji godzinowej czy dniowej.</param>
        /// <returns>Zwraca przedział absencji przycięty do godzin pracy.</returns>
        /// <remarks>Dla absencji dziennej zawsze zwraca wartość wejściowego przedziału</remarks>
        public PrzedzialCzasu SPR_ABSUP_Godz(UmowaIdentyfikator umowaId, PrzedzialCzasu okresAbsencji, CzasAbsencjiEnum czasAbsencji)
        {
            PrzedzialCzasu retVal = okresAbsencji;

            if (czasAbsencji == CzasAbsencjiEnum.Godzinowa)
            {
                ICntrlHarmonogramy cntrlHarmonogramy = IoC.DajObiekt<ICntrlHarmonogramy>();
                Char typ;
                PrzedzialCzasu godlinyRobocze;
                // Working hours are read only for the start day, so an hourly absence that runs
                // into the next day is checked against that day alone.
                cntrlHarmonogramy.DajGodzineRozpIZakPracyZHarmLubKal(okresAbsencji.DataOd.Value.Date, umowaId, out typ, out godlinyRobocze);

                //sprawdzmy, czy cały okres mieści się w godzinach pracy.
                if (!godlinyRobocze.Zawiera(okresAbsencji))
                {
                    //część wspólna
                    retVal = godlinyRobocze.CzescWspolna(okresAbsencji);
                }
            }

            return retVal;
        }

        /// <summary>Funkcja sprawdza czy dana absencja nie przekracza limitu w rozliczeniu rocznym.</summary>
        /// <param name="umowaId">Identyfikator umowy</param>
        /// <param name="rok">Rok kalendarzowy w którym wykorzystywana jest absencja</param>
        /// <param name="kodAbs">Kod absencji</param>
        /// <param name="czasAbsencji">Tryb liczenia czasu absencji</param>
        /// <param name="okresAbsencji">Okres absencji.</param>
        /// <param name="trybUdzielenia">Tryb udzielania absencji.</param>
        /// <param name="nrAbsencji"></param>
        /// <param name="skracajAbsencje">Czy skracać zażądaną długość abscencji, gdy wystąpi przekroczenie limitu dni danej absencji.</param>
        /// <param name="dopiszPonadLimit">Czy pominąć weryfikację przekroczenia limitu i zwrócić okres absencji bez zmian.</param>
        /// <returns>Zwraca wynik walidacji wraz z okresem absencji.</returns>
        public WalidacjaAbsencji SPR_ABSUP_Limit(UmowaIdentyfikator umowaId, int rok, string kodAbs, CzasAbsencjiEnum czasAbsencji, PrzedzialCzasu okresAbsencji, TrybUdzieleniaAbsencjiEnum trybUdzielenia, int? nrAbsencji, bool skracajAbsencje, bool dopiszPonadLimit = false)
        {
            WalidacjaAbsencji retVal = new WalidacjaAbsencji();

            ICntrlHarmonogramy cntrlHarmonogramy = IoC.DajObiekt<ICntrlHarmonogramy>();
            XSlSkPl skPl = cntrlHarmonogramy.DajSkladnikPlac(kodAbs);

            // When a number is given, the stored absence is read so it can be left out of the
            // limit as an edit.
            KPAbsenc absencja = null;
            if (nrAbsencji.HasValue)
            {
                absencja = DajWierszAbsencji(umowaId.NrEwid, umowaId.TypUmowy, nrAbsencji.Value);
            }

            ICntrlZatrudnienie cntrlKpZatr = IoC.DajObiekt<ICntrlZatrudnienie>();
            string podstDodat = cntrlKpZatr.DajUmowe(umowaId).podstDodat.ToString();

            //sprawdźmy jakie jeszcze istnieją wolne limity dla danego pracownika w podanym przedziale.
            KPLimitAbsStan2 valPKW = this.KPEKP_ABS_STAN(rok, kodAbs, umowaId.NrEwid, podstDodat);
            // Without a remaining limit, as when there is no limit row and no yearly default, only
            // the type-wide yearly cap further down is checked.
            if (valPKW.LimitPozostaly.HasValue)
            {
                if (absencja != null)
                {
                    //czyli edytujemy lub zatwierdzamy absencję
                    valPKW = WykluczAbsencjeZLimitu(valPKW, absencja, skPl.zaliczacSwieta);
                }

                //weryfikacja czy absencja nie przekracza limitu
                KPLimitAbsencji limitPozostalo = valPKW.LimitPozostaly.Value;
                if (czasAbsencji == CzasAbsencjiEnum.Dzienna)
                {
                    if (skPl.zaliczacSwieta)
                    {
                        int skrDniUrlopu = 0;
                        //weryfikujemy limit liczony w dniach kalendarzowych
                        if (skPl.kodZusP == "331"
                            && (rok - XKOP.DajObiekt("XKP", umowaId.NrEwid).dataUrodz.Year) > 50
                            && valPKW.LimitPrzyslugujacy.Value.PrzysDni > 14)
                        {
                            //osobie po 50 roku życia przysługuje 14 dni
                            if (skracajAbsencje)
                            {
                                System.Windows.Forms.DialogResult userVal = System.Windows.Forms.MessageBox.Show("Osoba przekroczyła wiek 50 lat. Przysługuje w roku 14 dni." + Environment.NewLine
                                    + "Czy zmiejszyć okres obsencji do 14 dni?", "Zdecyduj", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                                if (userVal == System.Windows.Forms.DialogResult.Yes)
                                {
                                    KPLimitPrzyslugujacyRok limit14 = new KPLimitPrzyslugujacyRok()
                                    {
                                        BODni = valPKW.LimitPrzyslugujacy.Value.BODni,
                                        BOGodz = valPKW.LimitPrzyslugujacy.Value.BOGodz,
                                        PrzysDni = 14,
                                        PrzysGodz = valPKW.LimitPrzyslugujacy.Value.PrzysGodz,
                                        PrzysTel = valPKW.LimitPrzyslugujacy.Value.PrzysTel
                                    };
                                    // The excess over 14 days is subtracted directly from the days
                                    // remaining. With 33 days granted, 19 days drop from the
                                    // remaining limit.
                                    skrDniUrlopu = Convert.ToInt32(valPKW.LimitPrzyslugujacy.Value.PrzysDni - 14);
                                    valPKW.LimitPrzyslugujacy = limit14;
                                }
                            }
                        }

                        // WyliczDlugosc on a day range gives one day less than the days counted
                        // inclusively, so 1 is subtracted again. For 1–10 May the length is 9 days
                        // and 10 days are taken from the limit.
                        decimal wykonDni = limitPozostalo.LimitDni - (Decimal)okresAbsencji.WyliczDlugosc().Days - 1m - skrDniUrlopu;
                        if (wykonDni < 0)
                        {
                            if (skracajAbsencje)
                            {
                                // wykonDni is negative here, so adding it moves the end date back
                                // by the overrun. With an overrun of 3 and an end on the 10th, the
                                // new end is the 7th.
                                DateTime skrData = okresAbsencji.DataDo.Value.AddDays((Int32)wykonDni);
                                if (okresAbsencji.DataOd.Value <= skrData)
                                {
                                    //można jeszcze skrócić przedział urlopu do limitu pozostałego
                                    okresAbsencji = new PrzedzialCzasu(okresAbsencji.DataOd, skrData);
                                    retVal.CzySkroconoAbsencje = true;
                                    retVal.KomentarzeSkrot.Add(String.Format("Okres absencji skrócono o {0} dni, gdyż nastąpiło przekroczenie limitu absencji", Math.Abs(wykonDni)));
                                }
                                else
                                {
                                    //wyczerpano limit, nie da się dodać urlopu.
                                    retVal.CzyAbsencjaPoprawna = false;
                                    retVal.KomentarzeBlad.Add("Wyczerpano limit absencji");
                                }
                            }
                            else
                            {
                                retVal.CzyAbsencjaPoprawna = false;
                                retVal.KomentarzeBlad.Add(String.Format("Przekroczony limit absencji o {0} dni", Math.Abs(wykonDni)));
                            }
                        }
                    }
                    else
                    {
                        DniGodzUrlopowe czasAbs;
                        bool czyRok;
                        if (skPl.typSkPl == SlownikA.UrlopWypoczynkowy.MaskaTypu)
                        {
                            //policzmy ile jest dni urlopu wypoczynkowego
                            czyRok = this.KPKalCzasUrlop(okresAbsencji.DataOd.Value.Date, okresAbsencji.DataDo.Value.Date, null, umowaId, kodAbs, out czasAbs);
                        }
                        else
                        {
                            DniGodzRobocze czasAbsRob;
                            czyRok = this.KPKalCzasRob(okresAbsencji.DataOd.Value.Date, okresAbsencji.DataDo.Value.Date, umowaId, out czasAbsRob);
                            czasAbs = new DniGodzUrlopowe()
                            {
                                DniUrlopowe = czasAbsRob.DniRobocze,
                                GodzinyRobocze = czasAbsRob.GodzinyRobocze
                            };
                        }



                        if (czyRok)
                        {
                            // When adding over the limit is allowed, the check stops here and
                            // returns the period unchanged. Only a period that can be counted
                            // fully against a calendar or schedule gets this far.
                            if (dopiszPonadLimit)
                            {
                                retVal.OkresAbsencji = okresAbsencji;
                                return retVal;
                            }

                            decimal wykonDni = limitPozostalo.LimitDni - czasAbs.DniUrlopowe;
                            if (wykonDni < 0)
                            {
                                if (skracajAbsencje)
                                {
                                    DniGodzRobocze iloscDni;
                                    //skracamy urlop do liczby dni pozostałego limitu
                                    DateTime skrData = okresAbsencji.DataOd.Value.AddDays((Int32)limitPozostalo.LimitDni - 1);
                                    this.KPKalCzasRob(okresAbsencji.DataOd.Value, skrData, umowaId, out iloscDni);
                                    // Only whole hours are compared, so minutes left in the limit
                                    // never extend the period.
                                    if ((limitPozostalo.LimitGodzin.Godziny - iloscDni.GodzinyRobocze.Godziny) > 0)
                                    {
                                        //wydłużamy okres dopóki starcza godzin limitu
                                        bool petlaIDaj = true;
                                        do
                                        {
                                            DateTime testData = skrData.AddDays(1);
                                            this.KPKalCzasRob(okresAbsencji.DataOd.Value, testData, umowaId, out iloscDni);
                                            if ((limitPozostalo.LimitGodzin.Godziny - iloscDni.GodzinyRobocze.Godziny) > 0)
                                            {
                                                skrData = testData;
                                            }
                                            else
                                            {
                                                petlaIDaj = false;
                                            }
                                        } while (petlaIDaj);
                                    }

                                    DateTime skrociDo = skrData;

                                    if (okresAbsencji.DataOd.Value <= skrociDo)
                                    {
                                        //można jeszcze skrócić przedział urlopu do limitu pozostałego
                                        okresAbsencji = new PrzedzialCzasu(okresAbsencji.DataOd, skrociDo);
                                        retVal.CzySkroconoAbsencje = true;
                                        retVal.KomentarzeSkrot.Add(String.Format("Okres absencji skrócono o {0} dni, gdyż nastąpiło przekroczenie limitu absencji", Math.Abs(wykonDni)));
                                    }
                                    else
                                    {
                                        //wyczerpano limit, nie da się dodać urlopu.
                                        retVal.CzyAbsencjaPoprawna = false;
                                        retVal.KomentarzeBlad.Add("Wyczerpano limit absencji");
                                    }
                                }
                                else
                                {
                                    retVal.CzyAbsencjaPoprawna = false;
                                    retVal.KomentarzeBlad.Add(String.Format("Przekroczony limit absencji o {0} dni.", Math.Abs(wykonDni)));
                                }
                            }
                        }
                        else
                        {
                            retVal.CzyAbsencjaPoprawna = false;
                            retVal.KomentarzeBlad.Add("Nie można zweryfikować absencji, gdyż w podanym okresie wystąpiły dni bez harmonogramu lub kalendarza");
                        }
                    }
                }
                else
                {
                    if (skPl.typSkPl == SlownikA.UrlopWypoczynkowy.MaskaTypu)
                    {
                        WymiarCzasuHMS azadana = new WymiarCzasuHMS(okresAbsencji.WyliczDlugosc());
                        WymiarCzasuHMS dostępnew = limitPozostalo.LimitGodzin - azadana;
                        if (dostępnew < WymiarCzasuHMS.Zero)
                        {
                            if (skracajAbsencje)
                            {
                                // dostępnew is negative, so the hour-based end moves back by the
                                // overrun. If the result does not fall after the start, the limit
                                // is treated as used up.
                                DateTime skrData = okresAbsencji.DataDo.Value.Add(dostępnew);
                                if (okresAbsencji.DataOd.Value < skrData)
                                {
                                    //można jeszcze skrócić przedział urlopu do limitu pozostałego
                                    okresAbsencji = new PrzedzialCzasu(okresAbsencji.DataOd, skrData);
                                    retVal.CzySkroconoAbsencje = true;
                                    retVal.KomentarzeSkrot.Add(String.Format("Okres absencji skrócono o {0} godzin, gdyż nastąpiło przekroczenie limitu absencji", Math.Abs(dostępnew.InfraSqlHM)));
                                }
                                else
                                {
                                    //wyczerpano limit, nie da się dodać urlopu.
                                    retVal.CzyAbsencjaPoprawna = false;
                                    retVal.KomentarzeBlad.Add("Wyczerpano limit absencji");
                                }
                            }
                            else
                            {
                                retVal.CzyAbsencjaPoprawna = false;
                                retVal.KomentarzeBlad.Add(String.Format("Przekroczony limit absencji o {0} godzin.", Math.Abs(dostępnew.InfraSqlHM)));
                            }
                        }
                    }
                }

                if (skPl.typSkPl == SlownikA.UrlopOpieka.MaskaTypu)
                {
                    //szukamy czy absencja tego typu istnieje w danym roku
                    KPAbsenc[] docelAbs = KPAbsenc.DajAbsencjeBezAnulowanychDlaTypuWRoku(KPEnumRozszerzenia.DajKod(umowaId.TypUmowy)[0],
                        umowaId.NrEwid, podstDodat, skPl.typSkPl, rok);
                    // Only a new care absence is checked here. All such absences in one year must
                    // use the same unit as the first one found, days or hours.
                    if (!nrAbsencji.HasValue && docelAbs != null && docelAbs.Length != 0)
                    {
                        //istnieje absencja, nowa musi być w tym samym trybie (dni lub godziny)
                        KPAbsenc abs = docelAbs[0];
                        bool godzinowa = abs.godzinowa.GetValueOrDefault(false);
                        if (((godzinowa && czasAbsencji == CzasAbsencjiEnum.Godzinowa) ||
                             (!godzinowa && czasAbsencji == CzasAbsencjiEnum.Dzienna)) == false)
                        {
                            retVal.CzyAbsencjaPoprawna = false;
                            retVal.KomentarzeBlad.Add("Dozwolona tylko absencja " + (godzinowa ? "w godzinach" : " w dniach"));
                        }
                    }

                    if (czasAbsencji == CzasAbsencjiEnum.Godzinowa)
                    {
                        //policzmy z godzin
                        WymiarCzasuHMS razem = new WymiarCzasuHMS(okresAbsencji.WyliczDlugosc());
                        WymiarCzasuHMS pozostalo = valPKW.LimitPozostaly.Value.LimitGodzin - razem;
                        if (pozostalo < WymiarCzasuHMS.Zero)
                        {
                            if (skracajAbsencje)
                            {
                                //można jeszcze skrócić przedział urlopu do limitu pozostałego
                                DateTime skrData = okresAbsencji.DataDo.Value.Add(pozostalo);
                                if (okresAbsencji.DataOd.Value < skrData)
                                {
                                    okresAbsencji = new PrzedzialCzasu(okresAbsencji.DataOd, skrData);
                                    retVal.CzySkroconoAbsencje = true;
                                    retVal.KomentarzeSkrot.Add(String.Format("Okres absencji skrócono o {0} godzin, gdyż nastąpiło przekroczenie limitu absencji", Math.Abs(pozostalo.InfraSqlHM)));
                                }
                                else
                                {
                                    //wyczerpano limit, nie da się dodać urlopu.
                                    retVal.CzyAbsencjaPoprawna = false;
                                    retVal.KomentarzeBlad.Add("Wyczerpano limit absencji");
                                }
                            }
                            else
                            {
                                retVal.CzyAbsencjaPoprawna = false;
                                retVal.KomentarzeBlad.Add(String.Format("Przekroczony limit absencji o {0} godzin.", Math.Abs(pozostalo.InfraSqlHM)));
                            }
                        }
                    }
                }

                if (trybUdzielenia == TrybUdzieleniaAbsencjiEnum.NaŻądanie && skPl.typSkPl == SlownikA.UrlopWypoczynkowy.MaskaTypu)
                {
                    //sprawdźmy limit 4 dni urlopu na żądanie
                    if (valPKW.LimitWykorzystany.LimitDniNZ + (decimal)okresAbsencji.WyliczDlugosc().Days + 1 > 4)
                    {
                        retVal.CzyAbsencjaPoprawna = false;
                        retVal.KomentarzeBlad.Add("Przekroczony limit trybu \"na żądanie\". Limit roczny wynosi 4 dni a wykorzystano już " + ((Int32)valPKW.LimitWykorzystany.LimitDni).ToString() + " dni.");
                    }
                }
            }

            //sprawdzenie rocznego limitu dni dla typu absencji
            if (czasAbsencji == CzasAbsencjiEnum.Dzienna)
            {
                TypSkladnikaPlacy skPlSel = new TypSkladnikaPlacy(skPl.sySlowSkPl.ToString(), skPl.typSkPl);
                KPSlTypSkPl skPlikiPowiazSelNumTablicyKP = this.bazaDanych.DajTypSkladnikaWiersz(skPlSel);
                // Zero means the type has no yearly limit table, so the type-wide check is
                // skipped.
                if (skPlikiPowiazSelNumTablicyKP.nrTablicyKP != 0)
                {
                    DSAbsencje.KPLimityRokRow limitMaksRok = this.KPDaj_LimitS_Rok(rok, skPlikiPowiazSelNumTablicyKP.nrTablicyKP);
                    if (limitMaksRok != null)
                    {
                        //limit dni do wykorzystania w roku - suma po wszystkich składnikach danego typu
                        KPLimitAbsencji wykorzystane = new KPLimitAbsencji();
                        String[] skladniki = this.bazaDanych.DajSkladnikiODanymTypie(skPlSel);
                        foreach (String skl in skladniki)
                        {
                            KPLimitAbsStan2 wykLimit = this.KPEKP_ABS_STAN(rok, skl, umowaId.NrEwid, podstDodat);
                            // When an absence is edited, its own stored days are removed from the
                            // count first, so it is not counted twice against the cap.
                            if (skl == kodAbs && absencja != null)
                            {
                                //czyli edytujemy lub zatwierdzamy absencję
                                wykLimit = WykluczAbsencjeZLimitu(wykLimit, absencja, skPl.zaliczacSwieta);
                            }
                            wykorzystane.LimitDni += wykLimit.LimitWykorzystany.LimitDni;
                            wykorzystane.LimitDniNZ += wykLimit.LimitWykorzystany.LimitDniNZ;
                        }

                        var wykonDni = limitMaksRok.MaxRok - wykorzystane.LimitDni - (Decimal)okresAbsencji.WyliczDlugosc().Days - 1m;
                        if (wykonDni < 0)
                        {
                            if (skracajAbsencje)
                            {
                                DateTime skrData = okresAbsencji.DataDo.Value.AddDays((Int32)wykonDni);
                                if (okresAbsencji.DataOd.Value <= skrData)
                                {
                                    //można jeszcze skrócić przedział urlopu do limitu pozostałego
                                    okresAbsencji = new PrzedzialCzasu(okresAbsencji.DataOd, skrData);
                                    retVal.CzySkroconoAbsencje = true;
                                    retVal.KomentarzeSkrot.Add(String.Format("Okres absencji skrócono o {0} dni, gdyż nastąpiło przekroczenie limitu absencji dla typu absencji", Math.Abs(wykonDni)));
                                }
                                else
                                {
                                    //wyczerpano limit, nie da się dodać urlopu.
                                    retVal.CzyAbsencjaPoprawna = false;
                                    retVal.KomentarzeBlad.Add("Wyczerpano limit absencji dla typu absencji");
                                }
                            }
                            else
                            {
                                retVal.CzyAbsencjaPoprawna = false;
                                retVal.KomentarzeBlad.Add(String.Format("Przekroczony limit absencji dla typu o {0} dni.", Math.Abs(wykonDni)));
                            }
                        }
                    }
                }
            }

            retVal.OkresAbsencji = okresAbsencji;
            return retVal;
        }

        /// <summary>Zapisuje absencję (nową lub modyfikowaną) po jej walidacji.</summary>
        /// <param name="modul">Symbol modułu</param>
        /// <param name="absencja">Obiekt absencji</param>
        /// <param name="aktualizujKartePracy">Czy przeliczyć kartę pracy i zaktualizować dane w niej zawarte.</param>
        /// <param name="aktualizujHarmonogram">Czy przeliczyć harmonogram pracy i zaktualizować dane w nim zawarte.</param>
        /// <param name="ponadLimit">Znak czy dodawać absencję mimo przekroczenia limitu godzin</param>
        /// <returns>Zwraca swój obiekt zmieniony</returns>
        public KPAbsenc KPEKP_ABS_Zapisz(string modul, KPAbsenc absencja, bool aktualizujKartePracy, bool aktualizujHarmonogram, bool ponadLimit = false)
        {
            return KPEKP_ABS_Zapisz(absencja.nrEwid.Value, absencja.typUmowy.ToString(), absencja.nrUmowy, absencja.kodAbsencji, modul, absencja.dataOd.Value.Year, absencja.wniosekData, 
                KPEnumParser.DajTrybUdzieleniaAbsencji(absencja.trybUdzielenia.ToString()), absencja.godzinowa.Value ? CzasAbsencjiEnum.Godzinowa : CzasAbsencjiEnum.Dzienna, absencja.dataOd.Value, 
                absencja.dataDo.Value, new WymiarCzasuHMS(absencja.godzRozpocz.Value), new WymiarCzasuHMS(absencja.godzZakoncz.Value), absencja.zawiesza.Value != 'F', absencja.syDokumentu,
                absencja.nrDokumentu, absencja.nrAbsencji.Value, absencja.opis10, aktualizujKartePracy, aktualizujHarmonogram, ponadLimit);
        }

        /// <summary>Zapisuje absencję (nową lub modyfikowaną) po jej walidacji.</summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy">Typ umowy: 0 - umowa o pracę, 1 - umowa cywilnoprawna.</param>
        /// <param name="nrUmowy">Numer umowy.</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <param name="modul">Symbol modułu. Moduły mogą dodawać zestaw reguł swojej walidacji.</param>
        /// <param name="rok">Rok kalendarzowy.</param>
        /// <param name="dataDok">Data dokumentu.</param>
        /// <param name="trybUdzielenia">Tryb udzielenia absencji.</param>
        /// <param name="czasAbsencji">Czy jest to absencja w dniach czy w godzinach.</param>
        /// <param name="odDnia">Data od.</param>
        /// <param name="doDnia">Data do.</param>
        /// <param name="odGodz">Godzina od.</param>
        /// <param name="doGodz">Godzina do.</param>
        /// <param name="zawiesza">Czy absencja zawiesza umowę</param>
        /// <param name="syDokum">Symbol dokumentu źródłowego</param>
        /// <param name="nrDokumentu">Numer dokumentu źródłowego</param>
        /// <param name="nrAbsencji">Numer absencji. Używany przy edycji.</param>
        /// <param name="opis10DlaChorobowego">Opis.</param>
        /// <param name="aktualizujKartePracy">Czy przeliczyć kartę pracy i zaktualizować dane w niej zawarte.</param>
        /// <param name="aktualizujHarmonogram">Czy przeliczyć harmonogram pracy i zaktualizować dane w nim zawarte.</param>
        /// <param name="dopiszPonadLimit">Znak czy dodawać absencję mimo przekroczenia limitu godzin</param>
        /// <param name="dataUrCzRo">Data urodzenia dziecka</param>
        /// <param name="pokrewienstwo">Symbol rodzaju pokrewieństwa</param>
        /// <param name="nazwiskoImieCzR">Imię i nazwisko</param>
        /// <param name="podstawaPrawna">Podstawa prawna zwolnienia</param>
        /// <returns>Zwraca swój obiekt zmieniony</returns>
        public KPAbsenc KPEKP_ABS_Zapisz(int nrEwid, string typUmowy, string nrUmowy, string kodAbs, string modul, int rok,
            DateTime? dataDok, TrybUdzieleniaAbsencjiEnum trybUdzielenia, CzasAbsencjiEnum czasAbsencji, DateTime odDnia, DateTime doDnia, 
            WymiarCzasuHMS odGodz, WymiarCzasuHMS doGodz, bool zawiesza, string syDokum, string nrDokumentu, int? nrAbsencji, string opis10DlaChorobowego, 
            bool aktualizujKartePracy, bool aktualizujHarmonogram, bool dopiszPonadLimit = false, DateTime? dataUrCzRo = null, Char? pokrewienstwo = null, String nazwiskoImieCzR = "", String podstawaPrawna = "")
        {
            //dostrajamy dane urlopu
            ICntrlHarmonogramy cntrlHarmonogramy = IoC.DajObiekt<ICntrlHarmonogramy>();

            switch (czasAbsencji)
            {
                case CzasAbsencjiEnum.Godzinowa:
                    // An hourly absence lies within a single start day. If it ends at an earlier
                    // clock time than it starts, it crosses midnight and ends on the next day.
                    doDnia = odDnia.Date;
                    if (doGodz < odGodz)
                    {
                        doDnia = doDnia.AddDays(1);
                    }
                    break;
                case CzasAbsencjiEnum.Dzienna:
                    // Day absences keep no clock times, so the overlap and working-hours checks
                    // see whole days starting at midnight.
                    odGodz = WymiarCzasuHMS.Zero;
                    doGodz = WymiarCzasuHMS.Zero;
                    break;
            }

            string[] msgVal;

            //sprawdzenie poprawności wprowadzonej absencji
            if (!this.KPEKP_ABS_Valid(nrEwid, typUmowy, nrUmowy, kodAbs, modul, rok, trybUdzielenia, czasAbsencji, odDnia, doDnia, odGodz, doGodz, nrAbsencji, out msgVal, dopiszPonadLimit))
            {
                throw new ArgumentException("Nie można dopisać lub zmienić absencji a powodu błędów danych: " + Environment.NewLine + String.Join(Environment.NewLine, msgVal));
            }

            KPAbsenc newAbs;
            PrzedzialCzasu[] czasWniosekOkrKA = null;
            WymiarCzasuHMS zregenerujGodzWolneHARMORAZ = WymiarCzasuHMS.Zero;
            DateTime? initTim = null;

            if (nrAbsencji.HasValue)
            {
                //szukamy okresu z bazy danych
                newAbs = this.bazaDanych.DajAbsencje(typUmowy[0], nrEwid, nrAbsencji.Value);
                PrzedzialCzasu przedzialNowy = new PrzedzialCzasu(odDnia.Date, doDnia.Date);
                PrzedzialCzasu przedzialUkasz = new PrzedzialCzasu(newAbs.dataOd.Value.Date, newAbs.dataDo.Value.Date);
                // On edit, the symmetric difference of the old and new day ranges gives only the
                // days whose timesheet or schedule must change. Moving 1–10 to 5–12 touches 1–4
                // and 11–12.
                PrzedzialCzasu[] roznicka1 = przedzialNowy.RoznicaBezBrzeguDni(przedzialUkasz);
                PrzedzialCzasu[] roznicka2 = przedzialUkasz.RoznicaBezBrzeguDni(przedzialNowy);
                //okresy, które uległy zmianie
                czasWniosekOkrKA = PrzedzialCzasu.Scal(roznicka1.Concat(roznicka2).ToArray());
                // The stored hours of the previous version are kept so they can later be taken off
                // the schedule row of the old start day.
                zregenerujGodzWolneHARMORAZ = WymiarCzasuHMS.FromInfraSqlHM(newAbs.godzRobocze.Value);
                initTim = newAbs.dataOd.Value.Date;
            }
            else
            {
                czasWniosekOkrKA = new PrzedzialCzasu[] { new PrzedzialCzasu(odDnia.Date, doDnia.Date) };
                newAbs = new KPAbsenc();
                newAbs.nrEwid = nrEwid;
                newAbs.typUmowy = typUmowy[0];
                newAbs.nrUmowy = nrUmowy;
                newAbs.podstDodat = KPKUPiC.DajObiekt(typUmowy[0], nrEwid, nrUmowy).podstDodat;
                newAbs.nrAbsencji = this.bazaDanych.DajKolejnyNumerAbsencji(typUmowy[0], nrEwid);
                newAbs.anulowanie = false;

                newAbs.wyPrywatne = false;
                newAbs.dCiagAbsencji = null;
                newAbs.dCiagOkresZas = null;
                newAbs.dCiagPodstawy = null;
                newAbs.nrAbsAnul = 0;
            }

            //inicjuj całość
            XSlSkPl skladnik = XSlSkPl.DajObiekt(kodAbs);

            string trybUdizelSkrot = KPEnumRozszerzenia.DajOpis(trybUdzielenia);
            trybUdizelSkrot = trybUdizelSkrot.ToLower();
            // The lowercased grant-mode description is cut to 10 characters, which fits opis10.
            trybUdizelSkrot = trybUdizelSkrot.Substring(0, Math.Min(trybUdizelSkrot.Length, 10));

            // Sick absences (dictionary A, type starting with C) store the caller's opis10
            // instead. The "B" check in the chain calculation reads this field.
            if (skladnik.sySlowSkPl == 'A' && skladnik.typSkPl.ToUpper()[0] == 'C')
            {
                newAbs.opis10 = opis10DlaChorobowego;
            }
            else
            {
                newAbs.opis10 = trybUdizelSkrot;
            }

            // Acceptance data and the document number are reset only for a new absence or when the
            // source document symbol changes. An edit that keeps the symbol keeps what was stored.
            if (!nrAbsencji.HasValue || newAbs.syDokumentu != syDokum) //nadpisujemy dokument gdy ten jest do innego dokumentu
            {
                // Only a leave request entered in this module is accepted at once, with the
                // document date and the current login.
                if (modul == XKPConst.SymbolModulu && syDokum == RodzajDokumZrodl.WniosekUrlop.Symbol)
                {
                    newAbs.wniosekAkceptacja = true;
                    newAbs.wniosekDataAkcept = dataDok;
                    newAbs.wniosekOperAkcept = this.upr.Login;
                }
                else
                {
                    newAbs.wniosekAkceptacja = false;
                    newAbs.wniosekDataAkcept = null;
                    newAbs.wniosekOperAkcept = String.Empty;
                }

                if (syDokum == RodzajDokumZrodl.WniosekUrlop.Symbol || syDokum == RodzajDokumZrodl.WniosekUrlopElektroniczny.Symbol)
                {
                    // Paper and electronic leave requests get the next document number for the
                    // year. Any number passed in is ignored.
                    nrDokumentu = this.bazaDanych.DajKolejnyNrDokumentu(syDokum, rok);
                }
            }
            else if(nrAbsencji.HasValue && newAbs.syDokumentu == syDokum && (syDokum == RodzajDokumZrodl.WniosekUrlop.Symbol || syDokum == RodzajDokumZrodl.WniosekUrlopElektroniczny.Symbol))
            {
                //modyfikowana absencja tego samego typu
                nrDokumentu = newAbs.nrDokumentu;
            }

            DniGodzRobocze harmDoLim;
            // An incomplete calendar blocks saving only in other modules. In this module the
            // absence is saved with whatever days and hours were found.
            if (!this.KPKalCzasRob(odDnia, doDnia, nrEwid, typUmowy, nrUmowy, out harmDoLim))
            {
                if (modul != XKPConst.SymbolModulu) //inne moduły nie moga wprowadzać absencji bez kompletnego kalendarza
                {
                    throw new InvalidOperationException("Niekompletny kalendarz w rejestrowanym okresie");
                }
            }

            DateTime dataGodzOd = odDnia.Add(odGodz);
            DateTime dataGodzDo = doDnia.Add(doGodz);

            newAbs.kodAbsencji = kodAbs;
            newAbs.dataOd = odDnia;
            newAbs.dataDo = doDnia;
            newAbs.godzRozpocz = dataGodzOd;
            newAbs.godzZakoncz = dataGodzDo;
            newAbs.godzinowa = czasAbsencji == CzasAbsencjiEnum.Godzinowa;
            if (newAbs.godzinowa.Value)
            {
                // An hourly absence that crosses midnight gets 24 hours added to its end time.
                // From 22:00 to 02:00 this gives 4 hours.
                decimal dzień = (doGodz >= odGodz ? doGodz.DecimalHM : (doGodz.DecimalHM + 24));
                decimal odGodzL = (odGodz.DecimalHM);
                var wymiarCzasuHMS = WymiarCzasuHMS.FromDecimalHM(dzień - odGodzL);

                newAbs.godzRobocze = wymiarCzasuHMS.InfraSqlHM;

                newAbs.dniKalend = 0;
                newAbs.dniRobocze = 0;
            }
            else
            {
                newAbs.dniKalend = (doDnia - odDnia).Days + 1;
                newAbs.dniRobocze = harmDoLim.DniRobocze;
                newAbs.godzRobocze = harmDoLim.GodzinyRobocze.InfraSqlHM;
            }
            newAbs.trybUdzielenia = KPEnumRozszerzenia.DajKod(trybUdzielenia)[0];
            newAbs.zawiesza = zawiesza ? 'T' : 'F';
            newAbs.lLMMDD = new WymiarCzasuLMD(odDnia, doDnia).ToString();
            newAbs.wniosekData = dataDok;
            newAbs.nrDokumentu = nrDokumentu;
            newAbs.syDokumentu = syDokum;
            newAbs.oper = this.upr.Login;
            newAbs.dataCzas = DateTime.Now;

            if (dataUrCzRo.HasValue)
            {
                newAbs.dataUrodzCzR = dataUrCzRo;
            }
            newAbs.nazwiskoImieCzR = nazwiskoImieCzR;
            if (pokrewienstwo.HasValue)
            {
                newAbs.pokrewienstwoCzR = pokrewienstwo;
            }
            newAbs.podstawaPrawna = podstawaPrawna;

            // Chain dates are worked out before the transaction opens. They are written with the
            // record and passed on to later absences only if they changed.
            bool wyliczDatyCiaglasci = this.WyliczDatyCiaglasci(newAbs);

            // OtworzTransakcje returns false when a transaction is already open. The transaction
            // is then left to its owner, and this method only closes one it opened itself.
            bool czyTransakcja = bazaDanych.OtworzTransakcje();
            bool udanaTransakcja = false;
            try
            {
                if (nrAbsencji.HasValue)
                {
                    this.bazaDanych.ModyfikujAbsencje(newAbs);
                }
                else
                {
                    this.bazaDanych.DopiszAbsencje(newAbs);
                }

                if (wyliczDatyCiaglasci)
                {
                    this.ZastosujZmianeDatyCiaglosciAbsencji(newAbs);
                }

                UmowaIdentyfikator umowaId = new UmowaIdentyfikator(nrEwid, KPEnumParser.DajTypUmowy(typUmowy), nrUmowy);

                if (zawiesza)
                {
                    ICntrlZatrudnienie cntrlKpZatr = IoC.DajObiekt<ICntrlZatrudnienie>();
                    cntrlKpZatr.KPZawieszenieUmowy(umowaId, odDnia, doDnia, kodAbs);
                }

                if (aktualizujKartePracy)
                {
                    foreach (PrzedzialCzasu okres in czasWniosekOkrKA)
                    {
                        cntrlHarmonogramy.KPEKP_CZEWID_Aktualizuj(umowaId, okres.DataOd.Value, okres.DataDo.Value, null, null);
                    }
                }

                if (aktualizujHarmonogram)
                {
                    if (newAbs.godzinowa.Value)
                    {
                        if (nrAbsencji.HasValue)
                        {
                            //zdejmujemy godziny poprzedniej wersji absencji
                            KPHarmCzP wiersz2 = cntrlHarmonogramy.DajWierszHarmonogramu(newAbs.nrEwid.Value, newAbs.typUmowy.ToString(), newAbs.nrUmowy, initTim.Value);
                            if (wiersz2 != null)
                            {
                                // The hours of the previous version are taken off the schedule row
                                // of its old start day before the new hours are added to the row
                                // of the new start day.
                                wiersz2.godzAbs = (WymiarCzasuHMS.FromInfraSqlHM(wiersz2.godzAbs.Value) - zregenerujGodzWolneHARMORAZ).InfraSqlHM;
                                cntrlHarmonogramy.ZapiszZmianyHarmonogramu(wiersz2, false, false);
                            }

                        }

                        KPHarmCzP wiersz = cntrlHarmonogramy.DajWierszHarmonogramu(newAbs.nrEwid.Value, newAbs.typUmowy.ToString(), newAbs.nrUmowy, newAbs.dataOd.Value.Date);
                        if (wiersz != null)
                        {
                            wiersz.godzAbs = (WymiarCzasuHMS.FromInfraSqlHM(wiersz.godzAbs.Value) + WymiarCzasuHMS.FromInfraSqlHM(newAbs.godzRobocze.Value)).InfraSqlHM;
                            cntrlHarmonogramy.ZapiszZmianyHarmonogramu(wiersz, false, false);
                        }
                    }
                    else
                    {
                        PrzedzialCzasu przedzialAbs = new PrzedzialCzasu(newAbs.dataOd.Value.Date, newAbs.dataDo.Value.Date);
                        foreach (PrzedzialCzasu okres in czasWniosekOkrKA)
                        {
                            KPHarmCzP[] wiersze = cntrlHarmonogramy.DajWierszeHarmonogramu(newAbs.nrEwid.Value, newAbs.typUmowy.ToString(), newAbs.nrUmowy, okres.DataOd.Value, okres.DataDo.Value);
                            foreach (KPHarmCzP wiersz in wiersze)
                            {
                                // Each changed range is either in the new absence or is left over
                                // from the old one. Days inside get full nominal hours as absence,
                                // and left-over days are cleared.
                                if (okres.PrzecinaSieZ(przedzialAbs))
                                {
                                    wiersz.godzAbs = wiersz.godzNomin.Value;
                                    wiersz.nrAbsencji = newAbs.nrAbsencji.Value;
                                }
                                else
                                {
                                    wiersz.godzAbs = 0.0M; //usuń absencję na wskazany dzień.
                                    wiersz.nrAbsencji = null;
                                }
                            }
                            cntrlHarmonogramy.ZapiszZmianyHarmonogramu(wiersze, false, false);
                        }

                    }
                }
                udanaTransakcja = true;
            }
            finally
            {
                if (czyTransakcja)
                {
                    bazaDanych.ZamknijTransakcje(udanaTransakcja);
                }
            }
            return newAbs;
        }

        /// <summary>
        /// Przelicza daty ciągłości kolejnych absencji po zmianie wskazanej absencji.
        /// </summary>
        /// <param name="absencja">Rekord edytowanej absencji.</param>
        public void ZastosujZmianeDatyCiaglosciAbsencji(KPAbsenc absencja)
        {
            using (ITransakcjaBD transakcja = IoC.DajObiekt<ITransakcjaBD>())
            {
                string kodSkladnika = XSlSkPl.DajTypSkPl(absencja.kodAbsencji).ToUpper();
                bool cStart = true;
                bool czyChorobowe = kodSkladnika.StartsWith("C");
                // Sick absences look for the next record by type C. Other absences look only by
                // their own code.
                string typAbsencji = czyChorobowe ? "C" : null;
                TypUmowyEnum typUmowy = KPEnumParser.DajTypUmowy(absencja.typUmowy.Value.ToString());
                TypUmowyOPraceEnum podstDodat = KPEnumParser.DajTypUmowyOPrace(absencja.podstDodat.Value.ToString());
                KPAbsenc obecnaAbs = this.DajNastenaAbsencjeOKodzieLubTypieBezAnulowanych(typUmowy, 
                    absencja.nrEwid.Value, podstDodat, absencja.kodAbsencji, typAbsencji, absencja.godzZakoncz.Value);

                // For non-sick absences the walk stops at the first later absence whose dates do
                // not change. Sick absences always walk all later records, because a change can
                // skip one record and still affect the next.
                while (obecnaAbs != null && (czyChorobowe | cStart))
                {
                    cStart = WyliczDatyCiaglasci(obecnaAbs);
                    if (cStart)
                    {
                        //zapisujemy tylko zmienione absencje
                        obecnaAbs.Modyfikuj();
                    }

                    if (cStart | czyChorobowe)
                    {
                        //dla chorobowych sprawdzamy wszystkie kolejne absencje
                        obecnaAbs = this.DajNastenaAbsencjeOKodzieLubTypieBezAnulowanych(typUmowy, 
                            absencja.nrEwid.Value, podstDodat, absencja.kodAbsencji, typAbsencji, obecnaAbs.godzZakoncz.Value);
                    }
                }

                // All later records are saved in one transaction, so a failure leaves no
                // half-updated chain.
                transakcja.ZatwierdzPrzyDispose();
            }
        }
        
        /// <summary>
        /// Funkcja wylicza właściwe treści grupowania i podstaw prawnych dla wybranego obiektu absencji.
        /// </summary>
        /// <param name="absencja">Absencja dla której liczone jest grupowanie.</param>
        /// <returns>Zwraca informację o tym czy nastąpiły zmiany w absencji.</returns>
        public bool WyliczDatyCiaglasci(KPAbsenc absencja)
        {
            // The year the absence starts selects the rules. Absences starting in 2022 or later
            // use the one-month basis window and the joint C1/CA grouping.
            if (absencja.dataOd.Value.Year >= 2022)
            {
                return this.WyliczDatyCiaglasciOd2022(absencja);
            }
            else
            {
                return this.WyliczDatyCiaglasciPrzed2022(absencja);
            }
        }

        /// <summary>
        /// Zwraca prawde, jeżeli wystąpiła zmiana w danych dt. grupowania absencji. Rozszerzenie funkcji WyliczDatyCiaglasci.
        /// </summary>
        /// <param name="absencja">Absencja dla której liczone jest grupowanie.</param>
        /// <returns>Zwraca informację czy nastąpiły zmiany w obiekcie absencji.</returns>
        private bool WyliczDatyCiaglasciOd2022(KPAbsenc absencja)
        {
            DateTime? lastCAb = absencja.dCiagAbsencji;
            DateTime? lastOkres = absencja.dCiagOkresZas;
            DateTime? lastPodst = absencja.dCiagPodstawy;

            int nrEwid = absencja.nrEwid.Value;
            string typKodSkladnika = XSlSkPl.DajTypSkPl(absencja.kodAbsencji);
            DateTime dataOd = absencja.dataOd.Value;
            TypUmowyOPraceEnum podstDodat = KPEnumParser.DajTypUmowyOPrace(absencja.podstDodat.Value.ToString());
            TypUmowyEnum typUmowy = KPEnumParser.DajTypUmowy(absencja.typUmowy.ToString());

            //1. znajdź szukany okres absencji na podstawie grupowania absencji
            absencja.dCiagAbsencji = absencja.dataOd;

            KPAbsenc porownywana = this.DajPoprzedniaAbsencjeBezAnulowanychBezBiezacej(typUmowy, nrEwid, podstDodat,
                absencja.kodAbsencji, dataOd, absencja.nrAbsencji.Value);

            // Only absences that touch end to end continue the chain. If the previous one ended on
            // the 4th, this one must start on the 5th. A one-day gap starts a new chain at this
            // absence's own start date.
            while (porownywana != null && porownywana.dataDo.Value.AddDays(1) == dataOd)
            {
                // An earlier absence that already stores its chain start ends the backwards walk,
                // so each absence reads at most up to the nearest stored start instead of
                // rescanning the whole history.
                if (porownywana.dCiagAbsencji.HasValue)
                {
                    absencja.dCiagAbsencji = porownywana.dCiagAbsencji;
                    break;
                }
                else
                {
                    //poprzednia absencja przylega do bieżącej - przesuwamy początek ciągu
                    absencja.dCiagAbsencji = porownywana.dataOd;
                    porownywana = this.DajPoprzedniaAbsencjeBezAnulowanychBezBiezacej(typUmowy, nrEwid, podstDodat,
                        absencja.kodAbsencji, porownywana.dataOd.Value, absencja.nrAbsencji.Value);
                }
            }

            //2. znajdźmy szukany okres absencji na podstawie okresu zasilku

            bool czyChorobowe;
            string[] kodySkladnikow;
            KPAbsenc porownywana2;
            if (typKodSkladnika.ToUpper().StartsWith("C"))
            {
                czyChorobowe = this.CzyAbsencjaMaKodChorobyB(absencja);
                // C1 and CA are searched together, so switching between these two codes does not
                // open a new benefit period.
                if (typKodSkladnika.ToUpper() == "C1" || typKodSkladnika.ToUpper() == "CA")
                {
                    kodySkladnikow = new string[] { "C1", "CA" };
                }
                else
                { 
                    kodySkladnikow = new string[] { typKodSkladnika }; 
                }

                porownywana2 = this.DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(typUmowy,
                    nrEwid, podstDodat, kodySkladnikow, dataOd, absencja.nrAbsencji.Value);

                absencja.dCiagOkresZas = absencja.dataOd;
                // The chain continues while the earlier absence ended less than 60 days before
                // this one starts. For a "B" absence it also continues across earlier absences not
                // marked "B", so those never break the benefit period.
                while (porownywana2 != null && 
                    (porownywana2.dataDo.Value.AddDays(60) > dataOd || 
                        (czyChorobowe && this.CzyAbsencjaMaKodChorobyB(porownywana2) == false)))
                {
                    if (porownywana2.dCiagOkresZas.HasValue)
                    {
                        absencja.dCiagOkresZas = porownywana2.dCiagOkresZas;
                        break;
                    }
                    else
                    {
                        absencja.dCiagOkresZas = new DateTime?(porownywana2.dataOd.Value);
                        porownywana2 = this.DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(typUmowy,
                            nrEwid, podstDodat, kodySkladnikow, porownywana2.dataOd.Value, absencja.nrAbsencji.Value);
                    }
                }
            }
            else
            {
                absencja.dCiagOkresZas = null;
            }

            //3. znajdźmy szukany okres absencji na podstawie podstawy do wyliczania zasiłku
            if (typKodSkladnika.ToUpper().StartsWith("C"))
            {
                absencja.dCiagPodstawy = absencja.dataOd;
                porownywana2 = this.DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(typUmowy,
                    nrEwid, podstDodat, "C", dataOd, absencja.nrAbsencji.Value);
                // From 2022 the basis chain reaches back one calendar month past the end of the
                // earlier absence's month. If the earlier one ended on 10 March, the limit is 30
                // April, and an absence starting on or before that date keeps the earlier basis
                // date.
                while (porownywana2 != null &&
                    new RokMiesiac(porownywana2.dataDo.Value).KoniecMiesiaca
                   .AddDays(1)                        //pierwszy dzień kolejnego miesiąca
                   .AddMonths(1)                      //dodaj do niego miesiąc
                   .AddDays(-1) >= dataOd)
                {
                    if (porownywana2.dCiagPodstawy.HasValue)
                    {
                        absencja.dCiagPodstawy = porownywana2.dCiagPodstawy;
                        break;
                    }
                    else
                    {
                        absencja.dCiagPodstawy = porownywana2.dataOd;
                        porownywana2 = this.DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(typUmowy, nrEwid, podstDodat, "C", porownywana2.dataOd.Value, absencja.nrAbsencji.Value);
                    }
                }

                RokMiesiac absOkrPodZac = new RokMiesiac(absencja.dCiagPodstawy.Value);
                RokMiesiac absOkrZas = new RokMiesiac(absencja.dCiagAbsencji.Value);
                ZmianaWarunkowZatrudnienia[] warZatr = KPKHP.DajZmianyWarunkowZatrudnienia(nrEwid, 
                    KPEnumRozszerzenia.DajKod(typUmowy)[0], KPEnumRozszerzenia.DajKod(podstDodat)[0], absOkrZas.KoniecMiesiaca);
                //od najnowszej zmiany warunków zatrudnienia
                Array.Reverse(warZatr);
                string etatDataCiagAbs = warZatr[0].Etat;
                // This finds the newest change whose FTE differs from the current one. If that
                // later FTE took effect after the month the basis starts and no later than the end
                // of the chain-start month, the basis restarts at the absence chain start.
                ZmianaWarunkowZatrudnienia zmienionyEtatPrzedCiagiem = warZatr.Where(z => z.Etat != etatDataCiagAbs).FirstOrDefault();
                //gdy wymiar etatu zmienił się pomiędzy miesiącem podstawy a miesiącem zasiłku
                if (zmienionyEtatPrzedCiagiem?.DataZmianyNast != null
                    && zmienionyEtatPrzedCiagiem.DataZmianyNast.Value > absOkrPodZac.PoczatekMiesiaca
                    && zmienionyEtatPrzedCiagiem.DataZmianyNast.Value <= absOkrZas.KoniecMiesiaca)
                {
                    absencja.dCiagPodstawy = absencja.dCiagAbsencji.Value;
                }
            }
            else
            {
                if (typKodSkladnika.ToUpper() == "W")
                {
                    // For type W the previous working day is found by stepping back from the day
                    // before the absence over weekends and holidays. If an earlier W absence
                    // reaches that day, it inherits that absence's basis date.
                    DateTime koniecPracyCy = absencja.dataOd.Value.Date.AddDays(-1);
                    DateTime koniecPracy = Infra.XInfra.XSwieta.DajDateBezSwiatSobotNiedzielWstecz(koniecPracyCy);
                    KPAbsenc przdzwolnienie = this.DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(typUmowy, 
                        nrEwid, podstDodat, "W", dataOd, absencja.nrAbsencji.Value);

                    if (przdzwolnienie != null && przdzwolnienie.dataDo.Value.Date >= koniecPracy)
                    {
                        absencja.dCiagPodstawy = przdzwolnienie.dCiagPodstawy;
                    }
                    else
                    {
                        absencja.dCiagPodstawy = absencja.dCiagAbsencji;
                    }
                }
                else
                {
                    absencja.dCiagPodstawy = absencja.dCiagAbsencji;
                }
            }

            //sprawdź czy zmiana nastąpiła
            return absencja.dCiagAbsencji != lastCAb || absencja.dCiagOkresZas != lastOkres || absencja.dCiagPodstawy != lastPodst;
        }

        private Boolean CzyAbsencjaMaKodChorobyB(KPAbsenc absencja)
        {
            return (absencja.opis10 ?? "").Trim().Equals("B", StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Zwraca prawde, jeżeli wystąpiła zmiana w danych dt. grupowania absencji. Rozszerzenie funkcji WyliczDatyCiaglasci.
        /// </summary>
        /// <param name="absencja">Absencja dla której liczone jest grupowanie.</param>
        /// <returns>Zwraca informację czy nastąpiły zmiany w obiekcie absencji.</returns>
        private bool WyliczDatyCiaglasciPrzed2022(KPAbsenc absencja)
        {
            DateTime? lastCAb = absencja.dCiagAbsencji;
            DateTime? lastOkres = absencja.dCiagOkresZas;
            DateTime? lastPodst = absencja.dCiagPodstawy;

            int nrEwid = absencja.nrEwid.Value;
            string typKodSkladnika = XSlSkPl.DajTypSkPl(absencja.kodAbsencji);
            DateTime dataOd = absencja.dataOd.Value;
            TypUmowyOPraceEnum podstDodat = KPEnumParser.DajTypUmowyOPrace(absencja.podstDodat.Value.ToString());
            TypUmowyEnum typUmowy = KPEnumParser.DajTypUmowy(absencja.typUmowy.ToString());

            //1. znajdź szukany okres absencji na podstawie grupowania absencji
            absencja.dCiagAbsencji = absencja.dataOd;

            KPAbsenc porownywana = this.DajPoprzedniaAbsencjeBezAnulowanychBezBiezacej(typUmowy, nrEwid, podstDodat, 
                absencja.kodAbsencji, dataOd, absencja.nrAbsencji.Value);

            while (porownywana != null && porownywana.dataDo.Value.AddDays(1) == dataOd)
            {
                if (porownywana.dCiagAbsencji.HasValue)
                {
                    absencja.dCiagAbsencji = porownywana.dCiagAbsencji;
                    break;
                }
                else
                {
                    //poprzednia absencja przylega do bieżącej - przesuwamy początek ciągu
                    absencja.dCiagAbsencji = porownywana.dataOd;
                    porownywana = this.DajPoprzedniaAbsencjeBezAnulowanychBezBiezacej(typUmowy, nrEwid, podstDodat, 
                        absencja.kodAbsencji, porownywana.dataOd.Value, absencja.nrAbsencji.Value);
                }
            }

            //2. znajdźmy szukany okres absencji na podstawie okresu zasilku
            KPAbsenc porownywana2;
            if (typKodSkladnika.ToUpper().StartsWith("C"))
            {
                porownywana2 = this.DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(typUmowy,
                    nrEwid, podstDodat, typKodSkladnika, dataOd, absencja.nrAbsencji.Value);

                absencja.dCiagOkresZas = absencja.dataOd;
                while (porownywana2 != null && porownywana2.dataDo.Value.AddDays(60) > dataOd)
                {
                    if (porownywana2.dCiagOkresZas.HasValue)
                    {
                        absencja.dCiagOkresZas = porownywana2.dCiagOkresZas;
                        break;
                    }
                    else
                    {
                        absencja.dCiagOkresZas = new DateTime?(porownywana2.dataOd.Value);
                        porownywana2 = this.DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(typUmowy, 
                            nrEwid, podstDodat, typKodSkladnika, porownywana2.dataOd.Value, absencja.nrAbsencji.Value);
                    }
                }
            }
            else
            {
                absencja.dCiagOkresZas = null;
            }

            //3. znajdźmy szukany okres absencji na podstawie podstawy do wyliczania zasiłku
            if (typKodSkladnika.ToUpper().StartsWith("C"))
            {
                absencja.dCiagPodstawy = absencja.dataOd;
                porownywana2 = this.DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(typUmowy, 
                    nrEwid, podstDodat, "C", dataOd, absencja.nrAbsencji.Value);
                // Before 2022 the same window is three months. If the earlier absence ended on 10
                // March, the limit is 30 June.
                while (porownywana2 != null &&
                    new RokMiesiac(porownywana2.dataDo.Value).KoniecMiesiaca
                   .AddDays(1)                        //pierwszy dzień kolejnego miesiąca
                   .AddMonths(3)                      //dodaj do niego 3 miesiące
                   .AddDays(-1) >= dataOd) //dlugość 3 miesięcy, jezeli nastąpi data przekraczajaca, to nie szukamy dalej
                {
                    if (porownywana2.dCiagPodstawy.HasValue)
                    {
                        absencja.dCiagPodstawy = porownywana2.dCiagPodstawy;
                        break;
                    }
                    else
                    {
                        absencja.dCiagPodstawy = porownywana2.dataOd;
                        porownywana2 = this.DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(typUmowy, 
                            nrEwid, podstDodat, "C", porownywana2.dataOd.Value, absencja.nrAbsencji.Value);
                    }
                }

                RokMiesiac absOkrPodZac = new RokMiesiac(absencja.dCiagPodstawy.Value);
                RokMiesiac absOkrZas = new RokMiesiac(absencja.dCiagAbsencji.Value);
                ZmianaWarunkowZatrudnienia[] warZatr = KPKHP.DajZmianyWarunkowZatrudnienia(nrEwid,
                    KPEnumRozszerzenia.DajKod(typUmowy)[0], KPEnumRozszerzenia.DajKod(podstDodat)[0], 
                    absOkrZas.KoniecMiesiaca);
                //od najnowszej zmiany warunków zatrudnienia
                Array.Reverse(warZatr);
                string etatDataCiagAbs = warZatr[0].Etat;
                ZmianaWarunkowZatrudnienia zmienionyEtatPrzedCiagiem = warZatr.Where(z => z.Etat != etatDataCiagAbs).FirstOrDefault();
                //gdy wymiar etatu zmienił się pomiędzy miesiącem podstawy a miesiącem zasiłku
                if (zmienionyEtatPrzedCiagiem?.DataZmianyNast != null
                    && zmienionyEtatPrzedCiagiem.DataZmianyNast.Value > absOkrPodZac.PoczatekMiesiaca
                    && zmienionyEtatPrzedCiagiem.DataZmianyNast.Value <= absOkrZas.KoniecMiesiaca)
                {
                    absencja.dCiagPodstawy = absencja.dCiagAbsencji.Value;
                }
            }
            else
            {
                if (typKodSkladnika.ToUpper() == "W")
                {
                    DateTime koniecPracyCy = absencja.dataOd.Value.Date.AddDays(-1);
                    DateTime koniecPracy = Infra.XInfra.XSwieta.DajDateBezSwiatSobotNiedzielWstecz(koniecPracyCy);
                    KPAbsenc przdzwolnienie = this.DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(typUmowy, 
                        nrEwid, podstDodat, "W", dataOd, absencja.nrAbsencji.Value);

                    if (przdzwolnienie != null && przdzwolnienie.dataDo.Value.Date >= koniecPracy)
                    {
                        absencja.dCiagPodstawy = przdzwolnienie.dCiagPodstawy;
                    }
                    else
                    {
                        absencja.dCiagPodstawy = absencja.dCiagAbsencji;
                    }
                }
                else
                {
                    absencja.dCiagPodstawy = absencja.dCiagAbsencji;
                }
            }

            //sprawdź czy zmiana nastąpiła
            return absencja.dCiagAbsencji != lastCAb || absencja.dCiagOkresZas != lastOkres || absencja.dCiagPodstawy != lastPodst;
        }

        /// <summary>
        /// Zwraca wszystkie absencje dla zadanego dnia na ewidencyjnym numerze osobowym.
        /// </summary>
        /// <param name="umowaId">Identyfikator umony zlokalizowanej w systemie KADRY dla modułu kodeksu pracy</param>
        /// <param name="dataDD">Data dla której szukamy absencji dziennych i godzinowych.</param>
        /// <returns></returns>
        public KPAbsenc[] DajAbsejceDlaDnia(UmowaIdentyfikator umowaId, DateTime dataDD)
        {
            return this.bazaDanych.DajAbsencjeNaDzien(umowaId, dataDD);
        }

        /// <summary>
        /// Zwraca nazwę skraconą absencji dla kodu słownikowego absencji.
        /// </summary>
        /// <param name="kodAbsencji">Kod absenci, dla którego szukany jest skrót.</param>
        /// <returns>Nazwa skrócona dla wierzu słownika absencji.</returns>
        public string DajNazweAbsencji(string kodAbsencji)
        {
            return this.bazaDanych.DajNazweAbsencji(kodAbsencji);
        }

        /// <summary>
        /// Funkcja sprawdza czy istnieje absencja na dzień.
        /// </summary>
        /// <param name="umowaId">Identyfikator pracownika dla którego przeszukiwane są absencje.</param>
        /// <param name="dataDD">Data dla której poszukiwane są absencje.</param>
        /// <returns>Zwraca true, gdy na podany dzień istnieje absencja.</returns>
        public bool CzyIstniejeAbsencjaNaDzien(UmowaIdentyfikator umowaId, DateTime dataDD)
        {
            return this.bazaDanych.CzyIstniejeAbsencjaNaDzien(umowaId, dataDD);
        }

        /// <summary>
        /// Funkcja zwraca absencje o podanym kodzie na dzień.
        /// </summary>
        /// <param name="umowaId">Identyfikator pracownika dla którego przeszukiwane są absencje.</param>
        /// <param name="dataDD">Data dla której poszukiwane są absencje.</param>
        /// <param name="kodAbs">Szukany kod absencji</param>
        /// <returns>Zwraca absencje o szukanym kodzie na podany dzień.</returns>
        public KPAbsenc[] DajAbsencjeNaDzienOKodzie(UmowaIdentyfikator umowaId, DateTime dataDD, string kodAbs)
        {
            return this.bazaDanych.DajAbsencjeNaDzienOKodzie(umowaId, dataDD, kodAbs);
        }

        /// <summary>Funckcja zwraca zestaw godzin trwania absencji godzinowych.</summary>
        /// <param name="umowaId">Identyfikator umowy z systemem KP</param>
        /// <param name="dataDD">Data dla której poszukiwany jest czas absencji</param>
        /// <returns></returns>
        public PrzedzialCzasu[] DajCzasAbsencjiGodzinowychWDniu(UmowaIdentyfikator umowaId, DateTime dataDD)
        {
            return this.bazaDanych.DajCzasAbsencjiGodzinowychWDniu(umowaId, dataDD);
        }

        /// <summary>Funkcja sprawdza czy istnieje absencja dzienna na dzień.</summary>
        /// <param name="umowaId">Identyfikator pracownika dla którego przeszukiwane są absencje.</param>
        /// <param name="dataDD">Data dla której poszukiwane są absencje.</param>
        /// <returns>Zwraca true, gdy na podany dzień istnieje absencja dniowa.</returns>
        public bool CzyIstniejeAbsencjaDziennaNaDzien(UmowaIdentyfikator umowaId, DateTime dataDD)
        {
            return this.bazaDanych.CzyIstniejeAbsencjaDziennaNaDzien(umowaId, dataDD);
        }

        /// <summary>Funkcja zwraca listę absencji dla wybranego przedziału dat.</summary>
        /// <param name="umowaId">Identyfikator pracownika dla którego przeszukiwane są absencje.</param>
        /// <param name="dataOd">Początek przedziału.</param>
        /// <param name="dataDo">Koniec przedziału.</param>
        /// <param name="pominAnulowane">Czy pomijać anulowane absencje.</param>
        /// <returns>Zwraca tablicę obiektów dt. absencji lub pustą tablicę (Length = 0). Funkcja nie dostarcza informacji o absencjach które rozpoczęły się wczesniej a trwają podczas przeszukiwanego okresu.</returns>
        public KPAbsenc[] DajAbsencjeWOkresie(UmowaIdentyfikator umowaId, DateTime dataOd, DateTime dataDo, bool pominAnulowane)
        {
            return this.bazaDanych.DajAbsencjeWOkresie(umowaId, dataOd, dataDo, pominAnulowane);
        }

        /// <summary>Funkcja zwraca listę absencji dla wybranego okresu czasu.</summary>
        /// <param name="umowaId">Identyfikator pracownika dla którego przeszukiwane są absencje.</param>
        /// <param name="okres">Okres czasu.</param>
        /// <param name="pominAnulowane">Czy pomijać anulowane absencje.</param>
        /// <returns>Zwraca tablicę obiektów dt. absencji lub pustą tablicę (Length = 0). Funkcja nie dostarcza informacji o absencjach które rozpoczęły się wczesniej a trwają podczas przeszukiwanego okresu.</returns>
        public KPAbsenc[] DajAbsencjeWOkresie(UmowaIdentyfikator umowaId, PrzedzialCzasu okres, bool pominAnulowane)
        {
            return this.bazaDanych.DajAbsencjeWOkresie(umowaId, okres, pominAnulowane);
        }

        /// <summary>Funkcja zwraca listę absencji dla wybranego przedziału dat.</summary>
        /// <param name="kodAbs">Kod dla wyszukiwanych absencji.</param>
        /// <param name="umowaId">Identyfikator pracownika dla którego przeszukiwane są absencje.</param>
        /// <param name="dataOd">Początek przedziału.</param>
        /// <param name="dataDo">Koniec przedziału.</param>
        /// <param name="pominAnulowane">Czy pomijać anulowane absencje.</param>
        /// <returns>Zwraca tablicę obiektów dt. absencji lub pustą tablicę (Length = 0). Funkcja nie dostarcza informacji o absencjach które rozpoczęły się wczesniej a trwają podczas przeszukiwanego okresu.</returns>
        public KPAbsenc[] DajAbsencjeWOkresie(string kodAbs, UmowaIdentyfikator umowaId, DateTime dataOd, DateTime dataDo, bool pominAnulowane)
        {
            return this.bazaDanych.DajAbsencjeWOkresie(kodAbs, umowaId, dataOd, dataDo, pominAnulowane);
        }

        /// <summary>Funkcja zwraca listę absencji dla wybranego przedziału dat działająca dla słownika.</summary>
        /// <param name="kodAbs">Kod dla wyszukiwanych absencji.</param>
        /// <param name="nrEwid">Identyfikator pracownika dla którego przeszukiwane są absencje.</param>
        /// <param name="typUmowy">Typ umowy z którego absencje mają być przeszukiwane</param>
        /// <param name="podstDodat">Podstawa do zatrudnienia szukanej absencji</param>
        /// <param name="dataOd">Początek przedziału.</param>
        /// <param name="dataDo">Koniec przedziału.</param>
        /// <param name="pominAnulowane">Czy pomijać anulowane absencje.</param>
        /// <returns>Zwraca tablicę obiektów dt. absencji lub pustą tablicę (Length = 0). Funkcja nie dostarcza informacji o absencjach które rozpoczęły się wczesniej a trwają podczas przeszukiwanego okresu.</returns>
        public KPAbsenc[] DajAbsencjeWOkresie(string kodAbs, int nrEwid, Char typUmowy, Char podstDodat, DateTime dataOd, DateTime dataDo, bool pominAnulowane)
        {
            return this.bazaDanych.DajAbsencjeWOkresie(kodAbs, nrEwid, typUmowy, podstDodat, dataOd, dataDo, pominAnulowane);
        }

        /// <summary>Funkcja zwraca listę absencji dla wybranego okresu.</summary>
        /// <param name="okres">Okres czasu.</param>
        /// <param name="pominAnulowane">Czy pomijać anulowane absencje.</param>
        /// <returns>Zwraca tablicę obiektów dt. absencji lub pustą tablicę (Length = 0). Funkcja nie dostarcza informacji o absencjach które rozpoczęły się wczesniej a trwają podczas przeszukiwanego okresu.</returns>
        public KPAbsenc[] DajAbsencjeWOkresie(PrzedzialCzasu okres, bool pominAnulowane)
        {
            return this.bazaDanych.DajAbsencjeWOkresie(okres, pominAnulowane);
        }

        /// <summary>Pobiera dane o absencjach w celu wyliczenia podstawy zasiłku.</summary>
        /// <param name="nrEwid">Nr ewidencyjny osoby pojedynczej.</param>
        /// <param name="typUmowy">Typ umowy.</param>
        /// <param name="podstDodat">Symbol podstawy dodatkowej umowy.</param>
        /// <param name="rokMiesiac">Rok i miesiąc za który wyliczana jest podstawa zasiłku.</param>
        public KPAbsenc[] DajAbsencjeDoWyliczeniaPodstawyZasilku(int nrEwid, char typUmowy, char podstDodat, RokMiesiac rokMiesiac)
        {
            return this.bazaDanych.DajAbsencjeDoWyliczeniaPodstawyZasilku(nrEwid, typUmowy, podstDodat, rokMiesiac);
        }

        /// <summary>Pobiera wszystkie dane z obiektu absencji.</summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy">Typ umowy pracownika.</param>
        /// <param name="nrAbsencji">Numer absencji do znalezienia.</param>
        /// <returns>Szukany wiersz z absencją.</returns>
        public KPAbsenc DajWierszAbsencji(int nrEwid, TypUmowyEnum typUmowy, int nrAbsencji)
        {
            return this.bazaDanych.DajWierszAbsencji(nrEwid, typUmowy, nrAbsencji);
        }

        /// <summary>Pobiera wszystkie dane z obiektu absencji.</summary>
        /// <param name="absencjaId">Identyfikator rekordu.</param>
        /// <returns>Szukany wiersz z absencją.</returns>
        public KPAbsenc DajWierszAbsencji(AbsencjaIdentyfikator absencjaId)
        {
            return DajWierszAbsencji(absencjaId.NrEwid, absencjaId.TypUmowy, absencjaId.NrAbsencji);
        }

        /// <summary>
        /// Zwraca obiekt w którym zapisaba jest absencja z poprzedniego dnia na podstawie jej kodu.
        /// </summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy">Typ umowy pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy pracownika.</param>
        /// <param name="kodAbsencji">Kod absencji, która jest przeszukiwana.</param>
        /// <param name="dataOdAbsencji">Data rozpoczęcia absencji, od której liczony jest 1 dzień.</param>
        /// <returns>Zwraca poprzednią absencję.</returns>
        public KPAbsenc DajPoprzedniaAbsencjeBezAnulowanych(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbsencji, DateTime dataOdAbsencji)
        {
            return this.bazaDanych.DajPoprzedniaAbsencjeBezAnulowanych(typUmowy, nrEwid, podstDodat, kodAbsencji, dataOdAbsencji);
        }

        /// <summary>
        /// Zwraca obiekt w którym zapisaba jest absencja z poprzedniego dnia na podstawie jej kodu.
        /// </summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy">Typ umowy pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy pracownika.</param>
        /// <param name="kodAbsencji">Kod absencji, która jest przeszukiwana.</param>
        /// <param name="dataOdAbsencji">Data rozpoczęcia absencji, od której liczony jest 1 dzień.</param>
        /// <param name="nrAbsencjiPomijany">Numer pomijalnej absencji w szukaniu.</param>
        /// <returns>Zwraca poprzednią absencję.</returns>
        public KPAbsenc DajPoprzedniaAbsencjeBezAnulowanychBezBiezacej(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbsencji, DateTime dataOdAbsencji, int nrAbsencjiPomijany)
        {
            return this.bazaDanych.DajPoprzedniaAbsencjeBezAnulowanychBezBiezacej(typUmowy, nrEwid, podstDodat, kodAbsencji, dataOdAbsencji, nrAbsencjiPomijany);
        }

        /// <summary>
        /// Zwraca obiekt w którym zapisaba jest absencja z poprzedniego dnia na podstawie jej typu w slowniku.
        /// </summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy">Typ umowy pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy pracownika.</param>
        /// <param name="typAbsencji">Typ absencji, która jest przeszukiwana.</param>
        /// <param name="dataOdAbsencji">Data rozpoczęcia absencji, od której liczony jest 1 dzień.</param>
        /// <returns>Zwraca poprzednią absencję.</returns>
        public KPAbsenc DajPoprzedniaAbsencjeBezAnulowanychDlaTypu(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string typAbsencji, DateTime dataOdAbsencji)
        {
            return this.bazaDanych.DajPoprzedniaAbsencjeBezAnulowanychDlaTypu(typUmowy, nrEwid, podstDodat, typAbsencji, dataOdAbsencji);
        }

        /// <summary>
        /// Zwraca obiekt w którym zapisaba jest absencja z poprzedniego dnia na podstawie jej typu w slowniku.
        /// </summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy">Typ umowy pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy pracownika.</param>
        /// <param name="typAbsencji">Typ absencji, która jest przeszukiwana.</param>
        /// <param name="dataOdAbsencji">Data rozpoczęcia absencji, od której liczony jest 1 dzień.</param>
        /// <param name="nrAbsencjiPomijany">Numer pomijalnej absencji w szukaniu.</param>
        /// <returns>Zwraca poprzednią absencję.</returns>
        public KPAbsenc DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string typAbsencji, DateTime dataOdAbsencji, int nrAbsencjiPomijany)
        {
            return this.bazaDanych.DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(typUmowy, nrEwid, podstDodat, typAbsencji, dataOdAbsencji, nrAbsencjiPomijany);
        }

        /// <summary>
        /// Zwraca obiekt w którym zapisaba jest absencja z poprzedniego dnia na podstawie jej typu w slowniku.
        /// </summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy">Typ umowy pracownika.</param>
        /// <param name="typAbsencji">Typy absencji, która jest przeszukiwana.</param>
        /// <param name="dataOdAbsencji">Data rozpoczęcia absencji, od której liczony jest 1 dzień.</param>
        /// <param name="nrAbsencjiPomijany">Numer pomijalnej absencji w szukaniu.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy pracownika.</param>
        /// <returns>Zwraca poprzednią absencję.</returns>
        public KPAbsenc DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string[] typAbsencji, DateTime dataOdAbsencji, int nrAbsencjiPomijany)
        {
            return this.bazaDanych.DajPoprzedniaAbsencjeBezAnulowanychDlaTypuBezBiezacej(typUmowy, nrEwid, podstDodat, typAbsencji, dataOdAbsencji, nrAbsencjiPomijany);
        }

        public KPAbsenc DajNastenaAbsencjeOKodzieLubTypieBezAnulowanych(TypUmowyEnum typUmowy, int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbsencji, string typAbsencji, DateTime dataDoAbsencji)
        {
            return this.bazaDanych.DajNastenaAbsencjeOKodzieLubTypieBezAnulowanych(typUmowy, nrEwid, podstDodat, kodAbsencji, typAbsencji, dataDoAbsencji);
        }

        /// <summary>Usuwa absencję wraz z jej powiązaniami w harmonogramie.</summary>
        public void UsunAbsencje(KPAbsenc absencja)
        {
            IDaneHarmonogramy daneHarmonogramy = IoC.DajObiekt<IDaneHarmonogramy>();
            ICntrlHarmonogramy cntrlHarmonogramy = IoC.DajObiekt<ICntrlHarmonogramy>();

            using (ITransakcjaBD transakcja = IoC.DajObiekt<ITransakcjaBD>())
            {
                UmowaIdentyfikator umowaId = new UmowaIdentyfikator(absencja.nrEwid.Value, KPEnumParser.DajTypUmowy(absencja.typUmowy.Value.ToString()), absencja.nrUmowy);

                //cofamy zawieszenie umowy dla zaakceptowanej absencji zawieszającej
                bool cofnijZawieszenie = absencja.zawiesza.HasValue && absencja.zawiesza != 'F' && absencja.wniosekAkceptacja.Value;

                if (cofnijZawieszenie)
                {
                    ICntrlZatrudnienie cntrlKpZatr = IoC.DajObiekt<ICntrlZatrudnienie>();
                    cntrlKpZatr.KPCofnijZawieszenieUmowy(umowaId, absencja.dataOd.Value);
                }

                //usuwamy powiązanie odbioru wolnego z absencją
                daneHarmonogramy.UsunOdbiorWolnegoZwiazanyZAbsencja(absencja.nrEwid.Value, KPEnumParser.DajTypUmowy(absencja.typUmowy.Value.ToString()), absencja.nrAbsencji.Value);
                daneHarmonogramy.UsunAbsencjeZHarmonogramu(absencja.nrEwid.Value, KPEnumParser.DajTypUmowy(absencja.typUmowy.ToString()), absencja.nrAbsencji.Value);

                this.bazaDanych.UsunWierszAbsencji(absencja);
                cntrlHarmonogramy.KPEKP_CZEWID_Generuj(umowaId, absencja.dataOd.Value, absencja.dataDo.Value, null, null);
                this.ZastosujZmianeDatyCiaglosciAbsencji(absencja);
                transakcja.ZatwierdzPrzyDispose();
            }
        }

        /// <summary>Anuluje absencję (dodaje wpis przeciwny oznaczając oryginał jako anulowany).</summary>
        /// <param name="absencja">Absencja o której mowa.</param>        
        public KPAbsenc AnulujAbsence(KPAbsenc absencja)
        {
            // The suspend flag is read before it is cleared. The contract suspension is then
            // undone only if the absence suspended it.
            bool valuePKW = absencja.zawiesza.HasValue && absencja.zawiesza.Value != 'F';

            absencja.zawiesza = 'F';
            absencja.anulowanie = true;
            absencja.dataAnul = DateTime.Now;

            //dodajemy absencję o przeciwnych wartościach, która zeruje anulowaną
            KPAbsenc nowaAbs = new KPAbsenc(absencja);
            nowaAbs.nrAbsAnul = absencja.nrAbsencji;
            nowaAbs.dniKalend = -1 * nowaAbs.dniKalend.Value;
            nowaAbs.dniRobocze = -1 * nowaAbs.dniRobocze.Value;
            nowaAbs.godzRobocze = -1.0M * nowaAbs.godzRobocze.Value;
            nowaAbs.opis10 = "Anulowanie";
            nowaAbs.nrAbsencji = this.bazaDanych.DajKolejnyNumerAbsencji(nowaAbs.typUmowy.Value, nowaAbs.nrEwid.Value);

            IDaneHarmonogramy daneHarmonogramy = IoC.DajObiekt<IDaneHarmonogramy>();

            using (ITransakcjaBD transakcja = IoC.DajObiekt<ITransakcjaBD>())
            {
                //usuwamy powiązanie odbioru wolnego z absencją
                daneHarmonogramy.UsunOdbiorWolnegoZwiazanyZAbsencja(absencja.nrEwid.Value, KPEnumParser.DajTypUmowy(absencja.typUmowy.Value.ToString()), absencja.nrAbsencji.Value);

                this.bazaDanych.DopiszAbsencje(nowaAbs);
                this.bazaDanych.ModyfikujAbsencje(absencja);

                // Chain dates of later absences are recalculated after the original is marked as
                // cancelled, since the lookups skip cancelled absences.
                this.ZastosujZmianeDatyCiaglosciAbsencji(absencja);

                if (valuePKW)
                {
                    ICntrlZatrudnienie cntrlKpZatr = IoC.DajObiekt<ICntrlZatrudnienie>();
                    UmowaIdentyfikator umowaId = new UmowaIdentyfikator(absencja.nrEwid.Value, KPEnumParser.DajTypUmowy(absencja.typUmowy.Value.ToString()), absencja.nrUmowy);
                    cntrlKpZatr.KPCofnijZawieszenieUmowy(umowaId, absencja.dataOd.Value);
                }
                transakcja.ZatwierdzPrzyDispose();
            }
            return nowaAbs;
        }

        /// <summary>
        /// Działanie aktualizuje atrybuty wniosek akceptacji.
        /// </summary>
        /// <param name="absencja">Obiekt absencji.</param>
        public void AkceptujAbsencje(KPAbsenc absencja)
        {
            // Accepting a second time throws, so the contract cannot be suspended twice.
            if (absencja.wniosekAkceptacja.Value)
            {
                throw new InvalidOperationException("Wniosek urlopowy: " + absencja.nrEwid + " " + absencja.typUmowy + " " + absencja.nrAbsencji + " został już zaakceptowany. Nie można go zaakceptować ponownie.");
            }

            IDaneWspolne bazaWsparcia = IoC.DajObiekt<IDaneWspolne>();

            absencja.wniosekAkceptacja = true;
            absencja.wniosekOperAkcept = this.upr.Login;
            // The acceptance time comes from the database server clock, not the local one.
            absencja.wniosekDataAkcept = bazaWsparcia.DajDateCzasSerwera();

            bool czyTransakcja = bazaDanych.OtworzTransakcje();
            bool udanaTransakcja = false;
            try
            {
                this.bazaDanych.ModyfikujAbsencje(absencja);

                // Acceptance is the step that suspends the contract for an absence flagged 'T'.
                if (absencja.zawiesza.Value == 'T')
                {
                    ICntrlZatrudnienie cntrlKpZatr = IoC.DajObiekt<ICntrlZatrudnienie>();
                    UmowaIdentyfikator umowaId = new UmowaIdentyfikator(absencja.nrEwid.Value, KPEnumParser.DajTypUmowy(absencja.typUmowy.Value.ToString()), absencja.nrUmowy);
                    cntrlKpZatr.KPZawieszenieUmowy(umowaId, absencja.dataOd.Value, absencja.dataDo.Value, absencja.kodAbsencji);
                }
                udanaTransakcja = true;
            }
            finally
            {
                if (czyTransakcja)
                {
                    bazaDanych.ZamknijTransakcje(udanaTransakcja);
                }
            }
        }

        /// <summary>Pobiera dane dot. absencji pracowników dla wydruku.</summary>
        /// <param name="dt">Tablea dla ROBAbsencje</param>
        /// <param name="okresCzasu">Przedział dat dla absencji</param>
        /// <param name="typUmowy">Typ umowy</param>
        public void DajDaneOAbsencjachWydruk(DSRobAbsencje.ROBAbsencjeDataTable dt, PrzedzialCzasu okresCzasu, string typUmowy)
        {
            IDaneAbsencje daneAbsencji = IoC.DajObiekt<IDaneAbsencje>();
            IDaneHarmonogramy daneHarmonogramu = IoC.DajObiekt<IDaneHarmonogramy>();

            daneAbsencji.DajDaneZestawienieAbsencjiWydruk(dt, okresCzasu.DataOd.Value, okresCzasu.DataDo.Value);

            ICntrlKPWspolne cntrlKpWspolneOrg = IoC.DajObiekt<ICntrlKPWspolne>();

            int[] ewids = new int[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ewids[i] = dt[i].NrEwid;
            }

            DSXKOPNazwiskoImiona dsNazwiska = cntrlKpWspolneOrg.DajNazwiskoImionaOsob("XKP", ewids);
            foreach (DSRobAbsencje.ROBAbsencjeRow row in dt.Rows)
            {
                row.NazwiskoImiona = dsNazwiska.XKOP.FindBySySlowNrEwid("XKP", row.NrEwid).NazwiskoIImiona;
                // Printout rows are cut to the reporting period before days and hours are counted,
                // so only the part inside the period is shown.
                if (row.DataOd < okresCzasu.DataOd.Value)
                {
                    row.DataOd = okresCzasu.DataOd.Value;
                }

                if (row.DataDo > okresCzasu.DataDo.Value)
                {
                    row.DataDo = okresCzasu.DataDo.Value;
                }

                if (row.Godzinowa)
                {
                    row.LiczbaDniRob = 0;
                    // Hourly rows print end time minus start time, with no working days.
                    row.LiczbaGodzRob = (new WymiarCzasuHMS(row.GodzZakoncz) - new WymiarCzasuHMS(row.GodzRozpocz)).InfraSqlHM;
                }
                else
                {
                    DniGodzRobocze temp;
                    KPKalCzasRob(row.DataOd, row.DataDo, row.NrEwid, row.TypUmowy, row.NrUmowy, out temp);
                    row.LiczbaDniRob = (Int16)temp.DniRobocze;
                    row.LiczbaGodzRob = temp.GodzinyRobocze.InfraSqlHM;
                }

                SymbolOpis komorki = daneHarmonogramu.DajKomorkePracownikaNaDzien(new UmowaIdentyfikator(row.NrEwid, KPEnumParser.DajTypUmowy(row.TypUmowy), row.NrUmowy), okresCzasu.DataDo.Value);
                row.Komorka = komorki.Symbol;
                row.KomorkaOpis = komorki.Opis;

                if (row.Godzinowa)
                {
                    row.LiczbaDniKal = 0;
                }
                else
                {
                    // Calendar days include both ends.
                    row.LiczbaDniKal = (Int16)(row.DataDo - row.DataOd + new TimeSpan(1, 0, 0, 0)).Days;
                }

                if(row.TrybUdzielenia == "T")
                {
                    row.DniNaZadanie = row.LiczbaDniRob;
                }
                else
                {
                    row.DniNaZadanie = 0;                    
                }

                // On the printout every contract type other than "1" is shown as "2".
                if(row.TypUmowy != "1")
                {
                    row.TypUmowy = "2";
                }
            }
        }

        /// <summary>Pobiera dane dot. absencji pracownika dla wydruku.</summary>
        /// <param name="dt">Tablea dla ROBAbsencje</param>
        /// <param name="okresCzasu">Przedział dat dla absencji</param>
        /// <param name="nrEwid">Numer pracownika</param>
        public void DajDaneOAbsencjachWydruk(DSRobAbsencje.ROBAbsencjeDataTable dt, PrzedzialCzasu okresCzasu, int nrEwid)
        {
            IDaneAbsencje daneAbsencji = IoC.DajObiekt<IDaneAbsencje>();
            IDaneHarmonogramy daneHarmonogramu = IoC.DajObiekt<IDaneHarmonogramy>();

            daneAbsencji.DajDaneZestawienieAbsencjiWydruk(dt, okresCzasu.DataOd.Value, okresCzasu.DataDo.Value);

            foreach (DSRobAbsencje.ROBAbsencjeRow obcy in dt.Rows.Cast<DSRobAbsencje.ROBAbsencjeRow>().Where(r => r.NrEwid != nrEwid).ToArray())
            {
                dt.Rows.Remove(obcy);
            }

            ICntrlKPWspolne cntrlKpWspolneOrg = IoC.DajObiekt<ICntrlKPWspolne>();
            DSXKOPNazwiskoImiona dsNazwiska = cntrlKpWspolneOrg.DajNazwiskoImionaOsob("XKP", new int[] { nrEwid });
            foreach (DSRobAbsencje.ROBAbsencjeRow row in dt.Rows)
            {
                row.NazwiskoImiona = dsNazwiska.XKOP[0].NazwiskoIImiona;
                if (row.DataOd < okresCzasu.DataOd.Value)
                {
                    row.DataOd = okresCzasu.DataOd.Value;
                }

                if (row.DataDo > okresCzasu.DataDo.Value)
                {
                    row.DataDo = okresCzasu.DataDo.Value;
                }

                if (row.Godzinowa)
                {
                    row.LiczbaDniRob = 0;
                    row.LiczbaGodzRob = (new WymiarCzasuHMS(row.GodzZakoncz) - new WymiarCzasuHMS(row.GodzRozpocz)).InfraSqlHM;
                }
                else
                {
                    DniGodzRobocze temp;
                    KPKalCzasRob(row.DataOd, row.DataDo, row.NrEwid, row.TypUmowy, row.NrUmowy, out temp);
                    row.LiczbaDniRob = (Int16)temp.DniRobocze;
                    row.LiczbaGodzRob = temp.GodzinyRobocze.InfraSqlHM;
                }

                SymbolOpis komorki = daneHarmonogramu.DajKomorkePracownikaNaDzien(new UmowaIdentyfikator(row.NrEwid, KPEnumParser.DajTypUmowy(row.TypUmowy), row.NrUmowy), okresCzasu.DataDo.Value);
                row.Komorka = komorki.Symbol;
                row.KomorkaOpis = komorki.Opis;

                if (row.Godzinowa)
                {
                    row.LiczbaDniKal = 0;
                }
                else
                {
                    row.LiczbaDniKal = (Int16)(row.DataDo - row.DataOd + new TimeSpan(1, 0, 0, 0)).Days;
                }

                if (row.TrybUdzielenia == "T")
                {
                    row.DniNaZadanie = row.LiczbaDniRob;
                }
                else
                {
                    row.DniNaZadanie = 0;
                }

                if (row.TypUmowy != "1")
                {
                    row.TypUmowy = "2";
                }
            }
        }

        /// <summary>
        /// Sprawdza czy istnieje limit absencji dla umowy w wybranym roku kalendarzowym.
        /// </summary>
        /// <param name="nrEwid">Identyfikator pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy.</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <param name="rok">Rok kalendarzowy.</param>
        /// <returns>Zwraca flagę czy istnieje limit.</returns>
        public bool CzyIstniejaLimitAbsPrac(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, int rok)
        {
            return this.bazaDanych.CzyIstniejaLimitAbsPrac(nrEwid, podstDodat, kodAbs, rok);
        }

        /// <summary>
        /// Sprawdza czy istnieje limit absencji dla umowy w wybranym roku kalendarzowym z uwzględnieniem daty zmiany.
        /// </summary>
        /// <param name="nrEwid">Identyfikator pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy.</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <param name="rok">Rok kalendarzowy.</param>
        /// <param name="dataZmiany">Data graniczna szukania.</param>
        /// <returns>Zwraca flagę czy istnieje limit.</returns>
        public bool CzyIstniejaLimitAbsPrac(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, int rok, DateTime dataZmiany)
        {
            return this.bazaDanych.CzyIstniejaLimitAbsPrac(nrEwid, podstDodat, kodAbs, rok, dataZmiany);
        }

        /// <summary>
        /// Funkcja wyszukuje sumę wszystkich limitów dla podanego okresu.
        /// </summary>
        /// <param name="nrEwid">Identyfikator pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy.</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <param name="rok">Rok kalendarzowy.</param>        
        /// <returns>Zwraca sumę limitów absencji.</returns>
        public KPLimitAbsencji DajSumeLimitowAbsencjiPrac(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, int rok)
        {
            return this.bazaDanych.DajSumeLimitowAbsencjiPrac(nrEwid, podstDodat, kodAbs, rok);
        }

        /// <summary>
        /// Funkcja wyszukuje sumę wszystkich limitów dla podanego okresu. Funkcja podlega KPEKP.065.Z021
        /// </summary>
        /// <param name="nrEwid">Identyfikator pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy.</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <param name="rok">Rok kalendarzowy.</param>        
        /// <param name="akcjeWylaczone">Tablica akcji wyłączonych z limitu.</param>
        /// <returns>Zwraca sumę limitów absencji.</returns>
        public KPLimitAbsencji DajSumeLimitowAbsencjiPracBezAkcji(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, int rok, string[] akcjeWylaczone)
        {
            return this.bazaDanych.DajSumeLimitowAbsencjiPracBezAkcji(nrEwid, podstDodat, kodAbs, rok, akcjeWylaczone);
        }

        /// <summary>
        /// Funkcja wyszukuje sumę wszystkich limitów dla podanego okresu. Funkcja podlega KPEKP.065.Z021
        /// </summary>
        /// <param name="nrEwid">Identyfikator pracownika.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy.</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <param name="doDaty">Data po włącznie z którą wyciągamy rekord właściwości.</param>
        /// <param name="lpZapisu">Numer kolejny nadawany w przypadku tej samej daty utowrzenia.</param>
        /// <param name="akcjeWylaczone">Tablica akcji wyłączonych z limitu.</param>
        /// <returns>Zwraca sumę limitów absencji.</returns>
        public KPLimitAbsencji DajSumeLimitowAbsencjiPracBezAkcji(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs, DateTime doDaty, int? lpZapisu, string[] akcjeWylaczone)
        {
            return this.bazaDanych.DajSumeLimitowAbsencjiPracBezAkcji(nrEwid, podstDodat, kodAbs, doDaty, lpZapisu, akcjeWylaczone);
        }

        /// <summary>
        /// Funkcja sprawdza czy absencja o podanym kodzie jest liczona w dniach kalendarzowych.
        /// </summary>
        /// <param name="kodAbsencji">Kod słownikowy absencji</param>
        /// <returns>Zwraca flagę sposobu zliczania.</returns>
        public bool CzyZaliczacSwietaDlaAbsencji(string kodAbsencji)
        {
            return this.bazaDanych.CzyZaliczacSwietaDlaAbsencji(kodAbsencji);
        }

        /// <summary>Funkcja zwraca dni i godziny urlopowe wg limitów, kalendarza KP lub harmonogramu w podanym okresie.</summary>
        /// <param name="odDnia">Data początku okresu.</param>
        /// <param name="doDnia">Data końca okresu.</param>
        /// <param name="godzRobocze">Liczba godzin urlopu godzinowego lub null dla urlopu dziennego.</param>
        /// <param name="umowaId">Identyfikator umowy</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <param name="dniGodzUrlop">Zwracana struktura wyliczonych godzin urlopu.</param>
        /// <returns>Zwraca informację czy prawidłowo wyliczono wymiar.</returns>
        public bool KPKalCzasUrlop(DateTime odDnia, DateTime doDnia, WymiarCzasuHMS? godzRobocze, UmowaIdentyfikator umowaId, string kodAbs, out DniGodzUrlopowe dniGodzUrlop)
        {
            bool retVal = true;
            dniGodzUrlop = new DniGodzUrlopowe();

            ICntrlZatrudnienie cntrlKpZatr = IoC.DajObiekt<ICntrlZatrudnienie>();
            KPKUPiC umowa = cntrlKpZatr.DajUmowe(umowaId);
            KPLimityAbsPrac[] limitAbs = this.bazaDanych.DajLimityAbsencjiRokDlaUmowySkaldnika(umowaId.NrEwid, odDnia.Year, KPEnumParser.DajTypUmowyOPrace(umowa.podstDodat.ToString()), kodAbs);
            // Only limits that have a daily norm and take effect by the end of the absence are
            // used, sorted by the date they take effect.
            limitAbs = limitAbs.Where(limit => limit.normaDob != 0.0M && limit.dataUprawn <= doDnia).OrderBy(limit => limit.dataUprawn).ToArray();

            int idx = 0;
            for (; idx < limitAbs.Length; idx++)
            {
                KPLimityAbsPrac lim = limitAbs[idx];
                if (lim.dataUprawn > odDnia)
                {
                    break;
                }
            }
            // idx is the last limit in force on the start day. -1 means none was in force yet, and
            // the calendar is then used.
            idx--;

            if (idx >= 0)
            {
                //mamy limit z normą dobową

                DateTime czasAbsOd = odDnia;
                DateTime czasAbsDo = DateTime.MinValue;
                KPLimityAbsPrac limit = limitAbs[idx];
                while (czasAbsDo < doDnia)
                {
                    // The absence is split wherever a later limit begins, so each part is turned
                    // into days with its own daily norm.
                    KPLimityAbsPrac nastLimit = limitAbs.FirstOrDefault(l => l.dataUprawn > limit.dataUprawn);
                    if (nastLimit != null)
                    {
                        czasAbsDo = Math2.Min(doDnia, nastLimit.dataUprawn.AddDays(-1));
                    }
                    else
                    {
                        czasAbsDo = doDnia;
                    }

                    DniGodzRobocze iloscDni;
                    if (godzRobocze == null)
                    {
                        bool czyRok = this.KPKalCzasRob(czasAbsOd, czasAbsDo, umowaId, out iloscDni);
                        retVal &= czyRok;
                    }
                    else
                    {
                        //gdy jest podana ilość godzin urlopu
                        iloscDni.DniRobocze = 0;
                        iloscDni.GodzinyRobocze = godzRobocze.Value;
                    }

                    dniGodzUrlop.GodzinyRobocze += iloscDni.GodzinyRobocze;
                    // Leave days equal hours divided by the daily norm, to three decimals. 12:00
                    // at a norm of 8:00 gives 1.5 days.
                    dniGodzUrlop.DniUrlopowe += Math.Round(iloscDni.GodzinyRobocze.DecimalHM / WymiarCzasuHMS.FromInfraSqlHM(limit.normaDob).DecimalHM, 3);

                    limit = nastLimit;
                    czasAbsOd = czasAbsDo.AddDays(1);
                }
            }
            else
            {
                //brak limitu z normą - liczymy wg kalendarza lub harmonogramu
                DniGodzRobocze iloscDni;
                bool czyRok = this.KPKalCzasRob(odDnia, doDnia, umowaId, out iloscDni);
                retVal &= czyRok;

                // Without a norm, each working day counts as one leave day. For an hourly absence
                // its hours are divided by the working hours of the range.
                decimal normaDob = iloscDni.DniRobocze;
                if (godzRobocze.HasValue)
                {
                    normaDob = godzRobocze.Value.DecimalHM / iloscDni.GodzinyRobocze.DecimalHM;
                }

                dniGodzUrlop.GodzinyRobocze += iloscDni.GodzinyRobocze;
                dniGodzUrlop.DniUrlopowe += normaDob;
            }

            return retVal;
        }

        /// <summary>
        /// Funkcja wylicza czas absencji o podanym kluczu dla umowy w miesiącu.
        /// </summary>
        /// <param name="nrEwid">Nr ewidencyjny pracownika.</param>
        /// <param name="typUmowy">Typ umowy.</param>
        /// <param name="grupaUmow">Grupa umowy.</param>
        /// <param name="kluczAbs">Kod klucza absencji.</param>
        /// <param name="rokMiesiac">Rok i miesiąc okresu.</param>
        /// <param name="wynik">Struktura DniRoboczeKalendarzowe z wynikiem funkcji.</param>
        /// <returns>Zwraca flagę operacji.</returns>
        public bool DajCzasKluczAbs(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum grupaUmow, string kluczAbs, RokMiesiac rokMiesiac, out DniRoboczeKalendarzowe wynik)
        {
            bool retVal = true;
            wynik = new DniRoboczeKalendarzowe();

            KPAbsenc[] absencje = bazaDanych.DajAbsencjeDlaKlucza(nrEwid, typUmowy, grupaUmow, kluczAbs, new PrzedzialCzasu(rokMiesiac.PoczatekMiesiaca, rokMiesiac.KoniecMiesiaca));
            // Cancelled and hourly absences do not count toward the days for this key.
            var absencje2 = absencje.Where(a => a.anulowanie.Value == false && a.godzinowa.Value == false);

            foreach (KPAbsenc abs in absencje2)
            {
                // The absence is cut to the month. A 28.03–05.04 absence adds 4 calendar days to
                // March.
                DateTime dataOd = Math2.Max(rokMiesiac.PoczatekMiesiaca, abs.dataOd.Value);
                DateTime dataDo = Math2.Min(rokMiesiac.KoniecMiesiaca, abs.dataDo.Value);

                DniGodzRobocze iloscDni;
                bool czyRok = this.KPKalCzasRob(dataOd, dataDo, nrEwid, abs.typUmowy.ToString(), abs.nrUmowy, out iloscDni);
                retVal &= czyRok;

                wynik.DniRobocze += iloscDni.DniRobocze;
                wynik.DniKalendarzowe += (dataDo - dataOd).Days + 1;
            }

            return retVal;
        }

        /// <summary>
        /// Uruchamia wyliczenie czasu absencji dla podanej umowy i okresu.
        /// </summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy"></param>
        /// <param name="grupaUmow"></param>
        /// <param name="dataOd"></param>
        /// <param name="dataDo"></param>
        /// <param name="wynik"></param>
        /// <returns>Zwraca flagę operacji.</returns>
        public bool DajCzasAbsencjiWOkresie(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum grupaUmow, DateTime dataOd, DateTime dataDo, out DniGodzRobocze wynik)
        {
            return DajCzasAbsencjiWOkresie(nrEwid, typUmowy, grupaUmow, dataOd, dataDo, false, out wynik);
        }

        /// <summary>
        /// Uruchamia wyliczenie czasu absencji dla podanej umowy i okresu.
        /// </summary>
        /// <param name="nrEwid">EWID pracownika.</param>
        /// <param name="typUmowy"></param>
        /// <param name="grupaUmow"></param>
        /// <param name="dataOd"></param>
        /// <param name="dataDo"></param>
        /// <param name="pominDelegacje"></param>
        /// <param name="wynik"></param>
        /// <returns>Zwraca flagę operacji.</returns>
        public bool DajCzasAbsencjiWOkresie(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum grupaUmow, DateTime dataOd, DateTime dataDo, bool pominDelegacje, out DniGodzRobocze wynik)
        {
            bool retVal = true;
            wynik = new DniGodzRobocze();

            PrzedzialCzasu wyszukiwanyPrzedzial = new PrzedzialCzasu(dataOd, dataDo);
            KPAbsenc[] absencje = this.bazaDanych.DajAbsencjeWOkresie(nrEwid, KPEnumRozszerzenia.DajKod(typUmowy)[0], KPEnumRozszerzenia.DajKod(grupaUmow)[0], dataOd, dataDo, true);
            // Delegation components are components with type D or dictionary D.
            if (pominDelegacje)
            {
                //czyścimy delegacje
                KodOpis[] skladnikiDelegacje = XSlSkPl.DajSkladnikiOTypieLubSySlow("D", "D");
                absencje = absencje.Where(a => skladnikiDelegacje.Any(skl => skl.Kod == a.kodAbsencji) == false).ToArray();
            }
            
            foreach (KPAbsenc abs in absencje)
            {
                // Hourly absences add only hours, whole and without being cut to the range.
                if (abs.godzinowa.Value)
                {
                    wynik.GodzinyRobocze += WymiarCzasuHMS.FromInfraSqlHM(abs.godzRobocze.Value);
                }
                else
                {
                    PrzedzialCzasu czasTrwania = new PrzedzialCzasu(abs.dataOd.Value, abs.dataDo.Value);

                    if (wyszukiwanyPrzedzial.Zawiera(czasTrwania))
                    {
                        // A stored row where exactly one of working days and hours is zero is
                        // recalculated and saved again. Rows where both are zero are not
                        // recalculated.
                        if ((abs.dniRobocze.Value== 0) ^ (abs.godzRobocze.Value == 0m))
                        {
                            //jeżeli któraś wartość jest błędna, to przeliczamy od nowa
                            DniGodzRobocze iloscDni;
                            bool czyRok = this.KPKalCzasRob(abs.dataOd.Value, abs.dataDo.Value, nrEwid, abs.typUmowy.ToString(), abs.nrUmowy, out iloscDni);
                            retVal &= czyRok;

                            //modyfikujemy absencję, bo w bazie danych jest nieprawidłowa
                            abs.dniRobocze = iloscDni.DniRobocze;
                            abs.godzRobocze = iloscDni.GodzinyRobocze.InfraSqlHM;
                            abs.Modyfikuj();
                        }

                        wynik.DniRobocze += abs.dniRobocze.Value;
                        wynik.GodzinyRobocze += WymiarCzasuHMS.FromInfraSqlHM(abs.godzRobocze.Value);
                    }
                    else
                    {
                        //szukamy części wspólnej absencji z okresem
                        czasTrwania = wyszukiwanyPrzedzial.CzescWspolna(czasTrwania);

                        DniGodzRobocze iloscDni;
                        bool czyRok = this.KPKalCzasRob(czasTrwania.DataOd.Value, czasTrwania.DataDo.Value, nrEwid, abs.typUmowy.ToString(), abs.nrUmowy, out iloscDni);
                        retVal &= czyRok;

                        wynik.DniRobocze += iloscDni.DniRobocze;
                        wynik.GodzinyRobocze += iloscDni.GodzinyRobocze;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Zwraca limity absencji dla podanej akcji.
        /// </summary>
        /// <param name="nrEwid">Numer ewidencyjny pracownika.</param>
        /// <param name="dataUprawn">Data uprawnienia.</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy.</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <param name="akcja">Symbol akcji.</param>
        /// <returns>Zwraca spis używanych limitów.</returns>
        public KPLimityAbsPrac[] DajLimityAbsencjiPracDlaUmowySkaldnikaAkcji(int nrEwid, DateTime dataUprawn, TypUmowyOPraceEnum podstDodat, string kodAbs, string akcja)
        {
            return this.bazaDanych.DajLimityAbsencjiPracDlaUmowySkaldnikaAkcji(nrEwid, dataUprawn, podstDodat, kodAbs, akcja);
        }

        /// <summary>
        /// Funkcja wyciąga dane dotyczące limitów pracownika na dany rok.
        /// </summary>
        /// <param name="nrEwid">Identyfikator pracownika</param>
        /// <param name="rok">Rok dla którego wyciągane są dane</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy dla akcji</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <returns>Zwraca spis używanych limitów.</returns>
        public KPLimityAbsPrac[] DajLimityAbsencjiRokDlaUmowySkaldnika(int nrEwid, int rok, TypUmowyOPraceEnum podstDodat, string kodAbs)
        {
            return this.bazaDanych.DajLimityAbsencjiRokDlaUmowySkaldnika(nrEwid, rok, podstDodat, kodAbs);
        }

        /// <summary>
        /// Funkcja wyciąga wszystkie dane dotyczące limitów pracownika.
        /// </summary>
        /// <param name="nrEwid">Identyfikator pracownika</param>
        /// <param name="podstDodat">Podstawa dodatkowa umowy dla akcji</param>
        /// <param name="kodAbs">Kod absencji.</param>
        /// <returns>Zwraca spis używanych limitów.</returns>
        public KPLimityAbsPrac[] DajLimityAbsencjiDlaUmowySkaldnika(int nrEwid, TypUmowyOPraceEnum podstDodat, string kodAbs)
        {
            return this.bazaDanych.DajLimityAbsencjiDlaUmowySkaldnika(nrEwid, podstDodat, kodAbs);
        }

        /// <summary>
        /// Konwersja zestawu na DataSet.
        /// </summary>
        /// <param name="kpabsRows">Wejście.</param>
        /// <returns>Wyjście.</returns>
        public DSAbsencje DajDSKPAbsencje(KPAbsenc[] kpabsRows)
        {
            DSAbsencje ds = new DSAbsencje();
            foreach (KPAbsenc row in kpabsRows)
            {
                ds.KPAbsenc.AddKPAbsencRow(
                    row.typUmowy.Value.ToString(),
                    row.nrEwid.Value,
                    row.nrAbsencji.Value,
                    row.nrUmowy,
                    row.podstDodat.Value.ToString(),
                    row.kodAbsencji,
                    row.dataOd.Value,
                    row.dataDo.Value,
                    row.godzinowa.Value,
                    row.godzRozpocz.Value,
                    row.godzZakoncz.Value,
                    row.wyPrywatne.Value,
                    (short)row.dniKalend.Value,
                    (short)row.dniRobocze.Value,
                    row.godzRobocze.Value,
                    row.wniosekAkceptacja.Value, 
                    row.trybUdzielenia.Value.ToString());
            }
            return ds;
        }

        #region Naprawcza_Absencje

        /// <summary>
        /// Pobiera absencje z podanego okresu z niepoprawnym numerem umowy.
        /// </summary>
        /// <param name="dataOd"></param>
        /// <param name="dataDo"></param>
        /// <param name="ds"></param>
        public void NaprawdzaDajAbsencjeZlyNrUmowyWgdatyAbsencji(DateTime? dataOd, DateTime? dataDo, DSAbsencjeZlyNrUmowyWgDaty ds)
        {
            ds.KPAbsenc.Clear();
            this.bazaDanych.DajAbsencjeONiepoprawnymNrUmowyWgDatyAbs(dataOd, dataDo, ds);
        }

        /// <summary>
        /// Zmienia numer umowy widniejący w absecji na odpowiadający dacie początku lub końca absencji.
        /// Jeżeli początek i koniec jest w obrębie jednej umowy, ustawia numer tej umowy.
        /// </summary>
        /// <param name="dataOd">Początek dat wypytu o absencje.</param>
        /// <param name="dataDo">Koniec dat wypytu o absencje.</param>
        /// <returns>Zestaw danych dt. absencji.</returns>
        public DSAbsencjeZlyNrUmowyWgDaty NaprawczaAbsencjePoprawNrUmowyWgDatyAbsencji(DateTime? dataOd, DateTime? dataDo)
        {
            ICntrlHarmonogramy cntrlHarmonogramy = IoC.DajObiekt<ICntrlHarmonogramy>();

            DSAbsencjeZlyNrUmowyWgDaty ds = new DSAbsencjeZlyNrUmowyWgDaty();

            bazaDanych.DajAbsencjeONiepoprawnymNrUmowyWgDatyAbs(dataOd, dataDo, ds);

            using (ITransakcjaBD transakcja = IoC.DajObiekt<ITransakcjaBD>())
            {
                foreach (DSAbsencjeZlyNrUmowyWgDaty.KPAbsencRow row in ds.KPAbsenc.ToArray())
                {
                    // A row is corrected only when the contracts at its start and end are both
                    // known and the same, and the stored number is different.
                    if (row.IsNrUmowyWinienBycPoczAbsNull() || row.IsNrUmowyWinienBycKoniecAbsNull())
                    {
                        //nie wiadomo, który numer umowy ustawić
                        continue;
                    }
                    if (row.NrUmowyWinienBycPoczAbs != row.NrUmowyWinienBycKoniecAbs)
                    {
                        //na początku i na końcu absencji obowiązują różne umowy
                        continue;
                    }
                    if (row.NrUmowy == row.NrUmowyWinienBycPoczAbs)
                    {
                        //numer umowy jest prawidłowy
                        continue;
                    }

                    UmowaIdentyfikator umowaId = new UmowaIdentyfikator(row.NrEwid, row.TypUmowy[0], row.NrUmowy);
                    KPAbsenc abs = DajWierszAbsencji(row.NrEwid, KPEnumParser.DajTypUmowy(row.TypUmowy), row.NrAbsencji);

                    abs.nrUmowy = row.NrUmowyWinienBycPoczAbs;
                    abs.Modyfikuj();
                    UmowaIdentyfikator umowaIdJestinie = new UmowaIdentyfikator(abs.nrEwid.Value, abs.typUmowy.Value, abs.nrUmowy);

                    // The timesheet is refreshed for both the old contract and the new one, so the
                    // absence moves from one to the other.
                    cntrlHarmonogramy.KPEKP_CZEWID_Aktualizuj(umowaId, abs.dataOd.Value, abs.dataDo.Value, null, null);
                    cntrlHarmonogramy.KPEKP_CZEWID_Aktualizuj(umowaIdJestinie, abs.dataOd.Value, abs.dataDo.Value, null, null);

                    if (abs.godzinowa.Value)
                    {
                        // The absence is taken off the schedule under the old contract number and
                        // then put on under the new one, first for hours and then for days.
                        KPHarmCzP wiersz2 = cntrlHarmonogramy.DajWierszHarmonogramu(abs.nrEwid.Value, abs.typUmowy.ToString(), umowaId.NrUmowy, abs.dataOd.Value.Date);
                        if (wiersz2 != null)
                        {
                            wiersz2.godzAbs = (WymiarCzasuHMS.FromInfraSqlHM(wiersz2.godzAbs.Value) - WymiarCzasuHMS.FromInfraSqlHM(abs.godzRobocze.Value)).InfraSqlHM;
                            cntrlHarmonogramy.ZapiszZmianyHarmonogramu(wiersz2, false, false);
                        }

                        KPHarmCzP wiersz = cntrlHarmonogramy.DajWierszHarmonogramu(abs.nrEwid.Value, abs.typUmowy.ToString(), abs.nrUmowy, abs.dataOd.Value.Date);
                        if (wiersz != null)
                        {
                            wiersz.godzAbs = (WymiarCzasuHMS.FromInfraSqlHM(wiersz.godzAbs.Value) + WymiarCzasuHMS.FromInfraSqlHM(abs.godzRobocze.Value)).InfraSqlHM;
                            cntrlHarmonogramy.ZapiszZmianyHarmonogramu(wiersz, false, false);
                        }
                    }
                    else
                    {
                        KPHarmCzP[] wiersze2 = cntrlHarmonogramy.DajWierszeHarmonogramu(abs.nrEwid.Value, abs.typUmowy.ToString(), umowaId.NrUmowy, abs.dataOd.Value.Date, abs.dataDo.Value.Date);
                        foreach (KPHarmCzP wiersz in wiersze2)
                        {
                            wiersz.godzAbs = 0.0M; //usuń absencję na wskazany dzień.
                            wiersz.nrAbsencji = null;
                        }
                        cntrlHarmonogramy.ZapiszZmianyHarmonogramu(wiersze2, false, false);

                        KPHarmCzP[] wiersze = cntrlHarmonogramy.DajWierszeHarmonogramu(abs.nrEwid.Value, abs.typUmowy.ToString(), abs.nrUmowy, abs.dataOd.Value, abs.dataDo.Value);
                        foreach (KPHarmCzP wiersz in wiersze)
                        {
                            wiersz.godzAbs = wiersz.godzNomin.Value;
                            wiersz.nrAbsencji = abs.nrAbsencji.Value;
                        }
                        cntrlHarmonogramy.ZapiszZmianyHarmonogramu(wiersze, false, false);
                    }

                }
                // All corrections are committed together at the end.
                transakcja.ZatwierdzPrzyDispose();
            }

            return ds;
        }        
        #endregion

        /// <summary>
        /// This returns the absence's days and hours to the limit state as if the absence had never
        /// been entered. Calendar days are used when holidays count, working days otherwise.
        /// On-demand leave is also returned to the on-demand counters.
        /// </summary>
        private KPLimitAbsStan2 WykluczAbsencjeZLimitu(KPLimitAbsStan2 limitAbsencji, KPAbsenc absencja, Boolean czyZaliczacSwieta)
        {
            if (czyZaliczacSwieta)
            {
                if (limitAbsencji.LimitPrzyslugujacy.HasValue)
                {
                    // The limit parts are value-type structs, so each one is copied, changed and
                    // assigned back. Changing the copy alone would leave the state as it was.
                    KPLimitPrzyslugujacyRok potential = limitAbsencji.LimitPrzyslugujacy.Value;
                    potential.PrzysDni += (Decimal)absencja.dniKalend.Value;
                    potential.PrzysGodz += WymiarCzasuHMS.FromInfraSqlHM(absencja.godzRobocze.Value);

                    if (absencja.trybUdzielenia.Value == 'T')
                    {
                        potential.PrzysTel += (Decimal)absencja.dniKalend.Value;
                    }

                    limitAbsencji.LimitPrzyslugujacy = potential;
                }

                KPLimitAbsencji wykorzystanyLimit = limitAbsencji.LimitWykorzystany;
                wykorzystanyLimit.LimitDni -= (Decimal)absencja.dniKalend.Value;
                wykorzystanyLimit.LimitGodzin -= WymiarCzasuHMS.FromInfraSqlHM(absencja.godzRobocze.Value);
                if (absencja.trybUdzielenia.Value == 'T')
                {
                    wykorzystanyLimit.LimitDniNZ -= (Decimal)absencja.dniKalend.Value;
                }

                limitAbsencji.LimitWykorzystany = wykorzystanyLimit;

                if (limitAbsencji.LimitPozostaly.HasValue)
                {
                    KPLimitAbsencji potentialPozostaly = limitAbsencji.LimitPozostaly.Value;
                    potentialPozostaly.LimitDni += (Decimal)absencja.dniKalend.Value;
                    potentialPozostaly.LimitGodzin += WymiarCzasuHMS.FromInfraSqlHM(absencja.godzRobocze.Value);

                    if (absencja.trybUdzielenia.Value == 'T')
                    {
                        potentialPozostaly.LimitDniNZ += (Decimal)absencja.dniKalend.Value;
                    }

                    limitAbsencji.LimitPozostaly = potentialPozostaly;
                }
            }
            else
            {
                if (limitAbsencji.LimitPrzyslugujacy.HasValue)
                {
                    KPLimitPrzyslugujacyRok potential = limitAbsencji.LimitPrzyslugujacy.Value;
                    potential.PrzysDni += (Decimal)absencja.dniRobocze.Value;
                    potential.PrzysGodz += WymiarCzasuHMS.FromInfraSqlHM(absencja.godzRobocze.Value);

                    if (absencja.trybUdzielenia.Value == 'T')
                    {
                        potential.PrzysTel += (Decimal)absencja.dniRobocze.Value;
                    }

                    limitAbsencji.LimitPrzyslugujacy = potential;
                }

                KPLimitAbsencji wykorzystanyLimit = limitAbsencji.LimitWykorzystany;
                wykorzystanyLimit.LimitDni -= (Decimal)absencja.dniRobocze.Value;
                wykorzystanyLimit.LimitGodzin -= WymiarCzasuHMS.FromInfraSqlHM(absencja.godzRobocze.Value);
                if (absencja.trybUdzielenia.Value == 'T')
                {
                    wykorzystanyLimit.LimitDniNZ -= (Decimal)absencja.dniRobocze.Value;
                }

                limitAbsencji.LimitWykorzystany = wykorzystanyLimit;

                if (limitAbsencji.LimitPozostaly.HasValue)
                {
                    KPLimitAbsencji potentialPozostaly = limitAbsencji.LimitPozostaly.Value;
                    potentialPozostaly.LimitDni += (Decimal)absencja.dniRobocze.Value;
                    potentialPozostaly.LimitGodzin += WymiarCzasuHMS.FromInfraSqlHM(absencja.godzRobocze.Value);

                    if (absencja.trybUdzielenia.Value == 'T')
                    {
                        potentialPozostaly.LimitDniNZ += (Decimal)absencja.dniRobocze.Value;
                    }

                    limitAbsencji.LimitPozostaly = potentialPozostaly;
                }
            }

            return limitAbsencji;
        }
    }
}
