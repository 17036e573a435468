// Brakujące okna słowników KP wołane przez ich kontrolery (SlSkPl - składniki płac, CtrlXSlSkPl; SlTypSkPl -
// typy składników, CtrlKPSlTypSkPl; SlKlZal - klucze zaliczenia, CtrlKPKlZal; SlLimity - tablice limitów
// i wskaźników, CtrlKPLimity, z oknem progów SlLimityWartosci): siatka słownika ze zbioru danych KPSKLPLDataSet (SlownikSiatkaKP).
using System.Data;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra
{
    /// <summary>Słownik składników płac obszaru (SymbolSlSkPl) i maski typu kontrolera.</summary>
    public class SlSkPl : XKPSlowniki.SlownikSiatkaKP, IObslugaWOkresieWywolaniaInfraMenu
    {
        private readonly CtrlXSlSkPl ctrl;
        private SlSkPl(CtrlXSlSkPl ctrl) : base("Słownik składników płac")
        {
            this.ctrl = ctrl;
            // nowy składnik w walucie, którą proponuje okno nowej listy płac (PLN): lista wycenia tylko składniki w swojej walucie
            PrzyciskEdycji("Dopisz", 96, (s, e) => Edytuj(new XSlSkPl { sySlowSkPl = string.IsNullOrEmpty(ctrl.SymbolSlSkPl) ? ' ' : ctrl.SymbolSlSkPl[0],
                typSkPl = (ctrl.MaskaTypSkPl ?? "").IndexOfAny(new[] { '*', '%' }) < 0 ? ctrl.MaskaTypSkPl ?? "" : "", syWaluty = "PLN" }, true));
            // Zmień works on the current grid row, and does nothing when no row is selected.
            PrzyciskEdycji("Zmień", 184, (s, e) =>
            {
                DataRow r = Biezacy();
                if (r != null) Edytuj(XSlSkPl.DataRow2XSlSkPl(r), false);
            });
            // Klucze loads a list provider for the selected component, using this controller, and
            // shows the list-management window modally over this window. The using block disposes
            // that window when it closes.
            PrzyciskEdycji("Klucze", 272, (s, e) =>
            {
                DataRow r = Biezacy();
                if (r == null) return;
                SlSkPlListDataProvider dane = new SlSkPlListDataProvider();
                dane.ReloadData(ctrl, XSlSkPl.DataRow2XSlSkPl(r));
                using (XKP.Ogolne.FrmManageListCont okno = new XKP.Ogolne.FrmManageListCont(dane)) okno.ShowDialog(this);
            });
        }

        /// <summary>Okno dopisania / zmiany składnika (symbol słownika i kod tylko przy dopisaniu); zapis przez kontroler (ZapisanieDanychDoBazy).</summary>
        private void Edytuj(XSlSkPl skl, bool nowy)
        {
            // Each field sits 26 units below the previous one, starting at 8, inside an edit
            // window 332 high.
            Form f = OknoEdycji("Składnik płac", 332);
            // Symbol and code receive nowy as their last argument, while every other field
            // receives true. This matches the summary: only these two are editable when adding.
            TextBox sySlow = Pole(f, "Symbol słownika", "txtSySlowSkPl", 8, skl.sySlowSkPl.ToString().Trim(), 1, nowy);
            TextBox kod = Pole(f, "Kod", "txtKodSkl", 34, skl.kodSkl, 10, nowy);
            TextBox nazwa = Pole(f, "Nazwa", "txtNazwaSkr", 60, skl.nazwaSkr, 60, true);
            TextBox typ = Pole(f, "Typ", "txtTypSkPl", 86, skl.typSkPl, 60, true);
            TextBox miara = Pole(f, "Rodzaj miary ew.", "txtRodzajMiaryEw", 112, skl.rodzajMiaryEw.ToString().Trim(), 1, true);
            TextBox przych = Pole(f, "Kod przychodu", "txtKodPrzych", 138, skl.kodPrzych, 60, true);
            TextBox naPasek = Pole(f, "Nazwa do paska", "txtNazwaDoPaska", 164, skl.nazwaDoPaska, 60, true);
            TextBox waluta = Pole(f, "Waluta", "txtSyWaluty", 190, skl.syWaluty, 3, true);
            TextBox kodZus = Pole(f, "Kod ZUS", "txtKodZusP", 216, skl.kodZusP, 60, true);
            // A table number of 0 is shown as an empty box, so a component without a table
            // displays blank rather than "0".
            TextBox nrTablicy = Pole(f, "Nr tablicy", "txtNrTablicyKP", 242, skl.nrTablicyKP == 0 ? "" : skl.nrTablicyKP.ToString(), 9, true);
            TextBox dokladnosc = Pole(f, "Dokładność", "txtDokladnosc", 268, skl.dokladnosc.ToString(), 9, true);
            // The callback returns false after every failed check or failed save, and returns true
            // only after both the database write and the dataset update succeed.
            PokazEdycje(f, () =>
            {
                if (sySlow.Text.Trim() == "" || kod.Text.Trim() == "")
                {
                    OknaDialogowe.AsteriskSzablon("Podaj symbol słownika i kod.", f.Text, f);
                    return false;
                }
                // Only the first character is kept and upper-cased, so "ab" is stored as 'A'.
                skl.sySlowSkPl = char.ToUpper(sySlow.Text.Trim()[0]);
                skl.kodSkl = kod.Text.Trim();
                skl.nazwaSkr = nazwa.Text.Trim();
                skl.typSkPl = typ.Text.Trim();
                skl.rodzajMiaryEw = miara.Text.Trim() == "" ? ' ' : char.ToUpper(miara.Text.Trim()[0]);
                skl.kodPrzych = przych.Text.Trim();
                skl.nazwaDoPaska = naPasek.Text.Trim();
                skl.syWaluty = waluta.Text.Trim().ToUpper();
                skl.kodZusP = kodZus.Text.Trim();
                // int.TryParse leaves 0 on unparsable text, so "x" is saved as 0 and shows as an
                // empty box next time.
                int.TryParse(nrTablicy.Text.Trim(), out skl.nrTablicyKP);
                // decimal.TryParse likewise stores 0 for text it cannot parse.
                decimal.TryParse(dokladnosc.Text.Trim(), out skl.dokladnosc);
                // The duplicate check runs only when adding, and it looks up the code alone,
                // without the dictionary symbol.
                if (nowy && XSlSkPl.CzyIstnieje(skl.kodSkl))
                {
                    OknaDialogowe.AsteriskSzablon("Składnik występuje w słowniku.", f.Text, f);
                    return false;
                }
                if (!ctrl.ZapisanieDanychDoBazy(skl))
                {
                    OknaDialogowe.AsteriskSzablon("Nie zapisano pozycji", f.Text, f);
                    return false;
                }
                // The row is written to the in-memory dataset only after the database save
                // succeeds, so the grid never shows an unsaved component.
                ctrl.ZapamietanieDanychDataSet(skl);
                // dopisany wiersz staje na końcu siatki (pod jej dolną krawędzią przy całym słowniku): siatka przewija się do niego
                bs.Position = bs.Find("KodSkl", skl.kodSkl);
                return true;
            });
        }
        public static SlSkPl InitSlSkPl(CtrlXSlSkPl ctrl) { return new SlSkPl(ctrl); }

        /// <summary>
        /// The grid is bound to the XSlSkPl table of the controller's dataset, and it shows the
        /// four columns listed below.
        /// </summary>
        protected override DataTable Tabela { get { return ctrl.SKLPLDataSet.XSlSkPl; } }
        protected override string[] Kolumny { get { return new[] { "KodSkl", "SySlowSkPl", "NazwaSkr", "TypSkPl" }; } }
        protected override TrybPracySlownikaEnum Tryb { get { return ctrl.TrybPracySlownika; } }
        /// <summary>
        /// Deletion goes through the controller, which receives this window.
        /// </summary>
        protected override bool UsunWiersz(DataRow r) { return ctrl.UsuniecieZapisu(XSlSkPl.DataRow2XSlSkPl(r), this); }

        /// <summary>
        /// Builds the row filter from the controller's symbol and type mask, and returns an empty
        /// string (no filter) when both are empty. For symbol "A" and mask "P*", the mask is
        /// stripped to "P" and given a trailing "%", which yields SySlowSkPl=Tekst("A") AND TypSkPl
        /// LIKE Tekst("P%").
        /// </summary>
        private string Filtr()
        {
            string f = string.IsNullOrEmpty(ctrl.SymbolSlSkPl) ? "" : "SySlowSkPl=" + Tekst(ctrl.SymbolSlSkPl);
            if (!string.IsNullOrEmpty(ctrl.MaskaTypSkPl))
                f += (f == "" ? "" : " AND ") + "TypSkPl LIKE " + Tekst(ctrl.MaskaTypSkPl.TrimEnd('*', '%') + "%");
            return f;
        }

        /// <summary>
        /// Shows the filtered dictionary without positioning it on any row.
        /// </summary>
        public void WywolanieInfraMenu(int okresObrachunkowy, IWin32Window oknoRodzica) { Pokaz(Filtr(), null, oknoRodzica); }

        /// <summary>Okno pomocy ustawione na składniku xslskpl: zwraca składnik wybrany OK albo null.</summary>
        public XSlSkPl Szukaj(int okresObrachunkowy, XSlSkPl xslskpl, IWin32Window oknoRodzica)
        {
            // When xslskpl is given, the second argument selects the row with its code. When it is
            // null, no starting row is chosen.
            Pokaz(Filtr(), xslskpl == null ? null : "KodSkl=" + Tekst(xslskpl.kodSkl), oknoRodzica);
            // Returns null unless the base window recorded a chosen row, which is then converted
            // to a component.
            return wybrany == null ? null : XSlSkPl.DataRow2XSlSkPl(wybrany);
        }
    }
}

