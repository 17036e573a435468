// Okno opisu kosztowego karty czasu pracy (przycisk Dopisz na zakładce "Opis kosztowy" widoku UCEwidencjaCzasuPracy;
// brakowało w częściach). Zakładka opisu kosztowego w pierwszej wersji nie ma danych ani tabeli, więc okno
// tylko informuje o tym i zamyka się.
using System.Drawing;
using System.Windows.Forms;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    public class FrmKPCzPEwidOpisDM : Form
    {
        public FrmKPCzPEwidOpisDM()
        {
            Name = "FrmKPCzPEwidOpisDM";
            Text = "Opis kosztowy";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 90);
            Button zamknij = new Button { Name = "buttonZamknij", Text = "&Zamknij", Location = new Point(233, 55), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            Controls.Add(new Label { Text = "Brak pozycji opisu kosztowego karty czasu pracy.", AutoSize = true, Location = new Point(12, 15) });
            Controls.Add(zamknij);
            CancelButton = zamknij;
        }
    }
}
