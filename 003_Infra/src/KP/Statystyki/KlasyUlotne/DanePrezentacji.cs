/*
 * Defines short-lived data types used to present personnel statistics: a bag of presentation
 * parameters, a point-in-time measurement date, a description cache for statistics criteria, the
 * presentation conditions, and one row of aggregated sums. OpisStatystykCache.DajOpis takes a
 * criterion code and dispatches it to one of nineteen helpers. Fourteen of those helpers store the
 * text they derive from the row in a two-level dictionary keyed first by criterion and then by
 * klucz, so each pair is resolved only once for the lifetime of the cache object. The other five
 * build their text from the row on every call. WarunkiPrezentacji copies the age ranges on
 * assignment, so later changes to the caller's DataSet do not reach it.
 */
using System;
using System.Collections.Generic;
using Infra.Bezpieczenstwo;
using Infra.XInfra;
using Infra.XInfra.XKP;

namespace Infra.KP.Statystyki.KlasyUlotne
{
    /// <summary>
    /// Klasa zawierająca informacje przekazywane do obiektu odpowiedzialnego za prezentację statystyki
    /// </summary>
    class DanePrezentacji
    {
        /// <summary>
        /// Plain get/set pairs over the private fields below, with no validation or defaults beyond
        /// the type defaults: null strings, null nullables, false flags and the enum's zero value.
        /// </summary>
        public string JednostkaSumowania { get { return jednostkaSumowania; } set { jednostkaSumowania = value; } }
        public string Naglowek { get { return naglowek; } set { naglowek = value; } }
        public string StanNaOpis { get { return stanNaOpis; } set { stanNaOpis = value; } }
        public string StanNaWartosc { get { return stanNaWartosc; } set { stanNaWartosc = value; } }
        public string KryteriumPodstawoweNazwa { get { return kryteriumPodstawoweNazwa; } set { kryteriumPodstawoweNazwa = value; } }
        public string KryteriumDodatkoweNazwa { get { return kryteriumDodatkoweNazwa; } set { kryteriumDodatkoweNazwa = value; } }
        public string StatusZatrudnionych { get { return statusZatrudnionych; } set { statusZatrudnionych = value; } }
        public string MetodaSumowania { get { return metodaSumowania; } set { metodaSumowania = value; } }
        /// <summary>
        /// The year, month and day are nullable, so a caller can leave any of them unset; this
        /// class never checks that they agree with each other or with DzienNaliczenia.
        /// </summary>
        public int? RokNaliczenia { get { return rokNaliczenia; } set { rokNaliczenia = value; } }
        public int? MiesiacNaliczenia { get { return miesiacNaliczenia; } set { miesiacNaliczenia = value; } }
        public DateTime? DzienNaliczenia { get { return dzienNaliczenia; } set { dzienNaliczenia = value; } }
        public bool TylkoKody { get { return tylkoKody; } set { tylkoKody = value; } }
        public bool UzywanyModelStruktury { get { return uzywanyModelStruktury; } set { uzywanyModelStruktury = value; } }
        public OkresSumowaniaEnum OkresSumowania { get { return okresSumowania; } set { okresSumowania = value; } }
        /// <summary>
        /// The getter returns the stored array reference and the setter stores the caller's
        /// reference, so the caller and this object share one array instance.
        /// </summary>
        public DateTime[] DatyNaliczenia { get { return datyNaliczenia; } set { datyNaliczenia = value; } }

        private string jednostkaSumowania;
        private string naglowek;
        private string stanNaOpis;
        private string stanNaWartosc;
        private string kryteriumPodstawoweNazwa;
        private string kryteriumDodatkoweNazwa;
        private string statusZatrudnionych;
        private string metodaSumowania;
        private int? rokNaliczenia;
        private int? miesiacNaliczenia;
        private DateTime? dzienNaliczenia;
        private bool tylkoKody;
        private bool uzywanyModelStruktury;
        private OkresSumowaniaEnum okresSumowania;

        private DateTime[] datyNaliczenia;
    }

    /// <summary>
    /// Klasa przechowująca dane w pomiarach punktowych
    /// </summary>
    class DataPomiaruPunktowego : IComparable<DataPomiaruPunktowego>
    {
        /// <summary>
        /// Konstruktor bezparametrowy
        /// </summary>
        public DataPomiaruPunktowego()
        {
        }

        /// <summary>
        /// Konstruktor jednoparametrowy
        /// </summary>
        /// <param name="dt">DataTime - data</param>
        public DataPomiaruPunktowego(DateTime dt)
        {
            // Assigns the field directly and so bypasses the Data setter. Any time of day in dt is
            // kept, and Equals and CompareTo then compare the full value including that time.
            data = dt;
        }

