// Framework type (missing from the given parts): the print window shared by the module prints.
// Built with the print's parts (selection report, legend, column headers, column numbers,
// details, filter table) and its data, it first asks for the print's language and options
// (Anuluj tells whether the user cancelled), composes them into one main report (RaportGlowny)
// and then shows it in a text preview from which it is printed or saved.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Report;
using Infra.Bezpieczenstwo;
using Wydruki.Podstawy;

namespace Wydruki.Prezentacja
{
    /// <summary>
    /// Okno podglądu i wydruku raportu złożonego z części przekazanych przez wywołującego.
    /// </summary>
    public class FrmWydruk : Form
    {
        /// <summary>Użytkownik, którego wartości parametrów mają pierwszeństwo przed instalacyjnymi.</summary>
        private const string UzytkownikInstalacja = "Instalacja";

        private readonly Uprawnienia upr;
        private readonly string symbolModulu;
        private readonly string symbolWydruku;
        private readonly C1Report raportWyboru;
        private readonly C1Report raportLegendy;
        private readonly C1Report tabelaNaglowkow;
        private readonly C1Report tabelaNumerow;
        private readonly C1Report detale;
        private readonly C1Report tabelaFiltra;
        private readonly object zrodloDanych;
        private readonly Dictionary<string, string> nazwyPol;
        private readonly string[] kolumnySortowania;
        private readonly Dictionary<string, string> opcje = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private string sortowanie;

        private readonly TextBox podglad = new TextBox();
        private readonly ToolStrip pasek = new ToolStrip();

        #region Konstruktory

        /// <summary>
        /// Raport szczegółów: pole wyliczane na każdą kolumnę danych, obok siebie, o podanej szerokości (szczegóły
        /// wydruków modułów bez własnego układu).
        /// </summary>
        public static C1Report RaportKolumn(string nazwaRaportu, DataTable dane, double szerokoscKolumny)
        {
            C1Report detale = new C1Report { ReportName = nazwaRaportu };
            double lewy = 0;
            foreach (DataColumn k in dane.Columns)
            {
                detale.Fields.Add(k.ColumnName, k.ColumnName, lewy, 0, szerokoscKolumny, 300).Calculated = true;
                lewy += szerokoscKolumny;
            }
            return detale;
        }

        /// <summary>
        /// Raport szczegółów z kolumn (nazwa pola danych, nagłówek) obok siebie, o szerokości wg nazwy, z datami
        /// (<paramref name="czyData"/>) w formacie yyyy-MM-dd, i tabela ich nagłówków (każda strona).
        /// </summary>
        public static C1Report RaportKolumn(string nazwaRaportu, string[,] kolumny, Func<string, double> szerokosc, Func<string, bool> czyData, out C1Report naglowki)
        {
            C1Report detale = new C1Report { ReportName = nazwaRaportu };
            naglowki = new C1Report { ReportName = nazwaRaportu + "Naglowki" };
            double lewy = 0;
            for (int i = 0; i < kolumny.GetLength(0); i++)
            {
                double szer = szerokosc(kolumny[i, 0]);
                naglowki.Fields.Add("N" + kolumny[i, 0], kolumny[i, 1], lewy, 0, szer, 255).Section = SectionTypeEnum.Header;
                Field pole = detale.Fields.Add(kolumny[i, 0], "[" + kolumny[i, 0] + "]", lewy, 0, szer, 255);
                pole.Calculated = true;
                if (czyData(kolumny[i, 0])) pole.Format = "yyyy-MM-dd";
                lewy += szer;
            }
            return detale;
        }