namespace Infra.XInfra.XKPSlowniki
{
    /// <summary>Słownik typów składników płac obszaru kontrolera.</summary>
    public class SlTypSkPl : SlownikSiatkaKP, IObslugaWOkresieWywolaniaInfraMenu
    {
        private readonly CtrlKPSlTypSkPl ctrl;
        private SlTypSkPl(CtrlKPSlTypSkPl ctrl) : base("Słownik typów składników płac")
        {
            this.ctrl = ctrl;
            // A new type takes only the first character of the controller's symbol, or a space
            // when the symbol is empty. The type and name start blank.
            PrzyciskEdycji("Dopisz", 96, (s, e) => Edytuj(new KPSlTypSkPl { sySlowSkPl = string.IsNullOrEmpty(ctrl.SymbolSlSkPl) ? ' ' : ctrl.SymbolSlSkPl[0] }, true));
            PrzyciskEdycji("Zmień", 184, (s, e) =>
            {
                DataRow r = Biezacy();
                if (r != null) Edytuj(KPSlTypSkPl.DataRow2KPSlTypSkPl(r), false);
            });
        }

        /// <summary>Okno dopisania / zmiany typu (symbol słownika, typ, nazwa, nr tablicy limitów); zapis przez kontroler (ZapisanieDanychDoBazy).</summary>
        private void Edytuj(KPSlTypSkPl typ, bool nowy)
        {
            // The edit window is 150 high and holds four fields; symbol and type are editable only
            // when adding.
            Form f = OknoEdycji("Typ składnika płac", 150);
            TextBox sySlow = Pole(f, "Symbol słownika", "txtSySlowSkPl", 8, typ.sySlowSkPl.ToString().Trim(), 1, nowy);
            TextBox typSk = Pole(f, "Typ", "txtTypSkPl", 34, typ.typSkPl, 10, nowy);
            TextBox nazwa = Pole(f, "Nazwa", "txtNazwaSkr", 60, typ.nazwaSkr, 60, true);
            TextBox nrTablicy = Pole(f, "Nr tablicy", "txtNrTablicyKP", 86, typ.nrTablicyKP == 0 ? "" : typ.nrTablicyKP.ToString(), 9, true);
            PokazEdycje(f, () =>
            {
                if (sySlow.Text.Trim() == "" || typSk.Text.Trim() == "")
                {
                    OknaDialogowe.AsteriskSzablon("Podaj symbol słownika i typ.", f.Text, f);
                    return false;
                }
                // Only the first character of the symbol is used, upper-cased.
                typ.sySlowSkPl = char.ToUpper(sySlow.Text.Trim()[0]);
                typ.typSkPl = typSk.Text.Trim();
                typ.nazwaSkr = nazwa.Text.Trim();
                int.TryParse(nrTablicy.Text.Trim(), out typ.nrTablicyKP);
                // Duplicates are checked on the symbol–type pair, and only when adding.
                if (nowy && KPSlTypSkPl.CzyIstnieje(typ.sySlowSkPl, typ.typSkPl))
                {
                    OknaDialogowe.AsteriskSzablon("Typ występuje w słowniku.", f.Text, f);
                    return false;
                }
                if (!ctrl.ZapisanieDanychDoBazy(typ))
                {
                    OknaDialogowe.AsteriskSzablon("Nie zapisano pozycji", f.Text, f);
                    return false;
                }
                ctrl.ZapamietanieDanychDataSet(typ);
                // dopisany typ staje się wierszem wskazanym (Zmień i Usuń działają na nim), jak dopisany składnik płac
                DataRow zapisany = Tabela.Rows.Find(new object[] { typ.sySlowSkPl.ToString(), typ.typSkPl });
                // This scans the bound view because the row's position depends on the grid's
                // filter and sort. If the row is absent or filtered out, nothing matches and the
                // position stays where it was.
                for (int i = 0; i < bs.Count; i++) if (((DataRowView)bs[i]).Row == zapisany) bs.Position = i;
                return true;
            });
        }
        public static SlTypSkPl InitSlTypSkPl(CtrlKPSlTypSkPl ctrl) { return new SlTypSkPl(ctrl); }