        /// <summary>
        /// The setter drops the time of day. A value at 14:30 becomes midnight of the same day, so
        /// two dates from the same day compare equal afterwards.
        /// </summary>
        public DateTime Data { get { return data; } set { data = new DateTime(value.Year, value.Month, value.Day); } }  //bez godziny
        public bool PoczatekOkresu { get { return poczatekOkresu; } set { poczatekOkresu = value; } }
        public bool KoniecOkresu { get { return koniecOkresu; } set { koniecOkresu = value; } }
        /// <summary>
        /// Opis pomiaru punktowego
        /// </summary>
        public string Opis
        { 
            get
            {
                // ToShortDateString formats with the current culture. Both flags may be true, and
                // then the start suffix is appended before the end suffix.
                string opis = data.ToShortDateString();
                if (poczatekOkresu) opis += " - początek okresu";
                if (koniecOkresu) opis += " - koniec okresu";
                return opis;
            }
        }

        /// <summary>
        /// Two instances are equal only when the date and both period flags match. Any
        /// non-DataPomiaruPunktowego argument, including null, yields false through the as-cast.
        /// </summary>
        public override bool Equals(object obj)
        {
            DataPomiaruPunktowego inny = obj as DataPomiaruPunktowego;

            return 
                inny != null
                && inny.data == data
                && inny.poczatekOkresu == poczatekOkresu
                && inny.koniecOkresu == koniecOkresu;
        }

        /// <summary>
        /// Hashes only the date. Equal objects always share a date, so this stays consistent with
        /// Equals. Entries that differ only in their flags share a hash but remain distinct keys.
        /// </summary>
        public override int GetHashCode()
        {
            return data.GetHashCode();
        }

        /// <summary>
        /// Orders by date alone, so it returns 0 for objects that Equals treats as different (same
        /// date, different flags), and their relative order after a sort is not defined. A null
        /// other throws NullReferenceException.
        /// </summary>
        public int CompareTo(DataPomiaruPunktowego other)
        {
            return data.CompareTo(other.data);
        }

        private DateTime data;
        /// <summary>
        /// Pomiar punktowy dla początku okresu
        /// </summary>
        private bool poczatekOkresu;
        /// <summary>
        /// Pomiar punktowy dla końca okresu
        /// </summary>
        private bool koniecOkresu;
    }

    /// <summary>
    /// Reprezentuje cache dla opisów statystyk
    /// </summary>
    class OpisStatystykCache
    {
        //teoretycznie te stałe można zastąpić czytaniem ze słownika w zależnosci od języka interfejsu
        //nie tyczy się to dokumentów generowanych na podstawie tych danych statystyk
        private const string TypUmowy1Kod = "1";
        /// <summary>
        /// Descriptions for contract type codes "1" to "4", matched by exact string equality in
        /// DajOpisKryterium2.
        /// </summary>
        private const string TypUmowy1Opis = "Umowa o pracę";
        private const string TypUmowy2Kod = "2";
        private const string TypUmowy2Opis = "Zlecenie";
        private const string TypUmowy3Kod = "3";
        private const string TypUmowy3Opis = "Umowa o dzieło";
        private const string TypUmowy4Kod = "4";
        private const string TypUmowy4Opis = "Inne cywilnoprawne";

        /// <summary>
        /// Compared with the upper-cased RodzStanPr in DajOpisKryterium9, so the lowercase "r"
        /// matches as well. Every other value maps to RodzajStanInneOpis.
        /// </summary>
        private const string RodzajStanPr1Kod = "R";
        private const string RodzajStanPr1Opis = "Robotnicze";
        private const string RodzajStanInneOpis = "Nierobotnicze";

        /// <summary>
        /// Dictionary identifiers passed as the first argument to KPSlRozne.DajObiekt for criteria
        /// 13, 14 and 16 respectively.
        /// </summary>
        private const string SySlowKodInwal = "210";
        private const string SySlowKodWykszt = "104";
        private const string SySlowKodZawodu = "103";

        /// <summary>
        /// Matched case-sensitively against StatusUmowy in DajOpisKryterium18. Any other value,
        /// including null or a lowercase "c", is described as StatusUmowyInneOpis.
        /// </summary>
        private const string StatusUmowy1Kod = "C";
        private const string StatusUmowy1Opis = "Zawieszona";
        private const string StatusUmowyInneOpis = "Ważna";

        /// <summary>
        /// Fallback text used when a dictionary lookup returns null or a contract type code is not
        /// recognised.
        /// </summary>
        private const string BrakDanychLubInne = "Brak";
        /// <summary>
        /// Used only by criterion 3, when the age falls into no configured range.
        /// </summary>
        private const string Inne = "Inne";

        /// <summary>
        /// Used only by criterion 3 to pick the age range, while upr is used only by criterion 1 to
        /// obtain the structure-definition handle.
        /// </summary>
        private CntrlKPStatystyki cntrl;
        private Uprawnienia upr;

