/*
 * Runs the window that shows and edits one person's monthly work schedule. When a person is loaded
 * or the month changes, it picks a default contract, loads that contract's schedule rows into the
 * view's dataset, and refreshes the indicators and the editing flags. Edits to hours, shift, start
 * time or break recompute the day type and end time of the selected row. Saving, restoring from
 * the calendar, generating cycles and opening the month all go through CntrlHarmonogramy. The
 * widok field is set only in OtwarcieOknaDoEdycji, so that call must come before any method that
 * uses the view, including InicjalizujWidok.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Infra.XInfra.XKP;
using Infra.Typy;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.KP.Wspolne.Model;
using Infra.KP.Wspolne.Logika;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Slowniki;
using Infra.Bezpieczenstwo;
using System.Windows.Forms;
using System.Data;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Dziedzinowa;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    /// <summary>
    /// The constructor accepts only the context whose person-list symbol matches
    /// XKPConst.SymbolXNagObEw. All fields below hold the state of a single window.
    /// </summary>
    public class CntrlFrmHarCzP : XInfra.XKP.CtrlOknoWybranaOsobaXKOP
    {
        public const string idElementKolekcji = "KPEKP_HARCZP";

        public const string opismenuElementKolekcji = "Harmonogramy";

        #region na zmiennych

        /// <summary>
        /// Supplies the fallback month, the contract group and the optional calendar number. The
        /// fallback month is used whenever the view has no month selected.
        /// </summary>
        private WarunkiAkcjiGrupowej warunki;
        /// <summary>
        /// Reused for every default-contract query. DajPropozycjeUmowy overwrites its time range
        /// and NrEwid before each query.
        /// </summary>
        private WarunkiPropozycjiUmowy warunkiPropozycjiUmowy;
        private Uprawnienia upr = null;
        /// <summary>
        /// Stays null until OtwarcieOknaDoEdycji creates the form.
        /// </summary>
        private FrmHarCzP widok = null;
        /// <summary>
        /// True only while WczytanieDanychWybranejOsobyDataSet runs. It makes ZmianaRokMiesiac and
        /// ZmianaUmowy return at once, so the month and contract it sets on the view do not trigger
        /// a second reload.
        /// </summary>
        private bool blokadaZdarzen = false;
        /// <summary>
        /// Keeps its value when no row is selected, so a day chosen earlier can still be reselected
        /// after a later person change.
        /// </summary>
        private DateTime? ostatnioWybranyDzien = null;

        #endregion na zmiennych

        #region na własności

        public override string IDElementKolekcji
        {
            get { return idElementKolekcji; }
        }

        public override string OPISMENUElementKolekcji
        {
            get { return opismenuElementKolekcji; }
        }

        #endregion na własności

        /// <summary>
        /// Throws ArgumentException for any other person list. The proposal conditions accept any
        /// contract type, are limited to the group from warunki, and start with the time range of
        /// warunki.RokMiesiac.
        /// </summary>
        public CntrlFrmHarCzP(XInfra.XKP.ICtrlKontekstowaXKOP kontekst, Uprawnienia upr, WarunkiAkcjiGrupowej warunki)
            : base(kontekst)
        {
            if (kontekst.SymbolXNagObEw != XInfra.XKP.XKPConst.SymbolXNagObEw)
            {
                throw new ArgumentException("Funkcja nie obsługuje wybranego wykazu osób");
            }
            this.upr = upr;

            this.warunki = warunki;

            this.warunkiPropozycjiUmowy = new WarunkiPropozycjiUmowy()
            {
                TypUmowy = TypUmowyEnum.dowolna,
                TypUmowyOPrace = warunki.GrupaUmow,
                PrzedzialCzasu = new PrzedzialCzasu()
            };

            UstawPrzedzialCzasuPropozycjiUmowy(warunki.RokMiesiac);
        }

        /// <summary>
        /// Sets the view's month from warunki. It also limits contract selection to the firm's
        /// current period and the contract group from warunki.
        /// </summary>
        public void InicjalizujWidok()
        {
            widok.WybranyRokMiesiac = warunki.RokMiesiac;
            Infra.XInfra.XOkresy okresFirmy = XInfra.CntrlXOkresy.okresFirmy;

            widok.OkresWyboruUmow = new PrzedzialCzasu(okresFirmy.dataOd, okresFirmy.dataDo);
            widok.TypUmowyOPRaceWyboruUmow = warunki.GrupaUmow;
        }

        #region metody CtrlOknoWybranaOsobaXKOPImp

        /// <summary>
        /// Nadpisana metoda inicjalizacji widoku po wczytaniu danych wybranej osoby
        /// </summary>
        public override bool WczytanieDanychWybranejOsobyDataSet()
        {
            // Setting the month and the contract below can call back into the change handlers, and
            // the flag stops those handlers from reloading.
            blokadaZdarzen = true;
            // Read before UstawOsobe replaces the view's data, because after that the old
            // selection is gone.
            DSHarmonogramy.KPHarmCzPRow wybranyWierszStarego = widok.WybranyWierszHarmonogramu;

            //zapisz dzień, który był ostatnio wybrany
            if (wybranyWierszStarego != null)
            {
                ostatnioWybranyDzien = wybranyWierszStarego.DataDD;
            }
            widok.TrybEdycji = false;
            widok.UstawOsobe();
            widok.WybranyRokMiesiac = warunki.RokMiesiac;
            // Refreshes the grid only when the proposed contract differs from the current one.
            WidokUstawUmowe(DajPropozycjeUmowy());

            //powrót do wiersza, który był ostatnio wybrany
            if (ostatnioWybranyDzien.HasValue)
            {
                // Reselects the row with the same date in the new person's schedule, so a chosen
                // day stays in view across person changes.
                widok.WybierzWiersz(ostatnioWybranyDzien.Value);
            }
            blokadaZdarzen = false;
            // Always reports success.
            return true;
        }

        /// <summary>
        /// Asks for the default contract for the newly chosen month. WidokUstawUmowe reloads the
        /// grid only when the contract changes, so when it returns false the grid is reloaded here.
        /// This way the data is fetched exactly once.
        /// </summary>
        public void ZmianaRokMiesiac()
        {
            if (!this.blokadaZdarzen)
            {
                bool czyUmowaSieZmienila = WidokUstawUmowe(DajPropozycjeUmowy());
                if (!czyUmowaSieZmienila)
                {
                    WidokOdswiezDaneHarmonogramu();
                }
            }
        }

        /// <summary>
        /// Ignored while a person is being loaded. Otherwise the rows for the newly chosen contract
        /// are reloaded.
        /// </summary>
        public void ZmianaUmowy()
        {
            if (!this.blokadaZdarzen)
            {
                WidokOdswiezDaneHarmonogramu();
            }
        }

        /// <summary>
        /// Widok informuje CtrlFrmHarmCzP, że wybrał inny wiersz. Można zmienić opcje widoczności i edytowalności co w zależności od wybranego wiersza.
        /// </summary>
        public void WyborWierszaHarmonogramu()
        {
            UstalRodzajDniaIMozliwoscEdycji();
        }

        /// <summary>
        /// Changing the nominal hours can change the day type, for example to a free day at zero
        /// hours. The end time and the month indicators depend on those hours, so both are
        /// recomputed.
        /// </summary>
        public void EdycjaGodzNomin()
        {
            UstalRodzajDniaIMozliwoscEdycji();
            WidokUstawAktualnaGodzZakoncz();
            WidokOdswiezWskaznikiHarmonogramu();
        }

        /// <summary>
        /// Maps shift "1", "2" or "3" to the start time that the row's calendar gives for that
        /// date. For example, "2" takes start2. Any other value keeps the current start time, but
        /// the end time is recomputed anyway.
        /// </summary>
        public void EdycjaPlanNrZmiany()
        {
            DSHarmonogramy.KPHarmCzPRow wiersz = widok.WybranyWierszHarmonogramu;

            DateTime start1, start2, start3;
            XInfra.XKPSlowniki.KPKalenNorOkres.DajGodzinyZmian(wiersz.NrKal, wiersz.DataDD, out start1, out start2, out start3);

            if (wiersz.PlanNrZmiany == "1")
            {
                wiersz.PlanRozpPracy = start1;
            }
            else if (wiersz.PlanNrZmiany == "2")
            {
                wiersz.PlanRozpPracy = start2;
            }
            else if (wiersz.PlanNrZmiany == "3")
            {
                wiersz.PlanRozpPracy = start3;
            }
            WidokUstawAktualnaGodzZakoncz();
        }

        /// <summary>
        /// Recomputes only the end time of the selected row.
        /// </summary>
        public void EdycjaPlanRozpPracy()
        {
            WidokUstawAktualnaGodzZakoncz();
        }

        /// <summary>
        /// A longer break moves the end time, so it is recomputed for the selected row.
        /// </summary>
        public void EdycjaPlanGodzPrzerwy()
        {
            WidokUstawAktualnaGodzZakoncz();
        }

        /// <summary>
        /// Entering modify mode immediately evaluates whether the selected row's day type can be
        /// edited. Switching to browsing only turns edit mode off and does not reload the rows. Any
        /// other mode is ignored.
        /// </summary>
        public void ZmianaTrybuPracy(TrybPracyDopiszModyfikujEnum trybPracy)
        {
            switch (trybPracy)
            {
                case TrybPracyDopiszModyfikujEnum.modyfikuj:
                    widok.TrybEdycji = true;
                    UstalRodzajDniaIMozliwoscEdycji();
                    break;
                case TrybPracyDopiszModyfikujEnum.przegladanie:
                    widok.TrybEdycji = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Refuses to save while any row lacks a start time. For each modified row it reads the
        /// stored record and sends only the records that actually differ, then leaves edit mode.
        /// Reloading afterwards replaces the edited rows with the stored state.
        /// </summary>
        public void ZapisZmianEdycji()
        {
            if (!WidokKontrolaWypelnieniaGodzRozp())
            {
                return;
            }
            CntrlHarmonogramy cntrl = new CntrlHarmonogramy(upr);
            
            var ds = widok.DSHarmonogramy.KPHarmCzP;

            // Only rows in the Modified state are compared. Rows whose edits were reverted by hand
            // can still be in that state, which is why the field-by-field comparison follows.
            IEnumerable<DSHarmonogramy.KPHarmCzPRow> zmieniane = ds.Cast<DSHarmonogramy.KPHarmCzPRow>().Where(row => row.RowState == DataRowState.Modified);

            List<Dziedzinowa.KPHarmCzP> harmonogramy = new List<KPHarmCzP>();

            foreach (var zmieniany in zmieniane)
            {
                Dziedzinowa.KPHarmCzP harm = cntrl.DajWierszHarmonogramu(zmieniany.NrEwid, zmieniany.TypUmowy, zmieniany.NrUmowy, zmieniany.DataDD);
                // Compares nominal hours, day type, the first character of the shift number and
                // the break. The start time counts as changed when exactly one side is null or
                // when both have values that differ. The short-circuit ensures PlanRozpPracy is
                // read only when the row's value is not null.
                bool zmianaZwykla = harm.godzNomin != zmieniany.GodzNomin ||
                    harm.rodzajDnia != zmieniany.RodzajDnia ||
                    harm.planNrZmiany != zmieniany.PlanNrZmiany[0] ||
                    harm.planGodzPrzerwy != zmieniany.PlanGodzPrzerwy ||
                    (harm.planRozpPracy.HasValue && zmieniany.IsPlanRozpPracyNull() ||
                    !harm.planRozpPracy.HasValue && !zmieniany.IsPlanRozpPracyNull() ||
                    harm.planRozpPracy.HasValue && harm.planRozpPracy.Value != zmieniany.PlanRozpPracy);
                if (zmianaZwykla)
                {
                    harm.godzNomin = zmieniany.GodzNomin;
                    harm.rodzajDnia = zmieniany.RodzajDnia;
                    // Only the first character of the row's shift string is stored, so a row needs
                    // a non-empty shift number.
                    harm.planNrZmiany = zmieniany.PlanNrZmiany[0];
                    harm.planGodzPrzerwy = zmieniany.PlanGodzPrzerwy;

                    harm.typZapisu ='0';
                    // A null start time in the row clears the stored start time as well.
                    if (!zmieniany.IsPlanRozpPracyNull())
                    {
                        harm.planRozpPracy = zmieniany.PlanRozpPracy;
                    }
                    else
                    {
                        harm.planRozpPracy = null;
                    }
                    harmonogramy.Add(harm);
                }
            }
            // Called even when no row differs, in which case an empty array is passed.
            cntrl.ZapiszZmianyHarmonogramu(harmonogramy.ToArray(), true, true);
            widok.TrybEdycji = false;
            WidokOdswiezDaneHarmonogramu();
        }

        

        /// <summary>
        /// Discards unsaved edits by reloading the rows from storage.
        /// </summary>
        public void AnulowanieEdycji()
        {
            widok.TrybEdycji = false;
            WidokOdswiezDaneHarmonogramu();
        }

        /// <summary>
        /// The question has three answers. Null, meaning cancel, changes nothing. False resets
        /// nominal hours, day type and absence hours but keeps start times. True also sets the
        /// start times from the calendar according to each row's shift number.
        /// </summary>
        public void PrzywrocKalendarz()
        {
            CntrlHarmonogramy cntrl = new CntrlHarmonogramy(upr);

            bool? czyZmienicGodzRoz = widok.PokazPytanie("Przywracanie harmonogramu z kalendarza", "Zostanie zmieniony układ dni pracy i godzin nominalnych. Czy ustawić takżę godzinę rozpoczęcia pracy zgodnie z kalendarzem?");

            if (czyZmienicGodzRoz != null)
            {

                var ds = widok.DSHarmonogramy.KPHarmCzP;
                foreach (var wiersz in ds)
                {
                    // Calendar data is fetched per row, using the row's own person, contract and
                    // date.
                    DaneHarmZKalen dm = cntrl.DajDaneZKalendarzaDlaHarmonogramu(wiersz.NrEwid, wiersz.TypUmowy, wiersz.NrUmowy, wiersz.DataDD);
                    // May be null. In that case shifts 2 and 3 fall back to the shift-1 start
                    // time.
                    XInfra.XKPSlowniki.KPKalenNorOkres okres = XInfra.XKPSlowniki.KPKalenNorOkres.DajObiekt(dm.NrKalendarza, wiersz.DataDD);

                    if (czyZmienicGodzRoz.HasValue && czyZmienicGodzRoz.Value)
                    {
                        // Start times change only when the calendar defines a shift-1 start for
                        // that day.
                        if (dm.GRoz1Zm.HasValue)
                        { 
                            WymiarCzasuHMS godzinyNominalne = WymiarCzasuHMS.FromDecimalHM(dm.GodzNom);
                            if (wiersz.PlanNrZmiany == "1")
                            {
                                wiersz.PlanRozpPracy = dm.GRoz1Zm.Value;
                            }
                            else if (wiersz.PlanNrZmiany == "2")
                            {

                                // For example, with a calendar period found, shift "2" takes its
                                // gRoz2Zm; without one, it takes GRoz1Zm.
                                wiersz.PlanRozpPracy = okres != null ? okres.gRoz2Zm : dm.GRoz1Zm.Value;
                            }
                            else if (wiersz.PlanNrZmiany == "3")
                            {

                                wiersz.PlanRozpPracy = okres != null ? okres.gRoz3Zm : dm.GRoz1Zm.Value;
                            }
                        }
                    }

                    wiersz.GodzNomin = dm.GodzNom;
                    wiersz.RodzajDnia = dm.RodzajDnia;
                    // Absence hours are overwritten as well, not only the plan fields.
                    wiersz.GodzAbs = dm.GodzAbsencji;
                }
                // End times are recomputed for every row first. EdycjaGodzNomin then re-evaluates
                // the selected row's day type and the indicators for the whole month.
                WidokUstawGodzZakonczWszystkichWierszy();
                EdycjaGodzNomin();
                widok.PokazInformacje("Harmonogram pracownika", "Został przywrócony układ dni z kalendarza. Skoryguj układ zmian według potrzeb.");
            }
        }

        /// <summary>
        /// Opening is allowed only when the reporting period for the firm's period and the chosen
        /// month has status "O" or "OZ". Eligible people are searched within the organisational
        /// units the user has rights to, and only the selected contract is opened.
        /// </summary>
        internal void OtworzHarmonogram()
        {
            OkresyObrachunkowe.Dziedzinowa.KPOkresySprawozdawcze okres = null;
            okres = OkresyObrachunkowe.Dziedzinowa.KPOkresySprawozdawcze.DajObiekt(XInfra.CntrlXOkresy.okresFirmy.okresO, ((RokMiesiac)widok.WybranyRokMiesiac).Rok, ((RokMiesiac)widok.WybranyRokMiesiac).Miesiac);

            if (okres.status!="O" && okres.status!="OZ")
            {
                widok.PokazBlad("Otwieranie harmonogramu", "Nie można otworzyć harmonogramu dla zamkniętego okresu sprawozdawczego");
                return;
            }
            CntrlHarmonogramy cntrl = new CntrlHarmonogramy(upr);
            DateTime poczatekMiesiaca = new DateTime(widok.WybranyRokMiesiac.Value.Rok, widok.WybranyRokMiesiac.Value.Miesiac, 1);


            CntrlKPWspolne cntrlKpWsp = new CntrlKPWspolne(upr);

            // Starts from all units and then removes in place those the user may not access on the
            // first day of the month.
            List<KPSlKOrg> kInfoAll = new List<KPSlKOrg>(cntrlKpWsp.DajKomorkiOrganizacyjne(Infra.XInfra.XKP.XKPConst.SymbolSlKOrg));

            cntrlKpWsp.UsunKomorkiBezUprawnien(XKPConst.SymbolSlKOrg, poczatekMiesiaca, kInfoAll);

            DSHarmonogramy ds = new DSHarmonogramy();

            WarunkiAkcjiGrupowej warunki = new WarunkiAkcjiGrupowej()
            {
                GrupaUmow = KPEnumParser.DajTypUmowyOPrace(widok.WybranaUmowa.PodstDodat.ToString()),
                NrKalendarza = this.warunki.NrKalendarza,
                RokMiesiac = widok.WybranyRokMiesiac.Value,
                WybraneKomorki = kInfoAll
            };

            cntrl.DajOsobyDoOtwarciaZamknieciaHarmonogramu(ds.HarCzPOtwZamkMC, warunki);

            // Keeps only the rows matching the selected contract's person number, contract number
            // and contract type.
            DSHarmonogramy.HarCzPOtwZamkMCRow[] rows = ds.HarCzPOtwZamkMC.Cast<DSHarmonogramy.HarCzPOtwZamkMCRow>().Where(r => r.NrEwid == widok.WybranaUmowa.NrEwid && r.NrUmowy == widok.WybranaUmowa.NrUmowy && r.TypUmowy == widok.WybranaUmowa.TypUmowy.ToString()).ToArray();

            // An empty match means the person or the unit is outside the user's rights. With
            // several matches, only the first one is opened.
            if (rows.Count() >= 1)
            {
                cntrl.OtworzHarmonogramDlaOsob(rows.Take(1).ToArray(), widok.WybranyRokMiesiac.Value);
                WidokOdswiezDaneHarmonogramu();
            }
            else
            {
                widok.PokazBlad("Otwieranie harmonogramu", "Nie można otworzyć harmonogramu z powodu braku uprawnień do komórki lub pracownika");
            }
        }

        /// <summary>
        /// The dialog gets the chosen month. On OK the cycle fills the rows, then the end times and
        /// indicators are recomputed. Nothing is saved here: the rows stay modified until
        /// ZapisZmianEdycji runs.
        /// </summary>
        public void GenerujCykle(IWin32Window oknoRodzica)
        {
            FrmHarCzPCykle frm = new FrmHarCzPCykle((RokMiesiac)widok.WybranyRokMiesiac);

            DialogResult dialog = frm.ShowDialog(oknoRodzica);
            if (dialog == DialogResult.OK)
            {
                DaneCykluHarmonogramu daneCyklu = frm.DaneCyklu;

                GenerujCykleDlaDanych(daneCyklu);
                WidokUstawGodzZakonczWszystkichWierszy();
                WidokOdswiezWskaznikiHarmonogramu();
            }
        }

        /// <summary>
        /// Zwraca sformatowane dane wybranej osoby do wydruku
        /// </summary>
        /// <param name="tytul">Tytuł wydruku</param>
        /// <param name="podtytul">Informacje z parametrów, np. dane pracownika, nr umowy, komórka.</param>
        /// <param name="legenda">Treść legendy</param>
        public void DajDaneDoDruku(out string tytul, out string podtytul, out string legenda)
        {
            // Requires a month to be selected, because Value is read without a fallback.
            RokMiesiac rm = widok.WybranyRokMiesiac.Value;

            KrotkieDaneUmowy umowa = widok.WybranaUmowa;

            XKOP xkop = XKOP.DajObiekt(WybranaOsoba.SymbolXNagObEw, WybranaOsoba.NrEwid);
            // Trim drops the trailing space when the second name is empty or null.
            string dane = (xkop.nazwisko + " " + xkop.imie1 + " " + xkop.imie2).Trim();

            // The organisational unit is the one valid on the last day of the chosen month.
            SymbolOpis komorka = KPKHP.DajKomorkePracownika(umowa.DajIdentyfikator(), rm.KoniecMiesiaca);
            string komorvalue = komorka.Symbol + (komorka.Opis != null ? " " + komorka.Opis : "");

            tytul = string.Format("Harmonogram miesięczny pracownika. Miesiąc: {0}/{1}.", rm.Miesiac, rm.Rok);

            StringBuilder strb = new StringBuilder();

            strb
                .Append("Pracownik: ").Append(dane)
                .AppendLine()
                .Append("do umowy: ").Append(warunki.GrupaUmow == TypUmowyOPraceEnum.podstawowa ? "podstawowej" : "dodatkowej")
                .AppendLine()
                .Append("Komórka:  ").Append(komorvalue);

            StringBuilder legendaStrb = new StringBuilder();

            // The legend lists the day types through their ToString values, separated by commas.
            legendaStrb
                .Append("Legenda")
                .AppendLine()
                .Append("Rodzaj dnia: ")
                .Append(string.Join(", ", new string[] { 
                    RodzajDnia.Roboczy.ToString(), 
                    RodzajDnia.Wolny.ToString(), 
                    RodzajDnia.SwietoStale.ToString(), 
                    RodzajDnia.SwietoRuchome.ToString(), 
                    RodzajDnia.SwietoBranzowe.ToString(), 
                    RodzajDnia.Niedziela.ToString(), 
                    RodzajDnia.WolnyZaSwieto.ToString(),
                    RodzajDnia.WolnyZaNiedziele.ToString(),
                }))
                .AppendLine(".");

            podtytul = strb.ToString();
            legenda = legendaStrb.ToString();
        }

        #endregion metody CtrlOknoWybranaOsobaXKOPImp

        #region przetwarznie harmonogramu

        /// <summary>
        /// Covers the first to the last day of the given month.
        /// </summary>
        private void UstawPrzedzialCzasuPropozycjiUmowy(RokMiesiac rokMiesiac)
        {
            this.warunkiPropozycjiUmowy.PrzedzialCzasu = new Infra.Typy.PrzedzialCzasu(rokMiesiac.PoczatekMiesiaca, rokMiesiac.KoniecMiesiaca);
        }

        private KrotkieDaneUmowy DajPropozycjeUmowy()
        {
            // Uses the view's month, falling back to warunki.RokMiesiac when none is selected.
            UstawPrzedzialCzasuPropozycjiUmowy(widok.WybranyRokMiesiac.GetValueOrDefault(warunki.RokMiesiac));

            warunkiPropozycjiUmowy.NrEwid = widok.WybranaOsoba.NrEwid;
            CntrlKPWspolne cntrl = new CntrlKPWspolne(upr);
            // May return null when the person has no contract matching the conditions.
            return cntrl.DajDomyslnaUmowe(this.warunkiPropozycjiUmowy);
        }

        /// <summary>
        /// Returns false only when the proposal is non-null and equal to the current contract. In
        /// every other case it stores the proposal (null included), reloads the grid and returns
        /// true.
        /// </summary>
        private bool WidokUstawUmowe(KrotkieDaneUmowy daneUmowy)
        {
            if ((daneUmowy != null) && (daneUmowy.Equals(widok.WybranaUmowa)))
            {
                return false;
            }
            else
            {
                widok.WybranaUmowa = daneUmowy;

                if (daneUmowy == null)
                {
                    int nrEwid = widok.WybranaOsoba.NrEwid;

                    CntrlHarmonogramy cntrl = new CntrlHarmonogramy(upr);

                    // Distinguishes a person who has some employment contract, but none matching
                    // the criteria, from a person with no employment contract at all.
                    if (KPKUPiC.CzyJestUmowaOPrace(nrEwid))
                    {
                        widok.UstawKomunikatBrakUmowKryteria();
                    }
                    else
                    {
                        widok.UstawKomunikatBrakUmow();
                    }
                }
                WidokOdswiezDaneHarmonogramu();
                return true;
            }
        }

        /// <summary>
        /// Aktualizuje siatkę harmonogramu na podstawie wybranych danych
        /// </summary>
        private void WidokOdswiezDaneHarmonogramu()
        {
            widok.UkryjKomunikatBrakHarmonogramu();

            KrotkieDaneUmowy umowa = widok.WybranaUmowa;
            if (umowa == null)
            {
                widok.DSHarmonogramy.Clear();
                widok.UstawWskazniki(null);
                widok.MozliwaEdycja = false;
                widok.PrzyciskOtworzMcWidoczny = false;
            }
            else
            {
                int nrEwid = widok.WybranaOsoba.NrEwid;

                CntrlHarmonogramy cntrl = new CntrlHarmonogramy(upr);

                DSHarmonogramy.KPHarmCzPRow wiersz = widok.WybranyWierszHarmonogramu;
                // Captured before Clear, because clearing the table removes the selected row.
                DateTime? wybranaData = (wiersz == null ? null : (DateTime?)wiersz.DataDD);

                RokMiesiac rm = widok.WybranyRokMiesiac.GetValueOrDefault(warunki.RokMiesiac);

                widok.DSHarmonogramy.KPHarmCzP.Clear();

                if (cntrl.CzyPracownikMaHarmonogramLubPracejeWgKal(umowa.DajIdentyfikator(), rm, warunki.NrKalendarza))
                {
                    cntrl.DajHarmonogramDlaUmowyDaty(widok.DSHarmonogramy.KPHarmCzP, umowa.DajIdentyfikator(), rm);
                    WidokOdswiezWskaznikiHarmonogramu();
                    widok.MozliwaEdycja = cntrl.CzyMozliwaEdycjaHarmonogramu(widok.DSHarmonogramy.KPHarmCzP);
                    // The open-month button is shown only while the loaded schedule is not open.
                    widok.PrzyciskOtworzMcWidoczny = !cntrl.CzyHarmonogramOtwarty(widok.DSHarmonogramy.KPHarmCzP);
                    if (wybranaData.HasValue)
                    {
                        widok.WybierzWiersz(wybranaData.Value);
                    }
                }
                else
                {
                    //wskaźniki
                    WidokOdswiezWskaznikiHarmonogramu();

                    // With a calendar number in warunki, the variant message is shown and opening
                    // is hidden. Without one, opening the month is offered.
                    if (this.warunki.NrKalendarza.HasValue)
                    {
                        widok.PokazKomunikatBrakHarmonogramuIInnyKalendarz(rm);
                        widok.PrzyciskOtworzMcWidoczny = false;
                    }
                    else
                    {
                        widok.PokazKomunikatBrakHarmonogramu(rm);
                        widok.PrzyciskOtworzMcWidoczny = true;
                    }

                    widok.MozliwaEdycja = false;
                }
            }
        }
        
        /// <summary>
        /// Aktualizuje tylko wskaźniki harmonogramu
        /// </summary>
        private void WidokOdswiezWskaznikiHarmonogramu()
        {
            KrotkieDaneUmowy umowa = widok.WybranaUmowa; 

            CntrlHarmonogramy cntrl = new CntrlHarmonogramy(upr);

            RokMiesiac rm = widok.WybranyRokMiesiac.GetValueOrDefault(warunki.RokMiesiac);
            
            WskaznikiHarmonogramu wsk = cntrl.DajWskaznikiDlaHarmonogramu(widok.DSHarmonogramy.KPHarmCzP, umowa.DajIdentyfikator(), rm);

            widok.UstawWskazniki(wsk);
        }

        /// <summary>
        /// Acts only in edit mode and only with a row selected. It derives the day type from the
        /// nominal hours and the date, then allows editing the day type only for the three free-day
        /// kinds.
        /// </summary>
        private void UstalRodzajDniaIMozliwoscEdycji()
        {
            CntrlHarmonogramy cntrl = new CntrlHarmonogramy(upr);
            DSHarmonogramy.KPHarmCzPRow wiersz = widok.WybranyWierszHarmonogramu;
            if (wiersz != null && widok.TrybEdycji)
            {
                string newSym = cntrl.UstalRodzajDniaDlaHarmonogramow(wiersz.GodzNomin, wiersz.DataDD);
                // A computed "free" type does not overwrite a free-day subtype the row already
                // has. For example, a WolnyZaSwieto row set to zero hours stays WolnyZaSwieto,
                // while the same row set to 8 hours takes the computed type.
                if (newSym != RodzajDnia.Wolny.Symbol || (newSym == RodzajDnia.Wolny.Symbol && wiersz.RodzajDnia != RodzajDnia.Wolny.Symbol && wiersz.RodzajDnia != RodzajDnia.WolnyZaNiedziele.Symbol && wiersz.RodzajDnia != RodzajDnia.WolnyZaSwieto.Symbol))
                {
                    wiersz.RodzajDnia = newSym;
                }

                if (wiersz.RodzajDnia == RodzajDnia.Wolny.Symbol || wiersz.RodzajDnia == RodzajDnia.WolnyZaNiedziele.Symbol || wiersz.RodzajDnia ==  RodzajDnia.WolnyZaSwieto.Symbol)
                {
                    widok.MozliwaEdycjaRodzajDnia = true;
                }
                else
                {
                    widok.MozliwaEdycjaRodzajDnia = false;
                }
            }
        }

        /// <summary>
        /// Needs a selected row, since that row is written to. A null result from DajGodzZakoncz
        /// clears the stored end time. The grid is then redrawn so the new time shows.
        /// </summary>
        private void WidokUstawAktualnaGodzZakoncz()
        {
            CntrlHarmonogramy cntrl = new CntrlHarmonogramy(upr);

            DSHarmonogramy.KPHarmCzPRow wiersz = widok.WybranyWierszHarmonogramu;

            DateTime? zakoncz = cntrl.DajGodzZakoncz(wiersz);
            if (zakoncz.HasValue)
            {
                wiersz.CustGodzZakoncz = zakoncz.Value;
            }
            else
            {
                wiersz.SetCustGodzZakonczNull();
            }

            widok.OdswiezSiatke();
        }

        /// <summary>
        /// Same calculation as WidokUstawAktualnaGodzZakoncz but for every row, and without
        /// redrawing the grid. Callers refresh the view afterwards.
        /// </summary>
        private void WidokUstawGodzZakonczWszystkichWierszy()
        {
            var ds = widok.DSHarmonogramy.KPHarmCzP;
            CntrlHarmonogramy cntrl = new CntrlHarmonogramy(upr);

            foreach (var wiersz in ds)
            {
                DateTime? zakoncz = cntrl.DajGodzZakoncz(wiersz);
                if (zakoncz.HasValue)
                {
                    wiersz.CustGodzZakoncz = zakoncz.Value;
                }
                else
                {
                    wiersz.SetCustGodzZakonczNull();
                }
            }
        }

        private void GenerujCykleDlaDanych(DaneCykluHarmonogramu daneCyklu)
        {
            CntrlHarmonogramy cntrl = new CntrlHarmonogramy(upr);

            // The third shift is used only when the second one is also set. The list therefore
            // holds one, two or three shift numbers.
            int[] uzyteczneZmiany;
            if (daneCyklu.Zmiana2Cyklu != null && daneCyklu.Zmiana3Cyklu != null)
            {
                uzyteczneZmiany = new int[] { daneCyklu.Zmiana1Cyklu, (int)daneCyklu.Zmiana2Cyklu, (int)daneCyklu.Zmiana3Cyklu };
            }
            else if (daneCyklu.Zmiana2Cyklu != null)
            {
                uzyteczneZmiany = new int[] { daneCyklu.Zmiana1Cyklu, (int)daneCyklu.Zmiana2Cyklu };
            }
            else
            {
                uzyteczneZmiany = new int[] { daneCyklu.Zmiana1Cyklu };
            }

            RokMiesiac rokMiesiac = widok.WybranyRokMiesiac.Value;
            DateTime poczatekMiesiaca = new DateTime(rokMiesiac.Rok, rokMiesiac.Miesiac, 1);

            DateTime podstawowyKoniecMiesiaca = poczatekMiesiaca.AddMonths(1).AddDays(-1);
            DateTime koniecMiesiaca = daneCyklu.PrzedzialCzasu.DataDo <= podstawowyKoniecMiesiaca
                ? daneCyklu.PrzedzialCzasu.DataDo.Value
                : podstawowyKoniecMiesiaca;

            int dniWCyklu = daneCyklu.DniRobocze + daneCyklu.DniWolne;
            int offset = 0;
            // When the cycle starts before the month, offset is the number of days already
            // elapsed, so the pattern continues as if it had begun on DataOd.
            if (daneCyklu.PrzedzialCzasu.DataOd.Value < poczatekMiesiaca)
            {
                offset = (poczatekMiesiaca - daneCyklu.PrzedzialCzasu.DataOd.Value).Days;
            }

            // Only rows whose date falls in the dialog's range are changed.
            var dniHarmonogramu = widok.DSHarmonogramy.KPHarmCzP.Cast<DSHarmonogramy.KPHarmCzPRow>().Where(row => daneCyklu.PrzedzialCzasu.Zawiera(row.DataDD));

            // offset advances by one per row. The cycle position therefore matches the date only
            // when the rows come one per day in date order.
            foreach (DSHarmonogramy.KPHarmCzPRow dzien in dniHarmonogramu)
            {
                DateTime start1, start2, start3;
                XInfra.XKPSlowniki.KPKalenNorOkres.DajGodzinyZmian(dzien.NrKal, dzien.DataDD, out start1, out start2, out start3);

                // iteracja counts completed cycles and numerIteracji is the position within the
                // current cycle. For example, with 4 working days, 2 free days, shifts {1,2} and
                // DataOd 3 days before the month, the first day is at position 3 (working, shift
                // 1). Offset 6 gives cycle 1, position 0, which is working on shift 2.
                int iteracja = offset / dniWCyklu;
                int numerIteracji = offset % dniWCyklu;

                decimal godzNom;
                // The first DniRobocze positions of each cycle get the working hours from the
                // dialog, and the rest get zero.
                if (numerIteracji < daneCyklu.DniRobocze)
                {
                    godzNom = daneCyklu.WymianGodzinRob.InfraSqlHM;
                }
                else
                {
                    godzNom = 0;
                }
                string rodzajDnia = cntrl.UstalRodzajDniaDlaHarmonogramow(godzNom, dzien.DataDD);

                // The shift rotates once per completed cycle, wrapping around the list of usable
                // shifts.
                int numerZmiany = uzyteczneZmiany[iteracja % uzyteczneZmiany.Length];
                DateTime rozpoczecie;
                switch (numerZmiany)
                {
                    case 1:
                        rozpoczecie = start1;
                        break;
                    case 2:
                        rozpoczecie = start2;
                        break;
                    case 3:
                        rozpoczecie = start3;
                        break;
                    // Numbers other than 1 to 3 take the shift-1 start time, while PlanNrZmiany
                    // still stores the number itself.
                    default:
                        rozpoczecie = start1;
                        break;
                }
                dzien.GodzNomin = godzNom;
                dzien.RodzajDnia = rodzajDnia;
                dzien.PlanNrZmiany = numerZmiany.ToString();
                dzien.PlanRozpPracy = rozpoczecie;
                offset++;
            }
        }

        /// <summary>
        /// Sprawdzenie, czy nie ma dni z nie wypełnioną datą rozpoczęcia pracy, jeśli nie, to flaga "odmowa" zapisu w DataSecie.
        /// </summary>
        /// <returns>Czy można zapisać zmiany.</returns>
        private bool WidokKontrolaWypelnieniaGodzRozp()
        {
            bool czyZapis = true;

            var ds = widok.DSHarmonogramy.KPHarmCzP;
            DSHarmonogramy.KPHarmCzPRow pustaData = ds.Cast<DSHarmonogramy.KPHarmCzPRow>().Where(r => r.IsPlanRozpPracyNull()).FirstOrDefault();
            if (pustaData != null)
            {
                widok.ZaznaczWiersz(pustaData);
                widok.PokazBlad("Zapis zmian w harmongoramie", "Dla dnia " + pustaData.DataDD.ToString("d MMMM") + " godzina rozpoczęcia pracy nie została wypełniona. Przed zapisaniem danych należy wypełnić godzinę rozpoczęcia pracy dla wszystkich dni harmonogramu.");
                czyZapis = false;
            }

            return czyZapis;
        }

        #endregion przetwarzanie harmonogramu

        #region okno edycji

        /// <summary>
        /// Creates the form for this controller and stores it in widok. Every other method that
        /// touches the view depends on this call.
        /// </summary>
        public override void OtwarcieOknaDoEdycji(Form oknowywolania)
        {
            widok = new FrmHarCzP(this, upr);
            widok.OtworzOknoDoEdycji(oknowywolania);
        }

        #endregion okno edycji
    }
}
