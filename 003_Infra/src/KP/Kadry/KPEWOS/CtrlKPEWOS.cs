/*
 * Specialises the base person-register controller for the KP module. Static factories build an
 * instance from permissions: one creates its own person-selection context and window-call
 * collection, the other adopts a context handed in by a caller. The public actions check rights
 * through the inherited uprawnienia object before opening the selection, deletion, number-change,
 * new-person or group-archive windows, and otherwise show the no-permission dialog. Deletion
 * removes a person's rows from a fixed list of tables inside one transaction. Archiving marks a
 * record by prefixing its status with "A", and restoring strips that letter again.
 */
using System;

namespace Infra.KP.Kadry.KPEWOS
{
    public class CtrlKPEWOS : Infra.XInfra.XKP.XKOPEWOS.CtrlXKOPEWOS
    {
        /// <summary>
        /// Wywołanie w postaci interfejsu XInfra.CtrlKontekstowa
        /// </summary>
        /// <param name="ctrlkontekstowa">XInfra.CtrlKontekstowa</param>
        /// <returns>CtrlKPEWOS</returns>
        public static CtrlKPEWOS WywolanieInterfejsem(Infra.XInfra.XKP.ICtrlKontekstowaXKOP ctrlkontekstowa)
        {
            // A context that is already this controller type is returned as it is, with no data
            // reload and no change to its selected person.
            if (ctrlkontekstowa is CtrlKPEWOS)
                return ctrlkontekstowa as CtrlKPEWOS;

								//Ta linia pozwala utworzyæ CtrlKEPWOS z CtrlXKOPEWOS, jeœli tak siê zdarzy
            CtrlKPEWOS ctrl = DajUchwytWKontekscie(ctrlkontekstowa.WyborOsobKontekst, ctrlkontekstowa.UprawnieniaOperatora);
            // The caller's selected person is copied only when present; a null leaves the new
            // controller's field untouched.
            if (ctrlkontekstowa.WybranaOsoba != null)
                ctrl.wybranaOsoba = ctrlkontekstowa.WybranaOsoba;
			// The data set is loaded last, after the selected person has been assigned.
			ctrl.WczytanieDanychXKOPEWOSDataSet();
            return ctrl;
        }

        #region Przeciążenia do typów kontekstów

        /// <summary>
        /// The setter writes both the typed field and the base-class interface field, so both refer
        /// to the same context object. The getter reads only the typed field, so it returns null on
        /// a controller built by DajUchwytWKontekscie, which sets only the base field.
        /// </summary>
        public Infra.KP.Kontekst.WyborOsobA.WyborOsobAKontekst WyborOsobKontekst
        {
            get { return wyborosobAKontekst; }
            set
            {
                wyborosobAKontekst = value;
                wyborosobKontekst = wyborosobAKontekst;
            }
        }
        private Infra.KP.Kontekst.WyborOsobA.WyborOsobAKontekst wyborosobAKontekst = null;

        #endregion

        /// <summary>
        /// The constructor is private, so instances come only from the static factories.
        /// </summary>
        private CtrlKPEWOS(Infra.Bezpieczenstwo.Uprawnienia par_uprawnienia) : base(par_uprawnienia) { }

        public static CtrlKPEWOS DajUchwyt(Infra.Bezpieczenstwo.Uprawnienia par_uprawnienia)
        {
            CtrlKPEWOS ctrl = new CtrlKPEWOS(par_uprawnienia);
            // The new context receives the controller itself and is assigned before
            // InicjowanieObiektow runs.
            ctrl.WyborOsobKontekst = new Infra.KP.Kontekst.WyborOsobA.WyborOsobAKontekst(ctrl);
            if (ctrl.InicjowanieObiektow())
            {
                // The window-call collection of the context is filled only after initialisation
                // succeeds. On failure the method returns null, so callers must check the result.
                Infra.KP.Kontekst.WywolaniaOkienKPBuilder WWO = new Infra.KP.Kontekst.WywolaniaOkienKPBuilder(ctrl);
                WWO.InicjowanieKolekcjiWywolaniaOkien(ctrl.wyborosobKontekst.WywolaniaOkienWyborOsob);

                return ctrl;
            }
            else
                return null;
        }

        /// <summary>
        /// Unlike DajUchwyt, this factory adopts an existing context through the interface field
        /// only. It leaves the typed WyborOsobKontekst null and builds no window-call collection.
        /// </summary>
        public static CtrlKPEWOS DajUchwytWKontekscie(Infra.XInfra.XKP.IWyborOsobKontekst wyborosobkontekst, Infra.Bezpieczenstwo.Uprawnienia uprawnienia)
        {
            CtrlKPEWOS ctrl = new CtrlKPEWOS(uprawnienia);
            ctrl.wyborosobKontekst = wyborosobkontekst;

            if (ctrl.InicjowanieObiektow())
                return ctrl;
            else
                return null;
        }

