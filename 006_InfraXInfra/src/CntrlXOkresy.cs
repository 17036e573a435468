// CntrlXOkresy: kontroler okresów obrachunkowych firmy, napisany z wywołań w częściach 002-006.
// Trzyma bieżący okres firmy (okresFirmy, czytany przy starcie w SetBaza: okres obejmujący dzisiejszą
// datę) i listę modułów z licencją (licencje), obsługuje okno okresów FrmXOkresy (dane, dodawanie,
// zmiana, usuwanie, wybór okresu).
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra
{
    /// <summary>
    /// Kontroler okresów obrachunkowych firmy
    /// </summary>
    [InitDb]
    public class CntrlXOkresy
    {
        private static DostepBd baza;

        /// <summary>
        /// Bieżący okres obrachunkowy firmy. Ustawiany przy starcie (SetBaza) na okres obejmujący
        /// dzisiejszą datę, a potem przez UstawOkresUzytkownika lub wprost (pobieranie danych).
        /// Null, gdy w XOkresy nie ma żadnego okresu, który się już zaczął.
        /// </summary>
        public static XOkresy okresFirmy = null;

        /// <summary>
        /// Symbole modułów (XModuly.SymbolModulu), na które firma ma licencję. Kod części niczego tu
        /// nie wczytuje: lista jest pusta, dopóki dane licencji nie zostaną do niej dodane, a pusta lista
        /// znaczy, że żaden moduł nie jest licencjonowany.
        /// </summary>
        public static List<string> licencje = new List<string>();

        private Uprawnienia upr;

        public CntrlXOkresy(Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>
        /// Wspólne połączenie; od razu czyta bieżący okres firmy.
        /// </summary>
        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
            okresFirmy = DajOkresBiezacy(DateTime.Today);
        }

        /// <summary>
        /// Okres obejmujący podaną datę (przy kilku - o największym numerze). Gdy żaden jej nie
        /// obejmuje, ostatni okres, który się przed nią zaczął (firma pracuje w nim, dopóki nie
        /// otworzy następnego); gdy i takiego nie ma - null.
        /// </summary>
        private static XOkresy DajOkresBiezacy(DateTime data)
        {
            DataTable dt = baza.PolDajDT_DA("select " + XOkresy.Kolumny + " from XOkresy where DataOd<=@0 and DataDo>=@0 order by OkresO desc",
                data.Date, DbType.DateTime, 4);
            if (dt.Rows.Count == 0)
                dt = baza.PolDajDT_DA("select " + XOkresy.Kolumny + " from XOkresy where DataOd<=@0 order by DataOd desc, OkresO desc",
                    data.Date, DbType.DateTime, 4);
            return dt.Rows.Count > 0 ? XOkresy.DataRow2XOkresy(dt.Rows[0]) : null;
        }

        /// <summary>
        /// Ustawia okres, w którym pracuje użytkownik (bieżący okres firmy w tej sesji).
        /// </summary>
        public static void UstawOkresUzytkownika(XOkresy okres)
        {
            okresFirmy = okres;
        }

        /// <summary>
        /// Rok daty bieżącej ograniczonej do bieżącego okresu firmy: rok dzisiejszej daty, gdy leży
        /// w okresie, a poza nim rok najbliższego końca okresu. Bez okresu firmy - rok dzisiejszy.
        /// </summary>
        public static int RokWgOkresFirmyDataBiez
        {
            get
            {
                DateTime d = DateTime.Today;
                if (okresFirmy != null)
                {
                    if (d > okresFirmy.dataDo)
                        d = okresFirmy.dataDo;
                    if (d < okresFirmy.dataOd)
                        d = okresFirmy.dataOd;
                }
                return d.Year;
            }
        }

        /// <summary>
        /// Wypełnia zbiór okresami, modułami i okresami modułów (do okna okresów).
        /// </summary>
        internal DataSet DajDane(DSXOkresy ds)
        {
            // Okresy modułów bez okresu firmy nie mogą zatrzymać wczytywania, więc więzy relacji
            // są wyłączone; relacja służy tylko do pokazania okresów modułów pod okresem.
            ds.EnforceConstraints = false;
            ds.Clear();
            XOkresy.DajWszystko(ds);
            XModuly.DajWszystko(ds);
            XOkresyModuly.DajWszystko(ds);
            return ds;
        }

        /// <summary>
        /// Okres o podanym numerze albo null.
        /// </summary>
        internal XOkresy DajXOkresy(int okresO)
        {
            return XOkresy.DajXOkres(okresO);
        }

        /// <summary>
        /// Pokazuje okno dopisania okresu. Proponuje kolejny numer i rok następujący po ostatnim
        /// okresie (bez okresów - bieżący rok kalendarzowy). Zwraca dopisany okres albo null.
        /// </summary>
        internal XOkresy Dodaj(IWin32Window oknoRodzica)
        {
            XOkresy x = new XOkresy();
            x.okresO = XOkresy.DajNastepnyNumer();
            DateTime ostatnia = XOkresy.DajOstatniaDate();
            x.dataOd = ostatnia == DateTime.MinValue ? new DateTime(DateTime.Today.Year, 1, 1) : ostatnia.Date.AddDays(1);
            x.dataDo = x.dataOd.AddYears(1).AddDays(-1);
            x.opis = "ROK " + x.dataOd.Year.ToString();
            x.operOtw = upr.Login;
            x.dataOtw = DateTime.Now;
            FrmXOkresyD f = new FrmXOkresyD(x, true);
            if (f.ShowDialog(oknoRodzica) != DialogResult.OK)
                return null;
            x.oper = upr.Login;
            x.dataCzas = DateTime.Now;
            if (!SprawdzDaty(x, oknoRodzica))
                return null;
            x.Dodaj();
            return x;
        }

        /// <summary>
        /// Pokazuje okno zmiany okresu (daty i opis). Zwraca zmieniony okres albo null.
        /// </summary>
        internal XOkresy Modyfikuj(XOkresy x, IWin32Window oknoRodzica)
        {
            if (x == null)
                return null;
            FrmXOkresyD f = new FrmXOkresyD(x, false);
            if (f.ShowDialog(oknoRodzica) != DialogResult.OK)
                return null;
            x.oper = upr.Login;
            x.dataCzas = DateTime.Now;
            if (!SprawdzDaty(x, oknoRodzica))
                return null;
            x.Modyfikuj();
            if (okresFirmy != null && okresFirmy.okresO == x.okresO)
                okresFirmy = x;
            return x;
        }

        /// <summary>
        /// Usuwa okres, w którym żaden moduł poza XAD nie ma okresu (XOkresyModuly), po potwierdzeniu.
        /// Okres XAD otwiera okno przy każdym dopisanym okresie: odchodzi razem z okresem.
        /// </summary>
        internal void Usun(XOkresy x)
        {
            if (x == null)
                throw new ArgumentException("Nie wybrano okresu");
            if (Array.Exists(XOkresyModuly.DajModulyDlaOkresu(x.okresO), m => m != "XAD"))
                throw new InvalidOperationException("Okres " + x.okresO.ToString() + " ma okresy modułów, nie można go usunąć");
            if (OknaDialogowe.Usunac(null) != DialogResult.Yes)
                return;
            baza.PolBezW("delete from XOkresyModuly where OkresO=@0 and SymbolModulu='XAD'", x.okresO, DbType.Int16, 2);
            x.Usun();
        }

        /// <summary>
        /// Pokazuje okno okresów do obsługi: dopisanie okresu (otwiera w nim moduł XAD), zmiana, usunięcie,
        /// otwarcie i zamknięcie okresów modułów z licencją.
        /// </summary>
        [InfraExecutable("Infra", "Okresy obrachunkowe")]
        public void PokazSlownik()
        {
            using (FrmXOkresy f = new FrmXOkresy(upr, this))
                f.ShowDialog();
        }

        /// <summary>
        /// Pokazuje okno okresów do wyboru; tytul dopisuje się do tytułu okna. Zwraca wybrany okres
        /// albo null.
        /// </summary>
        public XOkresy Szukaj(IWin32Window oknoRodzica, string tytul)
        {
            FrmXOkresy f = new FrmXOkresy(upr, this);
            if (!String.IsNullOrEmpty(tytul) && tytul.Trim() != "")
                f.Text = f.Text + " - " + tytul.Trim();
            return f.Szukaj(oknoRodzica);
        }

        /// <summary>
        /// Data od nie później niż data do i brak części wspólnej z innym okresem.
        /// </summary>
        private bool SprawdzDaty(XOkresy x, IWin32Window oknoRodzica)
        {
            if (x.dataOd > x.dataDo)
            {
                OknaDialogowe.AsteriskSzablon("Data od jest późniejsza niż data do", "Okres obrachunkowy", oknoRodzica);
                return false;
            }
            int ile = XOkresy.IleZachodzacych(x);
            if (ile > 0)
            {
                OknaDialogowe.AsteriskSzablon("Daty okresu zachodzą na inny okres", "Okres obrachunkowy", oknoRodzica);
                return false;
            }
            return true;
        }
    }
}