        protected override DataTable Tabela { get { return ctrl.SKLPLDataSet.KPSlTypSkPl; } }
        protected override string[] Kolumny { get { return new[] { "SySlowSkPl", "TypSkPl", "NazwaSkr", "NrTablicyKP" }; } }
        protected override TrybPracySlownikaEnum Tryb { get { return ctrl.TrybPracySlownika; } }
        protected override bool UsunWiersz(DataRow r) { return ctrl.UsuniecieZapisu(KPSlTypSkPl.DataRow2KPSlTypSkPl(r), this); }

        /// <summary>
        /// Uses the same filter rule as the component dictionary: an exact symbol plus a prefix
        /// LIKE built from the mask with its trailing '*' or '%' removed.
        /// </summary>
        private string Filtr()
        {
            string f = string.IsNullOrEmpty(ctrl.SymbolSlSkPl) ? "" : "SySlowSkPl=" + Tekst(ctrl.SymbolSlSkPl);
            if (!string.IsNullOrEmpty(ctrl.MaskaTypSkPl))
                f += (f == "" ? "" : " AND ") + "TypSkPl LIKE " + Tekst(ctrl.MaskaTypSkPl.TrimEnd('*', '%') + "%");
            return f;
        }

        public void WywolanieInfraMenu(int okresObrachunkowy, IWin32Window oknoRodzica) { Pokaz(Filtr(), null, oknoRodzica); }

