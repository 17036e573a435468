using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.KP.OkresyObrachunkowe.DataSety;
using Infra.KP.OkresyObrachunkowe.Dziedzinowa;
using Infra.KP.OkresyObrachunkowe.KlasyUlotne;
using Infra.KP.Slowniki;
using Infra.Standardy;
using Infra.Testy;
using Infra.XInfra;
using Infra.XInfra.Wspolne;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.XInfra.XKPSlowniki;

namespace Infra.KP.OkresyObrachunkowe
{
    /// <summary>
    /// Kontroler do modułu NKP z okresami obrachunkowymi.
    /// </summary>
    [InfraExecutable("Infra", "Okresy obrachnkowe NKP")]
    [DbVersion(1, 55)]
    public class CntrlKPOkresyObrachunkowe
    {
        // statusy miesięcy obrachunkowych
        public const string XOkrModStatusOtwartyKod = "O";
        public const string XOkrModStatusOtwartyOpis = "Okres otwarty";

        public const string XOkrModStatusZamknietyKod = "Z";
        public const string XOkrModStatusZamknietyOpis = "Okres zamknięty";

        public const string XOkrModStatusOtwartyPonownieKod = "OZ";
        public const string XOkrModStatusOtwartyPonownieOpis = "Okres ponownie otwarty";


        // statusy miesięcy sprawozdawczych
        public const string KPOkrSprawStatusOtwartyKod = "O";
        public const string KPOkrSprawStatusOtwartyOpis = "Miesiąc otwarty";

        public const string KPOkrSprawStatusZamknietyKod = "Z";
        public const string KPOkrSprawStatusZamknietyOpis = "Miesiąc zamknięty";

        public const string KPOkrSprawStatusOtwartyPonownieKod = "OZ";
        public const string KPOkrSprawStatusOtwartyPonownieOpis = "Miesiąc ponownie otwarty";

        public const string RaportOtwarcieEtap = "0";
        public const string RaportZamkniecieEtap = "4";
        public const int RaportKopiowanieTabelRok = 0;
        public const int RaportKopiowanieTabelMiesiac = 0;
        public const int RaportKopiowanieTabelNrBledu = 1;
        public const int RaportZamkniecieNrBledu = 1;
        

        /// <summary>
        /// Obiekt jest odpowiedzialny za tworzenie nowych uchwytów do 
        /// obslugi okresow obrachunkowych.
        /// </summary>

        private Uprawnienia upr = null;

