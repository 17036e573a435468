/*
 * Application logic for the miscellaneous HR and payroll dictionaries: the dictionary headers
 * (KPSlowniki) and their rows (KPSlRozne). The read methods clear the target dataset table and
 * refill it through static loaders. The write methods get DostepBd from the permissions, open a
 * connection and a transaction, and close them in finally only when OtworzTransakcje returned
 * true, with a flag that is set only after the work finished. Adding a row either goes through an
 * edit form or assigns the next numeric code, depending on the dictionary's access-code type.
 * Deleting is refused for codes still referenced in personnel records, and new user dictionaries
 * receive symbols from 500 to 599.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki.KPSlRozne.Model;
using Infra.XInfra.XKP;

namespace Infra.KP.Slowniki.KPSlRozne.Logika
{
    using KPSlRozne = Infra.KP.Dziedzinowa.KPSlRozne;

    /// <summary>
    /// Klasa odpowiedzialna za logikę słowników różnych kadr i płac. Realizuje wszystkie operacje 
    /// niezależne od obsługi bazy danych (logika aplikacji).
    /// </summary>
    public class CntrlKPSlRozne : ICntrlKPSlRozne
    {
        /// <summary>
        /// Supplies the login stamped on written records and the DostepBd used to open
        /// transactions.
        /// </summary>
        Infra.Bezpieczenstwo.Uprawnienia upr = null;
        public CntrlKPSlRozne(Infra.Bezpieczenstwo.Uprawnienia upr)
        {
            this.upr = upr;
        }

        

        #region Akcje modulu

        

        /// <summary>
        /// Pokazuje widok sluzacy do przegladania slownika i wyboru obiektu. Po zakonczeniu dialogu pod warunkiem
        /// ze wybrano a nie anulowano zwraca obiekt dla klucza (symbSlow, kod). W przeciwnym przypadku zwraca null.
        /// </summary>
        /// <param name="symbSlow"></param>
        /// <returns></returns>
        public KPSlRozne Wyszukaj(string symbSlow, string kod, IWin32Window oknoRodzica)
        {
            // The form controller receives this instance, so it works with the same logic and
            // permissions.
            CntrlFrmKPSlRozne cntrl = new CntrlFrmKPSlRozne(upr, this);
            return cntrl.PokazSlownikZWyborem(symbSlow, kod, oknoRodzica);
        }
        #endregion

        #region Operacje pomocnicze na modelu

        /// <summary>
        /// Wypelnia dataset Danymi ze slownikow.
        /// </summary>
        /// <param name="dskpSlowniki">Dataset z tabela z rekordami slownikow.</param>
        public void DajKPSlownikiDoWyboru(DSKPSlowniki dskpSlowniki)
        {
            // Clearing the table first makes each call a full reload instead of appending
            // duplicate rows.
            dskpSlowniki.KPSlowniki.Clear();
            KPSlowniki.DajWszystkoBezZS(dskpSlowniki);
        }


        /// <summary>
        /// Dodaje do datasetu dane z tabeli KPSResdanych dla podanego slownika.
        /// </summary>
        /// <param name="symbSlow"></param>
        /// <param name="dskpSlRozne"></param>
        public void DajKPSlRozne(string symbSlow, DSKPSlRozne dskpSlRozne)
        {
            dskpSlRozne.KPSlRozne.Clear();
            KPSlRozne.DajWszystkoSymbSlow(symbSlow, dskpSlRozne);
        }

        /// <summary>
        /// Reloads the header table with only the dictionaries that match maska; the filtering
        /// itself is done by the loader.
        /// </summary>
        public void DajKPSlownikiMaska(DSKPSlowniki ds, string maska)
        {
            ds.KPSlowniki.Clear();
            KPSlowniki.DajWszystkoDlaMaski(ds, maska);
        }

        /// <summary>
        /// This overload fills the KPSlRozne table of the headers dataset instead of a separate
        /// DSKPSlRozne. Both overloads clear the table before loading.
        /// </summary>
        public void DajKPSlRozneMaska(DSKPSlowniki ds, string maska)
        {
            ds.KPSlRozne.Clear();
            KPSlRozne.DajWszystkoSymbSlowMaska(maska, ds);
        }

        public void DajKPSlRozneMaska(DSKPSlRozne ds, string maska)
        {
            ds.KPSlRozne.Clear();
            KPSlRozne.DajWszystkoSymbSlowMaska(maska, ds);
        }


        /// <summary>
        /// Dopisuje do bazy danych obiekt KPSlRozne o zadanej nazwie nazwie do slownika symbSlow.
        /// </summary>
        /// <param name="kpSlRozne"></param>
        public KPSlRozne DopiszKPSlRozneSzybkoLubWidok(string symbSlow, string nazwa, IWin32Window oknoRodzica)
        {
            // The header decides the path: KodUzytkownika dictionaries go through the form, where
            // the user enters the code, and all other types go to the quick path, which accepts
            // only NumerAutomatyczny and throws for any other type.
            KPSlowniki slo = KPSlowniki.DajObiekt(symbSlow);
            if (slo == null)
            {
                throw new ArgumentException("Nieznany słownik: " + symbSlow);
            }

            if (slo.typKoduDostepu == EnumRozszerzenia.DajKod(TypKoduDostepuEnum.KodUzytkownika)) 
            {
                return DopiszKPSlRozneWidok(symbSlow, nazwa, oknoRodzica);
            }
            else 
            {
                return DopiszKPSlRozneSzybko(symbSlow, nazwa);
            }
        }


        /// <summary>
        /// Dopisuje do bazy danych obiekt KPSlRozne o zadanej nazwie w widoku, w którym użytkownik podaje nazwę, kod i inne cechy. Jeżeli
        /// rekord nie zostanie dopisany zwraca null
        /// </summary>
        /// <param name="kpSlRozne"></param>
        public KPSlRozne DopiszKPSlRozneWidok(string symbSlow, string nazwa, IWin32Window oknoRodzica)
        {
            KPSlowniki slo = KPSlowniki.DajObiekt(symbSlow);
            if (slo == null)
            {
                throw new ArgumentException("Nieznany słownik: " + symbSlow);
            }
            CntrlFrmKPSlRozneDM cntrl = new CntrlFrmKPSlRozneDM(upr, this);
            // PokazDopisz returns null when the user cancels, and in that case nothing is written.
            KPSlRozne nowyObiekt = cntrl.PokazDopisz(slo, nazwa, oknoRodzica);
            if (nowyObiekt != null)
            {
                // For auto-numbered dictionaries, any code from the form is replaced with the next
                // generated number before the row is written.
                if (slo.typKoduDostepu == EnumRozszerzenia.DajKod(TypKoduDostepuEnum.NumerAutomatyczny))
                {
                    string kod = NadajKodKPSlRozne();
                    nowyObiekt.kod = kod;
                }
                DopiszObiektKPSlRozne(nowyObiekt);
            }
            return nowyObiekt;
        }

        /// <summary>
        /// Dopisuje do bazy danych obiekt KPSlRozne o zadanej nazwie szybki sposób. Kod jest nadawany automatycznie, a pole opis 
        /// jest ustawiane na pusty ciąg.
        /// </summary>
        /// <param name="kpSlRozne"></param>
        public KPSlRozne DopiszKPSlRozneSzybko(string symbSlow, string nazwa)
        {
            KPSlRozne nowyObiekt = null;
            KPSlowniki slo = KPSlowniki.DajObiekt(symbSlow);
            // Only NumerAutomatyczny dictionaries are accepted, because this path generates the
            // code rather than asking for it.
            if (!(slo.typKoduDostepu.Value == EnumRozszerzenia.DajKod(TypKoduDostepuEnum.NumerAutomatyczny)))
            {
                throw new ArgumentException("Nie mozna dopisac w trybie szybkim wiersza do slownika dla ktorego kod nie jest nadawany automatycznie");
            }
            // The name is trimmed before the empty check, so "   " is rejected and " Abc " is
            // looked up and stored as "Abc".
            nazwa = nazwa.Trim();
            if (string.IsNullOrEmpty(nazwa))
            {
                throw new ArgumentNullException("Nazwa nie moze miec wartosci: null, pustego stringu, ciagu bialych znakow.");
            }

            // If a row with this name already exists in the dictionary, it is returned unchanged,
            // so repeating a quick add with the same name creates no duplicate.
            string kod = KPSlRozne.DajKodDlaNazwy(symbSlow, nazwa);
            if (kod != null) // en znaleziony w slowniku
            {
                nowyObiekt = KPSlRozne.DajObiekt(symbSlow, kod);
            }
            else
            {
                kod = NadajKodKPSlRozne();
                // A new row gets the next code, empty strings and false for the remaining
                // arguments, and the current login and time.
                nowyObiekt = new KPSlRozne(symbSlow, kod, nazwa, string.Empty, string.Empty, string.Empty, false, upr.Login, DateTime.Now);
                DopiszObiektKPSlRozne(nowyObiekt);
            }
            return nowyObiekt;
        }



        public KPSlRozne ModyfikujKPSlRozneWidok(string symbSlow, KPSlRozne modyfikowany, IWin32Window oknoRodzica)
        {
            KPSlowniki slo = KPSlowniki.DajObiekt(symbSlow);
            if (slo == null)
            {
                throw new ArgumentException("Nieznany słownik: " + symbSlow);
            }
            CntrlFrmKPSlRozneDM cntrl = new CntrlFrmKPSlRozneDM(upr, this);
            // PokazModyfikuj returns null on cancel; the database is updated only when an object
            // is returned.
            KPSlRozne zmodyfikowany = cntrl.PokazModyfikuj(slo, modyfikowany, oknoRodzica);
            if (zmodyfikowany != null)
            {
                ModyfikujObiektKPSlRozne(zmodyfikowany);
            }
            return zmodyfikowany;
        }



        /// <summary>
        /// Moves rows into dictionary symbSlow inside one transaction; the nested
        /// DopiszObiektKPSlRozne calls close nothing unless their own OtworzTransakcje returns
        /// true.
        /// </summary>
        public void ReorganizujSlownik(string symbSlow, List<KPSlRozne> pozycjeDodane, List<KPSlRozne> pozycjePrzeniesione)
        {
            DostepBd db = upr.DajDostepBd();
            db.OtworzPolaczenie();
            bool czyLocalnaTransakcja = db.OtworzTransakcje();

            bool zatwierdzaj = false;

            try
            {
                // Each added row is stamped, deleted under its current symbol, and then re-added
                // under symbSlow. The delete throws InvalidOperationException if its code is still
                // in personnel records, and that aborts the whole reorganisation.
                foreach (KPSlRozne en in pozycjeDodane)
                {
                    en.oper = upr.Login;
                    en.dataCzas = DateTime.Now;
                    UsunObiektKPSlRozne(en); // jeżeli rekord z takim kodem istniał uprzednio w innym słowniku, jest usówany. W przeciwnym razie nic się nie stanie
                    en.symbSlow = symbSlow;
                    DopiszObiektKPSlRozne(en);
                }

                foreach (KPSlRozne en in pozycjePrzeniesione)
                {
                    // For a moved row, symbSlow is switched to the target only for the delete; the
                    // re-add runs with the old symbol restored.
                    string symbSlowStary = en.symbSlow;
                    en.symbSlow = symbSlow;
                    en.oper = upr.Login;
                    en.dataCzas = DateTime.Now;
                    UsunObiektKPSlRozne(en);   // rekord z nowym symbolem słownika i arym kodem powinien istnieć
                    en.symbSlow = symbSlowStary; // zapamietany symbol slownika uzywany jest w operacji Dopisz do ustalenia tabeli docelowej 
                    DopiszObiektKPSlRozne(en);
                }

                // This is reached only when every delete and add succeeded. An exception skips it,
                // and finally closes the transaction with false.
                zatwierdzaj = true;
            }
            finally
            {
                // The connection is closed together with the transaction, and only by the call
                // that opened the transaction.
                if (czyLocalnaTransakcja)
                {
                    db.ZamknijTransakcje(zatwierdzaj);
                    db.ZamknijPolaczenie();
                }
            }
        }

        public KPSlowniki DajObiektKPSlowniki(string symbSlow)
        {
            return KPSlowniki.DajObiekt(symbSlow);
        }

        public bool ZmienNazweSlownika(string symbSlow, string nowaNazwa)
        {
            KPSlowniki slo = DajObiektKPSlowniki(symbSlow);
            // Changes the header's name and saves it with Modyfikuj, returning its result; no
            // transaction is opened here.
            slo.nazwa = nowaNazwa;
            return slo.Modyfikuj();
        }

        public bool DopiszObiektKPSlRozne(KPSlRozne ent)
        {
            bool zatwierdzaj = false;
            bool czyLocalnaTransakcja = false;
            DostepBd db = upr.DajDostepBd();
            db.OtworzPolaczenie();
            czyLocalnaTransakcja = db.OtworzTransakcje();
            bool wynik = false;

            try
            {
                // Only one row per dictionary may be the default, so adding a default row first
                // clears the flag on the existing rows, within the same transaction.
                if (ent.domyslny.Value)
                {
                    KPSlRozne.WyczyscDomyslnePozycje(ent.symbSlow);
                }
                wynik = ent.Dopisz();
                zatwierdzaj = true;
            }
            finally
            {
                if (czyLocalnaTransakcja)
                {
                    db.ZamknijTransakcje(zatwierdzaj);
                    db.ZamknijPolaczenie();
                }
            }
            return wynik;
        }



        public bool ModyfikujObiektKPSlRozne(KPSlRozne ent)
        {
            bool zatwierdzaj = false;
            bool czyLocalnaTransakcja = false;
            bool czyWyjatek = false;
            DostepBd db = upr.DajDostepBd();
            db.OtworzPolaczenie();
            try
            {
                czyLocalnaTransakcja = db.OtworzTransakcje();
                if (ent.domyslny.Value)
                {
                    // The flags are cleared only when a different row is currently the default.
                    // Re-saving the row that already is the default skips the clearing, and
                    // Modyfikuj then writes the new flag.
                    KPSlRozne domyslny = KPSlRozne.DajObiektDomyslny(ent.symbSlow);
                    if (domyslny != null && domyslny.kod != ent.kod)
                    {
                        KPSlRozne.WyczyscDomyslnePozycje(ent.symbSlow);
                    }
                }
                // The value returned is whatever Modyfikuj returns. zatwierdzaj is set before the
                // return so that finally closes the transaction with true.
                czyWyjatek = ent.Modyfikuj();
                zatwierdzaj = true;
                return czyWyjatek;
            }
            finally
            {
                if (czyLocalnaTransakcja)
                {
                    db.ZamknijTransakcje(zatwierdzaj);
                    db.ZamknijPolaczenie();
                }
            }
        }



        public bool UsunObiektKPSlRozne(KPSlRozne kpSlRozne)
        {
            // The usage check runs before Usun. This method opens no transaction of its own.
            if (!CzyMoznaUsunacKPSlRozne(kpSlRozne.symbSlow, kpSlRozne.kod))
            {
                throw new InvalidOperationException("Nie można usunąć pozycji, gdyż występuje ona w ewidencji osobowej.");
            }
            return kpSlRozne.Usun();
        }

        /// <summary>
        /// Sprawdza czy istnieje w slowniku z wierszem o wskazanym kodzie.
        /// </summary>
        /// <param name="kod"></param>
        /// <param name="SymbSlow"></param>
        /// <returns></returns>
        public bool CzyIstniejeKodKPSlRozne(string symbSlow, string kod)
        {
            return KPSlRozne.CzyIstnieje(symbSlow, kod);
        }


        /// <summary>
        /// Pobiera kod ze słownika o zadanym symbolu dla wiersza z zadanym symbolem.
        /// </summary>
        /// <param name="symbSlow"></param>
        /// <param name="nazwa"></param>
        /// <returns></returns>
        public string DajKodDlaNazwyKPSlRozne(string symbSlow, string nazwa)
        {
            return KPSlRozne.DajKodDlaNazwy(symbSlow, nazwa);
        }

        public string DajKodDlaNazwyIMaskiKPSlRozne(string maskaSymbSlow, string nazwa)
        {
            return KPSlRozne.DajKodDlaNazwyIMaski(maskaSymbSlow, nazwa);
        }


        /// <summary>
        /// Maps each built-in dictionary symbol to the personnel tables that use its codes. For
        /// example, a KodZawodu code can be deleted only when neither KPKOP nor KPKOPWykszt
        /// contains it. Any symbol not listed, including user dictionaries, can always be deleted.
        /// </summary>
        public bool CzyMoznaUsunacKPSlRozne(string symbSlow, string kod)
        {
            bool moznaUsunac;
            if (symbSlow == XKPConst.KPSlRozneSymbSlowNarodowosc)
            {
                moznaUsunac = !KPKOP.CzyIstniejeKodNarodowosci(kod);
            }
            else if (symbSlow == XKPConst.KPSlRozneSymbSlowKodZawodu)
            {
                moznaUsunac = !KPKOP.CzyIstniejeKodZawodu(kod) && !KPKOPWykszt.CzyIstniejeKodZawodu(kod);
            }
            else if (symbSlow == XKPConst.KPSlRozneSymbSlowKodWykszt)
            {
                moznaUsunac = !KPKOP.CzyIstniejeKodWykszt(kod) && !KPKOPWykszt.CzyIstniejeKodWykszt(kod);
            }
            else if (symbSlow == XKPConst.KPSlRozneSymbSlowJezyki)  
            {
                moznaUsunac = !KPKOPJezyki.CzyIstniejeStopienZnajomosci(kod);
            }
            else if (symbSlow == XKPConst.KPSlRozneSymbSlowKodKursu)
            {
                moznaUsunac = !KPKOPKursy.CzyIstniejeKodKursu(kod);
            }
            else if (symbSlow == XKPConst.KPSlRozneSymbSlowKodSpecjalizacji)
            {
                moznaUsunac = !KPKOPKursy.CzyIstniejeKodSpecjalizacji(kod);
            }
            else if (symbSlow == XKPConst.KPSlRozneSymbSlowKodNagrody)
            {
                moznaUsunac = !KPKOPNagrody.CzyIstniejeKodNagrody(kod);
            }
            else if (symbSlow == XKPConst.KPSlRozneSymbSlowKodKary)
            {
                moznaUsunac = !KPKOPKary.CzyIstniejeKodKary(kod);
            }
            else if (symbSlow == XKPConst.KPSlRozneSymbSlowKodBadania)
            {
                moznaUsunac = !KPKOPBadania.CzyIstniejeKodBadania(kod);
            }
            else if (symbSlow == XKPConst.KPSlRozneSymbSlowKodSchorzenia)
            {
                moznaUsunac = !KPKOPInwal.CzyIstniejeKodSchorzenia(kod);
            }
            else if (symbSlow == XKPConst.KPSlRozneSymbSlowStopNiepelnospr)
            {
                moznaUsunac = !KPKOPInwal.CzyIstniejeStopNiepelnospr(kod);
            }
            else if (symbSlow == XKPConst.KPSlRozneSymbSlowKodKursuBHP)
            {
                moznaUsunac = !KPKOPKursBHP.CzyIstniejeKodKursuBHP(kod);
            }
            else
            {
                moznaUsunac = true;
            }
            return moznaUsunac;
        }


        #endregion

        #region Operacje pomocnicze słownika i wierszy słownika

        public KPSlowniki DopiszKPSlownikiUzytkownika(string nazwa)
        {
            // The new dictionary gets the next free symbol from 500 to 599, auto-numbered codes,
            // false for both flags, and the current login and time.
            string symbSlow = NadajSymbSlowKPSlowniki();
            KPSlowniki slo = new KPSlowniki(symbSlow, nazwa, false, false, (char)EnumRozszerzenia.DajKod(TypKoduDostepuEnum.NumerAutomatyczny),
                upr.Login, DateTime.Now);
            slo.Dopisz();
            return slo;
        }

        public string DajKodDomyslny(string symbSlow)
        {
            KPSlRozne ent = KPSlRozne.DajObiektDomyslny(symbSlow);
            // Returns an empty string, not null, when the dictionary has no default row.
            if (ent != null) return ent.kod; else return "";
        }
       
        #endregion

        #region Operacje pomocnicze

        /// <summary>
        /// Nadaje nowy kod słownikowi kp KPSlRozne. Odpowiada to ostatnio napisanej do bazy danych liczniczie + 1
        /// </summary>
        /// <returns></returns>
        private string NadajKodKPSlRozne()
        {
            // The last auto-number is requested without a dictionary symbol. For example, a last
            // value of 41 gives "42", and when there is no previous value the code is "1".
            int? kod1 = KPSlRozne.DajOstatniKodAutonumer();
            int kod2 = 1;
            if (kod1.HasValue) 
            {
                kod2 = kod1.Value + 1;
            }
            return kod2.ToString();
        }

        private string NadajSymbSlowKPSlowniki()
        {
            // User dictionaries take symbols 500 through 599.
            const int numNajSlownikUzytkownika = 500;
            int numNajOstatniSlownikUzytkownika = numNajSlownikUzytkownika;
            // Looks for the highest existing symbol that matches the mask "5%".
            string symbNajOstatniSlownikUzytkownika = KPSlowniki.DajOstatniSymbolSlownikaMaska("5%");

            // When none is found, the first symbol is "500". For example, a last symbol of "512"
            // gives "513". A last symbol of "599" leads to OverflowException, and a non-numeric
            // symbol to ApplicationException.
            if (symbNajOstatniSlownikUzytkownika != null)
            {
                bool czyOK = int.TryParse(symbNajOstatniSlownikUzytkownika, out numNajOstatniSlownikUzytkownika);
                if (czyOK)
                {
                    numNajOstatniSlownikUzytkownika++;
                }
                else
                {
                    throw new ApplicationException("Błąd w bazie nagłówków słowników. Nie można utworzyć nowego słownika.");
                }
                if (numNajOstatniSlownikUzytkownika > 599)
                {
                    throw new OverflowException("Nie można utworzyć słownika o numerze większym niż 599. Liczba słowników jest przepełniona.");
                }
            }

            return numNajOstatniSlownikUzytkownika.ToString();
        }



        #endregion
    }
}