        public KPSlTypSkPl Szukaj(int okresObrachunkowy, IWin32Window oknoRodzica)
        {
            // Opens with no starting row and returns the chosen type, or null.
            Pokaz(Filtr(), null, oknoRodzica);
            return wybrany == null ? null : KPSlTypSkPl.DataRow2KPSlTypSkPl(wybrany);
        }
    }

    /// <summary>Słownik kluczy zaliczenia.</summary>
    public class SlKlZal : SlownikSiatkaKP, IObslugaWywolaniaInfraMenu
    {
        private readonly CtrlKPKlZal ctrl;
        private SlKlZal(CtrlKPKlZal ctrl) : base("Klucze zaliczenia")
        {
            this.ctrl = ctrl;
            // A new key starts from an empty KPSlKlZal in Dopisz mode; the editing itself happens
            // in SlKlZalDopisz.
            PrzyciskEdycji("Dopisz", 96, (s, e) => Edytuj(new KPSlKlZal(), XKP.StrukturyDanychKP.TrybPracyDopiszModyfikujEnum.Dopisz));
            PrzyciskEdycji("Zmień", 184, (s, e) =>
            {
                DataRow r = Biezacy();
                if (r != null) Edytuj(KPSlKlZal.DataRow2KPSlKlZal(r), XKP.StrukturyDanychKP.TrybPracyDopiszModyfikujEnum.Modyfikuj);
            });
        }