        /// <summary>
        /// The outer key is the criterion code and the inner key is klucz. Entries are never
        /// removed. Because the description is computed from fields of the row and stored under
        /// klucz, the first row seen with a given klucz fixes the text that every later row with
        /// the same klucz receives.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> cache = new Dictionary<string,Dictionary<string,string>>();
        /// <summary>
        /// Starts as the company period. Criterion 1 replaces it when multi-period handling is on
        /// and a row's DataStanu falls outside it, and the replacement persists across calls.
        /// </summary>
        private XOkresy okresO = CntrlXOkresy.okresFirmy;
        private bool obslugaWieluOkresO = false;

        /// <summary>
        /// When false, the default, criterion 1 looks up node descriptions without a period
        /// argument, and okresO is neither read nor changed.
        /// </summary>
        public bool ObslugaWieluOkresO { get { return obslugaWieluOkresO; } set { obslugaWieluOkresO = value; } }

        public OpisStatystykCache(CntrlKPStatystyki cntrl, Uprawnienia upr)
        {
            this.cntrl = cntrl;
            this.upr = upr;
        }

        /// <summary>
        /// Zwraca opis właściwy dla kryterium statystyk
        /// </summary>
        /// <param name="kryterium">Kod kryterium statystyk</param>
        /// <param name="klucz">Klucz kryterium statystyk</param>
        /// <param name="dsPrzedzialy">Przedziały wiekowe</param>
        /// <param name="nrDef">Definicja</param>
        /// <param name="row">Rekord z filtrowanej tabeli statystyk</param>
        public string DajOpis(
            string kryterium, 
            string klucz, 
            DataSety.DSPrzedzialWieku dsPrzedzialy, 
            int nrDef,
            IDaneDoSumowania row)
        {
            // Stays empty only for the empty criterion; every other accepted code overwrites it.
            string res = "";
            // A null kryterium matches no case, not even "", so it reaches the default branch and
            // throws like any unknown code.
            switch (kryterium)
            {
                //kryterium puste
                case "":
                    res = "";
                    break;
	            //statyny/slowniki XpertModel-a
                case "1":
                    // The only cached criterion whose lookup depends on ObslugaWieluOkresO and on
                    // the shared okresO field.
                    res = DajOpisKryterium1(kryterium, klucz, row);
                    break;
	            //typ umowy m.in statystyki EKZ
                case "2":
                    res = DajOpisKryterium2(kryterium, row);
                    break;
	            //wiek pracownika m.in. statystyki EKZ
                case "3":
                    // Not cached, because the result depends on row.Wiek and the supplied ranges
                    // rather than on klucz.
                    res = DajOpisKryterium3(row, dsPrzedzialy);
                    break;
                //rodzaj umowy wg slownika
                case "4":
                    res = DajOpisKryterium4(kryterium, klucz, row);
                    break;
                //przyczyna zwolnienia wg slownika
                case "5":
                    res = DajOpisKryterium5(kryterium, klucz, row);
                    break;
                //symbol zakladu wg slownika
                case "6":
                    res = DajOpisKryterium6(kryterium, klucz, row);
                    break;
                //symbol komorki organizacyjnej
                case "7":
                    res = DajOpisKryterium7(kryterium, klucz, row);
                    break;
                //symbol stanowiska pracy wg slownika
                case "8":
                    res = DajOpisKryterium8(kryterium, klucz, row);
                    break;
                //rodzaj stanowiska pracy
                case "9":
                    res = DajOpisKryterium9(row);
                    break;
                //System wynagradzania pracownikow
                case "10":
                    res = DajOpisKryterium10(kryterium, klucz, row);
                    break;
                //Miejsce wyplaty wynagrodzenia
                case "11":
                    res = DajOpisKryterium11(kryterium, klucz, row);
                    break;
                //Symbol skladnika przy zawieszeniu wyplaty wg slownika
                case "12":
                    res = DajOpisKryterium12(kryterium, klucz, row);
                    break;
                //Inwalidztwo - nazwa syswl
                case "13":
                    res = DajOpisKryterium13(kryterium, klucz, row);
                    break;
                //Wykształcenie - nazwa syswl
                case "14":
                    res = DajOpisKryterium14(kryterium, klucz, row);
                    break;
                //Wykształcenie GUS
                case "15":
                    res = DajOpisKryterium15(kryterium, klucz, row);
                    break;
                //Zawód - nazwa sywl
                case "16":
                    res = DajOpisKryterium16(kryterium, klucz, row);
                    break;
                //Zawód GUS
                case "17":
                    res = DajOpisKryterium17(kryterium, klucz, row);
                    break;
                //Nieobecność ze wzgledu na zawieszenie wypłaty (tak, nie)
                case "18":
                    res = DajOpisKryterium18(row);
                    break;
                //Data
                case "19":
                    res = DajOpisKryterium19(row);
                    break;
                default:
                    // For example, kryterium "20" throws with a message ending in "20". The
                    // exception propagates to the caller, and nothing is added to the cache.
                    throw new ArgumentException("Niepoprawny kod kryterium do statystyk: " + kryterium);
            }
            return res;
        }

