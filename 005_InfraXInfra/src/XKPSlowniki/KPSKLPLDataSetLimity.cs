// Część KPSKLPLDataSet (KPSKLPLDataSet.xsd) z metodami tablic limitów, które woła CtrlKPLimity i CtrlXSlSkPl:
// zapamiętanie zapisanych lub usuniętych nagłówków i limitów, daty zmiany tablic (unikalne, z relacją do
// limitów tej daty), wybór limitów tablicy od daty, unikalność stopy progu i usuwanie składnika z kluczy odliczeń stażu.
using System;
using System.Data;
using Infra.XInfra.XKPSlowniki;

namespace Infra.XInfra
{
    public partial class KPSKLPLDataSet
    {
        public DataRelation Relation_KPLimityMcDataZmiany_KPLimityMc { get { return Relacja("KPLimityMcDataZmiany_KPLimityMc", new[] { KPLimityMcDataZmiany.NrTablicyKPColumn, KPLimityMcDataZmiany.DataZmianyColumn }, new[] { KPLimityMc.NrTablicyKPColumn, KPLimityMc.DataZmianyColumn }); } }
        public DataRelation Relation_KPLimityRokDataZmiany_KPLimityRok { get { return Relacja("KPLimityRokDataZmiany_KPLimityRok", new[] { KPLimityRokDataZmiany.NrTablicyKPColumn, KPLimityRokDataZmiany.DataZmianyColumn }, new[] { KPLimityRok.NrTablicyKPColumn, KPLimityRok.DataZmianyColumn }); } }

        /// <summary>Usuwa z tabeli limitów miesięcznych albo rocznych (wg typu) limit usunięty z bazy.</summary>
        public void UsunZapisKPLimityMCROK(KPLimityBase limit)
        {
            DataTable t = limit is global::Infra.XInfra.XKPSlowniki.KPLimityRok ? (DataTable)KPLimityRok : KPLimityMc;
            WierszSlownika.UsunZapisSlownika(t, limit.nrTablicyKP, limit.dataZmiany, limit.lp);
        }

        /// <summary>Wiersze limitów tablicy nrTablicyKP od daty zmiany dataZmiany.</summary>
        private static DataRow[] TablicaOdDaty(DataTable t, int nrTablicyKP, DateTime dataZmiany)
        {
            return t.Select("NrTablicyKP=" + nrTablicyKP.ToString() + " AND DataZmiany=#" + dataZmiany.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "#", "Lp");
        }

        /// <summary>Wiersz o kluczu (istniejący albo nowy, dopisany do tabeli).</summary>
        private static DataRow Pobierz(DataTable t, int nrTablicyKP, DateTime dataZmiany, int lp)
        {
            DataRow r = t.Rows.Find(new object[] { nrTablicyKP, dataZmiany, lp });
            if (r != null) return r;
            r = t.NewRow();
            r["NrTablicyKP"] = nrTablicyKP;
            r["DataZmiany"] = dataZmiany;
            r["Lp"] = lp;
            t.Rows.Add(r);
            return r;
        }

        /// <summary>Daty zmiany (tablica, data) z wierszy limitów, bez powtórzeń.</summary>
        private static void DatyZmiany(DataTable daty, DataTable limity)
        {
            foreach (DataRow l in limity.Rows)
            {
                if (l.RowState == DataRowState.Deleted) continue;
                object[] klucz = { l["NrTablicyKP"], l["DataZmiany"] };
                if (daty.Rows.Find(klucz) == null)
                    daty.Rows.Add(klucz);
            }
        }

        public partial class KPLimityNaglowkiDataTable
        {
            public void AktualizujRekord(KPLimityNaglowki x) { WierszSlownika.AktualizujRekord(this, x); }
            public void UsunZapisSlownika(int nrTablicyKP) { WierszSlownika.UsunZapisSlownika(this, nrTablicyKP); }
        }