        /// <summary>
        /// Tworzy wydruk i pokazuje wybór języka i opcji wydruku (<see cref="Anuluj"/> - rezygnacja).
        /// </summary>
        /// <param name="oknoRodzica">Okno, nad którym pokazywane są okna wydruku.</param>
        /// <param name="upr">Uprawnienia użytkownika.</param>
        /// <param name="symbolModulu">Symbol modułu (np. "NKP").</param>
        /// <param name="symbolWydruku">Symbol wydruku (np. "KP-RK-XSO").</param>
        /// <param name="raportWyboru">Raport z warunkami wydruku (pierwsza strona); może być null.</param>
        /// <param name="raportLegendy">Raport legendy (pierwsza strona); może być null.</param>
        /// <param name="tabelaNaglowkow">Nagłówki kolumn (każda strona); może być null.</param>
        /// <param name="tabelaNumerow">Numery kolumn; może być null.</param>
        /// <param name="detale">Raport z danymi.</param>
        /// <param name="tabelaFiltra">Opis filtru danych (koniec wydruku); może być null.</param>
        /// <param name="zrodloDanych">Źródło danych dla raportu detali (np. BindingSource).</param>
        /// <param name="nazwyPol">Nazwy kolumn danych do opisu filtru i sortowania (kolumna - nazwa).</param>
        /// <param name="kolumnySortowania">Kolumny danych, wg których można sortować wydruk.</param>
        public FrmWydruk(IWin32Window oknoRodzica, Uprawnienia upr, string symbolModulu, string symbolWydruku,
            C1Report raportWyboru, C1Report raportLegendy, C1Report tabelaNaglowkow, C1Report tabelaNumerow,
            C1Report detale, C1Report tabelaFiltra, object zrodloDanych,
            Dictionary<string, string> nazwyPol = null, params string[] kolumnySortowania)
            : this(oknoRodzica, upr, symbolModulu, symbolWydruku, raportWyboru, raportLegendy, tabelaNaglowkow, tabelaNumerow,
                  detale, tabelaFiltra, null, false, null, zrodloDanych, nazwyPol, kolumnySortowania, false, null)
        {
        }

        /// <summary>
        /// Tworzy wydruk (postać rozszerzona).
        /// </summary>
        /// <param name="danePomocnicze">Dane dodatkowe wywołującego (nieużywane przez okno).</param>
        /// <param name="bezWyboruParametrow">true - bez okna wyboru języka i opcji (wydruk w języku polskim).</param>
        /// <param name="wyborParametrow">Własne okno wyboru parametrów wywołującego (delegat bez
        /// argumentów zwracający bool - false oznacza rezygnację); null - okno standardowe.</param>
        /// <param name="zrodloDanych">Źródło danych dla raportu detali.</param>
        /// <param name="nazwyPol">Nazwy kolumn danych (kolumna - nazwa).</param>
        /// <param name="kolumnySortowania">Kolumny danych, wg których można sortować wydruk.</param>
        /// <param name="poziomo">true - strona pozioma.</param>
        /// <param name="tag">Dowolny obiekt wywołującego, dostępny przez <see cref="Control.Tag"/>.</param>
        public FrmWydruk(IWin32Window oknoRodzica, Uprawnienia upr, string symbolModulu, string symbolWydruku,
            C1Report raportWyboru, C1Report raportLegendy, C1Report tabelaNaglowkow, C1Report tabelaNumerow,
            C1Report detale, C1Report tabelaFiltra, object danePomocnicze, bool bezWyboruParametrow,
            Delegate wyborParametrow, object zrodloDanych, Dictionary<string, string> nazwyPol,
            string[] kolumnySortowania, bool poziomo = false, object tag = null)
        {
            this.upr = upr;
            this.symbolModulu = symbolModulu ?? "";
            this.symbolWydruku = symbolWydruku ?? "";
            this.raportWyboru = raportWyboru;
            this.raportLegendy = raportLegendy;
            this.tabelaNaglowkow = tabelaNaglowkow;
            this.tabelaNumerow = tabelaNumerow;
            this.detale = detale;
            this.tabelaFiltra = tabelaFiltra;
            this.zrodloDanych = zrodloDanych;
            this.nazwyPol = nazwyPol ?? new Dictionary<string, string>();
            this.kolumnySortowania = kolumnySortowania ?? new string[0];
            Tag = tag;

            SyJezyka = "PL";
            UstawDomyslneParametry();
            RaportGlowny = new C1Report();
            RaportGlowny.ReportName = this.symbolWydruku;
            if (poziomo)
                RaportGlowny.Layout.Orientation = OrientationEnum.Landscape;
            else if (detale != null)
                RaportGlowny.Layout.Orientation = detale.Layout.Orientation;

            UtworzOkno();

            if (wyborParametrow != null)
            {
                object wynik = wyborParametrow.DynamicInvoke(new object[wyborParametrow.Method.GetParameters().Length]);
                Anuluj = wynik is bool && !(bool)wynik;
            }
            else if (!bezWyboruParametrow)
            {
                Anuluj = !WybierzParametry(oknoRodzica);
            }
            if (!Anuluj)
            {
                WczytajOpcje();
                ZastosujOpcje();
                ZlozRaportGlowny();
            }
        }

