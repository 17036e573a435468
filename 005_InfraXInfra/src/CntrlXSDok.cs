using System;
using System.Data;
using System.Windows.Forms;

using Infra;
using Infra.Standardy;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.XInfra
{
    /// <summary>
    /// These attributes come before the summary comment, so the XML documentation is not attached
    /// to the class.
    /// </summary>
    [InfraExecutable("Infra", "Słownik dokumentów")]
    [DbVersion(1, 43)]
    /// <summary>
    /// Klasa przeznaczona do obsługi słownika dokumentów.
    /// </summary>
    public class CntrlXSDok
    {
        /// <summary>
        /// Brak wartości dwóchnimiennej w bazie danych.
        /// </summary>
        public const string PrzychNieDotyczy = " ";
        /// <summary>
        /// Opis powyszej wartości dwunazwowej.
        /// </summary>
        public const string PrzychNieDotyczyOpis = "Nie dotyczy";
        /// <summary>
        /// Wartość dwinazwowa mówiąca o zwiększeniu przychodów w bazie danych.
        /// </summary>
        public const string PrzychZwiekszaPrzychody = "+";
        /// <summary>
        /// Opis powyższej wartości dwunazwowej.
        /// </summary>
        public const string PrzychZwiekszaPrzychodyOpis = "Zwiększa przychody";
        /// <summary>
        /// Wartość dwunazwowa mówiąca o zmniejszeniu przychodów w bazie danych.
        /// </summary>
        public const string PrzychZmniejszaPrzychody = "-";
        /// <summary>
        /// Opis powyższej wartości dwunazwowej.
        /// </summary>
        public const string PrzychZmniejszaPrzychodyOpis = "Zmniejsza przychody";

        /// <summary>
        /// Brak wartości dwunazwowej w bazie danych.
        /// </summary>
        public const string RozchNieDotyczy = " ";
        /// <summary>
        /// Opis powyszej wartości dwunazwowej.
        /// </summary>
        public const string RozchNieDotyczyOpis = "Nie dotyczy";
        /// <summary>
        /// Wartość dwinazwowa mówiąca o zwiększeniu rozchodów.
        /// </summary>
        public const string RozchZwiekszaRozchody = "+";
        /// <summary>
        /// Opis powyższej wartości dwunazwowej.
        /// </summary>
        public const string RozchZwiekszaRozchodyOpis = "Zwiększa rozchody";
        /// <summary>
        /// Wartość dwinazwowa mówiąca o zmniejszeniu rozchodów.
        /// </summary>
        public const string RozchZmniejszaRozchody = "-";
        /// <summary>
        /// Opis powyższej wartości dwunazwowej.
        /// </summary>
        public const string RozchZmniejszaRozchodyOpis = "Zmniejsza rozchody";

        /// <summary>
        /// Opis specjalnego działania w gridzie.
        /// </summary>
        public const string ZnakSpecjalnyOpisGrid = "S";
        /// <summary>
        /// Znak błędnej konfiguracji działania w gridzie.
        /// </summary>
        public const string ZnakBlednyOpisGrid = "?";
        /// <summary>
        /// Opis operacji specjalnej w wyświetlaniu gridu.
        /// </summary>
        public const string DzialanieSpecjalnyOpisGrid = "Operacja specjalna";
        /// <summary>
        /// Opis operacji, w której nie rozpoznano znaków działań matematycznych.
        /// </summary>
        public const string DzialanieBlednaDefinicjaOpisGrid = "Błędna definicja działania";

        /// <summary>
        /// Opis działania przychodowego w drukowaniu.
        /// </summary>
        public const string DzialaniePrzychodoweOpisDruk = "Przychodowy";
        /// <summary>
        ///  Opis działania rozchodowego w drukowaniu.
        /// </summary>
        public const string DzialanieRozchodoweOpisDruk = "Rozchodowy";
        /// <summary>
        /// Opis działania specjalnego w drukowaniu.
        /// </summary>
        public const string DzialanieSpecjalneOpisDruk = "Specjalny";

        /// <summary>
        /// Symbol autogenerowania i funkcjonalnego oznaczenia dotyczącego między magazynami.
        /// </summary>
        public const string AutoMagazyny = "MM";
        /// <summary>
        /// Opis powyższych symboli.
        /// </summary>
        public const string AutoMagazynyOpis = "Dotyczy automatycznego przesunięcia między magazynami";
        /// <summary>
        /// Symbol autogenerowania i funkcjonalnego oznaczenia dotyczącego między filiami.
        /// </summary>
        public const string AutoFilia = "MF";
        /// <summary>
        /// Opis powyższych symboli.
        /// </summary>
        public const string AutoFiliaOpis = "Dotyczy automatycznego przesunięcia między filiami";
        /// <summary>
        /// Symbol autogenerowania i funkcjonalnego oznaczenia dotyczącego między magazynem a wyposażeniem.
        /// </summary>
        public const string AutoWyposazenie = "MW";
        /// <summary>
        /// Opis powyższych symboli.
        /// </summary>
        public const string AutoWyposazenieOpis = "Dotyczy automatycznego przesunięcia między magazynem i wyposażeniem";

        /// <summary>
        /// Symbol autogenerowania i funkcjonalnego oznaczenia dotyczącego między magazynem a środkami trwałymi.
        /// </summary>
        public const string AutoSrTrwale = "MA";
        /// <summary>
        /// Opis powyższych symboli.
        /// </summary>
        public const string AutoSrTrwaleOpis = "Dotyczy automatycznego przesunięcia między magazynem i śr. trwałymi";
        /// <summary>
        /// Symbol autogenerowania i funkcjonalnego oznaczenia dotyczącego między magazynem a bezpieczeństwem i higieną pracy.
        /// </summary>
        public const string AutoBHP = "MB";
        /// <summary>
        /// Opis powyższych symboli.
        /// </summary>
        public const string AutoBHPOpis = "Dotyczy automatycznego przesunięcia między magazynem i BHP";
        /// <summary>
        /// Symbol i opis braku autogenerowania i funkcjonalnego oznaczenia.
        /// </summary>
        public const string AutoNieDotyczy = " ";

        /// <summary>
        /// Nazwa modułu.
        /// </summary>
        public const string SymbolModuluEMAT = "NEM";

        /// <summary>
        /// Opis braku autogenerowania i funkcjonalnego oznaczenia.
        /// </summary>
        public const string AutoNieDotyczyOpis = "";

        /// <summary>
        /// Obiekt uprawnień.
        /// </summary>
        private Uprawnienia upr = null;

        /// <summary>
        /// Konstruktor klasy. Zapamiętywany jest obiekt uprawnień.
        /// </summary>
        /// <param name="upr">Obiekt wytworzony przez logowanie użytkownika do aplikacji.</param>
        public CntrlXSDok(Uprawnienia upr)
        {
            // No null check is made here. With a null upr, the first permission check throws.
            this.upr = upr;
        }

        /// <summary>
        /// Metoda służąca do tworzenia kopii obiektu.
        /// </summary>
        /// <param name="upr">Obiekt uprawnień powołany przy logowaniu użytkownika.</param>
        /// <returns>Nowy obiekt CntrlXSDok.</returns>
        public static CntrlXSDok DajUchwyt(Uprawnienia upr)
        {
            // This always creates a new controller, so no state is shared between callers.
            return new CntrlXSDok(upr);
        }

        /// <summary>
        /// This permission triple matches the one checked inside the method and in Szukaj, so a
        /// change to one has to be made in all of them.
        /// </summary>
        [InfraExecutable("Infra", "Słownik dokumentów")]
        [InfraPerm("XX", "SLOW", "DOK")]
        /// <summary>
        /// Metoda odpowiedzialna za wyświetlenie słownika.
        /// </summary>
        public void PokazSlownik()
        {
            // Without the right, no window is created and the user only sees the standard
            // no-permission dialog.
            if (upr.CzyUprawniony("XX", "SLOW", "DOK"))
            {
                FrmXSDok f = new FrmXSDok(upr, this, CntrlXOkresy.okresFirmy);
                f.PokazBezZakladek(null);
            }
            else OknaDialogowe.BrakUprawnieniaDoFunkcji();
        }

        /// <summary>
        /// Metoda sprawdza czy dana grupa numeracji jest używana w słowniku typów dokumentów.
        /// </summary>
        /// <param name="okresO">Okres, na którym jest wykonywna operacja.</param>
        /// <param name="syGrNr">Skrócony symbol grupy numeracji.</param>
        /// <returns>TRUE - jest używana / FALSE - nie jest używana.</returns>
        public bool CzyGrupaNumeracjiUzywana(int okresO, string syGrNr)
        {
            // It only delegates to XSDok. The period is passed as it is.
            return XSDok.CzyGrupaNumeracjiWystepuje(okresO, syGrNr);
        }

        /// <summary>
        /// Szukanie słownika.
        /// </summary>
        /// <param name="symbolModulu">Symbol modułu.</param>
        /// <param name="oknoRodzica">Okno rodzica okna wyszukiwania.</param>
        /// <returns>Wybrany element.</returns>
        public XSDok Szukaj(string symbolModulu, IWin32Window oknoRodzica)
        {
            // When permission is denied, this returns null, the same as when nothing is selected,
            // so callers cannot tell the two cases apart.
            if (upr.CzyUprawniony("XX", "SLOW", "DOK"))
            {
                // The module symbol is passed to the form. This overload does it and the one in
                // PokazSlownik does not.
                FrmXSDok f = new FrmXSDok(upr, this, CntrlXOkresy.okresFirmy, symbolModulu);
                return f.Szukaj(oknoRodzica);
            }
            else
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return null;
            }
        }

        /// <summary>
        /// Metoda wybierająca wszystkie dane z słownika dokumentów.
        /// </summary>
        /// <param name="ds">DataSet, którego zawartość należy wyczyścić przed wypełnieniem.</param>
        /// <param name="okresO">Okres, z którego należy pobrać dane.</param>
        /// <returns>DataSet ze słownikiem wszystkich dokumentów czasowo dostępnych.</returns>
        internal DSXSDokMod GetData(DSXSDokMod ds, int okresO)
        {
            // The table is cleared before loading, so a reused DataSet does not end up holding
            // rows from an earlier period.
            ds.XSDok.Clear();
            // This returns every document type for the given period, not only the active ones.
            XSDok.DajWszystkoOpisOkresO(ds, okresO);
            return ds;
        }

        /// <summary>
        /// Metoda wybierająca aktywne dane z słownika dokumentów określonego modułu.
        /// </summary>
        /// <param name="ds">DataSet, którego zawartość należy wyczyścić przed wypełnieniem.</param>
        /// <param name="okresO">Okres, z którego należy pobrać dane.</param>
        /// <param name="symbolModulu">Symbole modułu.</param>
        /// <returns>DataSet ze słownikiem dokumentów czasowo dostępnych.</returns>
        internal DSXSDokMod GetDataModul(DSXSDokMod ds, int okresO, string symbolModulu)
        {
            // The table is cleared first for the same reason as in GetData.
            ds.XSDok.Clear();
            // Unlike GetData, this returns only the active types of the given module.
            XSDok.DajAktywneModulOpisOkresO(ds, okresO, symbolModulu);
            return ds;
        }

        /// <summary>
        /// Metoda zwraca tekstowy opis operacji w ramach wszystkich magazynów, filii, wyposażeń, śr. trwałych lub BHP odpowiednio
        /// dla określonego skróconego symbolu.
        /// </summary>
        /// <param name="auto">Symbol tekstowy dotyczący autogenerowania i funkcjonalnego oznaczenia dokumentu.</param>
        /// <returns>Zwraca tekstowy opis dotyczący autogenerowania i funkcjonalnego oznaczenia dokumentu.</returns>
        internal string DajOpisAutoDoGrida(string auto)
        {
            // The revenue and expense constants share the values " ", "+" and "-", but these auto
            // codes are two-letter strings. An unknown or null code falls to the default and gives
            // the same empty description as AutoNieDotyczy.
            string result;
            switch (auto)
            {
                case AutoBHP: result = AutoBHPOpis;
                    break;
                case AutoFilia: result = AutoFiliaOpis;
                    break;
                case AutoMagazyny: result = AutoMagazynyOpis;
                    break;
                case AutoSrTrwale: result = AutoSrTrwaleOpis;
                    break;
                case AutoWyposazenie: result = AutoWyposazenieOpis;
                    break;
                case AutoNieDotyczy: result = AutoNieDotyczyOpis;
                    break;
                default: result = AutoNieDotyczyOpis;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Wypełnianie danych, które są używane jako ComboBox'y w FrmXSDokDM
        /// </summary>
        /// <param name="ds">DataSet zawierający klucz : wartość dla zwiększenia/zmniejszenia przychodów i rozchodów.</param>
        /// <param name="parDok">Parametry dokumentu.</param>
        internal void WypelnijDaneComboBox(DSXSDokKluczWartosc ds, DocumentParameter parDok)
        {
            // The table is cleared first so that repeated calls do not add duplicate rows. With a
            // null parDok, or with every flag null or false, the combo is left empty.
            ds.Clear();
            bool przych = false;
            bool rozch = false;
            bool specj = false;
            
            if (parDok != null)
            {
                // A null nullable flag is treated as false, so that kind of action is not offered.
                przych = parDok.przych.HasValue ? parDok.przych.Value : false;
                rozch  = parDok.IsExpense.HasValue  ? parDok.IsExpense.Value  : false;
                specj  = parDok.IsSpecial.HasValue  ? parDok.IsSpecial.Value  : false;
            }
            
            if (przych)
            {
                ds.Dzialanie.AddDzialanieRow(PrzychZwiekszaPrzychody, PrzychZwiekszaPrzychodyOpis);
                ds.Dzialanie.AddDzialanieRow(PrzychZmniejszaPrzychody, PrzychZmniejszaPrzychodyOpis);
            }
            if (rozch)
            {
                ds.Dzialanie.AddDzialanieRow(RozchZwiekszaRozchody, RozchZwiekszaRozchodyOpis);
                ds.Dzialanie.AddDzialanieRow(RozchZmniejszaRozchody, RozchZmniejszaRozchodyOpis);
            }
            if (specj)
            {
                // The special option has an empty key. UstalParametryDzialania matches on the
                // description text, not on this key.
                ds.Dzialanie.AddDzialanieRow("", DzialanieSpecjalnyOpisGrid);
            }
        }

        /// <summary>
        /// Na podstawie obiektu biznesowego XSDok określa czy jest to:
        ///     przychodowy, 
        ///     rozchodowy,
        ///     specjalny
        /// </summary>
        /// <param name="ent">Obiekt biznesowy XSDok.</param>
        /// <returns>string opis operacji.</returns>
        internal string DajDzialanieOpis(XSDok ent)
        {
            // Revenue is tested before expense, so a record with both przychFun and rozchFun set
            // is described by its revenue action. The special flag is checked only when neither
            // field holds "+" or "-". A blank " " in both fields with specj false or null throws
            // ArgumentException.
            if (ent.przychFun.ToString() == CntrlXSDok.PrzychZwiekszaPrzychody)
            {
                return PrzychZwiekszaPrzychodyOpis;
            }
            else if (ent.przychFun.ToString() == CntrlXSDok.PrzychZmniejszaPrzychody)
            {
                return PrzychZmniejszaPrzychodyOpis;
            }
            else if (ent.rozchFun.ToString() == CntrlXSDok.RozchZwiekszaRozchody)
            {
                return RozchZwiekszaRozchodyOpis;
            }
            else if (ent.rozchFun.ToString() == CntrlXSDok.RozchZmniejszaRozchody)
            {
                return RozchZmniejszaRozchodyOpis;
            }
            else if ((ent.specj.HasValue) ? (ent.specj.Value == true) : false)
            {
                return DzialanieSpecjalnyOpisGrid;
            }
            else
                throw new ArgumentException("Błędna definicja parametrów rodzaju operacji dokumenu.");
        }

        /// <summary>
        /// Sprawdza czy można autogenerować określona wartość.
        /// </summary>
        /// <param name="dzialanieOpis">StDzialanie modyfikowane w oknie.</param>
        /// <param name="parDok">Parametry dokumentu.</param>
        internal bool CzyMozliwaAutoGeneracja(string dzialanieOpis, DocumentParameter parDok)
        {
            // It matches on the description text, not on the symbol. A document type whose
            // description is "Zwiększa przychody" or "Zwiększa rozchody" and whose operation
            // symbol is one of the five listed qualifies. Decreasing actions and special
            // operations never do. parDok must not be null.
            return ((
                dzialanieOpis == PrzychZwiekszaPrzychodyOpis ||
                dzialanieOpis == RozchZwiekszaRozchodyOpis)
                && (parDok.syOperacji == "ZUZBHP" ||
                    parDok.syOperacji == "PRZFIL" ||
                    parDok.syOperacji == "PRZMAG" ||
                    parDok.syOperacji == "PRZSTO" ||
                    parDok.syOperacji == "ZUZWYP"));
        }

        /// <summary>
        /// Sprawdza czy można używać zleceń.
        /// </summary>
        /// <param name="parDok">Parametry dokumentu.</param>
        internal bool CzyMozliwaObslugaZlecen(DocumentParameter parDok)
        {
            // This is a separate list from the auto-generation one. ZUZWEW and PRODUK allow orders
            // but not auto-generation, while PRZMAG, PRZFIL and PRZSTO allow auto-generation but
            // not orders. parDok must not be null.
            return ((parDok.syOperacji == "ZUZWEW") ||
                           (parDok.syOperacji == "ZUZWYP") ||
                           (parDok.syOperacji == "ZUZBHP") ||
                           (parDok.syOperacji == "PRODUK"));
        }

        /// <summary>
        /// Na podstawie opisu działania ustala parametry działania.
        /// </summary>
        /// <param name="dzialanieOpis">Opis działania.</param>
        internal void UstalParametryDzialania(string dzialanieOpis, out char przychFun, out char rozchFun, out bool specj)
        {
            // This is the inverse of DajDzialanieOpis. Each description sets exactly one of
            // przychFun, rozchFun or specj, and the other two get " " or false. Any text other
            // than the five descriptions throws, and that includes the "Nie dotyczy" options.
            if (dzialanieOpis == PrzychZwiekszaPrzychodyOpis)
            {
                // Each constant is one character long, so [0] gives the character that is stored
                // in the char field.
                przychFun = PrzychZwiekszaPrzychody.ToCharArray()[0];
                rozchFun = RozchNieDotyczy.ToCharArray()[0];
                specj = false;
            }
            else if (dzialanieOpis == PrzychZmniejszaPrzychodyOpis)
            {
                przychFun = PrzychZmniejszaPrzychody.ToCharArray()[0];
                rozchFun = RozchNieDotyczy.ToCharArray()[0];
                specj = false;
            }
            else if (dzialanieOpis == RozchZwiekszaRozchodyOpis)
            {
                przychFun = PrzychNieDotyczy.ToCharArray()[0];
                rozchFun = RozchZwiekszaRozchody.ToCharArray()[0];
                specj = false;
            }
            else if (dzialanieOpis == RozchZmniejszaRozchodyOpis)
            {
                przychFun = PrzychNieDotyczy.ToCharArray()[0];
                rozchFun = RozchZmniejszaRozchody.ToCharArray()[0];
                specj = false;
            }
            else if (dzialanieOpis == DzialanieSpecjalnyOpisGrid)
            {
                przychFun = PrzychNieDotyczy.ToCharArray()[0];
                rozchFun = RozchNieDotyczy.ToCharArray()[0];
                specj = true;
            }
            else
                throw new ArgumentException("Niepoprawny wybór działania dokumentu.");
        }

        /// <summary>
        /// Metoda zwraca kod autogenerowania dla określonego parametru syOperacji.
        /// Jeżeli operacja nie odpowiada żadnemu z możliwych symboli autogenerowania to zwracany jest wyjątek.
        /// </summary>
        /// <param name="syOperacji">Skrócony symbol operacji.</param>
        /// <returns>String symbolu autogenerowania</returns>
        internal string DajKodAutogenerowania(string syOperacji)
        {
            // This accepts the same five operation symbols that CzyMozliwaAutoGeneracja accepts,
            // so both lists have to change together. Any other symbol, including null, throws
            // instead of returning AutoNieDotyczy.
            switch (syOperacji)
            {
                case "PRZMAG": return AutoMagazyny;
                case "PRZFIL": return AutoFilia;
                case "ZUZWYP": return AutoWyposazenie;
                case "ZUZBHP": return AutoBHP;
                case "PRZSTO": return AutoSrTrwale;
                default: throw new ArgumentException("Dla symbolu operacji " + syOperacji + " nie można włączyć autogenerowania.");
            }
        }

        /// <summary>
        /// Dodawanie do dostępnego słownika obiektu bez podawania symbolu modułu.
        /// </summary>
        /// <param name="ent">Biznesowy obiekt do dodania.</param>
        internal void DodajInt(XSDok ent)
        {
            // No permission check is made here. That is left to the window that calls it.
            ent.Dopisz();
        }

        /// <summary>
        /// Modyfikowanie w dostępnym słowniku obiektu bez podawania symbolu modułu.
        /// </summary>
        /// <param name="ent">Biznesowy obiekt do modyfikacji.</param>
        internal void ModyfikujInt(XSDok ent)
        {
            // Like DodajInt, this saves with no permission check of its own.
            ent.Modyfikuj();
        }

        /// <summary>
        /// Metoda wywołuje okno dialogowe, służące do dodawania typu dokumentu.
        /// </summary>
        /// <param name="symbolModulu">Symbol modułu.</param>
        /// <param name="oknoRodzica">Okno rodzica, z którego wywoływana jest metoda.</param>
        /// <returns>Metoda zwraca dodany typ dokumentu.</returns>
        internal XSDok Dodaj(string symbolModulu, IWin32Window oknoRodzica)
        {
            // The edit window takes the module symbol given by the caller. Modyfikuj takes it from
            // the entity instead.
            FrmXSDokDM f = new FrmXSDokDM(upr, this, symbolModulu);
            return f.Dodaj(oknoRodzica);
        }

        /// <summary>
        /// Metoda wywołuje okno dialogowe służące do modyfikacji typu.
        /// </summary>
        /// <param name="ent">Modyfikowany obiekt biznesowy.</param>
        /// <param name="oknoRodzica">Okno rodzica, z którego wywoływana jest metoda.</param>
        internal XSDok Modyfikuj(XSDok ent, IWin32Window oknoRodzica)
        {
            // The entity's own module symbol is used, so an edited type stays in the module it
            // belongs to.
            FrmXSDokDM f = new FrmXSDokDM(upr, this, ent.symbolModulu);
            return f.Modyfikuj(ent, oknoRodzica);
        }

        /// <summary>
        /// Metoda usuwa typ dokumentu.
        /// </summary>
        /// <param name="ent">Usuwany obiekt biznesowy.</param>
        internal void Usun(XSDok ent)
        {
            // Deletion is passed straight to the entity, with no permission check and no
            // confirmation here.
            ent.Usun();
        }
    }
}