        /// <summary>Okno dopisania / zmiany klucza (SlKlZalDopisz).</summary>
        private void Edytuj(KPSlKlZal klucz, XKP.StrukturyDanychKP.TrybPracyDopiszModyfikujEnum tryb)
        {
            // The dialog receives this window, and it is disposed when OtworzDoEdycji returns.
            using (SlKlZalDopisz okno = new SlKlZalDopisz(this))
                okno.OtworzDoEdycji(klucz, tryb, this);
            // dopisany klucz staje się wierszem wskazanym: Zmień i Usuń działają na nim
            int zapisany = bs.Find("KodKlucza", klucz.kodKlucza);
            if (zapisany >= 0) bs.Position = zapisany;
        }
        public static SlKlZal InitSlKlZal(CtrlKPKlZal ctrl) { return new SlKlZal(ctrl); }
        public CtrlKPKlZal RefCtrl { get { return ctrl; } }

        protected override DataTable Tabela { get { return ctrl.KPSklPlDataSet.KPSlKlZal; } }
        protected override string[] Kolumny { get { return new[] { "KodKlucza", "NazwaSkr", "NrTablicyKP" }; } }
        protected override TrybPracySlownikaEnum Tryb { get { return ctrl.TrybPracySlownika; } }
        protected override bool UsunWiersz(DataRow r) { return ctrl.UsuniecieZapisu(KPSlKlZal.DataRow2KPSlKlZal(r), this); }

        /// <summary>
        /// Key dictionaries are shown unfiltered and take no period argument.
        /// </summary>
        public void WywolanieInfraMenu(IWin32Window oknoRodzica) { Pokaz("", null, oknoRodzica); }

        public KPSlKlZal Szukaj(KPSlKlZal klucz, IWin32Window oknoRodzica)
        {
            // A key passed in positions the grid on its code; null opens without a starting row.
            Pokaz("", klucz == null ? null : "KodKlucza=" + Tekst(klucz.kodKlucza), oknoRodzica);
            return wybrany == null ? null : KPSlKlZal.DataRow2KPSlKlZal(wybrany);
        }
    }

    /// <summary>Tablice limitów i wskaźników: wszystkie, same limity albo same progresywne (wg wywołania kontrolera).</summary>
    public class SlLimity : SlownikSiatkaKP, IObslugaWOkresieWywolaniaInfraMenu
    {
        private readonly CtrlKPLimity ctrl;
        private SlLimity(CtrlKPLimity ctrl) : base("Tabele limitów i wskaźników")
        {
            this.ctrl = ctrl;
            // A new header starts with number 0, empty texts, false flags and the current time.
            // The window opens as progressive only when the controller was called for progressive
            // tables.
            PrzyciskEdycji("Dopisz", 96, (s, e) => Edytuj(new KPLimityNaglowki(0, "", false, false, false, false, "", "", null, "", null, "", System.DateTime.Now),
                XKP.StrukturyDanychKP.TrybPracyDopiszModyfikujEnum.Dopisz, ctrl.TrybWywolaniaSlownika == CtrlKPLimity.TrybWywolaniaSlownikaEnum.TabeleProgresywne));
            PrzyciskEdycji("Zmień", 184, (s, e) =>
            {
                DataRow r = Biezacy();
                if (r == null) return;
                KPLimityNaglowki n = KPLimityNaglowki.DataRow2KPLimityNaglowki(r);
                // A null CzyProgresja counts as a limits table, because only the value true
                // selects the progressive form.
                Edytuj(n, XKP.StrukturyDanychKP.TrybPracyDopiszModyfikujEnum.Modyfikuj, n.czyProgresja == true);
            });
            // Both buttons open the same values window for the selected header: true gives the
            // monthly thresholds and false gives the yearly ones.
            PrzyciskEdycji("Miesięczne", 272, (s, e) => Wartosci(true));
            PrzyciskEdycji("Roczne", 360, (s, e) => Wartosci(false));
        }

