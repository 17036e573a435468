// Okno umowy cywilnoprawnej (brakowało w częściach; napisane z wywołania CntrlKPZATR_UC_UMOWA.PokazSlownik i
// wewnętrznych metod kontrolera, które obsługuje): wzór płac umowy na dzień zmiany, jej rachunki i składniki
// wybranego rachunku; przyciski generują składki ZUS do wzoru, nową ratę, numer rachunku, składniki rachunku,
// wyliczenie listą płac i wycofanie rachunku. Wartość składnika wzoru wpisywana w siatce wzoru.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.Standardy;

namespace Infra.KP.Kadry.KPZATR_UC_UMOWA
{
    public partial class FrmKPZATR_UC_UMOWA : Form
    {
        private readonly CntrlKPZATR_UC_UMOWA cntrl;
        private readonly Uprawnienia upr;
        /// <summary>
        /// Its employee number, type and number key every controller call in this window.
        /// </summary>
        private readonly KPKUPiC umowa;
        /// <summary>
        /// ds holds the pay template and the contract's bills; dsSkladniki holds only the
        /// components of the selected bill.
        /// </summary>
        private readonly DSKPZATR_UC_UMOWA ds = new DSKPZATR_UC_UMOWA();
        private readonly DSKPZATR_UC_UMOWA_Rachunki_Skladniki dsSkladniki = new DSKPZATR_UC_UMOWA_Rachunki_Skladniki();

        public FrmKPZATR_UC_UMOWA(CntrlKPZATR_UC_UMOWA cntrl, Uprawnienia upr, KPKUPiC umowa, Infra.XInfra.XKP.WybranaOsobaXKOP osoba, DateTime? dataZmiany)
        {
            InitializeComponent();
            this.cntrl = cntrl;
            this.upr = upr;
            this.umowa = umowa;
            // The end date is shown only when its year is after 1900; an earlier year counts as no
            // end date.
            lblUmowa.Text = string.Format("{0} {1} - umowa {2} od {3:d}{4}", osoba != null ? osoba.Nazwisko : "", osoba != null ? osoba.Imie1 : "", umowa.nrUmowy,
                umowa.dataUmowyOd, umowa.dataUmowyDo.Year > 1900 ? " do " + umowa.dataUmowyDo.ToShortDateString() : "");
            // Starts on the given date, otherwise on the contract start when its year is after
            // 1900, otherwise today; the ValueChanged handler is attached later, so this
            // assignment does not load the template by itself.
            dtpDataZmiany.Value = dataZmiany ?? (umowa.dataUmowyOd.Year > 1900 ? umowa.dataUmowyOd : DateTime.Today);
            // widoczne pola pod podpisami (składniki jak w historii umowy o pracę)
            string[] pola = { "DataZmiany", "KodSkladn", "KodSklPodstawy", "KwotaBazowa", "ProcPodstawy", "Ilosc", "Wartosc", "DataWazn", "Kateg", "Waluta" },
                podpisy = { "Data zmiany", "Składnik", "Składnik podstawy", "Kwota bazowa", "% podstawy", "Ilość", "Wartość", "Ważna do", "Kategoria", "Waluta" };
            Infra.Formy.SiatkaDanych.PokazujKolumny(dgvWzor, pola, podpisy);
            Infra.Formy.SiatkaDanych.PokazujKolumny(dgvSkladniki, pola, podpisy);
            Infra.Formy.SiatkaDanych.PokazujKolumny(dgvRachunki, new[] { "DataRachunku", "NrRachunku", "NrDokumZrodlo", "SposobWyplaty", "KontoBank" },
                new[] { "Data rachunku", "Nr rachunku", "Dokument źródłowy", "Sposób wypłaty", "Konto bankowe" });
            dgvWzor.DataSource = ds.KPUCPlaceWzor;
            dgvRachunki.DataSource = ds.Rachunki;
            dgvSkladniki.DataSource = dsSkladniki.KPUCRachSkl;
            // Each change of the selected bill reloads its components.
            dgvRachunki.SelectionChanged += (s, e) => WczytajSkladniki();
            // Wartość składnika wzoru wpisywana w siatce wzoru (inne kolumny tylko do odczytu), zapis przez KPUCPlaceWzor.Modyfikuj.
            dgvWzor.ReadOnly = false;
            // Cancels editing in every column except Wartosc.
            dgvWzor.CellBeginEdit += (s, e) => e.Cancel = dgvWzor.Columns[e.ColumnIndex].DataPropertyName != "Wartosc";
            // Each finished cell edit saves its row at once.
            dgvWzor.CellEndEdit += (s, e) => ZapiszWartoscWzoru(dgvWzor.Rows[e.RowIndex].DataBoundItem as DataRowView);
            dtpDataZmiany.ValueChanged += (s, e) => WczytajWzor();
            WczytajWzor();
            WczytajRachunki();
        }

