// Stand-in for ObInfDOK, the outside library of personnel documents (Word templates filled with markers,
// printed and stored by category and type), which no registry serves and Word is not here. Templates and
// stored documents are files in the folder named by the environment variable INFRA_DOKUMENTY ("dokumenty"
// beside the program without it), one subfolder a category and type. Druk keeps the markers it is given and
// writes the filled document as text, one "MARKER=value" line a marker (a marker given several times keeps
// every value, one line each, in call order); printing writes the same file, and a stored document printed again
// without markers is written as it is; its window shows the file written.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ObInfDOK
{
    /// <summary>Stored documents of the current category and type.</summary>
    public static class Dokumenty
    {
        private static string kategoria = "", typ = "";

        public static void SetKategoria(string k) { kategoria = k ?? ""; }
        public static void SetTyp(string t) { typ = t ?? ""; }

        internal static string Folder(string k, string t)
        {
            string f = Environment.GetEnvironmentVariable("INFRA_DOKUMENTY");
            if (string.IsNullOrEmpty(f)) f = Path.Combine(Start.Katalog ?? AppDomain.CurrentDomain.BaseDirectory, "dokumenty");
            return Path.Combine(Path.Combine(f, k ?? ""), t ?? "");
        }

        /// <summary>Path of the stored document (or template) of the category and type.</summary>
        public static string DajDokument(string k, string t, string nazwa) { return Path.Combine(Folder(k, t), nazwa ?? ""); }

        /// <summary>Stores the file under the name in the current category and type; false when the file is missing.</summary>
        public static bool ZapiszDokument(string nazwa, string plik)
        {
            if (string.IsNullOrEmpty(plik) || !File.Exists(plik)) return false;
            Directory.CreateDirectory(Folder(kategoria, typ));
            File.Copy(plik, DajDokument(kategoria, typ, nazwa), true);
            return true;
        }

        public static void UsunDokument(string nazwa)
        {
            string p = DajDokument(kategoria, typ, nazwa);
            if (File.Exists(p)) File.Delete(p);
        }
    }

    public class UstawieniaDrukowaniaWorda
    {
        public string Printer { get; set; }
    }

    /// <summary>A document being filled from a template; shown as the list of its markers.</summary>
    public class Druk : Form
    {
        public static bool PokazDokument, Zapamietaj, TylkoOdczyt, PozwolNaWyjscieBezZapamietania, PokazacSplash, WyborDrukarki;
        public static string ZapamietajDokumentJako;
        public static UstawieniaDrukowaniaWorda UstawieniaDrukowania;

        private readonly string szablon;
        private readonly List<KeyValuePair<string, string>> znaczniki = new List<KeyValuePair<string, string>>();

        public Druk(string szablon)
        {
            this.szablon = szablon ?? "";
            Text = Path.GetFileName(this.szablon);
            TextBox pole = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(pole);
            Controls.Add(ok);
            AcceptButton = ok;
            Load += (s, e) => { Zapisz(); pole.Lines = File.ReadAllLines(NazwaDokumentyDoZapisuNaDysk); pole.Select(0, 0); };
        }

        /// <summary>File the filled document was written to (null before it is written).</summary>
        public string NazwaDokumentyDoZapisuNaDysk { get; private set; }

        public void ZapamietajZnacznik(string znacznik, string wartosc)
        {
            znaczniki.Add(new KeyValuePair<string, string>(znacznik, wartosc ?? ""));
        }

        private string[] Linie() { return znaczniki.Select(z => z.Key + "=" + z.Value).ToArray(); }

        private void Zapisz()
        {
            string nazwa = string.IsNullOrEmpty(ZapamietajDokumentJako) ? Path.GetFileNameWithoutExtension(szablon) : ZapamietajDokumentJako;
            NazwaDokumentyDoZapisuNaDysk = Path.Combine(Path.GetTempPath(), nazwa + ".txt");
            // A stored document printed again (no markers given) is printed as it is.
            File.WriteAllLines(NazwaDokumentyDoZapisuNaDysk, znaczniki.Count == 0 && File.Exists(szablon) ? File.ReadAllLines(szablon) : Linie());
        }

        public void ZapiszBezEdycji() { Zapisz(); }
        public void DrukujBezEdycji() { Zapisz(); }
        public void DrukujIZapiszBezEdycji() { Zapisz(); }
    }
}
