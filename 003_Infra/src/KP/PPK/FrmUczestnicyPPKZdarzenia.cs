// Okna zdarzeń uczestnika PPK, które otwiera FrmUczestnicyPPK (brakowały w części): rejestracja,
// zmiana deklaracji, zmiana danych kontaktowych, rezygnacja i wznowienie wpłat. Każde dostaje wpis
// KPKOP_PPK (nowy - kopia ostatniego wpisu osoby z datą dzisiejszą, albo wpis do poprawy), pokazuje
// pola swojego zdarzenia i po OK oddaje wpis przed zmianą (DaneWprowadzonePoczatkowe) i po zmianie
// (DaneWprowadzone); zapis robi wywołujący przez CntrlPPK.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.KP.PPK
{
    /// <summary>Wspólna część okien zdarzeń PPK: pola wpisu w kolejności dodania, przyciski OK i Anuluj.</summary>
    public class FrmUczestnicyPPKZdarzenie : Form
    {
        protected readonly Uprawnienia upr;
        protected readonly CntrlPPK cntrl;
        protected readonly bool nowy;
        private readonly TableLayoutPanel pola = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
        private readonly List<Action> zapisy = new List<Action>();

        /// <summary>Wpis sprzed zmiany (kopia wpisu przekazanego do okna).</summary>
        public KPKOP_PPK DaneWprowadzonePoczatkowe { get; private set; }
        /// <summary>Wpis po zmianie; przy nowym zdarzeniu - z kodem zdarzenia okna, niezgłoszony.</summary>
        public KPKOP_PPK DaneWprowadzone { get; private set; }

        protected FrmUczestnicyPPKZdarzenie(Uprawnienia upr, CntrlPPK cntrl, KPKOP_PPK wpis, bool nowy, string zdarzenie, string tytul)
        {
            this.upr = upr;
            this.cntrl = cntrl;
            this.nowy = nowy;
            DaneWprowadzonePoczatkowe = (KPKOP_PPK)wpis.Clone();
            DaneWprowadzone = (KPKOP_PPK)wpis.Clone();
            if (nowy)
            {
                DaneWprowadzone.zdarzenie = zdarzenie;
                DaneWprowadzone.zgloszono = false;
                DaneWprowadzone.nrEksportu = null;
                DaneWprowadzone.dataEksportu = null;
                DaneWprowadzone.aktywny = true;
            }
            Text = tytul + " - nr ewid. " + wpis.nrEwid;
            Width = 460;
            Height = 360;
            StartPosition = FormStartPosition.CenterParent;
            pola.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 190));
            pola.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button anuluj = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Name = "btnOK", Text = "OK" };
            ok.Click += (s, e) => Zatwierdz();
            przyciski.Controls.Add(anuluj);
            przyciski.Controls.Add(ok);
            Controls.Add(pola);
            Controls.Add(przyciski);
            AcceptButton = ok;
            CancelButton = anuluj;
        }

        private void Dodaj(string opis, Control c, Action zapis)
        {
            pola.Controls.Add(new Label { Text = opis, AutoSize = true, Anchor = AnchorStyles.Left });
            c.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            pola.Controls.Add(c);
            zapisy.Add(zapis);
        }

        protected void PoleData(string nazwa, string opis, DateTime? wartosc, bool wymagane, Action<DateTime?> zapis)
        {
            DateTimePicker d = new DateTimePicker { Name = nazwa, Format = DateTimePickerFormat.Short, ShowCheckBox = !wymagane };
            d.Value = wartosc ?? DateTime.Today;
            d.Checked = wymagane || wartosc != null;
            Dodaj(opis, d, () => zapis(d.Checked ? d.Value.Date : (DateTime?)null));
        }

        protected void PoleProcent(string nazwa, string opis, decimal? wartosc, Action<decimal?> zapis)
        {
            NumericUpDown n = new NumericUpDown { Name = nazwa, DecimalPlaces = 2, Minimum = 0, Maximum = 100, Increment = 0.5m, Value = wartosc ?? 0 };
            Dodaj(opis, n, () => zapis(n.Value));
        }

        protected void PoleTak(string nazwa, string opis, bool? wartosc, Action<bool?> zapis)
        {
            CheckBox c = new CheckBox { Name = nazwa, Checked = wartosc == true };
            Dodaj(opis, c, () => zapis(c.Checked));
        }

        protected void PoleTekst(string nazwa, string opis, string wartosc, Action<string> zapis)
        {
            TextBox t = new TextBox { Name = nazwa, Text = wartosc ?? "" };
            Dodaj(opis, t, () => zapis(string.IsNullOrWhiteSpace(t.Text) ? null : t.Text.Trim()));
        }

        /// <summary>Przepisuje pola do DaneWprowadzone i zamyka okno z OK.</summary>
        private void Zatwierdz()
        {
            foreach (Action a in zapisy)
                a();
            DaneWprowadzone.oper = upr?.Login;
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>Rejestracja uczestnika (zdarzenie REJESTRACJA): przystąpienie, pierwsza wpłata, wpłaty dodatkowe, kontakt.</summary>
    public class FrmUczestnicyPPKRejestracja : FrmUczestnicyPPKZdarzenie
    {
        public FrmUczestnicyPPKRejestracja(Uprawnienia upr, CntrlPPK cntrl, KPKOP_PPK wpis, bool nowy)
            : base(upr, cntrl, wpis, nowy, "REJESTRACJA", "Rejestracja uczestnika PPK")
        {
            KPKOP_PPK d = DaneWprowadzone;
            if (nowy && d.data1Naliczenia == null)
                d.data1Naliczenia = cntrl.DajDomyslnaDate1Wplaty(d.dataPrzystapieniaZmiany ?? DateTime.Today, true);
            PoleData("dtpDataPrzystapienia", "Data przystąpienia", d.dataPrzystapieniaZmiany, true, v => d.dataPrzystapieniaZmiany = v);
            PoleData("dtpData1Wplaty", "Data pierwszej wpłaty", d.data1Naliczenia, false, v => d.data1Naliczenia = v);
            PoleTak("chkIndywWplata", "Wpłata indywidualna", d.czyIndywWplata, v => d.czyIndywWplata = v);
            PoleProcent("nudIndywProcent", "Wpłata podstawowa uczestnika %", d.indywWplataProcent, v => d.indywWplataProcent = v);
            PoleProcent("nudIndywDodatProcent", "Wpłata dodatkowa uczestnika %", d.indywWplataDodatProcent, v => d.indywWplataDodatProcent = v);
            PoleProcent("nudFirmaDodProcent", "Wpłata dodatkowa pracodawcy %", d.firmaDodProcent, v => d.firmaDodProcent = v);
            PoleTekst("tbxFirmaDodProcOpis", "Opis wpłaty pracodawcy", d.firmaDodProcOpis, v => d.firmaDodProcOpis = v);
            PoleTekst("tbxTelefon", "Telefon", d.kontaktTelefon, v => d.kontaktTelefon = v);
            PoleTekst("tbxEMail", "E-mail", d.kontaktEMail, v => d.kontaktEMail = v);
        }
    }

    /// <summary>Zmiana deklaracji wpłat (zdarzenie ZMIANA).</summary>
    public class FrmUczestnicyPPKZmianaDeklaracji : FrmUczestnicyPPKZdarzenie
    {
        public FrmUczestnicyPPKZmianaDeklaracji(Uprawnienia upr, CntrlPPK cntrl, KPKOP_PPK wpis, bool nowy)
            : base(upr, cntrl, wpis, nowy, "ZMIANA", "Zmiana deklaracji PPK")
        {
            KPKOP_PPK d = DaneWprowadzone;
            if (nowy)
                d.data1Naliczenia = cntrl.DajDomyslnaDate1Wplaty(d.dataPrzystapieniaZmiany ?? DateTime.Today, false);
            PoleData("dtpDataZmiany", "Data zmiany", d.dataPrzystapieniaZmiany, true, v => d.dataPrzystapieniaZmiany = v);
            PoleData("dtpData1Wplaty", "Obowiązuje od wpłaty", d.data1Naliczenia, false, v => d.data1Naliczenia = v);
            PoleTak("chkIndywWplata", "Wpłata indywidualna", d.czyIndywWplata, v => d.czyIndywWplata = v);
            PoleProcent("nudIndywProcent", "Wpłata podstawowa uczestnika %", d.indywWplataProcent, v => d.indywWplataProcent = v);
            PoleProcent("nudIndywDodatProcent", "Wpłata dodatkowa uczestnika %", d.indywWplataDodatProcent, v => d.indywWplataDodatProcent = v);
            PoleProcent("nudFirmaDodProcent", "Wpłata dodatkowa pracodawcy %", d.firmaDodProcent, v => d.firmaDodProcent = v);
            PoleTekst("tbxFirmaDodProcOpis", "Opis wpłaty pracodawcy", d.firmaDodProcOpis, v => d.firmaDodProcOpis = v);
        }
    }

    /// <summary>Zmiana danych kontaktowych (zdarzenie ZMIANAKONTAKTU).</summary>
    public class FrmUczestnicyPPKZmianaKontaktu : FrmUczestnicyPPKZdarzenie
    {
        public FrmUczestnicyPPKZmianaKontaktu(Uprawnienia upr, CntrlPPK cntrl, KPKOP_PPK wpis, bool nowy)
            : base(upr, cntrl, wpis, nowy, "ZMIANAKONTAKTU", "Zmiana danych kontaktowych PPK")
        {
            KPKOP_PPK d = DaneWprowadzone;
            PoleData("dtpDataZmiany", "Data zmiany", d.dataPrzystapieniaZmiany, true, v => d.dataPrzystapieniaZmiany = v);
            PoleTekst("tbxTelefon", "Telefon", d.kontaktTelefon, v => d.kontaktTelefon = v);
            PoleTekst("tbxEMail", "E-mail", d.kontaktEMail, v => d.kontaktEMail = v);
        }
    }

    /// <summary>Rezygnacja z wpłat (zdarzenie REZYGNACJA) z datą automatycznego wznowienia.</summary>
    public class FrmUczestnicyPPKRezygnacja : FrmUczestnicyPPKZdarzenie
    {
        public FrmUczestnicyPPKRezygnacja(Uprawnienia upr, CntrlPPK cntrl, KPKOP_PPK wpis, bool nowy)
            : base(upr, cntrl, wpis, nowy, "REZYGNACJA", "Rezygnacja z wpłat do PPK")
        {
            KPKOP_PPK d = DaneWprowadzone;
            if (nowy)
                d.dataAutoWznowienia = cntrl.DajDomyslnaDateWznowienia(d.dataPrzystapieniaZmiany ?? DateTime.Today);
            PoleData("dtpDataRezygnacji", "Data rezygnacji", d.dataPrzystapieniaZmiany, true, v => d.dataPrzystapieniaZmiany = v);
            PoleData("dtpDataAutoWznowienia", "Data automatycznego wznowienia", d.dataAutoWznowienia, false, v => d.dataAutoWznowienia = v);
        }
    }

    /// <summary>Wznowienie wpłat (zdarzenie WZNOWIENIE) z datą pierwszej wpłaty.</summary>
    public class FrmUczestnicyPPKWznowienie : FrmUczestnicyPPKZdarzenie
    {
        public FrmUczestnicyPPKWznowienie(Uprawnienia upr, CntrlPPK cntrl, KPKOP_PPK wpis, bool nowy)
            : base(upr, cntrl, wpis, nowy, "WZNOWIENIE", "Wznowienie wpłat do PPK")
        {
            KPKOP_PPK d = DaneWprowadzone;
            if (nowy)
            {
                d.data1Naliczenia = cntrl.DajDomyslnaDate1Wplaty(d.dataPrzystapieniaZmiany ?? DateTime.Today, false);
                d.dataAutoWznowienia = null;
            }
            PoleData("dtpDataWznowienia", "Data wznowienia", d.dataPrzystapieniaZmiany, true, v => d.dataPrzystapieniaZmiany = v);
            PoleData("dtpData1Wplaty", "Data pierwszej wpłaty", d.data1Naliczenia, false, v => d.data1Naliczenia = v);
        }
    }
}
