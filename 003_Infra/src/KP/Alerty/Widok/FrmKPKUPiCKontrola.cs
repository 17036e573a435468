// Okno raportu błędów kadrowych (CntrlKPKUPICKontrola.KPKUPIC_Kontrola_View; brakowało go w częściach): zapisy ostatniej
// weryfikacji danych kadrowych, które operator może oglądać (PobierzDaneView), przejście do poprawy danych zaznaczonego
// zapisu (WykonajAkcjeDlaProcedury), wydruk siatki i e-mail do osób z zapisami procedury zaznaczonego wiersza.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.KP.Alerty.Widok
{
    /// <summary>Raport weryfikacji danych kadrowych.</summary>
    public class FrmKPKUPiCKontrola : Form
    {
        /// <summary>
        /// Shows verification rows supplied by the controller in a read-only grid and lets the
        /// operator act on the selected row. Loading happens on the form's Load event: Wczytaj
        /// replaces ds with what cntrl.PobierzDaneView returns and rebinds the grid through the
        /// BindingSource dane. The correct, e-mail and print buttons all hand work back to the
        /// controller. Correcting a row reloads the whole set afterwards.
        /// </summary>
        private readonly CntrlKPKUPICKontrola cntrl;
        private readonly int nrEwid;
        private readonly Uprawnienia upr;
        private DSKPAlerty ds = new DSKPAlerty();
        private readonly BindingSource dane = new BindingSource();

        private readonly InfraFlexGrid grid = new InfraFlexGrid();
        private readonly Button buttonPopraw = new Button();
        private readonly Button buttonEmail = new Button();
        private readonly Button buttonDrukuj = new Button();
        private readonly Button buttonZamknij = new Button();

        /// <param name="nrEwid">Osoba, której zapisy pokazać; 0 - wszystkie.</param>
        public FrmKPKUPiCKontrola(CntrlKPKUPICKontrola cntrl, int nrEwid, Uprawnienia upr)
        {
            this.cntrl = cntrl;
            this.nrEwid = nrEwid;
            this.upr = upr;
            // The fields are set first, but Wczytaj only reads cntrl and nrEwid later, when Load
            // fires.
            InitializeComponent();
        }

        /// <summary>Zapisy pokazane w oknie.</summary>
        public DSKPAlerty Dane { get { return ds; } }

        private void InitializeComponent()
        {
            SuspendLayout();
            grid.Location = new Point(8, 8);
            grid.Size = new Size(760, 380);
            grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grid.AllowEditing = false;
            grid.AutoGenerateColumns = false;
            grid.ColumnInfo = "13,1,0,0,0,85,Columns:0{Width:15;}\t1{Name:\"DataZapisu\";Caption:\"Data zapisu\";}\t2{Name:\"NrEwid\";Caption:\"Nr ewid.\";}\t"
                + "3{Name:\"Nazwisko\";Caption:\"Nazwisko\";}\t4{Name:\"Imie1\";Caption:\"Imię\";}\t5{Name:\"TypUmowy\";Caption:\"Typ umowy\";}\t6{Name:\"NrUmowy\";Caption:\"Nr umowy\";}\t"
                + "7{Name:\"PodstDodat\";Caption:\"Podst./dod.\";}\t8{Name:\"NrProcedury\";Caption:\"Nr procedury\";}\t9{Name:\"Komentarz256\";Caption:\"Opis błędu\";}\t"
                + "10{Name:\"IleDni\";Caption:\"Ile dni\";}\t11{Name:\"OperKadr\";Caption:\"Operator kadr\";}\t12{Name:\"OperPlac\";Caption:\"Operator płac\";}\t";
            Button[] przyciski = { buttonPopraw, buttonEmail, buttonDrukuj, buttonZamknij };
            string[] opisy = { "Popraw dane", "Wyślij e-mail", "Drukuj", "Zamknij" };
            for (int i = 0; i < przyciski.Length; i++)
            {
                przyciski[i].Text = opisy[i];
                przyciski[i].Size = new Size(100, 26);
                przyciski[i].Location = new Point(i < 3 ? 8 + i * 106 : 668, 396);
                przyciski[i].Anchor = AnchorStyles.Bottom | (i < 3 ? AnchorStyles.Left : AnchorStyles.Right);
                Controls.Add(przyciski[i]);
            }
            buttonPopraw.Click += new EventHandler(buttonPopraw_Click);
            buttonEmail.Click += new EventHandler(buttonEmail_Click);
            buttonDrukuj.Click += new EventHandler(buttonDrukuj_Click);
            buttonZamknij.DialogResult = DialogResult.Cancel;
            buttonZamknij.Click += delegate { Close(); };
            Controls.Add(grid);
            CancelButton = buttonZamknij;
            ClientSize = new Size(776, 430);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Raport weryfikacji danych kadrowych";
            Load += delegate { Wczytaj(); };
            ResumeLayout(false);
        }

        private void Wczytaj()
        {
            // A fresh empty set is bound if PobierzDaneView throws, so no earlier rows stay on
            // screen.
            ds = new DSKPAlerty();
            try
            {
                ds = (DSKPAlerty)cntrl.PobierzDaneView(ds, nrEwid);
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Nie udało się odczytać raportu weryfikacji danych kadrowych.", ex);
            }
            dane.DataSource = ds;
            // DataMember picks the view table, so the grid lists that table's rows.
            dane.DataMember = ds.KPKUPiCKontrolaView.TableName;
            grid.DataSource = dane;
            grid.AutoSizeCols();
        }

        private DSKPAlerty.KPKUPiCKontrolaViewRow Biezacy()
        {
            DataRow r = grid._BiezacyRekord;
            // A missing row shows a message and returns null. A row of another type also gives
            // null, but with no message.
            if (r == null) OknaDialogowe.AsteriskSzablon("Nie wskazano wiersza.");
            return r as DSKPAlerty.KPKUPiCKontrolaViewRow;
        }

        private void buttonPopraw_Click(object sender, EventArgs e)
        {
            DSKPAlerty.KPKUPiCKontrolaViewRow r = Biezacy();
            if (r == null) return;
            cntrl.WykonajAkcjeDlaProcedury(r, this);
            // Reloads so the grid shows the data as read again after the controller's action.
            Wczytaj();
        }

        private void buttonEmail_Click(object sender, EventArgs e)
        {
            DSKPAlerty.KPKUPiCKontrolaViewRow r = Biezacy();
            if (r == null) return;
            // Passes the whole set together with the selected row's procedure number.
            cntrl.WyslijEmail(ds, r.NrProcedury);
        }

        private void buttonDrukuj_Click(object sender, EventArgs e)
        {
            cntrl.Drukuj(grid, dane, Text, this);
        }
    }
}
