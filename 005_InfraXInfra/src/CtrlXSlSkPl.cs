/*
 * Manages the salary-component dictionary. It builds a typed dataset and four helper controllers,
 * loads dictionary data into the dataset, and opens the dictionary window in full-service or help
 * mode. It also saves, deletes and updates components. Instances come only from DajUchwyt, which
 * runs InicjowanieObiektow to create the period collection, the dataset with its computed column
 * expressions, and the helpers. Entry points set the shared fields trybPracySlownika, symbolSlSkPl
 * and maskaTypSkPl, then create or reuse the window held in ObslugaWywolaniaInfraMenu, passing
 * this controller in. Data loads at most once per nalezyWczytacDane flag, and a successful save or
 * delete raises ModyfikacjaSlownika.
 */
using System;

using INFRA = Infra;
using SYS = System;
using DB = System.Data;
using SalaryComponent = Infra.XInfra.XSlSkPl;

namespace Infra.XInfra
{
    using System.Data;

    using Infra.Formy;
    using Infra.Standardy;
    using Infra.XInfra.XKP.StrukturyDanychKP;
    using Infra.XInfra.XKPSlowniki;

    using XKP = INFRA.XInfra.XKP;
    using XKPSLO = INFRA.XInfra.XKPSlowniki;

    /// <summary>
    /// CtrlXSlSkPl jest klasą kontrolera słowników składników płac.
    /// dataset jest składową z DataSetem.
    /// </summary>
    [INFRA.Formy.InitDb]
    public class CtrlXSlSkPl : WywolaniePozycjiInfraMenu<IObslugaWOkresieWywolaniaInfraMenu>
    {
        /// <summary>
        /// Stores the database access object in a static field shared by every instance;
        /// ZapisanieDanychDoBazy calls it unconditionally, so it must be set before any save.
        /// </summary>
        public static void SetBaza(INFRA.Bazy.DostepBd baza1) { baza = baza1; }
        static INFRA.Bazy.DostepBd baza = null;


        /// <summary>
        /// Created in InicjowanieObiektow; the loaders in WczytanieDanychKPSKLPLDataSet each return
        /// a dataset, and that result replaces this reference step by step.
        /// </summary>
        KPSKLPLDataSet dataset = null;
        public KPSKLPLDataSet SKLPLDataSet { get { return dataset; } set { dataset = value; } }

        /// <summary>
        /// Starts true so the first load proceeds. It becomes false only after every loader in
        /// WczytanieDanychKPSKLPLDataSet succeeds, and OdswiezenieDanychKPSKLPLDataSet sets it true
        /// again.
        /// </summary>
        bool nalezyWczytacDane = true;
        public bool NalezyWczytacDane { get { return nalezyWczytacDane; } }

        /// <summary>
        /// Built during initialisation with the argument false; an exception from its constructor
        /// makes initialisation report failure.
        /// </summary>
        INFRA.XInfra.XKP.StrukturyDanychKP.OkresyObrachKPCollection okresyObrachKP = null;
        public INFRA.XInfra.XKP.StrukturyDanychKP.OkresyObrachKPCollection OkresyObrachKP { get { return okresyObrachKP; } set { okresyObrachKP = value; } }

        /// <summary>
        /// Dictionary symbol taken from the last TypSkladnikaPlacy passed to an entry point. It is
        /// blanked while data loads, then restored, and cleared when help mode receives a null
        /// type.
        /// </summary>
        string symbolSlSkPl = "";
        /// <summary>
        /// Symbol słownika składników płacowych.
        /// </summary>
        public virtual string SymbolSlSkPl { get {return symbolSlSkPl;} }


        /// <summary>
        /// Set together with the symbol. WywolanieSlSkPlPelnaObsluga clears it, and
        /// WywolanieSlSkPlPomoc may keep the old value depending on
        /// ZachowajMaskeTypuJezeliNowaJestPusta.
        /// </summary>
        string maskaTypSkPl = "";
        /// <summary>
        /// Maska typu składników płac.
        /// </summary>
        public string MaskaTypSkPl { get { return maskaTypSkPl; } set { maskaTypSkPl = value; } }


        /// <summary>
        /// Defaults to full service; every entry point overwrites it before creating or showing the
        /// window, so it reflects the most recent call.
        /// </summary>
        INFRA.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum trybPracySlownika = INFRA.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.PelnaObsluga;
        /// <summary>
        /// Tryb pracy słownika: tryb pelnej obslugi lub tryb pomocy z wyborem lub bez wyboru.
        /// </summary>
        public INFRA.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum TrybPracySlownika { get { return trybPracySlownika; } }


        /// <summary>
        /// This and the next three helper-controller fields are filled once in InicjowanieObiektow;
        /// a null from any of them makes initialisation fail.
        /// </summary>
        XKPSLO.CtrlKPSlTypSkPl refCtrlKPSlTypSkPl = null;
        public INFRA.XInfra.XKPSlowniki.CtrlKPSlTypSkPl RefCtrlKPSlTypSkPl { get { return refCtrlKPSlTypSkPl; } }

        INFRA.XInfra.XKPSlowniki.CtrlKPLimity refCtrlKPLimity = null;
        public INFRA.XInfra.XKPSlowniki.CtrlKPLimity RefCtrlKPLimity { get { return refCtrlKPLimity; } }

