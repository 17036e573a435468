/*
 * Dialog that asks for a year and month, then runs the PFRON employment report for it. The
 * constructor defaults the chosen month to the current one, and the Load handler copies that value
 * into the date editor. The OK handler reads the editor back, shows the report's parameter window
 * and, unless it is cancelled, the report itself. Both steps use the permissions passed to the
 * constructor.
 */
using System;
using System.Windows.Forms;

namespace Infra
{
    namespace KP
    {
        namespace PFRON
        {
            /// <summary>
            /// Okno wyświetlane przed wyliczeniem stanu zatrudnienia do składki na FRON za podany miesiąc.
            /// </summary>
            public partial class FrmSredniStanZatrOsNiepWarunki : Form
            {
                private Infra.Bezpieczenstwo.Uprawnienia upr;

                /// <summary>
                /// Konstruktor okna
                /// </summary>
                /// <param name="upr">Uprawnienia</param>
                public FrmSredniStanZatrOsNiepWarunki(Infra.Bezpieczenstwo.Uprawnienia upr)
                {
                    InitializeComponent();
                    this.upr = upr;

                    this.DaneWrowadzone = new Typy.RokMiesiac(DateTime.Today);
                }

                /// <summary>
                /// Dane wprowadzone w okienku
                /// </summary>
                public Typy.RokMiesiac DaneWrowadzone { get; set; }

                private void FrmSredniStanZatrOsNiepWarunki_Load(object sender, EventArgs e)
                {
                    this.ideRokMesiac.Value = this.DaneWrowadzone.PoczatekMiesiaca;
                }


                private void btnOK_Click(object sender, EventArgs e)
                {
                    this.DaneWrowadzone = new Typy.RokMiesiac(ideRokMesiac.Value);
                    

                    using (var rptsrednistanzat = new RptSredniStanZatrOsobNiep(this.upr))
                    {
                        bool ok = rptsrednistanzat.PokazWyborParamtrow(this);
                        if (ok)
                        {
                            rptsrednistanzat.PokazRaport(this.DaneWrowadzone, this);
                        }
                    }

                    // The dialog closes with OK even when the parameter window was cancelled, so
                    // DialogResult alone does not tell whether a report was shown.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }
    }
}
