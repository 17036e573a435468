// Okno wyboru umowy osoby (przycisk "..." panelu warunków umowy WarunkiUmowyPanel): umowy osoby RefXKOP z tabeli umów
// zbioru zatrudnienia, wybór podwójnym kliknięciem lub OK. Brakowało w częściach; człony z wywołań panelu.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPZATR;
using Infra.XInfra.XKP;

namespace Infra.KP.Komponent.KPZATR
{
    /// <summary>
    /// Modal picker: the caller sets RefXKOP and calls InitKomponent first, otherwise
    /// OtworzOkno_GetSelectedKPKUPiC returns null without showing anything.
    /// </summary>
    public class WykazUmowForm : Form
    {
        private readonly DataGridView gridUmowy = new DataGridView();
        private readonly Button buttonOK = new Button();
        private readonly Button buttonAnuluj = new Button();
        private readonly BindingSource bindingUmowy = new BindingSource();
        private KPZATRDataSet dataset = null;

        /// <summary>Osoba, której umowy okno pokazuje.</summary>
        public XKOP RefXKOP { get; set; }

        public WykazUmowForm()
        {
            Text = "Wykaz umów";
            Name = "WykazUmowForm";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(640, 300);
            gridUmowy.Dock = DockStyle.Fill;
            gridUmowy.ReadOnly = true;
            gridUmowy.AllowUserToAddRows = false;
            gridUmowy.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridUmowy.MultiSelect = false;
            // The grid reads rows only through bindingUmowy, so the Filter and Sort set when the
            // window opens decide which rows appear, and Current follows the selected row.
            gridUmowy.DataSource = bindingUmowy;
            Infra.Formy.SiatkaDanych.PokazujKolumny(gridUmowy, new[] { "TypUmowy", "NrUmowy", "PodstDodat", "KodUmowy", "DataUmowyOd", "DataUmowyDo" },
                new[] { "Typ umowy", "Nr umowy", "Podst./dod.", "Rodzaj umowy", "Od dnia", "Do dnia" });
            // A row index of -1 is a header click and is ignored; a double-click on a data row
            // closes with OK, just like the OK button.
            gridUmowy.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) { DialogResult = DialogResult.OK; Close(); } };
            buttonOK.Text = "OK";
            // Because the button has a DialogResult, a click closes the modal window with that
            // result and needs no Click handler.
            buttonOK.DialogResult = DialogResult.OK;
            buttonAnuluj.Text = "Anuluj";
            buttonAnuluj.DialogResult = DialogResult.Cancel;
            FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            przyciski.Controls.Add(buttonAnuluj);
            przyciski.Controls.Add(buttonOK);
            Controls.Add(gridUmowy);
            Controls.Add(przyciski);
            AcceptButton = buttonOK;
            CancelButton = buttonAnuluj;
        }

        /// <summary>Wiąże okno z tabelą umów zbioru zatrudnienia.</summary>
        public void InitKomponent(KPZATRDataSet refdataset)
        {
            dataset = refdataset;
            // A null dataset unbinds the grid, and the null check in OtworzOkno_GetSelectedKPKUPiC
            // then stops the window from opening.
            bindingUmowy.DataSource = dataset == null ? null : dataset.KPKUPiC;
        }

        /// <summary>Pokazuje umowy osoby RefXKOP (od najpóźniejszej) i zwraca wybraną; anulowanie lub brak umów - null.</summary>
        public KPKUPiC OtworzOkno_GetSelectedKPKUPiC(IWin32Window oknoRodzica)
        {
            if (dataset == null || RefXKOP == null) return null;
            // The filter is set again on every call, so earlier results never carry over; for
            // nrEwid 123 only rows whose number column equals 123 remain.
            bindingUmowy.Filter = dataset.KPKUPiC.NrEwidColumn.ColumnName + "=" + RefXKOP.nrEwid;
            bindingUmowy.Sort = dataset.KPKUPiC.DataUmowyOdColumn.ColumnName + " DESC";
            // The checks short-circuit in order, so when the person has no contracts the dialog
            // never opens.
            if (bindingUmowy.Count == 0 || ShowDialog(oknoRodzica) != DialogResult.OK || bindingUmowy.Current == null) return null;
            // The row under the selected DataRowView becomes the KPKUPiC that is returned.
            return KPKUPiC.DataRow2KPKUPiC(((DataRowView)bindingUmowy.Current).Row);
        }
    }
}
