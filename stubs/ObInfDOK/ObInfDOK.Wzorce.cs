// Stand-in for ObInfDOK (see ObInfDOK.cs): the library's environment (Start) and its document templates (Wzorce).
// A template is a file in the subfolder "wzorce" of its category and type folder (Dokumenty.Folder); its symbol is
// the file name, its description the first line of the file "<symbol>.opis" beside it (the symbol without it).
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ObInfDOK
{
    /// <summary>The library's environment: connection text and the program's folder.</summary>
    public static class Start
    {
        public static string Polaczenie { get; private set; }
        /// <summary>Folder the documents folder "dokumenty" lies in when INFRA_DOKUMENTY is not set.</summary>
        public static string Katalog { get; private set; }

        public static void UstawSrodowisko(string polaczenie, string katalog)
        {
            Polaczenie = polaczenie;
            Katalog = katalog;
        }

        /// <summary>Window of the templates of the type and category: adds a template from a file, removes one.</summary>
        public static void WybierzWzorzec(string typ, string kategoria, IWin32Window okno)
        {
            using (Form f = new Form { Name = "WybierzWzorzec", Text = "Wzorce dokumentów " + kategoria + " - " + typ, Width = 500, Height = 400 })
            {
                ListBox lista = new ListBox { Dock = DockStyle.Fill };
                FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35 };
                Button dodaj = new Button { Text = "Dodaj" }, usun = new Button { Text = "Usuń" };
                Button zamknij = new Button { Text = "Zamknij", DialogResult = DialogResult.Cancel };
                Action odswiez = () => { lista.Items.Clear(); foreach (string s in Wzorce.DajSymbole(kategoria, typ)) lista.Items.Add(s); };
                dodaj.Click += (s, e) =>
                {
                    using (OpenFileDialog d = new OpenFileDialog())
                        if (d.ShowDialog(f) == DialogResult.OK) { Wzorce.Zapisz(kategoria, typ, Path.GetFileName(d.FileName), d.FileName); odswiez(); }
                };
                usun.Click += (s, e) => { if (lista.SelectedItem != null) { Wzorce.Usun(kategoria, typ, (string)lista.SelectedItem); odswiez(); } };
                przyciski.Controls.AddRange(new Control[] { dodaj, usun, zamknij });
                f.Controls.Add(lista);
                f.Controls.Add(przyciski);
                f.CancelButton = zamknij;
                odswiez();
                f.ShowDialog(okno);
            }
        }
    }

    /// <summary>A document template: category, type, symbol and description.</summary>
    public class Wzorce
    {
        private static string kategoria = "", typ = "";

        public string kategoriaWz, typWz, symbol, opis;

        public static void SetKategoria(string k) { kategoria = k ?? ""; }
        public static void SetTyp(string t) { typ = t ?? ""; }

        /// <summary>Category and type set by SetKategoria / SetTyp (read by the template picker WzorceCntrl).</summary>
        internal static string Kategoria { get { return kategoria; } }
        internal static string Typ { get { return typ; } }

        private static string Folder(string k, string t) { return Path.Combine(Dokumenty.Folder(k, t), "wzorce"); }

        /// <summary>Path of the template file.</summary>
        public static string DajDokument(string k, string t, string symbol) { return Path.Combine(Folder(k, t), symbol ?? ""); }

        /// <summary>Symbols of the templates of the category and type, in name order.</summary>
        public static string[] DajSymbole(string k, string t)
        {
            string f = Folder(k, t);
            if (!Directory.Exists(f)) return new string[0];
            return Directory.GetFiles(f).Where(p => !p.EndsWith(".opis")).Select(Path.GetFileName).OrderBy(s => s).ToArray();
        }

        /// <summary>The template; null when its file is missing.</summary>
        public static Wzorce DajObiekt(string k, string t, string symbol)
        {
            if (!File.Exists(DajDokument(k, t, symbol))) return null;
            string plikOpisu = DajDokument(k, t, symbol) + ".opis";
            string opis = File.Exists(plikOpisu) ? File.ReadLines(plikOpisu).FirstOrDefault() ?? "" : symbol;
            return new Wzorce { kategoriaWz = k, typWz = t, symbol = symbol, opis = opis };
        }

        /// <summary>Fills the table "Wzorce" of the data set (kategoria, typ, symbol, opis) with the templates.</summary>
        public static void DajWszystkoKategoriaTyp(DataSet ds, string k, string t)
        {
            DataTable dt = ds.Tables["Wzorce"] ?? ds.Tables.Add("Wzorce");
            foreach (string c in new[] { "kategoria", "typ", "symbol", "opis" })
                if (!dt.Columns.Contains(c)) dt.Columns.Add(c, typeof(string));
            foreach (string s in DajSymbole(k, t))
            {
                DataRow r = dt.NewRow();
                r["kategoria"] = k; r["typ"] = t; r["symbol"] = s; r["opis"] = DajObiekt(k, t, s).opis;
                dt.Rows.Add(r);
            }
        }

        /// <summary>Stores the file as the template of the symbol.</summary>
        public static void Zapisz(string k, string t, string symbol, string plik)
        {
            Directory.CreateDirectory(Folder(k, t));
            File.Copy(plik, DajDokument(k, t, symbol), true);
        }

        public static void Usun(string k, string t, string symbol)
        {
            foreach (string p in new[] { DajDokument(k, t, symbol), DajDokument(k, t, symbol) + ".opis" })
                if (File.Exists(p)) File.Delete(p);
        }
    }
}
