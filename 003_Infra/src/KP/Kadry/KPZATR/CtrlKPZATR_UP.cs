namespace Infra.KP.Kadry.KPZATR
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Infra.Bazy;
    using Infra.Bezpieczenstwo;
    using Infra.Formy;
    using Infra.KP.Bazowe;
    using Infra.KP.Dziedzinowa;
    using Infra.KP.Kadry.KPPLA;
    using Infra.KP.Statystyki.Dziedzinowa;
    using Infra.XInfra.XKP;
    using Infra.XInfra.XKP.StrukturyDanychKP;

    /// <summary>
    /// Kontroler zawierający dane formatki zatrudnienia na umowę o pracę.
    /// </summary>
    [InitDb]
    public class CtrlKPZATR_UP : CtrlOknoWybranaOsobaXKOP, ICtrlOknoWybranaUmowaXKOP, ICtrlOknoWybranaOsobaXKOP
    {
        /// <summary>
        /// Metoda ustawiająca dostęp do bazy danych.
        /// </summary>
        /// <param name="baza1">Dostęp do bazy danych.</param>
        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        /// <summary>
        /// Prywatna właściwość przechowująca referencję dla kontrolera kontekstowego - <see cref="CtrlKPZATR"/>.
        /// </summary>
        private CtrlKPZATR ctrlkontekstowa = null;

        /// <summary>
        /// Właściwość do odwołania w celu uzyskania referencji dla kontrolera kontekstowego - <see cref="CtrlKPZATR"/>.
        /// </summary>
        public CtrlKPZATR CtrlKontekstowa
        {
            get { return ctrlkontekstowa; }
        }

        /// <summary>
        /// Prywatna właściwość przechowująca referencję dla kontrolera kontekstowego - <see cref="CtrlKPZATR_UP_ANEKS"/>.
        /// </summary>
        private CtrlKPZATR_UP_ANEKS ctrl_KPZATR_UP_ANEKS = null;

        /// <summary>
        /// Właściwość do odwołania w celu uzyskania referencji dla kontrolera kontekstowego - <see cref="CtrlKPZATR_UP_ANEKS"/>.
        /// </summary>
        public CtrlKPZATR_UP_ANEKS Ctrl_KPZATR_UP_ANEKS
        {
            get { return ctrl_KPZATR_UP_ANEKS; }
        }

        /// <summary>
        /// Prywatna właściwość przechowująca odniesienie do okna edycji.
        /// </summary>
        private OknoWybranaOsobaXKOP oknoedycji = null;

        /// <summary>
        /// Prywatna właściwość przechowująca referencję do podstawowych danych osobowych.
        /// </summary>
        private XKOP xKop = null;

        /// <summary>
        /// Właściwość do odwołania w celu uzyskania referencji podstawowych danych osobowych.
        /// </summary>
        public XKOP XKop
        {
            get { return xKop; }
            set { xKop = value; }
        }

        /// <summary>
        /// Prywatna właściwość przechowująca referencję dla danych identyfikacyjnych podstawowych danych umowy o pracę KP.
        /// </summary>
        private KPKUPiC kpKUPiC = null;

        /// <summary>
        /// Właściwość do odwołania się w celu uzyskania referencji dla danych istotnych z punktu widzenia ewidencji czasu pracy zatrudnienia na podstawie umowy o pracę KP.
        /// </summary>
        public KPKUPiC KpKUPiC
        {
            get { return kpKUPiC; }
            set { kpKUPiC = value; }
        }

        /// <summary>
        /// Prywatna właściwość przechowująca referencję dla danych historii pracy dla umowy o pracę.
        /// </summary>
        private KPKHP kpKHP = null;

        /// <summary>
        /// Właściwość do odwołania się w celu uzyskania referencji dla danych historii pracy dla umowy o pracę.
        /// </summary>
        public KPKHP KpKHP
        {
            get { return kpKHP; }
            set { kpKHP = value; }
        }

        /// <summary>
        /// Prywatne i jednocześnie statyczne odwołanie do obiektu bazy danych.
        /// </summary>
        private static DostepBd baza = null;

        /// <summary>
        /// Publiczne i tylko do odczytu odwołanie do typu umowy o pracę.
        /// </summary>
        public readonly TypUmowy typUmowy = TypUmowy.UmowaOPrace;

        /// <summary>
        /// Constructor kontrolera okna edycji umowy o pracę.
        /// </summary>
        /// <param name="ctrlkpzatr">Referencja dla kontrolera kontekstowego.</param>
        public CtrlKPZATR_UP(CtrlKPZATR ctrlkpzatr)
            : base(ctrlkpzatr)
        {
            ctrlkontekstowa = ctrlkpzatr;
            this.wybranaosobaXKOP = ctrlkontekstowa.WybranaOsoba;
        }

        /// <summary>
        /// Metoda otwierająca okno edycji wybranej umowy o pracę dla wybranej osoby.
        /// </summary>
        /// <param name="oknowywolujace">Referencja dla okna wywołującego ma być zwrócona fokus po zamknięciu okna edycji.</param>
        public void Wywolanie_Okna(Form oknowywolujace)
        {
            wybranaosobaXKOP.InicjowanieKolekcjiWybranychOsob(WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);
            // The window is reused only while it can still take focus. A closed or disposing
            // window is replaced with a new one.
            if (oknoedycji == null || oknoedycji.Disposing || !oknoedycji.CanFocus)
                oknoedycji = new OknoWybranaOsobaXKOP(this);
            oknoedycji.OtworzOknoDoEdycji(oknowywolujace);
        }

        /// <summary>
        /// Przeładowana metoda otwierająca okno edycji umowy o pracę.
        /// </summary>
        /// <param name="oknowywolujace">Referencja dla okna wywołującego ma być zwrócona fokus po zamknięciu okna edycji.</param>
        public void WywolanieKPZATR_UP(Form oknowywolujace)
        {
            WywolanieKPZATR_UP(oknowywolujace, false, false, false);
        }

        /// <summary>
        /// Przeładowana metoda umożliwiająca otwarcie okna edycji umowy o pracę.
        /// </summary>
        /// <param name="oknowywolujace">Referencja dla okna wywołającego jaką ma odzyskać po zamknięciu okna wymusza przez metodę <see cref="OtworzOknoDoEdycji(Form, bool, bool, bool)"/>.</param>
        /// <param name="showInTaskbar">Przełącznik pokazywania ikony okan edycji na pasku zadań.</param>
        /// <param name="dialog">Włączenie okna modalnego edycji.</param>
        /// <param name="ukryjMenu">Zwalnianie menu okna edycji.</param>
        public void WywolanieKPZATR_UP(Form oknowywolujace, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            WywolanieKPZATR_UP(oknowywolujace, true, showInTaskbar, dialog, ukryjMenu);
        }

        /// <summary>
        /// Przeładowana prywatna metoda umożliwiająca otwarcie okna edycji umowy o pracę.
        /// </summary>
        /// <param name="oknowywolujace">Referencja dla okna wywołającego jaką ma odzyskać po zamknięciu okna wymusza przez metodę <see cref="OtworzOknoDoEdycji(Form, bool, bool, bool)"/>.</param>
        /// <param name="rekonstrukcjadanych">Dla <see cref="System.Boolean"/> true - odtworzenie kolekcj wybranych osób dla identyfikatora <see cref="WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB"/></param>
        /// <param name="showInTaskbar">Przełącznik pokazywania ikony okan edycji na pasku zadań.</param>
        /// <param name="dialog">Włączenie okna modalnego edycji.</param>
        /// <param name="ukryjMenu">Zwalnianie menu okna edycji.</param>    
        private void WywolanieKPZATR_UP(Form oknowywolujace, bool rekonstrukcjadanych, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            if (rekonstrukcjadanych)
                wybranaosobaXKOP.InicjowanieKolekcjiWybranychOsob(WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);
            if (oknoedycji == null || oknoedycji.Disposing || !oknoedycji.CanFocus)
            {
                // Under Mono a BindingSource gives the relation list XKOP_KPKUPiC_FK (the window's contracts grid,
                // sorted in its constructor) only when the person's row is already in the set.
                WczytanieDanychWybranejOsobyDataSet();
                oknoedycji = new KPZATR_UP(this);
            }
            oknoedycji.OtworzOknoDoEdycji(oknowywolujace, showInTaskbar, dialog, ukryjMenu);
        }

        /// <summary>
        /// Metoda otwierająca okno niemodalne dodawania nowego zatrudnienia na umowę o pracę.
        /// </summary>
        /// <param name="oknowywolujace">Okno wywołujące.</param>
        public void Wywolanie_Dopisz(Form oknowywolujace)
        {
            new KPZATR_UP_NOWA().OtworzOknoDoDodawania(oknowywolujace, this);
            // The follow-up steps run only if the add window left the person, the contract and the
            // history entry set. Otherwise the add is treated as cancelled.
            if (this.ReferencjaXKOP == null || this.ReferencjaKPKUPiC == null)
                return;
            if (this.KpKHP == null)
                return;
            if (ctrl_KPZATR_UP_ANEKS == null)
                ctrl_KPZATR_UP_ANEKS = new CtrlKPZATR_UP_ANEKS(this);
            ctrl_KPZATR_UP_ANEKS.Wywolanie_KPZATR_ANEKS_DATA_Modyfikacja(oknowywolujace, this, this.KpKHP);
            CntrlKPPla cntrlKPPla = new CntrlKPPla(ctrlkontekstowa.UprawnieniaOperatora);
            // Cost-centre data is copied to the newly added contract. ZapisanieNowejUmowy copies
            // the fixed components instead.
            cntrlKPPla.KPPLA_STKOSZ_KOPIUJ(new UmowaIdentyfikator(kpKUPiC.nrEwid, KPEnumParser.DajTypUmowy(kpKUPiC.typUmowy.ToString()), kpKUPiC.nrUmowy));
        }

        /// <summary>
        /// Metoda otwierająca okno niemodalne edycji podstawowych danych umowy o pracę.
        /// </summary>
        /// <param name="oknowywolujace">Okno wywołujące.</param>
        public void Wywolanie_Zmien(Form oknowywolujace)
        {
            // Only a contract without an end date can be changed. Any end date other than the zero
            // date stops the change.
            if (KpKUPiC.dataZakoncz != XKPConst.DataZerowa)
            {
                throw new InvalidOperationException("Umowa zakończona - nie można zmienić cech umowy.");
            }
            new KPZATR_UP_NOWA().OtworzOknoDoEdycji(oknowywolujace, this);
        }

        /// <summary>
        /// Metoda otwierająca okno zakończenia umowy o pracę.
        /// </summary>
        /// <param name="oknowywolujace">Okno wywołujące.</param>
        public void Wywolanie_Zakoncz(Form oknowywolujace)
        {
            new KPZATR_UP_ZWOLN().OtworzOknoDoEdycji(oknowywolujace, this, KpKUPiC);
        }

        /// <summary>
        /// Metoda otwierająca okno aneksu z dniem od jakiego będzie obowiązywał aneks.
        /// </summary>
        /// <param name="oknowywolujace">Okno wywołujące.</param>
        public void Wywolanie_Aneks(Form oknowywolujace)
        {
            // A new annex controller is created each time. Unlike in Wywolanie_Dopisz, it is built
            // from the context controller and not from this one.
            ctrl_KPZATR_UP_ANEKS = new CtrlKPZATR_UP_ANEKS(ctrlkontekstowa);
            Ctrl_KPZATR_UP_ANEKS.Wywolanie_Okna(oknowywolujace, this);
        }

        /// <summary>
        /// Metoda otwierająca okno niemodalne usunięcia całej umowy o pracę.
        /// </summary>
        /// <param name="oknowywolujace">Okno wywołujące.</param>
        public bool WywolanieKPZATR_UP_USUN(Form oknowywolujace)
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                // The insurance periods are removed before the contract itself, so no period is
                // left pointing to a deleted contract.
                DataTable zus_listaumow = KPKUPiCUZUS.DajWierszeNrEwid(kpKUPiC.typUmowy, kpKUPiC.nrEwid, kpKUPiC.nrUmowy, false);
                foreach (DataRow listaRow in zus_listaumow.Rows)
                {
                    KPKUPiCUZUS zus_umowy = KPKUPiCUZUS.DataRow2KPKUPiCUZUS(listaRow);
                    zus_umowy.Usun();
                }
                kpKUPiC.Usun();
                // The person is set back to previously employed only when no other employment
                // contract remains. In that case the contract status in KPKOP is cleared to a
                // space.
                if (!KPKUPiC.CzyJestUmowaOPrace(wybranaosobaXKOP.NrEwid)) // Jeżeli nie ma innej umowy o pracę to ustaw status na wcześniej zatrudnionego.
                {
                    XKop.status = KPEnumRozszerzenia.DajKod(StatusUmowyEnum.WczesniejZatrudniony); // Status zatrudnienia.
                    XKop.Modyfikuj();
                    ctrlkontekstowa.ZATRDataSet.XKOP.AktualizujRekord(XKop);
                    KPKOP kpKOP = KPKOP.DajObiekt(WybranaOsoba.SymbolXNagObEw, WybranaOsoba.NrEwid); // Zamknięcie identyfikatora - dla bezpieczeństwa.
                    kpKOP.statusUm = ' ';
                    kpKOP.Modyfikuj();
                }
                // Cached data is cleared and the bindings are reset inside the try block, so a
                // failure here also rolls back the deletion.
                this.CtrlKontekstowa.ZATRDataSet.CzyszczeniePrzedWczytaniemDanych();
                this.WyborOsobKontekst.WyborOsobBindingSource.ResetBindings(false);
            }
            catch
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                throw;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        /// <summary>
        /// Prywatna metoda wczytywania danych dla wybranej osoby.
        /// </summary>
        /// <returns>true - wczytanie przebiegło poprawnie.</returns>
        public override bool WczytanieDanychWybranejOsobyDataSet()
        {
            bool flag = false;
            // Only employment contracts load data. For any other contract kind the flag stays
            // false, and the person record is not read.
            switch (typUmowy.Typ)
            {
                case TypUmowyEnum.UmowaOPrace:
                    flag = CtrlKontekstowa.RefCtrlKPZATR_LIMITYABS.WczytanieDanychWybranejOsobyDataSet();
                    break;
            }
            if (flag)
            {
                KPZATRDataSet.XKOPRow rekord = this.CtrlKontekstowa.ZATRDataSet.XKOP.PobierzRekord(WybranaOsoba.SymbolXNagObEw, WybranaOsoba.NrEwid);
                if (rekord == null)
                    return false;
                this.XKop = XKOP.DataRow2XKOP(rekord);
            }
            return flag;
        }

        /// <summary>
        /// Publiczna metoda inicjująca dane niezbędne do utworzenia id umowy i wpisu do historii pracy KPZATR.
        /// </summary>
        /// <returns>Dla <see cref="bool"/> true - jeżeli wszystko poprawnie zaszło.</returns>
        public bool ZapisanieNowejUmowy()
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            string loginOperatora = "";
            try
            {
                if (CtrlKontekstowa.UprawnieniaOperatora != null)
                    loginOperatora = CtrlKontekstowa.UprawnieniaOperatora.Login;
                // The KPKOP row for the person is created only when it is missing, so saving a
                // second contract does not insert a duplicate.
                if (!KPKOP.CzyIstnieje(this.XKop.sySlow, this.XKop.nrEwid))
                {
                    KPKOP kopinf = new KPKOP();
                    kopinf.nrEwid = this.XKop.nrEwid;
                    kopinf.sySlow = this.XKop.sySlow;
                    kopinf.oper = loginOperatora;
                    kopinf.dataCzas = DateTime.Now;
                    kopinf.Dopisz();
                }
                // The contract number is reserved inside the open transaction, so a rollback also
                // discards it. The history entry must carry the same number.
                this.kpKUPiC.nrUmowy = KPKUPiC.NowyNumerUmowy(this.kpKUPiC.typUmowy, this.kpKUPiC.nrEwid, loginOperatora);
                this.kpKHP.nrUmowy = this.kpKUPiC.nrUmowy;
                // This flag is stored in a field and read again by ZapamietanieDanychDataSet and
                // ZapisanieDanychDoBazy. It must be set before both calls, or they act on the
                // value left by an earlier save.
                CzyOstatniaUmowaDATAUMOWYOD = this.kpKUPiC.dataUmowyOd >= KPKUPiC.DataRozpoczOstatniejUmowy(this.kpKUPiC.typUmowy, kpKUPiC.nrEwid, this.kpKUPiC.podstDodat);
                // The status is taken from the new contract only when its start date is not
                // earlier than the start of the latest contract of the same kind and the history
                // entry is a contract entry. Adding an older contract afterwards therefore leaves
                // the current status in place.
                if (CzyOstatniaUmowaDATAUMOWYOD && this.kpKHP.typZmiany == TypZmianyHistoriaPracy.Umowa.Symbol[0]) // Zapobiega zmniejszeniu statusu na wcześniejszy, gdy dodawana umowa nie jest ostatnia.
                    this.xKop.status = this.kpKUPiC.statusZatrudn;
                this.ZapamietanieDanychDataSet();
                // False is passed because this method already owns the transaction. False is also
                // passed for the certificate flag, so certificate numbers are not filled in here.
                this.ZapisanieDanychDoBazy(false,false);
                CntrlKPPla cntrlKPPla = new CntrlKPPla(ctrlkontekstowa.UprawnieniaOperatora);
                cntrlKPPla.KPPLA_STALE_KOPIUJ(new UmowaIdentyfikator(kpKUPiC.nrEwid, KPEnumParser.DajTypUmowy(kpKUPiC.typUmowy.ToString()), kpKUPiC.nrUmowy));
            }
            catch (Exception)
            {
                // Any failure rolls back every write made in this method, including those in
                // ZapisanieDanychDoBazy. That call was passed false, so it rethrows instead of
                // closing the transaction itself.
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        /// <summary>
        /// Funkcja ma za zadanie przypisanie numeru świadectwa do poprzednich zatrudnień na kontynuację.
        /// </summary>
        /// <param name="umowa">Obiekt umowy ostatnio modyfikowany lub dodawany.</param>
        private void KPZATR_UP_NRSwiadectwa(KPKUPiC umowa)
        {
            DateTime DzieńPoprzedni = umowa.dataUmowyOd.AddDays(-1); // Dzień poprzedzający umowę.
            KPKUPiC poprzednia = null;
            poprzednia = KPKUPiC.DajObiekt(umowa.typUmowy, umowa.nrEwid, umowa.podstDodat, DzieńPoprzedni);
            while (poprzednia != null && String.IsNullOrWhiteSpace(poprzednia.nrUmSwiadPr))
            {
                poprzednia.nrUmSwiadPr = umowa.nrUmowy;
                poprzednia.Modyfikuj();
                DzieńPoprzedni = poprzednia.dataUmowyOd.AddDays(-1);
                poprzednia = KPKUPiC.DajObiekt(umowa.typUmowy, umowa.nrEwid, umowa.podstDodat, DzieńPoprzedni);
            }
        }

        /// <summary>
        /// Zapamiętuje dane kp zatrudnienia w DataSet ach programu.
        /// </summary>
        /// <returns>True - zapamiętanie przebiegło poprawnie.</returns>
        public bool ZapamietanieDanychDataSet()
        {
            // This returns false only when both objects are missing. If just one is null, the
            // update calls below fail, and the catch turns that failure into false.
            if (kpKUPiC == null && kpKHP == null) // Jeżeli obiekty nie zostały zainicjowane.
                return false;
            else
            {
                try
                {
                    ctrlkontekstowa.ZATRDataSet.KPKUPiC.AktualizujRekord(kpKUPiC);
                    ctrlkontekstowa.ZATRDataSet.KPKHP.AktualizujRekord(kpKHP);
                    if (CzyOstatniaUmowaDATAUMOWYOD && kpKHP.typZmiany == TypZmianyHistoriaPracy.Umowa.Symbol[0])
                    {
                        ctrlkontekstowa.ZATRDataSet.XKOP.AktualizujRekord(XKop);
                        ctrlkontekstowa.WyborOsobDataSet.XKOPforWYBOROSOB.AktualizujRekord(XKop);
                    }
                }
                catch
                {
                    return false;
                }
                if (CtrlKontekstowa.RefCtrlKPZATR_LIMITYABS == null)
                    return true;
                else
                {
                    if(kpKHP.typZmiany == TypZmianyHistoriaPracy.ZakonczenieUmowy.Symbol[0]) // Jeżeli zakończenie umowy
                    {
                        // Absence limits are recalculated only for terminations dated no earlier
                        // than January 1st two calendar years back. Example: in 2024, a
                        // termination in 2022 is recalculated, but one in 2021 is not.
                        if (kpKHP.dataZmiany.Year >= DateTime.Today.Year - 2) // Jeżeli zakończenie jest z mniej niż dwóch lat - licz od nowa limity kp
                        { 
                            CtrlKontekstowa.RefCtrlKPZATR_LIMITYABS.Oblicz_KP_URLOP_PRZYS(kpKHP.dataZmiany, kpKUPiC, TypZmianyLimityAbsencji.ZakonczenieUmowy);
                        }
                    }
                    return true;
                }
            }
        }

        /// <summary>
        /// Metoda zapisuje swoje dane zatrudnienia osoby do bazy danych.
        /// </summary>
        /// <param name="swiadectwo">Dla <see cref="bool"/> true - konieczność wypełnienia nr świadectwa przez funkcję.</param>
        /// <returns>true - zapamiętywanie przebiego poprawnie.</returns>
        public bool ZapisanieDanychDoBazy(bool obslugatransakcji, bool swiadectwo)
        {
            if (obslugatransakcji)
            {
                baza.OtworzPolaczenie();
                baza.OtworzTransakcje();
            }
            try
            {
                // Aktualizacja pól funkcji, daty czasu i operatora

                kpKUPiC.dataCzas = KpKHP.dataCzas = DateTime.Now;
                if (CtrlKontekstowa.UprawnieniaOperatora != null)
                    kpKUPiC.oper = KpKHP.oper = CtrlKontekstowa.UprawnieniaOperatora.Login;
                if (KPKUPiC.CzyIstnieje(kpKUPiC.typUmowy, kpKUPiC.nrEwid, kpKUPiC.nrUmowy))
                {
                    kpKUPiC.Modyfikuj();
                }
                else
                {
                    kpKUPiC.Dopisz();
                }
                if (KPKHP.CzyIstnieje(kpKHP.nrEwid, kpKHP.typUmowy, kpKHP.nrUmowy, kpKHP.dataZmiany))
                    KpKHP.Modyfikuj(kpKHP.dataZmiany);
                else
                    KpKHP.Dopisz();
                // Person status, contract status and insurance periods change only when the saved
                // contract is the latest one. Saving an older contract never overrides them.
                if (CzyOstatniaUmowaDATAUMOWYOD)
                {
                    if (kpKHP.typZmiany == TypZmianyHistoriaPracy.Umowa.Symbol[0])
                    {
                        XKOP.UstawStatusOsoby(XKop.nrEwid, XKop.sySlow, XKop.status);
                        KPKOP.UstawStatusUmowy(XKop.sySlow, XKop.nrEwid, StatusUmowy.Pusty.Symbol);
                        // When a new contract follows an earlier one, the youngest main ('P')
                        // insurance period of that earlier contract is copied. The copy starts on
                        // the new contract date with no break, so insurance coverage carries over.
                        UmowaIdentyfikator poprzedniaumowa = KPKUPiC.DajPoprzedniaUmowe(new UmowaIdentyfikator(kpKHP.nrEwid, kpKHP.typUmowy, kpKHP.nrUmowy));
                        if (poprzedniaumowa != null)
                        {
                            // The contract kind of the earlier contract is passed as the first
                            // character of its code, because this lookup takes a char and not the
                            // enum.
                            KPKUPiCUZUS zus_poprzednia = KPKUPiCUZUS.DajObiektNajmłodszyDlaUmoway(KPEnumRozszerzenia.DajKod(poprzedniaumowa.TypUmowy)[0], kpKHP.nrEwid, poprzedniaumowa.NrUmowy, "P", kpKHP.dataUmowy, "");
                            if (zus_poprzednia != null)
                            {
                                KPKUPiCUZUS newZUS = new KPKUPiCUZUS();
                                newZUS.kodNFZ = zus_poprzednia.kodNFZ;
                                newZUS.kodUbZUS = zus_poprzednia.kodUbZUS;
                                newZUS.nrEwid = zus_poprzednia.nrEwid;
                                newZUS.nrUmowy = kpKHP.nrUmowy;
                                newZUS.okresOd = kpKHP.dataUmowy;
                                newZUS.statusUb = zus_poprzednia.statusUb;
                                newZUS.typUmowy = kpKHP.typUmowy;
                                newZUS.ubezpieczPrzerwa = '0';
                                newZUS.ubPodstDodat = 'P';
                                newZUS.kodZUSPrzerwy = "";
                                newZUS.kodAbsUbDodat = "";
                                newZUS.opisPrzyczynyUbDod = "";
                                newZUS.Dopisz();
                            }
                        }
                    }
                    if (kpKHP.typZmiany == TypZmianyHistoriaPracy.ZakonczenieUmowy.Symbol[0])
                        KPKOP.UstawStatusUmowy(XKop.sySlow, XKop.nrEwid, StatusUmowy.ZakonczonaUmowa.Symbol);
                   }
                if (swiadectwo)
                {
                    /* Przypisanie numeru świadectwa do poprzednich zatrudnień - o ile zatrudnienie nie posiada wpisanego nr świadectwa */
                    KPZATR_UP_NRSwiadectwa(kpKUPiC);
                }
                // On termination, the youngest main insurance period of the contract is closed at
                // the end date. If there is none, nothing is changed.
                if (kpKHP.typZmiany == TypZmianyHistoriaPracy.ZakonczenieUmowy.Symbol[0])
                {
                    KPKUPiCUZUS zusdowr = KPKUPiCUZUS.DajObiektNajmłodszyDlaUmoway(kpKHP.typUmowy, kpKHP.nrEwid, kpKHP.nrUmowy, "P", kpKHP.dataZakoncz, "");
                    if (zusdowr != null)
                    {
                        zusdowr.okresDo = kpKHP.dataZakoncz;
                        zusdowr.Modyfikuj();
                    }
                }

                // Obliczanie staży umowy (o pracę)

                CtrlKPZATR_STAZ ctrlstaż = new CtrlKPZATR_STAZ(CtrlKontekstowa);
                DateTime dataStazu;
                DateTime dataUlgi;
                // Service periods are recalculated after every save. The two out dates are not
                // used here.
                ctrlstaż.WyliczStaze(new DSFrmKPZATR_STAZ(), kpKUPiC.typUmowy, kpKUPiC.nrEwid, kpKUPiC.nrUmowy, out dataStazu, out dataUlgi);
            }
            catch (Exception e)
            {
                // When the caller owns the transaction, the exception is passed on so the caller
                // can roll back. Only when this method opened the transaction does it roll back
                // itself and return false.
                if (obslugatransakcji)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                else
                    throw e;
                return false;
            }
            if (obslugatransakcji)
            {
                baza.ZamknijTransakcje(true);
                baza.ZamknijPolaczenie();
            }
            return true;
        }

        /// <summary>
        /// Statyczna właściwość do odczytu opisującego id elementu kolekcji dostępnych okien edycji danych osoby w zatrudnieniu.
        /// </summary>
        public static readonly string idElementKolekcji = "KPZATR_UP";

        /// <summary>
        /// Implementacja właściwości do odczytu przechowującej identyfikator kolekcji okna.
        /// </summary>
        public override string IDElementKolekcji
        {
            get { return idElementKolekcji; }
        }

        /// <summary>
        /// Statyczna właściwość do odczytu opisującego element menu dostępnych okien edycji danych osoby w zatrudnieniu.
        /// </summary>
        public static readonly string opismenuElementKolekcji = "Umowy o pracę";

        /// <summary>
        /// Czy ostatnia umowa ma ustawioną datę umowy od najwyżej.
        /// </summary>
        private bool CzyOstatniaUmowaDATAUMOWYOD = false;

        /// <summary>
        /// Implementcja właściwości do odczytu przechowującej opis elementu okna.
        /// </summary>
        public override string OPISMENUElementKolekcji
        {
            get { return opismenuElementKolekcji; }
        }

        /// <summary>
        /// Implementacja metody interfejsu <see cref="IKOPXKOP"/> do otwarcia okna.
        /// </summary>
        /// <param name="oknowywolania"></param>
        public override void OtwarcieOknaDoEdycji(Form oknowywolania)
        {
            WywolanieKPZATR_UP(oknowywolania, false, false, false);
        }

        /// <summary>
        /// Właściwość otwierająca do odczytu umożliwiająca uzyskanie referencji dla podstawowych danych osobowych <see cref="XKOP"/>.
        /// </summary>
        public XKOP ReferencjaXKOP
        {
            get
            {
                return XKop;
            }
        }

        /// <summary>
        /// Właściwość otwierająca do odczytu umożliwiająca uzyskanie referencji dla danych ewidencji czasu pracy osoby umowy o pracę <see cref="KPKUPiC"/>.
        /// </summary>
        public KPKUPiC ReferencjaKPKUPiC
        {
            get
            {
                return KpKUPiC;
            }
        }

        /// <summary>
        /// Metoda ma za zadanie aktualizować zestaw danych odpowiadający danych umowie <see cref="KPKUPiC"/>.
        /// </summary>
        /// <param name="kpkupic">Referencja dla obiektu umowy <see cref="KPKUPiC"/>.</param>
        public void AktualizujDaneKPKUPiC(KPKUPiC kpkupic)
        {
            ctrlkontekstowa.ZATRDataSet.KPKUPiC.AktualizujRekord(kpkupic);
        }

        /// <summary>
        /// Metoda funkcji edycji umowy o pracę wewnątrz aplikacji.
        /// </summary>
        /// <param name="kpkupic">Referencja do przekazanego i zapamiętanego obiektu umowy w metodzie.</param>
        /// <param name="poprzedniaDataUmowy">Data zdefiniowana o pracę w obiekcie modyfikowanym.</param>
        /// <param name="popPodstDodat">Poprzednia podstawowa bieżąca zatrudnienia lub dodatkowa.</param>
        internal void ModyfikacjaUmowy(KPKUPiC kpkupic, DateTime poprzedniaDataUmowy, char popPodstDodat)
        {
            Uprawnienia up = CtrlKontekstowa.UprawnieniaOperatora;
            kpkupic.oper = up.Login;
            // The history entry is looked up by the old start date, because that date is part of
            // its key. The entry is then moved to the new date by the Modyfikuj call below.
            KPKHP kpkhp = KPKHP.DajObiekt(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, poprzedniaDataUmowy);
            kpkhp.kodUmowy = kpkupic.kodUmowy;
            kpkhp.dataZmiany = kpkupic.dataUmowyOd;
            kpkhp.dataUmowy = kpkupic.dataUmowyOd;
            kpkhp.dataWazn = kpkupic.dataUmowyDo;
            kpkhp.oper = up.Login;
            DostepBd baza = up.DajDostepBd();
            baza.OtworzPolaczenie();
            // The transaction is closed only if this call opened it. When a caller already holds a
            // transaction, the commit or rollback is left to that caller.
            bool otworzonotransakcje = baza.OtworzTransakcje();
            bool edycjaPrzebiegłaPoprawnie = false;
            try
            {
                kpkupic.Modyfikuj();
                kpkhp.Modyfikuj(poprzedniaDataUmowy);
                /* Procedury poniżej muszą się wykonywać zawsze. Ponieważ jeżeli nie ma zakończenia to nie wejdzie do procedur i wszystko i tak jest ok */
                if (kpkupic.dataUmowyDo != XKPConst.DataMinimalna && kpkupic.dataUmowyDo != XKPConst.DataZerowa) // Zmiana wpisów w historii pracy.
                {
                    KPKHP.UsunZapisyUmowyPoDacieBezZ(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.dataUmowyDo);
                }
                // Payment entries are moved to the new start date first. Entries still before that
                // date are deleted only afterwards, so the moved entries are not lost.
                KPKUPlace.ZmienDateUmowy(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, poprzedniaDataUmowy, kpkupic.dataUmowyOd);
                KPKUPlace.UsunWpisyPrzedData(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.dataUmowyOd);
                if (kpkupic.dataUmowyDo != XKPConst.DataMinimalna && kpkupic.dataUmowyDo != XKPConst.DataZerowa)
                {
                    KPKUPlace.UsunWpisyPoDacie(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.dataUmowyDo);
                }
                // The main or additional flag is copied to all dependent records only when it
                // actually changed.
                if (popPodstDodat != kpkupic.podstDodat)
                {
                    KPAbsenc.ZmienPodstDodat(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.podstDodat); // Absencje w ewidencji
					KPLimityAbsPrac.ZmienPodstDodat(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.podstDodat); // Limity absencji
					KPAbsencStaz.ZmienPodstDodat(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.podstDodat); // Staże urlopowe
					KPCzPBilans.ZmienPodstDodat(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.podstDodat); // Czasy pracy wg bilansu
					KPPlanUrlopu.ZmienPodstDodat(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.podstDodat); // Plan urlopu
					KPWyplatyOsoby.ZmienPodstDodat(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.podstDodat); // Wypłaty osoby
					KPWyplatySkladniki.ZmienPodstDodat(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.podstDodat); // Wypłaty osoby - skladniki
					KPStZatrD.ZmienPodstDodat(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.podstDodat); // Statystyki zatrudnienia
					KPStZatrS.ZmienPodstDodat(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.podstDodat); // Statystyki zatrudnienia
                }
                KPLimityAbsPrac.ZmienDateUmowy(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, poprzedniaDataUmowy, kpkupic.dataUmowyOd);
                // For a contract with no end, the maximum date is used as the upper limit, so no
                // entries are removed for lying after the end.
                DateTime dataZakończeniaDlaWpisowPoza = XKPConst.DataMaksymalna;
                if (kpkupic.dataUmowyDo != XKPConst.DataMinimalna && kpkupic.dataUmowyDo != XKPConst.DataZerowa)
                {
                    dataZakończeniaDlaWpisowPoza = kpkupic.dataUmowyDo;
                }
                KPLimityAbsPrac.UsunWpisyPrzedData(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.dataUmowyOd);
                KPKOPKary.UsunWpisyNieWOkresie(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.dataUmowyOd, dataZakończeniaDlaWpisowPoza);
                KPKOPNagrody.UsunWpisyNieWOkresie(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.dataUmowyOd, dataZakończeniaDlaWpisowPoza);
                KPKOPKursBHP.UsunWpisyNieWOkresie(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.dataUmowyOd, dataZakończeniaDlaWpisowPoza);
                KPCzPBilans.UsunWpisyPrzedData(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.dataUmowyOd);
                // This call gets the raw end date, not the limit computed above. It is therefore
                // called only when the contract has an end date.
                if (kpkupic.dataUmowyDo != XKPConst.DataMinimalna && kpkupic.dataUmowyDo != XKPConst.DataZerowa)
                    KPCzPEwid.UsunWpisyPoDacie(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.dataUmowyDo);
                KPKOPBadania.UsunWpisyNieWOkresie(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.dataUmowyOd, dataZakończeniaDlaWpisowPoza);
                KPPlanUrlopu.UsunWpisyNieWOkresie(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.dataUmowyOd, dataZakończeniaDlaWpisowPoza);
                KPHarmCzP.UsunWpisyNieWOkresie(kpkupic.nrEwid, kpkupic.typUmowy, kpkupic.nrUmowy, kpkupic.dataUmowyOd, dataZakończeniaDlaWpisowPoza);
                // Success is set before the state is refreshed below. An exception after this
                // point still commits the transaction.
                edycjaPrzebiegłaPoprawnie = true;
                KpKUPiC = kpkupic;
                KpKHP = kpkhp;
                if (ctrlkontekstowa.WybranaUmowa != null && KpKUPiC.Identyfikator.Equals(ctrlkontekstowa.WybranaUmowa.Identyfikator))
                {
                    // The selected contract is set to null first and then set again. This makes
                    // the property register a change even when the identifier is the same.
                    ctrlkontekstowa.WybranaUmowa = null;
                    ctrlkontekstowa.WybranaUmowa = KpKUPiC;
                }
                ctrlkontekstowa.ZATRDataSet.CzyszczeniePrzedWczytaniemDanych();
                ctrlkontekstowa.WyborOsobKontekst.WyborOsobBindingSource.ResetBindings(false);
            }
            finally
            {
                if (otworzonotransakcje)
                {
                    baza.ZamknijTransakcje(edycjaPrzebiegłaPoprawnie);
                    baza.ZamknijPolaczenie();
                }
            }
        }
    }
}
