// Framework type (missing from the given parts): the dialog shown before a print - the print's
// language, its sort order and access to the print's stored options.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Wydruki.Podstawy;

namespace Wydruki.Prezentacja
{
    /// <summary>
    /// Okno wyboru parametrów wydruku: język, sortowanie, parametry zapisane w bazie.
    /// </summary>
    internal class FrmWyborParametrowWydruku : Form
    {
        private readonly ComboBox cbJezyk = new ComboBox();
        private readonly ComboBox cbSortowanie = new ComboBox();
        private readonly Func<string, CntrlXWydrukiPar> dajParametry;

        /// <summary>
        /// Tworzy okno.
        /// </summary>
        /// <param name="symbolWydruku">Symbol wydruku (w tytule okna).</param>
        /// <param name="jezyki">Języki wydruku: symbol - nazwa (pierwszy jest domyślny).</param>
        /// <param name="sortowania">Kolumny sortowania: kolumna - nazwa (może być pusta lista).</param>
        /// <param name="dajParametry">Daje obsługę parametrów wydruku dla języka.</param>
        public FrmWyborParametrowWydruku(string symbolWydruku, List<KeyValuePair<string, string>> jezyki,
            List<KeyValuePair<string, string>> sortowania, Func<string, CntrlXWydrukiPar> dajParametry)
        {
            this.dajParametry = dajParametry;
            Text = "Wydruk " + symbolWydruku;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 150);

            Label lJezyk = new Label { Text = "Język wydruku:", Location = new Point(12, 15), AutoSize = true };
            cbJezyk.DropDownStyle = ComboBoxStyle.DropDownList;
            cbJezyk.Location = new Point(130, 12);
            cbJezyk.Width = 235;
            cbJezyk.DisplayMember = "Value";
            cbJezyk.ValueMember = "Key";
            cbJezyk.DataSource = jezyki;

            Label lSort = new Label { Text = "Sortowanie:", Location = new Point(12, 47), AutoSize = true };
            cbSortowanie.DropDownStyle = ComboBoxStyle.DropDownList;
            cbSortowanie.Location = new Point(130, 44);
            cbSortowanie.Width = 235;
            List<KeyValuePair<string, string>> sort = new List<KeyValuePair<string, string>>();
            sort.Add(new KeyValuePair<string, string>("", "(bez zmian)"));
            sort.AddRange(sortowania);
            cbSortowanie.DisplayMember = "Value";
            cbSortowanie.ValueMember = "Key";
            cbSortowanie.DataSource = sort;
            cbSortowanie.Enabled = sortowania.Count > 0;

            Button bParametry = new Button { Text = "Parametry...", Location = new Point(12, 110), Width = 100 };
            bParametry.Click += (s, e) => PokazParametry();
            Button bOk = new Button { Text = "OK", Location = new Point(200, 110), Width = 80, DialogResult = DialogResult.OK };
            Button bAnuluj = new Button { Text = "Anuluj", Location = new Point(285, 110), Width = 80, DialogResult = DialogResult.Cancel };
            AcceptButton = bOk;
            CancelButton = bAnuluj;

            Controls.AddRange(new Control[] { lJezyk, cbJezyk, lSort, cbSortowanie, bParametry, bOk, bAnuluj });
        }

        /// <summary>Wybrany symbol języka.</summary>
        public string WybranyJezyk
        {
            get { return cbJezyk.SelectedValue as string; }
        }

        /// <summary>Wybrana kolumna sortowania (null - bez zmiany kolejności).</summary>
        public string WybraneSortowanie
        {
            get
            {
                string s = cbSortowanie.SelectedValue as string;
                return string.IsNullOrEmpty(s) ? null : s;
            }
        }

        private void PokazParametry()
        {
            try
            {
                dajParametry(WybranyJezyk ?? "PL").PokazSlownik(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Parametry wydruku", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