        INFRA.XInfra.XKPSlowniki.CtrlKPKlZal refCtrlKPKlZal = null;
        public INFRA.XInfra.XKPSlowniki.CtrlKPKlZal RefCtrlKPKlZal { get { return refCtrlKPKlZal; } }

        INFRA.XInfra.XKPSlowniki.CtrlKPSlStaz refCtrlKPSlStaz = null;
        public INFRA.XInfra.XKPSlowniki.CtrlKPSlStaz RefCtrlKPSlStaz { get { return refCtrlKPSlStaz; } }

        /// <summary>
        /// Pozwala zachować dotychczasową maskę typu, gdy nowa maska jest pusta.
        /// </summary>
        public bool ZachowajMaskeTypuJezeliNowaJestPusta { get; set; }


        
        /// <summary>
        /// Private, so DajUchwyt is the only way to get an instance and initialisation always
        /// follows construction.
        /// </summary>
        CtrlXSlSkPl(INFRA.Bezpieczenstwo.Uprawnienia par_uprawnienia)
            : base(par_uprawnienia)
        { }

        /// <summary>
        /// Returns null when InicjowanieObiektow reports failure, so callers must check the result
        /// before use.
        /// </summary>
        public static CtrlXSlSkPl DajUchwyt(INFRA.Bezpieczenstwo.Uprawnienia par_uprawnienia)
        {
            CtrlXSlSkPl nowy_CtrlXSlSkPl = new CtrlXSlSkPl(par_uprawnienia);
            if (nowy_CtrlXSlSkPl.InicjowanieObiektow()) return nowy_CtrlXSlSkPl;
            else return null;
        }

        /// <summary>
        /// Each helper step runs only while wynik is still true, so the first failure skips the
        /// remaining helpers. The dataset is still created and its column expressions still set,
        /// whatever wynik is. The null checks on the reference fields keep controllers already
        /// built if this runs again.
        /// </summary>
        internal bool InicjowanieObiektow()
        {
            bool wynik = true;

            if (wynik)
            {
                // Any exception here is turned into a false result instead of propagating.
                try { okresyObrachKP = new OkresyObrachKPCollection(false); }
                catch { wynik = false; }
            }




            // Created unconditionally because the expression setup below dereferences it even when
            // wynik is already false.
            dataset = new KPSKLPLDataSet();


            if (wynik && refCtrlKPLimity == null)
            {
                // The three Init4CtrlXSlSkPl helpers receive this controller as well as the
                // permissions, so they are tied to this instance.
                refCtrlKPLimity = CtrlKPLimity.Init4CtrlXSlSkPl(uprawnienia, this);
                if (refCtrlKPLimity == null) wynik = false;
            }

            if (wynik && refCtrlKPSlTypSkPl == null)
            {
                refCtrlKPSlTypSkPl = CtrlKPSlTypSkPl.Init4CtrlXSlSkPl(uprawnienia, this);
                if (refCtrlKPSlTypSkPl == null) wynik = false;
            }

            if (wynik && refCtrlKPKlZal == null)
            {
                refCtrlKPKlZal = CtrlKPKlZal.Init4CtrlXSlSkPl(uprawnienia, this);
                if (refCtrlKPKlZal == null) wynik = false;
            }

            if (wynik && refCtrlKPSlStaz == null)
            {
                // Unlike the other helpers, the seniority controller comes from its own DajUchwyt
                // and must also load its dataset; a false load result becomes the initialisation
                // result.
                refCtrlKPSlStaz = CtrlKPSlStaz.DajUchwyt(uprawnienia);
                if (refCtrlKPSlStaz == null) wynik = false;
                else wynik = refCtrlKPSlStaz.WczytanieDanychDataSet();
            }



            // DataColumn expressions are built from relation and column names read from the typed
            // dataset, so renamed relations stay consistent. Parent(relation).NazwaSkr reads the
            // short name from the related parent row.
            dataset.KPStazKluczOdlicz._NazwaColumn.Expression = "Parent(" +
                dataset.RelationKPStazNaglowki_KPStazKluczOdlicz.RelationName +
                ").NazwaSkr";

            // The expression concatenates type, a single space and short name; for example, type A
            // and short name Urlop yield "A Urlop".
            dataset.KPSlTypSkPl._SymbolOpisColumn.Expression =
                dataset.KPSlTypSkPl.TypSkPlColumn.ColumnName + "+' '+" +
                dataset.KPSlTypSkPl.NazwaSkrColumn.ColumnName;

            dataset.KPOpisKlZal._NazwaKluczaColumn.Expression = "Parent(" +
                dataset.Relation_KPSlKlZal_KPOpisKlZal.RelationName +
                ").NazwaSkr";

            dataset.KPOpisKlZal._NazwaSkladnikaColumn.Expression = "Parent(" +
                dataset.RelationXSlSkPl_KPOpisKlZal.RelationName +
                ").NazwaSkr";

            // Copies the parent component's calculation order onto each description row, so the
            // rows can be sorted by it without a join.
            dataset.KPOpisKlZal._KolejnoscObliczColumn.Expression = "Parent(" +
                dataset.RelationXSlSkPl_KPOpisKlZal.RelationName+
                ").KolejnoscOblicz";



            // Count(Child(relation).NrTablicyKP)>0 gives a boolean: a header with two monthly
            // change-date children yields true, one with none yields false. The yearly column
            // below works the same way over the yearly relation.
            dataset.KPLimityNaglowki._MiesieczneColumn.Expression = "Count(Child(" +
                dataset.Relation_KPLimityNaglowki_KPLimityMcDataZmiany.RelationName +
                ").NrTablicyKP)>0";

            dataset.KPLimityNaglowki._RoczneColumn.Expression = "Count(Child(" +
                dataset.Relation_KPLimityNaglowki_KPLimityRokDataZmiany.RelationName +
                ").NrTablicyKP)>0";


            // An expression that is just another column name makes _Min and _Max mirror MinMC and
            // MaxMC in the same row, and likewise MinRok and MaxRok below.
            dataset.KPLimityMc._MinColumn.Expression = "MinMC";
            dataset.KPLimityMc._MaxColumn.Expression = "MaxMC";

            dataset.KPLimityRok._MinColumn.Expression = "MinRok";
            dataset.KPLimityRok._MaxColumn.Expression = "MaxRok";


            // These expressions chain: _LimitMC reads the parent header's _Miesieczne, which is
            // itself computed from that header's child counts, so the flag follows the header's
            // monthly limit rows.
            dataset.KPSlKlZal._LimitMCColumn.Expression = "Parent(" +
                dataset.Relation_KPLimityNaglowki_KPSlKlZal.RelationName +
                ")._Miesieczne";

            dataset.KPSlKlZal._LimitROKColumn.Expression = "Parent(" +
                dataset.Relation_KPLimityNaglowki_KPSlKlZal.RelationName +
                ")._Roczne";

            dataset.KPSlKlZal._NazwaTablicyKPColumn.Expression = "Parent(" +
                dataset.Relation_KPLimityNaglowki_KPSlKlZal.RelationName +
                ").NazwaSkr";


            // The same monthly and yearly flags are exposed on payroll types through their own
            // relation to the limit headers.
            dataset.KPSlTypSkPl._LimitMCColumn.Expression = "Parent(" +
                dataset.Relation_KPLimityNaglowki_KPSlTypSkPl.RelationName +
                ")._Miesieczne";

            dataset.KPSlTypSkPl._LimitROKColumn.Expression = "Parent(" +
                dataset.Relation_KPLimityNaglowki_KPSlTypSkPl.RelationName +
                ")._Roczne";

           

            // False if the period collection or any helper controller failed; the dataset is
            // configured either way.
            return wynik;
        }


