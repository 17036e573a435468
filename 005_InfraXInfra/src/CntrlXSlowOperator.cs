using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Konwersje;
using Infra.Standardy;
using Infra.XInfra.Refleksja;
using Infra.XInfra.XKP;

namespace Infra.XInfra
{
    /// <summary>
    /// Controller for per-operator rules that limit which records of a business dictionary an
    /// operator may act on. Every instance works with the Uprawnienia passed in, which supplies the
    /// permission checks, the user list and database access.
    /// </summary>
    [InfraExecutable("Infra", "Słownik uprawnienia do obszaru danych")]
    [DbVersion(1, 49)]
    public class CntrlXSlowOperator : ICntrlXSlowOperator
    {
        /// <summary>
        /// Each action has a code and a display label. The code is the value stored with rules and
        /// passed as dzialanie, and the label is only shown to the user. Renaming a code breaks
        /// existing rules that use it, while labels can change freely.
        /// </summary>
        public const String DzialanieDopisz = "Dopisz";
        public const String DzialanieDopiszOpis = "Dopisz";
        public const String DzialanieZmien = "Zmien";
        public const String DzialanieZmienOpis = "Zmień";
        public const String DzialanieUsun = "Usun";
        public const String DzialanieUsunOpis = "Usuń";
        public const String DzialanieWybor = "Wybor";
        public const String DzialanieWyborOpis = "Wybór";
        public const String DzialanieEdycja = "Edycja";
        public const String DzialanieEdycjaOpis = "Edycja";
        public const String DzialanieUmowaEdycja = "UmowaEdycja";
        public const String DzialanieUmowaEdycjaOpis = "Umowa edycja";
        public const String DzialaniePlaceEdycja = "PlaceEdycja";
        public const String DzialaniePlaceEdycjaOpis = "Płace edycja";

        private Uprawnienia upr = null;

