// Okno akceptacji wniosków urlopowych pobranych z serwera e-usługi (brakowało w części; otwiera je
// CntrlMenu.AkceptacjaWnioskowUrlopowych): lista wniosków czekających (osoba, kod, okres urlopu),
// akceptacja albo odrzucenie zaznaczonego z uzasadnieniem przez kontroler e-usług (CntrlEInfra).
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Import.EInfra.Logika;
using Infra.Standardy;

namespace Infra.KP.Import.EInfra.Widok
{
    public class FrmAkceptacjaWnioskowUrlop : Form
    {
        private readonly ICntrlEInfra kntrl;
        private readonly DataGridView siatka = new DataGridView();
        private readonly TextBox txtUzasadnienie = new TextBox();

        public FrmAkceptacjaWnioskowUrlop(Uprawnienia upr)
        {
            kntrl = new CntrlEInfra(upr);
            Text = "Akceptacja wniosków urlopowych z e-usługi";
            ClientSize = new Size(760, 420);
            siatka.Location = new Point(8, 8);
            siatka.Size = new Size(744, 330);
            siatka.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            siatka.ReadOnly = true;
            siatka.AllowUserToAddRows = false;
            siatka.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            siatka.MultiSelect = false;
            string[] naglowki = { "Nr wniosku", "Typ umowy", "Nr ewid.", "Nr absencji", "Nazwisko", "Imię", "Kod absencji", "Od dnia", "Do dnia", "Dni robocze", "Data wniosku" };
            siatka.DataBindingComplete += delegate {
                for (int i = 0; i < siatka.Columns.Count && i < naglowki.Length; i++)
                    siatka.Columns[i].HeaderText = naglowki[i];
            };
            Label lbl = new Label { Text = "Uzasadnienie odrzucenia:", Location = new Point(8, 350), Size = new Size(150, 20), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            txtUzasadnienie.Location = new Point(160, 348);
            txtUzasadnienie.Size = new Size(592, 20);
            txtUzasadnienie.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Button akceptuj = new Button { Text = "&Akceptuj", Location = new Point(8, 385), Size = new Size(100, 25), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            Button odrzuc = new Button { Text = "&Odrzuć", Location = new Point(114, 385), Size = new Size(100, 25), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            Button zamknij = new Button { Text = "&Zamknij", Location = new Point(652, 385), Size = new Size(100, 25), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, DialogResult = DialogResult.Cancel };
            akceptuj.Click += delegate { Decyzja(true); };
            odrzuc.Click += delegate { Decyzja(false); };
            Controls.AddRange(new Control[] { siatka, lbl, txtUzasadnienie, akceptuj, odrzuc, zamknij });
            CancelButton = zamknij;
            StartPosition = FormStartPosition.CenterParent;
            Load += delegate { Odswiez(); };
        }

        private void Odswiez()
        {
            siatka.DataSource = kntrl.DajWnioskiDoAkceptacji();
        }

        private void Decyzja(bool akceptacja)
        {
            DataRowView w = siatka.CurrentRow == null ? null : siatka.CurrentRow.DataBoundItem as DataRowView;
            if (w == null) return;
            if (!akceptacja && txtUzasadnienie.Text.Trim() == "")
            {
                MessageBox.Show(this, "Podaj uzasadnienie odrzucenia", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                string id = w["IdWniosku"].ToString();
                char typ = w["TypUmowy"].ToString()[0];
                int nrEwid = Convert.ToInt32(w["NrEwid"]), nrAbs = Convert.ToInt32(w["NrAbsencji"]);
                if (akceptacja) kntrl.AkceptujWniosek(id, typ, nrEwid, nrAbs);
                else kntrl.OdrzucWniosek(id, typ, nrEwid, nrAbs, txtUzasadnienie.Text.Trim());
                txtUzasadnienie.Text = "";
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Nie udało się zapisać decyzji o wniosku", "Błąd", ex);
            }
            Odswiez();
        }
    }
}
