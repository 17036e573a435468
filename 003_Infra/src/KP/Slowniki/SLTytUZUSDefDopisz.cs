/*
 * Edits a KPSlTytUZUSDef in place. The constructor fills a date picker and seven text boxes from
 * the object. The OK click copies the trimmed texts and the date back, stamps the time and
 * operator login, and looks up the algorithm numbers for the insured and payer components. The
 * caller then reads Kpslstytuzusdef, nrAlgUB and nrAlgPL. In change mode the date and the
 * contribution type are locked. No field is checked, so empty boxes are stored as empty strings.
 */
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Slowniki
{
    /// <summary>
    /// Okno dopisania / zmiany definicji tytułu ubezpieczenia ZUS (CntrlKPSlTytUZUSDef): typ składki, od dnia, kody dni,
    /// składek i stóp ubezpieczonego i płatnika, klucz podstawy. nrAlgUB / nrAlgPL: numer algorytmu wyliczającego składkę
    /// ubezpieczonego / płatnika (0 - brak, kontroler dopisuje wtedy algorytm 14). Brakowało go w częściach; napisane z wywołań.
    /// </summary>
    public class SLTytUZUSDefDopisz : Form
    {
        public bool f_Init = true;
        /// <summary>
        /// Both numbers stay 0 until Przepisz runs on OK.
        /// </summary>
        public int nrAlgUB = 0;
        public int nrAlgPL = 0;
        public KPSlTytUZUSDef Kpslstytuzusdef { get; private set; }

        /// <summary>
        /// The index i ties together pola[i], Opisy[i] and wartosci[i], so all three orders must
        /// match.
        /// </summary>
        private readonly TextBox[] pola = new TextBox[7];
        private readonly DateTimePicker dtpOdDnia = new DateTimePicker { Name = "dtpOdDnia", Format = DateTimePickerFormat.Short, Left = 200, Width = 160 };
        private static readonly string[] Opisy = { "Typ składki", "Kod dni ubezpieczenia", "Składnik ubezpieczonego", "Składnik stopy ubezpieczonego",
            "Składnik płatnika", "Składnik stopy płatnika", "Klucz podstawy" };

        public SLTytUZUSDefDopisz(CntrlKPSlTytUZUSDef cntrl, TrybPracyDopiszModyfikujEnum tryb, KPSlTytUZUSDef kpsl, Uprawnienia upr)
        {
            Kpslstytuzusdef = kpsl;
            Text = "Definicja tytułu ubezpieczenia " + kpsl.kodUbZUS;
            Width = 400; Height = 340;
            // The order of these values must match Opisy: typ, kod dni, składnik and stopa of the
            // insured, then of the payer, then klucz.
            string[] wartosci = { kpsl.typSkladki, kpsl.kodDniUbezp, kpsl.kodSklUbezp, kpsl.kodProcSklUbezp, kpsl.kodSklPlatnik, kpsl.kodProcSklPlatnik, kpsl.kluczPodstawy };
            Controls.Add(new Label { Text = "Od dnia", Left = 12, Top = 12, Width = 180 });
            dtpOdDnia.Top = 10;
            // A null date, or one not later than MinDate, leaves the picker on its default date,
            // today, and OK then saves that date.
            if (kpsl.odDnia.HasValue && kpsl.odDnia.Value > dtpOdDnia.MinDate) dtpOdDnia.Value = kpsl.odDnia.Value;
            dtpOdDnia.Enabled = tryb == TrybPracyDopiszModyfikujEnum.Dopisz;
            Controls.Add(dtpOdDnia);
            for (int i = 0; i < pola.Length; i++)
            {
                Controls.Add(new Label { Text = Opisy[i], Left = 12, Top = 42 + i * 30, Width = 180 });
                // A null field shows as empty. Boxes go at 40+i*30, so the last one (i=6) sits at
                // 220, above the buttons at 255.
                pola[i] = new TextBox { Name = "txt" + i, Left = 200, Top = 40 + i * 30, Width = 160, Text = wartosci[i] ?? "" };
                Controls.Add(pola[i]);
            }
            pola[0].Enabled = tryb == TrybPracyDopiszModyfikujEnum.Dopisz;
            Button btnOK = new Button { Name = "btnOK", Text = "OK", Left = 120, Top = 255 };
            Button btnAnuluj = new Button { Name = "btnAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel, Left = 210, Top = 255 };
            // Przepisz runs before DialogResult is set, so if it throws, the modal form stays
            // open. Setting DialogResult closes the form.
            btnOK.Click += (s, e) => { Przepisz(upr); DialogResult = DialogResult.OK; };
            Controls.Add(btnOK); Controls.Add(btnAnuluj);
            AcceptButton = btnOK; CancelButton = btnAnuluj;
        }

        private void Przepisz(Uprawnienia upr)
        {
            KPSlTytUZUSDef k = Kpslstytuzusdef;
            // The date is written back in change mode too, where the disabled picker shows the
            // loaded date or today.
            k.odDnia = dtpOdDnia.Value.Date;
            k.typSkladki = pola[0].Text.Trim(); k.kodDniUbezp = pola[1].Text.Trim(); k.kodSklUbezp = pola[2].Text.Trim(); k.kodProcSklUbezp = pola[3].Text.Trim();
            k.kodSklPlatnik = pola[4].Text.Trim(); k.kodProcSklPlatnik = pola[5].Text.Trim(); k.kluczPodstawy = pola[6].Text.Trim();
            k.dataCzas = DateTime.Now;
            k.oper = upr.Login;
            // Both numbers are looked up again on every OK from the trimmed codes.
            nrAlgUB = NrAlgorytmu(k.kodSklUbezp);
            nrAlgPL = NrAlgorytmu(k.kodSklPlatnik);
        }

        /// <summary>Numer algorytmu wyliczającego składnik (0 - brak).</summary>
        private static int NrAlgorytmu(string kodSkl)
        {
            // Only an exact empty string skips the lookup; Przepisz has already trimmed the code.
            if (kodSkl == "") return 0;
            int[] id = KPAlgorytmy.DajAlgorytmyWyliczajaceSkladnik(kodSkl);
            // When several algorithms compute the component, the first returned id decides the
            // number.
            return id.Length == 0 ? 0 : KPAlgorytmy.DajObiekt(id[0]).nrAlgorytmu.Value;
        }
    }
}
