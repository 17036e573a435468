// Okno umowy cywilnoprawnej osoby, otwierane z okna umów cywilnoprawnych (FrmUC): nowa umowa i zmiana umowy (rodzaj ze
// słownika KPSlUmowy spoza umów o pracę, numer, okres, przedmiot ze słownika przedmiotów, wypłata w ratach, status) albo
// zakończenie umowy (data i kod sposobu zakończenia ze słownika KPSlZUmowy). Brakowało w częściach; pola wzięte z tego,
// czego potrzebuje kontroler CntrlUC (Zapisz, Modyfikuj, ZakonczUmowe, Dopisz_przedm_um) i z jego wartości domyślnych
// (daj_data_roz, Daj_Kol_NrUm, daj_status). Rodzaj przychodu umowy ze słownika KPSlRodzPrzy; jego wybór lub zmiana
// tworzy składniki wzoru płac umowy (CntrlKPZATR_UC_UMOWA.KPUCGenerujSkladnikiRodzPrzy / KPUCUsunSkladnikiRodzPrzy).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPUC.Logika;
using Infra.KP.Kadry.KPZATR_UC_UMOWA;
using Infra.KP.Slowniki;
using Infra.Standardy;
using Infra.XInfra.XKP;

namespace Infra.KP.Kadry.KPUC.Widok
{
    /// <summary>
    /// The constructor arguments choose one of three modes: new (umowa null), change, or end
    /// (zakonczenie true). Ending needs a non-null umowa, because it reads its fields at once;
    /// FrmUC meets this by returning early. Only Zapisz writes, through CntrlUC, and the caller
    /// learns the outcome from DialogResult.
    /// </summary>
    public class FrmUCUmowa : Form
    {
        private readonly CntrlUC cntrlUC;
        private readonly Uprawnienia upr;
        private readonly XKOP osoba;
        /// <summary>
        /// Null for a new contract. Otherwise it holds the values as they were: Zapisz uses its
        /// keys to find KPKUPiCDaneUmowy and its kodPrzych to detect a change of income kind.
        /// </summary>
        private readonly KPKUPiC umowa;
        private readonly bool zakonczenie;
        /// <summary>
        /// Kept parallel to comboRodzaj.Items: combo index i is element i. Both are filled in the
        /// same loop, which keeps this true.
        /// </summary>
        private readonly List<KPSlUmowy> rodzaje = new List<KPSlUmowy>();
        /// <summary>
        /// Sits one position behind comboPrzychod, whose item 0 is the empty "no income kind"
        /// entry.
        /// </summary>
        private readonly List<KPSlRodzPrzy> przychody = new List<KPSlRodzPrzy>();