        public CntrlXSlowOperator(Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>
        /// Udostępnia uchwyt kontrolera do obsługi obiektu słownika
        /// </summary>
        /// <returns></returns>
        public static CntrlXSlowOperator DajUchwyt(Uprawnienia upr)
        {
            return new CntrlXSlowOperator(upr);
        }

        /// <summary>
        /// Określa uprawnienia zakładów dla operatorów
        /// </summary>
        [InfraExecutable("Infra", "Obszary uprawnień dla zakładów")]
        [InfraPerm("XX", "ADMIN", "PRAWAOP")]
        public void DefiniowanieOgraniczenZaklady()
        {
            // The dictionary symbol is fixed here. If no header is defined for it, the user gets a
            // warning and no form opens.
            String sySlow = "XSZ"; // ZAKŁADY
            XNagObEw nOb = CntrlXNagObEw.DajUchwyt(upr).DajXNagObEw(sySlow);
            if (nOb != null)
            {
                DefiniowanieOgraniczen(nOb.tabela, nOb.sySlow, nOb.nzSlow);
            }
            else
            {
                OknaDialogowe.WarningSzablon("Brak definicji nagłówka obiektu ewidencyjnego dla symobolu słownika: " + sySlow);
            }
        }

        /// <summary>
        /// Określa uprawnienia stanowisk kosztów dla operatorów
        /// </summary>
        [InfraExecutable("Infra", "Obszary uprawnień dla stanowisk kosztów")]
        [InfraPerm("XX", "ADMIN", "PRAWAOP")]
        public void DefiniowanieOgraniczenStanowiskaKosztow()
        {
            String sySlow = "XST"; // STANOWISKA KOSZTÓW
            XNagObEw nOb = CntrlXNagObEw.DajUchwyt(upr).DajXNagObEw(sySlow);
            if (nOb != null)
            {
                DefiniowanieOgraniczen(nOb.tabela, nOb.sySlow, nOb.nzSlow);
            }
            else
            {
                OknaDialogowe.WarningSzablon("Brak definicji nagłówka obiektu ewidencyjnego dla symobolu słownika: " + sySlow);
            }
        }

        /// <summary>
        /// Określa uprawnienia kontrachentów dla operatorów
        /// </summary>
        [InfraExecutable("Infra", "Obszary uprawnień dla kontrachentów")]
        [InfraPerm("XX", "ADMIN", "PRAWAOP")]
        public void DefiniowanieOgraniczenKontrachenci()
        {
            CntrlXNagObEw cNob = new CntrlXNagObEw(upr);
            // The user picks a dictionary of kind 'K'. A null or empty result, such as a cancelled
            // choice, ends the method silently, and only the first chosen symbol is used.
            String[] symbole = cNob.WybierzSySlow(false, 'K', null);
            if (symbole != null && symbole.Length > 0)
            {
                string sySlow = symbole[0];
                XNagObEw nOb = cNob.DajXNagObEw(sySlow);
                if (nOb != null)
                {
                    DefiniowanieOgraniczen(nOb.tabela, nOb.sySlow, nOb.nzSlow);
                }
                else
                {
                    OknaDialogowe.WarningSzablon("Brak definicji nagłówka obiektu ewidencyjnego dla symobolu słownika: " + sySlow);
                }
            }
        }

        /// <summary>
        /// Określa uprawnienia list osobowych dla operatorów
        /// </summary>
        [InfraExecutable("Infra", "Obszary uprawnień dla list osobowych")]
        [InfraPerm("XX", "ADMIN", "PRAWAOP")]
        public void DefiniowanieOgraniczenListyOsobowe()
        {
            CntrlXNagObEw cNob = new CntrlXNagObEw(upr);
            // Same flow as for contractors, but for dictionaries of kind 'O'. Only the first
            // chosen symbol is used, and an empty choice does nothing.
            String[] symbole = cNob.WybierzSySlow(false, 'O', null);
            if (symbole != null && symbole.Length > 0)
            {
                string sySlow = symbole[0];
                XNagObEw nOb = cNob.DajXNagObEw(sySlow);
                if (nOb != null)
                {
                    DefiniowanieOgraniczen(nOb.tabela, nOb.sySlow, nOb.nzSlow);
                }
                else
                {
                    OknaDialogowe.WarningSzablon("Brak definicji nagłówka obiektu ewidencyjnego dla symobolu słownika: " + sySlow);
                }
            }
        }

        /// <summary>
        /// Określa uprawnienia komórek organizacyjych dla operatorów
        /// </summary>
        [InfraExecutable("Infra", "Obszary uprawnień dla komórek organizacyjnych")]
        [InfraPerm("XX", "ADMIN", "PRAWAOP")]
        public void DefiniowanieOgraniczenKomorkiOrganizacyjne()
        {
            String sySlow = "XSK"; // KOMÓRKI ORGANIZACYJNE
            XNagObEw nOb = CntrlXNagObEw.DajUchwyt(upr).DajXNagObEw(sySlow);
            if (nOb != null)
            {
                DefiniowanieOgraniczen(nOb.tabela, nOb.sySlow, nOb.nzSlow);
            }
            else
            {
                OknaDialogowe.WarningSzablon("Brak definicji nagłówka obiektu ewidencyjnego dla symobolu słownika: " + sySlow);    
            }
        }

        /// <summary>
        /// Określa uprawnienia stanowisk pracy dla operatorów
        /// </summary>
        [InfraExecutable("Infra", "Obszary uprawnień dla stanowisk pracy")]
        [InfraPerm("XX", "ADMIN", "PRAWAOP")]
        public void DefiniowanieOgraniczenStanowiskaPracy()
        {
            String sySlow = "XSS"; // STANOWISKA PRACY (KADRY)
            XNagObEw nOb = CntrlXNagObEw.DajUchwyt(upr).DajXNagObEw(sySlow);
            if (nOb != null)
            {
                DefiniowanieOgraniczen(nOb.tabela, nOb.sySlow, nOb.nzSlow);
            }
            else
            {
                OknaDialogowe.WarningSzablon("Brak definicji nagłówka obiektu ewidencyjnego dla symobolu słownika: " + sySlow);
            }
        }

        /// <summary>
        /// Określa uprawnienia systemów wynagradzania dla operatorów
        /// </summary>
        [InfraExecutable("Infra", "Obszary uprawnień dla systemów wynagradzania")]
        [InfraPerm("XX", "ADMIN", "PRAWAOP")]
        public void DefiniowanieOgraniczenSystemyWynagradzania()
        {
            String sySlow = "XSW"; // SYSTEMY WYNAGRADZANIA (KADRY)
            XNagObEw nOb = CntrlXNagObEw.DajUchwyt(upr).DajXNagObEw(sySlow);
            if (nOb != null)
            {
                DefiniowanieOgraniczen(nOb.tabela, nOb.sySlow, nOb.nzSlow);
            }
            else
            {
                OknaDialogowe.WarningSzablon("Brak definicji nagłówka obiektu ewidencyjnego dla symobolu słownika: " + sySlow);
            }
        }

        /// <summary>
        /// Określa uprawnienia segmentów struktury dla operatorów
        /// </summary>
        [InfraExecutable("Infra", "Obszary uprawnień dla segmentów struktury")]
        [InfraPerm("XX", "ADMIN", "PRAWAOP")]
        public void DefiniowanieOgraniczenSegmentyStruktury()
        {
            CntrlXNagObEw cNob = CntrlXNagObEw.DajUchwyt(upr);
            // Same flow for dictionaries of kind 'S'. Only the first chosen symbol is used.
            String[] symbole = cNob.WybierzSySlow(false, 'S', null);
            if (symbole != null && symbole.Length > 0)
            {
                string sySlow = symbole[0];
                XNagObEw nOb = cNob.DajXNagObEw(sySlow);
                if (nOb != null)
                {
                    DefiniowanieOgraniczen(nOb.tabela, nOb.sySlow, nOb.nzSlow);
                }
                else
                {
                    OknaDialogowe.WarningSzablon("Brak definicji nagłówka obiektu ewidencyjnego dla symobolu słownika: " + sySlow);    
                }
            }
        }

        [Infra.Formy.InfraExecutable("NKP", "Obszary uprawnień - przydział list osob. do pozostałych operatorów")]
        [InfraPerm("KP", "EWOSOB", "NADZORCA")]
        public void DefiniowanieOgraniczenListyOsobInniOper()
        {
            // This entry point has its own permission. DefiniowanieOgraniczen below still demands
            // XX/ADMIN/PRAWAOP, so the operator needs both permissions to reach the form.
            if (!upr.CzyUprawniony("KP", "EWOSOB", "NADZORCA"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
            else
            {
                string sySlow = XKPConst.SymbolXNagObEw;
                XNagObEw nOb = CntrlXNagObEw.DajUchwyt(upr).DajXNagObEw(sySlow);
                if (nOb != null)
                {
                    DefiniowanieOgraniczen(nOb.tabela, nOb.sySlow, nOb.nzSlow);
                }
                else
                {
                    OknaDialogowe.WarningSzablon("Brak definicji nagłówka obiektu ewidencyjnego dla symobolu słownika: " + sySlow);
                }
            }
        }

        /// <summary>
        /// Określa uprawnienia operatorów dla wskazanego obiektu
        /// </summary>
        /// <param name="tabela">Nazwa tabeli/widoku</param>
        /// <param name="sySlow">Symbol słownika nagłówka</param>
        /// <param name="nazwaTabeli">Nazwa tabeli przedstawiająca użytkownikowi</param>
        /// <param name="dzialaniaDodatkowe">Działania dodatkowe</param>
        public void DefiniowanieOgraniczen(String tabela, String sySlow, String nazwaTabeli, params String[] dzialaniaDodatkowe)
        {
            // The check is repeated in code, so direct callers are gated by the same permission as
            // the menu entries.
            if (!upr.CzyUprawniony("XX", "ADMIN", "PRAWAOP"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }

            // Rules that no longer apply are purged before the operator list is shown, so the form
            // loads only current rules.
            WyczyscSlownik();

            FrmXSlowOperatorWyborOperatora frm = new FrmXSlowOperatorWyborOperatora(upr, this, tabela, sySlow, nazwaTabeli, dzialaniaDodatkowe);
            frm.ShowDialog();
        }

        /// <summary>
        /// Określa uprawnienia operatorów dla wskazanego obiektu i wybranego operatora
        /// </summary>
        /// <param name="tabela">Nazwa tabeli/widoku</param>
        /// <param name="sySlow">Symbol słownika nagłówka</param>
        /// <param name="nazwaTabeli">Nazwa tabeli przedstawiająca użytkownikowi</param>
        /// <param name="oper">Operator do ograniczenia</param>
        /// <param name="dzialaniaDodatkowe">Działania dodatkowe</param>
        public void DefiniowanieOgraniczenDlaOperatora(String tabela, String sySlow, String nazwaTabeli, String oper, params String[] dzialaniaDodatkowe)
        {
            // Same admin check as DefiniowanieOgraniczen. Unlike that method, no purge runs before
            // the form opens.
            if (!upr.CzyUprawniony("XX", "ADMIN", "PRAWAOP"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
            }

            FrmXSlowOperator frm = new FrmXSlowOperator(upr, this, tabela, sySlow, nazwaTabeli, oper, dzialaniaDodatkowe);
            frm.ShowDialog();
        }

        /// <summary>
        /// Sprawdza uprawnienia operatora i tabelarycznie zwraca dozwolone.
        /// </summary>
        /// <param name="sySlow">Symbol obiektu dziedzinowego</param>
        /// <param name="oper">Operator</param>
        /// <param name="symbole">Tablica symboli obiektu do sprawdzenia</param>
        /// <returns>Lista symboli którzy zostali uznani jako dostępni dla operatora</returns>
        public String[] DajUprawnioneSymboleOperatora(String sySlow, String oper, String dzialanie, String[] symbole)
        {
            // Returns the subset of symbole the operator may act on, in the input order. An
            // unknown sySlow gives an empty array, while CzyUprawniony gives false in that case.
            // An empty symbole also gives an empty array. Duplicates in symbole are kept.
            List<String> ret = new List<String>();

            XNagObEw nlist = new CntrlXNagObEw(upr).DajXNagObEw(sySlow);
            if (nlist != null)
            {
                String tabela = nlist.tabela;
                // Rules are read for the firm's current period, okresO.
                Int32 okres = CntrlXOkresy.okresFirmy.okresO;
                DSXSlowOperator ds = new DSXSlowOperator();
                XSlowOperator.DajOgraniczeniaOperatoraDlaDzialania(ds, tabela, sySlow, oper, okres, dzialanie);
                foreach (String symbol in symbole)
                {
                    // No rules for this operator and action means full access. Once any rule
                    // exists, a symbol matched by no rule is denied.
                    bool uprawniony = true;
                    if (ds.XSlowOperator.Rows.Count > 0)
                    {
                        uprawniony = false;
                        // The first matching row in the order the query returns decides, and later
                        // rows are never consulted. With rows 1: "A*" denied and 2: "AB1" allowed,
                        // "AB1" is denied.
                        for (int i = 0; i < ds.XSlowOperator.Rows.Count; i++)
                        {
                            DSXSlowOperator.XSlowOperatorRow r = ds.XSlowOperator[i];
                            if (CzySymbolObjetyRegula(r, symbol))
                            {
                                uprawniony = r.Dozwolone;
                                break;
                            }
                        }
                    }
                    if (uprawniony)
                    {
                        ret.Add(symbol);
                    }
                }
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Sprawdza uprawnienia operatora i tabelarycznie zwraca dozwolone symbole
        /// na dzień sprawdzenia.
        /// </summary>
        /// <param name="sySlow">Symbol obiektu dziedzinowego</param>
        /// <param name="oper">Operator</param>
        /// <param name="symbole">Tablica symboli obiektu do sprawdzenia</param>
        /// <returns>Lista symboli którzy zostali uznani jako dostępni dla operatora</returns>
        public String[] DajUprawnioneSymboleOperatora(String sySlow, String oper, String dzialanie, String[] symbole, DateTime dataSprawdzenia)
        {
            // Same evaluation as the overload above, but the rules are read as of dataSprawdzenia.
            List<String> ret = new List<String>();

            XNagObEw nlist = new CntrlXNagObEw(upr).DajXNagObEw(sySlow);
            if (nlist != null)
            {
                String tabela = nlist.tabela;
                Int32 okres = CntrlXOkresy.okresFirmy.okresO;
                DSXSlowOperator ds = new DSXSlowOperator();
                XSlowOperator.DajOgraniczeniaOperatoraDlaDzialania(ds, tabela, sySlow, oper, okres, dzialanie, dataSprawdzenia);
                foreach (String symbol in symbole)
                {
                    bool uprawniony = true;
                    if (ds.XSlowOperator.Rows.Count > 0)
                    {
                        uprawniony = false;
                        for (int i = 0; i < ds.XSlowOperator.Rows.Count; i++)
                        {
                            DSXSlowOperator.XSlowOperatorRow r = ds.XSlowOperator[i];
                            if (CzySymbolObjetyRegula(r, symbol))
                            {
                                uprawniony = r.Dozwolone;
                                break;
                            }
                        }
                    }
                    if (uprawniony)
                    {
                        ret.Add(symbol);
                    }
                }
            }
            return ret.ToArray();
        }
        /// <summary>
        /// Określa czy operator jest uprawniony do okreslonej operacji na wskazanym obiekcie
        /// </summary>
        /// <param name="sySlow">Symbol Słownika</param>
        /// <param name="oper">Operator</param>
        /// <param name="dzialanie">Symbol działania</param>
        /// <param name="symbol">Symbol obiektu</param>
        /// <returns></returns>
        public Boolean CzyUprawniony(String sySlow, String oper, String dzialanie, String symbol)
        {
            // Resolves the table from the dictionary header. A missing header means denial, not
            // the open default that applies when there are no rules.
            XNagObEw nlist = new CntrlXNagObEw(upr).DajXNagObEw(sySlow);
            if (nlist == null)
            {
                return false;
            }
            String tabela = nlist.tabela;
            return CzyUprawniony(tabela, sySlow, oper, dzialanie, symbol);
        }

        /// <summary>
        /// Określa czy operator jest uprawniony do okreslonej operacji na wskazanym obiekcie
        /// w na datę sprawdzenia.
        /// </summary>
        /// <param name="sySlow">Symbol Słownika</param>
        /// <param name="oper">Operator</param>
        /// <param name="dzialanie">Symbol działania</param>
        /// <param name="symbol">Symbol obiektu</param>
        /// <returns></returns>
        public Boolean CzyUprawniony(String sySlow, String oper, String dzialanie, String symbol, DateTime dataSprawdzenia)
        {
            // Date-aware variant. A missing header again returns false.
            XNagObEw nlist = new CntrlXNagObEw(upr).DajXNagObEw(sySlow);
            if (nlist == null)
            {
                return false;
            }
            String tabela = nlist.tabela;
            return CzyUprawniony(tabela, sySlow, oper, dzialanie, symbol, dataSprawdzenia);
        }

        /// <summary>
        /// Określa czy operator jest uprawniony do okreslonej operacji na wskazanym obiekcie
        /// </summary>
        /// <param name="tabela">Nazwa tabeli obiektu dziedzinowego</param>
        /// <param name="sySlow">Symbol Słownika</param>
        /// <param name="oper">Operator</param>
        /// <param name="dzialanie">Symbol działania</param>
        /// <param name="symbol">Symbol obiektu</param>
        /// <returns></returns>
        public Boolean CzyUprawniony(String tabela, String sySlow, String oper, String dzialanie, String symbol)
        {
            // The core check used by the overloads. Rules are read for the current okresO of the
            // firm and the given action only, so rules for other actions have no effect here.
            Int32 okres = CntrlXOkresy.okresFirmy.okresO;
            DSXSlowOperator ds = new DSXSlowOperator();
            XSlowOperator.DajOgraniczeniaOperatoraDlaDzialania(ds, tabela, sySlow, oper, okres, dzialanie);

            // The default is to allow. Only an empty rule set grants access to everything, and any
            // rule present flips the default to deny for unmatched symbols.
            bool ret = true;
            if (ds.XSlowOperator.Rows.Count > 0)
            {
                ret = false;
                // The first matching rule wins through break, so the row order from the query is
                // the priority order. Its Dozwolone flag is the answer whether it is true or
                // false.
                for (int i = 0; i < ds.XSlowOperator.Rows.Count; i++)
                {
                    DSXSlowOperator.XSlowOperatorRow r = ds.XSlowOperator[i];
                    if (CzySymbolObjetyRegula(r, symbol))
                    {
                        ret = r.Dozwolone;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Określa czy operator jest uprawniony do okreslonej operacji na wskazanym obiekcie
        /// na dzień sprawdzenia.
        /// </summary>
        /// <param name="tabela">Nazwa tabeli obiektu dziedzinowego</param>
        /// <param name="sySlow">Symbol Słownika</param>
        /// <param name="oper">Operator</param>
        /// <param name="dzialanie">Symbol działania</param>
        /// <param name="symbol">Symbol obiektu</param>
        /// <returns></returns>
        public Boolean CzyUprawniony(String tabela, String sySlow, String oper, String dzialanie, String symbol, DateTime dataSprawdzenia)
        {
            // Same as above, with rules filtered as of dataSprawdzenia.
            Int32 okres = CntrlXOkresy.okresFirmy.okresO;
            DSXSlowOperator ds = new DSXSlowOperator();
            XSlowOperator.DajOgraniczeniaOperatoraDlaDzialania(ds, tabela, sySlow, oper, okres, dzialanie, dataSprawdzenia);

            bool ret = true;
            if (ds.XSlowOperator.Rows.Count > 0)
            {
                ret = false;
                for (int i = 0; i < ds.XSlowOperator.Rows.Count; i++)
                {
                    DSXSlowOperator.XSlowOperatorRow r = ds.XSlowOperator[i];
                    if (CzySymbolObjetyRegula(r, symbol))
                    {
                        ret = r.Dozwolone;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Czyści cały słownik. Przydatne przy sczytywaniu wszstkich symboli w tabeli
        /// </summary>
        public void WyczyscSlownik()
        {
            // Removes rules that are no longer in effect, for every operator and dictionary, not
            // just the one being edited.
            XSlowOperator.UsunNiedzialajaceOgraniczenia();
        }

        /// <summary>
        /// Udostępnia szukanie operatora
        /// </summary>
        /// <param name="oknoRodzica">Okno rodzica</param>
        /// <returns></returns>
        public String SzukajOperatora(IWin32Window oknoRodzica)
        {
            // Shorthand for a lookup that does not show in the taskbar.
            return this.SzukajOperatora(false, oknoRodzica);
        }

        public String SzukajOperatora(Boolean showInTaskbar, IWin32Window oknoRodzica)
        {
            FrmWyborOperatora frm = new FrmWyborOperatora(upr, this);
            return frm.SzukajOperatora(showInTaskbar, oknoRodzica);
        }

        /// <summary>
        /// Pokazuje ogranicznia operatora i zamyka okno z ograniczeniami
        /// </summary>
        /// <param name="tabela">Nazwa tabeli/widoku</param>
        /// <param name="sySlow">Symbol słownika nagłówka</param>
        /// <param name="nazwaTabeli">Nazwa tabeli przedstawiająca użytkownikowi</param>
        /// <param name="oper">Operator</param>
        /// <param name="dzialanie">Działanie</param>
        /// <param name="oknoRodzica">Okno rodzica</param>
        public void PokazOgraniczeniaOperatora(String tabela, String sySlow, String nazwaTabeli, String oper, String dzialanie, IWin32Window oknoRodzica)
        {
            // Opens the view for one action only. An empty array stands for no additional actions.
            FrmXSlowOperator frm = new FrmXSlowOperator(upr, this, tabela, sySlow, nazwaTabeli, oper, new String[0]);
            frm.PokazOgraniczeniaDlaDzialania(dzialanie, oknoRodzica);
        }

        /// <summary>
        /// Dodaje wszystkich użytkowników z listy użytkowników
        /// </summary>
        /// <returns></returns>
        DataSet DodajUzytkownikowBezOgraniczen(DSXSlowOperWyborOperatora ds)
        {
            // Maps operator code to name from the first two columns of the user list.
            // Dictionary.Add throws ArgumentException if that list holds the same code twice.
            Dictionary<String, String> uzytkownicy = new Dictionary<string, string>();
            foreach (DataRow dr in upr.uzytkownicy.Rows)
            {
                uzytkownicy.Add(dr[0].ToString(), dr[1].ToString());
            }

            // Operators that already have rules get their display name filled in and are struck
            // from the map. Operators with rules who are absent from the user list keep the name
            // they had.
            foreach (DSXSlowOperWyborOperatora.XSlowOperatorUprRow su in ds.XSlowOperatorUpr)
            {
                
                if (uzytkownicy.ContainsKey(su.Operator))
                {
                    su.NazwaOper = uzytkownicy[su.Operator];
                    uzytkownicy.Remove(su.Operator);

                }
            }


            // Every user left has no rules, so they are appended with all five flags false. The
            // result lists each known user once.
            foreach (String symbol in uzytkownicy.Keys)
            {
                ds.XSlowOperatorUpr.AddXSlowOperatorUprRow(symbol, uzytkownicy[symbol], false, false, false, false, false);
            }

            return ds;
        }

        /// <summary>
        /// Sprawdza czy symbol obiektu pasuje do reguły
        /// </summary>
        /// <param name="regula">Reguła z bazy danych</param>
        /// <param name="symbol">Symbol obiektu do sprawdzenia</param>
        /// <returns>Prawda jeżeli symbol pasuje do reguły</returns>
        bool CzySymbolObjetyRegula(DSXSlowOperator.XSlowOperatorRow regula, String symbol)
        {
            bool ret = false;
            // Upper-cased so that the "XKP" and "O" prefix tests ignore case.
            String sySlow = regula.SySlow.ToUpper();

            // A mask rule ignores the range fields entirely. Otherwise a non-empty Kod32 means a
            // single-code rule, and an empty one means a range rule.
            if (!regula.KodToMaska)
            {
                if (!String.IsNullOrEmpty(regula.Kod32))
                {
                    // For XKP and every dictionary whose symbol starts with "O", codes are
                    // compared as integers, so "007" matches "7". Int32.Parse throws
                    // FormatException or OverflowException if the rule code or the checked symbol
                    // is not a whole number within Int32 range. An exception here propagates out
                    // of the permission check.
                    if (sySlow == "XKP" || sySlow.StartsWith("O"))
                    {
                        Int32 symbolkod = Int32.Parse(regula.Kod32);
                        Int32 symbolobj = Int32.Parse(symbol);
                        ret = symbolkod == symbolobj;
                    }
                    else
                    {
                        // ograniczenie na pojedynczy symbol obiektu
                        if (regula.Kod32.ToUpper() == symbol.ToUpper())
                        {
                            ret = true;
                        }
                    }
                }
                else
                {
                    // Numeric range with both ends inclusive. With Od=10 and Do=200, symbol "9" is
                    // outside and "150" is inside. Both range fields must parse as integers.
                    if (sySlow == "XKP" || sySlow.StartsWith("O"))
                    {
                        Int32 symbolod = Int32.Parse(regula.ZakresOd32);
                        Int32 symbolDo = Int32.Parse(regula.ZakresDo32);
                        Int32 symbolobj = Int32.Parse(symbol);
                        ret = symbolobj >= symbolod && symbolobj <= symbolDo;
                    }
                    else
                    {
                        // ograniczenie na ciąg znaków (leksykograficznie)
                        if (String.Compare(symbol, regula.ZakresOd32, true) >= 0 &&
                            String.Compare(symbol, regula.ZakresDo32, true) <= 0)
                        {
                            ret = true;
                        }
                    }
                }
            }
            else
            {
                // maska ze znakami wieloznacznymi
                ret = Strings.PorownajWildcard(regula.Kod32, symbol, true);
                    
            }
            return ret;
        }

        #region Metody dostępne dla wewnątrz dla klasy kontrolera

        #region Pobieranie danych

        /// <summary>
        /// Pobiera symbole operatorów uprawnionych
        /// </summary>
        /// <param name="ds">dataset</param>
        internal DSXSlowOperWyborOperatora DajDaneOgraniczeniaOperatorow(DSXSlowOperWyborOperatora ds, String tabela, String sySlow, params String[] ograniczeniaDodatkowe)
        {
            // Clears the table first, so the dataset can be reused between loads without
            // duplicating rows.
            ds.XSlowOperatorUpr.Clear();
            Int32 okres = CntrlXOkresy.okresFirmy.okresO;
            // ograniczeniaDodatkowe is forwarded to the query. Users without rules are merged in
            // afterwards so the list covers every user.
            XSlowOperator.DajOperatorowZOgraniczeniami(ds, tabela, sySlow, okres, ograniczeniaDodatkowe);
            DodajUzytkownikowBezOgraniczen(ds);

            return ds;
        }

        /// <summary>
        /// Pobiera wszystkich operatorów i udostępnia w zbiorze danych
        /// </summary>
        /// <param name="ds">Zbiór danych do załadowania danymi</param>
        internal void DajWszystkichOperatorow(DSXSlowOperWyborOperatora ds)
        {
            // Lists every user from the permission source with all flags false, whatever rules
            // exist.
            ds.XSlowOperatorUpr.Clear();
            DataTable dtOper = upr.uzytkownicy;
            foreach (DataRow dr in dtOper.Rows)
            {
                ds.XSlowOperatorUpr.AddXSlowOperatorUprRow(dr[0].ToString(), dr[1].ToString(), false, false, false, false, false);
            }
        }

        /// <summary>
        /// Pobiera ograniczenia usera
        /// </summary>
        /// <param name="ds">dataset</param>
        internal DSXSlowOperator DajOgraniczeniaOperatora(DSXSlowOperator ds, String tabela, String sySlow, String oper, params String[] ograniczeniaDodatkowe)
        {
            // The table is cleared before loading. Rules are read for the current okresO.
            ds.XSlowOperator.Clear();
            Int32 okres = CntrlXOkresy.okresFirmy.okresO;
            XSlowOperator.DajOgraniczeniaOperatora(ds, tabela, sySlow, oper, okres);

            return ds;
        }

        /// <summary>
        /// Pobiera standardowe działania uprawnień
        /// </summary>
        /// <returns></returns>
        internal DSXSlowOperatorKluczWartosc DajStandardoweDzialania()
        {
            // Rows hold the label first and the code second. The order of rows here is the order
            // offered to the user.
            DSXSlowOperatorKluczWartosc ds = new DSXSlowOperatorKluczWartosc();

            ds.KluczWartosc.AddKluczWartoscRow(DzialanieDopiszOpis, DzialanieDopisz);
            ds.KluczWartosc.AddKluczWartoscRow(DzialanieZmienOpis, DzialanieZmien);
            ds.KluczWartosc.AddKluczWartoscRow(DzialanieUsunOpis, DzialanieUsun);
            ds.KluczWartosc.AddKluczWartoscRow(DzialanieEdycjaOpis, DzialanieEdycja);
            ds.KluczWartosc.AddKluczWartoscRow(DzialanieWyborOpis, DzialanieWybor);
            ds.KluczWartosc.AddKluczWartoscRow(DzialanieUmowaEdycjaOpis, DzialanieUmowaEdycja);
            ds.KluczWartosc.AddKluczWartoscRow(DzialaniePlaceEdycjaOpis, DzialaniePlaceEdycja);
            return ds;
        }

        /// <summary>
        /// Szuka symbolu obiektu dziedzinowego w oknie wyszukiwania dostępnym dla danego słownika
        /// </summary>
        /// <param name="sySlow">Symbol słownika</param>
        /// <returns>Znaleziony symbol</returns>
        internal String SzukajSymbolu(String sySlow, IWin32Window oknoRodzica)
        {
            CntrlRefleksja cref = new CntrlRefleksja(upr);
            // A null result, such as a closed search window, returns null instead of a key.
            IKlasaDziedzinowa kd = cref.DajObiektSzukanie(sySlow, oknoRodzica);
            if (kd != null)
            {
                return kd.I_DajKlucz();
            }
            return null;
        }

        /// <summary>
        /// Sprawdza czy symbol istnieje
        /// </summary>
        /// <param name="sySlow"></param>
        /// <param name="klucz"></param>
        /// <returns></returns>
        internal bool CzySymbolIstnieje(String sySlow, String klucz)
        {
            CntrlRefleksja cref = new CntrlRefleksja(upr);
            // An existing symbol is one for which the reflected lookup returns an object.
            return cref.DajObiekt(sySlow, klucz) != null;
        }

        /// <summary>
        /// Metoda służąca różnym submetodom obsługującym okienka
        /// Dla wskazanego obiektu i wybranego operatora i działania udostępnia
        /// następny numer LP (kolejny wolny) do wykorzystania. Domyślnie wynosi 0.
        /// </summary>
        /// <param name="tabela">Nazwa tabeli/widoku</param>
        /// <param name="sySlow">Symbol słownika nagłówka</param>
        /// <param name="oper">Operator</param>
        /// <param name="dzialanie">Działanie</param>
        /// <returns>Znaleziony wolny LP</returns>
        internal Int32 DajNastepneLP(String tabela, String sySlow, String oper, String dzialanie)
        {
            return XSlowOperator.DajKolejnyNumerLP(tabela, sySlow, oper, dzialanie);
        }

        /// <summary>
        /// Metoda służąca różnym submetodom obsługującym okienka
        /// Dla wskazanego obiektu i wybranego operatora i działania udostępnia
        /// następny priorytet (kolejny wolny) do wykorzystania. Domyślnie wynosi 1.
        /// </summary>
        /// <param name="tabela">Nazwa tabeli/widoku</param>
        /// <param name="sySlow">Symbol słownika nagłówka</param>
        /// <param name="oper">Operator</param>
        /// <param name="dzialanie">Działanie</param>
        /// <returns>Znaleziony wolny priorytet</returns>
        internal Int32 DajNastepnyPriorytet(String tabela, String sySlow, String oper, String dzialanie)
        {
            return XSlowOperator.DajKolejnyPriorytet(tabela, sySlow, oper, dzialanie);
        }

        /// <summary>
        /// Przesuwa wiersz w górę - przesuwa priorytet w górę 
        /// wskazanego obiektu uprawnień
        /// </summary>
        /// <param name="xso">Obiekt uprawnień</param>
        internal void PrzesunPriorytetWGore(XSlowOperator xso)
        {
            // Priority 1 is the top, so there is nothing to swap with above it. A rule with a null
            // priority is skipped, because the lifted comparison is false.
            if (xso.priorytet > 1)
            {
                XSlowOperator xsoNext = XSlowOperator.DajObiektPriorytet(xso._operator, xso.sySlow, xso.tabela, xso.dzialanie, xso.priorytet.Value - 1);
                // Without a rule at priority-1 there is a gap, and the method returns before
                // anything changes.
                if (xsoNext == null) return;
                // Priorities are swapped in memory first, then both updates are written in one
                // transaction so the two rows never share a priority. If the write fails, the
                // rollback leaves the database unchanged, but these two objects keep the swapped
                // values while the exception is rethrown.
                xsoNext.priorytet = xsoNext.priorytet + 1;
                xso.priorytet = xso.priorytet - 1;

                DostepBd bd = upr.DajDostepBd();
                bd.OtworzPolaczenie();
                bd.OtworzTransakcje();
                try
                {
                    xso.Modyfikuj();
                    xsoNext.Modyfikuj();
                    bd.ZamknijTransakcje(true);
                }
                catch
                {
                    bd.ZamknijTransakcje(false);
                    throw;
                }
                finally
                {
                    bd.ZamknijPolaczenie();
                } 
            }
        }

        /// <summary>
        /// Przesuwa wiersz w dół - przesuwa priorytet w dół
        /// wskazanego obiektu uprawnień
        /// </summary>
        /// <param name="xso">Obiekt uprawnień</param>
        internal void PrzesunPriorytetWDol(XSlowOperator xso)
        {
            // Any positive priority may move down. The bottom row stops at the null check below
            // because no rule has priority+1.
            if (xso.priorytet > 0)
            {
                XSlowOperator xsoNext = XSlowOperator.DajObiektPriorytet(xso._operator, xso.sySlow, xso.tabela, xso.dzialanie, xso.priorytet.Value + 1);
                if (xsoNext == null) return;
                // Mirror of the upward swap, written in one transaction. After a failed write, the
                // in-memory values stay swapped while the database is rolled back.
                xsoNext.priorytet = xsoNext.priorytet - 1;
                xso.priorytet = xso.priorytet + 1;

                DostepBd bd = upr.DajDostepBd();
                bd.OtworzPolaczenie();
                bd.OtworzTransakcje();
                try
                {
                    xso.Modyfikuj();
                    xsoNext.Modyfikuj();
                    bd.ZamknijTransakcje(true);
                }
                catch
                {
                    bd.ZamknijTransakcje(false);
                    throw;
                }
                finally
                {
                    bd.ZamknijPolaczenie();
                }
            }
        }

        #endregion Pobieranie danych

        #region Zmiany danych

        /// <summary>
        /// Dodaje nowe ograniczenia operatorom w formie okienkowej
        /// </summary>
        /// <param name="oknoRodzica">Okno rodzica - przy braku przekazuje null</param>
        /// <param name="tabela">Nazwa tabeli/widoku</param>
        /// <param name="sySlow">Symbol słownika nagłówka</param>
        /// <param name="nazwaTabeli">Nazwa tabeli przedstawiająca użytkownikowi</param>
        /// <param name="oper">Operator</param>
        internal XSlowOperator Dodaj(IWin32Window oknoRodzica, String tabela, String sySlow, String nazwaTabeli, String oper, params String[] dzialaniaDodatkowe)
        {
            // Opens the add dialog and returns its result, which depends on what the dialog
            // returns.
            FrmXSlowOperatorDM frm = new FrmXSlowOperatorDM(upr, this, tabela, sySlow, nazwaTabeli, oper, dzialaniaDodatkowe);
            return frm.Dodaj(oknoRodzica);
        }

        /// <summary>
        /// Modyfikuje istniejące ograniczenia operatorom w formie okienkowej
        /// </summary>
        /// <param name="tabela">Nazwa tabeli/widoku</param>
        /// <param name="oknoRodzica">Okno rodzica - przy braku przekazuje null</param>
        /// <param name="sySlow">Symbol słownika nagłówka</param>
        /// <param name="nazwaTabeli">Nazwa tabeli przedstawiająca użytkownikowi</param>
        /// <param name="oper">Operator</param>
        /// <param name="xso">Ujednolicony zapis ograniczenia</param>
        internal XSlowOperator Modyfikuj(String tabela, IWin32Window oknoRodzica, String sySlow, String nazwaTabeli, String oper, XSlowOperator xso, params String[] dzialaniaDodatkowe)
        {
            FrmXSlowOperatorDM frm = new FrmXSlowOperatorDM(upr, this, tabela, sySlow, nazwaTabeli, oper, dzialaniaDodatkowe);
            return frm.Modyfikuj(xso, oknoRodzica);
        }

        /// <summary>
        /// Wyświetla małe okienko testujące uprawnienia
        /// </summary>
        /// <param name="tabela">Nazwa tabeli/widoku</param>
        /// <param name="oknoRodzica">Okno rodzica - przy braku przekazuje null</param>
        /// <param name="sySlow">Symbol słownika nagłówka</param>
        /// <param name="nazwaTabeli">Nazwa tabeli przedstawiająca użytkownikowi</param>
        /// <param name="oper">Operator</param>
        internal void TestujUprawnienia(Boolean modalnie, IWin32Window oknoRodzica, String tabela, String sySlow, String nazwaTabeli, String oper, params String[] dzialaniaDodatkowe)
        {
            // Modal display blocks the caller until the window closes. Non-modal display returns
            // at once and leaves the form open.
            FrmXSlowOperatorTest frm = new FrmXSlowOperatorTest(upr, this, tabela, sySlow, nazwaTabeli, oper, dzialaniaDodatkowe);
            if (modalnie)
            {
                frm.ShowDialog(oknoRodzica);
            }
            else
            {
                frm.Show(oknoRodzica);
            }
        }

        /// <summary>
        /// Dodaje nowe ograniczenia operatorom w formie bazowej
        /// </summary>
        /// <param name="ent">Encja przechowująca dane</param>
        internal void DodajInt(XSlowOperator ent)
        {
            // Writes the entity directly, without a dialog or any priority adjustment.
            ent.Dopisz();
        }

        /// <summary>
        /// Modyfikuje ograniczenia operatorom w formie bazowej
        /// </summary>
        /// <param name="ent">Encja przechowująca dane</param>
        internal void ModyfikujInt(XSlowOperator ent)
        {
            ent.Modyfikuj();
        }

        /// <summary>
        /// Kasuje ograniczenia operatorom w formie bazowej
        /// </summary>
        /// <param name="ent">Encja przechowująca dane</param>
        internal void Usun(XSlowOperator ent)
        {
            // For a rule with a priority, the priorities of the remaining rules are decremented
            // and the rule is deleted in one transaction, so the sequence stays without gaps, for
            // example 1,2,3,4 minus 2 becomes 1,2,3. A null or non-positive priority skips the
            // renumbering, because the lifted comparison is false.
            if (ent.priorytet > 0)
            {
                DostepBd bd = upr.DajDostepBd();
                bd.OtworzPolaczenie();
                bd.OtworzTransakcje();
                try
                {
                    // Renumbering runs before the delete, inside the same transaction. Any failure
                    // in either step rolls back both steps.
                    XSlowOperator.DekrementujPriorytety(ent.tabela, ent.sySlow, ent._operator, ent.dzialanie,
                        ent.priorytet.Value);
                    ent.Usun();
                    bd.ZamknijTransakcje(true);
                }
                catch
                {
                    bd.ZamknijTransakcje(false);
                    throw;
                }
                finally
                {
                    bd.ZamknijPolaczenie();
                }
            }
            else
            {
                ent.Usun();
            }
        }

        /// <summary>
        /// Kasuje wszystkie ograniczenia danego operatora
        /// </summary>
        /// <param name="tabela">Nazwa tabeli/widoku</param>
        /// <param name="sySlow">Symbol słownika nagłówka</param>
        /// <param name="oper">Operator</param>
        internal void UsunWszystkieOgraniczenia(String tabela, String sySlow, String oper)
        {
            // Removes every rule of the operator for this table and dictionary in the current
            // okresO, across all actions.
            XSlowOperator.UsunOgraniczeniaOperatora(tabela, sySlow, oper, CntrlXOkresy.okresFirmy.okresO);
        }

        #endregion Zmiany danych

        #endregion Metody dla klasy kontrolera
    }
}