        /// <summary>
        /// The selection data set is reloaded, the given register numbers are marked as chosen, and
        /// the selected-person collection is then rebuilt from the resulting table. Calling it with
        /// no arguments passes an empty array on.
        /// </summary>
        public void WybierzOsoby(params int[] numeryEwid)
        {
            WczytanieDanychWYBOROSOBDataSet();
            WyborOsobDataSet.WybraneOsoby(numeryEwid);
            wybranaOsoba.InicjowanieKolekcjiWybranychOsob(WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);
        }

        #region Akcje

        /// <summary>
        /// Okno wyboru osoby KP/EWOS
        /// </summary>
        [Infra.Formy.InfraExecutable("NKP", "KPEWOS Ewidencja osobowa - okno wyboru")]
        [Infra.Formy.InfraPerm("KP", "EWOSOB", "OKNO")]
        public void OknoWyboruOsobKPEWOS()
        {
            // On success the selection window opens in WYBOR mode with no parent window.
            if (uprawnienia.CzyUprawniony("KP", "EWOSOB", "OKNO"))
            {
                WywolanieOknoWyboruOsob(Infra.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.WYBOR, null);
            }
            else
            {
                Infra.Standardy.OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }
        }

        [Infra.Formy.InfraExecutable("NKP", "Kasowanie numeru ewidencyjnego")]
        [Infra.Formy.InfraPerm("KP", "EWOSOB", "PERSONAL")]
        public void OknoUsuwaniaOsob()
        {
            // The check requires the deeper PERSONAL/USUN right, while the attribute above names
            // only PERSONAL.
            if (uprawnienia.CzyUprawniony("KP", "EWOSOB", "PERSONAL", "USUN"))
            {
                // The modal deletion window receives the permissions and this controller.
                Infra.XInfra.XKP.XKOPEWOS.FrmXKOPEWOS_USUN OKNOUSU = new Infra.XInfra.XKP.XKOPEWOS.FrmXKOPEWOS_USUN(uprawnienia, this);
                OKNOUSU.ShowDialog();
            }
            else
            {
                Infra.Standardy.OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }
        }

        [Infra.Formy.InfraExecutable("NKP", "Zmiana numeru ewidencyjnego")]
        [Infra.Formy.InfraPerm("KP", "EWOSOB", "PERSONAL")]
        public void OknoZmianaNumeru()
        {
            // The number-change window is guarded by the same USUN right as deletion.
            if (uprawnienia.CzyUprawniony("KP", "EWOSOB", "PERSONAL", "USUN"))
            {
                Infra.XInfra.XKP.XKOPEWOS.FrmXKOPEWOS_ZNE OKNOZNU = new Infra.XInfra.XKP.XKOPEWOS.FrmXKOPEWOS_ZNE(uprawnienia, this);
                OKNOZNU.ShowDialog();
            }
            else
            {
                Infra.Standardy.OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }
        }

        /// <summary>
        /// This override ignores the parent window and routes through the permission-checked
        /// selection action.
        /// </summary>
        public override void OknoWyboruXKOPEWOS(System.Windows.Forms.IWin32Window oknoRodzica)
        {
            OknoWyboruOsobKPEWOS();
        }

        /// <summary>
        /// Otwiera okno wyboru osób z programu KP/EWOS dla okna pomocy
        /// </summary>
        /// <param name="oknoRodzica">okno, z którego wywołane zostało to okno wyboru</param>
        /// <returns>wybrana osoba</returns>
        public Infra.XInfra.XKP.WybranaOsobaXKOP OknoWyboruOsobPomocKPEWOS(System.Windows.Forms.IWin32Window oknoRodzica)
        {
            // The window opens in POMOC mode under the given parent, and the method returns
            // whatever WybranaOsoba holds once the call returns.
            WywolanieOknoWyboruOsob(Infra.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.POMOC, oknoRodzica);
            return this.WybranaOsoba;
        }

        private void WywolanieOknoWyboruOsob(Infra.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum trybpracy, System.Windows.Forms.IWin32Window oknoRodzica)
        {
            // The window is created on first use and reused for as long as this field holds it.
            if (ObslugaWywolaniaInfraMenu == null)
                ObslugaWywolaniaInfraMenu = new OknoWyborOsobKPEWOS(this);

            Infra.XInfra.XKP.OknoWyborOsobXKOP okno = ObslugaWywolaniaInfraMenu as Infra.XInfra.XKP.OknoWyborOsobXKOP;
            // The mode is set on every call, so a reused window switches between WYBOR and POMOC.
            okno.UstawTrybPracySlownika(trybpracy);
            // A window that is already visible is only brought to the front, and oknoRodzica is
            // not used in that case.
            if (ObslugaWywolaniaInfraMenu.Visible)
            {
                ObslugaWywolaniaInfraMenu.Activate();
            }
            else
            {
                ObslugaWywolaniaInfraMenu.WywolanieInfraMenu(oknoRodzica);
            }

        }