        /// <summary>
        /// Domyślny konstruktor kontrolera.
        /// </summary>
        /// <param name="upr">Uprawnienia użytkownika</param>
        public CntrlKPOkresyObrachunkowe(Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>
        /// Metoda tworzy instancje kontrolera okresow obrachunkowych
        /// </summary>
        /// <param name="upr">Uprawnienia użytkownika</param>
        /// <returns>Instancje kontrolera okresow obrachunkowych</returns>
        public static CntrlKPOkresyObrachunkowe DajUchwyt(Uprawnienia upr)
        {
            return new CntrlKPOkresyObrachunkowe(upr);
        }


        /// <summary>
        /// Metoda wywołuje słownik ze wszystkimi okresami modułu NKP. 
        /// Maja one specjalna wartosc dla symbolu modulu: NKP.
        /// </summary>
        [InfraExecutable("NKP", "Okresy obrachunkowe - NKP")]
        [InfraPerm("KP", "ADMIN", "OKRESO")]
        public void OkresyObrachunkoweNKP()
        {
            if (!upr.CzyUprawniony("KP", "ADMIN", "OKRESO"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }

            FrmKPXOkresyModuly frmMod = new FrmKPXOkresyModuly(upr, this);
            frmMod.PokazSlownik(null);
        }

        /// <summary>
        /// Metoda wywołuje słownik z miesiącami sprawozdawczymi aktualnego okresu obrachunkowego NKP. 
        /// </summary>
        [InfraExecutable("NKP", "Okresy sprawozdawcze - NKP")]
        [InfraPerm("KP", "ADMIN", "OKRESO")]
        public void OkresySprawozdawczeNKP()
        {
            if (!upr.CzyUprawniony("KP", "ADMIN", "OKRESO"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }

            PokazOkresySprawozdawczeNKP(CntrlXOkresy.okresFirmy.okresO, null);
        }

        public void PokazOkresySprawozdawczeNKP(int okresO, IWin32Window oknoRodzica)
        {
            FrmKPOkresySprawozdawcze frmSpraw = new FrmKPOkresySprawozdawcze(upr, this, okresO);
            frmSpraw.ShowDialog(oknoRodzica);
        }

        public KPOkresySprawozdawcze SzukajOkresuSprawozdawczegoNKP(int okresO, string status, IWin32Window oknoRodzica)
        {
            FrmKPOkresySprawozdawcze frmSpraw = new FrmKPOkresySprawozdawcze(upr, this, okresO);
            frmSpraw.StatusFiltr = status;
            frmSpraw.TrybPracy = Infra.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.Wyszukiwanie;
            frmSpraw.ShowDialog(oknoRodzica);

            return frmSpraw.WybranyOkres;
        }
        
        /// <summary>
        /// Metoda zwraca miesiąc, który jest aktualnym miesiącem rozliczeniowym moduły NKP.
        /// </summary>
        /// <returns>aktualny miesiąca sprawozdawczy NKP</returns>

        public KPOkresySprawozdawcze DajMiesiacObrachunkowyKP()
        {
            KPOkresySprawozdawcze m = null;

            int okres = CntrlXOkresy.okresFirmy.okresO;

            XOkresyModuly okresNKP = XOkresyModuly.DajOkres(okres, XKPConst.SymbolModulu);

            if (okresNKP != null)
            {
                // For a closed period, the last month of the period is returned. Otherwise the
                // first open month is returned, falling back to the last month, and the result is
                // null when the module period does not exist.
                if (okresNKP.status == XOkrModStatusZamknietyKod)
                {
                    // najnowszy z okresu do ktorego można cofnąć
                    m = KPOkresySprawozdawcze.DajOstatniMiesiacOkresu(okres);
                }
                else
                {
                    // pierwszy otwarty, a jak nie to najnowszy z okresu do ktorego można cofnąć
                    m = KPOkresySprawozdawcze.DajPierwszyMiesiacOkresuOStatusie(okres, KPOkrSprawStatusOtwartyKod);
                    if (m == null) m = KPOkresySprawozdawcze.DajOstatniMiesiacOkresu(okres);
                }
            }

            return m;
        }

        
                
        private void PoprawDataSetXOkresyModuly(DSXOkresyModulyMod ds)
        {
            foreach (DSXOkresyModulyMod.XOkresyModulyRow r in ds.XOkresyModuly)
            {
                if (!r.IsStatusNull())
                {
                    r.StatusOpis = DajOpisStatusuXOkresyModuly(r.Status);
                }
            }
        }

        private void PoprawDataSetKPOkresySprawozdawcze(DSKPOkresySprawozdawcze ds)
        {
            foreach (DSKPOkresySprawozdawcze.KPOkresySprawozdawczeRow r in ds.KPOkresySprawozdawcze)
            {
                r.StatusOpis = DajOpisStatusuKPOkresySpraw(r.Status);
            }
        }
        
        /// <summary>
        /// Metoda opisuje stastus okresu models.
        /// </summary>
        /// <param name="status">kod statusu</param>
        /// <returns>opis statusu</returns>
        private string DajOpisStatusuXOkresyModuly(string status)
        {
            string opis = null;

            switch (status)
            {
                case XOkrModStatusOtwartyKod:
                    opis = XOkrModStatusOtwartyOpis;
                    break;
                case XOkrModStatusZamknietyKod:
                // An empty status comes from older rows, which marked a closed period only by a
                // missing opening date.
                case "":    // dla kompatybilności poprzednio okres był zamknięty tym, ze nie wypelniane bylo dataOtw. 
                    opis = XOkrModStatusZamknietyOpis;
                    break;
                case XOkrModStatusOtwartyPonownieKod:
                    opis = XOkrModStatusOtwartyPonownieOpis;
                    break;
                default:
                    opis = "Błędny status";
                    break;
            }

            return opis;
        }

        /// <summary>
        /// Metoda opisuje stastus miesiąca sprawozdawczego modułu NKP.
        /// </summary>
        /// <param name="status">kod statusu</param>
        /// <returns>opis statusu</returns>
        private string DajOpisStatusuKPOkresySpraw(string status)
        {
            string opis = null;

            switch (status)
            {
                case KPOkrSprawStatusOtwartyKod:
                    opis = KPOkrSprawStatusOtwartyOpis;
                    break;
                case KPOkrSprawStatusZamknietyKod:
                case "":    // dla kompatybilności poprzednio miesiąc był zamknięty tym, ze nie wypelniane bylo dataOtw. 
                    opis = KPOkrSprawStatusZamknietyOpis;
                    break;
                case KPOkrSprawStatusOtwartyPonownieKod:
                    opis = KPOkrSprawStatusOtwartyPonownieOpis;
                    break;

                default:
                    opis = "Błędny status";
                    break;
            }

            return opis;
        }

        /// <summary>
        /// Metoda kopiuje tabele do nowego okresu obrachunkowego NKP.
        /// </summary>
        /// <param name="okresO">Okres, do którego kopiowane są tabele.</param>
        /// <param name="popOkres">Okres, z którego kopiowane są tabele.</param>
        /// <param name="oknoRodzica">okno rodzica</param>
        /// <returns>Czy wszystkie tabele zostały skopiowane</returns>
        private bool KopiujTabeleDlaNowegoOkresuNKP(int okresO, int popOkres, IWin32Window oknoRodzica)
        {
            FrmKPXOkresyModulyKopiowanieTabel frm = new FrmKPXOkresyModulyKopiowanieTabel(this);

            List<NKPTabelaDoKopiowania> tabele = new List<NKPTabelaDoKopiowania>();

            tabele.Add(NKPTabelaDoKopiowania.DajXSlowSO());
            tabele.Add(NKPTabelaDoKopiowania.DajTabeleStrukturOrg());
            tabele.Add(NKPTabelaDoKopiowania.DajKPKUPiCSlowSO());
            tabele.Add(NKPTabelaDoKopiowania.DajXParGlob());
            tabele.Add(NKPTabelaDoKopiowania.DajXZaklady());
            tabele.Add(NKPTabelaDoKopiowania.DajXStanKosz());
            tabele.Add(NKPTabelaDoKopiowania.DajXMPK());
            tabele.Add(NKPTabelaDoKopiowania.DajXFirmaCechy());
            tabele.Add(NKPTabelaDoKopiowania.DajKPPodatkiOswiadczRok());
            tabele.Add(NKPTabelaDoKopiowania.DajXSlObiektyDekretacjiKP_VAT());

            // The two empty arrays are passed for the form's other table groups. The result is
            // false when not every table was copied.
            return frm.KopiujTabele(tabele.ToArray(), new NKPTabelaDoKopiowania[0], new NKPTabelaDoKopiowania[0], okresO, popOkres, oknoRodzica);
        }


        private void DopiszMiesiacRaportuBledow(int okres)
        {
            KPOkresySprawozdawcze rapo = new KPOkresySprawozdawcze(okres, RaportKopiowanieTabelRok, RaportKopiowanieTabelMiesiac, XKPConst.SymbolModulu, "O", false, false, upr.Login, DateTime.Now,
                null, "", null, "", null, "", null, upr.Login, DateTime.Now);
            rapo.DopiszOtworz();
        }

        /// <summary>
        /// Metoda zapisuje raport z nieudanego kopiowania tabel słownikowych do bazy danych.
        /// </summary>
        /// <param name="okres">Okres, w którym kopiowanie się nie powiodło.</param>
        /// <param name="komentarz">treść komentarza</param>
        public void ZapiszRaportNieudaneKopiowanie(int okres, string komentarz)
        {
            KPOkresySprawRaporty raport = StworzRaport(okres,
                 RaportKopiowanieTabelRok,
                 RaportKopiowanieTabelMiesiac,
                 RaportOtwarcieEtap,
                 RaportKopiowanieTabelNrBledu,
                komentarz);
            raport.Dopisz();
        }

        /// <summary>
        /// Metoda tworzy nowy raport.
        /// </summary>
        /// <param name="rok">Rok raportu.</param>
        /// <param name="miesiac">Miesiąc raportu.</param>
        /// <param name="etap">Etap procesu: Otwieranie lub zamykanie.</param>
        /// <param name="blad">Typ błędu do raportu.</param>
        /// <param name="komentarz">Komentarz do raportu.</param>
        /// <returns>Nowy raport.</returns>
        private KPOkresySprawRaporty StworzRaport(int okresO, int rok, int miesiac, string etap, int blad, string komentarz)
        {
            // The sequence number is taken when the report object is built, not when it is saved.
            // Two reports built before either is saved for the same period, month and stage can
            // get the same number.
            int licznik = KPOkresySprawRaporty.DajNumerKolejnyLpZapisu(okresO, rok, miesiac, etap);


            KPOkresySprawRaporty raport = new KPOkresySprawRaporty(okresO, rok, miesiac, etap, licznik, komentarz, blad,
                ' ', 0, 0, "", "", "", upr.Login, DateTime.Now);

            return raport;
        }

        /// <summary>
        /// Metoda sprawdza czy można zamknąć okres bo są zamknięte wszystkie miesiące.
        /// </summary>
        /// <returns>Zwraca czy wszystkie miesiące zamknięte.</returns>
        internal bool CzyZamknieteWszystkieMiesiaceOkresu()
        {
            // obiekt do wybranego okresu
            int okres = CntrlXOkresy.okresFirmy.okresO;

            int ilosc = KPOkresySprawozdawcze.IleNiezamknietychMiesiecyOkresu(okres);

            return (ilosc == 0);
        }

        /// <summary>
        /// Metoda pobiera okresy modułu NKP dla słownika.
        /// </summary>
        /// <param name="ds">zbiór danych</param>
        internal void DajOkresyModulyNKP(DSXOkresyModulyMod ds)
        {
            ds.XOkresyModuly.Clear();
            XOkresyModuly.DajWszystkoNKPMod(ds, XKPConst.SymbolModulu);
            PoprawDataSetXOkresyModuly(ds);
        }

        /// <summary>
        /// Metoda sprawdza, czy aktualnie użytkownik może otworzyć wskazany okres.
        /// </summary>
        /// <param name="okres">okres sprawdzany</param>
        /// <returns>wynik sprawdzenia</returns>
        public bool CzyMoznaOtworzycOkres(DSXOkresyModulyMod.XOkresyModulyRow okres)
        {
            // otaczajace warunki - czy okresy modułów
            // jest to właściwy okres np. czy nie powtarza się? itp.

            // autoryzacje
            if (okres == null)
                return false;

            // A row that already has an opening date counts as opened, so it cannot be opened
            // again.
            if (!okres.IsDataOtwNull())
                return false;

            if (!upr.CzyUprawniony("KP", "ADMIN", "OKRESO", "OTWORZ"))
                return false;

            return true;
        }

        public bool CzyMoznaOtworzycOkres(int okresO)
        {
            
            XOkresyModuly nkp = XOkresyModuly.DajOkres(okresO, XKPConst.SymbolModulu);
                            

            // autoryzacje
            if (!upr.CzyUprawniony("KP", "ADMIN", "OKRESO", "OTWORZ"))
                return false;

            if (nkp!=null)
            {
                // A missing module record also allows opening. Only an existing record with an
                // opening date blocks it.
                if (nkp.dataOtw !=XOkresyModuly.NullData)
                    return false;
            }

            return true;
        }



        /// <summary>
        /// Metoda sprawdza, czy aktualnie użytkownik może zmienić miesiąc sprawozdawczy.
        /// </summary>
        /// <param name="okres">okres sprawdzany</param>
        /// <returns>wynik sprawdzenia</returns>
        public bool CzyMoznaZmienicStatus(DSXOkresyModulyMod.XOkresyModulyRow okres)
        {
            // otaczajace warunki - czy okresy modułów
            // jest to właściwy okres np. czy nie powtarza się? itp.

            // autoryzacje
            if (okres == null)
                return false;

            if (okres.IsDataOtwNull())
                return false;

            // Only a closed period can be reopened; the permission check is not made here.
            if (okres.Status!=XOkrModStatusZamknietyKod)
                return false;
        
            return true;
        }

        public bool CzyMoznaZmienicStatus(XOkresyModuly okres)
        {
           
            // otaczajace warunki - czy okresy modułów
            // jest to właściwy okres np. czy nie powtarza się? itp.

            // autoryzacje
            if (okres == null)
                return false;

            if (okres.dataOtw==XOkresyModuly.NullData)
                return false;

            if (okres.status != XOkrModStatusZamknietyKod)
                return false;

            return true;
        }

        /// <summary>
        /// Metoda opisuje  warunki sprawdzające czy można zamknąć okres sprawozdawczy, to jest czy okres nie jest zamknięty, to jest jest nie zamknięty i ma status O lub status ponownie otwarty OZ.
        /// </summary>
        /// <param name="okres">okres sprawdzany</param>
        /// <param name="wszystkieMiesiaceZamkniete">Okręśla, czy wszystkie miesiące zostały zamknięte. Jeżeli nie wszystkie, to nie można zamknąć.</param>
        /// <returns>wynik sprawdzenia</returns>
        internal bool CzyMoznaZamknacOkres(DSXOkresyModulyMod.XOkresyModulyRow okres, bool wszystkieMiesiaceZamkniete)
        {
            // Only the firm's current period can be closed, and only when it was opened, has
            // status O or OZ, and all its months are closed.
            return (okres != null
                && okres.XOOkresO == CntrlXOkresy.okresFirmy.okresO
                && !okres.IsDataOtwNull()
                && (okres.Status == XOkrModStatusOtwartyKod || okres.Status == XOkrModStatusOtwartyPonownieKod)) && wszystkieMiesiaceZamkniete;
        }

        #region FunkcjeOTwiezkiOkresuNKP

        /// <summary>
        /// Metoda otwiera wskazany okres obrachunkowy modułu NKP.
        /// Tworzy okres w modułach i okresy sprawozdawcze w modułu NKP.
        /// Dopisuje do raportu fakt utworzenia okresów sprawozdawczych.
        /// </summary>
        /// <param name="okresO">Okres, który ma być otwarty</param>
        /// <param name="oknoRodzica">okno rodzica</param>
        public void OtworzOkresNKP(int okresO, IWin32Window oknoRodzica)
        {
            bool czyRozneWersje = true;

            XOkresy okresy = XOkresy.DajXOkres(okresO);

            // The check comes after the XOkresy lookup, so an unknown period fails on
            // okresy.dataOd above or below before any writes.
            if (!CzyMoznaOtworzycOkres(okresO))
            {
                throw new ArgumentException("Nie można otworzyć okresu, gdyż jest już otwarty lub brak uprawnień");
            }

            // status Otwarty to jest taki sam jak poniżej jak okres jest nowo otwierany
            XOkresyModuly okresMod = new XOkresyModuly(XKPConst.SymbolModulu, okresO, okresy.dataOd.Year, okresy.dataOd.Month, XOkrModStatusOtwartyKod, upr.Login, DateTime.Now, XOkresyModuly.NullData, "", XOkresyModuly.NullData, "", XOkresyModuly.NullData, upr.Login, DateTime.Now);

            DostepBd dostepBd = upr.DajDostepBd();

            dostepBd.OtworzPolaczenie();
            Boolean czyStartTrans = dostepBd.OtworzTransakcje();
            try
            {
                okresMod.DopiszOtworz(upr);
                // A placeholder month with year 0 and month 0 is created so that table-copy
                // failure reports have a month to attach to.
                DopiszMiesiacRaportuBledow(okresO);
                                
                // Months are compared as year*100+month, so the loop includes the month of dataDo
                // whatever its day. For example, a period from 2023-01-15 to 2023-12-01 opens 12
                // months.
                for (DateTime data = okresy.dataOd;
                        ((data.Year * 100) + data.Month) <= ((okresy.dataDo.Year * 100) + okresy.dataDo.Month);
                        data = data.AddMonths(1))
                {
                    OtworzMiesiacNKP(okresO, data.Year, data.Month, okresMod);
                }

                // The transaction and connection are closed only by the call that started them, so
                // a caller's outer transaction decides the commit. OtworzMiesiacNKP nests inside
                // this one the same way.
                if (czyStartTrans) dostepBd.ZamknijTransakcje(true);
            }
            catch
            {
                if (czyStartTrans) dostepBd.ZamknijTransakcje(false);
                throw;
            }
            finally
            {
                if (czyStartTrans)
                    dostepBd.ZamknijPolaczenie();
            }
            
           
            // Copying runs after the open has been committed, so a copy failure never undoes the
            // open. It only adds a warning to the message.
            int? popOkresO = XOkresy.DajPoprzedniOkresO(okresO);

            // z poprzedniego okresu nr 0 nie ma czego kopiować
            if (popOkresO!=null)
                czyRozneWersje = KopiujTabeleDlaNowegoOkresuNKP(okresO, (int)popOkresO, oknoRodzica);
            
            string komunikat = "Okres obrachunkowy dla moduly NKP został otwarty";

            if (!czyRozneWersje)
            {
                komunikat += Environment.NewLine + "UWAGA: nie wszystkie tabele z poprzedniego okresu zosały skopiowane pomyślnie.";
            }

            MessageBox.Show(komunikat, "Otwarcie okresu", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Metoda zamyka wskazany okres obrachunkowy modułu NKP.
        /// </summary>
        /// <param name="okresO">Okres, który ma być zamknięty</param>
        internal void ZamknijOkresNKP(int okresO)
        {
            XOkresyModuly okresMod = XOkresyModuly.DajOkres(okresO, XKPConst.SymbolModulu);

            // No null or state check is made here; callers are expected to check
            // CzyMoznaZamknacOkres first.
            okresMod.status = XOkrModStatusZamknietyKod;
            okresMod.dataZamkn = DateTime.Now;

            okresMod.operZamkn = upr.Login;

            
            okresMod.ModyfikujZamknij(upr);
        }
        #endregion

        #region FuncjeZmianyStatusuOkresuNKP

        /// <summary>
        /// Metoda otwiera ponownie zamknięty okres obrachunkowy NKP.
        /// </summary>
        /// <param name="okresO">Okres, który ma być otwarty ponownie.</param>
        public void OtworzPonownieOkresNKP(int okresO)
        {
            XOkresyModuly okresyMod = XOkresyModuly.DajOkres(okresO, XKPConst.SymbolModulu);

            if (!CzyMoznaZmienicStatus(okresyMod))
            {
                throw new InvalidOperationException("Nie można otworzyć ponownie okresu gdyż nie został wcześniej otwarty, jest już otwarty lub nie masz uprawnień");
            }

            okresyMod.status = XOkrModStatusOtwartyPonownieKod;

            okresyMod.ModyfikujOtworzPonownie(upr);


        }


        
        #endregion

        #region FunkcjeKopiowanieTabelDoNowegoOkresu

        /// <summary>
        /// 1. Metoda kopiuje tabele słownikowe struktury ogranizacyjnej do nowego okresu obrachunkowego.
        /// </summary>
        /// <param name="popOkres"></param>
        /// <param name="okres">Okres, do którego mają być kopiowane tabele.</param>
        /// <returns>
        /// Ilość skopiowanych tabel
        /// Wyjątek w przypadku gdy nie uda się skopiować żadnej tabeli.
        /// </returns>
        internal int KopiujTabeleXSlowSO(int popOkres, int okres)
        {
            try
            {
                return XSlowSO.KopiujTabeleDoNowegoOkresu(upr, okres, popOkres);
            }
            catch (Exception ex)
            {
                string msg = "Błąd kopiowania - modele struktury organizacyjnej dla nowego okresu mogą być niekompletne;"+XSlowSO.NazwaTabeli;

                throw new DataException(msg, ex);
            }
        }
                
        /// <summary>
        /// 2. Metoda kopiuje tabele słownikowe wyliczania koszt UPiC do nowego okresu obrachunkowego.
        /// </summary>
        /// <param name="popOkres"></param>
        /// <param name="okres">Okres, do którego mają być kopiowane tabele.</param>
        /// <returns>
        /// Ilość skopiowanych tabel
        /// Wyjątek w przypadku gdy nie uda się skopiować żadnej tabeli.
        /// </returns>
        public int KopiujTabeleKPKUPiCSlowSO(int popOkres, int okres)
        {
            try
            {
                return KPKUPiCSlowSO.KopiujTabeleDoNowegoOkresu(upr, okres, popOkres);
            }
            catch (Exception ex)
            {
                string msg = "Błąd kopiowania - modele struktury organizacyjnej dla nowego okresu mogą być niekompletne;" + KPKUPiCSlowSO.NazwaTabeli;

                throw new DataException(msg, ex);
            }

        }

        /// <summary>
        /// Metoda kopiuje tabele rocznych oświadczeń podatkowych do nowego okresu obrachunkowego.
        /// </summary>
        /// <param name="popOkres"></param>
        /// <param name="okres">Okres, do którego mają być kopiowane tabele.</param>
        /// <returns>
        /// Ilość skopiowanych tabel
        /// Wyjątek w przypadku gdy nie uda się skopiować żadnej tabeli.
        /// </returns>
        public int KopiujTabeleKPPodatkiOswRok(int popOkres, int okres)
        {
            try
            {
                return KPPodatkiOswiadczRok.KopiujTabeleDoNowegoOkresu(upr, okres, popOkres);
            }
            catch (Exception ex)
            {
                string msg = "Błąd kopiowania - ;" + KPPodatkiOswiadczRok.NazwaTabeli;

                throw new DataException(msg, ex);
            }

        }

        /// <summary>
        /// Metoda kopiuje tabele słownikowe obiektów dekretacji VAT do nowego okresu obrachunkowego.
        /// </summary>
        /// <param name="popOkres"></param>
        /// <param name="okres">Okres, do którego mają być kopiowane tabele.</param>
        /// <returns>
        /// Ilość skopiowanych tabel
        /// Wyjątek w przypadku gdy nie uda się skopiować żadnej tabeli.
        /// </returns>
        public int KopiujTabeleXSlObiektyDekretacjiKP_VAT(int popOkres, int okres)
        {
            try
            {
                return XSlObiektyDekretacjiKP_VAT.KopiujTabeleDoNowegoOkresu(upr, okres, popOkres);
            }
            catch (Exception ex)
            {
                string msg = "Błąd kopiowania - ;" + XSlObiektyDekretacjiKP_VAT.NazwaTabeli;

                throw new DataException(msg, ex);
            }

        }

        /// <summary>
        /// Metoda kopiuje tabele struktur organizacyjnych do nowego okresu obrachunkowego.
        /// </summary>
        /// <param name="popOkres"></param>
        /// <param name="okres">Okres, do którego mają być kopiowane tabele.</param>
        /// <returns>
        /// Ilość skopiowanych tabel
        /// Wyjątek w przypadku gdy nie uda się skopiować żadnej tabeli.
        /// </returns>
        internal int KopiujTabeleStrukturOrganizacyjnych(int popOkres, int okres)
        {
            int ileSkopiowano = 0;
            string nazwaTabeli = string.Empty;
            DostepBd dostepBd = upr.DajDostepBd();

            dostepBd.OtworzPolaczenie();
            bool czyStartTrans = dostepBd.OtworzTransakcje();

            try
            {

                short[] defn = XSOWykaz.DajNrDefZOkresu(okres);

                // nazwaTabeli is updated before each copy so that the error message names the
                // table that failed.
                nazwaTabeli = XSOWykaz.NazwaTabeli;

                // najpierw wykaz
                ileSkopiowano = XSOWykaz.KopiujTabeleDoNowegoOkresu(upr, okres, popOkres);

                nazwaTabeli = XSOModel.NazwaTabeli;
                ileSkopiowano += XSOModel.KopiujTabeleDoNowegoOkresu(upr, okres, popOkres, defn);

                // zaraz po wykazie bo na podmiot nie ma FK, ale zakłada się, że model istnieje a defn nie
                nazwaTabeli = XSODef.NazwaTabeli;
                ileSkopiowano += XSODef.KopiujTabeleDoNowegoOkresu(upr, okres, popOkres, defn);

                nazwaTabeli = XSOUser.NazwaTabeli;
                ileSkopiowano += XSOUser.KopiujTabeleDoNowegoOkresu(upr, okres, popOkres);

                // Here the commit and connection close happen inside try, unlike the other methods
                // that use finally, so each path closes them itself.
                if (czyStartTrans)
                {
                    dostepBd.ZamknijTransakcje(true);
                    dostepBd.ZamknijPolaczenie();
                }
            }
            catch (Exception ex)
            {
                if (czyStartTrans)
                {
                    dostepBd.ZamknijTransakcje(false);
                    dostepBd.ZamknijPolaczenie();
                }

                
                string msg = "Błąd kopiowania - modele struktrury organizacyjnej dla nowego okresu mogą być niekompletne;"+nazwaTabeli;

                throw new DataException(msg, ex);
            }
            
            return ileSkopiowano;
        }        
        
        /// <summary>
        /// Metoda kopiuje potrzebne tabele słownikowe parametrów globalnych do nowego okresu obrachunkowego NKP.
        /// </summary>
        /// <param name="popOkres">Okres, z  którego mają być kopiowane dane.</param>
        /// <param name="okres">Okres, do którego mają być kopiowane dane.</param>
        /// <returns>Ilość skopiowanych tabel.</returns>
        internal int KopiujTabeleXParGlob(int popOkres, int okres)
        {
            try
            {
                return XParGlob.KopiujTabeleDoNowegoOkresu(upr, okres, popOkres);
            }
            catch (Exception ex)
            {
                string msg = "Błąd kopiowania - parametry globalne dla okresu mogą być niekompletne;"+XParGlob.NazwaTabeli;

                throw new DataException(msg, ex);
            }
        }

        /// <summary>
        /// Metoda kopiuje tabele słownikowe o nazwie XZaklady do nowego okresu obrachunkowego.
        /// </summary>
        /// <param name="popOkres">Okres, z  którego mają być kopiowane dane.</param>
        /// <param name="okres">Okres, do którego mają być kopiowane dane.</param>
        /// <returns>Ilość skopiowanych tabel.</returns>
        internal int KopiujTabeleXZaklady(int popOkres, int okres)
        {
            try
            {
                return XZaklady.KopiujTabeleDoNowegoOkresu(upr, okres, popOkres);
            }
            catch (Exception ex)
            {
                string msg = "Błąd kopiowania - słownik zakładów dla nowego okresu może być niekompletny;"+XZaklady.NazwaTabeli;

                throw new DataException(msg, ex);
            }
        }

        /// <summary>
        /// Metoda kopiuje tabele słownikowe o nazwie XStanKosz do nowego okresu obrachunkowego.
        /// </summary>
        /// <param name="popOkres">Okres, z  którego mają być kopiowane dane.</param>
        /// <param name="okres">Okres, do którego mają być kopiowane dane.</param>
        /// <returns>Ilość skopiowanych tabel.</returns>
        internal int KopiujTabeleXStanKosz(int popOkres, int okres)
        {
            try
            {
                return XStanKosz.KopiujTabeleDoNowegoOkresu(upr, okres, popOkres);
            }
            catch (Exception ex)
            {
                string msg = "Błąd kopiowania - słownik stanowisk kosztów dla nowego okresu może być niekompletny;" + XStanKosz.NazwaTabeli;

                throw new DataException(msg, ex);
            }
        }

        /// <summary>
        /// Metoda kopiuje tabele słownikowe o nazwie XMPK do nowego okresu obrachunkowego.
        /// </summary>
        /// <param name="popOkres">Okres, z  którego mają być kopiowane dane.</param>
        /// <param name="okres">Okres, do którego mają być kopiowane dane.</param>
        /// <returns>Ilość skopiowanych tabel.</returns>
        internal int KopiujTabeleXMPK(int popOkres, int okres)
        {
            try
            {
                return XMPK.KopiujTabeleDoNowegoOkresu(upr, okres, popOkres);
            }
            catch (Exception ex)
            {
                string msg = "Błąd kopiowania - słownik MPK dla nowego okresu może być niekompletny;" + XMPK.NazwaTabeli;

                throw new DataException(msg, ex);
            }
        }

        internal int KopiujTabeleXFirmaCechy(int popOkres, int okres)
        {
            try
            {
                return XFirmaCechy.KopiujTabeleDoNowegoOkresu(upr, okres, popOkres);
            }
            catch (Exception ex)
            {
                string msg = "Błąd kopiowania - dane firmy dla nowego okresu mogą być niekompletne;" + XFirmaCechy.NazwaTabeli;

                throw new DataException(msg, ex);
            }
        }
        #endregion

        #region FunkcjeOtwieraniaMiesiaca

        /// <summary>
        /// Metoda tworzy okres sprawozdawczy NKP.
        /// </summary> 
        /// <param name="okres">Okres modułu NKP.</param>
        /// <param name="rok"></param>
        /// <param name="miesiac"></param>
        /// <param name="okresNKP"></param>
        internal void OtworzMiesiacNKP(int okres, int rok, int miesiac, XOkresyModuly okresNKP)
        {
            // Only the module period is checked; whether the month already exists is not checked
            // here.
            if (!CzyMoznaOtworzycMiesiac(okres, okresNKP))
                throw new ArgumentException("Nie można otworzyć miesiąca");

            if (!upr.CzyUprawniony("KP", "ADMIN", "OKRESO", "OTWORZ"))
                throw new InvalidOperationException("Brak uprawnień");

            //Utworzyć miesiąc sprawozdawczy NKP.
            KPOkresySprawozdawcze miesiacSpraw = new KPOkresySprawozdawcze(okres, rok, miesiac,
                                                           XKPConst.SymbolModulu, KPOkrSprawStatusOtwartyKod, false, false,
                                                           upr.Login, DateTime.Now, null, "", null, "", null, "", null, upr.Login, DateTime.Now);

            KPOkresySprawRaporty raport = StworzRaport(okres,
                rok,
                miesiac,
                RaportOtwarcieEtap,
                0,
                "Otwarcie miesiąca");

            DostepBd dostepBd = upr.DajDostepBd();

            dostepBd.OtworzPolaczenie();
            Boolean czyStartTrans = dostepBd.OtworzTransakcje();
            try
            {
                miesiacSpraw.Dopisz();
                raport.Dopisz();

                if (czyStartTrans) dostepBd.ZamknijTransakcje(true);
            }
            catch
            {
                if (czyStartTrans) dostepBd.ZamknijTransakcje(false);
                throw;
            }
            finally
            {
                if (czyStartTrans)
                    dostepBd.ZamknijPolaczenie();
            }
        }
        #endregion

        #region FunkcjeZmianyStatusuMiesiacaSprawozdawczego

        internal void DajOkresySprawozdawczeNKP(DSKPOkresySprawozdawcze ds, int okresO)
        {
            ds.KPOkresySprawozdawcze.Clear();
            KPOkresySprawozdawcze.DajWszystkoOkresO(ds, okresO);
            PoprawDataSetKPOkresySprawozdawcze(ds);
        }

        /// <summary>
        /// Metoda sprawdza czy okres sprawozdawczy NKP, ma poprawny status, jest otwarty lub ponownie otwarty
        /// oraz czy w okresie modułów, status jest otwarty.
        /// </summary>
        /// <param name="okres">Okres sprawozdawczy NKP do sprawdzania czy można otworzyć.</param>
        /// <param name="okresNKP">rekord z bazy danych w t cm. status</param>
        /// <returns>Zwraca czy można otworzyć okres sprawozdawczy NKP.</returns>
        internal bool CzyMoznaOtworzycMiesiac(int okres, XOkresyModuly okresNKP)
        {
            if (okresNKP == null) // jeżeli nie istnieje to nie można otworzyć
                return false;

            // Reopened (OZ) and open periods both allow month operations; only a closed one blocks
            // them.
            if (okresNKP.status==XOkrModStatusZamknietyKod)
                return false;

            
            
            
            return true;
        }
                
        /// <summary>
        /// Metoda sprawdza warunki otwarcia ponownego miesiąca.
        /// </summary>
        /// <param name="okres">Okres, w którym ma być sprawdzenie.</param>
        /// <param name="okresNKP">Okres NKP, w którym ma być sprawdzenie.</param>
        /// <returns>Zwraca czy można ponownie otworzyć wskazany miesiąc.</returns>
        internal bool CzyMoznaZmienicMiesiac(DSKPOkresySprawozdawcze.KPOkresySprawozdawczeRow okres, XOkresyModuly okresNKP)
        {
            // Reopening needs a closed month of the firm's current period, and the module period
            // must not itself be closed.
            return (okres != null && okresNKP != null &&
                   okres.OkresO == CntrlXOkresy.okresFirmy.okresO &&
                   okres.Status == KPOkrSprawStatusZamknietyKod &&
                   okresNKP.okresO == okres.OkresO &&
                   okresNKP.status != XOkrModStatusZamknietyKod);
        }

        /// <summary>
        /// Metoda sprawdza warunki zamknięcia miesiąca.
        /// </summary>
        /// <param name="okres">Okres, w którym ma być sprawdzenie.</param>
        /// <param name="miesiacNKP">Miesiąc sprawozdawczy NKP, w którym ma być sprawdzenie.</param>
        /// <returns>Zwraca czy można zamknąć wskazany miesiąc.</returns>
        internal bool CzyMoznaZamknacMiesiac(DSKPOkresySprawozdawcze.KPOkresySprawozdawczeRow okres, KPOkresySprawozdawcze miesiacNKP)
        {
            return (okres != null && miesiacNKP != null &&
                            okres.OkresO == CntrlXOkresy.okresFirmy.okresO &&
                            okres.Status != KPOkrSprawStatusZamknietyKod &&
                            ((okres.Rok * 100) + okres.Mies) <= ((miesiacNKP.rok) * 100) + (miesiacNKP.mies) &&
                            (okres.Status == KPOkrSprawStatusOtwartyPonownieKod || miesiacNKP.status == KPOkrSprawStatusOtwartyKod));
        }

        /// <summary>
        /// Metoda sprawdza warunki zamknięcia wskazanego miesiąca w bazie.
        /// </summary>
        /// <param name="okres">Miesiąc NKP do sprawdzenia</param>
        /// <param name="raport">Wyjściowy raport.</param>
        /// <param name="komentarz">Wyjściowy komentarz do raportu.</param>
        /// <returns>Czy możliwe jest zamknięcia miesiąca.</returns>
        internal bool CzyMoznaZamknacMiesiacWarunkiBazy(DSKPOkresySprawozdawcze.KPOkresySprawozdawczeRow okres, out KPOkresySprawRaporty raport, out string komentarz)
        {
            KPWyplatyRejestr rejestr = KPWyplatyRejestr.DajDowolnyRejestrOtwartejListyPlac(okres.OkresO, okres.Rok, okres.Mies);
            bool czyMoznaZamknac = true;
            if (rejestr != null)
            {
                raport = StworzRaport(okres.OkresO,
                    okres.Rok,
                    okres.Mies,
                    RaportZamkniecieEtap,
                    RaportZamkniecieNrBledu,
                    "Błąd zamknięcia");
                // Only one open payroll list is named, even if several are open.
                komentarz = String.Format("Otwarta lista płac nr {0}/{1}/{2}/{3}", rejestr.rejestrLP, okres.Rok, okres.Mies, rejestr.nrListy);
                czyMoznaZamknac = false;
            }
            else
            {
                raport = StworzRaport(okres.OkresO,
                    okres.Rok,
                    okres.Mies,
                    RaportZamkniecieEtap,
                    0,
                    "Wszystkie listy płac są zamknięte");
                komentarz = string.Empty; // bo nie ma sensu dopisywać wtedy komentarza
            }

            return czyMoznaZamknac;
        }

        /// <summary>
        /// Metoda zamyka miesiac sprawozdawczy NKP.
        /// </summary>
        /// <param name="okres">Okres NKP</param>
        /// <param name="okresNKP">Okres modułu NKP</param>
        /// <param name="miesiacNKP">Miesiąc NKP</param>
        internal void ZamknijMiesiacSprawozdawczy(DSKPOkresySprawozdawcze.KPOkresySprawozdawczeRow okres, XOkresyModuly okresNKP, KPOkresySprawozdawcze miesiacNKP)
        {
            if (!CzyMoznaZamknacMiesiac(okres, miesiacNKP))
            {
                throw new ArgumentException("Nie można zamknąć miesiąca");
            }
            string komentarz;
            KPOkresySprawRaporty raport;
            if (!CzyMoznaZamknacMiesiacWarunkiBazy(okres, out raport, out komentarz))
            {
                // The report is written before throwing so that the reason the close was refused
                // stays recorded.
                raport.Dopisz();
                throw new ArgumentException(komentarz);
            }
            // The month is read fresh from the database instead of from the grid row, so the
            // change is made on the stored state.
            KPOkresySprawozdawcze biezacy = KPOkresySprawozdawcze.DajObiekt(okres.OkresO, okres.Rok, okres.Mies);// pobranie oryginału
            biezacy.status = KPOkrSprawStatusZamknietyKod;
            biezacy.dataZamkn = DateTime.Now;
            biezacy.operZamkn = upr.Login;

            DostepBd dostepBd = upr.DajDostepBd();

            dostepBd.OtworzPolaczenie();
            Boolean czyStartTrans = dostepBd.OtworzTransakcje();
            try
            {
                // The database-check report is written inside the transaction here, while on
                // failure above it was written outside any transaction before throwing, so the
                // failure record survives.
                raport.Dopisz();

                // miesiąc siebie i kolejny
                biezacy.ModyfikujZamknijOkres();

                KPPlaStaleAkcjeZbioroweProgiPodatkowe((int)okres.Rok, (int)okres.Mies);
                KPPLAOswiadczeniaZusAkcjeZbiorowePrzekroczeniePodstawyEmRen((int)okres.Rok, (int)okres.Mies);

                // This has to run after the status change and inside the same transaction, so that
                // it sees the just-closed month and returns the next open one, or the last one of
                // the period. If it returns null, the lines below throw and everything rolls back.
                KPOkresySprawozdawcze nowyMiesiac = DajMiesiacObrachunkowyKP();

                // A new report is built only after the first one has been saved, so it gets the
                // next sequence number.
                raport = StworzRaport(okres.OkresO,
                    okres.Rok,
                    okres.Mies,
                    RaportZamkniecieEtap,
                    0,
                    "Zamknięcie miesiąca");
                raport.Dopisz();

                // The module period is moved to point at the new current reporting month.
                okresNKP.rok = nowyMiesiac.rok.Value;
                okresNKP.mies = nowyMiesiac.mies.Value;
                okresNKP.Modyfikuj(upr);

                if (czyStartTrans) dostepBd.ZamknijTransakcje(true);
            }
            catch
            {
                if (czyStartTrans) dostepBd.ZamknijTransakcje(false);
                throw;
            }
            finally
            {
                if (czyStartTrans)
                    dostepBd.ZamknijPolaczenie();
            }
        }

        /// <summary>
        /// Metoda umożliwia ponowne otworzenie miesiąca obrachunkowego.
        /// </summary>
        /// <param name="okres">Miesiąc NKP do otworzenia</param>
        /// <param name="okresNKP">Okres, w którym ma być otwarty miesiąc NKP.</param>
        internal void OtworzPonownieMiesiacSprawozdawczy(DSKPOkresySprawozdawcze.KPOkresySprawozdawczeRow okres, XOkresyModuly okresNKP)
        {
            // Only the module period state is checked here; the month's own status is left to
            // CzyMoznaZmienicMiesiac in the caller.
            if (!CzyMoznaOtworzycMiesiac(okres.OkresO, okresNKP))
            {
                throw new ArgumentException("Nie można otworzyć ponownie miesiąca");
            }
            KPOkresySprawozdawcze biezacy = KPOkresySprawozdawcze.DajObiekt(okres.OkresO, okres.Rok, okres.Mies);// pobranie oryginału
            biezacy.status = KPOkrSprawStatusOtwartyPonownieKod;
            biezacy.czyPonowneOtwarcie = true;
            biezacy.operPonowneOtw = upr.Login;
            biezacy.dataPonowneOtw = DateTime.Now;

            KPOkresySprawRaporty raport = StworzRaport(okres.OkresO,
                okres.Rok,
                okres.Mies,
                RaportOtwarcieEtap,
                0,
                "Ponowne otwarcie miesiąca");

            DostepBd dostepBd = upr.DajDostepBd();

            dostepBd.OtworzPolaczenie();
            Boolean czyStartTrans = dostepBd.OtworzTransakcje();
            try
            {
                biezacy.ModyfikujOtworzPonownieOkres();

                raport.Dopisz();

                if (czyStartTrans) dostepBd.ZamknijTransakcje(true);
            }
            catch
            {
                if (czyStartTrans) dostepBd.ZamknijTransakcje(false);
                throw;
            }
            finally
            {
                if (czyStartTrans)
                    dostepBd.ZamknijPolaczenie();
            }
        }
        #endregion

        #region FunkcjeSlownikaRaportowZamkMiesiaca
        /// <summary>
        /// Metoda otwiera formularz ze słownikiem raportów związanych z otwarciem i zamknięciem wybranego miesiaca.
        /// </summary>
        /// <param name="okresO">Wyszukiwany okres NKP.</param>
        /// <param name="rok">Wyszukiwany rok sprawozdawczy NKP.</param>
        /// <param name="miesiac">Wyszukiwany miesiąc sprawozdawczy NKP.</param>
        /// <param name="oknoRodzica"></param>
        internal void PokazRaportyOkresuSpraw(int okresO, int rok, int miesiac, IWin32Window oknoRodzica)
        {
            FrmKPOkresySprawRaporty frm = new FrmKPOkresySprawRaporty(upr, this);
            frm.PokazRaportZamknieciaMiesiacaObr(okresO, rok, miesiac, oknoRodzica);
        }

        /// <summary>
        /// Metoda pobiera z bazy dane z raportów zamknięcia miesiąca  i umieszcza je w zbiorze danych.
        /// </summary>
        /// <param name="ds">Zbiór danych.</param>
        /// <param name="okresO">Wyszukiwany okres NKP.</param>
        /// <param name="rok">Wyszukiwany rok sprawozdawczy NKP.</param>
        /// <param name="miesiac">Wyszukiwany miesiąc sprawozdawczy NKP.</param>
        internal void DajRaportyZamknieciaMiesiaca(DSKPOkresySprawRaporty ds, int okresO, int rok, int miesiac)
        {
            ds.KPOkresySprawRaporty.Clear();
            KPOkresySprawRaporty.DajWszystkoFiltr(ds, okresO, rok, miesiac);
        }

        internal void DajRaportyListaPlac(DSKPOkresySprawRaporty ds, int okresO, int rok, int miesiac, char rejestrLp, int nrListy)
        {
            ds.KPOkresySprawRaporty.Clear();
            KPOkresySprawRaporty.DajWszystkoFiltr(ds, okresO, rok, miesiac, rejestrLp, nrListy);
        }
        #endregion

        #region Aktualizacja progów i podatków
        // listy: 2,4-9,13,14
        // sprawdzenie czy skl klastra 49-52 istnieją - nie można zmienić progów jeżeli wynagrodzenia pisemne
        private void KPPlaStaleAkcjeZbioroweProgiPodatkowe(int pRok, int pMc)
        {
            // December is skipped, so rates are never raised from a December close; the loop below
            // works on the year's cumulative income up to the given month.
            if (pMc == 12)
                return;
            int KodKlastra = 49;
            KPStaleSkladniki[] st;
            System.Data.DataSet dsLimity;

            // The test date is the first day of the month after the closed one; AddDays(-1) below
            // turns it into the last day of the closed month, e.g. closing 2023-03 gives
            // 2023-04-01 and then 2023-03-31, so only contracts valid on the month's last day are
            // picked.
            DateTime dataTest = new DateTime(pRok, pMc, 1);
            dataTest = dataTest.AddMonths(+1);

            // The cluster code 49 is passed as a char through a cast.
            st = KPStaleSkladniki.DajSkladnikiDlaTypuUmowyWaznychUmow((char)KodKlastra, dataTest.AddDays(-1), 'S', 1, "S", 'P');
            if (st == null || st.Length == 0) return;

            dsLimity = new System.Data.DataSet();
            KPLimityRok.DajWszystkoDlaTabeliIDaty(1, new DateTime(pRok, 1, 1), dsLimity);

            for (int i = 0; i < st.Length; i++)
            {
                bool opozniaj = false;
                // Without a yearly tax declaration for the employee, thresholds are not delayed.
                KPPodatkiOswiadczRok podOsw = KPPodatkiOswiadczRok.DajObiekt(st[i].nrEwid.Value, pRok);
                if (podOsw != null) opozniaj = podOsw.czyOpozniacProgi.Value;

                decimal dochod = KPPodatki.DajDochodRokMc(st[i].nrEwid.Value, pRok, pMc);
                decimal stopa1 = 0;
                decimal stopa2 = 0;

                // The limit rows are read in table order. stopa1 ends as the rate of the last row
                // whose minRok the income reaches, and stopa2 is the rate of the first row whose
                // range (minRok, maxRok] holds the income. Income exactly equal to a row's minRok
                // sets stopa1 but not stopa2 for that row, and if no row holds the income, stopa2
                // stays 0 and no rate is written.
                for (int j = 0; j < dsLimity.Tables[0].Rows.Count; j++)
                {
                    KPLimityRok limit = KPLimityRok.DataRow2KPLimityRok(dsLimity.Tables[0].Rows[j]);
                    if (dochod >= limit.minRok) stopa1 = limit.stopa;
                    if (dochod <= limit.maxRok && dochod > limit.minRok)
                    {
                        stopa2 = limit.stopa;
                        break;
                    }
                }

                // When the yearly declaration asks to delay thresholds, stopa2 takes the rate of
                // the next-to-last limit row, whatever the income is. With only one row it falls
                // back to stopa1.
                if (opozniaj)
                {
                    stopa2 = stopa1;
                    int ileWierszy = dsLimity.Tables[0].Rows.Count;
                    if (ileWierszy > 1)
                    {
                        KPLimityRok limit = KPLimityRok.DataRow2KPLimityRok(dsLimity.Tables[0].Rows[ileWierszy - 2]);
                        stopa2 = limit.stopa;
                    }
                }

                // The rate only ever rises here, and only above 30. A lower or equal computed rate
                // leaves the stored value alone, and that also covers the 0 case where no range
                // matched.
                if (stopa2 > st[i].wartosc.Value && stopa2 > 30)
                {
                    st[i].wartosc = stopa2;
                    // The value is now set by hand, so the flag saying it comes from the table is
                    // cleared.
                    st[i].czyWartoscWgTabeli = false;
                }

                // Every fetched component is written back, including those whose rate did not
                // change.
                st[i].Modyfikuj();
            }
        }

        /// <summary>
        /// Metoda uzupełnia informacje o przekroczeniu EM i Rent na oświadczeniu KPKOPOswizadczRok z polem typPodmiotuKOP_ZUS=1 oraz typOswiadczenia='2'.
        /// </summary>
        /// <param name="rok">Rok listy płac, po której wykonuje się metoda.</param>
        /// <param name="miesiac">Miesiąc listy płac, po której wykonuje się metoda.</param>
        public void KPPLAOswiadczeniaZusAkcjeZbiorowePrzekroczeniePodstawyEmRen(int rok, int miesiac)
        {
            KPPLAOswiadczeniaZusAkcjeZbiorowePrzekroczeniePodstawyEmRen(rok, miesiac, false);
        }

        /// <summary>
        /// Metoda uzupełnia informacje o przekroczeniu EM i Rent na oświadczeniu KPKOPOswizadczRok z polem typPodmiotuKOP_ZUS=1 oraz typOswiadczenia='2'.
        /// </summary>
        /// <param name="rok">Rok listy płac, po której wykonuje się metoda.</param>
        /// <param name="miesiac">Miesiąc listy płac, po której wykonuje się metoda.</param>
        /// <param name="czyRCA">Określa, czy metoda ma być wywoływana dla listy płac zwykłej, czy RCA. True dla wywoływania w akcjach zbiorowych RCA sumujących listy zwykłe i RCA</param>
        public void KPPLAOswiadczeniaZusAkcjeZbiorowePrzekroczeniePodstawyEmRen(int rok, int miesiac, bool czyRCA)
        {
            //Pobranie parametru 44 Algorytmy kadrowo-płacowe i poszczególne rekordy z parametrem 14
            using (ITransakcjaBD transakcja = IoC.DajObiekt<ITransakcjaBD>())
            {
                CntrlKPAlgorytmy cntrlAlgorytmy = new CntrlKPAlgorytmy(upr);
                KPAlgorytmy[] algorytmy = cntrlAlgorytmy.DajAlgorytmyDlaNrAlg(14);
                foreach (KPAlgorytmy algorytm in algorytmy)
                {
                    // Algorithm records without a component symbol in the second parameter are
                    // skipped.
                    if (!string.IsNullOrWhiteSpace(algorytm.wart_Par2))
                    {
                        string symbolskladnika = algorytm.wart_Par2;
                        System.Data.DataSet rs = new System.Data.DataSet();
                        if (czyRCA)
                            KPWyplatySkladniki.DajUnikalneNrEwidIDatayWyplatyDlaRokMiesKodSkl_RCA(rs, rok, miesiac, symbolskladnika);
                        else
                            KPWyplatySkladniki.DajUnikalneNrEwidIDatayWyplatyDlaRokMiesKodSkl(rs, rok, miesiac, symbolskladnika);
                        // Rows are grouped by employee and payout year, and each group keeps its
                        // earliest payout date. An employee paid in two calendar years within the
                        // month's lists therefore gets one declaration per year, each dated with
                        // that year's first payout.
                        var nrEwidDataWyplaty = rs.Tables[0].Rows.Cast<System.Data.DataRow>().GroupBy(r => new { NrEwid = (int)r["NrEwid"], RokWyplaty = ((DateTime)r["DataWyplaty"]).Year })
                            .Select(grupa => new { NrEwid = grupa.Key.NrEwid, DataWyplaty = grupa.Min(g => (DateTime)g["DataWyplaty"]) });
                        foreach (var nrEwidData in nrEwidDataWyplaty)
                        {
                            //dodanie oświadczenia
                            if (KPKOPOswiadczRok.CzyIstnieje(nrEwidData.NrEwid, '2', nrEwidData.DataWyplaty.Year, 1))
                            {
                                KPKOPOswiadczRok os = KPKOPOswiadczRok.DajObiekt(nrEwidData.NrEwid, '2', nrEwidData.DataWyplaty.Year, 1);
                                if (string.IsNullOrWhiteSpace(os.tekst) || os.tekst == "0")
                                {
                                    os.tekst = "2";
                                    os.dataOswiadczenia = nrEwidData.DataWyplaty;
                                    os.Modyfikuj();
                                }
                            }
                            else
                            {
                                KPKOPOswiadczRok nowyOs = new KPKOPOswiadczRok(nrEwidData.NrEwid, '2', nrEwidData.DataWyplaty.Year, 1, nrEwidData.DataWyplaty, 'C', "2", 0m, false, upr.Login, DateTime.Now);
                                nowyOs.Dopisz();
                            }
                        }

                    }
                }
                // The commit is only requested before Dispose, so an exception anywhere in the
                // loop leaves it unconfirmed.
                transakcja.ZatwierdzPrzyDispose();
            }
        }
        #endregion
    }
}
