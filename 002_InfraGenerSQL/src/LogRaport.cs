// Missing form of GenerSQL (its callers are GenerSQLMain.drukujLog_Click and
// drukujLogPracowniczy_Click): the report of the change logs (tables <tabela>_LOG that
// "Generuj log" sets up: the table's columns plus LogAkcja, LogOper, LogDataCzas), newest first,
// shown in a grid; for employees only the logs of tables with an NrEwid column, within a range.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Narzedzia;

namespace Infra.GenerSQL
{
	/// <summary>
	/// Raport dzienników zmian tabel.
	/// </summary>
	public class LogRaport : Form
	{
		private DostepBd baza;
		private AnalizaBazySql analBazy;
		private DataGridView siatka;
		private DataTable raport;

		public LogRaport(DostepBd bza)
		{
			InitializeComponent();
			Infra.Formy.SiatkaDanych.PokazujKolumny(siatka, new[] { "Tabela", "Akcja", "Operator", "DataCzas", "NrEwid", "Klucz", "Dane" },
				new[] { "Tabela", "Akcja", "Operator", "Data zmiany", "Nr ewid.", "Klucz", "Dane" });
			baza = bza;
			analBazy = new AnalizaBazySql(baza);
		}

		/// <summary>
		/// Raport zmian zapisanych w dziennikach podanych tabel (null - wszystkich tabel z dziennikiem).
		/// Zwraca false (i pokazuje komunikat), gdy nie ma żadnego wpisu.
		/// </summary>
		public bool DajRaport(ArrayList tabele)
		{
			return Wypelnij(tabele, null, 0, 0, false);
		}

		/// <summary>
		/// Raport zmian dotyczących pracowników o numerach ewidencyjnych od - do (dzienniki tabel
		/// z kolumną NrEwid); zDanymi - z wartościami kolumn zmienionego wiersza.
		/// </summary>
		public bool DajRaportDlaPracownika(int nrEwidOd, int nrEwidDo, bool zDanymi)
		{
			return Wypelnij(null, "NrEwid", nrEwidOd, nrEwidDo, zDanymi);
		}

		private bool Wypelnij(ArrayList tabele, string kolumnaFiltru, int od, int @do, bool zDanymi)
		{
			raport = new DataTable("Log");
			raport.Columns.Add("Tabela", typeof(string));
			raport.Columns.Add("Akcja", typeof(string));
			raport.Columns.Add("Operator", typeof(string));
			raport.Columns.Add("DataCzas", typeof(DateTime));
			if (kolumnaFiltru != null)
				raport.Columns.Add(kolumnaFiltru, typeof(int));
			raport.Columns.Add("Klucz", typeof(string));
			if (zDanymi)
				raport.Columns.Add("Dane", typeof(string));

			ArrayList wszystkie = analBazy.DajNazwyTabel();
			foreach (object o in wszystkie)
			{
				string log = o.ToString();
				if (!log.EndsWith(DajStringSQL.PrzyrostekLogu, StringComparison.OrdinalIgnoreCase))
					continue;
				string tabela = log.Substring(0, log.Length - DajStringSQL.PrzyrostekLogu.Length);
				if (tabele != null && !tabele.Cast<object>().Any(t => string.Equals(t.ToString(), tabela, StringComparison.OrdinalIgnoreCase)))
					continue;
				List<string> kolumny = analBazy.DajDefPolTabeli(log).Cast<DefPolTabeli>().Select(d => d.nazwa).ToList();
				string kolFiltru = kolumnaFiltru == null ? null
					: kolumny.FirstOrDefault(k => string.Equals(k, kolumnaFiltru, StringComparison.OrdinalIgnoreCase));
				if (kolumnaFiltru != null && kolFiltru == null)
					continue;
				List<string> klucz = analBazy.DajPKTabeli(tabela).Cast<object>().Select(k => k.ToString()).ToList();
				DataTable dt = kolFiltru == null
					? baza.PolDajDT_DA("select * from [" + log + "]")
					: baza.PolDajDT_DA("select * from [" + log + "] where [" + kolFiltru + "] between @0 and @1",
						od, DbType.Int32, 4, @do, DbType.Int32, 4);
				foreach (DataRow r in dt.Rows)
				{
					DataRow w = raport.NewRow();
					w["Tabela"] = tabela;
					w["Akcja"] = r["LogAkcja"];
					w["Operator"] = r["LogOper"];
					w["DataCzas"] = r["LogDataCzas"];
					if (kolFiltru != null)
						w[kolumnaFiltru] = r[kolFiltru];
					w["Klucz"] = string.Join(";", klucz.Where(k => dt.Columns.Contains(k)).Select(k => r[k].ToString()));
					if (zDanymi)
					{
						StringBuilder sb = new StringBuilder();
						foreach (DataColumn c in dt.Columns)
							if (!c.ColumnName.StartsWith("Log", StringComparison.OrdinalIgnoreCase))
								sb.Append(c.ColumnName).Append('=').Append(r[c]).Append("; ");
						w["Dane"] = sb.ToString();
					}
					raport.Rows.Add(w);
				}
			}
			if (raport.Rows.Count == 0)
			{
				MessageBox.Show("Brak zapisów w dziennikach zmian", "Raport logu", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			raport.DefaultView.Sort = "DataCzas desc";
			siatka.DataSource = raport.DefaultView;
			return true;
		}

		/// <summary>Wiersze raportu (po DajRaport / DajRaportDlaPracownika).</summary>
		public DataTable Raport
		{
			get { return raport; }
		}

		private void InitializeComponent()
		{
			this.siatka = new System.Windows.Forms.DataGridView();
			((System.ComponentModel.ISupportInitialize)(this.siatka)).BeginInit();
			this.SuspendLayout();
			//
			// siatka
			//
			this.siatka.AllowUserToAddRows = false;
			this.siatka.AllowUserToDeleteRows = false;
			this.siatka.ReadOnly = true;
			this.siatka.Dock = System.Windows.Forms.DockStyle.Fill;
			this.siatka.Name = "siatka";
			//
			// LogRaport
			//
			this.ClientSize = new System.Drawing.Size(800, 500);
			this.Controls.Add(this.siatka);
			this.Name = "LogRaport";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Raport logu";
			((System.ComponentModel.ISupportInitialize)(this.siatka)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
