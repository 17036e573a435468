/*
 * Runs the employment statistics for the HR module: it checks the HR/PULPITM/STATYS permission,
 * opens selection forms, and fills snapshot tables through stored procedures. A daily snapshot is
 * keyed by symbol and date, and a monthly one by symbol and a number equal to year*100+month. Each
 * run makes a base stage, then one segment stage per organisational-structure definition with
 * segments. Summation reads the stored rows into a two-level dictionary (primary key, then
 * additional key) of StatystykiSuma counters, which is turned into DSStatystykiPrezentacja, sorted
 * and totalled. Point statistics combine several daily snapshots into a weighted average. The
 * imiennie flag, set by the monthly entry points, decides which presentation form the monthly path
 * opens later.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Statystyki.DataSety;
using Infra.KP.Statystyki.Dziedzinowa;
using Infra.KP.Statystyki.KlasyUlotne;
using Infra.KP.Statystyki.Prezentacja;
using Infra.Standardy;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.XKP;

namespace Infra.KP.Statystyki {
    
    [InfraExecutable("Infra", "Statystyki zatrudnienia")]
    [DbVersion(1,47)]
    public class CntrlKPStatystyki {

        #region Stałe
        /// <summary>
        /// Number of decimal places used when DajEtatDec turns a textual working-time fraction into
        /// a decimal in monthly summation.
        /// </summary>
        private const int PrecyzjaStatystyk = 6;

        /// <summary>
        /// Opis/Kod pairs below are loaded into DSKluczWartosc lists for the forms. The Kod values
        /// are what the forms pass back, and what WyznaczKluczSumowania and the Czy* helpers
        /// compare against.
        /// </summary>
        internal const string JednostkaOsobyOpis = "Osoby";
        internal const string JendostkaOsobyKod = "O";

        internal const string JednostkaEtatyOpis = "Etaty";
        internal const string JednostkaEtatyKod = "E";

        internal const string StatusZatrudnPracownikOpis = "Pracownik";
        internal const string StatusZatrudnPracownikKod = "P";

        internal const string StatusZatrudnUczenOpis = "Uczeń";
        internal const string StatusZatrudnUczenKod = "U";

        internal const string StatusZatrudnTymczasowyOpis = "Tymczasowy";
        internal const string StatusZatrudnTymczasowyKod = "T";

        internal const string StatusZatrudnStazystaOpis = "Stażysta";
        internal const string StatusZatrudnStazystaKod = "S";

        /// <summary>
        /// Empty criterion code: WyznaczKluczSumowania maps it to an empty key, so every row lands
        /// in one additional group.
        /// </summary>
        internal const string KryteriumPusteOpis = "(brak)";
        internal const string KryteriumPusteKod = "";
        
        internal const string Kryterium1Opis = "Model struktury organizacyjnej";
        internal const string Kryterium1Kod = "1";

        internal const string Kryterium2Opis = "Typ umowy o zatrudnienie";
        internal const string Kryterium2Kod = "2";

        internal const string Kryterium3Opis = "Wiek (w latach)";
        internal const string Kryterium3Kod = "3";

        internal const string Kryterium4Opis = "Kod umowy";
        internal const string Kryterium4Kod = "4";

        internal const string Kryterium5Opis = "Kod zwolnienia";
        internal const string Kryterium5Kod = "5";

        internal const string Kryterium6Opis = "Zakład";
        internal const string Kryterium6Kod = "6";

        internal const string Kryterium7Opis = "Komórka organizacyjna";
        internal const string Kryterium7Kod = "7";

        internal const string Kryterium8Opis = "Stanowisko służbowe";
        internal const string Kryterium8Kod = "8";

        internal const string Kryterium9Opis = "Rodzaj stanowiska służbowego";
        internal const string Kryterium9Kod = "9";

        internal const string Kryterium10Opis = "System wynagradzania";
        internal const string Kryterium10Kod = "10";

        internal const string Kryterium11Opis = "Miejsce wypłaty";
        internal const string Kryterium11Kod = "11";

        internal const string Kryterium12Opis = "Kod zwieszenia";
        internal const string Kryterium12Kod = "12";

        internal const string Kryterium13Opis = "Kod niepełnosprawności";
        internal const string Kryterium13Kod = "13";

        internal const string Kryterium14Opis = "Kod wykształcenia";
        internal const string Kryterium14Kod = "14";

        internal const string Kryterium15Opis = "Kod wykształcenia GUS";
        internal const string Kryterium15Kod = "15";

        internal const string Kryterium16Opis = "Kod zawodu";
        internal const string Kryterium16Kod = "16";

        internal const string Kryterium17Opis = "Kod zawodu GUS";
        internal const string Kryterium17Kod = "17";

        internal const string Kryterium18Opis = "Status umowy (ważna, zawieszona)";
        internal const string Kryterium18Kod = "18";

        internal const string Kryterium19Opis = "Data pomiaru";
        internal const string Kryterium19Kod = "19";

        /// <summary>
        /// Key used for an age criterion when a person's age falls in none of the configured
        /// ranges.
        /// </summary>
        internal const string PrzedzialWiekuInny = "Inny";

        internal const string KrytModelStrOpisKolPrez = "Segment struktury";

        #endregion

        #region Zmienne prywatne

        /// <summary>
        /// Set to false by StatystykiSredniomiesieczne and to true by
        /// StatystykiSredniomiesieczneImienne before the selection form opens.
        /// PokazStatystykiMiesieczne reads it later to choose between the plain and the per-person
        /// conditions form, so the value depends on which entry point ran last on this instance.
        /// </summary>
        public bool imiennie = false;
        private bool vCzyDniRobocze = false;
        private bool vCzyKorektaOChorobowe = false;
        /// <summary>
        /// Permission context. It answers the permission checks and supplies the DostepBd used by
        /// every database operation here.
        /// </summary>
        Uprawnienia upr = null;

        #endregion

        #region Konstruktory i inicjalizacje
        /// <summary>
        /// The instance keeps only the permission context and the imiennie flag, so separate
        /// instances share no state.
        /// </summary>
        public CntrlKPStatystyki(Uprawnienia upr) {
            this.upr = upr;
        }

        /// <summary>
        /// Factory that makes a fresh instance around the given permissions.
        /// </summary>
        public static CntrlKPStatystyki DajUchwyt(Uprawnienia upr) {
            return new CntrlKPStatystyki(upr);
        }

        #endregion

        #region Rightclick dzienne
        [InfraExecutable("NKP", "Statystyki zatrudnienia - stany dzienne - XKP")]
        [InfraPerm("HR", "PULPITM", "STATYS")]
        public void StatystykiDzienneXKP() {
            // The check is repeated inside StatystykiDzienne. The entry point refuses early with
            // the standard no-permission dialog and does not open any form.
            if(upr.CzyUprawniony("HR","PULPITM","STATYS")) {
                string symb = XKPConst.SymbolXNagObEw;
                StatystykiDzienne(symb);
            } else {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }
        #endregion

        #region Rightclick miesięczne
        [InfraExecutable("NKP", "Statystyki zatrudnienia - stany średnie - XKP")]
        [InfraPerm("HR", "PULPITM", "STATYS")]
        public void StatystykiSredniomiesieczneXKP() {
            if (upr.CzyUprawniony("HR", "PULPITM", "STATYS")) {
                string symb = XKPConst.SymbolXNagObEw;
                StatystykiSredniomiesieczne(symb, null);
            } else {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }
        #endregion
                
        #region Rightclick punktowe
        [InfraExecutable("NKP", "Statystyki zatrudnienia - stany średnie imienne - XKP")]
        [InfraPerm("HR", "PULPITM", "STATYS")]
        public void StatystykiSredniomiesieczneImienneXKP() {
            if (upr.CzyUprawniony("HR", "PULPITM", "STATYS")) {
                string symb = XKPConst.SymbolXNagObEw;
                StatystykiSredniomiesieczneImienne(symb, null);
            } else {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }


        #endregion

        #region Daily

        [InfraExecutable("NKP", "Statystyki zatrudnienia - stany punktowe - XKP")]
        [InfraPerm("HR", "PULPITM", "STATYS")]
        public void StatystykiPunktoweXKP() {
            if (upr.CzyUprawniony("HR", "PULPITM", "STATYS")) {
                string symb = XKPConst.SymbolXNagObEw;
                StatystykiPunktowe(symb, null);
            } else {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }

        /// <summary>
        /// Wykonuje naliczenia dzienne statystyk.
        /// </summary>
        /// <param name="sySlow">do jakiego słownika jest przypisana statystyka</param>
        public void StatystykiDzienne(string sySlow) {
            // Opens the modal daily-snapshot selection form. The form receives this controller and
            // calls back into it for computing, deleting and showing snapshots.
            if (upr.CzyUprawniony("HR", "PULPITM", "STATYS")) {
                FrmStatystykiDzienneWybor frm = new FrmStatystykiDzienneWybor(upr, this, sySlow);
                frm.ShowDialog();
            } else {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }

        /// <summary>
        /// Asks for a date within the current company period and computes a new daily snapshot for
        /// it. Returns false when the dialog is cancelled, and true after the computation finishes.
        /// </summary>
        public bool NoweNaliczenieDzienneWyborDaty(string sySlow) {
            XOkresy okr = CntrlXOkresy.okresFirmy;
            FrmWyborDaty frm = new FrmWyborDaty();
            // Validation on the date editor: a date that already has an archive record for this
            // symbol is rejected as a critical error, so the dialog cannot return a duplicate
            // date.
            frm._CustomValidation += new ValidateControl(delegate(object sender, CustomValidationEventArgs e) {
                InfraDateEdit de = sender as InfraDateEdit;
                if (de != null) {
                    if (!de.ValueIsDbNull) {
                        DateTime wybranaData = de.Value;
                        if (KPStArchD.CzyIstnieje(sySlow, wybranaData)) {
                            e.CriticalError = true;
                            e.ErrorMessage = "Jest już takie naliczenie";
                        }
                    }
                }
            });
            // The default date is today clamped into the company period: if today is after the
            // period end the end is offered, and if it is before the start the start is offered.
            DateTime d1 = DateTime.Now;
            if (d1 > okr.dataDo)
                d1 = okr.dataDo;
            else if (d1 < okr.dataOd)
                d1 = okr.dataOd;
            // The same period bounds limit the selectable range. A null result means the user
            // cancelled.
            DateTime? d = frm.PokazOkno("Statystyki - stan dzienny - obliczenie", "Obliczenie na dzień:", d1, okr.dataOd, okr.dataDo);

            if (d.HasValue) {
                NoweNaliczenieDzienne(sySlow, d.Value);
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Tworzy nowe naliczenie statystyk dziennych dla konkretnego okresu obliczeniowego.
        /// </summary>
        /// <param name="sySlow">do jakiego słownika należą statystyki</param>
        /// <param name="dataNaliczenia">data na którą mają być obliczone</param>
        public void NoweNaliczenieDzienne(string sySlow, DateTime dataNaliczenia) {
            // The period containing the chosen date decides which structure definitions are read
            // in stage 2.
            int okresO = XOkresy.DajOkresDlaDaty(dataNaliczenia, true).okresO;

            SplashDialog splash = new SplashDialog("Naliczanie statystyk", "Proszę czekać - trwa naliczanie - etap 1...");
            splash.Show();

            DostepBd baza = upr.DajDostepBd();
            baza.OtworzPolaczenie();
            // When OtworzTransakcje returns false, the method treats the transaction as belonging
            // to a caller. It then neither commits, rolls back nor closes the connection, which
            // lets PrzeliczNaliczenieDzienne wrap delete and recompute in one transaction.
            bool isExternalTransaction = !baza.OtworzTransakcje();
            try {
                // Stage 1: base per-person snapshot for the date.
                KPStatytykiProcedurySkladowane.KPGenStanZatrData(baza, upr, dataNaliczenia);

                splash.Napis = "Proszę czekać - trwa naliczenie - etap 2...";
                // Dictionary symbols for which segment definitions are looked up: four fixed
                // symbols plus the person-selection symbols from XNagObEw, merged without
                // duplicates.
                string[] innenslowniki = new string[] {XKPConst.SymbolXZaklad, XKPConst.SymbolSlKOrg, XKPConst.SymbolSlStPr, XKPConst.SymbolSlSysPl}.Union(XNagObEw.DajSySlowDowolnyWyborOsob()).Distinct().ToArray();
                // Stage 2 runs once per definition number returned. An empty list leaves only the
                // base snapshot.
                int[] deflist = CntrlXSOWykaz.DajUchwyt(upr).DajNumeryDefinicjiDlaModeliZSegmentami(XKPConst.SymbolModulu, okresO, innenslowniki);
                foreach (int nrdef in deflist) {
                    WykonajNaliczenieSODzienne(baza, upr, dataNaliczenia, nrdef, okresO);
                }
                // Commit happens only after stage 1 and every stage 2 run succeed; any exception
                // rolls back both stages together.
                if (!isExternalTransaction)
                    baza.ZamknijTransakcje(true);
            } catch {
                if (!isExternalTransaction)
                    baza.ZamknijTransakcje(false);
                // The original exception is rethrown after the rollback, and the splash is closed
                // in finally on both paths.
                throw;
            } finally {
                if (!isExternalTransaction)
                    baza.ZamknijPolaczenie();
                splash.Close();
            }
        }

        /// <summary>
        /// Dla danej bazy robi obliczenia dla zasadzonego ModeluSO (niezależnie od tego czy jest tabela w kp, czy jest definicja w okresie dla dataNaliczenia etc).
        /// </summary>
        /// <param name="baza"></param>
        /// <param name="upr"></param>
        /// <param name="dataNaliczenia"></param>
        /// <param name="nrDef"></param>
        /// <param name="okresO"></param>
        public void WykonajNaliczenieSODzienne(DostepBd baza, Uprawnienia upr, DateTime dataNaliczenia, int nrDef, int okresO) {
            // Segment stage for one definition on one date. It is called from
            // NoweNaliczenieDzienne for every definition, and from DajDaneSumowaniaDzienne just
            // before reading rows for the chosen model.
            KPStatytykiProcedurySkladowane.KPGenStanSOData(baza, upr, dataNaliczenia, nrDef, okresO);
        }

        /// <summary>
        /// Dla danej bazy robi obliczenia dla zasadzonego ModeluSO (niezależnie od tego czy jest tabela w kp, czy jest definicja w okresie dla dataNaliczenia etc).
        /// </summary>
        /// <param name="baza"></param>
        /// <param name="upr"></param>
        /// <param name="lpNaliczenia"></param>
        /// <param name="nrDef"></param>
        /// <param name="okresO"></param>
        public void WykonajNaliczenieSOMiesieczne(DostepBd baza, Uprawnienia upr, int lpNaliczenia, int nrDef, int okresO) {
            int rok;
            int miesiac;
            // Splits the monthly number back into year and month, for example 202403 into 2024 and
            // 3, because the stored procedure takes all three.
            DajRokMiesiacNaliczenia(lpNaliczenia, out rok, out miesiac);
            KPStatytykiProcedurySkladowane.KPGenStanSOMc(baza, upr, lpNaliczenia, rok, miesiac, nrDef, okresO);
        }

        public void UsunNaliczenieDzienne(string sySlow, DateTime data) {
            // With no archive record nothing is deleted, even if calculated rows exist for that
            // symbol and date.
            KPStArchD rec = KPStArchD.DajObiekt(sySlow, data);
            if (rec != null) {
                DostepBd baza = upr.DajDostepBd();
                baza.OtworzPolaczenie();
                // Same ownership rule as in NoweNaliczenieDzienne: inside a caller's transaction
                // the deletions are committed or rolled back by that caller.
                bool isExternalTransaction = !baza.OtworzTransakcje();
                try {
                    // Segment rows and base rows for the symbol and date are removed before the
                    // archive record itself, all in one transaction.
                    KPStZatrSoD.UsunNaliczenia(sySlow, data);
                    KPStZatrD.UsunNaliczenia(sySlow, data);
                    rec.Usun();
                    if (!isExternalTransaction)
                        baza.ZamknijTransakcje(true);
                } catch {
                    if (!isExternalTransaction)
                        baza.ZamknijTransakcje(false);
                    throw;
                } finally {
                    if (!isExternalTransaction)
                        baza.ZamknijPolaczenie();
                }
            }
        }

        /// <summary>
        /// Opens the conditions form for one computed date. The form later calls the internal
        /// PokazStatystykiDzienne overload to build and show the result.
        /// </summary>
        public void PokazStatystykiDzienne(string sySlow, DateTime dataNaliczenia, IWin32Window oknoRodzica) {
            FrmWarunkiPrezentacji frm = new FrmWarunkiPrezentacji(upr, this, sySlow);
            frm.PokazKryteriaDzienne(dataNaliczenia, oknoRodzica);
        }

        /// <summary>
        /// Recomputes a daily snapshot by deleting it and computing it again, after first trying to
        /// carry KPKUPiCSlowSO rows into the current company period.
        /// </summary>
        public void PrzeliczNaliczenieDzienne(string sySlow, DateTime dataNaliczenia) {
            // Tworzymy dane w nowym okresie jeśli już takich nie ma
            try {
                // The copy runs only when the current period has no rows, a previous period
                // exists, and that previous period has rows. Any failure in this block is
                // swallowed.
                if (!KPKUPiCSlowSO.CzyIstniejaWierszeWOkresie(CntrlXOkresy.okresFirmy.okresO)) {
                    int? poprzedniOkres = XOkresy.DajPoprzedniOkresO(CntrlXOkresy.okresFirmy.okresO);
                    if (poprzedniOkres != null) {
                        if (KPKUPiCSlowSO.CzyIstniejaWierszeWOkresie(poprzedniOkres.Value)) {
                            KPKUPiCSlowSO.KopiujTabeleDoNowegoOkresu(upr, CntrlXOkresy.okresFirmy.okresO, poprzedniOkres.Value);
                        }
                    }
                }
            } catch {
                // i tak robimy naliczenie statystyki
            }
            // Delete and recompute share one transaction owned here, so a failed recompute also
            // restores the deleted snapshot.
            DostepBd baza = upr.DajDostepBd();
            baza.OtworzPolaczenie();
            bool isExternalTransaction = !baza.OtworzTransakcje();
            try {
                // Deletion must come first: NoweNaliczenieDzienne does not remove existing rows
                // for the same date.
                UsunNaliczenieDzienne(sySlow, dataNaliczenia);
                NoweNaliczenieDzienne(sySlow, dataNaliczenia);
                if (!isExternalTransaction)
                    baza.ZamknijTransakcje(true);
            } catch {
                if (!isExternalTransaction)
                    baza.ZamknijTransakcje(false);
                throw;
            } finally {
                if (!isExternalTransaction)
                    baza.ZamknijPolaczenie();
            }
        }

        /// <summary>
        /// True when an archive record exists for the symbol and date.
        /// </summary>
        public bool CzyIstniejeNaliczenie(string sySlow, DateTime dataNaliczenia) {
            return KPStArchD.CzyIstnieje(sySlow, dataNaliczenia);
        }

        /// <summary>
        /// Staleness is decided by KPStArchD. The Pokaz* methods call this before summing and
        /// recompute when it returns false.
        /// </summary>
        public bool CzyNaliczenieJestAktualne(string sySlow, DateTime dataNaliczenia) {
            return KPStArchD.CzyStatystykaAktualna(sySlow, dataNaliczenia);
        }

        public DSStatystykiPrezentacja DajNaliczonaStatystykeDzienna(DateTime dataStanu,
                                                                     string kryteriumPodst,
                                                                     string kryteriumDod,
                                                                     string statusZatrudnionych,
                                                                     DSPrzedzialWieku dsPrzedzialy,
                                                                     int? nrDef)
        {
            // A missing nrDef means no structure model: -1 is passed down, and the grand total
            // then adds every primary row.
            bool modelStrukturyJestWedniu = nrDef.HasValue;
            if (!modelStrukturyJestWedniu)
                nrDef = -1;
            // Produces primary key, then additional key, then counters. DajDataSetPrezentacji
            // flattens this into sorted tables with a grand total.
            Dictionary<string, Dictionary<string, StatystykiSuma>> statystyki = SumujStatystykiDzienne(dataStanu, kryteriumPodst, kryteriumDod, statusZatrudnionych, dsPrzedzialy, nrDef.Value);
            DSStatystykiPrezentacja ds = DajDataSetPrezentacji(statystyki, modelStrukturyJestWedniu);
            return ds;
        }


        /// <summary>
        /// Head count stored for the day, optionally counting suspended persons.
        /// </summary>
        public int DajLiczbeOsobDanegoDnia(DateTime dataStanu, bool uwzglednijZawieszonych) {
            return KPStZatrD.DajLiczbeOsob(dataStanu, uwzglednijZawieszonych);
        }

        public int DajLiczbeOsobDanegoDnia(DateTime dataStanu, string statusZatrudnienia, bool uwzglednijZawieszonych) {
            return KPStZatrD.DajLiczbeOsob(dataStanu, statusZatrudnienia, uwzglednijZawieszonych);
        }
        #endregion

        #region Monthly

        /// <summary>
        /// Wykonuje naliczenia miesięczne statystyk.
        /// </summary>
        /// <param name="sySlow">do jakiego słownika jest przypisana statystyka</param>
        public void StatystykiSredniomiesieczne(string sySlow, IWin32Window oknoRodzica) {
            // Same flow as StatystykiSredniomiesieczneImienne except for the flag, which later
            // selects the plain conditions form.
            if (upr.CzyUprawniony("HR", "PULPITM", "STATYS")) {
                // Must be set before the form opens, because the form's callbacks into
                // PokazStatystykiMiesieczne read it.
                imiennie = false;
                FrmStatystykiMiesieczneWybor frm = new FrmStatystykiMiesieczneWybor(upr, this, sySlow);
                frm.ShowDialog(oknoRodzica);
            } else {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }

        /// <summary>
        /// Sets imiennie so that showing a month later opens the per-person conditions form.
        /// </summary>
        public void StatystykiSredniomiesieczneImienne(string sySlow, IWin32Window oknoRodzica) {
            if (upr.CzyUprawniony("HR", "PULPITM", "STATYS")) {
                imiennie = true;
                FrmStatystykiMiesieczneWybor frm = new FrmStatystykiMiesieczneWybor(upr, this, sySlow);
                frm.ShowDialog(oknoRodzica);
            } else {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }

        /// <summary>
        /// Monthly counterpart of NoweNaliczenieDzienneWyborDaty. Only the year and month of the
        /// chosen date are used, so any day of a month selects that month.
        /// </summary>
        public bool NoweNaliczenieMiesieczneWyborDaty(string sySlow) {
            XOkresy okr = CntrlXOkresy.okresFirmy;
            FrmWyborDaty frm = new FrmWyborDaty();
            frm._CustomValidation += new ValidateControl(delegate(object sender, CustomValidationEventArgs e) {
                InfraDateEdit de = sender as InfraDateEdit;
                if (de != null) {
                    if (!de.ValueIsDbNull) {
                        DateTime wybranaData = de.Value;
                        // A duplicate check by month: the picked date is reduced to year*100+month
                        // before KPStArchS is asked.
                        int lp = DajLPNaliczeniaMiesieczne(wybranaData.Year, wybranaData.Month);
                        if (KPStArchS.CzyIstnieje(sySlow, lp)) {
                            e.CriticalError = true;
                            e.ErrorMessage = "Jest już takie naliczenie";
                        }
                    }
                }
            });
            DateTime d1 = DateTime.Now;
            if (d1 > okr.dataDo)
                d1 = okr.dataDo;
            else if (d1 < okr.dataOd)
                d1 = okr.dataOd;
            // Display format for the date editor. The value is an enum member of the C1 input
            // library and is passed as is.
            frm.FormatDaty = (C1.Win.C1Input.FormatTypeEnum)31;
            DateTime? d = frm.PokazOkno("Statystyki - stan miesieczny - obliczenie", "Obliczenie na miesiąc:", d1, okr.dataOd, okr.dataDo);

            if (d.HasValue) {
                // The day part is dropped here; the snapshot is keyed by year and month only.
                NoweNaliczenieMiesieczne(sySlow, d.Value.Year, d.Value.Month);
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Accepts the monthly number and delegates. The split and DajLPNaliczeniaMiesieczne
        /// rebuild the same number for months 1 to 12.
        /// </summary>
        public void NoweNaliczenieMiesieczne(string sySlow, int lpNaliczenia) {
            int rok;
            int miesiac;
            DajRokMiesiacNaliczenia(lpNaliczenia, out rok, out miesiac);
            NoweNaliczenieMiesieczne(sySlow, rok, miesiac);
        }

        /// <summary>
        /// Computes a monthly snapshot in two stages inside one transaction, like
        /// NoweNaliczenieDzienne, using the period that contains the last day of the month.
        /// </summary>
        public void NoweNaliczenieMiesieczne(string sySlow, int rok, int miesiac) {
            // The period comes from the month's last day, so a period boundary inside the month
            // selects the later period.
            int okresO = DajOkresODlaStatystykMiesiecznych(rok, miesiac);
            int lpNaliczenia = DajLPNaliczeniaMiesieczne(rok, miesiac);

            SplashDialog splash = new SplashDialog("Naliczanie statystyk", "Proszę czekać - trwa naliczanie - etap 1...");
            splash.Show();

            DostepBd baza = upr.DajDostepBd();
            baza.OtworzPolaczenie();
            bool isExternalTransaction = !baza.OtworzTransakcje();
            try {
                // Stage 1: base monthly snapshot for the year and month.
                KPStatytykiProcedurySkladowane.KPGenStanZatrMc(baza, upr, lpNaliczenia, rok, miesiac);

                splash.Napis = "Proszę czekać - trwa naliczenie - etap 2...";
                // Same symbol set as the daily path; definitions are read for the month-end
                // period.
                string[] innenslowniki = new string[] {XKPConst.SymbolXZaklad, XKPConst.SymbolSlKOrg, XKPConst.SymbolSlStPr, XKPConst.SymbolSlSysPl}.Union(XNagObEw.DajSySlowDowolnyWyborOsob()).Distinct().ToArray();
                int[] deflist = CntrlXSOWykaz.DajUchwyt(upr).DajNumeryDefinicjiDlaModeliZSegmentami(XKPConst.SymbolModulu, okresO, innenslowniki);
                foreach (int nrdef in deflist) {
                    WykonajNaliczenieSOMiesieczne(baza, upr, lpNaliczenia, rok, miesiac, nrdef, okresO);
                }
                if (!isExternalTransaction)
                    baza.ZamknijTransakcje(true);
            } catch (Exception e) {
                if (!isExternalTransaction)
                    baza.ZamknijTransakcje(false);
                // Rethrown after rollback; the connection is closed and the splash removed in
                // finally.
                throw e;
            } finally {
                if (!isExternalTransaction)
                    baza.ZamknijPolaczenie();
                splash.Close();
            }
        }

        /// <summary>
        /// DLa danej bazy robi obliczenia dla zasadzonego ModeluSO (niezależnie od tego czy jest tabela w kp, czy jest definicja w okresie dla rokMiesiac itd.
        /// </summary>
        /// <param name="baza"></param>
        /// <param name="upr"></param>
        /// <param name="lpNaliczenia"></param>
        /// <param name="rok"></param>
        /// <param name="miesiac"></param>
        /// <param name="nrDef">Definicja modelu SO</param>
        /// <param name="okresO">Okres dla którego szukamy definicji</param>
        public void WykonajNaliczenieSOMiesieczne(DostepBd baza, Uprawnienia upr, int lpNaliczenia, int rok, int miesiac, int nrDef, int okresO) {
            KPStatytykiProcedurySkladowane.KPGenStanSOMc(baza, upr, lpNaliczenia, rok, miesiac, nrDef, okresO);
        }

        /// <summary>
        /// Deletes segment rows, base rows and then the archive record for the month. Nothing
        /// happens when no archive record exists.
        /// </summary>
        public void UsunNaliczenieMiesieczne(string sySlow, int lpNaliczenia) {
            KPStArchS rec = KPStArchS.DajObiekt(sySlow, lpNaliczenia);
            if (rec != null) {
                DostepBd baza = upr.DajDostepBd();
                baza.OtworzPolaczenie();
                bool isExternalTransaction = !baza.OtworzTransakcje();
                try {
                    // Same ownership rule: inside a caller's transaction commit or rollback is
                    // left to the caller.
                    KPStZatrSoS.UsunNaliczenia(sySlow, lpNaliczenia);
                    KPStZatrS.UsunNaliczenia(sySlow, lpNaliczenia);
                    rec.Usun();
                    if (!isExternalTransaction)
                        baza.ZamknijTransakcje(true);
                } catch {
                    if (!isExternalTransaction)
                        baza.ZamknijTransakcje(false);
                    throw;
                } finally {
                    if (!isExternalTransaction)
                        baza.ZamknijPolaczenie();
                }
            }
        }

        /// <summary>
        /// The form depends on the imiennie flag left by the last monthly entry point; a fresh
        /// instance starts with the plain form.
        /// </summary>
        public void PokazStatystykiMiesieczne(string sySlow, int lpNaliczenia, IWin32Window oknoRodzica) {
            if (imiennie == false) {
                FrmWarunkiPrezentacji frm = new FrmWarunkiPrezentacji(upr, this, sySlow);
                frm.PokazKryteriaMiesieczne(lpNaliczenia, oknoRodzica);
            } else {
                FrmWarunkiPrezentacjiImienne frm = new FrmWarunkiPrezentacjiImienne(upr, this, sySlow);
                frm.PokazKryteriaMiesieczne(lpNaliczenia, oknoRodzica);
            }
        }

        /// <summary>
        /// Convenience overloads that reduce year and month to the monthly number before
        /// recomputing.
        /// </summary>
        public void PrzeliczNaliczenieMiesieczne(string sySlow, RokMiesiac rokMiesiac) {
            PrzeliczNaliczenieMiesieczne(sySlow, rokMiesiac.Rok, rokMiesiac.Miesiac);
        }

        public void PrzeliczNaliczenieMiesieczne(string sySlow, int rok, int miesiac) {
            int lpNaliczenia = DajLPNaliczeniaMiesieczne(rok, miesiac);
            PrzeliczNaliczenieMiesieczne(sySlow, lpNaliczenia);
        }

        /// <summary>
        /// Deletes and recomputes the month in one transaction owned here, so a failed recompute
        /// keeps the old snapshot.
        /// </summary>
        public void PrzeliczNaliczenieMiesieczne(string sySlow, int lpNaliczenia) {
            DostepBd baza = upr.DajDostepBd();
            baza.OtworzPolaczenie();
            bool isExternalTransaction = !baza.OtworzTransakcje();
            try {
                // Deletion first, because NoweNaliczenieMiesieczne does not clear existing rows
                // for the month.
                UsunNaliczenieMiesieczne(sySlow, lpNaliczenia);
                NoweNaliczenieMiesieczne(sySlow, lpNaliczenia);
                if (!isExternalTransaction)
                    baza.ZamknijTransakcje(true);
            } catch {
                if (!isExternalTransaction)
                    baza.ZamknijTransakcje(false);
                throw;
            } finally {
                if (!isExternalTransaction)
                    baza.ZamknijPolaczenie();
            }
        }

        public bool CzyIstniejeNaliczenieMiesieczne(string sySlow, RokMiesiac rokMiesiac) {
            return CzyIstniejeNaliczenieMiesieczne(sySlow, rokMiesiac.Rok, rokMiesiac.Miesiac);
        }

        /// <summary>
        /// Existence is checked by symbol and the year*100+month number, for example 2024 and 11
        /// give 202411.
        /// </summary>
        public bool CzyIstniejeNaliczenieMiesieczne(string sySlow, int rok, int miesiac) {
            int lpNaliczenia = DajLPNaliczeniaMiesieczne(rok, miesiac);
            return KPStArchS.CzyIstnieje(sySlow, lpNaliczenia);
        }

        public bool CzyNaliczenieMiesieczneJestAktualne(string sySlow, RokMiesiac rokMiesiac) {
            return CzyNaliczenieMiesieczneJestAktualne(sySlow, rokMiesiac.Rok, rokMiesiac.Miesiac);
        }

        /// <summary>
        /// Staleness depends also on the period of the month's last day, which is passed to
        /// KPStArchS.
        /// </summary>
        public bool CzyNaliczenieMiesieczneJestAktualne(string sySlow, int rok, int miesiac) {
            // Month end decides the period here as in the computation, so both look at the same
            // structure definitions.
            int okresO = DajOkresODlaStatystykMiesiecznych(rok, miesiac);
            return KPStArchS.CzyStatystykaAktualna(sySlow, rok, miesiac, okresO);
        }

        /// <summary>
        /// Returns a new data set with the month's rows for the symbol, filtered by employment
        /// status, without segment data; civil-law contracts are included on request.
        /// </summary>
        public DSDaneSumowanieMiesieczne DajWierszeMiesieczne(string sySlow, int rok, int miesiac, string filtrStatusZatrudnionych, bool uwzglednicUmowyCywilnoprawne) {
            DSDaneSumowanieMiesieczne dsSuma = new DSDaneSumowanieMiesieczne();
            KPStZatrS.DajWszystkoDoSumowaniaBezSO(dsSuma, DajLPNaliczeniaMiesieczne(rok, miesiac), sySlow, filtrStatusZatrudnionych, uwzglednicUmowyCywilnoprawne);
            return dsSuma;
        }
        #endregion

        #region Punktowe

        /// <summary>
        /// Wykonuje naliczenia punktowe statystyk.
        /// </summary>
        /// <param name="sySlow">do jakiego słownika jest przypisana statystyka</param>
        public void StatystykiPunktowe(string sySlow, IWin32Window oknoRodzica) {
            // Opens the point-statistics selection form after the permission check.
            if (upr.CzyUprawniony("HR", "PULPITM", "STATYS")) {
                FrmStatystykiPunktoweWybor frm = new FrmStatystykiPunktoweWybor(upr, this, sySlow);
                frm.ShowDialog(oknoRodzica);
            } else {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }
        /// <summary>
        /// Makes sure every requested date has a current daily snapshot, then opens the point
        /// conditions form. The array must hold at least one date.
        /// </summary>
        public void PokazStatystykiPunktowe(string sySlow, DateTime[] datyNaliczenia, IWin32Window oknoRodzica) {
            if(upr.CzyUprawniony("HR", "PULPITM", "STATYS")) {
                // Array.Sort sorts the caller's array in place, so the first and last elements are
                // the range bounds and the form receives the dates in ascending order.
                Array.Sort(datyNaliczenia);
                DateTime data1 = datyNaliczenia[0];
                DateTime data2 = datyNaliczenia[datyNaliczenia.Length - 1];

                // Loads archive records between the first and last date; records in that range
                // that were not requested are ignored.
                DSKPStArchD dsKPStArchD = new DSKPStArchD();
                KPStArchD.DajWszystkoZPrzedzialu(dsKPStArchD, data1, data2);
                List<DateTime> listaNaliczonychDatStat = new List<DateTime>(datyNaliczenia);
                foreach(DSKPStArchD.KPStArchDRow rowWynik in dsKPStArchD.KPStArchD) {
                    // A requested date that already has a record is taken off the list, so only
                    // the remaining dates are computed from scratch.
                    if(listaNaliczonychDatStat.Contains(rowWynik.DataStanu)) {
                        listaNaliczonychDatStat.Remove(rowWynik.DataStanu);

                        // The staleness check uses the XNagObEw symbol while the recompute uses
                        // sySlow.
                        if(!this.CzyNaliczenieJestAktualne(XKPConst.SymbolXNagObEw, rowWynik.DataStanu)) {
                            this.PrzeliczNaliczenieDzienne(sySlow, rowWynik.DataStanu);
                        }
                    }
                }

                // Dates left in the list had no archive record and get a fresh daily computation.
                foreach(DateTime nowaData in listaNaliczonychDatStat) {
                    this.NoweNaliczenieDzienne(sySlow, nowaData);
                }

                // The form receives the sorted array, and later calls the internal
                // PokazStatystykiPunktowe overload.
                FrmWarunkiPrezentacji frm = new FrmWarunkiPrezentacji(this.upr, this, sySlow);
                frm.PokazKryteriaPunktowe(datyNaliczenia, oknoRodzica);
            } else {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }

        /// <summary>
        /// Monthly rows of one person, filtered by contract type and the podstDodat flag, from the
        /// XNagObEw snapshot of the given month.
        /// </summary>
        public KPStZatrS[] DajWszystkoStanySrednieOsobaTypUmow(int nrEwid, char typUmowy, char podstDodat, RokMiesiac rokMiesiac) {

            int lpNaliczenia = DajLPNaliczeniaMiesieczne(rokMiesiac.Rok, rokMiesiac.Miesiac);
            // Recomputes the month first when it is missing or stale, so the returned rows reflect
            // current data.
            if (!CzyNaliczenieMiesieczneJestAktualne(XKPConst.SymbolXNagObEw, rokMiesiac)) {
                PrzeliczNaliczenieMiesieczne(XKPConst.SymbolXNagObEw, lpNaliczenia);
            }
            DataSet ds = new DataSet();
            KPStZatrS.DajWszystkoLpNaliczeniaNrEwid(XKPConst.SymbolXNagObEw, lpNaliczenia, nrEwid, typUmowy, podstDodat, ds);
            // Reads the first table the query filled and converts each row into a KPStZatrS
            // object.
            KPStZatrS[] wynik = ds.Tables[0].Rows.Cast<DataRow>().Select(r => KPStZatrS.DataRow2KPStZatrS(r)).ToArray();
            return wynik;
        }
        #endregion

        #region Metody prywatne operacji dziennych

        /// <summary>
        /// Pobiera dane z bazy do ds.
        /// </summary>
        /// <param name="ds">wyniki (wg zapytan bedzie występować DSDaneSumowanieDzienne.KPStZatrD albo DSDaneSumowanieDziennej.KPStZatrSoD)</param>
        /// <param name="kryteriumPodst">czynnik grupujący podstawowy (limituje wyniki tylko do osób z typ grupy)</param>
        /// <param name="dataStanu">dzień pomiaru</param>
        /// <param name="status">warunek do spełnienie przez Status zatrudnienia (""  P U T S)</param>
        /// <param name="nrDef"></param>
        /// <param name="uwzglednijUmowyCywilnoprawne"></param>
        private void DajDaneSumowaniaDzienne(DSDaneSumowanieDzienne ds, string kryteriumPodst, DateTime dataStanu, string status, int nrDef, bool uwzglednijUmowyCywilnoprawne) {
            // Loads the rows to be summed for one day. On an exception it rolls back a transaction
            // it owns, rethrows, and closes its own connection in finally.
            DostepBd baza = upr.DajDostepBd();
            baza.OtworzPolaczenie();
            bool isExternalTransaction = !baza.OtworzTransakcje();
            try {
                // Only the structure-model criterion needs segment data. For it, the segment stage
                // for nrDef is run first so that the rows read next include it.
                if (CzyKryteriumObslugujeModelSO(kryteriumPodst)) {
                    WykonajNaliczenieSODzienne(baza, upr, dataStanu, nrDef, XOkresy.DajOkresDlaDaty(dataStanu, true).okresO);
                    // Reads rows with segment data for the definition; the symbol is fixed to
                    // XNagObEw whatever the caller's dictionary.
                    KPStZatrD.DajWszystkoDoSumowania(ds, dataStanu, XKPConst.SymbolXNagObEw, status, nrDef, uwzglednijUmowyCywilnoprawne);
                } else {
                    // Without the structure criterion, rows are read without segment data and
                    // nrDef is ignored.
                    KPStZatrD.DajWszystkoDoSumowaniaBezSO(ds, dataStanu, XKPConst.SymbolXNagObEw, status, uwzglednijUmowyCywilnoprawne);
                }
            } catch {
                // Rollback happens only if this method opened the transaction; otherwise the
                // exception reaches the owner.
                if (!isExternalTransaction)
                    baza.ZamknijTransakcje(false);
                throw;
            } finally {
                if (!isExternalTransaction)
                    baza.ZamknijPolaczenie();
            }
        }//DajDaneSumowaniaDzienne

        /// <summary>
        /// Pobiera dane z bazy do ds.
        /// </summary>
        /// <param name="ds">wyniki (wg zapytan bedzie występować DSDaneSumowanieMiesieczne.KPStZatrS albo DSDaneSumowanieMiesiecznej.KPStZatrSoS)</param>
        /// <param name="kryteriumPodst">czynnik grupujący podstawowy (limituje wyniki tylko do osób z typ grupy)</param>
        /// <param name="lpNaliczenia">numer okresu rokiem*100+miesiac</param>
        /// <param name="status">warunek do spełnienie przez Status zatrudnienia (""  P U T S)</param>
        /// <param name="nrDef"></param>
        /// <param name="uwzglednijUmowyCywilnoprawne"></param>
        private void DajDaneSumowaniaMiesieczne(DSDaneSumowanieMiesieczne ds, string kryteriumPodst, int lpNaliczenia, string status, int nrDef, bool uwzglednijUmowyCywilnoprawne) {
            // Monthly counterpart of DajDaneSumowaniaDzienne with the same ownership rules and the
            // same model-dependent branch.
            DostepBd baza = upr.DajDostepBd();
            baza.OtworzPolaczenie();
            bool isExternalTransaction = !baza.OtworzTransakcje();
            try {
                if (CzyKryteriumObslugujeModelSO(kryteriumPodst)) {
                    // The segment recalculation here uses the company period of lpNaliczenia.
                    DajRokMiesiacNaliczenia(lpNaliczenia, out int rokNal, out int miesiacNal);
                    WykonajNaliczenieSOMiesieczne(baza, upr, lpNaliczenia, nrDef, DajOkresODlaStatystykMiesiecznych(rokNal, miesiacNal));
                    KPStZatrS.DajWszystkoDoSumowania(ds, lpNaliczenia, XKPConst.SymbolXNagObEw, status, nrDef, uwzglednijUmowyCywilnoprawne);
                } else {
                    KPStZatrS.DajWszystkoDoSumowaniaBezSO(ds, lpNaliczenia, XKPConst.SymbolXNagObEw, status, uwzglednijUmowyCywilnoprawne);
                }
            } catch {
                if (!isExternalTransaction)
                    baza.ZamknijTransakcje(false);
                throw;
            } finally {
                if (!isExternalTransaction)
                    baza.ZamknijPolaczenie();
            }
        }
        #endregion

        #region Sumowanie

        /// <summary>
        /// Maps one data row to the grouping key for a criterion code. The same code keys the
        /// description cache, so the key format must match what OpisStatystykCache expects.
        /// </summary>
        private string WyznaczKluczSumowania(string kryterium, DSPrzedzialWieku dsPrzedzialy, IDaneDoSumowania row) {
            string wynik = "";
            switch (kryterium) {
                // Structure model: groups by the row's LpPrez number as text.
                case Kryterium1Kod: {
                        wynik = row.LpPrez.ToString();
                        break;
                    }
                case Kryterium2Kod: {
                        wynik = row.TypUmowy;
                        break;
                    }
                // Age: key is "Od-Do" of the first matching range, for example age 30 with a range
                // 26 to 35 gives "26-35"; ages in no range give PrzedzialWiekuInny.
                case Kryterium3Kod: {
                        DSPrzedzialWieku.PrzedzialyWiekuRow przedzial = WyznaczPrzedzial(row.Wiek, dsPrzedzialy);
                        if (przedzial != null) {
                            wynik = String.Format("{0}-{1}", przedzial.Od, przedzial.Do);
                        } else {
                            wynik = PrzedzialWiekuInny;
                        }
                        break;
                    }
                case Kryterium4Kod: {
                        wynik = row.KodUmowy;
                        break;
                    }
                case Kryterium5Kod: {
                        wynik = row.KodZwoln;
                        break;
                    }
                case Kryterium6Kod: {
                        wynik = row.Zaklad;
                        break;
                    }
                case Kryterium7Kod: {
                        wynik = row.Komorka;
                        break;
                    }
                case Kryterium8Kod: {
                        wynik = row.StanowPr;
                        break;
                    }
                case Kryterium9Kod: {
                        wynik = row.RodzStanPr;
                        break;
                    }
                case Kryterium10Kod: {
                        wynik = row.SysWynagr;
                        break;
                    }
                case Kryterium11Kod: {
                        wynik = row.MiejsceWyplaty;
                        break;
                    }
                case Kryterium12Kod: {
                        wynik = row.KodZawiesz;
                        break;
                    }
                case Kryterium13Kod: {
                        wynik = row.KodInwal;
                        break;
                    }
                case Kryterium14Kod: {
                        wynik = row.KodWykszt;
                        break;
                    }
                case Kryterium15Kod: {
                        wynik = row.KodWyksztGUS;
                        break;
                    }
                case Kryterium16Kod: {
                        wynik = row.KodZawodu;
                        break;
                    }
                case Kryterium17Kod: {
                        wynik = row.KodZawoduGUS;
                        break;
                    }
                case Kryterium18Kod: {
                        wynik = row.StatusUmowy;
                        break;
                    }
                // Measurement date as yyyyMMdd. With equal-length keys, text order matches date
                // order, which PosortujKluczeDodatkowe relies on.
                case Kryterium19Kod: {
                        wynik = row.DataStanu.ToString("yyyyMMdd");
                        break;
                    }
                // Empty criterion: every row gets the same key, so no additional split is made.
                case KryteriumPusteKod: {
                        wynik = "";
                        break;
                    }
                // Any code outside the known set throws ArgumentException, so a new criterion
                // needs a case here before it can be offered.
                default: {
                        throw new ArgumentException("Niepoprawny kod kryterium do statystyk: " + kryterium);
                    }
            }
            return wynik;
        }

        /// <summary>
        /// Returns the first age range, in table order, with Od &lt;= wiek &lt;= Do, or null when
        /// none matches or the table is empty.
        /// </summary>
        internal DSPrzedzialWieku.PrzedzialyWiekuRow WyznaczPrzedzial(int wiek, DSPrzedzialWieku dsPrzedzialy) {
            foreach (DSPrzedzialWieku.PrzedzialyWiekuRow wiersz in dsPrzedzialy.PrzedzialyWieku) {
                // Both bounds are inclusive: with ranges 18-25 and 26-35, age 25 falls in the
                // first. Where ranges overlap, the earlier row wins.
                if (wiek >= wiersz.Od && wiek <= wiersz.Do) {
                    return wiersz;
                }
            }
            return null;
        }
        #endregion

        #region Metody pomocnycze

        /// <summary>
        /// The monthly snapshot number is year*100+month, for example 2024 and 3 give 202403.
        /// </summary>
        public static int DajLPNaliczeniaMiesieczne(RokMiesiac rokMiesiac) {
            return DajLPNaliczeniaMiesieczne(rokMiesiac.Rok, rokMiesiac.Miesiac);
        }

        /// <summary>
        /// Relies on miesiac being 1 to 12; a larger month would collide with another year's
        /// numbers.
        /// </summary>
        public static int DajLPNaliczeniaMiesieczne(int rok, int miesiac) {
            return rok * 100 + miesiac;
        }

        /// <summary>
        /// Inverse of DajLPNaliczeniaMiesieczne: 202403 % 100 is 3 and 202403 / 100 is 2024.
        /// </summary>
        public static void DajRokMiesiacNaliczenia(int lpNaliczenia, out int rok, out int miesiac) {
            miesiac = lpNaliczenia % 100;
            rok = lpNaliczenia / 100;
        }

        /// <summary>
        /// Returns the company period number containing the last day of the given month.
        /// </summary>
        private int DajOkresODlaStatystykMiesiecznych(int rok, int miesiac) {
            DateTime dataDo;
            int okresO;
            {
                DateTime dataOd = new DateTime(rok, miesiac, 1);
                // First day plus one month minus one day gives the month end, for example the 29th
                // for month 2 of a leap year, and the 30th for month 4.
                dataOd = dataOd.AddMonths(1);
                dataDo = dataOd.AddDays(-1);
                okresO = XOkresy.DajOkresDlaDaty(dataDo, true).okresO;
            }
            return okresO;
        }

        /// <summary>
        /// Wylicza etat jako decimal i praktycznie jako zaokrąglona wartość do precyzja miejsc po przecinku.
        /// </summary>
        /// <param name="etat">etat jako "numerator/denominator (ułamek)"></param>
        /// <param name="precyzja">ilość miejsc po przecinku</param>
        /// <returns></returns>
        private decimal DajEtatDec(string etat, int precyzja) {
            // Expects "NNN/DDD": three digits, a separator at index 3 that is skipped, and the
            // denominator from index 4, for example "001/002" gives 1 / 2.
            string numeratorStr = etat.Substring(0, 3);
            string denominatorStr = etat.Substring(4);
            decimal numerator = decimal.Parse(numeratorStr);
            decimal denominator = decimal.Parse(denominatorStr);
            // The division is rounded to precyzja places: "002/003" with 6 gives 0.666667. A zero
            // denominator throws DivideByZeroException, and a string that does not parse throws
            // FormatException.
            decimal wynik = numerator / denominator;
            wynik = Decimal.Round(wynik, precyzja);
            return wynik;
        }

        /// <summary>
        /// Adds one row to a group's counters. The O fields get mnoznik (persons or person-days)
        /// and the E fields get etat*mnoznik (working time).
        /// </summary>
        private void AktualizujStatystyke(StatystykiSuma statSuma, IDaneDoSumowania row, decimal etat, decimal mnoznik) {
            // Rows with Plec "K" or "k" feed the K fields; every other value, including empty,
            // feeds the M fields.
            if (row.Plec == "K" || row.Plec == "k") {
                // Only an exact 1.0 working time counts into the PZ fields; anything else, 0.5 or
                // 1.2 alike, goes to NZ. For example, etat 0.5 and mnoznik 1 add 1 to IloscOKNZ
                // and 0.5 to IloscEKNZ.
                if (etat == decimal.One) {
                    statSuma.IloscOKPZ += mnoznik;
                    statSuma.IloscEKPZ += etat * mnoznik;
                } else {
                    statSuma.IloscOKNZ += mnoznik;
                    statSuma.IloscEKNZ += etat * mnoznik;
                }
            } else {
                if (etat == decimal.One) {
                    statSuma.IloscOMPZ += mnoznik;
                    statSuma.IloscEMPZ += etat * mnoznik;
                } else {
                    statSuma.IloscOMNZ += mnoznik;
                    statSuma.IloscEMNZ += etat * mnoznik;
                }
            }
            // EmRen counts as set only when it is not null, not empty, not a single NUL character
            // and not whitespace only.
            if (!string.IsNullOrEmpty(row.EmRen) && row.EmRen != "\0" && row.EmRen.Trim() != "") {
                statSuma.IloscOER += mnoznik;
                statSuma.IloscEER += etat * mnoznik;
            }
            // Persons younger than 18 are counted in the Mlod fields as well as in their gender
            // and working-time fields.
            if (row.Wiek < 18) {
                statSuma.IloscOMlod += mnoznik;
                statSuma.IloscEMlod += etat * mnoznik;
            }
        }

        /// <summary>
        /// Flattens the nested dictionary into two related tables: one KluczePodst row per primary
        /// key, and one StatystykiSuma row per primary/additional pair. It then sorts both and
        /// fills the grand total.
        /// </summary>
        private DSStatystykiPrezentacja DajDataSetPrezentacji(Dictionary<string, Dictionary<string, StatystykiSuma>> statystyki, bool uzywanyModelStruktury) {
            DSStatystykiPrezentacja wynik = new DSStatystykiPrezentacja();
            foreach (Dictionary<string, StatystykiSuma> statDodaktowe in statystyki.Values) {
                foreach (StatystykiSuma statSuma in statDodaktowe.Values) {
                    // The primary row is created from the first sum met for that key, so its
                    // description and AdresPop come from that sum.
                    if (wynik.KluczePodst.FindByKluczPodst(statSuma.KluczPodst) == null) {
                        wynik.KluczePodst.AddKluczePodstRow(statSuma.KluczPodst, statSuma.OpisKluczPodst, statSuma.AdresPop, null);
                    }
                    DSStatystykiPrezentacja.KluczePodstRow rowKPodst = wynik.KluczePodst.FindByKluczPodst(statSuma.KluczPodst);

                    // Each sum row is attached to its primary row through rowKPodst; the sorting
                    // and point averaging below walk this relation.
                    wynik.StatystykiSuma.AddStatystykiSumaRow(
                        statSuma.IloscEMlod, statSuma.IloscEER, statSuma.IloscEMNZ, statSuma.IloscEKNZ,
                        statSuma.IloscEMPZ, statSuma.IloscEKPZ, statSuma.IloscOMlod, statSuma.IloscOER,
                        statSuma.IloscOMNZ, statSuma.IloscOKNZ, statSuma.IloscOMPZ, statSuma.IloscOKPZ,
                        statSuma.KluczDod, rowKPodst, statSuma.OpisKluczPodst,
                        statSuma.OpisKluczDod, null);
                }
            }
            // Primary sorting must run first, because the additional sort key is built from
            // KluczPodstSort.
            PosortujKluczePodstwowe(wynik);
            PosortujKluczeDodatkowe(wynik);
            WyliczSumeOgolna(wynik, uzywanyModelStruktury);
            return wynik;
        }

        /// <summary>
        /// Builds KluczPodstSort by left-padding keys to the longest key's length and sorts the
        /// default view on it; the rows themselves keep their order.
        /// </summary>
        private void PosortujKluczePodstwowe(DSStatystykiPrezentacja statystyki) {
            int maksymalnaDlugoscKluczaPodst = 0;
            foreach (DSStatystykiPrezentacja.KluczePodstRow rowKPodst in statystyki.KluczePodst.Rows) {
                int dlugoscTegoKluczaPodst = rowKPodst.KluczPodst.Length;
                if (dlugoscTegoKluczaPodst > maksymalnaDlugoscKluczaPodst) {
                    maksymalnaDlugoscKluczaPodst = dlugoscTegoKluczaPodst;
                }
            }
            foreach (DSStatystykiPrezentacja.KluczePodstRow rowKPodst in statystyki.KluczePodst) {
                string lewo = rowKPodst.KluczPodst;
                // Padding makes numeric keys sort by value: "9" and "10" become " 9" and "10", and
                // a space sorts before digits.
                rowKPodst.KluczPodstSort = lewo.PadLeft(maksymalnaDlugoscKluczaPodst, ' ');
            }
            // Only DefaultView is sorted, so consumers must read through the view to see the
            // order.
            statystyki.KluczePodst.DefaultView.Sort = "[" + statystyki.KluczePodst.KluczPodstSortColumn.ColumnName + "] asc";
        }

        /// <summary>
        /// Builds KluczDodSort as the parent's padded primary key followed by the padded additional
        /// key, so the view groups rows by primary key first.
        /// </summary>
        private void PosortujKluczeDodatkowe(DSStatystykiPrezentacja statystyki) {
            int maksymalnaDlugoscKluczaDod = 0;
            foreach (DSStatystykiPrezentacja.StatystykiSumaRow rowKPodst in statystyki.StatystykiSuma.Rows) {
                int dlugoscTegoKluczaPodst = rowKPodst.KluczDod.Length;
                if (dlugoscTegoKluczaPodst > maksymalnaDlugoscKluczaDod) {
                    maksymalnaDlugoscKluczaDod = dlugoscTegoKluczaPodst;
                }
            }
            foreach (DSStatystykiPrezentacja.StatystykiSumaRow rowSuma in statystyki.StatystykiSuma) {
                string lewo = rowSuma.KluczDod;
                // Reads the parent row through the relation, so every sum row needs a KluczePodst
                // parent, which DajDataSetPrezentacji guarantees.
                rowSuma.KluczDodSort = rowSuma.KluczePodstRow.KluczPodstSort + lewo.PadLeft(maksymalnaDlugoscKluczaDod, ' ');
            }
            statystyki.StatystykiSuma.DefaultView.Sort = "[" + statystyki.StatystykiSuma.KluczDodSortColumn.ColumnName + "] asc";
        }

        /// <summary>
        /// Returns the first value in the dictionary's enumeration order, or null for an empty
        /// dictionary.
        /// </summary>
        private StatystykiSuma DajPierwszaWartosc(Dictionary<string, StatystykiSuma> stat) {
            IEnumerator<StatystykiSuma> wyn = stat.Values.GetEnumerator();
            if (wyn.MoveNext()) {
                return wyn.Current;
            } else {
                return null;
            }
        }

        /// <summary>
        /// Wyliczane wartości etatu są na dzień (uśrednione po czasie trwania statystyki).
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="uzywanyModelStruktury"></param>
        private void DostosujDataSetPrezentacjiPunktowe(DSStatystykiPrezentacja ds, bool uzywanyModelStruktury) {
            // Turns point snapshots into an average per primary key: each primary row's sums
            // become a weighted mean over its sum rows, one row per measurement date.
            DSStatystykiPrezentacja.KluczePodstDataTable t = ds.KluczePodst;
            // we need to clear any readonly computed columns
            // otherwise we can not set their values to specific values

            t.SumaIloscEERColumn.Expression = null;
            t.SumaIloscEERColumn.ReadOnly = false;

            t.SumaIloscEKNZColumn.Expression = null;
            t.SumaIloscEKNZColumn.ReadOnly = false;

            t.SumaIloscEKPZColumn.Expression = null;
            t.SumaIloscEKPZColumn.ReadOnly = false;

            t.SumaIloscEMlodColumn.Expression = null;
            t.SumaIloscEMlodColumn.ReadOnly = false;

            t.SumaIloscEMNZColumn.Expression = null;
            t.SumaIloscEMNZColumn.ReadOnly = false;

            t.SumaIloscEMPZColumn.Expression = null;
            t.SumaIloscEMPZColumn.ReadOnly = false;

            t.SumaIloscEOKColumn.Expression = null;
            t.SumaIloscEOKColumn.ReadOnly = false;

            t.SumaIloscEOMColumn.Expression = null;
            t.SumaIloscEOMColumn.ReadOnly = false;

            t.SumaIloscEONZColumn.Expression = null;
            t.SumaIloscEONZColumn.ReadOnly = false;

            t.SumaIloscEOPZColumn.Expression = null;
            t.SumaIloscEOPZColumn.ReadOnly = false;

            t.SumaIloscOERColumn.Expression = null;
            t.SumaIloscOERColumn.ReadOnly = false;

            t.SumaIloscOKNZColumn.Expression = null;
            t.SumaIloscOKNZColumn.ReadOnly = false;

            t.SumaIloscOKPZColumn.Expression = null;
            t.SumaIloscOKPZColumn.ReadOnly = false;

            t.SumaIloscOMlodColumn.Expression = null;
            t.SumaIloscOMlodColumn.ReadOnly = false;

            t.SumaIloscOMNZColumn.Expression = null;
            t.SumaIloscOMNZColumn.ReadOnly = false;

            t.SumaIloscOMPZColumn.Expression = null;
            t.SumaIloscOMPZColumn.ReadOnly = false;

            t.SumaIloscOOKColumn.Expression = null;
            t.SumaIloscOOKColumn.ReadOnly = false;

            t.SumaIloscOOMColumn.Expression = null;
            t.SumaIloscOOMColumn.ReadOnly = false;

            t.SumaIloscOONZColumn.Expression = null;
            t.SumaIloscOONZColumn.ReadOnly = false;

            t.SumaIloscOOPZColumn.Expression = null;
            t.SumaIloscOOPZColumn.ReadOnly = false;
            // For each primary key, the sum rows are taken in GetStatystykiSumaRows order, and the
            // weights go by position in that order.
            foreach (DSStatystykiPrezentacja.KluczePodstRow rowKPodst in ds.KluczePodst) {
                DSStatystykiPrezentacja.StatystykiSumaRow[] rows = rowKPodst.GetStatystykiSumaRows();
                int licznik = 0;
                int dlugoscTablicy = rows.Length - 1;
                decimal wspMnoznika = decimal.One;
                foreach (DSStatystykiPrezentacja.StatystykiSumaRow rowSuma in rows) {
                    // The first and last rows get weight 0.5 and the rest 1, a trapezoid rule with
                    // equal steps: values 10, 12, 14 give 5 + 12 + 7 = 24.
                    if (licznik == 0 || licznik == dlugoscTablicy) {
                        wspMnoznika = 0.5m;
                    } else {
                        wspMnoznika = decimal.One;
                    }
                    rowKPodst.SumaIloscEER += wspMnoznika * rowSuma.IloscEER;
                    rowKPodst.SumaIloscEKNZ += wspMnoznika * rowSuma.IloscEKNZ;
                    rowKPodst.SumaIloscEKPZ += wspMnoznika * rowSuma.IloscEKPZ;
                    rowKPodst.SumaIloscEMlod += wspMnoznika * rowSuma.IloscEMlod;
                    rowKPodst.SumaIloscEMNZ += wspMnoznika * rowSuma.IloscEMNZ;
                    rowKPodst.SumaIloscEMPZ += wspMnoznika * rowSuma.IloscEMPZ;
                    rowKPodst.SumaIloscEOK += wspMnoznika * rowSuma.IloscEOK;
                    rowKPodst.SumaIloscEOM += wspMnoznika * rowSuma.IloscEOM;
                    rowKPodst.SumaIloscEONZ += wspMnoznika * rowSuma.IloscEONZ;
                    rowKPodst.SumaIloscEOPZ += wspMnoznika * rowSuma.IloscEOPZ;
                    rowKPodst.SumaIloscOER += wspMnoznika * rowSuma.IloscOER;
                    rowKPodst.SumaIloscOKNZ += wspMnoznika * rowSuma.IloscOKNZ;
                    rowKPodst.SumaIloscOKPZ += wspMnoznika * rowSuma.IloscOKPZ;
                    rowKPodst.SumaIloscOMlod += wspMnoznika * rowSuma.IloscOMlod;
                    rowKPodst.SumaIloscOMNZ += wspMnoznika * rowSuma.IloscOMNZ;
                    rowKPodst.SumaIloscOMPZ += wspMnoznika * rowSuma.IloscOMPZ;
                    rowKPodst.SumaIloscOOK += wspMnoznika * rowSuma.IloscOOK;
                    rowKPodst.SumaIloscOOM += wspMnoznika * rowSuma.IloscOOM;
                    rowKPodst.SumaIloscOONZ += wspMnoznika * rowSuma.IloscOONZ;
                    rowKPodst.SumaIloscOOPZ += wspMnoznika * rowSuma.IloscOOPZ;
                    licznik++;
                }
               
                // The weighted sum is divided by the number of intervals (rows minus one): 24 / 2
                // = 12 above. Two points 10 and 14 give 12 / 1 = 12. Intervals count equally
                // whatever the number of days between dates.
                decimal dzielnik = Convert.ToDecimal(rows.Length - 1);

                rowKPodst.SumaIloscEER /= dzielnik;
                rowKPodst.SumaIloscEKNZ /= dzielnik;
                rowKPodst.SumaIloscEKPZ /= dzielnik;
                rowKPodst.SumaIloscEMlod /= dzielnik;
                rowKPodst.SumaIloscEMNZ /= dzielnik;
                rowKPodst.SumaIloscEMPZ /= dzielnik;
                rowKPodst.SumaIloscEOK /= dzielnik;
                rowKPodst.SumaIloscEOM /= dzielnik;
                rowKPodst.SumaIloscEONZ /= dzielnik;
                rowKPodst.SumaIloscEOPZ /= dzielnik;
                rowKPodst.SumaIloscOER /= dzielnik;
                rowKPodst.SumaIloscOKNZ /= dzielnik;
                rowKPodst.SumaIloscOKPZ /= dzielnik;
                rowKPodst.SumaIloscOMlod /= dzielnik;
                rowKPodst.SumaIloscOMNZ /= dzielnik;
                rowKPodst.SumaIloscOMPZ /= dzielnik;
                rowKPodst.SumaIloscOOK /= dzielnik;
                rowKPodst.SumaIloscOOM /= dzielnik;
                rowKPodst.SumaIloscOONZ /= dzielnik;
                rowKPodst.SumaIloscOOPZ /= dzielnik;

            }
            // The grand total is rebuilt from the averaged primary rows.
            WyliczSumeOgolna(ds, uzywanyModelStruktury);
        }

        /// <summary>
        /// Drops leading and trailing dates whose period lacks the structure model nrDef; dates
        /// inside the range are kept even without it.
        /// </summary>
        private DateTime[] FiltrujDatyBezModeluSO(DateTime[] datyNaliczenia, int nrDef) {
            bool[] maDef = new bool[datyNaliczenia.Length];
            XOkresy okr = null;
            bool def = false;
            for (int i = 0; i < datyNaliczenia.Length; i++) {
                DateTime d = datyNaliczenia[i];
                // The period is looked up again only when the date leaves the last one, so
                // consecutive dates in one period share a single existence check.
                if ((okr == null) || (okr.dataOd > d || okr.dataDo < d)) {
                    okr = XOkresy.DajOkresDlaDaty(d, true);
                    def = XSOUser.CzyIstnieje(okr.okresO, nrDef, XKPConst.SymbolModulu);
                }
                maDef[i] = def;
            }
            // Szukamy fragmentu z wartościami true
            int poczatek = 0;
            // Example: flags false, true, false, true, false give poczatek 1 and koniec 4, so
            // dates 1 to 3 are returned, the middle one included.
            while (poczatek < maDef.Length && maDef[poczatek] == false)
                poczatek++;
            int koniec = maDef.Length;
            while (koniec > 0 && maDef[koniec - 1] == false)
                koniec--;

            // When no date has the model, poczatek ends at Length and koniec at 0. The result is
            // then an empty array.
            DateTime[] wynik = new DateTime[Math.Max(0, koniec - poczatek)];
            // Copies the kept slice while preserving the input order.
            for (int i = poczatek; i < koniec; i++) {
                wynik[i - poczatek] = datyNaliczenia[i];
            }
            return wynik;
        }


        /// <summary>
        /// Pobiera z bazy dane naliczeń dziennych (archiwalne podsumowania)
        /// </summary>
        /// <param name="ds"></param>
        internal void DajNaliczeniaDzienne(DSKPStArchD ds, string sySlow) {
            // Loads all daily archive records of the current company period after clearing the
            // table; the sySlow argument does not filter here.
            ds.KPStArchD.Clear();
            int okresO = CntrlXOkresy.okresFirmy.okresO;
            KPStArchD.DajWszystkoOkresO(ds, okresO);
        }

        /// <summary>
        /// Pobiera z bazy dane naliczeń średnich (archiwalne podsumowania)
        /// </summary>
        /// <param name="ds"></param>
        internal void DajNaliczeniaSrednie(DSKPStArchS ds, string sySlow) {
            ds.KPStArchS.Clear();
            int okresO = CntrlXOkresy.okresFirmy.okresO;
            KPStArchS.DajWszystkoOkresO(ds, okresO);
        }

        /// <summary>
        /// The three DajStatusOsob* methods fill the same four employment statuses; the forms pick
        /// one for each statistic type.
        /// </summary>
        internal void DajStatusOsobDzienne(DSKluczWartosc ds) {
            ds.Clear();
            ds.KluczWartosc.AddKluczWartoscRow(StatusZatrudnPracownikOpis, StatusZatrudnPracownikKod);
            ds.KluczWartosc.AddKluczWartoscRow(StatusZatrudnUczenOpis, StatusZatrudnUczenKod);
            ds.KluczWartosc.AddKluczWartoscRow(StatusZatrudnTymczasowyOpis, StatusZatrudnTymczasowyKod);
            ds.KluczWartosc.AddKluczWartoscRow(StatusZatrudnStazystaOpis, StatusZatrudnStazystaKod);
        }

        internal void DajStatusOsobMiesieczne(DSKluczWartosc ds) {
            ds.Clear();
            ds.KluczWartosc.AddKluczWartoscRow(StatusZatrudnPracownikOpis, StatusZatrudnPracownikKod);
            ds.KluczWartosc.AddKluczWartoscRow(StatusZatrudnUczenOpis, StatusZatrudnUczenKod);
            ds.KluczWartosc.AddKluczWartoscRow(StatusZatrudnTymczasowyOpis, StatusZatrudnTymczasowyKod);
            ds.KluczWartosc.AddKluczWartoscRow(StatusZatrudnStazystaOpis, StatusZatrudnStazystaKod);
        }

        internal void DajStatusOsobPunktowe(DSKluczWartosc ds) {
            ds.Clear();
            ds.KluczWartosc.AddKluczWartoscRow(StatusZatrudnPracownikOpis, StatusZatrudnPracownikKod);
            ds.KluczWartosc.AddKluczWartoscRow(StatusZatrudnUczenOpis, StatusZatrudnUczenKod);
            ds.KluczWartosc.AddKluczWartoscRow(StatusZatrudnTymczasowyOpis, StatusZatrudnTymczasowyKod);
            ds.KluczWartosc.AddKluczWartoscRow(StatusZatrudnStazystaOpis, StatusZatrudnStazystaKod);
        }

        /// <summary>
        /// Daily and point statistics offer persons and working time as units.
        /// </summary>
        internal void DajJednostkiSumowaniaDzienne(DSKluczWartosc ds) {
            ds.Clear();
            ds.KluczWartosc.AddKluczWartoscRow(JednostkaOsobyOpis, JendostkaOsobyKod);
            ds.KluczWartosc.AddKluczWartoscRow(JednostkaEtatyOpis, JednostkaEtatyKod);
        }

        /// <summary>
        /// Monthly statistics offer working time as the only unit.
        /// </summary>
        internal void DajJednostkiSumowaniaMiesieczne(DSKluczWartosc ds) {
            ds.Clear();
            ds.KluczWartosc.AddKluczWartoscRow(JednostkaEtatyOpis, JednostkaEtatyKod);
        }

        internal void DajJednostkiSumowaniaPunktowe(DSKluczWartosc ds) {
            ds.Clear();
            ds.KluczWartosc.AddKluczWartoscRow(JednostkaOsobyOpis, JendostkaOsobyKod);
            ds.KluczWartosc.AddKluczWartoscRow(JednostkaEtatyOpis, JednostkaEtatyKod);
        }

        /// <summary>
        /// Primary criteria 1 to 18 are offered for daily, monthly and point statistics alike.
        /// </summary>
        internal void DajKryteriaPodstawoweDzienne(DSKluczWartosc ds) {
            ds.Clear();
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium1Opis, Kryterium1Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium2Opis, Kryterium2Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium3Opis, Kryterium3Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium4Opis, Kryterium4Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium5Opis, Kryterium5Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium6Opis, Kryterium6Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium7Opis, Kryterium7Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium8Opis, Kryterium8Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium9Opis, Kryterium9Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium10Opis, Kryterium10Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium11Opis, Kryterium11Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium12Opis, Kryterium12Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium13Opis, Kryterium13Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium14Opis, Kryterium14Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium15Opis, Kryterium15Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium16Opis, Kryterium16Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium17Opis, Kryterium17Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium18Opis, Kryterium18Kod);
        }

        internal void DajKryteriaPodstawoweMiesieczne(DSKluczWartosc ds) {
            ds.Clear();
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium1Opis, Kryterium1Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium2Opis, Kryterium2Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium3Opis, Kryterium3Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium4Opis, Kryterium4Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium5Opis, Kryterium5Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium6Opis, Kryterium6Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium7Opis, Kryterium7Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium8Opis, Kryterium8Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium9Opis, Kryterium9Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium10Opis, Kryterium10Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium11Opis, Kryterium11Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium12Opis, Kryterium12Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium13Opis, Kryterium13Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium14Opis, Kryterium14Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium15Opis, Kryterium15Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium16Opis, Kryterium16Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium17Opis, Kryterium17Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium18Opis, Kryterium18Kod);
        }

        internal void DajKryteriaPodstawowePunktowe(DSKluczWartosc ds) {
            ds.Clear();
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium1Opis, Kryterium1Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium2Opis, Kryterium2Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium3Opis, Kryterium3Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium4Opis, Kryterium4Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium5Opis, Kryterium5Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium6Opis, Kryterium6Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium7Opis, Kryterium7Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium8Opis, Kryterium8Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium9Opis, Kryterium9Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium10Opis, Kryterium10Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium11Opis, Kryterium11Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium12Opis, Kryterium12Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium13Opis, Kryterium13Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium14Opis, Kryterium14Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium15Opis, Kryterium15Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium16Opis, Kryterium16Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium17Opis, Kryterium17Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium18Opis, Kryterium18Kod);
        }

        /// <summary>
        /// Additional criteria start with the empty one and leave out the structure model, so
        /// segment grouping is available only as the primary criterion.
        /// </summary>
        internal void DajKryteriaDodatkoweDzienne(DSKluczWartosc ds) {
            ds.Clear();
            ds.KluczWartosc.AddKluczWartoscRow(KryteriumPusteOpis, KryteriumPusteKod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium2Opis, Kryterium2Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium3Opis, Kryterium3Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium4Opis, Kryterium4Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium5Opis, Kryterium5Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium6Opis, Kryterium6Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium7Opis, Kryterium7Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium8Opis, Kryterium8Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium9Opis, Kryterium9Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium10Opis, Kryterium10Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium11Opis, Kryterium11Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium12Opis, Kryterium12Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium13Opis, Kryterium13Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium14Opis, Kryterium14Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium15Opis, Kryterium15Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium16Opis, Kryterium16Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium17Opis, Kryterium17Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium18Opis, Kryterium18Kod);
        }

        internal void DajKryteriaDodatkoweMiesieczne(DSKluczWartosc ds) {
            ds.Clear();
            ds.KluczWartosc.AddKluczWartoscRow(KryteriumPusteOpis, KryteriumPusteKod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium2Opis, Kryterium2Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium3Opis, Kryterium3Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium4Opis, Kryterium4Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium5Opis, Kryterium5Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium6Opis, Kryterium6Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium7Opis, Kryterium7Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium8Opis, Kryterium8Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium9Opis, Kryterium9Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium10Opis, Kryterium10Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium11Opis, Kryterium11Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium12Opis, Kryterium12Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium13Opis, Kryterium13Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium14Opis, Kryterium14Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium15Opis, Kryterium15Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium16Opis, Kryterium16Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium17Opis, Kryterium17Kod);
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium18Opis, Kryterium18Kod);
        }

        /// <summary>
        /// The additional criterion for point statistics is the measurement date, which gives one
        /// sum row per date for the averaging step.
        /// </summary>
        internal void DajKryteriaDodatkowePunktowe(DSKluczWartosc ds) {
            ds.Clear();
            ds.KluczWartosc.AddKluczWartoscRow(Kryterium19Opis, Kryterium19Kod);
        }

        /// <summary>
        /// Only the structure-model code needs segment data and a model number.
        /// </summary>
        internal bool CzyKryteriumObslugujeModelSO(string kryteriumKod) {
            return kryteriumKod == Kryterium1Kod;
        }

        /// <summary>
        /// Fills ds with this module's structure models for the current company period.
        /// </summary>
        internal void DajModeleSO(DataSet ds) {
            CntrlXSOUser c = new CntrlXSOUser(upr);
            c.DajModeleModulu(ds, CntrlXOkresy.okresFirmy.okresO, XKPConst.SymbolModulu);
        }

        /// <summary>
        /// Collects models from every period touched by the dates into ds, one row per NrDef. Rows
        /// already in ds also block duplicates.
        /// </summary>
        internal void DajModeleSO(DSXSOUserMod ds, DateTime[] datyNaliczenia) {
            CntrlXSOUser c = new CntrlXSOUser(upr);
            XOkresy okr = null;
            // zbieramy unikalne modele SO (bez powtórek)
            DSXSOUserMod tmpDS = new DSXSOUserMod(); // do czytania z bazy
            // Walks dates from last to first; for a NrDef present in several periods, the row from
            // the period reached first in this walk is kept.
            for (int i = datyNaliczenia.Length - 1; i >= 0; i--) {
                DateTime d = datyNaliczenia[i];
                if ((okr == null) || (okr.dataOd > d || okr.dataDo < d)) {
                    okr = XOkresy.DajOkresDlaDaty(d, true);
                    tmpDS.Clear();
                    c.DajModeleModulu(tmpDS, okr.okresO, XKPConst.SymbolModulu);
                    foreach (DSXSOUserMod.XSOUserRow pracRow in tmpDS.XSOUser) {
                        bool addRow = true;
                        // Linear search for an existing NrDef; a match means the row is skipped.
                        foreach (DSXSOUserMod.XSOUserRow wierszUnikalne in ds.XSOUser) {
                            if (wierszUnikalne.NrDef == pracRow.NrDef) {
                                addRow = false;
                                break;
                            }
                        }
                        if (addRow) {
                            ds.XSOUser.AddXSOUserRow(pracRow.OkresO, pracRow.NrDef, pracRow.TypModulUser, pracRow.SymbolModulu,
                                                         pracRow.Oper, pracRow.DataCzas, pracRow.SymbolModZal, pracRow.NzDefSO,
                                                         pracRow.Status, pracRow.TypSlownie, pracRow.StatusSlownie);
                        }
                    }
                }
            }//for each    
        }

        /// <summary>
        /// Opens the model search for the module, including working models, and returns the user's
        /// choice.
        /// </summary>
        internal XSOUser WyszukajModelSO(IWin32Window oknoRodzica) {
            CntrlXSOUser c = new CntrlXSOUser(upr);
            XSOUser r = c.SzukajTakzeRobocze(XKPConst.SymbolModulu, oknoRodzica);
            return r;
        }

        /// <summary>
        /// True when nrDef is among the segment-bearing definitions of the current company period,
        /// for the same symbol set used when computing snapshots.
        /// </summary>
        internal bool CzyModelWlasciwyDoStatystyk(int nrDef) {
            string[] innenslowniki = new string[] {XKPConst.SymbolXZaklad, XKPConst.SymbolSlKOrg, XKPConst.SymbolSlStPr, XKPConst.SymbolSlSysPl}.Union(XNagObEw.DajSySlowDowolnyWyborOsob()).Distinct().ToArray();
            int[] deflist = CntrlXSOWykaz.DajUchwyt(upr).DajNumeryDefinicjiDlaModeliZSegmentami(XKPConst.SymbolModulu, CntrlXOkresy.okresFirmy.okresO, innenslowniki);
            foreach (int i in deflist) {
                if (i == nrDef)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when nrDef is a segment-bearing definition in the period of at least one date; an
        /// empty array returns false.
        /// </summary>
        internal bool CzyModelWlasciwyDoStatystyk(int nrDef, DateTime[] datyNaliczenia) {
            XOkresy okr = null;
            foreach (DateTime d in datyNaliczenia) {
                if ((okr == null) || (okr.dataOd > d || okr.dataDo < d)) {
                    okr = XOkresy.DajOkresDlaDaty(d, true);
                }
                // The symbol set and definition list are fetched again for every date, even within
                // one period.
                string[] innenslowniki = new string[] {XKPConst.SymbolXZaklad, XKPConst.SymbolSlKOrg, XKPConst.SymbolSlStPr, XKPConst.SymbolSlSysPl}.Union(XNagObEw.DajSySlowDowolnyWyborOsob()).Distinct().ToArray();
                int[] deflist = CntrlXSOWykaz.DajUchwyt(upr).DajNumeryDefinicjiDlaModeliZSegmentami(XKPConst.SymbolModulu, okr.okresO, innenslowniki);
                foreach (int i in deflist) {
                    if (i == nrDef)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Age ranges are needed only for the age criterion.
        /// </summary>
        internal bool CzyWczytacPrzedzialyLat(string kryteriumKod) {
            return kryteriumKod == Kryterium3Kod;
        }

        /// <summary>
        /// Overloads default nrDef to -1 (no model) and create a new description cache per call.
        /// </summary>
        internal Dictionary<string, Dictionary<string, StatystykiSuma>> SumujStatystykiDzienne(DateTime dataStanu, string kryteriumPodst, string kryteriumDod, string status, DSPrzedzialWieku dsPrzedzialy) {
            return SumujStatystykiDzienne(dataStanu, kryteriumPodst, kryteriumDod, status, dsPrzedzialy, -1);
        }

        /// <summary>
        /// The point path passes its own shared cache instead, to reuse descriptions across dates.
        /// </summary>
        internal Dictionary<string, Dictionary<string, StatystykiSuma>> SumujStatystykiDzienne(DateTime dataStanu, string kryteriumPodst, string kryteriumDod, string status, DSPrzedzialWieku dsPrzedzialy, int nrDef) {
            return SumujStatystykiDzienne(dataStanu, kryteriumPodst, kryteriumDod, status, dsPrzedzialy, nrDef, new OpisStatystykCache(this, upr));
        }

        /// <summary>
        /// Groups one day's rows by both criteria and sums them. Each row counts once with its
        /// stored decimal working time.
        /// </summary>
        internal Dictionary<string, Dictionary<string, StatystykiSuma>> SumujStatystykiDzienne(DateTime dataStanu, string kryteriumPodst, string kryteriumDod, string status, DSPrzedzialWieku dsPrzedzialy, int nrDef, OpisStatystykCache opisCache) {
            DSDaneSumowanieDzienne ds = new DSDaneSumowanieDzienne();
            bool uwzgledniajUmChywilna = false;
            // Civil-law contracts are loaded only when the contract-type criterion is chosen as
            // primary or additional.
            if (kryteriumPodst == Kryterium2Kod || kryteriumDod == Kryterium2Kod) {
                uwzgledniajUmChywilna = true;
            }
            DajDaneSumowaniaDzienne(ds, kryteriumPodst, dataStanu, status, nrDef, uwzgledniajUmChywilna);

            Dictionary<string, Dictionary<string, StatystykiSuma>> wyniki = new Dictionary<string, Dictionary<string, StatystykiSuma>>();
            // The groups are built from the KPStZatrD table, whichever query variant filled it.
            foreach (DSDaneSumowanieDzienne.KPStZatrDRow row in ds.KPStZatrD) {
                string kluczPodstawowy = WyznaczKluczSumowania(kryteriumPodst, dsPrzedzialy, row);
                string kluczDodatkowy = WyznaczKluczSumowania(kryteriumDod, dsPrzedzialy, row);
                if (!wyniki.ContainsKey(kluczPodstawowy)) {
                    wyniki.Add(kluczPodstawowy, new Dictionary<string, StatystykiSuma>());
                }
                Dictionary<string, StatystykiSuma> statDodaktowe = wyniki[kluczPodstawowy];
                // A new group takes AdresPop and descriptions from the first row that creates it.
                if (!statDodaktowe.ContainsKey(kluczDodatkowy)) {
                    StatystykiSuma s = new StatystykiSuma();
                    s.AdresPop = row.AdresPop;
                    s.KluczPodst = kluczPodstawowy;
                    s.KluczDod = kluczDodatkowy;
                    s.OpisKluczPodst = opisCache.DajOpis(kryteriumPodst, kluczPodstawowy, dsPrzedzialy, nrDef, row);
                    s.OpisKluczDod = opisCache.DajOpis(kryteriumDod, kluczDodatkowy, dsPrzedzialy, nrDef, row);
                    statDodaktowe.Add(kluczDodatkowy, s);
                }

                StatystykiSuma statSuma = statDodaktowe[kluczDodatkowy];
                // Multiplier 1: each row adds one person and its working time.
                AktualizujStatystyke(statSuma, row, row.EtatDec, decimal.One);
            }
            return wyniki;
        }

        /// <summary>
        /// Overload without a model passes -1 as nrDef.
        /// </summary>
        internal Dictionary<string, Dictionary<string, StatystykiSuma>> SumujStatystykiMiesieczne(int lpNaliczenia, 
                                                                                                  string kryteriumPodst, 
                                                                                                  string kryteriumDod, 
                                                                                                  string status, 
                                                                                                  DSPrzedzialWieku dsPrzedzialy)
        {
            return SumujStatystykiMiesieczne(lpNaliczenia, kryteriumPodst, kryteriumDod, status, dsPrzedzialy, -1);
        }

        internal Dictionary<string, Dictionary<string, StatystykiSuma>> SumujStatystykiMiesieczne(int lpNaliczenia,
                                                                                                  string kryteriumPodst,
                                                                                                  string kryteriumDod,
                                                                                                  string status,
                                                                                                  DSPrzedzialWieku dsPrzedzialy,
                                                                                                  int nrDef) {
            // Monthly grouping works as in the daily path, but weights each row by days and
            // divides by the month's length.
            OpisStatystykCache opisCache = new OpisStatystykCache(this, upr);
            DSDaneSumowanieMiesieczne ds = new DSDaneSumowanieMiesieczne();
            bool uwzgledniajUmChywilna = false;
            // As in the daily path, civil-law contracts are included only with the contract-type
            // criterion.
            if (kryteriumPodst == Kryterium2Kod || kryteriumDod == Kryterium2Kod) {
                uwzgledniajUmChywilna = true;
            }
            DajDaneSumowaniaMiesieczne(ds, kryteriumPodst, lpNaliczenia, status, nrDef, uwzgledniajUmChywilna);

            Dictionary<string, Dictionary<string, StatystykiSuma>> wyniki = new Dictionary<string, Dictionary<string, StatystykiSuma>>();
            foreach (DSDaneSumowanieMiesieczne.KPStZatrSRow row in ds.KPStZatrS) {
                string kluczPodstawowy = WyznaczKluczSumowania(kryteriumPodst, dsPrzedzialy, row);
                string kluczDodatkowy = WyznaczKluczSumowania(kryteriumDod, dsPrzedzialy, row);
                if (!wyniki.ContainsKey(kluczPodstawowy)) {
                    wyniki.Add(kluczPodstawowy, new Dictionary<string, StatystykiSuma>());
                }
                Dictionary<string, StatystykiSuma> statDodaktowe = wyniki[kluczPodstawowy];
                if (!statDodaktowe.ContainsKey(kluczDodatkowy)) {
                    StatystykiSuma s = new StatystykiSuma();
                    s.AdresPop = row.AdresPop;
                    s.KluczPodst = kluczPodstawowy;
                    s.KluczDod = kluczDodatkowy;
                    s.OpisKluczPodst = opisCache.DajOpis(kryteriumPodst, kluczPodstawowy, dsPrzedzialy, nrDef, row);
                    s.OpisKluczDod = opisCache.DajOpis(kryteriumDod, kluczDodatkowy, dsPrzedzialy, nrDef, row);
                    statDodaktowe.Add(kluczDodatkowy, s);
                }
                StatystykiSuma statSuma = statDodaktowe[kluczDodatkowy];
                // Monthly rows store working time as text; it is parsed to six decimals.
                decimal etat = DajEtatDec(row.Etat, PrecyzjaStatystyk);
                // The multiplier is the row's DniEtatoPrac, so counters first hold person-days and
                // working-time-days.
                AktualizujStatystyke(statSuma, row, etat, row.DniEtatoPrac);
            }
            DajRokMiesiacNaliczenia(lpNaliczenia, out  int rok, out int miesiac);
            Calendar kalendarz = CultureInfo.CurrentCulture.Calendar;
            // Day count from the current culture's calendar, for example 30 for month 4.
            decimal daysInMonth = Convert.ToDecimal(kalendarz.GetDaysInMonth(rok, miesiac));
            foreach (Dictionary<string, StatystykiSuma> statDodaktowe in wyniki.Values) {
                foreach (StatystykiSuma statSuma in statDodaktowe.Values) {
                    // Dividing by the day count gives average persons and working time: 15 days at
                    // 0.5 in a 30-day month give O 15 / 30 = 0.5 and E 7.5 / 30 = 0.25, rounded to
                    // six places.
                    statSuma.IloscEER = Math.Round(statSuma.IloscEER / daysInMonth, 6);
                    statSuma.IloscEKNZ = Math.Round(statSuma.IloscEKNZ / daysInMonth, 6);
                    statSuma.IloscEKPZ = Math.Round(statSuma.IloscEKPZ / daysInMonth, 6);
                    statSuma.IloscEMlod = Math.Round(statSuma.IloscEMlod / daysInMonth, 6);
                    statSuma.IloscEMNZ = Math.Round(statSuma.IloscEMNZ / daysInMonth, 6);
                    statSuma.IloscEMPZ = Math.Round(statSuma.IloscEMPZ / daysInMonth, 6);
                    statSuma.IloscOER = Math.Round(statSuma.IloscOER / daysInMonth, 6);
                    statSuma.IloscOKNZ = Math.Round(statSuma.IloscOKNZ / daysInMonth, 6);
                    statSuma.IloscOKPZ = Math.Round(statSuma.IloscOKPZ / daysInMonth, 6);
                    statSuma.IloscOMlod = Math.Round(statSuma.IloscOMlod / daysInMonth, 6);
                    statSuma.IloscOMNZ = Math.Round(statSuma.IloscOMNZ / daysInMonth, 6);
                    statSuma.IloscOMPZ = Math.Round(statSuma.IloscOMPZ / daysInMonth, 6);
                }
            }
            return wyniki;
        }

        /// <summary>
        /// Overload without a model passes -1 as nrDef.
        /// </summary>
        internal Dictionary<string, Dictionary<string, StatystykiSuma>> SumujStatystykiPunktowe(DateTime[] datyNaliczenia,
                                                                                                string kryteriumPodst,
                                                                                                string kryteriumDod,
                                                                                                string status,
                                                                                                DSPrzedzialWieku dsPrzedzialy) {
            return SumujStatystykiPunktowe(datyNaliczenia, kryteriumPodst, kryteriumDod, status, dsPrzedzialy, -1);
        }

        internal Dictionary<string, Dictionary<string, StatystykiSuma>> SumujStatystykiPunktowe(DateTime[] datyNaliczenia,
                                                                                                string kryteriumPodst,
                                                                                                string kryteriumDod,
                                                                                                string status,
                                                                                                DSPrzedzialWieku dsPrzedzialy,
                                                                                                int nrDef) {
            // One cache serves all dates, and is told that they may belong to different periods.
            OpisStatystykCache opisCache = new OpisStatystykCache(this, upr);
            opisCache.ObslugaWieluOkresO = true;

            // With a model, dates at the ends lacking it are removed first. Fewer than two
            // remaining dates throw InvalidOperationException, because the average needs at least
            // one interval.
            if (nrDef >= 0) {
                // Jeżeli trzeba porównywać różne struktury to wyrzucamy te daty na których nie występuje dany model
                // Jeżeli takie daty wystąpią na końcach tablicy, to obcinamy brzegi (inne niż porównywane model i tak nie będą brane pod uwagę)
                datyNaliczenia = FiltrujDatyBezModeluSO(datyNaliczenia, nrDef);
                if (datyNaliczenia.Length < 2) {
                    throw new InvalidOperationException("Wybrany model struktury organizacyjnej musi występować dla przynajmniej dwóch punktów pomiarowych");
                }
            }
            Dictionary<string, Dictionary<string, StatystykiSuma>> wyniki = new Dictionary<string, Dictionary<string, StatystykiSuma>>();
            // Each date is summed on its own. The additional key is expected to be the date
            // criterion, so a day's result holds one additional key per primary key.
            foreach (DateTime d in datyNaliczenia) {
                Dictionary<string, Dictionary<string, StatystykiSuma>> statDneWynik = SumujStatystykiDzienne(d, kryteriumPodst, kryteriumDod, status, dsPrzedzialy, nrDef, opisCache);
                foreach (string kluczPodst in statDneWynik.Keys) {
                    // A day's group always holds at least one sum, so this first value is not
                    // null; it supplies primary key data for placeholders.
                    StatystykiSuma pierwszaWartosc = DajPierwszaWartosc(statDneWynik[kluczPodst]);
                    // do każdego klucza podstawowego dopisz pozostałe daty pomiaru występujące w datyNaliczenia
                    for (int i = datyNaliczenia.Length - 1; i >= 0; i--) {
                        bool czyDanychStatystykNiePrzeliczac = false;
                        DateTime dd = datyNaliczenia[i];
                        // The helper carries only a date, so with the date criterion it yields
                        // that date's key without a real data row.
                        StanyPunktoweOpisKluczHelper helper = new StanyPunktoweOpisKluczHelper(dd);
                        string kluczDod = WyznaczKluczSumowania(kryteriumDod, dsPrzedzialy, helper);
                        StatystykiSuma s;
                        // Only the date being processed has real data; other dates get empty
                        // counters that reuse the primary key's description and address.
                        if (statDneWynik[kluczPodst].ContainsKey(kluczDod)) {
                            s = statDneWynik[kluczPodst][kluczDod];
                            czyDanychStatystykNiePrzeliczac = true;
                        } else {
                            // A placeholder gives a primary key a zero entry for dates on which it
                            // had no rows, so every primary key ends with one entry per date.
                            s = new StatystykiSuma();
                            s.AdresPop = pierwszaWartosc.AdresPop;
                            s.KluczPodst = pierwszaWartosc.KluczPodst;
                            s.OpisKluczPodst = pierwszaWartosc.OpisKluczPodst;
                            s.KluczDod = kluczDod;
                            s.OpisKluczDod = opisCache.DajOpis(kryteriumDod, kluczDod, dsPrzedzialy, nrDef, helper);
                        }
                        if (!wyniki.ContainsKey(kluczPodst)) {
                            wyniki.Add(kluczPodst, new Dictionary<string, StatystykiSuma>());
                        }
                        Dictionary<string, StatystykiSuma> staty = wyniki[kluczPodst];
                        // Real data replace an earlier placeholder, but a placeholder never
                        // overwrites real data. If key X appears only on the second of two dates,
                        // its first-date entry stays zero.
                        if (!staty.ContainsKey(kluczDod) || czyDanychStatystykNiePrzeliczac) {
                            staty[kluczDod] = s;
                        }
                    }
                }
            }
            return wyniki;
        }

        /// <summary>
        /// Rebuilds the one-row grand total from the primary rows' Suma columns, covering the
        /// twelve counter groups.
        /// </summary>
        internal void WyliczSumeOgolna(DSStatystykiPrezentacja ds, bool uzywanyModelStruktury) {
            ds.SumaOgolna.Clear();
            DSStatystykiPrezentacja.SumaOgolnaRow rowOg = ds.SumaOgolna.NewSumaOgolnaRow();
            foreach (DSStatystykiPrezentacja.KluczePodstRow rowKPodst in ds.KluczePodst.Rows) {
                // With a structure model, only primary rows whose AdresPop is null or empty are
                // added; without a model, every primary row is added.
                if (!uzywanyModelStruktury || (uzywanyModelStruktury && string.IsNullOrEmpty(rowKPodst.AdresPop))) {
                    rowOg.IloscEER += rowKPodst.SumaIloscEER;
                    rowOg.IloscEKNZ += rowKPodst.SumaIloscEKNZ;
                    rowOg.IloscEKPZ += rowKPodst.SumaIloscEKPZ;
                    rowOg.IloscEMlod += rowKPodst.SumaIloscEMlod;
                    rowOg.IloscEMNZ += rowKPodst.SumaIloscEMNZ;
                    rowOg.IloscEMPZ += rowKPodst.SumaIloscEMPZ;
                    rowOg.IloscOER += rowKPodst.SumaIloscOER;
                    rowOg.IloscOKNZ += rowKPodst.SumaIloscOKNZ;
                    rowOg.IloscOKPZ += rowKPodst.SumaIloscOKPZ;
                    rowOg.IloscOMlod += rowKPodst.SumaIloscOMlod;
                    rowOg.IloscOMNZ += rowKPodst.SumaIloscOMNZ;
                    rowOg.IloscOMPZ += rowKPodst.SumaIloscOMPZ;
                }
            }
            ds.SumaOgolna.AddSumaOgolnaRow(rowOg);
        }

        /// <summary>
        /// Recomputes the day when stale, then builds the presentation data set and passes it to
        /// the presenter.
        /// </summary>
        internal void PokazStatystykiDzienne(DateTime dataStanu,
                                             string kryteriumPodst,
                                             string kryteriumDod,
                                             string statusZatrudnionych,
                                             DSPrzedzialWieku dsPrzedzialy,
                                             int nrDef,
                                             IStatystykiPrezentacja prezentacja,
                                             IWin32Window oknoRodzica) {
            // Staleness and recomputation use the XNagObEw symbol, the same one the summation
            // queries read.
            if (!this.CzyNaliczenieJestAktualne(XKPConst.SymbolXNagObEw, dataStanu)) {
                this.PrzeliczNaliczenieDzienne(XKPConst.SymbolXNagObEw, dataStanu);
            }
            DSStatystykiPrezentacja dsPrezentacja = DajNaliczonaStatystykeDzienna(dataStanu, kryteriumPodst, kryteriumDod, statusZatrudnionych, dsPrzedzialy, nrDef);
            prezentacja.Pokaz(dsPrezentacja, oknoRodzica);
        }

        /// <summary>
        /// Monthly show path: recompute when stale, sum with day weighting, build and present.
        /// </summary>
        internal void PokazStatystykiMiesieczne(int lpNaliczenia,
                                                int rok,
                                                int miesiac,
                                                string kryteriumPodst,
                                                string kryteriumDod,
                                                string statusZatrudnionych,
                                                DSPrzedzialWieku dsPrzedzialy,
                                                int nrDef,
                                                IStatystykiPrezentacja prezentacja,
                                                IWin32Window oknoRodzica) {
            if (!this.CzyNaliczenieMiesieczneJestAktualne(XKPConst.SymbolXNagObEw, rok, miesiac)) {
                this.PrzeliczNaliczenieMiesieczne(XKPConst.SymbolXNagObEw, lpNaliczenia);
            }

            // A non-negative nrDef means a structure model is used, which changes how the grand
            // total is built.
            bool modelStrukturyJestWedniu = nrDef >= 0;
            Dictionary<string, Dictionary<string, StatystykiSuma>> statystyki = SumujStatystykiMiesieczne(lpNaliczenia, kryteriumPodst, kryteriumDod, statusZatrudnionych, dsPrzedzialy, nrDef);
            DSStatystykiPrezentacja ds = DajDataSetPrezentacji(statystyki, modelStrukturyJestWedniu);
            prezentacja.Pokaz(ds, oknoRodzica);
          }

              /// <summary>
              /// Writes a per-person monthly report to a new workbook file. The monthly snapshot is
              /// recomputed first when stale, though the exported rows come from dsROBOsoby.
              /// </summary>
              internal void PokazStatystykiMiesieczneImienne(int lpNaliczenia,
                                                            int rok,
                                                            int miesiac,
                                                            Dictionary<string,string> opcje,
                                                            DSROBOsoby dsROBOsoby,
                                                            string plikWynikowy,
                                                            bool czyDniRobocze
                                                     ) {
            //Przelicza tylko jeśli trzeba
            if (!this.CzyNaliczenieMiesieczneJestAktualne(XKPConst.SymbolXNagObEw, rok, miesiac)) {
                this.PrzeliczNaliczenieMiesieczne(XKPConst.SymbolXNagObEw, lpNaliczenia);
            }
            
            //Usuwamy plik jeżeli istnieje
            if (File.Exists(plikWynikowy)) {
                // An existing file is deleted so the tables can be created from scratch.
                File.Delete(plikWynikowy);
            }

            // The file path is placed into the connection string as is.
            string connString = String.Format("file://{0};Excel 8.0", plikWynikowy);
            Infra.Bazy.ExcelSQL excel = new Infra.Bazy.ExcelSQL(connString);
            excel.OtworzPolaczenie();

            try {

                // Tworzymy tablicę na warunki prezentacji
                StringBuilder buda = new StringBuilder();
                // The first sheet holds condition name and value pairs.
                buda.Append("CREATE TABLE ").Append("[Warunki prezentacji]");
                buda.Append(" ([Warunek] VARCHAR(200), ");
                buda.Append("[Wartosc] VARCHAR(200))");
                excel.PolBezW(buda.ToString());
                //Dalej tworzymy tablicę na dane
                buda = new StringBuilder();
                buda.Append("CREATE TABLE ").Append("[Sumy] ");
                buda.Append("([Kod] VARCHAR(200), ");
                buda.Append("[Nr ewid] INT, ");
                buda.Append("[Nazwisko i imiona] VARCHAR(200), ");
                buda.Append("[Etat] DECIMAL(8,2), ");
                // The header of the days column depends on czyDniRobocze, and so does the field
                // exported into it.
                if (!czyDniRobocze) {
                    buda.Append("[Dni kalendarzowe] INT, ");
                } else {
                    buda.Append("[Dni nominalne] INT, ");
                }
                buda.Append("[W tym korekta etatu o dni chor.] DECIMAL(8,2), ");

                buda.Append("[Węzeł struktury] VARCHAR(200))");
                excel.PolBezW(buda.ToString());

                // An empty condition row is written before the caller's conditions.
                EksportujWarunek(excel, "", "");
                
                //Jeżeli były jeszcze jakieś warunki to dodajemy je do excela
                foreach (KeyValuePair<string, string> para in opcje) {
                    EksportujWarunek(excel, para.Key, para.Value);
                }
                
                // One data row per person from the first table of dsROBOsoby.
                foreach (DSROBOsoby.ROBOsobyRow row in dsROBOsoby.Tables[0].Rows) {
                    EksportujWiersz(excel, row.Kod, row.NrEwid, row.Nazwisko, row.Etat, czyDniRobocze ? row.DniPracy : row.DniNomin, row.KorektaChor, row.AdresPoprzednika);
                }
            } finally {
                // The connection is closed and disposed even when table creation or an insert
                // fails; the file may then be left partly written.
                excel.ZamknijPolaczenie();
                excel.Dispose();
            }
        }

        /// <summary>
        /// Doubles apostrophes for use inside a quoted literal, for example O'Neil becomes O''Neil.
        /// Null stays null, and StringBuilder.Append writes nothing for it, giving an empty
        /// literal.
        /// </summary>
        static string CytujTekstSql(string tekst) {
            return tekst == null ? null : tekst.Replace("'", "''");
        }

        /// <summary>
        /// Appends one condition row with both texts quoted.
        /// </summary>
        void EksportujWarunek(ExcelSQL excel, string nazwaWarunku, string wartosc) {
            StringBuilder buda = new StringBuilder();
            buda.Append("INSERT INTO [Warunki prezentacji]").Append(" VALUES ('");
            buda.Append(CytujTekstSql(nazwaWarunku)).Append("', '").Append(CytujTekstSql(wartosc)).Append("')");
            excel.PolBezW(buda.ToString());
        }
        
        /// <summary>
        /// Appends one data row. Every value, numbers included, is written as a quoted literal, and
        /// the text of the decimals follows the current culture.
        /// </summary>
        void EksportujWiersz(ExcelSQL excel, string kod, int nrEwid, string nazwisko, decimal etat, int dni, decimal korektaChor, string adresPop) {
            StringBuilder buda = new StringBuilder();
            buda.Append("INSERT INTO [Sumy] VALUES (");
            buda.Append("'").Append(CytujTekstSql(kod)).Append("', ");
            buda.Append("'").Append(nrEwid).Append("', ");
            buda.Append("'").Append(CytujTekstSql(nazwisko)).Append("', ");
            buda.Append("'").Append(etat).Append("', ");
            buda.Append("'").Append(dni).Append("', ");
            buda.Append("'").Append(korektaChor).Append("', ");
            buda.Append("'").Append(CytujTekstSql(adresPop)).Append("')");
            excel.PolBezW(buda.ToString());
        }

        /// <summary>
        /// Recomputes each stale date, sums the points, builds the presentation set, replaces the
        /// sums with weighted averages and shows the result.
        /// </summary>
        internal void PokazStatystykiPunktowe(DateTime[] datyNaliczenia,
                                              string kryteriumPodst,
                                              string kryteriumDod,
                                              string statusZatrudnionych,
                                              DSPrzedzialWieku dsPrzedzialy,
                                              int nrDef,
                                              IStatystykiPrezentacja prezentacja,
                                              IWin32Window oknoRodzica) {
            // Every date is checked separately, so a stale day is recomputed before it is summed.
            foreach (System.DateTime d in datyNaliczenia) {
                if (!this.CzyNaliczenieJestAktualne(XKPConst.SymbolXNagObEw, d)) {
                    this.PrzeliczNaliczenieDzienne(XKPConst.SymbolXNagObEw, d);
                }
            }

            bool modelStrukturyJestWedniu = nrDef >= 0;
            Dictionary<string, Dictionary<string, StatystykiSuma>> statystyki =
                SumujStatystykiPunktowe(datyNaliczenia, kryteriumPodst, kryteriumDod, statusZatrudnionych, dsPrzedzialy, nrDef);
            // The grand total built here is rebuilt by DostosujDataSetPrezentacjiPunktowe from the
            // averaged rows.
            DSStatystykiPrezentacja ds = DajDataSetPrezentacji(statystyki, modelStrukturyJestWedniu);
            // Averaging must follow DajDataSetPrezentacji, because it reads the sum rows linked to
            // each primary row.
            DostosujDataSetPrezentacjiPunktowe(ds, modelStrukturyJestWedniu);
            prezentacja.Pokaz(ds, oknoRodzica);
        }
        #endregion
    }
}
