/*
 * Holds the selection that a group of registered FrmDaneWKontekscie forms share: a list of
 * persons, the selected index and the selected contract. Changing the list or the selected person
 * recomputes whether that person has a contract and proposes a default one. Only then are the
 * forms notified, so their handlers read the new state. Forms join with DodajFormeDoKontekstu and
 * leave with UsunFormeZKontekstu. A form whose handler throws ObjectDisposedException is dropped
 * automatically.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infra.KP.Wspolne.Logika;
using Infra.Bezpieczenstwo;
using Infra.KP.Wspolne.Widok;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.Standardy;
using Infra.XInfra.XKP;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.Testy;
using System.Windows.Forms;
using Infra.KP.Dziedzinowa;
using Infra.KP.Wspolne.DostepDoDanych;

namespace Infra.KP.Wspolne.Model
{
    public class KontekstWybranychOsob
    {
        /// <summary>
        /// Kinds of change that ZglosZdarzenie maps to the form callbacks.
        /// </summary>
        private enum TypZdarzenia
        {
            ZmianaListyOsob,
            ZmianaOsoby,
            ZmianaDanychOsoby,
            ZmianaUmowy,
            ZmianaDanychUmowy,
        }

        #region Pola

        private Uprawnienia upr = null;
        private ICntrlZatrudnienie cntrlZatrudnienie = null;

        /// <summary>
        /// Registered forms; they are notified in the order they were added.
        /// </summary>
        private List<FrmDaneWKontekscie> formy = new List<FrmDaneWKontekscie>();
        /// <summary>
        /// Starts at 0 even for an empty or null list; WybranaOsoba still returns null then,
        /// because 0 is not below LiczbaOsob.
        /// </summary>
        private int wybranaOsobaIndex = 0;
        /// <summary>
        /// May be null; LiczbaOsob counts a null list as 0.
        /// </summary>
        private IKluczXKOP[] listaOsob;

        /// <summary>
        /// Backing field for WybranaUmowaId. It is written through WybranaUmowaIdWew so that
        /// WybranaUmowa stays in step with it.
        /// </summary>
        private UmowaIdentyfikator idUmowy = null;

        #endregion

        public KontekstWybranychOsob(Uprawnienia upr, IKluczXKOP[] listaOsob)
            : this(upr, listaOsob, null, null)
        {
        }

        /// <summary>
        /// No events are raised here, because no form can be registered yet. The IoC lookup must
        /// come before the two calls below, since both use cntrlZatrudnienie.
        /// </summary>
        public KontekstWybranychOsob(Uprawnienia upr, IKluczXKOP[] listaOsob, string kolejnoscSortowania, Form oknoNadrzedne)
        {
            this.upr = upr;
            this.listaOsob = listaOsob;

            cntrlZatrudnienie = IoC.DajObiekt<ICntrlZatrudnienie>();

            this.KolejnoscSortowania = kolejnoscSortowania;
            this.OknoNadrzedne = oknoNadrzedne;

            UstalCzyOsobaMaUmowe();
            ZaproponujUmowe();
        }

        /// <summary>
        /// Indeks wybranej osoby w liście osób. Może być wartość -1, jeśli w liscie nie ma osoby.
        /// </summary>
        public int WybranaOsobaIndex
        {
            get
            {
                return this.wybranaOsobaIndex;
            }
            set
            {
                // Clamps the value to the list. Example: with 3 persons, 5 becomes 2 and -4
                // becomes 0. With an empty list the value goes to 0, then to -1. Nothing is
                // recomputed or raised unless the index actually changes.
                int nowyIndex = value;
                if (nowyIndex < 0)
                {
                    nowyIndex = 0;
                }
                if (!(nowyIndex < this.LiczbaOsob))
                {
                    nowyIndex = this.LiczbaOsob - 1;
                }
                if (this.wybranaOsobaIndex != nowyIndex)
                {
                    this.wybranaOsobaIndex = nowyIndex;
                    // The contract state is recomputed before OnZmianaOsoby, so handlers see the
                    // new person's contract. Forms get no separate ZmianaUmowy event here.
                    UstalCzyOsobaMaUmowe();
                    ZaproponujUmowe();
                    OnZmianaOsoby();
                }
            }
        }

        /// <summary>
        /// Aktualnie wybrana osoba, połączenie numeru ewidencyjnego z nazwiskiem i pierwszym imieniem
        /// </summary>
        public IKluczXKOP WybranaOsoba
        {
            get
            {
                IKluczXKOP wybranaOsoba = null;
                // Guards both the -1 index and a null list.
                if (this.WybranaOsobaIndex >= 0 && this.WybranaOsobaIndex < this.LiczbaOsob)
                {
                    wybranaOsoba = listaOsob[this.WybranaOsobaIndex];
                }
                return wybranaOsoba;
            }
        }

        public IKluczXKOP[] ListaWybranychOsob
        {
            get
            {
                return this.listaOsob;
            }
            set
            {
                // The list counts as changed when the reference differs and either side is null or
                // the elements differ in order or content. Two null lists, or the same persons in
                // the same order, are a no-op.
                if (this.listaOsob != value && (this.listaOsob == null || value == null || !this.listaOsob.SequenceEqual(value)))
                {
                    this.listaOsob = value;
                    // For a null list the index is left as it is; WybranaOsoba returns null
                    // anyway, since LiczbaOsob is 0.
                    if (this.listaOsob != null)
                    {
                        // An index past the end is moved to the last element, and -1 to the first
                        // element of a non-empty list. A new empty list gives -1.
                        if (!(this.wybranaOsobaIndex < this.listaOsob.Length))
                        {
                            this.wybranaOsobaIndex = this.listaOsob.Length - 1;
                        }
                        else if (this.wybranaOsobaIndex < 0)
                        {
                            this.wybranaOsobaIndex = 0;
                        }
                    }
                    // The contract is cleared first, because ZaproponujUmowe does nothing when no
                    // person is selected. An empty or null list therefore ends with no contract.
                    this.WybranaUmowaIdWew = null;
                    UstalCzyOsobaMaUmowe();
                    ZaproponujUmowe();
                    // The list event always goes before the person event. ZmianaOsoby fires even
                    // when the index itself did not move.
                    OnZmianaListyWybranychOsob();
                    OnZmianaOsoby();
                }
            }
        }

        /// <summary>
        /// Liczba osób w liście wybranych osób
        /// </summary>
        public int LiczbaOsob
        {
            get
            {
                // Goes through the property, so a null list gives 0.
                return this.ListaWybranychOsob == null ? 0 : this.ListaWybranychOsob.Length;
            }
        }

        public string KolejnoscSortowania
        {
            get;
            private set;
        }

        public UmowaIdentyfikator WybranaUmowaId
        {
            get
            {
                return this.idUmowy;
            }
            set
            {
                // Raises ZmianaUmowy only on a real change, compared with
                // UmowaIdentyfikator.Equals. Setting null over null, or an equal id, does nothing.
                // The full contract is loaded before forms are notified.
                if (!(this.idUmowy == null && value == null) && !(this.idUmowy != null && this.idUmowy.Equals(value)))
                {
                    this.WybranaUmowaIdWew = value;
                    this.OnZmianaUmowy();
                }
            }
        }

        /// <summary>
        /// Stores the id and loads the matching contract through DajUmowe, or clears it for null.
        /// It raises no event, so the internal recomputations use it directly.
        /// </summary>
        private UmowaIdentyfikator WybranaUmowaIdWew
        {
            set
            {
                this.idUmowy = value;
                if (this.idUmowy != null)
                {
                    this.WybranaUmowa = this.cntrlZatrudnienie.DajUmowe(this.idUmowy);
                }
                else
                {
                    this.WybranaUmowa = null;
                }
            }

        }

        /// <summary>
        /// Kept in step with WybranaUmowaId by WybranaUmowaIdWew.
        /// </summary>
        public KPKUPiC WybranaUmowa
        {
            get;
            private set;
        }

        public Uprawnienia Uprawnienia
        {
            get
            {
                return this.upr;
            }
        }

        public Form OknoNadrzedne
        {
            get;
            private set;
        }

        public bool CzyWybranaOsobaMaUmowe
        {
            get;
            private set;
        }

        #region Powiadomienia

        private void UstalCzyOsobaMaUmowe()
        {
            // False when no person is selected.
            if (this.WybranaOsoba != null)
            {
                this.CzyWybranaOsobaMaUmowe = this.cntrlZatrudnienie.CzyOsobaMaUmowe(this.WybranaOsoba.NrEwid);
            }
            else
            {
                this.CzyWybranaOsobaMaUmowe = false;
            }
        }

        /// <summary>
        /// Asks for a default contract, passing only the person's NrEwid and leaving the other
        /// conditions null. It builds a new CntrlKPWspolne on each call. When no person is
        /// selected, the current contract is left as it is.
        /// </summary>
        private void ZaproponujUmowe()
        {
            if (this.WybranaOsoba != null)
            {
                CntrlKPWspolne cntrl = new CntrlKPWspolne(upr);
                WarunkiPropozycjiUmowy warunki = new WarunkiPropozycjiUmowy()
                {
                    NrEwid = this.WybranaOsoba.NrEwid,
                    PrzedzialCzasu = null,
                    TypUmowy = null,
                    TypUmowyOPrace = null
                };
                KrotkieDaneUmowy danUmowa = cntrl.DajDomyslnaUmowe(warunki);
                if (danUmowa != null)
                {
                    this.WybranaUmowaIdWew = danUmowa.DajIdentyfikator();
                }
                else
                {
                    this.WybranaUmowaIdWew = null;
                }
            }
        }

        public void PowiadomOZmianieDanychOsoby()
        {
            // The contract flag is refreshed before the forms are notified; no new contract is
            // proposed.
            this.UstalCzyOsobaMaUmowe();
            this.OnZmianaDanychOsoby();
        }

        public void PowiadomOZmianieDanychUmowy()
        {
            this.OnZmianaDanychUmowy();
        }

        public void DodajFormeDoKontekstu(FrmDaneWKontekscie forma)
        {
            this.formy.Add(forma);
        }

        public void UsunFormeZKontekstu(FrmDaneWKontekscie forma)
        {
            this.formy.Remove(forma);
        }

        public T DajForme<T>()
        {
            // Returns the first registered form of type T, or the default value of T when there is
            // none.
            return formy.OfType<T>().Select(f => f).FirstOrDefault();
        }

        private void ZglosZdarzenie(KontekstWybranychOsob.TypZdarzenia typZdarzenia)
        {
            // idx advances only after a handler returns or fails with some other exception. A
            // disposed form is removed, which shifts the next form into idx. Other failures are
            // written to the trace with the form's Name, and the loop moves on, so one failing
            // form does not stop the rest.
            for (int idx = 0; idx < formy.Count;)
            {
                FrmDaneWKontekscie h = formy[idx];
                try
                {
                    switch (typZdarzenia)
                    {
                        case TypZdarzenia.ZmianaListyOsob:
                            h.ZmianaListyOsob();
                            break;
                        case TypZdarzenia.ZmianaOsoby:
                            h.ZmianaOsoby();
                            break;
                        case TypZdarzenia.ZmianaDanychOsoby:
                            h.ZmianaDanychOsoby();
                            break;
                        case TypZdarzenia.ZmianaUmowy:
                            h.ZmianaUmowy();
                            break;
                        case TypZdarzenia.ZmianaDanychUmowy:
                            h.ZmianaDanychUmowy();
                            break;
                    }
                    idx++;
                }
                catch (ObjectDisposedException)
                {
                    UsunFormeZKontekstu(h);
                }
                catch (Exception ex)
                {
                    KonsolaBledow.WypiszBladNaTrace("Błąd w obsłudze zdarzenia: " + typZdarzenia.ToString() + " przez: " + h.Name, ex);
                    idx++;
                }
            }
        }

        private void OnZmianaListyWybranychOsob()
        {
            this.ZglosZdarzenie(TypZdarzenia.ZmianaListyOsob);
        }

        private void OnZmianaOsoby()
        {
            this.ZglosZdarzenie(TypZdarzenia.ZmianaOsoby);
        }

        private void OnZmianaDanychOsoby()
        {
            this.ZglosZdarzenie(TypZdarzenia.ZmianaDanychOsoby);
        }

        private void OnZmianaUmowy()
        {
            this.ZglosZdarzenie(TypZdarzenia.ZmianaUmowy);
        }

        private void OnZmianaDanychUmowy()
        {
            this.ZglosZdarzenie(TypZdarzenia.ZmianaDanychUmowy);
        }

        #endregion Powiadomienia

    }
}
