// Okno bazowe edycji danych wybranej osoby (brakowało w częściach): u góry osoba (numer ewidencyjny, nazwisko
// i imiona), w środku grupa danych do edycji okna pochodnego, na dole OK / Anuluj. Okna pochodne (nowa umowa
// KPZATR_UP_NOWA, rozwiązanie umowy KPZATR_UP_ZWOLN) ustawiają kontrolki w swoich InitializeComponent i nadpisują
// metody wirtualne; członkowie z ich wywołań, układ jak OknoEdycjaDanychXKOPUmowa (okno danych umowy).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Input;
using Infra.Formy;

namespace Infra.XInfra.XKP
{
    /// <summary>
    /// Base edit dialog: the constructor builds the person header, an empty Dane do edycji group
    /// for derived forms to fill, and the OK and Anuluj buttons; the virtual methods below are the
    /// points where derived forms hook in.
    /// </summary>
    public class OknoEdycjaDanychXKOP : Form
    {
        protected GroupBox groupWybranaOsoba;
        protected GroupBox groupDaneDoEdycji;
        protected Panel panelMid;
        protected Panel panelPrzyciski;
        protected TextBox nrewidText;
        protected C1TextBox imionanazwiskoText;
        protected Label label1;
        protected Label label2;
        protected Button buttonOK;
        protected Button buttonAnuluj;
        protected InfraFormExtender infraFormExtender;
        /// <summary>
        /// Stays null until OtworzOknoDoEdycji stores the caller's controller.
        /// </summary>
        private ICtrlOknoWybranaOsobaXKOP referencjaCtrl = null;

        public OknoEdycjaDanychXKOP()
        {
            SuspendLayout();
            groupWybranaOsoba = new GroupBox { Name = "groupWybranaOsoba", Text = "Osoba", Dock = DockStyle.Top, Height = 48 };
            nrewidText = new TextBox { Name = "nrewidText", ReadOnly = true, Location = new Point(103, 19), Size = new Size(74, 20) };
            imionanazwiskoText = new C1TextBox { Name = "imionanazwiskoText", ReadOnly = true, Location = new Point(286, 19), Size = new Size(320, 20) };
            label1 = new Label { Name = "label1", Text = "Nr ewid.:", AutoSize = true, Location = new Point(16, 23) };
            label2 = new Label { Name = "label2", Text = "Nazwisko i imiona:", AutoSize = true, Location = new Point(191, 23) };
            groupWybranaOsoba.Controls.AddRange(new Control[] { label1, label2 });
            groupWybranaOsoba.Controls.Add(nrewidText);
            groupWybranaOsoba.Controls.Add(imionanazwiskoText);
            groupDaneDoEdycji = new GroupBox { Name = "groupDaneDoEdycji", Text = "Dane do edycji", Dock = DockStyle.Fill };
            panelMid = new Panel { Name = "panelMid", Dock = DockStyle.Fill };
            panelMid.Controls.Add(groupDaneDoEdycji);
            buttonOK = new Button { Name = "buttonOK", Text = "OK", Location = new Point(8, 6), Size = new Size(75, 26) };
            buttonAnuluj = new Button { Name = "buttonAnuluj", Text = "Anuluj", Location = new Point(100, 6), Size = new Size(75, 26) };
            // The lambdas forward to the virtual handlers, so an override in a derived form is
            // what runs on click.
            buttonOK.Click += (s, e) => buttonOK_Click(s, e);
            buttonAnuluj.Click += (s, e) => buttonAnuluj_Click(s, e);
            panelPrzyciski = new Panel { Name = "panelPrzyciski", Dock = DockStyle.Bottom, Height = 38 };
            panelPrzyciski.Controls.AddRange(new Control[] { buttonOK, buttonAnuluj });
            infraFormExtender = new InfraFormExtender { Name = "infraFormExtender", Visible = false };
            // The order matters for docking: WinForms docks the last-added controls first, so the
            // Fill panel, added first, gets only the space left between the top group and the
            // bottom button panel.
            Controls.Add(panelMid);
            Controls.Add(panelPrzyciski);
            Controls.Add(groupWybranaOsoba);
            Controls.Add(infraFormExtender);
            StartPosition = FormStartPosition.CenterParent;
            // Layout is not forced here; the pending layout runs when the form is shown.
            ResumeLayout(false);
        }

        /// <summary>Kontroler okna (okno pochodne podaje swój).</summary>
        protected virtual ICtrlOknoWybranaOsobaXKOP ReferencjaCtrl
        {
            // If a derived form overrides this to supply its own controller,
            // WczytanieDanychWybranejOsoby ignores the field set by OtworzOknoDoEdycji.
            get { return referencjaCtrl; }
        }

        /// <summary>Pokazuje okno dla wybranej osoby kontrolera, modalnie względem okna wywołującego.</summary>
        public virtual void OtworzOknoDoEdycji(Form oknowywolujace, ICtrlOknoWybranaOsobaXKOP referencjaCtrl_par)
        {
            // Stored before the header is filled, because WczytanieDanychWybranejOsoby reads the
            // person through ReferencjaCtrl; ShowDialog then blocks until the form closes, and its
            // result is not examined here.
            referencjaCtrl = referencjaCtrl_par;
            WczytanieDanychWybranejOsoby();
            ShowDialog(oknowywolujace);
        }

        /// <summary>Wybrana osoba kontrolera w polach nagłówka okna.</summary>
        protected virtual void WczytanieDanychWybranejOsoby()
        {
            // With no controller or no selected person, the header fields are left as they are.
            if (ReferencjaCtrl == null || ReferencjaCtrl.WybranaOsoba == null) return;
            IWybranaOsobaXKOP osoba = ReferencjaCtrl.WybranaOsoba;
            nrewidText.Text = osoba.NrEwid.ToString();
            // Null parts become empty and only the outer spaces are trimmed: Nazwisko A, Imie1
            // null and Imie2 C give A  C with two inner spaces, and three nulls give an empty
            // string.
            imionanazwiskoText.Value = ((osoba.Nazwisko ?? "") + " " + (osoba.Imie1 ?? "") + " " + (osoba.Imie2 ?? "")).Trim();
        }

        /// <summary>Sprawdzenie kontrolki przed zapisem (okna pochodne).</summary>
        protected virtual bool SprawdzKontrolke(object sender)
        {
            // The base accepts every control; a derived form returns false to reject a value.
            return true;
        }

        protected virtual void Control_Validating(object sender, CancelEventArgs e)
        {
            // Nothing in this class subscribes this handler; for a control whose Validating event
            // is wired to it, a false check cancels validation and focus stays in that control.
            e.Cancel = !SprawdzKontrolke(sender);
        }

        protected virtual void buttonOK_Click(object sender, EventArgs e)
        {
            // The base saves nothing; ShowDialog returns OK to its caller.
            DialogResult = DialogResult.OK;
            Close();
        }

        protected virtual void buttonAnuluj_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
