// Okno szczegółów dokumentu kadrowego (CntrlKPDOKPRAC.Szczegoly): pokazuje dane dokumentu i pozwala zmienić opis
// i komentarz. Brakowało w częściach; z wywołania Modyfikuj(ent, okno), które zwraca zapisany dokument.
namespace Infra.KP.Kadry.KPDOKPRAC
{
    using System.Windows.Forms;
    using Infra.Bezpieczenstwo;
    using Infra.KP.Dziedzinowa;

    public class FrmKPDOKPRACSzczegoly : Form
    {
        /// <summary>
        /// The controller saves the changes once the dialog is confirmed.
        /// </summary>
        private readonly CntrlKPDOKPRAC cntrl;
        /// <summary>
        /// The login of these permissions is stored as the operator of the saved change.
        /// </summary>
        private readonly Uprawnienia upr;
        /// <summary>
        /// This label holds the four read-only lines about the document, built in Modyfikuj.
        /// </summary>
        private readonly Label lblDane = new Label { Left = 12, Top = 12, Width = 400, Height = 90 };
        private readonly TextBox txtOpis = new TextBox { Name = "txtOpis", Left = 100, Top = 108, Width = 312 };
        private readonly TextBox txtKomentarz = new TextBox { Name = "txtKomentarz", Left = 100, Top = 136, Width = 312, Height = 60, Multiline = true };

        /// <summary>
        /// Nothing is filled here: the controls get their content from the document passed to
        /// Modyfikuj.
        /// </summary>
        public FrmKPDOKPRACSzczegoly(CntrlKPDOKPRAC cntrl, Uprawnienia upr)
        {
            this.cntrl = cntrl;
            this.upr = upr;
            Name = "FrmKPDOKPRACSzczegoly";
            Text = "Szczegóły dokumentu";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(424, 240);
            Button ok = new Button { Text = "Zapisz", DialogResult = DialogResult.OK, Left = 256, Top = 206 };
            Button anuluj = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel, Left = 337, Top = 206 };
            Controls.AddRange(new Control[] { lblDane, new Label { Text = "Opis:", Left = 12, Top = 111, Width = 85 }, txtOpis,
                new Label { Text = "Komentarz:", Left = 12, Top = 139, Width = 85 }, txtKomentarz, ok, anuluj });
            AcceptButton = ok;
            CancelButton = anuluj;
        }

        /// <summary>Pokazuje dokument; po zatwierdzeniu zapisuje opis i komentarz (zaakceptowany dokument tylko czyta).</summary>
        public KPDokPrac Modyfikuj(KPDokPrac ent, IWin32Window oknoRodzica)
        {
            // The lines are joined with CRLF, and a missing date shows as empty text. The last
            // line names the accepting operator only when blokadaEdycji is set, and otherwise
            // reads "Niezaakceptowany".
            lblDane.Text = "Dokument: " + ent.nazwaDok + " (" + ent.typDok + ", wzorzec " + ent.symbolDok + ")\r\n"
                + "Data dokumentu: " + (ent.dataDokumentu.HasValue ? ent.dataDokumentu.Value.ToShortDateString() : "") + "\r\n"
                + "Utworzył: " + ent.oper + (ent.dataUtworzenia.HasValue ? " " + ent.dataUtworzenia.Value : "") + "\r\n"
                + (ent.blokadaEdycji ? "Zaakceptował: " + ent.operAkcept + (ent.dataAkcept.HasValue ? " " + ent.dataAkcept.Value : "") : "Niezaakceptowany");
            txtOpis.Text = ent.opisDok;
            txtKomentarz.Text = ent.komentarz;
            // An accepted (locked) document has both text boxes read-only, so it can only be
            // viewed.
            txtOpis.ReadOnly = txtKomentarz.ReadOnly = ent.blokadaEdycji;
            // Even after "Zapisz", a locked document is not saved, so pressing OK on it changes
            // nothing.
            if (ShowDialog(oknoRodzica) == DialogResult.OK && !ent.blokadaEdycji)
            {
                ent.opisDok = txtOpis.Text;
                ent.komentarz = txtKomentarz.Text;
                // The operator and timestamp are overwritten with the saving user and now. After a
                // save, the "Utworzył" line shows this user.
                ent.oper = upr.Login;
                ent.dataCzas = System.DateTime.Now;
                // The edited fields are written to the object first, and then the controller
                // receives that same object.
                cntrl.Modyfikuj(ent);
            }
            // The same object is always returned, never null; after cancel its fields are
            // unchanged.
            return ent;
        }
    }
}