        /// <summary>
        /// kryterium statystyk w oparciu o "stałe" słowniki XpertModel-a
        /// </summary>
        private string DajOpisKryterium1(string kryterium, string klucz, IDaneDoSumowania row)
        {
            // Creates the inner dictionary for this criterion the first time it is seen. After
            // that every helper that uses the same pattern reuses it.
            if (!cache.ContainsKey(kryterium))
                cache.Add(kryterium, new Dictionary<string, string>());
            Dictionary<string, string> cacheKryt = cache[kryterium];
            if (!cacheKryt.ContainsKey(klucz))
            {
                string opis;
                if (obslugaWieluOkresO)
                {
                    // The period is reloaded when none is held or when DataStanu lies outside the
                    // inclusive range from dataOd to dataDo. Consecutive rows within one period
                    // therefore reuse the held period without another lookup.
                    if (okresO == null || row.DataStanu < okresO.dataOd || row.DataStanu > okresO.dataDo)
                    {
                        // Overwrites the shared field, so the next row is first checked against
                        // this new period rather than against the company period.
                        okresO = XOkresy.DajOkresDlaDaty(row.DataStanu, true);
                    }
                    // The description depends on the row's SySlowElem and KodElem and on the
                    // chosen period, yet it is stored under klucz alone. Rows with the same klucz
                    // in a later period get the text from the first lookup.
                    opis = CntrlXSODef.DajUchwyt(upr).DajOpisWezla(row.SySlowElem, row.KodElem, okresO.okresO);
                }
                else
                {
                    // Same lookup without a period argument, used when multi-period handling is
                    // off.
                    opis = CntrlXSODef.DajUchwyt(upr).DajOpisWezla(row.SySlowElem, row.KodElem);
                }
                cacheKryt.Add(klucz, opis);
            }
            return cacheKryt[klucz];
        }

        /// <summary>
        /// kryterium statystyk typu umowy na podstawie p_umowy.typum
        /// </summary>
        private string DajOpisKryterium2(string kryterium, IDaneDoSumowania row)
        {
            string opis;
            // Checks the four known codes in order using exact string comparison. For example, "3"
            // yields the third description, while "5", "" or null all fall through to
            // BrakDanychLubInne.
            if (row.TypUmowy == TypUmowy1Kod)
                opis = TypUmowy1Opis;
            else
                if (row.TypUmowy == TypUmowy2Kod)
                    opis = TypUmowy2Opis;
                else
                    if (row.TypUmowy == TypUmowy3Kod)
                        opis = TypUmowy3Opis;
                    else
                        if (row.TypUmowy == TypUmowy4Kod)
                            opis = TypUmowy4Opis;
                        else
                            opis = BrakDanychLubInne;

            return opis;
        }

        /// <summary>
        /// kryterium statystyk określający przedział wieku, w którym mieści się pracownik
        /// </summary>
        private string DajOpisKryterium3(IDaneDoSumowania row, DataSety.DSPrzedzialWieku dsPrzedzialy)
        {
            string opis;
            // WyznaczPrzedzial returns the matching range row or null. The result is recomputed on
            // every call and never cached.
            DataSety.DSPrzedzialWieku.PrzedzialyWiekuRow przedzialWieku = cntrl.WyznaczPrzedzial(row.Wiek, dsPrzedzialy);
            if (przedzialWieku != null)
            {
                // Formats the bounds as "Od-Do". A range with Od 20 and Do 29 gives "20-29".
                opis = przedzialWieku.Od.ToString() + "-" + przedzialWieku.Do.ToString();
            }
            else
            {
                opis = Inne;
            }

            return opis;
        }

        /// <summary>
        /// kryterium statystyk rodzaj umowy na podstawie słownika KPSlUmowy
        /// </summary>
        private string DajOpisKryterium4(string kryterium, string klucz, IDaneDoSumowania row)
        {
            if (!cache.ContainsKey(kryterium))
                cache.Add(kryterium, new Dictionary<string, string>());
            Dictionary<string, string> cacheKryt = cache[kryterium];
            if (!cacheKryt.ContainsKey(klucz))
            {
                // Passes only the first character of TypUmowy, so an empty string throws
                // IndexOutOfRangeException and a null throws NullReferenceException. Whatever
                // DajNazwe returns is cached with no null fallback, unlike the neighbouring
                // criteria.
                string opis = Slowniki.KPSlUmowy.DajNazwe(row.TypUmowy[0], row.KodUmowy);
                cacheKryt.Add(klucz, opis);
            }
            return cacheKryt[klucz];
        }

