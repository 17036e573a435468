// Okna kartoteki osobowej, które brakowały w częściach: dane personalne (XKOPEWOS_PERSONAL), sprawy osobiste
// (FrmXKOPEWOS_OSOBISTE), kontakty (FrmXKOPEWOS_KONTAKT z kontrolką UcXKOPEWOS_KONTAKT), dopisanie i zmiana konta
// bankowego (XKOPEWOS_KONTAB_Dopisz), nowa osoba (KPEWOS_N), początek zakresu numerów pustego rejestru
// (XKOPEWOS_ZakresOd), kasowanie (FrmXKOPEWOS_USUN) i zmiana (FrmXKOPEWOS_ZNE) numeru ewidencyjnego osoby. Okna danych osoby pokazują jej dane i zmieniają je w oknie edycji pól (FrmXKOPEWOSEdycja).
using System;
using System.Text;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra.XKP.XKOPEWOS
{
    /// <summary>Okno danych jednej osoby: opis danych w polu tekstowym i przycisk Zmień.</summary>
    public abstract class FrmXKOPEWOSDaneOsoby : OknoWybranaOsobaXKOP
    {
        protected readonly TextBox txtDane = new TextBox { Name = "txtDane", Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };
        protected readonly Button btnZmien = new Button { Name = "btnZmien", Text = "Zmień", Dock = DockStyle.Bottom };
        protected readonly CtrlOknoWybranaOsobaXKOP ctrlZakladki;

        protected FrmXKOPEWOSDaneOsoby(CtrlOknoWybranaOsobaXKOP ctrl, string tytul) : base(ctrl)
        {
            // Keeps the same controller that was passed to the base class, so the data set can be
            // reloaded through it before the description is rebuilt.
            ctrlZakladki = ctrl;
            Text = tytul;
            // The Fill text box is added before the Bottom button. WinForms docks the later-added
            // button first, and the text box fills the rest of the panel.
            panelFormularz.Controls.Add(txtDane);
            panelFormularz.Controls.Add(btnZmien);
            btnZmien.Click += delegate
            {
                // The reload runs only after Zmien returns, so the text shows the saved values. If
                // Zmien throws, the reload is skipped and the error dialog appears. The permission
                // exception is caught before the general one so it gets its own message.
                try { Zmien(); WczytanieDanychWybranejOsoby(); }
                catch (BrakUprawnienException) { OknaDialogowe.BrakUprawnieniaDoFunkcji(); }
                catch (Exception ex) { OknaDialogowe.ErrorSzablon(Text, "Zmiana danych", this, ex); }
            };
        }

        public override void WczytanieDanychWybranejOsoby()
        {
            // The base call runs first. If no person is selected afterwards, the description and
            // data set are left as they were.
            base.WczytanieDanychWybranejOsoby();
            if (WybranaOsoba == null) return;
            // The controller's data set is refreshed before OpisDanych runs, because descriptions
            // such as the document list in XKOPEWOS_PERSONAL read from it.
            ctrlZakladki.WczytanieDanychWybranejOsobyDataSet();
            txtDane.Text = OpisDanych();
            // Clears the selection and puts the caret at the start, so the box shows the top of
            // the text rather than the whole text highlighted.
            txtDane.Select(0, 0);
        }

        public override void OtworzOknoDoEdycji(Form oknowywolujace)
        {
            // Re-enabled on every open because OtworzOknoDoPrzegladania disables it on this same
            // window instance.
            btnZmien.Enabled = true;
            WczytanieDanychWybranejOsoby();
            // A window already on screen is only brought to the front; otherwise it is shown with
            // the calling window as owner.
            if (Visible) Activate(); else Show(oknowywolujace);
        }

        /// <summary>Opis pól obiektu: "etykieta: wartość" w wierszach (nazwa pola i etykieta na przemian).</summary>
        protected static string Opis(object obiekt, params string[] polaIEtykiety)
        {
            // A missing object, such as a person with no KPKOP record, gives an empty description
            // instead of failing.
            if (obiekt == null) return "";
            StringBuilder sb = new StringBuilder();
            // Reads the array as (field, label) pairs, and a trailing odd element is ignored. For
            // a length of 5, i takes 0 and 2, and index 4 is skipped because 5 < 5 is false.
            for (int i = 0; i + 1 < polaIEtykiety.Length; i += 2)
            {
                // The field is found by reflection on its exact, case-sensitive name, so entries
                // such as "pESEL" must match the public field names of the object's class.
                object w = obiekt.GetType().GetField(polaIEtykiety[i]).GetValue(obiekt);
                // DateTime.MinValue is treated as "no date" and shown empty, while other dates use
                // the current culture's short format. Any other value goes through
                // Convert.ToString, which turns null into an empty string. The CRLF ending is what
                // makes the multiline TextBox break lines.
                sb.Append(polaIEtykiety[i + 1]).Append(": ").Append(w is DateTime ? ((DateTime)w == DateTime.MinValue ? "" : ((DateTime)w).ToShortDateString()) : Convert.ToString(w)).Append("\r\n");
            }
            return sb.ToString();
        }

        protected abstract string OpisDanych();
        protected abstract void Zmien();
    }

    /// <summary>Dane personalne osoby (XKOP, z danymi kadrowymi KPKOP osoby rejestru osób KP).</summary>
    public class XKOPEWOS_PERSONAL : FrmXKOPEWOSDaneOsoby
    {
        /// <summary>
        /// The same pairs drive both the description and the edit dialog, so every field shown can
        /// also be edited, under the same label.
        /// </summary>
        private static readonly string[] Pola = { "nazwisko", "Nazwisko", "imie1", "Imię", "imie2", "Drugie imię", "pESEL", "PESEL", "nIP", "NIP",
            "plec", "Płeć", "dataUrodz", "Data urodzenia", "nrAkt", "Nr akt", "adStKod", "Kod pocztowy", "adStUlica", "Ulica", "adStNrDomu", "Nr domu", "adStNrMiesz", "Nr mieszkania" };
        private readonly ICtrlXKOPEWOS_PERSONAL ctrl;

        private readonly Button btnDokument = new Button { Name = "btnDokument", Text = "Dopisz dokument tożsamości", Dock = DockStyle.Bottom };
        private readonly ComboBox cmbDokumenty = new ComboBox { Name = "cmbDokumenty", Dock = DockStyle.Bottom, DropDownStyle = ComboBoxStyle.DropDownList, FormattingEnabled = true };
        private readonly Button btnZmienDokument = new Button { Name = "btnZmienDokument", Text = "Zmień dokument tożsamości", Dock = DockStyle.Bottom };
        private readonly Button btnUsunDokument = new Button { Name = "btnUsunDokument", Text = "Usuń dokument tożsamości", Dock = DockStyle.Bottom };

        /// <summary>
        /// The interface is cast to CtrlOknoWybranaOsobaXKOP for the base class, so an
        /// implementation that is not that class makes this constructor throw InvalidCastException.
        /// </summary>
        public XKOPEWOS_PERSONAL(ICtrlXKOPEWOS_PERSONAL ctrl) : base((CtrlOknoWybranaOsobaXKOP)ctrl, "Kartoteka osobowa: DANE PERSONALNE")
        {
            this.ctrl = ctrl;
            panelFormularz.Controls.Add(btnDokument);
            btnDokument.Click += delegate
            {
                // A fresh CtrlXKOPDokId is built for each click from the person's XKop and the
                // operator's rights. The reload then rebuilds both the text and the document list.
                try { new CtrlXKOPDokId(ctrl.XKop, ctrl.CtrlXKOPEWOS.UprawnieniaOperatora).Dopisz(this); WczytanieDanychWybranejOsoby(); }
                catch (BrakUprawnienException) { OknaDialogowe.BrakUprawnieniaDoFunkcji(); }
                catch (Exception ex) { OknaDialogowe.ErrorSzablon(Text, "Dokument tożsamości", this, ex); }
            };
            // Zmiana i usunięcie dokumentu wybranego z listy (CtrlXKOPDokId.Modyfikuj, Usun).
            panelFormularz.Controls.Add(cmbDokumenty);
            panelFormularz.Controls.Add(btnZmienDokument);
            panelFormularz.Controls.Add(btnUsunDokument);
            // The list displays type and number. The cast holds because OpisDanych is the only
            // place items are added, and it adds only XKOPDokId objects.
            cmbDokumenty.Format += (s, e) => { var d = (Infra.XInfra.XKP.Dziedzinowa.XKOPDokId)e.ListItem; e.Value = d.typDokum + " " + d.nrDokum; };
            // Change and delete both go through Dokument, which handles an empty selection, the
            // reload and both kinds of error.
            btnZmienDokument.Click += delegate { Dokument(d => new CtrlXKOPDokId(ctrl.XKop, ctrl.CtrlXKOPEWOS.UprawnieniaOperatora).Modyfikuj(d, this)); };
            btnUsunDokument.Click += delegate { Dokument(d => new CtrlXKOPDokId(ctrl.XKop, ctrl.CtrlXKOPEWOS.UprawnieniaOperatora).Usun(d)); };
        }

        private void Dokument(Action<Infra.XInfra.XKP.Dziedzinowa.XKOPDokId> akcja)
        {
            // With an empty list, or nothing selected, the click does nothing and shows no
            // message.
            if (cmbDokumenty.SelectedItem == null) return;
            try { akcja((Infra.XInfra.XKP.Dziedzinowa.XKOPDokId)cmbDokumenty.SelectedItem); WczytanieDanychWybranejOsoby(); }
            catch (BrakUprawnienException) { OknaDialogowe.BrakUprawnieniaDoFunkcji(); }
            catch (Exception ex) { OknaDialogowe.ErrorSzablon(Text, "Dokument tożsamości", this, ex); }
        }

        /// <summary>Okno bez zmiany danych.</summary>
        public void OtworzOknoDoPrzegladania(Form oknowywolujace)
        {
            // The order matters: OtworzOknoDoEdycji enables the button, so it must be disabled
            // afterwards.
            OtworzOknoDoEdycji(oknowywolujace);
            btnZmien.Enabled = false;
        }

        /// <summary>Dane osoby i jej dokumenty tożsamości (typ, numer).</summary>
        protected override string OpisDanych()
        {
            StringBuilder sb = new StringBuilder(Opis(ctrl.XKop, Pola));
            // The "Dokument:" lines come from dsDokId only when the controller is the concrete
            // CtrlXKOPEWOS_PERSONAL. The combo below is filled from the database in every case.
            if (ctrl is CtrlXKOPEWOS_PERSONAL)
                foreach (System.Data.DataRow r in ((CtrlXKOPEWOS_PERSONAL)ctrl).dsDokId.XKOPDokId.Rows)
                    sb.Append("Dokument: ").Append(r["TypDokum"]).Append(" ").Append(r["NrDokum"]).Append("\r\n");
            // The list is rebuilt from the database on each description. Selection is reset to the
            // first document, so the earlier choice is lost after every change.
            cmbDokumenty.Items.Clear();
            foreach (System.Data.DataRow r in Infra.XInfra.XKP.Dziedzinowa.XKOPDokId.DajWszystkoNrEwid(WybranaOsoba.NrEwid, WybranaOsoba.SymbolXNagObEw).Rows)
                cmbDokumenty.Items.Add(Infra.XInfra.XKP.Dziedzinowa.XKOPDokId.DataRow2XKOPDokId(r));
            if (cmbDokumenty.Items.Count > 0) cmbDokumenty.SelectedIndex = 0;
            return sb.ToString();
        }

        protected override void Zmien()
        {
            // With no XKop loaded there is nothing to edit, and the click is ignored.
            if (ctrl.XKop == null) return;
            if (FrmXKOPEWOSEdycja.EdytujObiekt(ctrl.CtrlXKOPEWOS.UprawnieniaOperatora, ctrl.XKop, Text, this, Pola) != DialogResult.OK) return;
            // The short name is recomputed from the edited fields before saving, so it follows any
            // change of surname or first names.
            ctrl.XKop.nazwaSkr = ctrl.XKop.DajNazweSkr();
            // If saving fails, the warning is shown and the data set is not updated, although
            // ctrl.XKop already holds the edited values.
            if (!ctrl.ZapisanieDanychDoBazy()) { OknaDialogowe.WarningSzablon("Nie zapisano danych osoby."); return; }
            ctrl.ZapamietanieDanychDataSet();
        }
    }

    /// <summary>Sprawy osobiste osoby (dane kadrowe KPKOP).</summary>
    public class FrmXKOPEWOS_OSOBISTE : FrmXKOPEWOSDaneOsoby
    {
        private static readonly string[] Pola = { "imieOjca", "Imię ojca", "imieMatki", "Imię matki", "nazRodowe", "Nazwisko rodowe", "nazRodMatki", "Nazwisko rodowe matki",
            "miejsceUrodz", "Miejsce urodzenia", "stanCyw", "Stan cywilny", "narodowosc", "Narodowość", "obywKraj", "Obywatelstwo" };
        private readonly CtrlXKOPEWOS_OSOBISTE ctrl;

        public FrmXKOPEWOS_OSOBISTE(CtrlXKOPEWOS_OSOBISTE ctrl) : base(ctrl, "Kartoteka osobowa: SPRAWY OSOBISTE") { this.ctrl = ctrl; }

        /// <summary>
        /// The KPKOP record is read afresh, by register symbol and NrEwid, on every description.
        /// </summary>
        protected override string OpisDanych() { return Opis(KPKOP.DajObiekt(ctrl.CntrlXKOPEWOS.SymbolXNagObEw, WybranaOsoba.NrEwid), Pola); }

        protected override void Zmien()
        {
            // The record is fetched again rather than reusing the one described. If it is missing
            // or the dialog is cancelled, ctrl.Modyfikuj is not called.
            KPKOP k = KPKOP.DajObiekt(ctrl.CntrlXKOPEWOS.SymbolXNagObEw, WybranaOsoba.NrEwid);
            if (k != null && FrmXKOPEWOSEdycja.EdytujObiekt(ctrl.CntrlXKOPEWOS.UprawnieniaOperatora, k, Text, this, Pola) == DialogResult.OK)
                ctrl.Modyfikuj(k);
        }
    }

    /// <summary>Kontakty (media) osoby.</summary>
    public class FrmXKOPEWOS_KONTAKT : OknoWybranaOsobaXKOP
    {
        private readonly CtrlXKOPEWOS_KONTAKT ctrl;
        private readonly UcXKOPEWOS_KONTAKT ucKontakty = new UcXKOPEWOS_KONTAKT { Name = "ucKontakty", Dock = DockStyle.Fill };

        public FrmXKOPEWOS_KONTAKT(CtrlXKOPEWOS_KONTAKT ctrl) : base(ctrl)
        {
            this.ctrl = ctrl;
            Text = "Kartoteka osobowa: KONTAKTY";
            panelFormularz.Controls.Add(ucKontakty);
            // The user control is initialised once, with the main register controller and this
            // window's contacts controller.
            ucKontakty.InicjalizujKontrolke(ctrl.CntrlXKOPEWOS, ctrl);
        }

        public override void WczytanieDanychWybranejOsoby()
        {
            base.WczytanieDanychWybranejOsoby();
            if (WybranaOsoba == null) return;
            ctrl.WczytanieDanychWybranejOsobyDataSet();
            // The control is given the key (register symbol, NrEwid) of the person selected after
            // the reload.
            ucKontakty.PokazDaneOsoby(new KluczXKOP(WybranaOsoba.SymbolXNagObEw, WybranaOsoba.NrEwid));
        }

        public override void OtworzOknoDoEdycji(Form oknowywolujace)
        {
            // This window has no Zmień button, so opening only reloads and shows.
            WczytanieDanychWybranejOsoby();
            if (Visible) Activate(); else Show(oknowywolujace);
        }
    }

    /// <summary>Dopisanie lub zmiana konta bankowego osoby.</summary>
    public class XKOPEWOS_KONTAB_Dopisz
    {
        private static readonly string[] Pola = { "rachunek", "Rachunek", "nrBanku", "Nr banku", "nazwaRach", "Nazwa rachunku", "odDnia", "Od dnia", "doDnia", "Do dnia",
            "syWaluty", "Waluta", "syKraj", "Kraj", "priorytet", "Priorytet", "zLStKwota", "Zlecenie stałe - kwota", "zlStProc", "Zlecenie stałe - procent", "kodSklad", "Składnik płacowy" };

        /// <summary>Okno konta (nowe konto, gdy xkopbank null); po OK zapis do bazy i do zbioru kartoteki.</summary>
        public void OtworzOknoDoEdycji(Form oknowywolujace, ICtrlXKOPEWOS_KONTAB ctrl, XKOPBank xkopbank)
        {
            // A new account takes the person's NrEwid and sySlow, an empty third argument and a
            // start date of today.
            XKOPBank konto = xkopbank ?? new XKOPBank(ctrl.XKop.nrEwid, ctrl.XKop.sySlow, "") { odDnia = DateTime.Today };
            // Keeps the account number from before editing; it is null for a new account. For
            // example, if account "A" is renamed to "B", the save and data set update still look
            // up "A". For a new account the edited number is used.
            string rachunekPocz = xkopbank == null ? null : xkopbank.rachunek;
            // Defaults apply only to null. An empty string typed earlier is kept as it is.
            if (konto.syWaluty == null) konto.syWaluty = "PLN";
            if (konto.syKraj == null) konto.syKraj = "PL";
            if (FrmXKOPEWOSEdycja.EdytujObiekt(ctrl.CtrlXKOPEWOS.UprawnieniaOperatora, konto, "Konto bankowe", oknowywolujace, Pola) != DialogResult.OK) return;
            // No pay component typed: the account takes the cash payment (the transfer reads KodSklad NULL so).
            if (konto.kodSklad != null && konto.kodSklad.Trim().Length == 0) konto.kodSklad = null;
            // The edited account is put on the controller before saving, because the save call
            // receives only the account number as a key.
            ctrl.XKopBank = konto;
            if (!ctrl.ZapisanieDanychDoBazy(rachunekPocz ?? konto.rachunek)) { OknaDialogowe.WarningSzablon("Nie zapisano konta bankowego."); return; }
            ctrl.ZapamietanieDanychDataSet(rachunekPocz ?? konto.rachunek);
            // Priorities are renumbered only after the database and data set hold the saved
            // account.
            ctrl.PrzenumerPriorytetXKOPEWOSDataSet(konto);
        }
    }

    /// <summary>Nowa osoba kartoteki: dane osoby o przydzielonym numerze; po OK osoba zapisana i dopisana do wyboru osób.</summary>
    public class KPEWOS_N
    {
        private readonly CtrlXKOPEWOS ctrl;
        private readonly XKOP xkop;

        public KPEWOS_N(CtrlXKOPEWOS ctrl, XKOP xkop) { this.ctrl = ctrl; this.xkop = xkop; }

        /// <summary>Zapisana osoba; anulowanie lub błąd zapisu - null.</summary>
        public XKOP OtworzOknoDoEdycji(Form oknowywolujace)
        {
            // A blank or null status is set to "P" before the dialog, so the dialog opens with
            // that value.
            if (xkop.status == null || xkop.status.Trim().Length == 0) xkop.status = "P";
            if (FrmXKOPEWOSEdycja.EdytujObiekt(ctrl.UprawnieniaOperatora, xkop, "Nowa osoba - nr ewidencyjny " + xkop.nrEwid, oknowywolujace,
                "nazwisko", "Nazwisko", "imie1", "Imię", "imie2", "Drugie imię", "pESEL", "PESEL", "plec", "Płeć", "dataUrodz", "Data urodzenia", "status", "Status") != DialogResult.OK)
                return null;
            xkop.nazwaSkr = xkop.DajNazweSkr();
            // Saves the person. A failure shows a warning and returns null, the same result as a
            // cancel, and the two selection data sets are left untouched.
            if (!ctrl.InicjowanieNrEwid_XKOP_KPKOP(xkop)) { OknaDialogowe.WarningSzablon("Nie zapisano nowej osoby."); return null; }
            // Both data sets are updated only after a successful save, so the new person appears
            // in the person selection and in the register.
            ctrl.AktualizujWyborOsobDataSet(xkop);
            ctrl.AktualizujEWOSDataSet(xkop);
            return xkop;
        }
    }

    /// <summary>Początek i koniec zakresu numerów ewidencyjnych pustego rejestru; po OK nagłówek zaakceptowany.</summary>
    public class XKOPEWOS_ZakresOd
    {
        private readonly CtrlXKOPEWOS ctrl;

        public XKOPEWOS_ZakresOd(CtrlXKOPEWOS ctrl) { this.ctrl = ctrl; }

        /// <summary>Zapisany nagłówek rejestru; anulowanie - null.</summary>
        public XNagObEw PokazOkno(Form oknowywolujace)
        {
            XNagObEw nag = ctrl.XKPNagObEw;
            // The range is edited on a separate object, so cancelling leaves the header unchanged.
            Zakres z = new Zakres { zakresOd = nag.ZakresOd, zakresDo = nag.ZakresDo };
            if (FrmXKOPEWOSEdycja.EdytujObiekt(ctrl.UprawnieniaOperatora, z, "Zakres numerów ewidencyjnych: " + nag.sySlow, oknowywolujace,
                "zakresOd", "Numer od", "zakresDo", "Numer do") != DialogResult.OK)
                return null;
            // The header is accepted together with the new range, and Update then writes it.
            nag.ZakresOd = z.zakresOd; nag.ZakresDo = z.zakresDo; nag.akceptacja = true;
            nag.Update();
            return nag;
        }

        /// <summary>
        /// Public fields named as in the field list passed to the editor.
        /// </summary>
        private class Zakres { public string zakresOd = ""; public string zakresDo = ""; }
    }

    /// <summary>Numer ewidencyjny (i nowy numer) osoby wpisywany w oknach kasowania i zmiany numeru.</summary>
    internal class NumeryEwid { public int nrEwid = 0; public int nowyNrEwid = 0; }

    /// <summary>Kasowanie numeru ewidencyjnego: osoba i jej wiersze we wszystkich tabelach (CtrlKPEWOS.UsunOsobe).</summary>
    public class FrmXKOPEWOS_USUN : FrmXKOPEWOSEdycja
    {
        private readonly Infra.KP.Kadry.KPEWOS.CtrlKPEWOS ctrl;
        /// <summary>
        /// The controller is kept for UsunOsobe.
        /// </summary>
        public FrmXKOPEWOS_USUN(Uprawnienia upr, Infra.KP.Kadry.KPEWOS.CtrlKPEWOS ctrl) : base(upr) { this.ctrl = ctrl; }

        /// <summary>
        /// "new" hides Form.ShowDialog. A call through a Form-typed reference runs the base dialog
        /// instead of this sequence.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            NumeryEwid n = new NumeryEwid();
            // The number starts at 0. Only an OK from the editor continues.
            if (Edytuj(n, "Kasowanie numeru ewidencyjnego", null, "nrEwid", "Numer ewidencyjny") != DialogResult.OK) return DialogResult.Cancel;
            // A number with no person in the XKPConst register gives a warning and Cancel.
            if (XKOP.DajObiekt(XKPConst.SymbolXNagObEw, n.nrEwid) == null) { OknaDialogowe.WarningSzablon("Brak osoby o numerze " + n.nrEwid + "."); return DialogResult.Cancel; }
            if (OknaDialogowe.QuestionSzablon("Usunąć osobę " + XKOP.DajStringNazwiskoImiona(XKPConst.SymbolXNagObEw, n.nrEwid) + " i wszystkie jej dane?") != DialogResult.Yes) return DialogResult.Cancel;
            // Exceptions from the delete propagate to the caller, and DialogResult.OK is returned
            // only after it completes.
            ctrl.UsunOsobe(n.nrEwid);
            return DialogResult.OK;
        }
    }

    /// <summary>Zmiana numeru ewidencyjnego osoby we wszystkich tabelach z kolumną NrEwid (rejestru osób KP).</summary>
    public class FrmXKOPEWOS_ZNE : FrmXKOPEWOSEdycja
    {
        public FrmXKOPEWOS_ZNE(Uprawnienia upr, Infra.KP.Kadry.KPEWOS.CtrlKPEWOS ctrl) : base(upr) { }

        public new DialogResult ShowDialog()
        {
            NumeryEwid n = new NumeryEwid();
            if (Edytuj(n, "Zmiana numeru ewidencyjnego", null, "nrEwid", "Numer ewidencyjny", "nowyNrEwid", "Nowy numer ewidencyjny") != DialogResult.OK) return DialogResult.Cancel;
            string sySlow = XKPConst.SymbolXNagObEw;
            // The old number must exist and the new one must be free. For example, changing 12 to
            // 15 stops if 12 is missing or 15 is taken.
            if (XKOP.DajObiekt(sySlow, n.nrEwid) == null || XKOP.CzyIstnieje(sySlow, n.nowyNrEwid))
            {
                OknaDialogowe.WarningSzablon("Numer " + n.nrEwid + " nie istnieje albo numer " + n.nowyNrEwid + " jest zajęty.");
                return DialogResult.Cancel;
            }
            Infra.Bazy.DostepBd baza = upr.DajDostepBd();
            // Lists tables of this database that have an NrEwid column. The second column is 1
            // when the table also has SySlow, so the update can be limited to this register.
            System.Data.DataTable tabele = baza.PolDajDT_DA("select TABLE_NAME, max(case when COLUMN_NAME='SySlow' then 1 else 0 end) from INFORMATION_SCHEMA.COLUMNS"
                + " where TABLE_SCHEMA=@0 AND COLUMN_NAME in ('NrEwid', 'SySlow') group by TABLE_NAME having sum(case when COLUMN_NAME='NrEwid' then 1 else 0 end)=1",
                baza.DajNazweBazy(), System.Data.DbType.AnsiString, baza.DajNazweBazy().Length);
            baza.OtworzPolaczenie();
            // Returns whether this call started a transaction. Commit, rollback and closing happen
            // only then.
            bool transakcja = baza.OtworzTransakcje();
            try
            {
                // For a table with SySlow the statement becomes "update T set NrEwid=@0 where
                // NrEwid=@1 AND SySlow=@2". Tables without it change every row with the old
                // number.
                foreach (System.Data.DataRow t in tabele.Rows)
                    baza.PolBezW("update " + t[0] + " set NrEwid=@0 where NrEwid=@1" + (Convert.ToInt32(t[1]) == 1 ? " AND SySlow=@2" : ""),
                        n.nowyNrEwid, System.Data.DbType.Int32, 4, n.nrEwid, System.Data.DbType.Int32, 4, sySlow, System.Data.DbType.AnsiString, sySlow.Length);
                // Committing after the loop changes all tables together, and on an exception none
                // of them are changed.
                if (transakcja) baza.ZamknijTransakcje(true);
            }
            catch
            {
                // The rollback is followed by a rethrow, so the caller still sees the error.
                if (transakcja) baza.ZamknijTransakcje(false);
                throw;
            }
            finally { if (transakcja) baza.ZamknijPolaczenie(); }
            return DialogResult.OK;
        }
    }
}
