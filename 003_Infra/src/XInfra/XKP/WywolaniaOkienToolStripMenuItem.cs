using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Infra.XInfra.XKP
{
   /// <summary>
   /// Definicja pozycji menu wywołującego okna dostępne w Aplikacji.
   /// </summary>
    public class WywolaniaOkienToolStripMenuItem : ToolStripMenuItem, IWywolaniaOkienToolStripItem
    {
        private IContainer components = null;

        public WywolaniaOkienToolStripMenuItem()
        {
            InitializeComponent();
            // The item's Name and Text are both "Okno".
            this.Name = this.Text = "Okno";
        }
        public ToolStripItem ZestawToolStripItem
        {
            // Returns this same item, so the item itself is inserted into the menu.
            get { return this; }
        }

        /// <summary>
        /// Metoda inicjuje definicje wszystkich okien dostępnych dla aplikacji. 
        /// Pozycje będą wyspecyfikowane w postaci nowych ToolStripMenuItems, które będą wstawiane w strukturę menu.
        /// Przypisanie wywołań.
        /// </summary>
        /// <param name="wywolanieokien">Kolekcja definicji okien dostępnych dla Aplikacji.</param>
        public void InicjowanieObiektu(IWywolaniaOkienKolekcja wywolanieokien)
        {
            ToolStripItem okno = null;
            // Each call appends items and never clears earlier ones, so calling this again
            // duplicates the entries.
            foreach (IWywolaniaOkienElementKolekcji wyw in wywolanieokien.Values)
            {
                okno = new ToolStripMenuItem();
                okno.Name = wyw.IDElementKolekcji;
                okno.Text = wyw.OPISMENUElementKolekcji;
                // The handler is bound to the element instance, so the element stays referenced
                // for as long as the menu item lives.
                okno.Click += new EventHandler(wyw.ObslugaZdarzenia_Click);
                this.DropDownItems.Add(okno);
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