        /// <summary>
        /// SZABLON PROCEDURY OTWIERAJĄCEJ OKNO SŁOWNIKA
        /// Podłączony do standardowej procedury: IInfraExecutable()
        /// </summary>
        [INFRA.Formy.InfraExecutable("NKP", "Słownik absencji z pełną obsługą")]
        [INFRA.Formy.InfraPerm("KP", "SLOWNIKI", "SKLPLACE")]
        public void WywolanieSlSkPlAbsencje()
        {
            // Full-service entry points fix the component type and pass no parent window; the
            // remaining per-type methods below follow the same pattern.
            WywolanieSlSkPl_SySlow(TypySkladnikowPlac.SlownikA.Absencja, null);
        }

        /// <summary>
        /// SZABLON PROCEDURY DO UZYCIA w procedurze standardowej WywolaniePomocZ...
        /// z parametrem TypSkladnikaPlacy
        /// </summary>
        public SalaryComponent WywolaniePomocAbsencje(int okreso, SalaryComponent xslskpl, SYS.Windows.Forms.IWin32Window oknoRodzica)
        {
            // Help wrappers fix the component type and return whatever the window's search yields
            // for the given period and starting component.
            return WywolanieSlSkPlPomoc(okreso, TypySkladnikowPlac.SlownikA.Absencja, xslskpl, oknoRodzica);
        }



        /// <summary>
        /// SZABLON PROCEDURY OTWIERAJĄCEJ OKNO SŁOWNIKA
        /// Podłączony do standardowej procedury: IInfraExecutable()
        /// </summary>
        [INFRA.Formy.InfraExecutable("NKP", "Słownik delegacji z pełną obsługą")]
        [INFRA.Formy.InfraPerm("KP", "SLOWNIKI", "SKLPLACE")]
        public void WywolanieSlSkPlDelegacje()
        {
            WywolanieSlSkPl_SySlow(TypySkladnikowPlac.SlownikD.Delegacja, null);
        }

        /// <summary>
        /// SZABLON PROCEDURY DO UZYCIA w procedurze standardowej WywolaniePomocZ...
        /// z parametrem TypSkladnikaPlacy
        /// </summary>
        public SalaryComponent WywolaniePomocDelegacje(int okreso, SalaryComponent xslskpl, SYS.Windows.Forms.IWin32Window oknoRodzica)
        {
            return WywolanieSlSkPlPomoc(okreso, TypySkladnikowPlac.SlownikD.Delegacja, xslskpl, oknoRodzica);
        }




        /// <summary>
        /// SZABLON PROCEDURY OTWIERAJĄCEJ OKNO SŁOWNIKA
        /// Podłączony do standardowej procedury: IInfraExecutable()
        /// </summary>
        [INFRA.Formy.InfraExecutable("NKP", "Słownik składników ewidencji czasu pracy z pełną obsługą")]
        [INFRA.Formy.InfraPerm("KP", "SLOWNIKI", "SKLPLACE")]
        public void WywolanieSlSkPlEwidencjaCzasuPracy()
        {
            WywolanieSlSkPl_SySlow(TypySkladnikowPlac.SlownikE.EwidCzasuPracy, null);
        }

