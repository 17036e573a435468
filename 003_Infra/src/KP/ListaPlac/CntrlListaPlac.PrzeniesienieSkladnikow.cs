/*
 * Moves pay components for one person from one payroll list to another list with the same period,
 * register, year and month. It can move all of them or only the one whose position id matches the
 * chosen component. Before any write it refuses the move if the source has an "X3P" component
 * while its list reports a positive zaplStary, or if the target list is closed. Inside one
 * transaction it adds the person to the target list if needed and re-inserts each component there.
 * It then repoints linked KPZasChor records and recalculates the person on both lists.
 */
using System;
using System.Data;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.XInfra;
using Infra.XInfra.Wspolne;
using Infra.Testy;
using Infra.Typy;

namespace Infra.KP.ListaPlac
{
    public partial class CntrlListaPlac
    {
        /// <summary>
        /// Wszystkie składniki danej osoby (lub tylko wybrany składnik) przeniesie do innej listy
        /// </summary>
        /// <param name="listaPlacOsoby">reprezentuje osobę na liście płac źródłowej</param>
        /// <param name="nrListyDocelowej">numer listy płac docelowej</param>
        /// <param name="wybranySkladnik">jeżeli podany, przenoszony jest tylko ten składnik</param>
        public void KPWyplatyPrzeniesSkladniki(KPWyplatyOsoby listaPlacOsoby, Int32 nrListyDocelowej, KPWyplatySkladniki wybranySkladnik = null) {
            // The transfer query receives only list-level keys and no nrEwid, so a positive
            // zaplStary anywhere on the source list blocks the move once this person has an "X3P"
            // component.
            if (KPWyplatySkladniki.CzyIstnieje(listaPlacOsoby.okresO.Value, listaPlacOsoby.rejestrLP.Value, listaPlacOsoby.rokObrach.Value, listaPlacOsoby.mcObrach.Value, listaPlacOsoby.nrListy.Value, listaPlacOsoby.nrEwid.Value, listaPlacOsoby.nrUmowyWyplaty, "X3P")) {
                int pozycje, zaplStary, zaplNowy;
                KPWyplatyPrzelewy.DajInformacjeOPrzelewachDlaListy(listaPlacOsoby.okresO.Value, listaPlacOsoby.rejestrLP.Value, new RokMiesiac(listaPlacOsoby.rokObrach.Value, listaPlacOsoby.mcObrach.Value), listaPlacOsoby.nrListy.Value, out pozycje, out zaplStary, out zaplNowy);
                if (zaplStary > 0)
                    throw new InvalidOperationException("Nie można przenieść osoby która posiada przelew a lista jest dopuszczona do HB");
            }
            // The target is looked up with the source's period, register, year and month, because
            // only the list number differs; a closed target throws before anything is written.
            if (KPWyplatyRejestr.DajCzyListaZamknieta(listaPlacOsoby.okresO.Value, listaPlacOsoby.rejestrLP.Value, new RokMiesiac(listaPlacOsoby.rokObrach.Value, listaPlacOsoby.mcObrach.Value), nrListyDocelowej)) {
                throw new ArgumentException("Lista płac docelowa jest zamknięta");
            }
            // The target person object is built either way, from the source's fields plus the
            // target number, current user and time, because its key values address the moved rows
            // below; it is only inserted when missing.
            bool czyJest = KPWyplatyOsoby.CzyIstnieje(listaPlacOsoby.okresO, listaPlacOsoby.rejestrLP, listaPlacOsoby.rokObrach, listaPlacOsoby.mcObrach, nrListyDocelowej, listaPlacOsoby.nrEwid, listaPlacOsoby.nrUmowyWyplaty, listaPlacOsoby.typUmowy);
            KPWyplatyOsoby wyplatyOsoby = new KPWyplatyOsoby(listaPlacOsoby.okresO, listaPlacOsoby.rejestrLP, listaPlacOsoby.rokObrach, listaPlacOsoby.mcObrach, nrListyDocelowej, listaPlacOsoby.nrEwid, listaPlacOsoby.nrUmowyWyplaty, listaPlacOsoby.typUmowy, listaPlacOsoby.podsDodat, listaPlacOsoby.miejsceWypl
                                                                               , listaPlacOsoby.zaklad, listaPlacOsoby.komorka, listaPlacOsoby.nrDefSO, listaPlacOsoby.lpPozSO, listaPlacOsoby.etap, listaPlacOsoby.nzMiejsceWypl, XInfra.XKP.XKOP.DajStringNazwiskoImiona("XKP", listaPlacOsoby.nrEwid.Value), upr.Login, DateTime.Now);
            using (ITransakcjaBD trans = IoC.DajObiekt<ITransakcjaBD>()) {
                if (!czyJest) {
                    wyplatyOsoby.Dopisz();
                }
                // Rows are read by the source list number before any are moved, so the loop walks
                // a fixed snapshot.
                DataTable lstSkladniki = KPWyplatySkladniki.DajWierszeOkresRejestrRokMiesNrEwidNrListyTypUmowyNrUmowu(listaPlacOsoby.okresO.Value, listaPlacOsoby.rejestrLP.Value, listaPlacOsoby.rokObrach.Value, listaPlacOsoby.mcObrach.Value, listaPlacOsoby.nrEwid.Value, listaPlacOsoby.nrListy.Value, listaPlacOsoby.typUmowy.Value, listaPlacOsoby.nrUmowyWyplaty);
                foreach (DataRow wiersz in lstSkladniki.Rows) {
                    KPWyplatySkladniki wyplatySkladnikiRow = KPWyplatySkladniki.DataRow2KPWyplatySkladniki(wiersz);
                    // If no row matches the chosen idPozycjiLP, nothing is moved, yet both lists
                    // are still recalculated.
                    if (wybranySkladnik != null) {
                        if (wyplatySkladnikiRow.idPozycjiLP != wybranySkladnik.idPozycjiLP) {
                            continue;
                        }
                    }
                    // Usun runs while the row still carries its source list number and position
                    // id; the target values are assigned only afterwards, and the row is then
                    // inserted as new.
                    wyplatySkladnikiRow.Usun();
                    wyplatySkladnikiRow.nrListy = wyplatyOsoby.nrListy;
                    wyplatySkladnikiRow.oper = upr.Login;
                    wyplatySkladnikiRow.dataCzas = DateTime.Now;
                    // The maximum is read again for every row, so moved rows get consecutive ids:
                    // with a target maximum of 7, the first becomes 8 and the second 9.
                    wyplatySkladnikiRow.idPozycjiLP = KPWyplatySkladniki.DajMaxIdPozycjiLP(wyplatyOsoby.okresO.Value, wyplatyOsoby.rejestrLP.Value, wyplatyOsoby.rokObrach.Value, wyplatyOsoby.mcObrach.Value, wyplatyOsoby.nrListy.Value) + 1;
                    wyplatySkladnikiRow.Dopisz();

                    // A component with symbol 'Z' repoints nrListyZas, and one with symbol 'A' and
                    // a type starting with "C" (any case) repoints nrListyAbs, on the record found
                    // by contract type, person and nrZasilku; a missing record is skipped.
                    XSlSkPl slSkPl = XSlSkPl.DajObiekt(wyplatySkladnikiRow.kodSkPl);
                    if (Char.ToUpper(slSkPl.sySlowSkPl) == 'Z') {
                        KPZasChor zasChor = KPZasChor.DajObiekt(wyplatySkladnikiRow.typUmowy, wyplatySkladnikiRow.nrEwid, wyplatySkladnikiRow.nrZasilku);
                        if (zasChor != null) {
                            zasChor.nrListyZas = wyplatyOsoby.nrListy.Value;
                            zasChor.Modyfikuj();
                        }
                    }
                    else if (Char.ToUpper(slSkPl.sySlowSkPl) == 'A' && slSkPl.typSkPl.StartsWith("C", StringComparison.CurrentCultureIgnoreCase)) {
                        KPZasChor zasChor = KPZasChor.DajObiekt(wyplatySkladnikiRow.typUmowy, wyplatySkladnikiRow.nrEwid, wyplatySkladnikiRow.nrZasilku);
                        if (zasChor != null) {
                            zasChor.nrListyAbs = wyplatyOsoby.nrListy.Value;
                            zasChor.Modyfikuj();
                        }
                    }
                }
                // The source and target registers are both recalculated, also when the person row
                // was just added to the target.
                KPLPRejestr_Osoba(listaPlacOsoby.rejestrLP.Value, new RokMiesiac(listaPlacOsoby.rokObrach.Value, listaPlacOsoby.mcObrach.Value), listaPlacOsoby.nrListy.Value, listaPlacOsoby.nrEwid.Value, listaPlacOsoby.nrUmowyWyplaty);
                KPLPRejestr_Osoba(wyplatyOsoby.rejestrLP.Value, new RokMiesiac(wyplatyOsoby.rokObrach.Value, wyplatyOsoby.mcObrach.Value), wyplatyOsoby.nrListy.Value, wyplatyOsoby.nrEwid.Value, wyplatyOsoby.nrUmowyWyplaty);
                // Commit is requested only after all moves and both recalculations have finished
                // without throwing.
                trans.ZatwierdzPrzyDispose();
            }
        }
    }
}
