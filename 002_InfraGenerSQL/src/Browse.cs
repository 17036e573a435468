/*
 * Shows and edits the rows of one database table in a grid, with a column checklist, a free-text
 * where condition, a sort grid and an optional hand-written command. The constructor records the
 * table and calls UstawPocz to fill the filter controls; Browse_Load then calls SqlSelect, which
 * builds the select, loads dataTable, sets its primary key and binds it through bds. Grid edits
 * enable bZapisz, which acts as the unsaved-changes flag checked before reloading or closing.
 * Saving sends Added, Modified and Deleted rows one by one through InsertRekordP, UpdateRekordP
 * and DeleteRekord. Nullable columns are loaded under the alias name + "(NULL)", so every method
 * that reads a DataRow must add the same suffix.
 */
using System;
using System.Collections;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Remoting;
using System.Windows.Forms;

using Infra.Formy;
using Infra.Narzedzia;
using Infra.Bazy;
using Infra.Standardy;

using C1.Win.C1FlexGrid;

using System.Data;
using System.IO;
using System.Text;

namespace Infra.GenerSQL
{
	/// <summary>
	/// Podgląd wskazanej tabeli
	/// </summary>
	public partial class Browse : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panelLewy;
		private System.Windows.Forms.Panel panelDol;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckedListBox polaBox;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter1;
        private C1.Win.C1FlexGrid.C1FlexGrid gridSort;
		private System.Windows.Forms.Button bOdswiez;
		private Infra.Formy.InfraFlexGrid grid;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.TextBox textWhere;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button bZapisz;
		private System.Windows.Forms.Button bLog;
		private System.Windows.Forms.Button komenda;
		private System.Windows.Forms.Button bNull;
		private System.Windows.Forms.Button usun;
		private System.Windows.Forms.Button usunWszystko;
		private System.Windows.Forms.TextBox labelKomenda;
        private System.Windows.Forms.Button btnCSV;
		private System.Windows.Forms.Panel panelKomenda;
		private System.Windows.Forms.TextBox tbxKomenda;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.BindingSource bds;
        private System.Windows.Forms.Button btnExcel;

        /// <summary>
        /// Shared list that several methods overwrite with either column definitions or primary key
        /// names, so its contents depend on the last method that ran.
        /// </summary>
        ArrayList pola = new ArrayList();
		/// <summary>
		/// Current table name, which bLog_Click switches to tabelaStart + "_LOG" and back;
		/// tabelaStart keeps the constructor's name so the switch can return.
		/// </summary>
		string tabela;
        string tabelaStart;
		/// <summary>
		/// Analizator bazy SQL
		/// </summary>
		private Infra.Narzedzia.AnalizaBazySql analBazy;
		/// <summary>
		/// dostęp dp bazy danych w której ma być modyfikacja
		/// </summary>
		Infra.Bazy.DostepBd baza;
		/// <summary>
		/// czy funkcja odświeżania jest wywoływana
		/// </summary>
		bool funkcjaOdswiez;
		/// <summary>
		/// Guards polaBox_ItemCheck against itself, because the SetItemChecked calls inside the
		/// handler raise ItemCheck again.
		/// </summary>
		bool zmianaWyboruPol = false;
        /// <summary>
        /// Decides in Browse_Load whether btnCSV is shown.
        /// </summary>
        bool INFRA;
        /// <summary>
        /// Result of the last SqlSelect; the row states of this table (Added, ModifiedCurrent,
        /// Deleted) decide what bZapisz_Click writes.
        /// </summary>
        DataTable dataTable = new DataTable();

		private System.ComponentModel.IContainer components = null;

		public Browse(string t, Infra.Narzedzia.AnalizaBazySql aBazy, Infra.Bazy.DostepBd bza, bool pINFRA)
		{
			InitializeComponent();

            INFRA = pINFRA;
			tabela = t;
            tabelaStart = t;
			analBazy = aBazy;
			baza = bza;

            ArrayList tabelyAll = new ArrayList();
            tabelyAll = analBazy.DajNazwyTabel();
            // bLog is shown only when the table list holds a name equal, ignoring case, to the
            // table name plus "_LOG"; for "Klient" a listed "KLIENT_LOG" counts.
            bLog.Visible = tabelyAll.ToArray().Any(t => string.Equals(t.ToString(), tabela + "_LOG", StringComparison.OrdinalIgnoreCase));

			// Only the filter controls are prepared here; rows are first loaded in Browse_Load.
			UstawPocz();
		}

		/// <summary>
		/// Rebuilds the filter controls for the current tabela. polaBox gets "*" at index 0 and
		/// then the columns in definition order, so item i (i &gt;= 1) matches the i-th column
		/// definition, which TestRekord depends on. funkcjaOdswiez is set to true and stays true
		/// until SqlSelect ends.
		/// </summary>
		private void UstawPocz()
		{
			funkcjaOdswiez = true;
			this.Text = "Tabela: "+ tabela;

			//czyszczenie polBox, gridSort
			polaBox.Items.Clear();
			gridSort.Clear();

			//czyszczenie textWhere
			textWhere.Text = "";

			//wczytanie wszystkich pol do polBox
			polaBox.Items.Add("*");
			// "*" is checked before any column is added, so the ItemCheck handler has no column
			// items to change.
			polaBox.SetItemChecked(0, true);
			// Column names joined with "|" become the drop-down choices of the sort grid; columns
			// Id and Nazwa give "Id|Nazwa".
			string listaPol = "";
			pola = analBazy.DajDefPolTabeli(tabela);
			foreach (DefPolTabeli d in pola)
			{
				polaBox.Items.Add(d.nazwa);

				if (listaPol.Length > 0)
					listaPol += "|";
				listaPol += d.nazwa;
			}

			//ustawianie grida
			gridSort.ExtendLastCol = true;
			gridSort.Cols[0].ComboList = listaPol;
			// Row 0 of the sort grid is its header. The rows below it are filled with the primary
			// key columns, so the default order is by key.
			gridSort[0, 0] = "Uporządkowanie";
			pola.Clear();
			pola = analBazy.DajPKTabeli(tabela);
			for (int i = 0; i < pola.Count; i++)
				gridSort[i+1, 0] = pola[i].ToString();
		}

