// Pole wyboru roku i miesiąca z kalendarzem (rok / miesiąc obrachunku w warunkach wydruku listy płac,
// FrmWydrukWarunki): brakowało go w częściach. Opis pola z lewej, wybór miesiąca (DateTimePicker
// w formacie rrrr/mm); zmiana miesiąca zgłasza RokMiesiacChanged.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Typy;

namespace Infra.KP.Kadry.KPEKP_HARCZP.Widok
{
    public class UCRokMiesiacKal : UserControl
    {
        private readonly Label lblNazwa;
        private readonly DateTimePicker dtpMiesiac;

        /// <summary>Zmiana wybranego miesiąca.</summary>
        public event EventHandler RokMiesiacChanged;

        public UCRokMiesiacKal()
        {
            lblNazwa = new Label { Dock = DockStyle.Left, Width = 90, TextAlign = ContentAlignment.MiddleLeft, Visible = false };
            dtpMiesiac = new DateTimePicker { Dock = DockStyle.Fill, Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy/MM", ShowUpDown = true };
            dtpMiesiac.ValueChanged += (s, e) => { if (RokMiesiacChanged != null) RokMiesiacChanged(this, EventArgs.Empty); };
            Controls.Add(dtpMiesiac);
            Controls.Add(lblNazwa);
        }

        /// <summary>Nazwa pola (w komunikatach walidacji i w opisie obok pola).</summary>
        public string _NazwaPola { get { return lblNazwa.Text; } set { lblNazwa.Text = value; } }

        /// <summary>Czy pokazywać opis pola obok wyboru miesiąca.</summary>
        [DefaultValue(false)]
        public bool PokazujKomentarz { get { return lblNazwa.Visible; } set { lblNazwa.Visible = value; } }

        /// <summary>Czy wybór miesiąca jest wymagany.</summary>
        [DefaultValue(false)]
        public bool _Wymagane { get; set; }

        /// <summary>Uprawnienia operatora.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Uprawnienia Uprawnienia { get; set; }

        /// <summary>Wybrany miesiąc (null, gdy pole jest wyłączone).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RokMiesiac? WybranyMiesiac { get { return Enabled ? new RokMiesiac(dtpMiesiac.Value) : (RokMiesiac?)null; } }

        /// <summary>Ustawia wybrany miesiąc.</summary>
        public void WybierzMiesiac(RokMiesiac rokMiesiac)
        {
            dtpMiesiac.Value = rokMiesiac.PoczatekMiesiaca;
        }
    }
}
