/*
 * Serves the "Słownik rodzajów przychodów" dictionary. Each public entry point first checks the
 * "KP", "SLOW", "SLPRZYCH" permission, then opens the SlRodzPrzy form as a dialog, as a modeless
 * window, or as a lookup that returns a KPSlRodzPrzy. The form gets this controller, and the
 * internal methods handle loading, adding, modifying and deleting KPSlRodzPrzy entries and moving
 * XSlSkPl rows between codes. SzukajRodzajPrzych stores the requested code before the form is
 * created. The code is exposed through KodPrzych. The TypPodatku, RejestryWyplat and TypKUP tables
 * are filled from fixed values in code, not read from storage.
 */
using System;
using System.Windows.Forms;

using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra;
using Infra.KP.Dziedzinowa;

namespace Infra.KP.Slowniki
{
    [InfraExecutable("Infra", "Słownik rodzajów przychodów")]
    public class CntrlKPSlRodzPrzy
    {
        private Uprawnienia upr = null;

        public CntrlKPSlRodzPrzy(Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>
        /// Starts empty and is changed only by SzukajRodzajPrzych, so it keeps the last code passed
        /// there for later calls.
        /// </summary>
        private String kodPrzych = "";
        public String KodPrzych 
        {
            get 
            {
                return kodPrzych;
            } 
        }

        /// <summary>
        /// Builds a new controller on every call; nothing is cached between calls.
        /// </summary>
        public static CntrlKPSlRodzPrzy DajUchwyt(Uprawnienia upr)
        {
            return new CntrlKPSlRodzPrzy(upr);
        }

        [InfraExecutable("NKP", "Słownik rodzajów przychodów")]
        [InfraPerm("KP", "SLOW", "SLPRZYCH")]
        public void PokazSlownik()
        {
            // Same as the two-argument overload with a modal form and no owner window.
            PokazSlownik(true, null);
        }

        public void PokazSlownik(bool modal, IWin32Window oknoRodzica)
        {
            // Without the permission only the message is shown and no form is created.
            if (!upr.CzyUprawniony("KP", "SLOW", "SLPRZYCH")) OknaDialogowe.BrakUprawnieniaDoFunkcji();
            else
            {
                SlRodzPrzy itemSlownik = new SlRodzPrzy(upr, this);
                if (modal)
                {
                    itemSlownik.ShowDialog(oknoRodzica);
                    // The modal form is disposed once ShowDialog returns; the modeless branch
                    // leaves the form open, so it is not disposed here.
                    itemSlownik.Dispose();
                }
                else itemSlownik.Show(oknoRodzica);
            }
        }

        /// <summary>
        /// Returns null when the permission is missing; otherwise returns the result of the form's
        /// Szukaj.
        /// </summary>
        public KPSlRodzPrzy Szukaj(IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("KP", "SLOW", "SLPRZYCH"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return null;
            }
            else
            {
                SlRodzPrzy itemSlownik = new SlRodzPrzy(upr, this);
                return itemSlownik.Szukaj(oknoRodzica);
            }
        }

        public KPSlRodzPrzy SzukajRodzajPrzych(String kodPrzych, IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("KP", "SLOW", "SLPRZYCH"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return null;
            }
            // Set before the form is built, so the new code is already in KodPrzych while the form
            // exists.
            this.kodPrzych = kodPrzych;
            using (SlRodzPrzy itemSlownik = new SlRodzPrzy(upr, this))
            {
                return itemSlownik.Szukaj(oknoRodzica);
            }
        }        
    
        /// <summary>
        /// True only when no XSlSkPl record uses the entry's kodPrzych. If any component still
        /// carries that code, the result is false.
        /// </summary>
        internal bool CheckDelete(KPSlRodzPrzy ent)
        {
            bool state = true;

            state = !XSlSkPl.HasRecordsWithKodPrzychodu(ent.kodPrzych);

            return state;
        }


        internal void DodajInt(KPSlRodzPrzy ent)
        {
            ent.Dopisz();
        }

        internal void ModyfikujInt(KPSlRodzPrzy ent)
        {
            ent.Modyfikuj();
        }

        /// <summary>
        /// Deletes every KPTPrzychPIT record with the entry's code, one at a time, and only then
        /// deletes the entry itself.
        /// </summary>
        internal void Usun(KPSlRodzPrzy ent)
        {
            KPSlRodzPrzyDS ds = new KPSlRodzPrzyDS();
            KPTPrzychPIT.DajRekordyByKodPrzych(ds, ent.kodPrzych);
            foreach(System.Data.DataRow r in ds.KPTPrzychPIT)
            {
                KPTPrzychPIT p = KPTPrzychPIT.DataRow2KPTPrzychPIT(r);
                p.Usun();
            }
            ent.Usun();
        }

        internal void GetSkladniki(KPSlRodzPrzy ent, KPSlRodzPrzyDS ds)
        {
            // Clearing first keeps repeated loads from adding the same rows twice.
            ds.XSlSkPl.Clear();
            XSlSkPl.DajKodPrzych(ent.kodPrzych, ds);
        }

        internal KPSKLPLDataSet.XSlSkPlDataTable GetSkladnikiAll()
        {
            KPSKLPLDataSet ds = new KPSKLPLDataSet();
            // Gives the pool of XSlSkPl rows offered in the set editor, loaded with the argument
            // "W".
            XSlSkPl.DajPustyKodPrzychIEwid(ds, "W");
            return ds.XSlSkPl;
        }

        internal KPSKLPLDataSet.XSlSkPlDataTable GetSkladniki(KPSlRodzPrzy ent)
        {
            KPSKLPLDataSet ds = new KPSKLPLDataSet();
            XSlSkPl.DajKodPrzych(ent.kodPrzych, ds);
            return ds.XSlSkPl;
        }

        internal KPSlRodzPrzyDS GetData(KPSlRodzPrzyDS ds)
        {
            ds.KPSlRodzPrzy.Clear();
            KPSlRodzPrzy.DajWszystkoZOpisem(ds);
            return ds;
        }

        /// <summary>
        /// Loads the rows now linked to the entry and the available pool, then shows the editor.
        /// Changes are saved only when the dialog reports isOK, by matching KodSkl values between
        /// the old and new sets.
        /// </summary>
        internal void EdycjaZestawu(KPSlRodzPrzy ent, IWin32Window oknoRodzica)
        {
            KPSKLPLDataSet.XSlSkPlDataTable dt = GetSkladniki(ent);
            KPSKLPLDataSet.XSlSkPlDataTable dtSkAll = GetSkladnikiAll();
            foreach (KPSKLPLDataSet.XSlSkPlRow r in dt)
            {
                if (r.KodPrzych == ent.kodPrzych) { }
            }
            
            FormModyfikacjaZestawu dlg = new FormModyfikacjaZestawu(dtSkAll, dt, ent, this);
            dlg.ShowDialog(oknoRodzica);
            if (dlg.isOK)
            {
                // Rows that were linked but are missing from dlg.dtSklAkt lose their code. For
                // example, with {A,B} before and {B,C} after, A gets "" and C gets the entry's
                // code, while B is not touched.
                foreach (KPSKLPLDataSet.XSlSkPlRow r in dt)
                {
                    KPSKLPLDataSet.XSlSkPlRow row = XSlSkPl.FindByKodSkl(dlg.dtSklAkt, r.KodSkl);
                    if (row != null)
                    {
                    }
                    else
                    {
                        XSlSkPl ent1;
                        ent1 = XSlSkPl.DajObiekt(r.KodSkl);
                        // A KodSkl with no stored object is skipped without error.
                        if (ent1 != null)
                        {
                            ent1.kodPrzych = "";
                            ent1.Modyfikuj();
                        }
                    }
                }
                // Rows only in the new set are given the entry's code and saved.
                foreach (KPSKLPLDataSet.XSlSkPlRow r in dlg.dtSklAkt)
                {
                    KPSKLPLDataSet.XSlSkPlRow row = XSlSkPl.FindByKodSkl(dt, r.KodSkl);
                    if (row != null)
                    {
                    }
                    else
                    {
                        XSlSkPl ent1;
                        ent1 = XSlSkPl.DajObiekt(r.KodSkl);
                        if (ent1 != null)
                        {
                            ent1.kodPrzych = ent.kodPrzych;
                            ent1.Modyfikuj();
                        }
                    }
                }
            }
            dlg.Dispose();
        }


        /// <summary>
        /// Appends the fixed choices to the three tables without clearing them first.
        /// </summary>
        internal void GetAdditionalDataToDS(KPSlRodzPrzyDS ds)
        {
            KPSlRodzPrzyDS.TypPodatkuRow r = ds.TypPodatku.NewTypPodatkuRow();
            r.id = 'Z';
            r.nazwa = "Zaliczka";
            ds.TypPodatku.Rows.Add(r);

            r = ds.TypPodatku.NewTypPodatkuRow();
            r.id = 'R';
            r.nazwa = "Ryczałt";
            ds.TypPodatku.Rows.Add(r);

            KPSlRodzPrzyDS.RejestryWyplatRow rw;
            rw = ds.RejestryWyplat.NewRejestryWyplatRow();
            rw.id = 'P';
            rw.nazwa = "P - umowy o pracę";
            ds.RejestryWyplat.Rows.Add(rw);
            rw = ds.RejestryWyplat.NewRejestryWyplatRow();
            rw.id = 'C';
            rw.nazwa = "C - umowy cywilnoprawne";
            ds.RejestryWyplat.Rows.Add(rw);

            KPSlRodzPrzyDS.TypKUPRow kur;
            kur = ds.TypKUP.NewTypKUPRow();
            kur.id = 'P';
            kur.Nazwa = "Procentowe";
            ds.TypKUP.Rows.Add(kur);
            kur = ds.TypKUP.NewTypKUPRow();
            kur.id = 'S';
            kur.Nazwa = "Stałe";
            ds.TypKUP.Rows.Add(kur);
            kur = ds.TypKUP.NewTypKUPRow();
            kur.id = 'B';
            kur.Nazwa = "Bez";
            ds.TypKUP.Rows.Add(kur);
        }

    }
}
