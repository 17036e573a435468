/*
 * Builds and shows the monthly report of average employment of people with disabilities, with the
 * resulting PFRON contribution coefficient. PokazWyborParamtrow must run first: it creates the
 * print window around the designer-defined reports and stores it in cWydruk, which PokazRaport
 * requires. PokazRaport refreshes the monthly statistics if needed and fills the per-degree table.
 * It then works out a reduction for rehabilitation and parental benefit absences, computes the 6%
 * threshold and the coefficient, binds both tables to subreports and shows the print window. The
 * field properties at the end find report fields by the names stored in the report definitions.
 */
using System;
using System.Windows.Forms;
using Wydruki.Prezentacja;
using System.Data;
using Infra.Typy;
using C1.Win.C1Report;
using Infra.KP.Statystyki.KlasyUlotne;
using System.Linq;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Statystyki;
using Infra.KP.Statystyki.Dziedzinowa;
using Infra.Formy;

namespace Infra
{
    namespace KP
    {
        namespace PFRON
        {
            /// <summary>
            /// Klasa raportu średniego stanu zatrudnienia osób niepełnosprawnych
            /// </summary>
            public partial class RptSredniStanZatrOsobNiep : Form
            {
                private Infra.Bezpieczenstwo.Uprawnienia upr;

                /// <summary>
                /// Print window created by PokazWyborParamtrow; it stays null until then, and
                /// PokazRaport throws while it is null.
                /// </summary>
                private Wydruki.Prezentacja.FrmWydruk cWydruk;

                /// <summary>
                /// Konstruktor okna
                /// </summary>
                /// <param name="upr">Uprawnienia</param>
                public RptSredniStanZatrOsobNiep(Infra.Bezpieczenstwo.Uprawnienia upr)
                {
                    InitializeComponent();
                    this.upr = upr;
                }


                /// <summary>
                /// Wyświetla okno wyboru parametrów wydruku
                /// </summary>
                /// <param name="oknoRodzica">Okno nadrzędne</param>
                /// <returns>Czy wybór nie został anulowany</returns>
                public bool PokazWyborParamtrow(IWin32Window oknoRodzica)
                {
                    // rptPusty fills three report slots; rptWydruk is the report that PokazRaport
                    // later fills through the field properties.
                    this.cWydruk = new Wydruki.Prezentacja.FrmWydruk(
                        oknoRodzica, upr, "NKP", "KP-FRON-ZATRM", rptRaportWyboru, rptPusty,
                        rptPusty, rptPusty, rptWydruk, null, new BindingSource(), null, new string[] { });

                    // Anuluj is read straight after construction, so true here means the user did
                    // not cancel the parameter window.
                    return !this.cWydruk.Anuluj;
                }

