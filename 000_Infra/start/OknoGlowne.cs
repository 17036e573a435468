// Okno główne startu: menu zadań [InfraExecutable] pogrupowanych w podmenu wg modułu.
using System;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.Start
{
    public class OknoGlowne : Form
    {
        private readonly MenuProgramu menu;

        public OknoGlowne(MenuProgramu menu, Uprawnienia upr)
        {
            this.menu = menu;
            Text = "INFRA - " + upr.DajOpisUzytkownika(upr.Login) + " (" + upr.Login + ")";
            Width = 900;
            Height = 600;

            MenuStrip pasek = new MenuStrip();
            foreach (var modul in menu.DajPozycje().GroupBy(p => p.Modul))
            {
                ToolStripMenuItem podmenu = new ToolStripMenuItem(modul.Key);
                foreach (PozycjaMenu p in modul)
                {
                    PozycjaMenu pozycja = p;
                    podmenu.DropDownItems.Add(new ToolStripMenuItem(p.Opis, null, (s, e) => Uruchom(pozycja)));
                }
                pasek.Items.Add(podmenu);
            }
            MainMenuStrip = pasek;
            Controls.Add(pasek);

            StatusStrip stan = new StatusStrip();
            stan.Items.Add(menu.Bledy.Count == 0 ? "Gotowy" : "Błędy inicjacji klas: " + menu.Bledy.Count);
            Controls.Add(stan);
        }

        private void Uruchom(PozycjaMenu p)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                menu.Wywolaj(p, this);
            }
            catch (BrakUprawnienException e)
            {
                MessageBox.Show(this, e.Message, p.Opis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.ToString(), p.Opis, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
