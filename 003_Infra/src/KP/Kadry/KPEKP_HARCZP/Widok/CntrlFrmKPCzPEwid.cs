using System;
using Infra.Formy;
using Infra.Bezpieczenstwo;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.KP.Kadry.KPEKP.Model;
using Infra.Standardy;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.Typy;
using Infra.KP.Wspolne.Model;
using Infra.KP.Wspolne.Logika;
using Infra.KP.Dziedzinowa;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    /// <summary>
    /// Kontroler do widoku ewidencji czasu pracy
    /// Obsługa jednej kolekcji funkcji
    /// </summary>
    public class CntrlFrmKPCzPEwid : CtrlOknoWybranaOsobaXKOP
    {
        /// <summary>
        /// Id funkcji będących składowymi kolekcji
        /// </summary>
        public const string idElementKolekcji = "KPEKP_CZPEWID";
        /// <summary>
        /// Opis funkcji będących składowymi kolekcji
        /// </summary>
        public const string opismenuElementKolekcji = "Ewidencja czasu pracy";

        /// <summary>
        /// Obiekt uprawnień
        /// </summary>
        private Uprawnienia upr = null;

        /// <summary>
        /// Formularz widoku
        /// </summary>
        FrmKPCzPEwid widok = null;

        /// <summary>
        /// The permissions object is passed on to the form and to the contract lookup controllers.
        /// </summary>
        public CntrlFrmKPCzPEwid(ICtrlKontekstowaXKOP kontekst, Uprawnienia upr)
            : base(kontekst)
        {
            this.upr = upr;
        }

        /// <summary>
        /// Warunki początkowe widoku podane w momencie tworzenia menu
        /// </summary>
        WarunkiAkcjiGrupowej warunki = null;

        /// <summary>
        /// Criteria for the default contract: contract group from the initial conditions and the
        /// selected month's range; the person's number is set on each proposal.
        /// </summary>
        WarunkiPropozycjiUmowy warunkiPropozycjiUmowy;

        /// <summary>
        /// Wczytanie i ustalenie przekazanych warunków początkowych
        /// </summary>
        public void UstawWarunkiPoczatkowe(WarunkiAkcjiGrupowej warunki)
        {
            this.warunki = warunki;

            warunkiPropozycjiUmowy = new WarunkiPropozycjiUmowy
            {
                TypUmowyOPrace = warunki.GrupaUmow,
                PrzedzialCzasu = new PrzedzialCzasu()
            };

            UstawPrzedzialCzasuPropozycjiUmowy(warunki.RokMiesiac);
        }


        /// <summary>
        /// Inicjalizacja widoku
        /// </summary>
        public void InicjalizujWidok()
        {
            // Auto-refresh is off while month, range and contract type are set, so the form does
            // not reload data after each property change; it is turned back on at the end.
            widok.AutoodswiezanieDanych = false;

            //ustawienie roku, miesiąca
            widok.WybranyRokMiesiac = warunki.RokMiesiac;

            // The period used as the contract selection range is the firm-wide period, not the
            // selected month, so any contract within it can be picked.
            XOkresy okr = CntrlXOkresy.okresFirmy;

            widok.OkresWyboruUmow = new PrzedzialCzasu(okr.dataOd, okr.dataDo);

            widok.TypUmowyOPRaceWyboruUmow = warunki.GrupaUmow;

            widok.AutoodswiezanieDanych = true;
        }


        /// <summary>
        /// Zdarzenia się przed zmianą osoby w formularzu - obsługa zapisu danych
        /// Operacji podlegają dane dla pierwotnie wybranej osoby
        /// </summary>
        public override bool WczytanieDanychWybranejOsobyDataSet()
        {
            // Blocks ZmianaRokMiesiac while the month is reset below, so the contract proposal is
            // made once here rather than again from the month-change event.
            blokadaZdarzeniaZmMies = true;

            //zapamietanie daty wybranej w poprzedniej ewid.
            DSHarmonogramy.KPCzPEwidRow r = widok.WybranyWierszEwidencji;
            if (r != null)
            {
                ostatnioWybranyDzien = r.DataDD;
            }

            // Refresh stays off until the person, month and contract are all set; one explicit
            // OdswiezDane call then loads the data.
            widok.AutoodswiezanieDanych = false;

            widok.UstawOsobe();

            //ustawienie miesiaca wyjscowego wg warunkow nadanych wczesniej
            widok.WybranyRokMiesiac = warunki.RokMiesiac;

            //ustawienie wstepnej umowy osoby
            WidokUstawUmowe(DajPropozycjeUmowy());

            widok.AutoodswiezanieDanych = true;

            widok.OdswiezDane();

            // Once set, the day is never cleared, so a day chosen for an earlier person is reused
            // when the current record had no selected row.
            if (ostatnioWybranyDzien != null)
            {
                widok.WybierzWierszZDnia((DateTime)ostatnioWybranyDzien);
            }

            // The flag is only reset on normal completion; if a step above throws, month changes
            // stay ignored.
            blokadaZdarzeniaZmMies = false;
            return true;
        }


        /// <summary>
        /// Obsługa miesiąca
        /// </summary>
        bool blokadaZdarzeniaZmMies = false;
        DateTime? ostatnioWybranyDzien = null;
        /// <summary>
        /// Called when the user changes the month; proposes the default contract for the new month.
        /// </summary>
        public void ZmianaRokMiesiac()
        {
            // Set only while WczytanieDanychWybranejOsobyDataSet is switching person.
            if (blokadaZdarzeniaZmMies)
                return;

            WidokUstawUmowe(DajPropozycjeUmowy());
        }


        /// <summary>
        /// Event wywoływany po odświerzeniu danych widoku
        /// </summary>
        public void OdswiezonoDane()
        {
            // Indicators are computed only when both a contract and a month are selected;
            // otherwise null is passed so the form shows none.
            ICntrlHarmonogramy cntrl = Infra.Testy.IoC.DajObiekt<ICntrlHarmonogramy>();

            WskaznikiHarmonogramu wsk = null;
            if (widok.WybranaUmowa != null && widok.WybranyRokMiesiac != null)
            {
                wsk = cntrl.DajWskaznikiDlaKartyCzasuPracy(widok.DataTable,
                    (UmowaIdentyfikator)widok.WybranaUmowa, (RokMiesiac)widok.WybranyRokMiesiac);
            }

            widok.UstawWskazniki(wsk);
        }





        /// <summary>
        /// Obsługa umów
        /// </summary>
        private void UstawPrzedzialCzasuPropozycjiUmowy(RokMiesiac rokMiesiac)
        {
            warunkiPropozycjiUmowy.PrzedzialCzasu = new PrzedzialCzasu(
                rokMiesiac.PoczatekMiesiaca,
                rokMiesiac.KoniecMiesiaca);
        }


        /// <summary>
        /// Ustala proponowaną umowę osoby dla wybranego miesiąca
        /// </summary>
        private KrotkieDaneUmowy DajPropozycjeUmowy()
        {
            // Falls back to the initial month when the form has no month selected yet.
            UstawPrzedzialCzasuPropozycjiUmowy(widok.WybranyRokMiesiac ?? warunki.RokMiesiac);

            warunkiPropozycjiUmowy.NrEwid = widok.WybranaOsoba.NrEwid;

            CntrlKPWspolne c = new CntrlKPWspolne(upr);
            return c.DajDomyslnaUmowe(warunkiPropozycjiUmowy);
        }


        /// <summary>
        /// Ustawia w widoku wyjściową umowę...
        /// </summary>
        private bool WidokUstawUmowe(KrotkieDaneUmowy daneUmowy)
        {            
            if (daneUmowy != null && daneUmowy.Equals(widok.WybranaUmowa))
                return false;
          
            widok.WybranaUmowa = daneUmowy;

            // No contract matched the month and type criteria: the message depends on whether the
            // person has any contract at all.
            if (daneUmowy == null)
            {
                //sprawdzenie czy jest jakas umowa - moze nie pasuja typy
                int nrEwid = widok.WybranaOsoba.NrEwid;
                CntrlHarmonogramy cntrl = new CntrlHarmonogramy(upr);
                if (KPKUPiC.CzyJestUmowa(nrEwid))
                {
                    widok.UstawKomunikatBrakUmowKryteria();
                }
                else
                {
                    widok.UstawKomunikatBrakUmow();
                }
            }

            return true;
        }


        #region ICntrlFrmWyborOsoby

        public override string IDElementKolekcji
        {
            get { return idElementKolekcji; }
        }

        public override string OPISMENUElementKolekcji
        {
            get { return opismenuElementKolekcji; }
        }

        public override void OtwarcieOknaDoEdycji(System.Windows.Forms.Form oknowywolania)
        {
            // A new form is built when none exists or the previous one is being disposed or cannot
            // take focus; otherwise the open one is reused.
            if (widok == null || widok.Disposing || widok.CanFocus == false)
            {
                widok = new FrmKPCzPEwid(this, upr);
            }

            widok.OtworzOknoDoEdycji(oknowywolania);
        }

        #endregion

    }
}