        private readonly ComboBox comboRodzaj = new ComboBox { Name = "comboRodzaj", DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly TextBox textNrUmowy = new TextBox { Name = "textNrUmowy", Width = 120 };
        private readonly DateTimePicker dataOd = new DateTimePicker { Name = "dataOd", Format = DateTimePickerFormat.Short, Width = 120 };
        /// <summary>
        /// An unchecked box means the contract is open-ended, which Zapisz stores as
        /// XKPConst.DataMinimalna.
        /// </summary>
        private readonly DateTimePicker dataDo = new DateTimePicker { Name = "dataDo", Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false, Width = 120 };
        /// <summary>
        /// Not a drop-down list, so a subject outside the dictionary can be typed; Dopisz_przedm_um
        /// receives it after a save.
        /// </summary>
        private readonly ComboBox comboPrzedmiot = new ComboBox { Name = "comboPrzedmiot", Width = 300 };
        /// <summary>
        /// Days 1..31. PokazUmowe clamps a stored value into this range before assigning it.
        /// </summary>
        private readonly NumericUpDown numDzienWypl = new NumericUpDown { Name = "numDzienWypl", Minimum = 1, Maximum = 31, Value = 10, Width = 60 };
        /// <summary>
        /// 0..999 installments. PokazUmowe clamps only the upper end.
        /// </summary>
        private readonly NumericUpDown numIloscRat = new NumericUpDown { Name = "numIloscRat", Minimum = 0, Maximum = 999, Value = 1, Width = 60 };
        private readonly NumericUpDown numIlMcyPowt = new NumericUpDown { Name = "numIlMcyPowt", Minimum = 1, Maximum = 12, Value = 1, Width = 60 };
        private readonly TextBox textStatus = new TextBox { Name = "textStatus", Width = 60 };
        private readonly ComboBox comboPrzychod = new ComboBox { Name = "comboPrzychod", DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly DateTimePicker dataZakoncz = new DateTimePicker { Name = "dataZakoncz", Format = DateTimePickerFormat.Short, Width = 120 };
        private readonly TextBox textKodZakoncz = new TextBox { Name = "textKodZakoncz", Width = 120 };
        private readonly Label labelNazwaZakoncz = new Label { Name = "labelNazwaZakoncz", AutoSize = true };

        /// <summary>Okno nowej umowy (umowa null), zmiany umowy albo jej zakończenia.</summary>
        public FrmUCUmowa(CntrlUC cntrlUC, Uprawnienia upr, XKOP osoba, KPKUPiC umowa, bool zakonczenie)
        {
            this.cntrlUC = cntrlUC;
            this.upr = upr;
            this.osoba = osoba;
            this.umowa = umowa;
            this.zakonczenie = zakonczenie;
            Name = "FrmUCUmowa";
            // Ending takes precedence: with zakonczenie true the title is the ending one, even
            // though umowa is then not null.
            Text = zakonczenie ? "Zakończenie umowy cywilnoprawnej" : umowa == null ? "Nowa umowa cywilnoprawna" : "Zmiana umowy cywilnoprawnej";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            // The form grows and shrinks to fit the table, whichever set of rows the mode adds.
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            TableLayoutPanel tabela = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
            // Adds a caption and then the control. With two columns each call fills exactly one
            // row.
            Action<string, Control> wiersz = (opis, c) =>
            {
                tabela.Controls.Add(new Label { Text = opis, AutoSize = true, Anchor = AnchorStyles.Left });
                tabela.Controls.Add(c);
            };
            wiersz("Osoba", new Label { Text = osoba.nrEwid + "  " + osoba.nazwisko + " " + osoba.imie1, AutoSize = true, Anchor = AnchorStyles.Left });
            if (zakonczenie)
            {
                wiersz("Umowa", new Label { Text = umowa.typUmowy + " " + umowa.nrUmowy + "  od " + umowa.dataUmowyOd.ToShortDateString(), AutoSize = true, Anchor = AnchorStyles.Left });
                wiersz("Data zakończenia", dataZakoncz);
                wiersz("Sposób zakończenia (kod)", textKodZakoncz);
                wiersz("", labelNazwaZakoncz);
                // The end date starts at the planned end when one is set (later than
                // DataMinimalna), otherwise at today.
                dataZakoncz.Value = umowa.dataUmowyDo > XKPConst.DataMinimalna ? umowa.dataUmowyDo : DateTime.Today;
                // The shown name depends on both the code and the date, so both events refresh it.
                textKodZakoncz.TextChanged += (s, e) => PokazSposobZakonczenia();
                dataZakoncz.ValueChanged += (s, e) => PokazSposobZakonczenia();
            }
            else
            {
                wiersz("Rodzaj umowy", comboRodzaj);
                wiersz("Numer umowy", textNrUmowy);
                wiersz("Okres umowy od", dataOd);
                wiersz("do", dataDo);
                wiersz("Przedmiot umowy", comboPrzedmiot);
                wiersz("Dzień wypłaty", numDzienWypl);
                wiersz("Ilość rat", numIloscRat);
                wiersz("Co ile miesięcy", numIlMcyPowt);
                wiersz("Status zatrudnionego", textStatus);
                wiersz("Rodzaj przychodu", comboPrzychod);
                // The lists are filled before the handlers are attached and before PokazUmowe,
                // which searches them for indices.
                WypelnijSlowniki();
                if (umowa == null)
                {
                    // Handlers are attached only for a new contract. In change mode the stored
                    // number and status therefore survive edits to kind or date.
                    comboRodzaj.SelectedIndexChanged += (s, e) => UstawDomyslne(true);
                    // A new start date recomputes number and status but keeps the chosen date.
                    dataOd.ValueChanged += (s, e) => UstawDomyslne(false);
                    // Moving from -1 to 0 raises SelectedIndexChanged, so the defaults for the
                    // first kind are filled at once.
                    if (comboRodzaj.Items.Count > 0) comboRodzaj.SelectedIndex = 0;
                }
                else
                    PokazUmowe();
            }

            Button buttonOK = new Button { Name = "buttonOK", Text = "OK", Width = 84 };
            Button buttonAnuluj = new Button { Name = "buttonAnuluj", Text = "Anuluj", Width = 84, DialogResult = DialogResult.Cancel };
            // The OK button has no DialogResult of its own, so a failed Zapisz keeps the dialog
            // open with the user's input. The dialog closes with OK only after a successful save.
            buttonOK.Click += (s, e) => { if (Zapisz()) DialogResult = DialogResult.OK; };
            FlowLayoutPanel przyciski = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Anchor = AnchorStyles.Right };
            przyciski.Controls.Add(buttonAnuluj);
            przyciski.Controls.Add(buttonOK);
            tabela.Controls.Add(przyciski);
            // The button row spans both columns of the table.
            tabela.SetColumnSpan(przyciski, 2);
            Controls.Add(tabela);
            AcceptButton = buttonOK;
            CancelButton = buttonAnuluj;
        }

        /// <summary>Rodzaje umów spoza umów o pracę i przedmioty umów zapisane dotąd w słowniku.</summary>
        private void WypelnijSlowniki()
        {
            // Reads the whole KPSlUmowy dictionary into a new DataSet.
            DataSet ds = KPSlUmowy.DajWszystko(new DataSet());
            foreach (DataRow r in ds.Tables["KPSlUmowy"].Rows)
            {
                KPSlUmowy rodzaj = KPSlUmowy.DataRow2KPSlUmowy(r);
                // Kinds with type '1' are skipped in both rodzaje and the combo together, so their
                // indices stay aligned.
                if (rodzaj.typUmowy == '1') continue;
                rodzaje.Add(rodzaj);
                comboRodzaj.Items.Add(rodzaj.typUmowy + " " + rodzaj.kod + " - " + rodzaj.nazwa);
            }
            // Reads the saved subject descriptions directly from XSlPrzedmUC, sorted
            // alphabetically.
            foreach (DataRow r in upr.DajDostepBd().PolDajDT_DA("select Opis from XSlPrzedmUC order by Opis").Rows)
                comboPrzedmiot.Items.Add(r["Opis"].ToString());
            // Rodzaj przychodu umowy (KPKUPiC.KodPrzych) ze słownika rodzajów przychodów; pierwsza pozycja - brak.
            comboPrzychod.Items.Add("");
            foreach (DataRow r in KPSlRodzPrzy.DajWszystko(new DataSet()).Tables["KPSlRodzPrzy"].Rows)
            {
                przychody.Add(KPSlRodzPrzy.DataRow2KPSlRodzPrzy(r));
                comboPrzychod.Items.Add(przychody[przychody.Count - 1].kodPrzych + " - " + przychody[przychody.Count - 1].nazwa);
            }
            // Starts on the empty entry, meaning no income kind.
            comboPrzychod.SelectedIndex = 0;
        }

        /// <summary>Wartości domyślne nowej umowy: początek po ostatniej umowie tego rodzaju (przy zmianie rodzaju), numer kolejny i status.</summary>
        private void UstawDomyslne(bool zmianaRodzaju)
        {
            // With no kind selected there is nothing to base the defaults on.
            if (comboRodzaj.SelectedIndex < 0) return;
            KPSlUmowy rodzaj = rodzaje[comboRodzaj.SelectedIndex];
            // Setting dataOd here raises ValueChanged, which runs UstawDomyslne(false) first. The
            // next two lines then compute number and status again for the same date.
            if (zmianaRodzaju) dataOd.Value = cntrlUC.daj_data_roz(osoba.nrEwid, rodzaj.kod);
            // The next number depends on the start date, the person and the contract type.
            textNrUmowy.Text = cntrlUC.Daj_Kol_NrUm(osoba.sySlow, dataOd.Value.Date, osoba.nrEwid, rodzaj.typUmowy.ToString());
            textStatus.Text = cntrlUC.daj_status(osoba.nrEwid, dataOd.Value.Date, rodzaj.kod, rodzaj.typUmowy);
        }

        private void PokazUmowe()
        {
            // FindIndex gives -1 when the stored kind is not in the list (for example type '1').
            // The combo is then left empty, and Zapisz refuses to save.
            comboRodzaj.SelectedIndex = rodzaje.FindIndex(r => r.typUmowy == umowa.typUmowy && r.kod == umowa.kodUmowy);
            textNrUmowy.Text = umowa.nrUmowy;
            dataOd.Value = umowa.dataUmowyOd;
            // A planned end counts as set only when it is later than DataMinimalna.
            dataDo.Checked = umowa.dataUmowyDo > XKPConst.DataMinimalna;
            if (dataDo.Checked) dataDo.Value = umowa.dataUmowyDo;
            comboPrzedmiot.Text = umowa.przedmUC;
            // Clamped into 1..31: a stored 0 becomes 1 and a stored 40 becomes 31.
            numDzienWypl.Value = Math.Max(numDzienWypl.Minimum, Math.Min(numDzienWypl.Maximum, umowa.dzienWypl));
            // Only the upper end is clamped, for example 1500 becomes 999.
            numIloscRat.Value = Math.Min(numIloscRat.Maximum, umowa.iloscRatUC);
            numIlMcyPowt.Value = Math.Max(numIlMcyPowt.Minimum, Math.Min(numIlMcyPowt.Maximum, umowa.ilMcyPowt));
            textStatus.Text = umowa.statusZatrudn;
            // Adding 1 maps the list index to the combo index. A code that is not found (-1)
            // becomes 0, the empty entry, and a match at 0 becomes 1. A null kodPrzych is compared
            // as "".
            comboPrzychod.SelectedIndex = przychody.FindIndex(p => p.kodPrzych == (umowa.kodPrzych ?? "").Trim()) + 1;
        }

        private KPSlZUmowy SposobZakonczenia()
        {
            // The lookup uses the contract type, the trimmed code and only the date part of the
            // chosen end date.
            return KPSlZUmowy.DajNajmlodszyObiektDoDaty(umowa.typUmowy, textKodZakoncz.Text.Trim(), dataZakoncz.Value.Date);
        }

        private void PokazSposobZakonczenia()
        {
            KPSlZUmowy sposob = SposobZakonczenia();
            // An unknown or empty code leaves the name label blank.
            labelNazwaZakoncz.Text = sposob == null ? "" : sposob.nazwa;
        }

        /// <summary>Zapis przez kontroler: nowa umowa, zmiana albo zakończenie; false, gdy dane są błędne lub zapis się nie powiódł.</summary>
        private bool Zapisz()
        {
            if (zakonczenie)
            {
                // Compares dates without time against the contract start.
                if (dataZakoncz.Value.Date < umowa.dataUmowyOd)
                {
                    OknaDialogowe.ErrorSzablon("Data zakończenia umowy jest wcześniejsza niż data rozpoczęcia.");
                    return false;
                }
                // An empty code is allowed; a non-empty one must resolve for the chosen date.
                if (textKodZakoncz.Text.Trim().Length > 0 && SposobZakonczenia() == null)
                {
                    OknaDialogowe.ErrorSzablon("Nieznany sposób zakończenia umowy: " + textKodZakoncz.Text.Trim());
                    return false;
                }
                // The controller's result becomes the result of Zapisz, so false keeps the dialog
                // open.
                return cntrlUC.ZakonczUmowe(umowa, textKodZakoncz.Text.Trim(), dataZakoncz.Value.Date);
            }
            // A kind and a non-blank number are required for both new and changed contracts.
            if (comboRodzaj.SelectedIndex < 0 || textNrUmowy.Text.Trim().Length == 0)
            {
                OknaDialogowe.ErrorSzablon("Proszę wybrać rodzaj umowy i podać jej numer.");
                return false;
            }
            // Checked only when an end date is set; an open-ended contract passes.
            if (dataDo.Checked && dataDo.Value.Date < dataOd.Value.Date)
            {
                OknaDialogowe.ErrorSzablon("Nieprawidłowy okres umowy.");
                return false;
            }
            KPSlUmowy rodzaj = rodzaje[comboRodzaj.SelectedIndex];
            // A new contract starts with a null number, podstDodat 'P' and no end (DataMinimalna);
            // a change starts from a KPKUPiC built from the original. The fields below overwrite
            // either one.
            KPKUPiC ent = umowa == null ? new KPKUPiC(rodzaj.typUmowy, osoba.nrEwid, null) { podstDodat = 'P', dataZakoncz = XKPConst.DataMinimalna } : new KPKUPiC(umowa);
            // In change mode the type can change along with the kind.
            ent.typUmowy = rodzaj.typUmowy;
            ent.nrUmowy = textNrUmowy.Text.Trim();
            ent.kodUmowy = rodzaj.kod;
            ent.dataUmowyOd = dataOd.Value.Date;
            // An unchecked end stores DataMinimalna, the same "no date" value read in PokazUmowe.
            ent.dataUmowyDo = dataDo.Checked ? dataDo.Value.Date : XKPConst.DataMinimalna;
            ent.przedmUC = comboPrzedmiot.Text.Trim();
            ent.dzienWypl = (int)numDzienWypl.Value;
            ent.iloscRatUC = (int)numIloscRat.Value;
            ent.ilMcyPowt = (int)numIlMcyPowt.Value;
            ent.statusZatrudn = textStatus.Text;
            // Undoes the one-position shift: combo index 0 gives null, and index k gives
            // przychody[k-1].
            ent.kodPrzych = comboPrzychod.SelectedIndex > 0 ? przychody[comboPrzychod.SelectedIndex - 1].kodPrzych : null;
            ent.oper = upr.Login;
            ent.dataCzas = DateTime.Now;
            // The existing extra data is looked up by the original keys, before any edit. When
            // there is none, or the contract is new, a record is built from ent.
            KPKUPiCDaneUmowy dane = (umowa == null ? null : KPKUPiCDaneUmowy.DajObiekt(umowa.typUmowy, umowa.nrEwid, umowa.nrUmowy))
                ?? new KPKUPiCDaneUmowy(ent.typUmowy, ent.nrEwid, ent.nrUmowy, ent.nrUmowy, ent.dataUmowyOd, false, null, null, null, null, upr.Login, DateTime.Now);
            // Both keys are copied from ent, so a renumbered or retyped contract keeps its extra
            // data.
            dane.typUmowy = ent.typUmowy;
            dane.nrUmowy = ent.nrUmowy;
            try
            {
                // A change passes the original as well, so the controller can find the record
                // under its old keys.
                if (umowa == null) cntrlUC.Zapisz(ent, dane);
                else cntrlUC.Modyfikuj(ent, umowa, dane);
                cntrlUC.Dopisz_przedm_um(ent.przedmUC);
                // Zmiana rodzaju przychodu: składniki dawnego rodzaju usunięte ze wzoru płac umowy, nowego dopisane od początku umowy.
                string dawnyPrzychod = umowa == null ? "" : (umowa.kodPrzych ?? "").Trim();
                // Null is compared as "". For example, an old empty code and a new null are equal,
                // so the template is left alone.
                if (dawnyPrzychod != (ent.kodPrzych ?? ""))
                {
                    CntrlKPZATR_UC_UMOWA wzor = new CntrlKPZATR_UC_UMOWA(upr);
                    // Components of the old income kind are removed only when one was set before.
                    if (dawnyPrzychod.Length > 0) wzor.KPUCUsunSkladnikiRodzPrzy(ent.nrEwid, ent.typUmowy, ent.nrUmowy, dawnyPrzychod);
                    // Components of the new kind are generated from the contract start date.
                    if (ent.kodPrzych != null) wzor.KPUCGenerujSkladnikiRodzPrzy(ent.nrEwid, ent.typUmowy, ent.nrUmowy, ent.kodPrzych, ent.dataUmowyOd);
                }
            }
            catch (Exception e)
            {
                // Any exception is shown and the dialog stays open. Steps finished before the
                // exception are not undone here.
                OknaDialogowe.ErrorSzablon("Zapis umowy nie powiódł się", "Błąd", e);
                return false;
            }
            return true;
        }
    }
}
