// Okno warunków wydruku rocznej karty pracy (CntrlRocznaKartaPracy.RocznaKartaPracyWydruk):
// brakowało go w częściach. Rok, komórka organizacyjna (albo wszystkie) i rodzaj umów
// (podstawowe / dodatkowe); Drukuj ustawia warunki kontrolera, zbiera umowy (UtworzROBKOP),
// uzupełnia brakującą ewidencję czasu pracy (OtworzKartyPracy), liczy czas pracy i absencje
// miesięcy (DrukujKartyPracy, z oknem postępu) i pokazuje wydruk KP-RK-RABS (FrmWydruk) z wierszem
// na osobę i miesiąc.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Report;
using Infra.Formy;
using Infra.KP.Slowniki;
using Infra.Standardy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Wydruki.Prezentacja;

namespace Infra.KP.RocznaKartaPracy
{
    public class FrmRocznaKartaPracyWydruk : Form
    {
        private readonly CntrlRocznaKartaPracy cntrl;
        private NumericUpDown numRok;
        private ComboBox cmbKomorka;
        private ComboBox cmbRodzaj;
        private Button btnDrukuj;
        private Button btnZamknij;

        public FrmRocznaKartaPracyWydruk(CntrlRocznaKartaPracy cntrl)
        {
            this.cntrl = cntrl;
            Label l1 = new Label { Text = "Rok", Location = new Point(8, 11), AutoSize = true };
            Label l2 = new Label { Text = "Komórka organizacyjna", Location = new Point(8, 38), AutoSize = true };
            Label l3 = new Label { Text = "Umowy", Location = new Point(8, 65), AutoSize = true };
            // The range 1900–2999 keeps every value a valid year for the dates built from it in
            // btnDrukuj_Click, and the control starts on the current year.
            numRok = new NumericUpDown { Location = new Point(150, 8), Size = new Size(80, 21), Minimum = 1900, Maximum = 2999, Value = DateTime.Today.Year };
            // Both lists bind to SymbolOpis, so SelectedValue is the Symbol and the list shows
            // Opis.
            cmbKomorka = new ComboBox { Location = new Point(150, 35), Size = new Size(300, 21), DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Opis", ValueMember = "Symbol" };
            cmbRodzaj = new ComboBox { Location = new Point(150, 62), Size = new Size(300, 21), DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Opis", ValueMember = "Symbol" };
            btnDrukuj = new Button { Text = "Drukuj", Location = new Point(274, 96), Size = new Size(85, 26) };
            btnDrukuj.Click += btnDrukuj_Click;
            btnZamknij = new Button { Text = "Zamknij", Location = new Point(365, 96), Size = new Size(85, 26), DialogResult = DialogResult.Cancel };
            ClientSize = new Size(458, 130);
            Controls.AddRange(new Control[] { l1, l2, l3, numRok, cmbKomorka, cmbRodzaj, btnDrukuj, btnZamknij });
            CancelButton = btnZamknij;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Wydruk rocznej karty pracy";
            Load += FrmRocznaKartaPracyWydruk_Load;
        }

        private void FrmRocznaKartaPracyWydruk_Load(object sender, EventArgs e)
        {
            // The first entry has an empty symbol and stands for all units; each unit after it
            // shows as "Kod - NazwaSkr", so code "01" with short name "Kadry" shows "01 - Kadry"
            // and passes "01".
            List<SymbolOpis> komorki = new List<SymbolOpis> { new SymbolOpis("", "(wszystkie)") };
            komorki.AddRange(KPSlKOrg.DajObszarSlownikaSkrot(XKPConst.SymbolSlKOrg).Select(k => new SymbolOpis(k.Symbol, k.Symbol + " - " + k.Opis)));
            cmbKomorka.DataSource = komorki;
            // The symbols "P" and "D" are single letters because btnDrukuj_Click keeps only their
            // first character.
            cmbRodzaj.DataSource = new List<SymbolOpis> { new SymbolOpis("P", "Umowy podstawowe"), new SymbolOpis("D", "Umowy dodatkowe") };
        }

        /// <summary>
        /// The conditions must be written into cntrl before the progress dialog runs, because the
        /// three controller steps read them from cntrl and not from this form.
        /// </summary>
        private void btnDrukuj_Click(object sender, EventArgs e)
        {
            int rok = (int)numRok.Value;
            cntrl.vRok = rok;
            // The range covers the whole calendar year: 2024 gives 1 Jan 2024 to 31 Dec 2024.
            cntrl.vDataOd = new DateTime(rok, 1, 1);
            cntrl.vDataDo = new DateTime(rok, 12, 31);
            // The "(wszystkie)" entry gives an empty string, and a null selection also becomes "",
            // so vKomorka is never null.
            cntrl.vKomorka = (string)cmbKomorka.SelectedValue ?? "";
            // "P" becomes 'P' and "D" becomes 'D'.
            cntrl.vPodstDodat = ((string)cmbRodzaj.SelectedValue)[0];
            // Each unit of the dictionary area is read again as a full object through DajObiekt,
            // which runs one query per unit.
            cntrl.vListaKomorek = KPSlKOrg.DajObszarSlownikaSkrot(XKPConst.SymbolSlKOrg).Select(k => KPSlKOrg.DajObiekt(XKPConst.SymbolSlKOrg, k.Symbol)).ToList();

            using (RaportPostepuDialog postep = new RaportPostepuDialog())
            {
                postep.Text = Text;
                // The three steps run in this order inside the progress dialog's job, and the
                // reporter lets DrukujKartyPracy report its progress; the returned null is not
                // read here.
                postep.Logika = reporter =>
                {
                    cntrl.UtworzROBKOP(true);
                    cntrl.OtworzKartyPracy();
                    cntrl.DrukujKartyPracy(reporter);
                    return null;
                };
                DialogResult wynik = postep.ShowDialog(this);
                // Abort means the job failed, and postep.Blad carries the error for the message;
                // any other result except OK leaves quietly without a printout.
                if (wynik == DialogResult.Abort)
                {
                    OknaDialogowe.ErrorSzablon("Nie można przygotować kart pracy", "Błąd", postep.Blad);
                    return;
                }
                if (wynik != DialogResult.OK)
                    return;
            }
            // When CzPracy has no rows, only the warning is shown and no report is built.
            if (cntrl.robKOP.CzPracy.Count == 0)
            {
                OknaDialogowe.WarningSzablon("Brak danych spełniających warunki");
                return;
            }

            BindingSource dane = new BindingSource(cntrl.robKOP, cntrl.robKOP.CzPracy.TableName);
            // Sorting by NrEwid, NrUmowy and Mies keeps one person's contract together, month
            // after month.
            dane.Sort = "NrEwid, NrUmowy, Mies";
            C1Report naglowki = new C1Report();
            // Detale fills naglowki with the column captions and returns the detail row, and both
            // reports are passed to FrmWydruk under the code "KP-RK-RABS".
            C1Report detale = Detale(naglowki);
            FrmWydruk fw = new FrmWydruk(this, cntrl.upr, "NKP", "KP-RK-RABS", null, null, naglowki, null, detale, null, dane,
                new Dictionary<string, string>());
            fw.PokazSlownik(this);
        }

        /// <summary>Wiersz wydruku: osoba i miesiąc - czas pracy, godziny nocne, nadliczbowe, dyżury i absencje; nad nimi nagłówki kolumn.</summary>
        private C1Report Detale(C1Report naglowki)
        {
            C1Report r = new C1Report { ReportName = "RocznaKartaPracy" };
            // Each triple holds the field name, the data expression and the header caption.
            string[][] pola = {
                new[] { "NrEwid", "NrEwid", "Nr ewid." }, new[] { "Rok", "Rok", "Rok" }, new[] { "Mies", "Mies", "Miesiąc" }, new[] { "CzasPracy", "CzasPracyMies", "Czas pracy" },
                new[] { "Przepracowane", "T1Dz32", "Przepracowane" }, new[] { "Nocne", "T1Dz35", "Nocne" }, new[] { "Nadliczbowe", "T2Dz32", "Nadliczbowe" }, new[] { "Dyzury", "T3Dz32", "Dyżury" },
                new[] { "Absencje", "T4Dz32", "Absencje" } };
            double lewy = 0;
            foreach (string[] p in pola)
            {
                // The fields sit side by side, each 1000 wide and 300 high, so the nine columns
                // start at 0, 1000 and so on up to 8000.
                Field f = r.Fields.Add(p[0], p[1], lewy, 0, 1000, 300);
                // Calculated makes p[1] an expression over the data row, so "CzasPracyMies" prints
                // that column's value and not the text itself.
                f.Calculated = true;
                // Each header field has the same left edge as its data field, so every caption
                // sits above its own column.
                naglowki.Fields.Add("N" + p[0], p[2], lewy, 0, 1000, 300).Section = SectionTypeEnum.Header;
                lewy += 1000;
            }
            return r;
        }
    }
}
