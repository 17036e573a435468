/*
 * Lists the database's tables, procedures with triggers, or views in tick lists, and runs the
 * chosen action on each ticked entry: log generation, log removal, export to text files, import
 * from those files, or a structure dump. The export writes one file per table: a first line of
 * bracketed column names, then one line per row whose values are SQL literals, so the import can
 * append each line to an insert statement. Images go to a side folder named by primary-key values,
 * and the import puts them back after the rows. Most actions read the ticked names from both
 * lists, run in order, then reload the lists.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections;
using System.IO;
using System.Data;
using Infra.Narzedzia;
using System.Text;
using System.Text.RegularExpressions;
using Infra.Bazy;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.GenerSQL
{
	public partial class GenerSQLMain : Form
	{
		#region Wszystko co robią poszczególne klawisze
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			// Unhandled UI-thread exceptions open the standard exception dialog; choosing Abort
			// there ends the application, any other choice keeps it running.
			Application.ThreadException += (s, e) => { if (new ThreadExceptionDialog(e.Exception).ShowDialog() == DialogResult.Abort) Application.Exit(); };
			Infra.Formy.OknaModalne.Wlacz();
			// The form is built before uruchom is read, and the message loop starts only when it
			// is set.
			Form glowna = new GenerSQLMain();
			if (uruchom)
				Application.Run(glowna);
		}
		#region Obsługa klawiszy
		private void generuj_Click(object sender, EventArgs e)
		{
			Cursor.Hide();
			this.wiatrak.Visible = true;
			wiatrak.Minimum = 0;
			// The bar's maximum equals the ticked count, and it is advanced once per ticked item,
			// so it ends exactly full.
			wiatrak.Maximum = tabeleCheck.CheckedItems.Count;
			wiatrak.Value = 0;

			for (int i = 0; i < tabeleCheck.Items.Count; i++)
				if (tabeleCheck.CheckedItems.Contains(tabeleCheck.Items[i]))
				{
					wiatrak.Value++;
					// The first five characters of the item text are dropped before the name is
					// passed on.
					GenerujLog(tabeleCheck.Items[i].ToString().Substring(5));
				}
			wiatrak.Visible = false;
			// Reloading clears the filter text and rebuilds the lists through the progress dialog,
			// so ticks are lost after every run.
			DajTabeleDoCheckBoxa();
			Cursor.Show();
		}

		private void usun_Click(object sender, EventArgs e)
		{
			Cursor.Hide();
			this.wiatrak.Visible = true;
			wiatrak.Minimum = 0;
			wiatrak.Maximum = tabeleCheck.CheckedItems.Count;
			wiatrak.Value = 0;

			for (int i = 0; i < tabeleCheck.Items.Count; i++)
				if (tabeleCheck.CheckedItems.Contains(tabeleCheck.Items[i]))
				{
					wiatrak.Value++;
					// Each ticked entry loses its first five characters, then Usun cuts it at its
					// first space.
					Usun((string)tabeleCheck.Items[i].ToString().Substring(5));
				}
			DajTabeleDoCheckBoxa();
			this.wiatrak.Visible = false;
			Cursor.Show();
		}

		private void zmien_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < tabeleCheck.Items.Count; i++)
				tabeleCheck.SetItemChecked(i, !tabeleCheck.GetItemChecked(i));
		}

		private void koniec_Click(object sender, EventArgs e)
		{
			Close();
		}
		#endregion
		#region Metody tabel
		private void UsunZaznaczeniaCheckBoxa()
		{
			for (int j = 0; j < tabeleCheck.Items.Count; j++)
			{
				tabeleCheck.SetItemChecked(j, false);
			}
			for (int j = 0; j < tabeleTechniczne.Items.Count; j++)
			{
				tabeleTechniczne.SetItemChecked(j, false);
			}
		}

		private void DajTabeleDoCheckBoxa()
		{
			filtr.Text = "";
			RaportPostepuDialog raport = new RaportPostepuDialog();
			raport.InformacjaFormat = "Pobieranie definicji tabel (wykonano kroków: {1} z {2})";
			raport.Text = "Definicja";
			raport.Icon = this.Icon;
			raport.InformacjaPoczatkowa = "Wczytywanie, proszę czekać...";
			raport.MoznaAnulowac = false;
			raport.Logika =
				delegate(IRaportPostepu reporter)
				{
					DajTabeleDoCheckBoxa(false, reporter);
					return null;
				};
			raport.ShowDialog();
			raport.Close();
		}

		private void DajProceduryDoCheckBoxa()
		{
			tabele.Clear();

			tabeleCheck.Items.Clear();
			// The tabele field is replaced by the procedure list here, then reused below for each
			// table's triggers.
			tabele = analBazy.DajNazwyProcedur(true);
			foreach (String tab in tabele)
			{
				tabeleCheck.Items.Add(tab);
			}

			//poszukajmy triggerów...
			ArrayList lista = analBazy.DajNazwyTabel();
			// Triggers of every table are appended after all procedures, so one list holds both
			// kinds.
			for (int i = 0; i < lista.Count; i++)
			{
				tabele = analBazy.DajNazwyTriggerowTablicy(lista[i].ToString());
				for (int j = 0; j < tabele.Count; j++)
					tabeleCheck.Items.Add(tabele[j].ToString());
			}
		}
		private void DajWidokiDoCheckBoxa()
		{
			tabele.Clear();

			tabeleCheck.Items.Clear();
			tabele = analBazy.DajNazwyWidokow();
			foreach (String tab in tabele)
			{
				tabeleCheck.Items.Add(tab);
			}
		}

		/// <summary>
		/// generuje log dla tabeli
		/// </summary>
		private void GenerujLog(String tabela)
		{
			// Only text before the first space is kept, e.g. "Klient 12" becomes "Klient"; a space
			// at index 0 leaves the name whole.
			int indeksSpacji = tabela.IndexOf(" ");
			if (indeksSpacji > 0)
				tabela = tabela.Substring(0, indeksSpacji);

			AnalizaBazySql analBazy = new AnalizaBazySql(baza);
			analBazy.GenerujLog(tabela);
		}

		/// <summary>
		/// Wymusza usunięcie wszystkich logów i triggerów - po to, by umożliwić ponowne ich wygenerowanie.
		/// </summary>
		private void Usun(String tabela)
		{
			string sql;
			int indeksSpacji = tabela.IndexOf(" ");
			if (indeksSpacji > 0)
				tabela = tabela.Substring(0, indeksSpacji);


			// The SQL text comes from dajStringSQL for the cut name and is run through
			// baza.PolBezW with no result read.
			sql = dajStringSQL.UsunLogTrigger(tabela);
			baza.PolBezW(sql);
		}

		/// <summary>
		/// Robi string z definicji pól tabeli
		/// </summary>
		private String DajPola1()
		{
			String str = "";
			// The loop stops one short of pola.Count, so every field but the last is listed, each
			// followed by ", ".
			for (int i = 0; i < pola.Count - 1; i++)
			{
				poleTabeli = (DefPolTabeli)pola[i];
				str = str + poleTabeli.nazwa + ", ";
			}
			return str;
		}
		#endregion
		private void zmienEI_Click(object sender, EventArgs e)
		{
			zmien_Click(sender, e);
			for (int i = 0; i < tabeleTechniczne.Items.Count; i++)
				tabeleTechniczne.SetItemChecked(i, !tabeleTechniczne.GetItemChecked(i));

		}
		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Tabs are told apart by page Name; any tab other than "procedury" and "widoki" counts
			// as a table tab.
			if (tabControl.TabPages[tabControl.SelectedIndex].Name == "procedury")
			{
				tabeleTechniczne.Visible = false;
				labelTechniczne.Visible = false;
				// The tick list widens to 556 while the technical list is hidden and narrows to
				// 375 when both lists share the space.
				tabeleCheck.Width = 556;
				DajProceduryDoCheckBoxa();
				labelTabele.Text = "Procedury i funkcje wbudowane";
			}
			else if (tabControl.TabPages[tabControl.SelectedIndex].Name == "widoki")
			{
				tabeleTechniczne.Visible = false;
				labelTechniczne.Visible = false;
				tabeleCheck.Width = 556;
				DajWidokiDoCheckBoxa();
				labelTabele.Text = "Widoki";
			}
			else
				if (!tabeleTechniczne.Visible)
				{
					tabeleCheck.Width = 375;
					tabeleTechniczne.Visible = true;
					labelTechniczne.Visible = true;
					DajTabeleDoCheckBoxa();
					labelTabele.Text = "Tabele podstawowe";
				}
			// The tabs that hide the technical list (procedures, views) leave none of it ticked, as the
			// Log tab does: their buttons count its ticks with their own list's.
			if (tabControl.SelectedIndex == 0 || !tabeleTechniczne.Visible)
			{
				tabeleTechniczne.SelectionMode = SelectionMode.None;
				for (int i = 0; i < tabeleTechniczne.Items.Count; i++)
					tabeleTechniczne.SetItemChecked(i, false);
			}
			else
				tabeleTechniczne.SelectionMode = SelectionMode.One;
		}

		private void ustawEI_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < tabeleCheck.Items.Count; i++)
				tabeleCheck.SetItemChecked(i, true);
			for (int i = 0; i < tabeleTechniczne.Items.Count; i++)
				tabeleTechniczne.SetItemChecked(i, true);
		}

		private void wyczyscEI_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < tabeleCheck.Items.Count; i++)
				tabeleCheck.SetItemChecked(i, false);
			for (int i = 0; i < tabeleTechniczne.Items.Count; i++)
				tabeleTechniczne.SetItemChecked(i, false);
		}
		#endregion

		private void export_Click(object sender, EventArgs e)
		{
			// For a database named INFRADOK, in any letter case, SprawdzInfraDOK runs first.
			if (baza.DajNazweBazy().ToUpper() == "INFRADOK")
				SprawdzInfraDOK();

			ArrayList check = new ArrayList();
			for (int i = 0; i < tabeleCheck.Items.Count; i++)
				if (tabeleCheck.CheckedItems.Contains(tabeleCheck.Items[i]))
				{
					// Names from the main list drop their first five characters and names from the
					// technical list their first four, and both are trimmed.
					check.Add(((string)tabeleCheck.Items[i].ToString().Substring(5)).Trim());
				}
			tabeleCheck.ClearSelected();
			// The options dialog is shown before the folder is chosen; its ParamNames and
			// ParamValues become row filters in Exportuj.
			OpcjeExportu opcje = new OpcjeExportu();
			opcje.ShowDialog();

			for (int i = 0; i < tabeleTechniczne.Items.Count; i++)
				if (tabeleTechniczne.CheckedItems.Contains(tabeleTechniczne.Items[i]))
					check.Add(((string)tabeleTechniczne.Items[i].ToString().Substring(4, tabeleTechniczne.Items[i].ToString().Length - 4)).Trim());

			if (folderDialog.ShowDialog() != DialogResult.OK)
				return;

			Cursor.Hide();
			this.wiatrak.Visible = true;
			wiatrak.Minimum = 0;
			wiatrak.Maximum = check.Count;
			wiatrak.Value = 0;
			// Tables are exported in order: main-list ticks first, then technical ticks.
			foreach (string tabela in check)
				Exportuj(tabela, opcje.ParamNames, opcje.ParamValues);
			DajTabeleDoCheckBoxa();
			wiatrak.Visible = false;
			Cursor.Show();
		}

		private void Exportuj(string tabela, ArrayList pPola, ArrayList pWarunki)
		{
			// A name carrying "- Log" after its first character is cut before it, e.g. "Klient -
			// Log" becomes "Klient".
			if (tabela.IndexOf("- Log") > 0)
			{
				tabela = tabela.Substring(0, tabela.IndexOf("- Log"));
				tabela = tabela.Trim();
			}
			pola = analBazy.DajDefPolTabeli(tabela);
			String wyrazenie, wyrazenieT;
			string linia, sciezka, wartosc, w_ciag;
			FileStream plik;
			bool poleObrazujace = false;
			string poleImage = "";

			sciezka = folderDialog.SelectedPath + "\\" + tabela + ".txt";
			// FileMode.Create overwrites any earlier export of the same table in that folder.
			plik = new FileStream(sciezka, FileMode.Create);
			StreamWriter tekst = new StreamWriter(plik, Encoding.UTF8);
			int licz;

			wyrazenie = "";
			String warunek = "";
			foreach (DefPolTabeli pole in pola)
			{
				if (wyrazenie == "")
					wyrazenie = wyrazenie + "[" + pole.nazwa + "]";
				else
					wyrazenie = wyrazenie + ",[" + pole.nazwa + "]";

				// If several IMAGE columns exist, the last one found is the one written to files.
				if (pole.typ.ToUpper() == "IMAGE")
				{
					poleObrazujace = true;
					poleImage = pole.nazwa;
				}

				// Options are matched by the upper-case column name, so ParamNames must hold
				// upper-case names; each matching condition is joined with "and".
				int z = pPola.IndexOf(pole.nazwa.ToUpper());
				if (z >= 0)
				{
					if (warunek.Length > 0)
						warunek += " and ";
					warunek += " (" + pWarunki[z].ToString() + ") ";
				}
			}
			if (warunek.Length > 0)
				warunek = " where " + warunek;

			// The header has the form "[A],[B],[C]", which DajWarunekWhere and DajWyrazenieSet
			// later strip of brackets.
			tekst.WriteLine(wyrazenie);//nazwy pól tylko raz

			DirectoryInfo folder = new DirectoryInfo(folderDialog.SelectedPath);

			wyrazenie = "select * from [" + tabela + "]" + warunek;
			// Only the FUNKCJE table of an INFRADOK database gets a fixed order of grupa, then
			// funkcja.
			if (baza.DajNazweBazy().ToUpper() == "INFRADOK" && tabela.ToUpper() == "FUNKCJE")
				wyrazenie += " order by grupa, funkcja";

			lPlik.Visible = true;
			lPlik.Text = tabela;
			lPlik.Refresh();
			lLicznik.Visible = true;
			lLicznik.Text = "";

			DataTable dane = new DataTable();
			baza.OtworzPolaczenie();
			dane = baza.PolDajDT_DA(wyrazenie);

			licz = 0;
			int wyswietlany = 0;
			foreach (DataRow zam in dane.Rows)
			{
				wyrazenie = "";
				linia = "";
				int z = 0;
				foreach (DefPolTabeli pole in pola)
				{
					wyrazenie = pole.typ.ToUpper();
					linia += (z == 0) ? "" : ",";
					// A null column is written as the word null, so the import passes it through
					// as SQL null.
					if (zam.IsNull(pole.nazwa))
					{
						linia += "null";
					}
					else
					{
						switch (wyrazenie)
						{
							case "CHAR":
							case "VARCHAR":
							case "NVARCHAR":
							case "NCHAR":
							case "UNIQUEIDENTIFIER":
								wartosc = zam.ItemArray[z].ToString();
								// Apostrophes are doubled for SQL, and line breaks and ",," are
								// swapped for markers, so a row stays on one line and the import's
								// ",," to ",null," step cannot hit text.
								wartosc = wartosc.Replace("'", "''");
								wartosc = wartosc.Replace("\n", "<%10%>");
								wartosc = wartosc.Replace("\r", "<%13%>");
								wartosc = wartosc.Replace(",,", "<%,%>");
								for (int c = 0; c < wartosc.Length; c++)
									if (c < 32 && (c != 10) && (c != 13) && (c != 9))
										wartosc = wartosc.Replace((char)c, ' ');
								linia = linia + "'" + wartosc + "'";
								break;
							case "TEXT":
							case "NTEXT":
								wartosc = zam.ItemArray[z].ToString();
								// TEXT and NTEXT values longer than 1000 characters keep their
								// first 1000 and gain "...".
								if (wartosc.Length > 1000)
									wartosc = wartosc.Substring(0, 1000) + "...";
								wartosc = wartosc.Replace("'", "''");
								wartosc = wartosc.Replace("\n", "<%10%>");
								wartosc = wartosc.Replace("\r", "<%13%>");
								wartosc = wartosc.Replace(",,", "<%,%>");
								linia = linia + "'" + wartosc + "'";
								break;
							case "DATETIME":
							case "DATETIME2":
							case "SMALLDATETIME":
							case "DATE":
								DateTime data = (DateTime)zam[z];
								// Dates are written as a CONVERT call with style 120, whose commas
								// sit inside parentheses and are skipped by przecinekWartosci.
								linia = linia + "CONVERT(DATETIME, '" + data.ToString("yyyy-MM-dd HH:mm:ss") + "', 120)";
								break;
							case "BIT":
								linia += (zam.ItemArray[z].ToString().ToUpper() == "TRUE" ? "1" : "0");
								break;
							case "DECIMAL":
							case "MONEY":
							case "SMALLMONEY":
							case "FLOAT":
							case "NUMERIC":
							case "REAL":
								wartosc = zam.ItemArray[z].ToString();
								// Commas become dots so decimals from a comma-decimal culture stay
								// valid SQL numbers and do not add value separators.
								linia += wartosc.Replace(",", ".");
								break;
							case "INT":
							case "BIGINT":
							case "SMALLINT":
							case "TINYINT":
								linia = linia + zam.ItemArray[z].ToString();
								break;
							case "BINARY":
							case "VARBINARY":
								// Binary values become a hex literal converted with style 1, e.g.
								// bytes 0x0A 0xFF give '0x0aff'.
								linia = linia + "convert(VARBINARY(MAX), '0x" + ByteArrayToString((Byte[])zam[pole.nazwa]) + "', 1)";
								break;
							// Any other type writes nothing, leaving an empty slot between commas
							// that the import fills with null.
							default:
								break;
						}
					}
					z++;
					wyswietlany++;
					// After every 100 fields, pending window messages are processed so the form
					// keeps repainting during long exports.
					if (wyswietlany >= 100)
					{
						wyswietlany = 0;
						Application.DoEvents();
					}
				}
				licz++;
				lLicznik.Text = licz.ToString();
				lLicznik.Refresh();
				tekst.WriteLine(linia);
				// Rows with a non-null image write it to a file named "Image" followed by "-_-"
				// and each primary-key value in key order.
				if (poleObrazujace && zam[poleImage] != DBNull.Value)
				{
					folder.CreateSubdirectory(tabela + "_IMAGES");
					ArrayList klucze = analBazy.DajPKTabeli(tabela);
					string nazwaZdjecia = "Image";
					for (int i = 0; i < klucze.Count; i++)
					{
						nazwaZdjecia = nazwaZdjecia + "-_-" + zam[klucze[i].ToString()].ToString();
					}
					FileStream plikJpg = new FileStream(folder.FullName + "\\" + tabela + "_IMAGES" + "\\" + nazwaZdjecia, FileMode.Create);
					BinaryWriter jpgstr = new BinaryWriter(plikJpg);
					jpgstr.Write((byte[])zam[poleImage]);

					jpgstr.Close();
					plikJpg.Close();

				}
			}
			tekst.Close();
			baza.ZamknijPolaczenie();
			lLicznik.Text = "";
			lPlik.Text = "";
		}

		/// <summary>
		/// Writes each byte as two lower-case hex digits, e.g. {10, 255} gives "0aff"; the result
		/// is twice the array's length.
		/// </summary>
		public static string ByteArrayToString(byte[] ba)
		{
			StringBuilder hex = new StringBuilder(ba.Length * 2);
			foreach (byte b in ba)
				hex.AppendFormat("{0:x2}", b);
			return hex.ToString();
		}

		private void import_Click(object sender, EventArgs e)
		{
			if (baza.DajNazweBazy().ToUpper() == "INFRADOK")
				SprawdzInfraDOK();

			bool czysc = false;
			bool updateOld = false;
			// Both questions default to No; the second chooses updating rows whose keys already
			// exist instead of inserting them.
			czysc = MessageBox.Show("Wyczyścić tabele przed importem?", "Zdecyduj:",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)==DialogResult.Yes;
			updateOld =  MessageBox.Show("Czy w istniejących rekordach wymienić wartości na wartości importowane (TYLKO GDY teksty powstały w GenerSQL)?", "Zdecyduj:",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)==DialogResult.Yes;

			ArrayList check = new ArrayList();
			for (int i = 0; i < tabeleCheck.Items.Count; i++)
				if (tabeleCheck.CheckedItems.Contains(tabeleCheck.Items[i]))
				{
					check.Add(((string)tabeleCheck.Items[i].ToString().Substring(5)).Trim());
				}

			for (int i = 0; i < tabeleTechniczne.Items.Count; i++)
				if (tabeleTechniczne.CheckedItems.Contains(tabeleTechniczne.Items[i]))
					check.Add(((string)tabeleTechniczne.Items[i].ToString().Substring(4, tabeleTechniczne.Items[i].ToString().Length - 4)).Trim());

			if (folderDialog.ShowDialog() != DialogResult.OK)
				return;
			this.wiatrak.Visible = true;
			wiatrak.Minimum = 0;
			wiatrak.Maximum = check.Count;
			wiatrak.Value = 0;
			foreach (string tabela in check)
				Importuj(tabela, czysc, updateOld);
			MessageBox.Show("Funkcja została wykonana");
			DajTabeleDoCheckBoxa();
			wiatrak.Visible = false;
		}

		private void Importuj(string tabela, bool czysc, bool updateOld)
		{
			string linia;
			string nazwyp, wartosci;
			bool czyBlad = false;
			bool poleObrazujace = false;
			string poleImage = "";
			string warunekWhere = "";
			string sciezka;
			// The "- Log" suffix is removed anywhere in the name before the file name is built.
			tabela = tabela.Replace("- Log", "").Trim();
			sciezka = folderDialog.SelectedPath + "\\" + tabela + ".txt";
			if (!File.Exists(sciezka))
				return;
			StreamReader tekst = null;
			try
			{
				tekst = new StreamReader(sciezka, Encoding.Default);
			}
			catch
			{
				return;
			}
			lPlik.Visible = true;
			lPlik.Text = tabela;
			lPlik.Refresh();

			pola = analBazy.DajDefPolTabeli(tabela);
			ArrayList klucze = analBazy.DajPKTabeli(tabela);
			DajStringSQL nStringSql = new DajStringSQL(analBazy);

			//najpierw sprawdźmy, czy mamy w tabeli pole rodzaju image, i ustawmy je jako nullable (bo potem aktualizujemy je osobno z plików)
			foreach (DefPolTabeli pole in pola)
			{
				if (pole.typ.ToUpper() == "IMAGE")
				{
					poleObrazujace = true;
					poleImage = pole.nazwa;
					// A non-nullable image column is made nullable through ZmienDefPol before any
					// row is inserted.
					if (!pole.nullable)
					{
						ArrayList defpol = new ArrayList();
						defpol.Add(new DefPolTabeli(0, pole.nazwa, pole.typ, pole.rozmiar, pole.precyzja, pole.skala, pole.wartoscDomyslna,
							true, pole.wyrazenie, pole.isIdentity));
						analBazy.ZmienDefPol(tabela, defpol);
					}
				}
			}

			lLicznik.Visible = true;
			int licz = 0, wyswietlany = 0;
			bool czyIdentity = true;
			string pierwsza_komenda_pomocnicza = "";
			try
			{
				// When enabling IDENTITY_INSERT throws, czyIdentity is false and no prefix is
				// added, so inserts run without it.
				baza.PolBezW("set IDENTITY_INSERT " + tabela + " on\r\n");
				pierwsza_komenda_pomocnicza = "set IDENTITY_INSERT " + tabela + " on\r\n; ";
			}
			catch
			{
				czyIdentity = false;
			}

			nazwyp = "";
			linia = "";

			try
			{
				if ((nazwyp = tekst.ReadLine()) != null) //Jeśli jest coś w pliku
				{
					if (updateOld)
					{
					}
					else
					{
						// Without updateOld, the header becomes the fixed head of every insert,
						// ending in "values (" so each data line only needs a closing parenthesis.
						nazwyp = pierwsza_komenda_pomocnicza + "insert into [" + tabela + "] (" + nazwyp + ") values (";
					}
					baza.OtworzPolaczenie();
					baza.OtworzTransakcje();
					// Clearing happens after the transaction is opened.
					if (czysc)
					{
						baza.PolBezW("delete from " + tabela);
					}
					bool czytaj = true;
					while (((wartosci = tekst.ReadLine()) != null) && czytaj)
					{
						wyswietlany++;
						// Window messages are processed once every 1001 lines and the counter
						// label updated every 100 lines.
						if (wyswietlany > 1000)
						{
							wyswietlany = 0;
							Application.DoEvents();
						}
						licz++;
						if (licz % 100 == 0)
						{
							lLicznik.Text = licz.ToString();
							lLicznik.Refresh();
						}
						if (wartosci.Length > 0)
						{
							// Empty slots from the export become null, e.g. "5,,'a'" gives
							// "5,null,'a'", and a trailing comma gets a final null.
							wartosci = wartosci.Replace(",,", ",null,");
							if (wartosci[wartosci.Length - 1] == ',')
								wartosci = wartosci + "null";

							// The markers are turned back into characters only after the ",,"
							// step, so restored ",," in text is not changed to null.
							wartosci = wartosci.Replace("<%10%>", "\n");
							wartosci = wartosci.Replace("<%13%>", "\r");
							wartosci = wartosci.Replace("<%,%>", ",,");
							// cudzysłów poza tekstem w apostrofach (za nim parzysta liczba apostrofów); w tekście to dane, zostaje
							wartosci = Regex.Replace(wartosci, "\"(?=(?:[^']*'[^']*')*[^']*$)", "");
							bool taJestW = false;
							if (updateOld)
							{
								warunekWhere = DajWarunekWhere(klucze, nazwyp, wartosci);
								// In update mode, a row counts as existing when a count over its
								// key condition is above zero.
								taJestW = baza.PolDajInt("select count(*) from [" + tabela + "] where " + warunekWhere) > 0;
							}
							if (taJestW)
							{
								//trzeba zrobić warunek where, żeby nie wywalało wyjątku z duplikatem klucza - uwaga z kluczami złożonymi
								linia = "update [" + tabela + "] set " + DajWyrazenieSet(klucze, nazwyp, wartosci) + " where " + warunekWhere;
							}
							else
							{
								// In update mode the header is still the raw column list, so the
								// insert head is built here for each line.
								linia = (updateOld ? pierwsza_komenda_pomocnicza + "insert into [" + tabela + "] (" + nazwyp + ") values (" : nazwyp) + wartosci + ")";
							}
							try
							{
								baza.PolBezW(linia);
							}
							catch (System.Exception e)
							{
								// A foreign-key failure asks whether to go on, a duplicate key is
								// passed over silently, and any other error stops reading and
								// shows the failing statement.
								if (!czyBlad)
								{
									if (e.Message.Contains("FOREIGN KEY"))
									{
										if (MessageBox.Show(e.Message + "." + Environment.NewLine + linia + Environment.NewLine + "Kontynuować wczytywanie pliku?",
														"Zdecyduj", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
										{
											czytaj = false;
											czyBlad = true;
										}
									}
									else if (!e.Message.Contains("duplicate key"))
									{
										czyBlad = true;
										czytaj = false;
										MessageBox.Show(e.Message + System.Environment.NewLine + "linia=" + linia);
									}
								}
							}
						}
					}
				}
			}
			catch (Exception)
			{
				// Any exception outside the per-line handler closes the transaction with false,
				// reports failure and turns IDENTITY_INSERT off again.
				baza.ZamknijTransakcje(false);
				baza.ZamknijPolaczenie();
				Cursor.Show();
				MessageBox.Show("Wczytanie nie powiodło się", "Błąd!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				lPlik.Visible = false;
				lLicznik.Visible = false;
				if (czyIdentity)
					baza.PolBezW("set IDENTITY_INSERT " + tabela + " off\r\n");
				return;
			}
			baza.ZamknijTransakcje(true);
			baza.ZamknijPolaczenie();
			tekst.Close();
			// A file read without a stopping error is renamed with ".wczytano"; the old renamed
			// copy is deleted first because File.Move fails when the target exists.
			if (!czyBlad)
			{
				File.Delete(sciezka + ".wczytano");
				File.Move(sciezka, sciezka + ".wczytano");
			}
			Cursor.Show();
			if (czyIdentity)
				baza.PolBezW("set IDENTITY_INSERT " + tabela + " off\r\n");
			if (poleObrazujace)
			{
				ArrayList pk = analBazy.DajPKTabeli(tabela);
				DirectoryInfo folder = new DirectoryInfo(folderDialog.SelectedPath + "\\" + tabela + "_IMAGES");
				if (folder.Exists)
				{
					FileInfo[] listaPlikow = folder.GetFiles("*.*");
					foreach (FileInfo plik in listaPlikow)
					{
						// Splitting the export's file name on "-_-" puts "Image" at index 0, so
						// the key value for primary-key column i sits at index i+1.
						string[] klucz = plik.Name.Split(new string[]{"-_-"}, StringSplitOptions.None);
						FileStream zdjecie = new FileStream(plik.FullName, FileMode.Open);
						Byte[] dane = new Byte[plik.Length];
						zdjecie.Read(dane, 0, (int)plik.Length);
						zdjecie.Close();

						string sql = "update " + tabela + " set " + poleImage + " = @0 where ";
						for (int i = 0; i < pk.Count; i++)
						{
							if (i > 0)
								sql += " and ";
							sql = sql + "[" + pk[i].ToString() + "]='" + klucz[i + 1].Replace("'", "''") + "'";
						}
						// The image bytes travel as the @0 parameter of type Binary, not inside
						// the SQL text.
						baza.PolBezW(sql, dane, DbType.Binary, dane == null ? 1 : dane.Length);
					}
				}
			}
			lPlik.Visible = false;
			lLicznik.Visible = false;
		}

		/// <summary>Przecinek między wartościami linii pliku: poza tekstem w apostrofach i poza nawiasami (eksport pisze datę jako CONVERT(DATETIME, '...', 120)).</summary>
		static readonly Regex przecinekWartosci = new Regex(@",(?=(?:'[^']*'|\((?:'[^']*'|\([^()]*\)|[^'()])*\)|[^'()])*$)");

		/// <summary>
		/// Builds "[Id] = 5" style terms for each primary-key column found in the header, joined
		/// with "and"; header name and value positions must line up, e.g. header "[Id],[Nazwa]"
		/// with "5,'a'" gives "[Id] = 5".
		/// </summary>
		private string DajWarunekWhere(ArrayList pk, string liniaNazwy, string liniaWartosci)
		{
			string warunek = "";
			string[] nazwyPol = liniaNazwy.Split(new char[] { ',' });
			string[] wartoscPol = przecinekWartosci.Split(liniaWartosci);
			for (int k = 0; k < pk.Count; k++)
			{
				for (int w = 0; w < nazwyPol.Length; w++)
				{
					if (nazwyPol[w].Substring(1, nazwyPol[w].Length - 2) == pk[k].ToString())
					{
						if (!string.IsNullOrEmpty(warunek))
							warunek += " and ";
						warunek += nazwyPol[w] + " = " + wartoscPol[w];
						break;
					}
				}
			}
			return warunek;

		}

		/// <summary>
		/// For the same header "[Id],[Nazwa]" and values "5,'a'" with key Id, gives "[Nazwa] =
		/// 'a'": every non-key column in header order, joined with ", ".
		/// </summary>
		private string DajWyrazenieSet(ArrayList pk, string liniaNazwy, string liniaWartosci)
		{
			string wyrSet = "";
			string[] nazwyPol = liniaNazwy.Split(new char[] { ',' });
			string[] wartoscPol = przecinekWartosci.Split(liniaWartosci);
			for (int w = 0; w < nazwyPol.Length; w++)
			{
				bool znaleziono = false;
				for (int k = 0; k < pk.Count; k++)
				{
					if (nazwyPol[w].Substring(1, nazwyPol[w].Length - 2) == pk[k].ToString())
					{
						znaleziono = true;
						break;
					}
				}
				if (!znaleziono)
				{
					if (!string.IsNullOrEmpty(wyrSet))
						wyrSet += ", ";
					wyrSet += nazwyPol[w] + " = " + wartoscPol[w];
				}
			}
			return wyrSet;
		}

		private void btnStruktura_Click(object sender, EventArgs e)
		{
			ArrayList check = new ArrayList();
			for (int i = 0; i < tabeleCheck.Items.Count; i++)
				if (tabeleCheck.CheckedItems.Contains(tabeleCheck.Items[i]))
					check.Add(((string)tabeleCheck.Items[i].ToString().Substring(5)).Trim());

			for (int i = 0; i < tabeleTechniczne.Items.Count; i++)
				if (tabeleTechniczne.CheckedItems.Contains(tabeleTechniczne.Items[i]))
					check.Add(((string)tabeleTechniczne.Items[i].ToString().Substring(4, tabeleTechniczne.Items[i].ToString().Length - 4)).Trim());

			// The text-or-command choice is asked before checking that anything is ticked; an
			// empty selection or a cancelled file dialog then ends the method.
			bool ktory = MessageBox.Show("Jako tekst (tak) czy komenda (nie)?", "Zdecyduj", MessageBoxButtons.YesNo)==DialogResult.Yes;
			if (check.Count == 0 || openFileDialog.ShowDialog() != DialogResult.OK)
				return;
			Cursor.Hide();
			wiatrak.Visible = true;
			wiatrak.Minimum = 0;
			wiatrak.Maximum = check.Count;
			wiatrak.Value = 0;
			StreamWriter tekst = null;
			try
			{
				// The file is overwritten, and each table's structure is written into it in list
				// order by PiszStrukture.
				tekst = new StreamWriter(openFileDialog.FileName, false, Encoding.Default);
				this.Refresh();
				foreach (string tab in check)
				{
					string tabela = tab;
					if (tabela.IndexOf("- Log") > 0)
					{
						tabela = tabela.Substring(0, tabela.IndexOf("- Log"));
					}
					PiszStrukture(tabela.Trim(), tekst, ktory);
					wiatrak.Value++;
				}
			}
			finally
			{
				if (tekst != null)
					tekst.Close();
				wiatrak.Visible = false;
				Cursor.Show();
			}
			// The finished file is opened with its associated program, then all ticks in both
			// lists are cleared.
			System.Diagnostics.Process.Start(openFileDialog.FileName);
			UsunZaznaczeniaCheckBoxa();
		}

	}
}
