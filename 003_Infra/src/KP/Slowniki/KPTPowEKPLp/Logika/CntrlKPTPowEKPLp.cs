// Kontroler tablicy domyślnych powiązań karty pracy z listą płac (tabela KPTPowEKPLp): odczyt
// powiązania dla rodzaju godzin i obsługa tablicy w oknie FrmKPTPowEKPLp. Brakował w częściach;
// metody z wywołań (CntrlHarmonogramy.WydrukSkladnikow, okno tablicy).
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;

namespace Infra.KP.Slowniki.KPTPowEKPLp.Logika
{
    /// <summary>
    /// Kontroler tablicy powiązań rodzajów godzin karty pracy ze składnikami listy płac.
    /// </summary>
    public partial class CntrlKPTPowEKPLp
    {
        private Uprawnienia upr;

        public CntrlKPTPowEKPLp(Uprawnienia upr)
        {
            this.upr = upr;
        }

        private DostepBd Baza { get { return upr.DajDostepBd(); } }

        private static object[] Tekst(object wartosc, int rozmiar)
        {
            string s = wartosc == null || wartosc == DBNull.Value ? null : Convert.ToString(wartosc).Trim();
            return new object[] { string.IsNullOrEmpty(s) ? (object)DBNull.Value : s, DbType.AnsiString, rozmiar };
        }

        /// <summary>Powiązanie dla kodu rodzaju godzin; brak w tablicy - null.</summary>
        public Dziedzinowa.KPTPowEKPLp DajKPTPowEKPLp(string kodRodzajuGodzin)
        {
            DataTable dt = Baza.PolDajDT_DA("select " + Dziedzinowa.KPTPowEKPLp.Kolumny + " from KPTPowEKPLp where RodzajGodzin=@0",
                Tekst(kodRodzajuGodzin, 4));
            return dt.Rows.Count == 0 ? null : Dziedzinowa.KPTPowEKPLp.DataRow2KPTPowEKPLp(dt.Rows[0]);
        }

        /// <summary>Cała tablica powiązań (do okna), wg kodu rodzaju godzin; klucz: RodzajGodzin.</summary>
        public DataTable DajTablice()
        {
            DataTable dt = Baza.PolDajDT_DA("select " + Dziedzinowa.KPTPowEKPLp.Kolumny + " from KPTPowEKPLp order by RodzajGodzin");
            dt.TableName = "KPTPowEKPLp";
            dt.PrimaryKey = new DataColumn[] { dt.Columns["RodzajGodzin"] };
            foreach (DataColumn c in dt.Columns) c.ReadOnly = false;
            dt.Columns["Oper"].ReadOnly = true;
            dt.Columns["DataCzas"].ReadOnly = true;
            return dt;
        }

        /// <summary>
        /// Zapisuje zmiany tablicy z okna: wiersze dopisane, zmienione i usunięte (operator i czas
        /// zmiany z bieżącego logowania). Wiersz bez kodu rodzaju godzin - wyjątek.
        /// </summary>
        public void ZapiszTablice(DataTable dt)
        {
            foreach (DataRow r in dt.Rows)
            {
                if (r.RowState == DataRowState.Deleted)
                {
                    Baza.PolBezW("delete from KPTPowEKPLp where RodzajGodzin=@0", Tekst(r["RodzajGodzin", DataRowVersion.Original], 4));
                    continue;
                }
                if (r.RowState != DataRowState.Added && r.RowState != DataRowState.Modified) continue;
                if (r.IsNull("RodzajGodzin") || Convert.ToString(r["RodzajGodzin"]).Trim() == "")
                    throw new ArgumentException("Nie podano rodzaju godzin pracy.");
                if (r.RowState == DataRowState.Modified)
                    Baza.PolBezW("delete from KPTPowEKPLp where RodzajGodzin=@0", Tekst(r["RodzajGodzin", DataRowVersion.Original], 4));
                Baza.PolBezW("insert into KPTPowEKPLp (RodzajGodzin, KodGodz2ZM, KodGodz3Zm, KodGodzSIN, KodGodzWolne, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, GetDate())",
                    Razem(Tekst(r["RodzajGodzin"], 4), Tekst(r["KodGodz2ZM"], 10), Tekst(r["KodGodz3Zm"], 10), Tekst(r["KodGodzSIN"], 10),
                        Tekst(r["KodGodzWolne"], 10), Tekst(upr.Login, 30)));
            }
            dt.AcceptChanges();
        }

        private static object[] Razem(params object[][] czesci)
        {
            System.Collections.Generic.List<object> w = new System.Collections.Generic.List<object>();
            foreach (object[] c in czesci) w.AddRange(c);
            return w.ToArray();
        }
    }
}