        #endregion

        #region Właściwości

        /// <summary>Raport główny, w którym złożone są części wydruku.</summary>
        public C1Report RaportGlowny { get; private set; }

        /// <summary>Czy użytkownik zrezygnował z wydruku w oknie wyboru parametrów.</summary>
        public bool Anuluj { get; private set; }

        /// <summary>Symbol języka wydruku ("PL" - polski).</summary>
        public string SyJezyka { get; set; }

        /// <summary>Pierwsza linia tytułu wydruku (domyślnie z wykazu wydruków w wybranym języku).</summary>
        public string TytulWydruku1 { get; set; }

        /// <summary>Pełna nazwa firmy na pierwszej stronie.</summary>
        public bool ParamNazwaPelnaFirmyStr1 { get; set; }
        /// <summary>Pełna nazwa firmy na kolejnych stronach.</summary>
        public bool ParamNazwaPelnaFirmyStrN { get; set; }
        /// <summary>Skrócona nazwa firmy na pierwszej stronie.</summary>
        public bool ParamNazwaSkrFirmyStr1 { get; set; }
        /// <summary>Skrócona nazwa firmy na kolejnych stronach.</summary>
        public bool ParamNazwaSkrFirmyStrN { get; set; }
        /// <summary>Adres firmy na pierwszej stronie.</summary>
        public bool ParamAdresStr1 { get; set; }
        /// <summary>Adres firmy na kolejnych stronach.</summary>
        public bool ParamAdresStrN { get; set; }
        /// <summary>Pełny tytuł na pierwszej stronie.</summary>
        public bool ParamTytulPelnyStr1 { get; set; }
        /// <summary>Pełny tytuł na kolejnych stronach.</summary>
        public bool ParamTytulPelnyStrN { get; set; }
        /// <summary>Tytuł skrócony na kolejnych stronach.</summary>
        public bool ParamTytulStrStrN { get; set; }
        /// <summary>Raport wyboru (warunki wydruku) także na kolejnych stronach.</summary>
        public bool ParamRaportWyboruStronaN { get; set; }
        /// <summary>Numery kolumn na kolejnych stronach.</summary>
        public bool ParamDrukNumeryKolumnStrN { get; set; }
        /// <summary>Numeracja stron ("Strona n") na każdej stronie.</summary>
        public bool ParamStronicowanieStrona1iN { get; set; }
        /// <summary>Data wydruku na pierwszej stronie.</summary>
        public bool ParamDataWydrukuWydrukuStrona1 { get; set; }
        /// <summary>Stopka strony na każdej stronie.</summary>
        public bool ParamStopkaStronyStrona1iN { get; set; }

        /// <summary>Pełna nazwa firmy drukowana w nagłówku (wg parametrów Param...Firmy).</summary>
        public string NazwaPelnaFirmy { get; set; }
        /// <summary>Skrócona nazwa firmy drukowana w nagłówku.</summary>
        public string NazwaSkrFirmy { get; set; }
        /// <summary>Adres firmy drukowany w nagłówku.</summary>
        public string AdresFirmy { get; set; }

        #endregion

        #region Opcje i teksty

        /// <summary>
        /// Wartość parametru wydruku o podanym symbolu (np. "10Wersje"); parametry logiczne jako
        /// "True"/"False"; pusty tekst, gdy parametru nie ma.
        /// </summary>
        public string DajWartoscOpcji(string symbolParametru)
        {
            string wartosc;
            if (symbolParametru != null && opcje.TryGetValue(symbolParametru, out wartosc))
                return wartosc;
            return "";
        }

        /// <summary>
        /// Tekst stały wydruku o numerze porządkowym w języku wydruku (gdy brak tłumaczenia - po
        /// polsku; gdy brak tekstu - pusty).
        /// </summary>
        public string DajTekst(int lpTekstu)
        {
            foreach (string jezyk in new[] { SyJezyka, "PL" }.Distinct())
            {
                try
                {
                    XJezykiTeksty t = XJezykiTeksty.DajObiekt(jezyk, symbolModulu, lpTekstu);
                    if (t != null && !string.IsNullOrEmpty(t.tekst250))
                        return t.tekst250;
                }
                catch (Exception)
                {
                    // Brak bazy tekstów - tekst pusty.
                }
            }
            return "";
        }