        /// <summary>
        /// kryterium statystyk przyczyna zwolnienia na podstawie słownika KPSlZUmowy
        /// </summary>
        private string DajOpisKryterium5(string kryterium, string klucz, IDaneDoSumowania row)
        {
            if (!cache.ContainsKey(kryterium))
                cache.Add(kryterium, new Dictionary<string, string>());
            Dictionary<string, string> cacheKryt = cache[kryterium];
            if (!cacheKryt.ContainsKey(klucz))
            {
                // The lookup uses the first character of the contract type, the release code and
                // the row's DataStanu. The date of the first row seen with a given klucz decides
                // the cached name for all later rows.
                Slowniki.KPSlZUmowy slownik = Slowniki.KPSlZUmowy.DajNajmlodszyObiektDoDaty(row.TypUmowy[0], row.KodZwoln, row.DataStanu);
                // A null lookup result is cached as BrakDanychLubInne, so a missing entry is not
                // retried for the same klucz.
                string opis = (slownik != null) ? slownik.nazwa : BrakDanychLubInne;
                cacheKryt.Add(klucz, opis);
            }
            return cacheKryt[klucz];
        }

        /// <summary>
        /// kryterium statystyk - symbol zakładu
        /// </summary>
        private string DajOpisKryterium6(string kryterium, string klucz, IDaneDoSumowania row)
        {
            if (!cache.ContainsKey(kryterium))
                cache.Add(kryterium, new Dictionary<string, string>());
            Dictionary<string, string> cacheKryt = cache[kryterium];
            if (!cacheKryt.ContainsKey(klucz))
            {
                // Reads the company period directly, not the okresO field, so ObslugaWieluOkresO
                // has no effect on how a plant is resolved.
                XZaklady zaklad = XZaklady.DajObiekt(CntrlXOkresy.okresFirmy.okresO, row.Zaklad);
                string opis = (zaklad != null) ? zaklad.naZak : BrakDanychLubInne;
                cacheKryt.Add(klucz, opis);
            }
            return cacheKryt[klucz];
        }

        /// <summary>
        /// kryterium statystyk - komórka organizacyjna na podstawie słownika KPSlKOrg
        /// </summary>
        private string DajOpisKryterium7(string kryterium, string klucz, IDaneDoSumowania row)
       {
            if (!cache.ContainsKey(kryterium))
                cache.Add(kryterium, new Dictionary<string, string>());
            Dictionary<string, string> cacheKryt = cache[kryterium];
            if (!cacheKryt.ContainsKey(klucz))
            {
                // Uses the organisational-unit dictionary symbol from XKPConst together with the
                // row's unit code and takes the short name. A missing entry becomes
                // BrakDanychLubInne.
                Slowniki.KPSlKOrg komorka = Slowniki.KPSlKOrg.DajObiekt(XInfra.XKP.XKPConst.SymbolSlKOrg, row.Komorka);
                string opis = (komorka != null) ? komorka.nazwaSkr : BrakDanychLubInne;
                cacheKryt.Add(klucz, opis);
            }
            return cacheKryt[klucz];
        }

        /// <summary>
        /// kryterium statystyk - symbol stanowiska pracy na podstawie słownika KPSlStPr
        /// </summary>
        private string DajOpisKryterium8(string kryterium, string klucz, IDaneDoSumowania row)
        {
            if (!cache.ContainsKey(kryterium))
                cache.Add(kryterium, new Dictionary<string, string>());
            Dictionary<string, string> cacheKryt = cache[kryterium];
            if (!cacheKryt.ContainsKey(klucz))
            {
                // Same pattern for job positions: the dictionary symbol from XKPConst plus
                // StanowPr, with the short name or the fallback.
                Slowniki.KPSlStPr stanowisko = Slowniki.KPSlStPr.DajObiekt(XInfra.XKP.XKPConst.SymbolSlStPr, row.StanowPr);
                string opis = (stanowisko != null) ? stanowisko.nazwaSkr : BrakDanychLubInne;
                cacheKryt.Add(klucz, opis);
            }
            return cacheKryt[klucz];
        }

        /// <summary>
        /// kryterium statystyk - rodzaj stanowiska pracy
        /// </summary>
        private string DajOpisKryterium9(IDaneDoSumowania row)
        {
            string opis;
            // ToUpper uses the current culture before comparing with "R". A null RodzStanPr throws
            // NullReferenceException. The result is computed on every call.
            if (row.RodzStanPr.ToUpper() == RodzajStanPr1Kod)
                opis = RodzajStanPr1Opis;
            else
                opis = RodzajStanInneOpis;

            return opis;
        }

