// Okno główne startu: menu zadań [InfraExecutable] pogrupowanych w podmenu wg modułu.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.Start
{
    /// <summary>
    /// Main window whose menu bar has one submenu per module. Each item runs its task through
    /// MenuProgramu.Wywolaj.
    /// </summary>
    public class OknoGlowne : Form
    {
        private readonly MenuProgramu menu;

        public OknoGlowne(MenuProgramu menu, Uprawnienia upr)
        {
            this.menu = menu;
            Text = "INFRA - " + upr.DajOpisUzytkownika(upr.Login) + " (" + upr.Login + ")";
            Width = 900;
            Height = 600;
            WindowState = FormWindowState.Maximized;

            MenuStrip pasek = new MenuStrip();
            // Rozwinięte menu Mono nie przewija się: moduł z większą liczbą pozycji, niż zmieści ekran, dzieli się na
            // podmenu po tyle pozycji, ile się mieści, opisane pierwszą i ostatnią pozycją.
            int naEkran = Math.Max(5, (Screen.PrimaryScreen.WorkingArea.Height - 40) / 24);
            // DajPozycje sorts by module, then description, and GroupBy keeps first-occurrence
            // order, so modules and items stay alphabetical.
            foreach (var modul in menu.DajPozycje().GroupBy(p => p.Modul))
            {
                ToolStripMenuItem podmenu = new ToolStripMenuItem(modul.Key);
                List<PozycjaMenu> pozycje = modul.ToList();
                for (int i = 0; i < pozycje.Count; i += naEkran)
                {
                    ToolStripMenuItem czesc = podmenu;
                    // Chunks are added only when a module exceeds naEkran. Example: a working area
                    // of 1000 px gives (1000-40)/24 = 40, so 100 items become three sub-submenus
                    // of 40, 40 and 20. A module of 40 items or fewer goes straight into podmenu.
                    if (pozycje.Count > naEkran)
                    {
                        List<PozycjaMenu> zakres = pozycje.Skip(i).Take(naEkran).ToList();
                        czesc = new ToolStripMenuItem(zakres[0].Opis + "  …  " + zakres[zakres.Count - 1].Opis);
                        podmenu.DropDownItems.Add(czesc);
                    }
                    foreach (PozycjaMenu p in pozycje.Skip(i).Take(naEkran))
                    {
                        PozycjaMenu pozycja = p;
                        czesc.DropDownItems.Add(new ToolStripMenuItem(p.Opis, null, (s, e) => Uruchom(pozycja)));
                    }
                }
                pasek.Items.Add(podmenu);
            }
            MainMenuStrip = pasek;
            Controls.Add(pasek);

            StatusStrip stan = new StatusStrip();
            // The count comes from SetBaza/SetUprawnienia failures collected by Inicjuj, so that
            // must have run before this window is built.
            stan.Items.Add(menu.Bledy.Count == 0 ? "Gotowy" : "Błędy inicjacji klas: " + menu.Bledy.Count);
            Controls.Add(stan);
        }

        /// <summary>
        /// A missing permission shows just its message as a warning. Any other failure shows the
        /// full exception text as an error. The finally block restores the cursor either way.
        /// </summary>
        private void Uruchom(PozycjaMenu p)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // This window is passed as the parent for task methods that take an owner window.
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