        private void UstawDomyslneParametry()
        {
            ParamNazwaPelnaFirmyStr1 = true;
            ParamNazwaPelnaFirmyStrN = false;
            ParamNazwaSkrFirmyStr1 = false;
            ParamNazwaSkrFirmyStrN = true;
            ParamAdresStr1 = true;
            ParamAdresStrN = false;
            ParamTytulPelnyStr1 = true;
            ParamTytulPelnyStrN = false;
            ParamTytulStrStrN = true;
            ParamRaportWyboruStronaN = false;
            ParamDrukNumeryKolumnStrN = true;
            ParamStronicowanieStrona1iN = true;
            ParamDataWydrukuWydrukuStrona1 = true;
            ParamStopkaStronyStrona1iN = true;
        }

        /// <summary>
        /// Wczytuje parametry wydruku (XWydrukiPar) w języku wydruku: wartość użytkownika ma
        /// pierwszeństwo przed instalacyjną.
        /// </summary>
        private void WczytajOpcje()
        {
            opcje.Clear();
            DataTable dt;
            try
            {
                dt = XWydrukiPar.DajParametryWydruku(SyJezyka, symbolModulu, symbolWydruku);
                if (dt.Rows.Count == 0 && SyJezyka != "PL")
                    dt = XWydrukiPar.DajParametryWydruku("PL", symbolModulu, symbolWydruku);
            }
            catch (Exception)
            {
                return;
            }
            string login = upr != null ? upr.Login : null;
            foreach (DataRow r in dt.Rows.Cast<DataRow>()
                .OrderBy(r => string.Equals(Convert.ToString(r["Uzytkownik"]), login, StringComparison.OrdinalIgnoreCase) ? 1 : 0))
            {
                string uzytkownik = Convert.ToString(r["Uzytkownik"]);
                if (!string.Equals(uzytkownik, UzytkownikInstalacja, StringComparison.OrdinalIgnoreCase)
                    && !string.Equals(uzytkownik, login, StringComparison.OrdinalIgnoreCase))
                    continue;
                string wartosc = Convert.ToString(r["Wartosc"]).Trim();
                if (Convert.ToString(r["TypParametru"]).Trim() == "L")
                    wartosc = (wartosc == "T" || wartosc.Equals("TRUE", StringComparison.OrdinalIgnoreCase) || wartosc == "1").ToString();
                opcje[Convert.ToString(r["SymbolParametru"]).Trim()] = wartosc;
            }
        }

        private void ZastosujOpcje()
        {
            ParamNazwaPelnaFirmyStr1 = Opcja("20NPStr1", ParamNazwaPelnaFirmyStr1);
            ParamNazwaSkrFirmyStr1 = Opcja("30NSStr1", ParamNazwaSkrFirmyStr1);
            ParamAdresStr1 = Opcja("40AdrStr1", ParamAdresStr1);
            ParamNazwaPelnaFirmyStrN = Opcja("10NPStrN", ParamNazwaPelnaFirmyStrN);
            ParamNazwaSkrFirmyStrN = Opcja("20NSStrN", ParamNazwaSkrFirmyStrN);
            ParamAdresStrN = Opcja("30AdrStrN", ParamAdresStrN);
            ParamTytulPelnyStrN = Opcja("50TytPelny", ParamTytulPelnyStrN);
            ParamTytulStrStrN = Opcja("60TytulSkr", ParamTytulStrStrN);
            ParamDrukNumeryKolumnStrN = Opcja("70NrKol", ParamDrukNumeryKolumnStrN);

            XWydrukiWykJez tytul = null;
            try
            {
                tytul = XWydrukiWykJez.DajObiekt(SyJezyka, symbolModulu, symbolWydruku)
                    ?? XWydrukiWykJez.DajObiekt("PL", symbolModulu, symbolWydruku);
            }
            catch (Exception)
            {
                tytul = null;
            }
            if (tytul != null)
            {
                TytulWydruku1 = tytul.tytul1;
                tytul2 = tytul.tytul2;
                tytul3 = tytul.tytul3;
                tytul4 = tytul.tytul4;
                tytulSkrot = tytul.tytulSkrot;
            }
            Text = "Wydruk " + symbolWydruku + (string.IsNullOrEmpty(tytulSkrot) ? "" : " - " + tytulSkrot);
        }