        /// <summary>
        /// Keeps "*" and the single columns mutually exclusive. When "*" is clicked while selected,
        /// every column is set to the state "*" had before the click. Checking "*" therefore clears
        /// the columns, and unchecking it checks them all. When a column is clicked, "*" is checked
        /// only if no column would stay checked. For example, with only Id checked, unchecking Id
        /// leaves none, so "*" gets checked.
        /// </summary>
        private void polaBox_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            if (zmianaWyboruPol)
                return;
            zmianaWyboruPol = true;
            if (e.Index == 0 && polaBox.SelectedIndex == 0)
            {//ustawienie "*" - zaznaczylismy wszystkie
                for (int i = 1; i < polaBox.Items.Count; i++)
                    polaBox.SetItemChecked(i, e.CurrentValue == CheckState.Checked);
            }
            else if(polaBox.SelectedIndex > 0)
            {//cokolwiek innego sprawdza czy zazanczono zobaczy czy ustawiæ "*"czy go wyczyści
                // Counts the clicked item by its new value and every other item by its current
                // value, because ItemCheck fires before the change is applied.
                bool isChecked = false;
                for (int i = 1; i < polaBox.Items.Count; i++)
                {
                    if (i == e.Index && e.NewValue == CheckState.Checked)
                    {
                        isChecked = true;
                        break;
                    }
                    else if (i != e.Index && polaBox.GetItemChecked(i))
                    {
                        isChecked = true;
                        break;
                    }
                }
                polaBox.SetItemChecked(0, !isChecked);
            }
            zmianaWyboruPol = false;
        }


        /// <summary>
        /// Odświeża Grid - wykonuje pobranie danych z bazy poprzez Analizator Bazy
        /// </summary>
        private void SqlSelect()
        {
            // Builds "select top 10000" from the checked items. Each column is written as [name]
            // as 'name', or 'name(NULL)' when nullable, so nullable Opis becomes [Opis] as
            // 'Opis(NULL)'. The where text is then appended unchanged, and the non-empty sort rows
            // become the order by clause. A non-empty tbxKomenda replaces the whole text.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            funkcjaOdswiez = true;
            //funkcja pobiera dane z bazy danych dla wskazanej tabeli i umieszcza je w DataTable
            ArrayList pola = new ArrayList();
            pola = analBazy.DajDefPolTabeli(tabela);//majac polecenie sql do wykonania pobiera defnicje pol tabeli
			//wygenerowanie wlasciwego polecenia sql
            string ctext = "select top 10000 ";
            string pole;
            bool pierwszy = true;
            for (int i = 0; i < polaBox.Items.Count; i++)//dla kazdego wybranje pola
            {
                    if (polaBox.GetItemChecked(i))//jak pole wybrane
                    {
                        if (!pierwszy)	//przed drugim i kolejnym polem przecinek
                        {
                            ctext += ", ";
                        }
                        else
                            pierwszy = false;

                        pole = "";
                        foreach (DefPolTabeli d in pola)
                        {
                            // For "*" every definition matches, so the separator is placed between
                            // columns inside pole. For a single column, only one definition
                            // matches.
                            if (polaBox.Items[i].ToString() == "*")
                                if (pole.Length > 0)
                                {
                                    pole += ", ";
                                }

                            if (d.nazwa == polaBox.Items[i].ToString() || polaBox.Items[i].ToString() == "*")
                            {
                                pole += "[" + d.nazwa + "] as '" + d.nazwa;
                                if (d.nullable) pole += "(NULL)'"; else pole += "'";
                            }
                        }
                        ctext += pole;
                    }
            }


            ctext += " from [" + tabela + "]";

			//wygenerowanie wlasciwego where
			if (textWhere.Text.Trim().Length > 0)
				ctext += " where " + textWhere.Text.Trim();

			//wygenerowanie wlasciwego order by
			pierwszy = true;
			// Empty sort rows are skipped; rows Id, empty, Data give " order by [Id], [Data]".
			for (int rowC = 1; rowC < gridSort.Rows.Count; rowC++)
			{
				if (gridSort[rowC, 0] != null  &&  gridSort[rowC, 0].ToString().Length > 0)
				{
					if (pierwszy)
					{
						ctext +=  " order by [" + gridSort[rowC, 0].ToString() + "]";
						pierwszy = false;
					}
					else
						ctext +=  ", [" + gridSort[rowC, 0].ToString() + "]";
				}
			}
            
			
			// The hand-written command replaces the generated text completely, so the column
			// choices, where text and sort rows then have no effect. The primary key below is
			// still taken from tabela.
			if (!string.IsNullOrEmpty(tbxKomenda.Text))
				ctext = tbxKomenda.Text;

            
            
            
            grid.AutoGenerateColumns = true;
            grid.AutoResize = true;
            try
            {
				// Shows the command that is about to run.
				labelKomenda.Text = ctext;
                dataTable = baza.PolDajDT_DA(ctext, "Tabela1");

                //ustawienie w tabeli kolumn klucza głównego
                ArrayList pk = analBazy.DajPKTabeli(tabela);
                DataColumn[] dc = new DataColumn[pk.Count];
                try
                {
                    for (int i = 0; i < pk.Count; i++)
                    {
                        string pi = pk[i].ToString();
                        dc[i] = dataTable.Columns[pi];
                    }
                    dataTable.PrimaryKey = dc;
                }
                catch { }
            }
            catch (Exception ex)
            {
                // On failure, dataTable still refers to the previously loaded table, which is
                // emptied of rows and bound again below.
                MessageBox.Show(ex.Message, "Błąd");
                dataTable.Clear();
            }

            bds.DataSource = dataTable;
            grid.DataSource = bds;

            // Cleared only after binding, so the CellChanged events raised while loading do not
            // count as edits. bZapisz is then disabled because freshly loaded data has no pending
            // changes.
            funkcjaOdswiez = false;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            bZapisz.Enabled = false;
        }

        private void bOdswiez_Click(object sender, System.EventArgs e)
        {
            // bZapisz.Enabled stands for "unsaved changes"; answering No keeps the edits and skips
            // the reload.
            if (bZapisz.Enabled)
            {
                if (MessageBox.Show("Rezygnujesz z wprowadzonych zmian?", "Zdecyduj", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    == DialogResult.No) return;
            }
            SqlSelect();
        }

        private void grid_AfterDeleteRow(object sender, RowColEventArgs e)
        {
            bZapisz.Enabled = true;
        }

        /// <summary>
        /// Answering No cancels closing; with no pending changes the form closes without asking.
        /// </summary>
        private void Browse_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (bZapisz.Enabled)
            {
                if (MessageBox.Show("Rezygnujesz z wprowadzonych zmian?", "Zdecyduj", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    == DialogResult.No)
                    e.Cancel = true;
            }
        }

		/// <summary>
		/// Testuje czy wybrany został PK bazy do grida. Funkcja wyswietla komunikat.
		/// </summary>
		private bool WybranoPKDoGrida()
		{
            // With "*" checked, every column is loaded, so the check passes. Otherwise each
            // primary key column must be a checked item, compared case-sensitively. For key (Id,
            // Rok) with only Id checked, 1 of 2 matches, so a message listing "Id;Rok;" is shown
            // and false is returned.
            ArrayList pk = analBazy.DajPKTabeli(tabela);

			//sprawdzanie czy w Grid wprowadzono wszytkie pola PK z bazy (żeby przerzucić w aktualizacji nowe wiersze)
			if  ( !polaBox.GetItemChecked(0) )
			{
                int iloscPkZaznaczonych = 0;
				for (int i = 0; i < pk.Count; i++)
				{
					for (int j = 1; j < polaBox.Items.Count; j++)
						if (polaBox.GetItemChecked(j) && pk[i].ToString() == polaBox.Items[j].ToString())
						{
                            iloscPkZaznaczonych++;
                        }
				}
                if (!(iloscPkZaznaczonych == pk.Count))
                {
                    string pkComma = "";
                    for (int i = 0; i < pk.Count; i++)
                        pkComma += pk[i]?.ToString() + ";";
					MessageBox.Show("Nie zostały wybrane pola Primary Key: (" + pkComma + ")", "Błąd", 
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			return true;
		}


	
		/// <summary>
		/// Saves many rows of DataTable 
		/// </summary>
		private void bZapisz_Click(object sender, System.EventArgs e)
		{
			// Every pending row is validated before anything is written, so a text that is too
			// long stops the save before the database is touched. Inserts run first, then updates,
			// then deletes.
			pola.Clear();
			pola = analBazy.DajPKTabeli(tabela);

			if (!WybranoPKDoGrida())
			{
				// The reload replaces dataTable, so pending edits are dropped when the key columns
				// are not loaded.
				SqlSelect();
				return;
			}

			//sprawdz poprawność tekstu nowych rekordów
			foreach (DataRow wiersz in dataTable.Select("","",DataViewRowState.Added))
			{ 
				if (!TestRekord(wiersz))
				{
					return;
				}
			}

			//sprawdz poprawność tekstu zmienionych rekordów
			foreach (DataRow wiersz in dataTable.Select("","",DataViewRowState.ModifiedCurrent))
			{ 
				if (!TestRekord(wiersz))
				{
					return;
				}
			}


			//wykonuj zapis nowych rekordów
			foreach (DataRow wiersz in dataTable.Select("","",DataViewRowState.Added))
			{ 
				// A failed row asks whether to go on. Yes moves to the next row; No reloads and
				// drops all remaining changes.
				if (!InsertRekordP(wiersz)) 
				{
					if (MessageBox.Show("Kontynuować wprowadzanie zmian?", "Zdecyduj", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
					{
						bZapisz.Enabled = false;
						SqlSelect();
						return;
					}
				}
			}

			//wykonuj zapis/aktualizację zmienionych rekordów
			foreach (DataRow wiersz in dataTable.Select("","",DataViewRowState.ModifiedCurrent))
			{ 
				if (!UpdateRekordP(wiersz))
				{
					if (MessageBox.Show("Kontynuować wprowadzanie zmian?", "Zdecyduj", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
					{
						bZapisz.Enabled = false;
						SqlSelect();
						return;
					}
				}
			}

			//wykonuj zapis usunietych rekordów
			foreach (DataRow wiersz in dataTable.Select("","",DataViewRowState.Deleted))
			{
				if (!DeleteRekord(wiersz))
				{
					if (MessageBox.Show("Kontynuować wprowadzanie zmian?", "Zdecyduj", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
					{
						bZapisz.Enabled = false;
						SqlSelect();
						return;
					}
				}
			}

			// Reloading resets every row state and disables bZapisz.
			SqlSelect();

		}

		/// <summary>
		/// Testuje poprawność rekordu + długość tekstu w bazie
		/// </summary>
		private bool TestRekord(DataRow wiersz)
		{
			
			//pobiera definicję pol tabeli dla testu wymierów zakresów danych a el dla wyodrebnienia primary key
			pola = analBazy.DajDefPolTabeli(tabela);
			// poleGrida walks polaBox indexes in step with the column definitions, relying on
			// UstawPocz having added the columns in that order. Only CHAR, VARCHAR and NVARCHAR
			// are tested, and a size of 0 or less skips the test. With size 5, the value "abcdefg"
			// is reported as "abcde|fg". The untrimmed length is at least the trimmed one, so the
			// Insert position is always inside the string.
			int poleGrida=0;
			//testowanie zakresu
			foreach (DefPolTabeli d in pola)//dla kazdego pola tabeli
			{
				poleGrida++;
				if (polaBox.GetItemChecked(poleGrida) || polaBox.GetItemChecked(0))
				{//pole jest wybrane (jak jest ustawione * to wszytkie)
					if (d.typ.ToUpper().Trim() == "CHAR"  ||  d.typ.ToUpper().Trim() == "VARCHAR"  ||  d.typ.ToUpper().Trim() == "NVARCHAR" )
					{
						string pn = d.nazwa.ToString();
						if (d.nullable) pn += "(NULL)";
						if (wiersz[pn].ToString().Trim().Length > d.rozmiar  &&  d.rozmiar > 0)
						{
							MessageBox.Show("Tekst \"" + d.nazwa.ToString().Trim() + "\"=\"" + (wiersz[pn].ToString()).Insert(d.rozmiar, "|") + "\" jest za długi!"
								+ "\n\rSkróć do " + d.rozmiar + " znaków (znak '|' pokazuje odkąd tekst jest za długi)", 
								"Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
					}
				}
			}
			//testuje zakres poprawny

			return true;
		}


		/// <summary>
		/// Zapisuje 1 wiersz danych w bazie: wiersz DataRow typu Added.
		/// </summary>
		private bool InsertRekordP(DataRow wiersz)
		{

			//pobiera definicję pol tabeli dla testu wymierów zakresów danych a el dla wyodrebnienia primary key
			ArrayList pk = analBazy.DajPKTabeli(tabela);
			// Every table column is inserted, not only the loaded ones. OPER gets "GenerSQL" and
			// DATACZAS the current time. A missing nullable column gets null, and a missing
			// non-nullable one gets its wartoscDomyslna.
			ArrayList pola = analBazy.DajDefPolTabeli(tabela);

            //kolejno dodaje parametry dla komendy sql wraz z ich definicja
            object[] o = new object[pola.Count * 3];

            // Parameter @n uses slots 3n (value), 3n+1 (type from DBtyp) and 3n+2 (size) of the
            // array o.
            string ctext = "";//komenda utworzona z paramatrami o nazwie @cntr(licznik parametru) ; tu ewentualny komentarz z definicja wiersza do dodania

            bool isIdentity = false;
            foreach (DefPolTabeli dp in pola)
            {

                if (dp.isIdentity == 1) isIdentity = true;
            }

            // With an identity column, IDENTITY_INSERT surrounds the insert so the identity value
            // typed in the grid is stored. For Id (identity) and Nazwa the text is "set
            // IDENTITY_INSERT [T] on insert into [T] ([Id] ,[Nazwa]) values (@0 ,@1) set
            // IDENTITY_INSERT [T] off".
            if (isIdentity)
                ctext = "set IDENTITY_INSERT [" + tabela + "] on\r\n";

            ctext += " insert into [" + tabela + "] (";
            bool pierwszy = true;
            string values = "";
            string komaCol="";//string z kolumnami : normalną wersją przecinków i z [ ] przed i po.
            int counter = 0;
			foreach ( DefPolTabeli pl in pola )//dla kazdego pola tabeli
			{
				if (pierwszy) pierwszy = false;
				else
				{
                    komaCol += " ,";
                    values += " ,";
				}
				string pn = pl.nazwa.ToString();
				if (pl.nullable) pn += "(NULL)";

				object o_parametru;
				if (pl.nazwa.ToUpper() == "OPER")
					o_parametru = "GenerSQL";
				else if (pl.nazwa.ToUpper() == "DATACZAS")
					o_parametru = DateTime.Now;
				else if (wiersz.Table.Columns.Contains(pn))	//jeżeli pole wystepuje w przygotowanym do zapisu wierszu
					o_parametru = wiersz[pn];
				else o_parametru = pl.nullable ? null : pl.wartoscDomyslna;

				//dopisuje pole do select + dodaje przecinek gdy jest po przecinku
				komaCol += "[" + pl.nazwa + "]";

                values += "@" + counter.ToString();
                // real, float and money values are wrapped with precision precyzja - 7 and scale
                // 7; a precyzja of 19 gives 12 and 7. decimal keeps its own values, so
                // decimal(10,2) gives 10 and 2.
                if (pl.typ.ToLower() == "real" || pl.typ.ToLower() == "float" || pl.typ.ToLower() == "money")
                {
                    o[counter * 3] = new Infra.Bazy.Paczka(o_parametru, (byte)(pl.precyzja-7), (byte)7);
                }
                else if (pl.typ.ToLower() == "decimal")
                {
                    o[counter * 3] = new Infra.Bazy.Paczka(o_parametru, (byte)(pl.precyzja), (byte)pl.skala);
                }
                else
                    o[counter * 3] = o_parametru;
				o[counter*3 + 1] = analBazy.DBtyp(pl.typ);
				o[counter*3 + 2] = pl.rozmiar;

                counter++;
			}

			//generowania parametrów select INSERT
			ctext += komaCol + ") values (" + values + ") \r\n";
            if (isIdentity)
                ctext += " set IDENTITY_INSERT [" + tabela + "] off ";

			//wykonuje polecenie
			try
			{
                // An exception is shown and false is returned, so bZapisz_Click asks whether to
                // continue.
                baza.PolBezW(ctext, o);
			}
			catch (Exception e)
			{
               MessageBox.Show(e.Message, "Błąd");
               return false;
			}

			return true;
		}


		/// <summary>
		/// Aktualizuje 1 wiersz danych w bazie: wiersz DataRow typu ModifiedCurrent.
		/// </summary>
		private bool UpdateRekordP(DataRow wiersz)
		{
			//pobiera definicję pol tabeli dla testu wymierów zakresów danych a el dla wyodrebnienia primary key
			ArrayList pk = analBazy.DajPKTabeli(tabela);
			// The set list holds every column present in the row, key columns included, plus OPER
			// and DATACZAS even when they are not loaded. iloscPol starts at the loaded column
			// count and grows by one for each forced column, and the array has three slots for
			// each of these columns and each key column.
			ArrayList pola = analBazy.DajDefPolTabeli(tabela);
			ArrayList dodajeLogOper = new ArrayList();
			int iloscPol = wiersz.Table.Columns.Count;

			//dodaje pole z definicją do update jeżeli pole jest we wierszu (podczas dodawania przez usera nowego wiersza beda ewentualne braki)
			foreach (DefPolTabeli d in pola )
			{
				string pn = d.nazwa + (d.nullable ? "(NULL)" : "");
				if (wiersz.Table.Columns.Contains(pn))	//jeżeli pole wystepuje w przygotowanym do zapisu wierszu
					dodajeLogOper.Add(d);	//dodaje dodatkowe pole do update
			}
			//dodaje na sile pola oper i dataczas z log bazy
			foreach (DefPolTabeli d in pola)
			{
				if (d.nazwa.ToUpper() == "OPER" || d.nazwa.ToUpper() == "DATACZAS")
				{
					if (!wiersz.Table.Columns.Contains(d.nazwa + (d.nullable ? "(NULL)" : "")))
					{
						iloscPol++;
						dodajeLogOper.Add(d);
					}
				}
			}

			object[] o = new object[iloscPol * 3 + pk.Count * 3];

			string ctext = "update [" + tabela + "] set ";
			bool pierwszy = true;
			int counter;


			//przypisuje nowe wartości
			for (counter=0; counter < dodajeLogOper.Count; counter++)//dla kazdego pola do aktualizacji
			{
				if (pierwszy)
                    pierwszy = false;
				else
                    ctext += " ,";

				DefPolTabeli dp = (DefPolTabeli)dodajeLogOper[counter];

				string pn = dp.nazwa + (dp.nullable ? "(NULL)" : "");

				//dopisuje pole do select + dodaje przecinek gdy jest po przecinku
				ctext += "[" + dp.nazwa + "]=@" + counter.ToString();

				// OPER and DATACZAS are always overwritten, even when they are loaded and
				// unchanged.
				if (dp.nazwa.ToUpper() == "OPER")
				{
					o[counter*3] = "GenerSQL";
				}
				else if (dp.nazwa.ToUpper() == "DATACZAS")
				{
					o[counter*3] = DateTime.Now;
				}
				else if (wiersz.Table.Columns.Contains(pn))	//jeżeli pole wystepuje w przygotowanym do zapisu wierszu
				{
                    if (dp.typ.ToLower() == "real" || dp.typ.ToLower() == "float" || dp.typ.ToLower() == "money")
                    {
                        o[counter * 3] = new Infra.Bazy.Paczka(wiersz[pn], (byte)(dp.precyzja - 7), (byte)7);
                    }
                    else if (dp.typ.ToLower() == "decimal")
                    {
                        o[counter * 3] = new Infra.Bazy.Paczka(wiersz[pn], (byte)(dp.precyzja), (byte)dp.skala);
                    }
                    else
                        o[counter * 3] = wiersz[pn];
                }
                else
				{
					MessageBox.Show("Brak pola " + pn, "Błąd!", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				o[counter*3 +1] = analBazy.DBtyp(dp.typ);
				o[counter*3 +2] = dp.rozmiar;

			}

			//where
			ctext += " where ";
			// counter continues from the set list, so the key parameters follow on. Columns Id and
			// Nazwa with key Id give "update [T] set [Id]=@0 ,[Nazwa]=@1 where  [Id]= @2".
			pierwszy = true;
			foreach (string p in pk)
			{
				if (pierwszy)
                    pierwszy = false;
                else
                    ctext += " and";
                

				ctext += " [" + p + "]= @" + counter.ToString();

				//wartość where z oryginalnej wersji wiersza
                o[counter * 3] = wiersz[p, DataRowVersion.Original];
				foreach (DefPolTabeli dp in pola)
				{//dodanie definicji i skali dla PK
					// The type and size of the key parameter come from the definition whose name
					// matches, ignoring case.
					if ( dp.nazwa.ToLower() == p.ToLower() )
					{
						o[counter*3 +1] = analBazy.DBtyp(dp.typ);
						o[counter*3 +2] = dp.rozmiar;
					}
				}
                counter++;
			}

			//wykonuje polecenie
			try
			{
                baza.PolBezW(ctext, o);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "Błąd");
				return false;
			}

			return true;
		}

        /// <summary>
        /// Usuwa wiersz dla DataRow
        /// </summary>
        private bool DeleteRekord(DataRow wiersz)
        {
            // Reuses the shared pola field for the key names. For key (Id, Rok) the text is
            // "delete [T] where  [Id]=@0 and [Rok]=@1".
            bool pierwszy;

            //generowanie where
            string ctext = "delete [" + tabela + "] where ";
            pola.Clear();
            pola = analBazy.DajPKTabeli(tabela);
            object[] o = new object[pola.Count * 3];
            int counter = 0;
            pierwszy = true;
            foreach (string p in pola)
            {
                if (pierwszy)
                    pierwszy = false;
                else
                    ctext += " and";

                var defKolumny = analBazy.DajDefKolumnyTabeli(tabela, p);
                ctext += " [" + p + "]=@" + counter.ToString();
                // Deleted rows only carry the Original version. A datetime key is sent with its time
                // part, as any other key, so it matches the stored value exactly.
                o[counter * 3] = wiersz[p, DataRowVersion.Original];
                o[counter * 3 + 1] = analBazy.DBtyp(defKolumny.typ);
                o[counter * 3 + 2] = defKolumny.rozmiar;
                counter++;
            }


            //wykonuje polecenie
            try
            {
                baza.PolBezW(ctext, o);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Błąd");
                return false;
            }

            return true;
        }

        private void bLog_Click(object sender, System.EventArgs e)
        {
			// The hand-written command is cleared so it does not run against the other table.
			// UstawPocz rebuilds the filters, and dataTable.Clear only empties its rows; nothing
			// is loaded until the next refresh. The button text swaps between the two targets.
			tbxKomenda.Text = "";
            if (tabela == tabelaStart)
            {
                tabela += "_LOG";
                bLog.Text = "&Tabela";
            }
            else
            {
                tabela = tabelaStart;
                bLog.Text = "&Log";
            }
            UstawPocz();
            dataTable.Clear();
        }



        #region Funkcje Pomocnicze Wyboru
        
        private void bNull_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The selected cell is set to null; any exception is ignored.
                grid[grid.RowSel, grid.ColSel] = null;
            }
            catch { }
        }

        #endregion

        private void grid_CellChanged(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Edits raised while data is being loaded are ignored.
            if (!funkcjaOdswiez)
                bZapisz.Enabled = true;
        }

        private void komenda_Click(object sender, System.EventArgs e)
        {
            //komenda sql dodatkowa
			WykonajKomendeSQL okno = new WykonajKomendeSQL(baza, tabela);
			// The grid is reloaded after the dialog closes, replacing any pending edits without
			// asking.
			okno.ShowDialog();
            SqlSelect();
        }

        private void usun_Click(object sender, System.EventArgs e)
        {
            //czy napewno usunac
            if (MessageBox.Show("Chcesz wykonać usunięcie wskazanego wiersza\n wraz z wierszami które są zależne kaskadowo, oraz wstawić wartość null\n do tych pól które są kluczami obcymi i magą przyjmować wartość null?", "Zdecyduj", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            UsunInteligentnie(false);
        }

        private void usunWszystko_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show("Wykonać usunięcie wszystkich wierszy tabeli pobranych do grida\nwraz z wierszami które są zależne kaskadowo, oraz wstawić wartość null\ndo tych pól które są kluczami obcymi i magą przyjmować wartość null?", "Zdecyduj", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            UsunInteligentnie(true);
        }

        private void UsunInteligentnie(bool pWszystko)
        {
			ArrayList pola = analBazy.DajPKTabeli(tabela);

            // The grid has two fixed rows, so a selected row below 2 is not a data row. When every
            // row is deleted, no selection is needed.
            if (!pWszystko && grid.RowSel < 2)
            {
                MessageBox.Show("Wybierz wiersz.", "Brak wyboru!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
				if (!WybranoPKDoGrida())
				{
					return;
				}

                //pobiera powiązania z innych tabel
                ArrayList cascadeRule = analBazy.DajFKDoTabeli(tabela, true);
                ArrayList clearRule = new ArrayList();
                ArrayList othersRule = new ArrayList();

                foreach (KluczeObce ko in cascadeRule)
                {
                    if (ko.deleteRule.ToUpper() == "CASCADE")
                    {
                        if (!clearRule.Contains(ko.tabela)) clearRule.Add(ko.tabela);
                    }
                    else
                        if (!othersRule.Contains(ko.tabela)) othersRule.Add(ko.tabela);
                }

                object[] values = new object[pola.Count];
                // && binds tighter than ||, so the loop covers every dataTable row when pWszystko
                // is set and runs once otherwise. Data row i sits in grid row i + 2 because of the
                // two fixed rows.
                for (int i = 0; i < dataTable.Rows.Count && pWszystko || i < 1 && !pWszystko; i++)
                {
                    if (!pWszystko)
                    {
                        for (int j = 0; j < pola.Count; j++)
                        {
                            values[j] = grid.Rows[grid.RowSel][pola[j].ToString()];
                        }
                    }
                    else
                    {
                        for (int j = 0; j < pola.Count; j++)
                        {
                            values[j] = grid.Rows[i+2][pola[j].ToString()];
                        }
                    }
                
                    // Rows.Find needs the key set by SqlSelect, with values in the DajPKTabeli
                    // order used to fill values.
                    DataRow dr = dataTable.Rows.Find(values);

                    //otwiera polaczenie i transakcje
                    baza.OtworzPolaczenie();
                    // Each row gets its own connection and transaction. An exception closes it
                    // with false and stops the loop, while rows handled earlier were already
                    // closed with true.
                    baza.OtworzTransakcje();
                    try
                    {

                        //podpowiada usuniecie wierszy podrzednych
                        UsunWierszInteligentnie(pola, cascadeRule, dr);

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        baza.ZamknijTransakcje(false);
                        baza.ZamknijPolaczenie();
						break;
                    }
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
                SqlSelect();
            }
        }

        private void btnCSV_Click(object sender, EventArgs e)
        {
            // CheckFileExists is false, so a new file name can be typed. An existing file is
            // overwritten in the system default encoding.
            OpenFileDialog f = new OpenFileDialog();
            f.InitialDirectory = "c:\\";
            f.Filter = "Pliki txt (*.txt)|*.txt|Pliki CSV (*.csv)|*.csv|Wszystkie pliki (*.*)|*.*";
            f.FilterIndex = 1;
            f.RestoreDirectory = true;
            f.AddExtension = true;
            f.CheckFileExists = false;
            if (f.ShowDialog() != DialogResult.OK)
                return;

            var swlog = new StreamWriter(f.FileName, false, Encoding.Default);

            string ret = "";
            // Despite the button name, the output is tab-separated, with a header line of column
            // captions.
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                ret +=  ret.Length > 0 ? "\t" : "";
                ret += dataTable.Columns[i].Caption;
            }
            swlog.WriteLine(ret);
            for (int x = 0; x < dataTable.Rows.Count; x++)
            {
                ret = "";
                for (int j = 0; j < dataTable.Columns.Count; j++)
                {
                    ret += ret.Length > 0 ? "\t" : "";
                
                    string s;

                    switch (dataTable.Columns[j].DataType.Name.ToUpper())
                    {
                        // Quotes and tabs are removed so they cannot shift columns, and an empty
                        // text is written as a single space.
                        case "STRING":
                            s = dataTable.Rows[x][j].ToString();
                            if (s.Length > 0)
                            {
                                ret += s.Replace("\"", "").Replace("\t", "");
                            }
                            else
                                ret += " ";  
                            break;
                        case "DATETIME":
                            // Dates keep only the yyyy-MM-dd part; a DBNull date adds nothing.
                            s = dataTable.Rows[x][j] is DateTime ? ((DateTime)dataTable.Rows[x][j]).ToString("yyyy-MM-dd") : "";
                            if (s.Length > 0) 
                                ret += s;
                            break;
                        default:
                            s = dataTable.Rows[x][j].ToString();
                            ret += s;
                            break;
                    }
                }
                swlog.WriteLine(ret);
            }
            swlog.Close();

            MessageBox.Show("Wykonano", "", MessageBoxButtons.OK, MessageBoxIcon.Information);   
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid's export returns a file path, which is opened with its default program;
                // an empty path opens nothing.
                string sciezkaDoExcela = this.grid.Excel();

                if (!string.IsNullOrEmpty(sciezkaDoExcela))
                {
                    System.Diagnostics.Process.Start(sciezkaDoExcela);
                }
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon(
                    "Wystąpił błąd przy eksporcie danych do excela",
                    "Bład",
                    ex);
            }
        }

        private void Browse_Load(object sender, EventArgs e)
        {
            //odswiezenie grida dataTable
            SqlSelect();
            // The first load runs here rather than in the constructor. btnCSV is shown only when
            // INFRA was passed as true.
            btnCSV.Visible = INFRA;
        }

        protected override void Dispose(bool disposing)
		{
			// Only managed components from the designer container are disposed here.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Browse));
            this.panelLewy = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel2 = new System.Windows.Forms.Panel();
            this.textWhere = new System.Windows.Forms.TextBox();
            this.panelKomenda = new System.Windows.Forms.Panel();
            this.tbxKomenda = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.gridSort = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.polaBox = new System.Windows.Forms.CheckedListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panelDol = new System.Windows.Forms.Panel();
            this.btnCSV = new System.Windows.Forms.Button();
            this.labelKomenda = new System.Windows.Forms.TextBox();
            this.usunWszystko = new System.Windows.Forms.Button();
            this.usun = new System.Windows.Forms.Button();
            this.bNull = new System.Windows.Forms.Button();
            this.komenda = new System.Windows.Forms.Button();
            this.bLog = new System.Windows.Forms.Button();
            this.bZapisz = new System.Windows.Forms.Button();
            this.bOdswiez = new System.Windows.Forms.Button();
            this.grid = new Infra.Formy.InfraFlexGrid();
            this.bds = new System.Windows.Forms.BindingSource(this.components);
            this.btnExcel = new System.Windows.Forms.Button();
            this.panelLewy.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelKomenda.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSort)).BeginInit();
            this.panel1.SuspendLayout();
            this.panelDol.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bds)).BeginInit();
            this.SuspendLayout();
            // 
            // panelLewy
            // 
            this.panelLewy.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelLewy.Controls.Add(this.panel3);
            this.panelLewy.Controls.Add(this.panel1);
            this.panelLewy.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelLewy.Location = new System.Drawing.Point(687, 0);
            this.panelLewy.Name = "panelLewy";
            this.panelLewy.Size = new System.Drawing.Size(241, 731);
            this.panelLewy.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.splitter1);
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Controls.Add(this.polaBox);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 31);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(239, 698);
            this.panel3.TabIndex = 3;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 182);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(239, 5);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.textWhere);
            this.panel2.Controls.Add(this.panelKomenda);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.splitter2);
            this.panel2.Controls.Add(this.gridSort);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 182);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(239, 516);
            this.panel2.TabIndex = 4;
            // 
            // textWhere
            // 
            this.textWhere.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textWhere.Location = new System.Drawing.Point(0, 210);
            this.textWhere.Multiline = true;
            this.textWhere.Name = "textWhere";
            this.textWhere.Size = new System.Drawing.Size(237, 87);
            this.textWhere.TabIndex = 3;
            // 
            // panelKomenda
            // 
            this.panelKomenda.Controls.Add(this.tbxKomenda);
            this.panelKomenda.Controls.Add(this.label3);
            this.panelKomenda.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelKomenda.Location = new System.Drawing.Point(0, 297);
            this.panelKomenda.Name = "panelKomenda";
            this.panelKomenda.Size = new System.Drawing.Size(237, 217);
            this.panelKomenda.TabIndex = 4;
            // 
            // tbxKomenda
            // 
            this.tbxKomenda.AcceptsReturn = true;
            this.tbxKomenda.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tbxKomenda.Location = new System.Drawing.Point(0, 18);
            this.tbxKomenda.Multiline = true;
            this.tbxKomenda.Name = "tbxKomenda";
            this.tbxKomenda.Size = new System.Drawing.Size(237, 199);
            this.tbxKomenda.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label3.Location = new System.Drawing.Point(5, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(225, 15);
            this.label3.TabIndex = 0;
            this.label3.Text = "Komenda zamiast wygenerowanej";
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.Location = new System.Drawing.Point(0, 190);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(237, 20);
            this.label2.TabIndex = 2;
            this.label2.Text = "Warunki wyboru";
            // 
            // splitter2
            // 
            this.splitter2.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(0, 185);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(237, 5);
            this.splitter2.TabIndex = 1;
            this.splitter2.TabStop = false;
            // 
            // gridSort
            // 
            this.gridSort.AllowAddNew = true;
            this.gridSort.AllowDelete = true;
            this.gridSort.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridSort.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.gridSort.ColumnInfo = "1,0,0,0,0,85,Columns:";
            this.gridSort.Dock = System.Windows.Forms.DockStyle.Top;
            this.gridSort.ExtendLastCol = true;
            this.gridSort.Location = new System.Drawing.Point(0, 0);
            this.gridSort.Name = "gridSort";
            this.gridSort.Rows.DefaultSize = 17;
            this.gridSort.Size = new System.Drawing.Size(237, 185);
            this.gridSort.StyleInfo = resources.GetString("gridSort.StyleInfo");
            this.gridSort.TabIndex = 0;
            // 
            // polaBox
            // 
            this.polaBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.polaBox.CheckOnClick = true;
            this.polaBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.polaBox.FormattingEnabled = true;
            this.polaBox.Items.AddRange(new object[] {
            "*"});
            this.polaBox.Location = new System.Drawing.Point(0, 0);
            this.polaBox.Name = "polaBox";
            this.polaBox.Size = new System.Drawing.Size(239, 182);
            this.polaBox.TabIndex = 3;
            this.polaBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.polaBox_ItemCheck);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(239, 31);
            this.panel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(3, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(174, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Wybrane kolumny tabeli";
            // 
            // panelDol
            // 
            this.panelDol.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDol.Controls.Add(this.btnExcel);
            this.panelDol.Controls.Add(this.btnCSV);
            this.panelDol.Controls.Add(this.labelKomenda);
            this.panelDol.Controls.Add(this.usunWszystko);
            this.panelDol.Controls.Add(this.usun);
            this.panelDol.Controls.Add(this.bNull);
            this.panelDol.Controls.Add(this.komenda);
            this.panelDol.Controls.Add(this.bLog);
            this.panelDol.Controls.Add(this.bZapisz);
            this.panelDol.Controls.Add(this.bOdswiez);
            this.panelDol.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelDol.Location = new System.Drawing.Point(0, 608);
            this.panelDol.Name = "panelDol";
            this.panelDol.Size = new System.Drawing.Size(687, 123);
            this.panelDol.TabIndex = 1;
            // 
            // btnCSV
            // 
            this.btnCSV.Location = new System.Drawing.Point(111, 38);
            this.btnCSV.Name = "btnCSV";
            this.btnCSV.Size = new System.Drawing.Size(121, 23);
            this.btnCSV.TabIndex = 9;
            this.btnCSV.Text = "Zapisz CSV";
            this.btnCSV.UseVisualStyleBackColor = true;
            this.btnCSV.Click += new System.EventHandler(this.btnCSV_Click);
            // 
            // labelKomenda
            // 
            this.labelKomenda.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelKomenda.Location = new System.Drawing.Point(0, 67);
            this.labelKomenda.Multiline = true;
            this.labelKomenda.Name = "labelKomenda";
            this.labelKomenda.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.labelKomenda.Size = new System.Drawing.Size(685, 54);
            this.labelKomenda.TabIndex = 8;
            // 
            // usunWszystko
            // 
            this.usunWszystko.Location = new System.Drawing.Point(238, 38);
            this.usunWszystko.Name = "usunWszystko";
            this.usunWszystko.Size = new System.Drawing.Size(152, 23);
            this.usunWszystko.TabIndex = 6;
            this.usunWszystko.Text = "Usuń wszystkie wiersze";
            this.usunWszystko.UseVisualStyleBackColor = true;
            this.usunWszystko.Click += new System.EventHandler(this.usunWszystko_Click);
            // 
            // usun
            // 
            this.usun.Location = new System.Drawing.Point(238, 9);
            this.usun.Name = "usun";
            this.usun.Size = new System.Drawing.Size(152, 23);
            this.usun.TabIndex = 5;
            this.usun.Text = "Usuń wiersz \"inteligentnie\"";
            this.usun.UseVisualStyleBackColor = true;
            this.usun.Click += new System.EventHandler(this.usun_Click);
            // 
            // bNull
            // 
            this.bNull.Location = new System.Drawing.Point(111, 9);
            this.bNull.Name = "bNull";
            this.bNull.Size = new System.Drawing.Size(121, 23);
            this.bNull.TabIndex = 4;
            this.bNull.Text = "&Wpisz NULL";
            this.bNull.UseVisualStyleBackColor = true;
            this.bNull.Click += new System.EventHandler(this.bNull_Click);
            // 
            // komenda
            // 
            this.komenda.Location = new System.Drawing.Point(11, 9);
            this.komenda.Name = "komenda";
            this.komenda.Size = new System.Drawing.Size(94, 23);
            this.komenda.TabIndex = 3;
            this.komenda.Text = "&Komenda SQL";
            this.komenda.UseVisualStyleBackColor = true;
            this.komenda.Click += new System.EventHandler(this.komenda_Click);
            // 
            // bLog
            // 
            this.bLog.Location = new System.Drawing.Point(11, 38);
            this.bLog.Name = "bLog";
            this.bLog.Size = new System.Drawing.Size(94, 23);
            this.bLog.TabIndex = 2;
            this.bLog.Text = "&Log";
            this.bLog.UseVisualStyleBackColor = true;
            this.bLog.Click += new System.EventHandler(this.bLog_Click);
            // 
            // bZapisz
            // 
            this.bZapisz.Enabled = false;
            this.bZapisz.Location = new System.Drawing.Point(396, 38);
            this.bZapisz.Name = "bZapisz";
            this.bZapisz.Size = new System.Drawing.Size(95, 23);
            this.bZapisz.TabIndex = 1;
            this.bZapisz.Text = "&Zapisz zmiany";
            this.bZapisz.UseVisualStyleBackColor = true;
            this.bZapisz.Click += new System.EventHandler(this.bZapisz_Click);
            // 
            // bOdswiez
            // 
            this.bOdswiez.Location = new System.Drawing.Point(396, 9);
            this.bOdswiez.Name = "bOdswiez";
            this.bOdswiez.Size = new System.Drawing.Size(95, 23);
            this.bOdswiez.TabIndex = 0;
            this.bOdswiez.Text = "&Odśwież";
            this.bOdswiez.UseVisualStyleBackColor = true;
            this.bOdswiez.Click += new System.EventHandler(this.bOdswiez_Click);
            // 
            // grid
            // 
            this.grid.AllowAddNew = true;
            this.grid.AllowDelete = true;
            this.grid.AllowEditing = true;
            this.grid.DoubleClickAkceptujeOkno = false; // a double click edits the cell; the window is left by its close box
            this.grid.AutoSearchDelay = 5;
            this.grid.ColumnInfo = "10,1,0,0,0,85,Columns:0{Width:20;AllowEditing:False;}\t";
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.FiltrIgnorujKolumne = null;
            this.grid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.grid.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.grid.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcrossOut;
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.Name = "grid";
            this.grid.OriginalFilter = "";
            this.grid.Rows.Count = 2;
            this.grid.Rows.DefaultSize = 17;
            this.grid.Rows.Fixed = 2;
            this.grid.Size = new System.Drawing.Size(687, 608);
            this.grid.StyleInfo = resources.GetString("grid.StyleInfo");
            this.grid.TabIndex = 0;
            this.grid.CellChanged += new C1.Win.C1FlexGrid.RowColEventHandler(this.grid_CellChanged);
            this.grid.AfterDeleteRow += new C1.Win.C1FlexGrid.RowColEventHandler(this.grid_AfterDeleteRow);
            // 
            // btnExcel
            // 
            this.btnExcel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExcel.Location = new System.Drawing.Point(585, 9);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(95, 23);
            this.btnExcel.TabIndex = 10;
            this.btnExcel.Text = "&Excel";
            this.btnExcel.UseVisualStyleBackColor = true;
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // Browse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(928, 731);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.panelDol);
            this.Controls.Add(this.panelLewy);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "Browse";
            this.ShowIcon = false;
            this.Text = "Browse";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Browse_FormClosing);
            this.Load += new System.EventHandler(this.Browse_Load);
            this.panelLewy.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panelKomenda.ResumeLayout(false);
            this.panelKomenda.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSort)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelDol.ResumeLayout(false);
            this.panelDol.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bds)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
        

	}
}