        /// <summary>
        /// SZABLON PROCEDURY DO UZYCIA w procedurze standardowej WywolaniePomocZ...
        /// z parametrem TypSkladnikaPlacy
        /// </summary>
        public SalaryComponent WywolaniePomocEwidencjaCzasuPracy(int okreso, SalaryComponent xslskpl, SYS.Windows.Forms.IWin32Window oknoRodzica)
        {
            return WywolanieSlSkPlPomoc(okreso, TypySkladnikowPlac.SlownikE.EwidCzasuPracy, xslskpl, oknoRodzica);
        }


        /// <summary>
        /// SZABLON PROCEDURY OTWIERAJĄCEJ OKNO SŁOWNIKA
        /// Podłączony do standardowej procedury: IInfraExecutable()
        /// </summary>
        [INFRA.Formy.InfraExecutable("NKP", "Słownik składników pożyczek z pełną obsługą")]
        [INFRA.Formy.InfraPerm("KP", "SLOWNIKI", "SKLPLACE")]
        public void WywolanieSlSkPlPozyczki()
        {
            WywolanieSlSkPl_SySlow(TypySkladnikowPlac.SlownikP.Pozyczka, null);
        }

        /// <summary>
        /// SZABLON PROCEDURY DO UZYCIA w procedurze standardowej WywolaniePomocZ...
        /// z parametrem TypSkladnikaPlacy
        /// </summary>
        public SalaryComponent WywolaniePomocPozyczki(int okreso, SalaryComponent xslskpl, SYS.Windows.Forms.IWin32Window oknoRodzica)
        {
            return WywolanieSlSkPlPomoc(okreso, TypySkladnikowPlac.SlownikP.Pozyczka, xslskpl, oknoRodzica);
        }


        /// <summary>
        /// SZABLON PROCEDURY OTWIERAJĄCEJ OKNO SŁOWNIKA
        /// Podłączony do standardowej procedury: IInfraExecutable()
        /// </summary>
        [INFRA.Formy.InfraExecutable("NKP", "Słownik składników świadczeń rodzinnych z pełną obsługą")]
        [INFRA.Formy.InfraPerm("KP", "SLOWNIKI", "SKLPLACE")]
        public void WywolanieSlSkPlRodzinne()
        {
            WywolanieSlSkPl_SySlow(TypySkladnikowPlac.SlownikR.Rodzinne, null);
        }

        /// <summary>
        /// SZABLON PROCEDURY DO UZYCIA w procedurze standardowej WywolaniePomocZ...
        /// z parametrem TypSkladnikaPlacy
        /// </summary>
        public SalaryComponent WywolaniePomocRodzinne(int okreso, SalaryComponent xslskpl, SYS.Windows.Forms.IWin32Window oknoRodzica)
        {
            return WywolanieSlSkPlPomoc(okreso, TypySkladnikowPlac.SlownikR.Rodzinne, xslskpl, oknoRodzica);
        }


        /// <summary>
        /// SZABLON PROCEDURY OTWIERAJĄCEJ OKNO SŁOWNIKA
        /// Podłączony do standardowej procedury: IInfraExecutable()
        /// </summary>
        [INFRA.Formy.InfraExecutable("NKP", "Słownik składników wynagrodzeń z pełną obsługą")]
        [INFRA.Formy.InfraPerm("KP", "SLOWNIKI", "SKLPLACE")]
        public void WywolanieSlSkPlPlacowe()
        {
            WywolanieSlSkPl_SySlow(TypySkladnikowPlac.SlownikS.SkladnikiPlac, null);
        }

        /// <summary>
        /// SZABLON PROCEDURY DO UZYCIA w procedurze standardowej WywolaniePomocZ...
        /// z parametrem TypSkladnikaPlacy
        /// </summary>
        public SalaryComponent WywolaniePomocPlacowe(int okreso, SalaryComponent xslskpl, SYS.Windows.Forms.IWin32Window oknoRodzica)
        {
            return WywolanieSlSkPlPomoc(okreso, TypySkladnikowPlac.SlownikS.SkladnikiPlac, xslskpl, oknoRodzica);
        }


        /// <summary>
        /// SZABLON PROCEDURY OTWIERAJĄCEJ OKNO SŁOWNIKA
        /// Podłączony do standardowej procedury: IInfraExecutable()
        /// </summary>
        [INFRA.Formy.InfraExecutable("NKP", "Słownik składników ubezpieczeń z pełną obsługą")]
        [INFRA.Formy.InfraPerm("KP", "SLOWNIKI", "SKLPLACE")]
        public void WywolanieSlSkPlUbezpieczenia()
        {
            WywolanieSlSkPl_SySlow(TypySkladnikowPlac.SlownikU.Ubezpieczenie, null);
        }