        /// <summary>
        /// kryterium statystyk - system wynagradzania na podstawie słownika KPSlSysPl
        /// </summary>
        private string DajOpisKryterium10(string kryterium, string klucz, IDaneDoSumowania row)
        {
            if (!cache.ContainsKey(kryterium))
                cache.Add(kryterium, new Dictionary<string, string>());
            Dictionary<string, string> cacheKryt = cache[kryterium];
            if (!cacheKryt.ContainsKey(klucz))
            {
                // Same pattern for the pay system: the symbol from XKPConst plus SysWynagr, with
                // the short name or the fallback.
                Slowniki.KPSlSysPl syspl = Slowniki.KPSlSysPl.DajObiekt(XInfra.XKP.XKPConst.SymbolSlSysPl, row.SysWynagr);
                string opis = (syspl != null) ? syspl.nazwaSkr : BrakDanychLubInne;
                cacheKryt.Add(klucz, opis);
            }
            return cacheKryt[klucz];
        }

        /// <summary>
        /// kryterium statystyk - miejsce wypłaty  na podstawie słownika KPSlMWyp
        /// </summary>
        private string DajOpisKryterium11(string kryterium, string klucz, IDaneDoSumowania row)
        {
            if (!cache.ContainsKey(kryterium))
                cache.Add(kryterium, new Dictionary<string, string>());
            Dictionary<string, string> cacheKryt = cache[kryterium];
            if (!cacheKryt.ContainsKey(klucz))
            {
                // This lookup takes only the row's payout place code, without a dictionary symbol.
                Slowniki.KPSlMWyp miejsceWyplaty = Slowniki.KPSlMWyp.DajObiekt(row.MiejsceWyplaty);
                string opis = (miejsceWyplaty != null) ? miejsceWyplaty.nazwaSkr : BrakDanychLubInne;
                cacheKryt.Add(klucz, opis);
            }
            return cacheKryt[klucz];
        }

        /// <summary>
        /// kryterium statystyk - symbol składnika w przypadku zawieszenia na podstawie słownika XSlSkPl
        /// </summary>
        private string DajOpisKryterium12(string kryterium, string klucz, IDaneDoSumowania row)
        {
            if (!cache.ContainsKey(kryterium))
                cache.Add(kryterium, new Dictionary<string, string>());
            Dictionary<string, string> cacheKryt = cache[kryterium];
            if (!cacheKryt.ContainsKey(klucz))
            {
                // Resolves the suspension component code through XSlSkPl and caches its short
                // name, or the fallback when nothing is found.
                XSlSkPl skladnik = XSlSkPl.DajObiekt(row.KodZawiesz);
                string opis = (skladnik != null) ? skladnik.nazwaSkr : BrakDanychLubInne;
                cacheKryt.Add(klucz, opis);
            }
            return cacheKryt[klucz];
        }

        /// <summary>
        /// kryterium statystyk - inwalidztwo na podstawie systemu słowników wewnętrznych KPSlRozne
        /// </summary>
        private string DajOpisKryterium13(string kryterium, string klucz, IDaneDoSumowania row)
        {
            if (!cache.ContainsKey(kryterium))
                cache.Add(kryterium, new Dictionary<string, string>());
            Dictionary<string, string> cacheKryt = cache[kryterium];
            if (!cacheKryt.ContainsKey(klucz))
            {
                // Looks up the disability code in the KPSlRozne dictionary selected by
                // SySlowKodInwal and caches the full name, or the fallback.
                Infra.KP.Dziedzinowa.KPSlRozne inwalid = Infra.KP.Dziedzinowa.KPSlRozne.DajObiekt(SySlowKodInwal, row.KodInwal);
                string opis = (inwalid != null) ? inwalid.nazwa : BrakDanychLubInne;
                cacheKryt.Add(klucz, opis);
            }
            return cacheKryt[klucz];
        }

        /// <summary>
        /// kryterium statystyk - wykształcenie na podstawie systemu słowników wewnętrznych KPSlRozne
        /// </summary>
        private string DajOpisKryterium14(string kryterium, string klucz, IDaneDoSumowania row)
        {
            if (!cache.ContainsKey(kryterium))
                cache.Add(kryterium, new Dictionary<string, string>());
            Dictionary<string, string> cacheKryt = cache[kryterium];
            if (!cacheKryt.ContainsKey(klucz))
            {
                // Same KPSlRozne lookup, this time for the education code under SySlowKodWykszt.
                Infra.KP.Dziedzinowa.KPSlRozne wyksztalcenie = Infra.KP.Dziedzinowa.KPSlRozne.DajObiekt(SySlowKodWykszt, row.KodWykszt);
                string opis = (wyksztalcenie != null) ? wyksztalcenie.nazwa : BrakDanychLubInne;
                cacheKryt.Add(klucz, opis);
            }
            return cacheKryt[klucz];
        }