        /// <summary>
        /// Wywołanie okna dodawania nowych osób w EWOSIE
        /// </summary>
        [Infra.Formy.InfraExecutable("NKP", "EWOS_N Ewidencja osobowa - nowa osoba")]
        [Infra.Formy.InfraPerm("KP", "EWOSOB", "NOWY")]
        public void WywolanieKPEWOS_N(System.Windows.Forms.Form oknowywolujace)
        {
            if (uprawnienia.CzyUprawniony("KP", "EWOSOB", "NOWY"))
            {
                WywolanieXKOPEWOS_N(oknowywolujace);
            }
            else
            {
                Infra.Standardy.OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }
        }

        /// <summary>
        /// Usuwa osobę z bazy. Usuwa wszystkie wiersze ze wszystkich tabel, do których mamy dostęp, i które mają referencję na tę osobę.
        /// </summary>
        /// <param name="nrEwid">numer EWIDENCYJNY w bazie XKOP, a nie PESEL</param>
        public void UsunOsobe(int nrEwid)
        {
            // Unlike the other actions, a missing right throws here instead of showing a dialog,
            // so callers must handle the exception.
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "PERSONAL", "USUN"))
            {
                throw new Infra.Bezpieczenstwo.BrakUprawnienException();
            }

            //wszystko pod jedną transakcję wrzucamy:
            Infra.Narzedzia.ModyfikacjaDanych md = new Infra.Narzedzia.ModyfikacjaDanych(uprawnienia.DajDostepBd());
            // The transaction comes from the IoC container. ZatwierdzPrzyDispose is reached only
            // if every deletion before it succeeds.
            using (Infra.XInfra.Wspolne.ITransakcjaBD transakcja = Infra.Testy.IoC.DajObiekt<Infra.XInfra.Wspolne.ITransakcjaBD>())
            {
                // The person's XKOP record under SySlow "XKP" is loaded, and Modyfikuj is called
                // on it before any rows are deleted.
                Infra.XInfra.XKP.XKOP ksiegowanie = Infra.XInfra.XKP.XKOP.DajObiekt("XKP", nrEwid);
                ksiegowanie.Modyfikuj();
                // Rows in XMedia, XNotatnik and XKOP are filtered by SySlow 'XKP' as well as the
                // number; the KP tables below filter on NrEwid alone. Each filter is built by
                // concatenating the integer, so nrEwid 123 gives "NrEwid = 123". Every call passes
                // true as the third argument.
                md.UsunWierszeZReferencjami("XMedia", "SySlow = 'XKP' AND NrEwid = " + nrEwid.ToString(), true);
                md.UsunWierszeZReferencjami("XNotatnik", "SySlow = 'XKP' AND NrEwid = " + nrEwid.ToString(), true);
                md.UsunWierszeZReferencjami("XKOP", "SySlow = 'XKP' AND NrEwid = " + nrEwid.ToString(), true);
                md.UsunWierszeZReferencjami("KPAbsencStaz", "NrEwid = " + nrEwid.ToString(), true);
                md.UsunWierszeZReferencjami("KPCzPBilans", "NrEwid = " + nrEwid.ToString(), true);
                md.UsunWierszeZReferencjami("KPEUslugiRaport", "NrEwid = " + nrEwid.ToString(), true);
                md.UsunWierszeZReferencjami("KPKOPOswiadczRok", "NrEwid = " + nrEwid.ToString(), true);
                md.UsunWierszeZReferencjami("KPKUPiCSlowSO", "NrEwid = " + nrEwid.ToString(), true);
                md.UsunWierszeZReferencjami("KPNFZPrac", "NrEwid = " + nrEwid.ToString(), true);
                md.UsunWierszeZReferencjami("KPOkresySprawRaporty", "NrEwid = " + nrEwid.ToString(), true);
                md.UsunWierszeZReferencjami("KPPodstChorKwart", "NrEwid = " + nrEwid.ToString(), true);
                md.UsunWierszeZReferencjami("KPPodstChorMc", "NrEwid = " + nrEwid.ToString(), true);
                md.UsunWierszeZReferencjami("KPPodstChorRok", "NrEwid = " + nrEwid.ToString(), true);
                md.UsunWierszeZReferencjami("KPWyplatyRaport", "NrEwid = " + nrEwid.ToString(), true);
                md.UsunWierszeZReferencjami("KPZUSDokZglosz", "NrEwid = " + nrEwid.ToString(), true);
                md.UsunWierszeZReferencjami("XKPRozdKo", "NrEwid = " + nrEwid.ToString(), true);
                transakcja.ZatwierdzPrzyDispose();
            }
        }

        public void KPEWOS_DO_ARCHIWUM(string pSySlow, int pNrEwid, bool pGrupowo = false)
        {
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "ARCHIWUM"))
            {
                Infra.Standardy.OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }

            //sprawdzenie, czy od roku ostatniej wypłaty minął termin 30 kwietnia roku następnego:
            Infra.KP.Dziedzinowa.KPWyplatyOsoby OstatniaWyplata = Infra.KP.Dziedzinowa.KPWyplatyOsoby.DajOstatniaWyplate(pNrEwid);
            // Say the last payroll year is R. Archiving is blocked for the whole of year R and for
            // January to April of R+1, and allowed from May of R+1 onward. A person with no
            // payroll record passes this check.
            if (OstatniaWyplata != null && (System.DateTime.Today.Year <= OstatniaWyplata.rokObrach.Value || (System.DateTime.Today.Year == OstatniaWyplata.rokObrach + 1 && System.DateTime.Today.Month < 5)))
            {
                // In group mode no message is shown, so a batch skips such people silently.
                if (!pGrupowo)
                {
                    System.Windows.Forms.MessageBox.Show("Operacja możliwa po dniu " + new DateTime(OstatniaWyplata.rokObrach.Value + 1, 4, 30).ToString("dd'/'MM'/'yyyy"),
                        "Błąd", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }

                return;
            }

            Infra.XInfra.XKP.XKOP O = Infra.XInfra.XKP.XKOP.DajObiekt(pSySlow, pNrEwid);
            // A missing record, or a status already starting with "A" in any letter case, ends the
            // call with no change.
            if (O == null || O.status.StartsWith("A", StringComparison.CurrentCultureIgnoreCase))
                return;
            // The status keeps its old value after the prefix, so "X" becomes "AX". The date stamp
            // is today without a time, the operator is the current login, and Modyfikuj saves the
            // record.
            O.status = "A" + O.status;
            O.dataCzas = System.DateTime.Today.Date;
            O.oper = uprawnienia.Login;
            O.Modyfikuj();
        }

        public void KPEWOS_AKCJE_ZBIOROWE_DO_ARCHIWUM(string pSySlow, DateTime pMaxDataZwolnienia, bool pUwzgledniajUmowyCywPrawne)
        {
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "ARCHIWUM"))
            {
                Infra.Standardy.OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }

            // The third argument is the negation of the flag. The first column of each returned
            // row is parsed as a register number.
            System.Data.DataTable dt = Infra.KP.Dziedzinowa.KPKUPiC.DajZwolnionychNieArchiwum(pSySlow, pMaxDataZwolnienia, !pUwzgledniajUmowyCywPrawne);

            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Each person goes through the single-person archive in group mode, so the
                    // right and the payroll deadline are checked again for each row, and people
                    // who fail are skipped without a message.
                    KPEWOS_DO_ARCHIWUM(pSySlow, Int32.Parse(dt.Rows[i][0].ToString()), true);
                }
            }

        }

        public void KPEWOS_Z_ARCHIWUM(string pSySlow, int pNrEwid)
        {
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "ARCHIWUM"))
            {
                Infra.Standardy.OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }

            Infra.XInfra.XKP.XKOP O = Infra.XInfra.XKP.XKOP.DajObiekt(pSySlow, pNrEwid);
            if (O == null)
                return;

            // Only the first character is stripped, so "AX" becomes "X". A status that does not
            // start with "A" is left unchanged and is not saved.
            if (O.status.StartsWith("A", StringComparison.CurrentCultureIgnoreCase))
            {
                O.status = O.status.Substring(1);
                O.dataCzas = System.DateTime.Today.Date;
                O.oper = uprawnienia.Login;
                O.Modyfikuj();
            }
        }

        public void OknoGrupowegoPrzenoszeniaDoArchiwumOsob(String sySlow, System.Windows.Forms.IWin32Window oknoRodzica) {
            if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "ARCHIWUM")) {
                Infra.Standardy.OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }
            // The group-archive window receives this controller and the SySlow value, and opens
            // modally over the given parent.
            OknoGrupowoDoArchiwum okno = new OknoGrupowoDoArchiwum(this, sySlow);
            okno.ShowDialog(oknoRodzica);
        }

        #endregion
    }
}
