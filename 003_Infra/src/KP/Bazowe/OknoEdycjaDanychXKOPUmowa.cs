// Okno bazowe edycji danych umowy wybranej osoby (brakowało w częściach): u góry osoba (nazwisko i imiona)
// i umowa (symbol i nazwa, okres ważności, data i sposób zakończenia), w środku grupa danych do edycji okna
// pochodnego, na dole OK / Anuluj. Okna pochodne (KPZATR_ANGAZ_DATA, KPZATR_ANEKS_DATA, KPZATR_UP_ANEKS)
// ustawiają kontrolki w swoich InitializeComponent i nadpisują metody wirtualne; członkowie z ich wywołań.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Input;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Bazowe
{
    public partial class OknoEdycjaDanychXKOPUmowa : Form
    {
        protected GroupBox groupWybranaOsoba;
        protected GroupBox groupUmowa;
        protected GroupBox groupDaneDoEdycji;
        protected Panel panelMid;
        protected Panel panelPrzyciski;
        protected C1TextBox imionanazwiskoText;
        protected C1TextBox symbolnazwaumowyText;
        protected C1TextBox sposobzakonczText;
        protected C1DateEdit okreswaznosciodDate;
        protected C1DateEdit okreswaznoscidoDate;
        protected C1DateEdit datazakonczDate;
        protected Button buttonOK;
        protected Button buttonAnuluj;
        protected InfraFormExtender infraFormExtender;
        private ICtrlOknoWybranaUmowaXKOP referencjaCtrl = null;
        private TrybPracyOknaEnum trybPracyOkna = TrybPracyOknaEnum.Przegladanie;

        public OknoEdycjaDanychXKOPUmowa()
        {
            SuspendLayout();
            groupWybranaOsoba = new GroupBox { Name = "groupWybranaOsoba", Text = "Osoba", Dock = DockStyle.Top, Height = 48 };
            imionanazwiskoText = new C1TextBox { Name = "imionanazwiskoText", ReadOnly = true, Location = new Point(8, 18), Size = new Size(400, 20) };
            groupWybranaOsoba.Controls.Add(imionanazwiskoText);
            groupUmowa = new GroupBox { Name = "groupUmowa", Text = "Umowa", Dock = DockStyle.Top, Height = 76 };
            symbolnazwaumowyText = new C1TextBox { Name = "symbolnazwaumowyText", ReadOnly = true, Location = new Point(8, 18), Size = new Size(400, 20) };
            okreswaznosciodDate = new C1DateEdit { Name = "okreswaznosciodDate", ReadOnly = true, Location = new Point(8, 46), Size = new Size(100, 20) };
            okreswaznoscidoDate = new C1DateEdit { Name = "okreswaznoscidoDate", ReadOnly = true, Location = new Point(116, 46), Size = new Size(100, 20) };
            datazakonczDate = new C1DateEdit { Name = "datazakonczDate", ReadOnly = true, Location = new Point(224, 46), Size = new Size(100, 20) };
            sposobzakonczText = new C1TextBox { Name = "sposobzakonczText", ReadOnly = true, Location = new Point(332, 46), Size = new Size(76, 20) };
            groupUmowa.Controls.AddRange(new Control[] { symbolnazwaumowyText, okreswaznosciodDate, okreswaznoscidoDate, datazakonczDate, sposobzakonczText });
            groupDaneDoEdycji = new GroupBox { Name = "groupDaneDoEdycji", Text = "Dane do edycji", Dock = DockStyle.Fill };
            panelMid = new Panel { Name = "panelMid", Dock = DockStyle.Fill };
            panelMid.Controls.Add(groupDaneDoEdycji);
            buttonOK = new Button { Name = "buttonOK", Text = "OK", Location = new Point(8, 6), Size = new Size(75, 26) };
            buttonAnuluj = new Button { Name = "buttonAnuluj", Text = "Anuluj", Location = new Point(100, 6), Size = new Size(75, 26) };
            buttonOK.Click += (s, e) => buttonOK_Click(s, e);
            buttonAnuluj.Click += (s, e) => buttonAnuluj_Click(s, e);
            panelPrzyciski = new Panel { Name = "panelPrzyciski", Dock = DockStyle.Bottom, Height = 38 };
            // The extender sits among the buttons: the derived windows order it there (panelPrzyciski.SetChildIndex).
            infraFormExtender = new InfraFormExtender { Name = "infraFormExtender", Visible = false };
            panelPrzyciski.Controls.AddRange(new Control[] { buttonOK, buttonAnuluj, infraFormExtender });
            Controls.Add(panelMid);
            Controls.Add(panelPrzyciski);
            Controls.Add(groupUmowa);
            Controls.Add(groupWybranaOsoba);
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        /// <summary>Kontroler okna umowy (okno pochodne podaje swój).</summary>
        protected virtual ICtrlOknoWybranaUmowaXKOP ReferencjaCtrl
        {
            get { return referencjaCtrl; }
        }

        /// <summary>Uprawnienia operatora z kontekstu kontrolera.</summary>
        protected virtual Uprawnienia UprawnieniaOperatora
        {
            get { return null; }
        }

        /// <summary>Tryb pracy okna; zmiana przestawia kontrolki (TrybReadOnlyZmiana).</summary>
        public TrybPracyOknaEnum TrybPracyOkna
        {
            get { return trybPracyOkna; }
            set { trybPracyOkna = value; TrybReadOnlyZmiana(); }
        }

        /// <summary>Czy okno tylko pokazuje dane (przeglądanie).</summary>
        public bool TrybReadOnly
        {
            get { return trybPracyOkna == TrybPracyOknaEnum.Przegladanie; }
        }

        /// <summary>Przestawia przycisk OK wg trybu (okna pochodne - swoje kontrolki).</summary>
        public virtual void TrybReadOnlyZmiana()
        {
            buttonOK.Enabled = !TrybReadOnly;
        }

        /// <summary>Pokazuje okno dla umowy wybranej osoby kontrolera, modalnie względem okna wywołującego.</summary>
        public virtual void OtworzOknoDoEdycji(Form oknowywolujace, ICtrlOknoWybranaUmowaXKOP referencjaCtrl_par)
        {
            referencjaCtrl = referencjaCtrl_par;
            WczytanieDanychWybranejOsoby();
            TrybReadOnlyZmiana();
            ShowDialog(oknowywolujace);
        }

        /// <summary>Osoba i umowa kontrolera w polach nagłówka okna.</summary>
        protected virtual void WczytanieDanychWybranejOsoby()
        {
            if (ReferencjaCtrl == null) return;
            XKOP osoba = ReferencjaCtrl.ReferencjaXKOP;
            KPKUPiC umowa = ReferencjaCtrl.ReferencjaKPKUPiC;
            imionanazwiskoText.Value = osoba == null ? "" : (osoba.nazwisko + " " + osoba.imie1 + " " + osoba.imie2).Trim();
            if (umowa == null) return;
            symbolnazwaumowyText.Value = ((umowa.nrUmowy ?? "") + " " + (umowa.kodUmowy ?? "")).Trim();
            okreswaznosciodDate.Value = Data(umowa.dataUmowyOd);
            okreswaznoscidoDate.Value = Data(umowa.dataUmowyDo);
            datazakonczDate.Value = Data(umowa.dataZakoncz);
            sposobzakonczText.Value = umowa.kodZakoncz ?? "";
        }

        /// <summary>Data do pola; data minimalna i wcześniejsze (brak daty) - puste pole.</summary>
        private static object Data(DateTime d)
        {
            return d <= XKPConst.DataMinimalna ? (object)DBNull.Value : d;
        }

        /// <summary>Sprawdzenie kontrolki przed zapisem (okna pochodne).</summary>
        protected virtual bool SprawdzKontrolke(object sender)
        {
            return true;
        }

        protected virtual void Control_Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = !SprawdzKontrolke(sender);
        }

        protected virtual void buttonOK_Click(object sender, EventArgs e)
        {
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