                /// <summary>
                /// Wylicza dane i wyświetla raport za podany miesiąc
                /// </summary>
                /// <param name="rokMiesiac">Rok i miesiąc raportu</param>
                /// <param name="oknoRodzica">Okno nadrzędne</param>
                public void PokazRaport(RokMiesiac rokMiesiac, IWin32Window oknoRodzica)
                {
                    if (this.cWydruk == null)
                    {
                        throw new InvalidOperationException("Przed wydrukowaniem trzeba wywołać PokazWyborParamtrow!");
                    }

                    var cs = new CntrlKPStatystyki(upr);

                    // With month 3 the month part shows as 03; the year is padded to four digits.
                    this.RptRaportWyboruPoleTxtStanNaMcRok.Text
                        = string.Format("Stan na miesiąc / rok: {0:00}/{1:0000}", rokMiesiac.Miesiac, rokMiesiac.Rok);

                    // The same calculation number is used both to refresh and to sum, so the
                    // summed statistics are the ones just checked.
                    int LPNaliczenia = CntrlKPStatystyki.DajLPNaliczeniaMiesieczne((int)rokMiesiac.Rok, (int)rokMiesiac.Miesiac);

                    // gdyby naliczenie nie było aktualne
                    if (!cs.CzyNaliczenieMiesieczneJestAktualne(XKPConst.SymbolXNagObEw, (int)rokMiesiac.Rok, (int)rokMiesiac.Miesiac))
                    {
                        cs.PrzeliczNaliczenieMiesieczne(XKPConst.SymbolXNagObEw, LPNaliczenia);
                    }

                    string nrGrupyEwid = "13";
                    string nazwa = "";
                    string typ = "P";

                    var ds = new DSSredniStanZatrOsNiep();

                    // Fixed group, name and type arguments select the statistics summed; the
                    // result is a dictionary whose values are themselves dictionaries, flattened
                    // below into one array of sums.
                    var slownik = cs.SumujStatystykiMiesieczne(LPNaliczenia, nrGrupyEwid, nazwa, typ, null);
                    var ssStopien =
                      (from s in slownik.SelectMany(s => s.Value)
                       select s.Value)
                          .ToArray();

                    // dodanie wierszy wg stopnia niepełnosprawności (wiersz ogółem na początku)
                    foreach (var sumaStopnia in ssStopien)
                    {
                        DSSredniStanZatrOsNiep.StopienNiepStatRow r = ds.StopienNiepStat.NewStopienNiepStatRow();
                        r.StopienNiep = sumaStopnia.OpisKluczPodst;
                        // Etaty and Osoby each add the four counters of the entry; the same
                        // four-counter sums are reused for the totals further down.
                        r.Etaty = sumaStopnia.IloscEMPZ + sumaStopnia.IloscEMNZ + sumaStopnia.IloscEKPZ + sumaStopnia.IloscEKNZ;
                        r.Osoby = sumaStopnia.IloscOMPZ + sumaStopnia.IloscOMNZ + sumaStopnia.IloscOKPZ + sumaStopnia.IloscOKNZ;

                        // The entry with an empty or null KluczPodst becomes row 0, so that row
                        // comes first whatever order the dictionary yields.
                        if (string.IsNullOrEmpty(sumaStopnia.KluczPodst))
                        {
                            ds.StopienNiepStat.Rows.InsertAt(r, 0);
                        }
                        else
                        {
                            ds.StopienNiepStat.AddStopienNiepStatRow(r);
                        }
                    }
                    
                    // obniżenie wyliczane na podstawie absencji w okresie raportu o kodach ZUS 321 i 319

                    var kodySklZUSSwiaReh = "321"; // Świadczenie rehabilitacyjne - 321
                    var kodySklZUSSwiaDom = "319"; // Świadczenie rodzicielskie - 319

                    var dskodsklzus = new DataSet();
                    // Each call fills its DataSet with the components carrying one ZUS code; only
                    // Tables[0] is read afterwards.
                    XSlSkPl.DajWszystkoKodZusP(kodySklZUSSwiaReh, dskodsklzus);

                    var dskodskzuszd = new DataSet();
                    XSlSkPl.DajWszystkoKodZusP(kodySklZUSSwiaDom, dskodskzuszd);

                    // Union compares DataRow references, so duplicate codes are removed by
                    // Distinct after the rows are mapped to kodSkl.
                    var wszystkieKodySkladnikow = dskodsklzus.Tables[0].Rows.Cast<DataRow>().
                        Union(dskodskzuszd.Tables[0].Rows.Cast<DataRow>()).Select(row => Infra.XInfra.XSlSkPl.DataRow2XSlSkPl(row).kodSkl).
                        Distinct().ToArray();

                    var cAbsencje = new CntrlAbsencje(upr);

                    var absencje = cAbsencje.DajAbsencjeWOkresie(rokMiesiac.JakoPrzedzialCzasu(), true);

                    // Only absences whose code is one of those components count towards the
                    // reduction.
                    var zestawAbsencje = (from a in absencje
                                         where wszystkieKodySkladnikow.Contains(a.kodAbsencji)
                                        select a).ToArray();
                    

                    // Days in the whole month; both reduction totals are divided by it after the
                    // loop.
                    var lczbaDniWPelnymMiesiacu = rokMiesiac.LiczbaDni;

                    decimal lacznieDniAbsencjiNiepPracujacychReh = 0m;
                    decimal lacznieEtatyAbsencjiNiepPracujacychRehWOkrMies = 0m;

                    // obniżenie etatów z tytułu świadczeń rehabilitacyjnych i rodzicielskich
                    var csz = new CntrlZatrudnienie(upr);
                    foreach (var a in zestawAbsencje)
                    {
                        var dwrNowy = new PrzedzialCzasu(a.dataOd, a.dataDo);
                        
                        // obcięcie absencji do okresu naliczenia
                        dwrNowy = dwrNowy.CzescWspolna(rokMiesiac.JakoPrzedzialCzasu());

                        // Length plus one counts both ends: an absence from day 20 to day 10 of
                        // the next month, clipped to a 30-day month, becomes days 20 to 30 and
                        // adds 11.
                        lacznieDniAbsencjiNiepPracujacychReh += dwrNowy.WyliczDlugosc().Days + 1;

                        // Employment statistics of the absent person for this contract within the
                        // month; the loop relies on them being ordered by dataZmiany.
                        var statystkikiZatrOsSwiad = cs.DajWszystkoStanySrednieOsobaTypUmow(a.nrEwid.Value, a.typUmowy.Value, a.podstDodat.Value, rokMiesiac);

                        // analiza statystyk zatrudnienia tej osoby
                        for (int i = 0; i < statystkikiZatrOsSwiad.Length; i++)
                        {
                            var prf = statystkikiZatrOsSwiad[i];
                            // Records with no working days, or zero, are skipped and add no etat
                            // reduction.
                            if (prf.dniEtatoPrac != null && prf.dniEtatoPrac > 0)
                            {
                                PrzedzialCzasu dwrStatystyki;

                                // Jeżeli nie ostatnia to:
                                if (i < statystkikiZatrOsSwiad.Length - 1)
                                {
                                    // Zakres od (włącznie) dataod bieżącej statystki zatrudnienia do dnia
                                    // poprzedzającego datę zmiany następnej statystyki zatrudnienia
                                    var nast = statystkikiZatrOsSwiad[i + 1];

                                    // A record lasts until the day before the next record's change
                                    // date.
                                    dwrStatystyki = new PrzedzialCzasu(prf.dataZmiany.Value, nast.dataZmiany.Value.AddDays(-1));
                                }
                                else
                                {   // Zakres od (włącznie) dataod bieżącej statystki zatrudnienia do zakończenia raportu
                                    // The last record runs to the end of the month.
                                    dwrStatystyki = new PrzedzialCzasu(prf.dataZmiany, rokMiesiac.KoniecMiesiaca);
                                }

                                // Jeżeli przedział dni Statystyki nie przecina się z przdziałem dat znajdującym
                                // się w absencji, to pomiń ten przebieg licznika pętli 

                                if (!dwrStatystyki.PrzecinaSieZ(dwrNowy))
                                {
                                    continue;
                                }

                                var dwr = dwrStatystyki.CzescWspolna(dwrNowy);

                                // Overlap days are weighted by the record's etat: 11 days at an
                                // etat whose DecimalEtat is 0.5 add 5.5.
                                var ileDni = dwr.WyliczDlugosc().Days + 1;

                                var ip = WymiarEtatu.DajWymiar(prf.etat);

                                lacznieEtatyAbsencjiNiepPracujacychRehWOkrMies += ileDni * ip.DecimalEtat;
                            }
                        }
                    }

                    // Both sums become monthly averages: 11 days in a 30-day month give about
                    // 0.3667 persons, and 5.5 etat-days give about 0.1833 etaty.
                    lacznieDniAbsencjiNiepPracujacychReh = lacznieDniAbsencjiNiepPracujacychReh / lczbaDniWPelnymMiesiacu;
                    lacznieEtatyAbsencjiNiepPracujacychRehWOkrMies = lacznieEtatyAbsencjiNiepPracujacychRehWOkrMies / lczbaDniWPelnymMiesiacu;

                    // These totals run over every flattened entry, including the one with an empty
                    // key.
                    var sumaEtatow = ssStopien.Sum(s => s.IloscEMPZ + s.IloscEKPZ + s.IloscEMNZ + s.IloscEKNZ);
                    var sumaOsob = ssStopien.Sum(s => s.IloscOMPZ + s.IloscOKPZ + s.IloscOMNZ + s.IloscOKNZ);

                    var kwalifikujklucticm06 = 0.06m;

                    // 6% of the reduced total, rounded to four places with halves away from zero:
                    // 100 etaty minus about 0.1833 gives about 99.8167, times 0.06 is about 5.989,
                    // stored as 5.9890.
                    var podlegajacyKwalifikacjiEtat = Math.Round(kwalifikujklucticm06 * (sumaEtatow - lacznieEtatyAbsencjiNiepPracujacychRehWOkrMies), 4, MidpointRounding.AwayFromZero);
                    // Same threshold for persons, reduced by the day-based average rather than the
                    // etat one.
                    var podlegajacyKwalifikacjiOsoba = Math.Round(kwalifikujklucticm06 * (sumaOsob - lacznieDniAbsencjiNiepPracujacychReh), 4, MidpointRounding.AwayFromZero);
                    // Disabled etaty sum only entries with a non-empty key, leaving out the row
                    // placed first above.
                    var csznposobyetaty = ssStopien.Where(s => !string.IsNullOrEmpty(s.KluczPodst)).Sum(s => s.IloscEMPZ + s.IloscEKPZ + s.IloscEMNZ + s.IloscEKNZ);

                    // Wielkość wsaźnikta
                    decimal wskazniksr;

                    // Ogólne zatrudnienie: współczynnik jest naliczany tylko wtedy, gdy liczba etatów wynosi co najmniej 25.
                    var tegosumaetatow = sumaEtatow;

                    // The coefficient is 40.65% of the shortfall below the threshold and needs at
                    // least 25 etaty in total: with threshold 5.9890 and 4 disabled etaty, 1.989 /
                    // 100 * 40.65 is 0.8085285, rounded to 0.8085; otherwise it is zero.
                    if (tegosumaetatow >= 25m && csznposobyetaty < podlegajacyKwalifikacjiEtat)
                    {
                        wskazniksr = Math.Round((podlegajacyKwalifikacjiEtat - csznposobyetaty) / 100 * 40.65m, 4, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        wskazniksr = 0;
                    }

                    ds.WyliczeniaPFRON.AddWyliczeniaPFRONRow(1, "Zatrudnienie ogółem bez osób zawieszonych", sumaEtatow, sumaOsob);
                    ds.WyliczeniaPFRON.AddWyliczeniaPFRONRow(2, "Obniżenie etatu z tyt. św. rehabilit. i rodz. (kod ZUS = 321 i 319)", lacznieEtatyAbsencjiNiepPracujacychRehWOkrMies, lacznieDniAbsencjiNiepPracujacychReh);
                    ds.WyliczeniaPFRON.AddWyliczeniaPFRONRow(3, "Próg zatrudnienia osób niepełnosprawnych (6% z [1] - [2])", podlegajacyKwalifikacjiEtat, podlegajacyKwalifikacjiOsoba);
                    ds.WyliczeniaPFRON.AddWyliczeniaPFRONRow(4, "Rzeczywista ilość etatów osób niepełnosprawnych", csznposobyetaty, 0);
                    // Rows 4 and 5 are added with 0 persons and then set to null, so the last
                    // added row, found through Count minus one, shows an empty persons cell.
                    ds.WyliczeniaPFRON[ds.WyliczeniaPFRON.Count - 1].SetOsobyNull();
                    ds.WyliczeniaPFRON.AddWyliczeniaPFRONRow(5, "Współczynnik należnej składki PFRON (40,65% z ([3] - [4])) (*)", wskazniksr, 0);
                    ds.WyliczeniaPFRON[ds.WyliczeniaPFRON.Count - 1].SetOsobyNull();

                    // Two subreports read the typed DataSet through BindingSources, while the
                    // benefit subreport gets plain text fields formatted to four decimals.
                    var dsrptgrupywiekow = new BindingSource(ds, ds.StopienNiepStat.TableName);

                    this.RptDetalePolePodraportSumaStopniaNie.Subreport.DataSource.Recordset = dsrptgrupywiekow;

                    this.RptSwiadczeniaRehPoleEtaty.Text = lacznieEtatyAbsencjiNiepPracujacychRehWOkrMies.ToString("F4");
                    this.RptSwiadczeniaRehPoleOsoby.Text = lacznieDniAbsencjiNiepPracujacychReh.ToString("F4");

                    var dsrptobliczeniapfron = new BindingSource(ds, ds.WyliczeniaPFRON.TableName);

                    this.RptDetalePolePodraportObliczeniaPfron.Subreport.DataSource.Recordset = dsrptobliczeniapfron;

                    // skalowanie raportu
                    SkalowanieRaportow skalowanie = new SkalowanieRaportow();
                    // Scaling runs after all data and texts are set, on the main report held by
                    // the print window.
                    skalowanie.DostusujSzerokoscDoStrony(cWydruk.RaportGlowny);


                    // Shows the print window with the filled reports as a child of oknoRodzica.
                    this.cWydruk.PokazSlownik(oknoRodzica);
                }

                #region Pola C1 (raport do wydruku)

                /// <summary>
                /// Pole podraportu sum wg stopnia niepełnosprawności
                /// </summary>
                public Field RptDetalePolePodraportSumaStopniaNie { get { return this.rptWydruk.Fields["rptSumaStopienNiep"]; } }
                /// <summary>
                /// Pole podraportu świadczeń rehabilitacyjnych i rodzicielskich
                /// </summary>
                public Field RptDetalePolePodraportSwiadczeniaReh { get { return this.rptWydruk.Fields["rptSwiadczeniaReh"]; } }
                /// <summary>
                /// Pole podraportu obliczeń PFRON
                /// </summary>
                public Field RptDetalePolePodraportObliczeniaPfron { get { return this.rptWydruk.Fields["rptObliczeniaPfron"]; } }
                /// <summary>
                /// Pole etatów w podraporcie świadczeń
                /// </summary>
                public Field RptSwiadczeniaRehPoleEtaty { get { return RptDetalePolePodraportSwiadczeniaReh.Subreport.Fields["txtSwRehEtaty"]; } }


                /// <summary>
                /// Pole osób w podraporcie świadczeń
                /// </summary>
                public Field RptSwiadczeniaRehPoleOsoby { get { return RptDetalePolePodraportSwiadczeniaReh.Subreport.Fields["txtSwRehOsoby"]; } }
                
                /// <summary>
                /// Raport wyboru, pole stanu na miesiąc / rok
                /// </summary>
                public Field RptRaportWyboruPoleTxtStanNaMcRok { get { return this.rptRaportWyboru.Fields["txtStanNaMcRok"]; } }
                #endregion
            }
        }
    }
}