        /// <summary>
        /// kryterium statystyk - GUS wykształcenia bez słownika
        /// </summary>
        private string DajOpisKryterium15(string kryterium, string klucz, IDaneDoSumowania row)
        {
            if (!cache.ContainsKey(kryterium))
                cache.Add(kryterium, new Dictionary<string, string>());
            Dictionary<string, string> cacheKryt = cache[kryterium];
            if (!cacheKryt.ContainsKey(klucz))
            {
                // Caches the raw GUS education code as the description. A null code is stored as
                // null and returned unchanged.
                string opis = row.KodWyksztGUS; //brak słownika GUS-owskiego wykształceń
                cacheKryt.Add(klucz, opis);
            }
            return cacheKryt[klucz];
        }

        /// <summary>
        /// kryterium statystyk - zawód na podstawie systemu słowników wewnętrznych KPSlRozne
        /// </summary>
        private string DajOpisKryterium16(string kryterium, string klucz, IDaneDoSumowania row)
        {
            if (!cache.ContainsKey(kryterium))
                cache.Add(kryterium, new Dictionary<string, string>());
            Dictionary<string, string> cacheKryt = cache[kryterium];
            if (!cacheKryt.ContainsKey(klucz))
            {
                // Same KPSlRozne lookup, this time for the occupation code under SySlowKodZawodu.
                Infra.KP.Dziedzinowa.KPSlRozne zawod = Infra.KP.Dziedzinowa.KPSlRozne.DajObiekt(SySlowKodZawodu, row.KodZawodu);
                string opis = (zawod != null) ? zawod.nazwa : BrakDanychLubInne;
                cacheKryt.Add(klucz, opis);
            }
            return cacheKryt[klucz];
        }

        /// <summary>
        /// kryterium statystyk - GUS zawodu bez słownika
        /// </summary>
        private string DajOpisKryterium17(string kryterium, string klucz, IDaneDoSumowania row)
        {
            if (!cache.ContainsKey(kryterium))
                cache.Add(kryterium, new Dictionary<string, string>());
            Dictionary<string, string> cacheKryt = cache[kryterium];
            if (!cacheKryt.ContainsKey(klucz))
            {
                // Caches the raw GUS occupation code as its own description, exactly as criterion
                // 15 does for education.
                string opis = row.KodZawoduGUS;
                cacheKryt.Add(klucz, opis);
            }
            return cacheKryt[klucz];
        }

        /// <summary>
        /// kryterium statystyk - zawieszenie sprawdzone na podstawie p_umowy.aktywny
        /// </summary>
        private string DajOpisKryterium18(IDaneDoSumowania row)
        {
            string opis;
            // Any status other than exactly "C" is described as valid. The result is computed on
            // every call.
            if (row.StatusUmowy == StatusUmowy1Kod)
                opis = StatusUmowy1Opis;
            else
                opis = StatusUmowyInneOpis;

            return opis;
        }

        /// <summary>
        /// kryterium statystyk - sprawdzona data (w szczegółach)
        /// </summary>
        private string DajOpisKryterium19(IDaneDoSumowania row)
        {
            // Uses the current culture's short date format and is not cached, so each row shows
            // its own date whatever klucz it has.
            return row.DataStanu.ToShortDateString();
        }
    }

    /// <summary>
    /// Klasa definująca warunki prezentacji dla statystyk
    /// </summary>
    class WarunkiPrezentacji
    {
        /// <summary>
        /// Indeks kryterium dodatkowego
        /// </summary>
        private int kryteriumDodatkoweIndex;

        /// <summary>
        /// Indeks modelu struktury organizacji
        /// </summary>
        private int modelSOIndex;

        /// <summary>
        /// Indeks kryterium podstawowego
        /// </summary>
        private int kryteriumPodstawoweIndex;

        /// <summary>
        /// Indeks jednostki sumowania
        /// </summary>
        private int jednostkaSumowaniaIndex;

        /// <summary>
        /// Indeks statusu zatrudnionych
        /// </summary>
        private int statusZatrudionychIndex;

        /// <summary>
        /// Występowanie tylko kodów statystyk (bez tekstu opisu)
        /// </summary>
        private bool tylkoKody;

        /// <summary>
        /// Przedziały wiekowe dopuszczalne w statystykach PL
        /// </summary>
        private Statystyki.DataSety.DSPrzedzialWieku przedzialyWieku;

        /// <summary>
        /// Właściwość otwarta
        /// </summary>
        public Statystyki.DataSety.DSPrzedzialWieku PrzedzialyWieku
        {
            //Nie ustawiaj samej referencji - wyraźnie wymagają tego typowane DataSety
            set 
            {
                // Clone on a DataSet copies the schema without the rows, so the loop below copies
                // each row's Lp, Od and Do into the new instance. A null value throws
                // NullReferenceException before anything is assigned.
                przedzialyWieku = (Statystyki.DataSety.DSPrzedzialWieku)value.Clone();
                foreach (var wiersz in value.PrzedzialyWieku)
                {
                    // Adding rows through the typed method keeps the copy independent. Later edits
                    // to the caller's DataSet do not change these ranges.
                    przedzialyWieku.PrzedzialyWieku.AddPrzedzialyWiekuRow(wiersz.Lp, wiersz.Od, wiersz.Do);
                }
            }
            // Returns the internal copy itself, so a caller that modifies the returned DataSet
            // changes this object's ranges.
            get { return przedzialyWieku; }
        }

