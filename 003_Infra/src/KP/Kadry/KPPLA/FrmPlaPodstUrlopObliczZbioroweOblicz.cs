// Parametry zbiorowego przeliczenia podstaw urlopu miesiąca (CntrlKPPla.KPPLA_PodstUrlop_AkcjeZbiorowe_Oblicz; okno
// brakowało w częściach): składnik urlopu, rok i miesiąc; retOK - zatwierdzone.
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.KP.Kadry.KPPLA
{
    public class FrmPlaPodstUrlopObliczZbioroweOblicz : OknoParametrowKPPLA
    {
        private readonly TextBox txtKodSklU = new TextBox { Name = "txtKodSklU" };
        /// <summary>
        /// Year and month start at today's date, limited to 1900-2999 and 1-12.
        /// </summary>
        private readonly NumericUpDown nudRok = new NumericUpDown { Name = "nudRok", Minimum = 1900, Maximum = 2999, Value = DateTime.Today.Year };
        private readonly NumericUpDown nudMc = new NumericUpDown { Name = "nudMc", Minimum = 1, Maximum = 12, Value = DateTime.Today.Month };

        /// <summary>
        /// The caller reads these after the dialog closes. retOK stays false on cancel, because
        /// only the OK click sets it.
        /// </summary>
        public bool retOK;
        public string retKodSklU;
        public int retRok;
        public int retMC;

        public FrmPlaPodstUrlopObliczZbioroweOblicz(Uprawnienia upr) : base("Podstawy urlopu - zbiorowe przeliczanie miesiąca")
        {
            Dodaj("Składnik urlopu", txtKodSklU);
            Dodaj("Rok", nudRok);
            Dodaj("Miesiąc", nudMc);
            btnOK.Click += delegate
            {
                retOK = true;
                // The component code is trimmed and may be empty; the decimal values of both
                // spinners are cast to int.
                retKodSklU = txtKodSklU.Text.Trim();
                retRok = (int)nudRok.Value;
                retMC = (int)nudMc.Value;
            };
        }
    }
}