        /// <summary>
        /// SZABLON PROCEDURY DO UZYCIA w procedurze standardowej WywolaniePomocZ...
        /// z parametrem TypSkladnikaPlacy
        /// </summary>
        public SalaryComponent WywolaniePomocUbezpieczenia(int okreso, SalaryComponent xslskpl, SYS.Windows.Forms.IWin32Window oknoRodzica)
        {
            return WywolanieSlSkPlPomoc(okreso, TypySkladnikowPlac.SlownikU.Ubezpieczenie, xslskpl, oknoRodzica);
        }


        /// <summary>
        /// SZABLON PROCEDURY OTWIERAJĄCEJ OKNO SŁOWNIKA
        /// Podłączony do standardowej procedury: IInfraExecutable()
        /// </summary>
        [INFRA.Formy.InfraExecutable("NKP", "Słownik składników zasiłków chorobowych z pełną obsługą")]
        [INFRA.Formy.InfraPerm("KP", "SLOWNIKI", "SKLPLACE")]
        public void WywolanieSlSkPlZUSChorobowe()
        {
            WywolanieSlSkPl_SySlow(TypySkladnikowPlac.SlownikZ.ZUSChorobowe, null);
        }

        /// <summary>
        /// SZABLON PROCEDURY DO UZYCIA w procedurze standardowej WywolaniePomocZ...
        /// z parametrem TypSkladnikaPlacy
        /// </summary>
        public SalaryComponent WywolaniePomocZUSChorobowe(int okreso, SalaryComponent xslskpl, SYS.Windows.Forms.IWin32Window oknoRodzica)
        {
            return WywolanieSlSkPlPomoc(okreso, TypySkladnikowPlac.SlownikZ.ZUSChorobowe, xslskpl, oknoRodzica);
        }


                
        /// <summary>
        /// Procedura ustawiająca symbol słownika i maskę typu,
        /// otwierająca okno słownika w trybie PełnaObsluga i przekazująca odwołanie
        /// do SlSkPl
        /// </summary>
        private void WywolanieSlSkPl_SySlow(TypSkladnikaPlacy typskpl, SYS.Windows.Forms.IWin32Window oknoRodzica)
        {            
            // Mode, symbol and mask are assigned before the window is created or shown, so a new
            // window and a reused one both see the current values through the public properties.
            trybPracySlownika = INFRA.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.PelnaObsluga;
            symbolSlSkPl = typskpl.SymbolSlSkPl;
            maskaTypSkPl = typskpl.MaskaTypu;

            if (ObslugaWywolaniaInfraMenu == null)
            {
                // The window is created once per controller and reused. Data loading is attempted
                // only at creation and is further gated by nalezyWczytacDane.
                ObslugaWywolaniaInfraMenu = SlSkPl.InitSlSkPl(this);
                WczytanieDanychKPSKLPLDataSet();
            }

            // A visible window is only brought to front; the argument 0 and the parent window are
            // passed only when it is hidden.
            if (ObslugaWywolaniaInfraMenu.Visible)
            {
                ObslugaWywolaniaInfraMenu.Activate();
            }
            else
            {
                ObslugaWywolaniaInfraMenu.WywolanieInfraMenu(0, oknoRodzica);
            }
        }

		
		
        /// <summary>
        /// Procedura ustawiająca symbol słownika i maskę typu,
        /// otwierająca okno słownika w trybie Pomoc i przekazująca odwołanie
        /// do SlSkPl
        /// </summary>
        private void WywolaniePomoc_SySlow(TypSkladnikaPlacy typskpl, SYS.Windows.Forms.IWin32Window oknoRodzica)
        {            
            trybPracySlownika = INFRA.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.Pomoc;
            symbolSlSkPl = typskpl.SymbolSlSkPl;
            maskaTypSkPl = typskpl.MaskaTypu;

            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = SlSkPl.InitSlSkPl(this);
                WczytanieDanychKPSKLPLDataSet();
            }

            if (ObslugaWywolaniaInfraMenu.Visible)
            {
                ObslugaWywolaniaInfraMenu.Activate();
            }
            else
            {
                ObslugaWywolaniaInfraMenu.WywolanieInfraMenu(0, oknoRodzica);
            }
        }




        /// <summary>
        /// SZABLON PROCEDURY OTWIERAJĄCEJ OKNO SŁOWNIKA
        /// Podłączony do standardowej procedury: IInfraExecutable()
        /// </summary>
        [INFRA.Formy.InfraExecutable("NKP", "Słownik składników płac z pełną obsługą")]
        [INFRA.Formy.InfraPerm("KP", "SLOWNIKI", "SKLPLACE")]
        public void WywolanieSlSkPlPelnaObsluga()
        {
            // Clears the mask but leaves symbolSlSkPl as set by the previous entry point.
            trybPracySlownika = INFRA.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.PelnaObsluga;
            maskaTypSkPl = "";

            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = SlSkPl.InitSlSkPl(this);
                WczytanieDanychKPSKLPLDataSet();
            }