        /// <summary>
        /// Właściwość otwarta
        /// </summary>
        public int KryteriumDodatkoweIndex
        {
            // The index properties are plain get/set pairs with no range checks. Any int is
            // accepted, including negative values.
            get { return kryteriumDodatkoweIndex; }
            set { kryteriumDodatkoweIndex = value; }
        }

        /// <summary>
        /// Właściwość otwarta
        /// </summary>
        public int ModelSOIndex
        {
            get { return modelSOIndex; }
            set { modelSOIndex = value; }
        }

        /// <summary>
        /// Właściwość otwarta
        /// </summary>
        public int KryteriumPodstawoweIndex
        {
            get { return kryteriumPodstawoweIndex; }
            set { kryteriumPodstawoweIndex = value; }
        }

        /// <summary>
        /// Właściwość otwarta
        /// </summary>
        public int JednostkaSumowaniaIndex
        {
            get { return jednostkaSumowaniaIndex; }
            set { jednostkaSumowaniaIndex = value; }
        }

        /// <summary>
        /// Właściwość otwarta
        /// </summary>
        public int StatusZatrudnionychIndex
        {
            get { return statusZatrudionychIndex; }
            set { statusZatrudionychIndex = value; }
        }

        /// <summary>
        /// Właściwość otwarta
        /// </summary>
        public bool TylkoKody
        {
            get { return tylkoKody; }
            set { tylkoKody = value; }
        }


        /// <summary>
        /// Konstruktor domyślny
        /// </summary>
        public WarunkiPrezentacji()
        {
        }
    }

    /// <summary>
    /// Reprezentuje klasę przechowującą informacje nt. poszczególnych sum/agregatów statystyk
    /// </summary>
    class StatystykiSuma
    {
        /// <summary>
        /// Twelve decimal counters, each starting at zero. They form two groups of six with
        /// prefixes E and O that share the same suffixes, and the class never combines or totals
        /// them.
        /// </summary>
        private decimal iloscEMlod = 0;
        private decimal iloscEER = 0;
        private decimal iloscEMNZ = 0;
        private decimal iloscEKNZ = 0;
        private decimal iloscEMPZ = 0;
        private decimal iloscEKPZ = 0;
        private decimal iloscOMlod = 0;
        private decimal iloscOER = 0;
        private decimal iloscOMNZ = 0;
        private decimal iloscOKNZ = 0;
        private decimal iloscOMPZ = 0;
        private decimal iloscOKPZ = 0;

        /// <summary>
        /// The keys and their descriptions default to empty strings, while adresPop has no
        /// initialiser and stays null until it is set.
        /// </summary>
        private string kluczDod = "";
        private string kluczPodst = "";
        private string opisKluczPodst = "";
        private string opisKluczDod = "";
        private string adresPop;

        public decimal IloscEMlod { get { return iloscEMlod; } set { iloscEMlod = value; } }
        public decimal IloscEER { get { return iloscEER; } set { iloscEER = value; } }
        public decimal IloscEMNZ { get { return iloscEMNZ; } set { iloscEMNZ = value; } }
        public decimal IloscEKNZ { get { return iloscEKNZ; } set { iloscEKNZ = value; } }
        public decimal IloscEMPZ { get { return iloscEMPZ; } set { iloscEMPZ = value; } }
        public decimal IloscEKPZ { get { return iloscEKPZ; } set { iloscEKPZ = value; } }
        public decimal IloscOMlod { get { return iloscOMlod; } set { iloscOMlod = value; } }
        public decimal IloscOER { get { return iloscOER; } set { iloscOER = value; } }
        public decimal IloscOMNZ { get { return iloscOMNZ; } set { iloscOMNZ = value; } }
        public decimal IloscOKNZ { get { return iloscOKNZ; } set { iloscOKNZ = value; } }
        public decimal IloscOMPZ { get { return iloscOMPZ; } set { iloscOMPZ = value; } }
        public decimal IloscOKPZ { get { return iloscOKPZ; } set { iloscOKPZ = value; } }
        public string KluczDod { get { return kluczDod; } set { kluczDod = value; } }
        public string KluczPodst { get { return kluczPodst; } set { kluczPodst = value; } }
        public string OpisKluczPodst { get { return opisKluczPodst; } set { opisKluczPodst = value; } }
        public string OpisKluczDod { get { return opisKluczDod; } set { opisKluczDod = value; } }
        public string AdresPop { get { return adresPop; } set { adresPop = value; } }
    }
}
