// Panel danych wybranej umowy osoby (kod i nazwa umowy, okres obowiązywania, zakończenie): brakowało go
// w częściach; używa go okno osoby listy płac (FrmKPLpOsobaEdycja). Umowę wskazuje się identyfikatorem
// (WybranaUmowaId); jej krótkie dane czyta sterownik zatrudnienia zarejestrowany w IoC.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPZATR.Logika;
using Infra.KP.Wspolne.Model;
using Infra.Testy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Komponent
{
    public class UCWarunkiUmowyPanel : UserControl
    {
        private readonly Label lblUmowa;
        private UmowaIdentyfikator wybranaUmowaId;
        private KrotkieDaneUmowy wybranaUmowa;

        public UCWarunkiUmowyPanel()
        {
            lblUmowa = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true };
            Controls.Add(lblUmowa);
        }

        /// <summary>Czy obok danych umowy podpowiadać, że umowę można zmienić.</summary>
        [DefaultValue(false)]
        public bool HelpMoznaZmienicUmowe { get; set; }

        /// <summary>Uprawnienia operatora.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Uprawnienia Uprawnienia { get; set; }

        /// <summary>Osoba, której umowy dotyczy panel.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object WybranaOsoba { get; set; }

        /// <summary>Identyfikator pokazywanej umowy; null czyści panel.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UmowaIdentyfikator WybranaUmowaId
        {
            get { return wybranaUmowaId; }
            set
            {
                wybranaUmowaId = value;
                wybranaUmowa = value == null ? null : IoC.DajObiekt<ICntrlZatrudnienie>().DajUmoweKrotkieDane(value);
                lblUmowa.Text = wybranaUmowa == null ? "" : wybranaUmowa.KodINazwaUmowy + "   od " + wybranaUmowa.DataUmowyOd.ToShortDateString()
                    + (wybranaUmowa.DataUmowyDo == null ? "" : " do " + wybranaUmowa.DataUmowyDo.Value.ToShortDateString())
                    + (wybranaUmowa.DataZakoncz == null ? "" : "   zakończona " + wybranaUmowa.DataZakoncz.Value.ToShortDateString() + " " + wybranaUmowa.KodINazwaZakonczenia);
            }
        }

        /// <summary>Krótkie dane pokazywanej umowy (null, gdy nie wybrano).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public KrotkieDaneUmowy WybranaUmowa
        {
            get { return wybranaUmowa; }
            set { WybranaUmowaId = value == null ? null : value.DajIdentyfikator(); }
        }
    }
}
