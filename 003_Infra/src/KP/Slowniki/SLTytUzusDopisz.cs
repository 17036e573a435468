// Okno dopisania / zmiany tytułu ubezpieczenia ZUS (CntrlKPSLTytUZUS.CntrlDopisz i CntrlZmien): brakowało go
// w częściach. Kod (tylko przy dopisaniu) i nazwa tytułu; OK zostawia je w kPSlTytUZus.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Slowniki
{
    /// <summary>
    /// The title passed in is changed in place only by a valid OK. A null title gets a fresh
    /// object, which the caller reads from kPSlTytUZus.
    /// </summary>
    public class SLTytUzusDopisz : Form
    {
        /// <summary>Tytuł dopisywany lub zmieniany.</summary>
        public KPSlTytUZUS kPSlTytUZus;
        private readonly TextBox textKod, textNazwa;

        public SLTytUzusDopisz(CntrlKPSLTytUZUS cntrl, TrybPracyDopiszModyfikujEnum tryb, KPSlTytUZUS tytul)
        {
            kPSlTytUZus = tytul ?? new KPSlTytUZUS();
            bool dopisz = tryb == TrybPracyDopiszModyfikujEnum.Dopisz;
            Text = dopisz ? "Nowy tytuł ubezpieczenia" : "Zmiana tytułu ubezpieczenia";
            ClientSize = new Size(460, 110);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "Kod", Location = new Point(8, 11), AutoSize = true });
            Controls.Add(new Label { Text = "Nazwa", Location = new Point(8, 39), AutoSize = true });
            // In change mode the code is read-only, so the duplicate check below is needed only
            // when adding. The code takes at most 6 characters.
            textKod = new TextBox { Name = "textKod", Location = new Point(80, 8), Size = new Size(60, 20), MaxLength = 6, ReadOnly = !dopisz, Text = kPSlTytUZus.kodUbZUS ?? "" };
            textNazwa = new TextBox { Name = "textNazwa", Location = new Point(80, 36), Size = new Size(370, 20), MaxLength = 200, Text = kPSlTytUZus.nazwa ?? "" };
            Controls.Add(textKod);
            Controls.Add(textNazwa);
            Button ok = new Button { Text = "OK", Location = new Point(280, 74), Size = new Size(80, 26) };
            Button anuluj = new Button { Text = "Anuluj", Location = new Point(370, 74), Size = new Size(80, 26), DialogResult = DialogResult.Cancel };
            // The checks run in order: both fields must be non-empty, then, when adding, the code
            // must be new. Either failure shows a message and keeps the form open.
            ok.Click += (s, e) =>
            {
                if (textKod.Text.Trim().Length == 0 || textNazwa.Text.Trim().Length == 0)
                {
                    OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP003("tytuł ubezpieczenia (kod i nazwa)"));
                    return;
                }
                // The duplicate check uses the trimmed code, the same value that is then stored.
                if (dopisz && KPSlTytUZUS.CzyIstnieje(textKod.Text.Trim()))
                {
                    OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP003("tytuł ubezpieczenia o kodzie " + textKod.Text.Trim() + " już jest"));
                    return;
                }
                // Values are written only after both checks pass, trimmed.
                kPSlTytUZus.kodUbZUS = textKod.Text.Trim();
                kPSlTytUZus.nazwa = textNazwa.Text.Trim();
                DialogResult = DialogResult.OK;
                Close();
            };
            Controls.Add(ok);
            Controls.Add(anuluj);
            // Enter acts like OK and goes through the same checks.
            AcceptButton = ok;
            CancelButton = anuluj;
        }
    }
}