            if (ObslugaWywolaniaInfraMenu.Visible)
            {
                ObslugaWywolaniaInfraMenu.Activate();
            }
            else
            {
                ObslugaWywolaniaInfraMenu.WywolanieInfraMenu(0, null);
            }
        }




        /// <summary>
        /// PROCEDURA WYWOŁANIA OBSŁUGI SŁOWNIKA W TRYBIE POMOC DLA OGÓLNEGO TYPU
        /// PRZEKAZUJĄCA WYNIK WYSZUKIWANIA NA ZEWNĄTRZ = procedura, do ktorej odwołują się
        /// procedury standardowe dla poszczególnych typów
        /// </summary>
        public SalaryComponent WywolanieSlSkPlPomoc(int okres_obrachunkowy, INFRA.XInfra.XKP.StrukturyDanychKP.TypSkladnikaPlacy typskpl, SalaryComponent xslskpl, SYS.Windows.Forms.IWin32Window oknoRodzica)
        {
            // With ZachowajMaskeTypuJezeliNowaJestPusta true, a current mask X and a type whose
            // MaskaTypu is empty, the condition below is false and the mask stays X. With the flag
            // false, the mask becomes empty.
            trybPracySlownika = INFRA.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.Pomoc;

            if (typskpl != null)
            {
                symbolSlSkPl = typskpl.SymbolSlSkPl;
                if (!ZachowajMaskeTypuJezeliNowaJestPusta || typskpl.MaskaTypu != "")
                {
                    maskaTypSkPl = typskpl.MaskaTypu;
                }
            }
            else
            {
                // A null type clears both the symbol and the mask.
                symbolSlSkPl = string.Empty;
                maskaTypSkPl = string.Empty;
            }

            // The cast is taken before the null check; when the window must be created, the new
            // instance is assigned to both references, so Szukaj runs on it.
            SlSkPl wywOkno = ObslugaWywolaniaInfraMenu as SlSkPl;

            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = wywOkno = SlSkPl.InitSlSkPl(this);
                WczytanieDanychKPSKLPLDataSet();
            }

            // Szukaj is called whether the window was visible or not, and its returned component
            // is passed straight back to the per-type wrappers.
            return wywOkno.Szukaj(okres_obrachunkowy, xslskpl, oknoRodzica);
        }



        /// <summary>
        /// PROCEDURA WYWOŁANIA OBSŁUGI SŁOWNIKA W TRYBIE POMOC Z PEŁNĄ OBSŁUGĄ DLA OGÓLNEGO TYPU
        /// PRZEKAZUJĄCA WYNIK WYSZUKIWANIA NA ZEWNĄTRZ = procedura, do ktorej odwołują się
        /// procedury standardowe dla poszczególnych typów
        /// </summary>
        public SalaryComponent WywolanieSlSkPlPomocZPelnaObsluga(int okres_obrachunkowy, INFRA.XInfra.XKP.StrukturyDanychKP.TypSkladnikaPlacy typskpl, SalaryComponent xslskpl, SYS.Windows.Forms.IWin32Window oknoRodzica)
        {
            // Same flow as WywolanieSlSkPlPomoc but in PelnaObslugaBezWyboru mode. A null type
            // leaves the previous symbol and mask unchanged, and the mask is overwritten without
            // the keep-empty rule.
            trybPracySlownika = INFRA.XInfra.XKP.StrukturyDanychKP.TrybPracySlownikaEnum.PelnaObslugaBezWyboru;

            if (typskpl != null)
            {
                symbolSlSkPl = typskpl.SymbolSlSkPl;
                maskaTypSkPl = typskpl.MaskaTypu;
            }

            SlSkPl wywOkno = ObslugaWywolaniaInfraMenu as SlSkPl;

            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = wywOkno = SlSkPl.InitSlSkPl(this);
                WczytanieDanychKPSKLPLDataSet();
            }

            return wywOkno.Szukaj(okres_obrachunkowy, xslskpl, oknoRodzica);
        }




        /// <summary>
        /// Ustawia znacznik, że dane należy pobrać z bazy, i pobiera je od nowa
        /// </summary>
        public void OdswiezenieDanychKPSKLPLDataSet()
        {
            // Forcing the flag keeps the loader from returning early when data was already loaded.
            nalezyWczytacDane = true;
            WczytanieDanychKPSKLPLDataSet();
        }




        /// <summary>
        /// Pobranie ogólnych danych do KPSKLPLDataSet.
        /// Pobierane są:
        ///     limity
        ///     KPSlKlZal
        ///     XSlSkPl - w tym celu wywoływane jest SalaryComponent.DajObszarSlownika()
        ///     KPOpisKlZal
        ///     KPSlTypSkPl
        ///     KPStazNaglowki
        ///     KPStazKluczOdlicz
        /// </summary>
        public void WczytanieDanychKPSKLPLDataSet()
        {
            // The dataset is cleared only when a load actually proceeds, so an early return keeps
            // existing rows.
            if (dataset == null) return;
            if (!NalezyWczytacDane) return;
            
            dataset.CzyszczeniePrzedWczytaniemDanych();

            // The symbol is saved and blanked, so the base SymbolSlSkPl passed to
            // DajObszarSlownika reads an empty value. It is restored after the try whether loading
            // succeeded or failed.
            string tymczasowy_symbolslskpl = symbolSlSkPl;

            try {

                symbolSlSkPl = "";
                // Limits are loaded first through temporary tables; that method rethrows, so its
                // exceptions end up in the catch below.
                WczytanieDanychKPLimityKPSKLPLDataSet();

                // Each loader receives the dataset produced by the previous step and returns one
                // that is cast back and stored, so the final reference holds the result of the
                // whole chain.
                dataset = (KPSKLPLDataSet)KPSlKlZal.DajWszystko(dataset);
                dataset = (KPSKLPLDataSet)SalaryComponent.DajObszarSlownika(SymbolSlSkPl, dataset);
                dataset = (KPSKLPLDataSet)KPOpisKlZal.DajWszystko(dataset);
                dataset = (KPSKLPLDataSet)KPSlTypSkPl.DajWszystko(dataset);
                dataset = (KPSKLPLDataSet)KPStazNaglowki.DajWszystko(dataset, "KPStazNaglowki");
                dataset = (KPSKLPLDataSet)KPStazKluczOdlicz.DajWszystko(dataset);


                // Reached only when every loader succeeded. After any exception the flag stays
                // true, so the next call clears the dataset and retries the full load.
                nalezyWczytacDane = false;
            }
            catch { }

            symbolSlSkPl = tymczasowy_symbolslskpl;
            
        }


        /// <summary>
        /// Loads limit headers, monthly limits and yearly limits into fresh standalone typed
        /// tables, then merges them into the main dataset with preserveChanges true. Rows already
        /// modified there keep their current values. The change-date tables are filled from the
        /// fetched monthly and yearly rows before those rows are merged.
        /// </summary>
        public void WczytanieDanychKPLimityKPSKLPLDataSet()
        {
            if (dataset == null) return;

            KPSKLPLDataSet.KPLimityNaglowkiDataTable tbl1 = new KPSKLPLDataSet.KPLimityNaglowkiDataTable();
            KPSKLPLDataSet.KPLimityMcDataTable tbl2 = new KPSKLPLDataSet.KPLimityMcDataTable();
            KPSKLPLDataSet.KPLimityRokDataTable tbl3 = new KPSKLPLDataSet.KPLimityRokDataTable();

            // The temporary DataSet is only a container, so the loaders can find the three tables;
            // it is not kept afterwards.
            DB.DataSet tmp_ds = new DB.DataSet();
            tmp_ds.Tables.Add(tbl1);
            tmp_ds.Tables.Add(tbl2);
            tmp_ds.Tables.Add(tbl3);

            try
            {
                KPLimityNaglowki.DajWszystko(tmp_ds);
                KPLimityMc.DajWszystko(tmp_ds);
                KPLimityRok.DajWszystko(tmp_ds);

                dataset.KPLimityNaglowki.Merge(tbl1, true);
                dataset.KPLimityMcDataZmiany.LoadUnique_DataZmiany(tbl2);
                dataset.KPLimityMc.Merge(tbl2, true);
                dataset.KPLimityRokDataZmiany.LoadUnique_DataZmiany(tbl3);
                dataset.KPLimityRok.Merge(tbl3, true);
            }
            catch { throw; }
            
        }



        /// <summary>
        /// Pobranie tylko obszaru dla kodu skladnika z Kadr i tabel odliczeń staża
        /// </summary>
        public bool WczytanieDanychDataSet_KPStazKluczOdlicz(string kodskl)
        {
            // Refreshes only one component's seniority deduction rows: existing rows for kodskl
            // are removed first and then reloaded, so repeated calls do not duplicate them. An
            // exception in either step returns false, and rows removed before a failing reload
            // stay removed.
            bool wynik = false;
            try
            {
                SKLPLDataSet.KPStazKluczOdlicz.Usun_KodSkl(kodskl);
                KPStazKluczOdlicz.DajWszystko_KodSkl(SKLPLDataSet, kodskl);
                wynik = true;
            }
            catch { }
            return wynik;
        }
        







        /// <summary>
        /// Bezposrednia modyfikacja danych w Dataset.
        /// </summary>
        public void ZapamietanieDanychDataSet(SalaryComponent kpsl)
        {
            // Updates the in-memory row only; nothing is written to the database and no change
            // event is raised.
            dataset.XSlSkPl.AktualizujRekord(kpsl);
            return;
        }




        /// <summary>
        /// Bezposrednia modyfikacja danych w Dataset. 
        /// </summary>
        public void ZapamietanieDanychDataSet(KPStazNaglowki kpsl)
        {
            // Same in-memory-only update for seniority header rows.
            dataset.KPStazNaglowki.AktualizujRekord(kpsl);
            return;
        }
        





        /// <summary>
        /// Zapis przekazanych danych do bazy w transakcji
        /// </summary>
        public bool ZapisanieDanychDoBazy(SalaryComponent kpsl)
        {
            // Opening the connection and transaction happens outside the try, so exceptions there
            // propagate to the caller. Inside, the component is updated when its code already
            // exists and inserted otherwise. On an exception the transaction is closed with false,
            // and the method returns false without raising the event.
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();

            try
            {
                // The timestamp is set on the passed object before writing, so the caller's
                // instance carries the save time even when the save fails.
                kpsl.dataCzas = SYS.DateTime.Now;
                // The login is set only when operator permissions exist; otherwise kpsl.oper keeps
                // its earlier value.
                if (UprawnieniaOperatora != null) kpsl.oper = UprawnieniaOperatora.Login;
                if (SalaryComponent.CzyIstnieje(kpsl.kodSkl)) kpsl.Modyfikuj();
                else kpsl.Dopisz();
            }
            catch (SYS.Exception)
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            // The commit happens only after the whole try completes, and the event fires after the
            // connection is closed.
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();

            if (ModyfikacjaSlownika != null) ModyfikacjaSlownika();
            return true;
        }







        /// <summary>
        /// Definicja delegata interfejsu i procedur obsługujących
        /// </summary>
        public delegate void ModyfikacjaSlownikaHandler();
        /// <summary>
        /// Raised after a successful save or delete; it carries no information about which
        /// component changed.
        /// </summary>
        public event ModyfikacjaSlownikaHandler ModyfikacjaSlownika;





        /// <summary>
        /// UsuniecieZapisu. Gdy usunięcie w bazie udane, kasuje wiersz w datatable.
        /// </summary>
        public bool UsuniecieZapisu(SalaryComponent kpsl, SYS.Windows.Forms.Form oknowywolujace)
        {
            try
            {
                // The row is removed from the dataset only when the database delete reports
                // success; a false result returns false without raising the change event.
                if (!kpsl.Usun()) return false;
                // The dataset row is identified by the dictionary symbol as text plus the
                // component code; an exception here also returns false, after the database delete
                // has already succeeded.
                dataset.XSlSkPl.UsunZapisSlownika(kpsl.sySlowSkPl.ToString(), kpsl.kodSkl);
            }
            catch (SYS.Exception)
            {
                return false;
            }

            if (ModyfikacjaSlownika != null) ModyfikacjaSlownika();
            return true;
        }






        /// <summary>
        /// Standardowa procedura sprawdzająca RESTRICT obiektu
        /// </summary>
        public bool PowiazaniaObiektuKodSkl(SalaryComponent kpsl)
        {
            // The restriction check uses only the component code and delegates entirely to
            // SalaryComponent.PowiazaniaKodSkl.
            return SalaryComponent.PowiazaniaKodSkl(kpsl.kodSkl);
        }



        
        /// <summary>
        /// Procedura odwołująca się do datasetu, przeszukuje obszar w poszukiwaniu obiektu
        /// o kodzie kodskl
        /// </summary>
        public SalaryComponent WyszukajAbsencje(string kodskl)
        {
            // Searches only rows already loaded into the dataset, keyed by component code and the
            // absence dictionary's symbol; returns null when no such row is loaded.
            DataRow row = dataset.XSlSkPl.FindByKodSklSySlowSkPl(kodskl, TypySkladnikowPlac.SlownikA.Absencja.SymbolSlSkPl);
            if (row == null) return null;
            return SalaryComponent.DataRow2XSlSkPl(row);
        }




        public DataRow[] WyszukajWgTypu(INFRA.XInfra.XKP.StrukturyDanychKP.TypSkladnikaPlacy typskladnika)
        {
            // Filters loaded rows with a filter string built from the type; DataTable.Select
            // returns an empty array when nothing matches.
            DataRow[] rows = dataset.XSlSkPl.Select(SalaryComponent.FiltrTypSkPl_EXPMP(typskladnika));
            return rows;
        }







        /// <summary>
        /// Builds a separate dataset for one component, holding its absence data, linked component
        /// symbols and names, link descriptions and all components. The controller's own dataset is
        /// left untouched.
        /// </summary>
        internal KPSKLPLDataSet DajPowiazania(SalaryComponent skl)
        {
            KPSKLPLDataSet tmp = new KPSKLPLDataSet();

            XSlSkPlAbs.DajWszystkoDlaSkladnika(skl.kodSkl, tmp);
            XSlSkPlPowiazania.DajSymbolNazweDlaSkladnika(skl.kodSkl, tmp);
            XSlSkPlPowiazaniaOpisy.DajWszystko(tmp);
            SalaryComponent.DajWszystko(tmp);
            return tmp;
        }

        /// <summary>
        /// Null arguments are skipped. For each link object, an empty or null related code deletes
        /// the link by code and type. Otherwise the link is updated when one with that code and
        /// type exists, and inserted when not. No transaction or change event is used, and
        /// exceptions propagate to the caller.
        /// </summary>
        internal void ZapiszPowiazania(XSlSkPlAbs x, XSlSkPlPowiazania xSlSkPlP_1, XSlSkPlPowiazania xSlSkPlP_2)
        {
            if (x != null)
            {
                if (XSlSkPlAbs.CzyIstnieje(x.kodSkl)) x.Modyfikuj();
                else x.Dopisz();
            }

            if (xSlSkPlP_1 != null)
            {
                if (string.IsNullOrEmpty(xSlSkPlP_1.kodSkladnikaPowiazanego))
                {
                    xSlSkPlP_1.UsunKodTypPowiazania();
                }
                else
                {
                    if (XSlSkPlPowiazania.CzyIstniejeKodTypPowiazania(xSlSkPlP_1.ComponentCode, xSlSkPlP_1.typPowiazania)) xSlSkPlP_1.ModyfikujKodTypPowiazania();
                    else xSlSkPlP_1.Dopisz();
                }
            }

            if (xSlSkPlP_2 != null)
            {
                if (string.IsNullOrEmpty(xSlSkPlP_2.kodSkladnikaPowiazanego))
                {
                    xSlSkPlP_2.UsunKodTypPowiazania();
                }
                else
                {
                    if (XSlSkPlPowiazania.CzyIstniejeKodTypPowiazania(xSlSkPlP_2.ComponentCode, xSlSkPlP_2.typPowiazania)) xSlSkPlP_2.ModyfikujKodTypPowiazania();
                    else xSlSkPlP_2.Dopisz();
                }
            }
        }
    }

}
