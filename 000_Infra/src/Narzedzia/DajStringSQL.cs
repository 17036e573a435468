// Framework type (missing from the given parts): builds SQL and code texts for the admin tool -
// a table's CREATE command, the change log of a table (its _LOG table and triggers), the triggers
// that record changed keys in INFRALog, and column lists and call arguments for generated code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Infra.Narzedzia
{
    /// <summary>
    /// Teksty poleceń SQL i fragmentów kodu tworzone z definicji tabel bazy.
    /// </summary>
    public class DajStringSQL
    {
        /// <summary>Przyrostek nazwy tabeli dziennika zmian.</summary>
        public const string PrzyrostekLogu = "_LOG";
        /// <summary>Tabela, w której wyzwalacze zapisują klucze zmienionych wierszy.</summary>
        public const string TabelaINFRALog = "INFRALog";

        private readonly AnalizaBazySql analiza;

        /// <summary>Generator dla bazy analizowanej przez <paramref name="analiza"/>.</summary>
        public DajStringSQL(AnalizaBazySql analiza)
        {
            if (analiza == null)
                throw new ArgumentNullException("analiza");
            this.analiza = analiza;
        }

        private static string Id(string nazwa)
        {
            return AnalizaBazySql.Id(nazwa);
        }

        private static string Tekst(string s)
        {
            return "'" + (s ?? "").Replace("\\", "\\\\").Replace("'", "''") + "'";
        }

        /// <summary>Polecenie CREATE TABLE tabeli (z kluczami i indeksami), tak jak ją opisuje baza.</summary>
        public string DajKomendeCreateTable(string tabela)
        {
            DataTable dt = analiza.baza.PolDajDT_DA("show create table " + Id(tabela));
            if (dt.Rows.Count == 0)
                return "";
            return Convert.ToString(dt.Rows[0]["Create Table"]) + ";";
        }

        /// <summary>
        /// Lista nazw kolumn, każda zakończona ", " (do dopisania dalszych kolumn).
        /// </summary>
        /// <param name="pola">Definicje pól (<see cref="DefPolTabeli"/>).</param>
        /// <param name="zDataCzas">false - bez kolumny DataCzas (wywołujący dopisuje ją sam).</param>
        public string DajWierszPola(ArrayList pola, bool zDataCzas)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DefPolTabeli d in pola)
            {
                if (!zDataCzas && string.Equals(d.nazwa, "DataCzas", StringComparison.OrdinalIgnoreCase))
                    continue;
                sb.Append(d.nazwa).Append(", ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Argumenty wywołania metody bazy (wartość, DbType, rozmiar) dla każdego pola, z nazwami
        /// zmiennych przedrostek + nazwa pola, zakończone nawiasem zamykającym wywołanie.
        /// </summary>
        public string ArgumentyWywolania(string przedrostek, ArrayList pola)
        {
            List<string> argumenty = new List<string>();
            foreach (DefPolTabeli d in pola)
                argumenty.Add("        " + przedrostek + d.nazwa + ", DbType." + analiza.DBtyp(d.typ) + ", " + Math.Max(1, d.rozmiar));
            return string.Join(",\n", argumenty) + ");";
        }

        private static string NazwaWyzwalaczaINFRALog(string tabela, string zdarzenie)
        {
            return "TRIGGER_" + tabela.ToUpperInvariant() + TabelaINFRALog + "_" + zdarzenie;
        }

        /// <summary>
        /// Polecenia wyzwalaczy tabeli, które przy dopisaniu, zmianie i usunięciu wiersza zapisują
        /// w tabeli INFRALog nazwę tabeli, akcję, wartości klucza głównego (rozdzielone ";") i czas.
        /// </summary>
        public string GenerujTriggerWObcejBazie(string tabela)
        {
            ArrayList pk = analiza.DajPKTabeli(tabela);
            if (pk.Count == 0)
                pk = new ArrayList(analiza.DajDefPolTabeli(tabela).Cast<DefPolTabeli>().Select(d => d.nazwa).ToList());
            StringBuilder sb = new StringBuilder();
            foreach (string[] z in new[] { new[] { "I", "insert", "NEW", "INSERT" }, new[] { "U", "update", "NEW", "UPDATE" }, new[] { "D", "delete", "OLD", "DELETE" } })
            {
                string klucze = "concat_ws(';', " + string.Join(", ", pk.Cast<string>().Select(k => z[2] + "." + Id(k))) + ")";
                sb.Append("drop trigger if exists " + Id(NazwaWyzwalaczaINFRALog(tabela, z[0])) + ";\n");
                sb.Append("create trigger " + Id(NazwaWyzwalaczaINFRALog(tabela, z[0])) + " after " + z[1] + " on " + Id(tabela)
                    + " for each row insert ignore into " + Id(TabelaINFRALog) + " (Tabela, Akcja, Klucze, DataCzas) values ("
                    + Tekst(tabela) + ", " + Tekst(z[3]) + ", left(" + klucze + ", 256), now(6));\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Polecenie usunięcia dziennika zmian tabeli: jego wyzwalaczy, tabeli &lt;tabela&gt;_LOG
        /// oraz wyzwalaczy zapisujących do INFRALog.
        /// </summary>
        public string UsunLogTrigger(string tabela)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string z in new[] { "U", "D" })
                sb.Append("drop trigger if exists " + Id(NazwaWyzwalaczaLogu(tabela, z)) + ";\n");
            foreach (string z in new[] { "I", "U", "D" })
                sb.Append("drop trigger if exists " + Id(NazwaWyzwalaczaINFRALog(tabela, z)) + ";\n");
            sb.Append("drop table if exists " + Id(tabela + PrzyrostekLogu) + ";\n");
            return sb.ToString();
        }

        private static string NazwaWyzwalaczaLogu(string tabela, string zdarzenie)
        {
            return "TRIGGER_" + tabela.ToUpperInvariant() + PrzyrostekLogu + "_" + zdarzenie;
        }

        /// <summary>
        /// Polecenia założenia dziennika zmian tabeli (patrz <see cref="AnalizaBazySql.GenerujLog"/>),
        /// do wykonania po kolei.
        /// </summary>
        internal IList<string> DajPoleceniaLogu(string tabela)
        {
            List<string> polecenia = new List<string>();
            string log = tabela + PrzyrostekLogu;
            foreach (string z in new[] { "U", "D" })
                polecenia.Add("drop trigger if exists " + Id(NazwaWyzwalaczaLogu(tabela, z)));
            polecenia.Add("drop table if exists " + Id(log));
            polecenia.Add("create table " + Id(log) + " as (select * from " + Id(tabela) + " where 1=0)");
            polecenia.Add("alter table " + Id(log) + " add column LogAkcja varchar(10) not null default '', add column LogOper varchar(128) not null default '',"
                + " add column LogDataCzas datetime(6) null");
            List<string> kolumny = analiza.DajDefPolTabeli(tabela).Cast<DefPolTabeli>().Select(d => d.nazwa).ToList();
            string lista = string.Join(", ", kolumny.Select(Id));
            foreach (string[] z in new[] { new[] { "U", "update", "UPDATE" }, new[] { "D", "delete", "DELETE" } })
            {
                polecenia.Add("create trigger " + Id(NazwaWyzwalaczaLogu(tabela, z[0])) + " after " + z[1] + " on " + Id(tabela)
                    + " for each row insert into " + Id(log) + " (" + lista + ", LogAkcja, LogOper, LogDataCzas) values ("
                    + string.Join(", ", kolumny.Select(k => "OLD." + Id(k))) + ", " + Tekst(z[2]) + ", current_user(), now(6))");
            }
            return polecenia;
        }
    }
}