        private string tytul2, tytul3, tytul4, tytulSkrot;

        private bool Opcja(string symbol, bool domyslna)
        {
            string w;
            if (!opcje.TryGetValue(symbol, out w))
                return domyslna;
            bool b;
            return bool.TryParse(w, out b) ? b : domyslna;
        }

        #endregion

        #region Wybór parametrów

        /// <summary>Okno wyboru języka, sortowania i parametrów; false - rezygnacja.</summary>
        private bool WybierzParametry(IWin32Window oknoRodzica)
        {
            List<KeyValuePair<string, string>> jezyki = new List<KeyValuePair<string, string>>();
            jezyki.Add(new KeyValuePair<string, string>("PL", "polski"));
            try
            {
                Wydruki.Wykaz.DSTlumaczenia ds = XWydrukiWykJez.DajJezykiWydruku(new Wydruki.Wykaz.DSTlumaczenia(), symbolModulu, symbolWydruku);
                foreach (DataRow r in ds.Tables["XWydrukiWykJez"].Rows)
                {
                    string sy = Convert.ToString(r["SyJezyka"]).Trim();
                    string nazwa = r.IsNull("NazwaJezyka") ? sy : Convert.ToString(r["NazwaJezyka"]);
                    if (sy.Length > 0 && !jezyki.Any(j => j.Key == sy))
                        jezyki.Add(new KeyValuePair<string, string>(sy, nazwa));
                }
            }
            catch (Exception)
            {
                // Brak wykazu tłumaczeń - tylko polski.
            }

            List<KeyValuePair<string, string>> sortowania = new List<KeyValuePair<string, string>>();
            foreach (string k in kolumnySortowania.Where(k => !string.IsNullOrEmpty(k)))
            {
                string nazwa = nazwyPol.Where(p => string.Equals(p.Key, k, StringComparison.OrdinalIgnoreCase)).Select(p => p.Value).FirstOrDefault();
                sortowania.Add(new KeyValuePair<string, string>(k, string.IsNullOrEmpty(nazwa) ? k : nazwa));
            }

            using (FrmWyborParametrowWydruku dlg = new FrmWyborParametrowWydruku(symbolWydruku, jezyki, sortowania,
                jezyk => new CntrlXWydrukiPar(upr, symbolModulu, symbolWydruku, jezyk)))
            {
                if (dlg.ShowDialog(oknoRodzica) != DialogResult.OK)
                    return false;
                SyJezyka = dlg.WybranyJezyk ?? "PL";
                sortowanie = dlg.WybraneSortowanie;
            }
            return true;
        }

        #endregion

        #region Złożenie raportu

        private Field fNazwaPelna, fNazwaSkr, fAdres, fTytulPelny, fTytulSkr, fDataWydruku, fStrona, fRaportWyboruN, fNumeryN;

        private const double Szer = 9360, Wys = 300;

        /// <summary>
        /// Składa raport główny: nagłówek raportu (firma, tytuł, data, raport wyboru, legenda),
        /// nagłówek strony (nagłówki i numery kolumn), dane, na końcu opis filtru, w stopce strony
        /// numer strony.
        /// </summary>
        private void ZlozRaportGlowny()
        {
            C1Report r = RaportGlowny;
            r.Clear();
            double top = 0;
            fNazwaPelna = Pole(r, "NazwaPelnaFirmy", SectionTypeEnum.PageHeader, ref top);
            fNazwaSkr = Pole(r, "NazwaSkrFirmy", SectionTypeEnum.PageHeader, ref top);
            fAdres = Pole(r, "AdresFirmy", SectionTypeEnum.PageHeader, ref top);
            fTytulPelny = Pole(r, "TytulPelny", SectionTypeEnum.PageHeader, ref top);
            fTytulSkr = Pole(r, "TytulSkrot", SectionTypeEnum.PageHeader, ref top);
            fDataWydruku = Pole(r, "DataWydruku", SectionTypeEnum.PageHeader, ref top);
            fRaportWyboruN = Podraport(r, "PodraportWyboruN", raportWyboru, SectionTypeEnum.PageHeader, ref top);

            double topH = 0;
            Podraport(r, "PodraportWyboru", raportWyboru, SectionTypeEnum.Header, ref topH);
            Podraport(r, "PodraportLegendy", raportLegendy, SectionTypeEnum.Header, ref topH);
            Podraport(r, "PodraportNaglowkow", tabelaNaglowkow, SectionTypeEnum.PageHeader, ref top);
            fNumeryN = Podraport(r, "PodraportNumerow", tabelaNumerow, SectionTypeEnum.PageHeader, ref top);

            double topD = 0;
            Podraport(r, "PodraportDetali", detale, SectionTypeEnum.Detail, ref topD);
            double topF = 0;
            Podraport(r, "PodraportFiltra", tabelaFiltra, SectionTypeEnum.Footer, ref topF);
            double topS = 0;
            fStrona = Pole(r, "Strona", SectionTypeEnum.PageFooter, ref topS);

            // Raport główny ma jeden rekord, więc części pokazują się raz; detale mają swoje źródło.
            r.DataSource.Recordset = new object[] { new object() };
            r.StartPage -= RaportGlowny_StartPage;
            r.StartPage += RaportGlowny_StartPage;
            r.StartReport -= RaportGlowny_StartReport;
            r.StartReport += RaportGlowny_StartReport;
        }

