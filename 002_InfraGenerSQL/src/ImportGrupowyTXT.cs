/*
 * Imports a fixed set of tables from .txt files in a folder the user picks. wczytaj_Click opens
 * IMPORT.LOG in that folder and calls Imp once per table name, in a fixed order. Imp finds the
 * matching file (NAME.TXT, case-insensitive) and hands it to ImportPliku. ImportPliku turns the
 * file's first line into a column list and runs each later non-empty line as one INSERT. plikLog
 * is shared by all three methods and is valid only between its creation and the finally block in
 * wczytaj_Click.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Text;
using System.Diagnostics;
using Infra.Bazy;
using Infra.XInfra;
using System.Timers;

namespace Infra.GenerSQL
{
	public partial class ImportGrupowyTXT : Form
	{
		DostepBd baza;
		/// <summary>
		/// Created and closed in wczytaj_Click; Imp and ImportPliku write to it only while that
		/// method runs.
		/// </summary>
		StreamWriter plikLog;

		
		public ImportGrupowyTXT(DostepBd pBaza)
		{
			InitializeComponent();
			baza = pBaza;
			folderPlikow.Text = Path.GetTempPath();
		}
		
		
		void dajFolder_Click(object sender, EventArgs e)
		{
			folderBrowserDialog.SelectedPath = folderPlikow.Text;
			
			if(folderBrowserDialog.ShowDialog() == DialogResult.OK)
				folderPlikow.Text = folderBrowserDialog.SelectedPath;
		}

		void wczytaj_Click(object sender, EventArgs e)
		{
			string plikTXT = folderPlikow.Text;
			if(!plikTXT.EndsWith("\\")) plikTXT += "\\";
			plikTXT += "*.txt";
			string plikLOG = folderPlikow.Text;
			if(!plikLOG.EndsWith("\\")) plikLOG += "\\";
			// The writer is opened with append set to false, so each run overwrites the previous
			// log.
			plikLOG += "IMPORT.LOG";
			
			DirectoryInfo sciezka = new DirectoryInfo(folderPlikow.Text);
			FileInfo[] listaPlikow = sciezka.GetFiles();
			
			plikLog = new StreamWriter(plikLOG, false, Encoding.Default);
			try
			{
			
			plikLog.WriteLine("Import danych przeprowadzony: " + DateTime.Now);
			plikLog.WriteLine();
			plikLog.WriteLine("Uwaga: Błędy 'DUPLICATE KEY' nie są drukowane!");
			plikLog.WriteLine();
			// Each name is both the target table and the file name to look for. Tables run in this
			// order, and a table whose file is absent writes nothing to the log.
			Imp(listaPlikow, "XWykazWalut");
			Imp(listaPlikow, "XPanstwa");
			Imp(listaPlikow, "XNagObEw");
			Imp(listaPlikow, "XSlMiast");
			Imp(listaPlikow, "XSlKth");
			}
			finally
			{
				plikLog.Close();
			}
			
			// Starts only after the writer is closed, so the associated program sees the complete
			// log.
			System.Diagnostics.Process.Start(plikLOG);
		}
		
		void Imp(FileInfo[] pPlikiTXT, string pPlik)
		{
			labelPlik.Visible = true;
			progressBar.Visible = true;
			
			string plik = pPlik.ToUpper() + ".TXT";
			labelPlik.Text = "Plik: " + plik;
			labelPlik.Refresh();
			
			int pIleWierszy = 0;
			int pIleWierszyOdrzuconych = 0;
			bool plikSprawdzony = true;
			// plikSprawdzony starts true and flips to false on the first match, which ends the
			// loop; only one file per table is imported.
			for(int i = 0; i < pPlikiTXT.Length & plikSprawdzony; i++)
			{
				if(pPlikiTXT[i].Name.ToUpper().Equals(plik))
				{
					plikSprawdzony = false;
					
					progressBar.Minimum = 0;
					// The maximum is the file size in bytes. ImportPliku advances the bar by each
					// line's length plus 2 for the line break, clamped to Maximum.
					progressBar.Maximum = int.Parse(pPlikiTXT[i].Length.ToString());
					progressBar.Value = 0;
					
					plikLog.WriteLine("Tabela: " + plik);
					ImportPliku(pPlikiTXT[i], pPlik, progressBar, ref pIleWierszy, ref pIleWierszyOdrzuconych);
				}
			}
			
			labelPlik.Text = "";
			progressBar.Visible = false;
			
			if (!plikSprawdzony)
			{
			// The count includes rejected rows, since pIleWierszy is incremented before the insert
			// is tried.
			plikLog.WriteLine("Ilość wierszy do wczytania: " + pIleWierszy);
			plikLog.WriteLine(" w tym wierszy odrzuconych: " + pIleWierszyOdrzuconych);
			plikLog.WriteLine();
			}
		}
		
		void ImportPliku(FileInfo pPlik, string pTabela, ProgressBar pProgressBar, ref int pIleWierszy, ref int pIleWierszyOdrzuconych)
		{
			Cursor.Current = Cursors.WaitCursor;
			string sql, pola, wiersz;

			string sciezka = pPlik.FullName;
			StreamReader sr;
			try
			{
				sr = new StreamReader(sciezka, Encoding.Default);
			}
			catch(Exception e)
			{
				plikLog.WriteLine("Nie można otworzyć pliku: " + e.Message);
				return;
			}
			baza.OtworzPolaczenie();
			pola = "";
			try
			{
				if((pola = sr.ReadLine()) != null)
				{
					pola = "insert into " + pTabela + " (" + pola + ") values (";
					if (pProgressBar.Maximum < pProgressBar.Value + pola.Length + 2)
						pProgressBar.Value = pProgressBar.Maximum;
					else
						pProgressBar.Value = pProgressBar.Value + pola.Length + 2;

					while((wiersz = sr.ReadLine()) != null)
					{
						if (pProgressBar.Maximum < pProgressBar.Value + wiersz.Length + 2)
							pProgressBar.Value = pProgressBar.Maximum;
						else
							pProgressBar.Value = pProgressBar.Value + wiersz.Length + 2;

						// Empty lines advance the progress bar but are neither counted nor
						// inserted.
						if(wiersz.Length > 0)
						{
							pIleWierszy++;

							sql = pola + wiersz + ")";
							try
							{
								baza.PolBezW(sql); 
							}
							catch(Exception e)
							{
								pIleWierszyOdrzuconych++;
								// The match is case-sensitive; such rows are still counted as
								// rejected.
								if (!e.Message.Contains("duplicate key"))
									plikLog.WriteLine("Wiersz: " + pIleWierszy + " błąd: " + e.Message);
							}
						}
					}
				}
				
			}
			catch
			{
				// A read failure abandons the rest of this file only; Imp then logs its counts and
				// the next table is still imported.
				baza.ZamknijPolaczenie();
				sr.Close();

				Cursor.Current = Cursors.Default;
				MessageBox.Show("Wczytanie nie powiodło się - " + pTabela, "Błąd!", 
				                MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			baza.ZamknijPolaczenie();
			sr.Close();
			Cursor.Current = Cursors.Default;
		}
		
		int DajMiasto(string pMiasto, string pKodPocztowy)
		{
			XSlMiast.SetBaza(baza);
			XSlMiast sm;
			bool bDodac, bKodPocztowyNaliczono;
			
			CntrlXSlMiast cntrl = new CntrlXSlMiast(null);
			sm = cntrl.DopiszMiastoAutomat("miast",
			                               "kod", 
			                               "PL", 
			                               "Magic",
			                               0);
			// The call uses fixed literal arguments rather than pMiasto and pKodPocztowy; the city
			// number of the returned record is passed back.
			return sm.nrMiasta;
		}
	}
}