        public partial class KPLimityMcDataTable
        {
            public void AktualizujRekord(global::Infra.XInfra.XKPSlowniki.KPLimityMc x) { WierszSlownika.AktualizujRekord(this, x); }
            public DataRow[] Select_NrTablicyKP_DataZmiany(int nrTablicyKP, DateTime dataZmiany) { return TablicaOdDaty(this, nrTablicyKP, dataZmiany); }
            public KPLimityMcRow PobierzRekord(int nrTablicyKP, DateTime dataZmiany, int lp) { return (KPLimityMcRow)Pobierz(this, nrTablicyKP, dataZmiany, lp); }
            public bool UnikalnaStopa(int nrTablicyKP, DateTime dataZmiany, int lp, decimal stopa) { return StopaUnikalna(this, nrTablicyKP, dataZmiany, lp, stopa); }
        }

        /// <summary>Wiersz progu miesięcznego: podświetlenie i zaznaczenie w macierzy KPLimityView.</summary>
        public partial class KPLimityMcRow
        {
            public bool czyPodswietlony;
            public bool czyZaznaczony;
        }

        /// <summary>Wiersz progu rocznego: podświetlenie i zaznaczenie w macierzy KPLimityView.</summary>
        public partial class KPLimityRokRow
        {
            public bool czyPodswietlony;
            public bool czyZaznaczony;
        }

        /// <summary>Czy żaden inny próg (inne Lp) tablicy z tej daty zmiany nie ma tej stopy.</summary>
        private static bool StopaUnikalna(DataTable t, int nrTablicyKP, DateTime dataZmiany, int lp, decimal stopa)
        {
            foreach (DataRow r in TablicaOdDaty(t, nrTablicyKP, dataZmiany))
                if (Convert.ToInt32(r["Lp"]) != lp && !r.IsNull("Stopa") && Convert.ToDecimal(r["Stopa"]) == stopa) return false;
            return true;
        }

        public partial class KPLimityRokDataTable
        {
            public void AktualizujRekord(global::Infra.XInfra.XKPSlowniki.KPLimityRok x) { WierszSlownika.AktualizujRekord(this, x); }
            public DataRow[] Select_NrTablicyKP_DataZmiany(int nrTablicyKP, DateTime dataZmiany) { return TablicaOdDaty(this, nrTablicyKP, dataZmiany); }
            public KPLimityRokRow PobierzRekord(int nrTablicyKP, DateTime dataZmiany, int lp) { return (KPLimityRokRow)Pobierz(this, nrTablicyKP, dataZmiany, lp); }
            public bool UnikalnaStopa(int nrTablicyKP, DateTime dataZmiany, int lp, decimal stopa) { return StopaUnikalna(this, nrTablicyKP, dataZmiany, lp, stopa); }

            /// <summary>Limit tablicy o najniższym Lp z ostatniej daty zmiany nie późniejszej niż data; brak - null.</summary>
            public DataRow Select_NrTablicyKP_MAXDataZmiany(int nrTablicyKP, DateTime data)
            {
                DataRow[] r = Select("NrTablicyKP=" + nrTablicyKP.ToString() + " AND DataZmiany<=#" + data.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "#", "DataZmiany DESC, Lp");
                return r.Length > 0 ? r[0] : null;
            }
        }

        public partial class KPLimityMcDataZmianyDataTable
        {
            public void LoadUnique_DataZmiany(DataTable limity) { DatyZmiany(this, limity); }
            public void DopiszJesliBrakuje(global::Infra.XInfra.XKPSlowniki.KPLimityMc l) { if (FindByNrTablicyKPDataZmiany(l.nrTablicyKP, l.dataZmiany) == null) AddKPLimityMcDataZmianyRow(l.nrTablicyKP, l.dataZmiany); }
        }

        public partial class KPLimityRokDataZmianyDataTable
        {
            public void LoadUnique_DataZmiany(DataTable limity) { DatyZmiany(this, limity); }
            public void DopiszJesliBrakuje(global::Infra.XInfra.XKPSlowniki.KPLimityRok l) { if (FindByNrTablicyKPDataZmiany(l.nrTablicyKP, l.dataZmiany) == null) AddKPLimityRokDataZmianyRow(l.nrTablicyKP, l.dataZmiany); }
        }

        public partial class KPStazKluczOdliczDataTable
        {
            /// <summary>Usuwa z tabeli klucze odliczeń stażu składnika kodSkl.</summary>
            public void Usun_KodSkl(string kodSkl)
            {
                foreach (DataRow r in Select("KodSkl='" + (kodSkl ?? "").Replace("'", "''") + "'"))
                    Rows.Remove(r);
            }
        }
    }
}