        private static Field Pole(C1Report r, string nazwa, SectionTypeEnum sekcja, ref double top)
        {
            Field f = r.Fields.Add(nazwa, "", 0, top, Szer, Wys);
            f.Section = sekcja;
            f.CanGrow = true;
            top += Wys;
            return f;
        }

        private static Field Podraport(C1Report r, string nazwa, C1Report podraport, SectionTypeEnum sekcja, ref double top)
        {
            if (podraport == null)
                return null;
            Field f = Pole(r, nazwa, sekcja, ref top);
            f.Subreport = podraport;
            return f;
        }

        private void RaportGlowny_StartReport(object sender, EventArgs e)
        {
            // Nagłówek firmy, gdy wydruk go nie podał: aktywna firma okresu z adresem (jak nagłówek paska płacowego).
            if (NazwaPelnaFirmy == null && NazwaSkrFirmy == null && AdresFirmy == null && Infra.XInfra.CntrlXOkresy.okresFirmy != null)
            {
                Infra.XInfra.XFirmaCechy firma = Infra.XInfra.DaneFirmy.CntrlDaneFirmy.DajDomyslneXFirmaCechy();
                if (firma != null)
                {
                    Infra.XInfra.XSlMiast miasto = Infra.XInfra.XSlMiast.DajObiekt(firma.idMiejscowosc);
                    NazwaPelnaFirmy = (firma.naFirmy1 + " " + firma.naFirmy2).Trim();
                    NazwaSkrFirmy = firma.naSkrFirmy;
                    AdresFirmy = (firma.ulica + " " + firma.nrDomu + (string.IsNullOrEmpty(firma.nrLokalu) ? "" : "/" + firma.nrLokalu)).Trim()
                        + ", " + (firma.kodPoczt + " " + (miasto == null ? "" : miasto.nMiasta)).Trim();
                }
            }
            // Detale bez własnego źródła dostają źródło przekazane do okna.
            if (detale != null && detale.DataSource.Recordset == null && zrodloDanych != null)
                detale.DataSource.Recordset = zrodloDanych;
            BindingSource bs = zrodloDanych as BindingSource;
            if (bs != null && !string.IsNullOrEmpty(sortowanie))
            {
                try
                {
                    bs.Sort = sortowanie;
                }
                catch (Exception)
                {
                    // Źródło bez takiej kolumny - kolejność bez zmian.
                }
            }
        }

        private void RaportGlowny_StartPage(object sender, EventArgs e)
        {
            bool pierwsza = RaportGlowny.Page <= 1;
            UstawPole(fNazwaPelna, NazwaPelnaFirmy, pierwsza ? ParamNazwaPelnaFirmyStr1 : ParamNazwaPelnaFirmyStrN);
            UstawPole(fNazwaSkr, NazwaSkrFirmy, pierwsza ? ParamNazwaSkrFirmyStr1 : ParamNazwaSkrFirmyStrN);
            UstawPole(fAdres, AdresFirmy, pierwsza ? ParamAdresStr1 : ParamAdresStrN);
            string tytulPelny = string.Join(Environment.NewLine,
                new[] { TytulWydruku1, tytul2, tytul3, tytul4 }.Where(t => !string.IsNullOrWhiteSpace(t)));
            UstawPole(fTytulPelny, tytulPelny, pierwsza ? ParamTytulPelnyStr1 : ParamTytulPelnyStrN);
            UstawPole(fTytulSkr, string.IsNullOrEmpty(tytulSkrot) ? TytulWydruku1 : tytulSkrot, !pierwsza && ParamTytulStrStrN && !ParamTytulPelnyStrN);
            UstawPole(fDataWydruku, "Data wydruku: " + DateTime.Now.ToString("g"), pierwsza && ParamDataWydrukuWydrukuStrona1);
            if (fRaportWyboruN != null)
                fRaportWyboruN.Visible = !pierwsza && ParamRaportWyboruStronaN;
            if (fNumeryN != null)
                fNumeryN.Visible = pierwsza || ParamDrukNumeryKolumnStrN;
            UstawPole(fStrona, "Strona " + RaportGlowny.Page, ParamStronicowanieStrona1iN && ParamStopkaStronyStrona1iN);
        }

