/*
 * Steps a payroll list back one stage at a time. The stage is chosen from the list's register
 * record and the highest stage among its components. KPLPRejestr_Cofnij checks three things in
 * order: the passed-to-FK mark, the closing mark, then the numeric stage. It asks the operator to
 * confirm, and inside one ITransakcjaBD it runs the matching per-person undo helper for each
 * person row the branch's stage filter accepts, then appends a KPWyplatyRaport log entry. The
 * per-person helpers KPLPEtap0x_Wycofaj and KPLPEtap10_Wycofaj each undo components through
 * KPWyplatySkladniki and then call KPLPRejestr_Osoba for the same person. A No answer returns
 * before anything is written.
 */
#define ImpAutoPotracenie

using C1.Win.C1TrueDBGrid;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.Testy;
using Infra.Typy;
using Infra.XInfra;
using Infra.XInfra.Wspolne;
using Infra.XInfra.XKP.Dziedzinowa;
using System;
using System.Windows.Forms;
using Infra.KP.ListaPlac.Rejestr;

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
    {
        #region Cofanie etapu

        /// <summary>
        /// The register letter, year/month and list number, together with the current okresO, key
        /// every read and write below. Each call undoes at most one step. For example, a closed
        /// list that was also passed to FK only gets its FK mark cleared, and a second call is
        /// needed to reopen it. A stage below zero matches no branch, so nothing happens.
        /// </summary>
        public void KPLPRejestr_Cofnij(char rejestr, RokMiesiac rokMiesiac, int nrListy)
        {
            // Every lookup, undo and delete below uses this same okresO.
            int okresO = CntrlXOkresy.okresFirmy.okresO;

            // The FK mark is tested before the closing mark, so these two marks are always undone
            // in that order.
            var rejestrRecord = KPWyplatyRejestr.DajObiekt(okresO, rejestr, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy);
            if (rejestrRecord.dataPrzekazFK != null)
            {
                // Answering No returns at once, before any transaction is opened.
                var odp1 = MessageBox.Show("" + string.Format("Czy na pewno ustawić atrybut listy {0:0000}/{1:00}/{2} na: nie przekazano do FK?", rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy), "Cofanie etapu", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (odp1 == DialogResult.No) return;
                using (var tr = IoC.DajObiekt<XInfra.Wspolne.ITransakcjaBD>())
                {
                    // Clearing both the date and the operator marks the list as not passed to FK.
                    // The closing date is left untouched, so the list stays closed.
                    rejestrRecord.dataPrzekazFK = null;
                    rejestrRecord.operPrzekazFK = string.Empty;
                    rejestrRecord.Modyfikuj();
                    // The log entry is appended inside the transaction, after the record change,
                    // so both are committed together. The zero arguments carry no amounts.
                    var log = new KPWyplatyRaport(rejestr, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy, DateTime.Now, 0, "Wycofany etap: przekazanie do FK", 0, 0m, upr.Login, DateTime.Now);
                    log.Dopisz();
                    tr.ZatwierdzPrzyDispose();
                }
                return;
            }
            else if (rejestrRecord.dataZamkniecia != null)
            {
                var odp1 = MessageBox.Show(string.Format("Czy otworzyć ponownie listę płac {0:0000}/{1:00}/{2}?", rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy), "Cofanie etapu", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (odp1 == DialogResult.No) return;
                using (var tr = IoC.DajObiekt<XInfra.Wspolne.ITransakcjaBD>())
                {
                    // Reopening starts with KPPodatekListaOtworz inside the same transaction, and
                    // only then clears the closing date and operator.
                    KPPodatekListaOtworz(rejestr, rokMiesiac, nrListy);
                    rejestrRecord.dataZamkniecia = null;
                    rejestrRecord.operZamyka = string.Empty;
                    rejestrRecord.Modyfikuj();
                    var log = new KPWyplatyRaport(rejestr, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy, DateTime.Now, 0, "Lista ponowanie otwarta", 0, 0m, upr.Login, DateTime.Now);
                    log.Dopisz();
                    tr.ZatwierdzPrzyDispose();
                }
                return;
            }

            int etap;
            // The highest stage comes back as a string. If it is not a whole number, etap becomes
            // 0, which leads to the delete-list branch at the end.
            var maxEtap = DajMaksymalnyEtapKPWyplatySkladniki(rejestr, rokMiesiac, nrListy);
            if (!int.TryParse(maxEtap, out etap)) etap = 0;

            int ile_udostepnionych;
            int ile_nieprzeniesionych;
            int ile_nieudostepnionych;
            // Fills three transfer counts for this list; only ile_nieprzeniesionych and
            // ile_nieudostepnionych are used below.
            KPWyplatyPrzelewy.DajInformacjeOPrzelewachDlaListy(okresO, rejestr, rokMiesiac, nrListy, out ile_udostepnionych, out ile_nieprzeniesionych, out ile_nieudostepnionych);
            // Any positive ile_nieprzeniesionych forces stage 41 regardless of the components. For
            // example, a list whose components top out at 20 but that has two such transfers goes
            // to the 41 branch.
            if (ile_nieprzeniesionych > 0) etap = 41;
            if (etap == 41)
            {
                // Any transfer already passed to the bank program means the transfers were
                // carried out. The branch then only warns and writes nothing.
                if (ile_nieudostepnionych > 0)
                {
                    MessageBox.Show("" + "Przelewy zostały zrealizowane. Wycofanie etapu nie jest możliwe.",
                        "Cofanie etapu", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    var odp1 = MessageBox.Show("" + "Kwoty przelewów z listy płac zostały udostępnione do programu bankowego." +
                        " Możeszy wycofać obliczone przelewy, jeśli nie zostały zrealizowane. Czy kontynuować?",
                        "Cofanie etapu", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (odp1 == DialogResult.No) return;
                    // Person rows are read into a fresh dataset before the transaction opens, and
                    // the loop works on this copy.
                    var dsRejestr = new DSKPLpRejestr();
                    KPWyplatyOsoby.DajWszystkoDlaRejestru(okresO, rejestr, rokMiesiac, nrListy, true, dsRejestr);
                    using (var tr = IoC.DajObiekt<XInfra.Wspolne.ITransakcjaBD>())
                    {
                        // Only persons at stage 40 or above are handed to KPLPEtap41_Wycofaj. Rows
                        // whose Etap is not a whole number are skipped.
                        foreach (DSKPLpRejestr.KPWyplatyOsobyRow row in dsRejestr.KPWyplatyOsoby)
                        {
                            int etap1;
                            if (!int.TryParse(row.Etap, out etap1)) continue;
                            if (etap1 < 40) continue;

                            var osoba = KPWyplatyOsoby.DataRow2KPWyplatyOsoby(row);
                            KPLPEtap41_Wycofaj(osoba);
                        }
                        var log = new KPWyplatyRaport(rejestr, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy, DateTime.Now, 0, "Wycofany etap: dopuszczenie przelewów do HB", 0, 0m, upr.Login, DateTime.Now);
                        log.Dopisz();
                        tr.ZatwierdzPrzyDispose();
                    }
                }
            }
            else if (etap == 40)
            {
                // Stage exactly 40. Persons at 40 or above go through KPLPEtap40_Wycofaj, and the
                // whole branch shares one transaction and one log entry.
                var odp1 = MessageBox.Show("" + "Operacja usunie wszystkie wyliczone kwoty przelewów dla listy płac. Czy kontynuować?",
                    "Cofanie etapu", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (odp1 == DialogResult.No) return;
                var dsRejestr = new DSKPLpRejestr();
                KPWyplatyOsoby.DajWszystkoDlaRejestru(okresO, rejestr, rokMiesiac, nrListy, true, dsRejestr);
                using (var tr = IoC.DajObiekt<XInfra.Wspolne.ITransakcjaBD>())
                {
                    foreach (DSKPLpRejestr.KPWyplatyOsobyRow row in dsRejestr.KPWyplatyOsoby)
                    {
                        int etap1;
                        if (!int.TryParse(row.Etap, out etap1)) continue;
                        if (etap1 < 40) continue;

                        var osoba = KPWyplatyOsoby.DataRow2KPWyplatyOsoby(row);
                        KPLPEtap40_Wycofaj(osoba);
                    }
                    var log = new KPWyplatyRaport(rejestr, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy, DateTime.Now, 0, "Wycofany etap: przelewy", 0, 0m, upr.Login, DateTime.Now);
                    log.Dopisz();
                    tr.ZatwierdzPrzyDispose();
                }
            }
            else if (etap > 30)
            {
                // Reached for any stage above 30 other than 40 and 41, for example 35 or 50.
                var odp1 = MessageBox.Show("" + "Operacja przywróci wyniki wynikające z algorytmów wyliczenia. Wykonać?",
                    "Cofanie etapu", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (odp1 == DialogResult.No) return;
                var dsRejestr = new DSKPLpRejestr();
                KPWyplatyOsoby.DajWszystkoDlaRejestru(okresO, rejestr, rokMiesiac, nrListy, true, dsRejestr);
                using (var tr = IoC.DajObiekt<XInfra.Wspolne.ITransakcjaBD>())
                {
                    foreach (DSKPLpRejestr.KPWyplatyOsobyRow row in dsRejestr.KPWyplatyOsoby)
                    {
                        int etap1;
                        if (!int.TryParse(row.Etap, out etap1)) continue;
                        // Example: with the list at 35, a person at 35 is undone and one at 25 is
                        // kept, since only stages above 30 pass.
                        if (etap1 <= 30) continue;
                                                
                        var osoba = KPWyplatyOsoby.DataRow2KPWyplatyOsoby(row);
                        KPLPEtap3x_Wycofaj(osoba);
                    }
                    var log = new KPWyplatyRaport(rejestr, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy, DateTime.Now, 0, "Wycofany etap 3x", 0, 0m, upr.Login, DateTime.Now);
                    log.Dopisz();
                    tr.ZatwierdzPrzyDispose();
                };
                return;
            }
            else if (etap >= 20)
            {
                // Stages 20 to 30 inclusive land here. Persons at 20 or above are undone by
                // KPLPEtap2x_Wycofaj.
                var odp1 = MessageBox.Show("" + "Operacja wycofa wyniki automatycznych obliczeń. Wykonać?",
                    "Cofanie etapu", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (odp1 == DialogResult.No) return;
                var dsRejestr = new DSKPLpRejestr();
                KPWyplatyOsoby.DajWszystkoDlaRejestru(okresO, rejestr, rokMiesiac, nrListy, true, dsRejestr);
                using (var tr = IoC.DajObiekt<XInfra.Wspolne.ITransakcjaBD>())
                {
                    foreach (DSKPLpRejestr.KPWyplatyOsobyRow row in dsRejestr.KPWyplatyOsoby)
                    {
                        int etap1;
                        if (!int.TryParse(row.Etap, out etap1)) continue;
                        if (etap1 < 20) continue;

                        var osoba = KPWyplatyOsoby.DataRow2KPWyplatyOsoby(row);
                        KPLPEtap2x_Wycofaj(osoba);
                    }
                    var log = new KPWyplatyRaport(rejestr, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy, DateTime.Now, 0, "Wycofany etap obliczeń", 0, 0m, upr.Login, DateTime.Now);
                    log.Dopisz();
                    tr.ZatwierdzPrzyDispose();
                }
            }
            else if (etap > 10)
            {
                // Stages 11 to 19. The filter below accepts persons above 10, so a person at
                // exactly 10 is left alone.
                var odp1 = MessageBox.Show("" + "Operacja wycofa etap importu. Wykonać?",
                    "Cofanie etapu", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (odp1 == DialogResult.No) return;
                var dsRejestr = new DSKPLpRejestr();
                KPWyplatyOsoby.DajWszystkoDlaRejestru(okresO, rejestr, rokMiesiac, nrListy, true, dsRejestr);
                using (var tr = IoC.DajObiekt<XInfra.Wspolne.ITransakcjaBD>())
                {
                    foreach (DSKPLpRejestr.KPWyplatyOsobyRow row in dsRejestr.KPWyplatyOsoby)
                    {
                        int etap1;
                        if (!int.TryParse(row.Etap, out etap1)) continue;
                        if (etap1 <= 10) continue;

                        var osoba = KPWyplatyOsoby.DataRow2KPWyplatyOsoby(row);
                        KPLPEtap1x_Wycofaj(osoba);
                    }
                    var log = new KPWyplatyRaport(rejestr, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy, DateTime.Now, 0, "Wycofany etap importu", 0, 0m, upr.Login, DateTime.Now);
                    log.Dopisz();
                    tr.ZatwierdzPrzyDispose();
                }
            }
            else if (etap == 10)
            {
                // Exactly stage 10. Unlike the other branches, only persons whose stage equals 10
                // are undone.
                var odp1 = MessageBox.Show("" + "Operacja wycofa etap generowania. Wykonać?",
                   "Cofanie etapu", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (odp1 == DialogResult.No) return;
                var dsRejestr = new DSKPLpRejestr();
                KPWyplatyOsoby.DajWszystkoDlaRejestru(okresO, rejestr, rokMiesiac, nrListy, true, dsRejestr);
                // The whole-list loan undo runs only when the global parameter ProgPS holds the
                // text T. It is called before the transaction below is opened.
                if (XInfra.XKP.Dziedzinowa.KPParGlob.DajObiekt(0, "ProgPS").tekstParam == "T") KPLPEtap10_pozyczkiWycofajWszystko(rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy);
                using (var tr = IoC.DajObiekt<XInfra.Wspolne.ITransakcjaBD>())
                {
                    foreach (DSKPLpRejestr.KPWyplatyOsobyRow row in dsRejestr.KPWyplatyOsoby)
                    {
                        int etap1;
                        if (!int.TryParse(row.Etap, out etap1)) continue;
                        if (etap1 != 10) continue;

                        var osoba = KPWyplatyOsoby.DataRow2KPWyplatyOsoby(row);
                        KPLPEtap10_Wycofaj(osoba);
                    }
                    var log = new KPWyplatyRaport(rejestr, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy, DateTime.Now, 0, "Wycofany etap generowania", 0, 0m, upr.Login, DateTime.Now);
                    log.Dopisz();
                    tr.ZatwierdzPrzyDispose();
                }
            }
            else if (etap > 0)
            {
                // Stages 1 to 9. Every person with a positive stage is undone by
                // KPLPEtap0x_Wycofaj.
                var odp1 = MessageBox.Show("" + "Operacja usunie dane wprowadzone przez operatora. Wykonać?",
                    "Cofanie etapu", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (odp1 == DialogResult.No) return;
                var dsRejestr = new DSKPLpRejestr();
                KPWyplatyOsoby.DajWszystkoDlaRejestru(okresO, rejestr, rokMiesiac, nrListy, true, dsRejestr);
                using (var tr = IoC.DajObiekt<XInfra.Wspolne.ITransakcjaBD>())
                {
                    foreach (DSKPLpRejestr.KPWyplatyOsobyRow row in dsRejestr.KPWyplatyOsoby)
                    {
                        int etap1;
                        if (!int.TryParse(row.Etap, out etap1)) continue;
                        if (etap1 <= 0) continue;

                        var osoba = KPWyplatyOsoby.DataRow2KPWyplatyOsoby(row);
                        KPLPEtap0x_Wycofaj(osoba);
                    }
                    var log = new KPWyplatyRaport(rejestr, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy, DateTime.Now, 0, "Wycofane dane wprowadzone przez operatora", 0, 0m, upr.Login, DateTime.Now);
                    log.Dopisz();
                    tr.ZatwierdzPrzyDispose();
                }
            }
            else if (etap == 0)
            {
                var dsRejestr = new DSKPLpRejestr();
                KPWyplatyOsoby.DajWszystkoDlaRejestru(okresO, rejestr, rokMiesiac, nrListy, true, dsRejestr);
                // The person count only selects the prompt wording; a Yes to either prompt leads
                // to deletion.
                if (dsRejestr.KPWyplatyOsoby.Count == 0)
                {
                    var odp1 = MessageBox.Show("" + string.Format("Czy usunąć listę o numerze {0:0000}/{1:00}/{2} z rejestru {3}?", rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy, rejestr),
                        "Cofanie etapu", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (odp1 == DialogResult.No) return;
                }
                else
                {
                    var odp1 = MessageBox.Show("" + string.Format("Lista zawiera składniki. Czy usunąć listę o numerze {0:0000}/{1:00}/{2} z rejestru {3}?", rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy, rejestr),
                        "Cofanie etapu", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (odp1 == DialogResult.No) return;
                }
                using (var tr = IoC.DajObiekt<XInfra.Wspolne.ITransakcjaBD>())
                {
                    // Components are removed before persons, and both before the register record
                    // itself. With no person rows, only the record is deleted.
                    if (dsRejestr.KPWyplatyOsoby.Count != 0)
                    {
                        KPWyplatySkladniki.UsunWszystkieSkladnikiListyPlac(okresO, rejestr, rokMiesiac, nrListy);
                        KPWyplatyOsoby.UsunWszystkieOsobyListyPlac(okresO, rejestr, rokMiesiac, nrListy);
                    }
                    rejestrRecord.Usun();
                    var log = new KPWyplatyRaport(rejestr, rokMiesiac.Rok, rokMiesiac.Miesiac, nrListy, DateTime.Now, 0, "Lista usunięta z rejestru", 0, 0m, upr.Login, DateTime.Now);
                    log.Dopisz();
                    tr.ZatwierdzPrzyDispose();                    
                }
                return;
            }
        }

        /// <summary>
        /// Undoes operator-entered data for one person. The person's key fields, rebuilt into a
        /// RokMiesiac, are passed both to the component undo and to KPLPRejestr_Osoba.
        /// </summary>
        private void KPLPEtap0x_Wycofaj(KPWyplatyOsoby kPWyplatyOsoby)
        {
            using (var tr = IoC.DajObiekt<XInfra.Wspolne.ITransakcjaBD>())
            {
                // Each .Value throws if that nullable key field is null; nrUmowyWyplaty is passed
                // without .Value.
                KPWyplatySkladniki.WycofajEtapListyPlac0x(kPWyplatyOsoby.okresO.Value, kPWyplatyOsoby.rejestrLP.Value,
                    new RokMiesiac(kPWyplatyOsoby.rokObrach.Value, kPWyplatyOsoby.mcObrach.Value), kPWyplatyOsoby.nrListy.Value,
                    kPWyplatyOsoby.nrEwid.Value, kPWyplatyOsoby.nrUmowyWyplaty);
                // KPLPRejestr_Osoba runs after the component undo, with the same key and inside
                // this transaction, so it sees the components as they are after the undo.
                KPLPRejestr_Osoba(kPWyplatyOsoby.rejestrLP.Value, new RokMiesiac(kPWyplatyOsoby.rokObrach.Value, kPWyplatyOsoby.mcObrach.Value), kPWyplatyOsoby.nrListy.Value,
                    kPWyplatyOsoby.nrEwid.Value, kPWyplatyOsoby.nrUmowyWyplaty);
                tr.ZatwierdzPrzyDispose();
            }
        }

        /// <summary>
        /// Undoes the generation stage for one person. For register C it first clears the payout
        /// flag on a linked KPUCRachunki record, then undoes the stage-10 components and calls
        /// KPLPRejestr_Osoba.
        /// </summary>
        private void KPLPEtap10_Wycofaj(KPWyplatyOsoby kPWyplatyOsoby)
        {
            using (var tr = IoC.DajObiekt<XInfra.Wspolne.ITransakcjaBD>())
            {
                // Only register C touches a KPUCRachunki record; other registers go straight to
                // the component undo.
                if (kPWyplatyOsoby.rejestrLP.Value == 'C')
                {
                    var kPWyplatySkladniki = KPWyplatySkladniki.DajObiektEtap(kPWyplatyOsoby.okresO.Value, kPWyplatyOsoby.rejestrLP.Value, kPWyplatyOsoby.rokObrach.Value, 
                        kPWyplatyOsoby.mcObrach.Value, kPWyplatyOsoby.nrListy.Value, kPWyplatyOsoby.nrEwid.Value, kPWyplatyOsoby.nrUmowyWyplaty, "10");
                    if (kPWyplatySkladniki != null)
                    {
                        // The record is found from the person's nrEwid, typUmowy and
                        // nrUmowyWyplaty plus the nrDokumZrodlo of that person's stage-10
                        // component. If either lookup returns null, this step is skipped.
                        var umowa = KPUCRachunki.DajObiekt(kPWyplatyOsoby.nrEwid.Value, kPWyplatyOsoby.typUmowy.Value, kPWyplatyOsoby.nrUmowyWyplaty, kPWyplatySkladniki.nrDokumZrodlo);
                        if (umowa != null)
                        {
                            umowa.wskWyplaty = false;
                            // The cleared wskWyplaty is saved by passing the record's own
                            // nrRachunku and dataRachunku to Modyfikuj.
                            umowa.Modyfikuj(umowa.nrRachunku.Value, umowa.dataRachunku.Value);
                        }
                    }
                }
                // Runs for every register, after the C-only step, so the component with
                // nrDokumZrodlo is still readable when the account record is looked up.
                KPWyplatySkladniki.WycofajEtapListyPlac10(kPWyplatyOsoby.okresO.Value, kPWyplatyOsoby.rejestrLP.Value,
                    new RokMiesiac(kPWyplatyOsoby.rokObrach.Value, kPWyplatyOsoby.mcObrach.Value), kPWyplatyOsoby.nrListy.Value,
                    kPWyplatyOsoby.nrEwid.Value, kPWyplatyOsoby.nrUmowyWyplaty);
                KPLPRejestr_Osoba(kPWyplatyOsoby.rejestrLP.Value, new RokMiesiac(kPWyplatyOsoby.rokObrach.Value, kPWyplatyOsoby.mcObrach.Value), kPWyplatyOsoby.nrListy.Value,
                    kPWyplatyOsoby.nrEwid.Value, kPWyplatyOsoby.nrUmowyWyplaty);
                tr.ZatwierdzPrzyDispose();
            }
        }
        #endregion
    }
}
