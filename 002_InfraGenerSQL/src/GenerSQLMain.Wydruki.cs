/*
 * Builds text reports about the database schema and two web-service logs, writes each report to
 * the file chosen in openFileDialog, and then opens that file with Process.Start. PiszStrukture
 * prints one table, either as a column/index/key/trigger listing taken from analBazy or as a
 * CREATE TABLE script from dajStringSQL. The column reports share one index built by
 * DajPosortowanePola and DopiszPolaTabel: a SortedList whose key is the column name padded to 50
 * characters followed by the table name, which the readers split again at position 50. Several
 * handlers reuse the form's fields pola, kluczeObce, kluczObcy and poleTabeli, show progress on
 * wiatrak, and finish by calling UsunZaznaczeniaCheckBoxa.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using System.Data;
using System.Diagnostics;
///\addtogroup modulGeneratorSQL
///@{
namespace Infra.GenerSQL
{
  /// <summary>
  /// Program pozwala wydrukować definicje tabel, procedur, itp
  /// </summary>
  public partial class GenerSQLMain : System.Windows.Forms.Form
  {
    ///<summary>
    ///Funkcja pisze definicję tabeli
    ///</summary>
    private void PiszStrukture(string tabela, StreamWriter plikTxt, bool pTekst)
    {
        // pTekst chooses between two outputs: a fixed-width listing of columns, indexes, outgoing
        // and incoming foreign keys and triggers, or the CREATE TABLE script. The caller owns
        // plikTxt and closes it; this method only writes lines.
        plikTxt.WriteLine("Definicja tabeli " + tabela + "                       " + DateTime.Now.ToString());
        plikTxt.WriteLine();
        string pom;
        string typ;
        bool wyswietlilem ;

        if (pTekst)
        {
            plikTxt.WriteLine("------------------------------------------------------------------------------");
            plikTxt.WriteLine("| Lp |  Nazwa kolumny              |    Typ    | Rozmiar |Null|Wart. domyślna|");
            plikTxt.WriteLine("------------------------------------------------------------------------------");
            // pola is a shared form field that is reused for columns, key columns and index
            // members. Clear empties whatever list the field still points to before it is pointed
            // at the new list returned by analBazy.
            pola.Clear();
            pola = analBazy.DajDefPolTabeli(tabela);
            foreach (Infra.Narzedzia.DefPolTabeli pole in pola)
            {
                        // Builds the row prefix from fixed widths. Example: position 7, name Id,
                        // type int gives " " + "  7" + ".  " (7 characters), then the name padded
                        // to 30 and the type padded to 10, so the size column starts at character
                        // 48.
                        pom = " " + pole.pozycja.ToString().PadLeft(3, ' ') + ".  ";
                        pom = pom + pole.nazwa.PadRight(30, ' ') + pole.typ.PadRight(10, ' ');
                        typ = pole.typ.ToUpper();
                        // The switch uses the upper-cased type, so the catalog's letter case does
                        // not matter. Character types print rozmiar. Numeric types print
                        // precision,scale. INT and SMALLINT print IDENTITY(1,1) only when
                        // isIdentity equals 1. Any other type gets blanks.
                        switch (typ)
                        {
                            case "CHAR":
                            case "VARCHAR":
                            case "TEXT":
                            case "NVARCHAR":
                                pom = pom + pole.rozmiar.ToString().PadLeft(7, ' ') + "   ";
                                break;
                            case "DECIMAL":
                            case "MONEY":
                            case "FLOAT":
                            case "NUMERIC":
                            case "REAL":
                                // Example: precision 18 and scale 2 give "     18" + "," + "2 ",
                                // that is "     18,2 ".
                                pom = pom + pole.precyzja.ToString().PadLeft(7, ' ') + ",";
                                pom = pom + pole.skala.ToString().PadRight(2, ' ');
                                break;
                            case "INT":
                            case "SMALLINT":
                                pom += (pole.isIdentity == 1 ? "IDENTITY(1,1)" : "            ");
                                break;
                            default:
                                pom += "          ";
                                break;
                        }
                        // PadRight(62) lines up the NULL column whatever width the type-specific
                        // part had. If the row is already longer than 62 characters, PadRight
                        // leaves it unchanged and the column moves right.
                        if (pole.nullable)
                            pom = pom.PadRight(62) + "NULL     ";
                        else
                            pom = pom.PadRight(62) + "         ";
                        // The default value is appended as it comes, so a long default only makes
                        // the line longer.
                        pom += pole.wartoscDomyslna;
                        plikTxt.WriteLine(pom);
            }
            pola.Clear();
            pola = analBazy.DajPKTabeli(tabela);
            wyswietlilem  = false;
            // The index section, with its dotted separator, is written only when CzyTabelaMaIndeks
            // reports at least one index.
            if (analBazy.CzyTabelaMaIndeks(tabela))
            {
                if (!wyswietlilem)
                {
                    plikTxt.WriteLine("- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -");
                    plikTxt.WriteLine();
                    wyswietlilem = true;
                }
                plikTxt.WriteLine("Indeksy:");
                ArrayList nazwyIndeksow = analBazy.DajNazwyIndeksowTabeli(tabela);

                // Usuwam ewentualne indeksy z PrimeryKey, które mogły zostać odczytane, jeżeli nazwa zawierała inny schemat
                for (int j = nazwyIndeksow.Count - 1; j >= 0; j--)
                {
                    // The loop runs backwards so that Remove does not shift entries that have not
                    // been visited yet. A name with _PK after its first character is kept only
                    // when it equals the table name plus _PK, ignoring case. For table Osoby,
                    // OSOBY_PK stays and Inny_PK is dropped.
                    string pom2 = nazwyIndeksow[j].ToString();
                    if (pom2.LastIndexOf("_PK") > 0)
                    {
                        if (pom2.ToUpper() != tabela.ToUpper() + "_PK")
                            nazwyIndeksow.Remove(pom2);
                    }
                }

                foreach (string nazwaIndeksu in nazwyIndeksow)
                {
                    string pk = ":";
                    // A name is labelled as a primary key when _PK occurs after its first
                    // character, or when its last PK_ is at the very start, which means the name
                    // begins with PK_.
                    if (nazwaIndeksu.LastIndexOf("_PK") > 0 || nazwaIndeksu.LastIndexOf("PK_") == 0)
                    {
                        pk = " (Primary Key):";
                    }
                    plikTxt.WriteLine();
                    plikTxt.WriteLine("   " + nazwaIndeksu + pk);
                    // pola is reassigned for every index, so it holds only the member columns of
                    // the current index when they are printed below.
                    pola = analBazy.DajNazwyCzlonowIndeksuTabeli(tabela, nazwaIndeksu);
                    foreach (string pole in pola)
                    {
                        plikTxt.WriteLine("             " + pole);
                    }
                }
            }
            kluczeObce.Clear();
            // DajFKTabeli returns one entry per key column. Consecutive entries with the same
            // nazwaKlucza form one composite key. The outer loop prints a key's header once, and
            // the inner while prints all of its column pairs.
            kluczeObce = analBazy.DajFKTabeli(tabela);
            string referr = "";
            wyswietlilem = false;
            // wyswietlilem makes sure the section heading is written once, and only when at least
            // one foreign key exists.
            for (int obiektFK = 0; obiektFK < kluczeObce.Count; obiektFK++)
            {
                if (!wyswietlilem)
                {
                    plikTxt.WriteLine("- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -");
                    plikTxt.WriteLine();
                    plikTxt.WriteLine("Odwołania do innych tabel (Foreign key):");
                    plikTxt.WriteLine();
                    wyswietlilem = true;
                }
                kluczObcy = (Infra.Narzedzia.KluczeObce)kluczeObce[obiektFK];
                // For outgoing keys, kluczObcy.tabela is the referenced table. It is used in the
                // arrow line and to look up that table's primary key.
                referr = kluczObcy.tabela;
                plikTxt.WriteLine(kluczObcy.nazwaKlucza);
                plikTxt.WriteLine("   " + tabela + " --> " + referr + "     On update " + kluczObcy.updateRule + "  On delete " + kluczObcy.deleteRule);
                pola.Clear();
                // The referenced table's primary key columns supply the right-hand side of each
                // pair, matched by position and not by column name.
                pola = analBazy.DajPKTabeli(referr);
                int i = 0;
                string nazwaKlucza = kluczObcy.nazwaKlucza;
                // Pairs each foreign-key row with the referenced table's primary-key column at the
                // same position i. It stops at the end of that key's rows (the next row belongs to
                // another key) or of the primary key's columns.
                while (obiektFK + i < kluczeObce.Count && ((Infra.Narzedzia.KluczeObce)kluczeObce[obiektFK + i]).nazwaKlucza == nazwaKlucza && i < pola.Count)
                {
                    kluczObcy = (Infra.Narzedzia.KluczeObce)kluczeObce[obiektFK + i];
                    referr = kluczObcy.tabela;
                    plikTxt.WriteLine("     " + kluczObcy.pole.PadRight(15, ' ') + " -> " + pola[i].ToString());
                    i++;
                }
                // Adds i - 1 because the for statement adds one more. Example: a key whose rows
                // start at entry 2 and that has 3 columns sets obiektFK to 4, so the next
                // iteration starts at entry 5, the first row of the next key.
                obiektFK = obiektFK + i - 1;
            }
            kluczeObce.Clear();
            // DajFKDoTabeli returns keys in other tables that point at this table. Here
            // kluczObcy.tabela is the referencing table, so the arrow is printed from it to this
            // table.
            kluczeObce = analBazy.DajFKDoTabeli(tabela, true);
            referr = "";
            pola.Clear();
            // This table's primary key is read once before the loop, because every incoming key
            // refers to it.
            pola = analBazy.DajPKTabeli(tabela);
            wyswietlilem = false;
            for (int obiektFK = 0; obiektFK < kluczeObce.Count; obiektFK++)
            {
                if (!wyswietlilem)
                {
                    plikTxt.WriteLine("- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -");
                    plikTxt.WriteLine();
                    plikTxt.WriteLine("Odwołania z innych tabel:");
                    plikTxt.WriteLine();
                    wyswietlilem = true;
                }
                kluczObcy = (Infra.Narzedzia.KluczeObce)kluczeObce[obiektFK];
                referr = kluczObcy.tabela;
                plikTxt.WriteLine(kluczObcy.nazwaKlucza);
                plikTxt.WriteLine("   " + referr + " --> " + tabela + "     On update " + kluczObcy.updateRule + "  On delete " + kluczObcy.deleteRule);
                int i = 0;
                string nazwaKlucza = kluczObcy.nazwaKlucza;
                // Same position pairing as for outgoing keys: the i-th referencing column maps to
                // the i-th column of this table's primary key, up to the end of that key's rows.
                while (obiektFK + i < kluczeObce.Count && ((Infra.Narzedzia.KluczeObce)kluczeObce[obiektFK + i]).nazwaKlucza == nazwaKlucza && i < pola.Count)
                {
                    kluczObcy = (Infra.Narzedzia.KluczeObce)kluczeObce[obiektFK + i];
                    referr = kluczObcy.tabela;
                    plikTxt.WriteLine("     " + kluczObcy.pole.PadRight(15, ' ') + " -> " + pola[i].ToString());
                    i++;
                }
                // Skips past the rows of the key just printed, as in the outgoing-key loop above.
                obiektFK = obiektFK + i - 1;
            }
            // Trigger names are printed one per line under their own heading, and only when the
            // list is not empty.
            ArrayList trigery = analBazy.DajNazwyTriggerowTablicy(tabela);
            wyswietlilem = false;
            for (int i = 0; i < trigery.Count; i++)
            {
                if (!wyswietlilem)
                {
                    plikTxt.WriteLine("- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -");
                    plikTxt.WriteLine();
                    plikTxt.WriteLine("Triggery:");
                    plikTxt.WriteLine();
                    wyswietlilem = true;
                }
                plikTxt.WriteLine (trigery[i].ToString());
            }
            // The closing rule is written whenever the text listing is produced, even if only the
            // column section had content.
            plikTxt.WriteLine("---------------------------------------------------------------------------");
            plikTxt.WriteLine();
        }
        else
        {
            // The script comes back as one string with '|' between lines. Splitting on '|' turns
            // each piece into a file line, so a '|' inside the script text would also start a new
            // line.
            string tekstSQL = dajStringSQL.DajKomendeCreateTable(tabela);
            string[] wierszKodu = tekstSQL.Split('|');
            for (int i = 0; i < wierszKodu.Length; i++)
            {
                plikTxt.WriteLine(wierszKodu[i]);
            }
            plikTxt.WriteLine();
            plikTxt.WriteLine();
            plikTxt.WriteLine();
            plikTxt.WriteLine();
        }
    }

    ///<summary>
    ///Przycisk Zakończ
    ///</summary>
    private void btnExit_Click(object sender, System.EventArgs e)
    {
        this.Close();
    }
    ///<summary>
    ///Funkcja drukuje posortowaną historię zmian w polach.
    ///</summary>
    private void sprPola_Click(object sender, System.EventArgs e)
    {
        // Reads every table in both lists, checked or not, and reports columns that share a name
        // but differ in type, size, precision or scale between tables.
        ArrayList wybraneTabele = new ArrayList();
        ArrayList polaWTabeli = new ArrayList();
        SortedList polaTabel = new SortedList();
        StreamWriter plikTxt;
        for (int i = 0; i < tabeleCheck.Items.Count; i++)
            wybraneTabele.Add(tabeleCheck.Items[i].ToString().Substring(5).Replace(" - Log", "").Trim());
        for (int j = 0; j < tabeleTechniczne.Items.Count; j++)
            wybraneTabele.Add(tabeleTechniczne.Items[j].ToString().Substring(4, tabeleTechniczne.Items[j].ToString().Length - 4).Trim());
        // Cancelling the dialog returns before any database reads or file writes.
        if (openFileDialog.ShowDialog() != DialogResult.OK)
            return;
        Cursor.Hide();
        wiatrak.Visible = true;
        wiatrak.Minimum = 0;
        // The progress bar counts tables, and each one advances it by one after its columns have
        // been indexed.
        wiatrak.Maximum = wybraneTabele.Count;
        wiatrak.Value = 0;
        // StreamWriter with only a path creates the file, or overwrites an existing one, using
        // UTF-8.
        plikTxt = new StreamWriter(openFileDialog.FileName);
        this.Refresh();
        foreach (string tabela in wybraneTabele)
        {
            polaWTabeli = analBazy.DajDefPolTabeli(tabela);
            // Every column of the table is added to the shared SortedList. The comparison itself
            // runs only once, after all tables are read, because a name's group must hold every
            // table before it is checked.
            DopiszPolaTabel(tabela, polaWTabeli, ref polaTabel);
            wiatrak.Value++;
        }
        SprPolaTabel(polaTabel, plikTxt);
        plikTxt.Close();
        // Opens the finished report with the application registered for its file type.
        Process.Start(openFileDialog.FileName);
        UsunZaznaczeniaCheckBoxa();
        wiatrak.Visible = false;
        Cursor.Show();
    }
    ///<summary>
    ///Wczytuje pola tabeli oraz dodaje do posortowanej listy pól (tworzy klucz)
    ///</summary>
    private void DopiszPolaTabel(string tabela, ArrayList pola, ref SortedList polaTabel)
    {
        foreach (Infra.Narzedzia.DefPolTabeli pole in pola)
        {
            // Example key: "Id" padded with 48 spaces followed by "Osoby". Because SortedList
            // orders keys by string comparison, entries group by column name and then by table.
            // Add throws ArgumentException if the same table is added twice. A column name longer
            // than 50 characters is not padded, so the table name no longer starts at position 50.
            polaTabel.Add(pole.nazwa.PadRight(50, ' ') + tabela, pole);
        }
    }
    ///<summary>
    ///Sprawdza pola tabeli, grupując po nazwie pola
    ///</summary>
    private void SprPolaTabel(SortedList pola, StreamWriter plikTxt)
    {
        // nazwa starts empty, so the first entry always opens a group unless its column name is
        // itself empty.
        string nazwa = "";
        string tabela = "";
        poleTabeli.nazwa = "";
        Infra.Narzedzia.DefPolTabeli pole;
        string klucz;
        foreach (DictionaryEntry item in pola)
        {
            pole = (Infra.Narzedzia.DefPolTabeli)item.Value;
            if (nazwa != pole.nazwa)
            {
                nazwa = pole.nazwa;
                // Wczytujemy nazwę tabeli występującej przy pierwszym egzemplarzu pola
                klucz = (string)item.Key;
                // The table name is everything in the key after the 50-character padded column
                // name. It is saved for the group's first entry so that later mismatches can be
                // printed against it.
                tabela = klucz.Substring(50, klucz.Length - 50);
                // Kolejne egzemplarze pola są porównywane z tym polem
                poleTabeli = pole;
            }
            // Each entry is compared with its group's first entry, not with the entry before it.
            // Example: sizes 10, 20 and 20 in three tables produce two reports, both against the
            // 10. The first entry equals itself, so it never reports.
            if (poleTabeli.nazwa == pole.nazwa && (poleTabeli.precyzja != pole.precyzja ||
                poleTabeli.rozmiar != pole.rozmiar || poleTabeli.skala != pole.skala || poleTabeli.typ != pole.typ))
            {
                klucz = (string)item.Key;
                plikTxt.WriteLine(tabela.PadRight(20, ' ') + (nazwa + ":").PadRight(20, ' ') + poleTabeli.typ.ToString().PadRight(10, ' ') + poleTabeli.rozmiar.ToString().PadLeft(5, ' ') + poleTabeli.precyzja.ToString().PadLeft(5, ' ') + "." + poleTabeli.skala.ToString());
                // The second line of a pair shows the current entry, with its table name taken
                // from its own key. A blank line then separates the pairs.
                plikTxt.WriteLine(klucz.Substring(50, klucz.Length - 50).PadRight(50, ' ') + (pole.nazwa + ":").PadRight(50, ' ') + pole.typ.ToString().PadRight(10, ' ') + pole.rozmiar.ToString().PadLeft(5, ' ') + pole.precyzja.ToString().PadLeft(5, ' ') + "." + pole.skala.ToString());
                plikTxt.WriteLine();
            }
        }
    }
    ///<summary>
    ///Drukuje posortowane historie pól
    ///</summary>
    private void dajPola_Click(object sender, System.EventArgs e)
    {
        string klucz;
        string typ;
        string pom;
        string tabelaT;
        string tmp;
        int idx = 0;
        SortedList polaTabel = new SortedList();
        // The SortedList built on the previous line is replaced by the index from
        // DajPosortowanePola. All tables are read before the file dialog appears, so cancelling
        // happens only after the reads.
        polaTabel = DajPosortowanePola();
        if (openFileDialog.ShowDialog() != DialogResult.OK)
            return;
        StreamWriter plikTxt;
        plikTxt = new StreamWriter(openFileDialog.FileName);
        plikTxt.WriteLine("Definicja kolumn w bazie InfraSQL                  " + DateTime.Now.ToString());
        plikTxt.WriteLine();
        plikTxt.WriteLine("-------------------------------------------------");
        plikTxt.WriteLine("| Lp |  Nazwa kolumny    |    Typ    |  Rozmiar |");
        plikTxt.WriteLine("-------------------------------------------------");
        pom = "";
        idx = 0;
        foreach (DictionaryEntry item in polaTabel)
        {
            klucz = (string)item.Key;
            tabelaT = klucz.Substring(50, klucz.Length - 50);
            poleTabeli = (Infra.Narzedzia.DefPolTabeli)item.Value;
            // pom holds the last printed column name. Only the first entry of each name group is
            // written, and idx counts written names, so the Lp column numbers distinct column
            // names. Type and size come from the first table in sort order.
            if (pom != poleTabeli.nazwa)
            {
                pom = poleTabeli.nazwa;
                // Example: the twelfth distinct name Nazwa gives "  12.  Nazwa" padded to 50, then
                // the type padded to 10, followed by the size part chosen by the switch.
                tmp = " " + (++idx).ToString().PadLeft(3, ' ') + ".  " + poleTabeli.nazwa.PadRight(50, ' ') + poleTabeli.typ.PadRight(10, ' ');
                typ = poleTabeli.typ.ToUpper();
                switch (typ)
                {
                    case "CHAR":
                    case "VARCHAR":
                    case "TEXT":
                    case "NVARCHAR":
                        tmp = tmp + poleTabeli.rozmiar.ToString().PadLeft(7, ' ') + "   ";
                        break;
                    case "DECIMAL":
                    case "MONEY":
                    case "FLOAT":
                    case "NUMERIC":
                    case "REAL":
                        tmp = tmp + poleTabeli.precyzja.ToString().PadLeft(7, ' ') + ",";
                        tmp += poleTabeli.skala.ToString().PadRight(2, ' ');
                        break;
                    default:
                        tmp += "          ";
                        break;
                }
                plikTxt.WriteLine(tmp);
            }
        }
        plikTxt.Close();
        Process.Start(openFileDialog.FileName);
        UsunZaznaczeniaCheckBoxa();
    }
    /// <summary>
    /// Zwraca wszystkie pola w bazie posortowane wg nazwy
    /// </summary>
    private SortedList DajPosortowanePola()
    {
        // Indexes every item of both lists, whatever its check state. The resulting SortedList is
        // what the column reports iterate over.
        ArrayList wybraneTabele = new ArrayList();
        ArrayList polaWTabeli = new ArrayList();
        SortedList polaTabel = new SortedList();
        for (int i = 0; i < tabeleCheck.Items.Count; i++)
            wybraneTabele.Add(tabeleCheck.Items[i].ToString().Substring(5).Trim());
        for (int j = 0; j < tabeleTechniczne.Items.Count; j++)
            wybraneTabele.Add(tabeleTechniczne.Items[j].ToString().Substring(4, tabeleTechniczne.Items[j].ToString().Length - 4).Trim());
        // Przejrzenie całego ArrayList'a
        for (int i = 0; i < wybraneTabele.Count; i++)
        {
            // A name is cut only when "- Log" appears after its first character. Example: "Osoby -
            // Log" becomes "Osoby".
            int pozycja = wybraneTabele[i].ToString().IndexOf("- Log");
            if (pozycja > 0)
            {
                wybraneTabele[i] = wybraneTabele[i].ToString().Substring(0, pozycja).Trim();
            }
        }
        // The mouse pointer is hidden while the tables are read and shown again before returning.
        // Cursor.Hide and Cursor.Show must stay paired, so both must run on every path.
        Cursor.Hide();
        wiatrak.Visible = true;
        wiatrak.Minimum = 0;
        wiatrak.Maximum = wybraneTabele.Count;
        wiatrak.Value = 0;
        this.Refresh();
        foreach (string tabela in wybraneTabele)
        {
                polaWTabeli = analBazy.DajDefPolTabeli(tabela);
                DopiszPolaTabel(tabela, polaWTabeli, ref polaTabel);
            wiatrak.Value++;
        }
        wiatrak.Visible = false;
        Cursor.Show();
        return polaTabel;
    }

    ///<summary>
    ///Wczytuje zaznaczone pola, a potem drukuje wszystkie pola w bazie,
    ///których nazwa występuje w wypełnionym wcześniej ArrayList'ie
    ///</summary>
    private void button2_Click(object sender, System.EventArgs e)
    {
        // Offers every known column name in WczytajKolumny. It then lists, for each chosen name,
        // every table that has that column, with type and size, in column order and then table
        // order.
        string klucz;
        string nazwa;
        string typ;
        string napis;
        bool pierwszyRaz = true;
        SortedList polaTabel = new SortedList();
        SortedList potrzebnePola = new SortedList();
        ArrayList wybraneTabele = new ArrayList();
        polaTabel = DajPosortowanePola();
        foreach (DictionaryEntry item in polaTabel)
        {
            // Key and value are both the trimmed first 30 characters of the padded column name.
            // Assigning through the indexer, not Add, merges the same column from several tables
            // into one entry.
            potrzebnePola[item.Key.ToString().Substring(0, 30).Trim()] = item.Key.ToString().Substring(0, 30).Trim();
        }
        // After the dialog closes, potrzebnePola is read as the selection. If it is empty, no file
        // is asked for or written.
        WczytajKolumny generSQLWczytajKolumny = new WczytajKolumny(ref potrzebnePola);
        generSQLWczytajKolumny.ShowDialog();
        int pocz = potrzebnePola.Count;
        if (pocz == 0)
            return;
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            return;
        StreamWriter plikTxt;
        // This report uses Encoding.Default, the system code page on .NET Framework, instead of
        // StreamWriter's default UTF-8.
        plikTxt = new StreamWriter(openFileDialog.FileName, false, System.Text.Encoding.Default);
        plikTxt.WriteLine("Wykaz tabel zawierających wybrane nazwy kolumn     " + DateTime.Now.ToString());
        plikTxt.WriteLine();
        plikTxt.WriteLine("---------------------------------------------------------------");
        plikTxt.WriteLine("|  Nazwa kolumny     |     Tabela        |  Typ    |  Rozmiar |");
        plikTxt.WriteLine("---------------------------------------------------------------");
        string klucz1 = "";
        foreach (DictionaryEntry item in polaTabel)
        {
            // An entry matches when its trimmed 50-character prefix, the full column name, is one
            // of the chosen names.
            if (potrzebnePola.IndexOfKey(item.Key.ToString().Substring(0, 50).Trim()) >= 0)
            {
                klucz = (string)item.Key;
                nazwa = klucz.Substring(50, klucz.Length - 50);
                poleTabeli = (Infra.Narzedzia.DefPolTabeli)item.Value;
                // klucz1 remembers the current column. When it changes, the column name is written
                // as a group heading, with a separator before every heading except the first, as
                // tracked by pierwszyRaz.
                if (klucz1 != poleTabeli.nazwa)
                {
                    if (pierwszyRaz)
                        pierwszyRaz = false;
                    else
                    {
                        plikTxt.WriteLine("---------------------------------------------------------------");
                    }
                    klucz1 = poleTabeli.nazwa;
                    plikTxt.WriteLine(poleTabeli.nazwa);
                }
                // Each table line is indented five spaces and shows the table name after position
                // 50, padded to 50, then the same type and size layout as in PiszStrukture.
                napis = "     " + item.Key.ToString().Substring(50).PadRight(50, ' ');
                napis += poleTabeli.typ.PadRight(10, ' ');
                typ = poleTabeli.typ.ToUpper();
                switch (typ)
                {
                    case "CHAR":
                    case "VARCHAR":
                    case "NVARCHAR":
                    case "TEXT":
                        napis = napis + poleTabeli.rozmiar.ToString().PadLeft(7, ' ') + "   ";
                        break;
                    case "DECIMAL":
                    case "MONEY":
                    case "FLOAT":
                    case "NUMERIC":
                    case "REAL":
                        napis = napis + poleTabeli.precyzja.ToString().PadLeft(7, ' ') + ",";
                        napis += poleTabeli.skala.ToString().PadRight(2, ' ');
                        break;
                    default:
                        napis += "          ";
                        break;
                }
                plikTxt.WriteLine(napis);
            }
        }
        plikTxt.WriteLine("---------------------------------------------------------------");
        plikTxt.Close();
        Process.Start(openFileDialog.FileName);
        UsunZaznaczeniaCheckBoxa();
    }
    ///<summary>
    ///Drukuje na ekran lub do pliku zawartości procedur o nazwach podanych w zaznaczonych
    ///wierszach CheckedListBox'a
    ///</summary>
    private void btnDefProc_Click(object sender, System.EventArgs e)
    {
        // Only checked items of tabeleCheck are used, and their whole display text is passed to
        // DajDefProcedury, without the prefix removal the table handlers apply.
        ArrayList zaznaczeniaWyboru = new ArrayList();
        string st;
        for (int i = 0; i < tabeleCheck.Items.Count; i++)
            if (tabeleCheck.CheckedItems.Contains(tabeleCheck.Items[i]))
                zaznaczeniaWyboru.Add(tabeleCheck.Items[i].ToString());
        if (zaznaczeniaWyboru.Count == 0)
            return;
        // The handler also returns when the dialog is confirmed with an empty file name.
        if (openFileDialog.ShowDialog() != DialogResult.OK || openFileDialog.FileName.Length == 0)
            return;
        Cursor.Hide();
        wiatrak.Visible = true;
        wiatrak.Minimum = 0;
        wiatrak.Maximum = zaznaczeniaWyboru.Count;
        wiatrak.Value = 0;
        StreamWriter plikTxt;
        plikTxt = new StreamWriter(openFileDialog.FileName);
        this.Refresh();
        foreach (string nazwa in zaznaczeniaWyboru)
        {
            // Each definition is written as one WriteLine, one after another, with no separator
            // between procedures.
            st = analBazy.DajDefProcedury(nazwa);
            plikTxt.WriteLine(st);
            wiatrak.Value++;
        }
        plikTxt.Close();
        Process.Start(openFileDialog.FileName);
        wiatrak.Visible = false;
        Cursor.Show();
    }
    // Zaznaczanie wszystkich pozycji, z pominięciem tych, które zaczynają się od "dt_"
    private void button5_Click(object sender, System.EventArgs e)
    {
        // Substring(5, 3) skips the item's number ("NNN. ") and needs a table name of at least 3 characters; a shorter one throws.
        for (int i = 0; i < tabeleCheck.Items.Count; i++)
            if (tabeleCheck.Items[i].ToString().Substring(5, 3).ToLower() != "dt_")
                tabeleCheck.SetItemChecked(i, true);
    }
    // Wypróbowanie funkcji
    private void button3_Click(object sender, System.EventArgs e)
    {
        DateTime dat = new DateTime(2004, 5, 31);
        string data = dat.ToString();
        ArrayList lPrc = analBazy.DajNazwyProcedur(DateTime.Parse("2003-01-31"));
    }
    ///<summary>
    ///Funkcja drukuje posortowane nazwy zaznaczonych tabel
    ///</summary>
    private void btnLista_Click(object sender, System.EventArgs e)
    {
        ArrayList wybraneTabele = new ArrayList();
        StreamWriter plikTxt;
        int i;
        string cRecno;
        // Only checked items of both lists are taken. Names are not cut at "- Log" here, so a log
        // suffix stays in the printed name.
        for (int x = 0; x < tabeleCheck.Items.Count; x++)
            if (tabeleCheck.CheckedItems.Contains(tabeleCheck.Items[x]))
                wybraneTabele.Add(tabeleCheck.Items[x].ToString().Substring(5).Trim());
        for (int x = 0; x < tabeleTechniczne.Items.Count; x++)
            if (tabeleTechniczne.CheckedItems.Contains(tabeleTechniczne.Items[x]))
                wybraneTabele.Add(tabeleTechniczne.Items[x].ToString().Substring(4, tabeleTechniczne.Items[x].ToString().Length - 4).Trim());
        // Because || short-circuits, the file dialog is not shown at all when nothing is checked.
        if (wybraneTabele.Count == 0 || openFileDialog.ShowDialog() != DialogResult.OK)
            return;
        Cursor.Hide();
        wiatrak.Visible = true;
        wiatrak.Minimum = 0;
        wiatrak.Maximum = wybraneTabele.Count;
        wiatrak.Value = 0;
        plikTxt = new StreamWriter(openFileDialog.FileName);
        this.Refresh();
        plikTxt.WriteLine("Lista nazw tabel                       " + DateTime.Now.ToString());
        plikTxt.WriteLine();
        plikTxt.WriteLine("----------------------------------------------------------------------------");
        plikTxt.WriteLine("| Lp |  Nazwa tabeli     |Il.wierszy|        Komentarz                     |");
        plikTxt.WriteLine("----------------------------------------------------------------------------");
        i = 0;
        foreach (string tabela in wybraneTabele)
        {
            // A dotted separator goes between entries, never before the first one.
            if (i > 0)
                plikTxt.WriteLine("- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -");
            ++i;
            cRecno = "           ";
            // Example: the third table, Osoby, gives "    3 Osoby" padded to 26 characters,
            // followed by the blank row-count column held in cRecno.
            plikTxt.WriteLine(((i).ToString()).PadLeft(5) + " " + tabela.PadRight(20) + cRecno);
            wiatrak.Value++;
        }
        plikTxt.WriteLine("----------------------------------------------------------------------------");
        plikTxt.Close();
        Process.Start(openFileDialog.FileName);
        UsunZaznaczeniaCheckBoxa();
        wiatrak.Visible = false;
        Cursor.Show();
    }
    ///<summary>
    ///Uruchamia podgląd pojedynczej tabeli SQL
    ///</summary>
    private void bBrowse_Click(object sender, System.EventArgs e)
    {
        // Opens a browse window for exactly one selected table across both lists. Any other count
        // shows a message and does nothing else.
        ArrayList wybraneTabele = new ArrayList();
        Browse recBrowse;

        for (int i = 0; i < tabeleCheck.Items.Count; i++)
            if (tabeleCheck.CheckedItems.Contains(tabeleCheck.Items[i]))
                wybraneTabele.Add(tabeleCheck.Items[i].ToString().Substring(5).Trim());
        for (int i = 0; i < tabeleTechniczne.Items.Count; i++)
            if (tabeleTechniczne.CheckedItems.Contains(tabeleTechniczne.Items[i]))
                wybraneTabele.Add(tabeleTechniczne.Items[i].ToString().Substring(4, tabeleTechniczne.Items[i].ToString().Length - 4).Trim());
        // Obróbka nazw tabel
        for (int i = 0; i < wybraneTabele.Count; i++)
        {
            // The name is cut before "- Log", as in DajPosortowanePola.
            int pozycja = wybraneTabele[i].ToString().IndexOf("- Log");
            if (pozycja > 0)
                wybraneTabele[i] = wybraneTabele[i].ToString().Substr(0, pozycja, false).Trim();
        }
        if (wybraneTabele.Count != 1)
        {
            MessageBox.Show("Należy zaznaczyć 1. i tylko 1. tabelę", "Błąd", MessageBoxButtons.OK);
        }
        else
        {
            this.Cursor = Cursors.WaitCursor;
            // Browse receives the table name together with this form's analBazy, baza and INFRA.
            // The selections are cleared only after the modal window closes.
            recBrowse = new Browse((string)wybraneTabele[0].ToString(), analBazy, baza, INFRA);
            recBrowse.ShowDialog();
            UsunZaznaczeniaCheckBoxa();
            this.Cursor = Cursors.Default;
        }
    }
    // Import danych instalacyjnych oprogramowania
    private void dane_Click(object sender, System.EventArgs e)
    {
        Infra.Narzedzia.DaneInstalacyjne.DopiszDane(baza);
    }
    // Eksport nowych danych kodów PKD do formatu kodów bieżącej wersji
    private void pkd_Click(object sender, System.EventArgs e)
    {
        // The export form receives baza and the two version numbers held by this form.
        NoweDaneDoWS pkdForm = new NoweDaneDoWS(baza, wersjaLiczba1, wersjaLiczba2);
        pkdForm.ShowDialog();
    }
    // Menu "Pozostałe procedury obsługujące program"
    // -> Wykonaj procedurę w firmie klienta
    private void wykonajKomendeSQL_Click(object sender, System.EventArgs e)
    {
        WykonajKomendeSqlWBazieWS wykKomendee = new WykonajKomendeSqlWBazieWS(baza);
        wykKomendee.ShowDialog();
    }
    // Menu "Pozostałe procedury obsługujące program"
    // -> Import komórkek z pliku tekstowego, na przykład z Excela
    private void importGrupowy_Click(object sender, System.EventArgs e)
    {
        ImportGrupowyTXT importGr = new ImportGrupowyTXT(baza);
        importGr.ShowDialog();
    }
    // Menu "Pozostałe procedury obsługujące program"
    // -> Import komórkek z arkusza magicznego
    private void importMagic_Click(object sender, System.EventArgs e)
    {
        ImportMagic magIm = new ImportMagic(baza);
        magIm.ShowDialog();
    }
    // Menu Plik -> Hasło pracownika
    private void dajHasloPracownik_Click(object sender, System.EventArgs e)
    {
        MessageBox.Show("Funkcja usunięta");
        DajHasloPracownika dajHas = new DajHasloPracownika();
        dajHas.ShowDialog();
    }
    // Menu Plik -> Lista typów używanych w bazie
    // Każdy typ występujący w polach tabel jest drukowany jeden raz.
    private void dajTypy_Click(object sender, System.EventArgs e)
    {
        // Scans every table from DajNazwyTabel, not only the listed ones. Each type name is kept
        // once, in first-seen order. ArrayList.Contains compares strings by case-sensitive
        // equality, so int and INT would both be kept.
        ArrayList tabele = analBazy.DajNazwyTabel();
        ArrayList pola = new ArrayList();
        ArrayList typyPol = new ArrayList();
        StreamWriter plikTxt;
        int i;
        string komentarz;
        foreach (string tabela in tabele)
        {
            pola = analBazy.DajDefPolTabeli(tabela);
            foreach (Infra.Narzedzia.DefPolTabeli pole in pola)
                if (!typyPol.Contains(pole.typ))
                    typyPol.Add(pole.typ);
        }
        if (pola.Count == 0 || openFileDialog.ShowDialog() != DialogResult.OK)
            return;
        Cursor.Hide();
        plikTxt = new StreamWriter(openFileDialog.FileName);
        this.Refresh();
        plikTxt.WriteLine("Lista typów używanych w całej bazie        " + DateTime.Now.ToString());
        plikTxt.WriteLine();
        plikTxt.WriteLine("----------------------------------------------------------------------------");
        plikTxt.WriteLine("|   Lp   |  Nazwa typu                                                     |");
        plikTxt.WriteLine("----------------------------------------------------------------------------");
        wiatrak.Minimum = 0;
        wiatrak.Maximum = typyPol.Count;
        wiatrak.Value = 0;
        i = 0;
        foreach (string typ in typyPol)
        {
            i++;
            // Example: entry 1 gives "1" right-aligned in 9 characters plus four spaces, then the
            // type name.
            komentarz = i.ToString().PadLeft(9) + "    ";
            plikTxt.WriteLine(komentarz + typ);
            wiatrak.Value++;
        }
        plikTxt.WriteLine("----------------------------------------------------------------------------");
        plikTxt.Close();
        Process.Start(openFileDialog.FileName);
        UsunZaznaczeniaCheckBoxa();
        Cursor.Show();
    }
    /// <summary>
    /// 
    /// Zakładanie konta kontrahenta
    /// 
    /// </summary>
    private void zalozKontoKontrahenta_Click(object sender, System.EventArgs e)
    {
      ZalozKontrahenta zalozKontrahenta = new ZalozKontrahenta();
      zalozKontrahenta.ShowDialog ();
    }
    /// <summary>
    /// Drukuje log aktywności - dostępności do e-usług.
    /// Jest używany głównie do zbierania informacji o dostępności urzędów.
    /// </summary>
    private void dajLogEUslugi_Click(object sender, EventArgs e)
    {
            DaneInstallWS.pl.infra.ws.EUslugiLog eUslugiLog = new DaneInstallWS.pl.infra.ws.EUslugiLog();
            // The log is downloaded from the web service before the file dialog appears, so
            // cancelling happens after the download.
            DataTable eLog = eUslugiLog.EUslugiDajLog();
            ArrayList uzytkownik = new ArrayList();
            ArrayList podmiot = new ArrayList();
            ArrayList rolePracKontrMan = new ArrayList();
            ArrayList ileWpisow = new ArrayList();

            string znakTab1;
            string znakTab2;
            string znakTab3;
            StreamWriter plikTxt;
            string nap;

            foreach (DataRow daneRow in eLog.Rows)
            {
                    // Each field is padded to 120 characters, cut to 80 (user) or 60 (entity and
                    // roles) and upper-cased. Values that differ only in case, or only beyond the
                    // cut, are therefore counted together.
                    znakTab1 = daneRow["Uzytkownik"].ToString().PadRight(120).Substring(0,80).ToUpper();
                    znakTab2 = daneRow["Podmiot"].ToString().PadRight(120).Substring(0, 60).ToUpper();
                    znakTab3 = daneRow["PracKontrMan"].ToString().PadRight(120).Substring(0, 60).ToUpper();
                    bool znalazlem = false;
                    // uzytkownik, podmiot, rolePracKontrMan and ileWpisow are parallel lists that
                    // share indexes, so they are always appended together. A row matches an
                    // existing group on user and entity only, and the role kept is the one from
                    // the group's first row.
                    for (int nr = 0; nr < uzytkownik.Count; nr++)
                    {
                        if (uzytkownik[nr].ToString () == znakTab1 &&
                            podmiot[nr].ToString() == znakTab2)
                        {
                            znalazlem = true;
                            // Counts are stored as strings and parsed again on every increment.
                            // Example: "4" becomes "5".
                            ileWpisow[nr] = (int.Parse(ileWpisow[nr].ToString()) + 1).ToString();
                            break;
                        }
                    }
                    if (!znalazlem)
                    {
                        uzytkownik.Add(znakTab1);
                        podmiot.Add(znakTab2);
                        rolePracKontrMan.Add(znakTab3);
                        ileWpisow.Add("1");
                    }
            }
            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;
            plikTxt = new StreamWriter(openFileDialog.FileName);
            plikTxt.WriteLine ("Log aktywności - eUsługi        " + DateTime.Now.ToString());
            plikTxt.WriteLine();
            plikTxt.WriteLine("----------------------------------------------------------------------------");
            plikTxt.WriteLine("|  Lp |Il.w.|  Użytkownik, Podmiot, Role                                    |");
            plikTxt.WriteLine("----------------------------------------------------------------------------");

            // Each group takes three lines plus a blank: the number, count and user, then the
            // entity, then the role. The last two are indented 12 spaces to sit under the user
            // text.
            for (int nr = 0; nr < uzytkownik.Count; nr ++)
            {
                    // Użytkownik
                    nap = nr.ToString().PadLeft(5) + " ";
                    nap += ileWpisow[nr].ToString().PadLeft(5) + " ";
                    nap += uzytkownik[nr].ToString();
                    plikTxt.WriteLine(nap);

                    // Podmiot
                    nap = "            ";
                    nap += podmiot[nr].ToString();
                    plikTxt.WriteLine(nap);

                    // Role
                    nap = "            ";
                    nap += rolePracKontrMan[nr].ToString();
                    plikTxt.WriteLine(nap);

                    plikTxt.WriteLine();

            }
            plikTxt.WriteLine("----------------------------------------------------------------------------");
            plikTxt.Close();
            Process.Start(openFileDialog.FileName);
    }
    /// <summary>
    /// Drukuje log aktywności - e-Podatnik. Zbiera informację o wysłanych deklaracjach.
    /// </summary>
    private void dajLogEpodatnik_Click(object sender, EventArgs e)
    {
            DaneInstallWS.pl.infra.ws.EUslugiLog eUslugiLog = new DaneInstallWS.pl.infra.ws.EUslugiLog();
            // Unlike the e-services report, rows are printed one block each, without grouping. The
            // declaration count comes directly from the service's IleDeklaracji column.
            DataTable eLog = eUslugiLog.EPodatnikDajLog();
            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;
            StreamWriter plikTxt;
            plikTxt = new StreamWriter(openFileDialog.FileName);
            plikTxt.WriteLine("Log aktywności - eUsługi: Program ePodatnik        " + DateTime.Now.ToString());
            plikTxt.WriteLine();
            plikTxt.WriteLine("Wysłane deklaracje");
            plikTxt.WriteLine("----------------------------------------------------------------------------");
            plikTxt.WriteLine("|  Lp |I.dek|  Użytkownik, Podmiot, Deklaracja, Data                        |");
            plikTxt.WriteLine("----------------------------------------------------------------------------");

            string nap;
            int nr = 0;
            foreach(DataRow daneRow in eLog.Rows)
            {

                    // Użytkownik
                    nr ++;
                    nap = nr.ToString().PadLeft(5) + " ";
                    nap += daneRow["IleDeklaracji"].ToString().PadLeft(5) + " ";
                    nap += daneRow["Uzytkownik"].ToString().PadRight(120).Substring(0, 80).ToUpper();
                    plikTxt.WriteLine(nap);

                    // Podmiot
                    nap = "            ";
                    nap += daneRow["Podmiot"].ToString().PadRight(120).Substring(0, 60).ToUpper();
                    plikTxt.WriteLine(nap);

                    // Deklaracja i data
                    nap = "            ";
                    nap += daneRow["Deklaracja"].ToString().PadRight(40).Substring(0,40).ToUpper();
                    // Substring(0, 19) takes the first 19 characters of DataCzas's text form, and
                    // it throws if that text is shorter.
                    nap += " - " + daneRow["DataCzas"].ToString().Substring(0, 19);
                    plikTxt.WriteLine(nap);
                    plikTxt.WriteLine();

            }
            plikTxt.WriteLine("----------------------------------------------------------------------------");
            plikTxt.Close();
            Process.Start(openFileDialog.FileName);
    }
        
        /// <summary>
        /// Zapisuje do pliku listę kontrahentów pobraną z usługi sieciowej
        /// </summary>
        private void ksiegi_Click(object sender, EventArgs e)
        {
            DaneInstallWS.InfraInfraPl.WebService web = new DaneInstallWS.InfraInfraPl.WebService();
            // Kontrah is fetched before the file dialog. Every column of every row is written out,
            // whatever the table's schema.
            DataTable t = web.Kontrah();
            // Drukowanie listy
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            StreamWriter plikTxt1;
            plikTxt1 = new StreamWriter(openFileDialog.FileName);

            string pomString;
            string zm;
            foreach (DataRow tt in t.Rows)
            {
                pomString = "";
                for (int i = 0; i < tt.ItemArray.Length; i++ )
                {
                    // Writes a comma before every value except the first. Each value is enclosed
                    // in single quotes.
                    pomString += (i == 0 ? "" : ",");
                    zm = tt.ItemArray[i].ToString();
                    // A single quote inside a value becomes a double quote, so it cannot close the
                    // quoted field early. Example: the values 7 and a'b give the line '7','a"b'.
                    zm = zm.Replace("'", "\"");
                    pomString += "'" + zm + "'";
                } 
                plikTxt1.WriteLine(pomString);
            }
            plikTxt1.Close();
            // The handler ends by closing baza's connection.
            baza.ZamknijPolaczenie();
        }
  }
}
///@}
