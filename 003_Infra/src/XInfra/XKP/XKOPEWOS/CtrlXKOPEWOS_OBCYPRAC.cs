/*
 * Controller for the previous-employers tab of a person's record. It checks operator permissions,
 * opens one reused edit window, loads the selected person's rows into the shared EWOS data set,
 * and gives the edit dialog suggestion lists, a next record number and an overlap check for
 * employment periods. Adding, changing and deleting each run inside a database transaction and
 * call KPObcyPracStaz_Generuj before committing. That method deletes the person's seniority-split
 * records and rebuilds them from all of their employment periods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Infra.Formy;
using Infra.KP.Slowniki;

using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.Wspolne;

using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.XInfra.DaneFirmy;
using Infra.XInfra.XKPSlowniki;
using Infra.Typy;
using Infra.Testy;

using System.Linq;

namespace Infra.XInfra.XKP.XKOPEWOS
{
    /// <summary>
    /// Works through the ICtrlXKOPEWOS passed in, which supplies the selected person, operator
    /// permissions and the shared EWOSDataSet.
    /// </summary>
    public class CtrlXKOPEWOS_OBCYPRAC : CtrlOknoWybranaOsobaXKOP
    {

        // to jest interfejs wyspecjalizowany pod EWOSoby bierz±cy kompleksowe dane XKOP z wybranej osoby
        ICtrlXKOPEWOS cntrlXKOPEWOS = null;

        // tutaj przechowywana jest instancja jedynego okna edycji XKOPEWOS_OBCYPRAC
        FrmXKOPEWOS_OBCYPRAC oknoEdycji = null;

        /// <summary>
        /// XKOP of the selected person, set by WczytanieDanychWybranejOsobyDataSet; it is null when
        /// no XKOP row exists for that person.
        /// </summary>
        private XKOP xKop = null;

        /// <summary>
        /// Takes the selected person at construction; WczytanieDanychWybranejOsobyDataSet reads it
        /// again later, so a later change of person is picked up there.
        /// </summary>
        public CtrlXKOPEWOS_OBCYPRAC(ICtrlXKOPEWOS cntrlXKOPEWOS)
            : base(cntrlXKOPEWOS)
        {
            this.cntrlXKOPEWOS = cntrlXKOPEWOS;
            this.wybranaosobaXKOP = this.cntrlXKOPEWOS.WybranaOsoba;
        }

        #region PUBLIC COMMON FUNKCJE KOLEKCJI KTORE TRZEBA SOBIE ZDEFINIOWAC - WSP

        // elelement struktury kontrolerow zakladek ewidencji osobowej

        // kontroler musi charakteryzowaæ siê unikalnym  ID  nazw± elementu interfejsu z którym ma siê integrowaæ
        public static readonly string idElementKolekcji = "XKOPEWOS_OBCYPRAC";
        public override string IDElementKolekcji { get { return idElementKolekcji; } }

        // kontroler charakteryzuje siê pewnym opisem, który mo¿e byæ wyœwietlany w menu
        public static readonly string opismenuElementKolekcji = "Poprzedni pracodawcy";
        public override string OPISMENUElementKolekcji { get { return opismenuElementKolekcji; } }

        #endregion 

#region WSP FUNKCJE INTERFEJSU kontrolerekpewos

        public ICtrlXKOPEWOS CntrlXKOPEWOS { get{return cntrlXKOPEWOS; }}

        /// <summary>
        /// Gdy jeszcze aktualna jest osoba rzadana w lewym wierszu
        /// </summary>
        public XKOP WybranyXKOP { get{return xKop;} }


        public void WywolanieKPEWOS_OBCYPRAC(Form oknowywolujace)
        {
            // The selected-persons collection is filled from the XKOPWybraneOsobyforWYBOROSOB
            // table before the window opens.
            CntrlXKOPEWOS.WybranaOsoba.InicjowanieKolekcjiWybranychOsob(WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);
            this.OtwarcieOknaDoEdycji(oknowywolujace);
        }

        #endregion


        public override void OtwarcieOknaDoEdycji(Form oknowywolania)
        {
            // contextowe dostosowanie uprawnieñ lub "poziomu interfejsu" wzorowane jest na wypadku PERSONAL 
            Uprawnienia upr = this.cntrlXKOPEWOS.UprawnieniaOperatora;
            // The check comes before any window is created, so a refused operator gets
            // BrakUprawnienException and no window.
            if (!upr.CzyUprawniony("KP", "EWOSOB", "OBCYPRAC"))
            {
                throw new BrakUprawnienException();
            }

            // The window is rebuilt when it was never created, is disposing, or cannot take focus
            // (WinForms reports that for a closed, hidden or disabled form); otherwise the same
            // instance is shown again.
            if (oknoEdycji == null || oknoEdycji.Disposing || !oknoEdycji.CanFocus)
                oknoEdycji = new FrmXKOPEWOS_OBCYPRAC(this);
            oknoEdycji.OtworzOknoDoEdycji(oknowywolania);
        }

        #region Ctrl OKnoWybranaOsobaXKOP - overloading

        // pobranie danych ZNormalizowanego pojedynczego rekordu kpkop, oraz converrsji using ... 

        public override bool WczytanieDanychWybranejOsobyDataSet()
        {
            // The person is re-read from the shared controller so the lookups below use the
            // current selection.
            wybranaosobaXKOP = cntrlXKOPEWOS.WybranaOsoba;

            XKOPEWOSDataSet.XKOPRow xkop
                = cntrlXKOPEWOS.EWOSDataSet.XKOP.PobierzRekord(WybranaOsoba.SymbolXNagObEw, WybranaOsoba.NrEwid);
            
            if (xkop != null)
            {
                // A found row is converted to an XKOP; the else branch clears any XKOP left from a
                // previously selected person.
                xKop = XKOP.DataRow2XKOP(xkop);
            }
            else
            {
                xKop = null; 
            }
                   

            XKOPEWOSDataSet.KPKOPRow kopRow 
                = CntrlXKOPEWOS.EWOSDataSet.KPKOP.PobierzRekord(CntrlXKOPEWOS.SymbolXNagObEw, WybranaOsoba.NrEwid);
            
            // Loads this person's previous-employer rows into the shared KPObcyPrac table, which
            // the tab's methods read.
            cntrlXKOPEWOS.EWOSDataSet.KPObcyPrac.PobierzRekordy(WybranaOsoba.NrEwid);
            return true;
        }

        #endregion


        /// <summary>
        /// Podpowiedz nazwy obcych pracodawców
        /// </summary>
        /// <returns></returns>
        public string[] DajNazwyObcychPracodawcow()
        {
            return Infra.KP.Dziedzinowa.KPObcyPrac.DajNazwyObcychPracodawcow();
        }


        public string[] DajNazwyStanowiskPracy()
        {
            string[] stanyZOprac = Infra.KP.Dziedzinowa.KPObcyPrac.DajNazwyObcychStanowiskPracy();
            string[] stanySlownik = Infra.KP.Slowniki.KPSlStPr.DajNazwySkrStanowiskPracy();

            // Merges position names already used in previous-employer records with short names
            // from the dictionary, cutting each dictionary name to at most 30 characters. For
            // example, a 35-character name keeps its first 30 characters and a 12-character name
            // is unchanged. Union compares strings exactly and case-sensitively, so names
            // differing only in case stay separate.
            return stanyZOprac.Union(stanySlownik.Select(s => s.Substring(0, Math.Min(30, s.Length)))).Distinct().ToArray();
        }


        // zaproponowanie numeru zapisu

        public int DajNowyLpZapisu(int nrEwid)
        {
            // The number is computed by KPObcyPrac for the given person, not from the rows loaded
            // here.
            return Infra.KP.Dziedzinowa.KPObcyPrac.DajKolejnyLpZapisu(nrEwid);
        }




        public bool CzyOkresWolny(PrzedzialCzasu okres, int nrEwid, KPObcyPrac obcyPrac, out PrzedzialCzasu przedzialKonfliktu) 
        {

            // Reloads the person's rows so the check sees the table's current contents.
            cntrlXKOPEWOS.EWOSDataSet.KPObcyPrac.PobierzRekordy(nrEwid);

            // Collects the employment periods of every loaded row of this person.
            List<PrzedzialCzasu> przedzialy
                = cntrlXKOPEWOS.EWOSDataSet.KPObcyPrac
                    .Cast<XKOPEWOSDataSet.KPObcyPracRow>()
                    .Where(row => row.NrEwid == nrEwid)
                    .Select(row => new PrzedzialCzasu(row.DzZatrOd, row.DzZatrDo))
                    .ToList();

            // When editing, one entry equal to the edited record's period (by PrzedzialCzasu
            // equality) is dropped, so the record does not collide with its own stored period.
            if (obcyPrac != null)
            {
                PrzedzialCzasu tenSam = new PrzedzialCzasu(obcyPrac.dzZatrOd, obcyPrac.dzZatrDo);
                przedzialy.Remove(tenSam);
            }

            foreach (PrzedzialCzasu p in przedzialy)
                if (p.PrzecinaSieZ(okres)) {
                    przedzialKonfliktu = p;
                    return false;
                }

            // With no conflict, the out value is an empty PrzedzialCzasu, and callers should rely
            // only on the return value.
            przedzialKonfliktu = new PrzedzialCzasu();
            return true;
        }



        public void KPObcyPracStaz_Generuj(int nrEwid)
        {
            XKOPEWOSDataSet.KPObcyPracDataTable prc = CntrlXKOPEWOS.EWOSDataSet.KPObcyPrac;
            // The in-memory rows of person nrEwid are cleared before reloading them.
            // This keeps stale rows of that person out of the loop below.
            prc.WyczyscDaneOsoby(nrEwid);
            prc.PobierzRekordy(nrEwid);
            // Each entry is one seniority category, and its Symbol is parsed as a number below.
            SymbolOpis[] naglowki = KPStazNaglowki.DajWszystkieRodzajeStazuSkrot(); // składowe podziału co do stażu

            // ZatwierdzPrzyDispose at the end is reached only if nothing throws, so a failure part
            // way leaves the commit call out.
            using (ITransakcjaBD t = IoC.DajObiekt<ITransakcjaBD>())
            {
                // takie duże usunięcie jest co do zasady wymagane, żeby nie było problemów z nakładaniem się stażu członków i obcych praconików
                KPObcyPracStaz.UsunWszystkieDlaPrac(nrEwid);

                foreach (XKOPEWOSDataSet.KPObcyPracRow obcyPrac in prc.Cast<XKOPEWOSDataSet.KPObcyPracRow>().Where(row => row.NrEwid == nrEwid))
                {
                    PrzedzialCzasu okr = new PrzedzialCzasu(obcyPrac.DzZatrOd, obcyPrac.DzZatrDo);

                    foreach (SymbolOpis naglowek in naglowki)
                    {
                        // A non-numeric Symbol throws FormatException here, before the commit
                        // call.
                        int naglId = int.Parse(naglowek.Symbol);

                        // Pobranie istniejących już rekordów w bazie
                        // znajdujemy istniejące i aktualnie operowane rekordy z żądanym symbolem i nr ewid

                        KPObcyPracStaz[] istniejace = KPObcyPracStaz.DajWszystkoDlaPracIStazu(nrEwid, naglId);
                        // All of the person's records were deleted above, so these are only the
                        // records added earlier in this run for the same category. For example,
                        // with employer A in 2010–2012 and employer B in 2012–2013, only B's days
                        // after A's period are added for B, with day boundaries as
                        // RoznicaBezBrzeguDni handles them.
                        PrzedzialCzasu[] wykorzystane = istniejace.Select(s => new PrzedzialCzasu(s.zaOkrOd, s.zaOkrDo)).ToArray();

                        // dla każdego rodzaju podziału czasu (każdej wartości symbolu słownika z obrębu klasy stażowych przedziałów pracy)
                        // wyliczamy wszystkie przedziały czasu w okresie zatrudnienia w firmie jako różnica całego okresu zatrudnienia i przedziałów wykorzystanych

                        PrzedzialCzasu[] ukonczony = okr.RoznicaBezBrzeguDni(wykorzystane);

                        // Wprowadzenie wszystkich nowych rekordów. 
                        foreach (PrzedzialCzasu przedzialUkoncony in ukonczony)
                        {
                            // Each free sub-period becomes a record with flag 'F' for category 2
                            // and 'T' for the rest, a length string from WymiarCzasuLMD, the
                            // operator's login and the current time; DataOd and DataDo must be set
                            // or .Value throws.
                            var newRow = new KPObcyPracStaz(nrEwid, obcyPrac.LpZapisu, naglId, 'P',
                                        przedzialUkoncony.DataOd.Value, przedzialUkoncony.DataDo.Value, (naglId == 2) ? 'F' : 'T',
                                        new WymiarCzasuLMD(przedzialUkoncony).ToString(),
                                        CntrlXKOPEWOS.UprawnieniaOperatora.Login, DateTime.Now);

                            newRow.Dopisz();
                        }
                    }
                }
                t.ZatwierdzPrzyDispose();
            }
        }


        // przygotowanie okna i dodanie rekordu w sytuacji udanego przejscia przez okno
        public KPObcyPrac Dopisz(IWin32Window oknoRodzica)
        {
            Uprawnienia upr = this.cntrlXKOPEWOS.UprawnieniaOperatora;
            // Either EDYCJA or NOWY is enough to add a record.
            if (!upr.CzyUprawniony("KP", "EWOSOB", "OBCYPRAC", "EDYCJA") &&
                !upr.CzyUprawniony("KP", "EWOSOB", "OBCYPRAC", "NOWY"))
            {
                    throw new BrakUprawnienException();
            }
            KPObcyPrac rowRzeczywisty = null;
            FrmXKOPEWOS_OBCYPRAC_Dopisz okno = new FrmXKOPEWOS_OBCYPRAC_Dopisz(this);

            DialogResult dr = okno.Dopisz(WybranaOsoba.NrEwid, oknoRodzica);

            // Nothing is written unless the dialog ends with OK.
            if (dr == DialogResult.OK)
            {
                rowRzeczywisty = okno.KPObcyPrac;

                // The insert and the seniority rebuild share this transaction;
                // KPObcyPracStaz_Generuj opens its own transaction inside it.
                using (ITransakcjaBD t = IoC.DajObiekt<ITransakcjaBD>())
                {
                    rowRzeczywisty.Dopisz();
                    KPObcyPracStaz_Generuj(rowRzeczywisty.nrEwid.Value);

                    t.ZatwierdzPrzyDispose();
                }
            }

            // Returns null when the dialog was cancelled.
            return rowRzeczywisty;
        }


        // przygotowanie okna i edycja rekordu w sytuacji udanego przejscia przez okno
        public KPObcyPrac Modyfikuj(KPObcyPrac ent, IWin32Window oknoRodzica)
        {
            Uprawnienia upr = this.cntrlXKOPEWOS.UprawnieniaOperatora;
            // Either EDYCJA or ZMIANA is enough to change a record.
            if (!upr.CzyUprawniony("KP", "EWOSOB", "OBCYPRAC", "EDYCJA") &&
                !upr.CzyUprawniony("KP", "EWOSOB", "OBCYPRAC", "ZMIANA"))
            {
                throw new BrakUprawnienException();
            }

            KPObcyPrac rowRzeczywisty = null;
            FrmXKOPEWOS_OBCYPRAC_Dopisz okno = new FrmXKOPEWOS_OBCYPRAC_Dopisz(this);

            DialogResult dr = okno.Modyfikuj(ent, oknoRodzica);

            if (dr == DialogResult.OK)
            {
                rowRzeczywisty = okno.KPObcyPrac;

                using (ITransakcjaBD t = IoC.DajObiekt<ITransakcjaBD>())
                {
                    // The period may have changed, so seniority records are rebuilt after saving.
                    rowRzeczywisty.Modyfikuj();
                    KPObcyPracStaz_Generuj(rowRzeczywisty.nrEwid.Value);

                    t.ZatwierdzPrzyDispose();
                }
            }

            return rowRzeczywisty;
        }



        // dispose rekordu i udzielenie infrormacji o tym
        public void UsunInt(KPObcyPrac ent)
        {
            Uprawnienia upr = this.cntrlXKOPEWOS.UprawnieniaOperatora;
            // Either EDYCJA or USUN is enough to delete a record.
            if (!upr.CzyUprawniony("KP", "EWOSOB", "OBCYPRAC", "EDYCJA") &&
                    !upr.CzyUprawniony("KP", "EWOSOB", "OBCYPRAC", "USUN"))
            {
                throw new BrakUprawnienException();
            }

            using (ITransakcjaBD t = IoC.DajObiekt<ITransakcjaBD>())
            {
                // The record's own seniority entries are removed before the record itself, and the
                // rebuild then spreads the freed days over the person's remaining employers. The
                // casts throw if nrEwid or lpZapisu is null.
                KPObcyPracStaz.UsunWszystkieDlaKPObcyPrac((int)ent.nrEwid, (int)ent.lpZapisu);

                ent.Usun();
                KPObcyPracStaz_Generuj(ent.nrEwid.Value);

                t.ZatwierdzPrzyDispose();
            }
        }

        public void Drukuj(InfraFlexGrid grid, BindingSource dane, IWin32Window oknoRodzica)
        {

            Uprawnienia upr = this.cntrlXKOPEWOS.UprawnieniaOperatora;
            // Printing needs DRUK on its own.
            if (!upr.CzyUprawniony("KP", "EWOSOB", "OBCYPRAC", "DRUK"))
            {
                throw new BrakUprawnienException();
            }


            string t1 = "Ewidencja osobowa. Obcy pracodawcy.";
            // Trim removes the trailing space left by an empty Imie2, for example "A B " becomes
            // "A B".
            string t2 = string.Format("{0} {1} {2}", wybranaosobaXKOP.Nazwisko, wybranaosobaXKOP.Imie1, wybranaosobaXKOP.Imie2).Trim();
            string t3 = "Pracownik: " + t2;

            XFirmaCechy fc = CntrlDaneFirmy.DajDomyslneXFirmaCechy();

            DrukowanieGrida drg = new DrukowanieGrida(grid, dane);

            drg.Tytul = t1;
            drg.Podtytul = t3;
            // When no default company features exist, the company name passed to the printout is
            // null.
            drg.NazwaFirmy = fc?.naSkrFirmy;

            drg.PokazPodgladWydruku(oknoRodzica);

        }
    }

}