        /// <summary>Wybrany w siatce rachunek umowy; brak wyboru - null.</summary>
        private KPUCRachunki WybranyRachunek
        {
            get
            {
                DataGridViewRow w = dgvRachunki.CurrentRow;
                // Null when no row is current or the row is not bound to a data row.
                if (w == null || !(w.DataBoundItem is DataRowView)) return null;
                return KPUCRachunki.DataRow2KPUCRachunki(((DataRowView)w.DataBoundItem).Row);
            }
        }

        private void WczytajWzor()
        {
            // Only the date part of the picker is used, so the time of day does not affect the
            // loaded template.
            cntrl.GetDataWzor(ds, umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, dtpDataZmiany.Value.Date);
        }

        private void ZapiszWartoscWzoru(DataRowView w)
        {
            if (w == null) return;
            // Commits the pending edit to the DataRow, so the saved record carries the newly typed
            // value.
            w.EndEdit();
            try
            {
                KPUCPlaceWzor.DataRow2KPUCPlaceWzor(w.Row).Modyfikuj();
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon(ex.Message, ex);
            }
        }

        private void WczytajRachunki()
        {
            cntrl.GetDataRachunkiDlaUmowy(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, ds);
            // The components are reloaded for whichever bill is current after the reload, or
            // cleared when there is none.
            WczytajSkladniki();
        }

        private void WczytajSkladniki()
        {
            KPUCRachunki rachunek = WybranyRachunek;
            // Clearing keeps components of a previously selected bill from staying on screen.
            if (rachunek == null) dsSkladniki.KPUCRachSkl.Clear();
            else cntrl.GetDataSkladnikiRachunku(dsSkladniki, rachunek);
        }

        /// <summary>Wykonuje akcję okna, odświeża dane (wybrany rachunek zostaje wybrany) i pokazuje błąd akcji.</summary>
        private void Akcja(Action akcja)
        {
            // Remembers the current bill's index so the selection can be restored after the
            // reload; -1 means none.
            int wiersz = dgvRachunki.CurrentRow == null ? -1 : dgvRachunki.CurrentRow.Index;
            try
            {
                akcja();
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon(ex.Message, ex);
            }
            // The template and bills are reloaded even when the action failed, so the window shows
            // the stored state.
            WczytajWzor();
            WczytajRachunki();
            // When the remembered index is above zero and within the reloaded rows, that row
            // becomes current again; CurrentCell needs a visible cell, hence the first visible
            // one.
            if (wiersz > 0 && wiersz < dgvRachunki.Rows.Count)
                dgvRachunki.CurrentCell = dgvRachunki.Rows[wiersz].Cells.Cast<DataGridViewCell>().First(k => k.Visible);
        }

        private void btnSkladkiZUS_Click(object sender, EventArgs e)
        {
            // Generates ZUS contributions into the template for the date shown in the picker.
            Akcja(() => cntrl.KPUCGenerujSkladkiZUS(umowa.nrEwid, umowa.typUmowy, umowa.nrUmowy, dtpDataZmiany.Value.Date, ds));
        }

        private void btnNowaRata_Click(object sender, EventArgs e)
        {
            Akcja(() => cntrl.NowaRata(umowa));
        }

        private void btnNumer_Click(object sender, EventArgs e)
        {
            KPUCRachunki rachunek = WybranyRachunek;
            // Uses the selected bill's date when generating the number.
            if (rachunek != null) Akcja(() => cntrl.NowyRachunek(rachunek.dataRachunku.Value, umowa));
        }

        private void btnSkladniki_Click(object sender, EventArgs e)
        {
            KPUCRachunki rachunek = WybranyRachunek;
            if (rachunek != null) Akcja(() => cntrl.KP_UC_RACH_SKLADNIKI_Generuj(rachunek, umowa, null));
        }

        private void btnWylicz_Click(object sender, EventArgs e)
        {
            KPUCRachunki rachunek = WybranyRachunek;
            // Computes into dsSkladniki, the same dataset the components grid shows, for the
            // picker's date.
            if (rachunek != null) Akcja(() => cntrl.WyliczSkladnikiRachunku(rachunek, umowa, dsSkladniki, dtpDataZmiany.Value.Date));
        }

        private void btnWycofaj_Click(object sender, EventArgs e)
        {
            KPUCRachunki rachunek = WybranyRachunek;
            // The refresh in Akcja then shows the bill list after the withdrawal.
            if (rachunek != null) Akcja(() => cntrl.WycofajRachunek(rachunek));
        }
    }
}
