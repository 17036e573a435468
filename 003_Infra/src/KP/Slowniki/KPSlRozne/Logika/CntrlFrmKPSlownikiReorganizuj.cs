/*
 * Lets the user move entries between one target dictionary and the other dictionaries, then saves
 * the net result in one call. InicjalizujWidok fills two datasets: DSDostepne with the other
 * dictionaries and their entries, and DSSlownik with the target's entries. Each move deletes the
 * row from one dataset and adds a copy to the other. pozycjeDodane and pozycjeUsuniete record
 * moves into and out of the target. ObsluzZadanieOk passes both lists to ReorganizujSlownik only
 * when either one is non-empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Slowniki.KPSlRozne.Widok;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki.KPSlRozne.Model;

namespace Infra.KP.Slowniki.KPSlRozne.Logika
{
    using KPSlRozne = Infra.KP.Dziedzinowa.KPSlRozne;

    public class CntrlFrmKPSlownikiReorganizuj
    {
        #region Zakres zmiennych
        Uprawnienia upr;
        ICntrlKPSlRozne logika;

        IFrmKPSlownikiReorganizuj widok = null;
        string symbSlow = null;
        /// <summary>
        /// PokazOkno creates both lists anew, so the handlers need it to have run first.
        /// </summary>
        List<KPSlRozne> pozycjeDodane = null;
        List<KPSlRozne> pozycjeUsuniete = null;
        #endregion

        #region Konstruktory i klasowe uchwyty
        public CntrlFrmKPSlownikiReorganizuj(Uprawnienia upr, ICntrlKPSlRozne logika)
        {
            this.upr = upr;
            this.logika = logika;
            // This constructor builds the form itself, while the other one takes whatever
            // IFrmKPSlownikiReorganizuj the caller supplies.
            widok = new FrmKPSlownikiReorganizuj(this);
        }

        public CntrlFrmKPSlownikiReorganizuj(Uprawnienia upr, ICntrlKPSlRozne logika, IFrmKPSlownikiReorganizuj widok)
        {
            this.upr = upr;
            this.logika = logika;
            this.widok = widok;
        }
        #endregion

        #region Obsługa okna
        public bool PokazOkno(string symbSlow, System.Windows.Forms.IWin32Window oknoRodzica)
        {
            this.symbSlow = symbSlow;
            pozycjeDodane = new List<KPSlRozne>();
            pozycjeUsuniete = new List<KPSlRozne>();
            bool res = false;
            System.Windows.Forms.DialogResult rez=widok.ShowDialog(oknoRodzica);
            if (rez == System.Windows.Forms.DialogResult.OK)
            {
                res = true;
            }
            return res;
        }

        public void InicjalizujWidok()
        {
            // Both move buttons stay disabled until the selection handlers see a selected row.
            widok.PrzyciskDodajPozycjeWlaczony = false;
            widok.PrzyciskUsunPozycjeWlaczony = false;
            DSKPSlowniki ds = widok.DSDostepne;
            logika.DajKPSlownikiMaska(ds, "5%");
            logika.DajKPSlRozneMaska(ds, "5%");
            // Matching rows are copied to an array first, so deleting them does not change the
            // table being enumerated.
            var usuwane = ds.KPSlRozne.Cast<DSKPSlowniki.KPSlRozneRow>().Where(wiersz=>wiersz.SymbSlow==symbSlow).ToArray();
            DSKPSlowniki.KPSlownikiRow slownikDostepne = ds.KPSlowniki.FindBySymbSlow(symbSlow);
            foreach (DSKPSlowniki.KPSlRozneRow wiersz in usuwane)
            {
                wiersz.Delete();
            }
            slownikDostepne.Delete();
            // AcceptChanges makes the deletions final in the dataset, so neither the target
            // dictionary nor its entries appear on the available side.
            ds.AcceptChanges();
            logika.DajKPSlRozne(symbSlow, widok.DSSlownik);
            widok.OdswiezDrzewoDostepnych();

            KPSlowniki slownik = logika.DajObiektKPSlowniki(symbSlow);
            widok.NazwaSlownikaDocelowego = slownik.nazwa;
        }

        public void ObsluzZadanieZmianaPozycjiSlownik()
        {
            // Removing needs at least one available dictionary, because ObsluzZadanieUsunPozycje
            // moves target entries into the first one.
            if (widok.WybranaPozycjaSlownik != null && widok.DSDostepne.KPSlowniki.Count > 0)
            {
                widok.PrzyciskUsunPozycjeWlaczony = true;
            }
            else
            {
                widok.PrzyciskUsunPozycjeWlaczony = false;
            }
        }

        public void ObsluzZadanieZmianaPozycjiDostepny()
        {
            if (widok.WybranaPozycjaDostepne != null)
            {
                widok.PrzyciskDodajPozycjeWlaczony = true;
            }
            else
            {
                widok.PrzyciskDodajPozycjeWlaczony = false;
            }
        }

        public void ObsluzZadanieDodajPozycje()
        {
            if (widok.WybranaPozycjaDostepne != null)
            {
                // The row index is saved so the available grid can return to the same position
                // after it is refreshed.
                int indexDostepny = widok.IndexWierszaDostepnych;
                KPSlRozne pozycja = widok.WybranaPozycjaDostepne;
                // Earlier moves out are found by kod. If the entry is found there, it goes to the
                // Remove call on pozycjeUsuniete instead of into pozycjeDodane.
                if (pozycjeUsuniete.Exists(elem => elem.kod == pozycja.kod))
                {
                    pozycjeUsuniete.Remove(pozycja);
                }
                else
                {
                    pozycjeDodane.Add(pozycja);
                }
                DSKPSlowniki.KPSlRozneRow wiersz = widok.DSDostepne.KPSlRozne.FindBySymbSlowKod(pozycja.symbSlow, pozycja.kod);
                wiersz.Delete();
                widok.DSDostepne.AcceptChanges();
                DSKPSlRozne.KPSlRozneRow nowy=widok.DSSlownik.KPSlRozne.NewKPSlRozneRow();
                // dataCzas and domyslny are read through Value, so the entry must have both set.
                nowy.DataCzas = pozycja.dataCzas.Value;
                nowy.Domyslny = pozycja.domyslny.Value;
                nowy.Kod = pozycja.kod;
                nowy.KodGUS = pozycja.kodGUS;
                nowy.KodZus = pozycja.kodZus;
                nowy.Nazwa = pozycja.nazwa;
                nowy.Oper = pozycja.oper;
                nowy.Opis = pozycja.opis;
                // The copy keeps the entry's own symbSlow, so an entry from another dictionary
                // keeps that symbol in DSSlownik.
                nowy.SymbSlow = pozycja.symbSlow;
                widok.DSSlownik.KPSlRozne.AddKPSlRozneRow(nowy);
                widok.DSSlownik.AcceptChanges();
                widok.OdswiezDrzewoDostepnych();
                widok.IndexWierszaDostepnych = indexDostepny;
            }
        }

        public void ObsluzZadanieUsunPozycje()
        {
            if (widok.WybranaPozycjaSlownik != null && widok.DSDostepne.KPSlowniki.Count>0)
            {
                KPSlRozne pozycja = widok.WybranaPozycjaSlownik;
                if (pozycjeDodane.Exists(elem => elem.kod == pozycja.kod))
                {
                    pozycjeDodane.Remove(pozycja);
                }
                else
                {
                    pozycjeUsuniete.Add(pozycja);
                }
                DSKPSlRozne.KPSlRozneRow wiersz = widok.DSSlownik.KPSlRozne.FindBySymbSlowKod(pozycja.symbSlow, pozycja.kod);
                wiersz.Delete();
                widok.DSSlownik.AcceptChanges();
                // Only entries whose symbSlow matches the target get a new symbol, taken from the
                // first available dictionary. With target X and first available dictionary Y, an
                // entry of X moves out as Y, while an entry brought in from Z returns under Z.
                if (pozycja.symbSlow == symbSlow)
                {
                    pozycja.symbSlow = widok.DSDostepne.KPSlowniki[0].SymbSlow;
                }
                DSKPSlowniki.KPSlRozneRow nowy = widok.DSDostepne.KPSlRozne.NewKPSlRozneRow();
                nowy.DataCzas = pozycja.dataCzas.Value;
                nowy.Domyslny = pozycja.domyslny.Value;
                nowy.Kod = pozycja.kod;
                nowy.KodGUS = pozycja.kodGUS;
                nowy.KodZus = pozycja.kodZus;
                nowy.Nazwa = pozycja.nazwa;
                nowy.Oper = pozycja.oper;
                nowy.Opis = pozycja.opis;
                nowy.SymbSlow = pozycja.symbSlow;
                widok.DSDostepne.KPSlRozne.AddKPSlRozneRow(nowy);
                widok.DSDostepne.AcceptChanges();
                widok.OdswiezDrzewoDostepnych();
            }
        }

        public void ObsluzZadanieOk()
        {
            try
            {
                // When both lists are empty nothing is written, and the dialog still closes with
                // OK.
                if (pozycjeDodane.Count > 0 || pozycjeUsuniete.Count > 0)
                {
                    logika.ReorganizujSlownik(symbSlow, pozycjeDodane, pozycjeUsuniete);
                }
                widok.DialogResult = System.Windows.Forms.DialogResult.OK;
                widok.Close();
            }
            catch (Exception ex)
            {
                // An exception from the save skips setting the result and closing, so the window
                // stays open with its lists unchanged.
                widok.PokazBladModyfikacji(ex);
            }
        }
        #endregion
    }
}
