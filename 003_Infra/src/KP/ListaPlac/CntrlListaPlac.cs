/*
 * Controller for the payroll module's pay-list templates and pay-list registers, sitting between
 * the Windows Forms dialogs and the domain classes that read and write the database. The public
 * Pokaz* entry points check a permission on the shared Uprawnienia object and then open a modal
 * form, passing this controller so the form can call back into the data methods below. Template
 * writes group the header and its component rows in one database transaction. Register rows loaded
 * for the grid get a readable stage description derived from closing date, transfer state and the
 * highest component stage.
 */
using System;
using System.Linq;
using System.Data;

using Infra.KP.ListaPlac.Rejestr;

using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;

using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Testy;
using Infra.XInfra.Wspolne;
using Infra.Standardy;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.XKP;

namespace Infra.KP.ListaPlac
{
    using Formy;

    [InfraExecutable("Infra", "Lista płac")]
    [DbVersion(1, 84)]
    public partial class CntrlListaPlac
    {
        /// <summary>
        /// Permission object supplied at construction, used for every permission check here and
        /// handed on to each form that is opened.
        /// </summary>
        private Uprawnienia upr = null;
        public Boolean zerujZwolnieniePit0 = false;
        public CntrlListaPlac(Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>
        /// Creates a new controller on each call; nothing is cached between calls.
        /// </summary>
        static public CntrlListaPlac DajUchwyt ( Uprawnienia upr)
        {
            return new CntrlListaPlac(upr);
        }

        [InfraExecutable("NKP", "Wzorce listy płac")]
        [InfraPerm("KP", "LP", "WZORCE")]
        public void PokazWzorce()
        {
            // Without the permission only the standard no-permission dialog is shown and no form
            // is created.
            if (upr.CzyUprawniony("KP", "LP", "WZORCE"))
            {
                FrmKPSlWzorce frm = new FrmKPSlWzorce(upr, this);
                frm.ShowDialog();
            }
            else
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }


        [InfraExecutable("NKP", "Generowanie listy płac wg wzorca")]
        [InfraPerm("KP", "LP", "WZORCE")]
        public void PokazGenerowanieLPWgWzorca()
        {
            // Delegates to the stage-10 generation routine with fixed arguments and no permission
            // check of its own.
            KPLPRejestr_Etap10_Generowanie('P', 2010, 12, 1, null);
        }


        [InfraExecutable("NKP", "Rejestr list płac z umów o pracę")]
        [InfraPerm("KP", "REJLP", "UP")]
        public void PokazRejestrLPUmowyOPrace()
        {
            if (upr.CzyUprawniony("KP", "REJLP", "UP"))
            {
                // The conditions dialog is told to work on the employment-contract register ("P");
                // the civil-contract variant below differs only in passing "C" and checking the UC
                // permission.
                FrmWarunkiKPLpRejestr frmWarunki = new FrmWarunkiKPLpRejestr(upr, this);
                frmWarunki.DaneWprowadzoneRejestr = "P";

                DialogResult res = frmWarunki.ShowDialog();
                if (res == DialogResult.OK)
                {
                    // Only on OK is the register opened, for the month picked in the conditions
                    // dialog and the firm's current period.
                    FrmKPLpRejestr frmrejestr = new FrmKPLpRejestr(upr, this, 'P', frmWarunki.DaneWprowadzoneRokMiesiac.Value, CntrlXOkresy.okresFirmy.okresO);
                    frmrejestr.ShowDialog();
                }
            }
            else
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }


        [InfraExecutable("NKP", "Rejestr list płac z umów cywilnoprawnych")]
        [InfraPerm("KP", "REJLP", "UC")]
        public void PokazRejestrLPUmowyCywilnoprawne()
        {
            if (upr.CzyUprawniony("KP", "REJLP", "UC"))
            {
                FrmWarunkiKPLpRejestr frmWarunki = new FrmWarunkiKPLpRejestr(upr, this);
                frmWarunki.DaneWprowadzoneRejestr = "C";

                DialogResult res = frmWarunki.ShowDialog();
                if (res == DialogResult.OK)
                {
                    FrmKPLpRejestr frmrejestr = new FrmKPLpRejestr(upr, this, 'C', frmWarunki.DaneWprowadzoneRokMiesiac.Value, CntrlXOkresy.okresFirmy.okresO);
                    frmrejestr.ShowDialog();
                }
            }
            else
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
        }


        #region Wzorce


            /// <summary>
            /// Thin wrapper that gives callers a search-style name for the same picker as
            /// KPSlWzorce.
            /// </summary>
            public KPWyplatyWzorce WyszukajKPSlWzorce(int tryb, Char rejestr, IWin32Window oknoRodzica)
            {
                return KPSlWzorce(tryb, rejestr, oknoRodzica);
            }
                    
            /// <summary>
            /// Opens the template dictionary as a picker limited to the active tab and returns the
            /// chosen template, or null when the dialog is not closed with OK. Mode 1 adds the OK
            /// button, mode 2 also hides the other buttons, and any other mode leaves the form
            /// defaults. Unlike PokazWzorce, a missing permission throws BrakUprawnienException so
            /// the caller must handle it.
            /// </summary>
            public KPWyplatyWzorce KPSlWzorce(int tryb, Char rejestr, IWin32Window oknoRodzica)
            {
                    if (upr.CzyUprawniony("KP", "LP", "WZORCE"))
                    {
                        FrmKPSlWzorce frm = new FrmKPSlWzorce(upr, this);
                        frm.PokazTylkoAktywnaZakladke = true;
                        if (tryb == 1)
                        {
                            frm.PrzyciskOKWidoczny = true;
                        }
                        else if (tryb == 2)
                        {
                            frm.PrzyciskOKWidoczny = true;
                            frm.PrzyciskiPozostaleWidoczne = false;
                        }

                        // Only 'C' selects the civil-contract tab; every other register code,
                        // including 'P', falls back to the employment-contract tab.
                        if (rejestr == 'C')
                        {
                            frm.AktywnaZakladka = XInfra.XKP.StrukturyDanychKP.TypUmowyEnum.cywilna;
                        }
                        else
                        {
                            frm.AktywnaZakladka = XInfra.XKP.StrukturyDanychKP.TypUmowyEnum.umowaOPrace;
                        }
                        KPWyplatyWzorce wzorceRow = null;
                        DialogResult res = frm.ShowDialog(oknoRodzica);
                        if (res == DialogResult.OK)
                        {
                            wzorceRow = frm.WybranyObiekt;
                        }
                        
                        return wzorceRow;
                    }
                    else
                    {
                        throw new BrakUprawnienException();
                    }
          }



        public void PobierzDaneWzorce(DSKPWzorce dskpWzorce) 
        {
            // Clearing the table first makes repeated loads replace the grid contents instead of
            // adding to what the dataset already holds.
            dskpWzorce.KPWyplatyWzorce.Clear();
            KPWyplatyWzorce.DajWszystko(dskpWzorce);
        }


        public void PobierzDaneWzorceSkladniki(DSKPWzorce dsKPWzorce, String wzorzecLp)
        {
            KPWyplatyWzorceSkladniki.DajWszystkoWzorzecLp(wzorzecLp, dsKPWzorce.KPWyplatyWzorceSkladniki);

        }
 
        /// <summary>
        /// Fills the display columns CustZestaw and CustNzSkl for each template component by
        /// looking its code up in the component sets. The sets are checked in a fixed order and the
        /// first set containing the code wins, so a code present in two sets gets the label of the
        /// earlier one. Rows whose code is in no set keep whatever values those columns already
        /// had.
        /// </summary>
        internal void UzupelnijDaneWzorceSkladnikiONazweZestawu(DSKPWzorce.KPWyplatyWzorceSkladnikiDataTable dt)
        {
            // Each set is loaded once before the loop, so the lookups inside the loop do not query
            // the dictionaries again per row.
            KodOpis[] skladnikiAbsencje = DajDostepneSklanikiDlaZestawu("A", null);
            KodOpis[] skladnikiCzasPracy = DajDostepneSklanikiDlaZestawu("E", null);
            KodOpis[] skladnikiPozyczka = DajDostepneSklanikiDlaZestawu("P", null);
            // The "S" set is split by the second argument: "S" and "U" give two separate lists
            // from the same group.
            KodOpis[] skladnikiStale = DajDostepneSklanikiDlaZestawu("S", "S");
            KodOpis[] skladnikiZasilki = DajDostepneSklanikiDlaZestawu("S", "U");
            KodOpis[] skladnikiUmowy = DajDostepneSklanikiDlaZestawu("U", null);
            KodOpis[] skladnikiZasiZusuUb = DajDostepneSklanikiDlaZestawu("Z", null);
           

            foreach (DSKPWzorce.KPWyplatyWzorceSkladnikiRow skladnikRow in dt)
            {
                KodOpis elementSkladnika = skladnikiAbsencje.FirstOrDefault(k => k.Kod == skladnikRow.KodSkl);
                if (elementSkladnika != null)
                {
                    skladnikRow.CustZestaw = "Absencje";
                    skladnikRow.CustNzSkl = elementSkladnika.Opis;
                    continue;
                }

                elementSkladnika = skladnikiCzasPracy.FirstOrDefault(k => k.Kod == skladnikRow.KodSkl);
                if (elementSkladnika != null)
                {
                    skladnikRow.CustZestaw = "Czas pracy";
                    skladnikRow.CustNzSkl = elementSkladnika.Opis;
                    continue;
                }

                elementSkladnika = skladnikiPozyczka.FirstOrDefault(k => k.Kod == skladnikRow.KodSkl);
                if (elementSkladnika != null)
                {
                    skladnikRow.CustZestaw = "Pożyczka";
                    skladnikRow.CustNzSkl = elementSkladnika.Opis;
                    continue;
                }

                elementSkladnika = skladnikiStale.FirstOrDefault(k => k.Kod == skladnikRow.KodSkl);
                if (elementSkladnika != null)
                {
                    skladnikRow.CustZestaw = "Stałe";
                    skladnikRow.CustNzSkl = elementSkladnika.Opis;
                    continue;
                }

                elementSkladnika = skladnikiZasilki.FirstOrDefault(k => k.Kod == skladnikRow.KodSkl);
                if (elementSkladnika != null)
                {
                    skladnikRow.CustZestaw = "Umowy";
                    skladnikRow.CustNzSkl = elementSkladnika.Opis;
                    continue;
                }

                elementSkladnika = skladnikiUmowy.FirstOrDefault(k => k.Kod == skladnikRow.KodSkl);
                if (elementSkladnika != null)
                {
                    skladnikRow.CustZestaw = "Ub. ZUS";
                    skladnikRow.CustNzSkl = elementSkladnika.Opis;
                    continue;
                }

                elementSkladnika = skladnikiZasiZusuUb.FirstOrDefault(k => k.Kod == skladnikRow.KodSkl);
                if (elementSkladnika != null)
                {
                    skladnikRow.CustZestaw = "Zasiłki ch.";
                    skladnikRow.CustNzSkl = elementSkladnika.Opis;
                    continue;
                }
            }
        }

        


        public Boolean CzyIstniejeSymbolWzorca(String wzorzecLp)
        {
            return KPWyplatyWzorce.CzyIstnieje(wzorzecLp);
        }


        /// <summary>
        /// Builds the component type from the group symbol and an optional subtype (null means no
        /// subtype, as for "A" or "E" above), asks XSlSkPl for its components and converts each
        /// SymbolOpis to KodOpis with an explicit cast.
        /// </summary>
        public KodOpis[] DajDostepneSklanikiDlaZestawu(String sySlowSkPl, String typSkPl)
        {
            XInfra.XKP.StrukturyDanychKP.TypSkladnikaPlacy typSkPlacy = new XInfra.XKP.StrukturyDanychKP.TypSkladnikaPlacy(sySlowSkPl, typSkPl);
            XInfra.XKP.StrukturyDanychKP.SymbolOpis[] skladniki = XSlSkPl.DajSkladniki(typSkPlacy);

            return skladniki.Select(s => (KodOpis)s).ToArray();
        }


        /// <summary>
        /// Inserts the template header and then each component inside one transaction; the commit
        /// is requested only after every insert has run, and an exception before that skips the
        /// request.
        /// </summary>
        public void DopiszWzorzec(KPWyplatyWzorce wzorzec, KPWyplatyWzorceSkladniki[] wzorzecSkladniki)
        {
            using (ITransakcjaBD t = IoC.DajObiekt<ITransakcjaBD>())
            {
                wzorzec.Dopisz();
                foreach (KPWyplatyWzorceSkladniki skl in wzorzecSkladniki)
                {
                    skl.Dopisz();
                }
                t.ZatwierdzPrzyDispose();
            }

        }


        /// <summary>
        /// Component rows are replaced, not merged: all existing rows for the template are deleted
        /// and the given array is inserted, so an empty array leaves the template with no
        /// components.
        /// </summary>
        public void ZmienWzorzec(KPWyplatyWzorce wzorzec, KPWyplatyWzorceSkladniki[] wzorzecSkladniki)
        {
            using (ITransakcjaBD t = IoC.DajObiekt<ITransakcjaBD>())
            {
                wzorzec.Modyfikuj();
                KPWyplatyWzorceSkladniki.UsunWszystkoDlaWzorcaLp(wzorzec.wzorzecLP);
                foreach (KPWyplatyWzorceSkladniki skl in wzorzecSkladniki)
                {
                    skl.Dopisz();
                }
                t.ZatwierdzPrzyDispose();
            }

        }


        /// <summary>
        /// Components are deleted before the header within the same transaction, so the header is
        /// removed last.
        /// </summary>
        public void UsunWzorzec(KPWyplatyWzorce wzorzec)
        {
            using (ITransakcjaBD t = IoC.DajObiekt<ITransakcjaBD>())
            {
                KPWyplatyWzorceSkladniki.UsunWszystkoDlaWzorcaLp(wzorzec.wzorzecLP);
                wzorzec.Usun();
                t.ZatwierdzPrzyDispose();
            }
        }


        #endregion




        #region Lista płac




        #region Slownik terminow

        /// <summary>
        /// Loads only the dictionary terms tied to the "wyplata" action into the given dataset.
        /// </summary>
        public void DajTerminyWyplaty(DataSet ds)
        {
            KPTerminy.DajWszystkoDlaAkcji("wyplata", ds);
        }

        #endregion




        #region SlLpRejestr

        /// <summary>
        /// Opens the register as a picker for the given register code and month and returns the
        /// chosen row, or null when the dialog is not closed with OK. The period is derived from
        /// the last day of the month; when it differs from the firm's current period the extra
        /// buttons are hidden, so a list from another period can be picked but not edited from
        /// here.
        /// </summary>
        public KPWyplatyRejestr WyszukajLPRejestr(Char rejestr,
                                                    RokMiesiac rokMiesiac,
                                                    KPWyplatyRejestr rejestrDoZaznaczenia,
                                                    IWin32Window oknoRodzica)
        {
            KPWyplatyRejestr rejRow = null;

            int okresOdP = XOkresy.DajOkresDlaDaty(rokMiesiac.KoniecMiesiaca, false).okresO;
            FrmKPLpRejestr frm = new FrmKPLpRejestr(upr, this, rejestr, rokMiesiac, okresOdP);
            if (okresOdP != CntrlXOkresy.okresFirmy.okresO)
            {
                frm.PrzyciskiPozostaleWidoczne = false;
            }
            frm.PrzyciskOKWidoczny = true;
            frm.PrzyciskZmianyParametrowWidoczny = false;
            // Pre-selects the row passed by the caller; a null leaves no row marked.
            frm.WybranyObiekt = rejestrDoZaznaczenia;
            DialogResult res = frm.ShowDialog(oknoRodzica);
        
            if (res == DialogResult.OK)
            {
                rejRow = frm.WybranyObiekt;
            }
            return rejRow;
        }


        /// <summary>
        /// Maps a stage number to its label by ranges checked from the highest down. For example 35
        /// gives "Kontrolne procedury", 15 gives "Import" and 21 gives "Obliczenia - zbiorowo";
        /// values with no branch such as 0, 3, 30 or anything above 40 fall through to "Otwarcie
        /// listy".
        /// </summary>
        public String DajOpisEtapuKPWyplatyOsobySkladniki(Int32 etap)
        {
            if (etap == 40)
            {
                return "Wyliczenie kwoty przelewów";
            }
            else if (etap > 30 && etap <= 39)
            {
                return "Kontrolne procedury";
            }
            else if (etap == 21)
            {
                return "Obliczenia - zbiorowo";
            }
            else if (etap == 20)
            {
                return "Obliczenia - jeden pracownik";
            }
            else if (etap > 10 && etap <= 19)
            {
                return "Import";
            }
            else if (etap == 10)
            {
                return "Generowanie listy wg wzorca";
            }
            else if (etap == 2)
            {
                return "Aktualizacja danych pracownika";
            }
            else if (etap == 1)
            {
                return "Wprowadzanie danych dokumentami";
            }
            else
            {
                return "Otwarcie listy";
            }
        }


        /// <summary>
        /// Reloads the grid rows for one period, register code and month, then sets CustEtapOpis
        /// for each row by priority: a closing date wins, then transfers made available to
        /// Homebank, then the highest component stage.
        /// </summary>
        public void DajDaneKPWyplatyRejestrDoSiatki(Int32 okresO, char rejestr, RokMiesiac rokMiesiac, DSKPLpRejestr ds )
        {
            ds.KPWyplatyRejestr.Clear();

            Infra.KP.Dziedzinowa.KPWyplatyRejestr.DajWszystkoOkresRejestrRokMcMod(okresO, rejestr, rokMiesiac, ds);

            foreach (DSKPLpRejestr.KPWyplatyRejestrRow row in ds.KPWyplatyRejestr)
            {
                if (row.IsDataZamknieciaNull() == false)
                {
                    row.CustEtapOpis = "Zamknięta lista";
                    continue;
                }

                // Only a positive count counts; a null or zero count moves on to the stage check.
                if (row.IsKPWyplatyPrzelewyIleDostepnyDoHBNull() == false && row.KPWyplatyPrzelewyIleDostepnyDoHB > 0)
                {
                    row.CustEtapOpis = "Dopuszczenie dla Homebank";
                    continue;
                }

                Int32 etap = 0;
                // The maximum stage arrives as a string; a null or unparsable value (for example
                // an empty string) is shown as an opened list, while "20" becomes "Obliczenia -
                // jeden pracownik".
                if (row.IsKPWyplatySkladnikiMaxEtapNull() == false && Int32.TryParse(row.KPWyplatySkladnikiMaxEtap, out etap))
                {
                    row.CustEtapOpis = DajOpisEtapuKPWyplatyOsobySkladniki(etap);
                }
                else
                {
                    row.CustEtapOpis = "Otwarcie listy";
                }
            }
        }


        /// <summary>
        /// Next list number is computed per register code and month by the domain class.
        /// </summary>
        public int DajKolejnyNrListyKPWyplatyRejestr(char rejestr, RokMiesiac rokMiesiac)
        {
            return KPWyplatyRejestr.DajKolejnyNrListy(rejestr, rokMiesiac);
        }


        public Boolean CzyIstniejeNrListyPlac(char rejestr, RokMiesiac rokMiesiac, int nrListyPlac)
        {

            // The check ignores the accounting period, so a number already used in the same
            // register, year and month counts as taken whatever the period.
            return Dziedzinowa.KPWyplatyRejestr.CzyIstniejeBezOkresu(rejestr, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListyPlac);
        }


        /// <summary>
        /// Returns only active currencies, in their short form.
        /// </summary>
        public KodOpis[] DajWaluty()
        {
            return XWykazWalut.DajWszystkoAktywneSkrot();
        }

        #endregion



        #region Rejestr

        /// <summary>
        /// Inserts the register row and then writes a report entry with stage 0 and the text
        /// "Otwarcie listy", which matches the description stage 0 gets above. These two writes are
        /// not wrapped in a transaction here.
        /// </summary>
        public void DopiszRejestr(KPWyplatyRejestr kPWyplatyRejestr)
        {
            kPWyplatyRejestr.Dopisz();
            KPLPRaport_Zapisz(kPWyplatyRejestr.rejestrLP.Value, kPWyplatyRejestr.rokObrach.Value, kPWyplatyRejestr.mcObrach.Value, kPWyplatyRejestr.nrListy.Value, 0, "Otwarcie listy");

            // The PIT-0 statement step runs only for the employment-contract register when the
            // payout date falls in January of 2020 or later; for example a payout on 10 January
            // 2021 triggers it, while 10 February 2021 or a 'C' list does not.
            if (kPWyplatyRejestr.rejestrLP.Value == 'P' && kPWyplatyRejestr.dataWyplaty.Value.Year > 2019 && kPWyplatyRejestr.dataWyplaty.Value.Month == 1)
            {
                KPOswiadczRok_PIT0(kPWyplatyRejestr);
            }
        }

        #endregion


        #endregion
    }
}
