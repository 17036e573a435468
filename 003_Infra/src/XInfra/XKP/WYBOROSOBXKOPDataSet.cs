// Uzupełnienie zbiorów wyboru osób (WYBOROSOBXKOPDataSet z WYBOROSOBXKOPDataSet.xsd) o interfejs
// IWYBOROSOBDataSet, którego używają okna i kontrolery wyboru osób; WyborOsobPomoc niesie operacje
// wspólne dla zbiorów wyboru osób (także list osobowych OKPEWOS i przydziału operatorów OPERWOS).
using System;
using System.Collections.Generic;
using System.Data;
using C1.Win.C1FlexGrid;
using Infra.Formy;

namespace Infra.XInfra.XKP
{
    public static class WyborOsobPomoc
    {
        /// <summary>Wiersz osoby o numerze ewidencyjnym (pierwszy, jeśli jest w kilku rejestrach); brak - null.</summary>
        public static DataRow ZnajdzNrEwid(DataTable t, int nrewid)
        {
            foreach (DataRow r in t.Rows)
                if (r.RowState != DataRowState.Deleted && Convert.ToInt32(r["NrEwid"]) == nrewid) return r;
            return null;
        }

        /// <summary>Przepisuje dane osoby do jej wiersza tabeli (kolumny o nazwach kolumn XKOP); dopisuje brakujący wiersz.</summary>
        public static void AktualizujRekord(DataTable t, XKOP xkop)
        {
            if (xkop == null) return;
            DataRow r = t.Rows.Find(new object[] { xkop.sySlow, xkop.nrEwid });
            bool nowy = r == null;
            if (nowy) r = t.NewRow();
            DataTable zrodlo = new DataTable();
            XKOP.DoWiersza(xkop, zrodlo);
            Przepisz(zrodlo.Rows[0], r);
            if (nowy) t.Rows.Add(r);
            r.AcceptChanges();
        }

        /// <summary>Przepisuje wartości kolumn o tych samych nazwach (poza wyliczanymi i tylko do odczytu).</summary>
        public static void Przepisz(DataRow z, DataRow r)
        {
            foreach (DataColumn c in r.Table.Columns)
            {
                if (c.ReadOnly || !string.IsNullOrEmpty(c.Expression) || !z.Table.Columns.Contains(c.ColumnName)) continue;
                r[c] = z[c.ColumnName];
            }
        }

        /// <summary>
        /// Wypełnia tabelę osób wybranych osobami zaznaczonymi w siatce (w kolejności siatki); bez zaznaczenia -
        /// osobą wiersza bieżącego.
        /// </summary>
        public static DataTable WybraneOsoby(InfraFlexGrid grid, DataTable wybrane)
        {
            wybrane.Clear();
            List<DataRow> wiersze = new List<DataRow>();
            if (grid != null)
            {
                foreach (Row w in grid.Rows.Selected)
                {
                    DataRowView v = w.DataSource as DataRowView;
                    if (v != null) wiersze.Add(v.Row);
                }
                if (wiersze.Count == 0 && grid.Row >= grid.Rows.Fixed && grid.Row < grid.Rows.Count)
                {
                    DataRowView v = grid.Rows[grid.Row].DataSource as DataRowView;
                    if (v != null) wiersze.Add(v.Row);
                }
            }
            foreach (DataRow z in wiersze)
            {
                DataRow r = wybrane.NewRow();
                Przepisz(z, r);
                wybrane.Rows.Add(r);
            }
            wybrane.AcceptChanges();
            return wybrane;
        }

        /// <summary>Wypełnia tabelę osób wybranych osobami tabeli osób o podanych numerach ewidencyjnych (w kolejności numerów).</summary>
        public static DataTable WybraneOsoby(DataTable osoby, int[] numeryEwid, DataTable wybrane)
        {
            wybrane.Clear();
            foreach (int nr in numeryEwid)
            {
                DataRow z = ZnajdzNrEwid(osoby, nr);
                if (z == null) continue;
                DataRow r = wybrane.NewRow();
                Przepisz(z, r);
                wybrane.Rows.Add(r);
            }
            wybrane.AcceptChanges();
            return wybrane;
        }
    }

    public partial class WYBOROSOBXKOPDataSet : IWYBOROSOBDataSet
    {
        public DataSet ObiektDataSet { get { return this; } }
        public IXKOPforWYBOROSOBDataTable XKOPforWYBOROSOB { get { return XKOP; } }
        public IXKOPWybraneOsobyDataTable XKOPWybraneOsobyforWYBOROSOB { get { return XKOPWybraneOsoby; } }

        /// <summary>Czyści osoby rejestru i nazwy komórek; osoby wybrane zostają dla otwartych okien.</summary>
        public void CzyszczeniePrzedWczytaniemDanych()
        {
            XKOP.Clear();
            KPSlKOrg.Clear();
        }

        public IXKOPWybraneOsobyDataTable WybraneOsoby(InfraFlexGrid grid)
        {
            WyborOsobPomoc.WybraneOsoby(grid, XKOPWybraneOsoby);
            return XKOPWybraneOsoby;
        }

        public IXKOPWybraneOsobyDataTable WybraneOsoby(params int[] numeryEwid)
        {
            WyborOsobPomoc.WybraneOsoby(XKOP, numeryEwid, XKOPWybraneOsoby);
            return XKOPWybraneOsoby;
        }

        public partial class XKOPDataTable : IXKOPforWYBOROSOBDataTable
        {
            public DataRow FindByNREWID(int nrewid) { return WyborOsobPomoc.ZnajdzNrEwid(this, nrewid); }
            public DataRow DajPoIndeksie(int indeks) { return Rows[indeks]; }
            public void AktualizujRekord(Infra.XInfra.XKP.XKOP xkop) { WyborOsobPomoc.AktualizujRekord(this, xkop); }
        }

        /// <summary>Osoba wybrana jako klucz osoby kontekstu okien KP (KontekstWybranychOsob).</summary>
        public partial class XKOPWybraneOsobyRow : IKluczXKOP { }

        public partial class XKOPWybraneOsobyDataTable : IXKOPWybraneOsobyDataTable
        {
            public void AktualizujRekord(Infra.XInfra.XKP.XKOP xkop)
            {
                // Osoba spoza wybranych (nowa osoba kartoteki) zostaje jedyną osobą wybraną.
                if (xkop != null && Rows.Find(new object[] { xkop.sySlow, xkop.nrEwid }) == null) Clear();
                WyborOsobPomoc.AktualizujRekord(this, xkop);
            }
        }
    }
}