        /// <summary>Okno progów miesięcznych albo rocznych wskazanej tablicy (SlLimityWartosci z macierzą KPLimityView).</summary>
        private void Wartosci(bool miesieczne)
        {
            DataRow r = Biezacy();
            if (r == null) return;
            KPLimityNaglowki n = KPLimityNaglowki.DataRow2KPLimityNaglowki(r);
            // A null progression flag is set to false before the values window receives the
            // header.
            if (!n.czyProgresja.HasValue) n.czyProgresja = false;
            using (SlLimityWartosci okno = new SlLimityWartosci(ctrl))
            {
                if (miesieczne) okno.OtworzOknoLimityMC(this, n);
                else okno.OtworzOknoLimityROK(this, n);
            }
        }

        /// <summary>Okno dopisania / zmiany nagłówka tablicy (SlLimityDopisz), limitów albo progresywnej.</summary>
        private void Edytuj(KPLimityNaglowki n, XKP.StrukturyDanychKP.TrybPracyDopiszModyfikujEnum tryb, bool progresywna)
        {
            // The table class handed to the dialog follows the progresywna argument, not the
            // header's own flag.
            using (SlLimityDopisz okno = new SlLimityDopisz(this))
                okno.OtworzDoEdycji(n, tryb, progresywna ? CtrlKPLimity.KlasaTabeliEnum.TabelaProgresywna : CtrlKPLimity.KlasaTabeliEnum.TabelaLimitow, this);
            // dopisana tablica (numer nadany przy zapisie) staje się wierszem wskazanym: Miesięczne, Roczne, Zmień i Usuń działają na niej
            for (int i = 0; i < bs.Count; i++) if (Equals(System.Convert.ToInt32(((DataRowView)bs[i]).Row["NrTablicyKP"]), n.nrTablicyKP)) bs.Position = i;
        }
        public static SlLimity InitSlLimityNaglowki(CtrlKPLimity ctrl) { return new SlLimity(ctrl); }
        public CtrlKPLimity RefCtrl { get { return ctrl; } }

        protected override DataTable Tabela { get { return ctrl.KPSlLimityDataSet.KPLimityNaglowki; } }
        protected override string[] Kolumny { get { return new[] { "NrTablicyKP", "NazwaSkr", "CzyProgresja", "Opis255" }; } }
        protected override TrybPracySlownikaEnum Tryb { get { return ctrl.TrybPracySlownika; } }
        protected override bool UsunWiersz(DataRow r) { return ctrl.UsuniecieZapisu(KPLimityNaglowki.DataRow2KPLimityNaglowki(r), this); }

        /// <summary>
        /// Chooses the row filter from the controller's calling mode. Limits tables include rows
        /// whose CzyProgresja is NULL, and any other mode shows every table.
        /// </summary>
        private string Filtr()
        {
            switch (ctrl.TrybWywolaniaSlownika)
            {
                case CtrlKPLimity.TrybWywolaniaSlownikaEnum.TabeleLimitow: return "CzyProgresja IS NULL OR CzyProgresja=false";
                case CtrlKPLimity.TrybWywolaniaSlownikaEnum.TabeleProgresywne: return "CzyProgresja=true";
                default: return "";
            }
        }

        public void WywolanieInfraMenu(int okresObrachunkowy, IWin32Window oknoRodzica) { Pokaz(Filtr(), null, oknoRodzica); }

        public KPLimityNaglowki Szukaj(KPLimityNaglowki naglowek, IWin32Window oknoRodzica)
        {
            // The grid is positioned only when the header carries a number. For example, number 5
            // gives "NrTablicyKP=5". A null header, or one without a number, opens with no
            // starting row.
            Pokaz(Filtr(), naglowek == null || !naglowek.nrTablicyKP.HasValue ? null : "NrTablicyKP=" + naglowek.nrTablicyKP.Value, oknoRodzica);
            return wybrany == null ? null : KPLimityNaglowki.DataRow2KPLimityNaglowki(wybrany);
        }
    }
}
