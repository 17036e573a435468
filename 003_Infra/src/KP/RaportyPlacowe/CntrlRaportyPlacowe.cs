/*
 * Builds the data for payroll reports of type "R4": it opens the list form, stores and removes
 * report definitions with their columns, and fills the print dataset month by month.
 * DajDaneDoWydruku loads the column definitions and maps each payroll component code to the
 * columns that show it. KPRaportyR4_Generuj_MC then adds one month of per-person rows, and the
 * same method adds per-criterion and whole-period totals. DajDaneDoWydrukuJakoWiersze reads the
 * filled dataset and lays it out in layout 'A' (months across) or 'B' (columns across). The Dane
 * table is the shared state between these steps, so it must be filled before it is printed. Rows
 * are told apart by the level code in PoziomPracSkl: "IA" is a person and component, "IZ" a
 * person's column total, "ZA" a criterion and component, and "ZZ" a criterion's column total.
 * PoziomO "M" marks a monthly row and "N" a whole-period row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Infra.Formy;
using Infra.Typy;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.Testy;
using Infra.Obliczenia;
using Infra.XInfra;
using Infra.XInfra.XKPSlowniki;
using Infra.XInfra.Wspolne;
using Infra.KP.Dziedzinowa;
using Infra.KP.Statystyki;
using Infra.KP.RaportyOZatrudnionych;
using NCalc;
using WymiarEtatu = Infra.XInfra.XKP.StrukturyDanychKP.WymiarEtatu;

namespace Infra.KP.RaportyPlacowe
{
    [InfraExecutable("Infra", "Raporty płacowe")]
    [DbVersion(2, 10)]
    public class CntrlRaportyPlacowe
    {

        /// <summary>
        /// Report type symbol passed to every lookup, insert and delete of definitions and to the
        /// data loaders, so all rows written here belong to this report type.
        /// </summary>
        public const string SyRaportu = "R4"; 

        #region Właściwości klasy

        /// <summary>
        /// Pole przechowujące nr ewid pracownika
        /// </summary>
        public int NrEwid
        {
            // Plain wrapper over vNrEvid; the methods shown here do not read it.
            get { return vNrEvid; }
            set { vNrEvid = value; }
        }

        #endregion
        #region Pola klasy

        // uprawnienia użytkownika
        private Uprawnienia upr = null;

        //nr ewid pracownika
        private int vNrEvid = 0; 

        #endregion

        #region Konstruktory

        /// <summary>
        /// The permissions object is kept for the access check and is handed to every controller
        /// this class creates.
        /// </summary>
        public CntrlRaportyPlacowe(Uprawnienia upr)
        {
            this.upr = upr;           
        }

        #endregion


        #region Metody i funkcje klasy

        /// <summary>
        /// Metoda zwracająca uchwyt do klasy
        /// </summary>
        /// <param name="upr">uprawnienia użytkownika</param>
        public static CntrlRaportyPlacowe DajUchwyt(Uprawnienia upr)
        {
            // Returns a new controller on every call; no instance is cached.
            return new CntrlRaportyPlacowe(upr);
        }

        /// <summary>
        /// Funkcja odpowiadająca za funkcję raportów płacowych
        /// </summary>
        [InfraExecutable("NKP", "Raporty płacowe")]
        [InfraPerm("HR", "RAPORTYPLAC", "TYTULY")]
        public void KPPLA_RAPORTY_R4()
        {
            // sprawdzanie uprawnień dostępu
            if (upr.CzyUprawniony("HR", "RAPORTYPLAC", "TYTULY"))
            {
                // The list form gets this controller so it can call back into the definition and
                // print methods; the using block disposes the form once the modal dialog closes.
                using (FrmRaportyPlacoweWykaz f = new FrmRaportyPlacoweWykaz(upr, this))
                {
                    f.ShowDialog();
                }
            }
            else
            {
                // Without the "HR"/"RAPORTYPLAC"/"TYTULY" permission, only the no-access dialog is
                // shown and no form opens.
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }


        public void DajDaneWykaz(DSRaportyWykaz ds)
        {
            // Filling the report list is handed to the employee-report controller, with this
            // class's report symbol telling it which report type to list.
            CntrlRaportyOZatrudnionych cntrl = new CntrlRaportyOZatrudnionych(upr);
            cntrl.DajDaneWykaz(ds, CntrlRaportyPlacowe.SyRaportu);
        }


        public KodOpis[] DajTypyKolumn()
        {
            // Column types offered for this report type, as code/description pairs.
            return KPRaportyDefKolumny.DajSyKolumnyOpisKolumnyDlaSyRaportu(CntrlRaportyPlacowe.SyRaportu);              
        }


        public KPRaportyTytuly DopiszDefinicjeRaportu(string tytulRaportu, bool czyPrywatny, DSRaportyPlacoweDefinicja.KPRaportyKolumnyDataTable dtKolumny)
        {
            // Stays null only if creating the title throws, and in that case the exception escapes
            // before the return.
            KPRaportyTytuly tytulRaportuObj = null;
            using (ITransakcjaBD transakcja = IoC.DajObiekt<ITransakcjaBD>())
            {
                // The report number comes from DajNastepnyNrRaportu for this report type and is
                // read inside the same transaction as the inserts; the creator login and the
                // current time are stored with it.
                tytulRaportuObj = new KPRaportyTytuly(CntrlRaportyPlacowe.SyRaportu, KPRaportyTytuly.DajNastepnyNrRaportu(CntrlRaportyPlacowe.SyRaportu), tytulRaportu, false, czyPrywatny, upr.Login, DateTime.Now);
                tytulRaportuObj.Dopisz();

                // Each column row is converted to an entity and gets its report symbol and number
                // from the title just written, so the incoming rows do not need those keys filled.
                foreach (DSRaportyPlacoweDefinicja.KPRaportyKolumnyRow wierszKolumny in dtKolumny)
                {
                    KPRaportyKolumny kolumnaObj = KPRaportyKolumny.DataRow2KPRaportyKolumny(wierszKolumny);
                    kolumnaObj.syRaportu = CntrlRaportyPlacowe.SyRaportu;
                    kolumnaObj.nrRaportu = tytulRaportuObj.nrRaportu;
                    kolumnaObj.Dopisz();
                }

                // Commit is requested only after the title and all columns were written; an
                // exception before this line leaves the commit unrequested.
                transakcja.ZatwierdzPrzyDispose();
            }
            return tytulRaportuObj;
        }


        public void ZmienDefinicjeRaportu(int nrRaportu, string tytulRaportu, bool czyPrywatny, DSRaportyPlacoweDefinicja.KPRaportyKolumnyDataTable dtKolumny)
        {
            using (ITransakcjaBD transakcja = IoC.DajObiekt<ITransakcjaBD>())
            {
                // The existing title is loaded by report symbol and number, and only its title
                // text and private flag are changed.
                KPRaportyTytuly tytulRaportuObj = KPRaportyTytuly.DajObiekt(CntrlRaportyPlacowe.SyRaportu, nrRaportu);
                tytulRaportuObj.tytulRaportu = tytulRaportu;
                tytulRaportuObj.prywatny = czyPrywatny;
                tytulRaportuObj.Modyfikuj();

                // Columns are replaced, not merged: every stored column of the report is deleted
                // and the passed table is written again in full, so a column missing from
                // dtKolumny disappears.
                KPRaportyKolumny.UsunWszystkoDlaRaportu(CntrlRaportyPlacowe.SyRaportu, nrRaportu);

                foreach (DSRaportyPlacoweDefinicja.KPRaportyKolumnyRow wierszKolumny in dtKolumny)
                {
                    KPRaportyKolumny kolumnaObj = KPRaportyKolumny.DataRow2KPRaportyKolumny(wierszKolumny);
                    kolumnaObj.syRaportu = CntrlRaportyPlacowe.SyRaportu;
                    kolumnaObj.nrRaportu = tytulRaportuObj.nrRaportu;
                    kolumnaObj.Dopisz();
                }

                transakcja.ZatwierdzPrzyDispose();
            }
        }

        public void UsunDefinicjeRaportu(int nrRaportu)
        {
            using (ITransakcjaBD transakcja = IoC.DajObiekt<ITransakcjaBD>())
            {
                KPRaportyTytuly tytulRaportuObj = KPRaportyTytuly.DajObiekt(CntrlRaportyPlacowe.SyRaportu, nrRaportu);
                // A locked report raises InvalidOperationException before anything is deleted, and
                // the transaction is disposed without the commit request.
                if (tytulRaportuObj.blokada.Value)
                {
                    throw new InvalidOperationException("Nie można usunąć zablokowanego raportu");
                }
                // Columns go before the title, so the title row is removed last.
                KPRaportyKolumny.UsunWszystkoDlaRaportu(CntrlRaportyPlacowe.SyRaportu, nrRaportu);
                tytulRaportuObj.Usun();

                transakcja.ZatwierdzPrzyDispose();
            }
        }


        public void DajDaneDoWydruku(WarunkiWydruku warunki, DSRaportyPlacoweWydruk ds, IRaportPostepu reporter, bool czysc = true)
        {
            try
            {
                // Number of months in the period, with both ends included. Example: from month 11
                // of year Y to month 2 of year Y+1 gives 12 + (2 - 11) + 1 = 4.
                int iloscMc = (warunki.OkresZestawieniaDo.Year - warunki.OkresZestawieniaOd.Year) * 12 + (warunki.OkresZestawieniaDo.Month - warunki.OkresZestawieniaOd.Month) + 1;
                // Progress gets one step per month plus one step for the summing stage, which is
                // reported after the summing loop.
                reporter.RaportPoczatekPracyEx(iloscMc + 1);
                reporter.RaportWiadomoscEx("Pobieranie danych");

                // With czysc false, earlier Dane rows are kept and the new values are added onto
                // rows with matching keys. The column table is always cleared and reloaded.
                if (czysc)
                {
                    ds.Dane.Clear();
                    ds.KPWyplatySkladniki.Clear();
                }
                ds.KPRaportyKolumny.Clear();
                KPRaportyKolumny.DajKolumnyDlaWydrukuPlacowego(CntrlRaportyPlacowe.SyRaportu, warunki.NrRaportu, ds.KPRaportyKolumny);

                //informacje o tym w jakich kolumnach uwzględniane są jakie składniki
                Dictionary<string, List<int>> kodySkladnikowWKolumnach = new Dictionary<string, List<int>>();
                // Builds the map from component code to column numbers. An "S" column names one
                // component in OpisKolumny, and a "K" column names a classifier that expands to
                // many components. A component used by several columns lists each of them, so its
                // value is later written once per column.
                foreach (DSRaportyPlacoweWydruk.KPRaportyKolumnyRow kol in ds.KPRaportyKolumny)
                {
                    if (kol.SyKolumny == "S" && !string.IsNullOrEmpty(kol.OpisKolumny)) //składnik
                    {
                        string kodSl = kol.OpisKolumny.Trim(); //kodSkl;
                        if (!kodySkladnikowWKolumnach.ContainsKey(kodSl))
                        {
                            kodySkladnikowWKolumnach[kodSl] = new List<int>();
                        }
                        kodySkladnikowWKolumnach[kodSl].Add(kol.LpKolumny);
                    }
                    else if (kol.SyKolumny == "K" && !string.IsNullOrEmpty(kol.OpisKolumny)) //klasyfikator
                    {
                        // The classifier code from OpisKolumny is expanded into its component
                        // codes; codes are trimmed so they match the keys used for "S" columns.
                        string[] kodySkladnikow = KPOpisKlZal.DajKodySkladnikowDlaKlZal(kol.OpisKolumny);
                        foreach (string kodSkladnika in kodySkladnikow) //kodSkl
                        {
                            string kodSl = kodSkladnika.Trim();
                            if (!kodySkladnikowWKolumnach.ContainsKey(kodSl))
                            {
                                kodySkladnikowWKolumnach[kodSl] = new List<int>();
                            }
                            kodySkladnikowWKolumnach[kodSl].Add(kol.LpKolumny);
                        }
                    }
                }


                //miesiące od daty od do daty do
                RokMiesiac dataOd = new RokMiesiac(warunki.OkresZestawieniaOd);
                RokMiesiac dataDo = new RokMiesiac(warunki.OkresZestawieniaDo);
                // Loops month by month from the start to the end month, both included; each month
                // appends its rows to ds.Dane, and a cancel raised inside jumps to the catch
                // below.
                for (RokMiesiac rokMiesiac = dataOd; rokMiesiac <= dataDo; rokMiesiac = rokMiesiac.DodajMiesiace(1))
                {
                    KPRaportyR4_Generuj_MC(warunki, rokMiesiac, kodySkladnikowWKolumnach, ds);
                    reporter.RaportPostepEx(1);
                }

                reporter.RaportWiadomoscEx("Naliczanie sum");
                // Etat columns are not added across months like amounts. Their whole-period value
                // is the average of the monthly values, computed below.
                short[] lpKolumnE = ds.KPRaportyKolumny.Where(k => k.SyKolumny == "E").Select(k => k.LpKolumny).ToArray();
                // Groups the monthly etat rows of each person or criterion per column and level.
                // Example: etat 1.0 in one month and 0.5 in the next gives a sum of 1.5 over 2
                // rows, so the period row gets 0.75.
                var sumyEtat = ds.Dane.Where(d => lpKolumnE.Contains(d.LpKolumny) && d.PoziomO == "M").GroupBy(d => new { d.Kryterium, d.NazwaKryterium, d.PoziomPracSkl, d.NrEwid, d.NazwiskoImie, d.LpKolumny })
                    .Select(grupa => new { Klucz = grupa.Key, EtatSuma = grupa.Sum(g => g.EtatDec), Ilosc = grupa.Count() }).ToArray();
                foreach (var el in sumyEtat)
                {
                    // Writes the averaged etat as a period row: year of the end date, month 99,
                    // component "ZZZZZZZ", PoziomO "N", keeping the group's level ("IZ" or "ZZ").
                    this.AktualizujLubDopiszWierszSumyEtat(ds, el.Klucz.Kryterium, el.Klucz.NrEwid, (short)warunki.OkresZestawieniaDo.Year, 99, el.Klucz.LpKolumny,
                        "ZZZZZZZ", el.Klucz.PoziomPracSkl, el.EtatSuma / el.Ilosc, "N", el.Klucz.NazwiskoImie, el.Klucz.NazwaKryterium);
                }


                // Only monthly person/component amounts are summed here. Sorting by criterion,
                // person, column and component puts each person-column group, and each component
                // inside it, in one unbroken run, so totals can be closed when the key of the next
                // row changes.
                DSRaportyPlacoweWydruk.DaneRow[] daneSortowane = ds.Dane.Where(daneRow => daneRow.PoziomPracSkl == "IA" && daneRow.PoziomO == "M").OrderBy(daneRow => daneRow.Kryterium).ThenBy(daneRow => daneRow.NrEwid).ThenBy(daneRow => daneRow.LpKolumny).ThenBy(daneRow => daneRow.KodSkladnika).ToArray();
                // sumaKol runs over one component of one person and column, and sumaKolIKrit over
                // the whole person and column.
                decimal sumaKol = 0, sumaKolIKrit = 0, sumaKolIKritIEws = 0;
                for (int i = 0; i < daneSortowane.Length; i++)
                {
                    DSRaportyPlacoweWydruk.DaneRow daneRow = daneSortowane[i];

                    sumaKol += daneRow.Wartosc;
                    sumaKolIKrit += daneRow.Wartosc;
                    sumaKolIKritIEws += daneRow.Wartosc;
                    // Each monthly amount is added at once to three monthly totals: the person's
                    // column total ("IZ"), the criterion's per-component total ("ZA", under number
                    // 999999999), and the criterion's column total ("ZZ").
                    AktualizujLubDopiszWierszSumyWartosc(ds, daneRow.Kryterium, daneRow.NrEwid, daneRow.Rok, daneRow.Miesiac, daneRow.LpKolumny,
                        "ZZZZZZZ", "IZ", daneRow.Wartosc, "M", daneRow.NazwiskoImie, daneRow.NazwaKryterium);
                    AktualizujLubDopiszWierszSumyWartosc(ds, daneRow.Kryterium, 999999999, daneRow.Rok, daneRow.Miesiac, daneRow.LpKolumny,
                        daneRow.KodSkladnika, "ZA", daneRow.Wartosc, "M", "ŻŻŻŻŻŻŻŻŻŻ", daneRow.NazwaKryterium);
                    AktualizujLubDopiszWierszSumyWartosc(ds, daneRow.Kryterium, 999999999, daneRow.Rok, daneRow.Miesiac, daneRow.LpKolumny, 
                        "ZZZZZZZ", "ZZ", daneRow.Wartosc, "M", "ŻŻŻŻŻŻŻŻŻŻ", daneRow.NazwaKryterium);

                    // A change of criterion, person or column ends both runs; a change of
                    // component alone ends only the component run. The first case always sets
                    // duzaSuma too.
                    bool malaSuma = false, duzaSuma = false;

                    DSRaportyPlacoweWydruk.DaneRow nastepnyDaneRow = (i < daneSortowane.Length - 1) ? daneSortowane[i + 1] : null;
                    if (nastepnyDaneRow == null || nastepnyDaneRow.Kryterium != daneRow.Kryterium || nastepnyDaneRow.NrEwid != daneRow.NrEwid || nastepnyDaneRow.LpKolumny != daneRow.LpKolumny)
                    {
                        malaSuma = true;
                        duzaSuma = true;
                    }
                    else if (nastepnyDaneRow.KodSkladnika != daneRow.KodSkladnika)
                    {
                        duzaSuma = true;
                    }

                    // Closes a component run into period rows (month 99). Example: component A
                    // with 100 and 50 in two months, then component B with 20 for the same person
                    // and column. At A's second row the next code differs, so 150 is written and
                    // sumaKol resets. At B's row the group ends, so 20 is written here and 170
                    // below.
                    if (duzaSuma)
                    {
                        AktualizujLubDopiszWierszSumyWartosc(ds, daneRow.Kryterium, daneRow.NrEwid, (short)warunki.OkresZestawieniaDo.Year, 99, daneRow.LpKolumny,
                            daneRow.KodSkladnika, "IA", sumaKol, "N", daneRow.NazwiskoImie, daneRow.NazwaKryterium);
                        AktualizujLubDopiszWierszSumyWartosc(ds, daneRow.Kryterium, 999999999, (short)warunki.OkresZestawieniaDo.Year, 99, daneRow.LpKolumny,
                            daneRow.KodSkladnika, "ZA", sumaKol, "N", "ŻŻŻŻŻŻŻŻŻŻ", daneRow.NazwaKryterium);
                        sumaKol = 0;
                    }
                    // Closes the person-column run: the person's period column total "IZ" and the
                    // criterion's period column total "ZZ" both get the run's sum.
                    if (malaSuma)
                    {
                        AktualizujLubDopiszWierszSumyWartosc(ds, daneRow.Kryterium, daneRow.NrEwid, (short)warunki.OkresZestawieniaDo.Year, 99, daneRow.LpKolumny,
                            "ZZZZZZZ", "IZ", sumaKolIKrit, "N", daneRow.NazwiskoImie, daneRow.NazwaKryterium);
                        AktualizujLubDopiszWierszSumyWartosc(ds, daneRow.Kryterium, 999999999, (short)warunki.OkresZestawieniaDo.Year, 99, daneRow.LpKolumny,
                            "ZZZZZZZ", "ZZ", sumaKolIKrit, "N", "ŻŻŻŻŻŻŻŻŻŻ", daneRow.NazwaKryterium);
                        sumaKolIKrit = 0;
                    }
                }

                reporter.RaportPostepEx(1);
                reporter.RaportKoniecPracyEx();

            }
            catch (AnulujException)
            {
                // A cancel from the progress reporter marks it as handled and empties all three
                // tables, so no half-filled report remains. Other exceptions are not caught here.
                reporter.AnulowaniePrzetworzone = true;
                ds.KPRaportyKolumny.Clear();
                ds.Dane.Clear();
                ds.KPWyplatySkladniki.Clear();
            }
        }


        public WierszWydrukuDane[] DajDaneDoWydrukuJakoWiersze(WarunkiWydruku warunki, DSRaportyPlacoweWydruk ds)
        {
            // Component descriptions are sorted once so the binary searches below can find them.
            // The searches use a KodOpis with an empty description, so the lookup depends on
            // KodOpis ordering by code.
            KodOpis[] kodyOpisyAtrybutu = XSlSkPl.DajSkladniki();
            Array.Sort(kodyOpisyAtrybutu);

            List<WierszWydrukuDane> wiersze = new List<WierszWydrukuDane>();

            int lp = 0;
            // Column number to column type and to header text. ToDictionary throws if two columns
            // share a number.
            Dictionary<short, string> naglowki = ds.KPRaportyKolumny.ToDictionary(k => k.LpKolumny, k => k.SyKolumny);
            Dictionary<short, string> naglowkiOpis = ds.KPRaportyKolumny.ToDictionary(k => k.LpKolumny, k => k.OpisNaglowek);

            IEnumerable<DSRaportyPlacoweWydruk.DaneRow> daneFiltrowane = ds.Dane;
            // The level filters add up. Persons level 'Z' keeps only criterion rows ("ZA", "ZZ"),
            // components level 'K' keeps only column totals ("IZ", "ZZ"), and period level 'N'
            // keeps only whole-period rows.
            if (warunki.PoziomSumowaniaOsoby == 'Z')
            {
                daneFiltrowane = daneFiltrowane.Where(r => r.PoziomPracSkl.StartsWith("Z"));
            }
            if (warunki.PoziomSumowaniaSkladniki == 'K')
            {
                daneFiltrowane = daneFiltrowane.Where(r => r.PoziomPracSkl.EndsWith("Z"));
            }

            if (warunki.PoziomSumowaniaOkres == 'N')
            {
                daneFiltrowane = daneFiltrowane.Where(r => r.PoziomO == "N");
            }

            // Layout 'A' gives one print row per criterion, person, column and component, with one
            // value slot per month and a last slot for the period total. A layout other than 'A'
            // or 'B' returns an empty array.
            if (warunki.UkladWydruku == 'A')
            {
                lp = 1;
                // Months in the period plus one slot for the period total. For month 11 of year Y
                // to month 2 of year Y+1 this is 4 + 1 = 5 slots.
                int iloscWartosci = (warunki.OkresZestawieniaDo.Year - warunki.OkresZestawieniaOd.Year) * 12 + (warunki.OkresZestawieniaDo.Month - warunki.OkresZestawieniaOd.Month) + 1 + 1;
                // The sort keeps each print row's source rows adjacent and orders them by year and
                // month, so the break test below can close a row when the key of the next row
                // changes.
                DSRaportyPlacoweWydruk.DaneRow[] daneSort = daneFiltrowane.OrderBy(dane => dane.Kryterium)
                                                    .ThenBy(dane => dane.NazwiskoImie)
                                                    .ThenBy(dane => dane.NrEwid)
                                                    .ThenBy(dane => dane.LpKolumny)
                                                    .ThenBy(dane => dane.PoziomPracSkl)
                                                    .ThenBy(dane => dane.KodSkladnika)
                                                    .ThenBy(dane => dane.Rok)
                                                    .ThenBy(dane => dane.Miesiac).ToArray();
                WierszWydrukuDane wiersz = null;
                // Number of the last real person seen. Summary rows under 999999999 take it as
                // their NrEwid, and before any real person it is -1.
                int ostatniaPrawdziwaOsoba = -1;
                for (int i = 0; i < daneSort.Length; i++)
                {
                    DSRaportyPlacoweWydruk.DaneRow dane = daneSort[i];
                    if (dane.NrEwid != 999999999)
                    {
                        ostatniaPrawdziwaOsoba = dane.NrEwid;
                    }
                    string nazwa = naglowki[dane.LpKolumny];
                    int? lpWiersz = null;
                    // Header and numbering are set only from the first source row of each print
                    // row; the later rows just fill value slots.
                    if (wiersz == null)
                    {
                        //rozszyfrowanie numeracji i nagłówka wiersza
                        bool sumaDlaKol = false, sumaWszyst = false;
                        string strNazwiskoImie, strOpisWartosci;
                        // Person/component rows show the person's name and "code - description".
                        // The description part is left out when the code is not in the dictionary.
                        if (dane.PoziomPracSkl == "IA")
                        {
                            strNazwiskoImie = !dane.IsNazwiskoImieNull() ? dane.NazwiskoImie : "";
                            int index = Array.BinarySearch<KodOpis>(kodyOpisyAtrybutu, new KodOpis(dane.KodSkladnika, ""));
                            string opis = null;
                            if (index >= 0)
                            {
                                opis = kodyOpisyAtrybutu[index].Opis;
                            }
                            strOpisWartosci = dane.KodSkladnika + (opis != null ? " - " + opis : "");
                            lpWiersz = lp;
                        }
                        else if (dane.PoziomPracSkl == "IZ")
                        {
                            // A person's column total carries the name and row number only for
                            // etat, descriptive and text columns, or when only totals are shown
                            // (components level 'K'); otherwise it prints as an unnamed "Razem"
                            // line under the component rows.
                            if (naglowki[dane.LpKolumny] == "E" || naglowki[dane.LpKolumny] == "O" || naglowki[dane.LpKolumny] == "T" ||
                                warunki.PoziomSumowaniaSkladniki == 'K')
                            {
                                strNazwiskoImie = !dane.IsNazwiskoImieNull() ? dane.NazwiskoImie : "";
                                lpWiersz = lp;
                            }
                            else
                            {
                                strNazwiskoImie = "";
                            }
                            strOpisWartosci = "Razem " + naglowkiOpis[dane.LpKolumny];
                            sumaDlaKol = true;
                        }
                        else
                        {
                            sumaWszyst = true;
                            if (dane.PoziomPracSkl == "ZA")
                            {
                                // Criterion per-component total: the label is "Razem" plus
                                // criterion code and name, and the value label is the component as
                                // for person rows.
                                strNazwiskoImie = "Razem " + dane.Kryterium + " " + dane.NazwaKryterium;
                                //kodSkl
                                int index = Array.BinarySearch<KodOpis>(kodyOpisyAtrybutu, new KodOpis(dane.KodSkladnika, ""));
                                string opis = null;
                                if (index >= 0)
                                {
                                    opis = kodyOpisyAtrybutu[index].Opis;
                                }
                                strOpisWartosci = dane.KodSkladnika + (opis != null ? " - " + opis : "");
                            }
                            else
                            {
                                // With components level 'S', the criterion column total has no
                                // name label and prints as a column subtotal.
                                if (warunki.PoziomSumowaniaSkladniki == 'S')
                                {
                                    strNazwiskoImie = "";
                                }
                                else
                                {
                                    strNazwiskoImie = "Razem " + dane.Kryterium + " " + dane.NazwaKryterium;
                                }
                                strOpisWartosci = "Razem " + naglowkiOpis[dane.LpKolumny];
                                sumaDlaKol = true;
                            }
                        }

                        wiersz = new WierszWydrukuDane()
                        {
                            Lp = lpWiersz,
                            NrEwid = ostatniaPrawdziwaOsoba,
                            PoziomPracSkl = dane.PoziomPracSkl,
                            Kryterium = dane.Kryterium,
                            NazwaKryterium = dane.NazwaKryterium,
                            NazwiskoImie = strNazwiskoImie,
                            NazwaWartosci = strOpisWartosci,
                            Wartosci = new object[iloscWartosci],
                            SumaDlaKolumny = sumaDlaKol,
                            WierszZbiorczy = sumaWszyst
                        };
                    }

                    int nrWartosci;
                    // Month 99 marks a whole-period row and goes in the last slot. Other rows are
                    // placed by their months from the start. Example: start month 11 of year Y,
                    // row in month 12 of year Y gives 0 * 12 + (12 - 11) = 1.
                    if (dane.Miesiac == 99)
                    {
                        nrWartosci = wiersz.Wartosci.Length - 1;
                    }
                    else
                    {
                        nrWartosci = (dane.Rok - warunki.OkresZestawieniaOd.Year) * 12 + (dane.Miesiac - warunki.OkresZestawieniaOd.Month);
                    }
                    // Etat columns show the formatted etat text, text columns their text, and all
                    // others the numeric amount.
                    switch (nazwa)
                    {
                        case "E": wiersz.Wartosci[nrWartosci] = dane.Etat; break;
                        case "T": wiersz.Wartosci[nrWartosci] = dane.Tekst; break;
                        default: wiersz.Wartosci[nrWartosci] = dane.Wartosc; break;
                    }

                    DSRaportyPlacoweWydruk.DaneRow nastDane = (i < daneSort.Length - 1) ? daneSort[i + 1] : null;
                    // The print row closes when criterion, person, column or component changes.
                    // Year and month are not checked, so all months of one key share one row.
                    if (nastDane == null || nastDane.Kryterium != dane.Kryterium || nastDane.NrEwid != dane.NrEwid || nastDane.LpKolumny != dane.LpKolumny ||
                        nastDane.KodSkladnika != dane.KodSkladnika)
                    {
                        wiersze.Add(wiersz);
                        wiersz = null;
                    }

                    // Row numbers go up only when the next row belongs to a different real person.
                    // Summary rows and further rows of the same person keep the current number.
                    if (nastDane != null && nastDane.NrEwid != 999999999 && nastDane.NrEwid != ostatniaPrawdziwaOsoba)
                    {
                        lp++;
                    }

                }

            }
            else if (warunki.UkladWydruku == 'B')
            {
                lp = 1;
                // Layout 'B' gives one print row per criterion, level, person and month, with one
                // value slot per report column. Period rows (month 99) sort after the monthly
                // ones.
                DSRaportyPlacoweWydruk.DaneRow[] daneSort = daneFiltrowane.OrderBy(dane => dane.Kryterium)
                                                    .ThenBy(dane => dane.PoziomPracSkl)
                                                    .ThenBy(dane => dane.NazwiskoImie)
                                                    .ThenBy(dane => dane.NrEwid)
                                                    .ThenBy(dane => dane.Rok)
                                                    .ThenBy(dane => dane.Miesiac).ToArray();

                WierszWydrukuDane wiersz = null;

                int ostatniaPrawdziwaOsoba = -1;

                for (int i = 0; i < daneSort.Length; i++)
                {
                    DSRaportyPlacoweWydruk.DaneRow dane = daneSort[i];

                    if (dane.NrEwid != 999999999)
                    {
                        ostatniaPrawdziwaOsoba = dane.NrEwid;
                    }

                    int? lpWiersz = null;
                    if (wiersz == null)
                    {
                        //rozszyfrowanie numeracji i nagłówka wiersza
                        bool sumaDlaKol = false, sumaWszyst = false;
                        string strNazwiskoImie, strOpisWartosci;
                        // Only a person's column totals carry the name and row number; all other
                        // levels are labelled as criterion totals.
                        if (dane.PoziomPracSkl == "IZ")
                        {
                            strNazwiskoImie = !dane.IsNazwiskoImieNull() ? dane.NazwiskoImie : "";
                            strOpisWartosci = "Razem " + naglowkiOpis[dane.LpKolumny];
                            lpWiersz = lp;
                        }
                        else
                        {
                            strNazwiskoImie = "Razem " + dane.Kryterium + " " + dane.NazwaKryterium;
                            sumaWszyst = true;
                        }

                        if (dane.Miesiac != 99)
                        {
                            // Monthly rows are labelled with a four-digit year and a two-digit
                            // month, so month 3 prints as "03".
                            strOpisWartosci = string.Format("{0:0000}/{1:00}", dane.Rok, dane.Miesiac);
                        }
                        else
                        {
                            //sumowanie okresu
                            strOpisWartosci = "Razem okres";
                            // With period level 'M', the period row follows the person's monthly
                            // rows, so its name and number are cleared to show it as a subtotal.
                            if (warunki.PoziomSumowaniaOkres == 'M')
                            {
                                strNazwiskoImie = "";
                                lpWiersz = null;
                            }
                            sumaDlaKol = true;
                        }

                        wiersz = new WierszWydrukuDane()
                        {
                            Lp = lpWiersz,
                            NrEwid = ostatniaPrawdziwaOsoba,
                            PoziomPracSkl = dane.PoziomPracSkl,
                            Kryterium = dane.Kryterium,
                            NazwaKryterium = dane.NazwaKryterium,
                            NazwiskoImie = strNazwiskoImie,
                            NazwaWartosci = strOpisWartosci,
                            Wartosci = new Object[ds.KPRaportyKolumny.Count],
                            SumaDlaKolumny = sumaDlaKol,
                            WierszZbiorczy = sumaWszyst
                        };
                    }

                    // Column numbers are used as one-based slot positions, so they must run from 1
                    // to the number of columns; a higher number raises an index error.
                    switch (naglowki[dane.LpKolumny])
                    {
                        case "E": wiersz.Wartosci[dane.LpKolumny - 1] = dane.Etat; break;
                        case "T": wiersz.Wartosci[dane.LpKolumny - 1] = dane.Tekst; break;
                        default: 
                            wiersz.Wartosci[dane.LpKolumny - 1] = dane.Wartosc; 
                            break;
                    }

                    DSRaportyPlacoweWydruk.DaneRow nastDane = (i < daneSort.Length - 1) ? daneSort[i + 1] : null;
                    // The print row closes when criterion, level, person, year or month changes,
                    // so every column value of one person-month lands in one row.
                    if (nastDane == null || nastDane.Kryterium != dane.Kryterium || nastDane.PoziomPracSkl != dane.PoziomPracSkl || nastDane.NrEwid != dane.NrEwid || nastDane.Rok != dane.Rok || nastDane.Miesiac != dane.Miesiac)
                    {
                        wiersze.Add(wiersz);
                        wiersz = null;
                    }

                    if (nastDane != null && nastDane.NrEwid != 999999999 && nastDane.NrEwid != ostatniaPrawdziwaOsoba)
                    {
                        lp++;
                    }

                }
            }
            return wiersze.ToArray();
        }

        private void AktualizujLubDopiszWierszSumyWartosc(DSRaportyPlacoweWydruk ds, string kryterium, int nrEwid, short rok, short miesiac, short lpKolumny, 
            string kodSkl, string poziomPracSkl, decimal wartosc, string poziomO, string nazwiskoImie, string nazwaKryterium)
        {
            // Find-or-add on the full row key: criterion, person number, column, year, month,
            // level and component. PoziomO is not part of the key, and period rows differ only by
            // month 99.
            DSRaportyPlacoweWydruk.DaneRow znalezionyWiersz = ds.Dane.FindByKryteriumNrEwidLpKolumnyRokMiesiacPoziomPracSklKodSkladnika(kryterium, nrEwid, lpKolumny, rok, miesiac, poziomPracSkl, kodSkl);
            if (znalezionyWiersz != null)
            {
                // An existing row adds the amount and counts one more contribution. Name,
                // criterion name and PoziomO keep the values from when the row was created.
                znalezionyWiersz.Wartosc += wartosc;
                znalezionyWiersz.Ilosc += 1;
            }
            else
            {
                // A new row gets the amount, empty text and etat fields, and a count of 1.
                ds.Dane.AddDaneRow(kryterium, nrEwid, rok, miesiac, lpKolumny, kodSkl, poziomPracSkl, poziomO, nazwiskoImie, wartosc, string.Empty, "", 0, 1, nazwaKryterium);
            }
        }       
        
        private void AktualizujLubDopiszWierszSumyEtat(DSRaportyPlacoweWydruk ds, string kryterium, int nrEwid, short rok, short miesiac, short lpKolumny, string kodSkl, string poziomPracSkl, 
            decimal etat, string poziomO, string nazwiskoImie, string nazwaKryterium)
        {
            DSRaportyPlacoweWydruk.DaneRow znalezionyWiersz = ds.Dane.FindByKryteriumNrEwidLpKolumnyRokMiesiacPoziomPracSklKodSkladnika(kryterium, nrEwid, lpKolumny, rok, miesiac, poziomPracSkl, kodSkl);
            if (znalezionyWiersz != null)
            {
                // Etat totals add up in EtatDec, and the text form is rebuilt from the new sum
                // each time, so Etat always matches EtatDec. The amount field stays 0.
                znalezionyWiersz.EtatDec += etat;
                WymiarEtatu wymiar = new WymiarEtatu() { DecimalEtat = znalezionyWiersz.EtatDec };
                znalezionyWiersz.Etat = wymiar.ToString();
                znalezionyWiersz.Ilosc += 1;
            }
            else
            {
                WymiarEtatu wymiar = new WymiarEtatu() { DecimalEtat = etat };
                ds.Dane.AddDaneRow(kryterium, nrEwid, rok, miesiac, lpKolumny, kodSkl, poziomPracSkl, poziomO, nazwiskoImie, 0, string.Empty, wymiar.ToString(), etat, 1, nazwaKryterium);
            }
        }



        /// <summary>
        /// Wypełnia DS (jego fragmenty) danymi reużywalnymi  w ramach jednego RP MC
        /// </summary>
        private void KPRaportyR4_Generuj_MC(WarunkiWydruku warunki, RokMiesiac rokMiesiac, Dictionary<string, List<int>> kodySkladnikowWKolumnach, DSRaportyPlacoweWydruk ds)
        {
            // Component codes of classifier "0000003", sorted for the binary search that decides
            // which values change sign.
            string[] kodySkladnikowZ_na_minus = KPOpisKlZal.DajKodySkladnikowDlaKlZal("0000003"); 
            Array.Sort(kodySkladnikowZ_na_minus);


            string[] skladnikiDoRaportu = kodySkladnikowWKolumnach.Keys.ToArray();

            CntrlKPStatystyki statCntrl = new CntrlKPStatystyki(upr);
            // Besides the report month, the months returned by this loader for the same components
            // are checked too, so their monthly calculations are up to date before reading.
            RokMiesiac[] poMcZakonczeniaUmowy = KPWyplatySkladniki.DajMiesiaceZakonczeniaUmowyWyplatyJezeliPrzedWarunkami(warunki, rokMiesiac, skladnikiDoRaportu);

            List<RokMiesiac> lRozpatrywaneMiesiace = new List<RokMiesiac>();
            lRozpatrywaneMiesiace.Add(rokMiesiac);
            lRozpatrywaneMiesiace.AddRange(poMcZakonczeniaUmowy);

            foreach (RokMiesiac rm in lRozpatrywaneMiesiace)
            {
                // A monthly calculation for module "XKP" is recalculated when it is missing or not
                // current, before any payroll rows for the month are read.
                if (!statCntrl.CzyIstniejeNaliczenieMiesieczne("XKP", rm.Rok, rm.Miesiac)
                    || !statCntrl.CzyNaliczenieMiesieczneJestAktualne("XKP", rm.Rok, rm.Miesiac))
                {
                    statCntrl.PrzeliczNaliczenieMiesieczne("XKP", rm.Rok, rm.Miesiac);
                }
            }

            // The payroll table holds one month at a time, so rows from the previous month are
            // dropped first.
            ds.KPWyplatySkladniki.Clear();
            // Per-person running totals by column number. They feed the K1..Kn variables of
            // formula columns and are cleared after each person.
            Dictionary<int, decimal> LpKolumSumy = new Dictionary<int, decimal>();

            List<DSRaportyPlacoweWydruk.KPRaportyKolumnyRow> lEtaty = new List<DSRaportyPlacoweWydruk.KPRaportyKolumnyRow>();
            List<DSRaportyPlacoweWydruk.KPRaportyKolumnyRow> lTeksty = new List<DSRaportyPlacoweWydruk.KPRaportyKolumnyRow>();
            List<DSRaportyPlacoweWydruk.KPRaportyKolumnyRow> lOpisowe = new List<DSRaportyPlacoweWydruk.KPRaportyKolumnyRow>();
            List<int> lLpKolumnyK0000003 = new List<int>();
            // Splits the columns by type once per month: etat, text and descriptive columns are
            // filled at the end of each person, and the column numbers of classifier "0000003" are
            // exempt from sign change.
            foreach (DSRaportyPlacoweWydruk.KPRaportyKolumnyRow kol in ds.KPRaportyKolumny)
            {
                if (kol.SyKolumny == "E")
                {
                    lEtaty.Add(kol);
                }
                else if (kol.SyKolumny == "T")
                {
                    lTeksty.Add(kol);
                }
                else if (kol.SyKolumny == "O")
                {
                    lOpisowe.Add(kol);
                }
                else if (kol.SyKolumny == "K" && kol.OpisKolumny == "0000003") //wypłaty na minus
                {
                    lLpKolumnyK0000003.Add(kol.LpKolumny);
                }
            }

            try
            {
                KPWyplatySkladniki.DajDaneRaportyPlacowe(warunki, rokMiesiac, skladnikiDoRaportu, ds.KPWyplatySkladniki);

                // A person's rows must follow each other. The end-of-person step runs whenever the
                // next row has another person number, so a person split into separate runs gets
                // that step more than once.
                for (int j = 0; j < ds.KPWyplatySkladniki.Count; j++)
                {
                    DSRaportyPlacoweWydruk.KPWyplatySkladnikiRow wyplataSkladnikRow = ds.KPWyplatySkladniki[j];

                    KodOpis wartKryterijum = DajWartoscKryterium(warunki, wyplataSkladnikRow);

                    // Surname, first name and the initial of the second name; Trim removes the
                    // trailing spaces when the second name is empty.
                    string strNazwiskoImie = (wyplataSkladnikRow.Nazwisko + " " + wyplataSkladnikRow.Imie1 + " " + wyplataSkladnikRow.Imie2.Substring(0, Math.Min(wyplataSkladnikRow.Imie2.Length, 1))).Trim();

                    // The same payroll value is written into every column that lists its
                    // component.
                    foreach (int kolNrLp in kodySkladnikowWKolumnach[wyplataSkladnikRow.KodSkPl])
                    {
                        decimal wartosc;
                        // A row with no currency symbol always uses WartoscLp; a row with one uses
                        // the balance value only when the conditions ask for it.
                        if (wyplataSkladnikRow.IsSyWalutyNull())
                        {
                            wartosc = wyplataSkladnikRow.WartoscLp;
                        }
                        else
                        {
                            wartosc = warunki.CzyWalutaBialansowa ? wyplataSkladnikRow.WartoscBilansowa : wyplataSkladnikRow.WartoscLp;
                        }

                        // Components of classifier "0000003" are negated in every other column,
                        // but keep their sign in a column that shows that classifier itself.
                        if (!lLpKolumnyK0000003.Contains(kolNrLp))
                        {
                            if (Array.BinarySearch<string>(kodySkladnikowZ_na_minus, wyplataSkladnikRow.KodSkPl) >= 0)
                            {
                                wartosc *= -1;
                            }
                        }



                        string poziomPracSkl = "IA";
                        AktualizujLubDopiszWierszSumyWartosc(ds, wartKryterijum.Kod, wyplataSkladnikRow.NrEwid, (short)rokMiesiac.Rok, (short)rokMiesiac.Miesiac, (short)kolNrLp, wyplataSkladnikRow.KodSkPl, 
                            poziomPracSkl, wartosc, "M", strNazwiskoImie, wartKryterijum.Opis);


                        //suma całościowa dla składników dla pracownika
                        decimal kolSum = 0;
                        // A column number seen for the first time starts from 0, because
                        // TryGetValue leaves 0 when the key is missing.
                        LpKolumSumy.TryGetValue(kolNrLp, out kolSum);
                        kolSum += wartosc;
                        LpKolumSumy[kolNrLp] = kolSum;
                    }
                    

                    //dodanie kolumn etatu - jeżeli ostatni składnik pracownika
                    DSRaportyPlacoweWydruk.KPWyplatySkladnikiRow nastePracownik = (j < ds.KPWyplatySkladniki.Count - 1) ? ds.KPWyplatySkladniki[j+1] : null;
                    if (nastePracownik == null || nastePracownik.NrEwid != wyplataSkladnikRow.NrEwid)
                    {
                        WymiarEtatu etat;
                        if (!wyplataSkladnikRow.IsEtatNull())
                        {
                            // The person's etat is parsed from its text form; a missing etat is
                            // read as "000/000".
                            etat = new WymiarEtatu().FromString00L00M(wyplataSkladnikRow.Etat);
                        }
                        else
                        {
                            etat = new WymiarEtatu().FromString00L00M("000/000");
                        }

                        foreach (DSRaportyPlacoweWydruk.KPRaportyKolumnyRow kol in lEtaty)
                        {
                            // Etat is written once per person and month for each etat column, both
                            // into the person's total and into the criterion's total; the
                            // criterion row therefore adds the etats of all its people.
                            this.AktualizujLubDopiszWierszSumyEtat(ds, wartKryterijum.Kod, wyplataSkladnikRow.NrEwid, (short)rokMiesiac.Rok, (short)rokMiesiac.Miesiac, kol.LpKolumny, "ZZZZZZZ", "IZ", etat.DecimalEtat, "M", strNazwiskoImie, wartKryterijum.Opis);
                            this.AktualizujLubDopiszWierszSumyEtat(ds, wartKryterijum.Kod, 999999999, (short)rokMiesiac.Rok, (short)rokMiesiac.Miesiac, kol.LpKolumny, "ZZZZZZZ", "ZZ", etat.DecimalEtat, "M", "ŻŻŻŻŻŻŻŻŻŻ", wartKryterijum.Opis);

                            //suma całościowa dla EcxKol dla pracownika
                            decimal kolSum = 0;
                            LpKolumSumy.TryGetValue(kol.LpKolumny, out kolSum);
                            kolSum += etat.DecimalEtat;
                            LpKolumSumy[kol.LpKolumny] = kolSum;
                        }

                        foreach (DSRaportyPlacoweWydruk.KPRaportyKolumnyRow kol in lTeksty)
                        {
                            // Text columns get one row per person and month with the column's
                            // OpisKolumny as text. AddDaneRow is called directly, with no lookup
                            // of an existing row.
                            ds.Dane.AddDaneRow( wartKryterijum.Kod, wyplataSkladnikRow.NrEwid, (short)rokMiesiac.Rok, (short)rokMiesiac.Miesiac, kol.LpKolumny, "ZZZZZZZ", "IZ", "M", strNazwiskoImie, 0, kol.OpisKolumny, "", 0, 1, wartKryterijum.Opis);
                        }
                    }

                    //dodanie kolumn Z G - jeżeli ostatni składnik osoby z raportu - na podstawie sumy całościowej
                    if (nastePracownik == null || nastePracownik.NrEwid != wyplataSkladnikRow.NrEwid)
                    {
                        // Descriptive columns are formulas evaluated once per person over the
                        // totals gathered so far. They run in column order, so a formula can use
                        // the result of an earlier descriptive column but sees 0 for a later one.
                        foreach (DSRaportyPlacoweWydruk.KPRaportyKolumnyRow kol in lOpisowe)
                        {
                            decimal opis = 0;

                            if (!string.IsNullOrEmpty(kol.OpisKolumny))
                            {
                                Dictionary<string, object> zmienne = new Dictionary<string, object>();
                                // Every column number from 1 to the number of columns becomes a
                                // variable K1, K2 and so on, with 0 for columns the person has no
                                // value in. Example: K1 = 1000, K2 = 200 and formula "K1-K2" give
                                // 800.
                                for (int k = 1; k <= ds.KPRaportyKolumny.Count; k++)
                                {
                                    decimal val = 0;
                                    LpKolumSumy.TryGetValue(k, out val);
                                    zmienne.Add("K" + k.ToString(), val);
                                }
                                try
                                {
                                    // The result is rounded to 4 places with halves away from
                                    // zero. Any failure, including a result that is not a boxed
                                    // decimal and so fails the cast, gives 0.
                                    opis = (decimal)Math2.ObliczWyrazenie(kol.OpisKolumny, zmienne, EvaluateOptions.None, null);
                                    opis = Math.Round(opis, 4, MidpointRounding.AwayFromZero);
                                }
                                catch
                                {
                                    opis = 0;
                                }
                            }

                            // The formula result goes into the person and criterion monthly totals
                            // and is also added to both period totals, so over a multi-month
                            // period these are sums of the monthly results.
                            AktualizujLubDopiszWierszSumyWartosc(ds, wartKryterijum.Kod, wyplataSkladnikRow.NrEwid, (short)rokMiesiac.Rok, (short)rokMiesiac.Miesiac, kol.LpKolumny, "ZZZZZZZ", "IZ", opis, "M", strNazwiskoImie, wartKryterijum.Opis);
                            AktualizujLubDopiszWierszSumyWartosc(ds, wartKryterijum.Kod, 999999999, (short)rokMiesiac.Rok, (short)rokMiesiac.Miesiac, kol.LpKolumny, "ZZZZZZZ", "ZZ", opis, "M", "ŻŻŻŻŻŻŻŻŻŻ", wartKryterijum.Opis);
                            AktualizujLubDopiszWierszSumyWartosc(ds, wartKryterijum.Kod, wyplataSkladnikRow.NrEwid, (short)warunki.OkresZestawieniaDo.Year, 99, kol.LpKolumny, "ZZZZZZZ", "IZ", opis, "N", strNazwiskoImie, wartKryterijum.Opis);
                            AktualizujLubDopiszWierszSumyWartosc(ds, wartKryterijum.Kod, 999999999, (short)warunki.OkresZestawieniaDo.Year, 99, kol.LpKolumny, "ZZZZZZZ", "ZZ", opis, "N", "ŻŻŻŻŻŻŻŻŻŻ", wartKryterijum.Opis);

                            //suma całościowa dla EcxKol dla pracownika
                            decimal kolSum = 0;
                            LpKolumSumy.TryGetValue(kol.LpKolumny, out kolSum);
                            kolSum += opis; //wartość, którą wrzuciliśmy do wiersza za osobę
                            LpKolumSumy[kol.LpKolumny] = kolSum;
                        }

                        // Clearing here starts the next person's totals from zero.
                        LpKolumSumy.Clear();
                    }
                }
            }
            finally
            {
                // The payroll rows are dropped even when the month fails, so the table is empty
                // again after each call.
                ds.KPWyplatySkladniki.Clear();
            }
        }

        private KodOpis DajWartoscKryterium(WarunkiWydruku warunki, DSRaportyPlacoweWydruk.KPWyplatySkladnikiRow skladnikRow)
        {
            string wartosc = String.Empty, opis = String.Empty;
            // Picks the value that groups people in the report: '1' place of payment, '2'
            // organisational structure node, '3' contract code. '4', and any other value, leaves
            // both code and label empty, so everyone falls into one group.
            switch (warunki.KryteriumUporzadkowaniaOsob)
            {
                case '1':
                    wartosc = !skladnikRow.IsMiejsceWyplNull() ? skladnikRow.MiejsceWypl : String.Empty;
                    opis = !skladnikRow.IsNazwaMiejscaWyplNull() ? skladnikRow.NazwaMiejscaWypl : String.Empty;
                    break;
                case '2':
                    // The structure position is used only when a model number is set and the row
                    // has one; otherwise the code stays empty.
                    wartosc = warunki.NrDefModeluSO.HasValue && !skladnikRow.IsLpPrezSONull() ? skladnikRow.LpPrezSO.ToString() : String.Empty;
                    if (warunki.NrDefModeluSO.HasValue && !skladnikRow.IsGalazSOKodyNull())
                    {
                        try
                        {
                            AdresWezlaModelu adr = new AdresWezlaModelu(skladnikRow.GalazSOKody);
                            StringBuilder sb = new StringBuilder();
                            // The label is built from the node address codes in the order of
                            // SySlowAdresu, joined with " - ". If the address cannot be read, the
                            // raw branch codes string is shown instead.
                            foreach (string slowo in adr.SySlowAdresu)
                            {
                                if (sb.Length > 0)
                                {
                                    sb.Append(" - ");
                                }
                                sb.Append(adr.KodyAdresu[slowo]);
                            }
                            opis = sb.ToString();
                        }
                        catch
                        {
                            opis = skladnikRow.GalazSOKody;
                        }
                    }
                    else
                    {
                        opis = String.Empty;
                    }
                    break;
                case '3':
                    wartosc = !skladnikRow.IsKodUmowyNull() ? skladnikRow.KodUmowy : String.Empty;
                    // People without a contract name get the label "RAZEM".
                    opis = !skladnikRow.IsKodUmowyNazwaNull() ? skladnikRow.KodUmowyNazwa : "RAZEM";
                    break;
                case '4':
                    wartosc = String.Empty;
                    opis = String.Empty;
                    break;
            }
            // Code and label form the criterion key and its name in every Dane row written for
            // this payroll row.
            return new KodOpis(wartosc, opis);
        }

        #endregion
    }
}