        private static void UstawPole(Field f, string tekst, bool widoczne)
        {
            if (f == null)
                return;
            f.Text = tekst ?? "";
            f.Visible = widoczne && !string.IsNullOrEmpty(tekst);
        }

        #endregion

        #region Okno podglądu

        private void UtworzOkno()
        {
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(900, 700);
            ShowInTaskbar = false;
            MinimizeBox = false;

            ToolStripButton bDrukuj = new ToolStripButton("Drukuj...");
            bDrukuj.Click += (s, e) => Drukuj();
            ToolStripButton bZapisz = new ToolStripButton("Zapisz do pliku...");
            bZapisz.Click += (s, e) => ZapiszDoPliku();
            ToolStripButton bParametry = new ToolStripButton("Parametry wydruku...");
            bParametry.Click += (s, e) => ZmienParametry();
            ToolStripButton bZamknij = new ToolStripButton("Zamknij");
            bZamknij.Click += (s, e) => Close();
            pasek.Items.AddRange(new ToolStripItem[] { bDrukuj, bZapisz, bParametry, new ToolStripSeparator(), bZamknij });
            pasek.Dock = DockStyle.Top;

            // Podgląd jest tekstem raportu (strony rozdzielone kreską); druk idzie przez PrintDocument.
            podglad.Dock = DockStyle.Fill;
            podglad.Multiline = true;
            podglad.ReadOnly = true;
            podglad.ScrollBars = ScrollBars.Both;
            podglad.WordWrap = false;
            podglad.BackColor = SystemColors.Window;
            podglad.Font = new Font(FontFamily.GenericMonospace, 9f);
            Controls.Add(podglad);
            Controls.Add(pasek);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            OdswiezPodglad();
        }

        private void OdswiezPodglad()
        {
            RaportGlowny.Render();
            string kreska = new string('-', 80);
            podglad.Lines = RaportGlowny.TekstUlozony.Select(l => l == "\f" ? kreska : l).ToArray();
            podglad.SelectionStart = 0;
            podglad.SelectionLength = 0;
        }

        /// <summary>Pokazuje okno podglądu wydruku (modalnie, bez wskazanego okna rodzica).</summary>
        public void PokazSlownik()
        {
            PokazSlownik(null);
        }

        /// <summary>Pokazuje okno podglądu wydruku (modalnie nad oknem rodzica).</summary>
        public void PokazSlownik(IWin32Window oknoRodzica)
        {
            if (Anuluj)
                return;
            ShowDialog(oknoRodzica);
        }

        private void Drukuj()
        {
            PrintDocument doc = RaportGlowny.Document;
            using (PrintDialog pd = new PrintDialog())
            {
                pd.Document = doc;
                pd.UseEXDialog = true;
                if (pd.ShowDialog(this) == DialogResult.OK)
                    doc.Print();
            }
        }

        private void ZapiszDoPliku()
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = "Plik tekstowy (*.txt)|*.txt|Wszystkie pliki (*.*)|*.*";
                sfd.FileName = symbolWydruku + ".txt";
                if (sfd.ShowDialog(this) == DialogResult.OK)
                    RaportGlowny.SaveText(sfd.FileName);
            }
        }

        private void ZmienParametry()
        {
            try
            {
                new CntrlXWydrukiPar(upr, symbolModulu, symbolWydruku, SyJezyka).PokazSlownik(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Parametry wydruku", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            WczytajOpcje();
            ZastosujOpcje();
            OdswiezPodglad();
        }

        #endregion
    }
}
